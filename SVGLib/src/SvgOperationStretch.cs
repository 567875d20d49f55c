/*
 * Operation record for a stretch on an element, carrying one point alongside its type and element.
 */
using System.Drawing;

namespace SVGLib
{
    internal class SvgOperationStretch : SvgOperation
    {
        public PointF point;

        public SvgOperationStretch(SvgOperation.OperationType type, SvgElement svgEle)
            : base(type, svgEle)
        {
            operationtype = type;
            svgElement = svgEle;
        }
    }
}
