namespace miniAlert
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class UpdateForm : Form
    {
        private IContainer components;
        private ListBox listBox1;
        private ProgressBar progressBar1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.listBox1 = new ListBox();
            base.SuspendLayout();
            this.progressBar1.Location = new Point(12, 13);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(0x175, 0x17);
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 0;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new Point(12, 0x2a);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(0x175, 0x70);
            this.listBox1.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x18d, 0xb2);
            base.Controls.Add(this.listBox1);
            base.Controls.Add(this.progressBar1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "UpdateForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "在线升级-晨光小秘书";
            base.Load += new EventHandler(this.UpdateForm_Load);
            base.ResumeLayout(false);
        }
    }
}
