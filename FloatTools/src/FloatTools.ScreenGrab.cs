/*
 * Captures the screen into a managed image with the tool windows out of the way. getScreen frees
 * any leftover bitmap handle, then hides this bar and the office tool window. It waits for the
 * screen to repaint, grabs the bitmap through getScreenBitmap and then restores whatever it hid.
 * For the PowerPoint option, a message goes to a window handle stored in the registry before the
 * capture with wParam 0 and after it with wParam 1. BMPToJPEG re-encodes image bytes as JPEG.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Drawing.Imaging;
using WindowsUtilities;

namespace FloatTools
{
    public partial class FloatTools : System.Windows.Forms.Form
    {
        System.IO.MemoryStream BMPToJPEG(byte[] bmpSrc)
        {
            System.IO.MemoryStream msSrc = new System.IO.MemoryStream(bmpSrc);
            System.IO.MemoryStream msDes = new System.IO.MemoryStream();
            System.Drawing.Bitmap bmp_conv = new Bitmap(msSrc, false);
            // The caller owns the returned stream, and Save leaves its position at the end, so it
            // must be rewound before reading.
            bmp_conv.Save(msDes, System.Drawing.Imaging.ImageFormat.Jpeg);
            bmp_conv.Dispose();
            msSrc.Dispose();
            return msDes;
        }

        private System.Drawing.Image getScreen(IntPtr hCaptureWnd)
        {
            object objOldHWND = null;
            Bitmap bmTemp = null;

            // Frees a handle left from an earlier capture before a new one is taken.
            if (m_hScreenBitmap != System.IntPtr.Zero)
            {
                DeleteObject(m_hScreenBitmap);
                m_hScreenBitmap = System.IntPtr.Zero;
            }

            if( nOfficeOption == 1 ) {       // for MS PowerPoint
				try {
					// CreateSubKey also opens an existing key; any registry error is ignored and
					// leaves objOldHWND null, which skips both messages.
					Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SoftWare\\Really\\ScreenCapture");
					objOldHWND = key.GetValue("HWND");
					key.Close();
				}
				catch( System.Exception ) {
				}

				if( objOldHWND != null ) {
					SendMessage( (System.IntPtr)(int)objOldHWND, 1624, (uint)0, (uint)0 );
				}
			}

            bool bOldVisible = Visible;

            if (this.Visible)
            {
                this.Hide();
                this.Refresh();
            }

			bool bOfficeToolsVisible;

			// With m_bPptFlags the office tool window is another process's window, so its handle
			// comes from the registry and its visibility from the window API.
			if( m_bPptFlags ) {
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
				object oOfficeToolHwnd = key.GetValue("OfficeToolHWND");
				key.Close();
				m_hWndOfficeTools = (IntPtr)(int)oOfficeToolHwnd;
				bOfficeToolsVisible = IsWindowVisible( m_hWndOfficeTools );
			}
			else
				bOfficeToolsVisible = m_frmOfficeTools.Visible;

			if( bOfficeToolsVisible ) {
				if( m_bPptFlags ) {
					Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\Really");
					object oOfficeToolHwnd = key.GetValue("OfficeToolHWND");
					key.Close();
					m_hWndOfficeTools = (IntPtr)(int)oOfficeToolHwnd;
					// The external window is asked to hide by message, and the local form is
					// marked hidden so the check before the capture passes.
					PostMessage( m_hWndOfficeTools, 0x13c9, 0, 0 );
					m_frmOfficeTools.Visible = false;
				}
				else {
					m_frmOfficeTools.Opacity = 0.0;
					m_frmOfficeTools.Hide();
					this.Refresh();
				}
			}

            // Gives the hidden windows time to leave the screen before it is captured.
            Thread.Sleep(100);

            // If either window is still visible, no capture is made and null is returned.
            if (!this.Visible && !m_frmOfficeTools.Visible)
            {
                if (nOfficeOption == 2)
                {
                    // The Word option waits longer and then adjusts two Word settings through COM,
                    // ignoring any failure and always releasing the object.
                    Thread.Sleep(200);

                    try
                    {
                        appWord = (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");
                        appWord.ShowStartupDialog = false;
                        appWord.Options.AutoCreateNewDrawings = false;
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        if (appWord != null)
                            Marshal.ReleaseComObject(appWord);

                        appWord = null;
                    }
                }

                m_hScreenBitmap = getScreenBitmap( hCaptureWnd, hWndScreenShade, hWndSpotLight);

                // FromHbitmap makes a managed copy, so the native handle can be deleted straight
                // away.
                bmTemp = Image.FromHbitmap(m_hScreenBitmap);
                DeleteObject(m_hScreenBitmap);
                m_hScreenBitmap = System.IntPtr.Zero;
            }

            if (bOldVisible)
            {
                Show();
                this.Refresh();
            }

            if (bOfficeToolsVisible )
            {
                Show();
                this.Refresh();

                if (!m_bPptFlags && nOfficeOption == 2)
                {
                    if (hCaptureWnd == IntPtr.Zero)
                        m_frmOfficeTools.Opacity = 1.0;
                    m_frmOfficeTools.Show();
                    m_frmOfficeTools.Refresh();
                }
            }

			if( nOfficeOption == 1 && objOldHWND != null ) {       // for MS PowerPoint
				SendMessage( (IntPtr) (int)objOldHWND, 1624, (uint)1, (uint) 0 );
			}

            if (bmTemp == null)
                return null;

            Image img = bmTemp;

            return img;
        }
    }
}
