namespace CaldaLix.MsnServer
{
    partial class frmPermission
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPermission));
            this.ddlRoles = new System.Windows.Forms.ComboBox();
            this.RoleUserList = new System.Windows.Forms.ListView();
            this.columnUser = new System.Windows.Forms.ColumnHeader();
            this.AllUserList = new System.Windows.Forms.ListView();
            this.colEmail = new System.Windows.Forms.ColumnHeader();
            this.colValid = new System.Windows.Forms.ColumnHeader();
            this.chkAllForRoleUsers = new System.Windows.Forms.CheckBox();
            this.chkAllForAllUsers = new System.Windows.Forms.CheckBox();
            this.btnDeleteFromRole = new System.Windows.Forms.Button();
            this.btnAddInRole = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ddlRoles
            // 
            this.ddlRoles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlRoles.FormattingEnabled = true;
            this.ddlRoles.Location = new System.Drawing.Point(1, 8);
            this.ddlRoles.Name = "ddlRoles";
            this.ddlRoles.Size = new System.Drawing.Size(249, 20);
            this.ddlRoles.TabIndex = 1;
            this.ddlRoles.SelectionChangeCommitted += new System.EventHandler(this.ddlRoles_SelectionChangeCommitted);
            // 
            // RoleUserList
            // 
            this.RoleUserList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RoleUserList.CheckBoxes = true;
            this.RoleUserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnUser});
            this.RoleUserList.FullRowSelect = true;
            this.RoleUserList.GridLines = true;
            this.RoleUserList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.RoleUserList.HideSelection = false;
            this.RoleUserList.Location = new System.Drawing.Point(1, 34);
            this.RoleUserList.Name = "RoleUserList";
            this.RoleUserList.ShowItemToolTips = true;
            this.RoleUserList.Size = new System.Drawing.Size(249, 319);
            this.RoleUserList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.RoleUserList.TabIndex = 10;
            this.RoleUserList.UseCompatibleStateImageBehavior = false;
            this.RoleUserList.View = System.Windows.Forms.View.Details;
            // 
            // columnUser
            // 
            this.columnUser.Text = "选定角色下的用户";
            this.columnUser.Width = 248;
            // 
            // AllUserList
            // 
            this.AllUserList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.AllUserList.CheckBoxes = true;
            this.AllUserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colEmail,
            this.colValid});
            this.AllUserList.FullRowSelect = true;
            this.AllUserList.GridLines = true;
            this.AllUserList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.AllUserList.HideSelection = false;
            this.AllUserList.Location = new System.Drawing.Point(267, 8);
            this.AllUserList.Name = "AllUserList";
            this.AllUserList.ShowItemToolTips = true;
            this.AllUserList.Size = new System.Drawing.Size(286, 345);
            this.AllUserList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.AllUserList.TabIndex = 11;
            this.AllUserList.UseCompatibleStateImageBehavior = false;
            this.AllUserList.View = System.Windows.Forms.View.Details;
            // 
            // colEmail
            // 
            this.colEmail.Text = "用户";
            this.colEmail.Width = 240;
            // 
            // colValid
            // 
            this.colValid.Text = "有效";
            this.colValid.Width = 45;
            // 
            // chkAllForRoleUsers
            // 
            this.chkAllForRoleUsers.AutoSize = true;
            this.chkAllForRoleUsers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAllForRoleUsers.Location = new System.Drawing.Point(43, 363);
            this.chkAllForRoleUsers.Name = "chkAllForRoleUsers";
            this.chkAllForRoleUsers.Size = new System.Drawing.Size(87, 16);
            this.chkAllForRoleUsers.TabIndex = 12;
            this.chkAllForRoleUsers.Text = "全选/全不选";
            this.chkAllForRoleUsers.UseVisualStyleBackColor = true;
            this.chkAllForRoleUsers.CheckedChanged += new System.EventHandler(this.chkAllForRoleUsers_CheckedChanged);
            // 
            // chkAllForAllUsers
            // 
            this.chkAllForAllUsers.AutoSize = true;
            this.chkAllForAllUsers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkAllForAllUsers.Location = new System.Drawing.Point(344, 363);
            this.chkAllForAllUsers.Name = "chkAllForAllUsers";
            this.chkAllForAllUsers.Size = new System.Drawing.Size(87, 16);
            this.chkAllForAllUsers.TabIndex = 13;
            this.chkAllForAllUsers.Text = "全选/全不选";
            this.chkAllForAllUsers.UseVisualStyleBackColor = true;
            this.chkAllForAllUsers.CheckedChanged += new System.EventHandler(this.chkAllForAllUsers_CheckedChanged);
            // 
            // btnDeleteFromRole
            // 
            this.btnDeleteFromRole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteFromRole.Location = new System.Drawing.Point(136, 360);
            this.btnDeleteFromRole.Name = "btnDeleteFromRole";
            this.btnDeleteFromRole.Size = new System.Drawing.Size(114, 23);
            this.btnDeleteFromRole.TabIndex = 14;
            this.btnDeleteFromRole.Text = "从选定角色中删除";
            this.btnDeleteFromRole.UseVisualStyleBackColor = true;
            this.btnDeleteFromRole.Click += new System.EventHandler(this.btnDeleteFromRole_Click);
            // 
            // btnAddInRole
            // 
            this.btnAddInRole.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddInRole.Location = new System.Drawing.Point(446, 360);
            this.btnAddInRole.Name = "btnAddInRole";
            this.btnAddInRole.Size = new System.Drawing.Size(107, 23);
            this.btnAddInRole.TabIndex = 15;
            this.btnAddInRole.Text = "加入选定角色中";
            this.btnAddInRole.UseVisualStyleBackColor = true;
            this.btnAddInRole.Click += new System.EventHandler(this.btnAddInRole_Click);
            // 
            // frmPermission
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 391);
            this.Controls.Add(this.btnAddInRole);
            this.Controls.Add(this.btnDeleteFromRole);
            this.Controls.Add(this.chkAllForAllUsers);
            this.Controls.Add(this.chkAllForRoleUsers);
            this.Controls.Add(this.AllUserList);
            this.Controls.Add(this.RoleUserList);
            this.Controls.Add(this.ddlRoles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPermission";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "权限管理";
            this.Load += new System.EventHandler(this.frmPermission_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox ddlRoles;
        private System.Windows.Forms.ListView RoleUserList;
        private System.Windows.Forms.ColumnHeader columnUser;
        private System.Windows.Forms.ListView AllUserList;
        private System.Windows.Forms.ColumnHeader colEmail;
        private System.Windows.Forms.ColumnHeader colValid;
        private System.Windows.Forms.CheckBox chkAllForRoleUsers;
        private System.Windows.Forms.CheckBox chkAllForAllUsers;
        private System.Windows.Forms.Button btnDeleteFromRole;
        private System.Windows.Forms.Button btnAddInRole;
    }
}
