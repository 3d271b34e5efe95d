/*
 * Holds static version values. FileVersion reads AppVersion and AppVersionDate, and AppName is
 * composed from AppVersionString once, when the type initialises.
 */
namespace OBDATEC
{
    /// <summary>
    /// App 的版本信息
    /// </summary>

    public class myAppVersionInfo
    {
        public static string AppVersion = "1.0.0";
        public static string AppVersionDate = "20161008";
        public static string AppVersionString = "1.0.00903";

        public static string AppName = "LORVENIX" + " V" + myAppVersionInfo.AppVersionString;
        public static SoftType softType = SoftType.Crack;
    }
}
