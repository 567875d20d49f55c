/*
 * Help > About: the program's name and version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceBook
{
	public class AboutDialog : System.Windows.Forms.Form
	{
		public AboutDialog()
		{
			// The name comes from the resource string book_name when MainForm.resource is set and
			// the string is non-empty; otherwise from Application.ProductName. The same name is
			// used in the window title.
			string strName = (MainForm.resource != null) ? MainForm.resource.GetString("book_name") : null;
			if (strName == null || strName.Length == 0)
			{
				strName = Application.ProductName;
			}

			Label labelName = new Label();
			labelName.Text = strName;
			labelName.Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold);
			labelName.TextAlign = ContentAlignment.MiddleCenter;
			labelName.SetBounds(12, 16, 296, 30);

			Label labelVersion = new Label();
			labelVersion.Text = "Version " + Application.ProductVersion;
			labelVersion.TextAlign = ContentAlignment.MiddleCenter;
			labelVersion.SetBounds(12, 52, 296, 20);

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.SetBounds(122, 86, 75, 25);

			this.Controls.AddRange(new Control[] { labelName, labelVersion, buttonOK });
			this.AcceptButton = buttonOK;
			// OK is both accept and cancel button, so Enter and Esc both close the dialog with
			// DialogResult.OK.
			this.CancelButton = buttonOK;
			this.ClientSize = new Size(320, 124);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About " + strName;
		}
	}
}
