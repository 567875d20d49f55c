/*
 * Handles a pen's mouse-down on the trace panel, but only while that pen is idle. It asks the
 * document which element and which handle lie under the point, sets a matching cursor, and then
 * acts on the result. A hit may select the element, start a rotate, stretch, resize,
 * rotation-centre or math-tool drag, follow a PAGE# link, or record the press for a later click or
 * popup; a miss starts a rubber-band selection. Per-pen state lives in arrays indexed by indexPen,
 * and the mode left in m_ViewState[indexPen] is the lasting result of the call. The shared
 * multimedia player is cleaned up and the Flash player replaced when the selection moves to
 * another element, when the page changes, or when empty space is pressed.
 */
namespace TraceBook
{
    using System;
    #region Library Reference
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    #endregion
    #region Custom Library Reference
    using SVGLib;
    using TraceBook;
    using FenmeNo.BBT.Client.UI;
    #endregion

    public partial class TracePanel : Panel, ITRACEPanel
    {
        /// <summary>
        /// Acts only when m_ViewState[indexPen] is STATE_IDLE. Any other state returns early, so a
        /// press during a running drag changes nothing but the drag-from-panel flag.
        /// </summary>
        public void MouseDownTransShape(Point point, int indexPen)
        {
            // Cleared before the idle check, so even a rejected press resets this flag for the
            // pen.
            m_bDragFromPanel[indexPen] = false;
            Size dragSize = SystemInformation.DragSize;
            dragSize.Width = 2;
            dragSize.Height = 2;
            OperationMode curViewState = m_ViewState[indexPen];
            if (curViewState != OperationMode.STATE_IDLE)
            {
                return;
            }
            // SearchCursorPos returns the kind of handle hit and writes the hit element id through
            // the ref argument. Below, an id of zero or more counts as a hit and anything lower as
            // empty space.
            m_nCurCursorType[indexPen] = m_docTraceBook.SearchCursorPos(
                point, ref m_nCurSvgId[indexPen]);
            // Kind -1 means no handle. Outside ramble mode the cursor goes back to the default. In
            // ramble mode the kind becomes 0, so a found element takes the plain select path
            // below.
            if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)(-1))
            {
                if (!m_mainForm.m_bRamble)
                {
                    Cursor = System.Windows.Forms.Cursors.Default;
                }
                else
                {
                    m_nCurCursorType[indexPen] =
                        (SvgElement.PointPosition)0;
                }
            }
            else if ((int)m_nCurCursorType[indexPen] == 0)
            {
                // Each handle kind gets its own cursor. Kinds not tested here, such as 6 or 9 to
                // 11, leave the current cursor as it is.
                this.Cursor = System.Windows.Forms.Cursors.SizeAll;
            }
            else if (m_nCurCursorType[indexPen] ==
                (SvgElement.PointPosition)1)
            {
                this.Cursor = m_cursorRotate;
            }
            else if (m_nCurCursorType[indexPen] ==
                (SvgElement.PointPosition)2)
            {
                this.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            }
            else if (m_nCurCursorType[indexPen] ==
                (SvgElement.PointPosition)3)
            {
                this.Cursor = System.Windows.Forms.Cursors.Hand;
            }
            else if (m_nCurCursorType[indexPen] ==
                (SvgElement.PointPosition)4)
            {
                this.Cursor = System.Windows.Forms.Cursors.Hand;
            }
            else if (m_nCurCursorType[indexPen] ==
                (SvgElement.PointPosition)5)
            {
                // The rotation centre shows Cross only when it may be moved. Otherwise it shows
                // SizeAll, matching the select branch below, which treats kind 5 with a fixed
                // centre as a whole-element press.
                if (m_bCanMoveRotateCenter)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Cross;
                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.SizeAll;
                }
            }
            else if (m_nCurCursorType[indexPen] ==
                (SvgElement.PointPosition)7)
            {
                this.Cursor = System.Windows.Forms.Cursors.SizeWE;
            }
            else if (m_nCurCursorType[indexPen] ==
                (SvgElement.PointPosition)8)
            {
                this.Cursor = System.Windows.Forms.Cursors.SizeNS;
            }
            else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)12
                || m_nCurCursorType[indexPen] == (SvgElement.PointPosition)13)
            {
                this.Cursor = System.Windows.Forms.Cursors.Cross;
            }
            // A hit element leads to select, drag or link handling. No hit falls to the
            // rubber-band branch at the end.
            if (m_nCurSvgId[indexPen] >= 0)
            {
                // Kind 0, or kind 5 while the rotation centre can't move, selects the element and
                // ends in STATE_PAN.
                if (((int)m_nCurCursorType[indexPen] == 0)
                    || (m_nCurCursorType[indexPen] ==
                    (SvgElement.PointPosition)5 && !m_bCanMoveRotateCenter))
                {
                    // selected an object
                    SvgElement element =
                        m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                    SvgElement.SvgElementType type = element.getElementType();
                    // The property grid shows the pressed element even when it was already
                    // selected.
                    m_mainForm.toolBox.traceProperty1.propertyGrid1.SelectedObject =
                        element;
                    // Multimedia Control
                    if (m_MultiMediaPlayer.IsPlaying()
                        && m_MultiMediaPlayer.GetAttachedElement() != element)
                    {
                        m_MultiMediaPlayer.Cleanup();
                        m_MultiMediaPlayer.panelMediaController.Visible = false;
                    }
                    if (m_FlashPlayer.axShockwaveFlash1.Movie != null)
                    {
                        // A Flash player whose Movie string is longer than four characters is
                        // stopped and replaced by a new instance, configured with the menu off and
                        // ScaleMode 0 as at the other replacement sites.
                        if (m_FlashPlayer.axShockwaveFlash1.Movie.Length > 4)
                        {
                            m_FlashPlayer.axShockwaveFlash1.Stop();
                            m_FlashPlayer.axShockwaveFlash1.Dispose();
                            m_FlashPlayer.Dispose();
                            m_FlashPlayer = new m_FlashPlayer();
                            m_FlashPlayer.axShockwaveFlash1.Menu = false;
                            m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                        }
                    }
                    // multimedia operation
                    if (element.GetVoice().Length > 5)
                    {
                        // AV is being played
                        string m_strSoundNarrationTmpPath = element.GetVoice();
                        // A voice string longer than five characters is treated as a narration
                        // path. If that file is missing, the part from the last backslash onward
                        // is appended to m_strPathTBK and tried instead.
                        string destFile = m_strSoundNarrationTmpPath;
                        if (!File.Exists(m_strSoundNarrationTmpPath))
                        {
                            // A path with no backslash makes LastIndexOf return -1, and Substring
                            // then throws; the catch turns that, like any failure here, into an
                            // empty destFile.
                            try
                            {
                                destFile = m_strSoundNarrationTmpPath.Substring(
                                    m_strSoundNarrationTmpPath.LastIndexOf(@"\"));
                                destFile = m_mainForm.m_strPathTBK + @"\" + destFile;
                                if (!File.Exists(destFile))
                                {
                                    destFile = "";
                                }
                            }
                            catch (Exception)
                            {
                                destFile = "";
                            }
                        }
                        // An empty destFile means no playable file was found, so nothing is played
                        // and the element is still selected below.
                        if (destFile.Length > 0)
                        {
                            if (File.Exists(destFile))
                            {
                                // Stop and start times are parsed with localFormatProvider. The
                                // start time is applied only after Command(1) and a 10 ms pause,
                                // after the stop time has been set.
                                m_MultiMediaPlayer.Setup(destFile);
                                m_MultiMediaPlayer.SetStopTime(
                                    MainForm.ParseFloat(element.GetVoiceStop(),
                                    MainForm.localFormatProvider));
                                m_MultiMediaPlayer.Command(1);
                                Thread.Sleep(10);
                                m_MultiMediaPlayer.SetStartTime(
                                    MainForm.ParseFloat(element.GetVoiceStart(),
                                    MainForm.localFormatProvider));
                            }
                        }
                    }
                    else
                    {   //无对白音频才能跳转
                        // Links are followed only outside multi-select mode, so a press with
                        // several elements selectable never changes page.
                        if (!m_mainForm.m_bMultiSel)
                        {
                            string source = element.GetLinkTarget();
                            int index = -1;
                            // The target is matched by suffix against each page's root Id, and the
                            // first page in list order wins. For example, "PAGE#p3" matches a page
                            // whose root Id is "p3".
                            if (source.StartsWith("PAGE#"))
                            {
                                for (int i = 0; i < m_docTraceBook.m_SvgList.Count; i++)
                                {
                                    if (source.EndsWith(((SvgDoc)m_docTraceBook.
                                        m_SvgList[i]).GetSvgRoot().Id))
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                // A link to the current page is not followed, and the press falls
                                // through to ordinary selection.
                                if (index >= 0 && index != m_mainForm.m_nIndexSvg)
                                {
                                    //throw current selection
                                    ResetSelectObjects(indexPen);
                                    // Media is stopped and the Flash player recreated before the
                                    // page index changes, so nothing from the old page keeps
                                    // playing.
                                    m_MultiMediaPlayer.Cleanup();
                                    m_MultiMediaPlayer.panelMediaController.Visible
                                        = false;
                                    m_FlashPlayer.axShockwaveFlash1.Stop();
                                    m_FlashPlayer.axShockwaveFlash1.Dispose();
                                    m_FlashPlayer.Dispose();
                                    m_FlashPlayer = new m_FlashPlayer();
                                    m_FlashPlayer.axShockwaveFlash1.Menu = false;
                                    m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                                    // The main form and the document are given the same page
                                    // index, then the toolbox is brought in line with it. Button 0
                                    // is enabled unless this is the first page, and button 1 only
                                    // when the new page has content.
                                    m_mainForm.m_nIndexSvg = index;
                                    m_docTraceBook.SetCurSvg(index);
                                    m_mainForm.toolBox.SelectTabItem(2, index);
                                    m_mainForm.toolBox.EnableButton(0, index != 0);
                                    if (m_docTraceBook.IsCurEmptySvgDocument())
                                    {
                                        m_mainForm.toolBox.EnableButton(1, false);
                                    }
                                    else
                                    {
                                        m_mainForm.toolBox.EnableButton(1, true);
                                    }
                                    this.Invalidate();
                                    m_mainForm.SetButtonFontAttribute(
                                        false, // bBold
                                        false); // bItalic                                    
                                    // Returns with the view state still idle, so a page jump
                                    // starts no drag.
                                    return;
                                }
                                else if (index == -1)
                                {
                                    // An unmatched PAGE# target is cleared on the element, so
                                    // later presses no longer try to jump.
                                    element.Target = "";
                                }
                            }
                        }
                    }
                    // An element that is already selected is left as it is. Otherwise it is added
                    // to the selection, and in single-select mode the document flags and the list
                    // are cleared first. Copy, cut and delete are then enabled and the panel is
                    // repainted.
                    if (!m_lstSelSvgID[indexPen].Contains(m_nCurSvgId[indexPen]))
                    {
                        if (!m_mainForm.m_bMultiSel)
                        {
                            m_docTraceBook.ResetSvgSelectFlag(indexPen);
                            m_lstSelSvgID[indexPen].Clear();
                        }
                        m_lstSelSvgID[indexPen].Add(m_nCurSvgId[indexPen]);
                        m_bSelAllFlag = false;
                        element.m_bSelected = true;
                        m_mainForm.tbUpCopy_new.Enabled = true;
                        m_mainForm.tbUpCut_new.Enabled = true;
                        m_mainForm.tbUpDel_new.Enabled = true;
                        m_mainForm.menuItem_Edit_Copy.Enabled = true;
                        m_mainForm.menuItem_Edit_Cut.Enabled = true;
                        m_mainForm.menuItem_Edit_Delete.Enabled = true;
                        this.Refresh();
                    }
                    // set font family of acetext
                    if (type == SvgElement.SvgElementType.typeTSpan)
                    {
                        // The TSpan's child is read as an SvgTSpan. Its bold, italic, family and
                        // size are copied to the font controls, with font updates off while the
                        // boxes are set. The document's current font family is also set here.
                        SvgTSpan span = (SvgTSpan)element.getChild();
                        if (span != null)
                        {
                            m_mainForm.SetButtonFontAttribute(
                               span.tspanFont.Bold,
                               span.tspanFont.Italic);
                            m_mainForm.EnableFontUpdate(false);
                            m_mainForm.comboBoxFont.Text =
                                span.tspanFont.FontFamily.Name;
                            m_docTraceBook.m_FontFamily =
                                new FontFamily(span.tspanFont.FontFamily.Name);
                            m_mainForm.comboBoxFontSize.Text =
                                span.nFontSize.ToString(
                                MainForm.localFormatProvider);
                            m_mainForm.EnableFontUpdate(true);
                        }
                    }
                    else if (type == SvgElement.SvgElementType.typeAceText)
                    {
                        // For AceText the first TSpan child supplies the font, with its size
                        // truncated to an integer. The loop stops when that child has no span, and
                        // this path leaves the document's font family unchanged.
                        for (SvgElement item = element.getChild(); item != null;
                            item = item.getNext())
                        {
                            if (item.getElementType() ==
                                SvgElement.SvgElementType.typeTSpan)
                            {
                                SvgTSpan span = (SvgTSpan)item.getChild();
                                if (span == null)
                                {
                                    break;
                                }
                                m_mainForm.SetButtonFontAttribute(
                                   span.tspanFont.Bold,
                                   span.tspanFont.Italic);
                                m_mainForm.EnableFontUpdate(false);
                                m_mainForm.comboBoxFont.Text =
                                    span.tspanFont.FontFamily.Name;
                                m_mainForm.comboBoxFontSize.Text =
                                    ((int)span.tspanFont.Size).ToString(
                                    MainForm.localFormatProvider);
                                m_mainForm.EnableFontUpdate(true);
                                break;
                            }
                        }
                    }
                    // A snapshot of the document state is raised before the pan begins.
                    element.raiseSnapshotEvent();
                    //From Table
                    if (m_lstSelSvgID[indexPen].Count == 1)
                    {
                        // With exactly one element selected and it being a table in merge mode,
                        // the press point becomes the table's start point.
                        SvgElement svgele = m_docTraceBook.m_svg.GetSvgElement((int)
                            m_lstSelSvgID[indexPen][0]);
                        if (svgele.getElementName() == "Table")
                        {
                            SvgTable t = (SvgTable)svgele;
                            if (t.m_bMerge)
                                t.SvgSetStartPoint(point);
                        }
                    }
                    if (m_lstSelSvgID[indexPen].Count == 1)
                    {
                        SvgElement svgele =
                            m_docTraceBook.m_svg.GetSvgElement((int)
                            m_lstSelSvgID[indexPen][0]);

                        if (svgele.getElementName() == "Table")
                        {
                            SvgTable t = (SvgTable)svgele;
                            if (t.m_bMerge)
                                t.SvgSetStartPoint(point);
                        }
                    }
                    // The element press ends in STATE_PAN, with the selection and controls already
                    // updated.
                    m_ViewState[indexPen] = OperationMode.STATE_PAN;
                    return;
                }
                else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)1)
                {
                    // after m_svg.SearchCursorPos()
                    SvgElement svgele =
                        m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                    // save current svg doc state
                    svgele.raiseSnapshotEvent();
                    // Rotation starts after the snapshot; m_bTransShape is cleared for this pen.
                    m_ViewState[indexPen] = OperationMode.STATE_ROTATE;
                    m_bTransShape[indexPen] = false;
                    return;
                }
                else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)2)
                {
                    SvgElement svgele =
                        m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                    // save current svg doc state
                    svgele.raiseSnapshotEvent();
                    // Stretching starts after the snapshot; m_bTransShape is cleared, as for
                    // rotation.
                    m_ViewState[indexPen] = OperationMode.STATE_STRETCH;
                    m_bTransShape[indexPen] = false;
                    return;
                }
                else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)3)
                {
                    SvgElement svgele =
                        m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                    // get link target
                    string source = svgele.GetLinkTarget();
                    // Kind 3 follows a PAGE# link by the same suffix match as above, but makes no
                    // selection change except through a page switch.
                    int index = -1;
                    if (source.StartsWith("PAGE#"))
                    {
                        for (int i = 0; i < m_docTraceBook.m_SvgList.Count; i++)
                        {
                            if (source.EndsWith(((SvgDoc)m_docTraceBook.
                                m_SvgList[i]).GetSvgRoot().Id))
                            {
                                index = i;
                                break;
                            }
                        }
                        // On a switch to another page the selection is dropped and the players are
                        // reset. Index, toolbox and buttons are updated as in the select branch,
                        // but the font buttons are not reset here.
                        if (index >= 0 && index != m_mainForm.m_nIndexSvg)
                        {
                            //throw current selection
                            ResetSelectObjects(indexPen);
                            m_MultiMediaPlayer.Cleanup();
                            m_MultiMediaPlayer.panelMediaController.Visible = false;
                            m_FlashPlayer.axShockwaveFlash1.Stop();
                            m_FlashPlayer.axShockwaveFlash1.Dispose();
                            m_FlashPlayer.Dispose();
                            m_FlashPlayer = new m_FlashPlayer();
                            m_FlashPlayer.axShockwaveFlash1.Menu = false;
                            m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;

                            m_mainForm.m_nIndexSvg = index;
                            m_docTraceBook.SetCurSvg(index);
                            m_mainForm.toolBox.SelectTabItem(2, index);
                            m_mainForm.toolBox.EnableButton(0, index != 0);
                            if (m_docTraceBook.IsCurEmptySvgDocument())
                            {
                                m_mainForm.toolBox.EnableButton(1, false);
                            }
                            else
                            {
                                m_mainForm.toolBox.EnableButton(1, true);
                            }
                            this.Invalidate();
                            return;
                        }
                        else if (index == -1)
                        {
                            // An unmatched PAGE# target is cleared and the press ends with the
                            // view state idle.
                            svgele.Target = "";
                            return;
                        }
                    }
                    else
                    {
                        // For a link that is not a page link, only the press time is stored. A
                        // PAGE# link to the current page stores nothing and also leaves the state
                        // idle.
                        TimeMouseDown = Environment.TickCount;
                    }
                }
                else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)4)
                {
                    // Kind 4 stores the element id for the context menu, raises the popup flag and
                    // records the press time. It changes no view state.
                    m_nContextMenuSvgElementId = m_nCurSvgId[indexPen];
                    bPopupMenu = true;
                    TimeMouseDown = Environment.TickCount;
                    return;
                }
                else if (m_nCurCursorType[indexPen] ==
                    (SvgElement.PointPosition)5)
                {
                    // The rotation centre is dragged only when m_bCanMoveRotateCenter is set;
                    // otherwise kind 5 took the select branch above.
                    m_ViewState[indexPen] = OperationMode.STATE_ROTATECENTER;
                    return;
                }

                else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)7)
                {
                    // A horizontal resize starts; no snapshot is raised on this path.
                    m_ViewState[indexPen] = OperationMode.STATE_SIZEWE;
                    return;
                }
                else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)8)
                {
                    // A vertical resize starts, likewise without a snapshot.
                    m_ViewState[indexPen] = OperationMode.STATE_SIZENS;
                    return;
                }
                else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)12)
                {
                    this.Cursor = System.Windows.Forms.Cursors.Cross;
                    // Kind 12 starts a math-tool drag with m_PressPos 1 and the press point
                    // stored. Kind 13 below does the same with m_PressPos 2.
                    m_ViewState[indexPen] = OperationMode.STATE_MATHTOOL;
                    m_bProtractorDown = true;
                    m_PressPos = 1;
                    m_PressPoint = point;
                    return;
                }
                else if (m_nCurCursorType[indexPen] == (SvgElement.PointPosition)13)
                {
                    m_PressPos = 2;
                    this.Cursor = System.Windows.Forms.Cursors.Cross;
                    m_ViewState[indexPen] = OperationMode.STATE_MATHTOOL;
                    m_bProtractorDown = true;
                    m_PressPoint = point;
                    return;
                }
            }
            else //rubber band
            {
                // In ramble mode a press on empty space starts panning and keeps the current
                // selection and players as they are.
                if (m_lstSelSvgID[indexPen].Count >= 0 &&
                    m_mainForm.m_bRamble)
                {
                    m_ViewState[indexPen] = OperationMode.STATE_PAN;
                    return;
                }
                // perform some kind of multimedia operation
                if (m_MultiMediaPlayer.IsPlaying() &&
                    m_MultiMediaPlayer.PauseAndCaptureImage())
                {
                    // When a playing clip pauses and captures a frame, that frame is saved as JPEG
                    // into a memory stream. The stream has an initial capacity of (1 << 20) / 2 =
                    // 524288 bytes and is rewound before reading. The captured image is disposed,
                    // and a new image read from the stream is added at the attached element's
                    // centre.
                    Image img = m_MultiMediaPlayer.GetCapturedImage();
                    if (img != null)
                    {
                        MemoryStream m = new MemoryStream((1 << 20) / 2);
                        img.Save(m, ImageFormat.Jpeg);
                        m.Position = 0;
                        img.Dispose();
                        SvgElement element = m_MultiMediaPlayer.GetAttachedElement();
                        // add svg image element
                        m_docTraceBook.DocAddSvgImageEle(Image.FromStream(m),
                            element.m_nXCenter, element.m_nYCenter);
                        this.Refresh();
                    }
                }
                // Outside ramble mode every empty-space press stops the multimedia player, hides
                // its controller and replaces the Flash player.
                m_MultiMediaPlayer.Cleanup();
                m_MultiMediaPlayer.panelMediaController.Visible = false;
                m_FlashPlayer.axShockwaveFlash1.Stop();
                m_FlashPlayer.axShockwaveFlash1.Dispose();
                m_FlashPlayer.Dispose();
                m_FlashPlayer = new m_FlashPlayer();
                m_FlashPlayer.axShockwaveFlash1.Menu = false;
                m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                // reset selected flag
                bool bNeedRefresh = false;
                // Whether a repaint is needed is decided before the list is cleared, so a press
                // that deselects nothing avoids a refresh.
                if (m_lstSelSvgID[indexPen].Count > 0)
                {
                    bNeedRefresh = true;
                }
                m_mainForm.tbUpCopy_new.Enabled = false;
                m_mainForm.tbUpCut_new.Enabled = false;
                m_mainForm.tbUpDel_new.Enabled = false;
                m_mainForm.menuItem_Edit_Copy.Enabled = false;
                m_mainForm.menuItem_Edit_Cut.Enabled = false;
                m_mainForm.menuItem_Edit_Delete.Enabled = false;
                // Clears the document's select flags and the pen's id list together, and turns off
                // copy, cut and delete, since nothing stays selected.
                m_docTraceBook.ResetSvgSelectFlag(indexPen);
                m_lstSelSvgID[indexPen].Clear();
                // Stores the press point as the corner of the rubber band and enters STATE_SELECT.
                m_ptSelStart[indexPen] = point;
                m_ViewState[indexPen] = OperationMode.STATE_SELECT;
                if (bNeedRefresh)
                {
                    this.Refresh();
                }
            }
        }
    }
}
