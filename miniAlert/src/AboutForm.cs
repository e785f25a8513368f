/*
 * An About dialog whose version label is filled in when the form loads.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace miniAlert
{
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            // Reads the version resource of the running executable and shows its FileVersion after
            // the fixed label prefix.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            this.label_version.Text = "版本：" + info.FileVersion;
        }
    }
}
