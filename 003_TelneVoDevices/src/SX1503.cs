/*
 * Drives a 16-pin GPIO expander over I2C as two 8-bit banks, with bank B on bits 7:0 and bank A on
 * bits 15:8 of every 16-bit mask and value. The constructor splits the INITDIR and INITDATA
 * attributes into per-bank defaults, which SoftwareReset later writes to the chip together with
 * fixed values for the other registers. IOControl serializes every command on one static lock,
 * then dispatches by name to register reads or to read-modify-write updates. Register access goes
 * through ReadRegister and WriteRegister, which each issue one I2C transfer to the device address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelneVo.Library;
using TelneVo.Cmod;

namespace TelneVo.Devices
{
    public class SX1503 : I2CDriver
    {
        /// <summary>
        /// Numeric values match the direction register bits as described in CommandOutData: 0
        /// enables the output driver and 1 disables it.
        /// </summary>
        public enum Dir
        {
            Output = 0,  
            Input = 1
        }

        // Registers
        private const int REG_DATA_B = 0x00;
        private const int REG_DATA_A = 0x01;
        private const int REG_DIR_B = 0x02;
        private const int REG_DIR_A = 0x03;
        private const int REG_PULLUP_B = 0x04;
        private const int REG_PULLUP_A = 0x05;
        private const int REG_PULLDOWN_B = 0x06;
        private const int REG_PULLDOWN_A = 0x07;
        private const int REG_INTERRUPTMASK_B = 0x08;
        private const int REG_INTERRUPTMASK_A = 0x09;
        private const int REG_SENSEHIGH_B = 0x0A;
        private const int REG_SENSEHIGH_A = 0x0B;
        private const int REG_SENSELOW_B = 0x0C;
        private const int REG_SENSELOW_A = 0x0D;
        private const int REG_INTERRUPTSOURCE_B = 0x0E;
        private const int REG_INTERRUPTSOURCE_A = 0x0F;
        private const int REG_EVENTSTATUS_B = 0x10;
        private const int REG_EVENTSTATUS_A = 0x11;
        private const int REG_PLDMODE_B = 0x20;
        private const int REG_PLDMODE_A = 0x21;
        private const int REG_PLDTABLE0_B = 0x22;
        private const int REG_PLDTABLE0_A = 0x23;
        private const int REG_PLDTABLE1_B = 0x24;
        private const int REG_PLDTABLE1_A = 0x25;
        private const int REG_PLDTABLE2_B = 0x26;
        private const int REG_PLDTABLE2_A = 0x27;
        private const int REG_PLDTABLE3_B = 0x28;
        private const int REG_PLDTABLE3_A = 0x29;
        private const int REG_PLDTABLE4_B = 0x2A;
        private const int REG_PLDTABLE4_A = 0x2B;
        private const int REG_ADVANCED = 0xAD;

        /// <summary>
        /// Device names that this driver accepts.
        /// </summary>
        public static readonly string[] Compatibles = { "SX1503" };

        /// <summary>
        /// Command names for IOControl, matched case-insensitively; most take boxed int arguments,
        /// with args[0] as a 16-bit pin mask and args[1] as a 16-bit value.
        /// </summary>
        public static readonly string CMD_SW_RESET = "SW_RESET";
        public static readonly string CMD_WR_DIR = "WR_DIR";
        public static readonly string CMD_RD_DIR = "RD_DIR";
        public static readonly string CMD_WR_DATA = "WR_DATA";
        public static readonly string CMD_RD_DATA = "RD_DATA";
        public static readonly string CMD_OUT_DATA = "OUT_DATA";

        /// <summary>
        /// Pin 3 gives 0x0008 in bank B, and pin 9 gives 0x0200, which is bit 1 of bank A.
        /// </summary>
        public static int GetPinMask(int pin) { return (1 << pin); }

        /// <summary>
        /// Initial direction of GPIO channels, defaults to 0xFFFF (input mode)
        /// </summary>
        private int m_RegDirDefault_B = 0xFF;
        /// <summary>
        /// Stay at 0xFF unless the INITDIR attribute overrides them, and are written only by
        /// SoftwareReset.
        /// </summary>
        private int m_RegDirDefault_A = 0xFF;
        /// <summary>
        /// Initial data of GPIO channels, default to 0xFFFF
        /// </summary>
        private int m_RegDataDefault_B = 0xFF;
        private int m_RegDataDefault_A = 0xFF;

        #region Constructors and Finalizers
        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="cmodcomm">Communication port to the CMOD platform</param>
        /// <param name="name"></param>
        /// <param name="attrs"></param>
        public SX1503(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(cmodcomm, name, attrs)
        {
            // Bits above 15 of either attribute are dropped by the masks below.
            int initdir = 0;
            int initdata = 0;

            //Process attributes
            if (this.AttrsContainKey("INITDIR"))
            {
                // INITDIR 0x12F0 gives bank B 0xF0 and bank A 0x12.
                initdir = this.GetAttr("INITDIR").ConvertSigned();
                m_RegDirDefault_B = initdir & 0xFF;
                m_RegDirDefault_A = (initdir & 0xFF00) >> 8;
            }
            if (this.AttrsContainKey("INITDATA"))
            {
                initdata = this.GetAttr("INITDATA").ConvertSigned();
                m_RegDataDefault_B = initdata & 0xFF;
                m_RegDataDefault_A = (initdata & 0xFF00) >> 8;
            }
            
        }
        #endregion

        #region Public (or virtual) methods
        /// <summary>
        /// Arguments are unboxed with (int) casts, so a boxed value of another type throws
        /// InvalidCastException, and missing arguments throw IndexOutOfRangeException.
        /// </summary>
        public override object IOControl(string command, params object[] args)
        {
            // The lock is static, so commands on all SX1503 instances run one at a time, and each
            // read-modify-write sequence below completes without interleaving.
            lock (s_Mutex)
            {
                if (command.InsensitivelyEquals(CMD_SW_RESET))
                {
                    SoftwareReset();
                    return 0;
                }
                else if (command.InsensitivelyEquals(CMD_WR_DIR))
                {
                    // As WR_DATA, on the direction registers.
                    if (((int)args[0] & 0x00FF) > 0)
                        this.UpdateRegister(REG_DIR_B, (int)args[0] & 0xFF, (int)args[1]);
                    // A bank is written only when the mask selects one of its pins, so mask 0x00FF
                    // never touches REG_DIR_A.
                    if (((int)args[0] & 0xFF00) > 0)
                        this.UpdateRegister(REG_DIR_A, ((int)args[0] >> 8) & 0xFF, ((int)args[1] >> 8) & 0xFF);
                    return 0;
                }
                else if (command.InsensitivelyEquals(CMD_RD_DIR))
                {
                    // Bank A becomes the high byte, so B=0x0F and A=0x80 read as 0x800F, and
                    // args[0]=0x00FF then returns 0x000F.
                    int dir = (this.ReadRegister(REG_DIR_B) | (this.ReadRegister(REG_DIR_A) << 8)) & 0xFFFF;
                    return args.NullOrEmpty() ? dir : dir & (int)args[0];
                }
                else if (command.InsensitivelyEquals(CMD_WR_DATA))
                {
                    // Split data into B and A channels
                    int mask_B = ((int)args[0] & 0x0000FF);
                    // Mask 0x0100 gives mask_B=0 and mask_A=0x01, so only REG_DATA_A is updated,
                    // using bits 15:8 of the value.
                    int mask_A = ((int)args[0] & 0x00FF00) >> 8;

                    // Update the registers only if a pin of that bank is selected
                    if (mask_B > 0)
                    {
                        this.UpdateRegister(REG_DATA_B, mask_B, (int)args[1]);
                    }
                    // Update the registers only if a pin of that bank is selected
                    if (mask_A > 0)
                    {
                        // The value is shifted so that its bit 8 lines up with bit 0 of the A
                        // register.
                        this.UpdateRegister(REG_DATA_A, mask_A, ((int)args[1] >> 8) & 0xFF);
                    }

                    return 0;
                }
                else if (command.InsensitivelyEquals(CMD_RD_DATA))
                {
                    int data_B = this.ReadRegister(REG_DATA_B);
                    int data_A = this.ReadRegister(REG_DATA_A);
                    
                    // This combines the banks in the same way as RD_DIR, and the result is
                    // optionally filtered by the mask in args[0].
                    int data = (data_B | (data_A << 8)) & 0xFFFF;
                    if (args.NullOrEmpty())
                        return data;
                    else
                        return data & (int)args[0];
                }
                else if (command.InsensitivelyEquals(CMD_OUT_DATA))
                {
                    // Toggle output mode for command 
                    this.CommandOutData((int)args[0], (int)args[1]);
                    return 0;
                }
                else
                {
                    command.ToUpperInvariant();
                    // Commands not listed here go to the base I2C driver, still inside the lock.
                    return base.IOControl(command, args);
                }
            }
        }

        #endregion

        #region Non-Public applications
        /// <summary>
        /// Shared by all instances so that transfers to every expander are serialized.
        /// </summary>
        private static object s_Mutex = new object();
        
        /// <summary>
        /// Software reset
        /// </summary>
        private void SoftwareReset()
        {
            // Init pattern during software reset
            byte[] init_patten = new byte[]{
                REG_DIR_B , (byte)m_RegDirDefault_B, 
                REG_DIR_A , (byte)m_RegDirDefault_A,
                REG_DATA_B , (byte)m_RegDataDefault_B, 
                REG_DATA_A , (byte)m_RegDataDefault_A,
                REG_PULLUP_B , 0, 
                REG_PULLUP_A , 0,
                REG_PULLDOWN_B , 0, 
                REG_PULLDOWN_A , 0,
                REG_INTERRUPTMASK_B , 0xFF,
                REG_INTERRUPTMASK_A , 0xFF,
                REG_SENSEHIGH_B, 0,
                REG_SENSEHIGH_A, 0,
                REG_SENSELOW_B, 0,
                REG_SENSELOW_A, 0,
                REG_INTERRUPTSOURCE_B, 0xFF,
                REG_INTERRUPTSOURCE_A, 0xFF,
                REG_EVENTSTATUS_B, 0xFF,
                REG_EVENTSTATUS_A, 0xFF,
                REG_PLDMODE_B, 0,
                REG_PLDMODE_A, 0,
                REG_PLDTABLE0_B, 0,
                REG_PLDTABLE0_A, 0,
                REG_PLDTABLE1_B, 0,
                REG_PLDTABLE1_A, 0,
                REG_PLDTABLE2_B, 0,
                REG_PLDTABLE2_A, 0,
                REG_PLDTABLE3_B, 0,
                REG_PLDTABLE3_A, 0,
                REG_PLDTABLE4_B, 0,
                REG_PLDTABLE4_A, 0, 
                REG_ADVANCED, 0 };

            // Each register and value pair goes out as its own two-byte I2C write, which makes 31
            // writes, with direction set before data and interrupts masked with 0xFF.
            for (int i = 0; i < init_patten.Length; i += 2)
            {
                base.CmodComm.I2CWriteBytes(this.DeviceAddress.Value,
                    init_patten.Skip(i).Take(2).ToArray());
            }
        }

        /// <summary>
        /// Writes the register address and then reads back a single byte, which is returned as an
        /// int from 0 to 255.
        /// </summary>
        private int ReadRegister(int register)
        {
            return base.CmodComm.I2CReadBytes(this.DeviceAddress.Value,
                new byte[] { (byte)register }, 1)[0];
        }

        /// <summary>
        /// The cast keeps only the low 8 bits of data.
        /// </summary>
        private void WriteRegister(int register, int data)
        {
            base.CmodComm.I2CWriteBytes(this.DeviceAddress.Value,
                new byte[] { (byte)register, (byte)data });
        }

        /// <summary>
        /// Update a register by updating the bits specified by mask with bits
        /// from value
        /// </summary>
        /// <param name="register"></param>
        /// <param name="mask"></param>
        /// <param name="value"></param>
        private void UpdateRegister(int register, int mask, int value)
        {
            // Read-modify-write: bits outside the mask keep their current chip value, and because
            // this is not atomic on the bus it depends on the IOControl lock.
            int data = this.ReadRegister(register);
            data = data.UpdateBits(mask, value);
            WriteRegister(register, data);
        }


        /// <summary>
        /// Switches every masked pin to output and sets its level from value, leaving the other
        /// pins unchanged; mask 0x0101 with value 0x0100 makes B0 drive 0 and A0 drive 1.
        /// </summary>
        private void CommandOutData(int mask, int value)
        {
            //============================================================================
            //        bits             bits            description
            //       [7:0]            [15:8]
            //     RegDataB         RegDataA          I/O output state.
            //     RegDirB          RegDirA           I/O direction.
            //                                             0: output driver enable
            //                                             1: output driver disable
            // Toggle output mode
            byte mask_lo = (byte)(mask & 0xFF);
            // The high bytes address bank A, and the low bytes address bank B.
            byte mask_hi = (byte)((mask>>8) & 0xFF);
            byte value_lo = (byte)(value & 0xFF);
            byte value_hi = (byte)((value >> 8) & 0xFF);
            byte data_A = (byte)ReadRegister(REG_DATA_A);
            byte data_B = (byte)ReadRegister(REG_DATA_B);
            byte dir_B = (byte)ReadRegister(REG_DIR_B);
            byte dir_A = (byte)ReadRegister(REG_DIR_A);
            
            // directional change all pins corresponding to masks into output
            dir_B = dir_B.UpdateBits(mask_lo, (byte)0); 
            // Clearing the direction bits to 0 enables the output drivers, which the table above
            // shows.
            data_B = data_B.UpdateBits(mask_lo, value_lo);

            // Bank A gets the same treatment from the high bytes.
            dir_A = dir_A.UpdateBits(mask_hi, (byte)0);
            data_A = data_A.UpdateBits(mask_hi, value_hi);

            // All four registers are read first and written back afterwards, direction before
            // data, so each bank takes four bus transactions in total.
            WriteRegister(REG_DIR_B, dir_B);
            WriteRegister(REG_DIR_A, dir_A);
            WriteRegister(REG_DATA_A, data_A);
            WriteRegister(REG_DATA_B, data_B);
        }

        #endregion
    }
}
