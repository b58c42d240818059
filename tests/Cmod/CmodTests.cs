/*
 * Exercises the shared adapter and the chip drivers against the simulated FTDI bus. Each test
 * starts connected, because the constructor scans and connects to device 0 and Dispose
 * disconnects. Drivers are opened from a text expression: the chip name, optionally followed by
 * comma-separated settings such as I2CADDR. Most checks read the raw bytes back with I2CReadBytes,
 * so they test what the driver actually put on the bus rather than what it reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TelneVo.Cmod;
using TelneVo.Devices;
using Xunit;

namespace Tests.Cmod
{
    /// <summary>
    /// The adapter layer and the chip drivers on the Maxim.FTDI stand-in with its default devices
    /// (README: 24AA02 at 0xA0, MAX11615 at 0x66, MAX5805 at 0x30, MAX5815 at 0x3E, MAX7320 at 0xB0,
    /// SX1502 at 0x40, SX1503 at 0x42, bridge at 0x4A to 0xD2).
    /// </summary>
    public class CmodTests : IDisposable
    {
        /// <summary>
        /// CmodComm.Current is one instance for the whole process, so connection state and event
        /// handlers carry over from one test to the next.
        /// </summary>
        private readonly CmodComm m_Cmod = CmodComm.Current;

        public CmodTests()
        {
            // Connect takes an index into the scan results. The scan finds a single device, so
            // index 0 is the only valid one.
            m_Cmod.Scan(CMOD.FTDIMPSSE);
            m_Cmod.Connect(CMOD.FTDIMPSSE, 0);
        }

        public void Dispose()
        {
            m_Cmod.Disconnect();
        }

        /// <summary>
        /// Parses the expression into a driver that talks through this test's adapter.
        /// </summary>
        private Driver Open(string expr)
        {
            return Device.Open(m_Cmod, expr);
        }

        [Fact]
        public void ScanConnectDisconnect()
        {
            // The constructor has already connected, so the test disconnects first to observe a
            // fresh Connected event.
            m_Cmod.Disconnect();
            var events = new List<string>();
            EventHandler connected = (_s, _e) => events.Add("Connected");
            // Disconnecting fires while IsConnected is still true, and Disconnected fires once it
            // is false. The expected list at the end pins down both the order and these two
            // states.
            EventHandler disconnecting = (_s, _e) => events.Add("Disconnecting" + m_Cmod.IsConnected);
            EventHandler disconnected = (_s, _e) => events.Add("Disconnected" + m_Cmod.IsConnected);
            m_Cmod.Connected += connected;
            m_Cmod.Disconnecting += disconnecting;
            m_Cmod.Disconnected += disconnected;
            // The handlers are removed in finally so they are not left on the shared instance for
            // later tests, even if an assertion fails.
            try
            {
                m_Cmod.Scan(CMOD.FTDIMPSSE);
                Assert.Equal("FT232H", m_Cmod.FTDITables.Rows.Cast<System.Data.DataRow>().Single()["Additional"]);
                Assert.False(m_Cmod.IsConnected);
                // Only one device was found, so index 1 is refused and the adapter stays
                // disconnected.
                Assert.ThrowsAny<Exception>(() => m_Cmod.Connect(CMOD.FTDIMPSSE, 1));
                Assert.False(m_Cmod.IsConnected);

                DateTime before = DateTime.Now;
                m_Cmod.Connect(CMOD.FTDIMPSSE, 0);
                Assert.True(m_Cmod.IsConnected);
                Assert.InRange(m_Cmod.ConnectionTimeStamp, before, DateTime.Now);
                m_Cmod.I2CSpeed = CmodComm.SpeedConfigByte(100000);
                Assert.True(m_Cmod.I2CExists(0xA0));

                m_Cmod.Disconnect();
                Assert.Equal(new[] { "Connected", "DisconnectingTrue", "DisconnectedFalse" }, events);
            }
            finally
            {
                m_Cmod.Connected -= connected;
                m_Cmod.Disconnecting -= disconnecting;
                m_Cmod.Disconnected -= disconnected;
            }
        }

        [Fact]
        public void EepromWritesAcrossPagesAndReadsBack()
        {
            Driver eeprom = Open("MICROCHIP_24AA02_BE");
            // Writes twelve bytes (7, 14, … 84) starting at 0x05, covering addresses 0x05 to 0x10.
            // The read back from the same command address must return them unchanged.
            byte[] data = Enumerable.Range(1, 12).Select(_i => (byte)(_i * 7)).ToArray();
            eeprom.CommandAddress = 0x05;
            eeprom.WriteBytes(data);
            Assert.Equal(data, eeprom.ReadBytes(data.Length));
        }

        [Fact]
        public void AdcConvertsTheSelectedChannel()
        {
            Driver adc = Open("MAX11615");
            // The converted value depends on which channel is selected: 500 after setup, and 2000
            // after CMD_CONFIG with 3.
            adc.IOControl(MAX11615.CMD_SETUP);
            Assert.Equal(500, adc.IOControl(MAX11615.CMD_READ_SINGLE));
            adc.IOControl(MAX11615.CMD_CONFIG, 3);
            Assert.Equal(2000, adc.IOControl(MAX11615.CMD_READ_SINGLE));
        }

        [Fact]
        public void DacsLoadCodesAndPowerUpAndDown()
        {
            Driver dac5805 = Open("MAX5805");
            dac5805.IOControl(MAX5805.CMD_POWER_DN);
            // Register 0x40 of the DAC at 0x30 holds the power state: 0x00 0x80 after power-down
            // and 0x00 0x00 after power-up.
            Assert.Equal(new byte[] { 0x00, 0x80 }, m_Cmod.I2CReadBytes(0x30, new byte[] { 0x40 }, 2));
            dac5805.IOControl(MAX5805.CMD_POWER_UP);
            Assert.Equal(new byte[] { 0x00, 0x00 }, m_Cmod.I2CReadBytes(0x30, new byte[] { 0x40 }, 2));
            dac5805.IOControl(MAX5805.CMD_CODE_LOAD, 0, 0xABC);
            // The 12-bit code 0xABC is stored left-justified across two bytes, giving 0xAB then
            // 0xC0.
            Assert.Equal(new byte[] { 0xAB, 0xC0 }, m_Cmod.I2CReadBytes(0x30, new byte[] { 0xB0 }, 2));

            Driver dac5815 = Open("MAX5815");
            dac5815.IOControl(MAX5815.CMD_POWER_DN);
            Assert.Equal(new byte[] { 0x0F, 0x00 }, m_Cmod.I2CReadBytes(0x3E, new byte[] { 0x42 }, 2));
            dac5815.IOControl(MAX5815.CMD_CODE_LOAD, 1, 0x123);
            // Code 0x123 for channel 1 is likewise left-justified, giving 0x12 0x30.
            Assert.Equal(new byte[] { 0x12, 0x30 }, m_Cmod.I2CReadBytes(0x3E, new byte[] { 0x31 }, 2));
        }

        [Fact]
        public void Sx1502DataAndDirection()
        {
            // The options set the address and the starting direction (0xF0) and data (0x0F). After
            // the reset, the masked writes below are traced from these values.
            Driver gpio = Open("SX1502,I2CADDR=0x40,INITDIR=0xF0,INITDATA=0x0F");
            gpio.IOControl(SX1502.CMD_SW_RESET);
            // Only the masked bits 0–1 change: 0xF0 with mask 0x03 and value 0x01 gives 0xF1.
            gpio.IOControl(SX1502.CMD_WR_DIR, 0x03, 0x01);
            Assert.Equal(0xF1, gpio.IOControl(SX1502.CMD_RD_DIR));
            // Data 0x0F with bits 4–5 set to 01 gives 0x1F.
            gpio.IOControl(SX1502.CMD_WR_DATA, 0x30, 0x10);
            Assert.Equal(0x1F, gpio.IOControl(SX1502.CMD_RD_DATA));
            // OUT_DATA turns bit 7 into an output, clearing it in the direction register (0xF1
            // becomes 0x71), and drives it high. The masked read then returns 0x80.
            gpio.IOControl(SX1502.CMD_OUT_DATA, 0x80, 0x80);
            Assert.Equal(0x71, gpio.IOControl(SX1502.CMD_RD_DIR));
            Assert.Equal(0x80, gpio.IOControl(SX1502.CMD_RD_DATA, 0x80));
        }

        [Fact]
        public void Sx1503BanksFollowTheSixteenBitLayout()
        {
            Driver gpio = Open("SX1503,I2CADDR=0x42");
            gpio.IOControl(SX1503.CMD_SW_RESET);
            // Starting from 0xFFFF, setting bits 8–9 to 01 clears bit 9, giving 0xFDFF. The high
            // byte and the low byte land in separate banks, but the word reads back as one value.
            gpio.IOControl(SX1503.CMD_WR_DATA, 0x0300, 0x0100);
            Assert.Equal(0xFDFF, gpio.IOControl(SX1503.CMD_RD_DATA));
            // Clearing bits 15 and 0 of the direction gives 0x7FFE.
            gpio.IOControl(SX1503.CMD_WR_DIR, 0x8001, 0x0000);
            Assert.Equal(0x7FFE, gpio.IOControl(SX1503.CMD_RD_DIR));
            // Making bits 1 and 9 outputs driven low clears them in both registers: 0x7FFE becomes
            // 0x7DFC, and 0xFDFF becomes 0xFDFD.
            gpio.IOControl(SX1503.CMD_OUT_DATA, 0x0202, 0x0000);
            Assert.Equal(0x7DFC, gpio.IOControl(SX1503.CMD_RD_DIR));
            Assert.Equal(0xFDFD, gpio.IOControl(SX1503.CMD_RD_DATA));
        }

        [Fact]
        public void Max7320WritesAndReadsItsPort()
        {
            Driver port = Open("MAX7320,I2CADDR=0xB0");
            port.WriteByte(0x5A);
            Assert.Equal(0x5A, port.ReadByte());
            // The port keeps only the last byte written, so after 0x01 then 0xC3, both bytes read
            // back are 0xC3.
            port.WriteBytes(new byte[] { 0x01, 0xC3 });
            Assert.Equal(new byte[] { 0xC3, 0xC3 }, port.ReadBytes(2));
        }

        [Fact]
        public void AbsentDeviceFailsWithoutHanging()
        {
            // One stopwatch covers every failing call below, so no single failure may wait long
            // enough to push the total past 2 seconds.
            var watch = Stopwatch.StartNew();
            Driver port = Open("MAX7320,I2CADDR=0xB8");
            Assert.False(port.Exists());
            Assert.Throws<IOException>(() => port.ReadByte());
            Assert.Throws<IOException>(() => port.WriteByte(1));
            // At the bus level, an absent address gives a false return rather than an exception.
            Assert.False(m_Cmod.I2CTransfer(new[] { CmodComm.I2CMsg.RdMsg(0xB8, 1) }));
            ushort word;
            Assert.False(m_Cmod.SMBusReadWord(0xB8, new byte[] { 0 }, out word));
            Assert.InRange(watch.ElapsedMilliseconds, 0, 2000);
        }

        [Fact]
        public void SpeedConfigByteEncodesEachBusSpeed()
        {
            uint[] speeds = { 32000, 100000, 400000, 1000000, 2000000, 4000000, 8000000 };
            byte[] bytes = speeds.Select(CmodComm.SpeedConfigByte).ToArray();
            // The seven speeds must encode to seven different bytes, and each byte must survive
            // being split into its two indices and rebuilt.
            Assert.Equal(speeds.Length, bytes.Distinct().Count());
            foreach (byte config in bytes)
            {
                int mulID, freqID;
                CmodComm.SpeedConfigByteSplit(config, out mulID, out freqID);
                Assert.Equal(config, CmodComm.SpeedConfigByte(mulID, freqID));
            }
            // The high nibble indexes SpeedMultipliers and the low nibble indexes
            // SpeedFrequencies. Their product must give back the original speed, for example for
            // 100000.
            Assert.Equal(speeds, bytes.Select(_b => CmodComm.SpeedMultipliers[_b >> 4] * CmodComm.SpeedFrequencies[_b & 0x0F]));
            // 300000 has no encoding and throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => CmodComm.SpeedConfigByte(300000));
        }

        [Fact]
        public void SMBusWordsAndBlocksGoLowByteFirst()
        {
            ushort word;
            Assert.True(m_Cmod.SMBusWriteWord(0x40, new byte[] { 0x10 }, 0x1234));
            // Word 0x1234 is stored at register 0x10 as 0x34 then 0x12.
            Assert.Equal(new byte[] { 0x34, 0x12 }, m_Cmod.I2CReadBytes(0x40, new byte[] { 0x10 }, 2));
            Assert.True(m_Cmod.SMBusReadWord(0x40, new byte[] { 0x10 }, out word));
            Assert.Equal(0x1234, word);

            // Preloads the two bytes after register 0x20's word, at 0x22. The process call writes
            // 0xBEEF to 0x20 (stored as EF BE) and its reply comes from those preloaded bytes,
            // giving 0x5678.
            m_Cmod.I2CWriteBytes(0x40, new byte[] { 0x22, 0x78, 0x56 });
            Assert.True(m_Cmod.SMBusProcessCall(0x40, new byte[] { 0x20 }, 0xBEEF, out word));
            Assert.Equal(0x5678, word);
            Assert.Equal(new byte[] { 0xEF, 0xBE }, m_Cmod.I2CReadBytes(0x40, new byte[] { 0x20 }, 2));

            byte count;
            byte[] block;
            Assert.True(m_Cmod.SMBusWriteBlock(0x40, new byte[] { 0x30 }, 3, new byte[] { 7, 8, 9 }));
            Assert.True(m_Cmod.SMBusReadBlock(0x40, new byte[] { 0x30 }, out count, out block, 3));
            Assert.Equal(3, count);
            Assert.Equal(new byte[] { 7, 8, 9 }, block);
        }

        [Fact]
        public void I2CTransferPairsAWriteWithTheFollowingRead()
        {
            // The read message is kept in a variable because the transfer fills its RdBuf, which
            // is checked afterwards.
            var read = CmodComm.I2CMsg.RdMsg(0x42, 2);
            // The first write stores A5 5A at register 0x60. The second write sets the register
            // pointer back to 0x60, and the read that follows returns those two bytes.
            Assert.True(m_Cmod.I2CTransfer(new[] {
                CmodComm.I2CMsg.WrMsg(0x42, new byte[] { 0x60, 0xA5, 0x5A }),
                CmodComm.I2CMsg.WrMsg(0x42, new byte[] { 0x60 }),
                read }));
            Assert.Equal(new byte[] { 0xA5, 0x5A }, read.RdBuf);
        }

        [Fact]
        public void Address0xD2GoesThroughTheBridge()
        {
            Assert.True(m_Cmod.I2CExists(0xD2));
            m_Cmod.I2CWriteBytes(0xD2, new byte[] { 0x05, 0x11, 0x22 });
            // Address 0xD2 is reached through the bridge at 0x4A. Its register 0x21 records the
            // last transfer: a leading byte, the target address, the register, the length, and
            // then, after a write, the data. Here that is 0x86, D2, 05, 2, 11, 22.
            Assert.Equal(new byte[] { 0x86, 0xD2, 0x05, 2, 0x11, 0x22 }, m_Cmod.I2CReadBytes(0x4A, new byte[] { 0x21 }, 6));
            Assert.Equal(new byte[] { 0x11, 0x22 }, m_Cmod.I2CReadBytes(0xD2, new byte[] { 0x05 }, 2));
            // After the read, the record's leading byte is 0x85 instead of 0x86, and no data
            // follows the length.
            Assert.Equal(new byte[] { 0x85, 0xD2, 0x05, 2 }, m_Cmod.I2CReadBytes(0x4A, new byte[] { 0x21 }, 4));
        }

        [Fact]
        public void DeviceBitConverterOrdersWordsAsTheDevice()
        {
            // Both drivers address the same EEPROM and differ only in byte order.
            Driver big = Open("MICROCHIP_24AA02_BE");
            Driver little = Open("MICROCHIP_24AA02_LE");
            big.CommandAddress = 0x40;
            // The big-endian driver writes 0x1234 high byte first (12 34), so the little-endian
            // driver reads those same bytes as 0x3412.
            big.WriteWord(0x1234);
            Assert.Equal(new byte[] { 0x12, 0x34 }, m_Cmod.I2CReadBytes(0xA0, new byte[] { 0x40 }, 2));
            little.CommandAddress = 0x40;
            Assert.Equal(0x3412, little.ReadWord());
        }
    }
}
