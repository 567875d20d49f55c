/*
 * Decodes a hot-key message from the hardware keys and runs the matching tool. The low five bits
 * of WParam pick the key, bit 5 (value 32) says whether it is held down, and bits 16 to 23 are
 * passed on as a key mask. Keys 10 to 15 are remapped and either posted to the TraceBook window or
 * turned into a drawing tool. Other keys are shifted down by one, reversed onto commands 2 to 9
 * and dispatched. While the mouse is down, the message is only stored in hiKeyStruct.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace FloatTools
{
    public partial class FloatTools : Form
    {
        public void ProcessHIKey(Message m)
        {
            // While a mouse button is held, the message is parked in hiKeyStruct with its flag
            // set, and no tool changes.
            if (m_bMouseDown)
            {
                hiKeyStruct.hiKeyMsg = m;
                hiKeyStruct.m_bHaveMsgData = true;
                return;
            }
            int wParam, vkMask, scanCode;
            bool isButtonDown;
            ToolStripButton button;
            ToolBarButton toolBarButton;

            // e.g. WParam 0x0041002B: bit 5 is set so the key is down, scanCode and vkMask are
            // 0x41, and the key number is 43 & 0x1f = 11.
            wParam = m.WParam.ToInt32();
            isButtonDown = (wParam & 32) != 0;
            scanCode = (int)((wParam & 0xffff0000) >> 16);
            vkMask = scanCode & 0xff;
            wParam &= 0x1f;
            // prevIndex keeps the masked key number before any remapping.
            prevIndex = wParam;
            if ((10 <= wParam) && (wParam <= 15))
            {
                // Keys 10, 11, 12 and 15 become 15, 14, 22 and 10, so the tool index wParam - 10
                // is 5, 4, 12 or 0; keys 13 and 14 only post a message to the TraceBook window and
                // return.
                switch (wParam)
                {
                    case 10:
                        wParam = 15;
                        break;

                    case 11:
                        wParam = 14;
                        break;

                    case 12:
                        wParam = 22;
                        break;

                    case 13:
                        PostMessage(hWndTraceBook, 2250, 0, 0);
                        return;

                    case 14:
                        PostMessage(hWndTraceBook, 2251, 0, 0);
                        return;

                    case 15:
                        wParam = 10;
                        break;

                    default:
                        break;
                }
                // A held key goes to doubleClick instead of selecting the tool; e.g. key 11 held
                // gives doubleClick(4, vkMask).
                if (isButtonDown)
                {
                    doubleClick(wParam - 10, vkMask);
                    return;
                }
                // Clears the polyline-brush flag only at the first slot whose m_bOperFlag is
                // false; if all ten are set, none is cleared.
                for (int i = 0; i < 10; i++)
                {
                    if (!m_docFreeBoard.view.m_bOperFlag[i])
                    {
                        m_docFreeBoard.m_bPolylineBrush[i] = false;
                        break;
                    }
                }
                // Outside multi-pen mode the matching button is looked up by ImageIndex, strip
                // first, then toolbar; a strip match becomes the one checked strip button.
                if (IsMultiPenMode() == IntPtr.Zero)
                {
                    foreach (var item in m_tbTop1.Items)
                    {
                        button = item as ToolStripButton;
                        if (button.ImageIndex == wParam - 10)
                        {
                            button.CheckState = CheckState.Checked;
                            if (lastButton1 != null)
                            {
                                lastButton1.CheckState = CheckState.Unchecked;
                            }
                            lastButton1 = button;
                            OnDrawScreen(wParam - 10, vkMask, false);
                            return;
                        }
                    }
                    foreach (var item in m_tbTop.Buttons)
                    {
                        toolBarButton = item as ToolBarButton;
                        if (toolBarButton.ImageIndex == wParam - 10)
                        {
                            lastButton = toolBarButton;
                            OnDrawScreen(wParam - 10, vkMask, false);
                            return;
                        }
                    }
                }
                // Reached in multi-pen mode or when no button has that ImageIndex; the tool is
                // still selected.
                OnDrawScreen(wParam - 10, vkMask, false);
                return;
            }

            // The switch below maps 1..8 to 10 - n; e.g. raw key 3 becomes 2 then 8, the screen
            // shade, and raw key 9 becomes 8 then 2, the keyboard command. Values the switch does
            // not match keep their decremented value, so raw 0 or 16..31 reach no command.
            wParam--;

            switch (wParam)
            {
                case 1:
                    wParam = 9;
                    break;

                case 2:
                    wParam = 8;
                    break;

                case 3:
                    wParam = 7;
                    break;

                case 4:
                    wParam = 6;
                    break;

                case 5:
                    wParam = 5;
                    break;

                case 6:
                    wParam = 4;
                    break;

                case 7:
                    wParam = 3;
                    break;

                case 8:
                    wParam = 2;
                    break;
            }

            if (wParam == 2)
            {
                if (!isButtonDown)
                {
                    // A start-up command of two characters or fewer is replaced by the KeyBoard
                    // app setting under the system directory.
                    if (m_cmdStartUp.Length <= 2)
                    {
                        m_cmdStartUp = Environment.SystemDirectory + "\\" +
                                       ConfigurationSettings.AppSettings.Get("KeyBoard");
                    }
                    m_cmdStartUp = m_cmdStartUp.ToUpper();
                    // The test runs on the upper-cased path, so osk or osk.exe in any letter case
                    // matches.
                    if (m_cmdStartUp.EndsWith("OSK.EXE") || m_cmdStartUp.EndsWith("OSK"))
                    {
                        int lcid = CultureInfo.CurrentUICulture.LCID;
                        String microsoftInputMethodEditor = @"C:\Program Files\Common Files\microsoft shared\ink\mip.exe";
                        // With primary UI language id 4, Windows version 6.1 and no ink
                        // input-panel executable, the system on-screen keyboard is opened
                        // directly; otherwise ScreenKeyboard runs.
                        if ((lcid & 0x3ff) == 0b100
                            && Environment.OSVersion.Version.Major == 6
                            && Environment.OSVersion.Version.Minor == 1
                            && !File.Exists(microsoftInputMethodEditor))
                        {
                            String sOSK = Environment.SystemDirectory + "\\osk.exe";
                            ShellExecute(IntPtr.Zero, "open", sOSK, "", Environment.SystemDirectory + "\\", 1);
                        }
                        else
                        {
                            ScreenKeyboard();
                        }
                    }
                    else
                    {
                        // Any other command is launched with its own folder, everything before the
                        // last backslash, as the working directory.
                        String sPath = m_cmdStartUp.Substring(0, m_cmdStartUp.LastIndexOf('\\'));
                        ShellExecute(IntPtr.Zero, "open", m_cmdStartUp, "", sPath, 1);
                    }
                }
                else
                {
                    try
                    {
                        // A held key runs Startup on a new thread; only errors in creating or
                        // starting that thread reach the message box.
                        var t = new Thread(Startup);
                        t.Start();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                }
            }
            else if (wParam == 3)
            {
                AdjustPosition(0, 1);
            }
            else if (wParam == 4)
            {
                OnMouseRightButton();
            }
            else if (wParam == 5)
            {
                // Hides the bar when it is visible and not fully transparent; otherwise shows it
                // and, unless drawing has started, releases the last toolbar button.
                if (Visible && Opacity != 0)
                {
                    Hide();
                }
                else
                {
                    if (!m_bDrawScreenStarted)
                    {
                        if (lastButton != null)
                        {
                            lastButton.Pushed = false;
                        }
                    }
                    Show();
                }
                // Either way, a transparent or partly transparent bar is restored to full opacity
                // and normal window state.
                if (Opacity != 1)
                {
                    WindowState = FormWindowState.Normal;
                    Opacity = 1;
                }
                if (Visible)
                {
                    BringToFront();
                }
            }
            else if (wParam == 6)
            {
                Magnify();
            }
            else if (wParam == 7)
            {
                OnSpotLight();
            }
            else if (wParam == 8)
            {
                OnScreenShade(0, 1);
            }
            else if (wParam == 9)
            {
                OnScreenStillCapture();
            }
            // Records the remapped command; keys 10 to 15 return earlier and leave it unchanged.
            _prevMsgCommand = wParam;
        }
    }
}
