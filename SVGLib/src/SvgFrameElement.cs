using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SVGLib
{
    /// <summary>
    /// Base of the elements placed by a frame (SvgImage, SvgText): a centre with a size nWidth x nHeight
    /// round it, a pivot kept in rx/ry and the transform. The content is drawn round the centre and
    /// the handles sit on the frame's edge.
    /// </summary>
    public abstract class SvgFrameElement : SvgElement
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

        [Category("(Specific)"), Browsable(false)]
        public string Width
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value); }
        }

        [Category("(Specific)"), Browsable(false)]
        public string Height
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value); }
        }

        protected string RX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }

        protected string RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }

        /// <summary>
        /// Size of the frame round the centre.
        /// </summary>
        public float nWidth;
        public float nHeight;

        protected SvgFrameElement(SvgDoc doc)
            : base(doc)
        {
        }

        /// <summary>
        /// The frame's size and pivot attributes (after the element's own place attributes).
        /// </summary>
        protected void AddFrameAttrs()
        {
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);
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

            DrawContent(g);

            PointF[] points = new PointF[1];
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(points);
            }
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
        /// Draw what the frame holds, with the centre at the origin.
        /// </summary>
        protected abstract void DrawContent(Graphics g);

        /// <summary>
        /// The handles round the frame: the bounds, the rotate circle above, the scale circle at the
        /// bottom right and the link square at the bottom left.
        /// </summary>
        protected void SetBounds()
        {
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectMidtop = new RectangleF(-m_nRotateCircleRadius, -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + m_nSelPenWidth) / 2,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            m_rectRightbottom = new RectangleF((nWidth + m_nSelPenWidth) / 2, (nHeight + m_nSelPenWidth) / 2,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            m_rectLink = new RectangleF(-nWidth / 2, nHeight / 2 - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
        }

        /// <summary>
        /// The live centre, pivot and angle become the baseline, and the size, pivot and transform are
        /// written into the attributes (the element writes its own place).
        /// </summary>
        protected void WriteFrame()
        {
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;

            Width = nWidth.ToString("f2", localFormatProvider);
            Height = nHeight.ToString("f2", localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            SetTransformData();
        }

        /// <summary>
        /// After the element has read its centre and size: the pivot (the centre when rx/ry are unset)
        /// and the transform. On a page being converted to another screen size the centre, pivot and
        /// size are scaled and true is returned: the caller then writes the frame again with SvgEnd.
        /// </summary>
        protected bool ReadFrame()
        {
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
                return true;
            }
            return false;
        }

        /// <summary>
        /// The frame as read becomes the baseline of the next move, turn or stretch, with the handles
        /// round it.
        /// </summary>
        protected void KeepFrame()
        {
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            SetBounds();
        }
    }
}
