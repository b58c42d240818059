/*
 * Registers the 24AA02 driver as MICROCHIP_24AA02_BE with isLittleEndian false, which affects only
 * the base word and dword conversions.
 */
using System.Collections.Generic;
using TelneVo.Cmod;

namespace TelneVo.Devices
{
    public class MICROCHIP_24AA02_BE : MICROCHIP_24AA02
    {
        public static readonly string[] Compatibles = new string[] {
            "MICROCHIP_24AA02_BE" };

        public MICROCHIP_24AA02_BE(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(false, cmodcomm, name, attrs)
        {
        }
    }
}
