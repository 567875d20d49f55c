/*
 * Drives the clock window built on a SkinManager: draws the face and checks the hand colours at
 * the angles of the drawn time, switches skins through the menu handlers reached by Priv, and
 * checks a menu caption under the Chinese language setting. At turns an angle and radius into a
 * face pixel, and Covered rules out the moments when the second hand can't be seen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SoltaZa.SmartClock;
using Xunit;

namespace Tests.Tools
{
    /// <summary>
    /// Classes in the same xUnit collection run one after another, so the tool windows and the
    /// shared language setting are not used by two tests at once.
    /// </summary>
    [Collection("Tools")]
    public class ClockTests
    {
        // Whether a pixel next to the point r px from the face's centre at angle deg (clockwise from 12) matches:
        // a thin hand at a slant covers the nearest pixel only partly.
        static bool At(Bitmap face, double deg, int r, Func<Color, bool> match)
        {
            double a = deg * Math.PI / 180;
            // Screen y grows downward, so y subtracts the cosine: 0 degrees points to 12 and 90
            // degrees to 3, e.g. r 45 at 90 degrees lands at (width/2 + 45, height/2). The 3 x 3
            // block around it absorbs rounding and smoothing.
            int x = face.Width / 2 + (int)Math.Round(r * Math.Sin(a)), y = face.Height / 2 - (int)Math.Round(r * Math.Cos(a));
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                    if (match(face.GetPixel(x + dx, y + dy)))
                        return true;
            return false;
        }

        // The second hand lies under the minute or hour hand for a few seconds: a drawing then can't show it.
        static bool Covered(DateTime t)
        {
            // IEEERemainder brings the difference into -180 to 180, so second 59 (354 degrees)
            // against minute 0 is 6 degrees apart. The hour hand moves 30 degrees an hour plus 0.5
            // a minute.
            Func<double, bool> near = deg => Math.Abs(Math.IEEERemainder(t.Second * 6 - deg, 360)) < 15;
            return near(t.Minute * 6) || near(t.Hour % 12 * 30 + t.Minute * 0.5);
        }

        [Fact]
        public void HandsPointAtTheTimeDrawn()
        {
            using (var clock = new ClockForm(new SkinManager()))
            {
                DateTime before, after;
                // Drawing is repeated until no second boundary passed during it and the second
                // hand is not hidden, so before.Second is the second that was drawn.
                do
                {
                    before = DateTime.Now;
                    clock.Draw();
                    after = DateTime.Now;
                } while (before.Second != after.Second || Covered(before));
                var face = (Bitmap)clock.BackgroundImage;
                Func<Color, bool> red = c => c.R > 150 && c.G < 80 && c.B < 80;
                double second = before.Second * 6, minute = before.Minute * 6;
                Assert.True(At(face, second, 45, red));
                // No red on the opposite side shows the hand points one way and is not a line
                // through the centre.
                Assert.False(At(face, second + 180, 45, red));
                // The green minute hand is checked at 40 px only when it is more than 15 degrees
                // from the second hand.
                if (Math.Abs(minute - second) > 15)
                    Assert.True(At(face, minute, 40, c => c.G > 90 && c.R < 80 && c.B < 80));
            }
        }

        [Fact]
        public void SkinMenuSwitchesTheSkin()
        {
            using (var clock = new ClockForm(new SkinManager()))
            {
                var skins = Priv.Get<ToolStripMenuItem>(clock, "menuItemSkin").DropDownItems;
                ToolStripItem modern = null;
                foreach (ToolStripItem item in skins)
                    if (item.Text == "Modern")
                        modern = item;
                Assert.NotNull(modern);
                // The item is passed as sender, so the handler picks the skin from it.
                clock.onCustomerSkinClick(modern, EventArgs.Empty);
                Assert.Equal("Modern", Priv.Get<SkinResource>(clock, "currentResource").Name);
                // The default handler is private and called by reflection; it brings back the
                // default skin.
                Priv.Call(clock, "menuItemDefaultSkin_Click", null, EventArgs.Empty);
                Assert.Equal(SkinResource.GetDefault().Name, Priv.Get<SkinResource>(clock, "currentResource").Name);
            }
        }

        [Fact]
        public void StartsWithChineseCaptionsUnderChinese()
        {
            Priv.InChinese(() =>
            {
                using (var clock = new ClockForm(new SkinManager()))
                {
                    // Reading Handle creates the window, so its load handlers run under the
                    // Chinese setting.
                    Assert.NotEqual(IntPtr.Zero, clock.Handle);
                    Assert.Equal("退出(&X)", Priv.Get<ToolStripMenuItem>(clock, "menuItemExit").Text);
                }
            });
        }
    }
}
