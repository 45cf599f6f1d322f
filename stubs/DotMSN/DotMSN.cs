// Stand-in for the DotMSN library and the MSN Messenger network, which no longer runs. It holds
// only the members that MsnServer calls. Connect() opens the stand-in network: a TCP listener on
// 127.0.0.1, port 1863. Each connection to it is one person's chat, one switchboard with one
// contact. The first line sent is the person's address, optionally followed by a space and a
// display name; every further line (UTF-8) is a text message from that contact. The robot's
// messages are written back, each followed by a line break.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DotMSN.Core;

namespace DotMSN
{
    public delegate void TextMessageReceivedEventHandler(object sender, TextMessageEventArgs e);

    public delegate void ContactChangedEventHandler(object sender, ContactEventArgs e);

    public delegate void ConversationCreatedEventHandler(object sender, ConversationEventArgs e);

    public class Messenger
    {
        public const int Port = 1863;
        private readonly Nameserver _nameserver = new Nameserver();
        private TcpListener _listener;

        public event ConversationCreatedEventHandler ConversationCreated;

        public Nameserver Nameserver
        {
            get { return _nameserver; }
        }

        public void Connect()
        {
            _listener = new TcpListener(IPAddress.Loopback, Port);
            _listener.Start();
            Thread accept = new Thread(Accept);
            accept.IsBackground = true;
            accept.Start();
        }

        private void Accept()
        {
            while (true)
            {
                Thread chat = new Thread(Chat);
                chat.IsBackground = true;
                chat.Start(_listener.AcceptTcpClient());
            }
        }

        /// <summary>
        /// One person's chat: the address line, the switchboard's events, then each message until
        /// the person closes the connection.
        /// </summary>
        private void Chat(object client)
        {
            SocketMessageProcessor processor = new SocketMessageProcessor((TcpClient)client);
            SBMessageHandler switchboard = new SBMessageHandler(processor);
            string line = processor.ReadLine();
            if (line == null)
            {
                processor.Close();
                return;
            }
            int space = line.IndexOf(' ');
            Contact contact = space > 0 ? new Contact(line.Substring(0, space), line.Substring(space + 1)) : new Contact(line, line);
            if (ConversationCreated != null)
                ConversationCreated(this, new ConversationEventArgs(new Conversation(this, switchboard, processor)));
            switchboard.Join(contact);
            while ((line = processor.ReadLine()) != null)
            {
                switchboard.Receive(contact, line);
            }
            switchboard.Leave(contact);
        }
    }

    public class Nameserver
    {
        /// <summary>
        /// The stand-in network has no nameserver to ask: a chat's switchboard is its one
        /// connection, and it ends when that connection does.
        /// </summary>
        public void RequestSwitchboard(SBMessageHandler switchboard, object initiator)
        {
        }
    }

    public class Conversation
    {
        private readonly Messenger _messenger;
        private readonly SBMessageHandler _switchboard;
        private readonly SocketMessageProcessor _switchboardProcessor;

        internal Conversation(Messenger messenger, SBMessageHandler switchboard, SocketMessageProcessor switchboardProcessor)
        {
            _messenger = messenger;
            _switchboard = switchboard;
            _switchboardProcessor = switchboardProcessor;
        }

        public Messenger Messenger
        {
            get { return _messenger; }
        }

        public SBMessageHandler Switchboard
        {
            get { return _switchboard; }
        }

        public SocketMessageProcessor SwitchboardProcessor
        {
            get { return _switchboardProcessor; }
        }
    }

    public class SBMessageHandler
    {
        private readonly SocketMessageProcessor _processor;
        private readonly List<Contact> _contacts = new List<Contact>();

        public event TextMessageReceivedEventHandler TextMessageReceived;
        public event ContactChangedEventHandler ContactJoined;
        public event ContactChangedEventHandler ContactLeft;

        internal SBMessageHandler(SocketMessageProcessor processor)
        {
            _processor = processor;
        }

        public List<Contact> Contacts
        {
            get { return _contacts; }
        }

        internal void Join(Contact contact)
        {
            _contacts.Add(contact);
            if (ContactJoined != null)
                ContactJoined(this, new ContactEventArgs(contact));
        }

        internal void Receive(Contact contact, string text)
        {
            if (TextMessageReceived != null)
                TextMessageReceived(this, new TextMessageEventArgs(contact, new TextMessage(text)));
        }

        internal void Leave(Contact contact)
        {
            _contacts.Remove(contact);
            if (ContactLeft != null)
                ContactLeft(this, new ContactEventArgs(contact));
        }

        public void Close()
        {
            _processor.Close();
        }

        public void SendTextMessage(TextMessage message)
        {
            _processor.WriteLine(message.Text);
        }

        /// <summary>
        /// The stand-in's chats are plain lines of text: there is no typing notice to show.
        /// </summary>
        public void SendTypingMessage()
        {
        }
    }

    public class TextMessage
    {
        private readonly string _text;

        public TextMessage(string text)
        {
            _text = text;
        }

        public string Text
        {
            get { return _text; }
        }
    }

    public class Contact
    {
        private readonly string _mail;
        private readonly string _name;

        internal Contact(string mail, string name)
        {
            _mail = mail;
            _name = name;
        }

        public string Mail
        {
            get { return _mail; }
        }

        public string Name
        {
            get { return _name; }
        }
    }

    public class ConversationEventArgs : EventArgs
    {
        private readonly Conversation _conversation;

        internal ConversationEventArgs(Conversation conversation)
        {
            _conversation = conversation;
        }

        public Conversation Conversation
        {
            get { return _conversation; }
        }
    }

    public class ContactEventArgs : EventArgs
    {
        private readonly Contact _contact;

        internal ContactEventArgs(Contact contact)
        {
            _contact = contact;
        }

        public Contact Contact
        {
            get { return _contact; }
        }
    }

    public class TextMessageEventArgs : EventArgs
    {
        private readonly Contact _sender;
        private readonly TextMessage _message;

        internal TextMessageEventArgs(Contact sender, TextMessage message)
        {
            _sender = sender;
            _message = message;
        }

        public Contact Sender
        {
            get { return _sender; }
        }

        public TextMessage Message
        {
            get { return _message; }
        }
    }
}

namespace DotMSN.Core
{
    /// <summary>
    /// One chat's connection to the stand-in network.
    /// </summary>
    public class SocketMessageProcessor
    {
        private readonly TcpClient _client;
        private readonly StreamReader _reader;
        private readonly StreamWriter _writer;
        private bool _closed;

        internal SocketMessageProcessor(TcpClient client)
        {
            _client = client;
            UTF8Encoding utf8 = new UTF8Encoding(false);
            _reader = new StreamReader(client.GetStream(), utf8);
            _writer = new StreamWriter(client.GetStream(), utf8);
            _writer.AutoFlush = true;
        }

        public bool Connected
        {
            get { return !_closed && _client.Connected; }
        }

        /// <summary>
        /// The next line, or null once the person or the robot has closed the connection.
        /// </summary>
        internal string ReadLine()
        {
            try
            {
                return _reader.ReadLine();
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal void WriteLine(string text)
        {
            try
            {
                _writer.Write(text + "\n");
            }
            catch (IOException)
            {
                Close();
            }
        }

        internal void Close()
        {
            _closed = true;
            _client.Close();
        }
    }
}
