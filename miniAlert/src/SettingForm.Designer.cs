namespace miniAlert
{
    partial class SettingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label_status = new System.Windows.Forms.Label();
            this.comboBox_server = new System.Windows.Forms.ComboBox();
            this.comboBox_mailServer = new System.Windows.Forms.ComboBox();
            this.label_password = new System.Windows.Forms.Label();
            this.textBox_password = new System.Windows.Forms.TextBox();
            this.comboBox_userName = new System.Windows.Forms.ComboBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.ADUserName = new System.Windows.Forms.Label();
            this.checkBox＿dandiandenglu = new System.Windows.Forms.CheckBox();
            this.label_lannotec = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "服务器地址";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(281, 201);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "更新周期";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 98);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 14);
            this.label5.TabIndex = 0;
            this.label5.Text = "登录帐户名";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(350, 197);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(48, 23);
            this.numericUpDown1.TabIndex = 26;
            this.numericUpDown1.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(404, 199);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 14);
            this.label6.TabIndex = 0;
            this.label6.Text = "分钟";
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(16, 195);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(87, 27);
            this.button_ok.TabIndex = 22;
            this.button_ok.Text = "登录";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Location = new System.Drawing.Point(162, 195);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(87, 27);
            this.button_cancel.TabIndex = 24;
            this.button_cancel.Text = "退出";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 14);
            this.label4.TabIndex = 0;
            this.label4.Text = "邮件服务器地址";
            // 
            // label_status
            // 
            this.label_status.AutoSize = true;
            this.label_status.ForeColor = System.Drawing.Color.DimGray;
            this.label_status.Location = new System.Drawing.Point(14, 226);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(0, 14);
            this.label_status.TabIndex = 9;
            // 
            // comboBox_server
            // 
            this.comboBox_server.FormattingEnabled = true;
            this.comboBox_server.Location = new System.Drawing.Point(125, 20);
            this.comboBox_server.Name = "comboBox_server";
            this.comboBox_server.Size = new System.Drawing.Size(268, 22);
            this.comboBox_server.TabIndex = 1;
            this.comboBox_server.SelectedIndexChanged += new System.EventHandler(this.comboBox_server_SelectedIndexChanged);
            this.comboBox_server.Leave += new System.EventHandler(this.comboBox_server_Leave);
            // 
            // comboBox_mailServer
            // 
            this.comboBox_mailServer.FormattingEnabled = true;
            this.comboBox_mailServer.Location = new System.Drawing.Point(125, 57);
            this.comboBox_mailServer.Name = "comboBox_mailServer";
            this.comboBox_mailServer.Size = new System.Drawing.Size(268, 22);
            this.comboBox_mailServer.TabIndex = 5;
            this.comboBox_mailServer.SelectedIndexChanged += new System.EventHandler(this.comboBox_mailServer_SelectedIndexChanged);
            this.comboBox_mailServer.Leave += new System.EventHandler(this.comboBox_mailServer_Leave);
            // 
            // label_password
            // 
            this.label_password.AutoSize = true;
            this.label_password.Location = new System.Drawing.Point(14, 135);
            this.label_password.Name = "label_password";
            this.label_password.Size = new System.Drawing.Size(35, 14);
            this.label_password.TabIndex = 0;
            this.label_password.Text = "密码";
            // 
            // textBox_password
            // 
            this.textBox_password.Location = new System.Drawing.Point(125, 130);
            this.textBox_password.Name = "textBox_password";
            this.textBox_password.PasswordChar = '*';
            this.textBox_password.Size = new System.Drawing.Size(124, 23);
            this.textBox_password.TabIndex = 16;
            // 
            // comboBox_userName
            // 
            this.comboBox_userName.FormattingEnabled = true;
            this.comboBox_userName.Location = new System.Drawing.Point(125, 94);
            this.comboBox_userName.Name = "comboBox_userName";
            this.comboBox_userName.Size = new System.Drawing.Size(124, 22);
            this.comboBox_userName.TabIndex = 12;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabel1.Location = new System.Drawing.Point(332, 233);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(107, 12);
            this.linkLabel1.TabIndex = 31;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Powered by 伟峰OA";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked_1);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(263, 134);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(152, 18);
            this.checkBox1.TabIndex = 17;
            this.checkBox1.Text = "保存密码、自动登录";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // ADUserName
            // 
            this.ADUserName.AutoSize = true;
            this.ADUserName.Location = new System.Drawing.Point(124, 98);
            this.ADUserName.Name = "ADUserName";
            this.ADUserName.Size = new System.Drawing.Size(91, 14);
            this.ADUserName.TabIndex = 33;
            this.ADUserName.Text = "[ADUserName]";
            this.ADUserName.Visible = false;
            // 
            // checkBox＿dandiandenglu
            // 
            this.checkBox＿dandiandenglu.AutoSize = true;
            this.checkBox＿dandiandenglu.ForeColor = System.Drawing.Color.MediumBlue;
            this.checkBox＿dandiandenglu.Location = new System.Drawing.Point(17, 167);
            this.checkBox＿dandiandenglu.Name = "checkBox＿dandiandenglu";
            this.checkBox＿dandiandenglu.Size = new System.Drawing.Size(278, 18);
            this.checkBox＿dandiandenglu.TabIndex = 20;
            this.checkBox＿dandiandenglu.Text = "单点登录模式(需设置好ＡＤ域集成验证)";
            this.checkBox＿dandiandenglu.UseVisualStyleBackColor = true;
            this.checkBox＿dandiandenglu.Visible = false;
            this.checkBox＿dandiandenglu.CheckedChanged += new System.EventHandler(this.checkBox＿dandiandenglu_CheckedChanged);
            // 
            // label_lannotec
            // 
            this.label_lannotec.AutoSize = true;
            this.label_lannotec.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_lannotec.ForeColor = System.Drawing.Color.Red;
            this.label_lannotec.Location = new System.Drawing.Point(14, 231);
            this.label_lannotec.Name = "label_lannotec";
            this.label_lannotec.Size = new System.Drawing.Size(247, 14);
            this.label_lannotec.TabIndex = 34;
            this.label_lannotec.Text = "注：小秘书只能在公司内部网络使用";
            this.label_lannotec.Visible = false;
            // 
            // SettingForm
            // 
            this.AcceptButton = this.button_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(451, 254);
            this.Controls.Add(this.label_lannotec);
            this.Controls.Add(this.checkBox＿dandiandenglu);
            this.Controls.Add(this.ADUserName);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.comboBox_userName);
            this.Controls.Add(this.textBox_password);
            this.Controls.Add(this.comboBox_mailServer);
            this.Controls.Add(this.comboBox_server);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.label_password);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "伟峰小秘书 系统登录";
            this.Load += new System.EventHandler(this.SettingForm_Load);
            this.Shown += new System.EventHandler(this.SettingForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.ComboBox comboBox_server;
        private System.Windows.Forms.ComboBox comboBox_mailServer;
        private System.Windows.Forms.Label label_password;
        private System.Windows.Forms.TextBox textBox_password;
        private System.Windows.Forms.ComboBox comboBox_userName;
        private System.Windows.Forms.LinkLabel linkLabel1;
        public System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label ADUserName;
        private System.Windows.Forms.CheckBox checkBox＿dandiandenglu;
        private System.Windows.Forms.Label label_lannotec;
        public System.Windows.Forms.Button button_cancel;
    }
}
