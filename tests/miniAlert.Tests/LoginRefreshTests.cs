/*
 * Runs the whole client against the sample OA server that TestUtil.StartServer starts: log-in and
 * config.ini, automatic log-in in a separate mono process, relogin, the lists and tab counts, the
 * refresh and its alert, and the addresses that go to the browser. ShowMain logs in and shows
 * Form1, then pumps messages until the first refresh has put counts into the tabs. Close quits
 * WinQ, disposes the form and stops the server. Expected counts are read from the server's XML
 * files through Count and Is before the form loads, so they follow the sample data.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace miniAlert.Tests
{
    // Log-in, the main window, the new-item alert, opening an item, the window and the tray.
    public class LoginRefreshTests
    {
        /// <summary>
        /// config.ini lies in the program's main folder; tests that check it delete it first, so a
        /// file left by an earlier test cannot pass for a new one.
        /// </summary>
        static string ConfigIni { get { return Path.Combine(TestUtil.MainPath, "config.ini"); } }

        // Logs in as zhangsan and shows Form1 as Program.Main does; Load and Shown run Init and the first refresh.
        static Form1 ShowMain(OAServer.OAServer server, Boxes boxes)
        {
            // boxes.All is the assertion's message, so a failed log-in shows the texts of the
            // boxes it raised.
            Assert.True(TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes) == DialogResult.OK, boxes.All);
            Form1 f = new Form1();
            f.Show();
            // The tab keeps the plain title 待办事宜 until the first refresh has added its count, e.g.
            // 待办事宜(3), so at most 100 pumps are made while it has not changed.
            for (int i = 0; i < 100 && TestUtil.Get<TabPage>(f, "tabPage_todo").Text == "待办事宜"; i++)
                TestUtil.Pump();
            return f;
        }

        static void Close(Form1 f, OAServer.OAServer server)
        {
            // m_winQ stays null when the user's functions leave out WinQ, as
            // TheTabsFollowTheUsersFunctions checks, and it is quit before the form is disposed.
            if (Form1.m_winQ != null)
                Form1.m_winQ.Quit();
            f.Dispose();
            server.Stop();
        }

        static string LoginRedirect(OAServer.OAServer server)
        {
            // Every address opened for zhangsan is expected to be this log-in address followed by
            // the page's path or full URL.
            return server.BaseUrl + "/names.nsf?Login&UserName=zhangsan&Password=123456&RedirectTo=";
        }

        // As a user would: show the list's tab, select the item, double-click it (ItemActivate).
        static void Open(Form1 f, string tab, ListView list, ListViewItem item, string handler)
        {
            // The tab is shown and messages pumped before the item is selected and activated.
            TestUtil.Get<TabControl>(f, "tabControl1").SelectedTab = TestUtil.Get<TabPage>(f, tab);
            TestUtil.Pump();
            item.Selected = true;
            TestUtil.Call(f, handler, list, EventArgs.Empty);
        }

        static int Count(OAServer.OAServer server, string file, Func<XElement, bool> which)
        {
            // Counts the child elements of the file's root that pass the test, read straight from
            // the server's data folder.
            return XDocument.Load(Path.Combine(server.DataDir, file)).Root.Elements().Count(which);
        }

        static bool Is(XElement e, string attribute, string value = "zhangsan")
        {
            // A missing attribute casts to null, so the element does not match.
            return (string)e.Attribute(attribute) == value;
        }

        [Fact]
        public void LoginFillsTheStaticsAndWritesConfigIni()
        {
            File.Delete(ConfigIni);
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
                Assert.True(TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes) == DialogResult.OK, boxes.All);
            server.Stop();

            Assert.Equal(server.BaseUrl, Form1.g_serverName);
            Assert.Equal("123456", Form1.getUserPassword());
            Assert.Equal("张三", Form1.g_userName2);
            Assert.Equal("/mail/zhangsan.nsf", Form1.g_mailFileName);
            Assert.Equal("总公司\\技术部", Form1.g_userCurrentDepartment);
            Assert.Contains("WinQ", Form1.g_functions);
            Assert.StartsWith("工作配合单|", Form1.g_createList);
            Assert.Equal("weboa/zongbu", Form1.g_companyPath);
            Assert.StartsWith("公司首页|", Form1.g_extendMenu);
            string[] lines = File.ReadAllLines(ConfigIni);
            // The first line may start with a byte-order mark, which is trimmed before comparing;
            // lines[4] holds the server, the mail server and the account, separated by "|".
            Assert.Equal(server.BaseUrl, lines[0].TrimStart('\uFEFF'));
            Assert.Equal(server.BaseUrl + "|" + server.BaseUrl + "|zhangsan", lines[4]);
        }

        // 保存密码、自动登录: the next start of the program (a copy in a fresh folder, given the config.ini of a log-in
        // with the box ticked) logs in with nothing typed, and its main window's Load makes that account's folder.
        [Fact]
        public void AutoLoginAtTheNextStartOpensTheMainWindowWithNothingTyped()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            // A fresh folder named by a new GUID, so the program's own config.ini is the only one
            // it can find there.
            string dir = Path.Combine(Path.GetTempPath(), "autologin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(typeof(Form1).Assembly.Location, Path.Combine(dir, "miniAlert.exe"));
            using (Boxes boxes = new Boxes())
                Assert.Equal(DialogResult.OK, TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes, true));
            File.Copy(ConfigIni, Path.Combine(dir, "config.ini"));
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "miniAlert.exe") + "\"") { UseShellExecute = false });
            // Waits up to 300 polls of 100 ms, about 30 seconds, for the account folder that the
            // main window's Load makes.
            for (int i = 0; i < 300 && !Directory.Exists(Path.Combine(dir, "zhangsan")); i++)
                System.Threading.Thread.Sleep(100);
            bool opened = Directory.Exists(Path.Combine(dir, "zhangsan"));
            // The process is killed and waited for before the folder is deleted, and the assertion
            // comes after this clean-up so that a failure leaves no process or folder behind.
            p.Kill();
            p.WaitForExit();
            Directory.Delete(dir, true);
            server.Stop();
            Assert.True(opened);
        }

        [Fact]
        public void MistakesAndAWrongPasswordAreRefusedWithNothingSaved()
        {
            File.Delete(ConfigIni);
            OAServer.OAServer server = TestUtil.StartServer();
            // A sentinel: each refused log-in must leave the static server name as it was.
            Form1.g_serverName = "unchanged";
            string[][] cases =
            {
                new[] { server.BaseUrl.Substring(7), "zhangsan", "123456", "http://" },
                new[] { "", "zhangsan", "123456", "请输入服务器名称" },
                new[] { server.BaseUrl, "张三", "123456", "中文的帐户名" },
                new[] { server.BaseUrl, "zhangsan", "654321", "密码不正确" },
            };
            foreach (string[] c in cases)
            {
                using (Boxes boxes = new Boxes())
                {
                    Assert.NotEqual(DialogResult.OK, TestUtil.Login(c[0], c[1], c[2], boxes));
                    Assert.Contains(c[3], boxes.All);
                }
                // No case may write config.ini; the server typed is the failure's message.
                Assert.False(File.Exists(ConfigIni), c[0]);
                Assert.Equal("unchanged", Form1.g_serverName);
            }
            server.Stop();
        }

        [Fact]
        public void ReloginAsAnotherUserListsThatUsersItems()
        {
            // lisi's folder is removed so that the relogin starts that account's folder anew.
            string folder = Path.Combine(TestUtil.MainPath, "lisi");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            OAServer.OAServer server = TestUtil.StartServer();
            int todos = Count(server, "todos.xml", t => Is(t, "user", "lisi"));
            using (Boxes boxes = new Boxes())
            {
                Form1 f = ShowMain(server, boxes);
                // The relogin dialog (SettingForm.ShowDialog) is filled and confirmed as a user would.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    SettingForm s = Application.OpenForms.OfType<SettingForm>().FirstOrDefault();
                    if (s == null)
                        return;
                    timer.Stop();
                    // sMainPath is set so that the relogin uses the test's main folder.
                    s.sMainPath = TestUtil.MainPath;
                    TestUtil.Get<ComboBox>(s, "comboBox_server").Text = server.BaseUrl;
                    TestUtil.Get<ComboBox>(s, "comboBox_mailServer").Text = server.BaseUrl;
                    TestUtil.Get<ComboBox>(s, "comboBox_userName").Text = "lisi";
                    TestUtil.Get<TextBox>(s, "textBox_password").Text = "123456";
                    TestUtil.Call(s, "button_ok_Click", s, EventArgs.Empty);
                };
                timer.Start();
                TestUtil.Call(f, "ToolStripMenuItem_relogin_Click", f, EventArgs.Empty);
                timer.Dispose();

                Assert.Contains("重新登录成功", boxes.All);
                Assert.Equal("李四", Form1.g_userName2);
                Assert.False(TestUtil.Get<Label>(f, "label_noconnect").Visible);
                Assert.Equal(todos, TestUtil.Get<ListView>(f, "listView1").Items.Count);
                Close(f, server);
            }
        }

        [Fact]
        public void MainWindowListsTodosMailAndNoticesWithCountsInTheTabs()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            int todos = Count(server, "todos.xml", t => Is(t, "user"));
            int mails = Count(server, "mails.xml", m => Is(m, "owner"));
            int unread = Count(server, "mails.xml", m => Is(m, "owner") && Is(m, "unread", "Y"));
            // Notices are counted without a filter, so every notice in notices.xml is expected for
            // zhangsan.
            int notices = Count(server, "notices.xml", n => true);
            using (Boxes boxes = new Boxes())
            {
                Form1 f = ShowMain(server, boxes);
                Assert.Equal(todos, TestUtil.Get<ListView>(f, "listView1").Items.Count);
                Assert.Equal(mails, TestUtil.Get<ListView>(f, "listView2").Items.Count);
                Assert.Equal(notices, TestUtil.Get<ListView>(f, "listView_tongzhi").Items.Count);
                Assert.Equal("待办事宜(" + todos + ")", TestUtil.Get<TabPage>(f, "tabPage_todo").Text);
                // The mail tab shows unread and total, e.g. 2 unread of 5 gives 邮件(未读:2/总数:5).
                Assert.Equal("邮件(未读:" + unread + "/总数:" + mails + ")", TestUtil.Get<TabPage>(f, "tabPage_mail").Text);
                Assert.False(TestUtil.Get<Label>(f, "label_noconnect").Visible);
                // No box about a failed check is shown when the server's check line is current.
                Assert.DoesNotContain("验证", boxes.All);
                Close(f, server);
            }
        }

        [Fact]
        public void TheTabsFollowTheUsersFunctions()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            string users = Path.Combine(server.DataDir, "users.xml");
            XDocument x = XDocument.Load(users);
            x.Root.Elements("user").First(u => Is(u, "name")).SetAttributeValue("functions", "todo,mail");
            x.Save(users);
            using (Boxes boxes = new Boxes())
            {
                Form1 f = ShowMain(server, boxes);
                Assert.Equal(new[] { "tabPage_todo", "tabPage_mail" },
                    TestUtil.Get<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(t => t.Name));
                // Without WinQ in the functions no WinQ is made; the address book tab stays in the
                // second tab control.
                Assert.Null(Form1.m_winQ);
                Assert.Equal(new[] { "tabPage_ad" },
                    TestUtil.Get<TabControl>(f, "tabControl2").TabPages.Cast<TabPage>().Select(t => t.Name));
                Close(f, server);
            }
        }

        [Fact]
        public void AServerCheckLineOfAnotherDateAndAStoppedServerAreRefused()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
            {
                Form1 f = ShowMain(server, boxes);
                string file = Path.Combine(TestUtil.MainPath, "zhangsan", "temp-todo.txt");
                // The first line is the server's check line for a date five days back; then a
                // count line and one to-do with seven fields split by §, written in GB2312.
                File.WriteAllText(file, OAServer.OAServer.ServerCheckLine(DateTime.Today.AddDays(-5)) +
                    "\n%DOCUMENT%COUNT%1\n2020-01-01 08:00§工作配合单§办理§李四§旧待办§普通§/weboa/common/todo.nsf/0/X?OpenDocument\n",
                    System.Text.Encoding.GetEncoding("GB2312"));
                // ProcessTodo is called directly with the file and a new alert form; the old check
                // line makes it add nothing and show a box containing 验证失败.
                TestUtil.Call(f, "ProcessTodo", new AlertForm3(), file, 0, 0);
                TestUtil.Pump();
                Assert.Empty(TestUtil.Get<ListView>(f, "listView1").Items);
                Assert.Contains("验证失败", boxes.All);

                server.Stop();
                // With the server stopped a refresh hides the lists and shows label_noconnect;
                // Close stops the server again.
                TestUtil.Call(f, "toolStripButton1_Click", f, EventArgs.Empty);
                Assert.True(TestUtil.Get<Label>(f, "label_noconnect").Visible);
                Assert.False(TestUtil.Get<TabControl>(f, "tabControl1").Visible);
                Close(f, server);
            }
        }

        [Fact]
        public void ANewTodoOnTheServerPopsTheAlertAtTheNextRefreshAndOpensFromIt()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            // zhangsan has no to-do at first: the one that comes is new all the same.
            XDocument todos = XDocument.Load(Path.Combine(server.DataDir, "todos.xml"));
            // All of zhangsan's to-dos are removed before log-in, so the one added below is the
            // only one, and it counts as new.
            todos.Root.Elements().Where(e => Is(e, "user")).Remove();
            todos.Save(Path.Combine(server.DataDir, "todos.xml"));
            string log = Ui.BrowserLog();
            using (Boxes boxes = new Boxes())
            {
                Form1 f = ShowMain(server, boxes);
                Assert.Empty(Application.OpenForms.OfType<AlertForm3>());
                // AddTodo returns the new document's unid, which is part of the address the alert
                // opens.
                string unid = server.AddTodo("zhangsan", "新到的测试待办", "李四");
                TestUtil.Call(f, "toolStripButton1_Click", f, EventArgs.Empty);
                TestUtil.Pump();

                AlertForm3 alert = Application.OpenForms.OfType<AlertForm3>().Single();
                Assert.Equal("提醒： 1 个新待办 ", alert.Text);
                // The title links sit one level down, in panels inside panel_items.
                LinkLabel[] links = alert.Controls.Find("panel_items", true)[0].Controls.Cast<Control>()
                    .SelectMany(p => p.Controls.OfType<LinkLabel>()).ToArray();
                Assert.Equal(new[] { "新到的测试待办" }, links.Select(l => l.Text));
                System.Drawing.Rectangle screen = Screen.PrimaryScreen.WorkingArea;
                // The alert sits 4 pixels from the working area's right edge, e.g. Right 1920 and
                // width 300 give Left 1616.
                Assert.Equal(screen.Right - alert.Width - 4, alert.Left);

                // The link is clicked through its handler with null event arguments.
                TestUtil.Call(alert, "link_title_LinkClicked", links[0], null);
                TestUtil.Pump();
                Assert.Equal(LoginRedirect(server) + "/weboa/common/todo.nsf/0/" + unid + "?OpenDocument", Ui.LoginPage());
                // Both opens since the log began are the log-in page: the home page that the main
                // window opens after ShowMain, then the to-do.
                Assert.Equal(new[] { Ui.LoginPageUrl, Ui.LoginPageUrl }, Ui.OpenedUrls(log, 2));
                alert.Dispose();
                Close(f, server);
            }
        }

        [Fact]
        public void TheHomePageATodoAMailANoticeAndTheMenusGoToTheBrowserThroughTheLoginPage()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            string log = Ui.BrowserLog();
            using (Boxes boxes = new Boxes())
            {
                Form1 f = ShowMain(server, boxes);
                ListView todo = TestUtil.Get<ListView>(f, "listView1");
                ListView mail = TestUtil.Get<ListView>(f, "listView2");
                ListView notice = TestUtil.Get<ListView>(f, "listView_tongzhi");
                // A mail whose fourth column holds "|" is one whose path is the part before the
                // "|", as the address checked below shows.
                ListViewItem bbs = mail.Items.Cast<ListViewItem>().First(i => i.SubItems[3].Text.Contains("|"));
                string login = LoginRedirect(server);
                // Each goes to the browser as the log-in page, which posts the password instead of putting it in the address.
                Assert.Equal(login + "/weboa/webpage.nsf", Ui.LoginPage());
                Open(f, "tabPage_todo", todo, todo.Items[0], "listView1_ItemActivate");
                // A to-do's path is its seventh column, and a notice's path is the item's Name.
                Assert.Equal(login + todo.Items[0].SubItems[6].Text, Ui.LoginPage());
                Open(f, "tabPage_mail", mail, bbs, "listView2_ItemActivate");
                Assert.Equal(login + bbs.SubItems[3].Text.Split('|')[0], Ui.LoginPage());
                Open(f, "tabPage_tongzhi", notice, notice.Items[0], "listView_tongzhi_ItemActivate");
                Assert.Equal(login + notice.Items[0].Name, Ui.LoginPage());
                // An extend-menu page of this server, and the new mail form of the quick "new" menu.
                ToolStripDropDownButton mainMenu = TestUtil.Get<ToolStripDropDownButton>(f, "mainMenu");
                ToolStripItem page = mainMenu.DropDownItems.Cast<ToolStripItem>().First(x => x.Text == "考勤制度");
                page.PerformClick();
                // An extend-menu item keeps its page path in Tag.
                Assert.Equal(login + page.Tag, Ui.LoginPage());
                ToolStripMenuItem newMenu = TestUtil.Get<ToolStripDropDownButton>(f, "createNew").DropDownItems.OfType<ToolStripMenuItem>().First(x => x.Text == "新建");
                newMenu.DropDownItems.Cast<ToolStripItem>().First(x => x.Text == "写邮件").PerformClick();
                // The new mail form uses the full server URL and the user's mail file
                // /mail/zhangsan.nsf.
                Assert.Equal(login + server.BaseUrl + "/mail/zhangsan.nsf/Memo?OpenForm", Ui.LoginPage());
                TestUtil.Pump();
                // Six opens, the home page plus the five above, are each the log-in page and never
                // the item address with the password.
                Assert.Equal(Enumerable.Repeat(Ui.LoginPageUrl, 6), Ui.OpenedUrls(log, 6));
                Close(f, server);
            }
        }

        [Fact]
        public void ClosingHidesToTheTrayAndExitSavesTheRecentContacts()
        {
            string winQ = Path.Combine(TestUtil.MainPath, "WinQ.xml");
            File.Delete(winQ);
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
            {
                Form1 f = ShowMain(server, boxes);
                // Closing only hides the window, so the form is not disposed and the tray icon
                // shows its balloon text.
                f.Close();
                TestUtil.Pump();
                Assert.False(f.IsDisposed);
                Assert.False(f.Visible);
                NotifyIcon tray = TestUtil.Get<NotifyIcon>(f, "notifyIcon1");
                Assert.True(tray.Visible);
                Assert.Equal("小秘书在后台运行", tray.BalloonTipText);

                // A recent contact is reported the way WinQ raises it, and exit writes it to
                // WinQ.xml with the server address in lower case.
                TestUtil.Call(f, "WinQ_OnRecentContactChange", null, new RecentContactChangeEventArgs("李四"));
                TestUtil.Call(f, "menu_exit_Click", f, EventArgs.Empty);
                TestUtil.Pump();
                XElement recent = XDocument.Load(winQ).Root.Elements("RecentContact").Single();
                Assert.Equal(server.BaseUrl.ToLower(), (string)recent.Attribute("server"));
                Assert.Equal("李四", recent.Value);
                Close(f, server);
            }
        }
    }
}
