/*
 * Posts a one-field reply to sUrl, either a comment or an extra idea depending on sType, plus a
 * copy-to list. SendReply is the shared sender that ReplyBBSForm also uses. It locks the caller's
 * buttons, posts with the signed-in user's name and password, and judges success by a marker in
 * the response text.
 */
using System;
using System.Web;
using System.Windows.Forms;

namespace miniAlert
{
    public partial class ReplyForm : Form
    {
        public string sUrl;                     //提交回复的网址
        public string sType;                    //"dianping"为回复点评，否则为回复额外的想法
        private CommonTools commonTools;
        private GarvoTec.HttpTool xHttp;

        public ReplyForm()
        {
            sUrl = "";
            sType = "";
            commonTools = new CommonTools();
            xHttp = new GarvoTec.HttpTool();
            InitializeComponent();
        }

        private void ReplyForm_Load(object sender, EventArgs e)
        {
            label_status.Text = "";
            // Only the label changes here; button_ok_Click checks sType again to pick the field
            // name that is sent.
            if (sType == "dianping")
                label1.Text = "点评内容：";
            textBox_content.Select();
        }

        private void button_selectCopyTo_Click(object sender, EventArgs e)
        {
            textBox_copyTo.Text = SelectPersonForm2.SelectPersons(textBox_copyTo.Text);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            string sData;

            if (textBox_content.Text.Trim() == "")
            {
                commonTools.msgbox("请输入回复的内容", "", "info");
                textBox_content.Select();
                return;
            }

            //表单数据，UTF-8网址编码
            if (sType == "dianping")
                sData = "Comment=" + HttpUtility.UrlEncode(textBox_content.Text);
            else
                sData = "ExtraIdea=" + HttpUtility.UrlEncode(textBox_content.Text);
            // CopyTo is appended in both cases, giving for example "Comment=...&CopyTo=".
            sData += "&CopyTo=" + HttpUtility.UrlEncode(textBox_copyTo.Text);

            SendReply(this, xHttp, sUrl, sData, button_ok, button_cancel, label_status);
        }

        //发送回复，ReplyBBSForm 也用：成功时提示并关闭窗口，否则显示服务器的回应
        internal static void SendReply(Form form, GarvoTec.HttpTool xHttp, string sUrl, string sData, Button button_ok, Button button_cancel, Label label_status)
        {
            string sResult;
            CommonTools commonTools = new CommonTools();

            // Disabling both buttons stops a second send or a cancel while the request runs.
            button_ok.Enabled = false;
            button_cancel.Enabled = false;
            label_status.Text = "正在发送，请稍候......";
            // DoEvents lets the disabled buttons and status text repaint before HTTPPost blocks
            // the UI thread.
            Application.DoEvents();

            sResult = xHttp.HTTPPost(sUrl, sData, Form1.g_userName, Form1.getUserPassword());

            // Controls are restored before the result is checked, so every outcome below leaves
            // the form usable for another try.
            button_ok.Enabled = true;
            button_cancel.Enabled = true;
            label_status.Text = "";
            //FAIL时HttpTool已经提示过，窗口保留以便重试
            if (sResult == "FAIL")
                return;
            // Success is recognized only by "操作成功" appearing in the response; any other response
            // is shown as-is and the dialog stays open.
            if (sResult.IndexOf("操作成功") != -1)
            {
                commonTools.msgbox("回复成功！", "", "info");
                // The result is set on the form passed in, so a ReplyBBSForm caller closes the
                // same way as a ReplyForm.
                form.DialogResult = DialogResult.OK;
            }
            else
            {
                commonTools.msgbox(sResult);
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
