namespace miniAlert
{
    partial class WinQSettingForm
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radio_ctrlEnterKey = new System.Windows.Forms.RadioButton();
            this.radio_enterKey = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox_quickReply = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label_seconds = new System.Windows.Forms.Label();
            this.numericUpDown_autoClose = new System.Windows.Forms.NumericUpDown();
            this.checkBox_autoClose = new System.Windows.Forms.CheckBox();
            this.button_sound2 = new System.Windows.Forms.Button();
            this.textBox_sound2 = new System.Windows.Forms.TextBox();
            this.checkBox_sound2 = new System.Windows.Forms.CheckBox();
            this.button_sound1 = new System.Windows.Forms.Button();
            this.textBox_sound1 = new System.Windows.Forms.TextBox();
            this.checkBox_sound1 = new System.Windows.Forms.CheckBox();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_autoClose)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radio_ctrlEnterKey);
            this.groupBox1.Controls.Add(this.radio_enterKey);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(396, 58);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "发送消息快捷键";
            // 
            // radio_ctrlEnterKey
            // 
            this.radio_ctrlEnterKey.AutoSize = true;
            this.radio_ctrlEnterKey.Location = new System.Drawing.Point(190, 24);
            this.radio_ctrlEnterKey.Name = "radio_ctrlEnterKey";
            this.radio_ctrlEnterKey.Size = new System.Drawing.Size(186, 18);
            this.radio_ctrlEnterKey.TabIndex = 1;
            this.radio_ctrlEnterKey.TabStop = true;
            this.radio_ctrlEnterKey.Text = "按 Ctrl+Enter 键发送";
            this.radio_ctrlEnterKey.UseVisualStyleBackColor = true;
            // 
            // radio_enterKey
            // 
            this.radio_enterKey.AutoSize = true;
            this.radio_enterKey.Location = new System.Drawing.Point(14, 24);
            this.radio_enterKey.Name = "radio_enterKey";
            this.radio_enterKey.Size = new System.Drawing.Size(144, 18);
            this.radio_enterKey.TabIndex = 0;
            this.radio_enterKey.TabStop = true;
            this.radio_enterKey.Text = "按 Enter 键发送";
            this.radio_enterKey.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox_quickReply);
            this.groupBox2.Location = new System.Drawing.Point(12, 78);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(396, 140);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "快捷回复（每行一条）";
            // 
            // textBox_quickReply
            // 
            this.textBox_quickReply.AcceptsReturn = true;
            this.textBox_quickReply.Location = new System.Drawing.Point(12, 22);
            this.textBox_quickReply.Multiline = true;
            this.textBox_quickReply.Name = "textBox_quickReply";
            this.textBox_quickReply.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_quickReply.Size = new System.Drawing.Size(372, 106);
            this.textBox_quickReply.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label_seconds);
            this.groupBox3.Controls.Add(this.numericUpDown_autoClose);
            this.groupBox3.Controls.Add(this.checkBox_autoClose);
            this.groupBox3.Controls.Add(this.button_sound2);
            this.groupBox3.Controls.Add(this.textBox_sound2);
            this.groupBox3.Controls.Add(this.checkBox_sound2);
            this.groupBox3.Controls.Add(this.button_sound1);
            this.groupBox3.Controls.Add(this.textBox_sound1);
            this.groupBox3.Controls.Add(this.checkBox_sound1);
            this.groupBox3.Location = new System.Drawing.Point(12, 226);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(396, 176);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "提醒";
            // 
            // label_seconds
            // 
            this.label_seconds.AutoSize = true;
            this.label_seconds.Location = new System.Drawing.Point(290, 145);
            this.label_seconds.Name = "label_seconds";
            this.label_seconds.Size = new System.Drawing.Size(21, 14);
            this.label_seconds.TabIndex = 8;
            this.label_seconds.Text = "秒";
            // 
            // numericUpDown_autoClose
            // 
            this.numericUpDown_autoClose.Location = new System.Drawing.Point(220, 141);
            this.numericUpDown_autoClose.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.numericUpDown_autoClose.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown_autoClose.Name = "numericUpDown_autoClose";
            this.numericUpDown_autoClose.Size = new System.Drawing.Size(64, 23);
            this.numericUpDown_autoClose.TabIndex = 7;
            this.numericUpDown_autoClose.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // checkBox_autoClose
            // 
            this.checkBox_autoClose.AutoSize = true;
            this.checkBox_autoClose.Location = new System.Drawing.Point(14, 144);
            this.checkBox_autoClose.Name = "checkBox_autoClose";
            this.checkBox_autoClose.Size = new System.Drawing.Size(198, 18);
            this.checkBox_autoClose.TabIndex = 6;
            this.checkBox_autoClose.Text = "提醒窗口自动关闭，时间";
            this.checkBox_autoClose.UseVisualStyleBackColor = true;
            this.checkBox_autoClose.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // button_sound2
            // 
            this.button_sound2.Location = new System.Drawing.Point(308, 103);
            this.button_sound2.Name = "button_sound2";
            this.button_sound2.Size = new System.Drawing.Size(76, 25);
            this.button_sound2.TabIndex = 5;
            this.button_sound2.Text = "浏览...";
            this.button_sound2.UseVisualStyleBackColor = true;
            this.button_sound2.Click += new System.EventHandler(this.button_sound2_Click);
            // 
            // textBox_sound2
            // 
            this.textBox_sound2.Location = new System.Drawing.Point(14, 104);
            this.textBox_sound2.Name = "textBox_sound2";
            this.textBox_sound2.Size = new System.Drawing.Size(288, 23);
            this.textBox_sound2.TabIndex = 4;
            // 
            // checkBox_sound2
            // 
            this.checkBox_sound2.AutoSize = true;
            this.checkBox_sound2.Location = new System.Drawing.Point(14, 80);
            this.checkBox_sound2.Name = "checkBox_sound2";
            this.checkBox_sound2.Size = new System.Drawing.Size(110, 18);
            this.checkBox_sound2.TabIndex = 3;
            this.checkBox_sound2.Text = "日程提醒声音";
            this.checkBox_sound2.UseVisualStyleBackColor = true;
            this.checkBox_sound2.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // button_sound1
            // 
            this.button_sound1.Location = new System.Drawing.Point(308, 47);
            this.button_sound1.Name = "button_sound1";
            this.button_sound1.Size = new System.Drawing.Size(76, 25);
            this.button_sound1.TabIndex = 2;
            this.button_sound1.Text = "浏览...";
            this.button_sound1.UseVisualStyleBackColor = true;
            this.button_sound1.Click += new System.EventHandler(this.button_sound1_Click);
            // 
            // textBox_sound1
            // 
            this.textBox_sound1.Location = new System.Drawing.Point(14, 48);
            this.textBox_sound1.Name = "textBox_sound1";
            this.textBox_sound1.Size = new System.Drawing.Size(288, 23);
            this.textBox_sound1.TabIndex = 1;
            // 
            // checkBox_sound1
            // 
            this.checkBox_sound1.AutoSize = true;
            this.checkBox_sound1.Location = new System.Drawing.Point(14, 24);
            this.checkBox_sound1.Name = "checkBox_sound1";
            this.checkBox_sound1.Size = new System.Drawing.Size(124, 18);
            this.checkBox_sound1.TabIndex = 0;
            this.checkBox_sound1.Text = "新事项提醒声音";
            this.checkBox_sound1.UseVisualStyleBackColor = true;
            this.checkBox_sound1.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(228, 412);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(87, 27);
            this.button_ok.TabIndex = 3;
            this.button_ok.Text = "确定";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(321, 412);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(87, 27);
            this.button_cancel.TabIndex = 4;
            this.button_cancel.Text = "取消";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "声音文件(*.wav)|*.wav|所有文件(*.*)|*.*";
            this.openFileDialog1.Title = "选择声音文件";
            // 
            // WinQSettingForm
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(420, 451);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WinQSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WinQ 设置";
            this.Load += new System.EventHandler(this.WinQSettingForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_autoClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radio_ctrlEnterKey;
        private System.Windows.Forms.RadioButton radio_enterKey;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBox_quickReply;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label_seconds;
        private System.Windows.Forms.NumericUpDown numericUpDown_autoClose;
        private System.Windows.Forms.CheckBox checkBox_autoClose;
        private System.Windows.Forms.Button button_sound2;
        private System.Windows.Forms.TextBox textBox_sound2;
        private System.Windows.Forms.CheckBox checkBox_sound2;
        private System.Windows.Forms.Button button_sound1;
        private System.Windows.Forms.TextBox textBox_sound1;
        private System.Windows.Forms.CheckBox checkBox_sound1;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
