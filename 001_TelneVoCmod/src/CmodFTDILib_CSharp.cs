/*
 * Wraps one adapter data-link object behind ICmodCommLib, so the connection state is simply
 * whether that object exists. Scan builds a temporary link, fills FTDITables from comma-separated
 * device strings and then drops the link. Connect builds a link, opens the chosen port and
 * initialises I2C at the current I2CSpeedHZ; Disconnect closes the link and clears it. I2C speed
 * is held both as an index into idTrans and as a Hz value, and the two setters keep them in step.
 * Register transfers retry up to five times, and requests to address 0xD2 are repacked by
 * ConvertOpicodeI2C and redirected to 0x4A or 0x4C.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TelneVo.Library;
using Maxim.FTDI;

namespace TelneVo.Cmod
{
    internal class CmodFTDILib_CSharp : ICmodCommLib
    {
        /// <summary>
        /// idTrans maps an I2CSpeed index to a bus clock in Hz, so index 3 selects 400000; an index
        /// above 5 throws IndexOutOfRangeException.
        /// </summary>
        private static readonly uint[] idTrans = { 0, 100000, 200000, 400000, 800000, 1000000 };
        /// <summary>
        /// The constructor hooks this value's changes so that every change raises
        /// LogEnabledChanged.
        /// </summary>
        private Observable<bool> m_LogEnabled = new Observable<bool>(false);

        public event EventHandler LogEnabledChanged;

#pragma warning disable 67
        /// <summary>
        /// Present to satisfy ICmodCommLib; warning 67 is suppressed because this class declares
        /// the event but never raises it.
        /// </summary>
        public event EventHandler<LogUpdatedEventArgs> LogUpdated;
#pragma warning restore 67

        /// <summary>
        /// Null whenever disconnected; IsConnected, CMODType and the guards in the speed setters,
        /// SendCommand and Disconnect all test this reference. The individual I2C primitives
        /// dereference it without a check, so they need a prior successful Connect.
        /// </summary>
        private Maxim.FTDI.FT232HMPSSED.MaximFTDIFT232HMPSSEDataLink FTDIDatalink { get; set; }

        private DataTable m_FTDITables = null;
        /// <summary>
        /// The table is created on first read with six string columns. Scan clears and refills this
        /// same instance, so a caller that keeps the reference sees the new rows.
        /// </summary>
        public DataTable FTDITables
        {
            get
            {
                if (m_FTDITables == null)
                {
                    this.m_FTDITables = new DataTable();
                    this.m_FTDITables.Columns.Add(new DataColumn("Index", typeof(string)));
                    this.m_FTDITables.Columns.Add(new DataColumn("Serial", typeof(string)));
                    this.m_FTDITables.Columns.Add(new DataColumn("ID", typeof(string)));
                    this.m_FTDITables.Columns.Add(new DataColumn("Desc", typeof(string)));
                    this.m_FTDITables.Columns.Add(new DataColumn("Additional", typeof(string)));
                    this.m_FTDITables.Columns.Add(new DataColumn("Additional_Info", typeof(string)));
                }
                return this.m_FTDITables;
            }
        }

        public bool LogEnabled
        {
            get { return m_LogEnabled.Value; }
            set { m_LogEnabled.Value = value; }
        }

        public bool IsConnected
        {
            get
            {
                // Connect assigns the link before opening the port, so this is briefly true during
                // a connect attempt; a failed Connect clears the link again.
                return (this.FTDIDatalink != null);
            }
        }

        public string DataLinkType
        {
            get
            {
                CMOD _cmodType = this.CMODType;

                if (_cmodType == CMOD.FTDIMPSSE)
                {
                    return "FTDI FT232H (MPSSE Mode)";
                }
                else
                {
                    return "Unknown";
                }
            }
        }

        public CMOD CMODType
        {
            get
            {
                if (this.FTDIDatalink == null)	//  if disconnected state
                {
                    return CMOD.UNKNOWN;
                }

                else	//  if connected state
                {
                    // Scan and Connect only ever create this concrete link type, so any connected
                    // state reports FTDIMPSSE.
                    if (this.FTDIDatalink is Maxim.FTDI.MaximFTDIFT232HMPSSE)
                    {
                        return CMOD.FTDIMPSSE;
                    }
                    else
                    {
                        return CMOD.UNKNOWN;
                    }
                }
            }
        }

        public string CMODName
        {
            get
            {
                // Enum.GetName gives "FTDIMPSSE" while connected and "UNKNOWN" otherwise; CPUName
                // returns the same text.
                return Enum.GetName(typeof(CMOD), this.CMODType);
            }
        }

        public string CPUName
        {
            get
            {
                return Enum.GetName(typeof(CMOD), this.CMODType);
            }
        }

        public string CPUSpeedMHz
        {
            get
            {
                return "16MHz";
            }
        }

        public uint BaudRate
        {
            get { return 460800; }
        }

        public string Banner
        {
            get
            {
                return "Banner_FTD232H";
            }
        }

        public IEnumerable<KeyValuePair<string, bool>> SupportedFeatures
        {
            get
            {
                // Returns the live dictionary rather than a copy, so a Disconnect empties what
                // callers are holding.
                return m_CMODFeatures;
            }
        }

        public byte I2CSpeed
        {
            get
            {
                return m_I2CSpeed;
            }
            set
            {
                m_I2CSpeed = value;
                // The Hz value comes from the table, so 2 gives 200000. It is pushed to the
                // adapter only while connected; otherwise Connect applies it later through
                // I2CSpeedHZ.
                m_I2CSpeedHz = idTrans[m_I2CSpeed];

                if (this.FTDIDatalink != null)
                {
                    this.FTDIDatalink.I2C_SetSpeed(m_I2CSpeedHz);
                }
            }
        }

        public uint I2CSpeedHZ
        {
            get
            {
                return m_I2CSpeedHz;
            }
            set
            {
                m_I2CSpeedHz = value;
                // The reverse lookup keeps the index in step: 1000000 gives index 5. A value that
                // is not in the table, such as 300000, still sets the Hz value but leaves the
                // index unchanged.
                int index = Array.IndexOf(idTrans, value);
                if (index >= 0)
                    m_I2CSpeed = (byte)index;

                if (this.FTDIDatalink != null)
                {
                    this.FTDIDatalink.I2C_SetSpeed(m_I2CSpeedHz);
                }
            }
        }

        public byte SPISpeed
        {
            get { return 11; }
            set { }
        }

        public int SPIConfigCPOL
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public int SPIConfigCPHA
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public bool SPIConfigCSActiveHigh
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public SPICSShape SPIConfigCSShape
        {
            get
            {
                return SPICSShape.Frame;
            }
            set
            {
            }
        }

        public SPICSPinID SPIConfigCSPinID
        {
            get
            {
                return SPICSPinID.K9;
            }
            set
            {
            }
        }

        /// <summary>
        /// These two defaults must agree with each other: index 3 in idTrans is 400000 Hz.
        /// </summary>
        private byte m_I2CSpeed = (byte)3;
        private uint m_I2CSpeedHz = 400000;
        private PublicStringIndexedDictionaryType<bool> m_CMODFeatures = new PublicStringIndexedDictionaryType<bool>(true, false);

        //  Constructor
        public CmodFTDILib_CSharp()
        {
            // Forwards each change of LogEnabled as LogEnabledChanged, with this object as the
            // sender.
            this.m_LogEnabled.ValueChanged += (_sender, _e) =>
            {
                this.LogEnabledChanged.SafeInvoke(this);
            };
        }

        public void Dispose()
        {
            // Dispose is the same as Disconnect, which checks for null first, so it can also be
            // called while disconnected.
            Disconnect();
        }

        public void SetClockSpeedspeed(uint clkSpeed)
        {
        }

        //  Scan the connected device
        public void Scan(CMOD cmod)
        {
            try
            {
                // Any other CMOD value takes the throw branch; the catch below then clears the
                // link and rethrows.
                if (cmod == CMOD.FTDIMPSSE)
                {
                    this.FTDIDatalink = new Maxim.FTDI.MaximFTDIFT232HMPSSE();
                }
                else
                    throw Exceptions.New<NotImplementedException>();

                if (this.FTDIDatalink != null)
                {
                    this.FTDIDatalink.CmodLogCommentToConsole = false;
                    // The comment handler is attached to each newly created link object, and
                    // console echo is turned off for it.
                    this.FTDIDatalink.OnCmodLogComment += Firmware_OnCmodLogComment;
                    DataTable tableScans = this.FTDITables;
                    // Old rows are removed first, so after a failed or empty scan the table holds
                    // no devices.
                    tableScans.Clear();
                    // A one-element placeholder array; FTDIScan receives it by ref and fills it
                    // with the device strings.
                    string[] retInfo = new string[1];
                    if (this.FTDIDatalink.FTDIScan(ref retInfo))
                    {
                        Firmware_OnCmodLogComment("FTDIScan  true");
                        foreach (string item in retInfo)
                        {
                            // Each string must split into at least six comma fields, and fields
                            // beyond the sixth are dropped. Fewer fields throw
                            // IndexOutOfRangeException, which the catch turns into a cleared link
                            // and a rethrow.
                            string[] items = item.Split(',');
                            tableScans.Rows.Add(new object[] {
							items[0],
							items[1],
							items[2],
							items[3],
							items[4],
							items[5]
						});
                        }
                    }
                    else
                    {
                        Firmware_OnCmodLogComment("FTDIScan  false");
                    }
                }

                // The link exists only for the scan, so Scan never leaves the object connected;
                // Connect must be called before any transfer.
                this.FTDIDatalink = null;
            }
            catch (Exception e)
            {
                this.FTDIDatalink = null;
                throw e;
            }
        }

        public void Connect(CMOD cmod, uint portIndex)
        {
            // Set only after FTDIConnect succeeds, so the catch closes the port only when it was
            // actually opened.
            bool opened = false;
            try
            {
                if (cmod == CMOD.FTDIMPSSE)
                {
                    this.FTDIDatalink = new Maxim.FTDI.MaximFTDIFT232HMPSSE();
                }
                else
                    throw Exceptions.New<NotImplementedException>();

                if (this.FTDIDatalink != null)
                {
                    this.FTDIDatalink.CmodLogCommentToConsole = false;
                    this.FTDIDatalink.OnCmodLogComment += Firmware_OnCmodLogComment;

                    //  FTDI connect
                    if (!this.FTDIDatalink.FTDIConnect(portIndex))
                    {
                        // A refused port throws while opened is still false, so the catch just
                        // clears the link.
                        throw Exceptions.CMODNotAvailException;
                    }
                    opened = true;

                    //  Init I2C
                    this.FTDIDatalink.Init_MPSSE_I2C(I2CSpeedHZ);
                }
            }
            catch (Exception e)
            {
                // On any failure an opened adapter is closed and the link is cleared, so
                // IsConnected reports false rather than a half-opened adapter.
                if (opened)
                    this.FTDIDatalink.FTDIDisconnect();
                this.FTDIDatalink = null;
                throw e;
            }
        }

        public void Disconnect()
        {
            // Disconnect also works when already disconnected; in that case it only clears the
            // feature dictionary.
            Firmware_OnCmodLogComment("Disconnect");

            if (this.FTDIDatalink != null)
            {
                this.FTDIDatalink.FTDIDisconnect();
                this.FTDIDatalink = null;
            }

            this.m_CMODFeatures.Clear();
        }

        public bool SendCommand(byte[] commandBuffer, int bytecount_rx, out byte[] respBuffer, string comment = "")
        {
            // When disconnected this returns false with an empty buffer instead of throwing.
            if (this.FTDIDatalink == null)
            {
                respBuffer = new byte[0];
                return false;
            }

            // Only opcode 0xA2 fills this byte; every other opcode leaves it at 0.
            respBuffer = new byte[1];

            // Byte 0 is the opcode, and opcodes 0xA0–0xA2 also need byte 1. For example, {0xA1,
            // 0x5A} writes 0x5A and {0xA2, 0x00} reads one byte with NACK into respBuffer[0].
            // Unknown opcodes do nothing and still return true.
            switch (commandBuffer[0])
            {
                case 0xA0:
                    // A second byte of 0 issues a plain start, and any other value issues a
                    // repeated start.
                    if (commandBuffer[1] == 0x00)
                        this.I2CStart();
                    else
                        this.I2CRepeatedStart();
                    break;
                case 0xA1:
                    this.I2CWriteData(commandBuffer[1]);
                    break;
                case 0xA2:
                    // A second byte of 0 reads the final byte with NACK, and any other value ACKs
                    // so the device sends more.
                    if (commandBuffer[1] == 0x00)
                        this.I2CReadNACKLast(out respBuffer[0]);
                    else
                        this.I2CReadACKMore(out respBuffer[0]);
                    break;
                case 0xA3:
                    this.I2CStop();
                    break;
                case 0xA4:
                    this.I2CPulseSCL9x();
                    break;
            }

            return true;
        }

        public int PinRead(int pinID)
        {
            Firmware_OnCmodLogComment("PinRead");
            return 0;
        }

        public bool PinWrite(int pinID, int pinValue)
        {
            Firmware_OnCmodLogComment("PinWrite");
            return true;
        }

        public bool I2CStart()
        {
            Firmware_OnCmodLogComment("I2CStart");
            // These primitives log, call the link and return true once the call completes; a
            // failure surfaces only as an exception.
            this.FTDIDatalink.I2C_Set_Start();
            return true;
        }

        public bool I2CRepeatedStart()
        {
            Firmware_OnCmodLogComment("I2CRepeatedStart");
            this.FTDIDatalink.I2C_Set_Restart();
            return true;
        }

        public bool I2CWriteData(byte data)
        {
            Firmware_OnCmodLogComment("I2CWriteData");
            this.FTDIDatalink.I2C_Send_Byte_Chk_ACK(data);
            return true;
        }

        public bool I2CReadNACKLast(out byte data)
        {
            Firmware_OnCmodLogComment("I2CReadNACKLast");
            data = this.FTDIDatalink.I2C_Read_Byte_with_nak();
            return true;
        }

        public bool I2CReadACKMore(out byte data)
        {
            Firmware_OnCmodLogComment("I2CReadACKMore");
            data = this.FTDIDatalink.I2C_Read_Byte_with_ack();
            return true;
        }

        public bool I2CStop()
        {
            Firmware_OnCmodLogComment("I2CStop");
            this.FTDIDatalink.I2C_Set_Stop();
            return true;
        }

        public bool I2CPulseSCL9x()
        {
            Firmware_OnCmodLogComment("I2CPulseSCL9x");
            this.FTDIDatalink.ftIIC_Set_pulse_9_clocks();

            return true;
        }

        public bool CmdA005_I2CWriteReadStop(byte deviceAddr8, byte[] I2C_WriteBuf, int payloadReadCount, out byte[] receivedData)
        {
            receivedData = new byte[payloadReadCount];
            for (int i = 0; i < payloadReadCount; i++)
            {
                receivedData[i] = 0xc8;
            }
            return true;
        }

        public bool I2CAlertRespons(byte devAddr8, byte[] wBuf, int rLen, out byte[] rBuf)	//without a stop condition
        {
            rBuf = new byte[rLen];
            bool ret = false;
            int i = 0;
            // Only an exception causes another attempt, and the buffer is reset to rLen zero bytes
            // each time. A normal return ends the loop at once with that result.
            for (i = 0; i < 5; i++)
            {
                try
                {
                    ret = this.FTDIDatalink.AlertRespons(devAddr8, ref rBuf);
                }
                catch 
                {
                    rBuf = new byte[rLen];
                    Firmware_OnCmodLogComment("[I2CAlertRespons] Failed!");
                    continue;
                }
                break;
            }

            // i reaches 5 only when all five attempts threw, because a break leaves it below 5.
            if (i >= 5)
                return false;

            return ret;
        }

        public bool ConvertOpicodeI2C(byte devAddr8, byte[] wBuf, int rLen, out byte[] rBuf)
        {
            bool ret = false;
            int pInt = 4;
            rBuf = new byte[33];
            Array.Clear(rBuf, 0, rBuf.Length);
            // Only 0xD2 is converted; for any other address the method returns false and rBuf
            // holds 33 zero bytes.
            if ((devAddr8 != 0xD2))
                return ret;

            // The packet layout is [0] opcode, [1] 0xD2, [2] wBuf[0], [3] a length, then the rest
            // of wBuf in the 0x86 form only. For example, wBuf {0x10, 0xAA, 0xBB} with rLen 0
            // gives 86 D2 10 02 AA BB, and wBuf {0x10} with rLen 2 gives 85 D2 10 02.
            if (rLen != 0)//single Direction
            {
                rBuf[0] = 0x85;
                rBuf[3] = (byte)(rLen);
            }
            else//combine Direction
            {
                rBuf[0] = 0x86;
                rBuf[3] = (byte)(wBuf.Length);
                rBuf[3] -= 1;
                // Here ret marks the 0x86 form for the copy below; the method's return value is
                // true for any 0xD2 call.
                ret = true;
            }
            rBuf[1] = 0xD2;
            rBuf[2] = wBuf[0];

            if (ret == true)//combine Direction
            {
                // Payload bytes start at offset 4 in the 33-byte packet, so wBuf may hold at most
                // 30 bytes before the copy runs past the end.
                for (int i = 1; i < wBuf.Length; i++)
                {
                    rBuf[pInt++] = wBuf[i];
                }
            }
            return true;
        }
        
        public bool I2CWriteReadStop(byte devAddr8, byte[] wBuf, int rLen, out byte[] rBuf)
        {
            bool ret = false;
            byte[] dataWriteBytes;
            // Reply buffer for the converted path; the payload starts at offset 4 of this buffer.
            byte[] dataReadBytes = new byte[33];
            bool Check_combined = false;
            byte RegisterValue = 0x21;

            rBuf = new byte[rLen];

            // For 0xD2, a read_byte probe of 0x4A and then 0x4C picks whichever answers first. If
            // neither answers, the address stays 0xD2 and the converted path still runs.
            if (ConvertOpicodeI2C(devAddr8, wBuf, rLen, out dataWriteBytes))
            {
                if (this.FTDIDatalink.read_byte(0x4a, 1, ref rBuf))
                {
                    devAddr8 = 0x4a;
                }
                else if (this.FTDIDatalink.read_byte(0x4c, 1, ref rBuf))
                {
                    devAddr8 = 0x4c;
                }
                Check_combined = true;
            }

            int i = 0;
            for (i = 0; i < 5; i++)
            {
                try
                {
                    if (Check_combined == true)
                    {
                        // The packet is written to register 0x21, and after a 30 ms pause the
                        // reply is read from register 0x51.
                        this.FTDIDatalink.write_byte(devAddr8, RegisterValue, dataWriteBytes);
                        System.Threading.Thread.Sleep(30);
                        ret = this.FTDIDatalink.read_byte(devAddr8, 0x51, ref dataReadBytes);
                        for (int j = 0; j < rLen; j++)
                        {
                            // Copies the reply from offset 4, so rLen 2 takes bytes 4 and 5; rLen
                            // may be at most 29.
                            rBuf[j] = dataReadBytes[(j + 4)];
                        }
                    }
                    else
                    {
                        if (wBuf != null && wBuf.Length != 0)
                        {
                            // On the plain path wBuf[0] is the register; a null or empty wBuf uses
                            // a read without a register address.
                            ret = this.FTDIDatalink.read_byte(devAddr8, wBuf[0], ref rBuf);
                        }
                        else
                        {
                            ret = this.FTDIDatalink.read_byte_without_addr(devAddr8, ref rBuf);
                        }
                    }
                }
                catch
                {
                    // A failed attempt gets a fresh buffer of rLen bytes for the next try.
                    rBuf = new byte[rLen];
                    Firmware_OnCmodLogComment("[I2CWriteReadStop] Failed!");
                    continue;
                }
                break;
            }

            // As in I2CAlertRespons, false here means every attempt threw.
            if (i >= 5)
                return false;

            return ret;
        }

        public bool I2CWriteStop(byte devAddr8, byte[] wBuf, int rLen)
        {
            // wBuf[0] is read for the log line, so wBuf must hold at least one byte before
            // anything is sent.
            Firmware_OnCmodLogComment("[I2CWriteStop] devAddr: 0x" + devAddr8.ToString("X") + 
                                    ", Reg: 0x" + wBuf[0].ToString("X") + ", Len: " + rLen);

            byte[] dataWriteBytes;
            // The payload is wBuf without its first byte: {0x05, 0x11, 0x22} gives register 0x05
            // and payload {0x11, 0x22}.
            byte[] dataWriteBytes_combined = new byte[wBuf.Length - 1];
            byte RegisterValue = 0x21;
            bool Check_combined = false;
            int tmp = 0;
            byte[] t_data = new byte[2];

            for (tmp = 1; tmp < wBuf.Length; tmp++)//combined direction
            {
                dataWriteBytes_combined[(tmp - 1)] = wBuf[tmp];
            }

            // The same 0xD2 redirect as I2CWriteReadStop. A nonzero rLen makes ConvertOpicodeI2C
            // build the 0x85 form, and that packet is written here.
            if (ConvertOpicodeI2C(devAddr8, wBuf, rLen, out dataWriteBytes))//combined direction
            {
                if (this.FTDIDatalink.read_byte(0x4a, 1, ref t_data))
                {
                    devAddr8 = 0x4a;
                }
                else if (this.FTDIDatalink.read_byte(0x4c, 1, ref t_data))
                {
                    devAddr8 = 0x4c;
                }
                Check_combined = true;
            }

            int i = 0;
            // The first attempt that does not throw returns write_byte's result; only exceptions
            // lead to a retry, and five of them give false.
            for (i = 0; i < 5; i++)
            {
                try
                {
                    if (Check_combined == true)
                    {
                        return this.FTDIDatalink.write_byte(devAddr8, RegisterValue, dataWriteBytes);
                    }
                    else
                    {
                        return this.FTDIDatalink.write_byte(devAddr8, wBuf[0], dataWriteBytes_combined);
                    }
                }
                catch
                {
                    Firmware_OnCmodLogComment("[I2CWriteStop] Failed!");
                    continue;
                }
            }

            return false;
        }

        public bool I2CHostWriteStop(byte devAddr8, byte[] wBuf, int rLen)
        {
            Firmware_OnCmodLogComment("[I2CHostWriteStop] devAddr: 0x" + devAddr8.ToString("X") + 
                                        ", Reg: 0x" + wBuf[0].ToString("X") + ", Len: " + rLen);

            // This has the same register and payload split as I2CWriteStop but no 0xD2 redirect;
            // it uses host_write_byte instead.
            byte[] dataWriteBytes_combined = new byte[wBuf.Length - 1];
            for (int i = 1; i < wBuf.Length; i++)//combined direction
            {
                dataWriteBytes_combined[(i - 1)] = wBuf[i];
            }

            int j = 0;
            for (j = 0; j < 5; j++)
            {
                try
                {
                    return this.FTDIDatalink.host_write_byte(devAddr8, wBuf[0], dataWriteBytes_combined);
                }
                catch
                {
                    Firmware_OnCmodLogComment("[I2CHostWriteStop] Failed!");
                    continue;
                }
            }

            return false;
        }

        public bool SMBusQuick(byte devAddr8)
        {
            
            bool ret;
            // 0xD2 is reported as present without any bus access.
            if (devAddr8 == 0xD2)
            {
                ret = true;
            }else
            {
                ret = this.FTDIDatalink.I2C_DeviceCheck(devAddr8);
                if (ret == false)
                    this.FTDIDatalink.Init_MPSSE_I2C(I2CSpeedHZ);  
            }
            return ret;
        }


        public bool SPITransfer(byte[] mosiData, out byte[] misoBuffer)
        {
            misoBuffer = new byte[0];
            return true;
        }

        public bool SPITransfer(byte[] mosiData)
        {
            return true;
        }

        public bool NVMEMByteDumpBigEndian(ushort wordAddr16, ushort length16, out ushort[] data16)
        {
            data16 = new ushort[0];
            return true;
        }

        public bool NVMEMEraseSector(ushort wordAddr16)
        {
            return true;
        }

        public bool NVMEMBlockWriteBigEndian(ushort wordAddr16, ushort[] data16)
        {
            return true;
        }

        public bool NVMEMBlockWriteLittleEndian(ushort wordAddr16, ushort[] data16)
        {
            return true;
        }


        private void Firmware_OnCmodLogComment(string strLogLineFormat, params object[] args)
        {
            this.Firmware_OnCmodLogComment(strLogLineFormat.Format(args));
        }

        private void Firmware_OnCmodLogComment(string strLogLine)
        {
        }
    }
}
