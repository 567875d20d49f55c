/*
 * The chart of the basic strokes of Chinese characters (汉语笔画), each with its name, for
 * teaching stroke order on the board.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceBook
{
	/// <summary>
	/// A fixed-size dialog that lays the strokes out in a grid, each cell a bordered glyph label
	/// above its name, closed by a single OK button.
	/// </summary>
	public class ChineseChar : System.Windows.Forms.Form
	{
		// stroke (CJK Strokes block) and its name
		private static readonly string[,] m_strStrokes =
		{
			{ "\u31D0", "横" }, { "\u31D1", "竖" }, { "\u31D2", "撇" }, { "\u31CF", "捺" },
			{ "\u31D4", "点" }, { "\u31C0", "提" }, { "\u31D5", "横折" }, { "\u31D6", "横钩" },
			{ "\u31C7", "横撇" }, { "\u31C6", "横折钩" }, { "\u31CA", "横折提" }, { "\u31C5", "横折折" },
			{ "\u31CD", "横折弯" }, { "\u31C8", "横折弯钩" }, { "\u31CB", "横折折撇" }, { "\u31E1", "横折折折钩" },
			{ "\u31DA", "竖钩" }, { "\u31D9", "竖提" }, { "\u31D7", "竖折" }, { "\u31C4", "竖弯" },
			{ "\u31DF", "竖弯钩" }, { "\u31DE", "竖折折" }, { "\u31C9", "竖折折钩" }, { "\u31D3", "竖撇" },
			{ "\u31DB", "撇点" }, { "\u31DC", "撇折" }, { "\u31C2", "斜钩" }, { "\u31C3", "卧钩" },
			{ "\u31C1", "弯钩" }, { "\u31CC", "横撇弯钩" }, { "\u31E0", "横斜钩" }, { "\u31E3", "圈" },
		};

		public ChineseChar()
		{
			// Cells are 84 by 80 pixels in 8 columns. The glyph takes the top 54 pixels of a cell
			// and the name the next 20, leaving 6-pixel gaps between cells.
			const int nColumns = 8, nCellWidth = 84, nCellHeight = 80;
			// One font object is shared by every glyph label.
			Font fontStroke = new Font(FontFamily.GenericSansSerif, 28F);
			// GetLength(0) counts the table's rows, so adding a pair adds a cell; the 32 strokes
			// fill 4 rows.
			int nCount = m_strStrokes.GetLength(0);
			for (int i = 0; i < nCount; i++)
			{
				// Index 9, for example, falls in column 1 of row 1: x = 8 + 84 = 92 and y = 8 + 80
				// = 88.
				int x = 8 + (i % nColumns) * nCellWidth;
				int y = 8 + (i / nColumns) * nCellHeight;

				Label labelStroke = new Label();
				labelStroke.Text = m_strStrokes[i, 0];
				labelStroke.Font = fontStroke;
				labelStroke.TextAlign = ContentAlignment.MiddleCenter;
				labelStroke.BorderStyle = BorderStyle.FixedSingle;
				labelStroke.BackColor = Color.White;
				labelStroke.SetBounds(x, y, nCellWidth - 6, nCellHeight - 26);

				Label labelName = new Label();
				labelName.Text = m_strStrokes[i, 1];
				labelName.TextAlign = ContentAlignment.MiddleCenter;
				labelName.SetBounds(x, y + nCellHeight - 26, nCellWidth - 6, 20);

				this.Controls.Add(labelStroke);
				this.Controls.Add(labelName);
			}

			// Rounds up so that a partly filled last row still counts: 32 strokes give 4 rows, 33
			// would give 5.
			int nRows = (nCount + nColumns - 1) / nColumns;
			Button buttonClose = new Button();
			buttonClose.Text = "OK";
			buttonClose.DialogResult = DialogResult.OK;
			// The button sits right-aligned under the last row, at x = 8 + 672 - 86 = 594 and y =
			// 12 + 320 = 332.
			buttonClose.SetBounds(8 + nColumns * nCellWidth - 86, 12 + nRows * nCellHeight, 75, 25);
			this.Controls.Add(buttonClose);
			// OK is both the accept and the cancel button, so Enter and Esc both close the dialog
			// with DialogResult.OK.
			this.AcceptButton = buttonClose;
			this.CancelButton = buttonClose;

			// For 32 strokes the client area is 688 by 368, which leaves room below the grid for
			// the button row.
			this.ClientSize = new Size(16 + nColumns * nCellWidth, 48 + nRows * nCellHeight);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "汉语笔画";
		}
	}
}
