/*
 * Holds the execution parameters section: the config file path, engineer mode, and one MODE item
 * shared by three mutually exclusive tool modes. ParseExecArgs applies slash-prefixed command-line
 * arguments to this section and can splice in more arguments read from a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TelneVo.Library;
namespace TelneVo.User
{
    public class UserConfigExecParams : UserConfig
    {
        public new const string Key = "EXECUTION PARAMETERS";
        /// <summary>
        /// The three mode flags below share this item, so setting one to false clears it even when
        /// another mode was stored. Example: after RegExplorerMode = true, setting CmodToolMode =
        /// false leaves RegExplorerMode false as well.
        /// </summary>
        private String Mode { get { return this["MODE"]; } set { this["MODE"] = value; } }
        public String CfgFilePath { get { return this["CFG FILE PATH"]; } set { this["CFG FILE PATH"] = value; } }
        public Int32? EngModeKey => ItemValueToInt32(engModeKeyItemName);
        public bool CmodToolMode
        {
            get => Mode.InsensitivelyEquals(cmodToolModeValue);
            set => Mode = value ? cmodToolModeValue : default(String);
        }
        public bool RegExplorerMode
        {
            get => Mode.InsensitivelyEquals(regExplorerModeValue);
            set => Mode = value ? regExplorerModeValue : default(String);
        }
        public bool ReleaseToolMode
        {
            get => Mode.InsensitivelyEquals(releaseToolModeValue);
            set => Mode = value ? releaseToolModeValue : default(String);
        }
        public bool EngMode
        {
            get => SyntaxTool.StringToBool(this[engModeItemName], false);
            set => this[engModeItemName] = SyntaxTool.BoolToString(value);
        }

        internal UserConfigExecParams(UserConfigCollection parent) : base(parent, Key)
        {
            EngMode = false;
            // Assigning null clears only a user value; a default CFG FILE PATH, if present, still
            // shows through.
            CfgFilePath = default(String);
        }
        public void ParseExecArgs(String[] args)
        {
            // Arguments are consumed as a queue so that lines read from an EXECPARAMS file can be
            // inserted ahead of the rest. Arguments without a leading slash are discarded.
            var argList = new List<String>(args);
            while (argList.Count > 0)
            {
                var arg = argList[0];
                argList.RemoveAt(0);
                if (arg.StartsWith("/"))
                {
                    arg = arg.Substring(1).TrimEnd();
                    String key, val;
                    SyntaxTool.TryParseDefinition(arg, out key, out val);
                    // Inserted lines are processed next and must start with a slash themselves to
                    // take effect. The EXECPARAMS key is still stored below like any other key.
                    if (key.InsensitivelyEquals(execParamsKeyName) && File.Exists(val))
                        argList.InsertRange(0,
                            File.ReadLines(val).Select(_line => _line.TrimDoubleQutoes())
                            );
                    if (key.IsMeaningful())
                    {
                        // A trailing ? keeps an existing value, and a trailing + appends on a new
                        // line. Example: key NOTE+ with value b, when NOTE holds a, stores a, a
                        // newline and b.
                        if (key.EndsWith("?"))
                        {
                            key = key.RemoveTail(1);
                            if (this[key].IsMeaningful()) val = this[key];
                        }
                        else if (key.EndsWith("+"))
                        {
                            key = key.RemoveTail(1);
                            if (this[key].IsMeaningful()) val = $"{this[key]}{Environment.NewLine}{val}";
                        }
                        this[key] = val;
                    }
                    else if (val.IsMeaningful())
                        this[val] = SyntaxTool.BoolToString(true);
                }
            }
        }

        #region Transitional ExecArgs
        private const string engModeItemName = "ENGINEER MODE";
        private const string engModeKeyItemName = "ENGMODEKEY";
        private const string execParamsKeyName = "EXECPARAMS";
        private const string cmodToolModeValue = "CMODTOOL";
        private const string regExplorerModeValue = "REGEXPLORER";
        private const string releaseToolModeValue = "RELEASETOOL";
        #endregion
    }
}
