/*
 * Declares the state and native entry points of a Windows Forms form. The fields hold toolbar and
 * tray-menu controls, pen and cursor settings, and flags for which tools and input devices are
 * running or connected. Other fields hold window handles, positions and COM application objects
 * for PowerPoint, Word and Excel. The extern methods bind to user32, kernel32, gdi32, shell32 and
 * wintab32, and to TraceMiscTools.dll and MemShare.dll.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text;

namespace FloatTools
{
	public partial class FloatTools : System.Windows.Forms.Form
	{
		/// <summary>
		/// Message is a value type, so this field holds its own copy of a message's fields rather
		/// than a reference to one.
		/// </summary>
		private System.Windows.Forms.Message msgHotkey;
		private IntPtr m_hWndOfficeTools;
		/// <summary>
		/// These two flags start false explicitly. The bool fields without initializers also start
		/// false, because C# zeroes fields.
		/// </summary>
		private bool m_bPptFlags = false;
		private bool m_bWordFlags = false;
		public uint keyMsg;
		private bool m_bIsMultiPen;
		private string[] m_arrayTools;
		public System.Windows.Forms.ToolBar m_tbTop;
		private System.Windows.Forms.ImageList m_imgToolBar;
		private FreeBoardDoc m_docFreeBoard;
		public System.Windows.Forms.Cursor m_RubberCursor;
		public System.Windows.Forms.Cursor m_PenCursor;
		private int m_nCountOfPen;
		/// <summary>
		/// Allocating this array leaves every SortedList slot null, so each element must be
		/// assigned before it is used.
		/// </summary>
		private System.Collections.SortedList[] m_arrayPen;
		public int m_nWidthOfPen;
		private System.Drawing.Color m_colorPen;
		private System.Windows.Forms.NotifyIcon notifyIcon_TraceTool;
		private System.ComponentModel.IContainer components;
		public bool m_bReallyToQuit = false;
		public bool m_bScreenShadeStarted = false;
		public bool m_bSpotLightStarted = false;
		private bool m_bTraceBookStarted = false;
		private System.Windows.Forms.Timer m_timerDeviceState;
		/// <summary>
		/// Starts at 0 and is a uint, the same type that startWinTab and RegisterWindowMessage
		/// return.
		/// </summary>
		public uint m_msgWinTab = 0;
		/// <summary>
		/// Has no access modifier, so it is private like the fields marked private.
		/// </summary>
		bool m_bHardWareMimicry;
		/// <summary>
		/// Static, so one ResourceManager is shared by every FloatTools instance and is reachable
		/// without one; it is null until assigned.
		/// </summary>
		static public ResourceManager resource;

		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Button button_Close;
		private System.Windows.Forms.ImageList imageList1;
		private int m_areaFloatTools;
		private int m_maxWidthFloatTools;
		public bool m_bRecordTrack = false;
		/// <summary>
		/// Defaults to a single space rather than an empty string, so String.IsNullOrEmpty is false
		/// for it before any path is set.
		/// </summary>
		public string TrackFilePath = " ";
		System.Windows.Forms.ImageList m_imgToolBar1;
		public System.Windows.Forms.ToolStrip m_tbTop1;
		private System.Windows.Forms.ImageList imageList2;

		private bool m_bSupportPPTDraw;
		private bool prevState = false;
		private bool fStartConfigStarted = false;
		public ConfigPanel m_ConfigPanel;
		private bool m_bDrawScreenStarted = false;
		public bool m_bConfigPanelStarted = false;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_tracetools;
		private System.Windows.Forms.ToolStripMenuItem menuItem_TraceBook;
		private System.Windows.Forms.ToolStripMenuItem menuItem_ScreenKeyboard;
		private System.Windows.Forms.ToolStripMenuItem menuItem_FloatTools;
		private System.Windows.Forms.ToolStripMenuItem menuItem_VideoPlayer;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Recorder;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Tablet_Setting;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuItem_MouseRightButton;
		private System.Windows.Forms.ToolStripMenuItem menuItem_ControlPanel;
		private System.Windows.Forms.ToolStripMenuItem menuItem_SetPos;
		private System.Windows.Forms.ToolStripMenuItem menuItem_FenmeNoSetPos;
		private System.Windows.Forms.ToolStripMenuItem menuItem_WinTabSetPos;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Exit;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Tablet_SwfToExe;
		private System.Windows.Forms.ToolStripMenuItem menuItem_Tablet_BlackScreen;
		private System.Windows.Forms.ToolStripMenuItem zaiToolStripMenuItem;
		/// <summary>
		/// Starts at 0 until a command value is stored.
		/// </summary>
		private int _prevMsgCommand = 0;
		private bool fSendCmdToTraceBook = false;

		private OfficeTools m_frmOfficeTools;
		public int nLeftWord;
		public int nTopWord;
		public int nWidthWord;
		public int nHeightWord;
		private IntPtr hWordWnd;
		private IntPtr hWordMainWnd;
		public int nLeftExcel;
		public int nTopExcel;
		public int nWidthExcel;
		public int nHeightExcel;
		private IntPtr hExcelWnd;
		private IntPtr hExcelMainWnd;
		public int nExcelBorderX;
		public int nExcelBorderY;
		public int nOfficeOption;
		private int nTraceBook;
		private bool fBookStarted;
		private bool m_bOfficeFlags;
		/// <summary>
		/// Static, so every instance and any other class reads and writes the same value.
		/// </summary>
		public static HiKeyStruct hiKeyStruct;
		private System.Windows.Forms.ToolBarButton buttonSwitch;
		private bool m_bShowMenu;
		private bool m_bStartToMove;
		/// <summary>
		/// Point is a struct, so this starts at (0,0) rather than null.
		/// </summary>
		private System.Drawing.Point m_ptPrevMove;
		private int _prevIndex;
		/// <summary>
		/// These COM references stay null until assigned, so code using them has to handle null.
		/// </summary>
		public Microsoft.Office.Interop.PowerPoint.Application appPPT;
		public Microsoft.Office.Interop.Word.Application appWord;
		public Microsoft.Office.Interop.Excel.Application appExcel;
		private object rowCurrentExcel;
		private object colCurrentExcel;
		private System.Windows.Forms.ToolBarButton lastButton;
		private System.Windows.Forms.ToolStripButton lastButton1;
		private bool bLastPushed;
		private bool m_bEnableMultiPen;
		private bool m_bHaveDog;
		private bool m_bConnectedToWinTab;
		private bool m_bConnectedToPressurePanel;
		private bool m_bConnectedToWhiteBoard;
		private bool m_bConnectedToTabletPanel;
		private bool m_bConfigPressurePanel;
		private bool m_bInitialized;
		private int nLoopDeviceState;
		private bool fResizeTools;
		private System.Drawing.Point ptPrevResize;

		//hook dll functions
		[DllImport("user32", SetLastError=true)]public static extern bool
			RegisterHotKey(IntPtr hWnd, int id, KeyModifiers fsModifiers, Keys vk);
		/// <summary>
		/// UnregisterHotKey undoes a RegisterHotKey made with the same hWnd and id. RegisterHotKey
		/// returns false when another registration already owns the key combination, and
		/// SetLastError lets Marshal.GetLastWin32Error report the reason.
		/// </summary>
		[DllImport("user32", SetLastError=true)]public static extern bool
			UnregisterHotKey(IntPtr hWnd, int id);
		/// <summary>
		/// ExactSpelling makes the runtime look up exactly these export names, with no A or W
		/// suffix. SetLastError keeps the native error code for Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool
			startHotKey(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool
			stopHotKey();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool
			startSwapMouseButton(bool bTwiced);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]private static extern IntPtr
			getScreenBitmap(IntPtr hCaptureWnd, IntPtr hWndScreenShade, IntPtr hWndSpotLight);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool
			startMouseHook(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool 
			stopMouseHook();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool 
			startWindowMonitor(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool 
			stopWindowMonitor();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		public static extern IntPtr SetMultiPenMode(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool SetMultiPenTargetWnd(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern IntPtr IsMultiPenMode();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool startTraceBookMonitor(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool stopTraceBookMonitor(IntPtr hWnd);
		/// <summary>
		/// These imports leave out ExactSpelling. Under the default ANSI charset, the runtime
		/// therefore also tries the name with an A suffix if the plain export is missing.
		/// </summary>
		[DllImport("TraceMiscTools.dll", SetLastError = true)]
		internal static extern uint startWinTab(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", SetLastError = true)]
		internal static extern bool stopWinTab();
		[DllImport("TraceMiscTools.dll", SetLastError = true)]
		internal static extern bool detectTabletPanel();
		[DllImport("TraceMiscTools.dll", SetLastError = true)]
		internal static extern bool detectWinTab();
		[DllImport("TraceMiscTools.dll", SetLastError = true)]
		internal static extern bool detectWhiteBoard();
		[DllImport("TraceMiscTools.dll", SetLastError = true)]
		internal static extern bool detectHanvonTabletPanel();
		[DllImport("TraceMiscTools.dll", SetLastError = true)]
		internal static extern bool stopWacButton();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool startSysHook(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool stopSysHook();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool startPressurePanel(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool stopPressurePanel();
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool setposPressurePanel();
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool exitPressurePanel();
		/// <summary>
		/// CharSet.Auto only affects string and char parameters, and these two imports take none,
		/// so it changes no marshaling here.
		/// </summary>
		[DllImport("TraceMiscTools.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr WindowFromXY(int x, int y);
		[DllImport("TraceMiscTools.dll", CharSet=CharSet.Auto)]
		public static extern IntPtr PostRButtonMessage(IntPtr hWnd, int x, int y);
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool isTraceBookOnTop(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool notifyTraceMiscTool(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool detectDog();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern void PageUp();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern void PageDown();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern void AltF4();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern void CtrlZ();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern void CtrlS();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool detectLabWe();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool NotifyBookLanguage(int index);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool sendCloseKey();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool controlMagnify();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool controlKeyBoard();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool GetOffset(IntPtr hWnd, int x, int y);
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern uint GetBorder(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool notifyViewHandle(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool notifyOfficeHandle(IntPtr hWnd);
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern uint getFenmeNoSN();
		[DllImport("TraceMiscTools.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool startCallWndProcHook();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool stopCallWndProcHook();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool SetSwapMouseButton(bool fSwapped);
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern IntPtr IsTraceEDUOnTop();
		[DllImport("TraceMiscTools.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool 
			detectNewDog();
		//windows message dll functions
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool
			SetParent(IntPtr hWndChild, IntPtr hWndParent);
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]internal static extern bool
			BringWindowToTop(IntPtr hWnd);
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]internal static extern IntPtr
			GetParent(IntPtr hWndChild);
		/// <summary>
		/// Returns the active window only if it belongs to the calling thread's message queue;
		/// otherwise it returns IntPtr.Zero.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]internal static extern IntPtr
			GetActiveWindow();
		/// <summary>
		/// Returns the window that was active before the call.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]internal static extern IntPtr
			SetActiveWindow(IntPtr hWnd);
		/// <summary>
		/// uCmd is a GW_ value, such as GW_OWNER (4). The result is IntPtr.Zero when no window has
		/// that relation.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]internal static extern IntPtr
			GetWindow(IntPtr hWnd, uint uCmd);
		/// <summary>
		/// Returns the window that had focus before, or IntPtr.Zero. The target must be attached to
		/// the calling thread's message queue.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]internal static extern IntPtr
			SetFocus(IntPtr hWnd);
		/// <summary>
		/// The system can refuse to change the foreground window, in which case this returns false.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool SetForegroundWindow(IntPtr hWnd);
		/// <summary>
		/// The same string yields the same value in every process, in the range 0xC000 through
		/// 0xFFFF; the call returns 0 on failure. With no CharSet, the string is marshaled as ANSI.
		/// </summary>
		[DllImport("user32.dll", SetLastError=true)]internal static extern uint
			RegisterWindowMessage(string lpString);
		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool IsIconic(IntPtr hWnd);
		/// <summary>
		/// Window handles are reused, so true only means that some window currently has this
		/// handle.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
		internal static extern bool IsWindow(IntPtr hWnd);
		/// <summary>
		/// flag combines RDW_ values. Passing IntPtr.Zero for both lpRect and hRgn redraws the
		/// whole client area.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		internal static extern bool RedrawWindow(IntPtr hWnd, IntPtr lpRect, IntPtr hRgn, uint flag);
		/// <summary>
		/// Returns true if the buttons were already swapped before the call, so the result is the
		/// prior state, not success.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
		public static extern bool SwapMouseButton(bool fSwap);
		/// <summary>
		/// With no CharSet, this binds to the ANSI variant. Null for either argument matches any
		/// value, and IntPtr.Zero means no window matched.
		/// </summary>
		[DllImport("user32", SetLastError=true)]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
		[DllImport("user32.dll", SetLastError=true)]
		public static extern IntPtr GetDesktopWindow();
		/// <summary>
		/// Queues the message and returns at once; it returns false if the queue is full or hWnd is
		/// invalid.
		/// </summary>
		[DllImport("user32", CharSet=CharSet.Auto)]
		public static extern bool PostMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);
		/// <summary>
		/// Waits until the target window procedure has handled the message, so a hung target blocks
		/// the caller. The meaning of the return value depends on Msg.
		/// </summary>
		[DllImport("user32", CharSet=CharSet.Auto)]
		public static extern uint SendMessage(IntPtr hWnd, int Msg, uint wParam, uint lParam);
		/// <summary>
		/// len is the buffer size in characters, including the terminating null, and name's
		/// capacity must be at least len. The return is the count copied without the null, or 0 on
		/// failure; for example, class "Button" with len 256 returns 6.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
		internal static extern int GetClassName(IntPtr hWnd, StringBuilder name, int len);
		/// <summary>
		/// Returns nonzero if the window was visible before the call and zero if it was hidden,
		/// whatever the call did. nCmdShow takes SW values cast to int.
		/// </summary>
		[DllImport("user32.dll", SetLastError=true)]public static extern int
			ShowWindow(IntPtr hWnd, int nCmdShow);
		/// <summary>
		/// True only if the window and all of its parents are marked visible. It can be true while
		/// other windows cover it.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling=true, SetLastError=true)]
		public static extern bool IsWindowVisible(IntPtr hWnd);
		//cursor dll functions
		[DllImport("user32.dll")]
		public static extern IntPtr LoadCursorFromFile(string fileName);
		/// <summary>
		/// Returns the previous cursor handle. Passing IntPtr.Zero removes the cursor from the
		/// screen.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr SetCursor(IntPtr cursorHandle);
		/// <summary>
		/// Returns nonzero on success. It must not be given a shared cursor handle.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern uint DestroyCursor(IntPtr cursorHandle);
		//bitmap dll functions
		[DllImport("GDI32.dll", CharSet=CharSet.Auto)] public static extern bool
			DeleteObject(IntPtr hObject);
		/// <summary>
		/// Elapsed seconds equal the difference of two counts divided by the frequency. For
		/// example, counts 100,000,000 and 125,000,000 at 10,000,000 per second give 2.5 s.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="QueryPerformanceCounter", CharSet=CharSet.Auto)]
		public static extern bool QueryPerformanceCounter(ref long lpPerformanceCount);
		/// <summary>
		/// The frequency is fixed while the system runs, so one query serves every later
		/// measurement.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="QueryPerformanceFrequency", CharSet=CharSet.Auto)]
		public static extern bool QueryPerformanceFrequency(ref long lpFrequency);
		/// <summary>
		/// Binds to GetTickCount64 despite the method name. It returns milliseconds since system
		/// start as 64 bits, so it does not wrap after about 49.7 days the way the 32-bit
		/// GetTickCount does.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="GetTickCount64", CharSet=CharSet.Auto)]
		public static extern long GetTickCount();
		/// <summary>
		/// A result greater than 32 means success; 32 or less is an error code. nShowCmd takes
		/// EnumShellExecuteShowCommands values cast to int.
		/// </summary>
		[DllImport("shell32.dll", SetLastError=true)]
		public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, 
			string lpParameters, string lpDirectory, int nShowCmd);
		/// <summary>
		/// Returns a context handle, or IntPtr.Zero on failure. The last argument opens the context
		/// already enabled when true.
		/// </summary>
		[DllImport("wintab32.dll", SetLastError=true)]
		internal static extern IntPtr WTOpen(IntPtr hWnd, ref LOGCONTEXT hDummy, bool bDummy);
		/// <summary>
		/// Under the Wintab standard, the argument is the context handle returned by WTOpen,
		/// whatever the parameter name says.
		/// </summary>
		[DllImport("wintab32.dll", SetLastError=true)]
		internal static extern bool WTClose(IntPtr hWnd);
		/// <summary>
		/// Copies the data of category arg1 and index arg2 into context and returns the number of
		/// bytes copied. With both arguments 0, it returns nonzero only if Wintab is available.
		/// </summary>
		[DllImport("wintab32.dll", SetLastError=true)]
		internal static extern uint WTInfo(uint arg1, uint arg2, ref LOGCONTEXT context);
		[DllImport("wintab32.dll", SetLastError=true)]
		internal static extern bool WTEnable(IntPtr hCtx, bool fEnable);
		[DllImport("MemShare.dll", SetLastError = true)]
		internal static extern void RegisterHwndInfo(int index, IntPtr hwnd);
		[DllImport("MemShare.dll", SetLastError = true)]
		internal static extern void UnRegisterHwndInfo(int index);
		[DllImport("MemShare.dll", SetLastError = true)]
		internal static extern int MapShareMem();
		[DllImport("MemShare.dll", SetLastError = true)]
		internal static extern int CloseShareMem();
		[DllImport("MemShare.dll", SetLastError = true)]
		internal static extern int StartShareMem();
		/// <summary>
		/// ref passes the address of the caller's 64-bit ulong, so the native code writes the value
		/// straight into that variable.
		/// </summary>
		[DllImport("MemShare.dll", SetLastError = true)]
		internal static extern int ReadDwValue(ref ulong val);
		[DllImport("MemShare.dll", SetLastError = true)]
		internal static extern int WriteDwValue(ulong val);
		/// <summary>
		/// f is the frequency, from 37 to 32767 Hz, and d is the duration in milliseconds. The call
		/// returns only after the sound ends.
		/// </summary>
		[DllImport("kernel32.dll")]
		internal static extern bool Beep(uint f, uint d);
		/// <summary>
		/// Copies at most size-1 characters plus a null into retVal and returns the count copied.
		/// If the key is missing, def is copied instead. A filePath without a directory is looked
		/// up in the Windows directory.
		/// </summary>
		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString
			(string section,string keyname, string def, StringBuilder retVal, int size, string filePath);
		/// <summary>
		/// A null key deletes the whole section, and a null val deletes only that key. The file is
		/// created if it does not exist.
		/// </summary>
		[DllImport("kernel32")]
		private static extern long WritePrivateProfileString
			(string section,string key, string val, string fileName);
	}	
}
