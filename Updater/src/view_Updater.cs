/*
 * Downloads an update archive, unpacks it into a per-user folder and starts the installer it
 * contains, appending any failure to a crash log. The constructor stops running instances of the
 * main program and starts the download. The download's completion handler starts a background
 * worker that extracts the archive, and the worker's completion handler launches the installer and
 * closes the form. Every failure path writes a log entry and closes the form. The folder paths are
 * set in the constructor before any download begins, and the later handlers rely on them.
 */
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System;
using System.Reflection;

namespace Updater
{
    public partial class view_Updater : Form
    {
        private BackgroundWorker bgw_UpdateProcess;
        /// <summary>
        /// Default source, replaced in the constructor by the first command-line argument when one
        /// is given.
        /// </summary>
        private string downloadURL = "https://downloads.example/resizer-win-staff";

        private List<string> zipList;

        /// <summary>
        /// Set in the constructor before DownloadUpdate runs; extraction and WriteErrorReport
        /// depend on both.
        /// </summary>
        private string updateDir;
        private string appDataDir;
        // Constructor function
        public view_Updater()
        {
            InitializeComponent();
            AppDomain.CurrentDomain.UnhandledException += UnHandledErrorHandler;
            MaximizeBox = false;
            
            // Index 0 holds the program's own path, so args[1] is the first argument the caller
            // supplied.
            string[] args = Environment.GetCommandLineArgs();
            // Download URL is passed in as a command line argument, so check for that here
            if (args.Length >= 2)
            {
                downloadURL = args[1];
            }

            // Prepare a directory for use with this updater, called 'Update'
            appDataDir = CheckForAppdata();
            updateDir = Path.Combine(appDataDir, "Update");
            // CreateDirectory does nothing when the folder already exists, so repeated runs reuse
            // it.
            Directory.CreateDirectory(updateDir);

            // Let's prepare the background worker
            bgw_UpdateProcess = new BackgroundWorker();
            bgw_UpdateProcess.WorkerReportsProgress = true;
            bgw_UpdateProcess.WorkerSupportsCancellation = true;
            bgw_UpdateProcess.DoWork += bgw_UpdateProcess_DoWork;
            bgw_UpdateProcess.RunWorkerCompleted += bgw_UpdateProcess_RunWorkerCompleted;

            // Kill any and all instances of resizer
            var procs = Process.GetProcessesByName("Garlatra");
            // A failed kill is logged and the loop moves on, so one process that cannot be stopped
            // does not halt the update.
            foreach (var p in procs)
            {
                try
                {
                    p.Kill();
                }
                catch (Exception error)
                {
                    WriteErrorReport(error.ToString(), MethodBase.GetCurrentMethod().DeclaringType.Name, "Process Kill Failed");
                }
            }

            DownloadUpdate();
        }

        private void DownloadUpdate()
        {
            using(WebClient wc = new WebClient())
            {
                UpdateStatus("Downloading Latest Update...");
                wc.DownloadProgressChanged += Wc_DownloadProgressChanged;
                wc.DownloadFileCompleted += Wc_DownloadFileCompleted;
                Uri address = new Uri(downloadURL);
                // Returns at once; progress and completion arrive through the two handlers, and
                // any Update.zip from an earlier run is overwritten.
                wc.DownloadFileAsync(address, Path.Combine(updateDir, "Update.zip"));
            }
        }

        private void Wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs 0 to 100, matching the bar's default range.
            pbar.Value = e.ProgressPercentage;
        }

        private void Wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A cancelled download is treated like an error; Convert.ToString turns a null Error
            // into an empty string for the log.
            if (e.Error != null || e.Cancelled)
            {
                WriteErrorReport(Convert.ToString(e.Error), MethodBase.GetCurrentMethod().DeclaringType.Name, "Download Failed");
                Close();
                return;
            }
            // Extraction runs on a worker thread so the form keeps repainting.
            bgw_UpdateProcess.RunWorkerAsync();
        }

        private void bgw_UpdateProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            // Extract the ZIP 
            zipList = new List<string>();
            // The trailing separator makes the prefix check exact: with base C:\x\Update\, a
            // resolved C:\x\UpdateOld\a is rejected, whereas the bare prefix C:\x\Update would
            // have matched it.
            string baseDir = Path.GetFullPath(updateDir);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            using (ZipArchive archive = ZipFile.OpenRead(Path.Combine(updateDir, "Update.zip")))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // GetFullPath resolves any "..\" segments, so an entry whose path lands
                    // outside the update folder is skipped.
                    string destination = Path.GetFullPath(Path.Combine(updateDir, entry.FullName));
                    if (!destination.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    zipList.Add(Path.Combine(updateDir, entry.FullName));
                    // Creating the parent folder first lets files appear before their folder
                    // entries in the archive.
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    // A folder entry has no name of its own and nothing to extract.
                    if (entry.Name != "")
                    {
                        // true overwrites files left by an earlier run.
                        entry.ExtractToFile(destination, true);
                    }
                }
            }
        }

        private void bgw_UpdateProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error instead of ending the program.
            if (e.Error != null)
            {
                WriteErrorReport(e.Error.ToString(), MethodBase.GetCurrentMethod().DeclaringType.Name, "Extraction Failed");
                Close();
                return;
            }
            UpdateStatus("Starting Update!");
            try
            {
                // The installer must sit at the archive's root to be found here.
                Process.Start(Path.Combine(updateDir, "Installer.msi"));
            }
            catch (Exception error)
            {
                WriteErrorReport(error.ToString(), MethodBase.GetCurrentMethod().DeclaringType.Name, "Installer Start Failed");
            }

            Close();
        }

        private void UpdateStatus( string text)
        {
            lbl_status.Text = text;
            // Recentres the label after AutoSize has resized it to the new text; with a form width
            // of 500 and label width of 200, Left becomes 150.
            lbl_status.Left = (this.Width - lbl_status.Width) / 2;
        }

        /// <summary>
        /// Static so the unhandled-exception handler can call it without a form instance; creates
        /// the folder if absent and returns its path.
        /// </summary>
        public static string CheckForAppdata()
        {
            string dir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Telnonix");
            Directory.CreateDirectory(dir);

            return dir;
        }

        /// <summary>
        /// Appends a timestamp and only the exception message, without a stack trace.
        /// </summary>
        private static void UnHandledErrorHandler(object sender, UnhandledExceptionEventArgs args)
        {
            Exception exception = (Exception)args.ExceptionObject;
            using (StreamWriter writer = new StreamWriter(Path.Combine(CheckForAppdata(), "Crashlog.txt"), true))
            {
                writer.WriteLine(DateTime.Now);
                writer.WriteLine("UNHANDLED EXCEPTION - UPDATER");
                writer.WriteLine(exception.Message);
                writer.WriteLine();
                writer.WriteLine();
            }
        }

        /// <summary>
        /// Appends to the same Crashlog.txt; the custom-message line is written only when it is
        /// non-empty.
        /// </summary>
        public void WriteErrorReport(string exception, string methodName, string customMessage = "")
        {
            using (StreamWriter writer = new StreamWriter(Path.Combine(appDataDir, "Crashlog.txt"), true))
            {
                writer.WriteLine(DateTime.Now);
                writer.WriteLine("Method Name: " + methodName);
                writer.WriteLine(exception);
                if(customMessage != "")
                {
                    writer.WriteLine(customMessage);
                }
                writer.WriteLine();
                writer.WriteLine();
            }
        }
    }
}
