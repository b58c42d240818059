/*
 * Drives the extension UI layer against the loaded program data. Each test builds bit controls,
 * bit tables, UI boxes or interrupt cells over registers of slave FG, acts on them with button
 * clicks, toggles and reflection, and then checks override and device state by reading registers
 * back. The constructor runs the program's own start-up order (AppData, LoadData, Connect) before
 * any test reads ProgramData.Current or CmodComm.Current. Dispose closes the form and disconnects,
 * so each test instance starts on a new connection. The helpers Show, Click and Press pump
 * Application.DoEvents after acting, so that event handlers have run before the asserts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TelneVo;
using TelneVo.Cmod;
using TelneVo.Data;
using TelneVo.Extensions;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Setup;
using Xunit;

namespace Tests.Extensions
{
    /// <summary>
    /// The extension framework (004, 005, 013) on the sample data (MAX17260: fuel gauge FG) and the
    /// stand-in adapter, loaded and connected as the program does.
    /// </summary>
    public class ExtensionTests : IDisposable
    {
        /// <summary>
        /// Each test instance has its own form; Show docks controls into it and Dispose releases
        /// it.
        /// </summary>
        private readonly Form m_Form = new Form();

        public ExtensionTests()
        {
            // The object is built only for what its constructor does; the reference is not kept.
            new AppData(new string[0]);
            Program.LoadData();
            Program.Connect();
        }

        public void Dispose()
        {
            m_Form.Dispose();
            CmodComm.Current.Disconnect();
        }

        /// <summary>
        /// The slave is looked up on every access rather than cached, so it follows
        /// ProgramData.Current after a reload.
        /// </summary>
        private static ProgramData.Slave FG { get { return ProgramData.Current.Device.Slave("FG"); } }

        /// <summary>
        /// Shows the control in a window, as buttons only click there.
        /// </summary>
        private T Show<T>(T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            m_Form.Controls.Add(control);
            m_Form.Show();
            // One pass of the message loop creates and lays out the control before the test clicks
            // or reads it.
            Application.DoEvents();
            return control;
        }

        /// <summary>
        /// Depth-first search that never tests the parent itself. A child is returned if it is a T
        /// and passes match (any T passes when match is null). Otherwise its own children are
        /// searched, even when it is a T that failed the match. Returns null when nothing matches.
        /// </summary>
        internal static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = (child as T) != null && (match == null || match((T)child)) ? (T)child : Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal static void Click(Control box, string text)
        {
            // Find returns null when no button carries the text, and the PerformClick call then
            // throws.
            Find<Button>(box, _button => _button.Text == text).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// A mouse click on a control that has no PerformClick.
        /// </summary>
        internal static void Press(Control control)
        {
            // Calls the protected Control.OnClick, which raises the Click event, for controls such
            // as LEDButton and ToggleButton that the tests cannot click with PerformClick.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        [Fact]
        public void BitControlPicksItsKindAndWritesAnEditAsOverride()
        {
            // A null bit gives NullBitControl and true gives the read-only kind; with false the
            // kind comes from the bit, as the four bits after show.
            Assert.IsType<NullBitControl>(BitControlIBitContained.Create(null, false));
            Assert.IsType<ReadOnlyBitControl>(BitControlIBitContained.Create(FG["Status"]["POR"], true));
            Assert.IsType<BooleanBitControl>(BitControlIBitContained.Create(FG["Config"]["Ten"], false));
            Assert.IsType<ComboBoxBitControl>(BitControlIBitContained.Create(FG["ModelCfg"]["ModelID"], false));
            Assert.IsType<TextBoxHtrackBarBitControl>(BitControlIBitContained.Create(FG["VAlrtTh"]["VMAX"], false));
            Assert.IsType<TextBoxBitControl>(BitControlIBitContained.Create(FG["HibCfg"]["HibThreshold"], false));

            // Showing the bit's value is no edit; the user's toggle is.
            var ten = FG["Config"]["Ten"];
            var control = Show(BitControlIBitContained.Create(ten, false));
            // Pushing the bit's value into the toggle must not mark an override; the IsValueOvr
            // check after it proves that.
            control.NotifyBitValueChanged();
            var toggle = Find<ToggleButton>(control);
            Assert.Equal(ten.IntValue != 0, toggle.Checked);
            Assert.False(ten.IsValueOvr);

            // Setting Checked from code runs the same path as a user toggle, so the bit gets an
            // override of 1 or 0.
            toggle.Checked = !toggle.Checked;
            Assert.True(ten.IsValueOvr);
            Assert.Equal(toggle.Checked ? 1 : 0, ten.OvrValue);

            // The name column takes the width asked for.
            new[] { control }.DistributeNameColumns(50);
            Assert.Equal(50, control.NameWidth);
        }

        [Fact]
        public void BitControlFollowsVisibleIfAndEnableIf()
        {
            var ten = FG["Config"]["Ten"];
            var control = BitControlIBitContained.Create(FG["Config"]["Tex"], false);
            var changed = new System.Collections.Generic.List<string>();
            // Every property name raised by the control is collected, so that the later check can
            // find "EnabledByIf".
            new[] { control }.AddPropertyChangedEventListener((_sender, _e) => changed.AddRange(_e.PropertyNames()));

            // Ten starts at 0 so that the enable expression (==1) is false and the visible one
            // (==0) is true.
            ten.IntValue = 0;
            control.EnableIfExpr = "({_devval(Config.Ten@FG)})==1";
            control.VisibleIfExpr = "({_devval(Config.Ten@FG)})==0";
            // Only the enable expression's bits get a listener; this is what carries the later
            // change of Ten into EnabledByIf.
            control.EnableIfExpr.SelectIfBits(null).AddValueChangedListener(control.OnEnableIfRegisterValueChanged);
            Assert.False(control.EnabledByIf);
            Assert.True(control.VisibleByIf);

            // A change of the bit the expression reads is followed.
            ten.IntValue = 1;
            Assert.True(control.EnabledByIf);
            Assert.True(control.Enabled);
            Assert.Contains("EnabledByIf", changed);

            // An empty expression holds.
            control.VisibleIfExpr = null;
            Assert.True(control.VisibleByIf);
        }

        [Fact]
        public void BitTableShowsValuesAndItsButtonsReadAndWriteTheDevice()
        {
            var vAlrtTh = FG["VAlrtTh"];
            // VMAX sits in the high byte: after writing 0x1234, Read shows 0x12 in the VMAX cell.
            vAlrtTh.WriteDev(0x12_34);
            var table = Show(new IOAbleBitTableLayoutPanel(vAlrtTh.Bits));
            // Single requires exactly one cell bound to VMAX.
            var vmax = table.BitUICells.Single(_cell => _cell.Source == vAlrtTh["VMAX"]);

            Click(table, "Read");
            Assert.Equal(0x12, vmax.Value);
            Assert.False(vAlrtTh["VMAX"].IsValueOvr);

            // An edit in the cell becomes the bit's override, and Write sends it.
            vmax.CellControl.Value = 0x56;
            Assert.True(vAlrtTh["VMAX"].IsValueOvr);
            Click(table, "Write");
            vAlrtTh.ReadDev();
            // Write merges the override into the register and keeps the other bits: 0x56 in VMAX
            // plus the low byte 0x34 gives 0x5634.
            Assert.Equal(0x56_34, vAlrtTh.IntValue);
        }

        [Fact]
        public void BitUICellRaisesValueChangedForEditsOnly()
        {
            var cell = new BitUICell<ProgramData.Bit>(FG["VAlrtTh"]["VMIN"], null, null);
            int raised = 0;
            cell.ValueChanged += (_sender, _e) => raised++;

            // Setting Value from code is a display update and raises nothing.
            cell.Value = 7;
            Assert.Equal(0, raised);

            // While the one-time flag is held, an edit in the cell control is held back; disposing
            // the flag raises ValueChanged once, so the count goes from 0 to 1.
            using (new[] { cell }.ValueChangedEventTap().GetOneTimeFlag())
            {
                cell.CellControl.Value = 8;
                Assert.Equal(0, raised);
            }
            Assert.Equal(1, raised);
        }

        [Fact]
        public void ProgressBoxReadsWithProgressAndCanBeCancelled()
        {
            var registers = FG.Registers.Readable().ToArray();
            // The form must be showing, because it owns the progress box that follows.
            Show(new Label());

            // Start returns only after the reads have run, so the assert right after it sees them
            // all.
            new ReadProgressBox(m_Form) { Caption = "Read all" }.Start(registers);
            Assert.True(registers.AllChangedAfterConnection());

            // A new connection forgets the reads; Cancel in the box stops the next one early.
            CmodComm.Current.Disconnect();
            Program.Connect();
            EventHandler cancel = null;
            // Runs on every idle pass until the box with this caption is open. It then unhooks
            // itself before clicking, so Cancel is pressed once.
            cancel = (_sender, _e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(_form => _form.Text == "Read all");
                if (box == null)
                    return;
                Application.Idle -= cancel;
                Find<Button>(box, _button => _button.Text == "Cancel").PerformClick();
            };
            Application.Idle += cancel;
            try
            {
                new ReadProgressBox(m_Form) { Caption = "Read all", Cancellable = true }.Start(registers);
            }
            finally
            {
                // Unhooks the handler even when the box never opened or Start threw.
                Application.Idle -= cancel;
            }
            Assert.False(registers.AllChangedAfterConnection());
        }

        [Fact]
        public void EachUIBoxBuildsFromItsItemsAndReadsAndWritesItsBits()
        {
            var extUIData = ProgramData.Current.SearchExtUIData("@UIBOX$").Single().Value;
            // Entries are grouped by the key part before the first underscore, so "CONTROLREG_5"
            // falls under "CONTROLREG"; only the first entry of each group is built into a box.
            var boxes = extUIData.Where(_entry => UIBoxFactory.IsUIBoxKey(_entry.Key)).GroupBy(_entry => _entry.Key.Split('_')[0]).ToDictionary(_group => _group.Key, _group => UIBoxFactory.Create(_group.First().Key, _group.First().Value));

            Assert.IsType<VersionBitBox>(boxes["VERSIONBIT"]);
            Assert.Equal(3, ((StatusBitBox)boxes["STATUSBIT"]).BitCount);
            Assert.Equal(3, ((StatusRegBox)boxes["STATUSREG"]).BitCount);
            Assert.False(((EmptyBitBox)boxes["EMPTYBIT"]).Visible);
            Assert.Equal(4, ((ControlBitBox)boxes["CONTROLBIT"]).BitCount);
            Assert.Equal(FG["Config"].Bits.Count(), ((ControlRegBox)boxes["CONTROLREG"]).BitCount);
            Assert.Equal(2, ((InterruptBitBox)boxes["INTERRUPTBIT"]).BitCount);
            Assert.Equal(FG["Status"].Bits.Count(), ((InterruptRegBox)boxes["INTERRUPTREG"]).BitCount);
            // Status boxes only read.
            Assert.True(boxes["STATUSBIT"].Readable && !boxes["STATUSBIT"].Writeable);

            // The interrupt box masks all rows: Config.Bei and Config.Ber hold the mask value 0.
            var interrupts = Show(boxes["INTERRUPTBIT"]);
            // The low two bits are set to 1; after Mask both read back as 0.
            FG["Config"].WriteDev(0x00_03);
            Click(interrupts, "Mask");
            FG["Config"].ReadDev();
            Assert.Equal(0, FG["Config"].IntValue & 0x03);

            // Read shows the device again after an unwritten edit (Tex is read with Ten's
            // register); a written edit stays.
            var ten = FG["Config"]["Ten"];
            var controls = Show(boxes["CONTROLBIT"]);
            var toggle = Find<ToggleButton>(Find<BitControlIBitContained>(controls, _control => _control.Bit.Name == "Ten"));
            // Trace: the device holds 0 and the toggle sets an override of 1. Read drops that
            // override, giving 0 with no override. The second toggle followed by Write stores 1,
            // which Read then shows.
            FG["Config"].WriteDev(0x00_00);
            Click(controls, "Read");
            toggle.Checked = true;
            Click(controls, "Read");
            Assert.Equal(0, ten.IntValue);
            Assert.False(ten.IsValueOvr);
            toggle.Checked = true;
            Click(controls, "Write");
            Click(controls, "Read");
            Assert.Equal(1, ten.IntValue);

            // The Status box has no mask register: a lit LED clears its own bit, and nothing
            // masks.
            var status = Show(boxes["INTERRUPTREG"]);
            // 0x0802 goes in. Pressing the POR LED clears only the 0x02 bit, and pressing the Bi
            // toggle writes nothing, so 0x0800 reads back.
            FG["Status"].WriteDev(0x08_02);
            Click(status, "Refresh");
            Press(Find<LEDButton>(Find<InterruptBitControl>(status, _row => _row.Bit.Name == "POR|POR")));
            Press(Find<ToggleButton>(Find<InterruptBitControl>(status, _row => _row.Bit.Name == "Bi|Bi")));
            FG["Status"].ReadDev();
            Assert.Equal(0x08_00, FG["Status"].IntValue);
            Assert.Null(Find<Button>(status, _button => _button.Text == "Mask"));
        }

        [Fact]
        public void UIBoxPropertyIsParsedFromTheProp()
        {
            var extUIData = ProgramData.Current.SearchExtUIData("@UIBOX$").Single().Value;
            // The key names the box kind; the value is the CONTROLREG entry's property text.
            var control = UIBoxFactory.Create("CONTROLREG_5", extUIData.Single(_entry => _entry.Key.StartsWith("CONTROLREG")).Value);

            Assert.Equal("Config", control.Title);
            Assert.Equal("2", control.Property.Tab);
            Assert.Equal("1/2", control.Property.Cell);
            Assert.Equal("2", control.Property.TabAttrs["COLUMNALIGN"]);
            Assert.False(control.Property.Invisible);
            Assert.Equal(-1, control.Property.Version);
            Assert.Equal(0, control.Property.AutoRead);
            Assert.Same(FG, control.Property.Slave);

            // A key whose prefix is no known box kind throws instead of returning null.
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => UIBoxFactory.Create("NOBOX_1", extUIData.First().Value));
        }

        [Fact]
        public void InterruptCellLightsClearsAndMasks()
        {
            var bi = FG["Status"]["Bi"];
            var bei = FG["Config"]["Bei"];
            var cell = Show(new InterruptBitUICellControl(new InterruptBitTuple("Battery insertion", bi, bei, bi, 1, 0, 0)));
            var led = Find<LEDBox>(cell);
            var enable = Find<ToggleButton>(cell);

            // Both registers are written and read back, and DoEvents lets the cell refresh, so the
            // LED is lit and the enable toggle is checked.
            FG["Status"].WriteDev(0x08_00);
            FG["Config"].WriteDev(0x00_02);
            FG["Status"].ReadDev();
            FG["Config"].ReadDev();
            Application.DoEvents();
            Assert.Equal(LEDState.Lit, led.LEDState);
            Assert.True(enable.Checked);

            // Clear resets the status bit and Press turns the enable off; after the reads the LED
            // is off and the toggle is unchecked.
            Click(cell, "Clear");
            Press(enable);
            FG["Status"].ReadDev();
            FG["Config"].ReadDev();
            Application.DoEvents();
            Assert.Equal(LEDState.Off, led.LEDState);
            Assert.False(enable.Checked);
        }
    }
}
