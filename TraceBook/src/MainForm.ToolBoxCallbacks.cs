/*
 * Handles the main window's startup, resizing and the callbacks raised by the tool box, acting on
 * the page document (traceBookDoc), the template and picture store (traceBookTemple) and the tool
 * box's tabs. MainForm_Load sizes the canvas, then opens a book, page template or template library
 * by file extension, or starts a new book, and builds one thumbnail per page. Window layout is
 * shared state: m_nToolBarHeight, m_nStatusBarHeight, m_nTracePanelPosX and m_bDockLeft position
 * the tool box and containPanel, and the full-screen, frame and normal modes reset them. Page
 * switches, exit and drag-and-drop first finish any polyline still being drawn, then keep the tool
 * box image lists and item texts in step with the document's page order.
 */
namespace TraceBook
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Management;
    using System.Threading;
    using System.Windows.Forms;
    using System.Security.Principal;
    using System.Runtime.CompilerServices;
    using System.Text;
    using SVGLib;
    using ToolBoxLib;
    using FenmeNo.BBT.Client.Application;
    using FenmeNo.BBT.Client.Process;
    using FenmeNo.BBT.Client.TBTAgent;
    using FenmeNo.BBT.Client.UI;
    using ListView = System.Windows.Forms.ListView;

    public partial class MainForm : Form, IMainForm
    {

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The traffic variant starts hidden and takes the early return below, so it skips
            // multi-pen setup, file opening and the edit-button states.
            if (m_bTrafficVersion)
            {
                this.Visible = false;
            }

            // Import As is disabled whenever Distinguish64or32System returns true and enabled
            // otherwise.
            if (Distinguish64or32System())
            {
                menuItem_ImportAs.Enabled = false;
            }
            else
            {
                menuItem_ImportAs.Enabled = true;
            }

            this.Location = new Point(0, 0);
            // The SVG canvas spans every monitor at the primary monitor's size: two monitors with
            // a 1920x1080 primary give a 3840x1080 canvas.
            int m_nDesktopWidth = SystemInformation.MonitorCount * SystemInformation.PrimaryMonitorSize.Width;
            int m_nDesktopHeight = SystemInformation.PrimaryMonitorSize.Height;
            traceBookDoc.m_nSvgWidth = m_nDesktopWidth;
            traceBookDoc.m_nSvgHeight = m_nDesktopHeight;

            tracePanel.ContextMenu = contextMenu1;

            // The tool box fills the client height left between the tool bars and the status bar.
            toolBox.SetSize(new Size(toolBox.Width, this.ClientRectangle.Height - m_nToolBarHeight - m_nStatusBarHeight));
            toolBox.showToolBox(false);

            // Docked left, containPanel starts right of the tool box at m_nTracePanelPosX; docked
            // right, it starts at x = 0. Its width subtracts the same offset in both cases.
            if (m_bDockLeft)
            {
                containPanel.Location = new Point(m_nTracePanelPosX, m_nToolBarHeight);
                containPanel.Size = new Size(this.ClientRectangle.Width - m_nTracePanelPosX, this.ClientRectangle.Height - m_nToolBarHeight - m_nStatusBarHeight);
            }
            else
            {
                containPanel.Location = new Point(0, m_nToolBarHeight);
                containPanel.Size = new Size(this.ClientRectangle.Width - m_nTracePanelPosX, this.ClientRectangle.Height - m_nToolBarHeight - m_nStatusBarHeight);
            }

            tracePanel.Location = new Point(0, 0);
            // The trace panel is sized to the whole desktop canvas minus the tool box offset, not
            // to the window, so containPanel shows only part of it.
            tracePanel.Size = new Size(m_nDesktopWidth - m_nTracePanelPosX, m_nDesktopHeight);						//画布设置

            if (this.m_bTrafficVersion)
            {
                // Traffic mode begins with a fresh empty book, clears the page, selects the select
                // tool and goes straight to full screen.
                New();
                ClearSvg();
                ToolBarDownSelect(-1);
                this.SetFullScreenMode();
                return;
            }

            // Multi-pen mode is first set with a zero handle; it is set again with real window
            // handles further down only if the multi-pen button is checked.
            SetMultiPenMode(IntPtr.Zero);

            // A file name of five characters or fewer is treated like no file and leads to a new
            // book.
            if ((strFilename != null) && (strFilename.Length > 5))
            {
                if (strFilename.EndsWith(".tbk"))
                {
                    if ((traceBookDoc != null) && traceBookDoc.OpenDocument(strFilename))
                    {
                        int nSvgCount = traceBookDoc.m_SvgList.Count;

                        if (nSvgCount > 0)
                        {
                            // Each page is made current in turn, stopping the previous page's
                            // animation and starting this one's, because CreateThumbnailImage
                            // renders from traceBookDoc.m_svg and its top and bottom groups.
                            for (int k = 0; k < nSvgCount; k++)
                            {
                                if (traceBookDoc.m_svg != null)
                                {
                                    traceBookDoc.m_svg.StopAnimatorImage();
                                }

                                traceBookDoc.m_svg = (SvgDoc)traceBookDoc.m_SvgList[k];
                                if (traceBookDoc.m_svg != null)
                                {
                                    traceBookDoc.m_svg.StartAnimatorImage();
                                }


                                traceBookDoc.m_nSvgIndex = k;
                                traceBookDoc.m_parentSvgEle = traceBookDoc.m_svg.GetSvgTopGroup();
                                traceBookDoc.m_parentBackSvgEle = traceBookDoc.m_svg.GetSvgBottomGroup();

                                CreateThumbnailImage(k);
                            }
                            // After the loop the last page is still the active SVG, so page 0 is
                            // selected explicitly and the panel repainted.
                            m_nTotalSvg = nSvgCount;
                            int nIndex = 0;
                            if (traceBookDoc.SetCurSvg(nIndex))
                            {
                                m_nIndexSvg = nIndex;
                                tracePanel.Refresh();
                            }
                        }

                        this.Text = resource.GetString("book_name") + " -- " +
                                    strFilename;
                    }
                    // If the book opened no pages (or failed to open), the document is cleared and
                    // a new book created so there is always a page to draw on.
                    if (m_nTotalSvg == 0)
                    {
                        traceBookDoc.ClearSvg();
                        New();
                    }
                }
                else if (strFilename.EndsWith(".tmk"))
                {
                    // A page template adds pages to the current book; only indexes from the old
                    // count up to the new count get thumbnails, so existing thumbnails are kept.
                    int nSvgCountOld = traceBookDoc.m_SvgList.Count;
                    if ((traceBookDoc != null) && traceBookDoc.OpenPageTempleDocument(strFilename))
                    {
                        int nSvgCountNew = traceBookDoc.m_SvgList.Count;
                        for (int k = nSvgCountOld; k < nSvgCountNew; k++)
                        {
                            if (traceBookDoc.m_svg != null)
                            {
                                traceBookDoc.m_svg.StopAnimatorImage();
                            }

                            traceBookDoc.m_svg = (SvgDoc)traceBookDoc.m_SvgList[k];

                            traceBookDoc.m_svg.StartAnimatorImage();

                            traceBookDoc.m_nSvgIndex = k;
                            traceBookDoc.m_parentSvgEle = traceBookDoc.m_svg.GetSvgTopGroup();
                            traceBookDoc.m_parentBackSvgEle = traceBookDoc.m_svg.GetSvgBottomGroup();


                            CreateThumbnailImage(k);
                        }
                        m_nTotalSvg = nSvgCountNew;
                        // A negative current index (no page selected yet) falls back to page 0
                        // before SetCurSvg.
                        if (m_nIndexSvg < 0)
                        {
                            m_nIndexSvg = 0;
                        }
                        traceBookDoc.SetCurSvg(m_nIndexSvg);
                        tracePanel.Refresh();

                        string strTemp = resource.GetString("book_title_newfile");
                        this.Text = resource.GetString("book_name") + " -- " + strTemp;
                    }
                }
                else if (strFilename.EndsWith(".tgk"))
                {
                    // A template library starts a new book, then loads the library's pages into
                    // the template tab; the last template loaded becomes the template selection.
                    this.New();
                    if (traceBookTemple != null)
                    {
                        traceBookTemple.OpenDocument(strFilename);

                        int nTempleSvgCount = traceBookTemple.m_templeSvgList.Count;
                        if (nTempleSvgCount > 0)
                        {
                            for (int k = 0; k < nTempleSvgCount; k++)
                            {
                                traceBookTemple.m_templeSvg = (SvgDoc)traceBookTemple.m_templeSvgList[k];
                                traceBookTemple.m_templeParentSvgEle = traceBookTemple.m_templeSvg.GetSvgTopGroup();
                                traceBookTemple.m_templeBackParentSvgEle = traceBookTemple.m_templeSvg.GetSvgBottomGroup();
                                CreateTempleImage(k);
                            }

                            m_nTempleIndexSvg = nTempleSvgCount - 1;
                            m_nTempleTotalSvg = nTempleSvgCount;
                        }
                    }

                    string strTitle = resource.GetString("book_title_newfile");
                    this.Text = resource.GetString("book_name") + " -- " + strTitle;
                }
                else
                {
                    New();

                    string strTitle = resource.GetString("book_title_newfile");
                    this.Text = resource.GetString("book_name") + " -- " + strTitle;
                }
            }
            else
            {
                New();

                string strTitle = resource.GetString("book_title_newfile");
                this.Text = resource.GetString("book_name") + " -- " + strTitle;
            }

            this.Cursor = Cursors.Default;

            ToolBarDownSelect(-1);


            // When the multi-pen button is checked, multi-pen input is bound to this form and
            // targeted at the trace panel's window.
            if (tbUpMultiPen_new.Checked)
            {
                SetMultiPenMode(this.Handle);
                SetMultiPenTargetWnd(tracePanel.Handle);
            }


            BringWindowToTop(this.Handle);

            // Undo starts disabled; paste is offered only when the clipboard holds a data object.
            tbUpUndo_new.Enabled = false;

            if (Clipboard.GetDataObject() != null)
            {
                tbUpPast_new.Enabled = true;
                menuItem_Edit_Paste.Enabled = true;
            }
            else
            {
                tbUpPast_new.Enabled = false;
                menuItem_Edit_Paste.Enabled = false;
            }

            // Nothing is selected after loading, so cut, copy and delete start disabled in both
            // menu and tool bar.
            menuItem_Edit_Cut.Enabled = false;
            menuItem_Edit_Copy.Enabled = false;
            menuItem_Edit_Delete.Enabled = false;

            tbUpCut_new.Enabled = false;
            tbUpCopy_new.Enabled = false;
            tbUpDel_new.Enabled = false;

            IsMultiPen();

            // The multi-pen button stays enabled only if m_bIsMultiPen is true after the
            // IsMultiPen call.
            if (!m_bIsMultiPen)
            {
                tbUpMultiPen_new.Enabled = false;
            }
            
        }

        /// <summary>
        /// Re-lays out the tool box and containPanel from the current client size and the shared
        /// bar heights, then repaints the canvas.
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {

            if (m_bDockLeft)
            {
                toolBox.Location = new Point(0, m_nToolBarHeight);
                containPanel.Location = new Point(m_nTracePanelPosX, m_nToolBarHeight);
            }
            else
            {
                // Docked right, the tool box's x position depends on its State: with State 1 it
                // sits m_nTracePanelPosX from the right edge, otherwise its full width from the
                // right edge.
                if (toolBox.State == 1)
                {
                    toolBox.Location = new Point(this.ClientRectangle.Width - m_nTracePanelPosX, m_nToolBarHeight);
                }
                else
                {
                    toolBox.Location = new Point(this.ClientRectangle.Width - toolBox.Width, m_nToolBarHeight);
                }
                containPanel.Location = new Point(0, m_nToolBarHeight);
            }

            toolBox.SetSize(new Size(toolBox.Width, this.ClientRectangle.Height - m_nToolBarHeight - m_nStatusBarHeight));

            containPanel.Size = new Size(this.ClientRectangle.Width - m_nTracePanelPosX, this.ClientRectangle.Height - m_nToolBarHeight - m_nStatusBarHeight);

            tracePanel.Invalidate();
        }


        /// <summary>
        /// Reacts to a click on a tool box tab item. Template and picture clicks select that item
        /// if the index is in range; thumbnail clicks switch the edited page, after finishing
        /// media, pending polylines, text editing and selections on the page being left.
        /// </summary>
        public void OnTBClick(int TabIndex, int ItemIndex)
        {
            int i = 0;
            if (TabIndex == (int)PanelIndex.TAB_TEMPLE)
            {
                // An index at or beyond the item count is ignored, so clicks on empty list space
                // change nothing.
                if (ItemIndex >= m_nTempleTotalSvg)
                {
                    return;
                }


                int nIndex = ItemIndex;
                if (traceBookTemple.SetCurTempleSvg(nIndex))
                {
                    m_nTempleIndexSvg = nIndex;
                }
            }
            else if (TabIndex == (int)PanelIndex.TAB_PIC_INFO)
            {
               
                if (ItemIndex >= m_nPicTotalSvg)
                {
                    return;
                }


                int nIndex = ItemIndex;
                if (traceBookTemple.SetCurPicSvg(nIndex))
                {
                    m_nPicIndexSvg = nIndex;
                }
            }
            else if (TabIndex == (int)PanelIndex.TAB_THUMBNAIL)
            {
                if (ItemIndex >= m_nTotalSvg)
                {
                    return;
                }


                int nIndex = ItemIndex;

             
                // Cleanup runs only when a different page is chosen; re-clicking the current page
                // skips to making pending mouse polygon paths.
                if (traceBookDoc.m_nSvgIndex != nIndex) 
                {
                    tracePanel.m_MultiMediaPlayer.Cleanup();
                    tracePanel.m_MultiMediaPlayer.panelMediaController.Visible = false;

                    // Flash播放时的操作
                    if (tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie != null &&
                       tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie.Length > 4)
                    {
                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Stop();
                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Dispose();
                        tracePanel.m_FlashPlayer.Dispose();

                        m_FlashPlayer new_FlashPlayer = new m_FlashPlayer();
                        tracePanel.m_FlashPlayer = new_FlashPlayer;
                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Menu = false;
                        tracePanel.m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;

                    }

                    // 若有多边形未制作则进行制作
                    for (i = 0; i < 4; i++)
				    {
					    if( (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_POLYLINE) || (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE))
					    {
						    timerPolyline[i].Stop();
						    while(bMakePolylineTimerRunning[i]) 
						    {
							    Thread.Sleep(10);
						    }
						    MakePolylineElement(i);			// 制作多边形
						    MakeThumbnailImage(traceBookDoc.m_nSvgIndex);
					    }

					    // The rich text box is committed through OnRTLostFocus and hidden on the
					    // first pass, so the later passes skip this.
					    if (richTextBoxEx.Visible) 
					    {
						    fTBMouseDown = true;
						    OnRTLostFocus(richTextBoxEx);
						    richTextBoxEx.Visible = false;
					    }				
                        
                   
    
					    // Selections on the old page are dropped per pen slot, and its thumbnail
					    // is redrawn to match.
					    if (tracePanel.m_lstSelSvgID[i].Count > 0)
					    {
						    tracePanel.ResetSelectObjects(i);
						    MakeThumbnailImage(traceBookDoc.m_nSvgIndex);
					    }

                    }
                }
                else if ((traceBookDoc != null) && (traceBookDoc.m_svg != null))
                {
                    for (int z = 0; z < 4; z++)
                    {
                        if (traceBookDoc.m_polygonAnyList[z].Count > 0)	// 处理鼠标多边形路径
                        {
                            MakePolylineElement(z);
                        }
                    }                        
                }

                // The navigation state is updated only if SetCurSvg accepts the index.
                if (traceBookDoc.SetCurSvg(nIndex))
                {
                    if (m_nIndexSvg != nIndex)//点击到不同的图片
                    {
                        if (frmScreenShade != null)
                        {
                            ToolBarUpScreenShade();
                            ToolBarUpScreenShade();
                        }

                        m_nIndexSvg = nIndex;
                        tracePanel.Refresh();
                        // The FORWARD_BUTTON and the Previous Page menu are enabled only past page
                        // 0; the PPT import window is hidden past page 0 and shown again on page
                        // 0.
                        if (m_nIndexSvg > 0)
                        {
                            toolBox.EnableButton((int)BookToolBoxPanel.PanelType.FORWARD_BUTTON, true);

                            if (m_bHasPPTFile) { importppt.Hide(); }

                            menuItem_View_PrevPage.Enabled = true;
                            

                        }
                        else
                        {

                            toolBox.EnableButton((int)BookToolBoxPanel.PanelType.FORWARD_BUTTON, false);

                            if (m_bHasPPTFile) { importppt.Show(); }

                            menuItem_View_PrevPage.Enabled = false;
                        }


                    }

                    // The BACK_BUTTON and Next Page menu are disabled only when the last page is
                    // current and empty; for example, with 3 pages and page index 2 blank they are
                    // off, while a drawn-on last page keeps them on.
                    if ((m_nIndexSvg == m_nTotalSvg - 1) && traceBookDoc.IsCurEmptySvgDocument())
                    {
                        toolBox.EnableButton((int)BookToolBoxPanel.PanelType.BACK_BUTTON, false);

                        menuItem_View_NextPage.Enabled = false;
                    }
                    else
                    {
                        toolBox.EnableButton((int)BookToolBoxPanel.PanelType.BACK_BUTTON, true);

                        menuItem_View_NextPage.Enabled = true;

                    }
                }
            }
        }

        public void OnTBTrashBox()
        {

        }

        public void OnTBTabChanged(int TabIndex)
        {

        }

        /// <summary>
        /// A mouse press in the tool box list commits any text being edited in the rich text box.
        /// </summary>
        public void OnLvMouseDown()
        {
            if (richTextBoxEx.Visible)
            {
                OnRTLostFocus(richTextBoxEx);
            }
        }

        /// <summary>
        /// Moves the tool box to the left or right edge and containPanel to the other side, then
        /// tells the tool box its new side.
        /// </summary>
        public void OnDockingChange(bool flag)
        {
            m_bDockLeft = flag;

            if (m_bDockLeft)
            {
                toolBox.Left = 0;
                containPanel.Location = new Point(m_nTracePanelPosX, m_nToolBarHeight);
            }
            else
            {
                toolBox.Left = this.ClientRectangle.Width - toolBox.Width;
                containPanel.Location = new Point(0, m_nToolBarHeight);
            }

            toolBox.SetLeftOrRight(m_bDockLeft);
        }

        /// <summary>
        /// Renaming an item writes the label into the Id of the matching SVG and marks the owning
        /// store dirty. Tab 0 renames a template page's root, tab 1 a picture element looked up
        /// through m_picElementList, tab 2 a book page's root.
        /// </summary>
        public void OnTBItemLabelChanged(int tabindex, int index, String label)
        {			
			if(tabindex == 0)
			{
				((SvgDoc)traceBookTemple.m_templeSvgList[index]).GetSvgRoot().Id = label;
				traceBookTemple.m_bTempleIsDirty = true;
			}
			if(tabindex == 1)
			{
				traceBookTemple.m_svgPicDoc.GetSvgElement((int)traceBookTemple.m_picElementList[index]).Id = label;
				traceBookTemple.m_bTempleIsDirty = true;
			}
			if(tabindex == 2)
			{
				((SvgDoc)traceBookDoc.m_SvgList[index]).GetSvgRoot().Id = label;
				traceBookDoc.m_bIsDirty = true;
			}
        }

        public void OnPropertyValueC()
        {
            tracePanel.Invalidate();
        }

        /// <summary>
        /// Pinned, the canvas starts after the tool box's full width; unpinned, at TOOLBOX_WIDTH +
        /// 2. containPanel's width and x position are recomputed from that offset.
        /// </summary>
        public void OnTBPionezaClick(bool bPioneza)
        {
            if (bPioneza)
            {
                m_nTracePanelPosX = toolBox.Width;
            }
            else
            {
                m_nTracePanelPosX = TOOLBOX_WIDTH + 2;
            }

            m_bToolBoxPioneza = bPioneza;

            containPanel.Size = new Size(this.ClientRectangle.Width - m_nTracePanelPosX, containPanel.Height);
            if (m_bDockLeft)
            {
                containPanel.Location = new Point(m_nTracePanelPosX, containPanel.Top);
            }
            else
            {
                containPanel.Location = new Point(0, containPanel.Top);
            }

            containPanel.Refresh();
        }

        /// <summary>
        /// Handles the tool box exit button. The traffic variant finishes pending polylines, clears
        /// the book and templates and hides; otherwise the current page's animation is paused while
        /// the window switches between full-screen and normal layout.
        /// </summary>
        public void OnTBExitBtnClick()
        {
            int i = 0;

            if (m_bTrafficVersion)
            {
                // 若有多边形未制作则进行制作
                for (i = 0; i < 4; i++)
                {
                    if ((traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_POLYLINE) ||
                        (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE))
                    {
                        timerPolyline[i].Stop();
                        while (bMakePolylineTimerRunning[i])
                        {
                            Thread.Sleep(10);
                        }
                        traceBookDoc.CreatePolylineElement(i);			// 制作多边形 
                        MakeThumbnailImage();
                    }
                }

                ClearSvg();
                ClearTemplePicSvg();
                this.Hide();
                return;
            }

            traceBookDoc.m_svg.StopAnimatorImage();

            // When toolBox.mMode is true the window is restored to normal mode here; otherwise
            // SetFullScreenMode is called.
            mMode1 = toolBox.mMode;
            if (mMode1)
            {

                // Any floating tool bar panel is hidden, since the strips are re-added to the form
                // below.
                if (toolStripButton1.Visible)
                {
                    toolStripButton1.Visible = false;
                }

                if (m_panelToolBar != null)
                {
                    m_panelToolBar.Hide();
                }  

                int x1 = 0, y1 = 0;
                // The form is hidden while the border, menu and tool strips come back, then shown
                // again in the Normal state.
                this.Hide();

                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.MainMenuStrip.Show();
                toolStripUp.Show();
                toolStrip1.Show();
                comboBoxFont.Show();
                comboBoxFontSize.Show();
                toolStrip1.Dock = DockStyle.Top;
                toolStripUp.Dock = DockStyle.Top;
                // The strips may have been moved into the floating panel or docked right and
                // bottom by frame mode, so they are added back to the form and docked to the top.
                this.Controls.Add(this.toolStrip1);
                this.Controls.Add(this.toolStripUp);
                this.Controls.Add(this.MainMenuStrip);
                statusBar1.Show();
                this.WindowState = FormWindowState.Normal;
                base.Show();

                m_bFulLScreenMode = false;
                // The tool bar height is two strips plus the menu; for example, 25-pixel strips
                // and a 24-pixel menu give 74, which the tool box and containPanel are then laid
                // out below.
                m_nToolBarHeight = toolStrip1.Height * 2 + MainMenuStrip.Height;
                m_nStatusBarHeight = statusBar1.Height;

                toolBox.showToolBox(false);
                toolBox.Location = new Point(toolBox.Left, m_nToolBarHeight);
                toolBox.SetSize(new Size(toolBox.Width, this.ClientRectangle.Height - m_nToolBarHeight - m_nStatusBarHeight));
                containPanel.BorderStyle = BorderStyle.Fixed3D;
              

                x1 = 0; y1 = 0;
                containPanel.Location = new Point(containPanel.Left, m_nToolBarHeight);
                containPanel.Size = new Size(this.ClientRectangle.Width - toolBox.Width, this.ClientRectangle.Height - m_nToolBarHeight - m_nStatusBarHeight);


                // If a screen shade or spotlight form exists, its size is adjusted by x1 and y1,
                // which are both 0 here, and its ToolBarUp method is called.
                if (frmScreenShade != null)
                {
                    if (frmScreenShade.fDragRight) frmScreenShade.Width += x1;
                    if (frmScreenShade.fDragBottom) frmScreenShade.Height += y1;
                    this.ToolBarUpScreenShade();
                }

                if (frmSpotLight != null)
                {
                    if (frmSpotLight.fDragRight) frmSpotLight.Width += x1;
                    if (frmSpotLight.fDragBottom) frmSpotLight.Height += y1;
                    this.ToolBarUpSpotLight();
                }

                if (richTextBoxEx.richTextBox1.Visible)
                {
                    richTextBoxEx.richTextBox1.Focus();
                }
                toolBox.SetFullMode(false);
                // The tool box is told it is no longer in full mode and its menu item text is set
                // back to toolBox.sFullScreen.
                this.toolBox.toolStripMenuItem_FullScreen.Text = toolBox.sFullScreen;
            }
            else
            {
                SetFullScreenMode();
            }

            traceBookDoc.m_svg.StartAnimatorImage();

            // If the tool box reports desktop mode, the window is hidden after the mode change.
            if (ToolBoxLib.ToolBox.IsDeskTop)
            {
                this.Hide();
            }
        }

        public void OnTBFrameMode()
        {
            SetFrameScreenMode();
        }

        /// <summary>
        /// Enters borderless full screen only when toolBox.mMode is false; a true mode leaves the
        /// window unchanged.
        /// </summary>
        public void SetFullScreenMode()
        {
            if ( toolStripButton1.Visible)
            {
                toolStripButton1.Visible = false;
            }

            mMode1 = toolBox.mMode;
            if (!mMode1) //正常模式
            {
                if (this.WindowState != FormWindowState.Maximized)
                {
                    this.WindowState = FormWindowState.Maximized;
                }

                //切换到全屏

                toolBox.SetFullMode(true);
                // The form is hidden while the border, menu, tool strips, font boxes and status
                // bar are removed, then shown again.
                this.Hide();

                this.FormBorderStyle = FormBorderStyle.None;
                this.MainMenuStrip.Hide();
                toolStripUp.Hide();
                toolStrip1.Hide();
                comboBoxFont.Hide();
                comboBoxFontSize.Hide();
                statusBar1.Hide();

                m_bFulLScreenMode = true;
                // Zero bar heights make every later layout, including MainForm_SizeChanged, use
                // the whole client height.
                m_nToolBarHeight = 0;
                m_nStatusBarHeight = 0;
                // The form is sized to the tool box offset plus the trace panel, which covers the
                // desktop canvas set up in MainForm_Load.
                this.Size = new Size(m_nTracePanelPosX + this.tracePanel.Width, this.tracePanel.Height);

                base.Show();

                containPanel.BorderStyle = BorderStyle.None;
                toolBox.Location = new Point(toolBox.Left, 0);
                toolBox.SetSize(new Size(toolBox.Size.Width, this.ClientSize.Height));

                if (m_bDockLeft)
                {
                    containPanel.Location = new Point(m_nTracePanelPosX, 0);
                }
                else
                {
                    containPanel.Location = new Point(0, 0);
                }
                
                containPanel.Size = new Size(ClientSize.Width - m_nTracePanelPosX, ClientSize.Height);

                
                // A page root asking for a screen shade gets it; only when it does not is a
                // spotlight checked for, so the two are never both opened here.
                if (traceBookDoc.m_svg.GetSvgRoot().ShowScreenShade > 0)
                {
                    this.ToolBarUpScreenShade();
                }
                else if (traceBookDoc.m_svg.GetSvgRoot().ShowSpotLight > 0)
                {
                    this.ToolBarUpSpotLight();
                }

                if (richTextBoxEx.richTextBox1.Visible)
                {
                    richTextBoxEx.richTextBox1.Focus();
                }

                // Reveal order starts again from 0 in full screen, up to the current page's
                // highest show level.
                tracePanel.m_nCurrentOrderOfShow = 0;
                if (traceBookDoc.m_svg != null)
                {
                    tracePanel.m_nMaxOrderOfShow = traceBookDoc.m_svg.GetMaxLevelOfShow();
                }
            }
        }

        /// <summary>
        /// Like full screen, but the tool strips stay visible, docked to the right and bottom edges
        /// of the borderless window, and the tool box is left in its non-full mode.
        /// </summary>
        public void SetFrameScreenMode()
        {
            if ( toolStripButton1.Visible)
            {
                toolStripButton1.Visible = false;
            }

            if (this.WindowState != FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
            }

            toolBox.SetFullMode(false);
            this.Hide();
            this.FormBorderStyle = FormBorderStyle.None;
            this.MainMenuStrip.Hide();
            toolStripUp.Hide();
            toolStrip1.Hide();
            comboBoxFont.Hide();
            comboBoxFontSize.Hide();
            statusBar1.Hide();

            m_nToolBarHeight = 0;
            m_nStatusBarHeight = 0;
            this.Size = new Size(m_nTracePanelPosX + this.tracePanel.Width, this.tracePanel.Height);
            // Setting the border makes the panel's window anew, above the tool bars unless it comes before them.
            containPanel.BorderStyle = BorderStyle.None;

            // The strips are kept in t1 and t2, put back on the form if the floating panel held
            // them, and brought to the front so the docked canvas does not cover them.
            t1 = toolStrip1;
            t1.BackgroundImage = null;
            this.Controls.Add(t1);
            t1.Dock = DockStyle.Right;
            t1.Parent = this;
            t1.BringToFront();
            t1.Show();

            t2 = toolStripUp;
            t2.BackgroundImage = null;
            this.Controls.Add(t2);
            t2.Dock = DockStyle.Bottom;
            t2.Parent = this;
            t2.BringToFront();
            t2.Show();
           

            toolBox.Location = new Point(toolBox.Left, 0);
            // The tool box height leaves room for statusBar1's height.
            toolBox.SetSize(new Size(toolBox.Size.Width, this.ClientSize.Height - statusBar1.Height));
            
            m_bFulLScreenMode = true;

            base.Show();

            if (m_bDockLeft)
            {
                containPanel.Location = new Point(m_nTracePanelPosX, 0);
            }
            else
            {
                containPanel.Location = new Point(0, 0);
            }
            containPanel.Size = new Size(ClientSize.Width - m_nTracePanelPosX, ClientSize.Height);

            if (richTextBoxEx.richTextBox1.Visible)
            {
                richTextBoxEx.richTextBox1.Focus();
            }

            tracePanel.m_nCurrentOrderOfShow = 0;
            if (traceBookDoc.m_svg != null)
            {
                tracePanel.m_nMaxOrderOfShow = traceBookDoc.m_svg.GetMaxLevelOfShow();
            }
        }

        /// <summary>
        /// Only while the tool box is pinned does a splitter move change the canvas offset, to the
        /// new width minus TOOLBOX_WIDTH; no layout is redone here.
        /// </summary>
        public void OnTBSplitterMove(int nWidth)
        {
            if (m_bToolBoxPioneza)
            {
                m_nTracePanelPosX = nWidth - TOOLBOX_WIDTH;
            }
        } 

        public void OnTBPrevBtnClick()
        {
			ToolBarUpPrevPage();
		}

		public void OnTBNextBtnClick()
		{
			ToolBarUpNextPage();	
		}

        /// <summary>
        /// Opens the OCR settings dialog when OCR is available; current recognition is ended first
        /// so the new settings apply from a clean state.
        /// </summary>
        public void OnTBOcrSettingClick()
        {
            if (!m_bHasOCR)
            {
                return;
            }

            tracePanel.ocrEnd();

            OcrSetting testForm = new OcrSetting(m_ocrLangIdx, m_ocrInputScope);
            testForm.ShowDialog();
            if (testForm.DialogResult == DialogResult.OK)
            {
                // The recognizer is reconfigured only when the language or input scope actually
                // changed.
                if ((m_ocrLangIdx != testForm.getLangIdx()) || (m_ocrInputScope != testForm.getInputScope()))
                {
                    m_ocrLangIdx = testForm.getLangIdx();
                    m_ocrInputScope = testForm.getInputScope();
                    tracePanel.ocrSetting(m_ocrLangIdx, m_ocrInputScope);
                }

                // Choosing the gesture language turns off m_bCleverPen and sets up gesture
                // recognition, even if the language was already the gesture one.
                if (m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE)
                {
                    m_bCleverPen = false;
                    tracePanel.ocrInitGesture();
                }
            }
            testForm.Dispose();
        }

        public void OnTBBrushPenClick()
        {
            ToolBarDownPolylineBrush(-1);
        }

        /// <summary>
        /// Shows both tool strips in a floating bordered panel next to the tool box, level with the
        /// clicked item; the panel is created on first use and reused later, with the strips moved
        /// back into it each time.
        /// </summary>
        public void OnTBToolBarClick(int xPos, int yPos)
        {
            if (m_panelToolBar == null)
            {
                m_panelToolBar = new Panel(); //容器
                m_panelToolBar.Controls.Add(this.toolStrip1);
                m_panelToolBar.Controls.Add(this.toolStripUp);
                toolStripUp.Show();
                toolStrip1.Show();

                // For example, 24-pixel buttons and 100-pixel font boxes give a width of 24 × 23 +
                // 200 = 752; the height fits two font-box rows plus 4 pixels.
                int width = tbDownSelect_new.Width * 23 + comboBoxFont.Width*2;// 工具栏按钮总个数：按钮的宽度*23
                int height = comboBoxFont.Height * 2 + 4;
                m_panelToolBar.Size = new Size(width, height);
                // Docked left, the panel starts right after the tool box; docked right, it ends 25
                // pixels inside the client's right edge, so for a 1280-wide client and a 752-wide
                // panel x = 1280 − 25 − 752 = 503.
                if (m_bDockLeft)
                {
                    m_panelToolBar.Location = new Point(TOOLBOX_WIDTH, yPos + toolBox.Top);
                }
                else
                {
                    m_panelToolBar.Location = new Point(ClientSize.Width - 25 - m_panelToolBar.Width, yPos + toolBox.Top);
                }

                m_panelToolBar.BorderStyle = BorderStyle.FixedSingle;
                m_panelToolBar.Parent = this;
                m_panelToolBar.BringToFront();
            }
            else
            {
                toolStripUp.Show();
                toolStrip1.Show();
                m_panelToolBar.Controls.Add(this.toolStrip1);
                m_panelToolBar.Controls.Add(this.toolStripUp);

                int width = tbDownSelect_new.Width * 23 + comboBoxFont.Width*2;

                int height = comboBoxFont.Height * 2 + 4;
                m_panelToolBar.Size = new Size(width, height);
                if (m_bDockLeft)
                {
                    m_panelToolBar.Location = new Point(TOOLBOX_WIDTH, yPos + toolBox.Top);
                }
                else
                {
                    m_panelToolBar.Location = new Point(ClientSize.Width - 25 - m_panelToolBar.Width, yPos + toolBox.Top);
                }

                m_panelToolBar.BorderStyle = BorderStyle.FixedSingle;
                m_panelToolBar.Parent = this;
                m_panelToolBar.BringToFront();
            }

            m_panelToolBar.Show();
        }

        public void OnTBCloseButtonClick()
        {
            // WM_CLOSE is posted, not sent, so the form closes from the message loop after this
            // callback has returned.
            PostMessage(this.Handle, WM_CLOSE, 0, 0);
        }

        /// <summary>
        /// Routes a drag-and-drop reorder to the handler for the tab it happened on; other panel
        /// types are ignored.
        /// </summary>
        public void OnTBItemDragDrop(int nPanelType, int nDrag, int nDrop)
        {
			if(nPanelType == (int)PanelIndex.TAB_TEMPLE)
			{
				OnTempleTabDragDrop(nDrag, nDrop);
			}
			else if(nPanelType == (int)PanelIndex.TAB_PIC_INFO)
			{
				OnPicTabDragDrop(nDrag, nDrop);
			}
			else if(nPanelType == (int)PanelIndex.TAB_THUMBNAIL)
			{
				OnThumbnaiTabDragDrop(nDrag, nDrop);
			}
        }

		/// <summary>
		/// Swaps two templates: the store reorders first, and only if that succeeds are the two
		/// list images and texts exchanged through temporaries, so the list matches the store.
		/// </summary>
		public void OnTempleTabDragDrop(int nDrag, int nDrop)
		{
			if((traceBookTemple == null) || (nDrag == nDrop))
			{
				return;
			}

			if(traceBookTemple.DragDropSvgDoc(nDrag, nDrop) == false)
			{
				return;
			}

			traceBookTemple.m_bTempleIsDirty = true;

			Image imageDrag = imageListToolBoxTemple.Images[nDrag];
			String textDrag = toolBox.GetTabItemText((int)PanelIndex.TAB_TEMPLE, nDrag);
			imageListToolBoxTemple.Images[nDrag] = imageListToolBoxTemple.Images[nDrop];
			toolBox.SetTabItemText((int)PanelIndex.TAB_TEMPLE, nDrag, 
				toolBox.GetTabItemText((int)PanelIndex.TAB_TEMPLE, nDrop));

			imageListToolBoxTemple.Images[nDrop] = imageDrag;
			toolBox.SetTabItemText((int)PanelIndex.TAB_TEMPLE, nDrop, textDrag);
			ToolBoxTab templeTab = toolBox.GetTab((int)PanelIndex.TAB_TEMPLE);
			templeTab.ListV.Invalidate();

			// The dropped position becomes the selected template.
			m_nTempleIndexSvg = nDrop;

			toolBox.SelectTabItem((int)PanelIndex.TAB_TEMPLE, nDrop);
		}

		/// <summary>
		/// Same swap as the template tab but for picture elements; the selected picture index is
		/// not changed here.
		/// </summary>
		public void OnPicTabDragDrop(int nDrag, int nDrop)
		{
			if(traceBookTemple == null)
			{
				return;
			}

			if(traceBookTemple.DragDropSvgPicElement(nDrag, nDrop) == false)
			{
				return;
			}

			traceBookTemple.m_bTempleIsDirty = true;

			Image imageDrag = imageListToolBoxPic.Images[nDrag];
			String textDrag = toolBox.GetTabItemText((int)PanelIndex.TAB_PIC_INFO, nDrag);
			imageListToolBoxPic.Images[nDrag] = imageListToolBoxPic.Images[nDrop];
			toolBox.SetTabItemText((int)PanelIndex.TAB_PIC_INFO, nDrag, 
				toolBox.GetTabItemText((int)PanelIndex.TAB_PIC_INFO, nDrop));

			imageListToolBoxPic.Images[nDrop] = imageDrag;
			toolBox.SetTabItemText((int)PanelIndex.TAB_PIC_INFO, nDrop, textDrag);
			ToolBoxTab picTab = toolBox.GetTab((int)PanelIndex.TAB_PIC_INFO);
			picTab.ListV.Invalidate();

			toolBox.SelectTabItem((int)PanelIndex.TAB_PIC_INFO, nDrop);
		}

		/// <summary>
		/// Moves a page rather than swapping: if the document accepts the move, adjacent swaps
		/// carry the dragged thumbnail to its target and shift the others by one.
		/// </summary>
		public void OnThumbnaiTabDragDrop(int nDrag, int nDrop)
		{
			if(traceBookDoc == null)
			{
				return;
			}
			
			if(traceBookDoc.DragDropSvgDoc(nDrag, nDrop) == false)
			{
				return;
			}

			// Dragging forward swaps neighbours upward: with nDrag 1 and nDrop 3, items at 1 and 2
			// swap, then 2 and 3, so item 1 ends at 3 and items 2 and 3 move to 1 and 2.
			if(nDrag < nDrop)
			{
				for(int i = nDrag + 1; i <= nDrop; i++)
				{
					Image imageTemp = imageListToolBoxThumbnail.Images[i - 1];
					String textTemp = toolBox.GetTabItemText(2, i - 1);
					imageListToolBoxThumbnail.Images[i - 1] = imageListToolBoxThumbnail.Images[i];
					toolBox.SetTabItemText(2, i - 1, toolBox.GetTabItemText(2, i));

					imageListToolBoxThumbnail.Images[i] = imageTemp;
					toolBox.SetTabItemText(2, i, textTemp);
				}
			}
			else
			{
				// Dragging backward walks down from nDrag − 1 to nDrop; if nDrag equals nDrop this
				// loop does not run.
				for(int i = nDrag - 1; i >= nDrop; i--)
				{
					Image imageTemp = imageListToolBoxThumbnail.Images[i + 1];
					String textTemp = toolBox.GetTabItemText(2, i + 1);
					imageListToolBoxThumbnail.Images[i + 1] = imageListToolBoxThumbnail.Images[i];
					toolBox.SetTabItemText(2, i + 1, toolBox.GetTabItemText(2, i));

					imageListToolBoxThumbnail.Images[i] = imageTemp;
					toolBox.SetTabItemText(2, i, textTemp);
				}
			}

			ToolBoxTab thumbnailTab = toolBox.GetTab(2);
			thumbnailTab.ListV.Invalidate();
			// The moved page's new position becomes the current page index and its thumbnail is
			// selected.
			m_nIndexSvg = nDrop;

			toolBox.SelectTabItem(2, nDrop);
		}
    }
}		// namespace TraceBook
