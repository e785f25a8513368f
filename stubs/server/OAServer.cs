// Stand-in for the office-automation (OA) web server that miniAlert talks to.
// It is no part of the product. It serves, on http://127.0.0.1:<port>/ only, the agents, views and forms the
// client asks for, from the XML files of a data folder that it reads on every request and writes back when
// something is created, changed or deleted (so a test may edit the files between two refreshes).
// This file: the listener, request parsing (query, form and multipart bodies), Basic-auth and session
// log-in, encodings, the data files and the public members for tests. The pages are in OAServer.Pages.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace OAServer
{
    public partial class OAServer
    {
        // Agent replies are GB2312, as the client reads them. Replies to the multipart uploads are read by
        // HttpTool.HTTPPostAsync with Encoding.Default, the same default as this process on the same machine.
        static readonly Encoding GB = Encoding.GetEncoding("GB2312");
        static readonly Encoding Utf8Strict = new UTF8Encoding(false, true);
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly object sync = new object();
        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        HttpListener listener;

        public string DataDir { get; private set; }
        int Port;
        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }
        // Each request is written here as one line when set (Program sets the console).
        public TextWriter Log;

        public OAServer(string dataDir, int port)
        {
            DataDir = Path.GetFullPath(dataDir);
            Port = port;
        }

        public void Start()
        {
            HttpListener l = new HttpListener();
            l.Prefixes.Add(BaseUrl + "/");
            l.Start();
            listener = l;
            Thread t = new Thread(() => Loop(l));
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            HttpListener l = listener;
            listener = null;
            if (l == null)
                return;
            try { l.Stop(); l.Close(); }
            catch { }
        }

        void Loop(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(Serve, ctx);
            }
        }

        #region requests
        class Upload
        {
            public string Field, Name;
            public byte[] Data;
        }

        class Req
        {
            public HttpListenerContext Ctx;
            public string Method, Path, LowerPath, Action = "", RedirectTo;
            public Dictionary<string, string> Q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public Dictionary<string, string> F = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public List<Upload> Files = new List<Upload>();
            public XDocument Users;
            public XElement U;
            public string User { get { return A(U, "name"); } }
        }

        void Serve(object o)
        {
            HttpListenerContext ctx = (HttpListenerContext)o;
            try
            {
                Req r = Parse(ctx);
                lock (sync)
                {
                    Route(r);
                    if (Log != null)
                        Log.WriteLine("{0} {1} {2} -> {3}", r.Method, ctx.Request.RawUrl, r.U == null ? "-" : r.User, ctx.Response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                if (Log != null)
                    Log.WriteLine(ctx.Request.RawUrl + ": " + ex);
                try { Send(ctx, 500, "text/plain; charset=gb2312", GB.GetBytes("服务器内部错误：" + ex.Message)); }
                catch { }
            }
        }

        static Req Parse(HttpListenerContext ctx)
        {
            Req r = new Req();
            r.Ctx = ctx;
            r.Method = ctx.Request.HttpMethod;
            string raw = ctx.Request.RawUrl;
            int q = raw.IndexOf('?');
            string query = q < 0 ? "" : raw.Substring(q + 1);
            // The client joins the server name and the mail file path ("/mail/x.nsf") with another '/'.
            r.Path = Regex.Replace(q < 0 ? raw : raw.Substring(0, q), "/{2,}", "/");
            r.LowerPath = r.Path.ToLowerInvariant();
            // RedirectTo comes last and is often not escaped, so it takes the rest of the query.
            Match m = Regex.Match(query, "(^|&)RedirectTo=", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                r.RedirectTo = UrlDecode(query.Substring(m.Index + m.Length));
                query = query.Substring(0, m.Index);
            }
            string first = query.Split('&')[0];
            if (first.IndexOf('=') == -1)
                r.Action = first.ToLowerInvariant();
            ParsePairs(Encoding.UTF8.GetBytes(query), r.Q);

            if (r.Method == "POST")
            {
                byte[] body;
                using (MemoryStream ms = new MemoryStream())
                {
                    ctx.Request.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                string ct = ctx.Request.ContentType ?? "";
                Match b = Regex.Match(ct, "boundary=\"?([^\";]+)", RegexOptions.IgnoreCase);
                if (ct.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && b.Success)
                    ParseMultipart(body, b.Groups[1].Value, r);
                else
                    ParsePairs(body, r.F);
                if (r.F.ContainsKey("RedirectTo"))
                    r.RedirectTo = r.F["RedirectTo"];
            }
            return r;
        }

        // "a=1&b=2" with %XX escapes; the bytes are UTF-8 or GB2312 (the client's Encoding.Default on Windows).
        static void ParsePairs(byte[] data, Dictionary<string, string> into)
        {
            int start = 0;
            for (int i = 0; i <= data.Length; i++)
            {
                if (i < data.Length && data[i] != '&')
                    continue;
                int eq = Array.IndexOf(data, (byte)'=', start, i - start);
                if (eq != -1)
                    into[DecodeBytes(Unescape(data, start, eq - start))] = DecodeBytes(Unescape(data, eq + 1, i - eq - 1));
                start = i + 1;
            }
        }

        static byte[] Unescape(byte[] s, int start, int count)
        {
            List<byte> o = new List<byte>(count);
            for (int i = start; i < start + count; i++)
            {
                if (s[i] == '%' && i + 2 < start + count && IsHex(s[i + 1]) && IsHex(s[i + 2]))
                {
                    o.Add(Convert.ToByte(((char)s[i + 1]).ToString() + (char)s[i + 2], 16));
                    i += 2;
                }
                else
                    o.Add(s[i] == '+' ? (byte)' ' : s[i]);
            }
            return o.ToArray();
        }

        static bool IsHex(byte c)
        {
            return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
        }

        static string UrlDecode(string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s);
            return DecodeBytes(Unescape(b, 0, b.Length));
        }

        static string DecodeBytes(byte[] b)
        {
            try { return Utf8Strict.GetString(b); }
            catch (ArgumentException) { return GB.GetString(b); }
        }

        // The body WriteTempPostData writes: parts split by "--renvono_fengexian", a file part's header is
        // 'Content-Disposition: form-data; name="X" filename="C:\full\path"', the closing line "--renvono_fengexian--".
        static void ParseMultipart(byte[] body, string boundary, Req r)
        {
            byte[] delim = Encoding.ASCII.GetBytes("--" + boundary);
            byte[] blank = { 13, 10, 13, 10 };
            int pos = IndexOf(body, delim, 0);
            while (pos != -1)
            {
                int start = pos + delim.Length;
                if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
                    break;
                if (start + 1 < body.Length && body[start] == 13 && body[start + 1] == 10)
                    start += 2;
                int next = IndexOf(body, delim, start);
                if (next == -1)
                    break;
                int end = next;
                if (end - 2 >= start && body[end - 2] == 13 && body[end - 1] == 10)
                    end -= 2;
                int hdr = IndexOf(body, blank, start);
                if (hdr != -1 && hdr + 4 <= end)
                {
                    string head = DecodeBytes(Slice(body, start, hdr - start));
                    byte[] data = Slice(body, hdr + 4, end - hdr - 4);
                    string name = Regex.Match(head, "\\bname=\"([^\"]*)\"").Groups[1].Value;
                    Match fn = Regex.Match(head, "filename=\"([^\"]*)\"");
                    if (fn.Success)
                    {
                        string file = fn.Groups[1].Value.Replace('\\', '/');
                        file = file.Substring(file.LastIndexOf('/') + 1);
                        if (file != "")
                            r.Files.Add(new Upload { Field = name, Name = file, Data = data });
                    }
                    else
                        r.F[name] = DecodeBytes(data);
                }
                pos = next;
            }
        }

        static byte[] Slice(byte[] s, int start, int count)
        {
            byte[] o = new byte[count];
            Array.Copy(s, start, o, 0, count);
            return o;
        }

        static int IndexOf(byte[] s, byte[] what, int from)
        {
            for (int i = from; i <= s.Length - what.Length; i++)
            {
                int k = 0;
                while (k < what.Length && s[i + k] == what[k])
                    k++;
                if (k == what.Length)
                    return i;
            }
            return -1;
        }
        #endregion

        #region log-in
        // Basic auth on every request (HttpTool sends "user:password" in ASCII); a browser that came through
        // /names.nsf?Login carries the DomAuthSessId cookie instead.
        XElement Authenticate(Req r)
        {
            string h = r.Ctx.Request.Headers["Authorization"];
            if (h != null && h.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                string s;
                try { s = Encoding.GetEncoding(28591).GetString(Convert.FromBase64String(h.Substring(6).Trim())); }
                catch (FormatException) { return null; }
                int i = s.IndexOf(':');
                return i == -1 ? null : CheckPassword(r.Users, s.Substring(0, i), s.Substring(i + 1));
            }
            Cookie c = r.Ctx.Request.Cookies["DomAuthSessId"];
            string name;
            if (c != null && sessions.TryGetValue(c.Value, out name))
                return FindUser(r.Users, name);
            return null;
        }

        static XElement CheckPassword(XDocument users, string name, string password)
        {
            XElement u = FindUser(users, name);
            return u != null && A(u, "password") == password ? u : null;
        }

        static XElement FindUser(XDocument users, string name)
        {
            return users.Root.Elements("user").FirstOrDefault(u => Same(A(u, "name"), name));
        }

        // An account by its log-in name or its display name (the names the address book and the IM use).
        static XElement FindUserByAny(XDocument users, string name)
        {
            return FindUser(users, name) ?? users.Root.Elements("user").FirstOrDefault(u => A(u, "displayName") == name);
        }

        // For ImServer: the IM client logs in with the display name (Form1.g_userName2) and Form1.g_password,
        // the jiami()-encoded password; the account name is accepted as well.
        public bool CheckImLogin(string userName, string passwordAsSent)
        {
            lock (sync)
            {
                XElement u = FindUserByAny(Load("users.xml", "users"), userName);
                return u != null && passwordAsSent != "" && Jiemi(passwordAsSent) == A(u, "password");
            }
        }

        // The client's Form1.jiemi: groups of 4 digits minus groups of 3 digits give the bytes.
        static string Jiemi(string s)
        {
            if (s.Length % 7 != 0 || !s.All(char.IsDigit))
                return null;
            int n = s.Length / 7;
            byte[] b = new byte[n];
            for (int i = 0; i < n; i++)
                b[i] = (byte)(int.Parse(s.Substring(i * 4, 4)) - int.Parse(s.Substring(n * 4 + i * 3, 3)));
            return Encoding.Default.GetString(b);
        }

        // The 80-digit server-check line: Form1.jiemi2 takes 10 groups of 4 digits (a) and 10 more (b) and
        // gives the bytes a - b + 1084, which must read as the server's date "yyyy-MM-dd".
        public static string ServerCheckLine(DateTime day)
        {
            byte[] text = Encoding.ASCII.GetBytes(day.ToString("yyyy-MM-dd", Inv));
            Random rnd = new Random();
            StringBuilder a = new StringBuilder(), b = new StringBuilder();
            foreach (byte c in text)
            {
                int k = rnd.Next(1084, 10000);
                a.Append((c - 1084 + k).ToString("0000"));
                b.Append(k.ToString("0000"));
            }
            return a.ToString() + b.ToString();
        }
        #endregion

        #region data files
        XDocument Load(string file, string root)
        {
            string path = Path.Combine(DataDir, file);
            return File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement(root));
        }

        void Save(XDocument doc, string file)
        {
            doc.Save(Path.Combine(DataDir, file));
        }

        static string A(XElement e, string name)
        {
            XAttribute a = e == null ? null : e.Attribute(name);
            return a == null ? "" : a.Value;
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        static string NewUnid()
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        static string Now(string format)
        {
            return DateTime.Now.ToString(format, Inv);
        }

        // Dates and times in the data files may be written relative to today so that the sample data stays
        // current: "@today", "@today+2", "@today-1 09:30" (also HH:mm:ss). Others are kept as written.
        static string When(string v, string format)
        {
            Match m = Regex.Match(v.Trim(), @"^@today([+-]\d+)?(?:\s+(\d{1,2}):(\d{2})(?::(\d{2}))?)?$");
            if (!m.Success)
                return v;
            DateTime d = DateTime.Today.AddDays(m.Groups[1].Success ? int.Parse(m.Groups[1].Value, Inv) : 0);
            if (m.Groups[2].Success)
                d = d.AddHours(int.Parse(m.Groups[2].Value)).AddMinutes(int.Parse(m.Groups[3].Value))
                     .AddSeconds(m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0);
            return d.ToString(format, Inv);
        }
        #endregion

        #region public members for tests
        // Each adds one record with the current time to the data files and returns its UNID.
        public string AddTodo(string user, string title, string from)
        {
            lock (sync)
            {
                XDocument d = Load("todos.xml", "todos");
                string unid = NewUnid();
                d.Root.Add(new XElement("todo", new XAttribute("unid", unid), new XAttribute("user", user),
                    new XAttribute("time", Now("yyyy-MM-dd HH:mm")), new XAttribute("kind", "工作配合单"),
                    new XAttribute("step", "办理"), new XAttribute("from", from), new XAttribute("title", title),
                    new XAttribute("urgency", "普通")));
                Save(d, "todos.xml");
                return unid;
            }
        }

        public string AddMail(string owner, string subject, string from, string body)
        {
            lock (sync)
            {
                XDocument d = Load("mails.xml", "mails");
                string unid = NewUnid();
                d.Root.Add(NewMail(unid, owner, from, subject, body, ""));
                Save(d, "mails.xml");
                return unid;
            }
        }

        static XElement NewMail(string unid, string owner, string from, string subject, string body, string doc)
        {
            return new XElement("mail", new XAttribute("unid", unid), new XAttribute("owner", owner),
                new XAttribute("time", Now("yyyy-MM-dd HH:mm:ss")), new XAttribute("unread", "Y"), new XAttribute("from", from),
                new XAttribute("subject", subject), new XAttribute("operation", "mail"), new XAttribute("doc", doc), body);
        }

        public static void CopyDirectory(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
            foreach (string d in Directory.GetDirectories(from))
                CopyDirectory(d, Path.Combine(to, Path.GetFileName(d)));
        }
        #endregion

        #region replies
        static void Send(HttpListenerContext ctx, int status, string type, byte[] data, string location = null)
        {
            HttpListenerResponse resp = ctx.Response;
            resp.StatusCode = status;
            resp.ContentType = type;
            if (location != null)
                resp.RedirectLocation = location;
            resp.ContentLength64 = data.Length;
            resp.OutputStream.Write(data, 0, data.Length);
            resp.OutputStream.Close();
        }

        static void Text(Req r, string s)
        {
            Send(r.Ctx, 200, "text/plain; charset=gb2312", GB.GetBytes(s));
        }

        static void Xml(Req r, XElement root)
        {
            Send(r.Ctx, 200, "text/xml; charset=gb2312",
                GB.GetBytes("<?xml version=\"1.0\" encoding=\"GB2312\"?>\n" + root.ToString(SaveOptions.DisableFormatting)));
        }

        static void Html(Req r, string title, string body, int status = 200)
        {
            Send(r.Ctx, status, "text/html; charset=gb2312", GB.GetBytes(Page(title, body)));
        }

        // Replies to the multipart uploads (HTTPPostAsync reads them with Encoding.Default).
        static void Posted(Req r, string body)
        {
            Send(r.Ctx, 200, "text/html; charset=" + Encoding.Default.WebName, Encoding.Default.GetBytes(Page("", body, Encoding.Default.WebName)));
        }

        static string Page(string title, string body, string charset = "gb2312")
        {
            return "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + charset + "\"><title>" + H(title) +
                "</title></head><body>\n" + body + "\n</body></html>";
        }

        static string H(string s)
        {
            return (s ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        static void NotAuthorized(Req r)
        {
            Html(r, "没有权限", "_%NOTAUTHORIZE%_ 您没有权限访问此内容。");
        }
        #endregion
    }
}
