/*
 * Holds the waveform data and analysis settings of one display window. Data keeps lists of raw and
 * processed sample arrays with per-list settings, plus one each of SingleData, DoubleData and
 * CrackData for three kinds of measurement parameters. Each parameter class has a CopyValue method
 * that copies another instance's values into this one field by field, so the target object keeps
 * its identity. Data's constructor creates every list and parameter object, and Clear empties the
 * lists without replacing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace OBDATEC
{
    /// <summary>
    /// 时窗参数
    /// </summary>
    public class SingleData
    {
        /// <summary>
        /// 主界面频谱值
        /// </summary>
        public float[] SpecturmData
        {
            get;
            set;
        }
        /// <summary>
        /// 主界面频谱长度
        /// </summary>
        public int SpecturmLen
        {
            get;
            set;
        }
        /// <summary>
        /// 主界面频谱扩展长度
        /// </summary>
        public int SpecturmExpend
        {
            get;
            set;
        }
        /// <summary>
        /// 主界面频谱Index
        /// </summary>
        public int IndexSpecturm
        {
            get;
            set;
        }
		/// <summary>
		/// 厚度
		/// </summary>
		public int Thickness
		{
			get;
			set;
		}
        /// <summary>
        /// Scalars are copied first because the array copy sizes itself by the newly copied
        /// SpecturmLen. The source array must therefore hold at least that many values, or indexing
        /// throws IndexOutOfRangeException. Longer source arrays are cut: SpecturmLen 512 with a
        /// 1024-element source keeps the first 512.
        /// </summary>
        public void CopyValue(SingleData singleData)
        {
            SpecturmLen = singleData.SpecturmLen;
            SpecturmExpend = singleData.SpecturmExpend;
            IndexSpecturm = singleData.IndexSpecturm;
			Thickness = singleData.Thickness;

            // A null source array leaves this object's current SpecturmData in place rather than
            // clearing it.
            if (singleData.SpecturmData != null)
            {
                // A fresh array is allocated, so later writes to either object's spectrum do not
                // affect the other. SpecturmLen 0 yields an empty array.
                SpecturmData = new float[SpecturmLen];
                for (int i = 0; i < SpecturmLen; i++)
                {
                    SpecturmData[i] = singleData.SpecturmData[i];
                }
            }
        }
    }

    /// <summary>
    /// 单孔参数
    /// </summary>
    public class DoubleData
    {
        /// <summary>
        /// 发射接受index
        /// </summary>
        public int Index1
        {
            get;
            set;
        }
        public int Index2
        {
            get;
            set;
        }
        /// <summary>
        /// 孔距
        /// </summary>
        public int I32DeltaL
        {
            get;
            set;
        }
        /// <summary>
        /// T1
        /// </summary>
        public float A1
        {
            get;
            set;
        }
        /// <summary>
        /// T2
        /// </summary>
        public float A2
        {
            get;
            set;
        }
        /// <summary>
        /// Copies all five values; since every field is a value type, the two objects share nothing
        /// afterwards.
        /// </summary>
        public void CopyValue(DoubleData doubleData)
        {
            Index1 = doubleData.Index1;
            Index2 = doubleData.Index2;
            I32DeltaL = doubleData.I32DeltaL;
            A1 = doubleData.A1;
            A2 = doubleData.A2;
        }
    }

    /// <summary>
    /// 测裂参数
    /// </summary>
    public class CrackData
    {
        /// <summary>
        /// 裂缝深度
        /// </summary>
        public int I32CrackDeep
        {
            get;
            set;
        }
        /// <summary>
        /// 裂缝长度
        /// </summary>
        public int L1
        {
            get;
            set;
        }
        public int L2
        {
            get;
            set;
        }
        public int L3
        {
            get;
            set;
        }

        public int Index1
        {
            get;
            set;
        }
        public int Index2
        {
            get;
            set;
        }
        public float A1
        {
            get;
            set;
        }
        public float A2
        {
            get;
            set;
        }

        /// <summary>
        /// Copies all eight values into this instance, so references to it held elsewhere see the
        /// new values.
        /// </summary>
        public void CopyValue(CrackData crackData)
        {
            I32CrackDeep = crackData.I32CrackDeep;
            L1 = crackData.L1;
            L2 = crackData.L2;
            L3 = crackData.L3;
            Index1 = crackData.Index1;
            Index2 = crackData.Index2;
            A1 = crackData.A1;
            A2 = crackData.A2;
        }
    }

    /// <summary>
    /// 记录曲线图各种参数
    /// </summary>
    public class Data
    {
        /// <summary>
        /// 原始波列数据
        /// </summary>
        public List<float[]> WaveData
        {
            get;
            set;
        }
        /// <summary>
        /// 窗口所有通道默认的最大值
        /// </summary>
        public List<float> FMaxValue
        {
            get;
            set;
        }
        /// <summary>
        /// 处理后波列数据
        /// </summary>
        public List<float[]> DataRet
        {
            get;
            set;
        }
        /// <summary>
        ///高通
        /// </summary>
        public List<int> HighPass
        {
            get;
            set;
        }
        /// <summary>
        /// 低通
        /// </summary>
        public List<int> LowPass
        {
            get;
            set;
        }
        /// <summary>
        /// 窗口数据时长
        /// </summary>
        public float TimeExpend
        {
            get;
            set;
        }
        /// <summary>
        /// 水平位置
        /// </summary>
        public List<int> MoveH
        {
            get;
            set;
        }
        /// <summary>
        /// 垂直位置
        /// </summary>
        public List<int> MoveV
        {
            get;
            set;
        }

        /// <summary>
        /// 通道是否复制过
        /// </summary>
        public List<bool> IsCopy
        {
            get;
            set;
        }

        /// <summary>
        /// 当前窗口测试速度
        /// </summary>
        public int Speed
        {
            get;
            set;
        }

        /// <summary>
        /// 记录时窗的参数
        /// </summary>
        public SingleData CSingleData
        {
            get;
            set;
        }
        /// <summary>
        /// 记录孔距的参数
        /// </summary>
        public DoubleData CDoubleData
        {
            get;
            set;
        }

        /// <summary>
        /// 记录测裂的参数
        /// </summary>
        public CrackData CCrackData
        {
            get;
            set;
        }
        /// <summary>
        /// Every list starts empty and all three parameter objects exist, so no collection or
        /// parameter property of a new Data is null unless a caller assigns null later.
        /// </summary>
        public Data()
        {
            WaveData = new List<float[]>();
            DataRet = new List<float[]>();
            HighPass = new List<int>();
            LowPass = new List<int>();
            MoveH = new List<int>();
            MoveV = new List<int>();
            IsCopy = new List<bool>();
            FMaxValue = new List<float>();
            CSingleData = new SingleData();
            CDoubleData = new DoubleData();
            CCrackData = new CrackData();
        }

        /// <summary>
        /// Lists are emptied in place, so code holding references to them sees them empty.
        /// TimeExpend, Speed, CDoubleData, CCrackData and the scalar fields of CSingleData keep
        /// their values; only the spectrum array is dropped.
        /// </summary>
        public void Clear()
        {
            WaveData.Clear();
            DataRet.Clear();
            HighPass.Clear();
            LowPass.Clear();
            IsCopy.Clear();
            MoveH.Clear();
            MoveV.Clear();
            FMaxValue.Clear();
            CSingleData.SpecturmData = null;
        }

        /// <summary>
        /// Returns 0.02 for a channel index past the end of DataRet, for example chn 3 when only
        /// three processed arrays exist. Otherwise it returns what myAlgorithm.GetAbsMaxValue gives
        /// over that channel's whole array. A negative chn passes the check and makes the list
        /// indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public float GetAMax(int chn)
        {
            float fMax = 0.02f;
            if (chn < DataRet.Count)
            {
                fMax = myAlgorithm.GetAbsMaxValue(DataRet[chn], DataRet[chn].Length);
            }

            return fMax;
        }
    }
}
