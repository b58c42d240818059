using System;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Cmod;
using TelneVo.Setup;

namespace Tests.Scripting
{
    /// <summary>
    /// The sample product MAX17260 loaded as TelneVo loads it, on the connected adapter stand-in,
    /// and the answer to the message box that an action opens.
    /// </summary>
    public abstract class ConnectedSampleData : IDisposable
    {
        protected ConnectedSampleData()
        {
            Tests.Data.SampleData.Load(Tests.Data.SampleData.SamplePath("MAX17260.xls"));
            CmodComm.Current.Scan(CMOD.FTDIMPSSE);
            CmodComm.Current.Connect(CMOD.FTDIMPSSE, 0);
        }

        public virtual void Dispose()
        {
            CmodComm.Current.Disconnect();
        }

        protected static global::TelneVo.Data.ProgramData.Register Register(string slave, string name)
        {
            return AppData.ProgramData.Device.Slave(slave)[name];
        }

        /// <summary>
        /// Runs act while a timer answers the message box it opens with Yes (or OK) or No;
        /// returns the box's caption and text, or null when no box opened.
        /// </summary>
        internal static string[] Answer(bool yes, Action act)
        {
            string[] box = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.AcceptButton != null);
                if (form == null) return;
                timer.Stop();
                box = new[] { form.Text, form.Controls[0].Controls.OfType<Label>().Single().Text };
                ((Button)(yes ? form.AcceptButton : form.CancelButton)).PerformClick();
            };
            timer.Start();
            act();
            Application.DoEvents();
            timer.Dispose();
            return box;
        }
    }
}
