/*
 * Routes register reads and writes to a per-bus transfer object chosen by each register's Bus,
 * after Initialize has filled the static bus map. Single-register calls go straight to that
 * object; the masked variants add read-modify-write and update the register's buffered value.
 * Non-burst list calls loop register by register. Burst list calls group registers first by slave
 * and then by bus, and hand each group to the bus object's burst transfer when it reports support,
 * otherwise falling back to the non-burst loops. Progress from each group is rescaled into one
 * 0–100 percentage for the caller's callback.
 */
using System.Collections.Generic;
using System.Linq;

using TelneVo.Cmod;
using TelneVo.Library;

using static TelneVo.Data.ProgramData;

namespace TelneVo.Data
{
    internal class CmodTransfer
    {
        #region Static
        #region internals

        /// <summary>
        /// Shared by every method here and filled only by Initialize; until then any lookup fails.
        /// </summary>
        private static Dictionary<BusType, ITransferPhy> m_TransferPhys = new Dictionary<BusType, ITransferPhy>();

        /// <summary>
        /// Gets the device type specific transfer physical
        /// </summary>
        private static ITransferPhy TransferPhy(Register register)
        {
            // Dictionary indexing throws KeyNotFoundException when the register's bus was never
            // added, for example when Initialize has not run.
            return m_TransferPhys[register.Bus];
        }

        /// <summary>
        /// Performs the actual transfer for one bus group; progressCallback reports 0–100 for that
        /// group alone and is rescaled by the caller.
        /// </summary>
        private delegate void DoBurstIOCallback<T>(BusType bus, System.Collections.Generic.IEnumerable<T> targets, IOProgressCallbackType progressCallback);

        /// <summary>
        /// Process burst registers I/O
        /// </summary>
        private static void BurstRegisterIO_PerBus<T>(System.Collections.Generic.IEnumerable<T> targets, System.Func<T, Register> toRegister, System.Func<Register, T> toTarget, DoBurstIOCallback<T> doBurstIO, IOProgressCallbackType progressCallback)
        {
            // Callers return early on empty input, so total is nonzero when reached from them.
            int total = targets.Count();
            // Registers are materialised once so each per-bus filter below re-scans this array
            // rather than re-running toRegister.
            Register[] registers = targets.Select(toRegister).ToArray();

            int completed = 0;
            // Every added bus is visited, and a bus with no matching registers still gets
            // doBurstIO with an empty sequence and a partialCount of zero.
            foreach (BusType bus in m_TransferPhys.Keys)
            {
                // toTarget rebuilds the caller's target type from a register, e.g. re-attaching
                // its mask; the query is lazy and runs again on each enumeration.
                var bus_targets = registers.Where(_register => _register.Bus == bus ).Select(toTarget);
                int partialCount = bus_targets.Count();

                // The lambda captures completed by reference, so it sees the count of earlier
                // buses. Example: total 10, earlier buses 4, this bus 6 at 50% gives (400 + 300) /
                // 10 = 70.
                var callback = new IOProgressCallbackType((_progress) => CallbackIOProgress(progressCallback, (completed * 100 + partialCount * _progress) / total));

                doBurstIO(bus, bus_targets, callback);

                // Must run after doBurstIO, otherwise this bus's own progress would be offset by
                // its own size.
                completed += partialCount;
            }

            CallbackIOProgress(progressCallback, 100);
        }

