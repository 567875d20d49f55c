using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TraceBrushLib;
using TraceUtil;
using Xunit;

namespace Tests.Tools
{
    [Collection("Tools")]
    public class TBTAgentTests
    {
        static void Mouse(Form board, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(board, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void DraggingThePenDrawsAStrokeOfItsWidthInItsColour()
        {
            var pen = new TBT_PEN_INFO();
            var picture = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(picture))
                g.Clear(Color.Yellow);
            pen.SetValue(8, new Size(80, 80), TBT_PEN_TYPE.T_NONE, ref picture);
            Assert.Equal(new Size(80, 80), picture.Size);
            using (var agent = new TraceBrushAgent(pen))
            {
                Form board = Priv.Get<Form>(agent, "board");
                Mouse(board, "OnMouseDown", 100, 100);
                Mouse(board, "OnMouseMove", 300, 100);
                Bitmap ink = Priv.Get<Bitmap>(agent, "ink");
                int width = 0;
                for (int y = 80; y < 120; y++)
                    if (ink.GetPixel(200, y).ToArgb() == Color.Yellow.ToArgb())
                        width++;
                Assert.InRange(width, 7, 9);
                Assert.Equal(0, ink.GetPixel(200, 130).A);
            }
        }
    }
}
