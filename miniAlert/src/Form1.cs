/*
 * Main window of a desktop alert client, driven by static settings that must be filled in before
 * the form is built. The constructor already reads g_serverName, and Form1_Load later uses
 * g_userName and g_interval. Form1_Load prepares folders under the program directory, sets form
 * defaults and starts timer1, whose ticks call refresh. Init turns the g_functions, g_extendMenu
 * and g_createList strings into tabs and menu items, reads WinQ.xml for sounds, alert-window
 * timing and recent contacts, and, when enabled, creates a WinQ client. WinQ events reach the form
 * through BeginInvoke or handlers that edit listView_adRecent under recentContactLock. jiami and
 * jiemi convert the stored password to and from a string of digits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Media;
using System.Drawing.Imaging;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Reflection;

namespace miniAlert
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Upper bound used when trimming listView_adRecent before a new contact is inserted at the
        /// top. Because trimming happens before the insert, the list can hold one more entry than
        /// this value.
        /// </summary>
        const int maxRecentCount = 20;
        
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SHCreateShortcut(string shortcut, string target);
        [DllImport("user32.dll")]
        public static extern bool FlashWindow(IntPtr hwnd, bool bInvert);
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindowEx(IntPtr hParent, IntPtr hChildAfter, IntPtr pClassName, string title);

        /// <summary>
        /// Static, so it is shared by every Form1 instance; the constructor resets it to null.
        /// </summary>
        public static AlertData[] alertData = null;
        public XmlDocument xmlSchedule = null;
        public CommonTools commonTools;
        public GarvoTec.HttpTool http;
        public WindowsIdentity id;


       

        private int iWinQLoginRetry = 0;
        /// <summary>
        /// Delegate wrapping UpdateProgressBar. It is created in Form1_Load and stays null until
        /// that runs.
        /// </summary>
        public UpdateProgressBarDelegate pUpdateProgressBar;
        /// <summary>
        /// Sets the upload progress bar directly, so it must run on the UI thread. A value outside
        /// the bar's Minimum..Maximum range makes ProgressBar throw ArgumentOutOfRangeException.
        /// </summary>
        public void UpdateProgressBar(int p)
        {
            this.progress_uploadFile.Value = p;
        }
        #region public static values
        /// <summary>
        /// Directory of the executing assembly, set in Form1_Load. The per-user, Avatar and
        /// AddressBook folders and WinQ.xml are all built from it, so Init must not run before
        /// Form1_Load.
        /// </summary>
        public static string g_mainPath;
        public static string g_userName, g_userName2, g_userDepartment, g_userCurrentDepartment, g_mailFileName, g_mailBodyField, g_fileBodyField;
        public static string g_configFileName, g_serverName, g_mailServerName, g_password, g_signature, g_functions, g_createList, g_companyPath;
        public static string g_sound1, g_sound2, g_recentContact, g_activeDirectoryServer;        
        /// <summary>
        /// '§'-separated list of "caption|url" entries that Init turns into tray and main-menu
        /// items; the empty default yields no items.
        /// </summary>
        public static string g_extendMenu = "";
        /// <summary>
        /// Overwritten by the constructor and again by Init from WinQ.xml; 0 is what the
        /// non-matching server branch and a disabled setting store.
        /// </summary>
        public static int g_autoCloseAlertWindowTime;
        public static bool g_adAuthendicated=false;
        /// <summary>
        /// Polling period in minutes: Form1_Load multiplies it by 60 * 1000 for timer1. A value of
        /// 5 gives 300000 ms, while 0 would be rejected by Timer.Interval, which must be positive.
        /// </summary>
        public static int g_interval;
        /// <summary>
        /// Fallback for g_autoCloseAlertWindowTime, used by the constructor for one server domain
        /// and by Init when the WinQ.xml value fails to parse.
        /// </summary>
        public int defaultCloseAlertWindowTime = 60;
        /// <summary>
        /// g_fChecking is the static busy flag that timer1_Tick sets around refresh, so a tick that
        /// arrives while it is set skips the check.
        /// </summary>
        public static bool g_fAutoLogin, g_fChecking;
        public string g_sAlertHTML = "";
        public int g_iCounter;

        public static int g_iMailCount = 0;
        public static int g_iTodoCount = 0;


        public DateTime g_currentDateTime = System.DateTime.Now;
        public DateTime g_lastCheckTime = System.DateTime.Now;        

        #endregion

        public bool ScheduleInitialized;
        public StreamWriter g_sw;
        public bool g_Updating;
        public bool g_fListed;     //列表已经取过一次：之后出现的项目都算新的，即使原来的列表是空的
        public XmlDocument g_addressXmlDoc;
        public Sunisoft.IrisSkin.SkinEngine skinEngine;
        /// <summary>
        /// Null unless Init found "WinQ" in g_functions; it is static, so all code reaches the
        /// current client through Form1.
        /// </summary>
        public static WinQ m_winQ;
        public static object onlineUserLock = new object();
        /// <summary>
        /// Serialises edits of listView_adRecent between the recent-contact loading in Init and
        /// WinQ_OnRecentContactChange.
        /// </summary>
        object recentContactLock = new object();

        #region controls
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menu_showMainForm;
        private System.Windows.Forms.ToolStripMenuItem menu_exit;
        private System.Windows.Forms.ToolStripMenuItem menu_openSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem menu_about;
        private System.Windows.Forms.ToolStripMenuItem menu_refresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer timer_alert;
        private System.Windows.Forms.ContextMenuStrip contextMenu_richeng;
        private System.Windows.Forms.ToolStripMenuItem menu_setAppointmentDone;
        private System.Windows.Forms.ToolStripMenuItem menu_deleteAppointment;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menuabout2;
        private System.Windows.Forms.ToolStripMenuItem menu_copyText;
        private System.Windows.Forms.ToolStripMenuItem menu_createMemo;
        private System.Windows.Forms.ContextMenuStrip contextMenu_person;
        private System.Windows.Forms.ToolStripMenuItem menu_sendMailToPerson;
        private System.Windows.Forms.ToolStripMenuItem menu_viewPersonDetail;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem menu_about3;
        private System.Windows.Forms.ContextMenuStrip contextMenu_reply;
        private System.Windows.Forms.ToolStripMenuItem menu_replyExtraIdea;
        private System.Windows.Forms.ToolStripMenuItem menu_replyMail;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem menu_about4;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem menu_toMail;
        private System.Windows.Forms.ContextMenuStrip contextMenu_CreateNewDoc;
        private System.Windows.Forms.ToolStripMenuItem menu_createNewMail;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem menu_about5;
        private System.Windows.Forms.ToolStripMenuItem menu_deleteMailDoc;
        private System.Windows.Forms.ToolStripMenuItem menu_copyPersonData;
        private System.Windows.Forms.ToolStripMenuItem menu_openSavedMail;
        private System.Windows.Forms.ToolStripMenuItem menu_replyTopic;
        private System.Windows.Forms.ToolStripMenuItem menu_checkUpdate;
        private System.Windows.Forms.Timer timer_autoUpdate;
        private System.Windows.Forms.ToolStripMenuItem menu_replyDianping;
        public System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ToolStripMenuItem menu_createNewCommand;
        private System.Windows.Forms.ContextMenuStrip CreateNewCommandMenu;
        private System.Windows.Forms.TabPage tabPage_netdisk;
        private System.Windows.Forms.Button button_cancelUpload;
        private System.Windows.Forms.Label label_dragfile;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label_uploadStatus;
        private System.Windows.Forms.Panel panel_uploadFile;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button button_uploadFileSearch;
        private System.Windows.Forms.TextBox textBox_uploadFileSearch;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button button_setCategory;
        private System.Windows.Forms.Button button_refreshMyFile;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton radio_promptForTitle;
        private System.Windows.Forms.RadioButton radio_autoTitle;
        private System.Windows.Forms.ComboBox comboBox_uploadFileType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button_uploadFile;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ProgressBar progress_uploadFile;
        private System.Windows.Forms.TabPage tabPage_addbook;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TabPage tabPage_schedule;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.LinkLabel linkLabel_repeatSetting;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton radio_typeElse;
        private System.Windows.Forms.RadioButton radio_typeTodo;
        private System.Windows.Forms.RadioButton radio_typeMemo;
        private System.Windows.Forms.RadioButton radio_typeMeeting;
        private System.Windows.Forms.CheckBox checkBox_needAlert;
        private System.Windows.Forms.CheckBox checkBox_alertPopup;
        private System.Windows.Forms.CheckBox checkBox_alertSMS;
        private System.Windows.Forms.ComboBox comboBox_preAlertType;
        private System.Windows.Forms.NumericUpDown numericUpDown_preAlertTime;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBox_needStartTime;
        private System.Windows.Forms.DateTimePicker EndTime;
        private System.Windows.Forms.DateTimePicker StartTime;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_calendarType2;
        private System.Windows.Forms.TextBox textBox_relatePerson;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBox_moreOption;
        private System.Windows.Forms.TextBox textBox_appointmentTitle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MonthCalendar monthCalendar1;
        private System.Windows.Forms.Label label_scheduleTip;
        private System.Windows.Forms.TabPage tabPage_mail;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.TabPage tabPage_todo;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.TabPage tabPage_tongzhi;
        private System.Windows.Forms.ListView listView_tongzhi;
        private System.Windows.Forms.ColumnHeader head_tongzhi_time;
        private System.Windows.Forms.ColumnHeader head_type;
        private System.Windows.Forms.ColumnHeader head_tongzhi_title;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ToolStripMenuItem menu_im;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem menu_loginWinQ;
        private System.Windows.Forms.Timer Timer_AutoLoginWinQ;
        private System.Windows.Forms.ToolStripMenuItem menu_winQSetting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ContextMenuStrip CreateNewCommandMenu2;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage_ad;
        public System.Windows.Forms.ListView listView_ad;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.TabPage tabPage_online;
        private System.Windows.Forms.TabPage tabPage_recent;
        public System.Windows.Forms.ListView listView_adOnline;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        public System.Windows.Forms.ListView listView_adRecent;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.Label label_noconnect;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ListView listView_richeng;
        private System.Windows.Forms.ColumnHeader ch_text;
        private System.Windows.Forms.ToolStripMenuItem ViewMessageLogMenu;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripDropDownButton createNew;
        private System.Windows.Forms.ToolStripDropDownButton mainMenu;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripMenuItem menu_login;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_openHome;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_loginWinQ;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_setting;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_relogin;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_checkUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripLabel winQLabel;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_exit;
        private System.Windows.Forms.ToolStripLabel label_WinQStatus;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.SplitContainer splitContainer1;
        #endregion

        public Form1()
        {
            // Clears the shared statics so a new form starts with no WinQ client; Init creates one
            // later if the feature is enabled.
            Form1.m_winQ=null;
            Form1.alertData=null;

            this.xmlSchedule=null;
            this.ScheduleInitialized = false;            
            this.commonTools = new CommonTools();

            this.http = new GarvoTec.HttpTool();
            this.id = WindowsIdentity.GetCurrent();

            // g_serverName must already be set: ToLower on null throws here, before
            // InitializeComponent runs. Servers in the matched domain get the 60 default; all
            // others start with 0.
            if (g_serverName.ToLower().IndexOf("lannotec.com") != -1)
            {
                g_autoCloseAlertWindowTime = this.defaultCloseAlertWindowTime;
            }
            else
            {
                g_autoCloseAlertWindowTime = 0;
            }
            InitializeComponent();

            
        }

        #region WinQ
        /// <summary>
        /// Called by WinQ; BeginInvoke queues HandleWinQStateChange on the form's UI thread and
        /// returns at once.
        /// </summary>
        private void WinQ_StateChange(object sender, WinQEventArgs e)
        {
            try
            {
               // BeginInvoke throws if the window handle does not exist yet or is gone. The catch
               // discards that and any other exception, so such a state change is simply lost.
               this.BeginInvoke(new MyWinQStateChangeDelegate(HandleWinQStateChange),
                    new object[] { e.UserState });
            }
            catch (Exception ex)
            {
                _ = ex.Message;
                
            }
        }
        /// <summary>
        /// Queues three calls that run on the UI thread in this order: redraw listView_ad, then
        /// listView_adRecent, then GetAllOnlineUser.
        /// </summary>
        private void WinQ_OnlineUserChange(object sender, WinQEventArgs e)
        {
      
            
           this.BeginInvoke(new UpdateOnlineUserDisplayDelegate(UpdateOnlineUserDisplay),
                    new object[] { listView_ad });

           this.BeginInvoke(new UpdateOnlineUserDisplayDelegate(UpdateOnlineUserDisplay),
                    new object[] { listView_adRecent });

            this.BeginInvoke(new GetAllOnlineUserDelegate(GetAllOnlineUser));
        }
        #endregion
  
        #region All Kind of Fuctions
        private void Form1_Load(object sender, EventArgs e)
        {
            // Anyone except the listed account names, on a server outside the matched domain, is
            // logged in through loginHome before the rest of the setup runs.
            if (g_userName != "renvono" && g_userName != "admin"
                && g_userName != "oaadmin" && g_userName != "admindc" && g_serverName.ToLower().IndexOf("lannotec.com") == -1)
            {//如果不是超级用户   而且不是quasano的域  要先登录
                loginHome();
            }

            this.pUpdateProgressBar = new UpdateProgressBarDelegate(UpdateProgressBar);
            DateTime dt = System.DateTime.Now;
            // Default appointment window is 08:00 to 18:00 of the current day.
            this.StartTime.Value = new System.DateTime(dt.Year, dt.Month, dt.Day, 8, 0, 0);
            this.EndTime.Value = new System.DateTime(dt.Year, dt.Month, dt.Day, 18, 0, 0);
            this.numericUpDown_preAlertTime.Value = 5;
            this.comboBox_preAlertType.SelectedIndex = 0;
            this.label_uploadStatus.Text = "";
            
            // Pre-alert options begin disabled, and a start time is required by default.
            this.numericUpDown_preAlertTime.Enabled = false;            
            this.comboBox_preAlertType.Enabled = false;
            this.checkBox_alertSMS.Enabled = false;
            this.checkBox_alertPopup.Enabled = false;
            this.checkBox_needStartTime.Checked = true;

            // Column indexes are hard-coded against the designer layout; a ListView with fewer
            // columns throws ArgumentOutOfRangeException here.
            this.listView1.Columns[0].Width = 98;
            this.listView1.Columns[2].Width = 68;
            this.listView1.Columns[3].Width = 68;
            this.listView1.Columns[4].Width = 270;

            this.listView2.Columns[0].Width = 126;
            this.listView2.Columns[1].Width = 92;
            this.listView2.Columns[2].Width = 468;
            this.listView_tongzhi.Columns[1].Width = 78;
            this.listView_tongzhi.Columns[2].Width = 500;
            g_iCounter = 0;//用于free内存需要

            this.notifyIcon1.Visible = true;
            Assembly ThisApp = Assembly.GetExecutingAssembly();

            // Path.GetDirectoryName of the assembly location gives the folder of the executable;
            // every later path appends to it with backslashes.
            Form1.g_mainPath = Path.GetDirectoryName(ThisApp.Location); 

            // Creates a per-user folder named after g_userName if it is missing. CreateDirectory
            // would also succeed on an existing folder, so the Exists check only avoids a
            // redundant call.
            if (!Directory.Exists(Form1.g_mainPath + "\\" + g_userName))
            {
                Directory.CreateDirectory(Form1.g_mainPath + "\\" + g_userName);
            }

            g_fAutoLogin = true;
            if (!Directory.Exists(Form1.g_mainPath + "\\Avatar"))
            {
                Directory.CreateDirectory(Form1.g_mainPath + "\\Avatar");
            }
            if (!Directory.Exists(Form1.g_mainPath + "\\AddressBook"))
            {
                Directory.CreateDirectory(Form1.g_mainPath + "\\AddressBook");
            }
            // The address book is fetched here only when the file is missing; Init calls
            // DownloadAddressBook again unconditionally.
            if (!File.Exists(Form1.g_mainPath + "\\AddressBook\\通讯录.xml"))
            {
                DownloadAddressBook();
            }
            

            // The timer is started only after the folders exist, so the first refresh finds them
            // in place.
            this.timer1.Interval = g_interval * 60 * 1000;
            this.timer1.Enabled = true;

            SetTitle();
        }
        /// <summary>
        /// Rebuilds icons, feature tabs, extension menus, the create-new menu and recent contacts
        /// from the static settings, then connects WinQ if enabled. Menu items from an earlier run
        /// are removed by name first, so running Init again does not duplicate them.
        /// </summary>
        private void Init()
        {
            // The same server-name test as the constructor picks between two built-in icons for
            // both the tray and the window.
            if (g_serverName.ToLower().IndexOf("lannotec.com") != -1)
            {
                this.notifyIcon1.Icon = miniAlert.Properties.Resources.quasano;
                this.Icon = miniAlert.Properties.Resources.quasano;
            }
            else
            {
                this.notifyIcon1.Icon = miniAlert.Properties.Resources.ico274;
                this.Icon = miniAlert.Properties.Resources.ico274;
            }
            // Each feature key toggles its tab: a missing key removes the page, and a present key
            // re-adds it only if absent. The checks are plain substring searches, so a key counts
            // as present wherever its letters appear in g_functions. Any exception, including a
            // null g_functions, leaves the remaining tabs unchanged.
            try
            {
                if (g_functions.IndexOf("netdisk") == -1)
                {
                    tabControl1.TabPages.Remove(tabPage_netdisk);
                }
                else if (!tabControl1.TabPages.Contains(tabPage_netdisk))
                {
                    tabControl1.TabPages.Insert(0, tabPage_netdisk);
                }

                if (g_functions.IndexOf("ad") == -1)
                {
                    tabControl1.TabPages.Remove(tabPage_addbook);
                    // The search label and text box in the toolbar belong to the address-book
                    // feature and follow its visibility.
                    toolStripLabel3.Visible = false;
                    toolStripTextBox1.Visible = false;
                }
                else if (!tabControl1.TabPages.Contains(tabPage_addbook))
                {
                    tabControl1.TabPages.Insert(0,tabPage_addbook);
                    toolStripLabel3.Visible = true;
                    toolStripTextBox1.Visible = true;                    
                }

                if (g_functions.IndexOf("schedule") == -1)
                {
                    tabControl1.TabPages.Remove(tabPage_schedule);
                }
                else if (!tabControl1.TabPages.Contains(tabPage_schedule))
                {
                    tabControl1.TabPages.Insert(0,tabPage_schedule);
                }

                if (g_functions.IndexOf("mail") == -1)
                {
                    tabControl1.TabPages.Remove(tabPage_mail);
                }
                else if (!tabControl1.TabPages.Contains(tabPage_mail))
                {
                    tabControl1.TabPages.Add(tabPage_mail);
                }

                if (g_functions.IndexOf("todo") == -1)
                {
                    tabControl1.TabPages.Remove(tabPage_todo);
                }
                else if (!tabControl1.TabPages.Contains(tabPage_todo))
                {
                    tabControl1.TabPages.Add(tabPage_todo);
                }

                if (g_functions.IndexOf("tongzhi") == -1)
                {
                    tabControl1.TabPages.Remove(tabPage_tongzhi);
                }
                else if (!tabControl1.TabPages.Contains(tabPage_tongzhi))
                {
                    tabControl1.TabPages.Insert(0,tabPage_tongzhi);
                }
            }
            catch (Exception ex2)
            {
                string s = ex2.Message;
                
            }
            // Both contact lists are emptied so the recent list can be reloaded from WinQ.xml
            // below without duplicates.
            this.listView_adOnline.Items.Clear();            

            this.listView_adRecent.Items.Clear();


            DownloadAddressBook();
            InitAddressBook();
            InitWinQSetting();
            GetNewCommand();

            int i;
            // Walks backwards so RemoveAt does not shift items that have not been checked yet.
            for (i = contextMenuStrip1.Items.Count-1; i >= 0; i--)
            {
                if (contextMenuStrip1.Items[i].Name == "ExtendMenu")
                {
                    contextMenuStrip1.Items.RemoveAt(i);
                }
            }

            string[] arr;
            // Each entry is split into a caption by commonTools.Left and a URL by
            // commonTools.Right around '|'. Entries where either part is empty are skipped.
            arr = g_extendMenu.Split('§');
            string sCaption="";
            string sOpenUrl="";
            
            for(i=0;i<arr.Length;i++)
            {
                sCaption = commonTools.Left(arr[i], "|");
                sOpenUrl = commonTools.Right(arr[i], "|");
                if (sCaption != "" && sOpenUrl != "")
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(sCaption, null, new EventHandler(this.handleOpenUrlCommand));
                    item.Tag = sOpenUrl;
                    item.Name = "ExtendMenu";
                    // Every item goes to index 1, so items appear in reverse order after the first
                    // menu entry. For "A|x§B|y", A is inserted at 1, then B pushes it down, giving
                    // first entry, B, A.
                    contextMenuStrip1.Items.Insert(1, item);
                }
            }


            for (i = mainMenu.DropDownItems.Count - 1; i >= 0; i--)
            {
                if (mainMenu.DropDownItems[i].Name == "ExtendMenu")
                {
                    mainMenu.DropDownItems.RemoveAt(i);
                }
            }
            

            // Same parsing and reverse-order insertion at index 1 for the main drop-down menu; the
            // Tag holds the URL that handleOpenUrlCommand opens.
            for (i = 0; i < arr.Length; i++)
            {
                sCaption = commonTools.Left(arr[i], "|");
                sOpenUrl = commonTools.Right(arr[i], "|");
                if (sCaption != "" && sOpenUrl != "")
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(sCaption, null, new EventHandler(this.handleOpenUrlCommand));
                    item.Tag = sOpenUrl;
                    item.Name = "ExtendMenu";
                    mainMenu.DropDownItems.Insert(1, item);
                }
            }

            for (i = contextMenu_CreateNewDoc.Items.Count - 1; i >= 0; i--)
            {
                if (contextMenu_CreateNewDoc.Items[i].Name == "CreateNewDoc")
                {
                    contextMenu_CreateNewDoc.Items.RemoveAt(i);
                }
            }
            // g_createList must not be null; unlike the tab toggling, this split has no
            // surrounding catch.
            arr = g_createList.Split('§');
            for (i = 0; i < arr.Length; i++)
            {
                sCaption = commonTools.Left(arr[i], "|");
                sOpenUrl = commonTools.Right(arr[i], "|");
                if (sCaption != "" && sOpenUrl != "")
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(sCaption, null, new EventHandler(this.menu_handleCreateNewDoc));
                    item.Tag = sOpenUrl;
                    item.Name = "CreateNewDoc";
                    // Each item goes just before toolStripSeparator8. That index grows with each
                    // insert, so these items keep the order of g_createList.
                    contextMenu_CreateNewDoc.Items.Insert(contextMenu_CreateNewDoc.Items.IndexOf(toolStripSeparator8), item);
                }
            }

            //display recent contact
            string fileName = g_mainPath + "\\WinQ.xml";
            if (File.Exists(fileName))
            {
                XmlDocument xmlDocument = null;
                XmlNode node = null;
                try
                {
                    xmlDocument = new XmlDocument();
                    xmlDocument.Load(fileName);

                    // Each sound node is used only when its first attribute is "1"; otherwise the
                    // sound is cleared. A missing node keeps the previous value. A node with no
                    // attributes throws, and the outer catch then skips the rest of the file,
                    // including recent contacts.
                    node = xmlDocument.SelectSingleNode("/WinQ/Sound1");
                    if(node!=null)
                    {
                        if (node.Attributes[0].InnerText == "1")
                        {
                            Form1.g_sound1 = node.InnerText;
                        }
                        else
                        {
                            Form1.g_sound1 = "";
                        }
                    }
                    node = xmlDocument.SelectSingleNode("/WinQ/Sound2");
                    if (node != null)
                    {
                        if (node.Attributes[0].InnerText == "1")
                        {
                            Form1.g_sound2 = node.InnerText;
                        }
                        else
                        {
                            Form1.g_sound2 = "";
                        }
                    }

                    
                    // When enabled, values below 5 are multiplied by 60 and others are kept: 3
                    // becomes 180, 10 stays 10. A parse failure, including one on a missing
                    // attribute, falls back to defaultCloseAlertWindowTime.
                    node = xmlDocument.SelectSingleNode("/WinQ/AutoCloseAlertWindowTime");
                    if (node != null)
                    {
                        try
                        {
                            if (node.Attributes[0].InnerText == "1")
                            {
                                Form1.g_autoCloseAlertWindowTime = int.Parse(node.InnerText);
                                if (Form1.g_autoCloseAlertWindowTime < 5)
                                {
                                    Form1.g_autoCloseAlertWindowTime *= 60;
                                }
                            }
                            else
                            {
                                Form1.g_autoCloseAlertWindowTime = 0;
                            }
                        }
                        catch (Exception ex1)
                        {
                            string s=ex1.Message;
                            Form1.g_autoCloseAlertWindowTime = this.defaultCloseAlertWindowTime;
                        }
                    }

                    // Recent contacts are stored per server, selected by a server attribute
                    // matching the lower-cased g_serverName, as a comma-separated list.
                    node = xmlDocument.SelectSingleNode("/WinQ/RecentContact[@server='" + Form1.g_serverName.ToLower() + "']");

                    if (node != null && node.InnerText!="")
                    {
                        lock (recentContactLock)
                        {
                            string[] arr1;
                            arr1 = node.InnerText.Split(',');
                            int k;
                            for (k = 0; k < arr1.Length; k++)
                            {
                                // Only contacts for which GetPersonInfoFromAddressBook returns
                                // exactly four '|'-separated fields are shown. The four fields
                                // fill the item text and three subitems, in file order.
                                string personInfo = GetPersonInfoFromAddressBook(arr1[k]);
                                string[] str = personInfo.Split('|');
                                if (str.Length == 4)
                                {
                                    ListViewItem item = new ListViewItem(str[0]);
                                    item.SubItems.Add(str[1]);
                                    item.SubItems.Add(str[2]);
                                    item.SubItems.Add(str[3]);
                                    listView_adRecent.Items.Add(item);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex2)
                {
                    string s=ex2.Message;
                }
            }

            // Case-sensitive test for "WinQ" in g_functions; its result decides between creating a
            // client and removing the online and recent tabs.
            if (g_functions.IndexOf("WinQ") != -1)
            {
                this.label_WinQStatus.Visible = true;
                this.winQLabel.Visible = true;
                
                // The client is built from g_userName2 rather than g_userName.
                m_winQ = new WinQ(this,g_userName2, g_serverName, 2000);

                // Handlers are attached before Login, so events raised during login are already
                // delivered to this form.
                m_winQ.WinQStateChange += new EventHandler<WinQEventArgs>(WinQ_StateChange);
                m_winQ.WinQOnlineUserChange += new EventHandler<WinQEventArgs>(WinQ_OnlineUserChange);
                m_winQ.RecentContactChange += new EventHandler<RecentContactChangeEventArgs>(WinQ_OnRecentContactChange);
                
                m_winQ.Login();
            }
            else
            {
                m_winQ = null;
                this.label_WinQStatus.Visible = false;
                this.winQLabel.Visible = false;
                tabControl2.TabPages.Remove(this.tabPage_online);
                tabControl2.TabPages.Remove(this.tabPage_recent);
            }
        }
        /// <summary>
        /// Moves a contact to the top of the recent list, or adds it there, under
        /// recentContactLock. A contact with no address-book entry (empty string) is ignored.
        /// </summary>
        private void WinQ_OnRecentContactChange(object sender, RecentContactChangeEventArgs e)
        {
            lock (recentContactLock)
            {
                string s = GetPersonInfoFromAddressBook(e.NewPerson);
                if (s != "")
                {

                    ListViewItem item = commonTools.ListViewFindItemExact(this.listView_adRecent, e.NewPerson);
                    if (item != null)
                    {
                        // An existing entry is removed here and re-added at index 0 below, which
                        // moves it to the front without duplication.
                        item.Remove();
                    }
                    else
                    {
                        if (maxRecentCount > 0)//把多余的recent contact移除
                        {
                            if (this.listView_adRecent.Items.Count > maxRecentCount)
                            {
                                // Removes the item at index maxRecentCount until the count is at
                                // most 20; 22 items become 20, and the insert below makes 21.
                                while (this.listView_adRecent.Items.Count > maxRecentCount)
                                {
                                    this.listView_adRecent.Items[maxRecentCount].Remove();
                                }
                            }
                        }
                    }
                    string[] str = s.Split('|');
                    // If the address-book record does not split into four fields, nothing is
                    // inserted, so an existing entry removed above is dropped from the list.
                    if (str.Length == 4)
                    {
                        item = new ListViewItem(str[0]);
                        item.SubItems.Add(str[1]);
                        item.SubItems.Add(str[2]);
                        item.SubItems.Add(str[3]);

                        this.listView_adRecent.Items.Insert(0, item);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens a modal PeihedanForm with the URL stored in the menu item's Tag and its caption as
        /// the flow name. ShowDialog blocks until it closes, then the form is disposed.
        /// </summary>
        private void menu_handleCreateNewDoc(object sender, EventArgs e)
        {
            PeihedanForm pc =new PeihedanForm();

            pc.g_sUrl = ((ToolStripMenuItem)sender).Tag.ToString();
            pc.g_sFlowName = ((ToolStripMenuItem)sender).Text;
            pc.ShowDialog();
            pc.Dispose();
        }


        /// <summary>
        /// The Tag "memo" (any case) opens the memo form in the user's mail file; any other Tag is
        /// a path on g_serverName. Users without AD authentication get the URL wrapped by
        /// getLoginUrl.
        /// </summary>
        private void handleCreateNewCommand(object sender, EventArgs e)
        {
            string url = ((ToolStripMenuItem)sender).Tag.ToString();

            if (url.ToLower() == "memo")
            {
                // The server name is URL-encoded and the whole string is decoded before use. The
                // name comes back unchanged, but percent escapes in the rest are decoded too: a
                // Tag of "/a%20b" is opened as "/a b".
                url = HttpUtility.UrlEncode(Form1.g_mailServerName) + Form1.g_mailFileName + "/Memo?OpenForm";
            }
            else
            {
                url = HttpUtility.UrlEncode(Form1.g_serverName) + url;
            }
            if (g_adAuthendicated)
            {
                openUrl(HttpUtility.UrlDecode(url));
            }
            else
            {
                openUrl(getLoginUrl(g_serverName, HttpUtility.UrlDecode(url)));
            }
        }

        /// <summary>
        /// A Tag starting with '/' is a path on g_serverName, wrapped by getLoginUrl when the user
        /// is not AD-authenticated; any other Tag is opened as given. The Tag is never empty here,
        /// because Init skips entries with an empty URL.
        /// </summary>
        private void handleOpenUrlCommand(object sender, EventArgs e)
        {
            string url = ((ToolStripMenuItem)sender).Tag.ToString();
            if (url[0] == '/')
            {
                if (g_adAuthendicated)
                {
                    openUrl(g_serverName + url);
                }
                else
                {
                    openUrl(getLoginUrl(g_serverName, url));
                }
            }
            else
            {
                openUrl(url);
            }
        }

        /// <summary>
        /// The static g_fChecking flag skips a tick while a check is in progress. refresh runs
        /// synchronously; if it throws, the flag stays set and later ticks do no checking.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!g_fChecking)
            {
                toolStripStatusLabel1.Text = "正在连接服务器...";
                g_fChecking = true;
                
                refresh(true);

                g_fChecking = false;
                toolStripStatusLabel1.Text = "";
            }
        }

        #region encrypt and decrypt
        /// <summary>
        /// Returns the plain password by decoding g_password with jiemi.
        /// </summary>
        public static string getUserPassword()
        {
            return jiemi(g_password);
        }
        /// <summary>
        /// Reverses jiami: the input holds 4-digit sums followed by 3-digit offsets, 7 digits per
        /// byte. Each byte is sum minus offset, and the bytes are decoded with Encoding.Default. A
        /// length that is not a multiple of 7, or a result whose character count differs from the
        /// byte count, returns an empty string. Non-digit input makes Int32.Parse throw.
        /// </summary>
        public static string jiemi(string source)
        {
            int count = 0;
            int i = 0;
            int j = 0;
            string absPart = "";
            string rmdPart = "";
            if (source.Length % 7 != 0)
            {
                return "";
            }

            int length = source.Length / 7;

            // For n bytes the first 4n characters are the sums and the last 3n the offsets.
            // "0188123" gives n = 1, sum 188, offset 123, byte 65.
            absPart = source.Substring(0, length * 4);
            rmdPart = source.Substring(length * 4);
            byte[] b = new byte[length];
            while (i < absPart.Length)
            {
                b[count++] = (byte)(Int32.Parse(absPart.Substring(i, 4)) - Int32.Parse(rmdPart.Substring(j, 3)));
                i += 4;
                j += 3;
            }
            string retString = Encoding.Default.GetString(b, 0, b.Length);
            if (retString.Length != length)
            {
                return "";
            }
            return retString;
        }
        /// <summary>
        /// Each byte from Encoding.Default gets a random offset from 0 to 999 added. The sum (at
        /// most 1254) is written as 4 digits, and the offset as 3 digits in a second block. Byte 65
        /// with offset 123 becomes "0188" + "123". The output differs on every call but always
        /// decodes back through jiemi.
        /// </summary>
        public static string jiami(string source)
        {
            int index = 0;
            Random rm = new Random();
            int rmd = rm.Next(10);
            string absPart = "";
            string rmdPart = "";

            byte[] srcByte = Encoding.Default.GetBytes(source);
            int[] b = new int[srcByte.Length];
            index = 0;
            while (index < srcByte.Length)
            {
                rmd = rm.Next(1000);
                b[index] = srcByte[index] + rmd;
                absPart += String.Format("{0:0000}", b[index]);
                rmdPart += String.Format("{0:000}", rmd);

                index++;
            }
            return absPart + rmdPart;
        }
        #endregion
    }
}
