/*
 * Base for bit controls built on a combined text box and horizontal track bar. The bar's range
 * comes from the bit's descriptable minimum and maximum, and the sign and reverse conversion flags
 * are derived from the bit. Moving the bar only refreshes the displayed text through ValueChanged.
 * The value is written to the bit on mouse-up or key-down via HTrackBarValueToBitValue. Bit
 * changes flow back through HandleBitValueChanged. Subclasses decide whether the text part is
 * editable.
 */
using System;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions
{
    public abstract class HtrackBarBitControl : BitControlIBitContained
    {
        protected TextBoxHTrackBarRW TextBoxHTrackBar
        {
            get { return m_TextBoxHTrackBar; }
        }

        public override string ValueText
        {
            get { return TextBoxHTrackBar.Text; }
            set { TextBoxHTrackBar.Text = value; }
        }

        public override int IntValue
        {
            get { return (TextBoxHTrackBar.Value); }
            set { (TextBoxHTrackBar.Value) = value; }
        }

        TextBoxHTrackBarRW m_TextBoxHTrackBar = new TextBoxHTrackBarRW();

        protected HtrackBarBitControl(IBit bit) : base(bit)
        {
            // The initial sync runs inside the one-time suspension flag's scope, which ends when
            // the using block disposes it.
            using (GetUpdateSuspensionOneTimeFlag())
            {
                TextBoxHTrackBar.SmallChange = 1;
                TextBoxHTrackBar.LargeChange = 10;
                BitValueToHTrackBarValue();
                updateStatusTextBoxText();
            }
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            TextBoxHTrackBar.ClientSize = CustomBitControlSize;
        }

        protected override Control CreateCustomBitControl(IBit bit)
        {
            TextBoxHTrackBar.SuspendLayout();

            // TextBoxHTrackBar
            TextBoxHTrackBar.Unit = bit.ValueFormulaUnit();
            TextBoxHTrackBar.Minimum = bit.MinBitValueDescriptable();
            TextBoxHTrackBar.Maximum = bit.MaxBitValueDescriptable();
            TextBoxHTrackBar.ConvBits = bit.BitLength;
            TextBoxHTrackBar.ConvTypes = TextBoxHTrackBarRW.ConvType.None;

            // A single-bit field is never treated as signed, even when the bit reports a sign bit.
            if (bit.HasSignBit && bit.BitLength > 1)
            {
                TextBoxHTrackBar.ConvTypes |= TextBoxHTrackBarRW.ConvType.Signed;
            }

            // Reverse is set when the minimum bit value translates to a larger human value than
            // the maximum, meaning the formula decreases.
            if (bit.MinBitValueToHumanValue() > bit.MaxBitValueToHumanValue())
            {
                TextBoxHTrackBar.ConvTypes |= TextBoxHTrackBarRW.ConvType.Reverse;
            }

            TextBoxHTrackBar.ValueChanged += TextBoxHTrackBar_ValueChanged;
            TextBoxHTrackBar.HTrackBarMouseUp += TextBoxHTrackBar_HTrackBarMouseUp;
            TextBoxHTrackBar.HTrackBarKeyDown += TextBoxHTrackBar_HTrackBarKeyDown;
            TextBoxHTrackBar.ResumeLayout(false);
            TextBoxHTrackBar.PerformLayout();

            return TextBoxHTrackBar;
        }

        protected override void HandleBusyChanged()
        {
            TextBoxHTrackBar.Enabled = !Busy;
        }

        protected override void HandleBitValueChanged()
        {
            base.HandleBitValueChanged();

            // When the bar already holds the decoded value, only the text is refreshed. Otherwise,
            // assigning IntValue moves the bar, and the text refresh is left to the ValueChanged
            // handler.
            if (IntValue == (Bit.DecodedIntValue()))
            {
                ValueText = GetStatusTextBoxText(IntValue);
            }
            else
            {
                IntValue = (Bit.DecodedIntValue());
            }
        }

        protected string GetStatusTextBoxText(int value)
        {
            return (Bit.GetBitValueDisplayString(value, false));
        }

        /// <summary>
        /// Writes only when the bar differs from the decoded bit value, so releasing the mouse or
        /// pressing a key without a change sends nothing.
        /// </summary>
        protected void HTrackBarValueToBitValue()
        {
            if (IntValue != ((Bit.DecodedIntValue())))
            {
                OvrBitValue((IntValue));
            }
        }

        protected void BitValueToHTrackBarValue()
        {
            if (IntValue != ((Bit.DecodedIntValue())))
            {
                IntValue = ((Bit.DecodedIntValue()));
            }
        }

        private void updateStatusTextBoxText()
        {
            ValueText = GetStatusTextBoxText(IntValue);
        }

        private void TextBoxHTrackBar_ValueChanged(object sender, EventArgs e)
        {
            updateStatusTextBoxText();
        }

        private void TextBoxHTrackBar_HTrackBarMouseUp(object sender, MouseEventArgs e)
        {
            HTrackBarValueToBitValue();
        }

        private void TextBoxHTrackBar_HTrackBarKeyDown(object sender, KeyEventArgs e)
        {
            HTrackBarValueToBitValue();
        }
    }
}
