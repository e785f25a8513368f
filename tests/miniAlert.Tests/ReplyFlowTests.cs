/*
 * Drives Form1's reply menu, its new-document menu and PeihedanForm against an OAServer started
 * for each test, then reads back what the server stored in posts.xml. Each dialog the code opens
 * is answered by a handler registered through When before the click that opens it, and that
 * handler finds its form among Application.OpenForms. MainWindow logs in and shows Form1, Reply
 * selects one row and fires one item of contextMenu_reply, and Posts and Field pick stored posts
 * by kind and fields by name. Message boxes are captured by Boxes and their texts are compared in
 * the order shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace miniAlert.Tests
{
    // Replies from contextMenu_reply, and a workflow document from the "new document" menu.
    public class ReplyFlowTests
    {
        // Runs act once on the first visible form of type T for which ready holds (a modal dialog of the code).
        static Timer When<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            // FirstOrDefault yields null while no matching form is visible, and that lookup is
            // handed to Ui.When with the action. The Timer is returned so a caller can dispose it
            // when the form is expected never to appear, as the BBS test does after its two
            // refused clicks.
            return Ui.When(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && ready(x)), act);
        }

        static void Click(Form f, string button)
        {
            TestUtil.Get<Button>(f, button).PerformClick();
        }

        // The reply dialog T gets text and is sent.
        static void Send<T>(string text) where T : Form
        {
            // Because ready always holds, the first visible T gets the text and is sent. Each call
            // comes before the Reply that opens the dialog, so the handler is already waiting when
            // the dialog appears.
            When<T>(x => true, d =>
            {
                TestUtil.Get<TextBox>(d, "textBox_content").Text = text;
                Click(d, "button_ok");
            });
        }

        static void Login(OAServer.OAServer server, Boxes boxes)
        {
            Assert.True(TestUtil.Login(server.BaseUrl, "zhangsan", "123456", boxes) == DialogResult.OK, boxes.All);
            // Clearing the captured texts drops the login's boxes, so the later assertions count
            // only the boxes of the steps under test.
            boxes.Texts.Clear();
        }

        // Logs in, shows the main window (Form1_Shown runs Init and refresh), without the IM client.
        static Form1 MainWindow(OAServer.OAServer server, Boxes boxes)
        {
            Login(server, boxes);
            // Removing WinQ from the function list keeps the IM client from starting. g_functions
            // is static, so the change also holds for every later Form1 in the same process.
            Form1.g_functions = Form1.g_functions.Replace("WinQ", "");
            Form1 f = TestUtil.NewForm1(server.BaseUrl, "zhangsan");
            f.Show();
            TestUtil.Pump();
            // Cleared again so that boxes raised while Shown loads the lists do not count.
            boxes.Texts.Clear();
            return f;
        }

        // A right-click on the row of list for which pick holds, then (after meanwhile) the item menu of contextMenu_reply.
        static void Reply(Form1 f, string list, Func<ListViewItem, bool> pick, string menu, Action meanwhile = null)
        {
            ListView lv = TestUtil.Get<ListView>(f, list);
            lv.SelectedItems.Clear();
            // Only the picked row stays selected for the item handler to act on. First throws when
            // no row matches, which fails the test at this point.
            lv.Items.Cast<ListViewItem>().First(pick).Selected = true;
            ContextMenuStrip cm = TestUtil.Get<ContextMenuStrip>(f, "contextMenu_reply");
            TestUtil.Call(cm, "SetSourceControl", lv);      // as Mono's Control.WndProc does on a right-click
            cm.Show(lv, 5, 5);
            ToolStripMenuItem item = TestUtil.Get<ToolStripMenuItem>(f, menu);
            // The assertion message is the menu item's name, so a failure shows which reply was
            // not offered for that row.
            Assert.True(item.Enabled, menu);
            // The menu is closed before the click, and meanwhile runs in between, so a test can
            // change the list after the item was found enabled.
            cm.Close();
            meanwhile?.Invoke();
            // PerformClick raises the item's handler directly, and Pump then lets queued UI work
            // and any result box finish before the caller asserts.
            item.PerformClick();
            TestUtil.Pump();
        }

        static XElement[] Posts(OAServer.OAServer server, string kind)
        {
            // posts.xml is loaded afresh on each call, so it reflects every request the server has
            // handled so far. kind separates reply, bbsreply, comment and flow posts.
            return XDocument.Load(server.DataDir + "/posts.xml").Root.Elements("post").Where(p => (string)p.Attribute("kind") == kind).ToArray();
        }

        static string Field(XElement post, string name)
        {
            // Returns the text of the first field whose name attribute matches, or null when the
            // post has no such field, which makes the Assert.Equal that follows fail.
            return post.Elements("field").Where(x => (string)x.Attribute("name") == name).Select(x => x.Value).FirstOrDefault();
        }

        /// <summary>
        /// Four replies go through three dialog kinds, and each must end with its own 回复成功！ box.
        /// posts.xml must then hold two reply posts in the order sent, one bbsreply and one
        /// comment, each pointing at its row's unid. The to-do reply also stores 王五 as CopyTo.
        /// </summary>
        [Fact]
        public void RepliesToAToDoAMailATopicAndACommentAreStored()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
            {
                Form1 f = MainWindow(server, boxes);
                Send<ReplyForm>("同意，请安排好工作交接");
                Reply(f, "listView1", x => x.SubItems[4].Text.Contains("王五的请假申请"), "menu_replyExtraIdea");
                Send<ReplyForm>("本周日志已填写");
                Reply(f, "listView2", x => x.Name == "[operation:zhihui]", "menu_replyExtraIdea");
                Send<ReplyBBSForm>("建议周末迁移");
                Reply(f, "listView2", x => x.Name == "[operation:bbs]", "menu_replyTopic");
                Send<ReplyForm>("谢谢点评");
                Reply(f, "listView2", x => x.Name == "[operation:dianping]", "menu_replyDianping");
                // The window is disposed before the texts are compared, so none of its work can
                // add a box after the check.
                f.Dispose();
                Assert.Equal(new[] { "回复成功！", "回复成功！", "回复成功！", "回复成功！" }, boxes.Texts.ToArray());
            }
            XElement[] replies = Posts(server, "reply");
            Assert.Equal("71862A6E314E5888215DC5E9F3DAB92E", (string)replies[0].Attribute("target"));
            Assert.Equal("同意，请安排好工作交接", Field(replies[0], "ExtraIdea"));
            Assert.Equal("王五", Field(replies[0], "CopyTo"));
            Assert.Equal("4D8BA4E5793AF661DC4E8935A851E732", (string)replies[1].Attribute("target"));
            Assert.Equal("本周日志已填写", Field(replies[1], "ExtraIdea"));
            XElement bbs = Posts(server, "bbsreply").Single();
            Assert.Equal("A05B95D027B23217859A2E5B6A032DD2", (string)bbs.Attribute("target"));
            Assert.Equal("回复：服务器迁移讨论有新回复", Field(bbs, "Subject"));
            Assert.Equal("建议周末迁移", Field(bbs, "Body"));
            XElement comment = Posts(server, "comment").Single();
            Assert.Equal("A070999CB3A315719B5B5F446AD5E97D", (string)comment.Attribute("target"));
            Assert.Equal("谢谢点评", Field(comment, "Comment"));
            server.Stop();
        }

        // menu_replyTopic opens ReplyBBSForm only for "BoardID=<4 digits>&MainTopicUNID=<unid>" at the end of the
        // mail's URL; a refusal of the server is shown and the dialog stays open for another try.
        [Fact]
        public void BbsReplyNeedsTheBoardIdPatternAndKeepsTheDialogOnTheServersRefusal()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            string file = server.DataDir + "/mails.xml";
            XDocument mails = XDocument.Load(file);
            XElement topic = mails.Root.Elements("mail").Single(x => (string)x.Attribute("operation") == "bbs");
            // The copy keeps every attribute of the original topic but gets a new unid, a
            // two-digit board and its own subject. The two-digit board cannot match the four-digit
            // BoardID pattern.
            XElement bad = new XElement(topic);
            bad.SetAttributeValue("unid", "5C0B1C2E7A9D4F0B8E6A1D2C3B4A5F60");
            bad.SetAttributeValue("board", "12");
            bad.SetAttributeValue("subject", "【论坛】旧版论坛的主题");
            mails.Root.Add(bad);
            topic.SetAttributeValue("topic", "0123456789ABCDEF0123456789ABCDEF");     // a topic deleted since
            mails.Save(file);
            bool stayed = false;
            using (Boxes boxes = new Boxes())
            {
                Form1 f = MainWindow(server, boxes);
                bool opened = false;
                // Registered before the two clicks that must not open the dialog. If either did
                // open it, the dialog would be closed and opened set. Disposing it afterwards
                // keeps it from catching the dialog that is expected later.
                Timer t = When<ReplyBBSForm>(x => true, d => { opened = true; d.Close(); });
                // This row's two-digit board fails the pattern, which gives the box
                // 抱歉，数据格式有误，不能回复主题.
                Reply(f, "listView2", x => x.SubItems[2].Text == "【论坛】旧版论坛的主题", "menu_replyTopic");
                // The list is refreshed while the menu is open, so no row is selected at the click.
                Reply(f, "listView2", x => x.Name == "[operation:bbs]", "menu_replyTopic", () => TestUtil.Call(f, "refresh", false));
                t.Dispose();
                Assert.False(opened);
                // The handler presses OK with some content and records whether the dialog is still
                // open with no DialogResult after the server's refusal. It then presses Cancel so
                // that the click returns.
                When<ReplyBBSForm>(x => true, d =>
                {
                    TestUtil.Get<TextBox>(d, "textBox_content").Text = "还在讨论吗？";
                    Click(d, "button_ok");
                    stayed = d.Visible && d.DialogResult == DialogResult.None;
                    Click(d, "button_cancel");
                });
                // The original topic row now points at a topic unknown to the server, so its reply
                // is refused with the ERROR_ text, the second box in the list.
                Reply(f, "listView2", x => x.SubItems[2].Text == "【论坛】服务器迁移讨论有新回复", "menu_replyTopic");
                f.Dispose();
                // Only two boxes appear, so a click made while no row is selected shows nothing.
                Assert.Equal(new[] { "抱歉，数据格式有误，不能回复主题", "ERROR_找不到论坛主题，可能已经被删除" }, boxes.Texts.ToArray());
            }
            Assert.True(stayed);
            // Neither the refused attempt nor the cancelled one may leave a bbsreply in the
            // server's data.
            Assert.Empty(Posts(server, "bbsreply"));
            server.Stop();
        }

        static bool Loaded(PeihedanForm d)
        {
            // comboBox_nextNode is filled once the flow information has been read, so a non-empty
            // list marks the form as ready for input.
            return TestUtil.Get<ComboBox>(d, "comboBox_nextNode").Items.Count > 0;
        }

        [Fact]
        public void AFlowOfTheCreateListIsDraftedWithRecipientsAndAnAttachmentAndStored()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            // The same name and contents are checked again under files/<unid> in the server's data
            // folder after the submit.
            string att = Path.Combine(Path.GetTempPath(), "方案.txt");
            File.WriteAllText(att, "附件内容");
            string sendTo = null, sendTo2 = null;
            using (Boxes boxes = new Boxes())
            {
                Form1 f = MainWindow(server, boxes);
                ContextMenuStrip menu = TestUtil.Get<ListView>(f, "listView_tongzhi").ContextMenuStrip;
                Assert.Contains(menu.Items.Cast<ToolStripItem>(), x => x.Text == "请假申请");
                // Inside this handler a first submit without a title must give 请输入标题. Then one
                // person is picked for 部门经理审批 and two for 指定处理人, a file is attached and the form
                // is submitted.
                When<PeihedanForm>(Loaded, d =>
                {
                    ComboBox step = TestUtil.Get<ComboBox>(d, "comboBox_nextNode");
                    Assert.Equal(new[] { "部门经理审批", "部门会签", "指定处理人" }, step.Items.Cast<string>().ToArray());
                    Click(d, "button_submit");          // no title yet
                    TestUtil.Get<TextBox>(d, "textBox_title").Text = "服务器迁移方案";
                    TestUtil.Get<TextBox>(d, "textBox_content").Text = "请审批附件中的迁移方案。" + Environment.NewLine + "周五前回复。";
                    // 部门经理审批 (SELECT_FROM_ADDBOOK, one person): the address-book picker.
                    When<SelectPersonForm2>(x => x.listView_ad.Items.Count > 0, p =>
                    {
                        // 王五 is chosen by its text, and after OK textBox_sendTo holds only that
                        // name, which is read right after the button click.
                        p.listView_ad.Items.Cast<ListViewItem>().First(x => x.Text == "王五").Selected = true;
                        Click(p, "button_ok");
                    });
                    Click(d, "button_selectPerson");
                    sendTo = TestUtil.Get<TextBox>(d, "textBox_sendTo").Text;
                    // 指定处理人 ("张三#李四#王五", several): the list picker.
                    step.SelectedIndex = 2;
                    When<ListSelectForm>(x => true, l =>
                    {
                        // Every row except 王五 is checked. For the members 张三#李四#王五 this leaves 张三
                        // and 李四, which textBox_sendTo shows as 张三,李四.
                        foreach (ListViewItem x in l.listView1.Items)
                            x.Checked = x.Text != "王五";
                        Click(l, "button_ok");
                    });
                    Click(d, "button_selectPerson");
                    sendTo2 = TestUtil.Get<TextBox>(d, "textBox_sendTo").Text;
                    // att is handed to openFileDialog1 before button_selectAtt opens it, so the
                    // click attaches that file.
                    Ui.PickFile(TestUtil.Get<OpenFileDialog>(d, "openFileDialog1"), att);
                    Click(d, "button_selectAtt");
                    Click(d, "button_submit");
                });
                // This click opens PeihedanForm, and the When handler registered above does all
                // the input once Loaded holds.
                menu.Items.Cast<ToolStripItem>().First(x => x.Text == "工作配合单").PerformClick();
                TestUtil.Pump();
                f.Dispose();
                Assert.Equal(new[] { "请输入标题", "发送成功！" }, boxes.Texts.ToArray());
            }
            Assert.Equal("王五", sendTo);
            Assert.Equal("张三,李四", sendTo2);
            XElement post = Posts(server, "flow").Single();
            Assert.Equal("服务器迁移方案", Field(post, "Title"));
            // SendTo holds the second pick, because the second selection replaced the first in
            // textBox_sendTo.
            Assert.Equal("张三,李四", Field(post, "SendTo"));
            Assert.Equal("指定处理人", Field(post, "NextNode"));
            Assert.Equal("工作配合单", Field(post, "FlowName"));
            // The line break between the two sentences is sent as <BR>. Contains leaves room for
            // any markup around the body.
            Assert.Contains("请审批附件中的迁移方案。<BR>周五前回复。", Field(post, "ContentBody"));
            // The attachment is stored in a folder named after the flow post's unid, with its
            // original file name.
            Assert.Equal("附件内容", File.ReadAllText(Path.Combine(server.DataDir, "files", (string)post.Attribute("unid"), "方案.txt")));
            server.Stop();
        }

        // PeihedanForm as menu_handleCreateNewDoc opens it, shown without waiting.
        static PeihedanForm Draft(string formUrl, string flowName)
        {
            // g_sUrl and g_sFlowName are set before Show, so they are in place when the form
            // loads.
            PeihedanForm d = new PeihedanForm { g_sUrl = formUrl, g_sFlowName = flowName };
            d.Show();
            TestUtil.Pump();
            return d;
        }

        // GetFlowInfo: the flow name, the steps and, per step, the recipients' keyword and whether several may be
        // picked come from the FlowInfo block; a form whose page has none cannot be submitted.
        [Fact]
        public void FlowInfoGivesTheStepsAndTheirRecipientsAndWithoutItNothingIsSubmitted()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
            {
                Login(server, boxes);
                string flows = Path.Combine(server.DataDir, "flows.xml");
                // Only the last flow's closing tag is followed by </flows>, and here that flow is
                // the 请假 one. It gains a third step with empty members that allows a single pick.
                File.WriteAllText(flows, File.ReadAllText(flows).Replace("</flow>\n</flows>", "<next name=\"归档\" members=\"\" multi=\"N\" /></flow>\n</flows>"));
                PeihedanForm d = Draft("/weboa/flow/qingjia.nsf/Qingjia?OpenForm", "请假");
                // The name given to Draft was 请假, and the FlowInfo block replaces it with 请假申请.
                Assert.Equal("请假申请", d.g_sFlowName);
                ComboBox step = TestUtil.Get<ComboBox>(d, "comboBox_nextNode");
                Assert.Equal(new[] { "部门经理审批", "部门备案", "归档" }, step.Items.Cast<string>().ToArray());
                // The first step lists its people joined by #, with a single pick. The second step
                // carries the SELECT_DEPARTMENT keyword instead.
                Assert.Equal("张三#李四", d.Members);
                Assert.False(d.AllowMulti);
                step.SelectedIndex = 1;
                Assert.Equal("SELECT_DEPARTMENT", d.Members);
                // A step without recipients: the button opens the (empty) list picker.
                step.SelectedIndex = 2;
                bool picked = false;
                When<ListSelectForm>(x => true, l => { picked = true; Click(l, "button_cancel"); });
                Click(d, "button_selectPerson");
                Assert.True(picked);
                // The body field name comes from the same page as the flow information.
                Assert.Equal("%%File.1", TestUtil.Get<string>(d, "sBodyField"));
                d.Dispose();
                Assert.Empty(boxes.Texts);

                // The server has no page for this form URL. The status label must end as
                // 错误：流程初始化失败, and after the failed load and the refused submit there must be three
                // boxes.
                d = Draft("/weboa/flow/nosuch.nsf/Form?OpenForm", "没有的流程");
                TestUtil.Get<TextBox>(d, "textBox_title").Text = "标题";
                Click(d, "button_submit");
                TestUtil.Pump();
                Assert.Equal("错误：流程初始化失败", TestUtil.Get<Label>(d, "label_initStatus").Text);
                d.Dispose();
                Assert.Equal(3, boxes.Texts.Count);
                Assert.StartsWith("错误：指定的内容或文件不存在", boxes.Texts[0]);
                Assert.StartsWith("无法获取流程初始化信息", boxes.Texts[1]);
                Assert.StartsWith("无法获取流程初始化信息", boxes.Texts[2]);
            }
            // Neither draft may have produced a flow post.
            Assert.Empty(Posts(server, "flow"));
            server.Stop();
        }

        // The server's "抱歉，文件交办过程中出现错误..." page is shown as plain lines, the form stays open for another try.
        [Fact]
        public void ServersRefusalOfAFlowDocumentIsShownAsPlainTextAndTheFormCanSubmitAgain()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
            {
                Login(server, boxes);
                PeihedanForm d = Draft("/weboa/flow/peihedan.nsf/Peihedan?OpenForm", "工作配合单");
                Assert.True(Loaded(d));
                TestUtil.Get<TextBox>(d, "textBox_title").Text = "季度计划";
                // 赵小明 is not a known recipient, so the server answers with its refusal page
                // instead of storing the document.
                TestUtil.Get<TextBox>(d, "textBox_sendTo").Text = "赵小明";
                Click(d, "button_submit");
                TestUtil.Pump();
                // The page arrives as a single box whose lines are joined by \n.
                Assert.Equal(new[] { "抱歉，文件交办过程中出现错误：\n找不到接收人“赵小明”" }, boxes.Texts.ToArray());
                // After the refusal the form stays open, with the submit button enabled again and
                // the status group hidden.
                Assert.True(d.Visible && TestUtil.Get<Button>(d, "button_submit").Enabled);
                Assert.False(TestUtil.Get<GroupBox>(d, "groupBox_status").Visible);
                d.Dispose();
            }
            Assert.Empty(Posts(server, "flow"));
            server.Stop();
        }
    }
}
