// ----------------------------------------------------------------
//
// SWIRE Read/Write/Burst transfer protocols.
//
// ----------------------------------------------------------------

using System;
using System.Collections.Generic;

using TelneVo.Cmod;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.User;

using Register = TelneVo.Data.ProgramData.Register;

namespace TelneVo.Data
{
    /// <summary>
    /// SWIRE transfer PHY. Only Bus and the inherited TransferPhy checks and helpers produce
    /// results; every register transfer override here throws NotSupportedException.
    /// </summary>
    internal class SWireTransfer : TransferPhy
    {
        /// <summary>
        /// The inherited burst-support checks pass this value to HasReadMessageFormat and
        /// HasWriteMessageFormat, so registers are tested against their SWIRE message formats.
        /// </summary>
        public override BusType Bus { get { return BusType.SWIRE; } }

        /// <summary>
        /// Throws NotSupportedException for any arguments, including null, before cmodcomm is used.
        /// </summary>
        public override int VolatileReadRegister(CmodComm cmodcomm, Register register)
        { throw new NotSupportedException(); }

        public override void VolatileWriteRegister(CmodComm cmodcomm, Register register, int data)
        { throw new NotSupportedException(); }

        /// <summary>
        /// Both burst reads, plain and masked, throw at once, so progressCallback is never invoked
        /// from here.
        /// </summary>
        public override void BurstReadRegisters(CmodComm cmodcomm, IEnumerable<Register> registers, ProgramData.IOProgressCallbackType progressCallback)
        { throw new NotSupportedException(); }

        public override void BurstReadRegisters(CmodComm cmodcomm, IEnumerable<RegisterValuePair<int>> registers_masks, ProgramData.IOProgressCallbackType progressCallback)
        { throw new NotSupportedException(); }

        /// <summary>
        /// Both burst writes throw the same way, without reporting progress.
        /// </summary>
        public override void BurstWriteRegisters(CmodComm cmodcomm, IEnumerable<Register> registers, ProgramData.IOProgressCallbackType progressCallback)
        { throw new NotSupportedException(); }

        public override void BurstWriteRegisters(CmodComm cmodcomm, IEnumerable<RegisterValuePair<int>> registers_masks, ProgramData.IOProgressCallbackType progressCallback)
        { throw new NotSupportedException(); }
    }
}
