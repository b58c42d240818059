/*
 * Three progress boxes that each run one burst device operation, read, write or reset, over
 * TargetBits. Each passes ProgressCallback for percentage updates and cancellation, then marks the
 * box complete. They differ only in the burst call and the in-progress text.
 */
using System.Windows.Forms;
using TelneVo.Data;
using static TelneVo.Data.ProgramData;

namespace TelneVo.Extensions
{
    public class ReadProgressBox : IOProgressBox
    {
        public ReadProgressBox(Form form)
            : base(form)
        {
            InProgressMessage = "Reading ";
        }

        protected override void OnDoWork(object sender, System.EventArgs e)
        {
            // CompleteProgress is reached only if the burst call returns without throwing.
            TargetBits.BurstReadDev(ProgressCallback);

            CompleteProgress();
        }
    }

    public class WriteProgressBox : IOProgressBox
    {
        public WriteProgressBox(Form form)
            : base(form)
        {
            InProgressMessage = "Writing ";
        }

        protected override void OnDoWork(object sender, System.EventArgs e)
        {
            TargetBits.BurstWriteDev(ProgressCallback);

            CompleteProgress();
        }
    }

    public class ResetProgressBox : IOProgressBox
    {
        public ResetProgressBox(Form form)
            : base(form)
        {
            InProgressMessage = "Resetting ";
        }

        protected override void OnDoWork(object sender, System.EventArgs e)
        {
            TargetBits.BurstResetDev(ProgressCallback);

            CompleteProgress();
        }
    }
}
