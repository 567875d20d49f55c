/*
 * Models a freehand stroke as an SVG element whose points are kept relative to a center, alongside
 * baseline fields that stretch operations scale from. FinishEleAttr parses the points attribute,
 * can rescale it, and calls GetBoundingRect, which moves the points into center-relative
 * coordinates and sets the size and handle rectangles. DrawShape places that local geometry with
 * translate and rotate transforms. SvgStretch, SvgStretch0 and SvgScale change the current values,
 * and SvgEnd copies them into the baselines and writes them back to the attributes as absolute
 * coordinates. An eraser pass marks points as empty, and drawing and stretching treat those marks
 * as breaks in the line.
 */
namespace SVGLib
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Current geometry lives in pointArray, nWidth and nHeight; the fields ending in 0 hold the
    /// state from the last SvgEnd, and each stretch recomputes the current values from them rather
    /// than compounding earlier drags.
    /// </summary>
    public class SvgSolidPolyline : SvgBasicShape
    {
        /// <summary>
        /// Current points relative to the element center once GetBoundingRect has run; an entry
        /// equal to PointF.Empty, that is (0,0), marks a break left by the eraser.
        /// </summary>
        public PointF[] pointArray;
        /// <summary>
        /// Current width and height; GetBoundingRect includes the stroke width in them.
        /// </summary>
        public float nWidth;
        public float nHeight;
        
        // for rubber operation
        public bool bRubber;
        /// <summary>
        /// Snapshot of pointArray taken by ParsePointsData and SvgEnd; stretches scale from it, and
        /// the transparent-fill hit test searches it.
        /// </summary>
        public PointF[] pointArray0;
        public float nWidth0;
        public float nHeight0;

        /// <summary>
        /// Stored as space-separated "x,y" pairs in absolute coordinates, written with two decimals
        /// by SvgEnd and parsed by ParsePointsData.
        /// </summary>
        [Description("The points that make up the polygon. All coordinate values are in the user coordinate system.")]
        [Browsable(false)]
        [Category("(Specific)")]
        public string Points
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Points); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Points, value); }
        }

        /// <summary>
        /// Center x as text; FinishEleAttr parses it when non-empty, and SvgEnd rewrites it from
        /// m_nXCenter.
        /// </summary>
        [Description("The x-axis coordinate of the center of the polyline.")]
        [Category("(Specific)")]
        [Browsable(false)]
        public string CX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value); }
        }

        [Description("The y-axis coordinate of the center of the polyline.")]
        [Browsable(false)]
        [Category("(Specific)")]
        public string CY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value); }
        }

        /// <summary>
        /// Read by FinishEleAttr into m_nXRotateCenter and written from it by SvgEnd, so it carries
        /// the rotation center's x.
        /// </summary>
        [Browsable(false)]
        [Description("The x-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
        [Category("(Specific)")]
        public string RX
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
        }

        /// <summary>
        /// Same round trip as RX, for the rotation center's y.
        /// </summary>
        [Description("The y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
        [Category("(Specific)")]
        [Browsable(false)]
        public string RY
        {
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
        }

        /// <summary>
        /// Creates an empty element; the points and center attributes are filled in later and
        /// turned into geometry by FinishEleAttr.
        /// </summary>
        public SvgSolidPolyline(SvgDoc doc)
            : base(doc)
        {
            Init();
        }

        /// <summary>
        /// Only stores the points text: pointArray stays null until FinishEleAttr or
        /// ParsePointsData parses it.
        /// </summary>
        public SvgSolidPolyline(SvgDoc doc, string sPoints)
            : base(doc)
        {
            Init();
            Points = sPoints;
            if (this.Transform.Length > 0)
            {
                ParseTransformData(this.Transform);
            }

            if (this.StrokeOpacity != null && this.StrokeOpacity.Length > 0)
            {
                // The parsed opacity is truncated to an integer and later used as the alpha
                // channel of the stroke pen in DrawShape, so it must fall in 0 to 255.
                this.m_nStrokeOpacity = (int)SvgDoc.ParseFloat(this.StrokeOpacity, SvgElement.localFormatProvider);
            }
        }

        /// <summary>
        /// Resets the element to its unset state; zero centers are the signal GetBoundingRect uses
        /// to adopt the shape's own center.
        /// </summary>
        void Init()
        {
            base.m_strElementName = "solidpolyline";
            base.m_strElementFriendName = "手写";
            base.m_ElementType = SvgElement.SvgElementType.typeSolidPolyline;

            // for rubber 
            pointArray = null;
            pointArray0 = null;
            bRubber = false;

            this.initLink();

            // 中心点与旋转中心点应该分开计算
            this.m_nXCenter = this.m_nXCenter0 = 0.0f;
            this.m_nYCenter = this.m_nYCenter0 = 0.0f;
            this.m_nXRotateCenter = this.m_nXRotateCenter0 = 0.0f;
            this.m_nYRotateCenter = this.m_nYRotateCenter0 = 0.0f;

            // Registers the attributes that SvgEnd writes and FinishEleAttr reads back.
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Points, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);
        }

        /// <summary>
        /// Eraser step: every non-empty point inside a square around pt becomes PointF.Empty and
        /// bRubber is set, so DrawShape starts splitting the line. pt is compared directly with
        /// pointArray, so it must be in the same center-relative coordinates.
        /// </summary>
        public void ProcessRubberOper(Point pt, int nWidth)
        {

            // nWidth is a half size with a floor of 10; for example 4 becomes 10, giving a 20 by
            // 20 square centered on pt.
            if (nWidth < 10)
            {
                nWidth = 10;
            }
            RectangleF rect = new RectangleF(pt.X - nWidth, pt.Y - nWidth, 2 * nWidth, 2 * nWidth);

            int nCount = pointArray.Length;

            for (int i = 0; i < nCount; i++)
            {
                if (!pointArray[i].IsEmpty)
                {
                    // 取点集中的点与rect比较,如果碰到则将该点置空点
                    if (rect.Contains(pointArray[i]))
                    {
                        pointArray[i] = Point.Empty;
                        bRubber = true;
                    }
                }
            }

        }

        /// <summary>
        /// Draws in center-relative coordinates: the graphics transform maps the local origin to
        /// the center and, when rotated, turns the drawing about the rotation center.
        /// </summary>
        public override void DrawShape(Graphics g)
        {

            if (m_bRotated)
            {
                // With the appended order, a local point p ends at rotate(p + center -
                // rotateCenter) + rotateCenter, which is a rotation by m_nRotateAngle about the
                // rotation center in drawing coordinates.
                g.TranslateTransform(this.m_nXCenter - this.m_nXRotateCenter, this.m_nYCenter - this.m_nYRotateCenter);
                g.RotateTransform(this.m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(this.m_nXRotateCenter , this.m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                g.TranslateTransform(this.m_nXCenter, this.m_nYCenter);
            }

            // Transforming the local origin gives where the center actually lands on the surface,
            // rotation included; it is kept in m_nXRealCenter and m_nYRealCenter.
            PointF[] pts = new PointF[1];
            pts[0].X = pts[0].Y = 0.0f;
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(pts);
            }
            m_nXRealCenter = pts[0].X;
            m_nYRealCenter = pts[0].Y;

            // The stroke is drawn red with a round pen of width 20 whatever the Stroke attribute
            // holds; only its alpha comes from m_nStrokeOpacity.
            Color cr = Color.FromArgb(this.m_nStrokeOpacity, Color.Red);
            Pen pen = new Pen(cr, 20.0f);
            pen.StartCap = LineCap.Round;
            pen.EndCap = LineCap.Round;
            pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

            // Fill alpha comes from m_nFillOpacity; a Transparent fill skips FillPolygon entirely.
            Brush brush = new SolidBrush(Color.FromArgb(this.m_nFillOpacity, this.Fill));

            // for rubber operation
            if (bRubber)
            {
                // 如果出现Empty点，说明多段线断开
                int nCount = pointArray.Length;
                PointF ptrTemp = PointF.Empty;
                int nStart = 0;
                int i;
           
                // Each empty point ends a run; runs of at least two points are filled and stroked,
                // and shorter ones are dropped. For example [A, B, E, C, D, F, E, G] with E empty
                // draws A-B and C-D-F and skips the lone G.
                for (i = 0; i < nCount; i++)
                {
                    ptrTemp = pointArray[i];
                    if (ptrTemp.IsEmpty)
                    {
                        if (i > nStart + 1)
                        {
                            PointF[] pTemp = new PointF[i - nStart];
                            for (int j = 0; j < pTemp.Length; j++)
                            {
                                pTemp[j] = pointArray[nStart + j];
                            }

                            if (this.Fill != Color.Transparent)
                            {
                                g.FillPolygon(brush, pTemp);
                            }

                            g.DrawLines(pen, pTemp);
                        }

                        // The next run starts after the break marker, so consecutive markers only
                        // produce zero-length runs that the check above ignores.
                        nStart = i + 1;

                    }
                }

                // The loop ends with i equal to the point count, so this draws the last run, which
                // has no trailing marker.
                if (i > nStart + 1)
                {
                    PointF[] pTemp = new PointF[i - nStart];
                    for (int j = 0; j < pTemp.Length; j++)
                    {
                        pTemp[j] = pointArray[nStart + j];
                    }

                    if (this.Fill != Color.Transparent)
                    {
                        g.FillPolygon(brush, pTemp);
                    }

                    g.DrawLines(pen, pTemp);
                }

            }
            else
            {
                // Without erasing, the whole point array is one polyline.
                if (this.Fill != Color.Transparent)
                {
                    g.FillPolygon(brush, this.pointArray);
                }
                g.DrawLines(pen, this.pointArray);
            }

            pen.Dispose();
           
            brush.Dispose();

            // When selected, the transform is left in place for DrawSelectedMark to draw the
            // handles in the same local space; otherwise it is reset here.
            if (this.m_bSelected)
            {
                this.DrawSelectedMark(g, false);
            }
            else
            {
                g.ResetTransform();
            }
        }
        

        /// <summary>
        /// Resizes from the dragged point as if it were the bottom-right corner, keeping the
        /// top-left corner fixed; size and points are recomputed from the baseline fields, so the
        /// result depends only on the latest pointer position.
        /// </summary>
        public override bool SvgStretch(PointF point)
        {
            if (!base.SvgStretch(point))
            {
                return false;
            }

            // 如果已经存在了旋转，则先重置旋转
            if (this.m_nXCenter != this.m_nXRotateCenter || this.m_nYCenter != this.m_nYRotateCenter)
            {
                this.ResetRotateCenter();
            }

            PointF pt = TranslatePointToCenterRaw(point);

            // The differences compare pt with half the baseline size. Example: baseline width 100
            // and pt.X 70 give nXdiff 20 and a new width 120; the center later moves by 10 so the
            // left edge stays put.
            float nXdiff = pt.X - this.nWidth0 / 2.0f;
            float nYdiff = pt.Y - this.nHeight0 / 2.0f;
            float nWidth1 = this.nWidth0 + nXdiff;
            float nHeight1 = this.nHeight0 + nYdiff;

            // When either dimension shrinks, the drag is rejected if either new dimension would be
            // 8 or less.
            if (nXdiff < 0 || nYdiff < 0)
            {
                if (nWidth1 <= 8 || nHeight1 <= 8)
                {
                    return false;
                }
            }

            float nMoveX = 0.0f;
            float nMoveY = 0.0f;

            // 重新确定图象的中心点
            if (this.m_bRotated)
            {
                // The size change is in the shape's own axes, so it is rotated by the baseline
                // angle into drawing axes before moving the center.
                double nAng = this.m_nRotateAngle0 * Math.PI / 180;
                double dX = nXdiff * Math.Cos(nAng) - nYdiff * Math.Sin(nAng);
                double dY = nYdiff * Math.Cos(nAng) + nXdiff * Math.Sin(nAng);
                nMoveX = (float)dX;
                nMoveY = (float)dY;
            }
            else
            {
                nMoveX = nXdiff;
                nMoveY = nYdiff;
            }

            // Center and rotation center move by half the change from their baselines, which keeps
            // the opposite corner fixed.
            this.m_nXCenter = this.m_nXCenter0 + nMoveX / 2.0f;
            this.m_nYCenter = this.m_nYCenter0 + nMoveY / 2.0f;
            this.m_nXRotateCenter = this.m_nXRotateCenter0 + nMoveX / 2.0f;
            this.m_nYRotateCenter = this.m_nYRotateCenter0 + nMoveY / 2.0f;

            // 更新宽度与高度信息

            nWidth = nWidth1;
            nHeight = nHeight1;

            // Scale factors relative to the baseline; 120 over 100 gives 1.2.
            float nXWidth = this.nWidth / this.nWidth0;
            float nYHeight = this.nHeight / this.nHeight0;

            // 首先缩放点，然后对点进行平滑处理
            PointF[] arrPts = new PointF[pointArray0.Length * 3 + 16];

            // The first point is copied unsmoothed; it also starts the in-place scaled copy in
            // pointArray that the spline below reads from.
            pointArray[0].X = arrPts[0].X = (float)(nXWidth * pointArray0[0].X);
            pointArray[0].Y = arrPts[0].Y = (float)(nYHeight * pointArray0[0].Y);


            int count = 1;
            for (int i = 1; i < pointArray0.Length; i++)
            {
                // pointArray[i-1] and pointArray[i-2] were scaled on earlier passes, so the spline
                // uses the new size.
                pointArray[i].X = (float)(nXWidth * pointArray0[i].X);
                pointArray[i].Y = (float)(nYHeight * pointArray0[i].Y);
                // Near an eraser break, meaning this point or either of the two before it is
                // empty, the point is copied as is (an empty one stays empty) so the spline never
                // blends across a gap.
                if (bRubber && (pointArray0[i].IsEmpty || pointArray0[i - 1].IsEmpty || (i > 1 && pointArray0[i - 2].IsEmpty)))
                {
                    arrPts[count] = pointArray0[i].IsEmpty ? PointF.Empty : pointArray[i];
                    count++;
                    continue;
                }

                double d = (pointArray[i].X - pointArray[i - 1].X) * (pointArray[i].X - pointArray[i - 1].X) +
                    (pointArray[i].Y - pointArray[i - 1].Y) * (pointArray[i].Y - pointArray[i - 1].Y);

                // The segment length, halved and clamped to 2..4, sets the sub-step count k; a
                // 10-unit segment gives k = 4 and inserts 3 points, while a 3-unit one gives k = 2
                // and inserts 1.
                int k = (int)Math.Sqrt(d);

                k /= 2;

                if (k <= 1)
                {
                    k = 2;
                }

                if (k > 4)
                    k = 4;

                float dist = 1.0f / k;
                float k1, k2, k3;



                // Uniform quadratic B-spline: weights (1-t)^2/2, (-2t^2+2t+1)/2 and t^2/2 over
                // points i-2, i-1 and i, which sum to 1; at t = 0.5 they are 0.125, 0.75 and
                // 0.125. Only these samples are added, so the original vertices are replaced by
                // points of the smoothed curve.
                for (int j = 1; j < k; j++)
                {
                    float t = j * dist;
                    float t2 = t * t;

                    k1 = (t2 - 2 * t + 1) / 2;
                    k2 = t - t2 + 0.5f;
                    k3 = t2 / 2;

                    float x, y;

                    // The second point has no i-2, so the first point is weighted twice.
                    if (i == 1)
                    {
                        x = k1 * pointArray[i - 1].X + k2 * pointArray[i - 1].X + k3 * pointArray[i].X;
                        y = k1 * pointArray[i - 1].Y + k2 * pointArray[i - 1].Y + k3 * pointArray[i].Y;
                    }
                    else
                    {
                        x = k1 * pointArray[i - 2].X + k2 * pointArray[i - 1].X + k3 * pointArray[i].X;
                        y = k1 * pointArray[i - 2].Y + k2 * pointArray[i - 1].Y + k3 * pointArray[i].Y;
                    }

                    arrPts[count] = new PointF(x, y);
                    count++;
                }

            }

            // pointArray now holds the smoothed result, usually longer than pointArray0; SvgEnd
            // later resizes the baseline to match.
            this.pointArray = new PointF[count];

            for (int i = 0; i < count; i++)
            {
                this.pointArray[i] = arrPts[i];
            }

            // The box is rebuilt around the origin and grown by half the stroke; the rotate handle
            // sits above the top edge, the resize handle just outside the bottom-right corner, and
            // the link box at the bottom-left.
            this.m_rectBounding = new RectangleF(-this.nWidth / 2.0f, -this.nHeight / 2.0f, this.nWidth, this.nHeight);
            this.m_rectBounding.Inflate(this.nStrokeWidth / 2.0f, this.nStrokeWidth / 2.0f);
            float pointX = -this.m_nRotateCircleRadius;
            float pointY = (-this.m_nRotateCircleHeight - 2.0f * this.m_nRotateCircleRadius) - this.nHeight / 2.0f;
            this.m_rectMidtop = new RectangleF(pointX, pointY, 2.0f * this.m_nRotateCircleRadius, 2.0f * this.m_nRotateCircleRadius);
            pointX = this.nWidth / 2.0f;
            pointY = this.nHeight / 2.0f;
            this.m_rectRightbottom = new RectangleF(pointX, pointY, 2.0f * this.m_nRotateCircleRadius, 2.0f * this.m_nRotateCircleRadius);
            pointX = -(this.nWidth - this.nStrokeWidth) / 2.0f;
            pointY = (this.nHeight - this.nStrokeWidth) / 2.0f;
            this.m_rectLink = new RectangleF(pointX, pointY - this.m_nLinkRectangleLen, this.m_nLinkRectangleLen, this.m_nLinkRectangleLen);

            return true;
        }

        /// <summary>
        /// Proportional resize by dXref and dYref applied to the baseline size and points, without
        /// smoothing or moving the center. It is rejected if either resulting dimension would
        /// exceed 4000; a 500-wide baseline allows factors up to 8.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            if (this.nWidth0 * dXref > 4000 ||
                this.nHeight0 * dYref > 4000)
            {
                return false;
            }

            this.nWidth = (float)(this.nWidth0 * dXref);
            this.nHeight = (float)(this.nHeight0 * dYref);

            float nXWidth = 0;
            float nYHeight = 0;
            for (int i = 0; i < this.pointArray.Length; i++)
            {
                nXWidth = (float)(dXref * this.pointArray0[i].X);
                nYHeight = (float)(dYref * this.pointArray0[i].Y);
                this.pointArray[i] = new PointF(nXWidth, nYHeight);
            }

            // Same box and handle layout as in SvgStretch.
            this.m_rectBounding = new RectangleF(-this.nWidth / 2.0f, -this.nHeight / 2.0f, this.nWidth, this.nHeight);
            this.m_rectBounding.Inflate(this.nStrokeWidth / 2.0f, this.nStrokeWidth / 2.0f);
            float pointX = -this.m_nRotateCircleRadius;
            float pointY = (-this.m_nRotateCircleHeight - 2.0f * this.m_nRotateCircleRadius) - this.nHeight / 2.0f;
            this.m_rectMidtop = new RectangleF(pointX, pointY, 2.0f * this.m_nRotateCircleRadius, 2.0f * this.m_nRotateCircleRadius);
            pointX = this.nWidth / 2.0f;
            pointY = this.nHeight / 2.0f;
            this.m_rectRightbottom = new RectangleF(pointX, pointY, 2.0f * this.m_nRotateCircleRadius, 2.0f * this.m_nRotateCircleRadius);
            pointX = -(this.nWidth - this.nStrokeWidth) / 2.0f;
            pointY = (this.nHeight - this.nStrokeWidth) / 2.0f;
            this.m_rectLink = new RectangleF(pointX, pointY - this.m_nLinkRectangleLen, this.m_nLinkRectangleLen, this.m_nLinkRectangleLen);
            return true;
        }

        /// <summary>
        /// Reads space-separated "x,y" tokens into both pointArray and pointArray0. Tokens without
        /// a comma are skipped, and a token whose numbers fail to parse is reported in a message
        /// box and dropped; for example "10,20  30,40 x" yields two points.
        /// </summary>
        public void ParsePointsData(string sPoints)
        {
            string strPoints = sPoints;
            strPoints = strPoints.Trim();
            string[] vals = strPoints.Split(new char[] { ' ' });
            ArrayList arr = new ArrayList();
            foreach (string sOrg in vals)
            {
                string s = sOrg.Trim();
                if (s == "")
                {
                    continue;
                }

                int nIndex = s.IndexOf(',');
                if (nIndex != -1)
                {
                    string sx = s.Substring(0, nIndex);
                    string sy = s.Substring(nIndex + 1, s.Length - nIndex - 1);
                    try
                    {
                        float fx = SvgDoc.ParseFloat(sx, SvgElement.localFormatProvider);
                        float fy = SvgDoc.ParseFloat(sy, SvgElement.localFormatProvider);
                        PointF pt = new PointF(fx, fy);
                        arr.Add(pt);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }

            int nCount = arr.Count;

            this.pointArray = new PointF[nCount];
            this.pointArray0 = new PointF[nCount];


            for (int i = 0; i < nCount; i++)
            {
                // PointF is a struct, so the baseline gets independent copies.
                this.pointArray[i] = (PointF)(arr[i]);
                this.pointArray0[i] = this.pointArray[i];
            }
        }

        /// <summary>
        /// Computes the extent of the points, sets the current and baseline size, and shifts every
        /// point so the extent's center becomes the local origin. Example: (10,20) and (50,60) with
        /// stroke 4 give a 44 by 44 size, center (30,40), and local points (-20,-20) and (20,20).
        /// Does nothing for an empty array.
        /// </summary>
        public void GetBoundingRect()
        {
            if (this.pointArray.Length <= 0)
            {
                return;
            }

            // 确定宽度与高度
            PointF pt = this.pointArray[0];
            this.m_rectBounding = new RectangleF(pt.X, pt.Y, 0.0f, 0.0f);

            for (int i = 1; i < this.pointArray.Length; i++)
            {
                pt = this.pointArray[i];
                this.m_rectBounding = RectangleF.FromLTRB(Math.Min(this.m_rectBounding.Left, pt.X),
                    Math.Min(m_rectBounding.Top, pt.Y),
                    Math.Max(this.m_rectBounding.Right, pt.X),
                    Math.Max(this.m_rectBounding.Bottom, pt.Y));

            }
            // Half the stroke is added on each side so the size covers the drawn line.
            this.m_rectBounding.Inflate(this.nStrokeWidth / 2, this.nStrokeWidth / 2);

            this.nWidth = this.m_rectBounding.Width;
            this.nHeight = this.m_rectBounding.Height;
            this.nWidth0 = this.nWidth;
            this.nHeight0 = this.nHeight;

            this.m_nXRealCenter = this.m_rectBounding.Left + this.m_rectBounding.Width / 2.0f;
            this.m_nYRealCenter = this.m_rectBounding.Top + this.m_rectBounding.Height / 2.0f;


            // Both arrays are shifted together, keeping the baseline equal to the current points;
            // ParsePointsData creates them with the same length.
            for (int i = 0; i < this.pointArray.Length; i++)
            {
                this.pointArray0[i].X = this.pointArray0[i].X - this.m_nXRealCenter;
                this.pointArray0[i].Y = this.pointArray0[i].Y - this.m_nYRealCenter;

                this.pointArray[i].X = this.pointArray[i].X - this.m_nXRealCenter;
                this.pointArray[i].Y = this.pointArray[i].Y - this.m_nYRealCenter;
            }


            // 如果没有设置中心点与旋转中心点，则自动设置为图形的中心点
            if (this.m_nXCenter == 0.0f && this.m_nYCenter == 0.0f)
            {
                this.m_nXCenter = this.m_nXRealCenter;
                this.m_nYCenter = this.m_nYRealCenter;
                this.m_nXCenter0 = this.m_nXCenter;
                this.m_nYCenter0 = this.m_nYCenter;
            }

            // The rotation center defaults to the center, so an unrotated shape turns about its
            // middle.
            if (this.m_nXRotateCenter == 0.0f && this.m_nYRotateCenter == 0.0f)
            {
                this.m_nXRotateCenter = this.m_nXCenter;
                this.m_nYRotateCenter = this.m_nYCenter;
                this.m_nXRotateCenter0 = this.m_nXRotateCenter;
                this.m_nYRotateCenter0 = this.m_nYRotateCenter;
            }

            // The stored box is re-centered on the origin and inflated again by half the stroke,
            // on top of the stroke already counted in nWidth and nHeight.
            this.m_rectBounding = RectangleF.FromLTRB(-nWidth / 2.0f, -nHeight / 2.0f, nWidth / 2.0f, nHeight / 2.0f);
            this.m_rectBounding.Inflate(this.nStrokeWidth / 2.0f, this.nStrokeWidth / 2.0f);
            float pointX = -this.m_nRotateCircleRadius;
            float pointY = (-this.m_nRotateCircleHeight - 2.0f * this.m_nRotateCircleRadius) - this.nHeight / 2.0f;
            this.m_rectMidtop = new RectangleF(pointX, pointY, 2.0f * this.m_nRotateCircleRadius, 2.0f * this.m_nRotateCircleRadius);
            pointX = this.nWidth / 2.0f;
            pointY = this.nHeight / 2.0f;
            this.m_rectRightbottom = new RectangleF(pointX, pointY, 2.0f * this.m_nRotateCircleRadius, 2.0f * this.m_nRotateCircleRadius);
            pointX = -(this.nWidth - this.nStrokeWidth) / 2.0f;
            pointY = (this.nHeight - this.nStrokeWidth) / 2.0f;
            this.m_rectLink = new RectangleF(pointX, pointY - this.m_nLinkRectangleLen, this.m_nLinkRectangleLen, this.m_nLinkRectangleLen);
        }

        /// <summary>
        /// Scales the center, the rotation center, the size and the center-relative points
        /// together, then commits through SvgEnd so the baselines and attributes follow.
        /// </summary>
        public override bool SvgScale(float scaleX, float scaleY)
        {
            this.m_nXCenter *= scaleX;
            this.m_nYCenter *= scaleY;
            this.m_nXRotateCenter *= scaleX;
            this.m_nYRotateCenter *= scaleY;
            this.nWidth *= scaleX;
            this.nHeight *= scaleY;
            for (int i = 0; i < this.pointArray.Length; i++)
            {
                this.pointArray[i].X *= scaleX;
                this.pointArray[i].Y *= scaleY;
            }
            this.SvgEnd();
            return true;
        }

        /// <summary>
        /// Commits the current state as the new baseline and writes it back to the attributes;
        /// later stretches measure from here.
        /// </summary>
        public override bool SvgEnd()
        {
            this.m_nXCenter0 = this.m_nXCenter;
            this.m_nYCenter0 = this.m_nYCenter;
            this.m_nXRotateCenter0 = this.m_nXRotateCenter;
            this.m_nYRotateCenter0 = this.m_nYRotateCenter;
            this.m_nRotateAngle0 = this.m_nRotateAngle;


            this.nWidth0 = this.nWidth;
            this.nHeight0 = this.nHeight;

            // A smoothing stretch can change the point count, so the baseline array is reallocated
            // to match.
            if (this.pointArray0.Length != this.pointArray.Length)
            {
                this.pointArray0 = new PointF[this.pointArray.Length];
            }

            for (int i = 0; i < this.pointArray.Length; i++)
            {
                this.pointArray0[i] = this.pointArray[i];
            }

            float x = 0;
            float y = 0;

            string sPoints = "";
            // Points are written in absolute coordinates by adding the center; with center
            // (100,50), a local point (-20,5) is written as 80 and 55 with two decimals.
            for (int i = 0; i < this.pointArray.Length; i++)
            {
                x = this.pointArray[i].X + this.m_nXCenter;
                y = this.pointArray[i].Y + this.m_nYCenter;

                sPoints += x.ToString("f2", SvgElement.localFormatProvider);
                sPoints += ",";
                sPoints += y.ToString("f2", SvgElement.localFormatProvider);
                sPoints += " ";
            }

            // Trim drops the trailing space after the last pair.
            sPoints = sPoints.Trim();

            this.Points = sPoints;

            this.SetTransformData();

            this.CX = this.m_nXCenter.ToString("f2", SvgElement.localFormatProvider);
            this.CY = this.m_nYCenter.ToString("f2", SvgElement.localFormatProvider); 
            this.RX = this.m_nXRotateCenter.ToString("f2", SvgElement.localFormatProvider); 
            this.RY = this.m_nYRotateCenter.ToString("f2", SvgElement.localFormatProvider);

            base.SvgEnd();
            return true;
        }

        /// <summary>
        /// Builds the geometry from the loaded attributes. It parses the points, applies the
        /// transform, takes any center values given as text, converts them when the root asks, and
        /// then centers the points with GetBoundingRect. The baselines are set last, so a fresh
        /// load starts with no pending stretch.
        /// </summary>
        public override void FinishEleAttr()
        {
            base.FinishEleAttr();

            this.ParsePointsData(Points);

            // 解析变换（Transform）信息
            this.ParseTransformData(this.Transform);

            // Empty center text leaves the existing value in place; a zero left from Init is later
            // replaced by GetBoundingRect with the shape's own center.
            if (this.CX.Length > 0)
            {
                this.m_nXCenter = SvgDoc.ParseFloat(this.CX, SvgElement.localFormatProvider);
            }
            if (this.CY.Length > 0)
            {
                this.m_nYCenter = SvgDoc.ParseFloat(this.CY, SvgElement.localFormatProvider);
            }
            if (this.RX.Length > 0)
            {
                this.m_nXRotateCenter = SvgDoc.ParseFloat(this.RX, SvgElement.localFormatProvider);
            }
            if (this.RY.Length > 0)
            {
                this.m_nYRotateCenter = SvgDoc.ParseFloat(this.RY, SvgElement.localFormatProvider);
            }

            // When the root asks for conversion, x maps to x * xRatio + m_nXDiff * (xRatio - 1), a
            // scaling about -m_nXDiff, and y is only scaled. For xRatio 2 and m_nXDiff 10, x = 5
            // becomes 20.
            if (m_doc.GetSvgRoot().m_bConvert)
            {
                float xRatio = m_doc.GetSvgRoot().m_nXRatio;
                float yRatio = m_doc.GetSvgRoot().m_nYRatio;

                this.m_nXCenter = this.m_nXCenter * xRatio + (SvgElement.m_nXDiff * xRatio - SvgElement.m_nXDiff);
                this.m_nYCenter *= yRatio;


                this.m_nXRotateCenter = this.m_nXRotateCenter * xRatio + (SvgElement.m_nXDiff * xRatio - SvgElement.m_nXDiff);
                this.m_nYRotateCenter *= yRatio;

                this.nWidth *= xRatio;
                this.nHeight *= yRatio;


                // The points are still absolute here, so the same mapping applies to them as to
                // the centers.
                for (int i = 0; i < this.pointArray.Length; i++)
                {
                    this.pointArray[i].X = this.pointArray[i].X * xRatio + (SvgElement.m_nXDiff * xRatio - SvgElement.m_nXDiff);
                    this.pointArray[i].Y *= yRatio;
                    this.pointArray0[i].X = this.pointArray0[i].X * xRatio + (SvgElement.m_nXDiff * xRatio - SvgElement.m_nXDiff);
                    this.pointArray0[i].Y *= yRatio;
                }

                float x = 0;
                float y = 0;

                // The converted points are written back without adding the center, since they are
                // still absolute.
                string sPoints = "";
                for (int i = 0; i < this.pointArray.Length; i++)
                {
                    x = this.pointArray[i].X;
                    y = this.pointArray[i].Y;

                    sPoints += x.ToString("f2", SvgElement.localFormatProvider);
                    sPoints += ",";
                    sPoints += y.ToString("f2", SvgElement.localFormatProvider);
                    sPoints += " ";
                }

                sPoints = sPoints.Trim();

                this.Points = sPoints;
                this.m_nXRotateCenter0 = this.m_nXRotateCenter;
                this.m_nYRotateCenter0 = this.m_nYRotateCenter;
                this.SetTransformData();
                this.CX = this.m_nXCenter.ToString("f2", SvgElement.localFormatProvider);
                this.CY = this.m_nYCenter.ToString("f2", SvgElement.localFormatProvider);
                this.RX = this.m_nXRotateCenter.ToString("f2", SvgElement.localFormatProvider);
                this.RY = this.m_nYRotateCenter.ToString("f2", SvgElement.localFormatProvider);

                this.m_nXRotateCenter0 = this.m_nXRotateCenter;
                this.m_nYRotateCenter0 = this.m_nYRotateCenter;
                this.m_nRotateAngle0 = this.m_nRotateAngle;

                this.SetTransformData();
            }

            // GetBoundingRect runs after the conversion so the centering and size use the
            // converted coordinates.
            this.GetBoundingRect();

            // Baselines are taken after GetBoundingRect, which may have filled in the centers.
            this.m_nXCenter0 = this.m_nXCenter;
            this.m_nYCenter0 = this.m_nYCenter;
            this.m_nXRotateCenter0 = this.m_nXRotateCenter;
            this.m_nYRotateCenter0 = this.m_nYRotateCenter;
        }

        /// <summary>
        /// Hit test. When selected, the base class handles it alone. Otherwise, a base miss on a
        /// transparent-fill shape falls back to checking whether any baseline point lies inside a
        /// 16 by 16 square around the pointer, so a click away from every point returns
        /// ppUndefined.
        /// </summary>
        public override SvgElement.PointPosition SearchPoint(PointF point)
        {
            if (this.m_bSelected)
            {
                return base.SearchPoint(point);
            }
            SvgElement.PointPosition ppRet = base.SearchPoint(point);
            PointF tempPt = TranslatePointToCenter(point);
            if (ppRet == SvgElement.PointPosition.ppUndefined)
            {
                if (this.Fill == Color.Transparent)
                {
                    RectangleF rectSearch = new RectangleF(tempPt.X - 8, tempPt.Y - 8, 16, 16);

                    for (int i = 0; i < this.pointArray0.Length; i++)
                    {
                        if (rectSearch.Contains(this.pointArray0[i]))
                        {
                            return SvgElement.PointPosition.ppSelect;
                        }
                    }

                    return SvgElement.PointPosition.ppUndefined;
                }
            }
            return ppRet;
        }

        /// <summary>
        /// Packs the editable state as "transform:CX CY RX RY fill stroke strokeWidth:points", with
        /// the colors as signed ARGB integers; SetMayModifyAttribute reads the same layout.
        /// </summary>
        public override string GetMayModifyAttribute()
        {
            string sRet = this.Transform;

            sRet = sRet + ":" + CX + " ";
            sRet = sRet + CY + " ";
            sRet = sRet + RX + " ";
            sRet = sRet + RY + " ";
            sRet = sRet + Fill.ToArgb().ToString() + " ";
            sRet = sRet + Stroke.ToArgb().ToString() + " ";
            sRet += StrokeWidth;

            sRet = sRet + ":" + this.Points;
            return sRet;
        }

        /// <summary>
        /// Restores a string from GetMayModifyAttribute. It needs exactly three colon-separated
        /// parts, so a colon inside any field makes it return without changes. The transform is
        /// applied before the middle part is checked, so fewer than seven middle values leave only
        /// the transform changed. FinishEleAttr then rebuilds the geometry and SvgEnd commits it.
        /// </summary>
        public override void SetMayModifyAttribute(string attr)
        {
            string[] vals;

            vals = attr.Split(':');
            if (vals.Length != 3)
            {
                return;
            }

            this.ParseTransformData(vals[0]);
            this.Transform = vals[0];

            string[] vals1 = vals[1].Split(' ');

            if (vals1.Length < 7)
            {
                return;
            }
            CX = vals1[0];
            CY = vals1[1];
            RX = vals1[2];
            RY = vals1[3];
            // Colors come back through int.Parse of the ARGB value, so a non-numeric field throws
            // here.
            this.Fill = Color.FromArgb(int.Parse(vals1[4], SvgElement.localFormatProvider));
            this.Stroke = Color.FromArgb(int.Parse(vals1[5], SvgElement.localFormatProvider));
            StrokeWidth = vals1[6];

            this.Points = vals[2];

            this.FinishEleAttr();
            this.SvgEnd();

        }

        /// <summary>
        /// Returns a new PathInfoSolidPolyline built from this element on every call.
        /// </summary>
        public override PathInfo GetPathInfo()
        {
            PathInfo p = new PathInfoSolidPolyline(this);
            return p;
        }
    }
}