        /// <summary>
        /// Same rescaling as BurstRegisterIO_PerBus, but one level up: each slave's group is passed
        /// to BurstRegisterIO_PerBus with a callback mapped into the overall range, so progress
        /// nests slave then bus.
        /// </summary>
        private static void BurstRegisterIO_PerSlave<T>(System.Collections.Generic.IEnumerable<T> targets, System.Func<T, Register> toRegister, System.Func<Register, T> toTarget, DoBurstIOCallback<T> doBurstIO, IOProgressCallbackType progressCallback)
        {
            int total = targets.Count();
            Register[] registers = targets.Select(toRegister).ToArray();

            int completed = 0;
            
            foreach (var slave in registers.Slaves())
	        {
		        // Registers belonging to this slave, converted back to the caller's target type.
		        var slave_targets = registers.ChildrenOf(slave).Select(toTarget);
                int partialCount = slave_targets.Count();

                var callback = new IOProgressCallbackType((_progress) => CallbackIOProgress(progressCallback, (completed * 100 + partialCount * _progress) / total));

		        // The inner call ends by reporting 100, which this slave's callback maps to
		        // (completed * 100 + partialCount * 100) / total.
		        BurstRegisterIO_PerBus(slave_targets, toRegister, toTarget, doBurstIO, callback);

                completed += partialCount;

                // Return values of CallbackIOProgress are ignored here, so burst transfers are not
                // cancelled between slaves.
                CallbackIOProgress(progressCallback, (completed * 100) / total);
	        }

            CallbackIOProgress(progressCallback, 100);
        }
        #endregion

        /// <summary>
        /// Initialize transfer physical
        /// </summary>
        public static void Initialize()
        {
            // Dictionary.Add throws on a duplicate key, so calling Initialize twice fails on this
            // first line.
            m_TransferPhys.Add(BusType.I2C, new I2CTransfer());
            m_TransferPhys.Add(BusType.SPI, new SPITransfer());
            m_TransferPhys.Add(BusType.DWI, new DWITransfer());
        }

        #region Non-burst IO
        /// <summary>
        /// Reads a single register
        /// </summary>
        public static int VolatileReadRegister(Register register)
        {
            // Reads through whichever transfer object is registered for the register's bus, on the
            // current CmodComm connection.
            return TransferPhy(register).VolatileReadRegister(CmodComm.Current, register);
        }

        /// <summary>
        /// Writes a single register
        /// </summary>
        public static void VolatileWriteRegister(Register register, int data)
        {
            TransferPhy(register).VolatileWriteRegister(CmodComm.Current, register, data);
        }

        /// <summary>
        /// Read target register and update buffer
        /// </summary>
        public static void MaskedReadRegister(Register register, int? mask)
        {
            // The bus read always returns the full register; the mask is applied only when
            // updating the buffered value.
            int data = VolatileReadRegister(register);

            register.UpdateBufferredOnRead(data, mask);
        }

        /// <summary>
        /// If mask is not 0xFF, loads original data, updates it and write new data back.
        /// Finally, update buffered data
        /// </summary>
        public static void MaskedWriteRegister(Register register, int value, int? mask)
        {
            // A null mask, or one whose bits match the register's full bit mask, writes value
            // directly. Otherwise the current contents are read first and UpdateBits merges the
            // masked bits of value into them.
            if (mask != null && register.BitMask(mask.Value) != register.BitMask())
            {
                value = VolatileReadRegister(register).UpdateBits(mask.Value, value);
            }
            VolatileWriteRegister(register, value);

            // The buffered value is updated only after the bus write returns, so a throwing write
            // leaves it unchanged.
            register.UpdateBufferredOnWrite(value, mask);
        }
        #endregion

        #region Non-burst registers IO
        public static void NonBurstReadRegisters(System.Collections.Generic.IEnumerable<Register> registers, IOProgressCallbackType progressCallback)
        {
	        if( registers.NullOrEmpty() )
	        {
		        // Empty or null input still reports completion so the caller's progress reaches
		        // 100.
		        CallbackIOProgress(progressCallback, 100);
		        return;	
	        }

	        int total = registers.Count();
	        int index = 0;
	        foreach (var register in registers)
	        {
		        MaskedReadRegister( register, null);

		        // A false return from the callback stops the loop. Example: 4 registers report 25,
		        // 50, 75, 100.
		        if( false == CallbackIOProgress(progressCallback, ( ++index * 100) / total) )
		        {
			        break;
		        }
	        }	
	        // Reported even after cancellation, so the caller always sees 100 at the end.
	        CallbackIOProgress(progressCallback, 100);	
        }

