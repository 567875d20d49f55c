/*
 * Records a rotate operation on an element. The rotated flag and the angle are properties over two
 * fields, and the constructor assigns the type and element again after the base constructor has
 * run.
 */
namespace SVGLib
{
    class SvgOperationRotate : SvgOperation
    {
        public float m_nRotateAngle0;       // store current information for rotate
        private bool m_bRotated0;

        public bool m_bRotated
        {
            get { return m_bRotated0; }
            set { m_bRotated0 = value; }
        }
        public float m_nRotateAngle
        {
            get { return m_nRotateAngle0; }
            set { m_nRotateAngle0 = value; }
        }

        public SvgOperationRotate(SvgOperation.OperationType type, SvgElement svgEle)
            : base(type, svgEle)
        {
            operationtype = type;
            svgElement = svgEle;
        }
    }
}
