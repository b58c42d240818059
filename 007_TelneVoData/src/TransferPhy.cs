// ----------------------------------------------------------------
//
// Interfaces of the read/write/burst transfer protocols.
//
// ----------------------------------------------------------------

using System;
using System.Collections.Generic;
using System.Linq;

using TelneVo.Cmod;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.User;

using Register = TelneVo.Data.ProgramData.Register;
using Slave = TelneVo.Data.ProgramData.Slave;

namespace TelneVo.Data
{
    internal abstract class TransferPhy : ITransferPhy
    {
        #region Properties

        /// <summary>
        /// The bus type of the transfer PHY.
        /// 
        /// This property must be implemented by the content of every overriden class.
        /// </summary>
        public abstract BusType Bus { get; }

        #endregion

        #region Abstract methods for specific transfer PHYs

        /// <summary>
        /// Executes a read-after-write protocol for the specified register. This method is used inside a critical
        /// path. In-critical-path implementation must be as simple as possible, avoiding throwing any exceptions.
        /// 
        /// The overriding must opt for a optimized protocol over speed to read each bit of the designated register.
        /// 
        /// Although each PHY has its own reading protocol, the eventually returning value is never contaminated by
        /// others' bit fields.
        /// 
        /// This method must be used exclusively for accessing the bit. Polling interrupt status must be accompanied
        /// masking to intentionally full-aperture read the register.
        /// 
        /// This function must be marked with a DebuggerNonUserCode attribute presently.
        /// 
        /// This function must be non-blockable in the critical path. It must be called toward the first time.
        /// </summary>
        public abstract int VolatileReadRegister(CmodComm cmodcomm, Register register);

        /// <summary>
        /// Executes a write protocol for the specified register. This method is used inside a critical path. In-critical-path
        /// implementation must be as simple as possible, avoiding throwing any exceptions.
        /// 
        /// The overriding must opt for a optimized protocol over speed to write the bit field of the designated register.
        /// 
        /// This function must be marked with a DebuggerNonUserCode attribute presently.
        /// 
        /// This function must be non-blockable in the critical path. It must be called toward the first time.
        /// </summary>
        public abstract void VolatileWriteRegister(CmodComm cmodcomm, Register register, int data);

        /// <summary>
        /// Executes a I²C burst read protocol to a series of adjacent registers. This method call could be blocked
        /// by the critical path.
        /// 
        /// Additional progress callback method could be provided to inform the process or status message of
        /// bursting.
        /// 
        /// All registers should comply the address space order from least to most.
        /// 
        /// This function must be non-blockable in the critical path.
        /// </summary>
        public abstract void BurstReadRegisters(CmodComm cmodcomm, IEnumerable<Register> registers, ProgramData.IOProgressCallbackType progressCallback);

        /// <summary>
        /// Executes a I²C burst read-mask protocol to a series of adjacent registers with its corresponding mask.
        /// This method call could be blocked by the critical path.
        /// 
        /// The mask let the transfer preserve any bits blocked by the mask, by performing a read-then-write protocol.
        /// The mask must be informed even while all registers' mask seems wholly high; otherwise, the register will
        /// considered as a write-only register, and thus the ultimate behavior could be undefined.
        /// 
        /// Additional progress callback method could be provided to inform the process or status message of
        /// bursting.
        /// 
        /// All registers should comply the address space order from least to most.
        /// 
        /// This function must be non-blockable in the critical path.
        /// </summary>
        public abstract void BurstReadRegisters(CmodComm cmodcomm, IEnumerable<RegisterValuePair<int>> registers_masks, ProgramData.IOProgressCallbackType progressCallback);

        /// <summary>
        /// Executes a I²C burst write protocol to a series of adjacent registers. This method call could be
        /// blocked by the critical path.
        /// 
        /// Additional progress callback method could be provided to inform the process or status message of
        /// bursting.
        /// 
        /// All registers should comply the address space order from least to most.
        /// 
        /// This function must be non-blockable in the critical path.
        /// </summary>
        public abstract void BurstWriteRegisters(CmodComm cmodcomm, IEnumerable<Register> registers, ProgramData.IOProgressCallbackType progressCallback);

