using System;
using System.Windows.Forms;

namespace Welrizo
{
    static class Program
    {
        /// <summary>
        /// Starts the SHA-256 authenticator calculator window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
