/*
 * Joins several bits into one multi-bit value whose bit order is chosen at construction. Reads
 * pack the bits most significant first, and writes spread a value starting from the least
 * significant bit, so both directions agree on which bit holds which field. IntValue, OvrMask and
 * OvrValue all go through the same two helpers.
 */
using System.Collections.Generic;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Data
{
    public class OrderedBitTuple : BitTuple
    {
        public enum Order { MSBFirst, LSBFirst }

        private Order m_Order;

        public override IEnumerable<ProgramData.Bit> Bits
        {
            get { return m_Order == Order.LSBFirst ? BitsLSBFirst : BitsMSBFirst; }
        }

        public override int IntValue
        {
            get { return getFromEachBit(_bit => _bit.IntValue); }
            set { setToEachBit(value, (_bit, _val) => _bit.IntValue = _val); }
        }

        public override bool HasSignBit { get { return false; } }

        public override int BitShift { get { return 0; } }

        public override string BitName { get { return "null"; } }

        public override int OvrMask
        {
            get { return getFromEachBit(_bit => _bit.OvrMask); }
            set { setToEachBit(value, (_bit, _val) => _bit.OvrMask = _val); }
        }

        public override int OvrValue
        {
            get { return getFromEachBit(_bit => _bit.OvrValue); }
            set { setToEachBit(value, (_bit, _val) => _bit.OvrValue = _val); }
        }

        public override int? ResetValue
        {
            // Null as soon as any bit lacks a reset value; otherwise the reset values are packed
            // the same way as IntValue.
            get { return Bits.Any(_bit => !_bit.ResetValue.HasValue) ? null : (int?)getFromEachBit(_bit => _bit.ResetValue.Value); }
        }

        public override AttrCollection Attrs { get { throw Exceptions.TBD; } }

        /// <summary>
        /// base.Bits keeps construction order, so for LSBFirst that order is reversed to get MSB
        /// first.
        /// </summary>
        public IEnumerable<ProgramData.Bit> BitsMSBFirst { get { return m_Order == Order.LSBFirst ? base.Bits.Reverse() : base.Bits; } }

        public IEnumerable<ProgramData.Bit> BitsLSBFirst { get { return m_Order == Order.LSBFirst ? base.Bits : base.Bits.Reverse(); } }

        public OrderedBitTuple(string displayName, IEnumerable<ValueDescriptor> valueDescriptors, Order order, params ProgramData.Bit[] bits)
            : base(displayName, valueDescriptors, bits)
        {
            m_Order = order;
        }

        private int getFromEachBit(System.Func<ProgramData.Bit, int> get)
        {
            int result = 0;

            // Example: A (2 bits, value 3) then B (1 bit, value 0) in MSB order gives 0<<2 = 0, |3
            // = 3, <<1 = 6, |0 = 6.
            foreach (ProgramData.Bit bit in BitsMSBFirst)
            {
                result <<= bit.BitLength;
                result |= get(bit);
            }

            return result;
        }

        private void setToEachBit(int init, System.Action<ProgramData.Bit, int> set)
        {
            // Each bit's setter receives the whole remaining value, not a masked field, and then
            // the value shifts right by that bit's length. With the example above, 6 goes to B
            // first and then 3 goes to A.
            foreach (ProgramData.Bit bit in BitsLSBFirst)
            {
                set(bit, init);
                init >>= bit.BitLength;
            }
        }
    }
}
