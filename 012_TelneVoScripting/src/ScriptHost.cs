/*
 * Exposes message boxes and I2C register access to Python scripts as the "host" object. Every
 * public method takes params object[] so scripts can pass loose values. checkRequiredArgs first
 * checks the argument count, then private helpers convert each argument from its ToString text:
 * numbers and addresses go through TryConvertSigned, and slaves and registers are looked up by
 * name in AppData.ProgramData.Device. When a register name resolves, register reads and writes go
 * through that register's masked methods. Otherwise the argument is taken as a raw register
 * address and sent through AppData.CmodComm. The byte-level methods accept either a slave name or
 * a numeric slave address.
 */
using TelneVo.Data;
using static TelneVo.Data.ProgramData;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Resources;
using TelneVo.Setup;
using System;
using System.Linq;
using System.Windows.Forms;

namespace TelneVo.Scripting
{
    /// <summary>
    /// Initialized and loaded first into each IronPython script. 
    /// Provides some services, e.g. host.MessageBox(...) 
    /// </summary>
    public class ScriptHost
    {
        /// <summary>
        /// Form is read through this engine on every call, so a later change to ScriptEngine.Form
        /// applies to messages shown afterwards.
        /// </summary>
        private ScriptEngine m_ScriptEngine;
        private Form Form
        {
            get { return m_ScriptEngine.Form; }
        }
        internal ScriptHost(ScriptEngine scriptEngine)
        {
            m_ScriptEngine = scriptEngine;
        }

        /// <summary>
        /// Arguments are caption, text and icon, in that order; InfoMsgBox takes text before
        /// caption.
        /// </summary>
        public void InfoMessage(params object[] args)
        {
            checkRequiredArgs(3, args);
            var caption = stringArg(args[0]);
            var text = stringArg(args[1]);
            var iconStr = stringArg(args[2]);
            InfoMsgBox.Show(Form, text, caption, iconStr, TelneVoFontType.Icon);
        }
        /// <summary>
        /// Returns the YesNoMsgBox result to the script.
        /// </summary>
        public bool ConfirmMessage(params object[] args)
        {
            checkRequiredArgs(3, args);
            var caption = stringArg(args[0]);
            var text = stringArg(args[1]);
            var iconStr = stringArg(args[2]);
            return YesNoMsgBox.Show(Form, text, caption, iconStr);
        }

        /// <summary>
        /// Called as (slave, register, [mask]); an unknown slave name throws, while an unknown
        /// register name falls back to a numeric register address.
        /// </summary>
        public int I2CRd(params object[] args)
        {
            checkRequiredArgs(2, args);
            var slave = slaveArg(args[0]);
            if (slave == null)
                throw Exceptions.New<ArgumentException>("Slave '{0}' not found.", args[0]);
            var register = registerArg(slave, args[1]);
            // The optional mask is used only when the register is found by name; the raw-address
            // path reads without it.
            int? mask = args.Length > 2 ? (int?)numberArg(args[2]) : null;
            int intBits;
            if (register != null)
            {
                register.MaskedReadDev(mask);
                intBits = register.IntValue;
            }
            else
            {
                // Reads RegisterDataByteLength bytes at the slave's encoding of the address, then
                // DevToInt32 turns them into the returned integer.
                int regAdr = addressArg(args[1]);
                byte[] devBytes = AppData.CmodComm.I2CReadBytes(
                    slave.Address,
                    slave.GetRegisterAddressBytes(regAdr),
                    slave.RegisterDataByteLength
                );
                intBits = slave.DevToInt32(devBytes);
            }
            return intBits;
        }

        /// <summary>
        /// Called as (slave, register, value, [mask]), with the same slave and register resolution
        /// as I2CRd.
        /// </summary>
        public void I2CWr(params object[] args)
        {
            checkRequiredArgs(3, args);
            var slave = slaveArg(args[0]);
            if (slave == null)
                throw Exceptions.New<ArgumentException>("Slave '{0}' not found.", args[0]);
            var register = registerArg(slave, args[1]);
            int value = numberArg(args[2]);
            int? mask = args.Length > 3 ? (int?)numberArg(args[3]) : null;
            if (register != null)
            {
                register.MaskedWriteDev(value, mask);
            }
            else
            {
                int regAdr = addressArg(args[1]);
                // On the raw-address path the mask is ANDed into the value, not
                // read-modified-written: value 0x1F with mask 0x0F writes 0x0F, and all bits
                // outside the mask are written as zero.
                if (mask != null)
                    value &= mask.Value;
                byte[] devBytes = slave.ToDevBytes(value, slave.RegisterDataBitLength);
                // Address bytes and data bytes go out in one write, address first.
                AppData.CmodComm.I2CWriteBytes(
                    slave.Address,
                    slave.GetRegisterAddressBytes(regAdr)
                        .Concat(devBytes).ToArray()
                );
            }
        }

