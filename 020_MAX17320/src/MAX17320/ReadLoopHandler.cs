/*
 * Runs a repeating register read in the background. A timer tick starts the BackgroundWorker only
 * when the previous run has finished, so reads never overlap and ticks that arrive during a run
 * are dropped. The worker calls UpdateRegistersHandler off the UI thread, and on completion
 * UpdateFormHandler is called. Both delegates must be assigned before Start, or invoking them
 * throws NullReferenceException. Pause stops the timer and waits for any run in progress.
 */
using System;
using System.ComponentModel;
using System.Timers;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;

namespace MAX17320
{
    public class ReadLoopHandler
    {
        public delegate void UpdateFormDelegate();
        public UpdateFormDelegate UpdateFormHandler;
        public delegate void UpdateRegistersDelegate();
        public UpdateRegistersDelegate UpdateRegistersHandler;
        //BackgroundWorker1 Control
        private BackgroundWorker BackGroundWorker1;
        private System.Timers.Timer ReadLoopTimer;
        public int Page;
        public int Progress;
        public int[] result=new int[16];
        public bool IdleRequest = false;

        public ReadLoopHandler()
        {
            // Fixes number and date formatting to en-US on the thread that builds this object.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            this.Page = -1;
            // Starts with a 1 ms interval until SetDelayBetweenPageReads changes it.
            this.ReadLoopTimer = new System.Timers.Timer(1);
            this.ReadLoopTimer.Elapsed += new ElapsedEventHandler(this.ExecuteRead);

            this.BackGroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.BackGroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackGroundWorker1_DoWork);
            this.BackGroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackGroundWorker1_RunWorkerCompleted);
            this.BackGroundWorker1.WorkerSupportsCancellation = true;
        }

        public void Sync(Form e)
        {
            // With a form set here, Elapsed runs on that form's UI thread, so RunWorkerAsync is
            // called there and RunWorkerCompleted comes back to it.
            ReadLoopTimer.SynchronizingObject = e;
        }

        public void SetDelayBetweenPageReads(int ms)
        {
            this.ReadLoopTimer.Interval = ms;
        }

        public void Pause() // pause the read loop activity
        {
            ReadLoopTimer.Stop();
            // DoEvents keeps the UI thread pumping messages while it waits, so a completion
            // callback posted to this thread can run.
            while (BackGroundWorker1.IsBusy)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        public void Start() // (re)start the read loop activity
        {
            // While IdleRequest is true, Start leaves the timer stopped.
            if (!IdleRequest)
            {
                ReadLoopTimer.Start();
            }
        }

        public void Kill() // kill the worker
        {
            // Only sets CancellationPending on the worker; the timer keeps running.
            this.BackGroundWorker1.CancelAsync();
        }

        // read loop timer ticked
        private void ExecuteRead(object source, EventArgs e)
        {
            // The timer repeats on its own, so any tick that lands while a read is running is
            // simply skipped.
            if (BackGroundWorker1.IsBusy)
            {
                //BackGroundWorker1 still isn't finished the last loop; do nothing and wait for the next timer
            }
            else
                BackGroundWorker1.RunWorkerAsync();
        }

        //Register Update BackgroundWorker1 Control
        //BackgroundWorker1 to update registers
        private void BackGroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //define threading
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            // Runs on a thread-pool thread; an exception thrown here ends up in the completion
            // event's Error property.
            UpdateRegistersHandler();
        }

        //BackgroundWorker1 to update form
        private void BackGroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after every worker run, including one that failed in UpdateRegistersHandler.
            UpdateFormHandler();
        }
    }
}
