/*
 * Extension methods that move groups of program-data bits between memory and the device. Each read
 * or write first keeps only the bits able to do it, gathers their registers, builds one mask per
 * register from that register's selected bits, and passes registers and masks to a masked register
 * transfer in burst or non-burst form. The reset variants give each bit its reset value and, if a
 * connection is open, write those same bits out. SetValueDirty sets or clears the bits' masks in
 * their register's BufferXOR.
 */
using TelneVo.Cmod;
using TelneVo.Library;
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Data
{
    public static class ProgramDataBitExtension
    {
        /// <summary>
        /// Dirty ORs each bit's shifted mask into its register's BufferXOR, and clean ANDs it with
        /// the complement, so other bits stay as they were. E.g. BufferXOR 0b0001 with mask 0b0100
        /// becomes 0b0101 when dirty and 0b0001 again when clean.
        /// </summary>
        public static void SetValueDirty(this IEnumerable<ProgramData.Bit> bits, bool dirty)
        {
            // Null or empty input does nothing.
            if (bits.NullOrEmpty())
            {
                return;
            }

            if (dirty)
            {
                bits.ForEach(_bit => _bit.Register.BufferXOR |= _bit.ShiftedBitMask());
            }
            else
            {
                bits.ForEach(_bit => _bit.Register.BufferXOR &= ~_bit.ShiftedBitMask());
            }
        }


        public static void NonBurstReadDev(
            this IEnumerable<ProgramData.Bit> bits,
            ProgramData.IOProgressCallbackType progressCallback = null
            )
        {
            var readableBits = bits.Readable();

            var registers = readableBits.Registers();

            // Lazy query: masks are built only when the masked read enumerates them, and the n-th
            // mask belongs to the n-th register, so both sequences must come out in the same
            // order.
            var bitMasks = registers
                .Select
                (
                    _register => readableBits.ChildrenOf(_register).BitMask()
                );

            registers.NonBurstMaskedReadDev(bitMasks, progressCallback);
        }

        public static void NonBurstWriteDev(
            this IEnumerable<ProgramData.Bit> bits,
            ProgramData.IOProgressCallbackType progressCallback = null
            )
        {
            var writeableBits = bits.Writeable();

            var registers = writeableBits.Registers();

            var bitMasks = registers
                .Select
                (
                    _register => writeableBits.ChildrenOf(_register).BitMask()
                );

            registers.NonBurstMaskedWriteDev(bitMasks, progressCallback);
        }

        public static void NonBurstResetDev(
            this IEnumerable<ProgramData.Bit> bits,
            ProgramData.IOProgressCallbackType progressCallback = null
            )
        {
            // Materialized so the filter runs once and the same bits get both the new value and
            // the write.
            var resetableBits = bits.Resetable().ToArray();

            // The flag is held across the value assignments and the device write, and dispose
            // releases it even if the write throws.
            using (resetableBits.ValueChangedEventTap().GetOneTimeFlag())
            {
                foreach (var bit in resetableBits)
                {
                    bit.IntValue = bit.ResetValue.Value;
                }

                // Combine reset value change w/ i/o to hardware
                if (CmodComm.Current.IsConnected)
                {
                    // With no connection, only the in-memory values change.
                    resetableBits.NonBurstWriteDev(progressCallback);
                }
            }
        }


        public static void BurstReadDev(
            this IEnumerable<ProgramData.Bit> bits,
            ProgramData.IOProgressCallbackType progressCallback = null
            )
        {
            var readableBits = bits.Readable();

            var registers = readableBits.Registers();

            var bitMasks = registers
                .Select
                (
                    _register => readableBits.ChildrenOf(_register).BitMask()
                );

            // Same flow as the non-burst read; only the register transfer differs.
            registers.BurstMaskedReadDev(bitMasks, progressCallback);
        }

        public static void BurstWriteDev(
            this IEnumerable<ProgramData.Bit> bits,
            ProgramData.IOProgressCallbackType progressCallback = null
            )
        {
            var writeableBits = bits.Writeable();

            var registers = writeableBits.Registers();

            var bitMasks = registers
                .Select
                (
                    _register => writeableBits.ChildrenOf(_register).BitMask()
                );

            registers.BurstMaskedWriteDev(bitMasks, progressCallback);
        }

        public static void BurstResetDev(
            this IEnumerable<ProgramData.Bit> bits,
            ProgramData.IOProgressCallbackType progressCallback = null
            )
        {
            var bits2reset = bits.Resetable().ToArray();

            using (bits2reset.ValueChangedEventTap().GetOneTimeFlag())
            {
                foreach (var bit in bits2reset)
                {
                    bit.IntValue = bit.ResetValue.Value;
                }

                // Combine reset value change w/ i/o to hardware
                if (CmodComm.Current.IsConnected)
                {
                    // Burst counterpart of the non-burst reset's write.
                    bits2reset.BurstWriteDev(progressCallback);
                }
            }
        }
    }
}
