/*
 * Shows the login dialog modally and, only if it closes with OK, runs the main window as the
 * application's message loop. The login dialog is disposed first, so nothing from it is used
 * afterwards.
 */
using System;
using System.Windows.Forms;

namespace miniAlert
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：先显示登录窗口，登录成功后运行主窗口
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before any form is created, or
            // SetCompatibleTextRenderingDefault throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SettingForm settingForm = new SettingForm();
            //上次登录时选择了“保存密码、自动登录”（登录窗口读取设置后勾选）：窗口显示后直接用保存的帐户和密码登录
            settingForm.Shown += delegate
            {
                if (settingForm.checkBox1.Checked)
                {
                    settingForm.AcceptButton.PerformClick();
                }
            };
            DialogResult result = settingForm.ShowDialog();
            settingForm.Dispose();
            if (result == DialogResult.OK)
            {
                Application.Run(new Form1());
            }
        }
    }
}
