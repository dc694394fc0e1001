using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace GarlaTra
{
    public partial class view_UpdatePrompt : Form
    {
        private string downloadUrl;

        /// <summary>
        /// Offers the newer version; Yes hands its download URL to the Updater.
        /// </summary>
        public view_UpdatePrompt(string downloadUrl)
        {
            InitializeComponent();
            this.downloadUrl = downloadUrl;
        }

        private void btn_yes_Click(object sender, EventArgs e)
        {
            // Updater.exe ships beside GarlaTra.exe and reads the URL as its one argument.
            Process.Start(Path.Combine(Application.StartupPath, "Updater.exe"), "\"" + downloadUrl + "\"");
            DialogResult = DialogResult.Yes;
        }
    }
}
