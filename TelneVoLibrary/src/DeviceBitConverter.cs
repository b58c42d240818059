using System;
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Library
{
    /// <summary>
    /// Converts between numbers, host-order bytes (as BitConverter gives) and the bytes in a
    /// device's order.
    /// </summary>
    public class DeviceBitConverter
    {
        public bool IsLittleEndian { get; private set; }

        private DeviceBitConverter(bool isLittleEndian) { IsLittleEndian = isLittleEndian; }

        public static DeviceBitConverter Create(bool isLittleEndian) => new DeviceBitConverter(isLittleEndian);

        public IEnumerable<byte> HostToDevOrder(IEnumerable<byte> bytes)
            => IsLittleEndian == BitConverter.IsLittleEndian ? bytes.ToArray() : bytes.Reverse().ToArray();

        public IEnumerable<byte> DevToHostOrder(IEnumerable<byte> bytes) => HostToDevOrder(bytes);

        /// <summary>
        /// Device-order bytes, up to four, read as an unsigned number.
        /// </summary>
        public int ToInt32(IEnumerable<byte> devBytes)
        {
            var littleEndian = IsLittleEndian ? devBytes.ToArray() : devBytes.Reverse().ToArray();
            return littleEndian.Take(4).Select((_b, _i) => _b << (8 * _i)).Aggregate(0, (_x, _y) => _x | _y);
        }

        /// <summary>
        /// The value in bits.DivRoundUp(8) bytes of device order.
        /// </summary>
        public IEnumerable<byte> ToDevBytes(int value, int bits)
            => ToDevBytes(BitConverter.GetBytes(value.GetMasked(bits)), bits);

        /// <summary>
        /// Host-order bytes cut or zero-padded to bits.DivRoundUp(8) bytes, in device order.
        /// </summary>
        public IEnumerable<byte> ToDevBytes(IEnumerable<byte> hostBytes, int bits)
            => HostToDevOrder(hostBytes.Resize(bits.DivRoundUp(8), BitConverter.IsLittleEndian));

        /// <summary>
        /// Device-order bytes cut or zero-padded at their most significant end.
        /// </summary>
        public IEnumerable<byte> Resize(IEnumerable<byte> devBytes, int length) => devBytes.Resize(length, IsLittleEndian);
    }
}
