/*
 * Loads and exposes the header of a program data table and the per-slave descriptions it lists.
 * Initialize copies each row of a DataTable into a key-to-values map, rejects the table unless
 * FORMAT VERSION matches, then builds a BusConfig for each bus type whose config row has a value,
 * and finally feeds the environment-variable and user-config-override rows into their own
 * collections. Most single-valued properties take the last value of their row, while the indexer
 * turns a missing key into an empty sequence. SlaveDescription parses one comma expression into
 * keys, from which protocol-prefixed keys are looked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TelneVo.Library;
using TelneVo.Library.CustomForm;
using TelneVo.Cmod;
using TelneVo.User;

namespace TelneVo.Data
{
    /// <summary>
    /// R, W and C are separate bits, so the combined members are bit unions: RW is 0x6, WC is 0x3
    /// and RC is 0x5.
    /// </summary>
    [Flags]
    public enum AccessType : uint
    {
        NotSet = 0x000000,
        C = 0x000001,
        W = 0x000002,
        WC = W | C,
        R = 0x000004,
        RC = R | C,
        RW = R | W,
    }

    /// <summary>
    /// The values are sequential rather than one bit each (DWI is 3, the same as I2C and SPI OR-ed
    /// together), so members must not be combined like AccessType.
    /// </summary>
    public enum BusType : uint { NOTSET = 0x000000, I2C = 0x000001, SPI = 0x000002, DWI = 0x000003, SWIRE = 0x000004 }

    /// <summary>
    /// Holds the ProgramData header items read from a datatable.
    /// </summary>
    public class HeaderDictionary
    {
        /// <summary>
        /// Initialize compares FormatVersion to this case-insensitively and throws FormatException
        /// on a mismatch, after the rows have already been stored and logged.
        /// </summary>
        private const string SupportedFormatVersion = "ALPHA;1";
        
        private const string KeyFormatVersion = "FORMAT VERSION";
        private const string KeyDataVersion = "DATA VERSION";
        private const string KeyMaximProductName = "MAXIM PRODUCT NAME";
        private const string KeyMaximProjectName = "MAXIM PROJECT NAME";
        private const string KeyProductDescription = "PRODUCT DESCRIPTION";

        private const string KeyReleaseFileName = "RELEASE FILENAME";
        private const string KeyReleaseGUID = "RELEASE GUID";

        private const string KeyChipID = "CHIP ID";
        private const string KeyChipRev = "CHIP REV";

        private const string KeySlaveDescription = "SLAVE DESCRIPTION";

        private const string KeyReadHeader = "READ HEADER";
        private const string KeyWriteHeader = "WRITE HEADER";
        
        private const string KeyReservedRegisterName = "RESERVED REGISTER NAME";
        private const string KeyReservedBitName = "RESERVED BIT NAME";

        private const string KeyEnvironmentVariables = "ENVIRONMENT VARIABLES";
        private const string KeyUserConfigOverrides = "USER CONFIG OVERRIDES";

        /// <summary>
        /// Each header key maps to every value in its row, in table order, with array symbols
        /// trimmed from each.
        /// </summary>
        private PublicStringIndexedDictionaryType<List<string>> m_Items = new PublicStringIndexedDictionaryType<List<string>>(true);
        private Dictionary<BusType, BusConfig> m_BusConfigs = new Dictionary<BusType, BusConfig>();
        /// <summary>
        /// The collections are named after their header keys; Initialize uses those names to find
        /// the rows to parse.
        /// </summary>
        private EnvVarCollection m_EnvVars = new EnvVarCollection(KeyEnvironmentVariables);
        private StringKeyValuePairCollection<string> m_UsrCfgOvrs = new StringKeyValuePairCollection<string>(KeyUserConfigOverrides);

        internal HeaderDictionary() { }

        /// <param name="dataTable">As result of reading spreadsheet containing ProgramData.Header table. Can be null.</param>
        public HeaderDictionary(System.Data.DataTable dataTable)
            : this()
        {
            Initialize(dataTable);
        }

        internal void Initialize(System.Data.DataTable dataTable)
        {
            string className = "ProgramDataHeader";

            // The item table and the bus configs are cleared here; environment variables and
            // overrides persist, and the new values overwrite theirs.
            m_Items.Clear();
            m_BusConfigs.Clear();

            if (dataTable == null)
                return;

            // Each UIData item is a key with its list of cell values; the trimmed list is stored
            // under that key.
            foreach (var item in new UIData(dataTable))
            {
                string key = item.Key;
                var values = from _uiDataItem in item.Value
                             select _uiDataItem.ToString().TrimArraySymbols();
                m_Items.SetValue(key, values.ToList());
            }

            #region VerboseLShow

            LogCenter.VerboseHLine(className);
            foreach (var key in m_Items.Keys)
                LogCenter.VerboseLine(className + ": " + key, m_Items[key]);
            LogCenter.VerboseHLine(className);

            #endregion

            // Make sure the format version is supported.
            if (FormatVersion.InsensitivelyNotEquals(SupportedFormatVersion))
                throw Exceptions.New<FormatException>("Format of data to load is not supported.");

            // BUS [DESC] CONFIG
            foreach (BusType bus in Enum.GetValues(typeof(BusType)))
            {
                // Every BusType member, NOTSET included, is tried; the key is the GetName result
                // plus " CONFIG", and a missing row gives null through the empty sequence from the
                // indexer, so no config is added.
                string configExpr = this[bus.GetName() + " CONFIG"].LastOrDefault();
                if (!configExpr.IsNotMeaningful())
                    m_BusConfigs.Add(bus, BusConfig.Create(bus, configExpr));
            }

            // ENVIRONMENT VARIABLES >>
            if (MaximProductName.IsMeaningful())
                m_EnvVars.SetValue("PRODUCT_NAME", MaximProductName, true);
            // PRODUCT_NAME is set before the header's own environment-variable rows are parsed.
            m_EnvVars.ParseValueExprs(this[m_EnvVars.Name], true);

            // USER CONFIG OVERRIDES >>
            m_UsrCfgOvrs.ParseValueExprs(this[m_UsrCfgOvrs.Name], true);
        }

        /// <summary>
        /// Only the item map is emptied; bus configs, environment variables and overrides keep
        /// their contents until the next Initialize.
        /// </summary>
        public void Clear()
        {
            m_Items.Clear();
        }

        /// <summary>
        /// Checks only the item map, so it is true after Clear even when bus configs remain.
        /// </summary>
        public bool IsEmpty
        {
            get { return m_Items.Count <= 0; }
        }

        /// <summary>
        /// When a row holds several values, the last one wins; a row of "A;0" and "ALPHA;1" reads
        /// as "ALPHA;1".
        /// </summary>
        public string FormatVersion
        {
            get { return this[KeyFormatVersion].LastOrDefault(); }
        }

        public string DataVersion
        {
            get { return this[KeyDataVersion].LastOrDefault(); }
        }

        public string MaximProductName
        {
            get { return this[KeyMaximProductName].LastOrDefault(); }
        }

        /// <summary>
        /// Unlike the single-valued properties, this returns every value of the row.
        /// </summary>
        public IEnumerable<string> MaximProjectNames
        {
            get { return this[KeyMaximProjectName]; }
        }

        public string ProductDescription
        {
            get { return this[KeyProductDescription].LastOrDefault(); }
        }

        public string ReleaseFileName
        {
            get { return this[KeyReleaseFileName].LastOrDefault(); }
        }

        public string ReleaseGUID
        {
            get { return this[KeyReleaseGUID].LastOrDefault(); }
        }
        
        // Chip attributes.

        public string ChipIDReference
        {
            get { return this[KeyChipID].LastOrDefault(); }
        }

        public string ChipRevisionReference
        {
            get { return this[KeyChipRev].LastOrDefault(); }
        }

        public IEnumerable<string> SlaveDescriptions
        {
            get { return this[KeySlaveDescription]; }
        }

        public Dictionary<BusType, BusConfig> BusConfigs
        {
            get { return m_BusConfigs; }
        }

        public IDictionary<string, object> EnvVars
        {
            get { return m_EnvVars; }
        }

        /// <summary>
        /// A new dictionary is built by ToDictionary on every read.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> UsrCfgOvrs
        {
            get { return m_UsrCfgOvrs.ToDictionary(); }
        }

        public IEnumerable<string> ReadHeaders
        {
            get { return this[KeyReadHeader]; }
        }

        public IEnumerable<string> WriteHeaders
        {
            get { return this[KeyWriteHeader]; }
        }

        /// <summary>
        /// Never returns null; a missing key yields an empty sequence, so LastOrDefault on it gives
        /// null.
        /// </summary>
        public IEnumerable<string> this[string key]
        {
            get
            {
                return m_Items.ContainsKey(key) ?
                             m_Items[key] :
                             Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// When the user config shows reserved registers, no name counts as reserved; otherwise a
        /// name matches any RESERVED REGISTER NAME value, ignoring case.
        /// </summary>
        public bool IsReservedRegisterName(string name)
        {
            if(UserConfigs.Current.ProgramConsts.ShowReservedRegister)
                return false;
            
            return this[KeyReservedRegisterName].Any(_reserved => _reserved.InsensitivelyEquals(name));
        }
        
        /// <summary>
        /// Same rule as IsReservedRegisterName, but driven by ShowReservedBit and the RESERVED BIT
        /// NAME row.
        /// </summary>
        public bool IsReservedBitName(string name)
        {
            if (UserConfigs.Current.ProgramConsts.ShowReservedBit)
                return false;

            return this[KeyReservedBitName].Any(_reserved => _reserved.InsensitivelyEquals(name));
        }
    }

    /// <summary>
    /// I put 'slave description' into this class for the reasons that
    /// 1. slave are described by each of themselves, and
    /// 2. slave information is treated as BINDER&amp;utilities by the program.
    /// </summary>
    public class SlaveDescription : RestrictedStringIndexedDictionaryType<string>, INameable
    {
        public string Name
        {
            get { return this["NAME"]; }
        }

        internal string Bus
        {
            get { return this["BUS"]; }
        }

        internal string WordByte
        {
            get { return this["WORDBYTE"]; }
        }

        internal string RegAddrByte
        {
            get { return this["REGADDRBYTE"]; }
        }

        internal string RegDataWord
        {
            get { return this["REGDATAWORD"]; }
        }

        internal string Endian
        {
            get { return this["ENDIAN"]; }
        }

        /// <summary>
        /// The expression is split by NameableValue.CommaedToDictionary and each resulting pair is
        /// logged under the class name plus the slave's name, or "(no name)" when it has none.
        /// </summary>
        public SlaveDescription(string expr)
            : base(true)
		{
            string className = GetType().Name;

			this._add(NameableValue.CommaedToDictionary(expr));

            className += " " + (this.HasName() ? this.Name : "(no name)");
            foreach (var key in Keys)
                LogCenter.VerboseLine(className, "{0} = {1}", key, this[key]);
		}

        /// <summary>
        /// Get a list of addresses. One I2C device can have multiple addresses.
        /// </summary>
        /// <returns>List of addresses.</returns>
        internal IEnumerable<string> Addrs(string protocol = "")
        {
            // The key is the protocol prefix plus "ADDR"; for protocol "I2C" and a value "0x40 |
            // 0x41", the result is the two entries "0x40" and "0x41", split on '|' with empties
            // dropped and each trimmed.
            string returnString = this[protocol + "ADDR"];
            // A value that is not meaningful yields an empty array rather than null.
            if (returnString.IsNotMeaningful())
                return new string[0];
            return returnString.EmptyRemovedSplit('|').TrimEach();
        }

        /// <summary>
        /// Returns null when the description has no such key, so callers can tell an unstated
        /// capability from an explicit false.
        /// </summary>
        internal bool? BurstReadSupported(string protocol = "")
        {
            return checkSupported(protocol, "BURSTREADSUPPORT");
        }

        internal bool? BurstWriteSupported(string protocol = "")
        {
            return checkSupported(protocol, "BURSTWRITESUPPORT");
        }

        internal bool? SeqMultiReadSupported(string protocol = "")
        {
            return checkSupported(protocol, "SEQUENTIALMULTIREAD");
        }

        internal bool? SeqMultiWriteSupported(string protocol = "")
        {
            return checkSupported(protocol, "SEQUENTIALMULTIWRITE");
        }

        /// <summary>
        /// The key is protocol, then "MULTI" when multi is set, then "RDMSG"; protocol "SPI" with
        /// multi gives "SPIMULTIRDMSG".
        /// </summary>
        internal string ReadMessage(string protocol, bool multi)
        {
            return this[protocol + (multi ? "MULTI" : "") + "RDMSG"];
        }

        internal string WriteMessage(string protocol, bool multi)
        {
            return this[protocol + (multi ? "MULTI" : "") + "WRMSG"];
        }

        private bool? checkSupported(string protocol, string function)
        {
            // ContainsKey is checked first so that an absent key gives null instead of going
            // through the indexer and StringToBool.
            if (!ContainsKey(protocol + function))
                return null;
            return this[protocol + function].StringToBool();
        }
    }
}
