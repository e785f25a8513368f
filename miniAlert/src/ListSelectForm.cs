/*
 * Lets the user pick from items the caller put into listView1. On Load, items whose text is listed
 * in the comma-separated sSelected are checked, or in single mode selected. OK then stores the
 * checked texts joined by commas, or the one selected text, in sResult and sets DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace miniAlert
{
    /// <summary>
    /// 从调用者填好的 listView1 里选择。MultiSelect 为 true 时打勾多选，否则单选；
    /// sSelected（逗号分隔）预先选中，确定后 sResult 为选中的项（逗号分隔）。
    /// </summary>
    public partial class ListSelectForm : Form
    {
        public bool MultiSelect = false;
        public string sSelected = "";
        public string sResult = "";

        private CommonTools commonTools;

        public ListSelectForm()
        {
            commonTools = new CommonTools();
            InitializeComponent();
        }

        private void ListSelectForm_Load(object sender, EventArgs e)
        {
            // MultiSelect is read here, on Load, so a value the caller sets after construction
            // still takes effect.
            this.listView1.CheckBoxes = this.MultiSelect;
            if (this.MultiSelect)
            {
                this.label1.Text = "请选择（可多选）：";
            }

            // Matching is on the whole item text; an empty sSelected gives one empty entry.
            string[] sArr = this.sSelected.Split(',');
            foreach (ListViewItem lvItem in this.listView1.Items)
            {
                if (Array.IndexOf(sArr, lvItem.Text) != -1)
                {
                    if (this.MultiSelect)
                    {
                        lvItem.Checked = true;
                    }
                    else if (this.listView1.SelectedItems.Count == 0)
                    {
                        // In single mode only the first match is selected; later matches are
                        // skipped because SelectedItems is no longer empty.
                        lvItem.Selected = true;
                        lvItem.EnsureVisible();
                    }
                }
            }
        }

        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            if (!this.MultiSelect)
            {
                button_ok_Click(sender, e);
            }
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            string sText = "";

            if (this.MultiSelect)
            {
                foreach (ListViewItem lvItem in this.listView1.CheckedItems)
                {
                    sText += (sText == "" ? "" : ",") + lvItem.Text;
                }
            }
            else if (this.listView1.SelectedItems.Count > 0)
            {
                sText = this.listView1.SelectedItems[0].Text;
            }

            // If nothing is chosen, the dialog stays open with a prompt and sResult is left
            // unchanged.
            if (sText == "")
            {
                commonTools.msgbox("请选择一项。", "", "");
                return;
            }

            this.sResult = sText;
            this.DialogResult = DialogResult.OK;
        }
    }
}
