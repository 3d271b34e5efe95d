/*
 * Holds one opened file and the messages that the info panels bind to. SetFile copies the file's
 * records and sample parameters into DataOperate, picks the info type, makes itself App's current
 * manager and file, then fills the matching message. SetSection later recomputes every record's
 * speed and refreshes the single-test speed. DataOperate shares the file's record list rather than
 * copying it, so the speeds written by CaculateSpeed land in the file's own Data objects.
 */
using System;
using System.Collections.Generic;

namespace OBDATEC
{
    /// <summary>
    /// 一个文件的记录与计算参数
    /// </summary>
    public class DataOperate
    {
        /// <summary>
        /// 当前记录，从 1 开始
        /// </summary>
        public int CurIndex { get; set; }
        /// <summary>
        /// After SetFile this is the same list object as the opened CAppFile's datas.
        /// </summary>
        public List<Data> datas { get; set; }
        /// <summary>
        /// 采样间隔（µs）
        /// </summary>
        public float Inteval { get; set; }
        public int SampleLen { get; set; }
        /// <summary>
        /// 截面形状系数 β
        /// </summary>
        public float Section { get; set; }
        public int I32ConcectRank { get; set; }
        public float FPoissonRatio { get; set; }

        public DataOperate()
        {
            CurIndex = 1;
            datas = new List<Data>();
            // This is the default β until SetSection is called.
            Section = 0.96f;
        }

        /// <summary>
        /// 每条记录的波速：主频 f = 1000000 / Inteval * IndexSpecturm / SampleLen（同
        /// SingleTestMessage.SetValue），波速 = 2 * 厚度(m) * f / β，取整 m/s。
        /// For example, an interval of 2, 1024 samples, a peak at index 20, 200 mm and β 0.96 give
        /// 4069 m/s.
        /// </summary>
        public void CaculateSpeed()
        {
            foreach (Data data in datas)
            {
                // The index is cast to double before dividing, so an index smaller than SampleLen
                // does not truncate to 0.
                double frequency = 1000000.0 / Inteval * ((double)data.CSingleData.IndexSpecturm / SampleLen);
                // With the summary's numbers: f = 500000 × 20 / 1024 = 9765.625 Hz. Then 0.4 m × 2
                // × 9765.625 / 2 = 3906.25, and 3906.25 / 0.96 = 4069.01, which rounds to 4069.
                data.Speed = (int)Math.Round(2 * data.CSingleData.Thickness / 1000.0 * frequency / Section);
            }
        }
    }

    /// <summary>
    /// 一个打开的文件及其界面信息
    /// </summary>
    public class IETDataManage
    {
        public ProjectMessage CProjectMessage { get; set; }
        public SingleTestMessage CSingleTestMessage { get; set; }
        public DoubleTestMessage CDoubleTestMessage { get; set; }
        public CrackTestMessage CCrackTestMessage { get; set; }
        public DataOperate CDataOperate { get; set; }
        /// <summary>
        /// 数据已编辑
        /// </summary>
        public bool BIsDeal { get; set; }
        public InfoType EInfoType { get; set; }
        public CAppFile AppFile { get; set; }

        public IETDataManage()
        {
            CProjectMessage = new ProjectMessage();
            CSingleTestMessage = new SingleTestMessage();
            CDoubleTestMessage = new DoubleTestMessage();
            CCrackTestMessage = new CrackTestMessage();
            CDataOperate = new DataOperate();
            AppFile = new CAppFile();
        }

        /// <summary>
        /// 设置截面系数；文件打开时重算波速并刷新单面测试信息
        /// </summary>
        public void SetSection(float fSection)
        {
            CDataOperate.Section = fSection;
            // This reads App.AppFile, the current file, not this manager's AppFile; SetFile makes
            // the two the same.
            if (App.AppFile.IsOpen)
            {
                CDataOperate.CaculateSpeed();
                // false refreshes only the speed of record CurIndex; the other single-test fields
                // keep their values.
                SwitchSingleMessage(false);
            }
        }

        /// <summary>
        /// true: 从文件读入单面测试信息；false: 只取当前记录的波速
        /// </summary>
        public void SwitchSingleMessage(bool bReadFile)
        {
            if (bReadFile)
            {
                CSingleTestMessage.SetValue(AppFile, CDataOperate);
            }
            else
            {
                // CurIndex counts from 1, so record 1 is datas[0]. An empty record list throws
                // here.
                CSingleTestMessage.I32SurSpeed = CDataOperate.datas[CDataOperate.CurIndex - 1].Speed;
            }
        }

        /// <summary>
        /// The message setters write into App.GIETDataManage, so this manager and its file become
        /// the current ones before the messages are filled.
        /// </summary>
        public void SetFile(CAppFile cAppFile)
        {
            AppFile = cAppFile;
            CDataOperate.datas = cAppFile.datas;
            CDataOperate.Inteval = cAppFile.samplePara.Inteval;
            CDataOperate.SampleLen = cAppFile.samplePara.SampleLen;
            // Each new file starts at its first record.
            CDataOperate.CurIndex = 1;
            // A crack test wins over SampleModel. Otherwise SampleModel 1 means two sensors, and
            // any other value means a single sensor.
            if (cAppFile.samplePara.TestType == (int)crackTest.TestType.CrackTestType)
            {
                EInfoType = InfoType.Arc;
            }
            else if (cAppFile.samplePara.SampleModel == 1)
            {
                EInfoType = InfoType.Double;
            }
            else
            {
                EInfoType = InfoType.Single;
            }
            App.GIETDataManage = this;
            App.AppFile = cAppFile;

            CProjectMessage.SetValue(cAppFile);
            if (EInfoType == InfoType.Single)
            {
                // true fills the single-test message from the file and its records.
                SwitchSingleMessage(true);
            }
            else if (EInfoType == InfoType.Double)
            {
                CDoubleTestMessage.SetValue(cAppFile, CDataOperate);
            }
            else
            {
                CCrackTestMessage.SetValue(cAppFile, CDataOperate);
            }
        }
    }
}
