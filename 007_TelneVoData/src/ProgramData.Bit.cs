/*
 * Models a named bit field inside a Register. The field's start position is stored as its Address
 * (through BitShift) and its width as BitLength. Values, overrides, dirty state and device reads
 * and writes are all routed through the owning register and cut down to this field. Access type,
 * tip text, sign bit and resettability live in the bit's own AttrCollection, and an unset access
 * type falls back to the register's rights. Change notification is borrowed from the register: the
 * bit hooks the register's ValueChanged only while it has handlers of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        /// <summary>
        /// The generic parent is Register, so Parent, CompareTo and DistanceTo treat the register
        /// as the container, and bits of one register are ordered by their Address, which is their
        /// start position.
        /// </summary>
        public class Bit : DeviceElementAccessable<Register, Bit>, IRegisterOrBit, IValueOverridable, IDeviceAccessable, IAttributable, IHasRegister, IHasRegisterOrBit<Register>, IBit, IValueDescriptable
        {
            #region Class | Struct

            /// <summary>
            /// Attribute keys recognised in a bit's AttrCollection; of these, only AccessType, Tip,
            /// Resetable and SignBit are read in this class.
            /// </summary>
            public struct AttrKeys
            {
                public const string
                    RegisterAddress = "ADDRESS",
                    RegisterName = "REGISTER",
                    Bit = "BIT",
                    Name = "NAME",
                    Description = "DESCRIPTION",
                    AccessType = "ACCESSTYPE",
                    Resetable = "RESETABLE",
                    ResetType = "RESETTYPE",
                    ResetValue = "RESETVALUE",
                    Type = "TYPE",
                    SignBit = "SIGNBIT",
                    Tip = "TIP",
                    Product = "PRODUCT";
            }
            #endregion Class | Struct


            #region Constant

            public const string AttrListName = "ATTR";
            #endregion Constant


            #region Instance Field

            /// <summary>
            /// Bit-level attributes, kept apart from the register's collection, so a bit's
            /// ACCESSTYPE or RESETABLE never changes the register's.
            /// </summary>
            private AttrCollection m_Attrs = new AttrCollection(AttrListName);
            #endregion Instance Field


            #region Event | Event Property

            /// <summary>
            /// Subscription is lazy: the first handler hooks onParentRegisterValueChanged onto the
            /// register, and removing the last one unhooks it, so a bit nobody listens to leaves no
            /// handler on the register. The null test must come before the add and after the
            /// remove, or the hook would be added twice or left behind.
            /// </summary>
            public event EventHandler ValueChanged
            {
                add
                {
                    if (BitValueChanged == null)
                    {
                        this.Register.ValueChanged += onParentRegisterValueChanged;
                    }

                    BitValueChanged += value;
                }
                remove
                {
                    BitValueChanged -= value;

                    if (BitValueChanged == null)
                    {
                        this.Register.ValueChanged -= onParentRegisterValueChanged;
                    }
                }
            }

            /// <summary>
            /// Holds the handlers added through ValueChanged; whether it is null is what the
            /// accessors use to decide when to hook or unhook the register.
            /// </summary>
            private event EventHandler BitValueChanged;
            #endregion Event | Event Property


            #region Instance Property

            Register IHasRegisterOrBit<Register>.RegisterOrBit
            {
                get
                {
                    return Register;
                }
            }

            protected override Register Parent
            {
                get
                {
                    return Register;
                }
            }
            #endregion Instance Property


            #region Instance Property [Public]

            public object Tag
            {
                get;
                set;
            }

            public Register Register
            {
                get;
                private set;
            }

            /// <summary>
            /// True only when this bit is the register's single bit and the two names begin with
            /// one another (see Register.HasDelegableBit); the register then shows this bit's
            /// descriptions.
            /// </summary>
            public bool IsDelegableBit
            {
                get
                {
                    return Register.HasDelegableBit;
                }
            }
            #endregion  Instance Property [Public]


            #region Instance Property [Visible]

            /// <summary>
            /// Shown as the name followed by the bracketed bit index, in place of the base Name(hex
            /// address) form.
            /// </summary>
            public override string ID
            {
                get
                {
                    return MyString.New(
                        Name,
                        "[",
                        this.GetBitIndexString(),
                        "]");
                }
            }

            /// <summary>
            /// Bits have no visibility of their own; a hidden register hides all its bits.
            /// </summary>
            public override bool Secret
            {
                get
                {
                    return Register.Secret;
                }
            }

            public override string Description
            {
                get;
                set;
            }

            /// <summary>
            /// Long description is the bit's TIP attribute; the register's LongDescription reads it
            /// when this is its delegable bit.
            /// </summary>
            public override string LongDescription
            {
                get
                {
                    return Attrs[AttrKeys.Tip];
                }
                set
                {
                    Attrs.SetValue(AttrKeys.Tip, value);
                }
            }

            public override IEnumerable<Bit> Siblings
            {
                get
                {
                    return this.Register.Bits;
                }
            }
            #endregion Instance Property [Visible]

            #region Instance Property [Private | Internal]

            /// <summary>
            /// Derived from the register's total bit length rather than from this field's own
            /// length, so it sizes a position anywhere in the register.
            /// </summary>
            public override int AddressBitWidth
            {
                get
                {
                    return this.Register.BitLength.MinimumBitsToRepresent() - 1;
                }
            }
            #endregion Instance Property [Private | Internal]


            #region Instance Property [INTERFACE]

            #region IAccessRightCapable

            /// <summary>
            /// An unset access type makes the bit inherit the register's right, while any
            /// ACCESSTYPE of its own, even one without R, decides alone. Register.AccessTypes
            /// already includes the union of its bits' access types, so an inheriting bit can gain
            /// rights given to a sibling bit.
            /// </summary>
            public override bool Readable
            {
                get
                {
                    if (!this.IsAccessTypeNotSet)
                    {
                        return base.Readable;
                    }

                    return this.Register.Readable;
                }
            }

            public override bool Writeable
            {
                get
                {
                    if (!this.IsAccessTypeNotSet)
                    {
                        return base.Writeable;
                    }

                    return this.Register.Writeable;
                }
            }

            public override bool Clearable
            {
                get
                {
                    if (!this.IsAccessTypeNotSet)
                    {
                        return base.Clearable;
                    }

                    return this.Register.Clearable;
                }
            }
            #endregion IAccessRightCapable



            #region IResetable

            /// <summary>
            /// Both must hold: the register is resetable (writeable, with a parsable reset value
            /// and a RESETABLE attribute), and the bit's own RESETABLE parses as true. A missing or
            /// unparsable bit attribute counts as false.
            /// </summary>
            public override bool Resetable
            {
                get
                {
                    return this.Register.Resetable && SyntaxTool.StringToBool(Attrs[AttrKeys.Resetable], false);
                }
            }

            /// <summary>
            /// Cut out of the register's reset value, so a bit stores no reset value of its own;
            /// null when the register has none.
            /// </summary>
            public override int? ResetValue
            {
                get
                {
                    int? resetValue = this.Register.ResetValue;

                    if (!resetValue.HasValue)
                    {
                        return null;
                    }

                    return this.ExtractBitValue(this.Register.ResetValue.Value);
                }
            }
            #endregion IResetable



            #region IBitwiseOperable

            public override bool HasSignBit
            {
                get
                {
                    return SyntaxTool.StringToBool(Attrs[AttrKeys.SignBit], false);
                }
                protected set
                {
                    Attrs.SetValue(AttrKeys.SignBit, SyntaxTool.BoolToString(value));
                }
            }

            public override int BitLength
            {
                get;
                protected set;
            }

            /// <summary>
            /// Shift and Address are one stored value, which is why CompareTo and DistanceTo order
            /// and space bits by position.
            /// </summary>
            public override int BitShift
            {
                get
                {
                    return Address;
                }
                protected set
                {
                    Address = value;
                }
            }

            public override string BitName
            {
                get;
                protected set;
            }

            /// <summary>
            /// Reads extract this field from the register's current user value. Writes rebuild the
            /// whole register value with InsertBitValue over the current one and store it back, so
            /// setting a bit goes through the register's buffer and its change notification.
            /// </summary>
            public override int IntValue
            {
                get
                {
                    return this.ExtractBitValue(Register.IntValue);
                }
                set
                {
                    Register.IntValue = this.InsertBitValue(value, Register.IntValue);
                }
            }

            /// <summary>
            /// Bits expose only integer values; byte access is rejected in both directions.
            /// </summary>
            public override byte[] ByteValue
            {
                get
                {
                    throw Exceptions.New<InvalidOperationException>();
                }
                set
                {
                    throw Exceptions.New<InvalidOperationException>();
                }
            }


            #region IValueOverridable

            /// <summary>
            /// Reports an override only while connected, writeable and with some override bit set
            /// in this field. Setting true passes -1 to OvrMask, which narrows it to this field;
            /// setting false clears only this field's override bits.
            /// </summary>
            public bool IsValueOvr
            {
                get
                {
                    return Register.Online && Writeable && OvrMask != 0;
                }
                set
                {
                    OvrMask = (value ? -1 : 0);
                }
            }

            /// <summary>
            /// The getter shifts the register's override mask down and masks it to this field; the
            /// setter changes only this field's bits inside the register's mask, so other bits'
            /// overrides stay as they are.
            /// </summary>
            public int OvrMask
            {
                get
                {
                    return this.BitMask(this.DeShift(Register.OvrMask));
                }
                set
                {
                    Register.OvrMask = Register.OvrMask.UpdateBits(this, value);
                }
            }

            public int OvrValue
            {
                get
                {
                    return this.BitMask(this.DeShift(Register.OvrValue));
                }
                set
                {
                    Register.OvrValue = Register.OvrValue.UpdateBits(this, value);
                }
            }
            #endregion IValueOverridable



            #region IValueDescriptable

            /// <summary>
            /// Dirty when the register's XOR has any bit set inside this field's shifted mask.
            /// Those are positions where the user and device values differ, positions that are
            /// overridden, or every position while the device value is unknown.
            /// </summary>
            public bool IsValueDirty
            {
                get
                {
                    return (Register.BufferXOR & this.ShiftedBitMask()) != 0;
                }
            }

            /// <summary>
            /// The register's tap, shared by all of its bits.
            /// </summary>
            public Tap ValueChangedEventTap
            {
                get
                {
                    return Register.ValueChangedEventTap;
                }
            }
            #endregion IValueDescriptable
            #endregion Instance Property [INTERFACE]
            #endregion Instance Property


            #region Instance Property [INTERFACE]

            #region IHasAttrs

            public ValueDescriptor ValueDescriptor
            {
                get;
                set;
            }

            public AttrCollection Attrs
            {
                get
                {
                    return m_Attrs;
                }
            }
            #endregion IHasAttrs



            #region IAccessRightCapable

            /// <summary>
            /// An empty or unmeaningful value removes the attribute instead of storing it; this is
            /// how the constructor's AccessType.NotSet ends up as no ACCESSTYPE key.
            /// </summary>
            public override string AccessTypeString
            {
                get
                {
                    return Attrs[AttrKeys.AccessType];
                }
                set
                {
                    if (value.IsNotMeaningful())
                    {
                        Attrs.RemoveKey(AttrKeys.AccessType);
                    }
                    else
                    {
                        Attrs.SetValue(AttrKeys.AccessType, value);
                    }
                }
            }
            #endregion IAccessRightCapable

            #region IBitwiseOperable

            /// <summary>
            /// For a bit, a word is the whole field: WordLength equals BitLength and BitPerWord is
            /// 1, so DistanceTo between bits counts in units of this field's width.
            /// </summary>
            public override int WordLength
            {
                get
                {
                    return BitLength;
                }
            }

            public override int BitPerWord
            {
                get
                {
                    return 1;
                }
            }
            #endregion IBitwiseOperable
            #endregion Instance Property [INTERFACE]


            #region Instance Constructor

            /// <summary>
            /// Setting AccessTypes to NotSet builds an empty string, which removes any ACCESSTYPE
            /// attribute. The constructor does not add the bit to the register; Register.AddBit
            /// does that.
            /// </summary>
            public Bit(Register register, int position, int length, string name = "")
            {
                Register = register;
                BitShift = position;
                BitLength = length;
                Name = name;
                AccessTypes = AccessType.NotSet;
                Description = string.Empty;
            }
            #endregion Instance Constructor


            #region Instance Method

            /// <summary>
            /// A bit position is encoded as one byte; the cast keeps only its low 8 bits.
            /// </summary>
            public override byte[] GetAddressBytes(int address)
            {
                return new byte[] { (byte)address };
            }
            #endregion Instance Method


            #region ANCESTOR | IIdentifiable

            /// <summary>
            /// The hash comes from the slave/register/bit path string, so it changes if any of
            /// those names change.
            /// </summary>
            public override int GetHashCode()
            {
                return MyString.New(Register.Slave.Name, "/", Register.ID, "/", ID).GetHashCode();
            }
            #endregion ANCESTOR | IIdentifiable


            #region INTERFACE | IDeviceAccessable

            /// <summary>
            /// Reads from the device through the register, limited to this field's shifted mask.
            /// </summary>
            public void ReadDev()
            {
                Register.MaskedReadDev(this.ShiftedBitMask());
            }
            #endregion INTERFACE | IDeviceAccessable


            #region INTERFACE | IFindable

            /// <summary>
            /// The value is masked to the field width and shifted into place, and the shifted field
            /// mask tells the register-level write which bits to touch.
            /// </summary>
            public void WriteDev(int value)
            {
                int sv32 = this.Shift(this.BitMask(value));
                int sMask = this.ShiftedBitMask();

                Register.MaskedWriteDev(sv32, sMask);
            }

            public void WriteDev()
            {
                WriteDev(IntValue);
            }

            /// <summary>
            /// Resetable implies that the register has a reset value, and then Bit.ResetValue is
            /// non-null, so the .Value below is present.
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


            #region INTERFACE | IValueDescriptable

            /// <summary>
            /// Both delegate to the register, whose notification state all of its bits share.
            /// </summary>
            public void DiscardPendingValueChanged()
            {
                Register.DiscardPendingValueChanged();
            }

            public void NotifyValueChanged()
            {
                Register.NotifyValueChanged();
            }
            #endregion INTERFACE | IValueDescriptable


            #region Event Handler

            /// <summary>
            /// Re-raises the register's change with the bit as sender. It fires for any change in
            /// the register, not only changes in this field.
            /// </summary>
            private void onParentRegisterValueChanged(object sender, EventArgs e)
            {
                BitValueChanged.SafeInvoke(this);
            }
            #endregion Event Handler
        }
    }
}
