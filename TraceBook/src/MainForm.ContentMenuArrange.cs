/*
 * Owner-draws small polygon icons for shape menu items, handles form-level keyboard shortcuts and
 * save prompts on close, and runs the drawing area's context-menu commands: clipboard actions,
 * merge, stacking order, moving elements between the top and bottom SVG groups, alignment and
 * equal spacing. Most commands read tracePanel.m_lstSelSvgID, an array of four selection lists of
 * element ids. For the stacking and background commands the same index k picks which entry of
 * traceBookDoc.m_eDocState must be STATE_TRANSSHAPE. Merge, alignment and spacing use only list 0.
 * Commands that change the SVG call tracePanel.Refresh and usually MakeThumbnailImage afterwards
 * so the panel and the page thumbnail match the edited document.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using SVGLib;
using System.Drawing.Drawing2D;
using System.Text;
using FenmeNo.BBT.Client.Process;

using System.Resources;

namespace TraceBook
{
    public partial class MainForm : System.Windows.Forms.Form,FenmeNo.BBT.Client.UI.IMainForm
	{
        /// <summary>
        /// Draws an outlined triangle: the apex sits 5 pixels below the item's top at its
        /// horizontal centre, and the base runs 8 pixels either side of centre at 25.33 pixels
        /// down, so the shape is 16 wide and 20.33 tall.
        /// </summary>
        private void menuItemPolygon3_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            Pen pen = new Pen(Color.FromArgb(0x0,0x0,0x0), 2);
            PointF[] pts = new PointF[3];
            pts[0] = new PointF(e.Bounds.Left + e.Bounds.Width / 2, e.Bounds.Y + 5);
            pts[1] = new PointF(e.Bounds.Left + e.Bounds.Width / 2 - 8, e.Bounds.Y + (float)25.33);
            pts[2] = new PointF(e.Bounds.Left + e.Bounds.Width / 2 + 8, e.Bounds.Y + (float)25.33);

            // The background is filled first, with the highlight colour for a selected item or
            // white otherwise, so the outline drawn afterwards stays on top.
            if ((e.State & DrawItemState.Selected) != 0)
                e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
            else
                e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Bounds);
            // Anti-aliasing is set for each draw because every DrawItem call gets its own Graphics
            // object.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, pts);
            pen.Dispose();
        }

        /// <summary>
        /// Reports a fixed 24 by 30 item; the DrawItem handlers place their vertices with fixed
        /// pixel offsets that fit inside this size.
        /// </summary>
        private void menuItemPolygon4_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemWidth = 24;
            e.ItemHeight = 30;
        }

        /// <summary>
        /// Draws a diamond whose four vertices are inset from e.Bounds: top and bottom 5 pixels in
        /// at the centre line, left and right 9 pixels in at half height. With 24 by 30 bounds that
        /// gives a shape 6 wide and 20 tall.
        /// </summary>
        private void menuItemPolygon4_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            Pen pen = new Pen(Color.FromArgb(0x0,0x0,0x0), 2);
            Point[] pts = new Point[4];
            pts[0] = new Point(e.Bounds.Left + e.Bounds.Width / 2, e.Bounds.Top + 5);
            pts[1] = new Point(e.Bounds.Right - 9, e.Bounds.Top + e.Bounds.Height / 2);
            pts[2] = new Point(e.Bounds.Left + e.Bounds.Width / 2, e.Bounds.Bottom - 5);
            pts[3] = new Point(e.Bounds.Left + 9, e.Bounds.Top + e.Bounds.Height / 2);

            if ((e.State & DrawItemState.Selected) != 0)
                e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
            else
                e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Bounds);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, pts);
            pen.Dispose();
        }

        /// <summary>
        /// Same fixed 24 by 30 size as the other polygon items.
        /// </summary>
        private void menuItemPolygon5_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemWidth = 24;
            e.ItemHeight = 30;
        }

        /// <summary>
        /// Draws a five-point outline using fixed offsets from the horizontal centre and from top +
        /// 5. It reaches 10 pixels either side of centre, and its lowest points are at top + 24.02,
        /// which stays inside a 30-pixel-high item.
        /// </summary>
        private void menuItemPolygon5_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            Pen pen = new Pen(Color.FromArgb(0x0,0x0,0x0), 2);
            PointF[] pts = new PointF[5];
            float left = (float)e.Bounds.Left, top = (float)e.Bounds.Top;
            float width = (float)e.Bounds.Width, height = (float)e.Bounds.Height;
            pts[0].X = left + (float)width / 2;
            pts[0].Y = top + 5;
            pts[1].X = left + (float)width / 2 + 10;
            pts[1].Y = top + (float)7.27 + 5;
            pts[2].X = left + (float)width / 2 + (float)6.18;
            pts[2].Y = top + (float)19.02 + 5;
            pts[3].X = left + (float)width / 2 - (float)6.19;
            pts[3].Y = top + (float)19.02 + 5;
            pts[4].X = left + (float)width / 2 - 10;
            pts[4].Y = top + (float)7.27 + 5;
    
            if ((e.State & DrawItemState.Selected) != 0)
                e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
            else
                e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Bounds);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, pts);
            pen.Dispose();
        }

        /// <summary>
        /// Same fixed 24 by 30 size as the other polygon items.
        /// </summary>
        private void menuItemPolygon6_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            e.ItemWidth = 24;
            e.ItemHeight = 30;
        }

        /// <summary>
        /// Draws a six-point outline 8.66 pixels either side of the horizontal centre, running from
        /// top + 5 to top + 25, with vertical sides between y offsets 10 and 20.
        /// </summary>
        private void menuItemPolygon6_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            Pen pen = new Pen(Color.FromArgb(0x0,0x0,0x0),2);
            PointF[] pts = new PointF[6];
            float left=(float)e.Bounds.Left, top=(float)e.Bounds.Top;
            float width=(float)e.Bounds.Width,height=(float)e.Bounds.Height;
            pts[0].X = left + (float)width / (float)2.0;
            pts[0].Y = top + (float)5;
            pts[1].X = left + (float)width / (float)2.0 + (float)8.66;
            pts[1].Y = top + (float)5 + (float)5;
            pts[2].X = left + (float)width / (float)2.0 + (float)8.66;
            pts[2].Y = top + (float)15 + (float)5;
            pts[3].X = left + (float)width / (float)2.0;
            pts[3].Y = top + (float)20 + (float)5;
            pts[4].X = left + (float)width / (float)2.0 - (float)8.66;
            pts[4].Y = top + (float)15+(float)5;
            pts[5].X = left + (float)width / (float)2.0 - (float)8.66;
            pts[5].Y = top +(float) 5+(float)5;

            if ((e.State & DrawItemState.Selected) != 0)
                e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
            else
                e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Bounds);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(pen, pts);
            pen.Dispose();
        }

        #region  键盘消息管理

        /// <summary>
        /// Acts only while Alt, Control or Shift is held. Alt or Ctrl with Z undoes the last
        /// recorded operation and repaints, and Alt or Ctrl with S saves. An arrow key with any of
        /// the three modifiers calls ProcessArrow with 0 for up, 1 for down, 2 for left and 3 for
        /// right. Pressing the Control key itself arrives with e.Control set and a KeyCode of
        /// ControlKey, which switches m_bMultiSel on.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt == true || e.Control == true || e.Shift == true)
            {
                if (e.KeyCode == Keys.Z && (e.Alt || e.Control)) // Undo
                {
                    // The undo must be followed by Refresh, because CancelOper changes the
                    // document but does not repaint the panel here.
                    traceBookDoc.CancelOper();
                    tracePanel.Refresh();
                }
                else if (e.KeyCode == Keys.S && (e.Alt || e.Control))
                {
                    Save();
                }
                else if(e.KeyCode == Keys.Up)
                {
                    tracePanel.ProcessArrow(0);
                }
                else if(e.KeyCode == Keys.Down)
                {
                    tracePanel.ProcessArrow(1);
                }
                else if(e.KeyCode == Keys.Left)
                {
                    tracePanel.ProcessArrow(2);
                }
                else if(e.KeyCode == Keys.Right)
                {
                    tracePanel.ProcessArrow(3);
                }
                else if (e.KeyCode == Keys.ControlKey)
                {
                    //准备多选
                    m_bMultiSel = true;
                }
            }
        }

        /// <summary>
        /// Any key release clears m_bMultiSel, so the multi-select mode set in KeyDown only lasts
        /// while Control is held and no other key is released.
        /// </summary>
        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            m_bMultiSel = false;

            if (e.KeyData == Keys.Delete)
            {
                // While the rich text box is shown, Delete belongs to the text being typed, so
                // shapes are not deleted.
                if(richTextBoxEx.Visible)
                { // 如果输入文字
                    return;
                }

                // Deletes the selection of each of the four lists that has at least one id, so
                // selections held under different indices are removed together.
                for (int i = 0; i < 4; ++i)
                {
                    if (tracePanel.m_lstSelSvgID[i].Count > 0)
                    {
                        delSelSvgs(i);
                    }
                }
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                // Ctrl+V returns here, so the page-key checks below are skipped for it.
                return;
            }

            // Page Down moves to the next page and Page Up to the previous page. These checks run
            // after the Delete branch, which does not return unless the text box is visible.
            if (e.KeyCode == Keys.Next)
            {
                ToolBarUpNextPage();
            }

            if (e.KeyCode == Keys.Prior)
            {
                ToolBarUpPrevPage();
            }

        }

        #endregion
        #region  TraceBook Doc management here
        /// <summary>
        /// Asks whether to save a dirty document and then, separately, a dirty template. Neither
        /// prompt appears when m_bTrafficVersion is set, and the document prompt is also skipped
        /// when bReadOnlyOpen is set. Yes saves and keeps the form closing only if the save returns
        /// true, Cancel stops the close, and No lets it go on without saving.
        /// </summary>
        private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (traceBookDoc != null)
            {
                if (traceBookDoc.m_bIsDirty == true && bReadOnlyOpen == false && !m_bTrafficVersion)
                {
                    string msg = resource.GetString("book_msgbox_savetbk_tip");
                    DialogResult res = (DialogResult)MessageBox.Show(msg, resource.GetString("book_name"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (res == DialogResult.Yes)
                    {
                        // The wait cursor covers the save call and is restored whether or not the
                        // save succeeds.
                        this.Cursor = Cursors.WaitCursor;
                        if (traceBookDoc.SaveDocument() == false)
                            e.Cancel = true;
                        this.Cursor = Cursors.Default;
                    }
                    else if (res == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }

            // The template is checked whether or not the document prompt above already set
            // e.Cancel, so both questions can appear in one close attempt.
            if (traceBookTemple != null)
            {
                if (traceBookTemple.m_bTempleIsDirty == true && !m_bTrafficVersion )
                {
                    string msg = resource.GetString("book_msgbox_savetgk_tip");
                    DialogResult res = (DialogResult)MessageBox.Show(msg, resource.GetString("book_name"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    if (res == DialogResult.Yes)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        if (traceBookTemple.SaveDocument() == false)
                            e.Cancel = true;
                        this.Cursor = Cursors.Default;
                    }
                    else if (res == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        #endregion

        #region  TraceContent menu management here
        /// <summary>
        /// Only stores the point where the context menu was opened on traceBookDoc.m_ptCntMenu; no
        /// menu item state is changed here.
        /// </summary>
        public void SetTraceContentMenuState(Point pt)
		{
            traceBookDoc.m_ptCntMenu = pt;
		}

        /// <summary>
        /// The cut, copy and paste items delegate directly to the shared selection helpers.
        /// </summary>
        private void menuItemCntCut_Click(object sender, System.EventArgs e)
        {
            cutSelSvgs();
        }

        private void menuItemCntCopy_Click(object sender, System.EventArgs e)
        {
            copySelSvgs();
        }

        private void menuItemCntPaste_Click(object sender, System.EventArgs e)
        {
            pasteSelSvgs();
        }

		/// <summary>
		/// Calls delSelSvgs for all four selection lists, including empty ones, unlike the Delete
		/// key path, which skips lists with no ids.
		/// </summary>
		private void menuItemCntDel_Click(object sender, System.EventArgs e)
		{
            for (int k = 0; k < 4; ++k)
			    delSelSvgs(k);
		}

        /// <summary>
        /// Switches to the select tool first if it is not already checked. The text box gets focus
        /// when visible, but tracePanel is focused last, so the panel always ends up holding focus
        /// before SetSelAllFlag(false) is called.
        /// </summary>
        private void menuItemCntSelAll_Click(object sender, System.EventArgs e)
        {
            if (tbDownSelect_new.Checked != true)
                ToolBarDownSelect(-1);

            if (richTextBoxEx.Visible)
                richTextBoxEx.Focus();
            tracePanel.Focus();

            tracePanel.SetSelAllFlag(false);
        }

        /// <summary>
        /// Merges the elements in selection list 0. The merge receives a clone of the list, while
        /// the undo record built afterwards receives the live list together with m_nIndexSvg. The
        /// record is added only after the merge call returns.
        /// </summary>
        private void menuItemCntMerge_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (traceBookDoc != null)
            {
                traceBookDoc.MergeSvgOper((ArrayList)tracePanel.m_lstSelSvgID[nSel].Clone(),nSel);
                traceBookDoc.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleMerge, m_nIndexSvg, tracePanel.m_lstSelSvgID[nSel]);
                tracePanel.Refresh();
            }
        }

        /// <summary>
        /// Reverses a merge for selection list 0, again passing a cloned id list. No undo record is
        /// added here, but the thumbnail is rebuilt, which the merge handler does not do.
        /// </summary>
        private void menuItemCntCancelMerge_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (traceBookDoc != null)
            {
                traceBookDoc.CancelMergeSvgOper((ArrayList)tracePanel.m_lstSelSvgID[nSel].Clone());
                tracePanel.Refresh();
                MakeThumbnailImage();
            }
        }

        /// <summary>
        /// Moves the selected elements of each index in STATE_TRANSSHAPE to the far end of the top
        /// group's child list that ElementPositionDown moves toward. It keeps the selected
        /// elements' relative order and returns immediately if there is no top group.
        /// </summary>
        private void menuItemCntTopLevel_Click(object sender, System.EventArgs e)
        {
            for (int k = 0; k < 4; k++)
            {
                if (traceBookDoc.m_eDocState[k] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    SvgGroup gTop = traceBookDoc.m_svg.GetSvgTopGroup();
                    if (gTop == null)
                        return;

                    int index = -1;
                    ArrayList Vzwei = new ArrayList();
                    // Children are inserted at the front, so Vzwei lists the top group from last
                    // child to first, holding the id of each selected child and -1 for each
                    // unselected child.
                    SvgElement ele = gTop.getChild();
                    for (; ele != null; ele = ele.getNext())
                    {
                        index = ele.getInternalId();
                        if (tracePanel.m_lstSelSvgID[k].Contains(index))
                            Vzwei.Insert(0, index);
                        else
                            Vzwei.Insert(0, -1);
                    }

                    // c counts the selected entries already handled, so j - c is the number of
                    // unselected siblings after the element in child order. For example, with
                    // children A, B, C, D (ids 1 to 4) and B and D selected, Vzwei is [4, -1, 2,
                    // -1]. D moves 0 steps, and B moves 2 - 1 = 1 step, past C.
                    int c = 0;
                    int i = Vzwei.Count;
                    if (i > 0)
                    {
                        for (int j = 0; j < i; j++)
                        {
                            int ii = (int)Vzwei[j];
                            // Ids of 0 or below are skipped, which drops the -1 placeholders.
                            if (ii > 0)
                            {
                                SvgElement eA = traceBookDoc.m_svg.GetSvgElement(ii);
                                if (eA != null)
                                {
                                    for (int l = 0; l < j - c; l++)
                                        traceBookDoc.m_svg.ElementPositionDown(eA);
                                }
                                c++;
                            }
                        }

                        tracePanel.Refresh();

                        MakeThumbnailImage();
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of the top-level command: children are listed first to last, and each selected
        /// element is moved with ElementPositionUp once for every unselected sibling before it. For
        /// example, with children A, B, C, D and only C selected, Vzwei is [-1, -1, 3, -1], so C is
        /// moved up 2 times.
        /// </summary>
        private void menuItemCntBottomLevel_Click(object sender, System.EventArgs e)
        {
            for (int k = 0; k < 4; k++)
            {
                if (traceBookDoc.m_eDocState[k] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    SvgGroup gTop = traceBookDoc.m_svg.GetSvgTopGroup();
                    if (gTop == null)
                        return;

                    int index = -1;
                    ArrayList Vzwei = new ArrayList();
                    SvgElement ele = gTop.getChild();
                    for (; ele != null; ele = ele.getNext())
                    {
                        index = ele.getInternalId();
                        if (tracePanel.m_lstSelSvgID[k].Contains(index))
                            Vzwei.Add(index);
                        else
                            Vzwei.Add(-1);
                    }

                    int c = 0;
                    int i = Vzwei.Count;
                    if (i > 0)
                    {
                        for (int j = 0; j < i; j++)
                        {
                            int ii = (int)Vzwei[j];
                            if (ii > 0)
                            {
                                SvgElement eA = traceBookDoc.m_svg.GetSvgElement(ii);
                                if (eA != null)
                                {
                                    for (int l = 0; l < j - c; l++)
                                        traceBookDoc.m_svg.ElementPositionUp(eA);
                                }
                                c++;
                            }
                        }

                        tracePanel.Refresh();

                        MakeThumbnailImage();
                    }
                }
            }
        }

        /// <summary>
        /// Moves each selected element of an index in STATE_TRANSSHAPE one step with
        /// ElementPositionDown. Only selected ids are collected, in reverse child order, so the
        /// element last in the child list is handled first.
        /// </summary>
        private void menuItemCntPrevLevel_Click(object sender, System.EventArgs e)
        {
            for (int k = 0; k < 4; k++)
            {
                if (traceBookDoc.m_eDocState[k] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    SvgGroup gTop = traceBookDoc.m_svg.GetSvgTopGroup();
                    if (gTop == null)
                        return;

                    int index = -1;
                    ArrayList Vzwei = new ArrayList();
                    SvgElement ele = gTop.getChild();
                    for (; ele != null; ele = ele.getNext())
                    {
                        index = ele.getInternalId();
                        if (tracePanel.m_lstSelSvgID[k].Contains(index))
                            Vzwei.Insert(0, index);
                    }
                    int nCnt = Vzwei.Count;
                    if (nCnt > 0)
                    {
                        for (int i = 0; i < nCnt; i++)
                        {
                            int ii = (int)Vzwei[i];
                            SvgElement eA = traceBookDoc.m_svg.GetSvgElement(ii);
                            if (eA != null)
                                traceBookDoc.m_svg.ElementPositionDown(eA);
                        }

                        tracePanel.Refresh();

                        MakeThumbnailImage();
                    }
                }
            }
        }

        /// <summary>
        /// Moves each selected element one step with ElementPositionUp, handling them in forward
        /// child order, the opposite of the previous-level command.
        /// </summary>
        private void menuItemCntNextLevel_Click(object sender, System.EventArgs e)
        {
            for (int k = 0; k < 4; k++)
            {
                if (traceBookDoc.m_eDocState[k] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    SvgGroup gTop = traceBookDoc.m_svg.GetSvgTopGroup();
                    if (gTop == null)
                        return;

                    int index = -1;
                    ArrayList Vzwei = new ArrayList();
                    SvgElement ele = gTop.getChild();
                    for (; ele != null; ele = ele.getNext())
                    {
                        index = ele.getInternalId();
                        if (tracePanel.m_lstSelSvgID[k].Contains(index))
                            Vzwei.Add(index);
                    }
                    int nCnt = Vzwei.Count;
                    if (nCnt > 0)
                    {
                        for (int i = 0; i < nCnt; i++)
                        {
                            int ii = (int)Vzwei[i];
                            SvgElement eA = traceBookDoc.m_svg.GetSvgElement(ii);
                            if (eA != null)
                                traceBookDoc.m_svg.ElementPositionUp(eA);
                        }
                        tracePanel.Refresh();
                        MakeThumbnailImage();
                    }
                }
            }
        }

        /// <summary>
        /// For each index in STATE_TRANSSHAPE, moves the selected non-tool elements of the top
        /// group into the bottom group. Each one is cloned into the bottom group, the original is
        /// deleted, and the clone is unselected. A cloned image is also removed from the SVG's
        /// animator.
        /// </summary>
        private void menuItemCntMakeBK_Click(object sender, System.EventArgs e)
        {
            for (int kk = 0; kk < 4; kk++)
            {
                if (traceBookDoc.m_eDocState[kk] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    SvgGroup gTop = traceBookDoc.m_svg.GetSvgTopGroup();
                    if (gTop == null)
                        return;
                    SvgGroup gBot = traceBookDoc.m_svg.GetSvgBottomGroup();
                    if (gBot == null)
                        return;

                    int index = -1;
                    ArrayList Vzwei = new ArrayList();
                    SvgElement ele = gTop.getChild();
                    for (; ele != null; ele = ele.getNext())
                    {
                        index = ele.getInternalId();
                        if (tracePanel.m_lstSelSvgID[kk].Contains(index))
                            Vzwei.Add(index);
                    }
                    int nCnt = Vzwei.Count;
                    if (nCnt > 0)
                    {
                        int c;
                        for (c = 0; c < nCnt; c++)
                        {
                            int i = (int)Vzwei[c];
                            if (i > 0)
                            {
                                SvgElement eA = traceBookDoc.m_svg.GetSvgElement(i);
                                if (!eA.IsTool && eA != null)
                                {
                                    // The clone is made from eA, so it has to be created before eA
                                    // is deleted.
                                    SvgElement eB = traceBookDoc.m_svg.CloneElement(gBot, eA);
                                    traceBookDoc.m_svg.DeleteElement(eA);
                                    if (eB != null)
                                    {
                                        if (eB.getElementType() == SvgElement.SvgElementType.typeImage)
                                            traceBookDoc.m_svg.DelImageFromAnimator((SvgImage)eB);
                                        eB.m_bSelected = false;
                                    }
                                }
                            }
                        }
                        // The selection list is emptied because the ids it held belonged to the
                        // deleted originals.
                        tracePanel.m_lstSelSvgID[kk].Clear();
                        tracePanel.Refresh();
                        MakeThumbnailImage();
                    }
                }
            }
        }

        /// <summary>
        /// For each index in STATE_TRANSSHAPE, moves every element of the bottom group back into
        /// the top group, whether or not it is selected. Each clone gets FinishEleAttr and then cnt
        /// calls to ElementPositionUp. Unlike the other commands, this one neither repaints nor
        /// rebuilds the thumbnail.
        /// </summary>
        private void menuItemCntCancelBK_Click(object sender, System.EventArgs e)
        {
            for (int k = 0; k < 4; k++)
            {
                if (traceBookDoc.m_eDocState[k] == TraceBookDoc.OperationState.STATE_TRANSSHAPE)
                {
                    SvgGroup gTop = traceBookDoc.m_svg.GetSvgTopGroup();
                    if (gTop == null)
                        return;
                    SvgGroup gBot = traceBookDoc.m_svg.GetSvgBottomGroup();
                    if (gBot == null)
                        return;

                    int index = -1;
                    ArrayList Vzwei = new ArrayList();
                    SvgElement ele = gBot.getChild();
                    for (; ele != null; ele = ele.getNext())
                    {
                        index = ele.getInternalId();
                        Vzwei.Add(index);
                    }

                    // cnt is the number of top-group children counted once, before any element is
                    // moved back. For example, if the top group holds 3 children, every returned
                    // clone gets 3 ElementPositionUp calls.
                    int cnt = 0;
                    ele = gTop.getChild();
                    while (ele != null)
                    {
                        ele = ele.getNext();
                        cnt++;
                    }

                    int nCnt = Vzwei.Count;
                    int i;
                    for (i = 0; i < nCnt; i++)
                    {
                        int ii = (int)Vzwei[i];
                        if (ii > 0)
                        {
                            SvgElement eA = traceBookDoc.m_svg.GetSvgElement(ii);
                            if (eA != null)
                            {
                                SvgElement eB = traceBookDoc.m_svg.CloneElement(gTop, eA);
                                // The clone is adjusted only when the original was actually
                                // deleted, so a failed delete leaves the clone where CloneElement
                                // put it.
                                if (traceBookDoc.m_svg.DeleteElement(eA))
                                {
                                    if (eB != null)
                                    {
                                        eB.FinishEleAttr();
                                        for (int j = 0; j < cnt; j++)
                                            traceBookDoc.m_svg.ElementPositionUp(eB);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs at least two ids in selection list 0. nAlignMode must be set before
        /// ProcessAlignWithoutRefer runs; the handlers use 0 for Top, 1 for Bottom, 2 for Left, 3
        /// for Right, 4 for Middle and 5 for HMiddle.
        /// </summary>
        private void menuItemCntAlign_Top_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (tracePanel.m_lstSelSvgID[nSel].Count <= 1)
                return;
            nAlignMode = 0;
            ProcessAlignWithoutRefer();
        }

        private void menuItemCntAlign_Bottom_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (tracePanel.m_lstSelSvgID[nSel].Count <= 1)
                return;
            nAlignMode = 1;
            ProcessAlignWithoutRefer();
        }

        private void menuItemCntAlign_Left_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (tracePanel.m_lstSelSvgID[nSel].Count <= 1)
                return;
            nAlignMode = 2;
            ProcessAlignWithoutRefer();
        }

        private void menuItemCntAlign_Right_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (tracePanel.m_lstSelSvgID[nSel].Count <= 1)
                return;
            nAlignMode = 3;
            ProcessAlignWithoutRefer();
        }

        private void menuItemCntAlign_Middle_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (tracePanel.m_lstSelSvgID[nSel].Count <= 1)
                return;
            nAlignMode = 4;
            ProcessAlignWithoutRefer();
        }

        private void menuItemCntAlign_HMiddle_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (tracePanel.m_lstSelSvgID[nSel].Count <= 1)
                return;
            nAlignMode = 5;
            ProcessAlignWithoutRefer();
        }

        /// <summary>
        /// Spreads three or more elements of selection list 0 evenly in the vertical direction. The
        /// elements are ordered by the top edge of their transformed bounding box, and then their
        /// centres are spaced equally between the first and the last, which stay where they are.
        /// </summary>
        private void menuItemCntAlignSameVertInterval_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (tracePanel.m_lstSelSvgID[nSel].Count <= 2)
                return;

            PointF[] ptAlign = new PointF[5];
            // A 2 by 2 bitmap supplies a Graphics object that is used only to build each element's
            // transform matrix; nothing is drawn on it.
            Image image = new Bitmap(2, 2);
            
            Graphics g = Graphics.FromImage(image);
            SvgElement pEle;
            float Yt = 0xffff, Yb = 0, Ybase = 0;
            float[] cacheTops = new float[tracePanel.m_lstSelSvgID[nSel].Count];
            float[] cacheBases = new float[tracePanel.m_lstSelSvgID[nSel].Count];
            int[] cacheIds = new int[tracePanel.m_lstSelSvgID[nSel].Count];
            for (int i = 0; i < tracePanel.m_lstSelSvgID[nSel].Count; ++i)
            {
                pEle = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[nSel][i]);
                // For a rotated element, the centre's offset from the rotation centre is rotated
                // by m_nRotateAngle and then placed back at the rotation centre; otherwise the
                // origin is moved to the centre. Any translation distance is appended afterwards.
                if (pEle.m_bRotated)
                {
                    g.TranslateTransform(pEle.m_nXCenter - pEle.m_nXRotateCenter, pEle.m_nYCenter - pEle.m_nYRotateCenter);
                    g.RotateTransform(pEle.m_nRotateAngle, MatrixOrder.Append);
                    g.TranslateTransform(pEle.m_nXRotateCenter, pEle.m_nYRotateCenter, MatrixOrder.Append);
                }
                else
                {
                    g.TranslateTransform(pEle.m_nXCenter, pEle.m_nYCenter);
                }
                if (pEle.m_bTranslated)
                {
                    g.TranslateTransform(pEle.m_nXTranslateDist, pEle.m_nYTranslateDist, MatrixOrder.Append);
                }
                // Point 0 maps to the element's on-screen centre, and points 1 to 4 are the
                // corners of its bounding rectangle around that centre. The transformed corners
                // give the axis-aligned extent even when the element is rotated.
                ptAlign[0].X = ptAlign[0].Y = 0;
                ptAlign[1].X = pEle.m_rectBounding.Width / 2;
                ptAlign[1].Y = pEle.m_rectBounding.Height / 2;
                ptAlign[2].X = pEle.m_rectBounding.Width / 2;
                ptAlign[2].Y = -pEle.m_rectBounding.Height / 2;
                ptAlign[3].X = -pEle.m_rectBounding.Width / 2;
                ptAlign[3].Y = -pEle.m_rectBounding.Height / 2;
                ptAlign[4].X = -pEle.m_rectBounding.Width / 2;
                ptAlign[4].Y = pEle.m_rectBounding.Height / 2;
                // Graphics.Transform returns a copy of the matrix, so the copy is disposed here,
                // and ResetTransform clears the accumulated transforms before the next element.
                using (Matrix mtx = g.Transform)
                {
                    mtx.TransformPoints(ptAlign);
                }
                g.ResetTransform();
                float xMinT = Math.Min(ptAlign[1].X < ptAlign[2].X ? ptAlign[1].X : ptAlign[2].X,
                        ptAlign[3].X < ptAlign[4].X ? ptAlign[3].X : ptAlign[4].X);
                float yMinT = Math.Min(ptAlign[1].Y < ptAlign[2].Y ? ptAlign[1].Y : ptAlign[2].Y,
                    ptAlign[3].Y < ptAlign[4].Y ? ptAlign[3].Y : ptAlign[4].Y);
                float xMaxT = Math.Max(ptAlign[1].X > ptAlign[2].X ? ptAlign[1].X : ptAlign[2].X,
                   ptAlign[3].X > ptAlign[4].X ? ptAlign[3].X : ptAlign[4].X);
                float yMaxT = Math.Max(ptAlign[1].Y > ptAlign[2].Y ? ptAlign[1].Y : ptAlign[2].Y,
                   ptAlign[3].Y > ptAlign[4].Y ? ptAlign[3].Y : ptAlign[4].Y);
                float dxT = ptAlign[0].X;
                float dyT = ptAlign[0].Y;
                if (Yt > yMinT) Yt = yMinT;
                if (Yb < yMaxT) Yb = yMaxT;
                
                // Insertion sort on the transformed top edge: p is the first slot whose top is
                // greater than the new one, and the later slots shift right. Equal tops keep their
                // selection order. Each slot stores the top, the centre y and the element id
                // together.
                int p=0;
                for (; p < i; ++p)
                    if (yMinT < cacheTops[p])
                        break;
                if (p != i)
                {
                    for (int mm = i; mm > p; --mm)
                    {
                        cacheTops[mm] = cacheTops[mm - 1];
                        cacheIds[mm] = cacheIds[mm - 1];
                        cacheBases[mm] = cacheBases[mm - 1];
                    }
                }

                cacheTops[p] = yMinT;
                cacheBases[p] = dyT;
                cacheIds[p] = (int)tracePanel.m_lstSelSvgID[nSel][i];
            }
            g.Dispose();
            image.Dispose();
            // The step is (last centre - first centre) / (count - 1). For example, with centres
            // 10, 40 and 100 in sorted order, the step is 45, and the middle element is panned by
            // 10 + 45 - 40 = 15.
            Ybase = cacheBases[0];
            Yb = cacheBases[cacheBases.Length - 1];
            Yt = (Yb - Ybase) / (cacheIds.Length - 1);
            for (int i = 1; i < cacheIds.Length - 1; ++i)
            {
                pEle = traceBookDoc.m_svg.GetSvgElement(cacheIds[i]);
                // SvgPan shifts the element by the difference, and SvgEnd then finishes the move;
                // the first and last elements are not touched.
                pEle.SvgPan(0, Ybase + i * Yt - cacheBases[i]);
                pEle.SvgEnd();
            }

            tracePanel.Refresh();
        }
        /// <summary>
        /// Horizontal counterpart of the equal vertical spacing command. It needs three or more ids
        /// in selection list 0, sorts the elements by the left edge of their transformed bounding
        /// box, and spaces their centre x values evenly between the leftmost-sorted and
        /// rightmost-sorted elements.
        /// </summary>
        private void menuItemCntAlignSameHorzInterval_Click(object sender, System.EventArgs e)
        {
            int nSel = 0;
            if (tracePanel.m_lstSelSvgID[nSel].Count <= 2)
                return;

            PointF[] ptAlign = new PointF[5];
            Image image = new Bitmap(2, 2);

            Graphics g = Graphics.FromImage(image);
            SvgElement pEle;
            float Xl = 0xffff,Xr=0,Xbase=0;
            float[] cacheLefts = new float[tracePanel.m_lstSelSvgID[nSel].Count];
            float[] cacheBases = new float[tracePanel.m_lstSelSvgID[nSel].Count];
            int[] cacheIds = new int[tracePanel.m_lstSelSvgID[nSel].Count];
            for (int i = 0; i < tracePanel.m_lstSelSvgID[nSel].Count; ++i)
            {
                pEle = traceBookDoc.m_svg.GetSvgElement((int)tracePanel.m_lstSelSvgID[nSel][i]);
                if (pEle.m_bRotated)
                {
                    g.TranslateTransform(pEle.m_nXCenter - pEle.m_nXRotateCenter, pEle.m_nYCenter - pEle.m_nYRotateCenter);
                    g.RotateTransform(pEle.m_nRotateAngle, MatrixOrder.Append);
                    g.TranslateTransform(pEle.m_nXRotateCenter, pEle.m_nYRotateCenter, MatrixOrder.Append);
                }
                else
                {
                    g.TranslateTransform(pEle.m_nXCenter, pEle.m_nYCenter);
                }
                if (pEle.m_bTranslated)
                {
                    g.TranslateTransform(pEle.m_nXTranslateDist, pEle.m_nYTranslateDist, MatrixOrder.Append);
                }
                ptAlign[0].X = ptAlign[0].Y = 0;
                ptAlign[1].X = pEle.m_rectBounding.Width / 2;
                ptAlign[1].Y = pEle.m_rectBounding.Height / 2;
                ptAlign[2].X = pEle.m_rectBounding.Width / 2;
                ptAlign[2].Y = -pEle.m_rectBounding.Height / 2;
                ptAlign[3].X = -pEle.m_rectBounding.Width / 2;
                ptAlign[3].Y = -pEle.m_rectBounding.Height / 2;
                ptAlign[4].X = -pEle.m_rectBounding.Width / 2;
                ptAlign[4].Y = pEle.m_rectBounding.Height / 2;
                using (Matrix mtx = g.Transform)
                {
                    mtx.TransformPoints(ptAlign);
                }
                g.ResetTransform();
                float xMinT = Math.Min(ptAlign[1].X < ptAlign[2].X ? ptAlign[1].X : ptAlign[2].X,
                        ptAlign[3].X < ptAlign[4].X ? ptAlign[3].X : ptAlign[4].X);
                float xMaxT = Math.Max(ptAlign[1].X > ptAlign[2].X ? ptAlign[1].X : ptAlign[2].X,
                   ptAlign[3].X > ptAlign[4].X ? ptAlign[3].X : ptAlign[4].X);
                float dxT = ptAlign[0].X;
                if (Xl > xMinT) Xl = xMinT;
                if (Xr < xMaxT) Xr = xMaxT;
                // Same insertion sort as the vertical version, keyed on the transformed left edge,
                // with the centre x stored alongside in cacheBases.
                int p = 0;
                for (; p < i; ++p)
                    if (xMinT < cacheLefts[p])
                        break;
                if (p != i)
                {
                    for (int mm = i; mm > p; --mm)
                    {
                        cacheLefts[mm] = cacheLefts[mm - 1];
                        cacheIds[mm] = cacheIds[mm - 1];
                        cacheBases[mm] = cacheBases[mm - 1];
                    }
                }
                cacheLefts[p] = xMinT;
                cacheBases[p] = dxT;
                cacheIds[p] = (int)tracePanel.m_lstSelSvgID[nSel][i];
            }
            g.Dispose();
            image.Dispose();
            // For example, with sorted centres 0, 20 and 60, the step is 30, and the middle
            // element is panned right by 0 + 30 - 20 = 10.
            Xbase = cacheBases[0];
            Xr = cacheBases[cacheBases.Length - 1];
            Xl = (Xr - Xbase) / (cacheIds.Length - 1);
            for (int i = 1; i < cacheIds.Length-1; ++i )
            {
                pEle = traceBookDoc.m_svg.GetSvgElement(cacheIds[i]);
                pEle.SvgPan(Xbase + i * Xl - cacheBases[i], 0);
                pEle.SvgEnd();
            }

            tracePanel.Refresh();
        }
        #endregion
    }
}
