using GarlaTra.Controller;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarlaTra
{
    public partial class view_Progress : Form
    {
        private controller_Main controller_main;
        private BackgroundWorker bgw_Process;

        /// <summary>
        /// The modal dialog of a job: it runs the queue off the UI thread, writes extracted archives
        /// back, then shows the result until the user closes it.
        /// </summary>
        public view_Progress(controller_Main controller_main)
        {
            InitializeComponent();
            this.controller_main = controller_main;
            bgw_Process = new BackgroundWorker();
            bgw_Process.WorkerReportsProgress = true;
            bgw_Process.DoWork += bgw_Process_DoWork;
            bgw_Process.ProgressChanged += bgw_Process_ProgressChanged;
            bgw_Process.RunWorkerCompleted += bgw_Process_RunWorkerCompleted;
        }

        private void view_Progress_Shown(object sender, EventArgs e)
        {
            // view_Main sets SelectedPage after creating this dialog, so the queue is read only now.
            bgw_Process.RunWorkerAsync();
        }

        private void bgw_Process_DoWork(object sender, DoWorkEventArgs e)
        {
            List<string> files = controller_main.GetFilePathList();
            for (int i = 0; i < files.Count; i++)
            {
                controller_main.ProcessFiles(files[i]);
                bgw_Process.ReportProgress((i + 1) * 100 / files.Count);
            }
        }

        private void bgw_Process_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbar.Value = e.ProgressPercentage;
        }

        private void bgw_Process_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Archives are zipped back over their originals only once all their files are done.
            controller_main.CleanupDirs(true);
            controller_main.ClearCleanupDirs();
            if (e.Error != null)
            {
                controller_main.WriteErrorReport(e.Error.ToString(), GetType().Name);
                lbl_status.Text = "Processing failed";
            }
            else if (controller_main.SelectedPage == "tab_IMG")
            {
                lbl_status.Text = "Done! Space saved: " + controller_main.calculateSpaceSaved().ToString("0.00") + " Mb";
            }
            else
            {
                lbl_status.Text = "Done!";
            }
            lbl_status.Left = (ClientSize.Width - lbl_status.Width) / 2;
            btn_close.Enabled = true;
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
