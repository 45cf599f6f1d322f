/*
 * Runs a chat bot over one switchboard conversation: each incoming text is lowercased and trimmed,
 * routed by its leading slash command to IP lookup, contact search, feedback, role management or
 * help, and answered through SendMessage. Adding a contact is a dialog spread over several
 * messages: the Events field holds which field the next plain message fills, and ContactInfo
 * collects the answers until DoEvents saves them. Every reply first passes CheckMessage, which
 * waits for a contact to join, may request a new switchboard, and refuses empty or over-long text.
 * Checks against Permissions gate the contact, feedback and role commands.
 */
using System;
using System.Collections.Generic;
using DotMSN;
using CaldaLix.MsnServer.DAL;
using CaldaLix.MsnServer.Model;
using CaldaLix.MsnServer.Properties;
using CaldaLix.MsnServer.Component;
using System.Net;
using System.Text;

namespace CaldaLix.MsnServer.Common
{
    /// <summary>
    /// Step of the add-contact dialog that the next plain message answers; None means no dialog is
    /// active. DoEvents walks these in its own order (name, spelling, department, job, telephone,
    /// mobile, email, address), not in the order declared here.
    /// </summary>
    public enum Events
    {
        None = 0,
        IP,
        AddContactUserName,
        AddContactSpellName,
        AddContactDepartment,
        AddContactJob,
        AddContactMobile,
        AddContactEmail,
        AddContactTelephone,
        AddContactAddress
    }

    /// <summary>
    /// One instance serves one conversation; its dialog state lives in the fields below and carries
    /// over from message to message until it is reset.
    /// </summary>
    public class MsnMessage
    {
        private Conversation _conversation;    
        private Events _events;
        private ContactInfo _contactInfo;
        /// <summary>
        /// Set true once any contact joins; CheckMessage waits on it before every send.
        /// </summary>
        private bool _isJoined = false;

        public Conversation Conversation
        {
            get
            {
                return _conversation;
            }
        }

        public bool IsJoined
        {
            get
            {
                return _isJoined;
            }
            set
            {
                _isJoined = value;
            }
        }

        public Events Events
        {
            get
            {
                return _events;
            }
            set
            {
                _events = value;
            }
        }

        /// <summary>
        /// Created on first read, so the dialog steps can assign fields without a null check;
        /// setting it to null discards a partly entered contact, and the next read starts a fresh
        /// one.
        /// </summary>
        public ContactInfo ContactInfo
        {
            get
            {
                if (_contactInfo == null)
                    _contactInfo = new ContactInfo();
                return _contactInfo;
            }
            set
            {
                _contactInfo = value;
            }
        }

        /// <summary>
        /// The conversation's Switchboard must already exist, since its three events are subscribed
        /// here; nothing in this class detaches these handlers.
        /// </summary>
        public MsnMessage(Conversation conversation)
        {
            _conversation = conversation;
            Conversation.Switchboard.TextMessageReceived += new TextMessageReceivedEventHandler(Switchboard_TextMessageReceived);
            Conversation.Switchboard.ContactJoined += new ContactChangedEventHandler(Switchboard_ContactJoined);
            Conversation.Switchboard.ContactLeft += new ContactChangedEventHandler(Switchboard_ContactLeft);
        }

        /// <summary>
        /// When the other side leaves, any unfinished add-contact dialog is dropped and the
        /// switchboard is closed; IsJoined keeps its value.
        /// </summary>
        private void Switchboard_ContactLeft(object sender, ContactEventArgs e)
        {    
            ContactInfo = null;
            this.Events = Events.None;
            Conversation.Switchboard.Close();    
        }

        private void Switchboard_ContactJoined(object sender, ContactEventArgs e)
        {
            IsJoined = true;
        }

