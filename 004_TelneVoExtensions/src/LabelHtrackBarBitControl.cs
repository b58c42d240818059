/*
 * Track-bar bit control whose text box is read-only, so the value changes only through the bar
 * itself.
 */
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions
{
    public class LabelHtrackBarBitControl : HtrackBarBitControl
    {
        public LabelHtrackBarBitControl(IBit bit) : base(bit)
        {
            // TextBoxHTrackBar
            TextBoxHTrackBar.ReadOnlyText = true;
        }
    }
}
