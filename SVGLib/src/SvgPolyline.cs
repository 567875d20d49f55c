/*
 * Models an editable polyline shape whose points are stored relative to a center, with a working
 * copy (pointArray, nWidth, nHeight) and a baseline copy (pointArray0, nWidth0, nHeight0).
 * FinishEleAttr parses the Points, transform and center attributes, optionally converts them by
 * the root's ratios, and then calls GetBoundingRect to re-center the points and build the handle
 * rectangles. Interactive edits (stretch, scale, erasing) derive the working values from the
 * baseline. SvgEnd then commits them to the baseline and writes Points, CX, CY, RX and RY back as
 * text. DrawShape renders the working points under a center and rotation transform. The remaining
 * members serialize state for undo and animate the shape being drawn.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace SVGLib {
   
    public class SvgPolyline : SvgBasicShape {

        /// <summary>
        /// Replay sets this to true when it replays a ModifyAttribute operation.
        /// </summary>
        public bool m_bReplayFlags;

        /// <summary>
        /// Working points that DrawShape draws. After GetBoundingRect they are relative to
        /// (m_nXCenter, m_nYCenter). Once bRubber is set, empty (0,0) entries mark erased points
        /// and act as breaks between runs.
        /// </summary>
        public PointF[] pointArray;
        /// <summary>
        /// Current extent. GetBoundingRect sets it from the point bounds inflated by half the
        /// stroke width on each side.
        /// </summary>
        public float nWidth, nHeight;
        /// <summary>
        /// Init clears this and ProcessRubberOper sets it. While it is true, DrawShape draws runs
        /// between empty points instead of one continuous line.
        /// </summary>
        public bool bRubber;

        /// <summary>
        /// Baseline points at the last commit. SvgStretch and SvgStretch0 scale from these,
        /// SearchPoint hit-tests against them, and SvgEnd refreshes them from pointArray.
        /// </summary>
        public PointF[] pointArray0;
        /// <summary>
        /// Baseline extent. Stretch ratios are computed against these values, and SvgEnd copies
        /// nWidth and nHeight into them.
        /// </summary>
        public float nWidth0, nHeight0;

        /// <summary>
        /// Text of the form "x,y x,y ...". SvgEnd writes absolute coordinates (relative point plus
        /// center) with two decimals. ParsePointsData also accepts x and y as separate
        /// space-delimited tokens.
        /// </summary>
        [Browsable(false)]
        [Description("The points that make up the polygon. All coordinate values are in the user coordinate system.")]
        [Category("(Specific)")]
        public string Points {
            get {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Points);
            }
            set {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Points, value);
            }
        }

        /// <summary>
        /// Holds m_nXCenter as text with two decimals. FinishEleAttr reads it back only when it is
        /// non-empty.
        /// </summary>
        [Category("(Specific)")]
        [Browsable(false)]
        [Description("The x-axis coordinate of the center of the polyline.")]
        public string CX {
            get {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);
            }
            set {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value);
            }
        }

        [Description("The y-axis coordinate of the center of the polyline.")]
        [Category("(Specific)")]
        [Browsable(false)]
        public string CY {
            get {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);
            }
            set {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value);
            }
        }

        /// <summary>
        /// Despite the description, SvgEnd stores m_nXRotateCenter here, and FinishEleAttr reads it
        /// back into the rotation center.
        /// </summary>
        [Browsable(false)]
        [Category("(Specific)")]
        [Description("The x-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
        public string RX {
            get {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX);
            }
            set {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value);
            }
        }

        /// <summary>
        /// Holds m_nYRotateCenter in the same way RX holds the x coordinate.
        /// </summary>
        [Browsable(false)]
        [Description("The y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
        [Category("(Specific)")]
        public string RY {
            get {
                return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY);
            }
            set {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value);
            }
        }

        /// <summary>
        /// DrawShape maps this to a GDI+ DashStyle. Values it does not list fall back to Solid,
        /// which is also the default from Init.
        /// </summary>
        [Description("线型")]
        [DisplayName("线型")]
        [Category("绘制")]
        public SvgAttribute.SvgPenDashStyle PenDashStyle {
            get {
                return (SvgAttribute.SvgPenDashStyle)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle);
            }
            set {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, value);
            }
        }

        /// <summary>
        /// DrawShape maps this to Pen.StartCap. Values it does not list fall back to Round,
        /// matching the default from Init.
        /// </summary>
        [Description("笔头")]
        [Category("绘制")]
        [DisplayName("笔头")]
        public SvgAttribute.SvgPenLineCap PenStartLineCap {
            get {
                return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap);
            }
            set {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, value);
            }
        }

        [Category("绘制")]
        [Description("笔尾")]
        [DisplayName("笔尾")]
        public SvgAttribute.SvgPenLineCap PenEndLineCap {
            get {
                return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap);
            }
            set {
                SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, value);
            }
        }

        public SvgPolyline(SvgDoc doc)
            : base(doc) {
            Init();
        }

        /// <summary>
        /// Stores the point text without parsing it, so pointArray stays null until ParsePointsData
        /// runs, for example from FinishEleAttr. Only a non-empty transform is parsed here.
        /// </summary>
        public SvgPolyline(SvgDoc doc, string sPoints)
            : base(doc) {
            Init();
            Points = sPoints;
            if (Transform.Length > 0)
                ParseTransformData(Transform);
            if (StrokeOpacity != null && StrokeOpacity.Length > 0)
                m_nStrokeOpacity = (int)SvgDoc.ParseFloat(StrokeOpacity, localFormatProvider);
        }

        /// <summary>
        /// Registers the attributes this shape owns with their defaults and zeroes the geometry.
        /// The zero centers matter: GetBoundingRect treats a center of exactly (0,0) as unset and
        /// replaces it with the bounding-box center.
        /// </summary>
        private void Init() {
            m_strElementName = "polyline";
            m_strElementFriendName = "手写";
            m_ElementType = SvgElementType.typePolygline;
            pointArray = null;

            pointArray0 = null;
            bRubber = false;

            initLink();

            m_nXCenter = 0;
            m_nYCenter = 0;
            m_nXCenter0 = m_nYCenter0 = 0;
            m_nXRotateCenter = 0;
            m_nYRotateCenter = 0;
            m_nXRotateCenter0 = m_nYRotateCenter0 = 0;

            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Points, "");
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
            AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);

            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, SvgAttribute.SvgPenDashStyle.solid);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, SvgAttribute.SvgPenLineCap.round);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, SvgAttribute.SvgPenLineCap.round);
        }

        /// <summary>
        /// Erases every non-empty point inside a square of half-side nWidth around pt. The
        /// parameter shadows the field, and it is raised to at least 10. For example, pt (100,50)
        /// with nWidth 4 becomes 10 and gives the square (90,40)-(110,60). Contains includes the
        /// left and top edges but not the right and bottom. Erased points become (0,0), so a point
        /// that lies exactly at (0,0) is also treated as a break once bRubber is set.
        /// </summary>
        public void ProcessRubberOper(Point pt, int nWidth) {
            if (nWidth < 10) nWidth = 10;
            RectangleF rectRubber = new RectangleF(
                (float)(pt.X - nWidth),
                (float)(pt.Y - nWidth),
                (float)(2 * nWidth),
                (float)(2 * nWidth));
            int num = pointArray.Length;
            for (int i = 0; i < num; i++) {
                if (pointArray[i].IsEmpty == false && rectRubber.Contains(pointArray[i])) {
                    pointArray[i] = Point.Empty;
                    bRubber = true;
                }
            }
        }

        public override void DrawShape(Graphics g) {
            // For a rotated shape the three steps map a point p to p + center − rotateCenter,
            // rotate it by m_nRotateAngle, and add rotateCenter back. The result is the point
            // placed at the center and rotated about (m_nXRotateCenter, m_nYRotateCenter). An
            // unrotated shape only moves its origin to the center.
            if (m_bRotated == true) {
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter,
                    m_nYCenter - m_nYRotateCenter);

                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);

                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter,
                    MatrixOrder.Append);
            }
            else
                g.TranslateTransform(m_nXCenter, m_nYCenter);

            // Pushes the local origin through the current transform to get the shape center's
            // position on the device. The Graphics.Transform getter returns a new Matrix, which is
            // why it is disposed here.
            PointF[] destpoints = new PointF[1];
            destpoints[0].X = destpoints[0].Y = 0;
            using (Matrix mtx = g.Transform) {
                mtx.TransformPoints(destpoints);
            }
            m_nXRealCenter = destpoints[0].X;
            m_nYRealCenter = destpoints[0].Y;

            // The alpha comes from m_nStrokeOpacity and the RGB from Stroke. Color.FromArgb throws
            // when the alpha is outside 0–255. The width is parsed from the StrokeWidth text on
            // every draw.
            Color c = Color.FromArgb(m_nStrokeOpacity, Stroke);
            Pen pen = new Pen(c, SvgDoc.ParseFloat(StrokeWidth, localFormatProvider));

            switch (PenDashStyle) {
                case SvgAttribute.SvgPenDashStyle.solid: pen.DashStyle = DashStyle.Solid; break;
                case SvgAttribute.SvgPenDashStyle.dot: pen.DashStyle = DashStyle.Dot; break;
                case SvgAttribute.SvgPenDashStyle.dashdotdot: pen.DashStyle = DashStyle.DashDotDot; break;
                case SvgAttribute.SvgPenDashStyle.dashdot: pen.DashStyle = DashStyle.DashDot; break;
                case SvgAttribute.SvgPenDashStyle.dash: pen.DashStyle = DashStyle.Dash; break;
                default: pen.DashStyle = DashStyle.Solid; break;
            }

            // 笔头
            switch (PenStartLineCap) {
                case SvgAttribute.SvgPenLineCap.round:
                    pen.StartCap = LineCap.Round;
                    break;
                case SvgAttribute.SvgPenLineCap.square:
                    pen.StartCap = LineCap.Square;
                    break;
                case SvgAttribute.SvgPenLineCap.flat:
                    pen.StartCap = LineCap.Flat;
                    break;
                case SvgAttribute.SvgPenLineCap.triangle:
                    pen.StartCap = LineCap.Triangle;
                    break;
                case SvgAttribute.SvgPenLineCap.noAnchor:
                    pen.StartCap = LineCap.NoAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.squareAnchor:
                    pen.StartCap = LineCap.SquareAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.roundAnchor:
                    pen.StartCap = LineCap.RoundAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.diamondAnchor:
                    pen.StartCap = LineCap.DiamondAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.arrowAnchor:
                    pen.StartCap = LineCap.ArrowAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.anchorMask:
                    pen.StartCap = LineCap.AnchorMask;
                    break;
                default:
                    pen.StartCap = LineCap.Round;
                    break;
            }

            // 笔尾
            switch (PenEndLineCap) {
                case SvgAttribute.SvgPenLineCap.round:
                    pen.EndCap = LineCap.Round;
                    break;
                case SvgAttribute.SvgPenLineCap.square:
                    pen.EndCap = LineCap.Square;
                    break;
                case SvgAttribute.SvgPenLineCap.flat:
                    pen.EndCap = LineCap.Flat;
                    break;
                case SvgAttribute.SvgPenLineCap.triangle:
                    pen.EndCap = LineCap.Triangle;
                    break;
                case SvgAttribute.SvgPenLineCap.noAnchor:
                    pen.EndCap = LineCap.NoAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.squareAnchor:
                    pen.EndCap = LineCap.SquareAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.roundAnchor:
                    pen.EndCap = LineCap.RoundAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.diamondAnchor:
                    pen.EndCap = LineCap.DiamondAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.arrowAnchor:
                    pen.EndCap = LineCap.ArrowAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.anchorMask:
                    pen.EndCap = LineCap.AnchorMask;
                    break;
                default:
                    pen.EndCap = LineCap.Round;
                    break;
            }

            // Joins are always round, and no attribute controls them.
            pen.LineJoin = LineJoin.Round;

            Brush brush = new SolidBrush(Color.FromArgb(m_nFillOpacity, Fill));
            // Erased points split the line into runs, and each run of at least two points is drawn
            // on its own. For example, with [A,B,∅,C,D,F,∅,G], A–B is drawn at i=2 and iStart
            // becomes 3. C–D–F is drawn at i=6 and iStart becomes 7. After the loop i=8, and
            // because 8 > 8 is false, the lone G is skipped.
            if (bRubber == true) {
                int nNum = pointArray.Length;
                PointF lastPoint = PointF.Empty;
                int iStart = 0;
                int i = 0;
                for (; i < nNum; i++) {
                    lastPoint = pointArray[i];
                    if (lastPoint.IsEmpty) {
                        // DrawLines needs at least two points, so a single point between two
                        // erasures is dropped.
                        if (i > iStart + 1) {
                            PointF[] pl = new PointF[i - iStart];
                            for (int j = 0; j < pl.Length; j++) {
                                pl[j] = pointArray[iStart + j];
                            }
                            // A non-transparent fill closes each run as its own polygon.
                            if (Fill != Color.Transparent)
                                g.FillPolygon(brush, pl);
                            g.DrawLines(pen, pl);
                        }
                        iStart = i + 1;
                    }
                }
                // Flushes the run after the last erased point, or the whole array if none of its
                // entries is empty.
                if (i > iStart + 1) {
                    PointF[] pl = new PointF[i - iStart];
                    for (int j = 0; j < pl.Length; j++) {
                        pl[j] = pointArray[iStart + j];
                    }
                    if (Fill != Color.Transparent)
                        g.FillPolygon(brush, pl);
                    g.DrawLines(pen, pl);
                }
            }
            else {
                // The whole array goes to DrawLines, which needs at least two points. Replay and
                // DrawReplay pass prefixes of two or more points.
                if (Fill != Color.Transparent)
                    g.FillPolygon(brush, pointArray);
                g.DrawLines(pen, pointArray);
            }
            pen.Dispose();
            brush.Dispose();

            // A selected shape returns with the shape transform still set on g, so
            // DrawSelectedMark draws in the centered, rotated space. ResetTransform below runs
            // only for shapes that are not selected.
            if (m_bSelected == true) {
                DrawSelectedMark(g, false);
                return;
            }

            g.ResetTransform();
        }

        /// <summary>
        /// Resizes from the bottom-right by the pointer's distance past the baseline half-size. For
        /// example, with nWidth0 100 and pt.X 130, _x is 80 and the new width x1 is 180. The center
        /// then moves by 40, which keeps the left edge at c−50. The working points are rebuilt as a
        /// smoothed curve.
        /// </summary>
        public override bool SvgStretch(PointF point) {
            if (base.SvgStretch(point) == false)
                return false;

            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
                ResetRotateCenter();

            PointF pt = TranslatePointToCenterRaw(point);
            float _x = pt.X - nWidth0 / 2;
            float _y = pt.Y - nHeight0 / 2;

            float x1 = nWidth0 + _x;
            float y1 = nHeight0 + _y;

            // Rejects shrinking to 8 or less in either dimension. For example, nWidth0 100 with _x
            // −95 gives x1 5 and returns false. The check runs only when an offset is negative, so
            // growing is never refused here.
            if (_x < 0 || _y < 0) {
                if (x1 <= 8 ||
                    y1 <= 8) {
                    return false;
                }
            }

            float par_x = 0;
            float par_y = 0;
            // Rotates the offset by the baseline angle (degrees to radians) using (x·cos − y·sin,
            // y·cos + x·sin), so the center shift follows the shape's rotated axes.
            if (m_bRotated) {
                double tempX = (_x * Math.Cos(m_nRotateAngle0 * Math.PI / 180) -
                    _y * Math.Sin(m_nRotateAngle0 * Math.PI / 180));
                double tempY = (_y * Math.Cos(m_nRotateAngle0 * Math.PI / 180) +
                    _x * Math.Sin(m_nRotateAngle0 * Math.PI / 180));

                par_x = (float)tempX;
                par_y = (float)tempY;
            }
            else {
                par_x = _x;
                par_y = _y;
            }

            // Moving the centers by half the offset keeps the opposite corner in place.
            m_nXCenter = m_nXCenter0 + par_x / 2;
            m_nYCenter = m_nYCenter0 + par_y / 2;

            m_nXRotateCenter = m_nXRotateCenter0 + par_x / 2;
            m_nYRotateCenter = m_nYRotateCenter0 + par_y / 2;

            nWidth = x1;
            nHeight = y1;

            float xRatio = nWidth / nWidth0;
            float yRatio = nHeight / nHeight0;

            // Sized as an upper bound. The array gets the first point plus at most three curve
            // samples per later segment, and 1 + 3(n−1) is below 3n+16. This loop writes
            // pointArray by index up to pointArray0.Length, so pointArray must be at least that
            // long.
            PointF[] array = new PointF[pointArray0.Length * 3+16];
            int arrayLen;

            pointArray[0].X = array[0].X = (float)(xRatio * pointArray0[0].X);
            pointArray[0].Y = array[0].Y = (float)(yRatio * pointArray0[0].Y);
            arrayLen = 1;
            // Scales each vertex by the size ratios, then samples n−1 points of a quadratic curve
            // through the previous two vertices and this one. n is half the integer segment
            // length, clamped to 2–4. For example, a length of 5 gives n=2 and one sample at t=0.5
            // with weights 0.125, 0.75 and 0.125. A length of 20 gives n=4 and samples at t 0.25,
            // 0.5 and 0.75. Only these samples follow the first vertex in the result, not the
            // scaled vertices themselves.
            for (int i = 1; i < pointArray0.Length; i++) { 
                pointArray[i].X = (float)(xRatio * pointArray0[i].X);
                pointArray[i].Y = (float)(yRatio * pointArray0[i].Y);

                double llen = (pointArray[i].X - pointArray[i - 1].X) * (pointArray[i].X - pointArray[i - 1].X) + (pointArray[i].Y - pointArray[i - 1].Y) * (pointArray[i].Y - pointArray[i - 1].Y);
                int n = (int)Math.Sqrt(llen);
                n = n / 2;

                if (n <= 1)
                    n = 2;

                if (n > 4)
                    n = 4;

                float Det = (float)1.0 / n;

                for (int j = 1; j < n; j++) {
                    float t = j * Det;
                    float tt = t * t;
                    float k1 = (float)((tt - 2 * t + 1) / 2);
                    float k2 = (float)(t - tt + 0.5);
                    float k3 = (float)(tt / 2);

                    float px, py;
                    // The first segment has no vertex before it, so the previous point stands in
                    // for it twice.
                    if (i <= 1) {
                        px = k1 * pointArray[i - 1].X + k2 * pointArray[i - 1].X + k3 * pointArray[i].X;
                        py = k1 * pointArray[i - 1].Y + k2 * pointArray[i - 1].Y + k3 * pointArray[i].Y;
                    }
                    else {
                        px = k1 * pointArray[i - 2].X + k2 * pointArray[i - 1].X + k3 * pointArray[i].X;
                        py = k1 * pointArray[i - 2].Y + k2 * pointArray[i - 1].Y + k3 * pointArray[i].Y;
                    }
                    array[arrayLen] = new PointF(px, py);
                    arrayLen++;
                }
            }

            // The smoothed array replaces pointArray and usually differs in length from
            // pointArray0 until SvgEnd resizes the baseline.
            pointArray = new PointF[arrayLen];
            for (int i = 0; i < arrayLen; i++)
                pointArray[i] = array[i];

            // Rebuilds the bounding box and handle rectangles in the local frame centered at the
            // origin, using the same layout as GetBoundingRect.
            m_rectBounding = new RectangleF(
                -nWidth / 2,
                -nHeight / 2,
                nWidth,
                nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            float x = -m_nRotateCircleRadius;
            float y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;

            m_rectMidtop = new RectangleF(
                    x,
                    y,
                    2 * m_nRotateCircleRadius,
                    2 * m_nRotateCircleRadius);

            x = nWidth / 2;
            y = nHeight / 2;

            m_rectRightbottom = new RectangleF(
                x,
                y,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            x = -(nWidth - nStrokeWidth) / 2;
            y = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(
                x,
                y - m_nLinkRectangleLen,
                m_nLinkRectangleLen,
                m_nLinkRectangleLen);
            return true;
        }

        /// <summary>
        /// Scales the baseline points and size by the given factors without moving the center or
        /// smoothing. It refuses any result wider or taller than 4000; for example, nWidth0 1000
        /// with dXref 4.5 gives 4500 and returns false. The loop indexes pointArray0 by
        /// pointArray's length, so the baseline must be at least as long.
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref) {
            if (nWidth0 * dXref > 4000 || nHeight0 * dYref > 4000)
                return false;

            nWidth = (float)(nWidth0 * dXref);
            nHeight = (float)(nHeight0 * dYref);
            float x = 0;
            float y = 0;
            for (int i = 0; i < pointArray.Length; i++) {
                x = (float)(dXref * pointArray0[i].X);
                y = (float)(dYref * pointArray0[i].Y);
                pointArray[i] = new PointF(x, y);
            }

            m_rectBounding = new RectangleF(
                -nWidth / 2, -nHeight / 2,
                nWidth, nHeight);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            x = -m_nRotateCircleRadius;
            y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;

            m_rectMidtop = new RectangleF(x, y,
                2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            x = nWidth / 2;
            y = nHeight / 2;


            m_rectRightbottom = new RectangleF(x,
                y,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            x = -(nWidth - nStrokeWidth) / 2;
            y = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(x, y - m_nLinkRectangleLen,
                m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

        /// <summary>
        /// Builds both point arrays in absolute coordinates from the Points text. Only the space
        /// character separates tokens. A token without a comma is paired with the next such token,
        /// so "10,20 30 40" gives (10,20) and (30,40). An unpaired trailing value is dropped.
        /// </summary>
        public void ParsePointsData(string sPoints) {
            string strPoints = sPoints;
            strPoints = strPoints.Trim();

            string[] points = strPoints.Split(' ');

            ArrayList pointList = new ArrayList();
            string pendingX = null;
            foreach (string v in points) {
                string pair = v.Trim();
                if (pair != "") {
                    int commaSite = pair.IndexOf(',');
                    if (commaSite < 0) {
                        if (pendingX == null) {
                            pendingX = pair;
                            continue;
                        }
                        pair = pendingX + "," + pair;
                        pendingX = null;
                        commaSite = pair.IndexOf(',');
                    }

                    string x = pair.Substring(0, commaSite);
                    string y = pair.Substring(commaSite + 1,
                        pair.Length - commaSite - 1);

                    // When parsing throws, the message is shown and that pair is skipped, so the
                    // arrays hold only the pairs that parsed.
                    try {
                        float X = SvgDoc.ParseFloat(x, localFormatProvider);
                        float Y = SvgDoc.ParseFloat(y, localFormatProvider);
                        PointF pt = new PointF(X, Y);
                        pointList.Add(pt);
                    }
                    catch (Exception ex) {
                        MessageBox.Show(ex.Message);
                    }
                }
            }

            int num = pointList.Count;

            // Both arrays start with the same absolute coordinates, and GetBoundingRect later
            // shifts both to be center-relative.
            pointArray = new PointF[num];
            pointArray0 = new PointF[num];

            for (int i = 0; i < num; i++) {
                pointArray[i] = (PointF)pointList[i];
                pointArray0[i] = pointArray[i];
            }
        }

        /// <summary>
        /// Measures the points, sets the size and its baseline, and shifts both arrays so they are
        /// relative to the bounding-box center. For example, points (10,20) and (50,80) with stroke
        /// width 2 give bounds 9–51 by 19–81, which is 42×62, and a center of (30,50). The points
        /// become (−20,−30) and (20,30). An empty array returns before anything changes.
        /// </summary>
        public void GetBoundingRect() {
            if (pointArray.Length <= 0)
                return;
            PointF pt = pointArray[0];
            m_rectBounding = new RectangleF(pt.X, pt.Y, 0, 0);
            for (int i = 1; i < pointArray.Length; i++) {
                pt = pointArray[i];
                m_rectBounding = RectangleF.FromLTRB(
                    Math.Min(m_rectBounding.Left, pt.X),
                    Math.Min(m_rectBounding.Top, pt.Y),
                    Math.Max(m_rectBounding.Right, pt.X),
                    Math.Max(m_rectBounding.Bottom, pt.Y));
            }

            // 计算实际边界值,考虑画笔的宽度
            m_rectBounding.Inflate(nStrokeWidth / 2,
                nStrokeWidth / 2);
            nWidth = m_rectBounding.Width;
            nHeight = m_rectBounding.Height;

            nWidth0 = nWidth;
            nHeight0 = nHeight;

            m_nXRealCenter = m_rectBounding.Left + m_rectBounding.Width / 2;
            m_nYRealCenter = m_rectBounding.Top + m_rectBounding.Height / 2;

            for (int i = 0; i < pointArray.Length; i++) {
                pointArray0[i].X = pointArray0[i].X - m_nXRealCenter;
                pointArray0[i].Y = pointArray0[i].Y - m_nYRealCenter;
                pointArray[i].X = pointArray[i].X - m_nXRealCenter;
                pointArray[i].Y = pointArray[i].Y - m_nYRealCenter;
            }

            // A center of exactly (0,0) counts as unset and takes the bounding-box center. A
            // center parsed from CX and CY is kept, and the relative points are drawn around it.
            if (m_nXCenter == 0 && m_nYCenter == 0) {
                m_nXCenter = m_nXRealCenter;
                m_nYCenter = m_nYRealCenter;
                m_nXCenter0 = m_nXCenter;
                m_nYCenter0 = m_nYCenter;
            }

            // The rotation center defaults to the shape center when it is unset in the same way.
            if (m_nXRotateCenter == 0 && m_nYRotateCenter == 0) {
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
            }

            m_rectBounding = RectangleF.FromLTRB(
               -nWidth / 2,
               -nHeight / 2,
               nWidth / 2,
               nHeight / 2);
            m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

            // The rotate handle is a circle of radius m_nRotateCircleRadius centered horizontally.
            // Its bottom sits m_nRotateCircleHeight above the top edge.
            float x = -m_nRotateCircleRadius;
            float y = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;

            m_rectMidtop = new RectangleF(
                    x,
                    y,
                    2 * m_nRotateCircleRadius,
                    2 * m_nRotateCircleRadius);

            // The stretch handle's top-left corner sits on the bottom-right corner of the shape.
            x = nWidth / 2;
            y = nHeight / 2;

            m_rectRightbottom = new RectangleF(
                x,
                y,
                2 * m_nRotateCircleRadius,
                2 * m_nRotateCircleRadius);

            // The link square's bottom-left corner sits at the bottom-left of the shape, inset by
            // half the stroke width.
            x = -(nWidth - nStrokeWidth) / 2;
            y = (nHeight - nStrokeWidth) / 2;
            m_rectLink = new RectangleF(
                x,
                y - m_nLinkRectangleLen,
                m_nLinkRectangleLen,
                m_nLinkRectangleLen);

        }

        /// <summary>
        /// Scales about the document origin: the centers, the size and the relative points are all
        /// multiplied. For example, with a factor of 2, center (30,50) becomes (60,100) and point
        /// (−20,−30) becomes (−40,−60). SvgEnd then commits the result as the new baseline.
        /// </summary>
        public override bool SvgScale(float scaleX, float scaleY) {
            m_nXCenter *= scaleX;
            m_nYCenter *= scaleY;
            m_nXRotateCenter *= scaleX;
            m_nYRotateCenter *= scaleY;

            nWidth *= scaleX;
            nHeight *= scaleY;

            for (int i = 0; i < pointArray.Length; i++) {
                pointArray[i].X *= scaleX;
                pointArray[i].Y *= scaleY;
            }

            // 完成编辑操作
            SvgEnd();
            return true;
        }

        /// <summary>
        /// Commits the working state as the baseline and writes it back to the attributes. This
        /// must run after stretching before pointArray0 again matches pointArray in length.
        /// </summary>
        public override bool SvgEnd() {
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;
            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;
            nWidth0 = nWidth;
            nHeight0 = nHeight;

            if (pointArray0.Length != pointArray.Length)
                pointArray0 = new PointF[pointArray.Length];
            for (int i = 0; i < pointArray.Length; i++)
                pointArray0[i] = pointArray[i];

            // 更新point属性值
            float x = 0;
            float y = 0;
            string strPoints = "";
            // Points are written as relative point plus center, without applying rotation. For
            // example, (−20,−30) with center (30,50) gives "10.00,20.00". Rotation is carried only
            // by the transform attribute.
            for (int i = 0; i < pointArray.Length; i++) {
                x = pointArray[i].X + m_nXCenter;
                y = pointArray[i].Y + m_nYCenter;

                strPoints += x.ToString("f2", localFormatProvider) +
                    "," + y.ToString("f2", localFormatProvider) + " ";
            }
            strPoints = strPoints.Trim();

            Points = strPoints;

            //更新transform属性
            SetTransformData();

            CX = m_nXCenter.ToString("f2", localFormatProvider);
            CY = m_nYCenter.ToString("f2", localFormatProvider);

            RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
            RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
            base.SvgEnd();
            return true;
        }

        /// <summary>
        /// Loads the geometry from the attributes in order: absolute points, then the transform,
        /// then the center and rotation center when their text is non-empty.
        /// </summary>
        public override void FinishEleAttr() {
            base.FinishEleAttr();

            // 解析坐标属性值
            ParsePointsData(Points);
            ParseTransformData(Transform);

            if (CX.Length > 0)
                m_nXCenter = SvgDoc.ParseFloat(CX, localFormatProvider);

            if (CY.Length > 0)
                m_nYCenter = SvgDoc.ParseFloat(CY, localFormatProvider);

            if (RX.Length > 0)
                m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);

            if (RY.Length > 0)
                m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);

            // 转换
            if (m_doc.GetSvgRoot().m_bConvert == true) {
                // 计算比率
                float nXRatio = m_doc.GetSvgRoot().m_nXRatio;
                float nYRatio = m_doc.GetSvgRoot().m_nYRatio;

                m_nXCenter = m_nXCenter * nXRatio + (m_nXDiff * nXRatio - m_nXDiff);
                m_nYCenter = m_nYCenter * nYRatio;
                m_nXRotateCenter = m_nXRotateCenter * nXRatio + (m_nXDiff * nXRatio - m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * nYRatio;
                nWidth = nWidth * nXRatio;
                nHeight = nHeight * nYRatio;

                for (int i = 0; i < pointArray.Length; i++) {
                    pointArray[i].X = pointArray[i].X * nXRatio + (m_nXDiff * nXRatio - m_nXDiff);
                    pointArray[i].Y = pointArray[i].Y * nYRatio;

                    pointArray0[i].X = pointArray0[i].X * nXRatio + (m_nXDiff * nXRatio - m_nXDiff);
                    pointArray0[i].Y = pointArray0[i].Y * nYRatio;
                }

                // 更新point属性值
                float x = 0;
                float y = 0;
                string strPoints = "";
                // The points are still absolute at this step because GetBoundingRect has not run
                // yet, so no center is added.
                for (int i = 0; i < pointArray.Length; i++) {
                    x = pointArray[i].X;
                    y = pointArray[i].Y;

                    strPoints += x.ToString("f2", localFormatProvider) +
                        "," + y.ToString("f2", localFormatProvider) + " ";
                }
                strPoints = strPoints.Trim();

                Points = strPoints;

                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                //更新transform属性
                SetTransformData();

                CX = m_nXCenter.ToString("f2", localFormatProvider);
                CY = m_nYCenter.ToString("f2", localFormatProvider);

                RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
                RY = m_nYRotateCenter.ToString("f2", localFormatProvider);

                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                m_nRotateAngle0 = m_nRotateAngle;
                SetTransformData();
            }

            // GetBoundingRect must run after parsing, because it turns the absolute points into
            // relative ones and fills in a center that CX and CY left at zero.
            GetBoundingRect();

            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;

            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
        }

        /// <summary>
        /// A selected shape defers entirely to the base hit test for its handles. Otherwise, an
        /// unfilled shape that the base test misses is selected when any baseline point lies within
        /// 8 units of the pointer, tested with a 16×16 square in centered coordinates.
        /// </summary>
        public override PointPosition SearchPoint(PointF point) {
            if (m_bSelected == true)
                return base.SearchPoint(point);

            PointPosition pPos = base.SearchPoint(point);

            PointF pt = TranslatePointToCenter(point);

            // 对于Polyline也需要进行判断
            if (pPos == PointPosition.ppUndefined &&
                Fill == Color.Transparent) {
                RectangleF rectClosePointTest = new RectangleF(pt.X - 8,
                    pt.Y - 8, 2 * 8, 2 * 8);

                for (int i = 0; i < pointArray0.Length; i++) {
                    if (rectClosePointTest.Contains(pointArray0[i]))
                        return PointPosition.ppSelect;
                }
                return PointPosition.ppUndefined;
            }
            return pPos;
        }

        /// <summary>
        /// Serializes the state as "Transform:CX CY RX RY fillARGB strokeARGB strokeWidth:Points".
        /// SetMayModifyAttribute parses this exact layout.
        /// </summary>
        public override string GetMayModifyAttribute() {
            string str = Transform;

            str += ":";
            str += (CX + " ");
            str += (CY + " ");
            str += (RX + " ");
            str += (RY + " ");
            str += (Fill.ToArgb().ToString() + " ");
            str += (Stroke.ToArgb().ToString() + " ");
            str += StrokeWidth;
            str += (":" + Points);

            return str;
        }

        public override void SetMayModifyAttribute(String attr) {
            string[] strlist = attr.Split(':');

            // The input is ignored unless it splits into exactly three parts on ':', and the
            // fields are ignored unless there are at least seven.
            if (strlist.Length != 3)
                return;

            ParseTransformData(strlist[0]);
            Transform = strlist[0];
            string[] attributes = strlist[1].Split(' ');
            if (attributes.Length < 7)
                return;

            CX = attributes[0];
            CY = attributes[1];
            RX = attributes[2];
            RY = attributes[3];
            Fill = Color.FromArgb(int.Parse(attributes[4], localFormatProvider));
            // The parsed fill is immediately replaced with Transparent, so a restored polyline is
            // never filled.
            Fill = Color.Transparent;
            Stroke = Color.FromArgb(int.Parse(attributes[5], localFormatProvider));
            StrokeWidth = attributes[6];
            Points = strlist[2];

            // FinishEleAttr reparses and re-centers the points, and SvgEnd then commits the
            // baselines and rewrites the attributes.
            FinishEleAttr();

            SvgEnd();
        }

        /// <summary>
        /// ModifyAttribute keeps the base operation. Create, Move, Rotate and Stretch are replaced
        /// by operations that snapshot, respectively, nothing extra, the center, the angle and the
        /// current stretch point. Any other type returns what the base produced.
        /// </summary>
        public override SvgOperation GetOperation(SvgOperation.OperationType type) {
            SvgOperation pOper = base.GetOperation(type);
            if (type == SvgOperation.OperationType.OperationType_ModifyAttribute)
                return pOper;

            switch (type) {
                case SvgOperation.OperationType.OperationType_Create: {
                    SvgOperationCreate pOperCreate = new SvgOperationCreate(type, this);
                    pOper = pOperCreate;
                    break;
                }
                case SvgOperation.OperationType.OperationType_Move: {
                    SvgOperationMove pOperMove = new SvgOperationMove(type, this);
                    pOperMove.m_nXCenter = m_nXCenter;
                    pOperMove.m_nYCenter = m_nYCenter;
                    pOper = pOperMove;
                    break;
                }
                case SvgOperation.OperationType.OperationType_Rotate: {
                    SvgOperationRotate pOperRotate = new SvgOperationRotate(type, this);
                    pOperRotate.m_nRotateAngle = m_nRotateAngle;
                    pOper = pOperRotate;
                    break;
                }
                case SvgOperation.OperationType.OperationType_Stretch: {
                    SvgOperationStretch pOperStretch = new SvgOperationStretch(
                        type, this);
                    pOperStretch.point = m_ptStretchCurrent;
                    pOper = pOperStretch;
                    break;
                }
            }
            return pOper;
        }

        /// <summary>
        /// Replaying a create operation animates the drawing by setting pointArray to prefixes of
        /// the baseline points, from two points up to all of them. It refreshes the panel every 20
        /// ms, which blocks the calling thread. Afterwards it restores a full copy of the baseline.
        /// </summary>
        public override void Replay(Panel panel, SvgOperation oper) {
            if (oper.operationtype != SvgOperation.OperationType.OperationType_Create) {
                if (oper.operationtype == SvgOperation.OperationType.OperationType_ModifyAttribute)
                    m_bReplayFlags = true;
                base.Replay(panel, oper);
                return;
            }

            Graphics g = panel.CreateGraphics();

            // 创建多段线过程是通过pointArray长度控制的
            int len = pointArray.Length;
            // len is taken from pointArray but the points are copied from pointArray0, so the
            // baseline must be at least as long.
            for (int i = 1; i < len; i++) {
                PointF[] temp = new PointF[i + 1];
                for (int j = 0; j <= i; j++)
                    temp[j] = pointArray0[j];
                pointArray = temp;
                System.Threading.Thread.Sleep(20);
                panel.Refresh();
            }
            g.Dispose();

            // 恢复
            pointArray = new PointF[pointArray0.Length];
            for (int i = 0; i < pointArray0.Length; i++)
                pointArray[i] = pointArray0[i];
        }

        public override PathInfo GetPathInfo() {
            PathInfoPolyline pathInfo = new PathInfoPolyline(this);
            return pathInfo;
        }

        /// <summary>
        /// Adds this shape's path info to the list with m_bSelfDraw set.
        /// </summary>
        public override void ProcessPropertyChange(IList path) {
            PathInfo pathInfo = GetPathInfo();
            pathInfo.m_bSelfDraw = true;
            path.Add(pathInfo);
        }

        /// <summary>
        /// Draws prefixes of the current points straight into g with DrawShape, pausing 20 ms
        /// between them. When there are two or more points, pointArray ends as a fresh full-length
        /// copy of the same points. With fewer than two it is left untouched.
        /// </summary>
        public override void DrawReplay(Graphics g) {
            PointF[] pathTemp = new PointF[pointArray.Length];
            for (int i = 0; i < pointArray.Length; i++) {
                pathTemp[i] = pointArray[i];
            }
            for (int i = 1; i < pathTemp.Length; i++) {
                PointF[] temp = new PointF[i + 1];
                for (int j = 0; j <= i; j++) {
                    temp[j] = pathTemp[j];
                }
                pointArray = temp;
                DrawShape(g);
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
