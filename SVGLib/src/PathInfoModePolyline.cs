using System;
using System.Drawing;

namespace SVGLib
{
    /// <summary>
    /// A class that describes the Path(/polyline)'s detailed information.
    /// </summary>
    public class PathInfoModePolyline : PathInfo
    {
        /// <summary>
        /// The record of the previous Path's Width
        /// </summary>
        public float nWidth;

        /// <summary>
        /// The record of the previous Path's Height.
        /// </summary>
        public float nHeight;

        /// <summary>
        /// The record of the previous points' ordered together.
        /// </summary>
        public PointF[] pointArray;

        /// <summary>
        /// The record of the pre-previous(Oldest) Path's Width
        /// </summary>
        public float nWidth0;

        /// <summary>
        /// The record of the pre-Previous(Oldest) Path's Height.
        /// </summary>
        public float nHeight0;

        /// <summary>
        /// The record of the pre-previous(Oldest) points' ordered together.
        /// </summary>
        public PointF[] pointArray0;


        /// <summary>
        /// Initialize from a specified Element Object(Now is SvgModePolyline)
        /// And call the base initialize function.
        /// </summary>
        /// <param name="s">The Element object to work on(Now is SvgModePolyline)</param>
        public PathInfoModePolyline(SvgElement s) : 
            base(s)
        {
            SvgModePolyline sp = (SvgModePolyline)s;
            nWidth = sp.nWidth;
            nHeight = sp.nHeight;
            pointArray = sp.pointArray;

            nWidth0 = sp.nWidth0;
            nHeight0 = sp.nHeight0;
            pointArray0 = sp.pointArray0;
        }

        /// <summary>
        /// Call the base setdata function,
        /// And restore the private data.
        /// </summary>
        /// <param name="s">The Svg Element Object to work on</param>
        /// <returns>The input object (not new)</returns>
        public override SvgElement SetData(SvgElement s)
        {
            SvgModePolyline sp = (SvgModePolyline)s;
            sp.nWidth = this.nWidth;
            sp.nHeight = this.nHeight;
            sp.pointArray = this.pointArray;

            sp.nWidth0 = this.nWidth0;
            sp.nHeight0 = this.nHeight0;
            sp.pointArray0 = this.pointArray0;
            return base.SetData(s);
        }
    }
}
