/*
 * Accumulates outgoing SDO records, each kept as its own byte array made of a 30-byte header
 * followed by the value. ContentLen sums their sizes. CopyToArray lays the records end to end into
 * a request buffer. GetConfigSdoList reads the same header fields back into a line of text per
 * record.
 */
using System;
using System.Collections.Generic;

namespace COBox.COBox配置程序.业务层
{
    public class FileContent_Request
    {
        public List<byte[]> Content = new List<byte[]>();
        /// <summary>
        /// Recomputed on every call. Two records with values of 4 and 1 bytes give 34 + 31 = 65.
        /// </summary>
        public int ContentLen
        {
            get
            {
                int _result = 0;
                foreach (byte[] _result1 in Content)
                {
                    _result += _result1.Length;
                }
                return _result;
            }
        }

        public FileContent_Request()
        {
        }

        public void Clear()
        {
            Content.Clear();
        }

        /// <summary>
        /// Header fields are big-endian. Bytes 0-3 hold the total length, 4 the node, 5-6 the
        /// index, 7 the subindex, 8-9 the data type, 10-13 the value length, 14 the master flag and
        /// 15-18 the device type code. Bytes 19-29 stay zero, and the value starts at 30. A 4-byte
        /// value gives a length of 34, or 0x00000022.
        /// </summary>
        public void AddSDO(byte _nodeId, UInt16 _index, byte _subIndex, UInt16 _dataType, uint _len, bool _isMaster, uint _deviceTypeCode, byte[] value)
        {
            uint _length = 30 + _len;//本条sdo长度

            byte[] _servInfo = new byte[_length];
            Array.Clear(_servInfo, 0, _servInfo.Length);
            //write the head(30 bytes)

            //length,4 bytes
            _servInfo[0] = (byte)(_length >> 24);
            _servInfo[1] = (byte)(_length >> 16);
            _servInfo[2] = (byte)(_length >> 8);
            _servInfo[3] = (byte)_length;

            //devNodeId, 1 byte
            _servInfo[4] = _nodeId;//设备号，  1 byte

            //index, 2 bytes
            _servInfo[5] = (byte)(_index >> 8);
            _servInfo[6] = (byte)(_index);

            //subindex, 1 byte
            _servInfo[7] = _subIndex;

            //dataType, 2bytes
            _servInfo[8] = (byte)(_dataType >> 8);
            _servInfo[9] = (byte)(_dataType);

            //dataLength, 4 bytes
            _servInfo[10] = (byte)(_len >> 24);
            _servInfo[11] = (byte)(_len >> 16);
            _servInfo[12] = (byte)(_len >> 8);
            _servInfo[13] = (byte)(_len);

            _servInfo[14]=(byte)(_isMaster==true?1:0);

            _servInfo[15] = (byte)(_deviceTypeCode >> 24);
            _servInfo[16] = (byte)(_deviceTypeCode >> 16);
            _servInfo[17] = (byte)(_deviceTypeCode >> 8);
            _servInfo[18] = (byte)(_deviceTypeCode);

            // Exactly _len bytes are taken from value. Array.Copy throws if value is shorter than
            // that.
            Array.Copy(value, 0, _servInfo, 30, _len);
            Content.Add(_servInfo);
        }

        /// <summary>
        /// Writes every record back to back from StartIndex. The destination needs at least
        /// ContentLen bytes free there.
        /// </summary>
        public void CopyToArray(byte[] _dstArray, int StartIndex, int Length)
        {
            foreach (byte[] _srcArray in Content)
            {
                Array.Copy(_srcArray, 0, _dstArray, StartIndex, _srcArray.Length);
                StartIndex += _srcArray.Length;
            }
        }

        /// <summary>
        /// Produces one line per record: master or slave, node, index, subindex, value byte count,
        /// device type code, then each value byte in hex.
        /// </summary>
        public string GetConfigSdoList()//显示映射表
        {
            string _str = "";

            foreach (byte[] _array in Content)
            {
                uint _len = (uint)((_array[0] << 24) + (_array[1] << 16) + (_array[2] << 8) + (_array[3]));//总长度
                byte _nodeId = _array[4];
                UInt16 _index = (UInt16)((_array[5] << 8) + (_array[6]));
                byte _subindex = _array[7];
                UInt16 _dataType = (UInt16)((_array[8] << 8) + (_array[9]));
                uint _valueLen = (uint)((_array[10] << 24) + (_array[11] << 16) + (_array[12] << 8) + (_array[13]));
                bool _isMaster = (_array[14] == 1 ? true : false);
                uint _devTypeCode = (uint)((_array[15] << 24) + (_array[16] << 16) + (_array[17] << 8) + (_array[18]));

                _str += _isMaster == true ? "主站 ," : "从站 ,";
                _str += "站号:0x" + _nodeId.ToString("x2") + " ,";
                _str += "索引:0x" + _index.ToString("x4") + " ,";
                _str += "子索引:0x" + _subindex.ToString("x2") + " ,";
                _str += "字节数:" + _valueLen.ToString() + " ,";
                // The x4 format prints at least four hex digits, so larger 32-bit codes show more.
                _str += "设备类型码:0x" + _devTypeCode.ToString("x4") + " ,";
                _str += "值:";
                for (int i = 0; i < _valueLen; i++)
                {
                    _str += "0x" + _array[30 + i].ToString("x2") + " ";
                }
                _str += "\r\n";
            }
            return _str;
        }
    }
}
