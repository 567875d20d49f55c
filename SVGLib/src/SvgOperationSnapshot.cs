/*
 * Operation record that carries an element's attributes as one string.
 */
namespace SVGLib
{
    class SvgOperationSnapshot : SvgOperation
    {
        public string m_strAttributes;

        public SvgOperationSnapshot(SvgOperation.OperationType type, SvgElement svgEle)
            : base(type, svgEle)
        {
        }
    }
}
