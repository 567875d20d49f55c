/*
 * Implements the main window's clipboard, context-menu and printing commands. Copying page
 * elements puts a private clipboard format holding each element's XML, prefixed by '@', followed
 * by the selection's top-left corner. Pasting splits that string, adds the elements again and
 * shifts them by the distance from that corner to the context-menu point, recording one undo step.
 * Pasting also accepts rich or plain text into the text box, metafile pictures, GIF and bitmap
 * images. The context menu's popup handler rebuilds which items are enabled from the current
 * selection, the clipboard and the OCR state. Print makes a fresh PrintDocument whose page handler
 * renders one page per call, from fromPage up to toPage.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections;
using System.IO;

using System.Drawing.Printing;
using FenmeNo.BBT.Client.UI;

namespace TraceBook
{
    public partial class MainForm : Form, IMainForm
    {
        /// <summary>
        /// 从选中的svg库中复制图素
        /// </summary>
        void copySelSvgs()
        {
            // Only selection list 0 and document state 0 are read here, the same index that
            // cutSelSvgs passes on for deletion.
            int nTemp = 0;
            // While the text box is in use, the copy is its selected text as plain text and page
            // elements are left out. SetDataObject with true keeps that data after the application
            // exits.
            if (richTextBoxEx.richTextBox1.Visible)
            {
                string strData = richTextBoxEx.richTextBox1.SelectedText;
                Clipboard.SetDataObject(strData, true);
                return; ;
            }
            string strMyData = "";
            // Elements are collected only in the transform-shape state. In any other state an
            // empty string is still put on the clipboard, and pasteSelSvgs adds nothing for it
            // because it is 10 characters or fewer.
            if (traceBookDoc.m_eDocState[nTemp] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
            {
                int nModCount = tracePanel.m_lstSelSvgID[nTemp].Count;
                if (nModCount > 0)
                {
                    // Running minimum of the selection's left and top edges. It starts at 2000, so
                    // if every element lies beyond 2000 the corner stays at 2000.
                    float fOrgX = 2000;
                    float fOrgY = 2000;
                    for (int i = 0; i < nModCount; i++)
                    {
                        SVGLib.SvgElement pSvgElemTmp = traceBookDoc.m_svg.GetSvgElement(
                            (int)tracePanel.m_lstSelSvgID[nTemp][i]);
                        // Tool elements are neither copied nor counted toward the corner.
                        if (!pSvgElemTmp.IsTool)
                        {
                            // An element's left edge is its centre minus half its bounding width,
                            // plus its pending translation when it has been moved: centre 300,
                            // width 100 and translation 20 give 270.
                            if (fOrgX > pSvgElemTmp.m_nXCenter - pSvgElemTmp.m_rectBounding.Width / 2
                                + (pSvgElemTmp.m_bTranslated ? pSvgElemTmp.m_nXTranslateDist : 0))
                            {
                                fOrgX = pSvgElemTmp.m_nXCenter-pSvgElemTmp.m_rectBounding.Width/2
                                           + (pSvgElemTmp.m_bTranslated? pSvgElemTmp.m_nXTranslateDist:0);
                            }
                            if (fOrgY > pSvgElemTmp.m_nYCenter - pSvgElemTmp.m_rectBounding.Height / 2
                                + (pSvgElemTmp.m_bTranslated ? pSvgElemTmp.m_nYTranslateDist : 0))
                            {
                                fOrgY = pSvgElemTmp.m_nYCenter-pSvgElemTmp.m_rectBounding.Height/2
                                        + (pSvgElemTmp.m_bTranslated ? pSvgElemTmp.m_nYTranslateDist : 0);
                            }
                            // Each XML piece is prefixed with '@', so the final string reads
                            // '@xml1@xml2@x,y', and splitting it yields an empty first piece.
                            strMyData += "@" + pSvgElemTmp.GetXML();
                        }
                    }
                    // The corner is written with localFormatProvider, the same provider
                    // pasteSelSvgs parses with, so the decimal separator matches.
                    strMyData += "@" + fOrgX.ToString(localFormatProvider)
                                 + "," + fOrgY.ToString(localFormatProvider);
                }
            }
           
                // Putting the string under a custom format name is what lets pasteSelSvgs tell it
                // apart from text and images.
                DataObject data = new DataObject();
                data.SetData("FenmeNo", strMyData);
                Clipboard.SetDataObject(data);
           
        }
        /// <summary>
        /// Reads a handle from the Win32 clipboard and wraps it in a Metafile, returning null when
        /// no such data is present. deleteEmf is false, so disposing the Metafile does not free the
        /// clipboard's handle.
        /// </summary>
        private Image getImageFromClipboard()
        {
            OpenClipboard(IntPtr.Zero);

            IntPtr MetaFileHandle = (IntPtr)GetClipboardData(14);
            Metafile meta = null;
            if (MetaFileHandle != IntPtr.Zero)
            {
                meta = new Metafile(MetaFileHandle, false);
            }
            // The clipboard is closed on both paths, including when no data came back, because
            // other programs cannot open it while it stays open.
            CloseClipboard();
            return meta;
        }
        /// <summary>
        /// 从粘贴板中向SVG库中粘贴图素
        /// </summary>
        void pasteSelSvgs()
        {
            // The data object is kept in m_dataClipboard, which contextMenu1_Popup also
            // overwrites.
            m_dataClipboard = Clipboard.GetDataObject();
            // During text-box editing, only text is pasted, through the rich text box's own Paste;
            // any other format is ignored.
            if (richTextBoxEx.richTextBox1.Visible)
            {
                if (m_dataClipboard.GetDataPresent(DataFormats.Text))
                {
                    richTextBoxEx.richTextBox1.Paste();
                }
                return;
            }
            // Taken before anything is added, so the end of the method can tell whether this paste
            // made an empty page non-empty.
            bool isCanvasEmpty = traceBookDoc.IsCurEmptySvgDocument();
            if ( m_dataClipboard != null)
            {
                // Formats are tried in a fixed order, and the first match wins when several are
                // present: the private element format, then rich text with text, a metafile
                // picture, plain text, GIF and bitmap.
                if (m_dataClipboard.GetDataPresent("FenmeNo"))
                {
                    string strName = (string)m_dataClipboard.GetData("FenmeNo");
                    // Strings of 10 or fewer characters add nothing; this covers the empty string
                    // stored when copying outside the transform state.
                    if (strName != null && strName.Length > 10)
                    {
                        // Pasted elements are placed relative to the last context-menu point.
                        Point pt = traceBookDoc.m_ptCntMenu;
                        string[] strNameList = strName.Split(new Char[] { '@' });
                        string[] strLocation = strNameList[strNameList.Length - 1].Split(new Char[] { ',' });
                        float fRecX = ParseFloat(strLocation[0], localFormatProvider);
                        float fRecY = ParseFloat(strLocation[1], localFormatProvider);
                        SVGLib.SvgElement svgElement = null;
                        ArrayList arrLstDrag = new ArrayList();
                        // The last piece is the corner, so the loop stops before it. The empty
                        // first piece fails the length test, and pieces for which AddElement
                        // returns null are dropped.
                        for (int i = 0; i < strNameList.Length - 1; i++)
                        {
                            if (strNameList[i] != null && strNameList[i].Length > 0)
                            {
                                svgElement = traceBookDoc.m_svg.AddElement(strNameList[i]);
                                if (svgElement != null)
                                {
                                    arrLstDrag.Add(svgElement);
                                }
                            }
                        }
                        // Each element is shifted by the menu point minus the copied corner, so
                        // the selection's top-left lands on the point. For example, corner (120,
                        // 80) and point (400, 300) give a shift of (280, 220). Casting to int
                        // truncates a fractional corner.
                        for (int i = 0; i < arrLstDrag.Count; i++)
                        {
                            ((SVGLib.SvgElement)arrLstDrag[i]).SvgPan(pt.X - (int)fRecX,
                                                                    pt.Y - (int)fRecY);
                            ((SVGLib.SvgElement)arrLstDrag[i]).SvgEnd();
                        }
                        traceBookDoc.m_bIsDirty = true;
                        // One undo entry covers the whole paste and holds the internal id of every
                        // added element, so undo can take them back together.
                        ArrayList arrLstId = new ArrayList(arrLstDrag.Count);
                        for (int i = 0; i < arrLstDrag.Count; i++)
                        {
                            arrLstId.Add(((SVGLib.SvgElement)arrLstDrag[i]).getInternalId());
                        }
                        traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd,
                                                      traceBookDoc.m_nSvgIndex, arrLstId);
                    }
                    tracePanel.Refresh();
                    MakeThumbnailImage();
                }
                else if (m_dataClipboard.GetDataPresent(DataFormats.Rtf) &&
                        m_dataClipboard.GetDataPresent(DataFormats.Text))
                {
                    // Rich text is checked before plain text so that its formatting survives. The
                    // text box is reset to a new text (id -1) with 100 pixels inside its border on
                    // each axis, then filled by the control's own Paste.
                    traceBookDoc.m_bIsDirty = true;
                    richTextBoxEx.m_nSvgTextID = -1;
                    richTextBoxEx.Width = 100 + 2 * richTextBoxEx.BORDER;
                    richTextBoxEx.Height = 100 + 2 * richTextBoxEx.BORDER;
                    richTextBoxEx.SetBordeRect();
                    richTextBoxEx.richTextBox1.Paste();
                    richTextBoxEx.Visible = true;
                    richTextBoxEx.richTextBox1.Focus();
                    richTextBoxEx.Show();
                }
                else if (m_dataClipboard.GetDataPresent(DataFormats.MetafilePict))
                {
                    // A metafile picture is converted to an EMF file in the startup folder and
                    // added as an image element. An error while adding it is shown in a message
                    // box, and the page is refreshed anyway.
                    string fatherPath = Application.StartupPath;
                    string tempPath = fatherPath + "\\clipboard.emf";
                    if (convertClipBoard(tracePanel.Handle,tempPath))
                    {
                        traceBookDoc.m_bIsDirty = true;
                        try
                        {
                            traceBookDoc.DocAddSvgImageEle(tempPath);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        tracePanel.Refresh();
                        MakeThumbnailImage();
                    }
                }
                else if (m_dataClipboard.GetDataPresent(DataFormats.Text))
                {
                    // Plain text is placed in the text box, and the document's current font and
                    // first stroke colour are applied as its selection format.
                    traceBookDoc.m_bIsDirty = true;
                    richTextBoxEx.m_nSvgTextID = -1;
                    richTextBoxEx.Width = 100 + 2 * richTextBoxEx.BORDER;
                    richTextBoxEx.Height = 100 + 2 * richTextBoxEx.BORDER;
                    richTextBoxEx.SetBordeRect();
                    richTextBoxEx.richTextBox1.Text = (string)m_dataClipboard.GetData(DataFormats.Text);
                    richTextBoxEx.richTextBox1.SelectionFont = new Font(
                        traceBookDoc.m_FontFamily, traceBookDoc.m_nFontSize, traceBookDoc.m_nFontStyle);
                    richTextBoxEx.richTextBox1.SelectionColor = traceBookDoc.m_colorStroke[0];
                    richTextBoxEx.Visible = true;
                    richTextBoxEx.richTextBox1.Focus();
                    richTextBoxEx.Show();
                }
                else if (m_dataClipboard.GetDataPresent("GIF"))
                {
                    // GIF data is read from the clipboard as a stream and added as an image
                    // element directly.
                    traceBookDoc.m_bIsDirty = true;
                    traceBookDoc.DocAddSvgImageEle(
                        Image.FromStream((Stream)m_dataClipboard.GetData("GIF")));
                    tracePanel.Refresh();
                    MakeThumbnailImage();
                }
                else if (m_dataClipboard.GetDataPresent(DataFormats.Bitmap))
                {
                    traceBookDoc.m_bIsDirty = true;
                    MemoryStream memorystream = new MemoryStream(524288);
                    // The clipboard may hand back either a Bitmap or a MemoryStream, and the
                    // runtime type name decides which path is taken.
                    object o = m_dataClipboard.GetData(DataFormats.Bitmap);
                    string fullName = o.GetType().FullName;
                    if (fullName.EndsWith("System.Drawing.Bitmap") == true)
                    {
                        System.Drawing.Bitmap mybitmap = (System.Drawing.Bitmap)o;
                        // The bitmap is re-encoded as PNG into memory and rewound to position 0,
                        // so Image.FromStream reads from the start. The stream is left open
                        // because an image made by FromStream needs its stream for as long as the
                        // image lives.
                        mybitmap.Save(memorystream, System.Drawing.Imaging.ImageFormat.Png);
                        mybitmap.Dispose();
                        memorystream.Position = 0;
                        traceBookDoc.DocAddSvgImageEle(
                            Image.FromStream(memorystream));
                        
                    }
                    else
                    {
                        // Otherwise the data is taken as a MemoryStream and decoded into a new
                        // Bitmap.
                        MemoryStream ms = (MemoryStream)m_dataClipboard.GetData(DataFormats.Bitmap);
                        Image myImage = new Bitmap(ms);
                        traceBookDoc.DocAddSvgImageEle(myImage);
                    }
                    tracePanel.Refresh();
                    MakeThumbnailImage();
                }
                else if (!m_dataClipboard.GetDataPresent(DataFormats.EnhancedMetafile))
                {
                    // When no known format matches and no enhanced metafile is present, the
                    // clipboard is cleaned up and nothing else happens. With an enhanced metafile,
                    // the method falls through to the refresh below without adding an element in
                    // this branch.
                    cleanupClipboard();
                    return;
                }
                // If the page was empty before this paste and now holds elements, toolbox button 1
                // and the next-page menu item are enabled.
                if (isCanvasEmpty && !traceBookDoc.IsCurEmptySvgDocument())
                {
                    toolBox.EnableButton(1, true);
                    menuItem_View_NextPage.Enabled = true;
                }
                tracePanel.Refresh();
            }
        }
        /// <summary>
        /// 剪切选定的图素
        /// </summary>
        void cutSelSvgs()
        {
            // Copy runs first, so the clipboard holds the selection before delSelSvgs removes
            // selection index 0.
            copySelSvgs();
            int nPageNo = 0;
            delSelSvgs(nPageNo);
        }
        /// <summary>
        /// Builds an EMF whose reference device comes from the panel's window. It then draws into
        /// it every visible element in selection lists 0 to 3.
        /// </summary>
        private System.Drawing.Image getImage()
        {
            Graphics gRef = Graphics.FromHwnd(tracePanel.Handle);
            IntPtr hdcRef = gRef.GetHdc();
            Image bm = new System.Drawing.Imaging.Metafile(hdcRef,
                System.Drawing.Imaging.EmfType.EmfOnly);
            gRef.ReleaseHdc(hdcRef);
            gRef.Dispose();
            Graphics g = Graphics.FromImage(bm);
            for (int j = 0; j < 4; j++)
            {
                for (int i = 0; i < tracePanel.m_lstSelSvgID[j].Count; i++)
                {
                    SVGLib.SvgElement element = traceBookDoc.m_svg.GetSvgElement(
                        (int)tracePanel.m_lstSelSvgID[j][i]);
                    if (element.m_bVisible)
                    {
                        element.DrawShape(g);
                    }
                }
            }
            g.Dispose();
            return bm;
        }
        void contextMenuT_Popup(object sender, EventArgs e)
        {
            // Deleting a page is offered only while the book has more than one page.
            if (m_nTotalSvg <= 1)
            {
                contextMenuTMK_DelPage.Enabled = false;
            }
            else
            {
                contextMenuTMK_DelPage.Enabled = true;
            }
        }
        private void menuItem_Click(object sender, EventArgs e)
        {

        }
        private void contextMenu1_Popup(object sender, EventArgs e)
        {
            // Drag-copy starts unchecked. Each non-null selected element across all four lists
            // overwrites the check and m_bDragCopy, so the last element visited decides them.
            menuItemCntDragCopy.Checked = false;
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < tracePanel.m_lstSelSvgID[i].Count; j++)
                {
                    SVGLib.SvgElement svgElement = traceBookDoc.m_svg.GetSvgElement(
                        (int)tracePanel.m_lstSelSvgID[i][j]);
                    if (svgElement != null)
                    {
                        menuItemCntDragCopy.Checked = svgElement.m_bSvgDragCopy;
                        m_bDragCopy = svgElement.m_bSvgDragCopy;
                        // Flash and text elements hide the colour, fill, opacity and pen-width
                        // items. As with drag-copy, the last selected element decides.
                        if (svgElement.getElementType() == SVGLib.SvgElement.SvgElementType.typeFlash ||
                            svgElement.getElementType() == SVGLib.SvgElement.SvgElementType.typeText ||
                            svgElement.getElementType() == SVGLib.SvgElement.SvgElementType.typeText)
                        {
                            menuItem7.Visible = false;
                            menuItem_CurrentColor.Visible = false;
                            menuItem_CurrentFillColor.Visible = false;
                            menuItem_Opacity.Visible = false;
                            menuItem_PenWidth.Visible = false;
                        }
                        else
                        {
                            menuItem7.Visible = true;
                            menuItem_CurrentColor.Visible = true;
                            menuItem_CurrentFillColor.Visible = true;
                            menuItem_Opacity.Visible = true;
                            menuItem_PenWidth.Visible = true;
                        }
                    }
                     
                    
                    }
                
            }
            int nTemp = 0;
            // Removes the three OCR candidates and the separator that the previous popup inserted
            // at the top, so they don't pile up. bAddOCRItem records whether they are there.
            if (bAddOCRItem)
            {
                bAddOCRItem = false;
                contextMenu1.MenuItems.RemoveAt(0);
                contextMenu1.MenuItems.RemoveAt(0);
                contextMenu1.MenuItems.RemoveAt(0);
                contextMenu1.MenuItems.RemoveAt(0);
            }
            try
            {
                menuItemLockText.Checked = false;
                // The lock check shows an element's lock state only when exactly one element is
                // selected; with several selected it stays unchecked.
                if (tracePanel.m_lstSelSvgID[nTemp].Count == 1)
                {
                    menuItemLockText.Checked = traceBookDoc.m_svg.GetSvgElement(
                        (int)tracePanel.m_lstSelSvgID[nTemp][0]).IsLocked;
                }
                // Drag-copy is turned off when nothing is selected or when the single selection is
                // locked.
                if (menuItemLockText.Checked || tracePanel.m_lstSelSvgID[nTemp].Count <= 0) //锁定状态下不能手工拖动复制
                {
                    menuItemCntDragCopy.Enabled = false;
                    menuItemCntDragCopy.Checked = false;
                }
                else
                {
                    menuItemCntDragCopy.Enabled = true;
                }
                // Candidates are offered only while OCR results are shown, OCR is available and at
                // least one element is selected.
                if (tracePanel.bShowOcrResult && m_bHasOCR && tracePanel.m_lstSelSvgID[nTemp].Count >= 1)
                {
                    string[] astrOcrResult = tracePanel.getOcrElementResult(3);
                    if (astrOcrResult != null)
                    {
                        // If fewer than three candidates come back, the indexing throws before any
                        // item is added. The empty catch then leaves the menu and bAddOCRItem
                        // unchanged.
                        MenuItem menuCand0 = new MenuItem(astrOcrResult[0]);
                        menuCand0.Click += new EventHandler(this.menuItem_Click);
                        MenuItem menuCand1 = new MenuItem(astrOcrResult[1]);
                        menuCand1.Click += new EventHandler(this.menuItem_Click);
                        MenuItem menuCand2 = new MenuItem(astrOcrResult[2]);
                        menuCand2.Click += new EventHandler(this.menuItem_Click);
                        MenuItem menuSep = new MenuItem("-");
                        contextMenu1.MenuItems.Add(0, menuCand0);
                        contextMenu1.MenuItems.Add(1, menuCand1);
                        contextMenu1.MenuItems.Add(2, menuCand2);
                        contextMenu1.MenuItems.Add(3, menuSep);
                        bAddOCRItem = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Every edit, arrange and page command is disabled first. Each is enabled again only
            // where a check below allows it, so the early return leaves the selection commands
            // off.
            menuItemCntCut.Enabled = false;
            menuItemCntCopy.Enabled = false;
            menuItemCntPaste.Enabled = false;
            menuItemCntDel.Enabled = false;
            tbUpPast_new.Enabled = false;
            menuItem_Edit_Cut.Enabled = false;
            menuItem_Edit_Copy.Enabled = false;
            menuItem_Edit_Paste.Enabled = false;
            menuItem_Edit_Delete.Enabled = false;

            menuItem_Draw_Merge.Enabled = false;
            menuItem_Draw_CancelMerge.Enabled = false;
            menuItem_Draw_Sort_SetTopLevel.Enabled = false;
            menuItem_Draw_Sort_SetBottomLevel.Enabled = false;
            menuItem_Draw_Sort_LevelUp.Enabled = false;
            menuItem_Draw_Sort_CancelSetBk.Enabled = false;
            menuItem_Draw_Sort_SetBk.Enabled = false;
            menuItem_Draw_Sort_LevelDown.Enabled = false;
            menuItemCntMerge.Enabled = false;
            menuItemCntCancelMerge.Enabled = false;
            menuItemCntBottomLevel.Enabled = false;
            menuItemCntNextLevel.Enabled = false;
            menuItemCntTopLevel.Enabled = false;
            menuItemCntPrevLevel.Enabled = false;
            menuItemCntMakeBK.Enabled = false;
            menuItemCntCancelBK.Enabled = false;
            menuItemCntSetLinkTarget.Enabled = false;
            menuItemCntSetVoice.Enabled = false;
            menuItemCntAlign.Enabled = false;
            menuItemCntSelAll.Enabled = false;
            menuItemCntClearPage.Enabled = false;
            menuItemLockText.Enabled = false;
            menuItemCntSelPage.Enabled = false;
            menuItemCntProperty.Enabled = false;
            if (tracePanel.m_lstSelSvgID[nTemp].Count > 0)
            {
                menuItemLockText.Enabled = true;
                menuItemCntProperty.Enabled = true;
            }
            // While the text box is open, cut, copy and delete depend on its selected text rather
            // than on page elements.
            if (richTextBoxEx.Visible)
            {
                if (richTextBoxEx.richTextBox1.SelectedText.Length > 0)
                {
                    menuItemCntCopy.Enabled = true;
                    menuItemCntCut.Enabled = true;
                    menuItemCntDel.Enabled = true;
                    menuItem_Edit_Cut.Enabled = true;
                    menuItem_Edit_Copy.Enabled = true;
                    menuItem_Edit_Delete.Enabled = true;
                }
            }
            // The page-wide commands need the page's top group to have a child.
            if (traceBookDoc.m_svg != null && ((SVGLib.SvgElement)traceBookDoc.m_svg.GetSvgTopGroup()).getChild() != null)
            {
                menuItemCntClearPage.Enabled = true;
                menuItemCntSelAll.Enabled = true;
                menuItemCntSelPage.Enabled = true;
                
            }
            try
            {
                // Paste is enabled whenever the clipboard offers any format. Clipboard errors are
                // swallowed and leave paste disabled.
                m_dataClipboard = Clipboard.GetDataObject();
                if (m_dataClipboard != null)
                {
                    string[] strMimeType = m_dataClipboard.GetFormats();
                    if (strMimeType.Length > 0)
                    {
                        menuItemCntPaste.Enabled = true;
                        menuItem_Edit_Paste.Enabled = true;
                        tbUpPast_new.Enabled = true;
                    }
                }
            }
            catch (Exception)
            {
            }

           
            // The permanent-modify item and its separator are shown when at least one selected
            // element is an image.
            menuItemCntImagePermanetModify.Visible = false;
            menuItem_ImageSep.Visible = false;
            if (tracePanel.m_lstSelSvgID[nTemp].Count > 0)
            {
                for (int i = 0; i < tracePanel.m_lstSelSvgID[nTemp].Count; i++)
                {
                    SVGLib.SvgElement svgElement = traceBookDoc.m_svg.GetSvgElement(
                        (int)tracePanel.m_lstSelSvgID[nTemp][i]);
                    if (svgElement.getElementType() == SVGLib.SvgElement.SvgElementType.typeImage)
                    {
                        menuItemCntImagePermanetModify.Visible = true;
                        menuItem_ImageSep.Visible = true;
                        break;
                    }
                }
            }
            menuItemCntCancelBK.Enabled = traceBookDoc.IsExistSvgBottomEles();
            int nBottomID = traceBookDoc.GetFirstSvgID();
            int nTopID = traceBookDoc.GetLastSvgID();
            // When there is no first or last element id, the method returns here and every
            // selection-based command stays disabled.
            if (nBottomID < 0 || nTopID < 0)
            {
                return;
            }
            if (tracePanel.m_lstSelSvgID[nTemp].Count > 0)
            {
                // Link target and voice need exactly one selected element.
                if (tracePanel.m_lstSelSvgID[nTemp].Count == 1)
                {
                    menuItemCntSetLinkTarget.Enabled = true;
                    menuItemCntSetVoice.Enabled = true;
                }
                menuItemCntCut.Enabled = true;
                menuItemCntCopy.Enabled = true;
                menuItemCntDel.Enabled = true;
                menuItemCntBottomLevel.Enabled = true;
                menuItemCntNextLevel.Enabled = true;
                menuItemCntTopLevel.Enabled = true;
                menuItemCntPrevLevel.Enabled = true;
                menuItemCntMakeBK.Enabled = true;
                menuItem_Edit_Cut.Enabled = true;
                menuItem_Edit_Copy.Enabled = true;
                menuItem_Edit_Delete.Enabled = true;
                menuItem_Draw_Sort_SetTopLevel.Enabled = true;
                menuItem_Draw_Sort_LevelUp.Enabled = true;
                menuItem_Draw_Sort_SetBk.Enabled = true;
                menuItem_Draw_Sort_SetBottomLevel.Enabled = true;
                menuItem_Draw_Sort_LevelDown.Enabled = true;
                // A selection that contains the bottom element cannot move down, and one that
                // contains the top element cannot move up. A selection holding both loses all four
                // of these moves.
                if (tracePanel.m_lstSelSvgID[nTemp].Contains(nBottomID))
                {
                    menuItemCntBottomLevel.Enabled = false;
                    menuItemCntNextLevel.Enabled = false;
                }
                if (tracePanel.m_lstSelSvgID[nTemp].Contains(nTopID))
                {
                    menuItemCntTopLevel.Enabled = false;
                    menuItemCntPrevLevel.Enabled = false;
                }

                // Cancel-merge needs at least one merged element in the selection, while merge
                // needs two or more elements.
                for (int i = 0; i < tracePanel.m_lstSelSvgID[nTemp].Count; i++)
                {
                    SVGLib.SvgElement svgElement = traceBookDoc.m_svg.GetSvgElement(
                        (int)tracePanel.m_lstSelSvgID[nTemp][i]);
                    if (svgElement.getElementType() == SVGLib.SvgElement.SvgElementType.typeMerge)
                    {
                        menuItemCntCancelMerge.Enabled = true;
                        menuItem_Draw_CancelMerge.Enabled = true;
                        break;
                    }
                }
                if (tracePanel.m_lstSelSvgID[nTemp].Count > 1)
                {
                    menuItemCntMerge.Enabled = true;
                    menuItem_Draw_Merge.Enabled = true;
                }
                menuItemCntAlign.Enabled = true;
            }
        }
        private void StartPrint()
        {
            PrintDialog dlg = new PrintDialog();
            // Pages in the dialog run from 1 to the page count. The dialog and docToPrint share
            // one new PrinterSettings object, so the user's choices reach the document.
            dlg.AllowSomePages = true;
            dlg.PrinterSettings = new PrinterSettings();
            dlg.PrinterSettings.MinimumPage = 1;
            dlg.PrinterSettings.MaximumPage = traceBookDoc.m_SvgList.Count;
            dlg.ShowHelp = true;
            docToPrint.PrinterSettings = dlg.PrinterSettings;
            dlg.Document = docToPrint;
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                fromPage = dlg.PrinterSettings.FromPage;
                toPage = dlg.PrinterSettings.ToPage;
                // A range of 0 to 0 is taken as no range given, and pages 0 to count - 1 are
                // printed. Otherwise the 1-based range becomes 0-based, so pages 2 to 3 become 1
                // to 2.
                if (fromPage == 0 && toPage == 0)
                {
                    fromPage = 0;
                    toPage = traceBookDoc.m_SvgList.Count - 1;
                }
                else
                {
                    fromPage--;
                    toPage--;
                }
                try
                {
                    docToPrint.Print();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void docToPrint_BeginPrint(object sender, PrintEventArgs e)
        {
        }
        /// <summary>
        /// Called once per printed page. fromPage is the next page to print and is advanced on each
        /// call, and HasMorePages asks for another call until it passes toPage.
        /// </summary>
        private void docToPrint_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (e.Cancel)
            {
                e.HasMorePages = false;
                return;
            }
            // A range that is out of bounds or already used up ends the job without drawing
            // anything.
            if (fromPage >= traceBookDoc.m_SvgList.Count || fromPage < 0 || fromPage > toPage)
            {
                e.HasMorePages = false;
                return;
            }
            int nWid = tracePanel.ClientRectangle.Width;
            int nHei = tracePanel.ClientRectangle.Height;
            // The page is rendered at the panel's client size.
            Bitmap bitmap = tracePanel.GetBitmap(nWid, nHei, fromPage, false);
            fromPage++;

            if (fromPage <= toPage)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }

            // Get X,Y
            int nX = e.MarginBounds.X;
            int nY = e.MarginBounds.Y;

            // Adjust Width and Height
            int nBitmapWidth = bitmap.Width;
            int nBitmapHHeight = bitmap.Height;

            // Scales the page to fit the margins with its aspect ratio kept, limited by the
            // relatively larger side. An 800 × 600 page in 650 × 900 margins has 800/650 >
            // 600/900, so it gets width 650 and height 600 × 650 / 800 = 487. Multiplying before
            // dividing keeps the integer result accurate.
            if ((float)nBitmapWidth / e.MarginBounds.Width > (float)nBitmapHHeight / e.MarginBounds.Height)
            {
                nBitmapWidth = e.MarginBounds.Width;
                nBitmapHHeight = (bitmap.Height * e.MarginBounds.Width) / bitmap.Width;
            }
            else
            {
                nBitmapHHeight = e.MarginBounds.Height;
                nBitmapWidth = (bitmap.Width * e.MarginBounds.Height) / bitmap.Height;
            }

            // set render position
            Rectangle rctDest = new Rectangle(nX, nY, nBitmapWidth, nBitmapHHeight);
            // The page is drawn at the margins' top-left corner. The bitmap is then disposed,
            // because each call renders a new one.
            e.Graphics.DrawImage(bitmap, rctDest,
                0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
            bitmap.Dispose();
        }
        /// <summary>
        /// 打印文档
        /// </summary>
        void Print()
        {
            // A new PrintDocument each time gets the handler attached only once, so repeated
            // prints don't stack handlers.
            docToPrint = new PrintDocument();
            docToPrint.PrintPage +=
                new PrintPageEventHandler(this.docToPrint_PrintPage);
            StartPrint();
        }
        
        #region OCR 相关
        /// <summary>
        /// Sets m_bHasOCR and the toolbox's OCR button together.
        /// </summary>
        private void UpdateFeature()
        {
            //先做个不影响之前版本加密类型的判断 再做OCR认证的判断

            if (fDetectHardware && !fConnectedToHardWare
                && !fConnectedHanvonTabletPanel && !fConnectedNewDog)
            {
                // With hardware detection on and none of the three connections present, OCR is
                // switched off.
                m_bHasOCR = false;

                toolBox.EnableOCR(false);
                return;
            }

            // Otherwise OCR is switched on, whichever branch the board-type test takes.
            if ((m_TypeOfBoard <= 0x6d) && ((m_TypeOfBoard & 1) == 0))//2.0及之前的加密狗类型没有认证
            {
                m_bHasOCR = true;
                toolBox.EnableOCR(true);
                return;
            }
            else//后续版本加密类型有OCR认证功能
            {
                m_bHasOCR = true;
                toolBox.EnableOCR(true);
                return;
            }
        }
        #endregion


    }
}
