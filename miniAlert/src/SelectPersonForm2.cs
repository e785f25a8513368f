/*
 * Lets the user pick people from a downloaded address book and keep a list of the chosen names. A
 * caller sets selectedPersons and multiSelect before showing the form, because Load reads them
 * once: it seeds listBox1 from the comma list, then InitAddressBook loads the two XML files and
 * builds the department tree. Selecting a tree node fills listView_ad through ShowDepartment. The
 * add and remove handlers move names between listView_ad and listBox1, skipping duplicates. The
 * static SelectPersons runs the dialog and joins listBox1 back into one comma-separated string.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace miniAlert
{
    public partial class SelectPersonForm2 : Form
    {
        /// <summary>
        /// Read only in Load. Later changes do not reach the list, and the result is built from
        /// listBox1, not from this field.
        /// </summary>
        public string selectedPersons;          //已经选择的人员，逗号分隔，打开时预先放入listBox1
        /// <summary>
        /// Load copies this into listView_ad.MultiSelect, and the add and OK handlers branch on it,
        /// so it must be set before the form is shown.
        /// </summary>
        public bool multiSelect;                //是否允许选择多个人员
        private CommonTools commonTools;
        /// <summary>
        /// Stays null when a file is missing or loading fails, and ShowDepartment then only clears
        /// the person list.
        /// </summary>
        private XmlDocument xmlAddressBook;     //通讯录.xml

        public SelectPersonForm2()
        {
            selectedPersons = "";
            multiSelect = true;
            commonTools = new CommonTools();
            xmlAddressBook = null;
            InitializeComponent();
        }

        private void SelectPersonForm2_Load(object sender, EventArgs e)
        {
            int i;
            string sName;
            string[] arrPersons;

            label_status.Text = "";
            listView_ad.MultiSelect = multiSelect;
            if (!multiSelect)
            {
                this.Text = "选择人员（只能选择一人）";
            }

            //把已经选择的人员放进列表
            if (selectedPersons != null && selectedPersons != "")
            {
                // Names are trimmed, and blanks and repeats are skipped, so "Li, Wang,,Li" gives
                // Li and Wang; in single-select mode only the first non-empty name is kept.
                arrPersons = selectedPersons.Split(',');
                for (i = 0; i < arrPersons.Length; i++)
                {
                    sName = arrPersons[i].Trim();
                    if (sName != "" && !listBox1.Items.Contains(sName))
                    {
                        listBox1.Items.Add(sName);
                        if (!multiSelect)
                            break;
                    }
                }
            }

            InitAddressBook();
        }

        //打开选择人员窗口，返回逗号分隔的人员；取消时返回原来的 sSelected
        internal static string SelectPersons(string sSelected)
        {
            int i;
            // Starts as the input so a cancelled dialog returns it unchanged.
            string sResult = sSelected;

            SelectPersonForm2 selectPersonForm = new SelectPersonForm2();
            selectPersonForm.selectedPersons = sSelected;
            // Always multi-select here, so the OK branch keeps whatever listBox1 holds.
            selectPersonForm.multiSelect = true;
            if (selectPersonForm.ShowDialog() == DialogResult.OK)
            {
                sResult = "";
                // Items Li and Wang build "Li,Wang," and the trailing comma is cut to "Li,Wang";
                // an empty list returns "".
                for (i = 0; i < selectPersonForm.listBox1.Items.Count; i++)
                {
                    sResult += selectPersonForm.listBox1.Items[i].ToString() + ",";
                }
                if (sResult != "")
                    sResult = sResult.Substring(0, sResult.Length - 1);
            }
            // A form shown with ShowDialog is hidden, not disposed, on close, so it is disposed
            // here after listBox1 has been read.
            selectPersonForm.Dispose();
            return sResult;
        }

        //读取组织架构.xml生成部门树，读取通讯录.xml，然后显示当前用户所在部门的人员
        private void InitAddressBook()
        {
            int i;
            string sLink;
            string sPath = Form1.g_mainPath + "\\AddressBook\\";
            TreeNode nodeCurrent = null;

            // Both files are needed; otherwise the tree stays empty and only the status text
            // explains why.
            if (!File.Exists(sPath + "组织架构.xml") || !File.Exists(sPath + "通讯录.xml"))
            {
                label_status.Text = "没有找到通讯录，请先在主窗口的通讯录中下载";
                return;
            }

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(sPath + "组织架构.xml");

                xmlAddressBook = new XmlDocument();
                xmlAddressBook.XmlResolver = null;
                xmlAddressBook.Load(sPath + "通讯录.xml");

                // Each DEPT element's text is handed to Form1.AddTreeNode; the node whose text
                // equals Form1.g_userCurrentDepartment is remembered, and if several match, the
                // last one wins.
                XmlNodeList nodelist = xmlDoc.SelectNodes("/NAMES/DEPT");
                treeView1.BeginUpdate();
                for (i = 0; i < nodelist.Count; i++)
                {
                    sLink = nodelist[i].InnerText;
                    TreeNode mynode = Form1.AddTreeNode(treeView1, sLink);
                    if (sLink == Form1.g_userCurrentDepartment)
                    {
                        nodeCurrent = mynode;
                    }
                }
                treeView1.EndUpdate();
            }
            catch (Exception ex)
            {
                // Reset so ShowDepartment never works on a partly loaded document.
                xmlAddressBook = null;
                commonTools.msgbox("读取通讯录出错：\n\n" + ex.Message);
                return;
            }

            //选中当前用户所在的部门，AfterSelect会显示该部门的人员
            if (nodeCurrent != null)
            {
                treeView1.SelectedNode = nodeCurrent;
                // EnsureVisible expands the parents and scrolls so the selected department shows.
                nodeCurrent.EnsureVisible();
            }
        }

        //显示指定部门的人员：姓名，然后是另外三项
        private void ShowDepartment(string sDName)
        {
            int i, j;
            ListViewItem li;

            // Cleared first so a missing address book leaves an empty list; the status label is
            // not updated in that case.
            listView_ad.Items.Clear();
            if (xmlAddressBook == null)
                return;

            XmlNodeList deptlist = xmlAddressBook.SelectNodes("/NAMES/DEPT");
            listView_ad.BeginUpdate();
            for (i = 0; i < deptlist.Count; i++)
            {
                // Matched by exact string comparison with the tree node's FullPath, so the name
                // attribute must hold the same path text; every DEPT with that name adds its
                // people.
                if (deptlist[i].Attributes["name"] == null || deptlist[i].Attributes["name"].Value != sDName)
                    continue;

                XmlNodeList nodelist = deptlist[i].SelectNodes("P");
                for (j = 0; j < nodelist.Count; j++)
                {
                    // The first four child nodes of each P fill the columns in order; the first is
                    // the name that AddSelectedPersons copies into listBox1.
                    li = new ListViewItem(nodelist[j].ChildNodes[0].InnerText);
                    li.SubItems.Add(nodelist[j].ChildNodes[1].InnerText);
                    li.SubItems.Add(nodelist[j].ChildNodes[2].InnerText);
                    li.SubItems.Add(nodelist[j].ChildNodes[3].InnerText);
                    listView_ad.Items.Add(li);
                }
            }
            listView_ad.EndUpdate();
            // Counts every row added, for example "Sales：12 人".
            label_status.Text = sDName + "：" + listView_ad.Items.Count.ToString() + " 人";
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // FullPath joins the texts from the root down with the tree's PathSeparator.
            ShowDepartment(e.Node.FullPath);
        }

        //把人员列表中选中的人加入已选择列表
        private void AddSelectedPersons()
        {
            int i;
            string sName;

            if (listView_ad.SelectedItems.Count == 0)
            {
                commonTools.msgbox("请先在人员列表中选择人员", "", "info");
                return;
            }
            // Clearing first leaves at most one name in single-select mode.
            if (!multiSelect)
            {
                listBox1.Items.Clear();
            }
            // Names are compared as exact strings, so the same name is never listed twice.
            for (i = 0; i < listView_ad.SelectedItems.Count; i++)
            {
                sName = listView_ad.SelectedItems[i].Text;
                if (!listBox1.Items.Contains(sName))
                {
                    listBox1.Items.Add(sName);
                }
                if (!multiSelect)
                    break;
            }
        }

        //从已选择列表中删除选中的人
        private void RemoveSelectedPersons()
        {
            int i;
            int[] arrIndex;

            if (listBox1.SelectedIndices.Count == 0)
            {
                commonTools.msgbox("请先在已选择的列表中选择要删除的人员", "", "info");
                return;
            }
            // The indices are copied because removing items changes SelectedIndices. Removing from
            // last to first keeps the lower indices valid: with 1 and 3 selected, 3 goes first,
            // then 1.
            arrIndex = new int[listBox1.SelectedIndices.Count];
            listBox1.SelectedIndices.CopyTo(arrIndex, 0);
            for (i = arrIndex.Length - 1; i >= 0; i--)
            {
                listBox1.Items.RemoveAt(arrIndex[i]);
            }
        }

        private void button_add_Click(object sender, EventArgs e)
        {
            AddSelectedPersons();
        }

        private void listView_ad_ItemActivate(object sender, EventArgs e)
        {
            AddSelectedPersons();
        }

        private void button_remove_Click(object sender, EventArgs e)
        {
            RemoveSelectedPersons();
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with nothing selected does nothing instead of showing the prompt.
            if (listBox1.SelectedIndices.Count > 0)
                RemoveSelectedPersons();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            //单选时调用者读取listView_ad中选中的人
            if (!multiSelect)
            {
                // In single-select mode the current list-view selection replaces listBox1, even if
                // listBox1 already held a name.
                if (listView_ad.SelectedItems.Count == 0)
                {
                    commonTools.msgbox("请在人员列表中选择一个人员", "", "info");
                    return;
                }
                listBox1.Items.Clear();
                listBox1.Items.Add(listView_ad.SelectedItems[0].Text);
            }
            // Setting DialogResult on a modal form closes it and returns this value from
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
