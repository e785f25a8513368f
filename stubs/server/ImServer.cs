// Stand-in for the instant-messaging server ("WinQ" server) that miniAlert's WinQ.cs talks to over TCP
// (port 2000 on the host of the OA server). It keeps who is online and in which state, answers the
// online-user list, tells the others of log-ins, log-outs and state changes, and relays chat messages.
// Protocol (every command ends with '§', except the login answer; text is UTF-8, which is what the
// client's Encoding.Default is under Mono):
//   client "[login:<name>]<password as sent>§"      -> "[server:login]ok" (no '§'), or "[server:login]fail" and close
//          a second login of the same name            -> the first connection gets "[server:repeatlogin]§" and is closed
//   client "[getonlineuser:xx]xx§"                    -> "[server:onlineuser]a:在线;b:离开§"
//   client "[state:<state>]§"                         -> the others get "[userstate:x]<name>:<state>§" (when it changed)
//          log-in / log-out                           -> the others get "[userstate:x]<name>:在线§" / "...:离线§"
//   client "[to:<name>#<id>]<text>§"                  -> <name> gets "[from:<sender>#<id>]<text>§", or, when <name>
//                                                        is not online, the sender gets "[from:<name>#<id>]$USEROFFLINE$§"
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace OAServer
{
	public class ImServer
	{
		private const char EndChar = '§';
		private const string StateOnline = "在线";
		private const string StateOffline = "离线";

		private class ImSession
		{
			public Socket c;
			public Decoder decoder = new UTF8Encoding(false).GetDecoder();
			public StringBuilder sBuffer = new StringBuilder();
			public string sName = "";
			public string sState = "";
			public bool fLogon = false;
			// 登录应答之后，客户端在发出下一条命令之前只读一次"[server:login]ok"，此前不能再发给它别的内容
			public bool fReady = false;
			public List<string> pendingMessages = new List<string>();
		}

		private IPAddress m_ip;
		private int m_iPort;
		private Func<string, string, bool> m_checkLogin;
		private TcpListener m_listener;
		private Thread m_acceptThread;
		private volatile bool m_fRunning = false;
		private object m_lock = new object();
		private List<ImSession> m_sessions = new List<ImSession>();
		private List<ImSession> m_onlineUsers = new List<ImSession>();
		private Encoding m_encoding = new UTF8Encoding(false);

		public ImServer(IPAddress ip, int port, Func<string, string, bool> checkLogin)
		{
			m_ip = ip;
			m_iPort = port;
			m_checkLogin = checkLogin;
		}

		public void Start()
		{
			m_listener = new TcpListener(m_ip, m_iPort);
			m_listener.Start();
			m_fRunning = true;
			m_acceptThread = new Thread(new ThreadStart(AcceptThreadProc));
			m_acceptThread.IsBackground = true;
			m_acceptThread.Start();
		}

		public void Stop()
		{
			m_fRunning = false;
			try
			{
				m_listener.Stop();
			}
			catch (Exception e)
			{
				_ = e.Message;
			}
			lock (m_lock)
			{
				foreach (ImSession session in m_sessions)
				{
					CloseSocket(session.c);
				}
				m_sessions.Clear();
				m_onlineUsers.Clear();
			}
			if (m_acceptThread != null)
			{
				m_acceptThread.Join(2000);
			}
		}

		private void AcceptThreadProc()
		{
			while (m_fRunning)
			{
				Socket c;
				try
				{
					c = m_listener.AcceptSocket();
				}
				catch (Exception)
				{
					if (!m_fRunning)
					{
						return;
					}
					continue;
				}
				c.SendTimeout = 10000;
				ImSession session = new ImSession();
				session.c = c;
				lock (m_lock)
				{
					if (!m_fRunning)
					{
						CloseSocket(c);
						return;
					}
					m_sessions.Add(session);
				}
				Thread t = new Thread(new ParameterizedThreadStart(ClientThreadProc));
				t.IsBackground = true;
				t.Start(session);
			}
		}

		private void ClientThreadProc(object o)
		{
			ImSession session = (ImSession)o;
			byte[] b = new byte[4096];
			char[] chars = new char[4096 + 4];
			try
			{
				while (m_fRunning)
				{
					int k = session.c.Receive(b, 0, b.Length, SocketFlags.None);
					if (k <= 0)
					{
						break;
					}
					// 解码器保留被拆开的多字节字符，命令也可能被拆到几次读取中，或几条命令一次读到
					int n = session.decoder.GetChars(b, 0, k, chars, 0);
					session.sBuffer.Append(chars, 0, n);
					bool fContinue = true;
					int pos;
					while (fContinue && (pos = session.sBuffer.ToString().IndexOf(EndChar)) != -1)
					{
						string sCommand = session.sBuffer.ToString(0, pos);
						session.sBuffer.Remove(0, pos + 1);
						fContinue = ProcessCommand(session, sCommand);
					}
					if (!fContinue)
					{
						break;
					}
				}
			}
			catch (Exception e)
			{
				_ = e.Message;
			}
			finally
			{
				lock (m_lock)
				{
					m_sessions.Remove(session);
					if (m_onlineUsers.Remove(session))
					{
						Broadcast(session, "[userstate:x]" + session.sName + ":" + StateOffline + EndChar);
					}
					session.fLogon = false;
				}
				CloseSocket(session.c);
			}
		}

		// 返回false时断开该连接
		private bool ProcessCommand(ImSession session, string sText)
		{
			string sCommand, sValue;
			GetCommand(sText, out sCommand, out sValue);
			string v = GetText(sText);

			if (sCommand == "login")
			{
				if (session.fLogon)
				{
					return true;
				}
				return Login(session, sValue, v);
			}

			lock (m_lock)
			{
				if (!session.fLogon)
				{
					return true;
				}
				if (!session.fReady)
				{
					session.fReady = true;
					foreach (string sMessage in session.pendingMessages)
					{
						SendText(session, sMessage);
					}
					session.pendingMessages.Clear();
				}

				switch (sCommand)
				{
					case "getonlineuser":
						StringBuilder sList = new StringBuilder();
						foreach (ImSession user in m_onlineUsers)
						{
							if (sList.Length > 0)
							{
								sList.Append(";");
							}
							sList.Append(user.sName + ":" + user.sState);
						}
						SendText(session, "[server:onlineuser]" + sList.ToString() + EndChar);
						break;

					case "state":
						if (sValue != "" && sValue != session.sState)
						{
							session.sState = sValue;
							Broadcast(session, "[userstate:x]" + session.sName + ":" + session.sState + EndChar);
						}
						break;

					case "to":
						string sTo = sValue;
						string sID = "";
						int pos = sValue.LastIndexOf("#");
						if (pos != -1)
						{
							sTo = sValue.Substring(0, pos);
							sID = sValue.Substring(pos + 1);
						}
						ImSession target = FindOnlineUser(sTo);
						if (target != null)
						{
							SendText(target, "[from:" + session.sName + "#" + sID + "]" + v + EndChar);
						}
						else
						{
							SendText(session, "[from:" + sTo + "#" + sID + "]$USEROFFLINE$" + EndChar);
						}
						break;
				}
			}
			return true;
		}

		private bool Login(ImSession session, string sName, string sPassword)
		{
			bool fOk = false;
			if (sName != "")
			{
				try
				{
					fOk = m_checkLogin(sName, sPassword);
				}
				catch (Exception e)
				{
					_ = e.Message;
					fOk = false;
				}
			}

			lock (m_lock)
			{
				if (!fOk || !m_fRunning)
				{
					SendRaw(session, "[server:login]fail");
					try
					{
						session.c.Shutdown(SocketShutdown.Send);
					}
					catch (Exception e)
					{
						_ = e.Message;
					}
					return false;
				}

				// 同名用户再次登录：通知先登录的连接，然后关闭它
				ImSession oldSession = FindOnlineUser(sName);
				if (oldSession != null)
				{
					m_onlineUsers.Remove(oldSession);
					oldSession.fLogon = false;
					SendRaw(oldSession, "[server:repeatlogin]" + EndChar);
					try
					{
						oldSession.c.Shutdown(SocketShutdown.Send);
					}
					catch (Exception e)
					{
						_ = e.Message;
					}
				}

				session.sName = sName;
				session.sState = StateOnline;
				session.fLogon = true;
				session.fReady = false;
				m_onlineUsers.Add(session);
				SendRaw(session, "[server:login]ok");
				Broadcast(session, "[userstate:x]" + sName + ":" + StateOnline + EndChar);
			}
			return true;
		}

		// 以下方法都在 lock (m_lock) 之内调用
		private ImSession FindOnlineUser(string sName)
		{
			foreach (ImSession user in m_onlineUsers)
			{
				if (user.sName == sName)
				{
					return user;
				}
			}
			return null;
		}

		// 状态通知只发给已就绪的其他在线用户；未就绪的用户随后取在线列表时会得到最新状态
		private void Broadcast(ImSession from, string sText)
		{
			foreach (ImSession user in m_onlineUsers)
			{
				if (user != from && user.fReady)
				{
					SendRaw(user, sText);
				}
			}
		}

		// 发给未就绪用户的消息先暂存，待其发出下一条命令时再发
		private void SendText(ImSession session, string sText)
		{
			if (!session.fReady)
			{
				session.pendingMessages.Add(sText);
				return;
			}
			SendRaw(session, sText);
		}

		private void SendRaw(ImSession session, string sText)
		{
			try
			{
				byte[] w = m_encoding.GetBytes(sText);
				session.c.Send(w, 0, w.Length, SocketFlags.None);
			}
			catch (Exception e)
			{
				_ = e.Message;
				CloseSocket(session.c);
			}
		}

		private static void CloseSocket(Socket c)
		{
			try
			{
				c.Shutdown(SocketShutdown.Both);
			}
			catch (Exception e)
			{
				_ = e.Message;
			}
			try
			{
				c.Close();
			}
			catch (Exception e)
			{
				_ = e.Message;
			}
		}

		// 与客户端 WinQ.cs 相同的解析方式："[命令:值]文本"，找不到时命令和值都是空
		private static void GetCommand(string s, out string sCommand, out string sValue)
		{
			sCommand = "";
			sValue = "";
			int pos = s.IndexOf("[");
			int pos2 = s.IndexOf("]");
			if (pos != -1 && pos2 != -1 && pos2 > pos)
			{
				string temp = s.Substring(pos + 1, pos2 - pos - 1);
				pos = temp.IndexOf(":");
				if (pos != -1)
				{
					sCommand = temp.Substring(0, pos);
					sValue = temp.Substring(pos + 1);
				}
			}
		}

		private static string GetText(string s)
		{
			int pos = s.IndexOf("[");
			int pos2 = s.IndexOf("]");
			if (pos != -1 && pos2 != -1)
			{
				return s.Substring(pos2 + 1);
			}
			return s;
		}
	}
}
