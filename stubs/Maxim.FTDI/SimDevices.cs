// Part of the Maxim.FTDI stand-in: the simulated I2C devices on SimBus. Each answers from what
// was written to it. Types for the device list: regs [width=N], eeprom, gauge, adc [vref=V]
// [ainN=V], port, bridge, uic (SimUic.cs), and none (no device at that address); regs, eeprom
// and gauge take power-up register values as 0xNN=V.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Maxim.FTDI
{
    /// <summary>
    /// A device on the bus. Start is called when it is addressed, Write and Read for each data
    /// byte (Write returns the ACK), Stop at the STOP condition.
    /// </summary>
    internal abstract class SimDevice
    {
        public static SimDevice Create(SimBus bus, string type, IDictionary<string, string> options, string line)
        {
            switch (type.ToLowerInvariant())
            {
                case "regs":
                    return new SimRegisters((int)Option(options, "width", 1), options);
                case "eeprom":
                    return new SimEeprom(options);
                case "gauge":
                    return new SimGauge(options);
                case "adc":
                    return new SimAdc(options);
                case "port":
                    return new SimPort();
                case "bridge":
                    return new SimBridge(bus);
                case "uic":
                    return new SimUic(options);
                case "none":
                    return null;
                default:
                    throw new FormatException("Unknown simulated device type in \"" + line + "\".");
            }
        }

        protected static double Option(IDictionary<string, string> options, string name, double defaultValue)
        {
            string text;
            return options.TryGetValue(name, out text) ? double.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
        }

        public abstract void Start(bool read);
        public abstract bool Write(byte data);
        public abstract byte Read();

        public virtual void Stop()
        {
        }
    }

    /// <summary>
    /// 256 registers of width bytes each. The first byte written after the address sets the
    /// register pointer; the following bytes are stored from there and reads return them, the
    /// pointer moving to the next register after each whole register. An option 0xNN=V holds V in
    /// register NN at power-up, high byte first (LittleEndian: low byte first).
    /// </summary>
    internal class SimRegisters : SimDevice
    {
        protected readonly byte[] Memory;
        protected int Pointer;
        protected bool PointerNext;
        private readonly int m_Width;
        private int m_ByteIndex;

        public SimRegisters(int width, IDictionary<string, string> options)
        {
            m_Width = width;
            Memory = new byte[256 * width];
            foreach (var option in options)
                if (option.Key.StartsWith("0x"))
                    SetRegister(Convert.ToInt32(option.Key, 16), Convert.ToInt32(option.Value, 16));
        }

        protected virtual bool LittleEndian
        {
            get { return false; }
        }

        protected int GetRegister(int register)
        {
            int value = 0;
            for (int i = 0; i < m_Width; i++)
                value |= Memory[register * m_Width + i] << (8 * (LittleEndian ? i : m_Width - 1 - i));
            return value;
        }

        protected void SetRegister(int register, int value)
        {
            for (int i = 0; i < m_Width; i++)
                Memory[register * m_Width + i] = (byte)(value >> (8 * (LittleEndian ? i : m_Width - 1 - i)));
        }

        /// <summary>
        /// The byte of register at index (0: first on the bus) that a read gives.
        /// </summary>
        protected virtual byte ReadByte(int register, int index)
        {
            return Memory[register * m_Width + index];
        }

        protected virtual void WriteByte(int register, int index, byte data)
        {
            Memory[register * m_Width + index] = data;
        }

        public override void Start(bool read)
        {
            PointerNext = !read;
            m_ByteIndex = 0;
        }

        public override bool Write(byte data)
        {
            if (PointerNext)
            {
                PointerNext = false;
                Pointer = data;
                m_ByteIndex = 0;
                return true;
            }
            WriteByte(Pointer, m_ByteIndex, data);
            Advance(true);
            return true;
        }

        public override byte Read()
        {
            byte data = ReadByte(Pointer, m_ByteIndex);
            Advance(false);
            return data;
        }

        protected virtual int NextRegister(int register, bool writing)
        {
            return (register + 1) & 0xFF;
        }

        private void Advance(bool writing)
        {
            if (++m_ByteIndex == m_Width)
            {
                m_ByteIndex = 0;
                Pointer = NextRegister(Pointer, writing);
            }
        }
    }

    /// <summary>
    /// 24AA02: 256 bytes; a write wraps within its 8-byte page, a read runs on across pages.
    /// </summary>
    internal class SimEeprom : SimRegisters
    {
        private const int PageMask = 0x07;

        public SimEeprom(IDictionary<string, string> options) : base(1, options)
        {
        }

        protected override int NextRegister(int register, bool writing)
        {
            return writing ? (register & ~PageMask) | ((register + 1) & PageMask) : base.NextRegister(register, false);
        }
    }

    /// <summary>
    /// Fuel gauge (MAX17260): 16-bit registers, low byte first. The model table 0x80..0xAF holds a
    /// default model (word 0x1000 + register) at power-up; it reads 0 and takes no writes unless
    /// 0x62 and 0x63 hold the unlock words 0x0059 and 0x00C4. The
    /// load-model bit, Config2 (0xBB) bit 5, clears itself at the end of the write that sets it.
    /// Status2 (0xB0) bit 1, the hibernation status, follows HibCfg (0xBA) bit 15, hibernation
    /// enable. POR and the other power-up values come from the 0xNN=V options.
    /// </summary>
    internal class SimGauge : SimRegisters
    {
        private const int Status2 = 0xB0, HibCfg = 0xBA, Config2 = 0xBB;

        public SimGauge(IDictionary<string, string> options) : base(2, options)
        {
            for (int register = 0x80; register <= 0xAF; register++)
                SetRegister(register, 0x1000 + register);
        }

        protected override bool LittleEndian
        {
            get { return true; }
        }

        private bool Locked(int register)
        {
            return register >= 0x80 && register <= 0xAF && (GetRegister(0x62) != 0x0059 || GetRegister(0x63) != 0x00C4);
        }

        protected override byte ReadByte(int register, int index)
        {
            if (Locked(register))
                return 0;
            if (register == Status2)
                SetRegister(Status2, GetRegister(Status2) & ~0x0002 | ((GetRegister(HibCfg) & 0x8000) != 0 ? 0x0002 : 0));
            return base.ReadByte(register, index);
        }

        protected override void WriteByte(int register, int index, byte data)
        {
            if (!Locked(register))
                base.WriteByte(register, index, data);
        }

        public override void Stop()
        {
            SetRegister(Config2, GetRegister(Config2) & ~0x0020);
        }
    }

    /// <summary>
    /// MAX11615: a byte with bit 7 set is the setup byte (RST, bit 1, clear resets the
    /// configuration to channel 0); otherwise it is the configuration byte, channel in bits 4..1.
    /// A read gives the 12-bit conversion of the channel's input voltage (option ainN) against
    /// vref, high byte first with its four upper bits set.
    /// </summary>
    internal class SimAdc : SimDevice
    {
        private readonly double m_Vref;
        private readonly double[] m_Inputs = new double[16];
        private int m_Channel;
        private int m_ReadIndex;

        public SimAdc(IDictionary<string, string> options)
        {
            m_Vref = Option(options, "vref", 4.096);
            for (int i = 0; i < m_Inputs.Length; i++)
                m_Inputs[i] = Option(options, "ain" + i, 0);
        }

        public override void Start(bool read)
        {
            m_ReadIndex = 0;
        }

        public override bool Write(byte data)
        {
            if ((data & 0x80) == 0)
                m_Channel = (data >> 1) & 0x0F;
            else if ((data & 0x02) == 0)
                m_Channel = 0;
            return true;
        }

        public override byte Read()
        {
            int code = Math.Max(0, Math.Min(4095, (int)Math.Round(m_Inputs[m_Channel] / m_Vref * 4096)));
            return (m_ReadIndex++ & 1) == 0 ? (byte)(0xF0 | (code >> 8)) : (byte)code;
        }
    }

    /// <summary>
    /// MAX7320: one output latch, written and read back without a register byte.
    /// </summary>
    internal class SimPort : SimDevice
    {
        private byte m_Latch;

        public override void Start(bool read)
        {
        }

        public override bool Write(byte data)
        {
            m_Latch = data;
            return true;
        }

        public override byte Read()
        {
            return m_Latch;
        }
    }

    /// <summary>
    /// The bridge CmodFTDILib_CSharp uses for address 0xD2: a register file that, when a request
    /// frame [opcode, target, register, count, data...] is written to 0x21, runs it on the bus
    /// (0x86 writes the data to the target's register, 0x85 reads count bytes) and leaves the
    /// reply at 0x51: the request's four header bytes, then the data read (0xFF with no target).
    /// </summary>
    internal class SimBridge : SimRegisters
    {
        private const int RequestRegister = 0x21;
        private const int ReplyRegister = 0x51;
        private const int MaxPayload = 29;
        private const byte OpWrite = 0x86;
        private const byte OpRead = 0x85;

        private readonly SimBus m_Bus;
        private bool m_AtRequest;
        private bool m_RequestWritten;

        public SimBridge(SimBus bus) : base(1, new Dictionary<string, string>())
        {
            m_Bus = bus;
        }

        public override bool Write(byte data)
        {
            if (PointerNext)
                m_AtRequest = data == RequestRegister;
            else
                m_RequestWritten |= m_AtRequest;
            return base.Write(data);
        }

        public override void Stop()
        {
            if (!m_RequestWritten)
                return;
            m_RequestWritten = m_AtRequest = false;

            byte opcode = Memory[RequestRegister];
            int count = Math.Min((int)Memory[RequestRegister + 3], MaxPayload);
            SimDevice target = m_Bus.Find(Memory[RequestRegister + 1]);
            Array.Copy(Memory, RequestRegister, Memory, ReplyRegister, 4);
            for (int i = 0; i < MaxPayload; i++)
                Memory[ReplyRegister + 4 + i] = 0xFF;
            if (target == null || target == this)
                return;

            target.Start(false);
            target.Write(Memory[RequestRegister + 2]);
            for (int i = 0; opcode == OpWrite && i < count; i++)
                target.Write(Memory[RequestRegister + 4 + i]);
            if (opcode == OpRead)
            {
                target.Start(true);
                for (int i = 0; i < count; i++)
                    Memory[ReplyRegister + 4 + i] = target.Read();
            }
            target.Stop();
        }
    }
}
