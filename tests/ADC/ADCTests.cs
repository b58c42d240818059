using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelneVo;
using TelneVo.Cmod;
using TelneVo.Extensions.CL30_ADC;
using TelneVo.Setup;
using Xunit;
using static Tests.Data.SampleData;
using static Tests.Extensions.ExtensionTests;

namespace Tests.ADC
{
    /// <summary>
    /// The CL30 ADC page (015) as TelneVo finds and starts it, on the sample data: rows VBAT, IBAT
    /// and IMON on MAX11615 channels 0..2 (0.5 V, 1 V, 1.5 V), gain and offset error words in the
    /// 24AA02 at 0x20 + 4 * channel (VBAT 40 and 10, IBAT 20 and 5).
    /// </summary>
    public class ADCTests : IDisposable
    {
        private readonly Form m_Form = new Form();
        private CL30_ADC m_Page;

        public ADCTests()
        {
            new AppData(new string[0]);
            Program.LoadData();
            Program.Connect();
            Start();
        }

        public void Dispose()
        {
            m_Form.Dispose();
            CmodComm.Current.Disconnect();
        }

        /// <summary>
        /// Creates and shows the page, and clicks Convert.
        /// </summary>
        private void Start()
        {
            m_Form.Controls.Clear();
            m_Page = (CL30_ADC)Program.CreateClients(new[] { typeof(CL30_ADC) }).Single();
            m_Page.Initialize();
            m_Page.Dock = DockStyle.Fill;
            m_Form.Controls.Add(m_Page);
            m_Form.Show();
            Application.DoEvents();
            Find<Button>(m_Page, _button => _button.Text == "Convert").PerformClick();
        }

        private ExtADCRow Row(string name)
        {
            return Find<ExtADCRow>(m_Page, _row => _row.Configs["NAME"].Equals(name));
        }

        /// <summary>
        /// Code, Vin and converted value as shown.
        /// </summary>
        private string[] Shown(string name)
        {
            Application.DoEvents();
            return Row(name).Controls[0].Controls.OfType<TextBox>().Select(_box => _box.Text).ToArray();
        }

        private void ClickUnit(string name)
        {
            Find<Button>(Row(name).ADCUnitButton).PerformClick();
            Application.DoEvents();
        }

        [Fact]
        public void PageConvertsEachChannelWithTheEepromCalibration()
        {
            Assert.Equal(new[] { "VBAT", "IBAT", "IMON" }, m_Page.Controls[0].Controls.OfType<ExtADCRow>().Select(_row => _row.Configs["NAME"]));
            foreach (ExtADCRow row in m_Page.Controls[0].Controls.OfType<ExtADCRow>())
                row.Clear();
            Find<Button>(m_Page, _button => _button.Text == "Convert").PerformClick();
            // (500 - 10) * (1 + 40 / 10000) mV, twice that in V; (1000 - 5) * (1 + 20 / 10000) mV over 10 ohm in A.
            Assert.Equal(new[] { "0x1F4", "492 mV", "0.984" }, Shown("VBAT"));
            Assert.Equal(new[] { "0x3E8", "997 mV", "0.100" }, Shown("IBAT"));
        }

        [Fact]
        public void UnitChangeScalesTheConvertedValue()
        {
            ClickUnit("VBAT");
            Assert.Equal("mV", Row("VBAT").ADCUnitButton.SelectedMemberName);
            Assert.Equal("983.920", Shown("VBAT")[2]);

            Assert.Equal("0.750", Shown("IMON")[2]);
            ClickUnit("IMON");
            Assert.Equal("750.000", Shown("IMON")[2]);
            // The % unit shows the PERCENTAGE formula: 1500 mV of the 4096 mV full scale.
            ClickUnit("IMON");
            Assert.Equal("%", Row("IMON").ADCUnitButton.SelectedMemberName);
            Assert.Equal("36.621", Shown("IMON")[2]);
        }

        [Fact]
        public void AbsentEepromShowsTheErrorAndThePageStaysUsable()
        {
            // The sample data with the rows' EEPROM at 0xAE, where no device answers.
            string dir = TempDir();
            Load(MakeSampleWorkbook(dir, "MAX17260", "=MICROCHIP_24AA02_BE", "=MICROCHIP_24AA02_BE,I2CADDR=0xAE"));
            Start();

            Assert.Equal(new[] { "0x1F4", "(error: I2C read from 0xAE failed.) mV", "" }, Shown("VBAT"));
            Assert.StartsWith("VBAT: (error: I2C read from 0xAE failed.)", Find<Label>(m_Page, _label => _label.Text.StartsWith("VBAT:")).Text);
            ClickUnit("IMON");
            ClickUnit("IMON");
            Assert.Equal("(error: I2C read from 0xAE failed.)", Shown("IMON")[2]);
            Find<Button>(m_Page, _button => _button.Text == "Convert").PerformClick();
            Assert.Equal("0x3E8", Shown("IBAT")[0]);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FormulaCustomArgumentsResolve()
        {
            ExtADCRow row = Row("VBAT");
            Func<string, string> eval = _arg => row.FormulaHandler("({_let(\"({0})\", " + _arg + ")})").ToString();

            Assert.Equal("500", eval("{CODE}"));
            Assert.Equal("0.001", eval("{EXTERNAL_ADC:VLSB}"));
            // The word at the address the <name>_ROMADDR formula gives (32 + 4 * PHY, 34 + 4 * PHY).
            Assert.Equal("40", eval("{GAINERR}"));
            Assert.Equal("10", eval("{OFSTERR}"));
            // A config's name gives its formula's result.
            Assert.Equal("34", eval("{OFSTERR_ROMADDR}"));

            Assert.Equal("0", eval("{IBATT_SNS_RNG}"));
            Find<CheckBox>(m_Page).Checked = true;
            Assert.Equal("1", eval("{IBATT_SNS_RNG}"));
            Find<Button>(m_Page, _button => _button.Text == "Convert").PerformClick();
            Assert.Equal("0.997", Shown("IBAT")[2]);

            Assert.Equal("(error: \"NOSUCH\" has no value.)", eval("{NOSUCH}"));
        }
    }
}
