/*
 * Models an SVG text element whose font, fill and frame live in its attribute list, while its runs
 * are child elements that draw themselves. SvgEnd writes the centre and frame fields into
 * attributes and FinishEleAttr parses them back, so an edit on one side needs the call that
 * carries it to the other. updateFontAttr hands a font change to each SvgTSpan child and, given a
 * Graphics, resizes the frame from the measured runs. GetMayModifyAttribute and
 * SetMayModifyAttribute turn frame and font into one string and back.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace SVGLib
{
    /// <summary>
    /// The text element: a frame (centre, size, pivot and transform) holding SvgTSpan runs that
    /// place themselves from the frame's centre. The font attributes of a text element describe
    /// all its runs; null or an *Unknown value means the runs differ.
    /// </summary>
    public class SvgText : SvgFrameElement
    {
        /// <summary>
        /// Each font property maps one attribute of this element; updateFontAttr is the path that
        /// also hands a change to each SvgTSpan child.
        /// </summary>
        [Category("(Font)")]
        public string FontFamily
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrFont_Family); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Family, value); }
        }

        [Category("(Font)")]
        public string FontSize
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrFont_Size); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Size, value); }
        }

        [Category("(Font)")]
        public SvgAttribute.SvgFontStyle FontStyle
        {
            get { return (SvgAttribute.SvgFontStyle)GetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Style); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Style, value); }
        }

        [Category("(Font)")]
        public SvgAttribute.SvgFontWeight FontWeight
        {
            get { return (SvgAttribute.SvgFontWeight)GetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Weight); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Weight, value); }
        }

        [Category("(Font)")]
        public SvgAttribute.SvgFontUnderline Underline
        {
            get { return (SvgAttribute.SvgFontUnderline)GetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Underline); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Underline, value); }
        }

        [Category("(Font)")]
        public SvgAttribute.SvgFontStrikeout Strikeout
        {
            get { return (SvgAttribute.SvgFontStrikeout)GetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Strikeout); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrFont_Strikeout, value); }
        }

        /// <summary>
        /// Defaults to Black; Color.Transparent is the "leave as is" value for updateFontAttr and
        /// is saved by name rather than as ARGB.
        /// </summary>
        [Category("(Paint)")]
        public Color Fill
        {
            get { return GetAttributeColorValue(SvgAttribute.SvgAttributeType.attrPaint_Fill); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_Fill, value); }
        }

        [Category("(Specific)")]
        public string Value
        {
            get { return m_strElementValue; }
            set { m_strElementValue = value; }
        }

        /// <summary>
        /// CX and CY hold the frame centre as text; SvgEnd formats m_nXCenter and m_nYCenter into
        /// them and FinishEleAttr parses them back.
        /// </summary>
        private string CX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value); }
        }

        private string CY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value); }
        }

        public bool fLockText = false;

        public SvgText(SvgDoc doc)
            : base(doc)
        {
            m_strElementName = "text";
            m_strElementFriendName = "文本";
            m_ElementType = SvgElementType.typeText;
            m_bHasValue = true;
            initLink();
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, null);
            AddFrameAttrs();
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Family, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Size, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Style, SvgAttribute.SvgFontStyle.normal);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Weight, SvgAttribute.SvgFontWeight.normal);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Underline, SvgAttribute.SvgFontUnderline.none);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Strikeout, SvgAttribute.SvgFontStrikeout.none);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_Fill, Color.Black);
        }

        /// <summary>
        /// Draws the runs in sibling order, so where they overlap a later run paints over an
        /// earlier one.
        /// </summary>
        protected override void DrawContent(Graphics g)
        {
            for (SvgElement child = getChild(); child != null; child = child.getNext())
            {
                child.DrawShape(g);
            }
        }

        /// <summary>
        /// Change the font of the text and of all its runs. null, -1 and Transparent leave that
        /// part as it is; with a Graphics the frame is measured again from the runs.
        /// </summary>
        public void updateFontAttr(string fontFamily, int nFontSize, int nItalic, int nBold, int nUnderline, int nStrikeout, Color color, int nReserved, Graphics g)
        {
            // Each argument has a "no change" value: a null family, a size of zero or less, a
            // negative flag, or Transparent. For a flag, 0 clears and any positive value sets, so
            // nBold = 2 gives bold, 0 normal and -1 leaves it.
            if (fontFamily != null)
                FontFamily = fontFamily;
            if (nFontSize > 0)
                FontSize = nFontSize.ToString(localFormatProvider);
            if (nItalic >= 0)
                FontStyle = nItalic > 0 ? SvgAttribute.SvgFontStyle.italic : SvgAttribute.SvgFontStyle.normal;
            if (nBold >= 0)
                FontWeight = nBold > 0 ? SvgAttribute.SvgFontWeight.bold : SvgAttribute.SvgFontWeight.normal;
            if (nUnderline >= 0)
                Underline = nUnderline > 0 ? SvgAttribute.SvgFontUnderline.underline : SvgAttribute.SvgFontUnderline.none;
            if (nStrikeout >= 0)
                Strikeout = nStrikeout > 0 ? SvgAttribute.SvgFontStrikeout.strikeout : SvgAttribute.SvgFontStrikeout.none;
            if (color != Color.Transparent)
                Fill = color;

            // Extent of the runs: nRight is the farthest measured right edge and nBottom the
            // largest yPos. Runs at xPos 0 measuring 40 wide and at xPos 10 measuring 50 wide give
            // nRight = 60.
            float nRight = 0, nBottom = 0;
            for (SvgElement child = getChild(); child != null; child = child.getNext())
            {
                SvgTSpan span = child as SvgTSpan;
                if (span == null)
                    continue;
                // The run gets the same arguments, so a "no change" value here is no change for it
                // too; it gets no Graphics, as measuring is done in this loop.
                span.updateFontAttr(fontFamily, nFontSize, nItalic, nBold, nUnderline, nStrikeout, color, nReserved, null);
                if (g != null && span.tspanFont != null)
                {
                    nRight = Math.Max(nRight, span.xPos + g.MeasureString(span.Value, span.tspanFont).Width);
                    nBottom = Math.Max(nBottom, span.yPos);
                }
            }
            // An object of type typeTSpan only re-reads its attributes; other types resize the
            // frame, and only when something was measured (nRight above zero).
            if (m_ElementType == SvgElementType.typeTSpan)
            {
                FinishEleAttr();
            }
            else if (g != null && nRight > 0)
            {
                // The runs keep their place from the top-left corner, so the centre moves by half
                // the change of size.
                m_nXCenter += (nRight - nWidth) / 2;
                // Width 100 growing to 120 moves the centre right by 10; height 30 shrinking to 20
                // moves it up by 5.
                m_nYCenter += (nBottom - nHeight) / 2;
                // An unrotated frame keeps its pivot on the centre; a rotated one keeps its old
                // pivot so the rotation stays anchored where it was.
                if (!m_bRotated)
                {
                    m_nXRotateCenter = m_nXCenter;
                    m_nYRotateCenter = m_nYCenter;
                }
                nWidth = nRight;
                nHeight = nBottom;
                // SvgEnd puts the new centre and size into the attributes before FinishEleAttr
                // reads them back, so fields and attributes agree afterwards.
                SvgEnd();
                FinishEleAttr();
            }
        }

        /// <summary>
        /// Write the frame (centre, size, pivot, transform) into the attributes.
        /// </summary>
        public override bool SvgEnd()
        {
            // Only a typeText object writes CX, CY and the frame; any other type goes straight to
            // the base.
            if (m_ElementType != SvgElementType.typeText)
            {
                return base.SvgEnd();
            }
            // Two decimals in localFormatProvider: a centre of 12.5 is stored as "12.50".
            CX = m_nXCenter.ToString("f2", localFormatProvider);
            CY = m_nYCenter.ToString("f2", localFormatProvider);
            WriteFrame();

            return base.SvgEnd();
        }

        public override void FinishEleAttr()
        {
            base.FinishEleAttr();
            if (CX.Length > 0)
                m_nXCenter = SvgDoc.ParseFloat(CX, localFormatProvider);
            if (CY.Length > 0)
                m_nYCenter = SvgDoc.ParseFloat(CY, localFormatProvider);
            if (Width.Length > 0)
                nWidth = SvgDoc.ParseFloat(Width, localFormatProvider);
            if (Height.Length > 0)
                nHeight = SvgDoc.ParseFloat(Height, localFormatProvider);
            // When ReadFrame returns true the attributes are rewritten at once through SvgEnd,
            // before KeepFrame runs.
            if (ReadFrame())
            {
                SvgEnd();
            }
            KeepFrame();
        }

        /// <summary>
        /// Snapshot of the frame and font: "transform:cx cy width height rx ry:size style weight
        /// underline strikeout fill family" (the family last, as it may hold spaces).
        /// </summary>
        public override string GetMayModifyAttribute()
        {
            // An empty attribute leaves an empty field between the separators, which
            // SetMayModifyAttribute maps back to null for size and family.
            string str = Transform + ":" + CX + " " + CY + " " + Width + " " + Height + " " + RX + " " + RY + ":";
            str += FontSize + " " + (int)FontStyle + " " + (int)FontWeight + " " + (int)Underline + " " + (int)Strikeout + " ";
            // Black is saved as its ARGB integer, -16777216; Transparent goes by name so that the
            // restored value still compares equal to Color.Transparent, which Color.FromArgb would
            // not give.
            str += (Fill == Color.Transparent ? Color.Transparent.Name : Fill.ToArgb().ToString()) + " " + FontFamily;
            return str;
        }

        public override void SetMayModifyAttribute(string attr)
        {
            // A limit of three keeps any ':' in the family name inside the last section; fewer
            // than three sections leaves the element unchanged.
            string[] sections = attr.Split(new char[] { ':' }, 3);
            if (sections.Length != 3)
            {
                return;
            }
            // The transform is applied before the field counts are checked, so a string with too
            // few frame or font fields still changes the transform.
            ParseTransformData(sections[0]);
            Transform = sections[0];

            string[] frame = sections[1].Split(' ');
            // A limit of seven keeps spaces in the family: "... Times New Roman" leaves "Times New
            // Roman" whole in font[6].
            string[] font = sections[2].Split(new char[] { ' ' }, 7);
            if (frame.Length < 6 || font.Length < 7)
            {
                return;
            }
            CX = frame[0];
            CY = frame[1];
            Width = frame[2];
            Height = frame[3];
            RX = frame[4];
            RY = frame[5];
            FontSize = font[0].Length > 0 ? font[0] : null;
            // int.Parse throws FormatException on a non-numeric field; the fields set before it
            // keep their new values.
            FontStyle = (SvgAttribute.SvgFontStyle)int.Parse(font[1]);
            FontWeight = (SvgAttribute.SvgFontWeight)int.Parse(font[2]);
            Underline = (SvgAttribute.SvgFontUnderline)int.Parse(font[3]);
            Strikeout = (SvgAttribute.SvgFontStrikeout)int.Parse(font[4]);
            Fill = font[5].StartsWith(Color.Transparent.Name) ? Color.Transparent : Color.FromArgb(int.Parse(font[5]));
            FontFamily = font[6].Length > 0 ? font[6] : null;

            FinishEleAttr();
        }
    }
}
