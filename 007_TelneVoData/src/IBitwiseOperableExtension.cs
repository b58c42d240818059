/*
 * Bit-field arithmetic for an IBitwiseOperable, which is described by BitShift (the index of its
 * lowest bit), BitLength and HasSignBit. The unshifted mask from BitMask is moved into place by
 * Shift to give ShiftedBitMask. ExtractBitValue and InsertBitValue use these masks to read or
 * replace a field inside a register word. The decode helpers turn a raw field value into a signed
 * or unsigned integer according to HasSignBit, and the string helpers format values padded to
 * BitLength.
 */
using TelneVo.Library;
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Data
{
    public static class IBitwiseOperableExtension
    {
        public static int ByteLength(this IBitwiseOperable source)
        {
            return source.BitLength.DivRoundUp(8);
        }

        public static int StartBitIndex(this IBitwiseOperable source)
        {
            return source.BitShift;
        }

        public static int EndBitIndex(this IBitwiseOperable source)
        {
            // For example, a shift of 4 and a length of 3 give bits 6 down to 4, so this returns
            // 6.
            return source.BitShift + source.BitLength - 1;
        }

        public static int BitMask(this IBitwiseOperable source)
        {
            return (int)(BitTool.UIntMaskOf(source.BitLength));
        }

        public static int BitMask(this IBitwiseOperable source, int value)
        {
            return value.GetMasked(source.BitLength);
        }

        public static int BitMask(this IEnumerable<IBitwiseOperable> sources)
        {
            // The result ORs together every field's shifted mask, giving the mask of all bits the
            // fields cover in one word.
            return sources.Select(_sources => _sources.ShiftedBitMask()).ArithmeticOR();
        }

        public static int ShiftedBitMask(this IBitwiseOperable source)
        {
            // For example, a length of 3 and a shift of 4 give 0x7 << 4 = 0x70.
            return source.Shift(source.BitMask());
        }

        public static int ShiftedBitMask(this IBitwiseOperable source, int value)
        {
            // The value is not shifted; it keeps only those bits of value that already sit inside
            // the field's position.
            return value & source.ShiftedBitMask();
        }

        // Instance-specific procedures
        public static int Shift(this IBitwiseOperable source, int x)
        {
            // Widening to long means a BitShift of 32 to 63 is not reduced modulo 32 as an int
            // shift would be; the cast back keeps only the low 32 bits.
            return (int)((long)x << source.BitShift);
        }

        public static uint Shift(this IBitwiseOperable source, uint x)
        {
            return (uint)((ulong)x << source.BitShift);
        }

        public static int DeShift(this IBitwiseOperable source, int x)
        {
            // This is an arithmetic shift, so a negative x copies its sign bit in from the left;
            // ExtractBitValue masks afterwards so those bits are dropped.
            return x >> source.BitShift;
        }

        public static int IntValueMax(this IBitwiseOperable source)
        {
            // The largest raw value is all ones in the field; for example, a length of 3 gives 7.
            return source.BitMask();
        }

        public static int IntValueMin(this IBitwiseOperable source)
        {
            return 0;
        }

        public static int SignedIntValue(this IBitwiseOperable source, int x)
        {
            // Fields of 0 or 1 bit are returned unchanged instead of going through ForceToSigned.
            if (source.BitLength < 2) return x;
            return x.ForceToSigned(source.BitLength);
        }

        public static int UnsignedIntValue(this IBitwiseOperable source, int x)
        {
            return x & source.BitMask();
        }

        public static int DecodedIntValue(this IBitwiseOperable source, int x)
        {
            // The unsigned branch also drops any bits of x above BitLength.
            if (!source.HasSignBit) return source.UnsignedIntValue(x);
            else return source.SignedIntValue(x);
        }

        public static int DecodedIntValueMax(this IBitwiseOperable source)
        {
            if (!source.HasSignBit) return source.IntValueMax();
            else return BitTool.SignedMaxValueOf(source.BitLength);
        }

        public static int DecodedIntValueMin(this IBitwiseOperable source)
        {
            if (!source.HasSignBit) return source.IntValueMin();
            else return BitTool.SignedMinValueOf(source.BitLength);
        }

        public static IEnumerable<int> DecodedIntValues(
            this IBitwiseOperable source, IEnumerable<int> x)
        {
            // Deferred LINQ: each value is decoded only when the sequence is enumerated.
            return
                from _x in x
                select source.DecodedIntValue(_x);
        }

        public static string GetBitIndexString(this IBitwiseOperable source)
        {
            // A single bit prints as its index, such as "4"; a wider field prints end first, such
            // as "6:4".
            if (source.BitLength < 2) return source.StartBitIndex().ToString();
            return MyString.New(source.EndBitIndex(), ":", source.StartBitIndex());
        }

        public static int ExtractBitValue(this IBitwiseOperable source, int x)
        {
            // For example, with x = 0x5A, a shift of 4 and a length of 3: 0x5A >> 4 = 5, and 5 & 7
            // = 5.
            return source.DeShift(x) & source.BitMask();
        }

        public static int InsertBitValue(this IBitwiseOperable source, int bitValue, int x)
        {
            // The field's bits in x are cleared, then the shifted bitValue is ORed in, limited to
            // the field. Bits of bitValue beyond BitLength are dropped, and the rest of x is kept.
            // For example, with x = 0xFF, bitValue 2, a shift of 4 and a length of 3: 0xFF & ~0x70
            // = 0x8F, and 0x8F | 0x20 = 0xAF.
            return (x & ~(source.ShiftedBitMask())) | (source.Shift(bitValue) & source.ShiftedBitMask());
        }

        public static uint InsertBitValue(this IBitwiseOperable source, uint bitValue, uint x)
        {
            return (x & ~((uint)source.ShiftedBitMask())) | (source.Shift(bitValue) & (uint)source.ShiftedBitMask());
        }

        public static string GetBitValueString(this IBitwiseOperable source, int value, string format)
        {
            // BitLength is appended to format as the width, so a format of "X" on an 8-bit field
            // becomes "X8".
            return value.Format(MyString.New(format, source.BitLength));
        }

        public static string GetBitValueBinString(this IBitwiseOperable source, int value)
        {
            return SyntaxTool.BinStringPrefixed0b(value, source.BitLength);
        }

        public static string GetBitValueHexString(this IBitwiseOperable source, int value)
        {
            return SyntaxTool.HexStringPrefixed0x(value, source.BitLength);
        }

        public static int UpdateBits(this int x, IBitwiseOperable source, int value)
        {
            // The field's shifted mask and the shifted value are passed on, so UpdateBits works on
            // the whole word x.
            return x.UpdateBits(source.ShiftedBitMask(), source.Shift(value));
        }
    }
}
