using System;
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Library
{
    /// <summary>
    /// Puts multi-byte values into a device's byte order and back: the bytes are reversed when the
    /// device's order differs from the host's (BitConverter.IsLittleEndian).
    /// </summary>
    public class DeviceBitConverter
    {
        public bool IsLittleEndian { get; private set; }

        public static DeviceBitConverter Create(bool isLittleEndian)
        {
            return new DeviceBitConverter { IsLittleEndian = isLittleEndian };
        }

        public IEnumerable<byte> HostToDevOrder(IEnumerable<byte> hostBytes)
        {
            return IsLittleEndian == BitConverter.IsLittleEndian ? hostBytes : hostBytes.Reverse();
        }

        public IEnumerable<byte> DevToHostOrder(IEnumerable<byte> devBytes)
        {
            return HostToDevOrder(devBytes);
        }
    }
}
