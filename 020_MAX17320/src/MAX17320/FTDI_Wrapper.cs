using System;
using System.Linq;
using System.Data;

using FTD2XX_NET;

namespace MAX17320
{
    /// <summary>
    /// Drives the second channel of a dual-channel FTDI adapter in MPSSE mode. On the low byte, bit
    /// 0 is SCL and bit 1 is SDA. Most methods only append commands to MPSSEbuffer at
    /// NumBytesToSend; nothing reaches the chip until a Send_Data overload runs.
    /// </summary>
    class FTDI_Wrapper
    {
        //Constants
        //Equates for the SetclockPins function (CK0 is the LSB)
        private const byte
            I2C_Dir_SDAin_SCLin = 0x00,
            I2C_Dir_SDAin_SCLout = 0x01,
            I2C_Dir_SDAout_SCLout = 0x03,
            I2C_Dir_SDAout_SCLin = 0x02,
            I2C_Data_SDAhi_SCLhi = 0x03,
            I2C_Data_SDAlo_SCLhi = 0x01,
            I2C_Data_SDAlo_SCLlo = 0x00,
            I2C_Data_SDAhi_SCLlo = 0x02;

        //MPSSE command equates
        // Clock Data Bytes In and Out LSB first using +ve clock edge MSB first
        private const byte MSB_FALLING_EDGE_CLOCK_BYTE_IN = 0x24;
        /// <summary>
        /// The MPSSE byte and bit opcodes take a length field of "count minus one". A byte length
        /// of 0x0000 moves one byte, and a bit length of 0x00 moves one bit.
        /// </summary>
        private const byte MSB_RISING_EDGE_CLOCK_BYTE_IN = 0x20;
        private const byte MSB_FALLING_EDGE_CLOCK_BYTE_OUT = 0x11;
        // Clock Data Bits In and Out LSB first using +ve clock edge MSB first
        private const byte MSB_DOWN_EDGE_CLOCK_BIT_IN = 0x26;
        private const byte MSB_UP_EDGE_CLOCK_BYTE_IN = 0x20;
        private const byte MSB_UP_EDGE_CLOCK_BYTE_OUT = 0x10;
        private const byte MSB_RISING_EDGE_CLOCK_BIT_IN = 0x22;
        private const byte MSB_FALLING_EDGE_CLOCK_BIT_OUT = 0x13;

        //Clock configuration
        //Dependent on the clock divisor
        private const uint ClockDivisor = 0x257u;

        //Variables
        FTDI myFtdiDevice;
        FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;
        uint NumBytesToSend = 0;    //Holds the number of bytes of data to be sent to the FTDI chip.
        uint NumBytesToRead = 0;    //Holds the number of bytes of data to be read from the FTDI chip.
        uint NumBytesSent = 0;  //Count of how many bytes were successfully sent to the FTDI chip.
        uint NumBytesRead = 0;  //Count of how many bytes were successfully received from the FTDI chip.
        /// <summary>
        /// Commands accumulate here until sent. One long 1-Wire reset adds about 1,920 delay bytes
        /// through Wait(960), so a sequence must be flushed before it outgrows 65,536 bytes.
        /// </summary>
        byte[] MPSSEbuffer = new byte[65536];	//Buffer for bytes to be sent        
        byte[] InputBuffer = new byte[65536];
        byte[] InputBuffer2 = new byte[65536];
        uint BytesAvailable = 0;
        bool I2C_Ack = false;
        byte AppStatus = 0x00;     //Holds the status of the last function called.
        byte I2C_Status = 0x00;    //Holds the status of the last I2C function called.
        byte OneWire_Status = 0x00;    //Holds the status of the last OneWire function called.
        /// <summary>
        /// 1-Wire pin map on the low byte: bit 2 carries the bus data and bit 0 carries the
        /// overdrive select. A direction of 0x05 drives both pins; 0x01 releases bit 2 so the line
        /// floats high.
        /// </summary>
        byte OneWireDataLow = 0x00, OneWireDataHigh = 0x04, OneWireSetOD = 0x01;
        byte OneWireDirSet = 0x05, OneWireDirRelease = 0x01;
        public bool Running = true;
        bool DeviceOpen = false;
        byte GPIO_Low_Dat = 0x00;
        byte GPIO_Low_Dir = 0x00;
        byte ADbusReadVal = 0x00;
        byte ACbusReadVal = 0x00;

        /// <summary>
        /// Delay pairs used by the 1-Wire code, indexed by overDrive: [0] is standard speed and [1]
        /// is overdrive. Units are half-microseconds as passed to Wait, so overDrive must be 0 or
        /// 1.
        /// </summary>
        ushort[] A = { 12, 2 }, B = { 128, 15 }, C = { 120, 15 }, D = { 20, 5 }, E = { 18, 2 }, F = { 110, 14 }, G = { 0, 5 }, H = { 960, 140 }, I = { 140, 17 }, J = { 820, 80 };

