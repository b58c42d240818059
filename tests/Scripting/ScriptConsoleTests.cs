/*
 * Runs code in the script console against the connected sample data and checks the text appended
 * to its read-only output box. Run notes the output length before Execute and returns only what
 * was added. Newlines are turned into \n so the expected strings stay short. The tests cover
 * evaluation and variables, message boxes answered through Answer, and error and exit reporting.
 * They also cover the host's register and raw I2C calls on slave FG and the batch script list on
 * the tool strip.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelneVo;
using Xunit;

namespace Tests.Scripting
{
    /// <summary>
    /// The script console as TelneVo's main window opens it: ScriptEngine with ScriptHost as host.
    /// </summary>
    public class ScriptConsoleTests : ConnectedSampleData
    {
        private readonly ScriptConsoleForm console;

        public ScriptConsoleTests()
        {
            // The console is made after the base constructor has loaded the data and connected the
            // adapter.
            console = NewConsole();
        }

        /// <summary>
        /// TelneVo's engine imports its start-up modules from lib/ beside TelneVo.exe; under the
        /// test host, which has no entry assembly, the current directory stands in for it.
        /// </summary>
        public static ScriptConsoleForm NewConsole()
        {
            string directory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lib");
            // The directory is restored in finally, so a failing constructor still leaves it as it
            // was.
            try { return new ScriptConsoleForm(); }
            finally { Environment.CurrentDirectory = directory; }
        }

        public override void Dispose()
        {
            console.Dispose();
            base.Dispose();
        }

        private string Output => console.Controls.OfType<TextBox>().Single(_box => _box.ReadOnly).Text;

        private string Run(string code)
        {
            int start = Output.Length;
            console.Execute(code);
            return Output.Substring(start).Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void ConsoleShowsTheBannerEvaluatesAndListsVariables()
        {
            Assert.Contains("Version  : 3.4.2", Output);
            Assert.Equal(">>> 1+2\n3\n", Run("1+2"));
            Assert.Equal(">>> level = 'high'\n", Run("level = 'high'"));
            int start = Output.Length;
            console.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Variables").PerformClick();
            Assert.Contains("level = 'high'", Output.Substring(start));
        }

        [Fact]
        public void MessagesShowTheirDialogAndReturnTheAnswer()
        {
            string output = null;
            Assert.Equal(new[] { "Note", "Done" }, Answer(true, () => output = Run("host.InfoMessage('Note', 'Done', 'Information')")));
            Assert.Equal(new[] { "Go", "Go on?" }, Answer(true, () => output = Run("host.ConfirmMessage('Go', 'Go on?', 'Question')")));
            // Accepting the confirm box makes the call print True; declining prints False.
            Assert.EndsWith("True\n", output);
            Answer(false, () => output = Run("host.ConfirmMessage('Go', 'Go on?', 'Question')"));
            Assert.EndsWith("False\n", output);
        }

        [Fact]
        public void AnErrorPrintsItsLineAndSysExitEndsWithItsCode()
        {
            // Multi-line code is echoed after one prompt, followed by the exception and its line.
            Assert.Equal(">>> a = 0\nb = 1 / a\nDivideByZeroException: Attempted to divide by zero.\n  line 2 in <module>\n", Run("a = 0\nb = 1 / a"));
            Run("import sys");
            Assert.EndsWith("Exit code 3\n", Run("print('before')\nsys.exit(3)\nprint('after')"));
            // The console still evaluates code after sys.exit.
            Assert.Equal(">>> 2*3\n6\n", Run("2*3"));
        }

        [Fact]
        public void HostMovesValuesToAndFromTheDeviceAndTheRegisters()
        {
            Run("host.I2CWr('FG', 'VAlrtTh', 0xA5F0)");
            Register("FG", "VAlrtTh").IntValue = 0;
            // 0xA5F0 prints as 42480, and the read also stores it in the register the test had
            // zeroed.
            Assert.EndsWith("\n42480\n", Run("host.I2CRd('FG', 'VAlrtTh')"));
            Assert.Equal(0xA5F0, Register("FG", "VAlrtTh").IntValue);
            Run("host.I2CWr('FG', 'VAlrtTh', 0x0102, 0x00FF)");
            // Writing 0x0102 under mask 0x00FF replaces only the low byte, giving 0xA502, or
            // 42242.
            Assert.EndsWith("\n42242\n", Run("host.I2CRd('FG', 'VAlrtTh', 0x00FF)"));
            Run("host.I2CWr('FG', 4, 0x1234, 0x00FF)");
            // Register 4, given by address, reads 52 (0x34), the low byte written under the mask.
            Assert.EndsWith("\n52\n", Run("host.I2CRd('FG', 4)"));

            Run("host.I2CWr8('FG', 0x06, 0x00, 0x32)");
            // Bytes 0x00, 0x32 written at 0x06 read back as 0 and 50, whether the slave is named
            // or given as address 0x6C.
            Assert.EndsWith("\nArray[Byte]((0, 50))\n", Run("host.I2CWr8Rd8('FG', 0x06, 2)"));
            Assert.EndsWith("\nArray[Byte]((0, 50))\n", Run("host.I2CWr8Rd8(0x6C, 0x06, 2)"));
            Run("import System");
            Run("host.I2CWr8Burst('FG', System.Array[System.Byte]([0x09, 0x00, 0xA0]), 3)");
            Run("host.I2CWr8RegBurst('FG', 10, System.Array[System.Byte]([0x10, 0x00]))");
            Run("host.I2CWr8('FG', 0x09)");
            // This reads back 0x00, 0xA0 at 0x09 and 0x10, 0x00 at 10; pointing at 0x09 and
            // reading four bytes gives 0, 160, 16, 0.
            Assert.EndsWith("\nArray[Byte]((0, 160, 16, 0))\n", Run("host.I2CRd8('FG', 4)"));
            // An unknown slave name raises ArgumentException, which is shown as a traceback.
            Assert.EndsWith("ArgumentException: Slave 'XX' not found.\n  line 0 in <module>\n  line 1 in <module>\n", Run("host.I2CRd('XX', 1)"));
        }

        [Fact]
        public void ABatchScriptRunsByNameAndPrintsItsOutput()
        {
            // Status is set to 0x0002 so the Clear POR script has a bit to clear.
            console.Execute("host.I2CWr('FG', 'Status', 0x0002)");
            ToolStrip toolStrip = console.Controls.OfType<ToolStrip>().Single();
            ToolStripComboBox scripts = toolStrip.Items.OfType<ToolStripComboBox>().Single();
            Assert.Equal(new[] { "Print gauge outputs", "Clear POR" }, scripts.Items.Cast<object>().Select(i => i.ToString()));
            scripts.SelectedIndex = 1;
            toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Run").PerformClick();
            Assert.EndsWith("--- Clear POR\nStatus = 0x0000\n", Output.Replace(Environment.NewLine, "\n"));
        }
    }
}
