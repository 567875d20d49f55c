/*
 * Represents a freehand stroke as an SVG element whose vertices are kept relative to a center
 * point, and draws it with a fixed-width gradient pen. Loading runs FinishEleAttr, which parses
 * the points attribute into pointArray and its snapshot pointArray0. It then calls
 * GetBoundingRect, which measures the stroke and shifts both arrays so they are relative to the
 * box center. SvgStretch and SvgStretch0 rebuild the current arrays and sizes from the snapshot
 * fields ending in 0, SvgScale scales the current values directly, and SvgEnd commits the current
 * state back into those snapshots and into the string attributes. The eraser blanks vertices to
 * PointF.Empty and sets bRubber, after which DrawShape draws each remaining run separately, while
 * GetOperation and Replay build operation records and animate creation.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SVGLib;

namespace SVGLib
{
	/// <summary>
	/// SVG手写折线类 
	/// </summary>
	/// <remarks>仅支持直线连接</remarks>
	public class SvgLinearGradientPolyline : SvgBasicShape
	{
		
		#region SVG属性
		
		/// <summary>
		/// 折线点列组成的点列数组
		/// </summary>
		public PointF[] pointArray = null;
		
		/// <summary>
		/// 元素初次创建后的宽度
		/// </summary>
		public float nWidth = 0;
		
		/// <summary>
		/// 元素初次创建后的高度
		/// </summary>
		public float nHeight = 0;
		
		/// <summary>
		/// 橡皮标志。 表示该元素是否被橡皮擦除部分点列，如果是，需要对点列重新做Link，仅在保存数据时采用
		/// </summary>
		public bool bRubber = false;
		
		#endregion
		
		#region 直接设置的属性(节点操作)
		
		/// <summary>
		/// 点列拷贝
		/// </summary>
		public PointF[] pointArray0 = null;

		/// <summary>
		/// 元素拉伸前的宽度
		/// </summary>
		public float nWidth0 = 0;
		
		/// <summary>
		/// 元素拉伸前的高度
		/// </summary>
		public float nHeight0 = 0;
		
		#endregion
		
		#region 属性
		/// <summary>
		/// 折线的顶点
		/// </summary>
		/// <remarks>
		/// The points that make up the polygon. All coordinate values are in the user coordinate system.
		/// </remarks>
		[Category("(Specific)"),
		Description("The points that make up the polygon. All coordinate values are in the user coordinate system."),
		Browsable(false)]
		public string Points
		{
			// The value is a space-separated list of "x,y" pairs in absolute coordinates: SvgEnd
			// writes it with two decimals and ParsePointsData reads it back, e.g. "10.00,20.00
			// 50.00,60.00".
			get {  return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Points);}
			set {  SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Points, value); }
		}
		
		/// <summary>
		/// 折线旋转中心的X坐标		
		/// </summary>
		/// <remarks>
		/// The x-axis coordinate of the center of the polyline.
		/// </remarks>
		[Category("(Specific)"),
		Description("The x-axis coordinate of the center of the polyline."),
		Browsable(false)]
		public string CX
		{
			// SvgEnd and FinishEleAttr round-trip m_nXCenter through this string; an empty value
			// on load leaves m_nXCenter unchanged, and GetBoundingRect replaces a center still
			// left at (0,0).
			get {  return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);}
			set {  SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX,  value);}
		}
		
		/// <summary>
		/// 折线旋转中心的Y坐标
		/// </summary>
		/// <remarks>
		/// The y-axis coordinate of the center of the polyline.
		/// </remarks>
		[Category("(Specific)"),
		Description("The y-axis coordinate of the center of the polyline."),
		Browsable(false)]
		public string CY
		{
			get {  return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);}
			set {  SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value); }
		}
		
		/// <summary>
		/// 元素旋转中心的X坐标。为与元素的坐标中心区分，程序根据SVG规范自定义此属性。
		/// </summary>
		/// <remarks>
		/// The x-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.
		/// </remarks>
		[Category("(Specific)"),
		Description("The x-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified."),
		Browsable(false)]
		public string RX
		{
			// Round-trips m_nXRotateCenter with two decimals; DrawShape rotates the stroke about
			// this point rather than about CX, CY.
			get {  return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX);}
			set {  SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value); }
		}
		
		/// <summary>
		/// 元素旋转中心的Y坐标。为与元素的坐标中心区分，程序根据SVG规范自定义此属性。
		/// </summary>
		/// <remarks>
		/// The y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.
		/// </remarks>
		[Category("(Specific)"),
		Description("The y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified."),
		Browsable(false)]
		public string RY
		{
			get {  return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY);}
			set {  SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value); }
		}

		/// <summary>
		/// 线型
		/// </summary>
		/// <remarks>
		/// 提示编辑界面格式: 选择线型
		/// </remarks>
		[Category("绘制"),
		Description("线型"),
		DisplayName("线型")]
		public SvgAttribute.SvgPenDashStyle PenDashStyle
		{
			// The stored enum is mapped to a GDI+ DashStyle in DrawShape; values with no case
			// there draw solid.
			get {return (SvgAttribute.SvgPenDashStyle)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle);}
			set {  SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, value); }
		}
		
		/// <summary>
		/// 笔头
		/// </summary>
		/// <remarks>
		/// 提示编辑界面格式: 选择笔头样式
		/// </remarks>
		[Category("绘制"),
		Description("笔头"),
		DisplayName("笔头")]
		public SvgAttribute.SvgPenLineCap PenStartLineCap
		{
			// Mapped to Pen.StartCap in DrawShape, falling back to a round cap for unlisted
			// values.
			get {return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap);}
			set {  SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, value); }
		}
		
		/// <summary>
		/// 笔尾
		/// </summary>
		/// <remarks>
		/// 提示编辑界面格式: 选择笔头样式
		/// </remarks>
		[Category("绘制"),
		Description("笔尾"),
		DisplayName("笔尾")]
		public SvgAttribute.SvgPenLineCap PenEndLineCap
		{
			get {return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap);}
			set {  SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, value); }
		}
		#endregion
		
		#region 方法
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="doc">元素所属文档</param>
		public SvgLinearGradientPolyline(SvgDoc doc):base(doc)
		{
			// pointArray stays null after Init, and DrawShape and ProcessRubberOper index it, so
			// ParsePointsData (via FinishEleAttr) must run before either is used.
			Init();
		}
		
		/// <summary>
		/// 自定义形状类构造函数
		/// </summary>
		/// <param name="doc"> 元素所属文档 </param>
		/// <param name="sPoints"> 自定义形状属性 </param>
		public SvgLinearGradientPolyline(SvgDoc doc,string sPoints):base(doc)
		{
			Init();
			// Only stores the string; the arrays are filled later by FinishEleAttr, which calls
			// ParsePointsData.
			Points = sPoints;
			// The length check skips transform parsing when no transform was set.
			if(Transform.Length > 0)
			{
				ParseTransformData(Transform);
			}
			//笔画透明度
			if(StrokeOpacity != null && StrokeOpacity.Length > 0)
			{
				// The parsed opacity is truncated to an int, e.g. "127.9" becomes 127.
				m_nStrokeOpacity = (int)SvgDoc.ParseFloat(StrokeOpacity, localFormatProvider);
			}
		}

		/// <summary>
		/// 重要数据初始化  
		/// </summary>
		private void Init()
		{
			// Both constructors call this before any property is read, so every attribute the
			// properties below access is registered first.
			m_strElementName = "lineargradientpolyline";
			m_strElementFriendName = "手写";
			m_ElementType = SvgElement.SvgElementType.typeLinearGradientPolyline;
			pointArray = null;
			pointArray0 = null;
			bRubber = false;
			//link区域矩形管理
			initLink();
			//节点的旋转设置
			m_nXCenter = m_nXCenter0 = 0;
			m_nYCenter = m_nYCenter0 = 0;
			m_nXRotateCenter = m_nXRotateCenter0 = 0;
			m_nYRotateCenter = m_nYRotateCenter0 = 0;
			// 添加属性 
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Points, "");
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, null);
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, null);
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
			AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);
			//线型
			AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, SvgAttribute.SvgPenDashStyle.solid);
			AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, SvgAttribute.SvgPenLineCap.round);
			AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, SvgAttribute.SvgPenLineCap.round);
			
		}
		
		/// <summary>
		/// 橡皮擦除元素的一部分点
		/// </summary>
		/// <param name="pt"> 相对坐标 </param>
		/// <param name="nWidth"> 橡皮擦移动半径的两倍 </param>
		public void ProcessRubberOper(Point pt, int nWidth)
		{
			// The half-size of the erase square is at least 10 units: pt (50,50) with nWidth 4 is
			// raised to 10 and clears points inside (40,40) to (60,60).
			if(nWidth < 10)
				nWidth = 10;
			RectangleF rect = new RectangleF(pt.X-nWidth, pt.Y-nWidth, 2*nWidth, 2*nWidth);
			int nCount = pointArray.Length;
			for(int i = 0; i < nCount; ++i)
			{
				// PointF.IsEmpty is true for (0,0), which is also the value written for erased
				// points, so a vertex lying exactly on the element center is skipped here and
				// treated as a break by DrawShape once bRubber is set.
				if(!pointArray[i].IsEmpty)
				{
					// pt must be in the same center-relative frame as pointArray, since the square
					// is tested against the stored relative points.
					if(rect.Contains(pointArray[i]))
					{
						//橡皮移动时划过的点全部清除
						pointArray[i] = Point.Empty;
						//标志位表明此元素已经受橡皮影响
						bRubber = true;
					}
				}
			}
		}
		
		/// <summary>
		/// 绘图函数
		/// </summary>
		/// <param name="g"> GDI+ </param>
		public override void DrawShape(Graphics g)
		{
			// With an identity starting transform this moves the center-relative points so the
			// rotation center is the origin, rotates them, then moves them back: center (100,100),
			// rotation center (120,100) and 90 degrees map the local origin to (120,80).
			if(m_bRotated)
			{
				//平移和旋转
				g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter);
				g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
				g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
			}
			else
			{
				//平移
				g.TranslateTransform(m_nXCenter, m_nYCenter);
			}
			// Mapping the local origin through the finished transform gives the element center in
			// device coordinates, which overwrites m_nXRealCenter and m_nYRealCenter on every
			// draw.
			PointF[] screenPoint = {new PointF(0, 0)};
			//设置的中心点在屏幕上的真实位置
			screenPoint[0].X = screenPoint[0].Y = 0;
			// Graphics.Transform returns a new Matrix, hence the using block.
			using(Matrix mtx = g.Transform)
			{
				mtx.TransformPoints(screenPoint);
			}
			m_nXRealCenter = screenPoint[0].X;
			m_nYRealCenter = screenPoint[0].Y;
			//5段线形			
			LinearGradientBrush btrush = new LinearGradientBrush(new Point(0, 0), new Point(10, 10), Color.FromArgb(255, 0, 128), Color.FromArgb(0, 0, 255));
			Pen pen = new Pen(btrush, 20);
			btrush.Dispose();
			// Round joins keep the wide pen from producing spikes at sharp turns of the stroke.
			pen.LineJoin = LineJoin.Round;
			switch(PenDashStyle)
			{
				case SvgAttribute.SvgPenDashStyle.solid:
					pen.DashStyle = DashStyle.Solid;
					break;
				case SvgAttribute.SvgPenDashStyle.dash:
					pen.DashStyle = DashStyle.Dash;
					break;
				case SvgAttribute.SvgPenDashStyle.dot:
					pen.DashStyle = DashStyle.Dot;
					break;
				case SvgAttribute.SvgPenDashStyle.dashdot:
					pen.DashStyle = DashStyle.DashDot;
					break;
				case SvgAttribute.SvgPenDashStyle.dashdotdot:
					pen.DashStyle = DashStyle.DashDotDot;
					break;
				default:
					pen.DashStyle = DashStyle.Solid;
					break;				
			}
			//箭头
			switch(PenStartLineCap)
			{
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
			// End caps use the same mapping as start caps, with round as the fallback.
			switch(PenEndLineCap)
			{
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
			// The fill alpha comes from m_nFillOpacity and the color from Fill; the brush is only
			// used when Fill is not Transparent.
			SolidBrush sbrsh = new SolidBrush(Color.FromArgb(m_nFillOpacity, Fill));
			//是否被橡皮擦除过
			if(bRubber)
			{
				//针对被橡皮处理过的数据点列特殊绘制，终结点为PointF.Empty
				int nCount = pointArray.Length;
				// Each run between two empty points is drawn on its own; nIndex marks the first
				// point of the current run.
				PointF ptTemp = PointF.Empty;
				//开始索引
				int nIndex = 0;
				int i;
				for(i = 0; i < nCount; ++i)
				{
					ptTemp = pointArray[i];
					if(ptTemp.IsEmpty)
					{
						// A run needs at least two points to make a line: for A,B,_,C,_,D,F,G with
						// _ erased, the loop draws A-B, skips the lone C, and leaves D-F-G for the
						// final block.
						if(i > (nIndex+1))
						{
							//针对数据点做处理
							PointF[] point = new PointF[i-nIndex];
							for(int j = 0; j < point.Length; j++)
							{
								point[j] = pointArray[nIndex+j];
							}
							//继续处理
							if(Fill != Color.Transparent)
							{
								// Each run is also filled as its own polygon, so erasing splits
								// one filled shape into several.
								g.FillPolygon(sbrsh, point);
							}
							g.DrawLines(pen, point);
						}
						//设置开始索引
						nIndex = i+1;
					}
				}
				//防止最后一部分无法处理
				if(i > (nIndex+1))
				{
					//针对数据点做处理
					PointF[] point = new PointF[i-nIndex];
					// After the loop i equals the point count, so this copies the trailing run
					// that has no empty point after it.
					for(int j = 0; j < point.Length; j++)
					{
						point[j] = pointArray[nIndex+j];
					}
					//继续处理
					if(Fill != Color.Transparent)
					{
						g.FillPolygon(sbrsh, point);
					}
					g.DrawLines(pen, point);
				}
			}
			else
			{
				// Without erasure the whole array is one polygon and one connected line.
				if(Fill != Color.Transparent)
				{
					g.FillPolygon(sbrsh, pointArray);
				}
				g.DrawLines(pen, pointArray);
			}
			pen.Dispose();
			sbrsh.Dispose();					   
			//绘制边框，以确定位置和大小  
			if(m_bSelected)
			{
				// DrawSelectedMark receives g with the element transform still applied; only the
				// unselected branch resets it here.
				DrawSelectedMark(g, false);
			}
			else
			{
				// Clearing the transform keeps this element's translation and rotation from
				// carrying over to whatever draws next on g.
				g.ResetTransform();
			}		
		}
		
		/// <summary>
		/// 元素拉伸
		/// </summary>
		/// <param name="point"> 拉伸点 </param>
		/// <returns> 是否拉伸成功 </returns>
		public override bool SvgStretch(PointF point)
		{
			// A failed base check returns before any geometry is touched.
			if(!base.SvgStretch(point))
				return false;
			//点列重复利用
			if(m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
			{
				// When the rotation center differs from the element center it is reset before the
				// stretch is computed.
				ResetRotateCenter();
			}
			// pTemp is the dragged point relative to the element center; its distance past the
			// original right and bottom edges becomes the growth.
			PointF pTemp = TranslatePointToCenterRaw(point);
			// With nWidth0 100 and the pointer at x 70, deltaX is 70 - 50 = 20 and the new width
			// 120.
			float deltaX = pTemp.X - nWidth0/2;
			float deltaY = pTemp.Y - nHeight0/2;
			float width   = nWidth0 + deltaX;
			float height  = nHeight0+ deltaY;
			//防止缩放为负值
			if(deltaX < 0 || deltaY < 0)
			{
				// Shrinking is refused once either side would be 8 units or less; growth has no
				// check here.
				if(width <= 8 || height <= 8)
				{
					return false;
				}
			}
			float xTemp, yTemp;        //转化为不经旋转操作的值
			// For a rotated element the growth is turned by the angle saved at the last SvgEnd, so
			// the center moves along the element's own axes.
			if(m_bRotated)
			{
				double x1 = deltaX*Math.Cos(m_nRotateAngle0*Math.PI/180)-deltaY*Math.Sin(m_nRotateAngle0*Math.PI/180);
				double y1 = deltaY*Math.Cos(m_nRotateAngle0*Math.PI/180)+deltaX*Math.Sin(m_nRotateAngle0*Math.PI/180);
				xTemp = (float)x1;
				yTemp = (float)y1;
			}
			else
			{
				xTemp = deltaX;
				yTemp = deltaY;
			}
			
			// Moving the center by half the growth keeps the top-left edge fixed: with a 20-unit
			// growth the center moves 10 and the left edge stays at the old center minus 50.
			m_nXCenter = m_nXCenter0 + xTemp/2;
			m_nYCenter = m_nYCenter0 + yTemp/2;
			m_nXRotateCenter = m_nXRotateCenter0 + xTemp/2;
			m_nYRotateCenter = m_nYRotateCenter0 + yTemp/2;	
			nWidth = width;
			nHeight = height;
			// Ratios are taken against the sizes saved at the last SvgEnd, so repeated calls
			// during one drag do not compound.
			float xRatio = nWidth/nWidth0;
			float yRatio = nHeight/nHeight0;
			//过渡点集合，无过渡点的话一笔画出来比较浓重
			PointF[] points = new PointF[pointArray0.Length*3+16];
			//首点无需特别处理
			pointArray[0].X = points[0].X = (float)(xRatio * pointArray0[0].X);
			pointArray[0].Y = points[0].Y = (float)(yRatio * pointArray0[0].Y);
			int nPointCount = 1;
			int nCount = pointArray0.Length;
			
			for(int i = 1; i < nCount; i++)
			{
				pointArray[i].X = (float)(xRatio * pointArray0[i].X);
				pointArray[i].Y = (float)(yRatio * pointArray0[i].Y);
				//连接上一个和现今的点，加入中间值
				double l = (pointArray[i].X-pointArray[i-1].X)*(pointArray[i].X-pointArray[i-1].X) + (pointArray[i].Y-pointArray[i-1].Y)*(pointArray[i].Y-pointArray[i-1].Y);
				l = Math.Sqrt(l);
				int segment = (int)l/2;
				if(segment <=1)
				{
					segment = 2;
				}
				if(segment > 4)
				{
					segment = 4;
				}
				float t = 1.0f/(float)segment;               //t为节点分段阀值
				for(int j=1; j<segment; j++)
				{
					//过渡点计算
					float ft = t*j;
					float ftt = ft*ft;
					float h1 = 0.5f*(ftt-2*ft+1);
					float h2 = ft-ftt+0.5f;
					float h3 = 0.5f*ftt;
					float vx, vy;
					if(i <= 1)
					{
						vx = h1*pointArray[i-1].X + h2*pointArray[i-1].X + h3*pointArray[i].X;
						vy = h1*pointArray[i-1].Y + h2*pointArray[i-1].Y + h3*pointArray[i].Y;
					}
					else
					{
						vx = h1*pointArray[i-2].X + h2*pointArray[i-1].X + h3*pointArray[i].X;
						vy = h1*pointArray[i-2].Y + h2*pointArray[i-1].Y + h3*pointArray[i].Y;
					}
					points[nPointCount] = new PointF(vx, vy);
					nPointCount++;
				}
			}
			
			// The current points are rebuilt from the snapshot with the same length, e.g. xRatio
			// 1.2 and yRatio 1 turn (-40,10) into (-48,10).
			pointArray = new PointF[nCount];
			for(int i = 0; i < nCount; i++)
			{
				pointArray[i] = new PointF(xRatio * pointArray0[i].X, yRatio * pointArray0[i].Y);
			}
			
			// The box is centered on the origin because points are stored relative to the element
			// center, and is widened by half the stroke width on each side.
			m_rectBounding = new RectangleF(-nWidth/2, -nHeight/2, nWidth, nHeight);
			m_rectBounding.Inflate((float)nStrokeWidth/2, (float)nStrokeWidth/2);
			
			float xTemp0, yTemp0;
			//顶部旋转操作
			xTemp0 = -m_nRotateCircleRadius;
			// The top box has side 2*m_nRotateCircleRadius and sits m_nRotateCircleHeight above
			// the top edge: with nHeight 100, radius 5 and height 20 it spans y -80 to -70.
			yTemp0 = -m_nRotateCircleHeight-2*m_nRotateCircleRadius-nHeight/2;
			m_rectMidtop = new RectangleF(xTemp0, yTemp0, 2*m_nRotateCircleRadius, 2*m_nRotateCircleRadius);
			xTemp0 = nWidth/2;
			yTemp0 = nHeight/2;
			// The bottom-right box starts exactly at the corner (nWidth/2, nHeight/2) and extends
			// outward.
			m_rectRightbottom = new RectangleF(xTemp0, yTemp0, 2*m_nRotateCircleRadius, 2*m_nRotateCircleRadius);
			xTemp0 = -(nWidth-nStrokeWidth)/2;
			yTemp0 = (nHeight-nStrokeWidth)/2;
			// The link box is a square of side m_nLinkRectangleLen whose bottom-left corner is
			// inset from the element's bottom-left corner by half the stroke width.
			m_rectLink = new RectangleF(xTemp0, yTemp0-m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
			return true;
		}
		
		/// <summary>
		/// 基于基类的SvgStretch0方法拉伸元素的特殊处理
		/// </summary>
		/// <param name="dXref"> X轴的拉伸量 </param>
		/// <param name="dYref"> Y轴的拉伸量 </param>
		/// <returns> 时候拉伸操作成功 </returns>
		public override bool SvgStretch0(double dXref, double dYref)
		{
			// Scale factors apply to the sizes saved at the last SvgEnd, and a result over 4000
			// units in either direction is refused with nothing changed; nWidth0 200 with dXref
			// 1.5 gives 300.
			if(nWidth0*dXref > 4000 || nHeight0*dYref > 4000)
				return false;
			nWidth = (float)(nWidth0 * dXref);
			nHeight = (float)(nHeight0 * dYref);
			float xTemp = 0, yTemp = 0;
			//点列操作
			for(int i = 0; i < pointArray.Length; ++i)
			{
				// Points come from the snapshot, so pointArray0 must be at least as long as
				// pointArray; ParsePointsData and SvgEnd give them equal lengths.
				xTemp = (float)(dXref * pointArray0[i].X);
				yTemp = (float)(dYref * pointArray0[i].Y);
				pointArray[i] = new PointF(xTemp, yTemp);
			}
			//用矩形描画方法
			m_rectBounding = new RectangleF(-nWidth/2, -nHeight/2, nWidth, nHeight);
			// Same bounding and handle layout as SvgStretch, but the centers are not moved here,
			// so the stroke scales about its center.
			m_rectBounding.Inflate((float)nStrokeWidth/2, (float)nStrokeWidth/2);
			//各种辅助区域
			//顶部旋转操作
			xTemp = -m_nRotateCircleRadius;
			yTemp = -m_nRotateCircleHeight-2*m_nRotateCircleRadius-nHeight/2;
			m_rectMidtop = new RectangleF(xTemp, yTemp, 2*m_nRotateCircleRadius, 2*m_nRotateCircleRadius);
			xTemp = nWidth/2;
			yTemp = nHeight/2;
			m_rectRightbottom = new RectangleF(xTemp, yTemp, 2*m_nRotateCircleRadius, 2*m_nRotateCircleRadius);
			xTemp = -(nWidth-nStrokeWidth)/2;
			yTemp = (nHeight-nStrokeWidth)/2;
			m_rectLink = new RectangleF(xTemp, yTemp-m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
			return true;
		}
		
		/// <summary>
		/// 解释SVG属性
		/// </summary>
		/// <param name="sPoints"> 涂鸦形状属性 </param>
		public void ParsePointsData(string sPoints)
		{
			// Expects space-separated "x,y" tokens, e.g. "10,20 30,40" gives (10,20) and (30,40);
			// repeated spaces produce empty tokens that are skipped.
			string sTemp = sPoints;
			sTemp = sTemp.Trim();
			string[] values = sTemp.Split(' '), verticals;
			ArrayList ar = new ArrayList();
			string sVertical;
			int nIndex;
			string sPx, sPy;
			float px, py;
			PointF point;
			foreach(string value in values)
			{
				sVertical = value.Trim();
				if(sVertical != "")
				{
					// The token splits at its first comma, so everything after it goes to the y
					// parser.
					nIndex = sVertical.IndexOf(',');
					sPx = sVertical.Substring(0, nIndex);
					sPy = sVertical.Substring(nIndex+1, sVertical.Length-nIndex-1);
					// Only the number parsing is inside the try: a pair that fails is reported in
					// a message box and left out, so the arrays can be shorter than the token
					// count.
					try
					{
						px = SvgDoc.ParseFloat(sPx, localFormatProvider);
						py = SvgDoc.ParseFloat(sPy, localFormatProvider);
						point = new PointF(px, py);
						ar.Add(point);
					}
					catch(Exception e)
					{
						MessageBox.Show(e.Message);
					}
				}
			}
			int nCount = ar.Count;
			// Both arrays start out identical; pointArray0 is the snapshot that stretching, hit
			// testing and replay read from.
			pointArray = new PointF[nCount];
			pointArray0 = new PointF[nCount]; //拷贝
			for(int i = 0; i < nCount; i++)
			{
				pointArray[i] = (PointF)ar[i];
				pointArray0[i] = pointArray[i]; //拷贝
			}
		}
		
		/// <summary>
		/// 获取包围盒
		/// </summary>
		public void GetBoundingRect()
		{
			// An empty point list leaves the box, sizes and centers unchanged.
			if(pointArray.Length <= 0)
			{
				return;
			}
			PointF point = pointArray[0];
			//left
			m_rectBounding = new RectangleF(point.X, point.Y, 0, 0);
			for(int i = 1; i < pointArray.Length; i++)
			{
				point = pointArray[i];
				m_rectBounding = RectangleF.FromLTRB(Math.Min(m_rectBounding.Left, point.X),
				                                     Math.Min(m_rectBounding.Top, point.Y),
				                                     Math.Max(m_rectBounding.Right, point.X),
				                                     Math.Max(m_rectBounding.Bottom, point.Y));
			}
			// With stroke width 2, points (10,20) and (50,60) give a box from (9,19) to (51,61),
			// so nWidth and nHeight are 42 and both become the baseline sizes.
			m_rectBounding.Inflate(nStrokeWidth/2f, nStrokeWidth/2f);
			nWidth = m_rectBounding.Width;
			nHeight = m_rectBounding.Height;
			//拷贝
			nWidth0 = nWidth;        
			nHeight0 = nHeight;
			
			// The box center, (30,40) in that example, becomes the origin for the stored points.
			m_nXRealCenter = m_rectBounding.Left + m_rectBounding.Width/2;
			m_nYRealCenter = m_rectBounding.Top + m_rectBounding.Height/2;
			//点列转为相对中心的坐标
			for(int i = 0; i < pointArray.Length; i++)
			{
				// Both arrays are shifted, so (10,20) and (50,60) become (-20,-20) and (20,20);
				// pointArray0 must be at least as long as pointArray.
				pointArray0[i].X = pointArray0[i].X - m_nXRealCenter;
				pointArray0[i].Y = pointArray0[i].Y - m_nYRealCenter;
				pointArray[i].X = pointArray[i].X - m_nXRealCenter;
				pointArray[i].Y = pointArray[i].Y - m_nYRealCenter;
			}
			// A center still at (0,0), as Init leaves it when CX and CY were empty, takes the box
			// center; a center read from CX and CY is kept as is.
			if(m_nXCenter == 0 && m_nYCenter == 0)
			{
				m_nXCenter = m_nXRealCenter;
				m_nYCenter = m_nYRealCenter;
				//拷贝
				m_nXCenter0 = m_nXCenter;
				m_nYCenter0 = m_nYCenter;
			}
			// The rotation center defaults to the element center in the same way.
			if(m_nXRotateCenter == 0 && m_nYRotateCenter == 0)
			{
				m_nXRotateCenter = m_nXCenter;
				m_nYRotateCenter = m_nYCenter;
				//拷贝
				m_nXRotateCenter0 = m_nXRotateCenter;
				m_nYRotateCenter0 = m_nYRotateCenter;
			}
			// The box is rebuilt around the origin and inflated again, so it spans nWidth plus one
			// more stroke width: 44 units in the example.
			m_rectBounding = RectangleF.FromLTRB(-nWidth/2, -nHeight/2, nWidth/2, nHeight/2);
			m_rectBounding.Inflate((float)nStrokeWidth/2, (float)nStrokeWidth/2);
			float xTemp, yTemp;
			//顶部旋转操作
			xTemp = -m_nRotateCircleRadius;
			yTemp = -m_nRotateCircleHeight-2*m_nRotateCircleRadius-nHeight/2;
			m_rectMidtop = new RectangleF(xTemp, yTemp, 2*m_nRotateCircleRadius, 2*m_nRotateCircleRadius);
			xTemp = nWidth/2;
			yTemp = nHeight/2;
			m_rectRightbottom = new RectangleF(xTemp, yTemp, 2*m_nRotateCircleRadius, 2*m_nRotateCircleRadius);
			xTemp = -(nWidth-nStrokeWidth)/2;
			yTemp = (nHeight-nStrokeWidth)/2;
			m_rectLink = new RectangleF(xTemp, yTemp-m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen); 
		}
		
		/// <summary>
		/// 图形缩放
		/// </summary>
		/// <param name="scaleX"> X方向的缩放量 </param>
		/// <param name="scaleY"> Y方向的缩放量 </param>
		/// <returns> 是否缩放成功 </returns>
		public override bool SvgScale(float scaleX,float scaleY)
		{
			// Centers and relative points are scaled together, so every absolute vertex scales
			// about the canvas origin: center x 100 with relative x 10 and scaleX 2 puts the
			// vertex at 220, twice 110.
			m_nXCenter *= scaleX;
			m_nYCenter *= scaleY;
			m_nXRotateCenter *= scaleX;
			m_nYRotateCenter *= scaleY;
			nWidth *= scaleX;
			nHeight *= scaleY;
			for(int i = 0; i < pointArray.Length; i++)
			{
				pointArray[i].X *= scaleX;
				pointArray[i].Y *= scaleY;
			}
			// SvgEnd commits the result at once, so the snapshots and attributes match the scaled
			// state; pointArray0 is updated there, not here.
			SvgEnd();
			return true;
		}
		
		/// <summary>
		/// 矩形拉伸和旋转操作结束后处理
		/// </summary>
		/// <returns> 是否处理成功 </returns>
		public override bool SvgEnd()
		{
			//主要是拷贝数据A->B
			m_nXCenter0 = m_nXCenter;
			// Copying current values into the fields ending in 0 makes them the baseline for the
			// next stretch or rotate.
			m_nYCenter0 = m_nYCenter;
			m_nXRotateCenter0 = m_nXRotateCenter;
			m_nYRotateCenter0 = m_nYRotateCenter;
			m_nRotateAngle0 = m_nRotateAngle;
			//图形数据拷贝
			nWidth0 = nWidth;
			nHeight0 = nHeight;
			//拷贝点列
			if(pointArray0.Length != pointArray.Length)
				pointArray0 = new PointF[pointArray.Length];
			// pointArray0 is resized when the lengths differ, which keeps the equal-length rule
			// that SvgStretch0, GetBoundingRect and FinishEleAttr rely on.
			for(int i = 0; i < pointArray.Length; i++)
			{
				pointArray0[i] = pointArray[i];
			}
			//根据移动量计算新的属性
			float pointX = 0.0f;
			float pointY = 0.0f;
			string sPoints = "";
			for(int i = 0; i < pointArray.Length; i++)
			{
				// Points are written in absolute form by adding the element center: relative
				// (-20,-20) with center (30,40) becomes "10.00,20.00".
				pointX = pointArray[i].X + m_nXCenter;
				pointY = pointArray[i].Y + m_nYCenter;
				sPoints += (pointX.ToString("f2", localFormatProvider) + "," +  pointY.ToString("f2", localFormatProvider) + " ");
			}
			// Trim drops the trailing space after the last pair; an empty array yields an empty
			// string.
			sPoints = sPoints.Trim();

			Points = sPoints;                                        //x,y for all       
			//保存形变矩阵
			SetTransformData(); 
			
			// Centers are saved with two decimals, so reloading can shift them by up to 0.005.
			CX = m_nXCenter.ToString("f2", localFormatProvider);
			CY = m_nYCenter.ToString("f2", localFormatProvider);
			RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
			RY = m_nYRotateCenter.ToString("f2", localFormatProvider);

			base.SvgEnd();
			return true;
		}
		

		/// <summary>
		/// 完成属性的读取
		/// </summary>
		public override void FinishEleAttr()
		{
			// The base class reads shared attributes first; the points are then parsed in absolute
			// form and only made relative by GetBoundingRect at the end, so every step in between
			// works on absolute coordinates.
			base.FinishEleAttr();
			ParsePointsData(Points);
			ParseTransformData(Transform);
			// Each center coordinate is taken from the file only when its string is non-empty;
			// otherwise it keeps its current value.
			if(CX.Length > 0)
				m_nXCenter = SvgDoc.ParseFloat(CX, localFormatProvider);
			if(CY.Length > 0)
				m_nYCenter = SvgDoc.ParseFloat(CY, localFormatProvider);
			if(RX.Length > 0)
				m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
			if(RY.Length > 0)
				m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
			//如果是转换后的文件，缩放
			if(m_doc.GetSvgRoot().m_bConvert)
			{
				// For converted documents x is rescaled about -m_nXDiff and y about 0: with xRatio
				// 2 and m_nXDiff 10, x 50 becomes 50*2 + (20-10) = 110, the same as (50+10)*2 -
				// 10.
				float xRatio = m_doc.GetSvgRoot().m_nXRatio;
				float yRatio = m_doc.GetSvgRoot().m_nYRatio;
				m_nXCenter = m_nXCenter * xRatio + (SvgElement.m_nXDiff*xRatio - SvgElement.m_nXDiff);
				m_nYCenter *= yRatio;
				m_nXRotateCenter = m_nXRotateCenter * xRatio + (SvgElement.m_nXDiff*xRatio - SvgElement.m_nXDiff);
				m_nYRotateCenter *= yRatio;
				nWidth *= xRatio;
				nHeight *= yRatio;
				//修改折线的顶点
				for(int i = 0; i < pointArray.Length; i ++)
				{
					// Both arrays are still absolute and equal here, so they receive the same
					// mapping.
					pointArray[i].X = pointArray[i].X * xRatio + (SvgElement.m_nXDiff*xRatio - SvgElement.m_nXDiff);
					pointArray[i].Y = pointArray[i].Y * yRatio;
					pointArray0[i].X = pointArray0[i].X * xRatio + (SvgElement.m_nXDiff*xRatio - SvgElement.m_nXDiff);
					pointArray0[i].Y *= yRatio;
				}
				//转为ABSOLUTE写法下的属性
				float pointX = 0.0f;
				float pointY = 0.0f;
				string sPoints = "";
				for(int i = 0; i < pointArray.Length; i ++)
				{
					// The converted points are written back without adding the center, since they
					// have not been made relative yet.
					pointX = pointArray[i].X;
					pointY = pointArray[i].Y;
					sPoints += (pointX.ToString("f2", localFormatProvider) + "," + pointY.ToString("f2", localFormatProvider) + " ");
				}

				sPoints = sPoints.Trim();
				Points = sPoints;                                //x,y for all

				m_nXRotateCenter0 = m_nXRotateCenter;
				m_nYRotateCenter0 = m_nYRotateCenter;
				//矩阵
				SetTransformData(); 
				CX = m_nXCenter.ToString("f2", localFormatProvider);
				CY = m_nYCenter.ToString("f2", localFormatProvider);
				RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
				RY = m_nYRotateCenter.ToString("f2", localFormatProvider);
				//rCenter操作区域
			    m_nXRotateCenter0 = m_nXRotateCenter;
				m_nYRotateCenter0 = m_nYRotateCenter;
				m_nRotateAngle0 = m_nRotateAngle;
				//矩阵
				SetTransformData(); 
			}
			//其他属性
			GetBoundingRect();
			// GetBoundingRect may have just set the centers, so the baselines are copied after it.
			m_nXCenter0 = m_nXCenter;
			m_nYCenter0 = m_nYCenter;
			m_nXRotateCenter0 = m_nXRotateCenter;
			m_nYRotateCenter0 = m_nYRotateCenter;
		}

		/// <summary>
		/// 找回与point相关的点并且返回点的位置
		/// </summary>
		/// <param name="point"> 相对坐标 </param>
		/// <returns> 点的位置 </returns>
		public override PointPosition SearchPoint(PointF point)
		{
			// A selected element uses only the base hit test.
			if(m_bSelected)
				return base.SearchPoint(point);
			else
			{
				PointPosition pp = base.SearchPoint(point);
				
				// pointTemp is the pointer relative to the element center, matching the frame of
				// the stored points.
				PointF pointTemp = TranslatePointToCenter(point);
				
				if(pp == PointPosition.ppUndefined)
				{
					// Only unfilled strokes get the vertex test: the pointer hits when any
					// snapshot vertex lies within 8 units on both axes, e.g. pointer (5,-3) hits
					// vertex (10,2).
					if(Fill == Color.Transparent)
					{
						RectangleF rect = new RectangleF(pointTemp.X - 8, pointTemp.Y - 8, 16, 16);
						for(int i = 0; i < pointArray0.Length; i++)
						{
							if(rect.Contains(pointArray0[i]))
							{
								return PointPosition.ppSelect;
							}
						}                      
					}
					else
						return PointPosition.ppUndefined;
				}
				// A filled stroke that the base test misses stays ppUndefined, and an unfilled one
				// with no vertex nearby falls through to the same base result.
				return pp;
			}
		}
		
		/// <summary>
		/// 获取可修改属性
		/// </summary>
		/// <returns> 属性编码字符串 </returns>
		public override string GetMayModifyAttribute()
		{
			// Builds "Transform:CX CY RX RY fill stroke width:Points", with colors as signed ARGB
			// integers; SetMayModifyAttribute splits it back on ':' and spaces.
			string str  = this.Transform;
			str += ":";
			str += (this.CX + " ");
			str += (this.CY + " ");
			str += (this.RX + " ");
			str += (this.RY + " ");
			str += (this.Fill.ToArgb().ToString() + " ");
			str += (this.Stroke.ToArgb().ToString() + " ");
			str += this.StrokeWidth;
			str += ":";
			str += this.Points;
			return str;         
		}
		
		/// <summary>
		/// 设置可修改属性
		/// </summary>
		/// <param name="attr"> 属性编码字符串 </param>
		public override void SetMayModifyAttribute(string attr)
		{
			// Exactly three ':' parts are required, so a Transform or Points value containing ':'
			// makes the call return without changes.
			string[] values = attr.Split(':');
			if(values.Length != 3)
				return;
			ParseTransformData(values[0]);
			this.Transform = values[0];             
			string[] values1 = values[1].Split(' ');
			// The middle part needs at least seven fields; returning here leaves Transform already
			// updated and everything else untouched.
			if(values1.Length < 7)
				return;
			this.CX = values1[0];
			this.CY = values1[1];
			this.RX = values1[2];
			this.RY = values1[3];
			// Fill is overwritten with Transparent on the next line, so the encoded fill value has
			// no effect and the restored stroke is always unfilled.
			this.Fill = Color.FromArgb(int.Parse(values1[4], localFormatProvider));
			this.Fill = Color.Transparent;
			this.Stroke = Color.FromArgb(int.Parse(values1[5], localFormatProvider));
			this.StrokeWidth = values1[6];
			this.Points = values[2];
			
			// FinishEleAttr re-parses the absolute Points and re-centers them, then SvgEnd
			// rebuilds the snapshots and attribute strings from the result.
			FinishEleAttr();
			SvgEnd();
		}
		
		/// <summary>
		/// 获取可撤销可重复操作
		/// </summary>
		/// <param name="type"> 操作类型 </param>
		/// <returns> 操作实例 </returns>
		public override SvgOperation GetOperation(SvgOperation.OperationType type)
		{
			// The None type returns the base result as is; types without a case below also keep
			// the base record.
			SvgOperation oper = base.GetOperation(type);
			if(type == SvgOperation.OperationType.OperationType_None)
				return oper;
			switch(type)
			{
				case SvgOperation.OperationType.OperationType_Create:
					SvgOperationCreate operCreate = new SvgOperationCreate(type, this);
					oper = operCreate;
					break;
				case SvgOperation.OperationType.OperationType_Move:
					// Move stores the center position and Rotate the angle, each read at the
					// moment the record is built.
					SvgOperationMove operMove = new SvgOperationMove(type, this);
					operMove.m_nXCenter = this.m_nXCenter;
					operMove.m_nYCenter = this.m_nYCenter;
					oper = operMove;
					break;
				case SvgOperation.OperationType.OperationType_Rotate:
					SvgOperationRotate operRotate = new SvgOperationRotate(type, this);
					operRotate.m_nRotateAngle = this.m_nRotateAngle;
					oper = operRotate;
					break;
				case SvgOperation.OperationType.OperationType_Stretch:
					SvgOperationStretch operStretch = new SvgOperationStretch(type, this);
					// Stretch records m_ptStretchCurrent, the current stretch point, at the moment
					// the record is built.
					operStretch.point = this.m_ptStretchCurrent;					
					oper = operStretch;
					break;
			}
			return oper;
		}
		
		/// <summary>
		/// 重演操作
		/// </summary>
		/// <param name="panel"> 绘图区 </param>
		/// <param name="oper"> 重演操作 </param>
		public override void Replay(Panel panel, SvgOperation oper)
		{
			// Only creation is animated here; every other operation type replays through the base
			// class.
			if(oper.operationtype != SvgOperation.OperationType.OperationType_Create)
			{
				base.Replay(panel, oper);
				return;
			}
			//重画图形
			Graphics g = panel.CreateGraphics();
			int nTotalCount = pointArray.Length;
			//逐线画
			for(int i = 1; i < nTotalCount; i++)
			{
				// Each frame swaps in the first i+1 snapshot points and repaints, so a 4-point
				// stroke plays as 3 frames of 2, 3 and 4 points, about 20 ms apart.
				PointF[] pointTemp = new PointF[i+1];
				for(int j = 0; j <= i; j++)
				{
					pointTemp[j] = pointArray0[j];
				}
				pointArray = pointTemp;
				//暂停20毫秒
				System.Threading.Thread.Sleep(20);
				// Refresh forces an immediate repaint of the panel before the next pause.
				panel.Refresh();
			}
			g.Dispose();
			// The full stroke is restored as a fresh copy of the snapshot, so later edits to
			// pointArray do not alter pointArray0.
			pointArray = new PointF[pointArray0.Length];
			for(int i = 0; i < pointArray0.Length; i++)
			{
				pointArray[i] = pointArray0[i];
			}
		}

		/// <summary>
		/// 获取图形信息
		/// </summary>
		/// <returns> 图形信息 </returns>
		public override PathInfo GetPathInfo()
		{
			PathInfoGradientPolyline pathInfo = new PathInfoGradientPolyline(this);
			return pathInfo;
		}
		
		#endregion
	}
}
