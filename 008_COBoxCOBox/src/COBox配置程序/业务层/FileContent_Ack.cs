using System;
using System.Collections.Generic;

namespace COBox.COBox配置程序.业务层
{
    /// <summary>
    /// Decodes a device reply. Bytes 0 to 3 give the SDO count and bytes 4 to 7 give a stream
    /// length. From offset 10 come that many length-prefixed SDO records. If the stream length is
    /// non-zero, 48-byte device records follow the SDO records.
    /// </summary>
    public class FileContent_Ack
    {
        public List<SDO> Content = new List<SDO>();
        public List<DeviceInfo> devInfos = new List<DeviceInfo>();
        public FileContent_Ack(byte[] _ackBuf)
        {
            Content.Clear();
            //num of SDO
            uint _sdoNum = (uint)((_ackBuf[0] << 24) + (_ackBuf[1] << 16) + (_ackBuf[2] << 8) + (_ackBuf[3]));
            //length of array
            uint _confStreamLen = (uint)((_ackBuf[4] << 24) + (_ackBuf[5] << 16) + (_ackBuf[6] << 8) + (_ackBuf[7]));

            // The device record count is whatever lies beyond the stream length, divided by 48.
            // For a 154-byte buffer with stream length 58, that is (154 - 58) / 48 = 2.
            int _deviceInfosNum = (_ackBuf.Length - (int)_confStreamLen) / DeviceInfo.OneInfoLength;

            int _strSearchIndex = 10;
            //获取多条sdo
            for (UInt32 i = 0; i < _sdoNum; i++)
            {
                int _sdoLength = 0;
                _sdoLength = (_ackBuf[_strSearchIndex] << 24) + (_ackBuf[1 + _strSearchIndex] << 16) + (_ackBuf[2 + _strSearchIndex] << 8) + (_ackBuf[3 + _strSearchIndex]);
                // Rejects a zero or negative length, or one that runs past the buffer. Without
                // this check, a bad prefix could stall the index or overrun the copy.
                if (_sdoLength <= 0 || _sdoLength > _ackBuf.Length - _strSearchIndex)
                    throw new ArgumentException("SDO length out of range");
                byte[] _sdo = new byte[_sdoLength];//分组数组
                Array.Copy(_ackBuf, _strSearchIndex, _sdo, 0, _sdoLength);
                SDO _sdoLCFA = new SDO(_sdo);
                Content.Add(_sdoLCFA);
                _strSearchIndex = _strSearchIndex + _sdoLength;//移动索引，指向下一条SDO
            }
            //获取多条设备信息
            if (_confStreamLen != 0)
            {
                //获取多条设备描述信息
                for (int i = 0; i < _deviceInfosNum; i++)
                {
                    // Device records begin exactly where the last SDO record ended.
                    DeviceInfo _deviceInfo = new DeviceInfo(_ackBuf, _strSearchIndex);
                    devInfos.Add(_deviceInfo);
                    _strSearchIndex += DeviceInfo.OneInfoLength;//移动索引，指向下一条boardinfo
                }
            }
        }
    }
}
