/*
 * Represents an SVG polygon element that is loaded from its points attribute, drawn with GDI+, and
 * resized or scaled interactively. ParsePointsData turns the points string into three same-length
 * arrays. GetBoundingRect must run after it: it measures the bounding box, moves the center there
 * and rewrites pointArray (current) and pointArray0 (baseline) relative to that center. The
 * stretch methods rebuild pointArray from pointArray0 by the ratio of the new size to the baseline
 * size. SvgEnd then commits the current state as the new baseline and writes Points, RX and RY
 * back as absolute text. PathInfoPolygon copies the sizes and point arrays out of an element and
 * writes them back.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System;

namespace SVGLib
{
    /// <summary>
    /// 多边形元素对象
    /// </summary>
    public class  SvgPolygon : SvgBasicShape
	{
        /// <summary>
        /// 指定多边形点数组
        /// </summary>
        public PointF[] pointArray;
        
        /// <summary>
        /// 当前多边形元素的宽度
        /// </summary>
        public float nWidth;
        /// <summary>
        /// 当前多边形元素的高度
        /// </summary>
        public float nHeight;
        /// <summary>
        /// 指定多边形点数组0
        /// </summary>
        public PointF[] pointArray0;
        /// <summary>
        /// 当前多边形元素的原始宽度0
        /// </summary>
        public float nWidth0;
        /// <summary>
        /// 当前多边形元素的原始高度
        /// </summary>
        public float nHeight0;
        /// <summary>
        /// Scratch array allocated by ParsePointsData with the same length as pointArray; DrawShape
        /// refills it on every filled draw with each vertex pulled toward the center by half the
        /// stroke width.
        /// </summary>
        public PointF[] pointFillArray;


        /// <summary>
        /// 多边形点字符串，所有坐标值均为原用户坐标值
        /// </summary>
        [Category("(Specific)")]
        [Description("The points that make up the polygon. All coordinate values are in the user coordinate system.")]
        [Browsable(false)]
        public string Points
        {
            get
            {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Points);
            }
            set
            {
                // Setting only stores the string; pointArray is rebuilt only when ParsePointsData
                // runs, as the constructor and FinishEleAttr do.
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Points, value);
            }
        }

        // The x-axis radius of the ellipse.

        [Category("(Specific)")]
        [Description("The x-axis radius of the ellipse.")]
        [Browsable(false)]
        public string RX
        {
            get
            {
                // Despite the ellipse wording, this class uses RX to persist the x coordinate of
                // the rotation center: SvgEnd and FinishEleAttr write m_nXRotateCenter here with
                // two decimals, and FinishEleAttr reads it back.
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value);
            }
        }
        // The y-axis radius of the ellipse.

        [Category("(Specific)")]
        [Description("The y-axis radius of the ellipse.")]
        [Browsable(false)]
        public string RY
        {
            get
            {
                // Holds the y coordinate of the rotation center in the same way RX holds x.
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY);
            }
            set
            {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value);
            }
        }


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="doc"></param>
        public SvgPolygon(SvgDoc doc)
            : base(doc)
        {
            // Arrays stay null after Init, so a polygon built this way needs ParsePointsData and
            // GetBoundingRect before drawing or stretching.
            Init();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="doc"></param>
        public SvgPolygon(SvgDoc doc, string sPoints)
            : base(doc)
        {
            Init();

            m_nInitXPos = 0;
            m_nInitYPos = 0;

            Points = sPoints;
            // Parses through the property so the arrays come from exactly the attribute text just
            // stored.
            ParsePointsData(Points);

            if (StrokeWidth.Length > 0)
            {
                // Must come before GetBoundingRect, which inflates the bounding rectangle and
                // places the handles using nStrokeWidth.
                nStrokeWidth = SvgDoc.ParseFloat(StrokeWidth, SvgElement.localFormatProvider);
            }

            if (Transform.Length > 0)
            {
                // Runs before GetBoundingRect, which sets the rotation center to the shape center
                // only while both rotation-center coordinates are still zero.
                ParseTransformData(Transform);
            }

            // Converts the parsed absolute points into center-relative ones and sets sizes,
            // centers and handles.
            GetBoundingRect();
        }
        void Init()
        {
            m_strElementName = "polygon";
            m_strElementFriendName = "多边形";
            m_ElementType = SvgElementType.typePolygon;

            pointArray = null;
            pointArray0 = null;
            pointFillArray = null;

            initLink();

            // RX and RY start empty; FinishEleAttr treats both being empty as "no saved rotation
            // center" and fills them from the shape center.
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Points, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, "");

        }
        /// <summary>
        /// 绘制基本图形函数
        /// </summary>
        /// <param name="g">GDI+接口指针</param>
        public override void DrawShape(Graphics g)
        {
            // Local coordinates have the polygon center at the origin. When rotated, the origin is
            // first offset by center minus rotation center, then rotated, then moved to the
            // rotation center, so the shape turns about the rotation center. Example: center
            // (100,50), rotation center (80,50), angle 90: origin goes to (20,0), rotates to
            // (0,20), lands at (80,70).
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter,
                                    m_nYCenter - m_nYRotateCenter);
                g.RotateTransform(m_nRotateAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter,
                                    System.Drawing.Drawing2D.MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(m_nXCenter, m_nYCenter);
            }

            // Pushes the local origin through the final transform to find where the center lands
            // on the device.
            PointF[] point = new PointF[1];
            point[0].X = point[0].Y = 0;
            // Graphics.Transform returns a new Matrix, so it is disposed here.
            using (System.Drawing.Drawing2D.Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(point);
            }
            m_nXRealCenter = point[0].X;
            m_nYRealCenter = point[0].Y;

            // A transparent fill means outline only.
            if (Fill == Color.Transparent)
            {
                // The stroke opacity is applied to the Stroke property itself, so the color keeps
                // this alpha after drawing.
                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);

                Pen pen = new Pen(Stroke, nStrokeWidth);
                g.DrawPolygon(pen, pointArray);
                pen.Dispose();
            }
            else
            {
                Fill = Color.FromArgb(m_nFillOpacity, Fill);
                Brush brush = new SolidBrush(Fill);

                // Each vertex is moved toward the center by half the stroke width, split by its
                // direction from the center. Example: vertex (30,40), stroke 10: angle
                // atan(40/30), sin 0.8, cos 0.6, so l = 3 and w = 4, and the fill vertex is
                // (27,36).
                double angle;
                float w, l;
                for (int i = 0; i < pointArray.Length; i++)
                {
                    // A vertex on the vertical axis has no defined Y/X ratio, so it is moved only
                    // vertically; with Y at zero as well, it moves down by half the stroke.
                    if (pointArray[i].X == 0)
                    {
                        pointFillArray[i].X = pointArray[i].X;
                        if (pointArray[i].Y > 0)
                        {
                            pointFillArray[i].Y = pointArray[i].Y - nStrokeWidth / 2;
                        }
                        else
                        {
                            pointFillArray[i].Y = pointArray[i].Y + nStrokeWidth / 2;
                        }
                    }
                    else
                    {
                        angle = Math.Atan(pointArray[i].Y / pointArray[i].X);
                        w = (float)Math.Abs(Math.Sin(angle)) * nStrokeWidth / 2;
                        l = (float)Math.Abs(Math.Cos(angle)) * nStrokeWidth / 2;

                        if (pointArray[i].X > 0)
                        {
                            pointFillArray[i].X = pointArray[i].X - l;
                        }
                        else
                        {
                            pointFillArray[i].X = pointArray[i].X + l;
                        }
                        if (pointArray[i].Y > 0)
                        {
                            pointFillArray[i].Y = pointArray[i].Y - w;
                        }
                        else
                        {
                            pointFillArray[i].Y = pointArray[i].Y + w;
                        }

                    }
                }

                // The fill is painted before the outline so the stroke is drawn over the fill's
                // edge.
                g.FillPolygon(brush, pointFillArray);
                brush.Dispose();

                Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
                Pen pen = new Pen(Stroke, nStrokeWidth);

                g.DrawPolygon(pen, pointArray);
                pen.Dispose();
            }

            // The transform is left in place when selected so DrawSelectedMark draws in the same
            // local frame; otherwise it is reset here.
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
        /// Sizes a polygon being created by drag from (m_nInitXPos, m_nInitYPos) to the cursor.
        /// Drags under 1 unit on either axis return false with nothing changed. Otherwise the
        /// center is set to the midpoint, the size to the absolute drag extents, and each baseline
        /// point is scaled by new size over baseline size. Example: nWidth0 50, drag width 100
        /// gives xRef 2, so baseline x -10 becomes -20. Relies on pointArray0, nWidth0 and nHeight0
        /// already set by GetBoundingRect.
        /// </summary>
        public override bool SvgStretchInit(PointF point)
        {
            PointF curPoint = point;

            float dx = Math.Abs(curPoint.X - m_nInitXPos);
            float dy = Math.Abs(curPoint.Y - m_nInitYPos);

            if (Math.Abs(dx) < 1 || Math.Abs(dy) < 1)
            {
                return false;
            }

            m_nXCenter = (curPoint.X + m_nInitXPos) / 2;
            m_nYCenter = (curPoint.Y + m_nInitYPos) / 2;

            // A freshly drawn shape rotates about its own center.
            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;

            nWidth = dx;
            nHeight = dy;

            float xRef = (float)nWidth / nWidth0;
            float yRef = (float)nHeight / nHeight0;

            float x = 0;
            float y = 0;
            for (int i = 0; i < pointArray.Length; i++)
            {
                x = (float)(xRef * pointArray0[i].X);
                y = (float)(yRef * pointArray0[i].Y);

                pointArray[i] = new PointF(x, y);
            }

            // Bounding rectangle in local coordinates, centered on the origin and grown by half
            // the stroke on every side.
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            // mid-top
            float centerX = -m_nRotateCircleRadius;
            // Rotate handle: a circle of radius m_nRotateCircleRadius centered horizontally and
            // placed m_nRotateCircleHeight above the top edge, clear of the stroke and selection
            // pen. Example: radius 5, height 20, nHeight 100, stroke 2, pen 2 gives a top at -20 -
            // 10 - 52 = -82.
            float centerY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // right-bottom
            centerX = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            // Resize handle sits just outside the bottom-right corner, past half the stroke and
            // selection pen.
            centerY = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // link
            centerX = -nWidth / 2;
            centerY = nHeight / 2;
            // Link square sits inside the bottom-left corner, with its bottom on the bottom edge.
            m_rectLink = new RectangleF(centerX, centerY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>
        /// Vertical stretch from the bottom edge with the top edge fixed. dy is how far the cursor
        /// is past the baseline bottom edge, so the new height is nHeight0 + dy and the center
        /// moves by dy/2. Example: nHeight0 60, cursor local y 40: dy 10, height 70, center moves 5
        /// down when unrotated. A cursor above the top edge returns false.
        /// </summary>
        public override bool SvgNSStretch(PointF point)
        {
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            // curPoint is compared with the baseline half-height below, so it is used in the
            // shape's center-based frame.
            PointF curPoint = TranslatePointToCenter(point);

            float dy = curPoint.Y - nHeight0 / 2;
            float nheight = nHeight0 + dy;

            if (curPoint.Y < -nHeight0 / 2)
            {
                return false;
            }

            float dx = 0;
            float dY = 0;
            if (m_bRotated)
            {
                // A local downward offset dy becomes (-dy·sin, dy·cos) on screen under the
                // baseline angle. Example: 90 degrees and dy 10 move the center by (-10,0) before
                // halving.
                double dx1 = -dy * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double dY1 = dy * Math.Cos(m_nRotateAngle0 * Math.PI / 180);
                dx = (float)dx1;
                dY = (float)dY1;
            }
            else
            {
                dY = dy;
            }


            // Offsets apply to the baseline centers, not the current ones, so repeated calls
            // during one drag do not accumulate; SvgEnd moves the baseline forward.
            m_nXCenter = m_nXCenter0 + dx / 2;
            m_nYCenter = m_nYCenter0 + dY / 2;

            m_nXRotateCenter = m_nXRotateCenter0 + dx / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + dY / 2;

            nHeight = nheight;

            // Width is kept; only y values scale.
            float xRef = 1;
            float yRef = (float)nHeight / nHeight0;

            float x = 0;
            float y = 0;
            for (int i = 0; i < pointArray.Length; i++)
            {
                x = (float)(xRef * pointArray0[i].X);
                y = (float)(yRef * pointArray0[i].Y);

                pointArray[i] = new PointF(x, y);
            }

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            // mid-top
            float centerX = -m_nRotateCircleRadius;
            float centerY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // right-bottom
            centerX = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            centerY = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            centerX = -nWidth / 2;
            centerY = nHeight / 2;
            m_rectLink = new RectangleF(centerX, centerY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }
        /// <summary>
        /// Horizontal stretch from the right edge with the left edge fixed, mirroring SvgNSStretch.
        /// dx past the baseline right edge adds to nWidth0, and under rotation the local offset
        /// (dx,0) becomes (dx·cos, dx·sin) on screen. A cursor left of the left edge returns false.
        /// </summary>
        public override bool SvgWEStretch(PointF point)
        {

            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            PointF curPoint = TranslatePointToCenter(point);

            float dx = curPoint.X - nWidth0 / 2;
            float nwidth = nWidth0 + dx;

            if (curPoint.X < -nWidth0 / 2)
            {
                return false;
            }

            float dX = 0;
            float dy = 0;
            if (m_bRotated)
            {
                double dX1 = dx * Math.Cos(m_nRotateAngle0 * Math.PI / 180);
                double dy1 = dx * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                dX = (float)dX1;
                dy = (float)dy1;
            }
            else
            {
                dX = dx;
            }


            m_nXCenter = m_nXCenter0 + dX / 2;
            m_nYCenter = m_nYCenter0 + dy / 2;

            m_nXRotateCenter = m_nXRotateCenter0 + dX / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + dy / 2;

            nWidth = nwidth;

            float xRef = (float)nWidth / nWidth0;
            float yRef = 1;

            float x = 0;
            float y = 0;
            for (int i = 0; i < pointArray.Length; i++)
            {
                x = (float)(xRef * pointArray0[i].X);
                y = (float)(yRef * pointArray0[i].Y);

                pointArray[i] = new PointF(x, y);
            }

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            // mid-top
            float centerX = -m_nRotateCircleRadius;
            float centerY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // right-bottom
            centerX = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            centerY = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // link
            centerX = -nWidth / 2;
            centerY = nHeight / 2;
            m_rectLink = new RectangleF(centerX, centerY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }


        /// <summary>
        /// Corner stretch from the bottom-right with the top-left corner fixed; the base class may
        /// reject the move first. Example: baseline 40×20, cursor local (30,15): dx 10, dy 5, new
        /// size 50×25, center moves by (5,2.5) when unrotated, and each baseline point is scaled by
        /// 1.25 both ways.
        /// </summary>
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

            PointF curPoint = TranslatePointToCenter(point);

            float dx = curPoint.X - nWidth0 / 2;
            float dy = curPoint.Y - nHeight0 / 2;
            float nwidth = nWidth0 + dx;
            float nheight = nHeight0 + dy;

            // Requiring the cursor to stay at least 1 unit right of and below the left and top
            // edges keeps both new sizes at or above 1.
            if (curPoint.X < -nWidth0 / 2 + 1 || curPoint.Y < -nHeight0 / 2 + 1)
            {
                return false;
            }

            float dX = 0;
            float dY = 0;
            if (m_bRotated)
            {
                // Full rotation of the local offset (dx,dy) by the baseline angle into screen
                // coordinates.
                double dX1 = dx * Math.Cos(m_nRotateAngle0 * Math.PI / 180) -
                           dy * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double dY1 = dy * Math.Cos(m_nRotateAngle0 * Math.PI / 180) +
                          dx * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                dX = (float)dX1;
                dY = (float)dY1;
            }
            else
            {
                dX = dx;
                dY = dy;
            }

            float nXCen = m_nXCenter0 + dX / 2;
            float nYCen = m_nYCenter0 + dY / 2;

            float nXRotateCnter = 0;
            float nYRotateCnter = 0;
            // When rotated, the rotation center moves by the same half offset as the center;
            // otherwise it simply follows the new center.
            if (m_bRotated)
            {
                nXRotateCnter = m_nXRotateCenter0 + dX / 2;
                nYRotateCnter = m_nYRotateCenter0 + dY / 2;
            }
            else
            {
                nXRotateCnter = nXCen;
                nYRotateCnter = nYCen;
            }

            m_nXCenter = nXCen;
            m_nYCenter = nYCen;

            m_nXRotateCenter = nXRotateCnter;
            m_nYRotateCenter = nYRotateCnter;


            nWidth = nwidth;
            nHeight = nheight;

            float xRef = (float)nWidth / nWidth0;
            float yRef = (float)nHeight / nHeight0;

            float x = 0;
            float y = 0;
            for (int i = 0; i < pointArray.Length; i++)
            {
                x = (float)(xRef * pointArray0[i].X);
                y = (float)(yRef * pointArray0[i].Y);

                pointArray[i] = new PointF(x, y);
            }

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            // mid-top
            float centerX = -m_nRotateCircleRadius;
            float centerY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // right-bottom
            centerX = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            centerY = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // link
            centerX = -nWidth / 2;
            centerY = nHeight / 2;
            m_rectLink = new RectangleF(centerX, centerY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

        /// <summary>
        /// Scales the baseline by the given factors without moving the center. Results over 4000 in
        /// either dimension return false with nothing changed. nWidth and nHeight are then raised
        /// to at least 2 plus the stroke width, while the points are scaled by the raw factors, so
        /// the bounding rectangle can be larger than the points.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            if ((nWidth0 * dXref) > 4000 || (nHeight0 * dYref) > 4000)
            {
                return false;
            }

            nWidth = (float)(nWidth0 * dXref);
            nHeight = (float)(nHeight0 * dYref);

            if (nWidth < 2 + nStrokeWidth)
            {
                nWidth = 2 + nStrokeWidth;
            }
            if (nHeight < 2 + nStrokeWidth)
            {
                nHeight = 2 + nStrokeWidth;
            }

            float x = 0;
            float y = 0;
            for (int i = 0; i < pointArray.Length; i++)
            {
                x = (float)(dXref * pointArray0[i].X);
                y = (float)(dYref * pointArray0[i].Y);

                pointArray[i] = new PointF(x, y);
            }


            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            // mid-top
            float centerX = -m_nRotateCircleRadius;
            float centerY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // right-bottom
            centerX = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            centerY = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // link
            centerX = -nWidth / 2;
            centerY = nHeight / 2;
            m_rectLink = new RectangleF(centerX, centerY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>
        /// Splits on spaces, commas, tabs and line breaks and pairs tokens in order. Example:
        /// "10,20 30 40 5" gives (10,20) and (30,40); an unpaired last token is dropped. An empty
        /// string gives zero-length arrays. A token that is not a number is passed to
        /// SvgDoc.ParseFloat as is.
        /// </summary>
        public void ParsePointsData(string sPoints)
        {
            string sData = sPoints;
            sData = sData.Trim();

            string[] arr = sData.Split(new char[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            ArrayList arrayList = new ArrayList();

            for (int i = 0; i + 1 < arr.Length; i += 2)
            {
                string s = arr[i].Trim();
                if (s != "")
                {
                    string sx = s;
                    string sy = arr[i + 1].Trim();

                    float nx = SvgDoc.ParseFloat(sx, SvgElement.localFormatProvider);
                    float ny = SvgDoc.ParseFloat(sy, SvgElement.localFormatProvider);

                    PointF point = new PointF(nx, ny);
                    arrayList.Add(point);
                }
            }


            int nSize = arrayList.Count;

            // All three arrays are replaced with the same length. PointF is a struct, so
            // pointArray0 holds separate copies. The points are still absolute until
            // GetBoundingRect recenters them.
            pointArray = new PointF[nSize];
            pointArray0 = new PointF[nSize];
            pointFillArray = new PointF[nSize];
            {
                for (int i = 0; i < nSize; i++)
                {
                    pointArray[i] = (PointF)arrayList[i];
                    pointArray0[i] = pointArray[i];
                }
            }
        }

        /// <summary>
        /// Expects absolute points straight from ParsePointsData. With no points it returns at
        /// once, leaving sizes and centers as they were. Example: points (0,0), (40,0), (20,30)
        /// give a 40×30 box, center (20,15), and local points (-20,-15), (20,-15), (0,15).
        /// </summary>
        public void GetBoundingRect()
        {
            if (pointArray.Length <= 0)
            {
                return;
            }

            PointF point = pointArray[0];
            m_rectBounding = new RectangleF(point.X, point.Y, 0, 0);

            for (int i = 1; i < pointArray.Length; i++)
            {
                point = (PointF)pointArray[i];
                m_rectBounding = RectangleF.FromLTRB(Math.Min(m_rectBounding.Left, point.X),
                                 Math.Min(m_rectBounding.Top, point.Y),
                                 Math.Max(m_rectBounding.Right, point.X),
                                 Math.Max(m_rectBounding.Bottom, point.Y));
            }
            // Current and baseline sizes start equal, so the stretch ratios begin at 1.
            nWidth = m_rectBounding.Width;
            nHeight = m_rectBounding.Height;

            nWidth0 = nWidth;
            nHeight0 = nHeight;

            m_nXCenter = m_rectBounding.Left + m_rectBounding.Width / 2;
            m_nYCenter = m_rectBounding.Top + m_rectBounding.Height / 2;

            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;

            for (int i = 0; i < pointArray.Length; i++)
            {
                // Both arrays are shifted by the same center, keeping baseline and current points
                // identical after loading.
                pointArray0[i].X -= m_nXCenter0;
                pointArray0[i].Y -= m_nYCenter0;

                pointArray[i].X -= m_nXCenter;
                pointArray[i].Y -= m_nYCenter;
            }

            // The rotation center defaults to the shape center only when both coordinates are
            // zero, so one already set from RX/RY or the transform is kept.
            if (m_nXRotateCenter == 0 && m_nYRotateCenter == 0)
            {
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;

                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
            }

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            // mid-top
            float centerX = -m_nRotateCircleRadius;
            float centerY = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // right-bottom
            centerX = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            centerY = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(centerX, centerY, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // link
            centerX = nWidth / 2;
            centerY = nHeight / 2;
            m_rectLink = new RectangleF(-centerX, centerY - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

        }


        /// <summary>
        /// Scales about the screen origin: centers, size and local points are multiplied, then
        /// SvgEnd commits the result as the new baseline. Example: scaleX 2 moves a center at x 100
        /// to 200 and a local point at -20 to -40.
        /// </summary>
        public override bool SvgScale(float scaleX, float scaleY)
        {
            m_nXCenter *= scaleX;
            m_nYCenter *= scaleY;
            m_nXRotateCenter *= scaleX;
            m_nYRotateCenter *= scaleY;
            nWidth *= scaleX;
            nHeight *= scaleY;

            for (int i = 0; i < pointArray.Length; i++)
            {
                pointArray[i].X *= scaleX;
                pointArray[i].Y *= scaleY;
            }

            SvgEnd();
            return true;
        }

        /// <summary>
        /// Commits the current state as the baseline for the next drag and writes it back to the
        /// attributes. Points are written as absolute "x,y" pairs with two decimals, separated by
        /// spaces, by adding the center to each local point. Example: local (-20,-15) with center
        /// (120,65) becomes "100.00,50.00". The point text is unrotated; SetTransformData runs
        /// afterward, and base.SvgEnd runs last.
        /// </summary>
        public override bool SvgEnd()
        {
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;

            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;

            nWidth0 = nWidth;
            nHeight0 = nHeight;

            RX = (m_nXRotateCenter).ToString("f2", SvgElement.localFormatProvider);
            RY = (m_nYRotateCenter).ToString("f2", SvgElement.localFormatProvider);

            for (int i = 0; i < pointArray.Length; i++)
            {
                // Struct copies, so later edits to pointArray leave the baseline unchanged.
                pointArray0[i] = pointArray[i];
            }

            float x = 0;
            float y = 0;
            string strD = "";
            for (int i = 0; i < pointArray.Length; i++)
            {
                x = pointArray[i].X + m_nXCenter;
                y = pointArray[i].Y + m_nYCenter;
                strD = strD + x.ToString("f2", SvgElement.localFormatProvider) + "," +
                    y.ToString("f2", SvgElement.localFormatProvider) + " ";
            }
            strD = strD.Trim();

            Points = strD;
            SetTransformData();
            base.SvgEnd();
            return true;
        }
		/// <summary>
		/// Rebuilds the geometry from attributes after they are loaded or replaced. Saved RX/RY
		/// override the rotation center. In conversion mode, x values are scaled by xRatio about x
		/// = -m_nXDiff and y values by yRatio about 0. Example: ratio 2, m_nXDiff 10, x 5 gives 5·2
		/// + 10·2 - 10 = 20.
		/// </summary>
		public override void FinishEleAttr()
		{
			base.FinishEleAttr();
            ParsePointsData(Points);
            ParseTransformData(Transform);

            if (RX.Length > 0)
            {
                float nx = SvgDoc.ParseFloat(RX, SvgElement.localFormatProvider);
                m_nXRotateCenter = nx;
            }
            if (RY.Length > 0)
            {
                float ny = SvgDoc.ParseFloat(RY, SvgElement.localFormatProvider);
                m_nYRotateCenter = ny;
            }

            if (m_doc.GetSvgRoot().m_bConvert)
            {
                float xRatio = m_doc.GetSvgRoot().m_nXRatio;
                float yRatio = m_doc.GetSvgRoot().m_nYRatio;

                m_nXRotateCenter = m_nXRotateCenter * xRatio + (SvgElement.m_nXDiff * xRatio - SvgElement.m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * yRatio;

                // Points are still absolute here because GetBoundingRect has not run yet, so the
                // rewritten Points text needs no center added.
                for (int i = 0; i < pointArray.Length; i++)
                {
                    pointArray[i].X = pointArray[i].X * xRatio + (SvgElement.m_nXDiff * xRatio - SvgElement.m_nXDiff);
                    pointArray[i].Y = pointArray[i].Y * yRatio;

                    pointArray0[i].X = pointArray0[i].X * xRatio + (SvgElement.m_nXDiff * xRatio - SvgElement.m_nXDiff);
                    pointArray0[i].Y = pointArray0[i].Y * yRatio;
                }


                RX = (m_nXRotateCenter).ToString("f2", SvgElement.localFormatProvider);
                RY = (m_nYRotateCenter).ToString("f2", SvgElement.localFormatProvider);

                for (int i = 0; i < pointArray.Length; i++)
                {
                    pointArray0[i] = pointArray[i];
                }

                float x = 0;
                float y = 0;
                string strD = "";
                for (int i = 0; i < pointArray.Length; i++)
                {
                    x = pointArray[i].X;
                    y = pointArray[i].Y;
                    strD = strD + x.ToString("f2", SvgElement.localFormatProvider) + "," +
                        y.ToString("f2", SvgElement.localFormatProvider) + " ";
                }
                strD = strD.Trim();

                Points = strD;

                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                m_nRotateAngle0 = m_nRotateAngle;
                SetTransformData();
            }
            // Recenters the points, possibly converted, and recomputes sizes, centers and handles.
            GetBoundingRect();

            // Reached only without conversion and with neither attribute saved. In that case the
            // rotation center becomes the shape center and is persisted.
            if (RX.Length == 0 && RY.Length == 0)
            {
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
                RX = (m_nXRotateCenter).ToString("f2", SvgElement.localFormatProvider);
                RY = (m_nYRotateCenter).ToString("f2", SvgElement.localFormatProvider);
            }

		}

        /// <summary>
        /// A selected polygon uses the base hit test only. An unselected one keeps any base result,
        /// and a filled one relies on it entirely. An unfilled one is also hit when the cursor is
        /// within 4 units of the line through two adjacent vertices. Example: edge (0,0)-(10,0),
        /// cursor (5,3): |0·5 - 10·3 + 0| / 10 = 3 &lt; 4, so it selects. The distance is to the
        /// whole line through the two vertices, not clipped to the edge.
        /// </summary>
        public override SvgElement.PointPosition SearchPoint(PointF point)
        {
            if (m_bSelected)
            {
                return base.SearchPoint(point);
            }

            PointPosition pointPos = base.SearchPoint(point);

            if (pointPos != PointPosition.ppUndefined || Fill != Color.Transparent)
                return pointPos;

            PointF curPoint = TranslatePointToCenter(point);

            for (int i = 0; i < pointArray.Length - 1; i++)
            {
                float dx = pointArray[i + 1].X - pointArray[i].X;
                float dy = pointArray[i + 1].Y - pointArray[i].Y;
                // Zero-length edges are skipped because their length is the divisor.
                if (dx != 0 || dy != 0)
                {
                    float d = Math.Abs(dy * curPoint.X - dx * curPoint.Y + pointArray[i].Y * pointArray[i + 1].X - pointArray[i].X * pointArray[i + 1].Y) / (float)Math.Sqrt((double)(dx * dx + dy * dy));
                    if (Math.Abs(d) < 4)
                    {
                        return PointPosition.ppSelect;
                    }
                }
            }

            //首尾点连线处理
            int pointsIndex = pointArray.Length;
            float dxLast = pointArray[0].X - pointArray[pointsIndex - 1].X;
            float dyLast = pointArray[0].Y - pointArray[pointsIndex - 1].Y;
            float dLast = Math.Abs(dyLast * curPoint.X - dxLast * curPoint.Y + pointArray[pointsIndex - 1].Y * pointArray[0].X - pointArray[pointsIndex - 1].X * pointArray[0].Y) / (float)Math.Sqrt((double)(dxLast * dxLast + dyLast * dyLast));
            if (Math.Abs(dLast) < 4)
            {
                return PointPosition.ppSelect;
            }

            return PointPosition.ppUndefined;
        }

        /// <summary>
        /// Packs the editable state as "Transform:Points:RX RY fill stroke strokeWidth". Fill is
        /// the transparent color's name or its ARGB integer, and stroke is always an ARGB integer;
        /// SetMayModifyAttribute parses this same layout.
        /// </summary>
        public override string GetMayModifyAttribute()
        {
            string attr = Transform;
            attr += ":";
            attr += Points;
            attr += ":";
            attr += RX + " ";
            attr += RY + " ";
            if (Fill == Color.Transparent)
            {
                attr += Color.Transparent.Name + " ";
            }
            else
            {
                attr += Fill.ToArgb().ToString() + " ";
            }
            attr += Stroke.ToArgb().ToString() + " ";
            attr += StrokeWidth;
            return attr;
        }
        public override void SetMayModifyAttribute(string attr)
        {
            string s = attr;
            string[] arr;
            // Any string that does not split into exactly three colon-separated parts is ignored.
            arr = s.Split(':');
            if (arr.Length != 3)
            {
                return;
            }
            ParseTransformData(arr[0]);
            Transform = arr[0];
            Points = arr[1];
            string imgInfo = arr[2];
            string[] sArr = imgInfo.Split(' ');
            // The last part needs at least five space-separated fields; with fewer, Transform and
            // Points have already been replaced but the rest is left unchanged.
            if (sArr.Length < 5)
            {
                return;
            }
            RX = sArr[0];
            RY = sArr[1];
            // Matches the transparent color's name as written by GetMayModifyAttribute; anything
            // else must parse as an ARGB integer.
            if (sArr[2].StartsWith(Color.Transparent.Name))
                Fill = Color.Transparent;
            else
            {
                Fill = Color.FromArgb(int.Parse(sArr[2]));
            }
            Stroke = Color.FromArgb(int.Parse(sArr[3]));

            StrokeWidth = sArr[4];
            // RX and RY are assigned before this call, so FinishEleAttr restores the rotation
            // center from them while reparsing points and transform.
            FinishEleAttr();
        }

        public override PathInfo GetPathInfo()
        {
            PathInfoPolygon info = new PathInfoPolygon(this);
            return info;
        }

	}

    /// <summary>
    /// Copies of a polygon's sizes and point arrays, taken from an SvgPolygon and written back to
    /// one; both members cast their argument to SvgPolygon, which throws for any other element
    /// type.
    /// </summary>
    public class PathInfoPolygon : PathInfo
    {


        public float nWidth;
        public float nHeight;

        public float nWidth0;
        public float nHeight0;

        public PointF[] pointArray;

        public PointF[] pointArray0;

        public PathInfoPolygon(SvgElement s)
            : base(s)
        {
            // The arrays are cloned; PointF is a struct, so the copies do not share points with
            // the element.
            SvgPolygon obj = (SvgPolygon)s;

            nWidth = obj.nWidth;
            nHeight = obj.nHeight;
            pointArray = obj.pointArray == null ? null : (PointF[])obj.pointArray.Clone();

            nWidth0 = obj.nWidth0;
            nHeight0 = obj.nHeight0;
            pointArray0 = obj.pointArray0 == null ? null : (PointF[])obj.pointArray0.Clone();
        }

        /// <summary>
        /// Hands these same array instances to the element rather than copies, then lets the base
        /// class restore the shared element state.
        /// </summary>
        public override SvgElement SetData(SvgElement s)
        {
            SvgPolygon obj = (SvgPolygon)s;

            obj.nWidth = nWidth;
            obj.nHeight = nHeight;
            obj.pointArray = pointArray;

            obj.nWidth0 = nWidth0;
            obj.nHeight0 = nHeight0;
            obj.pointArray0 = pointArray0;
            return base.SetData(s);
        }

    }

}
