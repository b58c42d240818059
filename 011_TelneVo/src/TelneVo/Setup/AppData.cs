using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;

using TelneVo.Library;
using System.Diagnostics;

using TelneVo.Resources;
using TelneVo.Resources.Properties;

using CMOD_TYPE = TelneVo.Cmod.CmodComm;
using DATA_TYPE = TelneVo.Data.ProgramData;
using UCFG_TYPE = TelneVo.User.UserConfigs;

namespace TelneVo.Setup
{
    /*
     * App Data all belongs here, including UserConfigs.
     */
    public sealed class AppData : IDisposable
    {
        #region Fields
        public static readonly string[] LegacyDllNames =
        {
            "CMODCOMM32.DLL"
        };

        public const string StandaloneCmodToolExeName = "VoltrixCMod";
        #endregion

        #region Read-Only Properties
        public static bool IsVSHostExeDetected
        {
            get
            {
                // The result is cached in a nullable field, so the domain name is inspected only
                // on the first read and later reads return the stored value.
                if (!s_IsVSHostExeDetected.HasValue)
                {
                    s_IsVSHostExeDetected = AppDomain.CurrentDomain.FriendlyName.InsensitivelyContains(".vshost.exe");
                }
                return s_IsVSHostExeDetected.Value;
            }
        }

        public static string ExeFileName
        {
            get
            {
                if (s_ExeFileName.IsNotMeaningful())
                {
                    s_ExeFileName = AppDomain.CurrentDomain.FriendlyName;
                    // Extensions are stripped repeatedly until none remain, so a host name such as
                    // "TelneVo.vshost.exe" becomes "TelneVo.vshost" and then "TelneVo".
                    while (s_ExeFileName != Path.GetFileNameWithoutExtension(s_ExeFileName))
                    {
                        s_ExeFileName = Path.GetFileNameWithoutExtension(s_ExeFileName);
                    }
                }
                return s_ExeFileName;
            }
        }

        public static Version ExeFileVersion
        {
            get
            {
                if (s_ExeFileVersion == null)
                {
                    var _assembly = Assembly.GetEntryAssembly();
                    // GetEntryAssembly can return null, for example when the process was not
                    // started from a managed executable, so version 0.0 is used instead.
                    s_ExeFileVersion = (_assembly == null) ? new Version(0, 0) : _assembly.GetName().Version;
                }
                return s_ExeFileVersion;
            }
        }
        #endregion

        #region Dynamic Properties
        public static string DisplayName
        {
            get 
            {
                // Tool mode overrides any loaded product data; the CMod title is returned even
                // when a header exists.
                if (UCFG_TYPE.ExecParams.CmodToolMode)
                    return GetAppTitleCmodTool();

                // Both the current data and its header must exist; otherwise the generic kit title
                // is used.
                if((DATA_TYPE.Current != null) && (DATA_TYPE.Current.Header != null))
                {
                    return GetAppTitle(DATA_TYPE.Current.Header.MaximProductName);
                }
                else
                {
                    return GetAppTitle(null);
                }
            }
        }

        public static string DisplayFullName
        {
            get 
            {
                if (UCFG_TYPE.ExecParams.CmodToolMode)
                    return AppData.DisplayName;

                string _productName;
                string _productDescription;
                
                if ((DATA_TYPE.Current != null) && (DATA_TYPE.Current.Header != null))
                {
                    _productName = DATA_TYPE.Current.Header.MaximProductName;
                    _productDescription = DATA_TYPE.Current.Header.ProductDescription;
                }
                else
                {
                    _productName = null;
                    _productDescription = null;
                }

                // Both parts must be meaningful to build the full name; for example, name "X" with
                // description "Y" gives "X Y EV Kit", while a missing description falls back to
                // DisplayName.
                if (_productName.IsNotMeaningful() || _productDescription.IsNotMeaningful())
                {
                    return AppData.DisplayName;
                }
                else
                {
                    return string.Format("{0} {1} EV Kit", _productName, _productDescription);
                }
            }
        }

        public static string DisplayVersion
        {
            get
            {
                if (UCFG_TYPE.ExecParams.CmodToolMode)
                    return AppData.ExeFileVersion.ToString(2);

                string _version;
                
                if ((DATA_TYPE.Current != null) && (DATA_TYPE.Current.Header != null))
                {
                    _version = DATA_TYPE.Current.Header.DataVersion;
                }
                else
                {
                    _version = null;
                }

                if (!_version.IsMeaningful())
                {
                    return AppData.ExeFileVersion.ToString();
                }
                else
                {
                    return _version;
                }
            }
        }

