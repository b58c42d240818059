using System.ComponentModel;
using System.Linq;

namespace TelneVo.Data
{
    /// <summary>
    /// Groups the interrupt, mask and clear bits of one interrupt source, with the value to write
    /// to each.
    /// </summary>
    public class InterruptBitTuple: BitTuple
    {
        #region Dependent properties
        /// <summary>
        /// Index 0 is the interrupt bit, 1 the mask bit and 2 the clear bit, matching the
        /// constructor's array order. Each is null if absent.
        /// </summary>
        public ProgramData.Bit IntBit { get { return Bits.ElementAtOrDefault(0); } }
        public ProgramData.Bit MaskBit { get { return Bits.ElementAtOrDefault(1); } }
        public ProgramData.Bit ClrBit { get { return Bits.ElementAtOrDefault(2); } }
        #endregion

        #region Intrinsic properties
        /// <summary>
        /// Indicates the bit value that should be set to acknowledge the interrupt condition only.
        /// </summary>
        public int IntVal { get; private set; }
        /// <summary>
        /// Indicates the bit value that should be set to mask the interrupt.
        /// </summary>
        public int MaskVal { get; private set; }
        /// <summary>
        /// Indicates the bit value that should be set to clear the interrupt condition (if set) and all interrupts.
        /// </summary>
        public int ClrVal { get; private set; }
        #endregion

        #region Extended properties
        public string IntBitName
        {
            get { return IntBit == null ? null : IntBit.Name; }
        }
        public string IntBitDesc
        {
            get { return IntBit == null ? null : IntBit.Description; }
        }

        public string MaskBitName
        {
            get { return MaskBit == null ? null : MaskBit.Name; }
        }
        public string MaskBitDesc
        {
            get { return MaskBit == null ? null : MaskBit.Description; }
        }

        public string ClrBitName
        {
            get { return ClrBit == null ? null : ClrBit.Name; }
        }
        public string ClrBitDesc
        {
            get { return ClrBit == null ? null : ClrBit.Description; }
        }
        #endregion

        /// <summary>
        /// Each value defaults to 1, meaning the bits act high unless another value is given. The
        /// bit order passed to the base class fixes the indices used above.
        /// </summary>
        public InterruptBitTuple(string displayName, ProgramData.Bit intBit, ProgramData.Bit maskBit, ProgramData.Bit clrBit,
            int intVal = 1, int maskVal = 1, int clrVal = 1)
            : base(displayName, null, new ProgramData.Bit[] { intBit, maskBit, clrBit })
        {
            IntVal = intVal; MaskVal = maskVal; ClrVal = clrVal;
        }
    }
}
