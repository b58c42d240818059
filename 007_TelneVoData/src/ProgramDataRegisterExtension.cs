/*
 * Extension methods for ProgramData.Register and for sequences of registers. They filter registers
 * by location or block, and cut or pack byte buffers laid out by each register's byte distance
 * from a starting register. They also commit device values into each register's buffered IntValue
 * and BufferXOR, and run single, non-burst and burst CMOD transfers. Every device transfer first
 * checks CmodComm.Current.IsConnected. It then runs inside a using block that holds a one-time
 * flag from the register's or the set's ValueChangedEventTap until the call ends. The two reset
 * methods differ: they change buffered values even when offline and only write to the device when
 * connected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public static class ProgramDataRegisterExtension
    {
        // Usage.
        public static bool LocatesAt(this ProgramData.Register register, string location) => register.Location.InsensitivelyEquals(location);
        public static bool IsBlockMember(this ProgramData.Register register , string block) => register.Block.InsensitivelyEquals(block);

        // Values.
        public static IEnumerable<byte> SelectByteValue(this ProgramData.Register register , int offset , int count , IEnumerable<byte> buffer)
        {
            // Skip and Take are lazy and never throw on a short buffer. With an 8-byte buffer,
            // offset 6 and count 4 yield only 2 bytes, and an offset past the end yields none.
            return buffer.Skip(offset).Take(count);
        }
        public static IEnumerable<byte> SelectByteValue(this ProgramData.Register register, int offset , IEnumerable<byte> buffer)
        {
            // Takes exactly this register's ByteLength bytes from the given offset.
            return register.SelectByteValue(offset, register.ByteLength(), buffer);
        }
        public static IEnumerable<byte> SelectByteValue(this ProgramData.Register register , ProgramData.Register bufferStarter , IEnumerable<byte> buffer)
        {
            // The offset is the byte distance from bufferStarter to this register, so the buffer's
            // byte 0 must belong to bufferStarter.
            return register.SelectByteValue(bufferStarter.ByteDistanceTo(register), buffer);
        }
        public static void PutByteValue(this ProgramData.Register register , ProgramData.Register bufferStarter , Array buffer) // Where Array is Byte[] Only.
        {
            // Writes ByteValue at the same position that the SelectByteValue overload above reads
            // from, so packing and slicing agree on the layout.
            register.ByteValue.CopyTo(buffer, bufferStarter.ByteDistanceTo(register));
        }

        // CMOD IO.
        public static int VolatileReadDev(this ProgramData.Register register)
        {
            // Fails before any transfer or flag when there is no connection; the other device
            // methods below use the same guard.
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            using (register.ValueChangedEventTap.GetOneTimeFlag())
            {
                // Unlike the masked variants, this one hands the value it read back to the caller.
                return CmodTransfer.VolatileReadRegister(register);
            }
        }
        public static void VolatileWriteDev(this ProgramData.Register register , int data)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            using (register.ValueChangedEventTap.GetOneTimeFlag())
            {
                CmodTransfer.VolatileWriteRegister(register , data);
            }
        }
        public static void MaskedReadDev(this ProgramData.Register register , int? mask = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            using (register.ValueChangedEventTap.GetOneTimeFlag())
            {
                // Returns nothing; whatever is read is dealt with inside
                // CmodTransfer.MaskedReadRegister.
                CmodTransfer.MaskedReadRegister(register , mask);
            }
        }
        public static void MaskedWriteDev(this ProgramData.Register register , int value , int? mask = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            using (register.ValueChangedEventTap.GetOneTimeFlag())
            {
                CmodTransfer.MaskedWriteRegister(register , value, mask);
            }
        }

        // Confirm Family by Evidence First Member.
        public static bool SingleSlave(this IEnumerable<ProgramData.Register> registers)
        {
            // A null or empty sequence is rejected here, unlike SetValueDirty, which accepts null
            // quietly.
            if (registers.NullOrEmpty()) { throw Exceptions.New<ArgumentNullException>(); }
            // The first register's Slave is the reference that every register is checked against.
            return registers.SameParent(registers.First().Slave);
        }
        public static IEnumerable<ProgramData.Slave> Slaves(this IEnumerable<ProgramData.Register> registers)
        {
            return registers.Select(_register => _register.Slave).Distinct();
        }
        public static IEnumerable<string> Locations(this IEnumerable<ProgramData.Register> registers)
        {
            return registers.Select(_register => _register.Location).Distinct();
        }
        public static IEnumerable<string> Blocks(this IEnumerable<ProgramData.Register> registers)
        {
            return registers.Select(_register => _register.Block).Distinct();
        }
        public static IEnumerable<ProgramData.Bit> Bits(this IEnumerable<ProgramData.Register> registers)
        {
            return registers.SelectMany(_register => _register.Bits);
        }
        public static IEnumerable<ProgramData.Register> LocateAt(this IEnumerable<ProgramData.Register> registers , string location)
        {
            return registers.Where(_register => _register.LocatesAt(location));
        }
        public static IEnumerable<ProgramData.Register> BlockMember(this IEnumerable<ProgramData.Register> registers , string block)
        {
            return registers.Where(_register => _register.IsBlockMember(block));
        }
        public static void SetValueDirty(this IEnumerable<ProgramData.Register> registers , bool dirty)
        {
            // A null sequence is ignored.
            if (registers == null) { return; }
            // -1 has every bit set, so a dirty register shows all bits differing in BufferXOR,
            // while 0 shows none. This matches the masked read path, where BufferXOR holds the
            // bits that differ between the buffer and the device.
            int xor = dirty ? -1 : 0;
            registers.ForEach(_register =>
            {
                _register.BufferXOR = xor;
            });
        }
        public static bool AllChangedAfterConnection(this IEnumerable<ProgramData.Register> registers)
        {
            return registers.All(_register => _register.IsBufferWrittenAfterConnection);
        }
        public static bool AnyChangedAfterConnection(this IEnumerable<ProgramData.Register> registers)
        {
            return registers.Any(_register => _register.IsBufferWrittenAfterConnection);
        }
        public static int SequentialMemorySize(this IEnumerable<ProgramData.Register> registers)
        {
            // Null or empty gives 0, which ExportSequentialBuffer turns into an empty array.
            if (registers.NullOrEmpty()) { return 0; }
            ProgramData.Register start = registers.Min();
            ProgramData.Register end = registers.Max();
            // Spans from the start of the Min register to the end of the Max register, gaps
            // included. For example, with start at distance 0 and end at distance 6 with
            // ByteLength 2, the size is 8.
            return start.ByteDistanceTo(end) + end.ByteLength();
        }
        public static IEnumerable<int> SequentialBufferToValues(this IEnumerable<ProgramData.Register> registers , IEnumerable<byte> buffer)
        {
            // Nothing is yielded for an empty sequence.
            if (registers.NotEmpty())
            {
                // The buffer is taken to begin at the Min register, as ExportSequentialBuffer lays
                // it out.
                ProgramData.Register starter = registers.Min();
                // Values come out in the sequence's own order, not address order; each is located
                // by its distance from the starter.
                foreach (var _register in registers)
                {
                    IEnumerable<byte> _transferred_bytes = _register.SelectByteValue(starter, buffer);
                    // Each register's own Slave turns its bytes into an int.
                    yield return _register.Slave.DevToInt32(_transferred_bytes);
                }
            }
        }
        public static IEnumerable<int> PairedBufferToValues(this IEnumerable<ProgramData.Register> registers , IEnumerable<byte> buffer)
        {
            // Here the buffer holds the registers' bytes back to back in sequence order, with no
            // gaps. With byte lengths 2 and 4, the offsets are 0 and then 2.
            int _byte_index = 0;
            foreach (var _index in 0.Step(registers.Count()))
            {
                ProgramData.Register _register = registers.ElementAt(_index);
                IEnumerable<byte> _transferred_bytes = _register.SelectByteValue(_byte_index, buffer);
                yield return _register.Slave.DevToInt32(_transferred_bytes);
                // Advances by the bytes actually taken, so a short buffer gives later registers
                // fewer or no bytes. The advance runs only when the caller asks for the next
                // value.
                _byte_index += _transferred_bytes.Count();
            }
        }
        public static byte[] ExportSequentialBuffer(this IEnumerable<ProgramData.Register> registers)
        {
            int _length = registers.SequentialMemorySize();
            // Null or empty input returns an empty array rather than null.
            if (_length <= 0) { return new byte[0]; }

            byte[] _exported = new byte[_length];
            ProgramData.Register _starter = registers.Min();
            // Bytes in gaps stay zero. Where registers overlap, the one enumerated later wins.
            foreach (var _register in registers)
            {
                _register.PutByteValue(_starter, _exported);
            }
            return _exported;
        }
        public static void UpdateBufferredOnRead(this ProgramData.Register register , int devVal , int? mask = null)
        {
            using (register.ValueChangedEventTap.GetOneTimeFlag())
            {
                if (mask != null)
                {
                    // The masked branch merges devVal into the buffered value through UpdateBits
                    // using the mask.
                    register.IntValue = register.IntValue.UpdateBits(mask.Value , devVal);
                    // Records which bits of the new buffered value still differ from the device
                    // value.
                    register.BufferXOR = register.IntValue^devVal; // XOR
                }
                else
                {
                    // Without a mask the device value is taken whole, and BufferXOR 0 marks no
                    // differing bits.
                    register.IntValue = devVal;
                    register.BufferXOR = 0;
                }
            }
        }
        public static void UpdateBufferredOnWrite(this ProgramData.Register register , int devVal , int? mask = null)
        {
            using (register.ValueChangedEventTap.GetOneTimeFlag())
            {
                // A register for which ClearOnWrite is true is buffered as 0 after any write, and
                // the mask is dropped.
                if (register.ClearOnWrite())
                {
                    register.UpdateBufferredOnRead(0);
                }
                else
                {
                    register.UpdateBufferredOnRead(devVal , mask);
                }
            }
        }
        public static void UpdateBufferredOnRead(this IEnumerable<ProgramData.Register> registers , IEnumerable<int> devVals = null , IEnumerable<int> masks = null)
        {
            // The set-wide flag encloses the per-register flags taken inside each single-register
            // update.
            using (registers.ValueChangedEventTap().GetOneTimeFlag())
            {
                foreach (var _index in 0.Step(registers.Count()))
                {
                    ProgramData.Register _register = registers.ElementAt(_index);
                    // When devVals is null or empty, each register is committed with its own
                    // IntValue. When devVals is given, it is read by index and must have at least
                    // as many items as there are registers, or ElementAt throws.
                    int _dev_val = devVals.NotEmpty() ? devVals.ElementAt(_index) : _register.IntValue;
                    // Masks follow the same rule; without masks every register takes the unmasked
                    // branch.
                    int? _mask = masks.NotEmpty() ? masks.ElementAt(_index) : (int?)null;
                    _register.UpdateBufferredOnRead(_dev_val, _mask);
                }
            }
        }
        public static void UpdateBufferredOnWrite(this IEnumerable<ProgramData.Register> registers, IEnumerable<int> devVals = null, IEnumerable<int> masks = null)
        {
            using (registers.ValueChangedEventTap().GetOneTimeFlag())
            {
                foreach (var _index in 0.Step(registers.Count()))
                {
                    ProgramData.Register _register = registers.ElementAt(_index);
                    // Same defaulting as the read overload, but each value goes through the
                    // ClearOnWrite check.
                    int _dev_val = devVals.NotEmpty() ? devVals.ElementAt(_index) : _register.IntValue;
                    int? _mask = masks.NotEmpty() ? masks.ElementAt(_index) : (int?)null;
                    _register.UpdateBufferredOnWrite(_dev_val, _mask);
                }
            }
        }

        // CMOD IO Non-Burst.
        public static void NonBurstReadDev(this IEnumerable<ProgramData.Register> registers , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            // Only Readable registers are transferred. ToArray fixes the set, so the flag and the
            // transfer see the same registers.
            var readables = registers.Readable().ToArray();
            using (readables.ValueChangedEventTap().GetOneTimeFlag())
            {
                CmodTransfer.NonBurstReadRegisters(readables , progressCallback);
            }
        }
        public static void NonBurstMaskedReadDev(this IEnumerable<ProgramData.Register> registers, IEnumerable<int> masks , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            var readables = registers.Readable().ToArray();
            using (readables.ValueChangedEventTap().GetOneTimeFlag())
            {
                // The masks are passed along with the filtered readables, not the original
                // sequence.
                CmodTransfer.NonBurstReadRegisters(readables , masks , progressCallback);
            }
        }
        public static void NonBurstWriteDev(this IEnumerable<ProgramData.Register> registers , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            var writeables = registers.Writeable();
            using (writeables.ValueChangedEventTap().GetOneTimeFlag())
            {
                // Only Writeable registers reach the transfer.
                CmodTransfer.NonBurstWriteRegisters(writeables , progressCallback);
            }
        }
        public static void NonBurstMaskedWriteDev(this IEnumerable<ProgramData.Register> registers , IEnumerable<int> masks , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            var writeables = registers.Writeable().ToArray();
            using (writeables.ValueChangedEventTap().GetOneTimeFlag())
            {
                CmodTransfer.NonBurstWriteRegisters(writeables, masks , progressCallback);
            }
        }
        public static void NonBurstResetDev(this IEnumerable<ProgramData.Register> registers , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            // Only Resetable registers are touched, and there is no connection guard here.
            var resetables = registers.Resetable().ToArray();
            using (resetables.ValueChangedEventTap().GetOneTimeFlag())
            {
                foreach (var _resetable in resetables)
                {
                    // The buffered value is changed first, so the reset holds offline too.
                    _resetable.IntValue = _resetable.ResetValue.Value;
                }
                if (CmodComm.Current.IsConnected)
                {
                    // The device is written only when connected, and NonBurstWriteDev filters
                    // these again to those that are Writeable.
                    resetables.NonBurstWriteDev(progressCallback);
                }
            }
        }

        // CMOD IO Burst.
        public static void BurstReadDev(this IEnumerable<ProgramData.Register> registers , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            var readables = registers.Readable().ToArray();
            using (readables.ValueChangedEventTap().GetOneTimeFlag())
            {
                // The same readable filter as the non-burst read, but the transfer goes through
                // CmodTransfer.BurstReadRegisters.
                CmodTransfer.BurstReadRegisters(readables , progressCallback);
            }
        }
        public static void BurstMaskedReadDev(this IEnumerable<ProgramData.Register> registers, IEnumerable<int> masks , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            var readables = registers.Readable().ToArray();
            using (readables.ValueChangedEventTap().GetOneTimeFlag())
            {
                CmodTransfer.BurstReadRegisters(readables , masks , progressCallback);
            }
        }
        public static void BurstWriteDev(this IEnumerable<ProgramData.Register> registers , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            var writeables = registers.Writeable().ToArray();
            using (writeables.ValueChangedEventTap().GetOneTimeFlag())
            {
                // Materialised like the readables above, so the flag and the burst transfer see
                // the same writeable set.
                CmodTransfer.BurstWriteRegisters(writeables , progressCallback);
            }
        }
        public static void BurstMaskedWriteDev(this IEnumerable<ProgramData.Register> registers , IEnumerable<int> masks , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            if (!CmodComm.Current.IsConnected) { throw Exceptions.CMODNotConnException; }
            var writeables = registers.Writeable().ToArray();
            using (writeables.ValueChangedEventTap().GetOneTimeFlag())
            {
                CmodTransfer.BurstWriteRegisters(writeables, masks , progressCallback);
            }
        }
        public static void BurstResetDev(this IEnumerable<ProgramData.Register> registers , ProgramData.IOProgressCallbackType progressCallback = null)
        {
            var resetables = registers.Resetable().ToArray();
            using (resetables.ValueChangedEventTap().GetOneTimeFlag())
            {
                foreach (var _resetable in resetables)
                {
                    // The buffered reset happens whether or not the device is connected.
                    _resetable.IntValue = _resetable.ResetValue.Value;
                }
                if (CmodComm.Current.IsConnected)
                {
                    // The burst write keeps only those that are Writeable before the transfer.
                    resetables.BurstWriteDev(progressCallback);
                }
            }
        }
    }
}