        public FTDI_Wrapper()
        {
            myFtdiDevice = new FTDI();            
        }

        public void FTDI_Close()
        {
            myFtdiDevice.Close();
        }
        /// <summary>
        /// Opens the first adapter channel whose serial is "B", whose description matches, and
        /// whose flags bit 0 (already opened) is clear. When nothing matches, it returns the status
        /// of the last operation, which starts as FT_OK.
        /// </summary>
        public FTDI.FT_STATUS Connect()
        {
            FTDI.FT_DEVICE_INFO_NODE[] deviceList = new FTDI.FT_DEVICE_INFO_NODE[16];

            myFtdiDevice.GetDeviceList(deviceList);
                        
            // The list is sized for 16 entries; null slots are skipped so unfilled entries are
            // ignored.
            FTDI.FT_DEVICE_INFO_NODE[] FTDI_B_Device = deviceList.Where(d => d != null && d.SerialNumber.Length == 1 && d.SerialNumber.ToString().Equals("B") && d.Description.ToString().Equals("Dual RS232-HS B") && (d.Flags & 0x1) == 0x0).ToArray();

            if (FTDI_B_Device.Length != 0)
            {
                ftStatus = myFtdiDevice.OpenBySerialNumber(FTDI_B_Device[0].SerialNumber.ToString());
            }

            return ftStatus;
        }

