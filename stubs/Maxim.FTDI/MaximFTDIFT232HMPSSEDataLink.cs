// Stand-in for Maxim.FTDI.FT232HMPSSED.MaximFTDIFT232HMPSSEDataLink of the Maxim.FTDI wrapper
// (not served by any registry; the real one drives an FT232H through the D2XX driver). Only the
// members CmodFTDILib_CSharp calls. There is no USB here: the scan finds one simulated FT232H,
// and every I2C step goes to the simulated bus (SimBus) and the devices configured on it.
// Addresses are 8-bit: bit 0 is the read/write bit.
using System;
using System.Linq;

namespace Maxim.FTDI.FT232HMPSSED
{
    public class MaximFTDIFT232HMPSSEDataLink
    {
        /// <summary>
        /// The 8-bit address of the SMBus host that host_write_byte notifies.
        /// </summary>
        private const byte SMBusHostAddr8 = 0x10;

        public bool CmodLogCommentToConsole { get; set; }

        public event Action<string> OnCmodLogComment;

        private SimBus Bus { get { return SimBus.Current; } }

        /// <summary>
        /// One line per adapter: index, serial, ID, description, type, more information.
        /// </summary>
        public bool FTDIScan(ref string[] info)
        {
            info = new string[] { "0,SIM232H0,0x04036014,Single RS232-HS,FT232H,simulated I2C bus" };
            return true;
        }

        /// <summary>
        /// Only index 0 exists. The bus, loaded from its device list on first use, starts idle.
        /// </summary>
        public bool FTDIConnect(uint index)
        {
            if (index != 0)
                return false;
            Bus.Stop();
            return true;
        }

        public void FTDIDisconnect()
        {
            Bus.Stop();
        }

        /// <summary>
        /// The simulated bus has no timing, so the clock is not kept; the bus is freed.
        /// </summary>
        public void Init_MPSSE_I2C(uint clockHz)
        {
            Bus.Stop();
        }

        public void I2C_SetSpeed(uint clockHz)
        {
        }

        public void I2C_Set_Start()
        {
            Bus.Start();
        }

        public void I2C_Set_Restart()
        {
            Bus.Start();
        }

        public void I2C_Set_Stop()
        {
            Bus.Stop();
        }

        public void ftIIC_Set_pulse_9_clocks()
        {
            Bus.Stop();
        }

        /// <summary>
        /// Returns true when the byte was acknowledged.
        /// </summary>
        public bool I2C_Send_Byte_Chk_ACK(byte data)
        {
            return Bus.Send(data);
        }

        public byte I2C_Read_Byte_with_nak()
        {
            return Bus.Read();
        }

        public byte I2C_Read_Byte_with_ack()
        {
            return Bus.Read();
        }

        public bool I2C_DeviceCheck(byte addr8)
        {
            Bus.Start();
            bool ack = Bus.Send((byte)(addr8 & 0xFE));
            Bus.Stop();
            return ack;
        }

        /// <summary>
        /// START, address with write, register, repeated START, address with read, then
        /// data.Length bytes, STOP. False when a byte is not acknowledged.
        /// </summary>
        public bool read_byte(byte addr8, byte register, ref byte[] data)
        {
            Bus.Start();
            bool ack = Bus.Send((byte)(addr8 & 0xFE)) && Bus.Send(register);
            if (ack)
                return ReadStop(addr8, data);
            Bus.Stop();
            return false;
        }

        public bool read_byte_without_addr(byte addr8, ref byte[] data)
        {
            return ReadStop(addr8, data);
        }

        /// <summary>
        /// The SMBus alert response: a read from the alert response address given.
        /// </summary>
        public bool AlertRespons(byte addr8, ref byte[] data)
        {
            return ReadStop(addr8, data);
        }

        public bool write_byte(byte addr8, byte register, byte[] data)
        {
            Bus.Start();
            bool ack = Bus.Send((byte)(addr8 & 0xFE)) && Bus.Send(register) && data.All(Bus.Send);
            Bus.Stop();
            return ack;
        }

        /// <summary>
        /// SMBus host notify: the device address, then the register and data, written to the host.
        /// </summary>
        public bool host_write_byte(byte addr8, byte register, byte[] data)
        {
            return write_byte(SMBusHostAddr8, (byte)(addr8 & 0xFE), new byte[] { register }.Concat(data).ToArray());
        }

        private bool ReadStop(byte addr8, byte[] data)
        {
            Bus.Start();
            bool ack = Bus.Send((byte)(addr8 | 1));
            for (int i = 0; ack && i < data.Length; i++)
                data[i] = Bus.Read();
            Bus.Stop();
            return ack;
        }
    }
}
