/*
 * Hosts a borderless, always-on-top toolbar of five 30-pixel image buttons that another process
 * drives through custom window messages, with WndProc toggling Opacity between 0 and 1 instead of
 * showing or hiding the form. When its handle is created the form writes that handle to HKCU, and
 * each button click reads the companion's handle (MainWnd) back from the registry and posts a
 * message to it. Back, Next and Exit also take the running PowerPoint instance through COM, step
 * or end the slide show, and release the reference at once. Opacity doubles as shared state, and
 * some handlers act only when it is 1. A timer repeatedly raises the window while on-top mode is
 * active.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace OfficeTool
{
	/// <summary>
	/// Opacity 1 versus 0 is the toolbar's visible state, and the button handlers test it instead
	/// of Visible.
	/// </summary>
	public class OfficeTools : System.Windows.Forms.Form
	{

		/// <summary>
		/// PostMessage queues the message and returns at once, so the clicks never wait for the
		/// companion to handle it.
		/// </summary>
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd,int Msg,uint wParam,uint lParam);

		[DllImport("User32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public static extern uint SendMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);

		private System.Windows.Forms.ImageList toolsImage;
		private System.Windows.Forms.Timer timer_OnTop;
        public System.Windows.Forms.Button btn_Back;
		public System.Windows.Forms.Button btn_Save;
		public System.Windows.Forms.Button btn_Next;
		public System.Windows.Forms.Button btn_Exit;
		public System.Windows.Forms.Button btn_Move;
		public Microsoft.Office.Interop.PowerPoint.Application appPPT;
		public Microsoft.Office.Interop.Word.Application appWord;
		public Microsoft.Office.Interop.Excel.Application appExcel;
		/// <summary>
		/// Handle of the companion window, read again from HKCU on every click instead of being
		/// cached.
		/// </summary>
		IntPtr m_hWndTraceTool;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Called by the on-top timer to raise the window above the one currently in front.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "BringWindowToTop", ExactSpelling = true, SetLastError = true)]
		internal static extern bool BringWindowToTop(IntPtr hWnd);

		/// <summary>
		/// True only between a MouseDown and a MouseUp on btn_Move; a MouseMove while it is false
		/// does nothing.
		/// </summary>
		private bool m_bStartToMove=false;
		/// <summary>
		/// Cursor position inside btn_Move at the moment of the press, kept as the drag anchor.
		/// </summary>
		private Point m_ptPrevPoint = new Point(0,0);

		public OfficeTools()
		{
			InitializeComponent();
			
			btn_Save = new Button();
			btn_Back = new Button();
			btn_Exit = new Button();
			btn_Move = new Button();
			btn_Next = new Button();

            // All buttons share one ImageList, and each ImageIndex below picks its icon from that
            // strip.
            btn_Back.ImageList = this.toolsImage;
            btn_Save.ImageList = this.toolsImage;
            btn_Next.ImageList = this.toolsImage;
            btn_Exit.ImageList = this.toolsImage;
            btn_Move.ImageList = this.toolsImage;

            btn_Back.ImageAlign = ContentAlignment.MiddleCenter;
            btn_Save.ImageAlign = ContentAlignment.MiddleCenter;
            btn_Next.ImageAlign = ContentAlignment.MiddleCenter;
            btn_Exit.ImageAlign = ContentAlignment.MiddleCenter;
            btn_Move.ImageAlign = ContentAlignment.MiddleCenter;

            btn_Back.ImageIndex = 1;
            btn_Save.ImageIndex = 2;
            btn_Next.ImageIndex = 0;
            btn_Exit.ImageIndex = 3;
            btn_Move.ImageIndex = 4;

            int BTN_WIDTH = 30;
            int BTN_HEIGHT = 30;

            btn_Back.Size = new Size(BTN_WIDTH, BTN_HEIGHT);
            btn_Save.Size = new Size(BTN_WIDTH, BTN_HEIGHT);
            btn_Next.Size = new Size(BTN_WIDTH, BTN_HEIGHT);
            btn_Exit.Size = new Size(BTN_WIDTH, BTN_HEIGHT);
            btn_Move.Size = new Size(BTN_WIDTH, BTN_HEIGHT);

            // Buttons sit side by side at x = 0, 30, 60, 90 and 120, giving 150 pixels, the same
            // as the designer's ClientSize width.
            btn_Back.Location = new Point(0 * BTN_WIDTH, 0);
            btn_Save.Location = new Point(1 * BTN_WIDTH, 0);
            btn_Next.Location = new Point(2 * BTN_WIDTH, 0);
            btn_Exit.Location = new Point(3 * BTN_WIDTH, 0);
            btn_Move.Location = new Point(4 * BTN_WIDTH, 0);
			
			this.Controls.AddRange(new Button[] { this.btn_Back, this.btn_Save, this.btn_Next, this.btn_Exit, this.btn_Move });
			
			btn_Back.Click += new EventHandler(btn_Back_Click);
			btn_Save.Click += new EventHandler(btn_Save_Click);
			btn_Next.Click += new EventHandler(btn_Next_Click);
			btn_Exit.Click += new EventHandler(btn_Exit_Click);
			btn_Move.MouseDown += new MouseEventHandler(btn_Move_MouseDown);
			btn_Move.MouseMove += new MouseEventHandler(btn_Move_MouseMove);
			btn_Move.MouseUp +=new MouseEventHandler(btn_Move_MouseUp);
			
			// Writing the handle on HandleCreated makes it available before Load runs.
			this.HandleCreated += new System.EventHandler(this.OfficeTools_HandleCreated);
		}

		public OfficeTools(Form owner) : this()
		{
			Owner = owner;
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new OfficeTools());
		}

		protected override CreateParams CreateParams
		{
			get 
			{
				CreateParams cparams = base.CreateParams;
				// CS_NOCLOSE turns off Close on the window menu of every window of this class.
				cparams.ClassStyle = cparams.ClassStyle | NativeConstants.CS_NOCLOSE; 
				return cparams; 
			}
		}


		private void OfficeTools_HandleCreated(object sender, System.EventArgs e)
		{
			// Starting at Opacity 0 keeps the bar invisible until a show message arrives.
			Opacity = 0;
			RegistryKey rkSetting;
			 try
			{
				rkSetting= Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
				// The handle is saved as a 32-bit integer under OfficeToolHWND so that another
				// process can address messages to this window.
				rkSetting.SetValue("OfficeToolHWND", Handle.ToInt32());
				rkSetting.Close();	
			}
			catch(System.Security.SecurityException ex)
			{
				// Only a SecurityException is caught; any other registry failure is not handled
				// here.
				MessageBox.Show(ex.Message);
			}
		}

		private void OfficeTools_Load(object sender, System.EventArgs e)
		{
			// Repeats the HandleCreated step and writes the same value again.
			Opacity = 0;
			RegistryKey rkSetting;
			 try
			{
				rkSetting= Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
				rkSetting.SetValue("OfficeToolHWND", Handle.ToInt32());
				rkSetting.Close();				
			}
			catch(System.Security.SecurityException ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btn_Move_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartToMove=false;
		}

		private void btn_Move_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{   
			if(m_bStartToMove)
			{
				// The delta works without updating the anchor because the button moves with the
				// form. Example: press at (10,12), move to (15,12): the form moves 5 px right, and
				// the cursor is back at (10,12) relative to the button.
				int di_x=e.X-m_ptPrevPoint.X;
				int di_y=e.Y-m_ptPrevPoint.Y;
				this.Left+=di_x;
				this.Top+=di_y;
			}
		}

		private void btn_Move_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			m_bStartToMove=true;
			m_ptPrevPoint.X=e.X;
			m_ptPrevPoint.Y=e.Y;
		}

		private void btn_Exit_Click(object sender, System.EventArgs e)
		{
			Microsoft.Office.Interop.PowerPoint.SlideShowWindow oSSWind;

			try
			{ 
				// PowerPoint is touched only while the bar is shown.
				if(Opacity==1)
				{
                    // GetActiveObject returns the running PowerPoint instance and throws if none
                    // is running, which sends control to the catch below.
                    appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
					if (appPPT != null)
					{
						oSSWind = appPPT.ActivePresentation.SlideShowWindow;
						oSSWind.View.Exit();
						// The COM reference is released and cleared on each use, so every click
						// gets a fresh one.
						Marshal.ReleaseComObject(this.appPPT);
						this.appPPT = null;
					}
				}
			}
			catch(Exception )
			{
				if (appPPT != null)
				{
					Marshal.ReleaseComObject(this.appPPT);
					this.appPPT = null;
				}
			}
			// The companion is notified and the bar hidden even when ending the show failed.
			RegistryKey rkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really\Tools");
			// MainWnd must hold an integer value, because it is unboxed with an int cast before
			// becoming an IntPtr.
			m_hWndTraceTool=(System.IntPtr)(int)rkey.GetValue("MainWnd");
			rkey.Close();
			PostMessage(m_hWndTraceTool,NativeConstants.WM_PLAY_END,5,0);
			Opacity = 0;
		}

		private void btn_Next_Click(object sender, System.EventArgs e)
		{
			RegistryKey rkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really\Tools");
			m_hWndTraceTool=(System.IntPtr)(int)rkey.GetValue("MainWnd");
			rkey.Close();
			// The message is posted before the slide change is tried, so it is sent even when no
			// slide show is running.
			PostMessage(m_hWndTraceTool,NativeConstants.WM_PLAY_END,5,0);
         
			try
			{
                appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
                appPPT.ActivePresentation.SlideShowWindow.View.Next();
				// Activating the slide show window after the step returns focus to the show.
				appPPT.ActivePresentation.SlideShowWindow.Activate();
				Marshal.ReleaseComObject(this.appPPT);
				this.appPPT = null;
			}
			catch(Exception )
			{
				if (appPPT != null)
				{
					Marshal.ReleaseComObject(this.appPPT);
					this.appPPT = null;
				}
			}
		}
      

		private void btn_Save_Click(object sender, System.EventArgs e)
		{
			RegistryKey rkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really\Tools");
			m_hWndTraceTool=(System.IntPtr)(int)rkey.GetValue("MainWnd");
			rkey.Close();
			// Save only notifies the companion and does not touch Office itself.
			PostMessage(m_hWndTraceTool,NativeConstants.WM_PLAY_ACCEPTCHANGES,0,0);
		}

		private void btn_Back_Click(object sender, System.EventArgs e)
		{
			RegistryKey rkey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really\Tools");
			m_hWndTraceTool=(System.IntPtr)(int)rkey.GetValue("MainWnd");
			rkey.Close();
			PostMessage(m_hWndTraceTool,NativeConstants.WM_PLAY_END,5,0);
			if(Opacity==1)
			{
				try
				{
                    appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application"); 
					appPPT.ActivePresentation.SlideShowWindow.View.Previous();
					appPPT.ActivePresentation.SlideShowWindow.Activate();
					Marshal.ReleaseComObject(this.appPPT);
					this.appPPT = null;
				}
				catch(Exception )
				{
					if (appPPT != null)
					{
						Marshal.ReleaseComObject(this.appPPT);
						this.appPPT = null;
					}
				}
			}
		}
           
		/// <summary>
		/// The custom message numbers in NativeConstants must match the ones the companion sends.
		/// Every case falls through to base.WndProc except the two early returns.
		/// </summary>
		protected override void WndProc(ref Message m) 
		{
			switch(m.Msg)
			{
				case NativeConstants.PPT_TOOL_SHOW:         
                    Opacity = 1;
					btn_Back.Enabled = true;
					btn_Next.Enabled = true;
                    btn_Exit.Enabled = true;
					// Width 153 is set on every show, so the bar is that wide whatever its width
					// was before.
					this.Width = 153;
					this.BringToFront();
					break;
               
				case NativeConstants.PPT_TOOL_HIDE:            
					Opacity = 0;
                    if (appPPT == null)
                    {
                        // Returning here skips base.WndProc for this message.
                        return;
                    }
                    Marshal.ReleaseComObject(this.appPPT);
                    this.appPPT = null;
					break;
			
				case NativeConstants.WM_POWERPOINT_SHOW:  
					Opacity = 1;
					btn_Back.Enabled = true;
					btn_Next.Enabled = true;
					btn_Exit.Enabled = true;
					this.Width = 153;
					this.BringToFront();
					break;
			
				case NativeConstants.WM_POWERPOINT_HIDE:                
					Opacity = 0;
					break;
			
				case NativeConstants.WM_ENV_POWERPOINT:   
					Opacity = 1;
					btn_Back.Enabled = true;
					btn_Next.Enabled = true;
					btn_Exit.Enabled = true;
					this.Width = 153;
					this.BringToFront();
					break;

				case NativeConstants.WORD_TOOL_SHOW:	
					// Every Word path in this class clears appWord in its finally block, so this
					// test passes after any earlier Word message.
					if(appWord == null)
					{
						try
						{
							appWord = (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");              
							appWord.ShowStartupDialog = false;
							appWord.Activate();
							// Pauses 100 ms between activating Word and setting its option.
							Thread.Sleep(100);
							appWord.Options.AutoCreateNewDrawings = false;
						}
						catch(Exception){}
						finally
						{
							if(appWord != null)
							{
								Marshal.ReleaseComObject(this.appWord);
							}
							appWord = null;
						}
						
						Opacity = 1;
						// With Word, only Save and Move stay enabled, because the slide buttons
						// apply to PowerPoint alone.
						btn_Back.Enabled = false;
						btn_Next.Enabled = false;
						btn_Exit.Enabled = false;
						this.Width = 153;
						this.BringToFront();
					}
					break;
               
				case NativeConstants.WORD_TOOL_HIDE:            
					Opacity = 0;
					if(appWord == null)
					{
						return;
					}
					if(appWord != null)
					{
						Marshal.ReleaseComObject(this.appWord);
					}
					appWord = null;
					break;
			
				case NativeConstants.WM_WORD_SHOW:      
					try
					{
                        appWord = (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");
						appWord.Activate();
						appWord.ShowStartupDialog = false;
						appWord.Options.AutoCreateNewDrawings =false; 
					}
					catch(Exception ){}
					finally
					{
						if(appWord != null)
						{
							Marshal.ReleaseComObject(this.appWord);
						}
						appWord = null;
					}
					
					Opacity = 1;
					btn_Back.Enabled = false;
					btn_Next.Enabled = false;
					btn_Exit.Enabled = false;
					this.Width = 153;
					this.BringToFront();
					break;
			
				case NativeConstants.WM_WORD_HIDE:                
					Opacity = 0;
					break;
			
				case NativeConstants.WM_ENV_WORD:   
					try
					{   						
						appWord = (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");              
						appWord.ShowStartupDialog = false;
						appWord.Options.AutoCreateNewDrawings = false;					
					}
					catch(Exception ){}
					finally
					{
						if(appWord != null)
						{
							Marshal.ReleaseComObject(this.appWord);
						}
						appWord = null;
					}
					
					Opacity = 1;
					btn_Back.Enabled = false;
					btn_Next.Enabled = false;
					btn_Exit.Enabled = false;
					this.Width = 153;
					this.BringToFront();
					break;
			
				case NativeConstants.WM_ONTOP_START:                
					// On-top mode starts only when the form is Visible; Opacity alone does not
					// decide this.
					if (this.Visible)
					{ 
						Opacity = 1;
						this.BringToFront();
						// The timer keeps raising the window on every tick until WM_ONTOP_CLOSE
						// stops it.
						timer_OnTop.Start();
					}
					break;
			
				case NativeConstants.WM_ONTOP_END:                
					// This hides the bar but leaves the timer running.
					Opacity = 0;
					this.Refresh();
					break;
			
				case NativeConstants.WM_ONTOP_CLOSE:             
					timer_OnTop.Stop();
					break;
			  
				default:                  
					break;
			}
			base.WndProc(ref m);
		}

		private void timer_OnTop_Tick(object sender, System.EventArgs e)
		{
			// Each tick raises the window again, at the timer's Interval, so other windows do not
			// stay in front of it.
			BringWindowToTop(this.Handle);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the ImageList and the Timer, so disposing it frees both.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

        /// <summary>
        /// Builds the image strip from the form's resources, wires the timer's Tick, and sets up a
        /// 150×32 borderless, top-most form that has no taskbar entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = (System.ComponentModel.ComponentResourceManager)(new System.ComponentModel.ComponentResourceManager(typeof(OfficeTools)));
            this.toolsImage = new ImageList(this.components);
            this.timer_OnTop = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // toolsImage
            // 
            this.toolsImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolsImage.ImageStream")));
            this.toolsImage.TransparentColor = System.Drawing.Color.Transparent;
            this.toolsImage.Images.SetKeyName(0, "");
            this.toolsImage.Images.SetKeyName(1, "");
            this.toolsImage.Images.SetKeyName(2, "");
            this.toolsImage.Images.SetKeyName(3, "");
            this.toolsImage.Images.SetKeyName(4, "");
            this.toolsImage.Images.SetKeyName(5, "");
            // 
            // timer_OnTop
            // 
            this.timer_OnTop.Tick += new System.EventHandler(this.timer_OnTop_Tick);
            // 
            // OfficeTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(150, 32);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "OfficeTools";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "OfficeTools";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OfficeTools_Load);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Message and style numbers shared with the companion process; changing any value breaks the
    /// message exchange on that side.
    /// </summary>
    class NativeConstants {		
        public const int CS_NOCLOSE = 0x0200;

        #region//Message

        /// <summary>
        /// Posted by Back, Next and Exit with wParam 5.
        /// </summary>
        public const int WM_PLAY_END = 1124;
        public const int WM_PLAY_ACCEPTCHANGES = 6024;//接受更改


        public const int PPT_TOOL_SHOW = 2064;
        public const int PPT_TOOL_HIDE = 2065;
        public const int WM_POWERPOINT_SHOW = 2066;
        public const int WM_POWERPOINT_HIDE = 2067;
        public const int WM_ENV_POWERPOINT	= 2068;


        public const int WORD_TOOL_SHOW	= 3064;
        public const int WORD_TOOL_HIDE	= 3065;
        public const int WM_WORD_SHOW= 3066;
        public const int WM_WORD_HIDE = 3067;
        public const int WM_ENV_WORD = 3068;


        /// <summary>
        /// These three messages start on-top mode, hide the bar, and stop the timer.
        /// </summary>
        public const int WM_ONTOP_START = 5064;
        public const int WM_ONTOP_END = 5065;
        public const int WM_ONTOP_CLOSE = 5066;
        #endregion

    }
}
