/*
 * Plots one record of the current file as a polyline. OnRender reads record CurIndex from
 * App.GIETDataManage's DataOperate and asks GetCurve for the points, the scale maximum and the
 * baseline. Subclasses change only where the curve comes from: the spectrum view overrides
 * GetCurve, while the wave views keep the channel curve from DataRet.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace OBDATEC
{
    /// <summary>
    /// 曲线图：IsReDraw 置 true 时按 App.GIETDataManage 的当前记录重画。
    /// A wave is drawn with zero at mid-height and the spectrum from the bottom, both across the
    /// whole width and scaled to the largest absolute value. With no record nothing is drawn.
    /// </summary>
    public abstract class DrawCurveBase : FrameworkElement
    {
        /// <summary>
        /// 记录序号，从 1 开始
        /// </summary>
        public int CurIndex { get; set; }
        /// <summary>
        /// 通道，从 1 开始；双传感器与测裂波形用
        /// </summary>
        public int I32CurrentChn { get; set; } = 1;

        /// <summary>
        /// OnRender clears this, so setting IsReDraw to true again after a render invalidates once
        /// more.
        /// </summary>
        private bool _isReDraw;
        public bool IsReDraw
        {
            get { return _isReDraw; }
            set
            {
                _isReDraw = value;
                if (value)
                {
                    InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// 波形：第 I32CurrentChn 通道的处理后数据
        /// </summary>
        protected virtual float[] GetCurve(Data data, out int len, out float fMax, out bool bFromBottom)
        {
            // GetAMax runs even when DataRet lacks the channel; the tests show it returns 0.02
            // then. A missing curve still stops at the length check in OnRender.
            fMax = data.GetAMax(I32CurrentChn - 1);
            bFromBottom = false;
            // For example, channel 2 with only one curve in DataRet gives null and a length of 0.
            float[] curve = I32CurrentChn - 1 < data.DataRet.Count ? data.DataRet[I32CurrentChn - 1] : null;
            len = curve == null ? 0 : curve.Length;
            return curve;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Cleared before drawing, so the next true given to IsReDraw starts a new render.
            _isReDraw = false;
            drawingContext.DrawRectangle(Brushes.White, new Pen(Brushes.Gray, 1), new Rect(RenderSize));
            List<Data> datas = App.GIETDataManage.CDataOperate.datas;
            // CurIndex counts from 1. A value of 0, or one past the last record, draws only the
            // frame.
            if (CurIndex < 1 || CurIndex > datas.Count)
            {
                return;
            }
            int len;
            float fMax;
            bool bFromBottom;
            float[] curve = GetCurve(datas[CurIndex - 1], out len, out fMax, out bFromBottom);
            // A line needs at least two points, and a zero maximum would divide by zero in the
            // scale.
            if (len < 2 || fMax == 0)
            {
                return;
            }
            double y0 = bFromBottom ? ActualHeight : ActualHeight / 2;
            // The largest absolute value fills the half-height, or the full height when drawn from
            // the bottom. For example, a height of 200 and an fMax of 4 give a scale of 25 for a
            // wave, so 4 sits at y 0 and -4 at y 200.
            double scale = y0 / fMax;
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(new Point(0, y0 - curve[0] * scale), false, false);
                for (int i = 1; i < len; i++)
                {
                    // Points are spread evenly from 0 to the full width: 5 points on a width of
                    // 400 fall at 0, 100, 200, 300 and 400.
                    context.LineTo(new Point(ActualWidth * i / (len - 1), y0 - curve[i] * scale), true, false);
                }
            }
            drawingContext.DrawGeometry(null, new Pen(Brushes.Blue, 1), geometry);
        }
    }

    /// <summary>
    /// 单面测试波形（通道 1）
    /// </summary>
    public class DrawSingleWave : DrawCurveBase
    {
        public SingleWaveType ESingleWaveType { get; set; }
    }

    /// <summary>
    /// 单面测试频谱
    /// </summary>
    public class DrawSpectrum : DrawCurveBase
    {
        /// <summary>
        /// Another name for CurIndex, for bindings.
        /// </summary>
        public int INT32CurveIndex
        {
            get { return CurIndex; }
            set { CurIndex = value; }
        }

        protected override float[] GetCurve(Data data, out int len, out float fMax, out bool bFromBottom)
        {
            float[] curve = data.CSingleData.SpecturmData;
            // Only the first SpecturmLen values are plotted and scaled. The baseline is the bottom
            // edge, so the peak reaches the top.
            len = curve == null ? 0 : data.CSingleData.SpecturmLen;
            fMax = myAlgorithm.GetAbsMaxValue(curve, len);
            bFromBottom = true;
            return curve;
        }
    }

    /// <summary>
    /// 双传感器测试波形
    /// </summary>
    public class DrawDoubleWave : DrawCurveBase
    {
        public DoubleWaveType EDoubleWaveType { get; set; }
    }

    /// <summary>
    /// 测裂波形
    /// </summary>
    public class DrawCrackWave : DrawCurveBase
    {
        public CrackWaveType ECrackWaveType { get; set; }
    }
}
