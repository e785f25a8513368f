/*
 * Edits the WinQ.xml settings: the send key, quick replies, two sound files with on/off flags, and
 * the alert auto-close time. Load seeds the auto-close value from
 * Form1.g_autoCloseAlertWindowTime, calls Form1.InitWinQSetting, then reads elements under /WinQ,
 * which override the defaults; read errors are ignored. OK checks the enabled sound files, reloads
 * the file, writes the five elements through SetElement, saves, and then copies the sound and
 * auto-close values into Form1's globals. checkBox_CheckedChanged keeps each input enabled only
 * while its checkbox is ticked.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace miniAlert
{
    public partial class WinQSettingForm : Form
    {
        public CommonTools commonTools;
        /// <summary>
        /// Set in the constructor; both load and save use this path.
        /// </summary>
        public string sSettingFile;

        public WinQSettingForm()
        {
            commonTools = new CommonTools();
            sSettingFile = Form1.g_mainPath + "\\WinQ.xml";
            InitializeComponent();
        }

        //读取WinQ.xml
        private void WinQSettingForm_Load(object sender, EventArgs e)
        {
            XmlNode node = null;

            // Ctrl+Enter is the default; only a SendMsgKey of exactly "EnterKey" switches the
            // choice.
            this.radio_ctrlEnterKey.Checked = true;
            // A global of 0 leaves the box unticked and the spinner at its designer value of 60;
            // the XML below can override both.
            this.checkBox_autoClose.Checked = (Form1.g_autoCloseAlertWindowTime > 0);
            // Assigning a Value outside Minimum..Maximum (5..3600) throws, so values out of range
            // are skipped.
            if (Form1.g_autoCloseAlertWindowTime >= this.numericUpDown_autoClose.Minimum && Form1.g_autoCloseAlertWindowTime <= this.numericUpDown_autoClose.Maximum)
            {
                this.numericUpDown_autoClose.Value = Form1.g_autoCloseAlertWindowTime;
            }

            // Called before the file is opened; if that load fails, the exception is swallowed
            // below and these defaults stay.
            Form1.InitWinQSetting();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(sSettingFile);

                node = xmlDoc.SelectSingleNode("/WinQ/SendMsgKey");
                if (node != null && node.InnerText == "EnterKey")
                {
                    this.radio_enterKey.Checked = true;
                }

                node = xmlDoc.SelectSingleNode("/WinQ/QuickReply");
                if (node != null)
                {
                    // Lines are trimmed, which drops a '\r', blank lines are dropped, and the rest
                    // are joined with "\r\n": "OK\n\n On my way" shows as "OK\r\nOn my way\r\n".
                    string[] arr = node.InnerText.Split('\n');
                    string sText = "";
                    for (int i = 0; i < arr.Length; i++)
                    {
                        if (arr[i].Trim() != "")
                        {
                            sText += arr[i].Trim() + "\r\n";
                        }
                    }
                    this.textBox_quickReply.Text = sText;
                }

                node = xmlDoc.SelectSingleNode("/WinQ/Sound1");
                if (node != null)
                {
                    this.textBox_sound1.Text = node.InnerText;
                    // The flag is taken from the first attribute whatever its name, and is ticked
                    // only when its value is "1".
                    this.checkBox_sound1.Checked = (node.Attributes.Count > 0 && node.Attributes[0].InnerText == "1");
                }

                node = xmlDoc.SelectSingleNode("/WinQ/Sound2");
                if (node != null)
                {
                    this.textBox_sound2.Text = node.InnerText;
                    this.checkBox_sound2.Checked = (node.Attributes.Count > 0 && node.Attributes[0].InnerText == "1");
                }

                node = xmlDoc.SelectSingleNode("/WinQ/AutoCloseAlertWindowTime");
                if (node != null)
                {
                    this.checkBox_autoClose.Checked = (node.Attributes.Count > 0 && node.Attributes[0].InnerText == "1");
                    int iTime = 0;
                    // Values under 5 are multiplied by 60, so "3" becomes 180 seconds; "4000" is
                    // out of range and the spinner keeps its earlier value.
                    if (int.TryParse(node.InnerText, out iTime))
                    {
                        if (iTime < 5)
                        {
                            iTime *= 60;
                        }
                        if (iTime >= this.numericUpDown_autoClose.Minimum && iTime <= this.numericUpDown_autoClose.Maximum)
                        {
                            this.numericUpDown_autoClose.Value = iTime;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read error is ignored, and the controls keep the defaults set above.
                _ = ex.Message;
            }
            // Setting Checked raises CheckedChanged only when the value changes, so the enabled
            // states are synced once here by hand.
            checkBox_CheckedChanged(null, null);
        }

        /// <summary>
        /// Shared by all three checkboxes; it ignores the sender and recomputes every dependent
        /// control.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            this.textBox_sound1.Enabled = this.checkBox_sound1.Checked;
            this.button_sound1.Enabled = this.checkBox_sound1.Checked;
            this.textBox_sound2.Enabled = this.checkBox_sound2.Checked;
            this.button_sound2.Enabled = this.checkBox_sound2.Checked;
            this.numericUpDown_autoClose.Enabled = this.checkBox_autoClose.Checked;
        }

        private void button_sound1_Click(object sender, EventArgs e)
        {
            SelectSoundFile(this.textBox_sound1);
        }

        private void button_sound2_Click(object sender, EventArgs e)
        {
            SelectSoundFile(this.textBox_sound2);
        }

        private void SelectSoundFile(TextBox tb)
        {
            // The dialog starts at the current file only if it exists; otherwise the name is
            // cleared. The text box is changed only on OK.
            if (tb.Text != "" && File.Exists(tb.Text))
            {
                this.openFileDialog1.FileName = tb.Text;
            }
            else
            {
                this.openFileDialog1.FileName = "";
            }
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tb.Text = this.openFileDialog1.FileName;
            }
        }

        //保存到WinQ.xml
        private void button_ok_Click(object sender, EventArgs e)
        {
            // Only enabled sounds are checked; an empty path fails File.Exists.
            if (this.checkBox_sound1.Checked && !File.Exists(this.textBox_sound1.Text))
            {
                commonTools.msgbox("新事项提醒的声音文件不存在，请重新选择。", "", "error");
                return;
            }
            if (this.checkBox_sound2.Checked && !File.Exists(this.textBox_sound2.Text))
            {
                commonTools.msgbox("日程提醒的声音文件不存在，请重新选择。", "", "error");
                return;
            }

            try
            {
                // The file is read again before writing, so elements other than the five set below
                // are kept.
                Form1.InitWinQSetting();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(sSettingFile);
                XmlNode nodeparent = xmlDoc.SelectSingleNode("/WinQ");

                SetElement(xmlDoc, nodeparent, "SendMsgKey", this.radio_enterKey.Checked ? "EnterKey" : "CtrlAndEnterKey", null);

                // The same trim-and-drop rule as Load, joined with "\n" and no trailing newline:
                // "A\r\n\r\nB\r\n" is saved as "A\nB".
                string[] arr = this.textBox_quickReply.Text.Split('\n');
                string sQuickReply = "";
                for (int i = 0; i < arr.Length; i++)
                {
                    if (arr[i].Trim() != "")
                    {
                        sQuickReply += (sQuickReply == "" ? "" : "\n") + arr[i].Trim();
                    }
                }
                SetElement(xmlDoc, nodeparent, "QuickReply", sQuickReply, null);

                SetElement(xmlDoc, nodeparent, "Sound1", this.textBox_sound1.Text, this.checkBox_sound1.Checked ? "1" : "0");
                SetElement(xmlDoc, nodeparent, "Sound2", this.textBox_sound2.Text, this.checkBox_sound2.Checked ? "1" : "0");
                // ToString("0") writes the decimal with no fraction, for example "60".
                SetElement(xmlDoc, nodeparent, "AutoCloseAlertWindowTime", this.numericUpDown_autoClose.Value.ToString("0"), this.checkBox_autoClose.Checked ? "1" : "0");

                xmlDoc.Save(sSettingFile);
            }
            catch (Exception ex)
            {
                // On failure the globals are left alone and the dialog stays open.
                commonTools.msgbox("保存设置失败：" + ex.Message, "", "error");
                return;
            }

            //立即生效，与Form1.Init读取WinQ.xml的结果相同
            Form1.g_sound1 = this.checkBox_sound1.Checked ? this.textBox_sound1.Text : "";
            // A disabled sound becomes "" in the global, while the XML keeps its path with
            // enabled="0".
            Form1.g_sound2 = this.checkBox_sound2.Checked ? this.textBox_sound2.Text : "";
            // 0 in the global means no auto-close, matching the "> 0" test in Load.
            Form1.g_autoCloseAlertWindowTime = this.checkBox_autoClose.Checked ? (int)this.numericUpDown_autoClose.Value : 0;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 设置/WinQ下的元素，sEnabled不为null时写入enabled属性（Form1.Init读取第一个属性）
        /// </summary>
        private void SetElement(XmlDocument xmlDoc, XmlNode nodeparent, string sName, string sValue, string sEnabled)
        {
            // Looks only at direct children by name; a missing element is created with an empty
            // namespace and appended at the end.
            XmlElement ele = (XmlElement)nodeparent.SelectSingleNode(sName);
            if (ele == null)
            {
                ele = xmlDoc.CreateElement(sName, "");
                nodeparent.AppendChild(ele);
            }
            ele.InnerText = sValue;
            if (sEnabled != null)
            {
                // All attributes are removed so that enabled is the only, and thus first,
                // attribute, the one Load reads through Attributes[0].
                ele.RemoveAllAttributes();
                ele.SetAttribute("enabled", sEnabled);
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel and makes it the
            // CancelButton, so Esc ends here too.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
