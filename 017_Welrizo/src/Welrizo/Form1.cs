/*
 * Lets a user enter a ten-word challenge, a ten-word secret and a four-word ROM ID as hex text,
 * then computes either a sixteen-word MAC or a ten-word next secret through a new BellaNia
 * instance on each click. Each compute handler parses the boxes, sets the instance to 160-bit mode
 * and loads the secret, ROM ID and challenge, then writes results back as "0x" plus hex digits.
 * The challenge and ROM ID boxes start with no text, so randomizing or typing must come first. A
 * next-secret result overwrites the secret boxes, so the following MAC uses it. The only state is
 * the text held in the boxes.
 */
using BellaNia;
using System;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Welrizo
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            // Creates the controls and subscribes the six Click handlers below; no handler can run
            // before this.
            InitializeComponent();
        }

        private void CRPairs_Enter(object sender, EventArgs e) { }

        private void CRPairs_Leave(object sender, EventArgs e) { }

        private void SHASecret_MouseDown(object sender, MouseEventArgs e) { }

        private void SHAMemory_Enter(object sender, EventArgs e) { }

        private void SHAMemory_Leave(object sender, EventArgs e) { }

        private void SHAMemory_MouseDown(object sender, MouseEventArgs e) { }

        private void ShaRandomizeChallengeBtn_Click(object sender, EventArgs e)
        {
            int[] challenge = new int[10];
            // Two bytes per word: byte 2i is the high half and byte 2i+1 the low half. For
            // example, 0x3A then 0x07 gives 0x3A07, so every word lies in 0..0xFFFF and X4 always
            // prints exactly four digits.
            byte[] randomBytes = new byte[challenge.Length * 2];
            // Uses the cryptographic generator; the instance is disposed as soon as the buffer is
            // filled.
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(randomBytes);

            // Fill each word with 16 random bits
            for (int i = 0; i < challenge.Length; i++)
                challenge[i] = (randomBytes[2 * i] << 8) | randomBytes[2 * i + 1];

            // Set the hex fields of the challenges.
            ChallengeHexBox0.Text = "0x" + challenge[0].ToString("X4");
            ChallengeHexBox1.Text = "0x" + challenge[1].ToString("X4");
            ChallengeHexBox2.Text = "0x" + challenge[2].ToString("X4");
            ChallengeHexBox3.Text = "0x" + challenge[3].ToString("X4");
            ChallengeHexBox4.Text = "0x" + challenge[4].ToString("X4");
            ChallengeHexBox5.Text = "0x" + challenge[5].ToString("X4");
            ChallengeHexBox6.Text = "0x" + challenge[6].ToString("X4");
            ChallengeHexBox7.Text = "0x" + challenge[7].ToString("X4");
            ChallengeHexBox8.Text = "0x" + challenge[8].ToString("X4");
            ChallengeHexBox9.Text = "0x" + challenge[9].ToString("X4");

        }

        private void SHAClearSecretBtn_Click(object sender, EventArgs e)
        {
            // Resets all ten secret words to zero, in the same text form the compute handlers
            // parse back.
            foreach (TextBox box in SecretBoxes())
                box.Text = "0x0000";
        }

        /// <summary>
        /// Computes the expected MAC from the challenge boxes, the secret boxes and a fixed ROM ID,
        /// then writes sixteen words to the ExpectedMAC boxes. Each click creates a new
        /// BellaNia instance, so no state carries over from earlier clicks.
        /// </summary>
        private void SHAcmworiBtn_Click(object sender, EventArgs e)
        {
            // Sixteen words, one for each ExpectedMAC box.
            int[] computedMAC = new int[16];

            BellaNia.BellaNia sha256 = new BellaNia.BellaNia();

            int[] secret = new int[10];
            // This handler never reads the ROM ID boxes, so the ROM ID is always four 0xFFFF
            // words.
            int[] rom = new int[] { 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF };
            int[] challenge = new int[10];
            int[] dataBuffer = new int[16];

            // Clear result label
            SHAResultLabel.Text = "";

            // Read in challenge
            try
            {
                // Convert.ToInt32 with base 16 accepts an optional 0x prefix, so the displayed
                // format parses back. An empty or non-hex box throws, and the handler returns with
                // the ExpectedMAC boxes unchanged but the result label already cleared.
                challenge[0] = Convert.ToInt32(ChallengeHexBox0.Text, 16);
                challenge[1] = Convert.ToInt32(ChallengeHexBox1.Text, 16);
                challenge[2] = Convert.ToInt32(ChallengeHexBox2.Text, 16);
                challenge[3] = Convert.ToInt32(ChallengeHexBox3.Text, 16);
                challenge[4] = Convert.ToInt32(ChallengeHexBox4.Text, 16);
                challenge[5] = Convert.ToInt32(ChallengeHexBox5.Text, 16);
                challenge[6] = Convert.ToInt32(ChallengeHexBox6.Text, 16);
                challenge[7] = Convert.ToInt32(ChallengeHexBox7.Text, 16);
                challenge[8] = Convert.ToInt32(ChallengeHexBox8.Text, 16);
                challenge[9] = Convert.ToInt32(ChallengeHexBox9.Text, 16);
            }
            catch (Exception)
            {
                // The challenge is blank or invalid; nothing is computed.
                return;
            }
            // Parsing stops at the first bad secret word. Words before it keep their parsed
            // values, it and the rest stay zero, and the MAC is still computed.
            try
            {
                // Read in secret
                secret[0] = Convert.ToInt32(SecretHexBox0.Text, 16);
                secret[1] = Convert.ToInt32(SecretHexBox1.Text, 16);
                secret[2] = Convert.ToInt32(SecretHexBox2.Text, 16);
                secret[3] = Convert.ToInt32(SecretHexBox3.Text, 16);
                secret[4] = Convert.ToInt32(SecretHexBox4.Text, 16);
                secret[5] = Convert.ToInt32(SecretHexBox5.Text, 16);
                secret[6] = Convert.ToInt32(SecretHexBox6.Text, 16);
                secret[7] = Convert.ToInt32(SecretHexBox7.Text, 16);
                secret[8] = Convert.ToInt32(SecretHexBox8.Text, 16);
                secret[9] = Convert.ToInt32(SecretHexBox9.Text, 16);
            }
            catch (Exception)
            {
                // Words that could not be read stay zero.
            }

            // Mode is set before the secret, ROM ID and challenge are loaded; ReadInputs follows
            // the same order, so both paths feed the instance identically.
            sha256.SetTo160Bit();

            sha256.SetSecret(secret);

            // Writes the 64-bit ROM ID
            sha256.SetROMID(rom);

            // Writes the challenge
            sha256.SetChallenge(challenge);

            sha256.ComputeMACWithoutROMID( computedMAC );

            // X4 only pads, so a typed value wider than 16 bits would print more than four digits.
            ExpectedMAC0.Text = "0x" + computedMAC[0].ToString("X4");
            ExpectedMAC1.Text = "0x" + computedMAC[1].ToString("X4");
            ExpectedMAC2.Text = "0x" + computedMAC[2].ToString("X4");
            ExpectedMAC3.Text = "0x" + computedMAC[3].ToString("X4");
            ExpectedMAC4.Text = "0x" + computedMAC[4].ToString("X4");
            ExpectedMAC5.Text = "0x" + computedMAC[5].ToString("X4");
            ExpectedMAC6.Text = "0x" + computedMAC[6].ToString("X4");
            ExpectedMAC7.Text = "0x" + computedMAC[7].ToString("X4");
            ExpectedMAC8.Text = "0x" + computedMAC[8].ToString("X4");
            ExpectedMAC9.Text = "0x" + computedMAC[9].ToString("X4");
            ExpectedMAC10.Text = "0x" + computedMAC[10].ToString("X4");
            ExpectedMAC11.Text = "0x" + computedMAC[11].ToString("X4");
            ExpectedMAC12.Text = "0x" + computedMAC[12].ToString("X4");
            ExpectedMAC13.Text = "0x" + computedMAC[13].ToString("X4");
            ExpectedMAC14.Text = "0x" + computedMAC[14].ToString("X4");
            ExpectedMAC15.Text = "0x" + computedMAC[15].ToString("X4");
        }

        /// <summary>
        /// Computes the expected MAC like SHAcmworiBtn_Click, but hashes the ROM ID typed into the
        /// ROMIDHexBox fields in place of the all-ones words.
        /// </summary>
        private void SHAcmwriBtn_Click(object sender, EventArgs e)
        {
            int[] computedMAC = new int[16];
            // A null result means a challenge or ROM ID word failed to parse; the ExpectedMAC
            // boxes then keep their old text.
            BellaNia.BellaNia sha256 = ReadInputs(true);
            if (sha256 == null) return;
            sha256.ComputeMACWithROMID(computedMAC);
            // ExpectedMACBoxes lists the sixteen boxes in index order, matching computedMAC.
            ShowWords(computedMAC, ExpectedMACBoxes());
        }

        /// <summary>
        /// The next secret is the tail of the digest with the ROM ID; it replaces the secret.
        /// </summary>
        private void SHAcnswriBtn_Click(object sender, EventArgs e)
        {
            // Ten words, one for each secret box.
            int[] nextSecret = new int[10];
            BellaNia.BellaNia sha256 = ReadInputs(true);
            if (sha256 == null) return;
            sha256.ComputeNextSecretWithROMID(nextSecret);
            // Overwrites the secret boxes, so the next compute click hashes this new secret.
            ShowWords(nextSecret, SecretBoxes());
        }

        private void SHAcnsworiBtn_Click(object sender, EventArgs e)
        {
            int[] nextSecret = new int[10];
            // false keeps the all-ones ROM ID even when the ROM ID boxes hold text.
            BellaNia.BellaNia sha256 = ReadInputs(false);
            if (sha256 == null) return;
            sha256.ComputeNextSecretWithoutROMID(nextSecret);
            ShowWords(nextSecret, SecretBoxes());
        }

        /// <summary>
        /// Reads the boxes into a new 160-bit BellaNia by the rules of SHAcmworiBtn_Click: a blank
        /// or invalid challenge word, or ROM ID word when the ROM ID is used, gives null and nothing
        /// is computed; secret words from the first bad one on stay zero.
        /// </summary>
        private BellaNia.BellaNia ReadInputs(bool useROMID)
        {
            // Box i feeds word i, so this array order fixes the word order.
            TextBox[] challengeBoxes = { ChallengeHexBox0, ChallengeHexBox1, ChallengeHexBox2, ChallengeHexBox3, ChallengeHexBox4,
                                         ChallengeHexBox5, ChallengeHexBox6, ChallengeHexBox7, ChallengeHexBox8, ChallengeHexBox9 };
            TextBox[] romBoxes = { ROMIDHexBox0, ROMIDHexBox1, ROMIDHexBox2, ROMIDHexBox3 };
            TextBox[] secretBoxes = SecretBoxes();
            int[] challenge = new int[10];
            int[] secret = new int[10];
            // Stays all ones when useROMID is false.
            int[] rom = new int[] { 0xFFFF, 0xFFFF, 0xFFFF, 0xFFFF };

            SHAResultLabel.Text = "";
            try
            {
                for (int i = 0; i < challenge.Length; i++)
                    challenge[i] = Convert.ToInt32(challengeBoxes[i].Text, 16);
                // ROM ID boxes are parsed only when used, so empty ROM ID boxes block only the
                // with-ROM-ID buttons.
                if (useROMID)
                    for (int i = 0; i < rom.Length; i++)
                        rom[i] = Convert.ToInt32(romBoxes[i].Text, 16);
            }
            catch (Exception)
            {
                // Callers treat null as "compute nothing".
                return null;
            }
            try
            {
                // Same stop-at-first-bad-word rule as in SHAcmworiBtn_Click: for example, a bad
                // third box leaves words 2 through 9 at zero.
                for (int i = 0; i < secret.Length; i++)
                    secret[i] = Convert.ToInt32(secretBoxes[i].Text, 16);
            }
            catch (Exception)
            {
                // Words that could not be read stay zero.
            }

            // A new instance per call keeps clicks independent. It is returned fully loaded, ready
            // for one compute call.
            BellaNia.BellaNia sha256 = new BellaNia.BellaNia();
            sha256.SetTo160Bit();
            sha256.SetSecret(secret);
            sha256.SetROMID(rom);
            sha256.SetChallenge(challenge);
            return sha256;
        }

        private TextBox[] SecretBoxes()
        {
            // Builds a new array on each call. Index i is SecretHexBox i, the order that
            // ReadInputs and ShowWords rely on.
            return new TextBox[] { SecretHexBox0, SecretHexBox1, SecretHexBox2, SecretHexBox3, SecretHexBox4,
                                   SecretHexBox5, SecretHexBox6, SecretHexBox7, SecretHexBox8, SecretHexBox9 };
        }

        private TextBox[] ExpectedMACBoxes()
        {
            // Sixteen boxes in index order, matching the length of the MAC array.
            return new TextBox[] { ExpectedMAC0, ExpectedMAC1, ExpectedMAC2, ExpectedMAC3, ExpectedMAC4, ExpectedMAC5, ExpectedMAC6, ExpectedMAC7,
                                   ExpectedMAC8, ExpectedMAC9, ExpectedMAC10, ExpectedMAC11, ExpectedMAC12, ExpectedMAC13, ExpectedMAC14, ExpectedMAC15 };
        }

        private void ShowWords(int[] words, TextBox[] boxes)
        {
            // Writes words[i] to boxes[i] for each word. boxes must have at least words.Length
            // entries, or the loop throws IndexOutOfRangeException; any extra boxes are left
            // untouched.
            for (int i = 0; i < words.Length; i++)
                boxes[i].Text = "0x" + words[i].ToString("X4");
        }
    }
}
