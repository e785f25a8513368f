/*
 * A chat window for one conversation. It sends typed or quick-reply text over a socket passed in
 * by the caller, echoes that text into the transcript box, and, when closed, appends the
 * transcript to a per-contact daily RTF log. The send key and the quick replies come from WinQ.xml
 * under Form1.g_mainPath, and calling ReloadUserSetting re-reads them. When Form1.m_winQ is
 * present, it formats transcript lines, supplies the state that disables input, and is told when
 * the window closes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Net.Sockets;

namespace miniAlert
{
    public partial class ChatForm : Form
    {
        public string sUserName;   //自己
        public string sTalkWith;   //对方
        public string ID;          //会话ID
        /// <summary>
        /// True while this window is the active one; only the Activated and Deactivate handlers
        /// change it.
        /// </summary>
        public bool fActivated = false;
        /// <summary>
        /// The socket comes from the caller; this form only sends on it and does not close it.
        /// </summary>
        public Socket c;
        public string sSendMsgKey = "CtrlAndEnterKey";   //EnterKey 或 CtrlAndEnterKey

        public ChatForm(string userName, string talkWith, string chatFormID, Socket c)
        {
            this.sUserName = userName;
            this.sTalkWith = talkWith;
            // An empty ID means a new conversation, which gets a fresh 32-hex-digit GUID with no
            // hyphens.
            if (chatFormID != "")
            {
                this.ID = chatFormID;
            }
            else
            {
                this.ID = Guid.NewGuid().ToString("N");
            }
            this.c = c;

            InitializeComponent();

            this.Text = "与 " + talkWith + " 交谈";
            ReloadUserSetting();

            // Input is disabled while the shared session is offline or still logging in; this
            // class itself does not re-enable it.
            if (Form1.m_winQ != null && (Form1.m_winQ.UserState == WinQState.Offline || Form1.m_winQ.UserState == WinQState.Login))
            {
                this.textBox2.Enabled = false;
                this.BTNSendMsg.Enabled = false;
            }
        }

        /// <summary>
        /// 从WinQ.xml读取发送快捷键和快捷回复
        /// </summary>
        public void ReloadUserSetting()
        {
            string sQuickReply = "";
            // Resetting to the default first means a missing file or node, or any other value,
            // falls back to Ctrl+Enter.
            this.sSendMsgKey = "CtrlAndEnterKey";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(Form1.g_mainPath + "\\WinQ.xml");
                XmlNode node = xmlDoc.SelectSingleNode("/WinQ/SendMsgKey");
                if (node != null && node.InnerText == "EnterKey")
                {
                    this.sSendMsgKey = "EnterKey";
                }
                node = xmlDoc.SelectSingleNode("/WinQ/QuickReply");
                if (node != null)
                {
                    sQuickReply = node.InnerText;
                }
            }
            catch (Exception ex)
            {
                // Any load or parse error is swallowed, which keeps the defaults: Ctrl+Enter and
                // no quick replies.
                _ = ex.Message;
            }

            if (this.sSendMsgKey == "EnterKey")
            {
                this.label_sendKey.Text = "按 Enter 发送，Ctrl+Enter 换行";
            }
            else
            {
                this.label_sendKey.Text = "按 Ctrl+Enter 发送";
            }

            // The menu is rebuilt on every call, with one item per non-blank trimmed line. For
            // example, 'OK\r\n\r\n Busy ' gives two items, 'OK' and 'Busy', because Trim also
            // removes the '\r'.
            this.contextMenu_quickReply.Items.Clear();
            string[] arr = sQuickReply.Split('\n');
            for (int i = 0; i < arr.Length; i++)
            {
                string sLine = arr[i].Trim();
                if (sLine != "")
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(sLine, null, new EventHandler(this.menu_quickReplyItem_Click));
                    this.contextMenu_quickReply.Items.Add(item);
                }
            }
            this.button_quickReply.Enabled = (this.contextMenu_quickReply.Items.Count > 0);
        }

        /// <summary>
        /// 发送消息：[to:对方#会话ID]内容§
        /// </summary>
        private void SendMessage(string sText)
        {
            // Whitespace-only text is not sent; any other text is sent untrimmed.
            if (sText.Trim() == "")
            {
                return;
            }
            try
            {
                // The frame is encoded with the system default code page. For example, peer 'bob',
                // ID 'abc' and text 'hi' give '[to:bob#abc]hi' followed by WinQ.EndChar.
                byte[] w = Encoding.Default.GetBytes("[to:" + this.sTalkWith + "#" + this.ID + "]" + sText + WinQ.EndChar);
                this.c.Send(w, 0, w.Length, SocketFlags.None);
                // The text is echoed to the transcript only after Send returns without throwing.
                if (Form1.m_winQ != null)
                {
                    Form1.m_winQ.AppendRTFText(this.richTextBox1, this.sUserName, sText);
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message;
                // On a send error, the text is shown as a failed message from the server instead
                // of as the user's own line.
                if (Form1.m_winQ != null)
                {
                    Form1.m_winQ.AppendRTFText(this.richTextBox1, "(服务器信息)", "消息发送失败：" + sText);
                }
            }
        }

        private void BTNSendMsg_Click(object sender, EventArgs e)
        {
            // Empty input only refocuses the box and leaves its content unchanged.
            if (this.textBox2.Text.Trim() == "")
            {
                this.textBox2.Focus();
                return;
            }
            SendMessage(this.textBox2.Text);
            // The box is cleared even when sending failed, because SendMessage records the failure
            // in the transcript.
            this.textBox2.Text = "";
            this.textBox2.Focus();
        }

        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is handled; other keys type normally.
            if (e.KeyCode != Keys.Return)
            {
                return;
            }
            if (this.sSendMsgKey == "EnterKey")
            {
                // In Enter mode, Ctrl+Enter inserts a line break at the caret and moves the caret
                // past its two characters.
                if (e.Control)
                {
                    //Ctrl+Enter换行
                    int pos = this.textBox2.SelectionStart;
                    this.textBox2.SelectedText = "\r\n";
                    this.textBox2.SelectionStart = pos + 2;
                }
                else
                {
                    BTNSendMsg_Click(null, null);
                }
                // Suppressing the key press stops the multiline box from also inserting its own
                // newline.
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.Control)
            {
                BTNSendMsg_Click(null, null);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void button_quickReply_Click(object sender, EventArgs e)
        {
            // The menu opens directly under the button's bottom-left corner.
            this.contextMenu_quickReply.Show(this.button_quickReply, 0, this.button_quickReply.Height);
        }

        private void menu_quickReplyItem_Click(object sender, EventArgs e)
        {
            // Quick replies go out only while sending is enabled, so they follow the same offline
            // lockout as the input box.
            if (this.BTNSendMsg.Enabled)
            {
                SendMessage(((ToolStripMenuItem)sender).Text);
                this.textBox2.Focus();
            }
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ChatForm_Activated(object sender, EventArgs e)
        {
            this.fActivated = true;
        }

        private void ChatForm_Deactivate(object sender, EventArgs e)
        {
            this.fActivated = false;
        }

        private void ChatForm_Shown(object sender, EventArgs e)
        {
            this.textBox2.Focus();
        }

        private void ChatForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The log is saved before the window unregisters from m_winQ.
            SaveMessageLog();
            if (Form1.m_winQ != null)
            {
                Form1.m_winQ.RemoveChatForm(this);
            }
        }

        /// <summary>
        /// 保存聊天记录到 msglog\对方-日期.rtf，同一天的记录接在原文件后面
        /// </summary>
        private void SaveMessageLog()
        {
            // An empty transcript writes no file.
            if (this.richTextBox1.Text == "")
            {
                return;
            }
            try
            {
                string sLogPath = Form1.g_mainPath + "\\msglog";
                if (!Directory.Exists(sLogPath))
                {
                    Directory.CreateDirectory(sLogPath);
                }
                // There is one file per contact per day, named peer, hyphen, year-month-day, then
                // '.rtf'.
                string sFileName = sLogPath + "\\" + this.sTalkWith + "-" + string.Format("{0:yyyy-MM-dd}", DateTime.Now) + ".rtf";
                string sRtf = GetLogRtf(this.richTextBox1);
                // If today's file already exists, it is loaded into a scratch box, a line break is
                // added, and this transcript's RTF is inserted at the end. The whole file is then
                // rewritten with the new part appended.
                if (File.Exists(sFileName))
                {
                    using (RichTextBox rtb = new RichTextBox())
                    {
                        rtb.LoadFile(sFileName, RichTextBoxStreamType.RichText);
                        rtb.AppendText("\r\n");
                        rtb.Select(rtb.TextLength, 0);
                        rtb.SelectedRtf = sRtf;
                        sRtf = GetLogRtf(rtb);
                    }
                }
                File.WriteAllText(sFileName, sRtf);
            }
            catch (Exception ex)
            {
                // Any file or RTF error is swallowed, so closing the window never fails because of
                // logging.
                _ = ex.Message;
            }
        }

        /// <summary>
        /// 取RichTextBox的RTF。Mono的RichTextBox把汉字写成\'4F60（4位十六进制的字符码），读回来是乱码，改成RTF的\u20320?
        /// </summary>
        private string GetLogRtf(RichTextBox rtb)
        {
            string sRtf = rtb.Rtf;
            // The rewrite runs only under the Mono runtime, which is detected by the presence of
            // the Mono.Runtime type.
            if (Type.GetType("Mono.Runtime") != null)
            {
                sRtf = Regex.Replace(sRtf, @"\\'([0-9A-F]{4})", delegate(Match m)
                {
                    return "\\u" + ((short)Convert.ToUInt16(m.Groups[1].Value, 16)).ToString() + "?";
                });
            }
            return sRtf;
        }
    }
}
