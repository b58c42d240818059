/*
 * Drives the configuration wizard as a user would. Its private handlers are called through
 * Rig.Call and its private controls are reached through Rig.Get, over a chip model made by
 * Rig.FreshChip and wrapped in BC15Class. Each test opens a new wizard on a new chip, moves across
 * tab pages with Next, sets fields, and runs the Update IC page or the programming tool. It then
 * checks the result label and registers read from FTDI.Chip. Handlers that open a modal message
 * box are run through ClickAnswering, whose timer answers the box while the handler waits.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlraVio;
using FTD2XX_NET;
using MAX17320;
using Xunit;

namespace Tests.MAX17320
{
    /// <summary>
    /// The wizard as Main opens it, walked with its Next button; the chip's own answers tell what
    /// the Update IC page and the programming tool did.
    /// </summary>
    public class UpdateTests
    {
        private static ConfigWizard OpenWizard(bool permanentFail = false)
        {
            // permanentFail is passed to the chip model; only the permanent-fail test sets it.
            ConfigWizard wizard = Program.CreateWizard(new BC15Class(Rig.FreshChip(permanentFail)));
            wizard.Show();
            return wizard;
        }

        private static void Next(ConfigWizard wizard, int times)
        {
            // Each call moves one page forward; from the first page, seven calls and then one more
            // reach tab index 8.
            for (int i = 0; i < times; i++)
                Rig.Call(wizard, "ConfigureNextBtn_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Presses the first button of the message box the click opens.
        /// </summary>
        private static void ClickAnswering(ConfigWizard wizard, string handler)
        {
            // A Windows Forms timer ticks on the UI thread while the modal box runs its loop, so
            // every 50 ms it presses MBFButton1 on any open MultiButtonForm.
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (s, e) =>
            {
                // OpenForms is copied first, because a click closes a form and changes the
                // collection during the loop.
                foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                    if (form is MultiButtonForm)
                        Rig.Get<Button>(form, "MBFButton1").PerformClick();
            };
            answer.Start();
            Rig.Call(wizard, handler, null, EventArgs.Empty);
            answer.Stop();
        }

        private static string UpdateIC(ConfigWizard wizard, string radio)
        {
            // The tests use DoneRadio3 for the RAM write and reset, DoneRadio4 for the burn and
            // DoneRadio1 for saving the INI file.
            Rig.Get<MaximRadioButton>(wizard, radio).Checked = true;
            ClickAnswering(wizard, "ConfigureUpdateICBtn10_Click");
            // The result label reads, for example, "PASS", "PermFail Error" or "Done".
            return Rig.Get<Label>(wizard, "ConfigureResultLbl10").Text;
        }

        [Fact]
        public void NextWalksThePagesAndAChangedAlertShowsOnTheSummary()
        {
            using (ConfigWizard wizard = OpenWizard())
            {
                MaximTabControl tabs = Rig.Get<MaximTabControl>(wizard, "ConfigureTabControl");
                Next(wizard, 7);
                // A custom thermistor whose beta reads 0 keeps the thermistor code.
                Rig.Get<MaximComboBox>(wizard, "ThermistorTypeBox").SelectedIndex = 6;
                Rig.Get<TextBox>(wizard, "tbBeta").Text = "0";
                Next(wizard, 1);
                Assert.Equal(8, tabs.SelectedIndex);
                Rig.Get<MaximCheckBox>(wizard, "EnableAlertsCheckBox").Checked = true;
                Rig.Get<MaximNumericUpDown>(wizard, "VMAXThresholdBox").ValueFloat = 4.5;
                Next(wizard, 4);
                Assert.Equal(12, tabs.SelectedIndex);
                TextBox[] status = Rig.Get<TextBox[]>(wizard, "Status");
                Assert.Equal("E100", status[0x0C].Text);
                Assert.Equal(Color.Goldenrod, status[0x0C].BackColor);
                Assert.Equal(Color.Moccasin, status[0x0D].BackColor);
                Assert.Equal(Color.Moccasin, status[0x4A].BackColor);
                // Previous steps back one page, from 12 to 11.
                Rig.Call(wizard, "ConfigurePreviousBtn_Click", null, EventArgs.Empty);
                Assert.Equal(11, tabs.SelectedIndex);
            }
        }

        [Fact]
        public void WriteRamAndResetLeavesTheNewValuesInTheChip()
        {
            using (ConfigWizard wizard = OpenWizard())
            {
                Next(wizard, 3);
                Rig.Get<MaximNumericUpDown>(wizard, "nudUnderVoltageProtection").ValueFloat = 2.6;
                // A new leak fault mode keeps the chosen current threshold.
                Rig.Get<ComboBox>(wizard, "cboLeakFaultCfg").SelectedIndex = 1;
                Rig.Get<ComboBox>(wizard, "cboLeakCurrThr").SelectedIndex = 5;
                Rig.Get<ComboBox>(wizard, "cboLeakFaultCfg").SelectedIndex = 2;
                Assert.Equal(5, Rig.Get<ComboBox>(wizard, "cboLeakCurrThr").SelectedIndex);
                Next(wizard, 10);
                // Register 0x000 is cleared first, so the later check of its 0x0002 bit shows that
                // the update set that bit.
                FTDI.Chip.WriteRegister(0x000, 0);
                Assert.Equal("PASS", UpdateIC(wizard, "DoneRadio3"));
                Assert.Equal(0x5143, FTDI.Chip.ReadRegister(0x1D0));
                Assert.Equal(0x5143, FTDI.Chip.ReadRegister(0x0D6));
                Assert.Equal(0x0002, FTDI.Chip.ReadRegister(0x000) & 0x0002);
                // A RAM write and reset uses no update, so 7 remain; the burn test sees 6.
                Assert.Equal("7", Rig.Get<TextBox>(wizard, "tbMemoryWritesRemaining").Text);
            }
        }

        [Fact]
        public void BurnCopiesToNVAndUsesOneUpdate()
        {
            using (ConfigWizard wizard = OpenWizard())
            {
                Next(wizard, 13);
                Assert.Equal("PASS", UpdateIC(wizard, "DoneRadio4"));
                Assert.Equal("6", Rig.Get<TextBox>(wizard, "tbMemoryWritesRemaining").Text);
                // After the burn, this write sequence leaves 0x3D43 in 0x1D0 rather than the
                // 0x1111 written just before.
                FTDI.Chip.WriteRegister(0x061, 0);
                FTDI.Chip.WriteRegister(0x061, 0);
                FTDI.Chip.WriteRegister(0x1D0, 0x1111);
                FTDI.Chip.WriteRegister(0x060, 0xE001);
                Assert.Equal(0x3D43, FTDI.Chip.ReadRegister(0x1D0));
            }
        }

        [Fact]
        public void PermanentFailStopsTheBurnUntilItIsCleared()
        {
            using (ConfigWizard wizard = OpenWizard(true))
            {
                Next(wizard, 13);
                Assert.Equal("PermFail Error", UpdateIC(wizard, "DoneRadio4"));
                // The failed burn leaves the count of remaining writes unchanged.
                Assert.Equal("7", Rig.Get<TextBox>(wizard, "tbMemoryWritesRemaining").Text);

                MaximTabControl tabs = Rig.Get<MaximTabControl>(wizard, "ConfigureTabControl");
                tabs.SelectedIndex = 4;
                MaximCheckBox verify = Rig.Get<MaximCheckBox>(wizard, "cbPermFailStatus");
                verify.Checked = true;
                // The check box will not stay checked while the fail bits are set.
                Assert.False(verify.Checked);
                Rig.Call(wizard, "BtnClearPermFail_Click", null, EventArgs.Empty);
                // Clearing drops bit 0x40 of 0x0D9 and bit 0x8000 of 0x1A8, after which the check
                // box can be checked.
                Assert.Equal(0, FTDI.Chip.ReadRegister(0x0D9) & 0x40);
                Assert.Equal(0, FTDI.Chip.ReadRegister(0x1A8) & 0x8000);
                verify.Checked = true;
                Assert.True(verify.Checked);
                tabs.SelectedIndex = 11;
                // From page 11, two Next calls return to page 13, the page reached by thirteen
                // calls from the start.
                Next(wizard, 2);
                Assert.Equal("PASS", UpdateIC(wizard, "DoneRadio4"));
            }
        }

        [Fact]
        public void SavedINIProgramsAFreshChipAndVerifies()
        {
            // The same temp file is written by the first wizard, read by the second and then
            // overwritten with a single line.
            string path = Path.Combine(Path.GetTempPath(), "max17320-test.INI");
            using (ConfigWizard wizard = OpenWizard())
            {
                Next(wizard, 8);
                Rig.Get<MaximCheckBox>(wizard, "EnableAlertsCheckBox").Checked = true;
                Rig.Get<MaximNumericUpDown>(wizard, "VMINThresholdBox").ValueFloat = 3.0;
                Next(wizard, 5);
                Rig.Get<TextBox>(wizard, "SaveFilePathBox").Text = path;
                Rig.Get<MaximCheckBox>(wizard, "SaveFileCheckBox").Checked = true;
                Assert.Equal("Done", UpdateIC(wizard, "DoneRadio1"));
            }
            // The saved file holds the VMIN alert of 3.0 V as an address, value and name line.
            Assert.Contains("0x18C = 0xFF96 //nVAlrtTh", File.ReadAllLines(path));

            using (ConfigWizard wizard = OpenWizard())
            {
                Assert.True((bool)Rig.Call(wizard, "LoadConfigWizardINIFile", path));
                // Programming answers the confirmation box and uses one write, leaving 6.
                ClickAnswering(wizard, "ProgramProgramBtn11_Click");
                Assert.Equal("PASS   (6 Writes Remaining)", Rig.Get<Label>(wizard, "ProgramStatusLBL11").Text);
                Assert.Equal(0xFF96, FTDI.Chip.ReadRegister(0x18C));
            }
            // An INI that names one word leaves the others out of the compare.
            File.WriteAllLines(path, new[] { "0x18C = 0xFF96 //nVAlrtTh" });
            using (ConfigWizard wizard = OpenWizard())
            {
                Assert.True((bool)Rig.Call(wizard, "LoadConfigWizardINIFile", path));
                ClickAnswering(wizard, "ProgramProgramBtn11_Click");
                Assert.StartsWith("PASS", Rig.Get<Label>(wizard, "ProgramStatusLBL11").Text);
            }
        }

        [Fact]
        public void TemperatureThresholdsOutsideTheirNeighboursAreClamped()
        {
            using (ConfigWizard wizard = OpenWizard())
            {
                Next(wizard, 2);
                TextBox t1 = Rig.Get<TextBox>(wizard, "tbT1");
                t1.Text = "50";
                Rig.Call(wizard, "CheckTbT1Changed", t1, EventArgs.Empty);
                // T1 set to 50 is pulled back to 10, and die-hot set to 130 is pulled back to 125,
                // by the check handlers called directly.
                Assert.Equal("10", t1.Text);
                TextBox dieHot = Rig.Get<TextBox>(wizard, "tbDieHot");
                dieHot.Text = "130";
                Rig.Call(wizard, "CheckDieHotChanged", dieHot, EventArgs.Empty);
                Assert.Equal("125", dieHot.Text);
            }
        }
    }
}
