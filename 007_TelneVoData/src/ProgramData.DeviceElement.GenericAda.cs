/*
 * Gives device elements an integer address and a parent, and builds identifiers and names as
 * paths. ID is the name with the address in hex, and FullID and FullName prefix the parent's value
 * with a "/" separator. Comparison orders by parent first and address second, and can also compare
 * against a parent object or a child.
 */
using System;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        public abstract class DeviceElementAddressable<TParent, TSelf> : DeviceElement<TSelf>, IHasParent<TParent>, IComparable, IAddressable
            where TParent : DeviceElement<TParent>, IComparable
            where TSelf : DeviceElementAddressable<TParent, TSelf>
        {
            #region Instance Field

            protected string pathSeparator = "/";
            #endregion Instance Field


            #region Instance Method

            public byte[] GetAddressBytes()
            {
                return GetAddressBytes(Address);
            }
            public abstract byte[] GetAddressBytes(int address);
            #endregion Instance Method


            #region Instance Property

            /// <summary>
            /// Null at the top of the hierarchy (slaves), which ends the FullID and FullName
            /// recursion.
            /// </summary>
            protected abstract TParent Parent
            {
                get;
            }

            public override string ID
            {
                get
                {
                    return MyString.New(
                        Name,
                        "(",
                        (this as IAddressable).GetAddressHexString(),
                        ")");
                }
            }

            public override string FullID
            {
                get
                {
                    if (Parent != null)
                    {
                        return MyString.New(
                            Parent.FullID,
                            this.pathSeparator,
                            ID);
                    }

                    return ID;
                }
            }

            public override string FullName
            {
                get
                {
                    if (Parent != null)
                    {
                        return MyString.New(
                            Parent.FullName,
                            this.pathSeparator,
                            Name);
                    }

                    return Name;
                }
            }


            #region IHasParent

            TParent IHasParent<TParent>.Parent
            {
                get
                {
                    return this.Parent;
                }
            }

            /// <summary>
            /// Within one parent, compares addresses; otherwise compares the parents. Given a
            /// parent object, it compares this element's parent with it. For anything else it takes
            /// the object as a child and compares this element with that child's parent; for
            /// example, a register compared with one of its own bits compares the register with
            /// itself and gives 0.
            /// </summary>
            public virtual int CompareTo(object obj)
            {
                if (obj is TSelf)
                {
                    if (Parent == (obj as TSelf).Parent)
                    {
                        return this.Address.CompareTo((obj as TSelf).Address);
                    }

                    return this.Parent.CompareTo((obj as TSelf).Parent);
                }

                if (obj is TParent)
                {
                    return this.Parent.CompareTo(obj as TParent);
                }

                return this.CompareTo((obj as IHasParent<TSelf>).Parent);
            }
            #endregion IHasParent


            #region IAddressable

            /// <summary>
            /// Virtual so that Slave can compute it from probing and configuration instead of
            /// storing it.
            /// </summary>
            public virtual int Address
            {
                get;
                protected set;
            }

            public abstract int AddressBitWidth
            {
                get;
            }
            #endregion IAddressable
            #endregion Instance Property
        }
    }
}