        /// <summary>
        /// Executes a I²C burst write-mask protocol to a series of adjacent registers with its corresponding mask.
        /// This method call could be blocked by the critical path.
        /// 
        /// The mask let the transfer perserve any bits blocked by the mask, by performing a read-then-write protocol.
        /// The mask must be informed even while all registers' mask seems wholly high; otherwise, the register will
        /// considered as a write-only register, and thus the mask will be evitable in the protocol instead.
        /// 
        /// Additional progress callback method could be provided to inform the process or status message of
        /// bursting.
        /// 
        /// All registers should comply the address space order from least to most.
        /// 
        /// This function must be non-blockable in the critical path.
        /// </summary>
        public abstract void BurstWriteRegisters(CmodComm cmodcomm, IEnumerable<RegisterValuePair<int>> registers_masks, ProgramData.IOProgressCallbackType progressCallback);

        #endregion

        #region Method: Support for PHY
        /// <summary>
        /// Checks if it is legal to apply burst read protocol; false otherwise. It could throw exceptions due to incorrect parameters or
        /// programming states.
        /// 
        /// Reading holes must be padded by masking the reading data to zero while burst writing, prior to call this method.
        /// </summary>
        public virtual bool IsBurstReadSupported(IEnumerable<Register> registers)
        {
            // A null or empty sequence is never burst-readable, so First() below only runs on a
            // non-empty sequence.
            if (registers.NullOrEmpty())
                return false;

            // Checks if the leading register supports burst read.
            if (!registers.First().Slave.BurstReadSupported)
                return false;

            // Checks if all registers can appliy burst read.
            if (registers.Any(_register => _register.HasReadMessageFormat(this.Bus)))
                return false;

            // Only the leading register's slave is consulted; later registers are assumed to share
            // it.
            return true;
        }

        /// <summary>
        /// Checks if it is legal to apply burst write protocol; false otherwise. It could throw exceptions due to incorrect parameters or
        /// programming states.
        /// 
        /// Writing holes must be padded by masking the reading data to zero while burst writing, prior to call this method.
        /// 
        /// In compatible with previous calling situation, all registers are treated as write-only but readable and unconditional burst-write-able.
        /// </summary>
        public virtual bool IsBurstWriteSupported(IEnumerable<Register> registers)
        {
            // A null or empty sequence is never burst-writable, so First() below only runs on a
            // non-empty sequence.
            if (registers.NullOrEmpty())
                return false;

            // Checks if the leading register supports burst write.
            if (!registers.First().Slave.BurstWriteSupported)
                return false;

            // Checks if all registers can appliy burst write.
            if (registers.Any(_register => _register.HasWriteMessageFormat(this.Bus)))
                return false;

            // As with reads, only the leading register's slave decides burst-write support.
            return true;
        }
        #endregion

        #region Method: Basic utility
        /// <summary>
        /// Determines the active slave based on query of the specified register. This method must consider the "pending slave" on CMOD if necessary.
        /// 
        /// It is almost nonsense to assign and revert the active slave between an RD, WR, BRD or BWR operation, since adds-on slave address fields in
        /// message formats are allowed to be used and it will cause overwriting the target slave.
        /// </summary>
        protected virtual Slave SelectSlave(CmodComm cmodcomm, Register register)
        {
            return register.Slave;
        }

        /// <summary>
        /// Determines the active slave based on query of the specified registers. This method must determine the associated
        /// position of the given register among these registers, and also consider the "pending slave"
        /// on CMOD if necessary.
        /// 
        /// It is almost nonsense to assign and revert the active slave between an RD, WR, BRD or BWR operation, since adds-on slave address fields in
        /// message formats are allowed to be used and it will cause overwriting the target slave.
        /// </summary>
        protected Slave SelectSlave(CmodComm cmodcomm, IEnumerable<Register> registers)
        {
            // Throws on an empty sequence; callers must pass at least one register.
            return SelectSlave(cmodcomm, registers.First());
        }

        protected virtual bool IsSequentialMultiReadSupported(Slave slave)
        {
            return slave.SequentialMultiReadSupported;
        }

        protected virtual bool IsSequentialMultiWriteSupported(Slave slave)
        {
            return slave.SequentialMultiWriteSupported;
        }

