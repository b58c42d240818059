/*
 * Pairs device registers with values and groups the pairs into collections that are filled once at
 * construction and then frozen. Pairs convert to and from KeyValuePair, which the collections
 * store in a dictionary keyed by register. The sorted variant also records whether its registers
 * are consecutive. The data variant packs every value into one device byte buffer. The extension
 * methods read or write the registers of a set of pairs while holding a one-time flag from their
 * value-changed tap, optionally discarding the events that queued up.
 */
using System.Collections.Generic;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Data
{
    public static class RegisterValuePairExtension
    {
        public static void ReadDev(this IEnumerable<RegisterValuePair<int>> sources, bool noValueChangedEvent = false)
        {
            // The flag is held for the whole read, and the optional discard happens inside the
            // block, before the flag is disposed.
            using (sources.Registers().ValueChangedEventTap().GetOneTimeFlag())
            {
                // Only the registers are passed, so the values stored in the pairs play no part in
                // the read.
                ProgramDataRegisterExtension.NonBurstReadDev(sources.Registers(), null);
                if (noValueChangedEvent) { sources.Registers().DiscardPendingValueChangedEvent(); }
            }
        }

        public static void WriteDev(this IEnumerable<RegisterValuePair<int>> sources, bool noValueChangedEvent = false)
        {
            using (sources.Registers().ValueChangedEventTap().GetOneTimeFlag())
            {
                // Writes the registers one at a time, in the order of the sequence, each with the
                // value from its pair.
                foreach (RegisterValuePair<int> pair in sources)
                {
                    pair.Register.WriteDev(pair.Value);
                }

                if (noValueChangedEvent) { sources.Registers().DiscardPendingValueChangedEvent(); }
            }
        }
    }

    /// <summary>
    /// Holds one register and a value; setting the value calls OnValueChanged only when it differs
    /// from the current one.
    /// </summary>
    public class RegisterValuePair<TValue> : IHasRegister, IHasRegisterOrBit<ProgramData.Register>
    {
        private ProgramData.Register m_Register;
        private TValue m_Value;
        
        /// <summary>
        /// These conversions let collections, which store KeyValuePairs, hand out pairs and take
        /// them back.
        /// </summary>
        public static explicit operator System.Collections.Generic.KeyValuePair<ProgramData.Register, TValue>(RegisterValuePair<TValue> obj)
        {
            return new System.Collections.Generic.KeyValuePair<ProgramData.Register, TValue>(obj.Register, obj.Value);
        }

        public static explicit operator RegisterValuePair<TValue>(System.Collections.Generic.KeyValuePair<ProgramData.Register, TValue> obj)
        {
            return new RegisterValuePair<TValue>(obj.Key, obj.Value);
        }

        ProgramData.Register IHasRegisterOrBit<ProgramData.Register>.RegisterOrBit { get { return Register; } }

        /// <summary>
        /// Null when the pair has no register.
        /// </summary>
        public ProgramData.Slave Slave { get { return Register == null ? null : Register.Slave; } }

        public ProgramData.Register Register
        {
            get { return m_Register; }
            private set { m_Register = value; }
        }

        public virtual TValue Value
        {
            get { return m_Value; }
            set
            {
                // If new-value equals to the current, abort.
                if (m_Value.Equals(value)) { return; }

                m_Value = value;
                OnValueChanged();
            }
        }

        public RegisterValuePair(ProgramData.Register register, TValue value)
        {
            m_Register = register;
            m_Value = value;
            // A subclass can derive state from the initial value here; the override runs before
            // the subclass constructor body.
            OnValueChanged();
        }

        protected virtual void OnValueChanged() { }
    }

    /// <summary>
    /// Pairs a register with an optional int, and the one-argument form starts with no value.
    /// </summary>
    public class RegisterNullablePair : RegisterValuePair<int?>
    {
        public RegisterNullablePair(ProgramData.Register register, int? value) : base(register, value) { }
        public RegisterNullablePair(ProgramData.Register register) : this(register, null) { }
    }

    /// <summary>
    /// Keeps a device-byte copy of the value, recomputed in OnValueChanged at the slave's register
    /// data bit length.
    /// </summary>
    public class RegisterDataPair : RegisterValuePair<int>
    {
        private byte[] m_DataBytes;

        public byte[] Bytes { get { return m_DataBytes; } private set { m_DataBytes = value; } }

        public RegisterDataPair(ProgramData.Register register, int value) : base(register, value) { }

        /// <summary>
        /// Turns device bytes into an int through the register's slave, then stores it like any
        /// other value.
        /// </summary>
        public RegisterDataPair(ProgramData.Register register, IEnumerable<byte> bytes) : this(register, register.Slave.DevToInt32(bytes)) { }

        /// <summary>
        /// Seeds the value from the register's current IntValue.
        /// </summary>
        public RegisterDataPair(ProgramData.Register register) : this(register, register.IntValue) { }

        protected override void OnValueChanged()
        {
            base.OnValueChanged();
            // The new-value is applied.
            Bytes = Register.Slave.ToDevBytes(Value, Register.Slave.RegisterDataBitLength);
        }
    }

    /// <summary>
    /// Base for register-keyed collections. A subclass supplies the dictionary, and that dictionary
    /// decides the enumeration order.
    /// </summary>
    public abstract class RegisterValuePairCollection<TValue> : IEnumerable<RegisterValuePair<TValue>>
    {
        private bool m_Finalized;

        public int Count { get { return RegisterValuePairs.Count; } }

        public bool Finalized
        {
            get { return m_Finalized; }
            set
            {
                // Finalizing is a one-time action.
                // To upper is the obvious use case.
                // To lower intended behavior is ignored.
                if (m_Finalized || !value) { return; }

                m_Finalized = true;
                OnFinalized();
            }
        }

        /// <summary>
        /// Keys and Values come from the same dictionary, so they line up pair by pair.
        /// </summary>
        public IEnumerable<ProgramData.Register> Registers { get { return RegisterValuePairs.Keys; } }
        public IEnumerable<TValue> Values { get { return RegisterValuePairs.Values; } }

        protected abstract IDictionary<ProgramData.Register, TValue> RegisterValuePairs { get; }

        /// <summary>
        /// Each entry becomes a new RegisterValuePair through the explicit conversion, so changing
        /// an enumerated pair's Value leaves the collection unchanged.
        /// </summary>
        protected virtual IEnumerable<RegisterValuePair<TValue>> Pairs { get { return RegisterValuePairs.Select(_pair => (RegisterValuePair<TValue>)_pair); } }

        public ProgramData.Register FirstRegister { get { return Registers.FirstOrDefault(); } }
        public ProgramData.Register LastRegister { get { return Registers.LastOrDefault(); } }

        /// <summary>
        /// Taken from the first register; add relies on it to keep every register on one slave.
        /// </summary>
        public ProgramData.Slave Slave { get { return FirstRegister == null ? null : FirstRegister.Slave; } }

        /// <summary>
        /// Throws KeyNotFoundException for a register that is not in the collection.
        /// </summary>
        public TValue this[ProgramData.Register register] { get { return RegisterValuePairs[register]; } }

        protected RegisterValuePairCollection(IEnumerable<ProgramData.Register> registers, IEnumerable<TValue> values)
        {
            // Registers and values are matched by index, so values needs at least as many items as
            // registers.
            for(int i = 0; i < registers.SafeCount();i++)
            {
                add(registers.ElementAt(i), values.ElementAt(i));
            }

            // Right after the instance construction, all the pairs are finalized.
            Finalized = true;
        }

        public void Clear()
        {
            // Clear does not check Finalized; only add does.
            RegisterValuePairs.Clear();
        }

        public IEnumerator<RegisterValuePair<TValue>> GetEnumerator()
        {
            return Pairs.GetEnumerator();
        }

        protected virtual void OnFinalized() { }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Pairs.GetEnumerator();
        }

        /// <summary>
        /// Refuses additions after finalizing, a register on a different slave than the first one,
        /// and a register that is already present.
        /// </summary>
        private void add(ProgramData.Register register, TValue data)
        {
            if (Finalized) { throw Exceptions.Unreachable; }
            if (Slave != null && Slave != register.Slave) { throw Exceptions.Unreachable; }
            if (RegisterValuePairs.ContainsKey(register)) { throw Exceptions.Unreachable; }

            RegisterValuePairs.Add(register, data);
        }

        private void add(RegisterValuePair<TValue> pair)
        {
            add(pair.Register, pair.Value);
        }

        private void add(IEnumerable<RegisterValuePair<TValue>> pairs)
        {
            foreach (RegisterValuePair<TValue> pair in pairs) { add(pair); }
        }
    }

    /// <summary>
    /// Stores pairs in a Dictionary, so enumeration follows that class's order rather than register
    /// order.
    /// </summary>
    public class RegisterValuePairList<TValue> : RegisterValuePairCollection<TValue>
    {
        private Dictionary<ProgramData.Register, TValue> m_RegisterValuePairs = new Dictionary<ProgramData.Register, TValue>();

        protected override IDictionary<ProgramData.Register, TValue> RegisterValuePairs { get { return m_RegisterValuePairs; } }

        public RegisterValuePairList(IEnumerable<ProgramData.Register> registers, IEnumerable<TValue> values) : base(registers, values) { }

        /// <summary>
        /// The pairs sequence is enumerated separately, once for registers and once for values.
        /// </summary>
        public RegisterValuePairList(IEnumerable<RegisterValuePair<TValue>> pairs)
            : this(pairs.Select(_pair => _pair.Register), pairs.Select(_pair => _pair.Value)) { }

        public RegisterValuePairList(RegisterValuePair<TValue> pair) : this(new RegisterValuePair<TValue>[]{ pair }) { }

        /// <summary>
        /// Gives an empty collection that is already finalized, so add can no longer fill it.
        /// </summary>
        public RegisterValuePairList() : this(Enumerable.Empty<RegisterValuePair<TValue>>()) { }
    }

    /// <summary>
    /// Keeps pairs sorted by register through SortedList, which compares the register keys with the
    /// default comparer.
    /// </summary>
    public class RegisterValuePairSortedList<TValue> : RegisterValuePairCollection<TValue>, IOrderedEnumerable<RegisterValuePair<TValue>>
    {
        private bool? m_Sequential;

        public bool Sequential
        {
            get
            {
                // After finalizing, this returns the cached answer.
                if (m_Sequential.HasValue) { return m_Sequential.Value; }

                // Each neighbour must be at DistanceTo exactly 1. For example, distances 1, 1 give
                // true and a gap of 2 gives false. An empty list or a one-register list counts as
                // sequential.
                for (int i = 0; i < Count - 1; i++)
                {
                    if (Registers.ElementAt(i).DistanceTo(Registers.ElementAt(i + 1)) != 1) { return false; }
                }
                return true;
            }
        }
        
        private SortedList<ProgramData.Register, TValue> m_RegisterValuePairs = new SortedList<ProgramData.Register, TValue>();

        protected override IDictionary<ProgramData.Register, TValue> RegisterValuePairs { get { return m_RegisterValuePairs; } }

        public RegisterValuePairSortedList(IEnumerable<ProgramData.Register> registers, IEnumerable<TValue> values) : base(registers, values) { }

        public RegisterValuePairSortedList(IEnumerable<RegisterValuePair<TValue>> pairs)
            : this(pairs.Select(_pair => _pair.Register), pairs.Select(_pair => _pair.Value)) { }

        public RegisterValuePairSortedList(RegisterValuePair<TValue> pair) : this(new RegisterValuePair<TValue>[] { pair }) { }

        public RegisterValuePairSortedList() : this(Enumerable.Empty<RegisterValuePair<TValue>>()) { }

        public IOrderedEnumerable<RegisterValuePair<TValue>> CreateOrderedEnumerable<TKey>(System.Func<RegisterValuePair<TValue>, TKey> keySelector, System.Collections.Generic.IComparer<TKey> comparer, bool descending)
        {
            // All pairs are ordered by the given key alone, and because OrderBy is stable, pairs
            // with equal keys keep their register order.
            IEnumerable<RegisterValuePair<TValue>> pairs = m_RegisterValuePairs.Select(_pair => (RegisterValuePair<TValue>)_pair);

            return descending ? pairs.OrderByDescending(keySelector, comparer) : pairs.OrderBy(keySelector, comparer);
        }

        protected override void OnFinalized()
        {
            base.OnFinalized();
            // Clearing the cache first makes Sequential compute the answer from the registers
            // instead of returning an old value.
            m_Sequential = null;
            m_Sequential = Sequential;
        }
    }

    /// <summary>
    /// Int register data kept in register order, together with one packed byte buffer built during
    /// finalizing.
    /// </summary>
    public class RegisterDataPairCollection : RegisterValuePairSortedList<int>
    {
        private byte[] m_Buffer;

        protected override IEnumerable<RegisterValuePair<int>> Pairs
        {
            // Hands out RegisterDataPairs, so each enumerated pair carries its own device bytes.
            get { return RegisterValuePairs.Select(_pair => new RegisterDataPair(_pair.Key, _pair.Value)); }
        }

        /// <summary>
        /// Slave comes from the first register and is null when the collection is empty, so these
        /// two widths cannot be read then.
        /// </summary>
        public int BufferColumnBitWidth { get { return Slave.RegisterDataBitLength; } }

        public int BufferColumnByteWidth { get { return Slave.RegisterDataByteLength; } }

        public int BufferLength { get { return m_Buffer == null ? 0 : m_Buffer.Length; } }

        public byte[] Buffer { get { return m_Buffer; } }

        public RegisterDataPairCollection(IEnumerable<ProgramData.Register> registers, IEnumerable<int> data) : base(registers, data) { }

        /// <summary>
        /// Seeds each value from that register's current IntValue.
        /// </summary>
        public RegisterDataPairCollection(IEnumerable<ProgramData.Register> registers) : this(registers, registers.Select(_register => _register.IntValue)) { }

        public RegisterDataPairCollection(IEnumerable<RegisterDataPair> pairs)
            : this(pairs.Select(_pair => _pair.Register), pairs.Select(_pair => _pair.Value)) { }

        public RegisterDataPairCollection(RegisterDataPair pair) : this(new RegisterDataPair[] { pair }) { }

        /// <summary>
        /// One column holds the register's stored value in device bytes, at the slave's register
        /// data bit length.
        /// </summary>
        public byte[] BufferColumn(ProgramData.Register register)
        {
            return Slave.ToDevBytes(RegisterValuePairs[register], BufferColumnBitWidth);
        }

        protected override void OnFinalized()
        {
            base.OnFinalized();
            // This runs from the base constructor, so the buffer exists right after construction.
            // Columns are joined in register order. An empty collection never calls BufferColumn,
            // so its buffer is empty and Slave is never read.
            m_Buffer = Registers.SelectMany(BufferColumn).ToArray();
        }
    }
}
