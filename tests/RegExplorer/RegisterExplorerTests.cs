/*
 * Builds TelneVo's main window in register explorer mode on the connected sample data. It works
 * the slave tree, the register grid and their context menus, checking grid cells against words
 * read straight from the gauge at 0x6C. RegExplorerMode is static configuration, so the
 * constructor sets it before the form is made and Dispose clears it before the base class
 * disconnects. Menu actions open a confirmation box that Answer accepts or declines. The tests
 * check both the box text and whether the device or the grid changed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TelneVo;
using TelneVo.Cmod;
using TelneVo.Extensions;
using TelneVo.Setup;
using TelneVo.User;
using Tests.Scripting;
using Xunit;
using static Tests.Extensions.ExtensionTests;

namespace Tests.RegExplorer
{
    /// <summary>
    /// The register explorer as TelneVo shows it in REGEXPLORER mode, on the sample MAX17260 data
    /// and the simulated fuel gauge at 0x6C.
    /// </summary>
    public class RegisterExplorerTests : ConnectedSampleData
    {
        private readonly MainForm form;
        private readonly RegisterExplorerView explorer;

        private SlaveTreeView Tree { get { return explorer.SlaveTreeView; } }
        private RegisterGridView Grid { get { return explorer.RegisterGridView; } }

        public RegisterExplorerTests()
        {
            UserConfigs.ExecParams.RegExplorerMode = true;
            form = new MainForm();
            explorer = Find<RegisterExplorerView>(form);
            form.Show();
            // Selecting the first slave fills the grid with its registers before any test runs.
            Tree.SelectedNode = Tree.Nodes[0];
            Application.DoEvents();
        }

        public override void Dispose()
        {
            form.Dispose();
            UserConfigs.ExecParams.RegExplorerMode = false;
            base.Dispose();
        }

        private int DeviceWord(int address)
        {
            // Reads two bytes from the register address and joins them low byte first.
            byte[] bytes = CmodComm.Current.I2CReadBytes(0x6C, new[] { (byte)address }, 2);
            return bytes[0] | bytes[1] << 8;
        }

        private void SelectRows(params int[] rows)
        {
            Grid.ClearSelection();
            foreach (int row in rows)
                Grid.Rows[row].Selected = true;
        }

        private string[] GridMenu(RegisterGridView.ContextMenuKey key, bool yes)
        {
            var menu = (RegisterExplorerView.RegisterGridViewContextMenu)Grid.ContextMenuStrip;
            // The menu acts on the row set here, which is the first selected row.
            menu.DataGridViewRow = Grid.SelectedRows[0];
            return Answer(yes, () => menu.PerformClick(key));
        }

        [Fact]
        public void TreeListsTheSlavesAndTheirRegistersAndASlaveFillsTheGrid()
        {
            Assert.Equal(new[] { "FG (0x6C)", "ADC (0x66)", "EEPROM (0xA0)" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("0x01 VAlrtTh", Tree.Nodes[0].Nodes[1].Text);
            Assert.Equal(AppData.ProgramData.Device.Slave("EEPROM").Registers.Count(), Tree.Nodes[2].Nodes.Count);
            Assert.Equal(Tree.Nodes[0].Nodes.Count, Grid.RowCount);
            // Row 1 shows the address, name, value and field breakdown in columns 0 to 3.
            Assert.Equal(new object[] { "0x01", "VAlrtTh", "0xFF00", "VMAX=255 VMIN=0" }, Enumerable.Range(0, 4).Select(c => Grid[c, 1].Value));

            // Choosing a node under EEPROM refills the grid, this time with 16 rows.
            Tree.SelectedNode = Tree.Nodes[2].Nodes[3];
            Assert.Equal(16, Grid.RowCount);
            Assert.Equal("EE03", Grid[1, 3].Value);
        }

        [Fact]
        public void GridMenuReadsWritesAndResetsOneOrSeveralRegistersAfterTheirPrompt()
        {
            SelectRows(1, 2);
            Grid[2, 1].Value = "0x1357";
            Grid[2, 2].Value = "0x2468";
            // With both rows selected, the caption and the question list the register names joined
            // by a comma.
            Assert.Equal(new[] { "Write VAlrtTh,TAlrtTh", "VAlrtTh,TAlrtTh in FG will be written with current values.\r\nAre you sure you want to continue?" },
                GridMenu(RegisterGridView.ContextMenuKey.Write, true));
            Assert.Equal(new[] { 0x1357, 0x2468 }, new[] { DeviceWord(1), DeviceWord(2) });

            SelectRows(2);
            GridMenu(RegisterGridView.ContextMenuKey.Reset, true);
            // Reset writes the register's reset word to the device and also shows it in the grid.
            Assert.Equal(0x7F80, DeviceWord(2));
            Assert.Equal("0x7F80", Grid[2, 2].Value);

            SelectRows(1, 2);
            Grid[2, 1].Value = "1";
            // Declining leaves the grid's edited 1 (shown as 0x0001) and the device's 0x1357
            // unchanged. Accepting Read then restores both rows from the device.
            GridMenu(RegisterGridView.ContextMenuKey.Read, false);
            GridMenu(RegisterGridView.ContextMenuKey.Write, false);
            Assert.Equal(new object[] { "0x0001", 0x1357 }, new object[] { Grid[2, 1].Value, DeviceWord(1) });
            GridMenu(RegisterGridView.ContextMenuKey.Read, true);
            Assert.Equal(new object[] { "0x1357", "0x7F80" }, new object[] { Grid[2, 1].Value, Grid[2, 2].Value });
        }

        [Fact]
        public void TreeMenuReadsAWholeSlave()
        {
            var menu = (RegisterExplorerView.SlaveTreeViewContextMenu)Tree.ContextMenuStrip;
            menu.TreeNode = Tree.Nodes[0];
            // Bytes go low byte first: 0x00, 0x32 makes 0x3200 at 0x06, and 0x70, 0x17 makes
            // 0x1770 at 0x18.
            CmodComm.Current.I2CWriteBytes(0x6C, new byte[] { 0x06, 0x00, 0x32 });
            CmodComm.Current.I2CWriteBytes(0x6C, new byte[] { 0x18, 0x70, 0x17 });
            Assert.Equal("Read FG", Answer(true, () => menu.PerformClick(SlaveTreeView.ContextMenuKey.Read))[0]);
            Assert.Equal(new object[] { "0x3200", "0x1770" }, new object[] { Grid[2, 5].Value, Grid[2, 15].Value });
        }

        [Fact]
        public void AnUnknownOperationThrowsAndAnOfflineSlaveIsReported()
        {
            var targets = new[] { Register("FG", "VAlrtTh") };
            // The unknown operation erase throws, whether the command comes split into words or as
            // one string.
            Assert.Throws<InvalidOperationException>(() => RegisterExplorerView.PromptToIO(form, "erase", "VAlrtTh", "in", "FG"));
            Assert.Throws<InvalidOperationException>(() => RegisterExplorerView.PerformIO(form, targets, "erase VAlrtTh in FG"));

            CmodComm.Current.Disconnect();
            // Once disconnected, PerformIO does not throw; it shows a box with the not-connected
            // message instead.
            string[] box = Answer(true, () => RegisterExplorerView.PerformIO(form, targets, "read", "VAlrtTh", "in", "FG"));
            Assert.Equal(new[] { "Read VAlrtTh", global::TelneVo.Library.Exceptions.CMODNotConnException.Message }, box);
        }

        [Fact]
        public void CommandsParseAsOpTargetAndAnOptionalPlace()
        {
            // The place after "in" may hold a space, and declining makes PromptToIO return false.
            Assert.Equal(new[] { "Read REG1", "REG1 in Slave A will be new and read.\r\nAre you sure you want to continue?" },
                Answer(false, () => Assert.False(RegisterExplorerView.PromptToIO(form, "read REG1 in Slave A"))));
            Assert.Equal(new[] { "Write Reg1", "Reg1 in SlaveB will be written with current values.\r\nAre you sure you want to continue?" },
                Answer(true, () => Assert.True(RegisterExplorerView.PromptToIO(form, "write", "reg1", "SlaveB"))));
            // Extra spaces between words are ignored, and the operation keeps its case in the
            // caption.
            Assert.Equal("RESET FG", Answer(false, () => RegisterExplorerView.PromptToIO(form, "RESET  FG"))[0]);
            // An operation with no target throws ArgumentException.
            Assert.Throws<ArgumentException>(() => RegisterExplorerView.PromptToIO(form, "read"));
        }
    }
}
