/*
 * Shows a bit's value as a drop-down list and writes the user's choice back to the bit.
 * CreateCustomBitControl fills the list in one of two modes. When the bit's value descriptor has
 * no default, it adds one item per descriptor key. Otherwise it adds one item per value from the
 * descriptable minimum to the maximum. The same mode choice decides which selection handler is
 * attached and how HandleBitValueChanged turns a value into an item index, so the two directions
 * stay consistent. Busy state disables the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Resources;

namespace TelneVo.Extensions
{
    public class ComboBoxBitControl : BitControlIBitContained
    {
        public override HorizontalAlignment TextAlign
        {
            get { return m_StatusComboBox.TextAlign; }
            set { m_StatusComboBox.TextAlign = value; }
        }

        /// <summary>
        /// Created once and returned from CreateCustomBitControl; every other member acts on this
        /// same instance.
        /// </summary>
        TelneVo.Library.GUI.ComboBox m_StatusComboBox = new TelneVo.Library.GUI.ComboBox();

        public ComboBoxBitControl(IBit bit) : base(bit)
        {
        }

        protected override void HandleBusyChanged()
        {
            m_StatusComboBox.Enabled = !Busy;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (MonoFontRequired)
            {
                m_StatusComboBox.SetMaximMonospaceFont(1f);
            }
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            m_StatusComboBox.ClientSize = ClientSize;
        }

        protected override Control CreateCustomBitControl(IBit bit)
        {
            m_StatusComboBox.SuspendLayout();

            // m_StatusComboBox
            m_StatusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_StatusComboBox.FormattingEnabled = true;
            m_StatusComboBox.BackColor = Color.White;
            m_StatusComboBox.ReadOnlyTextField = true;
            m_StatusComboBox.TextAlign = HorizontalAlignment.Left;
            m_StatusComboBox.TextAlignDropDownList = HorizontalAlignment.Left;
            m_StatusComboBox.BeginUpdate();

            // A null default selects the key-list mode; any default selects the contiguous-range
            // mode below.
            if (bit.ValueDescriptor.Default == null)
            {
                m_StatusComboBox.Items.AddRange(bit.GetBitValueDisplayStrings(bit.ValueDescriptor.Keys, true).ToArray());
                m_StatusComboBox.SelectedIndexChanged += onNonWildSelectedIndexChanged;
            }
            else
            {
                int minVal = bit.MinBitValueDescriptable();
                int maxVal = bit.MaxBitValueDescriptable();

                // Range takes a count, hence max − min + 1: with min 2 and max 5 it yields 2, 3,
                // 4, 5, four items.
                m_StatusComboBox.Items.AddRange(bit.GetBitValueDisplayStrings(Enumerable.Range(minVal, maxVal - minVal + 1), true).ToArray());
                m_StatusComboBox.SelectedIndexChanged += onWildSelectedIndexChanged;
            }

            m_StatusComboBox.EndUpdate();
            m_StatusComboBox.ResumeLayout(false);
            m_StatusComboBox.PerformLayout();

            return m_StatusComboBox;
        }

        protected override void HandleBitValueChanged()
        {
            base.HandleBitValueChanged();

            int decodedValue = Bit.IntValue;
            int minVal = Bit.MinBitValueDescriptable();

            int index = 0;

            // In range mode the index is the offset from the minimum, so value 4 with minimum 2
            // selects item 2. Key mode looks up the key's position in the descriptor instead.
            if (Bit.ValueDescriptor.Default != null)
            {
                index = decodedValue - minVal;
            }
            else
            {
                index = Bit.ValueDescriptor.IndexOf(decodedValue);
            }

            // Any index outside the list, including a negative one, ends with no item selected.
            if (index >= 0 && index < m_StatusComboBox.Items.Count)
            {
                m_StatusComboBox.SelectedIndex = index;
            }
            else
            {
                m_StatusComboBox.SelectedIndex = 0;
                m_StatusComboBox.SelectedIndex = -1;
            }
        }

        private void onNonWildSelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsUpdateSuspended)
            {
                return;
            }

            // A cleared selection (-1) has no key to write, so it is ignored.
            if (m_StatusComboBox.SelectedIndex < 0)
            {
                return;
            }

            OvrBitValue(Bit.ValueDescriptor.KeyAt(m_StatusComboBox.SelectedIndex));
        }

        private void onWildSelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsUpdateSuspended)
            {
                return;
            }

            if (m_StatusComboBox.SelectedIndex < 0)
            {
                return;
            }

            // Reverses the range-mode mapping: the item index plus the minimum gives the bit
            // value.
            OvrBitValue(m_StatusComboBox.SelectedIndex + Bit.MinBitValueDescriptable());
        }
    }
}
