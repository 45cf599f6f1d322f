using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CaldaLix.MsnServer.Common;
using CaldaLix.MsnServer.DAL;
using CaldaLix.MsnServer.Model;

namespace CaldaLix.MsnServer
{
    public partial class frmPermission : Form
    {
        public frmPermission()
        {
            InitializeComponent();
        }

        private void frmPermission_Load(object sender, EventArgs e)
        {
            BindRoles();
            BindUserByRoleID();
            BindAllUsers();
        }

        private int GetSelectedRoleID()
        {
            object value = this.ddlRoles.SelectedValue;
            if (value == null)
            {
                return -1;
            }
            int roleID = Functions.SafeInt(value.ToString(), -1);
            return roleID;
        }

        /// <summary>
        /// 绑定所有角色
        /// </summary>
        private void BindRoles()
        {
            try
            {
                IList<EnumInfo> list = Permissions.GetRoleList();
                this.ddlRoles.DataSource = list;
                this.ddlRoles.DisplayMember = "FieldText";
                this.ddlRoles.ValueMember = "FieldValue";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 更绑定当前角色下的用户列表
        /// </summary>
        private void BindUserByRoleID()
        {
            try
            {
                int roleid = GetSelectedRoleID();
                if (roleid < 0)
                {
                    return;
                }

                Permissions p = new Permissions();
                IList<string> list = p.GetUserListByRoleID(roleid);
                this.RoleUserList.SuspendLayout();
                this.RoleUserList.Items.Clear();
                ListViewItem lvi;
                foreach (string item in list)
                {
                    lvi = new ListViewItem();
                    lvi.Text = item;
                    this.RoleUserList.Items.Add(lvi);
                }
                this.RoleUserList.ResumeLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 绑定所有用户
        /// </summary>
        private void BindAllUsers()
        {
            try
            {
                Users user = new Users();
                IList<UserInfo> list = user.GetList();
                this.AllUserList.SuspendLayout();
                this.AllUserList.Items.Clear();
                ListViewItem lvi;
                foreach (UserInfo item in list)
                {
                    lvi = new ListViewItem();
                    lvi.Text = item.Email;
                    bool isValid = item.IsValid;
                    lvi.SubItems.Add(isValid.ToString());
                    if (!isValid)
                    {
                        lvi.ForeColor = Color.Gray;
                    }

                    this.AllUserList.Items.Add(lvi);
                }
                this.AllUserList.ResumeLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void ddlRoles_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.BindUserByRoleID();
        }

        private void chkAllForAllUsers_CheckedChanged(object sender, EventArgs e)
        {
            this.ChangeChecked(this.AllUserList, this.chkAllForAllUsers.Checked);
        }

        private void ChangeChecked(ListView view, bool isChecked)
        {
            int count = view.Items.Count;
            ListViewItem lvi;
            for (int i = 0; i < count; i++)
            {
                lvi = view.Items[i];
                if (lvi.Checked != isChecked)
                {
                    lvi.Checked = isChecked;
                }
            }
        }

        private void chkAllForRoleUsers_CheckedChanged(object sender, EventArgs e)
        {
            this.ChangeChecked(this.RoleUserList, this.chkAllForRoleUsers.Checked);
        }

        /// <summary>
        /// 从当前角色中删除用户
        /// </summary>
        private void btnDeleteFromRole_Click(object sender, EventArgs e)
        {
            int roleid = GetSelectedRoleID();
            if (roleid < 0)
            {
                MessageBox.Show("请选择一个角色");
                return;
            }

            try
            {
                IList<string> emailList = new List<string>();
                int count = this.RoleUserList.CheckedItems.Count;
                string email;
                for (int i = 0; i < count; i++)
                {
                    email = Functions.SafeString(RoleUserList.CheckedItems[i].Text);
                    emailList.Add(email);
                }
                if (emailList.Count < 1)
                {
                    MessageBox.Show("请至少选择一个用户");
                    return;
                }

                Permissions p = new Permissions();
                p.DeleteUserRole(emailList, roleid);
                this.BindUserByRoleID();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 添加用户到当前角色中
        /// </summary>
        private void btnAddInRole_Click(object sender, EventArgs e)
        {
            int roleid = GetSelectedRoleID();
            if (roleid < 0)
            {
                MessageBox.Show("请选择一个角色");
                return;
            }

            try
            {
                IList<string> emailList = new List<string>();
                int count = this.AllUserList.CheckedItems.Count;
                string email;
                for (int i = 0; i < count; i++)
                {
                    email = Functions.SafeString(AllUserList.CheckedItems[i].Text);
                    emailList.Add(email);
                }
                if (emailList.Count < 1)
                {
                    MessageBox.Show("请至少选择一个用户");
                    return;
                }

                Permissions p = new Permissions();
                p.AddNewUserRole(emailList, roleid);
                this.ChangeChecked(this.AllUserList, false);
                this.BindUserByRoleID();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
