/*
 * Enumerations shared by the program. IETDataManage.SetFile uses crackTest.TestType and InfoType
 * to classify an opened file.
 */
namespace OBDATEC
{
    /// <summary>
    /// 当前窗口
    /// </summary>
    public enum CurrentEWindowDefine
    {
        TestWindow,
        Export
    }

    /// <summary>
    /// 信息类型：单面测厚、双传感器、测裂
    /// </summary>
    public enum InfoType
    {
        Single,
        Double,
        Arc
    }

    public enum SoftType
    {
        Crack
    }

    public enum CrackWaveType
    {
        Analyse
    }

    public enum SingleWaveType
    {
        Analyse
    }

    public enum DoubleWaveType
    {
        Analyse
    }

    public enum SampleMetadataOptions
    {
        None
    }

    public class crackTest
    {
        /// <summary>
        /// 测试类型：测厚、测裂
        /// </summary>
        public enum TestType
        {
            /// <summary>
            /// The order fixes the values: DepthTestType is 0 and CrackTestType is 1. These are the
            /// numbers compared with SamplePara.TestType.
            /// </summary>
            DepthTestType,
            CrackTestType
        }
    }
}
