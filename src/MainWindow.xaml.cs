/*
 * Main window of the report view. Open lets the user pick several files, adds each through
 * App.GExportIETWordManage, reports the ones that fail, then refreshes the report list. The two
 * setting buttons open modal dialogs.
 */
using System.Windows;
using Microsoft.Win32;

namespace OBDATEC
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        private void OnOpenClick(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            // ShowDialog returns false or null when the user cancels; only true goes on.
            if (openFileDialog.ShowDialog(this) != true)
            {
                return;
            }
            foreach (string strFileName in openFileDialog.FileNames)
            {
                // Each file that opens also becomes the current one, so after the loop the last
                // file that opened is current.
                if (!App.GExportIETWordManage.AddFile(strFileName))
                {
                    MessageBox.Show(this, "无法打开文件：" + strFileName);
                }
            }
            reportView.RefreshNode(App.GExportIETWordManage.LDataNode);
            // If every file failed, App.AppFile is still the earlier current file, and the display
            // is initialised only if that one is open.
            if (App.AppFile.IsOpen)
            {
                reportView.InitDisplay();
            }
        }

        private void OnDisplaySettingClick(object sender, RoutedEventArgs e)
        {
            new DisplaySettingWindow(this).ShowDialog();
        }

        private void OnPageSettingClick(object sender, RoutedEventArgs e)
        {
            PrintPageSettingWindow printPageSettingWindow = new PrintPageSettingWindow();
            printPageSettingWindow.Owner = this;
            // DoSure applies the page settings after 确定; any other way of closing calls DoCancel.
            if (printPageSettingWindow.ShowDialog() == true)
            {
                printPageSettingWindow.DoSure();
            }
            else
            {
                printPageSettingWindow.DoCancel();
            }
        }
    }
}
