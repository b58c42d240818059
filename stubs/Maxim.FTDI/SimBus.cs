// Part of the Maxim.FTDI stand-in: the simulated I2C bus behind the simulated FT232H, with the
// devices read from a plain text list (format below). One bus per process: the devices keep
// what was written to them across disconnects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Maxim.FTDI
{
    /// <summary>
    /// The device list is the built-in Defaults followed by the file named by the environment
    /// variable MAXIM_FTDI_DEVICES, else the file Maxim.FTDI.devices.txt beside this DLL, if it
    /// exists: a later line replaces the device at its address. One device a line: 8-bit address,
    /// type, then name=value options; '#' starts a comment.
    /// </summary>
    internal class SimBus
    {
        public const string EnvironmentVariable = "MAXIM_FTDI_DEVICES";
        public const string FileName = "Maxim.FTDI.devices.txt";

        public const string Defaults =
            "0xA0 eeprom                  # 24AA02 EEPROM\n" +
            "0x66 adc vref=4.096 ain0=0.5 ain1=1 ain2=1.5 ain3=2 ain4=2.5 ain5=3 ain6=3.5 ain7=4  # MAX11615\n" +
            "0x30 regs width=2            # MAX5805 DAC\n" +
            "0x3E regs width=2            # MAX5815 DAC\n" +
            "0xB0 port                    # MAX7320 output expander\n" +
            "0x40 regs                    # SX1502 GPIO expander\n" +
            "0x42 regs                    # SX1503 GPIO expander\n" +
            "0x4A bridge                  # forwards framed requests to 0xD2\n" +
            "0xD2 regs                    # device reached through the bridge\n";

        private static SimBus s_Current;

        public static SimBus Current
        {
            get { return s_Current ?? (s_Current = new SimBus(ReadDeviceList())); }
        }

        private readonly Dictionary<byte, SimDevice> m_Devices = new Dictionary<byte, SimDevice>();
        private SimDevice m_Selected;
        private bool m_AddressNext;
        private bool m_Reading;

        private static string ReadDeviceList()
        {
            string path = Environment.GetEnvironmentVariable(EnvironmentVariable);
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Path.GetDirectoryName(typeof(SimBus).Assembly.Location), FileName);
            return Defaults + (File.Exists(path) ? File.ReadAllText(path) : "");
        }

        public SimBus(string deviceList)
        {
            foreach (string line in deviceList.Split('\n').Select(_l => _l.Split('#')[0].Trim()).Where(_l => _l.Length > 0))
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var options = words.Skip(2).Select(_w => _w.Split('=')).ToDictionary(_kv => _kv[0].ToLowerInvariant(), _kv => _kv.Length > 1 ? _kv[1] : "");
                m_Devices[ParseAddress(words[0])] = SimDevice.Create(this, words.Length > 1 ? words[1] : "", options, line);
            }
        }

        private static byte ParseAddress(string text)
        {
            return (byte)(text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ?
                Convert.ToInt32(text.Substring(2), 16) : int.Parse(text, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The device answering the 8-bit address (bit 0 ignored), or null.
        /// </summary>
        public SimDevice Find(int addr8)
        {
            SimDevice device;
            return m_Devices.TryGetValue((byte)(addr8 & 0xFE), out device) ? device : null;
        }

        /// <summary>
        /// START or repeated START: the next byte sent is an address.
        /// </summary>
        public void Start()
        {
            m_AddressNext = true;
        }

        /// <summary>
        /// Sends one byte and returns the ACK: an address is acknowledged by a device at that
        /// address; data only by the device addressed for writing.
        /// </summary>
        public bool Send(byte data)
        {
            if (m_AddressNext)
            {
                m_AddressNext = false;
                m_Reading = (data & 1) != 0;
                m_Selected = Find(data);
                if (m_Selected != null)
                    m_Selected.Start(m_Reading);
                return m_Selected != null;
            }
            return m_Selected != null && !m_Reading && m_Selected.Write(data);
        }

        /// <summary>
        /// With no device addressed for reading, the pulled-up bus reads 0xFF.
        /// </summary>
        public byte Read()
        {
            return m_Selected != null && m_Reading ? m_Selected.Read() : (byte)0xFF;
        }

        public void Stop()
        {
            SimDevice device = m_Selected;
            m_Selected = null;
            m_AddressNext = false;
            if (device != null)
                device.Stop();
        }
    }
}
