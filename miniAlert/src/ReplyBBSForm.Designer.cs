namespace miniAlert
{
    partial class ReplyBBSForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_subject = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_content = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_copyTo = new System.Windows.Forms.TextBox();
            this.button_selectCopyTo = new System.Windows.Forms.Button();
            this.label_status = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "主题：";
            // 
            // textBox_subject
            // 
            this.textBox_subject.Location = new System.Drawing.Point(53, 12);
            this.textBox_subject.Name = "textBox_subject";
            this.textBox_subject.Size = new System.Drawing.Size(419, 21);
            this.textBox_subject.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "内容：";
            // 
            // textBox_content
            // 
            this.textBox_content.AcceptsReturn = true;
            this.textBox_content.Location = new System.Drawing.Point(12, 60);
            this.textBox_content.Multiline = true;
            this.textBox_content.Name = "textBox_content";
            this.textBox_content.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_content.Size = new System.Drawing.Size(460, 180);
            this.textBox_content.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 254);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "抄送：";
            // 
            // textBox_copyTo
            // 
            this.textBox_copyTo.Location = new System.Drawing.Point(53, 251);
            this.textBox_copyTo.Name = "textBox_copyTo";
            this.textBox_copyTo.Size = new System.Drawing.Size(338, 21);
            this.textBox_copyTo.TabIndex = 5;
            // 
            // button_selectCopyTo
            // 
            this.button_selectCopyTo.Location = new System.Drawing.Point(397, 249);
            this.button_selectCopyTo.Name = "button_selectCopyTo";
            this.button_selectCopyTo.Size = new System.Drawing.Size(75, 23);
            this.button_selectCopyTo.TabIndex = 6;
            this.button_selectCopyTo.Text = "选择(&Y)";
            this.button_selectCopyTo.UseVisualStyleBackColor = true;
            this.button_selectCopyTo.Click += new System.EventHandler(this.button_selectCopyTo_Click);
            // 
            // label_status
            // 
            this.label_status.AutoSize = true;
            this.label_status.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_status.Location = new System.Drawing.Point(12, 285);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(41, 12);
            this.label_status.TabIndex = 7;
            this.label_status.Text = "label4";
            // 
            // button_ok
            // 
            this.button_ok.ForeColor = System.Drawing.Color.Red;
            this.button_ok.Location = new System.Drawing.Point(316, 280);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 23);
            this.button_ok.TabIndex = 8;
            this.button_ok.Text = "发送(&S)";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(397, 280);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 9;
            this.button_cancel.Text = "取消(&C)";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // ReplyBBSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.ClientSize = new System.Drawing.Size(484, 315);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.button_selectCopyTo);
            this.Controls.Add(this.textBox_copyTo);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_content);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_subject);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReplyBBSForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "论坛回复";
            this.Load += new System.EventHandler(this.ReplyBBSForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_subject;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_content;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBox_copyTo;
        private System.Windows.Forms.Button button_selectCopyTo;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;
    }
}
