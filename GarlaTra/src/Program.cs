using System;
using System.Windows.Forms;
using Microsoft.Win32;
using GarlaTra.Controller;

namespace GarlaTra
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The settings key is read without a null check, so it is made here on the first start,
            // with the overwrite prompt switched on.
            if (controller_Main.getRegistryKey(@"Software\Telnonix\garlaTra") == null)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Telnonix\garlaTra"))
                {
                    key.SetValue("OverwriteValue", "true");
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new view_Main());
        }
    }
}
