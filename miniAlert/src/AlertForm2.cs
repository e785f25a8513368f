/*
 * A reminder dialog that, once it is first displayed, plays a sound file and forces itself in
 * front of other windows. The sound path is chosen from two shared Form1 settings at the moment of
 * showing. sID is a public tag that the creator sets.
 */
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace miniAlert
{
    /// <summary>
    /// 日程到时提醒。timer_alert_Tick 按标题“小秘书 - 日程提醒”查找已打开的提醒，按 sID 区分。
    /// </summary>
    public partial class AlertForm2 : Form
    {
        public string sID = "";

        public AlertForm2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shown fires after the window is first on screen, so the restore and activate steps act
        /// on a visible window.
        /// </summary>
        private void AlertForm2_Shown(object sender, EventArgs e)
        {
            PlaySoundAndWarning();
        }

        /// <summary>
        /// 播放提示音（Sound2，未设置时用 Sound1），并把窗口提到最前面。
        /// </summary>
        public void PlaySoundAndWarning()
        {
            string sSound = "";
            // The second sound is used only when it is set and the file exists; otherwise the
            // first is tried; if neither exists, nothing plays.
            if (Form1.g_sound2 != null && File.Exists(Form1.g_sound2))
            {
                sSound = Form1.g_sound2;
            }
            else if (Form1.g_sound1 != null && File.Exists(Form1.g_sound1))
            {
                sSound = Form1.g_sound1;
            }

            if (sSound != "")
            {
                // Playback runs on another thread. A file that cannot be played throws here, and
                // the exception is swallowed so the dialog still appears.
                try
                {
                    SoundPlayer sp = new SoundPlayer(sSound);
                    sp.Play();
                }
                catch { }
            }

            // A minimized window is restored first so the reminder is actually visible when it is
            // raised and activated.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.TopMost = true;
            this.BringToFront();
            this.Activate();
        }

        private void button_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
