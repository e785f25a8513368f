/*
 * Implements the main form's schedule, address-book and browser-launch handlers. Creating an entry
 * starts in the calendar and entry controls and passes through createNewAppointment, which sends
 * an HTTP GET to the server's schedule agent. InitSchedule and GetAppointmentByDate then rebuild
 * the day list from xmlSchedule. Marking entries done and deleting them also send first and reload
 * afterwards, and each day-list item's Name carries the server document id used in those URLs. The
 * alert timer checks alertData against xmlSchedule and opens or re-triggers alert windows. The
 * address book is built from two XML files into treeView1 and listView_ad, split on backslash
 * paths and searched by XPath, while openUrl, openUrl2 and getLoginUrl open pages in a browser.
 */
using System;
using System.IO;
using System.Xml;


using System.ComponentModel;
using System.Text;
using System.Web;
using System.Windows.Forms;

using System.Diagnostics;


namespace miniAlert
{
	public partial class Form1   : System.Windows.Forms.Form
    {
        /// <summary>
        /// Saves the recent-contact list view into WinQ.xml as one comma-joined string. It goes
        /// under a RecentContact element keyed by the lower-cased server name, so each server keeps
        /// its own list. Any failure, such as a missing or malformed file, is swallowed and nothing
        /// is written.
        /// </summary>
        private void SaveSetting()
        {
            string s_Recent = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(g_mainPath + "\\WinQ.xml");

                //记录最近打开的聊天对象
                int i;
                // The list is read under recentContactLock so the recent-contacts list view is not changed
                // while its items are being joined.
                lock (this.recentContactLock)
                {
                    for (i = 0; i < this.listView_adRecent.Items.Count; i++)
                    {
                        s_Recent += this.listView_adRecent.Items[i].Text + ",";
                    }

                    // Drops the trailing comma: for items "a" and "b" the loop yields "a,b," and
                    // this leaves "a,b". With no items the string stays empty and the element is
                    // written empty.
                    if (s_Recent != "")
                    {
                        s_Recent = s_Recent.Substring(0, s_Recent.Length - 1);
                    }
                }
                // Looks up this server's element; when none exists, a new one is created carrying
                // the same lower-cased server attribute.
                XmlElement ele = (XmlElement)xmlDoc.SelectSingleNode("/WinQ/RecentContact[@server='" + g_serverName.ToLower() + "']");
                if (ele == null)
                {
                    ele = xmlDoc.CreateElement("RecentContact", "");
                    ele.SetAttribute("server", g_serverName.ToLower());
                }
                ele.InnerText = s_Recent;

                XmlNode nodeparent = xmlDoc.SelectSingleNode("/WinQ");
                if (nodeparent != null)
                {
                    // AppendChild on an element already in the document moves it to the end of
                    // /WinQ instead of duplicating it, while a new element is attached here. If
                    // the document has no /WinQ root, the new element stays detached and the file
                    // is saved unchanged.
                    nodeparent.AppendChild(ele);
                }

                xmlDoc.Save(g_mainPath + "\\WinQ.xml");
            }
            catch
            {
                ;
            }
        }


