/*
 * Registers the 24AA02 driver as MICROCHIP_24AA02_LE with isLittleEndian true, so word and dword
 * values use the little-endian converter.
 */
using System.Collections.Generic;
using TelneVo.Cmod;

namespace TelneVo.Devices
{
    public class MICROCHIP_24AA02_LE : MICROCHIP_24AA02
    {
        public static readonly string[] Compatibles = new string[] {
            "MICROCHIP_24AA02_LE" };

        public MICROCHIP_24AA02_LE(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(true, cmodcomm, name, attrs)
        {
        }
    }
}
