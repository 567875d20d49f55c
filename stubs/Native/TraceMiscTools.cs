// Stand-in for the vendor's TraceMiscTools.dll (screen, clipboard, pen-device and window helpers): libTraceMiscTools.so
// forwards here the calls that need this process's windows, screen or clipboard. Device and dongle detection (in the C
// part) always answers "absent"; system-wide hooks and pen devices can't be had here, so their calls fail.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace NativeStandIn
{
    public static class TraceMiscTools
    {
        private static IntPtr multiPenWnd;
        private static IntPtr multiPenTargetWnd;
        private static IntPtr clientWnd;

        // With no multi-pen device the mode is only recorded: the previous window is returned.
        public static long SetMultiPenMode(IntPtr hWnd)
        {
            IntPtr previous = multiPenWnd;
            multiPenWnd = hWnd;
            return previous.ToInt64();
        }

        public static long IsMultiPenMode()
        {
            return multiPenWnd.ToInt64();
        }

        public static long SetMultiPenTargetWnd(IntPtr hWnd)
        {
            multiPenTargetWnd = hWnd;
            return 1;
        }

        public static long RegisterClientWnd(IntPtr hWnd)
        {
            clientWnd = hWnd;
            return 1;
        }

        public static long UnRegisterClientWnd()
        {
            clientWnd = IntPtr.Zero;
            return 1;
        }

        public static long cleanupClipboard()
        {
            Clipboard.Clear();
            return 0;
        }

        // Writes the picture on the clipboard to the file; false when the clipboard holds none.
        public static long convertClipBoard(IntPtr hWnd, string path)
        {
            Image image = Clipboard.GetImage();
            if (image == null)
                return 0;
            image.Save(path.Replace('\\', '/'), ImageFormat.Png);
            image.Dispose();
            return 1;
        }

        private static float Dpi(IntPtr hWnd, bool vertical)
        {
            Control c = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            using (Graphics g = c != null ? c.CreateGraphics() : Graphics.FromImage(new Bitmap(1, 1)))
                return vertical ? g.DpiY : g.DpiX;
        }

        // HIMETRIC (0.01 mm) to pixels of the window's device.
        public static long getPixel(IntPtr hWnd, int len, int vertical)
        {
            return (long)Math.Round((uint)len * Dpi(hWnd, vertical != 0) / 2540d);
        }

        // The whole screen as a GDI+ bitmap handle (free it with DeleteObject).
        public static long getScreenBitmap(IntPtr hCaptureWnd, IntPtr hWndScreenShade, IntPtr hWndSpotLight)
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            using (Bitmap bitmap = new Bitmap(screen.Width, screen.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(screen.Location, Point.Empty, screen.Size);
                return bitmap.GetHbitmap().ToInt64();
            }
        }

        public static long WindowFromXY(int x, int y)
        {
            foreach (Form f in Application.OpenForms)
            {
                if (!f.Visible || !f.Bounds.Contains(x, y))
                    continue;
                Control c = f;
                Control child;
                while ((child = c.GetChildAtPoint(c.PointToClient(new Point(x, y)))) != null)
                    c = child;
                return c.Handle.ToInt64();
            }
            return 0;
        }

        // The frame size of a window: left border width in the high word, caption and top border height in the low word.
        public static long GetBorder(IntPtr hWnd)
        {
            Form f = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd) as Form;
            if (f == null)
                return 0;
            Point client = f.PointToScreen(Point.Empty);
            return ((long)(client.X - f.Left) << 16) | (uint)(client.Y - f.Top);
        }

        public static long isTraceBookOnTop(IntPtr hWnd)
        {
            Form active = Form.ActiveForm;
            return active != null && active.Handle == hWnd ? 1 : 0;
        }

        public static long PostRButtonMessage(IntPtr hWnd, int x, int y)
        {
            IntPtr lParam = new IntPtr((y << 16) | (x & 0xFFFF));
            User32.PostMessage(hWnd, 0x0204, new IntPtr(2), lParam);
            return User32.PostMessage(hWnd, 0x0205, IntPtr.Zero, lParam);
        }
    }
}
