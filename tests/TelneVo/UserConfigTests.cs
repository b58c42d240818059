/*
 * Exercises the process-wide user settings against a temporary config file: the first save of
 * defaults, saving on each change, a save suspension that can discard its pending save, a reset,
 * rejection of a file with a bad header, and parsing command-line switches into execution
 * parameters. The constructor points the config path at a fresh file, and Dispose clears the path
 * and deletes the file, because UserConfigs is shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TelneVo;
using TelneVo.User;
using Xunit;

namespace Tests.TelneVo
{
    /// <summary>
    /// The process-wide user settings (008), through UserConfigs as TelneVo uses them.
    /// </summary>
    public class UserConfigTests : IDisposable
    {
        /// <summary>
        /// The shared collection itself; tests change it in place and reset it at the end.
        /// </summary>
        private readonly UserConfigCollection m_Cfg = UserConfigs.Current;
        private readonly string m_CfgPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cfg");

        public UserConfigTests() { UserConfigs.ExecParams.CfgFilePath = m_CfgPath; }

        public void Dispose()
        {
            UserConfigs.ExecParams.CfgFilePath = null;
            File.Delete(m_CfgPath);
        }

        /// <summary>
        /// Reads the saved file back as XML, where each top-level section element carries a key
        /// attribute.
        /// </summary>
        private XElement[] savedSections() => XDocument.Load(m_CfgPath).Root.Elements("section").ToArray();

        private static string[] sectionKeys(XElement[] sections) => sections.Select(_s => (string)_s.Attribute("key")).ToArray();

        [Fact]
        public void SettingsAreWrittenSavedReloadedAndReset()
        {
            // First start: there is no file yet; the defaults are written.
            Program.LoadUserConfigs();
            var sections = savedSections();
            Assert.Contains("PROGRAM OPTIONS", sectionKeys(sections));
            // The header's first item holds 1, while a file holding 0 is rejected below as a
            // version mismatch.
            Assert.Equal("1", sections.Single(_s => (string)_s.Attribute("key") == "HEADER").Element("item").Value);

            // A changed option is saved at once and comes back from the file.
            m_Cfg.ProgramOpts.ShowMenuShortcuts = true;
            // The change made under the suspension stays in memory only, and DiscardSavePending
            // drops it from the save, so the file keeps true.
            using (m_Cfg.GetSaveSuspensionOneTimeFlag())
            {
                m_Cfg.ProgramOpts.ShowMenuShortcuts = false;
                m_Cfg.DiscardSavePending();
            }
            // In memory the value is false, while loading brings back true from the file.
            Assert.False(m_Cfg.ProgramOpts.ShowMenuShortcuts);
            m_Cfg.Load();
            Assert.True(m_Cfg.ProgramOpts.ShowMenuShortcuts);

            // Sections marked not to be saved never reach the file, whatever is set in them.
            UserConfigs.ExecParams.EngMode = true;
            m_Cfg.ProgramOpts.DataFilePath = "data.xls";
            // Each of these sets saves the file at once, yet neither section appears in it.
            Assert.DoesNotContain("EXECUTION PARAMETERS", sectionKeys(savedSections()));
            Assert.DoesNotContain("PROGRAM CONSTANTS", sectionKeys(savedSections()));

            // A reset brings the defaults back but keeps the execution parameters.
            m_Cfg.ResetAndSave();
            Assert.False(m_Cfg.ProgramOpts.ShowMenuShortcuts);
            Assert.Equal("data", m_Cfg.ProgramOpts.DataFilePath);
            Assert.True(UserConfigs.ExecParams.EngMode);
            Assert.Empty(savedSections().Single(_s => (string)_s.Attribute("key") == "PROGRAM OPTIONS").Elements());
            UserConfigs.ExecParams.EngMode = false;
            // A constant keeps its default of 32 after the reset.
            Assert.Equal(32, m_Cfg.ProgramConsts.BurstReadBufferSize);
        }

        [Theory]
        [InlineData("<body><section key=\"PROGRAM OPTIONS\"/></body>", "CFG header not found")]
        [InlineData("<body><section key=\"HEADER\"><item key=\"FORMAT VERSION\">0</item></section></body>", "CFG format version mismatched")]
        public void LoadRejectsAFileWithoutTheHeaderOrOfAnotherFormatVersion(string xml, string message)
        {
            File.WriteAllText(m_CfgPath, xml);
            // Load throws with the given message; the reset afterwards writes a valid file for
            // later tests.
            Assert.Equal(message, Assert.ThrowsAny<Exception>(() => m_Cfg.Load()).Message);
            m_Cfg.ResetAndSave();
        }

        [Fact]
        public void SwitchesSetTheExecutionParameters()
        {
            var execParams = UserConfigs.ExecParams;
            var included = Path.GetTempFileName();
            // The included file holds one switch per line, in or out of quotes.
            File.WriteAllLines(included, new[] { "\"/MODE=RELEASETOOL\"", "/NOTE+=second" });
            try
            {
                // An argument without a leading slash is ignored and sets nothing.
                execParams.ParseExecArgs(new[] { "/MODE=CMODTOOL", "/ENGINEER MODE=TRUE", "ignored", "/NOTE=first" });
                Assert.True(execParams.CmodToolMode);
                Assert.True(execParams.EngMode);
                Assert.Null(execParams["IGNORED"]);

                // A new MODE replaces the old one, ?= keeps an existing value, and a switch with
                // no value reads "TRUE".
                execParams.ParseExecArgs(new[] { "/MODE=REGEXPLORER", "/NOTE?=other", "/VERBOSE" });
                Assert.True(execParams.RegExplorerMode);
                Assert.False(execParams.CmodToolMode);
                Assert.Equal("first", execParams["NOTE"]);
                Assert.Equal("TRUE", execParams["VERBOSE"]);

                // += appends to the value after a newline, and the EXECPARAMS switch also keeps
                // its file path as its own value.
                execParams.ParseExecArgs(new[] { "/EXECPARAMS=" + included });
                Assert.True(execParams.ReleaseToolMode);
                Assert.Equal("first" + Environment.NewLine + "second", execParams["NOTE"]);
                Assert.Equal(included, execParams["EXECPARAMS"]);
            }
            finally
            {
                execParams.ReleaseToolMode = false;
                execParams.EngMode = false;
                // Sets the switches this test added to empty values.
                execParams.ParseExecArgs(new[] { "/NOTE=", "/VERBOSE=", "/EXECPARAMS=" });
                File.Delete(included);
            }
        }
    }
}
