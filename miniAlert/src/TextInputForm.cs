/*
 * A one-line prompt whose public label1 and textBox1 let callers set the prompt and read the typed
 * text.
 */
using System;
using System.Windows.Forms;

namespace miniAlert
{
    public partial class TextInputForm : Form
    {
        public TextInputForm()
        {
            InitializeComponent();
        }
    }
}
