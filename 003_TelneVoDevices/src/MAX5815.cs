/*
 * Drives the MAX5815 with the same three-byte I2C framing and command flow as the MAX5805 driver,
 * but with its own command bytes, argument values and default address 0x3E. Command strings are
 * the enum names CODE_LOAD, POWER_UP, POWER_DN and SW_RESET, matched case-insensitively; each
 * handled command returns 0 and anything else goes to the base dispatch. One static lock
 * serializes all instances.
 */
using System;
using System.Collections.Generic;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Devices
{
    public class MAX5815 : I2CDriver
    {
        private const int DefI2CAddr = 0x3E;
        private const int DefResolutionBits = 12;
        private const double DefVref = 2.048;


        public static readonly string[] Compatibles = new string[] {
            "MAX5815" };

        public static string CMD_CODE_LOAD {get {return Enum.GetName(typeof(CMD), CMD.CODE_LOAD); } }
        public static string CMD_POWER_UP  {get {return Enum.GetName(typeof(CMD), CMD.POWER_UP); } }
        public static string CMD_POWER_DN  {get {return Enum.GetName(typeof(CMD), CMD.POWER_DN); } }
        public static string CMD_SW_RESET  {get {return Enum.GetName(typeof(CMD), CMD.SW_RESET); } }




        private static object s_Mutex = new object();




        public int ResolutionBits { get; private set; }
        public double Vref { get; private set; }

        public MAX5815(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(cmodcomm, name, attrs)
        {
            ResolutionBits = AttrsContainKey("RESOLUTION_BITS") ? GetAttr("RESOLUTION_BITS").ConvertSigned() : DefResolutionBits;
            Vref = AttrsContainKey("VREF") ? GetAttr("VREF").ConvertSignedOrDouble() : DefVref;
        }

        /// <summary>
        /// Command byte, then arg high byte, then low byte; the order does not depend on
        /// DeviceBitConverter.
        /// </summary>
        static void SendCommand(CmodComm cmodcomm, int devaddr, byte cmd, ushort arg)
        {
            byte[] data = new byte[3];
            data[0] = cmd;
            data[1] = arg.UpperByte();
            data[2] = arg.LowerByte();

            cmodcomm.I2CWriteBytes(devaddr, data);
        }

        public enum CMD : int
        {
            CODE_LOAD = 0x30,
            POWER_UP = 0x40,
            POWER_DN = 0x42,
            SW_RESET = 0x51,
            REF = 0x76,
        }

        public override object IOControl(string command, params object[] args)
        {

            lock (s_Mutex)
            {
                int devaddr = DeviceAddress.SafeCast(DefI2CAddr);

                if(command.InsensitivelyEquals(CMD_POWER_UP))
                {
                    // Power-up and power-down both pass 0x0F00, differing only in command byte
                    // (0x40 against 0x42); power-up then also sends REF with 0.
                    SendCommand(CmodComm, devaddr, (byte)CMD.POWER_UP, 0x0F00);
                    SendCommand(CmodComm, devaddr, (byte)CMD.REF, 0);
                    return 0;
                }

                if (command.InsensitivelyEquals(CMD_POWER_DN))
                {
                    SendCommand(CmodComm, devaddr, (byte)CMD.POWER_DN, 0x0F00);
                    return 0;
                }
                if (command.InsensitivelyEquals(CMD_SW_RESET))
                {
                    SendCommand(CmodComm, devaddr, (byte)CMD.SW_RESET, 0x0000);
                    SendCommand(CmodComm, devaddr, (byte)CMD.REF, 0);
                    return 0;
                }
                if (command.InsensitivelyEquals(CMD_CODE_LOAD))
                {
                    // Channel args[0] is added to 0x30 and code args[1] is shifted into the top
                    // twelve bits: channel 2, code 0x800 gives bytes 32 80 00. Both arguments must
                    // be boxed ints.
                    byte codeLoad = (byte)((int)CMD.CODE_LOAD + (int)args[0]);
                    ushort value = (ushort)((int)args[1] << 4);
                    SendCommand(CmodComm, devaddr, codeLoad, value);
                    return 0;
                }
                

                command.ToUpperInvariant();
                return base.IOControl(command, args);
            }
        }
    }
}
