/*
 * Completion dialog that the updater's Main shows modally once all update files have been moved.
 */
using System;
using System.Windows.Forms;

namespace update
{
    //更新完成的提示：按“确定”重新启动小秘书，按“取消”不启动
    internal partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
