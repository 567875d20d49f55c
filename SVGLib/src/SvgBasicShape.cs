/*
 * Adds the paint attributes that drawn shapes share and keeps numeric copies of them for drawing.
 * The constructor registers fill, stroke, stroke width and both opacities with default values. The
 * properties read and write those attributes for a property grid under the (Paint) category.
 * FinishEleAttr runs the base step first, then parses the width and opacity texts into the public
 * fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace SVGLib
{
    /// <summary>
    /// Base of the drawn shapes: fill and stroke colours, stroke width and the two opacities
    /// (integer text 0-255). FinishEleAttr turns the texts into the numeric fields the subclasses
    /// draw and measure with.
    /// </summary>
    public class SvgBasicShape : SvgElement
    {
        /// <summary>
        /// These starting values match the attribute defaults, so they hold until FinishEleAttr
        /// parses the text.
        /// </summary>
        public float nStrokeWidth = 1f;
        public int m_nStrokeOpacity = 255;
        public int m_nFillOpacity = 255;

        [Category("(Paint)"), Description("Fill colour; Transparent means no fill.")]
        public Color Fill
        {
            get { return GetAttributeColorValue(SvgAttribute.SvgAttributeType.attrPaint_Fill); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_Fill, value); }
        }

        [Category("(Paint)"), Description("Stroke colour.")]
        public Color Stroke
        {
            get { return GetAttributeColorValue(SvgAttribute.SvgAttributeType.attrPaint_Stroke); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_Stroke, value); }
        }

        [Category("(Paint)"), Description("Stroke width.")]
        public string StrokeWidth
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrPaint_StrokeWidth); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_StrokeWidth, value); }
        }

        [Category("(Paint)"), Description("Stroke opacity, 0 to 255.")]
        public string StrokeOpacity
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrPaint_StrokeOpacity); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_StrokeOpacity, value); }
        }

        [Category("(Paint)"), Description("Fill opacity, 0 to 255.")]
        public string FillOpacity
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrPaint_FillOpacity); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_FillOpacity, value); }
        }

        /// <summary>
        /// Only subclasses can build this. Fill starts Transparent, so a new shape has no fill but
        /// a black stroke of width 1 at full opacity.
        /// </summary>
        protected SvgBasicShape(SvgDoc doc)
            : base(doc)
        {
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_Fill, Color.Transparent);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_Stroke, Color.Black);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_StrokeWidth, "1");
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_StrokeOpacity, "255");
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_FillOpacity, "255");
        }

        public override void FinishEleAttr()
        {
            base.FinishEleAttr();
            // An empty text leaves the field as it was, whether that is the default or an earlier
            // parse.
            if (StrokeWidth.Length > 0)
            {
                nStrokeWidth = SvgDoc.ParseFloat(StrokeWidth, localFormatProvider);
            }
            if (StrokeOpacity.Length > 0)
            {
                // The cast truncates toward zero, so "127.9" gives 127.
                m_nStrokeOpacity = (int)SvgDoc.ParseFloat(StrokeOpacity, localFormatProvider);
            }
            if (FillOpacity.Length > 0)
            {
                // Fill opacity is parsed and truncated the same way, for example "255" gives 255.
                m_nFillOpacity = (int)SvgDoc.ParseFloat(FillOpacity, localFormatProvider);
            }
        }
    }
}
