/*
 * Builds and checks Modbus RTU frames for two functions: WordsReader reads holding registers and
 * WordsWriter writes several registers. Both build requests with ModBusUtility.AppendCRC and tell
 * the caller through CalcNumToReceive how many reply bytes to read. They check the reply with
 * CheckResponse before using it.
 */
using System;
using MelteTor.Common;
using MelteTor.UpdateProgress;

namespace MelteTor.Communication.ModBusComm
{
    /// <summary>
    /// Modbus RTU 帧：站号 功能码 ... CRC16（低字节在前）
    /// </summary>
    internal static class ModBusUtility
    {
        /// <summary>从站站号</summary>
        internal const byte SlaveAddr = 1;

        /// <summary>
        /// 字节数组按内存顺序转为字（不交换高低字节），奇数长度补0
        /// </summary>
        internal static short[] ByteArrayToShortArrayNoChangeOrder(byte[] buffer)
        {
            // Rounds up so an odd final byte gets its own word. BlockCopy keeps host memory order,
            // so on a little-endian host 0x12 0x34 becomes 0x3412 and a trailing 0x56 becomes
            // 0x0056.
            short[] result = new short[(buffer.Length + 1) / 2];
            Buffer.BlockCopy(buffer, 0, result, 0, buffer.Length);
            return result;
        }

        internal static void AppendCRC(byte[] frame)
        {
            byte crc1, crc2;
            // The frame must already end in two placeholder bytes. The CRC covers everything
            // before them, and its low byte is stored first.
            Utility.CRC16(frame, frame.Length - 2, out crc1, out crc2);
            frame[frame.Length - 2] = crc2;
            frame[frame.Length - 1] = crc1;
        }

        internal static bool CheckResponse(byte[] frame, byte function)
        {
            byte crc1, crc2;
            Utility.CRC16(frame, frame.Length - 2, out crc1, out crc2);
            // A Modbus exception reply carries the function code with its high bit set, so it
            // fails this comparison.
            return frame[0] == SlaveAddr && frame[1] == function
                && frame[frame.Length - 2] == crc2 && frame[frame.Length - 1] == crc1;
        }
    }

    /// <summary>
    /// 读保持寄存器（功能码 0x03）
    /// </summary>
    internal static class WordsReader
    {
        private const byte Function = 0x03;

        internal static byte[] Request_Buffer(UInt16 address, UInt16 count)
        {
            // Address 0x0100 with count 2 gives 01 03 01 00 00 02, followed by the two CRC bytes.
            byte[] request = new byte[8] { ModBusUtility.SlaveAddr, Function, (byte)(address >> 8), (byte)address, (byte)(count >> 8), (byte)count, 0, 0 };
            ModBusUtility.AppendCRC(request);
            return request;
        }

        /// <summary>
        /// 应答长度：站号 功能码 字节数 数据 CRC
        /// </summary>
        internal static int CalcNumToReceive(byte[] request)
        {
            // Reads the count back from the request: count 2 gives 5 + 4 = 9 bytes.
            return 5 + 2 * ((request[4] << 8) | request[5]);
        }

        internal static UpdateErr Response_Buffer(byte[] response, short[] result)
        {
            // A bad frame or a wrong byte count is reported as RequestDeviceInfoTimeout; result
            // must hold exactly as many words as were requested.
            if (!ModBusUtility.CheckResponse(response, Function) || response[2] != result.Length * 2)
            {
                return UpdateErr.RequestDeviceInfoTimeout;
            }
            for (int i = 0; i < result.Length; i++)
            {
                // Words arrive high byte first, so data 12 34 gives 0x1234.
                result[i] = (short)((response[3 + 2 * i] << 8) | response[4 + 2 * i]);
            }
            return UpdateErr.Success;
        }
    }

    /// <summary>
    /// 写多个寄存器（功能码 0x10）
    /// </summary>
    internal static class WordsWriter
    {
        private const byte Function = 0x10;
        /// <summary>Modbus RTU 帧最大长度</summary>
        private const int MaxFrameLength = 256;

        internal static byte[] Request_Buffer(UInt16 address, UInt16 count, short[] values)
        {
            // Seven header bytes, two bytes per register and two CRC bytes: count 3 gives 15
            // bytes, with 6 in the byte-count field. values needs at least count entries.
            byte[] request = new byte[9 + 2 * count];
            request[0] = ModBusUtility.SlaveAddr;
            request[1] = Function;
            request[2] = (byte)(address >> 8);
            request[3] = (byte)address;
            request[4] = (byte)(count >> 8);
            request[5] = (byte)count;
            request[6] = (byte)(2 * count);
            for (int i = 0; i < count; i++)
            {
                request[7 + 2 * i] = (byte)(values[i] >> 8);
                request[8 + 2 * i] = (byte)values[i];
            }
            ModBusUtility.AppendCRC(request);
            return request;
        }

        /// <summary>
        /// 应答长度：站号 功能码 地址 个数 CRC
        /// </summary>
        internal static int CalcNumToReceive(byte[] request)
        {
            // The reply echoes slave, function, address and count, plus the CRC, whatever the
            // request size.
            return 8;
        }

        internal static UpdateErr Response_Buffer(byte[] response)
        {
            // Slave, function and CRC are checked; a failed check is reported as WriteFlashFail.
            return ModBusUtility.CheckResponse(response, Function) ? UpdateErr.Success : UpdateErr.WriteFlashFail;
        }

        /// <summary>
        /// 一帧最多写的寄存器数
        /// </summary>
        internal static int CalcFitLength()
        {
            // Integer division gives (256 - 9) / 2 = 123 registers, which keeps the byte-count
            // field at 246, within one byte.
            return (MaxFrameLength - 9) / 2;
        }
    }
}
