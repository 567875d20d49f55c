/*
 * Insert > Table: asks for the number of rows and columns. m_bTable tells the caller that the
 * user confirmed a size; the caller builds cells for tables smaller than 15 x 15.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TraceBook
{
	public class table : System.Windows.Forms.Form
	{
		public int rowCount = 2;
		public int columnCount = 2;
		public bool m_bTable = false;

		private NumericUpDown numericRows;
		private NumericUpDown numericColumns;

		public table()
		{
			Label labelRows = new Label();
			labelRows.Text = "行数 / Rows";
			labelRows.SetBounds(12, 15, 100, 20);
			numericRows = new NumericUpDown();
			numericRows.Minimum = 1;
			numericRows.Maximum = 14;
			numericRows.Value = rowCount;
			numericRows.SetBounds(118, 12, 80, 22);

			Label labelColumns = new Label();
			labelColumns.Text = "列数 / Columns";
			labelColumns.SetBounds(12, 47, 100, 20);
			numericColumns = new NumericUpDown();
			numericColumns.Minimum = 1;
			numericColumns.Maximum = 14;
			numericColumns.Value = columnCount;
			numericColumns.SetBounds(118, 44, 80, 22);

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.SetBounds(42, 82, 75, 25);
			buttonOK.Click += new EventHandler(this.buttonOK_Click);
			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(123, 82, 75, 25);

			this.Controls.AddRange(new Control[] { labelRows, numericRows, labelColumns, numericColumns, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(212, 118);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "表格";
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			rowCount = (int)numericRows.Value;
			columnCount = (int)numericColumns.Value;
			m_bTable = true;
			this.DialogResult = DialogResult.OK;
		}
	}
}