        /// <summary>
        /// all elements in the message format must be separated by comma and all whitespaces must be ignored for alignment.
        /// </summary>
        /// <returns>Method yields the value of message elements</returns>
        protected IEnumerable<T> ProcessRdMessageFormat<T>(string format, IOrderedEnumerable<Register> registers, Func<byte[], int, T> eomHandler)
        {
            // Throws on an empty sequence. All registers are treated as belonging to the leading
            // register's slave.
            Slave slave = registers.First().Slave;
            bool seqMultiReadSupport = IsSequentialMultiReadSupported(slave);
            string[][] transactions = splitMessageFormat(format);

            // __t indexes the transaction and __r the register. __t advances only once a
            // transaction has been emitted for its last register. Without multi-read support, one
            // transaction repeats per register, so three registers yield three messages for one
            // template.
            for (int __t = 0, __r = 0; __t < transactions.Length; ) // Loops all transaction threads, and every transaction can do a burst "WRITE".
            {
                Register register = registers.ElementAt(__r);

                // Each transaction is associated with only one register (but there are exceptions, due to limitatoin of sequential space size).
                bool singleRegTransaction = true;

                List<byte> msgTxData = new List<byte>();
                int msgRxLen = 0;

                // Write bytes may only precede the read length. Once $DATA has set msgRxLen, any
                // later transmit element throws.
                Action<IEnumerable<byte>> _cat = ((_appends) =>
                {
                    if (_appends.NullOrEmpty())
                        return;

                    if (msgRxLen > 0)
                        throw Exceptions.New<FormatException>("Reading before writing not supported.");

                    msgTxData.AddRange(_appends);
                });

                foreach (string element in transactions[__t])
                {
                    IEnumerable<byte> subsets;

                    if (element.StartsWith("$")) // Subsititue some replacement key characters to corresponding values.
                    {
                        int? bitsSpecifier = getBitsSpecifier(element);

                        if (element.InsensitivelyPrefixed(@"$LEN")) // Specified the length of reading data to be transferred later.
                        {
                            // With sequential multi-read, the length covers the whole span.
                            // Otherwise it is one register's data width.
                            var _size = seqMultiReadSupport ? registers.SequentialMemorySize() : slave.RegisterDataByteLength;
                            subsets = messageElementHandler_LEN(bitsSpecifier, slave, _size);

                            _cat(subsets);
                        }
                        else if (element.InsensitivelyPrefixed(@"$DATA")) // Stipulated the length of reading data, and omit the bytes of data.
                        {
                            if (seqMultiReadSupport)
                                msgRxLen = registers.SequentialMemorySize();
                            else
                            {
                                msgRxLen = slave.RegisterDataByteLength;

                                // All more registers except the leading one must be carried out a write protocol to select correct register,
                                // since the register sequence doesn't support multi-read burst.
                                if (registers.Count() > __r + 1)
                                    singleRegTransaction = false;
                            }

                            if (bitsSpecifier.HasValue)
                            {
                                // The bit width must hold all data bytes. For example, 2 data
                                // bytes with ":8" throw, while ":24" reads 3 bytes.
                                if (bitsSpecifier.Value < msgRxLen * 8)
                                    throw Exceptions.New<FormatException>("All DATA bytes cannot be read to a message.");

                                msgRxLen = bitsSpecifier.Value.DivRoundUp(8);
                            }
                        }
                        else // Be intended to append user-defined field.
                        {
                            subsets = defMessageElementParser(element, slave, register);

                            _cat(subsets);
                        }
                    }
                    else // Be intended to append user-defined field.
                    {
                        subsets = defMessageElementParser(element, slave, register);

                        _cat(subsets);
                    }
                }

                // Each message is handed over as soon as it is built. Because evaluation is lazy,
                // a caller that stops enumerating stops the remaining transactions.
                yield return eomHandler(msgTxData.ToArray(), msgRxLen);

                // Resetting __r to 0 means each new transaction starts again from the leading
                // register.
                if (singleRegTransaction)
                    { __r = 0; ++__t; }
                else
                    { ++__r; }
            }
        }

