/*
 * Composes I2C message sequences for reading and writing device registers, runs them through
 * CmodComm.I2CTransfer, and turns the returned bytes into register values. Every public operation
 * first selects the slave, then composes messages either from a configured read/write message
 * format or from a standard pattern of register address bytes plus data, and throws IOException
 * when the transfer reports failure. Burst operations pass BurstRegistersTransfer a buffer-size
 * function, a grouping predicate, a composer and a per-group transfer action. Masked burst writes
 * perform a read-modify-write per group.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using TelneVo.Library;
using TelneVo.Cmod;

using I2CMsg = TelneVo.Cmod.CmodComm.I2CMsg;

namespace TelneVo.Data
{
    using Register = ProgramData.Register;
    using Slave = ProgramData.Slave;
    using IOProgressCallbackType = ProgramData.IOProgressCallbackType;

    internal class I2CTransfer : TransferPhy
    {
        /// <summary>
        /// Concatenates the RdBuf of every message in message order, so the byte order follows the
        /// order the messages were composed in. It is used only after I2CTransfer has succeeded.
        /// </summary>
        static IEnumerable<byte> collectI2CMsgRdBuf(IEnumerable<I2CMsg> i2cmsgs)
        {
            string method = System.Reflection.MethodBase.GetCurrentMethod().Name;
            IEnumerable<byte> rdbuf_all = i2cmsgs.SelectMany(_i2cmsg => _i2cmsg.RdBuf);
            LogCenter.VerboseLine(method, "collected RD buffer: {0} bytes", rdbuf_all.Count());
            LogCenter.VerboseLine(method, SyntaxTool.ByteArrayToStrings(rdbuf_all, 16));
            return rdbuf_all;
        }
        /// <summary>
        /// Callback for ProcessRdMessageFormat: the first byte of wrbytes is the slave address and
        /// any remaining bytes are written before the read. For example, wrbytes {0x50, 0x10} with
        /// rdlen 2 yields WrMsg(0x50, {0x10}) followed by RdMsg(0x50, 2). A bare address yields
        /// only the read message.
        /// </summary>
        static IEnumerable<I2CMsg> handleEndOfRdMsg(byte[] wrbytes, int rdlen)
        {
            // A non-positive read length turns the entry into a write-only message, so it must
            // then also satisfy the write rules.
            if (rdlen < 1) return new I2CMsg[] { handleEndOfWrMsg(wrbytes) };
            if (wrbytes.NullOrEmpty()) throw Exceptions.New<FormatException>("Slave address is missing.");
            byte slv_addr = wrbytes.First();
            IEnumerable<byte> rest_wrbytes = wrbytes.Skip(1);
            I2CMsg msg_rd = I2CMsg.RdMsg(slv_addr, rdlen);
            return rest_wrbytes.NullOrEmpty() ?
                new I2CMsg[] { msg_rd } :
                new I2CMsg[] { I2CMsg.WrMsg(slv_addr, rest_wrbytes), msg_rd };
        }
        /// <summary>
        /// Requires a slave address plus at least one payload byte: {0x50} alone throws "Tx message
        /// format is invalid".
        /// </summary>
        static I2CMsg handleEndOfWrMsg(byte[] wrbytes)
        {
            if (wrbytes.NullOrEmpty()) throw Exceptions.New<FormatException>("Slave address is missing.");
            if (wrbytes.Length < 2) throw Exceptions.New<FormatException>("Tx message format is invalid.");
            return I2CMsg.WrMsg(wrbytes.First(), wrbytes.Skip(1));
        }

        /// <summary>
        /// Default read pattern: write the register's address bytes, then read rxLen bytes from the
        /// same slave address.
        /// </summary>
        IEnumerable<I2CMsg> composeStdSingleRdMsg(Register register, int rxLen)
        {
            int slv_addr = register.Slave.Address;
            byte[] sendBytes = register.GetAddressBytes();
            I2CMsg msg_wr_reg = I2CMsg.WrMsg(slv_addr, sendBytes);
            I2CMsg msg_rd_dev = I2CMsg.RdMsg(slv_addr, rxLen);
            return new I2CMsg[] { msg_wr_reg, msg_rd_dev };
        }
        /// <summary>
        /// A register-specific read format for this bus takes priority. Without one, the default
        /// pattern reads the register's own byte length.
        /// </summary>
        IEnumerable<I2CMsg> composeSingleRdMsg(Register register)
        {
            string rdmsg_fmt = register.ReadMessageFormat(Bus);
            if (rdmsg_fmt.IsNotMeaningful()) return composeStdSingleRdMsg(register, register.ByteLength());
            Register[] registers = { register };
            return ProcessRdMessageFormat(
                rdmsg_fmt, registers.OrderByAddress(), handleEndOfRdMsg).Flatten();
        }
        /// <summary>
        /// Uses the lowest register and the slave's multi-read format. The default pattern reads
        /// SequentialMemorySize bytes in one read, starting at that register's address.
        /// </summary>
        IEnumerable<I2CMsg> composeMultiRdMsg(IOrderedEnumerable<Register> registers)
        {
            Register min_reg = registers.Min();
            string rdmsg_fmt = min_reg.Slave.ReadMessageFormat(Bus, true);
            if (rdmsg_fmt.IsNotMeaningful()) return composeStdSingleRdMsg(min_reg, registers.SequentialMemorySize());
            return ProcessRdMessageFormat(rdmsg_fmt, registers, handleEndOfRdMsg).Flatten();
        }
        /// <summary>
        /// A single write message carries the register address bytes immediately followed by the
        /// data bytes.
        /// </summary>
        IEnumerable<I2CMsg> StdSingleWrMsg(Register register, IEnumerable<byte> data)
        {
            Slave slv = register.Slave;
            byte[] reg_bytes = register.GetAddressBytes();
            int slv_addr = slv.Address;
            IEnumerable<byte> sendBytes = reg_bytes.Concat(data);
            return new I2CMsg[] { I2CMsg.WrMsg(slv_addr, sendBytes) };
        }
        IEnumerable<I2CMsg> ComposeSingleWrMsg(RegisterDataPair pairRegData)
        {
            string wrmsg_fmt = pairRegData.Register.WriteMessageFormat(Bus);
            if (wrmsg_fmt.IsNotMeaningful()) return StdSingleWrMsg(pairRegData.Register, pairRegData.Bytes);
            return ProcessWrMessageFormat(
                wrmsg_fmt,
                new RegisterDataPairCollection(pairRegData),
                handleEndOfWrMsg);
        }
        /// <summary>
        /// Without a multi-write format, the whole collection buffer is written in one message
        /// starting at the first register's address.
        /// </summary>
        IEnumerable<I2CMsg> ComposeMultiWrMsg(RegisterDataPairCollection listRegDataPairs)
        {
            string wrmsg_fmt = listRegDataPairs.Slave.WriteMessageFormat(Bus, true);
            if (wrmsg_fmt.IsNotMeaningful()) return StdSingleWrMsg(listRegDataPairs.FirstRegister, listRegDataPairs.Buffer);
            return ProcessWrMessageFormat(wrmsg_fmt, listRegDataPairs, handleEndOfWrMsg);
        }
        IEnumerable<I2CMsg> ComposeMultiWrMsg(IEnumerable<Register> registers)
        {
            return ComposeMultiWrMsg(new RegisterDataPairCollection(registers));
        }

        public override BusType Bus { get { return BusType.I2C; } }

        /// <summary>
        /// Returns the value obtained by converting the collected read bytes with the slave's
        /// DevToInt32.
        /// </summary>
        public override int VolatileReadRegister(CmodComm cmodcomm, Register register)
        {
            SelectSlave(cmodcomm, register);
            I2CMsg[] i2cmsgs = composeSingleRdMsg(register).ToArray();
            if (!cmodcomm.I2CTransfer(i2cmsgs)) throw Exceptions.New<IOException>(
                "CMOD returns an error when reading \"{0}\".", register.FullID);
            IEnumerable<byte> bytes = collectI2CMsgRdBuf(i2cmsgs);
            return register.Slave.DevToInt32(bytes);
        }
        public override void VolatileWriteRegister(
            CmodComm cmodcomm, Register register, int data)
        {
            SelectSlave(cmodcomm, register);
            I2CMsg[] i2cmsgs = ComposeSingleWrMsg(new RegisterDataPair(register, data)).ToArray();
            if (!cmodcomm.I2CTransfer(i2cmsgs)) throw Exceptions.New<IOException>(
                "CMOD returns an error when writing \"{0}\".", register.FullID);
        }
        public override void BurstReadRegisters(
            CmodComm cmodcomm, IEnumerable<Register> registers, IOProgressCallbackType progressCallback)
        {
            // Empty or null input reports 100% progress and returns without selecting a slave or
            // touching the bus.
            if (registers.NullOrEmpty()) { ProgramData.CallbackIOProgress(progressCallback, 100); return; }
            Slave slv = SelectSlave(cmodcomm, registers);
            bool sequentialMultiRead = IsSequentialMultiReadSupported(slv);
            // The grouping predicate returns false whenever sequential multi-read is supported.
            // Otherwise a register joins the current group only if it is the next sibling of the
            // previous one. Decoding below uses the matching mode: sequential or paired.
            BurstRegistersTransfer(cmodcomm,
                GetBurstReadBufferSize,
                registers,
                (_curr, _next) =>
                    !sequentialMultiRead &&
                    _next.IsNextSiblingOf(_curr),
                composeMultiRdMsg,
                (_registers, _i2cmsgs) =>
                {
                    if (!cmodcomm.I2CTransfer(_i2cmsgs))
                        throw Exceptions.New<IOException>();
                    IEnumerable<byte> buffer = collectI2CMsgRdBuf(_i2cmsgs);
                    IEnumerable<int> new_vals =
                        sequentialMultiRead ?
                        _registers.SequentialBufferToValues(buffer) :
                        _registers.PairedBufferToValues(buffer);
                    // Passing null for the masks updates the buffered values without masking.
                    _registers.UpdateBufferredOnRead(new_vals, null);
                },
                progressCallback);
        }
        public override void BurstReadRegisters(
            CmodComm cmodcomm, IEnumerable<RegisterValuePair<int>> registers_masks,
            IOProgressCallbackType progressCallback)
        {
            if (registers_masks.NullOrEmpty()) { ProgramData.CallbackIOProgress(progressCallback, 100); return; }
            // The sorted pair list supplies both the ordered registers and, below, the mask lookup
            // by register.
            RegisterValuePairSortedList<int> listRegMaskPairs = new RegisterValuePairSortedList<int>(registers_masks);
            Slave slv = SelectSlave(cmodcomm, listRegMaskPairs.Registers);
            bool sequentialMultiRead = IsSequentialMultiReadSupported(slv);
            BurstRegistersTransfer(cmodcomm,
                GetBurstReadBufferSize,
                listRegMaskPairs.Registers,
                (_curr, _next) =>
                    !sequentialMultiRead &&
                    _next.IsNextSiblingOf(_curr),
                composeMultiRdMsg,
                (_registers, _i2cmsgs) =>
                {
                    if (!cmodcomm.I2CTransfer(_i2cmsgs))
                        throw Exceptions.New<IOException>();
                    IEnumerable<byte> buffer = collectI2CMsgRdBuf(_i2cmsgs);
                    // Masks are taken per register in the group's order, so each mask lines up
                    // with its decoded value.
                    IEnumerable<int> new_vals =
                        sequentialMultiRead ?
                        _registers.SequentialBufferToValues(buffer) :
                        _registers.PairedBufferToValues(buffer),
                    masks =
                        from _register in _registers
                        select listRegMaskPairs[_register];
                    _registers.UpdateBufferredOnRead(new_vals, masks);
                },
                progressCallback);
        }
        public override void BurstWriteRegisters(
            CmodComm cmodcomm, IEnumerable<Register> registers, IOProgressCallbackType progressCallback)
        {
            if (registers.NullOrEmpty()) { ProgramData.CallbackIOProgress(progressCallback, 100); return; }
            Slave slv = SelectSlave(cmodcomm, registers);
            // Writes are grouped only when the slave supports sequential multi-write and the
            // registers are consecutive siblings. Otherwise each group is composed separately.
            bool sequentialMultiWrite = IsSequentialMultiWriteSupported(slv);
            BurstRegistersTransfer(cmodcomm,
                GetBurstWriteBufferSize,
                registers,
                (_curr, _next) =>
                    sequentialMultiWrite &&
                    _next.IsNextSiblingOf(_curr),
                ComposeMultiWrMsg,
                (_registers, _i2cmsgs) =>
                {
                    if (!cmodcomm.I2CTransfer(_i2cmsgs))
                        throw Exceptions.New<IOException>();
                    // After a successful group write, buffered state is updated with null values
                    // and masks.
                    _registers.UpdateBufferredOnWrite(null, null);
                },
                progressCallback);
        }
        public override void BurstWriteRegisters(
            CmodComm cmodcomm,
            IEnumerable<RegisterValuePair<int>> registers_masks,
            IOProgressCallbackType progressCallback)
        {
            if (registers_masks.NullOrEmpty()) { ProgramData.CallbackIOProgress(progressCallback, 100); return; }
            RegisterValuePairSortedList<int> listRegMaskPairs = new RegisterValuePairSortedList<int>(registers_masks);
            SelectSlave(cmodcomm, listRegMaskPairs.Registers);
            // Each group is both read and then written back, so its size is capped by the smaller
            // of the read and write burst buffer sizes.
            BurstRegistersTransfer(cmodcomm,
                _slave => Math.Min(GetBurstReadBufferSize(_slave), GetBurstWriteBufferSize(_slave)),
                listRegMaskPairs.Registers,
                (_curr, _next) =>
                    _next.IsNextSiblingOf(_curr),
                composeMultiRdMsg,
                (_registers, _i2cmsgs) =>
                {
                    if (!cmodcomm.I2CTransfer(_i2cmsgs))
                        throw Exceptions.New<IOException>();
                    // The in-memory IntValue of each register holds the bits to be written under
                    // its mask.
                    IEnumerable<int> mem_vals =
                        from _register in _registers
                        select _register.IntValue;
                    IEnumerable<byte> buffer = collectI2CMsgRdBuf(_i2cmsgs);
                    // Merge per register: device bits outside the mask are kept, and memory bits
                    // inside the mask are set. For example, mask 0x0F, device 0xA5 and memory 0x3C
                    // give kept 0xA0, set 0x0C, and 0xAC written.
                    IEnumerable<int>
                        dev_vals = _registers.SequentialBufferToValues(buffer),
                        wr_masks =
                            from _register in _registers
                            select listRegMaskPairs[_register],
                        kept_vals = wr_masks.Zip(dev_vals, (_mask, _devVal) => _devVal & ~_mask),
                        set_vals = wr_masks.Zip(mem_vals, (_mask, _memVal) => _memVal & _mask),
                        wr_vals = kept_vals.Zip(set_vals, (_devVal, _memVal) => _devVal | _memVal);
                    // The merged values are paired with the same registers and composed as a
                    // multi-write, so the group goes back to the device in one transfer.
                    IEnumerable<I2CMsg> wr_msgs = ComposeMultiWrMsg(new RegisterDataPairCollection(_registers, wr_vals));
                    if (!cmodcomm.I2CTransfer(wr_msgs))
                        throw Exceptions.New<IOException>();
                    // Buffered values are updated with the merged values that were actually
                    // written, not the raw in-memory values.
                    _registers.UpdateBufferredOnWrite(wr_vals, null);
                },
                progressCallback);
        }
    }
}
