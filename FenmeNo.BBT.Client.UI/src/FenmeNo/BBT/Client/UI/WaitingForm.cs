/*
 * A borderless window that shows the progress message of an upload; usable from a worker thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    public class WaitingForm : Form
    {
        private Label label;

        public WaitingForm()
        {
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Text = "请稍候";
            this.ClientSize = new Size(260, 40);
            this.label = new Label();
            this.label.Dock = DockStyle.Fill;
            this.label.TextAlign = ContentAlignment.MiddleCenter;
            this.Controls.Add(this.label);
        }

        /// <summary>显示的信息</summary>
        public string Message
        {
            get { return this.label.Text; }
            set { run(delegate { this.label.Text = value; }); }
        }

        /// <summary>以 center 为中心放置窗口</summary>
        public void SetLocation(Point center)
        {
            run(delegate { this.Location = new Point(center.X - this.Width / 2, center.Y - this.Height / 2); });
        }

        public void ShowForm()
        {
            run(delegate { this.Show(); });
        }

        private void run(MethodInvoker action)
        {
            if (this.InvokeRequired)
                this.Invoke(action);
            else
                action();
        }
    }
}
