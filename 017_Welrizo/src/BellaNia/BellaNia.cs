/*
 * Computes a one-block SHA-256 digest over a challenge, a secret and optionally a four-part ROMID,
 * all held as 16-bit halves in int arrays, and returns either the whole digest as a MAC or its
 * tail as the next secret. Callers choose the 64-bit or 160-bit mode first, then load the secret,
 * challenge and ROMID through the setters, which copy the values into private arrays. Each Compute
 * method runs Hash, which rebuilds the message block from that stored state and overwrites iMAC,
 * then copies out the part it needs.
 */
namespace BellaNia 
{
    /// <summary>
    ///  WelriZo Class: 
    ///  Computes SHA-256 based MACs and next secrets from a secret, a challenge and an optional ROMID.
    /// </summary>
    public class BellaNia
    {
        /// <summary>
        /// Holds the secret as 16-bit halves; only the first 4 elements (64-bit mode) or the first
        /// 10 (160-bit mode) are set or read.
        /// </summary>
        private int[] iSecret = new int[16];
        /// <summary>
        /// Holds the challenge halves; 64-bit mode uses all 16 elements, 160-bit mode only the
        /// first 10.
        /// </summary>
        private int[] iChallenge = new int[16];
        /// <summary>
        /// Four ROMID halves, zero until SetROMID is called; Hash reads them only when it is asked
        /// to include the ID.
        /// </summary>
        private int[] iROMID = new int[4] {0x00, 0x00, 0x00, 0x00};
        /// <summary>
        /// Last digest from Hash as 16 halves, with the low half of each 32-bit word first, so
        /// index 0 is the low 16 bits of word a.
        /// </summary>
        private int[] iMAC = new int[16];
        
        /// <summary>
        /// Named arguments for the useROMID flag of Hash.
        /// </summary>
        private const bool WithID = true;
        private const bool WithoutID = false;
        
        /// <summary>
        /// Defaults to 160-bit mode. It decides how many elements the setters copy and how Hash
        /// lays out the block, so set it before calling SetSecret and SetChallenge; if the mode
        /// changes afterwards, Hash reads elements that the last setter call did not fill.
        /// </summary>
        private bool Secret64bit = false;
        
        // Public method for sha-object, initate DS2432 to do Secret 64bit authentication
        public void SetTo64Bit()
        {
            Secret64bit = true;
        }

        // Public method for sha-object, initate DS2432 to do Secret 160bit authentication
        public void SetTo160Bit()
        {
            Secret64bit = false;
        }


        // Public method that sets the secret value
        public void SetSecret(int[] Secret) 
        {
	        // The input needs at least 4 elements in 64-bit mode or 10 otherwise, or the copy
	        // throws IndexOutOfRangeException. The elements are copied, so later changes to the
	        // caller's array do not reach the stored secret.
	        if (Secret64bit) {
		        iSecret[0] = Secret[0];
		        iSecret[1] = Secret[1];
		        iSecret[2] = Secret[2];
		        iSecret[3] = Secret[3];
	        }
	        else {
		        iSecret[0] = Secret[0];
		        iSecret[1] = Secret[1];
		        iSecret[2] = Secret[2];
		        iSecret[3] = Secret[3];
		        iSecret[4] = Secret[4];
		        iSecret[5] = Secret[5];
		        iSecret[6] = Secret[6];
		        iSecret[7] = Secret[7];
		        iSecret[8] = Secret[8];
		        iSecret[9] = Secret[9];
	        }
        }
  
  
        // Public method that sets the challenge value.
        public void SetChallenge(int[] Challenge) 
        {
	        // Needs 16 elements in 64-bit mode and 10 in 160-bit mode, so in both modes challenge
	        // and secret together fill the same ten 32-bit words in Hash.
	        if (Secret64bit) {
		        iChallenge[0] = Challenge[0];
		        iChallenge[1] = Challenge[1];
		        iChallenge[2] = Challenge[2];
		        iChallenge[3] = Challenge[3];
		        iChallenge[4] = Challenge[4];
		        iChallenge[5] = Challenge[5];
		        iChallenge[6] = Challenge[6];
		        iChallenge[7] = Challenge[7];
		        iChallenge[8] = Challenge[8];
		        iChallenge[9] = Challenge[9];
		        iChallenge[10] = Challenge[10];
		        iChallenge[11] = Challenge[11];
		        iChallenge[12] = Challenge[12];
		        iChallenge[13] = Challenge[13];
		        iChallenge[14] = Challenge[14];
		        iChallenge[15] = Challenge[15];
	        }
	        else
	        {
		        iChallenge[0] = Challenge[0];
		        iChallenge[1] = Challenge[1];
		        iChallenge[2] = Challenge[2];
		        iChallenge[3] = Challenge[3];
		        iChallenge[4] = Challenge[4];
		        iChallenge[5] = Challenge[5];
		        iChallenge[6] = Challenge[6];
		        iChallenge[7] = Challenge[7];
		        iChallenge[8] = Challenge[8];
		        iChallenge[9] = Challenge[9];
	        }
        }