        /// <summary>
        /// Commands are matched on the lowercased text, so they ignore case, and any argument, such
        /// as a role target's email, is lowercased too. A typing notice goes out for every
        /// non-empty message before it is handled. Text that fits none of the prefixes or words
        /// falls through to DoEvents, where it either answers the current dialog step or brings up
        /// help.
        /// </summary>
        private void Switchboard_TextMessageReceived(object sender, TextMessageEventArgs e)
        {      
            string cmd = e.Message.Text.ToLower().Trim();
            if (string.IsNullOrEmpty(cmd))
                return;
            SBMessageHandler handler = (SBMessageHandler)sender;
            handler.SendTypingMessage();
            if (cmd.StartsWith("/ip"))//查询IP
            {
                SearchIP(cmd);
            }
            else if (cmd.StartsWith("/addcontact") || cmd.StartsWith("/contact") || cmd.StartsWith("/askformanagecontact") || cmd.StartsWith("/askforviewcontact"))
            {
                DoContact(e.Sender.Mail, cmd);
            }
            else if (cmd.StartsWith("/feedback") || cmd.StartsWith("/deletefeedback") || cmd.StartsWith("/viewfeedback"))
            {
                DoFeedBack(e.Sender.Mail, cmd);
            }
            else if (cmd.StartsWith("/addviewcontactrole") || cmd.StartsWith("/addmanagecontactrole") || cmd.StartsWith("/addmanagefeedbackrole")
                || cmd.StartsWith("/removeviewcontactrole") || cmd.StartsWith("/removemanagecontactrole") || cmd.StartsWith("/removemanagefeedbackrole"))
            {
                DoRoles(e.Sender.Mail, cmd);
            }
            else if (cmd.Contains("垃圾") || cmd.Contains("fuck") || cmd.Contains("shit"))
            {
                // Messages containing these words are echoed back, lowercased, with a fixed
                // nickname replaced by the sender's display name.
                SendMessage(cmd.Replace("皮皮", e.Sender.Name));
            }
            else if (cmd.StartsWith("/help"))
            {
                SendHelp(e.Sender.Name, e.Sender.Mail);
            }
            else
            {
                // Anything else is logged with the sender's name before being handed to the
                // dialog.
                Functions.Log(e.Sender.Name + "说：" + cmd);
                DoEvents(e.Sender, cmd);
            }
        }

        private void DoRoles(string username, string cmd)
        {      
            if (!Permissions.HasSupperPermission(username))
            {
                SendMessage("无此操作权限。。。");
                return;
            }
            int role = -1;
            string action = string.Empty;
            if (cmd.StartsWith("/addviewcontactrole"))
            {
                role = (int)Roles.ViewContact;
                action = "add";
            }
            else if (cmd.StartsWith("/addmanagecontactrole"))
            {
                role = (int)Roles.ManageContact;
                action = "add";
            }
            else if (cmd.StartsWith("/addmanagefeedbackrole"))
            {
                role = (int)Roles.ManageFeedback;
                action = "add";
            }
            else if (cmd.StartsWith("/removeviewcontactrole"))
            {
                role = (int)Roles.ViewContact;
                action = "remove";
            }
            else if (cmd.StartsWith("/removemanagecontactrole"))
            {
                role = (int)Roles.ManageContact;
                action = "remove";
            }
            else if (cmd.StartsWith("/removemanagefeedbackrole"))
            {
                role = (int)Roles.ManageFeedback;
                action = "remove";
            }
            int space = cmd.IndexOf(' ');
            string target = space > 0 ? cmd.Substring(space + 1).Trim() : string.Empty;
            try
            {
                if (role >= 0 && target.Length > 0)
                {
                    Permissions roles = new Permissions();
                    if (action == "add")
                    {
                        roles.AddNewUserRole(target, role);
                        SendMessage("已添加" + target + "的权限。");
                    }
                    else if (action == "remove")
                    {
                        roles.DeleteUserRole(target, role);
                        SendMessage("已移除" + target + "的权限。");
                    }
                    else 
                    {
                        SendMessage("请输入正确的指令。");
                    }
                }
                else 
                {
                    SendMessage("请输入正确的指令。");
                }
            }
            catch(Exception ex)
            {
                Functions.Log(ex.ToString());
            }
        }

