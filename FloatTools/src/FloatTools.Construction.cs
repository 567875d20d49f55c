/*
 * Sets up the main floating toolbar form and the process entry point. Main either forwards a
 * request to an already running instance ("-q") through the window handle kept in the registry
 * value "MainWnd", or takes a named mutex so only one instance runs. It then creates the form,
 * publishes its handle under "MainWnd", optionally launches the pressure-panel helper, and runs
 * the message loop. The constructor allocates the tool and pen tables and places the office-tools
 * companion form near the bottom of the screen. Dispose undoes that startup work in turn: Office
 * COM references, whiteboard and pressure-panel links, the "MainWnd" value, hooks and the
 * mouse-button swap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices; 
using System.Diagnostics;

namespace FloatTools
{
    public partial class FloatTools : Form
    {
        uint m_ProductSN = 70;
        bool m_bHaveRecorder = true;
        bool m_bHaveVideoPlayer = true;
        public IntPtr m_hScreenBitmap = IntPtr.Zero;
        public IntPtr m_hWndShellTrayWnd = IntPtr.Zero;
        IntPtr m_hWinTab = IntPtr.Zero;
        System.Windows.Forms.Timer timer_Func = new System.Windows.Forms.Timer();
        string str_IniPath = Application.StartupPath + "\\FenmeNoMulti.ini";
        IntPtr hForeWnd = IntPtr.Zero;
        string m_cmdStartUp = "";
        /// <summary>
        /// Starts at -1. OnDrawScreen resets it to 0 and counts the media player windows that have
        /// not yet accepted the drawing overlay, deferring the pen command while the count is above
        /// zero.
        /// </summary>
        int m_nWaitingVideoPlayer = -1;
        /// <summary>
        /// The pen command that was held back while media players were still being waited for.
        /// </summary>
        int m_nCmdDuringPlayer = -1;
        /// <summary>
        /// The command whose ConfigPanel is open: 0 for the eraser, 1–4 for pens, 12 for the fifth
        /// pen. It is -1 when no panel is open, and closeConfigPanel resets it to that value.
        /// </summary>
        public int m_nConfigPanelCmd = -1;
        public ColorDialog globalColorDialog = new ColorDialog(); // 保证仅打开一个ColorPicker
        /// <summary>
        /// Holds boxed IntPtr window handles that are cast back on use. OnDrawScreen sends message
        /// 1124 with wParam 1 and the overlay handle when drawing starts, and posts 1124 with
        /// wParam 0 when drawing ends.
        /// </summary>
        ArrayList hWndMediaPlayer = new ArrayList();
        ArrayList hWndMediaView = new ArrayList();
        public IntPtr hWndScreenShade = IntPtr.Zero;
        public IntPtr hWndSpotLight = IntPtr.Zero;
        IntPtr hWndTraceBook = IntPtr.Zero;
        public IntPtr hWndTraceTools = IntPtr.Zero;
        int prevIndex = -1;
        /// <summary>
        /// Polled by timerExcelWord_Tick, which leaves Excel or Word mode once the watched window
        /// is minimized or gone.
        /// </summary>
        System.Windows.Forms.Timer timerExcelWord = new System.Windows.Forms.Timer();

        string XmlToolName = "Tool";
        string XmlPenName = "Pen";

        int btn2Width = 24; // 2  width of button in group2
        int btn2Height = 24;
        Button btnMultiPen = new Button(); // 5  Customized color and width

        #region "Pen Manage"

        bool m_bEnableMultiPenNow = true;// 5. bool 保存多画笔当前状态
        private int _prevPenIndex = 1;
        int last_button_index = -1; // -1 means no button-status is saved
        private bool m_bDetectHardware = true;
        private bool fConnectedToHanvonsTabletPanel = true;
        private bool fConnectedToLab = true;
        private bool m_bConfigDog = true;//加密锁
        private bool m_bConfigWinTab = true;
        private bool m_bConfigWhiteBoard = true;//室联同步
        private bool m_bConfigTabletPanel = true;
        private bool fConfigHanvonsTabletPanel = true;
        private bool m_bConfigLab = true;//实验室实物捕获
        #endregion
        #region "HotKey Timer"
        System.Timers.Timer timer_HotKey = new System.Timers.Timer();
        #endregion
        int nFirstDraw = 3;
        public FloatTools()
        {
            InitializeComponent();
            // Sixteen tool-name slots, all null until assigned.
            m_arrayTools = new string[16];

            // Six pen tables, all null until filled. The code reads slots 0–3 for commands 1–4,
            // slot 4 for command 12 and slot 5 for eraser settings. Each table maps "index",
            // "color" and "width" to strings.
            m_arrayPen = new SortedList[6];

            m_tbTop1.ImageList = m_imgToolBar1;
            m_frmOfficeTools = new OfficeTools(this);
            m_frmOfficeTools.StartPosition = FormStartPosition.Manual;
            // Places the office tools 5 px from the left edge and 50 px above the bottom edge of
            // the primary monitor.
            m_frmOfficeTools.SetDesktopLocation(5, SystemInformation.PrimaryMonitorSize.Height - 50);
            // Both parts must hold, so 5.1 matches and 6.1 does not. On matching systems the
            // office tools start fully transparent.
            if (Environment.OSVersion.Version.Major <= 5 && Environment.OSVersion.Version.Minor <= 2)
            {
                m_frmOfficeTools.Opacity = 0.0;
            }
            // Every pen width and color string in the shown code is parsed and written with this
            // provider, so the strings in the pen tables and pens.xml stay consistent with one
            // another.
            localFormatProvider.NumberDecimalSeparator = "$";
        }
        protected override void Dispose(bool disposing)
        {
            // CreateSubKey opens the key, or creates it if it is missing, before the stored
            // office-tools handle is read.
            Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
            object oOfficeToolHwnd = software.GetValue("OfficeToolHWND");
            software.Close();
            m_hWndOfficeTools = (IntPtr)(int)oOfficeToolHwnd;
            // Posting returns at once, so Dispose does not wait for the office-tools window to
            // handle the message.
            PostMessage(m_hWndOfficeTools, 16, 0, 0);

            // Releases each Office COM reference the form still holds. Each field is then nulled
            // so no later check sees a released object.
            if (appPPT != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(appPPT);
                appPPT = null;

            }
            if (appWord != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(appWord);
                appWord = null;
            }
            if (appExcel != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(appExcel);
                appExcel = null;
            }
            // Whiteboard teardown runs only when the feature is configured and a connection was
            // actually made.
            if (m_bConfigWhiteBoard && m_bConnectedToWhiteBoard)
            {
                UnRegisterHwndInfo(1); // Sync with whiteboard
                CloseShareMem();
            }
            if (m_bConfigPressurePanel && m_bConnectedToPressurePanel)
            {
                exitPressurePanel();
                stopPressurePanel();
                // Blocks the disposing thread for two seconds after the pressure panel has been
                // told to exit and stop.
                Thread.Sleep(2000);
            }
            Microsoft.Win32.RegistryKey software2 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\Tools");
            // Removing the handle means a later "-q" launch finds no "MainWnd" value and posts
            // nothing.
            software2.DeleteValue("MainWnd");
            software2.Close();
            if (m_bHardWareMimicry)
            {
                stopHotKey();
            }
            stopCallWndProcHook();
            stopWindowMonitor();

            // Left-hand mode swaps the mouse buttons system-wide, so they are swapped back before
            // exit.
            if (menuItem_MouseRightButton.Checked)
            {
                SwapMouseButton(false);
                SetSwapMouseButton(false);
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        [STAThread]
        static void Main(string[] args)
        {
            Microsoft.Win32.RegistryKey software;
            
            // "-q" only signals the running instance's main window and exits. It never creates a
            // form or takes the mutex.
            if ((args.Length > 0) && args[0].Equals("-q"))
            {
                
                software = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\Tools");
                object mainWnd = software.GetValue("MainWnd");
                if (mainWnd != null)
                {
                    PostMessage((IntPtr)(int)mainWnd, 1524, 0, 0);
                }
                software.Close();
                return;
            }
            bool createdNew;
            // createdNew is false when another process already owns a mutex with this name. That
            // second instance closes its handle and exits at once.
            System.Threading.Mutex exclusive = new System.Threading.Mutex(false, "FenmeNoMutex", out createdNew);
            if (!createdNew)
            {
                exclusive.Close();
                return;
            }
            // The form is built first because reading Handle just below needs its window to exist.
            FloatTools formTraceTools = new FloatTools();

            software = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\Tools");
            // The handle is stored as a 32-bit int. Readers such as the "-q" path convert it back
            // with (IntPtr)(int).
            software.SetValue("MainWnd", (int)formTraceTools.Handle);
            software.Close();
            if (formTraceTools.m_bConfigPressurePanel)
            {
                // The helper's file name comes from the "PressurePanel" app setting and is
                // resolved against the startup folder. Show command 1 is passed to ShellExecute.
                string strPressurePanelPath = Application.StartupPath + "\\" + System.Configuration.ConfigurationSettings.AppSettings.Get("PressurePanel");
                ShellExecute(IntPtr.Zero, "open", strPressurePanelPath, "", Application.StartupPath, 1);
            }
            try
            {
                Application.EnableVisualStyles();
                // Run blocks until the form closes. An exception that escapes the loop is shown in
                // a message box instead of ending the process abruptly.
                Application.Run(formTraceTools);
            }
            catch (Exception ex)
            {
                MessageBox.Show("StackTrace:" + ex.StackTrace + "Object: " + ex.Source + "; Method: " + ex.TargetSite.Name + "; Description: " + ex.Message);
            }
            // Closing the mutex only after the loop ends keeps a second instance out for as long
            // as this one runs.
            exclusive.Close();
        }
    }
}
