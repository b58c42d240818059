/*
 * Holds the device's slaves and answers lookups by address, by name, or by a hint that may be
 * either. Slaves sit in a private list wrapper that refuses a slave whose address is already
 * present. On top of it the descriptor exposes the slaves, their addresses, their sorted names and
 * the I2C slaves.
 */
using System;
using System.Linq;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        #region Class

        /// <summary>
        /// Keyed by Slave.Address, which is computed on each read (probed or configured), so keys
        /// are read live from the slaves rather than stored.
        /// </summary>
        private class SlaveCollection
        {
            #region Instance Field

            private System.Collections.Generic.List<Slave> m_Slaves = new System.Collections.Generic.List<Slave>();
            #endregion Instance Field


            #region Instance Property

            public int Count
            {
                get
                {
                    return m_Slaves.Count;
                }
            }

            public System.Collections.Generic.IEnumerable<int> Keys
            {
                get
                {
                    return m_Slaves.Select(_slave => _slave.Address);
                }
            }

            public System.Collections.Generic.IEnumerable<Slave> Values
            {
                get
                {
                    return m_Slaves;
                }
            }

            public Slave this[int address]
            {
                get
                {
                    // SingleOrDefault gives null when no slave has the address.
                    return m_Slaves.SingleOrDefault(_slave => _slave.Address == address);
                }
            }
            #endregion Instance Property


            #region Instance Method

            /// <summary>
            /// The duplicate check is made at insertion time against the slaves' current addresses.
            /// </summary>
            public void Add(Slave slave)
            {
                if (this[slave.Address] != null)
                {
                    throw Exceptions.New<ArgumentException>("An element with the same key already exists.");
                }

                m_Slaves.Add(slave);
            }

            /// <summary>
            /// Adds one slave at a time, so a duplicate part-way through throws after the earlier
            /// slaves have already been added.
            /// </summary>
            public void AddRange(System.Collections.Generic.IEnumerable<Slave> slaves)
            {
                slaves.ForEach(Add);
            }

            public void Clear()
            {
                m_Slaves.Clear();
            }

            /// <summary>
            /// Uses the slaves' CompareTo; slaves have no parent, so they end up ordered by
            /// Address.
            /// </summary>
            public void Sort()
            {
                m_Slaves.Sort();
            }
            #endregion Instance Method
        }
        #endregion Class


        public class DeviceDescriptor
        {
            #region Instance Property

            /// <summary>
            /// A fixed 8 bits, read by Slave.AddressBitWidth.
            /// </summary>
            public int SlaveAddressBitWidth
            {
                get
                {
                    return 8;
                }
            }
            #endregion Instance Property


            #region Instance Field

            private SlaveCollection m_Slaves = new SlaveCollection();
            #endregion Instance Field
            
            
            #region Instance Property

            public bool IsEmpty
            {
                get
                {
                    return m_Slaves.Count <= 0;
                }
            }
            #endregion Instance Property


            #region Visible Property

            public System.Collections.Generic.IEnumerable<Slave> Slaves
            {
                get
                {
                    return m_Slaves.Values;
                }
            }

            public System.Collections.Generic.IEnumerable<int> SlaveAddresses
            {
                get
                {
                    return m_Slaves.Keys;
                }
            }

            /// <summary>
            /// Computed on every read and sorted with the default string ordering.
            /// </summary>
            public System.Linq.IOrderedEnumerable<string> SlaveNames
            {
                get
                {
                    return Slaves.Select(_slave => _slave.Name).OrderBy(_name => _name);
                }
            }

            public System.Collections.Generic.IEnumerable<Slave> I2CSlaves
            {
                get
                {
                    return m_Slaves.Values.Where(_slave => _slave.Bus == BusType.I2C);
                }
            }
            #endregion Visible Property


            #region Instance Method

            /// <summary>
            /// Gives null when no slave has that address.
            /// </summary>
            public Slave Slave(int slaveAddr)
            {
                return m_Slaves[slaveAddr];
            }

            public Slave Slave(string slaveName)
            {
                return Slaves.NamedSingle(slaveName);
            }


            public void RemoveAllSlaves()
            {
                m_Slaves.Clear();
            }

            public void SortSlaves()
            {
                m_Slaves.Sort();
            }

            public void AddSlaves(System.Collections.Generic.IEnumerable<Slave> slaves)
            {
                m_Slaves.AddRange(slaves);
            }


            /// <summary>
            /// Tries the hint as a slave name first, then as a number. Unlike
            /// TryParseSlaveExpression, no "0x" is prepended, so the number is read however
            /// TryConvertSigned reads unprefixed text.
            /// </summary>
            public Slave LookupSlave(string hint)
            {
                Slave slave = this.Slave(hint);
                if (slave != null)
                {
                    return slave;
                }

                int slaveAddr;
                if (!hint.TryConvertSigned(out slaveAddr))
                {
                    return null;
                }

                return this.Slave(slaveAddr);
            }
            #endregion Instance Method
        }
    }
}
