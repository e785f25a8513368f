/*
 * Handles the main form's context menus, address-book and schedule downloads, and the network-disk
 * browser tab. The person and reply menus read the selected row of the list view that opened the
 * menu, then open a URL, a memo form or a reply form built from that row's subitems. On the disk
 * tab, webBrowser1 carries the state: logins post credentials and redirect, DocumentCompleted
 * fills the folder combo box and re-enables the upload panel, and an upload needs a hidden body
 * field from the loaded page before it writes and posts a temp file through the shared http
 * helper. The schedule XML is kept in xmlSchedule for later UNID lookups, and column clicks toggle
 * a header arrow that picks the sort comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace miniAlert
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Opens the detail page of the first selected person, reading SelectedIndices[0] directly,
		/// so the menu's Opening handler must have enabled this item only with a selection. When
		/// not AD-authenticated, the path is wrapped by getLoginUrl so the server login comes
		/// first. Otherwise the server path is opened as is.
		/// </summary>
		private void menu_viewPersonDetail_Click(object sender,System.EventArgs e)
		{
			string	url=""; 
			ListView list=(ListView)contextMenu_person.SourceControl;

			string cn=list.Items[list.SelectedIndices[0]].Text;
			HttpUtility.UrlEncode(cn);
			cn=EncodeURI(cn);	//经过这样处理之后，网站就不会出错
			if(!g_adAuthendicated)
			{
				url=getLoginUrl(g_serverName,"/oanames.nsf/($VIMPeopleByLastName)/"+cn
						+"?OpenDocument");
			}		
			else
			{
				url=g_serverName+"/oanames.nsf/($VIMPeopleByLastName)/"+cn
						+"?OpenDocument";
			}
			openUrl(url);
		}

		/// <summary>
		/// Joins the text of every selected row with commas and puts the result in the recipient
		/// box. For example, rows "A" and "B" give "A,B,", and the trailing comma is then cut to
		/// give "A,B". The form only opens when at least one row is selected.
		/// </summary>
		private void menu_sendMailToPerson_Click(object sender,System.EventArgs e)
		{	
			MemoForm memoForm=new MemoForm();
			string sSelectedPersonName="";
			int i=0;
			ListView list=(ListView)contextMenu_person.SourceControl;
			if(list.SelectedIndices.Count>0)
			{
				for(i=0;i<list.SelectedIndices.Count;i++)
				{
					sSelectedPersonName+=list.Items[list.SelectedIndices[i]].Text+",";
				}
				if(sSelectedPersonName!="")
					sSelectedPersonName=sSelectedPersonName.Substring(0,sSelectedPersonName.Length-1);

				memoForm.textBox_sendTo.Text=sSelectedPersonName;
				memoForm.ShowDialog();
				memoForm.Dispose();
			}
		}

		/// <summary>
		/// Downloads the people list and then the department structure into the AddressBook folder
		/// under g_mainPath. The second download runs only if the first succeeded, so false means
		/// at least one file was not refreshed.
		/// </summary>
		private bool DownloadAddressBook()
		{
			//下载通讯录数据
			string saveFile=g_mainPath+"\\AddressBook\\通讯录.xml";
			string url=g_serverName+"/weboa/common/altavikinfo.nsf/GetPersonXml?OpenAgent";
			if(!http.DownloadFile(url,saveFile,"通讯录",g_userName,getUserPassword(),null,false))
				return false;

			//下载组织架构
			saveFile=g_mainPath+"\\AddressBook\\组织架构.xml";
			url=g_serverName+"/weboa/common/altavikinfo.nsf/GetDeptXml?OpenAgent";
			if(!http.DownloadFile(url,saveFile,"公司的组织架构",g_userName,getUserPassword(),null,false))
				return false;

			return true;
		}

		/// <summary>
		/// Enables reply items for whichever list view opened the menu. For listView1, only the
		/// extra-idea item can turn on, and only with a selection on a server whose name lacks the
		/// blocked host. For listView2, every item is disabled first and delete is enabled for any
		/// selection. With exactly one row selected, the item's operation tag chooses a single
		/// reply item.
		/// </summary>
		private void contextMenu_reply_Opening(object sender,System.ComponentModel.CancelEventArgs e)
		{
			if(contextMenu_reply.SourceControl.Name=="listView1")
			{
				menu_deleteMailDoc.Enabled=false;
				menu_replyTopic.Enabled=false;
				menu_replyDianping.Enabled=false;
				if(listView1.SelectedIndices.Count>0)
				{
					//该服务器不允许回复额外的想法
					if(g_serverName.ToLower().IndexOf("client-a.example")!=-1)
						menu_replyExtraIdea.Enabled=false;
					else
						menu_replyExtraIdea.Enabled=true;
					menu_replyMail.Enabled=false;
				}
				else
				{
					menu_replyExtraIdea.Enabled=false;
					menu_replyMail.Enabled=false;
				}
			}
			if(contextMenu_reply.SourceControl.Name=="listView2")
			{
				menu_deleteMailDoc.Enabled=false;
				menu_replyDianping.Enabled=false;
				menu_replyMail.Enabled=false;
				menu_replyExtraIdea.Enabled=false;
				menu_replyTopic.Enabled=false;

				if(listView2.SelectedIndices.Count>0)
				{
					menu_deleteMailDoc.Enabled=true;
					if(listView2.SelectedIndices.Count==1)
					{
						// Tags are tested in the order bbs, mail, dianping, and the first match
						// returns at once. A tagged row therefore never gets the extra-idea item,
						// which stays disabled from the reset above.
						if(listView2.SelectedItems[0].Name.IndexOf("[operation:bbs]")!=-1)
						{
							menu_replyTopic.Enabled=true;
							return;
						}
						if(listView2.SelectedItems[0].Name.IndexOf("[operation:mail]")!=-1)
						{
							menu_replyMail.Enabled=true;
							return;
						}
						if(listView2.SelectedItems[0].Name.IndexOf("[operation:dianping]")!=-1)
						{
							menu_replyDianping.Enabled=true;
							return;
						}
						//该服务器不能回复额外想法
						if(g_serverName.ToLower().IndexOf("client-a.example")!=-1)
							menu_replyExtraIdea.Enabled=false;
						else
							menu_replyExtraIdea.Enabled=true;
					}
				}
			}
		}

		/// <summary>
		/// Builds a save URL from the first selected row's stored document link. The whole link is
		/// lowercased and "?opendocument" is swapped for "?savedocument", so
		/// "/db.nsf/v/ABC?OpenDocument" becomes the server name followed by
		/// "/db.nsf/v/abc?savedocument". Column positions differ per list: listView1 keeps link,
		/// title and copy-to in subitems 6, 4 and 3, while listView2 keeps them in 3, 2 and 1.
		/// </summary>
		private void menu_replyExtraIdea_Click(object sender,System.EventArgs e)
		{
			string	url="";
			int i=0;
			int n=0;

			if(contextMenu_reply.SourceControl.Name=="listView1" && listView1.SelectedIndices.Count>0)
			{
				n=listView1.SelectedIndices[0];
				url=listView1.Items[n].SubItems[6].Text;
                url = g_serverName + url.ToLower().Replace("?opendocument", "?savedocument");
				ReplyForm replyForm=new ReplyForm();
				replyForm.sUrl=url;
				replyForm.Text="回复："+listView1.Items[n].SubItems[4].Text.Replace("【系统提醒】","");
				replyForm.textBox_copyTo.Text=listView1.Items[n].SubItems[3].Text;
				replyForm.ShowDialog();
				replyForm.Dispose();
			}
			if(contextMenu_reply.SourceControl.Name=="listView2" && listView2.SelectedIndices.Count>0)
			{
				n=listView2.SelectedIndices[0];
				url=listView2.Items[n].SubItems[3].Text;		//因为回复点评时需要用到该文档的UNID，因此需要写在list中先不在这里显示
				// For example, "ABC|/db.nsf/v?OpenDocument" keeps "/db.nsf/v?OpenDocument". A link
				// without a pipe is used unchanged.
				i=url.IndexOf("|");								//把url中回复邮件时获取的文档UNID去掉
				if(i!=-1)	url=url.Substring(i+1);
                url = g_serverName + url.ToLower().Replace("?opendocument", "?savedocument");
				ReplyForm replyForm=new ReplyForm();
				replyForm.sUrl=url;
				replyForm.Text="回复："+listView2.Items[n].SubItems[2].Text.Replace("【系统提醒】","");
				replyForm.textBox_copyTo.Text=listView2.Items[n].SubItems[1].Text;
				replyForm.ShowDialog();
				replyForm.Dispose();
			}
		}

		/// <summary>
		/// Opens a new memo addressed to subitem 1 of the first selected listView2 row, titled with
		/// its subject minus the system-reminder marker. The handler does nothing when the menu
		/// came from listView1.
		/// </summary>
		private void menu_replyMail_Click(object sender,System.EventArgs e)
		{
			int i=0;
			if(contextMenu_reply.SourceControl.Name=="listView2")
			{
				if(listView2.SelectedIndices.Count>0)
				{
					i=listView2.SelectedIndices[0];
					MemoForm memoForm=new MemoForm();
					memoForm.textBox_title.Text="回复："+listView2.Items[i].SubItems[2].Text.Replace("【系统提醒】","");
					memoForm.textBox_sendTo.Text=listView2.Items[i].SubItems[1].Text;
					memoForm.ShowDialog();
					memoForm.Dispose();
					return;
				}
			}
		}

		private void menu_about4_Click(object sender,System.EventArgs e)
		{
			AboutForm aboutForm=new AboutForm();
			aboutForm.ShowDialog();
			aboutForm.Dispose();
		}

		/// <summary>
		/// The hint is shown only while a schedule row is selected and is cleared otherwise.
		/// </summary>
		private void listView_richeng_SelectedIndexChanged(object sender,System.EventArgs e)
		{
			if(listView_richeng.SelectedIndices.Count>0)
			{
				toolStripStatusLabel1.Text="提示：按鼠标右键有更多关于日程安排的选项；直接双击鼠标可以进入高级模式";
			}
			else
			{
				toolStripStatusLabel1.Text="";
			}
		}


		private void button_uploadFile_Click(object sender,System.EventArgs e)
		{
			HandleUploadFile(null);
		}

		/// <summary>
		/// Reads folder names from the DIV_Category element of the page already in the browser,
		/// without waiting for a load event. This happens only when the URL contains the mail
		/// file's category view. The text is split on '|' and each name not already present as an
		/// exact match is appended, so "A|B|A" adds only A and B.
		/// </summary>
		private void MyFiles_GetCategory()
		{
			string	sCurrentUrl="";
			string	sCategories="";
			int		i=0;
			sCurrentUrl=webBrowser1.Url.ToString().ToLower();


			if(sCurrentUrl.IndexOf(g_mailFileName+"/viewbycategory?openview")	//说明用户打开了网络硬盘的“首页”
				!=-1)
			{
				//比较温柔的获取网络硬盘的文件夹（不需要等打开完成），先获取到DIV_Category的内部文字，然后用|拆分
				System.Windows.Forms.HtmlElement	 tag;
				tag=webBrowser1.Document.GetElementById("DIV_Category");
				sCategories=tag.InnerText;
				if(sCategories!=null && sCategories!="")
				{
					string[] folders=sCategories.Split('|');
					for(i=0;i<folders.Length;i++)
					{
						if(comboBox_uploadFileType.FindStringExact(folders[i])==-1)			//如果没找到，避免重复
							comboBox_uploadFileType.Items.Add(folders[i]);
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds the folder list from the server instead of from the page. The list is cleared
		/// and the default folder goes in at index 0, which
		/// comboBox_uploadFileType_SelectedIndexChanged treats as "all files". A reply of "FAIL" or
		/// a lone newline leaves only that first entry; otherwise the '|'-separated names are
		/// appended with duplicates skipped.
		/// </summary>
		private void MyFiles_GetCategoryDirect()
		{
			string url="";
			int i=0;
			comboBox_uploadFileType.Items.Clear();
			comboBox_uploadFileType.Items.Add("我的文件");
			url=g_serverName+"/weboa/zongbu/myfiles.nsf/GetMyCategory?ReadForm";
			url=http.HTTPGet(url,g_userName,getUserPassword());
			if(url!="FAIL" && url!="\n")
			{
				string[] folders=url.Split('|');
				for(i=0;i<folders.Length;i++)
				{
					if(comboBox_uploadFileType.FindStringExact(folders[i])==-1)			//如果没找到，避免重复
						comboBox_uploadFileType.Items.Add(folders[i]);
				}
			}
		}

		/// <summary>
		/// Runs after every page load. The folder list is re-read only for the unrestricted
		/// category view. Every load resets the status text, hides the busy picture that Navigating
		/// showed and re-enables the upload panel.
		/// </summary>
		private void webBrowser1_DocumentCompleted(object sender,System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
			string sUrl=e.Url.ToString().ToLower();

			if(sUrl.IndexOf(g_mailFileName+"/viewbycategory?openview&restricttocategory=-1")	//说明用户打开了网络硬盘的“首页”
				!=-1)
			{
				MyFiles_GetCategory();
			}

			//视图打开完成之后修改状态提示，隐藏进度条；让控件恢复可用
			toolStripStatusLabel1.Text="完成";
			pictureBox1.Visible=false;
			panel_uploadFile.Enabled=true;
			// Setting an index here raises SelectedIndexChanged, which navigates only if the
			// chosen folder's URL differs from the current one.
			if(comboBox_uploadFileType.SelectedIndex==-1)	
				comboBox_uploadFileType.SelectedIndex=0;
		}

		private void button_refreshMyFile_Click(object sender,System.EventArgs e)
		{
			string url=g_mailFileName+"/RedirectToNetdisk?ReadForm";
			webBrowserLogin(url);
		}

		/// <summary>
		/// Index 0 maps to RestrictToCategory=-1, which lists every folder. Any other entry maps to
		/// its URL-encoded name.
		/// </summary>
		private void comboBox_uploadFileType_SelectedIndexChanged(object sender,System.EventArgs e)
		{
			string url="";
			string	category=comboBox_uploadFileType.SelectedItem.ToString();
			
			if(category=="") return;
			if(comboBox_uploadFileType.SelectedIndex!=0)
				url=g_mailFileName+"/viewByCategory?OpenView&RestrictToCategory="+HttpUtility.UrlEncode(category);
			else
				url=g_mailFileName+"/viewByCategory?OpenView&RestrictToCategory=-1";

			url=g_serverName+url;
			// The case-insensitive comparison prevents reloading the page already shown. Without
			// it, the SelectedIndex reset in DocumentCompleted could reload the same view again.
			// No navigation happens while the browser has no URL yet.
			if(webBrowser1.Url!=null)
				if(webBrowser1.Url.ToString().ToLower()!=url.ToLower())		//如果当前的网站和列表框选择的文件夹不相等
					webBrowser1.Url=new Uri(url);
		}

		private void button_setCategory_Click(object sender,System.EventArgs e)
		{
			string url=g_mailFileName+"/RedirectToMyCategory?ReadForm";
            toolStripStatusLabel1.Text = "正在打开，请稍候......";
			webBrowserLogin(url);
		}

		//网络硬盘的页面：以 POST 方式登录后转到 url，密码不放在网址里
		private void webBrowserLogin(string url)
		{
			// Each form field is URL-encoded, so an '&' or '=' inside the user name or password
			// cannot split the body. RedirectTo sends the browser on to url after the login, and
			// that page then arrives through DocumentCompleted.
			string sLoginData = "UserName=" + HttpUtility.UrlEncode(g_userName) +
				"&Password=" + HttpUtility.UrlEncode(getUserPassword()) +
				"&RedirectTo=" + HttpUtility.UrlEncode(url);
			this.webBrowser1.Navigate(new System.Uri(g_serverName + "/names.nsf?Login"), null,
				System.Text.Encoding.UTF8.GetBytes(sLoginData), "Content-Type: application/x-www-form-urlencoded\r\n");
		}

		/// <summary>
		/// Pairs with DocumentCompleted, which clears this text and hides the picture again.
		/// </summary>
		private void webBrowser1_Navigating(object sender,System.Windows.Forms.WebBrowserNavigatingEventArgs e)
		{
			toolStripStatusLabel1.Text = "正在打开，请稍后......";
			pictureBox1.Visible=true;
		}

		private void label10_DragDrop(object sender,System.Windows.Forms.DragEventArgs e)
		{
		}

		private void button_uploadFileSearch_Click(object sender,System.EventArgs e)
		{
			handleSearchMyFiles();
		}

		/// <summary>
		/// Empty or blank input shows a prompt and refocuses the box. Otherwise the query is
		/// URL-encoded and the search view is asked for at most 250 hits.
		/// </summary>
		private void handleSearchMyFiles()
		{
			string s=textBox_uploadFileSearch.Text.Trim();
			string sUrl;
			if(s=="")
			{
				commonTools.msgbox("请输入要搜索的文字","","info");
				textBox_uploadFileSearch.Focus();	
				return;
			}
			sUrl=g_serverName+g_mailFileName+"/($NetdiskSearchView)?SearchView&Query="+HttpUtility.UrlEncode(s);
			sUrl+="&SearchMax=250";
			webBrowser1.Url=new Uri(sUrl);
		}

		private void textBox_uploadFileSearch_KeyDown(object sender,System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Return)
			{
				handleSearchMyFiles();
			}
		}

		/// <summary>
		/// Only file drops are accepted. Any other data shows the no-drop cursor.
		/// </summary>
		private void label_dragfile_DragEnter(object sender,System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect=DragDropEffects.Link;
			else
				e.Effect=DragDropEffects.None;		
		}

		/// <summary>
		/// Converts the dropped paths to strings and queues HandleUploadFile with BeginInvoke. The
		/// upload, with its dialogs and DoEvents calls, then runs after the drop event has returned
		/// instead of inside it.
		/// </summary>
		private void label_dragfile_DragDrop(object sender,System.Windows.Forms.DragEventArgs e)
		{
			Array files=(Array) e.Data.GetData(DataFormats.FileDrop);
			string[] filenames=new string[files.Length];
			int i=0;
			for(i=0;i<files.Length;i++)
			{
				filenames[i]=files.GetValue(i).ToString();
			}

			this.BeginInvoke(new ProcessUploadFileDelagate(HandleUploadFile),new object[]{filenames});
		}

		/// <summary>
		/// Uploads one or more files into the selected folder. A null argument means the open-file
		/// dialog supplies the files, and cancelling it ends the upload. The summed size of all
		/// files must pass CheckUploadFileSize. The title defaults to the first file's name and is
		/// editable when prompting is chosen, where cancelling stops the upload. Title, folder and
		/// status "1" are sent as form items.
		/// </summary>
		private void HandleUploadFile(string[] aFiles)
		{
			if(comboBox_uploadFileType.SelectedItem==null)	{commonTools.msgbox("请先选择文件夹","","info"); comboBox_uploadFileType.Select(); return;}

			string[]	files;
			int			i=0;
			string		title="",response="";
			System.IO.FileInfo	fileinfo;
			long nFileSize=0;
			if(aFiles==null)
			{
				openFileDialog1.Title="选择文件 ★提示★ 鼠标拖动可以同时选择多个文件";
				if(openFileDialog1.ShowDialog()==DialogResult.Cancel) return;
				files=openFileDialog1.FileNames;
			}
			else
			{
				files=aFiles;
			}

			// Both sources yield at least one path: the dialog because only OK reaches here, and a
			// drop because it carries files.
			fileinfo=new System.IO.FileInfo(files[0]);
			title=fileinfo.Name;						//文件夹根据第一个文件名自动设置标题为其文件名

			//看看文件大小是不是超出了网站可以接受的大小
			for(i=0;i<files.Length;i++)	
			{
				fileinfo=new System.IO.FileInfo(files[i]);
				nFileSize+=fileinfo.Length;
			}
			if(!commonTools.CheckUploadFileSize(nFileSize))	
				return;


			if(radio_promptForTitle.Checked)
			{
				TextInputForm textInputForm=new TextInputForm();

				if(files.Length==1)
					textInputForm.label1.Text="请输入文档的标题：";
				else
					textInputForm.label1.Text="请输入文档的标题(一共选择了 "+files.Length+" 个文件)：";
					
				textInputForm.textBox1.Text=title;
				textInputForm.textBox1.SelectAll();
				if(textInputForm.ShowDialog()==DialogResult.OK)
				{
					title=textInputForm.textBox1.Text;
				}
				else
				{
					return;
				}
			}
			string[] itemnames={"Title","Category","Status"};
			string[] itemvalues={title,comboBox_uploadFileType.SelectedItem.ToString(),"1"};

			string submiturl=g_serverName+g_mailFileName+"/NetdiskForm?CreateDocument";

			string sBodyField="";
			//获取Body的内容，如果网页还没完全打开或者格式不正确，就无法上传
			try
			{
				System.Windows.Forms.HtmlElement tag;
				// The body field comes from the loaded network-disk page. If the element is
				// missing or its text is empty, the upload stops with a prompt to open the disk
				// home page first.
				tag=webBrowser1.Document.GetElementById("DIV_BodyField");
				if(tag==null)		//表单还没有装载完，此时若上传则会引起基础类异常，因此需要把他屏蔽到这里来
				{
					commonTools.msgbox("请点击“网络硬盘首页”按钮，等网络硬盘的页面正常打开之后再来上传文件","","info");
					return;
				}
				else
				{
					sBodyField=tag.InnerText;
					if(sBodyField==""||sBodyField==null)
					{
						commonTools.msgbox("请点击“网络硬盘首页”按钮，等网络硬盘的页面正常打开之后再来上传文件","","info");
						return;
					}
				}
			}
			catch(Exception ex)
			{
				string str="网络硬盘的页面似乎发生了一点问题，请尝试点击“网络硬盘首页”的按钮，等页面正常打开之后再重新尝试上传文件";
				str+="\n\n详细技术信息：\n"+ex.Message;
				MessageBox.Show(str,"提示",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			// The post is sent from this file under g_mainPath, and the same file is deleted at
			// the end of this method.
			string	sPostDataFile=g_mainPath+"\\temppost.dat";
			toolStripStatusLabel1.Text="正在准备临时文件......";
			// DoEvents lets the status text paint before the temp-file write blocks the UI thread.
			Application.DoEvents();
			if(http.WriteTempPostData(itemnames,itemvalues,files,sBodyField))
			{
				button_cancelUpload.Visible=true;
				label_dragfile.Visible=false;

				panel_uploadFile.Enabled=false;
				progress_uploadFile.Value=0;
				progress_uploadFile.Visible=true;
				toolStripStatusLabel1.Text="开始连接服务器......";
				Application.DoEvents();
				// The returned text decides the outcome. A reply containing both <UNID> and
				// </UNID> counts as success and reloads the page. "USER_CANCELED" is reported as a
				// cancel, and any other reply is shown as the failure message. The progress bar
				// and status label are passed in for the helper to update.
				response=http.HTTPPostAsync(submiturl,sPostDataFile,g_userName,getUserPassword(),
									progress_uploadFile,label_uploadStatus);
				if(response.IndexOf("<UNID>")!=-1 && response.IndexOf("</UNID>")!=-1)
				{
					if(WindowState==FormWindowState.Normal)
						this.Activate();
					commonTools.msgbox("文件上传成功！","","info");
					pictureBox1.Visible=true;		//因为刷新前会清除，所以在刷新前开始
					toolStripStatusLabel1.Text="正在刷新......";
					Application.DoEvents();
					webBrowser1.Refresh();
				}
				else
				{
					if(response=="USER_CANCELED")
					{
						commonTools.msgbox("用户取消了操作");
						toolStripStatusLabel1.Text="";
					}
					else
					{
						commonTools.msgbox("上传失败。错误信息：\n\n"+response);
						toolStripStatusLabel1.Text="";
					}
				}
			}
			// The controls are restored and the temp file is removed on every path that reached
			// the write step, including a failed write. The early returns above skip this block,
			// but they never disabled anything.
			toolStripStatusLabel1.Text="";
			label_uploadStatus.Text="";
			progress_uploadFile.Visible=false;
			panel_uploadFile.Enabled=true;
			label_dragfile.Visible=true;
			button_cancelUpload.Visible=false;
			try
			{
				if(File.Exists(g_mainPath+"\\"+"temppost.dat"))
					File.Delete(g_mainPath+"\\"+"temppost.dat");
			}
			catch(Exception ex)
			{
				commonTools.msgbox("删除上传的临时文件出错："+"\n"+ex.Message);
			}
		}

		/// <summary>
		/// An empty title falls back to the application's name. "info" selects the information
		/// icon, and any other type shows the error icon.
		/// </summary>
		public static void _messagebox(string sText,string sTitle,string sType)
		{
			string s=(sTitle==""?"小秘书":sTitle);
			if(sType=="info")
				MessageBox.Show(sText,s,MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
				MessageBox.Show(sText,s,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		/// <summary>
		/// This is the only UI hook that asks the shared http helper to stop. The helper is the
		/// same one that HandleUploadFile's post is running through.
		/// </summary>
		private void button_cancelUpload_Click(object sender,System.EventArgs e)
		{
			if(http!=null)
				http.cancel();
		}

		private void button2_Click(object sender,System.EventArgs e)
		{
			ScheduleForm scheduleForm=new ScheduleForm();
			scheduleForm.Show();
		}
		/// <summary>
		/// Fetches one month of schedule data into schedule.xml under g_mainPath; callers pass
		/// sYearMonth as "yyyy-MM". A false result makes InitSchedule return without touching the
		/// calendar.
		/// </summary>
		private bool DownloadScheduleData(string sYearMonth)
		{
			string url=g_serverName+"/weboa/common/altavikinfo.nsf/getScheduleXml?OpenAgent&YearMonth="+sYearMonth;
			string filename=g_mainPath+"\\"+"schedule.xml";
			return http.DownloadFileSilent(url,filename,g_userName,getUserPassword());
		}

		/// <summary>
		/// Parses the month's schedule into two results: bolded calendar dates from ITEM/DATE, and
		/// alertData entries from ALERTITEM. ScheduleInitialized is set as soon as the download
		/// succeeds, then set back to false if any exception escapes parsing.
		/// </summary>
		private void InitSchedule(string sYearMonth)
		{
			string bolded=",";							//记录已经设置为粗体的日期
			int i,j;
			int cntBoldDate=0;
			int cntAlertItem=0;
			int n,year,month,day;
			XmlNodeList xmlnodes=null;
			DateTime[] boldeddates = new DateTime[31];
			
			if(!DownloadScheduleData(sYearMonth)) return;
			ScheduleInitialized=true;
			try
			{
				xmlSchedule=null;
				if(xmlSchedule==null)
				{
					xmlSchedule=new XmlDocument();
					xmlSchedule.Load(g_mainPath+"\\"+"schedule.xml");
				}
				
				//设置日历的日期
				xmlnodes = xmlSchedule.SelectNodes("/SCHEDULE/ITEM/DATE");		//这是一个nodelist
				n=xmlnodes.Count;
				for(i=0;i<n;i++)
				{
					// bolded is a comma-delimited list of date strings already seen. Wrapping the
					// lookup in commas matches whole entries only, so each distinct date is bolded
					// once.
					if(bolded.IndexOf(","+xmlnodes[i].InnerText+",")==-1)		//还没有设置为粗体的日期
					{
						bolded+=xmlnodes[i].InnerText+",";
						try
						{
							// Dates are cut at fixed positions: characters 0-3 for the year, 5-6
							// for the month and 8-9 for the day. A date that fails to parse shows
							// a message and only that date is skipped.
							year=int.Parse(xmlnodes[i].InnerText.Substring(0,4));
							month=int.Parse(xmlnodes[i].InnerText.Substring(5,2));
							day=int.Parse(xmlnodes[i].InnerText.Substring(8,2));
							boldeddates[cntBoldDate++]=new DateTime(year,month,day);
						}
						catch(Exception e3)
						{
							e3.ToString();
							commonTools.msgbox("日程/备忘的日期格式有错："+xmlnodes[i].InnerText+"，此日期下的日程将不能显示");
						}
					}
				}
				// The array has 31 slots. Slots left unfilled keep DateTime's default value, and
				// the calendar is only updated when DATE nodes exist.
				if(n>0)	monthCalendar1.BoldedDates=boldeddates;

				//设置日程提醒的内容
				xmlnodes = xmlSchedule.SelectNodes("/SCHEDULE/ALERTITEM");
				n=xmlnodes.Count;
				if(n > 0)
				{
					// The array is sized to the node count, but only entries with a new UNID from
					// child 7 are filled. When UNIDs repeat, the trailing slots stay null. Child 6
					// holds the date-time, and only the text before its first '|' is kept.
					alertData=new AlertData[n];
					bolded=",";
					cntAlertItem=0;
					string strDateTime="";
					string strDate="";
					for(i=0;i<n;i++)
					{
						strDateTime=xmlnodes[i].ChildNodes[6].InnerText;
						j=strDateTime.IndexOf("|");
						if(j!=-1)
							strDate=strDateTime.Substring(0,j);
						else
							strDate=strDateTime;
						if(bolded.IndexOf(","+xmlnodes[i].ChildNodes[7].InnerText+",")==-1)	//说明UNID没有存在过
						{
							bolded+=xmlnodes[i].ChildNodes[7].InnerText+",";
							alertData[cntAlertItem]=new AlertData();
							alertData[cntAlertItem].sDateTime=strDate;
							alertData[cntAlertItem++].sID=xmlnodes[i].ChildNodes[7].InnerText;
						}
					}
				}
				else
				{
					alertData=null;
				}
			}
			catch(Exception e1)
			{
				e1.ToString();
				ScheduleInitialized=false;			
			}
		}

		/// <summary>
		/// The activated row's Name holds the schedule UNID, which is looked up in xmlSchedule;
		/// nothing opens when no ITEM matches. After OK, the month of the calendar selection is
		/// downloaded again and that day's appointments are listed again.
		/// </summary>
		private void listView_richeng_ItemActivate(object sender,System.EventArgs e)
		{	
			int selectedIndex=listView_richeng.SelectedIndices[0];
			string sUNID=listView_richeng.Items[selectedIndex].Name;
			XmlNode x=xmlSchedule.SelectSingleNode("/SCHEDULE/ITEM[UNID='"+sUNID+"']");
			if(x!=null)
			{
				ScheduleForm scheduleForm=new ScheduleForm();
				scheduleForm.sID=sUNID;
				if(scheduleForm.ShowDialog()==DialogResult.OK)
				{
					InitSchedule(string.Format("{0:yyyy-MM}",monthCalendar1.SelectionStart));
					GetAppointmentByDate(string.Format("{0:yyyy-MM-dd}",monthCalendar1.SelectionStart));
				}
				scheduleForm.Dispose();
			}
		}

		/// <summary>
		/// The custom type box is shown with its text selected only while this radio button is
		/// checked.
		/// </summary>
		private void radio_typeElse_CheckedChanged(object sender,System.EventArgs e)
		{
			if(((RadioButton)sender).Checked)
			{
				textBox_calendarType2.Text="请输入自定义类型";
				textBox_calendarType2.Focus();
				textBox_calendarType2.SelectAll();
				textBox_calendarType2.Visible=true;
			}
			else
			{
				textBox_calendarType2.Visible=false;
			}

		}

		private void menu_toMail_Click(object sender,System.EventArgs e)
		{
			if(listView_richeng.SelectedIndices.Count>0)
			{
				MemoForm memoForm=new MemoForm();
				int selectedIndex=listView_richeng.SelectedIndices[0];
				memoForm.textBox_title.Text=listView_richeng.Items[selectedIndex].Text;
				memoForm.ShowDialog();
				memoForm.Dispose();
			}
		}


		private void listView1_ColumnClick(object sender,System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemSorter((ListView)sender,e.Column);
		}

		/// <summary>
		/// The trailing arrow in a header records the current order. "↑" makes this click use
		/// ListViewItemComparer2, while "↓" or no arrow uses ListViewItemComparer. All arrows are
		/// then stripped and the clicked column gets the other arrow. For example, "Name" sorts
		/// with ListViewItemComparer and becomes "Name↑", and the next click sorts with
		/// ListViewItemComparer2 and shows "Name↓".
		/// </summary>
		private void ListViewItemSorter(ListView lv,int iColumn)
		{
			IComparer comparer=null;
			string strHeader=lv.Columns[iColumn].Text;
			string desc=strHeader.Substring(strHeader.Length-1,1);
			if(desc!="↑" && desc!="↓") desc="";
			if(desc=="↑")
			{	
				comparer=new ListViewItemComparer2(iColumn);
				lv.ListViewItemSorter=comparer;
			}
			else
			{
				comparer=new ListViewItemComparer(iColumn);
				lv.ListViewItemSorter=comparer;
			}

			for(int i=0;i<lv.Columns.Count;i++)
			{
				strHeader=lv.Columns[i].Text;
				if(strHeader.Substring(strHeader.Length-1,1)=="↑" ||
					strHeader.Substring(strHeader.Length-1,1)=="↓")
					lv.Columns[i].Text=strHeader.Substring(0,strHeader.Length-1);
			}
			if(desc=="↓" || desc=="")
				lv.Columns[iColumn].Text+="↑";
			else
				lv.Columns[iColumn].Text+="↓";
		}

		private void listView2_ColumnClick(object sender,System.Windows.Forms.ColumnClickEventArgs e)
		{
			ListViewItemSorter((ListView)sender,e.Column);
		}

		private void menu_createNewMail_Click(object sender,System.EventArgs e)
		{
			MemoForm memoForm=new MemoForm();
			memoForm.ShowDialog();
			memoForm.Dispose();
		}

		private void menu_about5_Click(object sender,System.EventArgs e)
		{
			AboutForm aboutForm=new AboutForm();
			aboutForm.ShowDialog();
			aboutForm.Dispose();
		}


		private void button_createNewDoc_Click(object sender,System.EventArgs e)
		{
			System.Windows.Forms.Button btn=(Button)sender;
			// Point(0, btn.Height) puts the menu's top-left corner at the button's bottom-left
			// corner, so it drops down under the button.
			CreateNewCommandMenu2.Show(btn,new Point(0,btn.Height));
		}

		private void button_showMainMenu_Click(object sender,System.EventArgs e)
		{
			System.Windows.Forms.Button btn=(Button)sender;
			contextMenuStrip1.Show(btn,new Point(0,btn.Height));
		}

		/// <summary>
		/// Deletes at most 20 selected listView2 mails after the user confirms. Each row's link in
		/// subitem 3 supplies the 32 characters just before "?OpenDocument" as its document id. The
		/// ids are joined without a separator into one DocID value, so two rows give 64 characters.
		/// The list refreshes only when the reply contains the deletion-success text.
		/// </summary>
		private void menu_deleteMailDoc_Click(object sender,System.EventArgs e)
		{
			int i=0;
			if(listView2.SelectedIndices.Count<=0)
			{
				MessageBox.Show("请选择要删除的邮件");
				return;
			}
			if(listView2.SelectedIndices.Count>20)
			{
				MessageBox.Show("每次最多删除二十个，您当前选择了"+listView2.SelectedIndices.Count+"。请减少选择的数量。");
				return;
			}
			if(MessageBox.Show("您确认要删除选定的邮件吗？","提示",
				MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1)
				==DialogResult.No)
				return;

			int j=0;
			string docunid="";
			string strUrl="";
			string sres="";
			string url="";
			for(i=0;i<listView2.SelectedIndices.Count;i++)
			{
				url=listView2.Items[listView2.SelectedIndices[i]].SubItems[3].Text;
				j=url.IndexOf("?OpenDocument");
				if(j!=-1)	docunid+=url.Substring(j-32,32);
			}
			if(docunid!="")
			{
				strUrl=g_mailServerName+"/"+g_mailFileName+"/DeleteMailDoc?OpenAgent&"
					  +"DocID="+docunid;
				sres=http.HTTPGet(strUrl,g_userName,getUserPassword());
				if(sres.IndexOf("成功删除")!=-1)
				{
					commonTools.msgbox("删除成功","","info");
					refresh(true);
				}
			}
		}

		/// <summary>
		/// Copies each selected person as one tab-separated line holding the name and subitems 1 to
		/// 3, with every line ending in CRLF. Clipboard errors are shown in a message box instead
		/// of escaping.
		/// </summary>
		private void menu_copyPersonData_Click(object sender,System.EventArgs e)
		{
			int i=0;
			string personData="";		//所有被选中的人员所组成的数据
			ListView list=(ListView)contextMenu_person.SourceControl;
			int n=list.SelectedItems.Count;
			try
			{
				for(i=0;i<n;i++)
				{	
					personData+=list.SelectedItems[i].Text+"\t"
								  +list.SelectedItems[i].SubItems[1].Text+"\t"
								  +list.SelectedItems[i].SubItems[2].Text+"\t"
								  +list.SelectedItems[i].SubItems[3].Text+"\r\n";
				}
				Clipboard.SetData(DataFormats.Text,personData);
				toolStripStatusLabel1.Text="选中的人员信息已经复制到剪贴板";
			}
			catch(Exception ex)
			{
				commonTools.msgbox(ex.Message);
			}
		}

		/// <summary>
		/// Person items are enabled only with a selection. Chat also needs "WinQ" in g_functions, a
		/// non-null m_winQ and a blue first selected item.
		/// </summary>
		private void contextMenu_person_Opening(object sender,System.ComponentModel.CancelEventArgs e)
		{
			ListView list=(ListView)contextMenu_person.SourceControl;
			if(list.SelectedIndices.Count>0)
			{
				if(g_functions.IndexOf("WinQ")!=-1 && m_winQ!=null)
				{
					//用户必须选择了一个不是自己的蓝名用户才可以出现聊天项目
					if(list.SelectedItems[0].ForeColor==System.Drawing.Color.Blue)
						menu_im.Enabled=true;
					else
						menu_im.Enabled=false;
				}
				else
				{//在没有登录的情况下，不能聊天
					menu_im.Enabled=false;
				}
				menu_copyPersonData.Enabled=true;
				menu_sendMailToPerson.Enabled=true;
				menu_viewPersonDetail.Enabled=true;
			}
			else
			{
				menu_im.Enabled=false;
				menu_copyPersonData.Enabled=false;
				menu_sendMailToPerson.Enabled=false;
				menu_viewPersonDetail.Enabled=false;
			}
			
		}

		private void listView2_KeyDown(object sender,System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+A selects every row, the same as in listView_ad.
			if(e.Control && e.KeyCode==Keys.A)
				commonTools.ListViewSelectAllItems(listView2);
		}

		private void listView_ad_KeyDown(object sender,System.Windows.Forms.KeyEventArgs e)
		{
			if(e.Control && e.KeyCode==Keys.A)
				commonTools.ListViewSelectAllItems(listView_ad);
		}

		/// <summary>
		/// Minimizing hides the form from the taskbar and shows a tray balloon with a 1800 ms
		/// timeout.
		/// </summary>
		private void Form1_Resize(object sender, System.EventArgs e)
		{
			if(WindowState==FormWindowState.Minimized)
			{
				this.Hide();
				notifyIcon1.BalloonTipText="小秘书在后台运行";
				notifyIcon1.BalloonTipTitle="提示";
				notifyIcon1.BalloonTipIcon=ToolTipIcon.Info;
				notifyIcon1.ShowBalloonTip(1800);
			}
		}

		/// <summary>
		/// The link text carries the repeat setting. Text containing the no-repeat marker checks
		/// NoRepeat. Otherwise the weekly or monthly radio is picked by keyword, and the whole text
		/// is passed in as sRepeatData. After OK, the link text is rewritten from the form.
		/// </summary>
		private void linkLabel_repeatSetting_LinkClicked(object sender,System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			RepeatSettingForm repeatSettingForm=new RepeatSettingForm();
			string str=linkLabel_repeatSetting.Text;
			if(str.IndexOf("不重复")!=-1) 
				repeatSettingForm.radio_NoRepeat.Checked=true;
			else
			{
				if(str.IndexOf("每周")!=-1) repeatSettingForm.radio_RepeatWeek.Checked=true;
				if(str.IndexOf("每月")!=-1) repeatSettingForm.radio_repeatMonth.Checked=true;
				repeatSettingForm.sRepeatData=str;
			}	
			if(repeatSettingForm.ShowDialog()==DialogResult.OK)
			{
				if(repeatSettingForm.radio_NoRepeat.Checked)
				{
					linkLabel_repeatSetting.Text="不重复（点击设置）";
				}
				else
				{
					linkLabel_repeatSetting.Text=repeatSettingForm.sRepeatData;
				}
			}
		}

		/// <summary>
		/// Creates the saved-mail folder if it is missing and lets the user pick one .altavik file,
		/// whose path MemoForm then loads. openFileDialog1 is shared with the upload, so the
		/// Multiselect, Filter and InitialDirectory values set here persist for later uploads.
		/// </summary>
		private void menu_openSavedMail_Click(object sender,System.EventArgs e)
		{
			string sPathName=g_mainPath+"\\暂存邮件";
			if(!Directory.Exists(sPathName))
			{
				Directory.CreateDirectory(sPathName);
			}
			openFileDialog1.Multiselect=false;
			openFileDialog1.Filter="邮件暂存文件(*.altavik)|*.altavik";
			openFileDialog1.InitialDirectory=sPathName;
			openFileDialog1.FileName="";
			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				MemoForm memoForm=new MemoForm();
				memoForm.sFileName=openFileDialog1.FileName;
				memoForm.ShowDialog();
				memoForm.Dispose();
			}
		}
	}
}
