/*
 * Records and replays undo entries for the pages of the document, each page being an SvgDoc in
 * m_SvgList. AddCancelStruct reads the current state that an operation needs to be reversed, such
 * as a whole page's XML, element XML, attribute strings or just element ids, and stores it in a
 * CancelOperStruct. It appends that entry to m_CancelList, a stack capped at ten entries whose
 * depth is mirrored in m_nCancelNum and in the enabled state of the undo toolbar button.
 * CancelOper pops the newest entry and applies its inverse to the page at m_nSvgDocIndex. Where
 * elements are rebuilt from XML, it puts back their recorded internal ids so that older entries
 * that refer to those ids still find them; it then redraws thumbnails and the panel. DocAddSvgEle
 * adds an image element to the current page and records it as an add so that it can be undone.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using SVGLib;

namespace TraceBook
{
    /// <summary>
    /// 交互式电子课本文档，也用作保存。
    /// </summary>
    public partial class TraceBookDoc
    {
        /// <summary>
        /// 加入一个撤销操作
        /// </summary>
        /// <param name="type">操作类别</param>
        /// <param name="nSvgIndex">Svg文档序号</param>
        /// <param name="lstSvgElementId">Svg文档元素自增id列表</param>
        /// <returns></returns> 
        public bool AddCancelStruct(CancelOperStruct._CancelOperType type,Int32 nSvgIndex, ArrayList lstSvgElementId)
        {
            // The page index must be inside m_SvgList, and every type except page deletion needs a
            // non-empty id list; otherwise nothing is recorded and false is returned.
            if(nSvgIndex >= m_SvgList.Count || nSvgIndex < 0 || (type != CancelOperStruct._CancelOperType._SvgDocDelete && (lstSvgElementId==null || lstSvgElementId.Count==0)))
                return false;
            CancelOperStruct cancelOper = new CancelOperStruct();
            if (cancelOper == null)
                return false;
            cancelOper.m_type = type;
            cancelOper.m_nSvgDocIndex = nSvgIndex;
            // For a page deletion, the page's full XML goes into the Del lists as a single entry,
            // with the page index standing in the id slot. The ids of the page's top-level
            // elements go into m_lstModSvgElementId so that undo can give the reloaded elements
            // the same ids.
            if (type == CancelOperStruct._CancelOperType._SvgDocDelete)
            {
                SvgDoc itemDelete = (SvgDoc)m_SvgList[nSvgIndex];
                String strXml = itemDelete.GetXML();
                cancelOper.m_lstDelSvgElementId = new ArrayList();
                cancelOper.m_lstDelSvgElementXML = new ArrayList();
                cancelOper.m_lstModSvgElementId = new ArrayList();
                cancelOper.m_lstDelSvgElementId.Add(nSvgIndex);
                cancelOper.m_lstDelSvgElementXML.Add(strXml);
                // Bottom-group children are listed before top-group children, and CancelOper walks
                // the two groups in this same order, consuming the ids by position; changing the
                // order here would give ids to the wrong elements.
                SvgElement sele = ((SvgElement)(itemDelete.GetSvgBottomGroup())).getChild();
                while(sele!=null)
                {
                    cancelOper.m_lstModSvgElementId.Add(sele.getInternalId());
                    sele = sele.getNext();
                }
                sele = ((SvgElement)(itemDelete.GetSvgTopGroup())).getChild();
                while (sele != null)
                {
                    cancelOper.m_lstModSvgElementId.Add(sele.getInternalId());
                    sele = sele.getNext();
                }
            }
            else if (type == CancelOperStruct._CancelOperType._SvgEleAdd)
            {
                // Undoing an add only deletes by id, so the ids alone are copied into a new list
                // owned by the entry.
                cancelOper.m_lstAddSvgElementId = new ArrayList();
                for(int i=0;i<lstSvgElementId.Count;i++)
                    cancelOper.m_lstAddSvgElementId.Add(lstSvgElementId[i]);
            }
            else if (type == CancelOperStruct._CancelOperType._SvgEleDelete)
            {
                // Elements are read now, so they must still exist when this is called. Ids that no
                // longer resolve are skipped in both lists so that id and XML stay paired by
                // position; for example, ids [5, 9] with 9 missing give ids [5] and XML [xml of
                // 5].
                SvgDoc svg = (SvgDoc)m_SvgList[nSvgIndex];
                cancelOper.m_lstDelSvgElementId = new ArrayList();
                cancelOper.m_lstDelSvgElementXML = new ArrayList();
                SvgElement svgele = null;
                for (int i = 0; i < lstSvgElementId.Count; i++)
                {
                    svgele = svg.GetSvgElement((int)lstSvgElementId[i]);
                    if (svgele != null)
                    {
                        cancelOper.m_lstDelSvgElementId.Add(lstSvgElementId[i]);
                        cancelOper.m_lstDelSvgElementXML.Add(svgele.GetXML());
                    }
                }
            }
            else if (type == CancelOperStruct._CancelOperType._SvgEleModify)
            {
                // Only the string from GetMayModifyAttribute is kept, and undo hands it back to
                // SetMayModifyAttribute, so a modification is restored only as far as that string
                // covers.
                SvgDoc svg = (SvgDoc)m_SvgList[nSvgIndex];
                cancelOper.m_lstModSvgElementId = new ArrayList();
                cancelOper.m_lstModSvgElementXML = new ArrayList();
                SvgElement svgele = null;
                for (int i = 0; i < lstSvgElementId.Count; i++)
                {
                    svgele = svg.GetSvgElement((int)lstSvgElementId[i]);
                    if (svgele != null)
                    {
                        cancelOper.m_lstModSvgElementId.Add(lstSvgElementId[i]);
                        cancelOper.m_lstModSvgElementXML.Add(svgele.GetMayModifyAttribute());
                    }
                }
            }
            else if (type == CancelOperStruct._CancelOperType._SvgEleMerge)
            {
                // Merge entries keep ids only; undo passes them to CancelMergeSvgOper.
                cancelOper.m_lstModSvgElementId = new ArrayList();
                for (int i = 0; i < lstSvgElementId.Count; i++)
                {
                    cancelOper.m_lstModSvgElementId.Add(lstSvgElementId[i]);
                }
            }
            else if (type == CancelOperStruct._CancelOperType._SvgEleCancelMerge)
            {
                cancelOper.m_lstModSvgElementId = new ArrayList();
                for (int i = 0; i < lstSvgElementId.Count; i++)
                {
                    cancelOper.m_lstModSvgElementId.Add(lstSvgElementId[i]);
                }
            }
            else if (type == CancelOperStruct._CancelOperType._SvgEleTextModify)
            {
                // For each found text element, position i in the three lists refers to the same
                // element: its id, its attribute string, and a nested ArrayList holding the XML of
                // each of its children.
                cancelOper.m_lstModSvgElementId = new ArrayList();
                cancelOper.m_lstModSvgElementXML = new ArrayList();//属性
                cancelOper.m_lstDelSvgElementXML = new ArrayList();//要删除的子元素
                SvgElement svgele = null;
                for (int i = 0; i < lstSvgElementId.Count; i++)
                {
                    svgele = ((SvgDoc)m_SvgList[nSvgIndex]).GetSvgElement((int)lstSvgElementId[i]);
                    if (svgele != null)
                    {
                        cancelOper.m_lstModSvgElementId.Add(lstSvgElementId[i]);
                        cancelOper.m_lstModSvgElementXML.Add(svgele.GetMayModifyAttribute());
                        ArrayList chileXml = new ArrayList();
                        // The cast assumes every id given for this type belongs to an SvgText; any
                        // other element type throws InvalidCastException.
                        SvgElement sele = ((SvgText)svgele).getChild();
                        while (sele != null)
                        {
                            chileXml.Add(sele.GetXML());
                            sele = sele.getNext();
                        }
                        cancelOper.m_lstDelSvgElementXML .Add(chileXml);
                    }
                }
            }
            else
                return false;
            // With ten entries stored, every entry shifts down one slot, the oldest is lost and
            // the new one fills the last slot, so the count stays at ten; for example, e0..e9 plus
            // e10 becomes e1..e10. This relies on m_nCancelNum matching m_CancelList.Count.
            if (m_nCancelNum == 10)         //超过最大撤消数10,页面向顶部滚动，并舍弃顶部滚出去的撤消操作
            {
                for (int k = 0; k < m_CancelList.Count - 1; k++)
                {
                    m_CancelList[k] = m_CancelList[k + 1];
                }
                m_CancelList[m_nCancelNum - 1] = cancelOper;

            }
            else
            {
                m_nCancelNum++;
                m_CancelList.Add(cancelOper);
            }
            if (m_nCancelNum > 0)
            {
                m_mainForm.tbUpUndo_new.Enabled = true;
            }
            return true;
        }

        /// <summary>
        /// 撤销操作
        /// </summary>
        /// <returns></returns>
        public bool CancelOper()
        {
            // Page slot 0 is used for the selection lists and ResetSelectObjects throughout this
            // method.
            int nModPage = 0;
            //如果头标输入框可见，做文本框里的操作
            if (m_mainForm.richTextBoxEx.Visible)
            {
                // While the header text box is visible, undo goes to that box and the document
                // stack is left as it is; true is returned even if the box had nothing to undo.
                if (m_mainForm.richTextBoxEx.richTextBox1.CanUndo)
                {
                    m_mainForm.richTextBoxEx.richTextBox1.Undo();
                }
                return true;
            }

            if (m_CancelList.Count <= 0)
                return false;
            // The entry is popped and the counter decremented before it is checked, so an entry
            // that fails the checks below is discarded rather than kept for another try.
            CancelOperStruct cancelOper = (CancelOperStruct)m_CancelList[m_CancelList.Count - 1];
            SvgElement svgMayChildEle = null;

            m_CancelList.RemoveAt(m_CancelList.Count - 1);
            m_nCancelNum--;
            if (m_nCancelNum == 0)
            {
                m_mainForm.tbUpUndo_new.Enabled = false;
            }
            // Page deletion is exempt from the range check because it inserts a page, whereas
            // every other type works on a page that must still exist.
            if (cancelOper == null || (m_SvgList.Count <= cancelOper.m_nSvgDocIndex && cancelOper.m_type != CancelOperStruct._CancelOperType._SvgDocDelete))
                return false;

            if (cancelOper.m_type == CancelOperStruct._CancelOperType._SvgDocDelete)
            {
                //重新修正横竖页问题开始
                m_mainForm.tracePanel.ResetSelectObjects(nModPage);
                //重新修正横竖页问题结束

                for (int i = 0; i < cancelOper.m_lstDelSvgElementXML.Count; i++)
                {
                    // Loading the saved XML produces elements with new internal ids, so each
                    // top-level child is given back the id recorded for it when the page was
                    // deleted.
                    SvgDoc svgDoc = new SvgDoc();              //调整所有id
                    svgDoc.LoadFromString((string)cancelOper.m_lstDelSvgElementXML[i]);
                    SvgElement sele = null;
                    int j = 0;
                    SvgElement svgele = ((SvgElement)(svgDoc.GetSvgBottomGroup())).getChild();
                    while (svgele != null)
                    {
                        // If another element in the reloaded page already holds the recorded id,
                        // that element is moved to the key plus 0x0000ffff to free the slot; for
                        // example, an element at key 7 moves to key 65542.
                        sele = svgDoc.GetSvgElement((int)cancelOper.m_lstModSvgElementId[j]);
                        if (sele != null)
                        {
                            int key = sele.getInternalId();

                            svgDoc.m_elements.Remove(key);
                            svgDoc.m_elements.Add(key+(Int32)0x0000ffff, sele);
                        }
                        // The element is taken out of m_elements under its load-time key,
                        // renumbered, and put back under the recorded id, so that lookups by the
                        // old id work again.
                        svgDoc.m_elements.Remove(svgele.getInternalId());
                        svgele.setInternalId((int)cancelOper.m_lstModSvgElementId[j]);
                        svgDoc.m_elements.Add(cancelOper.m_lstModSvgElementId[j], svgele);

                        svgele = svgele.getNext();
                        j++;
                    }
                    svgele = ((SvgElement)(svgDoc.GetSvgTopGroup())).getChild();
                    while (svgele != null)
                    {
                        sele = svgDoc.GetSvgElement((int)cancelOper.m_lstModSvgElementId[j]);
                        if (sele != null)
                        {
                            int key = sele.getInternalId();

                            svgDoc.m_elements.Remove(key);
                            svgDoc.m_elements.Add(key + (Int32)0x0000ffff, sele);
                        }
                        svgDoc.m_elements.Remove(svgele.getInternalId());
                        svgele.setInternalId((int)cancelOper.m_lstModSvgElementId[j]);
                        svgDoc.m_elements.Add(cancelOper.m_lstModSvgElementId[j], svgele);

                        svgele = svgele.getNext();
                        j++;
                    }

                    // The page goes back at its original index. The main form's current index and
                    // page count, the current page, the thumbnail and the selection in toolbox tab
                    // 2 are then updated to match.
                    m_SvgList.Insert((int)(cancelOper.m_lstDelSvgElementId[i]), svgDoc);
                    m_mainForm.m_nIndexSvg = (int)(cancelOper.m_lstDelSvgElementId[i]);
                    m_mainForm.m_nTotalSvg++;
                    SetCurSvg((int)cancelOper.m_lstDelSvgElementId[i]);
                    m_mainForm.CreateThumbnailImage((int)cancelOper.m_lstDelSvgElementId[i]);
                    m_mainForm.toolBox.SelectTabItem(2, (int)cancelOper.m_lstDelSvgElementId[i]);
                }
            }
            else if (cancelOper.m_type == CancelOperStruct._CancelOperType._SvgEleAdd)
            {
                SvgDoc svg = (SvgDoc)m_SvgList[cancelOper.m_nSvgDocIndex];
                if (cancelOper.m_lstAddSvgElementId.Count > 0)
                {
                    for (int i = 0; i < cancelOper.m_lstAddSvgElementId.Count; i++)
                    {
                        // An element that is about to be deleted is first taken out of the
                        // selection. Any sound or Flash movie that may belong to it is stopped
                        // before it goes.
                        for (int j = 0; j < m_mainForm.tracePanel.m_lstSelSvgID[nModPage].Count; j++)           //要删除的对象不应该还是选中状态
                        {
                            if ((int)m_mainForm.tracePanel.m_lstSelSvgID[nModPage][j] == (int)cancelOper.m_lstAddSvgElementId[i])
                            {
                                svgMayChildEle = svg.GetSvgElement((int)cancelOper.m_lstAddSvgElementId[i]);
                                if (svgMayChildEle != null)
                                {
                                    // A Voice value longer than two characters is treated as
                                    // having sound, so the multimedia player is cleaned up.
                                    if (svgMayChildEle.Voice.Length > 2)
                                    {
                                        m_mainForm.tracePanel.m_MultiMediaPlayer.Cleanup();
                                    }
                                    // If the target is an .swf file and a movie is loaded, the
                                    // Flash player is stopped, disposed and replaced with a new
                                    // one that has its menu off and scale mode 0.
                                    if (svgMayChildEle.Target.EndsWith(".swf") && m_mainForm.tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie != null && m_mainForm.tracePanel.m_FlashPlayer.axShockwaveFlash1.Movie.Length > 4)
                                    {
                                        m_mainForm.tracePanel.m_FlashPlayer.axShockwaveFlash1.Stop();
                                        m_mainForm.tracePanel.m_FlashPlayer.axShockwaveFlash1.Dispose();
                                        m_mainForm.tracePanel.m_FlashPlayer.Dispose();
                                        m_mainForm.tracePanel.m_FlashPlayer = new m_FlashPlayer();
                                        m_mainForm.tracePanel.m_FlashPlayer.axShockwaveFlash1.Menu = false;
                                        m_mainForm.tracePanel.m_FlashPlayer.axShockwaveFlash1.ScaleMode = 0;
                                    }
                                }
                                m_mainForm.tracePanel.m_lstSelSvgID[nModPage].RemoveAt(j);
                            }
                        }
                        // The element is deleted whether or not it was selected.
                        svg.DeleteElement((int)cancelOper.m_lstAddSvgElementId[i]);
                    }
                }
            }
            else if (cancelOper.m_type == CancelOperStruct._CancelOperType._SvgEleDelete)
            {
                SvgDoc svgDoc = (SvgDoc)m_SvgList[cancelOper.m_nSvgDocIndex];
                if (cancelOper.m_lstDelSvgElementId.Count > 0)
                {
                    for (int i = 0; i < cancelOper.m_lstDelSvgElementId.Count; i++)
                    {
                        // Each deleted element is re-added from its saved XML, then renumbered to
                        // its recorded id so that older undo entries naming it still resolve.
                        SvgElement svgele = svgDoc.AddElement((string)cancelOper.m_lstDelSvgElementXML[i]);
                        if (svgele != null)
                        {
                            svgDoc.m_elements.Remove(svgele.getInternalId());
                            svgele.setInternalId((int)cancelOper.m_lstDelSvgElementId[i]);
                            svgDoc.m_elements.Add(cancelOper.m_lstDelSvgElementId[i], svgele);
                        }
                    }
                }
            }
            else if (cancelOper.m_type == CancelOperStruct._CancelOperType._SvgEleModify)
            {
                SvgDoc svgDoc = (SvgDoc)m_SvgList[cancelOper.m_nSvgDocIndex];
                
                if (cancelOper.m_lstModSvgElementId.Count > 0)
                {
                    for (int i = 0; i < cancelOper.m_lstModSvgElementId.Count; i++)
                    {
                        SvgElement svgele = svgDoc.GetSvgElement((int)cancelOper.m_lstModSvgElementId[i]);
                        // An id that no longer resolves ends the undo with false. Attributes
                        // already restored for earlier ids stay as they are, and the entry has
                        // already been popped.
                        if (svgele == null)
                            return false;
                        svgele.SetMayModifyAttribute((string)cancelOper.m_lstModSvgElementXML[i]);
                    }
                }
            }
            else if (cancelOper.m_type == CancelOperStruct._CancelOperType._SvgEleRubber)
            {
                // An eraser entry is undone in two steps: elements listed as added are deleted,
                // then erased elements are re-added from XML under their recorded ids.
                SvgDoc svg = (SvgDoc)m_SvgList[cancelOper.m_nSvgDocIndex];
                if (cancelOper.m_lstAddSvgElementId.Count > 0)
                {
                    for (int i = 0; i < cancelOper.m_lstAddSvgElementId.Count; i++)
                    {
                        svg.DeleteElement((int)cancelOper.m_lstAddSvgElementId[i]);
                    }
                }
                if (cancelOper.m_lstDelSvgElementId.Count > 0)
                {
                    for (int i = 0; i < cancelOper.m_lstDelSvgElementId.Count; i++)
                    {
                        SvgElement svgele = svg.AddElement((string)cancelOper.m_lstDelSvgElementXML[i]);
                        if (svgele != null)
                        {
                            svg.m_elements.Remove(svgele.getInternalId());
                            svgele.setInternalId((int)cancelOper.m_lstDelSvgElementId[i]);
                            svg.m_elements.Add((int)cancelOper.m_lstDelSvgElementId[i], svgele);
                        }
                    }
                }
            }
            else if (cancelOper.m_type == CancelOperStruct._CancelOperType._SvgEleMerge)
            {
                SvgDoc svg = (SvgDoc)m_SvgList[cancelOper.m_nSvgDocIndex];
                // The merged page is made current and scrolled into view in the toolbox before the
                // merge is split again.
                SetCurSvg((Int32)cancelOper.m_nSvgDocIndex);
                m_mainForm.toolBox.EnsureVisible(2, (Int32)cancelOper.m_nSvgDocIndex);
                if (cancelOper.m_lstModSvgElementId.Count > 0)
                {
                    CancelMergeSvgOper(cancelOper.m_lstModSvgElementId);
                }
            }
            else if (cancelOper.m_type == CancelOperStruct._CancelOperType._SvgEleCancelMerge)
            {
            }
            else if (cancelOper.m_type == CancelOperStruct._CancelOperType._SvgEleTextModify)
            {
                SvgDoc svg = (SvgDoc)m_SvgList[cancelOper.m_nSvgDocIndex];
                for (int i = 0; i < cancelOper.m_lstModSvgElementId.Count; i++)
                {
                    // A text element is restored in three steps: its attributes are put back, its
                    // current children are deleted and unlinked, and the saved child XML is
                    // re-added under it in the saved order.
                    SvgText svgtext = (SvgText)(svg.GetSvgElement((int)cancelOper.m_lstModSvgElementId[i]));
                    if (svgtext != null)
                    {
                        svgtext.SetMayModifyAttribute((string)cancelOper.m_lstModSvgElementXML[i]);

                        SvgElement delChild = svgtext.getChild();
                        while (delChild != null)
                        {
                            svg.DeleteElement(delChild.getInternalId());
                            delChild = delChild.getNext();
                        }
                        svgtext.setChild(null);

                        ArrayList iChildXmlList = (ArrayList)cancelOper.m_lstDelSvgElementXML[i];
                        for (int j = 0; j < iChildXmlList.Count; j++)
                        {
                            svg.AddElement(svgtext, (string)iChildXmlList[j], null);
                        }
                    }
                }
            }
            else
                return false;
            // Every successful undo of the document stack ends here, redrawing the thumbnails and
            // repainting the trace panel.
            m_mainForm.MakeThumbnailImage();
            m_mainForm.tracePanel.Refresh();
            return true;
        }

        /// <summary>
        /// Returns the new element's internal id, or -1 when there is no parent group or the image
        /// cannot be added. Type 1 uses image 0 of BBTImgList and type 2 uses image 1; any other
        /// type leaves the element without encoded image data.
        /// </summary>
        public int DocAddSvgEle(Point pt, Size sz, Int32 type)
        {
            if (m_parentSvgEle == null)
                return -1;
            int internalId = -1;
            Int32 nXPos, nYPos, nImageWidth, nImageHeight;
            SvgImage imgElement;
            imgElement = m_svg.AddImage(m_parentSvgEle);
            if (imgElement == null)
                return -1;
            switch (type)
            {
                case 1:
                    imgElement.EncodeWithImage(m_mainForm.BBTImgList.Images[0]);
                    break;
                case 2:
                    imgElement.EncodeWithImage(m_mainForm.BBTImgList.Images[1]);
                    break;
            }
            nXPos = pt.X;
            nYPos = pt.Y;
            // Position and size are written as strings through MainForm.localFormatProvider, so
            // numbers are formatted the same way wherever they are stored.
            imgElement.X = nXPos.ToString(MainForm.localFormatProvider);
            imgElement.Y = nYPos.ToString(MainForm.localFormatProvider);
            // The size comes from the embedded image itself; for example, a 32×32 image gives
            // Width "32" and Height "32".
            nImageWidth = imgElement.imgElement.Width;
            nImageHeight = imgElement.imgElement.Height;
            imgElement.Width = nImageWidth.ToString(MainForm.localFormatProvider);
            imgElement.Height = nImageHeight.ToString(MainForm.localFormatProvider);
            //内部操作使用到的属性
            imgElement.FinishEleAttr();
            //权威地获取自增id
            internalId = imgElement.getInternalId();
            ArrayList lstInternalId = new ArrayList();
            lstInternalId.Add(internalId);
            // The id is recorded as an add on the current page m_nSvgIndex, so CancelOper can
            // delete the image again.
            AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_nSvgIndex, lstInternalId);
            return internalId;
        }
    }
}
