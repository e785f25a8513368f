using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace miniAlert.Tests
{
    // The IM client (WinQ) of zhangsan's main window against the IM stand-in on 127.0.0.1:2000 (WinQ.cs
    // connects to port 2000 of the OA server's host), with lisi as a second client speaking the protocol by hand.
    public class WinQTests : IDisposable
    {
        /// <summary>
        /// Runs once per test, so each test's server serves a fresh data directory on its own free
        /// port.
        /// </summary>
        readonly OAServer.OAServer server = TestUtil.StartServer();
        /// <summary>
        /// Stays null in the test that plays the IM server by hand, which is why Dispose checks it.
        /// </summary>
        OAServer.ImServer im;
        Form1 f;

        [Fact]
        public void TwoClientsSeeEachOtherOnlineAndChatBothWays()
        {
            StartIm();
            using (Raw lisi = new Raw("李四"))
            {
                Start();
                ListView online = TestUtil.Get<ListView>(this.f, "listView_adOnline");
                Until(() => Find(online, "李四") != null);
                // Blue is how the online list marks a person who is online.
                Assert.Equal(Color.Blue, Find(online, "李四").ForeColor);

                ChatForm chat = OpenChat(online, "李四");
                chat.textBox2.Text = "你好，李四";
                chat.BTNSendMsg.PerformClick();
                // The chat window's ID travels in the message header. lisi's reply below reuses it
                // in "[to:张三#ID]", so it lands in the same window, and Assert.Single confirms that
                // no second window opened.
                Assert.Equal("[from:张三#" + chat.ID + "]你好，李四", lisi.Next("[from:"));

                lisi.Send("[to:张三#" + chat.ID + "]收到，谢谢");
                Until(() => chat.richTextBox1.Text.Contains("收到，谢谢"));
                Assert.Single(Form1.m_winQ.chatFormList);
                // The person just chatted with heads the recent-contacts list.
                Assert.Equal("李四", TestUtil.Get<ListView>(this.f, "listView_adRecent").Items[0].Text);
            }

            // recent contacts are saved into WinQ.xml (as on exit) and come back with the next main window
            TestUtil.Call(this.f, "SaveSetting");
            Quit();
            Start(false);
            Assert.Equal("李四", TestUtil.Get<ListView>(this.f, "listView_adRecent").Items[0].Text);
        }

        [Fact]
        public void CommandsSplitAcrossReadsUpdateTheUserStates()
        {
            // Takes port 2000 itself instead of ImServer, so the test controls exactly how the
            // server's bytes are cut. The thread accepts, answers the login, then reads the
            // online-list request; t.Join makes sure c is set before any piece is sent.
            TcpListener fake = new TcpListener(IPAddress.Loopback, 2000);
            fake.Start();
            Socket c = null;
            Thread t = new Thread(delegate ()
            {
                c = fake.AcceptSocket();
                byte[] b = new byte[1024];
                c.Receive(b);
                c.Send(Encoding.UTF8.GetBytes("[server:login]ok"));
                c.Receive(b);    // [getonlineuser:xx]xx§
            });
            t.Start();
            try
            {
                Start();
                t.Join();
                ListView online = TestUtil.Get<ListView>(this.f, "listView_adOnline");
                ListView ad = TestUtil.Get<ListView>(this.f, "listView_ad");    // zhangsan's department: 张三, 王五
                // "离开" and the final '§' are split across sends, so the client must buffer partial
                // commands. Piece 1 completes only when piece 2 adds "开§", which gives 李四 在线 and
                // 王五 离开. The 赵六 notice is whole, and 李四's "离" becomes 离开 with piece 3.
                foreach (string piece in new string[] { "[server:onlineuser]李四:在线;王五:离",
                    "开§[userstate:x]赵六:在线§[userstate:x]李四:离", "开§" })
                {
                    c.Send(Encoding.UTF8.GetBytes(piece));
                    TestUtil.Pump();
                }
                Until(() => Form1.m_winQ.GetUserState("李四") == "离开");
                Assert.Equal("离开", Form1.m_winQ.GetUserState("王五"));
                Assert.Equal("在线", Form1.m_winQ.GetUserState("赵六"));
                // All three non-offline users appear online: 李四, 王五 and 赵六.
                Until(() => online.Items.Count == 3);
                // 王五 is in zhangsan's department list, which marks him as present (blue) and shows
                // image 2 while he is away.
                Assert.Equal(Color.Blue, Find(ad, "王五").ForeColor);
                Assert.Equal(2, Find(ad, "王五").ImageIndex);

                // Going offline removes 王五 from the online list and turns his department entry
                // black.
                c.Send(Encoding.UTF8.GetBytes("[userstate:x]王五:离线§"));
                Until(() => online.Items.Count == 2);
                Assert.Null(Find(online, "王五"));
                Assert.Equal(Color.Black, Find(ad, "王五").ForeColor);

                // The client must treat the failed read as a lost server and show 离线.
                c.LingerState = new LingerOption(true, 0);    // the server goes away with a reset
                c.Close();
                Until(() => this.State == "离线");
            }
            finally
            {
                // Frees port 2000 for the next test; c is closed again here in case an assertion
                // failed before the reset.
                fake.Stop();
                if (c != null)
                    c.Close();
            }
        }

        [Fact]
        public void MessageToAUserWhoLeftIsAnsweredUserOffline()
        {
            StartIm();
            ChatForm chat;
            using (Raw lisi = new Raw("李四"))
            {
                Start();
                ListView online = TestUtil.Get<ListView>(this.f, "listView_adOnline");
                Until(() => Find(online, "李四") != null);
                chat = OpenChat(online, "李四");
            }
            Until(() => Form1.m_winQ.GetUserState("李四") == "离线");
            chat.textBox2.Text = "还在吗";
            chat.BTNSendMsg.PerformClick();
            Until(() => chat.richTextBox1.Text.Contains("用户不在线"));
            Assert.Single(Form1.m_winQ.chatFormList);
        }

        [Fact]
        public void RepeatLoginAndLostServerGoOfflineAndLogInAgain()
        {
            StartIm();
            Start();
            System.Windows.Forms.Timer retry = TestUtil.Get<System.Windows.Forms.Timer>(this.f, "Timer_AutoLoginWinQ");
            using (Raw other = new Raw("张三"))
            {
                // A second login as 张三 from elsewhere drops this client offline with RepeatLogin
                // set.
                Until(() => this.State == "离线");
                Assert.True(Form1.m_winQ.RepeatLogin);
                Assert.False(retry.Enabled);    // no automatic login against the other place
            }
            // A manual login from the menu still works after a repeat-login drop.
            TestUtil.Call(this.f, "menu_loginWinQ_Click", null, EventArgs.Empty);
            // Any state other than offline or connecting means the login finished.
            Until(() => this.State != "离线" && this.State != "登录中..");

            // Stopping the IM server counts as a lost server, so the retry timer is switched on
            // this time.
            this.im.Stop();
            Until(() => this.State == "离线");
            Assert.True(retry.Enabled);
            StartIm();
            // Fires the retry tick directly instead of waiting for its interval.
            TestUtil.Call(this.f, "Timer_AutoLoginWinQ_Tick", retry, EventArgs.Empty);
            Until(() => this.State != "离线" && this.State != "登录中..");
        }

        [Fact]
        public void MessageLogListsAndShowsTheSavedConversation()
        {
            // Directory.Delete throws on a missing directory, so creating it first makes the
            // recursive delete always succeed and leaves no saved logs.
            Directory.CreateDirectory(Path.Combine(TestUtil.MainPath, "msglog"));
            Directory.Delete(Path.Combine(TestUtil.MainPath, "msglog"), true);
            StartIm();
            using (Raw lisi = new Raw("李四"))
            using (Boxes boxes = new Boxes())
            {
                Start();
                ListView online = TestUtil.Get<ListView>(this.f, "listView_adOnline");
                Until(() => Find(online, "李四") != null);
                // Selects lisi, so the log menu knows whose conversation to look up.
                PersonMenu(online, "李四");
                TestUtil.Call(this.f, "ViewMessageLogMenu_Click", null, EventArgs.Empty);
                TestUtil.Pump();
                // With no saved conversation, the only output is this message box text.
                Assert.Equal("没有相关的消息记录。", boxes.All);

                ChatForm chat = OpenChat(online, "李四");
                chat.textBox2.Text = "下午开会";
                chat.BTNSendMsg.PerformClick();
                // The log is read after the chat window closes, and its listing then holds exactly
                // one conversation containing the sent text.
                chat.Close();
                TestUtil.Call(this.f, "ViewMessageLogMenu_Click", null, EventArgs.Empty);
                TestUtil.Pump();
                MessageLogForm log = (MessageLogForm)Application.OpenForms["MessageLogForm"];
                Assert.Equal(1, log.listView1.Items.Count);
                Assert.Contains("下午开会", TestUtil.Get<RichTextBox>(log, "richTextBox1").Text);
                log.Close();
            }
        }

        [Fact]
        public void SendKeySetInTheImSettingsIsReloadedByOpenChats()
        {
            StartIm();
            using (Raw lisi = new Raw("李四"))
            {
                Start();
                ListView online = TestUtil.Get<ListView>(this.f, "listView_adOnline");
                Until(() => Find(online, "李四") != null);
                ChatForm chat = OpenChat(online, "李四");
                chat.textBox2.Text = "回车";
                TestUtil.Call(chat, "textBox2_KeyDown", chat.textBox2, new KeyEventArgs(Keys.Return));
                Assert.Equal("回车", chat.textBox2.Text);    // Ctrl+Enter sends by default

                // menu_winQSetting_Click shows the settings form modally, so this timer must be
                // armed first; its ticks run inside that dialog's loop. It stops itself on the
                // first tick that finds the form, picks the Enter key and clicks OK. It is
                // disposed once the modal call returns.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    Form setting = Application.OpenForms["WinQSettingForm"];
                    if (setting != null)
                    {
                        timer.Stop();
                        TestUtil.Get<RadioButton>(setting, "radio_enterKey").Checked = true;
                        TestUtil.Get<Button>(setting, "button_ok").PerformClick();
                    }
                };
                timer.Start();
                TestUtil.Call(this.f, "menu_winQSetting_Click", null, EventArgs.Empty);
                timer.Dispose();

                // Enter alone now sends, which shows the already open chat picked up the new
                // setting.
                TestUtil.Call(chat, "textBox2_KeyDown", chat.textBox2, new KeyEventArgs(Keys.Return));
                Assert.Equal("[from:张三#" + chat.ID + "]回车", lisi.Next("[from:"));
            }
        }

        // Opens the chat with a blue (online) person by double-click (ItemActivate), as a user does.
        ChatForm OpenChat(ListView lv, string name)
        {
            PersonMenu(lv, name);
            // OnItemActivate is protected, so reflection raises it as a double-click would.
            lv.GetType().GetMethod("OnItemActivate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(lv, new object[] { EventArgs.Empty });
            foreach (ChatForm chat in Form1.m_winQ.chatFormList)
            {
                if (chat.sTalkWith == name)
                    return chat;
            }
            throw new Exception("no chat window");
        }

        // Selects a person and shows the person menu over the list, as a right-click does.
        void PersonMenu(ListView lv, string name)
        {
            // Reading Handle creates the list's native window if it doesn't exist yet, before
            // selecting and showing the menu over it.
            IntPtr h = lv.Handle;
            lv.SelectedItems.Clear();
            Find(lv, name).Selected = true;
            ContextMenuStrip menu = TestUtil.Get<ContextMenuStrip>(this.f, "contextMenu_person");
            TestUtil.Call(menu, "SetSourceControl", lv);    // Mono's right-click sets it; Show(lv, ..) does not
            menu.Show(lv, new Point(5, 5));
            menu.Close();
        }

        void StartIm()
        {
            this.im = new OAServer.ImServer(IPAddress.Loopback, 2000, this.server.CheckImLogin);
            this.im.Start();
        }

        // zhangsan logs in through SettingForm; the main window is shown (Load, then Shown's Init logs in to IM).
        void Start(bool fresh = true)
        {
            // Deleting WinQ.xml drops recent contacts saved by earlier tests; Start(false) keeps
            // them to test reloading.
            if (fresh)
                File.Delete(Path.Combine(TestUtil.MainPath, "WinQ.xml"));
            using (Boxes boxes = new Boxes())
            {
                Assert.Equal(DialogResult.OK, TestUtil.Login(this.server.BaseUrl, "zhangsan", "123456", boxes));
                this.f = new Form1();
                this.f.Show();    // Load (address book download when missing), then Shown runs Init
                Until(() => this.State == "在线" || this.State == "离开");    // 离开 once the X server has been idle 5 minutes
            }
        }

        string State
        {
            // The status label's text is the client's IM state, such as 在线, 离开, 离线 or 登录中...
            get { return TestUtil.Get<ToolStripLabel>(this.f, "label_WinQStatus").Text; }
        }

        static ListViewItem Find(ListView lv, string name)
        {
            foreach (ListViewItem item in lv.Items)
            {
                if (item.Text == name)
                    return item;
            }
            return null;
        }

        static void Until(Func<bool> cond)
        {
            // A 10-second limit makes a stuck condition fail with "timed out" instead of hanging.
            // DoEvents lets UI timers and queued callbacks run meanwhile.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!cond())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            Quit();
            if (this.im != null)
                this.im.Stop();
            this.server.Stop();
        }

        void Quit()
        {
            if (Form1.m_winQ != null)
            {
                // Iterates over a copy, so closing a window can't disturb the enumeration of
                // chatFormList.
                foreach (Form chat in new System.Collections.ArrayList(Form1.m_winQ.chatFormList))
                    chat.Close();
                Form1.m_winQ.Quit();
                TestUtil.Pump();
                // m_winQ is static, so it is cleared here to let the next Start create a new
                // client.
                Form1.m_winQ = null;
            }
            if (this.f != null)
                this.f.Dispose();
        }

        // A second IM client: logs in, asks for the online list, then reads commands ('§'-terminated) in the background.
        sealed class Raw : IDisposable
        {
            readonly Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            /// <summary>
            /// Shared by the reader thread and Next, so every access takes its lock.
            /// </summary>
            readonly StringBuilder got = new StringBuilder();

            public Raw(string name)
            {
                this.s.Connect(IPAddress.Loopback, 2000);
                // The password goes out through Form1.jiami, the same form the program uses.
                Send("[login:" + name + "]" + Form1.jiami("123456"));
                byte[] b = new byte[100];
                // The login reply is read before the reader thread starts, so it never reaches
                // got; it is expected whole in one Receive and without '§'.
                Assert.Equal("[server:login]ok", Encoding.UTF8.GetString(b, 0, this.s.Receive(b)));
                new Thread(Read) { IsBackground = true }.Start();
                Send("[getonlineuser:xx]xx");
                // Waiting for the online list means Raw is fully logged in before the test goes
                // on.
                Next("[server:onlineuser]");
            }

            void Read()
            {
                // A Decoder keeps state between reads, so a UTF-8 character split across two
                // receives still decodes correctly.
                Decoder d = Encoding.UTF8.GetDecoder();
                byte[] b = new byte[4096];
                char[] c = new char[4096];
                try
                {
                    int k;
                    // Receive returns 0 when the peer closes. Dispose's Close makes Receive throw,
                    // and the empty catch ends the thread quietly.
                    while ((k = this.s.Receive(b)) > 0)
                    {
                        lock (this.got)
                            this.got.Append(c, 0, d.GetChars(b, 0, k, c, 0));
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Send(string command)
            {
                this.s.Send(Encoding.UTF8.GetBytes(command + "§"));
            }

            // The next command that starts with start; others (state notices) are skipped.
            public string Next(string start)
            {
                string text = null;
                Until(() =>
                {
                    lock (this.got)
                    {
                        // Each poll takes at most one command, up to the first '§', and removes it
                        // with its terminator. Non-matching commands are dropped on later polls.
                        // For "[userstate:x]王五:在线§[from:张三#1]hi§", the first poll yields the
                        // userstate command, which fails the check; the next yields the [from:
                        // one.
                        int pos = this.got.ToString().IndexOf('§');
                        if (pos != -1)
                        {
                            text = this.got.ToString(0, pos);
                            this.got.Remove(0, pos + 1);
                        }
                    }
                    return text != null && text.StartsWith(start);
                });
                return text;
            }

            public void Dispose()
            {
                this.s.Close();
            }
        }
    }
}
