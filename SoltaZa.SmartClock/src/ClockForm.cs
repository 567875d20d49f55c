/*
 * Shows an analog clock as a borderless, see-through window that the user drags with the mouse and
 * controls through a right-click menu. A one-second timer calls Draw, which paints the current
 * skin's face and rotated hands into a new bitmap, and SetBits hands that bitmap to the layered
 * window. Skin menu clicks only swap currentResource, so a new skin shows on the next tick. Menu
 * captions come from a ResourceManager picked by a language index read from the current user's
 * registry, once in the constructor and again when the window handle is created.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Reflection;
using Microsoft.Win32;

namespace SoltaZa.SmartClock
{
	public class ClockForm : System.Windows.Forms.Form
	{
		#region  Attributes
		/// <summary>
		/// Looks up skins by menu caption; stays null when the constructor gets no manager.
		/// </summary>
		SkinManager skinManager = null;
		/// <summary>
		/// Images that Draw paints on every tick; replacing it is all a skin change needs.
		/// </summary>
		SkinResource currentResource;
        /// <summary>
        /// Caption source for the active language; SwitchLanguage releases it before replacing it.
        /// </summary>
        ResourceManager resource = null;
        /// <summary>
        /// Holds the name of the last skin in the list, which SwitchResource may swap for a
        /// localized string.
        /// </summary>
        String m_sSkinNames = null;
		/// <summary>
		/// Drag state: true between a mouse press and its release on the form.
		/// </summary>
		private bool mouseDown=false;
		/// <summary>
		/// Cursor position in client coordinates at the moment the press started.
		/// </summary>
		private System.Drawing.Point oldPoint=new Point(0,0);
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem menuItemShowTime;
		private System.Windows.Forms.ToolStripMenuItem menuItemSkin;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem menuItemExit;
		private System.Windows.Forms.ToolStripMenuItem menuItemDefaultSkin;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem menuItemOnTop;
		private ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemDigitalClock;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCountTime;
        private System.Windows.Forms.ToolStripMenuItem MenuItemTiming;
		#endregion

		/// <summary>
		/// Builds the menu, hooks drag and handle events, and adds one skin-menu entry per skin in
		/// sm. Every run starts on the default skin, because currentResource is set only after the
		/// loop.
		/// </summary>
		public ClockForm(SkinManager sm)
		{
			InitializeComponent();
			this.MouseDown += new MouseEventHandler(cMouseDown);
			this.MouseUp += new MouseEventHandler(cMouseUp);
			this.MouseMove+=new MouseEventHandler(cMouseMove);
            // OnHandleCreated raises this event, so language captions are applied again once the
            // window exists.
            this.HandleCreated += new EventHandler(ClockForm_HandleCreated);
			
			// 初始化皮肤列表
			if( sm!= null)
			{
				this.skinManager = sm;
			    foreach(SkinResource sr in sm.SkinList)
				{
                    this.m_sSkinNames = sr.Name;

                    RegistryKey hkcu;

                    // CreateSubKey opens the per-user key, or creates it if it is absent.
                    hkcu = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");


                    // GetValue returns null when no language was saved, and then the designer
                    // captions stay. A saved value must be a DWORD for the (int) unboxing to
                    // succeed.
                    object o = hkcu.GetValue("language"); 
                    hkcu.Close();
                    if (o != null)
                    {
                        SwitchLanguage((int)o);
                    }
					// 向菜单项添加动态数据
					menuItemSkin.DropDownItems.Add(sr.Name,sr.BackgroundImage,new EventHandler(this.onCustomerSkinClick));
				}
			}
			this.currentResource = SkinResource.GetDefault();
		}


        private void ClockForm_HandleCreated(object sender, EventArgs e)
        {
            RegistryKey hkcu;

            hkcu = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
            

            object o = hkcu.GetValue("language");
            hkcu.Close();
            if (o != null)
            {
                SwitchLanguage((int)o);
            }
        }

        /// <summary>
        /// Loads the resource set for a language index and relabels the menu. Indexes below 0 or
        /// above 20 become 2. An index inside that range that matches no case changes no captions.
        /// </summary>
        private void SwitchLanguage(int index)
        {
            if (resource != null)
            {
                resource.ReleaseAllResources();
            }
            if (index < 0 || index > 20)
            {
                index = 2;
            }
            switch (index)
            {
                case (int)Enums.language.Chinese:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-CHS", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.ChinaT:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-CHT", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.English:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-ENG", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Russian:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-RUS", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.German:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-DUT", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Turkish:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-TUR", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Arabic:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-ARA", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Dutch:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-GER", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Hungarian:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-HUN", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Korean:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-KOR", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Italian:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-ITA", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Spanish:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-SPA", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Portugese:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-POR", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Japan:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-JPN", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Polish:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-POL", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Sweden:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-SWE", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Spanish_ESS:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-SPA-COL", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.France:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-FRA", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Greek:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-GRK", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Spanish_LACCN:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-SPA-CHILE", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
                case (int)Enums.language.Estonia:
                    resource = new ResourceManager("SoltaZa.SmartClock.UI-zh-EST", Assembly.GetExecutingAssembly());
                    SwitchResource();
                    break;
            }
        }
        /// <summary>
        /// Needs resource to be set, so it is only called from the branches of SwitchLanguage. Only
        /// the fixed menu items are relabelled; skin entries added at run time keep their skin
        /// names.
        /// </summary>
        private void SwitchResource()
        {
            this.menuItemShowTime.Text = resource.GetString("traceclock_menuItemShowTime_text");
            this.menuItemSkin.Text = resource.GetString("traceclock_menuItemSkin_text");
            this.menuItemDefaultSkin.Text = resource.GetString("traceclock_menuItemDefaultSkin_text");
            this.menuItemOnTop.Text = resource.GetString("traceclock_menuItemOnTop_text");
            this.menuItemExit.Text = resource.GetString("traceclock_menuItemExit_text");
            if (this.m_sSkinNames == "Flower")
            {
                this.m_sSkinNames = resource.GetString("traceclock_menuItemSkin_Flawer");
            }
            else if (this.m_sSkinNames == "Modern")
            {
                this.m_sSkinNames = resource.GetString("traceclock_menuItemSkin\u001F_Modern"); ;
            }
            else if (this.m_sSkinNames == "Trad")
            {
                this.m_sSkinNames = resource.GetString("traceclock_menuItemSkin\u001F_Trad");
            }
        }

		/// <summary>
		/// Adds the cursor's offset from the press point to the form's position. Because the form
		/// moves with the cursor, the press point stays valid. For example, a press at (10,10)
		/// followed by a move to (15,12) shifts the form by (5,2), and the cursor is back at
		/// (10,10) in client coordinates.
		/// </summary>
		private void cMouseMove(object sender, MouseEventArgs e)
		{
			if(mouseDown) 
			{
				this.Left += e.X-oldPoint.X;
				this.Top += e.Y-oldPoint.Y;
			}

		}
		private void cMouseUp(object sender, MouseEventArgs e)
		{
			mouseDown=false;
		}
		private void cMouseDown(object sender, MouseEventArgs e)
		{
			oldPoint=e.Location;
			mouseDown=true;
		}

		/// <summary>
		/// Sets the paint styles before the base call, and the base call raises HandleCreated, so
		/// the language handler runs after the styles are in place.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e) 
		{
			InitializeStyles();
			base.OnHandleCreated(e);
		}

		/// <summary>
		/// Adds the layered extended style when the handle is created. UpdateLayeredWindow in
		/// SetBits depends on this style.
		/// </summary>
		protected override CreateParams CreateParams 
		{
			get{
				CreateParams cp=base.CreateParams;
				cp.ExStyle |= Win32.WS_EX_LAYERED;
				return cp;
			}
		}
		
		private void InitializeStyles() {
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);			
			this.UpdateStyles();
		}

		/// <summary>
		/// Copies the background image into a bitmap of the form's size and gives it to the window
		/// with per-pixel alpha. It returns without drawing if the copy's pixel format has no alpha
		/// channel.
		/// </summary>
		public void SetBits()
		{
			if(this.BackgroundImage != null) 
			{
				Image imgMem = new Bitmap(this.BackgroundImage,this.Width,this.Height);
				if (!Image.IsCanonicalPixelFormat(imgMem.PixelFormat) || !Image.IsAlphaPixelFormat(imgMem.PixelFormat))
				{
					imgMem.Dispose();
					return;
				}

				IntPtr oldBits = IntPtr.Zero;
				IntPtr screenDC = Win32.GetDC(IntPtr.Zero);
				IntPtr hBitmap = IntPtr.Zero;
				IntPtr memDc = Win32.CreateCompatibleDC(screenDC);

				try 
				{
                    Win32.Point topLoc = new Win32.Point(this.Left, this.Top);
                    Win32.Size bitMapSize = new Win32.Size(this.Width, this.Height);
                    Win32.BLENDFUNCTION blendFunc = new Win32.BLENDFUNCTION();
                    Win32.Point srcLoc = new Win32.Point(0, 0);

					// Pixels with no colour of their own take the fully transparent colour passed
					// here.
					hBitmap = ((Bitmap)imgMem).GetHbitmap(Color.FromArgb(0));
					oldBits = Win32.SelectObject(memDc, hBitmap);

					blendFunc.BlendOp = Win32.AC_SRC_OVER;
					blendFunc.SourceConstantAlpha = 255;
					blendFunc.AlphaFormat = Win32.AC_SRC_ALPHA;
					blendFunc.BlendFlags = 0;

					// Places the window at the form's screen position and size. The image is used
					// as given: SourceConstantAlpha 255 adds no extra fading, and ULW_ALPHA uses
					// each pixel's own alpha.
					Win32.UpdateLayeredWindow(this.Handle, screenDC, ref topLoc, ref bitMapSize, memDc, ref srcLoc, 0, ref blendFunc, Win32.ULW_ALPHA);
				}
				finally
				{
          // The old object is selected back into the memory DC before the bitmap is deleted,
          // because GDI does not free a bitmap that is still selected. The DCs are freed even when
          // the update throws.
          if (hBitmap != IntPtr.Zero)
					{
						Win32.SelectObject(memDc, oldBits);
						Win32.DeleteObject(hBitmap);
					}

					Win32.ReleaseDC(IntPtr.Zero, screenDC);
					Win32.DeleteDC(memDc);
					imgMem.Dispose();
				}
			}
		}

		/// <summary>
		/// Paints the face, then each hand rotated about the form's centre, then the centre dot,
		/// and finally calls SetBits. Each rotation is undone with its negative angle, so every
		/// hand starts from the same unrotated frame centred on the form.
		/// </summary>
		public void Draw()
		{
			int hour,minute,second;
			hour = DateTime.Now.Hour;
			minute = DateTime.Now.Minute;
			second = DateTime.Now.Second;

			// A fresh, fully transparent ARGB bitmap is made on each tick, so nothing from the
			// last frame remains.
			Image oldImage = this.BackgroundImage;
			this.BackgroundImage=new Bitmap(this.Width,this.Height);
			if (oldImage != null)
				oldImage.Dispose();

			Graphics g=Graphics.FromImage(this.BackgroundImage);
						
			// 绘制背景
            g.DrawImage(currentResource.BackgroundImage, 0, 0, currentResource.BackgroundImage.Width, currentResource.BackgroundImage.Height);

			// Moves the origin to the centre, so the hands, drawn offset by half their size, turn
			// about the middle of the form.
			g.TranslateTransform(this.Width/2f,this.Height/2f);

			// 绘制 时针
			g.RotateTransform(30*hour+30*((float)minute/60));
			g.DrawImage(currentResource.HourPointerImage,-currentResource.HourPointerImage.Width/2,
				-currentResource.HourPointerImage.Height/2,
				currentResource.HourPointerImage.Width,
				currentResource.HourPointerImage.Height);

			// 恢复状态
			g.RotateTransform(-30*hour-30*((float)minute/60));
			
			// 绘制 分针
			g.RotateTransform(360*((float)minute/60));
			g.DrawImage(currentResource.MinutePointerImage,-currentResource.MinutePointerImage.Width/2,
				-currentResource.MinutePointerImage.Height/2,
				currentResource.MinutePointerImage.Width,
				currentResource.MinutePointerImage.Height);			
           // 恢复状态
			g.RotateTransform(-360*((float)minute/60));

			// 绘制 秒针
			g.RotateTransform(second*360/60); 
			g.DrawImage(currentResource.SecondPointerImage,-currentResource.SecondPointerImage.Width/2,
				-currentResource.SecondPointerImage.Height/2,
				currentResource.SecondPointerImage.Width,
				currentResource.SecondPointerImage.Height);
			// 恢复状态
			g.RotateTransform(-second*360/60); 

			// 绘制镶钉
			g.DrawImage(currentResource.DotImage,-currentResource.DotImage.Width/2,
				-currentResource.DotImage.Height/2,
				currentResource.DotImage.Width,
				currentResource.DotImage.Height);

			// Returns the origin to the top-left before the frame is handed to SetBits.
			g.TranslateTransform(-this.Width/2f,-this.Height/2f);
			g.Dispose();
			
			this.SetBits();

		}

		/// <summary>
		/// Runs once per second while timer1 is enabled; the view handlers stop it when they hide
		/// this form.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			this.Draw();
		}

		private void menuItemShowTime_Click(object sender, System.EventArgs e)
		{
            MessageBox.Show("The time is now : " + System.DateTime.Now.ToString(), "TRACEBook", MessageBoxButtons.OK);
		}



		/// <summary>
		/// Like the other skin handlers, it only swaps the resource, so the change shows on the
		/// next tick.
		/// </summary>
		private void menuItemDefaultSkin_Click(object sender, System.EventArgs e)
		{
			this.currentResource=SkinResource.GetDefault();
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}


        // 响应动态添加的事件
		public void onCustomerSkinClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ToolStripMenuItem menuItemSkin=sender as System.Windows.Forms.ToolStripMenuItem;
			string strHandler=menuItemSkin.Text;
			SkinResource sr=this.skinManager.GetResource(strHandler);
			if(sr==null)
				sr=SkinResource.GetDefault();

			this.currentResource=sr;
		}

		/// <summary>
		/// CheckOnClick has already flipped the Checked state by the time Click runs, so TopMost
		/// follows the new state.
		/// </summary>
		private void menuItemOnTop_Click(object sender, System.EventArgs e)
		{
			this.TopMost=menuItemOnTop.Checked;
		}

        /// <summary>
        /// Hides this clock and stops its redraws, then shows the digital view at the same screen
        /// position on top of other windows.
        /// </summary>
        private void menuItemDigitalClock_Click(object sender, EventArgs e)
        {
            DigitalClock digitalClock = new DigitalClock();
            timer1.Enabled = false;
            this.Visible = false;
            digitalClock.Show();
            digitalClock.Location = Location;
            digitalClock.TopMost = true;
        }

        /// <summary>
        /// Same hand-over as the digital view, but to a CountTime form.
        /// </summary>
        private void MenuItemCountTime_Click(object sender, EventArgs e)
        {
            CountTime ct = new CountTime();
            timer1.Enabled = false;
            this.Visible = false;
            ct.Show();
            ct.Location = Location;
            ct.TopMost = true;
        }

        /// <summary>
        /// Same hand-over again, to a Timing form.
        /// </summary>
        private void MenuItemTiming_Click(object sender, EventArgs e)
        {
            Timing timing = new Timing();
            timer1.Enabled = false;
            this.Visible = false;
            timing.Show();
            timing.Location = Location;
            timing.TopMost = true;
        }




		#region Component Designer generated code
		/// <summary>
		/// components owns the timer and the context menu, so disposing it stops the ticks and
		/// frees the menu.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates the timer enabled with a 1000 ms interval, so the first Draw comes about one
		/// second after construction. It also builds the context menu and sets up a 130 by 130
		/// borderless form with no taskbar button.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemShowTime = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDigitalClock = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCountTime = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemTiming = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDefaultSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemOnTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemShowTime,
            this.menuItemDigitalClock,
            this.MenuItemCountTime,
            this.MenuItemTiming,
            this.menuItemSkin,
            this.toolStripMenuItem1,
            this.menuItemOnTop,
            this.toolStripSeparator1,
            this.menuItemExit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(177, 192);
            // 
            // menuItemShowTime
            // 
            this.menuItemShowTime.Image = global::SoltaZa.SmartClock.Properties.Resources.clock_small;
            this.menuItemShowTime.Name = "menuItemShowTime";
            this.menuItemShowTime.Size = new System.Drawing.Size(176, 22);
            this.menuItemShowTime.Text = "ShowRealTime(&R)";
            this.menuItemShowTime.Click += new System.EventHandler(this.menuItemShowTime_Click);
            // 
            // menuItemDigitalClock
            // 
            this.menuItemDigitalClock.Name = "menuItemDigitalClock";
            this.menuItemDigitalClock.ShowShortcutKeys = false;
            this.menuItemDigitalClock.Size = new System.Drawing.Size(176, 22);
            this.menuItemDigitalClock.Text = "Digital Clock";
            this.menuItemDigitalClock.Visible = false;
            this.menuItemDigitalClock.Click += new System.EventHandler(this.menuItemDigitalClock_Click);
            // 
            // MenuItemCountTime
            // 
            this.MenuItemCountTime.Name = "MenuItemCountTime";
            this.MenuItemCountTime.ShowShortcutKeys = false;
            this.MenuItemCountTime.Size = new System.Drawing.Size(176, 22);
            this.MenuItemCountTime.Text = "Count Time";
            this.MenuItemCountTime.Visible = false;
            this.MenuItemCountTime.Click += new System.EventHandler(this.MenuItemCountTime_Click);
            // 
            // MenuItemTiming
            // 
            this.MenuItemTiming.Name = "MenuItemTiming";
            this.MenuItemTiming.ShowShortcutKeys = false;
            this.MenuItemTiming.Size = new System.Drawing.Size(176, 22);
            this.MenuItemTiming.Text = "Timing";
            this.MenuItemTiming.Visible = false;
            this.MenuItemTiming.Click += new System.EventHandler(this.MenuItemTiming_Click);
            // 
            // menuItemSkin
            // 
            this.menuItemSkin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemDefaultSkin,
            this.toolStripMenuItem2});
            this.menuItemSkin.Image = global::SoltaZa.SmartClock.Properties.Resources.draw_small;
            this.menuItemSkin.Name = "menuItemSkin";
            this.menuItemSkin.Size = new System.Drawing.Size(176, 22);
            this.menuItemSkin.Text = "ChangeSkin(&C)";
            // 
            // menuItemDefaultSkin
            // 
            this.menuItemDefaultSkin.Image = global::SoltaZa.SmartClock.Properties.Resources.clock_small;
            this.menuItemDefaultSkin.Name = "menuItemDefaultSkin";
            this.menuItemDefaultSkin.Size = new System.Drawing.Size(117, 22);
            this.menuItemDefaultSkin.Text = "Default";
            this.menuItemDefaultSkin.Click += new System.EventHandler(this.menuItemDefaultSkin_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(114, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(173, 6);
            // 
            // menuItemOnTop
            // 
            this.menuItemOnTop.CheckOnClick = true;
            this.menuItemOnTop.Name = "menuItemOnTop";
            this.menuItemOnTop.Size = new System.Drawing.Size(176, 22);
            this.menuItemOnTop.Text = "OnTop(&O)";
            this.menuItemOnTop.Click += new System.EventHandler(this.menuItemOnTop_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(173, 6);
            // 
            // menuItemExit
            // 
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Size = new System.Drawing.Size(176, 22);
            this.menuItemExit.Text = "Exit(&X)";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // ClockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(130, 130);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ClockForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
