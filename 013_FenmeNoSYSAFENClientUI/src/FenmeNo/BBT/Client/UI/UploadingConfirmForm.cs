/*
 * Asks before the courseware upload; shows its name, size and path, and lets the user cover the
 * courseware it was opened from.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    public class UploadingConfirmForm : Form
    {
        private Label info;
        private CheckBox cover;
        private string resName, resSize, resLocalPath;

        public UploadingConfirmForm()
        {
            this.Text = "上传课件";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 140);
            this.info = new Label();
            this.info.SetBounds(10, 10, 340, 60);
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
            this.Controls.AddRange(new Control[] { this.info, this.cover, ok, cancel });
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

        public string ResName
        {
            get { return resName; }
            set { resName = value; showInfo(); }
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
            this.info.Text = "名称：" + resName + "\n大小：" + resSize + "\n位置：" + resLocalPath;
        }
    }
}
