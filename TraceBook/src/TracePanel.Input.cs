/*
 * Turns mouse input on the drawing panel into strokes, shapes, erasing, selection moves and text,
 * with each pen index keeping its own state in arrays such as m_bOperating, m_ptPrev, m_ptPPrev,
 * curPts and curCntPts. A press must come first: the move and release handlers do nothing for a
 * pen until the press has set m_bOperating or m_bRubber. A freehand stroke is smoothed into
 * quadratic B-spline points while the mouse moves. Each new piece is drawn straight onto the
 * window. On release the finished stroke goes into m_polygonAnyList and the pen's timer restarts,
 * or the stroke goes to handwriting recognition instead. A shape is added on press, stretched
 * while dragging, and committed with an undo entry on release.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TraceBook
{
    /// <summary>
    /// 画板的鼠标/笔输入分派：按各笔的文档状态(m_eDocState[indexPen])转给画笔、图形、选择变换、
    /// 橡皮擦和文字输入的处理
    /// </summary>
    public partial class TracePanel
    {
        public void PanelMouseDown(MouseEventArgs e, int indexPen)
        {
            Point ptMouse = new Point(e.X, e.Y);
            // The right button only opens the context menu and returns before any point is stored,
            // so no stroke or shape begins.
            if (e.Button == MouseButtons.Right)
            {
                ShowContentMenu(ptMouse);
                return;
            }
            // m_ptPrev is set in every state so that the first move measures its distance from the
            // press point.
            m_ptMouseDown = ptMouse;
            m_ptPrev[indexPen] = ptMouse;

            switch (m_docTraceBook.m_eDocState[indexPen])
            {
                case TraceBookDoc.OperationState.STATE_POLYLINE:
                case TraceBookDoc.OperationState.STATE_MODEPOLYLINE:
                    // 同一笔连续书写的各画在定时器到时后一起生成图素
                    m_mainForm.StopTimer(indexPen);
                    // localGraphics is made once from the window handle and reused, so stroke
                    // pieces are drawn without a full repaint.
                    m_bOperating[indexPen] = true;
                    if (localGraphics == null)
                    {
                        localGraphics = Graphics.FromHwnd(this.Handle);
                        localGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    }
                    // A new pen is built for each stroke so the stroke picks up the current colour
                    // and width. prevWidth keeps the starting width for the width node that a
                    // STATE_MODEPOLYLINE stroke gets on release.
                    penDraw[indexPen] = new Pen(m_docTraceBook.m_colorStroke[indexPen], m_docTraceBook.m_widthStroke[indexPen]);
                    penDraw[indexPen].LineJoin = LineJoin.Round;
                    penDraw[indexPen].StartCap = penDraw[indexPen].EndCap = LineCap.Round;
                    prevWidth[indexPen] = m_docTraceBook.m_widthStroke[indexPen];

                    PointF pt = new PointF(ptMouse.X, ptMouse.Y);
                    // curPts holds the piece not yet drawn; it starts with the press point so the
                    // first drawn piece joins it.
                    curPts[indexPen][0] = pt;
                    curCntPts[indexPen] = 1;
                    // Both control points start at the press point, so the first curve begins
                    // exactly there.
                    m_ptPPrev[indexPen] = m_ptPrev[indexPen];
                    m_docTraceBook.m_polygonPointList[indexPen].Add(pt);
                    break;

                case TraceBookDoc.OperationState.STATE_RUBBER:
                    // The page rubber clears the whole page on press and leaves m_bRubber false,
                    // so the move and release that follow do nothing.
                    if (m_mainForm.m_bIsPageRubber)
                    {
                        m_mainForm.ClearCurSvgPage();
                        break;
                    }
                    m_bRubber[indexPen] = true;
                    this.Cursor = m_cursorRubber;
                    m_ptBrush[indexPen].Clear();
                    m_ptBrush[indexPen].Add(ptMouse);
                    // Only the point rubber erases on press. Its square has side m_bRubberWidth
                    // and is centred on the mouse: width 20 at (100,50) gives (90,40,20,20). The
                    // region rubber waits for the release.
                    if (!m_mainForm.m_bIsRegionRubber && !m_mainForm.bFilledPage)
                    {
                        int nWidth = m_docTraceBook.m_bRubberWidth;
                        Rectangle rect = new Rectangle(ptMouse.X - nWidth / 2, ptMouse.Y - nWidth / 2, nWidth, nWidth);
                        if (m_docTraceBook.ProcessRubber(rect))
                        {
                            this.Refresh();
                        }
                    }
                    break;

                case TraceBookDoc.OperationState.STATE_TRANSSHAPE:
                    MouseDownTransShape(ptMouse, indexPen);
                    break;

                case TraceBookDoc.OperationState.STATE_TEXT:
                    if (m_mainForm.richTextBoxEx.Visible)
                    {
                        // 点击画板使文字框失去焦点，由MainForm.OnRTLostFocus生成文字图素；
                        // 失去焦点时画板尚未取得焦点(Mono)则在画板取得焦点后再提交一次
                        this.Focus();
                        if (m_mainForm.richTextBoxEx.Visible)
                        {
                            m_mainForm.OnRTLostFocus(m_mainForm.richTextBoxEx.richTextBox1);
                        }
                        break;
                    }
                    RichTextBoxExtended.RichTextBoxExtended rtb = m_mainForm.richTextBoxEx;
                    // Ids of -1 mark the box as a new text element rather than an edit of an
                    // existing one.
                    rtb.m_nSvgTextID = -1;
                    nTextSvgID = -1;
                    rtb.m_fRotataAngle = 0;
                    rtb.m_bLocked = false;
                    rtb.m_strLinkTarget = "";
                    // The box is shifted up and left by BORDER so its writing area starts at the
                    // click point; it is 100 by 100 inside a border on each side.
                    rtb.Location = new Point(ptMouse.X - rtb.BORDER, ptMouse.Y - rtb.BORDER);
                    rtb.Width = 100 + 2 * rtb.BORDER;
                    rtb.Height = 100 + 2 * rtb.BORDER;
                    rtb.SetBordeRect();
                    rtb.richTextBox1.Text = "";
                    rtb.richTextBox1.SelectionFont = new Font(m_docTraceBook.m_FontFamily, m_docTraceBook.m_nFontSize, m_docTraceBook.m_nFontStyle);
                    rtb.richTextBox1.SelectionColor = m_docTraceBook.m_colorStroke[indexPen];
                    rtb.Visible = true;
                    rtb.richTextBox1.Focus();
                    break;

                case TraceBookDoc.OperationState.STATE_IDLE:
                case TraceBookDoc.OperationState.STATE_NONE:
                    break;

                default:
                    // 图形：按下时在该点生成图素，拖动时确定其大小
                    m_nCurSvgId[indexPen] = m_docTraceBook.DocAddSvgEle(ptMouse, m_docTraceBook.m_eDocState[indexPen], indexPen);
                    // A negative id from DocAddSvgEle leaves m_bOperating false, so the drag and
                    // release of this press are ignored.
                    m_bOperating[indexPen] = m_nCurSvgId[indexPen] >= 0;
                    m_ptSelStart[indexPen] = ptMouse;
                    this.Refresh();
                    break;
            }
        }

        public void PanelMouseMove(MouseEventArgs e, int indexPen)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            Point ptMouse = new Point(e.X, e.Y);

            switch (m_docTraceBook.m_eDocState[indexPen])
            {
                case TraceBookDoc.OperationState.STATE_POLYLINE:
                case TraceBookDoc.OperationState.STATE_MODEPOLYLINE:
                    {
                        if (!m_bOperating[indexPen])
                        {
                            return;
                        }
                        // Distances are compared squared. Moves of 2 or less (one pixel
                        // diagonally) are dropped, and a brush pen needs more than 16 (4 pixels).
                        // For example, dx=3 and dy=2 give 13: a normal pen keeps it and a brush
                        // drops it.
                        int dx = ptMouse.X - m_ptPrev[indexPen].X;
                        int dy = ptMouse.Y - m_ptPrev[indexPen].Y;
                        int dDistance = dx * dx + dy * dy;
                        if (dDistance <= 2 || (m_docTraceBook.m_bPolylineBrush[indexPen] && dDistance <= 16))
                        {
                            return;
                        }
                        // 以m_ptPPrev、m_ptPrev和当前点为控制点插入二次B样条曲线上的点
                        AddCurvePoints(indexPen, m_ptPPrev[indexPen], m_ptPrev[indexPen], ptMouse, dDistance);
                        DrawCurPoints(indexPen);
                        // The control points move forward only after a piece is kept, so dropped
                        // moves do not bend the curve.
                        m_ptPPrev[indexPen] = m_ptPrev[indexPen];
                        m_ptPrev[indexPen] = ptMouse;
                    }
                    break;

                case TraceBookDoc.OperationState.STATE_RUBBER:
                    if (m_bRubber[indexPen])
                    {
                        MouseMoveRubber(ptMouse, indexPen);
                    }
                    break;

                case TraceBookDoc.OperationState.STATE_TRANSSHAPE:
                    MouseMoveTransShape(ptMouse, indexPen);
                    break;

                case TraceBookDoc.OperationState.STATE_TEXT:
                case TraceBookDoc.OperationState.STATE_IDLE:
                case TraceBookDoc.OperationState.STATE_NONE:
                    break;

                default:
                    if (m_bOperating[indexPen])
                    {
                        int dx = ptMouse.X - m_ptPrev[indexPen].X;
                        int dy = ptMouse.Y - m_ptPrev[indexPen].Y;
                        // Uses the same one-pixel threshold as strokes. m_ptPrev advances only
                        // when the stretch reports a change.
                        if (dx * dx + dy * dy <= 2)
                        {
                            return;
                        }
                        if (m_docTraceBook.ProcessSvgStretchInit(m_nCurSvgId[indexPen], ptMouse))
                        {
                            m_ptPrev[indexPen] = ptMouse;
                            this.Refresh();
                        }
                    }
                    break;
            }
        }

        public void PanelMouseUp(MouseEventArgs e, int indexPen)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            Point ptMouse = new Point(e.X, e.Y);

            switch (m_docTraceBook.m_eDocState[indexPen])
            {
                case TraceBookDoc.OperationState.STATE_POLYLINE:
                case TraceBookDoc.OperationState.STATE_MODEPOLYLINE:
                    if (!m_bOperating[indexPen])
                    {
                        return;
                    }
                    // The flag is cleared first, so a repeated release for this pen returns at
                    // once.
                    m_bOperating[indexPen] = false;
                    ArrayList lstPoints = m_docTraceBook.m_polygonPointList[indexPen];
                    if (lstPoints.Count > 1)
                    {
                        int dx = ptMouse.X - m_ptPrev[indexPen].X;
                        int dy = ptMouse.Y - m_ptPrev[indexPen].Y;
                        // The last curve uses the release point as both of its later control
                        // points, which pulls the stroke's end toward where the mouse was let go.
                        AddCurvePoints(indexPen, m_ptPrev[indexPen], ptMouse, ptMouse, dx * dx + dy * dy);
                        DrawCurPoints(indexPen);
                    }
                    else if (lstPoints.Count == 1)
                    {
                        // 单击成点：补一个点以满足至少两点
                        lstPoints.Add(new PointF(ptMouse.X + 1, ptMouse.Y + 1));
                        if (!m_docTraceBook.m_bPolylineBrush[indexPen])
                        {
                            // A brush stroke is not drawn here because it is repainted whole by
                            // the Refresh further down.
                            localGraphics.DrawLine(penDraw[indexPen], (PointF)lstPoints[0], (PointF)lstPoints[1]);
                        }
                    }

                    if (bOcrRunning)
                    {
                        // 手写识别：笔画交给识别器，停笔后由ocrTimer送出识别结果
                        Point[] ptArray = new Point[lstPoints.Count];
                        // Points are truncated to whole pixels for the recogniser.
                        for (int i = 0; i < ptArray.Length; i++)
                        {
                            PointF ptF = (PointF)lstPoints[i];
                            ptArray[i] = new Point((int)ptF.X, (int)ptF.Y);
                        }
                        ocrAddOneStroke(ptArray);
                        // The stroke is cleared so it does not also become an element; the same
                        // list goes on collecting the next stroke.
                        lstPoints.Clear();
                        ocrTimer.Stop();
                        ocrTimer.Start();
                        this.Refresh();
                        break;
                    }
                    if (m_docTraceBook.m_eDocState[indexPen] == TraceBookDoc.OperationState.STATE_MODEPOLYLINE)
                    {
                        // 笔锋手写：一段点以宽度节点(X大于NodeMark，Y为笔宽)及其后一个填充点结束
                        lstPoints.Add(new PointF(SVGLib.SvgModePolyline.NodeMark + 1, prevWidth[indexPen]));
                        lstPoints.Add(lstPoints[lstPoints.Count - 2]);
                    }
                    // The list itself is stored, so the pen gets a new list below rather than
                    // having this one cleared, which would empty the stored stroke.
                    m_docTraceBook.m_polygonAnyList[indexPen].Add(lstPoints);
                    m_docTraceBook.m_polygonPointList[indexPen] = new ArrayList();
                    // This restarts the timer that the press stopped. Strokes written before it
                    // fires are turned into elements together.
                    m_mainForm.StartTimer(indexPen);
                    if (m_docTraceBook.m_bPolylineBrush[indexPen])
                    {
                        this.Refresh();
                    }
                    break;

                case TraceBookDoc.OperationState.STATE_RUBBER:
                    if (!m_bRubber[indexPen])
                    {
                        return;
                    }
                    m_bRubber[indexPen] = false;
                    // A closed curve needs at least three points. A shorter drag ends the erase
                    // without removing a region.
                    if (m_mainForm.m_bIsRegionRubber && m_ptBrush[indexPen].Count > 2)
                    {
                        // 局部擦除：擦除轨迹围成的区域
                        GraphicsPath path = new GraphicsPath();
                        path.AddClosedCurve((Point[])m_ptBrush[indexPen].ToArray(typeof(Point)));
                        m_docTraceBook.ProcessRubberPath(path);
                        path.Dispose();
                    }
                    m_ptBrush[indexPen].Clear();
                    // Runs for every rubber release, whether or not the region rubber erased
                    // anything.
                    m_docTraceBook.ProcessRubberEndMode();
                    this.Cursor = Cursors.Default;
                    this.Refresh();
                    // The thumbnail is remade after erasing because the page content may have
                    // changed.
                    m_mainForm.MakeThumbnailImage();
                    break;

                case TraceBookDoc.OperationState.STATE_TRANSSHAPE:
                    MouseUpTransShape(ptMouse, indexPen);
                    break;

                case TraceBookDoc.OperationState.STATE_TEXT:
                case TraceBookDoc.OperationState.STATE_IDLE:
                case TraceBookDoc.OperationState.STATE_NONE:
                    break;

                default:
                    if (!m_bOperating[indexPen])
                    {
                        return;
                    }
                    m_bOperating[indexPen] = false;
                    int nSvgId = m_nCurSvgId[indexPen];
                    m_nCurSvgId[indexPen] = -1;
                    // A release within 2 pixels of the press on both axes counts as a click. The
                    // element added on press is removed and no undo entry is made.
                    if (Math.Abs(ptMouse.X - m_ptSelStart[indexPen].X) <= 2 && Math.Abs(ptMouse.Y - m_ptSelStart[indexPen].Y) <= 2)
                    {
                        // 没有拖动：不生成图形
                        m_docTraceBook.m_svg.DeleteElement(nSvgId);
                        this.Refresh();
                        break;
                    }
                    // One last stretch to the release point comes before the operation is ended,
                    // so the shape matches the final mouse position.
                    m_docTraceBook.ProcessSvgStretchInit(nSvgId, ptMouse);
                    m_docTraceBook.ProcessSvgOperEnd(nSvgId);
                    ArrayList lstAdd = new ArrayList(1);
                    lstAdd.Add(nSvgId);
                    // The undo entry records the new element's id against the current page index
                    // m_nIndexSvg.
                    m_docTraceBook.AddCancelStruct(CancelOperStruct._CancelOperType._SvgEleAdd, m_mainForm.m_nIndexSvg, lstAdd);
                    m_mainForm.toolBox.EnableButton(1, true);
                    m_mainForm.menuItem_View_NextPage.Enabled = true;
                    this.Refresh();
                    m_mainForm.MakeThumbnailImage();
                    break;
            }
        }

        // 拖出画板(DoDragDrop)过程中回到画板上方时，所选图素继续跟随移动
        public void PanelMouseDragMove(Point pt, int indexPen)
        {
            // The selection follows the mouse only while the pen's view state is STATE_PAN.
            if (m_ViewState[indexPen] == OperationMode.STATE_PAN)
            {
                MouseMoveTransShape(pt, indexPen);
            }
        }

        // 在p0、p1、p2为控制点的二次B样条曲线上插入2~4个点，加入当前笔画并放入curPts待画
        private void AddCurvePoints(int indexPen, Point p0, Point p1, Point p2, int dDistance)
        {
            // The cast applies to the square root and then integer division follows. The count is
            // kept between 2 and 4, and the loop adds one point fewer than the count. For
            // dDistance 100 the square root is 10, halved to 5 and capped at 4, so three points
            // are added at t = 0.25, 0.5 and 0.75. For dDistance 9 the result is 1, raised to 2,
            // so one point is added at t = 0.5.
            int totalInserts = (int)Math.Sqrt(dDistance) / 2;
            if (totalInserts <= 1)
                totalInserts = 2;
            if (totalInserts > 4)
                totalInserts = 4;

            float pas = 1f / totalInserts;
            // The last point of the previous piece moves to slot 0 so the new piece is drawn
            // joined to it.
            curPts[indexPen][0] = curPts[indexPen][curCntPts[indexPen] - 1];
            curCntPts[indexPen] = 1;
            for (int i = 1; i < totalInserts; i++)
            {
                float t = i * pas;
                float t2 = t * t;
                // These are the uniform quadratic B-spline weights, which always sum to 1. At t =
                // 0.5 they are 0.125, 0.75 and 0.125, giving a point close to p1. At t = 0 the
                // curve would sit halfway between p0 and p1.
                float f1 = (t2 - 2 * t + 1) / 2;
                float f2 = t - t2 + 0.5f;
                float f3 = t2 / 2;
                PointF ptTmp = new PointF(f1 * p0.X + f2 * p1.X + f3 * p2.X, f1 * p0.Y + f2 * p1.Y + f3 * p2.Y);
                m_docTraceBook.m_polygonPointList[indexPen].Add(ptTmp);
                curPts[indexPen][curCntPts[indexPen]] = ptTmp;
                curCntPts[indexPen]++;
            }
        }

        // 直接在窗口上画出新插入的一段；荧光笔半透明，整体重画
        private void DrawCurPoints(int indexPen)
        {
            // The brush is semi-transparent, so overlapping pieces drawn one by one would darken.
            // The whole panel is repainted instead.
            if (m_docTraceBook.m_bPolylineBrush[indexPen])
            {
                this.Refresh();
                return;
            }
            PointF[] ptsSeg = new PointF[curCntPts[indexPen]];
            Array.Copy(curPts[indexPen], ptsSeg, curCntPts[indexPen]);
            // DrawLines needs at least two points; a piece with only its joining point is skipped.
            if (ptsSeg.Length >= 2)
            {
                localGraphics.DrawLines(penDraw[indexPen], ptsSeg);
            }
        }
    }
}
