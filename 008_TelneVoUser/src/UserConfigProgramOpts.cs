/*
 * Exposes the user-editable PROGRAM OPTIONS section as typed properties. Each setter writes the
 * user layer, which saves the collection unless saving is deferred. Paths are stored as given,
 * except the log path, and their absolute or relative forms are computed by FileTool on each read.
 */
using System;
using TelneVo.Library;
namespace TelneVo.User
{
    public class UserConfigProgramOpts : UserConfig
    {
        public new const string Key = "PROGRAM OPTIONS";
        public bool DisableSplashScreen
        {
            get { return SyntaxTool.StringToBool(this["DISABLE SPLASH SCREEN"], false); }
            set { this["DISABLE SPLASH SCREEN"] = SyntaxTool.BoolToString(value); }
        }
        public bool ShowMenuShortcuts
        {
            get { return SyntaxTool.StringToBool(this["SHOW MENU SHORTCUTS"], false); }
            set { this["SHOW MENU SHORTCUTS"] = SyntaxTool.BoolToString(value); }
        }
        public bool UseCmodCommLogger
        {
            get { return SyntaxTool.StringToBool(this["USE CMODCOMM LOGGER"], false); }
            set { this["USE CMODCOMM LOGGER"] = SyntaxTool.BoolToString(value); }
        }
        public String DataFileType { get => this["DATA TYPE"]; set => this["DATA TYPE"] = value; }
        public String DataFilePath { get => this["DATA PATH"]; set => this["DATA PATH"] = value; }
        /// <summary>
        /// The log path is stored in relative form through FileTool.GetRelativePath, so reads
        /// return that form rather than the value that was assigned.
        /// </summary>
        public String CmodCommLogPath { get => this["CMODCOMM LOG PATH"]; set => this["CMODCOMM LOG PATH"] = FileTool.GetRelativePath(value, false); }
        public bool UseLegacyCmodCommDll
        {
            get => SyntaxTool.StringToBool(this["USE LEGACY CMODCOMM.DLL"], false);
            set => this["USE LEGACY CMODCOMM.DLL"] = SyntaxTool.BoolToString(value);
        }
        public bool NoDataFile
        {
            // Either item holding the marker "(NO DATA)" counts as having no data file.
            get => DataFileType.InsensitivelyEquals("(NO DATA)") || DataFilePath.InsensitivelyEquals("(NO DATA)");
            // Both assignments happen under one suspension flag, so their two Save requests lead
            // to at most one write when the tap resumes.
            set { using (Parent.GetSaveSuspensionOneTimeFlag()) DataFileType = DataFilePath = "(NO DATA)"; }
        }
        public String DataAbsolutePath => FileTool.GetAbsolutePath(DataFilePath);
        public String DataRelativePath => FileTool.GetRelativePath(DataFilePath, false);
        public String CmodCommLogAbsolutePath => FileTool.GetAbsolutePath(CmodCommLogPath);
        public String CmodCommLogRelativePath => FileTool.GetRelativePath(CmodCommLogPath, false);

        internal UserConfigProgramOpts(UserConfigCollection parent) : base(parent, Key) { }
    }
}
