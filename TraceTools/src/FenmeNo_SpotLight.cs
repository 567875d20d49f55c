/*
 * Runs a borderless, top-most, full-screen window in one of three modes picked on the command
 * line: a grey screen shade whose edges can be dragged inward, a dark overlay with a shaped hole
 * cut out through a window region (the spotlight), or a spotlight whose area shows a magnified
 * snapshot of the screen. Main reads the parent handle and mode, takes a named mutex and starts
 * the message loop. HandleCreated, which runs before Load, picks the UI language, notifies the
 * parent and calls the native start hook. Dispose sends the matching stop notice. Load sizes the
 * form to the desktop, then builds drag handles or takes the screenshot. Mouse handlers update
 * shared position fields, setSpotLightShapePath rebuilds the region from them, and Paint draws the
 * frame.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;
using System.Resources;
using Microsoft.Win32;

namespace TraceTools
{
	public class FenmeNo_SpotLight : System.Windows.Forms.Form
	{
		/// <summary>
		/// Main fills these from args[2] and args[3], and only when exactly four arguments are
		/// given. In shade mode Load splits the screen width into m_nCountBoard equal columns and
		/// centres one top handle and one bottom handle in each. The default of 0 creates no top or
		/// bottom handles.
		/// </summary>
		public int m_nCountBoard, m_nIndexBoard;
		/// <summary>
		/// Both arrays start with four empty slots. Load swaps in larger arrays when the board
		/// count exceeds four, and any slot past the count stays null, so code that walks them
		/// checks for null and stays within both bounds.
		/// </summary>
		private System.Windows.Forms.PictureBox[] pictureBoxTop = new PictureBox[4];
		private System.Windows.Forms.PictureBox[] pictureBoxBottom = new PictureBox[4];
		private bool m_bTopKnobVisible = true;
		private bool m_bBottomKnobVisible = true;
		private bool m_bLeftKnobVisible = true;
		private bool m_bRightKnobVisible = true;

		private System.Windows.Forms.PictureBox pictureTop;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.PictureBox pictureBottom;
		private System.Windows.Forms.PictureBox pictureBox_Left;
		private System.Windows.Forms.PictureBox pictureBox_Right;
		private System.Windows.Forms.PictureBox pictureBox_Close;
		private System.Windows.Forms.PictureBox pictureBox_SpotLight;
		private System.Windows.Forms.ContextMenu contextMenu_SpotLight;
		/// <summary>
		/// Parent window handle parsed from args[0]. Main exits when it is zero. When it is set,
		/// HandleCreated and Dispose post paired start and stop notices to it.
		/// </summary>
		private IntPtr hMainWnd = IntPtr.Zero;
		/// <summary>
		/// Found in Main by the window class Shell_TrayWnd before the message loop starts, so
		/// Dispose can call ShowWindow on it with command 5 (SW_SHOW).
		/// </summary>
		private IntPtr hWndShellTrayWnd = IntPtr.Zero;

		private System.Windows.Forms.MenuItem menuItem_Opacity;
		private System.Windows.Forms.MenuItem menuItem_Opacity_20;
		private System.Windows.Forms.MenuItem menuItem_Opacity_50;
		private System.Windows.Forms.MenuItem menuItem_Opacity_80;
		private System.Windows.Forms.MenuItem menuItem_Quit;
		/// <summary>
		/// After a successful call the system takes ownership of the region handle. That is why
		/// setSpotLightShapePath and Paint dispose only the managed Region and never the HRGN they
		/// pass in.
		/// </summary>
		[DllImport("user32", EntryPoint = "SetWindowRgn", SetLastError = true)]
		internal static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);

		[DllImport("user32.dll", EntryPoint = "GetWindowRect", SetLastError = true)]
		internal static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

		[DllImport("user32.dll", EntryPoint = "GetDesktopWindow", SetLastError = true)]
		internal static extern IntPtr GetDesktopWindow();

		[DllImport("user32.dll", EntryPoint = "MoveWindow", SetLastError = true)]
		internal static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool fReDraw);

		[DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
		internal static extern IntPtr FindWindow(string classname,	string windowname);

		[DllImport("user32.dll", EntryPoint = "ShowWindow", SetLastError = true)]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll", EntryPoint = "LockWindowUpdate", SetLastError = true)]
		public static extern bool LockWindowUpdate(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "SetForegroundWindow", SetLastError = true)]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "LockSetForegroundWindow", SetLastError = true)]
		public static extern bool LockSetForegroundWindow(uint nCode);

		[DllImport("user32.dll", EntryPoint = "GetWindowLong", SetLastError = true)]
		public static extern long GetWindowLong(IntPtr hWnd, int index);
		
		[DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
		public static extern long SetWindowLong(IntPtr hWnd, int index, long newvalue);

		[DllImport("User32.dll", CharSet=CharSet.Auto)]     
		public static extern bool SetWindowPos(IntPtr hWnd,     
			IntPtr hWndInsertAfter,   
			int X, int Y, int cx, int cy, uint uFlags);

		[DllImport("user32.dll", EntryPoint = "SetParent", SetLastError = true)]
		internal static extern bool SetParent(IntPtr hWndChild, IntPtr hWndParent);
		[DllImport("user32", CharSet=CharSet.Auto)]     
		public extern static bool PostMessage(IntPtr hWnd, int Msg,
			uint wParam, uint lParam);

		[DllImport("user32.dll", EntryPoint="BringWindowToTop", SetLastError = true)]
		internal static extern bool  BringWindowToTop(IntPtr hWnd);
		//////////////////////////////////////////////////////////
		// 暗调和聚光灯函数
		[DllImportAttribute("TraceMiscTools.dll", EntryPoint = "startScreenShadeOrSpotLight", SetLastError = true)]
		private static extern bool startScreenShadeOrSpotLight(IntPtr hWnd, int cmd);

		/// <summary>
		/// This native pair sits beside the start function declared above. Every caller passes 0
		/// for the screen shade and 1 for the spotlight, highlight mode included, and start also
		/// receives this window's handle.
		/// </summary>
		[DllImportAttribute("TraceMiscTools.dll", EntryPoint = "stopScreenShadeOrSpotLight", SetLastError = true)]
		private static extern bool stopScreenShadeOrSpotLight(int cmd);
		//////////////////////////////////////////////////////////

		// 回调：结束暗调
		public delegate void OnScreenShadeClose();
		OnScreenShadeClose OnScreenShadeClosing;

		// 回调：退出聚光灯
		public delegate void OnSpotLightClose();
		OnSpotLightClose OnSpotLightClosing;
		// 注册结束暗调回调
		public void SetScreenShadeCloseDelegate(OnScreenShadeClose func)
		{
			// Plain assignment, so a second registration replaces the first callback and passing
			// null clears it.
			OnScreenShadeClosing = func;
		}
		// 注册退出聚光灯回调
		public void SetSpotLightCloseDelegate(OnSpotLightClose func)
		{
			// Same replace-not-add rule as the screen-shade callback above.
			OnSpotLightClosing = func;
		}
		// 语言资源文件
		public static ResourceManager resource;

		/// <summary>
		/// true selects screen-shade mode and false selects spotlight. The field initializer is
		/// true, so this assignment is what sets spotlight mode, and it happens before
		/// InitializeComponent so that HandleCreated, Load, Paint and the mouse handlers all see
		/// the final mode.
		/// </summary>
		public FenmeNo_SpotLight(bool fScreenOrSpot)
		{
			m_bIsScreenShade = fScreenOrSpot;
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			// UserPaint together with AllPaintingInWmPaint and DoubleBuffer paints the frame
			// off-screen in one pass. This matters because every drag step calls Refresh and may
			// reset the window region. ResizeRedraw repaints the whole form whenever an edge drag
			// changes its size.
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.Selectable, true);
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the container is disposed conditionally. Restoring the taskbar window and
			// notifying the parent run on both the disposing and finalizer paths.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			ShowWindow(hWndShellTrayWnd, 5);

			// Nothing is posted when no parent handle was parsed. wParam 1 ends the shade and 3
			// ends the spotlight, mirroring the 0 and 2 posted in HandleCreated. lParam carries
			// this window's handle cut to 32 bits, and the native stop call uses the same 0/1 code
			// as the native start.
			if (!hMainWnd.Equals(IntPtr.Zero))
			{
				if (m_bIsScreenShade)
				{
					PostMessage(hMainWnd, 0x046B, 1, (uint)this.Handle.ToInt32());
					stopScreenShadeOrSpotLight(0); //stop screenshade
                }
				else
				{
					PostMessage(hMainWnd, 0x046B, 3, (uint)this.Handle.ToInt32());
					stopScreenShadeOrSpotLight(1); //stop spot light
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FenmeNo_SpotLight));
			this.pictureBox_Left = new System.Windows.Forms.PictureBox();
			this.pictureBox_Right = new System.Windows.Forms.PictureBox();
			this.pictureBox_Close = new System.Windows.Forms.PictureBox();
			this.pictureBox_SpotLight = new System.Windows.Forms.PictureBox();
			this.menuItem_Quit = new System.Windows.Forms.MenuItem();
			this.contextMenu_SpotLight = new System.Windows.Forms.ContextMenu();
			this.menuItem_Opacity = new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_Opaque = new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_10 = new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_20 = new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_50 = new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_80 = new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_90 = new System.Windows.Forms.MenuItem();
			this.menuItem_Shape = new System.Windows.Forms.MenuItem();
			this.menuItem_Shape_Rect = new System.Windows.Forms.MenuItem();
			this.menuItem_Shape_Ellipse = new System.Windows.Forms.MenuItem();
			this.menuItem_Shape_Triangle = new System.Windows.Forms.MenuItem();
			this.menuItem_Shape_Arch = new System.Windows.Forms.MenuItem();
			this.menuItem_Shape_Pentagon = new System.Windows.Forms.MenuItem();
			this.menuItem_RestorePosition = new System.Windows.Forms.MenuItem();
			this.menuItem_DefineRectPosition = new System.Windows.Forms.MenuItem();
			this.menuItem_Color = new System.Windows.Forms.MenuItem();
			this.menuItem_SetTop = new System.Windows.Forms.MenuItem();
			this.menuItem_HighLight = new System.Windows.Forms.MenuItem();
			this.menuItem_ChooseRate = new System.Windows.Forms.MenuItem();
			this.menuItem_LowerRate = new System.Windows.Forms.MenuItem();
			this.menuItem_HighRate = new System.Windows.Forms.MenuItem();
			this.menuItem_ReturnSpotlight = new System.Windows.Forms.MenuItem();
			this.pictureTop = new System.Windows.Forms.PictureBox();
			this.pictureBottom = new System.Windows.Forms.PictureBox();
			this.contextMenu_ScreenShade = new System.Windows.Forms.ContextMenu();
			this.mi_ChooseColor = new System.Windows.Forms.MenuItem();
			this.mi_LoadPicture = new System.Windows.Forms.MenuItem();
			this.mi_PictureFillModel = new System.Windows.Forms.MenuItem();
			this.mi_StretchImageLayout = new System.Windows.Forms.MenuItem();
			this.mi_TileImageLayout = new System.Windows.Forms.MenuItem();
			this.mi_RecoverPosition = new System.Windows.Forms.MenuItem();
			this.mi_DefineRectPosition = new System.Windows.Forms.MenuItem();
			this.mi_SetTop = new System.Windows.Forms.MenuItem();
			this.mi_Quit = new System.Windows.Forms.MenuItem();
			this.pictureBox_Highlight = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Left)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Right)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Close)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_SpotLight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBottom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Highlight)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox_Left
			// 
			this.pictureBox_Left.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.pictureBox_Left.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_Left.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Left.Image")));
			this.pictureBox_Left.Location = new System.Drawing.Point(0, 290);
			this.pictureBox_Left.Name = "pictureBox_Left";
			this.pictureBox_Left.Size = new System.Drawing.Size(58, 200);
			this.pictureBox_Left.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_Left.TabIndex = 2;
			this.pictureBox_Left.TabStop = false;
			this.pictureBox_Left.Visible = false;
			this.pictureBox_Left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Left_MouseDown);
			this.pictureBox_Left.MouseEnter += new System.EventHandler(this.pictureBox_Left_MouseEnter);
			this.pictureBox_Left.MouseLeave += new System.EventHandler(this.pictureBox_Left_MouseLeave);
			this.pictureBox_Left.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Left_MouseMove);
			this.pictureBox_Left.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Left_MouseUp);
			// 
			// pictureBox_Right
			// 
			this.pictureBox_Right.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.pictureBox_Right.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_Right.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Right.Image")));
			this.pictureBox_Right.Location = new System.Drawing.Point(942, 290);
			this.pictureBox_Right.Name = "pictureBox_Right";
			this.pictureBox_Right.Size = new System.Drawing.Size(58, 200);
			this.pictureBox_Right.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox_Right.TabIndex = 3;
			this.pictureBox_Right.TabStop = false;
			this.pictureBox_Right.Visible = false;
			this.pictureBox_Right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Right_MouseDown);
			this.pictureBox_Right.MouseEnter += new System.EventHandler(this.pictureBox_Right_MouseEnter);
			this.pictureBox_Right.MouseLeave += new System.EventHandler(this.pictureBox_Right_MouseLeave);
			this.pictureBox_Right.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Right_MouseMove);
			this.pictureBox_Right.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Right_MouseUp);
			// 
			// pictureBox_Close
			// 
			this.pictureBox_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox_Close.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_Close.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Close.Image")));
			this.pictureBox_Close.Location = new System.Drawing.Point(969, 0);
			this.pictureBox_Close.Name = "pictureBox_Close";
			this.pictureBox_Close.Size = new System.Drawing.Size(31, 32);
			this.pictureBox_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_Close.TabIndex = 0;
			this.pictureBox_Close.TabStop = false;
			this.pictureBox_Close.Visible = false;
			this.pictureBox_Close.Click += new System.EventHandler(this.pictureBox_Close_Click);
			this.pictureBox_Close.MouseEnter += new System.EventHandler(this.pictureBox_Close_MouseEnter);
			this.pictureBox_Close.MouseLeave += new System.EventHandler(this.pictureBox_Close_MouseLeave);
			// 
			// pictureBox_SpotLight
			// 
			this.pictureBox_SpotLight.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pictureBox_SpotLight.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox_SpotLight.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_SpotLight.Image")));
			this.pictureBox_SpotLight.Location = new System.Drawing.Point(336, 202);
			this.pictureBox_SpotLight.Name = "pictureBox_SpotLight";
			this.pictureBox_SpotLight.Size = new System.Drawing.Size(86, 80);
			this.pictureBox_SpotLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_SpotLight.TabIndex = 0;
			this.pictureBox_SpotLight.TabStop = false;
			this.pictureBox_SpotLight.Click += new System.EventHandler(this.pictureBox_SpotLight_Click);
			// 
			// menuItem_Quit
			// 
			this.menuItem_Quit.Index = 9;
			this.menuItem_Quit.Text = "退出";
			this.menuItem_Quit.Click += new System.EventHandler(this.OnSpotLightExit);
			// 
			// contextMenu_SpotLight
			// 
			this.contextMenu_SpotLight.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.menuItem_Opacity,
																								   this.menuItem_Shape,
																								   this.menuItem_RestorePosition,
																								   this.menuItem_DefineRectPosition,
																								   this.menuItem_Color,
																								   this.menuItem_SetTop,
																								   this.menuItem_HighLight,
																								   this.menuItem_ChooseRate,
																								   this.menuItem_ReturnSpotlight,
																								   this.menuItem_Quit});
			this.contextMenu_SpotLight.Popup += new System.EventHandler(this.contextMenu_SpotLight_Popup);
			// 
			// menuItem_Opacity
			// 
			this.menuItem_Opacity.Index = 0;
			this.menuItem_Opacity.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItem_Opacity_Opaque,
																							  this.menuItem_Opacity_10,
																							  this.menuItem_Opacity_20,
																							  this.menuItem_Opacity_50,
																							  this.menuItem_Opacity_80,
																							  this.menuItem_Opacity_90});
			this.menuItem_Opacity.Text = "透明度";
			// 
			// menuItem_Opacity_Opaque
			// 
			this.menuItem_Opacity_Opaque.Checked = true;
			this.menuItem_Opacity_Opaque.DefaultItem = true;
			this.menuItem_Opacity_Opaque.Index = 0;
			this.menuItem_Opacity_Opaque.RadioCheck = true;
			this.menuItem_Opacity_Opaque.Text = "不透明";
			this.menuItem_Opacity_Opaque.Click += new System.EventHandler(this.menuItem_Opacity_Opaque_Click);
			// 
			// menuItem_Opacity_10
			// 
			this.menuItem_Opacity_10.Index = 1;
			this.menuItem_Opacity_10.RadioCheck = true;
			this.menuItem_Opacity_10.Text = "10%";
			this.menuItem_Opacity_10.Click += new System.EventHandler(this.menuItem_Opacity_10_Click);
			// 
			// menuItem_Opacity_20
			// 
			this.menuItem_Opacity_20.Index = 2;
			this.menuItem_Opacity_20.RadioCheck = true;
			this.menuItem_Opacity_20.Text = "20%";
			this.menuItem_Opacity_20.Click += new System.EventHandler(this.menuItem_Opacity_20_Click);
			// 
			// menuItem_Opacity_50
			// 
			this.menuItem_Opacity_50.Index = 3;
			this.menuItem_Opacity_50.RadioCheck = true;
			this.menuItem_Opacity_50.Text = "50%";
			this.menuItem_Opacity_50.Click += new System.EventHandler(this.menuItem_Opacity_50_Click);
			// 
			// menuItem_Opacity_80
			// 
			this.menuItem_Opacity_80.Index = 4;
			this.menuItem_Opacity_80.RadioCheck = true;
			this.menuItem_Opacity_80.Text = "80%";
			this.menuItem_Opacity_80.Click += new System.EventHandler(this.menuItem_Opacity_80_Click);
			// 
			// menuItem_Opacity_90
			// 
			this.menuItem_Opacity_90.Index = 5;
			this.menuItem_Opacity_90.RadioCheck = true;
			this.menuItem_Opacity_90.Text = "90%";
			this.menuItem_Opacity_90.Click += new System.EventHandler(this.menuItem_Opacity_90_Click);
			// 
			// menuItem_Shape
			// 
			this.menuItem_Shape.Index = 1;
			this.menuItem_Shape.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.menuItem_Shape_Rect,
																							this.menuItem_Shape_Ellipse,
																							this.menuItem_Shape_Triangle,
																							this.menuItem_Shape_Arch,
																							this.menuItem_Shape_Pentagon});
			this.menuItem_Shape.Text = "形状";
			// 
			// menuItem_Shape_Rect
			// 
			this.menuItem_Shape_Rect.Index = 0;
			this.menuItem_Shape_Rect.Text = "矩形";
			this.menuItem_Shape_Rect.Click += new System.EventHandler(this.menuItem_Shape_Rect_Click);
			// 
			// menuItem_Shape_Ellipse
			// 
			this.menuItem_Shape_Ellipse.Checked = true;
			this.menuItem_Shape_Ellipse.Index = 1;
			this.menuItem_Shape_Ellipse.Text = "圆形";
			this.menuItem_Shape_Ellipse.Click += new System.EventHandler(this.menuItem_Shape_Ellipse_Click);
			// 
			// menuItem_Shape_Triangle
			// 
			this.menuItem_Shape_Triangle.Index = 2;
			this.menuItem_Shape_Triangle.Text = "三角形";
			this.menuItem_Shape_Triangle.Click += new System.EventHandler(this.menuItem_Shape_Triangle_Click);
			// 
			// menuItem_Shape_Arch
			// 
			this.menuItem_Shape_Arch.Index = 3;
			this.menuItem_Shape_Arch.Text = "拱形";
			this.menuItem_Shape_Arch.Click += new System.EventHandler(this.menuItem_Shape_Arch_Click);
			// 
			// menuItem_Shape_Pentagon
			// 
			this.menuItem_Shape_Pentagon.Index = 4;
			this.menuItem_Shape_Pentagon.Text = "五角形";
			this.menuItem_Shape_Pentagon.Click += new System.EventHandler(this.menuItem_Shape_Pentagon_Click);
			// 
			// menuItem_RestorePosition
			// 
			this.menuItem_RestorePosition.Index = 2;
			this.menuItem_RestorePosition.Text = "还原位置";
			this.menuItem_RestorePosition.Click += new System.EventHandler(this.menuItem_RestorePosition_Click);
			// 
			// menuItem_DefineRectPosition
			// 
			this.menuItem_DefineRectPosition.Index = 3;
			this.menuItem_DefineRectPosition.Text = "指定聚光区域";
			this.menuItem_DefineRectPosition.Click += new System.EventHandler(this.menuItem_DefineRectPosition_Click);
			// 
			// menuItem_Color
			// 
			this.menuItem_Color.Index = 4;
			this.menuItem_Color.Text = "颜色";
			this.menuItem_Color.Click += new System.EventHandler(this.menuItem_Color_Click);
			// 
			// menuItem_SetTop
			// 
			this.menuItem_SetTop.Checked = true;
			this.menuItem_SetTop.Index = 5;
			this.menuItem_SetTop.Text = "置顶";
			this.menuItem_SetTop.Visible = false;
			this.menuItem_SetTop.Click += new System.EventHandler(this.menuItem_SetTop_Click);
			// 
			// menuItem_HighLight
			// 
			this.menuItem_HighLight.Index = 6;
			this.menuItem_HighLight.Text = "屏幕凸显";
			this.menuItem_HighLight.Click += new System.EventHandler(this.menuItem_HighLight_Click);
			// 
			// menuItem_ChooseRate
			// 
			this.menuItem_ChooseRate.Index = 7;
			this.menuItem_ChooseRate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.menuItem_LowerRate,
																								this.menuItem_HighRate});
			this.menuItem_ChooseRate.Text = "选择放大比例";
			this.menuItem_ChooseRate.Visible = false;
			// 
			// menuItem_LowerRate
			// 
			this.menuItem_LowerRate.Checked = true;
			this.menuItem_LowerRate.Index = 0;
			this.menuItem_LowerRate.Text = "小";
			this.menuItem_LowerRate.Click += new System.EventHandler(this.menuItem_LowerRate_Click);
			// 
			// menuItem_HighRate
			// 
			this.menuItem_HighRate.Index = 1;
			this.menuItem_HighRate.Text = "大";
			this.menuItem_HighRate.Click += new System.EventHandler(this.menuItem_HighRate_Click);
			// 
			// menuItem_ReturnSpotlight
			// 
			this.menuItem_ReturnSpotlight.Index = 8;
			this.menuItem_ReturnSpotlight.Text = "返回聚光灯";
			this.menuItem_ReturnSpotlight.Visible = false;
			this.menuItem_ReturnSpotlight.Click += new System.EventHandler(this.menuItem_ReturnSpotlight_Click);
			// 
			// pictureTop
			// 
			this.pictureTop.BackColor = System.Drawing.SystemColors.Control;
			this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
			this.pictureTop.Location = new System.Drawing.Point(224, 64);
			this.pictureTop.Name = "pictureTop";
			this.pictureTop.Size = new System.Drawing.Size(100, 50);
			this.pictureTop.TabIndex = 4;
			this.pictureTop.TabStop = false;
			this.pictureTop.Visible = false;
			// 
			// pictureBottom
			// 
			this.pictureBottom.Image = ((System.Drawing.Image)(resources.GetObject("pictureBottom.Image")));
			this.pictureBottom.Location = new System.Drawing.Point(288, 344);
			this.pictureBottom.Name = "pictureBottom";
			this.pictureBottom.Size = new System.Drawing.Size(100, 50);
			this.pictureBottom.TabIndex = 5;
			this.pictureBottom.TabStop = false;
			this.pictureBottom.Visible = false;
			// 
			// contextMenu_ScreenShade
			// 
			this.contextMenu_ScreenShade.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									 this.mi_ChooseColor,
																									 this.mi_LoadPicture,
																									 this.mi_PictureFillModel,
																									 this.mi_RecoverPosition,
																									 this.mi_DefineRectPosition,
																									 this.mi_SetTop,
																									 this.mi_Quit});
			// 
			// mi_ChooseColor
			// 
			this.mi_ChooseColor.Index = 0;
			this.mi_ChooseColor.Text = "调整颜色";
			this.mi_ChooseColor.Click += new System.EventHandler(this.mi_ChooseColor_Click);
			// 
			// mi_LoadPicture
			// 
			this.mi_LoadPicture.Index = 1;
			this.mi_LoadPicture.Text = "调整图片";
			this.mi_LoadPicture.Click += new System.EventHandler(this.mi_LoadPicture_Click);
			// 
			// mi_PictureFillModel
			// 
			this.mi_PictureFillModel.Index = 2;
			this.mi_PictureFillModel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.mi_StretchImageLayout,
																								 this.mi_TileImageLayout});
			this.mi_PictureFillModel.Text = "图片位置";
			// 
			// mi_StretchImageLayout
			// 
			this.mi_StretchImageLayout.Index = 0;
			this.mi_StretchImageLayout.Text = "拉伸";
			this.mi_StretchImageLayout.Click += new System.EventHandler(this.mi_StretchImageLayout_Click);
			// 
			// mi_TileImageLayout
			// 
			this.mi_TileImageLayout.Index = 1;
			this.mi_TileImageLayout.Text = "平铺";
			this.mi_TileImageLayout.Click += new System.EventHandler(this.mi_TileImageLayout_Click);
			// 
			// mi_RecoverPosition
			// 
			this.mi_RecoverPosition.Index = 3;
			this.mi_RecoverPosition.Text = "还原位置";
			this.mi_RecoverPosition.Click += new System.EventHandler(this.mi_RecoverPosition_Click);
			// 
			// mi_DefineRectPosition
			// 
			this.mi_DefineRectPosition.Index = 4;
			this.mi_DefineRectPosition.Text = "指定矩形";
			this.mi_DefineRectPosition.Click += new System.EventHandler(this.mi_DefineRectPosition_Click);
			// 
			// mi_SetTop
			// 
			this.mi_SetTop.Checked = true;
			this.mi_SetTop.Index = 5;
			this.mi_SetTop.Text = "置顶";
			this.mi_SetTop.Visible = false;
			this.mi_SetTop.Click += new System.EventHandler(this.menuItem_SetTop_Click);
			// 
			// mi_Quit
			// 
			this.mi_Quit.Index = 6;
			this.mi_Quit.Text = "退出";
			this.mi_Quit.Click += new System.EventHandler(this.OnSpotLightExit);
			// 
			// pictureBox_Highlight
			// 
			this.pictureBox_Highlight.Location = new System.Drawing.Point(82, 171);
			this.pictureBox_Highlight.Name = "pictureBox_Highlight";
			this.pictureBox_Highlight.Size = new System.Drawing.Size(159, 92);
			this.pictureBox_Highlight.TabIndex = 6;
			this.pictureBox_Highlight.TabStop = false;
			this.pictureBox_Highlight.Visible = false;
			this.pictureBox_Highlight.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Highlight_Paint);
			// 
			// FenmeNo_SpotLight
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1000, 768);
			this.ControlBox = false;
			this.Controls.Add(this.pictureBox_Highlight);
			this.Controls.Add(this.pictureBox_Close);
			this.Controls.Add(this.pictureBottom);
			this.Controls.Add(this.pictureTop);
			this.Controls.Add(this.pictureBox_Right);
			this.Controls.Add(this.pictureBox_Left);
			this.Controls.Add(this.pictureBox_SpotLight);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FenmeNo_SpotLight";
			this.Opacity = 0;
			this.TopMost = true;
			this.Deactivate += new System.EventHandler(this.FenmeNo_SpotLight_Deactivate);
			this.Load += new System.EventHandler(this.FenmeNo_SpotLight_Load);
			this.HandleCreated += new System.EventHandler(this.FenmeNo_SpotLight_HandleCreated);
			this.Invalidated += new System.Windows.Forms.InvalidateEventHandler(this.FenmeNo_SpotLight_Invalidated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScreenShade_Paint);
			this.LostFocus += new System.EventHandler(this.FenmeNo_SpotLight_LostFocus);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenShade_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScreenShade_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ScreenShade_MouseUp);
			this.ChangeUICues += new System.Windows.Forms.UICuesEventHandler(this.FenmeNo_SpotLight_ChangeUICues);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Left)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Right)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Close)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_SpotLight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBottom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Highlight)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Any window that sends message 0x0464 forces full opacity. m_bOpacity is kept in step, so
		/// leaving define-rect mode later restores 1, and the radio check moves to the opaque item.
		/// The message still goes on to base.WndProc.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 0x0464)
			{
				this.Opacity = 1;
				m_bOpacity = 1;
				this.menuItem_Opacity_Opaque.Checked = true;
				this.menuItem_Opacity_10.Checked = false;
				this.menuItem_Opacity_20.Checked = false;
				this.menuItem_Opacity_50.Checked = false;
				this.menuItem_Opacity_80.Checked = false;
				this.menuItem_Opacity_90.Checked = false;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Expected arguments are the parent handle in unsigned decimal, a mode switch, and
			// optionally a board index and a board count. For example, "12345 --screenshade 0 2"
			// opens a shade with two columns of handles.
			FenmeNo_SpotLight spotLight = null;
			bool bScreenShade = false;

			// With fewer than two arguments there is no mode switch, so the program exits without
			// creating a window.
			if (args.Length < 2)
				return;

			// The mode is matched by prefix, so any text after the switch is ignored. Highlight
			// mode is a spotlight form with wj_IsHighlight already set, and Load reads that flag
			// to open straight into the magnifier view.
			if (args[1].StartsWith("--spotlight"))
				spotLight = new FenmeNo_SpotLight(false);
			else if (args[1].StartsWith("--screenshade"))
			{
				spotLight = new FenmeNo_SpotLight(true);
				bScreenShade = true;
			}
			else if (args[1].StartsWith("--highlight"))
			{
				spotLight = new FenmeNo_SpotLight(false);
				spotLight.wj_IsHighlight = true;
			}
			else
				return;

			// With three or five arguments the board fields stay at 0.
			if (args.Length == 4)
			{
				spotLight.m_nIndexBoard = int.Parse(args[2]);
				spotLight.m_nCountBoard = int.Parse(args[3]);
			}

			bool bCreatedNew;
			// One mutex name covers all three modes. If another instance already holds it, this
			// launch only calls the native stop for its own mode and returns, before the parent
			// handle is even parsed.
			Mutex mutex = new Mutex(false, "ScreenShadeMutex", out bCreatedNew);
			if (!bCreatedNew)
			{
				if (bScreenShade)
					stopScreenShadeOrSpotLight(0);
				else
					stopScreenShadeOrSpotLight(1);
				return;
			}

			try
			{
				// Parsed as an unsigned decimal and cast through long to IntPtr. Text that cannot
				// be parsed, or a value of zero, ends the program before any window exists.
				spotLight.hMainWnd = (IntPtr)(long)ulong.Parse(args[0]);
			}
			catch (Exception)
			{
				return;
			}
			if (spotLight.hMainWnd == IntPtr.Zero)
				return;

			// Looked up before Application.Run so that Dispose has the handle when the form
			// closes.
			spotLight.hWndShellTrayWnd = FindWindow("Shell_TrayWnd", null);
			Application.Run(spotLight);
			// Reached only after the message loop ends. Until then the held mutex makes later
			// launches take the stop path above.
			mutex.Close();
		}

		private void FenmeNo_SpotLight_Load(object sender, System.EventArgs e)
		{
			// Zeroed first, so a failed GetWindowRect gives a 0 x 0 screen instead of leftover
			// values.
			rectScreen.left = rectScreen.right = rectScreen.bottom = rectScreen.top = 0;
			GetWindowRect(GetDesktopWindow(), ref rectScreen);

			m_nScreenWidth = rectScreen.right - rectScreen.left;
			m_nScreenHeight = rectScreen.bottom - rectScreen.top;

			// Places the starting square 250 px left of and above the screen centre with a side of
			// 400. The square is therefore offset from centre. On 1920 x 1080 it covers 710..1110
			// by 290..690, so its centre is 910,490 rather than 960,540.
			nLeftSpotLight = m_nScreenWidth / 2 - 250;
			nTopSpotLight = m_nScreenHeight / 2 - 250;
			nLenSpotLight = 400;

			// The form covers the whole desktop. fullScreenRect keeps that rectangle for the
			// full-window regions that Paint sets in define-rect and highlight modes.
			this.Location = new Point(0, 0);
			this.Size = new Size(m_nScreenWidth, m_nScreenHeight);
			fullScreenRect = new Rectangle(this.Location, this.Size);

			// These four fields hold the shade's current bounds. mi_RecoverPosition_Click moves
			// the window back to them, and edge drags and the rectangle picker overwrite them.
			xPos = rectScreen.left;
			yPos = rectScreen.top;
			iWidth = m_nScreenWidth;
			iHeight = m_nScreenHeight;

			int nLen;
			if (this.m_bIsScreenShade)
			{
				this.BackColor = Color.FromArgb(153, 153, 153);
				pictureBox_SpotLight.Visible = false;

				// Column width is the screen width divided by the board count. On a 1920-wide
				// screen with two boards nLen is 960, and the 200-wide handles sit at x = 960*i +
				// 480 - 100, which is 380 and 1340. Bottom handles sit 58 px above the form's
				// bottom edge.
				if (m_nCountBoard > 0)
				{
					nLen = m_nScreenWidth / m_nCountBoard;

					SuspendLayout();

					// A separate ResourceManager loads the same embedded top and bottom images
					// that InitializeComponent gives the single pictureTop and pictureBottom
					// boxes.
					System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FenmeNo_SpotLight));
					// The arrays are only ever grown. With four or fewer boards the initial
					// four-slot arrays are reused.
					if (m_nCountBoard > pictureBoxTop.Length)
					{
						pictureBoxTop = new PictureBox[m_nCountBoard];
						pictureBoxBottom = new PictureBox[m_nCountBoard];
					}
					for (int i = 0; i < m_nCountBoard; i++)
					{
						this.pictureBoxTop[i] = new System.Windows.Forms.PictureBox();
						this.pictureBoxTop[i].Anchor = System.Windows.Forms.AnchorStyles.Top;					
						this.pictureBoxTop[i].BackColor = System.Drawing.Color.Transparent;
						this.pictureBoxTop[i].Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
						this.pictureBoxTop[i].Location = new System.Drawing.Point(nLen * i + nLen / 2 - 100, 0);
						this.pictureBoxTop[i].Name = "pictureBox_Top";
						this.pictureBoxTop[i].Size = new System.Drawing.Size(200, 58);
						this.pictureBoxTop[i].SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
						this.pictureBoxTop[i].TabIndex = 0;
						this.pictureBoxTop[i].TabStop = false;
						this.pictureBoxTop[i].Visible = true;
						// Every top handle shares the same handlers, so a drag on any column moves
						// the whole top edge. The bottom handles below work the same way.
						this.pictureBoxTop[i].MouseEnter += new System.EventHandler(this.pictureBox_Top_MouseEnter);
						this.pictureBoxTop[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Top_MouseUp);
						this.pictureBoxTop[i].MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Top_MouseMove);
						this.pictureBoxTop[i].MouseLeave += new System.EventHandler(this.pictureBox_Top_MouseLeave);
						this.pictureBoxTop[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Top_MouseDown);
						
						this.pictureBoxBottom[i] = new System.Windows.Forms.PictureBox();
						this.pictureBoxBottom[i].Anchor = System.Windows.Forms.AnchorStyles.Bottom;
						this.pictureBoxBottom[i].BackColor = System.Drawing.Color.Transparent;
						this.pictureBoxBottom[i].Image = ((System.Drawing.Image)(resources.GetObject("pictureBottom.Image")));
						this.pictureBoxBottom[i].Location = new System.Drawing.Point(nLen * i + nLen / 2 - 100, this.Height - 58);
						this.pictureBoxBottom[i].Name = "pictureBox_Bottom";
						this.pictureBoxBottom[i].Size = new System.Drawing.Size(200, 58);
						this.pictureBoxBottom[i].SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
						this.pictureBoxBottom[i].TabIndex = 0;
						this.pictureBoxBottom[i].TabStop = false;
						this.pictureBoxBottom[i].Visible = true;
						this.pictureBoxBottom[i].MouseEnter += new System.EventHandler(this.pictureBox_Bottom_MouseEnter);
						this.pictureBoxBottom[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseUp);
						this.pictureBoxBottom[i].MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseMove);
						this.pictureBoxBottom[i].MouseLeave += new System.EventHandler(this.pictureBox_Bottom_MouseLeave);
						this.pictureBoxBottom[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseDown);

						// These controls are added at run time between SuspendLayout and
						// ResumeLayout, so layout runs once after all of them are in place.
						this.Controls.Add(this.pictureBoxTop[i]);
						this.Controls.Add(this.pictureBoxBottom[i]);
					}

					ResumeLayout();
				}

			}
			else
			{
				// 创建注册表项，保存该聚光灯窗口的句柄
				RegistryKey parent = Registry.CurrentUser.CreateSubKey("FenmeNoSpotLight");
				// Stores this spotlight window's handle under a per-user key. HandleCreated writes
				// the handle again under a different key and value name.
				parent.SetValue("hWnd", this.Handle.ToInt32());
				parent.Close();

				this.BackColor = SystemColors.InfoText;
				pictureBox_SpotLight.Visible = true;
				pictureBox_Close.Visible = true;

				// Only Click is wired in InitializeComponent. The drag handlers are added here, so
				// only the spotlight form moves this button.
				this.pictureBox_SpotLight.MouseDown += new MouseEventHandler(pictureBox_SpotLight_MouseDown);
				this.pictureBox_SpotLight.MouseMove += new MouseEventHandler(pictureBox_SpotLight_MouseMove);
				this.pictureBox_SpotLight.MouseUp += new MouseEventHandler(pictureBox_SpotLight_MouseUp);

				// The starting position becomes the point that Restore position returns to, until
				// a defined rectangle replaces it.
				m_nOldLeftPtn = nLeftSpotLight;
				m_nOldTopPtn = nTopSpotLight;
				
				// Captures the first screen while the form is still at Opacity 0 from
				// InitializeComponent, so the bitmap shows what lies under the overlay. Highlight
				// mode later scales parts of this one snapshot and never captures again.
				screenBitmap = new Bitmap(System.Windows.Forms.Screen.AllScreens[0].Bounds.Width,
					System.Windows.Forms.Screen.AllScreens[0].Bounds.Height);

				//从一个继承自 Image类的对象中创建Graphics对象
				Graphics g1 = Graphics.FromImage(screenBitmap);
		
				//抓屏并拷贝到myimage里
				g1.CopyFromScreen(new Point(0,0),new Point(0,0),System.Windows.Forms.Screen.AllScreens[0].Bounds.Size);

				// Same steps as menuItem_HighLight_Click, except that opacity is left unchanged
				// and there is no earlier bitmap to dispose.
				if (this.wj_IsHighlight)
				{	
					wj_IsHighlight = true;
					menuItem_ReturnSpotlight.Visible = true;
					menuItem_ChooseRate.Visible = true;
					pictureBox_Highlight.Visible = true;
					this.Refresh();

					// 将屏幕放大图像置入picturebox_Highlight,将聚光灯区域锁定在其区域内
					pictureBox_Highlight.Left = nLeftSpotLight;
					pictureBox_Highlight.Top = nTopSpotLight;
					pictureBox_Highlight.Width = nLenSpotLight;
					pictureBox_Highlight.Height = nLenSpotLight;

					// highlightRect is the spot square in screenshot pixels. PicSized scales it by
					// m_dRate, so a side of 400 at rate 1.5 gives a 600 x 600 image. The picture
					// box keeps the default Normal size mode, so it shows only the top-left 400 x
					// 400 of that image.
					highlightRect = new Rectangle(pictureBox_Highlight.Left,pictureBox_Highlight.Top,pictureBox_Highlight.Width,
						pictureBox_Highlight.Height);

					highlightBitmap = PicSized(screenBitmap,m_dRate,highlightRect);
					pictureBox_Highlight.Image = highlightBitmap;

					pictureBox_SpotLight.Refresh();

					menuItem_HighLight.Visible = false;
					menuItem_Color.Visible = false;
					menuItem_Opacity.Visible = false;
					menuItem_Opacity_Opaque.Visible = false;
					menuItem_RestorePosition.Visible = false;
					menuItem_SetTop.Visible = false;
					menuItem_Shape.Visible = false;
					menuItem_DefineRectPosition.Visible = false;
				}

				// Maximizing keeps the spotlight form over the whole screen. Shade mode stays at
				// the bounds set above so its edges can move.
				WindowState = FormWindowState.Maximized;
			}
		}

		// 拉伸图片抓一下屏，作为屏幕凸显的放大图片
		public Bitmap PicSized(Bitmap originBmp,double iSize,Rectangle sourceRect)
		{
			int width = Convert.ToInt32(sourceRect.Width * iSize);
			int height = Convert.ToInt32(sourceRect.Height * iSize);

			Bitmap bmp = new Bitmap(width,height);
			Graphics g = Graphics.FromImage(bmp);

			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

			g.DrawImage(originBmp,new Rectangle(0, 0, width, height),
				sourceRect,GraphicsUnit.Pixel);      
			g.Dispose();			
			return bmp;
		}

		/// <summary>
		/// Builds two paths from the current position fields. The hole is cut out of the window
		/// region, and the frame, 5 px larger on every side, is drawn by Paint and hit-tested by
		/// MouseMove. For example, an ellipse at 710,290 with side 400 cuts a hole over 710..1110,
		/// its frame spans 705..1115, and the menu button moves to 1120,700.
		/// </summary>
		private void setSpotLightShapePath()
		{
			GraphicsPath spotLight = new GraphicsPath();

			GraphicsPath spotLightFrameTemp = new GraphicsPath();
			switch (m_spotLightShape)
			{
				case spotLightShape.m_Rect:
					spotLight.AddRectangle(new Rectangle(nLeftSpotLight, nTopSpotLight, nLenSpotLight, nLenSpotLight));
					spotLightFrameTemp.AddRectangle(new Rectangle(nLeftSpotLight - 5, nTopSpotLight - 5, nLenSpotLight + 10, nLenSpotLight + 10));
					break;
				case spotLightShape.m_Ellips:
					spotLight.AddEllipse(nLeftSpotLight, nTopSpotLight, nLenSpotLight, nLenSpotLight);
					spotLightFrameTemp.AddEllipse(nLeftSpotLight - 5, nTopSpotLight - 5, nLenSpotLight + 10, nLenSpotLight + 10);
					break;
				// The apex sits at the top middle of the square and the base runs along its bottom
				// edge. For the frame, the apex is lifted 10 px and each base corner is pushed 5
				// px outward and 5 px down.
				case spotLightShape.m_Triangle:
					Point ptTop = new Point(nLeftSpotLight + nLenSpotLight / 2, nTopSpotLight);
					Point ptBottomLeft = new Point(nLeftSpotLight, nTopSpotLight + nLenSpotLight);
					Point ptBottomRight = new Point(nLeftSpotLight + nLenSpotLight, nTopSpotLight + nLenSpotLight);
					Point[] arrPoints = new Point[3]{ptTop, ptBottomLeft, ptBottomRight};
					spotLight.AddPolygon(arrPoints);
					arrPoints[0].Y -=10;
					arrPoints[1].X -= 5;arrPoints[1].Y += 5;
					arrPoints[2].X += 5;arrPoints[2].Y += 5;					
					spotLightFrameTemp.AddPolygon(arrPoints);
					break;
				// The arc runs from 0 to -180 degrees, which traces the upper half of the circle
				// from its right end to its left end. The three lines then go down the left side
				// to the bottom, across, and back up to the right mid-point, so the hole is a
				// semicircle on top of a rectangle half the side tall. The frame is the enlarged
				// arc plus a separate rectangle, which is enough for DrawPath and IsVisible.
				case spotLightShape.m_Arch:
					spotLight.AddArc(nLeftSpotLight, nTopSpotLight, nLenSpotLight, nLenSpotLight, 0, -180);

					Point ptArchLeft = new Point(nLeftSpotLight, nTopSpotLight + nLenSpotLight / 2);
					Point ptArchLeftTop = new Point(nLeftSpotLight, nTopSpotLight + nLenSpotLight / 2 + nLenSpotLight / 2);
					Point ptArchRightTop = new Point(nLeftSpotLight + nLenSpotLight, nTopSpotLight + nLenSpotLight / 2 + nLenSpotLight / 2);
					Point ptArchRight = new Point(nLeftSpotLight + nLenSpotLight, nTopSpotLight + nLenSpotLight / 2);
					spotLight.AddLine(ptArchLeft, ptArchLeftTop);
					spotLight.AddLine(ptArchLeftTop, ptArchRightTop);
					spotLight.AddLine(ptArchRightTop, ptArchRight);

					spotLightFrameTemp.AddArc(nLeftSpotLight - 5, nTopSpotLight - 5, nLenSpotLight + 10, nLenSpotLight + 10, 0, -180);
					spotLightFrameTemp.AddRectangle(new Rectangle(nLeftSpotLight - 5, nTopSpotLight + nLenSpotLight / 2 - 5,
						nLenSpotLight + 10, nLenSpotLight / 2 + 10));
					break;
				case spotLightShape.m_Pentagon:
					// The circumradius is half the square's diagonal. For a side of 400 that is
					// sqrt(2 * 200 * 200) = 282.8, truncated to 282, so the pentagon reaches past
					// the square's box. Vertices go clockwise from the top at 72-degree steps, and
					// the frame repeats them with the radius 5 px larger.
					Point ptCenter = new Point(nLeftSpotLight + nLenSpotLight / 2, nTopSpotLight + nLenSpotLight / 2);
					int lenToEdge = (int)Math.Sqrt(2 * (nLenSpotLight / 2) * (nLenSpotLight / 2));//外接圆半径
					
					PointF[] Pentagon = new PointF[5]{new PointF(ptCenter.X, (float)(ptCenter.Y - lenToEdge)), 
														 new PointF((float)(ptCenter.X + lenToEdge * Math.Sin(72 * Math.PI / 180)), (float)(ptCenter.Y - lenToEdge * Math.Cos(72 * Math.PI / 180))),
														 new PointF((float)(ptCenter.X + lenToEdge * Math.Sin(36 * Math.PI / 180)), (float)(ptCenter.Y + lenToEdge * Math.Cos(36 * Math.PI / 180))),
														 new PointF((float)(ptCenter.X - lenToEdge * Math.Sin(36 * Math.PI / 180)), (float)(ptCenter.Y + lenToEdge * Math.Cos(36 * Math.PI / 180))),
														 new PointF((float)(ptCenter.X - lenToEdge * Math.Sin(72 * Math.PI / 180)), (float)(ptCenter.Y - lenToEdge * Math.Cos(72*Math.PI / 180)))};
					spotLight.AddPolygon(Pentagon);

					lenToEdge = lenToEdge + 5;
					PointF[] PentagonFrame = new PointF[5]{new PointF(ptCenter.X, (float)(ptCenter.Y - lenToEdge)), 
															  new PointF((float)(ptCenter.X + lenToEdge * Math.Sin(72 * Math.PI / 180)), (float)(ptCenter.Y - lenToEdge * Math.Cos(72 * Math.PI / 180))),
															  new PointF((float)(ptCenter.X + lenToEdge * Math.Sin(36 * Math.PI / 180)), (float)(ptCenter.Y + lenToEdge * Math.Cos(36 * Math.PI / 180))),
															  new PointF((float)(ptCenter.X - lenToEdge * Math.Sin(36 * Math.PI / 180)), (float)(ptCenter.Y + lenToEdge * Math.Cos(36 * Math.PI / 180))),
															  new PointF((float)(ptCenter.X - lenToEdge * Math.Sin(72 * Math.PI / 180)), (float)(ptCenter.Y - lenToEdge * Math.Cos(72*Math.PI / 180)))};
					spotLightFrameTemp.AddPolygon(PentagonFrame);

					break;
				// Uses the dragged width and height instead of the square side. Both are 0 right
				// after Define area is chosen, until a drag sets them.
				case spotLightShape.m_DefineRect:
					spotLight.AddRectangle(new Rectangle(nLeftSpotLight, nTopSpotLight, nDefineRectWidth, nDefineRectHeight));

					spotLightFrameTemp.AddRectangle(new Rectangle(nLeftSpotLight - 5, nTopSpotLight - 5,
						nDefineRectWidth + 10, nDefineRectHeight + 10));
					break;
			}
			// The old frame path is disposed before it is replaced. A clone is stored so the
			// temporary path can be disposed at the end of this method.
			spotLightFrame.ClearMarkers();
			spotLightFrame.Dispose();
			spotLightFrame = (GraphicsPath)spotLightFrameTemp.Clone();
			// The region is the client area minus the hole, so clicks inside the hole reach the
			// windows underneath. GetHrgn needs a Graphics, which is taken from this window's
			// handle.
			Region rgn = new Region(this.ClientRectangle);
			Graphics graphics = System.Drawing.Graphics.FromHwnd(this.Handle);
			rgn.Exclude(spotLight);
			SetWindowRgn(this.Handle, rgn.GetHrgn(graphics), true);
			graphics.Dispose();

			if (m_spotLightShape==spotLightShape.m_DefineRect)
			{
				// The menu button sits 10 px below and to the right of the shape's bounding box,
				// so it moves with the spot.
				this.pictureBox_SpotLight.Location = new Point(nLeftSpotLight + nDefineRectWidth + 10, nTopSpotLight + nDefineRectHeight + 10);
			}
			else
				this.pictureBox_SpotLight.Location = new Point(nLeftSpotLight + nLenSpotLight + 10, nTopSpotLight + nLenSpotLight + 10); 
			
			// Repaints straight away so the frame matches the new region. Thread.Sleep(0) then
			// gives up the rest of this thread's time slice.
			this.Refresh();
			rgn.Dispose();
			spotLight.Dispose();
			spotLightFrameTemp.Dispose();
			Thread.Sleep(0);
		}

		/// <summary>
		/// Turns two client points into a screen-coordinate rectangle with non-negative size,
		/// whichever way the drag went. For example, (300,200) and (100,250) give X 100, width 200,
		/// Y 200, height 50 when the form sits at the screen origin. Callers draw the result on
		/// this window, and those screen coordinates equal client coordinates while Load and the
		/// define-rect entry keep the form at 0,0.
		/// </summary>
		private Rectangle MyDrawReversibleRectangle(Point p1, Point p2)
		{			// making self-defined function instead of ControlPaint.DrawReversibleFrame, 
			Rectangle rc = new Rectangle();		// because DrawReversibleFrame only work well on Form and Control
			p1 = PointToScreen(p1);				// can't work well with transparent label object..
			p2 = PointToScreen(p2);

			if (p1.X < p2.X)
			{
				rc.X = p1.X;
				rc.Width = p2.X - p1.X;
			}
			else
			{
				rc.X = p2.X;
				rc.Width = p1.X - p2.X;
			}

			if(p1.Y < p2.Y)
			{
				rc.Y = p1.Y;
				rc.Height = p2.Y - p1.Y;
			}
			else
			{
				rc.Y = p2.Y;
				rc.Height = p1.Y - p2.Y;
			}

			return rc;
		}

		/// <summary>
		/// Field order matches the Win32 RECT that GetWindowRect fills: left, top, right, bottom.
		/// </summary>
		public struct RECT 
		{ 
			public int left; 
			public int top; 
			public int right; 
			public int bottom; 
		} 
		RECT rectScreen;		// 屏幕区域（只支持单屏幕）
		Point ptPrev;			// 上一次鼠标位置

		/// <summary>
		/// In shade mode the rectangle picker also reuses these fields for the drag start and the
		/// chosen rectangle. Edge drags reuse xPos and yPos for the moved edge's offset.
		/// </summary>
		int xPos;				// 暗调窗体位置 左
		int yPos;				// 暗调窗体位置 上
		int iWidth;				// 暗调窗体 宽
		int iHeight;			// 暗调窗体 高
		Rectangle fullScreenRect;	// 全屏区域

		/// <summary>
		/// Read by setSpotLightShapePath only when the shape is m_DefineRect. The move clamps in
		/// ScreenShade_MouseMove also read them, and while they are 0 those clamps have no effect.
		/// </summary>
		int nDefineRectWidth;	// 用户自定义矩形聚光灯区域 长
		int nDefineRectHeight;	// 用户自定义矩形聚光灯区域 高
		/// <summary>
		/// While this is true, Paint gives the window a full-screen region at 0.5 opacity so the
		/// rubber band can be dragged anywhere. MouseUp clears it.
		/// </summary>
		bool m_bIsDefineRectRegional = false;	// 是否处于用户自定义矩形聚光灯区域状态
		/// <summary>
		/// While this is true, Paint skips the frame, and in shade mode MouseUp does not open the
		/// context menu.
		/// </summary>
		bool m_bIsMoving = false;				// 是否在移动暗调窗体
		/// <summary>
		/// Set by a press on an edge handle or on the form while a Pan cursor is showing. Every
		/// MouseUp clears it.
		/// </summary>
		bool m_bStartScreenShade = false;		// 暗调：开始放大或缩小
		int m_nScreenWidth;
		int m_nScreenHeight;

		int m_nOldTopPtn;		// 用来保存上一个聚光灯位置信息（左）
		int m_nOldLeftPtn;		// 用来保存上一个聚光灯位置信息（上）
		/// <summary>
		/// Set from the --highlight switch or the Screen highlight menu item. While it is true,
		/// Paint removes the hole, the frame is not drawn and resizing by the frame is blocked.
		/// </summary>
		bool wj_IsHighlight = false;	// 是否处于屏幕高亮状态
		Bitmap highlightBitmap;			// 屏幕高亮时用来保存聚光灯区域（用来拉伸放大）
		Bitmap screenBitmap;			// 屏幕高亮时用来保存全屏幕（拉伸放大时用到）
		Rectangle highlightRect;		// 用来保存传递给picturebox_highlight的聚光灯区域
		private System.Windows.Forms.MenuItem menuItem_Shape;
		private System.Windows.Forms.MenuItem menuItem_Shape_Rect;
		private System.Windows.Forms.MenuItem menuItem_Shape_Ellipse;
		private System.Windows.Forms.MenuItem menuItem_Shape_Triangle;
		private System.Windows.Forms.MenuItem menuItem_Shape_Arch;
		private System.Windows.Forms.MenuItem menuItem_Shape_Pentagon;
		private System.Windows.Forms.MenuItem menuItem_RestorePosition;
		private System.Windows.Forms.MenuItem menuItem_DefineRectPosition;
		private System.Windows.Forms.MenuItem menuItem_Color;
		private System.Windows.Forms.MenuItem menuItem_SetTop;
		private System.Windows.Forms.MenuItem menuItem_Opacity_10;
		private System.Windows.Forms.MenuItem menuItem_Opacity_90;
		private System.Windows.Forms.MenuItem menuItem_Opacity_Opaque;
		private System.Windows.Forms.ContextMenu contextMenu_ScreenShade;
		private System.Windows.Forms.MenuItem mi_ChooseColor;
		private System.Windows.Forms.MenuItem mi_LoadPicture;
		private System.Windows.Forms.MenuItem mi_PictureFillModel;
		private System.Windows.Forms.MenuItem mi_RecoverPosition;
		private System.Windows.Forms.MenuItem mi_DefineRectPosition;
		private System.Windows.Forms.MenuItem mi_SetTop;
		private System.Windows.Forms.MenuItem mi_Quit;
		private System.Windows.Forms.MenuItem mi_StretchImageLayout;
		private System.Windows.Forms.MenuItem menuItem_HighLight;
		private System.Windows.Forms.MenuItem menuItem_ReturnSpotlight;
		private System.Windows.Forms.PictureBox pictureBox_Highlight;
		private System.Windows.Forms.MenuItem menuItem_ChooseRate;
		private System.Windows.Forms.MenuItem menuItem_LowerRate;
		private System.Windows.Forms.MenuItem menuItem_HighRate;
		private System.Windows.Forms.MenuItem mi_TileImageLayout;
		/// <summary>
		/// Starts as an empty path so the first setSpotLightShapePath call has something to
		/// dispose.
		/// </summary>
		private GraphicsPath spotLightFrame = new GraphicsPath();			// 聚光灯边框
		/// <summary>
		/// Ellipse is the default, matching the initial check on the Ellipse menu item.
		/// </summary>
		private spotLightShape m_spotLightShape = spotLightShape.m_Ellips;	// 聚光灯形状
		/// <summary>
		/// Last chosen opacity. Leaving define-rect mode in spotlight mode restores it, because
		/// define-rect mode forces 0.5.
		/// </summary>
		private float m_bOpacity = 1;			// 聚光灯透明度
		/// <summary>
		/// The menu switches this between 1.5 and 2.0. Every PicSized call made for the highlight
		/// view uses it.
		/// </summary>
		private double m_dRate = 1.5;			// 屏幕凸显放大比例
		/// <summary>
		/// Cleared on the first Paint, which makes the form visible and, in spotlight mode, cuts
		/// the first hole.
		/// </summary>
		private bool m_bFirstPaint = true;
		public bool m_bIsScreenShade = true;
		private bool m_bFirstScreenShade = true;

		// 聚光灯形状
		private enum spotLightShape
		{
			/// <summary>
			/// m_DefineRect is entered only through the Define area menu item, and it has no radio
			/// entry in the Shape submenu.
			/// </summary>
			m_Rect = 0,
			m_Ellips = 1,
			m_Triangle = 2,
			m_Arch = 3,
			m_Pentagon = 4,
			m_DefineRect = 5
		}

		/// <summary>
		/// The form starts at Opacity 0, so the first paint is where it becomes visible. Shade mode
		/// stops there because it has no hole to cut. Spotlight mode applies its region for the
		/// first time here.
		/// </summary>
		private void ScreenShade_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (m_bFirstPaint)
			{
				m_bFirstPaint = false;
				this.Opacity = 1;
				if (this.m_bIsScreenShade)
					return;
				setSpotLightShapePath();
			}

			if (m_bIsDefineRectRegional)		// 当处于用户自定义矩形聚光灯区域时，必须设为这种状态，其他时候一定要保证不是全不透明的
			{
				this.Opacity = 0.5;
				// Replacing the region with the full screen fills the hole, so the drag that
				// defines the rectangle reaches this form even inside the old spot.
				Region rgn = new Region(fullScreenRect);
				Graphics graphics = Graphics.FromHwnd(this.Handle);
				SetWindowRgn(this.Handle, rgn.GetHrgn(graphics), true);
				rgn.Dispose();
				graphics.Dispose();
			}
			else
			{
				// The 6 px dark-blue frame is drawn only for a spotlight that is not being dragged
				// and not in highlight mode.
				if (!m_bIsMoving)
				{
					if (!m_bIsScreenShade)
						if (!wj_IsHighlight)
							using (Pen pen = new Pen(Color.FromArgb(0, 0, 153), 6))
								e.Graphics.DrawPath(pen, spotLightFrame);
				}
			}

			// In highlight mode the form has no hole. The magnified picture box covers the spot
			// area instead.
			if (wj_IsHighlight)
			{
				Region rgn = new Region(fullScreenRect);
				Graphics graphics = Graphics.FromHwnd(this.Handle);
				SetWindowRgn(this.Handle, rgn.GetHrgn(graphics), true);
				rgn.Dispose();
				graphics.Dispose();
			}

			// 关闭按钮跟随移动
			this.pictureBox_Close.Left = this.Right - this.Left - this.pictureBox_Close.Width;
			// Together with the line above, this places the close button in the bottom-right
			// corner on every paint, overriding its initial top-right location. On a 1920 x 1080
			// form with a 31 x 32 image it lands at 1889,1048.
			this.pictureBox_Close.Top = this.Bottom - this.Top - this.pictureBox_Close.Height;
		}

		#region 暗调的窗口移动
		/// <summary>
		/// The cursor set in these enter handlers also acts as the drag mode. ScreenShade_MouseDown
		/// and MouseMove compare this.Cursor with PanSouth, PanNorth, PanEast and PanWest to decide
		/// which edge moves, so changing a cursor here changes the edge logic too.
		/// </summary>
		private void pictureBox_Top_MouseEnter(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.PanSouth;
		}

		private void pictureBox_Top_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void pictureBox_Bottom_MouseEnter(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.PanNorth;
		}

		private void pictureBox_Bottom_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void pictureBox_Left_MouseEnter(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.PanEast;
		}

		private void pictureBox_Left_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void pictureBox_Right_MouseEnter(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.PanWest;
		}

		private void pictureBox_Right_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void pictureBox_Close_MouseEnter(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void pictureBox_Close_MouseLeave(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// ptPrev is in the handle's own coordinates. The same press-and-release pattern is
		/// repeated for the bottom, left and right handles below.
		/// </summary>
		private void pictureBox_Top_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartScreenShade = true;
			ptPrev = new Point(e.X, e.Y);
		}

		private void pictureBox_Top_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartScreenShade = false;
		}

		private void pictureBox_Top_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bStartScreenShade)
			{
				// The top handles are anchored to the top and move with the edge, so e.Y stays
				// relative to the handle and its difference from the press point works as the step
				// since the last move.
				int nY = e.Y - ptPrev.Y;

				// A step that would put the top edge at or above 0, or at or below the screen
				// height, is dropped.
				if ((this.Top + nY <= 0) || (this.Top + nY >= m_nScreenHeight))
					nY = 0;

				// 防止抖动
				if (Math.Abs(nY) > 4)
				{
					// Moving Top by nY and shrinking Height by the same amount keeps the bottom
					// edge in place. Starting from Top 0 on a 1080-high screen, a 10 px step gives
					// Top 10 and Height 1070. Steps of 4 px or less are ignored to stop jitter.
					this.SetBounds(this.Left, this.Top + nY, this.Width, this.Height - nY);
					BringWindowToTop(this.Handle);
				}
			}
		}

		private void pictureBox_Bottom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartScreenShade = true;
			ptPrev = new Point(e.X, e.Y);
		}

		private void pictureBox_Bottom_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartScreenShade = false;
		}

		private void pictureBox_Bottom_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bStartScreenShade)
			{
				int nY = e.Y - ptPrev.Y;

				// The new height must stay between 0 and the screen height, both ends excluded.
				if ((this.Height + nY <= 0) || (this.Height + nY >= m_nScreenHeight))
					nY = 0;

				// 防止抖动
				if (Math.Abs(nY) > 4)
				{
					// The bottom handles are anchored to the bottom and move with the edge, so
					// each step simply adds to the height.
					this.Height += nY;
					BringWindowToTop(this.Handle);
				}
			}
		}

		private void pictureBox_Left_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartScreenShade = true;
			ptPrev = new Point(e.X, e.Y);
		}

		private void pictureBox_Left_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartScreenShade = false;
		}

		private void pictureBox_Left_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bStartScreenShade)
			{
				int nX = e.X - ptPrev.X;

				if ((this.Left + nX <= 0) || (this.Left + nX >= m_nScreenWidth))
					nX = 0;

				// 防止抖动
				if (Math.Abs(nX) > 4)
				{
					// Moving Left by nX and shrinking Width by the same amount keeps the right
					// edge in place.
					this.SetBounds(this.Left + nX, this.Top, this.Width - nX, this.Height);
					BringWindowToTop(this.Handle);
				}
			}
		}

		private void pictureBox_Right_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartScreenShade = true;
			ptPrev = new Point(e.X, e.Y);
		}

		private void pictureBox_Right_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartScreenShade = false;
		}

		private void pictureBox_Right_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bStartScreenShade)
			{
				int nX = e.X - ptPrev.X;

				// The new width must stay between 0 and the screen width, both ends excluded.
				if ((this.Width + nX <= 0) || (this.Width + nX >= m_nScreenWidth))
					nX = 0;

				// 防止抖动
				if (Math.Abs(nX) > 4)
				{
					this.Width += nX;
					BringWindowToTop(this.Handle);
				}
			}
		}
		#endregion

		#region 暗调的右击菜单

		/// <summary>
		/// Clears any background image so the chosen colour is visible. Cancelling the dialog
		/// changes nothing.
		/// </summary>
		private void mi_ChooseColor_Click(object sender, System.EventArgs e)
		{
			ColorDialog cd = new ColorDialog();
			DialogResult dialog = cd.ShowDialog(this);
			if (dialog == DialogResult.OK)
			{
				this.BackgroundImage = null;
				this.BackColor = cd.Color;
			}	
		}

		/// <summary>
		/// Any exception from opening or decoding the file shows the prompt and leaves the previous
		/// background in place. A new image always starts in Stretch layout.
		/// </summary>
		private void mi_LoadPicture_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog opd = new OpenFileDialog();
				opd.Filter = "All image files (*.jpg,*.gif,*.bmp)|*.jpg;*.gif;*.bmp";
				opd.ShowDialog(this);
				System.Drawing.Image img = System.Drawing.Image.FromStream(opd.OpenFile());
				this.BackgroundImageLayout = ImageLayout.Stretch;
				this.BackgroundImage = img;
			}
			catch (Exception)
			{
				MessageBox.Show("请指定具体的图片");
				return;
			}
		}

		/// <summary>
		/// The two layout items change how an existing background image is drawn. With no image
		/// loaded they have no visible effect.
		/// </summary>
		private void mi_StretchImageLayout_Click(object sender, System.EventArgs e)
		{
			this.BackgroundImageLayout = ImageLayout.Stretch;		
		}

		private void mi_TileImageLayout_Click(object sender, System.EventArgs e)
		{
			this.BackgroundImageLayout = ImageLayout.Tile;	
		}


		/// <summary>
		/// Returns the shade to full screen to start rectangle picking. Zeroing the stored bounds
		/// lets MouseUp tell that nothing was dragged. Refresh lets Paint apply the 0.5 opacity and
		/// the full region.
		/// </summary>
		private void mi_DefineRectPosition_Click(object sender, System.EventArgs e)
		{
			m_bIsDefineRectRegional = true;
			this.Left = this.Top = 0;
			this.Size = fullScreenRect.Size;
			this.Cursor = Cursors.Default;

			xPos = yPos = iWidth = iHeight = 0;
			this.Refresh();
		}

		private void mi_RecoverPosition_Click(object sender, System.EventArgs e)
		{
			// Restores whatever bounds xPos, yPos, iWidth and iHeight hold at that moment: the
			// full screen from Load, the result of edge drags, or the last picked rectangle.
			MoveWindow(this.Handle, xPos, yPos, iWidth, iHeight, true);	// 还原位置，不是还原状态

			this.Opacity = 1;

		}
		#endregion

		#region 暗调鼠标、窗体操作
		private void ScreenShade_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bIsScreenShade)
			{
				ptPrev = new Point(e.X, e.Y);

				// 点击关闭按钮关闭暗调
				if ((e.Y < this.pictureBox_Close.Image.Height) && (e.X > this.Width - this.pictureBox_Close.Image.Width))
					Application.Exit();

				// A Pan cursor left by an edge handle turns this press into an edge drag.
				if (this.Cursor != Cursors.Default) 
					m_bStartScreenShade = true; 

				// For the right and bottom edges, the gap to the screen edge is recorded at press
				// time and MouseMove measures from it. A 1500-wide shade on a 1920 screen records
				// 420.
				if (this.Cursor == Cursors.PanWest)
                    m_nCurrentXPos = m_nScreenWidth - this.Width;
                if (this.Cursor == Cursors.PanNorth)
                    m_nCurrentYPos = m_nScreenHeight - this.Height;
				// Capture keeps mouse messages coming to the form while the pointer leaves it
				// during a drag.
				this.Capture = true;		// 防止鼠标指针在窗体内移动时光标位置反馈改变

				if (m_bFirstScreenShade)
				{
					m_bFirstScreenShade = false;
				}

				// Define-rect mode stores the press point as the rectangle's first corner.
				if (m_bIsDefineRectRegional)
				{
					xPos = e.X;
					yPos = e.Y;
					m_bIsMoving = true;
				}
			}
			else
			{
				// In spotlight mode any press on the overlay starts a move or resize drag, which
				// MouseMove then handles.
				m_bMoveSpotLight = true;
				m_bIsMoving = true;
				ptPrev = new Point(e.X, e.Y);
			}

			// -1 marks that the rubber band has no earlier point yet for this drag.
			m_ptLast.X = -1;
			m_ptLast.Y = -1;
			m_resultRect.X = -1;
			m_resultRect.Y = -1;
			
		}

		private void ScreenShade_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bIsScreenShade)
			{
				// Any button released without a drag opens the shade menu, because the button is
				// not checked here.
				if (!m_bIsMoving)
					contextMenu_ScreenShade.Show(this, new Point(e.X, e.Y));

				if (m_bIsDefineRectRegional)
				{
					m_bIsDefineRectRegional = false;
					this.Opacity = 1;
					// If a rectangle was dragged, the shade shrinks to it. Otherwise the window
					// keeps the full-screen size it was given on entry.
					if (iWidth!=0||iHeight!=0)
						MoveWindow(this.Handle, xPos, yPos, iWidth, iHeight, true);
				}
			}

			m_bMoveSpotLight = false;
			m_bStartScreenShade = false;
			// Recomputes the screen size from the RECT stored in Load, undoing any later change to
			// these fields.
			m_nScreenWidth = rectScreen.right - rectScreen.left;
			m_nScreenHeight = rectScreen.bottom - rectScreen.top;
			this.Capture = false;
			BringWindowToTop(this.Handle);
			// Cleared before the Refresh at the end so that Paint draws the frame again.
			m_bIsMoving = false;

			// 防止产生暗调的方块
			if ((m_bIsDefineRectRegional) && (!m_bIsScreenShade))
			{
				m_bIsDefineRectRegional = false;
				this.Opacity = m_bOpacity;
				setSpotLightShapePath();
			}

			this.Refresh();
		}

		/// <summary>
		/// Rubber-band state shared by the press, move and release handlers. X = -1 means no
		/// earlier point.
		/// </summary>
		Point m_ptLast;
		Rectangle m_resultRect;

		private void ScreenShade_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_bIsScreenShade)
			{
				// In shade mode the rectangle is drawn in white straight onto the window. Its
				// bounds go into xPos, yPos, iWidth and iHeight, which MouseUp then applies.
				if (m_bIsDefineRectRegional && m_bIsMoving)
				{
					int nX, nY;
					nX = e.X - ptPrev.X;
					nY = e.Y - ptPrev.Y;

					Point ptNew = new Point (e.X, e.Y);

					if (m_ptLast.X != -1)   
					{   
						m_resultRect = MyDrawReversibleRectangle(ptPrev, m_ptLast);
					}

					m_ptLast = ptNew;   

					m_resultRect = MyDrawReversibleRectangle(ptPrev, ptNew); 

					// 绘制矩形框
					Graphics screen = Graphics.FromHwnd(this.Handle);					
					using (Pen pen = new Pen(Color.White, (float)0.5))
						screen.DrawRectangle(pen, m_resultRect);
					screen.Dispose();
					
					// 存储用户选择的矩形区域信息
					iWidth = m_resultRect.Width;
					iHeight = m_resultRect.Height;
					xPos = m_resultRect.X;
					yPos = m_resultRect.Y;
					this.Refresh();
					return;
				}

				if (m_bStartScreenShade)
				{
					if (this.Cursor == Cursors.PanSouth)
					{
						// For the top edge, steps under 3 px are ignored. yPos is clamped to
						// 0..screen height and the bottom stays pinned to the screen bottom: with
						// yPos going from 0 to 100 on a 1080-high screen, the window becomes top
						// 100 and height 980.
						if (Math.Abs(e.Y - ptPrev.Y) < 3)
							return;
						yPos += e.Y - ptPrev.Y;
						
						if (yPos >= m_nScreenHeight)
							yPos = m_nScreenHeight;
						if (yPos <= 0)
							yPos = 0;
					
						MoveWindow(this.Handle, xPos, yPos, this.Width, m_nScreenHeight - yPos, true);
					}
					else if (this.Cursor == Cursors.PanNorth)
					{
						// For the bottom edge, the window stays at top 0. The offset is how far
						// the pointer moved up from the press point, plus the gap recorded at
						// press time. Pressing at 1050 and moving to 950 with a gap of 0 gives
						// 100, so the height becomes 980.
						yPos = ptPrev.Y - e.Y;
						yPos += m_nCurrentYPos;
						
						if (yPos <= 0)
							yPos = 0;
						if (yPos >= m_nScreenHeight)
							yPos = m_nScreenHeight;
						
						MoveWindow(this.Handle, xPos, 0, this.Width, m_nScreenHeight - yPos, true);
						SetForegroundWindow(this.Handle);
					}
					else if (this.Cursor == Cursors.PanEast)
					{
						// For the left edge, the offset adds each step to xPos, is clamped to
						// 0..screen width, and the right side stays pinned to the screen's right
						// edge.
						xPos += e.X - ptPrev.X;
						
						if (xPos <= 0)
							xPos = 0;
						if (xPos >= m_nScreenWidth)
							xPos = m_nScreenWidth;
						
						MoveWindow(this.Handle, xPos, this.Top, m_nScreenWidth - xPos, this.Height, true);
						SetForegroundWindow(this.Handle);
					}
					else if (this.Cursor == Cursors.PanWest)
					{
						// For the right edge, the offset mirrors the bottom edge. With a gap of
						// 420, pressing at x 1800 and moving to 1700 gives 520, so the width
						// becomes 1400.
						xPos = ptPrev.X - e.X;
                        xPos += m_nCurrentXPos;

						if (xPos <= 0)
							xPos = 0;
						if (xPos >= m_nScreenWidth)
							xPos = m_nScreenWidth;
						
						MoveWindow(this.Handle, 0, this.Top, m_nScreenWidth - xPos, this.Height, true);
						SetForegroundWindow(this.Handle);
					}
				}
				return;
			}
			else
			{
				// With no drag in progress, the hand cursor shows while the pointer is over the
				// frame path, which includes its 5 px margin. That hand later means resize rather
				// than move. In define-rect mode the pointer position also becomes the future
				// top-left.
				if (!m_bMoveSpotLight)
				{
					Point pt = new Point(e.X, e.Y);
					// 显示小手Cursor（在聚光灯区域内），小手Cursor拖动改变聚光灯区域
					if (spotLightFrame.IsVisible(pt))
						this.Cursor = Cursors.Hand;
					else
						this.Cursor = Cursors.Default;

					// 配合拖动用户自定义区域	
					if (m_bIsDefineRectRegional)
					{
						this.Cursor = Cursors.Default;
						nLeftSpotLight = e.X;
						nTopSpotLight = e.Y;
					}
					return;
				}

				int nXLen = e.X - ptPrev.X;
				int nYLen = e.Y - ptPrev.Y;

				// 鼠标画的聚光灯区域移动的临界点
				if (m_bIsDefineRectRegional)
				{
					Point ptNew = new Point (e.X, e.Y);
					Graphics screen = Graphics.FromHwnd(this.Handle);

					if (m_ptLast.X != -1)   
					{   
						m_resultRect = MyDrawReversibleRectangle(ptPrev, m_ptLast);
					}

					m_ptLast = ptNew;   

					m_resultRect = MyDrawReversibleRectangle(ptPrev, ptNew); 

					// 绘制矩形框					
					using (Pen pen = new Pen(Color.White, (float)0.5))
						screen.DrawRectangle(pen, m_resultRect);
					screen.Dispose();

					nLeftSpotLight = m_resultRect.X;
					nTopSpotLight = m_resultRect.Y;

					m_nOldLeftPtn = nLeftSpotLight;			// 保存上一次矩形聚光灯左上坐标
					m_nOldTopPtn = nTopSpotLight;

					nDefineRectHeight = m_resultRect.Height;
					nDefineRectWidth = m_resultRect.Width;

					this.Refresh();
				}
				// 控制移动速度
				else if ((Math.Abs(nXLen) > 20) || (Math.Abs(nYLen) > 20))
				{
					// 手型调整聚光灯区域大小
					if ((this.Cursor == Cursors.Hand)
						&& (m_spotLightShape != spotLightShape.m_DefineRect))		// 用户自定义矩尺灯不可调整区域大小
					{
						// Resizing stops once the side reaches 5 px or less. In highlight mode
						// resizing is refused and the cursor is reset.
						if (nLenSpotLight <= 5)
							return;

						if (wj_IsHighlight)
						{
							this.Cursor = Cursors.Default;
							return;
						}

						// Compares the pointer's distance from the shape centre now with its
						// distance at ptPrev. If they differ by more than 3 px, the side grows by
						// the difference and the top-left shifts by half of it, keeping the centre
						// fixed. Going from 150 to 180 px changes a side of 400 to 430 and moves
						// the top-left 15 px up and left.
						Point ptCenter = new Point(e.X - nLeftSpotLight - nLenSpotLight / 2, e.Y - nTopSpotLight - nLenSpotLight / 2);
						Point ptPrev1 = ptPrev;
						ptPrev1.Offset(-nLeftSpotLight - nLenSpotLight / 2, -nTopSpotLight - nLenSpotLight / 2);
						int nLenFromMousePtToCenter = (int)Math.Sqrt(ptCenter.X * ptCenter.X + ptCenter.Y * ptCenter.Y);
						int nLenFromMousePtToCenter_Pre = (int)Math.Sqrt(ptPrev1.X * ptPrev1.X + ptPrev1.Y * ptPrev1.Y);

						if (Math.Abs(nLenFromMousePtToCenter - nLenFromMousePtToCenter_Pre) > 3)
						{
							nLeftSpotLight -= (nLenFromMousePtToCenter - nLenFromMousePtToCenter_Pre) / 2;
							nTopSpotLight -= (nLenFromMousePtToCenter - nLenFromMousePtToCenter_Pre) / 2;
							nLenSpotLight += nLenFromMousePtToCenter - nLenFromMousePtToCenter_Pre;
							ptPrev.X = e.X;
							ptPrev.Y = e.Y;
						}
					}
					else
					{
						ptPrev.X = e.X;
						ptPrev.Y = e.Y;
						nLeftSpotLight += nXLen;		// 改变聚光灯区域
						nTopSpotLight += nYLen;

						// 防止聚光灯跑出屏幕之外
						if (nLeftSpotLight < -nLenSpotLight / 2)
							nLeftSpotLight = -nLenSpotLight / 2;
						if (nTopSpotLight < -nLenSpotLight / 2)
							nTopSpotLight = -nLenSpotLight / 2;
						if (nLeftSpotLight + nLenSpotLight / 2 > this.ClientSize.Width)
							nLeftSpotLight = this.ClientSize.Width - nLenSpotLight / 2;
						if (nTopSpotLight + nLenSpotLight / 2 > this.ClientSize.Height)
							nTopSpotLight = this.ClientSize.Height - nLenSpotLight / 2;
						
						if (nLeftSpotLight + nDefineRectWidth / 2 > this.ClientSize.Width)//矩形聚光灯左右和上下控制
							nLeftSpotLight = this.ClientSize.Width - nDefineRectWidth / 2;
						if (nTopSpotLight + nDefineRectHeight / 2 > this.ClientSize.Height)
							nTopSpotLight = this.ClientSize.Height - nDefineRectHeight / 2;
					}

					if (this.wj_IsHighlight)
					{
						// In highlight mode the magnified image is re-sampled from the stored
						// screenshot at the new spot. The old bitmap is disposed only after the
						// box holds the new one.
						Point pt = new Point(nLeftSpotLight, nTopSpotLight);

						highlightRect.Location = pt;
						pictureBox_Highlight.Location = pt;
						Bitmap oldBitmap = highlightBitmap;
						highlightBitmap = PicSized(screenBitmap,m_dRate,highlightRect);
						pictureBox_Highlight.Image = highlightBitmap;
						if (oldBitmap != null)
							oldBitmap.Dispose();
						pictureBox_Highlight.Refresh();
						this.pictureBox_SpotLight.Location = new Point(nLeftSpotLight + nLenSpotLight + 10,
							nTopSpotLight + nLenSpotLight + 10);
					}
					else
						setSpotLightShapePath();
				}

				// Keeps the menu button beside the spot even when the step was under the
				// threshold.
				if (this.wj_IsHighlight)
					this.pictureBox_SpotLight.Location = new Point(nLeftSpotLight + nLenSpotLight + 10,
						nTopSpotLight + nLenSpotLight + 10);
			}
			this.Refresh();
		}
		#endregion

		/// <summary>
		/// This handler and the three below call BringWindowToTop on lost focus, deactivation, UI
		/// cue changes and every invalidation. Every Refresh raises Invalidated, so this runs on
		/// each drag step.
		/// </summary>
		private void FenmeNo_SpotLight_LostFocus(object sender, System.EventArgs e)
		{
			BringWindowToTop(this.Handle);
		}

		private void FenmeNo_SpotLight_Deactivate(object sender, System.EventArgs e)
		{
			BringWindowToTop(this.Handle);
		}

		private void FenmeNo_SpotLight_ChangeUICues(object sender, System.Windows.Forms.UICuesEventArgs e)
		{
			BringWindowToTop(this.Handle);
		}

		private void FenmeNo_SpotLight_Invalidated(object sender, System.Windows.Forms.InvalidateEventArgs e)
		{
			BringWindowToTop(this.Handle);
		}

		#region 聚光灯相关

		private void FenmeNo_SpotLight_HandleCreated(object sender, System.EventArgs e)
		{
			// 创建注册表项，保存该窗口的句柄
			RegistryKey parent = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
			// Publishes this window's handle under a per-user key. Both exit paths delete this
			// value.
			parent.SetValue("Spotlight", this.Handle.ToInt32());
			parent.Close();

			// 注册表中是否保存有界面语言值
			RegistryKey reg = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
			object language = reg.GetValue("language");
			int index = 0;

			// 如果有则切换命令行界面语言资源
			if (language != null)
			{
				try
				{
					// A stored DWORD unboxes to int. Any other kind of value throws, and the catch
					// falls back to English (2).
					index = (int)language;
				}
				catch (Exception)
				{
					index = 2;		// 默认是英语
				}
				SwitchLanguage(index);
			}
				// 如果没有，则通过输入语言进行切换
			else
			{
				// Maps the exact UI culture LCID to a language index. Only listed values match:
				// 0x0804 gives Simplified Chinese, while neutral Polish 0x0015 is not listed and
				// falls to English. The chosen index is saved, so later runs take the registry
				// branch.
				int code = System.Globalization.CultureInfo.CurrentUICulture.LCID;
				index = 2;		// 默认是英语
				switch (code)
				{
					case 0x0001:			// Arabic
					case 0x0401:			//(Saudi Arabia)
					case 0x0801:			//(Iraq)
					case 0x0C01:			//(Egypt)
					case 0x1001:			//(Libya)
					case 0x1801:			//(Morocco)
					case 0x1C01:			//(Tunisia)
					case 0x2001:			//(Oman)
					case 0x2401:			//(Yemen)
					case 0x2801:			//(Syria)
					case 0x2C01:			//(Jordan)
					case 0x3001:			//(Lebanon)
					case 0x3401:			//(Kuwait)
					case 0x3801:			//(U.A.E.)
					case 0x3C01:			//(Bahrain)
					case 0x4001:			//(Qatar)
						{
							index = (int)Language_Index.Index_zh_ARA;		// Arabic
							SwitchLanguage(index);
							break;
						}
					case 0x0004:			// Chinese (Simplified)
					case 0x0804:			//(PRC)
						{
							index = (int)Language_Index.Index_zh_CHS;		// Chinese (Simplified)
							SwitchLanguage(index);
							break;
						}
					case 0x0404:			//(Taiwan)
					case 0x0C04:			//(Hong Kong)
					case 0x1004:			//(Singapore)
					case 0x1404:			//(Macao)
					case 0x7C04:			// Chinese (Traditional)
						{
							index = (int)Language_Index.Index_zh_CHT;		// Chinese (Traditional)
							SwitchLanguage(index);
							break;
						}
					case 0x0007:			// German
					case 0x0407:			//(Germany)
					case 0x0807:			//(Switzerland)
					case 0x0C07:			//(Austria)
					case 0x1007:			//(Luxembourg)
					case 0x1407:			//(Liechtenstein)
						{
							index = (int)Language_Index.Index_zh_GER;		// German
							SwitchLanguage(index);
							break;
						}
					case 0x0008:			// Greek
					case 0x0408:			//(Greece)
						{
							index = (int)Language_Index.Index_zh_GRK;		// Greek
							SwitchLanguage(index);
							break;
						}
					case 0x0009: 			// English
					case 0x0409: 			//(United States)
					case 0x0809: 			//(United Kingdom)
					case 0x0C09: 			//(Australian)
					case 0x1009: 			//(Canadian)
					case 0x1409: 			//(New Zealand)
					case 0x1809: 			//(Ireland)
					case 0x1C09: 			//(South Africa)
					case 0x2009: 			//(Jamaica)
					case 0x2409: 			//(Caribbean)
					case 0x2809: 			//(Belize)
					case 0x2C09: 			//(Trinidad)
					case 0x3009: 			//(Zimbabwe)
					case 0x3409: 			//(Philippines)
						{
							index = (int)Language_Index.Index_zh_ENG; 			// English
							SwitchLanguage(index);
							break;
						}
					case 0x000c: 			// French
					case 0x040c: 			//(France)
					case 0x080c: 			//(Belgium)
					case 0x0c0c: 			//(Canada)
					case 0x100c: 			//(Switzerland)
					case 0x140c: 			//(Luxembourg)
					case 0x180c: 			//(Monaco)
						{
							index = (int)Language_Index.Index_zh_FRA;		// French
							SwitchLanguage(index);
							break;
						}
					case 0x000e: 			// Hungarian
					case 0x040e: 			//(Hungary)
						{
							index = (int)Language_Index.Index_zh_HUN;
							SwitchLanguage(index);
							break;
						}
					case 0x0010: 			// Italian
					case 0x0410: 			//(Italy)
					case 0x0810: 			//(Switzerland)
						{
							index = (int)Language_Index.Index_zh_ITA;
							SwitchLanguage(index);
							break;
						}
					case 0x0011: 			// Japanese
					case 0x0411: 			//(Japan)
						{
							index = (int)Language_Index.Index_zh_JPN;		//Japanese
							SwitchLanguage(index);
							break;
						}
					case 0x0012: 			// Korean
					case 0x0412: 			//(Korea)
						{
							index = (int)Language_Index.Index_zh_KOR;			//Korean
							SwitchLanguage(index);
							break;
						}
					case 0x0013: 			// Dutch
					case 0x0413: 			//(Netherlands)
					case 0x0813: 			//(Belgium)
						{
							index = (int)Language_Index.Index_zh_DUT;			// Dutch
							SwitchLanguage(index);
							break;
						}
					case 0x0415: 			//(Poland)
						{
							index = (int)Language_Index.Index_zh_POL;			// Polish
							SwitchLanguage(index);
							break;
						}
					case 0x0016: 			// Portuguese
					case 0x0416: 			//(Brazil)
					case 0x0816: 			//(Portugal)
						{
							index = (int)Language_Index.Index_zh_POR;		// Portuguese
							SwitchLanguage(index);
							break;
						}
					case 0x0019: 			// Russian
					case 0x0419: 			//(Russia)
						{
							index = (int)Language_Index.Index_zh_RUS;		// Russian
							SwitchLanguage(index);
							break;
						}
					case 0x041d: 			//(Sweden)
					case 0x081d: 			//(Finland)
						{
							index = (int)Language_Index.Index_zh_SWE;			// Swedish
							SwitchLanguage(index);
							break;
						}
					case 0x001f: 			// Turkish
					case 0x041f: 			//(Turkey)
						{
							index = (int)Language_Index.Index_zh_TUR;			// Turkish
							SwitchLanguage(index);
							break;
						}
					case 0x000a: 			//Spanish
					case 0x080a: 			//(Mexico)
					case 0x0c0a: 			//(Spain(Modern Sort))
					case 0x100a: 			//(Guatemala)
					case 0x140a: 			//(Costa Rica)
					case 0x180a: 			//(Panama)
					case 0x1c0a: 			//(Dominican Republic)
					case 0x200a: 			//(Venezuela)
					case 0x280a: 			//(Peru)
					case 0x2c0a: 			//(Argentina)
					case 0x300a: 			//(Ecuador)
					case 0x380a: 			//(Uruguay)
					case 0x3c0a: 			//(Paraguay)
					case 0x400a: 			//(Bolivia)
					case 0x440a: 			//(El Salvador)
					case 0x480a: 			//(Honduras)
					case 0x4c0a: 			//(Nicaragua)
					case 0x500a: 			//(Puerto Rico)
						{
							index = (int)Language_Index.Index_zh_SPA;			// Spanish
							SwitchLanguage(index);
							break;
						}
					case 0x240a: 			//(Colombia)
						{
							index = (int)Language_Index.Index_zh_SPA_COL;		// Spanish (Colombia)
							SwitchLanguage(index);
							break;
						}
					case 0x340a: 			//(Chile)
						{
							index = (int)Language_Index.Index_zh_SPA_CHILE;		// Spanish (Chile)
							SwitchLanguage(index);
							break;
						}
					default:
						index = (int)Language_Index.Index_zh_ENG;			// default:English
						SwitchLanguage(index);
						break;
				}
				reg.SetValue("language", index);
			}
			reg.Close();

			// wParam 0 means shade start and 2 means spotlight start. The native start hook gets
			// this handle with 0 or 1.
			if (!hMainWnd.Equals(IntPtr.Zero))
			{
				if (m_bIsScreenShade)
				{
					PostMessage(hMainWnd, 0x46B, 0, (uint)this.Handle.ToInt32());
					startScreenShadeOrSpotLight(this.Handle, 0);
				}
				else
				{
					PostMessage(hMainWnd, 0x46B, 2, (uint)this.Handle.ToInt32());
					startScreenShadeOrSpotLight(this.Handle, 1);
				}
			}

			// 暗调和聚光灯对状态初始化的处理不同
			if (m_bIsScreenShade)
			{
				this.BackColor = Color.FromArgb(153, 153, 153);
				pictureBox_SpotLight.Visible = false;
				pictureBox_Close.Visible = true;
				pictureBox_Left.Visible = true;
				pictureBox_Right.Visible = true;
			}
			else
			{
				this.BackColor = SystemColors.InfoText;
				// Runs before Load fills the arrays, so slots may still be null. The loop is
				// bounded by both the board count and the array length.
				for (int i = 0; i < m_nCountBoard && i < pictureBoxTop.Length; i++)
				{
					if (pictureBoxTop[i] != null)
						pictureBoxTop[i].Visible = false;
					if (pictureBoxBottom[i] != null)
						pictureBoxBottom[i].Visible = false;
				}

				pictureBox_Left.Visible = false;
				pictureBox_Right.Visible = false;
				pictureBox_Close.Visible = true;
			}
		}

		/// <summary>
		/// Wired to both menus' Quit items. The value is deleted only if it exists, because
		/// DeleteValue without a flag throws when the value is missing.
		/// </summary>
		private void OnSpotLightExit(object sender, System.EventArgs e)
		{
			RegistryKey reg = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
			if (reg.GetValue("Spotlight") != null)
				reg.DeleteValue("Spotlight");
			reg.Close();
			Application.Exit();
		}

		private void pictureBox_Close_Click(object sender, System.EventArgs e)
		{
			RegistryKey reg = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
			// Passing false makes a missing value a no-op, which gives the same result as the
			// check in OnSpotLightExit.
			reg.DeleteValue("Spotlight", false);
			reg.Close();
			Application.Exit();
		}

		/// <summary>
		/// Gaps from the shade's left and top to the screen edge, recorded when a right- or
		/// bottom-edge drag starts.
		/// </summary>
		int m_nCurrentXPos = 0;
		int m_nCurrentYPos = 0;
		/// <summary>
		/// Initial spot position and side. Load replaces them before the first paint.
		/// </summary>
		int nLeftSpotLight = 100;
		int nTopSpotLight = 100;
		int nLenSpotLight = 200;
		/// <summary>
		/// Set while a spot drag is in progress, whether it started on the overlay or on the menu
		/// button.
		/// </summary>
		bool m_bMoveSpotLight = false;
		/// <summary>
		/// Set once a button drag actually moves the spot, so the Click that follows does not open
		/// the menu.
		/// </summary>
		bool bSpotLightMoved = false;

		private void pictureBox_SpotLight_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bSpotLightMoved = false;
			this.m_bMoveSpotLight = true;
			this.pictureBox_SpotLight.Capture = true;
			// Uses screen coordinates because the button moves during the drag, and coordinates
			// relative to the button would drift. Capture keeps the moves coming after the pointer
			// leaves the button.
			ptPrev = new Point(Control.MousePosition.X, Control.MousePosition.Y);
			m_bIsMoving = true;
		}

		private void pictureBox_SpotLight_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Button drags are ignored while a rectangle is being defined.
			if ((!m_bMoveSpotLight)||(m_bIsDefineRectRegional))
				return;

			int nXLen = Control.MousePosition.X - ptPrev.X;
			int nYLen = Control.MousePosition.Y - ptPrev.Y;

			// Uses a 5 px threshold and the same half-on-screen clamps as an overlay drag, without
			// the defined-rectangle clamps.
			if ((Math.Abs(nXLen) > 5) || (Math.Abs(nYLen) > 5))
			{
				bSpotLightMoved = true;
				ptPrev.X = Control.MousePosition.X;
				ptPrev.Y = Control.MousePosition.Y;

				nLeftSpotLight += nXLen;
				nTopSpotLight += nYLen;

				// 防止聚光灯跑出屏幕之外
				if (nLeftSpotLight < -nLenSpotLight / 2)
					nLeftSpotLight = -nLenSpotLight / 2;
				if (nTopSpotLight < -nLenSpotLight / 2)
					nTopSpotLight = -nLenSpotLight / 2;
				if (nLeftSpotLight + nLenSpotLight / 2 > this.ClientSize.Width)
					nLeftSpotLight = this.ClientSize.Width - nLenSpotLight / 2;
				if (nTopSpotLight + nLenSpotLight / 2 > this.ClientSize.Height)
					nTopSpotLight = this.ClientSize.Height - nLenSpotLight / 2;

				if (this.wj_IsHighlight)		// 处于屏幕高亮状态的聚光灯移动
				{
					Point pt = new Point(nLeftSpotLight, nTopSpotLight);
					highlightRect.Location = pt;
					pictureBox_Highlight.Location = pt;
					Bitmap oldBitmap = highlightBitmap;
					highlightBitmap = PicSized(screenBitmap,m_dRate,highlightRect);
					pictureBox_Highlight.Image = highlightBitmap;
					if (oldBitmap != null)
						oldBitmap.Dispose();
					pictureBox_Highlight.Refresh();
					this.pictureBox_SpotLight.Location = new Point(nLeftSpotLight + nLenSpotLight + 10,
						nTopSpotLight + nLenSpotLight + 10);
				}
				else
					setSpotLightShapePath();
			}

			// 屏幕高亮状态下
			if (this.wj_IsHighlight)
				this.pictureBox_SpotLight.Location = new Point(nLeftSpotLight + nLenSpotLight + 10,
					nTopSpotLight + nLenSpotLight + 10);

			this.Refresh();
		}

		private void pictureBox_SpotLight_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.m_bMoveSpotLight = false;
			this.pictureBox_SpotLight.Capture = false;
			// Clearing m_bIsMoving before Refresh lets Paint draw the frame again.
			m_bIsMoving = false;
			this.Refresh();
		}

		private void pictureBox_SpotLight_Click(object sender, System.EventArgs e)
		{
			// 防止移动聚光灯后同时弹出菜单
			if (bSpotLightMoved)
				return;

			Point pt = Control.MousePosition;
			pt = pictureBox_SpotLight.PointToClient(pt);
			try
			{
				if (!pictureBox_SpotLight.Visible)
					pictureBox_SpotLight.Visible = true;
				this.Show();
				this.pictureBox_SpotLight.Show();
				// Any exception from showing the menu is reported in a message box with its stack
				// trace.
				this.contextMenu_SpotLight.Show(pictureBox_SpotLight, pt);
			}
			catch (Exception ee)
			{
				MessageBox.Show(ee.StackTrace + "   " + ee.Message);
			}
		}

		#region 右击聚光灯菜单

		/// <summary>
		/// Each opacity item sets the form's opacity, copies it into m_bOpacity so leaving
		/// define-rect mode restores it, and checks only itself among the six items.
		/// </summary>
		private void menuItem_Opacity_20_Click(object sender, System.EventArgs e)
		{
			this.Opacity = 0.2;
			m_bOpacity = (float)0.2;
			this.menuItem_Opacity_Opaque.Checked = false;
			this.menuItem_Opacity_10.Checked = false;
			this.menuItem_Opacity_20.Checked = true;
			this.menuItem_Opacity_50.Checked = false;
			this.menuItem_Opacity_80.Checked = false;
			this.menuItem_Opacity_90.Checked = false;
		}

		private void menuItem_Opacity_50_Click(object sender, System.EventArgs e)
		{
			this.Opacity = 0.5;
			m_bOpacity = (float)0.5;
			this.menuItem_Opacity_Opaque.Checked = false;
			this.menuItem_Opacity_10.Checked = false;
			this.menuItem_Opacity_20.Checked = false;
			this.menuItem_Opacity_50.Checked = true;
			this.menuItem_Opacity_80.Checked = false;
			this.menuItem_Opacity_90.Checked = false;
		}

		private void menuItem_Opacity_80_Click(object sender, System.EventArgs e)
		{
			this.Opacity = 0.8;
			m_bOpacity = (float)0.8;
			this.menuItem_Opacity_Opaque.Checked = false;
			this.menuItem_Opacity_10.Checked = false;
			this.menuItem_Opacity_20.Checked = false;
			this.menuItem_Opacity_50.Checked = false;
			this.menuItem_Opacity_80.Checked = true;
			this.menuItem_Opacity_90.Checked = false;
		}

		private void menuItem_Opacity_10_Click(object sender, System.EventArgs e)
		{
			this.Opacity = 0.1;
			m_bOpacity = (float)0.1;
			this.menuItem_Opacity_Opaque.Checked = false;
			this.menuItem_Opacity_10.Checked = true;
			this.menuItem_Opacity_20.Checked = false;
			this.menuItem_Opacity_50.Checked = false;
			this.menuItem_Opacity_80.Checked = false;
			this.menuItem_Opacity_90.Checked = false;
		}

		private void menuItem_Opacity_90_Click(object sender, System.EventArgs e)
		{
			this.Opacity = 0.9;
			m_bOpacity = (float)0.9;
			this.menuItem_Opacity_Opaque.Checked = false;
			this.menuItem_Opacity_10.Checked = false;
			this.menuItem_Opacity_20.Checked = false;
			this.menuItem_Opacity_50.Checked = false;
			this.menuItem_Opacity_80.Checked = false;
			this.menuItem_Opacity_90.Checked = true;		
		}

		private void menuItem_Opacity_Opaque_Click(object sender, System.EventArgs e)
		{
			this.Opacity = 1;
			m_bOpacity = 1;
			this.menuItem_Opacity_Opaque.Checked = true;
			this.menuItem_Opacity_10.Checked = false;
			this.menuItem_Opacity_20.Checked = false;
			this.menuItem_Opacity_50.Checked = false;
			this.menuItem_Opacity_80.Checked = false;
			this.menuItem_Opacity_90.Checked = false;
		}

		/// <summary>
		/// The form is visible only outside the hole, so this recolours the overlay. The menu
		/// button gets the same colour.
		/// </summary>
		private void menuItem_Color_Click(object sender, System.EventArgs e)
		{
			ColorDialog cd = new ColorDialog();
			DialogResult dialog = cd.ShowDialog(this);
			if (dialog == DialogResult.OK)
			{
				this.BackColor = cd.Color;
				this.pictureBox_SpotLight.BackColor = cd.Color;
			}	
		}

		/// <summary>
		/// The Top-most items in both menus share this handler. It always flips menuItem_SetTop's
		/// check, and TopMost follows that check.
		/// </summary>
		private void menuItem_SetTop_Click(object sender, System.EventArgs e)
		{
			if (menuItem_SetTop.Checked)
				menuItem_SetTop.Checked = false;
			else
				menuItem_SetTop.Checked = true;

			this.TopMost = menuItem_SetTop.Checked;	
		}

		/// <summary>
		/// Every shape item resets the side to 400, keeps the current top-left and rebuilds the
		/// region, so leaving a defined rectangle also returns to a 400 square.
		/// </summary>
		private void menuItem_Shape_Rect_Click(object sender, System.EventArgs e)
		{
			m_spotLightShape = spotLightShape.m_Rect;
			nLenSpotLight = 400;
			setSpotLightShapePath();
			menuItem_Shape_Arch.Checked = false;
			menuItem_Shape_Ellipse.Checked = false;
			menuItem_Shape_Pentagon.Checked = false;
			menuItem_Shape_Rect.Checked = true;
			menuItem_Shape_Triangle.Checked = false;
		}

		private void menuItem_Shape_Triangle_Click(object sender, System.EventArgs e)
		{
			m_spotLightShape = spotLightShape.m_Triangle;
			nLenSpotLight = 400;
			setSpotLightShapePath();
			menuItem_Shape_Arch.Checked = false;
			menuItem_Shape_Ellipse.Checked = false;
			menuItem_Shape_Pentagon.Checked = false;
			menuItem_Shape_Rect.Checked = false;
			menuItem_Shape_Triangle.Checked = true;		
		}

		private void menuItem_Shape_Arch_Click(object sender, System.EventArgs e)
		{
			m_spotLightShape = spotLightShape.m_Arch;
			nLenSpotLight = 400;
			setSpotLightShapePath();
			menuItem_Shape_Arch.Checked = true;
			menuItem_Shape_Ellipse.Checked = false;
			menuItem_Shape_Pentagon.Checked = false;
			menuItem_Shape_Rect.Checked = false;
			menuItem_Shape_Triangle.Checked = false;
		}

		private void menuItem_Shape_Pentagon_Click(object sender, System.EventArgs e)
		{
			m_spotLightShape = spotLightShape.m_Pentagon;
			nLenSpotLight = 400;
			setSpotLightShapePath();
			menuItem_Shape_Arch.Checked = false;
			menuItem_Shape_Ellipse.Checked = false;
			menuItem_Shape_Pentagon.Checked = true;
			menuItem_Shape_Rect.Checked = false;
			menuItem_Shape_Triangle.Checked = false;
		}

		private void menuItem_Shape_Ellipse_Click(object sender, System.EventArgs e)
		{
			m_spotLightShape = spotLightShape.m_Ellips;
			nLenSpotLight = 400;
			setSpotLightShapePath();
			menuItem_Shape_Arch.Checked = false;
			menuItem_Shape_Ellipse.Checked = true;
			menuItem_Shape_Pentagon.Checked = false;
			menuItem_Shape_Rect.Checked = false;
			menuItem_Shape_Triangle.Checked = false;
		}

		private void menuItem_RestorePosition_Click(object sender, System.EventArgs e)
		{
			// Returns to the saved top-left with a side of 400. The shape is unchanged, so a
			// defined rectangle keeps its dragged size.
			nLeftSpotLight = m_nOldLeftPtn;
			nTopSpotLight = m_nOldTopPtn;
			nLenSpotLight = 400;
			setSpotLightShapePath();
		}

		private void menuItem_DefineRectPosition_Click(object sender, System.EventArgs e)
		{
			// Starts rectangle picking with a 0 x 0 rectangle. Refresh lets Paint apply 0.5
			// opacity and the full region. Moves without a button then track the top-left, and a
			// drag sets the size.
			m_bIsDefineRectRegional = true;
			m_spotLightShape = spotLightShape.m_DefineRect;
			nDefineRectHeight = 0;
			nDefineRectWidth = 0;
			this.Refresh();
		}

		#endregion

		// 屏幕高亮：放大镜效果
		private void menuItem_HighLight_Click(object sender, System.EventArgs e)
		{
			// Forces full opacity so the magnified view is opaque, and moves the radio check to
			// match.
			this.Opacity = 1;
			m_bOpacity = 1;
			this.menuItem_Opacity_Opaque.Checked = true;
			this.menuItem_Opacity_10.Checked = false;
			this.menuItem_Opacity_20.Checked = false;
			this.menuItem_Opacity_50.Checked = false;
			this.menuItem_Opacity_80.Checked = false;
			this.menuItem_Opacity_90.Checked = false;

			wj_IsHighlight = true;
			menuItem_ReturnSpotlight.Visible = true;
			menuItem_ChooseRate.Visible = true;
			pictureBox_Highlight.Visible = true;
			// Refreshing with the flag already set lets Paint remove the hole before the picture
			// box is placed over the spot.
			this.Refresh();

			// 将屏幕放大图像置入picturebox_Highlight,将聚光灯区域锁定在其区域内
			pictureBox_Highlight.Left = nLeftSpotLight;
			pictureBox_Highlight.Top = nTopSpotLight;
			pictureBox_Highlight.Width = nLenSpotLight;
			pictureBox_Highlight.Height = nLenSpotLight;

			// The source is the spot square in screenshot pixels. A side of 400 at rate 2.0 gives
			// an 800 x 800 bitmap.
			highlightRect = new Rectangle(pictureBox_Highlight.Left,pictureBox_Highlight.Top,pictureBox_Highlight.Width,
				pictureBox_Highlight.Height);
			Bitmap oldBitmap = highlightBitmap;
			highlightBitmap = PicSized(screenBitmap,m_dRate,highlightRect);
			pictureBox_Highlight.Image = highlightBitmap;
			if (oldBitmap != null)
				oldBitmap.Dispose();

			pictureBox_SpotLight.Location = new Point(nLeftSpotLight + nLenSpotLight + 10,
				nTopSpotLight + nLenSpotLight + 10);
			pictureBox_SpotLight.Refresh();

			// Hides every top-level item except Choose rate, Return to spotlight and Quit.
			menuItem_HighLight.Visible = false;
			menuItem_Color.Visible = false;
			menuItem_Opacity.Visible = false;
			menuItem_Opacity_Opaque.Visible = false;
			menuItem_RestorePosition.Visible = false;
			menuItem_SetTop.Visible = false;
			menuItem_Shape.Visible = false;
			menuItem_DefineRectPosition.Visible = false;
		}

		// 屏幕高亮时，用脱离窗体的聚光灯跳出屏幕高亮状态
		private void menuItem_ReturnSpotlight_Click(object sender, System.EventArgs e)
		{
			// The flag is cleared first so that setSpotLightShapePath cuts the hole again and
			// Paint draws the frame.
			wj_IsHighlight = false;
			menuItem_ReturnSpotlight.Visible = false;
			menuItem_ChooseRate.Visible = false;
			pictureBox_Highlight.Visible = false;
			setSpotLightShapePath();
			this.Refresh();

			// Makes the hidden items visible again, including Top-most, which starts out hidden.
			menuItem_HighLight.Visible = true;
			menuItem_Color.Visible = true;
			menuItem_Opacity.Visible = true;
			menuItem_Opacity_Opaque.Visible = true;
			menuItem_RestorePosition.Visible = true;
			menuItem_SetTop.Visible = true;
			menuItem_Shape.Visible = true;
			menuItem_DefineRectPosition.Visible = true;
		}

		private void pictureBox_Highlight_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Reassigned on every paint so the box always shows the latest highlightBitmap.
			pictureBox_Highlight.Image = highlightBitmap;
		}

		private void menuItem_LowerRate_Click(object sender, System.EventArgs e)
		{
			menuItem_LowerRate.Checked = true;
			menuItem_HighRate.Checked = false;

			// The small rate is 1.5. The image is re-sampled from the stored screenshot at the
			// same highlightRect, and the previous bitmap is disposed after the swap.
			m_dRate = 1.5;
			Bitmap oldBitmap = highlightBitmap;
			highlightBitmap = PicSized(screenBitmap,m_dRate,highlightRect);
			pictureBox_Highlight.Image = highlightBitmap;
			if (oldBitmap != null)
				oldBitmap.Dispose();
			pictureBox_Highlight.Refresh();
		}

		private void menuItem_HighRate_Click(object sender, System.EventArgs e)
		{
			menuItem_LowerRate.Checked = false;
			menuItem_HighRate.Checked = true;

			// The large rate is 2.0, so a 400 px spot becomes an 800 x 800 image, of which the box
			// shows the top-left quarter.
			m_dRate = 2.0;
			Bitmap oldBitmap = highlightBitmap;
			highlightBitmap = PicSized(screenBitmap,m_dRate,highlightRect);
			pictureBox_Highlight.Image = highlightBitmap;
			if (oldBitmap != null)
				oldBitmap.Dispose();
			pictureBox_Highlight.Refresh();
		}
		
		private void contextMenu_SpotLight_Popup(object sender, System.EventArgs e)
		{
			try
			{
				Object flags = null;
				// Read every time the menu opens. Registry key names ignore case, so this is the
				// same key written in HandleCreated.
				RegistryKey reg = Registry.CurrentUser.CreateSubKey("Software\\Really");
				flags = reg.GetValue("RecorderFlags");
				reg.Close();

				if (flags != null)
				{
					int nRecorderFlags = (int)flags;
					// A value of 1 disables the five partial-opacity items and 2 enables them. Any
					// other value, a missing value, or any exception leaves them as they are.
					if (nRecorderFlags == 1) // 没授权状态
					{
						this.menuItem_Opacity_10.Enabled = false;
						this.menuItem_Opacity_20.Enabled = false;
						this.menuItem_Opacity_50.Enabled = false;
						this.menuItem_Opacity_80.Enabled = false;
						this.menuItem_Opacity_90.Enabled = false;
					}
					else if (nRecorderFlags == 2)
					{
						this.menuItem_Opacity_10.Enabled = true;
						this.menuItem_Opacity_20.Enabled = true;
						this.menuItem_Opacity_50.Enabled = true;
						this.menuItem_Opacity_80.Enabled = true;
						this.menuItem_Opacity_90.Enabled = true;
					}
				}
			}
			catch (Exception)
			{

			}		
		}
		#endregion

		#region 语言资源加载
		// 界面语言资源索引
		private enum Language_Index
		{
			/// <summary>
			/// HandleCreated saves these numbers in the registry, so renumbering them changes what
			/// stored values mean.
			/// </summary>
			Index_zh_CHS = 0,
			Index_zh_CHT = 1,
			Index_zh_ENG = 2,
			Index_zh_RUS = 3,
			Index_zh_DUT = 4,
			Index_zh_TUR = 5,
			Index_zh_ARA = 6,
			Index_zh_GER = 7,
			Index_zh_HUN = 8,
			Index_zh_KOR = 9,
			Index_zh_ITA = 10,
			Index_zh_SPA = 11,
			Index_zh_POR = 12,
			Index_zh_JPN = 13,
			Index_zh_POL = 14,
			Index_zh_SWE = 15,
			Index_zh_SPA_COL = 16,
			Index_zh_FRA = 17,
			Index_zh_GRK = 18,
			Index_zh_SPA_CHILE = 19
		}

		// 资源切换
		private void SwitchLanguage(int index)
		{
			// Releases the previous manager's resource sets before replacing it.
			if (resource != null)
				resource.ReleaseAllResources();

			// Any index outside 0..19 falls back to English.
			if ((index < 0) || (index > 19))
				index = (int)Language_Index.Index_zh_ENG;

			if (index == (int)Language_Index.Index_zh_CHS)
			{
				// Each branch loads an embedded resource set by base name, for example index 16
				// loads UI-zh-SPA-COL, and then relabels the menus.
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-CHS",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_CHT)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-CHT",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_ENG)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-ENG",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_RUS)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-RUS",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_DUT)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-DUT",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_TUR)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-TUR",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_ARA)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-ARA",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_GER)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-GER",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_HUN)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-HUN",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_KOR)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-KOR",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_ITA)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-ITA",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_SPA)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-SPA",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_POR)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-POR",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_JPN)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-JPN",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_POL)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-POL",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_SWE)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-SWE",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_SPA_COL)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-SPA-COL",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_FRA)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-FRA",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_GRK)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-GRK",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
			else if (index == (int)Language_Index.Index_zh_SPA_CHILE)
			{
				resource = new System.Resources.ResourceManager("TraceTools.UI-zh-SPA-CHILE",
					System.Reflection.Assembly.GetExecutingAssembly());
				SwitchResource();
			}
		}

		private void SwitchResource()
		{
			// Relabels both context menus from the current resource manager. menuItem_Opacity ends
			// up with the floattools_spotlight_opacity string because that assignment comes last.
			// GetString throws if the named resource set is not embedded.
			this.menuItem_Quit.Text = resource.GetString("traymenu_Exit.Text");
			this.menuItem_Opacity.Text = resource.GetString("book_property_general_fillopacity");
			this.menuItem_Opacity.Text = resource.GetString("floattools_spotlight_opacity");
			this.menuItem_Shape.Text = resource.GetString("floattools_spotlight_shape");
			this.menuItem_RestorePosition.Text = resource.GetString("floattools_spotlight_restoreposition");
			this.menuItem_DefineRectPosition.Text = resource.GetString("floattools_spotlight_definerect");
			this.menuItem_Color.Text = resource.GetString("floattools_spotlight_backgroundcolor");
			this.menuItem_HighLight.Text = resource.GetString("floattools_spotlight_highlight");
			this.menuItem_ChooseRate.Text = resource.GetString("floattools_spotlight_chooserate");
			this.menuItem_LowerRate.Text = resource.GetString("floattools_spotlight_lowerrate");
			this.menuItem_HighRate.Text = resource.GetString("floattools_spotlight_highrate");
			this.menuItem_ReturnSpotlight.Text = resource.GetString("floattools_spotlight_returnspotlight");
			this.menuItem_Opacity_Opaque.Text= resource.GetString("floattools_spotlight_opaque");
			this.menuItem_Shape_Arch.Text= resource.GetString("floattools_spotlight_shapeArch");
			this.menuItem_Shape_Ellipse.Text= resource.GetString("floattools_spotlight_shapeEllipse");
			this.menuItem_Shape_Pentagon.Text= resource.GetString("floattools_spotlight_shapePentagon");
			this.menuItem_Shape_Triangle.Text= resource.GetString("floattools_spotlight_shapeTriangle");
			this.menuItem_Shape_Rect.Text= resource.GetString("floattools_spotlight_shapeRect");
			this.mi_ChooseColor.Text= resource.GetString("floattools_screenshade_choosecolor");
			this.mi_LoadPicture.Text= resource.GetString("floattools_screenshade_loadpicture");
			this.mi_PictureFillModel.Text= resource.GetString("floattools_screenshade_picturefillmode");
			this.mi_StretchImageLayout.Text= resource.GetString("floattools_screenshade_stretch");
			this.mi_TileImageLayout.Text= resource.GetString("floattools_screenshade_tile");
			this.mi_RecoverPosition.Text= resource.GetString("floattools_screenshade_recoverposition");
			this.mi_DefineRectPosition.Text= resource.GetString("floattools_screenshade_definerect");
			this.mi_Quit.Text= resource.GetString("floattools_screenshade_quit");
		}
		#endregion
	}
}
