/*
 * Draws and edits an elliptical pie slice element, and holds one shared static setting. The
 * geometry lives twice: as string attributes (CX, CY, Width, Height, RX, RY and the two arc
 * angles) and as float fields. FinishEleAttr parses the strings into the floats, and SvgEnd writes
 * the floats back and copies them into the 0-suffixed baseline fields. Edits start from that
 * baseline: SvgStretchInit sizes a newly dragged shape, SvgStretch and SvgStretch0 resize it, and
 * all three rebuild the bounding box and handle rectangles, while SvgScale rescales and commits.
 * DrawShape renders about the origin after moving the graphics transform to the center, and
 * SearchPoint tests points taken relative to that center.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SVGLib
{
    /// <summary>
    /// Holds one process-wide static integer that starts at 0.
    /// </summary>
    public static class SvgSpecialPenTypeClass
    {
        public static int SvgSpecialPenType = 0;
    }
    /// <summary>
    /// 这个类用来表示扇形（圆弧）。 
    /// </summary>
    public class SvgPie : SvgBasicShape
    {
        //this type for stretch!
        // store current information for stretch
        public float nWidth;
        /// <summary>
        /// nWidth, nHeight, nStartAngle and nSweepAngle are the live geometry used by DrawShape and
        /// SearchPoint. Widths and heights are full extents, not radii, and the angles are in
        /// degrees as the GDI+ pie calls take them, measured clockwise from the x axis.
        /// </summary>
        public float nHeight;
        public float nStartAngle;
        public float nSweepAngle;
        /// <summary>
        /// The 0-suffixed copies are the baseline that an edit is measured from: SvgStretch,
        /// SvgStretch0 and SvgScale compute the new size from nWidth0 and nHeight0, which SvgEnd
        /// refreshes after each edit.
        /// </summary>
        public float nWidth0;
        public float nHeight0;
        public float nStartAngle0;
        public float nSweepAngle0;

        /// <summary>
        /// 中心的x坐标 
        /// </summary>
        [Category("(Specific)")]
        [Description("The x-axis coordinate of the center of the ellipse.")]
        [Browsable(false)] 
        public string CX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value); }
        }
        /// <summary>
        /// 中心的y坐标 
        /// </summary>
        [Category("(Specific)")]
        [Description("The y-axis coordinate of the center of the ellipse.")]
        [Browsable(false)] 
        public string CY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value); }
        }
        /// <summary>
        /// 宽度 
        /// </summary>
        [Category("(Specific)")]
        [Description("Width of the element. A value of zero disables rendering of the element.")]
        [Browsable(false)] 
        public string Width
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value); }
        }
        /// <summary>
        /// 高度 
        /// </summary>
        [Category("(Specific)")]
        [Description("Height of the element. A value of zero disables rendering of the element.")]
        [Browsable(false)] 
        public string Height
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value); }
        }
        /// <summary>
        /// 旋转中心的x坐标 
        /// </summary>
        [Category("(Specific)")]
        [Description("The x-axis radius of the ellipse.")]
        [Browsable(false)]
        public string RX
        {
            // SvgEnd writes the rotate center into RX and RY, but FinishEleAttr reads them as
            // half-width and half-height instead whenever both Width and Height are empty.
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }
        /// <summary>
        /// 旋转中心的y坐标 
        /// </summary>
        [Category("(Specific)")]
        [Description("The y-axis radius of the ellipse.")]
        [Browsable(false)]
        public string RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }
       
        /// <summary>
        /// The constructor only registers attributes and their defaults; the pie's own size and
        /// angle fields stay 0 until FinishEleAttr or SvgStretchInit sets them.
        /// </summary>
        public SvgPie(SvgDoc doc)
            : base(doc)
        {
            Init();
        }

        /// <summary>
        /// 初始化SVG元素中的一些数据 
        /// </summary>
        private void Init()
        {
            m_strElementName = "pie";
			m_strElementFriendName = "圆狐";
            m_ElementType = SvgElement.SvgElementType.typePie;
            initLink();
            // 添加属性的设置
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, "");
            // The geometry attributes start empty, so the length checks in FinishEleAttr skip them
            // and keep the current field values; the arc angles start at 0 and 90 degrees, a
            // quarter slice.
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrArcStartAngle, "0");
            AddAttr(SvgAttribute.SvgAttributeType.attrArcSweepAngle, "90");
        }

        /// <summary>
        /// 通过GDI+绘制图形 
        /// </summary>
        /// <param name="g"></param>
        public override void DrawShape(Graphics g)
        {
            // rotate part
            if (m_bRotated)
            {
                // The three appended transforms turn the shape about the rotate center rather than
                // its own center: the origin is shifted by the center's offset from the rotate
                // center, turned by the angle, then moved to the rotate center. Example: center
                // (100,50), rotate center (80,50) and angle 90 put the shape's origin at (80,70).
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter, MatrixOrder.Append);
                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                // Without rotation, the shape's origin is simply placed at its center.
                g.TranslateTransform(m_nXCenter, m_nYCenter, MatrixOrder.Append);
            }

            if (m_bTranslated)
            {
                // The extra translation is appended after the placement, so it shifts the shape in
                // page units whatever the rotation.
                g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist, MatrixOrder.Append);
            }

            // A transparent fill selects an outline-only rendering that also draws angle labels;
            // any other fill paints the sector and then outlines it.
            if (Fill == Color.Transparent)
            {
                // Replaces the alpha of Stroke with the stroke opacity and stores the result back
                // on the property before the pen is built.
                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
                Pen pen = new Pen(Stroke, nStrokeWidth);
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                // A sweep of 360 degrees or more in either direction is drawn as a whole ellipse.
                // The rectangle is inset by half the stroke width on each side, so the stroke's
                // outer edge stays inside nWidth by nHeight. Example: width 100 with stroke 4
                // starts at x -48 with width 96.
                if (Math.Abs(nSweepAngle) >= 360)
                {
                    g.DrawEllipse(pen, -nWidth / 2 + nStrokeWidth / 2, -nHeight / 2 + nStrokeWidth / 2, nWidth - nStrokeWidth, nHeight - nStrokeWidth);
                    using (Font font = new Font("Arial", 15))
                    using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(255, 0, 0, 0)))
                    {
                        // The label goes at the shape's origin, which the transform has placed at
                        // the center.
                        g.DrawString("360°", font, textBrush, 0, 0);
                    }
                }
                else
                {
                    g.DrawPie(pen, -nWidth / 2 + nStrokeWidth / 2, -nHeight / 2 + nStrokeWidth / 2, nWidth - nStrokeWidth, nHeight - nStrokeWidth,
                        nStartAngle, nSweepAngle);
                    // Besides the sector outline, a second pie with a fixed 60-unit diameter and
                    // the same angles marks the angle near the center, whatever the shape's size.
                    g.DrawPie(pen, -(30 - nStrokeWidth / 2), -(30 - nStrokeWidth / 2), (60 - nStrokeWidth), (60 - nStrokeWidth), nStartAngle, nSweepAngle);
                    using (Font font = new Font("Arial", 15))
                    using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(255, 0, 0, 0)))
                    {
                        // The label is the truncated absolute sweep, so a sweep of -45.7 shows as
                        // 45°.
                        g.DrawString(((int) Math.Abs(nSweepAngle)).ToString() + "°", font,
                            textBrush,-20, 0);
                    }
                }
                pen.Dispose();
            }
            else
            {
                // Applies the same alpha replacement to Fill, using the fill opacity.
                Fill = Color.FromArgb(m_nFillOpacity, Fill);
                SolidBrush brush = new SolidBrush(Fill);
                if (Math.Abs(nSweepAngle) >= 360)
                {
                    g.FillEllipse(brush,
                        -nWidth / 2 + nStrokeWidth / 2, -nHeight / 2 + nStrokeWidth / 2,
                        nWidth - nStrokeWidth, nHeight - nStrokeWidth);
                }
                else
                {
                    g.FillPie(brush,
                       -nWidth / 2 + nStrokeWidth / 2, -nHeight / 2 + nStrokeWidth / 2,
                       nWidth - nStrokeWidth, nHeight - nStrokeWidth, nStartAngle, nSweepAngle);
                }
                brush.Dispose();
                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
                Pen pen = new Pen(Stroke, nStrokeWidth);
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;

                if (Math.Abs(nSweepAngle) >= 360)
                {
                    // Unlike the outline-only branch, this outline uses the full nWidth by nHeight
                    // rectangle, so half its stroke lies outside that rectangle, over the edge of
                    // the inset fill.
                    g.DrawEllipse(pen, -nWidth / 2, -nHeight / 2, nWidth, nHeight);
                }
                else
                {
                    g.DrawPie(pen, -nWidth / 2, -nHeight / 2, nWidth, nHeight, nStartAngle, nSweepAngle);
                }
               
                pen.Dispose();
            }
            // set XRealCenter and YRealCenter
            PointF[] ptf = new PointF[1];
            // Mapping the local origin through the current transform gives the spot where the
            // center actually lands on the drawing surface, rotation and translation included; it
            // is stored as the real center.
            ptf[0].X = ptf[0].Y = 0;
            
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(ptf);
            }
            this.m_nXRealCenter = ptf[0].X;
            this.m_nYRealCenter = ptf[0].Y;
            // When the shape is selected, the transform is left in place for DrawSelectedMark;
            // otherwise it is reset so the next element starts from the identity transform.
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
        /// 拉伸修改过程中的初始化
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool SvgStretchInit(PointF point)
        {
            PointF pInit_Raw = point;

            // Sizes a newly dragged shape from the press point to the current point. Example: a
            // press at (10,20) and a point at (50,80) give center (30,50), width 40, height 60 and
            // bounding box (-20,-30,40,60) around that center. If either extent is under one unit,
            // the method returns false and changes nothing.
            float xLen = Math.Abs(pInit_Raw.X - m_nInitXPos);
            float yLen = Math.Abs(pInit_Raw.Y - m_nInitYPos);
            if ((Math.Abs(xLen) < 1) || (Math.Abs(yLen) < 1))
            {
                return false;
            }

            // start stretch
            // 当前物体的中心坐标设置为：（目标点+初始点）/2
            m_nXCenter = (pInit_Raw.X + m_nInitXPos) / 2;
            m_nYCenter = (pInit_Raw.Y + m_nInitYPos) / 2;
            // The rotate center starts equal to the center, so a fresh shape has no rotation
            // offset.
            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;

            nWidth = xLen;
            nHeight = yLen;

            m_rectBounding = new RectangleF(-xLen / 2, -yLen / 2,
                xLen, yLen);
            // set the two rectangle area
            float xpos = -m_nRotateCircleRadius;
            // The rotate handle is a circle with the rotate-circle radius, set above the top edge
            // so that it clears half the stroke and selection pen widths plus the rotate-circle
            // height. SvgStretch, SvgStretch0 and FinishEleAttr repeat this whole block, and all
            // four copies must stay in step.
            float ypos = (-m_nRotateCircleHeight - 2 *
                m_nRotateCircleRadius - (nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2));
            m_rectMidtop = new RectangleF(xpos, ypos,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            // The resize handle sits just outside the bottom-right corner, beyond half the stroke
            // and selection pen widths.
            xpos = (nWidth / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            ypos = (nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            m_rectRightbottom = new RectangleF(xpos, ypos,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            // The link rectangle is a square with side m_nLinkRectangleLen whose bottom-left
            // corner sits at the shape's bottom-left, inset by half the stroke width.
            xpos = -(nWidth - nStrokeWidth) / 2;
            ypos = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen,
                m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }
        /// <summary>
        /// 拉伸对图形的修改过程函数
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool SvgStretch(PointF point)
        {
            // Resizes the shape by a drag from the bottom-right handle while the top-left corner
            // stays fixed. The point goes through TranslatePointToCenterRaw and is then compared
            // with the baseline half-sizes, so pInit is treated as relative to the center.
            PointF pInit = TranslatePointToCenterRaw(point);
            // A point left of one unit inside the baseline's left edge, or above one unit inside
            // its top edge, is refused, which keeps the new size positive. Example: with nWidth0
            // 100, any x below -49 is rejected.
            if (pInit.X < (-nWidth0 / 2 + 1) || pInit.Y < (-nHeight0 / 2 + 1))
            {
                return false;
            }

            // The base class can refuse the stretch before any field here changes.
            if (!base.SvgStretch(point))
            {
                return false;
            }

            // A rotate center that has drifted from the center is reset before the new center is
            // computed.
            if (m_nXCenter != m_nXRotateCenter ||
                m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }
            // xlen and ylen are how far the point lies beyond the baseline right and bottom edges;
            // negative values shrink the shape. Example: nWidth0 100, nHeight0 60 and pInit
            // (70,40) give xlen 20 and ylen 10, so the size becomes 120 by 70.
            float xlen = pInit.X  - nWidth0 / 2;
            float ylen = pInit.Y  - nHeight0 / 2;

            nWidth = nWidth0 + xlen;
            nHeight = nHeight0 + ylen;

            // Sizes are floored at two units plus twice the stroke width, which is 10 for a stroke
            // of 4.
            if (nWidth < 2 + 2 * nStrokeWidth)
            {
                nWidth = 2 + 2 * nStrokeWidth;
            }
            if (nHeight < 2 + 2 * nStrokeWidth)
            {
                nHeight = 2 + 2 * nStrokeWidth;
            }

            // 旋转状态下按旋转角度换算拉伸偏移
            float x = 0f, y = 0f;
            // The center must move by half the growth for the top-left corner to stay put. With
            // rotation, the local offset is first turned into page axes using the angle saved at
            // the last SvgEnd. Example: offsets (20,10) at 90 degrees become (-10,20), which moves
            // the center by (-5,10).
            if (m_bRotated)
            {
                double tx = xlen * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - ylen * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double ty = ylen * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + xlen * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                x = (float)tx;
                y = (float)ty;
            }
            else
            {
                x = xlen;
                y = ylen;
            }
            // The new centers are built from the baselines, not from the current values, so
            // repeated calls during one drag do not accumulate.
            m_nXCenter = m_nXCenter0 + x / 2;
            m_nYCenter = m_nYCenter0 + y / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + x / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + y / 2;
            // calculate new bounding rectangle
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);


            // set the two rectangle area
            float xpos = -m_nRotateCircleRadius;
            float ypos = (-m_nRotateCircleHeight - 2 *
                m_nRotateCircleRadius - (nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2));
            m_rectMidtop = new RectangleF(xpos, ypos,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            xpos = (nWidth / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            ypos = (nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            m_rectRightbottom = new RectangleF(xpos, ypos,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            xpos = -(nWidth - nStrokeWidth) / 2;
            ypos = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen,
                m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

        /// <summary>
        /// 一般状态下的拉伸
        /// </summary>
        /// <param name="dXref"></param>
        /// <param name="dYref"></param>
        /// <returns></returns>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            // Scales the baseline size by separate factors about the unchanged center. A result
            // over 4000 units on either axis is refused before any field changes. Example: nWidth0
            // 100 with factor 1.5 gives 150.
            if (nWidth0 * dXref > 4000 || nHeight0 * dYref > 4000)
            {
                return false;
            }

            nWidth = (float)(nWidth0 * dXref);
            nHeight = (float)(nHeight0 * dYref);

            // Same minimum-size floor as in SvgStretch.
            if (nWidth < 2 + 2 * nStrokeWidth)
            {
                nWidth = 2 + 2 * nStrokeWidth;
            }
            if (nHeight < 2 + 2 * nStrokeWidth)
            {
                nHeight = 2 + 2 * nStrokeWidth;
            }

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

            float xpos = -m_nRotateCircleRadius;
            float ypos = (-m_nRotateCircleHeight - 2 *
                m_nRotateCircleRadius - (nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2));
            m_rectMidtop = new RectangleF(xpos, ypos,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            xpos = (nWidth / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            ypos = (nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2);
            m_rectRightbottom = new RectangleF(xpos, ypos,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            xpos = -(nWidth - nStrokeWidth) / 2;
            ypos = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen,
                m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

        /// <summary>
        /// 整体缩放
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <returns></returns>
        public override bool SvgScale(float scaleX, float scaleY)
        {
            // The center and rotate center are multiplied in place, which scales them about the
            // page origin, so (40,30) scaled by (2,0.5) becomes (80,15). The size is computed from
            // the baseline, and SvgEnd then makes all of it the new baseline.
            m_nXCenter *= scaleX;
            m_nYCenter *= scaleY;
            m_nXRotateCenter *= scaleX;
            m_nYRotateCenter *= scaleY;
            nWidth = nWidth0 * scaleX;
            nHeight = nHeight0 * scaleY;

            SvgEnd();
            return true;
        }

        /// <summary>
        /// 结束修改过程
        /// </summary>
        /// <returns></returns>
        public override bool SvgEnd()
        {
            // Commits the edit. The live values become the baselines for the next edit and are
            // written to the string attributes, so saved output and later parses agree with what
            // was drawn.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;

            nWidth0 = nWidth;
            nHeight0 = nHeight;
            // Values are written with two decimals through the shared format provider, so 30 is
            // stored as 30.00; FinishEleAttr parses them with the same provider.
            CX = m_nXCenter.ToString("f2", SvgElement.localFormatProvider);
            CY = m_nYCenter.ToString("f2", SvgElement.localFormatProvider);
            Width = nWidth.ToString("f2", SvgElement.localFormatProvider); ;
            Height = nHeight.ToString("f2", SvgElement.localFormatProvider); ;
            RX = m_nXRotateCenter.ToString("f2", SvgElement.localFormatProvider); ;
            RY = m_nYRotateCenter.ToString("f2", SvgElement.localFormatProvider); ;
            SetAttributeValue(SvgAttribute.SvgAttributeType.attrArcStartAngle, nStartAngle.ToString("f2", SvgElement.localFormatProvider));
            SetAttributeValue(SvgAttribute.SvgAttributeType.attrArcSweepAngle, nSweepAngle.ToString("f2", SvgElement.localFormatProvider));

            //----------rotate part changes--------------
            SetTransformData();
            //----------rotate part changes------end------
			base.SvgEnd();
            return true;
        }

        /// <summary>
        /// 完成元素属性的修改过程 
        /// </summary>
        public override  void FinishEleAttr()
        {
            // Rebuilds the numeric state from the attribute strings once they are loaded or
            // edited. The base class runs first, and any empty geometry attribute leaves its field
            // unchanged.
            base.FinishEleAttr();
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
            String strSt = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrArcStartAngle);
            String strSw = this.GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrArcSweepAngle);
            if (strSt != null && strSt.Length > 0)
            {
                nStartAngle = SvgDoc.ParseFloat(strSt, SvgElement.localFormatProvider);
            }
            if (strSw != null && strSw.Length > 0)
            {
                nSweepAngle = SvgDoc.ParseFloat(strSw, SvgElement.localFormatProvider);
            }

            ParseTransformData(Transform);

            //--------for opening my file-----------
            if (Width.Length == 0 && Height.Length == 0)
            {
                // set new data, mainly width and height
                nWidth = m_nXRotateCenter * 2;
                // When the element gave neither Width nor Height, RX and RY are read as
                // half-sizes: RX 40 and RY 25 give width 80 and height 50, and the rotate center
                // then falls back to the center.
                nHeight = m_nYRotateCenter * 2;
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
            }
            //--------for opening my file------end------

            if (m_doc.GetSvgRoot().m_bConvert)
            {
                // When the document root asks for conversion, the coordinates are rescaled by its
                // ratios. The X terms equal (x + m_nXDiff) * ratioX - m_nXDiff, which scales about
                // x = -m_nXDiff, while Y scales about 0. Example: ratio 2, m_nXDiff 10 and x 30
                // give 70.
                float ratioX = m_doc.GetSvgRoot().m_nXRatio;
                float ratioY = m_doc.GetSvgRoot().m_nYRatio;

                m_nXCenter = m_nXCenter * ratioX + (SvgElement.m_nXDiff * ratioX - SvgElement.m_nXDiff);
                m_nYCenter *= ratioY;
                m_nXRotateCenter = m_nXRotateCenter * ratioX + (SvgElement.m_nXDiff * ratioX - SvgElement.m_nXDiff);
                m_nYRotateCenter *= ratioY;


                nWidth *= ratioX;
                nHeight *= ratioY;
                // SvgEnd writes the converted values back into the attributes and the size
                // baselines.
                SvgEnd();
            }
            // store current information
            m_nXCenter0 = m_nXCenter;
            // The baselines are refreshed here as well, including the angle baselines, which
            // SvgEnd does not set.
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            nStartAngle0 = nStartAngle;
            nSweepAngle0 = nSweepAngle;

            // calculate new bounding rectangle
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            // set the two rectangle area
            float xpos = -m_nRotateCircleRadius;
            float ypos = (-m_nRotateCircleHeight - 2 *
                m_nRotateCircleRadius - (nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2));
            m_rectMidtop = new RectangleF(xpos, ypos,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            xpos = nWidth / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
            ypos = nHeight / 2 + (nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(xpos, ypos,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
            xpos = -(nWidth - nStrokeWidth) / 2;
            ypos = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen,
                m_nLinkRectangleLen, m_nLinkRectangleLen);
        }

        /// <summary>
        /// 搜寻处于指定点处的SVG图形外框
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override SvgElement.PointPosition SearchPoint(PointF point)
        {
            // While the shape is selected, the base result is returned unchanged.
            if (m_bSelected)
            {
                return base.SearchPoint(point);
            }

            SvgElement.PointPosition position = base.SearchPoint(point);
            // All the tests below use pPoint, the point as converted by TranslatePointToCenter.
            PointF pPoint = TranslatePointToCenter(point);
            // With a transparent fill and a base result of 0, only points near the drawn lines
            // count, because there is no painted interior.
            if ((int)position == 0 && Fill == Color.Transparent)
            {
                // Points farther from the center than half the width plus 6 are rejected outright;
                // this limit uses the width for both axes.
                float distToCenter = (float)Math.Sqrt(pPoint.X * pPoint.X + pPoint.Y * pPoint.Y);
                if (distToCenter < nWidth / 2 + 6)
                {
                    // A sweep above 350 degrees is treated as a full ellipse.
                    if (Math.Abs(nSweepAngle) > 350)
                    {
                        // full ellipse
                        if (nWidth > 8 && nHeight > 8)
                        {
                            // v1 and v2 evaluate the ellipse equation against ellipses 3 units
                            // smaller and 3 units larger. A point hits when it is near or outside
                            // the inner one and near or inside the outer one. Example: width 100,
                            // height 60 and point (48,0) give v1 about 1.04 and v2 about 0.82, a
                            // hit.
                            float v1 = pPoint.X * pPoint.X / ((nWidth / 2 - 3) * (nWidth / 2 - 3)) + pPoint.Y * pPoint.Y / ((nHeight / 2 - 3) * (nHeight / 2 - 3));
                            float v2 = pPoint.X * pPoint.X / ((nWidth / 2 + 3) * (nWidth / 2 + 3)) + pPoint.Y * pPoint.Y / ((nHeight / 2 + 3) * (nHeight / 2 + 3));
                            if (v1 > 0.8 && v2 < 1.2)
                            {
                                return SvgElement.PointPosition.ppSelect;
                            }
                            else
                            {
                                return SvgElement.PointPosition.ppUndefined;
                            }
                        }
                        else
                        {  // no hole
                            // A shape 8 units or less across on either axis gets no inner band:
                            // any point at or beyond 0.7 of the exact ellipse equation, still
                            // within the radius limit, is a hit.
                            float v1 = pPoint.X * pPoint.X / (nWidth * nWidth / 4) + pPoint.Y * pPoint.Y / (nHeight * nHeight / 4);
                            if (v1 > 0.7)
                            {
                                return SvgElement.PointPosition.ppSelect;
                            }
                            else
                            {
                                return SvgElement.PointPosition.ppUndefined;
                            }
                        }
                    }
                    // Converts the point's direction to degrees and maps negative values into 0 to
                    // 360 by adding a multiple of 360 before the modulo, so -90 becomes 270. The
                    // start angle is normalized the same way.
                    float angle = (float)Math.Atan2(pPoint.Y, pPoint.X);
                    angle = angle * 180 / (float)Math.PI;
                    if (angle < 0)
                    {
                        angle = (360000 + angle) % 360;
                    }
                    float sAngle = nStartAngle;
                    if (sAngle < 0)
                    {
                        sAngle = (360000 + sAngle) % 360;
                    }
                    else
                    {
                        sAngle = sAngle % 360;
                    }
                    // For a positive sweep, a point within 6 degrees of either edge ray is a hit
                    // anywhere inside the radius limit. Otherwise it must lie inside the sweep and
                    // be farther from the center than half the width minus 6.
                    if (nSweepAngle > 0)
                    {
                        if (Math.Abs(angle - sAngle) < 6 || Math.Abs(angle - (sAngle + nSweepAngle) % 360) < 6)
                        {
                            return SvgElement.PointPosition.ppSelect;
                        }
                        else
                        {
                            // When the sweep crosses 0 degrees, the range is split in two.
                            // Example: start 300 with sweep 120 ends at 60, so angles 350 and 30
                            // both fall inside.
                            if (sAngle + nSweepAngle > 360)
                            {
                                if ((angle > sAngle && angle < 360 ||
                                    angle < (sAngle + nSweepAngle) % 360) && distToCenter > nWidth / 2 - 6)
                                {
                                    return SvgElement.PointPosition.ppSelect;
                                }
                            }
                            else if (angle > sAngle && angle < sAngle + nSweepAngle && distToCenter > nWidth / 2 - 6)
                            {
                                return SvgElement.PointPosition.ppSelect;
                            }
                        }
                    }
                    else
                    {
                        // A negative sweep runs the other way, and its end edge is start plus
                        // sweep brought into 0 to 360.
                        if (Math.Abs(angle - sAngle) < 6 || Math.Abs(angle - (360000 + sAngle + nSweepAngle) % 360) < 6)
                        {
                            return SvgElement.PointPosition.ppSelect;
                        }
                        else
                        {
                            // If the end stays above 0, the range lies simply between end and
                            // start; otherwise it wraps. Example: start 30 with sweep -90 ends at
                            // 300, so angles 10 and 320 are inside.
                            if (sAngle + nSweepAngle > 0)
                            {
                                if (angle < sAngle && angle > sAngle + nSweepAngle && distToCenter > nWidth / 2 - 6)
                                {
                                    return SvgElement.PointPosition.ppSelect;
                                }
                            }
                            else if ((angle < sAngle && angle > 0 || angle
                                > (360000 + sAngle + nSweepAngle) % 360) && distToCenter > nWidth / 2 - 6)
                            {
                                return SvgElement.PointPosition.ppSelect;
                            }
                        }
                    }
                }
                // In outline mode, no other test is tried.
                return PointPosition.ppUndefined;
            }
            // With an opaque fill, or when the base result is nonzero, any point within the radius
            // limit whose angle lies in the sector is a hit. Adding 360000 keeps the difference
            // positive before the modulo. Example: start 350, sweep 40 and angle 10 give 20, which
            // is under 40, so it hits.
            if (Math.Sqrt(pPoint.X * pPoint.X + pPoint.Y * pPoint.Y) < nWidth / 2 + 6)
            {
                float angle = (float)Math.Atan2(pPoint.Y, pPoint.X);
                angle = angle * 180 / (float)Math.PI;
                if (nSweepAngle > 0)
                {
                    if ((angle - nStartAngle + 360000) % 360 < nSweepAngle)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
                else
                {
                    // A negative sweep measures the same difference in reverse against the sweep's
                    // magnitude.
                    if ((nStartAngle - angle + 360000) % 360 < -nSweepAngle)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
            }
            return SvgElement.PointPosition.ppUndefined;
        }

        /// <summary>
        /// 返回元素可修改部分的值
        /// </summary>
        /// <returns></returns>
        public override string GetMayModifyAttribute()
        {
            // Packs the editable state as the transform, a colon, then nine space-separated
            // fields: CX, CY, Width, Height, RX, RY, stroke ARGB, stroke width and fill. The fill
            // is either the transparent color's name or an ARGB integer, and SetMayModifyAttribute
            // parses exactly this layout.
            string str = Transform + ":" + CX + " " + CY + " " + Width + " " + Height + " " + RX + " " + RY + " " + Stroke.ToArgb().ToString()
                + " " + StrokeWidth + " ";
            if (Fill == Color.Transparent)
            {
                str += Color.Transparent.Name;
            }
            else
            {
                str += Fill.ToArgb().ToString();
            }
            return str;
        }

        /// <summary>
        /// 设置元素可修改部分的值 
        /// </summary>
        /// <param name="attr"></param>
        public override void SetMayModifyAttribute(string attr)
        {
            // Restores the state from the GetMayModifyAttribute format. Input that does not split
            // into exactly two parts on ':' is ignored.
            string[] all = attr.Split(':');
            if (all.Length != 2)
            {
                return;
            }
            // The transform is parsed and stored before the field count is checked, so a short
            // field list still changes the transform.
            ParseTransformData(all[0]);
            Transform = all[0];
            string[] data = all[1].Split(' ');
            // Fewer than nine fields leaves the other attributes unchanged, and fields past the
            // ninth are ignored.
            if (data.Length < 9)
            {
                return;
            }
            CX = data[0];
            CY = data[1];
            Width = data[2];
            Height = data[3];
            RX = data[4];
            RY = data[5];
            // Int32.Parse throws on a non-numeric color field, and the fields assigned before it
            // keep their new values.
            Stroke = Color.FromArgb(Int32.Parse(data[6]));
            StrokeWidth = data[7];
            if (data[8].StartsWith(Color.Transparent.Name))
            {
                Fill = Color.Transparent;
            }
            else
            {
                Fill = Color.FromArgb(Int32.Parse(data[8]));
            }
            
            // Finally re-derives the numeric fields, baselines and handle rectangles from the
            // restored strings.
            FinishEleAttr();
        }
    }
}
