/*
 * Builds a stacked list of notification rows inside a scrolling panel, with one child panel for
 * each addItem call. The running offset iTop places each row directly under the previous one, so
 * rows must be added in display order; nothing here resets it. Each title link carries its type
 * and path in its Tag. Clicking the link builds a full address from Form1's server names and login
 * state and passes it to Form1.openUrl. The public timer closes the window on its first tick (the
 * designer sets the interval to ten seconds), and the close button also closes it.
 */
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

namespace miniAlert
{
    /// <summary>
    /// 新待办、新邮件、新通知的提醒窗口。refresh 逐条 addItem，再用 ShowWindow 显示在屏幕右下角。
    /// </summary>
    public partial class AlertForm3 : Form
    {
        public int iNewMailCount = 0;
        public int iNewTodoCount = 0;
        public int iNewTongzhiCount = 0;

        /// <summary>
        /// Y offset, in unscrolled panel coordinates, where the next row starts. It grows by each
        /// added row's height.
        /// </summary>
        private int iTop = 0;

        public AlertForm3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 提醒窗口显示时不抢焦点（和 refresh 里 ShowWindow(..., 4) 一样）。
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// 加入一条提醒。
        /// type: todo / mail / tongzhi；title: 标题；url: 文档地址；
        /// sFrom: 发送人；sTime: 时间；extra: 邮件的附加信息（可为空）；operation: mail / bbs / dianping。
        /// 每条的高度和 refresh 计算窗口高度时一致：待办 78，邮件和通知 62，带附加信息的邮件 128。
        /// </summary>
        public void addItem(string type, string title, string url, string sFrom, string sTime, string extra, string operation)
        {
            int iHeight;
            string sType;
            Color typeColor;

            if (type == "todo")
            {
                iHeight = 78;
                sType = "[待办]";
                typeColor = Color.Red;
            }
            else if (type == "mail")
            {
                // A mail with extra text is 128 high instead of 62 to leave room for the extra
                // label. operation changes only the tag word, not the height or colour.
                iHeight = (extra == "") ? 62 : 128;
                if (operation == "bbs")
                    sType = "[论坛]";
                else if (operation == "dianping")
                    sType = "[点评]";
                else
                    sType = "[邮件]";
                typeColor = Color.Blue;
            }
            else
            {
                iHeight = 62;
                sType = "[通知]";
                typeColor = Color.DarkGreen;
            }

            // Rows are narrowed by one scrollbar width so they still fit once the panel starts
            // scrolling vertically.
            int iWidth = this.panel_items.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            int iTitleHeight = iHeight - 40;
            if (iTitleHeight > 38)
                iTitleHeight = 38;

            Panel panel_item = new Panel();
            // Adding AutoScrollPosition.Y (zero, or negative once scrolled) converts the
            // unscrolled offset into current client coordinates. For example, iTop 140 with the
            // panel scrolled down 60 places the row at 80.
            panel_item.Location = new Point(0, this.iTop + this.panel_items.AutoScrollPosition.Y);
            panel_item.Size = new Size(iWidth, iHeight);

            Label label_type = new Label();
            label_type.AutoSize = true;
            label_type.ForeColor = typeColor;
            label_type.Location = new Point(4, 6);
            label_type.Text = sType;

            LinkLabel link_title = new LinkLabel();
            link_title.AutoSize = false;
            link_title.Location = new Point(50, 6);
            link_title.Size = new Size(iWidth - 54, iTitleHeight);
            link_title.Text = title;
            link_title.Tag = new string[] { type, url };
            link_title.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link_title_LinkClicked);

            Label label_info = new Label();
            label_info.AutoSize = false;
            label_info.ForeColor = Color.DimGray;
            // The info line sits 2 px below the title, so its top is 30 under a 22-high title and
            // 46 under a 38-high one.
            label_info.Location = new Point(50, 6 + iTitleHeight + 2);
            label_info.Size = new Size(iWidth - 54, 16);
            // When the sender is empty, only the time is shown.
            label_info.Text = (sFrom != "") ? sFrom + "  " + sTime : sTime;

            panel_item.Controls.Add(label_type);
            panel_item.Controls.Add(link_title);
            panel_item.Controls.Add(label_info);

            if (extra != "")
            {
                Label label_extra = new Label();
                label_extra.AutoSize = false;
                // The extra text fills the rest of the row. With height 128, the info label spans
                // 46 to 62, so the extra starts at 64 and is 128-62-6 = 60 high, leaving 6 px
                // above the divider.
                label_extra.Location = new Point(50, label_info.Bottom + 2);
                label_extra.Size = new Size(iWidth - 54, iHeight - label_info.Bottom - 6);
                label_extra.Text = extra;
                panel_item.Controls.Add(label_extra);
            }

            Label label_line = new Label();
            label_line.BackColor = Color.LightGray;
            // A one-pixel grey divider on the row's last pixel line separates it from the next
            // row.
            label_line.Location = new Point(0, iHeight - 1);
            label_line.Size = new Size(iWidth, 1);
            panel_item.Controls.Add(label_line);

            this.panel_items.Controls.Add(panel_item);
            // Advances the offset so the next row starts directly under this one.
            this.iTop += iHeight;
        }

        /// <summary>
        /// 打开提醒的文档：和主窗口列表里双击一样，未经域验证时经服务器的登录页转向。
        /// </summary>
        private void link_title_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel link = (LinkLabel)sender;
            // Tag holds {type, url} exactly as addItem stored it.
            string[] sTag = (string[])link.Tag;
            string type = sTag[0];
            string url = sTag[1];
            string u = "";
            int i;

            // An empty path or the error marker text opens nothing.
            if (url == "" || url == "错误")
            {
                return;
            }

            if (type == "mail")
            {
                // Mail paths may carry a suffix after '|'; only the part before it is used, so
                // 'a/b|x' becomes 'a/b'.
                i = url.IndexOf("|");
                if (i != -1)
                {
                    url = url.Substring(0, i);
                }
                // Mail addresses are built on the mail server name, and every other type on the
                // main server name.
                if (!Form1.g_adAuthendicated)
                {
                    u = Form1.getLoginUrl(Form1.g_mailServerName, url);
                }
                else
                {
                    u = Form1.g_mailServerName + url;
                }
            }
            else
            {
                if (!Form1.g_adAuthendicated)
                {
                    u = Form1.getLoginUrl(Form1.g_serverName, url);
                }
                else
                {
                    u = Form1.g_serverName + url;
                }
            }

            // The link is marked visited before the address is opened.
            link.LinkVisited = true;
            Form1.openUrl(u);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is disabled first so it cannot tick again while the form closes.
            this.timer1.Enabled = false;
            this.Close();
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
