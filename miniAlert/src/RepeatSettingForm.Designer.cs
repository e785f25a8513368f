namespace miniAlert
{
    partial class RepeatSettingForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.radio_NoRepeat = new System.Windows.Forms.RadioButton();
            this.radio_RepeatWeek = new System.Windows.Forms.RadioButton();
            this.checkBox_sunday = new System.Windows.Forms.CheckBox();
            this.checkBox_monday = new System.Windows.Forms.CheckBox();
            this.checkBox_tuesday = new System.Windows.Forms.CheckBox();
            this.checkBox_wednesday = new System.Windows.Forms.CheckBox();
            this.checkBox_thursday = new System.Windows.Forms.CheckBox();
            this.checkBox_friday = new System.Windows.Forms.CheckBox();
            this.checkBox_saturday = new System.Windows.Forms.CheckBox();
            this.radio_repeatMonth = new System.Windows.Forms.RadioButton();
            this.checkedListBox_monthDays = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radio_NoRepeat
            // 
            this.radio_NoRepeat.AutoSize = true;
            this.radio_NoRepeat.Checked = true;
            this.radio_NoRepeat.Location = new System.Drawing.Point(14, 14);
            this.radio_NoRepeat.Name = "radio_NoRepeat";
            this.radio_NoRepeat.Size = new System.Drawing.Size(59, 16);
            this.radio_NoRepeat.TabIndex = 0;
            this.radio_NoRepeat.TabStop = true;
            this.radio_NoRepeat.Text = "不重复";
            this.radio_NoRepeat.UseVisualStyleBackColor = true;
            this.radio_NoRepeat.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // radio_RepeatWeek
            // 
            this.radio_RepeatWeek.AutoSize = true;
            this.radio_RepeatWeek.Location = new System.Drawing.Point(14, 40);
            this.radio_RepeatWeek.Name = "radio_RepeatWeek";
            this.radio_RepeatWeek.Size = new System.Drawing.Size(119, 16);
            this.radio_RepeatWeek.TabIndex = 1;
            this.radio_RepeatWeek.Text = "每周重复，星期：";
            this.radio_RepeatWeek.UseVisualStyleBackColor = true;
            this.radio_RepeatWeek.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // checkBox_sunday
            // 
            this.checkBox_sunday.AutoSize = true;
            this.checkBox_sunday.Location = new System.Drawing.Point(34, 64);
            this.checkBox_sunday.Name = "checkBox_sunday";
            this.checkBox_sunday.Size = new System.Drawing.Size(36, 16);
            this.checkBox_sunday.TabIndex = 3;
            this.checkBox_sunday.Text = "日";
            this.checkBox_sunday.UseVisualStyleBackColor = true;
            // 
            // checkBox_monday
            // 
            this.checkBox_monday.AutoSize = true;
            this.checkBox_monday.Location = new System.Drawing.Point(76, 64);
            this.checkBox_monday.Name = "checkBox_monday";
            this.checkBox_monday.Size = new System.Drawing.Size(36, 16);
            this.checkBox_monday.TabIndex = 4;
            this.checkBox_monday.Text = "一";
            this.checkBox_monday.UseVisualStyleBackColor = true;
            // 
            // checkBox_tuesday
            // 
            this.checkBox_tuesday.AutoSize = true;
            this.checkBox_tuesday.Location = new System.Drawing.Point(118, 64);
            this.checkBox_tuesday.Name = "checkBox_tuesday";
            this.checkBox_tuesday.Size = new System.Drawing.Size(36, 16);
            this.checkBox_tuesday.TabIndex = 5;
            this.checkBox_tuesday.Text = "二";
            this.checkBox_tuesday.UseVisualStyleBackColor = true;
            // 
            // checkBox_wednesday
            // 
            this.checkBox_wednesday.AutoSize = true;
            this.checkBox_wednesday.Location = new System.Drawing.Point(160, 64);
            this.checkBox_wednesday.Name = "checkBox_wednesday";
            this.checkBox_wednesday.Size = new System.Drawing.Size(36, 16);
            this.checkBox_wednesday.TabIndex = 6;
            this.checkBox_wednesday.Text = "三";
            this.checkBox_wednesday.UseVisualStyleBackColor = true;
            // 
            // checkBox_thursday
            // 
            this.checkBox_thursday.AutoSize = true;
            this.checkBox_thursday.Location = new System.Drawing.Point(202, 64);
            this.checkBox_thursday.Name = "checkBox_thursday";
            this.checkBox_thursday.Size = new System.Drawing.Size(36, 16);
            this.checkBox_thursday.TabIndex = 7;
            this.checkBox_thursday.Text = "四";
            this.checkBox_thursday.UseVisualStyleBackColor = true;
            // 
            // checkBox_friday
            // 
            this.checkBox_friday.AutoSize = true;
            this.checkBox_friday.Location = new System.Drawing.Point(244, 64);
            this.checkBox_friday.Name = "checkBox_friday";
            this.checkBox_friday.Size = new System.Drawing.Size(36, 16);
            this.checkBox_friday.TabIndex = 8;
            this.checkBox_friday.Text = "五";
            this.checkBox_friday.UseVisualStyleBackColor = true;
            // 
            // checkBox_saturday
            // 
            this.checkBox_saturday.AutoSize = true;
            this.checkBox_saturday.Location = new System.Drawing.Point(286, 64);
            this.checkBox_saturday.Name = "checkBox_saturday";
            this.checkBox_saturday.Size = new System.Drawing.Size(36, 16);
            this.checkBox_saturday.TabIndex = 9;
            this.checkBox_saturday.Text = "六";
            this.checkBox_saturday.UseVisualStyleBackColor = true;
            // 
            // radio_repeatMonth
            // 
            this.radio_repeatMonth.AutoSize = true;
            this.radio_repeatMonth.Location = new System.Drawing.Point(14, 92);
            this.radio_repeatMonth.Name = "radio_repeatMonth";
            this.radio_repeatMonth.Size = new System.Drawing.Size(119, 16);
            this.radio_repeatMonth.TabIndex = 10;
            this.radio_repeatMonth.Text = "每月重复，日期：";
            this.radio_repeatMonth.UseVisualStyleBackColor = true;
            this.radio_repeatMonth.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
            // 
            // checkedListBox_monthDays
            // 
            this.checkedListBox_monthDays.CheckOnClick = true;
            this.checkedListBox_monthDays.ColumnWidth = 40;
            this.checkedListBox_monthDays.FormattingEnabled = true;
            this.checkedListBox_monthDays.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
            this.checkedListBox_monthDays.Location = new System.Drawing.Point(34, 116);
            this.checkedListBox_monthDays.MultiColumn = true;
            this.checkedListBox_monthDays.Name = "checkedListBox_monthDays";
            this.checkedListBox_monthDays.Size = new System.Drawing.Size(300, 84);
            this.checkedListBox_monthDays.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(12, 214);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(197, 12);
            this.label1.TabIndex = 12;
            this.label1.Text = "注：系统只会安排本年度剩余的日期。";
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(178, 238);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 13;
            this.button_ok.Text = "确定";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(259, 238);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 14;
            this.button_cancel.Text = "取消";
            this.button_cancel.UseVisualStyleBackColor = true;
            // 
            // RepeatSettingForm
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(350, 275);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkedListBox_monthDays);
            this.Controls.Add(this.radio_repeatMonth);
            this.Controls.Add(this.checkBox_saturday);
            this.Controls.Add(this.checkBox_friday);
            this.Controls.Add(this.checkBox_thursday);
            this.Controls.Add(this.checkBox_wednesday);
            this.Controls.Add(this.checkBox_tuesday);
            this.Controls.Add(this.checkBox_monday);
            this.Controls.Add(this.checkBox_sunday);
            this.Controls.Add(this.radio_RepeatWeek);
            this.Controls.Add(this.radio_NoRepeat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RepeatSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "重复设置";
            this.Load += new System.EventHandler(this.RepeatSettingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.RadioButton radio_NoRepeat;
        public System.Windows.Forms.RadioButton radio_RepeatWeek;
        public System.Windows.Forms.RadioButton radio_repeatMonth;
        private System.Windows.Forms.CheckBox checkBox_sunday;
        private System.Windows.Forms.CheckBox checkBox_monday;
        private System.Windows.Forms.CheckBox checkBox_tuesday;
        private System.Windows.Forms.CheckBox checkBox_wednesday;
        private System.Windows.Forms.CheckBox checkBox_thursday;
        private System.Windows.Forms.CheckBox checkBox_friday;
        private System.Windows.Forms.CheckBox checkBox_saturday;
        private System.Windows.Forms.CheckedListBox checkedListBox_monthDays;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;
    }
}
