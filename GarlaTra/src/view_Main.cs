/*
 * Main window of a resize tool: it gathers files from drag and drop, the file and folder pickers
 * or a single command-line argument, queues them in the controller, and starts a job in a modal
 * progress dialog. One controller_Main instance holds the shared state: the queued paths, the
 * selected tab name, the preset and the custom dimensions. Every way of loading files goes through
 * the one BackgroundWorker, whose DoWork adds paths off the UI thread and marshals label updates
 * back with BeginInvoke. While a load runs, the pick, clear and process buttons stay disabled so a
 * second RunWorkerAsync cannot start on the busy worker. After a load, the process or clear
 * buttons start or discard the queue, and ResetUI returns the window to its empty state.
 */
using GarlaTra.Controller;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace GarlaTra
{
    public partial class view_Main : Form
    {
        #region Private Fields
        /// <summary>
        /// Created once in the constructor and kept for the window's lifetime; every handler below
        /// reads or changes the job state through it.
        /// </summary>
        private GarlaTra.Controller.controller_Main controller_main;
        /// <summary>
        /// Shared by drag and drop, both pickers and the command-line path, so only one load can
        /// run at a time.
        /// </summary>
        private BackgroundWorker bgw_DragDrop;
        private view_Progress view_Progress;
        private ToolTip toolTip1 = new ToolTip();
#endregion

        #region constructor
        public view_Main()
        {
            InitializeComponent();
            controller_main = new controller_Main();
            // Banner download, check-in, crash-log prompt and update check all run only when this
            // returns true; offline, the window starts with the bundled banner and none of those
            // steps.
            if(controller_main.CheckForInternetConnection())
            {
                controller_main.downloadBannerImage();
                if (!(controller_main.InitialCheckIn()))
                {
                    controller_main.ProcessInitalCheckIn();
                }
                if (controller_main.CrashLogExists())
                {
                    // Shown modally, and the crash log is deleted after the prompt closes,
                    // whatever the user chose in it.
                    view_CrashlogPrompt crash = new view_CrashlogPrompt(controller_main);
                    crash.ShowDialog();
                    controller_main.DeleteCrashLog();
                }
                controller_main.CheckForUpdate();
            }

            // Falls back to the embedded banner resource whenever no downloaded banner is
            // available, including every offline start.
            if (!(controller_main.hasBannerDownloaded())) pb_brandBox.Image = Properties.Resources.resize_banner_3;
            else pb_brandBox.Image = controller_main.getBannerImage();
            pb_brandBox.SizeMode = PictureBoxSizeMode.StretchImage;

            this.MaximizeBox = false;

            //tooltip variables: 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 250;
            this.toolTip1.ShowAlways = true;

            // tooltips for buttons: 
            this.toolTip1.SetToolTip(this.btn_folderPick, "Load a single folder");
            this.toolTip1.SetToolTip(this.btn_filePick, "Load single or multiple files");
            this.toolTip1.SetToolTip(this.btn_clear, "Clear the current queue of files");
            this.toolTip1.SetToolTip(this.btn_process, "Process the current queue of files");
            this.toolTip1.SetToolTip(this.cmb_profiles, "Choose a scaling profile");
            this.toolTip1.SetToolTip(this.pb_brandBox, "Click here to view information on Telnonix products");
            this.toolTip1.SetToolTip(this.lbl_customWidth, "Specify width in pixels");
            this.toolTip1.SetToolTip(this.tbx_customWidth, "Specify width in pixels");
            this.toolTip1.SetToolTip(this.lbl_customHeight, "Specify height in pixels");
            this.toolTip1.SetToolTip(this.tbx_customHeight, "Specify height in pixels");

            // Set from the initially selected tab before anything reads it; UpdateStatus,
            // UpdateFileCount and the file dialog filter all branch on this name.
            controller_main.SelectedPage = tabControl1.SelectedTab.Name;
            UpdateComboBox();


            btn_filePick.Text = "";
            btn_filePick.Image = Properties.Resources.btn_file;
            btn_folderPick.Text = "";
            btn_folderPick.BackgroundImage = Properties.Resources.btn_folder;
            btn_clear.Text = "";
            btn_clear.BackgroundImage = Properties.Resources.btn_clear_disabled;
            btn_process.Text = "";
            btn_process.BackgroundImage = Properties.Resources.btn_resize_disabled;
            // Enter maps to process and Esc to clear, but both buttons start disabled, so these
            // keys do nothing until files are queued.
            this.AcceptButton = btn_process;
            this.CancelButton = btn_clear;
            btn_process.Enabled = false;
            btn_clear.Enabled = false;
            lbl_customHeight.Visible = false;
            tbx_customHeight.Visible = false;
            lbl_customWidth.Visible = false;
            tbx_customWidth.Visible = false;

            lbl_pdfStatus.Text = "Drag and drop PDF's here...";
            // AutoSize labels get their width from the text just assigned, so Left is computed
            // after Text; e.g. a tab control width of 530 and a label width of 110 give Left =
            // 210.
            lbl_pdfStatus.Left = (tabControl1.Width - lbl_pdfStatus.Width) / 2;
            lbl_pdfCount.Text = "Files loaded: 0";
            lbl_pdfCount.Left = (tabControl1.Width - lbl_pdfCount.Width) / 2;
            lbl_imgStatus.Text = "Drag and drop images here...";
            lbl_imgStatus.Left = (tabControl1.Width - lbl_imgStatus.Width) / 2;
            lbl_imgCount.Text = "Files loaded: 0";
            lbl_imgCount.Left = (tabControl1.Width - lbl_imgCount.Width) / 2;

            bgw_DragDrop = new BackgroundWorker();
            bgw_DragDrop.DoWork += bgw_DragDrop_DoWork;
            bgw_DragDrop.RunWorkerCompleted += bgw_DragDrop_RunWorkerCompleted;

            // Element 0 is the program's own path, so a length of 2 means exactly one argument;
            // both elements, including the program path, are handed to the worker as they are.
            var MyCommands = Environment.GetCommandLineArgs();
            
            //if exe is called with command line arg.
            if(MyCommands.Length == 2)
            {
                DisableUIButtons();
                List<string> FilePaths = new List<string>(MyCommands);
                // The worker's BeginInvoke needs the window's handle, which Application.Run
                // would only create once the worker may already be running.
                CreateHandle();
                bgw_DragDrop.RunWorkerAsync(FilePaths);
            }
        }


#endregion

        #region  Drag'n'drop / File Handling
        private void UpdateComboBox()
        {
            cmb_profiles.Items.Clear();
            foreach (KeyValuePair<string, string> entry in controller_main.GetPresetList())
            {
                cmb_profiles.Items.Add(entry.Key);
            }
            // Clearing the items sets the index to -1, so this always raises SelectedIndexChanged,
            // and it throws if the controller returns no presets.
            cmb_profiles.SelectedIndex = 0;
        }
        private void tab_DragEnter(object sender, DragEventArgs e)
        {
            // While a load is running the effect is left as it came in instead of being set to
            // Copy, so a new drop is not offered during a load.
            if(!bgw_DragDrop.IsBusy)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
                else e.Effect = DragDropEffects.None;
            }
        }
        private void tab_DragDrop(object sender, DragEventArgs e)
        {
            UpdateStatus("Loading");
            DisableUIButtons();
            // A FileDrop payload is a string array of full paths; the cast assumes DragEnter only
            // let file drops through.
            List<string> FilePaths = new List<string>((string[])e.Data.GetData(DataFormats.FileDrop, false));
            bgw_DragDrop.RunWorkerAsync(FilePaths);
        }
        private void bgw_DragDrop_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; each sorted entry is added to the controller one at a
            // time so the labels can show progress as the list grows.
            List<string> ProcessedFileList = controller_main.SortFileList((List<string>)e.Argument);
            foreach (string entry in ProcessedFileList)
            {                
                controller_main.setFilePathList(entry);
                // UI controls may only be touched on their own thread, so the updates are queued
                // there; they read the count when they run, which may already be past this entry.
                lbl_imgCount.BeginInvoke(new Action(() => { UpdateFileCount(); }));
                lbl_fileSize.BeginInvoke(new Action(() => { UpdateFileSize(); }));
            }
        }

        /// <summary>
        /// Runs back on the UI thread once DoWork returns; when no files were accepted, the status
        /// goes back to the tab's drag-and-drop prompt.
        /// </summary>
        private void bgw_DragDrop_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EnableUIButtons();
            if (controller_main.GetFilePathListCount() > 0)
            {
                UpdateStatus("Ready to process");
                UpdateFileCount();
                UpdateFileSize();
                btn_process.Enabled = true;
                btn_clear.Enabled = true;
            }
            else UpdateStatus("Waiting...");
        }
        #endregion
        #region Process / Clear / Load
        private void btn_process_Click(object sender, EventArgs e)
        {
            // When the overwrite warning is on, the job starts only on OK, but the checkbox is
            // applied in both cases, so ticking it and then cancelling still turns the warning
            // off.
            if(controller_main.getOverwriteValue())
            {
                using (var overwritePopup = new view_OverwritePrompt())
                {
                    var result = overwritePopup.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        startProcess();
                    }
                    if (overwritePopup.cbx_val) controller_main.disableOverwritePopup();
                }
            } else
            {
                startProcess();
            }    
        }
        private void startProcess()
        { 
            // SelectedItem is never null here because UpdateComboBox always selects index 0.
            if (cmb_profiles.SelectedItem.ToString().Equals("Custom"))
            {
                if (tbx_customHeight.Text.Trim() == "")
                {
                    tbx_customHeight.Text = "0";
                }
                if (tbx_customWidth.Text.Trim() == "")
                {
                    tbx_customWidth.Text = "0";
                }

                int inputTest;
                // Index 0 holds height and index 1 width; text that does not parse, such as pasted
                // letters or a value past int.MaxValue like 99999999999, becomes 0, while "1200"
                // becomes 1200.
                if (int.TryParse(tbx_customHeight.Text, out inputTest) || tbx_customHeight.Text == "0")
                {
                    controller_main.CustomDimensions[0] = inputTest;
                }
                else
                {
                    controller_main.CustomDimensions[0] = 0;
                }
                if (int.TryParse(tbx_customWidth.Text, out inputTest))
                {
                    controller_main.CustomDimensions[1] = inputTest;
                }
                else
                {
                    controller_main.CustomDimensions[1] = 0;
                }
            }

            // Preset dimensions are applied only outside the PDF tab; the preset name is still
            // stored for every job.
            if (tabControl1.TabPages[tabControl1.SelectedIndex].Name != "tab_PDF")
            {
                controller_main.SetJobDimensions(cmb_profiles.SelectedItem.ToString());
            }
            controller_main.SelectedPreset = cmb_profiles.SelectedItem.ToString();
            view_Progress = new view_Progress(controller_main);
            controller_main.SelectedPage = tabControl1.TabPages[tabControl1.SelectedIndex].Name;
            // Resets the combo to its first entry before the job; the chosen preset was already
            // captured into SelectedPreset just above.
            UpdateComboBox();
            // Modal, so ResetUI runs only after the progress dialog closes, and it empties the
            // queue whatever the job's outcome.
            view_Progress.ShowDialog();
            ResetUI();
        }
        private void btn_clear_Click(object sender, EventArgs e)
        {
            ResetUI();
            controller_main.ClearFileList();
            // The cleanup directories are processed before their list is cleared; reversing these
            // two calls would leave nothing for CleanupDirs to act on.
            controller_main.CleanupDirs(false);
            controller_main.ClearCleanupDirs();
        }
        private void btn_folderPick_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UpdateStatus("Loading");
                DisableUIButtons();
                List<string> FilePath = new List<string>();
                // The folder path itself is queued as the single entry, in the same list shape a
                // one-item drop produces.
                FilePath.Add(fbd.SelectedPath);
                bgw_DragDrop.RunWorkerAsync(FilePath);
            }
        }
        private void btn_filePick_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = true;
            // The filter follows the current tab; if neither tab name matches, the dialog opens
            // with no filter.
            if (controller_main.SelectedPage == "tab_IMG")
            {
                ofd.Filter = "Image Files (*.*)|*.jpeg; *.jpg; *.bmp; *.png; *.gif; *.|All files (*.*)|*.*";
            } else if (controller_main.SelectedPage == "tab_PDF")
            {
                ofd.Filter = "PDF Files (*.pdf)|*.pdf|All files (*.*)|*.*";
            }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                UpdateStatus("Loading");
                DisableUIButtons();
                List<string> FilePath = new List<string>();
                foreach (String file in ofd.FileNames)
                {
                    FilePath.Add(file);
                }
                bgw_DragDrop.RunWorkerAsync(FilePath);
            }
        }
        #endregion
        #region UI Logic
        /// <summary>
        /// The queue is shared by both tabs, so only the visible tab's label is refreshed;
        /// switching tabs calls this again to bring the other label up to date.
        /// </summary>
        private void UpdateFileCount()
        {
            if (controller_main.SelectedPage == "tab_IMG")
            {
                if (controller_main.GetFilePathListCount() != 0)
                {
                    lbl_imgCount.Text = "Files loaded: " + controller_main.GetFilePathListCount().ToString();
                }
                else
                {
                    lbl_imgCount.Text = "Files loaded: 0";
                }
                lbl_imgCount.Left = (tabControl1.Width - lbl_imgCount.Width) / 2;
            }
            else if (controller_main.SelectedPage == "tab_PDF")
            {
                if (controller_main.GetFilePathListCount() != 0)
                {
                    lbl_pdfCount.Text = "Files loaded: " + controller_main.GetFilePathListCount().ToString();
                }
                else
                {
                    lbl_pdfCount.Text = "Files loaded: 0";
                }
                lbl_pdfCount.Left = (tabControl1.Width - lbl_pdfCount.Width) / 2;
            }
        }
        private void UpdateStatus(String text)
        {
            if (controller_main.SelectedPage == "tab_IMG")
            {
                // "Waiting..." is turned into the tab's own idle prompt; any other text is shown
                // as given.
                if (text == "Waiting...") text = "Drag and drop images here...";
                lbl_imgStatus.Text = text;
                lbl_imgStatus.Left = (tabControl1.Width - lbl_imgStatus.Width) / 2;
            } else if(controller_main.SelectedPage == "tab_PDF")
            {
                if (text == "Waiting...") text = "Drag and drop PDF's here...";
                lbl_pdfStatus.Text = text;
                lbl_pdfStatus.Left = (tabControl1.Width - lbl_pdfStatus.Width) / 2;
            }
        }
        private void UpdateFileSize()
        {
            // Converts bytes to megabytes by two divisions; e.g. 5,242,880 bytes shows as "5.00".
            decimal temp = controller_main.PreJobSize / 1024 / 1024;
            lbl_fileSize.Text = "Total file size: " + temp.ToString("0.00") + " Mb total";
            lbl_fileSize.Left = (tabControl1.Width - lbl_fileSize.Width) / 2;
        }
        /// <summary>
        /// Disabling pick buttons during a load keeps RunWorkerAsync from being called while the
        /// worker is busy, which would throw.
        /// </summary>
        private void DisableUIButtons()
        {
            lbl_loading.Visible = true;
            pb_spinner.Visible = true;
            lbl_imgStatus.Visible = false;
            btn_filePick.Enabled = false;
            btn_folderPick.Enabled = false;
            btn_clear.Enabled = false;
            btn_clear.BackgroundImage = Properties.Resources.btn_clear_disabled;
            btn_process.Enabled = false;
            btn_process.BackgroundImage = Properties.Resources.btn_resize_disabled;
        }
        /// <summary>
        /// Clear and process are enabled only when something was queued; otherwise they stay
        /// disabled from DisableUIButtons.
        /// </summary>
        private void EnableUIButtons()
        {
            lbl_loading.Visible = false;
            pb_spinner.Visible = false;
            lbl_imgStatus.Visible = true;

            //Hardcoded for IMG page...
            if (controller_main.GetFilePathListCount() > 0)
            {
                btn_clear.Enabled = true;
                btn_process.Enabled = true;
                btn_process.BackgroundImage = Properties.Resources.btn_resize;
                btn_clear.BackgroundImage = Properties.Resources.btn_clear;
            }
            btn_filePick.Enabled = true;
            btn_filePick.BackgroundImage = Properties.Resources.btn_file;
            btn_folderPick.Enabled = true;
            btn_folderPick.BackgroundImage = Properties.Resources.btn_folder;
        }

        private void ResetUI()
        {
            // The list is emptied first so the count and status refreshes that follow show the
            // empty state.
            controller_main.ClearFileList();
            UpdateFileCount();
            UpdateFileSize();
            UpdateStatus("Waiting...");
            btn_process.Enabled = false;
            btn_clear.Enabled = false;
            btn_process.BackgroundImage = Properties.Resources.btn_resize_disabled;
            btn_clear.BackgroundImage = Properties.Resources.btn_clear_disabled;
        }
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            // Stored before the refreshes because both read SelectedPage to pick the tab's labels;
            // the queued files are kept across tab switches.
            controller_main.SelectedPage = e.TabPage.Name;
            UpdateComboBox();
            UpdateFileCount();
        }

        private void cmb_profiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing Custom always resets both boxes to "0", including when UpdateComboBox
            // reselects it, so earlier custom values do not carry over.
            if (cmb_profiles.SelectedItem.Equals("Custom"))
            {
                tbx_customHeight.Visible = true;
                lbl_customWidth.Visible = true;
                lbl_customHeight.Visible = true;
                tbx_customWidth.Visible = true;
                tbx_customHeight.Text = "0";
                tbx_customWidth.Text = "0";
            }
            else
            {
                lbl_customHeight.Visible = false;
                tbx_customHeight.Visible = false;
                lbl_customWidth.Visible = false;
                tbx_customWidth.Visible = false;
            }
        }

        private void pb_brandBox_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.vendor.example/information");
        }



        static void OnProcessExit(object sender, EventArgs e)
        {
        }
        private void tbx_customWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Paste does not go through this filter, which is why startProcess still parses the
            // text and falls back to 0.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar); // this will allow all control chars such as Back, Del, Copy and paste(ctrl+c, ctrl+v)
        }

        private void tbx_customHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar); // this will allow all control chars such as Back, Del, Copy and paste(ctrl+c, ctrl+v)
        }
        #endregion
    }
}
