using MAX17320;
using Xunit;

namespace Tests.MAX17320
{
    /// <summary>
    /// The register transactions of MAXUSBInterfaceRevB, decoded bit by bit by the simulated chip.
    /// </summary>
    public class SimulatedBusTests
    {
        [Fact]
        public void WordsAreReadAndWrittenAtBothSlaveAddresses()
        {
            MAXUSBInterfaceRevB adapter = Rig.FreshChip();
            int value = 0;
            adapter.ReadWord_TW(0x16, 0x19E, ref value);
            Assert.True(adapter.SlaveOK);
            Assert.Equal(0xA561, value);
            adapter.ReadWord_TW(0x6C, 0x061, ref value);
            Assert.Equal(0x00F9, value);

            adapter.WriteWord_TW(0x16, 0x1D0, 0x1111);
            adapter.ReadWord_TW(0x16, 0x1D0, ref value);
            Assert.Equal(0x3D43, value);
            adapter.WriteWord_TW(0x6C, 0x061, 0x0000);
            adapter.WriteWord_TW(0x6C, 0x061, 0x0000);
            adapter.WriteWord_TW(0x16, 0x1D0, 0x1111);
            adapter.ReadWord_TW(0x16, 0x1D0, ref value);
            Assert.Equal(0x1111, value);

            int[] page = new int[16];
            adapter.ReadPage_TW(0x16, 0x1D0, ref page);
            Assert.Equal(new[] { 0x1111, 0x3700, 0x4B2D, 0x32B5 }, new[] { page[0], page[1], page[2], page[3] });
        }

        [Fact]
        public void OnlyTheChipsAddressesAreAcknowledged()
        {
            MAXUSBInterfaceRevB adapter = Rig.FreshChip();
            adapter.Address_2W(0x6C);
            Assert.True(adapter.SlaveOK);
            adapter.Address_2W(0x50);
            Assert.False(adapter.SlaveOK);
            int value = 0x5555;
            adapter.ReadWord_TW(0x50, 0x000, ref value);
            Assert.False(adapter.SlaveOK);
            Assert.Equal(0x5555, value);
        }
    }
}
