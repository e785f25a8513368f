/*
 * Polls the office server for to-do items, mail and notices, fills the three list views from the
 * downloaded text or XML, and pops a corner alert window for anything that appeared since the
 * previous poll. `refresh` drives each poll: it downloads each enabled feed to a per-user temp
 * file, hands the file to `ProcessTodo`, `ProcessMail` or `ProcessTongzhi`, then sizes and shows
 * the alert. The lists themselves serve as the memory of the last poll: each parser snapshots the
 * current items before clearing, and it flags only the rows missing from that snapshot. It flags
 * them only while `g_fListed` is true, which `refresh` sets after its first pass and `relogin`
 * clears. The remaining handlers cover tray, menu and window behaviour: opening items in a
 * browser, re-login, building the quick-create menu, and hiding to the tray on close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;
using System.Xml;
using System.Web;


using GarvoTec;

namespace miniAlert
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Runs one poll of every enabled feed. `fSilent` is passed on to the mail and notice
		/// downloads and relaxes the notice throttle. The alert form is built before the downloads
		/// so the parsers can add rows to it. It is disposed on every early return and whenever
		/// nothing new was found.
		/// </summary>
		private void refresh(bool fSilent)
		{
			// `i` collects the alert height added by the mail and notice parsers. `k` receives the
			// unread mail count.
			int i = 0, k = 0;
			int iNewMailCount = 0;
			int iTotalMailCount = 0;
			int iTodoCount = 0;
			int iNewTodoCount = 0;
			int iNewTongzhiCount = 0;
			string sText = "";
			string sURL = "";
			string sLocal = "";

			AlertForm3 alertForm = new AlertForm3();
			// Layout stays suspended while parsers add rows, and is resumed only when the alert is
			// actually shown.
			alertForm.SuspendLayout();

			//如果设置里启用了 待办事宜 功能
			if (g_functions.IndexOf("todo") != -1)
			{
				sURL = g_serverName + "/weboa/common/winfreeinfo.nsf/gettodo?OpenAgent&UserName=" + g_userName;
				sLocal = g_mainPath + "\\" + g_userName + "\\temp-todo.txt";
                // The to-do download always passes true in the position where the other feeds pass
                // `fSilent`. Its success or failure alone decides the tray icon and whether the
                // tabs or the no-connection label are visible.
                if (!http.DownloadFile(sURL, sLocal, "待办事宜", g_userName, getUserPassword(), null, true))
				{
                    // One server domain gets its own branded icon set. The same test picks the
                    // icons on success below and the mail tab title later.
                    if (g_serverName.ToLower().IndexOf("lannotec.com") != -1)
                    {
                        notifyIcon1.Icon = miniAlert.Properties.Resources.quasano_disabled;
                    }
                    else
                    {
                        notifyIcon1.Icon = miniAlert.Properties.Resources.disabled;
                    }
					tabControl1.Visible = false;
					label_noconnect.Visible = true;
					alertForm.Dispose();
					// On a failed to-do download, mail and notices are not attempted in this poll.
					return;
				}
                else
                {
                    if (g_serverName.ToLower().IndexOf("lannotec.com") != -1)
                    {
                        notifyIcon1.Icon = miniAlert.Properties.Resources.quasano;
                    }
                    else
                    {
					    notifyIcon1.Icon = miniAlert.Properties.Resources.ico274;
                    }
					tabControl1.Visible = true;
					label_noconnect.Visible = false;
				}

				// `iTodoCount` starts at 0 here and is only incremented by `ProcessTodo`, so the
				// tab title shows the number of rows read this poll.
				ProcessTodo(alertForm, sLocal, ref iTodoCount, ref iNewTodoCount);
				if (iNewTodoCount == 0)
					sText = "暂时没有待办事宜。";
				else
					sText = "您有 " + iNewTodoCount.ToString() + " 个待办事宜。";

				tabControl1.TabPages["tabPage_todo"].Text = "待办事宜(" + iTodoCount.ToString() + ")";
			}



			if (g_functions.IndexOf("mail") != -1)
			{
				sURL = g_mailServerName + "/weboa/common/winfreeinfo.nsf/getmail?OpenAgent&UserName=" + g_userName;
                sLocal = g_mainPath + "\\" + g_userName + "\\temp-mail.txt";

                // A failed mail download aborts the rest of the poll, including notices, sound and
                // schedule. The tray icon stays as the to-do step left it.
                if (!http.DownloadFile(sURL,sLocal ,"邮件",g_userName,getUserPassword(),null,fSilent))
                {
                    alertForm.Dispose();
                    return;
                }

                ProcessMail(alertForm, sLocal, ref i, ref iTotalMailCount, ref iNewMailCount, ref k);
				// `k` is the unread count. It is counted from "unread" attributes in the XML
				// format, and parsed from the second count line in the text format.
				if (k > 0)
					sText = sText + " " + iTotalMailCount.ToString() + " 封邮件，" + k.ToString() + " 封未读";
				else if (iTotalMailCount > 0)
					sText = sText + " " + iTotalMailCount.ToString() + " 封邮件";
				else
					sText = sText + " 目前没有邮件";

				// An unread count of -1, which can only come from the text format's count line,
				// switches the tab to a total-only title.
				if (k == -1)
				{
					if (g_serverName.ToLower().IndexOf("lannotec.com") != -1)
					{
						tabControl1.TabPages["tabPage_mail"].Text = "内部邮件/系统知会信息(总数:" + iTotalMailCount.ToString() + ")";
					}
					else
					{
						tabControl1.TabPages["tabPage_mail"].Text = "邮件(总数:" + iTotalMailCount.ToString() + ")";
					}
				}
				else
				{
					tabControl1.TabPages["tabPage_mail"].Text = "邮件(未读:" + k.ToString() + "/总数:" + iTotalMailCount.ToString() + ")";
				}

			}

			//如果设置里启用了 通知公告 功能
			if (g_functions.IndexOf("tongzhi") != -1)
			{
				// Background (silent) polls fetch notices at most once every 10 minutes. Manual
				// refreshes always fetch. The timestamp is updated only after a successful
				// download.
				if (fSilent == false || ((DateTime.Now - g_lastCheckTime).TotalMinutes > 10))
				{
					sURL = g_serverName + "/weboa/common/winfreeinfo.nsf/gettongzhi?OpenAgent";
					sLocal = g_mainPath + "\\" + g_userName + "\\temp-tongzhi.txt";
                    if (!http.DownloadFile(sURL, sLocal, "通知公告", g_userName, getUserPassword(), null, fSilent))
					{
						alertForm.Dispose();
						return;
					}
					ProcessTongzhi(alertForm, sLocal, ref i, ref iNewTongzhiCount);
					if (iNewTongzhiCount > 0)
						sText = sText + " " + iNewTongzhiCount.ToString() + " 个新通知";
					g_lastCheckTime = DateTime.Now;
				}
			}


			// The alert is shown only if at least one feed produced a new item.
			if (iNewTodoCount > 0 || iNewMailCount > 0 || iNewTongzhiCount > 0)
			{
				if (File.Exists(g_sound1))
				{
					try
					{
						SoundPlayer sp = new SoundPlayer(g_sound1);
						// `SoundPlayer.Play` plays asynchronously. Any failure, such as an
						// unreadable wave file, is swallowed so that it cannot stop the alert.
						sp.Play();
					}
					catch { }
				}

				alertForm.iNewMailCount = iNewMailCount;
				alertForm.iNewTodoCount = iNewTodoCount;
				alertForm.iNewTongzhiCount = iNewTongzhiCount;
				alertForm.ResumeLayout(false);
				alertForm.PerformLayout();

				// Height is the parsers' accumulated height plus 78 per new to-do plus 50, capped
				// at 408. Example: two new text-format mails, one plain (62) and one with an
				// operation (128), give `i` = 190. One new to-do makes 190 + 78 + 50 = 318. Five
				// to-dos would make 630, which is clamped to 408.
				i = i + iNewTodoCount * 78 + 50;
				if (i > 408)
					alertForm.Height = 408;
				else
					alertForm.Height = i;

				string sTodo;
                string sMail;
                string sZhihui;   // 知会信息
                sTodo = (iNewTodoCount > 0) ? iNewTodoCount.ToString() + " 个新待办" : "";
				sMail = (iNewMailCount > 0) ? iNewMailCount.ToString() + " 封新邮件" : "";
				sZhihui = (iNewTongzhiCount > 0) ? iNewTongzhiCount.ToString() + " 个新通知" : "";
				// A full-width comma goes after the to-do part only when a mail or notice part
				// follows it.
				if (sTodo != "")
					if (sMail != "" || sZhihui != "")
						sTodo = sTodo + "，";
				alertForm.Text = "提醒： " + sTodo + sMail + " " + sZhihui;

				if (g_autoCloseAlertWindowTime > 0)
				{
					// `timer1` on the alert form is armed with the auto-close setting in seconds.
					// For example, 15 gives 15000 ms. A value of 0 or less leaves the alert open.
					alertForm.timer1.Enabled = true;
					alertForm.timer1.Interval = 1000 * g_autoCloseAlertWindowTime;
				}

                ShowWindow(alertForm.Handle, 4);  // 显示窗口但不激活

				//移动到屏幕右下角
                Screen[] screens = Screen.AllScreens;
				// The first entry of `AllScreens` is used. The alert sits 4 pixels inside the
				// bottom-right corner of that screen's working area, so the taskbar is not
				// covered.
				Screen scr = screens[0];
				alertForm.Location = new System.Drawing.Point(scr.WorkingArea.Right - alertForm.Width - 4, scr.WorkingArea.Bottom - alertForm.Height - 4);
				alertForm.TopMost = true;
			}
			else
			{
				alertForm.Dispose();
			}


			// From here on, parsers compare against the existing lists. The very first poll
			// therefore fills the lists without raising any alert.
			g_fListed = true;

			//看看日程有没有变化
			if (g_functions.IndexOf("schedule") != -1)
			{
				// The schedule is reloaded for the month and the day currently selected in the
				// calendar. Without the schedule feature, the appointment alert timer is turned
				// off.
				InitSchedule(String.Format("{0:yyyy-MM}", monthCalendar1.SelectionStart));
				GetAppointmentByDate(string.Format("{0:yyyy-MM-dd}", monthCalendar1.SelectionStart));
			}
			else
			{
				timer_alert.Enabled = false;
			}


		}

		private void ProcessTodo(AlertForm3 alertForm, string sLocal, ref int iTodoCount, ref int iNewTodoCount)
		{
			int i;
			string sLine = "";
			string[] sFields;
			int k;


			//这里先保存旧的待办事宜，然后和新的列表进行比较，
			//若存在新的待办事宜则加入提醒窗体
			i = listView1.Items.Count;
			string[] oldOATodo = new string[i];
			string[] oldOATodoDocID = new string[i];
			for (k = 0; k < i; k++)
			{
				oldOATodo[k] = listView1.Items[k].SubItems[6].Text;
				oldOATodoDocID[k] = listView1.Items[k].Text;
			}

			listView1.Items.Clear();
			listView1.Columns[0].Width = 120;

			int iFoundSeparator = 0;
			int ii = 0;
			StreamReader streamReader = null;
			Encoding encoding;

			string Line;

			char[] achar = new char[512];

			try
			{
                streamReader = new StreamReader(g_mainPath + "\\" + Form1.g_userName + "\\temp-todo.txt",Encoding.GetEncoding("GB2312"));
				// Up to the first 512 characters are read as GB2312 only to sniff the separator.
				// If '§' decodes there, the file is reopened as GB2312, otherwise as UTF-8.
				streamReader.Read(achar, 0, achar.Length);
				streamReader.Close();

				for (ii = 0; ii < achar.Length; ii++)
				{
					if (achar[ii] == '§')
					{
						iFoundSeparator = 1;
						break;
					}
				}

				if (iFoundSeparator == 1)
				{
                    encoding = Encoding.GetEncoding("GB2312");
				}
				else
				{
                    encoding = Encoding.UTF8;
				}
				streamReader = new StreamReader(g_mainPath + "\\" + Form1.g_userName + "\\temp-todo.txt", encoding);

				sLine = streamReader.ReadLine();
				if (sLine == null)
				{
					return;
				}
				// A missing first line, or one that fails `CheckMaster`, leaves the list empty and
				// the counts unchanged.
				if (!CheckMaster(sLine))
				{
					return;
				}

                g_iTodoCount = 0;
				sLine = streamReader.ReadLine();
				if (sLine == null)
				{
					return;
				}

				if (sLine.IndexOf("%DOCUMENT%COUNT%") == -1)
				{
                    MessageBox.Show("服务器返回的数据格式不正确，可能是密码不正确或者权限不够。请尝试重新设置一下密码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
					streamReader.Close();
					return;
				}
				while ((Line = streamReader.ReadLine()) != null)
				{
					if (Line != "")
					{
						sLine = Line;
						sFields = sLine.Split('§');

						ListViewItem lvItem = new ListViewItem(sFields);
                        lvItem.ImageIndex = 0;

						//对比新旧待办事宜，若为新待办则
						//加入提示
						if (g_fListed)
						{
							// Equivalent to "column 6 or the ID is absent from the previous list".
							// A known link under a new ID therefore still counts as new. New rows
							// are also shown in red.
							if ((arrayGetIndex(oldOATodo, sFields[6]) == -1)
							   || (arrayGetIndex(oldOATodo, sFields[6]) != -1 && arrayGetIndex(oldOATodoDocID, sFields[0]) == -1))
							{
								alertForm.addItem("todo", sFields[4], sFields[6], sFields[3], sFields[0], "", "");
								iNewTodoCount++;

								lvItem.ForeColor = Color.Red;
							}
						}

						listView1.Items.Add(lvItem);

						iTodoCount++;
					}
				}
			}
			catch (Exception e)
			{
				// Any parse or I/O error, including a record with fewer than seven fields, stops
				// reading silently. Rows added so far are kept.
				_ = e.Message;
			}
			finally
			{
				if (streamReader != null)
				{
					streamReader.Close();
				}
			}
		}

		/// <summary>
		/// Linear search with ordinal string equality. Returns the first matching index, or -1 when
		/// there is no match or the array is empty.
		/// </summary>
		private int arrayGetIndex(string[] a, string sText)
		{
			int i;
			for (i = 0; i < a.Length; i++)
			{
				if (a[i] == sText)
				{
					return i;
				}
			}
			return -1;
		}

		private void notifyIcon1_DoubleClick(object sender, EventArgs e)
		{

		}

		private void menu_exit_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		private void menu_showMainForm_Click(object sender, EventArgs e)
		{
			this.Show();
			if (WindowState == FormWindowState.Minimized)
			{
				WindowState = FormWindowState.Normal;
			}
			Activate();
		}

		private void menu_openSetting_Click(object sender, EventArgs e)
		{
			relogin();
		}

		/// <summary>
		/// Saves the current settings, then lets the user log in again. Only on OK does it rebuild
		/// everything for the possibly different account.
		/// </summary>
		private void relogin()
		{
			SaveSetting();
			SettingForm settingForm = new SettingForm();
			settingForm.button_cancel.Text = "关闭";
			if (settingForm.ShowDialog() == DialogResult.OK)
			{
				// `g_interval` is in minutes. For example, 5 gives 300000 ms.
				timer1.Interval = g_interval * 60 * 1000;
				timer1.Enabled = true;
				MessageBox.Show("重新登录成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

				// The `m_winQ` instance is quit and dropped, and it is not recreated in this
				// method.
				if (m_winQ != null)
				{
					m_winQ.Quit();
					m_winQ = null;
				}


				//另一个帐户的数据目录（Form1_Load 只为启动时的帐户建立）
				Directory.CreateDirectory(g_mainPath + "\\" + g_userName);
				Init();
				toolStripStatusLabel1.Text = "正在连接服务器...";
				Application.DoEvents();
				listView_tongzhi.Items.Clear();
				listView1.Items.Clear();
				listView2.Items.Clear();
				// All three lists are emptied and `g_fListed` is cleared, so the first poll for
				// the new account fills them without popping alerts for existing items.
				g_fListed = false;
				refresh(false);

				toolStripStatusLabel1.Text = "";

				SetTitle();
			}
		}

		/// <summary>
		/// Builds the window title from the executable's file version plus either the department
		/// text before its first backslash or, failing that, the server name, followed by
		/// `g_userName2`.
		/// </summary>
		private void SetTitle()
		{
			System.Diagnostics.FileVersionInfo info;
			info = System.Diagnostics.FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
			int pos;
			pos = g_userDepartment.IndexOf('\\');
			if (pos != -1)
			{
				this.Text = "小秘书 (" + info.FileVersion + ") - " + g_userDepartment.Substring(0, pos) + " " + g_userName2;
			}
			else
			{
				this.Text = "小秘书 (" + info.FileVersion + ") - " + g_serverName + " " + g_userName2;
			}
		}


		private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
		{
			// The balloon raised by `Form1_FormClosing` contains this phrase. Clicking it does
			// nothing, while any other balloon restores the window.
			if (notifyIcon1.BalloonTipText.IndexOf("后台运行") == -1)
			{
				if (WindowState == FormWindowState.Minimized)
				{
					WindowState = FormWindowState.Normal;
				}
				this.Show();
				Activate();
			}
		}

		private void button_showSetting_Click(object sender, EventArgs e)
		{
			SettingForm settingForm = new SettingForm();
			settingForm.ShowDialog();
		}


		private void button_hide_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// Opens the activated to-do in the browser. Rows whose column 4 reads "错误" are skipped.
		/// Without AD authentication the link goes through `getLoginUrl`, otherwise the server name
		/// is simply prefixed to column 6.
		/// </summary>
		private void listView1_ItemActivate(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			if (lv.SelectedIndices.Count > 0)
			{
				int i = lv.SelectedIndices[0];
				if (i >= 0)
				{
					ListViewItem lvItem = lv.Items[i];
					if (lvItem.SubItems[4].Text == "错误")
					{
						return;
					}

					String u = g_serverName + lvItem.SubItems[6].Text;
					if (!g_adAuthendicated)
					{
						u = getLoginUrl(g_serverName, lvItem.SubItems[6].Text);
					}
					else
					{
						u = g_serverName + lvItem.SubItems[6].Text;
					}
					openUrl(u);
				}
			}
		}

		/// <summary>
		/// Opens the activated mail row. Column 3 holds the link (or, for XML-format rows, the
		/// Unid), and anything from the first '|' on is cut off before the mail server is prefixed
		/// or `getLoginUrl` is applied.
		/// </summary>
		private void listView2_ItemActivate(object sender, EventArgs e)
		{
			int i = 0;
			string s = "";   // url
			string str = "";     // notesurl
			ListView lv = (ListView)sender;
			if (lv.SelectedIndices.Count > 0)
			{
				int iSelected = lv.SelectedIndices[0];
				if (iSelected >= 0)
				{
					ListViewItem lvItem = lv.Items[iSelected];
					if (lvItem.SubItems[3].Text == "错误")
					{
						return;
					}

					str = lvItem.SubItems[3].Text;
					i = str.IndexOf("|");
					if (i != -1)
					{
						s = str.Substring(0, i);
					}
					else
					{
						s = str;
					}

					if (!g_adAuthendicated)
					{
						s = getLoginUrl(g_mailServerName, s);
					}
					else
					{
						s = g_mailServerName + s;
					}



					openUrl(s);
				}
			}
		}

		private void menu_about_Click(object sender, EventArgs e)
		{
			AboutForm abtFrm = new AboutForm();
			abtFrm.ShowDialog();
		}

		/// <summary>
		/// Writes a "小秘书.lnk" shortcut into the current user's Startup folder through Windows
		/// Script Host, pointing at this assembly and using the process's current directory as its
		/// working directory.
		/// </summary>
		private void myCreateShortcut()
		{
			IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();

			IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\小秘书.lnk");

			shortcut.TargetPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
			shortcut.WorkingDirectory = Environment.CurrentDirectory;      //设置快捷方式的起始位置 
			shortcut.WindowStyle = 1;  //设置运行方式，默认为常规窗口 
			shortcut.Description = "样例软件";   //设置备注 
			shortcut.Save();       //创建快捷方式  
		}

		/// <summary>
		/// Validates the first line of a text-format response. Its first 80 characters, passed
		/// through `jiemi2`, must form a yyyy-MM-dd date. That date must be within two whole days
		/// of the local clock, in either direction. Any failure shows a message box and returns
		/// false.
		/// </summary>
		private bool CheckMaster(string sKey)
		{

			if (sKey == null || sKey == "")
			{
				MessageBox.Show("验证字串为空", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			sKey = sKey.Substring(0, 80);

			Regex r = new Regex(@"^(\d{4})-(\d{2})-(\d{2})$");
			string newStr = jiemi2(sKey);
			Match m = r.Match(newStr);
			if (m.Success)
			{
				// `TimeSpan.Days` truncates toward zero, so a difference of up to 2 days 23 hours
				// still passes.
				DateTime t1 = new DateTime(Int32.Parse(m.Result("${1}")), Int32.Parse(m.Result("${2}")), Int32.Parse(m.Result("${3}")));
				TimeSpan ts = t1 - DateTime.Now;
				if (Math.Abs(ts.Days) > 2)
				{
					MessageBox.Show("验证失败" + "\n\n" + "提示：请确认您计算机的时间是否和服务器的一致（误差不超过两天即可）", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			else
			{
				MessageBox.Show("验证失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Turns a digit string back into text. The string is split into two equal halves, and each
		/// 4-digit group of the first half is paired with the group at the same offset in the
		/// second. Each pair yields one byte: first minus second plus 1084. For an 80-character
		/// key, `ff` = 10, the halves are 40 characters each, and ten bytes are produced. The
		/// result is "" if the length is not a multiple of 8, or if the decoded string does not
		/// have exactly `ff` characters.
		/// </summary>
		public static string jiemi2(string source)
		{
			int iArryIndex = 0;
			int iIndex1 = 0;
			int iIndex2 = 0;
			string s1 = "";
			string s2 = "";
			if (source.Length % 8 != 0) // source 的长度必须是8的整数倍
			{
				return "";
			}

			int ff = source.Length / 8;

			s1 = source.Substring(0, ff * 4);
			s2 = source.Substring(ff * 4);

			Byte[] b = new Byte[ff];
			while (iIndex1 < s1.Length)
			{
				b[iArryIndex++] = (Byte)(Int32.Parse(s1.Substring(iIndex1, 4)) - Int32.Parse(s2.Substring(iIndex2, 4)) + 1084);
				iIndex1 = iIndex1 + 4;
				iIndex2 = iIndex2 + 4;
			}

			// `Encoding.Default` is the system code page here. Multibyte sequences would shorten
			// the string and fail the length check below.
			string s = Encoding.Default.GetString(b, 0, b.Length);   //将得到的字节转换成字符
			if (s.Length != ff)
			{
				return "";
			}

			return s;
		}


		/// <summary>
		/// `g_fChecking` prevents a manual refresh from overlapping another run. `DoEvents` lets
		/// the status text paint before the blocking poll starts.
		/// </summary>
		private void menu_refresh_Click(object sender, EventArgs e)
		{
			if (g_fChecking == false)
			{
				toolStripStatusLabel1.Text = "正在连接服务器...";
				g_fChecking = true;
				Application.DoEvents();

				refresh(false);

				g_fChecking = false;
				toolStripStatusLabel1.Text = "";
			}
			else
			{
				MessageBox.Show("后台程序正在执行相同操作，请稍候...", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Opens the portal home page, routed through `getLoginUrl` when the user is not
		/// AD-authenticated.
		/// </summary>
		private void loginHome()
		{
			String u = g_serverName;
			if (!g_adAuthendicated)
			{
				u = getLoginUrl(u, "/weboa/webpage.nsf");
			}
			openUrl(u);
		}

		private void menu_login_Click(object sender, EventArgs e)
		{
			loginHome();
		}

		private void button_login_Click(object sender, EventArgs e)
		{
			loginHome();
		}

		/// <summary>
		/// Rebuilds the mail list and reports totals through the ref parameters, all reset to 0
		/// first. A file beginning with "&lt;?xml" is read as a view-entries document. Anything
		/// else is the '§'-separated text format with a check line and two count lines. `iHeight`
		/// grows only in the text format.
		/// </summary>
		private void ProcessMail(AlertForm3 alertForm, String sFileName, ref int iHeight, ref int iTotalMailCount, ref int iNewMailCount, ref int iUnreadCount)
		{
			int k;
			string sLine = "";
			string[] sFields = null;

			int i = listView2.Items.Count;
			string[] oldOAMail = new string[i];
			string[] oldOAMailDocID = new string[i];
			for (k = 0; k < i; k++)
			{
				oldOAMail[k] = listView2.Items[k].SubItems[3].Text;
				oldOAMailDocID[k] = listView2.Items[k].Text;
			}
			// Sorted so that the last element is the greatest previous ID. The text format treats
			// any ID above it as new.
			Array.Sort(oldOAMailDocID);

			listView2.Items.Clear();

			iTotalMailCount = 0;
			iNewMailCount = 0;
			iUnreadCount = 0;
			StreamReader streamReader = null;
			string Line;
			string AssignDate;
			string Unid;
			string operation;
			string Subject;

			try
			{
				// `true` lets the reader pick up a byte-order mark. This reader only inspects the
				// first line before it is closed.
				streamReader = new StreamReader(sFileName, true);
				sLine = streamReader.ReadLine();
				if (sLine == null)
				{
					return;
				}
				if (sLine.Substring(0, 5) == "<?xml")
				{
					streamReader.Close();
					streamReader = null;
					XmlDocument xmlDoc = new XmlDocument();
					// With no resolver, `Load` does not fetch external DTDs or entities referenced
					// by the file.
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(sFileName);

					XmlNodeList nodeList;
					nodeList = xmlDoc.SelectNodes("/viewentries/viewentry");
					i = nodeList.Count;
					iTotalMailCount = i;

					for (k = 0; k < i; k++)
					{
						ListViewItem lvItem = new ListViewItem();
						lvItem.ImageIndex = 1;

						// Child nodes 0, 2, 3 and 4 of each viewentry become the ID, subject, date
						// and Unid. In this format, a mail is new when its Unid is not among the
						// previous column-3 values.
						Line = nodeList[k].ChildNodes[0].InnerText;
						Subject = nodeList[k].ChildNodes[2].InnerText;
						AssignDate = nodeList[k].ChildNodes[3].InnerText;
						Unid = nodeList[k].ChildNodes[4].InnerText;

						lvItem.Text = Line;
						lvItem.SubItems.Add(AssignDate);
						lvItem.SubItems.Add(Subject);
						lvItem.SubItems.Add(Unid);

						if (g_fListed)
						{
							if ((arrayGetIndex(oldOAMail, Unid) == -1))
							{
								alertForm.addItem("mail", Subject, Unid, AssignDate, Line, "", "");
								iNewMailCount++;
							}
						}

						// Any "unread" attribute marks the row red and counts it, whatever its
						// value.
						if (nodeList[k].Attributes["unread"] != null)
						{
							lvItem.ForeColor = Color.Red;
							iUnreadCount++;
						}

						listView2.Items.Add(lvItem);
					}

				}
				else
				{
					streamReader.Close();
					streamReader = null;

					Encoding encoding;
					encoding = Encoding.GetEncoding("GB2312");
					streamReader = new StreamReader(g_mainPath + "\\" + g_userName + "\\temp-mail.txt", encoding);

					sLine = streamReader.ReadLine();
					if (sLine == null)
					{
						return;
					}
					// The check line must be exactly 160 characters. Only its first 80 are decoded
					// by `CheckMaster`.
					if (sLine.Length != 160)
					{
                        MessageBox.Show("服务器返回的数据格式不正确。可能是因为密码不对引起的，请确认您的密码是否更改过。\n\n如果是，请使用“修改密码”的功能修改您的登录密码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					if (!CheckMaster(sLine))
					{
						return;
					}
					sLine = streamReader.ReadLine();
					if (sLine == null)
					{
						return;
					}
					if (sLine.IndexOf("%DOCUMENT%COUNT%") == -1)
					{
                        MessageBox.Show("服务器返回的数据格式不正确。可能是因为密码不对引起的，请确认您的密码是否更改过。\n\n如果是，请使用“修改密码”的功能修改您的登录密码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
						streamReader.Close();
						return;
					}
					else
					{
						// Two marker lines follow the check line: the first carries the total, the
						// second the unread count. The marker is stripped and the rest parsed as
						// an integer, so a non-numeric remainder throws and ends parsing via the
						// catch.
						iTotalMailCount = Int32.Parse(sLine.Replace("%DOCUMENT%COUNT%", ""));
					}

					//往下还要读一行
					sLine = streamReader.ReadLine();
					if (sLine == null)
					{
						return;
					}
					if (sLine.IndexOf("%DOCUMENT%COUNT%") == -1)
					{
                        MessageBox.Show("服务器返回的数据格式不正确。可能是因为密码不对引起的，请确认您的密码是否更改过。\n\n如果是，请使用“修改密码”的功能修改您的登录密码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
						streamReader.Close();
						return;
					}
					else
					{
						iUnreadCount = Int32.Parse(sLine.Replace("%DOCUMENT%COUNT%", ""));
					}

					while ((Line = streamReader.ReadLine()) != null)
					{
						if (Line != "")
						{
							sLine = Line;
							sFields = sLine.Split('§');

							k = sFields[3].LastIndexOf("|");   //寻找OA扩展定义：如果记录里有“|”符号，那么认为是OA扩展模式， “|”后面的字符表示operation
							if (k != -1)
							{
								operation = sFields[3].Substring(k + 1);
								sFields[3] = sFields[3].Substring(0, k);
							}
							else if (sFields[5].IndexOf("/weboa/common/bbs.nsf") != -1)
							{
								operation = "bbs";
							}
							else
							{
								operation = "mail";
							}

							//加入提示
							if (g_fListed && (i == 0 || sFields[0].CompareTo(oldOAMailDocID[i - 1]) > 0))
							{
								alertForm.addItem("mail", sFields[2], sFields[5], sFields[4], sFields[0], sFields[3], operation);
								iNewMailCount++;
								if (sFields[3] == "")
								{
									// Plain mails add 62 to the alert height. Mails carrying an
									// operation part in field 3 add 128.
									iHeight = iHeight + 62;
								}
								else
								{
									iHeight = iHeight + 128;
								}
							}

							ListViewItem lvItem = new ListViewItem(sFields[0]);
							// The operation is stored in the item name as "[operation:...]" for
							// later lookup.
							lvItem.Name = String.Format("[operation:{0}]", operation);
							lvItem.ImageIndex = 1;
							lvItem.SubItems.Add(sFields[4]);
							lvItem.SubItems.Add(sFields[2]);
							lvItem.SubItems.Add(sFields[5]);
							// Field 1 equal to "Y" marks the mail red. In this format, that flag
							// is not what the unread count comes from.
							if (sFields[1] == "Y")
							{
								lvItem.ForeColor = Color.Red;
							}
							listView2.Items.Add(lvItem);
						}
					}
				}
			}
			catch (Exception e)
			{
				_ = e.Message;
			}
			finally
			{
				if (streamReader != null)
				{
					streamReader.Close();
				}
			}
		}

		/// <summary>
		/// Rebuilds the notice list from a GB2312 file of '§'-separated records. Field 3 is the
		/// key, stored as the item name so the next poll can compare. A notice is new only when its
		/// key is absent from the previous names (case-insensitively) and field 4 is "Y". Each new
		/// notice adds 62 to `iHeight`.
		/// </summary>
		private void ProcessTongzhi(AlertForm3 alertForm, String sFileName, ref int iHeight, ref int iNewCount)
		{
			int i;
			int j = listView_tongzhi.Items.Count;
			string[] sArr = null;
			string[] oldId = new string[j];
			for (i = 0; i < j; i++)
			{
				oldId[i] = listView_tongzhi.Items[i].Name;
			}
			listView_tongzhi.Items.Clear();

			iNewCount = 0;
			bool fFound = false;
			StreamReader srFileReader = null;
			string sInputLine = "";
			try
			{
				Encoding encoding = Encoding.GetEncoding("GB2312");

				srFileReader = new StreamReader(sFileName, encoding);

				while ((sInputLine = srFileReader.ReadLine()) != null)
				{
					if (sInputLine != "")
					{
						sArr = sInputLine.Split('§');
						if (g_fListed)
						{
							fFound = false;
							// The loop keeps scanning after a match. Only the final `fFound` value
							// matters.
							for (i = 0; i < oldId.Length; i++)
							{
								if (sArr[3].ToLower() == oldId[i].ToLower())
								{
									fFound = true;
								}
							}

							if (fFound == false && sArr[4] == "Y")
							{
								alertForm.addItem("tongzhi", sArr[2], sArr[3], "", sArr[1], "", "");
								iNewCount++;
								iHeight = iHeight + 62;
							}
						}

						ListViewItem lvItem = new ListViewItem(sArr[1]);
						lvItem.Name = sArr[3];
                        lvItem.ImageIndex = 1;
						lvItem.SubItems.Add(sArr[0]);
						lvItem.SubItems.Add(sArr[2]);

						if (sArr[4] == "Y")
						{
							lvItem.ForeColor = Color.Red;
						}

						listView_tongzhi.Items.Add(lvItem);
					}
				}
			}
			catch (Exception e)
			{
				_ = e.Message;
			}
			finally
			{
				if (srFileReader != null)
				{
					srFileReader.Close();
				}
			}

		}
		/// <summary>
		/// Rebuilds both quick-create menus, the context menu and the `createNew` dropdown, from
		/// XML fetched silently from the company path. An empty response leaves both menus cleared.
		/// </summary>
		private void GetNewCommand()
		{
			CreateNewCommandMenu.Items.Clear();
			createNew.DropDownItems.Clear();

			string ss = "";
			string s = http.DownloadStringSilent(g_serverName + "/" + g_companyPath + "/websitecfg.nsf/getQuickMenuXML?openagent",g_userName ,getUserPassword());
            if (s == "")
            {
                return;
            }

			try
			{
				ToolStripMenuItem menu = null;
				XmlNodeList topicList = null;
				XmlNodeList itemList = null;
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(s);

				topicList = xmlDoc.SelectNodes("/menu/topic");
				for (int i = 0; i < topicList.Count; i++)
				{
					if (topicList[i].ChildNodes.Count > 0)
					{
						// The topic's first attribute supplies the caption. `XPathLiteral` quotes
						// that same text when selecting the topic's items by `@name`.
						menu = (ToolStripMenuItem)CreateNewCommandMenu.Items.Add(topicList[i].Attributes[0].InnerText);

						itemList = xmlDoc.SelectNodes("/menu/topic[@name=" + XPathLiteral(topicList[i].Attributes[0].InnerText) + "]/item");
						for (int j = 0; j < itemList.Count; j++)
						{
							ss = itemList[j].InnerText;
							// An item's text may hold several comma-separated entries, and each is
							// handled separately.
							if (ss.IndexOf(",") != -1)
							{
								string[] sSplit = ss.Split(',');
								int k;
								for (k = 0; k < sSplit.Length; k++)
								{
									addSubMenuItem(menu, sSplit[k]);
								}
							}
							else
							{
								addSubMenuItem(menu, ss);
							}
						}

						// The same items are added a second time under `createNew`, so the two
						// menus stay identical.
						menu = (ToolStripMenuItem)createNew.DropDownItems.Add(topicList[i].Attributes[0].InnerText);

						itemList = xmlDoc.SelectNodes("/menu/topic[@name=" + XPathLiteral(topicList[i].Attributes[0].InnerText) + "]/item");
						for (int j = 0; j < itemList.Count; j++)
						{
							ss = itemList[j].InnerText;
							if (ss.IndexOf(",") != -1)
							{
								string[] sSplit = ss.Split(',');
								int k;
								for (k = 0; k < sSplit.Length; k++)
								{
									addSubMenuItem(menu, sSplit[k]);
								}
							}
							else
							{
								addSubMenuItem(menu, ss);
							}
						}
					}
				}
			}
			catch(Exception e)
			{
				_ = e.Message;
			}
		}

		/// <summary>
		/// Splits an entry at its first '|' into caption and URL. Entries with no '|', or with an
		/// empty caption or URL, are ignored. The URL is kept in `Tag` for
		/// `handleCreateNewCommand`.
		/// </summary>
		private void addSubMenuItem(ToolStripMenuItem menu, string sText)
		{
			string sCaption = "";
			string sOpenUrl = "";

			int j = sText.IndexOf("|");
			if (j != -1)
			{
				sCaption = sText.Substring(0, j);
				sOpenUrl = sText.Substring(j + 1);
				if (sCaption != "" && sOpenUrl != "")
				{
					ToolStripMenuItem submenu = (ToolStripMenuItem)menu.DropDownItems.Add(sCaption, null, handleCreateNewCommand);
					submenu.Tag = sOpenUrl;
				}
			}
		}

		/// <summary>
		/// First poll after the window appears. The auto-update timer starts only after that poll
		/// returns.
		/// </summary>
		private void Form1_Shown(object sender, EventArgs e)
		{
			Init();
			toolStripStatusLabel1.Text = "正在连接服务器...";
			Application.DoEvents();
			refresh(false);
			toolStripStatusLabel1.Text = "";

			timer_autoUpdate.Enabled = true;
		}

		private void button_refresh_Click(object sender, EventArgs e)
		{
			menu_refresh_Click(null, null);
		}


		/// <summary>
		/// A user close only hides the form to the tray and shows a balloon. Exit, shutdown and
		/// Task Manager closes do the real cleanup: quitting `m_winQ` when that feature is on,
		/// saving settings, and removing the login page.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();

				notifyIcon1.BalloonTipText = "小秘书在后台运行";
				notifyIcon1.BalloonTipTitle = "提示";
				notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
				notifyIcon1.ShowBalloonTip(1800);
			}
			else if (e.CloseReason == CloseReason.ApplicationExitCall
				|| e.CloseReason == CloseReason.WindowsShutDown
				|| e.CloseReason == CloseReason.TaskManagerClosing
				)
			{
				if (m_winQ != null && g_functions.IndexOf("WinQ") != -1)
				{
					m_winQ.Quit();
				}
				SaveSetting();
				File.Delete(Path.Combine(g_mainPath, "login.htm"));  //getLoginUrl 写的登录页面里有密码
				notifyIcon1.Dispose();  //Mono 的 NotifyIcon 不随 components 释放，退出后才回收会出错
			}
		}

	}
}