        /// <summary>
        /// all elements in the message format must be separated by comma and all whitespaces must be ignored for alignment.
        /// </summary>
        /// <returns>Method yields the value of message elements</returns>
        protected IEnumerable<T> ProcessWrMessageFormat<T>(string format, RegisterDataPairCollection listRegDataPairs, Func<byte[], T> eomHandler)
        {
            // Throws on an empty collection when ElementAt(0) runs below.
            Slave slave = listRegDataPairs.Slave;
            IEnumerable<Register> registers = listRegDataPairs.Registers;
            bool seqMultiWriteSupport = IsSequentialMultiWriteSupported(slave);
            string[][] transactions = splitMessageFormat(format);

            // Same transaction and register stepping as the read path, but the repeat ends when
            // the current register is the collection's last register.
            for (int __t = 0, __r = 0; __t < transactions.Length; ) // Loops all transaction threads, and every transaction can do a burst "WRITE".
            {
                Register register = registers.ElementAt(__r);

                // Each transaction is associated with only one register (but there are exceptions, due to limitatoin of sequential space size).
                bool singleRegTransaction = true;

                List<byte> msgTxData = new List<byte>();

                foreach (string element in transactions[__t])
                {
                    IEnumerable<byte> subsets;

                    if (element.StartsWith("$")) // Subsititue some replacement key characters to corresponding values.
                    {
                        int? bitsSpecifier = getBitsSpecifier(element);

                        if (element.InsensitivelyPrefixed(@"$LEN")) // Appending the length of writing data.
                        {
                            // The whole buffer length with sequential multi-write support,
                            // otherwise one register column's width.
                            var _size = seqMultiWriteSupport ? listRegDataPairs.BufferLength : listRegDataPairs.BufferColumnByteWidth;
                            subsets = messageElementHandler_LEN(bitsSpecifier, slave, _size);

                            msgTxData.AddRange(subsets);
                        }
                        else if (element.InsensitivelyPrefixed(@"$DATA")) // Appending the writing data.
                        {
                            var _buffer = seqMultiWriteSupport ? listRegDataPairs.Buffer : listRegDataPairs.BufferColumn(register);

                            if (!seqMultiWriteSupport)
                            {
                                // All more registers except the leading one must be carried out a write protocol to select correct register,
                                // since the register sequence doesn't support multi-write burst.
                                if (listRegDataPairs.LastRegister != register)
                                    singleRegTransaction = false;
                            }

                            subsets = processBitsSpecifier(bitsSpecifier, slave, _buffer);

                            // A bits specifier narrower than the data buffer would drop bytes, so
                            // it is rejected.
                            if (bitsSpecifier.HasValue && subsets.Count() < _buffer.Count())
                                throw Exceptions.New<FormatException>("All DATA bytes cannot be written to a message.");

                            msgTxData.AddRange(subsets);
                        }
                        else // Be intended to append user-defined field.
                        {
                            subsets = defMessageElementParser(element, slave, register);

                            msgTxData.AddRange(subsets);
                        }
                    }
                    else // Be intended to append user-defined field.
                    {
                        subsets = defMessageElementParser(element, slave, register);

                        msgTxData.AddRange(subsets);
                    }
                }

                yield return eomHandler(msgTxData.ToArray());

                if (singleRegTransaction)
                    { __r = 0; ++__t; }
                else
                    { ++__r; }
            }
        }
        #endregion

        #region Method: Higher utility
        protected static int GetBurstReadBufferSize(Slave slave)
        {
            // The configured buffer size is aligned to the slave's word width before use.
            return alignBurstBufferSize(slave, UserConfigs.Current.ProgramConsts.BurstReadBufferSize);
        }

        protected static int GetBurstWriteBufferSize(Slave slave)
        {
            return alignBurstBufferSize(slave, UserConfigs.Current.ProgramConsts.BurstWriteBufferSize);
        }

