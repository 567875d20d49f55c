/*
 * Handles page-level work for the main form. It routes drops from the toolbox panel onto the
 * template, picture and page-thumbnail tabs, and moves selected SVG elements onto another page. It
 * keeps the edit menu and toolbar in step with the rich-text editor overlay, and it moves to the
 * previous, next, inserted or deleted page. Before traceBookDoc switches its current SVG, the page
 * handlers run a shared sequence: pause gesture recognition, commit the open polyline of each of
 * the four pens, close the text editor, tear down media and Flash playback, and delete ruler,
 * protractor and compasses elements. Afterwards they bring m_nIndexSvg and m_nTotalSvg back in
 * line with the document's page list, and re-derive the enabled state of toolbox buttons 0 and 1,
 * which switch together with the previous-page and next-page menu items, on tab 2, which holds the
 * page thumbnails.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using Microsoft.Ink;
using System.Text;

using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT.Client.Process;
using ToolBoxLib;

namespace TraceBook
{
    public partial class MainForm : Form, IMainForm
    {
        /// <summary>
        /// Routes a drop from the toolbox panel by target tab: tab 0 adds a template SVG, tab 1
        /// adds a picture element, and tab 2 moves the pen's selection onto a page thumbnail. The
        /// pen's drag flag is cleared and the document is marked dirty before the tab is examined,
        /// so even a drop that changes nothing leaves the document dirty.
        /// </summary>
        public void OnTBPanelToTabDrop(int nPanelType, int nTab, int nTabItem, Rectangle rect, Point p, int indexPen)
        {
            // Without a loaded document the drop is ignored entirely, and the pen's drag flag is
            // not reset either.
            if (traceBookDoc == null) { return; }
            tracePanel.m_bDragFromPanel[indexPen] = false;
            traceBookDoc.m_bIsDirty = true;

            if (nTab == 0)
            {
                if (traceBookTemple != null)
                {
                    traceBookTemple.m_bTempleIsDirty = true;
                    // A negative item index means the drop landed on no existing item, so the new
                    // template goes right after the current one; for example, a current template
                    // index of 3 gives slot 4.
                    if (nTabItem < 0)
                    {
                        nTabItem = m_nTempleIndexSvg + 1;
                    }

                    // The template index and total advance only when CreateTempSvg reports
                    // success, so a failed creation leaves both counters as they were.
                    if (traceBookTemple.CreateTempSvg(nTabItem))
                    {
                        CreateTempleImage(nTabItem);
                        m_nTempleIndexSvg = nTabItem;
                        m_nTempleTotalSvg++;
                    }
                }
            }
            else if (nTab == 1)
            {
                if (traceBookTemple != null)
                {
                    traceBookTemple.m_bTempleIsDirty = true;
                    traceBookTemple.CreatePicElement(nTabItem);
                }
            }
            else if (nTab == 2)
            {
                // A drop onto the thumbnail of the page already being shown is ignored, because
                // the elements would only be moved onto the page they came from.
                if (nTabItem == m_nIndexSvg)
                {
                    return;
                }
                OnTabThumbnailDrop(nPanelType, nTabItem, rect, p, indexPen);
            }

        }

        /// <summary>
        /// Moves the selected elements of pen indexPen from the current page onto page
        /// nIndexThumbnai. Each element is cloned into the target page's top group and then deleted
        /// from the current page. Only panel type 1 is acted on; an empty rect, a missing target
        /// page or a page without a top group returns with nothing changed.
        /// </summary>
        public void OnTabThumbnailDrop(int nPanelType, int nIndexThumbnai, Rectangle rect, Point p, int indexPen)
        {
            if (rect.IsEmpty) return;

            // if type of drag is selection objects.
            SVGLib.SvgDoc svgPage = (SVGLib.SvgDoc)traceBookDoc.m_SvgList[nIndexThumbnai];
            if (svgPage == null) return;
            SVGLib.SvgElement pTopGroup = svgPage.GetSvgTopGroup();
            if (pTopGroup == null) return;

            if (nPanelType == 1)
            {
                SVGLib.SvgElement pElem;
                SVGLib.SvgElement pElemCopy;

                int nCountObject = tracePanel.m_lstSelSvgID[indexPen].Count;
                for (int i = 0; i < nCountObject; i++)
                {
                    int nID = (int)tracePanel.m_lstSelSvgID[indexPen][i];
                    // Negative IDs in the selection list are skipped rather than looked up.
                    if (nID < 0) { continue; }

                    pElem = traceBookDoc.m_svg.GetSvgElement(nID);
                    // IDs whose element can no longer be found on the current page are skipped, so
                    // a stale entry does not stop the rest of the selection from moving.
                    if (pElem == null)
                    {
                        continue;
                    }
                    pElemCopy = pElem;
                    // The clone is made before the delete, so the element is still present on the
                    // current page when it is copied into the target's top group.
                    svgPage.CloneElement(pTopGroup, pElemCopy);
                    traceBookDoc.m_svg.DeleteElement(nID);
                }

                // The selection is cleared once the loop ends, because every ID it held now names
                // an element deleted from the current page.
                tracePanel.m_lstSelSvgID[indexPen].Clear();

                // Both affected thumbnails are rebuilt, since the source page lost elements and
                // the target gained them; when the document's current index equals the target,
                // that page's thumbnail is rebuilt only once.
                if (traceBookDoc.m_nSvgIndex != nIndexThumbnai)
                {
                    MakeThumbnailImage(traceBookDoc.m_nSvgIndex);
                }
                MakeThumbnailImage(nIndexThumbnai);
                tracePanel.Refresh();
            }
        }

        /// <summary>
        /// Passes straight through to the toolbox to change the caption and image of an existing
        /// item on the given tab.
        /// </summary>
        public void SetItem(int index, string Caption, int ImageIndex, int TabIndex)
        {
            toolBox.SetItem(index, Caption, ImageIndex, TabIndex);
        }

        /// <summary>
        /// Passes straight through to the toolbox to append a new item with a caption and image
        /// index to the given tab.
        /// </summary>
        public void AddItemToTB(string Capt, int ImgIndex, int TabIndex)
        {
            toolBox.AddItem(Capt, ImgIndex, TabIndex);
        }

        public void OnRTPosChange(int nXPos, int nYPos, int nWidth, int nHeight)
        {
        }

        /// <summary>
        /// Commits the rich-text editor when it loses focus. Nothing happens while OCR is running,
        /// or unless the trace panel has focus or fTBMouseDown is set, so focus moving anywhere
        /// else leaves the editor as it is.
        /// </summary>
        public void OnRTLostFocus(object sender)
        {
            if (tracePanel.IsOCRRunning()) { return; }

            if (!(tracePanel.Focused || fTBMouseDown)) return;

            // Any typed text re-enables next-page in both the toolbox and the menu, in line with
            // next-page's handling of the last page, where a non-empty page can be followed by a
            // new one.
            if (richTextBoxEx.richTextBox1.TextLength > 0)
            {
                toolBox.EnableButton(1, true);
                menuItem_View_NextPage.Enabled = true;
            }
            fTBMouseDown = false;

            int nSvgTextID = richTextBoxEx.m_nSvgTextID;
            richTextBoxEx.Visible = false;

            // When the editor holds no element ID (-1) and the panel has a positive nTextSvgID,
            // the panel's ID is committed; otherwise the editor's own ID is passed on, including
            // -1 when neither has one.
            if ((nSvgTextID == -1) && (tracePanel.nTextSvgID > 0))
            {
                tracePanel.RichTextLostFocus(tracePanel.nTextSvgID);
            }
            else
            {
                tracePanel.RichTextLostFocus(nSvgTextID);
            }

            // The editor ID, its text and the panel's text ID are all reset, so the next edit
            // starts with no leftover element or content.
            richTextBoxEx.m_nSvgTextID = -1;
            richTextBoxEx.richTextBox1.Text = "";
            tracePanel.nTextSvgID = -1;
        }

        /// <summary>
        /// Mirrors the editor's selection and the clipboard into the edit menu and toolbar. Cut,
        /// copy and delete need a non-empty selection, and paste needs text on the clipboard.
        /// </summary>
        private void OnRTSelectionChanged(object sender)
        {
            if (richTextBoxEx.richTextBox1.SelectionLength > 0)
            {
                menuItem_Edit_Cut.Enabled = true;
                menuItem_Edit_Copy.Enabled = true;
                menuItem_Edit_Delete.Enabled = true;
                tbUpCut_new.Enabled = true;
                tbUpCopy_new.Enabled = true;
                tbUpDel_new.Enabled = true;
            }
            else
            {
                menuItem_Edit_Cut.Enabled = false;
                menuItem_Edit_Copy.Enabled = false;
                menuItem_Edit_Delete.Enabled = false;
                tbUpCut_new.Enabled = false;
                tbUpCopy_new.Enabled = false;
                tbUpDel_new.Enabled = false;
            }

            // Clipboard.GetDataObject can throw when the clipboard cannot be opened, for example
            // while another process holds it. The exception is swallowed, m_dataClipboard keeps
            // its previous value, and that value then decides the paste state.
            try
            {
                m_dataClipboard = Clipboard.GetDataObject();
            }
            catch (System.Exception)
            {
            }

            if (m_dataClipboard != null && m_dataClipboard.GetDataPresent(DataFormats.Text))
            {
                tbUpPast_new.Enabled = true;
                menuItem_Edit_Paste.Enabled = true;
                tbUpPast_new.Enabled = true;
            }
            else
            {
                tbUpPast_new.Enabled = false;
                menuItem_Edit_Paste.Enabled = false;
                tbUpPast_new.Enabled = false;
            }

        }

        private void OnRTTextChanged(object sender)
        {
            // The undo toolbar button follows the editor's CanUndo after every text change, so it
            // turns off again once the editor's undo history is empty.
            if (richTextBoxEx.richTextBox1.CanUndo)
            {
                tbUpUndo_new.Enabled = true;
            }
            else
            {
                tbUpUndo_new.Enabled = false;
            }
        }

        private void OnRTVisibleChanged(bool bVisible, object sender)
        {
            // Showing the editor first calls SetMultiPenMode with IntPtr.Zero, before its colours
            // are taken from the current page.
            if (bVisible) 
            {
                SetMultiPenMode(IntPtr.Zero);
  
            }
           

            // Colours are only copied when a current SVG exists; hiding the editor changes nothing
            // here.
            if (bVisible && traceBookDoc.m_svg != null)
            {
                SVGLib.SvgRect rect = traceBookDoc.m_svg.GetSvgBkColorRect();
                richTextBoxEx.richTextBox1.BackColor = rect.Fill;
                // The text colour is the bitwise inverse of the page background with alpha forced
                // to 255. For example, a white background 0xFFFFFFFF inverts to 0x00000000 and
                // becomes opaque black 0xFF000000, so typed text contrasts with the page.
                richTextBoxEx.richTextBox1.SelectionColor = Color.FromArgb(~rect.Fill.ToArgb() | (0xff << 24));
            }
        }

        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
        }

        private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
        }
     
        /// <summary>
        /// Goes back one step. In full-screen mode with build steps still shown, it only lowers
        /// m_nCurrentOrderOfShow on the current page; otherwise it switches to the previous page
        /// and shows that page fully built. On page 0 it just disables the previous button.
        /// </summary>
        public void ToolBarUpPrevPage()
        {
            if (traceBookDoc != null)
            {
                // The laser-pointer timer is stopped, and highlight-pen strokes are deleted from
                // the top group so they do not stay on the page being left.
                timeLaserPointer.Stop();
                SVGLib.SvgGroup pTopGroup = traceBookDoc.m_svg.GetSvgTopGroup();
                if (pTopGroup != null)
                {
                    SVGLib.SvgElement pElement = pTopGroup.getChild();
                    while (pElement != null)
                    {
                        if (pElement.getElementType() == SVGLib.SvgElement.SvgElementType.typeHighlightPen)
                        {
                            traceBookDoc.m_svg.DeleteElement(pElement);
                            tracePanel.Invalidate();
                        }
                        pElement = pElement.getNext();
                    }
                }

                if (m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE)
                {
                    tracePanel.ocrPauseGesture();
                }

                // An open editor is committed through OnRTLostFocus. The panel is focused first
                // because OnRTLostFocus returns early unless the panel has focus or fTBMouseDown
                // is set.
                if (richTextBoxEx.Visible)
                {
                    tracePanel.Focus();
                    tracePanel.SetOCRState(false);
                    OnRTLostFocus(richTextBoxEx);
                    richTextBoxEx.Visible = false;
                }

                // For each of the four pens with an unfinished polyline, the timer is stopped and
                // the loop sleeps in 10 ms steps until bMakePolylineTimerRunning clears; only then
                // is the polyline committed and the thumbnail refreshed, so the commit does not
                // run while the timer's work is still in progress.
                for (int i = 0; i < 4; i++)
                {
                    if (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_POLYLINE
                        || traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                    {
                        timerPolyline[i].Stop();
                        while (bMakePolylineTimerRunning[i])
                        {
                            Thread.Sleep(10);
                        }

                        traceBookDoc.CreatePolylineElement(i);
                        MakeThumbnailImage();
                    }
                }

                // A full-screen build step back hides the latest revealed order and returns
                // without touching the page index or the overlays.
                if (m_bFulLScreenMode && tracePanel.m_nCurrentOrderOfShow > 0)
                {
                    tracePanel.m_nCurrentOrderOfShow--;
                    toolBox.EnableButton(0, true);
                    tracePanel.Refresh();
                    return;
                }
                if (m_nIndexSvg > 0)
                {
                    tracePanel.m_MultiMediaPlayer.Cleanup();
                    tracePanel.m_MultiMediaPlayer.panelMediaController.Visible = false;

                    // A Flash player whose movie string is longer than 4 characters is stopped,
                    // disposed and replaced by a new instance with its menu off and ScaleMode 0,
                    // so no movie keeps playing after the page change.
                    if (tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie != null
                        && tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie.Length > 4)
                    {
                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Stop();
                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Dispose();
                        tracePanel.m_FlashPlayer.Dispose();
                        tracePanel.m_FlashPlayer = new m_FlashPlayer();

                        tracePanel.m_FlashPlayer.axShockwaveFlash1.Menu = false;
                        tracePanel.m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                    }

                    int nIndex = m_nIndexSvg - 1;
                    // The thumbnail strip is scrolled to the target page before the document
                    // switches to it.
                    toolBox.EnsureVisible(2, nIndex);

                    menuItem_View_NextPage.Enabled = true;
                    tracePanel.CancelSelFlags();
                    // The page index and build state are updated only if SetCurSvg succeeds. The
                    // current order is set to the page maximum, so the page appears with all steps
                    // shown and a further step back in full screen hides its last step first.
                    if (traceBookDoc.SetCurSvg(nIndex))
                    {
                        m_nIndexSvg = nIndex;
                        toolBox.SelectTabItem(2, m_nIndexSvg);
                        tracePanel.m_nMaxOrderOfShow = traceBookDoc.m_svg.GetMaxLevelOfShow();
                        tracePanel.m_nCurrentOrderOfShow = tracePanel.m_nMaxOrderOfShow;
                        tracePanel.Invalidate();
                        if (traceBookDoc.m_svg != null)
                        {
                            // The page root's flags decide the overlays. Each existing form,
                            // frmSpotLight or frmScreenShade, gets one call to its toolbar
                            // handler, and the overlay the page asks for gets one further call.
                            // Screen shade takes priority when both flags are set, and neither
                            // overlay gets the extra call when both flags are zero.
                            if (((SVGLib.SvgElement)traceBookDoc.m_svg.GetSvgRoot()).ShowScreenShade > 0)
                            {
                                if (frmSpotLight != null)
                                {
                                    ToolBarUpSpotLight();
                                }
                                if (frmScreenShade != null)
                                {
                                    ToolBarUpScreenShade();
                                }
                                ToolBarUpScreenShade();
                            }
                            else if (((SVGLib.SvgElement)traceBookDoc.m_svg.GetSvgRoot()).ShowSpotLight > 0)
                            {
                                if (frmScreenShade != null)
                                {
                                    ToolBarUpScreenShade();
                                }
                                if (frmSpotLight != null)
                                {
                                    ToolBarUpSpotLight();
                                }
                                ToolBarUpSpotLight();
                            }
                            else
                            {
                                if (frmSpotLight != null)
                                {
                                    ToolBarUpSpotLight();
                                }
                                if (frmScreenShade != null)
                                {
                                    ToolBarUpScreenShade();
                                }
                            }
                        }
                    }
                    MakeThumbnailImage(nIndex);

                    // Ruler, protractor and compasses elements are deleted by ID from
                    // traceBookDoc.m_svg and their IDs reset to -1; the > 0 tests ensure each is
                    // deleted at most once.
                    if (m_nSvgRulerID > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgRulerID);

                        tracePanel.Refresh();
                        m_nSvgRulerID = -1;
                    }
                    if (m_nSvgProtractorId > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgProtractorId);

                        tracePanel.Refresh();
                        m_nSvgProtractorId = -1;
                    }
                    if (m_nSvgCompassesId > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgCompassesId);

                        tracePanel.Refresh();
                        m_nSvgCompassesId = -1;
                    }

                    // On page 0, previous stays enabled when the page has build steps
                    // (m_nMaxOrderOfShow > 0), since full screen can still step back through them.
                    // For example, index 0 with maximum 0 disables it. importppt is shown only in
                    // that disabled case, and only when a PPT file is loaded.
                    if (m_nIndexSvg == 0 && tracePanel.m_nMaxOrderOfShow <= 0)
                    {
                        toolBox.EnableButton(0, false);
                        if (m_bHasPPTFile)
                        {
                            importppt.Show();
                        }
                        menuItem_View_PrevPage.Enabled = false;
                    }
                    else
                    {
                        toolBox.EnableButton(0, true);
                        if (m_bHasPPTFile)
                        {
                            importppt.Hide();
                        }
                        menuItem_View_PrevPage.Enabled = true;
                    }
                    // Next is enabled unless this is the last page; with 5 pages, index 3 enables
                    // it and index 4 disables it.
                    if (m_nIndexSvg < m_nTotalSvg - 1)
                    {
                        toolBox.EnableButton(1, true);
                        menuItem_View_NextPage.Enabled = true;
                    }
                    else
                    {
                        toolBox.EnableButton(1, false);
                        menuItem_View_NextPage.Enabled = false;
                    }

                    // The shared static operation list is emptied, so it holds nothing recorded on
                    // the page just left.
                    if (SVGLib.SvgOperation.m_lstOperations.Count != 0)
                    {
                        SVGLib.SvgOperation.m_lstOperations.Clear();
                    }
                }
                else
                {
                    toolBox.EnableButton(0, false);
                }
            }
            
        }

        //  slow show, Increasing opacity
        //  step 0 ~ 10
        private void SlowShow(SVGLib.SvgElement svgEle, int step)
        {
            // Sets each element to step tenths of its stored opacity. Images, text spans and basic
            // shapes are scaled, and groups recurse into their children. For example, a stored
            // opacity of "200" gives 20 per step, so step 5 yields 100 and step 10 yields 200;
            // integer division drops the remainder, so "255" peaks at 250.
            SVGLib.SvgElement.SvgElementType type = svgEle.getElementType();
            if (type == SVGLib.SvgElement.SvgElementType.typeImage)
            {
                int nOpacity = int.Parse(((SVGLib.SvgImage)svgEle).Opacity) / 10;
                ((SVGLib.SvgImage)svgEle).nOpacity = step * nOpacity;
            }
            else if (type == SVGLib.SvgElement.SvgElementType.typeText)
            {
                // Text scaling uses the alpha of the text element's own Fill and writes it into
                // each child span's fill, keeping each span's red, green and blue.
                int nOpacity = ((SVGLib.SvgText)svgEle).Fill.A / 10;

                for (SVGLib.SvgTSpan pSpan = (SVGLib.SvgTSpan)svgEle.getChild(); pSpan != null; pSpan = (SVGLib.SvgTSpan)pSpan.getNext())
                {
                    Color crText = ((SVGLib.SvgText)pSpan).Fill;
                    ((SVGLib.SvgText)pSpan).Fill = Color.FromArgb(step * nOpacity, crText.R, crText.G, crText.B);
                }
            }
            else if (type == SVGLib.SvgElement.SvgElementType.typeGroup)
            {
                for (SVGLib.SvgElement pSubSvg = svgEle.getChild(); pSubSvg != null; pSubSvg = pSubSvg.getNext())
                {
                    SlowShow(pSubSvg, step);
                }
            }
            else // SvgBasicShape
            {
                // Fill and stroke opacities are parsed from their string values and scaled
                // separately, so a shape can reach a different final fill and stroke opacity.
                int nFillOpacity = int.Parse(((SVGLib.SvgBasicShape)svgEle).FillOpacity) / 10;
                int nStrokeOpacity = int.Parse(((SVGLib.SvgBasicShape)svgEle).StrokeOpacity) / 10;
                try
                {
                    ((SVGLib.SvgBasicShape)svgEle).m_nFillOpacity = step * nFillOpacity;
                    ((SVGLib.SvgBasicShape)svgEle).m_nStrokeOpacity = step * nStrokeOpacity;
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Advances one step. In full screen with build steps left on the page, it reveals and
        /// animates the next step; otherwise it changes page. On the last page, unless that page is
        /// empty, it appends a new blank page and shows it, so next-page also serves to add pages.
        /// </summary>
        public void ToolBarUpNextPage()
        {
            if (traceBookDoc != null)
            {
                timeLaserPointer.Stop();
                SVGLib.SvgGroup pTopGroup = traceBookDoc.m_svg.GetSvgTopGroup();
                if (pTopGroup != null)
                {
                    SVGLib.SvgElement pElement = pTopGroup.getChild();
                    while (pElement != null)
                    {
                        if (pElement.getElementType() == SVGLib.SvgElement.SvgElementType.typeHighlightPen)
                        {
                            traceBookDoc.m_svg.DeleteElement(pElement);
                            tracePanel.Invalidate();
                        }
                        pElement = pElement.getNext();
                    }
                }

                if (m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE)
                {
                    tracePanel.ocrPauseGesture();
                }


                if (richTextBoxEx.Visible)
                {
                    tracePanel.Focus();
                    tracePanel.SetOCRState(false);
                    OnRTLostFocus(richTextBoxEx);
                    richTextBoxEx.Visible = false;
                }

                for (int i = 0; i < 4; i++)
                {
                    if (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_POLYLINE
                        || traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                    {
                        timerPolyline[i].Stop();
                        while (bMakePolylineTimerRunning[i])
                        {
                            Thread.Sleep(10);
                        }

                        traceBookDoc.CreatePolylineElement(i);
                        MakeThumbnailImage();
                    }
                }
                
                // For a full-screen build step, the order is raised and the elements of the top
                // group whose m_nOrderOfShow equals the new order are gathered. The show mode of
                // the last gathered element applies to all of them, and animated-image playback is
                // stopped for the effect and restarted after it.
                if (m_bFulLScreenMode && tracePanel.m_nCurrentOrderOfShow < tracePanel.m_nMaxOrderOfShow)
                {
                    {
                        SVGLib.SvgElement pSvg = traceBookDoc.m_svg.getSvgTopGroup().getChild();
                        ArrayList arrSvg = new ArrayList();
                        SVGLib.SvgElement.SpecialShowMode eShowMode = SVGLib.SvgElement.SpecialShowMode.Normal;
                        tracePanel.m_nCurrentOrderOfShow++;
                        toolBox.EnableButton(0, true);
                        traceBookDoc.m_svg.StopAnimatorImage();
                        int nCurOrderOfShow = tracePanel.m_nCurrentOrderOfShow;
                        while (pSvg != null)
                        {
                            if (m_bFulLScreenMode && pSvg.m_nOrderOfShow == nCurOrderOfShow)
                            {
                                arrSvg.Add(pSvg);
                                eShowMode = pSvg.m_nSpecialShowMode;
                            }
                            pSvg = pSvg.getNext();
                        }
                        // For Rotate, every gathered element is rotated by 18 on each of 20
                        // frames, each followed by a repaint and a 10 ms pause, so the calling
                        // thread spends at least 200 ms in the loop.
                        if (eShowMode == SVGLib.SvgElement.SpecialShowMode.Rotate)
                        {
                            //旋转
                            float angle = 18;
                            for (int i = 0; i < 20; i++)
                            {
                                for (int j = 0; j < arrSvg.Count; j++)
                                {
                                    pSvg = (SVGLib.SvgElement)arrSvg[j];
                                    pSvg.SvgAngleRotate(angle);
                                }
                                tracePanel.Refresh();
                                Thread.Sleep(10);
                            }
                        }
                        else if (eShowMode == SVGLib.SvgElement.SpecialShowMode.FlyIn)
                        {
                            //漂移
                            float fXAbs = 200, fYAbs = 100;
                            // For FlyIn, each element is placed over 14 frames at an absolute
                            // centre offset from m_nXCenter0 and m_nYCenter0 by (1235 - i*(30 +
                            // 5i), -520 + 40i). Frame 0 gives (+1235, -520), frame 6 gives (+875,
                            // -280), and frame 13 gives (0, 0), so the last frame puts the element
                            // back on its stored centre.
                            for (int i = 0; i < 14; i++)
                            {
                                for (int j = 0; j < arrSvg.Count; j++)
                                {
                                    pSvg = (SVGLib.SvgElement)arrSvg[j];
                                    fXAbs = pSvg.m_nXCenter0 + 1235f - (i * (30 + i * 5));
                                    fYAbs = pSvg.m_nYCenter0 - 520f + i * 40;
                                    pSvg.SvgPanABS(fXAbs, fYAbs);
                                }
                                tracePanel.Refresh();
                                Thread.Sleep(10);
                            }
                        }
                        else if (eShowMode == SVGLib.SvgElement.SpecialShowMode.SlowShow)
                        {
                            //缓出 step 0 ~ 10
                            for (int k = 0; k < 11; k++)
                            {
                                // SlowShow runs 11 frames, k = 0 to 10, from fully transparent up
                                // to the stored opacity minus any integer-division remainder.
                                for (int j = 0; j < arrSvg.Count; j++)
                                {
                                    pSvg = (SVGLib.SvgElement)arrSvg[j];
                                    SlowShow(pSvg, k);
                                }
                                tracePanel.Refresh();
                                Thread.Sleep(10);
                            }
                        }
                        else
                        {
                            // Any other mode reveals the step with a single repaint and no
                            // animation.
                            tracePanel.Refresh();
                        }

                        traceBookDoc.m_svg.StartAnimatorImage();
                    }
                    // A build step never changes the page, so the page index, the page counts and
                    // the overlays stay as they were.
                    return;
                }

                tracePanel.m_MultiMediaPlayer.Cleanup();
                tracePanel.m_MultiMediaPlayer.panelMediaController.Visible = false;

                if (tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie != null
                    && tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie.Length > 4)
                {
                    tracePanel.m_FlashPlayer.axShockwaveFlash1.Stop();
                    tracePanel.m_FlashPlayer.axShockwaveFlash1.Dispose();
                    tracePanel.m_FlashPlayer.Dispose();
                    tracePanel.m_FlashPlayer = new m_FlashPlayer();

                    tracePanel.m_FlashPlayer.axShockwaveFlash1.Menu = false;
                    tracePanel.m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                }

                // The TRACEEdu page counter is advanced before the code decides whether to move to
                // an existing page or create one.
                if (m_bTRACEEduActive) //TRACEEdu: advance the page number
                    ++m_nTRACEEduPageNo;

                // On the last page, the index is clamped to total - 1. If the current page is
                // empty, nothing is created, so pressing next cannot add several blank pages in a
                // row.
                if (m_nIndexSvg >= m_nTotalSvg - 1)
                {
                    m_nIndexSvg = m_nTotalSvg - 1;
                    if (traceBookDoc.IsCurEmptySvgDocument())
                    {
                        return;
                    }
                    
                    int nCurWheelNum = m_nIndexSvg + 1;
                    tracePanel.CancelSelFlags();

                    // remove the ruler added.
                    if (m_nSvgRulerID > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgRulerID);
                        tracePanel.Refresh();
                        m_nSvgRulerID = -1;
                    }
                    if (m_nSvgProtractorId > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgProtractorId);
                        tracePanel.Refresh();
                        m_nSvgProtractorId = -1;
                    }
                    if (m_nSvgCompassesId > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgCompassesId);
                        tracePanel.Refresh();
                        m_nSvgCompassesId = -1;
                    }

                    // CreateSvg inserts the page at index + 1. The new root's width and height are
                    // set to the panel's current size as strings, so the page matches the visible
                    // drawing area.
                    if (traceBookDoc.CreateSvg(nCurWheelNum))
                    {
                        CreateThumbnailImage(nCurWheelNum);
                        m_nIndexSvg = nCurWheelNum;
                        m_nTotalSvg++;
                        toolBox.SelectTabItem(2, m_nIndexSvg);
                        SVGLib.SvgRoot pRoot = traceBookDoc.m_svg.GetSvgRoot();
                        pRoot.Width = tracePanel.Width.ToString();
                        pRoot.Height = tracePanel.Height.ToString();
                        tracePanel.Invalidate();
                    }
                    MakeThumbnailImage(m_nIndexSvg);

                    // Previous is enabled once the book has more than one page; importppt is
                    // hidden then and shown only for a single page.
                    if (m_nTotalSvg > 1)
                    {
                        toolBox.EnableButton(0, true);
                        if (m_bHasPPTFile)
                        {
                            importppt.Hide();
                        }
                        menuItem_View_PrevPage.Enabled = true;
                    }
                    else
                    {
                        toolBox.EnableButton(0, false);
                        if (m_bHasPPTFile)
                        {
                            importppt.Show();
                        }
                        menuItem_View_PrevPage.Enabled = false;
                    }

                    // Next on the new page depends on whether it is empty, because a further next
                    // from a non-empty last page would append another page.
                    if (traceBookDoc.IsCurEmptySvgDocument())
                    {
                        toolBox.EnableButton(1, false);
                        menuItem_View_NextPage.Enabled = false;
                    }
                    else
                    {
                        toolBox.EnableButton(1, true);
                        menuItem_View_NextPage.Enabled = true;
                    }

                    // Here the two flags are checked on their own. Screen shade is handled first,
                    // then spotlight, and a form that exists without its flag set gets one call to
                    // its handler.
                    if (traceBookDoc.m_svg != null)
                    {
                        if (((SVGLib.SvgElement)traceBookDoc.m_svg.GetSvgRoot()).ShowScreenShade > 0)
                        {
                            if (frmSpotLight != null)
                            {
                                ToolBarUpSpotLight();
                            }
                            if (frmScreenShade != null)
                            {
                                ToolBarUpScreenShade();
                            }
                            ToolBarUpScreenShade();
                        }
                        else if (frmScreenShade != null)
                        {
                            ToolBarUpScreenShade();
                        }

                        if (((SVGLib.SvgElement)traceBookDoc.m_svg.GetSvgRoot()).ShowSpotLight > 0)
                        {
                            if (frmScreenShade != null)
                            {
                                ToolBarUpScreenShade();
                            }
                            if (frmSpotLight != null)
                            {
                                ToolBarUpSpotLight();
                            }
                            ToolBarUpSpotLight();
                        }
                        else if (frmSpotLight != null)
                        {
                            ToolBarUpSpotLight();
                        }
                    }
                }
                else
                {
                    // Not on the last page, so the code moves to the existing following page
                    // instead of creating one.
                    int nCurWheelNum = m_nIndexSvg + 1;
                    tracePanel.CancelSelFlags();

                    // remove the ruler added.
                    if (m_nSvgRulerID > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgRulerID);
                        tracePanel.Refresh();
                        m_nSvgRulerID = -1;
                    }
                    if (m_nSvgProtractorId > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgProtractorId);
                        tracePanel.Refresh();
                        m_nSvgProtractorId = -1;
                    }
                    if (m_nSvgCompassesId > 0)
                    {
                        traceBookDoc.m_svg.DeleteElement(m_nSvgCompassesId);
                        tracePanel.Refresh();
                        m_nSvgCompassesId = -1;
                    }

                    // As on the previous-page path, the index and overlays change only when
                    // SetCurSvg succeeds.
                    if (traceBookDoc.SetCurSvg(nCurWheelNum))
                    {
                        m_nIndexSvg = nCurWheelNum;
                        toolBox.SelectTabItem(2, m_nIndexSvg);
                        tracePanel.Invalidate();
                        if (traceBookDoc.m_svg != null)
                        {
                            if (((SVGLib.SvgElement)traceBookDoc.m_svg.GetSvgRoot()).ShowScreenShade > 0)
                            {
                                if (frmSpotLight != null)
                                {
                                    ToolBarUpSpotLight();
                                }
                                if (frmScreenShade != null)
                                {
                                    ToolBarUpScreenShade();
                                }
                                ToolBarUpScreenShade();
                            }
                            else if (((SVGLib.SvgElement)traceBookDoc.m_svg.GetSvgRoot()).ShowSpotLight > 0)
                            {
                                if (frmScreenShade != null)
                                {
                                    ToolBarUpScreenShade();
                                }
                                if (frmSpotLight != null)
                                {
                                    ToolBarUpSpotLight();
                                }
                                ToolBarUpSpotLight();
                            }
                            else
                            {
                                if (frmSpotLight != null)
                                {
                                    ToolBarUpSpotLight();
                                }
                                if (frmScreenShade != null)
                                {
                                    ToolBarUpScreenShade();
                                }
                            }
                        }
                    }

                    // On reaching the last page, next stays enabled only when that page is not
                    // empty, since a further next would append a page after it.
                    if (m_nIndexSvg == m_nTotalSvg - 1)
                    {
                        if (traceBookDoc.IsCurEmptySvgDocument())
                        {
                            toolBox.EnableButton(1, false);
                            menuItem_View_NextPage.Enabled = false;
                        }
                        else
                        {
                            toolBox.EnableButton(1, true);
                            menuItem_View_NextPage.Enabled = true;
                        }
                    }
                    else
                    {
                        toolBox.EnableButton(1, true);
                        menuItem_View_NextPage.Enabled = true;
                    }

                    // More than one page means previous is available; a single page disables it
                    // and shows importppt when a PPT file is loaded.
                    if (m_nTotalSvg > 1)
                    {
                        toolBox.EnableButton(0, true);
                        menuItem_View_PrevPage.Enabled = true;
                        if (m_bHasPPTFile)
                        {
                            importppt.Hide();
                        }
                        menuItem_View_PrevPage.Enabled = true;
                    }
                    else
                    {
                        toolBox.EnableButton(0, false);
                        menuItem_View_PrevPage.Enabled = false;
                        if (m_bHasPPTFile)
                        {
                            importppt.Show();
                        }
                        menuItem_View_PrevPage.Enabled = false;
                    }

                    MakeThumbnailImage(m_nIndexSvg);
                }

                // After any page change, the new page starts at build step 0, and
                // m_nMaxOrderOfShow sets how many steps next-page reveals in full screen before it
                // changes page.
                tracePanel.m_nMaxOrderOfShow = traceBookDoc.m_svg.GetMaxLevelOfShow();
                tracePanel.m_nCurrentOrderOfShow = 0;

                if (SVGLib.SvgOperation.m_lstOperations.Count != 0)
                {
                    SVGLib.SvgOperation.m_lstOperations.Clear();
                }

            }
            // The thumbnail strip is scrolled to the current index even when no document is
            // loaded.
            toolBox.EnsureVisible(2, m_nIndexSvg);
            
        }

        /// <summary>
        /// Inserts a blank page right after the current one and switches to it. Unlike next-page,
        /// it inserts even when the current page is empty or in the middle of the book. The
        /// document is marked dirty whether or not CreateSvg succeeds.
        /// </summary>
        public void ToolBarUpInsertPage()
        {
            if (traceBookDoc != null)
            {
                if (m_ocrLangIdx == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_GESTURE)
                {
                    tracePanel.ocrPauseGesture();
                }

                for (int i = 0; i < 4; i++)
                {
                    if (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_POLYLINE
                        || traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                    {
                        timerPolyline[i].Stop();
                        while (bMakePolylineTimerRunning[i])
                        {
                            Thread.Sleep(10);
                        }

                        traceBookDoc.CreatePolylineElement(i);
                        MakeThumbnailImage();
                    }
                }

                if (richTextBoxEx.Visible)
                {
                    tracePanel.Focus();
                    tracePanel.SetOCRState(false);
                    OnRTLostFocus(richTextBoxEx);
                    richTextBoxEx.Visible = false;
                }

                tracePanel.m_MultiMediaPlayer.Cleanup();
                tracePanel.m_MultiMediaPlayer.panelMediaController.Visible = false;

                if (tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie != null
                    && tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie.Length > 4)
                {
                    tracePanel.m_FlashPlayer.axShockwaveFlash1.Stop();
                    tracePanel.m_FlashPlayer.axShockwaveFlash1.Dispose();
                    tracePanel.m_FlashPlayer.Dispose();
                    tracePanel.m_FlashPlayer = new m_FlashPlayer();

                    tracePanel.m_FlashPlayer.axShockwaveFlash1.Menu = false;
                    tracePanel.m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                }

                // The selections of all four pens are reset, since their IDs refer to elements of
                // the page being left.
                for (int nPen = 0; nPen < 4; nPen++)
                {
                    tracePanel.ResetSelectObjects(nPen);
                }

                int nNewIndex = m_nIndexSvg + 1;

                // remove the ruler added.
                if (m_nSvgRulerID > 0)
                {
                    traceBookDoc.m_svg.DeleteElement(m_nSvgRulerID);
                    tracePanel.Refresh();
                    m_nSvgRulerID = -1;
                }
                if (m_nSvgProtractorId > 0)
                {
                    traceBookDoc.m_svg.DeleteElement(m_nSvgProtractorId);
                    tracePanel.Refresh();
                    m_nSvgProtractorId = -1;
                }
                if (m_nSvgCompassesId > 0)
                {
                    traceBookDoc.m_svg.DeleteElement(m_nSvgCompassesId);
                    tracePanel.Refresh();
                    m_nSvgCompassesId = -1;
                }

                if (traceBookDoc.CreateSvg(nNewIndex))
                {
                    // The new root's Id is the localized thumbnail caption followed by the page
                    // count plus countDeleted, formatted with localFormatProvider. For example, 4
                    // pages after the insert and a countDeleted of 2 give the caption followed by
                    // "6".
                    string sThumbnailName = resource.GetString("book_toolbox_thumbnail");
                    SVGLib.SvgDoc newDoc = (SVGLib.SvgDoc)traceBookDoc.m_SvgList[nNewIndex];
                    ((SVGLib.SvgElement)newDoc.GetSvgRoot()).Id = sThumbnailName + (traceBookDoc.m_SvgList.Count + countDeleted).ToString(localFormatProvider);
                    CreateThumbnailImage(nNewIndex);
                    m_nIndexSvg = nNewIndex;
                    m_nTotalSvg++;
                    toolBox.SelectTabItem(2, m_nIndexSvg);
                    toolBox.EnableButton(0, true);
                    if (m_bHasPPTFile)
                    {
                        importppt.Hide();
                    }
                    menuItem_View_PrevPage.Enabled = true;

                    // Next is disabled only when the new page is the last one; otherwise its state
                    // is left unchanged.
                    if (m_nIndexSvg == m_nTotalSvg - 1)
                    {
                        toolBox.EnableButton(1, false);
                        menuItem_View_NextPage.Enabled = false;
                    }
                    tracePanel.Invalidate();
                }
                traceBookDoc.m_bIsDirty = true;
            }
        }

        /// <summary>
        /// Deletes the current page. Media cleanup runs even without a document. For pens with a
        /// pending polyline, the timers are stopped and waited for, but the polyline is not
        /// committed here. A book with one page returns early, so it never drops to zero pages.
        /// </summary>
        public void ToolBarUpDelPage()
        {
            tracePanel.m_MultiMediaPlayer.Cleanup();
            tracePanel.m_MultiMediaPlayer.panelMediaController.Visible = false;

            if (traceBookDoc != null)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_POLYLINE
                        || traceBookDoc.m_eDocState[i] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                    {
                        timerPolyline[i].Stop();
                        while (bMakePolylineTimerRunning[i])
                        {
                            Thread.Sleep(10);
                        }
                    }
                }

                if (m_nTotalSvg <= 1)
                {
                    return;
                }

                int nIndex = m_nIndexSvg;

                // remove the ruler added.
                if (m_nSvgRulerID > 0)
                {
                    traceBookDoc.m_svg.DeleteElement(m_nSvgRulerID);
                    tracePanel.Refresh();
                    m_nSvgRulerID = -1;
                }
                if (m_nSvgProtractorId > 0)
                {
                    traceBookDoc.m_svg.DeleteElement(m_nSvgProtractorId);
                    tracePanel.Refresh();
                    m_nSvgProtractorId = -1;
                }
                if (m_nSvgCompassesId > 0)
                {
                    traceBookDoc.m_svg.DeleteElement(m_nSvgCompassesId);
                    tracePanel.Refresh();
                    m_nSvgCompassesId = -1;
                }

                // DeleteSvg takes the index by ref and writes back the page to show next.
                // DeleteThumbnailImage is called while m_nIndexSvg still holds the deleted page's
                // index, which is why the reassignment comes after it.
                if (traceBookDoc.DeleteSvg(ref nIndex))
                {
                    traceBookDoc.m_bIsDirty = true;
                    DeleteThumbnailImage(m_nIndexSvg);
                    m_nIndexSvg = nIndex;
                    m_nTotalSvg--;
                    toolBox.SelectTabItem(2, m_nIndexSvg);

                    // Landing on the last page re-enables next, because next-page on the last page
                    // appends a new page.
                    if (m_nIndexSvg == m_nTotalSvg - 1)
                    {
                        toolBox.EnableButton(1, true);
                        menuItem_View_NextPage.Enabled = true;
                    }
                    // With only one page left, previous is disabled and importppt is shown again
                    // when a PPT file is loaded.
                    if (m_nTotalSvg == 1)
                    {
                        toolBox.EnableButton(0, false);
                        if (m_bHasPPTFile)
                        {
                            importppt.Show();
                        }
                        menuItem_View_PrevPage.Enabled = false;
                    }
                    tracePanel.Invalidate();
                }
            }
        }

    }
}