        /// <summary>
        /// /addcontact only arms the dialog by setting Events; the following messages are taken by
        /// DoEvents. Without ManageContact, Events is reset to None, so a dialog already under way
        /// stops too.
        /// </summary>
        private void DoContact(string username, string cmd)
        {
            if (cmd.StartsWith("/addcontact"))
            {          
                if (Permissions.HasPermission(username, Roles.ManageContact))  
                {      
                    this.Events = Events.AddContactUserName;
                    SendMessage("请输入联系人的名字，长度在10字以内。");
                }
                else
                {
                    this.Events = Events.None;
                    SendMessage("您暂时没有管理联系人的权限，请发送“/askformanagecontact 内容”来申请开通，如“/askformanagecontact 请给我开通管理联系人的权限吧～”。");                   
                }
            }
            else if (cmd.StartsWith("/contact"))
            {
                if (Permissions.HasPermission(username, Roles.ViewContact))
                {
                    SearchContact(cmd);
                }
                else
                {
                    SendMessage("您暂时没有管理联系人的权限，请发送“/askforviewcontact 内容”来申请开通，如“/askforviewcontact 我想查询联系人信息～”。");
                }
            }
            else if (cmd.StartsWith("/askformanagecontact"))
            {
                // Permission requests are stored as ordinary feedback: the prefix is rewritten to
                // /feedback so FeedBack extracts the text as for a direct post, and a tag naming
                // the requested right is appended.
                cmd = cmd.Replace("/askformanagecontact", "/feedback");
                cmd += "[申请管理联系人]";
                FeedBack(username, cmd);
            }
            else if (cmd.StartsWith("/askforviewcontact"))
            {
                cmd = cmd.Replace("/askforviewcontact", "/feedback");
                cmd += "[申请查询联系人]";
                FeedBack(username, cmd);
            }         
        }

        /// <summary>
        /// Handles one answer of the add-contact dialog per call. Each step passes the text through
        /// SafeString with that step's limit, stores it in ContactInfo and advances Events. Steps
        /// that reject empty input leave Events unchanged, so the next message answers the same
        /// question again. Department, job and address accept empty text. Values arrive already
        /// lowercased and trimmed by the caller. When no dialog is active, the sender gets the help
        /// text.
        /// </summary>
        private void DoEvents(DotMSN.Contact contact, string cmd)
        {      
            string message = string.Empty;
            if (this.Events == Events.AddContactUserName)
            {                          
                message = Functions.SafeString(cmd, 10);
                if (message.Length == 0)
                {
                    SendMessage("联系人姓名不能为空，长度在10字以内");
                }
                else
                {
                    ContactInfo.UserName = message;
                    SendMessage("请输入联系人[" + ContactInfo.UserName + "]的姓名拼音，长度在50字以内。");
                    this.Events = Events.AddContactSpellName;
                }
            }
            else if (this.Events == Events.AddContactSpellName)
            {
                message = Functions.SafeString(cmd, 50);
                if (message.Length < 1)
                {
                    SendMessage("姓名拼音不能为空，长度在50字以内。");
                }
                else
                {
                    ContactInfo.SpellName = message;
                    SendMessage("请输入联系人[" + ContactInfo.UserName + "]的部门，长度在50字以内。");
                    this.Events = Events.AddContactDepartment;
                }
            }
            else if (this.Events == Events.AddContactDepartment)
            {
                ContactInfo.Department = Functions.SafeString(cmd, 50);
                SendMessage("请输入联系人[" + ContactInfo.UserName + "]的职位，长度在50字以内。");
                this.Events = Events.AddContactJob;
            }
            else if (this.Events == Events.AddContactJob)
            {
                ContactInfo.Job = Functions.SafeString(cmd, 50);
                SendMessage("请输入联系人[" + ContactInfo.UserName + "]的电话号码，多个号码“；”隔开，长度在50字以内。");
                this.Events = Events.AddContactTelephone;
            }
            else if (this.Events == Events.AddContactTelephone)
            {
                message = Functions.SafeString(cmd, 50);
                if (message.Length < 1)
                {
                    SendMessage("电话号码不能为空，多个号码“；”隔开，长度在50字以内。");
                }
                else 
                {
                    ContactInfo.Telephone = message;
                    SendMessage("请输入联系人[" + ContactInfo.UserName + "]的手机，多个号码“；”隔开，长度在50字以内。");
                    this.Events = Events.AddContactMobile;
                }
            }
            else if (this.Events == Events.AddContactMobile)
            {
                message = Functions.SafeString(cmd, 50);
                if (message.Length < 1)
                {
                    SendMessage("手机号码不能为空，多个号码“；”隔开，长度在50字以内。");
                }
                else 
                {
                    ContactInfo.Mobile = message;
                    SendMessage("请输入联系人[" + ContactInfo.UserName + "]的Email，多个Email“；”隔开，长度在200字以内。");
                    this.Events = Events.AddContactEmail;
                }
            }
            else if (this.Events == Events.AddContactEmail)
            {
                message = Functions.SafeString(cmd, 200);
                if (message.Length < 1)
                {
                    SendMessage("Email不能为空，多个号码“；”隔开，长度在200字以内。");
                }
                else 
                {
                    ContactInfo.Email = message;
                    SendMessage("请输入联系人[" + ContactInfo.UserName + "]的通讯地址，长度在200字以内。");
                    this.Events = Events.AddContactAddress;
                }
            }
            else if (this.Events == Events.AddContactAddress)
            {

                // If saving fails, for example because the name is a duplicate, the error is
                // logged, the user is told why and the dialog ends.
                try
                {
                    ContactInfo.Address = Functions.SafeString(cmd, 200);
                    DAL.Contact contacts = new DAL.Contact();
                    contacts.AddNew(ContactInfo);
                    this.Events = Events.None;
                    SendMessage("成功添加了联系人 " + ContactInfo.UserName);
                    ContactInfo = null;
                }
                catch(Exception ex)
                {
                    Functions.Log(ex.ToString());
                    this.Events = Events.None;
                    SendMessage("添加联系人失败：" + ex.Message);
                }
            }
            else
            {      
                SendHelp(contact.Name, contact.Mail);
            }
        }

