using System;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions
{
    /// <summary>
    /// Toggle button for a one-bit field, labelled with the display strings of 0 and 1. Toggling
    /// writes the new value to the bit as an override.
    /// </summary>
    public class BooleanBitControl : BitControlIBitContained
    {
        ToggleButton m_StatusToggleButton = new ToggleButton();

        public BooleanBitControl(IBit bit) : base(bit)
        {
        }

        protected override void HandleBusyChanged()
        {
            m_StatusToggleButton.Enabled = !Busy;
        }

        protected override Control CreateCustomBitControl(IBit bit)
        {
            m_StatusToggleButton.AutoCheck = true;
            m_StatusToggleButton.TextOnUnchecked = bit.GetBitValueDisplayString(0, true);
            m_StatusToggleButton.TextOnChecked = bit.GetBitValueDisplayString(1, true);
            m_StatusToggleButton.CheckedChanged += onStatusToggleButtonCheckedChanged;

            return m_StatusToggleButton;
        }

        protected override void HandleBitValueChanged()
        {
            base.HandleBitValueChanged();

            m_StatusToggleButton.Checked = (Bit.IntValue != 0);
        }

        private void onStatusToggleButtonCheckedChanged(object sender, EventArgs e)
        {
            // Checked is also set while the bit value is shown; only a user's toggle is written.
            if (IsUpdateSuspended)
            {
                return;
            }

            OvrBitValue(m_StatusToggleButton.Checked);
        }
    }
}
