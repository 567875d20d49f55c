using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SVGLib
{
    /// <summary>
    /// The text element: a frame (centre, size, pivot and transform) holding SvgTSpan runs that
    /// place themselves from the frame's centre. The font attributes of a text element describe
    /// all its runs; null or an *Unknown value means the runs differ.
    /// </summary>
    public class SvgText : SvgElement
    {
        [Category("(Specific)"), Browsable(false)]
        public string X
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X, value); }
        }

        [Category("(Specific)"), Browsable(false)]
        public string Y
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y, value); }
        }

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

        private string Width
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value); }
        }

        private string Height
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value); }
        }

        private string RX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }

        private string RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }

        /// <summary>
        /// Size of the frame; the runs are placed from its top-left corner (-nWidth/2, -nHeight/2).
        /// </summary>
        public float nWidth;
        public float nHeight;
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
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Family, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Size, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Style, SvgAttribute.SvgFontStyle.normal);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Weight, SvgAttribute.SvgFontWeight.normal);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Underline, SvgAttribute.SvgFontUnderline.none);
            AddAttr(SvgAttribute.SvgAttributeType.attrFont_Strikeout, SvgAttribute.SvgFontStrikeout.none);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_Fill, Color.Black);
        }

        public override void DrawShape(Graphics g)
        {
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, MatrixOrder.Append);
                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(m_nXCenter, m_nYCenter, MatrixOrder.Append);
            }
            if (m_bTranslated)
            {
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, MatrixOrder.Append);
            }

            for (SvgElement child = getChild(); child != null; child = child.getNext())
            {
                child.DrawShape(g);
            }

            PointF[] points = new PointF[1];
            g.Transform.TransformPoints(points);
            m_nXRealCenter = points[0].X;
            m_nYRealCenter = points[0].Y;

            if (m_bSelected)
            {
                DrawSelectedMark(g, false);
            }
            else
            {
                g.ResetTransform();
            }
        }

        /// <summary>
        /// Change the font of the text and of all its runs. null, -1 and Transparent leave that
        /// part as it is; with a Graphics the frame is measured again from the runs.
        /// </summary>
        public void updateFontAttr(string fontFamily, int nFontSize, int nItalic, int nBold, int nUnderline, int nStrikeout, Color color, int nReserved, Graphics g)
        {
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

            float nRight = 0, nBottom = 0;
            for (SvgElement child = getChild(); child != null; child = child.getNext())
            {
                SvgTSpan span = child as SvgTSpan;
                if (span == null)
                    continue;
                span.updateFontAttr(fontFamily, nFontSize, nItalic, nBold, nUnderline, nStrikeout, color, nReserved, null);
                if (g != null && span.tspanFont != null)
                {
                    nRight = Math.Max(nRight, span.xPos + g.MeasureString(span.Value, span.tspanFont).Width);
                    nBottom = Math.Max(nBottom, span.yPos);
                }
            }
            if (m_ElementType == SvgElementType.typeTSpan)
            {
                FinishEleAttr();
            }
            else if (g != null && nRight > 0)
            {
                // The runs keep their place from the top-left corner, so the centre moves by half
                // the change of size.
                m_nXCenter += (nRight - nWidth) / 2;
                m_nYCenter += (nBottom - nHeight) / 2;
                if (!m_bRotated)
                {
                    m_nXRotateCenter = m_nXCenter;
                    m_nYRotateCenter = m_nYCenter;
                }
                nWidth = nRight;
                nHeight = nBottom;
                SvgEnd();
                FinishEleAttr();
            }
        }

        /// <summary>
        /// Write the frame (centre, size, pivot, transform) into the attributes.
        /// </summary>
        public override bool SvgEnd()
        {
            if (m_ElementType != SvgElementType.typeText)
            {
                return base.SvgEnd();
            }
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;

            CX = m_nXCenter.ToString("f2", localFormatProvider);
            CY = m_nYCenter.ToString("f2", localFormatProvider);
            Width = nWidth.ToString("f2", localFormatProvider);
            Height = nHeight.ToString("f2", localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            SetTransformData();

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
            if (RX.Length > 0 && RY.Length > 0)
            {
                m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
            }
            else
            {
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
            }
            ParseTransformData(Transform);

            if (m_doc.GetSvgRoot() != null && m_doc.GetSvgRoot().m_bConvert)
            {
                float nXRatio = m_doc.GetSvgRoot().m_nXRatio;
                float nYRatio = m_doc.GetSvgRoot().m_nYRatio;
                m_nXCenter = m_nXCenter * nXRatio + (m_nXDiff * nXRatio - m_nXDiff);
                m_nYCenter = m_nYCenter * nYRatio;
                m_nXRotateCenter = m_nXRotateCenter * nXRatio + (m_nXDiff * nXRatio - m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * nYRatio;
                nWidth = nWidth * nXRatio;
                nHeight = nHeight * nYRatio;
                SvgEnd();
            }

            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectMidtop = new RectangleF(-m_nRotateCircleRadius, -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + m_nSelPenWidth) / 2,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            m_rectRightbottom = new RectangleF((nWidth + m_nSelPenWidth) / 2, (nHeight + m_nSelPenWidth) / 2,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            m_rectLink = new RectangleF(-nWidth / 2, nHeight / 2 - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
        }

        /// <summary>
        /// Snapshot of the frame and font: "transform:cx cy width height rx ry:size style weight
        /// underline strikeout fill family" (the family last, as it may hold spaces).
        /// </summary>
        public override string GetMayModifyAttribute()
        {
            string str = Transform + ":" + CX + " " + CY + " " + Width + " " + Height + " " + RX + " " + RY + ":";
            str += FontSize + " " + (int)FontStyle + " " + (int)FontWeight + " " + (int)Underline + " " + (int)Strikeout + " ";
            str += (Fill == Color.Transparent ? Color.Transparent.Name : Fill.ToArgb().ToString()) + " " + FontFamily;
            return str;
        }

        public override void SetMayModifyAttribute(string attr)
        {
            string[] sections = attr.Split(new char[] { ':' }, 3);
            if (sections.Length != 3)
            {
                return;
            }
            ParseTransformData(sections[0]);
            Transform = sections[0];

            string[] frame = sections[1].Split(' ');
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
