/*
 * Loads tabular data files into DataTables and turns their rows into slave registers, bit fields,
 * bit descriptions and UI data. Static helpers open a file through DataQueryFactory only long
 * enough to check for the header table, search a directory, copy a file or convert it to another
 * format. An instance gathers tables from every file passed to OpenDataFile into one list, which
 * it owns. The import methods select tables by name prefix and an "@" plus slave-name suffix.
 * ImportRegisters has to run before ImportRegisterDescriptions and ImportUIData, because those
 * look up registers and bits that already exist; failures are written to AppData.DataLoadLog
 * rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;

using TelneVo.Library;
using TelneVo.Data;
using static TelneVo.Data.ProgramData;

namespace TelneVo.Setup
{
    public class DataLoad : IDisposable
    {
        /// <summary>
        /// A file counts as a data file when it holds a table with exactly this name; HeaderTable
        /// matches it with anchors at both ends.
        /// </summary>
        const string HeaderTableName = "TELNEVOGUI";

        const string RegMapTablePrefix = "REGMAP";
        const string RegDescTablePrefix = "REGDESC";
        const string ScriptTablePrefix = "SCRIPT";
        const string UIDataTablePrefix = "UIDATA";
        const string ExtUIDataTablePrefix = "EXT";

        /// <summary>
        /// The factory is disposed as soon as the answer is known, so the file is opened only for
        /// this check.
        /// </summary>
        public static bool ContainsHeaderTable(DataFileDescriptor desc, string filepath)
        {
            using (var factory = new DataQueryFactory(desc, filepath))
                return factory.ContainsTable(HeaderTableName);
        }

        public static bool ContainsHeaderTable(string filepath)
        {
            // When no descriptor recognises the file header, the result is false and the file is
            // never opened as a data file.
            var desc = DataFileDescriptor.MatchFileHeader(filepath);
            return desc != null && ContainsHeaderTable(desc, filepath);
        }

        public static string[] Search(DataFileDescriptor desc, string dir)
        {
            try
            {
                // The Where runs lazily inside ToArray, so an exception while enumerating or while
                // probing any single file lands in the catch and the whole search returns an empty
                // array.
                return desc.EnumerateFiles(dir, SearchOption.TopDirectoryOnly).Where((_path) => ContainsHeaderTable(desc, _path)).ToArray();
            }
            catch
            {
                return new string[0];
            }
        }

        public static DataTable GetHeaderTable(DataFileDescriptor desc, string filepath)
        {
            using (var factory = new DataQueryFactory(desc, filepath))
                return factory.GetDataTable(HeaderTableName);
        }

        public static void Copy(DataFileDescriptor desc, string srcFilePath, string dstFilePath)
        {
            desc.CopyFile(srcFilePath, dstFilePath);
        }

        /// <summary>
        /// After LoadAll, depFiles holds the working-directory paths of every loaded query apart
        /// from the factory's own name, compared without regard to case. SaveAs then writes
        /// everything in the destination format and reports the files it created in outFiles.
        /// </summary>
        public static void Convert(DataFileDescriptor srcDesc, string srcFilePath, DataFileDescriptor dstDesc, string dstDirPath, out string[] depFiles, out string[] outFiles)
        {
            using (var factory = new DataQueryFactory(srcDesc, srcFilePath))
            {
                factory.LoadAll();
                depFiles = (
                    from _name in factory.DataQueries.Select((_query) => _query.Name).InsensitivelyExcept(factory.Name)
                    select Path.Combine(factory.WorkingDirectory, _name)
                    ).ToArray();
                factory.SaveAs(dstDesc, dstDirPath, out outFiles);
            }
        }

        public static void Convert(DataFileDescriptor srcDesc, string srcFilePath, DataFileDescriptor dstDesc, string dstDirPath)
        {
            string[] depFiles, outFiles;
            Convert(srcDesc, srcFilePath, dstDesc, dstDirPath, out depFiles, out outFiles);
        }

        /// <summary>
        /// A row with a blank or unparsable ADDRESS takes the last address seen, so one register
        /// can span several rows; rows before the first address get -1. Example: ADDRESS values 5,
        /// blank, 6 give the keys 5, 5, 6.
        /// </summary>
        static IGrouping<int, DataRow>[] groupRowsByAddress(DataTable dataTable)
        {
            var prevAddr = -1;
            return dataTable.GroupRowsBy((_dataRow) =>
                {
                    uint? addr = getNullableUInt32(_dataRow, "ADDRESS");
                    prevAddr = addr.HasValue ? (int)addr.Value : prevAddr;
                    return prevAddr;
                });
        }

        /// <summary>
        /// Works like groupRowsByAddress but on the BIT column; rows before the first meaningful
        /// BIT get the key "".
        /// </summary>
        static IGrouping<string, DataRow>[] groupRowsByBit(IEnumerable<DataRow> dataRows)
        {
            var prevBitIndex = "";
            return dataRows.GroupRowsBy((_dataRow) =>
                {
                    string bitIndex = getString(_dataRow, "BIT", null);
                    prevBitIndex = bitIndex.IsMeaningful() ? bitIndex : prevBitIndex;
                    return prevBitIndex;
                });
        }

        /// <summary>
        /// A missing column yields defaultValue. A DBNull cell yields "" through ToString, and any
        /// other cell has its line breaks replaced before trimming.
        /// </summary>
        static string getString(DataRow dataRow, string column, string defaultValue)
        {
            if (!dataRow.Table.Columns.Contains(column))
                return defaultValue;

            return dataRow[column].ToString().ReplaceNewLine().Trim();
        }

        /// <summary>
        /// Returns null when the column is missing, when the text is not meaningful or when
        /// TryConvertUnsigned rejects it.
        /// </summary>
        static uint? getNullableUInt32(DataRow dataRow, string column)
        {
            string value = getString(dataRow, column, null);
            if (value.IsNotMeaningful())
                return null;

            uint uint32;
            if (value.TryConvertUnsigned(out uint32))
                return uint32;
            else
                return null;
        }

        /// <summary>
        /// Rows without the column contribute "" through getString, so a column absent from the
        /// table still produces a value.
        /// </summary>
        static string getFlattenString(IEnumerable<DataRow> dataRows, string column)
        {
            return MyString.New(dataRows.Select((_row) => getString(_row, column, "")));
        }

        /// <summary>
        /// SingleOrDefault gives null when no table matches and throws when more than one does.
        /// </summary>
        public DataTable HeaderTable
        {
            get { return searchDataTables("^" + HeaderTableName + "$").SingleOrDefault(); }
        }

        public IEnumerable<DataTable> RegMapTables
        {
            get { return searchDataTables("^" + RegMapTablePrefix + @"\S*@"); }
        }

        public IEnumerable<DataTable> RegDescTables
        {
            get { return searchDataTables("^" + RegDescTablePrefix + @"\S*@"); }
        }

        public IEnumerable<DataTable> BatchCmdTables
        {
            get { return searchDataTables("^" + ScriptTablePrefix + @"\S*@"); }
        }

        public IEnumerable<DataTable> UIDataTables
        {
            get { return searchDataTables("^" + UIDataTablePrefix + @"\S*@"); }
        }

        public IEnumerable<DataTable> ExtUIDataTables
        {
            get { return searchDataTables("^" + ExtUIDataTablePrefix + @"\S*@"); }
        }

        /// <summary>
        /// Holds the tables from every OpenDataFile call; this instance disposes them in Dispose.
        /// </summary>
        List<DataTable> m_DataTables = new List<DataTable>();

        public DataLoad()
        {
        }

        public void Dispose()
        {
            // The list is cleared after disposing, so a later OpenDataFile starts from an empty
            // set.
            m_DataTables.ForEach((_dataTable) => _dataTable.Dispose());
            m_DataTables.Clear();
        }

        public void OpenDataFile(DataFileDescriptor desc, string filepath)
        {
            // The factory is disposed here, but the tables it produced stay in m_DataTables for
            // the imports.
            using (var factory = new DataQueryFactory(desc, filepath))
            {
                m_DataTables.AddRange(factory.DataTables);
            }
        }

        /// <summary>
        /// This is an iterator, so nothing is parsed until the caller enumerates it. A Slave
        /// constructor failure is logged and that description is skipped.
        /// </summary>
        public IEnumerable<Slave> CreateSlaves(IEnumerable<string> slaveDescs)
        {
            foreach (var _slaveDesc in slaveDescs.Select((_desc) => new SlaveDescription(_desc)))
            {
                Slave slave = null;
                try
                {
                    slave = new Slave(_slaveDesc);
                }
                catch (Exception e)
                {
                    AppData.DataLoadLog.ErrorLine(e, "Failed to parse slave description \"{0}\".", _slaveDesc.ToString());
                }

                if (slave == null)
                    continue;

                yield return slave;
            }
        }

        /// <summary>
        /// Each address group becomes one register. When a group fails, one error is logged for
        /// every row in it, so each bad source row can be found.
        /// </summary>
        public void ImportRegisters(Slave slave)
        {
            foreach (var table in RegMapTables.FilterByNamePattern("@" + slave.Name + "$", true))
            {
                var groups = groupRowsByAddress(table);
                // Distinct is needed because the same address key can occur more than once among
                // the groups.
                foreach (int addr in groups.Keys().Distinct())
                {
                    var group = groups.Elements(addr);
                    try
                    {
                        importRegister(slave, addr, group);
                    }
                    catch (Exception e)
                    {
                        foreach (var row in group)
                        {
                            string tblName = table.TableName;
                            // IndexOf is zero-based, and the +1 gives a one-based row number for
                            // the log.
                            int rowNum = table.Rows.IndexOf(row) + 1;
                            AppData.DataLoadLog.ErrorLine(e, "Failed to import a register from \"{0}[{1}]\".", tblName, rowNum);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The register at each address must already exist from ImportRegisters; if it is missing,
        /// a KeyNotFoundException is logged against each row of the group.
        /// </summary>
        public void ImportRegisterDescriptions(Slave slave)
        {
            foreach (var table in RegDescTables.FilterByNamePattern("@" + slave.Name + "$", true))
            {
                var groups = groupRowsByAddress(table);
                foreach (int addr in groups.Keys().Distinct())
                {
                    // Rows before any ADDRESS are skipped here without a log entry, unlike
                    // ImportRegisters, which reports them as a FormatException.
                    if (addr < 0)
                        continue;

                    var group = groups.Elements(addr);
                    try
                    {
                        Register register = slave[addr];
                        if (register == null)
                            throw Exceptions.New<KeyNotFoundException>("{0} has no register at {1}.", slave.FullID, slave.GetRegisterAddressHexString(addr));

                        importRegisterDescription(slave, register, group);
                    }
                    catch (Exception e)
                    {
                        foreach (var row in group)
                        {
                            string tblName = table.TableName;
                            int rowNum = table.Rows.IndexOf(row) + 1;
                            AppData.DataLoadLog.ErrorLine(e, "Failed to import register descriptions from \"{0}[{1}]\".", tblName, rowNum);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops registers and bits whose names the header reserves, and those whose PRODUCT list
        /// leaves out the current product name. Example: PRODUCT "A | B" splits into A and B, so
        /// the register is kept only when the product name is one of them, compared without regard
        /// to case.
        /// </summary>
        public void RemoveDeprecated(Slave slave)
        {
            var header = AppData.ProgramData.Header;
            string prodName = header.MaximProductName;
            // ToArray takes a snapshot, so removing items does not alter the collection being
            // iterated.
            foreach (var register in slave.Registers.ToArray())
            {
                if (header.IsReservedRegisterName(register.Name))
                {
                    slave.RemoveRegister(register);
                    continue;
                }

                if (register.Attrs.ContainsKey("PRODUCT") && register.Attrs["PRODUCT"].EmptyRemovedSplit('|').TrimEach().InsensitivelyNotContains(prodName))
                {
                    slave.RemoveRegister(register);
                    continue;
                }

                foreach (var bit in register.Bits.ToArray())
                {
                    if (header.IsReservedBitName(bit.Name))
                    {
                        register.RemoveBit(bit);
                        continue;
                    }

                    if (bit.Attrs.ContainsKey("PRODUCT") && bit.Attrs["PRODUCT"].EmptyRemovedSplit('|').TrimEach().InsensitivelyNotContains(prodName))
                    {
                        register.RemoveBit(bit);
                        continue;
                    }
                }

                // A register left with no bits gets one bit covering its whole width under the
                // register's own name; for example, an 8-bit register REG gets a bit from 0 of
                // length 8 named REG.
                if (register.Bits.NullOrEmpty())
                    register.AddBit(new Bit(register, 0, register.BitLength, register.Name));
            }
        }

        public void ImportUIData(Slave slave)
        {
            foreach (var table in UIDataTables.FilterByNamePattern("@" + slave.Name + "$", true))
            {
                try
                {
                    // A failure in one UI table is logged and the remaining tables are still
                    // processed.
                    var uiData = new UIData(table);
                    importSlaveUIData(slave, uiData);
                    importSlaveRegisterUIData(slave, uiData);
                }
                catch (Exception e)
                {
                    AppData.DataLoadLog.ErrorLine(e, "Failed to import UI data from \"{0}\".", table.TableName);
                }
            }

            // Substitutions are added after every table is processed, so value descriptors from
            // the description tables and from UI data both receive the slave's environment
            // variables.
            if (slave.EnvVars.NotEmpty())
            {
                foreach (var bit in slave.Registers.Bits().Where((_bit) => _bit.ValueDescriptionAvailable()))
                {
                    bit.ValueDescriptor.AddSubstitutions(slave.EnvVars);
                }
            }
        }

        void importSlaveUIData(Slave slave, UIData uiData)
        {
            slave.Attrs.ParseUIDataItems(uiData[slave.Attrs.Name], true);
            slave.EnvVars.ParseUIDataItems(uiData[slave.EnvVars.Name], true);

            // Keys are matched by the Annexe name followed by ":", and the remainder of the key
            // names the entry. Example: with prefix "N:", the key "N:foo" adds the items of
            // uiData["N:foo"] under "foo".
            var keyPrefix = slave.Annexe.Name + ":";
            foreach (var key in uiData.SearchKeys("^" + keyPrefix))
                slave.Annexe.AddRange(key.Substring(keyPrefix.Length), uiData[key]);
        }

        void importSlaveRegisterUIData(Slave slave, UIData uiData)
        {
            // Each distinct TYPE used by any bit is looked up once as "TYPE:" plus its value. If
            // there is no entry, one error is logged and the bits of that type are left unchanged.
            foreach (var type in slave.Registers.Bits().AttrDefined("TYPE").Select((_bit) =>
                _bit.Attrs["TYPE"]).Distinct().ToArray())
            {
                var uiDataItems = uiData["TYPE:" + type];
                if (uiDataItems.NullOrEmpty())
                {
                    AppData.DataLoadLog.ErrorLine("Failed to resolve TYPE={0} from \"{1}\".", type, uiData.Name);
                    continue;
                }

                foreach (var bit in slave.Registers.Bits().AttrValue("TYPE", type))
                {
                    bit.Attrs.ParseUIDataItems(uiDataItems.Named("ATTR").Children(), false);

                    // A value descriptor from the description tables takes precedence, and UI data
                    // fills one in only when none exists. SingleOrDefault throws when the items
                    // create more than one.
                    if (!bit.ValueDescriptionAvailable())
                        bit.ValueDescriptor = uiDataItems.CreateValueDescriptors().SingleOrDefault();
                }
            }
        }

        IEnumerable<DataTable> searchDataTables(string pattern)
        {
            return m_DataTables.FilterByNamePattern(pattern, true);
        }

        /// <summary>
        /// A key of -1 means the rows came before any ADDRESS. Each fixed attribute column is
        /// flattened across the group's rows, and then the ATTR column is parsed as comma-separated
        /// named values. The register is added to the slave before its bits.
        /// </summary>
        void importRegister(Slave slave, int regAddr, IEnumerable<DataRow> dataRows)
        {
            if (regAddr < 0)
                throw Exceptions.New<FormatException>("ADDRESS is not found.");

            string name = getFlattenString(dataRows, "NAME");
            var attrs = new AttrCollection("ATTR", new[] { "ACCESSTYPE", "LOCATION", "BLOCK", "TYPE", "RESETTYPE", "FUNCTION", "INTERFACE",
                "RESETVALUE", "RESETABLE", "INVISIBLE", "FAKECLEAR" }.ToDictionary((_key) => _key, (_key) =>
                getFlattenString(dataRows, _key)));

            string attrValue = getFlattenString(dataRows, "ATTR");
            attrs.ParseNameableValues(NameableValue.ParseCommaed(attrValue), true);

            var register = new Register(slave, name, regAddr, attrs);
            slave.AddRegister(register);
            addRegisterBits(dataRows, register);
        }

        /// <summary>
        /// Scans the columns BIT{n} from the top bit down. Each meaningful cell starts a field that
        /// runs down to just above the next meaningful cell, or down to bit 0 for the last one.
        /// Example: an 8-bit register with "EN" in BIT7 and "MODE" in BIT3 gets EN at 4 with length
        /// 4 (7-4+1), then MODE at 0 with length 4.
        /// </summary>
        void addRegisterBits(IEnumerable<DataRow> dataRows, Register register)
        {
            string bitName = string.Empty;
            int msbIndex = -1;
            for (int _bitIndex = register.BitLength - 1; _bitIndex >= 0; _bitIndex--)
            {
                string _bitName = getFlattenString(dataRows, "BIT" + _bitIndex);
                _bitName = SyntaxTool.RemoveBitIndex(_bitName).Trim();
                if (_bitName.IsNotMeaningful())
                    continue;

                if (msbIndex > _bitIndex)
                {
                    int lsbIndex = _bitIndex + 1;
                    var bit = register[lsbIndex];
                    // When a bit already starts at lsbIndex, no new bit is created.
                    if (bit != null)
                    {
                        bit.Name += _bitName;
                    }
                    else
                    {
                        register.AddBit(new Bit(register, lsbIndex, msbIndex - lsbIndex + 1, bitName));
                    }
                }

                bitName = _bitName;
                msbIndex = _bitIndex;
            }

            // msbIndex stays -1 when no column had a name, and then no bit is added here;
            // RemoveDeprecated later supplies a full-width bit for such a register.
            if (msbIndex >= 0)
            {
                var bit = register[msbIndex];
                if (bit != null)
                {
                    bit.Name += bitName;
                }
                else
                {
                    register.AddBit(new Bit(register, 0, msbIndex + 1, bitName));
                }
            }
        }

        /// <summary>
        /// The rows are regrouped by the BIT column, and each key is parsed into a start index and
        /// length. The bit must start at that index; a different length only logs a warning.
        /// </summary>
        void importRegisterDescription(Slave slave, Register register, IEnumerable<DataRow> dataRows)
        {
            var bitGroups = groupRowsByBit(dataRows);
            foreach (string bitIndex in bitGroups.Keys().Distinct())
            {
                int lsbIndex = 0, bitLength = 0;
                if (!SyntaxTool.TryParseBitIndex(bitIndex, ref lsbIndex, ref bitLength))
                    throw Exceptions.New<FormatException>("Failed to parse the bit index \"{0}\".", bitIndex);

                var bit = register[lsbIndex];
                if (bit == null)
                    throw Exceptions.New<KeyNotFoundException>("{0} has no bit at {1}", register.FullID, lsbIndex);

                if (bit.BitLength != bitLength)
                    AppData.DataLoadLog.WarningLine("{0} does not match a specification of the description.", bit.FullID);

                foreach (var row in bitGroups.Elements(bitIndex))
                {
                    var desc = getString(row, "DESCRIPTION", null);
                    if (desc.IsNotMeaningful())
                        continue;

                    string valExpr = null;
                    // Each DESCRIPTION row is tried first as an attribute expression, then as a
                    // value descriptor, and otherwise is added to the free-text description. A
                    // later value descriptor replaces an earlier one.
                    if (bit.Attrs.CheckExpr(desc, out valExpr))
                    {
                        bit.Attrs.ParseValueExpr(valExpr, true);
                    }
                    else
                    {
                        var valDesc = ValueDescriptor.Create(desc);
                        if (valDesc != null)
                        {
                            bit.ValueDescriptor = valDesc;
                        }
                        else
                        {
                            // The line break goes only between entries, so the first description
                            // has no leading newline.
                            if (bit.Description.IsMeaningful())
                                bit.Description += Environment.NewLine;

                            bit.Description += desc;
                        }
                    }
                }
            }
        }
    }
}
