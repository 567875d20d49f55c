/*
 * Records a move operation on an SVG element along with a center point; the two properties read
 * and write the public fields directly, and the constructor passes the type and element to the
 * base operation.
 */
namespace SVGLib
{
    using System.Drawing.Drawing2D;
    using System.Xml.Serialization;

    internal class SvgOperationMove : SvgOperation
    {
        public float m_nXCenter0;
        public float m_nYCenter0;
        public float m_nXCenter
        {
            get { return m_nXCenter0; }
            set { m_nXCenter0 = value; }
        }
        public float m_nYCenter
        {
            get { return m_nYCenter0; }
            set { m_nYCenter0 = value; }
        }

        public SvgOperationMove(SvgOperation.OperationType type, SvgElement svgEle)
            : base(type, svgEle)
        {
            base.operationtype = type;
            base.svgElement = svgEle;
        }
    }
}
