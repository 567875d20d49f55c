/*
 * Holds a freehand pen stroke whose point list mixes real coordinates with marker entries. An
 * entry whose X reaches NodeMark ends a segment, its Y gives that segment's pen width, and the
 * entry right after it is skipped. FinishEleAttr turns the Points attribute into pointArray and
 * may rescale it. GetBoundingRect then makes the points relative to the bounding-box center, and
 * DrawShape draws each segment with its own width. Erasing blanks points and switches DrawShape to
 * a gap-aware path. SvgEnd writes the edited state back to attributes and copies pointArray into
 * the pointArray0 baseline used by hit testing and replay.
 */
namespace SVGLib
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Security.Permissions;
	using System.Collections;

	public class SvgModePolyline: SvgBasicShape
	{
		/// <summary>
		/// Threshold that separates marker entries from coordinates. Most checks use X &gt;=
		/// NodeMark, while the erased-drawing path uses X &gt; NodeMark. Because it is a public
		/// static, changing it affects every instance.
		/// </summary>
		public static float NodeMark = 1000000;

		/// <summary>
		/// Working points: after GetBoundingRect the real points are center-relative, while markers
		/// keep their raw values. Erased points become empty.
		/// </summary>
		public PointF[] pointArray;
		/// <summary>
		/// Bounding-box width and height of the real points, without stroke inflation; SvgScale and
		/// unit conversion scale them.
		/// </summary>
		public float nWidth;
		public float nHeight;

		/// <summary>
		/// Set once any point has been erased; it selects the gap-aware branch of DrawShape.
		/// </summary>
		public bool bRubber;
		/// <summary>
		/// Baseline copy of pointArray, taken at parse time and refreshed by SvgEnd. SearchPoint
		/// tests against it and Replay rebuilds pointArray from it.
		/// </summary>
		public PointF[] pointArray0;
		/// <summary>
		/// Baseline size, recorded by GetBoundingRect and SvgEnd.
		/// </summary>
		public float nWidth0;
		public float nHeight0;

		/// <summary>
		/// Raw attribute text of x,y pairs separated by spaces; setting it does not reparse
		/// pointArray.
		/// </summary>
		[Category("(Specific)"), Browsable(false), Description("The points that make up the polygon. All coordinate values are in the user coordinate system.")]
		public string Points
		{
			get
			{
				return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_Points);
			}
			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_Points, value);
			}
		}

		[Browsable(false)]
		public SvgAttribute.SvgLineMode LineMode
		{
			get
			{
				return (SvgAttribute.SvgLineMode)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_LineMode);
			}
			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_LineMode, value);
			}
		}

		/// <summary>
		/// Absolute X of the shape center, written by SvgEnd with two decimals; FinishEleAttr reads
		/// it only when it is non-empty.
		/// </summary>
		[Category("(Specific)"), Browsable(false), Description("The x-axis coordinate of the center of the polyline.")]
		public string CX
		{
			get
			{
				return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CX);
			}
			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CX, value);
			}
		}

		[Category("(Specific)"), Browsable(false), Description("The y-axis coordinate of the center of the polyline.")]
		public string CY
		{
			get
			{
				return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_CY);
			}
			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_CY, value);
			}
		}

		/// <summary>
		/// Whatever its description says, SvgEnd and FinishEleAttr use this value as the X of the
		/// rotation center (m_nXRotateCenter).
		/// </summary>
		[Category("(Specific)"), Browsable(false), Description("The x-axis coordinate of the side of the element which has the smaller x-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
		public string RX
		{
			get
			{
				return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RX);
			}
			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RX, value);
			}
		}

		[Category("(Specific)"), Browsable(false), Description("The y-axis coordinate of the side of the element which has the smaller y-axis coordinate value in the current user coordinate system. If the attribute is not specified, the effect is as if a value of 0 were specified.")]
		public string RY
		{
			get
			{
				return GetAttributeStringValue(SvgAttribute.SvgAttributeType.attrSpecific_RY);
			}
			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrSpecific_RY, value);
			}
		}

		[DisplayName("线型"), Description("线型"), Category("绘制")]
		public SvgAttribute.SvgPenDashStyle PenDashStyle
		{
			get
			{
				return (SvgAttribute.SvgPenDashStyle)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle);
			}

			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, value);
			}
		}

		[DisplayName("笔头"), Description("笔头"), Category("绘制")]
		public SvgAttribute.SvgPenLineCap PenStartLineCap
		{
			get
			{
				return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap);
			}

			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, value);
			}
		}

		[DisplayName("笔尾"), Description("笔尾"), Category("绘制")]
		public SvgAttribute.SvgPenLineCap PenEndLineCap
		{
			get
			{
				return (SvgAttribute.SvgPenLineCap)GetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap);
			}

			set
			{
				this.SetAttributeValue(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, value);
			}
		}


		public SvgModePolyline(SvgDoc doc) : base(doc) 
		{
			this.Init();
		}
		/// <summary>
		/// Stores only the raw points string; pointArray stays null until ParsePointsData runs,
		/// normally through FinishEleAttr. Stroke opacity is truncated to an int, so "128.7" gives
		/// 128.
		/// </summary>
		public SvgModePolyline(SvgDoc doc, string sPoints) : base(doc) 
		{
			this.Init();
			this.Points = sPoints;

			if(Transform.Length>0)
			{
				ParseTransformData(Transform);
			}
			
			if(StrokeOpacity != null && StrokeOpacity.Length>0)
			{
				m_nStrokeOpacity = (int)SvgDoc.ParseFloat(StrokeOpacity, localFormatProvider);
			}
		}

        /// <summary>
        /// Resets the arrays and the erase flag and registers every attribute this element reads,
        /// so later Get/Set calls find them. Both caps default to round and the dash style to
        /// solid.
        /// </summary>
        private void Init()
        {
            m_strElementName = "modepolyline";
            m_strElementFriendName = "笔锋手写";
           
			this.m_ElementType = SvgElementType.typeModePolyline;
			this.pointArray = null;
			this.pointArray0 = null;
			this.bRubber = false;

			this.initLink();

			this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_Points, "");
			this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CX, null);
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_CY, null);
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RX, null);
            this.AddAttr(SvgAttribute.SvgAttributeType.attrSpecific_RY, null);
			this.AddAttr(SvgAttribute.SvgAttributeType.attrPaint_LineMode, SvgAttribute.SvgLineMode.attribute_not_set);
			this.AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenDashStyle, SvgAttribute.SvgPenDashStyle.solid);
			this.AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenStartCap, SvgAttribute.SvgPenLineCap.round);
			this.AddAttr(SvgAttribute.SvgAttributeType.attrPaint_PenEndCap, SvgAttribute.SvgPenLineCap.round);
        }

		/// <summary>
		/// Erases every real point inside a square centered on pt whose half side is nWidth, raised
		/// to at least 10. For example, pt (100,50) with nWidth 4 gives the square
		/// (90,40)-(110,60). pt must be in the same center-relative space as pointArray. Erased
		/// points become (0,0), which DrawShape treats as a gap, so a real point already at (0,0)
		/// also reads as a gap.
		/// </summary>
		public void ProcessRubberOper(Point pt, int nWidth)
		{
			if(nWidth<10)
				nWidth = 10;
			RectangleF rectOper = new RectangleF(pt.X-nWidth, pt.Y-nWidth, 2*nWidth,  2*nWidth);

			int nCount = this.pointArray.Length;
			for (int i=0;i<nCount ;i++)
			{
				// A marker and the entry after it are skipped together, so widths are never
				// erased.
				if (pointArray[i].X>=NodeMark)
				{
					i++;
					continue;
				}

				// Points that are already empty are left alone; bRubber is raised only when a new
				// point is erased.
				if (pointArray[i].IsEmpty == false 
					&& rectOper.Contains(pointArray[i]))
				{
					pointArray[i] = Point.Empty;
					bRubber = true;
				}
			}
		}

		/// <summary>
		/// Applies the element's placement to g and draws each width segment with a pen built from
		/// the stroke and style attributes. It then either draws the selection mark or resets the
		/// transform. Any exception while drawing segments is swallowed, so a malformed point list
		/// simply draws less.
		/// </summary>
		public override void DrawShape(Graphics g)
		{
			//平移旋转
			if( m_bRotated )
			{
				// The three transforms place the shape center relative to the rotate center,
				// rotate about the origin, then move to the rotate center. The shape therefore
				// turns around (RX,RY) rather than around its own center.
				g.TranslateTransform( m_nXCenter-m_nXRotateCenter, m_nYCenter-m_nYRotateCenter );
				g.RotateTransform(m_nRotateAngle, MatrixOrder.Append);
				g.TranslateTransform(m_nXRotateCenter, m_nYRotateCenter, MatrixOrder.Append);
			}
			else
			{
				g.TranslateTransform(m_nXCenter, m_nYCenter);
			}
			// Mapping the origin through the final matrix gives the device position of the shape
			// center, which is stored as the real center.
			PointF[] point = new PointF[1];
			point[0].X = point[0].Y = 0;
			using (Matrix mtx = g.Transform) { mtx.TransformPoints(point); }
			this.m_nXRealCenter = point[0].X;
			this.m_nYRealCenter = point[0].Y;

			Color color = Color.FromArgb(m_nStrokeOpacity, Stroke.R, Stroke.G, Stroke.B);
			// Width 2 is only a starting value; each segment sets pen.Width from its marker's Y.
			Pen pen = new Pen(color, 2);

			pen.LineJoin = LineJoin.Round;

			// Unknown or unset values fall back to solid dashes and round caps.
			switch (this.PenDashStyle)
			{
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
			
			switch (this.PenStartLineCap)
			{
				case SvgAttribute.SvgPenLineCap.flat:
					pen.StartCap = LineCap.Flat;
					break;
				case SvgAttribute.SvgPenLineCap.square:
					pen.StartCap = LineCap.Square;
					break;
				case SvgAttribute.SvgPenLineCap.round:
					pen.StartCap = LineCap.Round;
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

			switch (this.PenEndLineCap)
			{
				case SvgAttribute.SvgPenLineCap.flat:
					pen.EndCap = LineCap.Flat;
					break;
				case SvgAttribute.SvgPenLineCap.square:
					pen.EndCap = LineCap.Square;
					break;
				case SvgAttribute.SvgPenLineCap.round:
					pen.EndCap = LineCap.Round;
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

			try
			{
				// After erasing, the list is split into runs at empty points and at the last
				// index. Within a run, markers split it further, as in the normal path.
				if (this.bRubber)
				{
					int nPointCount = this.pointArray.Length;
					PointF point1 = PointF.Empty;
					int nStart = 0;
					for (int i=0;i<nPointCount ;i++)
					{
						point1 = pointArray[i];
						if( point1.IsEmpty || i==nPointCount-1)
						{
							// A run is drawn only if at least one entry comes before the break;
							// the breaking entry itself is never part of the run.
							if (i>nStart)
							{
								int nPtStart = nStart;
								for (int j=nStart ; j<i; j++)
								{
									if (pointArray[j].X > NodeMark)
									{
										// The first segment of a run is drawn only if at least two
										// points precede the marker. For example, run start 0 with
										// a marker at 3 draws entries 0..2 at the marker's Y
										// width.
										if (nPtStart == nStart && j>nPtStart+1)
										{
											PointF[] points = new PointF[j-nPtStart];
											for (int k=0; k<points.Length;k++)
											{
												points[k] = pointArray[k+nPtStart];
											}
											pen.Width = this.pointArray[j].Y;
											g.DrawLines(pen, points);
										}
										else if (nPtStart > nStart)
										{
											// A later segment starts with the last real point
											// before the previous marker (nPtStart-3) so that it
											// joins the previous segment, but only if that point
											// is still inside this run. Otherwise the segment
											// repeats its own first point.
											PointF[] points1 = new PointF[j-nPtStart+1];
											if(nStart <= nPtStart-3)
												points1[0] = pointArray[nPtStart-3];
											else
												points1[0] = pointArray[nPtStart];
											for (int k=1; k<points1.Length;k++)
											{
												points1[k] = pointArray[k+nPtStart-1];
											}
											pen.Width = this.pointArray[j].Y;
											g.DrawLines(pen, points1);
										}
										// Skips the marker's companion entry, so the next segment
										// begins two entries after the marker.
										nPtStart = j+1+1;
										j++;
									}
									else if (j == i-1 && nPtStart > nStart) 
									{
										// When the run ends before its next marker, the remaining
										// tail, led by the joint point, is drawn with the width of
										// the first marker found scanning forward from the break.
										PointF[] points1 = new PointF[i-nPtStart+1];
										if(nStart <= nPtStart-3)
											points1[0] = pointArray[nPtStart-3];
										else
											points1[0] = pointArray[nPtStart];
										for (int k=1; k<points1.Length;k++)
										{
											points1[k] = pointArray[k+nPtStart-1];
										}
										int m = i;
										// Scans past the break, erased points included, to the
										// marker that would have closed this segment.
										while (pointArray[m].X<NodeMark)
											m++;
										pen.Width = this.pointArray[m].Y;
										g.DrawLines(pen, points1);
									}
									else if (j == i-1 && j > nPtStart) 
									{
										// A run with no marker inside it but at least two points
										// takes its width from the next marker after the break.
										PointF[] points = new PointF[i-nPtStart];
										for (int k=0; k<points.Length;k++)
										{
											points[k] = pointArray[k+nPtStart];
										}
										int m = i;
										while (pointArray[m].X<NodeMark)
											m++;
										pen.Width = this.pointArray[m].Y;
										g.DrawLines(pen, points);
									}
								}
							}
							// The next run begins after the breaking entry.
							nStart = i+1;
						} 
					}
				}
				else
				{
					// Without erasing, each marker closes the segment that began after the
					// previous marker and supplies its width.
					int nPointCount = this.pointArray.Length;
					PointF point1 = PointF.Empty;
					int nStart = 0;
					float nWidth = 0;
					for (int i=0;i<nPointCount ;i++)
					{
						point1 = pointArray[i];
						if (point1.X < NodeMark)
						{
							continue;
						}
						else
						{
							if (nStart == 0)
							{
								// DrawLines needs two points, so a first segment with only one
								// point is not drawn.
								if (i > nStart+1)
								{
									PointF[] points = new PointF[i-nStart];
									for (int j=0; j<points.Length;j++)
									{
										points[j] = pointArray[j+nStart];
									}
									nWidth = pointArray[i].Y;
									pen.Width = nWidth;
									g.DrawLines(pen, points);
								}
							}
								
							else
							{
								// Prepends pointArray[nStart-3], the last real point before the
								// previous marker, so consecutive segments meet. For example, a
								// marker at 5 gives nStart 7 and the joint point at index 4.
								PointF[] points1 = new PointF[i-nStart+1];
								points1[0] = pointArray[nStart -3];
								for (int j=1; j<points1.Length;j++)
								{
									points1[j] = pointArray[j+nStart-1];
								}
								nWidth = pointArray[i].Y;
								pen.Width = nWidth;
								g.DrawLines(pen, points1);
							}
							// Steps over the companion entry after the marker.
							i++;
							nStart = i+1;
						} 
					}
				}
			}
			catch(System.Exception)
			{}

			pen.Dispose();

			// The selection mark is drawn with the shape transform still applied; the transform is
			// reset only when the shape is not selected.
			if(m_bSelected)
			{
				this.DrawSelectedMark(g, false);
			}
			else
			{
				g.ResetTransform();
			}
		}
		/// <summary>
		/// Handle stretching is not supported for this shape; both overloads report no change.
		/// </summary>
		public override bool SvgStretch(PointF point)
		{
			return false;
		}
		public override bool SvgStretch0(double dXref, double dYref)
		{
			return false;
		}
		/// <summary>
		/// Splits on spaces, reads each non-empty token as x,y around its first comma, and fills
		/// pointArray and pointArray0 with the same values. If a token's numbers fail to parse, the
		/// error is shown in a message box and the token is dropped, so the arrays hold fewer
		/// entries than there were tokens.
		/// </summary>
		public void ParsePointsData(string sPoints)
		{
			string Points = sPoints;
			Points = Points.Trim();
			string[] PointArray = Points.Split(' ');

			ArrayList pointArrayList = new ArrayList( );
			foreach (string p in PointArray)
			{
				string pt = p.Trim();
				if (pt == "") 
				{
					continue;
				}
				int nIndex = pt.IndexOf(',');
				string x = pt.Substring(0, nIndex);
				string y = pt.Substring(nIndex+1, pt.Length-nIndex-1);
				try
				{
					float s = SvgDoc.ParseFloat(x, localFormatProvider);
					float t = SvgDoc.ParseFloat(y, localFormatProvider);
					PointF point = new PointF(s, t);
					pointArrayList.Add(point);
				}
				catch(System.Exception e)
				{
					MessageBox.Show(e.Message);
				}
			}

			int nCount = pointArrayList.Count;
			this.pointArray = new PointF[nCount];
			this.pointArray0 = new PointF[nCount];
			for (int i=0;i<nCount ;i++)
			{
				this.pointArray[i] = (PointF)pointArrayList[i];
				this.pointArray0[i] = this.pointArray[i];
			}
		}
		/// <summary>
		/// Computes the bounds of the real points, moves those points so the bounds center becomes
		/// the origin, and rebuilds the bounding, rotate and link rectangles around it. Example:
		/// points (10,20) and (30,60) give a 20 by 40 box centered at (20,40) and become (-10,-20)
		/// and (10,20).
		/// </summary>
		public void GetBoundingRect()
		{
			if (pointArray.Length<=0)
				return;
			// Starts from entry 0, so the first entry is treated as a real point.
			PointF point = pointArray[0];
			m_rectBounding = new RectangleF(point.X, point.Y, 0, 0);
			for (int i=1;i<this.pointArray.Length;i++)
			{
				if (pointArray[i].X >= NodeMark)
				{
					i++;
					continue;
				}
				point = pointArray[i];
				m_rectBounding = RectangleF.FromLTRB(Math.Min(m_rectBounding.Left, point.X),  Math.Min(m_rectBounding.Top, point.Y),  Math.Max(m_rectBounding.Right, point.X), Math.Max(m_rectBounding.Bottom, point.Y));
			}

			nWidth = m_rectBounding.Width;
			nHeight = m_rectBounding.Height;
			nWidth0 = nWidth;
			nHeight0 = nHeight;

			this.m_nXRealCenter = m_rectBounding.Left+m_rectBounding.Width/2;
			this.m_nYRealCenter = m_rectBounding.Top+m_rectBounding.Height/2;
			// This pass skips only markers, so the companion entry after each marker is shifted
			// too, even though it was not counted in the bounds.
			for (int i=0; i<pointArray.Length; i++)
			{
				if (pointArray[i].X >= NodeMark)
					continue;
				pointArray0[i].X -= m_nXRealCenter;
				pointArray0[i].Y -= m_nYRealCenter;
				pointArray[i].X -= m_nXRealCenter;
				pointArray[i].Y -= m_nYRealCenter;
			}
			// An unset center (0,0) is taken from the points. A center read from CX/CY is kept, so
			// the shape is drawn at that center.
			if(m_nXCenter == 0 && m_nYCenter ==0)
			{
				m_nXCenter = this.m_nXRealCenter;
				m_nYCenter = this.m_nYRealCenter;
				m_nXCenter0 = m_nXCenter;
				m_nYCenter0 = m_nYCenter;
			}
			if(m_nXRotateCenter == 0 && m_nYRotateCenter ==0)
			{
				m_nXRotateCenter = this.m_nXRealCenter;
				m_nYRotateCenter = this.m_nYRealCenter;
				m_nXRotateCenter0 = m_nXRotateCenter;
				m_nYRotateCenter0 = m_nYRotateCenter;
			}

			// From here on the bounds are center-relative and include half the stroke width on
			// each side.
			m_rectBounding = RectangleF.FromLTRB(-nWidth/2, -nHeight/2, nWidth/2, nHeight/2);
			m_rectBounding.Inflate(nStrokeWidth/2f, nStrokeWidth/2f);

			// The rotate handle sits above the top edge by m_nRotateCircleHeight plus one
			// diameter.
			float x = -1* this.m_nRotateCircleRadius;
			float y = -1 * (this.m_nRotateCircleHeight+2*this.m_nRotateCircleRadius+nHeight/2);
			m_rectMidtop = new RectangleF(x, y, 2*m_nRotateCircleRadius, 2*m_nRotateCircleRadius);
			x = nWidth/2;
			y = nHeight/2;
			m_rectRightbottom = new RectangleF(x, y, 2*m_nRotateCircleRadius, 2*m_nRotateCircleRadius);

			// The link rectangle sits inside the bottom-left corner, pulled in by half the stroke
			// width.
			x = -1*(nWidth-nStrokeWidth)/2;
			y = (nHeight-nStrokeWidth)/2;
			m_rectLink = new RectangleF(x, y-this.m_nLinkRectangleLen, this.m_nLinkRectangleLen, this.m_nLinkRectangleLen);
		}

		/// <summary>
		/// Scales the centers, the size and the real points about the origin. Markers are
		/// untouched, so segment widths keep their size. SvgEnd then commits the result to
		/// attributes.
		/// </summary>
		public override bool SvgScale(float scaleX, float scaleY)
		{
			m_nXCenter *= scaleX;
			m_nYCenter *= scaleY;
			m_nXRotateCenter *= scaleX;
			m_nYRotateCenter *= scaleY;
			nWidth *= scaleX;
			nHeight *= scaleY;
			for (int i=0; i<pointArray.Length; i++)
			{
				if (pointArray[i].X < NodeMark)
				{
					pointArray[i].X *= scaleX;
					pointArray[i].Y *= scaleY;
				}
			}
			this.SvgEnd();
			return true;
		}
		/// <summary>
		/// Commits the current state as the new baseline and serializes it back to attributes.
		/// </summary>
		public override bool SvgEnd()
		{
			m_nXCenter0 = this.m_nXCenter;
			m_nYCenter0 = this.m_nYCenter;

			m_nXRotateCenter0 = m_nXRotateCenter;
			m_nYRotateCenter0 = m_nYRotateCenter;
			m_nRotateAngle0 = m_nRotateAngle;

			nWidth0 =nWidth;
			nHeight0 =nHeight;

			// The baseline is reallocated only when its length differs; it is then overwritten
			// element by element.
			if (pointArray0.Length != pointArray.Length)
			{
				pointArray0 = new PointF[pointArray.Length];
			}
			for (int i=0;i<pointArray.Length ;i++)
			{
				pointArray0[i] = pointArray[i];
			}


			float x = 0;
			float y = 0;
			string text = "";
			// Real points are written back in absolute coordinates by adding the center, and
			// markers are written raw. Values use two decimals, so -10 with a center of 20 becomes
			// "10.00".
			for (int i=0; i<pointArray.Length; i++)
			{
				if (pointArray[i].X < NodeMark)
				{
					x = pointArray[i].X + m_nXCenter;
					y = pointArray[i].Y + m_nYCenter;
				}
				else
				{
					x = pointArray[i].X;
					y = pointArray[i].Y;
				}
					
				text += x.ToString("f2", localFormatProvider) +"," + y.ToString("f2", localFormatProvider) + " ";
			}

			this.Points = text.Trim();

			this.SetTransformData();

			this.CX = m_nXCenter.ToString("f2", localFormatProvider);
			this.CY = m_nYCenter.ToString("f2", localFormatProvider);
			this.RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
			this.RY = m_nYRotateCenter.ToString("f2", localFormatProvider);

			base.SvgEnd();
			return true;
		}
		/// <summary>
		/// Builds the runtime state from the loaded attributes: points, transform, centers,
		/// optional unit conversion, then center-relative points through GetBoundingRect. It must
		/// run after all attributes are set, because it reads Points, CX, CY, RX and RY.
		/// </summary>
		public override void FinishEleAttr()
		{
			base.FinishEleAttr();
			this.ParsePointsData(Points);

			this.ParseTransformData(Transform);

			if (CX.Length > 0)
			{
				m_nXCenter = SvgDoc.ParseFloat(CX, localFormatProvider);
			}

			if (CY.Length > 0)
			{
				m_nYCenter = SvgDoc.ParseFloat(CY, localFormatProvider);
			}

			if (RX.Length > 0)
			{
				m_nXRotateCenter = SvgDoc.ParseFloat(RX, localFormatProvider);
			}

			if (RY.Length > 0)
			{
				m_nYRotateCenter = SvgDoc.ParseFloat(RY, localFormatProvider);
			}

			// Conversion maps X to (x + m_nXDiff) * ratio - m_nXDiff and scales Y by its ratio
			// alone. For example, x 10 with m_nXDiff 5 and ratio 2 gives 25. Markers are not
			// converted.
			if( m_doc.GetSvgRoot().m_bConvert)
			{
				float nXRatio = this.m_doc.GetSvgRoot().m_nXRatio;
				float nYRatio = this.m_doc.GetSvgRoot().m_nYRatio;
				m_nXCenter = m_nXCenter * nXRatio + (SvgElement.m_nXDiff * nXRatio - SvgElement.m_nXDiff);
				m_nYCenter *= nYRatio;
				m_nXRotateCenter = m_nXRotateCenter * nXRatio + (SvgElement.m_nXDiff * nXRatio - SvgElement.m_nXDiff);
				m_nYRotateCenter *= nYRatio;
				nWidth *= nXRatio;
				nHeight  *= nYRatio;
				for (int i=0; i<pointArray.Length; i++)
				{
					if (pointArray[i].X < NodeMark)
					{
						pointArray[i].X = pointArray[i].X * nXRatio + (SvgElement.m_nXDiff * nXRatio - SvgElement.m_nXDiff);
						pointArray[i].Y *= nYRatio;
						pointArray0[i].X = pointArray0[i].X * nXRatio + (SvgElement.m_nXDiff * nXRatio - SvgElement.m_nXDiff);
						pointArray0[i].Y *= nYRatio;
					}
				}

				// Points are still absolute at this stage, so they are written back without adding
				// the center.
				float x = 0;
				float y = 0;
				string text = "";
				for (int i=0; i<pointArray.Length; i++)
				{
					x = pointArray[i].X;
					y = pointArray[i].Y;
					
					text += x.ToString("f2", localFormatProvider) +"," + y.ToString("f2", localFormatProvider) + " ";
				}

				this.Points = text.Trim();
				this.CX = m_nXCenter.ToString("f2", localFormatProvider);
				this.CY = m_nYCenter.ToString("f2", localFormatProvider);
				this.RX = m_nXRotateCenter.ToString("f2", localFormatProvider);
				this.RY = m_nYRotateCenter.ToString("f2", localFormatProvider);

				m_nXRotateCenter0 = m_nXRotateCenter;
				m_nYRotateCenter0 = m_nYRotateCenter;
				m_nRotateAngle0 = m_nRotateAngle;
				this.SetTransformData();
			}

			// Baselines are recorded after GetBoundingRect so they hold the possibly converted
			// centers.
			this.GetBoundingRect();
			m_nXRotateCenter0 = m_nXRotateCenter;
			m_nYRotateCenter0 = m_nYRotateCenter;
			m_nXCenter0 = m_nXCenter;
			m_nYCenter0 = m_nYCenter;
		}

		/// <summary>
		/// An unselected shape with a transparent fill is hit when any baseline entry lies within a
		/// 16 by 16 square around the center-relative point. Otherwise the base result stands.
		/// </summary>
		public override SvgElement.PointPosition SearchPoint(PointF point)
		{
			if (this.m_bSelected)
			{
				return base.SearchPoint(point);
			}
			SvgElement.PointPosition pp;
			pp = base.SearchPoint(point);

			point = this.TranslatePointToCenter(point);
			if (pp == SvgElement.PointPosition.ppUndefined && this.Fill == Color.Transparent)
			{
				RectangleF rectOper = new RectangleF(point.X-8, point.Y-8,  16,  16);

				int nCount = this.pointArray0.Length;
				for (int i=0;i<nCount ;i++)
				{
					if (rectOper.Contains(this.pointArray0[i]))
					{
						return SvgElement.PointPosition.ppSelect;
					}
				}
				return SvgElement.PointPosition.ppUndefined;
			}
			return pp;
		}

		/// <summary>
		/// Packs the editable state as transform:CX CY RX RY fill stroke width:points, for
		/// SetMayModifyAttribute to restore.
		/// </summary>
		public override string GetMayModifyAttribute()
		{
			string ss = this.Transform;
			 ss += ":";
			 ss += this.CX+" ";
			 ss += this.CY+" ";
			 ss += this.RX+" ";
			 ss += this.RY+" ";
			 ss += this.Fill.ToArgb().ToString()+" ";
			 ss += this.Stroke.ToArgb().ToString()+" ";
			 ss += this.StrokeWidth;
			 ss += ":" + this.Points;
			 return ss;
		}

		/// <summary>
		/// Needs exactly three colon-separated parts, else it returns at once. The transform is
		/// applied before the middle part is checked, and the method also returns early if that
		/// part has fewer than seven space-separated values. Fill always ends transparent, whatever
		/// value was stored. FinishEleAttr then rebuilds all runtime state from the restored
		/// attributes.
		/// </summary>
		public override void SetMayModifyAttribute(string attr)
		{
			string[] attr1 = attr.Split(new char[] {':'});
			if(attr1.Length != 3)
			{
				return;
			}

			this.ParseTransformData(attr1[0]);
			Transform = attr1[0];

			string[] attr2 = attr1[1].Split(new char[]{' '});
			if(attr2.Length<7)
			{
				return;
			}
			CX = attr2[0];
			CY = attr2[1];
			RX = attr2[2];
			RY = attr2[3];
			this.Fill = Color.FromArgb(int.Parse(attr2[4], localFormatProvider));
			this.Fill = Color.Transparent;
			this.Stroke = Color.FromArgb(int.Parse(attr2[5], localFormatProvider));
			this.StrokeWidth = attr2[6];
			this.Points = attr1[2];

			this.FinishEleAttr();
		}

		/// <summary>
		/// The base operation is kept for the none type and for types not listed. Listed types get
		/// an operation that carries the current center, angle or stretch point.
		/// </summary>
		public override SvgOperation GetOperation(SvgOperation.OperationType type)
		{
			SvgOperation oper = base.GetOperation(type);
			if (type == SvgOperation.OperationType.OperationType_None) 
			{
				return oper;
			}

			switch(type)
			{
				case SvgOperation.OperationType.OperationType_Create:
				{
					SvgOperationCreate operation = new SvgOperationCreate(type, this);
					oper = operation;
					break;
				}
				case SvgOperation.OperationType.OperationType_Move:
				{
					SvgOperationMove operation = new SvgOperationMove(type, this);
					operation.m_nXCenter = m_nXCenter;
					operation.m_nYCenter = m_nYCenter;
					oper = operation;
					break;
				}
				case SvgOperation.OperationType.OperationType_Rotate:
				{
					SvgOperationRotate operation = new SvgOperationRotate(type, this);
					operation.m_nRotateAngle = this.m_nRotateAngle;
					oper = operation;
					break;
				}
				case SvgOperation.OperationType.OperationType_Stretch:
				{
					SvgOperationStretch operation = new SvgOperationStretch(type, this);
					operation.point = this.m_ptStretchCurrent;
					oper = operation;
					break;
				}
			}
			return oper;
		}
		/// <summary>
		/// Create is replayed by showing growing prefixes of pointArray0, from two entries up to
		/// all of them, with a 20 ms pause and a panel refresh at each step. Other operations go to
		/// the base. Afterwards pointArray is restored to a full copy of the baseline.
		/// </summary>
		public override void Replay(Panel panel, SvgOperation oper)
		{
			if (oper.operationtype != SvgOperation.OperationType.OperationType_Create) 
			{
				base.Replay(panel, oper);
				return;
			}
			Graphics g = panel.CreateGraphics();
			{
				int nCount = this.pointArray.Length;
				for (int i=1; i<nCount; i++)
				{
					PointF[] points = new PointF[i+1];
					for (int j=0; j<=i; j++) 
					{
						points[j] = pointArray0[j];
					}
					this.pointArray = points;
					System.Threading.Thread.Sleep(20);
					panel.Refresh();
				}
			}
			g.Dispose();

			this.pointArray = new PointF[pointArray0.Length];
			for (int i=0;i<pointArray0.Length ;i++)
			{
				pointArray[i] = pointArray0[i];
			}
		}

		public override PathInfo GetPathInfo()
		{
			PathInfoModePolyline pl = new PathInfoModePolyline(this);
			return pl;
		}
	}

}
