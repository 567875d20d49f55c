/*
 * Holds a handwritten stroke as points stored relative to its center, and draws them with three
 * stacked pens (blue, yellow, red) under a translate-and-rotate transform. Loading goes through
 * FinishEleAttr: ParsePointsData reads the absolute Points attribute, the center attributes are
 * read, and GetBoundingRect sizes the shape and shifts every point so the bounds center becomes
 * the origin. Stretching and scaling (SvgStretch, SvgStretch0, SvgScale) rebuild the current
 * points and size from a baseline copy (pointArray0, nWidth0, nHeight0 and the *0 center fields).
 * SvgEnd must run after each finished operation to commit the result as the new baseline and write
 * Points, CX, CY, RX and RY back. Replay and DrawReplay animate the stroke by temporarily swapping
 * pointArray for growing prefixes of its points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace SVGLib
{
	/// <summary>
	/// 手写线段（红黄蓝三色笔迹）。
	/// </summary>
    public class SvgRedYellowBluePolyline : SvgBasicShape
	{
        /// <summary>
        /// Replay sets this so that the next DrawShape skips the polygon fill. DrawShape clears it
        /// again at its end, so it covers only one draw.
        /// </summary>
        public bool m_bReplayFlag = false;
		/// <summary>
		/// Current stroke points. After GetBoundingRect these are offsets from the shape's center
		/// rather than canvas positions. DrawShape translates by m_nXCenter/m_nYCenter to place
		/// them, and an erased point is stored as PointF.Empty.
		/// </summary>
		public PointF[] pointArray;		//折线上点坐标，以SVG画布左上角为原点，横轴为x轴，纵轴为y轴，即坐标均为正值
        /// <summary>
        /// Current width, including half the stroke width of padding on each side. SvgStretch,
        /// SvgStretch0 and SvgScale change it, and the handle rectangles are laid out from it.
        /// </summary>
        public float nWidth = 0.0f;                         // 多边形水平包含范围
        public float nHeight = 0.0f;                        // 多边形垂直包含范围

        /// <summary>
        /// Set once ProcessRubberOper blanks any point. From then on DrawShape draws the stroke as
        /// separate runs split at the blanked points.
        /// </summary>
        public bool bRubber = false;

        // 以下内容用于拉伸变形控制
        public PointF[] pointArray0;
        /// <summary>
        /// Baseline size, kept together with pointArray0 and taken by GetBoundingRect and SvgEnd.
        /// Stretches always scale from this snapshot rather than from the current values, so many
        /// mouse moves during one drag do not compound.
        /// </summary>
        public float nWidth0 = 0.0f;                         // 多边形水平包含范围
        public float nHeight0 = 0.0f;                        // 多边形垂直包含范围
		
		/// <summary>
		/// Space-separated "x,y" pairs in canvas coordinates. SvgEnd writes them with two decimals,
		/// and ParsePointsData reads them back during FinishEleAttr.
		/// </summary>
		[Category("(Specific)")]
        [Browsable(false)]
        [Description("The points that make up the polygon. All coordinate values are in the user coordinate system.")]
		public string Points
		{
			get {return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Points);}
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Points, value); }
		}
		/// <summary>
		/// CX and CY hold the shape's center as text. FinishEleAttr reads them into m_nXCenter and
		/// m_nYCenter, and SvgEnd writes them back.
		/// </summary>
		[Category("(Specific)")]
        [Browsable(false)]
        [Description("The x-axis coordinate of the center of the polyline.")]
		public string CX
		{
			get {return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);}
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value); }
		}
		[Category("(Specific)")]
        [Browsable(false)]
        [Description("The y-axis coordinate of the center of the polyline.")]
		public string CY
		{
			get {return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);}
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value); }
		}
		/// <summary>
		/// RX and RY are read into and written from the rotation center m_nXRotateCenter and
		/// m_nYRotateCenter, whatever the description text says.
		/// </summary>
		[Category("(Specific)")]
        [Browsable(false)]
		[Description("The x-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
		public string RX
		{
            get { return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX); }
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
		}
		[Category("(Specific)")]
        [Browsable(false)]
        [Description("The y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
		public string RY
		{
			get {return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY);}
			set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
		}

        /// <summary>
        /// This dash style is applied to all three colored pens in DrawShape. Values outside the
        /// handled cases fall back to solid.
        /// </summary>
        [DisplayName("线型")]
        [Category("绘制")]
        [Description("线型")]
        public SvgAttribute.SvgPenDashStyle PenDashStyle
        {
            get { return (SvgAttribute.SvgPenDashStyle)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, value); }
        }
        /// <summary>
        /// The start and end caps likewise apply to all three pens, with round as the fallback for
        /// unhandled values.
        /// </summary>
        [DisplayName("笔头")]
        [Category("绘制")]
        [Description("笔头")]
        public SvgAttribute.SvgPenLineCap PenStartLineCap
        {
            get { return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, value); }
        }
        [DisplayName("笔尾")]
        [Category("绘制")]
        [Description("笔尾")]
        public SvgAttribute.SvgPenLineCap PenEndLineCap
        {
            get { return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap); }
            set { SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, value); }
        }

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="doc">包含该基本图形的SVG图形的文档对象</param>
		public SvgRedYellowBluePolyline(SvgDoc doc) : base(doc)
		{
			Init();
		}

		/// <summary>
		/// This constructor only stores the points string. pointArray stays null until
		/// FinishEleAttr or ParsePointsData fills it.
		/// </summary>
		public SvgRedYellowBluePolyline(SvgDoc doc, string sPoints) : base(doc)
		{
			Init();

			this.Points = sPoints;

			// transform
			if (Transform.Length > 0)
				ParseTransformData(Transform);

            if (this.StrokeOpacity != null && this.StrokeOpacity.Length > 0)
            {
                // The stroke opacity text is truncated to an int and becomes the alpha channel of
                // the stroke color built in DrawShape.
                m_nStrokeOpacity = (int)(SvgDoc.ParseFloat(StrokeOpacity, localFormatProvider));
            }
		}

		/// <summary>
		/// 初始化变量、属性
		/// </summary>
		private void Init()
		{
            m_strElementName = "redyellowbluepolyline";
            m_strElementFriendName = "手写";

			m_ElementType = SvgElementType.typeRedYellowBluePolyline;

			pointArray = null;

            // 以下内容用于拉伸变形控制
            pointArray0 = null;

            bRubber = false;
            initLink();

            // 初始化变换坐标系相关信息变量
            m_nXCenter = m_nXCenter0 = 0;
            // Zeroed centers mean "not yet set". GetBoundingRect adopts the bounds center as
            // center and rotate center only while they are still zero.
            m_nYCenter = m_nYCenter0 = 0;
            m_nXRotateCenter = m_nXRotateCenter0 = 0;
            m_nYRotateCenter = m_nYRotateCenter0 = 0;

			// 初始化属性
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Points, "");
			// Registering the attributes gives the property getters a stored entry to read. Points
			// starts empty and the four center attributes start null.
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, null);
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, null);
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);

            // Defaults are a solid line with round caps at both ends.
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, SvgAttribute.SvgPenDashStyle.solid);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, SvgAttribute.SvgPenLineCap.round);
            AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, SvgAttribute.SvgPenLineCap.round);
		}

        /// <summary>
        /// Erases every point that lies in a square of side 2*nWidth centered on pt, with nWidth
        /// first raised to at least 10; for example, nWidth 4 gives a 20 by 20 square. The test
        /// runs directly against pointArray, so pt must be in the same center-relative frame. The
        /// parameter hides the nWidth field.
        /// </summary>
        public void ProcessRubberOper(Point pt, int nWidth)
        {
            if (nWidth < 10) nWidth = 10;
            RectangleF rectRubber = new RectangleF(pt.X - nWidth, pt.Y - nWidth, 2 * nWidth, 2 * nWidth);
            int nCount = pointArray.Length;
            PointF ptTemp = Point.Empty;
            for (int i = 0; i < nCount; i++)
            {
                // Points already erased are skipped. An erased point becomes PointF.Empty, which
                // DrawShape treats as a break in the stroke, and bRubber switches DrawShape to
                // that split drawing.
                if (!pointArray[i].IsEmpty && rectRubber.Contains(pointArray[i]))
                {
                    pointArray[i] = PointF.Empty;
                    bRubber = true;
                }
            }            
        }

		/// <summary>
		/// 绘制该基本图形
		/// </summary>
		/// <param name="g">用于绘制基本图形的Graphics图形图面</param>
        public override void DrawShape(Graphics g)
		{
            // 旋转坐标系
            if (m_bRotated)
            {
                // These three steps first move the center-relative points so that the center sits
                // at its offset from the rotate center. They then rotate by m_nRotateAngle degrees
                // and move to the rotate center, which amounts to rotating the stroke about
                // (m_nXRotateCenter, m_nYRotateCenter).
                g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter);
                g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
                g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
            }
            else
            {
                // Without rotation, the points are simply shifted so that their origin lands on
                // the center.
                g.TranslateTransform(m_nXCenter, m_nYCenter);
            }
            // Mapping the origin through the current transform gives the canvas position where the
            // center is actually drawn. That position is kept in m_nXRealCenter/m_nYRealCenter.
            PointF[] ptrfArray = new PointF[1];
            ptrfArray[0].X = ptrfArray[0].Y = 0.0f;
            using (Matrix mtx = g.Transform)
            {
                mtx.TransformPoints(ptrfArray);
            }
            this.m_nXRealCenter = ptrfArray[0].X;
            this.m_nYRealCenter = ptrfArray[0].Y;

            Color lineColor = Color.FromArgb(m_nStrokeOpacity, (int)this.Stroke.R, (int)this.Stroke.G, (int)this.Stroke.B);
            Pen p = new Pen(lineColor, SvgDoc.ParseFloat(this.StrokeWidth, localFormatProvider));
            p.LineJoin = LineJoin.Round;

            // The pens are drawn widest first: blue at 20, then yellow at 15, then red at 10 on
            // top. This leaves a red core 10 wide, edged on each side by a yellow band and a blue
            // band that are each 2.5 wide. These widths are fixed and do not follow StrokeWidth.
            Pen p0 = new Pen(Color.Red, 10);
            Pen p1 = new Pen(Color.Yellow, 15);
            Pen p2 = new Pen(Color.Blue, 20);
            switch (this.PenDashStyle)
            {
                case SvgAttribute.SvgPenDashStyle.solid:
                default:
                    p2.DashStyle = DashStyle.Solid;
                    p1.DashStyle = DashStyle.Solid;
                    p0.DashStyle = DashStyle.Solid;
                    break;
                case SvgAttribute.SvgPenDashStyle.dash:
                    p2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    p1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    p0.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case SvgAttribute.SvgPenDashStyle.dot:
                    p2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    p1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    p0.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
                case SvgAttribute.SvgPenDashStyle.dashdot:
                    p2.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    p1.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    p0.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
                case SvgAttribute.SvgPenDashStyle.dashdotdot:
                    p2.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    p1.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    p0.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    break;
            }

            switch (this.PenStartLineCap)
            {
                case SvgAttribute.SvgPenLineCap.flat:       // 平头
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
                    break;
                case SvgAttribute.SvgPenLineCap.square:     // 方头
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.Square;
                    break;
                case SvgAttribute.SvgPenLineCap.round:      // 圆头
                default:
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                    break;
                case SvgAttribute.SvgPenLineCap.triangle:   // 三角形
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.Triangle;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.Triangle;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.Triangle;
                    break;
                case SvgAttribute.SvgPenLineCap.noAnchor:
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.squareAnchor:          // 方头显示
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.roundAnchor:           // 圆头显示
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.diamondAnchor:         // 菱形
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.arrowAnchor:           // 箭头
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.anchorMask:
                    p2.StartCap = System.Drawing.Drawing2D.LineCap.AnchorMask;
                    p1.StartCap = System.Drawing.Drawing2D.LineCap.AnchorMask;
                    p0.StartCap = System.Drawing.Drawing2D.LineCap.AnchorMask;
                    break;
            }
            switch (this.PenEndLineCap)
            {
                case SvgAttribute.SvgPenLineCap.flat:       // 平头
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
                    break;
                case SvgAttribute.SvgPenLineCap.square:     // 方头
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.Square;
                    break;
                case SvgAttribute.SvgPenLineCap.round:      // 圆头
                default:
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                    break;
                case SvgAttribute.SvgPenLineCap.triangle:   // 三角形
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.Triangle;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.Triangle;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.Triangle;
                    break;
                case SvgAttribute.SvgPenLineCap.noAnchor:
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.squareAnchor:          // 方头显示
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.roundAnchor:           // 圆头显示
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.diamondAnchor:         // 菱形
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.arrowAnchor:           // 箭头
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                    break;
                case SvgAttribute.SvgPenLineCap.anchorMask:
                    p2.EndCap = System.Drawing.Drawing2D.LineCap.AnchorMask;
                    p1.EndCap = System.Drawing.Drawing2D.LineCap.AnchorMask;
                    p0.EndCap = System.Drawing.Drawing2D.LineCap.AnchorMask;
                    break;
            }

            // The fill uses m_nFillOpacity as alpha over the Fill color. A transparent Fill skips
            // FillPolygon in both branches below.
            Brush fillBrush = new SolidBrush(Color.FromArgb(m_nFillOpacity, this.Fill));
            // Erased points split the stroke into runs, and each run is drawn on its own.
            // nPointsCount marks the index where the current run starts.
            if (this.bRubber)           // 橡皮擦功能
            {
                int nCount = pointArray.Length;
                PointF ptTemp = PointF.Empty;
                int nPointsCount = 0;
                int i = 0;
                for (; i < nCount; i++)
                {
                    ptTemp = pointArray[i];
                    if (ptTemp.IsEmpty)
                    {
                        // A run is drawn only when it has at least two points, that is, i -
                        // nPointsCount >= 2. Trace for [a, b, E, c, E, d, e], where E is erased:
                        // at i=2 the run a,b is drawn and the start moves to 3. At i=4 the run c
                        // has only one point and is skipped, and the start moves to 5. After the
                        // loop i=7 and the run d,e is drawn.
                        if (i > nPointsCount + 1)
                        {
                            PointF[] tempArray = new PointF[i - nPointsCount];
                            for (int j = 0; j < tempArray.Length; j++) tempArray[j] = pointArray[nPointsCount + j];

                            if (this.Fill != Color.Transparent)
                                g.FillPolygon(fillBrush, tempArray);

                            g.DrawLines(p2, tempArray);
                            g.DrawLines(p1, tempArray);
                            g.DrawLines(p0, tempArray);
                        }

                        // The next run begins just after the erased point, even when the run just
                        // ended was too short to draw.
                        nPointsCount = i + 1;
                    }
                }

                // The last run is not ended by an empty point, so it is handled after the loop
                // with the same two-point rule.
                if (i > nPointsCount + 1)
                {
                    PointF[] tempArray = new PointF[i - nPointsCount];
                    for (int j = 0; j < tempArray.Length; j++) tempArray[j] = pointArray[nPointsCount + j];

                    if (this.Fill != Color.Transparent)
                        g.FillPolygon(fillBrush, tempArray);

                    g.DrawLines(p2, tempArray);
                    g.DrawLines(p1, tempArray);
                    g.DrawLines(p0, tempArray);
                }
            }
            else
            {
                // 绘图加速
                if (this.Fill != Color.Transparent && !m_bReplayFlag)
                    g.FillPolygon(fillBrush, pointArray);

                g.DrawLines(p2, pointArray);
                g.DrawLines(p1, pointArray);
                g.DrawLines(p0, pointArray);
            }

            // The pens and brush are recreated on every call, so they are disposed at the end of
            // every draw.
            p.Dispose();
            p2.Dispose();
            p1.Dispose();
            p0.Dispose();
            fillBrush.Dispose();

            // When selected, the selection mark is drawn with this shape's transform still
            // applied, so it lines up with the rotated stroke. Otherwise the transform is reset so
            // the next shape starts from identity.
            if (m_bSelected)
                DrawSelectedMark(g, false);
            else
                g.ResetTransform();

            // Clearing the flag here limits the fill suppression to the single draw that follows
            // Replay setting it.
            m_bReplayFlag = false;
		}

        /// <summary>
        /// 根据操作情况重设相关参数
        /// </summary>
        /// <param name="point">当前坐标点</param>
        public override bool SvgStretch(PointF point)
        {
            // The base class decides whether the stretch may proceed. When it refuses, nothing in
            // this shape changes.
            if (!base.SvgStretch(point))
                return false;

            // When the rotate center has drifted from the center, ResetRotateCenter is called
            // before the shift below moves both by the same amount.
            if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
                ResetRotateCenter();

            // The dragged point is taken relative to the center. nLeft and nTop are how far it
            // lies past the baseline right and bottom edges, so nRight and nBottom become the new
            // width and height. Example: nWidth0 100 and ptRaw.X 70 give nLeft 20 and a new width
            // of 120.
            PointF ptRaw = TranslatePointToCenterRaw(point);
            float nLeft  = (ptRaw.X - nWidth0 / 2.0f);
            float nTop   = (ptRaw.Y - nHeight0 / 2.0f);
            float nRight = nWidth0 + nLeft;
            float nBottom = nHeight0 + nTop;

            // Shrinking is refused once the new width or height would be 8 or less. Growing is
            // never limited here.
            if (nLeft < 0 || nTop < 0)
            {
                if (nRight <= 8 || nBottom <= 8)
                    return false;
            }

            // 处理旋转
            float nRealLeft = 0.0f;
            float nRealTop = 0.0f;
            // The size change is measured in the shape's unrotated frame. Under rotation it is
            // turned by the baseline angle m_nRotateAngle0, using the usual 2D rotation formulas,
            // before it is applied in canvas coordinates.
            if (m_bRotated)
            {
                double dLeft = nLeft * Math.Cos(m_nRotateAngle0 * Math.PI / 180.0) - (nTop) * Math.Sin(m_nRotateAngle0 * Math.PI / 180.0);
                double dTop = (nTop) * Math.Cos(m_nRotateAngle0 * Math.PI / 180.0) + nLeft * Math.Sin(m_nRotateAngle0 * Math.PI / 180.0);
                nRealLeft = (float)dLeft;
                nRealTop = (float)dTop;
            }
            else
            {
                nRealLeft = nLeft;
                nRealTop = nTop;
            }

            // The center and the rotate center move by half the size change from their baselines,
            // so the edge opposite the dragged corner stays put. In the example above, the center
            // moves 10 units right, and the left edge stays at the baseline center x minus 50.
            m_nXCenter = m_nXCenter0 + nRealLeft / 2.0f;
            m_nYCenter = m_nYCenter0 + nRealTop / 2.0f;
            m_nXRotateCenter = m_nXRotateCenter0 + nRealLeft / 2.0f;
            m_nYRotateCenter = m_nYRotateCenter0 + nRealTop / 2.0f;

            nWidth = nRight;
            nHeight = nBottom;

            // These are scale factors against the baseline; for example, 120 / 100 = 1.2
            // multiplies every baseline x coordinate.
            float xRefer = this.nWidth / this.nWidth0;
            float yRefer = this.nHeight / this.nHeight0;

            int nCount = 1;
            // Each segment adds at most 3 samples because m is capped at 4. With the first point
            // added, length*3 + 16 always fits.
            PointF[] tempPoints = new PointF[this.pointArray0.Length * 3 + 16];
            // Only the first scaled point is copied unchanged. Every later output point is a
            // smoothed sample, except around erased points, where the scaled point is emitted.
            pointArray[0].X = tempPoints[0].X = (float)(xRefer * pointArray0[0].X);
            pointArray[0].Y = tempPoints[0].Y = (float)(yRefer * pointArray0[0].Y);
            
            for (int i = 1; i < pointArray0.Length; i++)
            {
                // pointArray is written in place up to pointArray0.Length. It never has fewer
                // entries than that, because each segment contributes at least one sample (m is at
                // least 2).
                pointArray[i].X = (float)(xRefer * pointArray0[i].X);
                pointArray[i].Y = (float)(yRefer * pointArray0[i].Y);
                if (bRubber && (pointArray0[i].IsEmpty || pointArray0[i - 1].IsEmpty || (i > 1 && pointArray0[i - 2].IsEmpty)))
                {
                    tempPoints[nCount] = pointArray0[i].IsEmpty ? PointF.Empty : pointArray[i];
                    nCount++;
                    continue;
                }
                // 采用样条曲线平滑       
                double dis = (pointArray[i].X - pointArray[i - 1].X) * (pointArray[i].X - pointArray[i - 1].X)
                    + (pointArray[i].Y - pointArray[i - 1].Y) * (pointArray[i].Y - pointArray[i - 1].Y);
                // The sample count per segment comes from its length: m is the integer length
                // halved, clamped to 2..4, giving m-1 samples. A length of 3 gives m = 2 and one
                // sample at ff 0.5. A length of 10 gives 5, clamped to 4, and three samples at ff
                // 0.25, 0.5 and 0.75.
                int m = (int)Math.Sqrt(dis);
                m = m / 2;
                if (m <= 1) m = 2;
                if (m > 4) m = 4;
                float inv = (float)1.0/ m;
                for (int j = 1; j < m; j++)
                {
                    // These are the uniform quadratic B-spline weights (1-f)^2/2, f - f^2 + 1/2
                    // and f^2/2, which always sum to 1. At f 0.5 they are 0.125, 0.75 and 0.125.
                    float ff = j * inv;
                    float t3 = ff * ff;
                    float t1 = (t3 - 2 * ff + 1) / 2.0f;
						 float t2 = ff - t3 + 1.0f/2.0f;
						 float t4 = t3/2.0f;
                    float fTemp1,fTemp2;
                    // The spline blends points i-2, i-1 and i, all already scaled in this call. On
                    // the first segment there is no i-2, so point i-1 stands in and carries both
                    // of the first two weights.
                    if (i > 1)
					{
                        fTemp1 = t1 * pointArray[i - 2].X + t2 * pointArray[i - 1].X + t4 * pointArray[i].X;
                        fTemp2 = t1 * pointArray[i - 2].Y + t2 * pointArray[i - 1].Y + t4 * pointArray[i].Y;
                    }
                    else
                    {
                        fTemp1 = t1 * pointArray[i - 1].X + t2 * pointArray[i - 1].X + t4 * pointArray[i].X;
                        fTemp2 = t1 * pointArray[i - 1].Y + t2 * pointArray[i - 1].Y + t4 * pointArray[i].Y;
                    }
                    tempPoints[nCount] = new PointF(fTemp1, fTemp2);
                    nCount++;
                }
            }
            // pointArray is replaced by exactly the samples produced. Its length therefore differs
            // from pointArray0 after a stretch, until SvgEnd copies it back as the new baseline.
            pointArray = new PointF[nCount];
            for(int i = 0; i < nCount; i++)
                pointArray[i] = tempPoints[i];



            // 求出包围矩形
            m_rectBounding = new RectangleF(-(nWidth) / 2.0f, -(nHeight) / 2.0f, (nWidth), (nHeight));
            // The new bounding box is centered on the origin with the new size and gets half the
            // stroke width of padding on each side.
            m_rectBounding.Inflate(nStrokeWidth / 2.0f, nStrokeWidth / 2.0f);

            // Top handle: a box of one diameter centered on x 0, whose bottom lies
            // m_nRotateCircleHeight above the top edge.
            float nTemp1 = -m_nRotateCircleRadius;
            float nTemp2 = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight / 2.0f);
            m_rectMidtop = new RectangleF(nTemp1, nTemp2, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // The corner handle box starts at the bottom-right corner and extends outward by one
            // diameter in each direction.
            nTemp1 = +(nWidth) / 2.0f;
            nTemp2 = +(nHeight) / 2.0f;
            m_rectRightbottom = new RectangleF(nTemp1, nTemp2, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            // Link box: a square of side m_nLinkRectangleLen inside the bottom-left corner, inset
            // by half the stroke width from both edges.
            nTemp1 = -((nWidth) - nStrokeWidth) / 2.0f;
            nTemp2 = ((nHeight) - nStrokeWidth) / 2.0f;
            m_rectLink = new RectangleF(nTemp1, nTemp2 - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

            return true;
        }

        /// <summary>
        /// 根据参照大小等比缩放
        /// </summary>
        public override bool SvgStretch0(double dXref, double dYref)
        {
            // This is a rescale from the baseline by the given ratios. A result over 4000 in
            // either direction is refused and leaves everything untouched; for example, nWidth0
            // 500 with dXref 10 gives 5000 and returns false.
            if (nWidth0 * dXref > 4000 || nHeight0 * dYref > 4000)
            {
                return false;
            }

            nWidth = (float)(nWidth0 * dXref);
            nHeight = (float)(nHeight0 * dYref);

            float tempx = 0.0f;
            float tempy = 0.0f;
            // Each point is rebuilt from its baseline point, so repeated calls with changing
            // ratios during one gesture do not compound.
            for (int i = 0; i < pointArray.Length; i++)
            {
                tempx = (float)(dXref * pointArray0[i].X);
                tempy = (float)(dYref * pointArray0[i].Y);
                pointArray[i] = new PointF(tempx, tempy);            
            }
            
            // 求出包围矩形
            m_rectBounding = new RectangleF(-(nWidth) / 2.0f, -(nHeight) / 2.0f, (nWidth), (nHeight));
            // The bounding box and handle rectangles are rebuilt from the new size exactly as in
            // SvgStretch.
            m_rectBounding.Inflate(nStrokeWidth / 2.0f, nStrokeWidth / 2.0f);

            float nTemp1 = -m_nRotateCircleRadius;
            float nTemp2 = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight / 2.0f);
            m_rectMidtop = new RectangleF(nTemp1, nTemp2, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nTemp1 = +(nWidth) / 2.0f;
            nTemp2 = +(nHeight) / 2.0f;
            m_rectRightbottom = new RectangleF(nTemp1, nTemp2, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nTemp1 = -((nWidth) - nStrokeWidth) / 2.0f;
            nTemp2 = ((nHeight) - nStrokeWidth) / 2.0f;
            m_rectLink = new RectangleF(nTemp1, nTemp2 - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
            return true;
        }

		/// <summary>
		/// 解析点坐标数据，并将其保存到PointF数组中
		/// </summary>
		/// <param name="sPoints">要解析的点坐标序列</param>
		public void ParsePointsData(string sPoints)
		{
			string points = sPoints;
			
			points = points.Trim();
			// Tokens are split on single spaces, and the empty tokens left by repeated spaces are
			// skipped below. In each token the text before the first comma is x and the rest is y.
			string[] split = points.Split(' ');
			ArrayList pointsList = new ArrayList();

			foreach(string s in split)
			{
				string temp = s.Trim();
				if(temp != "")
				{
					int index = temp.IndexOf(',');
					string x = temp.Substring(0, index);
					string y = temp.Substring(index + 1, temp.Length - index - 1);

					// A number that fails to parse is reported in a message box and that pair is
					// dropped. Parsing then continues with the next pair.
					try
					{
                        float dx = SvgDoc.ParseFloat(x, localFormatProvider);
                        float dy = SvgDoc.ParseFloat(y, localFormatProvider);
                        PointF point = new PointF(dx, dy);
                        pointsList.Add(point);
					}
					catch(Exception e)
					{
						MessageBox.Show(e.Message);
					}
				}
			}

			// Both arrays receive the same points. pointArray0 is the baseline from here on, and
			// GetBoundingRect later re-centers both arrays.
			int nCount = pointsList.Count;
			pointArray = new PointF[nCount];
            pointArray0 = new PointF[nCount];
            for (int i = 0; i < nCount; i++)
            {
                pointArray[i] = (PointF)pointsList[i];
                pointArray0[i] = pointArray[i];
            }
		}

		/// <summary>
		/// 由polyline的散点集求出polyline的包围矩形的位置
		/// </summary>
		public void GetBoundingRect()
		{
			// 无散点则返回
			if (pointArray.Length <= 0)
				return;

			// The box starts at zero size on the first point and grows to include each further
			// point.
			PointF tempPoint = pointArray[0];
			m_rectBounding = new RectangleF(tempPoint.X, tempPoint.Y, 0, 0);

			// 有散点则求出散点列表中散点必须的最小矩形
			for (int i = 1; i < pointArray.Length; i++)
			{
				tempPoint = pointArray[i];
				this.m_rectBounding = RectangleF.FromLTRB(
					Math.Min(this.m_rectBounding.Left, tempPoint.X),
					Math.Min(this.m_rectBounding.Top, tempPoint.Y),
					Math.Max(this.m_rectBounding.Right, tempPoint.X),
					Math.Max(this.m_rectBounding.Bottom, tempPoint.Y)
					);
			}

            // 以折线形的方式求出包围矩形
            m_rectBounding.Inflate(nStrokeWidth / 2.0f, nStrokeWidth / 2.0f);
            // Width and height include half the stroke width of padding on each side and become
            // both the current and the baseline size. Example: points (10,20) and (30,60) with
            // stroke 4 give a box from (8,18) to (32,62), so width 24, height 44 and center
            // (20,40).
            nWidth = m_rectBounding.Width;
            nHeight = m_rectBounding.Height;
            nWidth0 = nWidth;
            nHeight0 = nHeight;

            // 求出多边形的中心位置
            m_nXRealCenter = m_rectBounding.Left + m_rectBounding.Width / 2.0f;
            m_nYRealCenter = m_rectBounding.Top + m_rectBounding.Height / 2.0f;

            // Both arrays are shifted so the bounds center becomes the origin; in the example the
            // points become (-10,-20) and (10,20). All later code in the class works on these
            // center-relative points.
            for (int i = 0; i < pointArray.Length; i++)
            {
                pointArray0[i].X = pointArray0[i].X - m_nXRealCenter;
                pointArray0[i].Y = pointArray0[i].Y - m_nYRealCenter;

                pointArray[i].X = pointArray[i].X - m_nXRealCenter;
                pointArray[i].Y = pointArray[i].Y - m_nYRealCenter;
            }

            // 初始化旋转区域参数
            if ((m_nXCenter == 0) && (m_nYCenter == 0))
            {
                m_nXCenter = m_nXRealCenter;
                m_nYCenter = m_nYRealCenter;
                m_nXCenter0 = m_nXCenter;
                m_nYCenter0 = m_nYCenter;
            }

            if ((m_nXRotateCenter == 0) && (m_nYRotateCenter == 0))
            {
                m_nXRotateCenter = m_nXCenter;
                m_nYRotateCenter = m_nYCenter;
                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
            }

            // The box is now expressed around the origin and padded again by half the stroke
            // width, on top of the padding already included in nWidth and nHeight.
            m_rectBounding = RectangleF.FromLTRB(-nWidth / 2.0f, -nHeight / 2.0f, nWidth / 2.0f, nHeight / 2.0f);
            m_rectBounding.Inflate(this.nStrokeWidth / 2.0f, this.nStrokeWidth / 2.0f);

            // The handle rectangles are laid out from the size exactly as in SvgStretch.
            float nTemp1 = -m_nRotateCircleRadius;
            float nTemp2 = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight / 2.0f);
            m_rectMidtop = new RectangleF(nTemp1, nTemp2, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nTemp1 = +(nWidth) / 2.0f;
            nTemp2 = +(nHeight) / 2.0f;
            m_rectRightbottom = new RectangleF(nTemp1, nTemp2, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nTemp1 = -((nWidth) - nStrokeWidth) / 2.0f;
            nTemp2 = ((nHeight) - nStrokeWidth) / 2.0f;
            m_rectLink = new RectangleF(nTemp1, nTemp2 - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
		}

        /// <summary>
        /// MouseMove中缩放图形处理
        /// </summary>
        /// <param name="scaleX">X轴缩放比例</param>
        /// <param name="scaleY">Y轴缩放比例</param>
        public override bool SvgScale(float scaleX, float scaleY)
        {
            // The center position and the size are scaled by the same factors; for example, center
            // x 100 with scaleX 1.5 becomes 150. The center-relative points and rectangles follow.
            // SvgEnd then makes the result the new baseline and writes it out.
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

            m_rectBounding = new RectangleF(-(nWidth) / 2.0f, -(nHeight) / 2.0f, (nWidth), (nHeight));
            m_rectBounding.Inflate(nStrokeWidth / 2.0f, nStrokeWidth / 2.0f);

            float nTemp1 = -m_nRotateCircleRadius;
            float nTemp2 = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - (nHeight / 2.0f);
            m_rectMidtop = new RectangleF(nTemp1, nTemp2, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nTemp1 = +(nWidth) / 2.0f;
            nTemp2 = +(nHeight) / 2.0f;
            m_rectRightbottom = new RectangleF(nTemp1, nTemp2, 2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

            nTemp1 = -((nWidth) - nStrokeWidth) / 2.0f;
            nTemp2 = ((nHeight) - nStrokeWidth) / 2.0f;
            m_rectLink = new RectangleF(nTemp1, nTemp2 - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
            
            // 计算缩放处理后点散点
            SvgEnd();

            return true;
        }

		
		/// <summary>
		/// 进行svg元素的操作结束后的处理
		/// </summary>
        public override bool SvgEnd()
		{
            // Commits the current center, rotate center, angle, size and points as the baseline
            // that later stretches scale from. Skipping it after an operation would make the next
            // stretch start from the older values.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;

            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
            m_nRotateAngle0 = m_nRotateAngle;

            nWidth0 = nWidth;
            nHeight0 = nHeight;
            // The baseline array is reallocated when a stretch has changed the point count.
            if (pointArray0.Length != pointArray.Length)
                pointArray0 = new PointF[pointArray.Length];
            for (int i = 0; i < pointArray.Length; i++)
                pointArray0[i] = pointArray[i];


            // 记录散点数据
            float tempX = 0.0f;
            float tempY = 0.0f;
            string sTemp = "";
            // Points are written back in canvas coordinates by adding the center, with two
            // decimals. Example: offset (-10,-20) with center (20,40) becomes "10.00,20.00".
            for(int i = 0; i < pointArray.Length; i++)
            {
                tempX = pointArray[i].X + m_nXCenter;
                tempY = pointArray[i].Y + m_nYCenter;
                sTemp = sTemp + tempX.ToString("f2", SvgElement.localFormatProvider) + ","
                    + tempY.ToString("f2", SvgElement.localFormatProvider) + " ";
            }
            sTemp = sTemp.Trim();
            this.Points = sTemp;

            this.SetTransformData();



            // 变换坐标系数据转换
            this.CX = m_nXCenter.ToString("f2", SvgElement.localFormatProvider);
            this.CY = m_nYCenter.ToString("f2", SvgElement.localFormatProvider);
            this.RX = m_nXRotateCenter.ToString("f2", SvgElement.localFormatProvider);
            this.RY = m_nYRotateCenter.ToString("f2", SvgElement.localFormatProvider);

			base.SvgEnd();
            return true;
		}
		
		/// <summary>
		/// 完成Svg标签对应元素的属性设定
		/// </summary>
		public override void FinishEleAttr()
		{
			// The load order matters: points, transform and centers are parsed first, then an
			// optional conversion runs, and GetBoundingRect re-centers the points last.
			// GetBoundingRect only adopts the bounds center when no center was read.
			base.FinishEleAttr();

			// 解析points数据中坐标点散点
			this.ParsePointsData(this.Points);
			
			// 转换 tansform 数据
			this.ParseTransformData(this.Transform);

			// 转换中心点数据
            if (this.CX.Length > 0)
                m_nXCenter = SvgDoc.ParseFloat(this.CX, localFormatProvider);
			if (this.CY.Length > 0)
                m_nYCenter = SvgDoc.ParseFloat(this.CY, localFormatProvider);

            if (this.RX.Length > 0)
                m_nXRotateCenter = SvgDoc.ParseFloat(this.RX, localFormatProvider);
			if (this.RY.Length > 0)
                m_nYRotateCenter = SvgDoc.ParseFloat(this.RY, localFormatProvider);

            // When the root asks for conversion, every x is mapped as x*r + (d*r - d) = (x + d)*r
            // - d, with r the x ratio and d m_nXDiff, while y is only multiplied. Example: r 2 and
            // d 10 turn x 5 into 20.
            if (m_doc.GetSvgRoot().m_bConvert)
            {
                float fXRatio = m_doc.GetSvgRoot().m_nXRatio;
                float fYRatio = m_doc.GetSvgRoot().m_nYRatio;

                m_nXCenter = m_nXCenter * fXRatio + (SvgElement.m_nXDiff * fXRatio - SvgElement.m_nXDiff);
                m_nYCenter = m_nYCenter * fYRatio;

                m_nXRotateCenter = m_nXRotateCenter * fXRatio + (SvgElement.m_nXDiff * fXRatio - SvgElement.m_nXDiff);
                m_nYRotateCenter = m_nYRotateCenter * fYRatio;

                nWidth = nWidth * fXRatio;
                nHeight = nHeight * fYRatio;

                // The points are still in canvas coordinates at this stage, so they are converted
                // the same way as the centers.
                for (int i = 0; i < pointArray.Length; i++)
                {
                    pointArray[i].X = pointArray[i].X * fXRatio + (SvgElement.m_nXDiff * fXRatio - SvgElement.m_nXDiff);
                    pointArray[i].Y = pointArray[i].Y * fYRatio;

                    pointArray0[i].X = pointArray0[i].X * fXRatio + (SvgElement.m_nXDiff * fXRatio - SvgElement.m_nXDiff);
                    pointArray0[i].Y = pointArray0[i].Y * fYRatio;
                }



                // 记录散点数据
                float tempX = 0.0f;
                float tempY = 0.0f;
                string sTemp = "";
                for (int i = 0; i < pointArray.Length; i++)
                {
                    tempX = pointArray[i].X;
                    tempY = pointArray[i].Y;
                    sTemp = sTemp + tempX.ToString("f2", SvgElement.localFormatProvider) + ","
                        + tempY.ToString("f2", SvgElement.localFormatProvider) + " ";
                }
                sTemp = sTemp.Trim();
                this.Points = sTemp;




                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                this.SetTransformData();


                // 变换坐标系数据转换
                this.CX = m_nXCenter.ToString("f2", SvgElement.localFormatProvider);
                this.CY = m_nYCenter.ToString("f2", SvgElement.localFormatProvider);
                this.RX = m_nXRotateCenter.ToString("f2", SvgElement.localFormatProvider);
                this.RY = m_nYRotateCenter.ToString("f2", SvgElement.localFormatProvider);

                // The rotation baseline is refreshed from the converted values before the
                // transform data is set again.
                m_nXRotateCenter0 = m_nXRotateCenter;
                m_nYRotateCenter0 = m_nYRotateCenter;
                m_nRotateAngle0 = m_nRotateAngle;
                this.SetTransformData();
            }
			
			// 由散点集求出包围矩形
			this.GetBoundingRect();

            // After re-centering, the center and rotate center are recorded as the baseline for
            // the first operation on the loaded shape.
            m_nXCenter0 = m_nXCenter;
            m_nYCenter0 = m_nYCenter;

            m_nXRotateCenter0 = m_nXRotateCenter;
            m_nYRotateCenter0 = m_nYRotateCenter;
		}
		
		
		/// <summary>
		/// 返回指定点在SVG基本图形中点的位置
		/// </summary>
		/// <param name="point">指定点,该点的坐标值以SVG的左上角为原点，横轴为x轴，纵轴为y轴</param>
		/// <returns>指定点在SVG基本图形中点的位置</returns>
        public override PointPosition SearchPoint(PointF point)
		{
            // A selected shape defers entirely to the base hit test.
            if (m_bSelected)
                return base.SearchPoint(point);

			PointPosition pos = base.SearchPoint(point);
			PointF realpoint = TranslatePointToCenter(point);

            // For an unfilled stroke, a hit inside the bounds counts only if a baseline point lies
            // in a 16 by 16 box around the point, that is, within 8 units on each axis. Otherwise
            // ppUndefined lets clicks through the empty area pass. realpoint is compared with
            // pointArray0, which holds center-relative points.
            if (pos == PointPosition.ppSelect && Fill == Color.Transparent)
            {
                RectangleF rect = new RectangleF(realpoint.X - 8, realpoint.Y - 8, 16, 16);
                for (int i = 0; i < pointArray0.Length; i++)
                {
                    if (rect.Contains(pointArray0[i]))
                    {
                        return PointPosition.ppSelect;
                    }
                }
                return PointPosition.ppUndefined;
            }
            else
            {
                return pos;
            }

        }

        /// <summary>
        /// 取得当前可修改属性的图形元素属性数据
        /// </summary>
        public override string GetMayModifyAttribute()
        {
            // The format is "transform:CX CY RX RY fillArgb strokeArgb strokeWidth:points", which
            // SetMayModifyAttribute splits back apart.
            string sTemp = this.Transform;
            sTemp = sTemp + ":" + this.CX + " " + this.CY + " "
                + this.RX + " " + this.RY + " " + this.Fill.ToArgb().ToString() + " "
                + this.Stroke.ToArgb().ToString() + " " + this.StrokeWidth;
            sTemp = sTemp + ":" + this.Points;
            return sTemp;
        }

        /// <summary>
        /// 设定指定的图形元素属性数据
        /// </summary>
        public override void SetMayModifyAttribute(string attr)
        {
            // The input must split into exactly three parts on ':', and the middle part must have
            // at least seven space-separated fields. Otherwise the call returns; in the second
            // case the transform has already been applied.
            string[] s = attr.Split(':');
            if (s.Length != 3)
                return;


            this.ParseTransformData(s[0]); this.Transform = s[0];

            string[] s1 = s[1].Split(' ');
            if (s1.Length < 7)
                return;

            this.CX = s1[0];
            this.CY = s1[1];
            this.RX = s1[2];
            this.RY = s1[3];
            this.Fill = System.Drawing.Color.FromArgb(int.Parse(s1[4], localFormatProvider));
            this.Fill = Color.Transparent;
            this.Stroke = System.Drawing.Color.FromArgb(int.Parse(s1[5], localFormatProvider));
            this.StrokeWidth = s1[6];

            this.Points = s[2];

            // FinishEleAttr re-parses everything from the attributes. SvgEnd then commits the
            // result as the baseline and writes the attributes back in two-decimal form.
            this.FinishEleAttr();
            this.SvgEnd();
        }


        /// <summary>
        /// 自动生成轨迹记录数据
        /// </summary>
        /// <returns>生成的轨迹操作的信息</returns>
        public override PathInfo GetPathInfo()
        {
            PathInfoRYBPPolyline info = new PathInfoRYBPPolyline(this);
            return info;            
        }

		/// <summary>
		/// 处理该图形元素的属性变更
		/// </summary>
		/// <param name="path">图形操作路径数组</param>
		public override void ProcessPropertyChange(IList path)
		{
			// A property change is recorded as a self-drawn trace entry appended to path.
			PathInfo info = GetPathInfo();
			info.m_bSelfDraw = true;
			path.Add(info);
		}

        /// <summary>
        /// 创建操作类
        /// </summary>
        /// <param name="type">操作类型</param>
        /// <returns>创建的操作实例</returns>
        public override SvgOperation GetOperation(SvgOperation.OperationType type)
        {
            // The base result is returned unchanged for None and for types not listed below. Each
            // listed type gets a fresh operation carrying a snapshot: the center for move, the
            // angle for rotate, and the current stretch point for stretch.
            SvgOperation operation = base.GetOperation(type);
            if (type == SvgOperation.OperationType.OperationType_None)
                return operation;

            switch (type)
            {
                case SvgOperation.OperationType.OperationType_Create:
                    SvgOperationCreate createOper = new SvgOperationCreate(type, this);
                    operation = createOper;
                    break;

                case SvgOperation.OperationType.OperationType_Move:
                    SvgOperationMove moveOper = new SvgOperationMove(type, this);
                    moveOper.m_nXCenter = this.m_nXCenter;
                    moveOper.m_nYCenter = this.m_nYCenter;
                    operation = moveOper;
                    break;

                case SvgOperation.OperationType.OperationType_Rotate:
                    SvgOperationRotate rotateOper = new SvgOperationRotate(type, this);
                    rotateOper.m_nRotateAngle = this.m_nRotateAngle;
                    operation = rotateOper;
                    break;

                case SvgOperation.OperationType.OperationType_Stretch:
                    SvgOperationStretch stretchOper = new SvgOperationStretch(type, this);
                    stretchOper.point = this.m_ptStretchCurrent;
                    operation = stretchOper;
                    break;
            }
            return operation;
        }

        /// <summary>
        /// 回放操作
        /// </summary>
        /// <param name="panel">操作回放的面板</param>
        /// <param name="oper">操作过程</param>
        public override void Replay(Panel panel, SvgOperation oper)
        {
            // Only creation is replayed here; other operations go to the base class. The flag
            // makes the next DrawShape skip the fill.
            m_bReplayFlag = true;
            if (oper.operationtype != SvgOperation.OperationType.OperationType_Create)
            {
                base.Replay(panel, oper);
                return;
            }

            Graphics g = panel.CreateGraphics();
            int nCount = pointArray.Length;
            // Each frame shows the first i+1 baseline points. pointArray is swapped for that
            // prefix, then after 60 ms the panel is refreshed so its paint draws the growing
            // stroke. For 5 points this gives 4 frames of 2 to 5 points.
            for (int i = 1; i < nCount; i++)
            {
                PointF[] tempArray = new PointF[i + 1];
                for (int j = 0; j < (i + 1); j++)
                    tempArray[j] = pointArray0[j];
                pointArray = tempArray;
                System.Threading.Thread.Sleep(60);
                panel.Refresh();
            }
            g.Dispose();

            // Afterwards pointArray is rebuilt as a full copy of the baseline, so the shape draws
            // completely again.
            pointArray = new PointF[pointArray0.Length];
            for (int j = 0; j < pointArray0.Length; j++)
                pointArray[j] = pointArray0[j];
        }

        /// <summary>
        /// 逐点回放绘制
        /// </summary>
        /// <param name="g">panel的Graphics</param>
        public override void DrawReplay(Graphics g)
        {
            // The current points are copied first because pointArray is replaced by each prefix.
            // Frames draw prefixes of 2, 3 and more points with 20 ms between them, and the last
            // frame leaves pointArray holding all the points. With fewer than two points nothing
            // is drawn.
            PointF[] array = new PointF[pointArray.Length];
            for (int j = 0; j < pointArray.Length; j++)
                array[j] = pointArray[j];

            for (int i = 1; i < array.Length; i++)
            {
                PointF[] tempArray = new PointF[i + 1];
                for (int j = 0; j < (i + 1); j++)
                    tempArray[j] = array[j];
                pointArray = tempArray;
                this.DrawShape(g);
                System.Threading.Thread.Sleep(20);
            }
        }

    }
}
