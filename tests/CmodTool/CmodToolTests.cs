using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TelneVo;
using TelneVo.Cmod;
using TelneVo.Data;
using TelneVo.Extensions.CMODAdvUI;
using TelneVo.Setup;
using Xunit;
using static Tests.Extensions.ExtensionTests;

namespace Tests.CmodTool
{
    /// <summary>
    /// The jobs of the SMBus/I2C command page that TelneVo shows in CMODTOOL mode, run through its
    /// fields and Execute button on the Maxim.FTDI stand-in with its built-in devices (README:
    /// MAX5805 regs at 0x30, SX1502 regs at 0x40, MAX11615 at 0x66; nothing at 0x50).
    /// </summary>
    public class CmodToolTests : IDisposable
    {
        private readonly MainForm m_Form;
        private readonly CMODAdvUIClient m_Page;

        /// <summary>
        /// Starts as Main does with /MODE=CMODTOOL, up to the main window, and finds the page in it.
        /// </summary>
        public CmodToolTests()
        {
            new AppData(new[] { "/MODE=CMODTOOL" });
            // A process starts with no product data.
            ProgramData.Current.Deinitialize();
            ProgramData.Current.ImportExtUIData(new DataTable[0]);
            Program.Connect();
            m_Form = new MainForm();
            m_Form.Show();
            Application.DoEvents();
            m_Page = Find<CMODAdvUIClient>(m_Form);
        }

        public void Dispose()
        {
            m_Form.Close();
            m_Form.Dispose();
            CmodComm.Current.Disconnect();
            AppData.UserConfigs.ExecParams.CmodToolMode = false;
        }

        private T Field<T>(string name) where T : Control
        {
            return (T)m_Page.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Picks the command by its key, fills the fields, clicks Execute and gives back the lines
        /// it added to the output.
        /// </summary>
        private string[] Execute(string key, string address, string command = "", string write = "", int readLength = 0)
        {
            var list = Field<ListBox>("ListCommands");
            list.SelectedItem = list.Items.Cast<object>().Single(_c => _c.ToString().StartsWith(key + " - "));
            Field<TextBox>("TextAddress").Text = address;
            Field<TextBox>("TextCommand").Text = command;
            Field<TextBox>("TextWrite").Text = write;
            Field<NumericUpDown>("NumReadLength").Value = readLength;
            var output = Field<TextBox>("TextOutput");
            int before = output.Lines.Length;
            Field<Button>("ButtonExecute").PerformClick();
            return output.Lines.Skip(Math.Max(0, before - 1)).Where(_l => _l.Length > 0).Select(_l => _l.Trim()).ToArray();
        }

        [Fact]
        public void WriteWordReadWordAndBlock()
        {
            Assert.Equal(13, Field<ListBox>("ListCommands").Items.Count);
            Assert.Equal(new[] { "SMBusWriteWord(0x30, 0x05, 0x1234)", "Success: Device accepted" }, Execute("2", "0x30", "05", "12 34"));
            Assert.Equal(new[] { "SMBusReadWord(0x30, 0x05)", "0x1234" }, Execute("5", "30", "0x05"));
            // low byte first on the wire
            Assert.Equal("0x34", Execute("4", "30", "05").Last());

            Assert.Equal("Success: Device accepted", Execute("3", "40", "10", "A1, B2, C3").Last());
            Assert.Equal(new[] { "SMBusReadBlock(0x40, 0x10)", "0xA1B2C3" }, Execute("6", "40", "10", readLength: 3));
        }

        [Fact]
        public void AbsentDeviceAndMalformedInput()
        {
            Assert.Equal("Failure: Device may be absent", Execute("Q", "0x50").Last());
            Assert.Equal("Failure: Device may be absent", Execute("R", "0x50").Last());

            Execute("1", "40", "20", "5A");
            Assert.Equal(new[] { "Refused: the address must be one hex byte, e.g. 0x6C." }, Execute("1", "", "20", "00"));
            Assert.Equal(new[] { "Refused: the write bytes must be hex bytes, e.g. 12 34." }, Execute("1", "40", "20", "0xZZ"));
            Assert.Equal("0x5A", Execute("4", "40", "20").Last());
        }

        [Fact]
        public void WriteAndReadBytes()
        {
            // MAX11615: setup byte, then configuration byte selecting AIN1 (1 V of 4.096 V)
            Assert.Equal(new[] { "I2CWriteAndReadBytes(0x66, 0x8203)", "0xF3E8" }, Execute("9", "66", write: "82 03", readLength: 2));
        }
    }
}
