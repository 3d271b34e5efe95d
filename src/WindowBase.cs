using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace OBDATEC
{
    /// <summary>
    /// 对话框基类：模板（Themes/Generic.xaml）在内容下方显示 确定 和 取消
    /// </summary>
    public class WindowBase : Window
    {
        static WindowBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WindowBase), new FrameworkPropertyMetadata(typeof(WindowBase)));
        }

        public WindowBase()
        {
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnButtonClick));
        }

        /// <summary>
        /// 模板应用后才有值
        /// </summary>
        public Button YesButton { get; private set; }
        public Button NoButton { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            YesButton = GetTemplateChild("PART_YesButton") as Button;
            NoButton = GetTemplateChild("PART_NoButton") as Button;
        }

        /// <summary>
        /// The click bubbles up to the window; a dialog whose own handler marks it handled closes
        /// itself, otherwise 确定 closes with true and 取消 with false.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource == YesButton)
            {
                DialogResult = true;
            }
            else if (e.OriginalSource == NoButton)
            {
                DialogResult = false;
            }
        }
    }
}
