/*
 * Holds a curve's label text; the copy constructor and Copy take the label from another item.
 */
namespace OBDATEC
{
    /// <summary>
    /// 曲线样式
    /// </summary>
    public class CurveStyleItem
    {
        public string sLabelContent { get; set; }

        public CurveStyleItem()
        {
        }

        public CurveStyleItem(CurveStyleItem other)
        {
            Copy(other);
        }

        /// <summary>
        /// A null other throws here.
        /// </summary>
        public void Copy(CurveStyleItem other)
        {
            sLabelContent = other.sLabelContent;
        }
    }
}
