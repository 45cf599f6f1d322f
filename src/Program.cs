using System;
using System.Windows.Forms;
using DotMSN;
using CaldaLix.MsnServer.Common;

namespace CaldaLix.MsnServer
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (frmLogin login = new frmLogin())
            {
                // Only OK from the login dialog starts the robot and the windows; cancelling or
                // closing ends the program.
                if (login.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            StartRobot();
            new frmFeedback().Show();
            // The program lasts as long as this window; closing the feedback window does not end
            // it.
            Application.Run(new frmPermission());
        }

        /// <summary>
        /// 登录MSN，每个会话由一个MsnMessage应答
        /// </summary>
        public static Messenger StartRobot()
        {
            Messenger messenger = new Messenger();
            messenger.ConversationCreated += new ConversationCreatedEventHandler(messenger_ConversationCreated);
            messenger.Connect();
            return messenger;
        }

        private static void messenger_ConversationCreated(object sender, ConversationEventArgs e)
        {
            // The MsnMessage is not kept here; it is left to answer that conversation.
            new MsnMessage(e.Conversation);
        }
    }
}
