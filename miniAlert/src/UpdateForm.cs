/*
 * Downloads every non-empty entry after the first line of sFileList into an autoupdate folder
 * under Form1.g_mainPath, then closes with OK. Load queues the work with BeginInvoke, so it runs
 * on the UI thread after Load returns. sFileList must be set before the form loads.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GarvoTec;

namespace miniAlert
{
    public partial class UpdateForm : Form
    {
        public CommonTools tools;
        public string sFileList;
        public delegate void downloadNewFileDelegate();
        public UpdateForm()
        {
            tools = new CommonTools();
            InitializeComponent();
        }

        private void UpdateForm_Load(object sender, EventArgs e)
        {
            BeginInvoke(new downloadNewFileDelegate(downloadNewFile));
        }
        private void downloadNewFile()
        {
            string localaddress =Form1.g_mainPath + "\\autoupdate";
            string name="";
            string filename="";
            if (!Directory.Exists(localaddress))
            {
                Directory.CreateDirectory(localaddress);
            }
            HttpTool h = new HttpTool();
            
            // Index 0 is skipped, and empty lines such as one left by a trailing newline are
            // ignored.
            string[] files = sFileList.Split('\n');
            for (int i = 1; i < files.Length; i++)
            {
                if (files[i] != "")
                {
                    name = tools.GetFileName(files[i]);
                    filename = localaddress + "\\" + name;
                    listBox1.Items.Add("正在下载：" + name);
                    // The listed path is appended to the server name, while the local copy is
                    // named by GetFileName.
                    h.DownloadFile(Form1.g_serverName + files[i], filename,name, Form1.g_userName, Form1.getUserPassword(), progressBar1, false);
                }
            }
            tools.msgbox("下载完成，按确定开始更新","","info");
            // Setting DialogResult closes a modally shown form and returns OK to its caller.
            DialogResult = DialogResult.OK;
        }
    }
}