        /// <summary>
        /// Looks the address up in the QQWry.Dat file under Resources in the startup folder. Text
        /// that IPAddress.Parse rejects throws and is caught, so it gets the same invalid-address
        /// reply as an address the seeker returns null for.
        /// </summary>
        private void SearchIP(string cmd)
        {
            
            string ip = Functions.GetInputMessage(cmd, "/ip");
            if (string.IsNullOrEmpty(ip))
            {
                SendMessage("查询的格式为\"/ip 要查询的IP\"\r\n如\"/ip 192.168.1.1\"");
                return;
            }
            string message = string.Empty;
            try
            {
                IPSeeker seeker = new IPSeeker(System.Windows.Forms.Application.StartupPath + @"\Resources\QQWry.Dat");
                IPAddress ipAddress = IPAddress.Parse(ip);
                IPLocation location = seeker.GetLocation(ipAddress);
                if (location == null)
                {
                    message = "指定的IP地址无效！";
                }
                else
                {
                    // Country and zone are joined with no separator.
                    message = "IP[" + ip + "]：" + location.Country + location.Zone;
                }
            }
            catch
            {
                message = "指定的IP地址无效！";
            }
            SendMessage(message);
         }

        /// <summary>
        /// Public, unlike the other handlers. Matches the argument exactly against either the
        /// stored name or its spelling and reports only the first row found; Email is fetched but
        /// left out of the reply. Any database error is answered with the invalid-name message.
        /// </summary>
        public void SearchContact(string cmd)
        {
            
            string input = Functions.GetInputMessage(cmd, "/contact");
            if (string.IsNullOrEmpty(input))
            {
                SendMessage("查询的格式为“/contact 要查询的姓名或姓名的拼音”\r\n如“/contact 皮皮”或者“/contact pipi”");
                return;
            }
            string message = string.Empty;
            try
            {
                DAL.Contact contacts = new DAL.Contact();
                ContactInfo info = contacts.GetContactInfoByName(input);
                if (info != null)
                {
                    message = "姓名：" + info.UserName + "(" + info.SpellName + ")\r\n部门：" + info.Department + "\t职务：" + info.Job + "\r\n电话：" + info.Telephone + "\t手机" + info.Mobile + "\r\n联系地址：" + info.Address;
                }
                else
                {
                    message = "抱歉，没有查到联系人“" + input + "”的信息。";
                }
            }
            catch
            {
                message = "指定的姓名无效！";
            }
            SendMessage(message);
        }

