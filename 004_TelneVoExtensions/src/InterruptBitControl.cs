/*
 * Shows an interrupt as an LED status button next to a mask toggle. The LED is lit only while the
 * device is connected and Detected is true. Connection changes and Detected changes both go
 * through handleDetectedValueChanged, which also rebuilds the status tooltip. ClearOnWrite and
 * Detected are observable properties whose changes arrive through
 * HandleIBitContainedPropertyChanged. Neither button changes state on its own: clicks are only
 * raised as ClearButtonClick and MaskButtonClick for outside handlers, and the mask state is set
 * through Masked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Resources;

namespace TelneVo.Extensions
{
    public class InterruptBitControl : BitControlIBitContained
    {
        private const string UnmaskedText = "Unmasked";
        private const string MaskedText = "Masked";

        /// <summary>
        /// Stored through the observable-property helpers. A change is picked up in
        /// HandleIBitContainedPropertyChanged and updates the hover colour and tooltip.
        /// </summary>
        [DefaultValue(true)]
        public bool ClearOnWrite
        {
            get { return this.GetObservableProperty(() => ClearOnWrite); }
            set { this.SetObservableProperty(() => ClearOnWrite, value); }
        }

        public event EventHandler ClearButtonClick;

        private bool m_Maskable = true;

        /// <summary>
        /// Also hides or shows the mask button; while false, Masked reads false whatever the
        /// button's checked state.
        /// </summary>
        public bool Maskable
        {
            get { return m_Maskable; }
            set { m_Maskable = value; m_MaskButton.Visible = value; }
        }

        public event EventHandler MaskButtonClick;

        public bool Masked
        {
            get { return Maskable && m_MaskButton.Checked; }
            set { m_MaskButton.Checked = value; }
        }

        [DefaultValue(false)]
        public bool Detected
        {
            get { return this.GetObservableProperty(() => Detected); }
            set { this.SetObservableProperty(() => Detected, value); }
        }

        public override string ValueText
        {
            get { return base.ValueText; }
            set
            {
                // An unchanged text returns early so the tooltip is not rebuilt needlessly.
                if (ValueText.SensitivelyEquals(value))
                {
                    return;
                }

                base.ValueText = value;
                updateStatusButtonToolTip();
            }
        }

        MaximToolTip m_ToolTip = new MaximToolTip();
        TelneVo.Library.GUI.TableLayoutPanel m_RootPanel = new TelneVo.Library.GUI.TableLayoutPanel();
        LEDButton m_StatusButton = new LEDButton();
        ToggleButton m_MaskButton = new ToggleButton();

        public InterruptBitControl(IBit bit) : base(bit)
        {
            // Resets both observable properties to their declared defaults, then sets the LED and
            // tooltip for the current connection state.
            this.ResetPropertyDefault(() => ClearOnWrite);
            this.ResetPropertyDefault(() => Detected);

            handleCmodConnectionStatusChanged();
        }

        protected override void HandleCmodCommConnected()
        {
            base.HandleCmodCommConnected();
            handleCmodConnectionStatusChanged();
        }

        protected override void HandleCmodCommDisconnected()
        {
            base.HandleCmodCommDisconnected();
            handleCmodConnectionStatusChanged();
        }

        protected override Control CreateCustomBitControl(IBit bit)
        {
            // StatusButton
            m_StatusButton.AutoSize = true;
            m_StatusButton.Dock = DockStyle.Fill;
            m_StatusButton.Margin = new Padding(0);
            m_StatusButton.TabIndex = 0;
            m_StatusButton.TabStop = false;
            m_StatusButton.Click += StatusButton_Click;

            // MaskButton
            m_MaskButton.AutoCheck = false;
            m_MaskButton.AutoSize = true;
            m_MaskButton.Dock = DockStyle.Fill;
            m_MaskButton.Margin = new Padding(16, 0, 0, 0);
            m_MaskButton.TabIndex = 0;
            m_MaskButton.TabStop = false;
            m_MaskButton.TextOnChecked = MaskedText;
            m_MaskButton.TextOnUnchecked = UnmaskedText;
            m_MaskButton.Click += MaskButton_Click;

            // RootPanel
            m_RootPanel.SuspendLayout();
            // Column 0 is a fixed 16-pixel cell for the LED; column 1 takes the remaining width
            // for the mask toggle, which keeps a 16-pixel left margin.
            m_RootPanel.ColumnCount = 2;
            m_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
            m_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            m_RootPanel.Controls.Add(m_StatusButton, 0, 0);
            m_RootPanel.Controls.Add(m_MaskButton, 1, 0);
            m_RootPanel.RowCount = 1;
            m_RootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_RootPanel.ResumeLayout(false);
            m_RootPanel.PerformLayout();

            // m_ToolTip
            m_ToolTip.SetToolTip(m_MaskButton, "Click to mask/unmask this interrupt.");

            return m_RootPanel;
        }

        protected override void HandleBusyChanged()
        {
            m_StatusButton.Enabled = !Busy;
            m_MaskButton.Enabled = !Busy;
        }

        /// <summary>
        /// Dispatches the changed property names to the matching handlers. Both checks run, so one
        /// call can report both properties.
        /// </summary>
        protected override void HandleIBitContainedPropertyChanged(params string[] propertyNames)
        {
            base.HandleIBitContainedPropertyChanged(propertyNames);

            if (this.CheckPropertyChanged(propertyNames, () => ClearOnWrite))
            {
                handleClearOnWriteValueChanged();
            }

            if (this.CheckPropertyChanged(propertyNames, () => Detected))
            {
                handleDetectedValueChanged();
            }
        }

        private void handleCmodConnectionStatusChanged()
        {
            m_StatusButton.LEDState = LEDState.Off;
            handleDetectedValueChanged();
        }

        private void updateStatusButtonToolTip()
        {
            var sb = new StringBuilder();

            // The hint line gives priority to the disconnected case. The clear hint appears only
            // when an interrupt is detected and a click would actually raise ClearButtonClick. The
            // value text always follows the hint.
            if (!IsCmodConnected)
            {
                sb.Append("(Device is not connected)");
            }
            else if (ClearOnWrite && Detected)
            {
                sb.Append("(Click to clear this interrupt)");
            }

            sb.AppendLineIfNotEmpty(1);
            sb.Append(ValueText);
            m_ToolTip.SetToolTip(m_StatusButton, sb.ToString());
        }

        private void handleClearOnWriteValueChanged()
        {
            // No hover highlight when ClearOnWrite is false, since clicking the LED then raises
            // nothing.
            m_StatusButton.HoverBackColor = ClearOnWrite ? LEDButton.DefaultHoverBackColor : Color.Empty;
            updateStatusButtonToolTip();
        }

        private void handleDetectedValueChanged()
        {
            // While disconnected the LED shows Off regardless of Detected, so a detection is not
            // shown without a device.
            if (!IsCmodConnected)
            {
                m_StatusButton.LEDState = LEDState.Off;
            }
            else if (Detected)
            {
                m_StatusButton.LEDState = LEDState.Lit;
            }
            else
            {
                m_StatusButton.LEDState = LEDState.Off;
            }

            updateStatusButtonToolTip();
        }

        private void StatusButton_Click(object sender, EventArgs e)
        {
            // Clicks are ignored unless ClearOnWrite is set.
            if (ClearOnWrite)
            {
                GUIThreading.RaiseEvent(ClearButtonClick, this);
            }
        }

        private void MaskButton_Click(object sender, EventArgs e)
        {
            GUIThreading.RaiseEvent(MaskButtonClick, this);
        }
    }
}
