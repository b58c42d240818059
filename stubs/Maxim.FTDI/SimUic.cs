// Part of the Maxim.FTDI stand-in: the simulated UIC, a USB-C PD controller whose firmware takes
// commands through a register mailbox, with a dual-role port partner and a passive cable on its
// port. Device list type: uic [partner=ack|nack|busy|none] [vbus=V] [temp=C].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Maxim.FTDI
{
    /// <summary>
    /// Registers as in the MQ81 sample data. A command is the opcode at OPCODE_OUT (0x21) and its
    /// arguments at 0x22..0x41; it runs when a write that reached 0x41 ends. A known opcode leaves
    /// its opcode at OPCODE_IN (0x51), its response at 0x52..0x71 and sets APCmdResI (UIC_INT bit
    /// 7); an unknown one sets SYSMsgI (bit 6) instead, with the opcode in USBC_STATUS2 (0x09).
    /// UIC_INT (0x04) clears when read. PD_STATUS1 (0x0F) holds the data role (bit 7, 1 = DFP) and
    /// the power role (bit 6, 1 = source), which the swaps toggle. The partner answers as the
    /// option partner says (default ack; none: it does not answer). VBUS (whole volts, in VbADC)
    /// and the die temperature are the options vbus (default 5) and temp (default 36.5).
    /// </summary>
    internal class SimUic : SimRegisters
    {
        private const int FwRev = 0x02, FwSubRev = 0x03, UicInt = 0x04, UsbcStatus1 = 0x08, UsbcStatus2 = 0x09, PdStatus1 = 0x0F;
        private const int OpcodeOut = 0x21, LastDataOut = 0x41, OpcodeIn = 0x51, DataIn = 0x52, DataSize = 32;
        private const byte APCmdResI = 0x80, SYSMsgI = 0x40, DataRoleDfp = 0x80, PowerRoleSource = 0x40;
        private const int SopPrime = 1, SopDoublePrime = 2;
        private const int PdSid = 0xFF00, PartnerVid = 0x1234, PartnerPid = 0x5678, CableVid = 0x2345, CablePid = 0x6789;

        /// <summary>
        /// Our source capabilities as minimum mV, maximum mV and mA; a range is a PPS supply.
        /// </summary>
        private static readonly int[][] s_SourceCaps = { new[] { 5000, 5000, 3000 }, new[] { 9000, 9000, 2000 }, new[] { 3300, 11000, 3000 } };
        /// <summary>
        /// The partner's SVIDs and the modes of each.
        /// </summary>
        private static readonly Dictionary<int, uint[]> s_PartnerModes = new Dictionary<int, uint[]>
        {
            { 0xFF01, new uint[] { 0x00000C05 } },
            { PartnerVid, new uint[] { 0x00000001, 0x00000002 } },
        };

        private readonly string m_Partner;
        private readonly float m_Temperature;
        private bool m_VconnSource = true;
        private bool m_CommandWritten;

        public SimUic(IDictionary<string, string> options) : base(1, new Dictionary<string, string>())
        {
            string partner;
            m_Partner = options.TryGetValue("partner", out partner) ? partner.ToLowerInvariant() : "ack";
            Memory[0x00] = 0x01;
            Memory[0x01] = 0x81;
            Memory[FwRev] = 1;
            Memory[FwSubRev] = 2;
            Memory[UsbcStatus1] = (byte)((int)Option(options, "vbus", 5) << 3);
            m_Temperature = (float)Option(options, "temp", 36.5);
            Memory[PdStatus1] = DataRoleDfp | PowerRoleSource | 0x10;
        }

        public override bool Write(byte data)
        {
            m_CommandWritten |= !PointerNext && Pointer == LastDataOut;
            return base.Write(data);
        }

        public override byte Read()
        {
            int register = Pointer;
            byte data = base.Read();
            if (register == UicInt)
                Memory[UicInt] = 0;
            return data;
        }

        public override void Stop()
        {
            if (!m_CommandWritten)
                return;
            m_CommandWritten = false;

            byte opcode = Memory[OpcodeOut];
            byte[] args = Memory.Skip(OpcodeOut + 1).Take(DataSize).ToArray();
            byte[] response = Run(opcode, args);
            if (response == null)
            {
                Memory[UsbcStatus2] = opcode;
                Memory[UicInt] |= SYSMsgI;
                return;
            }
            Array.Clear(Memory, DataIn, DataSize);
            Array.Copy(response, 0, Memory, DataIn, Math.Min(response.Length, DataSize));
            Memory[OpcodeIn] = opcode;
            Memory[UicInt] |= APCmdResI;
        }

        /// <summary>
        /// The response bytes of a command, null for an unknown opcode.
        /// </summary>
        private byte[] Run(byte opcode, byte[] args)
        {
            switch (opcode)
            {
                case 0x01: // firmware version, as text
                    return Encoding.ASCII.GetBytes(Memory[FwRev] + "." + Memory[FwSubRev]);
                case 0x03: // VBUS in V (float, from VbADC at 1 V a step) and the die temperature in C (half)
                    return BitConverter.GetBytes((float)(Memory[UsbcStatus1] >> 3)).Concat(BitConverter.GetBytes(HalfOf(m_Temperature))).ToArray();
                case 0x31: // our source capabilities: their number, then one PDO each
                    return new[] { (byte)s_SourceCaps.Length }.Concat(s_SourceCaps.SelectMany(_cap => BitConverter.GetBytes(Pdo(_cap)))).ToArray();
                case 0x35: // DR swap
                    return Swap(ref Memory[PdStatus1], DataRoleDfp);
                case 0x36: // PR swap
                    return Swap(ref Memory[PdStatus1], PowerRoleSource);
                case 0x37: // VCONN swap
                    byte vconn = m_VconnSource ? (byte)1 : (byte)0;
                    byte[] result = Swap(ref vconn, 1);
                    m_VconnSource = vconn != 0;
                    return result;
                case 0x41: // Discover Identity, Discover SVIDs, Discover Modes on SOP (0), SOP' (1) or SOP'' (2)
                case 0x43:
                case 0x45:
                    return Discover(opcode, args[0] & 3, args[1] | args[2] << 8);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Result 1 (accepted, the role toggled), 0 (the partner is busy: deferred) or 2 (rejected).
        /// </summary>
        private byte[] Swap(ref byte role, byte mask)
        {
            byte result = m_Partner == "ack" ? (byte)1 : m_Partner == "busy" ? (byte)0 : (byte)2;
            if (result == 1)
                role ^= mask;
            return new[] { result };
        }

        /// <summary>
        /// Byte 0: result (bits 3:0, 7 = no answer) and the VDM command type (bits 5:4: 1 ACK,
        /// 2 NAK, 3 BUSY); byte 1: the number of data objects, the VDM header first; then the data
        /// objects. The cable answers on SOP' while we source VCONN; nothing answers on SOP''.
        /// </summary>
        private byte[] Discover(byte opcode, int sop, int svid)
        {
            int command = (opcode - 0x41) / 2 + 1;
            bool cable = sop != 0;
            var vdos = new List<uint>();
            int commandType = 1;
            if (cable ? sop == SopDoublePrime || !m_VconnSource : m_Partner == "none")
                return new byte[] { 7, 0 };
            if (!cable && m_Partner != "ack")
                commandType = m_Partner == "busy" ? 3 : 2;
            else if (command == 1)
                vdos.AddRange(cable ? new uint[] { 3u << 27 | CableVid, 0, (uint)CablePid << 16, 0x21 } :
                    new uint[] { 3u << 30 | 2u << 27 | 1u << 26 | 2u << 23 | PartnerVid, 0, (uint)PartnerPid << 16 | 0x0100, 0 });
            else if (command == 2 && !cable)
                vdos.AddRange(s_PartnerModes.Keys.Concat(new[] { 0 }).Select((_svid, _i) => new { _svid, _i }).GroupBy(_x => _x._i / 2)
                    .Select(_pair => (uint)_pair.First()._svid << 16 | (uint)(_pair.Count() > 1 ? _pair.Last()._svid : 0)));
            else if (command == 3 && !cable && s_PartnerModes.ContainsKey(svid))
                vdos.AddRange(s_PartnerModes[svid]);
            else if (command == 3)
                commandType = 2;

            uint header = (uint)(command == 3 ? svid : PdSid) << 16 | 0x8000 | (uint)commandType << 6 | (uint)command;
            return new byte[] { (byte)(commandType << 4), (byte)(1 + vdos.Count) }
                .Concat(new[] { header }.Concat(vdos).SelectMany(BitConverter.GetBytes)).ToArray();
        }

        /// <summary>
        /// A fixed supply: 50 mV and 10 mA steps; a PPS supply (bits 31:30 set): 100 mV and 50 mA
        /// steps.
        /// </summary>
        private static uint Pdo(int[] cap)
        {
            if (cap[0] == cap[1])
                return (uint)(cap[1] / 50) << 10 | (uint)(cap[2] / 10);
            return 0xC0000000 | (uint)(cap[1] / 100) << 17 | (uint)(cap[0] / 100) << 8 | (uint)(cap[2] / 50);
        }

        /// <summary>
        /// IEEE 754 half of a normal float (the mantissa cut to 10 bits).
        /// </summary>
        private static ushort HalfOf(float value)
        {
            uint bits = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
            return (ushort)((bits >> 16 & 0x8000) | ((bits >> 23 & 0xFF) - 127 + 15) << 10 | (bits >> 13 & 0x3FF));
        }
    }
}
