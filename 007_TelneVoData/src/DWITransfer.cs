/*
 * Transfers registers on the DWI bus, reusing all SPI transfer behaviour unchanged.
 */
using static TelneVo.Data.ProgramData;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    class DWITransfer : SPITransfer
    {
        public override BusType Bus
        {
            get
            {
                return BusType.DWI;
            }
        }

    }
}
