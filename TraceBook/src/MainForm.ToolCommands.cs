/*
 * Handles the main window's toolbar commands: it loads a .tgk gallery into template pages,
 * launches the screen-capture program, toggles the screen-shade and spotlight overlays, switches
 * drawing tools, and adds or removes geometry tools on the current SVG page. Most tool commands
 * take a pen index, where any negative value means all four pens (0 to 3). Each pen's change goes
 * through SetDocState, which first commits any polyline still being drawn and then sets
 * traceBookDoc.m_eDocState for that pen. The ruler, triangle, protractor and compasses are tracked
 * by stored element IDs; each command toggles its tool, creating the element when the ID resolves
 * to nothing and otherwise deleting it and setting the ID to -1. Deleted tool IDs are also removed
 * from every pen's selection list in tracePanel.m_lstSelSvgID.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using ToolBoxLib;
using System.Configuration;
using Microsoft.Ink;
using System.Drawing.Drawing2D;
using SVGLib;
using System.Text;
using FenmeNo.BBT.Client.TBTAgent;

namespace TraceBook
{
	public partial class MainForm : System.Windows.Forms.Form, FenmeNo.BBT.Client.UI.IMainForm
	{
		/// <summary>
		/// Opens a .tgk gallery and builds one template image per SVG page in it. The template
		/// pictures are cleared before the document is opened, and the cursor shows a wait state
		/// only while loading. Nothing changes if the dialog is cancelled or traceBookTemple is
		/// null.
		/// </summary>
		public void ToolBarUpTemple()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog ();
		
			openFileDialog.Filter = "TGK Files (*.tgk)|*.tgk";
			openFileDialog.FileName = "";
			openFileDialog.DefaultExt = ".tgk";
			openFileDialog.CheckFileExists = true ;
			openFileDialog.CheckPathExists = true ;


			DialogResult ret = openFileDialog.ShowDialog ();
			if ( ret == DialogResult.OK )
			{
				// Only an all-lowercase or all-uppercase suffix is accepted, so a name such as
				// "a.Tgk" gets the format message and nothing is loaded.
				if ( ! ( openFileDialog.FileName.EndsWith (".tgk" ) || openFileDialog.FileName.EndsWith(".TGK") ) )
				{
					MessageBox.Show ("Unexpected Document Format" ,resource.GetString ("book_name"),MessageBoxButtons.OK );
				}
				else
				{
                    this.Cursor = Cursors.WaitCursor;

                    ClearTemplePicSvg();

					if ( traceBookTemple != null )
					{
						traceBookTemple.OpenDocument ( openFileDialog.FileName );

						//new gallery
						int nSvgCount = traceBookTemple.m_templeSvgList.Count;
						if (nSvgCount > 0)
						{
							for (int i = 0; i < nSvgCount; i++)
							{
                                // The current-page fields are reassigned for page i before
                                // CreateTempleImage(i) is called, so each call runs with page i as
                                // traceBookTemple's current SVG and top and bottom groups. After
                                // the loop they are left on the last page.
                                traceBookTemple.m_templeSvg = (SvgDoc)traceBookTemple.m_templeSvgList[i];

                                traceBookTemple.m_templeParentSvgEle = traceBookTemple.m_templeSvg.GetSvgTopGroup();
                                traceBookTemple.m_templeBackParentSvgEle = traceBookTemple.m_templeSvg.GetSvgBottomGroup();
                                CreateTempleImage(i);
							}
							// For a gallery with 3 pages, the index becomes 2 and the total
							// becomes 3, so the last page is the current one. An empty gallery
							// leaves both values unchanged.
							m_nTempleIndexSvg = nSvgCount - 1;
							m_nTempleTotalSvg = nSvgCount;
						}
					}
                    // Reached only on the accepted-file path, which is the only path that set the
                    // wait cursor.
                    this.Cursor = Cursors.Default;
				}
			}
			// The dialog is disposed on every path, including cancel and a rejected extension.
			openFileDialog.Dispose ();
		}
		public  void ToolBarUpScreenCapture()
		{
			AppSettingsReader asr = new AppSettingsReader ();
			// The "ScreenCapture" app setting holds a file name relative to the program folder. It
			// is joined to Application.StartupPath with a backslash.
			string scFile = Application.StartupPath + "\\" + (string) asr.GetValue ("ScreenCapture", Type.GetType ("System.String"));
			
			// checkVistaUAC
			Version version = Environment.OSVersion.Version;
			// Version 6.1 passes because Major is above 5, version 5.3 passes on the minor check,
			// and 5.1 fails. Passing versions use the shell's "runas" verb, which requests
			// elevation, and older versions use a plain "open".
			if( version.Major > 5 || ( version.Major == 5 && version.Minor >= 3 ) )
			{
				ShellExecute ( IntPtr.Zero,"runas", scFile, "", "" , 5);
			}
			else
			{
				ShellExecute ( IntPtr.Zero,"open", scFile, "", "" , 5 );
			}
		}
		/// <summary>
		/// Delegates to ToolBarUpTemple, so opening a gallery is skipped entirely while no template
		/// object exists.
		/// </summary>
		public void ToolBarUpOpenGallery()
		{
			if ( traceBookTemple != null )
			{
				ToolBarUpTemple ();
			}
		}
		public void ToolBarUpSaveGallery()
		{
			// Saving is skipped when m_bTrafficVersion is set.
			if ( traceBookTemple != null && !m_bTrafficVersion )
			{
				traceBookTemple.SaveDocument ();
			}
		} 
		public void ToolBarUpSlideShow()
		{
			SetFullScreenMode () ;
		}

		/// <summary>
		/// Registered with the shade overlay so it can close itself. Nulling the field makes the
		/// next ToolBarUpScreenShade create a fresh overlay instead of closing one.
		/// </summary>
		private void OnScreenShadeClose ()
		{
			frmScreenShade.Hide ();
			frmScreenShade.Dispose ();
			frmScreenShade = null;
		}
		/// <summary>
		/// Acts as a toggle. The spotlight is always closed first, so the two overlays never
		/// coexist. If a shade already existed, it is closed and nothing new is made. Otherwise a
		/// shade covering the whole trace panel is created and shown.
		/// </summary>
		public  void ToolBarUpScreenShade()
		{
			if ( frmSpotLight != null )
			{
				frmSpotLight.Hide ();
				frmSpotLight.Dispose ();
				frmSpotLight = null;
			}
			if ( frmScreenShade != null )
			{
				frmScreenShade.Hide ();
				frmScreenShade.Dispose ();
				frmScreenShade = null;
			}
			else
			{
	
				// Board index 0 and count 1 match the 0 and 1 passed to the ScreenShade
				// constructor below.
				m_nIndexBoard	= 0;
				m_nCountBoard   = 1;
				// The same ScreenShade class serves both overlays, and the first argument chooses
				// which one: true here for the shade, false in ToolBarUpSpotLight.
				frmScreenShade  = new ScreenShade ( true, 0, 1 , tracePanel.Width);
				frmScreenShade.Parent     = tracePanel;
				frmScreenShade.Location   = new Point ( 0,0);
				frmScreenShade.Size       = new Size ( tracePanel.Width ,tracePanel.Height );

				frmScreenShade.SetScreenShadeCloseDelegate  ( new ScreenShade.OnScreenShadeClose (OnScreenShadeClose) );

				frmScreenShade.BringToFront ();
				frmScreenShade.Show ();
			}
		}
		
		/// <summary>
		/// Close callback for the spotlight overlay. It disposes the overlay and nulls the field,
		/// so the next toggle creates a new one.
		/// </summary>
		private void OnSpotLightClose ()
		{
			frmSpotLight.Hide ();
			frmSpotLight.Dispose ();
			frmSpotLight = null;
		}
		/// <summary>
		/// Mirrors ToolBarUpScreenShade with the roles swapped: any shade is closed, then the
		/// spotlight is toggled. Unlike the shade, the spotlight is not brought to front before
		/// Show, and the board index and count are not reset.
		/// </summary>
		public void ToolBarUpSpotLight()
		{
			if ( frmScreenShade != null )
			{
				frmScreenShade.Hide ();
				frmScreenShade.Dispose ();
				frmScreenShade = null;
			}
			if ( frmSpotLight != null )
			{
				frmSpotLight.Hide ();
				frmSpotLight.Dispose ();
				frmSpotLight = null;
			}
			else
			{
				frmSpotLight  = new ScreenShade ( false, 0, 1, tracePanel.Width );
				frmSpotLight.Parent     = tracePanel;
				frmSpotLight.Location   = new Point ( 0, 0 );
				frmSpotLight.Size       = new Size ( tracePanel.Width, tracePanel.Height );

				frmSpotLight.SetSpotLightCloseDelegate  ( new ScreenShade.OnSpotLightClose (OnSpotLightClose ) );

				frmSpotLight.Show ();
			}
		}

		/// <summary>
		/// Unchecks the brush, ellipse and text tool buttons. The select button is unchecked only
		/// when fSelect is false, so the select command can keep its own button state.
		/// </summary>
		public void ResetTbDownState (bool fSelect) 
		{
			if ( !fSelect )
			{
				tbDownSelect_new.Checked = false;
			}
			tbDownBrush_new.Checked = false;
			tbDownEllipse_new.Checked = false;
			if ( !fSelect )
			{
				tbDownSelect_new.Checked = false;
			}
			tbDownBrush_new.Checked = false;
			tbDownText_new.Checked = false;
		}
		/// <summary>
		/// Central per-pen tool switch that every ToolBarDown command funnels into. The order
		/// matters: edu-mode switching, gesture pause, clearing this pen's selection, committing a
		/// pending polyline, then the new state, the panel update, OCR state and focus.
		/// </summary>
		public void SetDocState(TraceBookDoc.OperationState eState, int indexPen)
		{
			if ( m_bSupportTRACEEdu )
			{
				// TRACEBook mode is turned on for every state except idle and select
				// (STATE_TRANSSHAPE), and off for those two.
				if ( eState != TraceBookDoc.OperationState.STATE_IDLE && eState != TraceBookDoc.OperationState.STATE_TRANSSHAPE )
				{
  					SwitchToTRACEBook ( true );
				}
				else
				{
					SwitchToTRACEBook ( false );	
				}
			}
			
			if (eState != TraceBookDoc.OperationState.STATE_POLYLINE)
			{
				tracePanel.ocrPauseGesture();
			}

			// This pen's selection flags are reset only when it actually has selected elements.
			if (tracePanel.m_lstSelSvgID[indexPen].Count > 0)
			{
				traceBookDoc.ResetSvgSelectFlag(indexPen);
			}
            if (traceBookDoc != null)
			{
                // A stroke still being built in polyline or mode-polyline state is committed
                // before the state changes. The timer is stopped, then the code polls every 10 ms
                // until the timer's work flag clears, so CreatePolylineElement does not run
                // alongside it. The thumbnail is then regenerated to include the new element.
                if (traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_POLYLINE ||
                    traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                {
                    timerPolyline[indexPen].Stop();
                    while (bMakePolylineTimerRunning[indexPen])
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                    traceBookDoc.CreatePolylineElement(indexPen);
                    MakeThumbnailImage();
                }
				traceBookDoc.SetDocState ( eState, indexPen );
				tracePanel.UpdateState(indexPen);
				// OCR is switched off for every state except STATE_POLYLINE with the brush flag
				// false. Example: STATE_RUBBER turns it off, STATE_POLYLINE with the brush set
				// turns it off, and STATE_POLYLINE without the brush leaves it as it was.
				if ( (eState != TraceBookDoc.OperationState.STATE_POLYLINE) || (traceBookDoc.m_bPolylineBrush[indexPen] == true) )
				{
					tracePanel.SetOCRState ( false );
				}
				// The rich text box, if visible, gets focus first and the trace panel last, so the
				// panel ends up focused. This is skipped while OCR runs, unless the select state
				// is being entered.
				if ( !tracePanel.IsOCRRunning() || eState == TraceBookDoc.OperationState.STATE_TRANSSHAPE )
				{
					if ( richTextBoxEx.Visible )
					{
						richTextBoxEx.Focus ();
					}
					tracePanel.Focus ();   
				}
			}
		}
		/// <summary>
		/// Select tool. Gesture recognition is stopped, and a playing video is sent player commands
		/// 1 and 7. A negative index applies select to all four pens and checks the select button.
		/// A specific index changes only that pen and leaves the buttons alone.
		/// </summary>
		public void ToolBarDownSelect(int indexPen)
        {	
			//播放器在画图时暂停
			tracePanel.ocrStopGesture();
			if ( tracePanel.m_MultiMediaPlayer.IsPlayVideo () )
			{
				tracePanel.m_MultiMediaPlayer.Command ( 1 );

				//设置播放器为不可见
				tracePanel.m_MultiMediaPlayer.Command(7);
			} 
            // A negative index means all pens. The same convention is used by the polyline,
            // mode-polyline, brush and rubber commands.
            if (indexPen < 0)
            {
                ResetTbDownState(true);
                TraceBookDoc.OperationState eState = TraceBookDoc.OperationState.STATE_TRANSSHAPE;
                indexPen = 0;
                for (; indexPen < 4; indexPen++)
                {
                    SetDocState(eState, indexPen);
                }
                tbDownSelect_new.Checked = true;
            }
            else
            {
                TraceBookDoc.OperationState eState = TraceBookDoc.OperationState.STATE_TRANSSHAPE;
                SetDocState(eState, indexPen);
            }
		}
         
        public void ToolBarDownPolyline(int indexPen)
		{
			TraceBookDoc.OperationState eState = TraceBookDoc.OperationState.STATE_IDLE;
            if (indexPen < 0)
            {
                ResetTbDownState(false);
                // On the all-pens path, mode polyline is chosen only when the pen type is not
                // MODE_DIRECT and SvgSpecialPenType is 0. The single-pen branch decides on
                // m_penType alone.
                if (m_penType != PenType.MODE_DIRECT && SvgSpecialPenTypeClass.SvgSpecialPenType == 0)
                {
                    eState = TraceBookDoc.OperationState.STATE_MODEPOLYLINE;
                }
                else
                {
                    eState = TraceBookDoc.OperationState.STATE_POLYLINE;
                }
				
				// With OCR available and pen 0 not in brush mode: if the text box is hidden and
				// pen 0 is not in the text state, only gesture recognition is started, and only
				// when the gesture language is selected. Otherwise the text box is shown at
				// 460x240, takes the document font size and pen 0's stroke colour, and OCR is
				// switched on.
				if ( m_bHasOCR && traceBookDoc.m_bPolylineBrush[0] == false )
				{
					if ( !richTextBoxEx.Visible && traceBookDoc.m_eDocState[0] != TraceBookDoc.OperationState.STATE_TEXT )
					{
						if(m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE )
						{
						    tracePanel.ocrStartGesture();
						}
					}	
					else
					{
						if ( !richTextBoxEx.Visible )
						{
							richTextBoxEx.Visible		 	   = true;
						}
						tracePanel.SetOCRState ( true );


						richTextBoxEx.Size     = new System.Drawing.Size(460, 240);
						if ( richTextBoxEx.richTextBox1.SelectionFont != null )
						{
							richTextBoxEx.richTextBox1.SelectionFont = new Font ( richTextBoxEx.richTextBox1.SelectionFont.FontFamily, traceBookDoc.m_nFontSize , richTextBoxEx.richTextBox1.SelectionFont.Style );
						}
						richTextBoxEx.richTextBox1.SelectionColor = traceBookDoc.m_colorStroke[0] ;
					}
				}
				else 
				{
					if ( !richTextBoxEx.Visible )
					{
						if(m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE )
						{
						    tracePanel.ocrStartGesture();
						}
					}
				}

				//录制视频功能
				if ( tracePanel.m_MultiMediaPlayer.IsPlayVideo () )
				{
					// A frame from the playing video is captured and re-encoded as JPEG into a
					// memory stream with an initial capacity of 524288 bytes, which grows as
					// needed. The stream is rewound so Image.FromStream reads from the start. It
					// is left open because GDI+ needs the source stream for the lifetime of the
					// image. The frame is then placed at the centre of the element the player is
					// attached to.
					tracePanel.m_MultiMediaPlayer.PauseAndCaptureImage ();
					// 保存图片
					Image img = tracePanel.m_MultiMediaPlayer.GetCapturedImage ();
					if ( img != null )
					{
						MemoryStream ms = new MemoryStream ( 512 * 1024 );
						img.Save (ms, System.Drawing.Imaging.ImageFormat.Jpeg);
						ms.Position = 0;
						img.Dispose ();
						SVGLib.SvgElement svgEle =  tracePanel.m_MultiMediaPlayer.GetAttachedElement ();
						traceBookDoc.DocAddSvgImageEle( Image.FromStream (ms), svgEle.m_nXCenter, svgEle.m_nYCenter );
						tracePanel.Refresh();
					}
	 
					//设置播放器为不可见
					tracePanel.m_MultiMediaPlayer.Command ( 6 );
				} 
				// Each pen's brush flag is cleared before SetDocState. With STATE_POLYLINE this
				// lets the OCR state chosen above survive, because SetDocState turns OCR off only
				// when the brush flag is set or the state is not STATE_POLYLINE.
				for(indexPen = 0; indexPen < 4; indexPen += 1)
                {
                    traceBookDoc.m_bPolylineBrush[indexPen] = false;
                    SetDocState(eState, indexPen);

                }
            }
            else
            {
                // The flag is cleared first, so the brush test in the OCR condition below is
                // always true and only m_bHasOCR decides it.
                traceBookDoc.m_bPolylineBrush[indexPen] = false;
                if (m_penType != PenType.MODE_DIRECT)
                {
                    eState = TraceBookDoc.OperationState.STATE_MODEPOLYLINE;
                }
                else
                {
                    eState = TraceBookDoc.OperationState.STATE_POLYLINE;
                }

                if (m_bHasOCR && traceBookDoc.m_bPolylineBrush[indexPen] == false)
                {
                    if (!richTextBoxEx.Visible && traceBookDoc.m_eDocState[indexPen] != TraceBookDoc.OperationState.STATE_TEXT)
                    {
                        if (m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE)
                        {
                            tracePanel.ocrStartGesture();
                        }
                    }
                    else
                    {
                        if (!richTextBoxEx.Visible)
                        {
                            richTextBoxEx.Visible = true;
                        }
                        tracePanel.SetOCRState(true);

                        richTextBoxEx.Size = new System.Drawing.Size(460, 240);
                        if (richTextBoxEx.richTextBox1.SelectionFont != null)
                        {
                            richTextBoxEx.richTextBox1.SelectionFont = new Font(richTextBoxEx.richTextBox1.SelectionFont.FontFamily, traceBookDoc.m_nFontSize, richTextBoxEx.richTextBox1.SelectionFont.Style);
                        }
                        richTextBoxEx.richTextBox1.SelectionColor = traceBookDoc.m_colorStroke[indexPen];
                    }
                }
                else
                {
					if (!richTextBoxEx.Visible )
					{
                        if (m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE)
                        {
                            tracePanel.ocrStartGesture();
                        }
					}
                }

                //录制视频功能
                if (tracePanel.m_MultiMediaPlayer.IsPlayVideo())
                {
					tracePanel.m_MultiMediaPlayer.PauseAndCaptureImage ();
                    // 保存图片
                    Image img = tracePanel.m_MultiMediaPlayer.GetCapturedImage();
                    if (img != null)
                    {
                        MemoryStream ms = new MemoryStream(512 * 1024);
                        img.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        ms.Position = 0;
                        img.Dispose();
                        SVGLib.SvgElement svgEle = tracePanel.m_MultiMediaPlayer.GetAttachedElement();
                        traceBookDoc.DocAddSvgImageEle(Image.FromStream(ms), svgEle.m_nXCenter, svgEle.m_nYCenter);
                        tracePanel.Refresh();
                    }

                    //设置播放器为不可见
                    tracePanel.m_MultiMediaPlayer.Command(6);
                }
                SetDocState(eState, indexPen);
            }

		}
        
        /// <summary>
        /// Mode-polyline variant. It has the same text box set-up as ToolBarDownPolyline but starts
        /// no gesture recognition and captures no video frame. Because STATE_MODEPOLYLINE is not
        /// STATE_POLYLINE, each SetDocState call here runs SetOCRState(false).
        /// </summary>
        public void ToolBarDownModePolyline(int indexPen)
		{
            TraceBookDoc.OperationState eState;
            if (indexPen < 0)
            {
                eState = TraceBookDoc.OperationState.STATE_MODEPOLYLINE;

                if (m_bHasOCR && traceBookDoc.m_bPolylineBrush[0] == false)
                {
                    if (richTextBoxEx.Visible || traceBookDoc.m_eDocState[0] == TraceBookDoc.OperationState.STATE_TEXT)
                    {
                        if (!richTextBoxEx.Visible)
                        {
                            richTextBoxEx.Visible = true;
                        }
                        tracePanel.SetOCRState(true);

                        richTextBoxEx.Size = new System.Drawing.Size(460, 240);
                        if (richTextBoxEx.richTextBox1.SelectionFont != null)
                        {
                            richTextBoxEx.richTextBox1.SelectionFont = new Font(richTextBoxEx.richTextBox1.SelectionFont.FontFamily, traceBookDoc.m_nFontSize, richTextBoxEx.richTextBox1.SelectionFont.Style);
                        }
                        richTextBoxEx.richTextBox1.SelectionColor = traceBookDoc.m_colorStroke[0];
                    }
                }

                // SetDocState runs before each pen's brush flag is cleared, the reverse of the
                // order in ToolBarDownPolyline. The buttons are reset only after all four pens are
                // switched.
                for (indexPen = 0; indexPen < 4; indexPen += 1)
                {
                    SetDocState(eState, indexPen);
                    traceBookDoc.m_bPolylineBrush[indexPen] = false;
                }
                ResetTbDownState(false);
            }
            else
            {
                traceBookDoc.m_bPolylineBrush[indexPen] = false;
                eState = TraceBookDoc.OperationState.STATE_MODEPOLYLINE;
                if (m_bHasOCR && traceBookDoc.m_bPolylineBrush[indexPen] == false)
                {
                    if (richTextBoxEx.Visible || traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_TEXT)
                    {
                        if (!richTextBoxEx.Visible)
                        {
                            richTextBoxEx.Visible = true;
                        }
                        tracePanel.SetOCRState(true);

                        richTextBoxEx.Size = new System.Drawing.Size(460, 240);
                        if (richTextBoxEx.richTextBox1.SelectionFont != null)
                        {
                            richTextBoxEx.richTextBox1.SelectionFont = new Font(richTextBoxEx.richTextBox1.SelectionFont.FontFamily, traceBookDoc.m_nFontSize, richTextBoxEx.richTextBox1.SelectionFont.Style);
                        }
                        richTextBoxEx.richTextBox1.SelectionColor = traceBookDoc.m_colorStroke[indexPen];
                    }
                }
                SetDocState(eState, indexPen);
            }
		}

		/// <summary>
		/// Brush (freehand polyline) tool. For all pens, every pen that is mid-polyline has its
		/// stroke committed first, and one thumbnail is made afterwards. The brush button's current
		/// check state then decides whether the brush is being turned on or off.
		/// </summary>
		public void ToolBarDownPolylineBrush(int indexPen)
		{
            TraceBookDoc.OperationState eState;
            bool    bValue;
            if (indexPen < 0)
            {
                if (traceBookDoc != null)
                {
                    indexPen = 0;
                    for (; indexPen < 4; indexPen++)
                    {
                        if (traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_POLYLINE ||
                            traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                        {
                            timerPolyline[indexPen].Stop();
                            while (bMakePolylineTimerRunning[indexPen])
                            {
                                System.Threading.Thread.Sleep(10);
                            }
                            traceBookDoc.CreatePolylineElement(indexPen);
                        }
                    }
                    MakeThumbnailImage();
                }
                eState = TraceBookDoc.OperationState.STATE_IDLE;
                // If the button is unchecked, every pen goes to STATE_POLYLINE with the brush flag
                // true. If it is checked, every pen goes to STATE_IDLE with the flag false. The
                // button's Checked value itself is not changed here.
                bValue = (tbDownBrush_new.Checked == false);
                if (bValue == true)
                {
                    eState = TraceBookDoc.OperationState.STATE_POLYLINE;
                }
                indexPen = 0;
                for (; indexPen < 4; indexPen++)
                {
                    // The flag is written after SetDocState, so SetDocState still sees each pen's
                    // previous brush flag when deciding on OCR.
                    SetDocState(eState, indexPen);
                    traceBookDoc.m_bPolylineBrush[indexPen] = bValue;
                }
            }
            else
            {
                if (traceBookDoc != null)
                {
                    if (traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_POLYLINE ||
                        traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                    {
                        timerPolyline[indexPen].Stop();
                        while (bMakePolylineTimerRunning[indexPen])
                        {
                            System.Threading.Thread.Sleep(10);
                        }
                        traceBookDoc.CreatePolylineElement(indexPen);
                    }
                    MakeThumbnailImage();
                }
                eState = TraceBookDoc.OperationState.STATE_POLYLINE;

                // The single-pen path always turns the brush on. There is no toggle here.
                traceBookDoc.m_bPolylineBrush[indexPen] = true;
                SetDocState(eState, indexPen);
            }
		}

        /// <summary>
        /// Eraser. Any pen that is mid-polyline has its stroke committed, and when
        /// CreatePolylineElement returns true, that pen's polygon point lists are emptied so they
        /// do not carry over into the rubber state. Toolbar buttons are not touched.
        /// </summary>
        public void ToolBarDownRubber(int indexPen)
		{
            TraceBookDoc.OperationState eState;
            if (indexPen < 0)
            {
                indexPen = 0;
                for (; indexPen < 4; indexPen++)
                {
                    if (traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_POLYLINE ||
                        traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                    {
                        timerPolyline[indexPen].Stop();
                        while (bMakePolylineTimerRunning[indexPen])
                        {
                            System.Threading.Thread.Sleep(10);
                        }
                        if (traceBookDoc.CreatePolylineElement(indexPen) == true)
                        {
                            traceBookDoc.m_polygonAnyList[indexPen].Clear();
                            traceBookDoc.m_polygonPointList[indexPen].Clear();
                        }
                    }
                }

                eState = TraceBookDoc.OperationState.STATE_RUBBER;
                indexPen = 0;
                for (; indexPen < 4; indexPen++)
                {
                    SetDocState(eState, indexPen);
                }
            }
            else
            {
                if (traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_POLYLINE ||
                    traceBookDoc.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                {
                    timerPolyline[indexPen].Stop();
                    while (bMakePolylineTimerRunning[indexPen])
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                    if (traceBookDoc.CreatePolylineElement(indexPen) == true)
                    {
                        traceBookDoc.m_polygonAnyList[indexPen].Clear();
                        traceBookDoc.m_polygonPointList[indexPen].Clear();
                    }
                }

                eState = TraceBookDoc.OperationState.STATE_RUBBER;
                SetDocState(eState, indexPen);
            }
		}
        
        /// <summary>
        /// Applies the caller's state to all four pens after unchecking the tool buttons.
        /// ToolBarDownLine does the same.
        /// </summary>
        public void ToolBarDownRect(TraceBookDoc.OperationState state)
		{
			TraceBookDoc.OperationState eState = state;
			ResetTbDownState (false);
						
			for ( int i = 0; i < 4; i += 1 )
			{
				SetDocState ( eState, i );
			}
		}

		public void ToolBarDownEllipse()
		{
			TraceBookDoc.OperationState eState = TraceBookDoc.OperationState.STATE_IDLE;
			// Toggle driven by the button's state before the click. Unchecked selects the ellipse
			// tool. Checked returns every pen to select and checks the select button. The ellipse
			// button is updated only after all pens are switched.
			bool bSel = (tbDownEllipse_new.Checked == false);
			if ( bSel == true )
			{
				ResetTbDownState (false);
				eState = TraceBookDoc.OperationState.STATE_ELLIPSE;
			}
			else
			{
				tbDownSelect_new.Checked = true;
				eState = TraceBookDoc.OperationState.STATE_TRANSSHAPE;
			}
						
			for ( int i = 0; i < 4; i += 1 )
			{
				SetDocState ( eState, i );
			}
			tbDownEllipse_new.Checked = bSel;
		}

		public void ToolBarDownLine(TraceBookDoc.OperationState state)
		{
			TraceBookDoc.OperationState eState = state;
			ResetTbDownState (false);

			for ( int i = 0; i < 4; i += 1 )
			{
				SetDocState ( eState, i );
			}
		}

		/// <summary>
		/// Always selects the dotted-line tool for all four pens, with no toggle.
		/// </summary>
		public void ToolBarDownDotLine()
		{
			TraceBookDoc.OperationState eState = TraceBookDoc.OperationState.STATE_IDLE;
			ResetTbDownState (false);

			eState = TraceBookDoc.OperationState.STATE_DOT_LINE;

			for ( int i = 0; i < 4; i += 1 )
			{
				SetDocState ( eState, i );
			}
		}
		/// <summary>
		/// Ruler toggle. If no element exists for the stored ID, a ruler is added at (10,10) and
		/// its new ID is kept. Otherwise the ID is purged from every pen's selection list, the
		/// element is deleted and the ID is set to -1.
		/// </summary>
		public void ToolBarDownRuler ()
		{
			SvgElement svgEle = traceBookDoc.m_svg.GetSvgElement ( m_nSvgRulerID );
			if ( svgEle == null )
			{
				m_nSvgRulerID = traceBookDoc.DocAddSvgEle ( new Point ( 10, 10), TraceBookDoc.OperationState.STATE_RULER, 0 );
				tracePanel.Refresh();
			}
			else
			{
				for ( int j = 0; j < 4; j += 1 )
				{
					if ( tracePanel.m_lstSelSvgID [ j ].Count > 0 )
					{
						for ( int i = 0; i < tracePanel.m_lstSelSvgID [ j ].Count; i += 1 )
						{
							// Selection lists hold boxed IDs, so each entry is cast to int before
							// it is compared.
							if ( ( int )tracePanel.m_lstSelSvgID [ j ] [ i ] == m_nSvgRulerID )
							{
								tracePanel.m_lstSelSvgID [ j ].RemoveAt(i);
							}
						}
					}
				}

				traceBookDoc.m_svg.DeleteElement ( m_nSvgRulerID );
				tracePanel.Refresh();
				m_nSvgRulerID = -1;
			}
		}
		/// <summary>
		/// Triangle toggle. It follows the same pattern as the ruler, but a newly added triangle is
		/// also rotated by 0.1 through ProcessSvgAngleRotate before the repaint.
		/// </summary>
		public void ToolBarDownTriangle ()
		{
			SvgElement svgEle = traceBookDoc.m_svg.GetSvgElement ( m_nSvgTriangleID );
			if ( svgEle == null )
			{
				m_nSvgTriangleID = traceBookDoc.DocAddSvgEle ( new Point ( 10, 10), TraceBookDoc.OperationState.STATE_TRIANGLE, 0 );
				
				tracePanel.m_docTraceBook.ProcessSvgAngleRotate ( m_nSvgTriangleID, 0.1f );

				tracePanel.Refresh ();
			}
			else
			{
				for ( int j = 0; j < 4; j += 1 )
				{
					if ( tracePanel.m_lstSelSvgID [ j ].Count > 0 )
					{
						for ( int i = 0; i < tracePanel.m_lstSelSvgID [ j ].Count; i += 1 )
						{
							if ( ( int )tracePanel.m_lstSelSvgID [ j ] [ i ] == m_nSvgTriangleID )
							{
								tracePanel.m_lstSelSvgID [ j ].RemoveAt(i);
							}
						}
					}
				}
				traceBookDoc.m_svg.DeleteElement ( m_nSvgTriangleID );
				tracePanel.Refresh ();
				m_nSvgTriangleID = -1;
			}
		}
        public void ToolBarDownProtractor()
        {
            // On an empty current page, toolbox button 1 and the Next Page menu item are enabled
            // before the tool is added.
            if (traceBookDoc.IsCurEmptySvgDocument())
            {
                toolBox.EnableButton(1, true);
                menuItem_View_NextPage.Enabled = true;
            }


            // The protractor is loaded as an image element from compasses.wmf in the program
            // folder and flagged as a tool. Its attributes are strings and are applied by
            // FinishEleAttr. The rotation centre (350,400) is the bottom middle of the box: x = 50
            // + 600/2, y = 100 + 300.
            SvgElement svgEle = traceBookDoc.m_svg.GetSvgElement(m_nSvgProtractorId);
            if (svgEle == null)
            {
                m_nSvgProtractorId = traceBookDoc.DocAddSvgImageEle(Application.StartupPath + "\\compasses.wmf");
                svgEle = traceBookDoc.m_svg.GetSvgElement(m_nSvgProtractorId);
                if (svgEle != null)
                {
                    svgEle.IsTool = true;
                    svgEle.m_bIsTool2 = true;
                    svgEle.m_bSvgProtractor = true;
                    ((SvgImage)svgEle).X = "50";
                    ((SvgImage)svgEle).Y = "100";
                    ((SvgImage)svgEle).Width = "600";
                    ((SvgImage)svgEle).Height = "300";
                    ((SvgElement)(SvgImage)svgEle).FinishEleAttr();
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        svgEle.SetRotateCenter(g, new PointF(350, 400));
                    }
                    tracePanel.Refresh();
                }
            }
            else
            {
                for (int j = 0; j < 4; j += 1)
                {
                    if (tracePanel.m_lstSelSvgID[j].Count > 0)
                    {
                        for (int i = 0; i < tracePanel.m_lstSelSvgID[j].Count; i += 1)
                        {
                            if ((int)tracePanel.m_lstSelSvgID[j][i] == m_nSvgProtractorId)
                            {
                                tracePanel.m_lstSelSvgID[j].RemoveAt(i);
                            }
                        }
                    }
                }

                traceBookDoc.m_svg.DeleteElement(m_nSvgProtractorId);
                tracePanel.Refresh();
                m_nSvgProtractorId = -1;
            }
        }

        /// <summary>
        /// Protractor drawn as a built-in math-tool element rather than an image. It follows the
        /// same empty-page handling and toggle-off path as ToolBarDownProtractor.
        /// </summary>
        public void ToolBarDownNewProtractor()
        {
            if (traceBookDoc.IsCurEmptySvgDocument())
            {
                toolBox.EnableButton(1, true);
                menuItem_View_NextPage.Enabled = true;
            }


            SvgElement svgEle = traceBookDoc.m_svg.GetSvgElement(m_nSvgNewProtractorId);
            if (svgEle == null)
            {
                m_nSvgNewProtractorId = traceBookDoc.DocAddSvgEle(new Point(10, 10), TraceBookDoc.OperationState.STATA_MATHTOOLS_PROTRACTOR, 0);
                svgEle = traceBookDoc.m_svg.GetSvgElement(m_nSvgNewProtractorId);
                if (svgEle != null)
                {
                    svgEle.IsTool = true;
                    svgEle.m_bIsTool2 = true;
                }
                tracePanel.Refresh();
            }
            else
            {
                for (int j = 0; j < 4; j += 1)
                {
                    if (tracePanel.m_lstSelSvgID[j].Count > 0)
                    {
                        for (int i = 0; i < tracePanel.m_lstSelSvgID[j].Count; i += 1)
                        {
                            if ((int)tracePanel.m_lstSelSvgID[j][i] == m_nSvgNewProtractorId)
                            {
                                tracePanel.m_lstSelSvgID[j].RemoveAt(i);
                            }
                        }
                    }
                }

                traceBookDoc.m_svg.DeleteElement(m_nSvgNewProtractorId);
                tracePanel.Refresh();
                m_nSvgNewProtractorId = -1;
            }
        }
        // 添加圆规单击响应
        public void ToolBarDownCompasses()
        {
            // Compasses are loaded from compass.wmf and given the element name "compasses" and the
            // bCompasses flag. The rotation centre (250,300) is the bottom-left corner of the
            // 100x200 box at (250,100): x = 250, y = 100 + 200. SvgEnd is called after set-up,
            // unlike the protractor.
            SvgElement svgEle = traceBookDoc.m_svg.GetSvgElement(m_nSvgCompassesId);
            if (svgEle == null)
            {
                m_nSvgCompassesId = traceBookDoc.DocAddSvgImageEle(Application.StartupPath + "\\compass.wmf");
                svgEle = traceBookDoc.m_svg.GetSvgElement(m_nSvgCompassesId);
                if (svgEle != null)
                {
                    svgEle.IsTool = true;
                    svgEle.m_bIsTool2 = true;
                    ((SvgElement)(SvgImage)svgEle).m_strElementName = "compasses";
                    //设置圆规初始的尺寸大小
                    ((SvgImage)svgEle).X = "250";
                    ((SvgImage)svgEle).Y = "100";
                    ((SvgImage)svgEle).Width = "100";
                    ((SvgImage)svgEle).Height = "200";
                    ((SvgImage)svgEle).bCompasses = true;
                    ((SvgElement)(SvgImage)svgEle).FinishEleAttr();
                    using (Graphics g = Graphics.FromHwnd(this.Handle))
                    {
                        svgEle.SetRotateCenter(g, new PointF(250, 300));
                    }
                    svgEle.SvgEnd();
                    tracePanel.Refresh();
                }
            }
            else
            {
                for (int j = 0; j < 4; j += 1)
                {
                    if (tracePanel.m_lstSelSvgID[j].Count > 0)
                    {
                        for (int i = 0; i < tracePanel.m_lstSelSvgID[j].Count; i += 1)
                        {
                            if ((int)tracePanel.m_lstSelSvgID[j][i] == m_nSvgCompassesId)
                            {
                                tracePanel.m_lstSelSvgID[j].RemoveAt(i);
                            }
                        }
                    }
                }

                traceBookDoc.m_svg.DeleteElement(m_nSvgCompassesId);
                tracePanel.Refresh();
                m_nSvgCompassesId = -1;
            }
        }

        public void ToolBarDownCalc()
		{
			// With the text box visible, its text is evaluated in place. For example, "2+3"
			// becomes "2+3 = 5". Text already containing "=" is left alone. If Calculate throws,
			// the exception is swallowed and the calculator dialog opens instead.
			if ( richTextBoxEx.Visible )
			{
				try
				{
					if ( richTextBoxEx.richTextBox1.Text.Contains ( "=" ) == true )
					{
						return;
					}
					float	fValue = Calculator.Calculate ( richTextBoxEx.richTextBox1.Text);
					richTextBoxEx.richTextBox1.Text = richTextBoxEx.richTextBox1.Text+" = "+fValue.ToString ();
					return;
				}
				catch (Exception){}
			}

			// If the dialog is accepted, its equation is appended to the text box, which is shown
			// at 300x62 in size-22 type. The font family comes from the selection font, or from
			// the box's own font when there is no selection font. The dialog is disposed whether
			// or not it was accepted.
			Calculator calc = new Calculator();
			if ( calc.ShowDialog () == DialogResult.OK )
			{
				richTextBoxEx.Height						= 62;
				richTextBoxEx.Width							= 300;
				richTextBoxEx.Show();
				richTextBoxEx.richTextBox1.SelectionFont = new Font ((richTextBoxEx.richTextBox1.SelectionFont ?? richTextBoxEx.richTextBox1.Font).FontFamily , 22);
				richTextBoxEx.richTextBox1.AppendText (calc.m_strEquation);
				richTextBoxEx.Focus ();
			}
			calc.Dispose ();
		}
		/// <summary>
		/// Stores the polygon side count for one pen, and does nothing while no document exists.
		/// </summary>
		public void SetDocPolygonSides ( TraceBookDoc._eDocPolygonSides ePolygonSides, int indexPen )
		{
			if(traceBookDoc != null)
			{
				traceBookDoc.m_eDocPolygonSides[indexPen] = ePolygonSides;
			}
		}
		/// <summary>
		/// Polygon toggle based on the button's Pressed state. Selecting sets every pen's side
		/// count before switching to STATE_POLYGON. Deselecting checks the select button, resets
		/// every pen to POLYGON_SIZE_0 and returns them to STATE_TRANSSHAPE.
		/// </summary>
		public void ToolBarDownPolygon ( TraceBookDoc._eDocPolygonSides ePolygonSides )
		{
			TraceBookDoc.OperationState eState = TraceBookDoc.OperationState.STATE_IDLE;
			bool bSel = (tbDownPolygon_new.Pressed == false );
			if ( bSel == true )
			{
				ResetTbDownState ( false );
				for  ( int i= 0; i < 4; i += 1 )
				{
					SetDocPolygonSides ( ePolygonSides, i );
				}
				eState = TraceBookDoc.OperationState.STATE_POLYGON;
			}
			else
			{
				tbDownSelect_new.Checked = true;
				eState = TraceBookDoc.OperationState.STATE_TRANSSHAPE;
				for  ( int i = 0; i < 4; i += 1 )
				{
					SetDocPolygonSides ( TraceBookDoc._eDocPolygonSides.POLYGON_SIZE_0, i );
				}
			}
			for ( int i = 0; i < 4; i += 1 )
			{
				SetDocState ( eState, i );
			}
		}

		/// <summary>
		/// Text tool toggle, applied to pen 0 only. The document is marked dirty on every click. If
		/// the text button was unchecked, pen 0 enters STATE_TEXT. If it was checked, pen 0 goes to
		/// STATE_IDLE rather than select, and the button state is flipped afterwards.
		/// </summary>
		public void ToolBarDownText ()
		{
			traceBookDoc.m_bIsDirty = true;
			TraceBookDoc.OperationState eState = TraceBookDoc.OperationState.STATE_IDLE;
			bool bSel = (tbDownText_new.Checked == false );
			if ( bSel == true )
			{
				ResetTbDownState ( false );
				eState = TraceBookDoc.OperationState.STATE_TEXT;
			}
			
			SetDocState ( eState, 0 );
			tbDownText_new.Checked = bSel;
		}
	}
}
