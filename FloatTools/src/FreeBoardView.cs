/*
 * Turns mouse input and custom window messages into live whiteboard drawing for up to ten pens.
 * Pen 0 is the form's own mouse; WndProc unpacks other pens' messages into the same press, move
 * and release handlers. Each pen's entry in the shared document's state arrays picks the action: a
 * smoothed freehand or highlighter stroke drawn straight onto the window, a rubber pass that can
 * become an encircling erase, or stretching a shape the document created. Per-pen arrays hold the
 * in-progress state between press and release. Paint redraws the document's elements and point
 * lists, and Refresh is gated by a flag that Paint resets.
 */
namespace FloatTools
{
    #region namespace FloatTools
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// 白板的显示
    /// </summary>
    public class FreeBoardView : System.Windows.Forms.Form
    {
        #region FreeBoardView

        /// <summary>
        /// PostMessage queues forwarded pen and wireless-keyboard messages to the main window's
        /// handle without waiting for them to be handled.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool SetParent(IntPtr hWndChild, IntPtr hWndParent);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern uint GetMessageExtraInfo();

        /// <summary>
        /// Supplies the counter ticks written into m_lstTrackInfo when a recorded stroke starts and
        /// ends; dividing ticks by QueryPerformanceFrequency gives seconds.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool QueryPerformanceCounter(ref long lpPerformanceCount);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern bool QueryPerformanceFrequency(ref long lpFrequency);

        /// <summary>
        /// WndProc's pen messages carry a low-word flag that uses the same press, release and move
        /// bits as these values (2, 4 and 1).
        /// </summary>
        private enum MouseFlag
        {
            MOUSEEVENTF_MOVE = 0x01,
            MOUSEEVENTF_LEFTDOWN = 0x02,
            MOUSEEVENTF_LEFTUP = 0x04,
            MOUSEEVENTF_RIGHTDOWN = 0x08,
            MOUSEEVENTF_RIGHTUP = 0x10,
            MOUSEEVENTF_MIDDLEDOWN = 0x0020,
            MOUSEEVENTF_MIDDLEUP = 0x0040,
            MOUSEEVENTF_XDOWN = 0x0080,
            MOUSEEVENTF_XUP = 0x0100,
            MOUSEEVENTF_WHEEL = 0x0800,
            MOUSEEVENTF_VIRTUALDESK = 0x4000,
            MOUSEEVENTF_ABSOLUTE = 0x8000,
        }

        private System.ComponentModel.Container components = null;			// 管理成员

        /// <summary>
        /// Shared document holding each pen's state, color, width and point list, and giving access
        /// to the main window through hMainWnd.
        /// </summary>
        public FreeBoardDoc m_docFreeBoard;			// 所在的文档
        /// <summary>
        /// Set to true whenever a pen's stroke finishes on release; nothing in this class sets it
        /// back.
        /// </summary>
        public bool m_bMakePolyline = false;

        public bool m_bMultiSel = false;
        public ArrayList m_lstSelSvgID = new ArrayList();

        /// <summary>
        /// When true, each stroke appends its start ticks, color and width at press. At release it
        /// appends its end ticks plus a copy of its points.
        /// </summary>
        public bool m_bRecordTrack = false;
        
        /// <summary>
        /// 轨迹有关变量
        /// </summary>        		
        public int[] m_nCurSvgId = new int[10];
        public int[] m_nCurCursorType = new int[10];

        /// <summary>
        /// Last accepted point per pen; every ten-slot array is indexed by pen, 0 for the form's
        /// mouse and 1 to 9 for message pens.
        /// </summary>
        public Point[] m_ptPrev = new Point[10];
        /// <summary>
        /// Point before m_ptPrev; with m_ptPrev and the current point it forms the three control
        /// points of each smoothing curve.
        /// </summary>
        private Point[] m_ptPPrev = new Point[10];

        public bool[] m_bTransShape = new bool[10];
        /// <summary>
        /// True while a pen's stroke is active, from press to release; the shape-dragging branch of
        /// MouseMove also requires it.
        /// </summary>
        public bool[] m_bOperFlag = new bool[10];
        /// <summary>
        /// Side length in pixels of the square rubber area centred on the pen.
        /// </summary>
        public int[] m_nEraserWidth = new int[10];

        /// <summary>
        /// True from a rubber press until its release; MouseMove erases only while it is set.
        /// </summary>
        public bool[] m_bErasing = new bool[10];

        /// <summary>
        /// Opaque round-capped pen for normal strokes, created at every press and disposed at
        /// release.
        /// </summary>
        public Pen[] m_arrayDrawingPen = new Pen[10];

        /// <summary>
        /// Translucent highlighter pen (alpha 123 of 255), used when the document's
        /// m_bPolylineBrush is set for that pen.
        /// </summary>
        public Pen[] m_penBrush = new Pen[10];
        
        /// <summary>
        /// One point-list copy per finished recorded stroke, in the same order as the stroke
        /// entries in m_lstTrackInfo.
        /// </summary>
        public ArrayList m_lstTrackPoint = new ArrayList();
        /// <summary>
        /// Flat sequence per recorded stroke: start ticks, color, width, then end ticks.
        /// </summary>
        public ArrayList m_lstTrackInfo = new ArrayList();

