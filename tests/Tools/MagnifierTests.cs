/*
 * Checks the magnifier window without capturing the real screen: each test gets a new lens, which
 * is shown, has capture switched off, and gets its own screen image painted white with a black
 * vertical stripe under the pointer. Paint calls the window's paint handler into a bitmap, Click
 * calls a menu handler with the item found by field name, and StripeWidth measures how wide the
 * stripe is drawn. Dispose closes the lens after each test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Magnifier;
using Xunit;

namespace Tests.Tools
{
    [Collection("Tools")]
    public class MagnifierTests : IDisposable
    {
        readonly frmMagnifier lens = new frmMagnifier();
        readonly Point centre;

        public MagnifierTests()
        {
            lens.Show();
            Priv.Set(lens, "m_bIsUpdate", false);   // no new screen capture: the test paints its own screen
            Bitmap screen = Priv.Get<Bitmap>(lens, "mScreenImage");
            // The centre of the screen image is both the stripe's position and the pointer's.
            centre = new Point(screen.Width / 2, screen.Height / 2);
            using (Graphics g = Graphics.FromImage(screen))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, centre.X - 5, 0, 10, screen.Height);   // a 10 px stripe under the pointer
            }
            // The field holds a PointF, and SetValue needs a value of that type.
            Priv.Set(lens, "m_pCurrentPoint", (PointF)centre);
        }

        public void Dispose()
        {
            lens.Dispose();
        }

        Bitmap Paint()
        {
            // The shot has the window's size, and the paint covers all of it.
            var shot = new Bitmap(lens.Width, lens.Height);
            using (Graphics g = Graphics.FromImage(shot))
                Priv.Call(lens, "frmMagnifier_Paint", lens, new PaintEventArgs(g, new Rectangle(0, 0, shot.Width, shot.Height)));
            return shot;
        }

        void Click(string menu, string item)
        {
            // The handler receives no sender and reads the chosen item from the event arguments.
            Priv.Call(lens, menu, null, new ToolStripItemClickedEventArgs(Priv.Get<ToolStripItem>(lens, item)));
        }

        static int StripeWidth(Bitmap shot)
        {
            int n = 0;
            // Only fully opaque dark pixels of the middle row count, so parts the lens leaves
            // unpainted are not taken for stripe.
            for (int x = 0; x < shot.Width; x++)
                if (shot.GetPixel(x, shot.Height / 2).A == 255 && shot.GetPixel(x, shot.Height / 2).R < 128)
                    n++;
            return n;
        }

        [Fact]
        public void ZoomScalesTheAreaUnderThePointer()
        {
            Click("tsMagnifier_DropDownItemClicked", "tsManifyOne");
            // At zoom one the 10 px stripe stays about 10 px; at zoom four it should be about 40.
            Assert.InRange(StripeWidth(Paint()), 9, 11);
            Click("tsMagnifier_DropDownItemClicked", "tsMagnifyFour");
            Assert.InRange(StripeWidth(Paint()), 38, 43);
        }

        [Fact]
        public void ShapeCutsTheWindowRoundOrSquare()
        {
            Click("tsShape_DropDownItemClicked", "tsRectangle");
            // The region is checked after a paint.
            Paint();
            Assert.True(lens.Region.IsVisible(3, 3));
            Click("tsShape_DropDownItemClicked", "tsRound");
            Paint();
            // A round window cuts off the corner pixel (3, 3) but keeps the centre.
            Assert.False(lens.Region.IsVisible(3, 3));
            Assert.True(lens.Region.IsVisible(lens.Width / 2, lens.Height / 2));
        }

        [Fact]
        public void LensIsHalfTransparent()
        {
            Assert.Equal(0.5, lens.Opacity);
        }

        [Fact]
        public void ClosedLensNoLongerCapturesTheScreen()
        {
            lens.Close();
            Priv.Set(lens, "m_bIsUpdate", true);   // a capture would be due
            // Showing another window and pumping messages gives a message hook of the closed lens
            // the chance to run.
            using (var other = new Form())
            {
                other.Show();
                Application.DoEvents();
            }
            Assert.True(Priv.Get<bool>(lens, "m_bIsUpdate"));   // the message hook has not run it
        }

        [Fact]
        public void StartsWithChineseCaptionsUnderChinese()
        {
            Priv.InChinese(() =>
            {
                // A new lens is made inside the Chinese setting, because the test's own lens was
                // built before it; its exit item must show the Chinese caption.
                using (var chinese = new frmMagnifier())
                {
                    chinese.Show();
                    Assert.Equal("退出", Priv.Get<ToolStripItem>(chinese, "tsExit").Text);
                }
            });
        }
    }
}
