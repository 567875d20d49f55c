/*
 * Shows an enlarged copy of the primary screen around the pointer in a borderless, always-on-top
 * window clipped to a circle or a square. A thread message hook raises an event for every message
 * the UI thread retrieves. Its handler copies the whole screen into a bitmap, stores the cursor
 * position and invalidates the form, while a timer reopens a flag so that captures happen at most
 * once per interval. Paint cuts a square around the stored cursor out of that bitmap, scales it up
 * by the zoom factor into the window and draws a red border. Menu handlers change shape, zoom and
 * size and tell Paint when the window region must be rebuilt. The menu text comes from a resource
 * set chosen from the registry or from the UI culture.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Magnifier
{
    public partial class frmMagnifier : Form
    {
        #region 全局变量

        private ResourceManager resource;//界面语言资源
        private int m_iScreenWidth;//屏幕宽度
        private int m_iScreenHeight;//屏幕高度
        private int m_iShowWidth;//当前显示放大图像宽度
        private int m_iShowHeight;//当前显示放大图像高度
        private Point m_pLocation;//窗口的位置
        /// <summary>
        /// Created lazily on the first paint at the window size of that moment, then reused for
        /// every later frame.
        /// </summary>
        private Image mBufferImage;//缓冲图像
        /// <summary>
        /// Allocated once in Load at the primary screen's size; each hook capture overwrites it and
        /// Paint reads from it.
        /// </summary>
        private Image mScreenImage;//屏幕图片
        private eShape m_eShape;//放大局部的形状



        /// <summary>
        /// Paint switches on this twice: once to build the window region and once to choose the
        /// outline of the red border.
        /// </summary>
        private enum eShape
        {
            Round = 0,
            Rectangle = 1
        }

        /// <summary>
        /// Paint divides the window side by this to get the source square, so 2 turns a 125-pixel
        /// screen area into a 250-pixel window.
        /// </summary>
        private int m_iMagRate;//当前放大的倍数
        private int m_iShowRate;//当前显示图像的倍数
        /// <summary>
        /// Side length in pixels of the window at display rate 1; window side = m_iShowRate × this.
        /// </summary>
        private int m_iOriginalSize;//显示全屏幕放大的初始大小
        private PointF m_pCurrentPoint;//当前鼠标位置
        private int m_iUpdateInterval;//每隔多少毫秒更新一次放大镜显示
        /// <summary>
        /// Gate shared by the hook handler, which clears it after a capture, and the timer tick,
        /// which sets it again.
        /// </summary>
        private bool m_bIsUpdate;//放大镜是否更新
        /// <summary>
        /// Checked and then cleared at the end of Paint, so the Region object is rebuilt only on
        /// the paint that follows a shape or size change.
        /// </summary>
        private bool m_bIsRegionChange;//放大镜区域是否变化
        private bool m_bIsDoubleBuffer;//是否采用双缓冲技术
        #endregion
        public frmMagnifier()
        {

            InitializeComponent();
            // Together with the designer's DoubleBuffered flag, this makes every frame paint off
            // screen, so the lens does not flicker at the capture rate.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // Replaces the designer's white transparency key, so white pixels in the magnified
            // image are drawn instead of becoming see-through holes.
            this.TransparencyKey = Color.FromArgb(255, 34, 88, 36);



        }

        /// <summary>
        /// 窗体加载时的初始化工作
        /// 1、初始化运行变量
        /// 2、获取屏幕图像
        /// 3、消息钩子设置
        /// </summary>
        private void frmMagnifier_Load(object sender, EventArgs e)
        {
         
                
            // Defaults: round lens, 2× zoom and a 1 × 250 = 250-pixel square window.
            m_eShape = eShape.Round;
            m_iMagRate = 2;
            m_iShowRate = 1;
            m_iOriginalSize = 250;
            this.m_iUpdateInterval = 15;
            // The timer interval sets the shortest gap between two screen captures, here 15 ms
            // instead of the designer's 10 ms.
            this.timerUpdate.Interval = this.m_iUpdateInterval;
            m_iScreenHeight = Screen.PrimaryScreen.Bounds.Height;
            m_iScreenWidth = Screen.PrimaryScreen.Bounds.Width;
            m_iShowWidth = m_iShowRate * m_iOriginalSize;
            m_iShowHeight = m_iShowRate * m_iOriginalSize;
            m_pLocation = this.Location;
            // Covers only the primary screen, so the capture and the clamping in Paint ignore any
            // other monitors.
            mScreenImage = new Bitmap(m_iScreenWidth, m_iScreenHeight);
            // The form keeps this object in a field so the native hook's delegate stays reachable
            // for the life of the form.
            hook = new Win32Hook();
            hook.onMouseChange += new System.EventHandler(this.hook_onMouseChange);
            hook.SetHook();
            // Starting with both flags true means the first paint builds the region and the first
            // hooked message triggers a capture.
            m_bIsRegionChange = true;
            m_bIsUpdate = true;
            m_bIsDoubleBuffer = true;
            Opacity = 0.5;
        }
        private void frmMagnifier_HandleCreated(object sender, EventArgs e)
        {
            // CreateSubKey opens the key, or creates it if it is missing, so the key is never null
            // on the lookup that follows.
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
            object value = key.GetValue("language");
            int index = CultureInfo.CurrentUICulture.LCID;
            if (value != null)
            {
                // A saved value is used as it is; SwitchLanguage falls back to index 2 when the
                // value is outside 0–20.
                this.SwitchLanguage((int)value);
            }
            else
            {
                int lcid = CultureInfo.CurrentUICulture.LCID;
                int myindex = 2;
                // Maps the UI culture's LCID to a resource index 0–20; most groups share the same
                // low byte, so 0x0409 and 0x0809 both give 2. An LCID matched by no case also
                // gives 2.
                switch (lcid)
                {
                    case 0x0004:
                    case 0x0804:
                        myindex = 0;
                        this.SwitchLanguage(0);
                        break;

                    // These LCIDs share low byte 0x04 with the group above but get index 1 instead
                    // of 0.
                    case 0x0404:
                    case 0x0C04:
                    case 0x1004:
                    case 0x1404:
                    case 0x7C04:
                        myindex = 1;
                        this.SwitchLanguage(1);
                        break;

                    case 0x0009:
                    case 0x0409:
                    case 0x0809:
                    case 0x0C09:
                    case 0x1009:
                    case 0x1409:
                    case 0x1809:
                    case 0x1C09:
                    case 0x2009:
                    case 0x2409:
                    case 0x2809:
                    case 0x2C09:
                    case 0x3009:
                    case 0x3409:
                        myindex = 2;
                        this.SwitchLanguage(2);
                        break;

                    case 0x0019:
                    case 0x0419:
                        myindex = 3;
                        this.SwitchLanguage(3);
                        break;

                    case 0x0013:
                    case 0x0413:
                    case 0x0813:
                        myindex = 4;
                        this.SwitchLanguage(4);
                        break;

                    case 0x001F:
                    case 0x041F:
                        myindex = 5;
                        this.SwitchLanguage(5);
                        break;

                    case 0x0001:
                    case 0x0401:
                    case 0x0801:
                    case 0x0C01:
                    case 0x1001:
                    case 0x1801:
                    case 0x1C01:
                    case 0x2001:
                    case 0x2401:
                    case 0x2801:
                    case 0x2C01:
                    case 0x3001:
                    case 0x3401:
                    case 0x3801:
                    case 0x3C01:
                    case 0x4001:
                        myindex = 6;
                        this.SwitchLanguage(6);
                        break;

                    case 0x0007:
                    case 0x0407:
                    case 0x0807:
                    case 0x0C07:
                    case 0x1007:
                    case 0x1407:
                        myindex = 7;
                        this.SwitchLanguage(7);
                        break;

                    case 0x000E:
                    case 0x040E:
                        myindex = 8;
                        this.SwitchLanguage(8);
                        break;

                    case 0x0012:
                    case 0x0412:
                        myindex = 9;
                        this.SwitchLanguage(9);
                        break;

                    case 0x0010:
                    case 0x0410:
                    case 0x0810:
                        myindex = 10;
                        this.SwitchLanguage(10);
                        break;

                    case 0x000A:
                    case 0x080A:
                    case 0x0C0A:
                    case 0x100A:
                    case 0x140A:
                    case 0x180A:
                    case 0x1C0A:
                    case 0x200A:
                    case 0x280A:
                    case 0x2C0A:
                    case 0x300A:
                    case 0x380A:
                    case 0x3C0A:
                    case 0x400A:
                    case 0x440A:
                    case 0x480A:
                    case 0x4C0A:
                    case 0x500A:
                        myindex = 11;
                        this.SwitchLanguage(11);
                        break;

                    case 0x0016:
                    case 0x0416:
                    case 0x0816:
                        myindex = 12;
                        this.SwitchLanguage(12);
                        break;

                    case 0x0011:
                    case 0x0411:
                        myindex = 13;
                        this.SwitchLanguage(13);
                        break;

                    case 0x0415:
                        myindex = 14;
                        this.SwitchLanguage(14);
                        break;

                    case 0x041D:
                    case 0x081D:
                        myindex = 15;
                        this.SwitchLanguage(15);
                        break;

                    // This value and 0x340A are kept out of the large 0x..0A group and get their
                    // own indices, 16 and 19.
                    case 0x240A:
                        myindex = 16;
                        this.SwitchLanguage(16);
                        break;

                    case 0x000C:
                    case 0x040C:
                    case 0x080C:
                    case 0x0C0C:
                    case 0x100C:
                    case 0x140C:
                    case 0x180C:
                        myindex = 17;
                        this.SwitchLanguage(17);
                        break;

                    case 0x0008:
                    case 0x0408:
                        myindex = 18;
                        this.SwitchLanguage(18);
                        break;

                    case 0x340A:
                        myindex = 19;
                        this.SwitchLanguage(19);
                        break;

                    case 0x0425:
                        myindex = 20;
                        this.SwitchLanguage(20);
                        break;

                    default:
                        myindex = 2;
                        this.SwitchLanguage(2);
                        break;
                }
                // The detected index is stored only when no value existed, so later runs keep this
                // choice even if the locale changes.
                key.SetValue("language", myindex);
            }
            key.Close();
        }
        /// <summary>
        /// 对显示放大图像进行绘制
        /// </summary>
        private void frmMagnifier_Paint(object sender, PaintEventArgs e)
        {
              // A left press records its time and point, and a move during the press resets the
              // time to 0. So the first paint after release within 500 ms of a press that had no
              // movement, for example a press at tick 10000 and a paint at 10300, opens the menu
              // at the press point.
              if (System.Environment.TickCount - m_nLButtonDownTime < 500 && Control.MouseButtons != MouseButtons.Left)
              {
                   m_nLButtonDownTime = 0;
                   this.contextMenuStrip1.Show(this, m_nPt);
              }


            // The size is reapplied on every paint, so a changed m_iShowRate takes effect here
            // before the region is built from ClientRectangle.
            this.Width = m_iShowRate * m_iOriginalSize;
            this.Height = m_iShowRate * m_iOriginalSize;


            if (m_bIsRegionChange)
            {
                GraphicsPath gPath = new GraphicsPath();
                switch (m_eShape)
                {
                    case eShape.Round:
                        {
                            // The ellipse inscribed in the client rectangle becomes the window's
                            // region, so input and drawing outside the circle are clipped away.
                            gPath.AddEllipse(this.ClientRectangle);
                            this.Region = new Region(gPath);
                        }
                        break;

                    case eShape.Rectangle:
                        {
                            gPath.AddRectangle(ClientRectangle);
                            this.Region = new Region(gPath);
                        }
                        break;
                }
                gPath.Dispose();

            }

            if (mBufferImage == null)
            {
                mBufferImage = new Bitmap(this.Width, this.Height);
            }
            if (mScreenImage != null)
            {

                // Source square side = window side / zoom, using integer division: 250 / 3 gives
                // 83.
                int w = this.Width / m_iMagRate;
                int h = this.Height / m_iMagRate;
                // Centres the source square on the cursor: with w = 125, w / 2 is 62, so a cursor
                // at X = 500 gives x = 438.
                int x = (int)(m_pCurrentPoint.X - w / 2);
                int y = (int)(m_pCurrentPoint.Y - h / 2);


                // Clamps the square inside the primary screen; with a cursor at X = 30 and w =
                // 125, x = −32 becomes 0, so near an edge the lens stops following the pointer.
                if (x < 0)
                {
                    x = 0;
                }
                else if (x > m_iScreenWidth - w)
                {
                    x = m_iScreenWidth - w;
                }
                if (y < 0)
                {
                    y = 0;
                }
                else if (y > m_iScreenHeight - h)
                {
                    y = m_iScreenHeight - h;
                }
                Rectangle rectDesScreen = new Rectangle(0, 0, this.Width, this.Height);
                if (m_bIsDoubleBuffer)
                {
                    // The scaled image is first drawn into the reusable buffer and then copied to
                    // the window in one call.
                    Graphics g = Graphics.FromImage(mBufferImage);
                    //调用双线立性插值的放大算法来实现图像的放大
                    g.DrawImage(mScreenImage, rectDesScreen, x, y, w, h, GraphicsUnit.Pixel);
                    e.Graphics.DrawImage(mBufferImage, 0, 0, this.Width, this.Height);
                    g.Dispose();

                }
                else
                {
                    e.Graphics.DrawImage(mScreenImage, rectDesScreen, x, y, w, h, GraphicsUnit.Pixel);
                }
            }

            Rectangle rect = this.ClientRectangle;
            // Shrinking by one pixel on each side (250 → 248 at offset 1) keeps the red outline
            // inside the clipped region, where the full rectangle would be partly cut off.
            rect.Inflate(-1, -1);
            switch (m_eShape)
            {
                case eShape.Round:
                    e.Graphics.DrawEllipse(Pens.Red, rect);
                    break;
                case eShape.Rectangle:
                    e.Graphics.DrawRectangle(Pens.Red, rect);
                    break;
            }
            m_bIsRegionChange = false;
        }

        /// <summary>
        /// 修改放大镜图像形状时触发的事件
        /// </summary>
        private void tsShape_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            // Both check marks are set explicitly so that exactly one shape item appears checked.
            if (e.ClickedItem == tsRound)
            {
                m_eShape = eShape.Round;
                tsRound.Checked = true;
                tsRectangle.Checked = false;
            }
            else if(e.ClickedItem ==tsRectangle )
            {
                m_eShape = eShape.Rectangle;
                tsRound.Checked=false;
                tsRectangle.Checked=true;
            }
            // The window outline changes, so the next paint must rebuild the Region.
            m_bIsRegionChange = true;
            this.Invalidate();
        }
        /// <summary>
        /// 修改放大比例时触发事件
        /// </summary>
        private void tsMagnifier_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            // Only the source square shrinks or grows; for example, at 4× a 250-pixel window shows
            // a 62-pixel screen area.
            if (e.ClickedItem == tsManifyOne)
            {
                m_iMagRate = 1;
                tsManifyOne.Checked = true;
                tsManifyTwo.Checked = false;
                tsMagnifyThree.Checked = false;
                tsMagnifyFour.Checked = false;
            }

            else if (e.ClickedItem == tsManifyTwo)
            {
                m_iMagRate = 2;
                tsManifyOne.Checked = false;
                tsManifyTwo.Checked = true;
                tsMagnifyThree.Checked = false;
                tsMagnifyFour.Checked = false;
            }
            else if (e.ClickedItem == tsMagnifyThree)
            {
                m_iMagRate = 3;
                tsManifyOne.Checked = false;
                tsManifyTwo.Checked = false;
                tsMagnifyThree.Checked = true;
                tsMagnifyFour.Checked = false;
            }
            else if (e.ClickedItem == tsMagnifyFour)
            {
                m_iMagRate = 4;
                tsManifyOne.Checked = false;
                tsManifyTwo.Checked = false;
                tsMagnifyThree.Checked = false;
                tsMagnifyFour.Checked = true;
            }
            // Zoom does not change the window's size or shape, so the region is left as it is.
            m_bIsRegionChange = false;
            this.Invalidate();
        }
        /// <summary>
        /// 修改窗体大小时触发事件
        /// </summary>
        private void tsSize_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            // The parent item tsSize is hidden in the designer, so users can reach this handler
            // only if that item is made visible.
            if (e.ClickedItem == tsSizeOne)
            {
                m_iShowRate = 1;
                tsSizeOne.Checked = true;
                tsSizeTwo.Checked = false;
                tsSizeThree.Checked = false;
            }
            else if (e.ClickedItem == tsSizeTwo)
            {
                m_iShowRate = 2;
                tsSizeOne.Checked = false;
                tsSizeTwo.Checked = true;
                tsSizeThree.Checked = false;
            }
            else if (e.ClickedItem == tsSizeThree)
            {
                m_iShowRate = 3;
                tsSizeOne.Checked = false;
                tsSizeTwo.Checked = false;
                tsSizeThree.Checked = true;
            }

            // A new display rate changes the window size, so Paint must rebuild the region around
            // the new ClientRectangle.
            m_bIsRegionChange = true;
            this.Invalidate();
        }
        private void tsExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (hook != null)
            {
                hook.Unhook();
            }
            base.OnFormClosed(e);
        }

        [DllImport("User32.dll")]
        private static extern int SendMessage(int hWnd,int Msg,int wParam,int lParam);
        [DllImport("User32.dll")]
        private static extern int ReleaseCapture();

        private Win32Hook hook;
        /// <summary>
        /// Only the left button starts this sequence. Right-click menus come from the form's
        /// ContextMenuStrip.
        /// </summary>
        private void frmMagnifier_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The press point and time are stored for Paint, which opens the menu there if a
                // repaint comes within 500 ms and no move intervened.
                m_nPt = new Point(e.X, e.Y);
                m_nLButtonDownTime = System.Environment.TickCount;
                // Capture is released before the message is sent to the form's own window;
                // SendMessage waits until the window has handled it.
                Point startLocation = this.Location;
                ReleaseCapture();
                SendMessage(this.Handle.ToInt32(), 0x112, 0xF000 + 2, 0);
                if (this.Location != startLocation)
                {
                    m_nLButtonDownTime = 0;
                }
                // Stays true until MouseMove sees the left button held or MouseUp runs, and it
                // decides whether the release opens the menu.
                m_IsMoving = true;
            }
        }

        /// <summary>
        /// Client coordinates of the last left press, used by Paint as the menu position.
        /// </summary>
        private Point m_nPt;


        private bool m_IsMoving;
       
    


        /// <summary>
        /// Environment.TickCount at the last left press, or 0 after a drag. Paint treats values
        /// more than 500 ms old as no recent click.
        /// </summary>
        private int m_nLButtonDownTime; 
     
       
       
     

        private void frmMagnifier_MouseUp(object sender, MouseEventArgs e)
        {
           
            // Reached only for a press that no left-button move followed, so a plain click opens
            // the menu where the button was released.
            if (m_IsMoving)
            {
                if (e.Button == MouseButtons.Left)
                {
                    
                    this.contextMenuStrip1.Show(this,new Point(e.X, e.Y));                   
              
                    m_IsMoving = false;
                }
            }
           
                    
        }

        private void frmMagnifier_MouseMove(object sender, MouseEventArgs e)
        {
            
            if (m_IsMoving)
            {
                
                // A move with the left button held counts as a drag. Clearing both values stops
                // MouseUp and Paint from opening the menu afterwards.
                if (e.Button == MouseButtons.Left)
                {
                    m_IsMoving = false;
                    m_nLButtonDownTime = 0;
                }
                
            }
        }


        /// <summary>
        /// 消息钩子触发时更新放大图像
        /// </summary>
        private void hook_onMouseChange(object sender, EventArgs e)
        {
            // The hook fires for every message the thread retrieves, including those caused by
            // this handler's own Invalidate, so this flag limits captures to one per timer
            // interval.
            if (m_bIsUpdate)
            {
                m_bIsUpdate = false;
                // Disabling and re-enabling the timer restarts its countdown, so the gate reopens
                // a full interval after this capture rather than at the next scheduled tick.
                this.timerUpdate.Enabled = false;
                Graphics g = Graphics.FromImage(mScreenImage);
                // Copies the whole primary screen every time, even though Paint uses only a small
                // square of it.
                g.CopyFromScreen(0, 0, 0, 0, new Size(m_iScreenWidth, m_iScreenHeight));
                g.Dispose();
                // The cursor is read after the capture, and Paint centres the source square on
                // this point.
                m_pCurrentPoint = Cursor.Position;
                this.Invalidate();
                this.timerUpdate.Enabled = true;
                this.timerUpdate.Start();
            }

        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            // Only reopens the gate; the next hooked message does the actual capture.
            m_bIsUpdate = true;
        }

        private void frmMagnifier_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Opens the same menu as the right click, placed at the double-click point.
            this.contextMenuStrip1.Show(this, new Point(e.X, e.Y));
        }

        private void SwitchLanguage(int index)
        {
            // Frees the cached resource sets of the previous manager before a new one replaces it.
            if (resource != null)
            {
                resource.ReleaseAllResources();
            }
            // Any index outside 0–20 falls back to 2; for example, a saved value of 25 loads the
            // same set as index 2.
            if (index < 0 || index > 20)
            {
                index = 2;
            }
            if (index == 0)
            {
                // Each branch selects a manifest resource set embedded in this assembly by its
                // base name, then pushes its strings into the menu.
                this.resource = new ResourceManager("Magnifier.UI-zh-CHS", Assembly.GetExecutingAssembly());
                this.SwitchResource();

            }
            else if (index == 1)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-CHT", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 2)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-ENG", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 3)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-RUS", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 4)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-DUT", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 5)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-TUR", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 6)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-ARA", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 7)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-GER", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 8)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-HUN", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 9)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-KOR", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 10)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-ITA", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 11)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-SPA", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 12)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-POR", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 13)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-JPN", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 14)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-POL", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 15)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-SWE", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 16)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-SPA-COL", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 17)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-FRA", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 18)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-GRK", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 19)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-SPA-CHILE", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
            else if (index == 20)
            {
                this.resource = new ResourceManager("Magnifier.UI-zh-EST", Assembly.GetExecutingAssembly());
                this.SwitchResource();
            }
        }
        private void SwitchResource()
        {
            // Only these five items are translated. The zoom percentages, the size items and their
            // parent keep their designer text.
            this.tsShape.Text = resource.GetString("magnifier_tsShape");
            this.tsRound.Text = resource.GetString("magnifier_tsRound");
            this.tsRectangle.Text = resource.GetString("magnifier_tsRectangle");
            this.tsMagnifier.Text = resource.GetString("magnifier_tsMagnifier");
            this.tsExit.Text = resource.GetString("magnifier_tsExit");
        }

        #region 全局回调函数

        /// <summary>
        /// 消息钩子设置
        /// </summary>
        public class Win32Hook
        {
            /// <summary>
            /// Matches the native hook callback; wParam, lParam and the result are pointer-sized.
            /// </summary>
            public delegate IntPtr HOOKPROC(int nCode, IntPtr wParam, IntPtr lParam);//钩子回调函数结构
            public enum HookType : int
            {
                /// <summary>
                /// A thread hook of this type is called each time the thread retrieves a message
                /// from its queue.
                /// </summary>
                WH_GETMESSAGE = 3
            }

            [DllImport("kernel32")]
            public static extern int GetCurrentThreadId();
            [DllImport("user32", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
            public static extern int SetWindowsHookEx(HookType idHook, HOOKPROC lpfn, int hmod, int dwThreadId);
            [DllImport("user32")]
            private static extern bool UnhookWindowsHookEx(IntPtr hHook);
            [DllImport("user32")]
            private static extern IntPtr CallNextHookEx(IntPtr hHook, int nCode, IntPtr wParam, IntPtr lParam);
            private int m_hHook;
            /// <summary>
            /// Keeps the delegate passed to native code referenced, so the garbage collector does
            /// not collect it while the hook can still call it.
            /// </summary>
            private HOOKPROC idHook;
            public event EventHandler onMouseChange;
            /// <summary>
            /// 设置钩子程序
            /// </summary>
            public void SetHook()
            {
                // Must run on the UI thread, as Load does, because the hook is attached to the
                // calling thread's ID. A module handle of 0 is accepted for a hook on a thread of
                // the same process.
                idHook = new HOOKPROC(this.GetMessageProc);
                m_hHook = SetWindowsHookEx(HookType.WH_GETMESSAGE, idHook, 0, GetCurrentThreadId());
            }

            public void Unhook()
            {
                if (m_hHook != 0)
                {
                    UnhookWindowsHookEx(new IntPtr(m_hHook));
                    m_hHook = 0;
                }
            }

            /// <summary>
            /// 当前线程取出窗口消息时调用的钩子回调
            /// </summary>
            public IntPtr GetMessageProc(int nCode, IntPtr wParam, IntPtr lParam)
            {
                // For non-negative codes, every retrieved message raises the event with a null
                // sender and null arguments before passing on to the next hook.
                if (nCode < 0)
                {
                    return CallNextHookEx(new IntPtr(m_hHook), nCode, wParam, lParam);
                }
                if (onMouseChange != null)
                {
                    onMouseChange(null, null);
                }
                return CallNextHookEx(new IntPtr(m_hHook), nCode, wParam, lParam);
            }
        }

        #endregion
    }


}
