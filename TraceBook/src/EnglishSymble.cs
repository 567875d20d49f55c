/*
 * The English phonetic symbols (英文音标). A click writes the symbol into the text box of the
 * page of the main window mf, opening the text box the way the calculator does.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceBook
{
	public class EnglishSymble : System.Windows.Forms.Form
	{
		public MainForm mf;

		private static readonly string[] m_strSymbols =
		{
			// vowels and diphthongs
			"iː", "ɪ", "e", "æ", "ɑː", "ɒ", "ɔː", "ʊ", "uː", "ʌ", "ɜː", "ə",
			"eɪ", "aɪ", "ɔɪ", "əʊ", "aʊ", "ɪə", "eə", "ʊə",
			// consonants
			"p", "b", "t", "d", "k", "g", "f", "v", "θ", "ð", "s", "z",
			"ʃ", "ʒ", "h", "tʃ", "dʒ", "tr", "dr", "ts", "dz", "m", "n", "ŋ",
			"l", "r", "j", "w",
			// stress and length marks, brackets
			"ˈ", "ˌ", "ː", "[", "]", "/",
		};

		public EnglishSymble()
		{
			const int nColumns = 12, nCell = 44;
			Font fontSymbol = new Font(FontFamily.GenericSansSerif, 14F);
			for (int i = 0; i < m_strSymbols.Length; i++)
			{
				Button btn = new Button();
				btn.Text = m_strSymbols[i];
				btn.Font = fontSymbol;
				btn.SetBounds(8 + (i % nColumns) * nCell, 8 + (i / nColumns) * nCell, nCell - 4, nCell - 4);
				btn.Click += new EventHandler(this.Symbol_Click);
				this.Controls.Add(btn);
			}

			int nRows = (m_strSymbols.Length + nColumns - 1) / nColumns;
			Button buttonClose = new Button();
			buttonClose.Text = "OK";
			buttonClose.DialogResult = DialogResult.OK;
			buttonClose.SetBounds(8 + nColumns * nCell - 79, 12 + nRows * nCell, 75, 25);
			this.Controls.Add(buttonClose);
			this.CancelButton = buttonClose;

			this.ClientSize = new Size(16 + nColumns * nCell, 48 + nRows * nCell);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "英文音标";
		}

		private void Symbol_Click(object sender, EventArgs e)
		{
			if (mf == null)
			{
				return;
			}
			RichTextBoxExtended.RichTextBoxExtended rtb = mf.richTextBoxEx;
			if (!rtb.Visible)
			{
				rtb.Height = 62;
				rtb.Width = 300;
				rtb.Show();
			}
			rtb.richTextBox1.SelectedText = ((Button)sender).Text;
		}
	}
}
