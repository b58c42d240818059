/*
 * Drives the MAX5805 by sending three-byte I2C frames built by SendCommand, under one static lock
 * shared by all instances. The power-up command (named POWER) sends POWER then REF, POWER_DN sends
 * POWER with 0x0080, SW_RESET sends SW_RESET then REF, and CODE_LOAD writes a channel code; each
 * returns 0. Without an address attribute, 0x30 is given to SafeCast as the fallback. Other
 * commands go to the base dispatch.
 */
using System;
using System.Collections.Generic;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Devices
{
    public class MAX5805 : I2CDriver
    {
        private const int DefI2CAddr = 0x30;
        private const int DefResolutionBits = 12;
        private const double DefVref = 2.048;


        public static readonly string[] Compatibles = new string[] {
            "MAX5805" };

        public static string CMD_CODE_LOAD   { get { return Enum.GetName(typeof(CMD), CMD.CODE_LOAD); } }
        /// <summary>
        /// Both use the POWER command code, so POWER_DN has a name of its own.
        /// </summary>
        public static string CMD_POWER_UP    { get { return Enum.GetName(typeof(CMD), CMD.POWER); } }
        public static string CMD_POWER_DN    { get { return "POWER_DN"; } }
        public static string CMD_SW_RESET    { get { return Enum.GetName(typeof(CMD), CMD.SW_RESET); } }


        private static object s_Mutex = new object();


        public int ResolutionBits { get; private set; }
        public double Vref { get; private set; }

        public MAX5805(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(cmodcomm, name, attrs)
        {
            ResolutionBits = AttrsContainKey("RESOLUTION_BITS") ? GetAttr("RESOLUTION_BITS").ConvertSigned() : DefResolutionBits;
            Vref = AttrsContainKey("VREF") ? GetAttr("VREF").ConvertSignedOrDouble() : DefVref;
        }

        /// <summary>
        /// The frame is the command byte, then the upper and lower byte of arg, so the argument
        /// goes out high byte first whatever the DeviceBitConverter order.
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
            CODE_LOAD = 0xB0,
            POWER = 0x40,
            SW_RESET = 0x35,
            SW_CLEAR = 0x34,
            REF = 0x26,
        }

        public override object IOControl(string command, params object[] args)
        {

            lock (s_Mutex)
            {
                int devaddr = DeviceAddress.SafeCast(DefI2CAddr);

                if (command.InsensitivelyEquals(CMD_POWER_UP))
                {
                    SendCommand(CmodComm, devaddr, (byte)CMD.POWER, 0x0000);
                    // REF with argument 0 follows power-up here, as it follows a software reset
                    // below.
                    SendCommand(CmodComm, devaddr, (byte)CMD.REF, 0);
                    return 0;
                }

                if (command.InsensitivelyEquals(CMD_POWER_DN))
                {
                    SendCommand(CmodComm, devaddr, (byte)CMD.POWER, 0x0080);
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
                    // args[0] is added to the CODE_LOAD byte and args[1] is shifted left four bits
                    // into the top of the 16-bit argument: channel 1, code 0xABC gives bytes B1 AB
                    // C0. Both must be boxed ints, and bits shifted past bit 15 are lost by the
                    // ushort cast in an unchecked context.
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
