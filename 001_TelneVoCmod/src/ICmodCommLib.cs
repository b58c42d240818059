/*
 * Declares what a host adapter driver offers: log and connection state, identity strings, I2C and
 * SPI settings, scan, connect and disconnect, byte-level and register-level I2C, SMBus probing,
 * SPI transfers and NVMEM access. It has no access modifier, so it is internal to the assembly. It
 * extends IDisposable, and CmodFTDILib_CSharp implements it.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace TelneVo.Cmod
{
    interface ICmodCommLib : IDisposable
    {
        event EventHandler LogEnabledChanged;

        event EventHandler<LogUpdatedEventArgs> LogUpdated;
        DataTable FTDITables { get; }

        bool LogEnabled { get; set; }
        bool IsConnected { get; }
        string DataLinkType { get; }
        CMOD CMODType { get; }
        string CMODName { get; }
        string CPUName { get; }
        string CPUSpeedMHz { get; }
        uint BaudRate { get; }
        string Banner { get; }
        IEnumerable<KeyValuePair<string, bool>> SupportedFeatures { get; }

        /// <summary>
        /// I2CSpeed is an index and I2CSpeedHZ is a frequency; both describe one setting, and the
        /// implementation keeps them in step.
        /// </summary>
        byte I2CSpeed { get; set; }
        uint I2CSpeedHZ { get; set; }

        byte SPISpeed { get; set; }
        int SPIConfigCPOL { get; set; }
        int SPIConfigCPHA { get; set; }
        bool SPIConfigCSActiveHigh { get; set; }
        SPICSShape SPIConfigCSShape { get; set; }
        SPICSPinID SPIConfigCSPinID { get; set; }

        /// <summary>
        /// Scan fills FTDITables without leaving a connection; a successful Connect must come
        /// before any transfer method.
        /// </summary>
        void Scan(CMOD cmod);
        void Connect(CMOD cmod, uint portIndex);
        void Disconnect();

        //  I2C
        bool SendCommand(byte[] buffer_tx, int bytecount_rx, out byte[] buffer_rx, string comment = "");

        int PinRead(int pinID);
        bool PinWrite(int pinID, int pinValue);

        bool I2CStart();
        bool I2CRepeatedStart();
        bool I2CWriteReadStop(byte devAddr8, byte[] wBuf, int rLen, out byte[] rBuf);
        bool I2CAlertRespons(byte devAddr8, byte[] wBuf, int rLen, out byte[] rBuf);	//without a stop condition
        bool I2CWriteStop(byte devAddr8, byte[] wBuf, int rLen);
        bool I2CHostWriteStop(byte devAddr8, byte[] wBuf, int rLen);
        bool I2CWriteData(byte data);
        bool I2CReadNACKLast(out byte data);
        bool I2CReadACKMore(out byte data);
        bool I2CStop();
        bool I2CPulseSCL9x();

        /// <summary>
        /// Returns whether the device at the 8-bit address answers.
        /// </summary>
        bool SMBusQuick(byte devAddr8);

        //  SPI
        bool SPITransfer(byte[] mosiData, out byte[] misoBuffer);
        bool SPITransfer(byte[] mosiData);

        //  NVMEM
        bool NVMEMByteDumpBigEndian(ushort wordAddr16, ushort length16, out ushort[] data16);
        bool NVMEMEraseSector(ushort wordAddr16);
        bool NVMEMBlockWriteBigEndian(ushort wordAddr16, ushort[] data16);
        bool NVMEMBlockWriteLittleEndian(ushort wordAddr16, ushort[] data16);
    }
}