        /// <summary>
        /// Opens each matching channel in turn and keeps the first one where the device at 0x6C
        /// answers. Any channel without an answer is closed again, so on FT_DEVICE_NOT_FOUND no
        /// handle is left open.
        /// </summary>
        public FTDI.FT_STATUS Scan()
        {
            FTDI.FT_DEVICE_INFO_NODE[] deviceList = new FTDI.FT_DEVICE_INFO_NODE[16];

            myFtdiDevice.GetDeviceList(deviceList);

            FTDI.FT_DEVICE_INFO_NODE[] FTDI_B_Device = deviceList.Where(d => d != null && d.SerialNumber.Length == 1 && d.SerialNumber.ToString().Equals("B") && d.Description.ToString().Equals("Dual RS232-HS B") && (d.Flags & 0x1) == 0x0).ToArray();

            if (FTDI_B_Device.Length != 0)
            {
                bool Slave_Present = false;
                for(int i = 0; i < FTDI_B_Device.Length; i++)
                {
                    ftStatus = myFtdiDevice.OpenBySerialNumber(FTDI_B_Device[i].SerialNumber.ToString());

                    I2C_ConfigureMpsse();

                    // 0x6C is passed to the byte-send routine as given and is not shifted, so it
                    // is already the full address byte on the wire.
                    Slave_Present = Check_Slave(0x6C);
                    if (Slave_Present)
                        return FTDI.FT_STATUS.FT_OK;
                    else
                        myFtdiDevice.Close();
                }
            }

            return FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        /// <summary>
        /// Sends start, one byte and stop in a single write, then reads back the one ACK sample the
        /// byte routine queued. Bit 0 of that sample set means NACK. A failed read also counts as
        /// absent.
        /// </summary>
        public bool Check_Slave(byte I2CAddress)
        {
            bool Slave_Present = false;

            I2C_SetStart();

            I2C_SendByteAndCheckACK(I2CAddress);

            I2C_SetStop();

            Send_Data();

            //Check ACK/NACK
            FTDI.FT_STATUS status1 = Receive_Data(1, out byte[] Byte1);
            // The 100 ms pause comes after the read, so it only spaces out repeated probes.
            System.Threading.Thread.Sleep(100);
            if (status1 != FTDI.FT_STATUS.FT_OK)
            {                
                Slave_Present = false;
            }
            else if ((Byte1[0] & 0x01) > 0) //We got a NACK. Slave not present 
            {               
                Slave_Present = false;
            }
            else //We got an ACK. Slave is present
            {               
                Slave_Present = true;
            }

            return Slave_Present;
        }

        /// <summary>
        /// Resets the chip into MPSSE mode, checks command sync, then sets clocking and releases
        /// both I2C lines. It returns 1 on any failure and 0 on success.
        /// </summary>
        public byte I2C_ConfigureMpsse()
        {
            // These locals hide the fields of the same name, so only this method's released pin
            // state is sent here.
            byte GPIO_Low_Dat = 0x00;
            byte GPIO_Low_Dir = 0x00;

            NumBytesToSend = 0;
            ftStatus = FTDI.FT_STATUS.FT_OK;

            // Each status is OR-ed in, so any non-zero result makes the check below fail. The
            // individual failing call is not kept.
            ftStatus |= myFtdiDevice.SetTimeouts(5000, 5000);

            ftStatus |= myFtdiDevice.SetLatency(16);

            ftStatus |= myFtdiDevice.SetFlowControl(FTDI.FT_FLOW_CONTROL.FT_FLOW_RTS_CTS, 0x0, 0x0);

            ftStatus |= myFtdiDevice.SetBitMode((byte)0x0, (byte)0x0);

            // Mode 0 resets the bit mode first; mode 0x02 then enables MPSSE. Skipping the reset
            // can leave the engine in a state set by an earlier run.
            ftStatus |= myFtdiDevice.SetBitMode((byte)0x0, (byte)0x2);

            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {                
                return 1;
            }
            // Stale bytes in the receive queue would be taken as the sync reply below.
            I2C_Status = FlushBuffer();

            NumBytesToSend = 0;

            // 0xAA is an invalid MPSSE opcode. The engine answers with 0xFA followed by the bad
            // opcode, which proves that commands and replies are aligned.
            MPSSEbuffer[NumBytesToSend++] = 0xAA;

            I2C_Status = Send_Data(NumBytesToSend);
            if (I2C_Status != 0) return 1;

            NumBytesToRead = 0x02;
            I2C_Status = Receive_Data(2);

            if (I2C_Status != 0) return 1;

            //We should have 250 170 in the input buffers
            if (InputBuffer2[0] == 0xFA && InputBuffer2[1] == 0xAA)
            {
            }
            else
            {                
                return 1;
            }

            NumBytesToSend = 0;
            // A second check with 0xAB guards against a leftover 0xFA 0xAA pair giving a false
            // match.
            MPSSEbuffer[NumBytesToSend++] = 0xAB;
            I2C_Status = Send_Data(NumBytesToSend);
            if (I2C_Status != 0) return 1;

            NumBytesToRead = 0x02;
            I2C_Status = Receive_Data(2);

            if (I2C_Status != 0) return 1;

            //We should have 250 171 in the input buffers
            if (InputBuffer2[0] == 0xFA && InputBuffer2[1] == 0xAB)
            {
            }
            else
            {                
                return 1;
            }


            NumBytesToSend = 0;
            MPSSEbuffer[NumBytesToSend++] = 0x8A;	// Turn off divide by 5
            MPSSEbuffer[NumBytesToSend++] = 0x97;	// Turn off adaptive clocking
            // Three-phase clocking holds data for a half period on both edges, which keeps SDA
            // stable while SCL is high, as I2C requires.
            MPSSEbuffer[NumBytesToSend++] = 0x8C;	// Enable 3 phase data clocking, data valid on both clock edges for I2C
            MPSSEbuffer[NumBytesToSend++] = 0x86;	// Set the clock divisor
            MPSSEbuffer[NumBytesToSend++] = (byte)(ClockDivisor & 0xFF);
            MPSSEbuffer[NumBytesToSend++] = (byte)((ClockDivisor >> 8) & 0xFF); // Set 0xValueH of clock divisor
            MPSSEbuffer[NumBytesToSend++] = 0x85; //Turn off loop back

            // Data bits 0..2 are always 0. Lines are released by making them inputs, never by
            // driving them high, so the bus behaves as open drain.
            GPIO_Low_Dat = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits
            GPIO_Low_Dir = (byte)(0x00 | (GPIO_Low_Dir & ~0x07));	// Preserve low direction bits                      

            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir;

            I2C_Status = Send_Data(NumBytesToSend);
            if (I2C_Status != 0)
            {                
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Appends the commands to read one byte and then answer ACK (true) or NACK (false). The
        /// read byte comes back only after a later send and receive.
        /// </summary>
        public void I2C_ReadByte(bool ACK = true)
        {
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            // Only SCL is driven (direction 0x01), so the slave can drive SDA while the byte is
            // clocked in.
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            //Clock in the data byte
            MPSSEbuffer[NumBytesToSend++] = (byte)(MSB_RISING_EDGE_CLOCK_BYTE_IN);
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x0;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            // SDA becomes an output again to send the acknowledge bit.
            GPIO_Low_Dir_Temp = (byte)((0x02 | 0x01) | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)(0x80);
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            // Send the ACK/NACK bit
            MPSSEbuffer[NumBytesToSend++] = MSB_FALLING_EDGE_CLOCK_BIT_OUT;
            // A bit length of 0 sends one bit. The MSB goes first, so 0x00 gives ACK (SDA low) and
            // 0xFF gives NACK.
            MPSSEbuffer[NumBytesToSend++] = (byte)0x00;
            if (ACK)
                MPSSEbuffer[NumBytesToSend++] = (byte)(0x00); //ACK
            else
                MPSSEbuffer[NumBytesToSend++] = (byte)(0xFF); //NO ACK

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)(0x80);
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            // 0x87 makes the chip return the queued input right away instead of waiting for the
            // latency timer.
            MPSSEbuffer[NumBytesToSend++] = (byte)(0x87);	// Command to send response to the host
        }

        /// <summary>
        /// Performs one read transaction after a start already queued by the caller. It sends the
        /// address with the read bit, samples the ACK, reads two bytes, then ACKs the first and
        /// NACKs the second. It expects 3 reply bytes.
        /// </summary>
        public byte I2C_Read2BytesWithAddr(byte Address)
        {
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            NumBytesToSend = 0;

            // A 7-bit address becomes the address byte; for example, 0x36 becomes 0x6D with the
            // read bit set.
            Address <<= 0x01;       //shift regiter one bit 
            Address |= 0x01;        //OR with 0x01 to set the LSB, read bit

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)((0x02 | 0x01) | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_FALLING_EDGE_CLOCK_BYTE_OUT;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = Address;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_RISING_EDGE_CLOCK_BIT_IN;
            // A bit length of 0 samples the single ACK bit, which becomes reply byte 0.
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = MSB_RISING_EDGE_CLOCK_BYTE_IN;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x0;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)((0x02 | 0x01) | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_FALLING_EDGE_CLOCK_BIT_OUT;
            MPSSEbuffer[NumBytesToSend++] = 0x00;
            MPSSEbuffer[NumBytesToSend++] = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            // Reply bytes 1 and 2 are the two data bytes, in bus order.
            MPSSEbuffer[NumBytesToSend++] = MSB_RISING_EDGE_CLOCK_BYTE_IN;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x0;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)((0x02 | 0x01) | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_FALLING_EDGE_CLOCK_BIT_OUT;
            MPSSEbuffer[NumBytesToSend++] = 0x00;
            MPSSEbuffer[NumBytesToSend++] = 0xFF;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = 0x87;	// Command to send response to the host

            I2C_Status = Send_Data(NumBytesToSend);
            if (I2C_Status != 0)
            {                
                return 1;
            }

            I2C_Status = Receive_Data(0x03);
            if (I2C_Status != 0)
            {                
                return 1;
            }
            // Bit 0 of the ACK sample is tested; 0 means the address was acknowledged.
            if ((InputBuffer2[0] & 0x01) == 0x00)
            {
                I2C_Ack = true;
            }
            else
            {
                I2C_Ack = false;
            }

            // The data bytes are moved down so callers find them at InputBuffer2[0] and [1].
            InputBuffer2[0] = InputBuffer2[1];
            InputBuffer2[1] = InputBuffer2[2];

            return 0;
        }

        /// <summary>
        /// Appends the address byte with its R/W bit, plus one ACK sample. The caller must send and
        /// then read one byte.
        /// </summary>
        public void I2C_SendDeviceAddrAndCheckACK(byte Address, bool Read)
        {
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            Address <<= 0x01;       //shift regiter one bit 
            if (Read)
                Address |= 0x01;        //OR with 0x01 to set the LSB, read bit

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)((0x02 | 0x01) | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_FALLING_EDGE_CLOCK_BYTE_OUT;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = Address;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_RISING_EDGE_CLOCK_BIT_IN;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x87;	// Command to send response to the host            
        }

        /// <summary>
        /// Appends one data byte and one ACK sample. Each call adds one byte to the expected reply.
        /// </summary>
        public void I2C_SendByteAndCheckACK(byte DataByteToSend)
        {
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)((0x02 | 0x01) | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_FALLING_EDGE_CLOCK_BYTE_OUT;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = DataByteToSend;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_RISING_EDGE_CLOCK_BIT_IN;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x87;	// Command to send response to the host
        }

        public void I2C_SendByteAndCheckACK2(byte DataByteToSend)
        {
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)((0x02 | 0x01) | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_FALLING_EDGE_CLOCK_BYTE_OUT;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = DataByteToSend;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_RISING_EDGE_CLOCK_BIT_IN;
            MPSSEbuffer[NumBytesToSend++] = 0x0;
            MPSSEbuffer[NumBytesToSend++] = 0x87;	// Command to send response to the host
        }

        public void I2C_SendByteAndCheckACK3(byte DataByteToSend)
        {
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)((0x02 | 0x01) | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = (byte)0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            // Sends the byte one bit at a time, always from the MSB, shifting left after each bit.
            // After 8 shifts DataByteToSend is 0, so the byte opcode that follows clocks out 0x00.
            for (int i = 0; i < 8; i++)
            {
                MPSSEbuffer[NumBytesToSend++] = 0x12;
                MPSSEbuffer[NumBytesToSend++] = 0x00;
                MPSSEbuffer[NumBytesToSend++] = DataByteToSend;
                DataByteToSend <<= 0x01;
            }

            MPSSEbuffer[NumBytesToSend++] = MSB_FALLING_EDGE_CLOCK_BYTE_OUT;
            MPSSEbuffer[NumBytesToSend++] = 0x00;
            MPSSEbuffer[NumBytesToSend++] = 0x00;
            MPSSEbuffer[NumBytesToSend++] = DataByteToSend;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));    // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            MPSSEbuffer[NumBytesToSend++] = MSB_RISING_EDGE_CLOCK_BIT_IN;
            MPSSEbuffer[NumBytesToSend++] = 0x00;
            MPSSEbuffer[NumBytesToSend++] = 0x87;	// Command to send response to the host
        }

