/*
 * Edits the repeat rule of a schedule entry, held in sRepeatData. The caller sets sRepeatData
 * before the form opens. The Load handler ticks the weekday boxes or the month-day items from it,
 * and UpdateControls enables only the group that matches the checked radio button. The OK handler
 * rebuilds the string from the active group and closes with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace miniAlert
{
    /// <summary>
    /// 日程的重复设置。sRepeatData 的格式：“每周”加星期字符（日一二三四五六，如“每周一三五”），
    /// 或“每月”加逗号分隔的日期（如“每月1,15”）。createNewAppointment 取前两个字作 RepeatType，
    /// 其余（星期字符换成 1-7，日=1）作 RepeatDays。
    /// </summary>
    public partial class RepeatSettingForm : Form
    {
        public string sRepeatData = "";

        /// <summary>
        /// Position i here matches weekBoxes[i], so index 0 (日) is Sunday; reordering either one
        /// breaks both parsing and building.
        /// </summary>
        private const string sWeekChars = "日一二三四五六";
        private CheckBox[] weekBoxes;
        private CommonTools commonTools;

        public RepeatSettingForm()
        {
            commonTools = new CommonTools();
            InitializeComponent();
            // Built after InitializeComponent because the check box fields are still null before
            // it runs.
            weekBoxes = new CheckBox[] { checkBox_sunday, checkBox_monday, checkBox_tuesday, checkBox_wednesday, checkBox_thursday, checkBox_friday, checkBox_saturday };
        }

        private void RepeatSettingForm_Load(object sender, EventArgs e)
        {
            int i;
            string sDays;

            // Requires more than the two-character prefix, so an empty string or a bare "每周" ticks
            // nothing and only refreshes which controls are enabled.
            if (sRepeatData.Length > 2)
            {
                sDays = sRepeatData.Substring(2);
                if (sRepeatData.StartsWith("每周"))
                {
                    for (i = 0; i < weekBoxes.Length; i++)
                    {
                        // Sets every box, not only the found ones: "每周一三五" checks Monday,
                        // Wednesday and Friday and clears the other four.
                        weekBoxes[i].Checked = (sDays.IndexOf(sWeekChars[i]) != -1);
                    }
                }
                else if (sRepeatData.StartsWith("每月"))
                {
                    foreach (string sDay in sDays.Split(','))
                    {
                        // Trim lets "每月1, 15" match the items "1" and "15"; a day with no matching
                        // item is skipped without a message.
                        i = checkedListBox_monthDays.Items.IndexOf(sDay.Trim());
                        if (i != -1)
                        {
                            checkedListBox_monthDays.SetItemChecked(i, true);
                        }
                    }
                }
            }
            UpdateControls();
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            int i;
            for (i = 0; i < weekBoxes.Length; i++)
            {
                weekBoxes[i].Enabled = radio_RepeatWeek.Checked;
            }
            checkedListBox_monthDays.Enabled = radio_repeatMonth.Checked;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            int i;
            string sDays = "";

            if (radio_RepeatWeek.Checked)
            {
                for (i = 0; i < weekBoxes.Length; i++)
                {
                    if (weekBoxes[i].Checked)
                    {
                        // Characters are appended in Sunday-to-Saturday order, whatever order the
                        // boxes were ticked in, so ticking Friday then Monday yields "每周一五".
                        sDays += sWeekChars[i];
                    }
                }
                if (sDays == "")
                {
                    // Returning without setting DialogResult keeps the dialog open so the user can
                    // pick a day.
                    commonTools.msgbox("请选择每周重复的日子。", "", "");
                    return;
                }
                sRepeatData = "每周" + sDays;
            }
            else if (radio_repeatMonth.Checked)
            {
                foreach (object oDay in checkedListBox_monthDays.CheckedItems)
                {
                    // A comma goes before every item except the first, so checked items "1" and
                    // "15" give "1,15".
                    sDays += (sDays == "" ? "" : ",") + oDay.ToString();
                }
                if (sDays == "")
                {
                    commonTools.msgbox("请选择每月重复的日期。", "", "");
                    return;
                }
                sRepeatData = "每月" + sDays;
            }
            else
            {
                // With neither repeat radio checked, the rule becomes an empty string.
                sRepeatData = "";
            }

            // Setting DialogResult closes a form shown with ShowDialog and returns OK, after which
            // the caller reads sRepeatData.
            this.DialogResult = DialogResult.OK;
        }
    }
}
