/*
 * Handles mouse movement for one pen, selected by indexPen, by dispatching on that pen's state in
 * m_ViewState and acting on the SVG document held in m_docTraceBook. Idle moves run a throttled
 * hit test that picks the cursor, select moves grow a rubber-band selection or drag the page out,
 * and pan, stretch, rotate, rotate-centre and border-size moves change the selected elements.
 * Math-tool moves draw a line, arc or pie beside a ruler, triangle or protractor. The per-pen
 * arrays m_ptPrev, m_ptSelStart, m_nCurSvgId and m_lstSelSvgID are read as set before the move
 * began; most branches move m_ptPrev to the current point after each step so the next delta counts
 * only new motion. Undo records go through AddCancelStruct whenever a new element is created, and
 * m_bTransShape marks that the pen's gesture changed something.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;

using SVGLib;
using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client;
using System.Drawing.Imaging;
using FenmeNo.BBT.Client.Application;
using System.Drawing.Printing;
namespace TraceBook
{
    ///<summary>
    ///planel类，显示svg文档，以及用户对svg文档进行操作
    ///</summary>
    /// ******************************************************************************************* 
	/// 类型名称: TracePanel
	/// 命名空间: TraceBook
	/// 继承类型: Panel
	/// 实现接口: ITRACEPanel
	/// 功能描述: 画板
	/// ******************************************************************************************* 	
    public partial class TracePanel : Panel, ITRACEPanel
    {
        #region 铅笔类型是量角器的画线方式
        /// <summary>
        /// 铅笔类型是量角器的画线方式
        /// </summary>
        public void MouseMoveTransShape(Point p, int indexPen)
        {
            // Each pen index has its own state, previous point and selection list, so several pens
            // can be in different modes at the same moment without touching each other's data.
            switch (m_ViewState[indexPen])
            {
                case OperationMode.STATE_IDLE:
                    // Idle hit testing is throttled per pen: Environment.TickCount counts
                    // milliseconds, so a new test runs at most once every 100 ms for this pen.
                    if (Environment.TickCount - m_iSelectObjectTickCount[indexPen] < 100)
                        break;

                    // The timestamp is stored before the distance check, so a move that is too
                    // short still restarts the 100 ms wait.
                    m_iSelectObjectTickCount[indexPen] = Environment.TickCount;

                    // Squared distance from the last tested point; the cutoff of 50 needs about 7
                    // pixels of travel, for example (5,5) gives 50 and passes, while (5,4) gives
                    // 41 and is skipped.
                    int dx = p.X - m_ptPrev[indexPen].X;
                    int dy = p.Y - m_ptPrev[indexPen].Y;
                    int dist = dx * dx + dy * dy;
                    if (dist < 50)
                        break;

                    // SearchCursorPos returns the kind of spot under the pointer and writes the
                    // hit element's id into m_nCurSvgId through ref; the stretch, rotate and
                    // math-tool branches below use that id later.
                    m_nCurCursorType[indexPen] = m_docTraceBook.SearchCursorPos(p, ref m_nCurSvgId[indexPen]);
                    // A value of -1 after the cast means no element was hit, so the default arrow
                    // is shown.
                    if ((int)m_nCurCursorType[indexPen] == -1)
                        Cursor = Cursors.Default;
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppSelect)
                        Cursor = Cursors.SizeAll;
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppRotate)
                        Cursor = m_cursorRotate;
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppScale)
                        Cursor = Cursors.SizeNWSE;
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppContextMenu)
                        Cursor = Cursors.Hand;
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppContextMenu)
                        Cursor = Cursors.Hand;
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppRotateCenter)
                    {
                        // The rotate-centre handle shows a cross only while m_bCanMoveRotateCenter
                        // allows it to be dragged; otherwise it looks like an ordinary move
                        // handle.
                        if (m_bCanMoveRotateCenter)
                            Cursor = Cursors.Cross;
                        else
                            Cursor = Cursors.SizeAll;
                    }
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppRightBorder)
                        Cursor = Cursors.SizeWE;
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppBottomBorder)
                        Cursor = Cursors.SizeNS;
                    else if (m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppHotRegions
                        || m_nCurCursorType[indexPen] == SvgElement.PointPosition.ppHotOtherRegions)
                    {
                        // Both kinds of hot region share the cross cursor.
                        Cursor = Cursors.Cross;
                    }
                    // m_ptPrev is updated only after a hit test has run, so the 50 threshold above
                    // is measured from the last tested point, not from the last mouse event.
                    this.m_ptPrev[indexPen] = p;
                    this.m_ptPrev[indexPen] = p;
                    break;

                // Select state: while the left button is held, either the whole page is dragged
                // out of the panel or the rubber-band rectangle from m_ptSelStart to the pointer
                // is rebuilt.
                case OperationMode.STATE_SELECT:
                    try
                    {
                        // Control.MouseButtons reads the live button state, so the drag-out is
                        // considered only while the left button is actually down.
                        if (Control.MouseButtons == MouseButtons.Left)
                        {
                            // Drag-out starts when the pointer goes more than 10 pixels past the
                            // panel's left edge, or, when the main form is not docked left, more
                            // than 10 pixels past the toolbox's left edge.
                            if (p.X < -10 || (!m_mainForm.m_bDockLeft && p.X > m_mainForm.toolBox.Left + 10))
                            {
                                // Only an empty selection counts as dragging the whole page; with
                                // elements selected the code falls through to the rectangle
                                // update.
                                if (m_lstSelSvgID[indexPen].Count == 0)
                                {
                                    // These flags are set before DoDragDrop, which blocks until
                                    // the drop finishes, so any drop handler that runs during the
                                    // operation sees the drag as coming from this panel with the
                                    // whole page selected.
                                    m_bDragFromPanel[indexPen] = true;
                                    m_bTransShape[indexPen] = true;
                                    m_bSelAllFlag = true;
                                    string buf = "Panel:0";
                                    // A Move result commits the pending transform; Copy and None
                                    // both cancel it, so the page itself stays unchanged unless
                                    // the target accepted a move.
                                    DragDropEffects effect = DoDragDrop(buf, DragDropEffects.All);
                                    if (effect == DragDropEffects.Move)
                                    {
                                        this.EndTransShape(indexPen);
                                    }
                                    else if (effect == DragDropEffects.Copy)
                                    {
                                        this.CancelTransShape(indexPen);
                                    }
                                    else if (effect == DragDropEffects.None)
                                    {
                                        this.CancelTransShape(indexPen);
                                    }
                                    // After the drop, all drag flags are cleared and the pen
                                    // returns to idle; the return skips the rectangle code because
                                    // the gesture is over.
                                    m_bDragFromPanel[indexPen] = false;
                                    m_bSelAllFlag = false;
                                    m_bTransShape[indexPen] = false;
                                    m_ViewState[indexPen] = OperationMode.STATE_IDLE;
                                    return;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The rectangle is rebuilt only when the pointer has moved more than 2 pixels
                    // since the last update: (2,0) gives 4 and returns, while (2,1) gives 5 and
                    // continues.
                    int resize_x = p.X - m_ptPrev[indexPen].X;
                    int resize_y = p.Y - m_ptPrev[indexPen].Y;
                    int resize_d = resize_x * resize_x + resize_y * resize_y;

                    if (resize_d <= 4)
                        return;

                    // The rectangle is normalised so any drag direction works: start (100,80) and
                    // pointer (60,120) give x 60, y 80, width 40, height 40.
                    int nX = p.X > m_ptSelStart[indexPen].X ? m_ptSelStart[indexPen].X : p.X;
                    int nY = p.Y > m_ptSelStart[indexPen].Y ? m_ptSelStart[indexPen].Y : p.Y;
                    int nWidth = Math.Abs(p.X - m_ptSelStart[indexPen].X);
                    int nHeight = Math.Abs(p.Y - m_ptSelStart[indexPen].Y);

                    // The rectangle is kept per pen so the paint code can draw this pen's rubber
                    // band.
                    m_rectSelRange[indexPen] = new Rectangle(nX, nY, nWidth, nHeight);

                    //先将所有在选择方框内的图素选中
                    m_docTraceBook.ResetSvgSelectFlag(indexPen);
                    // Flags and the ID list are cleared and refilled on every update, so shrinking
                    // the rectangle deselects elements that fall outside it again.
                    m_lstSelSvgID[indexPen].Clear();
                    // SetSvgRangeSelectFlag marks the elements inside the rectangle and fills the
                    // pen's list with their IDs through ref.
                    m_docTraceBook.SetSvgRangeSelectFlag(m_rectSelRange[indexPen], ref m_lstSelSvgID[indexPen]);

                    //查看是否有选中的svg，如果有，就将剪切、删除等按钮打开。
                    if (m_lstSelSvgID[indexPen].Count > 0)
                    {
                        // Copy, cut and delete are switched on together on both the toolbar and
                        // the Edit menu, so the two stay in step with whether anything is
                        // selected.
                        m_mainForm.tbUpCopy_new.Enabled = true;
                        m_mainForm.tbUpCut_new.Enabled = true;
                        m_mainForm.tbUpDel_new.Enabled = true;
                        m_mainForm.menuItem_Edit_Copy.Enabled = true;
                        m_mainForm.menuItem_Edit_Cut.Enabled = true;
                        m_mainForm.menuItem_Edit_Delete.Enabled = true;
                    }
                    else
                    {
                        // With an empty selection the same six commands are switched off again.
                        m_mainForm.tbUpCopy_new.Enabled = false;
                        m_mainForm.tbUpCut_new.Enabled = false;
                        m_mainForm.tbUpDel_new.Enabled = false;
                        m_mainForm.menuItem_Edit_Copy.Enabled = false;
                        m_mainForm.menuItem_Edit_Cut.Enabled = false;
                        m_mainForm.menuItem_Edit_Delete.Enabled = false;
                    }
                    // Refresh repaints at once, so the rubber band and the selection marks follow
                    // the pointer.
                    Refresh();
                    // m_ptPrev advances only after a real update, so the 2-pixel threshold is
                    // measured from the last drawn rectangle.
                    m_ptPrev[indexPen] = p;
                    m_bTransShape[indexPen] = true;
                    break;

                // Pan state: moves every selected element by the pointer delta since the last
                // step, creating drag copies first where needed, and can drag the selection out of
                // the parent.
                case OperationMode.STATE_PAN:

                    // While fMoving is set, pan moves are ignored entirely.
                    if (fMoving)
                        return;
                    // The previous polyline reference, the move cleanup, fCanMove and moveControl
                    // are reset before the selection count is checked, and the document is marked
                    // dirty even if nothing is selected.
                    _svgPrevPolyline = null;
                    m_docTraceBook.MoveCleanup();
                    fCanMove = false;
                    moveControl.Hide();
                    m_docTraceBook.m_bIsDirty = true;

                    #region 图素移动
                    // The count is captured once; the loop below uses it after the drag-copy step
                    // may have replaced IDs in place.
                    int nSelectCount = m_lstSelSvgID[indexPen].Count;
                    if (nSelectCount <= 0)
                        break;

                    int nSvgID = -1;
                    int nDistXPen = p.X - m_ptPrev[indexPen].X;
                    int nDistYPen = p.Y - m_ptPrev[indexPen].Y;

                    // On the first real movement of a drag, each selected non-tool element with
                    // m_bSvgDragCopy set is cloned, the clone takes its place in the selection and
                    // the original is deselected, so the rest of the drag moves the copy and
                    // leaves the original where it was.
                    if (m_bDragCopyed == false)
                    {
                        // The deltas are integers, so comparing them with 0.5 means any movement
                        // of at least one pixel.
                        if (Math.Abs(nDistXPen) > 0.5 || Math.Abs(nDistYPen) > 0.5)
                        {
                            // The flag is set before cloning, so later moves of the same drag do
                            // not clone again while it stays true.
                            m_bDragCopyed = true;
                            SvgElement svgElement = null;
                            ArrayList arrList = null;
                            for (int i = 0; i < m_lstSelSvgID[indexPen].Count; i++)
                            {
                                svgElement = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][i]);
                                if (svgElement != null && !svgElement.IsTool && svgElement.m_bSvgDragCopy)
                                {
                                    SvgElement cloneEle = m_docTraceBook.m_svg.CloneElement(svgElement.getParent(), svgElement);

                                    svgElement.m_bSelected = false;
                                    cloneEle.m_bSelected = true;

                                    // The clone's ID is written into the same list slot, keeping
                                    // the list length and order unchanged.
                                    m_lstSelSvgID[indexPen][i] = cloneEle.getInternalId();
                                    arrList = new ArrayList();
                                    arrList.Add(cloneEle.getInternalId());
                                    // Each clone gets its own undo entry as an element addition on
                                    // the current page m_nIndexSvg.
                                    m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, arrList);
                                }
                            }
                        }
                    }

                    // When background caching is on, the first transform step renders the document
                    // into m_imgBackground once; m_bNeedBackground keeps later steps from
                    // redrawing it until it is cleared.
                    if (m_bDrawInBackgroundImage)
                    {
                        if (!m_bNeedBackground)
                        {
                            Graphics g = Graphics.FromImage(m_imgBackground);
                            m_docTraceBook.XunHuanSvgDrawBackground(g);
                            g.Dispose();
                            m_bNeedBackground = true;
                        }
                    }

                    // The same delta is applied to every selected element, so the group keeps its
                    // layout.
                    for (int i = 0; i < nSelectCount; i++)
                    {
                        nSvgID = (int)m_lstSelSvgID[indexPen][i];
                        m_docTraceBook.ProcessSvgPan(nSvgID, nDistXPen, nDistYPen);
                    }

                    m_bTransShape[indexPen] = true;
                    // The pointer is converted into the parent's client coordinates to test
                    // whether it has left the parent horizontally.
                    Point ptInParent = this.Parent.PointToClient(this.PointToScreen(p));

                    // In multi-pen mode the selection cannot be dragged out; only the plain move
                    // above takes place.
                    if (m_mainForm.tbUpMultiPen_new.Checked)
                    {
                    }
                    else
                    {
                        if (ptInParent.X < 0 || ptInParent.X > this.Parent.Width)
                        {
                            m_bDragFromPanel[indexPen] = true;
                            string buf = "";
                            // The drag payload is "Panel:0" when the whole-page flag m_bSelAllFlag
                            // is set and "Panel:1" otherwise.
                            if (m_bSelAllFlag)
                                buf = "Panel:" + "0";
                            else
                                buf = "Panel:" + "1";

                            // As in the select branch, Move commits the transform while Copy and
                            // None cancel it.
                            DragDropEffects effect = DoDragDrop(buf, DragDropEffects.All);
                            if (effect == DragDropEffects.Move)
                            {

                                this.EndTransShape(indexPen);
                            }
                            else if (effect == DragDropEffects.Copy)
                            {

                                this.CancelTransShape(indexPen);
                            }
                            else if (effect == DragDropEffects.None)
                            {
                                this.CancelTransShape(indexPen);
                            }
                            // The cached background is marked stale so the next transform rebuilds
                            // it, and the page thumbnail is regenerated after the drop.
                            this.m_bNeedBackground = false;
                            m_mainForm.MakeThumbnailImage();

                            m_bDragFromPanel[indexPen] = false;
                            // Returning here skips the m_ptPrev update, because the drag has
                            // already ended.
                            return;
                        }
                    }
                    // The previous point moves forward only after the elements have moved, so each
                    // step moves by the new motion alone: prev (10,10) and p (13,12) move the
                    // selection by (3,2).
                    m_ptPrev[indexPen] = p;
                    Refresh();
                    #endregion
                    break;

                // Stretch state: resizes the single element found by the hit test, kept in
                // m_nCurSvgId.
                case OperationMode.STATE_STRETCH:

                    if (fMoving)
                        return;
                    _svgPrevPolyline = null;
                    m_docTraceBook.MoveCleanup();
                    fCanMove = false;
                    moveControl.Hide();

                    int nSelectCount1 = m_lstSelSvgID[indexPen].Count;
                    // Stretching needs exactly one selected element; zero or several selected
                    // elements make the move do nothing.
                    if (nSelectCount1 != 1)
                        return;

                    int handle_X = p.X - m_ptPrev[indexPen].X;
                    int handle_Y = p.Y - m_ptPrev[indexPen].Y;
                    int distance = handle_X * handle_X + handle_Y * handle_Y;
                    // A move shorter than 3 pixels is ignored: (2,2) gives 8 and returns, while
                    // (3,0) gives 9 and continues.
                    if (distance < 9)
                        return;

                    if (m_bDrawInBackgroundImage)
                    {
                        if (!m_bNeedBackground)
                        {
                            Graphics g = Graphics.FromImage(m_imgBackground);
                            m_docTraceBook.XunHuanSvgDrawBackground(g);
                            g.Dispose();
                            m_bNeedBackground = true;
                        }
                    }

                    // Text elements are stretched through SvgText.SvgStretch with a Graphics for
                    // this window, which the using block disposes; this branch does not advance
                    // m_ptPrev, so the 3-pixel test for text is still measured from the earlier
                    // point.
                    if (m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]).getElementType() == SvgElement.SvgElementType.typeText)
                    {
                        SvgText text = (SvgText)m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                        using (Graphics g = Graphics.FromHwnd(this.Handle))
                        {
                            text.SvgStretch(p, g);
                        }
                        Refresh();
                    }
                    else
                    {
                        // ProcessSvgStretch reports whether the stretch was applied; only then do
                        // m_ptPrev and the display advance, so a rejected step keeps building
                        // distance from the old point.
                        if (m_docTraceBook.ProcessSvgStretch(m_nCurSvgId[indexPen], p))
                        {
                            m_ptPrev[indexPen] = p;
                            Refresh();
                        }
                    }
                    m_bTransShape[indexPen] = true;
                    return;

                // Rotate state: either turns the selection in place by the angle swept around the
                // hit element, or, for elements with m_bRotateMove, carries the element's centre
                // along with the pointer while it turns.
                case OperationMode.STATE_ROTATE:

                    if (fMoving)
                        return;
                    #region 图素旋转
                    int nSelectCount3 = m_lstSelSvgID[indexPen].Count;
                    if (nSelectCount3 <= 0)
                        break;

                    int nDistX3 = p.X - m_ptPrev[indexPen].X;
                    int nDistY3 = p.Y - m_ptPrev[indexPen].Y;

                    bool bPreRotate = false;
                    int nSvgID3 = -1;
                    SvgElement svgEle3 = null;

                    // If any selected element has m_bRotateMove set, the whole selection uses the
                    // orbit mode below instead of rotating in place.
                    for (int i = 0; i < nSelectCount3; i++)
                    {
                        svgEle3 = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][i]);
                        if (svgEle3.m_bRotateMove)
                        {
                            bPreRotate = true;
                            break;
                        }
                    }

                    if (m_bDrawInBackgroundImage)
                    {
                        if (!m_bNeedBackground)
                        {
                            Graphics g = Graphics.FromImage(m_imgBackground);
                            m_docTraceBook.XunHuanSvgDrawBackground(g);
                            g.Dispose();
                            m_bNeedBackground = true;
                        }
                    }
                    if (bPreRotate == false)
                    {
                       
                        // With several elements selected, the angle is computed once from the hit
                        // element and the previous and current points, then applied to every
                        // selected element so the group turns by the same amount.
                        if (nSelectCount3 > 1)
                        {
                            float fAngle = m_docTraceBook.GetSvgRotateAngle(m_nCurSvgId[indexPen], m_ptPrev[indexPen], p);
                            float fDist = m_docTraceBook.GetSvgRotateDist(m_nCurSvgId[indexPen], m_ptPrev[indexPen], p);
                            nSvgID3 = -1;

                            for (int i = 0; i < nSelectCount3; i++)
                            {
                                nSvgID3 = (int)m_lstSelSvgID[indexPen][i];
                                m_docTraceBook.ProcessSvgAngleRotate(nSvgID3, fAngle);
                            }
                        }
                        else
                        {
                            float fAngle = m_docTraceBook.GetSvgRotateAngle(m_nCurSvgId[indexPen], m_ptPrev[indexPen], p);
                            float fDist = m_docTraceBook.GetSvgRotateDist(m_nCurSvgId[indexPen], m_ptPrev[indexPen], p);

                            // With one element selected, the angle rotates that element and may
                            // also drive the compass arc below.
                            m_docTraceBook.ProcessSvgAngleRotate(m_nCurSvgId[indexPen], fAngle);
                            SvgElement svgEle = m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                            // When the rotated element is the one recorded as m_nSvgCompassesId,
                            // an arc is created on the first step and then tracks the angle the
                            // compass has swept.
                            if (svgEle != null && svgEle.getInternalId() == m_mainForm.m_nSvgCompassesId)
                            {
                                if (svgArc == null)
                                {
                                    svgArc = m_docTraceBook.m_svg.AddArc(m_docTraceBook.m_parentSvgEle);
                                 
                                    // Width and height both come from twice the compass image
                                    // width, so the arc's bounds are square and the image width
                                    // acts as the radius.
                                    svgArc.nWidth = ((SvgImage)svgEle).nWidth * 2;
                                    svgArc.nHeight = ((SvgImage)svgEle).nWidth * 2;
                                    // The start angle is the compass's initial angle reduced below
                                    // 360 in magnitude with its sign kept: 400 gives 40 and -400
                                    // gives -40.
                                    if (svgEle.m_nRotateAngle0 > 0)
                                    {
                                        svgArc.nStartAngle = svgEle.m_nRotateAngle0 % 360;
                                    }
                                    else
                                    {
                                        svgArc.nStartAngle = -(-svgEle.m_nRotateAngle0 % 360);
                                    }


                                    // The sweep is the current angle minus the initial one, for
                                    // example 100 and 30 give 70 degrees.
                                    svgArc.nSweepAngle = svgEle.m_nRotateAngle - svgEle.m_nRotateAngle0;
                                    svgArc.m_nRotateAngle = 0;
                                    svgArc.m_nXCenter = svgArc.m_nXRotateCenter = svgEle.m_nXRotateCenter;
                                    svgArc.m_nYCenter = svgArc.m_nYRotateCenter = svgEle.m_nYRotateCenter;

                                    // The same order as in every shape-creating branch: finish the
                                    // shape, unlink the tool element and give it back its parent,
                                    // then set stroke, fill and width from the pen before
                                    // FinishEleAttr.
                                    svgArc.SvgEnd();
                                    SvgElement svgParent = svgEle.getParent();
                                    svgEle.unlinkElement();
                                    svgEle.setParent(svgParent);
                                    svgArc.Stroke = m_docTraceBook.m_colorStroke[indexPen];
                                    svgArc.Fill = m_docTraceBook.m_colorFill[indexPen];
                                    // The stroke width is formatted with
                                    // MainForm.localFormatProvider so the attribute text uses the
                                    // same number format everywhere.
                                    svgArc.StrokeWidth = m_docTraceBook.m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                    svgArc.FinishEleAttr();

                                    ArrayList arrList = new ArrayList(1);
                                    arrList.Add(svgArc.getInternalId());
                                    // The new arc gets an undo entry as an element addition on the
                                    // current page.
                                    m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, arrList);

                                    // Toolbox button 1 and the next-page menu item are enabled,
                                    // and the arc's ID is added to FocusIdArray.
                                    m_mainForm.toolBox.EnableButton(1, true);
                                    m_mainForm.menuItem_View_NextPage.Enabled = true;
                                    FocusIdArray.Add(svgArc.getInternalId());
                                }
                                else
                                    svgArc.nSweepAngle = svgEle.m_nRotateAngle - svgEle.m_nRotateAngle0;
                            }
                        }

                    }
                    else
                    {
                        // On the first orbit step, the distance from the press point to the
                        // element's centre is stored in nDistRotate and reused as the radius for
                        // the rest of the gesture.
                        if (fFirstRotate)
                        {
                            fFirstRotate = false;
                            //记录旋转半径
                            SvgElement svgEle1 = m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                            float dX = m_ptPrev[indexPen].X - svgEle1.m_nXCenter;
                            float dY = m_ptPrev[indexPen].Y - svgEle1.m_nYCenter;
                            nDistRotate = (float)Math.Sqrt(dX * dX + dY * dY);
                            svgEle1.raiseEvent();
                        }

                        // With several elements, the first selected element leads: its centre is
                        // placed against the pointer and the other elements copy its offset and
                        // angle change.
                        if (nSelectCount3 > 1)
                        {
                            //先旋转群体图素
                            m_nCurSvgId[indexPen] = (int)m_lstSelSvgID[indexPen][0];

                            // The centre is put at distance nDistRotate from the pointer along the
                            // direction given by the rotation angle θ, as (-r·sinθ, r·cosθ): with
                            // r 50 and p (200,100), θ 0 gives (200,150) and θ 90 gives (150,100).
                            double tempDX = -nDistRotate * Math.Sin(m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]).m_nRotateAngle * Math.PI / 180);
                            double tempDY = nDistRotate * Math.Cos(m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]).m_nRotateAngle * Math.PI / 180);

                            tempDX += p.X;
                            tempDY += p.Y;

                            //计算偏移量
                            SvgElement svgEle = m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);

                            // The offset is the lead centre's jump for this step; adding it to the
                            // other elements moves the group as one.
                            float offsetX = (float)tempDX - svgEle.m_nXCenter;
                            float offsetY = (float)tempDY - svgEle.m_nYCenter;

                            svgEle.m_nXCenter = svgEle.m_nXRotateCenter = (float)tempDX;
                            svgEle.m_nYCenter = svgEle.m_nYRotateCenter = (float)tempDY;

                            //记录旋转度数
                            float fAngle = svgEle.m_nRotateAngle;
                            // The lead's angle is read before and after ProcessSvgPointRotate, so
                            // fAngle becomes just this step's change, which the other elements
                            // then receive.
                            m_docTraceBook.ProcessSvgPointRotate(m_nCurSvgId[indexPen], m_ptPrev[indexPen], p);
                            fAngle = svgEle.m_nRotateAngle - fAngle;

                            SvgElement svgEle1 = null;
                            // The loop starts at 1 because element 0 is the lead and has already
                            // been moved and rotated.
                            for (int i = 1; i < nSelectCount3; i++)
                            {
                                svgEle1 = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][i]);
                                //修改偏移量
                                svgEle1.m_nXCenter = svgEle1.m_nXRotateCenter += (float)offsetX;
                                svgEle1.m_nYCenter = svgEle1.m_nYRotateCenter += (float)offsetY;
                                //旋转图素
                                m_docTraceBook.ProcessSvgAngleRotate((int)m_lstSelSvgID[indexPen][i], fAngle);
                            }
                        }
                        else
                        {
                            // A single element uses the same placement of its centre before
                            // ProcessSvgPointRotate turns it.
                            double tempDX = -nDistRotate * Math.Sin(m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]).m_nRotateAngle * Math.PI / 180);
                            double tempDY = nDistRotate * Math.Cos(m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]).m_nRotateAngle * Math.PI / 180);

                            tempDX += p.X;
                            tempDY += p.Y;

                            //修改旋转中心
                            SvgElement svgEle = m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                            svgEle.m_nXCenter = svgEle.m_nXRotateCenter = (float)tempDX;
                            svgEle.m_nYCenter = svgEle.m_nYRotateCenter = (float)tempDY;

                            m_docTraceBook.ProcessSvgPointRotate(m_nCurSvgId[indexPen], m_ptPrev[indexPen], p);
                        }
                    }

                    // The previous point advances so the next rotation step is measured from here.
                    m_ptPrev[indexPen] = p;

                    m_bTransShape[indexPen] = true;
                    Refresh();
                    #endregion
                    break;

                // Rotate-centre state: drags the rotation centre of a single element while
                // m_bCanMoveRotateCenter allows it.
                case OperationMode.STATE_ROTATECENTER:        // 移动旋转中心
                    {
                        if (m_bCanMoveRotateCenter && m_lstSelSvgID[indexPen].Count == 1)
                        {
                            // m_bRotateCenterMoved is set before the null and lock checks, so it
                            // is true even when a locked element is left unchanged.
                            m_bRotateCenterMoved = true;
                            SvgElement svgEle = null;
                            svgEle = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][0]);
                            if (svgEle == null || svgEle.IsLocked)
                                break;

                            // SetRotateCenter gets a Graphics for this window, which is disposed
                            // after raiseEvent.
                            Graphics g = Graphics.FromHwnd(this.Handle);
                            svgEle.SetRotateCenter(g, new PointF((float)p.X, (float)p.Y));
                            svgEle.raiseEvent();
                            g.Dispose();
                            Refresh();
                        }
                    }
                    break;

                // The horizontal border stretch passes the absolute pointer position to each
                // selected element with no distance threshold and no m_ptPrev update.
                case OperationMode.STATE_SIZEWE:
                    for (int i = 0; i < m_lstSelSvgID[indexPen].Count; i++)
                    {
                        SvgElement svgEle = null;
                        svgEle = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][i]);
                        svgEle.SvgWEStretch(p);
                        svgEle.raiseEvent();
                    }
                    m_bTransShape[indexPen] = true;
                    Refresh();
                    break;

                // The vertical border stretch works like the horizontal one, using SvgNSStretch.
                case OperationMode.STATE_SIZENS:
                    for (int i = 0; i < m_lstSelSvgID[indexPen].Count; i++)
                    {
                        SvgElement svgEle = null;
                        svgEle = m_docTraceBook.m_svg.GetSvgElement((int)m_lstSelSvgID[indexPen][i]);
                        svgEle.SvgNSStretch(p);

                        svgEle.raiseEvent();
                    }
                    m_bTransShape[indexPen] = true;
                    Refresh();
                    break;
                // Math-tool state: while the tool is pressed, draws a line along a ruler or
                // triangle edge, or an arc or pie around a protractor; the first move creates the
                // shape and later moves stretch it.
                case OperationMode.STATE_MATHTOOL:
                    if (fMoving)
                        return;
                    {

                        // Nothing is drawn unless m_bProtractorDown is set; the tool comes from
                        // the hit element in m_nCurSvgId.
                        if (m_bProtractorDown)
                        {
                            SvgElement svgEle = m_docTraceBook.m_svg.GetSvgElement(m_nCurSvgId[indexPen]);
                            // Ruler: the line's start comes from MathToolDrawLine using the ruler
                            // centre, the press point, the rotation angle and half the ruler
                            // height; later moves compute the end point the same way from the
                            // current pointer.
                            if (svgEle != null && svgEle.getElementName() == "SvgRuler")
                            {
                                if (svgLine == null)
                                {
                                    // The new line starts with zero size, so its only geometry is
                                    // the start position set just below.
                                    svgLine = m_docTraceBook.m_svg.AddLine(m_docTraceBook.m_parentSvgEle);
                                    svgLine.nWidth = 0;
                                    svgLine.nHeight = 0;
                                    PointF tempPoint = MathToolDrawLine(new Point((int)svgEle.m_nXCenter, (int)svgEle.m_nYCenter), m_PressPoint, (float)svgEle.m_nRotateAngle, ((SvgRuler)svgEle).m_nHeight / 2);
                                    svgLine.m_nInitXPos = tempPoint.X;
                                    svgLine.m_nInitYPos = tempPoint.Y;
                                    SvgElement svgParent = svgEle.getParent();
                                    svgEle.unlinkElement();
                                    svgEle.setParent(svgParent);
                                    svgLine.Stroke = m_docTraceBook.m_colorStroke[indexPen];
                                    svgLine.Fill = m_docTraceBook.m_colorFill[indexPen];
                                    svgLine.StrokeWidth = m_docTraceBook.m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                    svgLine.FinishEleAttr();
                                    ArrayList arrList = new ArrayList(1);
                                    arrList.Add(svgLine.getInternalId());
                                    m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, arrList);
                                }
                                else
                                {
                                    // Later moves stretch the existing line and also set nX2 and
                                    // nY2 directly from the computed point before raising the
                                    // events.
                                    PointF tempPoint = MathToolDrawLine(new Point((int)svgEle.m_nXCenter, (int)svgEle.m_nYCenter), p, (float)svgEle.m_nRotateAngle, ((SvgRuler)svgEle).m_nHeight / 2);
                                    svgLine.SvgStretchInit(tempPoint);
                                    svgLine.nX2 = tempPoint.X;
                                    svgLine.nY2 = tempPoint.Y;
                                    svgLine.raiseCreateEvent();
                                    svgLine.raiseEvent();
                                }
                            }
                            else if (svgEle != null && svgEle.getElementName() == "SvgTriangle")
                            {

                                // Triangle: m_PressPos picks the edge; for edge 1 the angle is the
                                // rotation plus or minus 180 and the distance is half the height:
                                // 30 gives 210 and -30 gives -210, the same direction.
                                if (m_PressPos == 1)
                                {
                                    if (svgLine == null)
                                    {
                                        svgLine = m_docTraceBook.m_svg.AddLine(m_docTraceBook.m_parentSvgEle);
                                        float fangle = 0;
                                        if (svgEle.m_nRotateAngle >= 0)
                                        {
                                            fangle = svgEle.m_nRotateAngle + 180;
                                        } 
                                        else
                                        {
                                            fangle = svgEle.m_nRotateAngle - 180;
                                        }
                                        PointF tempPoint = MathToolDrawLine(new Point((int)svgEle.m_nXCenter, (int)svgEle.m_nYCenter), m_PressPoint, fangle, ((SvgTriangle)svgEle).m_nHeight / 2);
                                        svgLine.nWidth = 0;
                                        svgLine.nHeight = 0;
                                        svgLine.m_nInitXPos = tempPoint.X;
                                        svgLine.m_nInitYPos = tempPoint.Y;
                                        SvgElement svgParent = svgEle.getParent();
                                        svgEle.unlinkElement();
                                        svgEle.setParent(svgParent);
                                        svgLine.Stroke = m_docTraceBook.m_colorStroke[indexPen];
                                        svgLine.Fill = m_docTraceBook.m_colorFill[indexPen];
                                        svgLine.StrokeWidth = m_docTraceBook.m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                        svgLine.FinishEleAttr();
                                        ArrayList arrList = new ArrayList(1);
                                        arrList.Add(svgLine.getInternalId());
                                        m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, arrList);
                                    }
                                    else
                                    {
                                        // The same angle rule as at creation keeps later points on
                                        // the same edge as the start.
                                        float fangle = 0;
                                        if (svgEle.m_nRotateAngle >= 0)
                                        {
                                            fangle = svgEle.m_nRotateAngle + 180;
                                        }
                                        else
                                        {
                                            fangle = svgEle.m_nRotateAngle - 180;
                                        }
                                        PointF tempPoint = MathToolDrawLine(new Point((int)svgEle.m_nXCenter, (int)svgEle.m_nYCenter), p, fangle, ((SvgTriangle)svgEle).m_nHeight / 2);
                                        svgLine.SvgStretchInit(tempPoint);
                                        svgLine.raiseCreateEvent();
                                        svgLine.raiseEvent();
                                    }
                                }
                                else if (m_PressPos == 2)
                                {
                                    if (svgLine == null)
                                    {
                                        svgLine = m_docTraceBook.m_svg.AddLine(m_docTraceBook.m_parentSvgEle);
                                        float fangle = 0;
                                        if (svgEle.m_nRotateAngle >= 0f)
                                        {
                                            fangle = svgEle.m_nRotateAngle + 270;
                                        }
                                        else
                                        {
                                            fangle = svgEle.m_nRotateAngle - 90;
                                        }
                                        PointF tempPoint = MathToolDrawLine(new Point((int)svgEle.m_nXCenter, (int)svgEle.m_nYCenter), m_PressPoint, fangle, ((SvgTriangle)svgEle).m_nWidth / 2);
                                        svgLine.m_nInitXPos = tempPoint.X;
                                        svgLine.m_nInitYPos = tempPoint.Y;
                                        svgLine.nWidth = 0;
                                        svgLine.nHeight = 0;
                                        SvgElement svgParent = svgEle.getParent();
                                        svgEle.unlinkElement();
                                        svgEle.setParent(svgParent);
                                        svgLine.Stroke = m_docTraceBook.m_colorStroke[indexPen];
                                        svgLine.Fill = m_docTraceBook.m_colorFill[indexPen];
                                        svgLine.StrokeWidth = m_docTraceBook.m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                        svgLine.FinishEleAttr();
                                        ArrayList arrList = new ArrayList(1);
                                        arrList.Add(svgLine.getInternalId());
                                        m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, arrList);
                                    }
                                    else
                                    {
                                        // Later moves on edge 2 use the same angle rule and half
                                        // width, so the end stays on the edge where the line
                                        // started.
                                        float fangle = 0;
                                        if (svgEle.m_nRotateAngle >= 0f)
                                        {
                                            fangle = svgEle.m_nRotateAngle + 270;
                                        }
                                        else
                                        {
                                            fangle = svgEle.m_nRotateAngle - 90;
                                        }
                                        PointF tempPoint = MathToolDrawLine(new Point((int)svgEle.m_nXCenter, (int)svgEle.m_nYCenter), p, fangle, ((SvgTriangle)svgEle).m_nWidth / 2);
                                        svgLine.SvgStretchInit(tempPoint);
                                        svgLine.raiseCreateEvent();
                                        svgLine.raiseEvent();
                                    }
                                }
                            }
                            else if (svgEle != null && svgEle.getElementName() == "Svg_MathTools_Protractor")
                            {
                                // Protractor: tbDownProtractor_new_drawType chooses an arc (0) or
                                // a pie (1), both centred on the protractor's rotation centre with
                                // width and height set to its width.
                                if (SvgStaticVariableClass.tbDownProtractor_new_drawType == 0)
                                {
                                    if (svgArc == null)
                                    {
                                        svgArc = m_docTraceBook.m_svg.AddArc(m_docTraceBook.m_parentSvgEle);
                                        svgArc.nWidth = ((Svg_MathTools_Protractor)svgEle).nWidth;
                                        svgArc.nHeight = ((Svg_MathTools_Protractor)svgEle).nWidth;
                                        svgArc.m_nXCenter = svgArc.m_nXRotateCenter = svgEle.m_nXRotateCenter;
                                        svgArc.m_nYCenter = svgArc.m_nYRotateCenter = svgEle.m_nYRotateCenter;
                                        // GetAngle's result is multiplied by 180/π, so the start
                                        // angle is in degrees, measured from the centre to the
                                        // press point; m_PrePoint begins at the press point.
                                        float fstartangle = GetAngle(new PointF(svgArc.m_nXCenter, svgArc.m_nYCenter), m_PressPoint) * 180 / (float)Math.PI;
                                        svgArc.nStartAngle = fstartangle;
                                        m_PrePoint = m_PressPoint;
                                        svgArc.nSweepAngle = 0;
                                        svgArc.m_nRotateAngle = 0;
                                        svgArc.SvgEnd();
                                        SvgElement svgParent = svgEle.getParent();
                                        svgEle.unlinkElement();
                                        svgEle.setParent(svgParent);
                                        svgArc.Stroke = m_docTraceBook.m_colorStroke[indexPen];
                                        svgArc.Fill = m_docTraceBook.m_colorFill[indexPen];
                                        svgArc.StrokeWidth = m_docTraceBook.m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                        svgArc.FinishEleAttr();
                                        ArrayList arrList = new ArrayList(1);
                                        arrList.Add(svgArc.getInternalId());
                                        m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, arrList);
                                    }
                                    else
                                    {
                                        #region 创建弧形
                                        // Each move adds the angle between the previous and
                                        // current points to the sweep; a step of 70 degrees or
                                        // more is dropped, for example 10 to 90 adds nothing,
                                        // while 10 to 40 adds 30.
                                        float angle1 = GetAngle(new PointF(svgArc.m_nXCenter, svgArc.m_nYCenter), m_PrePoint) * 180 / (float)Math.PI;
                                        float angle2 = GetAngle(new PointF(svgArc.m_nXCenter, svgArc.m_nYCenter), p) * 180 / (float)Math.PI;
                                        if (Math.Abs(angle1 - angle2) < 70)
                                        {
                                            svgArc.nSweepAngle = svgArc.nSweepAngle + (angle2 - angle1);

                                        }
                                        // m_PrePoint advances even when a step is dropped, so the
                                        // next step is measured from the new point.
                                        m_PrePoint = p;
                                        #endregion
                                    }
                                }
                                else if (SvgStaticVariableClass.tbDownProtractor_new_drawType == 1)
                                {
                                    if (svgPie == null)
                                    {
                                        svgPie = m_docTraceBook.m_svg.AddPie(m_docTraceBook.m_parentSvgEle);
                                        svgPie.nWidth = ((Svg_MathTools_Protractor)svgEle).nWidth;
                                        svgPie.nHeight = ((Svg_MathTools_Protractor)svgEle).nWidth;
                                        svgPie.m_nXCenter = svgPie.m_nXRotateCenter = svgEle.m_nXRotateCenter;
                                        svgPie.m_nYCenter = svgPie.m_nYRotateCenter = svgEle.m_nYRotateCenter;
                                        float fstartangle = GetAngle(new PointF(svgPie.m_nXCenter, svgPie.m_nYCenter), m_PressPoint) * 180 / (float)Math.PI;
                                        svgPie.nStartAngle = fstartangle;
                                        m_PrePoint = m_PressPoint;
                                        svgPie.nSweepAngle = 0;
                                        svgPie.m_nRotateAngle = 0;
                                        svgPie.SvgEnd();
                                        SvgElement svgParent = svgEle.getParent();
                                        svgEle.unlinkElement();
                                        svgEle.setParent(svgParent);
                                        svgPie.Stroke = m_docTraceBook.m_colorStroke[indexPen];
                                        svgPie.Fill = m_docTraceBook.m_colorFill[indexPen];
                                        svgPie.StrokeWidth = m_docTraceBook.m_widthStroke[indexPen].ToString(MainForm.localFormatProvider);
                                        svgPie.FinishEleAttr();
                                        ArrayList arrList = new ArrayList(1);
                                        arrList.Add(svgPie.getInternalId());
                                        m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, arrList);
                                    }
                                    else
                                    {
                                        #region 创建扇形
                                        // The pie's sweep grows by the same stepwise rule as the
                                        // arc, including the 70-degree limit.
                                        float angle1 = GetAngle(new PointF(svgPie.m_nXCenter, svgPie.m_nYCenter), m_PrePoint) * 180 / (float)Math.PI;
                                        float angle2 = GetAngle(new PointF(svgPie.m_nXCenter, svgPie.m_nYCenter), p) * 180 / (float)Math.PI;
                                        if (Math.Abs(angle1 - angle2) < 70)
                                        {
                                            svgPie.nSweepAngle = svgPie.nSweepAngle + (angle2 - angle1);

                                        }

                                        m_PrePoint = p;
                                        #endregion
                                    }

                                }
                            }
                            // The display is refreshed only when the hit element exists.
                            if (svgEle != null)
                                Refresh();
                        }
                    }
                    break;
                // OCR mode does nothing on mouse move.
                case OperationMode.STATE_OCR:
                    break;
                default:
                    // Any other state, including hot-point dragging, has no move handling here;
                    // both paths leave the method without further work.
                    if (m_ViewState[indexPen] != OperationMode.STATE_DRAGHOTPOINT)
                        return;
                    break;
            }
        }

        #endregion
    }
}
