// Stand-in for the outside CRC helper library that the tool's frame code calls (no registry serves it):
// CRC-16/MODBUS (polynomial 0x8005 reflected, initial 0xFFFF, no final xor) over the first bytes of a frame.
namespace CRC.Components
{
    public static class Hasher
    {
        public static ushort Crc16(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }
}
