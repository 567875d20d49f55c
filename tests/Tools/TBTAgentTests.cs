using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.Tools
{
    [Collection("Tools")]
    public class TBTAgentTests
    {
        static void Raise(Form board, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(board, new object[] { e });
        }

        // The program's Main shows the board with its own pen; a drag on it, then its picture as painted, then Esc.
        [Fact]
        public void DraggingThePenDrawsAStrokeOfItsWidthInItsColour()
        {
            Bitmap shot = new Bitmap(400, 200);
            Timer user = new Timer { Interval = 100 };
            user.Tick += delegate
            {
                user.Stop();
                Form board = Application.OpenForms[Application.OpenForms.Count - 1];
                Raise(board, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                Raise(board, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, 300, 100, 0));
                using (Graphics g = Graphics.FromImage(shot))
                    Raise(board, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 400, 200)));
                Raise(board, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            };
            user.Start();
            FenmeNo.BBT.Client.TBTAgent.TBTAgent.Main(new string[0]);
            user.Dispose();
            // Main leaves its error handler (a message box, then Exit) on the thread that the later tests' windows share.
            Type app = typeof(FenmeNo.BBT.Client.TBTAgent.TBTAgent).Assembly.GetType("FenmeNo.BBT.Client.Application.ClientApplication");
            Application.ThreadException -= (System.Threading.ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(System.Threading.ThreadExceptionEventHandler), app, "Application_ThreadException");

            // The pen's picture is drawn centred on the pointer: its middle, the nib, gives the ink's colour.
            int nib = shot.GetPixel(300, 100).ToArgb();
            int width = 0;
            for (int y = 80; y < 120; y++)
                if (shot.GetPixel(200, y).ToArgb() == nib)
                    width++;
            Assert.InRange(width, 7, 9);
            Assert.Equal(0, shot.GetPixel(200, 130).A);
        }
    }
}
