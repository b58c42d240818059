using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Cmod
{
    /// <summary>
    /// The command module as the program sees it: one shared instance (Current) over the adapter
    /// library. Addresses are 8-bit. I2CReadBytes and I2CWriteBytes throw IOException on failure;
    /// the other transfers return false.
    /// </summary>
    public class CmodComm
    {
        public static CmodComm Current { get; } = new CmodComm();

        /// <summary>
        /// Speed-config byte: multiplier index in the high nibble, frequency index in the low
        /// nibble; the speed in Hz is SpeedMultipliers[mulID] * SpeedFrequencies[freqID].
        /// </summary>
        public static readonly uint[] SpeedMultipliers = { 1000, 1000000 };
        public static readonly uint[] SpeedFrequencies = { 1, 2, 4, 8, 32, 100, 400 };

        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler Disconnecting;
        public event EventHandler<CmodCommGPIOStatusChangedEventArgs> GPIOStatusChanged;

        internal ICmodCommLib Lib { get; } = new CmodFTDILib_CSharp();

        public bool IsConnected { get { return this.Lib.IsConnected; } }
        public DateTime ConnectionTimeStamp { get; private set; }
        public bool QoS { get; set; }
        public DataTable FTDITables { get { return this.Lib.FTDITables; } }

        public static byte SpeedConfigByte(int mulID, int freqID)
        {
            return (byte)((mulID << 4) | freqID);
        }

        public static void SpeedConfigByteSplit(byte speedConfig, out int mulID, out int freqID)
        {
            mulID = speedConfig >> 4;
            freqID = speedConfig & 0x0F;
        }

        /// <summary>
        /// The largest multiplier that gives hz exactly, e.g. 1 MHz is 1 x 1000000.
        /// </summary>
        public static byte SpeedConfigByte(uint hz)
        {
            for (int mulID = SpeedMultipliers.Length - 1; mulID >= 0; mulID--)
            {
                int freqID = Array.IndexOf(SpeedFrequencies, hz / SpeedMultipliers[mulID]);
                if (freqID >= 0 && hz % SpeedMultipliers[mulID] == 0)
                    return SpeedConfigByte(mulID, freqID);
            }
            throw Exceptions.New<ArgumentOutOfRangeException>();
        }

        /// <summary>
        /// Takes a speed-config byte and sets the I2C clock to its speed.
        /// </summary>
        public byte I2CSpeed
        {
            set
            {
                int mulID, freqID;
                SpeedConfigByteSplit(value, out mulID, out freqID);
                this.Lib.I2CSpeedHZ = SpeedMultipliers[mulID] * SpeedFrequencies[freqID];
            }
        }

        public void Scan(CMOD cmod)
        {
            this.Lib.Scan(cmod);
        }

        public void Connect(CMOD cmod, uint portIndex)
        {
            this.Lib.Connect(cmod, portIndex);
            this.ConnectionTimeStamp = DateTime.Now;
            this.Connected.SafeInvoke(this);
        }

        public void Disconnect()
        {
            if (!this.IsConnected)
                return;
            this.Disconnecting.SafeInvoke(this);
            this.Lib.Disconnect();
            this.Disconnected.SafeInvoke(this);
        }

        #region I2C
        public byte[] I2CReadBytes(int devAddr8, int length)
        {
            return I2CReadBytes(devAddr8, new byte[0], length);
        }

        /// <summary>
        /// Writes wrData, then reads length bytes after a repeated START.
        /// </summary>
        public byte[] I2CReadBytes(int devAddr8, byte[] wrData, int length)
        {
            byte[] data;
            if (!this.I2CWriteReadStop((byte)devAddr8, wrData, length, out data))
                throw Exceptions.New<IOException>("I2C read from 0x{0:X2} failed.", devAddr8);
            return data;
        }

        public void I2CWriteBytes(int devAddr8, byte[] data)
        {
            if (!this.Lib.I2CWriteStop((byte)devAddr8, data, 0))
                throw Exceptions.New<IOException>("I2C write to 0x{0:X2} failed.", devAddr8);
        }

        public bool I2CExists(int devAddr8)
        {
            return this.Lib.SMBusQuick((byte)devAddr8);
        }

        /// <summary>
        /// The library reads a register given by one byte; several write bytes go out whole
        /// before the read.
        /// </summary>
        public bool I2CWriteReadStop(byte devAddr8, byte[] wrData, int readLength, out byte[] rdData)
        {
            if (wrData != null && wrData.Length > 1)
                return writeRead(devAddr8, wrData, readLength, out rdData);
            return this.Lib.I2CWriteReadStop(devAddr8, wrData, readLength, out rdData);
        }

        /// <summary>
        /// Writes wrData, then reads length bytes after a repeated START, in one transfer built
        /// from the library's single I2C steps.
        /// </summary>
        private bool writeRead(byte devAddr8, byte[] wrData, int length, out byte[] rdData)
        {
            rdData = new byte[length];
            bool ok = this.Lib.I2CStart() && this.Lib.I2CWriteData((byte)(devAddr8 & 0xFE)) &&
                wrData.All(this.Lib.I2CWriteData) &&
                this.Lib.I2CRepeatedStart() && this.Lib.I2CWriteData((byte)(devAddr8 | 1));
            for (int i = 0; ok && i < length; i++)
                ok = (i + 1 < length) ? this.Lib.I2CReadACKMore(out rdData[i]) : this.Lib.I2CReadNACKLast(out rdData[i]);
            this.Lib.I2CStop();
            return ok;
        }

        /// <summary>
        /// Runs the messages in order: a write followed by a read of the same address is one
        /// write-read transfer, other messages go alone. Fills each read message's RdBuf; stops
        /// at the first failure and returns false.
        /// </summary>
        public bool I2CTransfer(IEnumerable<I2CMsg> msgs)
        {
            I2CMsg[] list = msgs.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                I2CMsg msg = list[i];
                I2CMsg next = i + 1 < list.Length ? list[i + 1] : null;
                bool ok;
                if (msg.IsRead)
                    ok = this.Lib.I2CWriteReadStop(msg.Address, new byte[0], msg.Length, out msg.Data);
                else if (next != null && next.IsRead && next.Address == msg.Address)
                {
                    ok = this.I2CWriteReadStop(msg.Address, msg.Data, next.Length, out next.Data);
                    i++;
                }
                else
                    ok = this.Lib.I2CWriteStop(msg.Address, msg.Data, 0);
                if (!ok)
                    return false;
            }
            return true;
        }

        public class I2CMsg
        {
            internal byte Address;
            internal bool IsRead;
            internal int Length;
            internal byte[] Data = new byte[0];

            public IEnumerable<byte> RdBuf { get { return IsRead ? Data : new byte[0]; } }

            public static I2CMsg WrMsg(int devAddr8, IEnumerable<byte> data)
            {
                return new I2CMsg { Address = (byte)devAddr8, Data = data.ToArray() };
            }

            public static I2CMsg RdMsg(int devAddr8, int length)
            {
                return new I2CMsg { Address = (byte)devAddr8, IsRead = true, Length = length };
            }
        }
        #endregion

        #region SMBus (words low byte first)
        public bool SMBusQuick(byte devAddr8)
        {
            return this.Lib.SMBusQuick(devAddr8);
        }

        public bool SMBusSendByte(byte devAddr8, byte[] cmd)
        {
            return this.Lib.I2CWriteStop(devAddr8, cmd, 0);
        }

        public bool SMBusReceiveByte(byte devAddr8, out byte data)
        {
            byte[] rd;
            bool ok = this.Lib.I2CWriteReadStop(devAddr8, new byte[0], 1, out rd);
            data = ok ? rd[0] : (byte)0;
            return ok;
        }

        public bool SMBusWriteByte(byte devAddr8, byte[] cmd, byte data)
        {
            return this.Lib.I2CWriteStop(devAddr8, cmd.Concat(new byte[] { data }).ToArray(), 0);
        }

        public bool SMBusReadByte(byte devAddr8, byte[] cmd, out byte data)
        {
            byte[] rd;
            bool ok = this.I2CWriteReadStop(devAddr8, cmd, 1, out rd);
            data = ok ? rd[0] : (byte)0;
            return ok;
        }

        public bool SMBusWriteWord(byte devAddr8, byte[] cmd, ushort word)
        {
            return this.Lib.I2CWriteStop(devAddr8, cmd.Concat(new byte[] { word.LowerByte(), word.UpperByte() }).ToArray(), 0);
        }

        public bool SMBusReadWord(byte devAddr8, byte[] cmd, out ushort word)
        {
            byte[] rd;
            bool ok = this.I2CWriteReadStop(devAddr8, cmd, 2, out rd);
            word = ok ? (ushort)(rd[0] | (rd[1] << 8)) : (ushort)0;
            return ok;
        }

        /// <summary>
        /// Reads the alert response address (0x19); the byte read is the alerting device's
        /// address.
        /// </summary>
        public bool SMBusAlertResponse(out byte devAddr8)
        {
            byte[] rd;
            bool ok = this.Lib.I2CAlertRespons(0x19, new byte[0], 1, out rd);
            devAddr8 = ok ? rd[0] : (byte)0;
            return ok;
        }

        public bool SMBusHostWrite(byte devAddr8, ushort word)
        {
            return this.Lib.I2CHostWriteStop(devAddr8, new byte[] { word.LowerByte(), word.UpperByte() }, 0);
        }

        /// <summary>
        /// Write the command and word, then read the reply word after a repeated START.
        /// </summary>
        public bool SMBusProcessCall(byte devAddr8, byte[] cmd, ushort word, out ushort reply)
        {
            byte[] rd;
            bool ok = writeRead(devAddr8, cmd.Concat(new byte[] { word.LowerByte(), word.UpperByte() }).ToArray(), 2, out rd);
            reply = (ushort)(rd[0] | (rd[1] << 8));
            return ok;
        }

        public bool SMBusWriteBlock(byte devAddr8, byte[] cmd, byte count, byte[] data)
        {
            return this.Lib.I2CWriteStop(devAddr8, cmd.Concat(new byte[] { count }).Concat(data).ToArray(), 0);
        }

        /// <summary>
        /// Reads the count byte and readLengthExpected data bytes; count is what the device
        /// reports.
        /// </summary>
        public bool SMBusReadBlock(byte devAddr8, byte[] cmd, out byte count, out byte[] data, uint readLengthExpected)
        {
            byte[] rd;
            bool ok = this.I2CWriteReadStop(devAddr8, cmd, (int)readLengthExpected + 1, out rd);
            count = ok ? rd[0] : (byte)0;
            data = ok ? rd.Skip(1).ToArray() : new byte[0];
            return ok;
        }
        #endregion

        #region SPI and GPIO
        public bool SPITransfer(IEnumerable<byte> mosiData, out byte[] misoData)
        {
            return this.Lib.SPITransfer(mosiData.ToArray(), out misoData);
        }

        public bool SPIWriteBytes(byte[] mosiData)
        {
            return this.Lib.SPITransfer(mosiData);
        }

        /// <summary>
        /// A pin by its connector name (K1 ... K15PRIME); null when there is none.
        /// </summary>
        public PinInfo GPIOGetInfo(string expr)
        {
            SPICSPinID pin;
            if (Enum.TryParse(expr.Trim(), true, out pin) && Enum.IsDefined(typeof(SPICSPinID), pin))
                return new PinInfo((int)pin);
            return null;
        }
        #endregion
    }
}
