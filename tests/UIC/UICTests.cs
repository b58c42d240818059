using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelneVo;
using TelneVo.Cmod;
using TelneVo.Data;
using TelneVo.Extensions;
using TelneVo.Extensions.MQ81_UIC;
using TelneVo.Extensions.UIC_MICOM;
using TelneVo.Setup;
using TelneVo.User;
using Xunit;
using static Tests.Extensions.ExtensionTests;
using static Tests.Scripting.ConnectedSampleData;

namespace Tests.UIC
{
    /// <summary>
    /// The UIC page (021) with its USB-C PD tab (014) in TelneVo's main window on the MQ81 sample,
    /// talking to the simulated UIC of the Maxim.FTDI stand-in.
    /// </summary>
    public class UICTests : IDisposable
    {
        private MainForm m_Form;
        private readonly string m_Dir = Tests.Data.SampleData.TempDir();

        public UICTests()
        {
            Start(Tests.Data.SampleData.SamplePath("MQ81.xls"));
        }

        public void Dispose()
        {
            m_Form.Dispose();
            CmodComm.Current.Disconnect();
            UserConfigs.Current.ProgramOpts.DataFilePath = null;
            Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// As Main does: the product data, the adapter, the main window with its pages.
        /// </summary>
        private void Start(string dataFilePath)
        {
            m_Form?.Dispose();
            new AppData(new string[0]);
            UserConfigs.Current.ProgramOpts.DataFilePath = dataFilePath;
            Program.LoadData();
            Program.Connect();
            m_Form = new MainForm();
            // The UIC page to the front, as a click on its tab does.
            ((TabControl)Page.Parent.Parent).SelectedTab = (TabPage)Page.Parent;
            m_Form.Show();
            Application.DoEvents();
        }

        private Control Page { get { return Find<MQ81_UIC>(m_Form); } }

        private GroupBox Box(string title)
        {
            return Find<GroupBox>(Page, _box => _box.Text.StartsWith(title));
        }

        private static BitUICell Cell(Control box, string display)
        {
            return Find<BitUICell>(box, _cell => _cell.Display == display);
        }

        /// <summary>
        /// Clicks Send in the box; a message box it opens is closed, and its text returned.
        /// </summary>
        private static string Send(Control box)
        {
            return Answer(true, () => Click(box, "Send"))?[1];
        }

        private USBCPDPage PD { get { return Find<USBCPDPage>(Page); } }

        private string PDResult(string button)
        {
            Click(PD, button);
            return Find<TextBox>(PD, _text => _text.Multiline).Text.Replace("\r\n", "|");
        }

        [Fact]
        public void OpCodePageListsTheOpcodesAndSendShowsTheResponse()
        {
            Assert.Equal(new[] { "Get FW Version (0x01)", "Read Measurements (0x03)", "Get Current Our SrcCap (0x31)", "DR Swap (0x35)", "PR Swap (0x36)",
                "VCONN Swap (0x37)", "Discover ID (0x41)", "Discover SVIDs (0x43)", "Discover Modes (0x45)", "Custom Command" },
                Find<FlowLayoutPanel>(Page).Controls.Cast<Control>().Select(_box => _box.Text));

            // Text, float and half fields, and the PDOs of this opcode with their supply.
            Assert.Null(Send(Box("Get FW Version")));
            Assert.Equal("1.2", Cell(Box("Get FW Version"), "Firmware version").CellControl.ValueText);
            Send(Box("Read Measurements"));
            Assert.Equal("5", Cell(Box("Read Measurements"), "VBUS (V)").CellControl.ValueText);
            Assert.Equal("36.5", Cell(Box("Read Measurements"), "Die temperature (C)").CellControl.ValueText);
            Send(Box("Get Current Our SrcCap"));
            Assert.Equal("0x3", Cell(Box("Get Current Our SrcCap"), "Number of PDOs").CellControl.ValueText);
            Assert.Equal("0x0001912C     (5V, Max 3A)", Cell(Box("Get Current Our SrcCap"), "PDO1").CellControl.ValueText);
            Assert.Equal("0xC0DC213C     (3.3V ~ 11V, Max 3A)", Cell(Box("Get Current Our SrcCap"), "PDO3").CellControl.ValueText);

            // An edited request field is what is sent.
            var modes = Box("Discover Modes");
            Cell(modes, "SVID").CellControl.Value = 0x1234;
            Send(modes);
            Assert.Equal(new[] { "0x1 = ACK", "0x00000001", "0x00000002", "0x00000000" },
                new[] { "CMDType", "MODE1", "MODE2", "MODE3" }.Select(_name => Cell(modes, _name).CellControl.ValueText));

            // Initialized again, the processor keeps one of each opcode.
            UICProcessor.Initialize(ProgramData.Current.Device.Slave("UIC"));
            Assert.Equal(9, UICProcessor.UICOpCodes.Select(_opCode => _opCode.OpCode).Distinct().Count());
            Assert.Equal(9, UICProcessor.IOs.Count());
        }

        [Fact]
        public void CustomCommandSendsRawValuesAndShowsTheRawResponse()
        {
            var custom = Box("Custom Command");
            Find<TextBox>(custom, _text => !_text.ReadOnly).Text = "0x45 0 01 FF";
            Send(custom);
            Assert.StartsWith("45 10 02 43 80 01 FF 05 0C 00 00 00 00", Find<TextBox>(custom, _text => _text.ReadOnly).Text);
        }

        [Fact]
        public void FailureAndNoCompletionEndInTheErrorAndThePageStaysUsable()
        {
            var custom = Box("Custom Command");
            Find<TextBox>(custom, _text => !_text.ReadOnly).Text = "F0";
            Assert.Equal("UIC notified OpCode 0xF0 failed.", Send(custom));
            Assert.True(Find<Button>(custom).Enabled);
            Assert.Null(Send(Box("Get FW Version")));
            Assert.Equal("1.2", Cell(Box("Get FW Version"), "Firmware version").CellControl.ValueText);

            // A UIC that never completes: the sample with its UIC on a plain register file (SX1502).
            Start(Tests.Data.SampleData.MakeSampleWorkbook(m_Dir, "MQ81", "ADDR=6A", "ADDR=40"));
            CmodComm.Current.I2CWriteBytes(0x40, new byte[] { 0x04, 0x00 });
            Assert.Equal("UIC did not respond in 5000msec.", Send(Box("Get FW Version")));
            Assert.True(Find<Button>(Box("Get FW Version")).Enabled);

            // A handler with no flag bits never counts as asserted, so clearing the flags never waits on it.
            Assert.False(new UICOpCodeFlagHandler(new List<UIDataItem>()).IsAllFlagsAsserted());
        }

        [Fact]
        public void USBCPDTabSwapsAndDiscoversWithTheSOPChosen()
        {
            ((TabControl)PD.Parent.Parent).SelectedTab = (TabPage)PD.Parent;
            Application.DoEvents();

            // Our data role picks the partner's product type field.
            var ids = new List<string>();
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal("DR Swap:|Accepted", PDResult("DR Swap"));
                ids.Add(PDResult("Discover ID"));
            }
            Assert.Equal(new[] { "Discover ID:|Product type: 2 = DFP / PDUSB Host|VID: 0x1234|PID: 0x5678", "Discover ID:|Product type: 2 = UFP / PDUSB Peripheral|VID: 0x1234|PID: 0x5678" },
                ids.OrderBy(_id => _id));
            Assert.Equal("PR Swap:|Accepted", PDResult("PR Swap"));
            PDResult("PR Swap");

            Assert.Equal("Discover SVIDs:|0xFF01|0x1234|0x0000|0x0000", PDResult("Discover SVIDs"));
            Find<TextBox>(PD, _text => _text.Text == "0xFF01").Text = "0xABCD";
            Assert.Equal("Discover Modes:|Port partner sent NACK.", PDResult("Discover Modes"));

            // The cable answers on SOP' while we source VCONN; nothing answers on SOP''.
            var sop = Find<System.Windows.Forms.ComboBox>(PD, _combo => _combo.Items.Contains("SOP_P"));
            sop.SelectedItem = "SOP_P";
            // The cable's product type field is the same whichever our data role.
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal("Discover ID:|Product type: 3 = Cable Plug / Passive Cable|VID: 0x2345|PID: 0x6789", PDResult("Discover ID"));
                Assert.Equal("DR Swap:|Accepted", PDResult("DR Swap"));
            }
            Assert.Equal("VCONN Swap:|Accepted", PDResult("VCONN Swap"));
            Assert.Equal("Discover ID:|Port partner not responding.", PDResult("Discover ID"));
            PDResult("VCONN Swap");
            sop.SelectedItem = "SOP_PP";
            Assert.Equal("Discover ID:|Port partner not responding.", PDResult("Discover ID"));
        }
    }

    /// <summary>
    /// USBCPDParser's rules on the MQ81 sample's opcodes.
    /// </summary>
    public class USBCPDParserTests
    {
        public USBCPDParserTests()
        {
            Tests.Data.SampleData.Load(Tests.Data.SampleData.SamplePath("MQ81.xls"));
        }

        /// <summary>
        /// Responses of the sample's Discover ID and DR Swap: bytes 0-1 result, command type and
        /// number of data objects, then the data objects (32 bits each, little-endian).
        /// </summary>
        [Theory]
        [InlineData(0x41, "DFP", "10 05 00000000 2A001234 00000000 56780000 00000000", "5 = UFP / AMA|0x1234|0x5678")]
        [InlineData(0x41, "UFP", "10 05 00000000 01801234 00000000 56780000 00000000", "3 = DFP / Power Brick|0x1234|0x5678")]
        [InlineData(0x41, "DFP", "30 01 00000000", "Port partner sent BUSY.")]
        [InlineData(0x41, "DFP", "05 00", "Unexpected result (5) received.")]
        [InlineData(0x41, "DFP", "00 00", "Illegal response (0) received.")]
        [InlineData(0x41, "DFP", "10 00", "No data object received.")]
        [InlineData(0x41, "DFP", "10 03 00000000 01801234 00000000", "Data objects corrupted.")]
        [InlineData(0x35, "DFP", "00", "Request was deferred.")]
        [InlineData(0x35, "DFP", "02", "Request was rejected from port partner.")]
        [InlineData(0x35, "DFP", "05", "")]
        public void USBCPDParserDecodesTheResponse(int opCode, string myDataRole, string resp, string expected)
        {
            var uicOpCode = new UICOpCode(ProgramData.Current.Device.Slave("UIC").Annexe["OPCODE_" + opCode.ToString("X2")]);
            var respArgVals = resp.Split(' ').SelectMany(_word => Enumerable.Range(0, _word.Length / 2)
                .Select(_i => Convert.ToInt32(_word.Substring(_word.Length - 2 - 2 * _i, 2), 16))).ToArray();
            string result;
            try
            {
                result = null;
                USBCPDParser.ParseRespCallback show = (_op, _objs) => result = string.Join("|", _objs);
                if (opCode == USBCPDParser.OpCodeDRSwap) USBCPDParser.ParseSwapResp(uicOpCode, respArgVals, show);
                else USBCPDParser.ParseVDMDiscoverResp(uicOpCode, respArgVals, (USBCPDParser.DataRole)Enum.Parse(typeof(USBCPDParser.DataRole), myDataRole), USBCPDParser.SOPs.SOP, show);
            }
            catch (IOException e)
            {
                result = e.Message;
            }
            Assert.Equal(expected, result);
        }
    }
}
