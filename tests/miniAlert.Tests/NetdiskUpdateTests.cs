/*
 * Exercises the main form's net-disk tab, the multipart body written before an upload, and the
 * update check, against a test server, calling private handlers directly. Helpers create random
 * files in one temp folder per run, read stored net-disk posts back from posts.xml, and start a
 * WinForms Timer whose ticks answer the title prompt or press cancel while a handler pumps
 * messages. ExitGuard points Form1.g_mainPath at a fresh folder holding a stub update.exe and
 * refuses Application.Exit, so an update run can be observed without ending the test process. Its
 * Dispose puts the path back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace miniAlert.Tests
{
    // The net disk and the check for an update.
    public class NetdiskUpdateTests
    {
        /// <summary>
        /// A single folder shared by every test in the class; the GUID keeps it apart from other
        /// runs.
        /// </summary>
        static readonly string Temp = Path.Combine(Path.GetTempPath(), "netdisk-" + Guid.NewGuid().ToString("N"));

        static Form1 LoggedIn(OAServer.OAServer server)
        {
            Form1 f = Ui.NewForm1(server);
            IntPtr h = f.Handle;    // for the BeginInvoke of drag and drop
            return f;
        }

        static void OpenNetdiskTab(Form1 f)
        {
            TestUtil.Call(f, "tabControl1_Selected", TestUtil.Get<TabControl>(f, "tabControl1"),
                new TabControlEventArgs(TestUtil.Get<TabPage>(f, "tabPage_netdisk"), 0, TabControlAction.Selected));
        }

        static void Drop(Form1 f, params string[] files)
        {
            TestUtil.Call(f, "label_dragfile_DragDrop", TestUtil.Get<Label>(f, "label_dragfile"),
                new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link));
            // Lets queued messages run, so the work the drop started is finished before the test
            // checks its results.
            TestUtil.Pump();
        }

        static string NewFile(string name, int size)
        {
            Directory.CreateDirectory(Temp);
            byte[] data = new byte[size];
            // Seeding with the size makes the content repeatable, so two files of the same size
            // get the same bytes.
            new Random(size).NextBytes(data);
            File.WriteAllBytes(Path.Combine(Temp, name), data);
            return Path.Combine(Temp, name);
        }

        // The stored net-disk documents: Title, Category and the names of the files.
        static List<string[]> Netdisk(OAServer.OAServer server)
        {
            // Only posts of kind netdisk, in file order; the tests take the last ones as the
            // newest. First throws if a post lacks a Title or Category field.
            return XDocument.Load(Path.Combine(server.DataDir, "posts.xml")).Root.Elements("post").Where(p => (string)p.Attribute("kind") == "netdisk")
                .Select(p => new[] { "Title", "Category" }.Select(n => p.Elements("field").First(x => (string)x.Attribute("name") == n).Value)
                    .Concat(p.Elements("file").Select(x => (string)x.Attribute("name"))).ToArray()).ToList();
        }

        // Runs act on each tick of a WinForms timer while the code under test pumps messages.
        static Timer Every(Action act)
        {
            Timer t = new Timer();
            // Ticks come through the message loop, so act runs on the test's thread while a modal
            // dialog or a pumping handler is active, not alongside it.
            t.Interval = 30;
            t.Tick += delegate { act(); };
            t.Start();
            return t;
        }

        [Fact]
        public void NetdiskTabListsFoldersAndUploadsDroppedFilesWithTitleAndProgress()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = LoggedIn(server);
            string one = NewFile("报告一.txt", 300000);
            ComboBox folders = TestUtil.Get<ComboBox>(f, "comboBox_uploadFileType");
            RadioButton prompt = TestUtil.Get<RadioButton>(f, "radio_promptForTitle");
            using (Boxes boxes = new Boxes())
            using (Timer title = Every(() =>
            {
                // Setting DialogResult closes the visible modal prompt with the typed title.
                TextInputForm t = Application.OpenForms.OfType<TextInputForm>().FirstOrDefault(x => x.Visible);
                if (t != null) { t.textBox1.Text = "季度报告"; t.DialogResult = DialogResult.OK; }
            }))
            {
                OpenNetdiskTab(f);
                // Selecting the tab fills the folder list from the server.
                Assert.Equal(new[] { "我的文件", "工作文档", "个人资料" }, folders.Items.Cast<string>());
                folders.SelectedIndex = 1;
                prompt.Checked = true;
                Drop(f, one);
                // The bar ends at 100 once the upload is done.
                Assert.Equal(100, TestUtil.Get<ProgressBar>(f, "progress_uploadFile").Value);
                folders.SelectedIndex = 2;
                prompt.Checked = false;
                // Without the prompt, one drop of two files makes one post titled after the first
                // file, here b.bin, holding both files.
                Drop(f, NewFile("b.bin", 5000), NewFile("c.txt", 10));
                // One success message per drop, two drops in all.
                Assert.Equal(2, boxes.Texts.Count(s => s == "文件上传成功！"));
            }
            Assert.Equal(new[] { new[] { "季度报告", "工作文档", "报告一.txt" }, new[] { "b.bin", "个人资料", "b.bin", "c.txt" } },
                Netdisk(server).Skip(Netdisk(server).Count - 2));
            string unid = XDocument.Load(Path.Combine(server.DataDir, "posts.xml")).Root.Elements("post")
                .Last(p => p.Elements("file").Any(x => (string)x.Attribute("name") == "报告一.txt")).Attribute("unid").Value;
            // The stored copy under files, then the post's unid, matches the dropped file byte for
            // byte.
            Assert.Equal(File.ReadAllBytes(one), File.ReadAllBytes(Path.Combine(server.DataDir, "files", unid, "报告一.txt")));
            f.Dispose();
            server.Stop();
        }

        [Fact]
        public void UploadIsRefusedWithoutFolderAndStopsOnCancel()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = LoggedIn(server);
            // About 12 MB, so the upload lasts long enough for a tick to see progress strictly
            // between 0 and 100.
            string big = NewFile("big.bin", 12000000);
            int before = Netdisk(server).Count;
            ProgressBar progress = TestUtil.Get<ProgressBar>(f, "progress_uploadFile");
            using (Boxes boxes = new Boxes())
            {
                OpenNetdiskTab(f);
                Drop(f, big);
                // With no folder chosen, the drop is refused before anything is sent.
                Assert.Equal(new[] { "请先选择文件夹" }, boxes.Texts);
                TestUtil.Get<ComboBox>(f, "comboBox_uploadFileType").SelectedIndex = 0;
                using (Timer t = Every(() =>
                {
                    // Presses cancel only while the upload is under way; the handler gets null as
                    // sender.
                    if (progress.Value > 0 && progress.Value < 100)
                        TestUtil.Call(f, "button_cancelUpload_Click", null, EventArgs.Empty);
                }))
                    Drop(f, big);
                Assert.Equal("用户取消了操作", boxes.Texts.Last());
            }
            // The cancelled upload left no new post on the server.
            Assert.Equal(before, Netdisk(server).Count);
            File.Delete(big);
            f.Dispose();
            server.Stop();
        }

        // The embedded browser's pages go through its engine (stubs/webbrowser) to the browser stand-in: the tab posts
        // the log-in, the search, 网络硬盘首页 and 设置文件夹 go through the log-in redirect, a folder opens its view once
        // a page is open; an empty search is refused.
        [Fact]
        public void NetdiskPagesGoToTheBrowserAndEmptySearchIsRefused()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = LoggedIn(server);
            // Taken before the tab opens, so the addresses read back below are the ones this test
            // caused.
            string log = Ui.BrowserLog();
            using (Boxes boxes = new Boxes())
            {
                OpenNetdiskTab(f);
                // An empty search is refused with a message and opens nothing.
                TestUtil.Call(f, "button_uploadFileSearch_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "请输入要搜索的文字" }, boxes.Texts);
                TestUtil.Get<TextBox>(f, "textBox_uploadFileSearch").Text = "计划";
                TestUtil.Call(f, "button_uploadFileSearch_Click", null, EventArgs.Empty);
                TestUtil.Call(f, "button_refreshMyFile_Click", null, EventArgs.Empty);
                TestUtil.Call(f, "button_setCategory_Click", null, EventArgs.Empty);
                // Choosing a folder opens its category view, the RestrictToCategory address
                // expected below; the expected addresses are sorted ordinally, so the order they
                // opened in does not matter.
                TestUtil.Get<ComboBox>(f, "comboBox_uploadFileType").SelectedIndex = 1;
            }
            // The log-ins post their fields (the browser stand-in is given the address alone), none carries the password.
            Assert.Equal(new[] { "/mail/zhangsan.nsf/($NetdiskSearchView)?SearchView&Query=计划&SearchMax=250",
                "/mail/zhangsan.nsf/viewByCategory?OpenView&RestrictToCategory=工作文档", "/names.nsf?Login", "/names.nsf?Login", "/names.nsf?Login" },
                Ui.OpenedUrls(log, 5).Select(u => Uri.UnescapeDataString(u).Replace(server.BaseUrl, "")).OrderBy(u => u, StringComparer.Ordinal));
            f.Dispose();
            server.Stop();
        }

        [Fact]
        public void WriteTempPostDataWritesTheMultipartBodyAndRefusesAMissingFile()
        {
            // Created empty, then overwritten with known UTF-8 text, so the expected body is
            // exact.
            string file = NewFile("a.txt", 0);
            File.WriteAllBytes(file, Encoding.UTF8.GetBytes("内容"));
            GarvoTec.HttpTool http = new GarvoTec.HttpTool();
            // temppost.dat is written into this folder.
            http.sMainPath = Temp;
            // Each field becomes a form-data part with the fixed boundary, then the file part
            // named by the last argument, carrying the full path as filename and text/plain for a
            // .txt file, then the closing boundary.
            Assert.True(http.WriteTempPostData(new[] { "Title", "Category" }, new[] { "标题", "我的文件" }, new[] { file }, "%%File.1"));
            Assert.Equal("--renvono_fengexian\r\nContent-Disposition: form-data; name=\"Title\"\r\n\r\n标题\r\n" +
                "--renvono_fengexian\r\nContent-Disposition: form-data; name=\"Category\"\r\n\r\n我的文件\r\n" +
                "--renvono_fengexian\r\nContent-Disposition: form-data; name=\"%%File.1\" filename=\"" + file + "\"\r\n" +
                "Content-Type: text/plain\r\n\r\n内容\r\n--renvono_fengexian--\r\n",
                File.ReadAllText(Path.Combine(Temp, "temppost.dat"), Encoding.Default));
            using (Boxes boxes = new Boxes())
            {
                // The second path does not exist, so the call returns false and shows a message
                // naming it.
                Assert.False(http.WriteTempPostData(null, null, new[] { file, file + ".gone" }, "%%File.1"));
                Assert.Contains("无法访问要上传的附件： " + file + ".gone", boxes.All);
            }
            // The refusal left the temp file closed, so the next upload writes it.
            Assert.True(http.WriteTempPostData(new[] { "Title" }, new[] { "标题" }, null, "%%File.1"));
        }

        // The update checks run with the program folder moved to a fresh one whose update.exe only leaves a mark, and with a shown
        // form that refuses Application.Exit (Mono's Exit asks the open forms in turn and, at a refusal, stops before
        // closing anything or posting the quit message).
        sealed class ExitGuard : Form
        {
            /// <summary>
            /// How many Application.Exit calls this form refused; a finished update expects exactly
            /// one.
            /// </summary>
            public int Refused;
            public readonly string MainPath = Path.Combine(Temp, Guid.NewGuid().ToString("N"));

            public ExitGuard()
            {
                Directory.CreateDirectory(this.MainPath);
                // A shell script that creates a started file beside itself; chmod makes it
                // runnable, so this needs a Unix-like system.
                File.WriteAllText(Path.Combine(this.MainPath, "update.exe"), "#!/bin/sh\ntouch \"$(dirname \"$0\")/started\"\n");
                System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(this.MainPath, "update.exe")).WaitForExit();
                // Only exit calls are cancelled, so disposing the guard can still close it.
                this.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.ApplicationExitCall) { e.Cancel = true; this.Refused++; } };
                this.Show();
                // Redirects the program folder for the update code; Dispose restores it.
                Form1.g_mainPath = this.MainPath;
            }

            public bool Started()
            {
                // Waits up to 50 × 100 ms, five seconds, for the mark, since update.exe runs as a
                // separate process.
                for (int i = 0; i < 50 && !File.Exists(Path.Combine(this.MainPath, "started")); i++)
                    System.Threading.Thread.Sleep(100);
                return File.Exists(Path.Combine(this.MainPath, "started"));
            }

            public string[] Files(string sub)
            {
                string d = Path.Combine(this.MainPath, sub);
                // Sorted names, or an empty array when the folder is missing; an empty sub lists
                // the program folder itself.
                return Directory.Exists(d) ? Directory.GetFiles(d).Select(Path.GetFileName).OrderBy(x => x).ToArray() : new string[0];
            }

            protected override void Dispose(bool disposing)
            {
                Form1.g_mainPath = TestUtil.MainPath;
                base.Dispose(disposing);
            }
        }

        static void Offer(OAServer.OAServer server, string version, string path)
        {
            // Overwrites update.xml with one offered version and one file path on each call.
            new XElement("update", new XAttribute("version", version), new XElement("file", new XAttribute("path", path)))
                .Save(Path.Combine(server.DataDir, "update", "update.xml"));
        }

        static string Newer(Form1 f)
        {
            string v = (string)TestUtil.Call(f, "getVersion");
            // Raises the first character by one, so "1.0" becomes "2.0" as a version that counts
            // as newer.
            return (char)(v[0] + 1) + v.Substring(1);
        }

        [Fact]
        public void CheckUpdateDownloadsTheNewVersionStartsUpdateAndExits()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = LoggedIn(server);
            // The offered file is downloaded into the program folder's autoupdate subfolder.
            Offer(server, Newer(f), "/weboa/update/whatsnew.txt");
            using (ExitGuard guard = new ExitGuard())
            using (Boxes boxes = new Boxes())
            {
                TestUtil.Call(f, "menu_checkUpdate_Click", null, EventArgs.Empty);
                Assert.Equal(File.ReadAllBytes(Path.Combine(server.DataDir, "update", "whatsnew.txt")),
                    File.ReadAllBytes(Path.Combine(guard.MainPath, "autoupdate", "whatsnew.txt")));
                Assert.Contains("下载完成，按确定开始更新", boxes.All);
                Assert.True(guard.Started());
                // update.exe ran, and exit was then requested once and refused by the guard.
                Assert.Equal(1, guard.Refused);
            }
            f.Dispose();
            server.Stop();
        }

        [Fact]
        public void CheckUpdateOffersOnlyAGreaterVersion()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = LoggedIn(server);
            using (ExitGuard guard = new ExitGuard())
            using (Boxes boxes = new Boxes())
            {
                // The current version and then "0": neither is greater, so both give the
                // up-to-date message and nothing is downloaded.
                foreach (string offered in new[] { (string)TestUtil.Call(f, "getVersion"), "0" })
                {
                    Offer(server, offered, "/weboa/update/whatsnew.txt");
                    TestUtil.Call(f, "menu_checkUpdate_Click", null, EventArgs.Empty);
                }
                Assert.Equal(new[] { "已经是最新版本了。", "已经是最新版本了。" }, boxes.Texts);
                Assert.Empty(guard.Files("autoupdate"));
            }
            f.Dispose();
            server.Stop();
        }

        [Fact]
        public void AutomaticCheckRefusesAPathInAFileNameAndRetriesAfterAFailedFetch()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = LoggedIn(server);
            // The server gets a file whose name holds an encoded backslash, so that fetching the
            // offered path succeeds and only the client's check can stop it.
            File.Copy(Path.Combine(server.DataDir, "update", "whatsnew.txt"), Path.Combine(server.DataDir, "update", "..%5Cwhatsnew.txt"));
            using (ExitGuard guard = new ExitGuard())
            using (Boxes boxes = new Boxes())
            {
                Offer(server, Newer(f), "/weboa/update/..%5Cwhatsnew.txt");
                // The first tick turns down the name holding a path; the second, with no server at
                // that address, fails its fetch. Neither shows a message or writes a file.
                TestUtil.Call(f, "timer_autoUpdate_Tick", null, EventArgs.Empty);
                Form1.g_serverName = "http://127.0.0.1:1";
                TestUtil.Call(f, "timer_autoUpdate_Tick", null, EventArgs.Empty);
                Form1.g_serverName = server.BaseUrl;
                Assert.Empty(boxes.Texts);
                // Only the stub remains in the program folder; nothing was written beside it.
                Assert.Equal(new[] { "update.exe" }, guard.Files(""));

                Offer(server, Newer(f), "/weboa/update/whatsnew.txt");
                // After the failed tries, the next tick checks again and downloads.
                TestUtil.Call(f, "timer_autoUpdate_Tick", null, EventArgs.Empty);
                Assert.Equal(new[] { "whatsnew.txt" }, guard.Files("autoupdate"));
                // The automatic check shows its own message, not the one the menu check shows.
                Assert.Equal(new[] { "小秘书已经下载了最新的升级文件，请点击“确认”进行更新" }, boxes.Texts);
                Assert.True(guard.Started());
                Assert.Equal(1, guard.Refused);
            }
            f.Dispose();
            server.Stop();
        }
    }
}
