/*
 * Builds the 48-byte device records that WriteSO appends after the SDO list. Byte 0 is the node
 * id. Bytes 1-26 hold the UTF-8 name, zero padded. Byte 27 is the master flag. Bytes 28-47 hold
 * sub0 to sub4 of the DeviceIdInfo, big-endian. DeviceInfo reads the same layout back from
 * replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;

namespace COBox.COBox配置程序.业务层
{
    /// <summary>
    /// 向下位机发送SO_XmlWriteExtend时发送此类包装好的设备描述信息
    /// </summary>
    public class FileExInfo_Request
    {
        /// <summary>
        /// 每个ExInfoRequest长为48字节
        /// </summary>
        public const int OneInfoLength = 48;

        public FileExInfo_Request() { }

        /// <summary>
        /// 要发送的ExInfoRequest的总长度
        /// </summary>
        public int ExInfosLen
        {
            get
            {
                // Each record is always 48 bytes, so three devices give 144.
                return ExInfos.Count * OneInfoLength;
            }
        }

        /// <summary>
        /// 设备描述信息字节流
        /// </summary>
        public List<byte[]> ExInfos = new List<byte[]>();

        /// <summary>
        /// 构造设备描述信息，添加到要发送的设备描述信息流中
        /// </summary>
        /// <param name="_deviceName"></param>
        /// <param name="_isMaster"></param>
        /// <param name="_nodeId"></param>
        /// <param name="_dii"></param>
        public void AddDeviceExinfo(string _deviceName, bool _isMaster, byte _nodeId, DeviceIdInfo _dii)
        {
            // A new array starts zeroed, so name bytes past the end of the name are zero padding
            // that DeviceInfo trims.
            byte[] _deviceInfoArray = new byte[FileExInfo_Request.OneInfoLength];
            byte[] _deviceName1 = Encoding.UTF8.GetBytes(_deviceName);

            _deviceInfoArray[0] =_nodeId;//节点号写入设备描述信息
            // Only the first 26 bytes of the encoded name are kept, so a 30-byte name loses its
            // last 4 bytes.
            Array.Copy(_deviceName1, 0, _deviceInfoArray, 1, Math.Min(_deviceName1.Length, 26));
            _deviceInfoArray[27] = (_isMaster == true ? (byte)1 : (byte)0);//是否主站
            //写入设备描述信息
            _deviceInfoArray[28] = (byte)(_dii.sub0 >> 24);
            _deviceInfoArray[29] = (byte)(_dii.sub0 >> 16);
            _deviceInfoArray[30] = (byte)(_dii.sub0 >> 8);
            _deviceInfoArray[31] = (byte)(_dii.sub0);
            _deviceInfoArray[32] = (byte)(_dii.sub1 >> 24);
            _deviceInfoArray[33] = (byte)(_dii.sub1 >> 16);
            _deviceInfoArray[34] = (byte)(_dii.sub1 >> 8);
            _deviceInfoArray[35] = (byte)(_dii.sub1);
            _deviceInfoArray[36] = (byte)(_dii.sub2 >> 24);
            _deviceInfoArray[37] = (byte)(_dii.sub2 >> 16);
            _deviceInfoArray[38] = (byte)(_dii.sub2 >> 8);
            _deviceInfoArray[39] = (byte)(_dii.sub2);
            _deviceInfoArray[40] = (byte)(_dii.sub3 >> 24);
            _deviceInfoArray[41] = (byte)(_dii.sub3 >> 16);
            _deviceInfoArray[42] = (byte)(_dii.sub3 >> 8);
            _deviceInfoArray[43] = (byte)(_dii.sub3);
            _deviceInfoArray[44] = (byte)(_dii.sub4 >> 24);
            _deviceInfoArray[45] = (byte)(_dii.sub4 >> 16);
            _deviceInfoArray[46] = (byte)(_dii.sub4 >> 8);
            _deviceInfoArray[47] = (byte)(_dii.sub4);

            ExInfos.Add(_deviceInfoArray);
        }

        /// <summary>
        /// Records are laid out in the order they were added. The destination needs ExInfosLen
        /// bytes free from StartIndex.
        /// </summary>
        public void CopyToArray(byte[] _dstArray, int StartIndex, int Length)
        {
            foreach (byte[] _srcArray in ExInfos)
            {
                Array.Copy(_srcArray, 0, _dstArray, StartIndex, _srcArray.Length);
                StartIndex += _srcArray.Length;
            }
        }
    }
}
