/*
 * Checks the conversion between load-current text and track-bar values through a coefficient of
 * 10. A test subclass exposes the protected callbacks for this.
 */
using System;
using TelneVo.Extensions.LDCTL;
using Xunit;

namespace Tests.CmodTool
{
    /// <summary>
    /// LoadControlAlgo's conversions between load current, track-bar value and text.
    /// </summary>
    public class LoadControlAlgoTests
    {
        /// <summary>
        /// Fixes the coefficient at 10 and makes the two protected callbacks callable, passing no
        /// sender.
        /// </summary>
        private class Algo : LoadControlAlgo
        {
            public double Coeff = 10;
            public override double LoadCurrentCoeff { get { return Coeff; } set { Coeff = value; } }
            public override string LoadCurrentFloating { get { return "0.0"; } set { } }
            public string ValueToText(int value) { return TextBoxHTrackBarCurrentValueToTextCallback(null, value); }
            public int TextToValue(string text) { return TextBoxHTrackBarCurrentTextToValueCallback(null, text); }
        }

        [Fact]
        public void CurrentTextAndTrackBarValueConvertThroughTheCoefficient()
        {
            using (var algo = new Algo())
            {
                // 12.37 × 10 is 123.7, which becomes 123, so the fraction is dropped rather than
                // rounded.
                Assert.Equal(123, algo.TextToValue("12.37"));
                // 123 / 10 is 12.3, formatted with "0.0", so the expected text uses the current
                // culture's decimal separator.
                Assert.Equal(12.3.ToString("0.0"), algo.ValueToText(123));
                // Text that is not a number throws FormatException.
                Assert.Throws<FormatException>(() => algo.TextToValue("mA"));
            }
        }
    }
}
