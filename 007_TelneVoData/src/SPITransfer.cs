/*
 * Carries out register reads and writes over SPI on top of the message-format helpers inherited
 * from TransferPhy. A single-register call selects the slave and takes the register's SPI read or
 * write format, throwing NotSupportedException when the format is not meaningful. Burst calls give
 * grouping, buffer sizing and progress to BurstRegistersTransfer. They supply the per-group SPI
 * transfer and the update of the registers' buffered values. Reads send each command followed by
 * 0xFF filler bytes and keep only what comes back after the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TelneVo.Cmod;
using TelneVo.Library;

using static TelneVo.Data.ProgramData;

namespace TelneVo.Data
{
    class SPITransfer : TransferPhy
    {
        /// <summary>
        /// SPI shifts in one byte per byte sent, so each command goes out with _rdlen bytes of 0xFF
        /// appended and the echo of the command is skipped. For example, 2 command bytes and 4 read
        /// bytes clock 6 bytes and return the last 4.
        /// </summary>
        IEnumerable<byte> ProcessSPIRdMsgFormat(CmodComm cmodcomm, string format, IOrderedEnumerable<ProgramData.Register> registers)
        {
            var MethodName = MethodBase.GetCurrentMethod().Name;

            // Captured by the lambda, it totals the command bytes over every chunk the format
            // produces and is used only for the log line.
            var n_written = 0;
            var ret = ProcessRdMessageFormat(format, registers,
                (_wrbytes, _rdlen) =>
                {
                    byte[] outbuffer;
                    cmodcomm.SPITransfer(_wrbytes.Concat(Enumerable.Repeat((byte)0xff, _rdlen)), out outbuffer);
                    n_written += _wrbytes.Length;
                    return outbuffer.Skip(_wrbytes.Length);
                }).Flatten();

            LogCenter.VerboseLine(MethodName, "SPI tranfer: {0} bytes written / {1} bytes read", n_written, ret.Count());
            return ret;
        }

        int ProcessSPIWrMsgFormat(CmodComm cmodcomm, string format, RegisterDataPairCollection listRegDataPairs)
        {
            var MethodName = MethodBase.GetCurrentMethod().Name;

            // Each chunk is sent with SPIWriteBytes, and the chunk lengths are summed into the
            // total bytes written.
            var ret = ProcessWrMessageFormat(format, listRegDataPairs,
                (_bytes) =>
                {
                    cmodcomm.SPIWriteBytes(_bytes);
                    return _bytes.Length;
                }).Sum();

            LogCenter.VerboseLine(MethodName, "SPI tranfer: {0} bytes written.", ret);
            return ret;
        }

        public override BusType Bus => BusType.SPI;

        public override int VolatileReadRegister(CmodComm cmodcomm, Register register)
        {
            // The slave is selected before the format lookup, so the transfer goes to the
            // register's own slave.
            SelectSlave(cmodcomm, register);

            var rdFormat = register.ReadMessageFormat(Bus);

            if (rdFormat.IsNotMeaningful())
            {
                throw Exceptions.New<NotSupportedException>("{0} cannot be read via {1}.", register.FullID, Bus);
            }

            // The single register is wrapped as an ordered sequence because the read helper takes
            // IOrderedEnumerable.
            var outbuffer = ProcessSPIRdMsgFormat(cmodcomm, rdFormat, new[] { register }.OrderByAddress());

            // The register's slave turns the received bytes into the integer value.
            return register.Slave.DevToInt32(outbuffer);
        }

        public override void VolatileWriteRegister(CmodComm cmodcomm, Register register, int data)
        {
            SelectSlave(cmodcomm, register);

            var wrFormat = register.WriteMessageFormat(Bus);

            if (wrFormat.IsNotMeaningful())
            {
                throw Exceptions.New<NotSupportedException>("{0} cannot be written via {1}.", register.FullID, Bus);
            }

            ProcessSPIWrMsgFormat(cmodcomm, wrFormat, new RegisterDataPairCollection(new RegisterDataPair(register, data)));
        }

        public override bool IsBurstReadSupported(IEnumerable<Register> registers)
        {
            if (!base.IsBurstReadSupported(registers))
            {
                return false;
            }

            // Burst reads also need a burst read format on the first register's slave.
            return registers.First().Slave.ReadMessageFormat(Bus, true).IsMeaningful();
        }

        public override void BurstReadRegisters(CmodComm cmodcomm, IEnumerable<Register> registers, IOProgressCallbackType progressCallback)
        {
            // An empty request reports 100% progress and touches the bus not at all.
            if (registers.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }

            var slave = SelectSlave(cmodcomm, registers);
            var rdFormat = slave.ReadMessageFormat(Bus, true);

            var sequentialMultiRead = IsSequentialMultiReadSupported(slave);

            // This predicate is false whenever sequential multi-read is supported. Otherwise it is
            // true when _next is the next sibling of _curr.
            BurstRegistersTransfer(cmodcomm, GetBurstReadBufferSize, registers,
                (_curr, _next) => !sequentialMultiRead && _next.IsNextSiblingOf(_curr),
                (_registers) => ProcessSPIRdMsgFormat(cmodcomm, rdFormat, _registers),
                (_registers, _rdbytes) =>
                {
                    // The decoding must match the mode: a sequential buffer for multi-read slaves,
                    // a paired buffer otherwise.
                    var vals = sequentialMultiRead ?
                        _registers.SequentialBufferToValues(_rdbytes) :
                        _registers.PairedBufferToValues(_rdbytes);
                    _registers.UpdateBufferredOnRead(vals);
                }, 
                progressCallback);
        }

        public override void BurstReadRegisters(CmodComm cmodcomm, IEnumerable<RegisterValuePair<int>> registers_masks, IOProgressCallbackType progressCallback)
        {
            if (registers_masks.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }

            // The sorted list gives the registers in order and lets each group look up its mask by
            // register.
            var listRegMaskPairs = new RegisterValuePairSortedList<int>(registers_masks);
            var slave = SelectSlave(cmodcomm, listRegMaskPairs.Registers);
            var rdFormat = slave.ReadMessageFormat(Bus, true);

            var sequentialMultiRead = IsSequentialMultiReadSupported(slave);

            BurstRegistersTransfer(cmodcomm, GetBurstReadBufferSize, listRegMaskPairs.Registers,
                (_curr, _next) => !sequentialMultiRead && _next.IsNextSiblingOf(_curr),
                (_registers) => ProcessSPIRdMsgFormat(cmodcomm, rdFormat, _registers),
                (_registers, _rdbytes) =>
                {
                    var vals = sequentialMultiRead ? 
                        _registers.SequentialBufferToValues(_rdbytes) : 
                        _registers.PairedBufferToValues(_rdbytes);
                    var masks = _registers.Select(_register => listRegMaskPairs[_register]);
                    _registers.UpdateBufferredOnRead(vals, masks);
                },
                progressCallback);
        }

        public override bool IsBurstWriteSupported(IEnumerable<Register> registers)
        {
            if (!base.IsBurstWriteSupported(registers))
            {
                return false;
            }

            return registers.First().Slave.WriteMessageFormat(Bus, true).IsMeaningful();
        }

        public override void BurstWriteRegisters(CmodComm cmodcomm, IEnumerable<Register> registers, IOProgressCallbackType progressCallback)
        {
            if (registers.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }

            var slave = SelectSlave(cmodcomm, registers);
            var wrFormat = slave.WriteMessageFormat(Bus, true);

            var sequentialMultiWrite = IsSequentialMultiWriteSupported(slave);

            // Unlike the read paths, this predicate is true only when sequential multi-write is
            // supported and _next is the next sibling of _curr.
            BurstRegistersTransfer(cmodcomm, GetBurstWriteBufferSize, registers,
                (_curr, _next) => sequentialMultiWrite && _next.IsNextSiblingOf(_curr),
                (_registers) =>
                {
                    var n_written = ProcessSPIWrMsgFormat(cmodcomm, wrFormat, new RegisterDataPairCollection(_registers));
                    // The byte count is wrapped in a one-element array as the group result, and
                    // the completion step does not use it.
                    return new[] { n_written };
                },
                (_registers, _writtens) => _registers.UpdateBufferredOnWrite(),
                progressCallback);
        }

        public override void BurstWriteRegisters(CmodComm cmodcomm, IEnumerable<RegisterValuePair<int>> registers_masks, IOProgressCallbackType progressCallback)
        {
            if (registers_masks.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }

            var listRegMaskPairs = new RegisterValuePairSortedList<int>(registers_masks);
            var slave = SelectSlave(cmodcomm, listRegMaskPairs.Registers);
            var rdFormat = slave.ReadMessageFormat(Bus, true);
            var wrFormat = slave.WriteMessageFormat(Bus, true);

            // Each group is read and then written back, so the buffer size is the smaller of the
            // read and write limits.
            BurstRegistersTransfer(cmodcomm, _slave => Math.Min(GetBurstReadBufferSize(_slave), GetBurstWriteBufferSize(_slave)), listRegMaskPairs.Registers,
                (_curr, _next) => _next.IsNextSiblingOf(_curr),
                (_registers) => ProcessSPIRdMsgFormat(cmodcomm, rdFormat, _registers),
                (_registers, _rdbytes) =>
                {
                    // Read-modify-write: bits set in the mask take the in-memory value, and the
                    // rest keep the device value. For example, device 1010, memory 0101 and mask
                    // 0011 give 1000 | 0001 = 1001.
                    var olds = _registers.Select(_register => _register.IntValue);
                    // Unlike BurstReadRegisters, this always decodes the read buffer as
                    // sequential.
                    var rawvals = _registers.SequentialBufferToValues(_rdbytes);
                    var masks = _registers.Select(_register => listRegMaskPairs[_register]);
                    var devvals = rawvals.Zip(masks, (_devVal, _mask) => _devVal & ~_mask);
                    var memvals = olds.Zip(masks, (_memVal, _mask) => _memVal & _mask);
                    var newvals = devvals.Zip(memvals, (_devVal, _memVal) => _devVal | _memVal);
                    ProcessSPIWrMsgFormat(cmodcomm, wrFormat, new RegisterDataPairCollection(_registers, newvals));
                    // The buffered values are set to the merged values that were just written.
                    _registers.UpdateBufferredOnWrite(newvals);
                },
                 progressCallback);
        }
    }
}
