/*
 * A WinForms window for drafting a work-coordination form with a title, body, attachments,
 * comments, a next workflow step and recipients, then posting it to a server. When the window
 * loads, it builds two URLs from g_sUrl and queues GetFlowInfo. GetFlowInfo fetches the flow data
 * embedded in a server page, fills the next-step list and captures sBodyField. Only then is panel1
 * enabled for input. Choosing a step sets Members and AllowMulti, which drive the recipient
 * picker. Submitting validates the input, writes a temporary post file through xHttp, posts it and
 * reports the result by matching text in the server reply.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;



namespace miniAlert
{
    /// <summary>
    /// The editable controls sit in panel1, which starts disabled. The window depends on shared
    /// state in Form1 for the server name, the user name, the password and the local paths.
    /// </summary>
    public class PeihedanForm : Form
    {
        /// <summary>
        /// Holds the parsed FlowData XML. It stays null until GetFlowInfo succeeds, and
        /// comboBox_nextNode_SelectedIndexChanged relies on that null to ignore selection changes
        /// made before it is loaded.
        /// </summary>
        private System.Xml.XmlDocument nextNodeXmlDoc = null;
        /// <summary>
        /// Holds the "%%File." token cut from the flow page. handleSubmit refuses to send while it
        /// is empty, so a failed initialisation blocks submission.
        /// </summary>
        private string sBodyField = "";

        private CommonTools commonTools = null;
        private GarvoTec.HttpTool xHttp = null;

        /// <summary>
        /// These two fields are set from the chosen next step. Members is a keyword or a
        /// '#'-separated list that selects how button_selectPerson_Click offers recipients, and
        /// AllowMulti says whether more than one recipient may be picked.
        /// </summary>
        public bool AllowMulti = false;
        public string Members = "";
        public string g_sFlowName = "";
        /// <summary>
        /// g_sUrl is the form URL supplied by the caller. Load rewrites it into the post target and
        /// derives g_sUrl2 from it, which is the page GetFlowInfo reads.
        /// </summary>
        public string g_sUrl = "";
        public string g_sUrl2 = "";

        /// <summary>
        /// The helpers are created before InitializeComponent, so they already exist when any
        /// designer-wired handler runs.
        /// </summary>
        public PeihedanForm()
        {
            xHttp = new GarvoTec.HttpTool();
            commonTools = new CommonTools();

            sBodyField = "";

            InitializeComponent();
        }

        /// <summary>
        /// Adds the chosen files to two combo boxes that are kept in step by index. Hidden
        /// comboBox2 holds the full paths and comboBox1 shows the names. The duplicate check looks
        /// at full paths only, so choosing the same file again is skipped and both lists stay
        /// aligned.
        /// </summary>
        private void button_selectAtt_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = "【提示】用鼠标拖动可以一次选择多个文件";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                int i = 0;
                int p = 0;
                string sTemp = "";
                string[] sFileName;
                sFileName = openFileDialog1.FileNames;
                for (i = 0; i < sFileName.Length; i++)
                {
                    if (comboBox2.FindStringExact(sFileName[i]) == -1)
                    {
                        comboBox2.Items.Add(sFileName[i]);
                        // The display name is cut from the last backslash onward, so it keeps that
                        // separator. For example, "C:\a\b.doc" shows as "\b.doc", and a path
                        // without a backslash is shown whole.
                        p = sFileName[i].LastIndexOf('\\');
                        if (p != -1)
                            sTemp = sFileName[i].Substring(p);
                        else
                            sTemp = sFileName[i];
                        comboBox1.Items.Add(sTemp);
                    }
                }
                if (comboBox1.Items.Count > 0)
                {
                    comboBox1.SelectedIndex = 0;
                    label_attachment.Text = "选择了 " + comboBox1.Items.Count.ToString() + " 个附件";
                }
                else
                {
                    label_attachment.Text = "没有选择附件";
                }
            }
        }

        /// <summary>
        /// Removes the selected attachment from both combo boxes at the same index, which keeps the
        /// name and path lists paired. It then picks a neighbouring item.
        /// </summary>
        private void button_deleteAtt_Click(object sender, EventArgs e)
        {
            int iAttIndex;

            if (comboBox1.Items.Count > 0 && comboBox1.SelectedIndex != -1)
            {
                iAttIndex = comboBox1.SelectedIndex;
                comboBox1.Items.RemoveAt(iAttIndex);
                comboBox2.Items.RemoveAt(iAttIndex);
                if (comboBox1.Items.Count > 0)
                {
                    // With three items, deleting index 2 leaves a count of 2. That equals
                    // iAttIndex, so the selection moves to 1, the new last item. Deleting a middle
                    // item selects the item that moved into its place.
                    if (iAttIndex == 0)
                        comboBox1.SelectedIndex = 0;
                    else if (iAttIndex == comboBox1.Items.Count)
                        comboBox1.SelectedIndex = iAttIndex - 1;
                    else
                        comboBox1.SelectedIndex = iAttIndex;

                    label_attachment.Text = "选择了 " + comboBox1.Items.Count.ToString() + " 个附件";
                }
                else
                {
                    label_attachment.Text = "没有选择附件";
                }
            }
            else
            {
                MessageBox.Show("请选择要删除的附件", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Asks for confirmation only when the title, content or comment box has text. Recipients
        /// and attachments alone do not trigger the prompt. Setting DialogResult closes the window
        /// when it is shown as a dialog.
        /// </summary>
        private void button_cancel_Click(object sender, EventArgs e)
        {
            if (textBox_content.Text != ""
                || textBox_title.Text != ""
                || textBox_sendIdea.Text != "")
            {
                if (commonTools.confirm("小秘书不能保存配合单的内容，如果发成不成功，退出前最好自己拷贝一下内容。\n\n您确认退出吗？") == true)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void button_submit_Click(object sender, EventArgs e)
        {
            handleSubmit();
        }

        /// <summary>
        /// Returns false when a check stops the send before anything is posted. It returns true
        /// once a post has been attempted, whatever the server answered. The click handler ignores
        /// the result.
        /// </summary>
        private bool handleSubmit()
        {
            int i;
            string[] fullnames;
            string sUrl;
            string sResult;
            long iFileSize = 0;
            int i1, j1;
            string sTemp;

            #region 检查发送前是否收到文档
            // sBodyField is filled only by a successful GetFlowInfo, so an empty value means
            // initialisation did not find the body token.
            if (sBodyField == "")
            {
                commonTools.msgbox("无法获取流程初始化信息，文档无法提交\n\n建议关闭之后重新打开看看，如果问题仍然存在，请联系管理人员解决", "", "");
                return false;
            }
            #endregion

            #region 前端数据完整性检查
            if (textBox_title.Text == "")
            {
                MessageBox.Show("请输入标题", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBox_title.Focus();
                return false;
            }
            // Content of 11000 characters or more is rejected, so the longest content accepted is
            // 10999 characters.
            if (textBox_content.Text.Length >= 11000)
            {
                commonTools.msgbox("内容太多，不能超过11000个字符，请修改。\n\n如确实需要填写大量内容，请考虑使用附件。", "", "");
                textBox_content.Select();
                return false;
            }
            if (textBox_sendTo.Text.Trim() == "")
            {
                MessageBox.Show("请指定接收人", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBox_sendTo.Focus();
                return false;
            }
            // This check guarantees that SelectedItem is non-null when the values array below
            // reads it.
            if (comboBox_nextNode.SelectedIndex == -1)
            {
                commonTools.msgbox("请选择下一处理步骤", "", "");
                comboBox_nextNode.Select();
                return false;
            }
            #endregion

            #region 组织发送参数
            // g_sUrl has already had "OpenForm" replaced by "CreateDocument" in Load.
            sUrl = Form1.g_serverName + g_sUrl;

            // postFields and postFieldValues are parallel arrays with 13 entries each, so a name
            // is paired with the value at the same index. Any change must keep both arrays in the
            // same order.
            string[] postFields = { "Title", "SendTo", "NextNode", "ContentBody", "ContentText", "FullContentText", 
                                      "status", "initialized", "FlowName", "CurrentNode", "DisplayCurrentNode",
                                      "SendIdea", "CopyTo" };

            // ContentBody wraps the text in a styled paragraph and turns each "\n" into "<BR>", so
            // "a\r\nb" becomes "a\r<BR>b". ContentText is capped at 100 characters: a
            // 150-character body yields its first 100. FullContentText carries the whole text.
            string[] postFieldValues = {
                                           textBox_title.Text,
                                           textBox_sendTo.Text,
                                           comboBox_nextNode.SelectedItem.ToString(),
                                           "<P style=\"line-height:150%;font-size:18px\">" + textBox_content.Text.Replace("\n", "<BR>") + "</P>",
                                           textBox_content.Text.Length > 100 ? textBox_content.Text.Substring(0, 100) : textBox_content.Text,
                                           textBox_content.Text,
                                           "flow",
                                           "Y",
                                           g_sFlowName,
                                           "起草",
                                           "起草",
                                           textBox_sendIdea.Text,
                                           textBox_copyTo.Text,
                                       };

            // Every attachment must still exist on disk, and their sizes are summed. For example,
            // files of 2 MB and 3 MB give 5 MB, and CheckUploadFileSize judges that total. A
            // single missing file cancels the whole send.
            if (comboBox2.Items.Count > 0)
            {
                fullnames = new string[comboBox2.Items.Count];
                for (i = 0; i < fullnames.Length; i++)
                {
                    fullnames[i] = comboBox2.Items[i].ToString();
                }

                iFileSize = 0;
                for (i = 0; i < fullnames.Length; i++)
                {
                    if (!File.Exists(fullnames[i]))
                    {
                        commonTools.msgbox("无法访问要上传的附件： " + fullnames[i] + " ，操作取消。", "", "");
                        return false;
                    }
                    FileInfo objFile = new FileInfo(fullnames[i]);
                    iFileSize += objFile.Length;
                }
                if (!commonTools.CheckUploadFileSize(iFileSize))
                    return false;
            }
            else
            {
                // A null file list tells WriteTempPostData that there are no attachments.
                fullnames = null;
            }
            #endregion

            #region 组织临时文件
            // Disables input and lets pending paint messages run so the status text appears before
            // the temporary file is written. If writing fails, the controls are re-enabled and
            // nothing is posted.
            panel1.Enabled = false;
            button_submit.Enabled = false;
            button_cancel.Enabled = false;
            label_status.Text = "正在准备临时文件......";
            Application.DoEvents();

            if (!xHttp.WriteTempPostData(postFields, postFieldValues, fullnames, sBodyField))
            {
                panel1.Enabled = true;
                button_submit.Enabled = true;
                button_cancel.Enabled = true;
                label_status.Text = "";
                return false;
            }
            #endregion

            #region 提交数据、获取数据
            // Centres the progress group in the client area. With the designed 541×557 client size
            // and the 301×72 group, it lands at (120, 242). The group is outside panel1, so its
            // cancel button stays usable during the post.
            groupBox_status.Location = new Point((this.ClientSize.Width - groupBox_status.Width) / 2,
                                (this.ClientSize.Height - groupBox_status.Height) / 2);
            groupBox_status.Visible = true;
            label_status.Text = "发送中.....";
            Application.DoEvents();
            // Posts the file at g_mainPath\temppost.dat with the user's credentials. The progress
            // bar and label are passed in so the transfer can report progress, and the reply text
            // is returned for the checks below.
            sResult = xHttp.HTTPPostAsync(sUrl, Form1.g_mainPath + "\\temppost.dat",
                                Form1.g_userName, Form1.getUserPassword(),
                                this.progressBar1, label_status);
            #endregion

            #region 解决提交结果，根据需求弹窗
            // Only a reply containing the success phrase sets DialogResult to OK. Every other
            // outcome leaves the window open for another try.
            if (sResult.IndexOf("操作成功") != -1)
            {
                commonTools.msgbox("发送成功！", "", "info");
                this.DialogResult = DialogResult.OK;
            }
            else if (sResult == "USER_CANCELED")
            {
                commonTools.msgbox("用户取消了操作", "", "");
            }
            else if (sResult.IndexOf("抱歉，文件交办过程中出现错误") != -1)
            {
                i1 = sResult.IndexOf("抱歉，");
                j1 = sResult.IndexOf("您可以尝试", i1);
                sTemp = sResult.Substring(i1, j1 - i1 - 9);
                sTemp = sTemp.Replace("<font color=red><B>", "");
                sTemp = sTemp.Replace("</B></font>", "");
                sTemp = sTemp.Replace("<font size=4 color=red>", "");
                sTemp = sTemp.Replace("</font>", "");
                sTemp = sTemp.Replace("<BR><BR>", "\n");
                commonTools.msgbox(sTemp, "", "");
            }
            else
            {
                commonTools.msgbox(sResult, "", "");
            }
            #endregion

            #region 恢复界面
            // Reached for every post outcome, so the controls come back even after a failed or
            // cancelled send.
            panel1.Enabled = true;
            button_submit.Enabled = true;
            button_cancel.Enabled = true;
            groupBox_status.Visible = false;
            #endregion

            return true;
        }

        /// <summary>
        /// Handled while the post is in progress and forwards the request to the same xHttp
        /// instance that is posting.
        /// </summary>
        private void button_cancelUpload_Click(object sender, EventArgs e)
        {
            if (xHttp != null)
                xHttp.cancel();
        }

        /// <summary>
        /// Two specific user names are allowed to type recipients directly. For everyone else, the
        /// recipient boxes stay read-only and can only be filled through the pickers.
        /// </summary>
        private void PeihedanForm_Load(object sender, EventArgs e)
        {
            if (Form1.g_userName == "renvono" || Form1.g_userName == "admin")
            {
                textBox_sendTo.ReadOnly = false;
                textBox_copyTo.ReadOnly = false;

            }

            textBox_title.Select();

            // The post URL comes from replacing "OpenForm". The info URL keeps everything up to
            // and including ".nsf", since q + 4 spans those four characters. For example,
            // "/x.nsf/F?OpenForm" gives "/x.nsf/GetBaseInfoForm?OpenForm", and with no ".nsf" the
            // info URL is empty.
            g_sUrl = g_sUrl.Replace("OpenForm", "CreateDocument");
            int q = g_sUrl.IndexOf(".nsf");
            if (q != -1)
            {
                g_sUrl2 = g_sUrl.Substring(0, q + 4) + "/GetBaseInfoForm?OpenForm";
            }
            else
            {
                g_sUrl2 = "";
            }

            this.Text = "起草：" + g_sFlowName;
            // BeginInvoke queues GetFlowInfo to run on the UI thread after Load returns, so the
            // window can appear before the server is contacted.
            this.BeginInvoke(new GetFlowInfoDelegate(this.GetFlowInfo));
        }

        /// <summary>
        /// Fills textBox_sendTo according to the Members keyword set by the chosen next step. It
        /// offers the address book, the people of one department, a list of departments, or a plain
        /// '#'-separated list.
        /// </summary>
        private void button_selectPerson_Click(object sender, EventArgs e)
        {
            int i = 0;
            int j = 0;
            int iCount = 0;
            string tempMembers = "";
            ListSelectForm memberList = null;
            ListViewItem newItem;
            System.Xml.XmlDocument xmldocTemp = null;

            #region 关键词末尾有#的，[指定下一处理人为部门领导角色的]，去掉末尾的#
            // Only one trailing '#' is removed, and the result is written back to Members.
            if (Members.EndsWith("#"))
            {
                Members = Members.Substring(0, Members.Length - 1);
            }
            #endregion

            #region 关键词是要调用系统地址的，且系统地址
            if (Members == "SELECT_FROM_ADDBOOK")
            {                
                SelectPersonForm2 selectPersonForm = new SelectPersonForm2();
                selectPersonForm.selectedPersons = textBox_sendTo.Text;
                selectPersonForm.multiSelect = this.AllowMulti;
                if (selectPersonForm.ShowDialog() == DialogResult.OK)
                {
                    // In multi-select mode, the entries are joined with commas and the last comma
                    // is dropped, so picking A and B gives "A,B". If nothing is picked, the
                    // existing text is kept.
                    if (selectPersonForm.multiSelect)
                    {
                        iCount = selectPersonForm.listBox1.Items.Count;
                        for (i = 0;   i < iCount; i++)
                        {
                            tempMembers += selectPersonForm.listBox1.Items[i].ToString() + ",";
                        }
                        if (tempMembers != "")
                            textBox_sendTo.Text = tempMembers.Substring(0, tempMembers.Length - 1);
                    }
                    else
                    {
                        textBox_sendTo.Text = selectPersonForm.listView_ad.SelectedItems[0].Text;
                    }
                }
                selectPersonForm.Dispose();                
            }
            #endregion
            #region 关键词是要调用ListSelect的
            else
            {
                memberList = new ListSelectForm();
                memberList.MultiSelect = this.AllowMulti;

                xmldocTemp = new System.Xml.XmlDocument();
                xmldocTemp.XmlResolver = null;

                // The text after the 23-character prefix is the department name, so
                // "SELECT_FROM_DEPARTMENT|Sales" gives "Sales". A name containing '#' skips this
                // branch and falls through to the later checks.
                i = Members.IndexOf("SELECT_FROM_DEPARTMENT|");
                if (i != -1)
                {
                    tempMembers = Members.Substring(23);
                    #region 根据所给节点名称选择部门人员
                    xmldocTemp.Load(Form1.g_mainPath + "\\AddressBook\\通讯录.xml");
                    if (tempMembers.IndexOf("#") == -1)
                    {
                        // Lists the people under the matching DEPT element of the local
                        // address-book XML, using the first child of each P element as the shown
                        // name.
                        System.Xml.XmlNodeList nodesTemp = xmldocTemp.SelectNodes("/NAMES/DEPT[@name='" + tempMembers + "']/P");
                        iCount = nodesTemp.Count;
                        for (j = 0; j < iCount; j++)
                        {
                            newItem = new ListViewItem(nodesTemp[j].ChildNodes[0].InnerText);
                            newItem.ImageIndex = 0;
                            memberList.listView1.Items.Add(newItem);
                        }
                        memberList.sSelected = textBox_sendTo.Text;
                        if (memberList.ShowDialog() == DialogResult.OK)
                        {
                            textBox_sendTo.Text = memberList.sResult;
                        }
                        memberList.Dispose();
                        return;
                    }
                    #endregion
                }

                i = Members.IndexOf("SELECT_DEPARTMENT");
                if (i != -1)
                {
                    #region 选择部门
                    xmldocTemp.Load(Form1.g_mainPath + "\\AddressBook\\组织架构.xml");
                    System.Xml.XmlNodeList nodesTemp = xmldocTemp.SelectNodes("/NAMES/DEPT");
                    iCount = nodesTemp.Count;
                    for (j = 0; j < iCount; j++)
                    {
                        // Only departments whose text contains a backslash are offered.
                        if (nodesTemp[j].InnerText.IndexOf("\\") != -1)
                        {
                            newItem = new ListViewItem(nodesTemp[j].InnerText);
                            newItem.ImageIndex = 0;
                            memberList.listView1.Items.Add(newItem);
                        }
                    }
                    memberList.sSelected = textBox_sendTo.Text;
                    if (memberList.ShowDialog() == DialogResult.OK)
                    {
                        textBox_sendTo.Text = memberList.sResult;
                    }
                    memberList.Dispose();
                    return;
                    #endregion
                }
                // This is the fallback: Members is split on '#'. Since one trailing '#' was
                // stripped above, "A#B#" becomes "A#B" and yields two items with no empty last
                // entry.
                string[] temp = Members.Split('#');
                for (j = 0; j < temp.Length; j++)
                {
                    memberList.listView1.Items.Add(temp[j]);
                }
                memberList.sSelected = textBox_sendTo.Text;
                if (memberList.ShowDialog() == DialogResult.OK)
                {
                    textBox_sendTo.Text = memberList.sResult;
                }
                memberList.Dispose();
            }
            #endregion
        }

        /// <summary>
        /// Always allows multiple selection. Picking nobody clears the copy-to box rather than
        /// keeping its old text.
        /// </summary>
        private void button_selectCopyTo_Click(object sender, EventArgs e)
        {
            int i;
            String tempValue = "";
            
            SelectPersonForm2 selectPersonForm = new SelectPersonForm2();
            selectPersonForm.selectedPersons = textBox_copyTo.Text;
            selectPersonForm.multiSelect = true;
            if (selectPersonForm.ShowDialog() == DialogResult.OK)
            {
                int iCount = selectPersonForm.listBox1.Items.Count;
                for (i = 0; i < iCount; i++)
                {
                    tempValue += selectPersonForm.listBox1.Items[i].ToString() + ",";
                }
                if (tempValue != "")
                    textBox_copyTo.Text = tempValue.Substring(0, tempValue.Length - 1);
                else
                    textBox_copyTo.Text = "";
            }
            selectPersonForm.Dispose();            
        }

        public delegate void GetFlowInfoDelegate();
        /// <summary>
        /// Reads the flow setup from the page at g_sUrl2. On success, it fills the next-step list,
        /// stores nextNodeXmlDoc and sBodyField, and finally enables panel1. Every failure path
        /// returns before that, so the input stays locked.
        /// </summary>
        private void GetFlowInfo()
        {
            int i, j;
            string sFlowInfoXml;
            string sURL;
            string sResult = "";

            System.Xml.XmlNodeList listTemp;
            System.Xml.XmlNode nodeTemp;

            sURL = Form1.g_serverName + g_sUrl2;
            label_initStatus.Text = "正在初始化流程，请稍候......";
            // This is a synchronous request on the UI thread, started through BeginInvoke from
            // Load.
            sResult = xHttp.HTTPGet(sURL, Form1.g_userName, Form1.getUserPassword());

            i = sResult.IndexOf("<!--FlowInfo Start");
            j = sResult.IndexOf("FlowInfo End-->");

            if (i != -1 && j != -1)
            {
                try
                {
                    // The start offset skips the 18-character "<!--FlowInfo Start" marker plus one
                    // more character, and the XML ends where the end marker begins.
                    sFlowInfoXml = sResult.Substring(i + 19, j - (i + 19));
                    // nextNodeXmlDoc is assigned before items are added, so the
                    // SelectedIndexChanged handler fired by selecting index 0 finds the loaded
                    // document.
                    nextNodeXmlDoc = new System.Xml.XmlDocument();
                    nextNodeXmlDoc.XmlResolver = null;
                    nextNodeXmlDoc.LoadXml(sFlowInfoXml);

                    nodeTemp = nextNodeXmlDoc.SelectSingleNode("/FlowData/FlowName");
                    // Overwrites g_sFlowName with the value that is later posted as FlowName. The
                    // window title set in Load keeps the earlier value.
                    g_sFlowName = nodeTemp.InnerText;

                    listTemp = nextNodeXmlDoc.SelectNodes("/FlowData/NextNode/Name");
                    for (int q = 0; q < listTemp.Count; q++)
                    {
                        this.comboBox_nextNode.Items.Add(listTemp[q].InnerText);
                    }
                    if (comboBox_nextNode.Items.Count > 0)
                        comboBox_nextNode.SelectedIndex = 0;
                }
                catch (Exception exp1)
                {
                    // A parse error or a missing FlowName node ends up here. The message is shown
                    // and panel1 stays disabled.
                    commonTools.msgbox(exp1.Message, "", "");
                    return;
                }
            }
            else
            {
                commonTools.msgbox("无法获取流程初始化信息，文档无法提交\n\n建议关闭之后重新打开看看，如果问题仍然存在，请联系管理人员解决", "", "");
                label_initStatus.Text = "错误：流程初始化失败";
                return;
            }

            sBodyField = "";
            if (sResult != "FAIL")
            {
                // sBodyField runs from "%%File." up to, but not including, the next '">'. For
                // example, '%%File.x">' gives "%%File.x". If either part is missing, it stays
                // empty and submission is later refused.
                i = sResult.IndexOf("%%File.");
                if (i != -1)
                {
                    j = sResult.IndexOf("\">", i);
                    if (j != -1)
                    {
                        sBodyField = sResult.Substring(i, j - i);
                    }
                    else
                    {
                        sBodyField = "";
                    }
                }

            }
            else
            {
                commonTools.msgbox("无法获取流程初始化信息，文档无法提交\n\n建议关闭之后重新打开看看，如果问题仍然存在，请联系管理人员解决", "", "");
                label_initStatus.Text = "错误：流程初始化失败";
                return;
            }

            panel1.Enabled = true;
            label_initStatus.Text = "";
        }

        /// <summary>
        /// Clears the recipient box on every step change, because the allowed recipients depend on
        /// the step. It then reads the step's Members from the second child and its multi-select
        /// flag from the third child, where only "Y" enables multi-select.
        /// </summary>
        private void comboBox_nextNode_SelectedIndexChanged(object sender, EventArgs e)
        {
            System.Xml.XmlNode nodeTemp;
            ComboBox comboBoxTemp = (ComboBox)sender;
            this.textBox_sendTo.Text = "";

            if (this.nextNodeXmlDoc == null)
            {
                return;
            }

            nodeTemp = this.nextNodeXmlDoc.SelectSingleNode("/FlowData/NextNode[Name='" + comboBoxTemp.SelectedItem.ToString()
                                                    + "']");
            if (nodeTemp != null)
            {
                Members = nodeTemp.ChildNodes[1].InnerText;
                if (nodeTemp.ChildNodes[2].InnerText == "Y")
                    AllowMulti = true;
                else
                    AllowMulti = false;
            }
            else
            {
                commonTools.msgbox("此节点的数据不存在，操作无法继续", "", "");
            }

        }

        /// <summary>
        /// Selects the whole content box when Ctrl+A is pressed.
        /// </summary>
        private void textBox_content_KeyDown(object sender, KeyEventArgs e)
        {
             if (e.KeyCode == Keys.A && e.Control == true)
            {
                textBox_content.SelectAll();
            }

        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls. panel1 starts disabled, the progress group and the path list
        /// comboBox2 are hidden, and the recipient boxes start read-only, which is the state that
        /// Load and GetFlowInfo later change.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_submit = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label_attachment = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox_nextNode = new System.Windows.Forms.ComboBox();
            this.textBox_sendIdea = new System.Windows.Forms.TextBox();
            this.button_selectCopyTo = new System.Windows.Forms.Button();
            this.button_selectPerson = new System.Windows.Forms.Button();
            this.textBox_copyTo = new System.Windows.Forms.TextBox();
            this.textBox_sendTo = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.button_deleteAtt = new System.Windows.Forms.Button();
            this.button_selectAtt = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_content = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_title = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox_status = new System.Windows.Forms.GroupBox();
            this.button_cancelUpload = new System.Windows.Forms.Button();
            this.label_status = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label_initStatus = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox_status.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_submit
            // 
            this.button_submit.Location = new System.Drawing.Point(12, 515);
            this.button_submit.Name = "button_submit";
            this.button_submit.Size = new System.Drawing.Size(85, 23);
            this.button_submit.TabIndex = 50;
            this.button_submit.Text = "提交(&U)";
            this.button_submit.UseVisualStyleBackColor = true;
            this.button_submit.Click += new System.EventHandler(this.button_submit_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(134, 515);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(85, 23);
            this.button_cancel.TabIndex = 60;
            this.button_cancel.Text = "关闭(&C)";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Multiselect = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label_attachment);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.comboBox2);
            this.panel1.Controls.Add(this.button_deleteAtt);
            this.panel1.Controls.Add(this.button_selectAtt);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.textBox_content);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBox_title);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Enabled = false;
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(517, 493);
            this.panel1.TabIndex = 21;
            // 
            // label_attachment
            // 
            this.label_attachment.AutoSize = true;
            this.label_attachment.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_attachment.Location = new System.Drawing.Point(191, 273);
            this.label_attachment.Name = "label_attachment";
            this.label_attachment.Size = new System.Drawing.Size(101, 12);
            this.label_attachment.TabIndex = 67;
            this.label_attachment.Text = "目前没有选择附件";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBox1.Controls.Add(this.comboBox_nextNode);
            this.groupBox1.Controls.Add(this.textBox_sendIdea);
            this.groupBox1.Controls.Add(this.button_selectCopyTo);
            this.groupBox1.Controls.Add(this.button_selectPerson);
            this.groupBox1.Controls.Add(this.textBox_copyTo);
            this.groupBox1.Controls.Add(this.textBox_sendTo);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(3, 309);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(511, 179);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "办理操作";
            // 
            // comboBox_nextNode
            // 
            this.comboBox_nextNode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_nextNode.FormattingEnabled = true;
            this.comboBox_nextNode.Location = new System.Drawing.Point(83, 86);
            this.comboBox_nextNode.Name = "comboBox_nextNode";
            this.comboBox_nextNode.Size = new System.Drawing.Size(423, 20);
            this.comboBox_nextNode.TabIndex = 35;
            this.comboBox_nextNode.SelectedIndexChanged += new System.EventHandler(this.comboBox_nextNode_SelectedIndexChanged);
            // 
            // textBox_sendIdea
            // 
            this.textBox_sendIdea.Location = new System.Drawing.Point(83, 20);
            this.textBox_sendIdea.Multiline = true;
            this.textBox_sendIdea.Name = "textBox_sendIdea";
            this.textBox_sendIdea.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_sendIdea.Size = new System.Drawing.Size(423, 60);
            this.textBox_sendIdea.TabIndex = 30;
            // 
            // button_selectCopyTo
            // 
            this.button_selectCopyTo.Location = new System.Drawing.Point(446, 145);
            this.button_selectCopyTo.Name = "button_selectCopyTo";
            this.button_selectCopyTo.Size = new System.Drawing.Size(60, 23);
            this.button_selectCopyTo.TabIndex = 45;
            this.button_selectCopyTo.Text = "选择(&T)";
            this.button_selectCopyTo.UseVisualStyleBackColor = true;
            this.button_selectCopyTo.Click += new System.EventHandler(this.button_selectCopyTo_Click);
            // 
            // button_selectPerson
            // 
            this.button_selectPerson.Location = new System.Drawing.Point(446, 115);
            this.button_selectPerson.Name = "button_selectPerson";
            this.button_selectPerson.Size = new System.Drawing.Size(60, 23);
            this.button_selectPerson.TabIndex = 40;
            this.button_selectPerson.Text = "选择(&S)";
            this.button_selectPerson.UseVisualStyleBackColor = true;
            this.button_selectPerson.Click += new System.EventHandler(this.button_selectPerson_Click);
            // 
            // textBox_copyTo
            // 
            this.textBox_copyTo.Location = new System.Drawing.Point(83, 147);
            this.textBox_copyTo.Name = "textBox_copyTo";
            this.textBox_copyTo.ReadOnly = true;
            this.textBox_copyTo.Size = new System.Drawing.Size(359, 21);
            this.textBox_copyTo.TabIndex = 37;
            // 
            // textBox_sendTo
            // 
            this.textBox_sendTo.Location = new System.Drawing.Point(83, 117);
            this.textBox_sendTo.Name = "textBox_sendTo";
            this.textBox_sendTo.ReadOnly = true;
            this.textBox_sendTo.Size = new System.Drawing.Size(359, 21);
            this.textBox_sendTo.TabIndex = 37;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 150);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 34;
            this.label7.Text = "抄送给：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 34;
            this.label4.Text = "发送给：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 35;
            this.label6.Text = "您的意见：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "下一步骤：";
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(410, 270);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(96, 20);
            this.comboBox2.TabIndex = 28;
            this.comboBox2.Visible = false;
            // 
            // button_deleteAtt
            // 
            this.button_deleteAtt.Location = new System.Drawing.Point(133, 268);
            this.button_deleteAtt.Name = "button_deleteAtt";
            this.button_deleteAtt.Size = new System.Drawing.Size(44, 23);
            this.button_deleteAtt.TabIndex = 20;
            this.button_deleteAtt.Text = "删除";
            this.button_deleteAtt.UseVisualStyleBackColor = true;
            this.button_deleteAtt.Click += new System.EventHandler(this.button_deleteAtt_Click);
            // 
            // button_selectAtt
            // 
            this.button_selectAtt.Location = new System.Drawing.Point(83, 268);
            this.button_selectAtt.Name = "button_selectAtt";
            this.button_selectAtt.Size = new System.Drawing.Size(44, 23);
            this.button_selectAtt.TabIndex = 15;
            this.button_selectAtt.Text = "添加";
            this.button_selectAtt.UseVisualStyleBackColor = true;
            this.button_selectAtt.Click += new System.EventHandler(this.button_selectAtt_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(83, 242);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(423, 20);
            this.comboBox1.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label5.Location = new System.Drawing.Point(12, 247);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 66;
            this.label5.Text = "附件：";
            // 
            // textBox_content
            // 
            this.textBox_content.Location = new System.Drawing.Point(83, 34);
            this.textBox_content.Multiline = true;
            this.textBox_content.Name = "textBox_content";
            this.textBox_content.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_content.Size = new System.Drawing.Size(423, 201);
            this.textBox_content.TabIndex = 5;
            this.textBox_content.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_content_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label2.Location = new System.Drawing.Point(12, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 64;
            this.label2.Text = "内容";
            // 
            // textBox_title
            // 
            this.textBox_title.Location = new System.Drawing.Point(83, 6);
            this.textBox_title.Name = "textBox_title";
            this.textBox_title.Size = new System.Drawing.Size(423, 21);
            this.textBox_title.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.label1.Location = new System.Drawing.Point(11, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 62;
            this.label1.Text = "标题";
            // 
            // groupBox_status
            // 
            this.groupBox_status.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBox_status.Controls.Add(this.button_cancelUpload);
            this.groupBox_status.Controls.Add(this.label_status);
            this.groupBox_status.Controls.Add(this.progressBar1);
            this.groupBox_status.Location = new System.Drawing.Point(308, 522);
            this.groupBox_status.Name = "groupBox_status";
            this.groupBox_status.Size = new System.Drawing.Size(301, 72);
            this.groupBox_status.TabIndex = 22;
            this.groupBox_status.TabStop = false;
            this.groupBox_status.Text = "传输进度";
            this.groupBox_status.Visible = false;
            // 
            // button_cancelUpload
            // 
            this.button_cancelUpload.Location = new System.Drawing.Point(222, 41);
            this.button_cancelUpload.Name = "button_cancelUpload";
            this.button_cancelUpload.Size = new System.Drawing.Size(75, 23);
            this.button_cancelUpload.TabIndex = 29;
            this.button_cancelUpload.Text = "取消(&Q)";
            this.button_cancelUpload.UseVisualStyleBackColor = true;
            this.button_cancelUpload.Click += new System.EventHandler(this.button_cancelUpload_Click);
            // 
            // label_status
            // 
            this.label_status.AutoSize = true;
            this.label_status.Location = new System.Drawing.Point(4, 41);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(71, 12);
            this.label_status.TabIndex = 28;
            this.label_status.Text = "status text";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(4, 17);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(293, 20);
            this.progressBar1.TabIndex = 27;
            // 
            // label_initStatus
            // 
            this.label_initStatus.AutoSize = true;
            this.label_initStatus.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_initStatus.Location = new System.Drawing.Point(225, 522);
            this.label_initStatus.Name = "label_initStatus";
            this.label_initStatus.Size = new System.Drawing.Size(77, 12);
            this.label_initStatus.TabIndex = 61;
            this.label_initStatus.Text = "label_status";
            // 
            // PeihedanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(541, 557);
            this.Controls.Add(this.label_initStatus);
            this.Controls.Add(this.groupBox_status);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_submit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PeihedanForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "工作配合单/公务邮件";
            this.Load += new System.EventHandler(this.PeihedanForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox_status.ResumeLayout(false);
            this.groupBox_status.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button button_submit;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Hidden full-path list that stays index-aligned with comboBox1; these are the paths
        /// handed to the upload.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Button button_deleteAtt;
        private System.Windows.Forms.Button button_selectAtt;
        /// <summary>
        /// Visible attachment names, paired by index with comboBox2.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_content;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_title;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button_selectPerson;
        private System.Windows.Forms.TextBox textBox_sendTo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox_status;
        private System.Windows.Forms.Button button_cancelUpload;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBox_nextNode;
        private System.Windows.Forms.TextBox textBox_sendIdea;
        private System.Windows.Forms.Button button_selectCopyTo;
        private System.Windows.Forms.TextBox textBox_copyTo;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label_initStatus;
        private System.Windows.Forms.Label label_attachment;

    }



}