        // Public method that sets the ROMID.
        public void SetROMID(int[] ROMID) 
        {
	        // Only four elements are read; Hash packs them into M[10] and M[11] when it includes
	        // the ID.
	        iROMID[0] = ROMID[0];
	        iROMID[1] = ROMID[1];
	        iROMID[2] = ROMID[2];
	        iROMID[3] = ROMID[3];
        }


        // Public method that computes the MAC based on ROMID. Result is available after call in MAC.
        public void ComputeMACWithROMID(int[] MAC) 
        {
	        // MAC needs room for 16 elements; the whole 256-bit digest is copied out in the same
	        // low-half-first order as iMAC.
	        Hash(WithID);
	  
	        MAC[0] = iMAC[0];
	        MAC[1] = iMAC[1];
	        MAC[2] = iMAC[2];
	        MAC[3] = iMAC[3];
	        MAC[4] = iMAC[4];
	        MAC[5] = iMAC[5];
	        MAC[6] = iMAC[6];
	        MAC[7] = iMAC[7];
	        MAC[8] = iMAC[8];
	        MAC[9] = iMAC[9];
	        MAC[10] = iMAC[10];
	        MAC[11] = iMAC[11];
	        MAC[12] = iMAC[12];
	        MAC[13] = iMAC[13];
	        MAC[14] = iMAC[14];
	        MAC[15] = iMAC[15];
        }


        // Public method that computes the MAC without ROMID. Result is available after call in MAC.
        public void ComputeMACWithoutROMID(int[] MAC) 
        {
	        // Copies the digest the same way, but here M[10] and M[11] stay 0xFFFFFFFF in the
	        // hashed block.
	        Hash(WithoutID);
	  
	        MAC[0] = iMAC[0];
	        MAC[1] = iMAC[1];
	        MAC[2] = iMAC[2];
	        MAC[3] = iMAC[3];
	        MAC[4] = iMAC[4];
	        MAC[5] = iMAC[5];
	        MAC[6] = iMAC[6];
	        MAC[7] = iMAC[7];
	        MAC[8] = iMAC[8];
	        MAC[9] = iMAC[9];
	        MAC[10] = iMAC[10];
	        MAC[11] = iMAC[11];
	        MAC[12] = iMAC[12];
	        MAC[13] = iMAC[13];
	        MAC[14] = iMAC[14];
	        MAC[15] = iMAC[15];
        }


        // Public method that computes the next secret using ROMID. Result is available after call in NextSecret.
        public void ComputeNextSecretWithROMID(int[] NextSecret) 
        {
	        // The next secret is the tail of the digest: the halves of g and h (last 64 bits) in
	        // 64-bit mode, otherwise the halves of d through h (last 160 bits). NextSecret needs 4
	        // or 10 elements to match, which is the same count SetSecret reads.
	        Hash(WithID);
	        if (Secret64bit) {
		        NextSecret[0] = iMAC[12];
		        NextSecret[1] = iMAC[13];
		        NextSecret[2] = iMAC[14];
		        NextSecret[3] = iMAC[15];        
	        }
	        else {
		        NextSecret[0] = iMAC[6];
		        NextSecret[1] = iMAC[7];
		        NextSecret[2] = iMAC[8];
		        NextSecret[3] = iMAC[9];
		        NextSecret[4] = iMAC[10];
		        NextSecret[5] = iMAC[11];
		        NextSecret[6] = iMAC[12];
		        NextSecret[7] = iMAC[13];
		        NextSecret[8] = iMAC[14];
		        NextSecret[9] = iMAC[15];        
	        }
        }


        // Public method that computes the next secret without ROMID. Result is available after call in NextSecret.
        public void ComputeNextSecretWithoutROMID(int[] NextSecret) 
        {
	        // Makes the same selection as the ROMID version, over a digest hashed with the
	        // 0xFFFFFFFF filler words in place of the ROMID.
	        Hash(WithoutID);
	        if (Secret64bit) {
		        NextSecret[0] = iMAC[12];
		        NextSecret[1] = iMAC[13];
		        NextSecret[2] = iMAC[14];
		        NextSecret[3] = iMAC[15];
	        }
	        else {
		        NextSecret[0] = iMAC[6];
		        NextSecret[1] = iMAC[7];
		        NextSecret[2] = iMAC[8];
		        NextSecret[3] = iMAC[9];
		        NextSecret[4] = iMAC[10];
		        NextSecret[5] = iMAC[11];
		        NextSecret[6] = iMAC[12];
		        NextSecret[7] = iMAC[13];
		        NextSecret[8] = iMAC[14];
		        NextSecret[9] = iMAC[15];
	        }
        }
    
