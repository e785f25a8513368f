/*
 * Exercises Form1's schedule tab by calling its private handlers by name, then checks both
 * listView_richeng and the server's schedule.xml. ShowDay selects a day and loads its month and
 * entries. Submit types into the quick-entry box and sends Enter. Seed writes extra entries
 * straight into the server's file before a day is shown. RepeatSettingForm and ScheduleForm are
 * answered through Ui.OnDialog, whose using scope covers the call that opens the dialog, and
 * message boxes are captured by Boxes in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace miniAlert.Tests
{
    // The schedule tab against the server stand-in, through Form1's own handlers.
    public class ScheduleTests
    {
        static T Get<T>(Form1 f, string name)
        {
            return TestUtil.Get<T>(f, name);
        }

        // The stand-in's entries (schedule.xml of its data folder).
        static XElement[] Entries(OAServer.OAServer server)
        {
            // The file is reloaded on every call, so each assertion sees what the server has
            // written up to that point.
            return XDocument.Load(Path.Combine(server.DataDir, "schedule.xml")).Root.Elements("entry").ToArray();
        }

        static void Seed(OAServer.OAServer server, string date, string periodic, params string[] texts)
        {
            string file = Path.Combine(server.DataDir, "schedule.xml");
            XDocument doc = XDocument.Load(file);
            // Each text becomes its own memo entry with a fresh 32-character uppercase unid and no
            // times or alert. Entries given the same periodic string form one series, as the
            // deletion test relies on.
            foreach (string s in texts)
                doc.Root.Add(new XElement("entry", new XAttribute("unid", Guid.NewGuid().ToString("N").ToUpper()), new XAttribute("owner", "zhangsan"),
                    new XAttribute("date", date), new XAttribute("start", ""), new XAttribute("end", ""), new XAttribute("type", "备忘"),
                    new XAttribute("related", ""), new XAttribute("alert", ""), new XAttribute("periodic", periodic), new XAttribute("status", "0"), s));
            doc.Save(file);
        }

        // Shows the day as a click on the calendar does (loads the month when it changes).
        static ListView ShowDay(Form1 f, DateTime day)
        {
            Get<MonthCalendar>(f, "monthCalendar1").SetDate(day);
            // InitSchedule takes the month as yyyy-MM and GetAppointmentByDate takes the day as
            // yyyy-MM-dd. Calling both mirrors a calendar click that changes the month, which also
            // refreshes the bolded dates.
            TestUtil.Call(f, "InitSchedule", day.ToString("yyyy-MM"));
            TestUtil.Call(f, "GetAppointmentByDate", day.ToString("yyyy-MM-dd"));
            ListView list = Get<ListView>(f, "listView_richeng");
            list.Handle.ToString();         // Mono keeps no selection in a list without its window
            return list;
        }

        static string[] Texts(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        static void Select(ListView list, Func<ListViewItem, bool> which)
        {
            // Every row's Selected is set, and rows that do not match are cleared, so an earlier
            // selection cannot carry into the next delete.
            foreach (ListViewItem i in list.Items)
                i.Selected = which(i);
        }

        static void Submit(Form1 f, string text)
        {
            Get<TextBox>(f, "textBox_appointmentTitle").Text = text;
            // Only Enter is sent. The handler builds the entry from whatever the other schedule
            // controls hold at that moment.
            TestUtil.Call(f, "textBox_appointmentTitle_KeyDown", f, new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void AQuickEntryIsCreatedListedForItsDayAndDeleted()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = Ui.NewForm1(server);
            ListView list = ShowDay(f, DateTime.Today);
            // 技术部周会 is a sample entry for today, and today must be bolded in the calendar.
            Assert.Contains("技术部周会", Texts(list));
            Assert.Contains(DateTime.Today, Get<MonthCalendar>(f, "monthCalendar1").BoldedDates);

            using (Boxes boxes = new Boxes())
            {
                Submit(f, "季度总结 & 计划");
                Assert.Equal("", boxes.All);
                // The & in the content must survive the request and come back unchanged in the
                // list, and the box is emptied after success.
                Assert.Contains("季度总结 & 计划", Texts(list));
                Assert.Equal("", Get<TextBox>(f, "textBox_appointmentTitle").Text);

                Select(list, i => i.Text == "季度总结 & 计划");
                TestUtil.Call(f, "menu_deleteAppointment_Click", f, EventArgs.Empty);
                Assert.Equal("", boxes.All);
            }
            Assert.DoesNotContain("季度总结 & 计划", Texts(list));
            // Deleting one selected non-periodic entry shows no box and removes it from both the
            // list and schedule.xml.
            Assert.DoesNotContain(Entries(server), e => e.Value == "季度总结 & 计划");
            f.Dispose();
            server.Stop();
        }

        // RepeatSettingForm writes "每周" + weekday characters; createNewAppointment sends them as RepeatType=每周 and
        // RepeatDays with 日=1 .. 六=7. Reopened, the form shows them.
        [Fact]
        public void AWeeklyEntryWithAllOptionsMapsItsWeekdays()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = Ui.NewForm1(server);
            DateTime day = new DateTime(DateTime.Today.Year + 1, 6, 1);
            // Example: if June 1 is a Wednesday (3), (8-3)%7 = 5 gives June 6. A Sunday gives 1
            // and a Monday gives 0. Using next year keeps the day in the future.
            day = day.AddDays((8 - (int)day.DayOfWeek) % 7);    // a Monday
            ListView list = ShowDay(f, day);
            Get<CheckBox>(f, "checkBox_moreOption").Checked = true;
            Get<RadioButton>(f, "radio_typeMeeting").Checked = true;
            Get<TextBox>(f, "textBox_relatePerson").Text = "王五,R&D 小组";
            Get<CheckBox>(f, "checkBox_needStartTime").Checked = true;
            foreach (string name in new[] { "StartTime", "EndTime" })
            {
                DateTimePicker time = Get<DateTimePicker>(f, name);
                time.Handle.ToString();     // under Mono, Text stays "" until the (shown) picker has its window
                time.Value = day.AddHours(name == "StartTime" ? 9 : 10);
            }
            Get<CheckBox>(f, "checkBox_needAlert").Checked = true;
            Get<NumericUpDown>(f, "numericUpDown_preAlertTime").Value = 10;
            // Index 0 with the value 10 is stored as popup|10|minute, and the SMS box adds the
            // sms, prefix seen in the alert attribute.
            Get<ComboBox>(f, "comboBox_preAlertType").SelectedIndex = 0;
            Get<CheckBox>(f, "checkBox_alertSMS").Checked = true;
            LinkLabel link = Get<LinkLabel>(f, "linkLabel_repeatSetting");
            using (Ui.OnDialog<RepeatSettingForm>(d =>
            {
                d.radio_RepeatWeek.Checked = true;
                foreach (string box in new[] { "checkBox_sunday", "checkBox_monday", "checkBox_wednesday", "checkBox_friday" })
                    TestUtil.Get<CheckBox>(d, box).Checked = true;
                // Sunday, Monday, Wednesday and Friday are checked, which makes the link text
                // 每周日一三五.
                TestUtil.Call(d, "button_ok_Click", d, EventArgs.Empty);
            }))
                TestUtil.Call(f, "linkLabel_repeatSetting_LinkClicked", link, null);
            Assert.Equal("每周日一三五", link.Text);

            using (Boxes boxes = new Boxes())
            {
                Submit(f, "部门例会");
                // A periodic entry first asks for confirmation, and the default answer of Boxes
                // lets creation go on.
                Assert.Equal(new[] { "您确认要创建一个周期性任务吗？系统只会安排本年度剩余日期，当前设置为：\n\n每周日一三五 执行" }, boxes.Texts);
            }
            Assert.Contains("部门例会", Texts(list));
            Assert.Equal(4, list.Items.Cast<ListViewItem>().First(i => i.Text == "部门例会").ImageIndex);
            XElement[] made = Entries(server).Where(e => e.Value == "部门例会").ToArray();
            // With 日=1 through 六=7, Sunday, Monday, Wednesday and Friday give 1|2|4|6, and more
            // text follows in the field.
            Assert.StartsWith("每周|1|2|4|6|", (string)made[0].Attribute("periodic"));
            Assert.Equal(new[] { "会议", "王五,R&D 小组", "09:00", "10:00", "sms,popup|10|minute" },
                new[] { "type", "related", "start", "end", "alert" }.Select(x => (string)made[0].Attribute(x)));

            bool[] shown = null;
            using (Ui.OnDialog<RepeatSettingForm>(d =>
            {
                // Tuesday is one of the checkboxes read, so a false there shows the form restored
                // the saved days rather than checking them all.
                shown = new[] { "checkBox_sunday", "checkBox_monday", "checkBox_tuesday", "checkBox_friday" }
                    .Select(b => TestUtil.Get<CheckBox>(d, b).Checked).Concat(new[] { d.radio_RepeatWeek.Checked }).ToArray();
                // Cancel closes the dialog without changing the link text.
                d.DialogResult = DialogResult.Cancel;
            }))
                TestUtil.Call(f, "linkLabel_repeatSetting_LinkClicked", link, null);
            Assert.Equal(new[] { true, true, false, true, true }, shown);
            f.Dispose();
            server.Stop();
        }

        // Refused before sending: an empty content, an empty custom type. Sent, but the reply is not SUCCESS (here the
        // stand-in refuses a blank content): the reply is shown as it stands and the content kept.
        [Fact]
        public void RefusalsAndServerMessagesAreShownAndNothingIsCreated()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = Ui.NewForm1(server);
            ShowDay(f, DateTime.Today);
            int before = Entries(server).Length;
            using (Boxes boxes = new Boxes())
            {
                Submit(f, "");
                // The empty content is refused before sending, with 请输入内容.
                Assert.Equal(new[] { "请输入内容" }, boxes.Texts);

                Get<CheckBox>(f, "checkBox_moreOption").Checked = true;
                Get<RadioButton>(f, "radio_typeElse").Checked = true;
                // The custom type is chosen with an empty name, which is refused with 请指定分类 before
                // anything is sent.
                Get<TextBox>(f, "textBox_calendarType2").Text = "";
                Submit(f, "周报");
                Assert.Equal("请指定分类", boxes.Texts.Last());

                // Unchecking moreOption takes the empty custom type out of the way, so the single
                // space is sent and the server refuses it.
                Get<CheckBox>(f, "checkBox_moreOption").Checked = false;
                Submit(f, " ");
                Assert.Equal("请输入日程内容", boxes.Texts.Last());
                Assert.Equal(3, boxes.Texts.Count);
            }
            // After the refusal the quick-entry box still holds the space, and the entry count is
            // unchanged.
            Assert.Equal(" ", Get<TextBox>(f, "textBox_appointmentTitle").Text);
            Assert.Equal(before, Entries(server).Length);
            f.Dispose();
            server.Stop();
        }

        // One periodic entry asks whether to delete the whole series (OK: DeletePeriodicTask with the last 32
        // characters of its periodic field; Cancel: only this day). Several are deleted one by one, over 20 refused.
        [Fact]
        public void DeletingASeriesOrOneOfItOrTooMany()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = Ui.NewForm1(server);
            DateTime day = DateTime.Today.AddDays(1);
            // 每周|3| is six characters, so the last 32 characters of this string are exactly the
            // Guid part passed to DeletePeriodicTask.
            string series = "每周|3|" + Guid.NewGuid().ToString("N").ToUpper();
            for (int i = 1; i <= 3; i++)
                Seed(server, day.AddDays(7 * i).ToString("yyyy-MM-dd"), series, "晨会");
            Seed(server, day.ToString("yyyy-MM-dd"), series, "晨会");
            // The chosen day now holds one 晨会 and twenty 事项, 21 rows in all, and three more 晨会
            // fall 7, 14 and 21 days later.
            Seed(server, day.ToString("yyyy-MM-dd"), "", Enumerable.Range(1, 20).Select(i => "事项" + i).ToArray());

            ListView list = ShowDay(f, day);
            Select(list, i => true);
            using (Boxes boxes = new Boxes())
            {
                TestUtil.Call(f, "menu_deleteAppointment_Click", f, EventArgs.Empty);
                // Selecting all 21 rows is one over the limit, so the delete is refused and all
                // rows stay.
                Assert.Equal(new[] { "最多一次可以删除二十个，现在选择了 21 个，请减少选择的数目" }, boxes.Texts);
            }
            Assert.Equal(21, list.Items.Count);

            // Cancel answers the series question with only this day, which leaves the three later
            // 晨会 entries.
            using (Boxes boxes = new Boxes(DialogResult.Cancel))
            {
                Select(list, i => i.Text == "晨会");
                TestUtil.Call(f, "menu_deleteAppointment_Click", f, EventArgs.Empty);
            }
            Assert.Equal(3, Entries(server).Count(e => e.Value == "晨会"));

            // A week later another 晨会 of the series is shown, and OK deletes the whole series.
            ShowDay(f, day.AddDays(7));
            using (Boxes boxes = new Boxes(DialogResult.OK))
            {
                Select(list, i => i.Text == "晨会");
                TestUtil.Call(f, "menu_deleteAppointment_Click", f, EventArgs.Empty);
                Assert.Equal("成功取消", boxes.Texts.Last());
            }
            Assert.DoesNotContain(Entries(server), e => e.Value == "晨会");
            // ShowDay reuses listView_richeng, so list reflects the refreshed day.
            Assert.DoesNotContain("晨会", Texts(list));
            f.Dispose();
            server.Stop();
        }

        // Double-click opens ScheduleForm with the entry's fields (by position in the ITEM); OK posts them and the
        // list shows the change.
        [Fact]
        public void AnEntryIsEditedInScheduleForm()
        {
            OAServer.OAServer server = TestUtil.StartServer();
            Form1 f = Ui.NewForm1(server);
            ListView list = ShowDay(f, DateTime.Today);
            Select(list, i => i.Text == "技术部周会");
            string[] loaded = null;
            using (Boxes boxes = new Boxes())
            {
                using (Ui.OnDialog<ScheduleForm>(d =>
                {
                    // Each loaded value is recorded before any edit: the title, related person and
                    // times as text, and the meeting radio as True or False.
                    loaded = new[] { "textBox_appointmentTitle", "textBox_relatePerson", "StartTime", "EndTime", "radio_typeMeeting" }
                        .Select(c => c.StartsWith("radio") ? TestUtil.Get<RadioButton>(d, c).Checked.ToString() : TestUtil.Get<Control>(d, c).Text).ToArray();
                    TestUtil.Get<TextBox>(d, "textBox_appointmentTitle").Text = "技术部周会&分享（改到下午）";
                    // The type is switched to memo, and the new title contains & and full-width
                    // parentheses that must be stored unchanged.
                    TestUtil.Get<RadioButton>(d, "radio_typeMemo").Checked = true;
                    TestUtil.Call(d, "button_ok_Click", d, EventArgs.Empty);
                }))
                    TestUtil.Call(f, "listView_richeng_ItemActivate", list, EventArgs.Empty);
                Assert.Equal(new[] { "更新成功！" }, boxes.Texts);
            }
            Assert.Equal(new[] { "技术部周会", "王五", "09:30", "10:30", "True" }, loaded);
            Assert.Contains("技术部周会&分享（改到下午）", Texts(list));
            XElement e = Entries(server).Single(x => x.Value == "技术部周会&分享（改到下午）");
            Assert.Equal("备忘", (string)e.Attribute("type"));
            // The start time was not edited, so it must keep its loaded value of 09:30.
            Assert.Equal("09:30", (string)e.Attribute("start"));
            f.Dispose();
            server.Stop();
        }
    }
}
