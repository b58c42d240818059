/*
 * Wraps one ScriptEngine, made in the constructor and kept for the form's life. Typed lines go
 * through Execute and batch scripts through RunBatchCmd. Both send a returned value to writeValue
 * and a RuntimeException to writeError. Everything the engine prints reaches the output box
 * through its output events and write. A user close only hides the form, so the engine and its
 * variables live on between openings.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Scripting;
using TelneVo.Setup;

namespace TelneVo
{
    /// <summary>
    /// The script console: a Python input line, an output pane fed by the engine's output events,
    /// the product data's batch scripts by name, the variables and the help. Closing only hides
    /// it, so the engine's variables stay.
    /// </summary>
    public class ScriptConsoleForm : Form
    {
        private readonly ScriptEngine m_Engine;
        private readonly TextBox m_OutputTextBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly TextBox m_InputTextBox = new TextBox { Dock = DockStyle.Bottom };
        private readonly ToolStripComboBox m_BatchCmdComboBox = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };

        public ScriptConsoleForm()
        {
            Text = "Script Console";
            Size = new Size(720, 480);
            m_OutputTextBox.Font = m_InputTextBox.Font = new Font(FontFamily.GenericMonospace, 9f);
            m_InputTextBox.KeyDown += onInputTextBoxKeyDown;
            // Batch scripts marked Secret are never offered.
            m_BatchCmdComboBox.Items.AddRange(AppData.ProgramData.BatchCmds.Where(_cmd => !_cmd.Secret).ToArray());
            // With no scripts nothing is selected, so Run passes null and RunBatchCmd returns at
            // once.
            if (m_BatchCmdComboBox.Items.Count > 0) m_BatchCmdComboBox.SelectedIndex = 0;

            var toolStrip = new ToolStrip();
            toolStrip.Items.Add(new ToolStripLabel("Batch script:"));
            toolStrip.Items.Add(m_BatchCmdComboBox);
            toolStrip.Items.Add("Run", null, (_s, _e) => RunBatchCmd(m_BatchCmdComboBox.SelectedItem as BatchCmd));
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add("Variables", null, (_s, _e) => writeVariables());
            // Tags and style blocks are stripped before entities are decoded, so a decoded "&lt;"
            // is not then taken for a tag. Runs of blank lines then become one newline: "<p>a
            // &amp; b</p>\n\n\n<b>c</b>" gives "a & b\nc".
            toolStrip.Items.Add("Help", null, (_s, _e) => writeLine(Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(ScriptEngine.Help, @"<style.*?</style>|<[^>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline)), @"\n\s*\n", "\n")));
            // The fill box is added first so it docks last, taking what the toolbar and input line
            // leave.
            Controls.Add(m_OutputTextBox);
            Controls.Add(m_InputTextBox);
            Controls.Add(toolStrip);
            ActiveControl = m_InputTextBox;

            // Made after the controls, since ShowBanner and the output events write to the output
            // box straight away.
            m_Engine = new ScriptEngine { Form = this };
            m_Engine.OutputStringWritten += (_s, _e) => write(_e.Value);
            m_Engine.OutputErrorStringWritten += (_s, _e) => write(_e.Value);
            m_Engine.ShowBanner();
        }

        /// <summary>
        /// Runs one input line: as an expression, whose value is written, or else as statements.
        /// </summary>
        public void Execute(string code)
        {
            writeLine(">>> " + code);
            try
            {
                object value;
                try
                {
                    // "1+2" runs as an expression and writes 3. "x = 1" raises
                    // SyntaxErrorException here and is run again as statements. An error in that
                    // second run goes to the outer catch.
                    value = m_Engine.Execute(code, ScriptEngine.SourceCodeKind.Expression);
                }
                catch (ScriptEngine.RuntimeException ex) when (ex.Name == "SyntaxErrorException")
                {
                    value = m_Engine.Execute(code, ScriptEngine.SourceCodeKind.Statements);
                }
                // A null value, as from plain statements, writes nothing.
                writeValue(value);
            }
            catch (ScriptEngine.RuntimeException ex)
            {
                writeError(ex);
            }
        }

        public void RunBatchCmd(BatchCmd batchCmd)
        {
            if (batchCmd == null) return;
            writeLine("--- " + batchCmd.Name);
            try
            {
                writeValue(m_Engine.Execute(batchCmd.Text, ScriptEngine.SourceCodeKind.Statements));
            }
            catch (ScriptEngine.RuntimeException ex)
            {
                writeError(ex);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Closes for any other reason, such as the owner form closing, go ahead.
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
        }

        private void onInputTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Keeps the Enter key press from being passed on to the text box.
            e.SuppressKeyPress = true;
            var code = m_InputTextBox.Text;
            m_InputTextBox.Clear();
            // A blank line is cleared but neither echoed nor run.
            if (code.Trim().Length > 0) Execute(code);
        }

        private void writeValue(object value)
        {
            // A sys.exit comes back as this value and is shown by its exit code, not its repr.
            var sysExit = value as ScriptEngine.SysExitException;
            if (sysExit != null)
                writeLine("Exit code " + sysExit.ExitCode);
            else if (value != null)
                writeLine(repr(value));
        }

        private void writeError(ScriptEngine.RuntimeException ex)
        {
            writeLine(ex.Name + ": " + ex.Message);
            foreach (var stackFrame in ex.StackFrames)
                writeLine("  line " + stackFrame.FileLineNumber + " in " + stackFrame.MethodName);
        }

        private void writeVariables()
        {
            // Names that begin with a double underscore are left out.
            foreach (var variable in m_Engine.Variables.Where(_v => !_v.Key.StartsWith("__")))
                writeLine(variable.Key + " = " + repr(variable.Value));
        }

        private static string repr(object value)
        {
            return IronPython.Runtime.Operations.PythonOps.Repr(IronPython.Runtime.DefaultContext.Default, value);
        }

        private void writeLine(string text)
        {
            write(text + Environment.NewLine);
        }

        private void write(string text)
        {
            // "\r\n" is folded to "\n" first so it is not doubled. Then every "\n" becomes
            // Environment.NewLine, which the TextBox needs for a line break: "a\r\nb\n" gives
            // "a\r\nb\r\n" on Windows.
            m_OutputTextBox.AppendText(text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine));
        }
    }
}