        /// <summary>
        /// Anyone may post feedback; viewing and deleting need ManageFeedback.
        /// </summary>
        private void DoFeedBack(string username, string cmd)
        {      
            if (cmd.StartsWith("/feedback"))
            {
                FeedBack(username, cmd);
            }
            else if (cmd.StartsWith("/deletefeedback"))
            {
                if (!Permissions.HasPermission(username, Roles.ManageFeedback))
                {
                    SendMessage("无此操作权限。");
                    return;
                }
                DeleteFeedBack(cmd);
            }
            else if (cmd.StartsWith("/viewfeedback"))
            { 
                if (!Permissions.HasPermission(username, Roles.ManageFeedback))
                {
                    SendMessage("无此操作权限。");
                    return;
                }
                ViewFeedBack(cmd);
            }
        }

        /// <summary>
        /// Accepts counts 1 to 5; SafeInt's fallback of 0 makes a missing or non-numeric argument
        /// fail the range check. All entries go into one message and their IDs into a comma list,
        /// e.g. IDs 4 and 9 give "4,9", which is passed to Delete so shown feedback is removed.
        /// Five long entries can exceed CheckMessage's 800-character limit.
        /// </summary>
        private void ViewFeedBack(string cmd)
        {      
            
            string s = Functions.GetInputMessage(cmd, "/viewfeedback");
            int num = Functions.SafeInt(s, 0);
            if (num < 1 || num > 5)
            {
                SendMessage("请“/viewfeedback 要访问的条数”输入来访问，最多只能看5条");
                return;
            }
            try
            {
                DAL.FeedBack fb = new DAL.FeedBack();
                IList<FeedBackInfo> list = fb.GetList(num);
                string ids = string.Empty;
                string messages = string.Empty;
                foreach (FeedBackInfo info in list)
                {
                    // The comma goes only before the second and later IDs.
                    ids += (string.IsNullOrEmpty(ids) ? "" : ",") + info.ID.ToString();
                    messages += "发送人：" + info.UserName + "(" + info.CreateDate.ToString() + ")\r\n" + info.Content + "\r\n---------------------------\r\n";
                }
                bool sent = SendMessage(messages);
                // With no entries, or when the text is not sent, nothing is deleted.
                if (sent && ids.Length > 0)
                {
                    fb.Delete(ids);
                }
            }
            catch(Exception ex)
            {
                Functions.Log(ex.ToString());
            }
        }

        /// <summary>
        /// IDs below 1 are refused; a successful delete sends no confirmation, and errors are only
        /// logged.
        /// </summary>
        private void DeleteFeedBack(string cmd)
        { 
            
            string s = Functions.GetInputMessage(cmd, "/deletefeedback");
            int num = Functions.SafeInt(s, 0);
            if (num < 1)
            {
                SendMessage("无效的ID");
                return;
            }
            try
            {
                DAL.FeedBack fb = new DAL.FeedBack();
                fb.Delete(num);
            }
            catch(Exception ex)
            {
                Functions.Log(ex.ToString());
            }
        }

        /// <summary>
        /// Content after the /feedback prefix must be 1 to 200 characters; the sender's address is
        /// stored as the user name through SafeString with 100 as its limit. Serves both direct
        /// feedback and the permission requests rewritten by DoContact.
        /// </summary>
        private void FeedBack(string username, string cmd)
        {
            try
            {
                DAL.FeedBack fb = new DAL.FeedBack();
                string s = Functions.GetInputMessage(cmd, "/feedback");
                if (s.Length == 0 || s.Length > 200)
                {
                    SendMessage("内容不能为空，长度请控制在200字以内");
                    return;
                }
                FeedBackInfo info = new FeedBackInfo();
                info.UserName = Functions.SafeString(username, 100);
                info.Content = s;
                fb.AddNew(info);
                SendMessage("你的信息已经记录，谢谢。");
            }
            catch (Exception ex)
            {
                Functions.Log(ex.ToString());
            }
        }

        private void SendHelp()
        {
            SendHelp("", "");            
        }

