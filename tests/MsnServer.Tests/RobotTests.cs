using System.Collections.Generic;
using System.Linq;
using CaldaLix.MsnServer.Common;
using CaldaLix.MsnServer.DAL;
using CaldaLix.MsnServer.Model;
using Xunit;

namespace MsnServer.Tests
{
    public class RobotTests
    {
        internal static IList<FeedBackInfo> NewFeedBack(params string[] contents)
        {
            // Empties the table so each test sees only its own entries, returned by CreateDate
            // then ID.
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, "DELETE * FROM [FeedBack]");
            FeedBack fb = new FeedBack();
            foreach (string content in contents)
                fb.AddNew(new FeedBackInfo { UserName = "writer@test", Content = content });
            return fb.GetList();
        }

        [Fact]
        public void HelpShowsTheAdminPartOnlyToSuperUsers()
        {
            using (Chat user = new Chat("help@test"))
            {
                string help = user.Say("/help");
                Assert.Contains("小明 您好！我是MSN机器人", help);
                // Ordinary users must not see the admin commands in the help.
                Assert.DoesNotContain("/viewfeedback", help);
            }
            new Permissions().AddNewUserRole("admin-help@test", -100);
            using (Chat admin = new Chat("admin-help@test"))
            {
                // With role -100 the help lists /viewfeedback, and a greeting other than /help
                // also returns it.
                Assert.Contains("/viewfeedback", admin.Say("你好"));
            }
        }

        [Fact]
        public void IpTellsWhereAnAddressIs()
        {
            using (Chat chat = new Chat("ip@test"))
            {
                Assert.Equal("IP[192.168.1.1]：局域网私有地址\n", chat.Say("/ip 192.168.1.1"));
                Assert.Contains("查询的格式为", chat.Say("/ip"));
                Assert.Equal("指定的IP地址无效！\n", chat.Say("/ip abc"));
                // An IPv6 address is refused like plain text, so only IPv4 is looked up.
                Assert.Equal("指定的IP地址无效！\n", chat.Say("/ip ::1"));
            }
        }

        [Fact]
        public void MessageOfOnlySpacesGetsNoReply()
        {
            using (Chat chat = new Chat("spaces@test"))
            {
                chat.Send("   ");
                // No reply is expected for blanks, so the next reply must be the /ip answer, not a
                // leftover.
                Assert.StartsWith("查询的格式为", chat.Say("/ip"));
            }
        }

        [Fact]
        public void FeedbackIsStoredWhenItsLengthIsRight()
        {
            NewFeedBack();
            using (Chat chat = new Chat("feedback@test"))
            {
                Assert.Equal("你的信息已经记录，谢谢。\n", chat.Say("/feedback Good Robot"));
                Assert.Contains("200字以内", chat.Say("/feedback"));
                // 201 characters are refused, so the limit counts characters, not bytes.
                Assert.Contains("200字以内", chat.Say("/feedback " + new string('长', 201)));
            }
            FeedBackInfo stored = new FeedBack().GetList().Single();
            Assert.Equal("feedback@test", stored.UserName);
            // The stored text is lower-cased, so "Good Robot" becomes "good robot".
            Assert.Equal("good robot", stored.Content);
        }

        [Fact]
        public void AskingForARoleIsStoredAsTaggedFeedback()
        {
            NewFeedBack();
            using (Chat chat = new Chat("ask@test"))
            {
                chat.Say("/askformanagecontact 请开通");
                chat.Say("/askforviewcontact 想查询");
            }
            // Each request is stored with its tag appended, in the order asked.
            Assert.Equal(new[] { "请开通[申请管理联系人]", "想查询[申请查询联系人]" }, new FeedBack().GetList().Select(f => f.Content));
        }

        [Fact]
        public void AddContactAsksEightStepsThenStoresTheContact()
        {
            using (Chat stranger = new Chat("stranger@test"))
            {
                // Without ManageContact the reply points to the command for asking for that role.
                Assert.Contains("/askformanagecontact", stranger.Say("/addcontact"));
            }
            using (Chat chat = new Chat("manager@test", Roles.ManageContact))
            {
                Assert.Contains("名字", chat.Say("/addcontact"));
                // Each answer fills the next field and the reply asks for the one after; the name
                // typed first appears in the spelling prompt.
                Assert.Contains("[王五]的姓名拼音", chat.Say("王五"));
                Assert.Contains("部门", chat.Say("wangwu"));
                Assert.Contains("职位", chat.Say("研发部"));
                Assert.Contains("电话号码", chat.Say("工程师"));
                Assert.Contains("手机", chat.Say("010-1234"));
                Assert.Contains("Email", chat.Say("13800000000"));
                Assert.Contains("通讯地址", chat.Say("ww@test"));
                Assert.Equal("成功添加了联系人 王五\n", chat.Say("北京"));
            }
            // Found by the spelling given as the second answer.
            ContactInfo info = new Contact().GetContactInfoByName("wangwu");
            Assert.Equal(new[] { "王五", "研发部", "工程师", "010-1234", "13800000000", "ww@test", "北京" },
                new[] { info.UserName, info.Department, info.Job, info.Telephone, info.Mobile, info.Email, info.Address });
        }

