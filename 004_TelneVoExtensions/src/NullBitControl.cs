/*
 * Placeholder bit control with no bit. It shows a fixed message in the inherited read-only text
 * box and ignores value changes.
 */
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions
{
    public class NullBitControl : ReadOnlyBitControl
    {
        public override string ValueText { get; set; }

        public NullBitControl() : base(null)
        {
            base.ValueText = "(Not able to query status)";
        }

        protected override void HandleBitValueChanged()
        {
        }
    }
}
