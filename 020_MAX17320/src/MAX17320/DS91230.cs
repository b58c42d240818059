/*
 * Drives a USB HID adapter that links the PC to 2-Wire and 1-Wire slave devices, turning each bus
 * operation into 8-byte command packets. Open finds the adapter among present HID interfaces by a
 * vid/pid substring, opens a handle to it and wraps it in a FileStream. Every bus method then goes
 * through Write, which adds a zero report ID in front, and Read, which removes it. Packets whose
 * eighth byte is dodone make the adapter send a reply; its first byte is compared with pass and
 * the result is kept in SlaveOK. AdaptorOK gates all I/O: after Close or any stream error, Write
 * sends nothing and Read returns eight zero bytes.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.VisualBasic;

namespace MAX17320
{
    public class DS91230
    {
		/// <summary>
		/// Reply codes and request flags. When a packet's eighth byte is dodone, the adapter sends
		/// a reply and callers compare its first byte with pass. Any other value, including fail or
		/// the zeros Read returns when the adapter is down, counts as no slave.
		/// </summary>
		protected enum Handshake : byte
		{
			pass = 0xDD,
			fail = 0xFA,
			doacknowledge = 0x01,
			dodone = 0x02
		}

		/// <summary>
		/// RST line opcodes, sent alone as the first packet byte with zeros after them by
		/// DriveRSTHigh and DriveRSTLow.
		/// </summary>
		public enum OtherCmd : byte
		{
			rsthigh = 0x3C,     // RST high command
			rstlow = 0x3B,  	// RST low command
		}

		/// <summary>
		/// Holds two kinds of values: adapter opcodes such as reset, tx8 and read8bytes, and
		/// payload bytes such as SKIP, READ, READDATA and WRITEDATA that go to the slave as the
		/// operand after a tx8 or tx8turbo opcode. Some values match other packet bytes
		/// (SlaveAddr16 and doacknowledge are both 0x01), so a byte's meaning comes from its
		/// position in the packet.
		/// </summary>
		public enum OneWireCmd : byte
		{
			// Common commands
			READDATA = 0x69,   	// Read data from device
			WRITEDATA = 0x6C,	// Write data to device
			READ = 0x33,		// Read data command
			SKIP = 0xCC,    	// Skip ROM command
			MATCH = 0xFF, 		// Match ROM command
			SEARCH = 0xF0,  	// Search function
			SlaveAddr6C = 0x00,	// Address 6C
			SlaveAddr16 = 0x01,	// Address 16
			
			// 1-Wire commands
			reset = 0x10,						// Reset and response
			resetskip = 0x11,					// Reset with skip ROM command
			tx8 = 0x12,							// Transmit 8 bits with pull-up
			rx8 = 0x13,							// Receive 8 bits
			packetread = 0x14,					// No registry read
			packetwrite = 0x15,					// No registry write
			read8bytes = 0x16,					// Read 8 bytes
			dqhigh = 0x17,						// Drive DQ high
			dqlow = 0x18,						// Drive DQ low
			rx1 = 0x19,							// Receive 1 bit
			tx1 = 0x1A,							// Transmit 1 bit with pull-up
			tx8pulselow = 0x87,					// Transmit 8 bits adding 5ms pulse low at the end
			
			// 1-Wire Turbo mode commands
			tx8turbo = 0x1B,					// Transmit 8 bits turbo mode
			rx8turbo = 0x1C,					// Receive 8 bits turbo mode
			tx1turbo = 0x1D,					// Transmit 1 bit turbo mode
			rx1turbo = 0x1E,					// Receive 1 bit turbo mode
			resetturbo = 0x1F,					// Reset and response turbo mode
			packetreadturbo = 0x80,				// No registry read turbo mode
			packetwriteturbo = 0x81,			// No registry write turbo mode
			read8bytesturbo = 0x82,				// Read 8 bytes turbo mode
			tx1rx2 = 0x83,
			rx2 = 0x84,
			tx1rx2turbo = 0x85,
			rx2turbo = 0x86
		}

		/// <summary>
		/// 2-Wire adapter opcodes; they are private, so callers reach them only through the public
		/// 2-Wire and Drive methods.
		/// </summary>
		private enum TwoWireCmd : byte
		{
			// 2-Wire commands
			start = 0x20,						// Send START condition
			stopCmd = 0x21,						// Send STOP condition
			ack = 0x22,							// Send ACK bit
			nack = 0x23,						// Send NACK bit
			tx8 = 0x24,							// Transmit 8 bits
			rx8 = 0x25,							// Receive 8 bits
			packetread = 0x26,					// Send START and slave address and request to read data
			packetwrite = 0x27,					// Send START and slave address and request to write data
			read8bytes = 0x28,					// Read a sequence of 8 bytes
			clockhigh = 0x29,					// SCL high
			clocklow = 0x2A,					// SCL low
			datahigh = 0x2B,					// SDA high
			datalow = 0x2C,						// SDA low
			read8ack = 0x2D,					// Clock in 8 bits and send ACK bit
			read1bytesequence = 0x2E,			// Read a sequence of 1 bytes
			read2bytesequence = 0x2F,			// Read a sequence of 2 bytes
			// Turbo mode
			tx1 = 0xA0,							// Transmit 1 bit
			rx1 = 0xA1,							// Receive 1 bit
			startturbo = 0x94,					// Send START condition Turbo mode
			stopturbo = 0x95,					// Send STOP condition Turbo mode
			ackturbo = 0x96,					// Send ACK bit Turbo mode
			nackturbo = 0x97,					// Send NACK bit Turbo mode
			tx8turbo = 0x98,					// Transmit 8 bits Turbo mode
			rx8turbo = 0x99,					// Receive 8 bits Turbo mode
			packetreadturbo = 0x9A,				// Send START and slave address and request to read data Turbo mode									   
			packetwriteturbo = 0x9B,			// Send START and slave address and request to write data Turbo mode
			read8bytesturbo = 0x9C,				// Read a sequence of 8 bytes Turbo mode
			read8ackturbo = 0x9D,				// Clock in 8 bits and send ACK bit Turbo mode
			read1bytesequenceturbo = 0x9E,		// Read a sequence of 1 bytes Turbo mode
			read2bytesequenceturbo = 0x9F  		// Read a sequence of 2 bytes Turbo mode
		}

        /// <summary>
        /// Stream over the device handle, created by Open and used by Write and Read under
        /// ThreadLock; Close and CheckAdapter dispose it.
        /// </summary>
        private System.IO.FileStream usbStream;
        /// <summary>
        /// Handle from CreateFileW; stays null until Open finds a matching interface.
        /// </summary>
        private Microsoft.Win32.SafeHandles.SafeFileHandle handle;
        private long HIDhandle;
        /// <summary>
        /// Lowercase substring such as "vid_1234&amp;pid_5678" built by Open; CheckAdapter searches
        /// for the same text, so Open must run first.
        /// </summary>
        private string strPidVid;

        /// <summary>
        /// True only after Open has wrapped a valid handle in a stream. Close, CheckAdapter (when
        /// the device is gone) and any I/O error in Write or Read clear it, and Write and Read do
        /// no I/O while it is false.
        /// </summary>
        public bool AdaptorOK;
        /// <summary>
        /// Outcome of the latest status check. Every method that reads a handshake reply overwrites
        /// it, and a missing adapter also shows up as false because Read then returns zeros.
        /// </summary>
        public bool SlaveOK;

        // For locking
        protected object ThreadLock = new Object();

        /// <summary>
        /// Starts with no adapter and no slave; bus methods do no I/O until Open succeeds.
        /// </summary>
        public DS91230()
        {
            AdaptorOK = false;
            SlaveOK = false;
            handle = null;
        }

        //=======================================================================================
        //                                      Comm-Adapter Functions
        //=======================================================================================

        public void Open(uint Vid, uint Pid)
        {
            // Open scans the HID interfaces, opens the first one whose path contains the vid/pid
            // text, and sets AdaptorOK only if the handle is valid and its preparsed data can be
            // read.
            string devicePathName = "";
            int memberIndex = 0;
            System.Guid hidGuid = new System.Guid();
            IntPtr deviceInfoSet = new System.IntPtr();
            Win32Api.DeviceInterfaceData deviceInterfaceData = new Win32Api.DeviceInterfaceData();
            IntPtr preparsedData = IntPtr.Zero;
            Win32Api.HidCaps hidCaps = new Win32Api.HidCaps();
            uint outputReportLength;

            #region Adapter check
            // Example: Vid 0x1234 and Pid 0x5678 give "vid_1234&pid_5678". x4 pads each id to four
            // lowercase hex digits, and the IndexOf match below is case-sensitive, so this casing
            // must match the device path.
            strPidVid = string.Format("vid_{0:x4}&pid_{1:x4}", Vid, Pid);

            // Don't allow device sharing
            Win32Api.SECURITY_ATTRIBUTES stSecurityDesc = default(Win32Api.SECURITY_ATTRIBUTES);
            stSecurityDesc.lpSecurityDescriptor = (long)0;
            stSecurityDesc.bInheritHandle = -1; // true
            stSecurityDesc.nLength = Strings.Len(stSecurityDesc);

            // The finally releases the device information set even if enumeration throws.
            try
            {
                // Get the device's unique GUID. 
                Win32Api.HidD_GetHidGuid(ref hidGuid);


                // - Devices that have driver loaded
                // - Devices currently present
                deviceInfoSet = Win32Api.SetupDiGetClassDevs(ref hidGuid, null, IntPtr.Zero, Win32Api.DIGCF_PRESENT | Win32Api.DIGCF_DEVICEINTERFACE);
                // The structure's size field must be set before SetupDiEnumDeviceInterfaces will
                // fill it.
                deviceInterfaceData.Size = Marshal.SizeOf(deviceInterfaceData);

                // The loop ends when the call returns false, which happens once memberIndex passes
                // the last interface. A match breaks out before the index advances, so only the
                // first matching interface is opened.
                while (Win32Api.SetupDiEnumDeviceInterfaces(deviceInfoSet, 0, ref hidGuid, (uint)memberIndex, ref deviceInterfaceData))
                {
                    // Get the device's DevicePath
                    devicePathName = Convert.ToString(Win32Api.GetDevicePath(deviceInfoSet, ref deviceInterfaceData));

                    // Open a handle to the device
                    if (devicePathName.IndexOf(strPidVid) >= 0)
                    {
                        // Share mode 0 opens the device without sharing, so the handle comes back
                        // invalid if another process already holds it.
                        handle = Win32Api.CreateFileW(devicePathName, Win32Api.GENERIC_READ | Win32Api.GENERIC_WRITE, 0, IntPtr.Zero, Win32Api.OPEN_EXISTING, 0x80, IntPtr.Zero);
                        break;
                    }
                    memberIndex = memberIndex + 1;
                }


            }
            finally
            {
                Win32Api.SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
            #endregion
            // AdaptorOK ends up false in three cases: no interface matched (handle still null),
            // CreateFileW failed (invalid handle), or HidD_GetPreparsedData failed.
            if (handle != null)
            {
                if (!handle.IsClosed)
                    if (!handle.IsInvalid)
                    {
                        // Preparsed data is needed only for HidP_GetCaps and is freed in the
                        // finally whether or not creating the stream succeeds.
                        if (Win32Api.HidD_GetPreparsedData(handle, ref preparsedData))
                        {
                            try
                            {
                                // Get the device's capablilites
                                Win32Api.HidP_GetCaps(preparsedData, ref hidCaps);
                                outputReportLength = Convert.ToUInt32(hidCaps.OutputReportByteLength);

                                // The stream takes over the handle; from here on Write and Read
                                // exchange whole 9-byte reports through it.
                                usbStream = new System.IO.FileStream(handle, FileAccess.ReadWrite);
                                AdaptorOK = true;
                            }
                            finally
                            {
                                Win32Api.HidD_FreePreparsedData(ref preparsedData);
                            }
                        }
                        else
                        {
                            AdaptorOK = false;
                        }
                    }
                    else
                    {
                        AdaptorOK = false;
                    }
            }
            else
            {
                AdaptorOK = false;
            }
        }

        /// <summary>
        /// Enumerates the present HID interfaces again for the text saved by Open, without opening
        /// anything. If no interface matches, it marks the adapter down and releases the handle and
        /// stream. If one matches, nothing changes, so this never brings a closed adapter back.
        /// </summary>
        public void CheckAdapter()
        {
            bool found = false;
            string devicePathName = "";
            int memberIndex = 0;
            System.Guid hidGuid = new System.Guid();
            IntPtr deviceInfoSet = new System.IntPtr();
            Win32Api.DeviceInterfaceData deviceInterfaceData = new Win32Api.DeviceInterfaceData();
            Win32Api.HidCaps hidCaps = new Win32Api.HidCaps();

            #region Adapter check

            try
            {
                // Get the device's unique GUID. 
                Win32Api.HidD_GetHidGuid(ref hidGuid);


                // - Devices that have driver loaded
                // - Devices currently present
                deviceInfoSet = Win32Api.SetupDiGetClassDevs(ref hidGuid, null, IntPtr.Zero, Win32Api.DIGCF_PRESENT | Win32Api.DIGCF_DEVICEINTERFACE);
                deviceInterfaceData.Size = Marshal.SizeOf(deviceInterfaceData);

                while (Win32Api.SetupDiEnumDeviceInterfaces(deviceInfoSet, 0, ref hidGuid, (uint)memberIndex, ref deviceInterfaceData))
                {
                    // Get the device's DevicePath
                    devicePathName = Convert.ToString(Win32Api.GetDevicePath(deviceInfoSet, ref deviceInterfaceData));

                    if (devicePathName.IndexOf(strPidVid) >= 0)
                    {
                        found = true;
                        break;
                    }
                    memberIndex = memberIndex + 1;
                }


            }
            finally
            {
                Win32Api.SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
            #endregion

            if (!found)
            {
                AdaptorOK = false;
                // AdaptorOK is cleared before the lock, so a later Write or Read skips I/O. Taking
                // ThreadLock waits for one already in progress before the handle is disposed.
                lock(ThreadLock)
                {
                    // Unlike Close, these calls are not in a try block; a null handle or stream is
                    // skipped.
                    if (handle != null) handle.Dispose();
                    if (usbStream != null)
                    {
                        usbStream.Close();
                        usbStream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Clears AdaptorOK first, then disposes the handle and stream under the lock. Any
        /// exception, for example from a null handle when Open found no device, is swallowed, so
        /// repeated calls do not throw.
        /// </summary>
        public void Close()
        {
            AdaptorOK = false;
            // Monitor locks are re-entrant, so Write and Read can call Close from inside their own
            // lock on the same thread without deadlocking.
            lock (ThreadLock)
            {
                try
                {
                    handle.Dispose();
                    usbStream.Close();
                    usbStream.Dispose();
                }
                catch
                {
                }
            }
        }

        //=======================================================================================
        //                                     Manual override functions
        //=======================================================================================

        public void DriveSCLHigh()
        {
            // Each Drive method sends one opcode padded with zeros. Without dodone in the last
            // byte no reply is expected, so nothing is read.
            Write((byte)TwoWireCmd.clockhigh, 0, 0, 0, 0, 0, 0, 0);
        }

        public void DriveSCLLow()
        {
            Write((byte)TwoWireCmd.clocklow, 0, 0, 0, 0, 0, 0, 0);
        }

        public void DriveSDAHigh()
        {
            Write((byte)TwoWireCmd.datahigh, 0, 0, 0, 0, 0, 0, 0);
        }

        public void DriveSDALow()
        {
            Write((byte)TwoWireCmd.datalow, 0, 0, 0, 0, 0, 0, 0);
        }

        public void DriveDQHigh()
        {
            Write((byte)OneWireCmd.dqhigh, 0, 0, 0, 0, 0, 0, 0);
        }

        public void DriveDQLow()
        {
            Write((byte)OneWireCmd.dqlow, 0, 0, 0, 0, 0, 0, 0);
        }

        public void DriveRSTHigh()
        {
            Write((byte)OtherCmd.rsthigh, 0, 0, 0, 0, 0, 0, 0);
        }

        public void DriveRSTLow()
        {
            Write((byte)OtherCmd.rstlow, 0, 0, 0, 0, 0, 0, 0);
        }

        //=======================================================================================
        //                                      2-Wire Functions
        //=======================================================================================

        public void Address_2W(byte I2CAddress)
        {
            // START, the address byte, STOP and dodone go in one packet; SlaveOK becomes true only
            // if the reply's first byte is pass.
            Write((byte)TwoWireCmd.start, (byte)TwoWireCmd.tx8, I2CAddress, (byte)TwoWireCmd.stopCmd, 0, 0, 0, (byte)Handshake.dodone);
            byte[] Resp = Read();
            if(Resp[0] != (byte)Handshake.pass) SlaveOK = false;
            else SlaveOK = true;
        }

        public void StartRead_TW(byte I2CAddress, ushort MemoryAddress)
        {
            // Queues START, the address, the low byte of MemoryAddress (0x01A5 sends 0xA5), a
            // repeated START and the read address, then stops without requesting a reply or
            // clocking in data. I2CAddress + 1 gives the same byte as I2CAddress | 1 when bit 0 is
            // clear, for example 0x6C becomes 0x6D.
            Write((byte)TwoWireCmd.start, (byte)TwoWireCmd.tx8, I2CAddress, (byte)TwoWireCmd.tx8, (byte)(MemoryAddress & 0x00FF), (byte)TwoWireCmd.start, (byte)TwoWireCmd.tx8, (byte)(I2CAddress + 1));
        }

        public void ReadPage_TW(byte I2CAddress, ushort MemoryAddress, ref int[] Result)
        {
            // The packet below addresses the slave, sends the low byte of MemoryAddress and a
            // repeated START, and its dodone byte asks for the status reply checked next; the read
            // address goes out only after a pass.
            byte[] D;
            // Find the slave
            Write((byte)TwoWireCmd.start, (byte)TwoWireCmd.tx8, I2CAddress, (byte)TwoWireCmd.tx8, (byte)(MemoryAddress & 0x00FF), (byte)TwoWireCmd.start, 0, (byte)Handshake.dodone);
            D = Read();
            // On fail, Result is left exactly as the caller passed it.
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Sends the read address (bit 0 set) and clocks in eight bytes with ACK so the
                // slave keeps sending.
                Write((byte)TwoWireCmd.tx8, (byte)(I2CAddress | 1), (byte)(TwoWireCmd.read8ack), 0, 0, 0, 0, 0);
                D = Read();
                // Bytes arrive low byte first: D[0]=0x34 and D[1]=0x12 give 0x12*256+0x34 = 4660
                // (0x1234). Four packets of eight bytes fill Result[0..15], so Result must hold at
                // least 16 elements.
                Result[0] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[1] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[2] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[3] = Convert.ToInt32((D[7] * 256) + D[6]);
                Write((byte)(TwoWireCmd.read8ack), 0, 0, 0, 0, 0, 0, 0);
                D = Read();
                Result[4] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[5] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[6] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[7] = Convert.ToInt32((D[7] * 256) + D[6]);
                Write((byte)(TwoWireCmd.read8ack), 0, 0, 0, 0, 0, 0, 0);
                D = Read();
                Result[8] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[9] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[10] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[11] = Convert.ToInt32((D[7] * 256) + D[6]);
                // The last eight bytes use read8bytes instead of read8ack, followed by NACK and
                // STOP, which ends the read.
                Write((byte)(TwoWireCmd.read8bytes), (byte)(TwoWireCmd.nack), (byte)(TwoWireCmd.stopCmd), 0, 0, 0, 0, 0);
                D = Read();
                Result[12] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[13] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[14] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[15] = Convert.ToInt32((D[7] * 256) + D[6]);
            }
        }

        /// <summary>
        /// Reads a block whose first byte is its own length, one byte per packet, into Result and
        /// Length.
        /// </summary>
        public void ReadBlock_TW(byte I2CAddress, ushort MemoryAddress, ref int[] Result, ref int Length)
        {
            int i = 0;
            byte[] D;
            // Find the slave
            Write((byte)TwoWireCmd.start, (byte)TwoWireCmd.tx8, I2CAddress, (byte)TwoWireCmd.tx8, (byte)(MemoryAddress & 0x00FF), (byte)TwoWireCmd.start, (byte)TwoWireCmd.tx8, (byte)(I2CAddress | 1));
            // The addressing packet above ends with the read address rather than dodone, so no
            // status is read and SlaveOK is not changed here.
            Write((byte)TwoWireCmd.rx8, 0, 0, 0, 0, 0, 0, 0);
            D = Read();
            // The first byte clocked in is the block's byte count. A count above 32 sets Length to
            // 0 and reads nothing more. A count of 5 reads five more bytes into Result[0..4], so
            // Result needs at least Length elements. A count of 0 skips the loop and only sends
            // NACK.
            Length = D[0];
            if (Length <= 32)
            {
                for (i = 0; i <= Length - 1; i++)
                {
                    // Each byte is preceded by an ACK for the byte before it, so the slave keeps
                    // sending. The NACK after the loop follows the last byte.
                    Write((byte)TwoWireCmd.ack, (byte)TwoWireCmd.rx8, 0, 0, 0, 0, 0, 0);
                    D = Read();
                    Result[i] = D[0];
                }
                Write((byte)TwoWireCmd.nack, 0, 0, 0, 0, 0, 0, 0);
            }
            else
            {
                Length = 0;
            }
        }

        public void ReadWord_TW(byte I2CAddress, ushort MemoryAddress, ref int Result)
        {
            byte[] D;
            byte[] DPass;
            // One read2bytesequence packet carries the slave address and the low byte of
            // MemoryAddress as operands. Its dodone byte makes a status report follow the data
            // report.
            Write((byte)TwoWireCmd.read2bytesequence, I2CAddress, (byte)(MemoryAddress & 0x00FF), 0, 0, 0, 0, (byte)Handshake.dodone);
            D = Read();
            // Both reports are read before the status is checked: data first, then status. This
            // keeps later reads in step with their own replies.
            DPass = Read();
            if (DPass[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Result is set only on pass: D[0]=0xCD and D[1]=0xAB give 0xABCD = 43981. On fail
                // the caller's value stays.
                Result = Convert.ToInt32((D[1] * 256) + D[0]);
            }
        }

        public void WriteWord_TW(byte I2CAddress, ushort MemoryAddress, int Data)
        {
            byte[] D;
            // This addressing packet ends with dodone, but its reply is read only after the data
            // packet below has also been sent; that single reply decides SlaveOK.
            Write((byte)TwoWireCmd.start, (byte)TwoWireCmd.tx8, I2CAddress, (byte)TwoWireCmd.tx8, (byte)(MemoryAddress & 0x00FF), 0, 0, (byte)Handshake.dodone);
            // Data goes low byte first, then STOP: 0x1234 sends 0x34 then 0x12. Bits above 15 are
            // dropped by the masks.
            Write((byte)TwoWireCmd.tx8, (byte)(Data & 0x00FF), (byte)TwoWireCmd.tx8, (byte)((Data >> 8) & 0x00FF), (byte)TwoWireCmd.stopCmd, 0, 0, 0);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
            }
        }

        //=======================================================================================
        //                                      1-Wire Functions
        //=======================================================================================

        public void OneWireReset_1W()
        {
            // A bus reset with dodone; a pass reply is taken as a device answering, and the result
            // is stored in SlaveOK.
            Write((byte)OneWireCmd.reset, 0, 0, 0, 0, 0, 0, (byte)Handshake.dodone);
            byte[] D = Read();
            if (D[0] != (byte)Handshake.pass) SlaveOK = false;
            else SlaveOK = true;
        }

        public void ReadSerialNumber_1W(ref string Result)
        {
            byte[] D;
            // The ROM read is sent only after a pass from this reset; otherwise Result keeps the
            // caller's value.
            Write((byte)OneWireCmd.reset, 0, 0, 0, 0, 0, 0, (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Transmits the READ byte, then read8bytes clocks in the eight bytes returned in
                // the next report.
                Write((byte)OneWireCmd.tx8, (byte)OneWireCmd.READ, (byte)OneWireCmd.read8bytes, 0, 0, 0, 0, 0);
                D = Read();
                // Bytes are joined from D[7] down to D[0], each as two uppercase hex digits,
                // giving 16 characters. For example, D[0]=0x01 through D[7]=0x08 yields
                // "0807060504030201".
                Result = D[7].ToString("X2") + D[6].ToString("X2") + D[5].ToString("X2") + D[4].ToString("X2") + D[3].ToString("X2") + D[2].ToString("X2") + D[1].ToString("X2") + D[0].ToString("X2");
            }
        }

        public void ReadPage_1W(ushort MemoryAddress, ref int[] Result)
        {
            // The first packet does reset, SKIP, READDATA and the low address byte, then asks for
            // status. The high byte goes only after a pass, so MemoryAddress 0x01A5 sends 0xA5 in
            // that packet and 0x01 in the next.
            byte[] D;
            // Found the slave
            Write((byte)OneWireCmd.reset, (byte)OneWireCmd.tx8, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8, (byte)OneWireCmd.READDATA, (byte)OneWireCmd.tx8, (byte)(MemoryAddress & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Found send the address
                Write((byte)OneWireCmd.tx8, (byte)((MemoryAddress >> 8) & 0x00FF), (byte)OneWireCmd.read8bytes, 0, 0, 0, 0, 0);
                // The packet above sends the high address byte, and its read8bytes returns the
                // first eight data bytes in this report.
                D = Read();
                // Words are paired low byte first, as in the 2-Wire page read. Four reports give
                // 32 bytes that fill Result[0..15], so Result needs at least 16 elements.
                Result[0] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[1] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[2] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[3] = Convert.ToInt32((D[7] * 256) + D[6]);
                Write((byte)OneWireCmd.read8bytes, 0, 0, 0, 0, 0, 0, 0);
                D = Read();
                Result[4] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[5] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[6] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[7] = Convert.ToInt32((D[7] * 256) + D[6]);
                Write((byte)OneWireCmd.read8bytes, 0, 0, 0, 0, 0, 0, 0);
                D = Read();
                Result[8] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[9] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[10] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[11] = Convert.ToInt32((D[7] * 256) + D[6]);
                Write((byte)OneWireCmd.read8bytes, 0, 0, 0, 0, 0, 0, 0);
                D = Read();
                Result[12] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[13] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[14] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[15] = Convert.ToInt32((D[7] * 256) + D[6]);
            }
        }

        public void ReadWord_1W(ushort MemoryAddress, ref int Result)
        {
            // Addressing is the same as ReadPage_1W, but the data comes in as two single-byte
            // receives.
            byte[] D;
            // Found the slave
            Write((byte)OneWireCmd.reset, (byte)OneWireCmd.tx8, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8, (byte)OneWireCmd.READDATA, (byte)OneWireCmd.tx8, (byte)(MemoryAddress & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                // The first rx8 returns the low byte; a second packet fetches the high byte.
                Write((byte)OneWireCmd.tx8, (byte)((MemoryAddress >> 8) & 0x00FF), (byte)OneWireCmd.rx8, 0, 0, 0, 0, 0);
                D = Read();
                Result = D[0];
                Write((byte)OneWireCmd.rx8, 0, 0, 0, 0, 0, 0, 0);
                D = Read();
                // 0x34 then 0x12 give 0x34 + 256*0x12 = 4660. SlaveOK becomes true only after both
                // bytes are in.
                Result = Result + (256 * D[0]);
                SlaveOK = true;
            }
        }

        public void WriteWord_1W(ushort MemoryAddress, int Data)
        {
            // Same addressing as the 1-Wire reads, with WRITEDATA in place of READDATA.
            byte[] D;
            // Find the slave
            Write((byte)OneWireCmd.reset, (byte)OneWireCmd.tx8, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8, (byte)OneWireCmd.WRITEDATA, (byte)OneWireCmd.tx8, (byte)(MemoryAddress & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Sends the high address byte, then Data's low and high bytes, each after a tx8;
                // 0x1234 sends 0x34 then 0x12. The packet ends in 0, so no reply is read and
                // SlaveOK reflects only the addressing step.
                Write((byte)OneWireCmd.tx8, (byte)((MemoryAddress >> 8) & 0x00FF), (byte)OneWireCmd.tx8, (byte)(Data & 0x00FF), (byte)OneWireCmd.tx8, (byte)((Data >> 8) & 0x00FF), 0, 0);
            }
        }

        /// <summary>
        /// Sends only the low byte of Page. It runs two separate reset sequences: the first carries
        /// command byte 0xB8 and is status-checked, and the second carries 0xBE followed by
        /// read8bytes.
        /// </summary>
        public void DS2438ReadPage_1W(ushort Page, ref int[] Result)
        {
            byte[] D;
            // Found the slave
            Write((byte)OneWireCmd.reset, (byte)OneWireCmd.tx8, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8, 0xB8, (byte)OneWireCmd.tx8, (byte)(Page & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Found send the address
                Write((byte)OneWireCmd.reset, (byte)OneWireCmd.tx8, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8, 0xBE, (byte)OneWireCmd.tx8, (byte)(Page & 0x00FF), (byte)OneWireCmd.read8bytes);
                // The packet above has read8bytes as its eighth byte instead of dodone, so this
                // report holds eight data bytes rather than a status.
                D = Read();
                // Bytes are copied one per element, not paired into words; Result needs at least 8
                // elements.
                Result[0] = D[0];
                Result[1] = D[1];
                Result[2] = D[2];
                Result[3] = D[3];
                Result[4] = D[4];
                Result[5] = D[5];
                Result[6] = D[6];
                Result[7] = D[7];
            }
        }

        public void DS2438WritePage_1W(ushort Page, int[] Data)
        {
            // Only the first sequence, command byte 0xB8... no, 0x4E with the page byte, is
            // status-checked; the data packets and the closing sequence read no reply.
            byte[] D;
            // Found the slave
            Write((byte)OneWireCmd.reset, (byte)OneWireCmd.tx8, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8, 0x4E, (byte)OneWireCmd.tx8, (byte)(Page & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Found send the address
                Write((byte)OneWireCmd.tx8, (byte)(Data[0] & 0x00FF), (byte)OneWireCmd.tx8, (byte)(Data[1] & 0x00FF), (byte)OneWireCmd.tx8, (byte)(Data[2] & 0x00FF), (byte)OneWireCmd.tx8, (byte)(Data[3] & 0x00FF));
                // Each Data element is cut to its low byte, four per packet across two packets, so
                // Data needs at least 8 elements.
                Write((byte)OneWireCmd.tx8, (byte)(Data[4] & 0x00FF), (byte)OneWireCmd.tx8, (byte)(Data[5] & 0x00FF), (byte)OneWireCmd.tx8, (byte)(Data[6] & 0x00FF), (byte)OneWireCmd.tx8, (byte)(Data[7] & 0x00FF));
                // The copy packet ends with 0 instead of dodone, so no reply is expected
                // and none is read.
                Write((byte)OneWireCmd.reset, (byte)OneWireCmd.tx8, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8, 0x48, (byte)OneWireCmd.tx8, (byte)(Page & 0x00FF), 0);
            }
        }

        //=======================================================================================
        //                                      1-Wire Turbo Mode Functions
        //=======================================================================================

        public void OneWireReset_1WTurbo()
        {
            // Same as OneWireReset_1W, using the turbo reset opcode.
            Write((byte)OneWireCmd.resetturbo, 0, 0, 0, 0, 0, 0, (byte)Handshake.dodone);
            byte[] D = Read();
            if (D[0] != (byte)Handshake.pass) SlaveOK = false; 
            else SlaveOK = true;
        }

        public void ReadSerialNumber_1WTurbo(ref string Result)
        {
            byte[] D;
            Write((byte)OneWireCmd.resetturbo, 0, 0, 0, 0, 0, 0, (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Payload bytes such as READ stay the same in turbo mode; only the adapter opcodes
                // change.
                Write((byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.READ, (byte)OneWireCmd.read8bytesturbo, 0, 0, 0, 0, 0);
                D = Read();
                Result = D[7].ToString("X2") + D[6].ToString("X2") + D[5].ToString("X2") + D[4].ToString("X2") + D[3].ToString("X2") + D[2].ToString("X2") + D[1].ToString("X2") + D[0].ToString("X2");
            }
        }

        public void ReadPage_1WTurbo(ushort MemoryAddress, ref int[] Result)
        {
            // Addressing matches ReadPage_1W, with the turbo opcodes.
            byte[] D;
            // Found the slave
            Write((byte)OneWireCmd.resetturbo, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.READDATA, (byte)OneWireCmd.tx8turbo, (byte)(MemoryAddress & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Found send the address
                Write((byte)OneWireCmd.tx8turbo, (byte)((MemoryAddress >> 8) & 0x00FF), (byte)OneWireCmd.read8bytesturbo, (byte)OneWireCmd.read8bytesturbo, (byte)OneWireCmd.read8bytesturbo, (byte)OneWireCmd.read8bytesturbo, 0, 0);
                // Unlike ReadPage_1W, the packet above queues all four read8bytesturbo operations
                // at once, and the adapter answers with four reports that are read one after
                // another below.
                D = Read();
                Result[0] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[1] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[2] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[3] = Convert.ToInt32((D[7] * 256) + D[6]);
                D = Read();
                Result[4] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[5] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[6] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[7] = Convert.ToInt32((D[7] * 256) + D[6]);
                D = Read();
                Result[8] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[9] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[10] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[11] = Convert.ToInt32((D[7] * 256) + D[6]);
                D = Read();
                Result[12] = Convert.ToInt32((D[1] * 256) + D[0]);
                Result[13] = Convert.ToInt32((D[3] * 256) + D[2]);
                Result[14] = Convert.ToInt32((D[5] * 256) + D[4]);
                Result[15] = Convert.ToInt32((D[7] * 256) + D[6]);
            }
        }

        public void ReadWord_1WTurbo(ushort MemoryAddress, ref int Result)
        {
            byte[] D;
            // Found the slave
            Write((byte)OneWireCmd.resetturbo, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.READDATA, (byte)OneWireCmd.tx8turbo, (byte)(MemoryAddress & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Both byte receives are queued in this one packet; two reports follow, low byte
                // first.
                Write((byte)OneWireCmd.tx8turbo, (byte)((MemoryAddress >> 8) & 0x00FF), (byte)OneWireCmd.rx8turbo, (byte)OneWireCmd.rx8turbo, 0, 0, 0, 0);
                D = Read();
                Result = D[0];
                D = Read();
                // Unlike ReadWord_1W, SlaveOK is already true before these data reads.
                Result = Result + 256 * D[0];
            }
        }

        public void WriteWord_1WTurbo(ushort MemoryAddress, int Data)
        {
            byte[] D;
            // Find the slave
            Write((byte)OneWireCmd.resetturbo, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.WRITEDATA, (byte)OneWireCmd.tx8turbo, (byte)(MemoryAddress & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // As in WriteWord_1W, the packet ends in 0 and no reply is read.
                Write((byte)OneWireCmd.tx8turbo, (byte)((MemoryAddress >> 8) & 0x00FF), (byte)OneWireCmd.tx8turbo, (byte)(Data & 0x00FF), (byte)OneWireCmd.tx8turbo, (byte)((Data >> 8) & 0x00FF), 0, 0);
            }
        }

        public void DS2438ReadPage_1WTurbo(ushort Page, ref int[] Result)
        {
            byte[] D;
            // Found the slave
            Write((byte)OneWireCmd.resetturbo, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8turbo, 0xB8, (byte)OneWireCmd.tx8turbo, (byte)(Page & 0x00FF), (byte)Handshake.dodone);
            // Turbo counterpart of DS2438ReadPage_1W, with the same two sequences in the same
            // order.
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Found send the address
                Write((byte)OneWireCmd.resetturbo, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8turbo, 0xBE, (byte)OneWireCmd.tx8turbo, (byte)(Page & 0x00FF), (byte)OneWireCmd.read8bytesturbo);
                D = Read();
                Result[0] = D[0];
                Result[1] = D[1];
                Result[2] = D[2];
                Result[3] = D[3];
                Result[4] = D[4];
                Result[5] = D[5];
                Result[6] = D[6];
                Result[7] = D[7];
            }
        }

        public void DS2438WritePage_1WTurbo(ushort Page, int[] Data)
        {
            byte[] D;
            // Found the slave
            Write((byte)OneWireCmd.resetturbo, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8turbo, 0x4E, (byte)OneWireCmd.tx8turbo, (byte)(Page & 0x00FF), (byte)Handshake.dodone);
            D = Read();
            if (D[0] != (byte)Handshake.pass)
            {
                SlaveOK = false;
            }
            else
            {
                SlaveOK = true;
                // Found send the address
                Write((byte)OneWireCmd.tx8turbo, (byte)(Data[0] & 0x00FF), (byte)OneWireCmd.tx8turbo, (byte)(Data[1] & 0x00FF), (byte)OneWireCmd.tx8turbo, (byte)(Data[2] & 0x00FF), (byte)OneWireCmd.tx8turbo, (byte)(Data[3] & 0x00FF));
                // Same split as the standard-speed page write: four Data low bytes per packet.
                Write((byte)OneWireCmd.tx8turbo, (byte)(Data[4] & 0x00FF), (byte)OneWireCmd.tx8turbo, (byte)(Data[5] & 0x00FF), (byte)OneWireCmd.tx8turbo, (byte)(Data[6] & 0x00FF), (byte)OneWireCmd.tx8turbo, (byte)(Data[7] & 0x00FF));
                // Ends with 0 instead of dodone, so no reply is read, as in DS2438WritePage_1W.
                Write((byte)OneWireCmd.resetturbo, (byte)OneWireCmd.tx8turbo, (byte)OneWireCmd.SKIP, (byte)OneWireCmd.tx8turbo, 0x48, (byte)OneWireCmd.tx8turbo, (byte)(Page & 0x00FF), 0);
            }
        }

        //=======================================================================================
        //                                      Internal Functions
        //=======================================================================================

        protected void Write(params byte[] data)
        {
            // Byte 0 stays 0 as the report ID, and bytes 1..8 take the packet; every caller in
            // this class passes exactly eight bytes.
            byte[] reportBuffer = new byte[9];

            // While the adapter is down the packet is dropped without an exception.
            if (AdaptorOK)
            {
                lock (ThreadLock)
                {
                    try
                    {
                        // First byte is the report ID
                        Array.ConstrainedCopy(data, 0, reportBuffer, 1, 8);
                        // The packet is written as one 9-byte output report, and Flush pushes it
                        // to the device before the lock is released.
                        usbStream.Write(reportBuffer, 0, 9);
                        usbStream.Flush();
                    }
                    catch
                    {
                        // Any failure takes the adapter down. AdaptorOK then stays false, and
                        // Write and Read do nothing, until Open succeeds again.
                        Close(); // Close the usb stream and the device handle.
                        AdaptorOK = false;
                    }
                }
            }
        }

        protected byte[] Read()
        {
            // result starts as eight zeros and is returned unchanged when the adapter is down or
            // the read fails. Status checks then see 0 instead of pass and set SlaveOK false.
            byte[] reportBuffer = new byte[9];
            byte[] result = new byte[8];

            if (AdaptorOK)
            {
                lock (ThreadLock)
                {
                    try
                    {
                        // Reads one 9-byte input report, whose first byte is the report ID.
                        usbStream.Read(reportBuffer, 0, 9);
                    }
                    catch (System.Exception ex)
                    {
                        Close(); // Close the usb stream and the device handle.
                        AdaptorOK = false;
                    }
                    finally
                    {
                    }
                }
            }
            // Copy the data but ignore the first byte
            Array.ConstrainedCopy(reportBuffer, 1, result, 0, 8);
            // Each call returns a new 8-byte array, so callers can keep a previous reply while
            // reading the next.
            return result;
        }
    }
}
