using System.Collections.Generic;
using System.Linq;
using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions.UIC_MICOM
{
    /// <summary>
    /// How the UIC tells that an opcode completed (OPCODE_COMPLETION) or failed (OPCODE_FAIL),
    /// from the annexe entry of that name, one item a row:
    ///   TYPE=FLAG                 the flag bits below are all set when it happened
    ///   TYPE=DAT_IN_OPCODE        the response opcode register takes the request's opcode
    ///   BIT=UIC_INT.APCmdResI@UIC one flag bit a row (TYPE=FLAG)
    /// Without a TYPE, the response is read a fixed time after the request.
    /// </summary>
    public class UICOpCodeFlagHandler
    {
        //-- Properties
        public bool FlagPollingType { get; private set; }
        public bool DatInOpCodePollingType { get; private set; }
        public IEnumerable<ProgramData.Bit> WaitingBits { get { return FlagPollingType ? m_Bits : Enumerable.Empty<ProgramData.Bit>(); } }

        //-- Objects
        private ProgramData.Bit[] m_Bits;

        //-- Constructors
        public UICOpCodeFlagHandler(List<UIDataItem> items)
        {
            var type = items.ValueOrDefaultOfNamedSingle("TYPE");
            FlagPollingType = type.InsensitivelyEquals("FLAG");
            DatInOpCodePollingType = type.InsensitivelyEquals("DAT_IN_OPCODE");
            m_Bits = items.Named("BIT").Select(_item => ProgramData.ParseBitExpression(_item.Value)).ToArray();
        }

        //-- Functions
        /// <summary>
        /// From the bits' last read values; false when there is no flag bit to wait for.
        /// </summary>
        public bool IsAllFlagsAsserted()
        {
            return WaitingBits.Any() && WaitingBits.All(_bit => _bit.IntValue != 0);
        }
    }
}
