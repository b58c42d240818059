/*
 * Builds a two-column form of labels and inputs around a fixed list of SMBus/I2C command objects,
 * and runs the one selected. Choosing a command enables only the fields its Args name. Execute
 * first copies the fields into the command's ExeArg properties through TakeInput, which checks
 * every field before it sets any, so refused input leaves the command as it was. The command
 * objects live as long as the page, so values given to them stay between runs. Each run happens
 * inside the server-busy flag and appends ExecutedString, then UserOutput indented, to the output
 * box.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using TelneVo.Library;

// The command tool serves every product.
[assembly: TelneVo.Extensions.ExtensionAssemblyAttributes("PRODUCT=*")]

namespace TelneVo.Extensions.CMODAdvUI
{
    /// <summary>
    /// The SMBus/I2C command page: pick a command, give its address, command bytes, write bytes,
    /// read length and byte order, and Execute runs it on the command module; the log shows the
    /// call made and its result. Input that does not parse is refused and nothing runs.
    /// </summary>
    public class CMODAdvUIClient : ExtClient
    {
        /// <summary>
        /// The list shows these same instances in this order, so each keeps the arguments TakeInput
        /// last gave it.
        /// </summary>
        private readonly TWGeneralCommand[] m_Commands =
        {
            new TWCmdSMBusQuick(), new TWCmdSMBusSendByte(), new TWCmdSMBusReceiveByte(),
            new TWCmdSMBusWriteByte(), new TWCmdSMBusReadByte(), new TWCmdSMBusWriteWord(),
            new TWCmdSMBusReadWord(), new TWCmdSMBusAlertResponse(), new TWCmdSMBusHostWrite(),
            new TWCmdSMBusProcessCall(), new TWCmdSMBusWriteBlock(), new TWCmdSMBusReadBlock(),
            new TWCmdI2CWriteAndReadBytes(),
        };
        private readonly TableLayoutPanel m_Table = new TableLayoutPanel();
        private readonly ListBox m_ListCommands = new ListBox();
        private readonly TextBox m_TextAddress = new TextBox();
        private readonly TextBox m_TextCommand = new TextBox();
        private readonly TextBox m_TextWrite = new TextBox();
        private readonly NumericUpDown m_NumReadLength = new NumericUpDown();
        private readonly CheckBox m_CheckLittleEndian = new CheckBox();
        private readonly Button m_ButtonExecute = new Button();
        private readonly TextBox m_TextOutput = new TextBox();

        public override string ID { get { return "CMODAdvUI"; } }
        public override string ButtonName { get { return "SMBus/I2C Commands"; } }

        public CMODAdvUIClient()
        {
            SuspendLayout();
            m_Table.Dock = DockStyle.Fill;
            m_Table.ColumnCount = 2;
            m_Table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            m_Table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            m_ListCommands.Name = "ListCommands";
            m_ListCommands.IntegralHeight = false;
            // With IntegralHeight off the height is exact: one line per command plus one spare, so
            // 13 commands give 14 item heights.
            m_ListCommands.Height = m_ListCommands.ItemHeight * (m_Commands.Length + 1);
            m_ListCommands.Items.AddRange(m_Commands);
            m_ListCommands.SelectedIndexChanged += onListCommandsSelectedIndexChanged;
            m_TextAddress.Name = "TextAddress";
            m_TextCommand.Name = "TextCommand";
            m_TextWrite.Name = "TextWrite";
            m_NumReadLength.Name = "NumReadLength";
            m_NumReadLength.Maximum = 255;
            m_CheckLittleEndian.Name = "CheckLittleEndian";
            m_CheckLittleEndian.Text = "Little endian (low byte first)";
            m_CheckLittleEndian.AutoSize = true;
            m_ButtonExecute.Name = "ButtonExecute";
            m_ButtonExecute.Text = "Execute";
            m_ButtonExecute.Click += onButtonExecuteClick;
            m_TextOutput.Name = "TextOutput";
            m_TextOutput.Multiline = true;
            m_TextOutput.ReadOnly = true;
            m_TextOutput.ScrollBars = ScrollBars.Vertical;
            m_TextOutput.Font = new Font(FontFamily.GenericMonospace, 9);

            addRow("Command", m_ListCommands);
            addRow("Address (hex)", m_TextAddress);
            addRow("Command bytes (hex)", m_TextCommand);
            addRow("Write bytes (hex)", m_TextWrite);
            addRow("Read length", m_NumReadLength);
            addRow("Byte order", m_CheckLittleEndian);
            addRow("", m_ButtonExecute);
            addRow("Output", m_TextOutput);
            m_Table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            // addRow docks every control to fill its cell, so the button and check box are
            // undocked afterwards to keep their own size.
            m_ButtonExecute.Dock = DockStyle.None;
            m_CheckLittleEndian.Dock = DockStyle.None;

            Controls.Add(m_Table);
            // The handler is already attached, so this raises SelectedIndexChanged and the field
            // enabling matches the first command from the start.
            m_ListCommands.SelectedIndex = 0;
            ResumeLayout(false);
        }

        /// <summary>
        /// RowCount serves as the next free row: the label goes into column 0 of it and the control
        /// into column 1, and only then is the count raised, so both land in one row.
        /// </summary>
        private void addRow(string label, Control control)
        {
            m_Table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_Table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, m_Table.RowCount);
            control.Dock = DockStyle.Fill;
            m_Table.Controls.Add(control, 1, m_Table.RowCount++);
        }

        private TWGeneralCommand SelectedCommand { get { return (TWGeneralCommand)m_ListCommands.SelectedItem; } }

        /// <summary>
        /// Whether the command's Args name any of these: addr8, cmd, data8, data16, data8...
        /// </summary>
        private static bool Uses(TWGeneralCommand command, params string[] args)
        {
            // Names are compared as exact strings, so "data8..." matches only itself and not
            // "data8".
            return command.Args.SplitByComma(false).Intersect(args).Any();
        }

        /// <summary>
        /// Hex bytes separated by blanks or commas, each with or without "0x".
        /// </summary>
        private static bool TryParseBytes(string text, out byte[] bytes)
        {
            // Blanks, commas and tabs all separate, and empty pieces are dropped, so blank text
            // gives zero bytes and succeeds; callers check the count.
            var words = text.Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            bytes = new byte[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                var word = words[i].InsensitivelyPrefixed("0x") ? words[i].Substring(2) : words[i];
                // Each piece must be a hex number that fits a byte: "0x1F, 7" gives {0x1F, 0x07},
                // while "100" or "G1" fails and leaves the bytes only partly filled.
                if (!byte.TryParse(word, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the command's arguments from the fields; null when they are good, else why not.
        /// </summary>
        private string TakeInput(TWGeneralCommand command)
        {
            byte[] address = null, cmd = null, wr = new byte[0];
            // The address must be exactly one byte: "6C" passes, but "6C 6D" and empty text are
            // refused.
            if (Uses(command, "addr8") && (!TryParseBytes(m_TextAddress.Text, out address) || address.Length != 1))
                return "the address must be one hex byte, e.g. 0x6C";
            if (Uses(command, "cmd") && (!TryParseBytes(m_TextCommand.Text, out cmd) || cmd.Length == 0))
                return "the command bytes must be hex bytes, e.g. 0x05";
            // A command with only "data8..." accepts empty write text as zero bytes; data8 and
            // data16 also need at least one byte, checked next.
            if (Uses(command, "data8", "data16", "data8...") && !TryParseBytes(m_TextWrite.Text, out wr))
                return "the write bytes must be hex bytes, e.g. 12 34";
            if (Uses(command, "data8", "data16") && wr.Length == 0)
                return "the write bytes are empty";

            // Commands without an address get -1. A command without cmd keeps the buffer it
            // already had, and the length follows whichever buffer is kept.
            command.ExeArgAddress = (address != null) ? address[0] : -1;
            command.ExeArgCmdBuf = cmd ?? command.ExeArgCmdBuf;
            command.ExeArgCmdByteLen = command.ExeArgCmdBuf.Length;
            command.ExeArgWrBuf = wr;
            command.ExeArgRdLen = (int)m_NumReadLength.Value;
            command.ExeArgLittleEndian = m_CheckLittleEndian.Checked;
            return null;
        }

        private void writeOutput(string line)
        {
            m_TextOutput.AppendText(line + Environment.NewLine);
        }

        private void onListCommandsSelectedIndexChanged(object sender, EventArgs e)
        {
            var command = SelectedCommand;
            m_TextAddress.Enabled = Uses(command, "addr8");
            m_TextCommand.Enabled = Uses(command, "cmd");
            m_TextWrite.Enabled = Uses(command, "data8", "data16", "data8...");
            // Read length is editable only when the command's RlenExpected is negative, but
            // TakeInput copies its value either way.
            m_NumReadLength.Enabled = command.RlenExpected < 0;
            m_CheckLittleEndian.Enabled = Uses(command, "data16");
        }

        private void onButtonExecuteClick(object sender, EventArgs e)
        {
            var command = SelectedCommand;
            var refusal = TakeInput(command);
            if (refusal != null)
            {
                writeOutput("Refused: " + refusal + ".");
                return;
            }

            // The using block releases the busy flag even if Execute throws, and in that case
            // nothing is written to the output.
            using (GetServerBusyOneTimeFlag())
            {
                command.Execute();
            }
            writeOutput(command.ExecutedString);
            writeOutput("  " + command.UserOutput);
        }
    }
}
