using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Data
{
    public static class ProgramDataSlaveExtension
    {
        /// <summary>
        /// Converts bytes to 4-byte int value from the slave's data bit length.
        /// </summary>
        /// <param name="slave"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static int DevToInt32(this ProgramData.Slave slave, IEnumerable<byte> bytes)
        {
            // The byte order and width come from the slave's BitConverter; the bytes are in device
            // order.
            return slave.BitConverter.ToInt32(bytes);
        }

        /// <summary>
        /// Converts 4-byte int value to bytes using slave's data bit length.
        /// </summary>
        /// <param name="slave"></param>
        /// <param name="value"></param>
        /// <param name="bitWidth"></param>
        /// <returns></returns>
        public static byte[] ToDevBytes(this ProgramData.Slave slave, int value, int bitWidth)
        {
            // bitWidth limits the result to the device field size; for example, a 16-bit width
            // gives two bytes.
            return slave.BitConverter.ToDevBytes(value, bitWidth).ToArray();
        }

        /// <summary>
        /// Converts bytes to byte array of device use, throwing them away if insufficient.
        /// </summary>
        /// <param name="slave"></param>
        /// <param name="value"></param>
        /// <param name="bitWidth"></param>
        /// <returns></returns>
        public static byte[] ToDevBytes(this ProgramData.Slave slave, IEnumerable<byte> value, int bitWidth)
        {
            return slave.BitConverter.ToDevBytes(value, bitWidth).ToArray();
        }

        /// <summary>
        /// Converts bytes to byte array of device use, keeping all bytes.
        /// </summary>
        /// <param name="slave"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static byte[] ToDevBytes(this ProgramData.Slave slave, IEnumerable<byte> value)
        {
            return slave.BitConverter.HostToDevOrder(value).ToArray();
        }

        public static string GetRegisterAddressHexString(this ProgramData.Slave slave, int registerAddress)
        {
            // The hex digit count follows the address width, so 8 bits gives two digits, as in
            // 0x05.
            return SyntaxTool.HexStringPrefixed0x(registerAddress, slave.RegisterAddressBitWidth);
        }

        public static string GetRegisterDataHexString(this ProgramData.Slave slave, int registerData)
        {
            return SyntaxTool.HexStringPrefixed0x(registerData, slave.RegisterDataBitLength);
        }

        public static byte[] GetRegisterAddressBytes(this ProgramData.Slave slave, int registerAddress)
        {
            // Addresses use RegisterAddressBitWidth, and data uses RegisterDataBitLength. Swapping
            // them would give the wrong byte count.
            return ToDevBytes(slave, registerAddress, slave.RegisterAddressBitWidth);
        }

        public static byte[] GetRegisterDataBytes(this ProgramData.Slave slave, int registerData)
        {
            return ToDevBytes(slave, registerData, slave.RegisterDataBitLength);
        }

        public static IEnumerable<ProgramData.Register> Registers(this IEnumerable<ProgramData.Slave> slaves)
        {
            // Registers are flattened slave by slave without removing duplicates.
            return slaves.SelectMany(_slave => _slave.Registers);
        }
    }
}
