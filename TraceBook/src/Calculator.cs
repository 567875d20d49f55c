/*
 * The calculator of the maths tools. The dialog builds an expression from its keys and, on OK,
 * leaves "expression = value" in m_strEquation for the text box of the page. Calculate evaluates
 * the four operations with the usual precedence and parentheses; x, X and × multiply and ÷
 * divides, as handwriting recognition writes them. A malformed expression throws
 * FormatException, and division by zero gives infinity.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TraceBook
{
	public class Calculator : System.Windows.Forms.Form
	{
		public string m_strEquation = "";

		private TextBox textBoxEquation;
		/// <summary>
		/// Laid out row by row on a grid five keys wide: key i goes to column i % 5 and row i / 5,
		/// so "*" (index 8) lands in column 3, row 1. Key_Click acts on the button text, so a label
		/// is also its command.
		/// </summary>
		private static readonly string[] m_strKeys =
		{
			"7", "8", "9", "/", "C",
			"4", "5", "6", "*", "<-",
			"1", "2", "3", "-", "(",
			"0", ".", "=", "+", ")",
		};

		public Calculator()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBoxEquation = new TextBox();
			this.textBoxEquation.Font = new Font(FontFamily.GenericSansSerif, 14F);
			this.textBoxEquation.SetBounds(8, 8, 5 * 52 - 4, 30);
			this.Controls.Add(this.textBoxEquation);

			for (int i = 0; i < m_strKeys.Length; i++)
			{
				Button btn = new Button();
				btn.Text = m_strKeys[i];
				btn.SetBounds(8 + (i % 5) * 52, 48 + (i / 5) * 40, 48, 36);
				btn.Click += new EventHandler(this.Key_Click);
				this.Controls.Add(btn);
			}

			Button btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.SetBounds(8 + 2 * 52, 48 + 4 * 40 + 8, 100, 28);
			btnOK.Click += new EventHandler(this.OK_Click);
			this.Controls.Add(btnOK);

			Button btnCancel = new Button();
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(8 + 2 * 52 + 104, 48 + 4 * 40 + 8, 48, 28);
			this.Controls.Add(btnCancel);

			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(5 * 52 + 12, 48 + 4 * 40 + 44);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "计算器";
		}

		private void Key_Click(object sender, EventArgs e)
		{
			string key = ((Button)sender).Text;
			string text = textBoxEquation.Text;
			if (key == "C")
			{
				textBoxEquation.Text = "";
			}
			else if (key == "<-")
			{
				if (text.Length > 0)
				{
					textBoxEquation.Text = text.Substring(0, text.Length - 1);
				}
			}
			else if (key == "=")
			{
				ShowResult();
			}
			else
			{
				// Once a result is shown, any key other than C, <- or = starts a new expression.
				if (text.Contains("="))
				{
					text = "";
				}
				textBoxEquation.Text = text + key;
			}
		}

		private bool ShowResult()
		{
			string text = textBoxEquation.Text;
			// An already evaluated line counts as success and is not evaluated again.
			if (text.Contains("="))
			{
				return true;
			}
			try
			{
				// "1+2*3" becomes "1+2*3 = 7".
				textBoxEquation.Text = text + " = " + Calculate(text).ToString();
				return true;
			}
			catch (FormatException)
			{
				MessageBox.Show("Invalid Expression!", this.Text, MessageBoxButtons.OK);
				return false;
			}
		}

		private void OK_Click(object sender, EventArgs e)
		{
			// An empty or invalid expression keeps the dialog open; on success m_strEquation holds
			// the whole "expression = value" line.
			if (textBoxEquation.Text.Trim().Length == 0 || !ShowResult())
			{
				return;
			}
			m_strEquation = textBoxEquation.Text;
			this.DialogResult = DialogResult.OK;
		}

		#region 表达式求值
		public static float Calculate(string strEquation)
		{
			// Blanks are removed first, so "1 2" is read as 12.
			string s = strEquation.Replace(" ", "").Replace("\t", "");
			int pos = 0;
			double value = ParseSum(s, ref pos);
			// Characters left over after a full sum are an error; for "2)" parsing stops at ')'
			// and throws here.
			if (pos != s.Length)
			{
				throw new FormatException("Unexpected '" + s[pos] + "' in " + strEquation);
			}
			return (float)value;
		}

		// sum := product (('+' | '-') product)*
		private static double ParseSum(string s, ref int pos)
		{
			double value = ParseProduct(s, ref pos);
			// The loop associates to the left: "8-3-2" gives (8-3)-2 = 3.
			while (pos < s.Length && (s[pos] == '+' || s[pos] == '-'))
			{
				char op = s[pos++];
				double right = ParseProduct(s, ref pos);
				value = (op == '+') ? value + right : value - right;
			}
			return value;
		}

		// product := factor (('*' | '/') factor)*
		private static double ParseProduct(string s, ref int pos)
		{
			double value = ParseFactor(s, ref pos);
			while (pos < s.Length && "*xX×/÷".IndexOf(s[pos]) >= 0)
			{
				char op = s[pos++];
				double right = ParseFactor(s, ref pos);
				value = (op == '/' || op == '÷') ? value / right : value * right;
			}
			return value;
		}

		// factor := ('+' | '-') factor | '(' sum ')' | number
		private static double ParseFactor(string s, ref int pos)
		{
			if (pos >= s.Length)
			{
				throw new FormatException("Unexpected end of expression");
			}
			// A sign applies to the following factor through recursion, so "--2" gives 2 and
			// "2*-3" gives -6.
			if (s[pos] == '-' || s[pos] == '+')
			{
				char sign = s[pos++];
				double v = ParseFactor(s, ref pos);
				return (sign == '-') ? -v : v;
			}
			if (s[pos] == '(')
			{
				pos++;
				double v = ParseSum(s, ref pos);
				if (pos >= s.Length || s[pos] != ')')
				{
					throw new FormatException("Missing ')'");
				}
				pos++;
				return v;
			}
			int start = pos;
			// Digits and dots are gathered together; "1.2.3" or a lone "." reaches double.Parse,
			// which throws FormatException, while ".5" gives 0.5.
			while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.'))
			{
				pos++;
			}
			if (start == pos)
			{
				// pos is still within the string here, as the end was checked on entry and nothing
				// was consumed.
				throw new FormatException("Unexpected '" + s[pos] + "'");
			}
			return double.Parse(s.Substring(start, pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
