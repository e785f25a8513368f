using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace miniAlert.Tests
{
    // The schedule reminder (timer_alert_Tick, FindWindowEx, AlertForm2) and the updater (update.exe).
    public class ReminderUpdaterTests
    {
        // Logs zhangsan in and shows Form1, whose Shown (Init, refresh) loads the schedule and sets the title.
        static Form1 ShowMainWindow(OAServer.OAServer server, Boxes boxes)
        {
            Assert.True(TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes) == DialogResult.OK, boxes.All);
            Form1 f = TestUtil.NewForm1(server.BaseUrl, "zhangsan");
            f.Show();
            TestUtil.Pump();
            return f;
        }

        // Runs timer_alert_Tick twice, as timer_alert does, and returns the open reminders' texts (sorted).
        static string[] TickTwice(Form1 f)
        {
            Timer timer = TestUtil.Get<Timer>(f, "timer_alert");
            for (int i = 0; i < 2; i++)
            {
                TestUtil.Call(f, "timer_alert_Tick", timer, EventArgs.Empty);
                TestUtil.Pump();
            }
            return Application.OpenForms.OfType<AlertForm2>()
                .Select(a => TestUtil.Get<Label>(a, "label1").Text + "|" + TestUtil.Get<TextBox>(a, "textBox1").Text)
                .OrderBy(s => s).ToArray();
        }

        // Closes what a test leaves open, the main window last (its title would hold update.exe back).
        static void CloseAll(Form1 f, OAServer.OAServer server)
        {
            foreach (AlertForm2 a in Application.OpenForms.OfType<AlertForm2>().ToArray())
                a.Dispose();
            if (f != null)
                f.Dispose();
            server.Stop();
        }

        // The sample schedule has zhangsan's call today at 23:59, alerted one day before; two more are added, one alerted
        // (3 days before tomorrow 08:00) and one not yet (10 minutes before the day after tomorrow 09:00).
        [Fact]
        public void EachPassedAlertGetsItsOwnReminderAndAFutureOneNone()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            string file = Path.Combine(server.DataDir, "schedule.xml");
            File.WriteAllText(file, File.ReadAllText(file).Replace("</schedule>",
                "<entry unid=\"0A1B2C3D4E5F60718293A4B5C6D7E8F9\" owner=\"zhangsan\" date=\"@today+1\" start=\"08:00\" end=\"\" type=\"会议\" related=\"\" alert=\"popup|3|day\" periodic=\"\" status=\"0\">季度评审</entry>" +
                "<entry unid=\"F9E8D7C6B5A4938271605F4E3D2C1B0A\" owner=\"zhangsan\" date=\"@today+2\" start=\"09:00\" end=\"\" type=\"会议\" related=\"\" alert=\"popup|10|minute\" periodic=\"\" status=\"0\">培训</entry></schedule>"));
            Form1 f = null;
            try
            {
                using (Boxes boxes = new Boxes())
                {
                    f = ShowMainWindow(server, boxes);
                    Assert.Equal(new[] { "开始时间：08:00|季度评审", "开始时间：23:59|与客户的电话会议" }, TickTwice(f));
                    Assert.DoesNotContain("到时提醒", boxes.All);
                }
            }
            finally
            {
                CloseAll(f, server);
            }
        }

        // A folder holding update.exe and libuser32.so, an old whatsnew.txt and an old miniAlert.exe; the new
        // miniAlert.exe in autoupdate is a script that notes it was started.
        static string UpdaterFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "update-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "autoupdate"));
            File.Copy(Path.Combine(TestUtil.MainPath, "update.exe"), Path.Combine(dir, "update.exe"));
            File.Copy(Path.Combine(TestUtil.MainPath, "..", "..", "..", "bin", "libuser32.so"), Path.Combine(dir, "libuser32.so"));
            File.WriteAllText(Path.Combine(dir, "whatsnew.txt"), "old");
            File.WriteAllText(Path.Combine(dir, "miniAlert.exe"), "#!/bin/sh\n");
            File.WriteAllText(Path.Combine(dir, "autoupdate", "whatsnew.txt"), "new");
            string script = Path.Combine(dir, "autoupdate", "miniAlert.exe");
            File.WriteAllText(script, "#!/bin/sh\necho started > \"$(dirname \"$0\")/started.txt\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            return dir;
        }

        // Runs update.Program.Main from the copy in dir (it works in its own folder), answering as a user: at a
        // "still running" box the user quits miniAlert (its windows titled "小秘书 (" close) and answers Retry
        // (Cancel after 5 boxes), other boxes OK, update.Form1 by clicking 确定 or 取消. Returns the texts shown.
        static List<string> RunUpdater(string dir, bool confirm)
        {
            List<string> texts = new List<string>();
            Assembly update = Assembly.LoadFile(Path.Combine(dir, "update.exe"));
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in new ArrayList(Application.OpenForms))
                {
                    if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                    {
                        string s = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        texts.Add(s);
                        foreach (Form main in new ArrayList(Application.OpenForms))
                            if (main.Text.StartsWith("小秘书 ("))
                                main.Dispose();
                        f.DialogResult = !s.Contains("还在运行") ? DialogResult.OK : texts.Count < 5 ? DialogResult.Retry : DialogResult.Cancel;
                        f.Close();
                    }
                    else if (f.GetType().FullName == "update.Form1" && f.Visible)
                    {
                        texts.Add(f.Text);
                        (confirm ? f.AcceptButton : f.CancelButton).PerformClick();
                    }
                }
            };
            timer.Start();
            try
            {
                TestUtil.Call(update.GetType("update.Program"), "Main");
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }

        static bool Started(string dir, int tenths)
        {
            string marker = Path.Combine(dir, "started.txt");
            for (int i = 0; i < tenths && !File.Exists(marker); i++)
                System.Threading.Thread.Sleep(100);
            return File.Exists(marker);
        }

        [Fact]
        public void UpdaterWaitsForTheMainWindowThenMovesTheFilesAndStartsMiniAlert()
        {
            string dir = UpdaterFolder();
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f;
            using (Boxes boxes = new Boxes())
                f = ShowMainWindow(server, boxes);
            List<string> texts = RunUpdater(dir, true);
            CloseAll(f, server);
            Assert.True(texts.Count >= 2 && texts[0].Contains("还在运行") && texts[texts.Count - 1] == "小秘书更新", string.Join("\n", texts));
            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "whatsnew.txt")));
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "autoupdate")));
            Assert.True(Started(dir, 100), "miniAlert.exe was not started");
        }

        [Fact]
        public void UpdaterStartsNothingWhenCancelledOrWithoutUpdateFolder()
        {
            string dir = UpdaterFolder();
            List<string> texts = RunUpdater(dir, false);
            Assert.Equal(new[] { "小秘书更新" }, texts);
            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "whatsnew.txt")));

            Directory.Delete(Path.Combine(dir, "autoupdate"));
            texts = RunUpdater(dir, true);
            Assert.Equal(new[] { "错误：没有找到可供更新的文件" }, texts);
            Assert.False(Started(dir, 20), "miniAlert.exe was started");
        }
    }
}
