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
    public class ScriptConsoleTests : IDisposable
    {
        private readonly ScriptConsoleForm console = NewConsole();

        /// <summary>
        /// TelneVo's engine imports its start-up modules from lib/ beside TelneVo.exe; under the
        /// test host, which has no entry assembly, the current directory stands in for it.
        /// </summary>
        public static ScriptConsoleForm NewConsole()
        {
            string directory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lib");
            try { return new ScriptConsoleForm(); }
            finally { Environment.CurrentDirectory = directory; }
        }

        public void Dispose()
        {
            console.Dispose();
        }

        private string Run(string code)
        {
            int start = console.OutputText.Length;
            console.Execute(code);
            return console.OutputText.Substring(start).Replace(Environment.NewLine, "\n");
        }

        /// <summary>
        /// Runs code while a timer answers the message box it opens; returns the box's caption.
        /// </summary>
        private string Answer(string code, bool yes, out string output)
        {
            string caption = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != console && f.Modal);
                if (box == null) return;
                timer.Stop();
                caption = box.Text;
                ((Button)(yes ? box.AcceptButton : box.CancelButton)).PerformClick();
            };
            timer.Start();
            output = Run(code);
            timer.Dispose();
            return caption;
        }

        [Fact]
        public void ConsoleShowsTheBannerEvaluatesAndListsVariables()
        {
            Assert.Contains("Version  : 3.4.2", console.OutputText);
            Assert.Equal(">>> 1+2\n3\n", Run("1+2"));
            Assert.Equal(">>> level = 'high'\n", Run("level = 'high'"));
            int start = console.OutputText.Length;
            console.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == "Variables").PerformClick();
            Assert.Contains("level = 'high'", console.OutputText.Substring(start));
        }

        [Fact]
        public void MessagesShowTheirDialogAndReturnTheAnswer()
        {
            string output;
            Assert.Equal("Note", Answer("host.InfoMessage('Note', 'Done', 'Information')", true, out output));
            Assert.Equal("Go", Answer("host.ConfirmMessage('Go', 'Go on?', 'Question')", true, out output));
            Assert.EndsWith("True\n", output);
            Answer("host.ConfirmMessage('Go', 'Go on?', 'Question')", false, out output);
            Assert.EndsWith("False\n", output);
        }

        [Fact]
        public void AnErrorPrintsItsLineAndSysExitEndsWithItsCode()
        {
            Assert.Equal(">>> a = 0\nb = 1 / a\nDivideByZeroException: Attempted to divide by zero.\n  line 2 in <module>\n", Run("a = 0\nb = 1 / a"));
            Run("import sys");
            Assert.EndsWith("Exit code 3\n", Run("sys.exit(3)"));
            Assert.EndsWith("Exit code 3\n", Run("print('before')\nsys.exit(3)\nprint('after')").Replace("before\n", ""));
            Assert.Equal(">>> 2*3\n6\n", Run("2*3"));
        }
    }
}
