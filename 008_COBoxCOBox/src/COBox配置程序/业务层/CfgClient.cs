/*
 * Sends configuration requests to the device and turns its replies into parsed acknowledgements. A
 * request buffer is the 10-byte FileHead_Request followed by the SDO records of a
 * FileContent_Request. WriteSO also appends 48-byte device records. The buffer is written through
 * XNet_Comm as a stream object on channel 1, with the SO type as the object id. SendRequest and
 * ReadSO then read the stream object of the same SO type, check a 16-bit code and build a
 * FileContent_Ack. SendSdo and ReadSdo wrap a single SDO and go through the shared Comm_CO
 * instance.
 */
using System;
using System.Text;
using 日志操作;
using MultiLanguage;
using static COBox.COBox配置程序.UI层.COBoxCfg;

namespace COBox.COBox配置程序.业务层
{
    public class CfgClient
    {
        #region 读写SO和SDO
        /// <summary>
        /// Sends first and reads afterwards, so the read for the same SO type picks up the reply to
        /// this request.
        /// </summary>
        public FileContent_Ack SendRequest(FileHead_Request _head, FileContent_Request _content)
        {
            byte[] _conformBuf = new byte[32];
            byte[] _ctrlWordBuf = new byte[1];

            // The buffer has room for exactly the header and all SDO records. For example, one SDO
            // with a 4-byte value is 34 bytes, so the request is 10 + 34 = 44 bytes.
            byte[] ContentRequest = new byte[FileHead_Request.HeadLen + _content.ContentLen];
            _head.CopyToArray(ContentRequest, 0, FileHead_Request.HeadLen);
            _content.CopyToArray(ContentRequest, FileHead_Request.HeadLen, _content.ContentLen);

            COBox.Instance.XNet_Comm.WriteStreamObject(1, (uint)_head.SOType, _conformBuf, _ctrlWordBuf, ContentRequest, "");//sdo

            byte[] _confirmBuf = new byte[32];

            byte[] ContentAck = COBox.Instance.XNet_Comm.ReadStreamObject(1, (uint)_head.SOType, ref _confirmBuf);
            UInt16 _ErrCode;
            // The code is taken big-endian from ack bytes 4 and 5. Bytes 0x01, 0x02 give 0x0102,
            // and the message then reads "Error 102".
            _ErrCode = (UInt16)((ContentAck[4] << 8) + (ContentAck[5]));
            switch (_ErrCode)
            {
                // Only code zero is parsed into a FileContent_Ack. Every other code throws, so
                // callers never see a partial ack.
                case 0x0000:
                    FileContent_Ack _fc = new FileContent_Ack(ContentAck);
                    return _fc;
                default:
                    throw new Exception(Language.GetString("COBox:错误" + _ErrCode.ToString("x"), "COBox: Error " + _ErrCode.ToString("x")));
            }
        }

        /// <summary>
        /// The layout is header, then SDO list, then device records at offset 10 + ContentLen.
        /// Nothing is read back here, so any reply is left for a later read of the same SO type.
        /// </summary>
        public void WriteSO(FileHead_Request _head, FileContent_Request _content, FileExInfo_Request _exInfo)
        {
            byte[] _conformBuf = new byte[32];
            byte[] _ctrlWordBuf = new byte[1];
            int LenBuf = FileHead_Request.HeadLen + _content.ContentLen + _exInfo.ExInfosLen;//命令头长度 + SDO请求列表长度 + 设备描述信息长度
            byte[] ContentRequest = new byte[LenBuf];
            _head.CopyToArray(ContentRequest, 0, FileHead_Request.HeadLen);
            _content.CopyToArray(ContentRequest, FileHead_Request.HeadLen, _content.ContentLen);
            _exInfo.CopyToArray(ContentRequest, FileHead_Request.HeadLen + _content.ContentLen, _exInfo.ExInfosLen);
            COBox.Instance.XNet_Comm.WriteStreamObject(1, (uint)_head.SOType, _conformBuf, _ctrlWordBuf, ContentRequest, "");//sdo
        }

        /// <summary>
        /// Sends nothing itself and only reads the stream object for the SO type in _head. _content
        /// is not used to build anything.
        /// </summary>
        public FileContent_Ack ReadSO(FileHead_Request _head, FileContent_Request _content)
        {
            byte[] _confirmBuf = new byte[32];

            byte[] ContentAck = COBox.Instance.XNet_Comm.ReadStreamObject(1, (uint)_head.SOType, ref _confirmBuf);
            UInt16 _ErrCode;
            _ErrCode = (UInt16)((ContentAck[4] << 8) + (ContentAck[5]));
            switch (_ErrCode)
            {
                case 0x0000:
                    FileContent_Ack _fc = new FileContent_Ack(ContentAck);
                    return _fc;
                default:
                    // The x4 format pads the code to four hex digits, so 0x1 is shown as 0x0001.
                    throw new Exception(Language.GetString("失败，设备错误码：0x" + _ErrCode.ToString("x4"), "Failed ,Device err code：0x" + _ErrCode.ToString("x4")));
            }
        }

        /// <summary>
        /// Builds a one-record SO_SdoWrite request. The header count of 1 must match the single
        /// AddSDO call.
        /// </summary>
        public FileContent_Ack SendSdo(byte _nodeId, UInt16 _index, byte _subIndex, UInt16 _dataType, uint _len, bool _isMaster, uint _deviceTypeCode, byte[] value)
        {
            FileHead_Request _fileHead = new FileHead_Request(SO_Type.SO_SdoWrite, 1);//写1条sdo
            FileContent_Request _fileContent = new FileContent_Request();
            _fileContent.AddSDO(_nodeId, _index, _subIndex, _dataType, _len, _isMaster, _deviceTypeCode, value);
            // Goes through COBoxMainInstance.COProfessions.Comm_CO rather than this instance, so
            // errors surface as that SendRequest's exceptions.
            FileContent_Ack _fileAck = COBoxMainInstance.COProfessions.Comm_CO.SendRequest(_fileHead, _fileContent);
            return _fileAck;
        }

        public FileContent_Ack ReadSdo(byte _nodeId, UInt16 _index, byte _subIndex, UInt16 _dataType, uint _len, bool _isMaster, uint _deviceTypeCode, byte[] value)
        {
            FileHead_Request _fileHead = new FileHead_Request(SO_Type.SO_SdoRead, 1);//读1条sdo
            FileContent_Request _fileContent = new FileContent_Request();
            // AddSDO copies _len bytes out of value, so value must be at least _len bytes long
            // even for a read.
            _fileContent.AddSDO(_nodeId, _index, _subIndex, _dataType, _len, _isMaster, _deviceTypeCode, value);
            FileContent_Ack _fileAck = COBoxMainInstance.COProfessions.Comm_CO.SendRequest(_fileHead, _fileContent);
            return _fileAck;
        }
        #endregion
    }
}
