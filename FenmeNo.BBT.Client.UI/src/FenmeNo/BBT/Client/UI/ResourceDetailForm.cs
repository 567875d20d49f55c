/*
 * Shows a server resource's name, file, size, author, school, date and preview.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Client.UI
{
    public class ResourceDetailForm : Form
    {
        private Label info;
        private PictureBox preview;

        public ResourceDetailForm()
        {
            this.Text = "资源详细信息";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 300);
            this.info = new Label();
            this.info.Dock = DockStyle.Top;
            this.info.Height = 110;
            this.preview = new PictureBox();
            this.preview.Dock = DockStyle.Fill;
            this.preview.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.preview);
            this.Controls.Add(this.info);
        }

        public void SetInfo(Resource resource, ResourceDetail detail)
        {
            this.info.Text = "名称：" + resource.Name + "\n文件：" + resource.FileName + "\n大小：" + resource.Size
                + "\n作者：" + detail.Author + "\n学校：" + detail.School + "\n时间：" + detail.CreateTime;
            if (!string.IsNullOrEmpty(detail.Preview))
                this.preview.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(detail.Preview)));
        }
    }
}
