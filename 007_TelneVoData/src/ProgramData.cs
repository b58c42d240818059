/*
 * Holds the single loaded program state: the header, the device's slaves, batch commands and UI
 * data tables, reached through the static Current instance. The static methods resolve text
 * expressions of the form REG.BIT@SLAVE against that device and build such expressions back from
 * objects. The slave part may be left out when an auxiliary slave is passed, and registers and
 * bits may be named or numbered. Range expressions with -- or ++ resolve to runs of sibling
 * registers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        #region Class | Delegate | Struct

        public delegate bool IOProgressCallbackType(int percentage);
        #endregion Class | Delegate | Struct


        #region Constant

        /// <summary>
        /// Regex pieces. A register is text with no '.' or '@', a bit follows a '.', and a slave
        /// follows '@' and runs until whitespace; the _O variants are optional. For example,
        /// CTRL.EN@PMIC gives REG CTRL, BIT EN and SLAVE PMIC.
        /// </summary>
        private const string
            REG_MATCH = @"(?<REG>[^\.@]+)",
            REG_MATCH_O = @"(?<REG>[^\.@]+)?",
            BIT_MATCH = @"(\.(?<BIT>[^@]+))",
            BIT_MATCH_O = @"(\.(?<BIT>[^@]+))?",
            SLAVE_MATCH = @"(@(?<SLAVE>\S+))",
            SLAVE_MATCH_O = @"(@(?<SLAVE>\S+))?";
        #endregion Constant


        #region Static Property

        public static ProgramData Current
        {
            get;
            private set;
        }
        #endregion Static Property


        #region Static Constructor

        /// <summary>
        /// Created once when the type is initialized; the private constructor initializes
        /// CmodTransfer.
        /// </summary>
        static ProgramData()
        {
            Current = new ProgramData();
        }
        #endregion Static Constructor


        #region Instance Field (Primary)

        private HeaderDictionary m_HeaderDictionary = new HeaderDictionary();
        #endregion Instance Field (Primary)


        #region Instance Field (Secondary)

        private DeviceDescriptor m_Device = new DeviceDescriptor();
        private List<UIData> m_UIDataCollection = new List<UIData>();
        private List<ExtUIData> m_ExtUIDataCollection = new List<ExtUIData>();
        private List<BatchCmd> m_BatchCmdCollection = new List<BatchCmd>();
        #endregion Instance Field (Secondary)


        #region Instance Property

        public HeaderDictionary Header
        {
            get
            {
                return m_HeaderDictionary;
            }
        }

        public DeviceDescriptor Device
        {
            get
            {
                return m_Device;
            }
        }

        public IEnumerable<BatchCmd> BatchCmds
        {
            get
            {
                return m_BatchCmdCollection;
            }
        }

        /// <summary>
        /// Reparsed from the header on every read. A bit expression is tried first, then a register
        /// expression, which throws KeyNotFoundException if nothing matches. With no auxiliary
        /// slave, the expression must name its slave with @.
        /// </summary>
        public IRegisterOrBit DevIDReference
        {
            get
            {
                if (Header.ChipIDReference.IsNotMeaningful())
                {
                    return null;
                }

                Bit bit;
                TryParseBitExpression(Header.ChipIDReference, out bit);

                if (bit != null)
                {
                    return bit;
                }

                return ParseRegisterExpression(Header.ChipIDReference);
            }
        }

        public IRegisterOrBit DevRevReference
        {
            get
            {
                if (Header.ChipRevisionReference.IsNotMeaningful())
                {
                    return null;
                }

                Bit bit;
                TryParseBitExpression(Header.ChipRevisionReference, out bit);

                if (bit != null)
                {
                    return bit;
                }

                return ParseRegisterExpression(Header.ChipRevisionReference);
            }
        }

        /// <summary>
        /// The header's product name plus the reset values of the ID and revision references, that
        /// is, the values the definition expects; references without a reset value are left out.
        /// </summary>
        public string DesignedFor
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.Append(Header.MaximProductName);

                if (DevIDReference != null)
                {
                    if (((IResetable)DevIDReference).ResetValue.HasValue)
                    {
                        stringBuilder.AppendFormat(" ID {0}", DevIDReference.GetBitValueHexString(((IResetable)DevIDReference).ResetValue.Value));
                    }
                }

                if (DevRevReference != null)
                {
                    if (((IResetable)DevRevReference).ResetValue.HasValue)
                    {
                        stringBuilder.AppendFormat(" REV {0}", DevRevReference.GetBitValueHexString(((IResetable)DevRevReference).ResetValue.Value));
                    }
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Same layout as DesignedFor, but with the references' current values.
        /// </summary>
        public string ConnectedTo
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.Append(Header.MaximProductName);

                if (DevIDReference != null)
                {
                    stringBuilder.AppendFormat(" ID {0}", DevIDReference.GetBitValueHexString());
                }

                if (DevRevReference != null)
                {
                    stringBuilder.AppendFormat(" REV {0}", DevRevReference.GetBitValueHexString());
                }

                return stringBuilder.ToString();
            }
        }
        #endregion Instance Property


        #region Static Method

        /// <summary>
        /// No callback means carry on, reported as true.
        /// </summary>
        public static bool CallbackIOProgress(IOProgressCallbackType progressCallback, int percentage)
        {
            if (progressCallback == null)
            {
                return true;
            }

            return progressCallback(percentage);
        }

        public static Bit ParseBitExpression(string expr, Slave auxSlave = null)
        {
            if (expr.IsNotMeaningful())
            {
                throw new ArgumentNullException("expr");
            }

            Bit bit;

            if (!TryParseBitExpression(expr, out bit, auxSlave))
            {
                throw Exceptions.New<KeyNotFoundException>(
                    "Could not find Bit by \"{0}\".",
                    expr);
            }

            return bit;
        }

        /// <summary>
        /// The whole expression is also passed to TryParseRegisterExpression to find the register.
        /// The bit is then found by name, or else by a number taken as any position a bit covers;
        /// for example, CTRL.3@PMIC finds the field spanning position 3 when no bit is named 3.
        /// </summary>
        public static bool TryParseBitExpression(string expr, out Bit bit, Slave auxSlave = null)
        {
            if (expr.IsNotMeaningful())
            {
                bit = null;
                return false;
            }

            Match match = expr.RegexMatch(
                string.Concat(
                    "^",
                    REG_MATCH,
                    BIT_MATCH,
                    SLAVE_MATCH_O,
                    "$"));

            if (!match.Success)
            {
                bit = null;
                return false;
            }


            Register register;
            TryParseRegisterExpression(expr, out register, auxSlave);

            if (register == null)
            {
                bit = null;
                return false;
            }


            bit = register[match.Groups["BIT"].Value];

            if (bit != null)
            {
                return true;
            }

            int bitPosition;

            if (!match.Groups["BIT"].Value.TryConvertSigned(out bitPosition))
            {
                return false;
            }

            bit = register[bitPosition];

            return bit != null;
        }

        public static Register ParseRegisterExpression(string expr, Slave auxSlave = null)
        {
            if (expr.IsNotMeaningful())
            {
                throw new ArgumentNullException("expr");
            }

            Register register;

            if (!TryParseRegisterExpression(expr, out register, auxSlave))
            {
                throw Exceptions.New<KeyNotFoundException>(
                    "Could not find Register by \"{0}\".",
                    expr);
            }

            return register;
        }

        /// <summary>
        /// The slave comes from the @ part. If that part is missing or names no known slave, the
        /// auxiliary slave is used, and without one parsing fails. The register is found by name,
        /// then by number through TryConvertSigned, with no "0x" prefix added.
        /// </summary>
        public static bool TryParseRegisterExpression(string expr, out Register register, Slave auxSlave = null)
        {
            if (expr.IsNotMeaningful())
            {
                register = null;
                return false;
            }

            Match match = expr.RegexMatch(
                string.Concat(
                    "^",
                    REG_MATCH,
                    BIT_MATCH_O,
                    SLAVE_MATCH_O,
                    "$"));

            if (!match.Success)
            {
                register = null;
                return false;
            }


            Slave slave;

            if (!TryParseSlaveExpression(expr, out slave))
            {
                if (auxSlave == null)
                {
                    register = null;
                    return false;
                }

                slave = auxSlave;
            }


            register = slave.Registers.NamedSingle(match.Groups["REG"].Value);

            if (register != null)
            {
                return true;
            }

            int regAddr;

            if (!match.Groups["REG"].Value.TryConvertSigned(out regAddr))
            {
                return false;
            }

            register = slave[regAddr];

            return register != null;
        }

        /// <summary>
        /// Bit before register, so REG.BIT resolves to the bit while a plain REG falls through to
        /// the register.
        /// </summary>
        public static bool TryParseRegisterBitExpression(string expr, out IRegisterOrBit devElement, Slave auxSlave = null)
        {
            Bit bit;
            if (TryParseBitExpression(expr, out bit, auxSlave))
            {
                devElement = bit;
                return true;
            }

            Register register;
            if (TryParseRegisterExpression(expr, out register, auxSlave))
            {
                devElement = register;
                return true;
            }

            devElement = null;
            return false;
        }

        /// <summary>
        /// Three forms: LEFT--RIGHT between two registers, REG++N from a register by an offset, or
        /// a single register. The -- form is checked first, and its left side can't contain '-'. A
        /// failed split leaves empty groups, which then fail to resolve.
        /// </summary>
        public static bool TryParseRegisterRangeExpression(string expr, out Register[] registers, Slave auxSlave = null)
        {
            if (expr.Contains("--"))
            {
                Match match = expr.RegexMatch(
                    string.Concat(
                        "^",
                        "(?<LEFT>[^-]+)",
                        "--",
                        "(?<RIGHT>.+)",
                        "$"));

                string
                    left = match.Groups["LEFT"].Value.Trim(),
                    right = match.Groups["RIGHT"].Value.Trim();


                Register reg1;

                if (!TryParseRegisterExpression(left, out reg1, auxSlave))
                {
                    registers = null;
                    return false;
                }


                Register reg2;

                if (!TryParseRegisterExpression(right, out reg2, auxSlave))
                {
                    registers = null;
                    return false;
                }


                registers = ProgramDataDeviceElementExtension.Siblings<Slave, Register>(reg1, reg2).ToArray();
            }
            else if (expr.Contains("++"))
            {
                Match match = expr.RegexMatch(
                       string.Concat(
                           "^",
                           "(?<LEFT>[^\\+]+)",
                           "\\+\\+",
                           "(?<RIGHT>.+)",
                           "$"));

                string
                    left = match.Groups["LEFT"].Value.Trim(),
                    right = match.Groups["RIGHT"].Value.Trim();


                Register reg;

                if (!TryParseRegisterExpression(left, out reg, auxSlave))
                {
                    registers = null;
                    return false;
                }


                int offset = right.ConvertSigned();

                registers = ProgramDataDeviceElementExtension.Siblings<Slave, Register>(reg, offset).ToArray();
            }
            else
            {
                Register reg;

                if (!TryParseRegisterExpression(expr, out reg, auxSlave))
                {
                    registers = null;
                    return false;
                }

                registers = new[] { reg };
            }

            return true;
        }

        public static Register[] ParseRegisterRangeExpression(string expr, Slave auxSlave = null)
        {
            Register[] registers;

            if (!TryParseRegisterRangeExpression(expr, out registers, auxSlave))
            {
                throw Exceptions.New<ArgumentException>();
            }

            return registers;
        }

        public static Slave ParseSlaveExpression(string expr)
        {
            if (expr.IsNotMeaningful())
            {
                throw new ArgumentNullException("expr");
            }

            Slave slave;

            if (!TryParseSlaveExpression(expr, out slave))
            {
                throw Exceptions.New<KeyNotFoundException>(
                    "Could not find Slave by \"{0}\".",
                    expr);
            }

            return slave;
        }

        public static bool TryParseSlaveExpression(string expr, out Slave slave)
        {
            if (Current == null)
            {
                slave = null;
                return false;
            }

            if (expr.IsNotMeaningful())
            {
                slave = null;
                return false;
            }

            Match match = expr.RegexMatch(
                string.Concat(
                    "^",
                    REG_MATCH_O,
                    BIT_MATCH_O,
                    SLAVE_MATCH,
                    "$"));

            if (!match.Success)
            {
                slave = null;
                return false;
            }

            string addr = match.Groups["SLAVE"].Value;


            slave = Current.Device.Slave(addr);

            if (slave != null)
            {
                return true;
            }


            int slaveAddr;

            if (!("0x" + addr).TryConvertSigned(out slaveAddr))
            {
                return false;
            }

            slave = Current.Device.Slave(slaveAddr);

            return slave != null;
        }

        public static bool TryParseSlaveRegisterBitExpression(string expr, out DeviceElement devElement, Slave auxSlave = null)
        {
            Bit bit;
            if (TryParseBitExpression(expr, out bit, auxSlave))
            {
                devElement = bit;
                return true;
            }

            Register register;
            if (TryParseRegisterExpression(expr, out register, auxSlave))
            {
                devElement = register;
                return true;
            }

            Slave slave;
            if (TryParseSlaveExpression(expr, out slave))
            {
                devElement = slave;
                return true;
            }

            devElement = null;
            return false;
        }

        /// <summary>
        /// Builds REG.BIT@SLAVE from names, which TryParseBitExpression can read back when the
        /// names contain no '.' or '@'.
        /// </summary>
        public static string GetBitExpression(Bit bit)
        {
            return string.Concat(
                bit.Register.Name,
                ".",
                bit.Name,
                GetSlaveExpression(bit.Register.Slave));
        }

        public static string GetRegisterExpression(Register register)
        {
            return string.Concat(
                register.Name,
                GetSlaveExpression(register.Slave));
        }

        public static string GetSlaveExpression(Slave slave)
        {
            return string.Concat(
                "@",
                slave.Name);
        }
        #endregion Static Method


        #region Instance Method

        private ProgramData()
        {
            CmodTransfer.Initialize();
        }

        /// <summary>
        /// Clears the slaves before loading the new header; slaves are added afterwards through
        /// Device.AddSlaves.
        /// </summary>
        public void Initialize(DataTable header)
        {
            Device.RemoveAllSlaves();
            Header.Initialize(header);
        }

        public void Deinitialize()
        {
            Device.RemoveAllSlaves();
            Header.Clear();
        }

        /// <summary>
        /// Each import replaces the previous collection with one object per table.
        /// </summary>
        public void ImportBatchCmd(IEnumerable<DataTable> dataTables)
        {
            m_BatchCmdCollection.Clear();

            m_BatchCmdCollection.AddRange(
                from _dataTable in dataTables
                select new BatchCmd(_dataTable));
        }

        public void ImportUIData(IEnumerable<DataTable> dataTables)
        {
            m_UIDataCollection.Clear();

            m_UIDataCollection.AddRange(
                from _dataTable in dataTables
                select new UIData(_dataTable));
        }

        public void ImportExtUIData(IEnumerable<DataTable> dataTables)
        {
            m_ExtUIDataCollection.Clear();

            m_ExtUIDataCollection.AddRange(
                from _dataTable in dataTables
                select new ExtUIData(_dataTable));
        }

        public UIData FindUIData(string name)
        {
            return m_UIDataCollection.SingleOrDefault(_uiData => _uiData.MatchNamePattern(string.Concat("@", name, "$")));
        }

        /// <summary>
        /// ToDictionary throws ArgumentException if two matching entries share an ID.
        /// </summary>
        public IEnumerable<KeyValuePair<string, ExtUIData>> SearchExtUIData(string keyPattern)
        {
            return (
                from _extUIData in searchExtUIData(keyPattern)
                select _extUIData
                ).ToDictionary(_extUIData => _extUIData.ID);
        }

        /// <summary>
        /// An empty pattern yields nothing. Hidden entries and entries without an ID are skipped,
        /// and the table name must match the pattern.
        /// </summary>
        private IEnumerable<ExtUIData> searchExtUIData(string keyPattern)
        {
            if (!keyPattern.IsMeaningful())
            {
                yield break;
            }

            foreach (ExtUIData extUIData in m_ExtUIDataCollection.Visible())
            {
                if (!extUIData.ID.IsMeaningful())
                {
                    continue;
                }

                if (!extUIData.TableName.RegexMatchSuccess(keyPattern, true))
                {
                    continue;
                }

                yield return extUIData;
            }
        }
        #endregion Instance Method
    }
}
