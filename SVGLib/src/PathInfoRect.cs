/*
 * Snapshots an SvgRect's top-left position and its current and original width and height at
 * construction. SetData copies those six values back onto the rectangle passed in, then returns
 * whatever the base PathInfo returns after finishing the restore.
 */
namespace SVGLib
{
   public class PathInfoRect:PathInfo
    {
        public float xPos;
        public float yPos;
        public float nWidth, nHeight;        //the real dimension of image.
        public float nWidth0, nHeight0;        //the init dimension of image.
        public PathInfoRect(SvgElement s)
            : base(s)
        {
            // Any element other than an SvgRect makes this cast throw.
            SvgRect svgRect = (SvgRect)s;
            xPos = svgRect.xPos;
            yPos = svgRect.yPos;
            nWidth = svgRect.nWidth;
            nHeight = svgRect.nHeight;
            nWidth0 = svgRect.nWidth0;
            nHeight0 = svgRect.nHeight0;

        }

        public override SvgElement SetData(SvgElement s)
        {
            SvgRect svgRect = (SvgRect)s;
            svgRect.xPos = xPos;
            svgRect.yPos = yPos;
            svgRect.nWidth = nWidth;
            svgRect.nHeight = nHeight;
            svgRect.nWidth0 = nWidth0;
            svgRect.nHeight0 = nHeight0;
            return base.SetData(s);

        }
    }
}