        /// <summary>
        /// Last position each pen reported through WndProc; starts at (-100,-100), outside the
        /// client area.
        /// </summary>
        public Point[] m_ptPrevMultiPen = new Point[10];

        /// <summary>
        /// Message id obtained by name in the constructor; WndProc forwards matching messages to
        /// the main window.
        /// </summary>
        private uint nMsg;

        /// <summary>
        /// 线检测加速
        /// </summary>
        private Graphics localGraphics=null;
        /// <summary>
        /// Per-pen buffer for the segment being drawn. Slot 0 repeats the previous segment's last
        /// point and at most three interpolated points follow, so six slots are enough.
        /// </summary>
        private PointF[][] curPts = new PointF[10][];
        /// <summary>
        /// Count of valid entries in curPts for each pen.
        /// </summary>
        private int[] curCntPts = new int[10];
        /// <summary>
        /// Set by the first press in Word or Excel mode, which copies the region from the main
        /// window; later presses reuse that copy.
        /// </summary>
        public bool fInitOfficeRect = false;
        /// <summary>
        /// Region that accepts input when nOfficeOption is 2; the 1024x768 default holds only until
        /// the first press loads it.
        /// </summary>
        private System.Drawing.Rectangle rectWord = new System.Drawing.Rectangle(0, 0, 1024, 768);
        /// <summary>
        /// Region that accepts input when nOfficeOption is 3, loaded the same way.
        /// </summary>
        private System.Drawing.Rectangle rectExcel = new System.Drawing.Rectangle(0, 0, 1024, 768);
        /// <summary>
        /// Per-pen trail of rubber points from press to release, checked at the next press for an
        /// encircling gesture.
        /// </summary>
        private ArrayList[] ptBrush=new ArrayList[10];

        /// <summary>
        /// Points of the highlighter stroke drawn so far, one list for all pens. Each new segment
        /// is clipped against it so translucent overlap is not painted twice.
        /// </summary>
        private ArrayList points = new ArrayList();
        /// <summary>
        /// Scratch array rebuilt from points before it is widened into a clip path.
        /// </summary>
        private PointF[] pts = new PointF[1];
        /// <summary>
        /// 1 from a Refresh call until Paint finishes, otherwise 0; changed only through
        /// Interlocked.Exchange.
        /// </summary>
        private int m_bLockForRefresh = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public FreeBoardView(FreeBoardDoc doc)
        {
            this.InitializeComponent();
            // Double-buffered user painting with full redraw on resize keeps Paint output
            // flicker-free. Live strokes drawn in MouseMove bypass this and go straight to the
            // window.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);

            this.m_bMakePolyline = false;
            this.m_docFreeBoard = doc;
            this.m_bMultiSel = false;
            this.m_lstSelSvgID = new ArrayList();
            // MouseDown and MouseMove index ptBrush and curPts with no null check, so they are
            // allocated here for every pen. Every pen also starts with no shape id (-1), no
            // erasing and no active stroke.
            for (int i = 0; i < 10; i++)
            {
                m_ptPrevMultiPen[i].X = -100;
                m_ptPrevMultiPen[i].Y = -100;
                m_bErasing[i] = false;
                m_nCurCursorType[i] = -1;
                m_nCurSvgId[i] = -1;
                m_bOperFlag[i] = false;
                m_bTransShape[i] = false;
                ptBrush[i] = new ArrayList();
                curPts[i] = new PointF[6];
            }

            // The id is looked up by name, so any window posting a message registered under the
            // same name reaches WndProc's comparison.
            nMsg = FloatTools.RegisterWindowMessage("HWWirelessKeyboard");
        }

        #endregion




