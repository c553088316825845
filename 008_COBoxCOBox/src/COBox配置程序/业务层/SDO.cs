/*
 * Decodes one SDO record in the layout that FileContent_Request.AddSDO writes: node, index,
 * subindex, data type, value length, master flag and device type code. The value bytes are copied
 * from offset 30.
 */
using System;

namespace COBox.COBox配置程序.业务层
{
    public class SDO
    {
        public SDO(byte[] _sdoBuf)
        {
            nodeId = _sdoBuf[4];
            index = (UInt16)((_sdoBuf[5] << 8) + _sdoBuf[6]);
            subIndex = _sdoBuf[7];
            dataType = (UInt16)((_sdoBuf[8] << 8) + _sdoBuf[9]);
            valueLength = (uint)((_sdoBuf[10] << 24) + (_sdoBuf[11] << 16) + (_sdoBuf[12] << 8) + (_sdoBuf[13]));
            isMaster = (_sdoBuf[14] == 1 ? true : false);
            deviceTypeCode = (uint)((_sdoBuf[15] << 24) + (_sdoBuf[16] << 16) + (_sdoBuf[17] << 8) + (_sdoBuf[18]));
            // The check runs after the header fields are read, so a buffer shorter than 19 bytes
            // fails on indexing first. A 34-byte buffer accepts a value length of 4 but rejects 5.
            if (_sdoBuf.Length < 30 || valueLength > (uint)(_sdoBuf.Length - 30))
                throw new ArgumentException("SDO value length out of range");
            value = new byte[valueLength];
            // The value is copied into a new array, so it does not share storage with the reply
            // buffer.
            Array.Copy(_sdoBuf, 30, value, 0, valueLength);
        }

        private byte nodeId;
        public byte NodeId
        {
            get { return nodeId; }
        }

        private UInt16 index;
        public UInt16 Index
        {
            get { return index; }
        }

        private byte subIndex;
        public byte SubIndex
        {
            get { return subIndex; }
        }

        private UInt16 dataType;
        public UInt16 DataType
        {
            get { return dataType; }
        }

        private UInt32 valueLength;
        public UInt32 ValueLength
        {
            get { return valueLength; }
        }

        private bool isMaster;
        public bool IsMaster
        {
            get { return isMaster; }
        }

        private UInt32 deviceTypeCode;
        public UInt32 DeviceTypeCode
        {
            get { return deviceTypeCode; }
        }

        private byte[] value;
        public byte[] Value
        {
            get { return value; }
        }
    }
}
