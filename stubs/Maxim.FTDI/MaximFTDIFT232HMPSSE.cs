// Stand-in for Maxim.FTDI.MaximFTDIFT232HMPSSE of the Maxim.FTDI wrapper (not served by any
// registry): the FT232H MPSSE data link that CmodFTDILib_CSharp creates. The work is done by
// its base class on the simulated bus.
namespace Maxim.FTDI
{
    public class MaximFTDIFT232HMPSSE : FT232HMPSSED.MaximFTDIFT232HMPSSEDataLink
    {
    }
}
