/*
 * Asks before the courseware upload; lets the user edit its name, shows its size and path, and lets the
 * user cover the courseware it was opened from.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    public class UploadingConfirmForm : Form
    {
        private Label info;
        private TextBox nameBox;
        private CheckBox cover;
        private string resSize, resLocalPath;

        public UploadingConfirmForm()
        {
            this.Text = "上传课件";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 140);
            Label nameLabel = new Label();
            nameLabel.Text = "名称：";
            nameLabel.SetBounds(10, 13, 45, 20);
            this.nameBox = new TextBox();
            this.nameBox.SetBounds(55, 10, 295, 20);
            this.info = new Label();
            this.info.SetBounds(10, 38, 340, 35);
            this.cover = new CheckBox();
            this.cover.Text = "覆盖原课件";
            this.cover.SetBounds(10, 75, 200, 20);
            Button ok = new Button();
            ok.Text = "上传";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(180, 105, 80, 25);
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(270, 105, 80, 25);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.AddRange(new Control[] { nameLabel, this.nameBox, this.info, this.cover, ok, cancel });
        }

        /// <summary>是否可以覆盖原课件</summary>
        public bool CanCover
        {
            get { return this.cover.Enabled; }
            set { this.cover.Enabled = value; }
        }

        /// <summary>是否覆盖原课件</summary>
        public bool Cover
        {
            get { return this.cover.Checked; }
            set { this.cover.Checked = value; }
        }

        /// <summary>课件名称，用户可以修改</summary>
        public string ResName
        {
            get { return this.nameBox.Text; }
            set { this.nameBox.Text = value; }
        }

        public string ResSize
        {
            get { return resSize; }
            set { resSize = value; showInfo(); }
        }

        public string ResLocalPath
        {
            get { return resLocalPath; }
            set { resLocalPath = value; showInfo(); }
        }

        private void showInfo()
        {
            this.info.Text = "大小：" + resSize + "\n位置：" + resLocalPath;
        }
    }
}
