/*
 * Starts the floating tool form and handles its tray-menu commands. FloatTools_Load builds two
 * file-loaded cursors, creates the FreeBoardDoc drawing document and passes its view handle on,
 * loads pen and tool templates from XML, and derives the starting pen colour and width from the
 * first pen. Most menu handlers launch an executable whose path comes from appSettings relative to
 * the startup folder; several then read a window handle another process left in the registry and
 * bring that window forward. StartDrawScreen freezes the screen into an image, shows it in the
 * document, reparents this form onto the document view and restacks overlay windows, with
 * m_bDrawScreenStarted guarding against a second entry.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.IO;
using System.Globalization;
using System.Text;
using System.Reflection;
using System.Configuration;
using WindowsUtilities;
using System.Xml;
using System.Diagnostics;

namespace FloatTools
{
	public partial class FloatTools : System.Windows.Forms.Form
	{
        /// <summary>
        /// Show-command values passed to ShowWindow and ShellExecute; 5 and 0 are the Win32 SW_SHOW
        /// and SW_HIDE values.
        /// </summary>
        const int SHOW = 5;
        const int HIDE = 0;

        /// <summary>
        /// Order matters here: the document must exist before its view handle is passed on, and
        /// pens.xml must be loaded before m_arrayPen[0] is read for the starting pen.
        /// </summary>
        private void FloatTools_Load(object sender, System.EventArgs e)
        {
            // A Cursor is built from the current cursor's handle, and then its non-public "handle"
            // field is overwritten through reflection with the handle LoadCursorFromFile returned,
            // so the managed Cursor wraps the .cur file from the startup folder.
            Cursor cursor1 = new Cursor(Cursor.Current.Handle);
            IntPtr hCur;
            hCur = LoadCursorFromFile(Application.StartupPath + @"\rubber.cur");
            cursor1.GetType().InvokeMember("handle", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetField, null, cursor1, new object[] { hCur });
            this.m_RubberCursor = cursor1;

            cursor1 = new Cursor(Cursor.Current.Handle);
            hCur = LoadCursorFromFile(Application.StartupPath + @"\freepen.cur");
            cursor1.GetType().InvokeMember("handle", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetField, null, cursor1, new object[] { hCur });
            this.m_PenCursor = cursor1;

            // Places the left edge at the horizontal middle of the primary monitor and centres the
            // form vertically; on a 1920x1080 monitor with a 400-pixel-high form this gives (960,
            // 340).
            this.Location = new Point(System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width / 2, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height / 2 - this.Height / 2);

            
            // Put up the Document
            m_docFreeBoard = new FreeBoardDoc(this);

            // Be sure to notify the TraceDll
            notifyViewHandle(m_docFreeBoard.view.Handle);

            // Clearing Owner makes the office tools form an independent top-level window; its
            // handle is only valid to pass on after Show has created it.
            this.m_frmOfficeTools.Owner = null;
            this.m_frmOfficeTools.Show();
            notifyOfficeHandle(this.m_frmOfficeTools.Handle);

            // Activate the Main App
            Image image=getScreen(Handle);
            // Only the getScreen call is needed here; the returned image is disposed at once.
            image.Dispose();
            // Shell_TrayWnd is the taskbar's window class; the handle is kept so the taskbar can
            // be hidden and shown again during presentation and drawing modes.
            m_hWndShellTrayWnd = FindWindow("Shell_TrayWnd", null);

            // The form is made fully opaque and brought forward only when at least one device is
            // connected and m_ProductSN lies in the inclusive range 0x46 to 0x4d; otherwise its
            // visibility is left unchanged.
            if (this.m_bConnectedToWhiteBoard || this.m_bConnectedToWinTab || this.m_bConnectedToPressurePanel)
            {
                if ((m_ProductSN >= 0x46) && (m_ProductSN <= 0x4d))
                {
                    this.WindowState = FormWindowState.Normal;
                    this.Opacity = 1;
                    this.Show();
                    this.BringToFront();
                }
            }

            this.timer_Func.Enabled = false;

            // The return value is ignored; the call is made for its effect on m_bIsMultiPen.
            this.IsMultiPen();

            XmlDocument doc = new XmlDocument();
            // WorkPath is joined to "pens.xml" with no separator, so the configured value has to
            // end in a backslash.
            string strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("WorkPath");
            doc.Load(strPath + "pens.xml");
            LoadTemplate(doc["AllPen"], 0);

            doc.Load(strPath + "tools.xml");
            LoadTemplate(doc["FloatTool"], 1);

            //Init GDI Tools

            SortedList p = (SortedList)m_arrayPen[0];

            // If the first pen lacks a "color" or "width" key, IndexOfKey returns -1 and
            // GetByIndex throws, ending the load handler.
            String strColor = (String)p.GetByIndex(p.IndexOfKey("color"));
            String strWidth = (String)p.GetByIndex(p.IndexOfKey("width"));

            // The colour is one packed number, parsed as a float, truncated to int and given to
            // Color.FromArgb(int) as 0xAARRGGBB; for example "-65536" becomes 0xFFFF0000, opaque
            // red, even though the variable is named nRed.
            int nRed = (int)SVGLib.SvgDoc.ParseFloat(strColor, localFormatProvider);
            int nWidth = (int)SVGLib.SvgDoc.ParseFloat(strWidth, localFormatProvider);

            m_colorPen = Color.FromArgb(nRed);
            m_nWidthOfPen = nWidth;

            // OfficeTools.exe is launched last, with show command 0, so its window starts hidden.
            string strPathTemp = Application.StartupPath + "\\OfficeTools.exe";
            ShellExecute(IntPtr.Zero, "open", strPathTemp, "", "", 0);
        }
        /// <summary>
        /// Reads PenCount from the [MultiPen] section of the ini file at str_IniPath: "1" clears
        /// m_bIsMultiPen and returns true, "2" sets it and returns false, and any other value,
        /// including a missing key (default ""), leaves the flag untouched and returns false.
        /// </summary>
        private bool IsMultiPen()
        {
            bool bTestBreak = false;

            string section = "MultiPen";
            string keyname = "PenCount";

            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(section, keyname, "", temp, 500, this.str_IniPath);

            if (temp.ToString() == "1")
            {// Single Pen
                bTestBreak = true;
                m_bIsMultiPen = false;
            }
            else if (temp.ToString() == "2")
            {// Multi Pen
                m_bIsMultiPen = true;
            }
            return bTestBreak;
        }
        /// <summary>
        /// Saves fSendCmdToTraceBook in prevState so menuItem_FloatTools_Click can restore it; on a
        /// left click it passes the window under the cursor and the cursor position to
        /// PostRButtonMessage.
        /// </summary>
        private void notifyIcon_TraceTool_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            prevState = fSendCmdToTraceBook;
            if (e.Button == MouseButtons.Left)
            {
                IntPtr j;
                j = WindowFromXY(Control.MousePosition.X, Control.MousePosition.Y);
                PostRButtonMessage(j, Control.MousePosition.X, Control.MousePosition.Y);
            }
        }
        private void menuItem_TraceBook_Click(object sender, System.EventArgs e)
        {
            String strPath;
            strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("NoteBook");
            // Show command 1 opens the program normally, with the startup folder as its working
            // directory.
            ShellExecute(IntPtr.Zero, "open", strPath, "", Application.StartupPath, 1);
        }

        private void menuItem_ControlPanel_Click(object sender, System.EventArgs e)
        {

            String strPath;
            strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("ControlPanel");
            // This form's handle is passed as the only command-line argument so the launched
            // program can address messages to this window.
            ShellExecute(IntPtr.Zero, "open", strPath, this.Handle.ToString(), Application.StartupPath + "\\", 1);
        }

        /// <summary>
        /// Runs a hidden cmd.exe and writes two commands to its standard input: force-kill
        /// explorer.exe, then start it again after a 10 ms pause; the process object is closed
        /// without waiting for the commands to finish.
        /// </summary>
        private void RebootExplorer()
        {
            Process proc = new Process();

            proc.StartInfo.FileName = @"cmd.exe";
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardInput = true;
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.RedirectStandardError = true;
            proc.StartInfo.CreateNoWindow = true;
            proc.Start();

            proc.StandardInput.WriteLine(@"taskkill /f /im:explorer.exe");
            Thread.Sleep(10);
            proc.StandardInput.WriteLine(@"explorer.exe");

            proc.Close();
        }
        /// <summary>
        /// The whiteboard branch passes "count,index" to the SetPos program, for example count 4
        /// and index 1 give "4,1", and then raises the window whose handle is stored under
        /// WhiteBoard\SetPos; the tablet branch opens the PenTablet control-panel applet instead.
        /// </summary>
        private void AdjustPosition(int index, int count)
        {
            if (this.m_bConfigWhiteBoard && this.m_bConnectedToWhiteBoard)
            {
                String strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("SetPos");
                ShellExecute(IntPtr.Zero, "open", strPath, count.ToString() + "," + index.ToString(), Application.StartupPath + "\\", 1);
                RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\" + "WhiteBoard\\SetPos");
                // The HWND value is unboxed as int, so it must be a DWORD; any other value type
                // throws InvalidCastException.
                object regResult = Key.GetValue("HWND");
                Key.Close();

                if (null != regResult)
                {
                    BringWindowToTop((IntPtr)((int)regResult));
                    return;
                }
            }
            else if (m_bConfigWinTab && this.m_bConnectedToWinTab)
            {
                ShellExecute(IntPtr.Zero, "open", "RunDLL32.exe", " Shell32.dll,Control_RunDLL PenTablet.cpl,,0", "", 1);
            }
        }
        private void menuItem_WinTabSetPos_Click(object sender, System.EventArgs e)
        {
            String strPath;
            strPath = Application.StartupPath + "\\SetPoint_IR.EXE";
            // Show command 3 opens the program maximised; the 500 ms sleep comes before the
            // registry read, and if no HWND value is present yet, no window is raised.
            ShellExecute(IntPtr.Zero, "open", strPath, "1,0", Application.StartupPath + "\\", 3);
            Thread.Sleep(500);
            RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\" + "WhiteBoard\\SetPos");

            object regResult = Key.GetValue("HWND");
            Key.Close();

            if (null != regResult)
            {
                BringWindowToTop((IntPtr)((int)regResult));
            }
        }
        private void menuItem_FenmeNoSetPos_Click(object sender, System.EventArgs e)
        {
            // The pressure panel takes priority: the whiteboard branch runs only when the pressure
            // panel is not both configured and connected.
            if (m_bConfigPressurePanel && this.m_bConnectedToPressurePanel)
            {
                setposPressurePanel();
            }
            else if (this.m_bConfigWhiteBoard && this.m_bConnectedToWhiteBoard)
            {
                String strPath;
                strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("SetPos");
                ShellExecute(IntPtr.Zero, "open", strPath, "1,0", Application.StartupPath + "\\", 3);
                Thread.Sleep(500);
                RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\" + "WhiteBoard\\SetPos");

                object regResult = Key.GetValue("HWND");
                Key.Close();

                if (null != regResult)
                {
                    BringWindowToTop((IntPtr)((int)regResult));
                }
            }
        }

        private void menuItem_VideoPlayer_Click(object sender, System.EventArgs e)
        {
            String strPath;
            strPath = Application.StartupPath +"\\" + ConfigurationSettings.AppSettings.Get("MultiMediaPlayer");
            // The argument is the literal word "null" followed by this form's handle, for example
            // "null 132456".
            ShellExecute(IntPtr.Zero, "open", strPath, "null " + this.Handle.ToString(), Application.StartupPath + "\\", 1);
        }

        private void menuItem_Exit_Click(object sender, System.EventArgs e)
        {
            // The flag must be set before exiting, because the WM_CLOSE branch in WndProc hides
            // the form instead of closing it while m_bReallyToQuit is false.
            m_bReallyToQuit = true;
            notifyIcon_TraceTool.Visible = false;
            System.Windows.Forms.Application.Exit();
        }
        private void menuItem_ScreenKeyboard_Click(object sender, System.EventArgs e)
        {
            CultureInfo ci = CultureInfo.CurrentUICulture;
            int lcid = ci.LCID;
            string fn="C:\\Program Files\\Common Files\\microsoft shared\\ink\\mip.exe";
            // LCID & 0x3FF extracts the primary language ID, and 0x0004 is Chinese (LCID 0x0804
            // gives 0x004); together with Windows version 6.1 and no mip.exe, the system osk.exe
            // is launched, and in every other case ScreenKeyboard runs.
            if ((lcid&0x03FF)==0x0004 && (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1) && !File.Exists(fn) )
            {
                String sk = Environment.SystemDirectory + "\\osk.exe";
                ShellExecute(IntPtr.Zero, "open", sk, "", Environment.SystemDirectory + "\\", 1);
            }else
                ScreenKeyboard();
        }

        private void menuItem_FloatTools_Click(object sender, System.EventArgs e)
        {
            // Restores a normal, fully opaque window, docks it 10 pixels from the right edge of
            // the primary screen (width 1920 and form width 80 give Left 1830), and restores the
            // fSendCmdToTraceBook state that the tray mouse-down handler saved.
            if (this.Opacity != 1)
            {
                this.WindowState = FormWindowState.Normal;
                this.Opacity = 1;
            }
            this.WindowState = FormWindowState.Normal;
            this.Show();
            this.Left = Screen.PrimaryScreen.Bounds.Right-this.Width - 10;
            this.BringToFront();
            fSendCmdToTraceBook = prevState;
        }

        private void menuItem_Update_Click(object sender, System.EventArgs e)
        {
            
            String hwstr = Environment.SystemDirectory+"\\HWMgr.exe";
            // Launches HWMgr.exe from the system directory with show command 5.
            ShellExecute(IntPtr.Zero, "open",hwstr, "", "", 5);
        }

        private void menuItem_MouseLeftButton_Click(object sender, System.EventArgs e)
        {
            // The new swap state is chosen from the right-button item's check mark, not this
            // item's own; unlike the right-button handler, this one calls SwapMouseButton without
            // SetSwapMouseButton.
            if (menuItem_MouseRightButton.Checked)
            {
                SwapMouseButton(false);
                menuItem_MouseRightButton.Checked = false;
            }
            else
            {
                SwapMouseButton(true);
                menuItem_MouseRightButton.Checked = true;
            }
        }

        private void menuItem_MouseRightButton_Click(object sender, System.EventArgs e)
        {
            // Casts sender directly, so this handler must only be wired to a ToolStripMenuItem;
            // the check mark and both swap calls stay in step.
            ToolStripMenuItem currentMenuItem = (ToolStripMenuItem)sender;
            if (currentMenuItem.Checked)
            {
                currentMenuItem.Checked = false;
                SwapMouseButton(false);
                SetSwapMouseButton(false);
            }
            else
            {
                currentMenuItem.Checked = true;
                SwapMouseButton(true);
                SetSwapMouseButton(true);
            }
        }

        private void menuItem_Recorder_Click(object sender, System.EventArgs e)
        {
            try
            {
                String strPath;
                strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("Recorder");

                ShellExecute(IntPtr.Zero, "open", strPath, "", Application.StartupPath + "\\", 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void menuItem_ScriptIdentify_Click(object sender, System.EventArgs e)
        {
            // To get the path of Script Identify
            try
            {
                // CreateSubKey creates the key if it is missing, so both values can be null; a
                // language value of 2 picks hand_en.exe, and any exception, including a non-int
                // language value, is swallowed and nothing is launched.
                RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Scriptidentify");
                object strPath = Key.GetValue("path");
                Key.Close();

                //determine which exe should be display
                Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\" + "Really");
                object regValue = Key.GetValue("language");
                Key.Close();
                String strExe;
                if( (regValue != null) && (((int)regValue)==2))
                    strExe = "hand_en.exe";
                else strExe = "hand.exe";

                ShellExecute(IntPtr.Zero, "open", (string)strPath+"\\"+strExe, "", (string)strPath+"\\", 1);
            }
            catch (Exception)
            {}
        }

        private void menu_TraceTool_Popup(object sender, System.EventArgs e)
        {
            // Makes the mouse pointer visible whenever the tray menu pops up.
            Cursor.Show();
        }

        public void Startup()
        {
            // fStartConfigStarted prevents a second dialog while one is open; it is reset only at
            // the end of the method.
            if (this.fStartConfigStarted)
            {
                return;
            }
            fStartConfigStarted = true;
            // A stored command shorter than 2 characters is replaced by osk.exe in the startup
            // folder before it is shown in the dialog.
            if (m_cmdStartUp.Length < 2)
            {
                m_cmdStartUp = Application.StartupPath + "\\osk.exe";
            }
            StartConfig dlg = new StartConfig(m_cmdStartUp);

            dlg.TopMost = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_cmdStartUp = dlg.getStartUpCommand();
            }
            // If the command is still 2 characters or fewer after the dialog, the KeyBoard
            // appSetting is used instead.
            if (m_cmdStartUp.Length <= 2)
            {
                m_cmdStartUp = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("KeyBoard");
            }
            // The command is stored in upper case, which makes the EndsWith checks
            // case-insensitive and changes m_cmdStartUp itself.
            m_cmdStartUp = m_cmdStartUp.ToUpper();
            if (m_cmdStartUp.EndsWith("OSK.EXE") || m_cmdStartUp.EndsWith("OSK"))
            {
                CultureInfo ci = CultureInfo.CurrentUICulture;
                int lcid = ci.LCID;

                string fn = "C:\\Program Files\\Common Files\\microsoft shared\\ink\\mip.exe";
                if ((lcid&0x03FF)==0x0004 && (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1) && !File.Exists(fn))
                {
                    String sk = Environment.SystemDirectory + "\\osk.exe";
                    ShellExecute(IntPtr.Zero, "open", sk, "", Environment.SystemDirectory + "\\", 1);
                }else
                    ScreenKeyboard();
            }
            else
            {
                // The working directory is everything before the last backslash:
                // "C:\TOOLS\PAD.EXE" gives "C:\TOOLS", and a command without a backslash gives "".
                int nPos = m_cmdStartUp.LastIndexOf('\\');
                string strDir = nPos > 0 ? m_cmdStartUp.Substring(0, nPos) : "";
                ShellExecute(IntPtr.Zero, "open", m_cmdStartUp, "", strDir, 1);
            }
            fStartConfigStarted = false;
        }

        public void ScreenKeyboard()
        {
            controlKeyBoard();
        }

        /// <summary>
        /// Acts as a toggle: if a running process matches "Magnifier", it is killed and any failure
        /// is ignored; otherwise the configured Magnifier program is launched.
        /// </summary>
        public void Magnify()
        {
            String[] names = { "Magnifier" };
            Process backupProcess;
            ProcessMatch match = new ProcessMatch(names);

            // Get all running processes
            Process[] allPresentProcesses = Process.GetProcesses();

            // Search for a match on last modulename
            backupProcess=match.GetMatchedProcess(allPresentProcesses);
            
            if (backupProcess != null)
            {// If already started, then kill it
                try
                {
                    backupProcess.Kill();
                }
                catch { }
                finally
                {backupProcess = null;}
            }
            else
            {
                try
                {
                    String strPath;
                    strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("Magnifier");
                    ShellExecute(IntPtr.Zero, "open", strPath, "", "", SHOW);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        
        public void ScreenCapture()
        {
            String strPath;
            strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("Capture");
            ShellExecute(IntPtr.Zero, "open", strPath, "######", "", SHOW);
        }
        
        /// <summary>
        /// While drawing mode is on, the document view's handle is passed as the argument;
        /// otherwise the program is launched with no argument.
        /// </summary>
        public void OnScreenStillCapture()
        {
            String strPath;
            strPath = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("Capture");

            if (this.m_bDrawScreenStarted)
                ShellExecute(IntPtr.Zero, "open", strPath, this.m_docFreeBoard.view.Handle.ToString(), "", SHOW);
            else
                ShellExecute(IntPtr.Zero, "open", strPath, "", "", SHOW);
        }

        public void StartDrawScreen()
        {
            // Reentry guard: the flag is set before any work and is not cleared in this method.
            if (this.m_bDrawScreenStarted == true)
            {
                return;
            }

            this.m_bDrawScreenStarted = true;

            buttonSwitch.Enabled = true;

            IntPtr hScreenWnd = IntPtr.Zero;
            // The still-capture window's handle is read from the registry and, if present, the
            // window is reparented into the document view.
            RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\" + "ScreenStillCapture");
            object regResult = Key.GetValue("HWND");
            Key.Close();

            if (null != regResult)
            {
                hScreenWnd = (IntPtr)((int)regResult);

                // Set the parent to Formation Ware
                SetParent(hScreenWnd, this.m_docFreeBoard.view.Handle);
            }

            // Hide the Still Window
            if (hScreenWnd != IntPtr.Zero)
            {
                // The still-capture window stays hidden while the screen is grabbed and is shown
                // again once the image is ready; Thread.Sleep(0) only yields the rest of the time
                // slice.
                ShowWindow(hScreenWnd, HIDE);
                Thread.Sleep(0);
            }
            
            // Restore the Current Capsture
            Image img = getScreen(IntPtr.Zero);

            if (hWndMediaPlayer.Count > 0)
            {
                Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
                regResult = Key.GetValue("PauseWhenScreenCapture");

                // Only when PauseWhenScreenCapture is exactly 0 is each live media view's
                // rectangle, inset 2 pixels on every side, filled with the fixed colour
                // (255,16,0,16); for example, a view at (100,100)-(500,400) is filled at (102,102)
                // with size 396x296.
                if (regResult != null && ((int)regResult) == 0)
                {
                    // Because the screen capture was already using HDC
                    // to capture the screen, so we should change the suit
                    // so that we could make it.
                    //
                    Graphics gc = Graphics.FromImage(img);
                    Brush b = new SolidBrush(Color.FromArgb(255, 16, 0, 16));
                    // SourceCopy replaces the pixels rather than blending them with the captured
                    // image.
                    gc.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;

                    for (int i = 0; i < hWndMediaView.Count; i++)
                    {
                        if (IsWindow((System.IntPtr)hWndMediaView[i]))
                        {
                            RECT rect=new RECT();  
                            rect.left = rect.top = rect.right = rect.bottom = 0;
                            User32Dll.GetWindowRect((System.IntPtr)hWndMediaView[i], ref rect);
                            gc.FillRectangle(b, rect.left + 2, rect.top + 2, (rect.right - rect.left - 4), (rect.bottom - rect.top - 4));
                        }
                    }
                    b.Dispose();
                    gc.Dispose();
                }
                // The key opened for PauseWhenScreenCapture is closed only inside this
                // media-player branch.
                Key.Close();
            }

            // Show the Still Window
            if (hScreenWnd != IntPtr.Zero)
            {
                ShowWindow(hScreenWnd, SHOW);
            }

            // In Excel mode (3), a minimised Excel window ends that mode and hides the office
            // tools; otherwise its position is stored, offset by a border size.
            if (this.nOfficeOption == 3)
            {
                if (IsIconic(this.hExcelWnd))
                {
                    this.timerExcelWord.Stop();
                    this.nOfficeOption = 0;
                    this.m_frmOfficeTools.Hide();
                }
                else
                {
                    uint nBorder = GetBorder(this.hExcelWnd);
                    if (0 == nBorder)
                    {
                        this.nExcelBorderX = 32;
                        this.nExcelBorderY = 24;
                    }
                    else
                    {
                        // GetBorder packs X in the high 16 bits and Y in the low 16 bits, so
                        // 0x00080006 gives X 8 and Y 6; 0 falls back to 32 and 24, and the width
                        // and height are not reduced by the border.
                        this.nExcelBorderX = (int)(nBorder >>16);
                        this.nExcelBorderY = (int)(nBorder & (int)0xFFFF);
                    }
                    RECT rect = new RECT();  
                    rect.left = rect.top = rect.right = rect.bottom = 0;
                    User32Dll.GetWindowRect(this.hExcelWnd, ref rect);
                    this.nLeftExcel = rect.left + this.nExcelBorderX;
                    this.nTopExcel = rect.top + this.nExcelBorderY;
                    this.nWidthExcel = (rect.right - rect.left);
                    this.nHeightExcel = (rect.bottom - rect.top);
                }
            }
            // Word mode (2) follows the same pattern as Excel but stores the raw window rectangle
            // without a border offset.
            if (this.nOfficeOption == 2)
            {
                if (IsIconic(this.hWordWnd))
                {
                    this.timerExcelWord.Stop();
                    this.nOfficeOption = 0;
                    this.m_frmOfficeTools.Hide();
                }
                else
                {
                    RECT rect = new RECT();  
                    rect.left = rect.top = rect.right = rect.bottom = 0;
                    User32Dll.GetWindowRect(this.hWordWnd, ref rect);
                    this.nLeftWord = rect.left;
                    this.nTopWord = rect.top;
                    this.nWidthWord = (rect.right - rect.left);
                    this.nHeightWord = (rect.bottom - rect.top);
                }
            }

            // The captured image is handed to the document before the taskbar is hidden and
            // drawing begins.
            this.m_docFreeBoard.Show(img);

            if (this.nOfficeOption == 1)
            {
                // Mode 1 is set by the presentation-start messages in WndProc; the taskbar is
                // hidden for it here as well.
                ShowWindow(this.m_hWndShellTrayWnd, HIDE);
            }
            // Draw Screen
            drawScreen(m_nCmdDuringPlayer, 0, false);

            // Be sure to notify the Trace Dll of the current window handle
            notifyTraceMiscTool(this.m_docFreeBoard.view.Handle);

            // Put onto the Mainform Document
            SetParent(this.Handle, this.m_docFreeBoard.view.Handle);

            // Request WINTAB Access
            DeviceState_WinTab(this.m_docFreeBoard.view.Handle);

            // Each BringWindowToTop puts its window above the previous one, so the final stacking
            // is trace tools, then this form, then the screen shade, with the spotlight on top.
            if (hWndTraceTools != IntPtr.Zero)
                BringWindowToTop(hWndTraceTools);

            if (this.Visible)
                this.BringToFront();

            if (hWndScreenShade != IntPtr.Zero)
                BringWindowToTop(hWndScreenShade);
            if (hWndSpotLight != IntPtr.Zero)
                BringWindowToTop(hWndSpotLight);
        }

        /// <summary>
        /// Returns true when a Spotlight value of any type exists; the key is created if it is
        /// absent, and any exception yields false.
        /// </summary>
        private bool checkSpotlight()
        {
            bool ret = false;
            try
            {
                RegistryKey Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
                object regResult = Key.GetValue("Spotlight");
                Key.Close();
                if (null != regResult )
                {
                    ret = true;
                }
                return ret;
            }
            catch (Exception) { ;}
            return ret;
        }

        /// <summary>
        /// If the HWND value is missing, unboxing null throws, the exception is caught and
        /// IntPtr.Zero is returned; a non-int value is handled the same way.
        /// </summary>
        private IntPtr GetTRACEEduHWND()
        {
            IntPtr hTraceEduWnd = IntPtr.Zero;
            try
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\FenmeNo\\TRACEEDU");
                object regResult = key.GetValue("HWND");
                key.Close();
                hTraceEduWnd = (IntPtr)((int)regResult);
            }
            catch (Exception) { ;}
            return hTraceEduWnd;
        }
    }
}
