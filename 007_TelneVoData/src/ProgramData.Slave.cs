/*
 * Models one device slave built from a SlaveDescription: its name, candidate addresses per bus,
 * per-bus capability flags and message formats, word and address widths, byte order, and its
 * registers keyed by address. The bus and address in effect are decided at connection time.
 * detectBus picks the bus from the description text, and detect then probes I2C addresses in turn
 * or accepts SPI. Until then, Bus is I2C and Address is the first configured address for it.
 * Disconnecting clears the probe, and each connection change is passed down to the registers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        /// <summary>
        /// Parent is null, so two slaves compare equal on parent and are ordered by address.
        /// </summary>
        public class Slave : DeviceElementAddressable<Slave, Slave>, IHasChildren<Register>, IHasChildren, IAttributable
        {
            #region Constant

            /// <summary>
            /// -1 marks no usable address; IsAddressValid tests for a negative address.
            /// </summary>
            private const int
                INVALID_ADDRESS = -1;
            private const BusType
                DEFAULT_BUS = BusType.I2C;
            /// <summary>
            /// Capabilities are assumed supported when the description says nothing, either for the
            /// bus or in general.
            /// </summary>
            private const bool
                DEFAULT_BURSTREADSUPPORTED = true,
                DEFAULT_BURSTWRITESUPPORTED = true,
                DEFAULT_SEQMULTIRDSUPPORTED = true,
                DEFAULT_SEQMULTIWRSUPPORTED = true;
            private const string
                AttrListName = "ATTR",
                EnvVarsName = "ENVVARS",
                AnnexePrefix = "ANNEXE";
            #endregion Constant


            #region Instance Field

            /// <summary>
            /// Bus text from the description, resolved to a BusType only during detection.
            /// </summary>
            private string m_Bus;
            /// <summary>
            /// The bus chosen by detectBus; NOTSET before any detection and after a disconnect.
            /// </summary>
            private BusType m_ProbedBus;
            /// <summary>
            /// Candidate address strings per bus, read as hex.
            /// </summary>
            private Dictionary<BusType, string[]> m_Addresses = new Dictionary<BusType, string[]>();
            /// <summary>
            /// Addresses found by probing, per bus; having an entry for the current bus is what
            /// Probed means.
            /// </summary>
            private Dictionary<BusType, int> m_ProbedAddresses = new Dictionary<BusType, int>();
            /// <summary>
            /// Capability flags by bus; the NOTSET entry holds the general value from the
            /// description.
            /// </summary>
            private Dictionary<BusType, bool> m_BurstRdSupported = new Dictionary<BusType, bool>();
            private Dictionary<BusType, bool> m_BurstWrSupported = new Dictionary<BusType, bool>();
            private Dictionary<BusType, bool> m_SeqMultiRdSupported = new Dictionary<BusType, bool>();
            private Dictionary<BusType, bool> m_SeqMultiWrSupported = new Dictionary<BusType, bool>();
            /// <summary>
            /// Message formats, with an entry for every BusType value, including NOTSET for the
            /// general one.
            /// </summary>
            private Dictionary<BusType, string> m_RdMsgFormats = new Dictionary<BusType, string>();
            private Dictionary<BusType, string> m_WrMsgFormats = new Dictionary<BusType, string>();
            private Dictionary<BusType, string> m_MultiRdMsgFormats = new Dictionary<BusType, string>();
            private Dictionary<BusType, string> m_MultiWrMsgFormats = new Dictionary<BusType, string>();
            /// <summary>
            /// Registers keyed by Address; AddRegister throws on a second register at the same
            /// address.
            /// </summary>
            private SortedList<int, Register> m_Registers = new SortedList<int, Register>();
            private AttrCollection m_Attrs = new AttrCollection(AttrListName);
            private EnvVarCollection m_EnvVars = new EnvVarCollection(EnvVarsName);
            private UIData m_Annexe = new UIData(AnnexePrefix);
            #endregion Instance Field


            #region INTERFACE | IHasChildren<T>

            IEnumerable<Register> IHasChildren<Register>.Children
            {
                get
                {
                    return Registers;
                }
            }

            int IHasChildren.NumberOfChildren
            {
                get
                {
                    return Registers.Count();
                }
            }
            #endregion INTERFACE | IHasChildren


            #region Instance Constructor

            public Slave(SlaveDescription slaveDesc)
            {
                // The logger string only labels the debug lines.
                string logger = this.GetType().Name;
                logger += " " + (slaveDesc.HasName() ? slaveDesc.Name : "(no name)");


                // A missing name is a FormatException.
                Name = slaveDesc.Name;

                if (Name.IsNotMeaningful())
                {
                    throw Exceptions.New<FormatException>("NAME key is not found.");
                }


                m_Bus = slaveDesc.Bus;



                // Bus-specific address lists; empty lists are not stored.
                foreach (BusType bus in Enum.GetValues(typeof(BusType)))
                {
                    if (bus == BusType.NOTSET)
                    {
                        continue;
                    }

                    string[] addrs = slaveDesc.Addrs(bus.ToString()).ToArray();

                    if (addrs.NullOrEmpty())
                    {
                        continue;
                    }


                    m_Addresses[bus] = addrs;

                    LogCenter.DebugLine(logger, bus + " Addresses = " + addrs.JoinWithComma());
                }


                // Addresses given without a bus are treated as I2C and appended after any
                // I2C-specific ones; for example, an I2C list A0 plus a general A2 gives A0, A2.
                string[] addrs_Gnrl = slaveDesc.Addrs("").ToArray();

                if (addrs_Gnrl.NotEmpty())
                {
                    if (m_Addresses.ContainsKey(BusType.I2C))
                    {
                        m_Addresses[BusType.I2C] = m_Addresses[BusType.I2C].Concat(addrs_Gnrl).ToArray();
                    }
                    else
                    {
                        m_Addresses[BusType.I2C] = addrs_Gnrl;
                    }

                    LogCenter.DebugLine(logger, BusType.I2C + " Addresses = " + m_Addresses[BusType.I2C].JoinWithComma());
                }


                // At least one address on some bus is required.
                if (m_Addresses.NullOrEmpty())
                {
                    throw Exceptions.New<FormatException>("ADDR key is not found.");
                }



                // NOTSET is looked up with an empty bus name, which yields the general setting the
                // capability properties use as their second fallback.
                foreach (BusType bus in Enum.GetValues(typeof(BusType)))
                {
                    string busName = (bus == BusType.NOTSET ? "" : bus.ToString());


                    bool? burstRdSupported = slaveDesc.BurstReadSupported(busName);

                    if (burstRdSupported.HasValue)
                    {
                        m_BurstRdSupported[bus] = burstRdSupported.Value;

                        LogCenter.DebugLine(logger, busName + " BurstRead = " + (m_BurstRdSupported[bus] ? "Supported" : "NotSupported"));
                    }


                    bool? burstWrSupported = slaveDesc.BurstWriteSupported(busName);

                    if (burstWrSupported.HasValue)
                    {
                        m_BurstWrSupported[bus] = burstWrSupported.Value;

                        LogCenter.DebugLine(logger, busName + " BurstWrite = " + (m_BurstWrSupported[bus] ? "Supported" : "NotSupported"));
                    }
                }


                foreach (BusType bus in Enum.GetValues(typeof(BusType)))
                {
                    string busName = (bus == BusType.NOTSET ? "" : bus.ToString());


                    bool? seqMultiRdSupported = slaveDesc.SeqMultiReadSupported(busName);

                    if (seqMultiRdSupported.HasValue)
                    {
                        m_SeqMultiRdSupported[bus] = seqMultiRdSupported.Value;

                        LogCenter.DebugLine(logger, busName + " SeqMultiRead = " + (m_SeqMultiRdSupported[bus] ? "Supported" : "NotSupported"));
                    }


                    bool? seqMultiWrSupported = slaveDesc.SeqMultiWriteSupported(busName);

                    if (seqMultiWrSupported.HasValue)
                    {
                        m_SeqMultiWrSupported[bus] = seqMultiWrSupported.Value;

                        LogCenter.DebugLine(logger, busName + " SeqMultiWrite = " + (m_SeqMultiWrSupported[bus] ? "Supported" : "NotSupported"));
                    }
                }


                // Formats are stored for every bus, even when empty, so ReadMessageFormat and
                // WriteMessageFormat can index them without a missing-key error.
                foreach (BusType bus in Enum.GetValues(typeof(BusType)))
                {
                    string busName = (bus == BusType.NOTSET ? "" : bus.ToString());


                    m_RdMsgFormats[bus] = slaveDesc.ReadMessage(busName, false);

                    if (m_RdMsgFormats[bus].IsMeaningful())
                    {
                        LogCenter.DebugLine(logger, busName + "RdMsgFormat(Single) = " + m_RdMsgFormats[bus]);
                    }


                    m_WrMsgFormats[bus] = slaveDesc.WriteMessage(busName, false);

                    if (m_WrMsgFormats[bus].IsMeaningful())
                    {
                        LogCenter.DebugLine(logger, busName + "WrMsgFormat(Single) = " + m_WrMsgFormats[bus]);
                    }


                    m_MultiRdMsgFormats[bus] = slaveDesc.ReadMessage(busName, true);

                    if (m_MultiRdMsgFormats[bus].IsMeaningful())
                    {
                        LogCenter.DebugLine(logger, busName + "RdMsgFormat(Multi) = " + m_MultiRdMsgFormats[bus]);
                    }


                    m_MultiWrMsgFormats[bus] = slaveDesc.WriteMessage(busName, true);

                    if (m_MultiWrMsgFormats[bus].IsMeaningful())
                    {
                        LogCenter.DebugLine(logger, busName + "WrMsgFormat(Multi) = " + m_MultiWrMsgFormats[bus]);
                    }
                }



                // Widths are given in bytes and stored in bits; for example, WordByte 2 gives 16
                // bits per word. A missing value defaults to 8 bits, and the register address
                // width below works the same way.
                if (slaveDesc.WordByte.IsMeaningful())
                {
                    WordBitWidth = slaveDesc.WordByte.ConvertSigned() * 8;
                }
                else
                {
                    WordBitWidth = 8;
                }

                LogCenter.DebugLine(logger, "Bits/Word = " + WordBitWidth);



                if (slaveDesc.RegAddrByte.IsMeaningful())
                {
                    RegisterAddressBitWidth = slaveDesc.RegAddrByte.ConvertSigned() * 8;
                }
                else
                {
                    RegisterAddressBitWidth = 8;
                }

                LogCenter.DebugLine(logger, "Bits/RegisterAddress = " + RegisterAddressBitWidth);



                // Words per register value; defaults to 1.
                if (slaveDesc.RegDataWord.IsMeaningful())
                {
                    RegisterDataWordLength = slaveDesc.RegDataWord.ConvertSigned();
                }
                else
                {
                    RegisterDataWordLength = 1;
                }

                LogCenter.DebugLine(logger, "Words/RegisterData = " + RegisterDataWordLength);



                // Only LITTLE, in any case, selects little-endian; anything else, or nothing,
                // gives big-endian. The IsLittleEndian setter also creates BitConverter here.
                if (slaveDesc.Endian.IsMeaningful())
                {
                    IsLittleEndian = slaveDesc.Endian.InsensitivelyEquals("LITTLE");
                }
                else
                {
                    IsLittleEndian = false;
                }

                LogCenter.DebugLine(logger, string.Concat("Endian = ", IsLittleEndian ? "Little (LSB first)" : "Big (MSB First)"));
            }
            #endregion Instance Constructor


            #region Instance Property

            /// <summary>
            /// Without a valid address (for example after SPI detection, which records -1), the ID
            /// is just the name.
            /// </summary>
            public override string ID
            {
                get
                {
                    if (!IsAddressValid)
                    {
                        return Name;
                    }

                    return MyString.New(
                        Name,
                        "(",
                        this.GetAddressHexString(),
                        ")");
                }
            }

            /// <summary>
            /// Hidden when it has no visible register, including when it has no registers at all.
            /// </summary>
            public override bool Secret
            {
                get
                {
                    return Registers.Visible().NullOrEmpty();
                }
            }
            #endregion Instance Property


            #region Private | Internal Property

            /// <summary>
            /// Created by the IsLittleEndian setter in the constructor.
            /// </summary>
            internal DeviceBitConverter BitConverter
            {
                get;
                private set;
            }
            #endregion Private | Internal Property


            #region Protected Property

            /// <summary>
            /// Taken from the global ProgramData.Current.
            /// </summary>
            public override IEnumerable<Slave> Siblings
            {
                get
                {
                    return Current.Device.Slaves;
                }
            }

            protected override Slave Parent
            {
                get
                {
                    return null;
                }
            }
            #endregion Protected Property


            #region IDeviceElement

            public override string Description
            {
                get
                {
                    return null;
                }
                set
                {
                    throw Exceptions.New<NotImplementedException>();
                }
            }

            public override string LongDescription
            {
                get
                {
                    return null;
                }
                set
                {
                    throw Exceptions.New<NotImplementedException>();
                }
            }

            public override int AddressBitWidth
            {
                get
                {
                    return ProgramData.Current.Device.SlaveAddressBitWidth;
                }
            }
            #endregion IDeviceElement


            #region Public | Internal Property

            /// <summary>
            /// True once detect has recorded an address for the current bus.
            /// </summary>
            public bool Probed
            {
                get
                {
                    return m_ProbedAddresses.ContainsKey(Bus);
                }
            }

            /// <summary>
            /// The probed bus if there is one, otherwise I2C.
            /// </summary>
            public BusType Bus
            {
                get
                {
                    if (m_ProbedBus != BusType.NOTSET)
                    {
                        return m_ProbedBus;
                    }

                    return DEFAULT_BUS;
                }
            }

            public bool IsAddressValid
            {
                get
                {
                    return Address >= 0;
                }
            }

            /// <summary>
            /// A probed address wins. Otherwise the first configured address for the current bus is
            /// read as hex, for example "3C" gives 60, and -1 is returned when there is none.
            /// Assigning is not allowed.
            /// </summary>
            public override int Address
            {
                get
                {
                    if (Probed)
                    {
                        return m_ProbedAddresses[Bus];
                    }

                    if (!m_Addresses.ContainsKey(Bus) || m_Addresses[Bus].Length < 1)
                    {
                        return INVALID_ADDRESS;
                    }

                    return (int)("0x" + m_Addresses[Bus][0]).ConvertUnsigned();
                }
                protected set
                {
                    throw Exceptions.Unreachable;
                }
            }



            public IEnumerable<Register> Registers
            {
                get
                {
                    return m_Registers.Values;
                }
            }

            public IEnumerable<int> RegisterAddresses
            {
                get
                {
                    return m_Registers.Keys;
                }
            }


            public int WordBitWidth
            {
                get;
                private set;
            }

            /// <summary>
            /// Bytes per word, rounded up.
            /// </summary>
            public int WordByteWidth
            {
                get
                {
                    return WordBitWidth.DivRoundUp(8);
                }
            }

            public bool IsLittleEndian
            {
                get
                {
                    return BitConverter.IsLittleEndian;
                }
                set
                {
                    BitConverter = DeviceBitConverter.Create(value);
                }
            }


            /// <summary>
            /// Lookup order: the current bus, then the general NOTSET entry, then the default true.
            /// The other three capability flags follow the same order.
            /// </summary>
            public bool BurstReadSupported
            {
                get
                {
                    BusType bus = Bus;


                    if (m_BurstRdSupported.ContainsKey(bus))
                    {
                        return m_BurstRdSupported[bus];
                    }


                    if (m_BurstRdSupported.ContainsKey(BusType.NOTSET))
                    {
                        return m_BurstRdSupported[BusType.NOTSET];
                    }


                    return DEFAULT_BURSTREADSUPPORTED;
                }
            }

            public bool BurstWriteSupported
            {
                get
                {
                    BusType bus = Bus;


                    if (m_BurstWrSupported.ContainsKey(bus))
                    {
                        return m_BurstWrSupported[bus];
                    }


                    if (m_BurstWrSupported.ContainsKey(BusType.NOTSET))
                    {
                        return m_BurstWrSupported[BusType.NOTSET];
                    }


                    return DEFAULT_BURSTWRITESUPPORTED;
                }
            }

            public bool SequentialMultiReadSupported
            {
                get
                {
                    BusType bus = Bus;


                    if (m_SeqMultiRdSupported.ContainsKey(bus))
                    {
                        return m_SeqMultiRdSupported[bus];
                    }


                    if (m_SeqMultiRdSupported.ContainsKey(BusType.NOTSET))
                    {
                        return m_SeqMultiRdSupported[BusType.NOTSET];
                    }


                    return DEFAULT_SEQMULTIRDSUPPORTED;
                }
            }

            public bool SequentialMultiWriteSupported
            {
                get
                {
                    BusType bus = Bus;


                    if (m_SeqMultiWrSupported.ContainsKey(bus))
                    {
                        return m_SeqMultiWrSupported[bus];
                    }


                    if (m_SeqMultiWrSupported.ContainsKey(BusType.NOTSET))
                    {
                        return m_SeqMultiWrSupported[BusType.NOTSET];
                    }


                    return DEFAULT_SEQMULTIWRSUPPORTED;
                }
            }


            /// <summary>
            /// Bits in a register address, set from the description's byte count times 8.
            /// </summary>
            public int RegisterAddressBitWidth
            {
                get;
                set;
            }

            public int RegisterAddressByteWidth
            {
                get
                {
                    return RegisterAddressBitWidth.DivRoundUp(8);
                }
            }

            public int RegisterAddressMask
            {
                get
                {
                    return (int)BitTool.UIntMaskOf(RegisterAddressBitWidth);
                }
            }


            public int RegisterDataWordLength
            {
                get;
                set;
            }

            /// <summary>
            /// Data width of one register; for example, 2 words of 8 bits give 16.
            /// Register.BitLength computes the same product.
            /// </summary>
            public int RegisterDataBitLength
            {
                get
                {
                    return RegisterDataWordLength * WordBitWidth;
                }
            }

            public int RegisterDataByteLength
            {
                get
                {
                    return RegisterDataBitLength.DivRoundUp(8);
                }
            }

            public int RegisterDataMask
            {
                get
                {
                    return (int)BitTool.UIntMaskOf(RegisterDataBitLength);
                }
            }


            public AttrCollection Attrs
            {
                get
                {
                    return m_Attrs;
                }
            }

            public EnvVarCollection EnvVars
            {
                get
                {
                    return m_EnvVars;
                }
            }

            public UIData Annexe
            {
                get
                {
                    return m_Annexe;
                }
            }
            #endregion Public | Internal Property


            #region Public Property [Indexer]

            /// <summary>
            /// Returns null for an unused address instead of throwing.
            /// </summary>
            public Register this[int regAddr]
            {
                get
                {
                    if (!m_Registers.ContainsKey(regAddr))
                    {
                        return null;
                    }

                    return m_Registers[regAddr];
                }
            }

            /// <summary>
            /// An empty name gives null; otherwise a single name match.
            /// </summary>
            public Register this[string regName]
            {
                get
                {
                    if (!regName.IsMeaningful())
                    {
                        return null;
                    }

                    return Registers.NamedSingle(regName);
                }
            }
            #endregion Public Property [Indexer]


            #region Instance Method

            /// <summary>
            /// Looks up the variable's expression, substitutes other variables into it, then
            /// evaluates it.
            /// </summary>
            public object TranslateEnvVar(string key)
            {
                string expr = EnvVars[key].ToString();

                InlineFunction.Substitute(ref expr, EnvVars);
                return InlineFunction.Translate(expr, true, null, null);
            }

            /// <summary>
            /// Calls .Value on the converted result, which throws when the conversion gives no
            /// value.
            /// </summary>
            public int TranslateEnvVarToInt32(string key)
            {
                return InlineFunction.ConvertResultToInt32(TranslateEnvVar(key)).Value;
            }

            public double TranslateEnvVarToDouble(string key)
            {
                return InlineFunction.ConvertResultToDouble(TranslateEnvVar(key)).Value;
            }

            /// <summary>
            /// Keyed by the register's address at the time of adding.
            /// </summary>
            public void AddRegister(Register register)
            {
                m_Registers.Add(register.Address, register);
            }

            /// <summary>
            /// A missing address is ignored.
            /// </summary>
            public void RemoveRegister(int registerAddress)
            {
                if (m_Registers.ContainsKey(registerAddress))
                {
                    m_Registers.Remove(registerAddress);
                }
            }

            /// <summary>
            /// Each register is removed by its current address.
            /// </summary>
            public void RemoveRegister(params Register[] registers)
            {
                registers.ForEach(_register => RemoveRegister(_register.Address));
            }

            /// <summary>
            /// Detection has two steps: pick the bus, then find an address on it. The bus chosen by
            /// detectBus is kept even when the address search fails.
            /// </summary>
            public bool Detect(CmodComm cmodcomm)
            {
                if (!detectBus(cmodcomm))
                {
                    return false;
                }

                if (!detect(cmodcomm, Bus))
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Tries a name first, then a number through TryConvertSigned, with no "0x" prefix
            /// added.
            /// </summary>
            public Register LookupRegister(string hint)
            {
                Register register = this[hint];
                if (register != null)
                {
                    return register;
                }

                int regAddr;
                if (!hint.TryConvertSigned(out regAddr))
                {
                    return null;
                }

                return this[regAddr];
            }

            /// <summary>
            /// NOTSET is rejected, and multi selects the multi-register format; WriteMessageFormat
            /// works the same way.
            /// </summary>
            internal string ReadMessageFormat(BusType bus, bool multi)
            {
                if (bus == BusType.NOTSET)
                {
                    throw Exceptions.New<ArgumentException>("bus");
                }

                if (!multi)
                {
                    return m_RdMsgFormats[bus];
                }
                else
                {
                    return m_MultiRdMsgFormats[bus];
                }
            }

            internal string WriteMessageFormat(BusType bus, bool multi)
            {
                if (bus == BusType.NOTSET)
                {
                    throw Exceptions.New<ArgumentException>("bus");
                }

                if (!multi)
                {
                    return m_WrMsgFormats[bus];
                }
                else
                {
                    return m_MultiWrMsgFormats[bus];
                }
            }
            #endregion Instance Method


            #region ANCESTOR | IDeviceElement

            /// <summary>
            /// Connecting probes only if the current bus is not yet probed. Disconnecting forgets
            /// the chosen bus and all probed addresses, so Bus and Address fall back to
            /// configuration. Registers are notified after the slave's own state is updated.
            /// </summary>
            public override void HandleCmodCommConnectionStatusChanged(CmodComm cmodcomm)
            {
                base.HandleCmodCommConnectionStatusChanged(cmodcomm);

                if (cmodcomm.IsConnected)
                {
                    if (!Probed)
                    {
                        Detect(cmodcomm);
                    }
                }
                else
                {
                    m_ProbedBus = BusType.NOTSET;
                    m_ProbedAddresses.Clear();
                }

                m_Registers.Values.HandleCmodCommConnectionStatusChanged(cmodcomm);
            }
            #endregion ANCESTOR | IDeviceElement


            #region ANCESTOR | IDeviceElementAddressable

            /// <summary>
            /// One byte: the low 8 bits of the address.
            /// </summary>
            public override byte[] GetAddressBytes(int address)
            {
                return new byte[] { (byte)address };
            }
            #endregion ANCESTOR | IDeviceElementAddressable


            #region ANCESTOR | IIdentifiable

            /// <summary>
            /// The hash uses the name only; unlike for Register and Bit, no address or path goes
            /// into it.
            /// </summary>
            public override int GetHashCode()
            {
                return Name.GetHashCode();
            }
            #endregion ANCESTOR | IIdentifiable


            #region Private Method

            /// <summary>
            /// Empty bus text selects I2C, and text naming a BusType is used directly. Otherwise,
            /// while connected, the text is evaluated as an inline expression and the result
            /// parsed. Failure leaves NOTSET and returns false.
            /// </summary>
            private bool detectBus(CmodComm cmodcomm)
            {
                if (m_Bus.IsNotMeaningful())
                {
                    m_ProbedBus = DEFAULT_BUS;

                    return true;
                }


                BusType bus;

                if (EnumTool.TryParse<BusType>(m_Bus, out bus))
                {
                    m_ProbedBus = bus;

                    return true;
                }


                if (Online)
                {
                    if (EnumTool.TryParse<BusType>(InlineFunction.Translate(m_Bus, true, null, null), out bus))
                    {
                        m_ProbedBus = bus;

                        return true;
                    }
                }


                m_ProbedBus = BusType.NOTSET;

                return false;
            }

            /// <summary>
            /// For I2C, each configured address is parsed as hex with its lowest bit cleared and
            /// tried once, and the first one I2CExists accepts is recorded; for example, A0 and A1
            /// both become 0xA0 and are probed once. SPI records -1, so the slave counts as probed
            /// with no valid address. Other buses succeed without recording anything, so Probed
            /// stays false.
            /// </summary>
            private bool detect(CmodComm cmodcomm, BusType bus)
            {
                switch (bus)
                {
                    case BusType.I2C:
                        {
                            if (!m_Addresses.ContainsKey(bus))
                            {
                                return false;
                            }

                            foreach (int addr in m_Addresses[bus].Select(_addr => (int)("0x" + _addr).ConvertUnsigned() & -2).Distinct().ToArray())
                            {
                                if (cmodcomm.I2CExists(addr))
                                {
                                    m_ProbedAddresses[bus] = addr;
                                    return true;
                                }
                            }
                        }
                        return false;
                    case BusType.SPI:
                        m_ProbedAddresses[bus] = INVALID_ADDRESS;
                        return true;
                }

                return true;
            }
            #endregion Private Method
        }
    }
}
