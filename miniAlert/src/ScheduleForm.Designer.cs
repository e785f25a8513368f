namespace miniAlert
{
    partial class ScheduleForm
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
            this.button_selectPerson = new System.Windows.Forms.Button();
            this.radio_typeElse = new System.Windows.Forms.RadioButton();
            this.textBox_relatePerson = new System.Windows.Forms.TextBox();
            this.radio_typeTodo = new System.Windows.Forms.RadioButton();
            this.button_ok = new System.Windows.Forms.Button();
            this.radio_typeMemo = new System.Windows.Forms.RadioButton();
            this.radio_typeMeeting = new System.Windows.Forms.RadioButton();
            this.checkBox_needAlert = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox_alertPopup = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.button_cancel = new System.Windows.Forms.Button();
            this.checkBox_alertSMS = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel_moreOption = new System.Windows.Forms.Panel();
            this.comboBox_preAlertType = new System.Windows.Forms.ComboBox();
            this.numericUpDown_preAlertTime = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBox_needStartTime = new System.Windows.Forms.CheckBox();
            this.EndTime = new System.Windows.Forms.DateTimePicker();
            this.StartTime = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label_status = new System.Windows.Forms.Label();
            this.label_periodic = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.textBox_appointmentTitle = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.panel_moreOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_preAlertTime)).BeginInit();
            this.SuspendLayout();
            // 
            // button_selectPerson
            // 
            this.button_selectPerson.Location = new System.Drawing.Point(414, 44);
            this.button_selectPerson.Name = "button_selectPerson";
            this.button_selectPerson.Size = new System.Drawing.Size(61, 23);
            this.button_selectPerson.TabIndex = 8;
            this.button_selectPerson.Text = "选择(&S)";
            this.button_selectPerson.UseVisualStyleBackColor = true;
            this.button_selectPerson.Click += new System.EventHandler(this.button_selectPerson_Click);
            // 
            // radio_typeElse
            // 
            this.radio_typeElse.AutoSize = true;
            this.radio_typeElse.Location = new System.Drawing.Point(239, 20);
            this.radio_typeElse.Name = "radio_typeElse";
            this.radio_typeElse.Size = new System.Drawing.Size(47, 16);
            this.radio_typeElse.TabIndex = 6;
            this.radio_typeElse.Text = "其他";
            this.radio_typeElse.UseVisualStyleBackColor = true;
            // 
            // textBox_relatePerson
            // 
            this.textBox_relatePerson.Location = new System.Drawing.Point(78, 46);
            this.textBox_relatePerson.Name = "textBox_relatePerson";
            this.textBox_relatePerson.Size = new System.Drawing.Size(330, 21);
            this.textBox_relatePerson.TabIndex = 7;
            // 
            // radio_typeTodo
            // 
            this.radio_typeTodo.AutoSize = true;
            this.radio_typeTodo.Location = new System.Drawing.Point(161, 20);
            this.radio_typeTodo.Name = "radio_typeTodo";
            this.radio_typeTodo.Size = new System.Drawing.Size(71, 16);
            this.radio_typeTodo.TabIndex = 5;
            this.radio_typeTodo.Text = "待办事宜";
            this.radio_typeTodo.UseVisualStyleBackColor = true;
            // 
            // button_ok
            // 
            this.button_ok.ForeColor = System.Drawing.Color.Red;
            this.button_ok.Location = new System.Drawing.Point(12, 247);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 17;
            this.button_ok.Text = "确认(&A)";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // radio_typeMemo
            // 
            this.radio_typeMemo.AutoSize = true;
            this.radio_typeMemo.Checked = true;
            this.radio_typeMemo.Location = new System.Drawing.Point(107, 20);
            this.radio_typeMemo.Name = "radio_typeMemo";
            this.radio_typeMemo.Size = new System.Drawing.Size(47, 16);
            this.radio_typeMemo.TabIndex = 4;
            this.radio_typeMemo.TabStop = true;
            this.radio_typeMemo.Text = "备忘";
            this.radio_typeMemo.UseVisualStyleBackColor = true;
            // 
            // radio_typeMeeting
            // 
            this.radio_typeMeeting.AutoSize = true;
            this.radio_typeMeeting.Location = new System.Drawing.Point(53, 20);
            this.radio_typeMeeting.Name = "radio_typeMeeting";
            this.radio_typeMeeting.Size = new System.Drawing.Size(47, 16);
            this.radio_typeMeeting.TabIndex = 3;
            this.radio_typeMeeting.Text = "会议";
            this.radio_typeMeeting.UseVisualStyleBackColor = true;
            // 
            // checkBox_needAlert
            // 
            this.checkBox_needAlert.AutoSize = true;
            this.checkBox_needAlert.Location = new System.Drawing.Point(9, 118);
            this.checkBox_needAlert.Name = "checkBox_needAlert";
            this.checkBox_needAlert.Size = new System.Drawing.Size(120, 16);
            this.checkBox_needAlert.TabIndex = 12;
            this.checkBox_needAlert.Text = "需要提醒，提前：";
            this.checkBox_needAlert.UseVisualStyleBackColor = true;
            this.checkBox_needAlert.CheckedChanged += new System.EventHandler(this.checkBox_needAlert_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(238, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 24;
            this.label1.Text = "所属日期：";
            // 
            // checkBox_alertPopup
            // 
            this.checkBox_alertPopup.AutoSize = true;
            this.checkBox_alertPopup.Checked = true;
            this.checkBox_alertPopup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_alertPopup.Location = new System.Drawing.Point(162, 7);
            this.checkBox_alertPopup.Name = "checkBox_alertPopup";
            this.checkBox_alertPopup.Size = new System.Drawing.Size(114, 16);
            this.checkBox_alertPopup.TabIndex = 15;
            this.checkBox_alertPopup.Text = "弹出窗口提醒(&P)";
            this.checkBox_alertPopup.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "相关人员：";
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(119, 247);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 18;
            this.button_cancel.Text = "取消(&C)";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // checkBox_alertSMS
            // 
            this.checkBox_alertSMS.AutoSize = true;
            this.checkBox_alertSMS.Checked = true;
            this.checkBox_alertSMS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_alertSMS.Location = new System.Drawing.Point(162, 27);
            this.checkBox_alertSMS.Name = "checkBox_alertSMS";
            this.checkBox_alertSMS.Size = new System.Drawing.Size(90, 16);
            this.checkBox_alertSMS.TabIndex = 16;
            this.checkBox_alertSMS.Text = "短信提醒(&M)";
            this.checkBox_alertSMS.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.panel_moreOption);
            this.groupBox1.Controls.Add(this.button_selectPerson);
            this.groupBox1.Controls.Add(this.radio_typeElse);
            this.groupBox1.Controls.Add(this.textBox_relatePerson);
            this.groupBox1.Controls.Add(this.radio_typeTodo);
            this.groupBox1.Controls.Add(this.radio_typeMemo);
            this.groupBox1.Controls.Add(this.radio_typeMeeting);
            this.groupBox1.Controls.Add(this.checkBox_needAlert);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.checkBox_needStartTime);
            this.groupBox1.Controls.Add(this.EndTime);
            this.groupBox1.Controls.Add(this.StartTime);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(14, 79);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(493, 162);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "高级选项";
            // 
            // panel_moreOption
            // 
            this.panel_moreOption.Controls.Add(this.numericUpDown_preAlertTime);
            this.panel_moreOption.Controls.Add(this.label8);
            this.panel_moreOption.Controls.Add(this.comboBox_preAlertType);
            this.panel_moreOption.Controls.Add(this.checkBox_alertSMS);
            this.panel_moreOption.Controls.Add(this.checkBox_alertPopup);
            this.panel_moreOption.Location = new System.Drawing.Point(131, 112);
            this.panel_moreOption.Name = "panel_moreOption";
            this.panel_moreOption.Size = new System.Drawing.Size(277, 47);
            this.panel_moreOption.TabIndex = 33;
            // 
            // comboBox_preAlertType
            // 
            this.comboBox_preAlertType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_preAlertType.FormattingEnabled = true;
            this.comboBox_preAlertType.Items.AddRange(new object[] {
            "分钟",
            "天"});
            this.comboBox_preAlertType.Location = new System.Drawing.Point(51, 3);
            this.comboBox_preAlertType.Name = "comboBox_preAlertType";
            this.comboBox_preAlertType.Size = new System.Drawing.Size(48, 20);
            this.comboBox_preAlertType.TabIndex = 14;
            // 
            // numericUpDown_preAlertTime
            // 
            this.numericUpDown_preAlertTime.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numericUpDown_preAlertTime.Location = new System.Drawing.Point(3, 3);
            this.numericUpDown_preAlertTime.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown_preAlertTime.Name = "numericUpDown_preAlertTime";
            this.numericUpDown_preAlertTime.Size = new System.Drawing.Size(42, 21);
            this.numericUpDown_preAlertTime.TabIndex = 13;
            this.numericUpDown_preAlertTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(102, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 32;
            this.label8.Text = "进行提醒";
            // 
            // checkBox_needStartTime
            // 
            this.checkBox_needStartTime.AutoSize = true;
            this.checkBox_needStartTime.Location = new System.Drawing.Point(9, 84);
            this.checkBox_needStartTime.Name = "checkBox_needStartTime";
            this.checkBox_needStartTime.Size = new System.Drawing.Size(72, 16);
            this.checkBox_needStartTime.TabIndex = 9;
            this.checkBox_needStartTime.Text = "指定时间";
            this.checkBox_needStartTime.UseVisualStyleBackColor = true;
            this.checkBox_needStartTime.CheckedChanged += new System.EventHandler(this.checkBox_needStartTime_CheckedChanged);
            // 
            // EndTime
            // 
            this.EndTime.CustomFormat = "HH:mm";
            this.EndTime.Enabled = false;
            this.EndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndTime.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.EndTime.Location = new System.Drawing.Point(192, 80);
            this.EndTime.Name = "EndTime";
            this.EndTime.ShowUpDown = true;
            this.EndTime.Size = new System.Drawing.Size(65, 21);
            this.EndTime.TabIndex = 11;
            // 
            // StartTime
            // 
            this.StartTime.CustomFormat = "HH:mm";
            this.StartTime.Enabled = false;
            this.StartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartTime.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.StartTime.Location = new System.Drawing.Point(102, 80);
            this.StartTime.Name = "StartTime";
            this.StartTime.ShowUpDown = true;
            this.StartTime.Size = new System.Drawing.Size(65, 21);
            this.StartTime.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(170, 85);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 27;
            this.label5.Text = "到";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(81, 85);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 28;
            this.label4.Text = "从";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 25;
            this.label3.Text = "类型：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 21;
            this.label2.Text = "内容：";
            // 
            // label_status
            // 
            this.label_status.AutoSize = true;
            this.label_status.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_status.Location = new System.Drawing.Point(230, 252);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(41, 12);
            this.label_status.TabIndex = 26;
            this.label_status.Text = "label7";
            // 
            // label_periodic
            // 
            this.label_periodic.AutoSize = true;
            this.label_periodic.ForeColor = System.Drawing.Color.Red;
            this.label_periodic.Location = new System.Drawing.Point(12, 60);
            this.label_periodic.Name = "label_periodic";
            this.label_periodic.Size = new System.Drawing.Size(41, 12);
            this.label_periodic.TabIndex = 28;
            this.label_periodic.Text = "label7";
            this.label_periodic.Visible = false;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(307, 12);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(200, 21);
            this.dateTimePicker1.TabIndex = 1;
            // 
            // textBox_appointmentTitle
            // 
            this.textBox_appointmentTitle.Location = new System.Drawing.Point(14, 36);
            this.textBox_appointmentTitle.Name = "textBox_appointmentTitle";
            this.textBox_appointmentTitle.Size = new System.Drawing.Size(493, 21);
            this.textBox_appointmentTitle.TabIndex = 2;
            // 
            // ScheduleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 283);
            this.Controls.Add(this.textBox_appointmentTitle);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label_periodic);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "日程/备忘";
            this.Load += new System.EventHandler(this.ScheduleForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel_moreOption.ResumeLayout(false);
            this.panel_moreOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_preAlertTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button button_selectPerson;
        private System.Windows.Forms.RadioButton radio_typeElse;
        private System.Windows.Forms.TextBox textBox_relatePerson;
        private System.Windows.Forms.RadioButton radio_typeTodo;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.RadioButton radio_typeMemo;
        private System.Windows.Forms.RadioButton radio_typeMeeting;
        private System.Windows.Forms.CheckBox checkBox_needAlert;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox_alertPopup;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.CheckBox checkBox_alertSMS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBox_preAlertType;
        private System.Windows.Forms.NumericUpDown numericUpDown_preAlertTime;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBox_needStartTime;
        private System.Windows.Forms.DateTimePicker EndTime;
        private System.Windows.Forms.DateTimePicker StartTime;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.Label label_periodic;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.TextBox textBox_appointmentTitle;
        private System.Windows.Forms.Panel panel_moreOption;
    }
}
