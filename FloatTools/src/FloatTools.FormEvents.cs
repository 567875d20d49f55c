/*
 * Wires the floating tool bar's window lifetime to its own mouse and keyboard events. When the
 * window handle is created, it localizes the context menus, probes the configured devices and
 * starts each enabled input channel, and sets m_bInitialized last. When the handle is destroyed,
 * it stops the WinTab channel and clears that flag. A one-shot device timer repeats the probe and
 * starts WinTab late if the tablet turns up after start-up. Pressing on the bar's free area and
 * dragging changes only its width, while the close button stays on the right edge and the stored
 * bar area follows every size change.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace FloatTools
{
    public partial class FloatTools : Form
    {
        #region shared with TraceBook's MainForm

        /// <summary>
        /// Holds one hot-key message that ProcessHIKey stores, with m_bHaveMsgData set, instead of
        /// handling it while m_bMouseDown is true.
        /// </summary>
        public struct HiKeyStruct
        {
            public System.Windows.Forms.Message hiKeyMsg;
            public bool m_bHaveMsgData;
        }

        public static bool m_bMouseDown = false;
        /// <summary>
        /// A writable copy of the current culture's number format, passed to ParseFloat when
        /// LoadTemplate reads tool indexes.
        /// </summary>
        public static NumberFormatInfo localFormatProvider = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();

        #endregion

        const int SW_HIDE = HIDE;
        const int SW_SHOW = SHOW;

        private void FloatTools_HandleCreated(object sender, System.EventArgs e)
        {
            resource = new ResourceManager("FloatTools.UI-zh-ENG", Assembly.GetExecutingAssembly());
            foreach (ToolStripItem item in contextMenuStrip_tracetools.Items)
            {
                // The key is "floattools_menu" plus the item's current text; without a resource
                // entry the text is kept, which also happens if the handle is created again and
                // the text is already translated.
                item.Text = resource.GetString("floattools_menu" + item.Text) ?? item.Text;
                // Every item is enabled except the Flash converter and the update item, whose
                // click handlers do nothing.
                item.Enabled = item != menuItem_Tablet_SwfToExe && item != zaiToolStripMenuItem;
            }
            foreach (ToolStripItem item in menuItem_SetPos.DropDownItems)
            {
                item.Text = resource.GetString("floattools_menu" + item.Text) ?? item.Text;
            }

            // Must run before the checks below, since it sets the m_bConnectedTo flags they read.
            DetectDevices();
            keyMsg = RegisterWindowMessage("HWWirelessKeyboard");
            if (m_bConnectedToWinTab)
            {
                // A nonzero result marks WinTab as started; the device timer and the destroy
                // handler both test it.
                m_msgWinTab = startWinTab(Handle);
            }
            m_bHardWareMimicry = startHotKey(Handle);
            startCallWndProcHook();
            startWindowMonitor(Handle);
            if (m_bConfigWhiteBoard && m_bConnectedToWhiteBoard)
            {
                RegisterHwndInfo(1, Handle); // Sync with whiteboard
                MapShareMem();
                StartShareMem();
            }
            // Any non-empty PressurePanel app setting turns the panel on.
            m_bConfigPressurePanel = !String.IsNullOrEmpty(ConfigurationSettings.AppSettings.Get("PressurePanel"));
            if (m_bConfigPressurePanel)
            {
                m_bConnectedToPressurePanel = startPressurePanel(Handle);
            }
            m_bInitialized = true;
        }

        private void FloatTools_HandleDestroyed(object sender, System.EventArgs e)
        {
            // Stops WinTab only when a start call returned nonzero.
            if (m_msgWinTab != 0)
            {
                stopWinTab();
            }
            m_bInitialized = false;
        }

        private void DetectDevices()
        {
            // Each flag is true only when the device is both configured and detected; && skips
            // detection of unconfigured devices.
            m_bConnectedToWhiteBoard = m_bConfigWhiteBoard && detectWhiteBoard();
            m_bConnectedToWinTab = m_bConfigWinTab && detectWinTab();
            m_bConnectedToTabletPanel = m_bConfigTabletPanel && detectTabletPanel();
            fConnectedToHanvonsTabletPanel = fConfigHanvonsTabletPanel && detectHanvonTabletPanel();
            fConnectedToLab = m_bConfigLab && detectLabWe();
        }

        private void timer_DeviceState_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes each Start of the timer produce a single probe.
            m_timerDeviceState.Stop();
            DetectDevices();
            // Starts WinTab here only if the tablet became connected after the handle was created.
            if (m_bConnectedToWinTab && m_msgWinTab == 0)
            {
                m_msgWinTab = startWinTab(Handle);
            }
        }

        private void FloatTools_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // WndProc leaves the tool messages alone until the bar has been drawn nFirstDraw times
            if (nFirstDraw > 0)
            {
                // Counts down to zero and stays there.
                nFirstDraw--;
            }
        }

        private void FloatTools_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape makes the same OnDrawScreen call as the mouse tool button.
                OnDrawScreen(5, 0, true);
            }
        }

        #region resizing the bar by its free area

        private void FloatTools_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            fResizeTools = true;
            ptPrevResize = e.Location;
        }

        private void FloatTools_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (fResizeTools)
            {
                // The width grows by the pointer's X movement since the last event and never drops
                // below the minimum; e.g. Width 300, previous X 50, new X 70 gives 320.
                Width = Math.Max(MinimumSize.Width, Width + e.X - ptPrevResize.X);
                // Moving the anchor on every event keeps each step incremental.
                ptPrevResize = e.Location;
            }
        }

        private void FloatTools_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            fResizeTools = false;
        }

        private void FloatTools_MouseEnter(object sender, System.EventArgs e)
        {
            Cursor = Cursors.SizeWE;
        }

        private void FloatTools_MouseLeave(object sender, System.EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        private void FloatTools_Resize(object sender, System.EventArgs e)
        {
            // Keeps the close button flush with the right edge of the client area.
            button_Close.Left = ClientSize.Width - button_Close.Width;
        }

        private void FloatTools_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps m_areaFloatTools in step with every size change, including the resize drag.
            m_areaFloatTools = Width * Height;
        }

        #endregion

        private void menuItem_Tablet_BlackScreen_Click(object sender, System.EventArgs e)
        {
            OnScreenShade(0, 1);
        }

        private void menuItem_Tablet_SwfToExe_Click(object sender, System.EventArgs e)
        {
            // the Flash converter is not part of this project: the item stays disabled
        }

        private void zaiToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // online update has no service here: the item stays hidden and disabled
        }
    }
}
