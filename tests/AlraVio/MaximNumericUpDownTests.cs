/*
 * Drives the control the way a user would, without a real message loop. Raise uses reflection to
 * call its protected On… handlers directly: a paint lays out the buttons, mouse-downs press them,
 * and key presses type text. The tests then check the value and count the ValueChanged events.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AlraVio;
using AlraVio.Common.Helpers;
using Xunit;

namespace Tests.AlraVio
{
    /// <summary>
    /// The up-down control as a user drives it: plus and minus steps, typed text taken on Enter,
    /// and the ValueChanged event the MAX17320 wizard listens to.
    /// </summary>
    public class MaximNumericUpDownTests
    {
        /// <summary>
        /// Looks up a non-public instance handler by name, with the runtime type of the event args
        /// as its single parameter type, and invokes it on the control.
        /// </summary>
        private static void Raise(Control control, string method, object args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null)
                .Invoke(control, new[] { args });
        }

        private static void TypeText(Control control, string text)
        {
            foreach (char c in text)
                Raise(control, "OnKeyPress", new KeyPressEventArgs(c));
        }

        [Fact]
        public void PlusStepsTheFloatValueAndStopsAtTheMaximum()
        {
            var nud = new MaximNumericUpDown { Size = new Size(120, 23) };
            nud.DecimalPlaces = 3;
            nud.IncrementFloat = 0.2;
            nud.MaximumFloat = 1.1;
            nud.ValueFloat = 0.8;
            nud.ValueType = eValueType.eVT_Float;
            int changes = 0;
            nud.ValueChanged += (s, e) => changes++;
            // Painting lays out the plus and minus buttons.
            using (var bitmap = new Bitmap(120, 23))
            using (var g = Graphics.FromImage(bitmap))
                Raise(nud, "OnPaint", new PaintEventArgs(g, nud.ClientRectangle));
            // For the 120-pixel-wide control this point is (114, 3), 6 pixels in from the right
            // edge and 3 down, where the test expects the plus button after the paint.
            Point plus = new Point(nud.Width - 6, 3);

            Raise(nud, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, plus.X, plus.Y, 0));
            // 0.8 + 0.2 gives 1.0. The next step would reach 1.2, above MaximumFloat 1.1, so it
            // stops at 1.1. Comparing to 6 digits absorbs floating-point error in the sums.
            Assert.Equal(1.0, nud.ValueFloat, 6);
            Raise(nud, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, plus.X, plus.Y, 0));
            Assert.Equal(1.1, nud.ValueFloat, 6);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void TypedTextIsParsedByValueTypeAndClampedOnEnterAndEscapeDropsIt()
        {
            var nud = new MaximNumericUpDown();
            nud.Maximum = 200;
            nud.ValueType = eValueType.Hex;
            int changes = 0;
            nud.ValueChanged += (s, e) => changes++;

            // Hex "7F" is 127, which is under Maximum and taken as it is. "FF" is 255 and is
            // clamped to 200. "1" followed by Escape leaves 200 unchanged and raises no event, so
            // only two changes are counted.
            TypeText(nud, "7F\r");
            Assert.Equal(0x7F, nud.Value);
            TypeText(nud, "FF\r");
            Assert.Equal(200, nud.Value);
            TypeText(nud, "1\u001b");
            Assert.Equal(200, nud.Value);
            Assert.Equal(2, changes);
        }
    }
}
