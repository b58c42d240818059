using System.Linq;
using Xunit;

namespace Tests.Welrizo
{
    /// <summary>
    /// BellaNia's 64-bit mode, which the window does not use: sixteen challenge halves and four
    /// secret halves, and a next secret taken from the last four digest words.
    /// </summary>
    public class BellaNiaTests
    {
        private static readonly int[] Challenge = Enumerable.Range(1, 16).Select(i => i * 0x0F0F).ToArray();
        private static readonly int[] Secret = { 0xA1A1, 0xB2B2, 0xC3C3, 0xD4D4 };
        private static readonly int[] RomId = { 0x0102, 0x0304, 0x0506, 0x0708 };

        private static global::BellaNia.BellaNia Load()
        {
            var sha = new global::BellaNia.BellaNia();
            sha.SetTo64Bit();
            sha.SetSecret(Secret);
            sha.SetChallenge(Challenge);
            sha.SetROMID(RomId);
            return sha;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SixtyFourBitMacIsTheDigestOfChallengeSecretAndRomId(bool withRomId)
        {
            int[] mac = new int[16];
            if (withRomId) Load().ComputeMACWithROMID(mac); else Load().ComputeMACWithoutROMID(mac);
            int[] tail = withRomId ? RomId : new[] { 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF };
            Assert.Equal(Form1Tests.ExpectedDigest(Challenge.Concat(Secret).Concat(tail).ToArray()), mac);
        }

        [Fact]
        public void SixtyFourBitNextSecretIsTheLastFourDigestWords()
        {
            int[] mac = new int[16], next = new int[4];
            Load().ComputeMACWithROMID(mac);
            Load().ComputeNextSecretWithROMID(next);
            Assert.Equal(mac.Skip(12).ToArray(), next);
        }
    }
}
