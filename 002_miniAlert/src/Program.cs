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

            //主窗口创建之前就要用到的全局变量，其余的由登录窗口设置
            Form1.g_mainPath = Application.StartupPath;
            Form1.g_interval = 5;
            Form1.g_extendMenu = "";

            SettingForm settingForm = new SettingForm();
            settingForm.sMainPath = Form1.g_mainPath;
            DialogResult result = settingForm.ShowDialog();
            settingForm.Dispose();
            if (result == DialogResult.OK)
            {
                Application.Run(new Form1());
            }
        }
    }
}
