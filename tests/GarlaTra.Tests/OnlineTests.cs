/*
 * Runs GarlaTra's online start and the separate Updater program against a local update portal
 * process. Portal picks a free loopback port, starts the portal DLL with dotnet, waits for its
 * ready line, and can add its CA to the user's certificate store. The main window and the Updater
 * reach it by having it set as their HTTP proxy: the default web proxy for the window, and the
 * http_proxy variable for the Updater. Portal.Recorded reads what the portal wrote to its data
 * folder, so tests can check check-ins, sent crash logs and downloads. OnlineTests puts the proxy
 * back and removes the fetched banner afterwards, so later tests run offline again.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using GarlaTra.Controller;
using Microsoft.Win32;
using Xunit;
using static GarlaTra.Tests.TestSupport;

namespace GarlaTra.Tests
{
    /// <summary>
    /// The update-portal stand-in under stubs/, on a free port of this machine, with its CA trusted.
    /// </summary>
    sealed class Portal : IDisposable
    {
        /// <summary>
        /// Each portal gets a new data folder, so recorded logs from one portal never mix with
        /// another's.
        /// </summary>
        public readonly string Data = NewDir();
        public readonly string Proxy;
        private readonly Process process;

        public Portal(string release = null, string zip = null, bool trusted = true)
        {
            // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so
            // the portal process can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Proxy = "http://127.0.0.1:" + port;
            // tests/GarlaTra.Tests/bin/<Configuration>/net48
            DirectoryInfo output = new DirectoryInfo(Path.GetDirectoryName(typeof(Portal).Assembly.Location));
            // Five Parent steps go up from the test output folder to the repository root. The
            // configuration folder name is reused so the portal is taken from the same build
            // configuration as the tests.
            string dll = Path.Combine(output.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "UpdatePortal", "bin", output.Parent.Name, "net10.0", "UpdatePortal.dll");
            string args = "\"" + dll + "\" --port " + port + " --data \"" + Data + "\"";
            // Without a release the portal is started with no --release argument, which
            // OnlyANewerReleaseOpensTheUpdatePrompt relies on for its no-prompt case.
            if (release != null) args += " --release " + release + " \"" + zip + "\"";
            process = Process.Start(new ProcessStartInfo("dotnet", args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocking on the first output line keeps any request from being sent before the
            // portal is listening; it also fails the test if the portal prints anything else.
            Assert.StartsWith("Update portal stand-in listening", process.StandardOutput.ReadLine());
            // Only when trusted is the portal's ca.crt synced into the user's certificate store.
            // Without it the HTTPS requests fail while the plain HTTP ones still work.
            if (trusted) Process.Start(new ProcessStartInfo("cert-sync", "--quiet --user \"" + Path.Combine(Data, "ca.crt") + "\"") { UseShellExecute = false }).WaitForExit();
        }

        public string Recorded(string file)
        {
            string path = Path.Combine(Data, file);
            // Returns an empty string when the portal never wrote the file, so asserts like
            // DoesNotContain work without a missing-file error.
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public void Dispose()
        {
            // Killing the process is the only shutdown step, so the next portal can get a port and
            // data folder of its own.
            process.Kill();
        }
    }

    /// <summary>The online start of view_Main, and the Updater, against the portal stand-in.</summary>
    public class OnlineTests : IDisposable
    {
        /// <summary>
        /// The default proxy at construction is kept so Dispose can restore it. StartOnline
        /// replaces it for the whole process.
        /// </summary>
        private readonly IWebProxy offline = WebRequest.DefaultWebProxy;
        private readonly string crashLog = Path.Combine(AppData, "Crashlog.txt");

        public OnlineTests()
        {
            Start();
            // Deletes any leftover crash log so the online start has no log to offer unless a test
            // writes one.
            File.Delete(crashLog);
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = offline;
            // The other tests start offline, with the bundled banner.
            File.Delete(Path.Combine(AppData, "banner"));
        }

        /// <summary>Starts GarlaTra's main window with the portal stand-in as its proxy.</summary>
        private static void StartOnline(Portal portal, Action<view_Main> check = null)
        {
            // The proxy is set before the window is built, because the online start runs during
            // construction and its requests go through it.
            WebRequest.DefaultWebProxy = new WebProxy(portal.Proxy);
            using (view_Main main = new view_Main())
            {
                // The check runs while the window is still open, right after its constructor has
                // finished the online start.
                if (check != null) check(main);
                // The banner image is disposed here, as disposing the window is not relied on to
                // release it.
                Field<PictureBox>(main, "pb_brandBox").Image.Dispose();
            }
        }

        private static Color BannerPixel(view_Main main)
        {
            // Pixel (10, 10) is read as a colour sample that tells the bundled banner apart from
            // the one the portal serves.
            return ((Bitmap)Field<PictureBox>(main, "pb_brandBox").Image).GetPixel(10, 10);
        }

        [Fact]
        public void OnlineStartShowsThePortalBannerOrTheBundledOneWhenItCantBeFetched()
        {
            // The connectivity check is plain http, the banner https: with the CA not trusted only
            // the banner fails.
            using (Portal portal = new Portal(trusted: false))
            {
                // With the CA not trusted the banner fetch fails, so the bundled banner shows; its
                // sample pixel is white.
                StartOnline(portal, main => Assert.Equal(Color.FromArgb(255, 255, 255), BannerPixel(main)));
            }
            using (Portal portal = new Portal())
            {
                // With the CA trusted the banner comes from the portal, and its sample pixel is
                // this blue.
                StartOnline(portal, main => Assert.Equal(Color.FromArgb(0x2f, 0x6d, 0xb5), BannerPixel(main)));
            }
        }

        [Fact]
        public void FirstOnlineStartChecksInOnceWithTheOsCaption()
        {
            // Clearing the setting makes this the first online start, so a check-in is due.
            SetSetting("CheckInValue", null);
            using (Portal portal = new Portal())
            {
                StartOnline(portal);
                // A second start must not check in again. The log holding exactly one line shows
                // the flag written after the first start stopped it.
                StartOnline(portal);
                string caption = "Unknown";
                foreach (string line in File.ReadAllLines("/etc/os-release"))
                    if (line.StartsWith("PRETTY_NAME=")) caption = line.Substring(12).Trim('"');
                Assert.Equal("os=" + caption.Replace(" ", "_") + " assembly=x64\n", portal.Recorded("checkins.log"));
            }
            // After the check-in the app's registry key holds the flag as the string True.
            Assert.Equal("True", Registry.CurrentUser.OpenSubKey(@"Software\Telnonix\garlaTra").GetValue("CheckInValue"));
        }

        [Fact]
        public void CrashLogIsOfferedSentOnYesOnlyAndDeletedEitherWay()
        {
            using (Portal portal = new Portal())
            {
                // The text holds &, % and + so that encoding on the way to the portal would show
                // up in the recorded log.
                File.WriteAllText(crashLog, "Method Name: x\nfailed & 100% + more\n");
                Answer<view_CrashlogPrompt>(p => true, p => Field<Button>(p, "btn_yes").PerformClick());
                StartOnline(portal);
                // The log arrives unchanged apart from one newline added after the entry.
                Assert.Equal("Method Name: x\nfailed & 100% + more\n\n", portal.Recorded("errorlogs.log"));
                Assert.False(File.Exists(crashLog));

                File.WriteAllText(crashLog, "second\n");
                // Clicking No must still delete the log, but send nothing to the portal.
                Answer<view_CrashlogPrompt>(p => true, p => Field<Button>(p, "btn_no").PerformClick());
                StartOnline(portal);
                Assert.DoesNotContain("second", portal.Recorded("errorlogs.log"));
                Assert.False(File.Exists(crashLog));
            }
        }

        [Fact]
        public void OnlyANewerReleaseOpensTheUpdatePrompt()
        {
            int prompts = 0;
            // The handler stays in place for both starts. Each prompt it answers adds one to the
            // count and is closed with No.
            using (Answer<view_UpdatePrompt>(p => true, p => { prompts++; Field<Button>(p, "btn_no").PerformClick(); }))
            {
                using (Portal portal = new Portal())
                {
                    StartOnline(portal);
                }
                // Without a release the portal offers nothing newer, so no prompt opens.
                Assert.Equal(0, prompts);
                using (Portal portal = new Portal("1.2.0", "update.zip"))
                {
                    StartOnline(portal);
                }
                Assert.Equal(1, prompts);
            }
        }

        [Theory]
        [InlineData("1.2.0", true)]
        [InlineData("1.1.4", false)]
        [InlineData("1.0.9", false)]
        // Two parts: 1.1 has no build number, so it is older than 1.1.4.
        [InlineData("1.1", false)]
        public void CompareVersIsTrueOnlyForANewerVersion(string portalVersion, bool newer)
        {
            // A fresh controller compares the portal's version with its own. An equal or older
            // version gives false, and so does 1.1, which has no build number.
            Assert.Equal(newer, new controller_Main().CompareVers(portalVersion));
        }

        [Fact]
        public void UpdaterUnpacksInsideUpdateAndTriesTheInstallerOnlyThen()
        {
            string zip = Path.Combine(NewDir(), "update.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // The archive holds a directory entry, a nested file, the installer and an entry
                // naming a parent directory. Extraction must create the folder, keep the nesting
                // and write nothing outside Update.
                archive.CreateEntry("docs/");
                foreach (string name in new[] { "docs/readme.txt", "Installer.msi", "../escaped.txt" })
                    using (StreamWriter entry = new StreamWriter(archive.CreateEntry(name).Open())) entry.Write(name);
            }
            string update = Path.Combine(AppData, "Update");
            using (Portal portal = new Portal("1.2.0", zip))
            {
                RunUpdater(portal, "https://www.update-portal.example/download/update.zip");
                Assert.Equal("Installer.msi", File.ReadAllText(Path.Combine(update, "Installer.msi")));
                Assert.Equal("docs/readme.txt", File.ReadAllText(Path.Combine(update, "docs", "readme.txt")));
                // AppData is the parent of Update, which is where the parent-directory entry would
                // have been written.
                Assert.False(File.Exists(Path.Combine(AppData, "escaped.txt")));

                // A download that fails ends the Updater, logged, without the installer left there.
                RunUpdaterThatFails(portal, "https://www.update-portal.example/download/missing.zip", "Download Failed");
            }
            // A file that only has a zip's name makes the download succeed but the extraction
            // fail.
            string broken = Path.Combine(NewDir(), "broken.zip");
            File.WriteAllText(broken, "not a zip");
            using (Portal portal = new Portal("1.2.0", broken))
            {
                RunUpdaterThatFails(portal, "https://www.update-portal.example/download/broken.zip", "Extraction Failed");
            }
        }

        private void RunUpdaterThatFails(Portal portal, string url, string failure)
        {
            // Deleted first, so the checks read only this run's log.
            File.Delete(crashLog);
            RunUpdater(portal, url);
            Assert.Contains(failure, File.ReadAllText(crashLog));
            // With no installer start logged, the Updater is shown to have stopped before trying
            // the installer.
            Assert.DoesNotContain("Installer Start Failed", File.ReadAllText(crashLog));
        }

        private static void RunUpdater(Portal portal, string url)
        {
            string updater = Path.Combine(Path.GetDirectoryName(typeof(OnlineTests).Assembly.Location), "Updater.exe");
            // The Updater runs as its own program under mono with the download URL as its only
            // argument, as the main window would start it.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + updater + "\" " + url) { UseShellExecute = false };
            // The portal is given as http_proxy so the Updater's download reaches the local
            // portal, not the host in the URL.
            start.EnvironmentVariables["http_proxy"] = portal.Proxy;
            using (Process process = Process.Start(start))
            {
                // Allows 60 seconds, then fails with a message instead of hanging the test run.
                Assert.True(process.WaitForExit(60000), "the Updater did not close");
            }
        }
    }
}
