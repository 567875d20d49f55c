/*
 * Sends drawing-tool commands to whichever target is active. The commands are eraser 0, pens 1–4,
 * end-drawing 5 and a fifth pen 12. The possible targets are a trace-book window or another trace
 * window that is on top, PowerPoint's slide-show pen when nOfficeOption is 1, or the program's own
 * FreeBoard overlay shown over a fresh screenshot. Pen settings are kept as strings in the
 * m_arrayPen tables. doubleClick opens a ConfigPanel for one command. closeConfigPanel writes the
 * confirmed values back into the table and the board, replays the command through OnDrawScreen,
 * and saves every pen to pens.xml. The rest toggles the screen-shade and spotlight helper
 * processes and left-hand mode, and a timer ends Excel or Word mode when that window goes away.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using System.Xml;
using Microsoft.Win32;
using System.Configuration;
using System.Drawing.Imaging;
using File = System.IO.File;
using WindowsUtilities;

namespace FloatTools
{
    public partial class FloatTools : Form
    {
        #region 前端绘制
        /// <summary>
        /// Handles one tool command. bFromFloatTools picks the trace-book message base (1274 rather
        /// than 1224). It also decides whether ending a session shows the taskbar again, and it
        /// stops the eraser command from sending the close key when there is no session. index is
        /// passed on only for the eraser during a session; pen commands always use board index 0.
        /// </summary>
        public void OnDrawScreen(int cmd, int index, bool bFromFloatTools)
        {
            RegistryKey regOfficeToolBaseKey;
            try
            {
                // Reloads the office-tools handle from the registry on every call. Any exception
                // is swallowed, so the previously stored handle stays in use.
                regOfficeToolBaseKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
                object oOfficeToolHwnd = regOfficeToolBaseKey.GetValue("OfficeToolHWND");
                if (null != regOfficeToolBaseKey)
                    regOfficeToolBaseKey.Close();
                m_hWndOfficeTools = (IntPtr)(Int32)oOfficeToolHwnd;
            }
            catch (Exception) { }

            IntPtr hWnd = IntPtr.Zero;

            // The Excel and Word branches below may reset nOfficeOption to 0 when their window is
            // minimized. The end of the method restores this saved value and shows the office
            // tools again.
            int optionBackup = nOfficeOption;
            // Only 0–5 and 12 go on. For example, 7 or -1 returns here, while 12 passes.
            if (cmd < 0 || cmd > 5 && cmd != 12)
            {
                return;
            }

            // Ending a session also leaves left-hand mode and unchecks its menu item.
            if (cmd == 5 && menuItem_MouseRightButton.Checked)
            {
                SwapMouseButton(false);
                menuItem_MouseRightButton.Checked = false;
            }

            if (hWndTraceBook != IntPtr.Zero && nOfficeOption == 0)
            {
                if (isTraceBookOnTop(hWndTraceBook))
                {
                    uint wParam, lParam;
                    // Parameter packing: the eraser sends its width with 0, pens send their width
                    // and their ARGB color reinterpreted as uint, and command 5 sends zeros.
                    if (cmd == 0)
                    {
                        wParam = (uint)m_docFreeBoard.view.m_nEraserWidth[0];
                        lParam = 0;
                    }
                    else if (cmd > 0 && cmd < 5)
                    {
                        SortedList arrPen = m_arrayPen[cmd - 1];
                        wParam = uint.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                        lParam = (uint)int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider);
                    }
                    else
                    {
                        wParam = 0;
                        lParam = 0;
                    }

                    // Command 12 falls into the zero case above and is then refilled from pen slot
                    // 4.
                    if (cmd == 12)
                    {
                        SortedList arrPen = m_arrayPen[4];
                        wParam = uint.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                        lParam = (uint)int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider);
                    }

                    // The message number is the base plus the command. For example, pen 3 becomes
                    // 1277 from the floating tools or 1227 otherwise.
                    if (bFromFloatTools)
                    {
                        PostMessage(hWndTraceBook, 1274 + cmd, wParam, lParam);
                    }
                    else
                    {
                        PostMessage(hWndTraceBook, 1224 + cmd, wParam, lParam);
                    }
                    return;
                }
                else if ((hWnd = IsTraceEDUOnTop()) != IntPtr.Zero ||
                    (hWnd = GetTRACEEduHWND()) != IntPtr.Zero && nOfficeOption == 0 && !IsIconic(GetTRACEEduHWND()))
                {
                    switch (cmd)
                    {
                        case 5:
                            PostMessage(hWnd, 0x7e9, 0, 0);
                            return;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            SortedList arrPen = m_arrayPen[cmd - 1];
                            uint wParam = uint.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                            uint lParam = (uint)int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider);
                            // Pens are numbered in reverse: pen 1 posts 0x7ed and pen 4 posts
                            // 0x7ea. Command 12 has no case here, so it is dropped.
                            PostMessage(hWnd, 0x7ea + 4 - cmd, wParam, lParam);
                            return;
                        case 0:
                            int nWidth = m_docFreeBoard.view.m_nEraserWidth[0];
                            PostMessage(hWnd, 0x7ee, (uint)nWidth, 0);
                            return;
                        default:
                            return;
                    }
                }
                else if (!IsIconic(hWndTraceBook) && !m_bDrawScreenStarted)
                {
                    uint wParam, lParam;
                    if (cmd == 0)
                    {
                        wParam = (uint)m_docFreeBoard.view.m_nEraserWidth[0];
                        lParam = 0;
                    }
                    else if (cmd > 0 && cmd < 5)
                    {
                        SortedList arrPen = m_arrayPen[cmd - 1];
                        wParam = uint.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                        lParam = (uint)int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider);
                    }
                    else
                    {
                        wParam = 0;
                        lParam = 0;
                    }

                    if (cmd == 12)
                    {
                        SortedList arrPen = m_arrayPen[4];
                        wParam = uint.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                        lParam = (uint)int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider);
                    }

                    if (bFromFloatTools)
                    {
                        PostMessage(hWndTraceBook, 1274 + cmd, wParam, lParam);
                    }
                    else
                    {
                        PostMessage(hWndTraceBook, 1224 + cmd, wParam, lParam);
                    }
                    return;
                }
            }
            // The same dispatch as above, reached when there is no trace book or when its branch
            // did not apply.
            if ((hWnd = IsTraceEDUOnTop()) != IntPtr.Zero &&
                        nOfficeOption == 0)
            {
                switch (cmd)
                {
                    case 5:
                        PostMessage(hWnd, 0x7e9, 0, 0);
                        return;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        SortedList arrPen = m_arrayPen[cmd - 1];
                        uint wParam = uint.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                        uint lParam = (uint)int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider);
                        PostMessage(hWnd, 0x7ea + 4 - cmd, wParam, lParam);
                        return;
                    case 0:
                        int nWidth = m_docFreeBoard.view.m_nEraserWidth[0];
                        PostMessage(hWnd, 0x7ee, (uint)nWidth, 0);
                        return;
                    default:
                        return;
                }
            }

            // Pen commands are ignored while any of the ten erasing slots is active.
            if (cmd >= 1 && cmd <= 4)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (m_docFreeBoard.view.m_bErasing[i])
                    {
                        return;
                    }
                }
            }

            // Ends drawing: removes the overlay, optionally writes recorded strokes, and restores
            // the z-order of the helper windows.
            if (cmd == 5 || cmd == 15)
            {
                SetParent(Handle, IntPtr.Zero);
                SetParent(m_docFreeBoard.view.Handle, IntPtr.Zero);

                // In PowerPoint mode the slide show's pointer goes back to an arrow, and the
                // method returns without touching the overlay.
                if (m_bSupportPPTDraw && nOfficeOption == 1)
                {
                    try
                    {
                        appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
                        appPPT.ActivePresentation.SlideShowWindow.View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerArrow;
                    }
                    catch (Exception){}
                    return;
                }

                if (m_bDrawScreenStarted)
                {
                    hWnd = IntPtr.Zero;
                    // The still-capture window stored in the registry is detached from the overlay
                    // before the overlay is hidden.
                    RegistryKey regScreenStillCaptureBaseKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\ScreenStillCapture");
                    object regValue = regScreenStillCaptureBaseKey.GetValue("HWND");
                    regScreenStillCaptureBaseKey.Close();
                    if (regValue != null)
                    {
                        hWnd = (IntPtr)(Int32)regValue;
                        SetParent(hWnd, IntPtr.Zero);
                    }

                    // Stroke file layout, in BitConverter's native byte order: an 8-byte
                    // timestamp, 4-byte ARGB color, 4-byte width, 8-byte time and 4-byte point
                    // count, followed by a 4-byte float X and Y for each point. m_lstTrackInfo
                    // holds four entries per stroke in that order. A stroke with three points
                    // therefore takes 28 + 24 = 52 bytes, and strokes with no points are skipped.
                    if (m_bRecordTrack)
                    {
                        int iLen = m_docFreeBoard.view.m_lstTrackPoint.Count;
                        if (iLen > 0)
                        {
                            long lTimeStamp = (long)m_docFreeBoard.view.m_lstTrackInfo[0];
                            // The file is named after the first stroke's timestamp.
                            string strFile = TrackFilePath + lTimeStamp.ToString();
                            FileStream file = System.IO.File.Open(strFile, FileMode.OpenOrCreate);
                            for (int i = 0; i < m_docFreeBoard.view.m_lstTrackPoint.Count; i++)
                            {
                                ArrayList lstPoint = (ArrayList)m_docFreeBoard.view.m_lstTrackPoint[i];
                                int iCount = lstPoint.Count;
                                if (iCount == 0) continue;
                                lTimeStamp = (long)m_docFreeBoard.view.m_lstTrackInfo[i * 4 + 0];
                                Color colorPen= (Color)m_docFreeBoard.view.m_lstTrackInfo[i * 4 + 1];
                                int iWidth = (int)m_docFreeBoard.view.m_lstTrackInfo[i * 4 + 2];
                                long lTime = (long)m_docFreeBoard.view.m_lstTrackInfo[i * 4 + 3];
                                file.Write(BitConverter.GetBytes(lTimeStamp), 0, 8);
                                file.Write(BitConverter.GetBytes(colorPen.ToArgb()), 0, 4);
                                file.Write(BitConverter.GetBytes(iWidth), 0, 4);
                                file.Write(BitConverter.GetBytes(lTime), 0, 8);
                                file.Write(BitConverter.GetBytes(iCount), 0, 4);
                                for (int j = 0; j < iCount; j++)
                                {
                                    PointF pt = (PointF)lstPoint[j];
                                    file.Write(BitConverter.GetBytes(pt.X), 0, 4);
                                    file.Write(BitConverter.GetBytes(pt.Y), 0, 4);
                                }
                            }
                            file.Close();
                            file = null;
                            // Both lists are cleared together so stroke indexes stay aligned with
                            // their four info entries in the next session.
                            m_docFreeBoard.view.m_lstTrackPoint.Clear();
                            m_docFreeBoard.view.m_lstTrackInfo.Clear();
                        }
                    }

                    // Returns every one of the ten board slots to idle before the board is hidden.
                    for (int i = 0; i < 10; i++)
                        m_docFreeBoard.SetDocState(FreeBoardDoc._eDocState.STATE_IDLE, i);
                    m_docFreeBoard.Hide();
                }

                if (cmd == 5)
                {
                    // The taskbar is shown again only for a request from the floating tools
                    // outside PowerPoint mode.
                    if (bFromFloatTools && nOfficeOption != 1)
                    {
                        ShowWindow(m_hWndShellTrayWnd, (int)SW.SHOW);
                    }
                }

                // Keeps the shade and spotlight windows above everything after the overlay is torn
                // down.
                if (hWndScreenShade != IntPtr.Zero)
                {
                    BringWindowToTop(hWndScreenShade);
                }

                if (hWndSpotLight != IntPtr.Zero)
                {
                    BringWindowToTop(hWndSpotLight);
                }

                Owner = null;
                m_bDrawScreenStarted = false;
                buttonSwitch.Enabled = false;

                SetMultiPenTargetWnd(IntPtr.Zero);
                SetMultiPenMode(IntPtr.Zero);

                // wParam 0 tells each media player that drawing has ended. The start path sends 1
                // together with the overlay handle.
                if (hWndMediaPlayer.Count > 0)
                {
                    for (int i = 0; i < hWndMediaPlayer.Count; i++)
                        PostMessage((IntPtr)hWndMediaPlayer[i], 1124, 0, 0);
                }

                // The flag was cleared just above, so the view is always hidden at this point.
                if (!m_bDrawScreenStarted)
                {
                    m_docFreeBoard.view.Hide();
                }

                SetParent(m_frmOfficeTools.Handle, IntPtr.Zero);

                m_docFreeBoard.view.Cursor = Cursors.Default;

                // When recording, a screenshot taken at the end of the session is saved as JPEG,
                // named by the performance counter value.
                if (m_bRecordTrack)
                {
                    long lTimeStamp = 0;
                    QueryPerformanceCounter(ref lTimeStamp);
                    Image image = getScreen(IntPtr.Zero);
                    image.Save(TrackFilePath + lTimeStamp.ToString() + ".jpg", ImageFormat.Jpeg);
                }

                // Returns focus to the PowerPoint slide show and releases that COM reference.
                if (nOfficeOption == 1)
                {
                    try
                    {
                    appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
                    if (appPPT != null)
                    {
                        try
                        {
                            appPPT.ActivePresentation.SlideShowWindow.Activate();
                            Marshal.ReleaseComObject(appPPT);
                            appPPT = null;
                        }
                        catch (Exception){}
                    }
                    }
                    catch (Exception) { }
                }

                SetMultiPenMode(IntPtr.Zero);
                SetMultiPenTargetWnd(IntPtr.Zero);
                return;
            }

            if (cmd == 0)
            {
                // Eraser in PowerPoint mode: the slide-show pointer is hidden, and the reference
                // is released on both success and failure.
                if (m_bSupportPPTDraw && nOfficeOption == 1)
                {
                    try
                    {
                    appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
                    appPPT.ActivePresentation.SlideShowWindow.View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerNone;
                    Marshal.ReleaseComObject(appPPT);
                    appPPT = null;
                    }
                    catch (Exception)
                    {
                        if (appPPT != null)
                        {
                            Marshal.ReleaseComObject(appPPT);
                            appPPT = null;
                        }
                    }
                    return;
                }

                // During an overlay session with no config panel open, the eraser is applied
                // directly with the caller's board index.
                if (m_bDrawScreenStarted && !m_bConfigPanelStarted)
                {
                    drawScreen(cmd, index, bFromFloatTools);
                    return;
                }
                else
                {
                    // Outside a session, the eraser command closes any open config panel. A call
                    // not from the floating tools also sends the close key.
                    if (m_ConfigPanel != null)
                    {
                        closeConfigPanel();
                    }
                    if (bFromFloatTools) return;
                    sendCloseKey();
                    return;
                }
            }
            else
            {
                if (!m_bDrawScreenStarted)
                {
                    bool bVisible = Visible;

                    // PowerPoint pen: the stored ARGB value has its red and blue bytes swapped
                    // while alpha and green are kept. For example, 0xFF112233 becomes 0xFF332211
                    // before it is assigned to PointerColor.RGB.
                    if (m_bSupportPPTDraw && nOfficeOption == 1)
                    {
                        SortedList arrPen = m_arrayPen[cmd == 12 ? 4 : cmd - 1];
                        int nPenWidth = int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                        uint unPenColor = (uint)int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider);
                        uint red = (unPenColor & 0x00FF0000) >> 16;
                        uint blue = (unPenColor & 0x000000FF) << 16;
                        unPenColor &= 0xFF00FF00;
                        unPenColor |= red;
                        unPenColor |= blue;

                        try
                        {
                        appPPT = (Microsoft.Office.Interop.PowerPoint.Application)Marshal.GetActiveObject("PowerPoint.Application");
                        appPPT.ActivePresentation.SlideShowWindow.View.PointerColor.RGB = (int)unPenColor;
                        // Sleep(0) gives up the rest of the time slice between the two identical
                        // color writes.
                        Thread.Sleep(0);
                        appPPT.ActivePresentation.SlideShowWindow.View.PointerColor.RGB = (int)unPenColor;
                        appPPT.ActivePresentation.SlideShowWindow.View.PointerType = Microsoft.Office.Interop.PowerPoint.PpSlideShowPointerType.ppSlideShowPointerPen;
                        appPPT.ActivePresentation.SlideShowWindow.Activate();
                        SetForegroundWindow((IntPtr)appPPT.ActivePresentation.SlideShowWindow.HWND);
                        Marshal.ReleaseComObject(appPPT);
                        appPPT = null;
                        }
                        catch (Exception)
                        {
                            if (appPPT != null)
                            {
                                Marshal.ReleaseComObject(appPPT);
                                appPPT = null;
                            }
                        }

                        // Raises the still-capture window if its stored handle is still a window.
                        // PowerPoint mode then returns without starting an overlay.
                        hWnd = IntPtr.Zero;
                        RegistryKey regScreenStillCaptureBaseKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\ScreenStillCapture");
                        object regValue = regScreenStillCaptureBaseKey.GetValue("HWND");
                        regScreenStillCaptureBaseKey.Close();
                        if (regValue != null)
                        {
                            if (!IsWindow((IntPtr)(Int32)regValue)) return;
                            hWnd = (IntPtr)(Int32)regValue;
                            BringWindowToTop(hWnd);
                        }
                        return;
                    }

                    // Each live media player is asked synchronously to take the overlay, and
                    // players that answer 0 are counted. For example, if two of three answer 0,
                    // the count is 2, the command is stored in m_nCmdDuringPlayer and nothing more
                    // happens on this call.
                    if (hWndMediaPlayer.Count > 0)
                    {
                        m_nWaitingVideoPlayer = 0;
                        for (int i = 0; i < hWndMediaPlayer.Count; i++)
                        {
                            if (IsWindow((IntPtr)hWndMediaPlayer[i]) &&
                                SendMessage((IntPtr)hWndMediaPlayer[i], 1124, 1, (uint)m_docFreeBoard.view.Handle.ToInt32()) == 0)
                            {
                                m_nWaitingVideoPlayer++;
                            }
                        }
                        if (m_nWaitingVideoPlayer > 0)
                        {
                            m_nCmdDuringPlayer = cmd;
                            return;
                        }
                    }

                    // Set before the screenshot, so later calls see a session already running.
                    m_bDrawScreenStarted = true;

                    hWnd = IntPtr.Zero;
                    RegistryKey regScreenStillCaptureBaseKey1 = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really\\ScreenStillCapture");
                    object regValue1 = regScreenStillCaptureBaseKey1.GetValue("HWND");
                    regScreenStillCaptureBaseKey1.Close();
                    if (regValue1 != null)
                    {
                        if (IsWindow((IntPtr)(Int32)regValue1))
                        {
                            hWnd = (IntPtr)(Int32)regValue1;
                            SetParent(hWnd, m_docFreeBoard.view.Handle);
                        }
                    }

                    // The capture window is hidden, the form is redrawn, and the thread waits 500
                    // ms so the capture window does not appear in the screenshot.
                    if (hWnd != IntPtr.Zero)
                    {
                        ShowWindow(hWnd, (int)SW.HIDE);
                        RedrawWindow(Handle, IntPtr.Zero, IntPtr.Zero, 256);
                        Thread.Sleep(500);
                    }

                    Image image = getScreen(IntPtr.Zero);

                    if (hWnd != IntPtr.Zero)
                    {
                        ShowWindow(hWnd, (int)SW.SHOW);
                        SetParent(hWnd, m_docFreeBoard.view.Handle);
                    }

                    if (m_bRecordTrack)
                    {
                        long lTimeStamp = 0;
                        QueryPerformanceCounter(ref lTimeStamp);
                        image.Save(TrackFilePath + lTimeStamp.ToString() + ".jpg", ImageFormat.Jpeg);
                    }

                    // Excel mode: a minimized window ends Office mode. Otherwise GetBorder packs X
                    // into the high 16 bits and Y into the low 16, so 0x00200018 gives 32 and 24;
                    // a result of 0 uses those same defaults. Only the origin is offset by the
                    // border, and width and height come from the full window rectangle.
                    if (nOfficeOption == 3)
                    {
                        if (IsIconic(hExcelWnd))
                        {
                            timerExcelWord.Stop();
                            nOfficeOption = 0;
                            m_frmOfficeTools.Hide();
                        }
                        else
                        {
                            uint wdBorder = GetBorder(hExcelWnd);
                            if (wdBorder == 0)
                            {
                                nExcelBorderX = 32;
                                nExcelBorderY = 24;
                            }
                            else
                            {
                                nExcelBorderX = (int)(wdBorder >> 16);
                                nExcelBorderY = (int)(wdBorder & 65535);
                            }
                            WindowsUtilities.RECT rect = new WindowsUtilities.RECT();
                            WindowsUtilities.User32Dll.GetWindowRect(hExcelWnd, ref rect);
                            nLeftExcel = rect.left + nExcelBorderX;
                            nTopExcel = rect.top + nExcelBorderY;
                            nWidthExcel = rect.right - rect.left;
                            nHeightExcel = rect.bottom - rect.top;
                        }
                    }
                    // Word mode uses the full window rectangle with no border offset.
                    if (nOfficeOption == 2)
                    {
                        if (IsIconic(hWordWnd))
                        {
                            timerExcelWord.Stop();
                            nOfficeOption = 0;
                            m_frmOfficeTools.Hide();
                        }
                        else
                        {
                            WindowsUtilities.RECT rect = new WindowsUtilities.RECT();
                            WindowsUtilities.User32Dll.GetWindowRect(hWordWnd, ref rect);
                            nLeftWord = rect.left;
                            nTopWord = rect.top;
                            nWidthWord = rect.right - rect.left;
                            nHeightWord = rect.bottom - rect.top;
                        }
                    }

                    // Keeps the toolbar hidden if it was hidden on entry.
                    if (!bVisible) Hide();

                    m_docFreeBoard.Show(image);

                    // Reached in PowerPoint mode only when PowerPoint drawing is not supported,
                    // because the supported case returned earlier.
                    if (nOfficeOption == 1)
                    {
                        ShowWindow(m_hWndShellTrayWnd, (int)SW.HIDE);
                    }
                }
            }
            // Every pen command that gets this far applies the pen to board 0 and marks the
            // session as running.
            drawScreen(cmd, 0, bFromFloatTools);
            m_bDrawScreenStarted = true;
            buttonSwitch.Enabled = true;

            // In PowerPoint mode the office-tools window is posted 5064 instead of being
            // reparented into the overlay view.
            notifyTraceMiscTool(m_docFreeBoard.view.Handle);
            if (m_bPptFlags)
                PostMessage(m_hWndOfficeTools, 5064, 0, 0);
            else
                SetParent(m_frmOfficeTools.Handle, m_docFreeBoard.view.Handle);

            // Parenting the toolbar into the overlay view keeps it above the full-screen drawing
            // surface.
            SetParent(Handle, m_docFreeBoard.view.Handle);

            DeviceState_WinTab(m_docFreeBoard.view.Handle);

            // Z-order is built in sequence: trace tools, then the toolbar, then the office tools.
            // Shade and spotlight come last so they end up on top.
            if (hWndTraceTools != IntPtr.Zero) BringWindowToTop(hWndTraceTools);

            if (Visible) this.BringToFront();
            if (m_bPptFlags) PostMessage(m_hWndOfficeTools, 5064, 0, 0);
            else if (m_frmOfficeTools.Visible) m_frmOfficeTools.BringToFront();

            if (hWndScreenShade != IntPtr.Zero) BringWindowToTop(hWndScreenShade);
            if (hWndSpotLight != IntPtr.Zero) BringWindowToTop(hWndSpotLight);

            // Restores the Office mode that an Excel or Word branch may have cleared, and shows
            // the office tools again unless PowerPoint flags are set.
            if (optionBackup != 0)
            {
                nOfficeOption = optionBackup;
                if (!m_bPptFlags) m_frmOfficeTools.Show();
            }
        }

        /// <summary>
        /// Acts only when a panel is open. Confirmed values go to board slot 0 and to the pen table
        /// for the panel's command: slots 0–3 for pens 1–4, slot 4 for 12, and slot 5 holding only
        /// the eraser width for 0. All pens are written to pens.xml whether or not the panel was
        /// confirmed. The three fields are reset even when no panel was open.
        /// </summary>
        public void closeConfigPanel()
        {
            if (m_bConfigPanelStarted && m_ConfigPanel != null)
            {
                m_ConfigPanel.Hide();
                m_bConfigPanelStarted = false;
                if (m_ConfigPanel.isConfirmed())
                {
                    if (m_nConfigPanelCmd >= 1 && m_nConfigPanelCmd <= 4)
                    {
                        // The ref local writes the new color straight into the board's slot 0.
                        ref Color colorPen = ref m_docFreeBoard.m_colorStroke[0];
                        colorPen = m_ConfigPanel.getColor();
                        m_docFreeBoard.m_widthStroke[0] = m_ConfigPanel.getWidth();
                        SortedList arrPen = m_arrayPen[m_nConfigPanelCmd - 1];
                        // The color is stored as a decimal ARGB string so OnDrawScreen and
                        // doubleClick can parse it back with the same provider.
                        arrPen.SetByIndex(arrPen.IndexOfKey("color"), m_ConfigPanel.getColor().ToArgb().ToString(localFormatProvider));
                        arrPen.SetByIndex(arrPen.IndexOfKey("width"), m_ConfigPanel.getWidth().ToString(localFormatProvider));
                    }
                    else if (m_nConfigPanelCmd == 0)
                    {
                        m_docFreeBoard.view.m_nEraserWidth[0] = m_ConfigPanel.getWidth();
                        SortedList arrPen = m_arrayPen[5];
                        arrPen.SetByIndex(arrPen.IndexOfKey("width"), m_ConfigPanel.getWidth().ToString(localFormatProvider));
                    }
                    else if (m_nConfigPanelCmd == 12)
                    {
                        ref Color colorPen = ref m_docFreeBoard.m_colorStroke[0];
                        colorPen = m_ConfigPanel.getColor();
                        m_docFreeBoard.m_widthStroke[0] = m_ConfigPanel.getWidth();
                        SortedList arrPen = m_arrayPen[4];
                        arrPen.SetByIndex(arrPen.IndexOfKey("color"), m_ConfigPanel.getColor().ToArgb().ToString(localFormatProvider));
                        arrPen.SetByIndex(arrPen.IndexOfKey("width"), m_ConfigPanel.getWidth().ToString(localFormatProvider));
                    }
                    // The two conditions exclude each other, so the command is replayed at most
                    // once, sending the new pen settings to the trace book or the overlay.
                    if (hWndTraceBook != IntPtr.Zero && isTraceBookOnTop(hWndTraceBook) && !m_bDrawScreenStarted)
                    {
                        OnDrawScreen(m_nConfigPanelCmd, 0, false);
                    }
                    if (m_bDrawScreenStarted)
                    {
                        OnDrawScreen(m_nConfigPanelCmd, 0, false);
                    }
                }
                // Builds a fresh document with an AllPen root and one Pen child per table, then
                // overwrites pens.xml in the startup folder.
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml("<AllPen />");
                SaveTemplate(xmlDocument["AllPen"]);
                string fileName = Application.StartupPath + "\\pens.xml";
                xmlDocument.Save(fileName);
            }
            m_ConfigPanel = null;
            m_bConfigPanelStarted = false;
            m_nConfigPanelCmd = -1;
        }

        /// <summary>
        /// Writes the first m_nCountOfPen pen tables as Pen elements. Each attribute appears only
        /// if its key exists in the table.
        /// </summary>
        private void SaveTemplate(XmlElement xml)
        {
            for (int i = 0; i < m_nCountOfPen; i++)
            {
                SortedList arrPen = m_arrayPen[i];
                XmlElement element = AddXmlNode(XmlPenName, xml);
                if (arrPen.ContainsKey("index"))
                {
                    element.SetAttribute("index", (string)arrPen.GetByIndex(arrPen.IndexOfKey("index")));
                }
                if (arrPen.ContainsKey("color"))
                {
                    element.SetAttribute("color", (string)arrPen.GetByIndex(arrPen.IndexOfKey("color")));
                }
                if (arrPen.ContainsKey("width"))
                {
                    element.SetAttribute("width", (string)arrPen.GetByIndex(arrPen.IndexOfKey("width")));
                }
            }
        }

        /// <summary>
        /// When root is the XmlDocument itself its OwnerDocument is null, so root is used as the
        /// factory. Returns the newly appended element.
        /// </summary>
        public static XmlElement AddXmlNode(string name, XmlNode root)
        {
            XmlDocument doc = root.OwnerDocument;
            if (doc == null)
            {
                doc = (XmlDocument)root;
            }
            return (XmlElement)root.AppendChild(doc.CreateElement(name));
        }
        /// <summary>
        /// Picks m, the multi-pen slot among 1–9 with the smallest X that is at least -90, starting
        /// from slot 1. For example, X values of -100, 50 and 20 in slots 1–3 end with m = 3. If no
        /// slot qualifies, m stays 1. m chooses only the eraser width shown in the panel.
        /// </summary>
        public void doubleClick(int nCmd, int index)
        {
            int m = 1;
            for (int i = 2; i < 10; i++)
            {
                if (m_docFreeBoard.view.m_ptPrevMultiPen[i].X >= -90)
                {
                    if(m_docFreeBoard.view.m_ptPrevMultiPen[i].X < m_docFreeBoard.view.m_ptPrevMultiPen[m].X ||
                       m_docFreeBoard.view.m_ptPrevMultiPen[m].X < -90)
                    {
                        m = i;
                    }
                }
            }
            if (hWndTraceBook != IntPtr.Zero && isTraceBookOnTop(hWndTraceBook) && !m_bDrawScreenStarted)
            {
            }

            // A double click while a panel is open closes it and applies any confirmed values,
            // instead of opening a second panel.
            if (m_bConfigPanelStarted)
            {
                closeConfigPanel();
                return;
            }

            // Opens a color-enabled panel set to the pen's current width and color, and records
            // the command so closeConfigPanel knows where to write the result.
            if (nCmd >= 1 && nCmd <= 4)
            {
                SortedList arrPen = m_arrayPen[nCmd - 1];
                Color color = Color.FromArgb(int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider));
                int width = int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                m_ConfigPanel = new ConfigPanel(width, color, true, this);
                m_bConfigPanelStarted = true;
                m_nConfigPanelCmd = nCmd;
                m_ConfigPanel.Show();
                m_ConfigPanel.BringToFront();
                m_ConfigPanel.Activate();
            }
            else if (nCmd == 0)
            {
                
                // The eraser panel starts at slot m's eraser width, with color disabled and black
                // as a placeholder.
                m_ConfigPanel = new ConfigPanel(m_docFreeBoard.view.m_nEraserWidth[m], Color.Black, false, this);
                m_bConfigPanelStarted = true;
                m_nConfigPanelCmd = nCmd;
                m_ConfigPanel.Show();
                m_ConfigPanel.BringToFront();
                m_ConfigPanel.Activate();
            }
            else if (nCmd == 12)
            {
                SortedList arrPen = m_arrayPen[4];
                Color color = Color.FromArgb(int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("color")), localFormatProvider));
                int width = int.Parse((string)arrPen.GetByIndex(arrPen.IndexOfKey("width")), localFormatProvider);
                m_ConfigPanel = new ConfigPanel(width, color, true, this);
                m_bConfigPanelStarted = true;
                m_nConfigPanelCmd = nCmd;
                m_ConfigPanel.Show();
                m_ConfigPanel.BringToFront();
                m_ConfigPanel.Activate();
            }
        }
        /// <summary>
        /// Toggles the screen shade. When the trace book is on top in normal mode it gets message
        /// 1230 instead. Closing posts 18 to the shade window, removes the "Spotlight" registry
        /// value if present, and clears the state.
        /// </summary>
        public void OnScreenShade(int nIndexBoard, int nCoundBoard)
        {
            if (hWndTraceBook != IntPtr.Zero && nOfficeOption == 0 && isTraceBookOnTop(hWndTraceBook))
            {
                PostMessage(hWndTraceBook, 1230, 0, 0);
                return;
            }
            RegistryKey regBaseKey;
            if (hWndScreenShade != IntPtr.Zero)
            {
                PostMessage(hWndScreenShade, 18, 0, 0);

                regBaseKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
                if (regBaseKey.GetValue("Spotlight") != null)
                {
                    regBaseKey.DeleteValue("Spotlight");
                }

                regBaseKey.Close();

                hWndScreenShade = IntPtr.Zero;
                m_bScreenShadeStarted = false;
            }
            else
            {

                string strFile = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("ScreenShade");
                IntPtr opInt = IntPtr.Zero;
                string op = "open";
                string lpFile = strFile;
                // The arguments are this window's decimal handle, "--screenshade", the board index
                // and the board count, for example "1234 --screenshade 0 2".
                string lpPrameters = Handle.ToString() + " --screenshade " + nIndexBoard.ToString() + " " + nCoundBoard.ToString();
                string lpDirectory = strFile;
                uint ushowCmd = (uint)EnumShellExecuteShowCommands.SW_SHOWNA;
                FloatTools.ShellExecute(opInt, op, lpFile, lpPrameters, lpDirectory, (int)ushowCmd);
                m_bScreenShadeStarted = true;
            }

        }
        //*****************************************聚光灯**************************************
        public void OnSpotLight()
        {
            // Toggles the spotlight in the same way as the screen shade, using message 1231 for
            // the trace book. Passing false to DeleteValue means a missing "Spotlight" value
            // raises no error. Launch arguments are this window's handle and "--spotlight".
            if (hWndTraceBook != IntPtr.Zero && nOfficeOption == 0 && isTraceBookOnTop(hWndTraceBook))
            {
                PostMessage(hWndTraceBook, 1231, 0, 0);
                return;
            }
            RegistryKey regBaseKey;
            if (hWndSpotLight != IntPtr.Zero)
            {
                regBaseKey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
                regBaseKey.DeleteValue("Spotlight", false);
                regBaseKey.Close();

                PostMessage(hWndSpotLight, 18, 0, 0);
                hWndSpotLight = IntPtr.Zero;
                m_bSpotLightStarted = false;
            }
            else
            {
                string strFile = Application.StartupPath + "\\" + ConfigurationSettings.AppSettings.Get("SpotLight");
                FloatTools.ShellExecute(IntPtr.Zero, "open", strFile, " " + Handle.ToString() + " --spotlight", strFile, (int)EnumShellExecuteShowCommands.SW_SHOWNA);
                m_bSpotLightStarted = true;
            }
        }
        //**********************切换为 左手模式 ****************************************
        private void OnMouseRightButton()
        {
            // Left-hand mode is forwarded to an on-top trace book as message 1233. Otherwise
            // startSwapMouseButton(false) is called.
            if (hWndTraceBook != IntPtr.Zero && isTraceBookOnTop(hWndTraceBook))
            {
                PostMessage(hWndTraceBook, 1233, 0, 0);
                return;
            }
            startSwapMouseButton(false);
        }
        //****************************计时器函数 ***********************************
        private void timerExcelWord_Tick(object sender, EventArgs e)
        {
            // Each tick leaves Excel mode (3) or Word mode (2) when that program's main window is
            // minimized or no longer a window. Leaving stops the timer, sets the mode to 0 and
            // hides the office tools.
            if (nOfficeOption == 3)
            {
                if (IsIconic(hExcelMainWnd) || !IsWindow(hExcelMainWnd))
                {
                    timerExcelWord.Stop();
                    nOfficeOption = 0;
                    m_frmOfficeTools.Hide();
                    return;
                }
            }
            if (nOfficeOption == 2)
            {
                if (IsIconic(hWordMainWnd) || !IsWindow(hWordMainWnd))
                {
                    timerExcelWord.Stop();
                    nOfficeOption = 0;
                    m_frmOfficeTools.Hide();
                }
            }
        }
        #endregion
    }
}
