/*
 * Drives the mail part of the client through its WinForms handlers against a test OA server, then
 * checks the message boxes Boxes captured and the server's mails.xml. Each test hands Ui.OnDialog
 * the steps for the mail window before calling the menu handler that opens that window. Select
 * marks list rows by their third column, the subject. Subjects reads one owner's subjects back
 * from disk, in file order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace miniAlert.Tests
{
    public class MailTests
    {
        // A new mail from the mail menu, with an attachment picked in the file dialog, is sent and arrives.
        [Fact]
        public void NewMailWithAttachmentArrivesAtTheServer()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            // The GUID keeps runs apart; only the file name, without its folder, is what the
            // server stores the attachment under, as the last check shows.
            string file = Path.Combine(Path.GetTempPath(), "周报-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "本周完成测试");
            using (Boxes boxes = new Boxes())
            {
                Form1 f = Ui.LoggedIn(server, boxes);
                // Given before the menu handler below, because that handler opens the mail window
                // these steps must act in.
                Ui.OnDialog<MemoForm>(m =>
                {
                    Ui.Box(m, "textBox_sendTo").Text = "李四";
                    Ui.Box(m, "textBox_title").Text = "周报";
                    Ui.PickFile(TestUtil.Get<OpenFileDialog>(m, "openFileDialog1"), file);
                    TestUtil.Call(m, "button_addAttachment_Click", m, EventArgs.Empty);
                    TestUtil.Call(m, "button_send_Click", m, EventArgs.Empty);
                });
                TestUtil.Call(f, "menu_createNewMail_Click", f, EventArgs.Empty);
                Assert.Contains("邮件发送成功！", boxes.Texts);
                f.Dispose();
            }
            // Single fails the test unless exactly one stored mail carries this subject.
            XElement mail = XDocument.Load(Path.Combine(server.DataDir, "mails.xml")).Root.Elements("mail")
                .Single(x => (string)x.Attribute("subject") == "周报");
            // The addressee typed as a display name is stored with the recipient's login as owner.
            Assert.Equal("lisi", (string)mail.Attribute("owner"));
            Assert.Contains("张三", mail.Value);  // the signature
            // The attachment is stored under files, then the mail's doc attribute, then the
            // original file name, with its text unchanged.
            Assert.Equal("本周完成测试", File.ReadAllText(Path.Combine(server.DataDir, "files", (string)mail.Attribute("doc"), Path.GetFileName(file))));
            server.Stop();
        }

        // A draft saved from a new mail (*.altavik) opens again through "open saved mail" with all its fields.
        [Fact]
        public void DraftSavedAndOpenedAgain()
        {
            // The slash forces a name mapping: the draft's file name has it replaced by an
            // underscore, which the expected path below mirrors.
            string title = "草稿/" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(TestUtil.MainPath, "暂存邮件", title.Replace('/', '_') + ".altavik");
            // Ordered like MemoTextBoxes followed by the one attachment; the empty copy field and
            // the two-line body check that empty and multi-line values survive the round trip.
            string[] fields = { "李四,王五", "", title, "第一行\r\n第二行", "/tmp/a.txt" };
            string[] opened = null;
            using (Boxes boxes = new Boxes())
            {
                // No server is started; saving a draft and opening it again work from the local
                // folder alone.
                Form1 f = TestUtil.NewForm1("http://127.0.0.1:1", "zhangsan");
                Ui.OnDialog<MemoForm>(m =>
                {
                    for (int i = 0; i < 4; i++)
                        Ui.Box(m, MemoTextBoxes[i]).Text = fields[i];
                    TestUtil.Get<ListBox>(m, "listBox_attachment").Items.Add(fields[4]);
                    TestUtil.Call(m, "button_save_Click", m, EventArgs.Empty);
                    m.Close();
                });
                TestUtil.Call(f, "menu_createNewMail_Click", f, EventArgs.Empty);
                Assert.Equal(new[] { "邮件已经暂存，以后可以打开暂存的邮件继续编辑。" }, boxes.Texts);

                // The file dialog is preset before the open-saved-mail handler reads it.
                Ui.PickFile(TestUtil.Get<OpenFileDialog>(f, "openFileDialog1"), file);
                Ui.OnDialog<MemoForm>(m =>
                {
                    opened = MemoTextBoxes.Select(x => Ui.Box(m, x).Text)
                        .Concat(TestUtil.Get<ListBox>(m, "listBox_attachment").Items.Cast<string>()).ToArray();
                    m.Close();
                });
                TestUtil.Call(f, "menu_openSavedMail_Click", f, EventArgs.Empty);
                f.Dispose();
            }
            File.Delete(file);
            // The comparison comes after the delete, so a failing assertion still leaves no draft
            // behind.
            Assert.Equal(fields, opened);
        }

        /// <summary>
        /// Field order of MemoForm's text boxes: the draft test pairs it index by index with its
        /// fields array, and the reply test reads only the first three.
        /// </summary>
        static readonly string[] MemoTextBoxes = { "textBox_sendTo", "textBox_copyTo", "textBox_title", "textBox_body" };

        // Reply to a mail (only a plain mail offers it) fills the addressee and the subject.
        [Fact]
        public void ReplyToAMailFillsAddresseeAndSubject()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            string[] got = null;
            using (Boxes boxes = new Boxes())
            {
                Form1 f = Ui.LoggedIn(server, boxes);
                ListView mails = TestUtil.Get<ListView>(f, "listView2");
                // Each selection is followed by opening the context menu before the reply item is
                // checked, since the item's state is read after the menu opens.
                Select(mails, "【论坛】服务器迁移讨论有新回复");
                Ui.OpenMenu(f, "contextMenu_reply", mails);
                Assert.False(TestUtil.Get<ToolStripMenuItem>(f, "menu_replyMail").Enabled);
                Select(mails, "下周客户拜访安排");
                Ui.OpenMenu(f, "contextMenu_reply", mails);
                Assert.True(TestUtil.Get<ToolStripMenuItem>(f, "menu_replyMail").Enabled);
                Ui.OnDialog<MemoForm>(m => { got = MemoTextBoxes.Take(3).Select(x => Ui.Box(m, x).Text).ToArray(); m.Close(); });
                TestUtil.Call(f, "menu_replyMail_Click", f, EventArgs.Empty);
                f.Dispose();
            }
            server.Stop();
            // Expected: the original sender as addressee, an empty copy field, and the subject
            // prefixed for a reply.
            Assert.Equal(new[] { "李四", "", "回复：下周客户拜访安排" }, got);
        }

        // Deleting more than twenty mails is refused; the selected ones (a plain mail and a forum notice, whose
        // URL goes on after the UNID) are deleted on the server after confirmation, and the list is refreshed.
        [Fact]
        public void DeleteMailsOnTheServer()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            // Sixteen added mails plus those already on the server make 21, as asserted below, one
            // over the limit of twenty.
            for (int i = 0; i < 16; i++)
                server.AddMail("zhangsan", "通知" + i, "李四", "");
            // Boxes is given Yes as the answer, so the deletion's confirmation goes ahead.
            using (Boxes boxes = new Boxes(DialogResult.Yes))
            {
                Form1 f = Ui.LoggedIn(server, boxes);
                ListView mails = TestUtil.Get<ListView>(f, "listView2");
                Select(mails, mails.Items.Cast<ListViewItem>().Select(x => x.SubItems[2].Text).ToArray());
                Ui.OpenMenu(f, "contextMenu_reply", mails);
                TestUtil.Call(f, "menu_deleteMailDoc_Click", f, EventArgs.Empty);
                Assert.Contains("每次最多删除二十个，您当前选择了21。请减少选择的数量。", boxes.Texts);
                // The refused attempt removed nothing on the server.
                Assert.Equal(21, Subjects(server).Length);
                Select(mails, "办公用品领取通知", "【论坛】服务器迁移讨论有新回复");
                TestUtil.Call(f, "menu_deleteMailDoc_Click", f, EventArgs.Empty);
                Assert.Contains("删除成功", boxes.Texts);
                // 21 rows less the 2 deleted; the list is fetched again after the deletion.
                Assert.Equal(19, mails.Items.Count);
                f.Dispose();
            }
            // The first three remaining subjects, in file order, show that exactly the two chosen
            // mails are gone.
            Assert.Equal(new[] { "下周客户拜访安排", "【点评】李四点评了您的工作日志", "【系统提醒】请及时填写本周工作日志" },
                Subjects(server).Take(3));
            server.Stop();
        }

        // Sending needs an addressee; a refusal by the server is shown and the mail stays open.
        [Fact]
        public void SendRefusedWithoutAddresseeOrByTheServer()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
            {
                TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes);
                MemoForm m = new MemoForm();
                m.Show();
                Ui.Box(m, "textBox_title").Text = "周报";
                // With an empty addressee the send stops before the server is asked; the second
                // send reaches the server, which cannot resolve the name.
                TestUtil.Call(m, "button_send_Click", m, EventArgs.Empty);
                Ui.Box(m, "textBox_sendTo").Text = "不存在的人";
                TestUtil.Call(m, "button_send_Click", m, EventArgs.Empty);
                Assert.Equal("请输入收件人", boxes.Texts[0]);
                Assert.StartsWith("发送失败。错误信息：", boxes.Texts[1]);
                Assert.Contains("找不到收件人", boxes.Texts[1]);
                // None means the window was not closed as done, so the user can still correct the
                // mail.
                Assert.Equal(DialogResult.None, m.DialogResult);
                m.Dispose();
            }
            server.Stop();
        }

        /// <summary>
        /// Assigns every row's selection, clearing rows not named, so each call replaces the
        /// previous selection.
        /// </summary>
        static void Select(ListView lv, params string[] subjects)
        {
            foreach (ListViewItem item in lv.Items)
                item.Selected = subjects.Contains(item.SubItems[2].Text);
        }

        /// <summary>
        /// Loads mails.xml afresh on each call, so it sees what the handlers changed on the server.
        /// </summary>
        static string[] Subjects(OAServer.OAServer server, string owner = "zhangsan")
        {
            return XDocument.Load(Path.Combine(server.DataDir, "mails.xml")).Root.Elements("mail")
                .Where(x => (string)x.Attribute("owner") == owner).Select(x => (string)x.Attribute("subject")).ToArray();
        }
    }
}
