/*
 * Builds a CRC-16 step by step. The caller resets a ushort, then feeds it bytes, 32-bit values or
 * arrays by ref, and finally reads the result.
 */
namespace MelteTor.Common
{
    /// <summary>
    /// 伺服Bootloader命令的CRC：CRC-16/CCITT（多项式0x1021，初值0），多字节数据高字节在前
    /// </summary>
    internal static class ServoCRC
    {
        internal static void CRC_ResetCRC(ref ushort crc)
        {
            crc = 0;
        }

        internal static void CRC_AddByte(ref ushort crc, byte value)
        {
            // Bits are processed high bit first: shift left, and apply 0x1021 when the top bit
            // falls out.
            crc ^= (ushort)(value << 8);
            for (int i = 0; i < 8; i++)
            {
                crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
        }

        internal static void CRC_AddLong(ref ushort crc, uint value)
        {
            // Feeds the value high byte first, so 0x12345678 goes in as 12 34 56 78.
            for (int shift = 24; shift >= 0; shift -= 8)
            {
                CRC_AddByte(ref crc, (byte)(value >> shift));
            }
        }

        internal static void CRC_AddByteArray(ref ushort crc, byte[] buffer, int len)
        {
            for (int i = 0; i < len; i++)
            {
                CRC_AddByte(ref crc, buffer[i]);
            }
        }
    }
}
