using System;

namespace TelneVo.Data
{
    /// <summary>
    /// A 16-bit IEEE 754 half-precision number (System.Half is not in .NET Framework 4.8): the
    /// bits are kept as given and shown through float.
    /// </summary>
    public struct Half
    {
        private readonly ushort m_Bits;

        private Half(ushort bits)
        {
            m_Bits = bits;
        }

        public static explicit operator Half(ushort bits)
        {
            return new Half(bits);
        }

        public override string ToString()
        {
            int exponent = (m_Bits >> 10) & 0x1F;
            int mantissa = m_Bits & 0x3FF;
            // Exponent 0 holds zero and the subnormals; exponent 31 holds infinity and NaN.
            float magnitude =
                exponent == 0 ? mantissa * (float)Math.Pow(2, -24) :
                exponent == 31 ? (mantissa == 0 ? float.PositiveInfinity : float.NaN) :
                (1 + mantissa / 1024f) * (float)Math.Pow(2, exponent - 15);
            return ((m_Bits & 0x8000) != 0 ? -magnitude : magnitude).ToString();
        }
    }
}
