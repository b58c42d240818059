/*
 * Tests the register-map viewer inside the example form, built from the RegisterMap.xml copied
 * beside the test binary. xUnit builds a new instance for each test, so each test gets a fresh,
 * shown form and device, and Dispose closes them. The viewer's private parts (tree, value box,
 * register control) are reached by field name through reflection. Protected event handlers are
 * invoked directly with hand-made event args, so the tests act on the controls without real input.
 * The device is checked through form.Device, indexed by register address.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using AlraVio;
using AlraVioExample;
using QuasaTra;
using Xunit;

namespace Tests.AlraVio
{
    /// <summary>
    /// The register-map viewer as the example program joins it: the shipped description
    /// (registers 0x00, 0x01, 0x02, then 0x10 with 32 bits and 0x11) over the in-memory device.
    /// </summary>
    public class DalvaTixTests : IDisposable
    {
        /// <summary>
        /// Instance-only, non-public: with Get this finds private fields, and with Raise the
        /// protected On... handlers.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly ExampleForm form = new ExampleForm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegisterMap.xml"));
        private DalvaTix Viewer { get { return form.Viewer; } }

        public DalvaTixTests()
        {
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
        }

        private static T Get<T>(object owner, string name)
        {
            // Throws NullReferenceException if no field has that name, so a renamed field fails
            // the test at once.
            return (T)owner.GetType().GetField(name, Private | BindingFlags.Public).GetValue(owner);
        }

        private static void Raise(Control control, string method, EventArgs args)
        {
            // Finds the overload taking exactly the args' runtime type, e.g.
            // OnMouseClick(MouseEventArgs).
            control.GetType().GetMethod(method, Private, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        private T Part<T>(string name) { return Get<T>(Viewer, name); }
        private TreeView Tree { get { return Part<TreeView>("treeView1"); } }
        private NumericUpDown Value { get { return Part<NumericUpDown>("udNewValue"); } }
        /// <summary>
        /// The register that RegisterControl is drawing now, read from its private field.
        /// </summary>
        private Register Shown { get { return Get<Register>(Part<RegisterControl>("register1"), "currentRegister"); } }

        private void Select(string label)
        {
            Tree.SelectedNode = Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == label);
        }

        private void Click(string button)
        {
            Part<Button>(button).PerformClick();
        }

        [Fact]
        public void TreeListsTheRegistersAndSelectingOneShowsItsFieldsAndValue()
        {
            Assert.Equal(new[] { "00 Status", "01 Control", "02 Config", "10 Timer", "11 Limits" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Position 3 is Timer, the 32-bit register at 0x10. Setting it before selecting shows
            // that selection loads the stored value.
            Viewer.SetValue(3, 0xFEDCBA98, true);
            Select("10 Timer");
            Assert.Equal("Timer", Shown.Name);
            Assert.Equal(0xFEDCBA98, Value.Value);
            // The first field holds the top byte, 0xFE of 0xFEDCBA98.
            Assert.Equal(0xFEu, Get<uint>(Shown.BitInfo[0], "Value"));
            Assert.True(Value.Hexadecimal);
            Part<RadioButton>("rbHex").Checked = false;
            Assert.False(Value.Hexadecimal);
        }

        [Fact]
        public void EditingAFieldOrTheValueWritesTheDeviceAndReadAndSetsShowItAgain()
        {
            Select("01 Control");
            Value.Value = 0x1234;
            // Setting the value box writes the selected register's address straight to the device.
            Assert.Equal(0x1234u, form.Device[1]);

            // A click on the 1-bit ENABLE field toggles it and writes the register.
            RegisterControl register = Part<RegisterControl>("register1");
            // Paints into an off-screen bitmap before ValueRectangle is read, so the click lands
            // where the field is drawn.
            using (Bitmap bitmap = new Bitmap(register.Width, register.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
                Raise(register, "OnPaint", new PaintEventArgs(g, register.ClientRectangle));
            Rectangle enable = Get<Rectangle>(Shown.BitInfo[0], "ValueRectangle");
            Raise(register, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, enable.X + 2, enable.Y + 2, 0));
            // The toggle flips bit 15: 0x1234 ^ 0x8000 = 0x9234, so ENABLE is Control's top bit.
            Assert.Equal(0x9234u, form.Device[1]);

            form.Device[0x10] = 0xCAFEF00D;
            Select("10 Timer");
            Click("btnReadRegister");
            Assert.Equal(0xCAFEF00D, Value.Value);

            // Timer is position 3 at address 0x10: a set on the shown register redraws it.
            Viewer.SetValue(3, 0x55, true);
            Assert.Equal(0x55, Value.Value);
            // Replaces bits 15..8 of 0x55 with 0xAB, giving 0xAB55. The shown box and the device
            // both follow.
            Viewer.SetBits(3, 15, 8, 0xAB);
            Assert.Equal(0xAB55, Value.Value);
            Assert.Equal(0xAB55u, form.Device[0x10]);
        }

        [Fact]
        public void WriteAllRegistersSendsEveryRegister()
        {
            // Positions 0..4 are compared with addresses 0, 1, 2, 0x10, 0x11 on the device after
            // the resend.
            uint[] values = { 0x81, 0x1111, 0x2222, 0x33333333, 0x4444 };
            for (uint i = 0; i < values.Length; i++)
                Viewer.SetValue(i, values[i], true);
            Click("btnResendAll");
            Assert.Equal(values, new[] { 0, 1, 2, 0x10, 0x11 }.Select(a => form.Device[a]));
        }

        /// <summary>
        /// Answers the next InputBox with text, from a timer that runs inside its modal loop.
        /// </summary>
        private void AnswerInputBox(string text)
        {
            // The input box is modal, so Raise below blocks in its loop. Only a timer's tick can
            // fill it in there.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The box is taken to be any open form other than the example form. Ticks before
                // it opens do nothing.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                if (box == null) return;
                timer.Stop();
                box.Controls.OfType<TextBox>().Single().Text = text;
                ((Button)box.AcceptButton).PerformClick();
            };
            timer.Start();
            Raise(Tree, "OnKeyDown", new KeyEventArgs(Keys.F5));
            // Runs after the box has closed and Raise has returned.
            timer.Dispose();
        }

        [Fact]
        public void SearchAndF5SelectTheRegisterAndAnAddressNotInTheMapIsRefused()
        {
            ComboBox search = Part<ComboBox>("cboSearch");
            // "*" with Enter lists all 21 search entries. Choosing the PRESCALE field selects
            // Timer, the register that holds it.
            search.Text = "*";
            Raise(search, "OnKeyPress", new KeyPressEventArgs('\r'));
            Assert.Equal(21, search.Items.Count);
            search.SelectedIndex = search.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("PRESCALE");
            Assert.Equal("Timer", Shown.Name);

            AnswerInputBox("01");
            Assert.Equal("Control", Shown.Name);
            // 5 is not an address in the map, so the selection stays on Control.
            AnswerInputBox("5");
            Assert.Equal("Control", Shown.Name);
        }

        [Fact]
        public void SaveWritesADescriptionThatLoadsBackTheSame()
        {
            string file = Path.GetTempFileName();
            try
            {
                Select("01 Control");
                Value.Value = 0xA5;
                Viewer.Save(file);
                DalvaTix reloaded = new DalvaTix();
                reloaded.LoadDescriptionData(file);
                for (uint i = 0; i < 5; i++)
                {
                    Register before = Viewer.RegisterByAddress(i), after = reloaded.RegisterByAddress(i);
                    Assert.Equal(new object[] { before.Name, before.RegIndex, before.BitLength, before.ReadOnly },
                                 new object[] { after.Name, after.RegIndex, after.BitLength, after.ReadOnly });
                    Assert.Equal(before.BitInfo.Select(b => b.Name + b.Span), after.BitInfo.Select(b => b.Name + b.Span));
                    Assert.Equal(before.BitDescriptions.Select(b => b.ResetValue + b.Description[0]),
                                 after.BitDescriptions.Select(b => b.ResetValue + b.Description[0]));
                }
                Assert.Equal("0xA5", reloaded.RegisterByAddress(1).BitDescriptions[4].ResetValue);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FieldsArePackedFromTheTopBitDownBothWays()
        {
            Register status = Viewer.RegisterByAddress(0);
            Viewer.SetValue(0, 0xB6, true);
            RegisterControl.ValueToBits(status);
            // 0xB6 = 1|0|11|0110, so the fields are 1, 1, 2 and 4 bits wide, taken from bit 7
            // down.
            Assert.Equal(new uint[] { 1, 0, 3, 6 }, status.BitInfo.Select(b => Get<uint>(b, "Value")));

            // 0x19 is wider than the 4-bit field. Packing keeps its low 4 bits: 0xB0 | 0x9 = 0xB9.
            typeof(BitInfo).GetField("Value", Private).SetValue(status.BitInfo[3], 0x19u);
            RegisterControl.BitsToValue(status);
            Assert.Equal(0xB9u, status.GetValue());

            // A set on a register not shown updates its fields too.
            Viewer.SetBits(1, 7, 0, 0x5A, true);
            // BitInfo[4] of Control spans bits 7..0, so it gets the whole 0x5A.
            Assert.Equal(0x5Au, Get<uint>(Viewer.RegisterByAddress(1).BitInfo[4], "Value"));
        }

        [Theory]
        [InlineData("0x1A", 26)]
        [InlineData("17", 17)]
        [InlineData("0xZZ", -1)]
        [InlineData("R5", -1)]
        public void ConvertRegIndexReadsHexOrDecimalAndRefusesTheRest(string text, int index)
        {
            // "0x" prefixes hex and anything else is decimal; text that parses as neither gives
            // -1.
            Assert.Equal(index, ConvertRegIndex.Convert(text));
        }
    }
}
