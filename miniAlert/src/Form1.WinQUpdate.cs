/*
 * Extends the main form with three groups of handlers: client updates, replies to list entries,
 * and WinQ presence and chat. Updates read a server document whose first line is a version and
 * whose other lines are file paths, either interactively (checkUpdate) or silently
 * (autoUpdateThread); both end by starting update.exe and exiting. Presence colours in the contact
 * lists drive chat: UpdateOnlineUserDisplay paints available users blue, goTalk only opens a chat
 * for blue items, and HandleWinQStateChange greys the lists and arms Timer_AutoLoginWinQ when the
 * connection drops. Online-list work is serialised on onlineUserLock, and the static Form1.m_winQ
 * is checked for null before most use.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.Web;
using System.Xml;
using System.Diagnostics;
using System.Security;
using Microsoft.Win32;
using System.Security.Principal;

namespace miniAlert
{
	///<summary>
	///主窗体模块
	/// 小秘书~
	///</summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region 搜索说明
		/// <summary>
		/// Explains why a document uploaded within about the last hour is not found by search yet,
		/// and suggests browsing the view instead.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//说明新上传文件暂时搜索不到的原因
			string strTip = "为了提高系统的性能，您刚刚上传不超过一个小时的文件是搜索不到的。\n";
			strTip += "一般来说系统会在一两个小时之后将新建的文档添加到索引中，这时候才可以搜索得到。\n\n";
			strTip += "※提示※\n如果您想找最近新建的文档，请直接在视图中查找，新建的文档会排列在最前面，很容易就找到。";
			commonTools.msgbox(strTip, "", "info");
		}
		#endregion

		#region  BBS
		//论坛回复
		private void menu_replyTopic_Click(object sender, System.EventArgs e)
		{
			string strUrl ="";
			string strTitle="";
			string strSender="";
			string BoardID;
			string MainTopicUNID;
			int i = 0;

			int selectedindex=0;

			// The context menu may open after a list refresh cleared the selection, so nothing is
			// done without a selected row.
			if(listView2.SelectedIndices.Count <= 0)	//菜单打开之后列表刷新了，选中的项目已经没有了
				return;
			// Only the first selected row is used; column 1 holds the sender, column 2 the title
			// and column 3 the link.
			selectedindex = listView2.SelectedIndices[0];
			strTitle = listView2.Items[selectedindex].SubItems[2].Text;
			strSender = listView2.Items[selectedindex].SubItems[1].Text;

			strUrl= listView2.Items[selectedindex].SubItems[3].Text;
			// Column 3 may hold a prefix and the link separated by '|'; everything after the first
			// '|' is kept, and a value with no '|' is used whole.
			i = strUrl.IndexOf("|");
			if(i != -1)
			{
                strUrl=strUrl.Substring(i+1);
			}

						  #region 已经是回复数据格式

						  System.Text.RegularExpressions.Regex reg1;
						  System.Text.RegularExpressions.Match Match1;

						  // Accepts only links ending in a four-digit BoardID followed by a
						  // MainTopicUNID of non-space characters, e.g.
						  // "...BoardID=0012&MainTopicUNID=AB12CD" gives BoardID "0012" and
						  // MainTopicUNID "AB12CD".
						  reg1 = new System.Text.RegularExpressions.Regex("BoardID=(\\d{4})\\&MainTopicUNID=(\\S+)$");
						  Match1 = reg1.Match(strUrl);

						  if(Match1.Success)
						  {
							  BoardID = Match1.Result("${1}");
							  MainTopicUNID = Match1.Result("${2}");

                 // The reply form is pointed at a new reply document on the current server, built
                 // only from the two captured values.
                 strUrl= g_serverName+"/weboa/common/bbs.nsf/Reply?CreateDocument&BoardID=" + BoardID + "&MainTopicUNID=" + MainTopicUNID ;//bbs.cfg file
							  ReplyBBSForm replyform = new ReplyBBSForm();
							  replyform.sUrl = strUrl;

							  // The list title's forum tag is stripped for the window caption, and
							  // the original sender is put into the copy-to box.
							  replyform.Text = "论坛回复：" + strTitle.Replace("【论坛】","");
							  replyform.textBox_copyTo.Text = strSender;
							  // The form is shown modally, so Dispose runs only after the user
							  // closes it.
							  replyform.ShowDialog();
							  replyform.Dispose();
						  }
						  else
						  {
							  commonTools.msgbox("抱歉，数据格式有误，不能回复主题","","");
						  }

						  #endregion
		}

		#endregion

		#region 列表视图点击标题 列表排序

		/// <summary>
		/// Every list view wired to this handler sorts on the clicked column through
		/// ListViewItemSorter.
		/// </summary>
		private void listView_tongzhi_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemSorter((System.Windows.Forms.ListView)sender, e.Column);
		}

		private void listView_tongzhi_ItemActivate(object sender, System.EventArgs e)
		{
			//20140223 从列表视图打开相应的页面

			System.Windows.Forms.ListView lv;
			string str_URL="";
			System.Windows.Forms.ListViewItem lvi;
			int selectedindex=0;

			// Each item's Name holds a server-relative path, which is joined to g_serverName to
			// open the page.
			lv = (System.Windows.Forms.ListView)sender;
			if(lv.SelectedIndices.Count > 0)
			{
				selectedindex = lv.SelectedIndices[0];
				if(selectedindex >=0)
				{
					lvi = lv.Items[ selectedindex ];
					// Without domain authentication the path is wrapped by getLoginUrl so the
					// browser signs in first; otherwise the page is opened directly.
					if(!g_adAuthendicated)
                        str_URL = getLoginUrl(g_serverName, lvi.Name);
					else
                        str_URL = g_serverName + lvi.Name;
					openUrl(str_URL);
				}
			}
		}

		#endregion
		#region 检查新版本
		/// <summary>
		/// 检查更新
		/// </summary>
		string checkUpdate()
		{
			//检查是否有更新升级

			string strReceive = http.HTTPGet(g_serverName+"/weboa/common/lorsaro.nsf/vUpdate/$First?OpenDocument", g_userName, getUserPassword());

			string[] arr = strReceive.Split('\n');
			//如果服务器返回错误html，会得到无效的数据
			if(arr.Length < 2)
				return "";

         //新版本升级是通过update.exe自动下载
         //需提示用户升级到新版本
         if (IsNewerVersion(arr[0]))
         {
            // Declining the prompt still returns the response, so callers can tell "newer version
            // found" (non-empty) from "up to date or unreadable" (empty).
            if (commonTools.confirm("发现新版本的小秘书：" + arr[0] + "，是否现在更新？"))
            {
               //强制下载显示进度
               try
               {
                  // Both alert timers are paused while the modal update dialog runs and are
                  // switched back on in finally, including when the dialog throws.
                  timer_alert.Enabled = false;
                  timer1.Enabled = false;
                  UpdateForm updateform = new UpdateForm();
                  // The whole response, version line included, is passed to the dialog as its file
                  // list.
                  updateform.sFileList = strReceive;
                  if (updateform.ShowDialog() == DialogResult.OK)
                  {
                     // Only an OK result from the dialog starts update.exe and exits this process.
                     System.Diagnostics.Process.Start(g_mainPath + "\\update.exe");
                     Application.Exit();
                  }
               }
               catch (System.Exception err)
               {
                  commonTools.msgbox(err.Message, "伟峰小秘书", "error");
               }
               finally
               {
                  timer_alert.Enabled = true;
                  timer1.Enabled = true;
               }
            }
            return strReceive;
         }
			else
			{
               commonTools.msgbox("已经是最新版本了。","","info");
               return "";
			}


		}

		/// <summary>
		/// 自动升级线程
		/// </summary>
		void autoUpdateThread()
		{
			// g_Updating prevents a second run from starting while one is still downloading; every
			// exit path below clears it again.
			if (g_Updating)
				return;
			else
				g_Updating = true;

			//检查是否有更新升级
			string strUrl = g_serverName + "/weboa/common/lorsaro.nsf/vUpdate/$First?OpenDocument";
			// Unlike checkUpdate, this download is silent and no message is shown when the client
			// is already current.
			string strReceive = http.DownloadStringSilent(strUrl, g_userName, getUserPassword());

			string[] arr = strReceive.Split('\n');
			if(arr.Length < 2)
			{
				g_Updating = false;
				return;
			}

            if (IsNewerVersion(arr[0]))
            {
               try
               {
                  string strDestFileName = "";

                  //创建更新文件存放目录
                  if (!Directory.Exists(g_mainPath + "\\autoupdate"))
                  {
                     // Downloaded files are collected in an autoupdate subfolder of the program
                     // folder rather than over the running files.
                     Directory.CreateDirectory(g_mainPath + "\\autoupdate");
                  }

                  toolStripStatusLabel1.Text = "正在下载升级文件，请稍候...";
                  notifyIcon1.BalloonTipText = "小秘书正在下载新版程序...";
                  notifyIcon1.BalloonTipTitle = "自动升级";
                  notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                  // The balloon tip is shown for 3000 ms to say a download has started.
                  notifyIcon1.ShowBalloonTip(3000);

                  // Index 0 is the version line, so file entries start at 1, and blank lines such
                  // as one after a trailing newline are skipped.
                  for (int i = 1; i < arr.Length; i++)
                  {
                     if (arr[i] != "")
                     {
                        string strFileName = commonTools.GetFileName(arr[i]);
                        // A file name containing '\', '/' or ':', or equal to "." or "..", ends
                        // the whole update before any further file is fetched, so every
                        // destination is a plain name in the autoupdate folder.
                        if (strFileName.IndexOfAny(new char[] { '\\', '/', ':' }) != -1 || strFileName.Trim() == "." || strFileName.Trim() == "..")
                        {
                           // Returning from inside try still runs finally, which clears
                           // g_Updating.
                           return;
                        }
                        strDestFileName = g_mainPath + "\\autoupdate\\" + strFileName;

                        // Any single failed download abandons the update, so update.exe is only
                        // started after every listed file has been downloaded.
                        if (!http.DownloadFileSilent(g_serverName + arr[i], strDestFileName, g_userName, getUserPassword()))
                        {
                           return;
                        }
                     }
                  }
                  //上面下载成功会自动替换当前程序目录下的新文件
                  //为了保证正在运行的程序不能被替换，启动update程序，由该程序等待替换文件再重启
                  commonTools.msgbox("小秘书已经下载了最新的升级文件，请点击“确认”进行更新", "伟峰小秘书升级提示", "info");
                  // update.exe is started and this process exits, because the running program's
                  // files cannot be replaced while it is open.
                  System.Diagnostics.Process.Start(g_mainPath + "\\update.exe");
                  Application.Exit();
               }
               catch (System.Exception err)
               {
                  // Errors are swallowed so a failed background update never interrupts the user;
                  // the next tick can try again.
                  _ = err.Message;
               }
               finally
               {
                  g_Updating = false;
               }
            }

			// Also reached when the server version is not newer, so the flag is cleared on that
			// path too.
			g_Updating = false;
		}

      #region getVersion
      string getVersion()
      {
         //应用系统客户端主程序的版本信息
         FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
         // The file version is read from the running executable's version resource.
         return fvi.FileVersion;
        }

      //服务器上的版本号是否比本程序新：按数字逐段比较（1.10 比 1.9 新），不是版本号的不算
      bool IsNewerVersion(string sVersion)
      {
         Version v;
         // Both strings are parsed as System.Version and compared field by field, so "1.10" counts
         // as newer than "1.9"; text that does not parse as a version is never treated as newer.
         return Version.TryParse(sVersion, out v) && v > new Version(getVersion());
      }
        #endregion

		private void menu_checkUpdate_Click(object sender, System.EventArgs e)
		{
			// The returned response is not needed here; checkUpdate shows its own messages.
			checkUpdate();
		}

		private void timer_autoUpdate_Tick(object sender, System.EventArgs e)
		{
			// Each tick tries an update; g_Updating makes a tick that arrives during a download
			// return at once.
			autoUpdateThread();
		}		
		#endregion

		private void menu_replyDianping_Click(object sender, System.EventArgs e)
		{
			int k = 0;
			string strUrl ="";
			string strDbPath ="";
			string strParentUNID="";
			int i=0;
			// Acts only when the menu was opened on listView2 with a row selected.
			if(
				contextMenu_reply.SourceControl.Name == "listView2" 
				&& listView2.SelectedIndices.Count > 0
				)
			{
				k = listView2.SelectedIndices[0];
				strUrl = listView2.Items[k].SubItems[3].Text;
				// As in the topic reply, only the part after the first '|' in column 3 is used as
				// the link.
				i = strUrl.IndexOf("|");
				if(i != -1)
				{
					strUrl=strUrl.Substring(i+1);
				}
				// Without a ParentUNID parameter, or when no database path can be taken from the
				// link, nothing happens and no message is shown.
				strParentUNID = commonTools.getParamValue("ParentUNID",strUrl);
				if ( strParentUNID != "" )
				{
					strDbPath = commonTools.getDominoDBPath(strUrl);
					if ( strDbPath != "" )
					{
						// Builds a create-comment URL on the current server in the same database
						// as the original link, carrying the parent's UNID.
						strUrl = g_serverName + strDbPath + "/formCommentList?CreateDocument&ParentUNID=" + strParentUNID  ;
						ReplyForm form= new ReplyForm();
						form.sType = "dianping";
						form.sUrl = strUrl;
						// The title's system-reminder tag is removed for the caption, and the
						// original sender goes into the copy-to box.
						form.Text = "回复点评：" + listView2.Items[k].SubItems[2].Text.Replace("【系统提醒】","");
						form.textBox_copyTo.Text = listView2.Items[k].SubItems[1].Text;
						form.ShowDialog();
						form.Dispose();
					}
				}
			}
		}
		#region rightClickMenuEvent
		//打开个人对话框
		private void menu_im_Click(object sender, System.EventArgs e)
		{
			// The list is taken from whichever control opened the person menu, so the same handler
			// serves every contact list.
			System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)contextMenu_person.SourceControl;
			if (lv.SelectedItems.Count <= 0)
				return;

			// Compared with g_userName2, which is also the name used to find the current user in
			// listView_ad.
			if (lv.SelectedItems[0].Text == g_userName2)
			{
				commonTools.msgbox("不能和自己交谈", "", "info");
				return;
			}

         // Chat only opens once the WinQ client object exists.
         if (Form1.m_winQ != null)
         {
            Form1.m_winQ.OpenChatForm("", lv.SelectedItems[0].Text, "");
         }
		}
      #endregion
      #region WinQ
      /// <summary>
      /// 处理WinQ状态变化
      /// </summary>
      /// <param name="sStateText">状态文字:在线、离开、忙碌、离线</param>
      private void HandleWinQStateChange(string sStateText)
      {
         int iStateIndex;
         // Online, away and busy all reset the retry counter and stop any pending auto-login; they
         // differ only in label colour.
         switch (sStateText)
         {
            case "在线":
               iWinQLoginRetry = 0;
               if (Timer_AutoLoginWinQ.Enabled)
                  Timer_AutoLoginWinQ.Stop();
               label_WinQStatus.ForeColor = Color.Blue;
               break;
            case "离开":
               iWinQLoginRetry = 0;
               if (Timer_AutoLoginWinQ.Enabled)
                  Timer_AutoLoginWinQ.Stop();
               label_WinQStatus.ForeColor = Color.BlueViolet;
               break;
            case "忙碌":
               iWinQLoginRetry = 0;
               if (Timer_AutoLoginWinQ.Enabled)
                  Timer_AutoLoginWinQ.Stop();
               label_WinQStatus.ForeColor = Color.BlueViolet;
               break;
            case "离线":
               //将首页用户在线状态设置为灰色
               label_WinQStatus.ForeColor = System.Drawing.Color.DarkGray;
               // Going offline paints every contact in listView_ad black, the colour goTalk treats
               // as not available for chat.
               for (iStateIndex = 0; iStateIndex < this.listView_ad.Items.Count; iStateIndex++)
               {
                  this.listView_ad.Items[iStateIndex].ForeColor = System.Drawing.Color.Black;
               }

               //有无必要自动重新登录
               //如果不是主动重复登录的话
               if (Form1.m_winQ != null && !Form1.m_winQ.RepeatLogin)
               {
                  iWinQLoginRetry++;
                  // After more than ten offline reports (from the 11th on) the retry interval
                  // becomes 5 * 60 * 1000 = 300000 ms, five minutes.
                  if (iWinQLoginRetry > 10)
                     Timer_AutoLoginWinQ.Interval = 5 * 60 * 1000;

                  if (!Timer_AutoLoginWinQ.Enabled)
                     Timer_AutoLoginWinQ.Start();
               }
               break;
         }
         // The label text is set for every state, including ones not matched above, which keep
         // their previous colour.
         label_WinQStatus.Text = sStateText;

         //更新当前用户的离开图标
         if (this.listView_ad.Items.Count > 0)
         {
            // Only the current user's own item gets the away icon (image 2); any other state
            // clears it with -1.
            System.Windows.Forms.ListViewItem lvi = this.listView_ad.FindItemWithText(g_userName2, false, 0);
            if (lvi != null)
            {
               if (sStateText == "离开")
                  lvi.ImageIndex = 2;
               else
                  lvi.ImageIndex = -1;
            }
            this.listView_ad.Refresh();
         }
      }
      /// <summary>
      /// 将用户状态更新进列表
      /// </summary>
      /// <param name="lv"></param>
      private void UpdateOnlineUserDisplay(System.Windows.Forms.ListView lv)
      {
         #region 判断在线状态
         // The count is taken before the checks, so the loop covers the items present when the
         // method started.
         int cnt = lv.Items.Count;
         string strData = "";

         //登录过程中search不到用户状态
         if (g_functions.IndexOf("WinQ") == -1 || Form1.m_winQ == null)
            return;
         // onlineUserLock is shared with GetAllOnlineUser, which calls this method while already
         // holding it; C# locks are re-entrant on the same thread.
         lock (onlineUserLock)
         {
               try
               {
                  for (int i = 0; i < cnt; i++)
                  {
                     strData = Form1.m_winQ.GetUserState(lv.Items[i].Text);
                     // Offline users are black with no icon; away users are blue with image 2;
                     // every other state (online, busy or anything else) is blue with no icon, so
                     // goTalk treats them all as reachable.
                     switch (strData)
                     {
                        case "离线":
                           lv.Items[i].ForeColor = Color.Black;
                           lv.Items[i].ImageIndex = -1;
                           break;
                        case "离开":
                           lv.Items[i].ForeColor = Color.Blue; 
                           lv.Items[i].ImageIndex = 2; //显示离开图片
                           break;
                        default:
                           lv.Items[i].ForeColor = Color.Blue;
                           lv.Items[i].ImageIndex = -1;
                           break;
                     }
                  }
                  lv.Refresh();
               }
               catch (System.Exception Err)
               {
                  // Any failure during the loop is ignored, and items already updated keep their
                  // new colours.
                  _ = Err.Message;
               }
         }
         #endregion

      }
      #endregion
      #region menu_loginWinQ_Click
      private void menu_loginWinQ_Click(object sender, System.EventArgs e)
		{
         // Manual login is offered only when the WinQ function is enabled and the client exists.
         if (g_functions.IndexOf("WinQ") != -1 && Form1.m_winQ != null)
         {
            Form1.m_winQ.Login();
         }
		}
      #endregion
      #region Timer_AutoLoginWinQ_Tick
      /// <summary>
      /// 自动重新连接WinQ
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void Timer_AutoLoginWinQ_Tick(object sender, System.EventArgs e)
      {
         // This timer is started by HandleWinQStateChange on an unexpected disconnect and stops
         // itself once the user is back online.
         if (Form1.m_winQ.UserState == "在线")
         {
            Timer_AutoLoginWinQ.Enabled = false;
            return;
         }
         Form1.m_winQ.Login();
      }
      #endregion
      #region GetAllOnlineUser
      /// <summary>
      /// 从WinQ初始化阶段得到所有在线用户
      /// </summary>
      private void GetAllOnlineUser()
      {
         System.Windows.Forms.ListViewItem lvt;
         System.Xml.XmlNodeList XMLnodeList;
         int j = 0;

         try
         {
            // BeginUpdate pauses list redraws during the loop, and the matching EndUpdate is in
            // finally so it also runs after an error.
            listView_adOnline.BeginUpdate();
            lock (onlineUserLock)
            {
               //遍历WinQ中维护的用户状态集合
               for (j = 0; j < Form1.m_winQ.m_winQUsers.Count; j++)
               {
                  WinQUser user = (WinQUser)Form1.m_winQ.m_winQUsers[j];

                  //如果状态不为离线
                  if (user.State != "离线" && user.State != "登录中..")
                  {
                     //判断列表中是否已经存在
                     if (commonTools.ListViewFindItemExact(listView_adOnline, user.Name) == null)
                     {
                        //从本地通讯录XML中取得该用户的详细信息
                        XMLnodeList = g_addressXmlDoc.SelectNodes("/NAMES/DEPT/P[N=" + XPathLiteral(user.Name) + "]");
                        if (XMLnodeList.Count > 0)
                        {
                           // The first four child nodes of the matching P element become the item
                           // text and its three sub-items, in document order.
                           lvt = new System.Windows.Forms.ListViewItem(XMLnodeList[0].ChildNodes[0].InnerText);
                           lvt.SubItems.Add(XMLnodeList[0].ChildNodes[1].InnerText);
                           lvt.SubItems.Add(XMLnodeList[0].ChildNodes[2].InnerText);
                           lvt.SubItems.Add(XMLnodeList[0].ChildNodes[3].InnerText);

                           this.listView_adOnline.Items.Add(lvt);
                        }
                     }
                  }
                  else
                  {
                     //如果是离线则移除该在线用户项目
                     lvt = commonTools.ListViewFindItemExact(listView_adOnline, user.Name);
                     if (lvt != null)
                        lvt.Remove();
                  }
               }

               // The tab caption shows the list's count after the adds and removes, e.g.
               // "在线用户(3)".
               this.tabPage_online.Text = "在线用户(" + this.listView_adOnline.Items.Count.ToString() + ")";
               // Colours and icons are set again on the updated list so new entries become blue
               // and can start a chat.
               UpdateOnlineUserDisplay(listView_adOnline);
            }
         }
         catch (System.Exception err)
         {
            _ = err.Message;
         }
         finally
         {
            listView_adOnline.EndUpdate();
         }

      }
      #endregion
      #region InitWinQSetting
      /// <summary>
      /// 初始化WinQ设置文件
      /// 1.快捷回复语句;QuickReply
      /// 2.发送消息快捷键设置;SendMsgKey
      /// </summary>
      public static void InitWinQSetting()
      {
         // The settings file sits in the program folder and holds the send-message key and
         // quick-reply phrases.
         string sSettingFile = Form1.g_mainPath + "\\WinQ.xml";
         StreamWriter fs = null;
         try
         {
            FileInfo fi = new FileInfo(sSettingFile);
            // The || short-circuits, so fi.Length is read only when the file exists; an existing
            // non-empty file is never overwritten.
            if (!File.Exists(sSettingFile) || fi.Length == 0)
            {
               // Written with the system default encoding, while the header declares gb2312.
               fs = new StreamWriter(sSettingFile, false, System.Text.Encoding.Default);
               fs.WriteLine("<?xml version=\"1.0\" encoding=\"gb2312\"?>");
               fs.WriteLine("<WinQ>");
               // The default send key is Ctrl+Enter, and the quick-reply list starts empty.
               fs.WriteLine("<SendMsgKey>CtrlAndEnterKey</SendMsgKey>");
               fs.WriteLine("<QuickReply></QuickReply>");
               fs.WriteLine("</WinQ>");
               fs.Close();
            }
         }
         catch (System.Exception err)
         {
            // Failures are ignored, and the settings file is then left as it was.
            _ = err.Message;
         }
      }//public static void InitWinQSetting()
      #endregion


      /// <summary>
      /// 引擎通讯状态列表项目双击事件
      /// </summary>
      private void listView_ad_ItemActivate(object sender, System.EventArgs e)
      {
         // All three contact lists share goTalk, so double-clicking works the same in each.
         goTalk((ListView)sender);
      }

      private void listView_adOnline_ItemActivate(object sender, System.EventArgs e)
      {
         goTalk((ListView)sender);
      }

      private void listView_adRecent_ItemActivate(object sender, System.EventArgs e)
      {
         goTalk((ListView)sender);
      }

      private void goTalk(ListView lv)
      {
         // Blue is set by UpdateOnlineUserDisplay for any user not offline, so double-clicking an
         // offline (black) contact does nothing.
         if (lv.SelectedItems[0].ForeColor == Color.Blue)
         {
            if (lv.SelectedItems[0].Text == g_userName2)
            {
               commonTools.msgbox("不能和自己交谈", "", "info");
               return;
            }
            string strSelectedPerson = lv.SelectedItems[0].Text;

            RecentContactChangeEventArgs eRecentContactChange = new RecentContactChangeEventArgs(lv.SelectedItems[0].Text);
            // The contact is first recorded in the recent-contacts list through the same handler
            // used for WinQ events, then the chat window opens.
            WinQ_OnRecentContactChange(null, eRecentContactChange);


            Form1.m_winQ.OpenChatForm("", strSelectedPerson, "");
         }
      }
      //选择关联人员
      private void button1_Click(object sender, System.EventArgs e)
      {
         SelectPersonForm2 form = new SelectPersonForm2();
         // The dialog starts from the current comma-separated text in the box.
         form.selectedPersons = this.textBox_relatePerson.Text;
         if (form.ShowDialog() == DialogResult.OK)
         {
            int i = form.listBox1.Items.Count;
            string sSelectedPersons = "";
            for (int j = 0;j < i; j++)
            {
               // Names are joined with a trailing comma, e.g. "A", "B" gives "A,B,", and the last
               // character is cut to give "A,B".
               sSelectedPersons = sSelectedPersons + form.listBox1.Items[j].ToString() + ","; 
            }
            // If no one is selected the box keeps its previous text.
            if (sSelectedPersons != "")
            {
               this.textBox_relatePerson.Text = sSelectedPersons.Substring(0, sSelectedPersons.Length - 1);
            }
         }
      }

      private void notifyIcon1_Click(object sender, System.EventArgs e)
      {
         //通知图标单击事件
         if (((MouseEventArgs)e).Button == System.Windows.Forms.MouseButtons.Left)
         {
            notifyIcon1.Visible = true;

            if (this.Visible == true)
            {
               this.Hide();
            }
            else
            {
               this.Show();
               //显示正常窗口
               if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
               {
                  this.WindowState = System.Windows.Forms.FormWindowState.Normal;
               }
               this.Activate();
            }
         }
      }

      //查看消息记录菜单
      private void ViewMessageLogMenu_Click(object sender, System.EventArgs e)
      {
         System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)contextMenu_person.SourceControl;
         if (lv.SelectedItems.Count <= 0)
            return;

         // CreateDirectory does nothing if the folder already exists; it only avoids an exception
         // from GetFiles before any log has been saved.
         Directory.CreateDirectory(g_mainPath + "\\msglog");   //还没有保存过消息记录时，目录不存在
         // Logs are matched by file names that start with the contact's name and end in .rtf.
         string[] sFiles = Directory.GetFiles(g_mainPath + "\\msglog", lv.SelectedItems[0].Text + "*.rtf");
         if (sFiles.Length <= 0)
         {
            commonTools.msgbox("没有相关的消息记录。", "提示", "");
            return;
         }

         int iPos;
         string strTemp="";
         System.Windows.Forms.ListViewItem lvt ;
         MessageLogForm msgform= new MessageLogForm();
         for (int j = 0; j < sFiles.Length;j++)
         {
            // Only the name after the last '\' is shown in the log list.
            iPos = sFiles[j].LastIndexOf("\\");
            if (iPos != -1)
            {
               strTemp = sFiles[j].Substring(iPos+1);    
            }
            else
            {
               strTemp = sFiles[j];
            }
            lvt = new System.Windows.Forms.ListViewItem(strTemp);
            msgform.listView1.Items.Add(lvt);
         }
         // The log window is shown modelessly, so it can stay open beside the main form.
         msgform.Show();
      }

#region 主菜单
      #region 刷新
      private void toolStripButton1_Click(object sender, System.EventArgs e)
      {
          // The toolbar refresh reuses the menu handler with null arguments.
          menu_refresh_Click(null, null);
      }
      #endregion 刷新
      #region 隐藏
      private void toolStripButton2_Click(object sender, System.EventArgs e)
      {
          // Hiding leaves the tray icon as the way to restore the window.
          this.Hide();
      }
      #endregion 隐藏
      #region 主页
      private void ToolStripMenuItem_openHome_Click(object sender, System.EventArgs e)
      {
         loginHome();
      }
      #endregion
      #region 显示主界面
      private void ToolStripMenuItem_showMainForm_Click(object sender, System.EventArgs e)
      {
         //显示主界面
         this.Show();
         // A minimised window is restored before activation so it does not stay on the taskbar
         // only.
         if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
         {
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
         }
         this.Activate();
      }
      #endregion

      #region 手动登录
      /// <summary>
      /// 手动登录WinQ
      /// </summary>
      private void ToolStripMenuItem_loginWinQ_Click(object sender, System.EventArgs e)
      {
         if (g_functions.IndexOf("WinQ") != -1 && Form1.m_winQ != null)
         {
            Form1.m_winQ.Login();
         }
      }

      /// <summary>
      /// 根据工具栏是否正忙决定是否显示重新登录菜单
      /// </summary>
      private void mainMenu_DropDownOpening(object sender, System.EventArgs e)
      {
         try
         {
            // The re-login item is shown only when WinQ is available, and can be clicked only
            // while the user is offline.
            if (g_functions.IndexOf("WinQ") != -1 && Form1.m_winQ != null)
            {
               ToolStripMenuItem_loginWinQ.Visible = true;
               if (Form1.m_winQ.UserState != "离线")
               {
                  ToolStripMenuItem_loginWinQ.Enabled = false;
               }
               else
               {
                  ToolStripMenuItem_loginWinQ.Enabled = true;
               }
            }
            else
            {
               ToolStripMenuItem_loginWinQ.Visible = false;
            }
         }
         catch
         {
         }
      }
      #endregion

      private void ToolStripMenuItem_setting_Click(object sender, System.EventArgs e)
      {
         // Reuses the WinQ settings handler with null arguments.
         menu_winQSetting_Click(null, null);
      }

      private void ToolStripMenuItem_relogin_Click(object sender, System.EventArgs e)
      {
         relogin();
      }

      private void ToolStripMenuItem_checkUpdate_Click(object sender, System.EventArgs e)
      {
         checkUpdate();
      }

      private void ToolStripMenuItem_exit_Click(object sender, System.EventArgs e)
      {
         Application.Exit();
      }

      //搜索框回车即开始搜索
      private void toolStripTextBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         // Pressing Enter in the toolbar box starts the search.
         if (e.KeyCode == System.Windows.Forms.Keys.Return)
         {
            handleSearchADB();
         }
      }

      
      /// <summary>
      /// WinQ设置
      /// </summary>
      private void menu_winQSetting_Click(object sender, System.EventArgs e)
      {
         WinQSettingForm setting = new WinQSettingForm();
         // After settings are saved with OK, every open chat window reloads them so the change
         // takes effect without reopening chats.
         if (setting.ShowDialog() == DialogResult.OK)
         {
            if (Form1.m_winQ != null)
            {
               for (int i = 0; i < Form1.m_winQ.chatFormList.Count; i++)
               {
                  ((ChatForm)Form1.m_winQ.chatFormList[i]).ReloadUserSetting();
               }
            }
         }
      }




      #endregion 主菜单























      private void button1_Click_3(object sender, EventArgs e)
      {
         http.DownloadFileAsync("http://oa.example/fawen.rar", @"d:\temp\fawen-test"+string.Format("{0:00}",System.DateTime.Now.Second)+".rar", g_userName, getUserPassword(), null, null);
      }
      #region 使用通讯录XML
      //得到人员详细信息
      string GetPersonInfoFromAddressBook(string sName)
      {
         // Returns "" when the address book has not been loaded.
         if (g_addressXmlDoc == null)
            return "";

         // The name is quoted by XPathLiteral before being put into the query.
         XmlNodeList XMLnodeList = g_addressXmlDoc.SelectNodes("/NAMES/DEPT/P[N=" + XPathLiteral(sName) + "]");
         if (XMLnodeList.Count > 0)
         {
            // Returns the first match's first four child values joined by '|'; other matches are
            // ignored.
            return XMLnodeList[0].ChildNodes[0].InnerText + "|" + XMLnodeList[0].ChildNodes[1].InnerText + "|"
               + XMLnodeList[0].ChildNodes[2].InnerText + "|" + XMLnodeList[0].ChildNodes[3].InnerText;
         }
         return "";
      }

      //将文字转换为XPath字符串常量
      private static string XPathLiteral(string s)
      {
         // Null is treated as an empty string, which becomes ''.
         if (s == null)
            s = "";
         // A value without apostrophes is wrapped in single quotes, e.g. Zhang gives 'Zhang'; a
         // value with apostrophes but no double quotes is wrapped in double quotes.
         if (s.IndexOf('\'') == -1)
            return "'" + s + "'";
         if (s.IndexOf('"') == -1)
            return "\"" + s + "\"";
         // A value with both quote types is split at each apostrophe into concat(), e.g. a'b"c
         // gives concat('a',"'",'b"c').
         return "concat('" + s.Replace("'", "',\"'\",'") + "')";
      }
      #endregion

      protected override void Dispose(bool disposing)
      {
         // Designer-created components are released only on an explicit dispose, then the base
         // form finishes the cleanup.
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
   }
   //--------------------------------------------------------------
}
