/*
 * Provides an editable drawing element that draws a four-corner outline inside a width-by-height
 * box centred on m_nXCenter/m_nYCenter. Depending on Type, the outline is a right-angled trapezoid
 * facing right or left, an isosceles trapezoid, a parallelogram, or a right triangle. The geometry
 * lives twice: as floats used for drawing and hit-testing, and as the string attributes X, Y,
 * Width, Height, RX and RY that are saved. FinishEleAttr and SetMayModifyAttribute load strings
 * into floats. The stretch methods change the floats relative to the *0 snapshot fields, and
 * SvgEnd commits them back into the snapshots and the strings, so a drag must be closed by SvgEnd
 * before the next one starts.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace SVGLib
{
    /// <summary>
    /// 梯形
    /// </summary>
    public class SvgTrapezia:SvgBasicShape
    {
        /// <summary>
        /// 左上点的坐标及大小
        /// </summary>
        public float xPos;		// Value of TRX, Asset: x
        public float yPos;		// Value of TRX, Asset: y
        public float nWidth;	// Value of TRX, Asset: width
        public float nHeight;	// Value of TRX, Asset: height
        /// <summary>
        /// Width and height as of the last commit; every stretch computes the new size from these
        /// rather than from nWidth/nHeight, so repeated mouse moves during one drag do not
        /// accumulate.
        /// </summary>
        public float nWidth0;   // 初始状态宽度
        public float nHeight0;  // 初始状态高度

        /// <summary>
        /// Browsable(false) hides the raw attribute strings from a PropertyGrid; each accessor
        /// reads or writes the element's attribute table, not the float fields, which are
        /// synchronised only by FinishEleAttr and SvgEnd.
        /// </summary>
        [Browsable(false)]
        public string X
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_X); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_X, value); }
        }
        [Browsable(false)]
        public string Y
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Y); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Y, value); }
        }
        [Browsable(false)]
        public string Width
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Width); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Width, value); }
        }
        [Browsable(false)]
        public string Height
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Height); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Height, value); }
        }
        /// <summary>
        /// 绕哪个点旋转： 属性名直接定义为rx和ry，便于保存、读取
        /// </summary>
        [Browsable(false)]
        public string RX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }
        [Browsable(false)]
        public string RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }

        /// <summary>
        /// Selects which outline DrawShape builds and which edges SearchPoint tests; SvgStretchInit
        /// flips it between mirror-image variants depending on drag direction.
        /// </summary>
        [Browsable(false)]
        public SvgAttribute.SvgTrapeziaType Type
        {
            get { return (SvgAttribute.SvgTrapeziaType)GetAttributeValue(SvgAttribute.SvgAttributeType.attrTrapeziaType); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrTrapeziaType, value); }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="doc"></param>
        public SvgTrapezia(SvgDoc doc) :base(doc)
        {
            // Init must run first so that the attributes and element type exist before anything
            // reads StrokeWidth or Transform.
            Init();
            // The drag start point begins at the origin; SvgStretchInit measures the first width
            // and height from it.
            m_nInitXPos = 0;
            m_nInitYPos = 0;
            // Stroke width and transform are parsed only if their attribute strings are non-empty
            // at construction; otherwise nStrokeWidth and the rotation fields keep their
            // base-class values.
            if (StrokeWidth.Length > 0)
            {
                nStrokeWidth = SvgDoc.ParseFloat(StrokeWidth, localFormatProvider);
            }
            if (Transform.Length > 0)
            {
                ParseTransformData(Transform);
            }
        }
        /// <summary>初始化基本特征
        ///			
        /// </summary>
        private void Init()
        {
            // The element name is the XML tag this shape reads from and writes to, so changing it
            // changes the saved format.
            m_strElementName = "trapezia";				// 在XML文档中的元素名称
            m_strElementFriendName = "trapezia";		// 在返回用户界面中反馈的名称
            m_ElementType = SvgElementType.typeTrapezia;	// SVG图元类型

            initLink();

            // X, Y, Width and Height start as null while RX and RY start as empty strings;
            // FinishEleAttr treats an empty RX and RY as "rotate about the centre".
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_X, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Y, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Width, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Height, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, "");
            // A new shape starts as attribute_not_set, which DrawShape renders as the right-facing
            // right-angled trapezoid.
            AddAttr(SvgAttribute.SvgAttributeType.attrTrapeziaType, SvgAttribute.SvgTrapeziaType.attribute_not_set);
        }

        /// <summary>
        /// 绘制图形，为了旋转rotate绘制，先变换坐标，再根据XYWH绘制
        /// </summary>
        /// <param name="g"></param>
        public override void DrawShape(Graphics g)
        {
            // The three steps compose as p → R(p + centre − rotateCentre) + rotateCentre, so the
            // shape rotates about the rotation centre rather than its own centre; with
            // MatrixOrder.Append each step applies after the previous one, and reordering them
            // would move the shape.
            if (m_bRotated)
            {
                // 注意这种变换时有顺序的
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter);
                g.RotateTransform((float)m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                // Unrotated, the local origin is simply moved to the shape centre, so all outline
                // points below are centre-relative.
                g.TranslateTransform(m_nXCenter, m_nYCenter);
            }

            // Only points[0] matters here: the local origin (0,0) is pushed through the current
            // transform to obtain the on-screen centre, then the same array is reused for the
            // outline.
            PointF[] points=new PointF[4];
            points[0].X = points[0].Y = 0;
            // Graphics.Transform returns a new Matrix, which the using block disposes after the
            // point is mapped.
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(points);
            }
            m_nXRealCenter = points[0].X;
            m_nYRealCenter = points[0].Y;

            // Right-facing right-angled trapezoid: left edge vertical, bottom full width, and the
            // top edge shortened by nHeight so that the right side slopes at 45 degrees. Example
            // w=100, h=40 gives top corners at (-50,-20) and (10,-20).
            if (Type == SvgAttribute.SvgTrapeziaType.attribute_not_set)
            {
                points[0].X = -nWidth / 2;
                points[0].Y = -nHeight / 2;

                points[1].X = -nWidth / 2;
                points[1].Y = nHeight / 2;

                points[2].X = nWidth / 2;
                points[2].Y = nHeight / 2;

                // When the box is not wider than it is tall a 45-degree slope would not fit, so
                // the fourth point repeats the first and the outline becomes a triangle with the
                // right angle at bottom-left.
                if (nWidth > nHeight)
                {
                    points[3].X = nWidth/2-nHeight;
                    points[3].Y = -nHeight/2;
                }
                else
                {
                    points[3] = points[0];
                }
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.left)
            {
                points[0].X = nWidth / 2;
                points[0].Y = -nHeight / 2;

                points[1].X = nWidth / 2;
                points[1].Y = nHeight / 2;

                points[2].X = -nWidth / 2;
                points[2].Y = nHeight / 2;

                if (nWidth > nHeight)
                {
                    points[3].X = -nWidth/2 + nHeight;
                    points[3].Y = -nHeight/2;
                }
                else
                {
                    points[3] = points[0];
                }
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.equilateral)
            {
                points[0].X = -nWidth / 2;
                points[0].Y = nHeight / 2;

                points[1].X = nWidth / 2;
                points[1].Y = nHeight / 2;
                if (nWidth > nHeight * 2)
                {
                    points[2].X = nWidth / 2 - nHeight;
                    points[2].Y = -nHeight / 2;

                    points[3].X = -nWidth / 2 + nHeight;
                    points[3].Y = -nHeight / 2;
                }
                else
                {
                    points[2].X = 0;
                    points[2].Y = -nHeight / 2;

                    points[3] = points[2];
                }
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.parallelogram)
            {
                points[0].X = -nWidth / 2;
                points[0].Y = nHeight / 2;

                points[1].X = nWidth / 2 - nWidth / 8;
                points[1].Y = nHeight / 2;

                points[2].X = nWidth / 2;
                points[2].Y = -nHeight / 2;

                points[3].X = -nWidth / 2 + nWidth/8;
                points[3].Y = -nHeight / 2;
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.right_angled_triangle_left)
            {
                points[0].X = nWidth / 2;
                points[0].Y = -nHeight / 2;

                points[1].X = nWidth / 2;
                points[1].Y = nHeight / 2;

                points[2].X = -nWidth/2;
                points[2].Y = nHeight / 2;

                points[3] = points[0];
            }
            else
            {
                points[0].X = -nWidth / 2;
                points[0].Y = -nHeight / 2;

                points[1].X = -nWidth / 2;
                points[1].Y = nHeight / 2;

                points[2].X = nWidth / 2;
                points[2].Y = nHeight / 2;

                points[3] = points[0];
            }                

            // A transparent fill means outline only. Otherwise the polygon is filled first and
            // stroked second so that the stroke stays on top of the fill.
            if (Fill == Color.Transparent)
            {
                // The opacity is folded into the colour's alpha, and the result is assigned back
                // to the Stroke (and below, Fill) property, not to a local variable.
                Stroke = Color.FromArgb(m_nStrokeOpacity,Stroke);

                Pen p = new Pen(Stroke, nStrokeWidth);
                g.DrawPolygon(p, points);
                p.Dispose();
            }
            else
            {
                Fill = Color.FromArgb(m_nFillOpacity,Fill);
                Brush hbr = new SolidBrush(Fill);
                g.FillPolygon(hbr, points);
                hbr.Dispose();

                Stroke = Color.FromArgb(m_nStrokeOpacity,Stroke);

                Pen p = new Pen(Stroke, nStrokeWidth);
                g.DrawPolygon(p, points);
                p.Dispose();
            }

            // 绘制选中时的8个小控制方块标记
            if (m_bSelected)
            {
                DrawSelectedMark(g,false);
            }
            else
            {
                g.ResetTransform();
            }
        }

        #region 实现draw结构中的其他方法
        /// <summary>记录拉升的两个起始点，便于stretch计算
        ///			
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool SvgStretchInit(PointF point)
        {
            // m_nInitXPos/m_nInitYPos hold the drag's starting point; the box spans from it to the
            // current point in either direction.
            PointF tmpPos = point;
            float xDistant = Math.Abs(tmpPos.X - m_nInitXPos);
            float yDistant = Math.Abs(tmpPos.Y - m_nInitYPos);

            // A drag smaller than 1 unit on either axis is refused, which keeps width and height
            // at least 1. Example: start (10,20) to (50,80) gives centre (30,50), w=40, h=60.
            if (Math.Abs(xDistant) < 1 || Math.Abs(yDistant) < 1)
                return false;

            m_nXCenter = (tmpPos.X + m_nInitXPos) / 2;
            m_nYCenter = (tmpPos.Y + m_nInitYPos) / 2;

            // A freshly drawn shape rotates about its own centre.
            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;

            nWidth = xDistant;
            nHeight = yDistant;

            // 边界矩形
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            // 中上旋转点，在点m_nRotateCircleOffset*m_nScale处，半径m_nRotateCircleRadius*m_nScale的圆
            // 虽然中心不是正中，但圆形提示范围仍超过总图，便于擦除轨迹
            float xpos = -m_nRotateCircleRadius;
            // The rotate-handle circle sits above the top edge by m_nRotateCircleHeight plus its
            // own diameter, also clearing half the stroke and selection-pen width.
            float ypos = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 右下转换点
            xpos = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            ypos = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 若以左上为RX，RY，则这里为右上角，便于批量添加链接操作
            // 左下角
            xpos = -nWidth / 2;
            ypos = nHeight / 2;
            // The link square occupies the inside of the bottom-left corner, with its bottom edge
            // on the box's bottom edge.
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            // 更改图形的方向
            if (point.X < m_nInitXPos)
            {
                if (Type == SvgAttribute.SvgTrapeziaType.attribute_not_set)
                {
                    Type = SvgAttribute.SvgTrapeziaType.left;
                }
                else if (Type == SvgAttribute.SvgTrapeziaType.right_angled_triangle_right)
                {
                    Type = SvgAttribute.SvgTrapeziaType.right_angled_triangle_left;
                }
            }
            else
            {
                if (Type == SvgAttribute.SvgTrapeziaType.left && point.X>m_nInitXPos)
                {
                    Type = SvgAttribute.SvgTrapeziaType.attribute_not_set;
                }
                else if (Type == SvgAttribute.SvgTrapeziaType.right_angled_triangle_left)
                {
                    Type = SvgAttribute.SvgTrapeziaType.right_angled_triangle_right;
                }
            }

            return true;
        }
        /// <summary>上下拉伸
        ///			
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool SvgNSStretch(PointF point)
        {
            // 旋转了本图元，无法确认旋转中心是否被修改，特做此判断。
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }
            // tPoint is the mouse position as TranslatePointToCenter maps it, compared against the
            // committed half-height; temp is how far it lies beyond the bottom edge, and the new
            // height is nHeight0 + temp.
            PointF tPoint = TranslatePointToCenter(point);
            float temp = tPoint.Y - nHeight0 / 2;
            float temph = nHeight0 + temp;

            // 拉伸过度：太矮了
            if (tPoint.Y < -nHeight0 / 2)
            {
                return false;
            }

            float tX = 0;
            float tY = 0;
            // The growth is applied along the shape's own vertical axis, which on screen is (-sin
            // a, cos a) for rotation angle a, so a rotated shape stretches along its tilted side.
            if (m_bRotated == true)
            {
                double tX1 = -temp * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double tY1 = temp * Math.Cos(m_nRotateAngle0 * Math.PI / 180);
                tX = (float)tX1;
                tY = (float)tY1;
            }
            else
            {
                tY = temp;
            }
            // The centre moves half the growth, which keeps the top edge fixed. Example unrotated:
            // h0=40, tPoint.Y=30 gives temp=10, h=50, and the centre moves down by 5.
            m_nXCenter = m_nXCenter0 + tX / 2;
            m_nYCenter = m_nYCenter0 + tY / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + tX / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + tY / 2;
            nHeight = temph;

            // 边界矩形
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            // 中上旋转点，在点ROTSHIFT*scale处，半径ROTSIZE*scale的圆
            // 虽然中心不是正中，但圆形提示范围仍超过总图，便于擦除轨迹
            float xpos = -m_nRotateCircleRadius;
            float ypos = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 右下角转换点，便于批量旋转操作
            xpos = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            ypos = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 若以左上为RX，RY，则这里为右上角，便于批量添加链接操作
            // 左下角
            xpos = -nWidth / 2;
            ypos = nHeight / 2;
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }


        /// <summary>左右拉伸
        /// 和SVGStretchNS类似，只不过横向
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool SvgWEStretch(PointF point)
        {
            // Same flow as SvgNSStretch, but on the horizontal axis: the right edge follows the
            // mouse and the left edge stays fixed.
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }
            PointF tPoint = TranslatePointToCenter(point);
            float temp = tPoint.X - nWidth0 / 2;
            float tempw = nWidth0 + temp;

            // Rejects a point left of the left edge, where the width would become negative.
            if (tPoint.X < -nWidth0 / 2)
            {
                return false;
            }

            float tX = 0;
            float tY = 0;
            // The shape's horizontal axis on screen is (cos a, sin a), so the growth is rotated
            // onto it before moving the centres.
            if (m_bRotated == true)
            {
                double tX1 = temp * Math.Cos(m_nRotateAngle0 * Math.PI / 180);
                double tY1 = temp * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                tX = (float)tX1;
                tY = (float)tY1;
            }
            else
            {
                tX = temp;
            }
            // Half the growth moves the centre. Example: w0=100, tPoint.X=60 gives temp=10, w=110,
            // and the centre shifts 5 along the shape's x axis.
            m_nXCenter = m_nXCenter0 + tX / 2;
            m_nYCenter = m_nYCenter0 + tY / 2;
            m_nXRotateCenter = m_nXRotateCenter0 + tX / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + tY / 2;
            nWidth = tempw;

            // 边界矩形
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            // 中上旋转点
            // 虽然中心不是正中，但圆形提示范围仍超过总图，便于擦除轨迹
            float xpos = -m_nRotateCircleRadius;
            float ypos = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 右下角转换点，便于批量旋转操作
            xpos = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            ypos = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 若以左上为RX，RY，则这里为右上角，便于批量添加链接操作
            // 左下角
            xpos = -nWidth / 2;
            ypos = nHeight / 2;
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>边界拉伸
        ///			
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override bool SvgStretch(PointF point)
        {
            // The current point is stored before anything else because GetOperation records it for
            // a Stretch undo step, even if the stretch below is rejected.
            m_ptStretchCurrent = point;
            // The base class may veto the stretch first; only if it accepts is the size changed
            // here.
            if (!base.SvgStretch(point))
                return false;
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
            {
                ResetRotateCenter();
            }

            PointF tPoint = TranslatePointToCenter(point);
            float tempx = tPoint.X - nWidth0 / 2;
            float tempy = tPoint.Y - nHeight0 / 2;
            float tempw = nWidth0 + tempx;
            float temph = nHeight0 + tempy;
            // Both axes are stretched from the bottom-right corner. The +1 margin refuses any
            // point that would make either the width or the height less than 1.
            if (tPoint.X < -nWidth0 / 2 + 1 || tPoint.Y < -nHeight0 / 2 + 1)
            {
                return false;
            }

            float tX = 0;
            float tY = 0;
            // The growth vector (tempx, tempy) is rotated by the committed angle, so the opposite
            // corner stays fixed on screen. Example unrotated: w0=100, h0=50, tPoint=(70,35) gives
            // tempx=20, tempy=10, a 120×60 box, and a centre shift of (10,5).
            if (m_bRotated == true)
            {
                double tX1 = tempx * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - tempy * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double tY1 = tempy * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + tempx * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                tX = (float)tX1;
                tY = (float)tY1;
            }
            else
            {
                tX = tempx;
                tY = tempy;
            }

            float xcneterpar = m_nXCenter0 + tX / 2;
            float ycenterpar = m_nYCenter0 + tY / 2;
            float rxcenterpar = 0;
            float rycenterpar = 0;
            // A rotated shape keeps its own rotation centre, shifted by the same half-growth. An
            // unrotated shape has its rotation centre pinned to the new centre.
            if (m_bRotated == true)
            {
                rxcenterpar = m_nXRotateCenter0 + tX / 2;
                rycenterpar = m_nYRotateCenter0 + tY / 2;
            }
            else
            {
                rxcenterpar = xcneterpar;
                rycenterpar = ycenterpar;
            }


            m_nXCenter = xcneterpar;
            m_nYCenter = ycenterpar;
            m_nXRotateCenter = rxcenterpar;
            m_nYRotateCenter = rycenterpar;
            nWidth = tempw;
            nHeight = temph;

            // 边界矩形
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            // 中上旋转点
            // 虽然中心不是正中，但圆形提示范围仍超过总图，便于擦除轨迹
            float xpos = -m_nRotateCircleRadius;
            float ypos = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 右下角转换点，便于批量旋转操作
            xpos = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            ypos = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 若以左上为RX，RY，则这里为右上角，便于批量添加链接操作
            // 左下角
            xpos = -nWidth / 2;
            ypos = nHeight / 2;
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>仿微软设计：缩放操作具备相对性和累加性
        /// ppSelect表示拖拉多个元素
        /// ppLeftTop表示拖拉单个元素的对角
        /// svgStretchCurrentScaleX表示当前图元预览缩放比例，保持preview版本
        /// </summary>
        /// <param name="dXref"></param>
        /// <param name="dYref"></param>
        /// <returns></returns>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            // Sets the size as a ratio of the committed size, so successive calls within one drag
            // use ratios against the same base rather than compounding. Example: nWidth0=80,
            // dXref=1.5 gives 120. The centre is not moved here.
            nWidth = (float)(nWidth0 * dXref);	// X缩放后的宽度
            nHeight = (float)(nHeight0 * dYref);	// Y缩放后的高度

            // 边界矩形
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            // 中上旋转点
            float xpos = -m_nRotateCircleRadius;
            float ypos = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 右下角转换点，便于批量旋转操作
            xpos = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            ypos = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 若以左上为RX，RY，则这里为右上角，便于批量添加链接操作
            // 左下角
            xpos = -nWidth / 2;
            ypos = nHeight / 2;
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }
        /// <summary>实现画布的放大/缩小功能
        ///			
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        /// <returns></returns>
        public override bool SvgScale(float scaleX, float scaleY)
        {
            // Zooming multiplies positions and sizes by the same factors. Example: scale 2 turns
            // centre (30,50) and width 40 into (60,100) and 80.
            m_nXCenter = m_nXCenter * scaleX;
            m_nYCenter = m_nYCenter * scaleY;
            m_nXRotateCenter = m_nXRotateCenter * scaleX;
            m_nYRotateCenter = m_nYRotateCenter * scaleY;

            nWidth = nWidth * scaleX;
            nHeight = nHeight * scaleY;

            // SvgEnd is called right away, so a zoom is committed immediately rather than
            // previewed.
            SvgEnd();	// 完成stretch等变换之后，需要用此函数调整边界矩形等标记区域

            return true;
        }
        /// <summary>
        /// stretch等操作之后，执行此函数，复位以前几个user state
        /// </summary>
        /// <returns></returns>
        public override bool SvgEnd()
        {
            // Makes the current state the new baseline for the next stretch, including the
            // rotation angle that the stretch methods read through m_nRotateAngle0.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;
            nWidth0 = nWidth;
            nHeight0 = nHeight;

            // 设置各元素值
            xPos = m_nXCenter - nWidth / 2;
            yPos = m_nYCenter - nHeight / 2;
            // Values are written with two decimals through localFormatProvider, so a round trip
            // through FinishEleAttr can lose precision beyond 0.01.
            X = xPos.ToString("f2", localFormatProvider);
            Y = yPos.ToString("f2", localFormatProvider);
            Width = nWidth.ToString("f2", localFormatProvider);
            Height = nHeight.ToString("f2", localFormatProvider);
            RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", localFormatProvider);

            // 计算变换数据，并设置，目前只计算旋转数据
            SetTransformData();

            base.SvgEnd();

            return true;
        }

        #endregion

        #region Get并Set属性并关联元素值

        /// <summary>
        /// 首次创建图形，完成各属性分析读入
        /// </summary>
        public override void FinishEleAttr()
        {
            // The base class is processed first, and the transform is parsed before the geometry
            // so that the rotation fields are set before centres are derived.
            base.FinishEleAttr();

            ParseTransformData(Transform);

            // Each attribute is parsed only when its string is non-empty; an empty value leaves
            // the float field as it was.
            if (X.Length > 0)
            {
                xPos = SvgDoc.ParseFloat(X, localFormatProvider);
            }
            if (Y.Length > 0)
            {
                yPos = SvgDoc.ParseFloat(Y, localFormatProvider);
            }
            if (Width.Length > 0)
            {
                nWidth = SvgDoc.ParseFloat(Width, localFormatProvider);
            }
            if (Height.Length > 0)
            {
                nHeight = SvgDoc.ParseFloat(Height, localFormatProvider);
            }
            if (RX.Length > 0)
            {
                m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
            }
            if (RY.Length > 0)
            {
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
            }

            // 如果设置了转换，则变換形狀位置
            if (m_doc.GetSvgRoot().m_bConvert)
            {
                float tXRatio = m_doc.GetSvgRoot().m_nXRatio;
                float tYRatio = m_doc.GetSvgRoot().m_nYRatio;

                m_nXCenter = m_nXCenter * tXRatio + (SvgElement.m_nXDiff * tXRatio - SvgElement.m_nXDiff);
                m_nYCenter = m_nYCenter * tYRatio;

                m_nXRotateCenter = m_nXRotateCenter * tXRatio + (SvgElement.m_nXDiff * tXRatio - SvgElement.m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * tYRatio;

                nWidth = nWidth * tXRatio;
                nHeight = nHeight * tYRatio;

                xPos = xPos * tXRatio + (SvgElement.m_nXDiff * tXRatio - SvgElement.m_nXDiff);
                yPos = yPos * tYRatio;

                nWidth0 = nWidth;
                nHeight0 = nHeight;
                X = xPos.ToString("f2", localFormatProvider);
                Y = yPos.ToString("f2", localFormatProvider);
                Width = nWidth.ToString("f2", localFormatProvider);
                Height = nHeight.ToString("f2", localFormatProvider);
                RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
                RY = m_nYRotateCenter.ToString("f2", localFormatProvider);

                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                m_nRotateAngle0 = m_nRotateAngle;
                SetTransformData();
            }

            // 完成属性制定后再生成绘图所需数据
            nWidth0 = nWidth;	// 存储初始宽度，以便拉伸时保持相对性
            nHeight0 = nHeight;	// 存储初始高度，以便拉伸时保持相对性

            m_nXCenter = xPos + nWidth / 2;
            m_nYCenter = yPos + nHeight / 2;

            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            // Only when both RX and RY are empty does the rotation centre default to the shape
            // centre, and the default is written back so that it gets saved.
            if ((RX.Length == 0) && (RY.Length == 0))
            {		// 若是没有设置RXRY，则相当于绕中心旋转
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
                RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
                RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            }

            // 边界矩形
            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            // 中上旋转点
            // 虽然中心不是正中，但圆形提示范围仍超过总图，便于擦除轨迹
            float xpos = -m_nRotateCircleRadius;
            float ypos = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectMidtop = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 右下角转换点，便于批量旋转操作
            xpos = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            ypos = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;
            m_rectRightbottom = new RectangleF(xpos, ypos, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // 若以左上为RX，RY，则这里为右上角，便于批量添加链接操作
            // 左下角
            xpos = -(nWidth - nStrokeWidth) / 2;
            ypos = (nHeight - nStrokeWidth) / 2;
        
            m_rectLink = new RectangleF(xpos, ypos - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
        }

        #endregion

        #region 选择点、mayModify属性操作
        /// <summary>
        /// 寻找点point落在图形内什么位置
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public override SvgElement.PointPosition SearchPoint(PointF point)
        {
            // 如果已经处于选中状态，则采用不同的查询策略：不再圈选中线附近，便于调整大小
            if (m_bSelected)
            {
                return base.SearchPoint(point);
            }

            SvgElement.PointPosition ret = base.SearchPoint(point);
            // Filled shapes, or any hit the base class already found, return its result. The edge
            // tests that follow apply only to unfilled outlines, which can be picked only near
            // their lines.
            if (ret != SvgElement.PointPosition.ppUndefined || Fill != Color.Transparent)
            {
                return ret;
            }

            PointF tmpPos = TranslatePointToCenter(point);

            // The bottom edge is shared by every outline, so it is tested once with a 4-unit
            // tolerance.
            if (Math.Abs(tmpPos.X) < (nWidth / 2) && Math.Abs(tmpPos.Y - nHeight / 2) < 4)
            {
                return SvgElement.PointPosition.ppSelect;
            }

            if (Type == SvgAttribute.SvgTrapeziaType.attribute_not_set)
            {
                // Default trapezoid: left edge, then the shortened top edge, then the 45-degree
                // slope measured from its upper end, where on the line tempX equals tempY. Example
                // w=100, h=40: the point (30,0) gives tempX=20 and tempY=20, a hit.
                if (Math.Abs(tmpPos.Y) < nHeight / 2 && Math.Abs(tmpPos.X + nWidth / 2) < 4)
                {
                    return SvgElement.PointPosition.ppSelect;
                }
                if (nWidth > nHeight)
                {
                    if ((tmpPos.X > -nWidth / 2 && tmpPos.X < nWidth/2-nHeight)
                        && Math.Abs(tmpPos.Y + nHeight / 2) < 4)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                    float tempX = tmpPos.X - nWidth / 2 + nHeight;
                    float tempY = tmpPos.Y + nHeight / 2;
                    if (tempX > 0 && tempY > 0 && Math.Abs(tempX - tempY) < 6)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
                else
                {
                    // Triangle case (w ≤ h): the hypotenuse runs from the top-left to the
                    // bottom-right corner, so a point on it has tempX/tempY equal to w/h, within
                    // 0.01.
                    float tempX = tmpPos.X + nWidth / 2;
                    float tempY = tmpPos.Y + nHeight / 2;
                    if (tempX > 0 && tempY > 0 && Math.Abs(tempX / tempY - nWidth / nHeight) < 0.01)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.left)
            {
                // Mirrored trapezoid: right edge, the top edge from h in from the left, and the
                // slope up from the bottom-left corner, on which tempX = -tempY (tolerance 8).
                if (Math.Abs(tmpPos.Y) < nHeight / 2 && Math.Abs(tmpPos.X - nWidth / 2) < 4)
                {
                    return SvgElement.PointPosition.ppSelect;
                }
                if (nWidth > nHeight)
                {
                    if ((tmpPos.X < nWidth / 2 && tmpPos.X > -nWidth / 2 + nHeight)
                        && Math.Abs(tmpPos.Y + nHeight / 2) < 4)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                    float tempX = tmpPos.X + nWidth / 2;
                    float tempY = tmpPos.Y - nHeight / 2;
                    if (tempX > 0 && tempY < 0 && Math.Abs(tempX + tempY) < 8)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
                else
                {
                    float tempX = tmpPos.X + nWidth / 2;
                    float tempY = tmpPos.Y - nHeight / 2;
                    // Mirrored triangle: the hypotenuse runs from the bottom-left to the top-right
                    // corner, so tempX/tempY is -w/h.
                    if (tempX > 0 && tempY < 0 && Math.Abs(tempX / tempY + nWidth / nHeight) < 0.01)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.equilateral)
            {
                // Isosceles trapezoid: the inset top edge, then the two 45-degree sides measured
                // from each bottom corner; the left side has tempX = -tempY and the right side has
                // tempX = tempY.
                if (nWidth > nHeight * 2)
                {
                    if ((tmpPos.X > -nWidth / 2 + nHeight && tmpPos.X < nWidth / 2-nHeight)
                        && Math.Abs(tmpPos.Y + nHeight / 2) < 6)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                    float tempX = tmpPos.X + nWidth / 2;
                    float tempY = tmpPos.Y - nHeight / 2;
                    if (tempX > 0 && tempY < 0 && Math.Abs(tempX + tempY) < 8)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }

                    tempX = tmpPos.X - nWidth / 2;
                    tempY = tmpPos.Y - nHeight / 2;
                    if (tempX < 0 && tempY < 0 && Math.Abs(tempX - tempY) < 8)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
                else
                {
                    // Isosceles-triangle case: each side rises from a bottom corner to the apex at
                    // (0,-h/2), so tempX/tempY is -w/(2h) on the left and w/(2h) on the right,
                    // within 0.03.
                    float tempX = tmpPos.X + nWidth / 2;
                    float tempY = tmpPos.Y - nHeight / 2;
                    if (tempX > 0 && tempY < 0 && Math.Abs(tempX / tempY + nWidth / nHeight / 2) < 0.03)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }

                    tempX = tmpPos.X - nWidth / 2;
                    tempY = tmpPos.Y - nHeight / 2;
                    if (tempX < 0 && tempY < 0 && Math.Abs(tempX / tempY - nWidth / nHeight / 2) < 0.03)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.parallelogram)
            {
                // Parallelogram: top and bottom edges are accepted anywhere across the full width
                // with a 6-unit tolerance, not only over their actual 7w/8 extent.
                if (tmpPos.X > -nWidth / 2 && tmpPos.X < nWidth / 2)
                {
                    if (Math.Abs(tmpPos.Y - nHeight / 2) < 6
                        || Math.Abs(tmpPos.Y + nHeight / 2) < 6)
                    {
                        return SvgElement.PointPosition.ppSelect;
                    }
                }
                // The left side rises w/8 over height h from the bottom-left corner and the right
                // side drops w/8 from the top-right corner, so both give tempX/tempY ≈ -w/(8h),
                // within the loose 0.2.
                float tempX = tmpPos.X + nWidth / 2;
                float tempY = tmpPos.Y - nHeight / 2;
                if (tempX > 0 && tempY < 0 && Math.Abs(tempX / tempY + nWidth / 8 / nHeight) < 0.2)
                {
                    return SvgElement.PointPosition.ppSelect;
                }

                tempX = tmpPos.X - nWidth / 2;
                tempY = tmpPos.Y + nHeight / 2;
                if (tempX < 0 && tempY > 0 && Math.Abs(tempX / tempY + nWidth / 8 / nHeight) < 0.2)
                {
                    return SvgElement.PointPosition.ppSelect;
                }

                return SvgElement.PointPosition.ppUndefined;
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.right_angled_triangle_left)
            {
                // Right angle at bottom-right: bottom and right legs with 6-unit tolerance, then
                // the hypotenuse from the bottom-left corner, where tempX/tempY = -w/h within 0.5.
                if (tmpPos.X > -nWidth / 2 && tmpPos.X < nWidth / 2
                    && Math.Abs(tmpPos.Y - nHeight / 2) < 6)
                {
                    return SvgElement.PointPosition.ppSelect;
                }

                if (tmpPos.Y > -nHeight / 2 && tmpPos.Y < nHeight / 2
                    && Math.Abs(tmpPos.X - nWidth / 2) < 6)
                {
                    return SvgElement.PointPosition.ppSelect;
                }

                float tempX = tmpPos.X + nWidth / 2;
                float tempY = tmpPos.Y - nHeight / 2;
                if (tempX > 0 && tempY < 0 && Math.Abs(tempX / tempY + nWidth / nHeight) < 0.5)
                {
                    return SvgElement.PointPosition.ppSelect;
                }

                return SvgElement.PointPosition.ppUndefined;
            }
            else if (Type == SvgAttribute.SvgTrapeziaType.right_angled_triangle_right)
            {
                // Right angle at bottom-left, matching DrawShape's final branch: bottom and left
                // legs, then the hypotenuse measured from the bottom-right corner, where
                // tempX/tempY = w/h.
                if (tmpPos.X > -nWidth / 2 && tmpPos.X < nWidth / 2
                    && Math.Abs(tmpPos.Y - nHeight / 2) < 6)
                {
                    return SvgElement.PointPosition.ppSelect;
                }

                if (tmpPos.Y > -nHeight / 2 && tmpPos.Y < nHeight / 2
                    && Math.Abs(tmpPos.X + nWidth / 2) < 6)
                {
                    return SvgElement.PointPosition.ppSelect;
                }

                float tempX = tmpPos.X - nWidth / 2;
                float tempY = tmpPos.Y - nHeight / 2;
                if (tempX < 0 && tempY < 0 && Math.Abs(tempX / tempY - nWidth / nHeight) < 0.5)
                {
                    return SvgElement.PointPosition.ppSelect;
                }

                return SvgElement.PointPosition.ppUndefined;
            }

            return SvgElement.PointPosition.ppUndefined;
        }
        /// <summary>
        /// 返回可修改属性：与文档工具条格式对应
        /// Transform: x y width height rx ry fill:stroke strokewidth
        /// </summary>
        /// <returns></returns>
        public override string GetMayModifyAttribute()
        {
            // Produces "transform:x y width height rx ry fill stroke strokewidth". Fill is either
            // the name of Color.Transparent or a signed ARGB integer, and stroke is always an ARGB
            // integer. SetMayModifyAttribute parses this same layout back, so the two must change
            // together.
            string res = Transform;
            res += ":";
            res += X + " ";
            res += Y + " ";
            res += Width + " ";
            res += Height + " ";
            res += RX + " ";
            res += RY + " ";
            if (Fill == Color.Transparent)
            {
                res += (Color.Transparent.Name) + " ";
            }
            else
            {
                res += (Fill.ToArgb().ToString()) + " ";
            }

            res += (Stroke.ToArgb().ToString()) + " ";
            res += (StrokeWidth);

            return res;
        }
        /// <summary>
        /// 设置可修改属性：字符串格式：对这个字符串进行分解，得到各数值属性
        /// Transform: x y width height rx ry fill:stroke strokewidth
        /// </summary>
        /// <param name="attr"></param>
        public override void SetMayModifyAttribute(string attr)
        {
            string[] splitTransAttr;
            string[] splitAttr;
            string tmp = (string)attr;
            // Exactly one ':' is required. A string with none, or with more (including one inside
            // the transform), is ignored without any change.
            splitTransAttr = tmp.Split(new char[] { ':' });
            if (splitTransAttr.Length != 2)
            {
                return;
            }

            // Transform属性有可能为null，但不影响
            ParseTransformData(splitTransAttr[0]);
            Transform = splitTransAttr[0];
            tmp = (string)splitTransAttr[1];

            splitAttr = tmp.Split(new char[] { ' ' });
            // At least 9 space-separated fields are needed; any beyond the ninth are ignored.
            if (splitAttr.Length < 9)
            {
                return;
            }
            X = (string)splitAttr[0];
            Y = (string)splitAttr[1];
            Width = (string)splitAttr[2];
            Height = (string)splitAttr[3];
            RX = (string)splitAttr[4];
            RY = (string)splitAttr[5];

            // A fill beginning with the transparent colour's name restores Color.Transparent.
            // Anything else must parse as an integer ARGB value, or int.Parse throws.
            if (splitAttr[6].StartsWith(Color.Transparent.Name))
            {
                Fill = Color.Transparent;
            }
            else
            {
                Fill = Color.FromArgb(int.Parse(splitAttr[6]));
            }
            Stroke = Color.FromArgb(int.Parse(splitAttr[7]));
            StrokeWidth = (string)splitAttr[8];

            // FinishEleAttr re-derives the floats, centres and handle rectangles from the new
            // strings, so the shape redraws at the edited geometry.
            FinishEleAttr();
        }
        #endregion

        #region Operation操作实现
        /// <summary>
        /// 为撤销操作返回一个图元的过去状态元素，本实现先实现snapshot功能，再通过type生成不同的操作子类
        /// </summary>
        /// <param name="type">撤销操作类型</param>
        /// <returns></returns>
        public override SvgOperation GetOperation(SvgOperation.OperationType type)
        {
            // Snapshot requests return the base-class operation unchanged. Every other type starts
            // from it, and it is replaced only for Move, Rotate and Stretch.
            SvgOperation svgOper = base.GetOperation(type);
            if (type == SvgOperation.OperationType.OperationType_SnapShot)
            {
                return svgOper;
            }

            switch (type)
            {
                case SvgOperation.OperationType.OperationType_SnapShot:
                    GetMayModifyAttribute();		// 保存快照！
                    break;
                // Each undo record captures only the state its operation changes: the centre for a
                // move, the angle for a rotation, and the last pointer position recorded by
                // SvgStretch for a stretch.
                case SvgOperation.OperationType.OperationType_Move:
                    SvgOperationMove svgOperMove = new SvgOperationMove(type, this);
                    svgOperMove.m_nXCenter = m_nXCenter;
                    svgOperMove.m_nYCenter = m_nYCenter;

                    svgOper = svgOperMove;

                    break;
                case SvgOperation.OperationType.OperationType_Rotate:
                    SvgOperationRotate svgOperRotate = new SvgOperationRotate(type, this);
                    svgOperRotate.m_nRotateAngle = m_nRotateAngle;

                    svgOper = svgOperRotate;
                    break;
                case SvgOperation.OperationType.OperationType_Stretch:
                    SvgOperationStretch svgOperStretch = new SvgOperationStretch(type, this);
                    svgOperStretch.point = m_ptStretchCurrent;

                    svgOper = svgOperStretch;

                    break;
                case SvgOperation.OperationType.OperationType_Create:
                    break;
                default:
                    break;
            }

            return svgOper;
        }
        #endregion

        #region PathInfo

        /// <summary>
        /// 纯粹面向SVG文档工具栏，用于实现图形属性，如x y width height stroke fill等
        /// </summary>
        /// <returns></returns>
        public override PathInfo GetPathInfo()
        {
            // The toolbar's view of this shape is a PathInfoTrapezia wrapping the element itself.
            PathInfoTrapezia res = new PathInfoTrapezia(this);

            return res;
        }

        #endregion
    }
}
