/*
 * Helpers that derive an address's byte width and bit mask from AddressBitWidth, format an address
 * as prefixed binary or hex text padded to that width, and find or sort items in a collection by
 * Address.
 */
using System.Collections.Generic;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Data
{
    public static class IAddressableExtension
    {
        public static int AddressByteWidth(this IAddressable source)
        {
            return source.AddressBitWidth.DivRoundUp(8);
        }

        public static int AddressMask(this IAddressable source)
        {
            // The shift is done in long, so a shift count of 32 or more is not wrapped as it would
            // be for an int shift before the subtraction; for example, a width of 12 gives 4095
            // (0xFFF).
            return (int)((1L << source.AddressBitWidth) - 1);
        }

        public static string GetAddressBinString(this IAddressable source, int address)
        {
            return MyString.New("0b", address.BinaryString(source.AddressBitWidth));
        }

        public static string GetAddressBinString(this IAddressable source)
        {
            return source.GetAddressBinString(source.Address);
        }

        public static string GetAddressHexString(this IAddressable source, int address)
        {
            return MyString.New("0x", address.HexString(source.AddressBitWidth));
        }

        public static string GetAddressHexString(this IAddressable source)
        {
            return source.GetAddressHexString(source.Address);
        }

        public static T AtAddress<T>(this IEnumerable<T> sources, int address) where T : IAddressable
        {
            // SingleOrDefault returns default(T) when no item has the address, and throws
            // InvalidOperationException when two or more items share it.
            return sources.SingleOrDefault(_source => _source.Address == address);
        }

        public static IOrderedEnumerable<T> OrderByAddress<T>(this IEnumerable<T> sources)
            where T : IAddressable
        {
            // OrderBy is a stable sort, so items with equal addresses keep their input order.
            return sources.OrderBy(_source => _source.Address);
        }
    }
}
