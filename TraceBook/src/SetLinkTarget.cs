/*
 * A modal dialog that returns a hyperlink target in the public strTarget field: either text typed
 * or browsed into the text box, or "PAGE#" plus the root Id of a page chosen from the main form's
 * document. The constructor stores the starting values. Load picks the mode, and the two radio
 * handlers switch which input control is shown, refilling the page list each time page mode is
 * entered. Because the form is borderless, the mouse handlers provide dragging from a top strip
 * and a close hot spot near the top-right corner. The buttons draw their own white captions over
 * background images.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using System.Resources;
using SVGLib;

namespace TraceBook
{
    /// <summary> 
    /// Summary description for SetLinkTarget.
    /// </summary>
    public class SetLinkTarget : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox textBox_LinkTarget;
        private System.Windows.Forms.Button button_SetLinkTarget;
        private System.Windows.Forms.OpenFileDialog openDlg;
        private System.Windows.Forms.Button button_OK;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label_Link;
        private System.Windows.Forms.RadioButton radioButton_NormalLink;
        private System.Windows.Forms.RadioButton radioButton_PageLink;
        private System.Windows.Forms.ComboBox comboBox_page;
        /// <summary>
        /// Both input and output: the starting text for file/web mode, and after OK either the text
        /// box contents or "PAGE#" followed by the selected page's root Id.
        /// </summary>
        public string strTarget = "";
        /// <summary>
        /// Read only by Load: a negative value opens in file/web mode, otherwise it is the page
        /// index to preselect. OK never updates it, so callers get the page choice through
        /// strTarget.
        /// </summary>
        public int nIndexPage = -1;
        /// <summary>
        /// Source of the page list: traceBookDoc.m_SvgList, cast element by element to SvgDoc.
        /// </summary>
        private MainForm mainForm;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Drag state shared by the three mouse handlers; m_ptPrev holds screen coordinates from
        /// Control.MousePosition, not client coordinates.
        /// </summary>
        private bool m_bDragging = false;
        private System.Drawing.Point m_ptPrev = new System.Drawing.Point(0, 0);

        #region Initialization
        public SetLinkTarget(string target, int index, MainForm parent)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.strTarget = target;
            this.nIndexPage = index;
            this.mainForm = parent;
            
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetLinkTarget));
            this.textBox_LinkTarget = new System.Windows.Forms.TextBox();
            this.label_Link = new System.Windows.Forms.Label();
            this.openDlg = new System.Windows.Forms.OpenFileDialog();
            this.button_SetLinkTarget = new System.Windows.Forms.Button();
            this.button_OK = new System.Windows.Forms.Button();
            this.radioButton_NormalLink = new System.Windows.Forms.RadioButton();
            this.radioButton_PageLink = new System.Windows.Forms.RadioButton();
            this.comboBox_page = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox_LinkTarget
            // 
            this.textBox_LinkTarget.Location = new System.Drawing.Point(442, 75);
            this.textBox_LinkTarget.Name = "textBox_LinkTarget";
            this.textBox_LinkTarget.Size = new System.Drawing.Size(21, 21);
            this.textBox_LinkTarget.TabIndex = 0;
            // 
            // label_Link
            // 
            this.label_Link.BackColor = System.Drawing.Color.Transparent;
            this.label_Link.Location = new System.Drawing.Point(35, 77);
            this.label_Link.Name = "label_Link";
            this.label_Link.Size = new System.Drawing.Size(211, 16);
            this.label_Link.TabIndex = 1;
            this.label_Link.Text = "输入链接对象或点击浏览按钮选择：";
            this.label_Link.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // button_SetLinkTarget
            // 
            this.button_SetLinkTarget.BackColor = System.Drawing.Color.Transparent;
            this.button_SetLinkTarget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_SetLinkTarget.BackgroundImage")));
            this.button_SetLinkTarget.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SetLinkTarget.ForeColor = System.Drawing.Color.Transparent;
            this.button_SetLinkTarget.Location = new System.Drawing.Point(384, 99);
            this.button_SetLinkTarget.Name = "button_SetLinkTarget";
            this.button_SetLinkTarget.Size = new System.Drawing.Size(63, 24);
            this.button_SetLinkTarget.TabIndex = 2;
            this.button_SetLinkTarget.Text = "浏览...";
            this.button_SetLinkTarget.UseVisualStyleBackColor = false;
            this.button_SetLinkTarget.Click += new System.EventHandler(this.button_SetLinkTarget_Click);
            this.button_SetLinkTarget.Paint += new System.Windows.Forms.PaintEventHandler(this.button_SetLinkTarget_Paint);
            // 
            // button_OK
            // 
            this.button_OK.BackColor = System.Drawing.Color.Transparent;
            this.button_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("button_OK.BackgroundImage")));
            this.button_OK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_OK.ForeColor = System.Drawing.Color.Transparent;
            this.button_OK.Location = new System.Drawing.Point(306, 169);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(63, 24);
            this.button_OK.TabIndex = 3;
            this.button_OK.Text = "确定";
            this.button_OK.UseVisualStyleBackColor = false;
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            this.button_OK.Paint += new System.Windows.Forms.PaintEventHandler(this.button_OK_Paint);
            // 
            // radioButton_NormalLink
            // 
            this.radioButton_NormalLink.BackColor = System.Drawing.Color.Transparent;
            this.radioButton_NormalLink.Checked = true;
            this.radioButton_NormalLink.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_NormalLink.Location = new System.Drawing.Point(35, 50);
            this.radioButton_NormalLink.Name = "radioButton_NormalLink";
            this.radioButton_NormalLink.Size = new System.Drawing.Size(253, 19);
            this.radioButton_NormalLink.TabIndex = 4;
            this.radioButton_NormalLink.TabStop = true;
            this.radioButton_NormalLink.Text = "链接到文件或网址";
            this.radioButton_NormalLink.UseVisualStyleBackColor = false;
            this.radioButton_NormalLink.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton_PageLink
            // 
            this.radioButton_PageLink.BackColor = System.Drawing.Color.Transparent;
            this.radioButton_PageLink.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_PageLink.Location = new System.Drawing.Point(301, 50);
            this.radioButton_PageLink.Name = "radioButton_PageLink";
            this.radioButton_PageLink.Size = new System.Drawing.Size(167, 19);
            this.radioButton_PageLink.TabIndex = 5;
            this.radioButton_PageLink.Text = "链接到页";
            this.radioButton_PageLink.UseVisualStyleBackColor = false;
            this.radioButton_PageLink.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // comboBox_page
            // 
            this.comboBox_page.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_page.ItemHeight = 15;
            this.comboBox_page.Location = new System.Drawing.Point(31, 102);
            this.comboBox_page.Name = "comboBox_page";
            this.comboBox_page.Size = new System.Drawing.Size(338, 23);
            this.comboBox_page.TabIndex = 6;
            this.comboBox_page.Visible = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.ForeColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Location = new System.Drawing.Point(395, 169);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(63, 24);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonCancel_Paint);
            // 
            // SetLinkTarget
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(485, 197);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBox_page);
            this.Controls.Add(this.radioButton_PageLink);
            this.Controls.Add(this.radioButton_NormalLink);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_SetLinkTarget);
            this.Controls.Add(this.label_Link);
            this.Controls.Add(this.textBox_LinkTarget);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "SetLinkTarget";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置链接对象...";
            this.Load += new System.EventHandler(this.SetLinkTarget_Load);
            this.HandleCreated += new System.EventHandler(this.SetLinkTarget_HandleCreated);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetLinkTarget_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SetLinkTarget_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SetLinkTarget_MouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
        /// <summary>
        /// The text box is moved onto the combo box's spot so both modes use the same place, with
        /// only one of them visible at a time.
        /// </summary>
        private void SetLinkTarget_Load(object sender, System.EventArgs e)
        {
            this.textBox_LinkTarget.Size = this.comboBox_page.Size;
            this.textBox_LinkTarget.Location = this.comboBox_page.Location;

            if (this.nIndexPage < 0)
            {
                this.radioButton_NormalLink.Checked = true;
                this.radioButton_PageLink.Checked = false;
                this.textBox_LinkTarget.Text = this.strTarget;
            }
            else
            {
                // Clearing NormalLink first fires radioButton1_CheckedChanged, which checks
                // PageLink and so runs radioButton2_CheckedChanged to fill the combo box. This
                // must happen before SelectedIndex is set, and nIndexPage must be below the page
                // count or setting it throws.
                this.radioButton_NormalLink.Checked = false;
                this.radioButton_PageLink.Checked = true;
                this.comboBox_page.SelectedIndex = this.nIndexPage;
            }
        }

        private void button_SetLinkTarget_Click(object sender, System.EventArgs e)
        {
            this.openDlg.Filter = "All Files (*.*)|*.*";
            this.openDlg.FileName = "";
            // Only an existing file can be accepted; on Cancel the text box keeps its previous
            // contents.
            this.openDlg.CheckFileExists = true;
            this.openDlg.CheckPathExists = true;
            this.openDlg.Multiselect = false;

            DialogResult dlgRes = this.openDlg.ShowDialog();
            if (dlgRes == DialogResult.OK)
            {
                this.textBox_LinkTarget.Text = this.openDlg.FileName;
            }

        }

        private void button_OK_Click(object sender, System.EventArgs e)
        {
            if (this.radioButton_NormalLink.Checked)
            {
                this.strTarget = this.textBox_LinkTarget.Text;
            }
            else
            {
                // The combo index lines up with m_SvgList because the items are added in list
                // order. For example, if the selected page's root Id is "p2", strTarget becomes
                // "PAGE#p2".
                this.strTarget = "PAGE#" + ((SvgDoc)this.mainForm.traceBookDoc.m_SvgList[this.comboBox_page.SelectedIndex]).GetSvgRoot().Id;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
        {
            // Keeps the two radios opposite. Checking PageLink here raises the page handler, which
            // does the page-mode setup.
            this.radioButton_PageLink.Checked = !this.radioButton_NormalLink.Checked;

            if (this.radioButton_NormalLink.Checked)
            {
                this.label_Link.Text = MainForm.resource.GetString("book_linktarget_label_normallink");

                this.textBox_LinkTarget.Visible = true;
                this.button_SetLinkTarget.Visible = true;
                this.comboBox_page.Visible = false;
                this.button_OK.Visible = true;
            }
        }

        private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
        {
            // Ties the page radio to the state of the normal radio, so both handlers settle on the
            // same pair of values whichever one fired.
            this.radioButton_PageLink.Checked = !this.radioButton_NormalLink.Checked;
            if (this.radioButton_PageLink.Checked)
            {
                this.label_Link.Text = MainForm.resource.GetString("book_linktarget_label_pagelink");

                this.textBox_LinkTarget.Visible = false;
                this.button_SetLinkTarget.Visible = false;
                this.comboBox_page.Visible = true;

                // Cleared each time page mode is entered, so repeated switching adds no duplicates
                // and the list shows the document's current pages.
                this.comboBox_page.Items.Clear();
                for (int iPage = 0; iPage < this.mainForm.traceBookDoc.m_SvgList.Count; iPage++)
                {
                    string strPageID = ((SvgDoc)this.mainForm.traceBookDoc.m_SvgList[iPage]).GetSvgRoot().Id;
                    this.comboBox_page.Items.Add(strPageID);
                }

                // Assumes the notebook has at least one page; with an empty list, index 0 is out
                // of range and throws.
                this.comboBox_page.SelectedIndex = 0;
            }
            this.button_OK.Visible = true;
        }

        private void SetLinkTarget_HandleCreated(object sender, System.EventArgs e)
        {
            // The handle is created before Load runs, so these resource texts are in place first;
            // Load's switch to page mode then replaces the label text.
            SwitchResource();
        }
        private void SwitchResource()
        {
            this.Text = MainForm.resource.GetString("book_linktarget_title");
            this.radioButton_NormalLink.Text = MainForm.resource.GetString("book_linktarget_radiobutton_normallink");
            this.radioButton_PageLink.Text = MainForm.resource.GetString("book_linktarget_radiobutton_pagelink");
            this.label_Link.Text = MainForm.resource.GetString("book_linktarget_label_normallink");
            this.button_OK.Text = MainForm.resource.GetString("book_linktarget_button_ok");
            this.buttonCancel.Text = MainForm.resource.GetString("book_linktarget_button_cancel");
            this.button_SetLinkTarget.Text = MainForm.resource.GetString("book_linktarget_button_browse");
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The start point is recorded on every press, but dragging begins only inside the strip x
        /// 101..439, y below 35 in client coordinates. Capturing the mouse keeps move events coming
        /// when the cursor leaves the form.
        /// </summary>
        private void SetLinkTarget_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_ptPrev.X = Control.MousePosition.X;
            m_ptPrev.Y = Control.MousePosition.Y;

            if ((e.X > 100) && (e.X < 440) &&  // 标题栏区域
                (e.Y < 35))
            {
                m_bDragging = true;
                this.Capture = true;
            }
        }

        private void SetLinkTarget_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_bDragging)
            {
                // The form moves by the cursor's screen delta since the last event. For example,
                // from (500,300) to (510,295) it moves 10 right and 5 up.
                Point ptNew = Control.MousePosition;
                int dx = ptNew.X - m_ptPrev.X;
                int dy = ptNew.Y - m_ptPrev.Y;

                m_ptPrev = ptNew;

                this.Left += dx;
                this.Top += dy;
            }
        }

        /// <summary>
        /// Ending the drag comes first. The same release then also tests the close hot spot: with a
        /// width of 485, x 441..464 and y 11..33.
        /// </summary>
        private void SetLinkTarget_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_bDragging = false;
            this.Capture = false;

            Point ptNew = new Point(e.X, e.Y);
            int width = this.Width;
            //关闭按钮
            if (((width - ptNew.X) < 45) &&
                ((width - ptNew.X) > 20) &&
                (e.Y > 10) && (e.Y < 34))
            {
                // No DialogResult is set here; closing a modal form this way leaves it as Cancel
                // for the caller.
                this.Close();
            }
        }

        /// <summary>
        /// ForeColor is Transparent, so the caption is drawn here in white, centred over the
        /// background image. The brush and format are created and disposed on every paint.
        /// </summary>
        private void buttonCancel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Brush bshFont = new SolidBrush(Color.White);
            RectangleF rectButton = new RectangleF(0.0f, 0.0f, (float)buttonCancel.Width, (float)buttonCancel.Height);
            StringFormat strformat = new StringFormat();
            strformat.Alignment = StringAlignment.Center;
            strformat.LineAlignment = StringAlignment.Center;

            e.Graphics.DrawString(buttonCancel.Text,
                buttonCancel.Font, bshFont, rectButton, strformat);

            strformat.Dispose();

            bshFont.Dispose();
        }

        /// <summary>
        /// Same white centred caption drawing as the Cancel button, applied to OK.
        /// </summary>
        private void button_OK_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Brush bshFont = new SolidBrush(Color.White);
            RectangleF rectButton = new RectangleF(0.0f, 0.0f, (float)button_OK.Width, (float)button_OK.Height);
            StringFormat strformat = new StringFormat();
            strformat.Alignment = StringAlignment.Center;
            strformat.LineAlignment = StringAlignment.Center;

            e.Graphics.DrawString(button_OK.Text,
                button_OK.Font, bshFont, rectButton, strformat);

            strformat.Dispose();

            bshFont.Dispose();        
        }

        /// <summary>
        /// Same caption drawing for the browse button, whose text comes from the resource file.
        /// </summary>
        private void button_SetLinkTarget_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Brush bshFont = new SolidBrush(Color.White);
            RectangleF rectButton = new RectangleF(0.0f, 0.0f, (float)button_SetLinkTarget.Width, (float)button_SetLinkTarget.Height);
            StringFormat strformat = new StringFormat();
            strformat.Alignment = StringAlignment.Center;
            strformat.LineAlignment = StringAlignment.Center;

            e.Graphics.DrawString(button_SetLinkTarget.Text,
                button_SetLinkTarget.Font, bshFont, rectButton, strformat);

            strformat.Dispose();

            bshFont.Dispose();
        }
    }
}
