/*
 * Snapshots the size and point fields of an SvgSolidPolyline and writes them back onto one later.
 * In both directions the element is also passed to the PathInfo base.
 */
namespace SVGLib
{
    using System.Drawing;

    public class PathInfoSolidPolyline : PathInfo
    {
        public float nWidth;
        public float nHeight;

        public float nWidth0;
        public float nHeight0;

        public PointF[] pointArray; 
        public PointF[] pointArray0;

        /// <summary>
        /// The cast requires an SvgSolidPolyline and throws for any other element. The arrays are
        /// assigned by reference, so the snapshot shares them with the element rather than holding
        /// copies.
        /// </summary>
        public PathInfoSolidPolyline(SvgElement s)
            : base(s)
        {
            SvgSolidPolyline sp = (SvgSolidPolyline)s;
            this.nWidth = sp.nWidth;
            this.nHeight = sp.nHeight;
            this.pointArray = sp.pointArray;
            this.nWidth0 = sp.nWidth0;
            this.nHeight0 = sp.nHeight0;
            this.pointArray0 = sp.pointArray0;
        }

        /// <summary>
        /// Restores the six fields onto the element first and then returns whatever the base
        /// SetData gives for it.
        /// </summary>
        public override SvgElement SetData(SvgElement s)
        {
            SvgSolidPolyline sp = (SvgSolidPolyline)s;
            ((SvgSolidPolyline)sp).nWidth = this.nWidth;
            ((SvgSolidPolyline)sp).nHeight = this.nHeight;
            ((SvgSolidPolyline)sp).pointArray = this.pointArray;
            ((SvgSolidPolyline)sp).nWidth0 = this.nWidth0;
            ((SvgSolidPolyline)sp).nHeight0 = this.nHeight0;
            ((SvgSolidPolyline)sp).pointArray0 = this.pointArray0;
            return base.SetData(s);
        }

    }

}
