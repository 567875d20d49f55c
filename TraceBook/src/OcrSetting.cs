/*
 * Handwriting recognition settings: the recognition language (or gestures) and, for English,
 * the input scope that TracePanel.ocrSetting turns into a recogniser factoid (0 default,
 * 1 arithmetic, 2 digits, 3 number, 4 one character).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceBook
{
	public class OcrSetting : System.Windows.Forms.Form
	{
		private ComboBox comboBoxLanguage;
		private ComboBox comboBoxInputScope;

		// in the order of TracePanel.HWRECOG_LANUAGE
		private static readonly string[] m_strLanguages =
		{
			"简体中文", "繁體中文", "English", "Português", "手势 (Gesture)", "默认 (Default)",
		};
		/// <summary>
		/// The position of each entry is the scope number that getInputScope returns.
		/// </summary>
		private static readonly string[] m_strInputScopes =
		{
			"Default", "Arithmetic (0-9 + - x / = ( ))", "Digits", "Number", "One character",
		};

		public OcrSetting(TracePanel.HWRECOG_LANUAGE langIdx, int inputScope)
		{
			InitializeComponent();
			// Setting the index fires comboBoxLanguage_SelectedIndexChanged, so the scope combo is
			// enabled or disabled from the start; the enum values must follow the order of
			// m_strLanguages.
			comboBoxLanguage.SelectedIndex = (int)langIdx;
			// Out-of-range scopes fall back to Default: 7 or -1 selects index 0, while 2 selects
			// Digits.
			comboBoxInputScope.SelectedIndex = (inputScope >= 0 && inputScope < m_strInputScopes.Length) ? inputScope : 0;
		}

		public TracePanel.HWRECOG_LANUAGE getLangIdx()
		{
			return (TracePanel.HWRECOG_LANUAGE)comboBoxLanguage.SelectedIndex;
		}

		public int getInputScope()
		{
			// Zero-based index into m_strInputScopes, where 0 is Default.
			return comboBoxInputScope.SelectedIndex;
		}

		private void InitializeComponent()
		{
			Label labelLanguage = new Label();
			labelLanguage.Text = "语言 / Language";
			labelLanguage.SetBounds(12, 15, 110, 20);
			this.comboBoxLanguage = new ComboBox();
			this.comboBoxLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxLanguage.Items.AddRange(m_strLanguages);
			this.comboBoxLanguage.SetBounds(126, 12, 200, 22);
			this.comboBoxLanguage.SelectedIndexChanged += new EventHandler(this.comboBoxLanguage_SelectedIndexChanged);

			Label labelScope = new Label();
			labelScope.Text = "输入范围 / Input";
			labelScope.SetBounds(12, 47, 110, 20);
			this.comboBoxInputScope = new ComboBox();
			this.comboBoxInputScope.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxInputScope.Items.AddRange(m_strInputScopes);
			this.comboBoxInputScope.SetBounds(126, 44, 200, 22);

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.SetBounds(170, 82, 75, 25);
			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(251, 82, 75, 25);

			this.Controls.AddRange(new Control[] { labelLanguage, this.comboBoxLanguage, labelScope, this.comboBoxInputScope, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(340, 118);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "OCR";
		}

		// the input scope applies to English recognition only
		private void comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Disabling keeps the chosen scope, so getInputScope still returns it when another
			// language is selected.
			comboBoxInputScope.Enabled = (getLangIdx() == TracePanel.HWRECOG_LANUAGE.HWRECOG_LANUAGE_ENGLISH);
		}
	}
}
