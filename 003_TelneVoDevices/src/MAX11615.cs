/*
 * Drives the MAX11615 with three commands, SETUP, CONFIG and READSINGLE, each a single I2C
 * transfer to the device address, or to 0x66 given to SafeCast when none is set. The constructor
 * takes resolution, reference voltage and input resistance from attributes or defaults;
 * ResolutionBits is the one this file uses, to mask conversion results. Unmatched commands fall
 * through to the base dispatch.
 */
using System;
using System.Collections.Generic;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Devices
{
    public class MAX11615 : I2CDriver
    {
        private const int DefI2CAddr = 0x66;
        private const int DefResolutionBits = 12;
        private const double DefVref = 4.096;
        private const double DefRin = 1e3;

        public static readonly string[] Compatibles = new string[] {
            "MAX11615" };

        public static string CMD_SETUP 
        { 
            get { return Enum.GetName(typeof(CMD), CMD.SETUP); }
        }
        public static string CMD_CONFIG
        {
            get { return Enum.GetName(typeof(CMD), CMD.CONFIG); }
        }
        /// <summary>
        /// The command string is the enum name READSINGLE, without an underscore.
        /// </summary>
        public static string CMD_READ_SINGLE
        {
            get { return Enum.GetName(typeof(CMD), CMD.READSINGLE); }
        }

        /// <summary>
        /// Static, so every MAX11615 instance shares this lock and their transfers are serialized.
        /// </summary>
        private static object mutex = new object();


        public int ResolutionBits { get; private set; }
        public double Vref { get; private set; }
        public double Rin { get; private set; }

        public MAX11615(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs) : base(cmodcomm, name, attrs)
        {
            ResolutionBits = AttrsContainKey("RESOLUTION_BITS") ? GetAttr("RESOLUTION_BITS").ConvertSigned() : DefResolutionBits;
            Vref = AttrsContainKey("VREF") ? GetAttr("VREF").ConvertSignedOrDouble() : DefVref;
            Rin = AttrsContainKey("RIN") ? GetAttr("RIN").ConvertSignedOrDouble() : DefRin;
        }


        public override object IOControl(string command, params object[] args)
        {
            lock (mutex)
            {

                int devAddr = DeviceAddress.SafeCast(DefI2CAddr);

                if (command.InsensitivelyEquals(CMD_SETUP))
                {
                    CmodComm.I2CWriteBytes(devAddr, new byte[] { (byte)CMD.SETUP });
                    return 1;

                }

                if (command.InsensitivelyEquals(CMD_CONFIG))
                {
                    // Only the low four bits of args[0] are kept, shifted into bits 1 to 4 of the
                    // CONFIG byte: channel 3 gives 0x61 | 0x06 = 0x67. args[0] must be a boxed
                    // int.
                    int channelConfig = (int)args[0];

                    CmodComm.I2CWriteBytes(devAddr, new byte[] { (byte)((int)CMD.CONFIG | ((channelConfig & 0xF) << 1)) });
                    return 1;
                }

                if (command.InsensitivelyEquals(CMD_READ_SINGLE))
                {
                    // Two bytes are read, converted with ToUInt16(false), then passed through
                    // GetMasked with ResolutionBits.
                    uint data = CmodComm.I2CReadBytes(devAddr, 2).ToUInt16(false);

                    return ((int)data).GetMasked(ResolutionBits);
                }


                command.ToUpperInvariant();
                return base.IOControl(command, args);
            }
        }

        public enum CMD : int
        {
            SETUP = 0xA8,
            CONFIG = 0x61,
            READSINGLE = 0xF00,
        }

    }
}
