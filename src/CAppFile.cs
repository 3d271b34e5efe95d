/*
 * Reads a test data file into one object graph. Open has FileVersion check the 40-byte version
 * header, then fills this instance's sections from the JSON body through Json.NET's
 * PopulateObject. The constructor gives every section and the record list an empty instance, so a
 * file that never opens still exposes empty sections rather than nulls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Newtonsoft.Json;

namespace OBDATEC
{
    /// <summary>
    /// 测试数据文件：前 40 字节为 FileVersion 的版本头，其后为 UTF-8 JSON
    /// </summary>
    public class CAppFile
    {
        /// <summary>
        /// Open sets this to true after the body is read and to false after an exception. A refused
        /// header returns early and leaves it as it was.
        /// </summary>
        public bool IsOpen { get; set; }
        public FileHeader fileHeader { get; set; }
        public ProjectInfo projectInfo { get; set; }
        public SamplePara samplePara { get; set; }
        public AnalyseSaveResult analyseSaveResult { get; set; }
        public SingleChannelAnaly singleChannelAnaly { get; set; }
        /// <summary>
        /// 记录
        /// </summary>
        public List<Data> datas { get; set; }

        /// <summary>
        /// The body is read into these existing objects, so they must exist before Open.
        /// </summary>
        public CAppFile()
        {
            fileHeader = new FileHeader();
            projectInfo = new ProjectInfo();
            samplePara = new SamplePara();
            analyseSaveResult = new AnalyseSaveResult();
            singleChannelAnaly = new SingleChannelAnaly();
            datas = new List<Data>();
        }

        /// <summary>
        /// A file shorter than the header, with a header that FileVersion refuses, or with a body
        /// that does not read, gives false and the file stays closed.
        /// </summary>
        public bool Open(string strPath)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(strPath);
                // The length check runs first, so ParseFileVersion never sees fewer than 40 bytes.
                // A 39-byte file returns false here.
                if (bytes.Length < 40 || !new FileVersion().ParseFileVersion(bytes))
                {
                    return false;
                }
                // The JSON starts at byte 40 and runs to the end, so a 1040-byte file gives 1000
                // bytes of text. PopulateObject reuses the existing section objects. Under
                // Json.NET's default object creation handling it also adds to the existing datas
                // list, so each open is done on a fresh CAppFile.
                JsonConvert.PopulateObject(Encoding.UTF8.GetString(bytes, 40, bytes.Length - 40), this);
                IsOpen = true;
            }
            catch (Exception)
            {
                // An IO error or JSON that does not parse lands here, and the method then returns
                // false.
                IsOpen = false;
            }
            return IsOpen;
        }
    }

    public class FileHeader
    {
        public bool IsFileAnalyseByPc { get; set; }
    }

    public class ProjectInfo
    {
        public string StrProName { get; set; }
        public string Builder { get; set; }
        public string CheckCompany { get; set; }
        public string BuildDay { get; set; }
        public string CheckDay { get; set; }
        public string StructureNo { get; set; }
        public string CheckRangeNo { get; set; }
        public string SpeedNo { get; set; }
    }

    /// <summary>
    /// IETDataManage.SetFile chooses the info type from these fields. A TestType equal to
    /// crackTest.TestType.CrackTestType comes first; otherwise it checks SampleModel.
    /// </summary>
    public class SamplePara
    {
        /// <summary>
        /// crackTest.TestType
        /// </summary>
        public int TestType { get; set; }
        /// <summary>
        /// 测厚时 0 单面，1 双传感器
        /// </summary>
        public int SampleModel { get; set; }
        public int Thickness { get; set; }
        public int Speed { get; set; }
        /// <summary>
        /// 采样间隔（µs）
        /// </summary>
        public float Inteval { get; set; }
        /// <summary>
        /// DataOperate.CaculateSpeed divides by this, together with Inteval, to turn a spectrum
        /// index into a frequency.
        /// </summary>
        public int SampleLen { get; set; }
    }

    public class AnalyseSaveResult
    {
        public SingleAnalyseSaveReuslt CSingleAnalyseSaveReuslt { get; set; }
        public ProjectAnalyseSaveResult CDoubleAnalyseSaveReuslt { get; set; }
        public ProjectAnalyseSaveResult CCrackAnalyseSaveResult { get; set; }

        /// <summary>
        /// Each slot gets its own instance, so the three results never share a ProjectMessage.
        /// </summary>
        public AnalyseSaveResult()
        {
            CSingleAnalyseSaveReuslt = new SingleAnalyseSaveReuslt();
            CDoubleAnalyseSaveReuslt = new ProjectAnalyseSaveResult();
            CCrackAnalyseSaveResult = new ProjectAnalyseSaveResult();
        }
    }

    public class ProjectAnalyseSaveResult
    {
        public ProjectMessage CProjectMessage { get; set; }

        public ProjectAnalyseSaveResult()
        {
            CProjectMessage = new ProjectMessage();
        }
    }

    /// <summary>
    /// CProjectMessage comes from the base constructor.
    /// </summary>
    public class SingleAnalyseSaveReuslt : ProjectAnalyseSaveResult
    {
        public string StructID { get; set; }
        public string StrTestID { get; set; }
        public string StrSpeedID { get; set; }
        public string StrMemo { get; set; }
    }

    public class SingleChannelAnaly
    {
        public bool BIsAnaly { get; set; }
        public int I32Thickness { get; set; }
        public int I32SurSpeed { get; set; }
    }
}
