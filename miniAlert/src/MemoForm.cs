/*
 * Composes a mail message in a modal dialog. It starts either blank, with the signature added, or
 * refilled from a saved .altavik XML draft named by sFileName. Send checks the recipient, the
 * subject and the total attachment size, writes the fields and attachment paths to a temporary
 * post file, posts it to the mail server's Memo?CreateDocument address, then tries to delete the
 * temp file. Save writes the same fields to an XML draft named after the subject, and
 * LoadSavedMail reads that layout back, so both must keep the
 * MAIL/SENDTO/COPYTO/SUBJECT/BODY/ATTACHMENT element names in step.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace miniAlert
{
    public partial class MemoForm : Form
    {
        public string sFileName;                //要打开的暂存邮件（*.altavik），在ShowDialog之前设置
        private CommonTools commonTools;
        private GarvoTec.HttpTool xHttp;

        public MemoForm()
        {
            sFileName = "";
            commonTools = new CommonTools();
            xHttp = new GarvoTec.HttpTool();
            InitializeComponent();
        }

        private void MemoForm_Load(object sender, EventArgs e)
        {
            label_status.Text = "";
            // A non-empty draft path takes precedence, so a reopened draft never gets a second
            // signature added.
            if (sFileName != null && sFileName != "")
            {
                LoadSavedMail(sFileName);
            }
            else if (Form1.g_signature != null && Form1.g_signature != "")
            {
                //新邮件，正文后面加上签名
                textBox_body.Text = "\r\n\r\n" + Form1.g_signature;
            }

            // Focus goes to the first empty field among recipient and subject. When both are
            // filled, the caret goes to the very start of the body, which for a new mail is before
            // the two blank lines ahead of the signature.
            if (textBox_sendTo.Text == "")
                textBox_sendTo.Select();
            else if (textBox_title.Text == "")
                textBox_title.Select();
            else
            {
                textBox_body.Select();
                textBox_body.Select(0, 0);
            }
        }

        #region 选择人员
        /// <summary>
        /// The field's current text is passed to the picker, and the returned string replaces it
        /// entirely.
        /// </summary>
        private void button_selectSendTo_Click(object sender, EventArgs e)
        {
            textBox_sendTo.Text = SelectPersonForm2.SelectPersons(textBox_sendTo.Text);
        }

        private void button_selectCopyTo_Click(object sender, EventArgs e)
        {
            textBox_copyTo.Text = SelectPersonForm2.SelectPersons(textBox_copyTo.Text);
        }
        #endregion

        #region 附件
        /// <summary>
        /// Several files can be picked at once. A path already listed is skipped by exact string
        /// comparison, so paths differing only in letter case count as different.
        /// </summary>
        private void button_addAttachment_Click(object sender, EventArgs e)
        {
            int i;
            openFileDialog1.Title = "【提示】用鼠标拖动可以一次选择多个文件";
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                for (i = 0; i < openFileDialog1.FileNames.Length; i++)
                {
                    if (!listBox_attachment.Items.Contains(openFileDialog1.FileNames[i]))
                        listBox_attachment.Items.Add(openFileDialog1.FileNames[i]);
                }
            }
        }

        private void button_deleteAttachment_Click(object sender, EventArgs e)
        {
            // Only the single selected item is removed; with nothing selected a hint is shown
            // instead.
            if (listBox_attachment.SelectedIndex == -1)
            {
                commonTools.msgbox("请选择要删除的附件", "", "info");
                return;
            }
            listBox_attachment.Items.RemoveAt(listBox_attachment.SelectedIndex);
        }
        #endregion

        #region 发送
        /// <summary>
        /// While an upload runs, this disables editing and the send, save and cancel buttons, and
        /// shows only the cancel-upload button and the progress bar. The bar is reset to 0 both on
        /// entering and on leaving.
        /// </summary>
        private void SetSending(bool fSending)
        {
            panel1.Enabled = !fSending;
            button_send.Enabled = !fSending;
            button_save.Enabled = !fSending;
            button_cancel.Enabled = !fSending;
            button_cancelUpload.Visible = fSending;
            progressBar1.Value = 0;
            progressBar1.Visible = fSending;
        }

        private void button_send_Click(object sender, EventArgs e)
        {
            int i;
            long iFileSize = 0;
            string sUrl;
            string sResult;
            string[] files = null;
            string[] postNames = { "SendTo", "CopyTo", "Subject", "Body" };
            string[] postValues;

            if (textBox_sendTo.Text.Trim() == "")
            {
                commonTools.msgbox("请输入收件人", "", "info");
                textBox_sendTo.Select();
                return;
            }
            if (textBox_title.Text.Trim() == "")
            {
                commonTools.msgbox("请输入邮件的主题", "", "info");
                textBox_title.Select();
                return;
            }

            // Sizes are summed only for files that still exist: for example, 3 MB and 2 MB give 5
            // MB for CheckUploadFileSize. A missing path adds 0 but is still passed on in files.
            // With no attachments, files stays null and no size check runs.
            if (listBox_attachment.Items.Count > 0)
            {
                files = new string[listBox_attachment.Items.Count];
                for (i = 0; i < files.Length; i++)
                {
                    files[i] = listBox_attachment.Items[i].ToString();
                    if (File.Exists(files[i]))
                        iFileSize += new FileInfo(files[i]).Length;
                }
                if (!commonTools.CheckUploadFileSize(iFileSize))
                    return;
            }

            // These values must stay in the same order as postNames, since the two arrays are
            // matched by index.
            postValues = new string[] { textBox_sendTo.Text, textBox_copyTo.Text, textBox_title.Text, textBox_body.Text };
            // Produces <g_mailServerName>/<g_mailFileName>/Memo?CreateDocument.
            sUrl = Form1.g_mailServerName + "/" + Form1.g_mailFileName + "/Memo?CreateDocument";

            SetSending(true);
            label_status.Text = "正在准备临时文件......";
            // DoEvents lets the status label repaint before the temp file is written on the UI
            // thread.
            Application.DoEvents();
            // If the temp data cannot be written, the controls are restored and the dialog stays
            // open with its contents.
            if (!xHttp.WriteTempPostData(postNames, postValues, files, Form1.g_mailBodyField))
            {
                SetSending(false);
                label_status.Text = "";
                return;
            }

            label_status.Text = "开始连接服务器......";
            Application.DoEvents();
            sResult = xHttp.HTTPPostAsync(sUrl, Form1.g_mainPath + "\\temppost.dat",
                                Form1.g_userName, Form1.getUserPassword(),
                                progressBar1, label_status);
            // The controls are restored and the temp file is removed whatever the post returned. A
            // delete error is only reported and does not stop the result handling below.
            SetSending(false);
            label_status.Text = "";
            try
            {
                if (File.Exists(Form1.g_mainPath + "\\temppost.dat"))
                    File.Delete(Form1.g_mainPath + "\\temppost.dat");
            }
            catch (Exception ex)
            {
                commonTools.msgbox("删除上传的临时文件出错：" + "\n" + ex.Message);
            }

            //服务器创建文档成功时返回<UNID>...</UNID>
            if (sResult.IndexOf("<UNID>") != -1 && sResult.IndexOf("</UNID>") != -1)
            {
                // Setting DialogResult closes the modal dialog. Every other outcome leaves it
                // open, so the user can retry or save a draft.
                commonTools.msgbox("邮件发送成功！", "", "info");
                this.DialogResult = DialogResult.OK;
            }
            else if (sResult == "USER_CANCELED")
            {
                commonTools.msgbox("用户取消了操作", "", "info");
            }
            else if (sResult != "FAIL")         //FAIL时HttpTool已经提示过
            {
                commonTools.msgbox("发送失败。错误信息：\n\n" + sResult);
            }
        }

        /// <summary>
        /// This button is visible only while a send is running, so the cancel call arrives during
        /// the post.
        /// </summary>
        private void button_cancelUpload_Click(object sender, EventArgs e)
        {
            if (xHttp != null)
                xHttp.cancel();
        }
        #endregion

        #region 暂存邮件
        //暂存到 <g_mainPath>\暂存邮件\<主题>.altavik
        private void button_save_Click(object sender, EventArgs e)
        {
            int i;
            string sTitle = textBox_title.Text.Trim();
            string sPathName = Form1.g_mainPath + "\\暂存邮件";
            string sInvalidChars = "\\/:*?\"<>|";

            // The trimmed subject must be non-empty because it becomes the file name.
            if (sTitle == "")
            {
                commonTools.msgbox("请先输入邮件的主题，暂存的文件以主题命名", "", "info");
                textBox_title.Select();
                return;
            }
            // Each of \ / : * ? " < > | becomes '_', so a subject "Q3: plan?" is saved as "Q3_
            // plan_.altavik". An existing draft with the same cleaned subject is overwritten.
            for (i = 0; i < sInvalidChars.Length; i++)
            {
                sTitle = sTitle.Replace(sInvalidChars[i], '_');
            }

            try
            {
                if (!Directory.Exists(sPathName))
                {
                    Directory.CreateDirectory(sPathName);
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement root = xmlDoc.CreateElement("MAIL");
                xmlDoc.AppendChild(root);
                AddXmlElement(root, "SENDTO", textBox_sendTo.Text);
                AddXmlElement(root, "COPYTO", textBox_copyTo.Text);
                // The untrimmed subject is stored, not the cleaned file name.
                AddXmlElement(root, "SUBJECT", textBox_title.Text);
                AddXmlElement(root, "BODY", textBox_body.Text);
                // Only attachment paths are stored, one ATTACHMENT element each, not the file
                // contents.
                for (i = 0; i < listBox_attachment.Items.Count; i++)
                {
                    AddXmlElement(root, "ATTACHMENT", listBox_attachment.Items[i].ToString());
                }
                xmlDoc.Save(sPathName + "\\" + sTitle + ".altavik");
                commonTools.msgbox("邮件已经暂存，以后可以打开暂存的邮件继续编辑。", "", "info");
            }
            catch (Exception ex)
            {
                commonTools.msgbox("暂存邮件出错：\n\n" + ex.Message);
            }
        }

        /// <summary>
        /// InnerText escapes markup characters, so any text read back through GetXmlText comes out
        /// unchanged apart from line endings.
        /// </summary>
        private void AddXmlElement(XmlElement parent, string sName, string sValue)
        {
            XmlElement node = parent.OwnerDocument.CreateElement(sName);
            node.InnerText = sValue;
            parent.AppendChild(node);
        }

        /// <summary>
        /// A missing element yields "". Turning \r\n into \n first and then expanding every \n
        /// keeps existing pairs from becoming \r\r\n: for example, "a\r\nb\nc" becomes
        /// "a\r\nb\r\nc".
        /// </summary>
        private string GetXmlText(XmlDocument xmlDoc, string sPath)
        {
            XmlNode node = xmlDoc.SelectSingleNode(sPath);
            if (node == null)
                return "";
            //XML读入时换行变成了\n，文本框需要\r\n
            return node.InnerText.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        private void LoadSavedMail(string sFile)
        {
            int i;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(sFile);
                textBox_sendTo.Text = GetXmlText(xmlDoc, "/MAIL/SENDTO");
                textBox_copyTo.Text = GetXmlText(xmlDoc, "/MAIL/COPYTO");
                textBox_title.Text = GetXmlText(xmlDoc, "/MAIL/SUBJECT");
                textBox_body.Text = GetXmlText(xmlDoc, "/MAIL/BODY");
                XmlNodeList nodelist = xmlDoc.SelectNodes("/MAIL/ATTACHMENT");
                // Empty and duplicate paths are skipped, and paths are not checked for existence
                // here. On any load error the message is shown, and fields already filled stay as
                // they are.
                for (i = 0; i < nodelist.Count; i++)
                {
                    if (nodelist[i].InnerText != "" && !listBox_attachment.Items.Contains(nodelist[i].InnerText))
                        listBox_attachment.Items.Add(nodelist[i].InnerText);
                }
            }
            catch (Exception ex)
            {
                commonTools.msgbox("打开暂存的邮件出错：\n\n" + ex.Message);
            }
        }
        #endregion

        private void button_cancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog the same way as the close box; nothing is saved.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
