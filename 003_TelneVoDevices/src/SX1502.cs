/*
 * Drives the SX1502 through named register commands layered over the base dispatch. Direction and
 * data writes are read-modify-write cycles on one register, reads can mask their result, OUT_DATA
 * updates direction and data together, and SW_RESET rewrites a fixed register list. Every transfer
 * uses DeviceAddress.Value, so an address attribute is required. One static lock serializes all
 * instances, keeping a read-modify-write from interleaving with another SX1502 call in this
 * process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Devices
{
    public class SX1502 : I2CDriver
    {
        private const int REG_DATA = 0x00;
        private const int REG_DIR = 0x01;
        private const int REG_PULLUP = 0x02;
        private const int REG_PULLDOWN = 0x03;
        private const int REG_INTERRUPTMASK = 0x05;
        private const int REG_SENSEHIGH = 0x06;
        private const int REG_SENSELOW = 0x07;
        private const int REG_INTERRUPTSOURCE = 0x08;
        private const int REG_EVENTSTATUS = 0x09;
        private const int REG_PLDMODE = 0x10;
        private const int REG_PLDTABLE0 = 0x11;
        private const int REG_PLDTABLE1 = 0x12;
        private const int REG_PLDTABLE2 = 0x13;
        private const int REG_PLDTABLE3 = 0x14;
        private const int REG_PLDTABLE4 = 0x15;
        private const int REG_ADVANCED = 0xAB;


        /// <summary>
        /// Pin 3 gives 0x08.
        /// </summary>
        public static int GetPinMask(int pin)
        {
            return 1 << pin;
        }

        /// <summary>
        /// OUT_DATA writes 0, the Output value, into the masked direction bits.
        /// </summary>
        public enum Dir : int { Output = 0, Input = 1 };

        private static object s_Mutex = new object();

        public static readonly string[] Compatibles = new string[] {
            "SX1502" };


        public static readonly string CMD_SW_RESET = "SW_RESET";
        public static readonly string CMD_WR_DIR = "WR_DIR";
        public static readonly string CMD_RD_DIR = "RD_DIR";
        public static readonly string CMD_WR_DATA = "WR_DATA";
        public static readonly string CMD_RD_DATA = "RD_DATA";
        public static readonly string CMD_OUT_DATA = "OUT_DATA";


        /// <summary>
        /// Values written by SW_RESET, overridden by INITDIR and INITDATA; only their low byte
        /// reaches the device.
        /// </summary>
        private int m_RegDirDefault = 0x0FF;
        private int m_RegDataDefault = 0x0FF;


        public SX1502(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(cmodcomm, name, attrs)
        {
            if (AttrsContainKey("INITDIR"))
                m_RegDirDefault = GetAttr("INITDIR").ConvertSigned();

            if (AttrsContainKey("INITDATA"))
                m_RegDataDefault = GetAttr("INITDATA").ConvertSigned();
        }

        /// <summary>
        /// Write commands take boxed ints (mask, value) and return 0. RD_DIR and RD_DATA return the
        /// whole register, or the register ANDed with args[0] when given: 0xA5 with mask 0x0F
        /// returns 0x05.
        /// </summary>
        public override object IOControl(string command, params object[] args)
        {
            lock (s_Mutex)
            {
                if (command.InsensitivelyEquals(CMD_SW_RESET))
                {
                    SoftwareReset();
                    return 0;
                }
                else if (command.InsensitivelyEquals(CMD_WR_DIR)) 
                {
                    // As WR_DATA, on the direction register.
                    UpdateRegister(REG_DIR, (int)args[0], (int)args[1]);
                    return 0;
                }
                else if (command.InsensitivelyEquals(CMD_RD_DIR))
                {
                    int dir = ReadRegister(REG_DIR);
                    return args.NullOrEmpty() ? dir : dir & (int)args[0];
                }
                else if (command.InsensitivelyEquals(CMD_WR_DATA)) 
                {
                    UpdateRegister(REG_DATA, (int)args[0], (int)args[1]);

                    return 0;
                }
                else if (command.InsensitivelyEquals(CMD_RD_DATA))
                {
                    int data = ReadRegister(REG_DATA);
                    if(args.NullOrEmpty())
                        return data;
                    return data & (int)args[0];
                }
                else if (command.InsensitivelyEquals(CMD_OUT_DATA))
                {
                    CommandOutData((int)args[0], (int)args[1]);
                    return 0;
                }
                else
                {
                    command.ToUpperInvariant();
                    return base.IOControl(command, args);
                }
            }
        }

        private void SoftwareReset()
        {
            // Register and value pairs, sixteen in all, applied in list order with direction
            // before data.
            byte[] initBytes = new byte[] { 
                REG_DIR, (byte)m_RegDirDefault, 
                REG_DATA, (byte)m_RegDataDefault, 


                REG_PULLUP, 0x00, 
                REG_PULLDOWN, 0x00, 
                REG_INTERRUPTMASK, 0xFF,
                REG_SENSEHIGH, 0x00,
                REG_SENSELOW, 0x00, 
                REG_INTERRUPTSOURCE, 0xFF,
                REG_EVENTSTATUS, 0xFF,
                REG_PLDMODE, 0x00,
                REG_PLDTABLE0, 0x00,
                REG_PLDTABLE1, 0x00,
                REG_PLDTABLE2, 0x00,
                REG_PLDTABLE3, 0x00,
                REG_PLDTABLE4, 0x00,
                REG_ADVANCED, 0x00,
            };

            // Each pair goes out as its own two-byte write, register byte then value.
            for (int i = 0; i < initBytes.Length; i += 2)
            {
                CmodComm.I2CWriteBytes(DeviceAddress.Value, initBytes.Skip(i).Take(2).ToArray());
            }
        }


        private int ReadRegister(int register)
        {
            return CmodComm.I2CReadBytes(DeviceAddress.Value, new byte[] { (byte)register }, 1)[0];
        }

        private void WriteRegister(int register, int data)
        {
            CmodComm.I2CWriteBytes(DeviceAddress.Value, new byte[] { (byte)register, (byte)data });
        }

        /// <summary>
        /// Read, UpdateBits with mask and value, then write back; the caller's lock keeps this
        /// cycle from interleaving with other SX1502 commands.
        /// </summary>
        private void UpdateRegister(int register, int mask, int value)
        {
            int data = ReadRegister(register);
            data = data.UpdateBits(mask, value);
            WriteRegister(register, data);
        }

        /// <summary>
        /// Reads data and direction, passes 0 to UpdateBits for the masked direction bits and value
        /// for the masked data bits, then writes direction before data.
        /// </summary>
        private void CommandOutData(int mask, int value)
        {
            byte outData = (byte)ReadRegister(REG_DATA);
            byte outDir = (byte)ReadRegister(REG_DIR);

            outDir = outDir.UpdateBits((byte)mask, (byte)0);
            outData = outData.UpdateBits((byte)mask, (byte)value);

            WriteRegister(REG_DIR, outDir);
            WriteRegister(REG_DATA, outData);
        }

    }
}
