using System.Collections.Generic;
using CanFrames;

namespace CanControlAPI
{
    public class CC_ControlAPIFunc
    {
        public enum SO_Type
        {
            CO_SO_Cfg = 1,
            CO_SO_Start,
            CO_SO_Stop,
            CO_SO_SdoRead,
            CO_SO_SdoWrite,
            USER_CANOPEN_CO_DOWNLOAD_FILE = 0x2A,
            USER_CANOPEN_CO_START_FILE,
            USER_CANOPEN_STOP_FILE,
            USER_CANOPEN_SDOREAD_FILE,
            USER_CANOPEN_SDOWRITE_FILE,
            USER_CANOPEN_RES_FILE
        }
        
        private DeviceType _devType = DeviceType.DEV_TYPE_USBCANOE_CFGFILE; //设备类型
        
        public CC_CANCommuPortReadFile CC_ReadFile; // CAN设备文件读
        public CC_CANCommuPortWriteFile CC_WriteFile; // CAN设备文件写
        public CC_CANCommuPortReadPLCReg CC_ReadPLCReg; // CAN设备PLC寄存器读
        public CC_CANCommuPortWritePLCReg CC_WritePLCReg; // CAN设备PLC寄存器写
        public CC_CanOpenMasterScanShowCallBack CC_CanOpenMasterScanShowDelegate; // CanOpenMaster扫描回调函数
        
        private List<byte[]> _exInfoList;
        
        public List<byte[]> ExInfos;
        
        private static void Prepare(int value)
        {}
        
        private static byte[] EncodeValue(DataType dataType, uint value, out uint size)
        {
            size = default(uint);
            return null;
        }
        
        private byte[] BuildSdoRequest(byte nodeId, ushort objectIndex, byte subIndex, ushort dataSize, uint timeout, bool isRead, uint offset, byte[] data)
        {
            return null;
        }
        
        public void CC_InitVersion(DeviceType type)
        {}
        
        public bool CC_CanOpenMasterStartSystem(CanBusStation Station)
        {
            return true;
        }
        
        public bool CC_CanOpenMasterStopSystem(CanBusStation Station)
        {
            return true;
        }
        
        public List<DeviceInfo> CC_CanOpenMasterScanDevice(CanBusStation Station, CC_CanOpenMasterScanShowCallBack ScanProgressDelegatee)
        {
            return null;
        }
        
        public uint CC_CanOpenMasterSDOW(CC_SDOInfo SDOWParam)
        {
            return 0u;
        }
        
        public uint CC_CanOpenMasterSDOR(ref CC_SDOInfo SDORpara)
        {
            return 0u;
        }
        
        private uint ParseResult(byte[] data)
        {
            return 0u;
        }
        
        private void AddAddrMapFrames(MasterAddrMapInfo mapInfo, byte nodeId, uint offset)
        {}
        
        private void AddProtectFrames(ProtectInfo protectInfo, byte nodeId, uint offset, byte subIndex, uint value)
        {}
        
        private void AddFrame(uint objectIndex, byte subIndex, uint value)
        {}
        
        private static int GetTypeSize(ushort dataType)
        {
            return 0;
        }
        
        private static byte[] EncodeString(ushort dataType, string text)
        {
            return null;
        }
        
        private byte[] BuildSdoFrame(byte nodeId, ushort objectIndex, byte subIndex, ushort dataSize, bool isRead, uint offset, uint value)
        {
            return null;
        }
        
        private int FrameCount
        {
            get
            {
                return 0;
            }
        }
        
        private void AddEdsFrames(EdsDevInfo devInfo, byte nodeId, bool isMaster)
        {}
        
        private bool AddPdoFrames(byte nodeId, bool isTx, uint offset, List<PdoMapPara> mapParas, List<PdoCommPara> commParas)
        {
            return true;
        }
        
        private byte[] PackData(byte[] data)
        {
            return null;
        }
        
        private List<byte> GetSlaveNodeIds(List<SlaveDevice> slaves)
        {
            return null;
        }
        
        private bool SetCanType(int canIndex, int address, CanType canType)
        {
            return true;
        }
        
