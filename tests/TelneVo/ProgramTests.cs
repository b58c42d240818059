/*
 * Runs the program's start path from outside, the way its entry point does: switches are read,
 * product data loaded, the adapter connected and the main window built, then the window's title,
 * status, pages and boxes are checked against the device. CountingClient is offered to the program
 * through the assembly attribute for the sample product, and counts its Suspend and Deinitialize
 * calls in static fields. Every test goes through the process-wide switches, data path and
 * connection, so Dispose puts them back and deletes the temporary folder, leaving the next test to
 * start from defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AlraVio;
using TelneVo;
using TelneVo.Cmod;
using TelneVo.Data;
using TelneVo.Extensions;
using TelneVo.Extensions.CMODAdvUI;
using TelneVo.Library.GUI;
using TelneVo.Setup;
using TelneVo.User;
using Xunit;
using static Tests.Extensions.ExtensionTests;
using static Tests.Scripting.ConnectedSampleData;

// Offers this assembly's clients to the program for the sample fuel gauge.
[assembly: ExtensionAssemblyAttributes("PRODUCT=MAX1726*")]

namespace Tests.TelneVo
{
    /// <summary>
    /// A client the program finds in this assembly; it counts its lifecycle calls.
    /// </summary>
    public class CountingClient : ExtClient
    {
        /// <summary>
        /// Static, so the counts can be read after the program has created and dropped its own
        /// instance; a test zeroes them before the step it measures.
        /// </summary>
        public static int Suspended, Deinitialized;

        /// <summary>
        /// The ID is also the page title, the last one listed when the window starts.
        /// </summary>
        public override string ID { get { return "Counting"; } }

        public override void Suspend() { Suspended++; }

        public override void Deinitialize() { Deinitialized++; }
    }

    /// <summary>
    /// A client for an EXT table that the sample data does not hold.
    /// </summary>
    public class NoTableClient : ExtClientExtUIDataBased
    {
    }

    /// <summary>
    /// TelneVo's start as Program runs it: switches, data load, adapter, discovery, the main window.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance, so released files and made workbooks of different
        /// tests never meet.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ProgramTests()
        {
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            // Undoes every global the tests change, so a test that sets a mode or a data path
            // cannot leak it into the next one.
            CmodComm.Current.Disconnect();
            UserConfigs.ExecParams.CmodToolMode = false;
            UserConfigs.ExecParams.EngMode = false;
            UserConfigs.ExecParams.CfgFilePath = null;
            UserConfigs.Current.ProgramOpts.DataFilePath = null;
            // Recursive, so files a test wrote into the folder go with it.
            Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// Starts as Main does, up to the main window; a process starts with no product data.
        /// </summary>
        private static MainForm Start(params string[] args)
        {
            // The switches go to the restart before Open, and the window is built only afterwards,
            // from the state those two calls leave.
            Tests.Data.SampleData.Restart(args);
            Program.Open();
            return new MainForm();
        }

        /// <summary>
        /// Shows the window; a message box it opens is closed, and its text returned.
        /// </summary>
        private static string Show(Form form)
        {
            // Answer handles a message box raised while showing; element 1 of its result is the
            // box's text, and null means no box opened.
            return Answer(true, () => { form.Show(); Application.DoEvents(); })?[1];
        }

        private static string[] PageTitles(Form form)
        {
            // Tab page titles in display order, compared against expected lists.
            return Find<MaximTabControl>(form).TabPages.Cast<TabPage>().Select(_page => _page.Text).ToArray();
        }

        /// <summary>
        /// Looked up anew on each use, so after a restart it refers to the newly loaded device.
        /// </summary>
        private static ProgramData.Slave FG { get { return ProgramData.Current.Device.Slave("FG"); } }

        /// <summary>
        /// Brings the page with the box to the front, as a click on its tab does.
        /// </summary>
        private static T Front<T>(T box) where T : Control
        {
            // Climbs the parents to the nearest tab page and selects it in its tab control;
            // DoEvents lets the page lay out before the box is used.
            var page = box.Parent;
            while (!(page is TabPage))
                page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            Application.DoEvents();
            return box;
        }

        [Fact]
        public void StartsWithTheSampleData()
        {
            using (var form = Start())
            {
                // Null means the start raised no message box.
                Assert.Null(Show(form));

                Assert.Equal("MAX17260 1-Cell Fuel Gauge EV Kit", form.Text);
                var statusStrip = Find<MaximStatusStrip>(form);
                Assert.Equal("MAX17260 EV Kit", statusStrip.VersionInfoLabel.Text);
                Assert.Equal("Connected", statusStrip.ConnectionStatusLabel.Text);
                Assert.Equal(new[] { "Fuel Gauge", "CL30 ADC", "SMBus/I2C Commands", "ModelGauge", "Counting" }, PageTitles(form));
                // The client area is at least 1008 by 628.
                Assert.True(form.ClientSize.Width >= 1008 && form.ClientSize.Height >= 628);
            }
        }

        [Fact]
        public void UIBoxPageReadsWritesResetsAndClearsAndMasksInterrupts()
        {
            using (var form = Start())
            {
                Show(form);
                var thresholds = Front(Find<ControlBitBox>(form));

                // Written to the device directly, bypassing the page, so only Read can bring it
                // in: the high byte 0x12 of 0x1234 is VMAX.
                FG["VAlrtTh"].WriteDev(0x12_34);
                Click(thresholds, "Read");
                var vmax = Find<TextBoxHTrackBarRW>(thresholds);
                Assert.Equal(0x12, vmax.Value);

                // Typed into the slider's text, with Enter.
                var text = Find<TextBox>(vmax);
                text.Text = "0x56";
                // OnKeyDown is protected, so reflection raises Enter; the entry only overrides the
                // field's value, and Write is what sends it.
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(text, new object[] { new KeyEventArgs(Keys.Enter) });
                Assert.True(FG["VAlrtTh"]["VMAX"].IsValueOvr);
                Click(thresholds, "Write");
                FG["VAlrtTh"].ReadDev();
                // 0x56 replaces the high byte and the low byte 0x34 is kept.
                Assert.Equal(0x56_34, FG["VAlrtTh"].IntValue);

                Click(thresholds, "Reset");
                FG["VAlrtTh"].ReadDev();
                // Reset puts the register's reset value, 0xFF00, on the device.
                Assert.Equal(0xFF_00, FG["VAlrtTh"].IntValue);

                // An interrupt raised on the device lights its row; a click on the light clears it.
                var interrupts = Front(Find<InterruptBitBox>(form));
                // Sets the status bit that lights the row and that the later check reads as Bi.
                FG["Status"].WriteDev(0x08_00);
                Click(interrupts, "Refresh");
                var light = Find<LEDButton>(interrupts);
                Assert.Equal(LEDState.Lit, light.LEDState);
                // Pressing the lit light clears the bit on the device, which reading Status back
                // confirms.
                Press(light);
                FG["Status"].ReadDev();
                Assert.Equal(0, FG["Status"]["Bi"].IntValue);

                // Its toggle unmasks it: the enable bit Bei, 0 at reset, is written 1.
                FG["Config"].ResetDev();
                Click(interrupts, "Refresh");
                var mask = Find<ToggleButton>(interrupts);
                Assert.Equal("Masked", mask.Text);
                Press(mask);
                FG["Config"].ReadDev();
                Assert.Equal(1, FG["Config"]["Bei"].IntValue);
                Assert.Equal("Unmasked", mask.Text);
            }
        }

        [Fact]
        public void BrokenOrMissingDataIsShownAndTheWindowOpens()
        {
            // A workbook whose header names a format version the loader rejects; its rows are
            // given as tab-separated text.
            var broken = Tests.Data.SampleData.MakeWorkbook(m_Dir, "broken.xls", "TELNEVOGUI", "KEY\tVALUE\nFORMAT VERSION\tALPHA;2");
            UserConfigs.Current.ProgramOpts.DataFilePath = broken;
            using (var form = Start())
            {
                // The load fails, yet the window opens with a generic title and without the
                // product's pages.
                Assert.Contains("Format of data to load is not supported.", Show(form));
                Assert.Equal("Voltrix EV Kit GUI", form.Text);
                Assert.DoesNotContain("Fuel Gauge", PageTitles(form));
            }

            // A path to nothing gives a different message from a broken file.
            UserConfigs.Current.ProgramOpts.DataFilePath = Path.Combine(m_Dir, "none");
            using (var form = Start())
                Assert.Contains("No product data file is found", Show(form));
        }

        [Fact]
        public void CmodToolEngineerAndReleaseToolModes()
        {
            // CMod tool mode shows only the command page and its own title and version text.
            using (var form = Start("/MODE=CMODTOOL"))
            {
                Show(form);
                Assert.Equal("Voltrix CMod GUI", form.Text);
                Assert.StartsWith("Voltrix CMod GUI Ver.", Find<MaximStatusStrip>(form).VersionInfoLabel.Text);
                Assert.Equal(new[] { "SMBus/I2C Commands" }, PageTitles(form));
            }
            // The switch is process-wide and stays set, so it is cleared before the next start.
            UserConfigs.ExecParams.CmodToolMode = false;

            // The box marked INVISIBLE shows in engineer mode only.
            string[] registers;
            // Started normally, the box is built but hidden.
            using (var form = Start())
            {
                Assert.False(Find<StatusRegBox>(form, _box => _box.Title == "Fuel gauge status").Visible);
                // Register names kept for comparison with the released data.
                registers = FG.Registers.Select(_register => _register.Name).ToArray();
            }
            using (var form = Start("/ENGINEER MODE=TRUE"))
            {
                Show(form);
                Assert.True(Find<StatusRegBox>(form, _box => _box.Title == "Fuel gauge status").Visible);
            }

            // The workbook is released as .DAT beside it, and that starts the program with the same data.
            File.Copy(Tests.Data.SampleData.SamplePath("MAX17260.xls"), Path.Combine(m_Dir, "MAX17260.xls"));
            // The release run reads and writes its settings in the temporary folder.
            UserConfigs.ExecParams.CfgFilePath = Path.Combine(m_Dir, "TelneVo.cfg");
            // The data path is the folder, so the workbook copied into it is the one released.
            UserConfigs.Current.ProgramOpts.DataFilePath = m_Dir;
            // Main in release-tool mode writes the .DAT beside the workbook and returns 0; the
            // mode stays set afterwards, so it is cleared by hand.
            Assert.Equal(0, Program.Main(new[] { "/MODE=RELEASETOOL", "/CFG FILE PATH=" + UserConfigs.ExecParams.CfgFilePath }));
            UserConfigs.ExecParams.ReleaseToolMode = false;
            var released = Path.Combine(m_Dir, "MAX17260.DAT");
            Assert.True(File.Exists(released));

            UserConfigs.Current.ProgramOpts.DataFilePath = released;
            using (var form = Start())
            {
                // The released file loads with no errors and gives the same register names in the
                // same order.
                Assert.Equal(0, AppData.DataLoadLog.ErrorCount);
                Assert.Equal("MAX17260 1-Cell Fuel Gauge EV Kit", form.Text);
                Assert.Equal(registers, FG.Registers.Select(_register => _register.Name));
            }
        }

        [Fact]
        public void RegExplorerModeShowsTheExplorerAsItsPage()
        {
            using (var form = Start("/MODE=REGEXPLORER"))
            {
                Show(form);
                // Single requires exactly one page; its first control is the explorer view.
                Assert.IsType<RegisterExplorerView>(Find<MaximTabControl>(form).TabPages.Cast<TabPage>().Single().Controls[0]);
            }
        }

        [Fact]
        public void ClosingTheWindowDeinitializesTheClientsOnce()
        {
            var form = Start();
            Show(form);
            // Zeroed after the start, so only the close is counted.
            CountingClient.Suspended = CountingClient.Deinitialized = 0;

            form.Close();
            form.Dispose();
            // Close followed by Dispose leads to one Suspend and one Deinitialize, not one per
            // call.
            Assert.Equal(1, CountingClient.Suspended);
            Assert.Equal(1, CountingClient.Deinitialized);
        }

        [Fact]
        public void DiscoveryMatchesTheProductAndKeepsClientsWhosePrereqHolds()
        {
            // Only app data and product data are set up; no window is built.
            new AppData(new string[0]);
            Program.LoadData();
            var dir = AppDomain.CurrentDomain.BaseDirectory;

            // The sample product fits this assembly's PRODUCT pattern, so its clients are found;
            // the other product name below does not fit it.
            var types = Program.FindExtClientTypes(dir, "MAX17260").ToArray();
            Assert.Contains(typeof(CountingClient), types);
            Assert.Contains(typeof(UIBox), types);
            // The base type ExtClientExtUIDataBased is not among the found types.
            Assert.DoesNotContain(typeof(ExtClientExtUIDataBased), types);
            // Another product leaves this assembly out; the program's own pages stay.
            var otherTypes = Program.FindExtClientTypes(dir, "MQ81").ToArray();
            Assert.DoesNotContain(typeof(CountingClient), otherTypes);
            Assert.Contains(typeof(RegisterExplorerView), otherTypes);
            Assert.Contains(typeof(UIBox), otherTypes);
            Assert.Contains(typeof(CMODAdvUIClient), otherTypes);

            var clients = Program.CreateClients(types);
            // OrderBy is stable and sorts false first, so UIBox comes first and the rest keep
            // their created order; NoTableClient is not among them.
            Assert.Equal(new[] { typeof(UIBox), typeof(global::TelneVo.Extensions.CL30_ADC.CL30_ADC), typeof(CMODAdvUIClient), typeof(global::TelneVo.Extensions.ModelGauge.ModelGauge), typeof(CountingClient) }, clients.Select(_client => _client.GetType()).OrderBy(_type => _type.Name != "UIBox").ToArray());
            Assert.Equal("UIBOX", clients.OfType<UIBox>().Single().ID);
        }
    }
}
