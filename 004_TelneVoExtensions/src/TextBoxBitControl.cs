/*
 * Shows and edits a bit's value in a text box. The box is built by CreateCustomBitControl, sized
 * to the control's client area, and disabled while Busy. Bit value changes are written into the
 * box's Number, and edits to Number go back through OvrBitValue unless updates are suspended. The
 * nested box converts between numbers and text with the bit's own display and parse routines,
 * falling back to the base byte behaviour when no bit is set.
 */
using System;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions
{
    public class TextBoxBitControl : BitControlIBitContained
    {
        public override HorizontalAlignment TextAlign
        {
            get { return m_StatusTextBox.TextAlign; }
            set { m_StatusTextBox.TextAlign = value; }
        }

        public override string ValueText
        {
            get { return m_StatusTextBox.Text; }
            set { m_StatusTextBox.Text = value; }
        }

        public override int IntValue
        {
            get { return m_StatusTextBox.Number; }
            set { m_StatusTextBox.Number = value; }
        }

        /// <summary>
        /// One instance is created with the field, and CreateCustomBitControl configures and
        /// returns that same instance.
        /// </summary>
        private BitTextBox m_StatusTextBox = new BitTextBox();

        public TextBoxBitControl(IBit bit)
            : base(bit)
        {
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            // Keeps the text box filling the control whenever it is resized.
            m_StatusTextBox.ClientSize = ClientSize;
        }

        protected override Control CreateCustomBitControl(IBit bit)
        {
            m_StatusTextBox.SuspendLayout();

            m_StatusTextBox.TextAlign = HorizontalAlignment.Left;

            // Setting Bit also sets BitLength from the bit.
            m_StatusTextBox.Bit = bit;

            m_StatusTextBox.NumberChanged += StatusTextBox_NumberChanged;

            m_StatusTextBox.ResumeLayout(false);
            m_StatusTextBox.PerformLayout();

            return m_StatusTextBox;
        }

        protected override void HandleBusyChanged()
        {
            m_StatusTextBox.Enabled = !Busy;
        }

        protected override void HandleBitValueChanged()
        {
            base.HandleBitValueChanged();

            // Writes the box's Number, which may raise NumberChanged and reach
            // StatusTextBox_NumberChanged.
            IntValue = Bit.IntValue;
        }

        private void StatusTextBox_NumberChanged(object sender, EventArgs e)
        {
            // Edits are ignored while updates are suspended, so they are not written back to the
            // bit.
            if (IsUpdateSuspended) return;

            OvrBitValue(IntValue);
        }

        private class BitTextBox : ByteTextBox
        {
            private IBit m_Bit;

            public IBit Bit
            {
                get { return m_Bit; }
                set
                {
                    m_Bit = value;
                    // Without a bit, the box uses 8 bits.
                    BitLength = (Bit == null) ? 8 : Bit.BitLength;
                }
            }

            public new int BitLength
            {
                get { return base.BitLength; }
                private set { base.BitLength = value; }
            }

            public BitTextBox()
            {
                Enter += BitTextBox_Enter;
            }

            private void BitTextBox_Enter(object sender, EventArgs e)
            {
                if (Bit == null) return;

                // On focus, shows the bare value without its meaning text so the user edits just
                // the value.
                DisplayingText = Bit.GetBitValueDisplayString(appendMeaningString: false);
                // BeginInvoke defers SelectAll until the Enter handling has finished.
                BeginInvoke((Action)(SelectAll));
            }

            protected override string ConvertNumberToString(int number)
            {
                if (Bit == null) return base.ConvertNumberToString(number);
                return Bit.GetBitValueDisplayString(number, true);
            }

            protected override bool TryConvertTextToNumber(string text, out int number)
            {
                if (Bit == null) return base.TryConvertTextToNumber(text, out number);

                try
                {
                    // If parsing throws, the current Number is kept and true is still returned, so
                    // invalid text reverts instead of being rejected.
                    number = Bit.StringToBitValue(text);
                }
                catch
                {
                    number = this.Number;
                }

                return true;
            }
        }
    }
}