        #region Method

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The plain mouse handlers always report as pen 0; the key and paint handlers are wired
        /// here too, on a borderless, topmost, manually placed form.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FreeBoardView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1024, 748);
            this.ControlBox = false;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FreeBoardView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "d";
            this.TopMost = true;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FreeBoardView_MouseUp_Orig);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FreeBoardView_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FreeBoardView_MouseDown_Orig);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FreeBoardView_KeyUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FreeBoardView_MouseMove_Orig);
            this.ResumeLayout(false);
        }


        protected override void WndProc(ref Message m)
        {
            // Pen-tablet and wireless-keyboard messages are posted on to the main window and are
            // not processed here.
            if (m.Msg == m_docFreeBoard.hMainWnd.m_msgWinTab)
            {
                PostMessage(m_docFreeBoard.hMainWnd.Handle, m.Msg, (uint)m.WParam, (uint)m.LParam);
                return;
            }
            else if (m.Msg == nMsg)
            {
                PostMessage(m_docFreeBoard.hMainWnd.Handle, m.Msg, (uint)m.WParam, (uint)m.LParam);
                return;
            }
            else if ((m.Msg == 0x83F2) ||
                (m.Msg == 0x83F3) ||
                (m.Msg == 0x83F4))
            {
                // Unpacking example: wParam 0x01F40064 gives x = 100 and y = 500. lParam
                // 0x00020002 gives flag 2 (press) and raw index 2, which becomes pen 3.
                uint wParam = (uint)m.WParam;
                uint lParam = (uint)m.LParam;
                int x = (int)wParam & 0xffff;
                int y = (int)(wParam >> 16);
                Point pt = new Point(x, y);

                int flag = (int)lParam & 0xffff;
                int tmpIndexPen = (int)(lParam >> 16);
                // Adding one keeps index 0 for the form's own mouse, so the raw index must be 8 or
                // less to fit the ten-slot arrays.
                tmpIndexPen += 1;
                m_ptPrevMultiPen[tmpIndexPen].X = x;
                m_ptPrevMultiPen[tmpIndexPen].Y = y;

                // Press is tested before release and release before move, so a flag with several
                // bits set is handled only as its first match.
                if ((flag & 2) != 0)
                {
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
                    FreeBoardView_MouseDown(this, e, tmpIndexPen);
                }
                else if ((flag & 4) != 0)
                {
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
                    FreeBoardView_MouseUp(this, e, tmpIndexPen);
                }
                else if ((flag & 1) != 0)
                {
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
                    FreeBoardView_MouseMove(this, e, tmpIndexPen);

                }
            }
            else if ((m.Msg == (int)0x10) && (!m_docFreeBoard.hMainWnd.m_bReallyToQuit))
            {
                // Message 0x10 stops here without reaching base.WndProc unless the main window's
                // m_bReallyToQuit is set.
                return;
            }

            // Pen messages also fall through to the base handler after being dispatched.
            base.WndProc(ref m);
        }



        #region 窗体产生的事件
        private void FreeBoardView_MouseDown_Orig(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Real mouse input is always pen 0.
            FreeBoardView_MouseDown(sender, e, 0); 
        }
        private void FreeBoardView_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e, int indexPen)
        {
            // Marks a press in progress; ProcessHikeyDelay clears it on release and runs any key
            // message queued in the meantime.
            FloatTools.m_bMouseDown = true;

            int x = e.X;
            // The mask wraps y into 0..1023, so y = 1030 becomes 6; move and release apply the
            // same mask.
            int y = e.Y & 1023; //防止下方的切换条成为编辑区
            // Every press closes the config panel and raises the screen shade and spotlight
            // windows, when they exist.
            m_docFreeBoard.hMainWnd.closeConfigPanel();
            if (m_docFreeBoard.hMainWnd.hWndScreenShade != IntPtr.Zero)
                BringWindowToTop(m_docFreeBoard.hMainWnd.hWndScreenShade);

            if (m_docFreeBoard.hMainWnd.hWndSpotLight != IntPtr.Zero)
                BringWindowToTop(m_docFreeBoard.hMainWnd.hWndSpotLight);
            this.Capture = true;    // 保证在关闭os窗口后，能够保持原窗口的鼠标信息
            Point ptMouse = new Point(x, y);

            // Office regions are copied only on the first press in mode 2 or 3. A press outside
            // the active region is ignored before any per-pen state changes.
            if (!fInitOfficeRect && m_docFreeBoard.hMainWnd.nOfficeOption == 2)
            {
                fInitOfficeRect = true;
                rectWord.X = m_docFreeBoard.hMainWnd.nLeftWord;
                rectWord.Y = m_docFreeBoard.hMainWnd.nTopWord;
                rectWord.Width = m_docFreeBoard.hMainWnd.nWidthWord;
                rectWord.Height = m_docFreeBoard.hMainWnd.nHeightWord;
            } else if (!fInitOfficeRect && m_docFreeBoard.hMainWnd.nOfficeOption == 3)
            {
                fInitOfficeRect = true;
                rectExcel.X = m_docFreeBoard.hMainWnd.nLeftExcel;
                rectExcel.Y = m_docFreeBoard.hMainWnd.nTopExcel;
                rectExcel.Width = m_docFreeBoard.hMainWnd.nWidthExcel;
                rectExcel.Height = m_docFreeBoard.hMainWnd.nHeightExcel;
            }
            if (m_docFreeBoard.hMainWnd.nOfficeOption == 2 && !rectWord.Contains(ptMouse))
            {
                return;
            } else if (m_docFreeBoard.hMainWnd.nOfficeOption == 3 && !rectExcel.Contains(ptMouse))
            {
                return;
            }

            m_ptPrev[indexPen] = ptMouse;

            // The pen's document state picks the action: start a stroke, run or finish a rubber
            // action, nothing when idle, or add a shape element at the point.
            switch (m_docFreeBoard.m_eDocState[indexPen])
            {
                case FreeBoardDoc._eDocState.STATE_POLYLINE:
                    m_bOperFlag[indexPen] = true; // 线条编辑激活标记
                    Cursor.Hide();

                    // One window Graphics is created on first use, antialiased, and shared by all
                    // pens for live drawing in MouseMove and MouseUp.
                    if (this.localGraphics == null)
                    {
                        this.localGraphics = System.Drawing.Graphics.FromHwnd(this.Handle);
                        this.localGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    }
                    // 初始化绘图环境
                    if (m_docFreeBoard.m_bPolylineBrush[indexPen] == false)
                    {
                        m_arrayDrawingPen[indexPen] = new Pen(m_docFreeBoard.m_colorStroke[indexPen], m_docFreeBoard.m_widthStroke[indexPen]);
                        m_arrayDrawingPen[indexPen].LineJoin = LineJoin.Round;
                        m_arrayDrawingPen[indexPen].StartCap = m_arrayDrawingPen[indexPen].EndCap = LineCap.Round;
                    }
                    else
                    {
                        // Alpha 123 of 255 lets underlying content show through; the move handler
                        // recreates this pen on every accepted move.
                        this.m_penBrush[indexPen] = new Pen(Color.FromArgb(123, m_docFreeBoard.m_colorStroke[indexPen]), this.m_docFreeBoard.m_widthStroke[indexPen]);
                        this.m_penBrush[indexPen].StartCap = this.m_penBrush[indexPen].EndCap = LineCap.Round;
                        this.m_penBrush[indexPen].LineJoin = LineJoin.Round;
                    }

                    // The press point seeds the segment buffer and is appended to the document's
                    // list, which Paint redraws.
                    PointF pt = new PointF(ptMouse.X, ptMouse.Y);
                    curCntPts[indexPen] = 0;
                    curPts[indexPen][curCntPts[indexPen]] = pt;
                    curCntPts[indexPen]++;

                    // Setting the point before the previous one equal to the previous one makes
                    // the first curve segment start exactly at the press point.
                    m_ptPPrev[indexPen] = m_ptPrev[indexPen];

                    if (m_docFreeBoard.m_polylinePointList[indexPen] == null)
                        m_docFreeBoard.m_polylinePointList[indexPen] = new ArrayList();
                    m_docFreeBoard.m_polylinePointList[indexPen].Add(pt);

                    if (m_bRecordTrack)
                    {
                        // A recorded stroke start adds three entries: counter ticks, stroke color
                        // and stroke width.
                        long ticks = 0;
                        QueryPerformanceCounter(ref ticks);
                        m_lstTrackInfo.Add(ticks);
                        this.m_lstTrackInfo.Add(m_docFreeBoard.m_colorStroke[indexPen]);
                        this.m_lstTrackInfo.Add(m_docFreeBoard.m_widthStroke[indexPen]);
                    }

                    break;
                case FreeBoardDoc._eDocState.STATE_BRUSH:
                    // Encircling gesture: with more than ten trail points, the best pair between
                    // the first five and last five points is searched. If that pair is under 100
                    // px apart, the trail counts as a closed loop.
                    if (this.ptBrush[indexPen].Count > 10)
                    {
                        int val = 1000, cnt = this.ptBrush[indexPen].Count, id1 = 0, id2 = cnt - 1;
                        for (int i = 0; i < 5; i++)
                        {
                            for (int j = 0; j < 5; j++)
                            {
                                Point pt1 = (Point)this.ptBrush[indexPen].ToArray()[i], pt2 = (Point)this.ptBrush[indexPen].ToArray()[cnt - 1 - j];
                                // The score is |x1 - x2| + |y1 - y2|. If no pair scores below
                                // 1000, id1 and id2 keep their defaults 0 and cnt - 1.
                                if (val > Math.Abs(pt1.X - pt2.X) + Math.Abs(pt1.Y - pt2.Y))
                                {
                                    val = Math.Abs(pt1.X - pt2.X) + Math.Abs(pt1.Y - pt2.Y);
                                    id1 = i;
                                    id2 = cnt - j - 1;
                                }
                            }
                        }

                        Point pt3 = (Point)this.ptBrush[indexPen].ToArray()[id1], pt4 = (Point)this.ptBrush[indexPen].ToArray()[id2];
                        // Example: ends at (200,200) and (230,240) are 50 px apart, under 100, so
                        // the loop is treated as closed.
                        if (Math.Sqrt((pt3.X - pt4.X) * (pt3.X - pt4.X) + (pt3.Y - pt4.Y) * (pt3.Y - pt4.Y)) < 100)
                        {
                            // The box starts as an empty rectangle at the first loop point and
                            // grows to include each point strictly between id1 and id2.
                            Rectangle rect = new Rectangle(pt3.X, pt3.Y, 0, 0);

                            for (int i = id1 + 1; i < id2; i++)
                            {
                                Point ptTrack = (Point)this.ptBrush[indexPen].ToArray()[i];
                                rect = Rectangle.FromLTRB(Math.Min(rect.Left, ptTrack.X), Math.Min(rect.Top, ptTrack.Y), Math.Max(rect.Right, ptTrack.X), Math.Max(rect.Bottom, ptTrack.Y));
                            }

                            // The whole box is erased only if the new press lands inside it.
                            // Either way the trail is cleared and the press ends without starting
                            // a new rubber pass.
                            if (rect.Contains(ptMouse))
                            {
                                this.m_docFreeBoard.ProcessRubber(rect);
                                this.m_docFreeBoard.ProcessRubberEnd();
                                this.Refresh();
                            }
                            this.ptBrush[indexPen].Clear();
                            this.m_bErasing[indexPen] = false;
                            return;
                        }               

                    }

                    // Normal rubber press: show the rubber cursor, erase a square centred on the
                    // press and start a new trail at this point.
                    Cursor.Show();

                    this.Cursor = m_docFreeBoard.hMainWnd.m_RubberCursor;
                    m_bErasing[indexPen] = true;
                    // Example: eraser width 40 at (100,100) gives the square (80,80,40,40).
                    Rectangle r = new Rectangle(x - m_nEraserWidth[indexPen] / 2, y - m_nEraserWidth[indexPen] / 2, m_nEraserWidth[indexPen], m_nEraserWidth[indexPen]);
                    m_docFreeBoard.ProcessRubber(r);
                    this.Refresh();
                    this.ptBrush[indexPen].Clear();
                    this.ptBrush[indexPen].Add(ptMouse);
                    break;
                case FreeBoardDoc._eDocState.STATE_IDLE:
                    break;
                case FreeBoardDoc._eDocState.STATE_TEXT:
                default:
                    // Text and other shape states create an element at the press; its id drives
                    // stretching in MouseMove and the end call in MouseUp.
                    m_nCurSvgId[indexPen] = m_docFreeBoard.DocAddSvgEle(ptMouse, m_docFreeBoard.m_eDocState[indexPen]);
                    break;
            }
        }

        private void FreeBoardView_MouseMove_Orig(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Real mouse movement is always pen 0.
            FreeBoardView_MouseMove(sender, e, 0);
        }

        private void FreeBoardView_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e, int indexPen)
        {
            int x = e.X;
            int y = e.Y & 1023;
            try
            {
                // A polyline pen with no point list yet ignores moves, and any exception from this
                // lookup also ends the move.
                if (m_docFreeBoard.m_eDocState[indexPen] == FreeBoardDoc._eDocState.STATE_POLYLINE && m_docFreeBoard.m_polylinePointList[indexPen] == null) return;
            }
            catch (Exception exp)
            {
                return;
            }

            Point ptMouse = new Point(x, y);
            // Moves outside the active office region are dropped without updating the previous
            // point.
            if (m_docFreeBoard.hMainWnd.nOfficeOption == 2 && !rectWord.Contains(ptMouse))
            {
                return;
            } else if (m_docFreeBoard.hMainWnd.nOfficeOption == 3 && !rectExcel.Contains(ptMouse))
            {
                return;
            }

            switch (m_docFreeBoard.m_eDocState[indexPen])
            {

                case FreeBoardDoc._eDocState.STATE_POLYLINE:
                    if (m_bOperFlag[indexPen] == false) return;

                    // dDistance is the squared distance from the last accepted point.
                    int dx = ptMouse.X - m_ptPrev[indexPen].X;
                    int dy = ptMouse.Y - m_ptPrev[indexPen].Y;
                    int dDistance = dx * dx + dy * dy;

                    // Highlighter moves of 4 px or less (squared 16) are skipped, so short steps
                    // merge into the next accepted move.
                    if (m_docFreeBoard.m_bPolylineBrush[indexPen] && dDistance <= 16)
                        return;

                    // An empty buffer is only seeded with this point; nothing is drawn.
                    if (this.curCntPts[indexPen] <= 0)
                    {
                        this.curPts[indexPen][0] = new PointF(ptMouse.X, ptMouse.Y);
                        this.curCntPts[indexPen] = 1;
                        return;
                    }

                    // The step count is half the move length, clamped to 2..4. A 3 px move gives
                    // 1, raised to 2; a 20 px move gives 10, cut to 4.
                    int totalInserts = (int)(System.Math.Sqrt(dDistance));
                    totalInserts /= 2;
                    if (totalInserts <= 1)
                        totalInserts = 2;

                    if (totalInserts > 4)
                        totalInserts = 4;

                    float pas = 1f / totalInserts;
                    // Slot 0 takes the previous segment's last point so that consecutive segments
                    // join without a gap.
                    this.curPts[indexPen][0] = this.curPts[indexPen][curCntPts[indexPen] - 1];
                    this.curCntPts[indexPen] = 1;

                    // The weights are quadratic B-spline weights over m_ptPPrev, m_ptPrev and the
                    // mouse, and they sum to 1. At t = 0.5 they are 0.125, 0.75 and 0.125, so x
                    // values 0, 10 and 30 give x = 7.5 + 3.75 = 11.25.
                    for (int i = 1; i < totalInserts; i++)
                    {
                        float t, t2, f1, f2, f3, _x, _y;
                        t = i * pas;
                        t2 = t * t;
                        f1 = (t2 - 2 * t + 1) / 2;
                        f2 = t - t2 + 0.5f;
                        f3 = t2 / 2;
                        _x = f1 * m_ptPPrev[indexPen].X + f2 * m_ptPrev[indexPen].X + f3 * ptMouse.X;
                        _y = f1 * m_ptPPrev[indexPen].Y + f2 * m_ptPrev[indexPen].Y + f3 * ptMouse.Y;

                        PointF ptTmp = new PointF(_x, _y);
                        m_docFreeBoard.m_polylinePointList[indexPen].Add(ptTmp);
                        this.curPts[indexPen][curCntPts[indexPen]] = ptTmp;
                        curCntPts[indexPen]++;
                    }

                    // Only the valid buffer entries are copied, because DrawLines draws every
                    // element of the array it is given.
                    PointF[] pts = new PointF[curCntPts[indexPen]];
                    for (int j = 0; j < curCntPts[indexPen]; j++)
                        pts[j] = this.curPts[indexPen][j];

                    // Normal strokes go straight onto the window; Paint later redraws them from
                    // the document's list.
                    if (!m_docFreeBoard.m_bPolylineBrush[indexPen])
                        localGraphics.DrawLines(m_arrayDrawingPen[indexPen], pts);
                    else
                    {
                        if (this.m_penBrush[indexPen] != null)
                            this.m_penBrush[indexPen].Dispose();
                        this.m_penBrush[indexPen] = new Pen(Color.FromArgb(123, m_docFreeBoard.m_colorStroke[indexPen]), m_docFreeBoard.m_widthStroke[indexPen]);
                        this.m_penBrush[indexPen].StartCap = this.m_penBrush[indexPen].EndCap = LineCap.Round;
                        this.m_penBrush[indexPen].LineJoin = LineJoin.Round;

                        // The widened outline of the highlighter points drawn so far becomes an
                        // excluded clip, so overlap with earlier segments is not darkened.
                        GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();
                        if( points.Count >0)
                        {
                            this.pts= new PointF[points.Count];
                            for( int i=0; i<points.Count; i++ )
                                this.pts[i] = (PointF)points[i];

                            p1.AddLines(this.pts);
                            p1.Widen(this.m_penBrush[indexPen]);
                        }                        

                        Graphics gg = Graphics.FromHwnd(this.Handle);
                        gg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                        gg.ResetClip();
                        gg.SetClip(p1, System.Drawing.Drawing2D.CombineMode.Exclude);
                        // The first segment stores all its points; later segments skip slot 0
                        // because it repeats the last stored point.
                        if (points.Count == 0)
                        {
                            for (int i = 0; i < pts.Length; i++)
                                points.Add(pts[i]);
                        }
                        else
                        {
                            for (int i = 1; i < pts.Length; i++)
                                points.Add(pts[i]);
                        }
                        

                        gg.DrawLines(this.m_penBrush[indexPen], pts);
                        gg.Dispose();
                        p1.Dispose();
                    }

                    // Control points shift only after drawing, so the next move's curve uses this
                    // move as its middle point.
                    m_ptPPrev[indexPen] = m_ptPrev[indexPen];
                    m_ptPrev[indexPen] = ptMouse;

                    break;
                case FreeBoardDoc._eDocState.STATE_BRUSH:
                    if (m_bErasing[indexPen])
                    {
                        // Rubber moves of 12 px or less on both axes are ignored as jitter; a move
                        // of (10,12) is skipped, while (13,0) is erased.
                        int dx1 = Math.Abs(x - m_ptPrev[indexPen].X);
                        int dy1 = Math.Abs(y - m_ptPrev[indexPen].Y);
                        if (dx1 <= 12 && dy1 <= 12) return; // 防止抖动
                        // The rectangle starts at the smaller x and y of the previous and current
                        // points minus half the eraser width, and each side is at least the eraser
                        // width. Moving from (100,100) to (130,105) with width 20 gives
                        // (90,90,30,20).
                        Rectangle r = new Rectangle((ptMouse.X > m_ptPrev[indexPen].X ? m_ptPrev[indexPen].X : ptMouse.X) - m_nEraserWidth[indexPen] / 2, (ptMouse.Y > m_ptPrev[indexPen].Y ? m_ptPrev[indexPen].Y : ptMouse.Y) - m_nEraserWidth[indexPen] / 2, (dx1 > m_nEraserWidth[indexPen] ? dx1 : m_nEraserWidth[indexPen]), (dy1 > m_nEraserWidth[indexPen]) ? dy1 : m_nEraserWidth[indexPen]);
                        m_ptPrev[indexPen] = ptMouse;
                        m_docFreeBoard.ProcessRubber(r);
                        this.Refresh();

                        // After the repaint, a circle the size of the eraser is drawn at the
                        // rectangle's corner as a marker; the next repaint removes it.
                        Graphics gg = Graphics.FromHwnd(this.Handle);
                        Pen p = new Pen(Color.Black, 1);
                        r.Width = r.Height = this.m_nEraserWidth[indexPen];
                        gg.DrawEllipse(p, r);
                        p.Dispose();
                        gg.Dispose();

                        m_bTransShape[indexPen] = true;
                        // Each erased point extends the trail that the next press checks for an
                        // encircling gesture.
                        this.ptBrush[indexPen].Add(ptMouse);
                    }
                    break;
                case FreeBoardDoc._eDocState.STATE_IDLE:
                    break;
                default:  // 按住拖动鼠标
                    // Dragging a shape needs this pen's operation flag. Moves with a squared
                    // distance of 2 or less, such as one diagonal pixel, are ignored.
                    if (m_bOperFlag[indexPen])
                    {
                        int dx1 = ptMouse.X - m_ptPrev[indexPen].X;
                        int dy1 = ptMouse.Y - m_ptPrev[indexPen].Y;
                        int dDis = dx1 * dx1 + dy1 * dy1;

                        if (dDis <= 2) return;

                        // The previous point moves only when the document accepts the stretch, so
                        // rejected moves add up into the next attempt.
                        if (m_docFreeBoard.ProcessSvgStretch(m_nCurSvgId[indexPen], ptMouse))
                        {
                            m_ptPrev[indexPen] = ptMouse;
                            this.Refresh();
                        }
                    }
                    break;
            }
        }

        private void FreeBoardView_MouseUp_Orig(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Real mouse release is always pen 0.
            FreeBoardView_MouseUp(sender, e, 0);
        }
        private void FreeBoardView_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e, int indexPen)
        {
            int x = e.X;
            int y = e.Y & 1023; //防止下方的切换条成为编辑区
            // A polyline pen that has never had a point list only clears the press flag and
            // dispatches any queued key message.
            if (m_docFreeBoard.m_eDocState[indexPen] == FreeBoardDoc._eDocState.STATE_POLYLINE && m_docFreeBoard.m_polylinePointList[indexPen] == null)
            {
                this.ProcessHikeyDelay(FloatTools.hiKeyStruct);
                return;
            }

            Point ptMouse = new Point(x, y);
            // On release outside the active region, idle pens stop here and other pens use their
            // last accepted point as the release point.
            if (m_docFreeBoard.hMainWnd.nOfficeOption == 2 && !rectWord.Contains(ptMouse))
            {
                if (m_docFreeBoard.m_eDocState[indexPen] == FreeBoardDoc._eDocState.STATE_IDLE)
                {
                    this.ProcessHikeyDelay(FloatTools.hiKeyStruct);
                    return;
                }
                ptMouse.X = m_ptPrev[indexPen].X;
                ptMouse.Y = m_ptPrev[indexPen].Y;
            }
            else if (m_docFreeBoard.hMainWnd.nOfficeOption == 3 && !rectExcel.Contains(ptMouse))
            {
                if (m_docFreeBoard.m_eDocState[indexPen] == FreeBoardDoc._eDocState.STATE_IDLE)
                {
                    this.ProcessHikeyDelay(FloatTools.hiKeyStruct);
                    return;
                }
                ptMouse.X = m_ptPrev[indexPen].X;
                ptMouse.Y = m_ptPrev[indexPen].Y;
            }

            if (m_docFreeBoard.m_eDocState[indexPen] != FreeBoardDoc._eDocState.STATE_IDLE)
            {
                // Any non-idle release resets the shared highlighter point accumulation.
                if (this.points.Count > 0)
                    this.points.Clear();
                // Ending a rubber pass restores the cursor, lets the document finish the rubber,
                // repaints twice 50 ms apart and adds the release point to the trail.
                if (m_bErasing[indexPen])
                {
                    m_bErasing[indexPen] = false;
                    this.Cursor = Cursors.Default;
                    Cursor.Show();
                    m_docFreeBoard.ProcessRubberEnd();
                    this.Refresh();

                    Thread.Sleep(50);
                    this.Refresh();

                    this.ptBrush[indexPen].Add(ptMouse);
                }
                else if (m_bOperFlag[indexPen])
                {
                    m_bMakePolyline = true;
                    if (m_docFreeBoard.m_eDocState[indexPen] == FreeBoardDoc._eDocState.STATE_POLYLINE)
                    {
                        // A stroke with more than one point gets a final curve segment towards the
                        // release point; a single-point stroke is a click.
                        int totalPts = m_docFreeBoard.m_polylinePointList[indexPen].Count;
                        if (totalPts > 1)
                        {
                            int dx = ptMouse.X - m_ptPrev[indexPen].X;
                            int dy = ptMouse.Y - m_ptPrev[indexPen].Y;
                            int dDistance = dx * dx + dy * dy;

                            int totalInserts = (int)(System.Math.Sqrt(dDistance));
                            totalInserts /= 2;
                            if (totalInserts <= 1)
                                totalInserts = 2;

                            if (totalInserts > 4)
                                totalInserts = 4;

                            float pas = 1f / totalInserts;
                            this.curPts[indexPen][0] = this.curPts[indexPen][curCntPts[indexPen] - 1];
                            this.curCntPts[indexPen] = 1;
                            for (int i = 1; i < totalInserts; i++)
                            {
                                float t, t2, f1, f2, f3, _x, _y;
                                t = i * pas;
                                t2 = t * t;
                                f1 = (t2 - 2 * t + 1) / 2;
                                f2 = t - t2 + 0.5f;
                                f3 = t2 / 2;
                                // The release segment uses m_ptPrev, mouse and mouse as control
                                // points, so f2 and f3 both weight the release point. At t = 0.5,
                                // x values 10 and 30 give 1.25 + 26.25 = 27.5.
                                _x = f1 * m_ptPrev[indexPen].X + f2 * ptMouse.X + f3 * ptMouse.X;
                                _y = f1 * m_ptPrev[indexPen].Y + f2 * ptMouse.Y + f3 * ptMouse.Y;
                                PointF ptTmp = new PointF(_x, _y);
                                m_docFreeBoard.m_polylinePointList[indexPen].Add(ptTmp);
                                this.curPts[indexPen][curCntPts[indexPen]] = ptTmp;
                                curCntPts[indexPen]++;
                            }

                            if (!m_docFreeBoard.m_bPolylineBrush[indexPen])
                            {
                                PointF[] pts = new PointF[curCntPts[indexPen]];
                                for (int i = 0; i < curCntPts[indexPen]; i++)
                                    pts[i] = this.curPts[indexPen][i];

                                localGraphics.DrawLines(m_arrayDrawingPen[indexPen], pts);
                            }
                            else
                            {
                                // The highlighter's last segment is not drawn directly; the whole
                                // window is repainted instead.
                                this.Refresh();
                            }
                        }
                        else if (totalPts == 1)
                        {
                            // A click gets a second point one pixel down and right, so Paint's
                            // two-point minimum is met and a dot appears.
                            m_docFreeBoard.m_polylinePointList[indexPen].Add(new PointF(ptMouse.X + 1, ptMouse.Y + 1));
                            if (!m_docFreeBoard.m_bPolylineBrush[indexPen])
                                localGraphics.DrawLine(m_arrayDrawingPen[indexPen], (PointF)m_docFreeBoard.m_polylinePointList[indexPen][0], (PointF)m_docFreeBoard.m_polylinePointList[indexPen][1]);
                        }

                        // The stroke's pen is disposed at release; MouseDown creates a fresh one
                        // for the next stroke.
                        if (!m_docFreeBoard.m_bPolylineBrush[indexPen])
                            m_arrayDrawingPen[indexPen].Dispose();
                        else
                            m_penBrush[indexPen].Dispose();

                        // A recorded stroke end adds the end ticks and a copy of the document's
                        // whole point list for this pen.
                        if (m_bRecordTrack)
                        {
                            long ticks = 0;
                            QueryPerformanceCounter(ref ticks);
                            m_lstTrackInfo.Add(ticks);
                            m_lstTrackPoint.Add(m_docFreeBoard.m_polylinePointList[indexPen].Clone());
                        }
                        // The pen returns to polyline state through the document, and the cursor
                        // hidden at press is shown again.
                        m_docFreeBoard.SetDocState(FreeBoardDoc._eDocState.STATE_POLYLINE, indexPen);
                        Cursor.Show();

                        if (m_docFreeBoard.m_bPolylineBrush[indexPen])
                            this.Refresh();

                        m_bOperFlag[indexPen] = false;
                    }
                    else if (m_nCurSvgId[indexPen] >= 0)
                    {
                        // A shape operation ends through the document, then the pen's flag is
                        // cleared and the view is repainted.
                        m_docFreeBoard.ProcessSvgOperEnd(m_nCurSvgId[indexPen]);
                        m_bOperFlag[indexPen] = false;
                        this.Refresh();
                    }
                }
            }
            // Every release path ends here, or in an early return that also calls
            // ProcessHikeyDelay.
            this.ProcessHikeyDelay(FloatTools.hiKeyStruct);
        }

        /// <summary>
        /// Clears the press flag first. If a key message arrived during the press, its pending flag
        /// is cleared and the message is handed to the main window now.
        /// </summary>
        public void ProcessHikeyDelay(FloatTools.HiKeyStruct hiKeyStruct)
        {
            FloatTools.m_bMouseDown = false;
            if (hiKeyStruct.m_bHaveMsgData)
            {
                FloatTools.hiKeyStruct.m_bHaveMsgData = false;
                m_docFreeBoard.hMainWnd.ProcessHIKey(hiKeyStruct.hiKeyMsg);
            }
        }

        /// <summary>
        /// Every state, idle and transform included, currently gets the default cursor.
        /// </summary>
        public void SetViewState(int indexPen)
        {

            switch (m_docFreeBoard.m_eDocState[indexPen])
            {
                case FreeBoardDoc._eDocState.STATE_IDLE:
                case FreeBoardDoc._eDocState.STATE_TRANSSHAPE:
                    this.Cursor = Cursors.Default;
                    break;
                default:
                    this.Cursor = Cursors.Default;
                    break;
            }
            return;
        }

        /// <summary>
        /// Any key release ends multi-select; Escape also calls OnDrawScreen(5, 0, false) on the
        /// main window.
        /// </summary>
        private void FreeBoardView_KeyUp(object sender, KeyEventArgs e)
        {
            m_bMultiSel = false;
            if (e.KeyCode == Keys.Escape)
            {
                m_docFreeBoard.hMainWnd.OnDrawScreen(5, 0, false);
            }
        }

        /// <summary>
        /// Paints document elements first, then each polyline pen's point list on top. Lists with
        /// fewer than two points are skipped, and an exception for one pen is swallowed so the
        /// other pens still draw.
        /// </summary>
        private void FreeBoardView_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            m_docFreeBoard.DrawSvgEles(e.Graphics);
            for (int i = 0; i < 10; i++)
            {
                if (m_docFreeBoard.m_eDocState[i] == FreeBoardDoc._eDocState.STATE_POLYLINE)
                {
                    try
                    {
                        ArrayList lstTmp = m_docFreeBoard.m_polylinePointList[i];
                        if (lstTmp == null) continue;
                        PointF[] pts = new PointF[lstTmp.Count];
                        for (int j = 0; j < lstTmp.Count; j++)
                            pts[j] = (PointF)lstTmp[j];
                        if (pts.Length >= 2)
                        {
                            if (m_docFreeBoard.m_bPolylineBrush[i])
                                e.Graphics.DrawLines(m_penBrush[i], pts);
                            else
                                e.Graphics.DrawLines(m_arrayDrawingPen[i], pts);
                        }
                    }
                    catch (Exception exp)
                    {
                    }
                }
            }
            // Reopens Refresh once painting is done.
            Interlocked.Exchange(ref this.m_bLockForRefresh, 0);
        }

        /// <summary>
        /// A Refresh call is dropped while the flag is 1, from an earlier Refresh until Paint
        /// finishes. This keeps refreshes from nesting.
        /// </summary>
        public override void Refresh()
        {
            if (0 == Interlocked.Exchange(ref this.m_bLockForRefresh, 1))
                base.Refresh();
        }

        #endregion
        #endregion

        #region Nested Types

        /// <summary>
        /// 白板的编辑状态枚举
        /// </summary>
        public enum _eViewState
        {
            STATE_IDLE = 0,
            STATE_PAN = 1, 
            STATE_STRETCH = 2,
            STATE_ROTATE = 3
        };
        #endregion

        #endregion
    }
}
