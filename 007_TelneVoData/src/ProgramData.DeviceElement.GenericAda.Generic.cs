/*
 * Adds bit-level shape, access rights, reset data and a word-based distance to addressable device
 * elements. Access rights are kept as a string of the letters R, W and C, converted to and from
 * AccessType flags here. Readable, Writeable and Clearable read those flags and are virtual, which
 * lets Bit fall back to its register. Subclasses supply value, width and reset members.
 */
using System;
using System.Linq;
using System.Text;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        public abstract class DeviceElementAccessable<TParent, TSelf> : DeviceElementAddressable<TParent, TSelf>, IBufferrable, IBitwiseOperable, IAccessRightCapable, IResetable
            where TParent : DeviceElement<TParent>, IComparable
            where TSelf : DeviceElementAccessable<TParent, TSelf>
        {
            #region INTERFACE | IBitwiseOperable

            public abstract int WordLength
            {
                get;
            }

            public abstract int BitPerWord
            {
                get;
            }

            public abstract bool HasSignBit
            {
                get;
                protected set;
            }

            public abstract int BitShift
            {
                get;
                protected set;
            }

            public abstract int BitLength
            {
                get;
                protected set;
            }

            public abstract string BitName
            {
                get;
                protected set;
            }

            public abstract int IntValue
            {
                get;
                set;
            }

            public abstract byte[] ByteValue
            {
                get;
                set;
            }
            #endregion INTERFACE | IBitwiseOperable



            #region INTERFACE | IAccessRightCapable

            /// <summary>
            /// True when no R, W or C letter is present, including when the access string is empty
            /// or absent.
            /// </summary>
            protected bool IsAccessTypeNotSet
            {
                get
                {
                    return this.AccessTypes == AccessType.NotSet;
                }
            }

            /// <summary>
            /// Looks only for the uppercase letters, in any order; for example "CR" gives R|C, and
            /// writing that back stores "RC". Other characters are ignored.
            /// </summary>
            public virtual AccessType AccessTypes
            {
                get
                {
                    AccessType accessType = AccessType.NotSet;

                    if (AccessTypeString.IsNotMeaningful())
                    {
                        return accessType;
                    }

                    if (AccessTypeString.Contains("R"))
                    {
                        accessType |= AccessType.R;
                    }

                    if (AccessTypeString.Contains("W"))
                    {
                        accessType |= AccessType.W;
                    }

                    if (AccessTypeString.Contains("C"))
                    {
                        accessType |= AccessType.C;
                    }

                    return accessType;
                }
                // Writes the letters in R, W, C order. NotSet yields an empty string, which Bit
                // turns into removal of its attribute.
                set
                {
                    StringBuilder stringBuilder = new StringBuilder();

                    if (value.HasFlag(AccessType.R))
                    {
                        stringBuilder.Append("R");
                    }

                    if (value.HasFlag(AccessType.W))
                    {
                        stringBuilder.Append("W");
                    }

                    if (value.HasFlag(AccessType.C))
                    {
                        stringBuilder.Append("C");
                    }

                    AccessTypeString = stringBuilder.ToString();
                }
            }

            public virtual string AccessTypeString
            {
                get;
                set;
            }
            #endregion INTERFACE | IAccessRightCapable


            #region Instance Property

            /// <summary>
            /// Bytes per word, rounded up; for example, 12 bits per word gives 2.
            /// </summary>
            public int BytePerWord
            {
                get
                {
                    return this.BitPerWord.DivRoundUp(8);
                }
            }


            #region IAccessRightCapable

            public virtual bool Readable
            {
                get
                {
                    return this.AccessTypes.HasFlag(AccessType.R);
                }
            }

            public virtual bool Writeable
            {
                get
                {
                    return this.AccessTypes.HasFlag(AccessType.W);
                }
            }

            public virtual bool Clearable
            {
                get
                {
                    return this.AccessTypes.HasFlag(AccessType.C);
                }
            }
            #endregion IAccessRightCapable

            
            #region IResetable

            public abstract bool Resetable
            {
                get;
            }

            public abstract int? ResetValue
            {
                get;
            }
            #endregion IResetable



            #region IBitwiseOperable

            /// <summary>
            /// Any nonzero value reads as true. Writing stores 1 or 0, so for a multi-bit field
            /// true sets the value 1, not all of the field's bits.
            /// </summary>
            public bool BoolValue
            {
                get
                {
                    if (this.IntValue == 0)
                    {
                        return false;
                    }

                    return true;
                }
                set
                {
                    this.IntValue = value ? 1 : 0;
                }
            }
            #endregion IBitwiseOperable
            #endregion Instance Property


            #region Instance Method

            /// <summary>
            /// Counts words between two elements of the same parent; for example, registers at 0x10
            /// and 0x14 with a WordLength of 2 are 2 apart. The division truncates toward zero, and
            /// elements with different parents throw.
            /// </summary>
            public int DistanceTo(DeviceElementAccessable<TParent, TSelf> destination)
            {
                if (Parent != destination.Parent)
                {
                    throw Exceptions.New<InvalidOperationException>();
                }

                return (destination.Address - Address) / WordLength;
            }
            #endregion Instance Method
        }
    }
}