        [Fact]
        public void ContactIsFoundByNameOrSpelling()
        {
            new Contact().AddNew(new ContactInfo { UserName = "赵六", SpellName = "zhaoliu", Telephone = "020-5678" });
            using (Chat stranger = new Chat("no-view@test"))
            {
                Assert.Contains("/askforviewcontact", stranger.Say("/contact 赵六"));
            }
            using (Chat chat = new Chat("viewer@test", Roles.ViewContact))
            {
                Assert.StartsWith("姓名：赵六(zhaoliu)", chat.Say("/contact 赵六"));
                // The spelling lookup ignores case.
                Assert.Contains("电话：020-5678", chat.Say("/contact ZhaoLiu"));
                Assert.StartsWith("抱歉", chat.Say("/contact 无名"));
            }
        }

        [Fact]
        public void ViewFeedbackShowsTheOldestThenDeletesExactlyThose()
        {
            IList<FeedBackInfo> stored = NewFeedBack("一", "二", "三");
            using (Chat chat = new Chat("reader@test", Roles.ManageFeedback))
            {
                // More than 5 is refused with a reply, not clipped to 5.
                Assert.Contains("最多只能看5条", chat.Say("/viewfeedback 6"));
                string reply = chat.Say("/viewfeedback 2");
                Assert.Contains("\r\n一\r\n", reply);
                Assert.Contains("\r\n二\r\n", reply);
                Assert.DoesNotContain("三", reply);
            }
            // Only the two entries shown are deleted; the third is left.
            Assert.Equal(stored[2].ID, new FeedBack().GetList().Single().ID);
            // Five entries of 191 characters each; after /viewfeedback 5 the first must still be
            // there to view.
            NewFeedBack(Enumerable.Range(1, 5).Select(i => i + new string('长', 190)).ToArray());
            using (Chat chat = new Chat("reader@test"))
            {
                chat.Send("/viewfeedback 5");
                Assert.Contains("1长", chat.Say("/viewfeedback 1"));
            }
        }

        [Fact]
        public void DeleteFeedbackDeletesOneEntry()
        {
            IList<FeedBackInfo> stored = NewFeedBack("一", "二");
            using (Chat stranger = new Chat("not-manager@test"))
            {
                // Without ManageFeedback the reply is a refusal.
                Assert.Equal("无此操作权限。\n", stranger.Say("/deletefeedback " + stored[0].ID));
            }
            using (Chat chat = new Chat("deleter@test", Roles.ManageFeedback))
            {
                chat.Send("/deletefeedback " + stored[0].ID);
                // The /ip reply comes after the delete and before the table is checked.
                chat.Say("/ip");
            }
            Assert.Equal(stored[1].ID, new FeedBack().GetList().Single().ID);
        }

        [Fact]
        public void SuperUsersGrantAndRevokeRoles()
        {
            Permissions permissions = new Permissions();
            using (Chat stranger = new Chat("not-admin@test"))
            {
                // This refusal ends with three full stops, unlike the others.
                Assert.Equal("无此操作权限。。。\n", stranger.Say("/addviewcontactrole x@test"));
            }
            permissions.AddNewUserRole("admin-roles@test", -100);
            using (Chat admin = new Chat("admin-roles@test"))
            {
                // A role command without an address is rejected as malformed.
                Assert.Equal("请输入正确的指令。\n", admin.Say("/addmanagefeedbackrole"));
                Assert.Equal("已添加granted@test的权限。\n", admin.Say("/addmanagefeedbackrole granted@test"));
                Assert.True(Permissions.HasPermission("granted@test", Roles.ManageFeedback));
                Assert.Equal("已移除granted@test的权限。\n", admin.Say("/removemanagefeedbackrole granted@test"));
                Assert.False(Permissions.HasPermission("granted@test", Roles.ManageFeedback));
            }
        }

        [Fact]
        public void RudeWordsComeBackWithTheSendersName()
        {
            using (Chat chat = new Chat("rude@test"))
            {
                Assert.Equal("小明是垃圾！\n", chat.Say("皮皮是垃圾！"));
            }
        }

        [Fact]
        public void LeavingClosesTheSwitchboard()
        {
            using (Chat chat = new Chat("leaver@test", Roles.ManageContact))
            {
                chat.Say("/addcontact");
                chat.Say("半途");
                // Leaving midway through /addcontact must still close the switchboard.
                Assert.True(chat.LeaveAndSeeClosed());
            }
        }
    }
}
