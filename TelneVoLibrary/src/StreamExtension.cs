using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace TelneVo.Library
{
    /// <summary>
    /// Each conversion reads its source from the current position to the end and returns a new
    /// memory stream positioned at its start.
    /// </summary>
    public static class StreamExtension
    {
        private static readonly byte[] CryptSalt = Encoding.ASCII.GetBytes("TelneVo.Library.StreamExtension");

        public static MemoryStream Duplicate(this Stream input)
        {
            var output = new MemoryStream();
            input.CopyTo(output);
            output.Position = 0;
            return output;
        }

        /// <summary>
        /// The next length bytes only; fewer when the stream ends first.
        /// </summary>
        public static MemoryStream Duplicate(this Stream input, int length) => new MemoryStream(input.ReadBytes(length));

        public static MemoryStream Zip(this Stream input)
        {
            var output = new MemoryStream();
            using (var deflate = new DeflateStream(output, CompressionMode.Compress, true)) input.CopyTo(deflate);
            output.Position = 0;
            return output;
        }

        public static MemoryStream Unzip(this Stream input)
        {
            using (var deflate = new DeflateStream(input, CompressionMode.Decompress, true)) return deflate.Duplicate();
        }

        /// <summary>
        /// AES-256-CBC with a key derived from the given text; the random IV leads the output.
        /// </summary>
        public static MemoryStream Encrypt(this Stream input, string key)
        {
            using (var aes = createAes(key))
            {
                aes.GenerateIV();
                var output = new MemoryStream();
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    input.CopyTo(crypto);
                    crypto.FlushFinalBlock();
                    return new MemoryStream(output.ToArray());
                }
            }
        }

        /// <summary>
        /// Throws CryptographicException when the data was not encrypted with this key.
        /// </summary>
        public static MemoryStream Decrypt(this Stream input, string key)
        {
            using (var aes = createAes(key))
            {
                var iv = input.ReadBytes(aes.BlockSize / 8);
                if (iv.Length != aes.BlockSize / 8) throw new CryptographicException("The encrypted data is too short.");
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    var data = input.Duplicate().ToArray();
                    if (data.Length == 0 || data.Length % (aes.BlockSize / 8) != 0) throw new CryptographicException("The encrypted data is not whole blocks.");
                    return new MemoryStream(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }

        public static bool EndOfStream(this Stream stream) => stream.Position >= stream.Length;

        /// <summary>
        /// ASCII characters up to a zero byte, which is read but not returned.
        /// </summary>
        public static string ReadASCIIStringZ(this Stream stream)
        {
            var bytes = new MemoryStream();
            for (int b = stream.ReadByte(); b > 0; b = stream.ReadByte()) bytes.WriteByte((byte)b);
            return Encoding.ASCII.GetString(bytes.ToArray());
        }

        public static void WriteASCIIStringZ(this Stream stream, string text)
        {
            stream.WriteBytes(Encoding.ASCII.GetBytes(text));
            stream.WriteByte(0);
        }

        public static uint ReadUInt32(this Stream stream, bool littleEndian)
        {
            var bytes = stream.ReadBytes(4);
            if (bytes.Length < 4) throw new EndOfStreamException();
            if (!littleEndian) Array.Reverse(bytes);
            return (uint)(bytes[0] | bytes[1] << 8 | bytes[2] << 16 | bytes[3] << 24);
        }

        public static void WriteUInt32(this Stream stream, uint value, bool littleEndian)
        {
            var bytes = new[] { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
            if (!littleEndian) Array.Reverse(bytes);
            stream.WriteBytes(bytes);
        }

        /// <summary>
        /// Up to count bytes; fewer at the end of the stream.
        /// </summary>
        public static byte[] ReadBytes(this Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            for (int n; read < count && (n = stream.Read(buffer, read, count - read)) > 0;) read += n;
            return read == count ? buffer : buffer.Take(read).ToArray();
        }

        public static void WriteBytes(this Stream stream, byte[] bytes) => stream.Write(bytes, 0, bytes.Length);

        /// <summary>
        /// Writes the rest of the stream to a file; an existing file is replaced only with overwrite.
        /// </summary>
        public static void WriteToFile(this Stream stream, string path, bool overwrite)
        {
            using (var file = new FileStream(path, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write)) stream.CopyTo(file);
        }

        private static Aes createAes(string key)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (var derive = new Rfc2898DeriveBytes(key, CryptSalt, 1000)) aes.Key = derive.GetBytes(32);
            return aes;
        }
    }
}
