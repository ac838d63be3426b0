// Stand-in for the outside CRC-32 hash class that the tool's firmware and file code calls (no registry serves it).
// It hands the work on to the Crc32.NET package and returns the CRC most significant byte first, as the callers read it.
using System.Security.Cryptography;
using Force.Crc32;

namespace DamienG.Security.Cryptography
{
    public sealed class Crc32 : HashAlgorithm
    {
        private uint crc;

        public Crc32()
        {
            HashSizeValue = 32;
        }

        public override void Initialize()
        {
            crc = 0;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            crc = Crc32Algorithm.Append(crc, array, ibStart, cbSize);
        }

        protected override byte[] HashFinal()
        {
            return new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
        }
    }
}
