/*
 * Defines a protractor drawing element for an SVG document and registers a factory so documents
 * can create it by element name. The element draws a semicircular scale from its first two polygon
 * points: a tinted background, outer and inner arcs, a tick at every degree with longer ticks at
 * multiples of 5 and 10, and two label rings running 0 to 180 in opposite directions. The
 * stretching methods keep the shape square. They scale pointArray0 uniformly into pointArray and
 * rebuild the bounding box and the handle rectangles that SearchPoint and DrawSelectedMark rely
 * on. MathLabInit.Init must run before a document can build this element from its name; the
 * factory then gives the element an id and a parent.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Microsoft.Win32;

namespace SVGLib
{
    /// <summary>
    /// Semicircular protractor whose geometry is held in local coordinates around (m_nXCenter,
    /// m_nYCenter). pointArray[0] supplies the left and top of the scale's bounding square, and
    /// pointArray[1].X supplies its right edge.
    /// </summary>
    public class Svg_MathTools_Protractor : SvgPolygon
    {
        public bool bArcDown = false;

        public PointF pArcPointStart = new PointF();

        /// <summary>
        /// Receives the outer and inner scale arcs each time GetPath runs.
        /// </summary>
        public GraphicsPath mMovePath = new GraphicsPath();
        public Svg_MathTools_Protractor(SvgDoc doc) : base(doc)
        {
            Init();
        }

        public Svg_MathTools_Protractor(SvgDoc doc, string sPoints)
            : base(doc)
        {

            Init();
        }

        /// <summary>
        /// Sets the element name that MathLabInit.OnCreateElement matches against, along with the
        /// friendly name and the element type.
        /// </summary>
        void Init()
        {
            m_strElementName = "Svg_MathTools_Protractor";
            m_strElementFriendName = "量角器";
            m_ElementType = SvgElementType.type_MathTool_Protractor;
        }


        /// <summary>
        /// Draws in local coordinates after moving the origin to the element center, turning about
        /// the rotation center when m_bRotated is set. On return the Graphics transform is reset,
        /// either here or inside DrawSelectedMark.
        /// </summary>
        public override void DrawShape(System.Drawing.Graphics g)
        {
            if (m_bRotated)
            {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter,
                m_nYCenter - m_nYRotateCenter);
                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(m_nXCenter, m_nYCenter);
            }
            // Maps the local origin through the current transform to record where the center lands
            // on the device, in m_nXRealCenter and m_nYRealCenter.
            PointF[] points = new PointF[1];

            points[0].X = points[0].Y = 0;
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(points);
            }
            m_nXRealCenter = points[0].X;
            m_nYRealCenter = points[0].Y;

            //pointArray 的值给point[4]
            PointF[] point = new PointF[4];

            // Builds the upper-left, upper-right, lower-right and lower-left corners of a box that
            // is as wide as the scale and half as tall, which is the semicircle's extent. Only the
            // X of pointArray[1] is used.
            for (int i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    point[i].X = pointArray[0].X;
                    point[i].Y = pointArray[0].Y;
                }
                else if (i == 1)
                {
                    point[i].X = (pointArray[1].X);
                    point[i].Y = pointArray[0].Y;
                }
                else if (i == 2)
                {
                    point[i].X = point[1].X;
                    point[i].Y = point[0].Y + (point[1].X - point[0].X) / 2;
                }
                else if (i == 3)
                {
                    point[i].X = pointArray[0].X;
                    point[i].Y = point[0].Y + (point[1].X - point[0].X) / 2;
                }
            }

            // nHeight becomes half the width, so handle placement in DrawSelectedMark follows the
            // semicircle rather than the full square.
            nWidth = Math.Abs(point[0].X - point[1].X);
            nHeight = Math.Abs(point[1].Y - point[2].Y);

            //画扇形背景颜色
            for (int i = 0; i < Math.Abs(point[0].X - point[1].X) / 2; i = i + 2)
            {
                // Each pass draws a 2-pixel upper half-circle 2 units further in, with diameter
                // width-(2i+8). Passes stop once the diameter falls under 80: for a width of 400
                // the last arc drawn is at i=156 (diameter 80), and i=158 (diameter 76) breaks.
                int wid = (int)Math.Abs(point[0].X - point[1].X) - (2 * i + 8);
                if (wid < 80)
                {
                    break;
                }

                Color fromColor = new Color();
                // The red channel drops by i, so the rings shade from white at the rim toward cyan
                // inside; past i=255 red is held at 0.
                if (i <= 255)
                {
                    fromColor = Color.FromArgb(255 - i, 255, 255);
                }
                else
                {
                    fromColor = Color.FromArgb(0, 255, 255);
                }

                SolidBrush b = new SolidBrush(fromColor);
                Pen lPen = new Pen(b, 2);

                // A start angle of 0 with a sweep of -180 traces the upper half, because GDI+ y
                // grows downward.
                g.DrawArc(lPen, getMinX() + 4 + i, getMinY() + 4 + i, Math.Abs(point[0].X - point[1].X) - (2 * i + 8), Math.Abs(point[0].X - point[1].X) - (2 * i + 8), 0 + 0, -180);
                lPen.Dispose();
                b.Dispose();
            }

            // Applies m_nStrokeOpacity as the alpha of Stroke; this rewrites the Stroke property
            // itself on every draw.
            Stroke = Color.FromArgb(m_nStrokeOpacity, Stroke);
            Pen pen = new Pen(Stroke, 1);

            //画最外面圆弧
            g.DrawArc(pen, getMinX(), getMinY(), Math.Abs(point[0].X - point[1].X), Math.Abs(point[0].X - point[1].X), 2.5f, -1 * (180 + 5));

            //画中间的刻度线

            float increase = 0;     //横纵坐标增量
            float increase1 = 0;    //横纵坐标增量
            float radius = 0;       //左下角圆弧的半径

            // Only radius, which is half the width, is used below; the scale's center sits one
            // radius to the right of and below pointArray[0].
            GetIncrease(ref increase, ref increase1, ref radius);
            //计算刻度和圆弧的交界
            PointF pointcircle;
            pointcircle = new PointF();
            pointcircle.X = point[0].X + radius;
            pointcircle.Y = point[0].Y + radius;      //中点

            float x1 = 0;
            float y1 = 0;
            // (x1,y1) and (x2,y2) are the outer arc's ends at -182.5 and 2.5 degrees, each 2.5
            // degrees below horizontal. The chord between them closes the outline of the outer
            // arc.
            x1 = pointcircle.X + radius * (float)Math.Cos(-(180.0 + 2.5) * Math.PI / 180);
            y1 = pointcircle.Y + radius * (float)Math.Sin(-(180.0 + 2.5) * Math.PI / 180);
            float x2 = 0;
            float y2 = 0;
            x2 = pointcircle.X + radius * (float)Math.Cos((0 + 2.5) * Math.PI / 180);
            y2 = pointcircle.Y + radius * (float)Math.Sin((0 + 2.5) * Math.PI / 180);

            g.DrawLine(pen, x1, y1, x2, y2);
            // Base line at the center's height, inset 80 units from each side.
            g.DrawLine(pen, point[0].X + 80, point[0].Y + radius, point[1].X - 80, point[1].Y + radius);

            // Vertical 90-degree line from the center up to 80 units below the top of the arc.
            g.DrawLine(pen, pointcircle.X, pointcircle.Y, pointcircle.X, point[0].Y + 80);
            // Small half-circle of radius 40 around the center, then the inner scale arc 40 units
            // inside the rim. IsPointInRegion treats the band between the rim and this inner arc
            // as the draggable region.
            g.DrawArc(pen, pointcircle.X - 40, pointcircle.Y - 40, 80, 80, 0, -180);
            g.DrawArc(pen, pointcircle.X - (radius - 40), pointcircle.Y - (radius - 40), (radius - 40) * 2, (radius - 40) * 2, 0, -180);

            // Saves the transform so the per-degree rotations below can be undone in one step.
            Matrix mat = g.Transform;

            g.TranslateTransform(pointcircle.X, pointcircle.Y);

            // Draws one tick per degree along the +X axis, then turns the frame -1 degree
            // (counter-clockwise on screen), covering 0 to 180. Rim ticks are 11 long at multiples
            // of 10, 8 long at other multiples of 5, and 5 long elsewhere. Multiples of 10 also
            // get a spoke from radius 40 to 70 inside the rim and a second tick from 32 to 44
            // inside the rim.
            for (int i = 0; i <= 180; i++)
            {
                if (i % 5 == 0)
                {
                    if (i % 10 == 0)  //10度
                    {

                        g.DrawLine(pen, getWidth() / 2, 0, getWidth() / 2 - 11, 0); //左侧刻度
                        g.DrawLine(pen, 40, 0, (getMaxX() - getMinX()) / 2 - 40 - 30, 0); //中间横线
                        g.DrawLine(pen, (getMaxX() - getMinX()) / 2 - 32, 0, (getMaxX() - getMinX()) / 2 - 44, 0);     //右侧刻度
                    }
                    else
                    {   //5度
                        g.DrawLine(pen, getWidth() / 2, 0, getWidth() / 2 - 8, 0); //左侧刻度
                    }
                }
                else
                {
                    g.DrawLine(pen, getWidth() / 2, 0, getWidth() / 2 - 5, 0); //左侧刻度 所有
                }

                g.RotateTransform(-1);
            }

            // After 181 steps of -1 degree the frame stands at -181 degrees; turning 180 back
            // leaves it at -1 degree for the labels.
            g.RotateTransform(180);

            //依次计算角度
            float m_ratio = (float)(2 * Math.PI / 360);
            float angle = 0;
            Font labelFont = new Font("Verdana", 8);
            SolidBrush labelBrush = new SolidBrush(Color.BlueViolet);

            // Every 10 degrees, two labels are placed at that angle above the +X axis. The outer
            // ring shows 180-i and the inner ring shows i, so one scale reads from the right and
            // the other from the left; for i=30 the outer label is 150 and the inner label is 30.
            // The -5 and -6 offsets move each string's top-left corner left and up from the
            // computed point.
            for (int i = 0; i <= 180; i++)
            {
                angle = m_ratio * i;
                if (i <= 180)
                {
                    if (i % 10 == 0)
                    {

                        g.DrawString((180 - i).ToString(), labelFont, labelBrush, (getWidth() / 2 - 22) * (float)Math.Cos(-angle) - 5, (getWidth() / 2 - (13 + 5)) * (float)Math.Sin(-angle) - 6);
                        g.DrawString(i.ToString(), labelFont, labelBrush, (getWidth() / 2 - 54) * (float)Math.Cos(-angle) - 5, (getWidth() / 2 - 50) * (float)Math.Sin(-angle) - 6);
                    }
                }
                else
                {
                    if (i % 10 == 0)
                    {
                        g.DrawString((180 - i).ToString(), labelFont, labelBrush, (getWidth() / 2 - 22) * (float)Math.Cos(-angle) - 4, (getWidth() / 2 - 22) * (float)Math.Sin(-angle) - 12);
                    }
                }

            }
            // Restores the saved transform before the selection mark, which is drawn relative to
            // the element center.
            g.Transform = mat;
            labelFont.Dispose();
            labelBrush.Dispose();
            pen.Dispose();

            // Passes false because the element transform is already in place.
            if (m_bSelected)
            {
                DrawSelectedMark(g, false);
            }
            else
                g.ResetTransform();
        }

        /// <summary>
        /// Returns half the distance between the X values of pointArray[0] and pointArray[1] as
        /// mRadius. mX and mY receive the sine and cosine parts of b = 2·a·sin(1.25°), which is the
        /// chord across 2.5 degrees of a circle of radius a.
        /// </summary>
        void GetIncrease(ref float mX, ref float mY, ref float mRadius)
        {
            float a = 0, b = 0;

            a = Math.Abs(pointArray[0].X - pointArray[1].X) / 2;
            mRadius = a;
            double sin = Math.Sin(Math.PI / 180 * 90.0 / 2 / 36);
            b = (float)Math.Sin(Math.PI / 180 * 90.0 / 2 / 36) * a * 2;

            mX = (float)Math.Sin(Math.PI / 180 * 90.0 / 2 / 36) * b;
            mY = (float)Math.Cos(Math.PI / 180 * 90.0 / 2 / 36) * b;
        }


        /// <summary>
        /// These helpers read pointArray[0] as the minimum corner and pointArray[1] as the maximum
        /// without comparing them; only getWidth and getHeight take absolute values.
        /// </summary>
        float getMinX()
        {
            return pointArray[0].X;
        }

        float getMaxX()
        {
            return pointArray[1].X;
        }

        float getMinY()
        {
            return pointArray[0].Y;
        }

        float getMaxY()
        {
            return pointArray[1].Y;
        }

        float getWidth()
        {
            return Math.Abs(pointArray[0].X - pointArray[1].X);
        }

        float getHeight()
        {
            return Math.Abs(pointArray[0].Y - pointArray[1].Y);
        }

        /// <summary>
        /// Draws the selection decorations in the current local frame. With bTransform true it
        /// first rebuilds the element transform, including any translation offset when
        /// m_bTranslated is set. It ends by resetting the Graphics transform and turning on
        /// anti-aliasing.
        /// </summary>
        public override void DrawSelectedMark(System.Drawing.Graphics g
            , bool bTransform)
        {
            if (m_bSelected)
            {
                if (bTransform)
                {
                    if (m_bRotated)
                    {
                        g.TranslateTransform(m_nXCenter - m_nXRotateCenter,
                            m_nYCenter - m_nYRotateCenter);
                        g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                        g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter,
                            MatrixOrder.Append);
                    }
                    else
                    {
                        g.TranslateTransform(m_nXCenter, m_nYCenter);
                    }
                    if (m_bTranslated)
                    {
                        g.TranslateTransform(m_nXTranslateDist, m_nYTranslateDist,
                            MatrixOrder.Append);
                    }
                }

                Brush br = Brushes.Blue;
                if (!m_bEmbeddedPlaying)
                {
                    // Rotation handle, red while m_bRotateMove is set and green otherwise, and
                    // hidden during embedded playback. Its top works out to
                    // -2·m_nRotateCircleRadius - (nHeight+nStrokeWidth+m_nSelPenWidth)/2, because
                    // the m_nRotateCircleHeight terms cancel.
                    SolidBrush lBrushMiddle = new SolidBrush(m_bRotateMove ? Color.Red : Color.Green);
                    m_rectMidtop = new RectangleF(-m_nRotateCircleRadius,
                        -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2 + m_nRotateCircleHeight,
                        2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);
                    g.FillEllipse(lBrushMiddle, m_rectMidtop);
                    lBrushMiddle.Dispose();
                }
                if (!m_bEmbeddedPlaying)
                {
                    // The link icon appears only when a target is set and the document has the
                    // shared image.
                    if (Target != null && Target.Length > 0 && SvgDoc.imgLinkTarget != null)
                    {
                        g.DrawImage(SvgDoc.imgLinkTarget, m_rectLink);
                    }

                    // Crosshair reaching 5 units each way from the rotation center, after
                    // converting that center into center-relative coordinates. It is drawn at full
                    // strength when m_bShowRotateCenter is set and at alpha 125 otherwise.
                    Pen pen;
                    if (m_bShowRotateCenter)
                    {
                        pen = new Pen(Color.Red, 2);
                    }
                    else
                    {
                        pen = new Pen(Color.FromArgb(125, Color.Red), 2);
                    }
                    PointF ptCenter = new PointF(m_nXRotateCenter, m_nYRotateCenter);

                    ptCenter = TranslatePointToCenter(ptCenter);
                    g.DrawLine(pen, ptCenter.X - 5, ptCenter.Y,
                        ptCenter.X + 5, ptCenter.Y);
                    g.DrawLine(pen, ptCenter.X, ptCenter.Y - 5,
                        ptCenter.X, ptCenter.Y + 5);
                    pen.Dispose();
                }



                Pen penrect = new Pen(Color.Black, 1);
                float[] pattern1 = new float[2];



                // Moves the scale handle to y=-8 and draws it as an outline unless
                // m_bSvgProtractor is set.
                m_rectRightbottom.Y = -8;
                if (!m_bSvgProtractor)
                    g.DrawEllipse(penrect, m_rectRightbottom);

                Rectangle rect = new System.Drawing.Rectangle(
                    (int)m_rectRightbottom.Left + 2, -(int)m_rectBounding.Height / 2 - 8, (int)m_nRotateCircleRadius * 2 - 2, (int)m_nRotateCircleRadius * 2 - 2);

                SolidBrush solid = new SolidBrush(Color.Blue);

                solid.Dispose();

                pattern1[0] = 3; pattern1[1] = 4;
                penrect.DashPattern = pattern1;
                penrect.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;



                #region Shape Drawing
                PointF[] points = new PointF[6];

                Point[] pointInt = new Point[5];

                // Takes the corners of the upper half of the bounding box plus two points on the
                // vertical axis and maps them to device coordinates. They are truncated to
                // integers in pointInt, whose last entry repeats the first to close the outline.
                points[0].X = m_rectBounding.X;
                points[0].Y = m_rectBounding.Y;

                points[1].X = m_rectBounding.X + m_rectBounding.Width;
                points[1].Y = m_rectBounding.Y;

                points[2].X = m_rectBounding.X + m_rectBounding.Width;
                points[2].Y = m_rectBounding.Y + m_rectBounding.Height / 2;

                points[3].X = m_rectBounding.X
                    ;
                points[3].Y = m_rectBounding.Y + m_rectBounding.Height / 2;

                points[4] = new PointF(0, -m_rectBounding.Height / 2);
                points[5] = new PointF(0, -m_rectBounding.Height / 2 - m_nRotateCircleHeight);

                using (Matrix mtx = g.Transform)
                {
                    mtx.TransformPoints(points);
                }
                for (int i = 0; i < 4; i++)
                {
                    pointInt[i].X = (int)points[i].X;
                    pointInt[i].Y = (int)points[i].Y;
                }

                pointInt[4] = pointInt[0];

                // Leaves the Graphics with an identity transform and anti-aliasing for whatever
                // draws next.
                g.ResetTransform();
                g.SmoothingMode = SmoothingMode.AntiAlias;
                #endregion
                penrect.Dispose();
            }
        }

        /// <summary>
        /// Handles the first drag while the element is being created. The side length is the
        /// horizontal distance from the press point (m_nInitXPos) to the cursor, and the height
        /// copies it so the box stays square; sizes under 1 unit return false. Example: a press at
        /// (100,100) and cursor at (300,180) give side 200 and center (200,140).
        /// </summary>
        public override bool SvgStretchInit(PointF point)
        {
            PointF p = point;

            float nWidth = Math.Abs(p.X - m_nInitXPos);
            float nHeight = nWidth;

            if (
                Math.Abs(nWidth) < 1 ||
                Math.Abs(nHeight) < 1)
                return false;

            // The center uses the true vertical midpoint even though the height ignores the
            // vertical distance.
            m_nXCenter = (p.X + m_nInitXPos) / 2;
            m_nYCenter = (p.Y + m_nInitYPos) / 2;

            m_nXRotateCenter = m_nXCenter;
            m_nYRotateCenter = m_nYCenter;

            this.nWidth = nWidth;
            this.nHeight = nHeight;

            // Scales the stored original points uniformly: with nWidth0 = 100 and side 200, every
            // point in pointArray0 doubles.
            float xRatio = (float)this.nWidth / (float)nWidth0;
            float yRatio = xRatio;
            float nX = 0, nY = 0;
            int i;

            for (i = 0; i < pointArray.Length; i++)
            {
                nX = (float)(xRatio * pointArray0[i].X);
                nY = (float)(yRatio * pointArray0[i].Y);

                pointArray[i] = new PointF(nX, nY);
            }
            // The bounding box is centered on the origin and widened by half the stroke on each
            // side, so the stroke stays inside it.
            m_rectBounding = new RectangleF(-this.nWidth / 2, -this.nHeight / 2, this.nWidth, this.nHeight);

            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            // Rebuilds the handle rectangles from the new size: the rotation circle above the top
            // edge, the scale circle just past the lower-right corner, and the link box starting
            // at the bottom edge by the left corner. SearchPoint hit-tests against these
            // rectangles.
            float nX1 = -m_nRotateCircleRadius;
            float nY1 = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius
                - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;

            m_rectMidtop = new RectangleF(nX1,
                nY1 + m_nRotateCircleHeight,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            nX1 = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            nY1 = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;

            m_rectRightbottom = new RectangleF(nX1, nY1,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            nX1 = -this.nWidth / 2;
            nY1 = this.nHeight / 2;
            m_rectLink = new RectangleF(nX1, nY1,
                m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

        /// <summary>
        /// Resizes during a drag of the scale handle, keeping the box square and, when not rotated,
        /// its top-left corner in place. The cursor is first made center-relative, and positions
        /// with X under 140 are refused, which sets the minimum size.
        /// </summary>
        public override bool SvgStretch(PointF point)
        {
            // Puts a moved rotation center back on the center before measuring.
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
                ResetRotateCenter();
            PointF p = point;
            p = TranslatePointToCenter(p);

            if (p.X < 140)
            {
                return false;
            }
            // nX is how far the cursor lies past half the original width, and the new side is
            // nWidth0 + nX. Example: nWidth0 = 200 and cursor X = 150 give nX = 50 and a side of
            // 250.
            float nX = p.X - nWidth0 / 2;

            float nXtemp = (float)nX;
            float nYtemp = nWidth0 + nX;

            if (p.X < -nWidth0 / 2 + 1 || p.Y < -nHeight0 / 2 + 1)
            {
                return false;
            }

            float nWidth;
            // When rotated, nXtemp equals nX, so the growth used to shift the center is nX·(cos θ
            // - sin θ) with θ = m_nRotateAngle0; the new side length itself is not rotated.
            if (m_bRotated)
            {
                double d_x = (double)nX * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - (double)nXtemp * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                double d_y = (double)nXtemp * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + (double)nX * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
                nWidth = (float)d_x;
            }
            else
            {
                nWidth = nX;
            }

            // Shifting the center by half the growth on both axes keeps the top-left corner fixed.
            // In the example above the center moves 25 right and 25 down while the side grows by
            // 50.
            float nXCenter = m_nXCenter0 + nWidth / 2;
            float nYCenter = m_nYCenter0 + nWidth / 2;

            float nXRotateCenter, nYRotateCenter;
            // When rotated, the rotation center moves along with the box; otherwise it follows the
            // center.
            if (m_bRotated)
            {
                nXRotateCenter = m_nXRotateCenter0 + nWidth / 2;
                nYRotateCenter = m_nYRotateCenter0 + nWidth / 2;
            }
            else
            {
                nXRotateCenter = nXCenter;
                nYRotateCenter = nYCenter;
            }

            m_nXCenter = nXCenter;
            m_nYCenter = nYCenter;

            m_nXRotateCenter = nXRotateCenter;
            m_nYRotateCenter = nYRotateCenter;

            // Both dimensions take the new side, and the ratio to nWidth0 (1.25 in the example) is
            // applied to pointArray0.
            this.nWidth = nYtemp;
            this.nHeight = nYtemp;

            float xRatio = (float)this.nWidth / (float)nWidth0;
            float yRatio = xRatio;

            nX = 0;
            float nY = 0;
            for (int i = 0; i < pointArray.Length; i++)
            {
                nX = (float)(xRatio * pointArray0[i].X);
                nY = (float)(yRatio * pointArray0[i].Y);

                pointArray[i] = new PointF(nX, nY);
            }
            m_rectBounding = new RectangleF(-this.nWidth / 2, -this.nHeight / 2, this.nWidth, this.nHeight);

            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            float nX1 = -m_nRotateCircleRadius;
            float nY1 = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius
                 - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;

            m_rectMidtop = new RectangleF(nX1,
                nY1 + m_nRotateCircleHeight,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            nX1 = (this.nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            nY1 = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;

            m_rectRightbottom = new RectangleF(nX1, nY1,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            nX1 = -this.nWidth / 2;
            nY1 = this.nHeight / 2;
            // Unlike in SvgStretchInit, the link box here sits inside the lower-left corner, with
            // its bottom on the box edge.
            m_rectLink = new RectangleF(nX1, nY1 - m_nLinkRectangleLen,
                m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }


        /// <summary>
        /// Scales from the original size by a factor and refuses any result over 4000 units on
        /// either axis. Only dXref sets the size and scales the points, so the shape stays square;
        /// dYref takes part only in the limit check. Example: nWidth0 = 300 with dXref = 2 gives
        /// 600, while dXref = 15 (4500) is refused.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {

            if (nWidth0 * dXref > 4000
                    || nHeight0 * dYref > 4000)
                return false;

            nWidth = (float)(this.nWidth0 * dXref);
            nHeight = nWidth;

            // The size never drops below 2 plus the stroke width, but the points are scaled by
            // dXref regardless of this floor.
            if (nWidth < 2 + nStrokeWidth)
                nWidth = 2 + nStrokeWidth;
            if (nHeight < 2 + nStrokeWidth)
                nHeight = 2 + nStrokeWidth;

            float nX = 0;
            float nY = 0;
            for (int i = 0; i < pointArray.Length; i++)
            {
                nX = (float)(dXref * pointArray0[i].X);
                nY = (float)(dXref * pointArray0[i].Y);

                pointArray[i] = new PointF(nX, (float)nY);
            }

            m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);

            m_rectBounding.Inflate(nStrokeWidth / 2, nStrokeWidth / 2);

            float nX1 = -m_nRotateCircleRadius;
            float nY1 = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius
                 - (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;

            m_rectMidtop = new RectangleF(nX1,
                nY1 + m_nRotateCircleHeight,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            nX1 = (nWidth + nStrokeWidth + m_nSelPenWidth) / 2;
            nY1 = (nHeight + nStrokeWidth + m_nSelPenWidth) / 2;

            m_rectRightbottom = new RectangleF(nX1, nY1,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            nX1 = -nWidth / 2;
            nY1 = nHeight / 2;
            m_rectLink = new RectangleF(nX1, nY1 - m_nLinkRectangleLen,
                m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

        /// <summary>
        /// Appends to mMovePath the outer arc and the inner arc 40 units inside it, using the same
        /// corner points and center as DrawShape.
        /// </summary>
        void GetPath()
        {

            PointF[] point = new PointF[4];

            for (int i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    point[i].X = pointArray[0].X;
                    point[i].Y = pointArray[0].Y;
                }
                else if (i == 1)
                {
                    point[i].X = (pointArray[1].X);
                    point[i].Y = pointArray[0].Y;
                }
                else if (i == 2)
                {
                    point[i].X = point[1].X;
                    point[i].Y = point[0].Y + (point[1].X - point[0].X) / 2;
                }
                else if (i == 3)
                {
                    point[i].X = pointArray[0].X;
                    point[i].Y = point[0].Y + (point[1].X - point[0].X) / 2;
                }
            }

            float increase = 0;     //横纵坐标增量
            float increase1 = 0;    //横纵坐标增量
            float radius = 0;       //左下角圆弧的半径

            GetIncrease(ref increase, ref increase1, ref radius);
            //计算刻度和圆弧的交界
            PointF pointcircle;
            pointcircle = new PointF();
            pointcircle.X = point[0].X + radius;
            pointcircle.Y = point[0].Y + radius;      //中点

            mMovePath.AddArc(getMinX(), getMinY(), Math.Abs(point[0].X - point[1].X), Math.Abs(point[0].X - point[1].X), 0, -180);
            mMovePath.AddArc(pointcircle.X - (radius - 40), pointcircle.Y - (radius - 40), (radius - 40) * 2, (radius - 40) * 2, 0, -180);

        }

        /// <summary>
        /// Tests a center-relative point against the band between the rim and the inner arc on the
        /// upper half. Asin returns values from -π/2 to π/2, so jiaodu &lt; 0 means the point is
        /// above the center; a point exactly on the center gives NaN and returns false. Example:
        /// with radius 200, a point 180 straight above the center lies in the 160 to 200 band and
        /// returns true, and one 150 above returns false.
        /// </summary>
        bool IsPointInRegion(PointF point)
        {
            PointF pCenter;
            pCenter = new PointF();

            float r1 = Math.Abs(pointArray[0].X - pointArray[1].X) / 2;      //大圆半径
            float jiaodu = 0;
            pCenter.X = pointArray[0].X + r1;
            pCenter.Y = pointArray[0].Y + r1;

            float x = point.X - pCenter.X;
            float y = point.Y - pCenter.Y;

            float dist = (float)(Math.Sqrt(x * x + y * y));

            jiaodu = (float)(Math.Asin(y / dist));

            if (jiaodu < 0 && jiaodu > -Math.PI)
            {
                if (dist < r1 && dist > r1 - 40)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Classifies a document point for mouse handling. The point is made center-relative and
        /// moved 3 units toward the origin on each axis, with zero counted as negative. Inside the
        /// bounding box grown by 10, the scale band gives ppHotRegions and anything else gives
        /// ppSelect.
        /// </summary>
        public override SvgElement.PointPosition SearchPoint(System.Drawing.PointF point)
        {
            SvgElement.PointPosition nos = SvgElement.PointPosition.ppUndefined;
            PointF p = TranslatePointToCenter(point);
            p.X = p.X > 0 ? p.X - 3 : p.X + 3;
            p.Y = p.Y > 0 ? p.Y - 3 : p.Y + 3;
            RectangleF rect = m_rectBounding;
            rect.Inflate(10, 10);
            if (rect.Contains(p))
            {
                if (IsPointInRegion(p))
                {
                    nos = SvgElement.PointPosition.ppHotRegions; //内部可移动的点
                }
                else
                    nos = SvgElement.PointPosition.ppSelect;
            }
            // A locked element can only switch the box result to the context-menu area or to a
            // link that has a target, and skips the handles.
            if (m_bLockFlag)
            {
                RectangleF rectLock = new RectangleF(m_rectRightbottom.Left - 4, -m_rectBounding.Height / 2 - 8, 18, 20);
                if (rectLock.Contains(p))
                {
                    nos = SvgElement.PointPosition.ppContextMenu;
                }
                if (m_rectLink.Contains(p) && GetLinkTarget().Length > 0)
                {
                    nos = SvgElement.PointPosition.ppTargetLink;
                }
                return nos;
            }

            // Handle checks run in the order rotate, scale, link, context menu, rotation center,
            // and the first match wins; with no match the box result stands. The rotate and scale
            // areas are enlarged by a few units to make them easier to grab.
            if (m_bSelected)
            {
                rect = m_rectLink;
                RectangleF rectRotate = new RectangleF(m_rectRightbottom.Left - 4, -m_rectBounding.Height / 2 - 8, 18, 20);
                rect.Inflate(10, 10);
                RectangleF rectMid = m_rectMidtop;
                RectangleF rectRight = m_rectRightbottom;
                RectangleF rectTop = m_rectBounding;
                RectangleF rectLeft = m_rectBounding;



                rectMid.X -= 2;
                rectMid.Width += 4;
                rectMid.Height += 4;

                rectRight.X -= 4;
                rectRight.Y -= 4;
                rectRight.Width += 8;
                rectRight.Height += 8;



                rectTop.X += rectTop.Width - 10;
                rectTop.Y += 3;
                rectTop.Width = 14;
                rectTop.Height -= 6;

                rectLeft.X += 3;
                rectLeft.Y += rectLeft.Height - 10;
                rectLeft.Width -= 6;
                rectLeft.Height = 12;



                if (rectMid.Contains(p))
                {
                    nos = SvgElement.PointPosition.ppRotate;
                }
                else if (rectRight.Contains(p))
                {
                    nos = SvgElement.PointPosition.ppScale;
                }
                else if (rect.Contains(p)
                    && GetLinkTarget().Length > 0)
                {
                    nos = SvgElement.PointPosition.ppTargetLink;
                }
                else if (rectRotate.Contains(p))
                {
                    nos = SvgElement.PointPosition.ppContextMenu;
                }
                else if ((Math.Abs(point.X - m_nXRotateCenter) < 8) && (Math.Abs(point.Y - m_nYRotateCenter) < 8))
                {
                    nos = PointPosition.ppRotateCenter;
                }
            }



            return nos;
        }
    }
    #region MathLab
    /// <summary>
    /// Hooks the protractor into document element creation.
    /// </summary>
    public static class MathLabInit
    {
        /// <summary>
        /// Must run before a document is asked to build this element by name.
        /// </summary>
        public static void Init()
        {
            SvgDoc.AddCreateElementCallback(new SvgDoc.OnCreateElementHandler(OnCreateElement));

        }
        /// <summary>
        /// Factory callback: only the name Svg_MathTools_Protractor produces an element, which is
        /// then registered with the document; every other name returns null.
        /// </summary>
        public static SvgElement OnCreateElement(SvgDoc doc
          , SvgElement parent, string strName)
        {
            SvgElement ele = null;
            if (strName == "Svg_MathTools_Protractor")
            {
                ele = new Svg_MathTools_Protractor(doc);
            }

            if (ele != null)
            {
                AddPhysicsElement(doc, parent, ele);
                return ele;
            }
            else
                return null;
        }
        /// <summary>
        /// Registers an element with the document and does nothing when the element is null or the
        /// document has no root. Otherwise it assigns the current m_nNextId (the counter advances
        /// afterwards), stores the element under that id, and sets its parent, using the root when
        /// parent is null.
        /// </summary>
        static public void AddPhysicsElement(SvgDoc doc,
            SvgElement parent, SvgElement eleToAdd)
        {
            if (eleToAdd == null || doc.m_root == null)
                return;
            SvgElement parEle = doc.m_root;
            if (parent != null)
            {
                parEle = parent;
            }
            eleToAdd.setInternalId(doc.m_nNextId++);

            doc.m_elements.Add(eleToAdd.getInternalId(), eleToAdd);
            eleToAdd.setParent(parEle);
        }
    }
    #endregion
}
