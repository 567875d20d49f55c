/*
 * A small message window whose Cancel button asks the running job to stop.
 */
using System;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    public class InfoForm : Form
    {
        public InfoForm()
        {
            this.Text = "信息";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new System.Drawing.Size(300, 80);
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.Dock = DockStyle.Bottom;
            cancel.Click += delegate
            {
                if (this.CancelRequest != null)
                    this.CancelRequest(this, EventArgs.Empty);
            };
            this.Controls.Add(cancel);
        }

        /// <summary>用户请求取消</summary>
        public event EventHandler CancelRequest;
    }
}
