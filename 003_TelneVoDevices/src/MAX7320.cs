/*
 * Drives the MAX7320 one byte per I2C transfer: READB and WRITEB go to the bus directly, and READ
 * and WRITE loop over them. The address must come from an ADDR or I2CADDR attribute, since
 * DeviceAddress.Value throws otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Devices
{
    public class MAX7320 : I2CDriver
    {
        public static readonly string[] Compatibles = new string[] {
            "MAX7320" };

        private static object mutex = new object();

        public MAX7320(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(cmodcomm, name, attrs)
        { }

        public override object IOControl(string command, params object[] args)
        {
            lock (mutex)
            {
                switch (command.ToUpperInvariant())
                {
                    case "READ":
                        // ReadByte re-enters IOControl on the same thread; the C# lock is
                        // reentrant so this does not deadlock, and a READ of n bytes issues n
                        // single-byte reads.
                        return Enumerable.Range(0, (int)args[0]).Select((_i) => ReadByte()).ToArray();

                    case "WRITE":
                        ((byte[])args[0]).ForEach(WriteByte);
                        return ((byte[])args[0]).Length;

                    case "WRITEB":
                        CmodComm.I2CWriteBytes(DeviceAddress.Value,  new byte[] {(byte)args[0]});
                        return 1;

                    case "READB":
                        return CmodComm.I2CReadBytes(DeviceAddress.Value, 1)[0];

                    default:
                        return base.IOControl(command, args);
                }
            }
        }
    }
}
