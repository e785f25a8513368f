namespace miniAlert
{
    partial class MemoForm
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_sendTo = new System.Windows.Forms.TextBox();
            this.button_selectSendTo = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_copyTo = new System.Windows.Forms.TextBox();
            this.button_selectCopyTo = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_title = new System.Windows.Forms.TextBox();
            this.textBox_body = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.listBox_attachment = new System.Windows.Forms.ListBox();
            this.button_addAttachment = new System.Windows.Forms.Button();
            this.button_deleteAttachment = new System.Windows.Forms.Button();
            this.label_status = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button_cancelUpload = new System.Windows.Forms.Button();
            this.button_send = new System.Windows.Forms.Button();
            this.button_save = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.textBox_sendTo);
            this.panel1.Controls.Add(this.button_selectSendTo);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBox_copyTo);
            this.panel1.Controls.Add(this.button_selectCopyTo);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBox_title);
            this.panel1.Controls.Add(this.textBox_body);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.listBox_attachment);
            this.panel1.Controls.Add(this.button_addAttachment);
            this.panel1.Controls.Add(this.button_deleteAttachment);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(554, 400);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "收件人：";
            // 
            // textBox_sendTo
            // 
            this.textBox_sendTo.Location = new System.Drawing.Point(71, 12);
            this.textBox_sendTo.Name = "textBox_sendTo";
            this.textBox_sendTo.Size = new System.Drawing.Size(390, 21);
            this.textBox_sendTo.TabIndex = 1;
            // 
            // button_selectSendTo
            // 
            this.button_selectSendTo.Location = new System.Drawing.Point(467, 10);
            this.button_selectSendTo.Name = "button_selectSendTo";
            this.button_selectSendTo.Size = new System.Drawing.Size(75, 23);
            this.button_selectSendTo.TabIndex = 2;
            this.button_selectSendTo.Text = "选择(&T)";
            this.button_selectSendTo.UseVisualStyleBackColor = true;
            this.button_selectSendTo.Click += new System.EventHandler(this.button_selectSendTo_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "抄  送：";
            // 
            // textBox_copyTo
            // 
            this.textBox_copyTo.Location = new System.Drawing.Point(71, 41);
            this.textBox_copyTo.Name = "textBox_copyTo";
            this.textBox_copyTo.Size = new System.Drawing.Size(390, 21);
            this.textBox_copyTo.TabIndex = 4;
            // 
            // button_selectCopyTo
            // 
            this.button_selectCopyTo.Location = new System.Drawing.Point(467, 39);
            this.button_selectCopyTo.Name = "button_selectCopyTo";
            this.button_selectCopyTo.Size = new System.Drawing.Size(75, 23);
            this.button_selectCopyTo.TabIndex = 5;
            this.button_selectCopyTo.Text = "选择(&Y)";
            this.button_selectCopyTo.UseVisualStyleBackColor = true;
            this.button_selectCopyTo.Click += new System.EventHandler(this.button_selectCopyTo_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "主  题：";
            // 
            // textBox_title
            // 
            this.textBox_title.Location = new System.Drawing.Point(71, 70);
            this.textBox_title.Name = "textBox_title";
            this.textBox_title.Size = new System.Drawing.Size(471, 21);
            this.textBox_title.TabIndex = 7;
            // 
            // textBox_body
            // 
            this.textBox_body.AcceptsReturn = true;
            this.textBox_body.Location = new System.Drawing.Point(12, 99);
            this.textBox_body.Multiline = true;
            this.textBox_body.Name = "textBox_body";
            this.textBox_body.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_body.Size = new System.Drawing.Size(530, 228);
            this.textBox_body.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 338);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "附  件：";
            // 
            // listBox_attachment
            // 
            this.listBox_attachment.FormattingEnabled = true;
            this.listBox_attachment.HorizontalScrollbar = true;
            this.listBox_attachment.ItemHeight = 12;
            this.listBox_attachment.Location = new System.Drawing.Point(71, 335);
            this.listBox_attachment.Name = "listBox_attachment";
            this.listBox_attachment.Size = new System.Drawing.Size(390, 52);
            this.listBox_attachment.TabIndex = 10;
            // 
            // button_addAttachment
            // 
            this.button_addAttachment.Location = new System.Drawing.Point(467, 333);
            this.button_addAttachment.Name = "button_addAttachment";
            this.button_addAttachment.Size = new System.Drawing.Size(75, 23);
            this.button_addAttachment.TabIndex = 11;
            this.button_addAttachment.Text = "添加(&F)";
            this.button_addAttachment.UseVisualStyleBackColor = true;
            this.button_addAttachment.Click += new System.EventHandler(this.button_addAttachment_Click);
            // 
            // button_deleteAttachment
            // 
            this.button_deleteAttachment.Location = new System.Drawing.Point(467, 362);
            this.button_deleteAttachment.Name = "button_deleteAttachment";
            this.button_deleteAttachment.Size = new System.Drawing.Size(75, 23);
            this.button_deleteAttachment.TabIndex = 12;
            this.button_deleteAttachment.Text = "删除(&R)";
            this.button_deleteAttachment.UseVisualStyleBackColor = true;
            this.button_deleteAttachment.Click += new System.EventHandler(this.button_deleteAttachment_Click);
            // 
            // label_status
            // 
            this.label_status.AutoSize = true;
            this.label_status.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label_status.Location = new System.Drawing.Point(12, 404);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(41, 12);
            this.label_status.TabIndex = 1;
            this.label_status.Text = "label5";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 423);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(160, 18);
            this.progressBar1.TabIndex = 2;
            this.progressBar1.Visible = false;
            // 
            // button_cancelUpload
            // 
            this.button_cancelUpload.Location = new System.Drawing.Point(178, 420);
            this.button_cancelUpload.Name = "button_cancelUpload";
            this.button_cancelUpload.Size = new System.Drawing.Size(75, 23);
            this.button_cancelUpload.TabIndex = 3;
            this.button_cancelUpload.Text = "取消发送";
            this.button_cancelUpload.UseVisualStyleBackColor = true;
            this.button_cancelUpload.Visible = false;
            this.button_cancelUpload.Click += new System.EventHandler(this.button_cancelUpload_Click);
            // 
            // button_send
            // 
            this.button_send.ForeColor = System.Drawing.Color.Red;
            this.button_send.Location = new System.Drawing.Point(305, 420);
            this.button_send.Name = "button_send";
            this.button_send.Size = new System.Drawing.Size(75, 23);
            this.button_send.TabIndex = 4;
            this.button_send.Text = "发送(&S)";
            this.button_send.UseVisualStyleBackColor = true;
            this.button_send.Click += new System.EventHandler(this.button_send_Click);
            // 
            // button_save
            // 
            this.button_save.Location = new System.Drawing.Point(386, 420);
            this.button_save.Name = "button_save";
            this.button_save.Size = new System.Drawing.Size(75, 23);
            this.button_save.TabIndex = 5;
            this.button_save.Text = "暂存(&D)";
            this.button_save.UseVisualStyleBackColor = true;
            this.button_save.Click += new System.EventHandler(this.button_save_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(467, 420);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 23);
            this.button_cancel.TabIndex = 6;
            this.button_cancel.Text = "关闭(&C)";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            // 
            // MemoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(554, 455);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_save);
            this.Controls.Add(this.button_send);
            this.Controls.Add(this.button_cancelUpload);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MemoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "写邮件";
            this.Load += new System.EventHandler(this.MemoForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox textBox_sendTo;
        private System.Windows.Forms.Button button_selectSendTo;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox textBox_copyTo;
        private System.Windows.Forms.Button button_selectCopyTo;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox textBox_title;
        private System.Windows.Forms.TextBox textBox_body;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox listBox_attachment;
        private System.Windows.Forms.Button button_addAttachment;
        private System.Windows.Forms.Button button_deleteAttachment;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button_cancelUpload;
        private System.Windows.Forms.Button button_send;
        private System.Windows.Forms.Button button_save;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
