/*
 * A small top-most dialog, built in code, that edits one pen's colour and width, or only the width
 * when isPen is false (the colour button is then hidden). The dialog never closes itself. OK sets
 * the confirmed flag, then OK, Cancel, Escape and the caption close button all call the owner's
 * closeConfigPanel. That method is what reads isConfirmed, getColor and getWidth. Colours are
 * chosen with the owner's shared globalColorDialog, not a dialog of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FloatTools
{
    /// <summary>
    /// Colour and width of one pen (or the width of the eraser). OK and Cancel hand back to the owner's
    /// closeConfigPanel, which takes the values when isConfirmed() and saves pens.xml.
    /// </summary>
    public class ConfigPanel : Form
    {
        private FloatTools m_owner;
        private Color m_color;
        private bool m_bConfirmed = false;
        private Button btnColor = new Button();
        private NumericUpDown numWidth = new NumericUpDown();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public ConfigPanel(int width, Color color, bool isPen, FloatTools owner)
        {
            m_owner = owner;
            m_color = color;

            Text = isPen ? "Pen" : "Eraser";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(190, 64);

            btnColor.Location = new Point(8, 8);
            btnColor.Size = new Size(50, 22);
            btnColor.BackColor = color;
            btnColor.Visible = isPen;
            btnColor.Click += new EventHandler(btnColor_Click);

            numWidth.Name = "numWidth";
            numWidth.Location = new Point(66, 9);
            numWidth.Size = new Size(60, 20);
            numWidth.Minimum = 1;
            // Maximum is raised to the incoming width when that width is above 100, and it is set
            // before Value so the assignment stays in range. For example, a width of 150 gives
            // Maximum 150. A width of 0 or less is shown as 1.
            numWidth.Maximum = Math.Max(100, width);
            numWidth.Value = Math.Max(1, width);

            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Location = new Point(8, 36);
            btnOK.Size = new Size(80, 22);
            btnOK.Click += new EventHandler(btnOK_Click);

            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(100, 36);
            btnCancel.Size = new Size(80, 22);
            btnCancel.Click += new EventHandler(btnCancel_Click);

            Controls.AddRange(new Control[] { btnColor, numWidth, btnOK, btnCancel });
            // These two lines make Enter run btnOK_Click and Escape run btnCancel_Click, so the
            // keyboard follows the same path through closeConfigPanel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public bool isConfirmed()
        {
            return m_bConfirmed;
        }

        public Color getColor()
        {
            return m_color;
        }

        public int getWidth()
        {
            return (int)numWidth.Value;
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            // The shared dialog is seeded with the current colour, and a new colour is kept only
            // when the dialog returns OK. getColor returns this colour even if the panel is then
            // cancelled, so the owner must check isConfirmed first.
            m_owner.globalColorDialog.Color = m_color;
            if (m_owner.globalColorDialog.ShowDialog(this) == DialogResult.OK)
            {
                m_color = m_owner.globalColorDialog.Color;
                btnColor.BackColor = m_color;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The flag must be set before closeConfigPanel is called, because that call is where
            // the owner reads it.
            m_bConfirmed = true;
            m_owner.closeConfigPanel();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_owner.closeConfigPanel();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // closing by the caption button cancels, like the Cancel button
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // The form is not closed here; closeConfigPanel is left to remove it, and the flag
                // stays false so the close counts as a cancel. Closes for any other reason, such
                // as the owner closing, are not cancelled.
                e.Cancel = true;
                m_owner.closeConfigPanel();
            }
            base.OnFormClosing(e);
        }
    }
}
