/*
 * Renders the panel's SVG pages into bitmaps, shrinks them to list-item thumbnails, handles a
 * per-pen double-click, and manages a gesture-only ink collector. For thumbnails,
 * GetThumbnailImage calls a GetBitmap overload at the client size and then stretches the result
 * into a MainForm.m_nListItemWidth by m_nListItemHeight bitmap. The no-index GetBitmap draws the
 * current page into the shared localBitmap field, while the indexed overloads draw page
 * nThumbnailIndex of m_SvgList into a new bitmap that the caller owns. PanelDoubleClick acts only
 * in STATE_TRANSSHAPE: it opens the rich text editor over a text element or table-cell text,
 * stretches the selected elements, or arms rotate-centre moving. The gesture methods follow one
 * order: ocrInitGesture creates the collector once, ocrStartGesture and ocrPauseGesture toggle it
 * together with bOcrGestrue, ocrStopGesture disposes it, and the timer tick turns pages and then
 * restarts collection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using SVGLib;
using FenmeNo.BBT.Client.UI;
using Microsoft.Ink;
using ToolBoxLib;

namespace TraceBook
{
	public partial class TracePanel : Panel, ITRACEPanel

	{
		/// <summary>
		/// Returns null when there is no document or SVG. Otherwise it renders the current page at
		/// the client size and stretches it to fill the list-item size, so the aspect ratio is not
		/// kept. bmpSrc is not disposed here because it is the shared localBitmap that later calls
		/// reuse.
		/// </summary>
		public System.Drawing.Image GetThumbnailImage()
		{
            if (m_docTraceBook == null || m_docTraceBook.m_svg == null)
            {
                return null;
            }
			System.Drawing.Image image = null;
		
            int nWidth = ClientRectangle.Width;
            int nHeight = ClientRectangle.Height;
            Bitmap bmpSrc = GetBitmap(nWidth, nHeight);
            if (bmpSrc != null)
            {
                image = new Bitmap(MainForm.m_nListItemWidth, MainForm.m_nListItemHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                if (image != null)
                {
                    Graphics g = Graphics.FromImage(image);
                    // Bilinear filtering keeps thin strokes readable when a large client area is
                    // reduced to a small list item.
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    g.DrawImage(bmpSrc, new Rectangle(0, 0, MainForm.m_nListItemWidth, MainForm.m_nListItemHeight), 0, 0, bmpSrc.Width, bmpSrc.Height, GraphicsUnit.Pixel);
                    g.Dispose();
                }
            }
			return image;
		}

        /// <summary>
        /// localBitmap is created only when it is null, so it keeps the size from its first call.
        /// On later calls nWidth and nHeight size only the fill rectangle. Any exception is
        /// swallowed, and the bitmap is returned as far as it was drawn, or null if it was never
        /// created.
        /// </summary>
        public Bitmap GetBitmap(int nWidth, int nHeight)
        {
            Graphics dc = null;
            try
            {
                if (localBitmap == null)
                    localBitmap = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                dc = Graphics.FromImage(localBitmap);
                SvgRect background = m_docTraceBook.m_svg.GetSvgBkColorRect();
                // A null background rect and a white one both take the white branch. Either way
                // the whole area is painted first, so content from the previous render in the
                // reused bitmap does not show through.
                if (background != null && background.Fill != Color.White)
                    using (SolidBrush brush = new SolidBrush(background.Fill))
                        dc.FillRectangle(brush, new Rectangle(0, 0, nWidth, nHeight));
                else
                    using (SolidBrush brush = new SolidBrush(Color.White))
                        dc.FillRectangle(brush, new Rectangle(0, 0, nWidth, nHeight));
                m_docTraceBook.DrawSvgEles(dc, true);
                // The animator image is drawn after the elements, so it ends up on top of them.
                m_docTraceBook.m_svg.DrawAnimatorImage(dc, 255);
            }
            catch (Exception e)
            {
            }
            finally
            {
                // Only the Graphics is released. The bitmap stays alive for the next call and for
                // the caller.
                if (dc != null)
                    dc.Dispose();
            }
            return localBitmap;
        }

		/// <summary>
		/// Same scaling as the no-index version, but for page nThumbnailIndex. The indexed
		/// GetBitmap returns a fresh bitmap, so it is disposed once it has been copied. The result
		/// is null when the index is past the end of the list or the page is null.
		/// </summary>
		public System.Drawing.Image GetThumbnailImage(int nThumbnailIndex)
        {
			System.Drawing.Image image = null;

            int nWidth = ClientRectangle.Width;
            int nHeight = ClientRectangle.Height;
            Bitmap bmpSrc = GetBitmap(nWidth, nHeight, nThumbnailIndex);
            if (bmpSrc != null)
            {
                image = new Bitmap(MainForm.m_nListItemWidth, MainForm.m_nListItemHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                if (image != null)
                {
                    Graphics g = Graphics.FromImage(image);
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    g.DrawImage(bmpSrc, new Rectangle(0, 0, MainForm.m_nListItemWidth, MainForm.m_nListItemHeight), 0, 0, bmpSrc.Width, bmpSrc.Height, GraphicsUnit.Pixel);
                    g.Dispose();
                }
                bmpSrc.Dispose();
            }
			return image;
        }

        /// <summary>
        /// Same as the three-argument overload, except that fDrawSelectedMark is passed through to
        /// DrawSvgEles instead of always being true.
        /// </summary>
        public Bitmap GetBitmap(int nWidth, int nHeight, int nThumbnailIndex, bool fDrawSelectedMark)
        {
            Bitmap bmp = null;
            Graphics dc = null;
            try
            {
                bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                dc = Graphics.FromImage(bmp);
                // The bitmap already exists at this point, so each early return disposes it first.
                // Only the upper bound is checked here. With Count 3, index 3 passes 3 > 2 and
                // returns null. A negative index reaches the list indexer, and any exception
                // thrown there is handled by the catch below.
                if (nThumbnailIndex > m_docTraceBook.m_SvgList.Count - 1)
                {
                    if (bmp != null)
                        bmp.Dispose();
                    return null;
                }
                SvgDoc svg = (SvgDoc)m_docTraceBook.m_SvgList[nThumbnailIndex];
                if (svg == null)
                {
                    if (bmp != null)
                        bmp.Dispose();
                    return null;
                }
                SvgRect background = svg.GetSvgBkColorRect();
                if (background != null && background.Fill != Color.White)
                    using (SolidBrush brush = new SolidBrush(background.Fill))
                        dc.FillRectangle(brush, new Rectangle(0, 0, nWidth, nHeight));
                else
                    using (SolidBrush brush = new SolidBrush(Color.White))
                        dc.FillRectangle(brush, new Rectangle(0, 0, nWidth, nHeight));
                m_docTraceBook.DrawSvgEles(dc, nThumbnailIndex, fDrawSelectedMark);
                svg.DrawAnimatorImage(dc, 255);
            }
            catch (Exception e)
            {
                // On any failure while drawing, the partly drawn bitmap is released and null is
                // returned, so callers only need a null check.
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
            }
            finally
            {
                if (dc != null)
                    dc.Dispose();
            }
            return bmp;
        }

        /// <summary>
        /// Renders page nThumbnailIndex with selection marks always requested. The returned bitmap
        /// is new, and the caller must dispose it.
        /// </summary>
        public Bitmap GetBitmap(int nWidth, int nHeight, int nThumbnailIndex)
        {
            Bitmap bmp = null;
            Graphics dc = null;
            try
            {
                bmp = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                dc = Graphics.FromImage(bmp);
                if (nThumbnailIndex > m_docTraceBook.m_SvgList.Count - 1)
                {
                    if (bmp != null)
                        bmp.Dispose();
                    return null;
                }
                SvgDoc svg = (SvgDoc)m_docTraceBook.m_SvgList[nThumbnailIndex];
                if (svg == null)
                {
                    if (bmp != null)
                        bmp.Dispose();
                    return null;
                }
                SvgRect background = svg.GetSvgBkColorRect();
                if (background != null && background.Fill != Color.White)
                    using (SolidBrush brush = new SolidBrush(background.Fill))
                        dc.FillRectangle(brush, new Rectangle(0, 0, nWidth, nHeight));
                else
                    using (SolidBrush brush = new SolidBrush(Color.White))
                        dc.FillRectangle(brush, new Rectangle(0, 0, nWidth, nHeight));
                m_docTraceBook.DrawSvgEles(dc, nThumbnailIndex, true);
                svg.DrawAnimatorImage(dc, 255);
            }
            catch (Exception e)
            {
                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
            }
            finally
            {
                if (dc != null)
                    dc.Dispose();
            }
            return bmp;
        }

		public void PanelDoubleClick(EventArgs e, int indexPen)
		{
            // Pen indices 0 through 4 index the per-pen arrays m_eDocState, m_ptPrev and
            // m_lstSelSvgID.
            if (indexPen < 0 || indexPen > 4)
            {
                throw new ArgumentOutOfRangeException("indexPen");
            }
			if (m_docTraceBook.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
			{
				int id = -1;
				// The screen cursor position is converted to client coordinates and stored both as
				// the pen's previous point and as m_pDoubleDown for the cell hit test below.
				m_ptPrev[indexPen].X = Cursor.Position.X;
				m_ptPrev[indexPen].Y = Cursor.Position.Y;
				m_ptPrev[indexPen] = PointToClient(m_ptPrev[indexPen]);
                m_pDoubleDown = m_ptPrev[indexPen];
				SvgElement.PointPosition position = m_docTraceBook.SearchCursorPos(m_ptPrev[indexPen], ref id);
				// First case: an element other than its rotate-centre handle was hit.
				if (position != SvgElement.PointPosition.ppRotateCenter && id >= 0)
				{
					SvgElement element = m_docTraceBook.m_svg.GetSvgElement(id);
					if (element.getElementType() == SvgElement.SvgElementType.typeTable && element.m_bVisible == true)
					{
						for (SvgElement child = element.getChild(); child != null; child = child.getNext())
						{
							// Cell bounds are tested relative to the cell centre. With a centre of
							// (200,100), a click at (210,95) is tested as (10,-5).
							if (child.getElementType() == SvgElement.SvgElementType.typeCell &&
								child.m_rectBounding.Contains(m_pDoubleDown.X - child.m_nXCenter, m_pDoubleDown.Y - child.m_nYCenter))
							{
								// Only the cell's first child is checked, and it must be a text
								// element for the editor to open.
								SvgElement tChild = child.getChild();
								if (tChild != null && tChild.getElementType() == SvgElement.SvgElementType.typeText)
								{
									// The text is hidden and the panel repainted, so the editor
									// overlay does not sit on top of the rendered copy.
									ResetSelectObjects(indexPen);
									tChild.m_bSelected = false;
									tChild.m_bVisible = false;
									Refresh();
									string value = "";
									m_mainForm.richTextBoxEx.richTextBox1.Text = value;
									// get location
									int x = (int)((SvgCell)child).m_nXCenter, y = (int)((SvgCell)child).m_nYCenter;
									int width= (int)((SvgCell)child).nWidth;
									int height = (int)((SvgCell)child).nHeight;
									// The top-left corner is the centre minus half the size, plus
									// any translation. A centre of (200,100) with size 80x40 gives
									// (160,80), and a translation of (5,0) moves it to (165,80).
									x -= width / 2;
									y -= height / 2;
									if (child.m_bTranslated)
									{
										x += (int)((SvgCell)child).m_nXTranslateDist;
										y += (int)((SvgCell)child).m_nYTranslateDist;
									}

									m_mainForm.richTextBoxEx.m_nSvgTextID = id;
                                    this.nTextSvgID = id;
                                    m_mainForm.richTextBoxEx.m_fRotataAngle = tChild.m_nRotateAngle0;
									m_mainForm.richTextBoxEx.m_bLocked = ((SvgText)tChild).fLockText;
                                    m_mainForm.richTextBoxEx.m_strLinkTarget = tChild.Target;
									m_mainForm.richTextBoxEx.Location = new System.Drawing.Point(x, y);
									m_mainForm.richTextBoxEx.Width = width;
									m_mainForm.richTextBoxEx.Height = height;
									m_mainForm.richTextBoxEx.SetBordeRect();
									// Each tspan is appended and then selected so its own cloned
									// font and colour apply only to that run. A transparent fill
									// is shown as black so the text stays visible in the editor.
									// The tspans are hidden while they are being edited.
									for (SvgElement chrChild = tChild.getChild(); chrChild != null; chrChild = chrChild.getNext())
									{
										if (chrChild.getElementType() == SvgElement.SvgElementType.typeTSpan)
										{
											value = chrChild.getElementValue();
											int last = m_mainForm.richTextBoxEx.richTextBox1.Text.Length;
											m_mainForm.richTextBoxEx.richTextBox1.AppendText(value);
											m_mainForm.richTextBoxEx.richTextBox1.Select(last, value.Length);
											m_mainForm.richTextBoxEx.richTextBox1.SelectionFont = ((SvgTSpan)chrChild).tspanFont.Clone() as Font;
											if (((SvgText)chrChild).Fill != System.Drawing.Color.Transparent)
												m_mainForm.richTextBoxEx.richTextBox1.SelectionColor = ((SvgText)chrChild).Fill;
											else
                                                m_mainForm.richTextBoxEx.richTextBox1.SelectionColor = System.Drawing.Color.Black;
                                            chrChild.m_bVisible = false;
                                        }
                                    }
									// After the runs are styled, the caret goes back to the start
									// with an empty selection.
									m_mainForm.richTextBoxEx.richTextBox1.Select(0, 0);
									m_mainForm.richTextBoxEx.Visible = true;
									m_mainForm.richTextBoxEx.richTextBox1.Focus();
									m_mainForm.richTextBoxEx.richTextBox1.SelectionStart = 0;
									// The cell and its table are recorded on the editor. The
									// method returns after the first matching cell, so no other
									// cell is examined.
									m_mainForm.richTextBoxEx.m_svgCell=(SvgCell)child;
									m_mainForm.richTextBoxEx.m_svgTable = element;
									return;
								}
							}
						}
					}
					else if (element.getElementType() == SvgElement.SvgElementType.typeText && element.m_bVisible == true)
					{
						// Unlike the cell case, the editor box is padded around the text. A 100x40
						// text with top-left (50,60) gets an editor at (42,52) sized 124x64. This
						// branch does not set m_svgCell or m_svgTable.
						ResetSelectObjects(indexPen);
						element.m_bSelected = false;
						element.m_bVisible = false;
						Refresh();
                        string value = "";
						m_mainForm.richTextBoxEx.richTextBox1.Text = value;
						// get location
						int left = (int)((SvgText)element).m_nXCenter, top = (int)((SvgText)element).m_nYCenter;
						int width = (int)((SvgText)element).nWidth;
						int height = (int)((SvgText)element).nHeight;
						left -= width/2;
						top -= height/2;
						if (element.m_bTranslated)
						{
							left += (int)element.m_nXTranslateDist;
							top += (int)element.m_nYTranslateDist;
						}

						m_mainForm.richTextBoxEx.m_nSvgTextID = id;
                        this.nTextSvgID = id;
                        m_mainForm.richTextBoxEx.m_fRotataAngle = element.m_nRotateAngle0;
						m_mainForm.richTextBoxEx.m_bLocked = ((SvgText)element).fLockText;
                        m_mainForm.richTextBoxEx.m_strLinkTarget = element.Target;
						m_mainForm.richTextBoxEx.Location = new System.Drawing.Point(left-8, top-8);
						m_mainForm.richTextBoxEx.Width = width+24;
						m_mainForm.richTextBoxEx.Height = height+24;
						m_mainForm.richTextBoxEx.SetBordeRect();
						for (SvgElement child = element.getChild(); child != null; child = child.getNext())
						{
							if (child.getElementType() == SvgElement.SvgElementType.typeTSpan)
							{
								value = child.getElementValue();
								int last = m_mainForm.richTextBoxEx.richTextBox1.Text.Length;
								m_mainForm.richTextBoxEx.richTextBox1.AppendText(value);
								m_mainForm.richTextBoxEx.richTextBox1.Select(last, value.Length);
								m_mainForm.richTextBoxEx.richTextBox1.SelectionFont = ((SvgTSpan)child).tspanFont.Clone() as Font;
								if (((SvgText)child).Fill != System.Drawing.Color.Transparent)
									m_mainForm.richTextBoxEx.richTextBox1.SelectionColor = ((SvgText)child).Fill;
								else
									m_mainForm.richTextBoxEx.richTextBox1.SelectionColor = System.Drawing.Color.Black;
								child.m_bVisible = false;
							}
						}
						m_mainForm.richTextBoxEx.richTextBox1.Select(0, 0);
						m_mainForm.richTextBoxEx.Visible = true;
						m_mainForm.richTextBoxEx.richTextBox1.Focus();
						m_mainForm.richTextBoxEx.richTextBox1.SelectionStart = 0;
					}
					else
					{
						// Third case, any other element: each of this pen's selected elements is
						// stretched if it is not a tool (the protractor counts as allowed) and not
						// locked.
						SvgElement element2 = null;
						for (int i = 0; i < m_lstSelSvgID[indexPen].Count; i++)
						{
							element2 = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][i]);
							if (element2 != null)
							{
								if (element2.IsTool == false || element2.getInternalId() == m_mainForm.m_nSvgProtractorId)
								{
									if (element2.IsLocked == false)
									{
										// The point is turned into centre-relative coordinates. A
										// click left of the centre shrinks the element by 1/1.2
										// (120 becomes 100), and any other click grows it by 1.2
										// (120 becomes 144).
										PointF pos = element2.TranslatePointToCenterRun(m_ptPrev[indexPen]);
										if (pos.X < 0)
										{
											element2.SvgStretch0(1.0 / (1 + 0.2), 1.0 / (1 + 0.2));
                                        }
										else
										{
											element2.SvgStretch0(1 + 0.2, 1 + 0.2);
                                        }

										// SvgEnd is called after each element's stretch, once per
										// element.
										element2.SvgEnd();
                                    }
								}
							}
						}
						// The panel is repainted only when something was selected.
						if (m_lstSelSvgID[indexPen].Count > 0)
							Refresh();
					}
				}
                else if (position == SvgElement.PointPosition.ppRotateCenter && id >= 0)
                {
                    // The rotate-centre handle can be moved only when exactly one element is
                    // selected and it is not flagged m_bIsTool2. Its mark is drawn straight onto
                    // the window handle instead of by a full Refresh.
                    if (m_lstSelSvgID[indexPen].Count == 1)
                    {
                        SvgElement element2 = this.m_mainForm.traceBookDoc.m_svg.GetSvgElement(id);
                        if (element2.m_bIsTool2 == false)
                        {
                            this.m_bCanMoveRotateCenter = true;
                            element2.m_bShowRotateCenter = true;
                            if (element2.m_bVisible == true)
                                using (Graphics g = Graphics.FromHwnd(this.Handle))
                                    element2.DrawSelectedMark(g, true);
                            this.m_svgMoveRotateCenter = element2;
                        }
                    }
                    // In the traffic version, each double-click on the rotate centre toggles the
                    // element's m_bRotateMove flag and repaints.
                    if (m_mainForm.m_bTrafficVersion) {
                        SvgElement svg3 = m_docTraceBook.m_svg.GetSvgElement(id);
                        svg3.m_bRotateMove=!svg3.m_bRotateMove;
                        Refresh();
                    }
                }
			}
		}
        /// <summary>
        /// Applies pen 0's stroke width (converted with getPixel) and colour to the collector,
        /// without changing its cursor or enabled state. Returns false when there is no collector.
        /// </summary>
        public bool ocrResetGesture()
        {
            if (ocrInkCollector != null)
            {
                ocrInkCollector.DefaultDrawingAttributes.Width = (int)getPixel(this.Handle, (uint)m_docTraceBook.m_widthStroke[0], false);
                ocrInkCollector.DefaultDrawingAttributes.AntiAliased = true;
                ocrInkCollector.DefaultDrawingAttributes.FitToCurve = true;
                ocrInkCollector.DefaultDrawingAttributes.Color = m_docTraceBook.m_colorStroke[0];
                ocrInkCollector.DefaultDrawingAttributes.IgnorePressure = true;
                ocrInkCollector.DefaultDrawingAttributes.Transparency = 0;
                return true;
            }
            return false;

        }

        /// <summary>
        /// Applies the same drawing attributes as ocrResetGesture, then sets the pen cursor,
        /// enables collection and raises bOcrGestrue. It does nothing and returns false until
        /// ocrInitGesture has created the collector.
        /// </summary>
        public bool ocrStartGesture()
        {
            if (ocrInkCollector != null)
            {
                // set as an ocr gesture collecter
                ocrInkCollector.Cursor = m_cursorNormalPen;
                ocrInkCollector.DefaultDrawingAttributes.Width = (int)getPixel(this.Handle, (uint)m_docTraceBook.m_widthStroke[0], false);
                ocrInkCollector.DefaultDrawingAttributes.AntiAliased = true;
                ocrInkCollector.DefaultDrawingAttributes.FitToCurve = true;
                ocrInkCollector.DefaultDrawingAttributes.Color = m_docTraceBook.m_colorStroke[0];
                ocrInkCollector.DefaultDrawingAttributes.IgnorePressure = true;
                ocrInkCollector.DefaultDrawingAttributes.Transparency = 0;
                ocrInkCollector.Enabled = true;
                bOcrGestrue = true;
                // Called with IntPtr.Zero after the collector is enabled.
                MainForm.SetMultiPenMode(IntPtr.Zero);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Creates the collector only once. A second call returns false and leaves the existing
        /// collector untouched.
        /// </summary>
        public bool ocrInitGesture()
        {
            if (ocrInkCollector != null)
            {
                // ocr is inited
                return false;
            }
            // init ink collector
            ocrInkCollector = new InkCollector(this);
            // set as not collecting ink data
            ocrInkCollector.CollectionMode = Microsoft.Ink.CollectionMode.GestureOnly;
            // raise on new gesture event
            ocrInkCollector.Gesture += new InkCollectorGestureEventHandler(ocrInkCollector_Gesture);
            // raise on new system gesture event
            ocrInkCollector.SystemGesture += new InkCollectorSystemGestureEventHandler(ocrInkCollector_SystemGesture);
            // set the gesture as true at all, for don't want to lose any gestrue type
            ocrInkCollector.SetGestureStatus(ApplicationGesture.AllGestures, true);
 
            // Clears the gesture rectangle before collection begins.
            rectGesture.X = rectGesture.Y = rectGesture.Width = rectGesture.Height = 0;
            int index = 0;

            // Collection starts right away only when pen 0 is in polyline state. Otherwise the
            // collector is only created, and it starts when ocrStartGesture is called later.
            if (m_docTraceBook.m_eDocState[index] == TraceBookDoc.OperationState.STATE_POLYLINE)
            {
                ocrStartGesture();
            }
            return true;
        }

        /// <summary>
        /// Disposes the collector and sets it to null, so the next ocrInitGesture creates a fresh
        /// one. The flag is cleared and true is returned even when no collector existed.
        /// </summary>
        public bool ocrStopGesture()
        {
            if (ocrInkCollector != null)
            {
                ocrInkCollector.Cursor = System.Windows.Forms.Cursors.Default;
                ocrInkCollector.Enabled = false;

                ocrInkCollector.Dispose();
                ocrInkCollector = null;
            }
            bOcrGestrue = false;
            return true;
        }

        /// <summary>
        /// Disables the collector but keeps it, so ocrStartGesture can resume it. With no collector
        /// it returns false and leaves bOcrGestrue as it was.
        /// </summary>
        public bool ocrPauseGesture()
        {
            if (ocrInkCollector != null)
            {
                ocrInkCollector.Enabled = false;
                bOcrGestrue = false;
                ocrInkCollector.Cursor = System.Windows.Forms.Cursors.Default;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Subscribed in ocrInitGesture. The body is empty, so system gestures trigger no action
        /// here.
        /// </summary>
        private void ocrInkCollector_SystemGesture(object sender, InkCollectorSystemGestureEventArgs e)
        {


        }

        /// <summary>
        /// The timer stops itself first, so each Start produces one tick. Down goes to the next
        /// page, Up goes to the previous one, and any other m_Gesture only resumes collection.
        /// ocrStartGesture returns false if the collector was disposed in the meantime.
        /// </summary>
        private void m_timerGestureOperation_Tick(object sender, EventArgs e)
        {
            m_timerGestureOperation.Stop();
            if (m_Gesture == ApplicationGesture.Down)
            {
                m_mainForm.ToolBarUpNextPage();
            }
            if (m_Gesture == ApplicationGesture.Up)
            {
                m_mainForm.ToolBarUpPrevPage();
            }
            ocrStartGesture();
        }
	}
}
