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
            int i;
            string tempValue = "";

            SelectPersonForm2 selectPersonForm = new SelectPersonForm2();
            selectPersonForm.selectedPersons = textBox_copyTo.Text;
            selectPersonForm.multiSelect = true;
            if (selectPersonForm.ShowDialog() == DialogResult.OK)
            {
                for (i = 0; i < selectPersonForm.listBox1.Items.Count; i++)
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

        private void button_ok_Click(object sender, EventArgs e)
        {
            string sData;
            string sResult;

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

            button_ok.Enabled = false;
            button_cancel.Enabled = false;
            label_status.Text = "正在发送，请稍候......";
            Application.DoEvents();

            sResult = xHttp.HTTPPost(sUrl, sData, Form1.g_userName, Form1.getUserPassword());

            button_ok.Enabled = true;
            button_cancel.Enabled = true;
            label_status.Text = "";
            //FAIL时HttpTool已经提示过，窗口保留以便重试
            if (sResult == "FAIL")
                return;
            if (sResult.IndexOf("操作成功") != -1)
            {
                commonTools.msgbox("回复成功！", "", "info");
                this.DialogResult = DialogResult.OK;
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
