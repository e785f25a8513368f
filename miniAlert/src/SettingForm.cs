/*
 * Runs the login dialog. On load it fills the server, mail server and user lists and the refresh
 * interval from config.ini in the program folder, or seeds the addresses from customize.txt when
 * config.ini is missing. On confirm it validates and normalises the input and asks the server for
 * the user's profile through getUserInfo. Only when that succeeds does it copy the results into
 * Form1's static fields and rewrite config.ini and the application settings. config.ini is a fixed
 * sequence of lines, read back in the order it is written: server list, mail server list,
 * interval, user list, current server|mail server|user, stored password and the UseADSingleLogon
 * flag. The Windows identity captured at construction decides whether credentials are typed or
 * taken from single logon.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Security.Principal;



namespace miniAlert
{    
    public partial class SettingForm : Form
    {
        
        /// <summary>
        /// Folder holding config.ini and customize.txt; when left empty, Load replaces it with the
        /// application startup path, so a caller wanting another folder must set it before the form
        /// loads.
        /// </summary>
        public string sMainPath = "";
        public CommonTools commonTools  = new CommonTools();
        public GarvoTec.HttpTool xHttp = new GarvoTec.HttpTool();
        
        /// <summary>
        /// Identity of the process user, read once per form; its AuthenticationType decides the
        /// login mode and its Name supplies the account under single logon.
        /// </summary>
        WindowsIdentity id = WindowsIdentity.GetCurrent();
        public string authType;
        
        public SettingForm()
        {
            // Set before InitializeComponent so every handler sees it; "NTLM" means the name and
            // password are typed by hand, and any other value lets Load offer the single-logon
            // checkbox.
            authType = id.AuthenticationType;
            
            InitializeComponent();
            
        }
        

        //登录
        private void button_ok_Click(object sender, EventArgs e)
        {
            
            Properties.Settings mySettings = Properties.Settings.Default;

            int i = 0;
            string sTemp = "";
            string user = "";
            Regex reg = new Regex("^http://|^https://", RegexOptions.IgnoreCase);

            i = 0;
            // Rejects any character whose code is above 256, so a name containing Chinese
            // characters stops the login here before any other check; for example "zhang" passes.
            while (i < comboBox_userName.Text.Length)
            {
                if (comboBox_userName.Text[i] > 256)
                {
                    commonTools.msgbox("注意：请不要使用中文的帐户名登录。", "", "");
                    comboBox_userName.Focus();
                    return;
                }
                i += 1;
            }

            if (comboBox_server.Text == "")
            {
                MessageBox.Show("请输入服务器名称，例如：http://www.lorsaro.com", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ;
            }

            // The user name and password are required only under NTLM; with other authentication
            // types they may be blank because single logon can supply the name.
            if (authType == "NTLM" && comboBox_userName.Text == "")
            {
                MessageBox.Show("请输入服务器名称或者用户姓名", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            if (textBox_password.Text.Trim() == "" && authType == "NTLM" )
            {
                commonTools.msgbox("请输入您登录服务器的密码", "", "");
                textBox_password.Focus();
                return ;
            }

            if (comboBox_mailServer.Text == "")
            {
                commonTools.msgbox("请输入邮件服务器的地址。\n\n如果您不清楚这是什么，请填写成和第一行的“服务器地址”一样。", "", "info");
                comboBox_mailServer.Focus();
                return;
            }

            if (reg.Match(comboBox_server.Text).Length == 0)
            {
                MessageBox.Show("服务器地址需要输入“http://”或者“https://”", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBox_server.Focus();
                return;
            }

            if (reg.Match(comboBox_mailServer.Text).Length == 0)
            {
                MessageBox.Show("服务器地址需要输入“http://”或者“https://”", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBox_mailServer.Focus();
                return;
            }

            Match r = reg.Match(comboBox_server.Text);
            if (r.Length > 0)
            {
                sTemp = reg.Replace(comboBox_server.Text, "");
                i = sTemp.IndexOf("/");
                if (i != -1)
                {
                    sTemp = sTemp.Substring(0, i);
                }
                comboBox_server.Text = r.ToString().ToLower() + sTemp;
            }

            // Same normalisation for the mail server address.
            r = reg.Match(comboBox_mailServer.Text);
            if (r.Length > 0)
            {
                sTemp = reg.Replace(comboBox_mailServer.Text, "");
                i = sTemp.IndexOf("/");
                if (i != -1)
                {
                    sTemp = sTemp.Substring(0, i);
                }
                comboBox_mailServer.Text = r.ToString().ToLower() + sTemp;
            }

            
            if (authType != "NTLM" && checkBox＿dandiandenglu.Checked == true)
            {
                i = id.Name.LastIndexOf("\\");
                if (i != -1)
                {
                    user = id.Name.Substring(i + 1);
                }
                else
                {
                    user = id.Name;
                }
            }
            else
            {
                user = comboBox_userName.Text;
            }

            // The notice is hidden during the request; on failure showrtfund recomputes it, and
            // the form stays open with nothing saved.
            label_lannotec.Visible = false;
            if (getUserInfo(user, textBox_password.Text) == false)
            {
                showrtfund();
                return;
            }

            

            // Adds each current value to its drop-down when not already listed, which also
            // guarantees every list has at least one entry for the join-and-trim loops below.
            if (comboBox_server.FindStringExact(comboBox_server.Text) == -1)
            {
                comboBox_server.Items.Add(comboBox_server.Text);
            }

            if (comboBox_mailServer.FindStringExact(comboBox_mailServer.Text) == -1)
            {
                comboBox_mailServer.Items.Add(comboBox_mailServer.Text);
            }

            if (comboBox_userName.FindStringExact(comboBox_userName.Text) == -1)
            {
                comboBox_userName.Items.Add(comboBox_userName.Text);
            }


            // Hands the validated values to Form1's static fields; g_userName gets the resolved
            // account, which under single logon differs from the box text.
            Form1.g_serverName = comboBox_server.Text;
            Form1.g_userName = user;
            Form1.g_mailServerName = comboBox_mailServer.Text;
            Form1.g_interval = (int)numericUpDown1.Value;
            Form1.g_password = Form1.jiami(textBox_password.Text);
            Form1.g_adAuthendicated = (checkBox＿dandiandenglu.Checked == true) ? true : false ;

            // config.ini is overwritten in full each time, and its line order must match the reads
            // in SettingForm_Load.
            System.IO.StreamWriter f = null;
            sTemp = "";
            try
            {
                f = new System.IO.StreamWriter(sMainPath + "\\config.ini", false, System.Text.Encoding.Default );

                
                // Joins items with "|" and then drops the trailing separator, so items a and b
                // give "a|b|" and then "a|b".
                for (i = 0; i < comboBox_server.Items.Count; i += 1)
                {
                    sTemp = sTemp + comboBox_server.Items[i].ToString() + "|";
                }

                f.WriteLine(sTemp.Substring(0, sTemp.Length - 1));


                sTemp = "";
                for (i = 0; i < comboBox_mailServer.Items.Count; i += 1)
                {
                    sTemp = sTemp + comboBox_mailServer.Items[i].ToString() + "|";
                }
                f.WriteLine(sTemp.Substring(0, sTemp.Length - 1));


                f.WriteLine(numericUpDown1.Value.ToString());


                sTemp = "";
                for (i = 0; i < comboBox_userName.Items.Count; i += 1)
                {
                    sTemp = sTemp + comboBox_userName.Items[i].ToString() + "|";
                }
                f.WriteLine(sTemp.Substring(0, sTemp.Length - 1));


                // The fifth line records the current selections; Load restores them only when the
                // line splits into exactly three parts.
                f.WriteLine(comboBox_server.Text + "|" + comboBox_mailServer.Text + "|" + comboBox_userName.Text );
                


                // When saving is checked, the sixth line holds the password passed through
                // Form1.jiami and the settings get the auto-login data. Otherwise an empty sixth
                // line tells Load that no password is stored, and the saved password is cleared.
                if (checkBox1.Checked )
                {
                    //密码要简单加密，这样放在文件里面才不会被看见
                    f.WriteLine(Form1.jiami(textBox_password.Text));

                    mySettings.UserName = comboBox_userName.Text;
                    mySettings.Password = Form1.jiami(textBox_password.Text);


                    mySettings.AutoLogin = true;
                    mySettings.OAUrl = comboBox_server.Text;
                    mySettings.MailUrl = comboBox_mailServer.Text;

                }
                else
                {
                    f.WriteLine("");
                    mySettings.AutoLogin = false;
                    mySettings.Password = "";
                }




                // The seventh line is read back by Load only when authentication is not NTLM.
                if (checkBox＿dandiandenglu.Checked)
                {
                    f.WriteLine("UseADSingleLogon=1");
                    
                }
                else
                {
                    f.WriteLine("UseADSingleLogon=0");
                }


                f.Close();

                // DialogResult OK is set only after the file and settings are written, so any
                // exception leaves the dialog open with the error message.
                mySettings.Save();
                DialogResult = DialogResult.OK;
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Closing again after the Close in the try block is harmless; this call is what
                // releases the file when writing failed partway.
                if (f != null)
                {
                    f.Close();
                }
            }
        }

        //退出
        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }


        //初始化放置在屏幕中间，设置各种环境变量
        private void SettingForm_Load(object sender, EventArgs e)
        {

            int i=0;

            // An empty path defaults to the folder of the executable.
            if (sMainPath =="")
            {
                sMainPath = System.Windows.Forms.Application.StartupPath;
            }

            // Centres the form on the first screen's working area; a 1920x1040 area and a 467x290
            // form give (726, 375).
            Screen[] myScreens = Screen.AllScreens;
            Screen myScreen = myScreens[ 0 ];

            // set the advisor window location
            Location = new Point(
                ( myScreen.WorkingArea.Width - Width ) / 2,
                ( myScreen.WorkingArea.Height
                - Height ) / 2 );

            String sSetting;
            String sMyServer = "";
            String sMyMailServer = "";

            System.IO.StreamReader f  = null;
            try
            {

                // customize.txt supplies a default server and mail server on its first two lines,
                // and missing lines become empty; these defaults are used only when config.ini
                // does not exist.
                if (System.IO.File.Exists(sMainPath + "\\customize.txt"))
                {
                    f = new System.IO.StreamReader(sMainPath + "\\customize.txt", System.Text.Encoding.Default);

                    sMyServer = f.ReadLine();
                    if (sMyServer == null)
                    {
                        sMyServer = "";
                    }


                    sMyMailServer = f.ReadLine();
                    if (sMyMailServer == null)
                    {
                        sMyMailServer = "";
                    }
                    f.Close();

                }
                
                if (System.IO.File.Exists(sMainPath + "\\config.ini"))
                {
                    // Reads config.ini in the order button_ok_Click writes it. ReadLine returns
                    // null at end of file, so a file with fewer than four lines throws, and the
                    // catch below shows the message.
                    f = new System.IO.StreamReader(sMainPath + "\\config.ini", System.Text.Encoding.Default);

                    string[] arrListStr = f.ReadLine().Split('|');
                    for (i = 0; i < arrListStr.Length; i += 1)
                    {
                        comboBox_server.Items.Add(arrListStr[i]);
                    }


                    arrListStr = f.ReadLine().Split('|');
                    for (i = 0; i < arrListStr.Length; i += 1)
                    {
                        comboBox_mailServer.Items.Add(arrListStr[i]);
                    }

                    // An interval below the spinner's minimum of 5 is raised to 5; text that is
                    // not a number throws into the catch.
                    int iTime = int.Parse(f.ReadLine());
                    if (iTime < numericUpDown1.Minimum)
                    {
                        iTime = (int)numericUpDown1.Minimum;
                    }
                    numericUpDown1.Value= iTime;


                    arrListStr = f.ReadLine().Split('|');
                    for (i = 0; i < arrListStr.Length; i += 1)
                    {
                        comboBox_userName.Items.Add(arrListStr[i]);
                    }

                    sSetting = f.ReadLine();
                    if (sSetting != null)
                    {

                        arrListStr = sSetting.Split('|');
                        
                        if (arrListStr.Length == 3)
                        {

                            comboBox_server.Text = arrListStr[0];
                            comboBox_mailServer.Text = arrListStr[1];
                            comboBox_userName.Text = arrListStr[2];

                        }
                    }
                    else
                    {

                        // With no fifth line, the first entry of each non-empty list is selected
                        // instead.
                        if (comboBox_server.Items.Count > 0)
                        {
                            comboBox_server.SelectedIndex = 0;
                        }

                        if (comboBox_mailServer.Items.Count > 0)
                        {
                            comboBox_mailServer.SelectedIndex = 0;
                        }

                        if (comboBox_userName.Items.Count > 0)
                        {
                            comboBox_userName.SelectedIndex = 0;
                        }
                    }

                    // A non-empty sixth line is a stored password: it is passed through
                    // Form1.jiemi and the save checkbox is ticked.
                    sSetting = f.ReadLine();
                    if (sSetting != null )
                    {
                        if (sSetting != "")
                        {
                            checkBox1.Checked = true;
                            textBox_password.Text = Form1.jiemi(sSetting);
                        }
                    }



                    // This runs only when config.ini exists, so on a first start the option stays
                    // hidden. Outside NTLM the option starts checked when the seventh line is
                    // UseADSingleLogon=1 or is missing. Checking it fires CheckedChanged, which
                    // swaps the credential fields for the identity name.
                    if (authType != "NTLM")
                    {
                        ADUserName.Text = id.Name;
                        checkBox＿dandiandenglu.Visible = true;
                        sSetting = f.ReadLine();
                        if (sSetting != null )
                        {
                            if (sSetting == "UseADSingleLogon=1" && authType != "NTLM")
                            {
                                checkBox＿dandiandenglu.Checked = true;
                            }
                        }
                        else 
                        {
                            checkBox＿dandiandenglu.Checked = true;
                        }
                    }

                    f.Close();


                }
                else
                {
                    
                    // Without config.ini, the customize.txt addresses seed the lists, and an empty
                    // mail server falls back to the main server address.
                    if (sMyServer != "")
                    {
                        comboBox_server.Items.Add(sMyServer);
                    }

                    if (sMyMailServer != "")
                    {
                        comboBox_mailServer.Items.Add(sMyMailServer);
                    }
                    else
                    {
                        comboBox_mailServer.Items.Add(sMyServer); 
                    }
                }

                // Evaluated after the boxes are filled so the notice matches the restored
                // addresses.
                showrtfund();


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (f != null)
                {
                    f.Close();
                }
            }

            // Replaces the designer title with the executable's file version.
            System.Diagnostics.FileVersionInfo ver;
            ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath);
            //文件版本
            this.Text = "小秘书 (" + ver.FileVersion + ")";  
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            
            System.Diagnostics.Process.Start("http://www.lorsaro.com");            
        }

        private Boolean getUserInfo(string user, string password)
        {

            // The user name is appended to the query string as it is.
            String url = comboBox_server.Text + "/weboa/common/lorsaro.nsf/GetUserInfo?OpenAgent&UserName=" + user;
            label_status.Text = "正在连接服务器，请稍候......";
            // DoEvents lets the status text paint before the request runs on this thread.
            Application.DoEvents();
            string s = xHttp.HTTPGet(url,user, password );


            // The reply can take these forms: empty shows an error, "FAIL" returns false with no
            // message of its own, an "ERROR_" prefix shows the text after it, and anything else
            // must be a profile of at least nine lines.
            if (s == "")
            {
                commonTools.msgbox("服务器返回的用户信息为空，无法继续。请联系管理员检查服务器控制台输出信息", "", "error");
                return false;
            }
            
            
            label_status.Text = "";

            if (s == "FAIL")
            {
                return false;
            }

            if (s.Length >= 6 && s.Substring(0, 6) == "ERROR_")
            {
                MessageBox.Show("获取用户信息的时候发生错误：\n\n" + s.Substring(6), "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }


            try
            {
                string[] arrListStr;

                // Converts CRLF to LF so that both line endings split into the same fields.
                if (s.IndexOf("\r\n") != -1)
                {
                    s = s.Replace("\r\n", "\n");
                }
                arrListStr = s.Split('\n');

                // Fields by line index: 0 display name, 2 mail file path, 3 body field, 4
                // departments, 5 signature, 6 menu functions, 7 new-item list, 8 company folder
                // and an optional 9 extended menu; index 1 is not read here.
                if (arrListStr.Length < 9)
                {
                    MessageBox.Show("用于获取用户信息的程序返回的信息不够完整，请首先确认您输入的密码是否正确，或者联系管理员检查此代理程序", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                //登录用户姓名
                Form1.g_userName2 = arrListStr[0];
                
                //格式完整的邮件数据库路径
                if (!arrListStr[2].StartsWith("/"))
                {
                    // Adds a leading slash to the path, so "mail/box" becomes "/mail/box".
                    Form1.g_mailFileName = "/" + arrListStr[2];
                }
                else
                {
                    Form1.g_mailFileName = arrListStr[2];
                }
                //邮件BODY字段
                Form1.g_mailBodyField = arrListStr[3];
                if (Form1.g_mailBodyField == "")
                {
                    commonTools.msgbox("提示：获取用户信息的时候无法取得“邮件BodyField”的内容，这可能会导致发送带附件的邮件时候出问题", "", "");
                }

                //人员部门
                Form1.g_userDepartment = arrListStr[4];
                int iIntPos;
                if (arrListStr[4] != null)
                {
                    // The current department is the part before the first "|", so "Sales|Support"
                    // gives "Sales", while g_userDepartment keeps the full string.
                    iIntPos = arrListStr[4].IndexOf("|");
                    if (iIntPos == -1)
                    {
                        Form1.g_userCurrentDepartment = arrListStr[4];
                    }
                    else
                    {
                        Form1.g_userCurrentDepartment = arrListStr[4].Substring(0, iIntPos);
                    }
                }

                //邮件签名
                if (arrListStr[5] != null)
                {
                    // "§" marks line breaks inside the signature.
                    Form1.g_signature = arrListStr[5].Replace("§", "\r\n");
                }

                //显示的菜单信息
                if (arrListStr[6] == "")
                {
                    // An empty menu line falls back to the fixed default function list.
                    Form1.g_functions = "tongzhi,todo,mail,schedule,ad";
                }
                else
                {
                    Form1.g_functions = arrListStr[6];
                }

                //显示的新建菜单
                Form1.g_createList = arrListStr[7];

                //公司文件夹
                Form1.g_companyPath = arrListStr[8];

                // The tenth line is optional; without it g_extendMenu is not assigned.
                if (arrListStr.Length > 9)
                {
                    Form1.g_extendMenu = arrListStr[9];
                }

                return true;

            }
            catch (Exception ex)
            {

                // Any parsing exception is shown and treated as a failed login.
                commonTools.msgbox(ex.Message,"", "");

                return false;
            }

        }

        private void SettingForm_Shown(object sender, EventArgs e)
        {
            // Runs once the form is visible, so the focus request takes effect, which it would not
            // do during Load.
            this.textBox_password.Focus();

        }

        /// <summary>
        /// Opens the fixed home page through Form1.openUrl when the footer link is clicked.
        /// </summary>
        private void linkLabel1_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Form1.openUrl("http://www.lorsaro.com");

        }

        private void checkBox＿dandiandenglu_CheckedChanged(object sender, EventArgs e)
        {
            // Single logon hides the name box, password label, password box and save checkbox, and
            // shows the identity name in the name box's place; unchecking restores them, and
            // label5 stays as the caption for either.
            if (checkBox＿dandiandenglu.Checked ==true)
            {
                ADUserName.Visible = true;
                label_password.Visible = false;
                comboBox_userName.Visible = false;
                textBox_password.Visible = false;
                checkBox1.Visible = false;
            
            }
            else
            {
                ADUserName.Visible = false;
                label_password.Visible = true;
                comboBox_userName.Visible = true;
                textBox_password.Visible = true;
                checkBox1.Visible = true;
            }
        }

        /// <summary>
        /// Shows the red notice when either address contains a particular domain, ignoring case; it
        /// runs on load, after a failed login, and when either address box changes selection or
        /// loses focus.
        /// </summary>
        private void showrtfund()
        {
            //服务器地址中含有RTFUND时候，显示小秘书是否可用的标志
            if (comboBox_server.Text.ToLower().IndexOf("lannotec.com") != -1 || comboBox_mailServer.Text.ToLower().IndexOf("lannotec.com") != -1)
            {
                label_lannotec.Visible = true;
            }
            else
            {
                label_lannotec.Visible = false;
            }

        }

        /// <summary>
        /// Selection changes cover picks from the list, and the Leave handler below covers typed
        /// text.
        /// </summary>
        private void comboBox_server_SelectedIndexChanged(object sender, EventArgs e)
        {
            showrtfund();
        }

        private void comboBox_server_Leave(object sender, EventArgs e)
        {
            showrtfund();
        }

        private void comboBox_mailServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            showrtfund();
        }

        private void comboBox_mailServer_Leave(object sender, EventArgs e)
        {
            showrtfund();
        }

    }
}
