/*
 * Tests the spotlight and screen-shade tool by building its form directly with Start, driving
 * private handlers through Priv, and reading private fields back. The shape tests do not trust the
 * form's own region: Shown asks the X server, through libX11 and libXext, which rectangles make up
 * the bounding shape of the form's outer window. The opacity test changes a per-user registry
 * value through RecorderFlags and puts back the old value in a finally block.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using TraceTools;
using Xunit;

namespace Tests.Tools
{
    [Collection("Tools")]
    public class TraceToolsTests
    {
        static FenmeNo_SpotLight Start(bool screenShade, int boards = 1)
        {
            var tool = new FenmeNo_SpotLight(screenShade);
            // The board count is set only for the screen shade, and before Show; the six-board
            // test expects one knob pair per board from it.
            if (screenShade)
                tool.m_nCountBoard = boards;
            tool.Show();
            return tool;
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        static extern int XCloseDisplay(IntPtr display);

        [DllImport("libX11.so.6")]
        static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        [DllImport("libXext.so.6")]
        static extern IntPtr XShapeGetRectangles(IntPtr display, IntPtr window, int kind, out int count, out int ordering);

        // Whether the X server shows the form's point: inside the bounding shape of its outer X window (the parent of
        // Mono's client window).
        static bool Shown(Form form, int x, int y)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            try
            {
                // form.Handle is Mono's client window; the parent out parameter is the outer
                // window whose shape holds the hole.
                XQueryTree(display, form.Handle, out IntPtr root, out IntPtr window, out IntPtr children, out int n);
                // Kind 0 is the Shape extension's bounding shape; the result is an array of count
                // XRectangles.
                IntPtr rectangles = XShapeGetRectangles(display, window, 0, out int count, out int ordering);
                for (int i = 0; i < count; i++)
                {
                    short[] r = new short[4];   // XRectangle: x, y, width, height
                    // Each XRectangle is four 16-bit values, 8 bytes, so rectangle 2 starts 16
                    // bytes in.
                    Marshal.Copy(rectangles + i * 8, r, 0, 4);
                    // Half-open bounds: for a rectangle at x 10 of width 50, x 59 is inside and x
                    // 60 is not.
                    if (x >= r[0] && x < r[0] + r[2] && y >= r[1] && y < r[1] + r[3])
                        return true;
                }
                // Also reached when the shape has no rectangles, so such a window counts as
                // showing nothing.
                return false;
            }
            finally
            {
                // Closed in finally so a failing query still releases the display connection.
                XCloseDisplay(display);
            }
        }

        [Fact]
        public void SpotlightCutsAHoleOfTheChosenShape()
        {
            using (var spot = Start(false))
            {
                Priv.Call(spot, "menuItem_Shape_Triangle_Click", null, EventArgs.Empty);
                int left = Priv.Get<int>(spot, "nLeftSpotLight"), top = Priv.Get<int>(spot, "nTopSpotLight");
                int len = Priv.Get<int>(spot, "nLenSpotLight");
                // With left and top 0 and len 200, the point (100, 190) lies near the triangle's
                // base.
                Assert.False(Shown(spot, left + len / 2, top + len - 10));   // inside the triangle: the screen shows through
                Assert.True(Shown(spot, left + 10, top + 10));               // beside its tip: shaded

                Priv.Call(spot, "menuItem_Shape_Rect_Click", null, EventArgs.Empty);
                // The corner that was beside the triangle's tip is inside the square hole.
                Assert.False(Shown(spot, left + 10, top + 10));
                Assert.True(Shown(spot, left + len + 10, top + len / 2));
            }
        }

        [Fact]
        public void StartsWithChineseCaptionsUnderChinese()
        {
            Priv.InChinese(() =>
            {
                using (var spot = Start(false))
                    Assert.Equal("退出", Priv.Get<MenuItem>(spot, "menuItem_Quit").Text);
            });
        }

        [Fact]
        public void HighlightZoomsTheSpotByTheChosenRate()
        {
            using (var spot = Start(false))
            {
                Priv.Call(spot, "menuItem_HighLight_Click", null, EventArgs.Empty);
                int len = Priv.Get<int>(spot, "nLenSpotLight");
                // The first highlight zooms by one and a half, in integer arithmetic: len 200
                // gives 300, len 201 gives 301.
                Assert.Equal(len * 3 / 2, Priv.Get<Bitmap>(spot, "highlightBitmap").Width);
                Priv.Call(spot, "menuItem_HighRate_Click", null, EventArgs.Empty);
                // The higher rate doubles it: len 200 gives 400.
                Assert.Equal(len * 2, Priv.Get<Bitmap>(spot, "highlightBitmap").Width);
            }
        }

        // Mono shares one handle per registry key, and the code closes its own: each change opens the key anew.
        static object RecorderFlags(object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Really"))
            {
                object old = key.GetValue("RecorderFlags");
                // Null deletes the value, without failing when it is absent, so restoring a value
                // that was never there removes it again.
                if (value == null)
                    key.DeleteValue("RecorderFlags", false);
                else
                    key.SetValue("RecorderFlags", value);
                // The previous value, null if absent, lets the caller restore it.
                return old;
            }
        }

        [Fact]
        public void NotAuthorisedFlagDisablesPartialOpacity()
        {
            using (var spot = Start(false))
            {
                object saved = RecorderFlags(1);
                try
                {
                    // Enabled states are set when the menu pops up, so the popup handler is raised
                    // again after each flag change.
                    Priv.Call(spot, "contextMenu_SpotLight_Popup", null, EventArgs.Empty);
                    Assert.False(Priv.Get<MenuItem>(spot, "menuItem_Opacity_50").Enabled);
                    Assert.True(Priv.Get<MenuItem>(spot, "menuItem_Opacity_Opaque").Enabled);
                    // Flag 2, unlike flag 1, lets the 50% item be enabled.
                    RecorderFlags(2);
                    Priv.Call(spot, "contextMenu_SpotLight_Popup", null, EventArgs.Empty);
                    Assert.True(Priv.Get<MenuItem>(spot, "menuItem_Opacity_50").Enabled);
                }
                finally
                {
                    RecorderFlags(saved);
                }
            }
        }

        // Started for six boards (the last argument of Main), the shade has a pair of edge knobs for each.
        [Fact]
        public void ScreenShadeOverSixBoardsHasKnobsForEach()
        {
            using (var shade = Start(true, 6))
            {
                Assert.Equal(6, Priv.Get<PictureBox[]>(shade, "pictureBoxTop").Length);
                Assert.All(Priv.Get<PictureBox[]>(shade, "pictureBoxBottom"), knob => Assert.NotNull(knob.Image));
            }
        }

        [Fact]
        public void ScreenShadeBottomEdgeDragsUp()
        {
            using (var shade = Start(true))
            {
                var knob = Priv.Get<PictureBox[]>(shade, "pictureBoxBottom")[0];
                Assert.NotNull(knob.Image);
                int height = shade.Height;
                // The knob-relative y goes from 20 to -80, an upward move of 100 pixels.
                Priv.Call(shade, "pictureBox_Bottom_MouseDown", knob, new MouseEventArgs(MouseButtons.Left, 1, 100, 20, 0));
                Priv.Call(shade, "pictureBox_Bottom_MouseMove", knob, new MouseEventArgs(MouseButtons.Left, 0, 100, -80, 0));
                Priv.Call(shade, "pictureBox_Bottom_MouseUp", knob, new MouseEventArgs(MouseButtons.Left, 1, 100, -80, 0));
                // The shade is expected to be exactly 100 pixels shorter, the distance dragged.
                Assert.Equal(height - 100, shade.Height);
            }
        }
    }
}
