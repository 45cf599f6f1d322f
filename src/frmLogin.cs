using System;
using System.Windows.Forms;

using CaldaLix.MsnServer.DAL;

namespace CaldaLix.MsnServer
{
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            Permissions p = new Permissions();
            // The user name is trimmed but the password is passed as typed, so spaces in it count.
            if (p.Login(this.txtUserName.Text.Trim(), this.txtPassword.Text))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
            MessageBox.Show("用户名或密码错误！");
            // After a failure the password is cleared and focused so the next try starts empty.
            this.txtPassword.Clear();
            this.txtPassword.Focus();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
