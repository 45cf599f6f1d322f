extern alias msn;
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CaldaLix.MsnServer;
using CaldaLix.MsnServer.Common;
using CaldaLix.MsnServer.DAL;
using CaldaLix.MsnServer.Model;
using Xunit;
using OleDbParameter = msn::System.Data.OleDb.OleDbParameter;

namespace MsnServer.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Clicks the button and closes the modal message box that it shows; true when one showed.
        /// </summary>
        private static bool ClickAndCloseMessageBox(Button button)
        {
            bool shown = false;
            // A Windows Forms timer ticks on the UI thread, so it can fire only while the message
            // box's modal loop pumps messages; 200 ms gives the box time to open.
            using (Timer timer = new Timer())
            {
                timer.Interval = 200;
                timer.Tick += delegate
                {
                    // ToList copies the open forms first, since closing one changes
                    // Application.OpenForms during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        shown = true;
                        form.Close();
                    }
                };
                timer.Start();
                button.PerformClick();
            }
            return shown;
        }

        [Fact]
        public void LoginTakesSuperadminWithTheCurrentCodeOnly()
        {
            Permissions permissions = new Permissions();
            // The code is the current local time to the minute; a code five minutes old, or
            // another user name, is refused.
            string code = DateTime.Now.ToString("yyyyMMddHHmm");
            Assert.True(permissions.Login("superadmin", code));
            Assert.False(permissions.Login("admin", code));
            Assert.False(permissions.Login("superadmin", DateTime.Now.AddMinutes(-5).ToString("yyyyMMddHHmm")));
        }

        [Fact]
        public void FeedbackWindowDeletesTheCheckedEntries()
        {
            RobotTests.NewFeedBack("一", "二", "三");
            using (frmFeedback form = new frmFeedback())
            {
                form.Show();
                ListView list = (ListView)form.Controls["ListView"];
                Assert.Equal(3, list.Items.Count);
                ((CheckBox)form.Controls["chkAll"]).Checked = true;
                // chkAll checks every row; unchecking the first leaves it out of the delete.
                list.Items[0].Checked = false;
                // The ID is read before the delete, which removes the other rows.
                int kept = ((FeedBackInfo)list.Items[0].Tag).ID;
                // Delete shows a message box, which must be closed for PerformClick to return.
                Assert.True(ClickAndCloseMessageBox((Button)form.Controls["btnDelete"]));
                Assert.Equal(kept, ((FeedBackInfo)list.Items.Cast<ListViewItem>().Single().Tag).ID);
                Assert.Equal(kept, new FeedBack().GetList().Single().ID);
            }
        }

        [Fact]
        public void PermissionWindowAddsAndRemovesTheCheckedUsers()
        {
            string sql = "INSERT INTO [Users] (Email,IsValid) VALUES (?,?)";
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, sql, new OleDbParameter("?", "valid@test"), new OleDbParameter("?", true));
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, sql, new OleDbParameter("?", "invalid@test"), new OleDbParameter("?", false));
            using (frmPermission form = new frmPermission())
            {
                form.Show();
                ComboBox roles = (ComboBox)form.Controls["ddlRoles"];
                ListView roleUsers = (ListView)form.Controls["RoleUserList"];
                ListView allUsers = (ListView)form.Controls["AllUserList"];
                // Four roles in this order, the no-role entry first.
                Assert.Equal(new[] { "无任何权限", "管理联系人", "访问联系人", "管理意见/建议/留言" }, roles.Items.Cast<EnumInfo>().Select(r => r.FieldText));
                // A user whose IsValid is false is shown in grey.
                Assert.Equal(Color.Gray, allUsers.Items.Cast<ListViewItem>().Single(u => u.Text == "invalid@test").ForeColor);

                roles.SelectedValue = (int)Roles.ViewContact;
                // Setting SelectedValue in code does not raise SelectionChangeCommitted, so the
                // private handler is invoked by reflection to load that role's users.
                typeof(frmPermission).GetMethod("ddlRoles_SelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { roles, EventArgs.Empty });
                allUsers.Items.Cast<ListViewItem>().Single(u => u.Text == "valid@test").Checked = true;
                ((Button)form.Controls["btnAddInRole"]).PerformClick();
                Assert.True(Permissions.HasPermission("valid@test", Roles.ViewContact));
                ListViewItem added = roleUsers.Items.Cast<ListViewItem>().Single(u => u.Text == "valid@test");

                added.Checked = true;
                ((Button)form.Controls["btnDeleteFromRole"]).PerformClick();
                Assert.False(Permissions.HasPermission("valid@test", Roles.ViewContact));
                Assert.DoesNotContain("valid@test", roleUsers.Items.Cast<ListViewItem>().Select(u => u.Text));
            }
        }
    }
}
