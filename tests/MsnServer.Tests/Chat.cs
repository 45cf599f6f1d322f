using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using CaldaLix.MsnServer;
using CaldaLix.MsnServer.Common;
using CaldaLix.MsnServer.DAL;
using DotMSN;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: AssemblyFixture(typeof(MsnServer.Tests.Robot))]

namespace MsnServer.Tests
{
    /// <summary>
    /// Before any test: a database built anew from the schema, and the robot started as Program
    /// starts it.
    /// </summary>
    public sealed class Robot
    {
        public Robot()
        {
            File.Delete(Path.Combine(Application.StartupPath, "Resources", "PPsDB.accdb"));
            Program.StartRobot();
        }
    }

    /// <summary>
    /// One person's chat with the robot, through the DotMSN stand-in.
    /// </summary>
    sealed class Chat : IDisposable
    {
        private readonly TcpClient _client;

        public Chat(string mail, params Roles[] roles)
        {
            foreach (Roles role in roles)
                new Permissions().AddNewUserRole(mail, (int)role);
            _client = new TcpClient("127.0.0.1", Messenger.Port);
            Send(mail + " 小明");
        }

        public void Send(string line)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(line + "\n");
            _client.GetStream().Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// What the robot writes until it has been quiet for a moment.
        /// </summary>
        public string Reply()
        {
            List<byte> reply = new List<byte>();
            byte[] buffer = new byte[4096];
            _client.ReceiveTimeout = 10000;
            int count = _client.GetStream().Read(buffer, 0, buffer.Length);
            while (count > 0)
            {
                reply.AddRange(new ArraySegment<byte>(buffer, 0, count));
                if (!_client.Client.Poll(300000, SelectMode.SelectRead))
                    break;
                count = _client.GetStream().Read(buffer, 0, buffer.Length);
            }
            return Encoding.UTF8.GetString(reply.ToArray());
        }

        public string Say(string line)
        {
            Send(line);
            return Reply();
        }

        /// <summary>
        /// Ends the person's side; true when the robot then closes the switchboard.
        /// </summary>
        public bool LeaveAndSeeClosed()
        {
            _client.Client.Shutdown(SocketShutdown.Send);
            _client.ReceiveTimeout = 10000;
            return _client.GetStream().Read(new byte[1], 0, 1) == 0;
        }

        public void Dispose()
        {
            _client.Close();
        }
    }
}
