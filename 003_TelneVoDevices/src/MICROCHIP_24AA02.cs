/*
 * Reads and writes 24AA02 memory at the cell held in CommandAddress, using bus address 0xA0 when
 * no address attribute is set. Bits 8 to 10 of the cell address go into the bus address and the
 * low eight bits become the word address byte sent first. Writes are split at 8-byte page
 * boundaries, and the static lock is shared by the BE and LE variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelneVo.Cmod;

namespace TelneVo.Devices
{
    public class MICROCHIP_24AA02 : I2CDriver
    {
        private const int I2C_ADDR = 0xA0;
        private const int PAGE_MASK = 0x07;
        private const int PAGE_SIZE = 0x08;

        /// <summary>
        /// Cell 0x2F0 gives (0x200 &gt;&gt; 7) = 0x04, so bus address 0xA0 becomes 0xA4.
        /// </summary>
        private static int ToI2CAddr(int devAddr, int cellAddr)
        {
            return devAddr | ((cellAddr & 0x700) >> 7);
        }

        private static byte ToWordAddr(int cellAddr)
        {
            return (byte)(cellAddr & 0xFF);
        }

        private static object mutex = new object();


        private static byte[] Read(CmodComm cmodcomm, int devAddr, int cellAddr, int length)
        {
            int i2cAddr = ToI2CAddr(devAddr, cellAddr);
            byte wordAddr = ToWordAddr(cellAddr);

            return cmodcomm.I2CReadBytes(i2cAddr, new byte[] { wordAddr }, length);
        }


        private static int Write(CmodComm cmodcomm, int devAddr, int cellAddr, byte[] data)
        {
            int i2cAddr = ToI2CAddr(devAddr, cellAddr);
            byte wordAddr = ToWordAddr(cellAddr);

            int written = 0;

            while (written < data.Length)
            {
                int wordAddrSeq = (wordAddr + written) & 0xFF;

                // Each chunk runs to the end of the current 8-byte page: 10 bytes from word
                // address 0x05 go out as 3 bytes at 0x05, then the remaining 7 at 0x08. The word
                // address wraps at 0xFF, and the bus address stays the one derived from the
                // starting cell.
                int chunkLength = PAGE_SIZE - ((wordAddrSeq) & PAGE_MASK);
                
                byte[] addrByte = new byte[] { (byte)wordAddrSeq };

                cmodcomm.I2CWriteBytes(i2cAddr, addrByte.Concat(data.Skip(written).Take(chunkLength)).ToArray());

                written += chunkLength;
            }
            return data.Length;
        }

        protected MICROCHIP_24AA02(bool isLittleEndian, CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(isLittleEndian, cmodcomm, name, attrs)
        {

            if (! DeviceAddress.HasValue)
                DeviceAddress = I2C_ADDR;
        }

        public override object IOControl(string command, params object[] args)
        {
            lock (mutex)
            {
                switch (command.ToUpperInvariant())
                {
                    case "READ":
                        return Read(CmodComm, DeviceAddress.Value, CommandAddress, (int)args[0]);

                    case "WRITE":
                        return Write(CmodComm, DeviceAddress.Value, CommandAddress, (byte[])args[0]);

                    default:
                        return base.IOControl(command, args);
                }
            }
        }
    }
}