        /// <summary>
        /// Runs one SHA-256 compression of a single 512-bit block, starting from the standard
        /// initial hash values, and stores the result in iMAC. Nothing carries over between calls,
        /// so the result depends only on the current mode, secret, challenge and ROMID.
        /// </summary>
        private void Hash(bool useROMID) 
        {
        	//Variables to keep track of current a-h hash parameters.
            uint a = 0x6a09e667;
	        uint b = 0xbb67ae85;
	        uint c = 0x3c6ef372;
	        uint d = 0xa54ff53a;
	        uint e = 0x510e527f;
	        uint f = 0x9b05688c;
	        uint g = 0x1f83d9ab;
	        uint h = 0x5be0cd19;
	
	        //K constants
	        uint[] K = {
                0x428A2F98, 0x71374491, 0xB5C0FBCF, 0xE9B5DBA5, 0x3956C25B, 0x59F111F1, 0x923F82A4, 0xAB1C5ED5,
                0xD807AA98, 0x12835B01, 0x243185BE, 0x550C7DC3, 0x72BE5D74, 0x80DEB1FE, 0x9BDC06A7, 0xC19BF174,
                0xE49B69C1, 0xEFBE4786, 0x0FC19DC6, 0x240CA1CC, 0x2DE92C6F, 0x4A7484AA, 0x5CB0A9DC, 0x76F988DA,
                0x983E5152, 0xA831C66D, 0xB00327C8, 0xBF597FC7, 0xC6E00BF3, 0xD5A79147, 0x06CA6351, 0x14292967,
                0x27B70A85, 0x2E1B2138, 0x4D2C6DFC, 0x53380D13, 0x650A7354, 0x766A0ABB, 0x81C2C92E, 0x92722C85,
                0xA2BFE8A1, 0xA81A664B, 0xC24B8B70, 0xC76C51A3, 0xD192E819, 0xD6990624, 0xF40E3585, 0x106AA070,
                0x19A4C116, 0x1E376C08, 0x2748774C, 0x34B0BCB5, 0x391C0CB3, 0x4ED8AA4A, 0x5B9CCA4F, 0x682E6FF3,
                0x748F82EE, 0x78A5636F, 0x84C87814, 0x8CC70208, 0x90BEFFFA, 0xA4506CEB, 0xBEF9A3F7, 0xC67178F2};
	
	        // Stores input M + padding as 16 32-bit words
	
	        uint[] M = new uint[64];
	
	        // Each word packs two halves with the higher index in the top 16 bits; for example,
	        // iChallenge[0]=0x5678 and iChallenge[1]=0x1234 give 0x12345678. In 64-bit mode, words
	        // 0 to 7 take the 16 challenge halves and words 8 and 9 take the 4 secret halves.
	        if (Secret64bit) {
		        M[0] = (uint) ((iChallenge[1] << 16) + iChallenge[0]);
		        M[1] = (uint) ((iChallenge[3] << 16) + iChallenge[2]);
		        M[2] = (uint) ((iChallenge[5] << 16) + iChallenge[4]);
		        M[3] = (uint) ((iChallenge[7] << 16) + iChallenge[6]);
		        M[4] = (uint) ((iChallenge[9] << 16) + iChallenge[8]);
		        M[5] = (uint) ((iChallenge[11] << 16) + iChallenge[10]);
		        M[6] = (uint) ((iChallenge[13] << 16) + iChallenge[12]);
		        M[7] = (uint) ((iChallenge[15] << 16) + iChallenge[14]);
		        M[8] = (uint) ((iSecret[1] << 16) + iSecret[0]);
		        M[9] = (uint) ((iSecret[3] << 16) + iSecret[2]);
		        M[10] = (uint) 0xFFFFFFFF;
		        M[11] = (uint) 0xFFFFFFFF;
		        // Words 0 to 11 form the message. 0x80000000 is the SHA-256 padding bit, and M[15]
		        // holds the message length in bits: 12 words times 32 is 384, which is 0x180.
		        M[12] = (uint) 0x80000000;
		        M[13] = (uint) 0x00000000;
		        M[14] = (uint) 0x00000000;
		        M[15] = (uint) 0x00000180;
	        }
	        else {
		        // In 160-bit mode the 10 challenge halves fill words 0 to 4 and the 10 secret
		        // halves fill words 5 to 9; the rest of the block matches 64-bit mode.
		        M[0] = (uint) ((iChallenge[1] << 16) + iChallenge[0]);
		        M[1] = (uint) ((iChallenge[3] << 16) + iChallenge[2]);
		        M[2] = (uint) ((iChallenge[5] << 16) + iChallenge[4]);
		        M[3] = (uint) ((iChallenge[7] << 16) + iChallenge[6]);
		        M[4] = (uint) ((iChallenge[9] << 16) + iChallenge[8]);
		        M[5] = (uint) ((iSecret[1] << 16) + iSecret[0]);
		        M[6] = (uint) ((iSecret[3] << 16) + iSecret[2]);
		        M[7] = (uint) ((iSecret[5] << 16) + iSecret[4]);
		        M[8] = (uint) ((iSecret[7] << 16) + iSecret[6]);
		        M[9] = (uint) ((iSecret[9] << 16) + iSecret[8]);
		        M[10] = (uint) 0xFFFFFFFF;
		        M[11] = (uint) 0xFFFFFFFF;
		        M[12] = (uint) 0x80000000;
		        M[13] = (uint) 0x00000000;
		        M[14] = (uint) 0x00000000;
		        M[15] = (uint) 0x00000180;
	        }
	
	        // The ROMID replaces the two 0xFFFFFFFF words, so the message length and padding stay
	        // the same either way.
	        if (useROMID) {
		        M[10] = (uint) ((iROMID[1] << 16) + iROMID[0]);
		        M[11] = (uint) ((iROMID[3] << 16) + iROMID[2]);
	        }
	
            int i;
	        // Each new schedule word mixes the words 16, 15, 7 and 2 places back. Rotations are
	        // written as paired shifts; for example, rotating right by 7 is (x >> 7) | (x << 25).
	        // Additions on uint wrap modulo 2^32 in the default unchecked context, which SHA-256
	        // relies on.
	        for (i = 16; i <= 63; i++)
	        {
	        	//Extends the 16 32-bit words into 64 32-bit words
            	uint s0 = ((M[i - 15] >> 7) | (M[i - 15] << 25)) ^ ((M[i - 15] >> 18) | (M[i - 15] << 14)) ^ (M[i - 15] >> 3);
            	uint s1 = ((M[i - 2] >> 17) | (M[i - 2] << 15)) ^ ((M[i - 2] >> 19) | (M[i - 2] << 13)) ^ (M[i - 2] >> 10);
            	M[i] = M[i - 16] + s0 + M[i - 7] + s1;
	       	}
	       	
	       	//Hash Initialization
	        uint ta = a;
	        uint tb = b;
	        uint tc = c;  
            uint td = d;
	        uint te = e;
	        uint tf = f;
	        uint tg = g;
	        uint th = h;
	        
	        //Compression function main loop
	        for (i = 0; i <= 63; i++)
	        {
		        // Each round uses one schedule word: S1 and ch work on e, f and g, while S0 and
		        // maj work on a, b and c. The working variables then shift down one place, with t1
		        // added into e and t1 + t2 placed in a.
		        uint S1 = ((te >> 6) | (te << 26)) ^ ((te >> 11) | (te << 21)) ^ ((te >> 25) | (te << 7));
            	uint ch = (te & tf) ^ ((~te) & tg);
	            uint t1 = th + S1 + ch + K[i] + M[i];
	            uint S0 = ((ta >> 2) | (ta << 30)) ^ ((ta >> 13) | (ta << 19)) ^ ((ta >> 22) | (ta << 10));
            	uint maj = (ta & tb) ^ (ta & tc) ^ (tb & tc);
	            uint t2 = S0 + maj;

	            th = tg;
	            tg = tf;
	            tf = te;
	            te = td + t1;
	            td = tc;
	            tc = tb;
	            tb = ta;
	            ta = t1 + t2;        					        
	        }
	        
	        // Adding the initial values back gives the digest of this single block.
	        a = a + ta;
	        b = b + tb;
	        c = c + tc;
	        d = d + td;
	        e = e + te;
	        f = f + tf;
	        g = g + tg;
	        h = h + th;
	        
	        //Sets hash value with new intermediate hash values.
	        iMAC[0] = (int) a & 0xFFFF;
	        iMAC[1] = (int) (a >> 16) & 0xFFFF;
	        iMAC[2] = (int) b & 0xFFFF;
	        iMAC[3] = (int) (b >> 16) & 0xFFFF;
	        iMAC[4] = (int) c & 0xFFFF;
	        iMAC[5] = (int) (c >> 16) & 0xFFFF;
	        iMAC[6] = (int) d & 0xFFFF;
	        iMAC[7] = (int) (d >> 16) & 0xFFFF;
	        iMAC[8] = (int) e & 0xFFFF;
	        iMAC[9] = (int) (e >> 16) & 0xFFFF;
	        iMAC[10] = (int) f & 0xFFFF;
	        iMAC[11] = (int) (f >> 16) & 0xFFFF;
	        iMAC[12] = (int) g & 0xFFFF;
	        iMAC[13] = (int) (g >> 16) & 0xFFFF;
	        iMAC[14] = (int) h & 0xFFFF;
	        iMAC[15] = (int) (h >> 16) & 0xFFFF;
        }
    }
}
