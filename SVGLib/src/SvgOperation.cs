/*
 * Describes one recorded edit as its kind plus the element it touched; a static list shared by all
 * instances is provided for such records, and the create record also holds a point.
 */
using System.Collections;
using System.Drawing;

namespace SVGLib
{
    public class SvgOperation
    {
        public enum OperationType
        {
            OperationType_SnapShot,
            OperationType_Move,
            OperationType_Stretch,
            OperationType_Rotate,
            OperationType_Create,
            OperationType_ModifyAttribute,
            OperationType_Delete,
            // "No operation": the guard value the GetOperation overrides test.
            OperationType_None,
        }
        public static IList m_lstOperations = new ArrayList();
        public SvgOperation.OperationType operationtype;
        public SvgElement svgElement;

        public SvgOperation(SvgOperation.OperationType type, SvgElement svgEle)
        {
            operationtype = type;
            svgElement = svgEle;
        }

        /// <summary>
        /// Kept private so every record names a type and an element.
        /// </summary>
        private SvgOperation()
        { }
    }

    internal class SvgOperationCreate : SvgOperation
    {
        public System.Drawing.PointF ptInitStretch;
        public SvgOperationCreate(SvgOperation.OperationType type, SvgElement svgEle)
            :base(type, svgEle)
        { }
    }
}
