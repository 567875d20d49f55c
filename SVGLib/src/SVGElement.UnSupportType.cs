using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SVGLib
{
    /// <summary>
    /// The class is used to present the entity which svg format doesn't support
    /// </summary>
    public class SvgUnsupported : SvgElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="doc">The SVG document</param>
        /// <param name="sName">The name of the unsupport entity</param>
        public SvgUnsupported(SvgDoc doc, string sName):base(doc)
        {
            m_strElementName = sName + ":unsupported";
            m_ElementType = SvgElement.SvgElementType.typeUnsupported;
        }

    }
}
