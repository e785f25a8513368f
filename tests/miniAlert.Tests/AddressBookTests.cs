using System.IO;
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
            string dir = Path.Combine(TestUtil.MainPath, "AddressBook");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "组织架构.xml"),
                "<NAMES><DEPT>总部</DEPT><DEPT>总部\\办公室</DEPT><DEPT>总部\\财务部</DEPT></NAMES>", Encoding.UTF8);
            File.WriteAllText(Path.Combine(dir, "通讯录.xml"),
                "<NAMES><DEPT name=\"总部\\办公室\"><P><N>张三</N><B>办公室</B><A>8001</A><C>zhangsan</C></P>" +
                "<P><N>王五</N><B>办公室</B><A>8003</A><C>wangwu</C></P></DEPT>" +
                "<DEPT name=\"总部\\财务部\"><P><N>李四</N><B>财务部</B><A>8002</A><C>lisi</C></P></DEPT></NAMES>", Encoding.UTF8);
            Form1 f = TestUtil.NewForm1("http://127.0.0.1:1", "zhangsan");
            Form1.g_userCurrentDepartment = "总部\\办公室";

            f.InitAddressBook();

            TreeView tree = TestUtil.Get<TreeView>(f, "treeView1");
            TreeNode[] found = tree.Nodes.Find("总部\\办公室", true);
            Assert.Single(found);
            Assert.Equal("办公室", found[0].Text);
            Assert.True(found[0].Parent.IsExpanded);
            ListView ad = TestUtil.Get<ListView>(f, "listView_ad");
            Assert.Equal(2, ad.Items.Count);
            Assert.Equal("张三", ad.Items[0].Text);
            Assert.Equal("8001", ad.Items[0].SubItems[2].Text);
            f.Dispose();
        }
    }
}
