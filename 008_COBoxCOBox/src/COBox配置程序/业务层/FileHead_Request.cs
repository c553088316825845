/*
 * Holds the 10-byte request header. Bytes 0-3 are the SDO count and bytes 4-7 are the device info
 * offset, both big-endian, and bytes 8-9 stay zero. SOType is kept apart from these bytes and is
 * passed to the transport as the stream object id.
 */
using System;

namespace COBox.COBox配置程序.业务层
{
    //配置文件头：
    //sdo_number      4byte       
    //conf_stream_len 4byte
    //offset          2byte  | depth , 1 | searchType , 1
    public class FileHead_Request
    {
        public const int HeadLen = 10;

        public SO_Type SOType;

        private byte[] Head = new byte[FileHead_Request.HeadLen];

        /// <summary>
        /// Use this overload when device records follow the SDO list. The offset goes into bytes
        /// 4-7.
        /// </summary>
        public FileHead_Request(SO_Type _soType, UInt32 _sdoNum, UInt32 _exInfoOffset)
        {
            Array.Clear(Head, 0, Head.Length);
            //_sdo_number
            Head[0] = (byte)(_sdoNum >> 24);
            Head[1] = (byte)(_sdoNum >> 16);
            Head[2] = (byte)(_sdoNum >> 8);
            Head[3] = (byte)_sdoNum;
            //_conf_stream_len 设备描述信息偏移量
            Head[4] = (byte)(_exInfoOffset >> 24);
            Head[5] = (byte)(_exInfoOffset >> 16);
            Head[6] = (byte)(_exInfoOffset >> 8);
            Head[7] = (byte)_exInfoOffset;

            SOType = _soType;
        }

        /// <summary>
        /// Leaves bytes 4-7 at zero, which is how requests without device records are sent.
        /// </summary>
        public FileHead_Request(SO_Type _soType, UInt32 _sdoNum)
        {
            Array.Clear(Head, 0, Head.Length);
            //_sdo_number
            Head[0] = (byte)(_sdoNum >> 24);
            Head[1] = (byte)(_sdoNum >> 16);
            Head[2] = (byte)(_sdoNum >> 8);
            Head[3] = (byte)_sdoNum;

            SOType = _soType;
        }

        public void CopyToArray(byte[] _dstArray, int StartIndex, int Length)
        {
            // Always copies the whole 10-byte header.
            Array.Copy(Head, 0, _dstArray, StartIndex, Head.Length);
        }
    }
}
