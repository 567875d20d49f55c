/*
 * Asks for the user name and password again after a failed sign-in.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    public class LoginForm : Form
    {
        private TextBox userName;
        private TextBox password;

        public LoginForm()
        {
            this.Text = "登录";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(280, 110);
            Label l1 = new Label();
            l1.Text = "用户名";
            l1.SetBounds(10, 12, 60, 20);
            this.userName = new TextBox();
            this.userName.SetBounds(80, 10, 190, 20);
            Label l2 = new Label();
            l2.Text = "密码";
            l2.SetBounds(10, 42, 60, 20);
            this.password = new TextBox();
            this.password.PasswordChar = '*';
            this.password.SetBounds(80, 40, 190, 20);
            Button ok = new Button();
            ok.Text = "登录";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(100, 75, 80, 25);
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(190, 75, 80, 25);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.AddRange(new Control[] { l1, this.userName, l2, this.password, ok, cancel });
        }

        public string UserName
        {
            get { return this.userName.Text; }
            set { this.userName.Text = value; }
        }

        public string Password
        {
            get { return this.password.Text; }
            set { this.password.Text = value; }
        }
    }
}
