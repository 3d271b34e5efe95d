/*
 * Holds the curve display styles, built in the constructor as a one-element array whose only item
 * is labelled "X-Y曲线". CurveStyleItemCount stays at 1 to match that array's length.
 */
namespace OBDATEC
{
    public class DislaySetting
    {
        private CurveStyleItem[] _curveStyleItems;
        public CurveStyleItem[] CurveStyleItems
        {
            get { return _curveStyleItems; }
        }
        private int _curveStyleItemCount = 1;
        public int CurveStyleItemCount
        {
            get { return _curveStyleItemCount; }
        }

        public DislaySetting()   // 构造函数
        {
            InitilizedCurveStyle();
        }

        private void InitilizedCurveStyle()
        {
            _curveStyleItems = new CurveStyleItem[1] { new CurveStyleItem() { sLabelContent = "X-Y曲线" } };
            _curveStyleItemCount = 1;
        }
    }
}
