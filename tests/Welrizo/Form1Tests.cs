/*
 * Tests the Welrizo window's SHA-256 jobs by driving it the way a user would. Each test types hex
 * words into the form's private text boxes, which it reaches by reflection. It then clicks a
 * button and reads the result boxes back. The test's own SHA-256 of the same twelve words gives
 * the expected values. xUnit builds a new instance for each test, so every test gets a fresh
 * window that is shown in the constructor and closed in Dispose.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Xunit;
using Form1 = Welrizo.Form1;

namespace Tests.Welrizo
{
    /// <summary>
    /// The jobs of the Welrizo window, run through its buttons as the designer wires them.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        private readonly Form1 form = new Form1();

        public Form1Tests()
        {
            // The form is shown and its messages are pumped before any test runs, because
            // PerformClick raises Click only on a control that can be selected, and a hidden
            // form's buttons cannot be.
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
        }

        private T Control<T>(string name) where T : Control
        {
            // Reads a private instance field by its exact name; a wrong name makes GetField return
            // null, and the test then fails with a NullReferenceException.
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private TextBox[] Boxes(string prefix, int count)
        {
            // Boxes are named prefix plus index from zero, so Boxes("ExpectedMAC", 16) covers
            // ExpectedMAC0 through ExpectedMAC15.
            return Enumerable.Range(0, count).Select(i => Control<TextBox>(prefix + i)).ToArray();
        }

        private void Click(string button)
        {
            Control<Button>(button).PerformClick();
        }

        private static void Type(TextBox[] boxes, int[] words)
        {
            // Writes only as many boxes as there are words, each as "0x" plus four upper-case hex
            // digits; for example, 0xABC becomes "0x0ABC".
            for (int i = 0; i < words.Length; i++)
                boxes[i].Text = "0x" + words[i].ToString("X4");
        }

        private static int[] Read(TextBox[] boxes)
        {
            // Base-16 Convert accepts the "0x" prefix that Type writes.
            return boxes.Select(b => Convert.ToInt32(b.Text, 16)).ToArray();
        }

        /// <summary>
        /// SHA-256 of the twelve message words (high half of each word from the odd element),
        /// given back as sixteen 16-bit words, low half first.
        /// </summary>
        internal static int[] ExpectedDigest(int[] halves)
        {
            // The 24 halves pair up into twelve 32-bit words, each written big-endian. For
            // example, halves 0x1111 and 0x2222 give word 0x22221111 and the bytes 22 22 11 11.
            byte[] message = new byte[48];
            for (int k = 0; k < 12; k++)
            {
                uint word = ((uint)halves[2 * k + 1] << 16) | (uint)halves[2 * k];
                for (int b = 0; b < 4; b++)
                    message[4 * k + b] = (byte)(word >> (24 - 8 * b));
            }
            byte[] digest = SHA256.Create().ComputeHash(message);
            int[] result = new int[16];
            // Each of the eight big-endian digest words is split back into halves: bytes d0..d3
            // give result[1] = d0d1 and result[0] = d2d3.
            for (int j = 0; j < 8; j++)
            {
                result[2 * j + 1] = (digest[4 * j] << 8) | digest[4 * j + 1];
                result[2 * j] = (digest[4 * j + 2] << 8) | digest[4 * j + 3];
            }
            return result;
        }

        /// <summary>
        /// Ten challenge words, ten secret words and four ROM ID words make the 24 halves that
        /// ExpectedDigest needs.
        /// </summary>
        private static readonly int[] Challenge = { 0x1111, 0x2222, 0x3333, 0x4444, 0x5555, 0x6666, 0x7777, 0x8888, 0x9999, 0xAAAA };
        private static readonly int[] Secret = { 0x0101, 0x0202, 0x0303, 0x0404, 0x0505, 0x0606, 0x0707, 0x0808, 0x0909, 0x0A0A };
        private static readonly int[] RomId = { 0x1234, 0x5678, 0x9ABC, 0xDEF0 };
        /// <summary>
        /// Stands in the last four places of the message when a button hashes without a ROM ID.
        /// </summary>
        private static readonly int[] AllOnes = { 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF };

        private void TypeInputs()
        {
            Type(Boxes("ChallengeHexBox", 10), Challenge);
            Type(Boxes("SecretHexBox", 10), Secret);
            Type(Boxes("ROMIDHexBox", 4), RomId);
        }

        [Fact]
        public void WindowShowsTheThreeGroupsWithTheirTexts()
        {
            foreach (string group in new[] { "SHAChallengeGroupBox", "SHASecretGroupBox", "SHACommandGroupBox" })
                Assert.True(Control<GroupBox>(group).Visible);
            foreach (string label in new[] { "Label88", "Label59", "Label60" })
                Assert.False(string.IsNullOrWhiteSpace(Control<Label>(label).Text));
        }

        [Fact]
        public void RandomizeChallengeFillsTheTenBoxesWithNewValues()
        {
            Click("ShaRandomizeChallengeBtn");
            int[] first = Read(Boxes("ChallengeHexBox", 10));
            Click("ShaRandomizeChallengeBtn");
            // Passes only if two random draws give different sequences of ten words.
            Assert.NotEqual(first, Read(Boxes("ChallengeHexBox", 10)));
        }

        [Fact]
        public void MacWithoutRomIdIsTheDigestOfChallengeSecretAndAllOnes()
        {
            TypeInputs();
            Click("SHAcmworiBtn");
            Assert.Equal(ExpectedDigest(Challenge.Concat(Secret).Concat(AllOnes).ToArray()), Read(Boxes("ExpectedMAC", 16)));
            // One case checked word by word against a digest computed elsewhere.
            Assert.Equal("0xE77C", Control<TextBox>("ExpectedMAC0").Text);
            Assert.Equal("0x39FA", Control<TextBox>("ExpectedMAC15").Text);
        }

        [Fact]
        public void MacWithRomIdHashesTheTypedRomId()
        {
            TypeInputs();
            Click("SHAcmwriBtn");
            int[] withRomId = Read(Boxes("ExpectedMAC", 16));
            Assert.Equal(ExpectedDigest(Challenge.Concat(Secret).Concat(RomId).ToArray()), withRomId);
            Assert.NotEqual(ExpectedDigest(Challenge.Concat(Secret).Concat(AllOnes).ToArray()), withRomId);
        }

        [Theory]
        [InlineData("SHAcnswriBtn", true)]
        [InlineData("SHAcnsworiBtn", false)]
        public void NextSecretReplacesTheSecretWithTheDigestTail(string button, bool withRomId)
        {
            TypeInputs();
            Click(button);
            int[] digest = ExpectedDigest(Challenge.Concat(Secret).Concat(withRomId ? RomId : AllOnes).ToArray());
            // Skip(6) leaves the last ten of the sixteen halves, which are the low and high halves
            // of digest words three through seven.
            Assert.Equal(digest.Skip(6).ToArray(), Read(Boxes("SecretHexBox", 10)));
        }

        [Fact]
        public void ClearSecretZeroesTheSecretAndABlankChallengeKeepsTheOldMac()
        {
            TypeInputs();
            Click("SHAcmworiBtn");
            string[] before = Boxes("ExpectedMAC", 16).Select(b => b.Text).ToArray();

            Click("SHAClearSecretBtn");
            Assert.All(Boxes("SecretHexBox", 10), b => Assert.Equal("0x0000", b.Text));

            // With one challenge box blank, neither MAC button may change ExpectedMAC. The zeroed
            // secret would otherwise give a different MAC.
            Control<TextBox>("ChallengeHexBox3").Text = "";
            Click("SHAcmworiBtn");
            Click("SHAcmwriBtn");
            Assert.Equal(before, Boxes("ExpectedMAC", 16).Select(b => b.Text).ToArray());
        }
    }
}
