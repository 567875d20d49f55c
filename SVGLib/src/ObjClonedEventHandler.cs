/*
 * Declares the delegate type for callbacks handed one new SvgElement.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;
namespace SVGLib 
{
	public delegate void ObjClonedEventHandler(SvgElement newSvg);
}
