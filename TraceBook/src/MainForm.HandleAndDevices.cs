/*
 * Probes for attached devices through native calls, sets up the toolbox tabs and the UI language
 * once the window handle exists, and announces the window to other processes through a posted
 * message and the registry. MainForm_HandleCreated does this setup once, guarded by fRegistered.
 * MainForm_HandleDestroyed posts the matching closing message only if that setup ran. The same
 * four-device check runs in the creation handler, on the first Paint and on each timer tick. Each
 * time it recomputes m_bMarking, which is true only when hardware checking is on and none of the
 * four devices answers. SwitchLanguage replaces the shared static ResourceManager and then calls
 * SwitchResource to relabel the UI.
 */
using System;
using System.Windows.Forms;
using ToolBoxLib;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Drawing;

namespace TraceBook
{
	/// <summary>
	///   主窗口
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form, FenmeNo.BBT.Client.UI.IMainForm
	{
		#region 全局变量

		/// <summary>
		///   BBT客户端标志位
		/// </summary>
		public bool m_bBBTflags = false;

		/// <summary>
		///   交通运输客户端标志位
		/// </summary>
		public bool m_bTrafficVersion = false;

		/// <summary>
		///   轨迹墨水显示区
		/// </summary>
		public TracePanel tracePanel = null;

		/// <summary>
		///   轨迹文档
		/// </summary>
		public TraceBookDoc traceBookDoc = null;

		/// <summary>
		///   ToolBox控件
		/// </summary>
		public ToolBoxLib.ToolBox toolBox = null;
		/// <summary>
		///   资源文件
		/// </summary>
		public static ResourceManager resource = null;

		#endregion

		#region 工具箱上提供的用来下载课件的按钮
		/// <summary>
		/// Image lists handed to the template, picture and thumbnail toolbox tabs in
		/// MainForm_HandleCreated; the thumbnail list is also used by the resources tab.
		/// </summary>
		public ImageList imageListToolBoxPic;
		public ImageList imageListToolBoxThumbnail;
		public ImageList imageListToolBoxTemple;
		/// <summary>
		/// Context menus attached to the template, picture and thumbnail tabs, in that order, when
		/// those tabs are added.
		/// </summary>
		private ContextMenu contextMenuC;
		private ContextMenu contextMenuP;
		private ContextMenu contextMenuT;
		#endregion
		/// <summary>
		/// Timer whose Tick handler re-runs device detection and switches the timer off again on
		/// every tick.
		/// </summary>
		private System.Windows.Forms.Timer timerDeviceState;
		private System.Windows.Forms.MenuItem menuItemChineseStorke;
		private System.Windows.Forms.ToolStripSplitButton tbDownSubject_new;
		#region 数据成员
		/// <summary>
		/// 是否连上硬件
		/// </summary>
		private bool fConnectedToHardWare = false;
		/// <summary>
		/// 是否连上手写板
		/// </summary>
		private bool fConnectedHanvonTabletPanel = false;
		/// <summary>
		/// 是否连上 New Dog
		/// </summary>
		private bool fConnectedNewDog = false;
		/// <summary>
		/// 是否连上 Labwe HP IDHP
		/// </summary>
		private bool m_bConnectedLabwe = false;
		/// <summary>
		/// 是否已经注册
		/// </summary>
		private bool fRegistered = false;
		/// <summary>
		/// Tick counter for timerDeviceState: it counts up to 10 and is then reset to 0.
		/// </summary>
		private int nLoopDeviceState = 0;
		#endregion

		#region 外部函数引用 DONE
		/// <summary>
		/// Win32 PostMessage, used to send message 0x469 to hMainWnd when this window's handle is
		/// created and destroyed.
		/// </summary>
		[DllImport("User32.dll", CharSet = CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);

		#region LabWe
		/// <summary>
		/// Native device probes; each returns true when its device is found, and the four results
		/// together decide m_bMarking.
		/// </summary>
		[DllImportAttribute("TraceMiscTools.dll", EntryPoint = "detectLabWe", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Ansi)]
		public static extern bool detectLabWe();
		#endregion
		#region HardWare System
		[DllImportAttribute("TraceMiscTools.dll", EntryPoint = "detectHardWare", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Ansi)]
		public static extern bool detectHardWare();
		#endregion
		#region TabletPanel
		[DllImportAttribute("TraceMiscTools.dll", EntryPoint = "detectHanvonTabletPanel", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Ansi)]
		public static extern bool detectHanvonTabletPanel();
		#endregion
		#region New Dog System
		[DllImportAttribute("TraceMiscTools.dll", EntryPoint = "detectNewDog", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Ansi)]
		internal static extern bool detectNewDog();
		#endregion
		#endregion Done

		#region 未知变量
		#endregion



		#region 静态变量

		#endregion

		/// <summary>
		/// The body runs only while fRegistered is false, so a recreated handle does not add the
		/// tabs or write the registry a second time; fRegistered becomes true at the end either
		/// way.
		/// </summary>
		private void MainForm_HandleCreated(object sender, EventArgs e)
		{
			if (!this.fRegistered)
			{
				this.fConnectedToHardWare = detectHardWare();
				this.fConnectedHanvonTabletPanel = detectHanvonTabletPanel();
				this.fConnectedNewDog = detectNewDog();
				this.m_bConnectedLabwe = detectLabWe();
				// m_bMarking is set only when hardware checking is enabled and all four probes
				// fail; finding any one device clears it. UpdateFeature then runs with the new
				// value.
				if (this.fDetectHardware && !this.fConnectedToHardWare && !this.fConnectedHanvonTabletPanel && !this.fConnectedNewDog && !this.m_bConnectedLabwe)
				{
					m_bMarking = true;
				}
				else
				{
					m_bMarking = false;
				}

				this.UpdateFeature();

				// Tabs are added in a fixed order: template, picture, thumbnail, resources, then
				// an extra tab only when m_bBBTflags is set.
				ToolBoxTab tabModelIBook = new ToolBoxTab();
				tabModelIBook.ImgList = imageListToolBoxTemple;
				tabModelIBook.ImgIndex = -1;
				tabModelIBook.button.Image = this.toolBox.pictureBox_templateTBT.Image;
				toolBox.AddTab(tabModelIBook, contextMenuC);

				ToolBoxTab tabPicIBook = new ToolBoxTab();
				tabPicIBook.ImgList = imageListToolBoxPic;
				tabPicIBook.ImgIndex = -1;
				tabPicIBook.button.Image = this.toolBox.pictureBox_picTBT.Image;
				toolBox.AddTab(tabPicIBook, contextMenuP);

				ToolBoxTab tabSysIBook = new ToolBoxTab();
				tabSysIBook.ImgList = imageListToolBoxThumbnail;
				tabSysIBook.ImgIndex = -1;
				tabSysIBook.button.Image = this.toolBox.pictureBox_thumbnailTBT.Image;
				toolBox.AddTab(tabSysIBook, contextMenuT);

				#region 初始化explorer相关的一些参数
				// CreateSubKey opens the current-user key, creating it if absent; the stored
				// language value is read here and, if missing, written further down.
				RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
				object language = key.GetValue("language");
				// The UI culture's LCID counts only when no language value is stored.
				int nlocalid = System.Globalization.CultureInfo.CurrentUICulture.LCID;

				ToolBoxTab resShow = new ToolBoxTab();
				resShow.ImgList = imageListToolBoxThumbnail;
				resShow.ImgIndex = -1;
				resShow.Caption = "Resoures";
				resShow.button.Image = this.toolBox.pictureBox_thumbnailTBT.Image;
				toolBox.AddTab(resShow, null);

				if (m_bBBTflags)
				{
					ToolBoxTab tabBBTIBook = new ToolBoxTab();
					toolBox.AddTab(tabBBTIBook, null);
				}
				toolBox.EndAllMovement();

				// A stored value of 0, or no stored value with UI LCID 4 or 2052, takes the first
				// branch; tab 3 is selected on every path.
				if ((language != null && Convert.ToInt32(language) == 0) || (language == null && (nlocalid == 4 || nlocalid == 2052)))
				{
					if (m_bBBTflags)
					{
						toolBox.SelectedTab = 3;
					}
					else
					{
						toolBox.SelectedTab = 3;
					}
				}
				else
				{
					toolBox.SelectedTab = 3;
				}

				toolBox.SetLeftOrRight(m_bDockLeft);
				toolBox.EnableOCR(m_bHasOCR);
				#endregion

				// A stored value is used as it is; SwitchLanguage turns anything outside 0 to 20
				// into 2.
				if (language != null)
				{    //如果该项存在，则取语言标志为el_language的值来初始化主框架的编程语言环境
					SwitchLanguage((Int32)language);
				}
				else
				{
					//如果该项不存在，则取当前操作系统的语言环境为主框架的编程语言环境
					//并且同时修改el_language的存在值.
					int localid = System.Globalization.CultureInfo.CurrentUICulture.LCID;

					// Maps the UI LCID to a SwitchLanguage index and then saves it, so later
					// starts read the stored value instead. Example: LCID 1031 gives index 7,
					// which loads the UI-zh-GER resources; an LCID not listed, such as 1050, falls
					// to the default index 2.
					Int32 flg = 2;
					switch (localid)
					{
						case 4:
						case 2052: { SwitchLanguage(0); flg = 0; break; }
						case 1028:
						case 3076:
						case 4100:
						case 5124:
						case 31748: { SwitchLanguage(1); flg = 1; break; }
						case 9:
						case 1033:
						case 2057:
						case 3081:
						case 4105:
						case 5129:
						case 6153:
						case 7177:
						case 8201:
						case 9225:
						case 10249:
						case 11273:
						case 12297:
						case 13321: { SwitchLanguage(2); flg = 2; break; }
						case 25:
						case 1049: { SwitchLanguage(3); flg = 3; break; }
						case 19:
						case 1043:
						case 2067: { SwitchLanguage(4); flg = 4; break; }
						case 31:
						case 1055: { SwitchLanguage(5); flg = 5; break; }
						case 1:
						case 1025:
						case 2049:
						case 3073:
						case 4097:
						case 6145:
						case 7169:
						case 8193:
						case 9217:
						case 10241:
						case 11265:
						case 12289:
						case 13313:
						case 14337:
						case 15361:
						case 16385: { SwitchLanguage(6); flg = 6; break; }
						case 7:
						case 1031:
						case 2055:
						case 3079:
						case 4103:
						case 5127: { SwitchLanguage(7); flg = 7; break; } //默认进入德语
						case 14:
						case 1038: { SwitchLanguage(8); flg = 8; break; }
						case 18:
						case 1042: { SwitchLanguage(9); flg = 9; break; }
						case 16:
						case 1040:
						case 2064: { SwitchLanguage(10); flg = 10; break; }
						case 10:
						case 2058:
						case 3082:
						case 4106:
						case 5130:
						case 6154:
						case 7178:
						case 8202:
						case 10250:
						case 11274:
						case 12298:
						case 14346:
						case 15370:
						case 16394:
						case 17418:
						case 18442:
						case 19466:
						case 20490: { SwitchLanguage(11); flg = 11; break; }
						case 22:
						case 1046:
						case 2070: { SwitchLanguage(12); flg = 12; break; }
						case 17:
						case 1041: { SwitchLanguage(13); flg = 13; break; }
						case 1045: { SwitchLanguage(14); flg = 14; break; }
						case 1053:
						case 2077: { SwitchLanguage(15); flg = 15; break; }
						case 9226: { SwitchLanguage(16); flg = 16; break; }
						case 12:
						case 1036:
						case 2060:
						case 3084:
						case 4108:
						case 5132:
						case 6156: { SwitchLanguage(17); flg = 17; break; }
						case 8:
						case 1032: { SwitchLanguage(18); flg = 18; break; }
						case 13322: { SwitchLanguage(19); flg = 19; break; }
						case 1061: { SwitchLanguage(20); flg = 20; break; }// 爱沙尼亚
						default: { SwitchLanguage(2); flg = 2; break; }
					}
					// Stored as an Int32 so that the (Int32) cast on the stored value succeeds on
					// the next start.
					key.SetValue("language", (Int32)flg);
				}
				key.Close();

				// Announces creation with wParam 100 and this window's handle as lParam;
				// MainForm_HandleDestroyed posts 101 with the same handle.
				PostMessage(hMainWnd, 0x469, 100, (uint)this.Handle.ToInt32());

				// Blocks the UI thread for 500 ms after posting, before the handle is written to
				// the registry.
				System.Threading.Thread.Sleep(500);

				// The window handle is written as a 32-bit HWND value under the TRACEBook subkey,
				// where another process can read it.
				key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\TRACEBook");	//在主注册表中创建本轨迹浏览器的子键
				key.SetValue("HWND", (Int32)(this.Handle));
				key.Close();
				if (m_bTrafficVersion)
				{
					key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\TRACEBook");	//在主注册表中创建本轨迹浏览器的子键
					key.SetValue("HWND", (Int32)(this.Handle));
					key.Close();
				}
			}
			fRegistered = true;
		}

		/// <summary>
		/// Stops the current page's animation if a document and page exist, then posts the closing
		/// notice only if the creation setup ran.
		/// </summary>
		private void MainForm_HandleDestroyed(object sender, EventArgs e)
		{
			if (this.traceBookDoc != null && this.traceBookDoc.m_svg != null)
			{
				this.traceBookDoc.m_svg.StopAnimatorImage();
			}
			if (fRegistered)
			{
				PostMessage(hMainWnd, 0x469, 101, (uint)this.Handle.ToInt32());
			}
		}

		#region 界面操作 DONE
		/// <summary>
		/// Index 0 shows the download-subject button and every other index hides it; the stroke
		/// menu item is made visible in both cases.
		/// </summary>
		private void SwitchLanguage(int index)
		{
			if (0 != index)
			{
				this.tbDownSubject_new.Visible = false;
				this.menuItemChineseStorke.Visible = true;
			}
			else
			{
				this.tbDownSubject_new.Visible = true;
				this.menuItemChineseStorke.Visible = true;
			}
			// The previous static ResourceManager releases its resource sets before it is
			// replaced.
			if (resource != null)
			{
				resource.ReleaseAllResources();
			}
			// Out-of-range indices fall back to 2, the UI-zh-ENG set, so a bad stored value still
			// loads a resource set.
			if (index < 0 || index > 20)
			{
				index = 2;
			}
			// Each index from 0 to 20 loads one embedded resource base name from this assembly
			// into the static resource and then calls SwitchResource.
			if (index == 0)
			{
				resource = new ResourceManager("TraceBook.UI-zh-CHS", Assembly.GetExecutingAssembly());

				this.SwitchResource();
			}
			else if (index == 1)
			{    //当切换到繁体中文时
				resource = new ResourceManager("TraceBook.UI-zh-CHT", Assembly.GetExecutingAssembly());

				this.SwitchResource();
			}
			else if (index == 2)
			{    //当切换到英语时
				resource = new ResourceManager("TraceBook.UI-zh-ENG", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 3)
			{    //当切换到俄语时
				resource = new ResourceManager("TraceBook.UI-zh-RUS", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 4)
			{    //当切换到荷兰语时
				resource = new ResourceManager("TraceBook.UI-zh-DUT", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 5)
			{    //当切换到土耳其语时
				resource = new ResourceManager("TraceBook.UI-zh-TUR", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 6)
			{    //当切换到阿拉伯语时
				resource = new ResourceManager("TraceBook.UI-zh-ARA", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 7)
			{    //当切换到德语时
				resource = new ResourceManager("TraceBook.UI-zh-GER", Assembly.GetExecutingAssembly());

				this.SwitchResource();
			}
			else if (index == 8)
			{    //当切换到匈牙利语时
				resource = new ResourceManager("TraceBook.UI-zh-HUN", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 9)
			{    //当切换到韩语时
				resource = new ResourceManager("TraceBook.UI-zh-KOR", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 10)
			{    //当切换到意大利语时
				resource = new ResourceManager("TraceBook.UI-zh-ITA", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 11)
			{    //当切换到西班牙语时
				resource = new ResourceManager("TraceBook.UI-zh-SPA", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 12)
			{    //当切换到葡萄牙语时
				resource = new ResourceManager("TraceBook.UI-zh-POR", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 13)
			{    //当切换到日语时
				resource = new ResourceManager("TraceBook.UI-zh-JPN", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 14)
			{    //当切换到波兰语时
				resource = new ResourceManager("TraceBook.UI-zh-POL", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 15)
			{    //当切换到瑞典语时
				resource = new ResourceManager("TraceBook.UI-zh-SWE", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 16)
			{    //当切换到西班牙语(哥伦比亚)时
				resource = new ResourceManager("TraceBook.UI-zh-SPA-COL", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 17)
			{    //当切换到法语时
				resource = new ResourceManager("TraceBook.UI-zh-FRA", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 18)
			{    //当切换到希腊语时
				resource = new ResourceManager("TraceBook.UI-zh-GRK", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 19)
			{    //当切换到西班牙语(智利)时
				resource = new ResourceManager("TraceBook.UI-zh-SPA-CHILE", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
			else if (index == 20)
			{    //当切换到爱沙尼亚语时
				resource = new ResourceManager("TraceBook.UI-zh-EST", Assembly.GetExecutingAssembly());

				this.SwitchResource();

			}
		}
		#endregion

		#region 成员函数
		/// <summary>
		/// Each tick switches the timer off before probing, so no further tick runs until other
		/// code enables it again. nLoopDeviceState counts from 0 to 10 and then wraps to 0.
		/// </summary>
		private void timerDeviceState_Tick(object sender, EventArgs e)			//定时器
		{
			if (this.nLoopDeviceState < 10)
			{
				this.nLoopDeviceState++;
			}
			else
			{
				this.nLoopDeviceState = 0;
				this.timerDeviceState.Enabled = false;
			}

			this.timerDeviceState.Enabled = false;
			this.fConnectedToHardWare = detectHardWare();
			this.fConnectedHanvonTabletPanel = detectHanvonTabletPanel();
			this.fConnectedNewDog = detectNewDog();
			this.m_bConnectedLabwe = detectLabWe();
			// tracePanel is refreshed only when m_bMarking actually changes, which avoids a
			// repaint on every tick; UpdateFeature runs on every tick.
			if (this.fDetectHardware && !this.fConnectedToHardWare && !this.fConnectedHanvonTabletPanel && !this.fConnectedNewDog && !this.m_bConnectedLabwe)
			{
				if (!m_bMarking)
				{
					m_bMarking = true;
					this.tracePanel.Refresh();
				}
			}
			else
			{
				if (m_bMarking)
				{
					m_bMarking = false;
					this.tracePanel.Refresh();
				}
			}
			this.UpdateFeature();
		}

		#endregion

		#region 界面初始化 DONE
		/// <summary>
		///   界面显示函数.只有在程序的主窗口显示出来之后(即Paint事件发生后)才触发.
		/// </summary>
		private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// fFirst limits this block to the first paint. It leaves the toolbox's full mode,
			// deletes book.cof from the startup folder while ignoring any error, hides the window
			// in the traffic version, and probes the devices again.
			if (fFirst)
			{
				try
				{
					this.toolBox.SetFullMode(false);
					System.IO.File.Delete(Application.StartupPath + "\\book.cof");
				}
				catch (Exception)
				{
				}

				if (m_bTrafficVersion)
				{
					this.Visible = false;		//设置交通运输客户端为不在主窗口显示出来
				}

				fFirst = false;

				// Same probe-and-mark rule as in MainForm_HandleCreated, repeated once the window
				// has painted.
				this.fConnectedToHardWare = detectHardWare();
				this.fConnectedHanvonTabletPanel = detectHanvonTabletPanel();
				this.fConnectedNewDog = detectNewDog();
				this.m_bConnectedLabwe = detectLabWe();
				if (fDetectHardware && !this.fConnectedToHardWare && !this.fConnectedHanvonTabletPanel && !this.fConnectedNewDog && !this.m_bConnectedLabwe)
				{
					m_bMarking = true;
				}
				else
				{
					m_bMarking = false;
				}
			}
		}
		#endregion
	}
}
