using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TelneVo.Library
{
    public static class NumericExtension
    {
        #region Rounding and range
        public static int DivRoundUp(this int value, int divisor) => (value + divisor - 1) / divisor;
        public static bool IsMultipleOf(this int value, int divisor) => value % divisor == 0;
        /// <summary>
        /// Rounds up to a multiple of unit, as AlignMaskable does.
        /// </summary>
        public static int Align(this int value, int unit) => unit <= 0 ? value : value.DivRoundUp(unit) * unit;
        public static int AlignMaskable(this int value, int unit) => value.Align(unit);
        public static int LimitMin(this int value, int min) => Math.Max(value, min);
        public static int LimitMax(this int value, int max) => Math.Min(value, max);
        public static int Limit(this int value, int min, int max) => value.LimitMin(min).LimitMax(max);
        public static double LimitMin(this double value, double min) => Math.Max(value, min);
        public static double LimitMax(this double value, double max) => Math.Min(value, max);
        public static double Limit(this double value, double min, double max) => value.LimitMin(min).LimitMax(max);
        /// <summary>
        /// Both ends are included.
        /// </summary>
        public static bool InRange(this int value, int first, int last) => value >= first && value <= last;
        /// <summary>
        /// count numbers counting up from start.
        /// </summary>
        public static IEnumerable<int> Step(this int start, int count) => Enumerable.Range(start, count);
        #endregion

        #region Bits
        public static int GetMasked(this int value, int bits) => (int)((uint)value & BitTool.UIntMaskOf(bits));
        public static byte GetMasked(this byte value, int bits) => (byte)(value & BitTool.UIntMaskOf(bits));
        /// <summary>
        /// Copies bit (bits - 1) into the bits above it.
        /// </summary>
        public static int ForceToSigned(this int value, int bits) => bits >= 32 || bits <= 0 ? value : (value << (32 - bits)) >> (32 - bits);
        /// <summary>
        /// The bits needed to write the value in binary, at least 1; 16 needs 5.
        /// </summary>
        public static int MinimumBitsToRepresent(this int value)
        {
            int bits = 1;
            for (uint rest = (uint)value >> 1; rest != 0; rest >>= 1) bits++;
            return bits;
        }
        /// <summary>
        /// The bits under mask are taken from newBits: 0x0F with mask 0xF0 and bits 0xA0 gives 0xAF.
        /// </summary>
        public static int UpdateBits(this int value, int mask, int newBits) => (value & ~mask) | (newBits & mask);
        public static byte UpdateBits(this byte value, byte mask, byte newBits) => (byte)((value & ~mask) | (newBits & mask));
        public static bool Toggle(this bool value) => !value;
        public static int ToInt(this bool value) => value ? 1 : 0;
        #endregion

        #region Text
        /// <summary>
        /// Hex digits for the given width in bits (none: as few as needed).
        /// </summary>
        public static string HexString(this int value, int bits = 0)
            => value.GetMasked(bits <= 0 ? 32 : bits).ToString("X" + Math.Max(1, bits.DivRoundUp(4)));
        public static string BinaryString(this int value, int bits)
            => Convert.ToString(value.GetMasked(bits), 2).PadLeft(bits, '0');
        public static string HexStringPrefixed0x(this int value, int bits) => SyntaxTool.HexStringPrefixed0x(value, bits);
        public static string HexStringPrefixed0x(this byte value) => SyntaxTool.HexStringPrefixed0x(value, 8);
        public static string HexStringPrefixed0x(this ushort value) => SyntaxTool.HexStringPrefixed0x(value, 16);
        public static string Format(this int value, string format) => value.ToString(format, CultureInfo.InvariantCulture);
        public static string DoubleToString(this double value, string format) => value.ToString(format ?? "G", CultureInfo.InvariantCulture);
        #endregion

        #region Bytes
        public static byte UpperByte(this ushort value) => (byte)(value >> 8);
        public static byte LowerByte(this ushort value) => (byte)value;
        public static byte[] ToBytes(this ushort value, bool bigEndian)
            => bigEndian ? new[] { value.UpperByte(), value.LowerByte() } : new[] { value.LowerByte(), value.UpperByte() };
        /// <summary>
        /// The first two bytes as a word.
        /// </summary>
        public static ushort ToUInt16(this IEnumerable<byte> bytes, bool littleEndian)
        {
            var two = bytes.Resize(2, true);
            return littleEndian ? (ushort)(two[0] | two[1] << 8) : (ushort)(two[0] << 8 | two[1]);
        }
        /// <summary>
        /// As few bytes as hold the value, at least one, in the given order.
        /// </summary>
        public static byte[] ToShortestBytes(this int value, bool littleEndian)
        {
            var bytes = Enumerable.Range(0, ((uint)value).ToString("X").Length.DivRoundUp(2)).Select(_i => (byte)(value >> (8 * _i)));
            return (littleEndian ? bytes : bytes.Reverse()).ToArray();
        }
        #endregion

        /// <summary>
        /// The value, or def when there is none.
        /// </summary>
        public static T SafeCast<T>(this T? value, T def = default(T)) where T : struct => value ?? def;
    }
}
