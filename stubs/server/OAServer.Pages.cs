// Stand-in for the office-automation (OA) web server that miniAlert talks to.
// This file: what each URL does. Paths are matched without case (the client lower-cases some of them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace OAServer
{
    public partial class OAServer
    {
        void Route(Req r)
        {
            r.Users = Load("users.xml", "users");
            if (r.LowerPath == "/names.nsf" && r.Action == "login")
            {
                Login(r);
                return;
            }
            r.U = Authenticate(r);
            if (r.U == null)
            {
                Html(r, "登录", LoginForm("_%INCORRECTPASSWORD%_ 用户名或密码不正确，请重新登录。", r.RedirectTo));
                return;
            }
            string p = r.LowerPath, a = r.Action;
            Match m;
            XElement owner = r.Users.Root.Elements("user").FirstOrDefault(u => p.StartsWith(MailFile(u).ToLowerInvariant() + "/"));
            if (p == "/weboa/common/lorsaro.nsf/getuserinfo")
                UserInfo(r);
            else if (p == "/weboa/common/lorsaro.nsf/vupdate/$first")
                UpdateList(r);
            else if (p == "/weboa/common/winfreeinfo.nsf/gettodo")
                TodoList(r);
            else if (p == "/weboa/common/winfreeinfo.nsf/getmail")
                MailList(r);
            else if (p == "/weboa/common/winfreeinfo.nsf/gettongzhi")
                NoticeList(r);
            else if (p == "/weboa/common/altavikinfo.nsf/getpersonxml")
                PersonXml(r);
            else if (p == "/weboa/common/altavikinfo.nsf/getdeptxml")
                Xml(r, new XElement("NAMES", Load("departments.xml", "departments").Root.Elements("dept").Select(d => new XElement("DEPT", d.Value))));
            else if (p == "/weboa/common/altavikinfo.nsf/getschedulexml")
                ScheduleXml(r);
            else if (p == "/weboa/common/schedule.nsf/createnewtask")
                CreateTask(r);
            else if (p == "/weboa/common/schedule.nsf/deleteperiodictask")
                DeletePeriodicTask(r);
            else if ((m = Regex.Match(p, "^/weboa/common/schedule.nsf/0/([^/]+)$")).Success && a == "savedocument")
                SaveTask(r, m.Groups[1].Value);
            else if ((m = Regex.Match(p, "^/weboa/common/schedule.nsf/default/([^/]+)$")).Success && a == "deletedocument")
                DeleteTask(r, m.Groups[1].Value);
            else if (p == "/weboa/common/bbs.nsf/reply" && a == "createdocument")
                BbsReply(r);
            else if ((m = Regex.Match(p, "^(/.+\\.nsf)/formcommentlist$")).Success && a == "createdocument")
                Comment(r, m.Groups[1].Value);
            else if ((m = Regex.Match(p, "^/(.+)/websitecfg.nsf/getquickmenuxml$")).Success)
                QuickMenu(r, m.Groups[1].Value);
            else if (p == "/weboa/zongbu/myfiles.nsf/getmycategory")
                Text(r, Folders(r.U).Count == 0 ? "\n" : string.Join("|", Folders(r.U)));
            else if (owner != null && owner != r.U)
                NotAuthorized(r);
            else if (owner != null && MailFilePage(r, p.Substring(MailFile(owner).Length + 1)))
                return;
            else if ((m = Regex.Match(p, "^(/.+\\.nsf)/getbaseinfoform$")).Success)
                FlowInfo(r, m.Groups[1].Value);
            else if ((m = Regex.Match(p, "^(/.+\\.nsf)/[^/]+$")).Success && a == "createdocument" && r.Method == "POST" && FindFlow(m.Groups[1].Value) != null)
                CreateFlowDoc(r, FindFlow(m.Groups[1].Value));
            else if ((m = Regex.Match(r.Path, "^/.+\\.nsf/[^/]+/([0-9A-Za-z]{32})/\\$file/(.+)$", RegexOptions.IgnoreCase)).Success)
                Attachment(r, m.Groups[1].Value, UrlDecode(m.Groups[2].Value));
            else if ((m = Regex.Match(p, "^/.+\\.nsf/[^/]+/([0-9a-z]{32})$")).Success && a == "savedocument" && r.Method == "POST")
                DocReply(r, m.Groups[1].Value);
            else if ((m = Regex.Match(p, "^/.+\\.nsf/[^/]+/([0-9a-z]{32})$")).Success)
                DocPage(r, m.Groups[1].Value);
            else if (p.StartsWith("/oanames.nsf/($vimpeoplebylastname)/"))
                PersonPage(r, r.Path.Substring(r.Path.LastIndexOf('/') + 1));
            else if (p == "/weboa/webpage.nsf" || p == "/weboa/webpage.nsf/")
                HomePage(r);
            else if (UpdateFile(r))
                return;
            else
                Html(r, "找不到", "<h3>HTTP Web Server: 找不到指定的内容</h3><p>" + H(r.Path) + "</p>", 404);
        }

        static string Q(Req r, string name)
        {
            string v;
            return r.Q.TryGetValue(name, out v) ? v : "";
        }

        static string F(Req r, string name)
        {
            string v;
            return r.F.TryGetValue(name, out v) ? v : "";
        }

        // An agent asked for another user's data (UserName=) answers "no right".
        static bool OwnData(Req r)
        {
            if (Q(r, "UserName") == "" || Same(Q(r, "UserName"), r.User))
                return true;
            NotAuthorized(r);
            return false;
        }

        static string MailFile(XElement u)
        {
            return "/" + A(u, "mailFile").TrimStart('/');
        }

        static string Field(string s)
        {
            return (s ?? "").Replace("§", "").Replace("\r", " ").Replace("\n", " ");
        }

        static List<string> Names(string s)
        {
            return s.Split(new[] { ',', ';', '，', '；' }).Select(x => x.Trim()).Where(x => x != "").Distinct().ToList();
        }

        #region log-in, user info, update
        void Login(Req r)
        {
            string name = F(r, "UserName") != "" ? F(r, "UserName") : Q(r, "UserName");
            string password = r.F.ContainsKey("Password") ? F(r, "Password") : Q(r, "Password");
            XElement u = CheckPassword(r.Users, name, password);
            if (u == null)
            {
                Html(r, "登录", LoginForm("_%INCORRECTPASSWORD%_ 用户名或密码不正确，请重新登录。", r.RedirectTo));
                return;
            }
            string token = NewUnid();
            sessions[token] = A(u, "name");
            string to = string.IsNullOrEmpty(r.RedirectTo) ? "/weboa/webpage.nsf" : r.RedirectTo;
            if (!Regex.IsMatch(to, "^https?://", RegexOptions.IgnoreCase))
                to = "http://" + (r.Ctx.Request.Headers["Host"] ?? "127.0.0.1:" + Port) + (to.StartsWith("/") ? "" : "/") + to;
            StringBuilder loc = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(to))
                loc.Append(b < 128 && b > 32 ? ((char)b).ToString() : "%" + b.ToString("X2"));
            r.Ctx.Response.AppendHeader("Set-Cookie", "DomAuthSessId=" + token + "; Path=/");
            Send(r.Ctx, 302, "text/html; charset=gb2312", GB.GetBytes(Page("登录", "<a href=\"" + H(loc.ToString()) + "\">继续</a>")), loc.ToString());
        }

        static string LoginForm(string message, string redirectTo)
        {
            return "<p>" + H(message) + "</p><form method=\"post\" action=\"/names.nsf?Login\">用户名：<input name=\"UserName\"> " +
                "密码：<input type=\"password\" name=\"Password\"><input type=\"hidden\" name=\"RedirectTo\" value=\"" + H(redirectTo) +
                "\"> <input type=\"submit\" value=\"登录\"></form>";
        }

        void UserInfo(Req r)
        {
            if (Q(r, "UserName") == "")
            {
                Text(r, "ERROR_没有指定用户名");
                return;
            }
            if (!Same(Q(r, "UserName"), r.User))
            {
                Text(r, "ERROR_只能获取当前登录用户（" + r.User + "）的信息");
                return;
            }
            XElement u = r.U;
            Text(r, string.Join("\n", new[] { A(u, "displayName"), A(u, "name"), A(u, "mailFile"), A(u, "mailBodyField"),
                A(u, "department"), A(u, "signature"), A(u, "functions"), A(u, "createList"), A(u, "companyPath"), A(u, "extendMenu") }));
        }

        // update/update.xml: <update version="x"><file path="/a/b/name"/>..</update>; each path serves update/<name>.
        void UpdateList(Req r)
        {
            XElement u = Load(Path.Combine("update", "update.xml"), "update").Root;
            Text(r, string.Join("\n", new[] { A(u, "version") }.Concat(u.Elements("file").Select(f => A(f, "path")))));
        }

        bool UpdateFile(Req r)
        {
            XElement f = Load(Path.Combine("update", "update.xml"), "update").Root.Elements("file").FirstOrDefault(x => Same(A(x, "path"), r.Path));
            string file = f == null ? null : Path.Combine(DataDir, "update", A(f, "path").Substring(A(f, "path").LastIndexOf('/') + 1));
            if (file == null || !File.Exists(file))
                return false;
            Send(r.Ctx, 200, "application/octet-stream", File.ReadAllBytes(file));
            return true;
        }
        #endregion

        #region to-dos, mail, notices
        static string TodoUrl(XElement t)
        {
            return A(t, "url") != "" ? A(t, "url") : "/weboa/common/todo.nsf/0/" + A(t, "unid") + "?OpenDocument";
        }

        void TodoList(Req r)
        {
            if (!OwnData(r))
                return;
            var list = Load("todos.xml", "todos").Root.Elements("todo").Where(t => Same(A(t, "user"), r.User))
                .Select(t => new { t, time = When(A(t, "time"), "yyyy-MM-dd HH:mm") }).OrderByDescending(x => x.time).ToList();
            StringBuilder sb = new StringBuilder();
            sb.Append(ServerCheckLine(DateTime.Today) + "\n%DOCUMENT%COUNT%" + list.Count + "\n");
            foreach (var x in list)
                sb.Append(string.Join("§", new[] { x.time, A(x.t, "kind"), A(x.t, "step"), A(x.t, "from"), A(x.t, "title"),
                    A(x.t, "urgency"), TodoUrl(x.t) }.Select(Field)) + "\n");
            Text(r, sb.ToString());
        }

        // Field 5: the mail document's URL; a bbs notice adds "|BoardID=..&MainTopicUNID=..", a comment notice
        // "|<db>/0/<parent>?OpenDocument&ParentUNID=<parent>" (what menu_replyTopic / menu_replyDianping read).
        static string MailUrl(XDocument users, XElement mail)
        {
            string url = MailFile(FindUser(users, A(mail, "owner"))) + "/0/" + A(mail, "unid") + "?OpenDocument";
            if (A(mail, "operation") == "bbs")
                url += "|BoardID=" + A(mail, "board") + "&MainTopicUNID=" + A(mail, "topic");
            else if (A(mail, "operation") == "dianping")
                url += "|" + A(mail, "db") + "/0/" + A(mail, "parent") + "?OpenDocument&ParentUNID=" + A(mail, "parent");
            return url;
        }

        void MailList(Req r)
        {
            if (!OwnData(r))
                return;
            var list = Load("mails.xml", "mails").Root.Elements("mail").Where(x => Same(A(x, "owner"), r.User))
                .Select(x => new { x, time = When(A(x, "time"), "yyyy-MM-dd HH:mm:ss") }).OrderByDescending(x => x.time).ToList();
            StringBuilder sb = new StringBuilder();
            sb.Append(ServerCheckLine(DateTime.Today) + ServerCheckLine(DateTime.Today) + "\n");
            sb.Append("%DOCUMENT%COUNT%" + list.Count + "\n%DOCUMENT%COUNT%" + list.Count(x => A(x.x, "unread") == "Y") + "\n");
            foreach (var x in list)
            {
                // Field 3 is "<first words of the text>|<operation>" (mail, bbs, dianping, or another kind).
                string text = Field(x.x.Value).Replace("|", " ").Trim();
                sb.Append(string.Join("§", new[] { x.time, A(x.x, "unread") == "Y" ? "Y" : "N", Field(A(x.x, "subject")),
                    (text.Length > 40 ? text.Substring(0, 40) : text) + "|" + Field(A(x.x, "operation")), Field(A(x.x, "from")), MailUrl(r.Users, x.x) }) + "\n");
            }
            Text(r, sb.ToString());
        }

        void NoticeList(Req r)
        {
            var list = Load("notices.xml", "notices").Root.Elements("notice")
                .Select(n => new { n, date = When(A(n, "date"), "yyyy-MM-dd") }).OrderByDescending(x => x.date).ToList();
            StringBuilder sb = new StringBuilder();
            foreach (var x in list)
                sb.Append(string.Join("§", new[] { A(x.n, "kind"), x.date, A(x.n, "title"),
                    "/weboa/common/tongzhi.nsf/0/" + A(x.n, "unid") + "?OpenDocument",
                    Names(A(x.n, "readBy")).Any(u => Same(u, r.User)) ? "N" : "Y" }.Select(Field)) + "\n");
            Text(r, sb.ToString());
        }
        #endregion

        #region address book, quick menu
        // Each P: N name, B department (its last part), A phone, C account: the columns 姓名, 部门, 电话, 账号 of the
        // client's address lists, which its search (handleSearchADB) matches.
        void PersonXml(Req r)
        {
            var people = Load("people.xml", "people").Root.Elements("person").ToList();
            List<string> depts = Load("departments.xml", "departments").Root.Elements("dept").Select(d => d.Value).ToList();
            depts.AddRange(people.Select(x => A(x, "dept")).Where(d => !depts.Contains(d)).Distinct().ToList());
            XElement root = new XElement("NAMES");
            foreach (string d in depts)
            {
                var ps = people.Where(x => A(x, "dept") == d).ToList();
                if (ps.Count > 0)
                    root.Add(new XElement("DEPT", new XAttribute("name", d), ps.Select(x => new XElement("P",
                        new XElement("N", A(x, "name")), new XElement("B", d.Substring(d.LastIndexOf('\\') + 1)), new XElement("A", A(x, "phone")), new XElement("C", A(x, "account"))))));
            }
            Xml(r, root);
        }

        void QuickMenu(Req r, string company)
        {
            XElement menu = Load("quickmenu.xml", "menus").Root.Elements("menu").FirstOrDefault(x => Same(A(x, "company"), company));
            Xml(r, new XElement("menu", menu == null ? null : menu.Elements("topic")));
        }

        void PersonPage(Req r, string name)
        {
            // The client escapes the name twice (Form1.EncodeURI), the login redirect takes one level off.
            for (int i = 0; i < 3 && name.IndexOf('%') != -1; i++)
                name = UrlDecode(name);
            XElement x = Load("people.xml", "people").Root.Elements("person").FirstOrDefault(e => A(e, "name") == name);
            if (x == null)
                Html(r, "找不到", "<h3>找不到此人员：" + H(name) + "</h3>", 404);
            else
                Html(r, name, "<h3>" + H(name) + "</h3><table>" + Row("部门", A(x, "dept")) + Row("电话", A(x, "phone")) +
                    Row("手机", A(x, "mobile")) + Row("邮箱", A(x, "email")) + "</table>");
        }

        static string Row(string k, string v)
        {
            return "<tr><td>" + H(k) + "</td><td>" + H(v) + "</td></tr>";
        }

        void HomePage(Req r)
        {
            int todo = Load("todos.xml", "todos").Root.Elements("todo").Count(t => Same(A(t, "user"), r.User));
            int unread = Load("mails.xml", "mails").Root.Elements("mail").Count(x => Same(A(x, "owner"), r.User) && A(x, "unread") == "Y");
            Html(r, "首页", "<h3>欢迎，" + H(A(r.U, "displayName")) + "</h3><p>待办事宜 " + todo + " 个，未读邮件 " + unread + " 封。</p>");
        }
        #endregion

        #region schedule
        // schedule.xml: <entry unid owner date start end type related alert periodic status>text</entry>;
        // alert = "popup,sms|10|minute", periodic = "每周|2|4|<series UNID>", status 1 = done (left out).
        void ScheduleXml(Req r)
        {
            var mine = Load("schedule.xml", "schedule").Root.Elements("entry").Where(e => Same(A(e, "owner"), r.User) && A(e, "status") != "1")
                .Select(e => new { e, date = When(A(e, "date"), "yyyy-MM-dd") }).ToList();
            XElement root = new XElement("SCHEDULE");
            foreach (var x in mine.Where(x => x.date.StartsWith(Q(r, "YearMonth") + "-")).OrderBy(x => x.date + A(x.e, "start")))
                root.Add(ScheduleItem("ITEM", x.e, x.date, A(x.e, "alert")));
            // A pop-up alert is listed until its entry starts; child 6 is the alert time "yyyy-MM-dd HH:mm|<alert>".
            foreach (var x in mine.Where(x => A(x.e, "alert").IndexOf("popup") != -1))
            {
                DateTime start;
                string[] alert = A(x.e, "alert").Split('|');
                int pre;
                if (!DateTime.TryParseExact(x.date + " " + (A(x.e, "start") == "" ? "00:00" : A(x.e, "start")), "yyyy-MM-dd HH:mm", Inv,
                        System.Globalization.DateTimeStyles.None, out start) || start <= DateTime.Now)
                    continue;
                int.TryParse(alert.Length > 1 ? alert[1] : "0", out pre);
                DateTime at = alert.Length > 2 && alert[2] == "day" ? start.AddDays(-pre) : start.AddMinutes(-pre);
                root.Add(ScheduleItem("ALERTITEM", x.e, x.date, at.ToString("yyyy-MM-dd HH:mm", Inv) + "|" + A(x.e, "alert")));
            }
            Xml(r, root);
        }

        static XElement ScheduleItem(string tag, XElement e, string date, string alert)
        {
            return new XElement(tag, new XElement("TEXT", e.Value), new XElement("DATE", date), new XElement("STARTTIME", A(e, "start")),
                new XElement("ENDTIME", A(e, "end")), new XElement("TYPE", A(e, "type")), new XElement("RELATEPERSON", A(e, "related")),
                new XElement("ALERT", alert), new XElement("UNID", A(e, "unid")), new XElement("PERIODIC", A(e, "periodic")));
        }

        static string AlertText(string inform, string pre, string preType)
        {
            int n;
            return string.Join(",", Names(inform)) + "|" + (int.TryParse(pre, out n) ? n : 5) + "|" + (preType == "day" ? "day" : "minute");
        }

        static bool IsTime(string s)
        {
            return s == "" || Regex.IsMatch(s, "^([01]\\d|2[0-3]):[0-5]\\d$");
        }

        void CreateTask(Req r)
        {
            DateTime day;
            string content = Q(r, "Content").Trim(), start = Q(r, "StartTime"), end = Q(r, "EndTime"), repeat = Q(r, "RepeatType");
            if (content == "")
                Text(r, "请输入日程内容");
            else if (!DateTime.TryParseExact(Q(r, "Date"), "yyyy-MM-dd", Inv, System.Globalization.DateTimeStyles.None, out day))
                Text(r, "日期格式不正确：" + Q(r, "Date"));
            else if (!IsTime(start) || !IsTime(end))
                Text(r, "时间格式不正确：" + start + " " + end);
            else
            {
                List<DateTime> days = new List<DateTime>();
                string periodic = "";
                if (repeat != "")
                {
                    // Weekly: each digit of RepeatDays is a weekday (1 = Sunday .. 7 = Saturday); monthly: day numbers
                    // separated by any other character. The series fills the rest of the year from Date on.
                    List<int> nums;
                    if (repeat == "每周")
                        nums = Q(r, "RepeatDays").Where(c => c >= '1' && c <= '7').Select(c => c - '0').Distinct().OrderBy(n => n).ToList();
                    else if (repeat == "每月")
                        nums = Regex.Matches(Q(r, "RepeatDays"), "\\d+").Cast<Match>().Select(x => int.Parse(x.Value)).Where(n => n >= 1 && n <= 31).Distinct().OrderBy(n => n).ToList();
                    else
                    {
                        Text(r, "不支持的重复方式：" + repeat);
                        return;
                    }
                    for (DateTime d = day; d.Year == day.Year; d = d.AddDays(1))
                        if (nums.Contains(repeat == "每周" ? (int)d.DayOfWeek + 1 : d.Day))
                            days.Add(d);
                    if (days.Count == 0)
                    {
                        Text(r, "本年度剩余的日期中没有符合重复设置的日子，没有创建日程");
                        return;
                    }
                    periodic = repeat + "|" + string.Join("|", nums) + "|" + NewUnid();
                }
                else
                    days.Add(day);
                string alert = Q(r, "IsAlert") == "Y" ? AlertText(Q(r, "InformType"), Q(r, "Pre"), Q(r, "PreType")) : "";
                XDocument doc = Load("schedule.xml", "schedule");
                foreach (DateTime d in days)
                    doc.Root.Add(new XElement("entry", new XAttribute("unid", NewUnid()), new XAttribute("owner", r.User),
                        new XAttribute("date", d.ToString("yyyy-MM-dd", Inv)), new XAttribute("start", start), new XAttribute("end", end),
                        new XAttribute("type", Q(r, "Type") == "" ? "备忘" : Q(r, "Type")), new XAttribute("related", Q(r, "RelatePerson")),
                        new XAttribute("alert", alert), new XAttribute("periodic", periodic), new XAttribute("status", "0"), content));
                Save(doc, "schedule.xml");
                Text(r, "<!--SUCCESS-->");
            }
        }

        // Status=1 marks the entry done; ScheduleForm posts Title, CurDate, StartTime, EndTime, AppointmentKey,
        // IsAlert, pre, pre_type, InformType and RelatedPerson (the values are not escaped).
        void SaveTask(Req r, string unid)
        {
            XDocument doc = Load("schedule.xml", "schedule");
            XElement e = doc.Root.Elements("entry").FirstOrDefault(x => Same(A(x, "unid"), unid));
            DateTime day = DateTime.MinValue;
            if (e == null)
                Text(r, "ERROR_找不到此日程，可能已经被删除");
            else if (!Same(A(e, "owner"), r.User))
                NotAuthorized(r);
            else if (r.F.ContainsKey("Title") && (F(r, "Title").Trim() == "" ||
                    !DateTime.TryParseExact(F(r, "CurDate"), "yyyy-MM-dd", Inv, System.Globalization.DateTimeStyles.None, out day)))
                Text(r, "保存失败：内容不能为空，日期必须是 yyyy-MM-dd");
            else
            {
                if (r.F.ContainsKey("Status"))
                    e.SetAttributeValue("status", F(r, "Status"));
                if (r.F.ContainsKey("Title"))
                {
                    e.Value = F(r, "Title").Trim();
                    e.SetAttributeValue("date", day.ToString("yyyy-MM-dd", Inv));
                    e.SetAttributeValue("start", IsTime(F(r, "StartTime")) ? F(r, "StartTime") : A(e, "start"));
                    e.SetAttributeValue("end", IsTime(F(r, "EndTime")) ? F(r, "EndTime") : A(e, "end"));
                    e.SetAttributeValue("type", F(r, "AppointmentKey"));
                    e.SetAttributeValue("related", F(r, "RelatedPerson"));
                    e.SetAttributeValue("alert", F(r, "IsAlert") == "Y" ? AlertText(F(r, "InformType"), F(r, "pre"), F(r, "pre_type")) : "");
                }
                Save(doc, "schedule.xml");
                Text(r, "保存成功");
            }
        }

        void DeleteTask(Req r, string unid)
        {
            XDocument doc = Load("schedule.xml", "schedule");
            XElement e = doc.Root.Elements("entry").FirstOrDefault(x => Same(A(x, "unid"), unid));
            if (e == null)
                Text(r, "ERROR_找不到要删除的文档");
            else if (!Same(A(e, "owner"), r.User))
                NotAuthorized(r);
            else
            {
                e.Remove();
                Save(doc, "schedule.xml");
                Html(r, "Deleted", "<h2>Deleted</h2>");
            }
        }

        // Deletes the remaining days (today on) of the user's series.
        void DeletePeriodicTask(Req r)
        {
            string id = Q(r, "PeriodicDocUNID");
            XDocument doc = Load("schedule.xml", "schedule");
            var series = doc.Root.Elements("entry").Where(e => Same(A(e, "owner"), r.User) && id.Length == 32
                && A(e, "periodic").EndsWith(id, StringComparison.OrdinalIgnoreCase)).ToList();
            if (series.Count == 0)
            {
                Text(r, "ERROR_找不到此周期性任务");
                return;
            }
            var rest = series.Where(e => string.CompareOrdinal(When(A(e, "date"), "yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd", Inv)) >= 0).ToList();
            rest.ForEach(e => e.Remove());
            Save(doc, "schedule.xml");
            Text(r, "成功删除 " + rest.Count + " 个安排");
        }
        #endregion

        #region the mail file: mail and net disk
        List<string> Folders(XElement u)
        {
            return A(u, "folders").Split('|').Where(x => x != "" && x != "我的文件").Distinct().ToList();
        }

        bool MailFilePage(Req r, string sub)
        {
            string a = r.Action;
            if (sub == "deletemaildoc")
                DeleteMail(r);
            else if (sub == "memo" && a == "createdocument" && r.Method == "POST")
                CreateMemo(r);
            else if (sub == "netdiskform" && a == "createdocument" && r.Method == "POST")
                UploadFile(r);
            else if (sub == "viewbycategory")
                NetdiskView(r, Q(r, "RestrictToCategory") == "" ? "-1" : Q(r, "RestrictToCategory"), null);
            else if (sub == "($netdisksearchview)")
                NetdiskView(r, "-1", Q(r, "Query"));
            else if (sub == "redirecttonetdisk")
                Send(r.Ctx, 302, "text/html", new byte[0], "http://" + (r.Ctx.Request.Headers["Host"] ?? "127.0.0.1:" + Port)
                    + MailFile(r.U) + "/viewByCategory?OpenView&RestrictToCategory=-1");
            else if (sub == "redirecttomycategory")
                MyFolders(r);
            else
                return false;
            return true;
        }

        // DocID is the 32-character UNIDs of the mails, one after another.
        void DeleteMail(Req r)
        {
            string ids = Q(r, "DocID");
            HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i + 32 <= ids.Length; i += 32)
                set.Add(ids.Substring(i, 32));
            XDocument doc = Load("mails.xml", "mails");
            var del = doc.Root.Elements("mail").Where(x => Same(A(x, "owner"), r.User) && set.Contains(A(x, "unid"))).ToList();
            if (del.Count == 0)
            {
                Text(r, "ERROR_没有找到要删除的邮件");
                return;
            }
            del.ForEach(x => x.Remove());
            Save(doc, "mails.xml");
            Text(r, "成功删除 " + del.Count + " 封邮件");
        }

        // Fields SendTo, CopyTo (names or accounts, comma separated), Subject, Body;
        // the files are stored with the document; a copy goes to the mail of each recipient with an account.
        void CreateMemo(Req r)
        {
            List<XElement> to = new List<XElement>();
            List<string> people = Load("people.xml", "people").Root.Elements("person").Select(x => A(x, "name")).ToList();
            if (Names(F(r, "SendTo")).Count == 0)
            {
                Posted(r, "发送失败：请指定收件人");
                return;
            }
            foreach (string n in Names(F(r, "SendTo") + "," + F(r, "CopyTo")))
            {
                XElement u = FindUserByAny(r.Users, n);
                if (u == null && !people.Contains(n))
                {
                    Posted(r, "发送失败：找不到收件人“" + H(n) + "”");
                    return;
                }
                if (u != null && !to.Contains(u))
                    to.Add(u);
            }
            string unid = StorePost(r, "memo", "", "");
            XDocument mails = Load("mails.xml", "mails");
            foreach (XElement u in to)
                mails.Root.Add(NewMail(NewUnid(), A(u, "name"), A(r.U, "displayName"), F(r, "Subject"), F(r, "Body"), unid));
            Save(mails, "mails.xml");
            Posted(r, "<UNID>" + unid + "</UNID>");
        }

        void UploadFile(Req r)
        {
            if (r.Files.Count == 0)
            {
                Posted(r, "上传失败：没有收到文件");
                return;
            }
            string category = F(r, "Category") == "" ? "我的文件" : F(r, "Category");
            if (F(r, "Title").Trim() == "")
                r.F["Title"] = r.Files[0].Name;
            r.F["Category"] = category;
            string unid = StorePost(r, "netdisk", "", MailFile(r.U));
            List<string> folders = Folders(r.U);
            if (category != "我的文件" && !folders.Contains(category))
            {
                folders.Add(category);
                r.U.SetAttributeValue("folders", string.Join("|", folders));
                Save(r.Users, "users.xml");
            }
            Posted(r, "<UNID>" + unid + "</UNID>");
        }

        // The view holds DIV_Category (the folders, "a|b") and DIV_BodyField (the upload field name), which
        // Form1.MyFiles_GetCategory and HandleUploadFile read from the page.
        void NetdiskView(Req r, string category, string query)
        {
            var files = Load("posts.xml", "posts").Root.Elements("post").Where(x => A(x, "kind") == "netdisk" && Same(A(x, "user"), r.User)
                && (category == "-1" || Value(x, "Category") == category)
                && (query == null || (Value(x, "Title") + "|" + string.Join("|", x.Elements("file").Select(f => A(f, "name"))))
                    .IndexOf(query, StringComparison.OrdinalIgnoreCase) != -1)).Reverse().ToList();
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"DIV_Category\" style=\"display:none\">" + H(string.Join("|", Folders(r.U))) + "</div>");
            sb.Append("<div id=\"DIV_BodyField\" style=\"display:none\">" + H(A(r.U, "mailBodyField")) + "</div>");
            sb.Append("<h3>" + (query != null ? "搜索：" + H(query) : category == "-1" ? "网络硬盘" : H(category)) + "（" + files.Count + " 个文档）</h3><table>");
            foreach (XElement x in files)
                sb.Append("<tr><td>" + H(Value(x, "Title")) + "</td><td>" + H(Value(x, "Category")) + "</td><td>" + H(When(A(x, "time"), "yyyy-MM-dd HH:mm:ss")) + "</td><td>" +
                    FileLinks(x, MailFile(r.U)) + "</td></tr>");
            Html(r, "网络硬盘", sb.ToString() + "</table>");
        }

        void MyFolders(Req r)
        {
            string msg = "";
            if (r.Method == "POST")
            {
                r.U.SetAttributeValue("folders", string.Join("|", F(r, "Folders").Split('\n').Select(x => x.Trim()).Where(x => x != "" && x != "我的文件").Distinct()));
                Save(r.Users, "users.xml");
                msg = "<p>保存成功</p>";
            }
            Html(r, "设置文件夹", msg + "<form method=\"post\" action=\"" + H(MailFile(r.U)) + "/RedirectToMyCategory?ReadForm\">每行一个文件夹：<br>" +
                "<textarea name=\"Folders\" rows=\"10\">" + H(string.Join("\n", Folders(r.U))) + "</textarea><br><input type=\"submit\" value=\"保存\"></form>");
        }
        #endregion

        #region created documents, replies and flows
        // posts.xml: every created document <post unid kind user time target db><field name="..">value</field>
        // <file name=".."/></post>; kinds memo, netdisk, flow, reply (to a document), bbsreply, comment, and the
        // sample bbstopic / worklog. The files go to files/<unid>/<name>.
        string StorePost(Req r, string kind, string target, string db)
        {
            string unid = NewUnid();
            XElement post = new XElement("post", new XAttribute("unid", unid), new XAttribute("kind", kind), new XAttribute("user", r.User),
                new XAttribute("time", Now("yyyy-MM-dd HH:mm:ss")), new XAttribute("target", target), new XAttribute("db", db),
                r.F.Select(f => new XElement("field", new XAttribute("name", f.Key), f.Value)));
            foreach (Upload f in r.Files)
            {
                Directory.CreateDirectory(Path.Combine(DataDir, "files", unid));
                File.WriteAllBytes(Path.Combine(DataDir, "files", unid, f.Name), f.Data);
                post.Add(new XElement("file", new XAttribute("name", f.Name)));
            }
            XDocument doc = Load("posts.xml", "posts");
            doc.Root.Add(post);
            Save(doc, "posts.xml");
            return unid;
        }

        static string Value(XElement post, string field)
        {
            XElement f = post.Elements("field").FirstOrDefault(x => Same(A(x, "name"), field));
            return f == null ? "" : f.Value;
        }

        static string FileLinks(XElement post, string db)
        {
            return string.Join(" ", post.Elements("file").Select(f => "<a href=\"" + H(db + "/0/" + A(post, "unid") + "/$FILE/" + Uri.EscapeDataString(A(f, "name"))) + "\">" + H(A(f, "name")) + "</a>"));
        }

        // The document a UNID names, of any collection the user may see, or null.
        XElement FindDoc(Req r, string unid)
        {
            Func<XElement, bool> id = x => Same(A(x, "unid"), unid);
            return Load("mails.xml", "mails").Root.Elements("mail").FirstOrDefault(x => id(x) && Same(A(x, "owner"), r.User))
                ?? Load("todos.xml", "todos").Root.Elements("todo").FirstOrDefault(x => id(x) && Same(A(x, "user"), r.User))
                ?? Load("notices.xml", "notices").Root.Elements("notice").FirstOrDefault(id)
                ?? Load("posts.xml", "posts").Root.Elements("post").FirstOrDefault(id);
        }

        void DocReply(Req r, string unid)
        {
            if (FindDoc(r, unid) == null)
                Text(r, "ERROR_找不到要回复的文档");
            else
            {
                StorePost(r, "reply", unid.ToUpperInvariant(), "");
                Text(r, "操作成功");
            }
        }

        void BbsReply(Req r)
        {
            XElement topic = Load("posts.xml", "posts").Root.Elements("post").FirstOrDefault(x => A(x, "kind") == "bbstopic"
                && Same(A(x, "unid"), Q(r, "MainTopicUNID")) && A(x, "board") == Q(r, "BoardID"));
            if (topic == null)
                Text(r, "ERROR_找不到论坛主题，可能已经被删除");
            else
            {
                StorePost(r, "bbsreply", A(topic, "unid"), "/weboa/common/bbs.nsf");
                Text(r, "操作成功");
            }
        }

        void Comment(Req r, string db)
        {
            if (Q(r, "ParentUNID") == "" || FindDoc(r, Q(r, "ParentUNID")) == null)
                Text(r, "ERROR_找不到被点评的文档");
            else
            {
                StorePost(r, "comment", Q(r, "ParentUNID").ToUpperInvariant(), db);
                Text(r, "操作成功");
            }
        }

        void DocPage(Req r, string unid)
        {
            XElement d = FindDoc(r, unid);
            if (d == null)
            {
                Html(r, "找不到", "<h3>找不到此文档，可能已经被删除</h3>", 404);
                return;
            }
            StringBuilder sb = new StringBuilder("<table>");
            string title = A(d, "title") + A(d, "subject") + Value(d, "Title") + Value(d, "Subject");
            foreach (XAttribute at in d.Attributes().Where(x => x.Name != "unid" && x.Name != "readBy" && x.Value != ""))
                sb.Append(Row(at.Name.LocalName, When(at.Value, "yyyy-MM-dd HH:mm")));
            foreach (XElement f in d.Elements("field"))
                sb.Append(Row(A(f, "name"), f.Value));
            sb.Append("</table><pre>" + H(d.Elements().Any() ? "" : d.Value) + "</pre>");
            XElement posts = Load("posts.xml", "posts").Root;
            XElement attached = A(d, "doc") == "" ? d : posts.Elements("post").FirstOrDefault(x => Same(A(x, "unid"), A(d, "doc")));
            if (attached != null)
                sb.Append("<p>" + FileLinks(attached, Regex.Match(r.Path, "^.+?\\.nsf", RegexOptions.IgnoreCase).Value) + "</p>");
            foreach (XElement x in posts.Elements("post").Where(x => Same(A(x, "target"), unid)))
                sb.Append("<hr><p>" + H(A(x, "user") + " " + When(A(x, "time"), "yyyy-MM-dd HH:mm:ss")) + "</p><p>" +
                    string.Join("<br>", x.Elements("field").Select(f => H(A(f, "name") + "：" + f.Value))) + "</p>");
            if (d.Name == "mail" && A(d, "unread") == "Y")
            {
                d.SetAttributeValue("unread", "N");
                Save(d.Document, "mails.xml");
            }
            if (d.Name == "notice" && !Names(A(d, "readBy")).Any(u => Same(u, r.User)))
            {
                d.SetAttributeValue("readBy", string.Join(",", Names(A(d, "readBy")).Concat(new[] { r.User })));
                Save(d.Document, "notices.xml");
            }
            Html(r, title, "<h3>" + H(title) + "</h3>" + sb.ToString());
        }

        void Attachment(Req r, string unid, string name)
        {
            XElement d = FindDoc(r, unid);
            string file = Path.Combine(DataDir, "files", unid.ToUpperInvariant(), Path.GetFileName(name));
            if (d == null || !File.Exists(file))
                Html(r, "找不到", "<h3>找不到此附件</h3>", 404);
            else
                Send(r.Ctx, 200, "application/octet-stream", File.ReadAllBytes(file));
        }

        // flows.xml: <flow db="/x/y.nsf" name=".." bodyField="%%File.1"><next name=".." members=".." multi="Y|N"/></flow>
        XElement FindFlow(string db)
        {
            return Load("flows.xml", "flows").Root.Elements("flow").FirstOrDefault(f => Same(A(f, "db"), db));
        }

        void FlowInfo(Req r, string db)
        {
            XElement f = FindFlow(db);
            if (f == null)
            {
                Html(r, "找不到", "<h3>找不到此流程</h3>", 404);
                return;
            }
            XElement data = new XElement("FlowData", new XElement("FlowName", A(f, "name")), f.Elements("next").Select(n => new XElement("NextNode",
                new XElement("Name", A(n, "name")), new XElement("Members", A(n, "members")), new XElement("Multi", A(n, "multi") == "Y" ? "Y" : "N"))));
            Html(r, A(f, "name"), "<!--FlowInfo Start " + data.ToString(SaveOptions.DisableFormatting) + " FlowInfo End-->\n<h3>" + H(A(f, "name")) +
                "</h3><form method=\"post\" enctype=\"multipart/form-data\">附件：<input type=\"file\" name=\"" + H(A(f, "bodyField")) + "\"></form>");
        }

        // PeihedanForm's fields (Title, SendTo, NextNode, ContentBody, ..); the recipients (names, accounts, or
        // department paths) each get a to-do that opens the new document.
        void CreateFlowDoc(Req r, XElement flow)
        {
            List<XElement> to = new List<XElement>();
            List<XElement> people = Load("people.xml", "people").Root.Elements("person").ToList();
            string error = null;
            if (F(r, "Title").Trim() == "")
                error = "没有填写标题";
            else if (!flow.Elements("next").Any(n => A(n, "name") == F(r, "NextNode")))
                error = "流程中没有“" + F(r, "NextNode") + "”这个步骤";
            else if (Names(F(r, "SendTo")).Count == 0)
                error = "没有指定接收人";
            foreach (string n in error == null ? Names(F(r, "SendTo")) : new List<string>())
            {
                var found = r.Users.Root.Elements("user").Where(u => Same(A(u, "name"), n) || A(u, "displayName") == n
                    || Names(A(u, "department").Replace('|', ',')).Contains(n)).ToList();
                if (found.Count == 0 && !people.Any(x => A(x, "name") == n || A(x, "dept") == n))
                {
                    error = "找不到接收人“" + n + "”";
                    break;
                }
                to.AddRange(found.Where(u => !to.Contains(u)));
            }
            if (error != null)
            {
                Posted(r, "抱歉，文件交办过程中出现错误：<BR><BR><font color=red><B>" + H(error) + "</B></font><BR><BR>※您可以尝试修改之后重新提交，或者联系管理员。");
                return;
            }
            string db = A(flow, "db");
            string unid = StorePost(r, "flow", "", db);
            XDocument todos = Load("todos.xml", "todos");
            foreach (XElement u in to)
                todos.Root.Add(new XElement("todo", new XAttribute("unid", NewUnid()), new XAttribute("user", A(u, "name")),
                    new XAttribute("time", Now("yyyy-MM-dd HH:mm")), new XAttribute("kind", A(flow, "name")), new XAttribute("step", F(r, "NextNode")),
                    new XAttribute("from", A(r.U, "displayName")), new XAttribute("title", F(r, "Title")), new XAttribute("urgency", "普通"),
                    new XAttribute("url", db + "/0/" + unid + "?OpenDocument")));
            Save(todos, "todos.xml");
            Posted(r, "<h3>操作成功</h3><p>文档已经发送给：" + H(F(r, "SendTo")) + "</p>");
        }
        #endregion
    }
}
