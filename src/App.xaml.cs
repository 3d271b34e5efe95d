using System.Windows;

namespace OBDATEC
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 本程序的窗口为报表界面
        /// </summary>
        public static CurrentEWindowDefine MGDCurrentEWindowDefine = CurrentEWindowDefine.Export;
        /// <summary>
        /// 当前显示的文件，信息界面绑定它的信息
        /// </summary>
        public static IETDataManage GIETDataManage = new IETDataManage();
        public static CAppFile AppFile = new CAppFile();
        public static SystemSet GIETSystemSet = new SystemSet();
        public static DislaySetting DisplaySetting = new DislaySetting();
        /// <summary>
        /// The same object as GIETSystemSet.PrintPageInfo, so the page setup is saved with it.
        /// </summary>
        public static PrintPageInfo PrintPageInfo = GIETSystemSet.PrintPageInfo;
        public static ExportIETWordManage GExportIETWordManage = new ExportIETWordManage();

        private IETJson _ietJson;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            _ietJson = new IETJson();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _ietJson.WriteSystemSetIni();
            base.OnExit(e);
        }
    }
}
