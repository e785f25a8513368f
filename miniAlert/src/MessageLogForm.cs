/*
 * Shows message log files as read-only rich text. The caller fills the public listView1. When the
 * form is shown, the last item is selected, which loads that file through SelectedIndexChanged.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace miniAlert
{
    public partial class MessageLogForm : Form
    {
        public MessageLogForm()
        {
            InitializeComponent();
        }

        //显示选中的消息记录文件
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection clears; the previously shown file then stays
            // displayed.
            if (this.listView1.SelectedItems.Count <= 0)
            {
                return;
            }
            // Path.GetFileName keeps only the name, so the file is always read from msglog under
            // g_mainPath, whatever path the item text holds.
            string sFileName = Form1.g_mainPath + "\\msglog\\" + Path.GetFileName(this.listView1.SelectedItems[0].Text);
            try
            {
                this.richTextBox1.LoadFile(sFileName, RichTextBoxStreamType.RichText);
                this.label_fileName.Text = this.listView1.SelectedItems[0].Text;
            }
            catch (Exception ex)
            {
                // On a load failure the old text is cleared and the label shows the error.
                this.richTextBox1.Clear();
                this.label_fileName.Text = "无法打开消息记录：" + ex.Message;
            }
        }

        private void MessageLogForm_Shown(object sender, EventArgs e)
        {
            if (this.listView1.Items.Count > 0)
            {
                this.listView1.Items[this.listView1.Items.Count - 1].Selected = true;
                this.listView1.Items[this.listView1.Items.Count - 1].EnsureVisible();
            }
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
