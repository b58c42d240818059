/*
 * Moves registers of the sample MAX17260 workbook between its buffers and the simulated devices.
 * The connection is made through Program.Connect, as the application makes it. Results are checked
 * by reading raw words from the fuel gauge at 0x6C and the EEPROM at 0xA0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelneVo;
using TelneVo.Cmod;
using TelneVo.Data;
using Tests.Data;
using Xunit;

namespace Tests.Cmod
{
    /// <summary>
    /// Registers of the sample fuel-gauge data moved to and from the simulated devices, with the
    /// adapter connected as the program connects it.
    /// </summary>
    public class RegisterIOTests : IDisposable
    {
        private const int FGAddress = 0x6C, EEPROMAddress = 0xA0;

        public RegisterIOTests()
        {
            SampleData.Load(SampleData.SamplePath("MAX17260.xls"));
            Program.Connect();
        }

        public void Dispose()
        {
            CmodComm.Current.Disconnect();
        }

        /// <summary>
        /// Looks up the slave named FG in the loaded sample data each time it is used.
        /// </summary>
        private static ProgramData.Slave FG => SampleData.Slave("FG");

        /// <summary>
        /// Reads two bytes from the register and joins them low byte first, so 0x34, 0x12 gives
        /// 0x1234.
        /// </summary>
        private static int DeviceWord(int address, int register)
        {
            var bytes = CmodComm.Current.I2CReadBytes(address, new[] { (byte)register }, 2);
            return bytes[0] | (bytes[1] << 8);
        }

        [Fact]
        public void RegisterReadWriteMaskedWriteAndResetReachTheDevice()
        {
            var vAlrtTh = FG["VAlrtTh"];

            // VAlrtTh is register 0x01 on the gauge.
            vAlrtTh.WriteDev(0x12_34);
            Assert.Equal(0x12_34, DeviceWord(FGAddress, 0x01));

            // A value the device holds comes back on read, and the bits follow.
            CmodComm.Current.I2CWriteBytes(FGAddress, new byte[] { 0x01, 0x78, 0x56 });
            // The device holds 0x78 then 0x56, so the register reads 0x5678. Its high byte is VMAX
            // (0x56) and its low byte is VMIN (0x78).
            vAlrtTh.ReadDev();
            Assert.Equal(0x56_78, vAlrtTh.IntValue);
            Assert.Equal(0x56, vAlrtTh["VMAX"].IntValue);
            Assert.Equal(0x78, vAlrtTh["VMIN"].IntValue);

            // A masked write leaves the bits outside the mask as the device has them.
            vAlrtTh.MaskedWriteDev(0xAB_CD, 0xFF_00);
            // Only the bits under mask 0xFF00 take the new value: 0xAB from 0xABCD, with 0x78 kept
            // from the device, giving 0xAB78.
            Assert.Equal(0xAB_78, DeviceWord(FGAddress, 0x01));

            // ResetDev writes the register's reset value, 0xFF00.
            vAlrtTh.ResetDev();
            Assert.Equal(0xFF_00, DeviceWord(FGAddress, 0x01));
        }

        [Fact]
        public void BurstAndSingleTransfersReportProgress()
        {
            var thresholds = new[] { FG["VAlrtTh"], FG["TAlrtTh"], FG["SAlrtTh"] };
            var progress = new List<int>();
            // The callback records each percentage and returns true. The test checks that the last
            // report is 100.
            ProgramData.IOProgressCallbackType callback = _percentage => { progress.Add(_percentage); return true; };

            for (int i = 0; i < thresholds.Length; i++)
                thresholds[i].IntValue = 0x11_11 * (i + 1);
            // The three thresholds sit at registers 1–3 and receive 0x1111, 0x2222 and 0x3333.
            thresholds.BurstWriteDev(callback);
            Assert.Equal(new[] { 0x11_11, 0x22_22, 0x33_33 }, new[] { 1, 2, 3 }.Select(_reg => DeviceWord(FGAddress, _reg)));
            Assert.Equal(100, progress.Last());

            // Puts 0x0F then 0xF0 into register 2, so the burst read gives TAlrtTh 0xF00F.
            CmodComm.Current.I2CWriteBytes(FGAddress, new byte[] { 0x02, 0x0F, 0xF0 });
            thresholds.BurstReadDev(callback);
            Assert.Equal(0xF0_0F, thresholds[1].IntValue);

            thresholds.BurstResetDev(callback);
            // The reset values of the three registers are 0xFF00, 0x7F80 and 0xFF00.
            Assert.Equal(new[] { 0xFF_00, 0x7F_80, 0xFF_00 }, new[] { 1, 2, 3 }.Select(_reg => DeviceWord(FGAddress, _reg)));

            // The EEPROM slave takes no burst writes: its registers go one by one.
            var eeprom = SampleData.Slave("EEPROM").Registers.Take(4).ToArray();
            progress.Clear();
            for (int i = 0; i < eeprom.Length; i++)
                eeprom[i].IntValue = 0xA0 + i;
            eeprom.NonBurstWriteDev(callback);
            // The four EEPROM registers are byte-wide at addresses 0–3 and hold 0xA0 to 0xA3.
            Assert.Equal(new byte[] { 0xA0, 0xA1, 0xA2, 0xA3 }, CmodComm.Current.I2CReadBytes(EEPROMAddress, new byte[] { 0 }, 4));
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public void ConnectProbesTheSlavesAndDisconnectClearsTheProbes()
        {
            Assert.All(ProgramData.Current.Device.Slaves, _slave => Assert.True(_slave.Probed));

            // A slave whose address no device answers stays unprobed on the next connect.
            CmodComm.Current.Disconnect();
            // Disconnecting clears every slave's probe flag.
            Assert.All(ProgramData.Current.Device.Slaves, _slave => Assert.False(_slave.Probed));
            // Loads a workbook with two slaves: GONE at 0x5A, where no device answers, and EEPROM
            // at 0xA0. After reconnecting, only the EEPROM is probed.
            SampleData.Load(SampleData.MakeWorkbook(SampleData.TempDir(), "absent.xls",
                "TELNEVOGUI", "KEY\tVALUE\nFORMAT VERSION\tALPHA;1\nMAXIM PRODUCT NAME\tABSENT\n" +
                    "SLAVE DESCRIPTION\t[NAME=GONE,BUS=I2C,ADDR=5A,WORDBYTE=1,REGADDRBYTE=1,REGDATAWORD=1]\n" +
                    "SLAVE DESCRIPTION\t[NAME=EEPROM,BUS=I2C,ADDR=A0,WORDBYTE=1,REGADDRBYTE=1,REGDATAWORD=1]"));
            Program.Connect();
            Assert.False(SampleData.Slave("GONE").Probed);
            Assert.True(SampleData.Slave("EEPROM").Probed);
        }
    }
}
