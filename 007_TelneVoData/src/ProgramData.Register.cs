/*
 * Models one register of a Slave: its address, its attributes, the bit fields it holds, and a
 * private Buffer. The buffer keeps the user's value, the last known device value, and an override
 * mask and value. Bits are stored sorted by start position and can be found by name or by any
 * position they cover. Access rights, descriptions and visibility combine the register's
 * attributes with its bits'. IntValue and ByteValue read the buffer with the override applied,
 * BufferXOR says which bits still differ from the device, and buffer changes are raised as
 * ValueChanged, which bits also use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        /// <summary>
        /// The parent is the Slave, so registers compare by slave and then by address, and Siblings
        /// are the slave's registers.
        /// </summary>
        public class Register : DeviceElementAccessable<Slave, Register>, IHasChildren<Bit>, IHasChildren, IRegister, IRegisterOrBit, IValueOverridable, IDeviceAccessable, IAttributable, IHasBitCollection
        {
            #region Class | Struct

            /// <summary>
            /// Attribute keys for the register's AttrCollection. INTERFACE, LOCATION, BLOCK, TYPE,
            /// ACCESSTYPE, RESETTYPE, FAKECLEAR, FUNCTION, RESETABLE, RESETVALUE and INVISIBLE are
            /// read in this class.
            /// </summary>
            public struct AttrKeys
            {
                public const string
                    AccessType = "ACCESSTYPE",
                    Address = "ADDRESS",
                    Bit = "BIT",
                    Block = "BLOCK",
                    Function = "FUNCTION",
                    Interface = "INTERFACE",
                    Invisible = "INVISIBLE",
                    Location = "LOCATION",
                    Name = "NAME",
                    Resetable = "RESETABLE",
                    ResetType = "RESETTYPE",
                    ResetValue = "RESETVALUE",
                    Type = "TYPE",
                    Product = "PRODUCT",
                    FakeClear = "FAKECLEAR";
            }
            #endregion Class | Struct


            #region Event

            /// <summary>
            /// Handlers for the register's ValueChanged. notifyBufferChanged raises it when the
            /// buffer reports a change or NotifyValueChanged is called.
            /// </summary>
            private event EventHandler m_BufferChanged;
            #endregion Event


            #region Constant

            /// <summary>
            /// LOCATION and BLOCK fall back to the text "NULL" when their attribute is absent.
            /// </summary>
            public const string
                AttrListName = "ATTR",
                DefaultLocation = "NULL",
                DefaultBlock = "NULL";
            #endregion Constant


            #region Instance Field

            /// <summary>
            /// Keyed by each bit's start index, so AddBit throws ArgumentException for a second bit
            /// with the same start, and Bits enumerates in ascending position.
            /// </summary>
            private SortedList<int, Bit> m_Bits = new SortedList<int, Bit>();
            private AttrCollection m_Attrs = new AttrCollection(AttrListName);
            /// <summary>
            /// Created by initializeBuffer at the end of the constructor; all buffer-backed
            /// properties go through it.
            /// </summary>
            private Buffer m_Buffer;
            #endregion Instance Field


            #region Event Property

            private event EventHandler BufferChanged
            {
                add
                {
                    m_BufferChanged += value;
                }
                remove
                {
                    m_BufferChanged -= value;
                }
            }
            #endregion Event Property


            #region Instance Property


            #region IXXX...

            /// <summary>
            /// A register's children are its bits, in ascending position.
            /// </summary>
            IEnumerable<Bit> IHasChildren<Bit>.Children
            {
                get
                {
                    return Bits;
                }
            }

            int IHasChildren.NumberOfChildren
            {
                get
                {
                    return Bits.Count();
                }
            }
            #endregion IXXX...
            #endregion Instance Property


            #region Public  Property

            public object Tag
            {
                get;
                set;
            }

            /// <summary>
            /// An INTERFACE attribute overrides the slave's bus and must parse as a BusType name.
            /// Setting NOTSET removes the attribute, so the slave's bus applies again.
            /// </summary>
            public BusType Bus
            {
                get
                {
                    if (Attrs[AttrKeys.Interface].IsMeaningful())
                    {
                        return EnumTool.Parse<BusType>(Attrs[AttrKeys.Interface]);
                    }

                    return Slave.Bus;
                }
                set
                {
                    if (value == BusType.NOTSET)
                    {
                        Attrs.RemoveKey(AttrKeys.Interface);
                    }
                    else
                    {
                        Attrs.SetValue(AttrKeys.Interface, value.ToString());
                    }
                }
            }

            public IEnumerable<Bit> Bits
            {
                get
                {
                    return m_Bits.Values;
                }
            }

            /// <summary>
            /// Start indices of the bits, in ascending order.
            /// </summary>
            public IList<int> BitPositions
            {
                get
                {
                    return m_Bits.Keys;
                }
            }

            /// <summary>
            /// Only a register with exactly one bit can delegate, and the names must begin with one
            /// another in either direction, compared case-insensitively.
            /// </summary>
            public bool HasDelegableBit
            {
                get
                {
                    if (m_Bits.Count != 1)
                    {
                        return false;
                    }

                    return Name.InsensitivelyPrefixed(m_Bits.Values[0].Name) || m_Bits.Values[0].Name.InsensitivelyPrefixed(Name);
                }
            }

            /// <summary>
            /// Null unless HasDelegableBit holds.
            /// </summary>
            public Bit DelegableBit
            {
                get
                {
                    if (!HasDelegableBit)
                    {
                        return null;
                    }

                    return m_Bits.Values[0];
                }
            }
            #endregion Public Property


            #region Public | Internal Property

            public Slave Slave
            {
                get;
                private set;
            }
            #endregion Public | Internal Property



            #region Private | Internal Property

            /// <summary>
            /// Only a missing key gives DefaultLocation; a present but empty value is returned as
            /// stored. Block behaves the same way.
            /// </summary>
            public string Location
            {
                get
                {
                    if (!Attrs.ContainsKey(AttrKeys.Location))
                    {
                        return DefaultLocation;
                    }

                    return Attrs[AttrKeys.Location];
                }
                set
                {
                    Attrs.SetValue(AttrKeys.Location, value);
                }
            }

            public string Block
            {
                get
                {
                    if (!Attrs.ContainsKey(AttrKeys.Block))
                    {
                        return DefaultBlock;
                    }

                    return Attrs[AttrKeys.Block];
                }
                set
                {
                    Attrs.SetValue(AttrKeys.Block, value);
                }
            }

            /// <summary>
            /// Stored in uppercase; assigning null stores an empty string.
            /// </summary>
            public string Type
            {
                get
                {
                    return Attrs[AttrKeys.Type];
                }
                set
                {
                    Attrs.SetValue(AttrKeys.Type, (value ?? "").ToUpperInvariant());
                }
            }
            #endregion Private | Internal Property


            #region Private | Internal Property

            /// <summary>
            /// Union of the register's own access letters and every bit's; for example, a register
            /// marked R with one bit marked W reports R|W. With no bits, only the register's own
            /// letters count.
            /// </summary>
            public override AccessType AccessTypes
            {
                get
                {
                    if (Bits.NullOrEmpty())
                    {
                        return base.AccessTypes;
                    }

                    return base.AccessTypes | Bits
                        .Select(_bit => _bit.AccessTypes)
                        .Aggregate((_acc, _next) => _acc | _next);
                }
                set
                {
                    base.AccessTypes = value;
                }
            }

            /// <summary>
            /// Unlike Bit, an empty string is stored as is rather than removing the key.
            /// </summary>
            public override string AccessTypeString
            {
                get
                {
                    return Attrs[AttrKeys.AccessType];
                }
                set
                {
                    Attrs.SetValue(AttrKeys.AccessType, value);
                }
            }

            public string ResetType
            {
                get
                {
                    return Attrs[AttrKeys.ResetType];
                }
                set
                {
                    Attrs.SetValue(AttrKeys.ResetType, value);
                }
            }

            public string FakeClear
            {
                get
                {
                    return Attrs[AttrKeys.FakeClear];
                }
                set
                {
                    Attrs.SetValue(AttrKeys.FakeClear, value);
                }
            }

            public string Function
            {
                get
                {
                    return Attrs[AttrKeys.Function];
                }
                set
                {
                    Attrs.SetValue(AttrKeys.Function, value);
                }
            }
            #endregion Private | Internal Property



            #region Private | Internal Property

            /// <summary>
            /// Restricted to the mask built from the visible bits, so differences outside those
            /// positions don't make the register dirty.
            /// </summary>
            public bool IsValueDirty
            {
                get
                {
                    return (BufferXOR & Bits.Visible().BitMask()) != 0;
                }
            }

            public Tap ValueChangedEventTap
            {
                get
                {
                    return BufferChangedEventTap;
                }
            }
            #endregion Private | Internal Property


            #region Public Property [Indexer]

            /// <summary>
            /// Finds the bit whose range covers the position, not only one that starts there; for
            /// example, a two-bit field at 4..5 answers for 5.
            /// </summary>
            public Bit this[int bitPosition]
            {
                get
                {
                    return Bits.SingleOrDefault(_bit => bitPosition.InRange(_bit.StartBitIndex(), _bit.EndBitIndex()));
                }
            }

            public Bit this[string bitName]
            {
                get
                {
                    return Bits.NamedSingle(bitName);
                }
            }
            #endregion Public Property [Indexer]


            #region Private | Internal Property

            private Tap BufferChangedEventTap
            {
                get
                {
                    return m_Buffer.ValueChangedEventTap;
                }
            }

            private int BufferOvrMask
            {
                get
                {
                    return m_Buffer.OvrMask;
                }
                set
                {
                    m_Buffer.OvrMask = value;
                }
            }

            private int BufferOvrValue
            {
                get
                {
                    return m_Buffer.OvrValue;
                }
                set
                {
                    m_Buffer.OvrValue = value;
                }
            }


            /// <summary>
            /// On read, the user value with the buffer's override applied. On write, the raw value
            /// is stored masked to the register width, and the write time is stamped.
            /// </summary>
            public int UsrBufferIntValue
            {
                get
                {
                    return m_Buffer.UsrIntValue;
                }
                set
                {
                    m_Buffer.UsrIntValue = value;
                }
            }

            public byte[] UsrBufferByteValue
            {
                get
                {
                    return m_Buffer.UsrBytesValue;
                }
                set
                {
                    m_Buffer.UsrBytesValue = value;
                }
            }


            /// <summary>
            /// Mask of positions where the user value and the device value differ, plus overridden
            /// positions. The internal setter records which bits still differ after device access;
            /// see Buffer.XOR.
            /// </summary>
            public int BufferXOR
            {
                get
                {
                    return m_Buffer.XOR;
                }
                internal set
                {
                    m_Buffer.XOR = value;
                }
            }

            public DateTime BufferWriteTimeStamp
            {
                get
                {
                    return m_Buffer.WriteTimeStamp;
                }
            }

            /// <summary>
            /// True only while connected and if the user value was last set no earlier than the
            /// connection time stamp.
            /// </summary>
            public bool IsBufferWrittenAfterConnection
            {
                get
                {
                    return m_Buffer.IsWrittenAfterOnline;
                }
            }
            #endregion Private | Internal Property


            #region Instance Constructor

            /// <summary>
            /// Slave, Name, Address and attributes must be in place before initializeBuffer runs.
            /// The buffer reads ResetValue from the attributes, and the bit mask from the slave's
            /// word settings, when it seeds its value.
            /// </summary>
            public Register(
                Slave slave,
                string name,
                int address,
                AttrCollection attrs = null)
            {
                Slave = slave;
                Name = name;
                Address = address;

                if (attrs != null)
                {
                    Attrs.SetValues(attrs);
                }

                initializeBuffer();
            }
            #endregion Instance Constructor


            #region Instance Method

            /// <summary>
            /// Subscribes so that buffer changes reach the register's ValueChanged handlers.
            /// </summary>
            private void initializeBuffer()
            {
                m_Buffer = new Buffer(this);

                m_Buffer.ValueChanged += onBufferValueChanged;
            }

            public void AddBit(Bit bit)
            {
                m_Bits.Add(bit.StartBitIndex(), bit);
            }

            /// <summary>
            /// Removes by start index only. A position inside a field but not at its start removes
            /// nothing, and a missing index is ignored.
            /// </summary>
            public void RemoveBit(int bitPosition)
            {
                if (m_Bits.ContainsKey(bitPosition))
                {
                    m_Bits.Remove(bitPosition);
                }
            }

            /// <summary>
            /// Each bit is removed by its start index.
            /// </summary>
            public void RemoveBit(params Bit[] bits)
            {
                bits.ForEach(_bit => RemoveBit(_bit.StartBitIndex()));
            }

            /// <summary>
            /// Tries the hint as a bit name first, then as a number, which is looked up as any
            /// covered position.
            /// </summary>
            public Bit LookupBit(string hint)
            {
                Bit bit = this[hint];
                if (bit != null)
                {
                    return bit;
                }

                int bitPosition;
                if (!hint.TryConvertSigned(out bitPosition))
                {
                    return null;
                }

                return this[bitPosition];
            }

            /// <summary>
            /// The attribute key is the bus name followed by RDMSG, for example I2CRDMSG. A present
            /// but empty value counts as absent, and NOTSET is rejected because it has no key.
            /// </summary>
            public bool HasReadMessageFormat(BusType bus)
            {
                if (bus == BusType.NOTSET)
                {
                    throw Exceptions.New<ArgumentException>("bus");
                }

                string key = string.Concat(bus.ToString(), "RDMSG");

                return Attrs.ContainsKey(key) && Attrs[key].IsMeaningful();
            }

            /// <summary>
            /// Falls back to the slave's single-register read format when this register has none of
            /// its own.
            /// </summary>
            public string ReadMessageFormat(BusType bus)
            {
                if (!HasReadMessageFormat(bus))
                {
                    return Slave.ReadMessageFormat(bus, false);
                }

                string key = string.Concat(bus.ToString(), "RDMSG");

                return Attrs[key];
            }

            public bool HasWriteMessageFormat(BusType bus)
            {
                if (bus == BusType.NOTSET)
                {
                    throw Exceptions.New<ArgumentException>("bus");
                }

                string key = string.Concat(bus.ToString(), "WRMSG");

                return Attrs.ContainsKey(key) && Attrs[key].IsMeaningful();
            }

            /// <summary>
            /// Same fallback for writes, with the bus name followed by WRMSG as the key.
            /// </summary>
            public string WriteMessageFormat(BusType bus)
            {
                if (!HasWriteMessageFormat(bus))
                {
                    return Slave.WriteMessageFormat(bus, false);
                }

                string key = string.Concat(bus.ToString(), "WRMSG");

                return Attrs[key];
            }
            #endregion Instance Method


            #region Event Handler

            private void onBufferValueChanged(object sender, EventArgs e)
            {
                notifyBufferChanged();
            }
            #endregion Event Handler


            #region Event Method

            private void suspendBufferChangedEvent()
            {
                m_Buffer.ValueChangedEventTap.Suspend();
            }

            private void resumeBufferChangedEvent()
            {
                m_Buffer.ValueChangedEventTap.Resume();
            }

            private void discardPendingBufferChanged()
            {
                m_Buffer.DiscardPendingValueChanged();
            }

            private void notifyBufferChanged()
            {
                m_BufferChanged.SafeInvoke(this);
            }
            #endregion Event Method


            #region INTERFACE | IHasAttrs

            public AttrCollection Attrs
            {
                get
                {
                    return m_Attrs;
                }
            }
            #endregion INTERFACE | IHasAttrs


            #region INTERFACE | IValueDescriptable

            /// <summary>
            /// Handlers go straight into m_BufferChanged; there is no lazy wiring here, because the
            /// buffer is subscribed once at construction.
            /// </summary>
            public event EventHandler ValueChanged
                {
                    add
                    {
                        this.BufferChanged += value;
                    }
                    remove
                    {
                        this.BufferChanged -= value;
                    }
                }
            #endregion INTERFACE | IValueDescriptable


            #region INTERFACE | IBufferrable

            public void DiscardPendingValueChanged()
            {
                discardPendingBufferChanged();
            }

            public void NotifyValueChanged()
            {
                notifyBufferChanged();
            }
            #endregion INTERFACE | IBufferrable


            #region INTERFACE | IDeviceAccessable

            /// <summary>
            /// Whole-register read through the masked device helper with no mask argument;
            /// WriteDev(int) does the same for writes.
            /// </summary>
            public void ReadDev()
            {
                this.MaskedReadDev();
            }
            #endregion INTERFACE | IDeviceAccessable


            #region INTERFACE | IFindable

            public void WriteDev(int value)
            {
                this.MaskedWriteDev(value);
            }

            public void WriteDev()
            {
                WriteDev(IntValue);
            }

            /// <summary>
            /// Resetable already requires a parsable reset value, so ResetValue.Value is present
            /// here.
            /// </summary>
            public void ResetDev()
            {
                if (!Resetable)
                {
                    throw Exceptions.New<IOException>(
                        @"""{0}"" is not resetable.",
                        FullID);
                }

                WriteDev(ResetValue.Value);
            }
            #endregion INTERFACE | IFindable


            #region INTERFACE | IBitwiseOperable

            /// <summary>
            /// The slave's registers, in address order.
            /// </summary>
            public override IEnumerable<Register> Siblings
            {
                get
                {
                    return this.Slave.Registers;
                }
            }
            #endregion INTERFACE | IBitwiseOperable


            #region INTERFACE | IBitwiseOperable



            #region IBitwiseOperable

            protected override Slave Parent
            {
                get
                {
                    return Slave;
                }
            }

            /// <summary>
            /// Register addresses use the slave's configured address width.
            /// </summary>
            public override int AddressBitWidth
            {
                get
                {
                    return Slave.RegisterAddressBitWidth;
                }
            }

            /// <summary>
            /// A register has no sign bit, no shift and no bit name, and these setters reject any
            /// assignment.
            /// </summary>
            public override bool HasSignBit
            {
                get
                {
                    return false;
                }
                protected set
                {
                    throw Exceptions.New<InvalidOperationException>();
                }
            }

            public override int BitShift
            {
                get
                {
                    return 0;
                }
                protected set
                {
                    throw Exceptions.New<InvalidOperationException>();
                }
            }

            public override string BitName
            {
                get
                {
                    return "null";
                }
                protected set
                {
                    throw Exceptions.New<InvalidOperationException>();
                }
            }

            /// <summary>
            /// Total data width from the slave's settings; for example, two 8-bit words give 16.
            /// </summary>
            public override int BitLength
            {
                get
                {
                    return WordLength * BitPerWord;
                }
                protected set
                {
                    throw Exceptions.New<InvalidOperationException>();
                }
            }

            /// <summary>
            /// Reads the buffered user value with any override applied. Writes go to the buffer,
            /// which masks them to the register width and stamps the write time.
            /// </summary>
            public override int IntValue
            {
                get
                {
                    return UsrBufferIntValue;
                }
                set
                {
                    UsrBufferIntValue = value;
                }
            }

            public override byte[] ByteValue
            {
                get
                {
                    return UsrBufferByteValue;
                }
                set
                {
                    UsrBufferByteValue = value;
                }
            }
            #endregion IBitwiseOperable


            #region IValueOverridable

            /// <summary>
            /// Setting true stores -1, which the buffer masks to all register bits; setting false
            /// clears every override bit, including those set through bits.
            /// </summary>
            public bool IsValueOvr
            {
                get
                {
                    return Online && Writeable && OvrMask != 0;
                }
                set
                {
                    OvrMask = (value ? -1 : 0);
                }
            }

            public int OvrMask
            {
                get
                {
                    return BufferOvrMask;
                }
                set
                {
                    BufferOvrMask = value;
                }
            }

            public int OvrValue
            {
                get
                {
                    return BufferOvrValue;
                }
                set
                {
                    BufferOvrValue = value;
                }
            }
            #endregion IValueOverridable
            #endregion INTERFACE | IBitwiseOperable


            #region INTERFACE | IResetable

            /// <summary>
            /// Requires write access, a reset value that parses, and a RESETABLE attribute with any
            /// meaningful text. Unlike in Bit, the text is not parsed as a boolean.
            /// </summary>
            public override bool Resetable
            {
                get
                {
                    if (Writeable)
                    {
                        if (ResetValue.HasValue)
                        {
                            return Attrs[AttrKeys.Resetable].IsMeaningful();
                        }
                    }

                    return false;
                }
            }

            /// <summary>
            /// A missing key gives null. Text that doesn't parse is removed from the attributes, so
            /// this getter can change them, and later reads return null without parsing.
            /// </summary>
            public override int? ResetValue
            {
                get
                {
                    if (!Attrs.ContainsKey(AttrKeys.ResetValue))
                    {
                        return null;
                    }

                    int resetValue;

                    if (!Attrs[AttrKeys.ResetValue].TryConvertSigned(out resetValue))
                    {
                        Attrs.RemoveKey(AttrKeys.ResetValue);
                        return null;
                    }

                    return resetValue;
                }
            }
            #endregion INTERFACE | IResetable


            #region ANCESTOR | IDeviceElement

            /// <summary>
            /// Reached from the slave's handler after the slave has updated its own probe state;
            /// the change is then passed on to the bits.
            /// </summary>
            public override void HandleCmodCommConnectionStatusChanged(CmodComm cmodcomm)
            {
                base.HandleCmodCommConnectionStatusChanged(cmodcomm);

                if (!cmodcomm.IsConnected)
                {
                    BufferXOR = -1;
                }

                Bits.HandleCmodCommConnectionStatusChanged(cmodcomm);
            }


            #region IDeviceElement | ITipTextable

            /// <summary>
            /// Descriptions come only from a delegable bit and are null otherwise; assigning
            /// throws.
            /// </summary>
            public override string Description
            {
                get
                {
                    if (!HasDelegableBit)
                    {
                        return null;
                    }

                    return DelegableBit.Description;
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
                    if (!HasDelegableBit)
                    {
                        return null;
                    }

                    return DelegableBit.LongDescription;
                }
                set
                {
                    throw Exceptions.New<NotImplementedException>();
                }
            }
            #endregion IDeviceElement | ITipTextable



            #region IDeviceElement | IHideable

            /// <summary>
            /// Hidden when INVISIBLE has any meaningful value; bits inherit this.
            /// </summary>
            public override bool Secret
            {
                get
                {
                    return Attrs[AttrKeys.Invisible].IsMeaningful();
                }
            }
            #endregion IDeviceElement | IHideable
            #endregion ANCESTOR | IDeviceElement


            #region ANCESTOR | IDeviceElementAddressable

            /// <summary>
            /// Address encoding is delegated to the slave.
            /// </summary>
            public override byte[] GetAddressBytes(int address)
            {
                return Slave.GetRegisterAddressBytes(address);
            }
            #endregion ANCESTOR | IDeviceElementAddressable


            #region ANCESTOR | IDeviceElementAccessable

            /// <summary>
            /// Words per register and bits per word both come from the slave and are shared by all
            /// of its registers.
            /// </summary>
            public override int WordLength
            {
                get
                {
                    return Slave.RegisterDataWordLength;
                }
            }

            public override int BitPerWord
            {
                get
                {
                    return Slave.WordBitWidth;
                }
            }
            #endregion ANCESTOR | IDeviceElementAccessable



            #region ANCESTOR | IIdentifiable

            /// <summary>
            /// Hash from the slave name and this register's ID.
            /// </summary>
            public override int GetHashCode()
            {
                return MyString.New(Slave.Name, "/", ID).GetHashCode();
            }
            #endregion ANCESTOR | IIdentifiable


            #region Class

            /// <summary>
            /// Per-register value store. The user value, override mask and override value are
            /// observable properties in an ObservableContainer, whose PropertyChanged
            /// onPropertyChanged turns into ValueChanged. The device value is a plain nullable
            /// field, with null meaning unknown. XOR is computed from these values rather than
            /// stored.
            /// </summary>
            private class Buffer : INotifyValueChanged
            {
                #region Event

                public event EventHandler ValueChanged;
                #endregion Event


                #region Instance Field

                /// <summary>
                /// Last device value, or null when unknown; the XOR setter rewrites it.
                /// </summary>
                private int? m_DevValue;
                private ObservableContainer m_ObservableContainer = new ObservableContainer(null, null, true);
                #endregion Instance Field


                #region INTERFACE | INotifyValueChanged

                bool INotifyValueChanged.IsValueDirty
                {
                    get
                    {
                        return m_ObservableContainer.IsPropertyChangedPended;
                    }
                }
                #endregion INTERFACE | INotifyValueChanged


                #region Private | Internal Property

                /// <summary>
                /// Raw user value, without the override. Each assignment stamps WriteTimeStamp and
                /// stores the value masked to the register width; for example, 0x1FF written to an
                /// 8-bit register keeps 0xFF.
                /// </summary>
                private int UsrValue
                {
                    get
                    {
                        return m_ObservableContainer.GetObservable(() => UsrValue);
                    }
                    set
                    {
                        WriteTimeStamp = DateTime.Now;
                        m_ObservableContainer.SetObservable(() => UsrValue, value & BitMask);
                    }
                }


                /// <summary>
                /// The 8-byte and 255 fallbacks apply only when there is no register; the
                /// constructor sets Register before anything reads these.
                /// </summary>
                private int ByteLength
                {
                    get
                    {
                        if (Register != null)
                        {
                            return Register.ByteLength();
                        }
                        return 8;
                    }
                }

                private int BitMask
                {
                    get
                    {
                        if (Register != null)
                        {
                            return Register.BitMask();
                        }
                        return 255;
                    }
                }

                private string BitName
                {
                    get
                    {
                        return "null";
                    }
                }
                

                /// <summary>
                /// Override mask and value are masked to the register width, like the user value.
                /// </summary>
                public int OvrMask
                {
                    get
                    {
                        return m_ObservableContainer.GetObservable(() => OvrMask);
                    }
                    set
                    {
                        m_ObservableContainer.SetObservable(() => OvrMask, value & BitMask);
                    }
                }

                public int OvrValue
                {
                    get
                    {
                        return m_ObservableContainer.GetObservable(() => OvrValue);
                    }
                    set
                    {
                        m_ObservableContainer.SetObservable(() => OvrValue, value & BitMask);
                    }
                }


                /// <summary>
                /// The override is applied on each read, through UpdateBits with OvrMask and
                /// OvrValue; reading leaves the stored raw value untouched.
                /// </summary>
                public int UsrIntValue
                {
                    get
                    {
                        return UsrValue.UpdateBits(OvrMask, OvrValue);
                    }
                    set
                    {
                        UsrValue = value;
                    }
                }

                /// <summary>
                /// The byte form goes through the slave's data conversion in both directions.
                /// </summary>
                public byte[] UsrBytesValue
                {
                    get
                    {
                        return getRegisterBytes(UsrIntValue);
                    }
                    set
                    {
                        UsrIntValue = getRegisterInt32(value);
                    }
                }


                public int? DevIntValue
                {
                    get
                    {
                        return m_DevValue;
                    }
                    private set
                    {
                        m_DevValue = value;
                    }
                }

                /// <summary>
                /// Null while the device value is unknown.
                /// </summary>
                public byte[] DevBytesValue
                {
                    get
                    {
                        if (!DevIntValue.HasValue)
                        {
                            return null;
                        }

                        return getRegisterBytes(DevIntValue.Value);
                    }
                    private set
                    {
                        if (value != null)
                        {
                            DevIntValue = getRegisterInt32(value);
                        }
                        else
                        {
                            DevIntValue = null;
                        }
                    }
                }
                

                /// <summary>
                /// Offline or with no known device value, all register bits count as differing.
                /// Otherwise the result is the differing bits plus the overridden bits; for
                /// example, mask 0xFF, user 0x5A, device 0x58 and override mask 0x01 give (0x02 |
                /// 0x01) = 0x03.
                /// </summary>
                public int XOR
                {
                    get
                    {
                        if (!Online)
                        {
                            return BitMask;
                        }

                        if (DevIntValue == null)
                        {
                            return BitMask;
                        }

                        return (UsrIntValue ^ DevIntValue.Value | OvrMask) & BitMask;
                    }
                    // Sets which bits count as differing by rewriting the device value. Ignored
                    // while offline. Overridden bits are always added back in, and a result equal
                    // to the current XOR returns without notifying.
                    set
                    {
                        if (!Online)
                        {
                            return;
                        }


                        int newValue = (value | OvrMask) & BitMask;

                        if (newValue == XOR)
                        {
                            return;
                        }

                        // No differences: the device value becomes the user value.
                        if (newValue == 0)
                        {
                            DevIntValue = UsrIntValue;
                        }
                        else if (newValue == BitMask)
                        {
                            // All bits differ: stored as an unknown device value, which the getter
                            // also reports as the full mask.
                            DevIntValue = null;
                        }
                        else
                        {
                            // Otherwise the device value is the user value with the requested bits
                            // flipped (user XOR newValue), so the getter returns newValue again;
                            // for example, user 0x0F and newValue 0x03 store 0x0C.
                            DevIntValue = (
                                UsrIntValue & (~(newValue)) |
                                (~UsrIntValue & newValue)
                                );
                        }


                        // Raised by hand because the device value is a plain field, not an
                        // observable property.
                        m_ObservableContainer.NotifyPropertyChanged();
                    }
                }


                /// <summary>
                /// Connected, and attached to a register.
                /// </summary>
                public bool Online
                {
                    get
                    {
                        return Register != null && Register.Online;
                    }
                }

                public bool IsWrittenAfterOnline
                {
                    get
                    {
                        return Online && WriteTimeStamp >= Register.OnlineTimeStamp;
                    }
                }

                public DateTime WriteTimeStamp
                {
                    get;
                    private set;
                }

                public Register Register
                {
                    get;
                    private set;
                }

                public Tap ValueChangedEventTap
                {
                    get
                    {
                        return m_ObservableContainer.PropertyChangedEventTap;
                    }
                }
                #endregion Private | Internal Property


                #region Instance Constructor

                /// <summary>
                /// WriteTimeStamp starts at MinValue, but the UsrIntValue assignment below stamps
                /// it with the construction time. The seed is the register's reset value, or 0
                /// without one. PropertyChanged is subscribed last, so onPropertyChanged doesn't
                /// handle the seeding.
                /// </summary>
                public Buffer(Register register)
                {
                    WriteTimeStamp = DateTime.MinValue;

                    Register = register;

                    UsrIntValue = Register.ResetValue.SafeCast(0);

                    m_ObservableContainer.PropertyChanged += onPropertyChanged;
                }
                #endregion Instance Constructor


                #region Instance Method

                public void DiscardPendingValueChanged()
                {
                    m_ObservableContainer.DiscardPendingPropertyChanged();
                }

                public void NotifyValueChanged()
                {
                    m_ObservableContainer.NotifyPropertyChanged();
                }

                /// <summary>
                /// Resizes the given bytes to the register's byte length with the slave's
                /// converter.
                /// </summary>
                private byte[] getRegisterBytes(IEnumerable<byte> value)
                {
                    return Register.Slave.BitConverter.Resize(value, ByteLength).ToArray();
                }

                private int getRegisterInt32(IEnumerable<byte> value)
                {
                    return Register.Slave.DevToInt32(value);
                }

                /// <summary>
                /// Converts the integer to bytes with the slave's data conversion.
                /// </summary>
                private byte[] getRegisterBytes(int value)
                {
                    return Register.Slave.GetRegisterDataBytes(value);
                }
                #endregion Instance Method


                #region Event Handler

                /// <summary>
                /// An override change writes UsrValue with the override applied through UpdateBits,
                /// and that assignment reports a UsrValue change of its own. Either kind of change
                /// raises ValueChanged, with the buffer as sender.
                /// </summary>
                private void onPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
                {
                    IEnumerable<string> properties = e.PropertyNames();
                    bool notifyEvent = false;

                    if (m_ObservableContainer.CheckPropertyChanged(properties, () => OvrMask) || m_ObservableContainer.CheckPropertyChanged(properties, () => OvrValue))
                    {
                        UsrValue = UsrValue.UpdateBits(OvrMask, OvrValue);
                        notifyEvent = true;
                    }

                    if (m_ObservableContainer.CheckPropertyChanged(properties, () => UsrValue))
                    {
                        notifyEvent = true;
                    }

                    if (notifyEvent)
                    {
                        ValueChanged.SafeInvoke(this);
                    }
                }
                #endregion Event Handler
            }
            #endregion Class
        }
    }
}
