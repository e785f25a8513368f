/*
 * Keeps a client's TCP session with a chat server. A login thread resolves the host, connects,
 * sends "[login:name]password" and waits for "[server:login]ok" before it starts a receive thread.
 * That thread posts one BeginReceive at a time and blocks on waitEvent until RecvCallback has
 * decoded the bytes, cut them into '§'-terminated messages and passed each to ProcessCommand.
 * ProcessCommand opens chat windows or merges presence into the user list, which is shared under
 * Form1.onlineUserLock. Two timers start at construction: one switches between online and away
 * from local input, the other resends the state while logged on. Most failure paths mark the
 * session offline and raise WinQStateChange, which also enables or disables chat input on the UI
 * thread.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Drawing;
using System.Text;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;



namespace miniAlert 
{
	/// <summary>
	/// Presence texts held in m_sUserState and WinQUser.State; the code compares them only by
	/// string equality.
	/// </summary>
	public class WinQState
	{
		public const string Offline = "离线";
		public const string Online = "在线";
		public const string Left = "离开";
		public const string Busy = "忙碌";
		public const string Login = "登录中..";
	}


	/// <summary>
	/// A value type stored boxed in an ArrayList, so an entry is changed by reading it out, setting
	/// State and writing it back at the same index, as ProcessCommand does.
	/// </summary>
	public struct WinQUser
	{
		public WinQUser(string name, string state)
		{
			Name = name;
			State = state;
		}

		public string Name;
		public string State;
	}


	/// <summary>
	/// Carries the new own state for WinQStateChange; WinQOnlineUserChange is raised with null
	/// instead of an instance.
	/// </summary>
	public class WinQEventArgs : EventArgs 
	{
		private string m_sUserState;

		public WinQEventArgs(string s)
		{
			m_sUserState = s;
		}

		public string UserState
		{
			get
			{
				return m_sUserState;
			}
		}
	}
	
	/// <summary>
	/// Raised from OpenChatForm with the chat partner's name, before the window is found or
	/// created.
	/// </summary>
	public class RecentContactChangeEventArgs : EventArgs 
	{
		private string m_person;

		public RecentContactChangeEventArgs(string s)
		{
			m_person = s;
		}

		public string NewPerson {
			get {
				return m_person;
			}
		}
	}

	/// <summary>
	/// Its members run on the login thread, the receive thread, socket callback threads, timer
	/// threads and, through BeginInvoke, the form's UI thread.
	/// </summary>
	public class WinQ
	{
		public event EventHandler<RecentContactChangeEventArgs> RecentContactChange;
		protected virtual void OnRecentContactChange(RecentContactChangeEventArgs e)
		{
			// Copying to a local keeps an unsubscribe between the null check and the call from
			// producing a null invocation.
			EventHandler<RecentContactChangeEventArgs> handler = RecentContactChange;
			if (handler != null)
			{
				handler(this, e);
			}
		}
		/// <summary>
		/// Holds text after the last '§' of a received chunk until a later chunk brings its
		/// terminator.
		/// </summary>
		private StringBuilder g_stringBuffer;
		/// <summary>
		/// Terminates every message in both directions; received text is split on it.
		/// </summary>
		public const char EndChar = '§';
		private System.Threading.Timer Timer_CheckInputState;
		private System.Threading.Timer Timer_SendMyState;

		public event EventHandler<WinQEventArgs> WinQStateChange;
		protected virtual void OnWinQStateChange(WinQEventArgs e)
		{
			EventHandler<WinQEventArgs> handler = WinQStateChange;
			try
			{
				// Runs on worker threads, so the control update is posted to the form's thread;
				// any exception from posting is discarded so the event is still raised.
				parentForm.BeginInvoke(new DisableChatControlDelegate(DisableChatControl), e.UserState);

			}
			catch (Exception ex)
			{
				_ = ex.Message;
			}

			// After clearing, GetUserState reports every user as offline until a new list arrives.
			if (e.UserState == WinQState.Offline)
			{
				lock (Form1.onlineUserLock)
				{
					m_winQUsers.Clear();
				}
			}
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public delegate void DisableChatControlDelegate(string sUserState);
		public event EventHandler<WinQEventArgs> WinQOnlineUserChange;
		protected virtual void OnWinQOnlineUserChange(WinQEventArgs e)
		{
			EventHandler<WinQEventArgs> handler = WinQOnlineUserChange;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public CommonTools commonTools;
		/// <summary>
		/// A boxed integer used only as the monitor object for LogDebugInfo.
		/// </summary>
		private object LogFileLock = 88;
		public string sMainPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		public int iPort;
		public string serverName = "";
		public string userName = "";
		public bool fWinQLogon = false;
		public string UserState
		{
			get
			{
				return m_sUserState;
			}
		}
		/// <summary>
		/// Lets only one BeginReceive be outstanding: RecvCallback sets it in its finally block,
		/// and Quit sets it to release the loop.
		/// </summary>
		public AutoResetEvent waitEvent = new AutoResetEvent(false);
		private byte[] buffWinQ = new byte[4096];
		/// <summary>
		/// Stateful and shared between callbacks, so correct decoding needs callbacks to run one
		/// after another, which the waitEvent handshake provides.
		/// </summary>
		private Decoder m_decoder = Encoding.Default.GetDecoder();   //多字节字符跨两次接收时，前半部分留到下一次
		/// <summary>
		/// Loop condition of RecvThread; cleared on disconnect, on failure and by Quit.
		/// </summary>
		private bool KeepAlive = true;
		private Form1 parentForm;
		private string m_sUserState = "";

		public delegate void LoginWinQDelegate();
		public delegate void UpdateOnlineUserDisplayDelegate();
		public ArrayList chatFormList = null;
		public delegate void UpdateMessageLogDelegate(string s);
		public delegate void OpenChatFormDelegate(string sChatFormID, string sTalkWith, string sText);
		public Socket c;
		/// <summary>
		/// Boxed WinQUser entries; every read and write in this class happens under
		/// Form1.onlineUserLock.
		/// </summary>
		public ArrayList m_winQUsers = new ArrayList(50);
		/// <summary>
		/// Set by a "[server:repeatlogin]" message and reset by a successful login.
		/// </summary>
		bool m_fRepeatLogin = false;
		public bool RepeatLogin
		{
			get
			{
				return m_fRepeatLogin;
			}
		}

		/// <summary>
		/// Win32 call that reports the tick count of the last keyboard or mouse input.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="GetLastInputInfo")]
		static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

		/// <summary>
		/// cbSize must hold the structure size before the call, as the constructor-free setup in
		/// Timer_CheckInputState_Tick does.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct LASTINPUTINFO
		{
			[MarshalAs(UnmanagedType.U4)]
			public int cbSize;

			[MarshalAs(UnmanagedType.U4)]
			public uint dwTime;
		}

		public  WinQ(System.Windows.Forms.Form form, string sYourName, string server, int port)
		{
			g_stringBuffer = new StringBuilder(4096);
			serverName =  server.ToLower().Replace("http://","");
			serverName =  serverName.Replace("https://","");
			int pos = serverName.IndexOf(":");
			if (pos != -1)
			{
				serverName = serverName.Substring(0, pos);
			}
			pos = serverName.IndexOf("/");
			if (pos != -1)
			{
				serverName = serverName.Substring(0, pos);
			}
			userName = sYourName;
			iPort = port;
			parentForm = (Form1)form;
			m_sUserState = WinQState.Offline;
			// Both timers fire at once and then periodically, but their callbacks do nothing until
			// fWinQLogon is true.
			Timer_CheckInputState = new System.Threading.Timer(new TimerCallback(Timer_CheckInputState_Tick), null, 0, 5 * 1000); //每5秒钟
			Timer_SendMyState = new System.Threading.Timer(new TimerCallback(Timer_SendMyState_Tick), null, 0, 150 * 1000); //每2.5分钟

			chatFormList = new ArrayList();
			commonTools = new CommonTools();
		}

		/// <summary>
		/// Linear search that stops at the first match; an unknown name returns Offline.
		/// </summary>
		public string GetUserState(string sUserName)
		{
			WinQUser oUser;
			string sUserState = WinQState.Offline;
			lock (Form1.onlineUserLock)
			{
				for (int i=0;i<m_winQUsers.Count;i++)
				{
					oUser = (WinQUser)m_winQUsers[i];
					if (oUser.Name == sUserName)
					{
						sUserState = oUser.State;
						break;
					}
				}
			}
			return sUserState ;
		}

		/// <summary>
		/// Does nothing without a user name or while already logged on; the connection work runs on
		/// its own thread so DNS, connect and the reply wait do not block the caller.
		/// </summary>
		public void Login()
		{
			if (userName != "" && !fWinQLogon)
			{
				Thread t1 = new Thread(new ThreadStart(LoginThreadProc));
				t1.Start();
			}
		}

		private void LoginThreadProc()
		{
			try
			{
				// Reporting Login first disables the chat input while connecting.
				m_sUserState = WinQState.Login;
				WinQEventArgs e = new WinQEventArgs(m_sUserState);
				OnWinQStateChange(e);

				IPAddress ip = Dns.GetHostAddresses(serverName)[0];
				IPEndPoint ep = new IPEndPoint(ip, iPort);

				c = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				// The 15-second limit applies to the synchronous Receive of the login reply below.
				c.ReceiveTimeout = 15000;
				c.Connect(ep);
				// All traffic uses the system default ANSI code page, matching the decoder in
				// RecvCallback.
				byte[] w = Encoding.Default.GetBytes("[login:" + userName + "]" + Form1.g_password + WinQ.EndChar);
				c.Send(w, 0, w.Length, SocketFlags.None);

				string sText = "";
				byte[] b = new byte[1024];
				// A single read of up to 1024 bytes is compared exactly, so the reply must arrive
				// in this read and contain nothing else.
				int k = c.Receive(b, b.Length, SocketFlags.None);
				if (k > 0)
				{
					sText = Encoding.Default.GetString(b, 0, k);
				}

				if (sText != "[server:login]ok")
				{
					c.Close();
					KeepAlive = false;
					fWinQLogon = false;
					m_sUserState = WinQState.Offline;
					e = new WinQEventArgs(m_sUserState);
					OnWinQStateChange(e);
					return;
				}

				// KeepAlive must be true before the receive thread starts, because its loop tests
				// it first.
				KeepAlive = true;
				fWinQLogon = true;
				m_fRepeatLogin = false;
				m_sUserState = WinQState.Online;
				e = new WinQEventArgs(m_sUserState);
				OnWinQStateChange(e);

				Thread ReceiveThread = new Thread(new ThreadStart(this.RecvThread));
				ReceiveThread.Start();

				// The reply, "[server:onlineuser]...", is handled by ProcessCommand on the receive
				// path.
				w = Encoding.Default.GetBytes("[getonlineuser:xx]xx" + WinQ.EndChar);
				c.Send(w, 0, w.Length, SocketFlags.None);			
			}
			catch (Exception ex)
			{
				_ = ex.Message;
				if (c != null)
					c.Close();
				KeepAlive = false;
				fWinQLogon = false;
				m_sUserState = WinQState.Offline;
				WinQEventArgs e = new WinQEventArgs(m_sUserState);
				OnWinQStateChange(e);
			}
		}

		/// <summary>
		/// Each pass resets the event, posts a receive and waits for RecvCallback; the loop ends
		/// once a callback or Quit has cleared KeepAlive. The finally block always reports offline,
		/// even after an ordinary exit.
		/// </summary>
		private void RecvThread()
		{
			try
			{
				while (KeepAlive)
				{
					waitEvent.Reset();
					c.BeginReceive(this.buffWinQ, 0, this.buffWinQ.Length, SocketFlags.None, new AsyncCallback(this.RecvCallback), null);
					waitEvent.WaitOne();
				}
			}
			catch (Exception e)
			{
				_ = e.Message;
				commonTools.msgbox(e.Message, "RecvThreadAsync:", "error");
			}
			finally
			{
				fWinQLogon = false;
				m_sUserState = WinQState.Offline;
				WinQEventArgs e = new WinQEventArgs(m_sUserState);
				OnWinQStateChange(e);
			}
		}

		public void RecvCallback(IAsyncResult ar)
		{
			int i;
			int pos = 0;
			string sValue = "";
			string sReceiveData = "";
			try
			{
				// A count of zero means the peer closed the connection.
				int k = c.EndReceive(ar);
				if (k <= 0)
				{
					try
					{
						c.Shutdown(SocketShutdown.Both);
						c.Close();
					}
					catch (Exception e)
					{
						_ = e.Message;
					}
					lock (Form1.onlineUserLock)
					{
						m_winQUsers.Clear();
					}
					KeepAlive = false;
					fWinQLogon = false;
					m_sUserState = WinQState.Offline;
					WinQEventArgs e2 = new WinQEventArgs(m_sUserState);
					OnWinQStateChange(e2);
					return;
				}

				// Example: chunk "[from:bob]hi§[from:al" gives "[from:bob]hi" to process and keeps
				// "[from:al"; the next chunk "ice]yo§" yields "[from:alice]yo". LastIndexOf takes
				// several complete messages at once, and the Split below separates them; a chunk
				// with no '§' is only buffered.
				char[] chars = new char[m_decoder.GetCharCount(buffWinQ, 0, k)];
				m_decoder.GetChars(buffWinQ, 0, k, chars, 0);
				sValue = new string(chars);
				pos = sValue.LastIndexOf(WinQ.EndChar);
				if (pos == -1)
				{
					g_stringBuffer.Append(sValue);
				}
				else
				{
					sReceiveData = sValue.Substring(0, pos);
					if (g_stringBuffer.Length > 0)
					{
						sReceiveData = g_stringBuffer.ToString() + sReceiveData;
						// The buffer is emptied before the new tail is appended, so old text is
						// not repeated.
						g_stringBuffer.Remove(0, g_stringBuffer.Length);
					}
					if (pos < (sValue.Length-1))
					{
						g_stringBuffer.Append(sValue.Substring(pos+1));
					}
				}

				if (sReceiveData != "")
				{
					string[] s = sReceiveData.Split(WinQ.EndChar);
					for (i = 0; i < s.Length; i++)
					{
						ProcessCommand(s[i]);
					}
				}
			}
			catch (ObjectDisposedException e1)
			{
				// A socket closed elsewhere, such as by Quit, surfaces here; only this case is
				// treated as offline.
				if (e1.ObjectName.IndexOf("Socket") != -1)   //检测到socket关闭引发的异常
				{
					KeepAlive = false;
					fWinQLogon = false;
					m_sUserState = WinQState.Offline;
					WinQEventArgs e2 = new WinQEventArgs(m_sUserState);
					OnWinQStateChange(e2);
				}
			}
			catch (Exception e2)
			{
				LogDebugInfo("RecvCallBack:\r\n" + e2.Message + "\r\n" + e2.StackTrace);
				try
				{
					c.Shutdown(SocketShutdown.Both);
					c.Close();
				}
				catch (Exception e4)
				{
					_ = e4.Message;
				}
				KeepAlive = false;
				fWinQLogon = false;
				m_sUserState = WinQState.Offline;
				WinQEventArgs e3 = new WinQEventArgs(m_sUserState);
				OnWinQStateChange(e3);
			}
			finally
			{
				// Always signalled so RecvThread can recheck KeepAlive and either post the next
				// receive or exit.
				waitEvent.Set();
			}
		}

		/// <summary>
		/// Messages have the form "[command:value]text"; the three helpers below split them.
		/// Unknown or empty commands are ignored.
		/// </summary>
		private void ProcessCommand(string sText)
		{
			int i, k;
			int pos = 0;
			string sCommand = "";
			string sValue = "";
			string sChatFormID = "";
			string sUserName = "";
			string sUserState = "";
			string sContent = "";
			bool fFind = false;
			WinQUser oUser;

			try
			{
				sCommand = GetCommandName(sText);
				sValue = GetCommandValue(sText);
				sContent = GetText(sText);
				if (sCommand != "")
				{
					switch (sCommand)
					{
						case "from":
							// LastIndexOf keeps a '#' inside the name: "a#b#7" gives name "a#b"
							// and form ID "7"; without '#' the ID is empty and only the name is
							// matched.
							pos = sValue.LastIndexOf("#");
							if (pos != -1)
							{
								sChatFormID = sValue.Substring(pos+1);
								sUserName = sValue.Substring(0, pos);
							}
							else   
							{
								sChatFormID = "";
								sUserName = sValue;
							}
							parentForm.BeginInvoke(new OpenChatFormDelegate(this.OpenChatForm), sChatFormID, sUserName, sContent);
							break;

						case "server":
							lock (Form1.onlineUserLock)
							{
								// Merges rather than replaces: listed names are updated or
								// appended and unlisted users keep their entries. An entry without
								// ':' counts as online. The change event is raised while the lock
								// is still held.
								if (sValue == "onlineuser")
								{
									string[] onlineUsers = sContent.Split(';'); //格式"aa:在线;bb:在线;cc:离开;dd:忙碌"
									for (i = 0; i < onlineUsers.Length; i++)
									{
										pos = onlineUsers[i].IndexOf(":");
										if (pos != -1)
										{
											sUserName = onlineUsers[i].Substring(0, pos);
											sUserState = onlineUsers[i].Substring(pos+1);
										}
										else
										{
											sUserName = onlineUsers[i];
											sUserState = WinQState.Online;
										}
										fFind = false;
										for (k = 0; k < m_winQUsers.Count; k++)
										{
											oUser = (WinQUser)m_winQUsers[k];
											if (oUser.Name == sUserName)
											{
												fFind = true;
												oUser.State = sUserState;
												m_winQUsers[k] = oUser;
											}
										}
										if (!fFind)
										{
											m_winQUsers.Add(new WinQUser(sUserName, sUserState));
										}
									}
									OnWinQOnlineUserChange(null);
								}
								else if (sValue == "repeatlogin")
								{
									// Only records the flag, exposed through RepeatLogin.
									m_fRepeatLogin = true;
								}
							}
							break;

						// Same merge as the online list, except an entry without ':' counts as
						// offline; offline users stay in the list with that state, and the event
						// is raised after the lock is released.
						case "userstate": 
							lock (Form1.onlineUserLock)
							{
								string[] userStates = sContent.Split(';'); //格式"aa:在线;bb:在线;cc:离线;dd:忙碌"
								for (i = 0; i < userStates.Length; i++)
								{
									fFind = false;
									pos = userStates[i].IndexOf(":");
									if (pos != -1)
									{
										sUserName = userStates[i].Substring(0, pos);
										sUserState = userStates[i].Substring(pos+1);
									}
									else
									{
										sUserName = userStates[i];
										sUserState = WinQState.Offline;
									}
									for (k = 0; k < m_winQUsers.Count; k++)
									{
										oUser = (WinQUser)m_winQUsers[k];
										if (oUser.Name == sUserName)
										{
											fFind = true;
											oUser.State = sUserState;
											m_winQUsers[k] = oUser;
										}
									}
									if (!fFind)
									{
										m_winQUsers.Add(new WinQUser(sUserName, sUserState));
									}
								}
							}
							OnWinQOnlineUserChange(null);
							break;
					}
				}
			}
			catch (ObjectDisposedException e1)
			{
				if (e1.ObjectName.IndexOf("Socket") != -1)   //检测到socket关闭引发的异常
				{
					KeepAlive = false;
					fWinQLogon = false;
					m_sUserState = WinQState.Offline;
					WinQEventArgs e2 = new WinQEventArgs(m_sUserState);
					OnWinQStateChange(e2);
				}
			}
			catch (Exception e2)
			{
				LogDebugInfo("ProcessCommand:\r\n" + e2.Message + "\r\n" + e2.StackTrace);
				// An exception from Shutdown or Close here leaves this method and reaches the
				// general handler in RecvCallback.
				c.Shutdown(SocketShutdown.Both);
				c.Close();
				KeepAlive = false;
				fWinQLogon = false;
				m_sUserState = WinQState.Offline;
				WinQEventArgs e3 = new WinQEventArgs(m_sUserState);
				OnWinQStateChange(e3);
			}
		}


		/// <summary>
		/// Removes the form from the list that DisableChatControl and OpenChatForm walk.
		/// </summary>
		public void RemoveChatForm(ChatForm f)
		{
			chatFormList.Remove(f);
		}

		/// <summary>
		/// Raises no state event itself; if RecvThread is running, setting the event ends its loop
		/// and its finally block reports offline.
		/// </summary>
		public void Quit()
		{
			try
			{
				c.Shutdown(SocketShutdown.Both);
				c.Close();
			}
			catch (Exception e)
			{
				_ = e.Message;
			}
			KeepAlive = false;
			fWinQLogon = false;
			waitEvent.Set();
		}

		/// <summary>
		/// Writes three formatted segments: the name, a gray timestamp and the indented body. A
		/// separating line break is added only when the box already has text. Each selection
		/// setting applies to the text appended after it, so the order matters. It must run on the
		/// thread that owns the box.
		/// </summary>
		public void AppendRTFText(RichTextBox rtb, string sName, string sText)
		{
			if (rtb.Text != "")
			{
				rtb.AppendText("\r\n");
			}
			rtb.SelectionFont = new Font("宋体", 11, System.Drawing.FontStyle.Regular);
			rtb.SelectionIndent = 2;
			rtb.SelectionColor = Color.Blue;
			rtb.AppendText(sName);

			rtb.SelectionFont = new Font("宋体", 9, System.Drawing.FontStyle.Regular);
			rtb.SelectionColor = Color.Gray;
			rtb.AppendText(" " + string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now) + ":\r\n");

			rtb.SelectionFont = new Font("宋体", 10.5f, System.Drawing.FontStyle.Regular);
			rtb.SelectionColor = Color.Black;
			rtb.SelectionIndent = 15;
			rtb.AppendText(sText);
			rtb.ScrollToCaret();
		}
		
		/// <summary>
		/// Offline and Login disable the input and send button of every open chat window; any other
		/// state enables them.
		/// </summary>
		public void DisableChatControl(string sUserState)
		{
			bool fEnable = (sUserState == WinQState.Offline || sUserState == WinQState.Login)?false:true;
			for (int i=0; i<chatFormList.Count; i++)
			{
				((ChatForm)chatFormList[i]).textBox2.Enabled = fEnable;
				((ChatForm)chatFormList[i]).BTNSendMsg.Enabled = fEnable;
			}
		}

		/// <summary>
		/// Matches an existing window by non-empty partner name or non-empty form ID, flashes it if
		/// it is not active, and appends the text. The "$USEROFFLINE$" marker is replaced by a
		/// server notice. A new window receives the shared socket c, so chats send over this
		/// connection.
		/// </summary>
		public void OpenChatForm(string sChatFormID, string sTalkWith, string sText)
		{
			bool fFind = false;
			RecentContactChangeEventArgs eArgs = new RecentContactChangeEventArgs(sTalkWith);
			OnRecentContactChange(eArgs);

			for (int k = 0; k < chatFormList.Count; k++)
			{
				ChatForm existingChatForm = (ChatForm)chatFormList[k];
				if (existingChatForm.sTalkWith == sTalkWith && sTalkWith != "")
				{
					fFind = true;
				}
				if (existingChatForm.ID == sChatFormID && sChatFormID != "")
				{
					fFind = true;
				}
				if (fFind)
				{
					if (!existingChatForm.fActivated)
					{
						Form1.FlashWindow(existingChatForm.Handle, true);
					}
					if (sText != ""){
						if (sText == "$USEROFFLINE$")
						{
							AppendRTFText(existingChatForm.richTextBox1, "(服务器信息)", "用户不在线");
						}
						else
						{
							AppendRTFText(existingChatForm.richTextBox1, sTalkWith, sText);
						}
					}
					break;
				}
			}

			if (!fFind)
			{
				ChatForm chatForm = new ChatForm(userName, sTalkWith, sChatFormID, c);
				chatForm.Show();
				if (sText != "")
				{
					if (sText == "$USEROFFLINE$")
					{
						AppendRTFText(chatForm.richTextBox1, "(服务器信息)", "用户不在线");
					}
					else
					{
						AppendRTFText(chatForm.richTextBox1, sTalkWith, sText);
					}
				}

				chatFormList.Add(chatForm);
			}
		}

		/// <summary>
		/// Sends "[state:&lt;UserState&gt;]§" asynchronously; send errors appear through
		/// SendCallback, and exceptions from BeginSend are discarded.
		/// </summary>
		public void Timer_SendMyState_Tick(object state)  //发给服务器，维持自己的状态
		{
			try 
			{
				if (fWinQLogon)
				{
					byte []ptData = Encoding.Default.GetBytes(string.Format("[state:{0}]{1}", UserState, EndChar));
					c.BeginSend(ptData, 0, ptData.Length, SocketFlags.None, new AsyncCallback(this.SendCallback), c);
				}
			}
			catch (Exception e)
			{
				_ = e.Message;
			}
		}



		/// <summary>
		/// Polls every 5 seconds and raises an event only when the state changes.
		/// </summary>
		private void Timer_CheckInputState_Tick(object state)  //本地键盘鼠标检测
		{
			string sUserState = "";
			int iTimeOutSec = 300;  //自定义，单位：秒

			if (!fWinQLogon)
			{
				return;
			}


			LASTINPUTINFO lpi;
			lpi = new LASTINPUTINFO();
			lpi.cbSize = Marshal.SizeOf(lpi);
			if (!GetLastInputInfo(ref lpi))
			{
				return;
			}

			// Both values are millisecond tick counts, so the difference is idle time; 301000 ms
			// exceeds 300000 and gives Left.
			if ((Environment.TickCount - (int)lpi.dwTime) > (iTimeOutSec * 1000))
			{
				sUserState = WinQState.Left;
			}
			else
			{
				sUserState = WinQState.Online;
			}

			if (sUserState != m_sUserState)
			{
				m_sUserState = sUserState;
				WinQEventArgs e = new WinQEventArgs(sUserState);
				OnWinQStateChange(e);
			}
		}

		/// <summary>
		/// The socket arrives as the state object passed to BeginSend; failures are shown in a
		/// message box.
		/// </summary>
		public void SendCallback(IAsyncResult ar)
		{
			try
			{
				Socket s = (Socket)ar.AsyncState;
				s.EndSend(ar);
			}
			catch (Exception e)
			{
				commonTools.msgbox(e.Message, "", "error");
			}
		}

		/// <summary>
		/// Appends a timestamped line to the log beside the executable. A file over 102400 bytes is
		/// deleted first, so the log starts again. The lock orders writers from different threads,
		/// and errors are discarded.
		/// </summary>
		private void LogDebugInfo(string s)
		{
			string sLogDebugFile = sMainPath + "\\WinQDebuglog.txt";
			lock (LogFileLock)
			{
				StreamWriter debugLog = null;
				FileInfo fi = null;
				try
				{
					if (File.Exists(sLogDebugFile))
					{
						fi = new FileInfo(sLogDebugFile);
						if (fi.Length > 100 * 1024) //100K
						{
							File.Delete(sLogDebugFile);
						}
					}

					debugLog = new StreamWriter(sLogDebugFile, true, Encoding.Default);
					debugLog.Write(string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\r\n", DateTime.Now, s));
				}
				catch (Exception ex)
				{
					_ = ex.Message;
				}
				finally
				{
					if (debugLog != null)
					{
						debugLog.Close();
					}
				}
			}
		}

		/// <summary>
		/// Example: "[from:bob#3]hello" has brackets at 0 and 11, giving inner text "from:bob#3",
		/// name "from", value "bob#3" and text "hello". The split is at the first ':', so the value
		/// may contain ':'. With no ':' the name is empty.
		/// </summary>
		private string GetCommandName(string s)
		{
			int pos = s.IndexOf("[");
			int pos2 = s.IndexOf("]");
			if (pos != -1 && pos2 != -1)
			{
				string temp = s.Substring(pos+1, pos2-pos-1);
				pos = temp.IndexOf(":");
				if (pos != -1)
				{
					return temp.Substring(0, pos);
				}
				else
				{
					return "";
				}
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Mirrors GetCommandName but returns what follows the first ':' inside the brackets, or
		/// empty.
		/// </summary>
		private string GetCommandValue(string s)
		{
			int pos = s.IndexOf("[");
			int pos2 = s.IndexOf("]");
			if (pos != -1 && pos2 != -1)
			{
				string temp = s.Substring(pos+1, pos2-pos-1);
				pos = temp.IndexOf(":");
				if (pos != -1)
				{
					return temp.Substring(pos+1);
				}
				else
				{
					return "";
				}
			}
			else
			{
				return "";
			}
		}
		
		/// <summary>
		/// Returns everything after the first ']', or the whole string when either bracket is
		/// missing.
		/// </summary>
		private string GetText(string s)
		{
			int pos = s.IndexOf("[");
			int pos2 = s.IndexOf("]");
			if (pos != -1 && pos2 != -1)
			{
				return s.Substring(pos2+1);
			}
			else
			{
				return s;
			}
		}

	}
}
