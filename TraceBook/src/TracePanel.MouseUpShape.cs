/*
 * Handles the pointer-up and follow-up editing work of the drawing panel: erasing along the
 * pointer path, committing or cancelling the transform in progress for a given pen slot, merging
 * selected table cells, opening hyperlinked media and files, zooming a selection, snapping the
 * compasses onto a nearby arc, arrow-key nudges, timed object movement and replay of recorded
 * drawing operations. Each pen slot has its own state in arrays indexed by indexPen (view state,
 * selection list, previous point, cursor type, current element id). MouseUpTransShape runs first
 * and ends by calling EndTransShape, which commits edits through the document and resets that slot
 * to idle. Movement playback is driven by a 200 ms timer that calls MoveObject until the document
 * reports no further step.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using FenmeNo.BBT.Client.UI;
using Timer = System.Windows.Forms.Timer;


namespace TraceBook
{
    public partial class TracePanel : System.Windows.Forms.Panel, ITRACEPanel
    {
		/// <summary>
		/// Euclidean distance between two points; the compass snapping in MouseUpTransShape
		/// compares it against 15 pixels.
		/// </summary>
		private double GetDistance(PointF p, PointF p2)
		{
			// Example: (0,0) and (3,4) give sqrt(9 + 16) = 5.
			double d = Math.Sqrt((double) ((Math.Abs(p.X-p2.X)) * (Math.Abs(p.X-p2.X)) + 
				(Math.Abs(p.Y-p2.Y)) * (Math.Abs(p.Y-p2.Y))));
			return d;
		}

		// 计算两点所组成的直线与坐标轴的角度,pt0 
		private float GetAngle(PointF pt0, PointF pt1)
		{

			// Result is in radians in the range 0 to 2π, measured from pt0 toward pt1 with screen
			// Y pointing down, so the angle grows clockwise on screen.
			double angle=0;	//返点角度
			double angle0,angle1;

			// cy holds the horizontal offset and cx the vertical one, so angle0 is the acute angle
			// to the horizontal axis, atan(|dy| / |dx|).
			float cy = Math.Abs(pt1.X -pt0.X);
			float cx = Math.Abs(pt1.Y - pt0.Y);
			// When both points share an X, the float division yields infinity and Atan gives π/2,
			// so a vertical line still resolves to π/2 or 3π/2 through the else branch below.
			angle0 = Math.Atan(cx/cy);

			// Adjust for quandrant
			if(pt1.X > pt0.X) 
			{
				// Target to the right and above pt0 (smaller Y): the angle lies in the last
				// quarter. Example: pt0 (0,0), pt1 (10,-10) gives angle0 = π/4 and a result of
				// 7π/4.
				if(pt1.Y < pt0.Y)
				{
					angle1 = 2*Math.PI - angle0;
				}
				else 
				{
					// Target to the right and below: the acute angle is used unchanged, e.g.
					// (10,10) gives π/4.
					angle1 = angle0;
				}
			}
			else 
			{
				// Target to the left (or at the same X) and above: result is π plus the acute
				// angle, e.g. (-10,-10) gives 5π/4.
				if(pt1.Y < pt0.Y) 
				{
					angle1 = Math.PI + angle0;
				}
				else 
					angle1 = Math.PI - angle0;
			}
			angle = angle1;
			return (float) angle;
		}

		// 以0时刻的pt0为中心点，写一个新的直线函数，根据当前角度angle0求直线绘制前与坐标轴角度angle1，
		// （angle1-angle0）即为直线旋转的角度
		private PointF MathToolDrawLine(Point pt0, Point pt1, float angle, float hh)
		{
			// Returns the foot of the perpendicular from pt1 onto a line through pt0 that runs in
			// direction angle and is shifted by hh along its normal, i.e. the point offset by
			// (hh·sin a, −hh·cos a) from pt0.
			PointF ptt = new PointF();
 
			// angle arrives in degrees; the C# remainder keeps the sign, so after this it lies
			// strictly between -360 and 360 before conversion to radians.
			angle %= 360;
			angle = angle*(float)Math.PI/180;

			//当前角度
			if(angle == 0)
			{
				// At 0 the line is horizontal at pt0.Y - hh, so the foot simply keeps pt1's X;
				// this case also avoids -1/tan(0) below.
				ptt.X = pt1.X;
				ptt.Y = pt0.Y - hh;
				return ptt;
			}
			else if(angle == (float)Math.PI)
			{
				// At π the normal flips, so the horizontal line lies hh below pt0 instead of
				// above.
				ptt.X = pt1.X;
				ptt.Y = pt0.Y + hh;
				return ptt;
			}
			else if(angle == (float)(Math.PI/2) || angle == (float)(-3*Math.PI/2))
			{
				// At a quarter turn the line is vertical at pt0.X + hh; tan would be unbounded
				// here, so the vertical cases are handled apart.
				ptt.X = pt0.X + hh;
				ptt.Y = pt1.Y;
				return ptt;
			}
			else if(angle == (float)(-Math.PI/2) || angle == (float)(3*Math.PI/2))
			{
				// At three quarters of a turn (or minus a quarter) the vertical line lies hh to
				// the left of pt0.
				ptt.X = pt0.X - hh;
				ptt.Y = pt1.Y;
				return ptt;
			}
			else if(angle < 0)
			{
				// Negative angles are rewritten with -angle so that eta ends up equal to
				// tan(angle) and the shifted start matches the positive branch.
				double eta = -Math.Tan(-angle);
				double new_start_x = pt0.X - hh*Math.Sin (-angle);
				double new_start_y = pt0.Y - hh*Math.Cos(-angle);
				
				// Intercept of the shifted line y = eta·x + c through the offset start point.
				double new_start_value=new_start_y
					-eta*new_start_x;
				// beta is the slope of the perpendicular through pt1, and new_end_value is its
				// intercept; the two lines intersect at ptt.
				double beta=-1/eta;
				double new_end_value=pt1.Y-beta*pt1.X;

				// Intersection of the two lines. Example: pt0 (0,0), pt1 (10,0), angle 45, hh 0
				// gives eta 1, c 0, beta -1, intercept 10, so x = (0-10)/(-2) = 5 and y = 5.
				ptt.X=(float)((new_start_value-new_end_value)/(beta-eta));
				ptt.Y=(float)(beta*ptt.X+new_end_value);

				return ptt;
			}
			else // if( angle > 0 )
			{
				// Positive-angle case: the start point is moved hh along the normal (sin a, -cos
				// a) before building the line through it.
				double eta = Math.Tan(angle);
				double new_start_x = pt0.X + hh*Math.Sin(angle);
				double new_start_y = pt0.Y - hh*Math.Cos(angle);
				double new_start_value=new_start_y
					-eta*new_start_x;
				double beta=-1/eta;
				double new_end_value=pt1.Y-beta*pt1.X;
				ptt.X=(float)((new_start_value-new_end_value)/(beta-eta));
				// Y is taken from the shifted line; at the intersection this equals the value on
				// the perpendicular.
				ptt.Y=(float)(eta*ptt.X+new_start_value);

				return ptt;
			}
        
		}
 
		
        /// <summary>
        /// Called for each pointer move while erasing with pen slot indexPen; m_ptPrev and
        /// m_ptBrush for that slot must already be set up by the pointer-down handling.
        /// </summary>
        public void MouseMoveRubber(Point p, int indexPen)
        {
            // Moves smaller than this many pixels are ignored, so the erase rectangle is only
            // computed once the pointer has travelled far enough.
            int intervalValue = 15;
            // 防止点的密度超过光标
            int intervalX = Math.Abs(p.X - this.m_ptPrev[indexPen].X);
            int intervalY = Math.Abs(p.Y - this.m_ptPrev[indexPen].Y);
            // The move is skipped only when X moved less than 15 and Y moved at most 15; a large
            // step on either axis is processed.
            if (intervalX < intervalValue && intervalY <= intervalValue)
            {
                return;
            }
            // Every accepted point is appended to the slot's brush trail, which the region eraser
            // later draws as a curve.
            m_ptBrush[indexPen].Add(new Point(p.X, p.Y));
            int nWidth = m_docTraceBook.m_bRubberWidth;
            // Rectangle spanning the previous and current point, padded by half the eraser width
            // and at least nWidth in each direction. Example: prev (100,100), p (120,105), width
            // 30 gives (85,85) with size 30×30.
            Rectangle rect = new Rectangle((p.X > m_ptPrev[indexPen].X ? m_ptPrev[indexPen].X : p.X) - nWidth / 2,
                (p.Y > m_ptPrev[indexPen].Y ? m_ptPrev[indexPen].Y : p.Y) - nWidth / 2,
                intervalX > nWidth ? intervalX : nWidth,
                intervalY > nWidth ? intervalY : nWidth);
            // The previous point advances only after the rectangle is built from the old value.
            m_ptPrev[indexPen] = p;

            // On a filled page the eraser stamps localImage at the pointer and draws nothing else.
            if (m_mainForm.bFilledPage)
            {
                //滴水画笔效果
                if (localImage != null)
                {
                    localGraphics.DrawImage(localImage, p.X, p.Y);
                    this.Refresh();
                }
            }
            else
            {
                // Region eraser mode only shows the outline and the red trail; it does not call
                // ProcessRubber, so no content is removed here.
                if (m_mainForm.m_bIsRegionRubber == true)
                {
                    // 局部黑板擦：显示擦除轨迹
                    m_ptPrev[indexPen] = p;
                    // Refresh repaints the page first so the outline and trail are drawn on top of
                    // a fresh image rather than accumulating.
                    this.Refresh();
                    Graphics g = Graphics.FromHwnd(this.Handle);
                    Pen myPen = new Pen(Color.Black, 1);

                    g.DrawEllipse(myPen, rect.Left, rect.Top, nWidth, nWidth);
                    System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                    // The ArrayList of points is copied into a Point array because
                    // GraphicsPath.AddCurve takes an array.
                    Point[] points = (Point[])m_ptBrush[indexPen].ToArray(typeof(Point));
                    path.AddCurve(points);
                    Pen redPen = new Pen(Color.Red);
                    g.DrawPath(redPen, path);
                    path.Dispose();
                    redPen.Dispose();
                    myPen.Dispose();
                    g.Dispose();
                }
                else if (m_docTraceBook.ProcessRubber(rect))
                {
                    m_ptPrev[indexPen] = p;
                    this.Refresh();
                    Graphics g = Graphics.FromHwnd(this.Handle);
                    Pen myPen = new Pen(Color.Black, 1);

                    g.DrawEllipse(myPen, rect.Left, rect.Top, nWidth, nWidth);
                    myPen.Dispose();
                    g.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens what an element's link target points at: Flash files in the embedded player, video
        /// files either in the inline player or externally, and anything else through the shell.
        /// </summary>
        private void ProcessHyperLink(SVGLib.SvgElement eleSvg)
        {
            // link and fileName both start as the raw target; fileName is narrowed to the part
            // from the last backslash on.
            string link = eleSvg.Target;
            string fileName = eleSvg.Target;
            try
            {
                // With no backslash LastIndexOf returns -1 and Substring throws; the empty catch
                // leaves fileName as the whole target.
                fileName = link.Substring(link.LastIndexOf("\\"));
            }
            catch (Exception)
            {
            }
            // An empty or null target does nothing.
            if (link != null && link.Length > 0)
            {
                // 链接文件不存在时，使用教案目录下的同名文件
                if (!File.Exists(link) && File.Exists(m_mainForm.m_strPathTBK + "\\" + fileName))
                {
                    string localLink = m_mainForm.m_strPathTBK + "\\" + fileName;
                    eleSvg.SetLinkTarget(localLink);
                    link = localLink;
                }
                // Extensions are compared case-sensitively, so only the all-lower and all-upper
                // spellings listed are recognised.
                if ((link.EndsWith(".swf") || link.EndsWith(".SWF")))
                {
                    this.m_FlashPlayer.axShockwaveFlash1.Movie = link;
                    this.m_FlashPlayer.axShockwaveFlash1.EmbedMovie = false;
                    // The player is placed so that its top-left corner sits half the bounding box
                    // away from the element's centre, plus the translation offset.
                    this.m_FlashPlayer.Location = new Point((int)(eleSvg.m_nXTranslateDist0 + eleSvg.m_nXCenter0 - eleSvg.m_rectBounding.Width / 2f), (int)(eleSvg.m_nYTranslateDist0 + eleSvg.m_nYCenter0 - eleSvg.m_rectBounding.Height / 2f));
                    this.m_FlashPlayer.Width = (int)eleSvg.m_rectBounding.Width;
                    this.m_FlashPlayer.Height = (int)eleSvg.m_rectBounding.Height;
                    // The Flash control is rewound to frame 0 before Play, so each click starts
                    // the movie from the beginning.
                    this.m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                    this.m_FlashPlayer.axShockwaveFlash1.GotoFrame(0);
                    this.m_FlashPlayer.axShockwaveFlash1.Play();
                    this.m_FlashPlayer.Show();
                    this.Controls.Add(m_FlashPlayer);
                }
                else if (link.EndsWith(".wmv") || link.EndsWith(".WMV") ||
                    link.EndsWith(".avi") || link.EndsWith(".AVI") ||
                    link.EndsWith(".dat") || link.EndsWith(".DAT") ||
                    link.EndsWith(".mpg") || link.EndsWith(".MPG") ||
                    link.EndsWith(".asf") || link.EndsWith(".ASF") ||
                    link.EndsWith(".flv") || link.EndsWith(".FLV") ||
                    link.EndsWith(".hlv") || link.EndsWith(".HLV") ||
                    link.EndsWith(".mp4") || link.EndsWith(".MP4") ||
                    link.EndsWith(".rmvb") || link.EndsWith(".RMVB") ||
                    link.EndsWith(".rm") || link.EndsWith(".RM") ||
                    link.EndsWith(".mkv") || link.EndsWith(".MKV") ||
                    link.EndsWith(".vob") || link.EndsWith(".VOB") ||
                    link.EndsWith(".264avi") || link.EndsWith(".264AVI") ||
                    link.EndsWith(".264ts") || link.EndsWith(".264TS") ||
                    link.EndsWith(".rm") || link.EndsWith(".rm"))
                {
                    // A press held for more than 500 ms opens the video in the external associated
                    // program; a shorter click plays it inline.
                    if (System.Environment.TickCount - TimeMouseDown > 500)
                    {
                        Version osVersion;
                        osVersion = System.Environment.OSVersion.Version;		// 取得操作系统，获取系统版本号等属性的值          
                        if ((link.ToLower().EndsWith(".exe")) && (osVersion.Major > 5 || (osVersion.Major == 5 && osVersion.Minor >= 3)))//System.Environment.OSVersion.Version
                        {
                            // The "runas" verb asks the shell to run the executable elevated; the
                            // final 5 is the Win32 SW_SHOW window state.
                            ShellExecute(IntPtr.Zero, "runas", link, "", "", 5);
                        }
                        else
                        {
                            ShellExecute(IntPtr.Zero, "open", link, "", "", 5);
                        }
                    }
                    else
                    {
                        // Unlike the Flash case, the translation offset is added only when the
                        // element reports being translated.
                        m_MultiMediaPlayer.SetupVideoWithRect(eleSvg, 
                            link,
                            (int)(((eleSvg.m_bTranslated) ? eleSvg.m_nXTranslateDist0 : 0) + eleSvg.m_nXCenter0 - eleSvg.m_rectBounding.Width / 2f),
                            (int)(((eleSvg.m_bTranslated) ? eleSvg.m_nYTranslateDist0 : 0) + eleSvg.m_nYCenter0 - eleSvg.m_rectBounding.Height / 2f),
                            (int)(eleSvg.m_rectBounding.Width),
                            (int)(eleSvg.m_rectBounding.Height));
                        // Command(1) is issued right after setup, and the panel repaints to show
                        // the player in place.
                        m_MultiMediaPlayer.Command(1);
                        this.Refresh();
                    }
                }
                else
                {
                    Version osVersion;
                    osVersion = System.Environment.OSVersion.Version;		// 取得操作系统，获取系统版本号等属性的值
                    if ((link.ToLower().EndsWith(".exe")) && (osVersion.Major > 5 || (osVersion.Major == 5 && osVersion.Minor >= 3))) 
                    {
                        ShellExecute(IntPtr.Zero, "runas", link, "", "", 5);
                    }
                    else
                    {
                        // A null verb lets the shell use the file's default action.
                        ShellExecute(IntPtr.Zero, null, link, "", "", 5);
                    }
                }
            }
        }

		// 在MouseDown中没有移动点转换为当前坐标，因此移动的距离还需要进行计算
		public void MouseUpTransShape(Point p, int indexPen)
		{
            // Merge handling applies only when exactly one element is selected for this pen and it
            // carries the merge flag; that element is then treated as a table.
            if (m_lstSelSvgID[indexPen].Count == 1)
            {
                SVGLib.SvgElement me = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][0]);
                // 如果是按下一个单元格
                if (me.m_bMerge)
                {
                    // The flag is cleared first so the merge happens once per pointer-up.
                    me.m_bMerge = false;
                    SVGLib.SvgTable st = (SVGLib.SvgTable)me;

                    // A merge needs at least two selected cells; with zero or one nothing changes.
                    if (st.lstSelSvgID.Count <= 1)
                    {
                    }
                    else
                    {
                        // 计算每个单元格的中心坐标以及宽高
                        int id0 = (int)st.lstSelSvgID[0];
                        // The first selected cell seeds the bounding box and supplies the stroke,
                        // fill and stroke width for the merged cell.
                        SVGLib.SvgCell cell = (SVGLib.SvgCell)m_docTraceBook.m_svg.GetSvgElement(id0);
                        float minX = cell.m_nXCenter - cell.nWidth / 2.0f;
                        float minY = cell.m_nYCenter - cell.nHeight / 2.0f;
                        float maxX = cell.m_nXCenter + cell.nWidth / 2.0f;
                        float maxY = cell.m_nYCenter + cell.nHeight / 2.0f;

                        Color strok = cell.Stroke;
                        Color fill = cell.Fill;
                        string width = cell.StrokeWidth;
                        // 去除单元格并删除单元格
                        st.elementsList.Remove(cell.getInternalId());
                        m_docTraceBook.m_svg.DeleteElement(cell);
                        
                        // 取第二个单元格，以及位置大小
                        for (int i = 1; i < st.lstSelSvgID.Count; i++)
                        {
                            cell = (SVGLib.SvgCell)m_docTraceBook.m_svg.GetSvgElement((int)st.lstSelSvgID[i]);
                            // The box grows to cover each further cell. Example: cells centred at
                            // (50,50) and (70,50), each 20×20, give minX 40, maxX 80, minY 40,
                            // maxY 60.
                            if (minX > (cell.m_nXCenter - cell.nWidth / 2.0f))
                            {
                                minX = cell.m_nXCenter - cell.nWidth / 2.0f;
                            }
                            if (minY > (cell.m_nYCenter - cell.nHeight / 2.0f))
                            {
                                minY = cell.m_nYCenter - cell.nHeight / 2.0f;
                            }
                            if (maxX < (cell.m_nXCenter + cell.nWidth / 2.0f))
                            {
                                maxX = cell.m_nXCenter + cell.nWidth / 2.0f;
                            }
                            if (maxY < (cell.m_nYCenter + cell.nHeight / 2.0f))
                            {
                                maxY = cell.m_nYCenter + cell.nHeight / 2.0f;
                            }
                            // 去除单元格并删除单元格
                            st.elementsList.Remove(cell.getInternalId());
                            m_docTraceBook.m_svg.DeleteElement(cell);
                        }

                        // 增加新的单元格
                        SVGLib.SvgCell cellNew = m_docTraceBook.m_svg.AddCell(st);
                        float fx = minX;
                        float fy = minY;
                        float fWidth = maxX - minX;
                        float fHeight = maxY - minY;
                        // Coordinates are stored as strings with two decimals using the main
                        // form's format provider so the decimal separator stays consistent.
                        cellNew.X       = fx.ToString("f2", MainForm.localFormatProvider);
                        cellNew.Y       = fy.ToString("f2", MainForm.localFormatProvider);
                        cellNew.Height  = fHeight.ToString("f2", MainForm.localFormatProvider);
                        cellNew.Width   = fWidth.ToString("f2", MainForm.localFormatProvider);
                        cellNew.Stroke  = strok;
                        cellNew.Fill    = fill;
                        cellNew.StrokeWidth = width;
                        // FinishEleAttr is called after all attributes are set, and only then is
                        // the cell registered in the table's element list.
                        cellNew.FinishEleAttr();

                        st.elementsList.Add(cellNew.getInternalId());
                        this.Refresh();
                    }
                }
            }
            // The context menu is shown only when a popup was requested and the multi-pen toolbar
            // button is not checked; the request flag is cleared first.
            if (this.bPopupMenu == true && !m_mainForm.tbUpMultiPen_new.Checked)
            {
                this.bPopupMenu = false;
                // The hold time since pointer-down decides whether the menu offers the OCR result:
                // more than 500 ms sets bShowOcrResult.
                if (System.Environment.TickCount - TimeMouseDown > 500)
                    bShowOcrResult = true;
                else
                    bShowOcrResult = false;
                // ReplyMessage(1) answers the pending sent message before the modal menu loop
                // starts.
                ReplyMessage(1);
                m_mainForm.contextMenu1.Show(this, p);
            }

			// 进行点的坐标转换
			m_nCurCursorType[indexPen] = m_docTraceBook.SearchCursorPos(p, ref m_nCurSvgId[indexPen]);
			
			//根据鼠标所点击的元素上的超链接进行定向播放
			if (m_nCurCursorType[indexPen] == SVGLib.SvgElement.PointPosition.ppTargetLink)
			{
                SVGLib.SvgElement eleSvg = m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                // The link target is fetched before ProcessHyperLink reads eleSvg.Target.
                eleSvg.GetLinkTarget();

                this.ProcessHyperLink(eleSvg);
			}

			// Per-gesture flags are reset before the shape is committed so the next press starts
			// fresh.
			fFirstRotate = true;
			m_bNeedBackground = false;
			m_svgNewEle = null;
			m_bDragCopyed = false;
			m_bMoved = false;
			m_bProtractorDown = false;

			// Each arc, pie or line still being drawn is finalised with SvgEnd and the reference
			// released.
			if(svgArc != null)
			{
				svgArc.SvgEnd();
				svgArc = null;
			}
			if(svgPie != null)
			{
				svgPie.SvgEnd();
				svgPie = null;
			}
            if (svgLine != null)
            {
                svgLine.SvgEnd();
                svgLine = null;
            }
			// A moved rotation centre is hidden and locked again once the pointer is released.
			if(m_bRotateCenterMoved)
			{
				m_bRotateCenterMoved = false;
                m_bCanMoveRotateCenter = false;
				if(m_svgMoveRotateCenter != null)
				{
					m_svgMoveRotateCenter.m_bShowRotateCenter = false;
				}
			}
			// EndTransShape runs after the temporary shapes are closed and before the region zoom
			// below, so any pan or stretch is already committed when zoom applies.
			EndTransShape(indexPen);
			
			if(m_mainForm.m_bRegionAdd)
			{
				// Dragging toward the lower right zooms in; any other direction zooms out.
				if(p.X > m_ptMouseDown.X && p.Y > m_ptMouseDown.Y)
                {
                    bZoomIn = true;
                }
                else
                {
                    bZoomIn = false;
                }
                SVGLib.SvgElement eleSvg = null;
				for(int i=0; i<m_lstSelSvgID[indexPen].Count; i++)
				{
					eleSvg = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][i]);
					if(eleSvg == null)
					{
						continue;
					}
					// Tool elements are skipped except the protractor, which is zoomed like
					// ordinary content.
					if(eleSvg.IsTool && eleSvg.getInternalId() != m_mainForm.m_nSvgProtractorId)
					{
						continue;
					}
                    // Each element is first moved so that the stretch is centred on the slot's
                    // previous point.
                    eleSvg.TranslatePointToCenterRun(m_ptPrev[indexPen]);
                    if (bZoomIn)
                    { 
                        // Zoom in by 1.20 and out by 0.833333333 (about 1/1.2), so one step in and
                        // one out almost restore the original size.
                        eleSvg.SvgStretch0(1.20, 1.20);
                    }
                    else
                    {
                        eleSvg.SvgStretch0(0.833333333, 0.833333333);
                    }
					
					eleSvg.SvgEnd();
				}
				// m_lstSelSvgID is the per-pen array, so this checks the number of pen slots, not
				// the selection size.
				if(m_lstSelSvgID.Length > 0)
				{
					Refresh();
				}
			}

            //量角器和圆弧方向对齐
            if (m_mainForm.m_nSvgCompassesId != -1)
            {
                // When the compasses exist and arcs are in focus, the compasses are pulled onto
                // any arc whose centre lies within 15 pixels of the compasses' rotation centre.
                SVGLib.SvgElement ele = m_docTraceBook.m_svg.GetSvgElement(m_mainForm.m_nSvgCompassesId);
                if (ele != null)
                {
                    if (this.FocusIdArray.Count > 0)
                    {
                        SVGLib.SvgImage compass_eleSvg = ((SVGLib.SvgImage)ele);
                        PointF pImageCenter = new PointF();
                        pImageCenter.X = compass_eleSvg.m_nXRotateCenter;
                        pImageCenter.Y = compass_eleSvg.m_nYRotateCenter;

                        if (ele != null)
                        {
                            //读画过的弧线
                            if (this.FocusIdArray.Count > 0)
                            {
                                for (int i = 0; i < this.FocusIdArray.Count; i++)
                                {
                                    // Every entry in FocusIdArray is cast to an arc, so the focus
                                    // list is expected to hold only arc ids.
                                    SVGLib.SvgArc a_eleSvg = ((SVGLib.SvgArc)m_docTraceBook.m_svg.GetSvgElement((int)this.FocusIdArray[i]));
                                    PointF pArcCenter = new PointF();
                                    pArcCenter.X = a_eleSvg.m_nXCenter;
                                    pArcCenter.Y = a_eleSvg.m_nYCenter;

                                    double D = 0;
                                    D = GetDistance(pImageCenter, pArcCenter);
                                    if (D < 15)
                                    {
                                        // A distance of exactly 0 means the centres already
                                        // coincide, so no pan is needed.
                                        if (D == 0)
                                            continue;
                                        float x0 = 0;
                                        float y0 = 0;
                                        // The pan is the difference of the two rotation centres.
                                        // Example: arc centre (105,100), compasses (100,100) gives
                                        // a pan of (5,0).
                                        x0 = (float)(a_eleSvg.m_nXRotateCenter - compass_eleSvg.m_nXRotateCenter);
                                        y0 = (float)(a_eleSvg.m_nYRotateCenter - compass_eleSvg.m_nYRotateCenter);

                                        compass_eleSvg.SvgPan(x0, y0);

                                        this.Refresh();
                                    }
                                }
                            }
                        }

                    }

                  
                }
            }

		}

		/// <summary>
		/// Asks the main form to set up the context menu state for the given point.
		/// </summary>
		public void ShowContentMenu(System.Drawing.Point pt)
		{
			m_mainForm.SetTraceContentMenuState(pt);
		}

		/// <summary>
		/// Commits the current operation of one pen slot and returns it to idle; every path through
		/// the switch ends with the same reset of view state, cursor type, element id, cursor and
		/// transform flag.
		/// </summary>
		public void EndTransShape(int indexPen)
		{
			switch( m_ViewState[indexPen] )
			{
				case OperationMode.STATE_SELECT:
					// A finished rubber-band selection only clears the selection rectangle; the
					// selected ids are kept.
					m_rectSelRange[indexPen] = Rectangle.Empty;
					this.Refresh();
					break;
				// 施加到图元上的操作，首先给一组操作取消的控制结构
				case OperationMode.STATE_PAN:
				case OperationMode.STATE_STRETCH:
				case OperationMode.STATE_ROTATE:
				case OperationMode.STATE_SIZEWE:
				case OperationMode.STATE_SIZENS:
					// Work is done only if a transform actually happened on this slot; otherwise
					// the state is just reset.
					if( m_bTransShape[indexPen] )
					{
						int nSvgId = -1;
						int size = m_lstSelSvgID[indexPen].Count;
						// 这部分的操作取消不能记录到教案的操作中
						this.m_docTraceBook.m_bIsDirty = true;
						// During drag-copy no modify record is added to the undo list; otherwise
						// one record covers all selected elements.
						if( !m_mainForm.m_bDragCopy )
						{
							m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleModify, m_mainForm.m_nIndexSvg, (ArrayList)m_lstSelSvgID[indexPen]);
						}
						for(int i=0; i<size; i++)
						{
							nSvgId = (int)m_lstSelSvgID[indexPen][i];
							// The true argument commits each element's transform; CancelTransShape
							// passes false for the same call.
							m_docTraceBook.ProcessSvgEnd(nSvgId, true);
						}
                        // In the traffic version a committed pan restarts the movement sequence:
                        // the document is reset, one step is taken and the move control is shown.
                        if (m_mainForm.m_bTrafficVersion && m_ViewState[indexPen] == OperationMode.STATE_PAN && fCanMove)
                        {
                            m_docTraceBook.ResetMove();
                            this.MoveObject();
                            this.Controls.Add(moveControl);
                            moveControl.Show();
                        }
					}
					break;
				case OperationMode.STATE_IDLE:
					break;
			}
			m_ViewState[indexPen] = OperationMode.STATE_IDLE;	
			m_nCurCursorType[indexPen] = SVGLib.SvgElement.PointPosition.ppUndefined;
			m_nCurSvgId[indexPen] = -1;
			this.Cursor = Cursors.Default;
			m_bTransShape[indexPen] = false;
		}

		/// <summary>
		/// Discards the current operation of one pen slot instead of committing it; no undo record
		/// is added and the dirty flag is untouched.
		/// </summary>
		public void CancelTransShape(int indexPen)
		{
			switch( m_ViewState[indexPen] )
			{
				case OperationMode.STATE_SELECT:
					m_rectSelRange[indexPen] = Rectangle.Empty;
					// Cancelling a selection also empties the selection list, unlike
					// EndTransShape, and repaints only if something was selected.
					if(m_lstSelSvgID[indexPen].Count > 0)
					{
						m_lstSelSvgID[indexPen].Clear();
						this.Refresh();
					}
					break;
				// 施加到图元上的操作，首先给一组操作取消的控制结构
				case OperationMode.STATE_PAN:
				case OperationMode.STATE_STRETCH:
				case OperationMode.STATE_ROTATE:
					// Only pan, stretch and rotate are rolled back here; the resize states fall
					// through to the reset below.
					if( m_bTransShape[indexPen] )
					{
						int nSvgId = -1;
						int size = m_lstSelSvgID[indexPen].Count;
						for(int i = 0; i < size; i++)
						{
							nSvgId = (int)m_lstSelSvgID[indexPen][i];
							m_docTraceBook.ProcessSvgEnd(nSvgId, false);
						}
						if( m_lstSelSvgID[indexPen].Count > 0 )
						{
							this.Refresh();
						}
					}
					break;
				case OperationMode.STATE_IDLE:
					break;
			}
			m_ViewState[indexPen] = OperationMode.STATE_IDLE;	
			m_nCurCursorType[indexPen] = SVGLib.SvgElement.PointPosition.ppUndefined;
			m_nCurSvgId[indexPen] = -1;
			this.Cursor = Cursors.Default;
			m_bTransShape[indexPen] = false;
		}

		/// <summary>
		/// The cursor follows the document state of pen slot 0 only: idle, transform, eraser,
		/// polyline and text use the arrow, all other states the cross.
		/// </summary>
		public void SetPanelCursor()
		{
			int indexPen = 0;
			switch( m_docTraceBook.m_eDocState[indexPen] )
			{
				case TraceBookDoc.OperationState.STATE_IDLE:
				case TraceBookDoc.OperationState.STATE_TRANSSHAPE:
				case TraceBookDoc.OperationState.STATE_RUBBER:
				case TraceBookDoc.OperationState.STATE_POLYLINE:
				case TraceBookDoc.OperationState.STATE_TEXT:
					this.Cursor = Cursors.Default;
					break;
				default:
					this.Cursor = Cursors.Cross;
					break;
			}
		}

		/// <summary>
		/// Commits any pending transform, clears the selection and refreshes the cursor; it does
		/// nothing until a document is attached.
		/// </summary>
		public void UpdateState(int indexPen)
		{
			if( m_docTraceBook != null )
			{
				EndTransShape(indexPen);
				ResetSelectObjects(indexPen);
				SetPanelCursor();
			}
		}

		// 键盘操作
		// 移动方向direction，0: 向上，1：向下，2：向左，3：向右
		//					 4：大幅向上，5：大幅向下，6：大后向左，7：大幅向右
		public void ProcessArrow(int direction)
		{
			// Arrow keys act on pen slot 0 only, and only while it is idle with a selection.
			int indexPen = 0;

			if(m_ViewState[indexPen] == OperationMode.STATE_IDLE && m_lstSelSvgID[indexPen].Count > 0)
			{
				int nId = -1;
				int size = m_lstSelSvgID[indexPen].Count;
				for(int i=0; i<size; i++)
				{
					nId = (int)m_lstSelSvgID[indexPen][i];
					if(direction == 0)
					{
						// Small steps move one pixel, large steps (directions 4 to 7) five pixels;
						// negative Y is up on screen.
						m_docTraceBook.ProcessSvgPan(nId, 0, -1);
					}
					else if(direction == 1)
					{
						m_docTraceBook.ProcessSvgPan(nId, 0, 1);
					}
					else if(direction == 2)
					{
						m_docTraceBook.ProcessSvgPan(nId, -1, 0);
					}
					else if(direction == 3)
					{
						m_docTraceBook.ProcessSvgPan(nId, 1, 0);
					}
					else if(direction == 4)
					{
						m_docTraceBook.ProcessSvgPan(nId, 0, -5);
					}
					else if(direction == 5)
					{
						m_docTraceBook.ProcessSvgPan(nId, 0, 5);
					}
					else if(direction == 6)
					{
						m_docTraceBook.ProcessSvgPan(nId, -5, 0);
					}
					else if(direction == 7)
					{
						m_docTraceBook.ProcessSvgPan(nId, 5, 0);
					}
				}
				// The slot is briefly put into pan state with the transform flag set so that
				// EndTransShape records one undo entry and commits the nudge, then both are set
				// back to idle.
				m_ViewState[indexPen] = OperationMode.STATE_PAN;
				m_bTransShape[indexPen] = true;
				EndTransShape(indexPen);
				m_bTransShape[indexPen] = false;
				m_ViewState[indexPen] = OperationMode.STATE_IDLE;
				this.Refresh();
			}
		}

        /// <summary>
        /// Each tick advances the movement one step; when MoveObject reports no further step the
        /// timer stops and the object is placed at the end.
        /// </summary>
        private void timerMoveObject_Tick(object sender, System.EventArgs e)
        {
            if (!this.MoveObject())
            {
                timer_MovingObject.Enabled = false;
                this.MoveToEnd();
            }
        }

        public void StartMoveObject()
        {
            // Movement steps run every 200 ms.
            timer_MovingObject.Interval = 200;
            timer_MovingObject.Enabled = true;
        }

        public void StopMoveObject()
        {
            timer_MovingObject.Enabled = false;
        }

        /// <summary>
        /// Offers the selected elements of pen slot 0 to the document as path object in order;
        /// returns true at the first one accepted, false if none are.
        /// </summary>
        public bool SetPathObject()
        {
            int indexPen = 0;
            int nSvgId = -1;
            int size = m_lstSelSvgID[indexPen].Count;
            for (int i = 0; i < size; i++)
            {
                nSvgId = (int)m_lstSelSvgID[indexPen][i];
                if (m_docTraceBook.SetPathObject(nSvgId))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same search as SetPathObject, but for the moving object.
        /// </summary>
        public bool SetMoveObject()
        {
            int indexPen = 0;
            int nSvgId = -1;
            int size = m_lstSelSvgID[indexPen].Count;
            for (int i = 0; i < size; i++)
            {
                nSvgId = (int)m_lstSelSvgID[indexPen][i];
                if (m_docTraceBook.SetMoveObject(nSvgId))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Advances the document's movement one step and repaints; the return value tells the timer
        /// whether to keep going.
        /// </summary>
        public bool MoveObject()
        {
            bool rc = m_docTraceBook.MoveObject();
            Refresh();
            return rc;
        }

        /// <summary>
        /// Starts forward movement: marks the panel as moving, tells the document the direction,
        /// then starts the timer.
        /// </summary>
        public bool PosMoveObject()
        {
            fMoving = true;
            m_docTraceBook.PosMoveObject();
            StartMoveObject();

            return true;
        }
        /// <summary>
        /// Same as PosMoveObject but for the reverse direction.
        /// </summary>
        public bool NegMoveObject()
        {
            fMoving = true;
            m_docTraceBook.NegMoveObject();
            StartMoveObject();

            return true;
        }
        /// <summary>
        /// Pauses movement by clearing the flag and stopping the timer; the document keeps its
        /// position.
        /// </summary>
        public bool SuspendMove()
        {
            fMoving = false;
            m_docTraceBook.SuspendMove();
            StopMoveObject();

            return true;
        }

        /// <summary>
        /// Jumps the document to the end of the movement and clears both the can-move and moving
        /// flags.
        /// </summary>
        public bool MoveToEnd()
        {
            m_docTraceBook.MoveToEnd();
            fCanMove = false;
            fMoving = false;

            return true;
        }
        /// <summary>
        /// Repaints only if m_bLockForRefresh was 0; the atomic exchange sets it to 1, so later
        /// calls are dropped until the flag is set back to 0.
        /// </summary>
        public override void Refresh()
        {
            if (System.Threading.Interlocked.Exchange(ref m_bLockForRefresh, 1) == 0)
                base.Refresh();
        }

        /// <summary>
        /// 提供控制图形出现路径
        /// </summary>
        public void DrawPath()
        {
            // Replays the recorded operation list; nothing happens when it is empty.
            IList LstOperations = SVGLib.SvgOperation.m_lstOperations;
            if (LstOperations.Count == 0)
            {
                return;
            }
            //如果只选中了一个元素，则只显示该元素的路径
            if (m_lstSelSvgID[0].Count == 1)
            {
                DrawSingleElePath();
                return;
            }

            // All elements are hidden first, and each one becomes visible again as its first
            // recorded operation is replayed, so the page rebuilds in recorded order.
            m_docTraceBook.SetSvgElementVisible(false, false);

            {
                foreach (SVGLib.SvgOperation svgOp in LstOperations)
                {
                    SVGLib.SvgElement ele = svgOp.svgElement;
                    if (!ele.m_bVisible)
                        ele.m_bVisible = true;
                    ele.Replay(this, svgOp);
                    this.Refresh();
                }
            }
        }

        //清除存储的路径值——辅助函数
        /// <summary>
        /// 清除存储的路径值——辅助函数
        /// </summary>
        public void ClearListOfPathInfo()
        {
            SVGLib.PathMonitor.Instance.ClearPathInfo();
        }

        /// <summary>
        /// 画指定元素的路径
        /// </summary>
        public void DrawSingleElePath()
        {
            //获取当前页元素操作信息
            IList LstOperations = SVGLib.SvgOperation.m_lstOperations;
            //获取选中元素id列表
            if (m_lstSelSvgID[0].Count != 1)
            {
                return;
            }

            //如果有选中元素，——只操作这个元素
            using (Graphics g = this.CreateGraphics())
            {
                // Builds a list of top-level children that are not the first selected element of
                // any of the four pen slots.
                SVGLib.SvgElement ele = null;
                ArrayList Ltl= new ArrayList();

                SVGLib.SvgGroup svgG = m_docTraceBook.m_svg.GetSvgTopGroup();
                if (svgG != null)
                {
                    for (SVGLib.SvgElement child = svgG.getChild(); child != null; child = child.getNext())
                    {
                        int indexPen = 0;
                        for (; indexPen < 4; indexPen++)
                        {
                            if (m_lstSelSvgID[indexPen].Count > 0 && (child.getInternalId() == (int)m_lstSelSvgID[indexPen][0]))
                                break;
                        }
                        if (indexPen == 4)
                        {
                            Ltl.Add(child);
                        }
                    }
                }


                // The first selected element on slot 0 is replayed through each operation recorded
                // for it, with 30 ms between steps.
                ele = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[0][0]);
                if (ele != null)
                {
                    // The selection flag is cleared during replay and set again afterwards, so the
                    // element is shown unselected while it is redrawn.
                    ele.m_bSelected = false;
                    foreach (SVGLib.SvgOperation svgOp in LstOperations)
                    {
                        if (ele == svgOp.svgElement)
                        {
                            System.Threading.Thread.Sleep(30);
                            ele.Replay(this, svgOp);
                            this.Refresh();
                        }
                    }
                    ele.m_bSelected = true;
                }
            }
            // A final repaint after the graphics object is released leaves the panel in its normal
            // state.
            this.Refresh();
        }
    }
}