        private bool SetBaudRate(int canIndex, CanBusBaudRate baudRate, CanBusCacheBit cacheBit)
        {
            return true;
        }
        
        public bool CC_CanBusDownload(CanBus canBus)
        {
            return true;
        }
        
        private bool GetCanType(int canIndex, out int address, out CanType canType)
        {
            canType = CanType.TYPE_CAN;
            address = 0;
            return true;
        }
        
        private bool GetBaudRate(int canIndex, out CanBusBaudRate baudRate, out CanBusCacheBit cacheBit)
        {
            cacheBit = CanBusCacheBit.一次接收一帧数据;
            baudRate = CanBusBaudRate.波特率1000Kbps;
            return true;
        }
        
        public bool CC_CanBusUpload(int canIndex, out CanBus canBus)
        {
            canBus = new CanBus();
            return true;
        }
        
        private bool ParseHeader(byte[] data, out uint length, out uint count)
        {
            length = 0u;
            count = 0u;
            return true;
        }
        
        private bool ParseChannel(byte[] data, uint offset, out uint nextOffset, out List<CanDevice> devices, out uint channelIndex, out List<SdoFrame> frames)
        {
            channelIndex = 0u;
            nextOffset = 0u;
            devices = new List<CanDevice>();
            frames = new List<SdoFrame>();
            return true;
        }
        
        private bool ParseFrames(byte[] data, uint offset, out uint nextOffset, out List<SdoFrame> frames)
        {
            nextOffset = 0u;
            frames = new List<SdoFrame>();
            return true;
        }
        
        private bool ParseFrame(byte[] data, uint offset, out SdoFrame frame, out uint nextOffset)
        {
            frame = null;
            nextOffset = 0u;
            return true;
        }
        
        private bool ParseDevice(byte[] data, uint offset, out uint nextOffset, out CanDevice device)
        {
            nextOffset = 0u;
            device = default(CanDevice);
            return true;
        }
        
        private bool CheckDevices(List<uint> addresses, uint count, List<CanDevice> devices)
        {
            return true;
        }
        
        private bool BuildChannel(uint channelIndex, List<SdoFrame> frames, List<CanDevice> devices, out CanCannel channel)
        {
            channel = default(CanCannel);
            return true;
        }
        
        private bool ReadMasterFrame(SdoFrame frame, ref MasterDevice master)
        {
            return true;
        }
        
        private bool ReadSlaveFrame(SdoFrame frame, ref SlaveDevice slave)
        {
            return true;
        }
        
        private bool ReadMasterSetting(SdoFrame frame, ref MasterDevice master)
        {
            return true;
        }
        
        private bool ReadMasterMapping(SdoFrame frame, ref MasterDevice master)
        {
            return true;
        }
        
        private bool ReadMasterProtection(SdoFrame frame, ref MasterDevice master)
        {
            return true;
        }
        
        private bool ReadMasterEds(SdoFrame frame, ref MasterDevice master)
        {
            return true;
        }
        
        private bool ReadSlaveSetting(SdoFrame frame, ref SlaveDevice slave)
        {
            return true;
        }
        
        private bool ReadSlavePdo(SdoFrame frame, ref SlaveDevice slave)
        {
            return true;
        }
        
        private bool ReadSlaveEds(SdoFrame frame, ref SlaveDevice slave)
        {
            return true;
        }
        
        private bool CompleteSlave(ref SlaveDevice slave)
        {
            return true;
        }
        
        private bool ReadDeviceFrame(SdoFrame frame, ref CanDevice device)
        {
            return true;
        }
        
        private bool ReadDeviceSetting(SdoFrame frame, ref CanDevice device)
        {
            return true;
        }
        
        public bool CC_CanOpenMasterUploadConfigInfo(out List<CanCannel> ChannelList)
        {
            ChannelList = new List<CanCannel>();
            return true;
        }
        
        public bool CC_CanOpenMasterDownloadConfigInfo(List<CanCannel> ChannelList)
        {
            return true;
        }
        
        public bool CC_CanOpenMasterNMTCmd(int address, int station, NMT NMTCmd)
        {
            return true;
        }
    }
}
