/*
 * Dispatches the custom window messages that cooperating processes post to this form, using a
 * chain of numeric message checks. Some branches return without calling base.WndProc, while others
 * fall through, so later checks and the base handler still see the message. The branches update
 * state that the tray and drawing code also reads: m_bDrawScreenStarted, nOfficeOption (set to 1
 * by the presentation-start messages, 2 by the Word branches, 3 by the Excel branches and 0 when
 * they end), the trace-book flags and handle, the parallel media-player and media-view lists, and
 * the screen-shade and spotlight handles. Hotkeys are deferred to a timer, and device changes are
 * debounced with another.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using Microsoft.Win32;

namespace FloatTools
{
	public partial class FloatTools : System.Windows.Forms.Form
	{
		/// <summary>
		/// The hotkey, keyMsg and 0x05F4 messages are handled before the nFirstDraw gate, so they
		/// work even while every later message is sent straight to the base handler.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			int nIndex;
			if (m.Msg == 0x0312)			//WM_HOTKEY
			{
				// The hotkey message is copied and handled 200 ms later by timer_HotKey instead of
				// here; base is not called.
				msgHotkey = m;
				timer_HotKey.Interval = 200;
				timer_HotKey.Start();
				return;
			}

			if (m.Msg == (int)keyMsg)
			{
				// Panel key messages are ignored unless the panel is both configured and
				// connected.
				if (!fConfigHanvonsTabletPanel || !fConnectedToHanvonsTabletPanel)
				{
					return;
				}
				Int32 nKeyCode = (Int32)m.WParam;
				// Maps wParam codes 161 to 166 onto tool indices 5 down to 0 (161 gives 5, 166
				// gives 0); any other code is used unchanged.
				switch (nKeyCode)
				{
					case 161:
						nKeyCode = 5;
						break;
					case 162:
						nKeyCode = 4;
						break;
					case 163:
						nKeyCode = 3;
						break;
					case 164:
						nKeyCode = 2;
						break;
					case 165:
						nKeyCode = 1;
						break;
					case 166:
						nKeyCode = 0;
						break;
				}
				// Only the first of the 10 slots whose operation flag is set has its
				// polyline-brush flag cleared.
				for (nIndex = 0; nIndex < 10; nIndex++)
				{
					if (m_docFreeBoard.view.m_bOperFlag[nIndex] == true)
					{
						m_docFreeBoard.m_bPolylineBrush[nIndex] = false;
						break;
					}
				}
				// Checks the toolbar button whose ImageIndex matches the tool index and unchecks
				// the previously checked one, so at most one button stays checked.
				foreach (ToolStripItem l_item in m_tbTop1.Items)
				{
					ToolStripButton l_btn = l_item as ToolStripButton;
					if (l_btn.ImageIndex == nKeyCode)
					{
						l_btn.CheckState = CheckState.Checked;
						if (lastButton1 != null)
							lastButton1.CheckState = CheckState.Unchecked;
						lastButton1 = l_btn;
					}
				}
				OnDrawScreen(nKeyCode, 0, false);
				return;
			}

			// Quits the same way as the Exit menu item: the quit flag is set first so WM_CLOSE is
			// not turned into a hide.
			if (m.Msg == 0x05F4)
			{
				m_bReallyToQuit = true;
				this.notifyIcon_TraceTool.Visible = false;
				Application.Exit();
				return;
			}

			// While nFirstDraw is positive, every message below this point goes straight to the
			// base handler.
			if (nFirstDraw > 0)
			{
				base.WndProc(ref m);
				return;
			}

			// While drawing, paints every not-yet-locked polyline of the top SVG group onto the
			// bitmap on the clipboard, marks each one locked so a later copy does not paint it
			// again, and puts the bitmap back; if the clipboard holds no bitmap, nothing changes
			// and base is not called.
			if (m.Msg == 1139)			//copy to clipboard
			{
				if (!m_bDrawScreenStarted)
				{
					base.WndProc(ref m);
					return;
				}
				if (m_docFreeBoard.m_svgDoc == null)
				{
					return;
				}
				SVGLib.SvgElement l_svgElement;
				l_svgElement = m_docFreeBoard.m_svgDoc.GetSvgTopGroup();
				if (l_svgElement == null)
				{
					return;
				}
				SVGLib.SvgElement l_svgEle;
				l_svgEle = l_svgElement.getChild();
				if (l_svgEle == null)
				{
					return;
				}
				IDataObject idatobj = Clipboard.GetDataObject();
				if (idatobj != null && true == idatobj.GetDataPresent(DataFormats.Bitmap))
				{
					Image imga = (Image)idatobj.GetData(DataFormats.Bitmap);
					Graphics gImage;
					gImage = Graphics.FromImage(imga);
					while (l_svgEle != null)
					{
						if (SVGLib.SvgElement.SvgElementType.typePolygline == l_svgEle.getElementType() &&
							!l_svgEle.m_bLockFlag)
						{
							l_svgEle.DrawShape(gImage);
							l_svgEle.m_bLockFlag = true;
						}
						l_svgEle = l_svgEle.getNext();
					}
					gImage.Dispose();
					Clipboard.SetDataObject(imga, true);
					imga.Dispose();
					base.WndProc(ref m);
				}
				return;
			}

			if (m.Msg == 1135)			//report x,y,w,h
			{
				return;
			}

			if (m.Msg == 1134)			//send fenmeno
			{
				// Each 1134 message lowers the wait count by one, and drawing starts when it
				// reaches 0; a count of 2 needs two messages. The message then falls through to
				// the later checks.
				if (m_nWaitingVideoPlayer > 0)
				{
					m_nWaitingVideoPlayer--;
					if (m_nWaitingVideoPlayer == 0 && !m_bDrawScreenStarted)
					{
						StartDrawScreen();
					}
				}
			}

			if (m.Msg == 1132)			//who is booking
			{
				IntPtr intPtr = (IntPtr)m.WParam;
				// wParam 0 launches the notebook once, guarded by fBookStarted, and only if its
				// file exists, passing "null <this handle>"; any other wParam clears the guard.
				if (0 == intPtr.ToInt32())
				{
					string strBookPath;
					strBookPath = Application.StartupPath + @"\" + System.Configuration.ConfigurationSettings.AppSettings.Get("NoteBook");
					if (File.Exists(strBookPath) && !fBookStarted)
					{
						fBookStarted = true;
						int FSucceed;
						FSucceed = (int)ShellExecute(IntPtr.Zero, "open", strBookPath, @"null " + this.Handle.ToString(), Application.StartupPath, 1);
					}
				}
				else
				{
					fBookStarted = false;
				}
			}

			if (m.Msg == 1131)			//ScreenShade hwnd
			{
				IntPtr intPtr = (IntPtr)m.WParam;
				// wParam 0 and 1 set and clear the screen-shade handle from lParam; 2 and 3 do the
				// same for the spotlight; other values are ignored.
				if (0 == intPtr.ToInt32())
				{
					hWndScreenShade = (IntPtr)m.LParam;
				}
				else if (1 == intPtr.ToInt32())
				{
					hWndScreenShade = IntPtr.Zero;
				}
				else if (2 == intPtr.ToInt32())
				{
					hWndSpotLight = (IntPtr)m.LParam;
				}
				else if (3 == intPtr.ToInt32())
				{
					hWndSpotLight = IntPtr.Zero;
				}
			}

			if (m.Msg == 1130)			//fenmeno active
			{
				return;
			}

			if (m.Msg == 1129)			//sb open/close/tbhwnd
			{
				IntPtr intPtr = (IntPtr)m.WParam;
				// 100 records an opened book, counts it and starts monitoring its window; 101
				// counts one down and resets all trace-book state when the count reaches 0; 102
				// and 103 switch the active handle or stop sending commands, and apply only while
				// a book is started.
				if (intPtr.ToInt32() == 100)
				{
					m_bTraceBookStarted = true;
					fSendCmdToTraceBook = true;
					hWndTraceBook = (IntPtr)m.LParam;
					nTraceBook++;
					startTraceBookMonitor(hWndTraceBook);
				}
				else if (intPtr.ToInt32() == 101)
				{
					nTraceBook--;
					if (nTraceBook == 0)
					{
						fBookStarted = false;
						m_bTraceBookStarted = false;
						fSendCmdToTraceBook = false;
						hWndTraceBook = IntPtr.Zero;
					}
					stopTraceBookMonitor(m.LParam);
				}
				else if (intPtr.ToInt32() == 102 && m_bTraceBookStarted)
				{
					hWndTraceBook = (IntPtr)m.LParam;
					fSendCmdToTraceBook = true;
				}
				else if (intPtr.ToInt32() == 103 && m_bTraceBookStarted)
				{
					fSendCmdToTraceBook = false;
				}
			}

			if (m.Msg == 0x0810)			//powerpoint off
			{
				// The presentation and Word-show branches are skipped only when hardware detection
				// is on and all three devices are connected.
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				// The office tool's handle is reread from the registry on every message; a missing
				// value throws, the exception is swallowed and the previous handle is kept.
				try
				{
					RegistryKey MyReg;
					MyReg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
					object oOfficeToolHwnd = MyReg.GetValue("OfficeToolHWND");
					MyReg.Close();
					m_hWndOfficeTools = (IntPtr)(Int32)oOfficeToolHwnd;
				}
				catch
				{
				}
				// The same message number is forwarded to the office tool window, mode 1 is set
				// and the taskbar is hidden; 0x0811 below reverses all three.
				m_bPptFlags = true;
				PostMessage(m_hWndOfficeTools, 0x0810, 0, 0);
				nOfficeOption = 1;
				int nResult;
				nResult = ShowWindow(m_hWndShellTrayWnd, SW_HIDE);
			}

			if (m.Msg == 0x0811)			//powerpoint on
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				try
				{
					RegistryKey MyReg;
					MyReg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
					object oOfficeToolHwnd = MyReg.GetValue("OfficeToolHWND");
					MyReg.Close();
					m_hWndOfficeTools = (IntPtr)(Int32)oOfficeToolHwnd;
				}
				catch
				{
				}
				m_bPptFlags = false;
				PostMessage(m_hWndOfficeTools, 0x0811, 0, 0);
				nOfficeOption = 0;
				int nResult;
				nResult = ShowWindow(m_hWndShellTrayWnd, SW_SHOW);
			}

			if (m.Msg == 0x0812)			//slideshow start
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				try
				{
					RegistryKey MyReg;
					MyReg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
					object oOfficeToolHwnd = MyReg.GetValue("OfficeToolHWND");
					MyReg.Close();
					m_hWndOfficeTools = (IntPtr)(Int32)oOfficeToolHwnd;
				}
				catch
				{
				}
				m_bPptFlags = true;
				PostMessage(m_hWndOfficeTools, 0x0812, 0, 0);
				nOfficeOption = 1;
				int nResult;
				nResult = ShowWindow(m_hWndShellTrayWnd, SW_HIDE);
			}

			if (m.Msg == 0x0813)			//slideshow end
			{
				// The slideshow-end message is acted on only while drawing mode is off, so the
				// taskbar stays hidden during drawing; this branch has no hardware guard.
				if (!m_bDrawScreenStarted)
				{
					nOfficeOption = 0;
					try
					{
						// Open the desired key
						RegistryKey MyReg;
						MyReg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
						object oOfficeToolHwnd = MyReg.GetValue("OfficeToolHWND");
						MyReg.Close();
						m_hWndOfficeTools = (IntPtr)(Int32)oOfficeToolHwnd;
					}
					catch
					{
					}
					m_bPptFlags = false;
					PostMessage(m_hWndOfficeTools, 0x0813, 0, 0);
				}
				if (!m_bDrawScreenStarted)
				{
					int nResult;
					nResult = ShowWindow(m_hWndShellTrayWnd, SW_SHOW);
				}
			}

			if (m.Msg == 0x0814)			//wordshow start
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				try
				{
					RegistryKey MyReg;
					MyReg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
					object oOfficeToolHwnd = MyReg.GetValue("OfficeToolHWND");
					MyReg.Close();
					m_hWndOfficeTools = (IntPtr)(Int32)oOfficeToolHwnd;
				}
				catch
				{
				}
				m_bPptFlags = true;
				PostMessage(m_hWndOfficeTools, 0x0814, 0, 0);
				nOfficeOption = 1;
				int nResult;
				nResult = ShowWindow(m_hWndShellTrayWnd, SW_HIDE);
			}

			if (m.Msg == 0x0BF8)			//open wordtool
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				// Attaches to the running Word instance only to set its options, then releases the
				// COM object and clears appWord in finally, so appWord is null again afterwards;
				// failures are swallowed and the office tools are shown anyway.
				if (appWord == null)
				{
					try
					{
						appWord = (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");
						appWord.ShowStartupDialog = false;
						appWord.Activate();
						Thread.Sleep(100);
						appWord.Options.AutoCreateNewDrawings = false;
					}
					catch (System.Exception ex)
					{
					}
					finally
					{
						if (appWord != null)
							Marshal.ReleaseComObject(appWord);
						appWord = null;

					}

					m_frmOfficeTools.Opacity = 1;
					m_frmOfficeTools.Show();
					m_frmOfficeTools.btn_Back.Enabled = false;
					m_frmOfficeTools.btn_Next.Enabled = false;
					m_frmOfficeTools.btn_Exit.Enabled = false;
					// The office tools form is shrunk to a width of 153 with Back, Next and Exit
					// disabled; the same layout is used in every Word and Excel branch.
					m_frmOfficeTools.Width = 153;
					m_frmOfficeTools.BringToFront();
					m_frmOfficeTools.Refresh();
					nOfficeOption = 2;
				}
			}

			if (m.Msg == 0x0BF9)			//close wordtool
			{
				nOfficeOption = 0;
				m_bWordFlags = false;
				m_frmOfficeTools.Hide();
				timerExcelWord.Stop();
				// When appWord is null, the method returns here without calling base.WndProc.
				if (appWord == null)
				{
					return;
				}
				else
				{
					Marshal.ReleaseComObject(appWord);
					appWord = null;
				}
				timerExcelWord.Stop();
			}

			if (m.Msg == 0x0BFA)			//word01 on
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				try
				{
					m_bWordFlags = true;
					appWord = (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");
					appWord.Activate();
					appWord.ShowStartupDialog = false;
					appWord.Options.AutoCreateNewDrawings = false;
				}
				catch (System.Exception ex)
				{
				}
				finally
				{
					if (appWord != null)
						Marshal.ReleaseComObject(appWord);
					appWord = null;
				}
				m_frmOfficeTools.Show();
				m_frmOfficeTools.btn_Back.Enabled = false;
				m_frmOfficeTools.btn_Next.Enabled = false;
				m_frmOfficeTools.btn_Exit.Enabled = false;
				m_frmOfficeTools.Width = 153;
				m_frmOfficeTools.BringToFront();
				nOfficeOption = 2;
				// Word's window handles come from lParam and wParam; StartDrawScreen reads
				// hWordWnd for the window's geometry.
				hWordWnd = (IntPtr)m.LParam;
				hWordMainWnd = (IntPtr)m.WParam;
				timerExcelWord.Interval = 1000;
				timerExcelWord.Start();
				if (!m_bDrawScreenStarted)
				{
					// Removing the handler before adding it keeps repeated messages from attaching
					// timerExcelWord_Tick more than once.
					timerExcelWord.Tick -= new System.EventHandler(this.timerExcelWord_Tick);
					timerExcelWord.Tick += new System.EventHandler(this.timerExcelWord_Tick);
				}
			}

			if (m.Msg == 0x0BFB)			//word off
			{
				// Word and Excel "off" messages are ignored while drawing mode is on.
				if (!m_bDrawScreenStarted)
				{
					nOfficeOption = 0;
					m_frmOfficeTools.Visible = false;
					m_frmOfficeTools.Hide();
					m_bWordFlags = false;
					timerExcelWord.Stop();
				}
			}

			if (m.Msg == 0x0BFC)			//word02 on
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				try
				{
					m_bWordFlags = true;
					appWord = (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");
					appWord.ShowStartupDialog = false;
					appWord.Options.AutoCreateNewDrawings = false;
				}
				catch (System.Exception ex)
				{
				}
				finally
				{
					if (appWord != null)
						Marshal.ReleaseComObject(appWord);
					appWord = null;
				}

				m_frmOfficeTools.Opacity = 1;
				m_frmOfficeTools.Show();
				m_frmOfficeTools.btn_Back.Enabled = false;
				m_frmOfficeTools.btn_Next.Enabled = false;
				m_frmOfficeTools.btn_Exit.Enabled = false;
				m_frmOfficeTools.Width = 153;
				m_frmOfficeTools.BringToFront();
				nOfficeOption = 2;
				hWordWnd = (IntPtr)m.LParam;
				hWordMainWnd = (IntPtr)m.WParam;
				timerExcelWord.Interval = 1000;
				timerExcelWord.Start();
				if (!m_bDrawScreenStarted)
				{
					timerExcelWord.Tick -= new System.EventHandler(this.timerExcelWord_Tick);
					timerExcelWord.Tick += new System.EventHandler(this.timerExcelWord_Tick);
				}
			}

			if (m.Msg == 0x0FE0)			//excel01 on
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				// Unlike excel02 and excel03, this branch stores no window handles and does not
				// start the timer.
				if (appExcel == null)
				{
					m_frmOfficeTools.Opacity = 1;
					m_frmOfficeTools.Show();
					m_frmOfficeTools.btn_Back.Enabled = false;
					m_frmOfficeTools.btn_Next.Enabled = false;
					m_frmOfficeTools.btn_Exit.Enabled = false;
					m_frmOfficeTools.Width = 153;
					m_frmOfficeTools.BringToFront();
					m_frmOfficeTools.Refresh();
					nOfficeOption = 3;
				}
			}

			if (m.Msg == 0x0FE1)			//excel off
			{
				nOfficeOption = 0;
				m_frmOfficeTools.Hide();
				timerExcelWord.Stop();
				if (appExcel == null)
				{
					return;
				}
				else
				{
					Marshal.ReleaseComObject(appExcel);
					appExcel = null;
				}
			}

			if (m.Msg == 0x0FE2)			//excel02 on
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}

				m_frmOfficeTools.Opacity = 1;
				m_frmOfficeTools.Show();
				m_frmOfficeTools.btn_Back.Enabled = false;
				m_frmOfficeTools.btn_Next.Enabled = false;
				m_frmOfficeTools.btn_Exit.Enabled = false;
				m_frmOfficeTools.Width = 153;
				m_frmOfficeTools.BringToFront();
				// hExcelWnd is the window StartDrawScreen measures, and checks for being
				// minimised, in Excel mode.
				hExcelMainWnd = (IntPtr)m.WParam;
				hExcelWnd = (IntPtr)m.LParam;
				nOfficeOption = 3;
				timerExcelWord.Interval = 1000;
				timerExcelWord.Start();
				if (!m_bDrawScreenStarted)
				{
					timerExcelWord.Tick -= new System.EventHandler(this.timerExcelWord_Tick);
					timerExcelWord.Tick += new System.EventHandler(this.timerExcelWord_Tick);
				}
			}

			if (m.Msg == 0x0FE3)			//excel02 off
			{
				if (!m_bDrawScreenStarted)
				{
					nOfficeOption = 0;
					m_frmOfficeTools.Hide();
					timerExcelWord.Stop();
				}
			}

			if (m.Msg == 0x0FE4)			//excel03 on
			{
				if (m_bDetectHardware && m_bConnectedToWhiteBoard && m_bConnectedToWinTab && m_bConnectedToPressurePanel)
				{
					return;
				}
				m_frmOfficeTools.Opacity = 1;
				m_frmOfficeTools.Show();
				m_frmOfficeTools.btn_Back.Enabled = false;
				m_frmOfficeTools.btn_Next.Enabled = false;
				m_frmOfficeTools.btn_Exit.Enabled = false;
				m_frmOfficeTools.Width = 153;
				m_frmOfficeTools.BringToFront();
				nOfficeOption = 3;
				timerExcelWord.Interval = 1000;
				timerExcelWord.Start();
				if (!m_bDrawScreenStarted)
				{
					timerExcelWord.Tick -= new System.EventHandler(this.timerExcelWord_Tick);
					timerExcelWord.Tick += new System.EventHandler(this.timerExcelWord_Tick);
				}
				hExcelMainWnd = (IntPtr)m.WParam;
				hExcelWnd = (IntPtr)m.LParam;
			}

			if (m.Msg == 0x0467)
			{
				IntPtr intPtr = (IntPtr)m.WParam;
				// wParam 0 removes the player whose handle equals lParam by shifting later entries
				// down in both lists and dropping the last slot, so [A,B,C] becomes [A,C]; a
				// nonzero wParam appends wParam as a player and lParam as its view, keeping the
				// two lists aligned by index.
				if (intPtr.ToInt32() == 0)
				{
					for (nIndex = 0; nIndex < hWndMediaPlayer.Count; nIndex++)
					{
						int nCount;
						nCount = hWndMediaPlayer.Count;
						IntPtr tPlayer = (IntPtr)hWndMediaPlayer[nIndex];
						if (tPlayer.Equals(m.LParam))
						{
							int i;
							for (i = nIndex; i < hWndMediaPlayer.Count - 1; i++)
							{
								hWndMediaPlayer[i] = hWndMediaPlayer[i + 1];
								hWndMediaView[i] = hWndMediaView[i + 1];
							}
							hWndMediaPlayer.RemoveAt(nCount - 1);
							hWndMediaView.RemoveAt(nCount - 1);
						}
					}
				}
				else
				{
					hWndMediaPlayer.Add(m.WParam);
					hWndMediaView.Add(m.LParam);
				}
				return;
			}

			if (m.Msg == 0x0466)			//tracetool recovery
			{
				IntPtr intPtr = (IntPtr)m.WParam;
				// wParam 0 records the trace-tools window; any other value clears it and rebuilds
				// the pens and toolbars.
				if (intPtr.ToInt32() == 0)
				{
					hWndTraceTools = (IntPtr)(Int32)(m.LParam);
				}
				else
				{
					hWndTraceTools = IntPtr.Zero;

					this.Hide();
					XmlDocument doc = new XmlDocument();
					string s;
					s = Application.StartupPath;
					// pens.xml is loaded here from the startup folder itself, not the WorkPath
					// folder used at load, and the colour is parsed with Int32.Parse, so it must
					// be integer text.
					doc.Load(s + @"\pens.xml");
					LoadTemplate(doc["AllPen"], 0);
					SortedList tempArray;
					tempArray = m_arrayPen[0];

					int nRed;
					nRed = Int32.Parse((string)tempArray.GetByIndex(tempArray.IndexOfKey("color")), localFormatProvider);
					int nWidth;
					nWidth = Int32.Parse((string)tempArray.GetByIndex(tempArray.IndexOfKey("width")), localFormatProvider);

					m_colorPen = Color.FromArgb(nRed);

					// With exactly 6 pens, the sixth pen's width becomes the eraser width in all
					// 10 slots.
					if (m_nCountOfPen == 6)
					{
						tempArray = m_arrayPen[5];

						for (nIndex = 0; nIndex < 10; nIndex++)
						{
							m_docFreeBoard.view.m_nEraserWidth[nIndex] = Int32.Parse((string)tempArray.GetByIndex(tempArray.IndexOfKey("width")), localFormatProvider);
						}
					}
					m_tbTop.Buttons.Clear();
					m_tbTop1.Items.Clear();

					// All controls are removed and a fixed set is added back before tools.xml
					// rebuilds the toolbar buttons.
					this.Controls.Clear();
					this.Controls.Add(panel1);
					this.Controls.Add(pictureBox1);
					this.Controls.Add(pictureBox2);
					this.Controls.Add(pictureBox3);
					this.Controls.Add(pictureBox4);
					this.Controls.Add(button_Close);

					doc.Load(s + @"\tools.xml");
					LoadTemplate(doc["FloatTool"], 1);
					this.Show();

					// An open trace book is sent 0x0466 with zero parameters after the rebuild.
					if (m_bTraceBookStarted)
					{
						PostMessage(hWndTraceBook, 0x0466, 0, 0);
					}
				}
			}

			if (m.Msg == 0x0465)			//UI Transfer Controller(ALT+ctrl+2)
			{
				return;
			}

			if (m.Msg == (int)m_msgWinTab)
			{
				if (!m_bConfigWinTab || !m_bConnectedToWinTab)
				{
					return;
				}

				IntPtr intPtr = (IntPtr)m.WParam;
				Int32 nKeyCode = intPtr.ToInt32();

				// Tablet codes 6 to 10 map onto tool indices (6 gives 5, 7 gives 4, 8 gives 2, 9
				// gives 3, 10 gives 0); any other code returns without doing anything.
				switch (nKeyCode)
				{
					case 6:
						nKeyCode = 5;
						break;
					case 7:
						nKeyCode = 4;
						break;
					case 8:
						nKeyCode = 2;
						break;
					case 9:
						nKeyCode = 3;
						break;
					case 10:
						nKeyCode = 0;
						break;
					default:
						return;
				}

				for (nIndex = 0; nIndex < 10; nIndex++)
				{
					if (m_docFreeBoard.view.m_bOperFlag[nIndex] == true)
					{
						m_docFreeBoard.m_bPolylineBrush[nIndex] = false;
						break;
					}
				}
				foreach (ToolStripItem l_item in m_tbTop1.Items)
				{
					ToolStripButton l_btn = l_item as ToolStripButton;
					if (l_btn.ImageIndex == nKeyCode)
					{
						l_btn.CheckState = CheckState.Checked;
						if (lastButton1 != null)
							lastButton1.CheckState = CheckState.Unchecked;
						lastButton1 = l_btn;
					}
				}
				// Unlike the panel key branch, this branch also updates the older ToolBar, pushing
				// the matching button and releasing the previous one.
				foreach (ToolBarButton l_btn in m_tbTop.Buttons)
				{
					if (l_btn.ImageIndex == nKeyCode)
					{
						l_btn.Pushed = true;
						if (lastButton != null)
							lastButton.Pushed = false;
						lastButton = l_btn;
					}
				}
				OnDrawScreen(nKeyCode, 0, false);
				return;
			}

			if (m.Msg == 0x07F2)
			{
				ProcessHIKey(m);
			}

			if (m.Msg == 0x0464)			//tools switch(SW_HIDE/SW_SHOW)
			{
				IntPtr intPtr = (IntPtr)m.WParam;
				// wParam is the tool index; the third argument is true here, whereas the key and
				// tablet branches pass false.
				OnDrawScreen(intPtr.ToInt32(), 0, true);
			}

			// Unless a real quit is under way, closing only hides the form and raises any active
			// screen-shade and spotlight windows.
			if (m.Msg == 0x0010 && !m_bReallyToQuit)	//WM_CLOSE
			{
				this.Hide();
				if (m_bScreenShadeStarted)
				{
					BringWindowToTop(hWndScreenShade);
				}
				if (m_bSpotLightStarted)
				{
					BringWindowToTop(hWndSpotLight);
				}
				return;
			}

			if (0x0219 == m.Msg)			//WM_DEVICECHANGE
			{
				// Stopping and restarting the 600 ms timer on every device change means a burst of
				// changes triggers a single tick, 600 ms after the last one.
				m_timerDeviceState.Stop();
				m_timerDeviceState.Interval = 600;
				m_timerDeviceState.Enabled = true;
			}
			else if (0x1788 == m.Msg)
			{
				addToOffice();
			}
			// Every message that did not return earlier reaches the base handler, including custom
			// ones the branches above already acted on.
			base.WndProc(ref m);
		}

		/// <summary>
		/// Returns the attribute's value, or "" when the node is null or does not have that
		/// attribute.
		/// </summary>
		private static string GetXmlAttribute(string attr, XmlNode root)
		{
			if (root != null && root.Attributes[attr] != null)
			{
				return root.Attributes[attr].Value;
			}
			return "";
		}
	}
}
