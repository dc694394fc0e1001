using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using Microsoft.Win32;
using GarlaTra;
using Xunit;

namespace GarlaTra.Tests
{
    /// <summary>
    /// Runs the tests against a Telnonix folder of their own, and drives forms the way a user does.
    /// </summary>
    static class TestSupport
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "garlatra-tests-" + Guid.NewGuid().ToString("N"));

        static TestSupport()
        {
            // Mono's ApplicationData follows XDG_CONFIG_HOME, so appDataDir lands under Root.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            // The settings key that Program creates on the first start.
            Registry.CurrentUser.CreateSubKey(@"Software\Telnonix\garlaTra").Dispose();
        }

        /// <summary>
        /// Called by each test first: xunit's own synchronization context would send the forms'
        /// BackgroundWorker events to another thread.
        /// </summary>
        public static void Start()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public static string AppData
        {
            get { return Path.Combine(Root, "config", "Telnonix"); }
        }

        public static string NewDir()
        {
            return Directory.CreateDirectory(Path.Combine(Root, Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>A copy of a file under data/, to be changed by the test.</summary>
        public static string CopyOfData(string name)
        {
            string copy = Path.Combine(NewDir(), name);
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(TestSupport).Assembly.Location), "data", name), copy);
            return copy;
        }

        public static void SetSetting(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Telnonix\garlaTra"))
            {
                if (value == null) key.DeleteValue(name, false);
                else key.SetValue(name, value);
            }
        }

        /// <summary>A noisy JPEG, so that a smaller copy takes less space.</summary>
        public static string MakeJpeg(string path, int width, int height)
        {
            Random random = new Random(width + height);
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                for (int x = 0; x < width; x += 10)
                    for (int y = 0; y < height; y += 10)
                        using (Brush b = new SolidBrush(Color.FromArgb(random.Next(256), random.Next(256), random.Next(256))))
                            g.FillRectangle(b, x, y, 10, 10);
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        public static Size SizeOf(string path)
        {
            using (Image image = Image.FromFile(path)) return image.Size;
        }

        public static T Field<T>(object target, string name)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            // A base class's private field is found only on that class.
            Type type = target.GetType();
            while (type.GetField(name, flags) == null) type = type.BaseType;
            return (T)type.GetField(name, flags).GetValue(target);
        }

        public static void Call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>Runs the message loop until the condition holds.</summary>
        public static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Answers the next modal TForm once it is ready, as the user would: the timer ticks inside
        /// the dialog's own message loop.
        /// </summary>
        public static Timer Answer<TForm>(Func<TForm, bool> ready, Action<TForm> act) where TForm : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                TForm form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && ready(f));
                if (form != null)
                {
                    timer.Stop();
                    act(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Closes the progress dialog once its job is done and returns what it showed.</summary>
        public static Func<string> CloseProgressWhenDone()
        {
            string shown = null;
            Answer<view_Progress>(p => Field<Button>(p, "btn_close").Enabled, p =>
            {
                shown = Field<Label>(p, "lbl_status").Text;
                Field<Button>(p, "btn_close").PerformClick();
            });
            return () => shown;
        }

        /// <summary>Opens the main window and drops these paths on its active tab.</summary>
        public static view_Main MainWithDropped(params string[] paths)
        {
            view_Main main = new view_Main();
            main.Show();
            Drop(main, paths);
            return main;
        }

        public static void Drop(view_Main main, params string[] paths)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, paths);
            Call(main, "tab_DragDrop", main, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Loaded(main);
        }

        /// <summary>Waits until the main window has loaded what it was given.</summary>
        public static void Loaded(view_Main main)
        {
            BackgroundWorker worker = Field<BackgroundWorker>(main, "bgw_DragDrop");
            Pump(() => !worker.IsBusy);
            // Lets the queued label updates and RunWorkerCompleted run.
            for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(5); }
        }
    }
}
