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
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SettingForm settingForm = new SettingForm();
            DialogResult result = settingForm.ShowDialog();
            settingForm.Dispose();
            if (result == DialogResult.OK)
            {
                Application.Run(new Form1());
            }
        }
    }
}
