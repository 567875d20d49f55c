/*
 * Implements a double-buffered drawing panel that renders the current SVG page of a TraceBookDoc
 * and keeps editing state in four-slot arrays. InitData must run once after construction. It fills
 * the slot arrays, loads cursors, the media and Flash players, timers, the ink recognizer and the
 * handwriting dictionaries, and stores the document and main form that painting depends on. Until
 * then PanelPaint draws nothing and returns. PanelPaint draws either a cached background plus the
 * selected elements, or the full page with in-progress strokes, and then updates the main form's
 * paste and delete-page controls. A display-settings handler rescales the panel when the primary
 * screen resolution changes.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace TraceBook
{
	public partial class TracePanel : System.Windows.Forms.Panel, FenmeNo.BBT.Client.UI.ITRACEPanel
	{

		/// <summary>
		/// UserPaint, AllPaintingInWmPaint and DoubleBuffer together send all painting through
		/// WM_PAINT into an off-screen buffer. ResizeRedraw repaints the whole client area on every
		/// resize instead of only the exposed strip.
		/// </summary>
		public TracePanel()
		{
			this.SetStyle(ControlStyles.ResizeRedraw , true);
			this.SetStyle(ControlStyles.UserPaint , true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint , true);
			this.SetStyle(ControlStyles.DoubleBuffer , true);
			this.SetStyle(ControlStyles.Selectable , true);
			this.AllowDrop = true;

			// The primary screen size captured here is the baseline that
			// SystemEvents_DisplaySettingsChanged scales against.
			m_fScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			m_fScreenHight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

			Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
		}

		/// <summary>
		/// Keeps the panel at the same fraction of the primary screen after a resolution change.
		/// For example, a panel 800 wide on a 1024-wide screen becomes 800 * 1280 / 1024 = 1000
		/// wide when the screen changes to 1280.
		/// </summary>
		private void SystemEvents_DisplaySettingsChanged(object sender,EventArgs e)
		{
			// Integer arithmetic: multiplying before dividing keeps the fraction, whereas dividing
			// first would truncate the ratio to 0 or 1.
			this.Width = this.Width * System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / m_fScreenWidth;
			this.Height = this.Height * System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / m_fScreenHight;
			// The baseline is refreshed only after both dimensions are resized, so the next change
			// scales from the new resolution.
			m_fScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
			m_fScreenHight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
		}

		/// <summary>
		/// Baseline primary screen width and height in pixels, used only for resolution-change
		/// rescaling.
		/// </summary>
		private int m_fScreenWidth;
		private int m_fScreenHight;

		/// <summary>
		/// Stays null until InitData runs; PanelPaint checks it and its m_svg before drawing
		/// anything.
		/// </summary>
		public TraceBookDoc m_docTraceBook;
		private MainForm m_mainForm;

		/// <summary>
		/// Must be called after the control has a window handle, because it uses this.Handle for
		/// the cursors. It resets the per-slot state, wires up the helper objects and tries to set
		/// up handwriting recognition according to the OS version and culture.
		/// </summary>
		public  void InitData(TraceBookDoc doc,MainForm parent)
		{
			SVGLib.MathLabInit.Init( );
			// Every per-slot array is declared with length 4; this loop gives each slot its
			// initial idle state and fresh lists.
			for(int i = 0; i < 4; i++)
			{
				m_nCurCursorType[i] = SVGLib.SvgElement.PointPosition.ppUndefined;
				m_bOperating[i] = false;
				m_bTransShape[i] = false;
				m_bRubber[i] = false;
				m_ViewState[i] = OperationMode.STATE_IDLE;
				// A current SVG id of -1 marks a slot that has no element under edit.
				m_nCurSvgId[i] = -1;
				curPts[i] = new System.Drawing.PointF[8];
				m_lstSelSvgID[i] = new System.Collections.ArrayList();
				m_rectSelRange[i] = System.Drawing.Rectangle.Empty;
				m_ptSelStart[i] = new System.Drawing.Point(0,0);
				m_lstSelSvgID[i] = new System.Collections.ArrayList();
				m_ptBrush[i] = new System.Collections.ArrayList();
				this.m_iSelectObjectTickCount[i] = 0 ;
				this.m_TransTickCount[i] = 0 ;
			}
			m_bSelAllFlag = false;

			m_docTraceBook = doc;
			m_mainForm = parent;
			// Each custom cursor starts as a Cursor built from the panel handle. Its non-public
			// "handle" field is then overwritten by reflection with the HCURSOR loaded from the
			// .cur file beside the executable.
			System.Windows.Forms.Cursor objCur = new Cursor(this.Handle);
			IntPtr hCur = LoadCursorFromFile(Application.StartupPath+"\\rubber.cur");
			objCur.GetType().InvokeMember("handle",System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.SetField,null,objCur,new object[]{hCur});
			this.m_cursorRubber = objCur;

			objCur = new Cursor(this.Handle);
			hCur = LoadCursorFromFile(Application.StartupPath+"\\freepen.cur");
			objCur.GetType().InvokeMember("handle",System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | 
				System.Reflection.BindingFlags.Public| System.Reflection.BindingFlags.SetField,null,objCur,new object[]{hCur});
			m_cursorNormalPen = objCur;

			objCur = new Cursor(this.Handle);
			hCur = LoadCursorFromFile(Application.StartupPath+"\\rotate.cur");
			objCur.GetType().InvokeMember("handle",System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | 
				System.Reflection.BindingFlags.Public| System.Reflection.BindingFlags.SetField,null,objCur,new object[]{hCur});
			this.m_cursorRotate = objCur;
			// The media player gets both the main form and this panel, and Init must follow
			// construction.
			m_MultiMediaPlayer = new MediaPlayer(parent, this);
			m_MultiMediaPlayer.Init();
      
			this.m_FlashPlayer =new m_FlashPlayer();
			// Turns off the Flash control's right-click menu and sets ScaleMode to 0.
			this.m_FlashPlayer.axShockwaveFlash1.Menu=false;
			this.m_FlashPlayer.axShockwaveFlash1.ScaleMode=0;
      

			moveControl = new MoveControl(m_mainForm);

			// The moving-object timer ticks every 100 ms. It is created disabled, so
			// timerMoveObject_Tick runs only after some other code enables it.
			timer_MovingObject = new System.Windows.Forms.Timer();
			timer_MovingObject.Interval = 100;

			timer_MovingObject.Enabled = false;
			timer_MovingObject.Tick += new EventHandler(timerMoveObject_Tick);

			string mipPath = "C:\\Program Files\\Common Files\\microsoft shared\\ink\\mip.exe";
			// The ink recognizer is set up here only on version 6.1 when mip.exe exists at that
			// fixed path. The else-if branch handles major version 5 and 6.0. On any other version
			// ocrRecog and ocrContext stay null.
			if(Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 1 && System.IO.File.Exists(mipPath) )
			{
				Microsoft.Ink.Recognizers recs = new Microsoft.Ink.Recognizers();
				try 
				{
					// The culture's own recognizer is requested only for LCIDs 2052 and 1028;
					// every other culture uses 1033.
					if(System.Globalization.CultureInfo.CurrentCulture.LCID != 2052 && System.Globalization.CultureInfo.CurrentCulture.LCID != 1028)
					{
						ocrRecog = recs.GetDefaultRecognizer(1033);
					}
					else
					{
						ocrRecog = recs.GetDefaultRecognizer(System.Globalization.CultureInfo.CurrentCulture.LCID);
					}
				}
				catch(Exception)
				{
					// If the requested recognizer cannot be obtained, the 1033 recognizer is used
					// instead. A failure here is not caught.
					ocrRecog = recs.GetDefaultRecognizer(1033);
				}
				// Only the four listed LCIDs change the main form's m_ocrLangIdx; for any other
				// culture it keeps its previous value.
				if(System.Globalization.CultureInfo.CurrentCulture.LCID == 2052)
				{
					m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_SIMPLIFIED_CHINESE;
				}
				else if(System.Globalization.CultureInfo.CurrentCulture.LCID == 1028)
				{
					m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_TRADITIONAL_CHINESE;
				}
				else if(System.Globalization.CultureInfo.CurrentCulture.LCID == 1033)
				{
					m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_ENGLISH;
				}
				else if(System.Globalization.CultureInfo.CurrentCulture.LCID == 1046)
				{
					m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_PORTUGUESE;
				}

				try
				{
					ocrContext = ocrRecog.CreateRecognizerContext();
				}
				catch(Exception ee)
				{
					// The context-creation failure is rethrown as a new Exception that carries
					// only the original message, which ends InitData.
					throw new Exception(ee.Message);
				}
				// Factoid "DEFAULT" leaves the recognizer context on its general-purpose input
				// mode.
				ocrContext.Factoid ="DEFAULT";
			}
			else if( Environment.OSVersion.Version.Major == 5 ||
				(Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 0 )	)
			{
				// Same recognizer and language selection as the branch above, applied to the other
				// supported OS versions.
				Microsoft.Ink.Recognizers recs = new Microsoft.Ink.Recognizers();
				try 
				{
					if(System.Globalization.CultureInfo.CurrentCulture.LCID != 2052 && System.Globalization.CultureInfo.CurrentCulture.LCID != 1028)
					{
						ocrRecog = recs.GetDefaultRecognizer(1033);
					}
					else
					{
						ocrRecog = recs.GetDefaultRecognizer(System.Globalization.CultureInfo.CurrentCulture.LCID);
					}
				}
				catch(Exception)
				{
					ocrRecog = recs.GetDefaultRecognizer(1033);
				}
				if(System.Globalization.CultureInfo.CurrentCulture.LCID == 2052)
				{
					m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_SIMPLIFIED_CHINESE;
				}
				else if(System.Globalization.CultureInfo.CurrentCulture.LCID == 1028)
				{
					m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_TRADITIONAL_CHINESE;
				}
				else if(System.Globalization.CultureInfo.CurrentCulture.LCID == 1033)
				{
					m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_ENGLISH;
				}
				else if(System.Globalization.CultureInfo.CurrentCulture.LCID == 1046)
				{
					m_mainForm.m_ocrLangIdx = HWRECOG_LANUAGE.HWRECOG_LANUAGE_PORTUGUESE;
				}

				try
				{
					ocrContext = ocrRecog.CreateRecognizerContext();
				}
				catch(Exception ee)
				{
					throw new Exception(ee.Message);
				}
				ocrContext.Factoid ="DEFAULT";
			}

			for(int i=0; i<4; i++)
			{
				ocrTimer = new System.Windows.Forms.Timer();
				// Each Tick fires every 600 ms once started, and calls ocrTimer_Tick. The timer is
				// left stopped here.
				ocrTimer.Interval = 600;
				ocrTimer.Tick += new EventHandler(this.ocrTimer_Tick);
				ocrTimer.Stop();
			}
			m_bHaveNewHWROG = false;

			// Both dictionary files must exist beside the executable; if either is missing,
			// neither is loaded and both pointers stay IntPtr.Zero.
			if(System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\jHWRDic.dat") && System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\WestWord.lyl"))
			{
				System.IO.FileStream stm = System.IO.File.OpenRead (System.Windows.Forms.Application.StartupPath + "\\jHWRDic.dat");
				byte[] btbuffer = new byte[stm.Length] ;
				stm.Read(btbuffer, 0, (int)stm.Length);
				stm.Close();
				// The file's bytes are copied into unmanaged memory from AllocHGlobal, so the
				// pointer can be handed to native code.
				hMemHWRecogData = System.Runtime.InteropServices.Marshal.AllocHGlobal(btbuffer.Length);
				System.Runtime.InteropServices.Marshal.Copy(btbuffer, 0, hMemHWRecogData, btbuffer.Length);
				stm = System.IO.File.OpenRead (System.Windows.Forms.Application.StartupPath + "\\WestWord.lyl");
				btbuffer = new byte[stm.Length];
				stm.Read(btbuffer, 0, (int)stm.Length);
				stm.Close();
				hMemWestWord = System.Runtime.InteropServices.Marshal.AllocHGlobal(btbuffer.Length);
				System.Runtime.InteropServices.Marshal.Copy(btbuffer, 0, hMemWestWord, btbuffer.Length);
			}
			// The three result items share one Click handler, menuItemResult_Click.
			tmpCntMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { menuItemResult1, 
																				  menuItemResult2, menuItemResult3});			
			this.menuItemResult1.Click += new EventHandler(this.menuItemResult_Click);
			this.menuItemResult2.Click += new EventHandler(this.menuItemResult_Click);
			this.menuItemResult3.Click += new EventHandler(this.menuItemResult_Click);

			// Identity matrix for the RGB channels, with the alpha diagonal scaled. It is used
			// only through attrWaterMark when drawing the watermark.
			System.Drawing.Imaging.ColorMatrix clrMatrix =  new System.Drawing.Imaging.ColorMatrix();
			clrMatrix.Matrix00 = (float)1;//R
			clrMatrix.Matrix11 = (float)1;//G
			clrMatrix.Matrix22 = (float)1;//B
			// Alpha is multiplied by 0.3, so a fully opaque watermark pixel (alpha 255) is drawn
			// with alpha about 76.
			clrMatrix.Matrix33 = (float)0.3;//附加的透明度
			clrMatrix.Matrix44 = (float)1;
			this.attrWaterMark.SetColorMatrix(clrMatrix);
      
			// Sized to the primary screen at InitData time, with an alpha channel. PanelPaint
			// draws it at the origin in background mode.
			m_imgBackground = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width,System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height,System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			m_timerGestureOperation.Tick += new EventHandler(this.m_timerGestureOperation_Tick);
		}

		/// <summary>
		/// Draws in one of two modes and then updates main-form controls. Every normal return
		/// resets m_bLockForRefresh to 0 through Interlocked.Exchange.
		/// </summary>
		public void PanelPaint(System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Advances the frames of any images animated through ImageAnimator, so the current
			// frames are drawn during this paint.
			System.Drawing.ImageAnimator.UpdateFrames();
			m_bPainting = true;
			System.Drawing.Rectangle updateRect = e.ClipRectangle;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// Without a document or an SVG page, nothing is drawn, but the refresh lock is still
			// released.
			if(m_docTraceBook == null ||m_docTraceBook.m_svg==null) 
			{
				m_bPainting = false;
				System.Threading.Interlocked.Exchange(ref this.m_bLockForRefresh, 0); 
				return;
			}
            
			// Background mode redraws the cached bitmap and then only the selected elements of all
			// four slots plus the element being created. It skips the full document draw and the
			// toolbar updates below.
			if(m_bDrawInBackgroundImage && m_bNeedBackground )
			{
				g.DrawImage(m_imgBackground,0,0);

				for(int i = 0; i < 4; i++)
				{
					for(int j = 0; j < this.m_lstSelSvgID[i].Count; j++)
					{
						// Selection lists hold boxed ints that are ids for GetSvgElement. Ids that
						// no longer resolve, or that point to hidden elements, are skipped.
						SVGLib.SvgElement tempEle = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[i][j]);
						if(tempEle != null && tempEle.m_bVisible == true)
						{
							tempEle.DrawShape(g);
						}
					}
				}

				if(this.m_svgNewEle != null && this.m_svgNewEle.m_bVisible == true)
					this.m_svgNewEle.DrawShape(g);

				// The watermark is drawn last so it lies above the page content.
				if(MainForm.m_bMarking)
				{
					System.Drawing.Image img;
          
					int nLangID = System.Globalization.CultureInfo.CurrentCulture.LCID;
					// LCIDs whose low byte is 0x04 choose pictureWaterMark. For example, 2052 is
					// 0x804 and 1028 is 0x404. LCIDs 8 and 1032 use the Greek picture, and all
					// others the English one.
					if((nLangID&0x000000FF) == 0x04)
					{
						img = m_mainForm.pictureWaterMark.Image;
					}
					else if(nLangID == 8 || nLangID == 1032)
					{
						img = m_mainForm.pictureBox_WaterMark_Greek.Image;
					}
					else
					{
						img = m_mainForm.pictureWatermark_en.Image;
					}
					int x = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
					int y = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;
					System.Drawing.Rectangle rectWatermark;
					if(m_mainForm.toolBox.m_bFullModeFlags)
					{
						// The position is anchored to the primary monitor's bottom-right corner,
						// not to the panel. For example, on a 1920x1080 monitor a 200x50 image
						// lands at (1650, 1010) in full mode and (1650, 850) otherwise.
						rectWatermark = new System.Drawing.Rectangle(x - img.Width - 70 , y - img.Height - 20 , img.Width , img.Height);
					}
					else
					{
						rectWatermark = new System.Drawing.Rectangle(x - img.Width - 70 , y - img.Height - 180 , img.Width , img.Height);
					}
					g.DrawImage(img,rectWatermark, 0, 0,  img.Width, img.Height,  GraphicsUnit.Pixel , attrWaterMark);
				}

				m_bPainting = false;
				System.Threading.Interlocked.Exchange(ref this.m_bLockForRefresh, 0); 
				return;
			}

			SVGLib.SvgRect bkColorRect = m_docTraceBook.m_svg.GetSvgBkColorRect();
			// A white page fill is not painted, because white is assumed to be already there.
			if (bkColorRect != null && ((SVGLib.SvgBasicShape)bkColorRect).Fill != System.Drawing.Color.White)
			{
				System.Drawing.Brush brush = new System.Drawing.SolidBrush(((SVGLib.SvgBasicShape)bkColorRect).Fill);
				g.FillRectangle(brush, this.ClientRectangle);
				brush.Dispose();
			}
			if(m_mainForm.m_bSupportTRACEEdu==true && m_mainForm.m_imgTRACEEdu!=null)
			{
				// The education background image is stretched to the panel's full current size.
				g.DrawImage(m_mainForm.m_imgTRACEEdu,0,0,this.Width,this.Height);
			}
			// The clip rectangle is passed on so the document can limit drawing to the invalidated
			// area.
			m_docTraceBook.DrawSvgEles(g, true, updateRect);

			for(int i = 0; i < 4; i++)
			{
				// In polyline state, each slot draws its finished strokes from m_polygonAnyList
				// and then its stroke in progress from m_polygonPointList. Both are drawn with
				// round caps and joins.
				if(this.m_docTraceBook.m_eDocState[i] == TraceBookDoc.OperationState.STATE_POLYLINE)
				{
					int count = m_docTraceBook.m_polygonAnyList[i].Count;
					for(int n=0; n<count; n++)
					{
						System.Collections.ArrayList lst = (System.Collections.ArrayList)m_docTraceBook.m_polygonAnyList[i][n];
						int size = lst.Count;
						System.Drawing.PointF[] pointArray = new System.Drawing.PointF[size];
						for (int j = 0; j < size; j++) 
						{
							pointArray[j] = (System.Drawing.PointF)lst[j];
						}
						// DrawLines needs at least two points, so one-point strokes are not drawn.
						if(pointArray != null && pointArray.Length >= 2)
						{
							System.Drawing.Pen pen = null;
							if(this.m_docTraceBook.m_bPolylineBrush[i] == true)
							{
								// Brush mode uses the brush colour at alpha 125, giving a roughly
								// half-transparent highlighter stroke.
								System.Drawing.Color tempColor = System.Drawing.Color.FromArgb(125, 
									(int)this.m_docTraceBook.m_colorStrokeBrush[i].R,(int)this.m_docTraceBook.m_colorStrokeBrush[i].G,(int)this.m_docTraceBook.m_colorStrokeBrush[i].B );
								pen = new System.Drawing.Pen(tempColor,(float)m_docTraceBook.m_widthStrokeBrush[i]);
							}
							else
							{
								pen = new System.Drawing.Pen(m_docTraceBook.m_colorStroke[i],(float)m_docTraceBook.m_widthStroke[i]);
							}
							pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
							pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
							pen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
							try
							{
								g.DrawLines(pen, pointArray);
							}
							catch(Exception )
							{
								// A failing DrawLines shows a message box with the point count
								// instead of ending the paint.
								System.Windows.Forms.MessageBox.Show("PanelPaint: DrawLines:pointArray' length" + pointArray.Length);
							}
							pen.Dispose();
						}
					}
					int polyCount = m_docTraceBook.m_polygonPointList[i].Count;
					if(polyCount > 0)
					{
						System.Drawing.PointF[] polyPointArray = new System.Drawing.PointF[polyCount];
						for (int j = 0; j < polyCount; j++) 
						{
							polyPointArray[j] = (System.Drawing.PointF)(m_docTraceBook.m_polygonPointList[i][j]);
						}
						if(polyPointArray.Length >= 2)
						{
                        
							System.Drawing.Pen polyPen = null;
							if(this.m_docTraceBook.m_bPolylineBrush[i] == true)
							{

								//默认黄光笔
								System.Drawing.Color tempColor = System.Drawing.Color.FromArgb(125, 
									(int)this.m_docTraceBook.m_colorStrokeBrush[i].R,(int)this.m_docTraceBook.m_colorStrokeBrush[i].G,(int)this.m_docTraceBook.m_colorStrokeBrush[i].B );
								polyPen = new System.Drawing.Pen(tempColor,(float)m_docTraceBook.m_widthStrokeBrush[i]);
								polyPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
								polyPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
								polyPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
								g.DrawLines(polyPen, polyPointArray);
								polyPen.Dispose();
							}
							else 
							{
								// penDraw[i] belongs to the panel and is reused, so unlike the
								// pens created above it is not disposed here.
								polyPen = this.penDraw[i];
								g.DrawLines(polyPen, polyPointArray);
							}
						}
					}
				}
				else if(this.m_docTraceBook.m_eDocState[i] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
				{
					// While a slot transforms shapes in select mode, its selection range is
					// outlined with a dashed black 1-pixel rectangle.
					if(this.m_ViewState[i] == OperationMode.STATE_SELECT)
					{
						System.Drawing.Pen transPen = new System.Drawing.Pen(System.Drawing.Color.Black,1);
						transPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						g.DrawRectangle(transPen,this.m_rectSelRange[i]);
						transPen.Dispose();
					}
				}
			}

			if(MainForm.m_bMarking)
			{
				System.Drawing.Image img;
        
				int nLangID = System.Globalization.CultureInfo.CurrentCulture.LCID;
				if((nLangID&0x000000FF) == 0x04)
				{
					img = m_mainForm.pictureWaterMark.Image;
				}
				else if(nLangID == 8 || nLangID == 1032)
				{
					img = m_mainForm.pictureBox_WaterMark_Greek.Image;
				}
				else
				{
					img = m_mainForm.pictureWatermark_en.Image;
				}
				int x = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
				int y = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;
				System.Drawing.Rectangle rectWatermark;
				if(m_mainForm.toolBox.m_bFullModeFlags)
				{
					rectWatermark = new System.Drawing.Rectangle(x - img.Width - 70 , y - img.Height - 20 , img.Width , img.Height);
				}
				else
				{
					rectWatermark = new System.Drawing.Rectangle(x - img.Width - 70 , y - img.Height - 180 , img.Width , img.Height);
				}
				g.DrawImage(img,rectWatermark, 0, 0,  img.Width, img.Height,  GraphicsUnit.Pixel , attrWaterMark);
			}

			System.Windows.Forms.IDataObject data = null;
			try// DataObject error
			{
				// Reading the clipboard can throw, for example when another process holds it open.
				// Any failure is treated as empty, which disables paste.
				data = System.Windows.Forms.Clipboard.GetDataObject();
			}
			catch(Exception )
			{
				data = null;
			}
			if(data != null)
			{
				m_mainForm.tbUpPast_new.Enabled = true;
				m_mainForm.menuItem_Edit_Paste.Enabled =  true;
			}	
			else
			{
				m_mainForm.tbUpPast_new.Enabled = false;
				m_mainForm.menuItem_Edit_Paste.Enabled =  false;
			}
			// Deleting a page is enabled only when the document holds more than one page.
			if(m_docTraceBook.m_SvgList.Count <=1)
			{
				m_mainForm.tbUpDelPage_new.Enabled = false;
				m_mainForm.menuItem_Edit_DeletePage.Enabled =  false;
			}
			else
			{
				m_mainForm.tbUpDelPage_new.Enabled = true;
				m_mainForm.menuItem_Edit_DeletePage.Enabled =  true;
			}

			// m_bPainting is cleared before the animated images are drawn, so for that last step
			// the paint is no longer reported as in progress.
			m_bPainting = false;

			try
			{
				// In full-screen mode animated images are drawn up to m_nCurrentOrderOfShow;
				// otherwise a fixed order value is passed. Any exception from this step is
				// ignored.
				if (m_mainForm.m_bFulLScreenMode) 
				{
					m_mainForm.traceBookDoc.m_svg.DrawAnimatorImage(g, m_mainForm.tracePanel.m_nCurrentOrderOfShow);
				}
				else
				{
					m_mainForm.traceBookDoc.m_svg.DrawAnimatorImage(g, 0x0000ffff);
				}
			}
			catch(Exception)
			{
			}
			System.Threading.Interlocked.Exchange(ref this.m_bLockForRefresh, 0); 


		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Windows message 0x7e shows a message box and is not passed to the base WndProc. All
			// other messages go through normally.
			if(m.Msg == 0x7e)
			{
				System.Windows.Forms.MessageBox.Show("DisplayChanged");
				return;
			}
			base.WndProc (ref m);
		}

		///<summary>
		///缩略图回调函数
		///</summary>
		public bool ThumbnailCallback()
		{
			// Matches the Image.GetThumbnailImageAbort signature; returning false lets thumbnail
			// creation run to completion.
			return false;
		}

		#region	//-- P/Invoke declarations for HzRecog library
		/// <summary>
		/// Entry points in the native HZRecog.dll. They exchange data through raw IntPtr buffers,
		/// such as the AllocHGlobal blocks held in the fields below.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("HZRecog.dll", CharSet=CharSet.Auto)]
			public static extern bool HZInitCharacterRecognition (IntPtr pPointer);

		[System.Runtime.InteropServices.DllImport("HZRecog.dll", CharSet=CharSet.Auto)]
			public static extern bool HZExitCharacterRecognition ();

		[System.Runtime.InteropServices.DllImport("HZRecog.dll", CharSet=CharSet.Auto)]
			public static extern int HZCharacterRecognize2 (IntPtr pnStrokeBuffer, 
			IntPtr pwResult, 
			IntPtr psResultDistance);

		/// <summary>
		/// Entry points in the native HWRFuncs.dll. Buffers and their lengths are passed as
		/// separate arguments.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("HWRFuncs.dll", CharSet=CharSet.Auto)]
			public static extern int jtWordModel_GetBestResult(
			IntPtr pWordsRecResult,
			ushort nSenLen,
			IntPtr pContext,
			IntPtr pOut,
			int pOutLen);

		[System.Runtime.InteropServices.DllImport("HZRecog.dll", CharSet=CharSet.Auto)]
			public static extern void HZSetParam(HZPARAM nParam, uint dwValue);

		[System.Runtime.InteropServices.DllImport("HZRecog.dll", CharSet=CharSet.Auto)]
			public static extern uint HZGetParam(HZPARAM nParam);

		[System.Runtime.InteropServices.DllImport("HWRFuncs.dll", CharSet=CharSet.Auto)]
			public static extern int jtSplitChar_SplitPointArray(
			IntPtr pPointArray,
			int iPointSize,
			IntPtr pSplitArray,
			int iSplitSize);
		#endregion

		#region 定义成员变量
		/// <summary>
		/// Every per-slot array below has length 4 and is indexed by the same slot number as the
		/// loops in InitData and PanelPaint.
		/// </summary>
		public System.Collections.ArrayList m_lstOperations = new System.Collections.ArrayList();
		public SVGLib.SvgElement.PointPosition[] m_nCurCursorType = new SVGLib.SvgElement.PointPosition[4];
		public OperationMode[] m_ViewState = new OperationMode[4];
		public int[] m_nCurSvgId = new int[4];	
		public System.Drawing.Point[] m_ptPPrev = new System.Drawing.Point[4];
		public System.Drawing.Point[] m_ptPrev = new System.Drawing.Point[4];
		public bool[] m_bTransShape = new bool[4];
		public bool[] m_bOperating = new bool[4];
		/// <summary>
		/// Ids of the selected SVG elements for each slot, stored as boxed ints.
		/// </summary>
		public System.Collections.ArrayList[] m_lstSelSvgID = new System.Collections.ArrayList[4];
		public bool[] m_bRubber = new bool[4];
		public bool[] m_bDragFromPanel = new bool[4];
		public System.Drawing.Point[] m_ptSelStart = new System.Drawing.Point[4];
		public System.Drawing.Rectangle[] m_rectSelRange = new System.Drawing.Rectangle[4];
		/// <summary>
		/// PanelPaint reads these per-slot pens when drawing non-brush strokes in progress; it
		/// never disposes them.
		/// </summary>
		public System.Drawing.Pen[] penDraw = new System.Drawing.Pen[4];
		private System.Collections.ArrayList[] m_ptBrush= new System.Collections.ArrayList[4];

		#endregion
		#region 定义类成员变量

		System.Collections.ArrayList points = new System.Collections.ArrayList();
		System.Drawing.PointF[] pts = new System.Drawing.PointF[1];

		/// <summary>
		/// Each slot receives an 8-point buffer in InitData.
		/// </summary>
		System.Drawing.PointF[][] curPts = new System.Drawing.PointF[4][];

		int[] curCntPts = new int[4];
		float[] prevWidth = new float[4];
		#endregion
		[System.Runtime.InteropServices.DllImport("User32.dll", CharSet=CharSet.Auto)]
			public static extern bool PostMessage(IntPtr hWnd, // handle to destination window
			int Msg, // message
			uint wParam, // first message parameter
			uint lParam // second message parameter
			);

		[System.Runtime.InteropServices.DllImport("user32.dll" )]
		public static extern IntPtr LoadCursorFromFile( string fileName ); 
		[System.Runtime.InteropServices.DllImport("user32.dll" )]
		public static extern bool ReplyMessage( uint  lResult ); 
		[System.Runtime.InteropServices.DllImport("user32.dll" )]
		public static extern IntPtr SetCursor( IntPtr cursorHandle ); 
		[System.Runtime.InteropServices.DllImport("user32.dll" )]
		public static extern uint DestroyCursor( IntPtr cursorHandle ); 

		[DllImport("TraceMiscTools.dll",CharSet=CharSet.Auto, ExactSpelling=true,SetLastError=true)]
			internal static extern uint 
			getHIMETRIC(IntPtr hWnd, uint len,bool bVert);

		[DllImport("TraceMiscTools.dll",CharSet=CharSet.Auto, ExactSpelling=true,SetLastError=true)]
			internal static extern uint 
			getPixel(IntPtr hWnd, uint len,bool bVert);
		
		[DllImport("Shell32.dll", SetLastError=true) ] 
		public static extern IntPtr ShellExecute( 
			IntPtr hwnd, 
			string lpOperation, 
			string lpFile, 
			string lpParameters, 
			string lpDirectory, 
			int nShowCmd 
			); 
		
		/// <summary>
		/// Null unless InitData ran on a supported OS version and a recognizer could be obtained.
		/// </summary>
		private Microsoft.Ink.Recognizer ocrRecog;
		private Microsoft.Ink.InkCollector ocrInkCollector;
		private Microsoft.Ink.RecognizerContext ocrContext;
		private System.Collections.ArrayList ocrPointArray = new System.Collections.ArrayList();
		private Microsoft.Ink.Ink ocrInk = new Microsoft.Ink.Ink();
		private System.Windows.Forms.Timer ocrTimer = new System.Windows.Forms.Timer(); 
		private System.Windows.Forms.MenuItem menuItemResult1 = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem menuItemResult2 = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.MenuItem menuItemResult3 = new System.Windows.Forms.MenuItem();
		private System.Windows.Forms.ContextMenu tmpCntMenu = new System.Windows.Forms.ContextMenu();

		private bool m_bHaveNewHWROG;
		public bool m_bPainting;	

		public System.Collections.ArrayList FocusIdArray = new System.Collections.ArrayList();
		/// <summary>
		/// Pointers to the unmanaged dictionary copies from InitData. They stay IntPtr.Zero when
		/// the files are absent.
		/// </summary>
		private IntPtr hMemHWRecogData = System.IntPtr.Zero;
		private IntPtr hMemWestWord = System.IntPtr.Zero;
		/// <summary>
		/// Fixed-size unmanaged buffers allocated when the panel is constructed: 16 KB each, except
		/// 512 bytes for the two result buffers and 128 for vcWordChar.
		/// </summary>
		private IntPtr hMem = System.Runtime.InteropServices.Marshal.AllocHGlobal(1024 * 16);
		private IntPtr hMem2 = System.Runtime.InteropServices.Marshal.AllocHGlobal(1024 * 16);
		private IntPtr hMemResult = System.Runtime.InteropServices.Marshal.AllocHGlobal(256 * 2);
		private IntPtr hMemResultDistance = System.Runtime.InteropServices.Marshal.AllocHGlobal(512);
		private IntPtr hCharBox = System.Runtime.InteropServices.Marshal.AllocHGlobal(1024 * 16);
		private IntPtr vctemp = System.Runtime.InteropServices.Marshal.AllocHGlobal(1024 * 16);
		private IntPtr vcWordChar = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
		private System.Drawing.Bitmap localBitmap;
		private System.Drawing.PointF m_pDoubleDown = new System.Drawing.PointF(); 
		private bool bOcrRunning = false;
		private bool bOcrGestrue = false;
		private System.Drawing.Rectangle rectGesture = new System.Drawing.Rectangle();
		private Microsoft.Ink.ApplicationGesture m_Gesture;
		private System.Drawing.Graphics localGraphics;
		private System.Drawing.Image localImage;
		private System.Drawing.Image localFillImage;
		private System.Drawing.Point pt1 = new System.Drawing.Point();
		private System.Drawing.Point pt2 = new System.Drawing.Point();
		private System.Drawing.Point m_ptMouseDown = new System.Drawing.Point();
		public bool m_bYingGuangPen;
		/// <summary>
		/// Configured in InitData with the 0.3 alpha matrix and used for every watermark draw.
		/// </summary>
		private System.Drawing.Imaging.ImageAttributes attrWaterMark = new System.Drawing.Imaging.ImageAttributes();
		private bool bPopupMenu = false;
		private int TimeMouseDown = 0;
		public bool bShowOcrResult = false;
		private bool m_bDragCopyed;
		private bool m_bMoved;
		private SVGLib.SvgArc svgArc;
		private SVGLib.SvgPie svgPie;
		private SVGLib.SvgLine svgLine;
		public int nTextSvgID = -1;
		/// <summary>
		/// Tick is wired to m_timerGestureOperation_Tick in InitData; no interval is set here.
		/// </summary>
		private System.Windows.Forms.Timer m_timerGestureOperation = new System.Windows.Forms.Timer();

		private float nDistRotate;
		private int m_iDrawTickCount;
		private int iEvent;
		private int iTick;
		private int[] m_iSelectObjectTickCount = new int[4];
		private int[] m_TransTickCount = new int[4];
		public int m_nContextMenuSvgElementId =-1;
		private SVGLib.SvgElement _svgPrevPolyline;
		private bool fCanMove = false;
		private bool fMoving = false;
		private bool fFirstRotate = true;
		/// <summary>
		/// In full-screen mode this is the order limit passed to DrawAnimatorImage.
		/// </summary>
		public int m_nCurrentOrderOfShow=0;
		public int m_nMaxOrderOfShow=0;
		public bool m_bRotateCenterMoved=false;
		public bool m_bCanMoveRotateCenter=false;
		public SVGLib.SvgElement m_svgMoveRotateCenter=null;
		/// <summary>
		/// Background mode in PanelPaint is used only when both flags are true.
		/// </summary>
		private bool m_bDrawInBackgroundImage=false;
		private bool m_bNeedBackground=false;

		private System.Drawing.Image m_imgBackground;
		/// <summary>
		/// The element being created, which background mode draws on top of the cached image when
		/// it is visible.
		/// </summary>
		private SVGLib.SvgElement m_svgNewEle=null;

		public bool bZoomIn ;
		public bool m_bSelAllFlag;
		public MediaPlayer m_MultiMediaPlayer;
		///<summary>
		///Flash的播放工具
		///</summary>
		public m_FlashPlayer  m_FlashPlayer;
		public System.Drawing.Pen pen1;
		public System.Drawing.Pen pen2;
		public System.Drawing.Pen pen3;

        MoveControl moveControl;
	    System.Windows.Forms.Timer timer_MovingObject;

		private Cursor m_cursorRubber;
		private Cursor m_cursorNormalPen;
		private Cursor m_cursorRotate;

		/// <summary>
		/// An int rather than a bool so it can be used with Interlocked.Exchange. PanelPaint sets
		/// it to 0 when it finishes.
		/// </summary>
		private int m_bLockForRefresh;

		public bool m_bProtractorDown;
		public int m_PressPos;
		public System.Drawing.Point m_PressPoint;
		public System.Drawing.Point m_PrePoint;
		public float m_fSweapAngle;

	FenmeNo.BBT.Client.UI.TRACEPanelObjectDrawingEventHandler d;
	FenmeNo.BBT.Client.UI.TRACEPanelObjectDrawingEventHandler f ;
	}
}