        /// <summary>
        /// The highest abstracted method for serial and burst register transfers.
        /// </summary>
        /// <param name="getBurstSize">Measured by byte; max burst transfer size of the device</param>
        /// <param name="registers"></param>
        /// <param name="forceTransfer">
        /// Forces to call "prepareTransfer" and "doTransfer" regardless of the transfer size.
        /// This function must determines if the next register is up to the given "getBurstSize" distance from the leading register.
        /// The function participants must be the both, and the function objectives mustn't be null or empty.
        /// </param>
        /// <param name="prepareTransfer">Prepares data to the transfer or message queue. Must avoid delaydly evaluation</param>
        /// <param name="doTransfer">Do a transfer procedure</param>
        /// <param name="progressCallback">A callback to monitor the progress of bursting. null is accepted.</param>
        protected static void BurstRegistersTransfer<T>(CmodComm cmodcomm, Func<Slave, int> getBurstSize,
            IEnumerable<Register> registers, Func<Register, Register, bool> forceTransfer,
            Func<IOrderedEnumerable<Register>, IEnumerable<T>> prepareTransfer,
            Action<IOrderedEnumerable<Register>, IEnumerable<T>> doTransfer,
            ProgramData.IOProgressCallbackType progressCallback)
        {
            try
            {
                // Throws on an empty sequence. The slave and burst size come from the first
                // register as given, before ordering by address.
                Slave slave = registers.First().Slave;
                int burstSize = getBurstSize(slave);
                int count = registers.Count();
                int headIndex = 0;

                Register[] orderedRegs = registers.OrderByAddress().ToArray();
                Register headRegister = orderedRegs.First();

                for (int reg_I = 0; reg_I < count; reg_I++)
                {
                    Register thisRegister = orderedRegs.ElementAt(reg_I);
                    Register nextRegister = orderedRegs.ElementAtOrDefault(reg_I + 1);

                    // A chunk is flushed at the last register, when the next register lies a burst
                    // size or more from the chunk head, or when forceTransfer asks for it. For the
                    // last register, nextRegister is null.
                    if (reg_I == count - 1 || headRegister.ByteDistanceTo(nextRegister) >= burstSize || forceTransfer(thisRegister, nextRegister))
                    {
                        // Orders by address.
                        var portion = orderedRegs.Skip(headIndex).Take(reg_I - headIndex + 1).ToArray().OrderByAddress();

                        try
                        {
                            // ToArray forces prepareTransfer to run fully before doTransfer, so a
                            // preparation error is raised inside this try.
                            var transfers = prepareTransfer(portion).ToArray();
                            doTransfer(portion, transfers);
                        }
                        catch
                        {
                            // Any failure, whether in preparation or transfer, is rethrown as an
                            // IOException naming the chunk's size and head register. The original
                            // exception is not attached.
                            throw Exceptions.New<System.IO.IOException>(
                                "CMOD returns an error when I/O {0} bytes at \"{1}\".",
                                portion.SequentialMemorySize(), headRegister.FullID
                                );
                        }
                        
                        // Enqueues messages for the next transfer.
                        headIndex = reg_I + 1;
                        // After the final chunk, headIndex equals count and headRegister becomes
                        // null, but the loop ends there.
                        headRegister = orderedRegs.ElementAtOrDefault(headIndex);

                        // Informs the progression.
                        if (!ProgramData.CallbackIOProgress(progressCallback, headIndex * 100 / count))
                            break;
                    }
                }
            }
            finally
            {
                // Informs the completion.
                ProgramData.CallbackIOProgress(progressCallback, 100);
            }
        }
        #endregion

        #region Private helpers

        /// <summary>
        /// Rounds the size down to a whole number of words, with at least one word. For example,
        /// size 10 with width 4 gives 8, and size 2 with width 4 gives 4. This assumes
        /// AlignMaskable rounds up.
        /// </summary>
        private static int alignBurstBufferSize(Slave slave, int size)
        {
            if (!size.IsMultipleOf(slave.WordByteWidth))
                size = size.AlignMaskable(slave.WordByteWidth) - slave.WordByteWidth;

            return size.LimitMin(slave.WordByteWidth);
        }

        private static int? getBitsSpecifier(string element)
        {
            // The specifier follows the first colon, as in "$DATA:16". Elements without a colon
            // yield null, meaning no width constraint.
            if (!element.Contains(":"))
                return null;
            else
                return element.EmptyRemovedSplit(':').ElementAt(1).ConvertSigned();
        }

