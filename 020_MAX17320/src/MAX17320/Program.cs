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
        /// Reads the chip's 112 NV words (pages 0x18 to 0x1D and 0x0E) and opens the wizard on them.
        /// </summary>
        public static ConfigWizard CreateWizard(BC15Class bc15)
        {
            int[] nvData = new int[112];
            int[] page = new int[16];
            for (int p = 0; p < 7; p++)
            {
                bc15.ReadRegisterPage(false, p < 6 ? 0x18 + p : 0x0E, ref page);
                Array.Copy(page, 0, nvData, 16 * p, 16);
            }
            return new ConfigWizard(bc15, nvData);
        }
    }
}
