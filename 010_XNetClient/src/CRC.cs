/*
 * Computes the Modbus CRC-16 over the first len bytes of a buffer.
 */
namespace XNetClient
{
    public static class CRC
    {
        /// <summary>
        /// Modbus CRC-16 (多项式0xA001, 初值0xFFFF), 计算前len个字节
        /// </summary>
        public static int GetCRC16(byte[] data, int len)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    // Right shifts with the reversed polynomial 0xA001 process each byte least
                    // significant bit first, and the result stays within 0..0xFFFF. len must not
                    // exceed data.Length.
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }
            return crc;
        }
    }
}