        private static IEnumerable<byte> processBitsSpecifier(int? bitsSpecifier, Slave slave, IEnumerable<byte> bytes)
        {
            if (!bitsSpecifier.HasValue)
                return bytes;

            // A width of 8 or fewer bits keeps only the first byte, masked to that many bits, and
            // throws if the sequence is empty.
            if (bitsSpecifier.Value <= 8)
            {
                return new byte[] { bytes.First().GetMasked(bitsSpecifier.Value) };
            }
            else
            {
                // Widths above 8 must be whole bytes. For example, 12 throws, while 16 resizes to
                // 2 bytes according to the slave's endianness.
                if (!bitsSpecifier.Value.IsMultipleOf(8))
                    throw Exceptions.New<ArgumentException>();

                return bytes.Resize(bitsSpecifier.Value / 8, slave.IsLittleEndian);
            }
        }

        private static IEnumerable<byte> messageElementHandler_SLAVE(int? bitsSpecifier, Slave slave)
        {
            var _bytes = slave.GetAddressBytes();
            var _subsets = processBitsSpecifier(bitsSpecifier, slave, _bytes);

            if (bitsSpecifier.HasValue && _subsets.Count() < _bytes.Count())
                throw Exceptions.New<FormatException>("All SLAVE bytes cannot be written to a message.");

            return _subsets;
        }

        private static IEnumerable<byte> messageElementHandler_REG(int? bitsSpecifier, Register register)
        {
            var slave = register.Slave;
            var _bytes = register.GetAddressBytes();
            var _subsets = processBitsSpecifier(bitsSpecifier, slave, _bytes);

            if (bitsSpecifier.HasValue && _subsets.Count() < _bytes.Count())
                throw Exceptions.New<FormatException>("All REGISTER bytes cannot be written to a message.");

            return _subsets;
        }

        private static IEnumerable<byte> messageElementHandler_LEN(int? bitsSpecifier, Slave slave, int length)
        {
            var _bytes = length.ToShortestBytes(slave.IsLittleEndian);
            var _subsets = processBitsSpecifier(bitsSpecifier, slave, _bytes);

            if (bitsSpecifier.HasValue && _subsets.Count() < _bytes.Count())
                throw Exceptions.New<FormatException>("All LENGTH bytes cannot be written to a message.");

            return _subsets;
        }

        /// <summary>
        /// Plain elements are tried first as a register expression, then as a slave expression, and
        /// finally as a numeric literal truncated to one byte. Only $SLAVE and $REG keys are
        /// accepted here.
        /// </summary>
        private static IEnumerable<byte> defMessageElementParser(string element, Slave slave, Register register)
        {
            if (!element.StartsWith("$"))
            {
                // Substitutes element with register address or data byte.
                Register _register;
                ProgramData.TryParseRegisterExpression(element, out _register, slave);
                if (_register != null)
                    return _register.GetAddressBytes();

                // Substitutes element with slave address byte.
                ProgramData.TryParseSlaveExpression(element, out Slave _slave);
                if (_slave != null)
                    return _slave.GetAddressBytes();

                return new byte[] { (byte)element.ConvertSigned() };
            }

            var bitsSpecifier = getBitsSpecifier(element);

            if (element.InsensitivelyPrefixed(@"$SLAVE")) // Appends a literal slave address, and let Slave object specify the length and format to write.
                return messageElementHandler_SLAVE(bitsSpecifier, slave);
            else if (element.InsensitivelyPrefixed(@"$REG")) // Appends a literal register address, and let Register object specify the length and format to write.
                return messageElementHandler_REG(bitsSpecifier, register);
            else // Unknown keys or syntax errors.
                throw Exceptions.New<FormatException>("\"{0}\" is not a legal message field.", element);
        }

        private static string[][] splitMessageFormat(string format)
        {
            // all elements in the message format must be separated by comma and all whitespaces must be ignored for alignment
            var entries = format.TrimArraySymbols().NakedSplitByComma(StringExtension.NakedSplitOptions.IgnoreWhiteSpaces);

            if (entries.NullOrEmpty())
                return new string[0][];

            // If any entry is bracketed, every entry is treated as its own transaction. Otherwise
            // the whole format is a single transaction.
            if (entries.Any(_token => _token.BetweenArraySymbols()))
            {
                return entries.
                    Select(_token => _token.TrimArraySymbols()).
                    Select(_token => _token.NakedSplitByComma(StringExtension.NakedSplitOptions.IgnoreWhiteSpaces)).
                    ToArray();
            }
            else
            {
                return new string[][] { entries };
            }
        }
        #endregion
    }
}
