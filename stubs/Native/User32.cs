// Stand-in for the user32.dll window calls Mono lacks: the C library libuser32.so forwards each call here, where it
// acts on this process's own windows through Windows Forms. Windows of other processes are reached only by PostMessage
// (through the X server); to the other calls they answer as a window that doesn't exist does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace NativeStandIn
{
    public static class User32
    {
        // The desktop window: a handle no Windows Forms window has.
        private static readonly IntPtr Desktop = new IntPtr(0x10010);
        private static readonly List<Cursor> cursors = new List<Cursor>();
        private static readonly Dictionary<string, int> messages = new Dictionary<string, int>();

        private static readonly Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
        private static readonly Type msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");

        private static object XplatUI(string name, Type[] types, params object[] args)
        {
            MethodInfo method = xplatUI.GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            return method.Invoke(null, args);
        }

        private static Control Window(IntPtr hWnd)
        {
            return hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
        }

        private static IntPtr HandleOf(Control c)
        {
            return c == null ? IntPtr.Zero : c.Handle;
        }

        // Mono's X11 driver: its display connection, root window and the atom of its posted messages.
        private static readonly Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");

        private static object X11(string field)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(xplatUI.TypeHandle);
            return x11.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        [DllImport("libX11")]
        private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr eventMask, IntPtr[] xevent);

        [DllImport("libX11")]
        private static extern int XFlush(IntPtr display);

        [DllImport("libX11")]
        private static extern int XReparentWindow(IntPtr display, IntPtr window, IntPtr parent, int x, int y);

        // The X Shape extension: XRectangle is x, y, width, height as four shorts; kind 0 is the bounding shape, op 0 sets it.
        [DllImport("libXext.so.6")]
        private static extern void XShapeCombineRectangles(IntPtr display, IntPtr window, int kind, int x, int y, short[] rectangles, int count, int op, int ordering);

        [DllImport("libXext.so.6")]
        private static extern void XShapeCombineMask(IntPtr display, IntPtr window, int kind, int x, int y, IntPtr pixmap, int op);

        // The window keeps the region as Windows Forms' clip, and its X window (the whole window, frame included, whose
        // corner the region's coordinates start from as under Windows) takes it as its shape; no region removes the shape.
        private static void SetShape(Control c, Region region)
        {
            c.Region = region;
            Type hwndType = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
            object hwnd = hwndType.GetMethod("ObjectFromHandle").Invoke(null, new object[] { c.Handle });
            IntPtr window = (IntPtr)hwndType.GetProperty("WholeWindow").GetValue(hwnd, null);
            lock (X11("XlibLock"))
            {
                IntPtr display = (IntPtr)X11("DisplayHandle");
                if (region == null)
                    XShapeCombineMask(display, window, 0, 0, 0, IntPtr.Zero, 0);
                else
                {
                    RectangleF[] scans = region.GetRegionScans(new System.Drawing.Drawing2D.Matrix());
                    short[] rectangles = new short[scans.Length * 4];
                    for (int i = 0; i < scans.Length; i++)
                        new short[] { (short)scans[i].X, (short)scans[i].Y, (short)scans[i].Width, (short)scans[i].Height }.CopyTo(rectangles, i * 4);
                    XShapeCombineRectangles(display, window, 0, 0, 0, rectangles, scans.Length, 0, 0);
                }
                XFlush(display);
            }
        }

        public static long PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (hWnd == IntPtr.Zero || hWnd == Desktop)
                return 0;
            // A window of another process is an X window there: Mono takes a ClientMessage of its post atom holding
            // handle, message, wParam and lParam as a message posted to it.
            if (Window(hWnd) == null)
                lock (X11("XlibLock"))
                {
                    IntPtr display = (IntPtr)X11("DisplayHandle");
                    // XClientMessageEvent: type ClientMessage (33), serial, send_event, display, window, message_type, format, data.
                    IntPtr[] xevent = new IntPtr[24];
                    new IntPtr[] { (IntPtr)33, IntPtr.Zero, (IntPtr)1, display, hWnd, (IntPtr)X11("PostAtom"), (IntPtr)32, hWnd, (IntPtr)msg, wParam, lParam }.CopyTo(xevent, 0);
                    int sent = XSendEvent(display, hWnd, false, IntPtr.Zero, xevent);
                    XFlush(display);
                    return sent != 0 ? 1 : 0;
                }
            return (bool)XplatUI("PostMessage", new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) },
                hWnd, Enum.ToObject(msgType, msg), wParam, lParam) ? 1 : 0;
        }

        public static long SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (Window(hWnd) == null)
                return 0;
            return ((IntPtr)XplatUI("SendMessage", new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) },
                hWnd, Enum.ToObject(msgType, msg), wParam, lParam)).ToInt64();
        }

        // ReplyMessage: this process handles no message sent from another thread, so there is nothing to reply to.
        public static long ReplyMessage(IntPtr result)
        {
            return 0;
        }

        public static long RegisterWindowMessage(string name)
        {
            lock (messages)
            {
                int id;
                if (!messages.TryGetValue(name.ToUpperInvariant(), out id))
                    messages[name.ToUpperInvariant()] = id = 0xC000 + messages.Count;
                return id;
            }
        }

        public static long BringWindowToTop(IntPtr hWnd)
        {
            Control c = Window(hWnd);
            if (c == null)
                return 0;
            c.BringToFront();
            if (c is Form)
                ((Form)c).Activate();
            return 1;
        }

        public static long SetForegroundWindow(IntPtr hWnd)
        {
            return BringWindowToTop(hWnd);
        }

        public static long SwitchToThisWindow(IntPtr hWnd, int altTab)
        {
            Form f = Window(hWnd) as Form;
            if (f != null && f.WindowState == FormWindowState.Minimized)
                f.WindowState = FormWindowState.Normal;
            BringWindowToTop(hWnd);
            return 0;
        }

        public static long GetActiveWindow()
        {
            return HandleOf(Form.ActiveForm).ToInt64();
        }

        public static long SetActiveWindow(IntPtr hWnd)
        {
            IntPtr previous = HandleOf(Form.ActiveForm);
            Form f = Window(hWnd) as Form;
            if (f == null)
                return 0;
            f.Activate();
            return previous.ToInt64();
        }

        public static long SetFocus(IntPtr hWnd)
        {
            Control c = Window(hWnd);
            Form active = Form.ActiveForm;
            IntPtr previous = HandleOf(active == null ? null : active.ActiveControl ?? active);
            if (c == null || !c.Focus())
                return 0;
            return previous.ToInt64();
        }

        // nCmdShow: 0 hide, 3 maximize, 2/6/7 minimize, 9 restore, others show. Returns whether it was visible.
        public static long ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Control c = Window(hWnd);
            if (c == null)
                return 0;
            bool wasVisible = c.Visible;
            Form f = c as Form;
            switch (nCmdShow)
            {
                case 0: c.Visible = false; break;
                case 3: if (f != null) f.WindowState = FormWindowState.Maximized; c.Visible = true; break;
                case 2: case 6: case 7: if (f != null) f.WindowState = FormWindowState.Minimized; break;
                case 9: if (f != null) f.WindowState = FormWindowState.Normal; c.Visible = true; break;
                default: c.Visible = true; break;
            }
            return wasVisible ? 1 : 0;
        }

        public static long IsWindow(IntPtr hWnd)
        {
            return hWnd == Desktop || Window(hWnd) != null ? 1 : 0;
        }

        public static long IsWindowVisible(IntPtr hWnd)
        {
            Control c = Window(hWnd);
            return hWnd == Desktop || (c != null && c.Visible) ? 1 : 0;
        }

        public static long IsIconic(IntPtr hWnd)
        {
            Form f = Window(hWnd) as Form;
            return f != null && f.WindowState == FormWindowState.Minimized ? 1 : 0;
        }

        public static long GetDesktopWindow()
        {
            return Desktop.ToInt64();
        }

        public static long FindWindow(string className, string windowName)
        {
            foreach (Form f in Application.OpenForms)
                if (windowName != null && f.Text == windowName)
                    return f.Handle.ToInt64();
            return 0;
        }

        public static long GetParent(IntPtr hWnd)
        {
            Control c = Window(hWnd);
            return c == null ? 0 : HandleOf(c.Parent ?? (c is Form ? ((Form)c).Owner : null)).ToInt64();
        }

        // GW_OWNER (4) is the owner form; the other relations are not kept here.
        public static long GetWindow(IntPtr hWnd, int uCmd)
        {
            Form f = Window(hWnd) as Form;
            return uCmd == 4 && f != null ? HandleOf(f.Owner).ToInt64() : 0;
        }

        public static long SetParent(IntPtr hWndChild, IntPtr hWndParent)
        {
            Control c = Window(hWndChild);
            if (c == null)
                return 0;
            IntPtr previous = HandleOf(c.Parent);
            XplatUI("SetParent", new Type[] { typeof(IntPtr), typeof(IntPtr) }, hWndChild, hWndParent);
            // Mono keeps a window without parent under a hidden one; Windows puts it back on the desktop.
            if (hWndParent == IntPtr.Zero)
            {
                object hwnd = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd").GetMethod("ObjectFromHandle", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { hWndChild });
                lock (X11("XlibLock"))
                    XReparentWindow((IntPtr)X11("DisplayHandle"), (IntPtr)hwnd.GetType().GetField("whole_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hwnd), (IntPtr)X11("RootWindow"), c.Left, c.Top);
            }
            return previous == IntPtr.Zero ? Desktop.ToInt64() : previous.ToInt64();
        }

        private static Rectangle ScreenBounds(Control c)
        {
            return c.Parent == null ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds);
        }

        // RECT {left, top, right, bottom} in screen coordinates.
        public static long GetWindowRect(IntPtr hWnd, IntPtr rect)
        {
            Rectangle r;
            if (hWnd == Desktop)
                r = Screen.PrimaryScreen.Bounds;
            else
            {
                Control c = Window(hWnd);
                if (c == null)
                    return 0;
                r = ScreenBounds(c);
            }
            Marshal.WriteInt32(rect, 0, r.Left);
            Marshal.WriteInt32(rect, 4, r.Top);
            Marshal.WriteInt32(rect, 8, r.Right);
            Marshal.WriteInt32(rect, 12, r.Bottom);
            return 1;
        }

        public static long ScreenToClient(IntPtr hWnd, IntPtr point)
        {
            Control c = Window(hWnd);
            if (c == null)
                return 0;
            Point p = c.PointToClient(new Point(Marshal.ReadInt32(point, 0), Marshal.ReadInt32(point, 4)));
            Marshal.WriteInt32(point, 0, p.X);
            Marshal.WriteInt32(point, 4, p.Y);
            return 1;
        }

        public static long MoveWindow(IntPtr hWnd, int x, int y, int width, int height, int repaint)
        {
            Control c = Window(hWnd);
            if (c == null)
                return 0;
            c.Bounds = new Rectangle(x, y, width, height);
            if (repaint != 0)
                c.Refresh();
            return 1;
        }

        // A layered window shows the bitmap (a GDI+ bitmap handle) at the place given; its see-through pixels (alpha 0)
        // are cut out of the window's shape.
        public static long UpdateLayeredWindow(IntPtr hWnd, int moved, int x, int y, int sized, int cx, int cy, IntPtr bitmap, int srcX, int srcY)
        {
            Control c = Window(hWnd);
            if (c == null || bitmap == IntPtr.Zero)
                return 0;
            if (moved != 0)
                c.Location = new Point(x, y);
            if (sized != 0)
                c.Size = new Size(cx, cy);
            using (Bitmap image = Image.FromHbitmap(bitmap))
            {
                Region shape = new Region(Rectangle.Empty);
                for (int row = 0; row < c.Height && srcY + row < image.Height; row++)
                {
                    int start = -1;
                    for (int col = 0; col <= c.Width; col++)
                    {
                        bool solid = col < c.Width && srcX + col < image.Width && image.GetPixel(srcX + col, srcY + row).A > 0;
                        if (solid && start < 0)
                            start = col;
                        else if (!solid && start >= 0)
                        {
                            shape.Union(new Rectangle(start, row, col - start, 1));
                            start = -1;
                        }
                    }
                }
                SetShape(c, shape);
                using (Graphics g = c.CreateGraphics())
                    g.DrawImage(image, new Rectangle(0, 0, c.Width, c.Height), new Rectangle(srcX, srcY, c.Width, c.Height), GraphicsUnit.Pixel);
            }
            return 1;
        }

        // hRgn is a GDI+ region handle (Region.GetHrgn under Mono).
        public static long SetWindowRgn(IntPtr hWnd, IntPtr hRgn, int redraw)
        {
            Control c = Window(hWnd);
            if (c == null)
                return 0;
            Region region = hRgn == IntPtr.Zero ? null : Region.FromHrgn(hRgn);
            // As under Windows, a region equal to the window's own changes nothing and exposes nothing to redraw.
            if (region != null && c.Region != null)
                using (Graphics g = c.CreateGraphics())
                    if (region.Equals(c.Region, g))
                    {
                        region.Dispose();
                        return 1;
                    }
            SetShape(c, region);
            if (redraw != 0)
                c.Invalidate();
            return 1;
        }

        public static long RedrawWindow(IntPtr hWnd, IntPtr rect, IntPtr hRgn, int flags)
        {
            Control c = Window(hWnd);
            if (c == null)
                return 0;
            c.Invalidate(true);
            c.Update();
            return 1;
        }

        public static long ReleaseCapture()
        {
            foreach (Form f in Application.OpenForms)
                ReleaseCapture(f);
            return 1;
        }

        private static void ReleaseCapture(Control c)
        {
            c.Capture = false;
            foreach (Control child in c.Controls)
                ReleaseCapture(child);
        }

        // The cursor stays loaded for the life of the process.
        public static long LoadCursorFromFile(string fileName)
        {
            string path = fileName.Replace('\\', '/');
            if (!System.IO.File.Exists(path))
                return 0;
            Cursor cursor = new Cursor(path);
            lock (cursors)
                cursors.Add(cursor);
            return cursor.Handle.ToInt64();
        }

        // System-wide hot keys can't be installed here: the calls fail as they do when refused.
        public static long RegisterHotKey(IntPtr hWnd, int id, int modifiers, int vk)
        {
            return 0;
        }

        public static long UnregisterHotKey(IntPtr hWnd, int id)
        {
            return 0;
        }

        // A WH_GETMESSAGE hook on the calling thread (libuser32.so refuses the others): a message filter hands the hook
        // procedure each message the thread's message loop takes out of its queue.
        public static long SetWindowsHookEx(int idHook, IntPtr lpfn, IntPtr hMod, int threadId)
        {
            GetMessageHook filter = new GetMessageHook(lpfn);
            int id = Interlocked.Increment(ref hooks);
            lock (installedHooks)
                installedHooks[id] = filter;
            Application.AddMessageFilter(filter);
            return id;
        }

        private static int hooks;
        private static readonly Dictionary<long, GetMessageHook> installedHooks = new Dictionary<long, GetMessageHook>();

        // UnhookWindowsHookEx: the hook's message filter is taken away, so its procedure is called no more.
        public static long UnhookWindowsHookEx(IntPtr hhk)
        {
            GetMessageHook filter;
            lock (installedHooks)
            {
                if (!installedHooks.TryGetValue(hhk.ToInt64(), out filter))
                    return 0;
                installedHooks.Remove(hhk.ToInt64());
            }
            Application.RemoveMessageFilter(filter);
            return 1;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam, lParam;
            public int time, x, y;
        }

        [DllImport("libuser32.so")]
        private static extern IntPtr StandInCallHook(IntPtr lpfn, int code, IntPtr wParam, ref MSG msg);

        private class GetMessageHook : IMessageFilter
        {
            private readonly IntPtr proc;

            public GetMessageHook(IntPtr proc)
            {
                this.proc = proc;
            }

            // HC_ACTION (0), PM_REMOVE (1): the message has been taken out of the queue.
            // WM_NCPAINT (0x85) is sent to the window, not queued, on Windows, so the hook never sees it there.
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == 0x85)
                    return false;
                Point pt = Control.MousePosition;
                MSG msg = new MSG { hwnd = m.HWnd, message = m.Msg, wParam = m.WParam, lParam = m.LParam, time = Environment.TickCount, x = pt.X, y = pt.Y };
                StandInCallHook(proc, 0, (IntPtr)1, ref msg);
                return false;
            }
        }

        // The pointer buttons are never swapped here; returns whether they were swapped before.
        public static long SwapMouseButton(int swap)
        {
            return 0;
        }

        public static long OpenClipboard(IntPtr hWnd)
        {
            return 1;
        }

        public static long CloseClipboard()
        {
            return 1;
        }

        // Windows Forms keeps the clipboard here; it holds no GDI metafile or other native handle to hand out.
        public static long GetClipboardData(int format)
        {
            return 0;
        }
    }
}