        /// <summary>
        /// Shows the third column (subitem index 2) of the first selected row in the status bar;
        /// when the selection becomes empty the status text is left as it was.
        /// </summary>
        private void listView2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.listView2.SelectedIndices.Count == 0)
            {
                return;
            }

            int idx = this.listView2.SelectedIndices[0];
            this.toolStripStatusLabel1.Text = this.listView2.Items[idx].SubItems[2].Text;
        }

        /// <summary>
        /// Same as the listView2 handler, but shows the fifth column (subitem index 4).
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.listView1.SelectedIndices.Count == 0)
            {
                return;
            }

            int idx = this.listView1.SelectedIndices[0];
            this.toolStripStatusLabel1.Text = this.listView1.Items[idx].SubItems[4].Text;
        }

        /// <summary>
        /// Rebuilds the day list for sDate, which must be in yyyy-MM-dd form because it is compared
        /// with each ITEM's DATE text by exact string equality. It reads xmlSchedule as
        /// InitSchedule left it, so callers reload the month first whenever the month may have
        /// changed.
        /// </summary>
        private void GetAppointmentByDate(string sDate)
        {
            int i = 0;
            ListViewItem item;
            int tempCount = 0;

            this.listView_richeng.Items.Clear();


            // Counts every ITEM in the schedule document regardless of date; this total is shown
            // in the column header next to the day's count.
            XmlNodeList nodeList = this.xmlSchedule.SelectNodes("/SCHEDULE/ITEM");
            tempCount = nodeList.Count;


            nodeList = this.xmlSchedule.SelectNodes("/SCHEDULE/ITEM[DATE='" + sDate + "']");


            for (i = 0; i < nodeList.Count; i++)
            {
                // Child positions are fixed. Child 0 is the text shown, child 7 becomes the item
                // Name that the done and delete handlers put into server URLs and match as UNID,
                // and child 8 is non-empty for repeating items.
                item = new ListViewItem(nodeList[i].ChildNodes[0].InnerText);
                item.Name = nodeList[i].ChildNodes[7].InnerText;

                if (nodeList[i].ChildNodes[8].InnerText != "")
                {
                    // Image index 4 marks a repeating item; menu_deleteAppointment checks for it
                    // before offering to delete the whole series.
                    item.ImageIndex = 4;
                }
                else
                {
                    item.ImageIndex = 0;
                }

                this.listView_richeng.Items.Add(item);
            }

            // When the document has no ITEM at all, the header shows the empty-month text;
            // otherwise it shows the day's count against the total, e.g. 2 and 15.
            if (tempCount == 0)
            {
                this.listView_richeng.Columns[0].Text = "日程内容【日期：" + sDate + "，本月暂时没有日程/备忘】";
            }
            else
            {
                this.listView_richeng.Columns[0].Text = "日程内容【日期：" + sDate + "，合计 " + nodeList.Count.ToString() + " 个/本月一共有 " + tempCount.ToString() + " 个】";
            }

        }


        /// <summary>
        /// The start and end time pickers are enabled only while the box is checked;
        /// createNewAppointment sends their text only under the same condition.
        /// </summary>
        private void checkBox_needStartTime_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBox_needStartTime.Checked)
            {
                this.StartTime.Enabled = true;
                this.EndTime.Enabled = true;
                this.StartTime.Focus();
            }
            else
            {
                this.StartTime.Enabled = false;
                this.EndTime.Enabled = false;
            }
        }

        /// <summary>
        /// Runs a create request from either the OK button or Enter in the title box. A repeat
        /// setting whose label lacks the no-repeat marker must be confirmed by the user first, but
        /// only while the extra options are switched on.
        /// </summary>
        private void handleNewAppointment()
        {
            if (checkBox_moreOption.Checked)
            {
                if (linkLabel_repeatSetting.Text.IndexOf("不重复") == -1)
                {
                    string tshow = "您确认要创建一个周期性任务吗？系统只会安排本年度剩余日期，当前设置为：" + "\n\n" +
                        linkLabel_repeatSetting.Text + " 执行";
                    if (commonTools.confirm(tshow) == false)
                    {
                        return;
                    }
                }
            }


            // The button and options panel are disabled during the blocking HTTP call, and
            // DoEvents lets the disabled state paint before it starts. Both are re-enabled whether
            // or not creation succeeded.
            this.button_ok.Enabled = false;
            this.panel1.Enabled = false;
            System.Windows.Forms.Application.DoEvents();


            // After success the month's schedule is reloaded before the day list is rebuilt,
            // because GetAppointmentByDate reads the data that InitSchedule loads.
            if (this.createNewAppointment())
            {
                System.DateTime dt = this.monthCalendar1.SelectionStart;

                string s = String.Format("{0:yyyy-MM}", dt);
                this.InitSchedule(s);

                s = String.Format("{0:yyyy-MM-dd}", dt);
                this.GetAppointmentByDate(s);

                this.textBox_appointmentTitle.Focus();
            }

            this.button_ok.Enabled = true;
            this.panel1.Enabled = true;
        }

        /// <summary>
        /// Validates the form, builds a GET query for the server's createNewTask agent and sends it
        /// with the user's credentials. It returns true only when the reply status is SUCCESS.
        /// Extra-option checks and parameters apply only while checkBox_moreOption is checked. On
        /// success the title and related-person boxes are cleared so the next entry starts empty.
        /// </summary>
        private bool createNewAppointment()
        {
            string strLink = "";
            string strType = "";
            string sResult = "";
            string tempStr = "";
            string strStatus = "";
            string strHtmlContentEncode = "";
            string strRelatePersonEncode = "";


            if (this.textBox_appointmentTitle.Text == "")
            {
                MessageBox.Show("请输入内容", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                this.textBox_appointmentTitle.Focus();
                return false;
            }
            if (checkBox_moreOption.Checked == true)
            {
                if (this.radio_typeElse.Checked && textBox_calendarType2.Text.Length > 8)
                {
                    MessageBox.Show("自定义分类请不要超过八个字", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    textBox_calendarType2.Focus();
                    return false;
                }
                if (this.radio_typeElse.Checked && textBox_calendarType2.Text == "")
                {
                    MessageBox.Show("请指定分类", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    textBox_calendarType2.Focus();
                    return false;
                }

                // Alerting needs at least one channel, popup or SMS; otherwise the InformType
                // parameter would carry neither.
                if (this.checkBox_needAlert.Checked && this.checkBox_alertPopup.Checked == false && this.checkBox_alertSMS.Checked == false)
                {
                    MessageBox.Show("您选择要进行提醒，但是没有选择一种提醒方式。请至少选择弹出窗口或者短信方式。", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    this.checkBox_alertPopup.Focus();
                    return false;
                }
            }


            tempStr = this.textBox_appointmentTitle.Text;
            if (tempStr.Length > 200)
            {
                commonTools.msgbox("提示：内容超过了２００个字符，超过部分将会被自动截掉", "", "");
            }
            // After the warning, the title is cut to 200 characters, and the related-person text
            // is cut to 188 characters below, both before URL encoding. The limits count
            // characters, so the encoded text can be longer.
            tempStr = tempStr.Length > 200 ? tempStr.Substring(0, 200) : tempStr;
            strHtmlContentEncode = HttpUtility.UrlEncode(tempStr);


            tempStr = this.textBox_relatePerson.Text;
            tempStr = tempStr.Length > 188 ? tempStr.Substring(0, 188) : tempStr;
            strRelatePersonEncode = HttpUtility.UrlEncode(tempStr);
            

            strLink = g_serverName + "/weboa/common/schedule.nsf/createNewTask?OpenAgent&Content=" + strHtmlContentEncode;
            // The date always comes from the calendar selection, in yyyy-MM-dd form.
            strLink += "&Date=" + String.Format("{0:yyyy-MM-dd}", this.monthCalendar1.SelectionStart);


            if (checkBox_moreOption.Checked == true)
            {
                strLink += "&RelatePerson=" + strRelatePersonEncode;

                if (checkBox_needStartTime.Checked)
                {
                    // The picker text is appended as displayed, without URL encoding.
                    strLink += "&StartTime=" + this.StartTime.Text + "&EndTime=" + this.EndTime.Text;
                }

                if (radio_typeMeeting.Checked)
                {
                    strType = "会议";
                }
                else if (radio_typeMemo.Checked)
                {
                    strType = "备忘";
                }
                else if (radio_typeTodo.Checked)
                {
                    strType = "待办事宜";
                }
                else
                {
                    // A custom category is used when none of the three fixed radio buttons is
                    // checked; validation above has already limited it to eight characters.
                    strType = this.textBox_calendarType2.Text;
                }
                strLink += "&Type=" + HttpUtility.UrlEncode(strType);

                if (checkBox_needAlert.Checked)
                {
                    strLink += "&IsAlert=Y";
                    strLink += "&Pre=" + this.numericUpDown_preAlertTime.Value.ToString();
                    // Only the minute unit maps to "minute"; any other combo selection is sent as
                    // "day".
                    strLink += "&PreType=" + (this.comboBox_preAlertType.SelectedItem.ToString() == "分钟" ? "minute" : "day");
                    // Produces "sms,popup", "sms," or ",popup" depending on which channels are
                    // checked; the comma is always present.
                    strLink += "&InformType=" + (this.checkBox_alertSMS.Checked ? "sms" : "") + "," + (this.checkBox_alertPopup.Checked ? "popup" : "");
                }

                // For repeating tasks, the first two characters of the label are sent as
                // RepeatType. In the rest of the label, each weekday character is mapped to a
                // digit from 1 to 7 in the order the replacements appear, so a remainder of 一,三
                // becomes 2,4.
                if (linkLabel_repeatSetting.Text.IndexOf("不重复") == -1)
                {
                    tempStr = linkLabel_repeatSetting.Text.Substring(2).Replace('日', '1');
                    tempStr = tempStr.Replace('一', '2');
                    tempStr = tempStr.Replace('二', '3');
                    tempStr = tempStr.Replace('三', '4');
                    tempStr = tempStr.Replace('四', '5');
                    tempStr = tempStr.Replace('五', '6');
                    tempStr = tempStr.Replace('六', '7');
                    strLink += "&RepeatType=" + linkLabel_repeatSetting.Text.Substring(0,2);
                    strLink += "&RepeatDays=" + tempStr;
                }
            }


            // HTTPGet reports failure with the literal "FAIL", which makes this method return
            // false without showing a message.
            sResult = http.HTTPGet(strLink, g_userName, getUserPassword());

            if (sResult == "FAIL")
            {
                return false;
            }

            // The status is taken from between the first "<!--" and the first "-->" of the reply,
            // so "<p><!--SUCCESS--></p>" yields "SUCCESS". Without a complete comment the whole
            // reply is used, and any status other than SUCCESS is shown to the user as the error.
            int p1 = sResult.IndexOf("<!--");
            if (p1 != -1)
            {
                int p2 = sResult.IndexOf("-->");
                if (p2 != -1)
                {
                    strStatus = sResult.Substring(p1 + 4, p2 - (p1 + 4));
                }
                else
                {
                    strStatus = sResult;
                }
            }
            else
            {
                strStatus = sResult;
            }


            if (strStatus != "SUCCESS")
            {
                MessageBox.Show(strStatus);
                return false;
            }

            this.textBox_appointmentTitle.Text = "";
            this.textBox_relatePerson.Text = "";

            return true;
        }





        
        private void button_ok_Click(object sender, System.EventArgs e)
        {
            handleNewAppointment();           
        }

        /// <summary>
        /// Enter submits the title directly. While the request runs, the box is disabled and the
        /// tip label shows a wait message; both are restored afterwards.
        /// </summary>
        private void textBox_appointmentTitle_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.textBox_appointmentTitle.Enabled = false;
                string beforeText = this.label_scheduleTip.Text;
                this.label_scheduleTip.Text = "正在连接服务器，请稍候......";
                System.Windows.Forms.Application.DoEvents();

                this.handleNewAppointment();



                this.textBox_appointmentTitle.Enabled = true;
                this.label_scheduleTip.Text = beforeText;

                // SuppressKeyPress stops the Enter key from reaching the text box after the
                // submit.
                e.SuppressKeyPress = true;
            }
        }


        
        /// <summary>
        /// The options panel and the tip label swap visibility, so exactly one of them is shown.
        /// </summary>
        private void checkBox_moreOption_CheckedChanged(object sender, System.EventArgs e)
        {
            this.panel1.Visible = ((CheckBox)sender).Checked;
            this.label_scheduleTip.Visible = ((CheckBox)sender).Checked == false;
        }

        /// <summary>
        /// Shows a note that SMS needs a separate system while SMS is checked, and clears the
        /// status text otherwise.
        /// </summary>
        private void checkBox_alertSMS_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBox_alertSMS.Checked)
            {
                this.toolStripStatusLabel1.Text = "提示：此功能需要有短信系统配合才能够生效";
            }
            else
            {
                this.toolStripStatusLabel1.Text = "";
            }
        }

        /// <summary>
        /// Reminds the user which calendar date the new entry will be filed under.
        /// </summary>
        private void textBox_appointmentTitle_Enter(object sender, System.EventArgs e)
        {
            this.toolStripStatusLabel1.Text = "※提示※ 您正在为【" + this.monthCalendar1.SelectionStart.ToShortDateString() + "】添加日程/备忘，写完之后直接按回车键就可以提交";
        }

        /// <summary>
        /// Does lazy set-up on a tab's first visit. On the address-book tab it focuses the
        /// department tree while the contact list is empty. On the net-disk tab it loads upload
        /// categories only while the combo is empty, and logs the embedded browser in only while
        /// the browser has no URL yet.
        /// </summary>
        private void tabControl1_Selected(object sender, System.Windows.Forms.TabControlEventArgs e)
        {

            if (e.Action == System.Windows.Forms.TabControlAction.Selected && e.TabPage != null)
            {
                if (e.TabPage.Name == "tabPage_addbook" && this.listView_ad.Items.Count == 0)
                {
                    this.treeView1.Select();
                }
                if (e.TabPage.Name == "tabPage_netdisk")
                {
                    if (this.comboBox_uploadFileType.Items.Count <= 0)
                    {
                        this.toolStripStatusLabel1.Text = "正在初始化......";
                        System.Windows.Forms.Application.DoEvents();
                        this.MyFiles_GetCategoryDirect();
                        this.toolStripStatusLabel1.Text = "";
                    }
                    if (webBrowser1.Url == null)
                    {
                        this.webBrowserLogin(g_mailFileName + "/RedirectToNetdisk?ReadForm");
                    }
                }
            }
        }

        /// <summary>
        /// The four alert settings are enabled and disabled together; createNewAppointment reads
        /// them only when this box is checked.
        /// </summary>
        private void checkBox_needAlert_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBox_needAlert.Checked)
            {
                this.numericUpDown_preAlertTime.Enabled = true;
                this.comboBox_preAlertType.Enabled = true;
                this.checkBox_alertSMS.Enabled = true;
                this.checkBox_alertPopup.Enabled = true;
            }
            else
            {
                this.numericUpDown_preAlertTime.Enabled = false;
                this.comboBox_preAlertType.Enabled = false;
                this.checkBox_alertSMS.Enabled = false;
                this.checkBox_alertPopup.Enabled = false;
            }
        }


        /// <summary>
        /// Raises alerts for overdue entries. An entry qualifies when its alert time string has at
        /// least ten characters, sorts before the current minute formatted as yyyy-MM-dd HH:mm, and
        /// has an ALERTITEM with its id in xmlSchedule. Both strings share this fixed-width format,
        /// so string order matches time order: an alert set for 09:30 becomes due at 09:31 on the
        /// same day, not at 09:30 itself.
        /// </summary>
        void timer_alert_Tick(object sender, System.EventArgs e)
        {
            if (alertData == null)
            {
                return;
            }
            if (g_functions.IndexOf("schedule") == -1)
            {
                return;
            }


            int i=0;
            int status = 0;
            string sAlertTime = "";
            string sDatetime = "";
            IntPtr hwnd = System.IntPtr.Zero;
            bool foundWindow=false;
            DateTime DT = System.DateTime.Now;
            sDatetime = String.Format("{0:yyyy-MM-dd HH:mm}", DT);


            AlertForm2 f = null;
            XmlNode node = null;

            try
            {
                for (i = 0; i < alertData.Length; i++)
                {
                    if (status != -1)
                    {
                        sAlertTime = alertData[i].sDateTime;

                        if (sAlertTime != "" && sAlertTime.Length>=10 && sAlertTime.CompareTo(sDatetime) < 0)
                        {
                            node = this.xmlSchedule.SelectSingleNode("/SCHEDULE/ALERTITEM[UNID='" + alertData[i].sID + "']");
                            
                            if (node != null)
                            {
                                foundWindow = false;
                                hwnd = System.IntPtr.Zero;
                                // Walks all top-level windows that have the alert title, using
                                // FindWindowEx and passing the previous handle to get the next one
                                // until it returns zero. If a window is already showing this
                                // entry's id, its sound is replayed instead of opening a second
                                // window.
                                do
                                {
                                    hwnd = FindWindowEx(System.IntPtr.Zero, hwnd, System.IntPtr.Zero, "小秘书 - 日程提醒");

                                    if (!hwnd.Equals(System.IntPtr.Zero))
                                    {
                                        f = (AlertForm2)(Control.FromHandle(hwnd));

                                        if (f.sID == alertData[i].sID)
                                        {
                                            f.PlaySoundAndWarning();
                                            foundWindow = true;
                                        }
                                    }

                                } while (!hwnd.Equals(System.IntPtr.Zero));

                                // No window for this id was found, so a new alert window shows
                                // child 2 of the ALERTITEM as the start time and child 0 as the
                                // text.
                                if (foundWindow == false)
                                {
                                    f = new AlertForm2();
                                    f.sID = alertData[i].sID;
                                    f.label1.Text = "开始时间：" + node.ChildNodes[2].InnerText;
                                    f.textBox1.Text = node.ChildNodes[0].InnerText;
                                    f.Show();
                                }
                            }                                         
                        }                        
                    }
                }
            }
            catch (Exception err)
            {
                // Any error stops the rest of this tick's scan and is shown in a message box; the
                // next tick starts the scan over.
                commonTools.msgbox("到时提醒：\n" + err.Message, "", "");
            }            
        }
        
        /// <summary>
        /// The four item actions are enabled only while at least one day-list entry is selected.
        /// </summary>
        private void contextMenu_richeng_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.listView_richeng.SelectedIndices.Count>0)
            {
                menu_deleteAppointment.Enabled = true;
                menu_setAppointmentDone.Enabled = true;
                menu_copyText.Enabled = true;
                menu_toMail.Enabled = true;
            }
            else
            {
                menu_deleteAppointment.Enabled = false;
                menu_setAppointmentDone.Enabled = false;
                menu_copyText.Enabled = false;
                menu_toMail.Enabled = false;
            }
        }

        private void menuabout2_Click(object sender, System.EventArgs e)
        {
            AboutForm f = new AboutForm();
            f.ShowDialog();
        }

        /// <summary>
        /// Posts Status=1 to each selected entry's server document, stopping at the first "FAIL"
        /// reply; entries already posted stay marked. The month and the day are reloaded in every
        /// case, so the list shows the server's state.
        /// </summary>
        private void menu_setAppointmentDone_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            int Count = this.listView_richeng.SelectedIndices.Count;
            int ix = 0;
            string sLink = "";
            string sResult = "";

            this.listView_richeng.Enabled = false;
            System.Windows.Forms.Application.DoEvents();

            for (i = 0; i < Count; i++)
            {
                ix = this.listView_richeng.SelectedIndices[i];

                sLink = g_serverName + "/weboa/common/schedule.nsf/0/" + this.listView_richeng.Items[ix].Name + "?SaveDocument";
                sResult = http.HTTPPost(sLink, "Status=1", g_userName, getUserPassword());
                if (sResult == "FAIL")
                {
                    break;
                }
            }


            this.InitSchedule(String.Format("{0:yyyy-MM}", this.monthCalendar1.SelectionStart));
            this.GetAppointmentByDate(String.Format("{0:yyyy-MM-dd}", this.monthCalendar1.SelectionStart));


            this.listView_richeng.Enabled = true;
        }

        /// <summary>
        /// Month data is reloaded only when the clicked date falls outside the month and year
        /// recorded in g_currentDateTime. The recorded date is then updated and the day list
        /// rebuilt.
        /// </summary>
        private void monthCalendar1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.g_currentDateTime.Month != this.monthCalendar1.SelectionStart.Month || this.g_currentDateTime.Year != this.monthCalendar1.SelectionStart.Year)
            {
                this.InitSchedule(String.Format("{0:yyyy-MM}", this.monthCalendar1.SelectionStart));
            }

            this.g_currentDateTime = this.monthCalendar1.SelectionStart;


            DateTime DT = this.monthCalendar1.SelectionStart;
            string sDate = String.Format("{0:yyyy-MM-dd}", DT);

            this.GetAppointmentByDate(sDate);

            this.listView_richeng.Focus();
        }

        /// <summary>
        /// Deletes the selected day entries on the server, at most twenty per call, then reloads
        /// the month and the day. A single repeating entry can instead remove its whole series
        /// after the user confirms.
        /// </summary>
        private void menu_deleteAppointment_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            int ix = 0;
            int ix2 = 0;
            string sResult = "";
            string sLink = "";

            string sPeriodicDocUNID = "";
            string sPeriodicDoc = "";

            int Count = this.listView_richeng.SelectedIndices.Count;
            if (Count <= 0)
            {
                return;
            }

            if (Count > 20)
            {
                MessageBox.Show("最多一次可以删除二十个，现在选择了 " + Count.ToString() + " 个，请减少选择的数目", "提示",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            this.listView_richeng.Enabled = false;
            System.Windows.Forms.Application.DoEvents();


            ix2 = this.listView_richeng.SelectedIndices[0];
            // The confirm dialog appears only when exactly one entry is selected and it carries
            // the repeating image. Choosing cancel falls through to the per-item branch, which
            // deletes just that entry.
            if (Count == 1 && this.listView_richeng.Items[ix2].ImageIndex == 4 && commonTools.confirm("此为周期性任务，您需要删除所有剩余天数的安排吗？\n\n按“确定”删除全部，按“取消”仅删除此项安排"))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Reads schedule.xml from disk, rather than xmlSchedule, to find the entry by
                // UNID.
                xmlDoc.Load(g_mainPath + "\\schedule.xml");
                System.Xml.XmlNode node = xmlDoc.SelectSingleNode("/SCHEDULE/ITEM[UNID='" + this.listView_richeng.Items[ix2].Name + "']");
                if (node != null)
                {
                    sPeriodicDoc = node.ChildNodes[8].InnerText;
                    // The series id is the last 32 characters of child 8, so that text must be at
                    // least 32 characters long or Substring throws.
                    sPeriodicDocUNID = sPeriodicDoc.Substring(sPeriodicDoc.Length - 32);
                    sLink = g_serverName + "/weboa/common/schedule.nsf/DeletePeriodicTask?OpenAgent&PeriodicDocUNID=" + sPeriodicDocUNID;
                    sResult = http.HTTPGet(sLink, g_userName, getUserPassword());
                    // Success is recognised only by the marker text in the reply; any other reply
                    // is shown with its ERROR_ prefix removed.
                    if (sResult.IndexOf("成功删除")==-1)
                    {
                        commonTools.msgbox(sResult.Replace("ERROR_", ""),"","");
                    }
                    else
                    {
                        commonTools.msgbox("成功取消", "", "info");
                    }
                }
                else
                {
                    commonTools.msgbox("无法获取此项目的数据，请尝试刷新", "", "");
                }
            }
            else
            {
                for (i = 0; i < Count; i++)
                {
                    ix = this.listView_richeng.SelectedIndices[i];

                    sLink = g_serverName + "/weboa/common/schedule.nsf/Default/" + this.listView_richeng.Items[ix].Name + "?DeleteDocument";
                    sResult = http.HTTPGet(sLink, g_userName, getUserPassword());
                    // A delete counts as successful when the reply contains either the English or
                    // the Chinese deletion marker. The first failure shows an error and stops the
                    // remaining deletes.
                    if (sResult.IndexOf("Deleted")==-1 && sResult.IndexOf("已删除")==-1)
                    {
                        commonTools.msgbox("删除出错", "", "");
                        break;
                    }
                }
            }


            this.InitSchedule(String.Format("{0:yyyy-MM}", this.monthCalendar1.SelectionStart));
            this.GetAppointmentByDate(String.Format("{0:yyyy-MM-dd}", this.monthCalendar1.SelectionStart));


            this.listView_richeng.Enabled = true;
        }

        /// <summary>
        /// Ctrl+A selects every day entry. Delete runs the same handler as the context menu, which
        /// does not use its sender or arguments.
        /// </summary>
        private void listView_richeng_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Control == true)
            {
                int i;
                for (i = 0; i < this.listView_richeng.Items.Count; i++)
                {
                    this.listView_richeng.Items[i].Selected = true;
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                this.menu_deleteAppointment_Click(null, null);
            }
        }

        /// <summary>
        /// 登录后转到 sRedirectTo：返回一个本地页面的网址，页面以 POST 方式提交用户名和密码，
        /// 密码不出现在网址里。退出程序时删除这个页面。
        /// </summary>
        public static string getLoginUrl(string sServer, string sRedirectTo)
        {
            //程序所在的目录（即 g_mainPath，Form1_Load 在第一次 loginHome 之后才设置它）
            string sFileName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "login.htm");
            // The leading saved-from-url comment is Internet Explorer's mark of the web, which
            // makes the local file open under Internet zone rules, and the page's onload submits
            // the form at once. Each value is HTML-attribute encoded so quotes inside it cannot
            // end the attribute. The file is written without a byte-order mark and is overwritten
            // on every call.
            File.WriteAllText(sFileName, "<!-- saved from url=(0014)about:internet -->\r\n"
                + "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head>\r\n"
                + "<body onload=\"document.forms[0].submit()\"><form method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(sServer + "/names.nsf?Login") + "\">\r\n"
                + "<input type=\"hidden\" name=\"UserName\" value=\"" + HttpUtility.HtmlAttributeEncode(g_userName) + "\">\r\n"
                + "<input type=\"hidden\" name=\"Password\" value=\"" + HttpUtility.HtmlAttributeEncode(getUserPassword()) + "\">\r\n"
                + "<input type=\"hidden\" name=\"RedirectTo\" value=\"" + HttpUtility.HtmlAttributeEncode(sRedirectTo) + "\">\r\n"
                + "</form></body></html>", new UTF8Encoding(false));
            // Returns the path as an absolute file URI that a browser or the embedded control can
            // navigate to.
            return new Uri(sFileName).AbsoluteUri;
        }


        /// <summary>
        /// Starts Internet Explorer through COM automation, makes it visible and navigates to u.
        /// Any failure, including a missing ProgID, falls back to openUrl.
        /// </summary>
        public static void openUrl2(string u)
        {
            try
            {
                Type oType = Type.GetTypeFromProgID("InternetExplorer.Application");
                object browser = Activator.CreateInstance(oType);
                //Open the Web Page in IE
                oType.InvokeMember("Visible", System.Reflection.BindingFlags.SetProperty, null, browser, new object[] { true });
                oType.InvokeMember("Navigate", System.Reflection.BindingFlags.InvokeMethod, null, browser, new object[] { u });
            }
            catch
            {
                openUrl(u);
            }
        }
        /// <summary>
        /// Tries three ways to open sUrl, in order, each run only if the previous one failed or did
        /// not apply; a message box appears only when all of them fail. Servers whose name contains
        /// one particular host string are sent to openUrl2 instead.
        /// </summary>
        static public void openUrl(string sUrl)
        {
            //该模块用来打开Web URL
            if (g_serverName.ToLower().IndexOf("zallanor.hk") != -1)
            {
                openUrl2(sUrl);
                return;
            }

            bool bError = true;

            string strBrowserPath = Environment.GetFolderPath(Environment.
            SpecialFolder.ProgramFiles) + "\\Internet Explorer\\iexplore.exe";

            try
            {
                if (System.IO.File.Exists(strBrowserPath))
                {
                    FileVersionInfo fi = FileVersionInfo.GetVersionInfo(strBrowserPath);
                    // The explicit iexplore.exe launch is used only for major versions below 7.
                    // For version 7 and above, or when the file is absent, bError stays true and
                    // the shell route below runs.
                    if (fi.FileMajorPart < 7)
                    {
                        Process p = new Process();
                        p.StartInfo.Verb = "open";
                        p.StartInfo.Arguments = sUrl;
                        p.StartInfo.FileName = strBrowserPath;
                        p.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                        p.Start();

                        bError = false;
                    }
                }
            }
            catch 
            {
                bError = true;
            }

            if(bError)
            {
                bError = false;
                try
                {
                    //Try to execute a process with default application
                    ProcessStartInfo processInfo = new ProcessStartInfo();

                    // Shell-executing the URL itself opens it with the default handler registered
                    // for it.
                    processInfo.Verb = "open";
                    processInfo.FileName = sUrl;
                    processInfo.UseShellExecute = true;
                    processInfo.WindowStyle = ProcessWindowStyle.Maximized;

                    System.Diagnostics.Process.Start(processInfo);
                }
                catch (Exception ec)
                {
                    string s = ec.Message;
                    bError = true;
                }
            }

            if (bError)
            {
                bError = false;
                try
                {
                    // Last attempt: Process.Start with just the URL string.
                    System.Diagnostics.Process.Start(sUrl);

                }
                catch (Exception ex)
                {
                    _ = ex.Message;
                    bError = true;
                }


                if (bError)
                {
                    System.Windows.Forms.MessageBox.Show("抱歉，无法打开IE浏览器。请检查IE浏览器是否安装正确，能否正常使用。");
                }

            }
        }

        /// <summary>
        /// The show-main-window item is enabled only while the form is hidden. The WinQ login item
        /// is shown only when the WinQ function is enabled and m_winQ exists, and is enabled only
        /// while m_winQ's state equals the offline string. Errors are swallowed so the menu still
        /// opens.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (this.Visible == true)
                {
                    this.menu_showMainForm.Enabled = false;
                }
                else
                {
                    this.menu_showMainForm.Enabled = true;
                }

                if (g_functions.IndexOf("WinQ") != -1 && m_winQ!=null)
                {
                    this.menu_loginWinQ.Visible = true;
                    if (m_winQ.UserState != "离线")
                    {
                        this.menu_loginWinQ.Enabled = false;
                    }
                    else
                    {
                        this.menu_loginWinQ.Enabled = true;
                    }
                }
                else
                {
                    this.menu_loginWinQ.Visible = false;
                }
            }
            catch (Exception err)
            {
                string s = err.Message;
            }
        }

        /// <summary>
        /// Copies the selected entry texts as plain text, each followed by CRLF; with nothing
        /// selected, the clipboard receives an empty string.
        /// </summary>
        private void menu_copyText_Click(object sender, System.EventArgs e)
        {
            string sContent = "";

            int i;
            for (i = 0; i < this.listView_richeng.SelectedItems.Count; i++)
            {
                sContent += this.listView_richeng.SelectedItems[i].Text + "\r\n";
            }
            Clipboard.SetData(DataFormats.Text, sContent);

            this.toolStripStatusLabel1.Text = "文本已经复制到剪贴板";
        }

        /// <summary>
        /// Rebuilds the department tree and the current department's contacts from the two XML
        /// files in the AddressBook folder. g_addressXmlDoc is cleared first and set again only
        /// when loading succeeds, so other handlers find it null after a missing file or a load
        /// error. When either file is missing, the method returns before clearing the tree and
        /// list, so their old contents stay.
        /// </summary>
        public void InitAddressBook()
        {
            this.g_addressXmlDoc = null;

            if (System.IO.Directory.Exists(g_mainPath + "\\AddressBook") == false)
            {
                System.IO.Directory.CreateDirectory(g_mainPath + "\\AddressBook");
            }

            if (System.IO.File.Exists(g_mainPath + "\\AddressBook\\组织架构.xml") == false)
            {
                return;
            }
            if (System.IO.File.Exists(g_mainPath + "\\AddressBook\\通讯录.xml") == false)
            {
                return;
            }
            
            int i=0;
            int Count=0;
            string sLink="";
            string sfilename="";

            
            try
            {
                this.treeView1.Nodes.Clear();
                this.listView_ad.Items.Clear();
                sfilename=g_mainPath + "\\AddressBook\\组织架构.xml";


                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(sfilename);
                
                this.g_addressXmlDoc = new XmlDocument();
                this.g_addressXmlDoc.Load(g_mainPath + "\\AddressBook\\通讯录.xml");


                // Each DEPT text is a backslash-separated department path, added through
                // AddTreeNode so that missing ancestors are created.
                XmlNodeList nodelist = xmlDoc.SelectNodes("/NAMES/DEPT"); 
                Count = nodelist.Count;
                for (i = 0; i < Count; i++)
                {
                    sLink = nodelist[i].InnerText;
                    TreeNode mynode = AddTreeNode(this.treeView1, sLink);
                    // For the user's own department, every ancestor is expanded so its node is
                    // visible; the node itself is left collapsed.
                    if (sLink == g_userCurrentDepartment)
                    {
                        TreeNode mynode2 = mynode.Parent;

                        while (mynode2 != null)
                        {
                            mynode2.Expand(); //当前节点的父辈
                            mynode2 = mynode2.Parent; //辈分提升一级						
                        }
                    }
                }

                //显示当前部门的所有联系人明细
                nodelist = this.g_addressXmlDoc.SelectNodes("/NAMES/DEPT[@name='" + g_userCurrentDepartment + "']/P");
                Count = nodelist.Count;
                this.listView_ad.BeginUpdate();
                for (i = 0; i < Count; i++)
                {
                    // Each P element must have at least four children, shown in order as the four
                    // columns; treeView1_AfterSelect and handleSearchADB read the same layout.
                    ListViewItem li = new ListViewItem(nodelist[i].ChildNodes[0].InnerText);
                    li.SubItems.Add(nodelist[i].ChildNodes[1].InnerText);
                    li.SubItems.Add(nodelist[i].ChildNodes[2].InnerText);
                    li.SubItems.Add(nodelist[i].ChildNodes[3].InnerText);
                    this.listView_ad.Items.Add(li);
                }
                this.listView_ad.EndUpdate();
            }
            catch (XmlException ex)
            {
                this.g_addressXmlDoc = null;
                sLink = ex.Message;
            }
            catch (Exception ex)
            {
                this.g_addressXmlDoc = null;
                sLink = ex.Message;
            }

        }
        
        /// <summary>
        /// Adds sText, a backslash-separated path, as a node whose key is the full path and whose
        /// text is the last segment; for "A\B\C" it finds the node keyed "A\B" and adds child "C"
        /// under it. A missing parent is added first by recursion, so ancestors are created
        /// top-down. A path without a backslash becomes a root node keyed and labelled with the
        /// whole text and image 12. Existing keys are not checked, and Find returns the first
        /// match.
        /// </summary>
        internal static TreeNode AddTreeNode(TreeView tv, string sText)
        {
            TreeNode t = null;
            TreeNode[] ts = null;
            string sParent = "";
            
            int idx = sText.LastIndexOf("\\");

            if (idx != -1)
            {
                sParent = sText.Substring(0, idx);
            }
            else
            {
                sParent = "";
            }


            if (sParent != "")
            {
                ts = tv.Nodes.Find(sParent, true);

                if (ts.Length > 0)
                {
                    t = ts[0].Nodes.Add(sText, sText.Substring(idx + 1));
                }
                else
                {
                    AddTreeNode(tv, sParent);

                    ts = tv.Nodes.Find(sParent, true);
                    if (ts.Length > 0)
                    {
                        t = ts[0].Nodes.Add(sText, sText.Substring(idx + 1));
                    }
                }
            }
            else
            {
                t = tv.Nodes.Add(sText, sText, 12);
            }

            return t;
        }

        /// <summary>
        /// ShowDialog does not dispose the form on close, so it is disposed explicitly after the
        /// dialog returns.
        /// </summary>
        private void menu_createMemo_Click(object sender, System.EventArgs e)
        {
            MemoForm f = new MemoForm();
            f.ShowDialog();
            f.Dispose();
        }

        /// <summary>
        /// Reacts only to user selections, where Action is not Unknown. The node's FullPath
        /// rebuilds the department path from the labels, which matches the DEPT name attribute as
        /// long as the tree keeps the default backslash path separator. An empty department leaves
        /// the list cleared and the tab unchanged.
        /// </summary>
        private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Unknown)
            {
                this.tabPage_ad.Text = "通讯录";

                this.listView_ad.Items.Clear();
                ListViewItem li;


                string sDName = e.Node.FullPath;
            
                XmlNodeList nodelist = this.g_addressXmlDoc.SelectNodes("/NAMES/DEPT[@name='" + sDName + "']/P");
                int Count = nodelist.Count;
                if (Count>0)
                {
                    this.listView_ad.BeginUpdate();
                    for (int i = 0; i < Count; i++)
                    {
                        li = new ListViewItem(nodelist[i].ChildNodes[0].InnerText);
                        li.SubItems.Add(nodelist[i].ChildNodes[1].InnerText);
                        li.SubItems.Add(nodelist[i].ChildNodes[2].InnerText);
                        li.SubItems.Add(nodelist[i].ChildNodes[3].InnerText);
                        this.listView_ad.Items.Add(li);
                    }
                    this.listView_ad.EndUpdate();
                    this.tabControl2.SelectedIndex = 0;


                    // The online state of listed users is marked only when the WinQ function is
                    // enabled.
                    if (g_functions.IndexOf("WinQ") != -1)
                    {
                        this.UpdateOnlineUserDisplay(this.listView_ad);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the contact file from disk and lists every P whose B or A child contains the
        /// term (case-sensitive), or whose N or C child contains it ignoring ASCII case. Single
        /// quotes are removed because the term is placed inside quoted XPath literals. An empty
        /// term matches every contact, since contains with an empty string is true.
        /// </summary>
        private void handleSearchADB()
        {
            string sSearch = "";
            this.listView_ad.Items.Clear();
            ListViewItem li;

            string sfilename = g_mainPath + "\\AddressBook\\通讯录.xml";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(sfilename);

            sSearch = this.toolStripTextBox1.Text.Trim().Replace("'", "");
            string sLCase = "abcdefghijklmnopqrstuvwxyz";
            string sUCase = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            // translate upper-cases only the listed ASCII letters, and the term is upper-cased to
            // match, so "abc" finds an N value of "xABCx"; other characters must match exactly.
            XmlNodeList nodelist = xmlDoc.SelectNodes("/NAMES/DEPT/P[contains(B,'" + sSearch + "') or contains(A,'" + sSearch + "') or " +
                "contains(translate(N,'" + sLCase + "','" + sUCase + "'),'" + sSearch.ToUpper() + "') or " +
                "contains(translate(C,'" + sLCase + "','" + sUCase + "'),'" + sSearch.ToUpper() + "')]");


            int Count = nodelist.Count;
            // With no match, the list stays empty (it was cleared above) and a message is shown.
            if (Count == 0)
            {
                commonTools.msgbox("没有结果", "", "info");                
                return;
            }
            else
            {
                this.listView_ad.BeginUpdate();
                for (int i = 0; i < Count; i++)
                {
                    li = new ListViewItem(nodelist[i].ChildNodes[0].InnerText);
                    li.SubItems.Add(nodelist[i].ChildNodes[1].InnerText);
                    li.SubItems.Add(nodelist[i].ChildNodes[2].InnerText);
                    li.SubItems.Add(nodelist[i].ChildNodes[3].InnerText);
                    this.listView_ad.Items.Add(li);
                }

                this.toolStripStatusLabel1.Text = "搜索到 " + Count.ToString() + " 个结果";
                if (g_functions.IndexOf("WinQ") != -1)
                {
                    this.UpdateOnlineUserDisplay(this.listView_ad);
                }

                this.listView_ad.EndUpdate();     
                this.tabPage_ad.Text = "搜索结果";
                this.tabControl2.SelectedIndex = 0;
                this.tabControl1.SelectedTab = this.tabPage_addbook;
            }
        }
        private void button_searchName_Click(object sender, System.EventArgs e)
        {
            this.handleSearchADB();
        }

        /// <summary>
        /// Percent-encodes every UTF-8 byte of s behind "%25", the encoded percent sign, so each
        /// byte is escaped twice. For example, "A" (0x41) gives "%2541", which decodes once to
        /// "%41" and again to "A". ToUpper makes the hex digits uppercase.
        /// </summary>
        public static string EncodeURI(string s)
        {
            int i;
            byte[] arrbyte= System.Text.Encoding.UTF8.GetBytes(s);
            string sresult = "";
            for (i = 0; i < arrbyte.Length; i++)
            {
                sresult += "%25"+String.Format("{0:x2}", arrbyte[i]);
            }
            return sresult.ToUpper();
        }

        /// <summary>
        /// The hint about opening details is shown only while a contact is selected.
        /// </summary>
        private void listView_ad_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.listView_ad.SelectedIndices.Count > 0)
            {
                this.toolStripStatusLabel1.Text = "双击鼠标或者按回车键，可以打开查看详细的个人信息。按鼠标右键查看菜单。";
            }
            else
            {
                this.toolStripStatusLabel1.Text = "";
            }

        }

        /// <summary>
        /// Clears the status text whenever the main tab changes.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.toolStripStatusLabel1.Text = "";
        }

        /// <summary>
        /// Shows the About dialog modally, the same as menuabout2_Click.
        /// </summary>
        private void menu_about3_Click(object sender, System.EventArgs e)
        {
            AboutForm f = new AboutForm();
            f.ShowDialog();
        }
    }
}
