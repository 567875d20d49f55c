/*
 * File > Auto save: the interval of the automatic save. internalValue holds it in milliseconds
 * for the save timer; 0 leaves automatic saving off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceBook
{
	public class SettingTime : System.Windows.Forms.Form
	{
		/// <summary>
		/// Interval in milliseconds, shared by every instance of the dialog because it is static.
		/// The constructor reads it to preset the field, and only the OK button writes it, so
		/// Cancel leaves the previous interval in place.
		/// </summary>
		public static int internalValue = 0;

		private NumericUpDown numericMinutes;

		public SettingTime()
		{
			Label labelMinutes = new Label();
			labelMinutes.Text = "自动保存间隔(分钟) / Minutes";
			labelMinutes.SetBounds(12, 15, 190, 20);
			numericMinutes = new NumericUpDown();
			numericMinutes.Minimum = 0;
			numericMinutes.Maximum = 120;
			// Integer division drops any part of a minute, so 90000 ms shows as 1. The value must
			// stay between 0 and 7,200,000 ms, or setting Value throws ArgumentOutOfRangeException
			// because the range is 0 to 120.
			numericMinutes.Value = internalValue / 60000;
			numericMinutes.SetBounds(208, 12, 60, 22);

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.SetBounds(112, 50, 75, 25);
			buttonOK.Click += new EventHandler(this.buttonOK_Click);
			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(193, 50, 75, 25);

			this.Controls.AddRange(new Control[] { labelMinutes, numericMinutes, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(280, 86);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "自动保存";
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Minutes to milliseconds: 5 gives 300000, and 0 stores 0.
			internalValue = (int)numericMinutes.Value * 60000;
			// The OK button has no DialogResult of its own. The interval is therefore stored
			// first, and setting the form's DialogResult then closes a modal dialog with OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
