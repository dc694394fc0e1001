using GarlaTra.Controller;
using System;
using System.IO;
using System.Windows.Forms;

namespace GarlaTra
{
    public partial class view_CrashlogPrompt : Form
    {
        private controller_Main controller_main;

        /// <summary>
        /// Offers to send the crash log of an earlier run. view_Main deletes the log afterwards.
        /// </summary>
        public view_CrashlogPrompt(controller_Main controller_main)
        {
            InitializeComponent();
            this.controller_main = controller_main;
        }

        private void btn_yes_Click(object sender, EventArgs e)
        {
            // SubmitCrashLog appends the text to its query string as given, so it is escaped here.
            string crashLog = File.ReadAllText(Path.Combine(controller_Main.appDataDir, "Crashlog.txt"));
            controller_main.SubmitCrashLog(Uri.EscapeDataString(crashLog));
            DialogResult = DialogResult.Yes;
        }
    }
}
