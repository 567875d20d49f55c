/*
 * Shows a panel that either shades part of the desktop with a gray cover whose edges are dragged
 * by handle images, or, in spotlight mode, covers it in a dark panel with a circular hole cut out
 * through a Win32 window region. Once the handle exists, the panel sizes itself from the desktop
 * rectangle and the requested width and builds one top and one bottom handle per board. The edge
 * handles share one drag flag and one press point. The spotlight mouse handlers move or resize the
 * circle and rebuild the region on each change. Close requests go out through two callbacks, which
 * the owner registers through the setter methods.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Runtime.InteropServices;

namespace TraceBook
{
	/// <summary>
	/// ScreenShade 的摘要说明。
	/// </summary>
	public class ScreenShade : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Callbacks with no arguments; they are fired from the close image and from the spotlight
		/// menu's exit item.
		/// </summary>
		public delegate void OnScreenShadeClose();		
		public delegate void OnSpotLightClose();

		MainForm m_mainForm;
		private System.Windows.Forms.PictureBox pictureTop;
		private System.Windows.Forms.PictureBox pictureBottom;
		private System.Windows.Forms.PictureBox pictureBox_Left;
		private System.Windows.Forms.PictureBox pictureBox_Right;
		private System.Windows.Forms.PictureBox pictureBox_Close;
		private System.Windows.Forms.PictureBox pictureBox_SpotLight;
		private System.Windows.Forms.ContextMenu contextMenu_SpotLight;
		private System.Windows.Forms.MenuItem menuItem_SpotLight;
		private System.Windows.Forms.MenuItem menuItem_Opacity;
		private System.Windows.Forms.MenuItem menuItem_Opacity_20;
		private System.Windows.Forms.MenuItem menuItem_Opacity_50;
		private System.Windows.Forms.MenuItem menuItem_Opacity_80;

		/// <summary>
		/// Fixed at four slots each; the HandleCreated loop fills one pair per board, so it relies
		/// on m_nCountBoard being at most four.
		/// </summary>
		private PictureBox[]	pictureBoxTop	= new PictureBox[4];
		private PictureBox[]	pictureBoxBottom= new PictureBox[4];


		public int  m_nIndexBoard = 0;
		public int  m_nCountBoard = 0;

		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;

		private Bitmap M_map_bufferpic_Left;
		private Bitmap M_map_bufferpic_Right;

		/// <summary>
		/// Desktop window rectangle from GetWindowRect, with its left edge moved so that the span
		/// from left to right equals m_width; the drag handlers clamp against its right and bottom.
		/// </summary>
		private RECT rect;
		/// <summary>
		/// Set by a mouse-down on any edge handle and cleared by its mouse-up; every edge drag
		/// shares this one flag and ptPrev.
		/// </summary>
		private bool fStartScreenShade = false;
		private bool fStartedTopBottom = false;
		private bool fStartedLeftRight = false;
		public  bool fDragRight = true;
		public  bool fDragBottom = true;
		private int	m_width;

		/// <summary>
		/// Press point of the current drag, shared by edge drags and spotlight moves; spotlight
		/// resizing only advances it once the change exceeds the threshold.
		/// </summary>
		private Point ptPrev = new Point();

		private bool fMoveSpotLight = false;		
        public bool fScreenShadeOrSpotLight = true;// 1:from:ScreenShade,0:from:SpotLight
		/// <summary>
		/// Bounding square of the spotlight circle in client coordinates; the defaults give a
		/// 300-pixel circle centred at (250, 250).
		/// </summary>
		private int	nLeftSpotLight				= 100;
		private int nTopSpotLight				= 100;
		private int nLenSpotLight				= 100 + 200;
		/// <summary>
		/// The circle is cut into the window region on the first spotlight paint only; after that,
		/// MouseMove rebuilds the region.
		/// </summary>
		private bool fFirst  = true;
		/// <summary>
		/// Press point in this panel's client coordinates; timer1_Tick opens the spotlight menu
		/// there.
		/// </summary>
		private Point ptScreen = new Point();

		private OnScreenShadeClose OnScreenShadeClosing;
		private OnSpotLightClose   OnSpotLightClosing;

		[DllImport("user32.dll", SetLastError = true)]
		internal static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);
		[DllImport("user32.dll", SetLastError = true)]
		internal static extern IntPtr GetDesktopWindow();
		[DllImport("user32.dll", SetLastError = true)]
		internal static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);

		/// <summary>
		/// Sequential layout matches the Win32 RECT of four ints, so GetWindowRect can fill it by
		/// reference.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
			public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;			
		} 

		public void SetScreenShadeCloseDelegate(OnScreenShadeClose func)
		{
			OnScreenShadeClosing = func;
		}

		public void SetSpotLightCloseDelegate(OnSpotLightClose func)
		{
			OnSpotLightClosing = func;
		}

		/// <summary>
		/// Only stores the mode, board count and width here; sizing and building the board handles
		/// wait for HandleCreated, because they need the desktop rectangle.
		/// </summary>
		public ScreenShade(bool fScreenOrSpot,int nIndexBoard,int nCountBoard,int width)
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();
			// User painting with double buffering, and painting only in WM_PAINT, keeps the
			// repeated redraws during drags from flickering; Selectable lets the panel take focus.
			this.SetStyle(ControlStyles.ResizeRedraw, true); 
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.Selectable, true);		

			m_nIndexBoard  = nIndexBoard;
			m_nCountBoard  = nCountBoard;
			m_width		   = width;
			fScreenShadeOrSpotLight = fScreenOrSpot;
			
			pictureBox_Left.Location  = new Point(0,300);
			pictureBox_Right.Location = new Point(942,300);


		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenShade));
			this.pictureTop			= new System.Windows.Forms.PictureBox();
			this.pictureBottom		= new System.Windows.Forms.PictureBox();
			this.pictureBox_Left	= new System.Windows.Forms.PictureBox();
			this.pictureBox_Right	= new System.Windows.Forms.PictureBox();
			this.pictureBox_Close	= new System.Windows.Forms.PictureBox();
			this.pictureBox_SpotLight = new System.Windows.Forms.PictureBox();
			this.contextMenu_SpotLight = new System.Windows.Forms.ContextMenu();
			this.menuItem_SpotLight = new System.Windows.Forms.MenuItem();
			this.timer1				= new System.Windows.Forms.Timer(this.components);

			this.menuItem_Opacity		= new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_20		= new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_50		= new System.Windows.Forms.MenuItem();
			this.menuItem_Opacity_80		= new System.Windows.Forms.MenuItem();


			((System.ComponentModel.ISupportInitialize)(this.pictureTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBottom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Left)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Right)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Close)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_SpotLight)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureTop
			// 
			this.pictureTop.Anchor = ((System.Windows.Forms.AnchorStyles.Top));		
			this.pictureTop.BackColor = System.Drawing.Color.Transparent;
			this.pictureTop.Image = ((System.Drawing.Image)(resources.GetObject("pictureTop.Image")));
			this.pictureTop.Location = new System.Drawing.Point(207, 91);
			this.pictureTop.Name = "pictureTop";
			this.pictureTop.Size = new System.Drawing.Size(100, 50);
			this.pictureTop.TabIndex = 0;
			this.pictureTop.TabStop = false;
			// 
			// pictureBottom
			// 			
			this.pictureBottom.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom));
			this.pictureBottom.Location = new System.Drawing.Point(155, 17);
			this.pictureBottom.Name = "pictureBottom";
			this.pictureBottom.Size = new System.Drawing.Size(200, 58);
			this.pictureBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBottom.TabIndex = 1;
			this.pictureBottom.TabStop = false;
			this.pictureBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseDown);
			this.pictureBottom.MouseEnter += new System.EventHandler(this.pictureBox_Bottom_MouseEnter);
			this.pictureBottom.MouseLeave += new System.EventHandler(this.pictureBox_Bottom_MouseLeave);
			this.pictureBottom.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseMove);
			this.pictureBottom.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseUp);
			// 
			// pictureBox_Left
			// 
			this.pictureBox_Left.Anchor = ((System.Windows.Forms.AnchorStyles.Left));
			this.pictureBox_Left.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Left.Image")));
			this.pictureBox_Left.Location = new System.Drawing.Point(0, 0);
			this.pictureBox_Left.Name = "pictureBox_Left";
			this.pictureBox_Left.Size = new System.Drawing.Size(58, 200);
			this.pictureBox_Left.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_Left.TabIndex = 2;
			this.pictureBox_Left.TabStop = false;
			this.pictureBox_Left.Click += new System.EventHandler(this.pictureBox_Left_Click);
			this.pictureBox_Left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Left_MouseDown);
			this.pictureBox_Left.MouseEnter += new System.EventHandler(this.pictureBox_Left_MouseEnter);
			this.pictureBox_Left.MouseLeave += new System.EventHandler(this.pictureBox_Left_MouseLeave);
			this.pictureBox_Left.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Left_MouseMove);
			this.pictureBox_Left.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Left_MouseUp);
			// 
			// pictureBox_Right
			// 
			this.pictureBox_Right.Anchor = ((System.Windows.Forms.AnchorStyles.Right));
			this.pictureBox_Right.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Right.Image")));
			this.pictureBox_Right.Location = new System.Drawing.Point(0, 0);
			this.pictureBox_Right.Name = "pictureBox_Right";
			this.pictureBox_Right.Size = new System.Drawing.Size(58, 200);
			this.pictureBox_Right.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_Right.TabIndex = 3;
			this.pictureBox_Right.TabStop = false;
			this.pictureBox_Right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Right_MouseDown);
			this.pictureBox_Right.MouseEnter += new System.EventHandler(this.pictureBox_Right_MouseEnter);
			this.pictureBox_Right.MouseLeave += new System.EventHandler(this.pictureBox_Right_MouseLeave);
			this.pictureBox_Right.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Right_MouseMove);
			this.pictureBox_Right.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Right_MouseUp);
			// 
			// pictureBox_Close
			// 
			this.pictureBox_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox_Close.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Close.Image")));
			this.pictureBox_Close.Location = new System.Drawing.Point(17, 17);
			this.pictureBox_Close.Name = "pictureBox_Close";
			this.pictureBox_Close.Size = new System.Drawing.Size(31, 32);
			this.pictureBox_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_Close.TabIndex = 0;
			this.pictureBox_Close.TabStop = false;
			this.pictureBox_Close.Click += new System.EventHandler(this.pictureBox_Close_Click);
			this.pictureBox_Close.MouseEnter += new System.EventHandler(this.pictureBox_Close_MouseEnter);
			this.pictureBox_Close.MouseLeave += new System.EventHandler(this.pictureBox_Close_MouseLeave);
			// 
			// pictureBox_SpotLight
			// 
			this.pictureBox_SpotLight.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_SpotLight.Image")));
			this.pictureBox_SpotLight.Location = new System.Drawing.Point(17, 54);
			this.pictureBox_SpotLight.Name = "pictureBox_SpotLight";
			this.pictureBox_SpotLight.Size = new System.Drawing.Size(86, 80);
			this.pictureBox_SpotLight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_SpotLight.TabIndex = 0;
			this.pictureBox_SpotLight.TabStop = false;
			this.pictureBox_SpotLight.Click += new System.EventHandler(this.pictureBox_SpotLight_Click);
			// 
			// contextMenu_SpotLight
			// 
			this.contextMenu_SpotLight.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { menuItem_SpotLight});
			// 
			// menuItem_SpotLight
			// 
			this.menuItem_SpotLight.Index = 0;
			this.menuItem_SpotLight.Text =  "退出";
			this.menuItem_SpotLight.Click += new System.EventHandler(this.OnSpotLightExit);
			// 
			// menuItem_Opacity
			// 
			this.menuItem_Opacity.Index = -1;
			this.menuItem_Opacity.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItem_Opacity_20,this.menuItem_Opacity_50,this.menuItem_Opacity_80});
			this.menuItem_Opacity.Text = "透明度";
			// 
			// menuItem_Opacity_20
			// 
			this.menuItem_Opacity_20.Index = 0;
			this.menuItem_Opacity_20.Text = "20%";
			this.menuItem_Opacity_20.Click += new System.EventHandler(this.menuItem_Opacity_20_Click);
			// 
			// menuItem_Opacity_50
			// 
			this.menuItem_Opacity_50.Index = 1;
			this.menuItem_Opacity_50.Text = "50%";
			this.menuItem_Opacity_50.Click += new System.EventHandler(this.menuItem_Opacity_50_Click);
			// 
			// menuItem_Opacity_80
			// 
			this.menuItem_Opacity_80.Index = 2;
			this.menuItem_Opacity_80.Text = "80%";
			this.menuItem_Opacity_80.Click += new System.EventHandler(this.menuItem_Opacity_80_Click);
			// 
			// timer1
			// 
			timer1.Interval = 800;
			timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// ScreenShade
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.pictureBox_Close,																		  
																				  this.pictureBox_Right,
																		  this.pictureBox_Left,
																		  this.pictureBox_SpotLight
																		  });
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Size = new System.Drawing.Size(1000, 800);


			this.HandleCreated += new System.EventHandler(this.ScreenShade_HandleCreated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScreenShade_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenShade_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScreenShade_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ScreenShade_MouseUp);
			this.Resize += new System.EventHandler(this.ScreenShade_Resize);
			((System.ComponentModel.ISupportInitialize)(this.pictureTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBottom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Left)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Right)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_Close)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_SpotLight)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs once the window handle exists. The localized menu texts replace the designer texts
		/// first, and then the panel takes its size from the desktop.
		/// </summary>
		private void ScreenShade_HandleCreated(object sender, System.EventArgs e)
		{
			SwitchResource();
			GetWindowRect(GetDesktopWindow(),ref rect);	
			// Gives a width of exactly m_width measured back from the desktop's right edge. For
			// example, a desktop from 0 to 1920 with m_width 1000 gives left 920 and a width of
			// 1000.
			rect.left +=(rect.right - rect.left - m_width);

			this.Size = new Size(rect.right - rect.left,rect.bottom - rect.top);
			if (fScreenShadeOrSpotLight)
			{
				this.BackColor = System.Drawing.Color.FromArgb(153,153,153);
				pictureBox_SpotLight.Visible = false;
				pictureBox_Close.Visible = true;
				this.BackColor = System.Drawing.Color.FromArgb(153,153,153);
				pictureBox_SpotLight.Visible = false;
				if (m_nCountBoard>0)
				{
					// Each board gets an equal slice of the width. With a width of 1000 and two
					// boards, each slice is 500, and the handles land at x = 150 and x = 650,
					// centring a 200-wide image in each slice.
					int nWidBoard		= (rect.right - rect.left) / m_nCountBoard;
					
					// Layout is suspended while the handle pairs are added and is resumed after
					// the loop.
					this.SuspendLayout();		

					ResourceManager resources = new System.Resources.ResourceManager(typeof(ScreenShade));

					for (int i=0;i<m_nCountBoard;i++)
					{
						pictureBoxTop[i]			= new System.Windows.Forms.PictureBox();
						pictureBoxTop[i].Anchor		= ((System.Windows.Forms.AnchorStyles.Top));		
						pictureBoxTop[i].BackColor	= System.Drawing.Color.Transparent;
						pictureBoxTop[i].Image		= ((System.Drawing.Image)(resources.GetObject("pictureBox_Top.Image")));
						pictureBoxTop[i].Location	= new System.Drawing.Point(nWidBoard * i+nWidBoard / 2 - 100, 0);
						pictureBoxTop[i].Name		= "pictureBox_Top";
						pictureBoxTop[i].Size		= new System.Drawing.Size(200, 58);
						pictureBoxTop[i].SizeMode	= System.Windows.Forms.PictureBoxSizeMode.AutoSize;
						pictureBoxTop[i].TabIndex	= 0;
						pictureBoxTop[i].TabStop	= false;
						pictureBoxTop[i].Visible	= true;
						this.pictureBoxTop[i].MouseEnter += new System.EventHandler(this.pictureBox_Top_MouseEnter);
						this.pictureBoxTop[i].MouseUp	+= new System.Windows.Forms.MouseEventHandler(this.pictureBox_Top_MouseUp);
						this.pictureBoxTop[i].MouseMove	+= new System.Windows.Forms.MouseEventHandler(this.pictureBox_Top_MouseMove);
						this.pictureBoxTop[i].MouseLeave+= new System.EventHandler(this.pictureBox_Top_MouseLeave);
						this.pictureBoxTop[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Top_MouseDown);

						pictureBoxBottom[i]				= new System.Windows.Forms.PictureBox();
						pictureBoxBottom[i].Anchor		= ((System.Windows.Forms.AnchorStyles.Bottom));
						pictureBoxBottom[i].BackColor	= System.Drawing.Color.Transparent;
						pictureBoxBottom[i].Image		= ((System.Drawing.Image)(resources.GetObject("pictureBox_Bottom.Image")));
						// Puts the bottom handle flush with the panel's lower edge, at the panel's
						// height minus the 58-pixel handle height.
						pictureBoxBottom[i].Location	= new System.Drawing.Point(nWidBoard * i + nWidBoard / 2 - 100, this.Height - 58);
						pictureBoxBottom[i].Name		= "pictureBox_Top";
						pictureBoxBottom[i].Size		= new System.Drawing.Size(200, 58);
						pictureBoxBottom[i].SizeMode	= System.Windows.Forms.PictureBoxSizeMode.AutoSize;
						pictureBoxBottom[i].TabIndex	= 0;
						pictureBoxBottom[i].TabStop		= false;
						pictureBoxBottom[i].Visible		= true;
						this.pictureBoxBottom[i].MouseEnter += new System.EventHandler(this.pictureBox_Bottom_MouseEnter);
						this.pictureBoxBottom[i].MouseUp	+= new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseUp);
						this.pictureBoxBottom[i].MouseMove	+= new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseMove);
						this.pictureBoxBottom[i].MouseLeave	+= new System.EventHandler(this.pictureBox_Bottom_MouseLeave);
						this.pictureBoxBottom[i].MouseDown	+= new System.Windows.Forms.MouseEventHandler(this.pictureBox_Bottom_MouseDown);

						this.Controls.AddRange(new System.Windows.Forms.Control[] {
						pictureBoxTop[i],
						pictureBoxBottom[i]});
					}

					this.ResumeLayout();
				}
			}
			else
			{
				// Spotlight mode: the side handles are hidden, so only the close image and the
				// spotlight image stay on the dark panel.
				this.BackColor = System.Drawing.SystemColors.InfoText;
				pictureBox_Left.Visible = false;
				pictureBox_Right.Visible = false;
				pictureBox_Close.Visible = true;
			}
		}

		private void pictureBox_Left_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Menu exit fires the spotlight callback before the shade callback; either one may be
		/// unset.
		/// </summary>
		private void OnSpotLightExit(object sender, System.EventArgs e)
		{			
			if (OnSpotLightClosing != null)
				OnSpotLightClosing();
			if (OnScreenShadeClosing != null)
				OnScreenShadeClosing();
		}

	

		/// <summary>
		/// Fires the same two callbacks as the menu exit, but with the shade callback first.
		/// </summary>
		private void pictureBox_Close_Click(object sender, System.EventArgs e)
		{					
			if (OnScreenShadeClosing != null)
				OnScreenShadeClosing();
			if (OnSpotLightClosing != null)
				OnSpotLightClosing();
		}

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


		private void pictureBox_Top_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			fStartScreenShade = true;
			ptPrev = new Point(e.X,e.Y);
		}

		private void pictureBox_Top_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			fStartScreenShade = false;			
		}

		/// <summary>
		/// Dragging the top handle moves the top edge while the bottom edge stays fixed, because
		/// Top and Height change by the same amount in opposite directions.
		/// </summary>
		private void pictureBox_Top_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (fStartScreenShade)
			{
				int nDelta = e.Y - ptPrev.Y;
				// A move that would lift the top above zero is dropped entirely, not shortened.
				if (this.Top + nDelta < 0)
				{
					nDelta = 0;
				}
				// Moves of four pixels or less are ignored. Shrinking must leave more than 100
				// pixels of height; growing upward has no such check.
				if (Math.Abs(nDelta) > 4)
				{
					if (nDelta > 0)
					{
						// Example: with Top 0 and Height 800, a 10-pixel drag down gives Top 10
						// and Height 790.
						if (this.Height - nDelta > 100)
						{
							this.Height -= nDelta;
							this.Top += nDelta;
						}
					}
					else
					{
						this.Top += nDelta;
						this.Height -= nDelta;
					}
				}
			}			
		}

		private void pictureBox_Bottom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{						
			fStartScreenShade = true;
			ptPrev = new Point(e.X,e.Y);
		}

		private void pictureBox_Bottom_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			fStartScreenShade = false;
		}

		/// <summary>
		/// Moves only the bottom edge, needing more than 100 pixels of height and at most
		/// rect.bottom for the edge.
		/// </summary>
		private void pictureBox_Bottom_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (fStartScreenShade)
			{
			int nDelta = e.Y - ptPrev.Y;
			if (Math.Abs(nDelta) > 4)
			{
				if (this.Height + nDelta > 100)
				{
					// Example: with Top 100, Height 900 and rect.bottom 1080, a +100 drag would
					// reach 1100, so Height becomes 980.
					if (this.Top + this.Height + nDelta > rect.bottom)
						this.Height = rect.bottom- this.Top;
					else
					this.Height += nDelta;
				}				
			}	
			}
		}

		private void pictureBox_Left_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			fStartScreenShade = true;
			ptPrev = new Point(e.X,e.Y);
		}

		private void pictureBox_Left_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			fStartScreenShade = false;			
		}

		/// <summary>
		/// Moves the left edge while keeping the right edge fixed, then repaints the left handle's
		/// image stretched to the box's size.
		/// </summary>
		private void pictureBox_Left_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (fStartScreenShade)
			{
				int nDelta = e.X - ptPrev.X;
				// As with the top handle, a move past zero is discarded rather than clamped.
				if (this.Left + nDelta < 0)
				{
					nDelta = 0;
				}
				if (Math.Abs(nDelta) > 4)
				{
					if (Math.Abs(nDelta) > 4)
					{
						// SetBounds changes Left and Width in one call, so the right edge, Left
						// plus Width, stays where it was.
						if (this.Width - nDelta > 100)
							this.SetBounds(this.Left+nDelta,this.Top,this.Width-nDelta,this.Height);
					}				
				}	

				M_map_bufferpic_Left = (System.Drawing.Bitmap)pictureBox_Left.Image;
	
				System.Drawing.Graphics myGraphicsleft = pictureBox_Left.CreateGraphics();  
				myGraphicsleft.DrawImage(M_map_bufferpic_Left, new Rectangle(0, 0, pictureBox_Left.Width, pictureBox_Left.Height));
				myGraphicsleft.Dispose();
			}		
		}


		private void pictureBox_Right_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			fStartScreenShade = true;
			ptPrev = new Point(e.X,e.Y);
		}

		private void pictureBox_Right_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			fStartScreenShade = false;	
		}

		/// <summary>
		/// Moves the right edge, keeping at least 100 pixels of width and stopping 30 pixels short
		/// of rect.right.
		/// </summary>
		private void pictureBox_Right_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			if (fStartScreenShade)
			{
				
			int nDelta = e.X - ptPrev.X;
			
			if (Math.Abs(nDelta) > 4)
			{
				if (this.Width + nDelta > 100)
				{
					// Example: with Left 0, Width 1800 and rect.right 1920, a +200 drag would
					// reach 2000, so Width becomes 1890.
					if (this.Left + this.Width + nDelta > rect.right-30)
						this.Width = rect.right-this.Left-30;
					else
						this.Width += nDelta;
				}
				M_map_bufferpic_Right = (System.Drawing.Bitmap)pictureBox_Right.Image;

				using (System.Drawing.Graphics myGraphicsright = pictureBox_Right.CreateGraphics())
				myGraphicsright.DrawImage(M_map_bufferpic_Right, new Rectangle(0, 0, pictureBox_Right.Width, pictureBox_Right.Height));				

			}
			}			
		}

		/// <summary>
		/// Shade mode paints nothing extra. In spotlight mode, the first paint cuts the circular
		/// hole, and every paint draws a ring around it.
		/// </summary>
		private void ScreenShade_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (fScreenShadeOrSpotLight == true) 
				return;
			if (fFirst)
			{
				fFirst = false;
				System.Drawing.Region rgn = new Region(this.ClientRectangle);
				System.Drawing.Drawing2D.GraphicsPath pth = new System.Drawing.Drawing2D.GraphicsPath();
				System.Drawing.Graphics g = Graphics.FromHwnd(this.Handle);
				
				pth.AddEllipse(nLeftSpotLight, nTopSpotLight, nLenSpotLight, nLenSpotLight);
				rgn.Exclude(pth);
				
				// The region is the client area minus the ellipse, so the panel neither draws nor
				// takes mouse input inside the circle. Win32 keeps the handle returned by GetHrgn
				// once SetWindowRgn succeeds, so only the managed Region is disposed.
				SetWindowRgn(this.Handle,rgn.GetHrgn(g),true);
				pth.Dispose();				
				rgn.Dispose();

				// Puts the spotlight image at the lower-right corner of the circle's bounding
				// square.
				pictureBox_SpotLight.Location = new Point(nLeftSpotLight+nLenSpotLight, nTopSpotLight + nLenSpotLight);
				g.Dispose();
			}

			// The 6-pixel pen is centred on an ellipse 3 pixels outside the circle, so the ring
			// covers the band from the circle's edge to 6 pixels beyond it.
			using (Pen pen = new Pen(Color.FromArgb(0,0,153),6))
			e.Graphics.DrawEllipse(pen,
				nLeftSpotLight-3, nTopSpotLight-3, nLenSpotLight + 6, nLenSpotLight + 6);	
		}

		/// <summary>
		/// A press starts the 800 ms timer; if no move or release stops it first, the tick opens
		/// the spotlight menu at the press point.
		/// </summary>
		private void ScreenShade_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			timer1.Start();
			fMoveSpotLight	= true;					
			ptPrev = new Point(e.X, e.Y);

			ptScreen.X = e.X;
			ptScreen.Y = e.Y;
		}

		private void ScreenShade_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			timer1.Stop();
			fMoveSpotLight	= false;
		}

		/// <summary>
		/// Any move stops the pending menu timer. Without a press, the move only sets the cursor;
		/// with a press, the Hand cursor resizes the circle and any other cursor moves it.
		/// </summary>
		private void ScreenShade_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			timer1.Stop();
			if (fScreenShadeOrSpotLight==true)
				return;
			if (!fMoveSpotLight)
			{
				Point ptDelta = new Point(e.X - (nLeftSpotLight + nLenSpotLight / 2), 
					e.Y - (nTopSpotLight + nLenSpotLight / 2));
				double dDelta = Math.Sqrt(ptDelta.X * ptDelta.X + ptDelta.Y * ptDelta.Y);
				// Hand marks points within the radius plus four pixels of the centre. Because the
				// circle itself is cut out of the region, in practice that is a thin band along
				// the rim.
				if (dDelta <= nLenSpotLight / 2 + 4)
				{
					this.Cursor = Cursors.Hand;
				}
				else
				{
					this.Cursor = Cursors.Default;
				}
				return;
			}
			int nDeltaX = e.X - ptPrev.X;
			int nDeltaY = e.Y - ptPrev.Y;
			if ((Math.Abs(nDeltaX) > 0) || (Math.Abs(nDeltaY) > 0))
			{
				if (this.Cursor == Cursors.Hand)
				{
					// Resizing stops once the diameter has shrunk to five pixels or less.
					if (nLenSpotLight <= 5) return;
					{
						Point ptDelta = new Point(e.X - (nLeftSpotLight + nLenSpotLight / 2), 
							e.Y - (nTopSpotLight + nLenSpotLight / 2));
						Point ptPrevDelta = new Point(ptPrev.X-(nLeftSpotLight + nLenSpotLight / 2),
							ptPrev.Y-(nTopSpotLight + nLenSpotLight / 2));
						int nDistance = (int) Math.Sqrt((double)(ptDelta.X * ptDelta.X + ptDelta.Y * ptDelta.Y));
						int nDistancePrev = (int) Math.Sqrt((double)(ptPrevDelta.X * ptPrevDelta.X + ptPrevDelta.Y * ptPrevDelta.Y));
						// The diameter grows by the change in distance from the centre, and left
						// and top shift back by half of it, so the centre stays put. Example:
						// going from 150 to 160 turns 100, 100, 300 into 95, 95, 310, and the
						// centre stays at 250.
						if (Math.Abs(nDistance - nDistancePrev) > 3)
						{
							nLeftSpotLight	-= (nDistance - nDistancePrev) / 2;
							nTopSpotLight   -= (nDistance - nDistancePrev) / 2;
							nLenSpotLight	+= nDistance - nDistancePrev;
							ptPrev.X = e.X;
							ptPrev.Y = e.Y;
						}
					}
				}
				else
				{
					ptPrev.X = e.X;
					ptPrev.Y = e.Y;
					// The parent is invalidated over the old circle's bounds before the circle
					// moves, so the area it leaves behind is redrawn.
					this.Parent.Invalidate(new Rectangle(nLeftSpotLight, nTopSpotLight, nLenSpotLight, nLenSpotLight));
					nLeftSpotLight	+= nDeltaX;
					nTopSpotLight	+= nDeltaY;
					// The clamps keep the centre inside the client area. Example: a 300 circle
					// dragged to left -200 is pulled back to -150.
					if (nLeftSpotLight		< -nLenSpotLight / 2)
					{
						nLeftSpotLight		= - nLenSpotLight / 2;
					}
					if (nTopSpotLight		< -nLenSpotLight / 2)
					{
						nTopSpotLight		= - nLenSpotLight / 2;
					}
					if (nLeftSpotLight + nLenSpotLight / 2		> this.ClientSize.Width)
					{
						nLeftSpotLight		= this.ClientSize.Width - nLenSpotLight / 2;
					}
					if (nTopSpotLight + nLenSpotLight / 2		> this.ClientSize.Height)
					{
						nTopSpotLight		= this.ClientSize.Height - nLenSpotLight / 2;
					}
				}

				// The hole is rebuilt at the new position or size, in the same way as on the first
				// paint, and then the panel and the parent are redrawn.
				System.Drawing.Region rgn = new Region(this.ClientRectangle);
				System.Drawing.Drawing2D.GraphicsPath pth = new System.Drawing.Drawing2D.GraphicsPath();
				System.Drawing.Graphics g = Graphics.FromHwnd(this.Handle);
				
				pth.AddEllipse(nLeftSpotLight, nTopSpotLight, nLenSpotLight, nLenSpotLight);
				rgn.Exclude(pth);
				
				SetWindowRgn(this.Handle,rgn.GetHrgn(g),true);
				g.Dispose();
				this.Refresh();
				this.Parent.Refresh();				
				pth.Dispose();				
				rgn.Dispose();

				pictureBox_SpotLight.Location = new Point(nLeftSpotLight+nLenSpotLight, nTopSpotLight + nLenSpotLight);
				// Blocks the UI thread for 10 ms after each update, which spaces out successive
				// region rebuilds.
				Thread.Sleep(10);
			}
		}

		private void contextMenu_SpotLight_Popup(object sender, System.EventArgs e)
		{	
		}

		/// <summary>
		/// Opens the exit menu just inside the lower-right corner of the spotlight image.
		/// </summary>
		private void pictureBox_SpotLight_Click(object sender, System.EventArgs e)
		{
			Point pt = pictureBox_SpotLight.Location;
			pt.Offset(pictureBox_SpotLight.Width - 5, pictureBox_SpotLight.Height-10);
			contextMenu_SpotLight.Show(this,pt);
		}

		private void ScreenShade_Resize(object sender, System.EventArgs e)
		{
			// Right minus Left equals Width, so the close image sits at the panel's lower-right
			// corner whatever its anchor says.
			pictureBox_Close.Left = this.Right  - this.Left - pictureBox_Close.Width;
			pictureBox_Close.Top = this.Bottom  - this.Top  - pictureBox_Close.Height;
		}

		private void menuItem_Opacity_20_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem_Opacity_50_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItem_Opacity_80_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Replaces the designer's fixed menu texts with strings looked up in the shared
		/// MainForm.resource.
		/// </summary>
		private void SwitchResource()
		{
			this.menuItem_SpotLight.Text = 
				MainForm.resource.GetString("traymenu_Exit.Text");			
			this.menuItem_Opacity.Text = 
				MainForm.resource.GetString("book_property_general_fillopacity");			
		}

		/// <summary>
		/// Opens the menu at the press point when the button stays down without moving for a full
		/// timer interval; the tick does not stop the timer itself.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			contextMenu_SpotLight.Show(this,ptScreen);
		}

		
	}
}
