namespace miniAlert
{
    partial class ChatForm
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
            this.components = new System.ComponentModel.Container();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.BTNSendMsg = new System.Windows.Forms.Button();
            this.button_close = new System.Windows.Forms.Button();
            this.button_quickReply = new System.Windows.Forms.Button();
            this.label_sendKey = new System.Windows.Forms.Label();
            this.contextMenu_quickReply = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BackColor = System.Drawing.Color.White;
            this.richTextBox1.Location = new System.Drawing.Point(8, 8);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(444, 230);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.TabStop = false;
            this.richTextBox1.Text = "";
            // 
            // textBox2
            // 
            this.textBox2.AcceptsReturn = true;
            this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox2.Location = new System.Drawing.Point(8, 276);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size(444, 80);
            this.textBox2.TabIndex = 1;
            this.textBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyDown);
            // 
            // BTNSendMsg
            // 
            this.BTNSendMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BTNSendMsg.Location = new System.Drawing.Point(365, 364);
            this.BTNSendMsg.Name = "BTNSendMsg";
            this.BTNSendMsg.Size = new System.Drawing.Size(87, 27);
            this.BTNSendMsg.TabIndex = 2;
            this.BTNSendMsg.Text = "发送(&S)";
            this.BTNSendMsg.UseVisualStyleBackColor = true;
            this.BTNSendMsg.Click += new System.EventHandler(this.BTNSendMsg_Click);
            // 
            // button_close
            // 
            this.button_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_close.Location = new System.Drawing.Point(272, 364);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(87, 27);
            this.button_close.TabIndex = 3;
            this.button_close.Text = "关闭(&C)";
            this.button_close.UseVisualStyleBackColor = true;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            // 
            // button_quickReply
            // 
            this.button_quickReply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_quickReply.Location = new System.Drawing.Point(8, 244);
            this.button_quickReply.Name = "button_quickReply";
            this.button_quickReply.Size = new System.Drawing.Size(87, 27);
            this.button_quickReply.TabIndex = 4;
            this.button_quickReply.Text = "快捷回复";
            this.button_quickReply.UseVisualStyleBackColor = true;
            this.button_quickReply.Click += new System.EventHandler(this.button_quickReply_Click);
            // 
            // label_sendKey
            // 
            this.label_sendKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_sendKey.AutoSize = true;
            this.label_sendKey.ForeColor = System.Drawing.Color.Gray;
            this.label_sendKey.Location = new System.Drawing.Point(104, 251);
            this.label_sendKey.Name = "label_sendKey";
            this.label_sendKey.Size = new System.Drawing.Size(119, 14);
            this.label_sendKey.TabIndex = 5;
            this.label_sendKey.Text = "按 Ctrl+Enter 发送";
            // 
            // contextMenu_quickReply
            // 
            this.contextMenu_quickReply.Name = "contextMenu_quickReply";
            this.contextMenu_quickReply.Size = new System.Drawing.Size(61, 4);
            // 
            // ChatForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 399);
            this.Controls.Add(this.label_sendKey);
            this.Controls.Add(this.button_quickReply);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.BTNSendMsg);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.richTextBox1);
            this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MinimumSize = new System.Drawing.Size(360, 320);
            this.Name = "ChatForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "交谈";
            this.Activated += new System.EventHandler(this.ChatForm_Activated);
            this.Deactivate += new System.EventHandler(this.ChatForm_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ChatForm_FormClosed);
            this.Shown += new System.EventHandler(this.ChatForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.RichTextBox richTextBox1;
        public System.Windows.Forms.TextBox textBox2;
        public System.Windows.Forms.Button BTNSendMsg;
        private System.Windows.Forms.Button button_close;
        private System.Windows.Forms.Button button_quickReply;
        private System.Windows.Forms.Label label_sendKey;
        private System.Windows.Forms.ContextMenuStrip contextMenu_quickReply;
    }
}
