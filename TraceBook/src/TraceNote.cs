/*
 * The note pad that floats over the canvas (toolbar "trace note"). It keeps its own one-page
 * document, m_docTraceBook: the mouse writes freehand strokes in the note's pen colour, which
 * the document turns into polylines when the button is released. A double-click wipes the note
 * for a new one. The main window forwards the panel's paint and mouse events here and moves the
 * panel itself when it is dragged by its border.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TraceBook
{
	public class TraceNote : System.Windows.Forms.Panel
	{
		public TraceBookDoc m_docTraceBook;
		private MainForm m_mainForm;
		private ArrayList m_listPoints = new ArrayList();	// PointF of the stroke being written
		private bool m_bWriting = false;
		private const int m_nPen = 0;

		public TraceNote()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
		}

		public void InitData(MainForm mainForm)
		{
			m_mainForm = mainForm;
			m_docTraceBook = new TraceBookDoc(mainForm);
			m_docTraceBook.m_eDocState[m_nPen] = TraceBookDoc.OperationState.STATE_MODEPOLYLINE;
			m_docTraceBook.m_colorStroke[m_nPen] = Color.Blue;
		}

		public void PanelPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			m_docTraceBook.DrawSvgEles(g, false);
			if (m_listPoints.Count > 1)
			{
				PointF[] points = (PointF[])m_listPoints.ToArray(typeof(PointF));
				using (Pen pen = new Pen(m_docTraceBook.m_colorStroke[m_nPen], m_docTraceBook.m_widthStroke[m_nPen]))
				{
					pen.StartCap = LineCap.Round;
					pen.EndCap = LineCap.Round;
					pen.LineJoin = LineJoin.Round;
					g.DrawLines(pen, points);
				}
			}
		}

		public void PanelDoubleClick(EventArgs e)
		{
			m_bWriting = false;
			m_listPoints.Clear();
			m_docTraceBook.ClearSvg();
			m_docTraceBook.CreateSvg(0);
			Invalidate();
		}

		public void PanelMouseDown(MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			m_bWriting = true;
			m_listPoints.Clear();
			m_listPoints.Add(new PointF(e.X, e.Y));
		}

		public void PanelMouseMove(MouseEventArgs e)
		{
			if (!m_bWriting)
			{
				return;
			}
			m_listPoints.Add(new PointF(e.X, e.Y));
			Invalidate();
		}

		public void PanelMouseUp(MouseEventArgs e)
		{
			if (!m_bWriting)
			{
				return;
			}
			m_bWriting = false;
			if (m_listPoints.Count > 1)
			{
				// the stroke ends in a width node (X above NodeMark, Y the pen width) and one filler point
				m_listPoints.Add(new PointF(SVGLib.SvgModePolyline.NodeMark + 1, m_docTraceBook.m_widthStroke[m_nPen]));
				m_listPoints.Add(m_listPoints[m_listPoints.Count - 2]);
				m_docTraceBook.m_polygonAnyList[m_nPen].Add(m_listPoints.Clone());
				m_docTraceBook.CreatePolylineElement(m_nPen);
			}
			m_listPoints.Clear();
			Invalidate();
		}
	}
}
