using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace miniAlert.Tests
{
    public class AddressBookTests
    {
        [Fact]
        public void InitAddressBookShowsTheUsersDepartmentAndItsPeople()
        {
            // Department paths use a backslash, and 组织架构.xml lists each level as its own DEPT,
            // parent before child; 通讯录.xml groups people P under the department's full path, with
            // N, B, A and C written in that order.
            string dir = Path.Combine(TestUtil.MainPath, "AddressBook");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "组织架构.xml"),
                "<NAMES><DEPT>总部</DEPT><DEPT>总部\\办公室</DEPT><DEPT>总部\\财务部</DEPT></NAMES>", Encoding.UTF8);
            File.WriteAllText(Path.Combine(dir, "通讯录.xml"),
                "<NAMES><DEPT name=\"总部\\办公室\"><P><N>张三</N><B>办公室</B><A>8001</A><C>zhangsan</C></P>" +
                "<P><N>王五</N><B>办公室</B><A>8003</A><C>wangwu</C></P></DEPT>" +
                "<DEPT name=\"总部\\财务部\"><P><N>李四</N><B>财务部</B><A>8002</A><C>lisi</C></P></DEPT></NAMES>", Encoding.UTF8);
            // The department is a static and is set after the form is made, so InitAddressBook
            // reads it only when called below.
            Form1 f = TestUtil.NewForm1("http://127.0.0.1:1", "zhangsan");
            Form1.g_userCurrentDepartment = "总部\\办公室";

            f.InitAddressBook();

            TreeView tree = TestUtil.Get<TreeView>(f, "treeView1");
            // The node is found by its key, the full path, and its Text is the last part of the
            // path only, as the next assertion shows.
            TreeNode[] found = tree.Nodes.Find("总部\\办公室", true);
            Assert.Single(found);
            Assert.Equal("办公室", found[0].Text);
            // The tree is opened down to the user's department, so the parent node 总部 is expanded.
            Assert.True(found[0].Parent.IsExpanded);
            ListView ad = TestUtil.Get<ListView>(f, "listView_ad");
            // Only the two people of 总部\办公室 are listed, not 李四 of 财务部, and in file order;
            // SubItems[2] is the A element.
            Assert.Equal(2, ad.Items.Count);
            Assert.Equal("张三", ad.Items[0].Text);
            Assert.Equal("8001", ad.Items[0].SubItems[2].Text);
            f.Dispose();
        }

        // After log-in the address book is downloaded and the user's department listed; a department is listed
        // on click, the toolbar search finds people, the person menu copies them and mails them.
        [Fact]
        public void AddressBookFromDownloadToMailingAPerson()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            using (Boxes boxes = new Boxes())
            {
                Form1 f = Ui.LoggedIn(server, boxes);
                TreeView tree = TestUtil.Get<TreeView>(f, "treeView1");
                ListView ad = TestUtil.Get<ListView>(f, "listView_ad");
                // These are the sample server's data: the logged-in user zhangsan belongs to
                // 总公司\技术部, so that department's parent is expanded and its two people are listed.
                Assert.True(tree.Nodes.Find("总公司\\技术部", true)[0].Parent.IsExpanded);
                Assert.Equal(new[] { "张三|技术部|0755-86000101|zhangsan", "王五|技术部|0755-86000102|wangwu" }, Rows(ad));

                // A department is listed by the tree's AfterSelect handler, called here with a
                // mouse action as a click would raise it.
                TestUtil.Call(f, "treeView1_AfterSelect", tree,
                    new TreeViewEventArgs(tree.Nodes.Find("总公司\\市场部", true)[0], TreeViewAction.ByMouse));
                Assert.Equal(new[] { "李四", "赵六" }, Rows(ad).Select(x => x.Split('|')[0]));

                Assert.True(TestUtil.Get<ToolStripTextBox>(f, "toolStripTextBox1").Width >= 100);  // the search box shows
                // The search "wang" matches wangwu's account, so one row is left and the tab's
                // title becomes 搜索结果.
                Search(f, "wang");
                Assert.Equal(new[] { "王五|技术部|0755-86000102|wangwu" }, Rows(ad));
                Assert.Equal("搜索结果", TestUtil.Get<TabPage>(f, "tabPage_ad").Text);

                // "市场" matches the department 市场部, which gives 李四 and 赵六 for the menu steps below.
                Search(f, "市场");
                Ui.OpenMenu(f, "contextMenu_person", ad);
                Assert.False(TestUtil.Get<ToolStripMenuItem>(f, "menu_sendMailToPerson").Enabled);  // nothing selected
                ad.Items[0].Selected = ad.Items[1].Selected = true;
                TestUtil.Call(f, "menu_copyPersonData_Click", f, EventArgs.Empty);
                // Each selected person is copied as one line of tab-separated fields ended by
                // CRLF, in list order.
                Assert.Equal("李四\t市场部\t0755-86000201\tlisi\r\n赵六\t市场部\t0755-86000202\tzhaoliu\r\n", Clipboard.GetText());

                string sendTo = null;
                // The handler is set before the click that opens the MemoForm; it reads the
                // recipient box and closes the form, so the test goes on.
                Ui.OnDialog<MemoForm>(m => { sendTo = Ui.Box(m, "textBox_sendTo").Text; m.Close(); });
                TestUtil.Call(f, "menu_sendMailToPerson_Click", f, EventArgs.Empty);
                // The recipients are the names of both selected people, joined by a comma.
                Assert.Equal("李四,赵六", sendTo);
                f.Dispose();
            }
            server.Stop();
        }

        // The toolbar search matches names and accounts ignoring ASCII case and phone numbers (departments: the test above).
        [Fact]
        public void SearchMatchesNameAccountDepartmentOrNumber()
        {
            string dir = Path.Combine(TestUtil.MainPath, "AddressBook");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "通讯录.xml"),
                "<NAMES><DEPT name=\"总部\\财务部\"><P><N>李四</N><B>财务部</B><A>8002</A><C>LiSi</C></P>" +
                "<P><N>Mary</N><B>财务部</B><A>8105</A><C>mary</C></P></DEPT></NAMES>", Encoding.UTF8);
            Form1 f = TestUtil.NewForm1("http://127.0.0.1:1", "zhangsan");
            // Only 通讯录.xml is written for this test, and the functions static is set to "ad"
            // before searching.
            Form1.g_functions = "ad";
            ListView ad = TestUtil.Get<ListView>(f, "listView_ad");
            using (Boxes boxes = new Boxes())
            {
                Assert.Equal(new[] { "李四" }, Names(f, ad, "lisi"));
                Assert.Equal(new[] { "Mary" }, Names(f, ad, "MARY"));
                // "10" matches part of Mary's number 8105, so a number matches on any substring
                // and not only from its start.
                Assert.Equal(new[] { "Mary" }, Names(f, ad, "10"));
                // No box has been shown while the searches found people.
                Assert.Empty(boxes.Texts);
                Names(f, ad, "Mary's");
                // A search without a match shows one box with the text 没有结果.
                Assert.Equal(new[] { "没有结果" }, boxes.Texts);
            }
            f.Dispose();
        }

        // View a person: the browser gets the person page, through the server's log-in unless signed on by AD.
        [Fact]
        public void ViewPersonOpensThePersonPageThroughTheLogin()
        {
            string log = Ui.BrowserLog();
            Form1 f = TestUtil.NewForm1("http://oa.test", "zhangsan");
            // With an empty password, the log-in address below ends in Password=.
            Form1.g_password = "";
            Form1.g_functions = "ad";
            ListView ad = TestUtil.Get<ListView>(f, "listView_ad");
            // The list holds one selected row named 李四, added by hand; the menu is opened first so
            // that its items are set for that selection.
            ad.Items.Add("李四").Selected = true;
            Ui.OpenMenu(f, "contextMenu_person", ad);
            // The person's name goes into the path percent-encoded, and then each % is encoded
            // again as %25, so the name is encoded twice.
            string page = "/oanames.nsf/($VIMPeopleByLastName)/%25E6%259D%258E%25E5%259B%259B?OpenDocument";
            using (Boxes boxes = new Boxes())
            {
                Form1.g_adAuthendicated = false;
                TestUtil.Call(f, "menu_viewPersonDetail_Click", f, EventArgs.Empty);
                Assert.Equal("http://oa.test/names.nsf?Login&UserName=zhangsan&Password=&RedirectTo=" + page, Ui.LoginPage());
                Form1.g_adAuthendicated = true;
                TestUtil.Call(f, "menu_viewPersonDetail_Click", f, EventArgs.Empty);
                // The AD flag is a static shared with the other tests, so it is set back to false
                // once the second call is done.
                Form1.g_adAuthendicated = false;
                Assert.Empty(boxes.Texts);
            }
            // The browser log records two opens: the log-in page for the first call, then the
            // person's address itself when AD signed the user on.
            Assert.Equal(new[] { Ui.LoginPageUrl, "http://oa.test" + page }, Ui.OpenedUrls(log, 2));
            f.Dispose();
        }

        static void Search(Form1 f, string text)
        {
            TestUtil.Get<ToolStripTextBox>(f, "toolStripTextBox1").Text = text;
            // The search runs on Return in the box's KeyDown handler, not when the text changes.
            TestUtil.Call(f, "toolStripTextBox1_KeyDown", f, new KeyEventArgs(Keys.Return));
        }

        static string[] Names(Form1 f, ListView ad, string text)
        {
            Search(f, text);
            return Rows(ad).Select(x => x.Split('|')[0]).ToArray();
        }

        static string[] Rows(ListView lv)
        {
            // Each row joins all subitem texts, the first of them the item's own text, e.g.
            // "王五|技术部|0755-86000102|wangwu".
            return lv.Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }
    }
}
