/*
 * A fixed-size modal dialog that edits one command line. It has a text box, a browse button that
 * fills the box from a file picker, and OK and Cancel buttons. The caller passes the current
 * command to the constructor and shows the form. On OK it reads the edited text back with
 * getStartUpCommand.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FloatTools
{
    /// <summary>
    /// Asks for the program that the keyboard key of the pen starts (the screen keyboard by default).
    /// </summary>
    public class StartConfig : Form
    {
        private TextBox txtCommand = new TextBox();
        private Button btnBrowse = new Button();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        /// <summary>
        /// The command passed in is only shown in the box; nothing is stored until the caller reads
        /// it back.
        /// </summary>
        public StartConfig(string command)
        {
            Text = "Start up";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 66);

            txtCommand.Location = new Point(8, 8);
            txtCommand.Size = new Size(300, 20);
            txtCommand.Text = command;

            btnBrowse.Text = "...";
            btnBrowse.Location = new Point(314, 7);
            btnBrowse.Size = new Size(38, 22);
            btnBrowse.Click += new EventHandler(btnBrowse_Click);

            btnOK.Text = "OK";
            btnOK.Location = new Point(184, 36);
            btnOK.Size = new Size(80, 22);
            // Setting DialogResult on a button closes the modal dialog with that result, so OK and
            // Cancel need no click handlers.
            btnOK.DialogResult = DialogResult.OK;

            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(272, 36);
            btnCancel.Size = new Size(80, 22);
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { txtCommand, btnBrowse, btnOK, btnCancel });
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Returns the box text as it stands, whatever the dialog result was; it may be empty.
        /// </summary>
        public string getStartUpCommand()
        {
            return txtCommand.Text;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Programs (*.exe)|*.exe|All Files (*.*)|*.*";
            // The picker opens on the current text as its file name; cancelling the picker leaves
            // the box unchanged.
            dlg.FileName = txtCommand.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                txtCommand.Text = dlg.FileName;
            }
        }
    }
}