        /// <summary>
        /// The management section is added only when mail is non-empty and has the super
        /// permission, so the parameterless overload always gives the basic list.
        /// </summary>
        private void SendHelp(string name, string mail)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(name + " ");
            sb.Append("您好！我是MSN机器人:-)\r\n请输入以下指令使用相应功能，指令不分大小写\r\n如：\"/ip 192.168.1.1\"查询IP\n\r");
            sb.Append("\r\n* 查询IP地址所在地 ( /ip IP地址 )");
            sb.Append("\r\n* 查询联系人 ( /contact 联系人姓名或者姓名拼音 )");
            sb.Append("\r\n* 意见/建议/留言 ( /feedback 内容 )");
            sb.Append("\r\n* 获取帮助 ( /help )");
            if (!string.IsNullOrEmpty(mail) && Permissions.HasSupperPermission(mail))
            {
                sb.Append("\r\n-------------------------------------------");
                sb.Append("\r\n* 查看留言 ( /viewfeedback 要查看的条数 )");
                sb.Append("\r\n* 删除留言 ( /deletefeedback 留言的ID )");
                sb.Append("\r\n* 添加[查看联系人]权限 ( /addviewcontactrole 联系人Email )");
                sb.Append("\r\n* 移除[查看联系人]权限 ( /removeviewcontactrole 联系人Email )");
                sb.Append("\r\n* 添加[管理联系人]权限 ( /addmanagecontactrole 联系人Email )");
                sb.Append("\r\n* 移除[管理联系人]权限 ( /removemanagecontactrole 联系人Email )");
                sb.Append("\r\n* 添加[管理留言]权限 ( /addmanagefeedbackrole 联系人Email )");
                sb.Append("\r\n* 移除[管理留言]权限 ( /removemanagefeedbackrole 联系人Email )");
                sb.Append("\r\n-------------------------------------------");
            }
            sb.Append("\r\n记得不准骂人哈！");
            SendMessage(sb.ToString());
        }

        /// <summary>
        /// Blocks the calling thread, rechecking the clock in a loop, until IsJoined is true
        /// (returns false) or more than SessionTimeout seconds from settings have passed (returns
        /// true). Once a contact has joined, it returns at once unless IsJoined is set back to
        /// false through its setter.
        /// </summary>
        private bool IsTimeout() 
        {             
            DateTime beginTime = DateTime.Now;
            while (!IsJoined)
            {
                DateTime end = DateTime.Now;
                if ((end - beginTime).TotalSeconds > Settings.Default.SessionTimeout)
                    return true;     
            }       
            return false;       
        }

        /// <summary>
        /// Same checks as the string overload, but a refused message is only logged, and the caller
        /// is not told.
        /// </summary>
        public void SendMessage(TextMessage message)
        {
            string s = message.Text;
            string error = CheckMessage(s);
            if (!string.IsNullOrEmpty(error))
            {
                Functions.Log(error);
                return;
            }
            Conversation.Switchboard.SendTextMessage(message);     
        }

        /// <summary>
        /// Returns false when CheckMessage refuses the text, so callers such as ViewFeedBack can
        /// tell whether the reply went out.
        /// </summary>
        public bool SendMessage(string s)
        {
            string error = CheckMessage(s);
            if (!string.IsNullOrEmpty(error))
            {
                Functions.Log(error);
                return false;
            }
            TextMessage message = new TextMessage(s);
            Conversation.Switchboard.SendTextMessage(message);
            return true;
        }

        /// <summary>
        /// Returns an empty string when the message may be sent, otherwise a reason for the log.
        /// Checks run in order: empty text, over 800 characters, the join wait of IsTimeout, a
        /// missing processor, then at least one contact present. A disconnected processor is not an
        /// error: a new switchboard is requested for this conversation, and checking goes on
        /// without waiting for it.
        /// </summary>
        private string CheckMessage(string s) 
        {
            if (string.IsNullOrEmpty(s))
                return "消息为空。";
            if (s.Length > 800)
                return "消息长度大于800个字符。";    
            if (IsTimeout())
                return "会话超时。";
            if (Conversation.SwitchboardProcessor == null)
                return "会话处理对象不存在。";
            if (!((DotMSN.Core.SocketMessageProcessor)Conversation.SwitchboardProcessor).Connected)
                Conversation.Messenger.Nameserver.RequestSwitchboard(Conversation.Switchboard, this);
            if (Conversation.Switchboard.Contacts.Count == 0)
                return "未加入会话联系人。";
            return string.Empty;
        }
    }
}
