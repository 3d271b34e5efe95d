/*
 * Defines the change-notifying data objects behind the information panels, plus a JSON store for
 * system settings. ProjectMessage, SingleTestMessage and the TestMessageBase classes raise
 * PropertyChanged only when a setter receives a different value, and in the test window also set
 * App.GIETDataManage.BIsDeal. Their SetValue methods fill them from a CAppFile and the current
 * DataOperate record, and CopyValue copies another instance, always through the setters so bound
 * controls update. Some SingleTestMessage setters also write into App.GIETDataManage. IETJson
 * loads IETSystemSet.ini into App.GIETSystemSet and writes it back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Windows.Resources;
using System.IO;

using Newtonsoft.Json;

namespace OBDATEC
{
    /// <summary>
    /// Project details shared by the test types. CrackInfo binds its project fields to the instance
    /// held in App.GIETDataManage.CProjectMessage, so edits in that panel arrive through these
    /// setters.
    /// </summary>
    public class ProjectMessage : INotifyPropertyChanged
    {
        #region 项目信息属性

        private string _strProName = "";              //项目名
        private string _itemName = "";                //标段号
        private string _builder = "";                 //施工单位
        private string _checkCompany = "";            //检测单位
        /// <summary>
        /// These two ints are bound to combo box SelectedIndex in CrackInfo and start at 0, the
        /// first item.
        /// </summary>
        private int _checkBase;                       //建筑类别
        private int _instrumentType;                  //仪器类型
        /// <summary>
        /// Both days are kept as strings; the date pickers reach them through a converter.
        /// </summary>
        private string _buildDay = "";                //施工日期
        private string _checkDay = "";                //检测日期
        public string StrProName
        {
            get
            {
                return this._strProName;
            }
            set
            {
                // Strings compare by value here, so assigning the same text raises no event and
                // leaves BIsDeal untouched.
                if (value != this._strProName)
                {
                    this._strProName = value;
                    // Only edits made while the test window is current set BIsDeal; the change
                    // event is raised whichever window is current.
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("StrProName");
                }
            }
        }
        public string ItemName
        {
            get
            {
                return this._itemName;
            }
            set
            {
                if (value != this._itemName)
                {
                    this._itemName = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("ItemName");
                }
            }
        }
        public string Builder
        {
            get
            {
                return this._builder;
            }
            set
            {
                if (value != this._builder)
                {
                    this._builder = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("Builder");
                }
            }
        }
        public string CheckCompany
        {
            get
            {
                return this._checkCompany;
            }
            set
            {
                if (value != this._checkCompany)
                {
                    this._checkCompany = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("CheckCompany");
                }
            }
        }
        public int CheckBase
        {
            get
            {
                return this._checkBase;
            }
            set
            {
                if (value != this._checkBase)
                {
                    this._checkBase = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("CheckBase");
                }
            }
        }
        public int InstrumentType
        {
            get
            {
                return this._instrumentType;
            }
            set
            {
                if (value != this._instrumentType)
                {
                    this._instrumentType = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("InstrumentType");
                }
            }
        }
        public string BuildDay
        {
            get
            {
                return this._buildDay;
            }
            set
            {
                if (value != this._buildDay)
                {
                    this._buildDay = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("BuildDay");
                }
            }
        }
        public string CheckDay
        {
            get
            {
                return this._checkDay;
            }
            set
            {
                if (value != this._checkDay)
                {
                    this._checkDay = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("CheckDay");
                }
            }
        }
        #endregion
        /// <summary>
        /// Loads project details from a file. Name, builder, company and both days come from
        /// projectInfo. ItemName is reset to empty, and CheckBase and InstrumentType are reset to
        /// 0.
        /// </summary>
        public void SetValue(CAppFile cAppFile, bool isRecover = false)
        {
            this.StrProName = cAppFile.projectInfo.StrProName;
            this.ItemName = string.Empty;
            this.Builder = cAppFile.projectInfo.Builder;
            this.CheckCompany = cAppFile.projectInfo.CheckCompany;
            this.CheckBase = 0;
            this.InstrumentType = 0;
            this.BuildDay = cAppFile.projectInfo.BuildDay;
            this.CheckDay = cAppFile.projectInfo.CheckDay;
            // When the file was analysed on the PC and isRecover is false, all eight values are
            // overwritten from the ProjectMessage saved with the matching analysis result. That is
            // the crack result, or for depth tests the single result (model 0) or double result
            // (model 1). Any other type or model keeps the values set above.
            if (cAppFile.fileHeader.IsFileAnalyseByPc && !isRecover)
            {
                // 裂缝测试
                if (cAppFile.samplePara.TestType == (int)crackTest.TestType.CrackTestType)
                {
                    this.CopyValue(cAppFile.analyseSaveResult.CCrackAnalyseSaveResult.CProjectMessage);
                }
                else if (cAppFile.samplePara.TestType == (int)crackTest.TestType.DepthTestType)
                {
                    if (cAppFile.samplePara.SampleModel == 0)
                    {
                        this.CopyValue(cAppFile.analyseSaveResult.CSingleAnalyseSaveReuslt.CProjectMessage);
                    }
                    else if (cAppFile.samplePara.SampleModel == 1)
                    {
                        this.CopyValue(cAppFile.analyseSaveResult.CDoubleAnalyseSaveReuslt.CProjectMessage);
                    }
                }
            }
        }
        /// <summary>
        /// Copies all eight values through the setters, so each one that differs raises its own
        /// event and may set BIsDeal, while equal values are skipped.
        /// </summary>
        public void CopyValue(ProjectMessage projectMessage)
        {
            this.StrProName = projectMessage.StrProName;
            this.ItemName = projectMessage.ItemName;
            this.Builder = projectMessage.Builder;
            this.CheckCompany = projectMessage.CheckCompany;
            this.CheckBase = projectMessage.CheckBase;
            this.InstrumentType = projectMessage.InstrumentType;
            this.BuildDay = projectMessage.BuildDay;
            this.CheckDay = projectMessage.CheckDay;
        }
        public event PropertyChangedEventHandler PropertyChanged;     // 定义PropertyChanged事件
        private void OnPropertyChanged(string PropertyName)
        {
            // 检查PropertyChanged事件的目标（订阅者）是否为空，如果不是空的，
            // 则表示至少有一个订阅者，以“this”（表示本类本身）和一个
            // PropertyChangedEventArgs类的实例（包含一个发生变化的属性名称）为参数，
            // 调用该事件

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
    }

    /// <summary>
    /// Values for single-sensor tests. Unlike the other message classes, several setters here also
    /// write into shared state in App.GIETDataManage, so assigning a property can recalculate data,
    /// not just notify.
    /// </summary>
    public class SingleTestMessage : INotifyPropertyChanged
    {
        #region 单孔测试信息属性
        private string _StrStructID = string.Empty;                   //structureNo
        private string _StrTestAreaID = string.Empty;                 //checkRangeNo
        private string _StrTestDotID = string.Empty;                  //speedNo
        private int _I32TestAreaThick;					                    //checkThickness                
        /// <summary>
        /// The section factor and Poisson ratio start at 0.01, not 0.
        /// </summary>
        private float _FSectionFactor = 0.01F;                        //sectionFactor
        private int _I32ConcreteStrength;				                    //concreteStrengthLevel
        private float _FPoissonRatio = 0.01F;                         //poissonRatio
        private float _FAnalyseFrequency;                             //分析频率
        private int _I32SurSpeed;                                     //检测区段波速
        private string _StrMeMo = string.Empty;					  //备注
        public string StrStructID
        {
            get
            {
                return this._StrStructID;
            }
            set
            {
                if (value != this._StrStructID)
                {
                    this._StrStructID = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("StrStructID");
                }
            }
        }
        public string StrTestAreaID
        {
            get
            {
                return this._StrTestAreaID;
            }
            set
            {
                if (value != this._StrTestAreaID)
                {
                    this._StrTestAreaID = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("StrTestAreaID");
                }
            }
        }
        public string StrTestDotID
        {
            get
            {
                return this._StrTestDotID;
            }
            set
            {
                if (value != this._StrTestDotID)
                {
                    this._StrTestDotID = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("StrTestDotID");
                }
            }
        }
        public int I32TestAreaThick
        {
            get
            {
                return _I32TestAreaThick;
            }
            set
            {
                if (value != this._I32TestAreaThick)
                {
                    this._I32TestAreaThick = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    // With a file open, the new thickness is written to the current record
                    // (CurIndex is 1-based, hence index - 1), the speeds are recomputed and
                    // SwitchSingleMessage(false) runs. Only then is the change event raised, so
                    // subscribers are notified after the recomputation.
                    if (App.AppFile.IsOpen)
                    {
                        int index = App.GIETDataManage.CDataOperate.CurIndex;
                        App.GIETDataManage.CDataOperate.datas[index - 1].CSingleData.Thickness = this._I32TestAreaThick;
                        App.GIETDataManage.CDataOperate.CaculateSpeed();
                        App.GIETDataManage.SwitchSingleMessage(false);
                    }
                    this.OnPropertyChanged("I32TestAreaThick");
                }
            }
        }
        public float FSectionFactor
        {
            get
            {
                return this._FSectionFactor;
            }
            set
            {
                if (value != this._FSectionFactor)
                {
                    this._FSectionFactor = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    // Every change is passed to SetSection, whichever window is current.
                    App.GIETDataManage.SetSection(this._FSectionFactor);
                    this.OnPropertyChanged("FSectionFactor");
                }
            }
        }
        public int I32ConcreteStrength
        {
            get
            {
                return this._I32ConcreteStrength;
            }
            set
            {
                if (value != this._I32ConcreteStrength)
                {
                    this._I32ConcreteStrength = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    // The data operator's rank, and its Poisson ratio below, are kept equal to
                    // these values.
                    App.GIETDataManage.CDataOperate.I32ConcectRank = this._I32ConcreteStrength;
                    this.OnPropertyChanged("I32ConcreteStrength");
                }
            }
        }
        public float FPoissonRatio
        {
            get
            {
                return this._FPoissonRatio;
            }
            set
            {
                if (value != this._FPoissonRatio)
                {
                    this._FPoissonRatio = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    App.GIETDataManage.CDataOperate.FPoissonRatio = this._FPoissonRatio;
                    this.OnPropertyChanged("FPoissonRatio");
                }
            }
        }
        public float FAnalyseFrequency
        {
            get
            {
                return this._FAnalyseFrequency;
            }
            set
            {
                if (value != this._FAnalyseFrequency)
                {
                    this._FAnalyseFrequency = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("FAnalyseFrequency");
                }
            }
        }
        public int I32SurSpeed
        {
            get
            {
                return this._I32SurSpeed;
            }
            set
            {
                if (value != this._I32SurSpeed)
                {
                    this._I32SurSpeed = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("I32SurSpeed");
                }
            }
        }
        public string StrMeMo
        {
            get
            {
                return this._StrMeMo;
            }
            set
            {
                if (value != this._StrMeMo)
                {
                    this._StrMeMo = value;
                    if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                        App.GIETDataManage.BIsDeal = true;
                    this.OnPropertyChanged("StrMeMo");
                }
            }
        }
        #endregion
        /// <summary>
        /// Fills the values for the current record. The analysis frequency is always derived from
        /// the record's spectrum peak. For example, with Inteval 2, SampleLen 1024 and
        /// IndexSpecturm 256 it is 1000000 / 2 * 0.25 = 125000.
        /// </summary>
        public void SetValue(CAppFile cAppFile, DataOperate dataOperate)
        {
            int index = dataOperate.CurIndex;
            float inteval = dataOperate.Inteval;
            int sampleLen = dataOperate.SampleLen;
            int maxIndex = dataOperate.datas[index - 1].CSingleData.IndexSpecturm;
            // The peak index is cast to float, so the sample length divides as a float. Without
            // this, the integer division would truncate the ratio to zero whenever the peak index
            // is below the sample length.
            this.FAnalyseFrequency = (float)(1000000.0 / inteval * ((float)maxIndex / sampleLen));
            // For a PC-analysed file, the IDs and memo come from the saved single analysis result
            // and the numbers from the record and data operator. Otherwise the IDs come from
            // projectInfo, and thickness and speed come from the channel analysis when BIsAnaly is
            // set, else from the sample parameters. In that branch, section, strength, ratio and
            // memo keep their current values.
            if (cAppFile.fileHeader.IsFileAnalyseByPc)
            {
                this.StrStructID = cAppFile.analyseSaveResult.CSingleAnalyseSaveReuslt.StructID;
                this.StrTestAreaID = cAppFile.analyseSaveResult.CSingleAnalyseSaveReuslt.StrTestID;
                this.StrTestDotID = cAppFile.analyseSaveResult.CSingleAnalyseSaveReuslt.StrSpeedID;
                // This goes through the thickness setter, so with a file open a differing value is
                // written back into the same record and the speeds are recomputed.
                this.I32TestAreaThick = dataOperate.datas[index - 1].CSingleData.Thickness;
                this.I32SurSpeed = dataOperate.datas[index - 1].Speed;
                this.I32ConcreteStrength = dataOperate.I32ConcectRank;
                this.FPoissonRatio = dataOperate.FPoissonRatio;
                // Each of the section, strength and ratio setters also writes into
                // App.GIETDataManage when its value differs.
                this.FSectionFactor = dataOperate.Section;
                this.StrMeMo = cAppFile.analyseSaveResult.CSingleAnalyseSaveReuslt.StrMemo;
            }
            else
            {
                this.StrStructID = cAppFile.projectInfo.StructureNo;
                this.StrTestAreaID = cAppFile.projectInfo.CheckRangeNo;
                this.StrTestDotID = cAppFile.projectInfo.SpeedNo;
                if (cAppFile.singleChannelAnaly.BIsAnaly)
                {
                    this.I32TestAreaThick = cAppFile.singleChannelAnaly.I32Thickness;
                    this.I32SurSpeed = cAppFile.singleChannelAnaly.I32SurSpeed;
                }
                else
                {
                    this.I32TestAreaThick = cAppFile.samplePara.Thickness;
                    this.I32SurSpeed = cAppFile.samplePara.Speed;
                }
            }
        }

        /// <summary>
        /// Copies all ten values through the setters in this order. The thickness, section,
        /// strength and ratio assignments carry the same side effects as a direct edit.
        /// </summary>
        public void CopyValue(SingleTestMessage singleTestMessage)
        {
            this.StrStructID = singleTestMessage.StrStructID;
            this.StrTestAreaID = singleTestMessage.StrTestAreaID;
            this.StrTestDotID = singleTestMessage.StrTestDotID;
            this.I32TestAreaThick = singleTestMessage.I32TestAreaThick;
            this.FSectionFactor = singleTestMessage.FSectionFactor;
            this.I32ConcreteStrength = singleTestMessage.I32ConcreteStrength;
            this.FPoissonRatio = singleTestMessage.FPoissonRatio;
            this.FAnalyseFrequency = singleTestMessage.FAnalyseFrequency;
            this.I32SurSpeed = singleTestMessage.I32SurSpeed;
            this.StrMeMo = singleTestMessage.StrMeMo;
        }

        public event PropertyChangedEventHandler PropertyChanged;     // 定义PropertyChanged事件
        private void OnPropertyChanged(string PropertyName)
        {
            // 检查PropertyChanged事件的目标（订阅者）是否为空，如果不是空的，
            // 则表示至少有一个订阅者，以“this”（表示本类本身）和一个
            // PropertyChangedEventArgs类的实例（包含一个发生变化的属性名称）为参数，
            // 调用该事件

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
    }

    /// <summary>
    /// The values that the double and crack test messages share, with change notification as in
    /// SingleTestMessage: a setter that changes the value marks the data as edited only in the test
    /// window, then notifies.
    /// </summary>
    public class TestMessageBase : INotifyPropertyChanged
    {
        #region 共有属性
        private string _StrStructID = string.Empty;                   //structureNo
        private string _StrTestAreaID = string.Empty;                 //checkRangeNo
        private int _I32SurSpeed;                                     //声速
        private float _FT1;                                           //T1
        private float _FT2;                                           //T2
        private string _StrMeMo = string.Empty;                       //备注
        public string StrStructID
        {
            get { return this._StrStructID; }
            set { this.SetProperty(ref this._StrStructID, value, "StrStructID"); }
        }
        public string StrTestAreaID
        {
            get { return this._StrTestAreaID; }
            set { this.SetProperty(ref this._StrTestAreaID, value, "StrTestAreaID"); }
        }
        public int I32SurSpeed
        {
            get { return this._I32SurSpeed; }
            set { this.SetProperty(ref this._I32SurSpeed, value, "I32SurSpeed"); }
        }
        public float FT1
        {
            get { return this._FT1; }
            set { this.SetProperty(ref this._FT1, value, "FT1"); }
        }
        public float FT2
        {
            get { return this._FT2; }
            set { this.SetProperty(ref this._FT2, value, "FT2"); }
        }
        public string StrMeMo
        {
            get { return this._StrMeMo; }
            set { this.SetProperty(ref this._StrMeMo, value, "StrMeMo"); }
        }
        #endregion

        /// <summary>
        /// IDs from the project info and the speed from the sample parameters.
        /// </summary>
        protected void SetFileValue(CAppFile cAppFile)
        {
            this.StrStructID = cAppFile.projectInfo.StructureNo;
            this.StrTestAreaID = cAppFile.projectInfo.CheckRangeNo;
            this.I32SurSpeed = cAppFile.samplePara.Speed;
        }

        /// <summary>
        /// Shared setter for the derived classes. EqualityComparer&lt;T&gt;.Default compares
        /// strings and numbers by value, and for float it treats NaN as equal to NaN, so assigning
        /// NaN twice raises one event.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, string PropertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                if (App.MGDCurrentEWindowDefine == CurrentEWindowDefine.TestWindow)
                    App.GIETDataManage.BIsDeal = true;
                // PropertyName must match the property's own name, since WPF bindings find the
                // changed property by that string.
                this.OnPropertyChanged(PropertyName);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;     // 定义PropertyChanged事件
        private void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
    }

    /// <summary>
    /// Holds the two-sensor test values shown in DoubleInfo.
    /// </summary>
    public class DoubleTestMessage : TestMessageBase
    {
        #region 双传感器测试信息属性
        private string _StrTestDotID = string.Empty;                  //speedNo
        private int _I32DeltaL;                                       //测距
        private float _FSectionFactor;                                //sectionFactor
        private int _I32ConcreteStrength;                             //concreteStrengthLevel
        private float _FPoissonRatio;                                 //poissonRatio
        public string StrTestDotID
        {
            get { return this._StrTestDotID; }
            set { this.SetProperty(ref this._StrTestDotID, value, "StrTestDotID"); }
        }
        public int I32DeltaL
        {
            get { return this._I32DeltaL; }
            set { this.SetProperty(ref this._I32DeltaL, value, "I32DeltaL"); }
        }
        /// <summary>
        /// Unlike SingleTestMessage, these setters only notify; nothing is written into
        /// App.GIETDataManage.
        /// </summary>
        public float FSectionFactor
        {
            get { return this._FSectionFactor; }
            set { this.SetProperty(ref this._FSectionFactor, value, "FSectionFactor"); }
        }
        public int I32ConcreteStrength
        {
            get { return this._I32ConcreteStrength; }
            set { this.SetProperty(ref this._I32ConcreteStrength, value, "I32ConcreteStrength"); }
        }
        public float FPoissonRatio
        {
            get { return this._FPoissonRatio; }
            set { this.SetProperty(ref this._FPoissonRatio, value, "FPoissonRatio"); }
        }
        #endregion
        /// <summary>
        /// The dot ID from the project info, the distance and T1, T2 from the current record
        /// (CurIndex is 1-based), the factors from the data operator.
        /// </summary>
        public void SetValue(CAppFile cAppFile, DataOperate dataOperate)
        {
            // The record is fetched before any assignment, so an out-of-range CurIndex throws
            // before any property changes.
            DoubleData doubleData = dataOperate.datas[dataOperate.CurIndex - 1].CDoubleData;
            this.SetFileValue(cAppFile);
            this.StrTestDotID = cAppFile.projectInfo.SpeedNo;
            this.I32DeltaL = doubleData.I32DeltaL;
            this.FT1 = doubleData.A1;
            this.FT2 = doubleData.A2;
            this.FSectionFactor = dataOperate.Section;
            this.I32ConcreteStrength = dataOperate.I32ConcectRank;
            this.FPoissonRatio = dataOperate.FPoissonRatio;
        }
    }

    /// <summary>
    /// Holds the crack test values shown in CrackInfo.
    /// </summary>
    public class CrackTestMessage : TestMessageBase
    {
        #region 测裂信息属性
        private string _StrCrackID = string.Empty;                    //裂缝编号
        private int _I32L1;                                           //L1
        private int _I32L2;                                           //L2
        private int _I32L3;                                           //L3
        private int _I32D;                                            //裂缝深度
        public string StrCrackID
        {
            get { return this._StrCrackID; }
            set { this.SetProperty(ref this._StrCrackID, value, "StrCrackID"); }
        }
        public int I32L1
        {
            get { return this._I32L1; }
            set { this.SetProperty(ref this._I32L1, value, "I32L1"); }
        }
        public int I32L2
        {
            get { return this._I32L2; }
            set { this.SetProperty(ref this._I32L2, value, "I32L2"); }
        }
        public int I32L3
        {
            get { return this._I32L3; }
            set { this.SetProperty(ref this._I32L3, value, "I32L3"); }
        }
        public int I32D
        {
            get { return this._I32D; }
            set { this.SetProperty(ref this._I32D, value, "I32D"); }
        }
        #endregion
        /// <summary>
        /// The crack ID from the project info, the lengths, times and depth from the current record
        /// (CurIndex is 1-based).
        /// </summary>
        public void SetValue(CAppFile cAppFile, DataOperate dataOperate)
        {
            // As in DoubleTestMessage.SetValue, the record lookup comes before any assignment.
            CrackData crackData = dataOperate.datas[dataOperate.CurIndex - 1].CCrackData;
            this.SetFileValue(cAppFile);
            // The crack ID is read from projectInfo.SpeedNo, the same field the double test uses
            // for its dot ID.
            this.StrCrackID = cAppFile.projectInfo.SpeedNo;
            this.I32L1 = crackData.L1;
            this.I32L2 = crackData.L2;
            this.I32L3 = crackData.L3;
            // A1 and A2 of the crack record fill the shared T1 and T2 values.
            this.FT1 = crackData.A1;
            this.FT2 = crackData.A2;
            this.I32D = crackData.I32CrackDeep;
        }
    }

    /// <summary>
    /// Reads and writes the system settings at ./IETSystemSet.ini, which resolves against the
    /// current working directory. Despite the extension, the file holds the JSON form of SystemSet.
    /// </summary>
    public class IETJson
    {
        private const string IETSystemSetIniFilePath = "./IETSystemSet.ini";
        /// <summary>
        /// Staging object. Reads land here before being copied into App.GIETSystemSet, and writes
        /// copy App.GIETSystemSet into it before serializing.
        /// </summary>
        private SystemSet SystemSet = new SystemSet();

        public IETJson()
        {
            // With no file, nothing is loaded and App.GIETSystemSet keeps its values. With a file,
            // the copy runs even when reading fails, and then the staging object still holds a new
            // SystemSet's defaults.
            if (File.Exists(IETSystemSetIniFilePath))           // 文件存在
            {
                this.RaedSystemSetIni();
                // 增加改变时限制项
                this.SetSystemSetMessage();
            }
        }

        /// <summary>
        /// Returns true only when the file exists and its text deserializes without an exception. A
        /// missing file or any failure returns false and leaves the staging object as it was.
        /// App.GIETSystemSet is not touched; SetSystemSetMessage applies the result.
        /// </summary>
        public bool RaedSystemSetIni()
        {
            bool result = false;
            //打开设备配置信息
            try
            {
                if (File.Exists(IETSystemSetIniFilePath))           // 文件存在
                {
                    // The using block closes the reader even if ReadToEnd or deserialization
                    // throws.
                    using (StreamReader re = new StreamReader(IETSystemSetIniFilePath))
                    {
                        string jsonString = re.ReadToEnd();
                        this.SystemSet = JsonConvert.DeserializeObject<SystemSet>(jsonString);
                    }
                    result = true;      //读取成功
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Copies the staged settings into the shared App.GIETSystemSet; reading the file alone
        /// does not change them.
        /// </summary>
        public void SetSystemSetMessage()
        {
            App.GIETSystemSet.Copy(this.SystemSet);
        }

        /// <summary>
        /// Saves the current App.GIETSystemSet by copying it into the staging object, serializing
        /// it, and creating or overwriting the file (append is false). Any exception, such as a
        /// path that cannot be written, is caught and reported as false.
        /// </summary>
        public bool WriteSystemSetIni()
        {
            bool result = false;
            //打开设备配置信息
            try
            {
                this.SystemSet.Copy(App.GIETSystemSet);
                string strJson = JsonConvert.SerializeObject(this.SystemSet);
                using (StreamWriter sw = new StreamWriter(IETSystemSetIniFilePath, false))
                {
                    sw.Write(strJson);
                }
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
    }
}
