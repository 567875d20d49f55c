/*
 * Models an elliptical arc, full ellipse or pie as an editable shape whose geometry lives in float
 * fields and is mirrored to string attributes. FinishEleAttr parses the attributes into the live
 * fields and their zero-suffixed baselines. SvgStretchInit, SvgStretch, SvgStretch0 and SvgScale
 * then recompute size, centre and handle rectangles from those baselines, and SvgEnd commits the
 * live values back to the baselines and the attributes. DrawShape renders around the local origin
 * after moving the Graphics to the centre, and SearchPoint hit-tests in that same local frame.
 */
namespace SVGLib
{
    using System;
    using System.Drawing;

    public class SvgArc : SvgBasicShape
    {
        public static int mArcLong = 50;
        /// <summary>
        /// Full width and height of the ellipse's box, not radii, in local units with the box
        /// centred on the origin; drawing, hit testing and every handle rectangle are derived from
        /// these.
        /// </summary>
        public float nWidth = 0, nHeight = 0;

        [System.ComponentModel.Description("The x-axis coordinate of the center of the ellipse.")]
        [System.ComponentModel.Category("(Specific)")]
        [System.ComponentModel.Browsable(false)]
        public string CX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value); }
        }

        [System.ComponentModel.Description("The y-axis coordinate of the center of the ellipse.")]
        [System.ComponentModel.Category("(Specific)")]
        [System.ComponentModel.Browsable(false)]
        public string CY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value); }
        }

        [System.ComponentModel.Description("Width of the element. A value of zero disables rendering of the element.")]
        [System.ComponentModel.Category("(Specific)")]
        [System.ComponentModel.Browsable(false)]
        public string Width
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value); }
        }

        [System.ComponentModel.Description("Height of the element. A value of zero disables rendering of the element.")]
        [System.ComponentModel.Category("(Specific)")]
        [System.ComponentModel.Browsable(false)]
        public string Height
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value); }
        }

        /// <summary>
        /// SvgEnd stores the rotation centre's x here, and FinishEleAttr reads it back as that, or
        /// as a radius when Width and Height are both empty.
        /// </summary>
        [System.ComponentModel.Description("The x-axis radius of the ellipse.")]
        [System.ComponentModel.Category("(Specific)")]
        [System.ComponentModel.Browsable(false)]
        public string RX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }

        [System.ComponentModel.Description("The y-axis radius of the ellipse.")]
        [System.ComponentModel.Category("(Specific)")]
        [System.ComponentModel.Browsable(false)]
        public string RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }

        /// <summary>
        /// Angles in degrees as GDI+ DrawArc takes them, measured from the positive x axis and,
        /// with y pointing down, turning clockwise; a negative sweep runs the other way.
        /// </summary>
        public float nStartAngle, nSweepAngle;
        /// <summary>
        /// Baseline size saved by SvgEnd; stretches and scaling compute the new size from these
        /// rather than from the live values, so repeated mouse moves do not compound.
        /// </summary>
        public float nWidth0 = 0.0f;
        public float nHeight0 = 0.0f;
        public float nStartAngle0 = 0, nSweepAngle0 = 0;

        public SvgArc(SvgDoc doc)
            : base(doc)
        {
            Init();
        }

        /// <summary>
        /// Registers the element name, type and attributes with empty defaults, and FinishEleAttr
        /// treats an empty attribute as leaving its field unchanged.
        /// </summary>
        private void Init()
        {
            m_strElementName = "arc";
            m_strElementFriendName = "圆狐";
            m_ElementType = SvgElementType.typeArc;

            initLink();
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, "");

            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, "");

            // A new element carries start 0 and sweep 90 as attributes; the float fields take them
            // only once FinishEleAttr parses them.
            AddAttr(SvgAttribute.SvgAttributeType.attrArcStartAngle, "0");
            AddAttr(SvgAttribute.SvgAttributeType.attrArcSweepAngle, "90");
        }

        /// <summary>
        /// Half the length of each arm of the cross drawn at the local origin, shared by all arcs.
        /// </summary>
        public static int mCenter = 5;

        public override void DrawShape(Graphics g)
        {
            // Appended in this order, the steps shift the shape's centre to its offset from the
            // rotation centre, rotate, then move to the rotation centre, so the shape turns about
            // that point while everything below is drawn around the local origin.
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.RotateTransform(m_nRotateAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(m_nXCenter, m_nYCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
            }

            // The extra translation is appended after any rotation, so the distance is in page
            // coordinates, not along the rotated axes.
            if (m_bTranslated)
            {
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, System.Drawing.Drawing2D.MatrixOrder.Append);
            }

            // A transparent fill means outline only: nothing is filled and the pen ellipse is
            // pulled inward by half the stroke width.
            if (Fill == Color.Transparent)
            {
                // FromArgb replaces the alpha with the stroke opacity, and the result is stored
                // back into Stroke.
                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
                Pen p = new Pen(Stroke, nStrokeWidth);
                p.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                p.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                if (Math.Abs(nSweepAngle) >= 360)
                {
                    // Inset example: width 40 and stroke 4 draw a 36-wide ellipse from -18, and
                    // the 4-wide pen line then covers -20 to 20; when the stroke is as wide as the
                    // shape nothing is drawn.
                    if (nWidth - nStrokeWidth > 0)
                    {
                        g.DrawEllipse(p,
                            -nWidth / 2.0f + nStrokeWidth / 2.0f,
                            -nHeight / 2.0f + nStrokeWidth / 2.0f,
                            nWidth - nStrokeWidth,
                            nHeight - nStrokeWidth);
                    }
                }
                else if (nWidth - nStrokeWidth > 0)
                {
                    // Sweeps within 0.1 degree of zero are skipped, so an empty arc draws no
                    // curve.
                    if (nSweepAngle > 0.1 || nSweepAngle < -0.1)
                    {
                        g.DrawArc(p,
                            -nWidth / 2.0f + nStrokeWidth / 2.0f,
                            -nHeight / 2.0f + nStrokeWidth / 2.0f,
                            nWidth - nStrokeWidth,
                            nHeight - nStrokeWidth,
                            nStartAngle,
                            nSweepAngle);
                    }
                }
                //绘制原点标记
                 g.DrawLine(p, -mCenter, 0, mCenter,0);
                 g.DrawLine(p, 0, -mCenter, 0,mCenter);
                p.Dispose();
            }
            else
            {
                // In the filled branch both the fill and the outline are drawn, with the fill
                // opacity written back into Fill the same way as the stroke's.
                Fill = Color.FromArgb(m_nFillOpacity, Fill);
                Brush br = new SolidBrush(Fill);
                if (Math.Abs(nSweepAngle) >= 360)
                {
                    // The fill uses the box inset by half the stroke, while the outline below uses
                    // the full box, so here the pen is centred on the nWidth by nHeight edge and
                    // half of it lies outside.
                    g.FillEllipse(
                        br,
                        -nWidth / 2.0f + nStrokeWidth / 2.0f,
                        -nHeight / 2.0f + nStrokeWidth / 2.0f,
                        nWidth - nStrokeWidth,
                        nHeight - nStrokeWidth);
                }
                else
                {
                    g.FillPie(
                        br,
                        -nWidth / 2.0f + nStrokeWidth / 2.0f,
                        -nHeight / 2.0f + nStrokeWidth / 2.0f,
                        nWidth - nStrokeWidth,
                        nHeight - nStrokeWidth,
                        nStartAngle,
                        nSweepAngle);
                }
                br.Dispose();

                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
                Pen p = new Pen(Stroke, nStrokeWidth);
                p.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                p.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                if (Math.Abs(nSweepAngle) >= 360)
                {
                    g.DrawEllipse(
                        p,
                        -nWidth / 2.0f,
                        -nHeight / 2.0f,
                        nWidth,
                        nHeight);
                }
                else
                {
                    if (nSweepAngle > 0.1 || nSweepAngle < -0.1)
                    {
                        g.DrawArc(p,
                            -nWidth / 2.0f,
                            -nHeight / 2.0f,
                            nWidth,
                            nHeight,
                            nStartAngle,
                            nSweepAngle);
                    }
                }
                p.Dispose();
            }
            
            // Mapping the local origin through the finished transform gives the centre's position
            // on the drawing surface, kept in m_nXRealCenter and m_nYRealCenter.
            PointF[] point = new PointF[1];
            point[0].X = point[0].Y = 0.0f;
            using (System.Drawing.Drawing2D.Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(point);
            }
            m_nXRealCenter = point[0].X;
            m_nYRealCenter = point[0].Y;

            // The transform is left in place for DrawSelectedMark so the marks share the shape's
            // frame; only an unselected shape has it reset here.
            if (m_bSelected)
            {
                DrawSelectedMark(g, false);
            }
            else
            {
                g.ResetTransform();
            }
        }

        public override bool SvgStretchInit(PointF point)
        {
            m_ptInitStretchCurrent = point;//当前鼠标位置,供旋转计算使用
            PointF ptTemp = point;
            // The drag from the initial position to the pointer spans the box corner to corner,
            // and the absolute values let it go in any direction.
            float dWidth = Math.Abs(ptTemp.X - m_nInitXPos);
            float dHeight = Math.Abs(ptTemp.Y - m_nInitYPos);
            // A drag under 1 unit on either axis returns false before any field is written.
            if (Math.Abs(dWidth) < 1 ||
                Math.Abs(dHeight) < 1)
            {
                return false;
            }

            // Example: a drag from (10,20) to (50,80) gives width 40, height 60 and centre
            // (30,50), with the rotation centre placed on the centre.
            m_nXCenter = (ptTemp.X + m_nInitXPos) / 2.0f;
            m_nYCenter = (ptTemp.Y + m_nInitYPos) / 2.0f;
            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;
            nWidth = dWidth;
            nHeight = dHeight;

            // The bounding box, like the handles below, is in local coordinates around the centre:
            // (-20,-30,40,60) for the example.
            m_rectBounding = new RectangleF(-dWidth / 2.0f, -dHeight / 2.0f, dWidth, dHeight);
            float nx, ny;
            // The circle handle sits above the top edge, clear of half the stroke and selection
            // pen widths, lifted further by m_nRotateCircleHeight plus its own diameter.
            nx = -m_nRotateCircleRadius;
            ny = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f);
            m_rectMidtop = new RectangleF(nx, ny, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // The corner handle starts just beyond the bottom-right corner, outside half of the
            // stroke and selection pen.
            nx = nWidth / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f;
            ny = nHeight / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f;
            m_rectRightbottom = new RectangleF(nx, ny, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // The link square has side m_nLinkRectangleLen and sits in the bottom-left corner of
            // the box inset by half the stroke.
            nx = -(nWidth - nStrokeWidth) / 2.0f;
            ny = (nHeight - nStrokeWidth) / 2.0f;
            m_rectLink = new RectangleF(nx, ny - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

        public override bool SvgStretch(PointF point)
        {
            if (!base.SvgStretch(point))
            {
                return false;
            }

            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            //获得鼠标的绝对坐标,求出和中心点坐标
            PointF ptTemp = TranslatePointToCenterRaw(point);

            // nTempX is how far the pointer lies past the right edge of the baseline box, and the
            // height grows by the same amount. Example: baseline width 100 and pointer at local x
            // 70 give nTempX 20 and width 120.
            float nTempX = ptTemp.X - nWidth0 / 2.0f;
            float nTempY = nTempX;//保证图片比例
            float dWidth = nWidth0 + nTempX;
            float dHeight = nHeight0 + nTempY;

            // The pointer must stay at least 1 unit right of the left edge and below the top edge
            // of the baseline box; with width 100, an x under -49 would leave a width under 1 and
            // is refused.
            if (ptTemp.X < -nWidth0 / 2.0f + 1 ||
                ptTemp.Y < -nHeight0 / 2.0f + 1)
            {
                return false;
            }

            float a, b;
            // When rotated, the growth (nTempX, nTempY) is turned by the baseline angle so the
            // centre moves along the shape's own axes.
            if (m_bRotated)
            {
                double c, d;
                c = nTempX * Math.Cos(m_nRotateAngle0 * Math.PI / 180.0)
                    - nTempY * Math.Sin(m_nRotateAngle0 * Math.PI / 180.0);

                d = nTempY * Math.Cos(m_nRotateAngle0 * Math.PI / 180.0)
                    + nTempX * Math.Sin(m_nRotateAngle0 * Math.PI / 180.0);
                a = (float)c;
                b = (float)d;
            }
            else
            {
                a = nTempX;
                b = nTempY;
            }

            // Moving the centre by half the growth keeps the opposite corner fixed: in the
            // unrotated example the centre shifts 10 right, and the left edge stays at the
            // baseline centre minus 50.
            m_nXCenter = m_nXCenter0 + a / 2.0f;
            m_nYCenter = m_nYCenter0 + b / 2.0f;
            m_nXRotateCenter = m_nXRotateCenter0 + a / 2.0f;
            m_nYRotateCenter = m_nYRotateCenter0 + b / 2.0f;
            nWidth = dWidth;
            nHeight = dHeight;
            m_rectBounding = new RectangleF(-nWidth / 2.0f, -nHeight / 2.0f, nWidth, nHeight);
            // Here the bounding box is grown by half the stroke on each side, so it encloses the
            // pen's outer edge.
            m_rectBounding.Inflate(nStrokeWidth / 2.0f, nStrokeWidth / 2.0f);
            float nx, ny;
            nx = -m_nRotateCircleRadius;
            ny = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2.0f;
            m_rectMidtop = new RectangleF(nx, ny, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nx = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2.0f;
            ny = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2.0f;
            m_rectRightbottom = new RectangleF(nx, ny, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nx = -(nWidth - nStrokeWidth) / 2.0f;
            ny = (nHeight - nStrokeWidth) / 2.0f;
            m_rectLink = new RectangleF(nx, ny - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

        const float eps = 4000;

        public override bool SvgStretch0(double dXref, double dYref)
        {
            // A stretch that would make either dimension exceed eps (4000) is refused and nothing
            // changes; the ratios multiply the baseline size, not the live one.
            if (nWidth0 * dXref > eps || nHeight0 * dYref > eps)
            {
                return false;
            }
            nWidth = (float)(nWidth0 * dXref);
            nHeight = (float)(nHeight0 * dYref);
            // Sizes are clamped up to 2 plus twice the stroke width: with stroke 2, a width of 100
            // scaled by 0.03 becomes 6 rather than 3.
            if (nWidth < 2 + 2 * nStrokeWidth)
            {
                nWidth = 2 + 2 * nStrokeWidth;
            }
            if (nHeight < 2 + 2 * nStrokeWidth)
            {
                nHeight = 2 + 2 * nStrokeWidth;
            }

            m_rectBounding = new RectangleF(-nWidth / 2.0f, -nHeight / 2.0f, nWidth, nHeight);
            float nx, ny;
            nx = -m_nRotateCircleRadius;
            ny = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f);
            m_rectMidtop = new RectangleF(nx, ny, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nx = nWidth / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f;
            ny = nHeight / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f;
            m_rectRightbottom = new RectangleF(nx, ny, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nx = -(nWidth - nStrokeWidth) / 2.0f;
            ny = (nHeight - nStrokeWidth) / 2.0f;
            m_rectLink = new RectangleF(nx, ny - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;

        }

        public override bool SvgScale(float scaleX, float scaleY)
        {
            // The centre scales about the document origin, while the size comes from the baseline
            // times the factor; SvgEnd then makes the result the new baseline. Example: scale 2
            // moves centre (30,50) to (60,100) and turns a baseline width of 40 into 80.
            m_nXCenter *= scaleX;
            m_nYCenter *= scaleY;
            m_nXRotateCenter *= scaleX;
            m_nYRotateCenter *= scaleY;
            nWidth = nWidth0 * scaleX;
            nHeight = nHeight0 * scaleY;
            SvgEnd();
            return true;
        }

        public override bool SvgEnd()
        {
            // Copying the live values to the baselines ends an edit, so the next stretch or scale
            // starts from here.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;
            nWidth0 = nWidth;
            nHeight0 = nHeight;

            // Values are written with two decimals through localFormatProvider, the provider
            // FinishEleAttr parses with, so a save and reload keeps them to 0.01.
            CX = m_nXCenter.ToString("f2", SvgElement.localFormatProvider);
            CY = m_nYCenter.ToString("f2", SvgElement.localFormatProvider);
            Width = nWidth.ToString("f2", SvgElement.localFormatProvider);
            Height = nHeight.ToString("f2", SvgElement.localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", SvgElement.localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", SvgElement.localFormatProvider);

            SetAttributeValue(SvgAttribute.SvgAttributeType.attrArcStartAngle, nStartAngle.ToString("f2", SvgElement.localFormatProvider));
            SetAttributeValue(SvgAttribute.SvgAttributeType.attrArcSweepAngle, nSweepAngle.ToString("f2", SvgElement.localFormatProvider));

            SetTransformData();
            base.SvgEnd();
            return true;
        }

        public override void FinishEleAttr()
        {
            base.FinishEleAttr();

            // Empty attributes leave the matching field as it was, so a partial attribute set only
            // overrides what it contains.
            if (CX.Length > 0)
            {
                m_nXCenter = SvgDoc.ParseFloat(CX, SvgElement.localFormatProvider);
            }
            if (CY.Length > 0)
            {
                m_nYCenter = SvgDoc.ParseFloat(CY, SvgElement.localFormatProvider);
            }
            if (Width.Length > 0)
            {
                nWidth = SvgDoc.ParseFloat(Width, SvgElement.localFormatProvider);
            }
            if (Height.Length > 0)
            {
                nHeight = SvgDoc.ParseFloat(Height, SvgElement.localFormatProvider);
            }
            if (RX.Length > 0)
            {
                m_nXRotateCenter = SvgDoc.ParseFloat(RX, SvgElement.localFormatProvider);
            }
            if (RY.Length > 0)
            {
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, SvgElement.localFormatProvider);
            }

            string strStartAngle = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrArcStartAngle);
            string strSweepAngle = GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrArcSweepAngle);
            if (strStartAngle != null && strStartAngle.Length > 0)
            {
                nStartAngle = SvgDoc.ParseFloat(strStartAngle, SvgElement.localFormatProvider);
            }
            if (strSweepAngle != null && strSweepAngle.Length > 0)
            {
                nSweepAngle = SvgDoc.ParseFloat(strSweepAngle, SvgElement.localFormatProvider);
            }

            ParseTransformData(Transform);

            // With Width and Height both empty, RX and RY are read as radii: RX 15 and RY 10 give
            // a 30 by 20 box, and the rotation centre falls back to the centre.
            if (Width.Length == 0 && Height.Length == 0)
            {
                nWidth = m_nXRotateCenter * 2;
                nHeight = m_nYRotateCenter * 2;
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
            }

            // In convert mode positions and sizes are scaled by the root ratios, x about the point
            // -m_nXDiff: with ratio 2 and m_nXDiff 10, CX 30 becomes 60 + 10 = 70, which is (30 +
            // 10) * 2 - 10; SvgEnd then writes the converted values back.
            if (m_doc.GetSvgRoot().m_bConvert)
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

            // Baselines, including the arc angles, are set from the parsed values so the first
            // stretch starts from the loaded geometry.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            nStartAngle0 = nStartAngle;
            nSweepAngle0 = nSweepAngle;
            nWidth0 = nWidth;
            nHeight0 = nHeight;

            m_rectBounding = new RectangleF(-nWidth / 2.0f, -nHeight / 2.0f, nWidth, nHeight);
            float nx, ny;
            nx = -m_nRotateCircleRadius;
            ny = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f);
            m_rectMidtop = new RectangleF(nx, ny, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nx = nWidth / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f;
            ny = nHeight / 2.0f + (nStrokeWidth + m_nSelPenWidth) / 2.0f;
            m_rectRightbottom = new RectangleF(nx, ny, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nx = -(nWidth - nStrokeWidth) / 2.0f;
            ny = (nHeight - nStrokeWidth) / 2.0f;
            m_rectLink = new RectangleF(nx, ny - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
        }

        public override PointPosition SearchPoint(PointF point)
        {
            //如果被选中则进入通常的搜索过程
            if (m_bSelected)
            {
                return base.SearchPoint(point);
            }

            PointPosition pipReturn = base.SearchPoint(point);
            //变换后的点
            PointF ptTemp = TranslatePointToCenter(point);
            // Outline-only arcs with no base hit are tested against the drawn curve; every other
            // case falls through to the sector test further down, and the base result is never
            // returned on this path.
            if (pipReturn == PointPosition.ppUndefined && Fill == Color.Transparent)
            {
                float nTempLen = (float)(Math.Sqrt(ptTemp.X * ptTemp.X + ptTemp.Y * ptTemp.Y));
                // Points farther than half the width plus 6 from the centre are rejected, and the
                // same radius is used for both axes.
                if (nTempLen < nWidth / 2 + 6)
                {
                    float a, b, c;

                    if (Math.Abs(nSweepAngle) > 350)
                    {
                        if (nWidth > 8 && nHeight > 8)
                        {
                            // a is the ellipse equation with both radii shrunk by 3 and b with
                            // them grown by 3, so a > 0.8 and b < 1.2 keep a band around the
                            // outline. Example: a 100 by 100 circle at (48,0) gives a about 1.04
                            // and b about 0.82, a hit; at (20,0) a is about 0.18, a miss.
                            a = (ptTemp.X * ptTemp.X) / ((nWidth / 2 - 3) * (nWidth / 2 - 3)) + (ptTemp.Y * ptTemp.Y) / ((nHeight / 2 - 3) * (nHeight / 2 - 3));
                            b = (ptTemp.X * ptTemp.X) / ((nWidth / 2 + 3) * (nWidth / 2 + 3)) + (ptTemp.Y * ptTemp.Y) / ((nHeight / 2 + 3) * (nHeight / 2 + 3));
                            if (a > 0.8 && b < 1.2)
                            {
                                return PointPosition.ppSelect;
                            }
                            else
                            {
                                return PointPosition.ppUndefined;
                            }
                        }
                        else
                        {
                            // Shapes of 8 units or less skip the band and accept anything above
                            // 0.7 of the full ellipse equation, about 84% of the radius along an
                            // axis.
                            c = ptTemp.X * ptTemp.X / (nWidth * nWidth / 4.0f) + ptTemp.Y * ptTemp.Y / (nHeight * nHeight / 4.0f);
                            if (c > 0.7)
                            {
                                return PointPosition.ppSelect;
                            }
                            else
                            {
                                return PointPosition.ppUndefined;
                            }
                        }
                    }

                    // Atan2 gives -180 to 180 degrees; adding 360000 before the modulo maps
                    // negatives into 0 to 360, so -30 becomes 330, and the start angle is folded
                    // the same way.
                    float nArcAngle = (float)(Math.Atan2(ptTemp.Y, ptTemp.X));
                    nArcAngle = nArcAngle * 180 / (float)Math.PI;
                    if (nArcAngle < 0)
                    {
                        nArcAngle = (360000 + nArcAngle) % 360;
                    }
                    float nStart = nStartAngle;
                    if (nStart < 0)
                    {
                        nStart = (360000 + nStart) % 360;
                    }
                    else
                    {
                        nStart = nStart % 360;
                    }

                    if (nSweepAngle > 0)
                    {
                        // Points within 6 degrees of the start or end angle are hits at any
                        // distance inside the outer radius.
                        if (Math.Abs(nArcAngle - nStart) < 6 ||
                            Math.Abs(nArcAngle - (nStart + nSweepAngle) % 360) < 6)
                        {
                            return PointPosition.ppSelect;
                        }
                        else if (nStart + nSweepAngle > 360)
                        {
                            // An arc that passes 360 wraps through 0: with start 300 and sweep 100
                            // the end is 40, so angles above 300 or below 40 count.
                            if (nArcAngle > nStart && nArcAngle < 360 ||
                                nArcAngle < (nStart + nSweepAngle) % 360
                                )
                            {
                                // Inside the angle range only points within 6 of the rim, measured
                                // against half the width, are hits.
                                if (nTempLen > nWidth / 2 - 6)
                                {
                                    return PointPosition.ppSelect;
                                }
                            }
                        }
                        else
                        {
                            if (nArcAngle > nStart && nArcAngle < nStart + nSweepAngle)
                            {
                                if (nTempLen > nWidth / 2 - 6)
                                {
                                    return PointPosition.ppSelect;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A negative sweep mirrors the tests: the end is start plus sweep, folded
                        // into 0 to 360, and the range runs down from the start.
                        if (Math.Abs(nArcAngle - nStart) < 6 ||
                            Math.Abs(nArcAngle - (360000 + nStart + nSweepAngle) % 360) < 6)
                        {
                            return PointPosition.ppSelect;
                        }
                        else if (nStart + nSweepAngle > 0)
                        {
                            if (nArcAngle < nStart && nArcAngle > nStart + nSweepAngle)
                            {
                                if (nTempLen > nWidth / 2 - 6)
                                {
                                    return PointPosition.ppSelect;
                                }
                            }
                        }
                        else
                        {
                            // With start 20 and sweep -50 the end is 330, so angles below 20 or
                            // above 330 count.
                            if (nArcAngle < nStart && nArcAngle > 0 ||
                                nArcAngle > (360000 + nStart + nSweepAngle) % 360)
                            {
                                if (nTempLen > nWidth / 2 - 6)
                                {
                                    return PointPosition.ppSelect;
                                }
                            }
                        }
                    }
                }
                return PointPosition.ppUndefined;
            }

            // Filled arcs, and outline arcs the base already matched, are hit anywhere inside the
            // sector; the Atan2 angle and the start are folded into 0 to 360, and the angle is
            // also tested one turn on, so a range that passes 360 or 0 still counts.
            if (Math.Sqrt(ptTemp.X * ptTemp.X + ptTemp.Y * ptTemp.Y) < nWidth / 2 + 6)
            {
                float nArcAngle = (float)(Math.Atan2(ptTemp.Y, ptTemp.X));
                nArcAngle = nArcAngle * 180 / (float)Math.PI;
                nArcAngle = (360000 + nArcAngle) % 360;
                float nStart = (360000 + nStartAngle % 360) % 360;
                if (nSweepAngle > 0)
                {
                    if (nArcAngle > nStart && nArcAngle < nStart + nSweepAngle ||
                        nArcAngle + 360 > nStart && nArcAngle + 360 < nStart + nSweepAngle)
                    {
                        return PointPosition.ppSelect;
                    }
                }
                else
                {
                    if (nArcAngle > nStart + nSweepAngle && nArcAngle < nStart ||
                        nArcAngle - 360 > nStart + nSweepAngle && nArcAngle - 360 < nStart)
                    {
                        return PointPosition.ppSelect;
                    }
                }
            }
            return PointPosition.ppUndefined;
        }

        public override string GetMayModifyAttribute()
        {
            //形状特定属性：中心坐标、宽度、高度、旋转中心
            //画笔属性：线宽、颜色
            //填充属性：颜色
            //变换矩阵
            string strAttr = null;
            // Format: transform, a colon, then nine space-separated fields CX CY Width Height RX
            // RY, stroke ARGB, stroke width and fill, where fill is the Transparent name or an
            // ARGB integer.
            strAttr = Transform + ":" + CX + " " + CY + " " + Width + " " + Height + " " +
                RX + " " + RY + " " + Stroke.ToArgb().ToString() + " " + StrokeWidth + " ";
            if (Fill == Color.Transparent)
            {
                strAttr = strAttr + Color.Transparent.Name;
            }
            else
            {
                strAttr = strAttr + Fill.ToArgb().ToString();
            }

            return strAttr;
        }

        public override void SetMayModifyAttribute(string attr)
        {
            // A string that does not split into exactly two parts at ':' is ignored.
            string[] str1 = attr.Split(':');
            if (str1.Length != 2)
            {
                return;
            }

            // The transform is applied before the field count is checked, so a string with fewer
            // than nine fields still changes Transform.
            ParseTransformData(str1[0]);
            Transform = str1[0];

            string[] info = str1[1].Split(' ');
            if (info.Length < 9)
            {
                return;
            }

            CX = info[0];
            CY = info[1];
            Width = info[2];
            Height = info[3];
            RX = info[4];
            RY = info[5];

            Stroke = Color.FromArgb(Int32.Parse(info[6]));
            StrokeWidth = info[7];

            if (info[8].StartsWith(Color.Transparent.Name))
            {
                Fill = Color.Transparent;
            }
            else
            {
                Fill = Color.FromArgb(Int32.Parse(info[8]));
            }

            // FinishEleAttr re-derives the centre, size, rotation centre and baselines from the
            // attributes just set.
            FinishEleAttr();
        }
    }
}
