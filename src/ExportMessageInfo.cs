using System.Windows.Controls;

namespace OBDATEC
{
    /// <summary>
    /// 报表界面的信息栏
    /// </summary>
    public class ExportMessageInfo : UserControl
    {
        /// <summary>
        /// A new panel each time, so its bindings take the current file's messages.
        /// </summary>
        public void UpdateModel()
        {
            if (App.GIETDataManage.EInfoType == InfoType.Single)
            {
                Content = new SingleInfo();
            }
            else if (App.GIETDataManage.EInfoType == InfoType.Double)
            {
                Content = new DoubleInfo();
            }
            else
            {
                Content = new CrackInfo();
            }
        }
    }
}
