/*
 * Parses one 48-byte device record from a larger buffer, starting at a given offset. Byte 0 is the
 * node id. Bytes 1 to 26 hold a UTF-8 name with trailing NUL bytes trimmed. Byte 27 is the master
 * flag. Bytes 28 to 47 are five big-endian 32-bit words, which become a DeviceIdInfo. This is the
 * same layout that FileExInfo_Request.AddDeviceExinfo writes.
 */
using System;
using System.Text;
using 日志操作;
using MultiLanguage;
using COBox.COBox配置程序.数据层;

namespace COBox.COBox配置程序.业务层
{
    /// <summary>
    /// 上位机从下位机接收的设备描述信息
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// 每个DeviceInfo有48个字节
        /// </summary>
        public const int OneInfoLength = 48;

        public DeviceInfo(byte[] _deviceInfoBuf, int _startIndex)
        {
            nodeId = _deviceInfoBuf[_startIndex];
            // Names shorter than 26 bytes are padded with zeros, and TrimEnd removes that padding.
            deviceName = Encoding.UTF8.GetString(_deviceInfoBuf, _startIndex + 1, 26).TrimEnd('\0');
            // Only the value 1 counts as master. Any other byte means slave.
            isMaster = (_deviceInfoBuf[_startIndex + 27] == 1 ? true : false);
            // The word is cast to byte, so only its lowest byte survives. Bytes 00 00 01 04 give
            // 4.
            byte _nullLen = (byte)((_deviceInfoBuf[_startIndex + 28] << 24) + (_deviceInfoBuf[_startIndex + 29] << 16) + (_deviceInfoBuf[_startIndex + 30] << 8) + (_deviceInfoBuf[_startIndex + 31]));
            uint _sub0 = (uint)((_deviceInfoBuf[_startIndex + 32] << 24) + (_deviceInfoBuf[_startIndex + 33] << 16) + (_deviceInfoBuf[_startIndex + 34] << 8) + (_deviceInfoBuf[_startIndex + 35]));
            uint _sub1 = (uint)((_deviceInfoBuf[_startIndex + 36] << 24) + (_deviceInfoBuf[_startIndex + 37] << 16) + (_deviceInfoBuf[_startIndex + 38] << 8) + (_deviceInfoBuf[_startIndex + 39]));
            uint _sub2 = (uint)((_deviceInfoBuf[_startIndex + 40] << 24) + (_deviceInfoBuf[_startIndex + 41] << 16) + (_deviceInfoBuf[_startIndex + 42] << 8) + (_deviceInfoBuf[_startIndex + 43]));
            uint _sub3 = (uint)((_deviceInfoBuf[_startIndex + 44] << 24) + (_deviceInfoBuf[_startIndex + 45] << 16) + (_deviceInfoBuf[_startIndex + 46] << 8) + (_deviceInfoBuf[_startIndex + 47]));

            dii = new DeviceIdInfo(new uint[] { _nullLen, _sub0, _sub1, _sub2, _sub3 });
        }

        DeviceIdInfo dii;
        public DeviceIdInfo Dii
        {
            get { return dii; }
        }

        byte nodeId;
        public byte NodeId
        {
            get { return nodeId; }
        }

        bool isMaster;
        public bool IsMaster
        {
            get { return isMaster; }
        }

        string deviceName;
        public string DeviceName
        {
            get { return deviceName; }
        }
    }
}
