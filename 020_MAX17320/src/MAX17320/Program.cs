using System;
using System.IO;
using System.Windows.Forms;

namespace MAX17320
{
    public static class Program
    {
        /// <summary>
        /// Shows the splash screen (unless it was disabled there last time), opens the adapter
        /// channel where the chip answers, reads the chip's 112 NV words and runs the
        /// configuration wizard on them.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SettingsFile settings = new SettingsFile();
            settings.SetPathCreate(Path.Combine(Application.StartupPath, "MAX17320.ini"));
            SplashScreen splash = new SplashScreen();
            settings.Read("DisableSplash", ref splash.disable);
            splash.startup = true;
            splash.displaytime = 3000;
            splash.ShowDialog();
            settings.Write("DisableSplash", splash.disable);

            MAXUSBInterfaceRevB adapter = new MAXUSBInterfaceRevB();
            adapter.Scan();
            if (!adapter.AdaptorOK)
            {
                MessageBox.Show("No adapter with a MAX17320 was found.", "MAX17320");
                return;
            }
            BC15Class bc15 = new BC15Class(adapter);
            ConfigWizard wizard = CreateWizard(bc15);
            bc15.ReadLoop.Sync(wizard);
            bc15.ReadLoop.Start();
            Application.Run(wizard);
            bc15.ReadLoop.Pause();
            adapter.Close();
        }

        /// <summary>
        /// Reads the chip's 112 NV words and opens the wizard on them.
        /// </summary>
        public static ConfigWizard CreateWizard(BC15Class bc15)
        {
            return new ConfigWizard(bc15, bc15.ReadNV());
        }
    }
}
