/*
 * Track-bar bit control whose text box can be edited. Text and value convert through the two
 * callbacks, and validated text is written to the bit. While the box has focus, a tip shows the
 * allowed bit and translated ranges, and the text switches to the raw hex value with the unit
 * hidden. Leaving the box restores the unit and hides the tip.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions
{
    public class TextBoxHtrackBarBitControl : HtrackBarBitControl
    {
        ControlTipPopUp m_StatusTextBoxTip = new ControlTipPopUp();

        public TextBoxHtrackBarBitControl(IBit bit) : base(bit)
        {
            // TextBoxHTrackBar
            TextBoxHTrackBar.ReadOnlyText = false;
            TextBoxHTrackBar.ValueToTextCallback = TextBoxHTrackBar_ValueToTextCallback;
            TextBoxHTrackBar.TextToValueCallback = TextBoxHTrackBar_TextToValueCallback;
            TextBoxHTrackBar.TextBoxValidated += TextBoxHTrackBar_TextBoxValidated;
            TextBoxHTrackBar.TextBoxEnter += TextBoxHTrackBar_TextBoxEnter;
            TextBoxHTrackBar.TextBoxLeave += TextBoxHTrackBar_TextBoxLeave;
        }

        private string TextBoxHTrackBar_ValueToTextCallback(TextBoxHTrackBar caller, int value)
        {
            return GetStatusTextBoxText(value);
        }

        private int TextBoxHTrackBar_TextToValueCallback(TextBoxHTrackBar caller, string text)
        {
            int value;

            // Unparseable text falls back to the current IntValue, so bad input leaves the value
            // unchanged rather than failing.
            if (Bit.TryStringToBitValue(text, out value))
            {
                return value;
            }
            else
            {
                return IntValue;
            }
        }

        private void TextBoxHTrackBar_TextBoxValidated(object sender, EventArgs e)
        {
            HTrackBarValueToBitValue();
        }

        private void TextBoxHTrackBar_TextBoxEnter(object sender, EventArgs e)
        {
            // Without a value description, no tip or hex view is shown and the unit stays visible.
            if (!Bit.ValueDescriptionAvailable())
            {
                return;
            }

            var minHexBits = Bit.GetBitValueHexString(Bit.MinBitValueDescriptable());
            var maxHexBits = Bit.GetBitValueHexString(Bit.MaxBitValueDescriptable());
            var bitTip = MyString.Format("Values for bits      {0} ~ {1}", minHexBits, maxHexBits);

            // The translated range takes the min and max of the returned limits, so it reads low
            // to high even when the formula is reversed.
            var translatedValueLimits = Bit.FindHumanValueLimits();
            var minHumanValueString = translatedValueLimits.Min().DoubleToString(null);
            var maxHumanValueString = translatedValueLimits.Max().DoubleToString(null);
            var translatedTip = MyString.Format("Translated values    {0} ~ {1}", minHumanValueString, maxHumanValueString);

            m_StatusTextBoxTip.TipTitle = "Allowed input: (prefix \"=\" for the translated)";
            m_StatusTextBoxTip.Show(TextBoxHTrackBar, "{0}\r\n{1}", bitTip, translatedTip);

            TextBoxHTrackBar.IsUnitHidden = true;
            // Replaces the formatted text with the hex value for editing; the unit is hidden to
            // match.
            ValueText = Bit.GetBitValueHexString();
        }

        private void TextBoxHTrackBar_TextBoxLeave(object sender, EventArgs e)
        {
            TextBoxHTrackBar.IsUnitHidden = false;
            m_StatusTextBoxTip.Hide();
        }
    }
}
