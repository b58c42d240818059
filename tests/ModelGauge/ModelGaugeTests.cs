/*
 * Drives the ModelGauge page through its ini runner against the simulated gauge, checking both its
 * report list and the gauge's registers read back over I2C. Each test gets a fresh instance, so
 * the constructor reloads the program data, connects and builds the page on a shown form. It also
 * makes a private temp folder, which Dispose deletes after closing the form and disconnecting.
 * Helpers write and read 16-bit words low byte first and read the 48-word model table between
 * unlock and lock. Ini files for the error and parsing cases are written into the temp folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelneVo;
using TelneVo.Cmod;
using TelneVo.Setup;
using Xunit;
using static Tests.Extensions.ExtensionTests;
using ModelGaugePage = TelneVo.Extensions.ModelGauge.ModelGauge;

namespace Tests.ModelGauge
{
    /// <summary>
    /// The ModelGauge page (010) as TelneVo finds and starts it, on the sample data (MAX17260) and
    /// the simulated gauge at 0x6C (model table 0x80..0xAF, unlocked by 0x62/0x63).
    /// </summary>
    public class ModelGaugeTests : IDisposable
    {
        private const int Gauge = 0x6C;
        private readonly string m_Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "MAX17260_model.ini");
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Form m_Form = new Form();
        private readonly ModelGaugePage m_Page;

        public ModelGaugeTests()
        {
            new AppData(new string[0]);
            Program.LoadData();
            Program.Connect();
            // Only one client type is asked for, so Single takes the page.
            m_Page = (ModelGaugePage)Program.CreateClients(new[] { typeof(ModelGaugePage) }).Single();
            m_Page.Initialize();
            m_Page.Dock = DockStyle.Fill;
            m_Form.Controls.Add(m_Page);
            m_Form.Show();
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            m_Form.Dispose();
            CmodComm.Current.Disconnect();
            Directory.Delete(m_Dir, true);
        }

        private string[] Run(string path, bool verifyOnly)
        {
            m_Page.RunIniFile(path, verifyOnly);
            // DoEvents lets the list box show the run's lines before they are read.
            Application.DoEvents();
            return Find<ListBox>(m_Page).Items.Cast<string>().ToArray();
        }

        private string Ini(string name, params string[] lines)
        {
            string path = Path.Combine(m_Dir, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        private string[] SampleLines { get { return File.ReadAllLines(m_Sample); } }

        /// <summary>
        /// The sample's table words are its lines starting with 0x, parsed as hex; there are 48,
        /// since dropping one reports 47.
        /// </summary>
        private int[] SampleWords { get { return SampleLines.Where(_l => _l.StartsWith("0x")).Select(_l => Convert.ToInt32(_l, 16)).ToArray(); } }

        private static void Write(int register, int value)
        {
            // The register byte goes first, then the value low byte first, so 0x0BB8 goes out as
            // 0xB8, 0x0B.
            CmodComm.Current.I2CWriteBytes(Gauge, new byte[] { (byte)register, (byte)value, (byte)(value >> 8) });
        }

        private static int Read(int register)
        {
            byte[] bytes = CmodComm.Current.I2CReadBytes(Gauge, new byte[] { (byte)register }, 2);
            return bytes[0] | bytes[1] << 8;
        }

        /// <summary>
        /// The gauge's model table, read between unlock and lock.
        /// </summary>
        private static int[] DeviceTable()
        {
            Write(0x62, 0x59);
            Write(0x63, 0xC4);
            // Reads 48 words, 0x80 to 0xAF, while 0x62 and 0x63 hold the unlock values.
            int[] table = Enumerable.Range(0x80, 48).Select(Read).ToArray();
            Write(0x62, 0);
            Write(0x63, 0);
            return table;
        }

        [Fact]
        public void PageIsFoundForTheFuelGaugeProductOnly()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Assert.Contains(typeof(ModelGaugePage), Program.FindExtClientTypes(dir, "MAX17260"));
            Assert.DoesNotContain(typeof(ModelGaugePage), Program.FindExtClientTypes(dir, "MQ81"));
        }

        [Fact]
        public void LoadWritesTheModelAndRegistersThenClearsPOR()
        {
            // Bit 1 of register 0x00 is set first so that the run's clearing of it can be seen.
            Write(0x00, 0x0002);
            string[] report = Run(m_Sample, false);

            Assert.Equal("Title: Sample 1-cell Li-ion 3000mAh model", Find<Label>(m_Page, _l => _l.Text.StartsWith("Title")).Text);
            Assert.Equal("Device: MAX17260", Find<Label>(m_Page, _l => _l.Text.StartsWith("Device")).Text);
            Assert.Equal(new[] { "DesignCap = 0x0BB8", "VEmpty = 0xA561", "IChgTerm = 0x0280", "RComp0 = 0x004D", "TempCo = 0x1F2A", "QRTable00 = 0x1280", "QRTable10 = 0x0A00" }, report.Take(7));
            Assert.Equal(new[] { "Loaded MAX17260_model.ini", "POR cleared" }, report.Skip(report.Length - 2));

            Assert.Equal(SampleWords, DeviceTable());
            // The addresses pair in order with the reported values, so DesignCap 0x0BB8 is read
            // from 0x18.
            Assert.Equal(new[] { 0x0BB8, 0xA561, 0x0280, 0x004D, 0x1F2A, 0x1280, 0x0A00 }, new[] { 0x18, 0x3A, 0x1E, 0x38, 0x39, 0x12, 0x22 }.Select(Read));
            Assert.Equal(0, Read(0x00) & 0x0002);
            Assert.Equal(0, Read(0xBB) & 0x0020);
            // Locked again, and hibernation enabled again as it was.
            Assert.Equal(0, Read(0x80));
            Assert.Equal(0x8000, Read(0xBA) & 0x8000);
        }

        [Fact]
        public void VerifyPassesOnTheLoadedModelAndFailsOnAChangedWord()
        {
            Run(m_Sample, false);
            Assert.Equal("Verified MAX17260_model.ini", Run(m_Sample, true).Last());

            Write(0x62, 0x59);
            Write(0x63, 0xC4);
            // Bit 0 of table word 0x85 is flipped while unlocked, so the device table no longer
            // matches the file.
            Write(0x85, Read(0x85) ^ 1);
            Write(0x62, 0);
            Write(0x63, 0);
            Assert.Equal(new[] { "Failed: IC table does not match." }, Run(m_Sample, true));
        }

        [Fact]
        public void WrongTableSizeOrUnknownRegisterIsRefused()
        {
            // Dropping the last line loses one table word, giving 47; appending 0x1234 gives 49.
            Assert.Equal(new[] { "Failed: Invalid table size - 47 word(s)." }, Run(Ini("short.ini", SampleLines.Take(SampleLines.Length - 1).ToArray()), false));
            Assert.Equal(new[] { "Failed: Invalid table size - 49 word(s)." }, Run(Ini("odd.ini", SampleLines.Concat(new[] { "0x1234" }).ToArray()), false));

            string[] report = Run(Ini("unknown.ini", new[] { "TITLE = x", "NoSuchReg = 1" }.Concat(SampleLines).ToArray()), false);
            // The unknown name is reported with its file line number first, then the lookup error.
            Assert.Equal(new[] { "Failed: At line 2 - \"NoSuchReg = 1\".", "Could not find Register by \"NoSuchReg\"." }, report);
        }

        [Fact]
        public void IniLinesAreParsedByTheirRules()
        {
            // Comments after # or ;, names without case, a table one row longer loses its first row.
            int[] extraRow = Enumerable.Range(0x7700, 16).ToArray();
            // Here 16 extra words come before the sample's 48, making 64. The first 16 are
            // dropped, so the device table still equals the sample, and the lowercase capacity
            // lands in register 0x18.
            string path = Ini("rules.ini", new[] { "title = Rules ; a comment", "  # a comment line", "", "Device=MAX17260#x", "capacity = 0x0BB9" }
                .Concat(extraRow.Select(_w => "0x" + _w.ToString("X4")))
                .Concat(SampleLines.Where(_l => _l.StartsWith("0x"))).ToArray());
            Assert.Contains("Loaded rules.ini", Run(path, false));
            Assert.Equal("Title: Rules", Find<Label>(m_Page, _l => _l.Text.StartsWith("Title")).Text);
            Assert.Equal("Device: MAX17260", Find<Label>(m_Page, _l => _l.Text.StartsWith("Device")).Text);
            Assert.Equal(0x0BB9, Read(0x18));
            Assert.Equal(SampleWords, DeviceTable());

            // More than one '=' is no assignment, and then only a table word may stand there.
            Assert.Equal(new[] { "Failed: At line 1 - \"A = 1 = 2\".", "INI line format is invalid." }, Run(Ini("bad.ini", "A = 1 = 2"), false));
        }
    }
}
