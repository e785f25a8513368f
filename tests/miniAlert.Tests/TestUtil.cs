using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using miniAlert;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace miniAlert.Tests
{
    // Reflection helpers: the tests go through Form1's own (private) methods as the program joins them.
    static class TestUtil
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Call(object o, string name, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            try
            {
                return t.GetMethod(name, All).Invoke(o is Type ? null : o, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Get<T>(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            return (T)t.GetField(name, All).GetValue(o is Type ? null : o);
        }

        public static string MainPath
        {
            get { return Path.GetDirectoryName(typeof(Form1).Assembly.Location); }
        }

        // The statics that Program.Main and SettingForm's login set before Form1 is made.
        public static Form1 NewForm1(string server, string user)
        {
            Form1.g_mainPath = MainPath;
            Form1.g_serverName = server;
            Form1.g_mailServerName = server;
            Form1.g_userName = user;
            Form1.g_interval = 5;
            Form1.g_extendMenu = "";
            Form1.g_createList = Form1.g_createList ?? "";
            return new Form1();
        }

        // A fresh copy of the sample data, served by the OA server stand-in on a free port.
        public static OAServer.OAServer StartServer()
        {
            string data = Path.Combine(Path.GetTempPath(), "oa-test-" + Guid.NewGuid().ToString("N"));
            OAServer.OAServer.CopyDirectory(Path.Combine(MainPath, "..", "..", "..", "stubs", "server", "data"), data);
            System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            OAServer.OAServer server = new OAServer.OAServer(data, port);
            server.Start();
            return server;
        }

        // Logs in through SettingForm as a user would (server, mail server, user, password, 登录), which fills the
        // Form1 statics and writes config.ini. Returns the form's DialogResult; message boxes go to boxes.
        public static DialogResult Login(string server, string user, string password, Boxes boxes, bool autoLogin = false)
        {
            Form1.g_mainPath = MainPath;
            Form1.g_interval = 5;
            Form1.g_extendMenu = "";
            SettingForm f = new SettingForm();
            f.sMainPath = MainPath;
            f.Show();
            Get<ComboBox>(f, "comboBox_server").Text = server;
            Get<ComboBox>(f, "comboBox_mailServer").Text = server;
            Get<ComboBox>(f, "comboBox_userName").Text = user;
            Get<TextBox>(f, "textBox_password").Text = password;
            Get<CheckBox>(f, "checkBox1").Checked = autoLogin;
            Call(f, "button_ok_Click", f, EventArgs.Empty);
            Pump();
            DialogResult r = f.DialogResult;
            f.Dispose();
            return r;
        }

        public static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
        }

    // Closes every message box that code under test opens (under Mono a MessageBox is a modal form), answering
    // with the given result, and records its text.
    sealed class Boxes : IDisposable
    {
        public readonly System.Collections.Generic.List<string> Texts = new System.Collections.Generic.List<string>();
        readonly Timer timer = new Timer();

        public Boxes(DialogResult answer = DialogResult.OK)
        {
            this.timer.Interval = 50;
            this.timer.Tick += delegate
            {
                foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        this.Texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.DialogResult = answer;
                        f.Close();
                    }
                }
            };
            this.timer.Start();
        }

        public string All { get { return string.Join("\n", this.Texts); } }

        public void Dispose()
        {
            this.timer.Dispose();
        }
    }

    // Drives the program's modal dialogs from a WinForms timer, as a user would.
    static class Ui
    {
        // Logs in as zhangsan (without the IM function, so that no IM server is needed) and shows the main window.
        public static Form1 LoggedIn(OAServer.OAServer server, Boxes boxes)
        {
            string users = Path.Combine(server.DataDir, "users.xml");
            File.WriteAllText(users, File.ReadAllText(users).Replace(",WinQ\"", "\""));
            Assert.Equal(DialogResult.OK, TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes));
            Form1 f = new Form1();
            f.Show();
            // Form1_Shown (Init, the first refresh) ends by enabling timer_autoUpdate.
            for (int i = 0; i < 500 && !TestUtil.Get<Timer>(f, "timer_autoUpdate").Enabled; i++)
                TestUtil.Pump();
            return f;
        }

        // Logs in as zhangsan and makes Form1 (not shown) as Program.Main does after the log-in.
        public static Form1 NewForm1(OAServer.OAServer server)
        {
            using (Boxes boxes = new Boxes())
                Assert.True(TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes) == DialogResult.OK, boxes.All);
            return TestUtil.NewForm1(server.BaseUrl, "zhangsan");
        }

        // Points the browser stand-in (stubs/bin/xdg-open) at a new log, where it writes each URL it is given.
        public static string BrowserLog()
        {
            string log = Path.Combine(Path.GetTempPath(), "xdg-open-" + Guid.NewGuid().ToString("N") + ".log");
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            return log;
        }

        // The log's URLs once count of them are there (the stand-in runs in its own processes); then the stand-in
        // prints again instead of logging.
        public static string[] OpenedUrls(string log, int count)
        {
            for (int i = 0; i < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); i++)
                TestUtil.Pump();
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", null);
            return File.ReadAllLines(log);
        }

        // The log-in page that Form1.getLoginUrl wrote last, whose form the browser posts: its action and fields
        // as one address, "<server>/names.nsf?Login&UserName=..&Password=..&RedirectTo=<page>".
        public static string LoginPage()
        {
            string page = File.ReadAllText(Path.Combine(TestUtil.MainPath, "login.htm"));
            Assert.Contains("<form method=\"post\"", page);
            return string.Join("&", System.Text.RegularExpressions.Regex.Matches(page, "(?:action|name)=\"([^\"]*)\"(?: value=\"([^\"]*)\")?")
                .Cast<System.Text.RegularExpressions.Match>()
                .Select(m => System.Web.HttpUtility.HtmlDecode(m.Groups[1].Value) + (m.Groups[2].Success ? "=" + System.Web.HttpUtility.HtmlDecode(m.Groups[2].Value) : "")));
        }

        // The address of that page, as the browser is given it.
        public static string LoginPageUrl
        {
            get { return new Uri(Path.Combine(TestUtil.MainPath, "login.htm")).AbsoluteUri; }
        }

        public static TextBox Box(Form f, string name)
        {
            return TestUtil.Get<TextBox>(f, name);
        }

        // Opens a context menu on a control as a right click does (Mono sets its SourceControl, then Opening runs).
        public static void OpenMenu(Form1 f, string menu, Control c)
        {
            ContextMenuStrip m = TestUtil.Get<ContextMenuStrip>(f, menu);
            TestUtil.Call(m, "SetSourceControl", c);
            m.Show(c, System.Drawing.Point.Empty);
            m.Close();
        }

        // Runs act once on the first visible form of type T (e.g. one that ShowDialog opens next).
        public static Timer OnDialog<T>(Action<T> act) where T : Form
        {
            return When(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible), act);
        }

        // Answers the next ShowDialog of d (Mono's file dialog) with the given file, through its file-name box.
        public static void PickFile(FileDialog d, string file)
        {
            Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(d);
            When(() => field("form") is Form form && form.Visible ? d : null, x =>
            {
                ((ComboBox)field("fileNameComboBox")).Text = file;
                ((Button)field("openSaveButton")).PerformClick();
            });
        }

        public static Timer When<T>(Func<T> find, Action<T> act) where T : class
        {
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                T x = find();
                if (x == null)
                    return;
                t.Dispose();
                act(x);
            };
            t.Start();
            return t;
        }
    }
}
