/*
 * Lets the user adjust margins, page numbering and the printer in a window that edits
 * App.PrintPageInfo directly, with a way to undo. The constructor copies the shared settings into
 * _pageInfobk before any edit. The spin handlers then change the live object in steps of one, so
 * bound controls update at once. DoCancel writes the snapshot back with Copy, while DoSure does
 * nothing and leaves the edits in place. On load the default printer's name is shown, and the
 * print dialog can replace it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using Xceed.Wpf.Toolkit;
using System.Printing;
namespace OBDATEC
{
    /// <summary>
    /// PrintPageSettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPageSettingWindow :WindowBase
    {
        public static DependencyProperty PrinterNameProperty = DependencyProperty.Register("PrinterName", typeof(string), typeof(PrintPageSettingWindow), new UIPropertyMetadata(""));
        public string PrinterName
        {
            get { return (string)GetValue(PrinterNameProperty); }
            set { SetValue(PrinterNameProperty, value); }
        }

        /// <summary>
        /// Held privately, so later edits to App.PrintPageInfo never reach it.
        /// </summary>
        private PrintPageInfo _pageInfobk;

        public PrintPageSettingWindow()
        {
            InitializeComponent();
            _pageInfobk = new PrintPageInfo(App.PrintPageInfo);
        }

        #region btns event
        /// <summary>
        /// Decrease stops at 0, because the value must be above 0 first, and Increase grows without
        /// limit. The top, right and bottom handlers follow the same rule.
        /// </summary>
        private void OnBtnSpinLeft(object sender, SpinEventArgs e)
        {
            if (e.Direction == SpinDirection.Decrease)
            {
                if (App.PrintPageInfo.LeftMargin > 0)
                    App.PrintPageInfo.LeftMargin -= 1;
            }
            else
            {
                App.PrintPageInfo.LeftMargin += 1;
            }
        }

        private void OnBtnSpinUp(object sender, SpinEventArgs e)
        {
            if (e.Direction == SpinDirection.Decrease)
            {
                if (App.PrintPageInfo.TopMargin > 0)
                    App.PrintPageInfo.TopMargin -= 1;
            }
            else
            {
                App.PrintPageInfo.TopMargin += 1;
            }
        }

        private void OnBtnSpinRight(object sender, SpinEventArgs e)
        {
            if (e.Direction == SpinDirection.Decrease)
            {
                if (App.PrintPageInfo.RightMargin > 0)
                    App.PrintPageInfo.RightMargin -= 1;
            }
            else
            {
                App.PrintPageInfo.RightMargin += 1;
            }
        }

        private void OnBtnSpinDown(object sender, SpinEventArgs e)
        {
            if (e.Direction == SpinDirection.Decrease)
            {
                if (App.PrintPageInfo.BottomMargin > 0)
                    App.PrintPageInfo.BottomMargin -= 1;
            }
            else
            {
                App.PrintPageInfo.BottomMargin += 1;
            }
        }
        /// <summary>
        /// Keeps StartPageNum between 0 and PageTotal. With a total of 3, the start can rise to 3
        /// but no further, and it cannot fall below 0.
        /// </summary>
        private void OnBtnSpinSPageNum(object sender, SpinEventArgs e)
        {
            if (e.Direction == SpinDirection.Decrease)
            {
                if (App.PrintPageInfo.StartPageNum >0)
                    App.PrintPageInfo.StartPageNum -= 1;
            }
            else
            {
                if (App.PrintPageInfo.StartPageNum < App.PrintPageInfo.PageTotal)
                    App.PrintPageInfo.StartPageNum += 1;
            }
        }
        /// <summary>
        /// Increase adds one page. Decrease stops at StartPageNum, so the total never drops below
        /// the start page.
        /// </summary>
        private void OnBtnSpinTPageNum(object sender, SpinEventArgs e)
        {
            if (e.Direction == SpinDirection.Decrease)
            {
                if (App.PrintPageInfo.PageTotal > App.PrintPageInfo.StartPageNum)
                    App.PrintPageInfo.PageTotal -= 1;
            }
            else
            {
                App.PrintPageInfo.PageTotal += 1;
            }
        }

        private void OnPrinterSetting(object sender, RoutedEventArgs e)
        {
            PrintDialog p = new PrintDialog();
            p.PrintTicket.PageOrientation = PageOrientation.Portrait;
            p.PageRangeSelection = PageRangeSelection.AllPages;
            p.UserPageRangeEnabled = true;
            Nullable<bool> ret = p.ShowDialog();
            // Only the chosen queue's full name is kept from the dialog. A cancel or close leaves
            // PrinterName unchanged.
            if (ret == true)
            {
                PrinterName = p.PrintQueue.FullName;
            }
        }

        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reads the default printer's name through System.Drawing. It then binds the text box
            // one-way, so later assignments, such as from OnPrinterSetting, appear there.
            System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
            PrinterName = pd.PrinterSettings.PrinterName;
            System.Windows.Data.Binding b = new Binding { Path = new PropertyPath("PrinterName"), Mode = BindingMode.OneWay, Source = this };
            this.txtPrinterName.SetBinding(TextBox.TextProperty, b);
        }
        public void DoSure()
        {
           
        }
        public void DoCancel()
        {
            //还原
            App.PrintPageInfo.Copy(_pageInfobk);
        }
        
    }
}
