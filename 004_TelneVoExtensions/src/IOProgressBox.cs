/*
 * Runs a burst I/O job over a set of bits behind a progress box. Start rejects a disconnected
 * device and flattens the targets: registers are expanded to their bits, loose bits are added, and
 * duplicates are removed. It then runs the worker synchronously with the subclass's OnDoWork as
 * the work handler and communication QoS on. Subclasses report progress through ProgressCallback,
 * whose false result means cancellation was requested, and finish with CompleteProgress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TelneVo.Data;
using static TelneVo.Data.ProgramData;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Setup;

namespace TelneVo.Extensions
{
    public abstract class IOProgressBox
    {
        private ProgressBoxWorker m_ProgressBoxWorker;

        protected abstract void OnDoWork(object sender, EventArgs e);

        protected Bit[] TargetBits { get; private set; }

        public string Caption
        {
            get { return m_ProgressBoxWorker.Caption; }
            set { m_ProgressBoxWorker.Caption = value; }
        }

        public string Message
        {
            get { return m_ProgressBoxWorker.Message; }
            set { m_ProgressBoxWorker.Message = value; }
        }

        public bool Cancellable
        {
            get { return m_ProgressBoxWorker.Cancellable; }
            set { m_ProgressBoxWorker.Cancellable = value; }
        }

        public string InProgressMessage { get; set; }
        public string CompletionMessage { get; set; }

        protected IOProgressBox(Form form)
        {
            m_ProgressBoxWorker = new ProgressBoxWorker(form);
        }

        private void start()
        {
            m_ProgressBoxWorker.DoWork += OnDoWork;

            // A 0 to 100 range with step 1 matches the percentages passed to ProgressCallback.
            m_ProgressBoxWorker.SetProgressBarBlockStyle(0, 100, 1);

            AppData.CmodComm.QoS = true;
            // The finally block turns QoS back off even when the worker throws.
            try
            {
                m_ProgressBoxWorker.RunWorkerSync();
            }
            finally
            {
                AppData.CmodComm.QoS = false;
            }

            // An error captured by the worker is rethrown on the caller, after QoS is restored.
            if (m_ProgressBoxWorker.Error != null) throw m_ProgressBoxWorker.Error;
        }

        protected bool ProgressCallback(int progress)
        {
            // Example: "Reading " at 40 gives "Reading  ... 40%", with two spaces because the
            // message ends in one; an empty or non-meaningful message shows "".
            string progressMsg = InProgressMessage.IsNotMeaningful() ? "" : MyString.Format("{0} ... {1}%", InProgressMessage, progress);
            m_ProgressBoxWorker.UpdateProgress(progress, progressMsg);

            // Returns true to keep going and false once the user has asked to cancel.
            return !m_ProgressBoxWorker.CancellationPending;
        }

        protected void CompleteProgress()
        {
            // Without a completion message, it falls back to the in-progress text at 100%.
            string progressMsg = CompletionMessage.IsMeaningful() ? CompletionMessage : MyString.Format("{0} ... {1}%", InProgressMessage, 100);
            m_ProgressBoxWorker.CompleteProgress(progressMsg);
            Thread.Sleep(100);
        }

        public void Start(IEnumerable<IRegisterOrBit> targets)
        {
            if (!AppData.IsCmodConnected) throw Exceptions.CMODNotConnException;

            var registers = targets.OfType<Register>();
            var bits = targets.OfType<Bit>();
            // Distinct ensures a bit listed directly and also inside a listed register is
            // processed once.
            TargetBits = registers.Bits().Concat(bits).Distinct().ToArray();

            // With no bits, it returns without showing the progress box.
            if (TargetBits.NullOrEmpty()) return;

            start();
        }
    }
}
