/*
 * Loads one schedule item into the controls and saves it back to the server. Callers set sID, and
 * optionally xmldoc, before showing the form. Load finds the ITEM whose UNID equals sID and fills
 * the controls from that item's child nodes by position. On OK the handler requires a start time
 * whenever an alert is requested, then posts the controls as a form body and closes with
 * DialogResult.OK unless the reply is exactly "FAIL". The two CheckedChanged handlers keep the
 * time pickers and alert options enabled in step with their check boxes.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using GarvoTec;


namespace miniAlert
{
    public partial class ScheduleForm : Form
    {
        public CommonTools commonTools;
        /// <summary>
        /// When left null, Load reads schedule.xml itself; a caller may set it first so an already
        /// loaded document is reused.
        /// </summary>
        public XmlDocument xmldoc;
        /// <summary>
        /// Empty makes Load leave the designer defaults in place; otherwise it is matched against
        /// UNID and inserted into the save URL path.
        /// </summary>
        public string sID; //如果为指定，那么更新而不是创建
        public HttpTool xHttp;
        public ScheduleForm()
        {
            xmldoc = null;
            commonTools = new CommonTools();
            xHttp = new GarvoTec.HttpTool();
            sID = "";
            InitializeComponent();
        }

        /// <summary>
        /// Seeds the dialog with the current text, and on OK rebuilds the text from listBox1; items
        /// "A" and "B" give "A,B," and then "A,B" after the trailing comma is cut.
        /// </summary>
        private void button_selectPerson_Click(object sender, EventArgs e)
        {
            SelectPersonForm2 dlg = new SelectPersonForm2();
            //设置默认的值
            dlg.selectedPersons = textBox_relatePerson.Text;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                int nCount;
                string strAllSelected;
                nCount = dlg.listBox1.Items.Count;
                strAllSelected = "";
                for (int i = 0; i < nCount; i++)
                {
                    strAllSelected += dlg.listBox1.Items[i].ToString() + ",";
                }
                // An empty list leaves the existing text unchanged rather than clearing it.
                if (strAllSelected != "")
                {
                    textBox_relatePerson.Text = strAllSelected.Substring(0, strAllSelected.Length - 1);
                }
            }
        }
        // 初始化
        private void ScheduleForm_Load(object sender, EventArgs e)
        {
            label_status.Text = "";
            // Minutes is the default unit; a stored alert may override it further down.
            comboBox_preAlertType.SelectedIndex = 0;
            textBox_appointmentTitle.Focus();
            if (sID == "")
            {
                return;
            }
            try
            {
                if (xmldoc == null)
                {
                    xmldoc = new XmlDocument();
                    xmldoc.Load(Form1.g_mainPath + "\\schedule.xml");
                }
                DateTime date1;
                // sID is placed inside single quotes in the XPath. The child nodes are read by
                // position (0 title, 1 date, 2 start, 3 end, 4 type, 5 persons, 6 alert, 8
                // periodic), so the XML must keep that order. If no node matches, the controls
                // keep their defaults and no message is shown.
                XmlNode node = xmldoc.SelectSingleNode("/SCHEDULE/ITEM[UNID='" + sID + "']");
                if (node != null)
                {
                    if (node.ChildNodes[8].InnerText != "")
                    {
                        string strPeriodic = node.ChildNodes[8].InnerText;
                        // The last 33 characters are dropped and '|' becomes a space. A value
                        // shorter than 33 characters makes Substring throw, and the catch below
                        // reports that.
                        strPeriodic = strPeriodic.Substring(0, strPeriodic.Length - 33);
                        strPeriodic = strPeriodic.Replace('|', ' ');
                        if (strPeriodic.IndexOf("每周") != -1)
                        {
                            // Every digit 1 to 7 in the string is replaced, with 1 mapped to
                            // Sunday (日) and 7 to Saturday (六).
                            strPeriodic = strPeriodic.Replace('1', '日');
                            strPeriodic = strPeriodic.Replace('2', '一');
                            strPeriodic = strPeriodic.Replace('3', '二');
                            strPeriodic = strPeriodic.Replace('4', '三');
                            strPeriodic = strPeriodic.Replace('5', '四');
                            strPeriodic = strPeriodic.Replace('6', '五');
                            strPeriodic = strPeriodic.Replace('7', '六');
                            
                        }
                        label_periodic.Visible = true;
                        label_periodic.Text = "提示：此为周期性任务，"+ strPeriodic +" 执行";
                    }
                    if (node.ChildNodes[2].InnerText != "")
                    {
                        StartTime.Text = node.ChildNodes[2].InnerText;
                        // Setting Checked raises CheckedChanged, which enables both time pickers.
                        checkBox_needStartTime.Checked = true;
                    }
                    if (node.ChildNodes[3].InnerText != "")
                    {
                        EndTime.Text = node.ChildNodes[3].InnerText;
                    }
                
                    textBox_appointmentTitle.Text = node.ChildNodes[0].InnerText;
                    date1 = commonTools.TextToDate(node.ChildNodes[1].InnerText);
                    // A date in year 1, the DateTime default, leaves the picker's current value in
                    // place.
                    if (date1.Year != 1)
                    {
                        dateTimePicker1.Value = date1;
                    }
                    textBox_relatePerson.Text = node.ChildNodes[5].InnerText;
                    if (node.ChildNodes[6].InnerText == "")
                    {
                        checkBox_needAlert.Checked = false;
                        // The checkbox is already unchecked by default, so its handler may not
                        // fire; the panel is disabled directly.
                        panel_moreOption.Enabled = false;
                    }
                    else
                    {
                        // Element 1 is the lead time. A non-numeric value or one above the 1000
                        // maximum throws before the flags below are set.
                        string[] arrAlert = node.ChildNodes[6].InnerText.Split('|');
                        if (arrAlert.Length > 1)
                        {
                            numericUpDown_preAlertTime.Value = int.Parse(arrAlert[1]);
                        }
                        else
                        {
                            numericUpDown_preAlertTime.Value = 5;
                        }
                        checkBox_needAlert.Checked = true;
                        // The flags come from substring searches on the whole alert text; the unit
                        // is minutes if "minute" appears anywhere and days otherwise.
                        checkBox_alertSMS.Checked = (node.ChildNodes[6].InnerText.IndexOf("sms") != -1);
                        checkBox_alertPopup.Checked = (node.ChildNodes[6].InnerText.IndexOf("popup") != -1);
                        comboBox_preAlertType.SelectedIndex = (node.ChildNodes[6].InnerText.IndexOf("minute") != -1 ? 0 : 1);
                    }
                    switch (node.ChildNodes[4].InnerText)
                    {
                        case "备忘":
                            radio_typeMemo.Checked = true;
                        break;
                        case "会议":
                            radio_typeMeeting.Checked = true;
                        break;
                        case "待办事宜":
                            radio_typeTodo.Checked = true;
                        break;
                        // Any unrecognised type string selects the "other" radio button.
                        default:
                            radio_typeElse.Checked = true;
                        break;
                    }
                }
            }
            catch (System.Exception e1)
            {
                // The form stays open with whatever controls were filled before the failure.
                commonTools.msgbox(e1.Message , "", "");
            }
        }
        // 更新日程到服务器
        private bool UpdateScheduleToServer()
        {
            
            label_status.Text = "正在连接服务器更新您的修改......";
            // The buttons are disabled and DoEvents lets the status text repaint before the post
            // blocks the UI thread.
            button_ok.Enabled = false;
            button_cancel.Enabled = false;
            System.Windows.Forms.Application.DoEvents();
             
            string url = Form1.g_serverName + "/weboa/common/schedule.nsf/0/" + sID + "?SaveDocument";
            string apptype = "", informtype = "";
            string _data;
            // The date goes out as yyyy-MM-dd, for example 2024-03-05.
            string curDate = string.Format("{0:yyyy-MM-dd}", dateTimePicker1.Value);
            if (radio_typeMemo.Checked)
            {
                apptype = "备忘";
            }
            else if (radio_typeTodo.Checked)
            {
                apptype = "待办事宜";
            }
            else if (radio_typeMeeting.Checked)
            {
                apptype = "会议";
            } else {
                apptype = "其他";
            }
            // With both boxes checked this gives "popup,sms"; with neither it gives an empty
            // InformType.
            if (checkBox_alertPopup.Checked) {
                informtype = "popup";
            }
            if (checkBox_alertSMS.Checked) {
                if (informtype == "") {
                    informtype = "sms";
                } else {
                    informtype += ",sms";
                }
            }
            // The typed values are URL-encoded in the same encoding as the body (HTTPPost sends
            // it in the system default), so '&', '=' or '%' in them stay part of the value.
            _data = "Title=" + System.Web.HttpUtility.UrlEncode(textBox_appointmentTitle.Text, System.Text.Encoding.Default)
                    + "&Planner=" + Form1.g_userName2
                    + "&AppointmentKey=" + apptype
                    + "&CurDate="+ curDate;
            // The picker text is sent even when "指定时间" is unchecked and the pickers are disabled.
            _data += "&StartTime=" + StartTime.Text + "&EndTime=" + EndTime.Text;
            if (checkBox_needAlert.Checked)
            {   
                // The combo text is mapped to "minute" or "day", the tokens Load searches for when
                // it reads an alert back.
                _data += "&IsAlert=Y&pre=" + numericUpDown_preAlertTime.Value
                     + "&pre_type=" + (comboBox_preAlertType.SelectedItem.ToString()=="分钟"?"minute":"day")
                     + "&InformType=" + informtype;
            }
            else
            {
                _data += "&IsAlert=N";
            }
            if (textBox_relatePerson.Text.Trim()!="")
            {
                _data += "&RelatedPerson="+System.Web.HttpUtility.UrlEncode(textBox_relatePerson.Text, System.Text.Encoding.Default);
            }
            string strOut = xHttp.HTTPPost(url, _data, Form1.g_userName, Form1.getUserPassword());
            // Only the exact reply "FAIL" counts as failure; in that case the buttons are restored
            // and the dialog stays open.
            if (strOut =="FAIL") {
                button_ok.Enabled = true;
                button_cancel.Enabled = true;
                label_status.Text = "";
                return false;
            }
            // Any other reply returns true, so the dialog closes even when the raw server text,
            // rather than the success message, was shown.
            if (strOut.IndexOf("保存成功") != -1)
            {
                commonTools.msgbox("更新成功！","","info");
            }
            else
            {
                commonTools.msgbox(strOut,"","");
            }
            return true;
        }        

        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Blocks saving an alert with no start time and moves focus to the checkbox that
            // enables it.
            if (checkBox_needAlert.Checked ==true && checkBox_needStartTime.Checked ==false) 
            {
                commonTools.msgbox("要实现提醒功能，请首先指定开始时间", "", "info");
                checkBox_needStartTime.Select();
                return;
            }
            // DialogResult is set only on success, because assigning it is what closes the modal
            // dialog.
            if (UpdateScheduleToServer())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void checkBox_needStartTime_CheckedChanged(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Checked == true)
            {
                StartTime.Enabled = true;
                EndTime.Enabled = true;
            }
            else
            {
                StartTime.Enabled = false;
                EndTime.Enabled = false;
            }
        }

        private void checkBox_needAlert_CheckedChanged(object sender, EventArgs e)
        {
            // Shared by user clicks and by Load setting Checked, so the panel always follows the
            // checkbox.
            panel_moreOption.Enabled = checkBox_needAlert.Checked == true;
        }
    }
}
