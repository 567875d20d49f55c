using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TraceUtil;

namespace TraceBrushLib
{
	/// <summary>
	/// Runs a see-through board over the whole screen on which the pen writes: its picture follows the
	/// pointer, and dragging with the left button draws strokes of the pen's width in the colour at the
	/// middle of its picture (the nib). Run returns when the board is closed (Esc).
	/// </summary>
	public class TraceBrushAgent : IDisposable
	{
		private TBT_PEN_INFO pen;
		private Form board = new Form();
		private Bitmap ink;
		private Point last, pointer;
		private bool drawing;

		public TraceBrushAgent(TBT_PEN_INFO penInfo)
		{
			pen = penInfo;
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			ink = new Bitmap(screen.Width, screen.Height);
			board.FormBorderStyle = FormBorderStyle.None;
			board.StartPosition = FormStartPosition.Manual;
			board.Bounds = screen;
			board.TopMost = true;
			board.ShowInTaskbar = false;
			board.BackColor = board.TransparencyKey = Color.Magenta;
			board.Paint += delegate(object s, PaintEventArgs e)
			{
				e.Graphics.DrawImage(ink, 0, 0);
				e.Graphics.DrawImage(pen.Cursor, pointer.X - pen.CursorSize.Width / 2, pointer.Y - pen.CursorSize.Height / 2);
			};
			board.MouseDown += delegate(object s, MouseEventArgs e) { drawing = e.Button == MouseButtons.Left; last = e.Location; };
			board.MouseUp += delegate { drawing = false; };
			board.MouseMove += delegate(object s, MouseEventArgs e) { MoveTo(e.Location); };
			board.KeyDown += delegate(object s, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) board.Close(); };
		}

		private void MoveTo(Point pt)
		{
			if (drawing)
			{
				Color nib = pen.Cursor.GetPixel(pen.Cursor.Width / 2, pen.Cursor.Height / 2);
				using (Graphics g = Graphics.FromImage(ink))
				using (Pen p = new Pen(nib, pen.Width))
				{
					p.StartCap = p.EndCap = LineCap.Round;
					g.DrawLine(p, last, pt);
				}
				last = pt;
			}
			pointer = pt;
			board.Invalidate();
		}

		public void Run()
		{
			System.Windows.Forms.Application.Run(board);
		}

		public void Dispose()
		{
			board.Dispose();
			ink.Dispose();
		}
	}
}
