/*
 * Builds a page with an SOP list, an SVID box, six command buttons and a read-only result box.
 * Each button sends one request to the UIC through UICProcessor. The request argument values are
 * built from the opcode's request bit fields. The reply is split, and its argument values go to a
 * USBCPDParser routine that hands the decoded values to show. Any exception on that path replaces
 * the result text with the error. The buttons follow UICProcessor.Busy through the BusyChanged
 * handler, which the constructor adds and Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Extensions.UIC_MICOM;
using TelneVo.Library;

namespace TelneVo.Extensions.MQ81_UIC
{
    /// <summary>
    /// The USB-C PD tab: the role swaps, and the discover commands on the SOP chosen, sent through
    /// UICProcessor; USBCPDParser decodes the results, which the page shows with the errors. Our
    /// data role (for Discover ID) is read from the bit the page's DATA_ROLE item names (1 = DFP).
    /// </summary>
    [ToolboxItem(false)]
    public class USBCPDPage : UserControl
    {
        //-- Objects
        private ProgramData.Bit m_DataRoleBit;
        private System.Windows.Forms.ComboBox m_ComboSOP = new System.Windows.Forms.ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox m_TextSVID = new TextBox() { Text = "0xFF01" };
        private TextBox m_TextResult = new TextBox() { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private List<Button> m_Buttons = new List<Button>();

        //-- Constructors
        public USBCPDPage(ExtUIData extUIData)
        {
            // More than one DATA_ROLE item makes SingleOrDefault throw, and the page fails to
            // build.
            m_DataRoleBit = ProgramData.ParseBitExpression(extUIData["DATA_ROLE"].Select(_item => _item.Value).SingleOrDefault());
            // discover casts the selected index back to SOPs, so a name shows the right value only
            // when the members are numbered 0, 1, 2 and so on in declaration order.
            m_ComboSOP.Items.AddRange(Enum.GetNames(typeof(USBCPDParser.SOPs)));
            m_ComboSOP.SelectedIndex = 0;

            var panChoices = new FlowLayoutPanel() { AutoSize = true, Dock = DockStyle.Fill };
            panChoices.Controls.AddRange(new Control[] { new Label() { Text = "SOP", AutoSize = true }, m_ComboSOP, new Label() { Text = "SVID", AutoSize = true }, m_TextSVID });
            var panButtons = new FlowLayoutPanel() { AutoSize = true, Dock = DockStyle.Fill };
            panButtons.Controls.AddRange(new Control[] {
                createButton("DR Swap", () => swap(USBCPDParser.OpCodeDRSwap)),
                createButton("PR Swap", () => swap(USBCPDParser.OpCodePRSwap)),
                createButton("VCONN Swap", () => swap(USBCPDParser.OpCodeVCONNSwap)),
                createButton("Discover ID", () => discover(USBCPDParser.OpCodeVDMDiscoverID)),
                createButton("Discover SVIDs", () => discover(USBCPDParser.OpCodeVDMDiscoverSVIDs)),
                createButton("Discover Modes", () => discover(USBCPDParser.OpCodeVDMDiscoverModes)),
            });

            // The choice and button rows size to their content, and the result box takes the
            // remaining height.
            var panPage = new TableLayoutPanel() { ColumnCount = 1, RowCount = 3, Dock = DockStyle.Fill };
            panPage.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            panPage.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            panPage.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            panPage.Controls.Add(panChoices, 0, 0);
            panPage.Controls.Add(panButtons, 0, 1);
            panPage.Controls.Add(m_TextResult, 0, 2);
            Controls.Add(panPage);

            // Dispose removes this handler; without that the event would keep calling into a
            // disposed page.
            UICProcessor.BusyChanged += onUICProcessorBusyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) UICProcessor.BusyChanged -= onUICProcessorBusyChanged;
            base.Dispose(disposing);
        }

        //-- Functions
        private Button createButton(string text, Action action)
        {
            var button = new Button() { Text = text, AutoSize = true };
            // Keeping every button in m_Buttons lets the busy handler enable or disable all of
            // them together.
            button.Click += delegate { action(); };
            m_Buttons.Add(button);
            return button;
        }

        private void swap(int opCode)
        {
            // A swap request carries no argument values.
            send(opCode, _uicOpCode => Enumerable.Empty<int>(), (_uicOpCode, _respArgVals) => USBCPDParser.ParseSwapResp(_uicOpCode, _respArgVals, show));
        }

        /// <summary>
        /// The request carries the SOP and, for Discover Modes, the SVID.
        /// </summary>
        private void discover(int opCode)
        {
            // The SOP is read once per click, so the request and the parse of its reply use the
            // same value.
            var sop = (USBCPDParser.SOPs)m_ComboSOP.SelectedIndex;
            send(opCode, _uicOpCode =>
            {
                var reqBitInfos = _uicOpCode.Reqs.SelectMany(_req => _req.BitInfos).ToArray();
                var reqArgVals = UICOpCode.UpdateBitVal(reqBitInfos.NamedSingle("SOP"), (int)sop, Enumerable.Empty<int>());
                // Convert.ToInt32 with base 16 accepts the "0x" prefix, so the default "0xFF01"
                // gives 65281. Text that is not hex throws inside send and is shown as the error.
                if (opCode == USBCPDParser.OpCodeVDMDiscoverModes) reqArgVals = UICOpCode.UpdateBitVal(reqBitInfos.NamedSingle("SVID"), Convert.ToInt32(m_TextSVID.Text.Trim(), 16), reqArgVals);
                return reqArgVals;
            }, (_uicOpCode, _respArgVals) =>
            {
                // The data role bit is read from the device only after the reply arrives; any
                // nonzero value counts as DFP.
                m_DataRoleBit.ReadDev();
                var myDataRole = m_DataRoleBit.IntValue != 0 ? USBCPDParser.DataRole.DFP : USBCPDParser.DataRole.UFP;
                USBCPDParser.ParseVDMDiscoverResp(_uicOpCode, _respArgVals, myDataRole, sop, show);
            });
        }

        private void send(int opCode, Func<UICOpCode, IEnumerable<int>> reqArgVals, Action<UICOpCode, int[]> parseResp)
        {
            var uicOpCode = UICProcessor.UICOpCodes[opCode];
            try
            {
                // A null table entry becomes an exception here, so an unknown opcode is shown the
                // same way as any other error.
                if (uicOpCode == null) throw Exceptions.New<KeyNotFoundException>("The UIC has no opcode {0}.", opCode.HexStringPrefixed0x(8));
                int respOpCode;
                int[] respArgVals;
                // reqArgVals runs only here, inside the try, so errors while building the request
                // are caught as well.
                UICProcessor.SplitResp(UICProcessor.SendReqSync(null, opCode, reqArgVals(uicOpCode)), out respOpCode, out respArgVals);
                parseResp(uicOpCode, respArgVals);
            }
            catch (Exception e)
            {
                // When the opcode is unknown, the result names the opcode number in hex instead of
                // the opcode's Display.
                m_TextResult.Text = MyString.Format("{0}:\r\n{1}", uicOpCode != null ? uicOpCode.Display : opCode.HexStringPrefixed0x(8), e.Message);
            }
        }

        private void show(UICOpCode uicOpCode, params object[] parsedObjs)
        {
            string result;
            // Discover ID expects three parsed values: product type, VID and PID. SVIDs and Modes
            // show one value per line, or "None" when there are none. Any other opcode, such as a
            // swap, shows "Accepted".
            switch (uicOpCode.OpCode)
            {
                case USBCPDParser.OpCodeVDMDiscoverID:
                    result = MyString.Format("Product type: {0}\r\nVID: {1}\r\nPID: {2}", parsedObjs);
                    break;
                case USBCPDParser.OpCodeVDMDiscoverSVIDs:
                case USBCPDParser.OpCodeVDMDiscoverModes:
                    result = parsedObjs.Length > 0 ? string.Join("\r\n", parsedObjs) : "None";
                    break;
                default:
                    result = "Accepted";
                    break;
            }
            m_TextResult.Text = MyString.Format("{0}:\r\n{1}", uicOpCode.Display, result);
        }

        //-- Event Handling Functions
        private void onUICProcessorBusyChanged(object sender, EventArgs e)
        {
            // Busy is read when the queued action runs, not when the event fires.
            TelneVo.Library.GUI.GUIThreading.BestInvokeAsync(this, () => m_Buttons.ForEach(_button => _button.Enabled = !UICProcessor.Busy));
        }
    }
}