        /// <summary>
        /// Null until the first AppData is constructed, and replaced by each later construction.
        /// </summary>
        public static DataLoadLog DataLoadLog { get; private set; }
        #endregion

        #region Data Static Properties
        public static TelneVo.User.UserConfigCollection UserConfigs { get { return UCFG_TYPE.Current; } }
        public static CMOD_TYPE CmodComm { get { return CMOD_TYPE.Current; } }

        public static DATA_TYPE ProgramData { get { return DATA_TYPE.Current; } }

        /// <summary>
        /// Returns false rather than throwing when no CMod communication object exists yet.
        /// </summary>
        public static bool IsCmodConnected { get { return (AppData.CmodComm != null) && AppData.CmodComm.IsConnected; } }
        #endregion

        #region Other Static Properties
        public static string Copyright 
        { 
            get 
            { 
                return "Copyright (C) Voltrix Devices, Inc.";
            } 
        }

        public static string LegalNotice 
        {
            get
            {
                StringBuilder _sb = new StringBuilder();
                _sb.Append(Resources.Properties.Resources.LEGAL_NOTICE);
                return _sb.ToString();
            }
        }

        public static string ThirdPartiesCopyright 
        {
            get
            {
                StringBuilder _sb = new StringBuilder();

                _sb.Append(Resources.Properties.Resources.LINQTOEXCEL_COPYRIGHT);

                _sb.Append(Environment.NewLine);
                _sb.Append(Resources.Properties.Resources.IRONPYTHON_COPYRIGHT);

                _sb.Append(Environment.NewLine);
                _sb.Append(Resources.Properties.Resources.FASTCOLOREDTEXTBOX_COPYRIGHT);

                // Each font notice is added only when present, and the newline is written before
                // it, so the text never ends with a trailing newline.
                if (FontManager.DefaultPrivateFontCopyright.IsMeaningful())
                {
                    _sb.Append(Environment.NewLine);
                    _sb.Append(FontManager.DefaultPrivateFontCopyright);
                }

                if (FontManager.MonospacePrivateFontCopyright.IsMeaningful())
                {
                    _sb.Append(Environment.NewLine);
                    _sb.Append(FontManager.MonospacePrivateFontCopyright);
                }
                
                return _sb.ToString();
            }
        }

        /// <summary>
        /// Lazily filled caches behind the executable properties; the version and detection flag
        /// are filled once, while the file name is recomputed whenever the cached value is not
        /// meaningful.
        /// </summary>
        static bool? s_IsVSHostExeDetected = null;
        static string s_ExeFileName = null;
        static Version s_ExeFileVersion = null;
        #endregion

        #region Static Methods
        public static string GetAppTitleCmodTool()
        {
            return "Voltrix CMod GUI";
        }

