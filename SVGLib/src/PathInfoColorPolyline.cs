/*
 * Captures the current and original sizes and point arrays of an SvgTextureColorPolyline when
 * constructed. SetData writes the same six values onto the element it is given, then lets the base
 * PathInfo handle the rest and supplies the return value.
 */
using System.Drawing;

namespace SVGLib
{
    public class PathInfoColorPolyline : PathInfo
    {
        public float nWidth; //当前宽度
        public float nHeight; //当前高度
        public float nWidth0; //原始宽度
        public float nHeight0; //原始高度
        public PointF[] pointArray;
        public PointF[] pointArray0; //原始的点数据
        public PathInfoColorPolyline(SvgElement s)
            : base(s)
        {
            SvgTextureColorPolyline svgColorPolyline = (SvgTextureColorPolyline)s;
            nWidth = svgColorPolyline.nWidth;
            nHeight = svgColorPolyline.nHeight;
            // Arrays are assigned by reference, so this snapshot shares them with the element and
            // sees any later in-place edits to its points.
            pointArray = svgColorPolyline.pointArray;
            nWidth0 = svgColorPolyline.nWidth0;
            nHeight0 = svgColorPolyline.nHeight0;
            pointArray0 = svgColorPolyline.pointArray0;

        }
        public override SvgElement SetData(SvgElement s)
        {
            SvgTextureColorPolyline svgColorPolyline = (SvgTextureColorPolyline)s;
            svgColorPolyline.nWidth = nWidth;
            svgColorPolyline.nHeight = nHeight;
            svgColorPolyline.pointArray = pointArray;
            svgColorPolyline.nWidth0 = nWidth0;
            svgColorPolyline.nHeight0 = nHeight0;
            svgColorPolyline.pointArray0 = pointArray0;

            return base.SetData(s);
        }

    }
}