        /// <summary>
        /// Called as (slave, subaddress, count); the sub-address is truncated by the byte cast, so
        /// 0x1FF becomes 0xFF.
        /// </summary>
        public byte[] I2CWr8Rd8(params object[] args)
        {
            checkRequiredArgs(3, args);
            var slave = slaveArg(args[0]);
            int slaveAddress = slave != null ? slave.Address : addressArg(args[0]);
            byte[] subAddressBytes = new byte[] { (byte)numberArg(args[1]) };
            int dataByteCount = numberArg(args[2]);
            return AppData.CmodComm.I2CReadBytes(
                slaveAddress,
                subAddressBytes,
                dataByteCount
            );
        }

        /// <summary>
        /// Reads count bytes with no register address sent first.
        /// </summary>
        public byte[] I2CRd8(params object[] args)
        {
            checkRequiredArgs(2, args);
            var slave = slaveArg(args[0]);
            int slaveAddress = slave != null ? slave.Address : addressArg(args[0]);
            int dataByteCount = numberArg(args[1]);
            return AppData.CmodComm.I2CReadBytes(
                slaveAddress,
                dataByteCount
            );
        }

        public void I2CWr8(params object[] args)
        {
            checkRequiredArgs(2, args);
            var slave = slaveArg(args[0]);
            int slaveAddress = slave != null ? slave.Address : addressArg(args[0]);
            // Every argument after the slave is cast to a byte and written in order, so at least
            // one data byte is required.
            byte[] regBytes = args.Skip(1).Select(_arg => (byte)numberArg(_arg)).ToArray();
            AppData.CmodComm.I2CWriteBytes(
                slaveAddress,
                regBytes
            );
        }

        public void I2CWr8Burst(params object[] args)
        {
            checkRequiredArgs(3, args);
            var slave = slaveArg(args[0]);
            int slaveAddress = slave != null ? slave.Address : addressArg(args[0]);
            // args[1] is expected to be a byte array and is passed on unchanged; a third argument
            // must be present even though it is not read.
            byte[] regBytes = args[1] as byte[];
            AppData.CmodComm.I2CWriteBytes(
                slaveAddress,
                regBytes
            );
        }
        public void I2CWr8RegBurst(params object[] args)
        {
            checkRequiredArgs(3, args);
            var slave = slaveArg(args[0]);
            int slaveAddress = slave != null ? slave.Address : addressArg(args[0]);
            // Parsed with Convert.ToByte, so the text must be a decimal number in 0–255; anything
            // else throws.
            byte subAdr = Convert.ToByte(args[1].ToString());
            var dataBytes = args[2] as byte[];
            // The frame is the sub-address followed by the data: sub-address 5 with data {1, 2}
            // gives {5, 1, 2}.
            byte[] regBytes = new byte[dataBytes.Length + 1];
            regBytes[0] = subAdr;
            Array.Copy(dataBytes, 0, regBytes, 1, dataBytes.Length);
            AppData.CmodComm.I2CWriteBytes(
                slaveAddress,
                regBytes
            );
        }

        private void checkRequiredArgs(int argc, object[] args)
        {
            // Extra arguments are allowed; only a null array or too few entries throw.
            if (args == null || args.Length < argc)
                throw Exceptions.New<ArgumentException>("There are missing arguments.");
        }
        private int numberArg(object arg)
        {
            int number;
            // Same conversion as addressArg; only the error message differs.
            if (!arg.ToString().TryConvertSigned(out number))
                throw Exceptions.New<ArgumentException>("{0} - Not supported number format.", arg);
            return number;
        }
        private int addressArg(object arg)
        {
            int number;
            if (!arg.ToString().TryConvertSigned(out number))
                throw Exceptions.New<ArgumentException>("{0} - Not supported address format.", arg);
            return number;
        }
        private string stringArg(object arg)
        {
            return arg.ToString().Trim().TrimDoubleQutoes();
        }
        private Slave slaveArg(object arg)
        {
            // Callers treat a null result as meaning a numeric slave address; I2CRd and I2CWr
            // throw instead.
            return AppData.ProgramData.Device.LookupSlave(arg.ToString());
        }
        private Register registerArg(Slave slave, object arg)
        {
            // A null result makes callers reinterpret the argument as a raw register address.
            return slave.LookupRegister(arg.ToString());
        }
        private Bit bitArg(Register register, object arg)
        {
            return register.LookupBit(arg.ToString());
        }
    }
}