        /// <summary>
        /// Start condition: both lines released, then SDA pulled low while SCL is released, then
        /// SCL pulled low. Each state is written six times so that each phase lasts long enough.
        /// </summary>
        public void I2C_SetStart()
        {
            byte i;
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x00 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            // A direction of 0x02 drives only SDA low; SCL stays released high.
            GPIO_Low_Dir_Temp = (byte)(0x02 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //SDA Drop first                
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | 0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            // Set I2C line states
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //Now SCL drops too
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
        }

        public void I2C_SetRepeatedStart()
        {
            byte i;
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x00 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            // The released state is held 36 times here instead of 6, giving the bus a longer idle
            // time before the repeated start.
            for (i = 0; i < 36; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //SDA Drop first
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));  // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | 0x01 | (GPIO_Low_Dir & ~0x07));  // Preserve low direction bits                                                         

            // Set I2C line states
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //Now SCL drops too
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
        }

        /// <summary>
        /// Same as I2C_SetStart, but it ends by releasing SDA while SCL is held low.
        /// </summary>
        public void I2C_SetStart2()
        {
            byte i;
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x00 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //SDA Drop first
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | 0x01 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //Now SCL drops too
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));  // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x00 | 0x01 | (GPIO_Low_Dir & ~0x07));  // Preserve low direction bits                            