        public static void NonBurstReadRegisters(System.Collections.Generic.IEnumerable<Register> registers, System.Collections.Generic.IEnumerable<int> masks, IOProgressCallbackType progressCallback)
        {
            // Without masks every register is read in full via the unmasked overload.
            if (masks.NullOrEmpty())
            {
                NonBurstReadRegisters(registers, progressCallback);
                return;
            }

            if (registers.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }

            // Pairs each register with its mask; the value of each pair is the mask, not data.
            var pairs = new RegisterValuePairList<int>(registers, masks);

            int total = (pairs as System.Collections.Generic.IEnumerable<RegisterValuePair<int>>).Count();
            int index = 0;

            foreach (var pair in pairs)
            {
                // Registers flagged FakeClear "Y" are read as a two-register burst starting one
                // address lower, with a full 0xFF mask on the extra register and this pair's mask
                // on the real one.
                if (pair.Register.FakeClear.CompareTo("Y") == 0)
                {
                    var AttrFakeClear = new AttrCollection("ATTR", pair.Register.Attrs);

                    // The extra register is built on the same slave with a copy of the attributes,
                    // so it resolves to the same bus.
                    var regs = new Register[] { new Register(pair.Register.Slave, "FAKE", pair.Register.Address - 1, AttrFakeClear), pair.Register };
                    var masks_ = new int[] { 0xFF, pair.Value };

                    // This nested call reports its own progress, including 100, through the same
                    // callback before the outer loop reports again.
                    BurstReadRegisters(regs, masks_, progressCallback);

                    // Only the real register's value is kept; the extra register's read value is
                    // discarded.
                    pair.Register.IntValue = regs[1].IntValue;
                }
                else
                    MaskedReadRegister(pair.Register, pair.Value);

                if (false == CallbackIOProgress(progressCallback, (++index * 100) / total))
                {
                    break;
                }
            }
            CallbackIOProgress(progressCallback, 100);
        }

        public static void NonBurstWriteRegisters(System.Collections.Generic.IEnumerable<Register> registers, IOProgressCallbackType progressCallback)
        {
	        if( registers.NullOrEmpty() )
	        {
		        CallbackIOProgress(progressCallback, 100);
		        return;	
	        }		

	        int total = registers.Count();
	        int index = 0;
	        foreach (var register in registers)
	        {
		        // Each register's buffered IntValue is what gets written.
		        MaskedWriteRegister( register, register.IntValue, null);

		        if( false == CallbackIOProgress(progressCallback, ( ++index * 100) / total) )
		        {
			        break;
		        }
	        }	
	        CallbackIOProgress(progressCallback, 100);
        }

        /// <summary>
        /// Same loop as the unmasked write, but each register goes through read-modify-write with
        /// its own mask.
        /// </summary>
        public static void NonBurstWriteRegisters(System.Collections.Generic.IEnumerable<Register> registers, System.Collections.Generic.IEnumerable<int> masks, IOProgressCallbackType progressCallback)
        {
            if (masks.NullOrEmpty())
            {
                NonBurstWriteRegisters(registers,  progressCallback);
                return;
            }
            
            if( registers.NullOrEmpty() )
	        {
                CallbackIOProgress(progressCallback, 100);
                return;	
	        }

            var pairs = new RegisterValuePairList<int>(registers, masks); 

	        int total = (pairs as System.Collections.Generic.IEnumerable<RegisterValuePair<int>>).Count();
	        int index = 0;
            foreach (var pair in pairs)
	        {
                // Writes the buffered IntValue under this pair's mask, so bits outside the mask
                // keep their current hardware contents.
                MaskedWriteRegister(pair.Register, pair.Register.IntValue, pair.Value);

		        if( false == CallbackIOProgress(progressCallback, ( ++index * 100) / total))
		        {
			        break;
		        }
	        }	
	        CallbackIOProgress(progressCallback, 100);
        }
        #endregion

        #region burst registers IO

        public static void BurstReadRegisters(System.Collections.Generic.IEnumerable<Register> registers, IOProgressCallbackType progressCallback)
        {
            if (registers.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }

            // Per bus group, burst transfer is used only when the bus object accepts the whole
            // group; otherwise each register is read singly.
            var doBurstIO = new DoBurstIOCallback<Register>((bus, _registers, _progressCallback) =>
            {
                ITransferPhy phy = m_TransferPhys[bus];
                if(phy.IsBurstReadSupported(_registers))
                    phy.BurstReadRegisters(CmodComm.Current, _registers, _progressCallback);
                else
                    NonBurstReadRegisters(_registers, _progressCallback);
            });

            // Registers are both the targets and the registers, so both mappings are identity.
            BurstRegisterIO_PerSlave(registers, (_target) => _target, (_register) => _register, doBurstIO, progressCallback);
        }

