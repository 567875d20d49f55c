/*
 * Holds an undo snapshot of a gradient polyline. The constructor copies the element's current and
 * baseline width, height and point arrays. SetData writes them back, then returns what
 * base.SetData gives for the element.
 */
namespace SVGLib
{
    using System.Drawing;

    public class PathInfoGradientPolyline : PathInfo
    {
        public float nWidth;
        public float nHeight;
        public PointF[] pointArray;
        public float nWidth0 = 0.0f;
        public float nHeight0 = 0.0f;
        public PointF[] pointArray0;

        public PathInfoGradientPolyline(SvgElement s)
            : base(s)
        {
            SvgLinearGradientPolyline p = (SvgLinearGradientPolyline)s;
            nWidth = p.nWidth;
            nHeight = p.nHeight;
            // Arrays are assigned by reference, so the snapshot and the element share the same
            // PointF arrays until one side replaces them.
            pointArray = p.pointArray;
            nWidth0 = p.nWidth0;
            nHeight0 = p.nHeight0;
            pointArray0 = p.pointArray0;
        }

        public override SvgElement SetData(SvgElement s)
        {
            SvgLinearGradientPolyline p = (SvgLinearGradientPolyline)s;
            p.nWidth = nWidth;
            p.nHeight = nHeight;
            p.pointArray = pointArray;

            p.nWidth0 = nWidth0;
            p.nHeight0 = nHeight0;
            p.pointArray0 = pointArray0;
            return base.SetData(s);
        }

    }
}
