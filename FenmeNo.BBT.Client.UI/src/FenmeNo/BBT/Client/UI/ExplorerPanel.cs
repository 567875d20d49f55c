/*
 * The resource tab of the tool box: the resource explorer above a preview of the selected resource.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    public class ExplorerPanel : UserControl
    {
        private Explorer explorer;
        private PictureBox preview;

        public ExplorerPanel()
        {
            this.explorer = new Explorer();
            this.explorer.Dock = DockStyle.Fill;
            this.preview = new PictureBox();
            this.preview.Dock = DockStyle.Bottom;
            this.preview.Height = 150;
            this.preview.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(this.explorer);
            this.Controls.Add(this.preview);
        }

        /// <summary>资源浏览器</summary>
        public Explorer Explorer
        {
            get { return this.explorer; }
        }

        /// <summary>预览图（可从工作线程设置）</summary>
        public Image PreviewImage
        {
            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate { this.preview.Image = value; }));
                }
                else
                {
                    this.preview.Image = value;
                }
            }
        }
    }
}
