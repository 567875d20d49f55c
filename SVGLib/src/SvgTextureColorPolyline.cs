/*
 * Holds a freehand stroke, drawn with a textured pen, as a list of points and keeps two copies of
 * them. pointArray is what is drawn and edited now, and pointArray0 is the baseline that each
 * stretch starts from. ParsePointsData fills both copies from the Points text, GetBoundingRect
 * shifts them so they are relative to the shape centre, and SvgEnd commits the current state as
 * the new baseline and writes points and centres back into string attributes. DrawShape moves the
 * graphics origin to the centre, rotating about the rotate centre when rotated, and draws the
 * points, splitting them into runs where the eraser has blanked points. Create, move, rotate and
 * stretch states are captured as operations for replay.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace SVGLib
{
		/// <summary>
		/// polyline
		/// </summary>
		public class SvgTextureColorPolyline : SvgBasicShape
		{
			/// <summary>
			/// get or set points string
			/// </summary>
			[Category("(Specific)")]
			[Description("The points that make up the polygon. All coordinate values are in the user coordinate system.")]
			[Browsable(false)]
			public string Points
			{
				get
				{
					// Returns the raw points text. After SvgEnd it holds absolute coordinates as
					// space-separated x,y pairs with two decimals, and only ParsePointsData turns
					// it into the point arrays.
					return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Points);
				}
				set
				{
					SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Points, value);
				}
			}

			/// <summary>
			/// get or set center x
			/// </summary>
			[Category("(Specific)")]
			[Description("The x-axis coordinate of the center of the polyline.")]
			[Browsable(false)]
			public string CX
			{
				get
				{
					// CX and CY hold the shape centre as text. SvgEnd and FinishEleAttr write them
					// from m_nXCenter and m_nYCenter, and FinishEleAttr reads them back only when
					// they are non-empty.
					return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);
				}
				set
				{
					SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value);
				}
			}

			/// <summary>
			/// get or set center y
			/// </summary>
			[Category("(Specific)")]
			[Description("The y-axis coordinate of the center of the polyline.")]
			[Browsable(false)]
			public string CY
			{
				get
				{
					return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);
				}
				set
				{
					SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value);
				}
			}

			/// <summary>
			/// get or set rotate center x
			/// </summary>
			[Category("(Specific)")]
			[Description("The x-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
			[Browsable(false)]
			public string RX
			{
				get
				{
					// RX and RY hold the rotate centre as text. SvgEnd writes them from
					// m_nXRotateCenter and m_nYRotateCenter, and FinishEleAttr reads them back.
					return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX);
				}
				set
				{
					SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value);
				}
			}

			/// <summary>
			/// get or set rotate center y
			/// </summary>
			[Category("(Specific)")]
			[Description("The y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
			[Browsable(false)]
			public string RY
			{
				get
				{
					return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY);
				}
				set
				{
					SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value);
				}
			}

			/// <summary>
			/// Dash style for the stroke. DrawShape maps each value to the matching GDI+ DashStyle,
			/// and Init defaults it to solid.
			/// </summary>
			[DisplayName("线型")]
			[Category("绘制")]
			[Description("线型")]
			public SvgAttribute.SvgPenDashStyle PenDashStyle
			{
				get
				{
					return (SvgAttribute.SvgPenDashStyle)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle);
				}
				set
				{
					SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, value);
				}
			}

			/// <summary>
			/// Start cap for the stroke. DrawShape maps it to a GDI+ LineCap and falls back to
			/// Round for any value it does not list; Init defaults it to round.
			/// </summary>
			[Category("绘制")]
			[Description("笔头")]
			[DisplayName("笔头")]
			public SvgAttribute.SvgPenLineCap PenStartLineCap
			{
				get
				{
					return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap);
				}
				set
				{
					SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, value);
				}
			}

			/// <summary>
			/// End cap, mapped the same way as the start cap, with the same Round fallback and the
			/// same round default.
			/// </summary>
			[DisplayName("笔尾")]
			[Category("绘制")]
			[Description("笔尾")]
			public SvgAttribute.SvgPenLineCap PenEndLineCap
			{
				get
				{
					return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap);
				}
				set
				{
					SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, value);
				}
			}

			/// <summary>
			/// default constructor
			/// </summary>
			/// <param name="doc">the svg doc witch the element created by this method belongs to</param>
			public SvgTextureColorPolyline(SvgDoc doc) : 
				base(doc)
			{
				// Registers the attributes and zeroes the centres before anything reads them.
				this.Init();
			}
			
			/// <summary>
			/// constructor
			/// </summary>
			/// <param name="doc">the svg doc witch the element created by this method belongs to</param>
			/// <param name="sPoints">points string</param>
			public SvgTextureColorPolyline(SvgDoc doc, string sPoints) : 
				base(doc)
			{
				this.Init();

				// Only the attribute string is stored here. The point arrays stay null until
				// ParsePointsData runs, which FinishEleAttr does.
				this.Points = sPoints;
				if (this.Transform.Length > 0) ParseTransformData(this.Transform);
				// The stroke opacity text is parsed as a float and truncated to an int, so "0.5"
				// becomes 0.
				if (this.StrokeOpacity != null && this.StrokeOpacity.Length > 0)
					m_nStrokeOpacity = (int) SvgDoc.ParseFloat(this.StrokeOpacity, SvgElement.localFormatProvider);
			}

			/// <summary>
			/// save the element's info
			/// </summary>
			private void Init()
			{
				m_strElementName = "texturecolorpolyline";
				m_strElementFriendName = "手写";
				m_ElementType = SvgElementType.typeTextureColorPolyline;

				// The arrays start null, so every method that walks the points needs
				// ParsePointsData or an assignment to run first.
				pointArray = null;
				pointArray0 = null;
				bRubber = false;

				initLink();

				// Zero centres count as unset in GetBoundingRect, which then adopts the
				// bounding-box centre instead.
				m_nXCenter = m_nXCenter0 = 0;
				m_nYCenter = m_nYCenter0 = 0;
				m_nXRotateCenter = m_nXRotateCenter0 = 0f;
				m_nYRotateCenter = m_nYRotateCenter0 = 0f;

				// Registered defaults are empty points text, null centre strings, a solid dash and
				// round caps.
				this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Points, "");

				this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, null);
				this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, null);
				this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
				this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);

				this.AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, SvgAttribute.SvgPenDashStyle.solid);
				this.AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, SvgAttribute.SvgPenLineCap.round);
				this.AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, SvgAttribute.SvgPenLineCap.round);

			}

			/// <summary>
			/// Erases the points that lie inside a square around pt, with a half-width of at least
			/// 10. For example, pt (100,50) with nWidth 4 tests the box from (90,40) of size 20 by
			/// 20. Hit points become the empty point and bRubber is set, which makes DrawShape
			/// split the stroke at each blank. pt is compared directly with pointArray, so it must
			/// be in the same coordinates, and pointArray must not be null.
			/// </summary>
			public void ProcessRubberOper(Point pt, int nWidth)
			{
				if (nWidth < 10) nWidth = 10;
				RectangleF rect = new RectangleF(pt.X - nWidth, pt.Y - nWidth, 2 * nWidth, 2 * nWidth);

				int nCount = pointArray.Length;
				for (int i = 0; i < nCount; i++)
				{
					// Points that are already blank are skipped. RectangleF.Contains includes the
					// left and top edges but not the right and bottom ones.
					if (!pointArray[i].IsEmpty && rect.Contains(pointArray[i]))
					{
						pointArray[i] = Point.Empty;
						bRubber = true;
					}
				}

			}

			/// <summary>
			/// draw the shape of current element
			/// </summary>
			/// <param name="g"></param>
			public override void DrawShape(Graphics g)
			{
				// When rotated, the three transforms together rotate the drawing about the rotate
				// centre by m_nRotateAngle. The stored points are centre-relative, so the origin
				// is placed at the shape centre in both branches.
				if (this.m_bRotated)
				{
					g.TranslateTransform(m_nXCenter - m_nXRotateCenter, m_nYCenter - m_nYRotateCenter);
					g.RotateTransform(m_nRotateAngle, System.Drawing.Drawing2D.MatrixOrder.Append);
					g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, System.Drawing.Drawing2D.MatrixOrder.Append);
				}
				else
					g.TranslateTransform(m_nXCenter, m_nYCenter);

				// Mapping the origin through the final transform gives where the shape centre
				// lands on the device. That position is stored in m_nXRealCenter and
				// m_nYRealCenter.
				PointF[] pointsConvert = new PointF[1];
				pointsConvert[0] = pointsConvert[0] = new PointF(0, 0);
				using (System.Drawing.Drawing2D.Matrix mtx = g.Transform)
				{
					mtx.TransformPoints(pointsConvert);
				}
				m_nXRealCenter = pointsConvert[0].X;
				m_nYRealCenter = pointsConvert[0].Y;

				// The stroke texture is loaded from Color.jpg in the application start-up folder
				// on every draw. The pen width is fixed at 20 and does not follow StrokeWidth.
				TextureBrush aTextureBrush = new TextureBrush(new Bitmap(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Color.jpg")));

				Pen aPen = new Pen(aTextureBrush, 20);
				aTextureBrush.Dispose();
				aPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
				switch (this.PenDashStyle)
				{
					case SvgAttribute.SvgPenDashStyle.solid:
						aPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						break;
					case SvgAttribute.SvgPenDashStyle.dot:
						aPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						break;
					case SvgAttribute.SvgPenDashStyle.dashdotdot:
						aPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
						break;
					case SvgAttribute.SvgPenDashStyle.dashdot:
						aPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
						break;
					case SvgAttribute.SvgPenDashStyle.dash:
						aPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						break;
				}
				switch (this.PenStartLineCap)
				{
					case SvgAttribute.SvgPenLineCap.flat:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.Flat;
						break;
					case SvgAttribute.SvgPenLineCap.square:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.Square;
						break;
					case SvgAttribute.SvgPenLineCap.round:
					default:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
						break;
					case SvgAttribute.SvgPenLineCap.triangle:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.Triangle;
						break;
					case SvgAttribute.SvgPenLineCap.noAnchor:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.squareAnchor:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.roundAnchor:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.diamondAnchor:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.arrowAnchor:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.anchorMask:
						aPen.StartCap = System.Drawing.Drawing2D.LineCap.AnchorMask;
						break;
				}
				switch (this.PenEndLineCap)
				{
					case SvgAttribute.SvgPenLineCap.flat:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.Flat;
						break;
					case SvgAttribute.SvgPenLineCap.square:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.Square;
						break;
					case SvgAttribute.SvgPenLineCap.round:
					default:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
						break;
					case SvgAttribute.SvgPenLineCap.triangle:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.Triangle;
						break;
					case SvgAttribute.SvgPenLineCap.noAnchor:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.NoAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.squareAnchor:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.roundAnchor:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.diamondAnchor:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.DiamondAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.arrowAnchor:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
						break;
					case SvgAttribute.SvgPenLineCap.anchorMask:
						aPen.EndCap = System.Drawing.Drawing2D.LineCap.AnchorMask;
						break;
				}

				// The fill brush uses m_nFillOpacity as the alpha over the Fill colour. It is only
				// painted when Fill is not Transparent.
				System.Drawing.Brush aBrush = new SolidBrush(System.Drawing.Color.FromArgb(this.m_nFillOpacity, Fill));

				// After erasing, the points are drawn as separate runs between blanks, and each
				// run needs at least two points. For A,B,_,C,D,F,_,G the blank at index 2 draws
				// A,B and the blank at index 6 draws C,D,F. The lone G after the last blank is not
				// drawn.
				if (bRubber)
				{
					int nCount = pointArray.Length;
					PointF ptCur = PointF.Empty;
					int n1 = 0;

					int i = 0;
					for (; i < nCount; i++)
					{
						ptCur = pointArray[i];
						if (ptCur.IsEmpty)
						{
							// i > n1 + 1 means the run from n1 to i-1 has two or more points.
							// Shorter runs are skipped because DrawLines needs at least two
							// points.
							if (i > n1 + 1)
							{
								PointF[] points = new PointF[i - n1];
								for (int j = 0; j < points.Length; j++)
									points[j] = pointArray[n1 + j];
								if (Fill != Color.Transparent)
									g.FillPolygon(aBrush, points);
								g.DrawLines(aPen, points);
							}
							// The next run starts just after this blank.
							n1 = i + 1;
						}
					}

					// Draws the final run after the last blank, if it has two or more points.
					if (i > n1 + 1)
					{
						//截取pointArray
						PointF[] points = new PointF[i - n1];
						for (int j = 0; j < points.Length; j++)
							points[j] = pointArray[n1 + j];
						if (Fill != Color.Transparent)
							g.FillPolygon(aBrush, points);
						g.DrawLines(aPen, points);
					}
				}
				else
				{
					// Without erasing, the whole array is drawn as one polyline.
					if (Fill != Color.Transparent)
						g.FillPolygon(aBrush, pointArray);
					g.DrawLines(aPen, pointArray);
				}
				
				aPen.Dispose();
				aBrush.Dispose();

				// When selected, the transform is still in place when DrawSelectedMark is called.
				// Otherwise it is reset here.
				if (this.m_bSelected)
				{
					DrawSelectedMark(g, false);
				}
				else
					g.ResetTransform();
			}

			/// <summary>
			/// stretch current element
			/// </summary>
			/// <param name="point">stretch point</param>
			/// <returns>if succeed return true,else return false</returns>
			public override bool SvgStretch(PointF point)
			{
				// Stretches from the stretch point's offset past the baseline right and bottom
				// edges. The offset sets the new size, the centre moves by half the offset, and
				// the baseline points are scaled by the size ratios and then smoothed with
				// interpolated points. Returns false when the base class refuses, or when either
				// offset is negative and either new side would be 8 or less.
				if (!base.SvgStretch(point)) return false;

				// A rotate centre that differs from the centre is reset first, so that both shift
				// together below.
				if (m_nXCenter != m_nXRotateCenter || m_nYCenter != m_nYRotateCenter)
				{
					ResetRotateCenter();
				}
				PointF ptStretch = TranslatePointToCenterRaw(point);
				// Example: nWidth0 100 and a stretch point at x 70 in centre coordinates give x1 =
				// 20 and a new width x2 = 120.
				float x1 = ptStretch.X - nWidth0 / 2, y1 = ptStretch.Y - nHeight0 / 2;
				float x2 = this.nWidth0 + (float)(x1), y2 = this.nHeight0 + (float)(y1);

				if (x1 < 0 || y1 < 0)
				{
					if (x2 <= 8 || y2 <= 8)
					{
						return false;
					}
				}

				float xx = 0, yy = 0;
				// When rotated, the offset is rotated by the baseline angle m_nRotateAngle0 before
				// it moves the centre.
				if (m_bRotated)
				{
					double x, y;
					x = x1 * Math.Cos(m_nRotateAngle0 * Math.PI / 180) - y1 * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
					y = y1 * Math.Cos(m_nRotateAngle0 * Math.PI / 180) + x1 * Math.Sin(m_nRotateAngle0 * Math.PI / 180);
					xx = (float)x;
					yy = (float)y;
				}
				else
				{
					xx = x1;
					yy = y1;
				}

				// Half the offset moves the centre because the opposite edge stays put. With x1 =
				// 20, the centre moves by 10.
				m_nXCenter = m_nXCenter0 + xx / 2;
				m_nYCenter = m_nYCenter0 + yy / 2;

				m_nXRotateCenter = m_nXRotateCenter0 + xx / 2;
				m_nYRotateCenter = m_nYRotateCenter0 + yy / 2;


				nWidth = x2;
				nHeight = y2;

				// The ratios are taken against the baseline size and baseline points, so repeated
				// calls within one stretch do not compound. SvgEnd then makes the result the new
				// baseline.
				float x_ratio = (float)nWidth / (float)nWidth0;
				float y_ratio = (float)nHeight / (float)nHeight0;
				float px, py, c, d, a0, a1, a2;
				int n, nInsert;
				double distance;
				// Each segment adds at most three points, so three slots per baseline point plus
				// some slack is enough room.
				PointF[] points = new PointF[3 * pointArray0.Length + 16];
				// The first scaled point is kept. For later segments only the interpolated points
				// go into the result. pointArray[i] is overwritten in place as scratch, which
				// needs pointArray to be at least as long as pointArray0.
				pointArray[0].X = points[0].X = (float)(x_ratio * pointArray0[0].X);
				pointArray[0].Y = points[0].Y = (float)(y_ratio * pointArray0[0].Y);
				//当前点
				n = 1;
				for (int i = 1; i < pointArray0.Length; i++)
				{
					pointArray[i].X = (float)(x_ratio * pointArray0[i].X);
					pointArray[i].Y = (float)(y_ratio * pointArray0[i].Y);
					//线元素长度，目的确定t以多少为单位。
					distance = (pointArray[i].X - pointArray[i - 1].X) * (pointArray[i].X - pointArray[i - 1].X)
						+ (pointArray[i].Y - pointArray[i - 1].Y) * (pointArray[i].Y - pointArray[i - 1].Y);
					// The segment length, halved and clamped to 2..4, sets the number of steps. A
					// 10-unit segment gives 5, clamped to 4, adding points at t = 0.25, 0.5 and
					// 0.75. A 3-unit segment gives 1, raised to 2, adding one point at t = 0.5.
					nInsert = (int)(Math.Sqrt(distance));
					nInsert /= 2;
					if (nInsert <= 1) nInsert = 2;
					if (nInsert > 4) nInsert = 4;
					float ftemp = (float)1 / (float)nInsert;
					for (int j = 1; j < nInsert; j++)
					{
						// a0, a1 and a2 are quadratic B-spline weights that always sum to 1; at t
						// = 0.5 they are 0.125, 0.75 and 0.125. The first segment uses the
						// previous point twice because no point comes before it.
						c = j * ftemp;
						d = c * c;
						a0 = (d - 2f * c + 1f) / 2f;
						a1 = c - d + 0.5f;
						a2 = d / 2f;
						if (i <= 1)
						{
							px = a0 * pointArray[i - 1].X + a1 * pointArray[i - 1].X + a2 * pointArray[i].X;
							py = a0 * pointArray[i - 1].Y + a1 * pointArray[i - 1].Y + a2 * pointArray[i].Y;
						}
						else
						{
							px = a0 * pointArray[i - 2].X + a1 * pointArray[i - 1].X + a2 * pointArray[i].X;
							py = a0 * pointArray[i - 2].Y + a1 * pointArray[i - 1].Y + a2 * pointArray[i].Y;
						}
						points[n] = new PointF(px, py);
						n++;
					}

				}
				// The smoothed points replace pointArray, so its length differs from pointArray0
				// until SvgEnd copies it back.
				pointArray = new PointF[n];
				for (int i = 0; i < n; i++)
				{
					pointArray[i] = points[i];
				}
				// The bounds are centred on the origin and grown by half the stroke width.
				// m_rectMidtop sits above the top centre, m_rectRightbottom starts at the
				// bottom-right corner, and m_rectLink sits at the bottom-left, inset by half the
				// stroke.
				m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
				m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

				float rx, ry;

				rx = -m_nRotateCircleRadius;
				ry = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
				m_rectMidtop = new RectangleF(rx, ry,
					2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

				rx = nWidth / 2;
				ry = nHeight / 2;
				m_rectRightbottom = new RectangleF(rx, ry,
					2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

				rx = -(nWidth - nStrokeWidth) / 2;
				ry = (nHeight - nStrokeWidth) / 2;
				m_rectLink = new RectangleF(rx, ry - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

				return true;
			}

			/// <summary>
			/// Scales the baseline points by plain factors, without smoothing, and refuses any
			/// result wider or taller than 4000. For example, nWidth0 200 and dXref 1.5 give nWidth
			/// 300, and each point's x becomes 1.5 times its baseline x.
			/// </summary>
			public override bool SvgStretch0(double dXref, double dYref)
			{
				if (nWidth0 * dXref > 4000 || nHeight0 * dYref > 4000)
				{
					return false;
				}

				nWidth = (float)(nWidth0 * dXref);
				nHeight = (float)(nHeight0 * dYref);

				float x, y;
				for (int i = 0; i < pointArray.Length; i++)
				{
					x = (float)(dXref * pointArray0[i].X);
					y = (float)(dYref * pointArray0[i].Y);
					pointArray[i] = new PointF(x, y);
				}

				// The bounds and handle boxes are rebuilt the same way as in SvgStretch.
				m_rectBounding = new RectangleF(-nWidth / 2, -nHeight / 2, nWidth, nHeight);
				m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

				float rx, ry;

				rx = -m_nRotateCircleRadius;
				ry = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
				m_rectMidtop = new RectangleF(rx, ry,
					2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

				rx = nWidth / 2;
				ry = nHeight / 2;
				m_rectRightbottom = new RectangleF(rx, ry,
					2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

				rx = -(nWidth - nStrokeWidth) / 2;
				ry = (nHeight - nStrokeWidth) / 2;
				m_rectLink = new RectangleF(rx, ry - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);

				return true;

			}
			/// <summary>
			/// parse the points string
			/// </summary>
			public void ParsePointsData(string sPoints)
			{
				// Splits the text on spaces, then splits each pair at its first comma, so "10,20
				// 30,40" yields (10,20) and (30,40). Entries left empty by repeated spaces are
				// skipped.
				sPoints = sPoints.Trim();
				string[] xyArray = sPoints.Split(' ');
				ArrayList ptArray = new ArrayList();
				foreach (string xy in xyArray)
				{
					string sxy = xy.Trim();
					if (sxy != "")
					{
						int t = sxy.IndexOf(',', 0);
						string sx = sxy.Substring(0, t);
						string sy = sxy.Substring(t + 1, sxy.Length - t - 1);
						try
						{
							float fx = SvgDoc.ParseFloat(sx, SvgElement.localFormatProvider);
							float fy = SvgDoc.ParseFloat(sy, SvgElement.localFormatProvider);
							PointF pointF = new PointF(fx, fy);
							ptArray.Add(pointF);
						}
						catch (Exception e1)
						{
							// A pair whose numbers fail to parse is reported in a message box and
							// left out, so the arrays can hold fewer points than the text has
							// pairs.
							MessageBox.Show(e1.Message);
						}
					}
				}
				// Both arrays start as equal copies in the text's absolute coordinates.
				// GetBoundingRect later makes them centre-relative.
				int pointCount = ptArray.Count;
				pointArray = new PointF[pointCount];
				pointArray0 = new PointF[pointCount];
				for (int i = 0; i < pointCount; i++)
				{
					pointArray[i] = (PointF)ptArray[i];
					pointArray0[i] = pointArray[i];
				}
			}

			/// <summary>
			/// get min rect that contains all points
			/// </summary>
			public void GetBoundingRect()
			{
				// An empty array leaves everything unchanged, while a null array throws.
				if (pointArray.Length <= 0) return;
				PointF pointF = pointArray[0];
				// Grows a zero-size rectangle point by point, then adds half the stroke width on
				// each side. Example: points (10,20) and (30,60) with stroke 4 give left 8, top
				// 18, right 32 and bottom 62, so the size is 24 by 44 and the centre is (20,40).
				m_rectBounding = new RectangleF(pointF.X, pointF.Y, 0, 0);
				for (int i = 1; i < pointArray.Length; i++)
				{
					pointF = pointArray[i];
					m_rectBounding = RectangleF.FromLTRB(
						Math.Min(m_rectBounding.Left, pointF.X),
						Math.Min(m_rectBounding.Top, pointF.Y),
						Math.Max(m_rectBounding.Right, pointF.X),
						Math.Max(m_rectBounding.Bottom, pointF.Y));
				}
				m_rectBounding.Inflate(nStrokeWidth / 2f, nStrokeWidth / 2f);

				nWidth = m_rectBounding.Width;
				nHeight = m_rectBounding.Height;
				nWidth0 = nWidth;
				nHeight0 = nHeight;

				m_nXRealCenter = m_rectBounding.Left + m_rectBounding.Width / 2;
				m_nYRealCenter = m_rectBounding.Top + m_rectBounding.Height / 2;

				// Both arrays shift so that the centre is the origin; in the example, (10,20)
				// becomes (-10,-20). The loop runs over pointArray's length, so pointArray0 must
				// be at least as long.
				for (int i = 0; i < pointArray.Length; i++)
				{
					pointArray0[i].X -= m_nXRealCenter;
					pointArray0[i].Y -= m_nYRealCenter;
					pointArray[i].X -= m_nXRealCenter;
					pointArray[i].Y -= m_nYRealCenter;
				}

				// Centres still at (0,0) are treated as unset and take the bounding-box centre.
				// Centres read from CX and CY keep their values.
				if (m_nXCenter == 0 && m_nYCenter == 0)
				{
					m_nXCenter = m_nXRealCenter;
					m_nYCenter = m_nYRealCenter;
					m_nXCenter0 = m_nXCenter;
					m_nYCenter0 = m_nYCenter;
				}

				if (m_nXRotateCenter == 0 && m_nYRotateCenter == 0)
				{
					m_nXRotateCenter = m_nXCenter;
					m_nYRotateCenter = m_nYCenter;
					m_nXRotateCenter0 = m_nXRotateCenter;
					m_nYRotateCenter0 = m_nYRotateCenter;
				}


				// The stored bounds are recentred on the origin and grown again by half the stroke
				// width, beyond the stroke already counted in nWidth and nHeight.
				m_rectBounding = RectangleF.FromLTRB(
						-nWidth / 2,
						-nHeight / 2,
						nWidth / 2,
						nHeight / 2);
				m_rectBounding.Inflate((float)nStrokeWidth / 2, (float)nStrokeWidth / 2);

				float rx, ry;

				rx = -m_nRotateCircleRadius;
				ry = -m_nRotateCircleHeight - 2 * m_nRotateCircleRadius - nHeight / 2;
				m_rectMidtop = new RectangleF(rx, ry,
					2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

				rx = nWidth / 2;
				ry = nHeight / 2;
				m_rectRightbottom = new RectangleF(rx, ry,
					2 * m_nRotateCircleRadius, 2 * m_nRotateCircleRadius);

				rx = -(nWidth - nStrokeWidth) / 2;
				ry = (nHeight - nStrokeWidth) / 2;
				m_rectLink = new RectangleF(rx, ry - m_nLinkRectangleLen, m_nLinkRectangleLen, m_nLinkRectangleLen);
			}

			/// <summary>
			/// scale the shape
			/// </summary>
			/// <param name="scaleX">scale ratio in x direction</param>
			/// <param name="scaleY">scale ratio in y direction</param>
			/// <returns>if succeed return true,else return false</returns>
			public override bool SvgScale(float scaleX, float scaleY)
			{
				// Multiplies the centres, sizes and current points, then commits them through
				// SvgEnd. Scaling by (2,1) turns centre (20,40) into (40,40) and point (-10,-20)
				// into (-20,-20).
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

			/// <summary>save element's info</summary>
			/// <returns>if succeed return true,else return false</returns>
			public override bool SvgEnd()
			{
				// Commits the current centres, angle, size and points as the baseline that the
				// next stretch starts from.
				m_nXCenter0 = m_nXCenter;
				m_nYCenter0 = m_nYCenter;
				m_nXRotateCenter0 = m_nXRotateCenter;
				m_nYRotateCenter0 = m_nYRotateCenter;

				m_nRotateAngle0 = m_nRotateAngle;

				nWidth0 = nWidth;
				nHeight0 = nHeight;

				// A stretch can change the point count, so the baseline array is resized to match
				// before copying.
				if (pointArray0.Length != pointArray.Length)
					pointArray0 = new PointF[pointArray.Length];

				for (int i = 0; i < pointArray.Length; i++)
				{
					pointArray0[i] = pointArray[i];
				}

				float x = 0, y = 0;
				string s = "";
				// Points are written back in absolute coordinates by adding the centre. Point
				// (-10,-20) with centre (20,40) becomes 10.00,20.00 when localFormatProvider uses
				// a dot as the decimal separator.
				for (int i = 0; i < pointArray.Length; i++)
				{
					x = pointArray[i].X + m_nXCenter;
					y = pointArray[i].Y + m_nYCenter;
					s += (x.ToString("f2", localFormatProvider) + "," + y.ToString("f2", localFormatProvider) + " ");
				}
				s = s.Trim();
				this.Points = s;

				// The transform and centre strings are refreshed after the points, so the saved
				// attributes match the committed state before base.SvgEnd runs.
				this.SetTransformData();
				this.CX = this.m_nXCenter.ToString("f2", localFormatProvider);
				this.CY = this.m_nYCenter.ToString("f2", localFormatProvider);
				this.RX = this.m_nXRotateCenter.ToString("f2", localFormatProvider);
				this.RY = this.m_nYRotateCenter.ToString("f2", localFormatProvider);
				base.SvgEnd();

				return true;
			}

			/// <summary>
			///do some stuff after all attributes of current element are finished 
			/// </summary>
			public override void FinishEleAttr()
			{
				// Rebuilds the geometry from the attributes. Points and transform are parsed,
				// non-empty centre strings replace the zero centres, document conversion may
				// rescale everything, and GetBoundingRect then makes the points centre-relative
				// and sets the size baseline.
				base.FinishEleAttr();

				ParsePointsData(this.Points);
				ParseTransformData(Transform);

				if (this.CX.Length > 0) this.m_nXCenter = SvgDoc.ParseFloat(this.CX, SvgElement.localFormatProvider);
				if (this.CY.Length > 0) this.m_nYCenter = SvgDoc.ParseFloat(this.CY, SvgElement.localFormatProvider);
				if (this.RX.Length > 0) this.m_nXRotateCenter = SvgDoc.ParseFloat(this.RX, SvgElement.localFormatProvider);
				if (this.RY.Length > 0) this.m_nYRotateCenter = SvgDoc.ParseFloat(this.RY, SvgElement.localFormatProvider);

				// Conversion maps x to x*ratio + diff*(ratio - 1), which equals (x + diff)*ratio -
				// diff, and maps y to y*ratio. With ratio 2 and m_nXDiff 10, x 5 becomes 20. It
				// runs while the points are still absolute, before GetBoundingRect.
				if (m_doc.GetSvgRoot().m_bConvert)
				{
					float x_ratio = m_doc.GetSvgRoot().m_nXRatio;
					float y_ratio = m_doc.GetSvgRoot().m_nYRatio;

					m_nXCenter = m_nXCenter * x_ratio + (m_nXDiff * x_ratio - m_nXDiff);
					m_nYCenter *= y_ratio;
					
					m_nXRotateCenter = m_nXRotateCenter * x_ratio + (m_nXDiff * x_ratio - m_nXDiff);
					m_nYRotateCenter *= y_ratio;

					nWidth *= x_ratio;
					nHeight *= y_ratio;

					for (int i = 0; i < pointArray.Length; i++)
					{
						pointArray[i].X = pointArray[i].X * x_ratio + (m_nXDiff * x_ratio - m_nXDiff);
						pointArray[i].Y = pointArray[i].Y * y_ratio;

						pointArray0[i].X = pointArray0[i].X * x_ratio + (m_nXDiff * x_ratio - m_nXDiff);
						pointArray0[i].Y = pointArray0[i].Y * y_ratio;
					}

					//update points
					float x = 0, y = 0;
					// The Points text is rebuilt from the converted absolute points, so the
					// attribute matches the converted geometry.
					string s = "";
					for (int i = 0; i < pointArray.Length; i++)
					{
						x = pointArray[i].X;
						y = pointArray[i].Y;
						s += (x.ToString("f2", localFormatProvider) + "," + y.ToString("f2", localFormatProvider) + " ");
					}
					s = s.Trim();
					this.Points = s;

					//update m_xxxx0
					m_nXRotateCenter0 = m_nXRotateCenter;
					m_nYRotateCenter0 = m_nYRotateCenter;
					//update transform
					this.SetTransformData();
					this.CX = this.m_nXCenter.ToString("f2", localFormatProvider);
					this.CY = this.m_nYCenter.ToString("f2", localFormatProvider);
					this.RX = this.m_nXRotateCenter.ToString("f2", localFormatProvider);
					this.RY = this.m_nYRotateCenter.ToString("f2", localFormatProvider);

					m_nXRotateCenter0 = m_nXRotateCenter;
					m_nYRotateCenter0 = m_nYRotateCenter;

					m_nRotateAngle0 = m_nRotateAngle;

					//update transform content
					this.SetTransformData();

				}

				// Must run after conversion, because it subtracts the real centre from the
				// converted points and sets the size baseline.
				GetBoundingRect();
				// The centre baselines are set after GetBoundingRect because it may replace zero
				// centres.
				m_nXCenter0 = m_nXCenter;
				m_nYCenter0 = m_nYCenter;
				m_nXRotateCenter0 = m_nXRotateCenter;
				m_nYRotateCenter0 = m_nYRotateCenter;
			}
			/// <summary>
			/// search point in current element
			/// </summary>
			/// <param name="point">search point</param>
			/// <returns>PointPosition type</returns>
			public override SvgElement.PointPosition SearchPoint(PointF point)
			{
				// A selected shape uses only the base hit test.
				if (this.m_bSelected) return base.SearchPoint(point);

				SvgElement.PointPosition position = base.SearchPoint(point);
				PointF ptSearch = TranslatePointToCenter(point);
				// For an unfilled stroke that the base test misses, the shape is hit when any
				// baseline point lies in a 16 by 16 box around the translated point. After
				// GetBoundingRect, pointArray0 holds centre-relative points.
				if (position == SvgElement.PointPosition.ppUndefined && this.Fill == Color.Transparent)
				{
					RectangleF rect = new RectangleF(ptSearch.X - 8, ptSearch.Y - 8, 16, 16);
					for (int i = 0; i < pointArray0.Length; i++)
						if (rect.Contains(pointArray0[i])) return SvgElement.PointPosition.ppSelect;
					return SvgElement.PointPosition.ppUndefined;
				}
				return position;
			}
			/// <summary>
			/// get may modify attribute
			/// </summary>
			/// <returns>attribute string</returns>
			public override string GetMayModifyAttribute()
			{
				// Packs the editable state as Transform:CX CY RX RY fillArgb strokeArgb
				// strokeWidth:Points. SetMayModifyAttribute reads this layout back, so the two
				// must keep the same separators and field order.
				string s = Transform;
				s += ":";
				s += this.CX + " ";
				s += this.CY + " ";
				s += this.RX + " ";
				s += this.RY + " ";

				s += this.Fill.ToArgb().ToString() + " ";
				s += this.Stroke.ToArgb().ToString() + " ";
				s += this.StrokeWidth;

				s += ":" + Points;

				return s;
			}
			/// <summary>
			/// set may modify attribute
			/// </summary>
			/// <param name="attr">attribute string</param>
			public override void SetMayModifyAttribute(string attr)
			{
				string[] ss;
				ss = attr.Split(':');
				// Exactly three colon-separated parts are required, so a value with a colon in
				// Transform or Points is ignored entirely. The middle part needs at least seven
				// space-separated fields.
				if (ss.Length != 3) return;

				ParseTransformData(ss[0]);
				this.Transform = ss[0];
				string[] strArray = ss[1].Split(' ');
				if (strArray.Length < 7) return;
				this.CX = strArray[0];
				this.CY = strArray[1];
				this.RX = strArray[2];
				this.RY = strArray[3];
				this.Fill = Color.FromArgb(int.Parse(strArray[4], localFormatProvider));
				// The parsed fill is replaced by Transparent. Afterwards DrawShape paints no fill
				// and SearchPoint uses the point-proximity test.
				this.Fill = Color.Transparent;
				this.Stroke = Color.FromArgb(int.Parse(strArray[5], localFormatProvider));
				this.StrokeWidth = strArray[6];
				this.Points = ss[2];

				// FinishEleAttr rebuilds the arrays from the new Points text, and SvgEnd commits
				// them as the baseline.
				FinishEleAttr();
				SvgEnd();
			}
			/// <summary>get the path info of the element</summary>
			/// <returns>path info</returns>
			public override PathInfo GetPathInfo()
			{
				PathInfoColorPolyline pInfo = new PathInfoColorPolyline(this);
				return pInfo;
			}
			/// <summary>
			/// get operation of current element
			/// </summary>
			/// <param name="type"></param>
			/// <returns></returns>
			public override SvgOperation GetOperation(SvgOperation.OperationType type)
			{
				// The base result is returned for None, Delete and any type not listed. Create,
				// Move, Rotate and Stretch get their own operation, carrying the current centre,
				// angle or stretch point.
				SvgOperation operation = base.GetOperation(type);
				if (type == SvgOperation.OperationType.OperationType_None)
					return operation;

				switch (type)
				{
					case SvgOperation.OperationType.OperationType_Create:
						operation = new SvgOperationCreate(type, this);
						break;
					case SvgOperation.OperationType.OperationType_Delete:
						break;
					case SvgOperation.OperationType.OperationType_Move:
						SvgOperationMove operation1 = new SvgOperationMove(type, this);
						operation1.m_nXCenter = this.m_nXCenter;
						operation1.m_nYCenter = this.m_nYCenter;
						operation = operation1;
						break;
					case SvgOperation.OperationType.OperationType_Rotate:
						SvgOperationRotate operation2 = new SvgOperationRotate(type, this);
						operation2.m_nRotateAngle = this.m_nRotateAngle;
						operation = operation2;
						break;
					case SvgOperation.OperationType.OperationType_Stretch:
						SvgOperationStretch operation3 = new SvgOperationStretch(type, this);
						operation3.point = this.m_ptStretchCurrent;
						operation = operation3;
						break;
				}

				return operation;
			}

			/// <summary>
			/// replay the operation
			/// </summary>
			/// <param name="panel"></param>
			/// <param name="oper"></param>
			public override void Replay(Panel panel, SvgOperation oper)
			{
				// Only creation is replayed here. The stroke grows from the first two baseline
				// points to all of them, with a 20 ms pause and a panel refresh per frame, so 50
				// points take 49 frames, about one second, on the calling thread.
				if (oper.operationtype != SvgOperation.OperationType.OperationType_Create)
				{
					base.Replay(panel, oper);
					return;
				}
				Graphics g = panel.CreateGraphics();

				int nCount = pointArray.Length;
				for (int i = 1; i < nCount; i++)
				{
					PointF[] points = new PointF[i + 1];
					for (int j = 0; j <= i; j++) points[j] = this.pointArray0[j];
					this.pointArray = points;

					Thread.Sleep(20);
					panel.Refresh();

				}
				g.Dispose();
				// When the animation ends, the full point list is restored from the baseline.
				pointArray = new PointF[this.pointArray0.Length];
				for (int i = 0; i < pointArray0.Length; i++) pointArray[i] = this.pointArray0[i];
			}
			/// <summary>
			/// draw the replay
			/// </summary>
			/// <param name="g"></param>
			public override void DrawReplay(Graphics g)
			{
				// The current points are copied first because pointArray is replaced by each
				// growing prefix. The last prefix is the full copy, so pointArray ends up holding
				// all the points again.
				PointF[] ptTemp = new PointF[this.pointArray.Length];
				for (int i = 0; i < this.pointArray.Length; i++)
					ptTemp[i] = this.pointArray[i];

				for (int i = 1; i < ptTemp.Length; i++)
				{
					PointF[] points = new PointF[i + 1];
					for (int j = 0; j <= i; j++) points[j] = ptTemp[j];
					this.pointArray = points;

					// Each prefix is drawn over the earlier frames on the same Graphics, with a 20
					// ms pause between frames.
					DrawShape(g);
					Thread.Sleep(20);
				}
			}
			/// <summary>
			/// attributes of current element
			/// </summary>
			public PointF[] pointArray;
			/// <summary>
			/// z中间变量
			/// </summary>
			public float nWidth;
			/// <summary>
			/// z中间变量
			/// </summary>
			public float nHeight;

			/// <summary>
			/// Set by ProcessRubberOper once any point is blanked, after which DrawShape draws the
			/// runs between blanks. Only Init sets it back to false.
			/// </summary>
			public bool bRubber;

			/// <summary>
			/// Baseline points that stretches scale from. SvgEnd copies pointArray into it and may
			/// resize it, and after GetBoundingRect it is centre-relative.
			/// </summary>
			public PointF[] pointArray0;
			/// <summary>
			/// z中间变量
			/// </summary>
			public float nWidth0;
			/// <summary>
			/// z中间变量
			/// </summary>
			public float nHeight0;
		}
	}
