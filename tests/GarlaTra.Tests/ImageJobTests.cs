/*
 * These tests cover the image-resizing tab by driving a real view_Main as a user would: they set
 * its private controls and call its handlers by name through the TestSupport helpers, and they
 * answer modal dialogs with callbacks registered before the click that opens them. Each test
 * builds its JPEGs or zips in fresh folders, queues them by dropping or picking, then starts
 * processing. It then checks the files on disk, the count and size labels, the controller's
 * cleanup list and the registry-backed OverwriteValue setting. One test instead runs GarlaTra.exe
 * under mono with a home folder of its own, to see what a first start writes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using GarlaTra.Controller;
using Microsoft.Win32;
using Xunit;
using static GarlaTra.Tests.TestSupport;

namespace GarlaTra.Tests
{
    /// <summary>The Images tab, driven through view_Main as a user drives it.</summary>
    public class ImageJobTests
    {
        /// <summary>
        /// xUnit makes a new instance for each Fact, so Start runs before every test.
        /// </summary>
        public ImageJobTests()
        {
            Start();
        }

        [Fact]
        public void FirstStartWritesTheDefaultsAndListsTheProfilesWithCustom()
        {
            // GarlaTra itself, with a home of its own: Mono keeps the registry under it.
            string home = NewDir();
            string garlaTra = Path.Combine(Path.GetDirectoryName(typeof(ImageJobTests).Assembly.Location), "GarlaTra.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + garlaTra + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            string settings = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "telnonix", "garlatra", "values.xml");
            string profiles = Path.Combine(home, ".config", "Telnonix", "profiles.dat");
            using (Process process = Process.Start(start))
            {
                // The process is only killed once both files exist and the profiles file is
                // non-empty, so the asserts below read finished first-start output.
                Pump(() => File.Exists(settings) && File.Exists(profiles) && new FileInfo(profiles).Length > 0);
                process.Kill();
            }
            // The raw file text is compared, so the line break inside the element must match how
            // the registry file is laid out exactly.
            Assert.Contains("<value name=\"OverwriteValue\"\ntype=\"string\">true</value>", File.ReadAllText(settings));
            // Each line of profiles.dat is Key|Value, in the order GenerateDefaultList returns the
            // defaults.
            Assert.Equal(new controller_Main().GenerateDefaultList().Select(p => p.Key + "|" + p.Value), File.ReadAllLines(profiles));

            using (view_Main main = new view_Main())
            {
                ComboBox profileList = Field<ComboBox>(main, "cmb_profiles");
                // The list is the default keys followed by one extra "Custom" entry, with the
                // first default selected.
                Assert.Equal(new controller_Main().GenerateDefaultList().Keys.Concat(new[] { "Custom" }), profileList.Items.Cast<string>());
                Assert.Equal(0, profileList.SelectedIndex);
                Assert.Equal("tab_IMG", Field<TabControl>(main, "tabControl1").SelectedTab.Name);
                Assert.Equal(Color.FromArgb(255, 255, 255), ((Bitmap)Field<PictureBox>(main, "pb_brandBox").Image).GetPixel(10, 10));
            }
        }

        [Fact]
        public void DroppedFolderQueuesItsImagesOnlyAndShowsCountAndSize()
        {
            string dir = NewDir();
            // The second image sits in a subfolder, so a count of 2 shows the dropped folder is
            // searched recursively.
            string a = MakeJpeg(Path.Combine(dir, "a.jpg"), 110, 80);
            string b = MakeJpeg(Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName, "b.jpg"), 110, 80);
            // This file has an image name but text bytes; leaving it out of the count shows files
            // are judged by content, not extension.
            File.WriteAllText(Path.Combine(dir, "notes.jpg"), "not an image");
            using (view_Main main = MainWithDropped(dir))
            {
                Assert.Equal("Files loaded: 2", Field<Label>(main, "lbl_imgCount").Text);
                // The label shows both sizes summed in MiB with two decimals; for example, 786,432
                // bytes each gives 1,572,864 / 1024 / 1024 = "1.50".
                decimal mb = (new FileInfo(a).Length + new FileInfo(b).Length) / 1024m / 1024m;
                Assert.Equal("Total file size: " + mb.ToString("0.00") + " Mb total", Field<Label>(main, "lbl_fileSize").Text);
                Assert.True(Field<Button>(main, "btn_process").Enabled);
            }
        }

        [Fact]
        public void PickersStayOffUntilTheirFilesAreLoaded()
        {
            // Mono's file dialog makes thumbnails of the images it lists and, answered while it
            // does, never closes. It first opens in the working folder, and its image filter
            // doesn't list photo.dat, which GarlaTra takes as a JPEG by its bytes.
            string dir = NewDir();
            string image = MakeJpeg(Path.Combine(dir, "photo.dat"), 110, 80);
            string workingDir = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                using (view_Main main = new view_Main())
                {
                    main.Show();
                    Pick(main, "btn_filePick_Click", image);
                    Pick(main, "btn_folderPick_Click", dir);
                    // The folder holds only photo.dat, so a count of 2 means the same file was
                    // queued once by each picker.
                    Assert.Equal("Files loaded: 2", Field<Label>(main, "lbl_imgCount").Text);
                }
            }
            finally
            {
                // The working folder is restored even when an assert fails, so later tests do not
                // start in this test's folder.
                Environment.CurrentDirectory = workingDir;
            }
        }

        /// <summary>Clicks a picker and answers Mono's dialog with the path, as the user does.</summary>
        private static void Pick(view_Main main, string click, string path)
        {
            // The answer is registered before the click because the dialog runs modally inside the
            // handler, and the click only returns once the callback has closed it.
            Answer<Form>(f => f.GetType().Name == "DialogForm", f =>
            {
                CommonDialog dialog = Field<CommonDialog>(f, "owner");
                // The folder picker takes the path through SelectedPath and its OK button; the
                // file picker takes it typed into its name box and its open button.
                if (dialog is FolderBrowserDialog)
                {
                    ((FolderBrowserDialog)dialog).SelectedPath = path;
                    Field<Button>(dialog, "okButton").PerformClick();
                }
                else
                {
                    Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
                    Field<Button>(dialog, "openSaveButton").PerformClick();
                }
            });
            Call(main, click, main, System.EventArgs.Empty);
            // A second pick now would start the busy loader again.
            Assert.False(Field<Button>(main, "btn_filePick").Enabled);
            Assert.False(Field<Button>(main, "btn_folderPick").Enabled);
            // The pickers are checked as disabled before Loaded and enabled after it, so the order
            // of these asserts around Loaded matters.
            Loaded(main);
            Assert.True(Field<Button>(main, "btn_filePick").Enabled);
        }

        [Fact]
        public void WidthProfileResizesInPlaceAndShowsSpaceSaved()
        {
            string image = MakeJpeg(Path.Combine(NewDir(), "photo.jpg"), 1100, 800);
            using (view_Main main = MainWithDropped(image))
            {
                Field<ComboBox>(main, "cmb_profiles").SelectedItem = "Image Center (550px Width)";
                // The returned function is called after processing to read the text the progress
                // form showed when it was closed.
                var shown = CloseProgressWhenDone();
                Call(main, "startProcess");
                // The 1100x800 photo goes to 550 wide, with the height kept in proportion: 800 ×
                // 550 / 1100 = 400.
                Assert.Equal(new Size(550, 400), SizeOf(image));
                Assert.StartsWith("Done! Space saved: ", shown());
                // A finished run empties the queue.
                Assert.Equal("Files loaded: 0", Field<Label>(main, "lbl_imgCount").Text);
            }
        }

        [Fact]
        public void CustomSizeIsExactWithBothBoxesAndProportionalWithOneBlank()
        {
            string image = MakeJpeg(Path.Combine(NewDir(), "photo.jpg"), 1100, 800);
            using (view_Main main = MainWithDropped(image))
            {
                Field<ComboBox>(main, "cmb_profiles").SelectedItem = "Custom";
                Field<TextBox>(main, "tbx_customWidth").Text = "300";
                Field<TextBox>(main, "tbx_customHeight").Text = "300";
                CloseProgressWhenDone();
                Call(main, "startProcess");
                // With both boxes filled, the image gets exactly 300x300 even though this changes
                // its aspect ratio.
                Assert.Equal(new Size(300, 300), SizeOf(image));

                // The queue was emptied by the run, so the now 300x300 file is queued again.
                Drop(main, image);
                Field<ComboBox>(main, "cmb_profiles").SelectedItem = "Custom";
                Field<TextBox>(main, "tbx_customWidth").Text = " ";
                Field<TextBox>(main, "tbx_customHeight").Text = "150";
                CloseProgressWhenDone();
                Call(main, "startProcess");
                // The blank width is rewritten as "0", and the height of 150 scales the square
                // 300x300 image to 150x150.
                Assert.Equal("0", Field<TextBox>(main, "tbx_customWidth").Text);
                Assert.Equal(new Size(150, 150), SizeOf(image));
            }
        }

        /// <summary>A zip holding one 1100x800 photo.jpg.</summary>
        private static string ZipOfPhoto()
        {
            string dir = NewDir();
            MakeJpeg(Path.Combine(dir, "photo.jpg"), 1100, 800);
            string zip = Path.Combine(NewDir(), "photos.zip");
            ZipFile.CreateFromDirectory(dir, zip);
            return zip;
        }

        [Fact]
        public void ZipIsResizedAndWrittenBackOverTheOriginal()
        {
            string zip = ZipOfPhoto();
            using (view_Main main = MainWithDropped(zip))
            {
                controller_Main controller = Field<controller_Main>(main, "controller_main");
                // Each cleanupDirs entry is an array whose second item, as used here, is the
                // folder the zip was extracted to.
                string extracted = controller.cleanupDirs.Single()[1];
                Assert.Equal("Files loaded: 1", Field<Label>(main, "lbl_imgCount").Text);
                CloseProgressWhenDone();
                Call(main, "startProcess");
                // After processing, the extracted folder is deleted and dropped from the cleanup
                // list.
                Assert.False(Directory.Exists(extracted));
                Assert.Empty(controller.cleanupDirs);
            }
            // The zip is reopened after the form is disposed, and its photo.jpg entry is checked
            // at 550x400, showing the resized image was written back.
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            using (Stream entry = archive.GetEntry("photo.jpg").Open())
            using (Image image = Image.FromStream(entry))
            {
                Assert.Equal(new Size(550, 400), image.Size);
            }
        }

        [Fact]
        public void ClearEmptiesTheQueueAndDeletesExtractedZips()
        {
            string zip = ZipOfPhoto();
            byte[] before = File.ReadAllBytes(zip);
            using (view_Main main = MainWithDropped(zip))
            {
                controller_Main controller = Field<controller_Main>(main, "controller_main");
                string extracted = controller.cleanupDirs.Single()[1];
                Call(main, "btn_clear_Click", main, System.EventArgs.Empty);
                Assert.Equal(0, controller.GetFilePathListCount());
                Assert.Equal("Files loaded: 0", Field<Label>(main, "lbl_imgCount").Text);
                Assert.False(Directory.Exists(extracted));
                Assert.Empty(controller.cleanupDirs);
            }
            // Clearing leaves the original zip byte for byte as it was.
            Assert.Equal(before, File.ReadAllBytes(zip));
        }

        [Fact]
        public void OverwritePromptCancelKeepsFilesAndDontAskAgainStopsIt()
        {
            // Setting OverwriteValue to "true" before the test means the overwrite prompt will
            // appear.
            SetSetting("OverwriteValue", "true");
            string image = MakeJpeg(Path.Combine(NewDir(), "photo.jpg"), 1100, 800);
            using (view_Main main = MainWithDropped(image))
            {
                int prompts = 0;
                Answer<view_OverwritePrompt>(p => true, p =>
                {
                    prompts++;
                    // Ticking "don't ask" and then cancelling counts the prompt once, leaves the
                    // image at 1100x800, and still stores "false".
                    Field<CheckBox>(p, "cbx_dontAsk").Checked = true;
                    Field<Button>(p, "btn_cancel").PerformClick();
                });
                Call(main, "btn_process_Click", main, System.EventArgs.Empty);
                Assert.Equal(1, prompts);
                Assert.Equal(new Size(1100, 800), SizeOf(image));
                Assert.Equal("false", Registry.CurrentUser.OpenSubKey(@"Software\Telnonix\garlaTra").GetValue("OverwriteValue"));

                CloseProgressWhenDone();
                // The second answer would close any prompt; since the count stays at 1, no prompt
                // was shown and the run went ahead to 550x400.
                using (Answer<view_OverwritePrompt>(p => true, p => { prompts++; p.Close(); }))
                {
                    Call(main, "btn_process_Click", main, System.EventArgs.Empty);
                }
                Assert.Equal(1, prompts);
                Assert.Equal(new Size(550, 400), SizeOf(image));
            }
            // OverwriteValue is put back to "true" so later tests see the prompt again.
            SetSetting("OverwriteValue", "true");
        }
    }
}
