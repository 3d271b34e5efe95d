/*
 * Edits the shared App.DisplaySetting curve styles in place and undoes the edits on cancel.
 * Window_Loaded copies each live item into a backup array, binds the list to the live array and
 * hooks the OK and Cancel buttons. Cancel copies each backup back over its live item, and both
 * buttons end by dropping the backup. Both handlers use the count and backup set during load, so
 * they must not run before it.
 */
using System.Windows;
using System.Windows.Controls;


namespace OBDATEC
{
    /// <summary>
    /// DisplaySettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DisplaySettingWindow : WindowBase
    {
        /// <summary>
        /// Holds one copy per live item from load until a button is pressed; Clear sets it to null
        /// afterwards.
        /// </summary>
        private CurveStyleItem[] _curveStyleItemsBk;
        private int _ItemsCount = 1;

        public DisplaySettingWindow()
        {
            InitializeComponent();
        }

        public DisplaySettingWindow(Window myOwner, bool bShowTaskBar = false)
        {
            InitializeComponent();
            this.Owner = myOwner;
            this.ShowInTaskbar = bShowTaskBar;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _ItemsCount = App.DisplaySetting.CurveStyleItemCount;
            _curveStyleItemsBk = new CurveStyleItem[_ItemsCount];
            for (int i = 0; i < _ItemsCount; i++)
			{
                _curveStyleItemsBk[i] = new CurveStyleItem(App.DisplaySetting.CurveStyleItems[i]); 
			}       
            // Clearing ItemsSource first makes the list rebuild its items even when the same array
            // is assigned again.
            this.listStyle.ItemsSource = null;
            this.listStyle.ItemsSource = App.DisplaySetting.CurveStyleItems;

            #region 加载成功给按钮添加事件

            if (YesButton != null)
            {
                YesButton.Click += new RoutedEventHandler(OnOKClick);
            }

            if (NoButton != null)
            {
                NoButton.Click += new RoutedEventHandler(OnCancelClick);
            }

            #endregion
        }

        private void OnOKClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            e.Handled = true;
            Clear();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            e.Handled = true;
            // Restores into the existing objects rather than swapping the array, so the list stays
            // bound to the same items.
            for (int j = 0; j < _ItemsCount; j++)
            {
                App.DisplaySetting.CurveStyleItems[j].Copy(_curveStyleItemsBk[j]);
            }            
            Clear();
        }

        /// <summary>
        /// 清除备份记录
        /// </summary>
        private void Clear()
        {
            for (int i = 0; i < _ItemsCount; i++)
            {
                _curveStyleItemsBk[i] = null;
            }
            _curveStyleItemsBk = null;
        } 
    }
}
