/*
 * Collects a subject, body and copy-to list for a forum reply, URL-encodes them into a form body
 * and hands the post to ReplyForm.SendReply. SendReply closes this dialog with OK on success. The
 * subject defaults to text taken from the window title.
 */
using System;
using System.Web;
using System.Windows.Forms;

namespace miniAlert
{
    public partial class ReplyBBSForm : Form
    {
        public string sUrl;                     //bbs.nsf/Reply?CreateDocument&BoardID=...&MainTopicUNID=...
        private CommonTools commonTools;
        private GarvoTec.HttpTool xHttp;

        public ReplyBBSForm()
        {
            sUrl = "";
            commonTools = new CommonTools();
            xHttp = new GarvoTec.HttpTool();
            InitializeComponent();
        }

        private void ReplyBBSForm_Load(object sender, EventArgs e)
        {
            label_status.Text = "";
            //调用者把主题放在标题栏：“论坛回复：主题”
            if (textBox_subject.Text == "")
                textBox_subject.Text = "回复：" + this.Text.Replace("论坛回复：", "");
            textBox_content.Select();
        }

        private void button_selectCopyTo_Click(object sender, EventArgs e)
        {
            // The current list goes to the picker, and the field is replaced by whatever the
            // picker returns.
            textBox_copyTo.Text = SelectPersonForm2.SelectPersons(textBox_copyTo.Text);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            string sData;

            // Subject is checked before content, so focus lands on the first empty field; CopyTo
            // is not required and may be sent empty.
            if (textBox_subject.Text.Trim() == "")
            {
                commonTools.msgbox("请输入回复的主题", "", "info");
                textBox_subject.Select();
                return;
            }
            if (textBox_content.Text.Trim() == "")
            {
                commonTools.msgbox("请输入回复的内容", "", "info");
                textBox_content.Select();
                return;
            }

            //表单数据，UTF-8网址编码
            sData = "Subject=" + HttpUtility.UrlEncode(textBox_subject.Text)
                  + "&Body=" + HttpUtility.UrlEncode(textBox_content.Text)
                  + "&CopyTo=" + HttpUtility.UrlEncode(textBox_copyTo.Text);

            // This form and its controls are passed so the shared sender can lock the buttons,
            // show progress and set this dialog's result.
            ReplyForm.SendReply(this, xHttp, sUrl, sData, button_ok, button_cancel, label_status);
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