        public static string GetAppTitle(string productName)
        {


            // A null or not meaningful name gives the generic title; for example, "MAX123" gives
            // "MAX123 EV Kit GUI".
            if (!productName.IsMeaningful())
            {
                return "Voltrix EV Kit GUI";
            }
            else
            {
                return productName + " EV Kit GUI";
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Each construction starts a fresh log, dropping any messages kept by an earlier instance.
        /// </summary>
        public AppData(string[] execArgs)
        {
            AppData.DataLoadLog = new DataLoadLog();
            UCFG_TYPE.ExecParams.ParseExecArgs(execArgs);
        }
        #endregion

        #region Not Used
        void IDisposable.Dispose() { }
        #endregion
    }

    public class DataLoadLog
    {
        #region Fields
        /// <summary>
        /// Entries keep insertion order; each pairs the stored severity with the already formatted
        /// message.
        /// </summary>
        List<Tuple<DataLoadLogType, string>> m_Logs = new List<Tuple<DataLoadLogType, string>>();
        #endregion

        #region Properties
        public int ErrorCount
        {
            get
            {
                // Counted by scanning every entry on each read; nothing is cached.
                return m_Logs.Count(_log => _log.Item1 == DataLoadLogType.ERROR);
            }
        }

        public int WarningCount
        {
            get
            {
                return m_Logs.Count(_log => _log.Item1 == DataLoadLogType.WARN);
            }
        }
        #endregion

        #region Methods
        public void Clear() { m_Logs.Clear(); }

        public void InfoLine(string format, params object[] args)
        {
            appendLine(DataLoadLogType.INFO, format, args);
        }

        public void WarningLine(string format, params object[] args)
        {
            appendLine(DataLoadLogType.WARN, format, args);
        }

        public void ErrorLine(string format, params object[] args)
        {
            appendLine(DataLoadLogType.ERROR, format, args);
        }

        /// <summary>
        /// The entry is the formatted header line, if a format is given, followed by a "+
        /// Exception:" line holding the exception message, stored as one ERROR entry.
        /// </summary>
        public void ErrorLine(Exception ex, string format, params object[] args)
        {
            StringBuilder _sb = new StringBuilder();

            if (format != null)
            {
                _sb.AppendFormat(format, args);
                _sb.AppendLine();
            }
            _sb.AppendFormat("+ Exception: {0}", ex.Message);
            appendLine(DataLoadLogType.ERROR, _sb.ToString());
        }

        public void ErrorLine(Exception ex) 
        {
            // A null format skips the header line, leaving only the exception line.
            ErrorLine(ex, null);
        }

        /// <summary>
        /// Writes the header as its own ERROR entry, then one further ERROR entry for each
        /// exception, in enumeration order.
        /// </summary>
        public void ErrorLine(IEnumerable<Exception> exs, string format, params object[] args)
        {
            ErrorLine(format, args);
            foreach (var _ex in exs)
            {
                ErrorLine(_ex);
            }
        }

        public void ErrorLine(IEnumerable<Exception> exs)
        {
            ErrorLine(exs, null);
        }
        
        public void DebugLine(string format, params object[] args)
        {
            appendLine(DataLoadLogType.DEBUG, format, args);
        }

        public void Timestamp(Stopwatch stopwatch, string format, params object[] args)
        {
            // The stopwatch is not restarted, so successive timestamps show time accumulated since
            // its last start.
            DebugLine(format.Format(args) + " @ {0}ms", stopwatch.ElapsedMilliseconds);
        }

        public void ElapsedTime(Stopwatch stopwatch, string format, params object[] args)
        {
            // Reports the time since the last restart, so consecutive calls give per-step
            // durations.
            DebugLine(format.Format(args) + " (elapsed time: {0}ms)", stopwatch.ElapsedMilliseconds);

            stopwatch.Restart(); // Must restart so next output won't be accumulated
        }

        public string[] Lines(params DataLoadLogType[] types)
        {
            // Keeps only entries whose type is among the requested ones, in original order, each
            // rendered as "<TYPE>\tmessage"; passing no types yields an empty array.
            return m_Logs
                .Where(_log => types.Contains(_log.Item1))
                .Select(_log => "<" + _log.Item1.ToString() + ">\t" + _log.Item2).ToArray();
        }
        #endregion

        #region Utilities
        private void appendLine(DataLoadLogType logType, string format, params object[] args)
        {
            // Formatting happens once here, so LogCenter and the stored entry receive identical
            // text.
            string _message = format.Format(args);

            // The default branch covers DEBUG and any value outside the named members; for
            // example, a type cast from 7 is logged and stored as DEBUG.
            switch (logType)
            {
                default:
                    LogCenter.DebugLine("DATA_LOAD", _message);
                    m_Logs.Add(new Tuple<DataLoadLogType, string>(DataLoadLogType.DEBUG, _message));
                    break;
                case DataLoadLogType.INFO:
                    LogCenter.InfoLine("DATA_LOAD", _message);
                    m_Logs.Add(new Tuple<DataLoadLogType, string>(DataLoadLogType.INFO, _message));
                    break;
                case DataLoadLogType.WARN:
                    LogCenter.WarnLine("DATA_LOAD", _message);
                    m_Logs.Add(new Tuple<DataLoadLogType, string>(DataLoadLogType.WARN, _message));
                    break;
                case DataLoadLogType.ERROR:
                    LogCenter.ErrorLine("DATA_LOAD", _message);
                    m_Logs.Add(new Tuple<DataLoadLogType, string>(DataLoadLogType.ERROR, _message));
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// Values run from 0 for ERROR to 3 for DEBUG; any other value is treated as DEBUG when logged.
    /// </summary>
    public enum DataLoadLogType : uint
    {
        ERROR = 0,
        WARN = 1,
        INFO = 2,
        DEBUG = 3
    }
}
