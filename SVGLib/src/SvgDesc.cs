/*
 * Represents an SVG desc element, whose content is a text value instead of attributes. Both
 * constructors run Init to set the element name, the value flag and the type, and the two-argument
 * form then assigns the text through Value.
 */
using System;
using System.ComponentModel;

namespace SVGLib
{
    /// <summary>
    /// 该类表示SVG的desc类型的元素                                            
    /// </summary>
    public class SvgDesc : SvgElement
    {
        /// <summary>
        ///  SVG元素的值，用来说明SVG元素的功能，或者其他东西 
        /// </summary>
        [Browsable(false)]
        [Category("(Specific)")]
        [Description("The value of the element.")]
        public string Value
        {
            // Value reads and writes the inherited element value field directly, with no attribute
            // entry behind it.
            get { return m_strElementValue; }
            set { m_strElementValue = value; }
        }

        /// <summary>
        /// 构造函数 
        /// </summary>
        /// <param name="doc"></param>
        public SvgDesc(SvgDoc doc)
            : base(doc)
        {
            Init();
        }

        public SvgDesc(SvgDoc doc, String sValue)
            : base(doc)
        {
            Init();
            Value = sValue;
        }

        /// <summary>
        /// 属性初始化
        /// </summary>
        private void Init()
        {
            m_strElementName = "desc";
            m_bHasValue = true;
            m_ElementType = SvgElement.SvgElementType.typeDesc;
        }
    }
}