        public static void BurstReadRegisters(System.Collections.Generic.IEnumerable<Register> registers, System.Collections.Generic.IEnumerable<int> masks, IOProgressCallbackType progressCallback)
        {
            if (registers.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }

            if (masks.NullOrEmpty())
            {
                BurstReadRegisters(registers, progressCallback);
                return;
            }

            // The mask travels with each register as a RegisterValuePair so the bus object or the
            // non-burst fallback can apply it.
            var doBurstIO = new DoBurstIOCallback<RegisterValuePair<int>>((bus, _pairsRegMask, _progressCallback) =>
            {
                var _registers = _pairsRegMask.Select(_pair => _pair.Register);
                var _masks = _pairsRegMask.Select(_pair => _pair.Value);

                ITransferPhy phy = m_TransferPhys[bus];
                if (phy.IsBurstReadSupported(_registers))
                    phy.BurstReadRegisters(CmodComm.Current, _pairsRegMask, _progressCallback);
                else
                    NonBurstReadRegisters(_registers, _masks, _progressCallback);
            });

            // toTarget recovers each register's mask by indexing this sorted list with the
            // register.
            var listRegMaskPairs = new RegisterValuePairSortedList<int>(registers, masks);
            BurstRegisterIO_PerSlave(listRegMaskPairs, (_target) => _target.Register, (_register) => new RegisterValuePair<int>(_register, listRegMaskPairs[_register]), doBurstIO, progressCallback);
        }

        public static void BurstWriteRegisters(System.Collections.Generic.IEnumerable<Register> registers, IOProgressCallbackType progressCallback)
        {
            if (registers.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }

            var doBurstIO = new DoBurstIOCallback<Register>((bus, _registers, _progressCallback) =>
            {
                ITransferPhy phy = m_TransferPhys[bus];
                // Burst write is attempted only when the bus object accepts the whole group.
                if (phy.IsBurstWriteSupported(_registers))
                    phy.BurstWriteRegisters(CmodComm.Current, _registers, _progressCallback);
                else
                    NonBurstWriteRegisters(_registers, _progressCallback);
            });

            BurstRegisterIO_PerSlave(registers, (_target) => _target, (_register) => _register, doBurstIO, progressCallback);
        }

        public static void BurstWriteRegisters(System.Collections.Generic.IEnumerable<Register> registers, System.Collections.Generic.IEnumerable<int> masks, IOProgressCallbackType progressCallback)
        {
            if (registers.NullOrEmpty())
            {
                CallbackIOProgress(progressCallback, 100);
                return;
            }
            if (masks.NullOrEmpty())
            {
                BurstWriteRegisters(registers, progressCallback);
                return;
            }

            var doBurstIO = new DoBurstIOCallback<RegisterValuePair<int>>((bus, _pairsRegMask, _progressCallback) =>
            {
                var _registers = _pairsRegMask.Select(_pair => _pair.Register);
                var _masks = _pairsRegMask.Select(_pair => _pair.Value);

                ITransferPhy phy = m_TransferPhys[bus];
                // Masked burst writes require both burst read and burst write support for the
                // group; otherwise each register falls back to the masked non-burst write.
                if (phy.IsBurstReadSupported(_registers) && phy.IsBurstWriteSupported(_registers) )
                    phy.BurstWriteRegisters(CmodComm.Current, _pairsRegMask, _progressCallback);
                else
                    NonBurstWriteRegisters(_registers, _masks, _progressCallback);
            });
             
            var registers_masks = new RegisterValuePairSortedList<int>(registers, masks);
            BurstRegisterIO_PerSlave(registers_masks, (_target) => _target.Register, (_register) => new RegisterValuePair<int>(_register, registers_masks[_register]), doBurstIO, progressCallback);
        }

        #endregion
        #endregion Static
    }
}