            // Set I2C line states
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //Release SDA, keep SCL low
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
        }

        /// <summary>
        /// Stop condition: both lines low, then SCL released, then SDA released while SCL is high.
        /// Each state is repeated six times for timing.
        /// </summary>
        public void I2C_SetStop()
        {
            byte i;
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | 0x01 | (GPIO_Low_Dir & ~0x07)); // Preserve low direction bits                

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //SCL rises first
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));  // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x00 | (GPIO_Low_Dir & ~0x07));  // Preserve low direction bits                            
            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }
        }

        public void I2C_SetStop2()
        {
            byte i;
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | 0x01 | (GPIO_Low_Dir & ~0x07));	// Preserve low direction bits                

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x02 | (GPIO_Low_Dir & ~0x07));    // Preserve low direction bits                   

            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;  //SCL rises first
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));  // Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x00 | (GPIO_Low_Dir & ~0x07));  // Preserve low direction bits                            
            for (i = 0; i < 6; i++)
            {
                // Set I2C line states
                MPSSEbuffer[NumBytesToSend++] = 0x80;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
                MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;
            }
        }

        /// <summary>
        /// Sends immediately, releasing SDA and SCL. It discards any commands already queued
        /// because the count is reset first.
        /// </summary>
        public byte I2C_SetLineStatesIdle()
        {
            byte GPIO_Low_Dat_Temp = 0x00;
            byte GPIO_Low_Dir_Temp = 0x00;

            NumBytesToSend = 0;

            GPIO_Low_Dat_Temp = (byte)(0x00 | (GPIO_Low_Dat & ~0x07));	// Preserve low data bits                
            GPIO_Low_Dir_Temp = (byte)(0x00 | (GPIO_Low_Dir & ~0x07));  // Preserve low direction bits

            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dat_Temp;
            MPSSEbuffer[NumBytesToSend++] = GPIO_Low_Dir_Temp;

            I2C_Status = Send_Data(NumBytesToSend);

            if (I2C_Status != 0)
                return 1;

            return 0;
        }

        public byte I2C_GetGPIOValuesLow()
        {
            NumBytesToSend = 0;

            MPSSEbuffer[NumBytesToSend++] = 0x81;
            MPSSEbuffer[NumBytesToSend++] = 0x87;

            I2C_Status = Send_Data(NumBytesToSend);

            if (I2C_Status != 0)
                return 1;

            I2C_Status = Receive_Data(0x01);
            if (I2C_Status != 0)
                return 1;

            // Bits 0..2 are the I2C pins, so they are masked out of the stored GPIO value.
            ADbusReadVal = (byte)(InputBuffer2[0] & 0xF8);

            return 0;
        }

        public byte I2C_SetGPIOValuesHigh(byte ACbusDir, byte ACbusVal)
        {
            NumBytesToSend = 0;

            MPSSEbuffer[NumBytesToSend++] = 0x82;
            MPSSEbuffer[NumBytesToSend++] = ACbusVal;
            MPSSEbuffer[NumBytesToSend++] = ACbusDir;

            I2C_Status = Send_Data(NumBytesToSend);

            if (I2C_Status != 0)
                return 1;

            return 0;
        }

        public byte I2C_GetGPIOValuesHigh()
        {
            NumBytesToSend = 0;

            MPSSEbuffer[NumBytesToSend++] = 0x83;
            MPSSEbuffer[NumBytesToSend++] = 0x87;

            I2C_Status = Send_Data(NumBytesToSend);

            if (I2C_Status != 0)
                return 1;

            I2C_Status = Receive_Data(0x01);
            if (I2C_Status != 0)
                return 1;

            ACbusReadVal = InputBuffer2[0];

            return 0;
        }

        public byte SetDataBitsLowByte(byte ADbusDir, byte ADbusVal)
        {
            // Queues only; it returns 1 without sending anything.
            MPSSEbuffer[NumBytesToSend++] = 0x80;
            MPSSEbuffer[NumBytesToSend++] = ADbusVal;
            MPSSEbuffer[NumBytesToSend++] = ADbusDir;

            return 0x01;
        }

        /// <summary>
        /// Each 0x85 byte is treated as half a microsecond of bus time, so the loop writes 2 bytes
        /// per unit; for example, Wait(12) appends 24 bytes. halfMicroSeconds times 2 is computed
        /// as an int, so there is no ushort wraparound.
        /// </summary>
        public byte Wait(ushort halfMicroSeconds)
        {
            int i;
            for (i = 0; i < halfMicroSeconds * 2; i++)
            {
                MPSSEbuffer[NumBytesToSend++] = 0x85;	// Dummy command used as a delay
            }
            return 0x01;
        }

        /// <summary>
        /// Turns divide-by-5 back on. After this, the I2C clock settings from I2C_ConfigureMpsse no
        /// longer apply.
        /// </summary>
        public byte ConfigureOneWire()
        {
            MPSSEbuffer[NumBytesToSend++] = 0x8B;	// Turn divide by 5 on
            MPSSEbuffer[NumBytesToSend++] = 0x86;	// clock divisor (irrelevant for setting pins, but send for library function)
            MPSSEbuffer[NumBytesToSend++] = 0x00;	// Clockdivisor (LSB part) 
            MPSSEbuffer[NumBytesToSend++] = 0x00;	// CLockdivisor (MSB part)

            OneWire_Status = Send_Data(NumBytesToSend);
            if (OneWire_Status != 0)
            {                
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Queues a low-byte read plus an immediate flush, so each call adds exactly one byte to
        /// the reply.
        /// </summary>
        public byte GetDataBitsLowByte()
        {
            MPSSEbuffer[NumBytesToSend++] = 0x81;
            MPSSEbuffer[NumBytesToSend++] = 0x87;

            return 0;
        }

        /// <summary>
        /// A 1 bit uses a short low pulse (A) and then a long release (B). A 0 bit uses a long low
        /// pulse (C) and then a short recovery (D). overDrive must be 0 or 1 to index the arrays.
        /// </summary>
        public void OneWireWriteBit(byte overDrive, int bit)
        {
            if (bit > 0)
            {
                byte value = (byte)(OneWireDataLow | (overDrive & OneWireSetOD));

                SetDataBitsLowByte(OneWireDirSet, value);
                Wait(A[overDrive]);

                value = (byte)(OneWireDataHigh | (overDrive & OneWireSetOD));
                SetDataBitsLowByte(OneWireDirRelease, value);

                Wait(B[overDrive]);
            }
            else
            {
                byte value = (byte)(OneWireDataLow | (overDrive & OneWireSetOD)); // Drive bus low

                SetDataBitsLowByte(OneWireDirSet, value);
                Wait(C[overDrive]);

                value = (byte)(OneWireDataHigh | (overDrive & OneWireSetOD)); // Release the bus
                SetDataBitsLowByte(OneWireDirRelease, value);

                Wait(D[overDrive]);
            }
        }

        /// <summary>
        /// Pulls the line low briefly, releases it, waits E, then samples. The sample arrives later
        /// as one reply byte, with the bus level in bit 2.
        /// </summary>
        public void OneWireReadBit(byte overDrive)
        {
            byte value = (byte)(OneWireDataLow | (overDrive & OneWireSetOD));

            SetDataBitsLowByte(OneWireDirSet, value);
            Wait(A[overDrive]);

            value = (byte)(OneWireDataHigh | (overDrive & OneWireSetOD)); // Release the line
            SetDataBitsLowByte(OneWireDirRelease, value);
            Wait(E[overDrive]);

            GetDataBitsLowByte();
            Wait(F[overDrive]);
        }

        /// <summary>
        /// Queues a reset pulse and a sample of the presence window, then sends and reads one byte.
        /// result is bit 2 of that sample, so 0 means a device pulled the line low. The method
        /// returns 1 on timeout or read failure and 0 otherwise.
        /// </summary>
        public int OneWireReset(byte overDrive, out int result)
        {            
            Wait(G[overDrive]);
            byte value = (byte)(OneWireDataLow | (overDrive & OneWireSetOD));
            SetDataBitsLowByte(OneWireDirSet, value);
            Wait(H[overDrive]);

            value = (byte)(OneWireDataHigh | (overDrive & OneWireSetOD));
            SetDataBitsLowByte(OneWireDirRelease, value);

            Wait(I[overDrive]);

            result = 0;

            GetDataBitsLowByte();

            Wait(J[overDrive]);

            OneWire_Status = Send_Data();

            uint TimeOut = 0;
            bool TimeExpired = false;
            // This is a bounded busy poll of about 10,000 queue checks with no sleep; it is not a
            // fixed time.
            while(GetRxBytesAvailable() < 1u)
            {
                if (TimeOut > 10000)
                {
                    TimeExpired = true;
                    break;
                }

                TimeOut++;
            }

            if (Receive_Data(0x01, out byte[] ReceivedBuffer) != 0 | TimeExpired)
            {
                return 1;
            }

            if (ReceivedBuffer.Length >= 1)
            {
                result = Convert.ToInt32((ReceivedBuffer[0] & 0x04) >> 0x02);
            }
            else
                result = 1;

            return 0;
        }

        /// <summary>
        /// Sends bits LSB first, so 0xA5 goes out as 1,0,1,0,0,1,0,1. The whole byte is sent in one
        /// write.
        /// </summary>
        public int OneWireWriteByte(byte overDrive, int data)
        {
            for (int i = 0; i < 8; i++)
            {
                OneWireWriteBit(overDrive, data & 0x01);
                data >>= 1;
            }
            return Send_Data();
        }

        /// <summary>
        /// Queues eight read slots and sends them together, then waits for all 8 sample bytes.
        /// </summary>
        public int OneWireReadByte(byte overDrive, out int readbyte)
        {
            readbyte = 0x00;
            int result;
            int i;
            for (i = 0; i < 8; i++)
            {
                OneWireReadBit(overDrive);
            }
            OneWire_Status = Send_Data();

            uint TimeOut = 0;
            bool TimeExpired = false;
            while (GetRxBytesAvailable() < 8)
            {
                if (TimeOut > 10000)
                {
                    TimeExpired = true;
                    break;
                }

                TimeOut++;
            }

            if (Receive_Data(0x08, out byte[] ReceivedBuffer) != 0 | TimeExpired)
            {
                result = 1;
                return result;
            }

            if (ReceivedBuffer.Length >= 8)
            {
                for (int bitcount = 0; bitcount < 8; bitcount++)
                {
                    // Bit 2 of sample n becomes bit n of the result (LSB first). For example,
                    // samples with bit 2 set at positions 0 and 2 give 0x05.
                    readbyte = readbyte | (Convert.ToInt32(((ReceivedBuffer[bitcount] & 0x04) >> 0x02) << bitcount));
                }
                result = 0;
            }
            else
                result = 1;

            return result;
        }

        /// <summary>
        /// Reads until BytesToRead bytes have arrived and copies them into InputBuffer2 starting at
        /// index 0. Everything that is available is read, so the total can exceed the request.
        /// </summary>
        public byte Receive_Data(uint BytesToRead)
        {
            //Receive response from the device for request sent

            uint BytesAvailable_Local = 0;
            uint Timeout = 0;
            bool TimedOut = false;
            uint TotalBytesRead = 0;
            uint index_Local = 0;

            uint NumBytesRead_Local = 0;

            while (TotalBytesRead < BytesToRead && TimedOut == false)
            {
                //Assume that the TX queue is empty.
                //Check for Rx data available
                ftStatus = myFtdiDevice.GetRxBytesAvailable(ref BytesAvailable_Local);

                //Check there are some bytes available.
                if (BytesAvailable_Local > 0 && ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    //Read from the driver's input buffer. We know we cannot receive more than BytesToRead
                    ftStatus = myFtdiDevice.Read(InputBuffer, BytesAvailable_Local, ref NumBytesRead_Local);

                    // A short read or a driver error is reported at once as 1. Bytes read so far
                    // remain in InputBuffer2.
                    if (BytesAvailable_Local == NumBytesRead_Local && ftStatus == FTDI.FT_STATUS.FT_OK)
                    {
                        //Load our local buffer with what we have received from the PC driver
                        for (uint i = 0; i < NumBytesRead_Local; i++)
                        {
                            InputBuffer2[index_Local] = InputBuffer[i];
                            index_Local++;
                        }
                        TotalBytesRead = TotalBytesRead + NumBytesRead_Local;
                    }
                    else
                    {
                        return 1;
                    }

                    //Not a sensible timeout check - will take no more account of the amount of data requested.
                    Timeout++;
                    // The counter only advances after a read that returned data. While no data
                    // arrives the loop keeps polling without a limit.
                    if (Timeout == 5000)
                    {
                        TimedOut = true;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(0);
                    }
                }
            }
            NumBytesRead = TotalBytesRead;//Update the size of the receive queue

            if (TimedOut)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same as the other overload, but it also returns the bytes from the last read call only.
        /// If nothing is read, receivedData is a single zero byte.
        /// </summary>
        public FTDI.FT_STATUS Receive_Data(uint BytesToRead, out byte[] receivedData)
        {
            //Receive response from the device for request sent

            uint BytesAvailable_Local = 0;
            uint Timeout = 0;
            bool TimedOut = false;
            uint TotalBytesRead = 0;
            uint index_Local = 0;

            uint NumBytesRead_Local = 0;

            receivedData = new byte[0x01];

            while (TotalBytesRead < BytesToRead && TimedOut == false)
            {
                //Assume that the TX queue is empty.
                //Check for Rx data available
                ftStatus = myFtdiDevice.GetRxBytesAvailable(ref BytesAvailable_Local);

                //Check there are some bytes available.
                if (BytesAvailable_Local > 0 && ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    //Read from the driver's input buffer. We know we cannot receive more than BytesToRead
                    ftStatus = myFtdiDevice.Read(InputBuffer, BytesAvailable_Local, ref NumBytesRead_Local);

                    // This array is replaced on every read call, so with multiple chunks it holds
                    // only the last one.
                    receivedData = new byte[NumBytesRead_Local];

                    if (BytesAvailable_Local == NumBytesRead_Local && ftStatus == FTDI.FT_STATUS.FT_OK)
                    {
                        //Load our local buffer with what we have received from the PC driver
                        for (uint i = 0; i < NumBytesRead_Local; i++)
                        {
                            InputBuffer2[index_Local] = InputBuffer[i];
                            receivedData[i] = InputBuffer[i];
                            index_Local++;
                        }
                        TotalBytesRead = TotalBytesRead + NumBytesRead_Local;
                    }
                    else
                    {
                        return FTDI.FT_STATUS.FT_OTHER_ERROR;
                    }
                }
                else
                {
                    // Here the counter advances only while the queue is empty. After 5,000 empty
                    // polls the method gives up and returns FT_OTHER_ERROR.
                    Timeout++;
                    if (Timeout == 5000)
                    {
                        TimedOut = true;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(0);
                    }
                }
            }
            NumBytesRead = TotalBytesRead;//Update the size of the receive queue

            if (TimedOut)
            {
                return FTDI.FT_STATUS.FT_OTHER_ERROR;
            }
            return FTDI.FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Sends the first BytesToSend bytes. It leaves NumBytesToSend at that value instead of
        /// clearing it, so the next command that appends would follow the old bytes unless the
        /// caller resets the count.
        /// </summary>
        public byte Send_Data(uint BytesToSend)
        {
            //Send the command to the device

            NumBytesToSend = BytesToSend;

            ftStatus = myFtdiDevice.Write(MPSSEbuffer, NumBytesToSend, ref NumBytesSent);

            if ((NumBytesSent != NumBytesToSend) || (ftStatus != FTDI.FT_STATUS.FT_OK))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Sends everything queued and always resets the count to 0, even on failure, so a failed
        /// sequence is discarded rather than retried.
        /// </summary>
        public byte Send_Data()
        {
            //Send the command to the device

            ftStatus = myFtdiDevice.Write(MPSSEbuffer, NumBytesToSend, ref NumBytesSent);

            if ((NumBytesSent != NumBytesToSend) || (ftStatus != FTDI.FT_STATUS.FT_OK))
            {
                NumBytesToSend = 0;
                return 1;
            }
            else
            {
                NumBytesToSend = 0;
                return 0;
            }
        }

        /// <summary>
        /// Drains any pending receive bytes into InputBuffer so that later replies start aligned.
        /// </summary>
        public byte FlushBuffer()
        {
            //Check if the receive buffer is empty
            ftStatus = myFtdiDevice.GetRxBytesAvailable(ref BytesAvailable);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                return 1;
            }

            if (BytesAvailable > 0)
            {
                ftStatus = myFtdiDevice.Read(InputBuffer, BytesAvailable, ref NumBytesRead);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    return 1;
                }
            }
            return 0;
        }

        public uint GetRxBytesAvailable()
        {
            // The driver status is ignored here. On failure the previously stored count is
            // returned.
            myFtdiDevice.GetRxBytesAvailable(ref BytesAvailable);                
            return BytesAvailable;
        }
    }
}
