/*
 * Copies a trapezium element's position and sizes into plain fields and writes them back, adding
 * to the base path-info copy. Both directions cast the element to SvgTrapezia.
 */
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SVGLib
{
    public class PathInfoTrapezia:PathInfo
    {
        public float xPos;
        public float yPos;
        public float nWidth;
        public float nHeight;

        public float nWidth0;
        public float nHeight0;

        /// <summary>
        /// The cast throws InvalidCastException unless s is an SvgTrapezia.
        /// </summary>
        public PathInfoTrapezia(SvgElement s):base(s)
        {
            SvgTrapezia trapezia = (SvgTrapezia)s;

            xPos = trapezia.xPos;
            yPos = trapezia.yPos;
            nWidth = trapezia.nWidth;
            nHeight = trapezia.nHeight;
            nWidth0 = trapezia.nWidth0;
            nHeight0 = trapezia.nHeight0;
        }

        public override SvgElement SetData(SvgElement s)
        {
            SvgTrapezia trapezia = (SvgTrapezia)s;
            trapezia.xPos = xPos;
            trapezia.yPos = yPos;
            trapezia.nWidth = nWidth;
            trapezia.nHeight = nHeight;
            trapezia.nWidth0 = nWidth0;
            trapezia.nHeight0 = nHeight0;

            // The trapezium values are written before the base runs, so base handling sees an
            // element already holding them.
            return base.SetData(s);
        }
    }
}
