/*
 * Displays a bit's value as text in a read-only text box sized to the control's client area. The
 * text is refreshed from the bit's display string on every value change. There is no input to
 * disable, so busy changes are ignored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions
{
    public class ReadOnlyBitControl : BitControlIBitContained
    {
        public override string ValueText
        {
            get { return m_StatusTextBox.Text; }
            set { m_StatusTextBox.Text = value; }
        }

        public override HorizontalAlignment TextAlign
        {
            get { return m_StatusTextBox.TextAlign; }
            set { m_StatusTextBox.TextAlign = value; }
        }

        /// <summary>
        /// ValueText and TextAlign read and write this box directly.
        /// </summary>
        System.Windows.Forms.TextBox m_StatusTextBox = new System.Windows.Forms.TextBox();

        public ReadOnlyBitControl(IBit bit) : base(bit)
        {
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            m_StatusTextBox.ClientSize = ClientSize;
        }

        protected override Control CreateCustomBitControl(IBit bit)
        {
            m_StatusTextBox.SuspendLayout();

            // m_StatusTextBox
            m_StatusTextBox.ReadOnly = true;
            m_StatusTextBox.TextAlign = HorizontalAlignment.Left;

            m_StatusTextBox.ResumeLayout(false);
            m_StatusTextBox.PerformLayout();

            return m_StatusTextBox;
        }

        /// <summary>
        /// Left empty because the read-only box has no input to block while busy.
        /// </summary>
        protected override void HandleBusyChanged()
        {
        }

        protected override void HandleBitValueChanged()
        {
            base.HandleBitValueChanged();

            ValueText = Bit.GetBitValueDisplayString(true);
        }
    }
}
