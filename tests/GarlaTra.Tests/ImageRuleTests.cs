/*
 * Exercises the image tab's rules through the same controller_Main calls the main window makes:
 * resizing by a profile, EXIF orientation, which files get queued by their leading bytes, how
 * folders and zips are expanded, and how profiles are loaded. Each test sets a job with
 * SetJobDimensions, then runs ProcessFiles on a file made or copied for it. ProcessFiles rewrites
 * the file in place, so the result is read back from the same path. Tests that queue files call
 * SortFileList first and then feed each path it returns to setFilePathList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GarlaTra.Controller;
using Xunit;
using static GarlaTra.Tests.TestSupport;

namespace GarlaTra.Tests
{
    /// <summary>The rules the image jobs rest on, through controller_Main as view_Main calls it.</summary>
    public class ImageRuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own controller and the
        /// settings it sets never reach another test.
        /// </summary>
        private readonly controller_Main controller;

        public ImageRuleTests()
        {
            Start();
            controller = new controller_Main();
            // Tab choice decides which rules apply, image signatures here, so it must be set
            // before any file is queued or processed.
            controller.SelectedPage = "tab_IMG";
        }

        /// <summary>
        /// Sets the profile, processes the file in place, and returns its new pixel size. The
        /// profile has to be set first, because ProcessFiles uses whatever job dimensions are
        /// current.
        /// </summary>
        private Size Resize(string image, string profile)
        {
            controller.SetJobDimensions(profile);
            controller.ProcessFiles(image);
            return SizeOf(image);
        }

        [Fact]
        public void OneAxisProfilesScaleProportionallyAndNeverEnlarge()
        {
            string dir = NewDir();
            // A one-axis profile keeps the aspect ratio: a height of 600 on 1100x800 gives a width
            // of 1100 * 600 / 800 = 825.
            Assert.Equal(new Size(825, 600), Resize(MakeJpeg(Path.Combine(dir, "a.jpg"), 1100, 800), "Gallery (600px Height)"));
            // Truncated, not rounded: 3000 * 550 / 4000 = 412.5.
            Assert.Equal(new Size(550, 412), Resize(MakeJpeg(Path.Combine(dir, "b.jpg"), 4000, 3000), "Image Center (550px Width)"));
            // The 2000px width limit is above the 1100px source, so the image keeps its size and
            // is not enlarged.
            Assert.Equal(new Size(1100, 800), Resize(MakeJpeg(Path.Combine(dir, "c.jpg"), 1100, 800), "Design (2000px Width)"));
        }

        [Fact]
        public void ExifOrientationIsAppliedBeforeSizingAndAnUnknownOneLeavesTheFile()
        {
            string rotated = CopyOfData("rotated.jpg");
            // With these custom values the test expects the width limit to be 10; the result below
            // shows which slot that is.
            controller.CustomDimensions = new List<int> { 0, 10 };
            // 40x20 stored, orientation 6: upright it is 20x40, so 10 wide is 10x20.
            Assert.Equal(new Size(10, 20), Resize(rotated, "Custom"));

            string unknown = CopyOfData("orientation9.jpg");
            // The bytes are kept so the file can be compared whole: an unknown orientation value
            // must leave the file untouched, not just the same size.
            byte[] before = File.ReadAllBytes(unknown);
            Resize(unknown, "Custom");
            Assert.Equal(before, File.ReadAllBytes(unknown));
        }

        [Fact]
        public void EachTabQueuesOnlyItsOwnFileSignatures()
        {
            string dir = NewDir();
            // Only a.txt, whose one byte matches just the start of a.bmp's prefix, and empty.jpg,
            // which has no bytes, fail on every signature. The names end in .jpg and so on, yet
            // only the leading bytes decide.
            Dictionary<string, byte[]> files = new Dictionary<string, byte[]> {
                { "a.bmp", new byte[] { 0x42, 0x4D, 1 } },
                { "a.gif", new byte[] { 0x47, 0x49, 0x46, 1 } },
                { "a.png", new byte[] { 137, 80, 78, 71, 1 } },
                { "a.tif", new byte[] { 73, 73, 42, 1 } },
                { "b.tif", new byte[] { 77, 77, 42, 1 } },
                // Any JPEG marker after FF D8 FF, not only the JFIF one.
                { "a.jpg", new byte[] { 255, 216, 255, 225, 1 } },
                { "a.pdf", new byte[] { 0x25, 0x50, 0x44, 0x46, 1 } },
                { "a.txt", new byte[] { 0x42 } },
                { "empty.jpg", new byte[0] }
            };
            foreach (var file in files) File.WriteAllBytes(Path.Combine(dir, file.Key), file.Value);
            foreach (string path in controller.SortFileList(new List<string> { dir })) controller.setFilePathList(path);
            // Compared in ordinal order so the test does not rest on the order the directory lists
            // its files.
            Assert.Equal(new[] { "a.bmp", "a.gif", "a.jpg", "a.png", "a.tif", "b.tif" },
                controller.GetFilePathList().Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            // PreJobSize is the total byte count of the queued files: 3 + 4 + 5 + 4 + 4 + 5 = 25.
            // The unqueued files add nothing.
            Assert.Equal(25, controller.PreJobSize);

            // On the PDF tab the same folder yields only the PDF, so the queue depends on the tab
            // chosen at the time of the call.
            controller.SelectedPage = "tab_PDF";
            foreach (string path in controller.SortFileList(new List<string> { dir })) controller.setFilePathList(path);
            Assert.Equal(new[] { "a.pdf" }, controller.GetFilePathList().Select(Path.GetFileName));
        }

        [Fact]
        public void FoldersAndZipsExpandAndAMissingPathIsLoggedAndSkipped()
        {
            string dir = NewDir();
            // The file sits two folders below the one passed in, so the expansion has to recurse.
            string nested = Directory.CreateDirectory(Path.Combine(dir, "x", "y")).FullName;
            File.WriteAllText(Path.Combine(nested, "deep.txt"), "deep");
            string zipped = NewDir();
            File.WriteAllText(Path.Combine(zipped, "inner.txt"), "inner");
            // A renamed zip is still a zip: the test is on its leading bytes.
            string zip = Path.Combine(dir, "archive.dat");
            ZipFile.CreateFromDirectory(zipped, zip);
            string missing = Path.Combine(dir, "missing.jpg");
            // Clearing the crash log first means the check below only sees what this run wrote.
            File.Delete(Path.Combine(AppData, "Crashlog.txt"));

            // One folder, one zip and one path that does not exist all go in a single call; the
            // missing one must not stop the other two.
            List<string> sorted = controller.SortFileList(new List<string> { Path.Combine(dir, "x"), zip, missing });

            Assert.Equal(new[] { "deep.txt", "inner.txt" }, sorted.Select(Path.GetFileName));
            // The zip gets one cleanup entry: its own path first, then the folder under AppData it
            // was extracted into.
            Assert.Equal(zip, controller.cleanupDirs.Single()[0]);
            Assert.StartsWith(AppData, controller.cleanupDirs.Single()[1]);
            Assert.Contains("missing.jpg", File.ReadAllText(Path.Combine(AppData, "Crashlog.txt")));
            // Removes the extracted folder and crash log so later tests start from the usual
            // state.
            controller.CleanupDirs(false);
            File.Delete(Path.Combine(AppData, "Crashlog.txt"));
        }

        [Fact]
        public void ProfilesComeFromProfilesDatWithCustomLast()
        {
            string profiles = Path.Combine(AppData, "profiles.dat");
            // profiles.dat under AppData is shared by every test, so its text is kept and put back
            // in the finally block.
            string original = File.ReadAllText(profiles);
            try
            {
                // There are three lines: a valid one, one with no separator, and one whose value
                // has no number after the axis letter.
                File.WriteAllText(profiles, "Thumb (100px Width)|w100\nno separator\nBroken|wide\n");
                // A new controller is built after the write so it reads the edited file; the one
                // from the constructor was made before it.
                controller_Main edited = new controller_Main();
                edited.SelectedPage = "tab_IMG";
                // The line with no separator is dropped. "Broken" is still listed by name, and
                // Custom comes last after the file's entries.
                Assert.Equal(new[] { "Thumb (100px Width)", "Broken", "Custom" }, edited.GetPresetList().Keys);

                string dir = NewDir();
                edited.SetJobDimensions("Thumb (100px Width)");
                edited.ProcessFiles(MakeJpeg(Path.Combine(dir, "a.jpg"), 1100, 800));
                // Width 100 on 1100x800 gives a height of 800 * 100 / 1100 = 72.7, cut down to 72.
                Assert.Equal(new Size(100, 72), SizeOf(Path.Combine(dir, "a.jpg")));
                // A value whose number does not parse sets no limit.
                edited.SetJobDimensions("Broken");
                edited.ProcessFiles(MakeJpeg(Path.Combine(dir, "b.jpg"), 1100, 800));
                Assert.Equal(new Size(1100, 800), SizeOf(Path.Combine(dir, "b.jpg")));
            }
            finally
            {
                // Runs even when an assert fails, so the edited profiles never reach later tests.
                File.WriteAllText(profiles, original);
            }
        }
    }
}
