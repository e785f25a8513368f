/*
 * Replaces the program's files with those staged in the autoupdate folder beside this executable.
 * Main first checks the open windows through EnumWindows and renvono until none has the marker
 * title, letting the user retry or cancel. It then moves each staged file over its counterpart,
 * shows Form1, and starts miniAlert.exe when that dialog returns OK. IO errors while moving are
 * reported as the program still running.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Reflection;


namespace update
{
    internal static class Program
    {
        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        public static extern int EnumWindows(CallBack x, int y);
        [DllImport("user32", EntryPoint = "GetWindowText")]
        public static extern int GetWindowText(int hwnd, StringBuilder lptrString, int nMaxCount);
        public delegate bool CallBack(int hwnd, int y);
        /// <summary>
        /// Enumeration callback: returning false stops EnumWindows as soon as one window title
        /// contains the marker text, which makes EnumWindows return 0; titles are read into a
        /// 512-character buffer.
        /// </summary>
        public static bool renvono(int hwnd, int y)
        {
            StringBuilder s = new StringBuilder(512);
            GetWindowText(hwnd, s, 512);
            if (s.ToString().IndexOf("小秘书 (") != -1) return false;
            
                return true;
        }
        [STAThread]
        static void Main()
        {
            Thread.Sleep(1000); Thread.Sleep(1000);
            int p;
            string sourceName="";
            string desFolder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // A zero result means a matching window was found, so the loop repeats until a full
            // pass finds none.
            while (EnumWindows(renvono, 0)==0)
            {
                if (MessageBox.Show("提示：小秘书程序还在运行，暂时无法更新。您可以：\n\n1、按“重试”按钮继续等待\n2、又或者按“取消”按钮退出更新程序。之后请重新运行小秘书，然后再尝试检查更新。", "提示", MessageBoxButtons.RetryCancel) == DialogResult.Retry)
                {
                    Thread.Sleep(2000);
                }
                else
                {
                    return;
                }
            }
            Thread.Sleep(2000);
            try
            {
                // Only top-level files are listed, so subfolders of the update folder are never
                // moved. A missing folder gives the "no update files" message, like an empty one.
                string[] updateFiles = Directory.Exists(desFolder + @"\autoupdate\") ? Directory.GetFiles(desFolder + @"\autoupdate\", "*.*") : null;
                if (updateFiles == null || updateFiles.Length == 0)
                {
                    MessageBox.Show( "错误：没有找到可供更新的文件");
                    return;
                    
                }
               
                for (p = 0; p < updateFiles.Length; p++)
                {
                    // Stripping the folder prefix keeps only the file name, e.g.
                    // desFolder\autoupdate\a.dll becomes a.dll, whose target is in desFolder.
                    sourceName = updateFiles[p].Replace(desFolder + @"\autoupdate\", "");
                    if (File.Exists(desFolder + @"\" + sourceName))
                    {
                        // File.Copy without overwrite throws if the target exists, so the old file
                        // is deleted first.
                        File.Delete(desFolder + @"\" + sourceName);
                    }
                        File.Copy(updateFiles[p], desFolder + @"\" + sourceName);
                        File.Delete(updateFiles[p]);
                }
                Form1 doneForm = new Form1();
                if (doneForm.ShowDialog() == DialogResult.OK)
                {
                    System.Diagnostics.Process.Start(desFolder + @"\miniAlert.exe", "");
                }
            }
            catch(System.IO.IOException e)
            {
                // A locked target file ends the update here, and files already moved stay
                // replaced.
                MessageBox.Show("更新文件的时候遇到错误，可能小秘书程序仍在运行，所以不能替换更新。\n\n建议手工退出小秘书之后，重新运行小秘书，然后再次检查更新。", "提示", MessageBoxButtons.OK);
                return;

            }
                catch(Exception e)
            {
                MessageBox.Show(e.Message);

            }
        }
    }
}
