/*
 * Configures a CANopen master and its slaves through four caller-supplied delegates that read and
 * write device files and PLC registers. Download turns each channel into SDO frames, collected in
 * _exInfoList, plus 48-byte device descriptions, collected in ExInfos. It packs them behind a
 * 10-byte header, writes the file and polls object 7003h until progress reaches 100. Upload reads
 * that file for each station, cross-checks header, frames and descriptions, then rebuilds channels
 * by passing each frame to the master or slave readers. Single SDO reads and writes, scans and
 * start/stop share SendRequest, whose object numbers depend on _devType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using CanFrames;

namespace CanControlAPI
{
    public class CC_ControlAPIFunc
    {
        /// <summary>
        /// Two numbering schemes. CO_SO_* (1 to 5) are used when _devType is XnetToolConfig.
        /// USER_CANOPEN_* (0x2A to 0x2F) are used for every other device type, and their answers
        /// are read back from USER_CANOPEN_RES_FILE.
        /// </summary>
        public enum SO_Type
        {
            CO_SO_Cfg = 1,
            CO_SO_Start,
            CO_SO_Stop,
            CO_SO_SdoRead,
            CO_SO_SdoWrite,
            /// <summary>
            /// Explicit start value; the following members continue at 0x2B, 0x2C, 0x2D and 0x2E,
            /// ending with 0x2F for the result file.
            /// </summary>
            USER_CANOPEN_CO_DOWNLOAD_FILE = 0x2A,
            USER_CANOPEN_CO_START_FILE,
            USER_CANOPEN_STOP_FILE,
            USER_CANOPEN_SDOREAD_FILE,
            USER_CANOPEN_SDOWRITE_FILE,
            USER_CANOPEN_RES_FILE
        }
        
        /// <summary>
        /// Also the offset of the first SDO frame in a request; in answers, ParseResult reads the
        /// error code from bytes 4 and 5 of this header.
        /// </summary>
        private const int RequestHeadLength = 10; //请求头: SDO帧数(4) 设备描述信息偏移(4) 保留(2), 同 COBox 的 FileHead_Request
        /// <summary>
        /// Fields sit at byte offsets 0, 4, 5, 7, 8, 10, 14, 15, 19, 20, 24 and 28, which
        /// BuildSdoFrame, SendSdoRequest and ParseFrame address directly; the value follows at byte
        /// 30.
        /// </summary>
        private const int FrameHeadLength = 30; //SDO帧头: 长度(4) 节点号(1) 索引(2) 子索引(1) 数据类型(2) 数据长度(4) 主站(1) 设备类型码(4) 读(1) 超时(4) PLC地址(4) 保留(2)
        /// <summary>
        /// Offsets used by AddEdsFrames and ParseDevice: node 0, name 1 to 26, master flag 27, and
        /// the 1018h entries as big-endian words at 28, 32, 36, 40 and 44.
        /// </summary>
        private const int ExInfoLength = 48; //设备描述信息: 节点号(1) 名称(26) 主站(1) 1018h子索引0~4(20), 同 COBox 的 FileExInfo_Request
        private const int CanRegCount = 8; //每条CAN线的PLC寄存器: CAN类型, 地址, 波特率, 缓存深度, NMT节点号, NMT命令

        /// <summary>
        /// Set by CC_InitVersion; XnetToolConfig switches SendRequest, upload and download from the
        /// file numbers to the CO_SO_* numbers.
        /// </summary>
        private DeviceType _devType = DeviceType.DEV_TYPE_USBCANOE_CFGFILE; //设备类型
        
        /// <summary>
        /// These delegates are called without null checks (only the scan callback is checked), so
        /// they must be assigned before any request, download or upload.
        /// </summary>
        public CC_CANCommuPortReadFile CC_ReadFile; // CAN设备文件读
        public CC_CANCommuPortWriteFile CC_WriteFile; // CAN设备文件写
        public CC_CANCommuPortReadPLCReg CC_ReadPLCReg; // CAN设备PLC寄存器读
        public CC_CANCommuPortWritePLCReg CC_WritePLCReg; // CAN设备PLC寄存器写
        public CC_CanOpenMasterScanShowCallBack CC_CanOpenMasterScanShowDelegate; // CanOpenMaster扫描回调函数
        
        /// <summary>
        /// SDO frames of the channel being downloaded; the download creates a new list for each
        /// channel, so the Add* builders throw while this is still null.
        /// </summary>
        private List<byte[]> _exInfoList;
        
        /// <summary>
        /// 48-byte device descriptions of the same channel, master first; PackData appends them
        /// after the frames, and the list is replaced for each downloaded channel.
        /// </summary>
        public List<byte[]> ExInfos;
        
        /// <summary>
        /// Blocks the calling thread; used between progress polls in the download.
        /// </summary>
        private static void Prepare(int value)
        {
            Thread.Sleep(value); //等待设备准备好应答
        }
        
        /// <summary>
        /// Returns as many low bytes of value as the type needs, in little-endian order: UNSIGNED16
        /// 0x1234 gives {0x34, 0x12}. Types without a fixed size of 1, 2 or 4 bytes, strings for
        /// example, give null and size 0, which SendSdoRequest turns into a null answer.
        /// </summary>
        private static byte[] EncodeValue(DataType dataType, uint value, out uint size)
        {
            size = default(uint);
            int typeSize = GetTypeSize((ushort)dataType);
            if (typeSize <= 0)
                return null;
            size = (uint)typeSize;
            byte[] data = new byte[size];
            for (int i = 0; i < data.Length; i++)
                data[i] = (byte)(value >> (i * 8)); //低字节在前
            return data;
        }
        
        /// <summary>
        /// Builds a one-frame request: a header with count 1 and description offset 0, then a frame
        /// whose value bytes are copied from data, which must hold at least dataSize bytes. A
        /// 4-byte value yields 10 + 30 + 4 = 44 bytes.
        /// </summary>
        private byte[] BuildSdoRequest(byte nodeId, ushort objectIndex, byte subIndex, ushort dataSize, uint timeout, bool isRead, uint offset, byte[] data)
        {
            //请求头(1条SDO) + SDO帧
            byte[] frame = BuildSdoFrame(nodeId, objectIndex, subIndex, dataSize, isRead, offset, 0);
            // The timeout goes into frame bytes 20 to 23, which BuildSdoFrame leaves zero.
            WriteUInt32(frame, 20, timeout);
            Array.Copy(data, 0, frame, FrameHeadLength, dataSize);
            byte[] request = new byte[RequestHeadLength + frame.Length];
            WriteUInt32(request, 0, 1);
            Array.Copy(frame, 0, request, RequestHeadLength, frame.Length);
            return request;
        }
        
        /// <summary>
        /// Call this before any request when the device is not of the default configuration-file
        /// type, because _devType selects the object numbers used everywhere.
        /// </summary>
        public void CC_InitVersion(DeviceType type)
        {
            _devType = type;
        }
        
        /// <summary>
        /// Sends a bare header with zero frames. Returns true only if an answer arrives with error
        /// code 0, so a failed write or read also gives false.
        /// </summary>
        public bool CC_CanOpenMasterStartSystem(CanBusStation Station)
        {
            return ParseResult(SendRequest(Station, SO_Type.CO_SO_Start, SO_Type.USER_CANOPEN_CO_START_FILE, new byte[RequestHeadLength])) == 0;
        }
        
        public bool CC_CanOpenMasterStopSystem(CanBusStation Station)
        {
            return ParseResult(SendRequest(Station, SO_Type.CO_SO_Stop, SO_Type.USER_CANOPEN_STOP_FILE, new byte[RequestHeadLength])) == 0;
        }
        
        /// <summary>
        /// Polls node IDs 1 to 127 one by one with blocking SDO reads of 1018h, up to five reads
        /// per responding node, and reports progress after each node: node 1 gives 0, node 64 gives
        /// 50, node 127 gives 100. The callback is stored in the public field and stays set after
        /// the scan.
        /// </summary>
        public List<DeviceInfo> CC_CanOpenMasterScanDevice(CanBusStation Station, CC_CanOpenMasterScanShowCallBack ScanProgressDelegatee)
        {
            CC_CanOpenMasterScanShowDelegate = ScanProgressDelegatee;
            List<DeviceInfo> devices = new List<DeviceInfo>();
            for (byte nodeId = 1; nodeId <= 127; nodeId++)
            {
                //读1018h:0, 有应答的节点再读1018h:1~4
                CC_SDOInfo sdo = new CC_SDOInfo { _Station = Station, _NodeId = nodeId, _Index = 0x1018, _SubIndex = 0, DataType = (ushort)DataType.UNSIGNED8 };
                // A node counts as present when sub-index 0 answers with code 0; the value read is
                // its number of identity entries.
                if (CC_CanOpenMasterSDOR(ref sdo) == 0)
                {
                    uint[] identity = new uint[5];
                    identity[0] = sdo.value;
                    sdo.DataType = (ushort)DataType.UNSIGNED32;
                    // At most sub-indices 1 to 4 are read even if the node reports more, so
                    // identity cannot overflow. An entry count of 2 reads only vendor ID and
                    // product code and leaves the rest 0.
                    for (byte subIndex = 1; subIndex <= Math.Min(identity[0], 4u); subIndex++)
                    {
                        sdo._SubIndex = subIndex;
                        // A failed sub-index read leaves that entry 0 and does not drop the
                        // device.
                        if (CC_CanOpenMasterSDOR(ref sdo) == 0)
                            identity[subIndex] = sdo.value;
                    }
                    devices.Add(new DeviceInfo { numberofEntries = identity[0], VendorID = identity[1], ProductCode = identity[2], RevisionNumber = identity[3], SerialNumber = identity[4], NodeId = nodeId });
                }
                if (CC_CanOpenMasterScanShowDelegate != null)
                    CC_CanOpenMasterScanShowDelegate(nodeId * 100 / 127);
            }
            return devices;
        }
        
        /// <summary>
        /// Encodes SDOWParam.value to the size of its data type and writes it. Returns 0 on
        /// success, otherwise the device error code, or 0xFFFFFFFF if the type has no fixed size or
        /// no answer came.
        /// </summary>
        public uint CC_CanOpenMasterSDOW(CC_SDOInfo SDOWParam)
        {
            byte[] answer = SendSdoRequest(SDOWParam, SDOWParam.value, false);
            SDOWParam.ResultCode = ParseResult(answer);
            return SDOWParam.ResultCode;
        }
        
        /// <summary>
        /// Sends a placeholder value 0 of the requested size and takes the result from the first
        /// SDO frame in the answer, which starts right after the 10-byte header.
        /// </summary>
        public uint CC_CanOpenMasterSDOR(ref CC_SDOInfo SDORpara)
        {
            byte[] answer = SendSdoRequest(SDORpara, 0, true);
            SDORpara.ResultCode = ParseResult(answer);
            SdoFrame frame;
            uint nextOffset;
            // A success code without a parsable frame is downgraded to 0xFFFFFFFF, the same code
            // as no answer, and value is left unchanged.
            if (SDORpara.ResultCode == 0 && ParseFrame(answer, RequestHeadLength, out frame, out nextOffset))
                SDORpara.value = frame.Value; //应答中的第1条SDO
            else if (SDORpara.ResultCode == 0)
                SDORpara.ResultCode = ParseResult(null);
            return SDORpara.ResultCode;
        }

        /// <summary>
        /// 发送一条SDO读/写请求（带主站标志与设备类型码），返回应答；数据类型不支持时返回null
        /// </summary>
        private byte[] SendSdoRequest(CC_SDOInfo sdo, uint value, bool isRead)
        {
            uint size;
            // The type is checked before anything is sent, so unsupported types never reach the
            // device.
            byte[] data = EncodeValue((DataType)sdo.DataType, value, out size);
            // Timeout and PLC offset are 0 for single requests.
            byte[] request = data == null ? null : BuildSdoRequest(sdo._NodeId, sdo._Index, sdo._SubIndex, (ushort)size, 0, isRead, 0, data);
            if (request == null)
                return null;
            // The master flag and device type code are patched into the built frame at its bytes
            // 14 and 15 to 18, shifted by the header length.
            request[RequestHeadLength + 14] = (byte)(sdo.isMaster ? 1 : 0);
            WriteUInt32(request, RequestHeadLength + 15, sdo.DeviceTypeCode); //非0时由网关核对设备类型
            return isRead ? SendRequest(sdo._Station, SO_Type.CO_SO_SdoRead, SO_Type.USER_CANOPEN_SDOREAD_FILE, request)
                          : SendRequest(sdo._Station, SO_Type.CO_SO_SdoWrite, SO_Type.USER_CANOPEN_SDOWRITE_FILE, request);
        }
        
        /// <summary>
        /// Decodes bytes 4 and 5 of the answer as a big-endian 16-bit code, so bytes 0x00 and 0x12
        /// give 0x12. A missing answer, or one shorter than the header, gives 0xFFFFFFFF, which no
        /// 16-bit code can equal.
        /// </summary>
        private uint ParseResult(byte[] data)
        {
            if (data == null || data.Length < RequestHeadLength)
                return 0xFFFFFFFFu; //无应答
            return (uint)((data[4] << 8) + data[5]); //设备错误码, 0为成功
        }
        
        /// <summary>
        /// offset is the channel number minus 1, so channel 1 uses 7010h and channel 4 uses 7013h,
        /// the range ReadMasterMapping accepts on upload. These frames carry the master's node ID,
        /// not 0.
        /// </summary>
        private void AddAddrMapFrames(MasterAddrMapInfo mapInfo, byte nodeId, uint offset)
        {
            //主站PLC地址映射: 对象 7010h+offset 子索引0~2 = RxPDO、TxPDO、通讯信息在PLC中的起始地址
            ushort objectIndex = (ushort)(0x7010 + offset);
            _exInfoList.Add(BuildSdoFrame(nodeId, objectIndex, 0, 4, false, 0, mapInfo.RxPDO_PLC_Map_Start_Offset));
            _exInfoList.Add(BuildSdoFrame(nodeId, objectIndex, 1, 4, false, 0, mapInfo.TxPDO_PLC_Map_Start_Offset));
            _exInfoList.Add(BuildSdoFrame(nodeId, objectIndex, 2, 4, false, 0, mapInfo.CommuInfo_PLC_Map_Start_Offset));
        }
        
        /// <summary>
        /// Adds two node-0 entries for the master and three frames for the slave. subIndex is the
        /// slave's position plus 1, and value is the time the master waits for the heartbeat.
        /// </summary>
        private void AddProtectFrames(ProtectInfo protectInfo, byte nodeId, uint offset, byte subIndex, uint value)
        {
            bool nodeGuard = protectInfo.Mode == SysInfoSet.NodeGuard;
            bool heartbeat = protectInfo.Mode == SysInfoSet.Heartbeat;
            //主站: 节点保护表 7001h 与心跳表 7002h 的第 subIndex 项 = [节点号, 生命系数, 时间低字节, 时间高字节], 心跳表的时间为 value(主站等候心跳的时间)
            AddFrame(0x7001, subIndex, nodeGuard ? nodeId | (uint)protectInfo.LifeTimeFactor << 8 | protectInfo.GuardTime << 16 : nodeId);
            // In heartbeat mode, node 5 with a waiting time of 300 gives 5 | 300 << 16 =
            // 0x012C0005.
            AddFrame(0x7002, subIndex, heartbeat ? nodeId | value << 16 : nodeId);
            //从站: 保护时间 100Ch, 生命系数 100Dh, 心跳生产时间 1017h; 帧带通讯超时, offset 为该从站通讯状态在PLC中的地址
            byte[][] frames =
            {
                BuildSdoFrame(nodeId, 0x100C, 0, 2, false, offset, nodeGuard ? protectInfo.GuardTime : 0),
                BuildSdoFrame(nodeId, 0x100D, 0, 1, false, offset, nodeGuard ? protectInfo.LifeTimeFactor : 0u),
                BuildSdoFrame(nodeId, 0x1017, 0, 2, false, offset, heartbeat ? protectInfo.HeartbeatTime : 0u)
            };
            // The objects of the unused mode are written as 0. Each frame gets the protection
            // timeout at bytes 20 to 23, which ReadSlaveSetting reads back.
            foreach (byte[] frame in frames)
            {
                WriteUInt32(frame, 20, protectInfo.TimeOut);
                _exInfoList.Add(frame);
            }
        }
        
        /// <summary>
        /// Writes a 4-byte value to a master object; on upload, ReadMasterSetting and
        /// ReadMasterProtection recognise these frames by node ID 0.
        /// </summary>
        private void AddFrame(uint objectIndex, byte subIndex, uint value)
        {
            _exInfoList.Add(BuildSdoFrame(0, (ushort)objectIndex, subIndex, 4, false, 0, value)); //节点号0: 主站自身
        }
        
        /// <summary>
        /// Byte width of the fixed-size CANopen types. Every other type gives -1, which makes
        /// EncodeValue return null and AddPdoFrames fail.
        /// </summary>
        private static int GetTypeSize(ushort dataType)
        {
            switch ((DataType)dataType)
            {
                case DataType.BOOLEAN:
                case DataType.INTEGER8:
                case DataType.UNSIGNED8:
                    return 1;
                case DataType.INTEGER16:
                case DataType.UNSIGNED16:
                    return 2;
                case DataType.INTEGER32:
                case DataType.UNSIGNED32:
                case DataType.REAL32:
                    return 4;
                default:
                    return -1;
            }
        }
        
        /// <summary>
        /// Uses UTF-16 little-endian for UNICODE_STRING and ASCII for every other type, where
        /// characters outside ASCII become '?'.
        /// </summary>
        private static byte[] EncodeString(ushort dataType, string text)
        {
            return dataType == (ushort)DataType.UNICODE_STRING ? Encoding.Unicode.GetBytes(text) : Encoding.ASCII.GetBytes(text);
        }
        
        /// <summary>
        /// The frame length is 30 plus dataSize, e.g. 34 for a 4-byte write. Only byte 9 of the
        /// type field is set, derived from dataSize: 1 gives UNSIGNED8, 2 gives UNSIGNED16 and
        /// anything else UNSIGNED32. The master flag, device type code and timeout stay zero unless
        /// the caller patches them, and at most 4 value bytes are written.
        /// </summary>
        private byte[] BuildSdoFrame(byte nodeId, ushort objectIndex, byte subIndex, ushort dataSize, bool isRead, uint offset, uint value)
        {
            //同 COBox 的 FileContent_Request.AddSDO: 帧头高字节在前, 值低字节在前
            byte[] frame = new byte[FrameHeadLength + dataSize];
            WriteUInt32(frame, 0, (uint)frame.Length);
            frame[4] = nodeId;
            frame[5] = (byte)(objectIndex >> 8);
            frame[6] = (byte)objectIndex;
            frame[7] = subIndex;
            frame[9] = (byte)(dataSize == 1 ? DataType.UNSIGNED8 : dataSize == 2 ? DataType.UNSIGNED16 : DataType.UNSIGNED32);
            WriteUInt32(frame, 10, dataSize);
            frame[19] = (byte)(isRead ? 1 : 0);
            WriteUInt32(frame, 24, offset);
            for (int i = 0; i < dataSize && i < 4; i++)
                frame[FrameHeadLength + i] = (byte)(value >> (i * 8));
            return frame;
        }
        
        /// <summary>
        /// Number of frames built so far. PackData writes it as the header's frame count, so it
        /// must match the data passed there.
        /// </summary>
        private int FrameCount
        {
            get
            {
                return _exInfoList.Count;
            }
        }
        
        /// <summary>
        /// Adds one description to ExInfos and one SDO read of 1000h, whose value is the expected
        /// device type code; ParseDevice and ReadMasterEds or ReadSlaveEds read them back.
        /// </summary>
        private void AddEdsFrames(EdsDevInfo devInfo, byte nodeId, bool isMaster)
        {
            //设备描述信息: 节点号, 名称, 是否主站, 1018h 子索引0~4
            byte[] exInfo = new byte[ExInfoLength];
            // The name is "Master " or "Slave " plus the node ID in ASCII, e.g. "Slave 12". It is
            // cut at 26 bytes, the rest stays zero, and upload does not read it.
            byte[] name = EncodeString((ushort)DataType.VISIBLE_STRING, (isMaster ? "Master " : "Slave ") + nodeId);
            exInfo[0] = nodeId;
            Array.Copy(name, 0, exInfo, 1, Math.Min(name.Length, 26));
            exInfo[27] = (byte)(isMaster ? 1 : 0);
            WriteUInt32(exInfo, 28, devInfo.NumberofEntries);
            WriteUInt32(exInfo, 32, devInfo.VendorID);
            WriteUInt32(exInfo, 36, devInfo.ProductCode);
            WriteUInt32(exInfo, 40, devInfo.RevisionNumber);
            WriteUInt32(exInfo, 44, devInfo.SerialNumber);
            ExInfos.Add(exInfo);
            //启动时读设备类型 1000h 核对
            _exInfoList.Add(BuildSdoFrame(nodeId, 0x1000, 0, 4, true, 0, devInfo.DeviceTypeCode));
        }
        
        /// <summary>
        /// Builds every PDO of one direction for a node. Returns false at the first mapped object
        /// without a fixed size, leaving the frames already added in _exInfoList. Null commParas
        /// adds nothing, and a missing map gives a PDO with zero objects.
        /// </summary>
        private bool AddPdoFrames(byte nodeId, bool isTx, uint offset, List<PdoMapPara> mapParas, List<PdoCommPara> commParas)
        {
            //isTx: 发送PDO(通讯参数 1800h~, 映射参数 1A00h~), 否则接收PDO(1400h~, 1600h~); offset: 映射对象在PLC中的起始地址
            uint commIndexBase = isTx ? 0x1800u : 0x1400u;
            if (commParas == null)
                return true;
            // Only communication parameters of the chosen direction pass the filter: 1800h to
            // 19FFh for transmit, 1400h to 15FFh for receive. The same lists can therefore be
            // passed for both directions.
            foreach (PdoCommPara comm in commParas.Where(para => para.Index >= commIndexBase && para.Index < commIndexBase + 0x200))
            {
                ushort commIndex = (ushort)comm.Index;
                // The mapping object lies 200h above its communication object, e.g. 1800h maps to
                // 1A00h and 1400h to 1600h.
                ushort mapIndex = (ushort)(comm.Index + 0x200);
                // The COB-ID is the base plus the node ID, so base 180h for node 5 gives 185h.
                uint cobId = comm.BaseCobId + nodeId;
                PdoMapPara map = mapParas == null ? null : mapParas.Find(para => para.Index == mapIndex);
                List<PdoObjPara> objects = map == null || map.ObjLst == null ? new List<PdoObjPara>() : map.ObjLst;
                //先禁用PDO并清映射数, 写映射对象与通讯参数, 最后写映射数并启用PDO
                _exInfoList.Add(BuildSdoFrame(nodeId, commIndex, 1, 4, false, 0, cobId | 0x80000000u));
                _exInfoList.Add(BuildSdoFrame(nodeId, mapIndex, 0, 1, false, 0, 0));
                for (int i = 0; i < objects.Count; i++)
                {
                    int size = GetTypeSize((ushort)objects[i].Type);
                    if (size <= 0)
                        return false;
                    // Each entry is index << 16 | subIndex << 8 | bit length, e.g. 6000h sub-index
                    // 1 UNSIGNED8 gives 0x60000108. It carries the PLC register of that object as
                    // its offset.
                    _exInfoList.Add(BuildSdoFrame(nodeId, mapIndex, (byte)(i + 1), 4, false, offset, objects[i].Index << 16 | objects[i].SubIndex << 8 | (uint)size * 8));
                    // offset advances by whole 16-bit registers: 1 or 2 bytes take one register, 4
                    // bytes take two. It keeps counting across all PDOs in this call, so
                    // consecutive PDOs get consecutive PLC addresses.
                    offset += (uint)(size + 1) / 2; //PLC寄存器为16位
                }
                _exInfoList.Add(BuildSdoFrame(nodeId, commIndex, 2, 1, false, 0, comm.TransmissionType));
                // Optional sub-indices 3, 5 and 6 are written only when their flags are set;
                // ReadDeviceSetting sets the same flags when it finds them.
                if (comm.IsInhibttime)
                    _exInfoList.Add(BuildSdoFrame(nodeId, commIndex, 3, 2, false, 0, (uint)comm.Inhibittime));
                if (comm.IsEventtimer)
                    _exInfoList.Add(BuildSdoFrame(nodeId, commIndex, 5, 2, false, 0, (uint)comm.Eventtimer));
                if (comm.IsSYNCStartValue)
                    _exInfoList.Add(BuildSdoFrame(nodeId, commIndex, 6, 1, false, 0, (uint)comm.SYNCStartValue));
                // The object count is written only after all entries, and then the COB-ID enables
                // the PDO again.
                _exInfoList.Add(BuildSdoFrame(nodeId, mapIndex, 0, 1, false, 0, (uint)objects.Count));
                _exInfoList.Add(BuildSdoFrame(nodeId, commIndex, 1, 4, false, 0, cobId));
            }
            return true;
        }
        
        /// <summary>
        /// Prefixes the frames with a header holding the frame count and the description offset,
        /// then appends every entry of ExInfos. Two 34-byte frames give an offset of 10 + 68 = 78,
        /// where the first description starts.
        /// </summary>
        private byte[] PackData(byte[] data)
        {
            //请求头(SDO帧数, 设备描述信息偏移) + SDO帧 + 设备描述信息, 同 COBox 下载配置的 SO_Cfg
            byte[] head = new byte[RequestHeadLength];
            WriteUInt32(head, 0, (uint)FrameCount);
            WriteUInt32(head, 4, (uint)(RequestHeadLength + data.Length));
            return head.Concat(data).Concat(ExInfos.SelectMany(exInfo => exInfo)).ToArray();
        }
        
        /// <summary>
        /// Casts each node ID to byte in list order. The download relies on this order when it
        /// indexes SlaveList and this list with the same i.
        /// </summary>
        private List<byte> GetSlaveNodeIds(List<SlaveDevice> slaves)
        {
            return slaves.Select(slave => (byte)slave.NodeId).ToList();
        }
        
        private bool SetCanType(int canIndex, int address, CanType canType)
        {
            return CC_WritePLCReg((uint)((canIndex - 1) * CanRegCount), new ushort[] { (ushort)canType, (ushort)address });
        }
        
        private bool SetBaudRate(int canIndex, CanBusBaudRate baudRate, CanBusCacheBit cacheBit)
        {
            return CC_WritePLCReg((uint)((canIndex - 1) * CanRegCount + 2), new ushort[] { (ushort)baudRate, (ushort)cacheBit });
        }
        
        public bool CC_CanBusDownload(CanBus canBus)
        {
            // The baud rate is written only if the type write succeeded.
            return SetCanType((int)canBus.CannelIndex, canBus.NodeId, canBus.Type) && SetBaudRate((int)canBus.CannelIndex, canBus.BaudRate, canBus.CacheBit);
        }
        
        /// <summary>
        /// Reads the two registers that SetCanType writes. On failure the outputs keep their
        /// defaults and false is returned.
        /// </summary>
        private bool GetCanType(int canIndex, out int address, out CanType canType)
        {
            canType = CanType.TYPE_CAN;
            address = 0;
            ushort[] regs = new ushort[2];
            if (!CC_ReadPLCReg((uint)((canIndex - 1) * CanRegCount), regs))
                return false;
            canType = (CanType)regs[0];
            address = regs[1];
            return true;
        }
        
        /// <summary>
        /// Counterpart of SetBaudRate; when the read fails, the defaults are returned with false.
        /// </summary>
        private bool GetBaudRate(int canIndex, out CanBusBaudRate baudRate, out CanBusCacheBit cacheBit)
        {
            cacheBit = CanBusCacheBit.一次接收一帧数据;
            baudRate = CanBusBaudRate.波特率1000Kbps;
            ushort[] regs = new ushort[2];
            if (!CC_ReadPLCReg((uint)((canIndex - 1) * CanRegCount + 2), regs))
                return false;
            baudRate = (CanBusBaudRate)regs[0];
            cacheBit = (CanBusCacheBit)regs[1];
            return true;
        }
        
        /// <summary>
        /// CannelIndex is taken from canIndex, not read from the device. The baud rate is read only
        /// after the type read succeeds.
        /// </summary>
        public bool CC_CanBusUpload(int canIndex, out CanBus canBus)
        {
            canBus = new CanBus();
            canBus.CannelIndex = (CanBusStation)canIndex;
            return GetCanType(canIndex, out canBus.NodeId, out canBus.Type) && GetBaudRate(canIndex, out canBus.BaudRate, out canBus.CacheBit);
        }
        
        /// <summary>
        /// Reads count and description offset from the start of data. An offset of 0 is replaced by
        /// data.Length. The offset must then lie between 10 and data.Length: for 200 bytes, 150
        /// passes and 5 fails.
        /// </summary>
        private bool ParseHeader(byte[] data, out uint length, out uint count)
        {
            length = 0u;
            count = 0u;
            if (data == null || data.Length < RequestHeadLength)
                return false;
            count = ReadUInt32(data, 0); //SDO帧数
            length = ReadUInt32(data, 4); //设备描述信息偏移, 0为无设备描述信息
            if (length == 0)
                length = (uint)data.Length;
            return length >= RequestHeadLength && length <= data.Length;
        }
        
        /// <summary>
        /// Parses one channel image: frames first, then 48-byte descriptions up to the end. The
        /// header is always read from the start of data, whatever offset is.
        /// </summary>
        private bool ParseChannel(byte[] data, uint offset, out uint nextOffset, out List<CanDevice> devices, out uint channelIndex, out List<SdoFrame> frames)
        {
            channelIndex = 0u;
            nextOffset = 0u;
            devices = new List<CanDevice>();
            frames = new List<SdoFrame>();
            //一条CAN线的配置: 请求头 + SDO帧 + 设备描述信息
            uint length, count;
            // Rejects the image unless the header count matches the parsed frames and the last
            // frame ends exactly where the descriptions begin.
            if (!ParseHeader(data, out length, out count) || !ParseFrames(data, offset + RequestHeadLength, out nextOffset, out frames) || frames.Count != count || nextOffset != length)
                return false;
            while (nextOffset < data.Length)
            {
                CanDevice device;
                // A trailing block shorter than 48 bytes fails here.
                if (!ParseDevice(data, nextOffset, out nextOffset, out device))
                    return false;
                devices.Add(device);
            }
            // The channel number comes from the master frame 7000h sub-index 1. Without that frame
            // channelIndex stays 0 and the upload skips the station.
            SdoFrame channelFrame = frames.Find(frame => frame.NodeId == 0 && frame.ObjectIndex == 0x7000 && frame.SubIndex == 1);
            if (channelFrame != null)
                channelIndex = channelFrame.Value;
            // The expected description count is the number of bytes after the offset divided by
            // 48. Every distinct frame node ID is checked against the descriptions.
            return CheckDevices(frames.Select(frame => (uint)frame.NodeId).Distinct().ToList(), (uint)(data.Length - length) / ExInfoLength, devices);
        }
        
        /// <summary>
        /// Parses count frames back to back from offset, leaving nextOffset at the end of the last
        /// one; with count 0, nextOffset equals offset.
        /// </summary>
        private bool ParseFrames(byte[] data, uint offset, out uint nextOffset, out List<SdoFrame> frames)
        {
            nextOffset = 0u;
            frames = new List<SdoFrame>();
            uint length, count;
            if (!ParseHeader(data, out length, out count))
                return false;
            nextOffset = offset;
            for (uint i = 0; i < count; i++)
            {
                SdoFrame frame;
                if (!ParseFrame(data, nextOffset, out frame, out nextOffset))
                    return false;
                frames.Add(frame);
            }
            return true;
        }
        
        /// <summary>
        /// Checks that the fixed head fits, that its length field covers head plus dataSize, and
        /// that the frame fits in data. The type bytes, master flag and device type code are not
        /// read.
        /// </summary>
        private bool ParseFrame(byte[] data, uint offset, out SdoFrame frame, out uint nextOffset)
        {
            frame = null;
            nextOffset = 0u;
            if (data == null || offset + FrameHeadLength > data.Length)
                return false;
            uint length = ReadUInt32(data, offset);
            uint dataSize = ReadUInt32(data, offset + 10);
            if (length < FrameHeadLength + dataSize || offset + length > data.Length)
                return false;
            frame = new SdoFrame();
            frame.NodeId = data[offset + 4];
            frame.ObjectIndex = (ushort)((data[offset + 5] << 8) + data[offset + 6]);
            frame.SubIndex = data[offset + 7];
            frame.DataSize = (ushort)dataSize;
            frame.IsRead = data[offset + 19] == 1;
            frame.Timeout = ReadUInt32(data, offset + 20);
            frame.Offset = ReadUInt32(data, offset + 24);
            // Rebuilds the value from up to 4 payload bytes, low byte first, so bytes 0x34 and
            // 0x12 with dataSize 2 give 0x1234.
            for (int i = 0; i < dataSize && i < 4; i++)
                frame.Value |= (uint)data[offset + FrameHeadLength + i] << (i * 8);
            // Advances by the frame's own length field, not by 30 + dataSize.
            nextOffset = offset + length;
            return true;
        }
        
        /// <summary>
        /// Reads one description, skipping the name bytes, and creates empty PDO lists for the
        /// frame readers to fill.
        /// </summary>
        private bool ParseDevice(byte[] data, uint offset, out uint nextOffset, out CanDevice device)
        {
            nextOffset = 0u;
            device = default(CanDevice);
            if (offset + ExInfoLength > data.Length)
                return false;
            device = new CanDevice { NodeId = data[offset], IsMaster = data[offset + 27] == 1, MapLst = new List<PdoMapPara>(), CommLst = new List<PdoCommPara>() };
            device.DevInfo = new EdsDevInfo
            {
                NumberofEntries = ReadUInt32(data, offset + 28),
                VendorID = ReadUInt32(data, offset + 32),
                ProductCode = ReadUInt32(data, offset + 36),
                RevisionNumber = ReadUInt32(data, offset + 40),
                SerialNumber = ReadUInt32(data, offset + 44)
            };
            nextOffset = offset + ExInfoLength;
            return true;
        }
        
        /// <summary>
        /// The descriptions must match the expected count, and the number of masters must equal the
        /// smaller of 1 and that count, so three descriptions with two masters fail.
        /// </summary>
        private bool CheckDevices(List<uint> addresses, uint count, List<CanDevice> devices)
        {
            //设备描述信息齐全, 至多一个主站且有设备时必有主站, 每个SDO帧的节点(0为主站自身)都有设备描述信息
            if (devices.Count != count || devices.Count(device => device.IsMaster) != Math.Min(devices.Count, 1))
                return false;
            // Node ID 0 stands for the master itself and needs no description.
            return addresses.All(address => address == 0 || devices.Exists(device => device.NodeId == address));
        }
        
        /// <summary>
        /// Splits the descriptions into the master and the slaves. A frame goes to the master
        /// readers if its node ID is 0 or the master's, otherwise to the slave with that node ID. A
        /// frame that no reader accepts fails the whole channel.
        /// </summary>
        private bool BuildChannel(uint channelIndex, List<SdoFrame> frames, List<CanDevice> devices, out CanCannel channel)
        {
            channel = default(CanCannel);
            MasterDevice master = new MasterDevice(devices.Find(device => device.IsMaster));
            List<SlaveDevice> slaves = devices.Where(device => !device.IsMaster).Select(device => new SlaveDevice(device)).ToList();
            foreach (SdoFrame frame in frames)
            {
                if (frame.NodeId == 0 || frame.NodeId == master.NodeId)
                {
                    if (!ReadMasterFrame(frame, ref master))
                        return false;
                    continue;
                }
                SlaveDevice slave = slaves.Find(device => device.NodeId == frame.NodeId);
                if (!ReadSlaveFrame(frame, ref slave))
                    return false;
            }
            // After all frames, each slave's protection mode is derived and the updated slave is
            // stored back into the list.
            for (int i = 0; i < slaves.Count; i++)
            {
                SlaveDevice slave = slaves[i];
                if (!CompleteSlave(ref slave))
                    return false;
                slaves[i] = slave;
            }
            // The baud rate comes from master frame 7000h sub-index 2, or is 0 if that frame is
            // absent.
            SdoFrame baudRateFrame = frames.Find(frame => frame.NodeId == 0 && frame.ObjectIndex == 0x7000 && frame.SubIndex == 2);
            channel = new CanCannel { CannelId = (int)channelIndex, Baudrate = baudRateFrame == null ? 0 : (int)baudRateFrame.Value, Master = master, SlaveList = slaves };
            return true;
        }
        
        /// <summary>
        /// The readers are tried in order and the first to accept the frame wins. PDO frames fall
        /// through to ReadDeviceFrame via a CanDevice variable holding master.
        /// </summary>
        private bool ReadMasterFrame(SdoFrame frame, ref MasterDevice master)
        {
            CanDevice device = master;
            return ReadMasterSetting(frame, ref master) || ReadMasterMapping(frame, ref master) || ReadMasterProtection(frame, ref master) || ReadMasterEds(frame, ref master) || ReadDeviceFrame(frame, ref device);
        }
        
        private bool ReadSlaveFrame(SdoFrame frame, ref SlaveDevice slave)
        {
            return ReadSlaveSetting(frame, ref slave) || ReadSlavePdo(frame, ref slave) || ReadSlaveEds(frame, ref slave);
        }
        
        /// <summary>
        /// Accepts any node-0 7000h frame without storing it, and takes 1006h from the master path
        /// as the sync period.
        /// </summary>
        private bool ReadMasterSetting(SdoFrame frame, ref MasterDevice master)
        {
            //7000h: CAN线号与波特率(由 ParseChannel / BuildChannel 读出); 1006h: 同步周期
            if (frame.NodeId == 0 && frame.ObjectIndex == 0x7000)
                return true;
            if (frame.ObjectIndex != 0x1006)
                return false;
            master.SynPeriod = (int)frame.Value;
            return true;
        }
        
        /// <summary>
        /// Accepts 7010h to 7013h with sub-indices 0 to 2 and creates AddrMapInfo on first use. Any
        /// other sub-index returns false, so the frame ends up rejected.
        /// </summary>
        private bool ReadMasterMapping(SdoFrame frame, ref MasterDevice master)
        {
            if (frame.ObjectIndex < 0x7010 || frame.ObjectIndex > 0x7013)
                return false;
            if (master.AddrMapInfo == null)
                master.AddrMapInfo = new MasterAddrMapInfo();
            switch (frame.SubIndex)
            {
                case 0:
                    master.AddrMapInfo.RxPDO_PLC_Map_Start_Offset = frame.Value;
                    return true;
                case 1:
                    master.AddrMapInfo.TxPDO_PLC_Map_Start_Offset = frame.Value;
                    return true;
                case 2:
                    master.AddrMapInfo.CommuInfo_PLC_Map_Start_Offset = frame.Value;
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Accepted only so the frame does not fail the upload; nothing is stored.
        /// </summary>
        private bool ReadMasterProtection(SdoFrame frame, ref MasterDevice master)
        {
            //主站的节点保护表与心跳表, 从站的保护设置由从站自己的 100Ch / 100Dh / 1017h 帧读出
            return frame.NodeId == 0 && (frame.ObjectIndex == 0x7001 || frame.ObjectIndex == 0x7002);
        }
        
        /// <summary>
        /// Stores the expected device type code from the 1000h read frame written by AddEdsFrames;
        /// DevInfo comes from the parsed description.
        /// </summary>
        private bool ReadMasterEds(SdoFrame frame, ref MasterDevice master)
        {
            if (frame.ObjectIndex != 0x1000)
                return false;
            master.DevInfo.DeviceTypeCode = frame.Value;
            return true;
        }
        
        /// <summary>
        /// All three frames carry the same timeout, so the last one read sets TimeOut. Values are
        /// narrowed to the field types: life time factor to byte, heartbeat time to ushort.
        /// </summary>
        private bool ReadSlaveSetting(SdoFrame frame, ref SlaveDevice slave)
        {
            if (frame.ObjectIndex != 0x100C && frame.ObjectIndex != 0x100D && frame.ObjectIndex != 0x1017)
                return false;
            if (slave.ProtectInfo == null)
                slave.ProtectInfo = new ProtectInfo();
            slave.ProtectInfo.TimeOut = frame.Timeout;
            if (frame.ObjectIndex == 0x100C)
                slave.ProtectInfo.GuardTime = frame.Value;
            else if (frame.ObjectIndex == 0x100D)
                slave.ProtectInfo.LifeTimeFactor = (byte)frame.Value;
            else
                slave.ProtectInfo.HeartbeatTime = (ushort)frame.Value;
            return true;
        }
        
        /// <summary>
        /// Slaves use the same PDO reader as the master, and ReadSlaveFrame tries it before the
        /// 1000h reader.
        /// </summary>
        private bool ReadSlavePdo(SdoFrame frame, ref SlaveDevice slave)
        {
            CanDevice device = slave;
            return ReadDeviceFrame(frame, ref device);
        }
        
        private bool ReadSlaveEds(SdoFrame frame, ref SlaveDevice slave)
        {
            if (frame.ObjectIndex != 0x1000)
                return false;
            slave.DevInfo.DeviceTypeCode = frame.Value;
            return true;
        }
        
        /// <summary>
        /// Heartbeat wins when both times are set. Heartbeat 0 with guard time 100 gives NodeGuard,
        /// and both at 0 give None. Returns false when the slave has no description.
        /// </summary>
        private bool CompleteSlave(ref SlaveDevice slave)
        {
            if (slave.ProtectInfo == null)
                slave.ProtectInfo = new ProtectInfo();
            slave.ProtectInfo.Mode = slave.ProtectInfo.HeartbeatTime != 0 ? SysInfoSet.Heartbeat : slave.ProtectInfo.GuardTime != 0 ? SysInfoSet.NodeGuard : SysInfoSet.None;
            return slave.DevInfo != null;
        }
        
        /// <summary>
        /// Creates the mapping entry on its first frame. Sub-index 0 frames hold the count and add
        /// nothing, so objects are appended in frame order, which the download writes as 1 to n.
        /// </summary>
        private bool ReadDeviceFrame(SdoFrame frame, ref CanDevice device)
        {
            //PDO映射参数 1600h~17FFh, 1A00h~1BFFh; 其他为PDO通讯参数
            if (!(frame.ObjectIndex >= 0x1600 && frame.ObjectIndex < 0x1800) && !(frame.ObjectIndex >= 0x1A00 && frame.ObjectIndex < 0x1C00))
                return ReadDeviceSetting(frame, ref device);
            PdoMapPara map = device.MapLst.Find(para => para.Index == frame.ObjectIndex);
            if (map == null)
            {
                map = new PdoMapPara { Index = frame.ObjectIndex, ObjLst = new List<PdoObjPara>() };
                device.MapLst.Add(map);
            }
            if (frame.SubIndex != 0) //子索引0为映射数
            {
                // Only the bit length is kept, so signedness and REAL32 are lost: 8 bits give
                // UNSIGNED8, 16 give UNSIGNED16, anything else UNSIGNED32. For example, 0x60000108
                // becomes 6000h sub-index 1 as UNSIGNED8.
                uint bits = frame.Value & 0xFF;
                map.ObjLst.Add(new PdoObjPara { Index = frame.Value >> 16, SubIndex = (frame.Value >> 8) & 0xFF, Type = bits == 8 ? DataType.UNSIGNED8 : bits == 16 ? DataType.UNSIGNED16 : DataType.UNSIGNED32 });
            }
            return true;
        }
        
        /// <summary>
        /// Handles the PDO communication objects 1400h to 15FFh and 1800h to 19FFh; any other
        /// object returns false.
        /// </summary>
        private bool ReadDeviceSetting(SdoFrame frame, ref CanDevice device)
        {
            if (!(frame.ObjectIndex >= 0x1400 && frame.ObjectIndex < 0x1600) && !(frame.ObjectIndex >= 0x1800 && frame.ObjectIndex < 0x1A00))
                return false;
            PdoCommPara comm = device.CommLst.Find(para => para.Index == frame.ObjectIndex);
            if (comm == null)
            {
                comm = new PdoCommPara { Index = frame.ObjectIndex };
                device.CommLst.Add(comm);
            }
            switch (frame.SubIndex)
            {
                // Sub-index 1 arrives twice, first disabled and then enabled. Masking bit 31 gives
                // the same base both times, so 0x80000185 for node 5 gives 180h.
                case 1:
                    comm.BaseCobId = (frame.Value & 0x7FFFFFFFu) - (uint)device.NodeId;
                    return true;
                case 2:
                    comm.TransmissionType = frame.Value;
                    return true;
                case 3:
                    comm.IsInhibttime = true;
                    comm.Inhibittime = (int)frame.Value;
                    return true;
                case 5:
                    comm.IsEventtimer = true;
                    comm.Eventtimer = (int)frame.Value;
                    return true;
                case 6:
                    comm.IsSYNCStartValue = true;
                    comm.SYNCStartValue = (int)frame.Value;
                    return true;
                // Sub-index 4 and other sub-indices are not written by the download and are
                // rejected here.
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Tries every CanBusStation value in turn and skips a station without data. A malformed
        /// image or an unreadable frame stops the upload with false, and channels parsed before
        /// that stay in ChannelList.
        /// </summary>
        public bool CC_CanOpenMasterUploadConfigInfo(out List<CanCannel> ChannelList)
        {
            ChannelList = new List<CanCannel>();
            foreach (CanBusStation station in Enum.GetValues(typeof(CanBusStation)))
            {
                byte[] data = CC_ReadFile(station, (uint)(_devType == DeviceType.XnetToolConfig ? SO_Type.CO_SO_Cfg : SO_Type.USER_CANOPEN_CO_DOWNLOAD_FILE));
                if (data == null)
                    continue; //该CAN线无应答
                uint nextOffset, channelIndex;
                List<CanDevice> devices;
                List<SdoFrame> frames;
                CanCannel channel;
                if (!ParseChannel(data, 0, out nextOffset, out devices, out channelIndex, out frames))
                    return false;
                // A station whose image names another channel, or none, is skipped.
                if (channelIndex != (uint)station)
                    continue; //该CAN线未下载配置
                if (!BuildChannel(channelIndex, frames, devices, out channel))
                    return false;
                ChannelList.Add(channel);
            }
            return true;
        }
        
        /// <summary>
        /// Downloads channels in list order, each as its own file, and waits for each to finish
        /// before the next. A failure returns false at once, and channels already sent stay on the
        /// device. _exInfoList and ExInfos are rebuilt for each channel, so frames from one channel
        /// never leak into the next.
        /// </summary>
        public bool CC_CanOpenMasterDownloadConfigInfo(List<CanCannel> ChannelList)
        {
            foreach (CanCannel channel in ChannelList)
            {
                MasterDevice master = channel.Master;
                MasterAddrMapInfo mapInfo = master.AddrMapInfo;
                CanBusStation station = (CanBusStation)channel.CannelId;
                _exInfoList = new List<byte[]>();
                ExInfos = new List<byte[]>();
                //CAN线号与波特率; 主站: 同步周期, PLC地址映射, 设备描述, PDO(数据在PLC的 TxPDO / RxPDO 区)
                AddFrame(0x7000, 1, (uint)channel.CannelId);
                AddFrame(0x7000, 2, (uint)channel.Baudrate);
                AddFrame(0x1006, 0, (uint)master.SynPeriod);
                // The mapping object index follows the channel number, so channel 2 writes 7011h.
                AddAddrMapFrames(mapInfo, (byte)master.NodeId, (uint)(channel.CannelId - 1));
                AddEdsFrames(master.DevInfo, (byte)master.NodeId, true);
                // Master PDO data lives in the PLC areas named by AddrMapInfo: transmit PDOs start
                // at the TxPDO start and receive PDOs at the RxPDO start.
                if (!AddPdoFrames((byte)master.NodeId, true, mapInfo.TxPDO_PLC_Map_Start_Offset, master.MapLst, master.CommLst) ||
                    !AddPdoFrames((byte)master.NodeId, false, mapInfo.RxPDO_PLC_Map_Start_Offset, master.MapLst, master.CommLst))
                    return false;
                //从站: 设备描述, 连接保护(主站保护表第 i+1 项, 通讯状态在PLC通讯信息区第 i 个寄存器), PDO
                List<byte> nodeIds = GetSlaveNodeIds(channel.SlaveList);
                for (int i = 0; i < nodeIds.Count; i++)
                {
                    SlaveDevice slave = channel.SlaveList[i];
                    AddEdsFrames(slave.DevInfo, nodeIds[i], false);
                    // Slave i uses master table entry i + 1 and communication status register
                    // CommuInfo start + i, so start 300 and the third slave give entry 3 and
                    // register 302. The slave's TimeOut also serves as the master's heartbeat
                    // waiting time.
                    AddProtectFrames(slave.ProtectInfo, nodeIds[i], mapInfo.CommuInfo_PLC_Map_Start_Offset + (uint)i, (byte)(i + 1), slave.ProtectInfo.TimeOut);
                    // Slave PDOs get PLC offset 0.
                    if (!AddPdoFrames(nodeIds[i], true, 0, slave.MapLst, slave.CommLst) || !AddPdoFrames(nodeIds[i], false, 0, slave.MapLst, slave.CommLst))
                        return false;
                }
                // Frames are concatenated in build order; PackData takes the count from
                // _exInfoList, so count and data stay in step.
                byte[] data = PackData(_exInfoList.SelectMany(frame => frame).ToArray());
                if (!CC_WriteFile(station, (uint)(_devType == DeviceType.XnetToolConfig ? SO_Type.CO_SO_Cfg : SO_Type.USER_CANOPEN_CO_DOWNLOAD_FILE), data))
                    return false;
                //等主站下载进度(7003h)到100%, 进度连续停滞超过3次为失败
                CC_SDOInfo progress = new CC_SDOInfo { _Station = station, _NodeId = 0, _Index = 0x7003, DataType = (ushort)DataType.UNSIGNED8 };
                uint processOld;
                int stall = 0;
                // Each read that returns the previous value counts as a stall, and any change
                // resets the count. Four unchanged reads in a row make stall 4 and end the loop,
                // roughly two seconds with the 500 ms pauses; a failed read aborts at once.
                do
                {
                    processOld = progress.value;
                    if (CC_CanOpenMasterSDOR(ref progress) != 0)
                        return false;
                    stall = progress.value == processOld ? stall + 1 : 0;
                    if (progress.value != 100)
                        Prepare(500);
                } while (progress.value != 100 && stall <= 3);
                if (progress.value != 100)
                    return false;
            }
            return true;
        }
        
        /// <summary>
        /// Writes node and command to registers base + 4 and base + 5, so station 1 uses registers
        /// 4 and 5 and station 2 uses 12 and 13.
        /// </summary>
        public bool CC_CanOpenMasterNMTCmd(int address, int station, NMT NMTCmd)
        {
            //写CAN线 station 的NMT寄存器: 节点号, 命令
            return CC_WritePLCReg((uint)((station - 1) * CanRegCount + 4), new ushort[] { (ushort)address, (ushort)NMTCmd });
        }
    
        /// <summary>
        /// 发送请求并读应答: XnetToolConfig 经与 COBox 相同编号的流对象读写, 其他设备写请求文件后读结果文件
        /// </summary>
        private byte[] SendRequest(CanBusStation station, SO_Type soType, SO_Type fileType, byte[] request)
        {
            // XnetToolConfig writes and reads the same CO_SO_* number. A failed write returns
            // null, which ParseResult reports as 0xFFFFFFFF.
            bool isFile = _devType != DeviceType.XnetToolConfig;
            if (!CC_WriteFile(station, (uint)(isFile ? fileType : soType), request))
                return null;
            return CC_ReadFile(station, (uint)(isFile ? SO_Type.USER_CANOPEN_RES_FILE : soType));
        }

        /// <summary>
        /// Big-endian: 0x12345678 is stored as 12 34 56 78. data must hold four bytes from offset.
        /// </summary>
        private static void WriteUInt32(byte[] data, uint offset, uint value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }

        /// <summary>
        /// Inverse of WriteUInt32. A top byte of 0x80 or more makes the int sum negative, and the
        /// cast back to uint keeps the bit pattern.
        /// </summary>
        private static uint ReadUInt32(byte[] data, uint offset)
        {
            return (uint)((data[offset] << 24) + (data[offset + 1] << 16) + (data[offset + 2] << 8) + data[offset + 3]);
        }
    }
}
