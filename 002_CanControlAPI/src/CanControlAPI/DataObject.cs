using System;
using System.Collections.Generic;

namespace CanControlAPI
{
    public class CanCannel
    {
        /// <summary>
        /// 通道号
        /// </summary>
        public int CannelId;
        /// <summary>
        /// 通道波特率
        /// </summary>
        public int Baudrate;
        /// <summary>
        /// 从站列表
        /// </summary>
        public List<SlaveDevice> SlaveList;
        /// <summary>
        /// 主站设备
        /// </summary>
        public MasterDevice Master;
    }

    /// <summary>
    /// 从站设备信息
    /// </summary>
    public class CanDevice
    {
        /// <summary>
        /// 从设备节点号
        /// </summary>
        public int NodeId;
        /// <summary>
        /// EDS从站设备信息
        /// </summary>
        public EdsDevInfo DevInfo;
        /// <summary>
        /// 是否是主站
        /// </summary>
        public bool IsMaster;
        /// <summary>
        /// PDO 映射配置
        /// </summary>
        public List<PdoMapPara> MapLst;
        /// <summary>
        /// PDO 通讯配置
        /// </summary>
        public List<PdoCommPara> CommLst;
        public CanDevice() { }
        /// <summary>
        /// 复制设备信息（转为主站或从站）
        /// </summary>
        protected CanDevice(CanDevice dev)
        {
            NodeId = dev.NodeId;
            DevInfo = dev.DevInfo;
            IsMaster = dev.IsMaster;
            MapLst = dev.MapLst;
            CommLst = dev.CommLst;
        }
    }
    public class SlaveDevice : CanDevice
    {
        public ProtectInfo ProtectInfo;
        public SlaveDevice() { }
        public SlaveDevice(CanDevice dev) : base(dev) { }
    }
    public class MasterDevice : CanDevice
    {
        public MasterAddrMapInfo AddrMapInfo;
        public int SynPeriod;
        public MasterDevice() { }
        public MasterDevice(CanDevice dev) : base(dev) { }
    }

    /// <summary>
    /// EDS从站设备信息
    /// </summary>
    public class EdsDevInfo
    {
        /// <summary>
        /// 项目总数
        /// </summary>
        public uint NumberofEntries;
        /// <summary>
        /// 厂商编号
        /// </summary>
        public uint VendorID;
        /// <summary>
        /// 产品编号
        /// </summary>
        public uint ProductCode;
        /// <summary>
        /// 版本号
        /// </summary>
        public uint RevisionNumber;
        /// <summary>
        /// 序列号
        /// </summary>
        public uint SerialNumber;
        /// <summary>
        /// 设备类型
        /// </summary>
        public uint DeviceTypeCode;
    }
    /// <summary>
    /// 从设备连接保护信息
    /// </summary>
    public class ProtectInfo
    {
        /// <summary>
        /// 保护模式
        /// </summary>
        public SysInfoSet Mode;
        /// <summary>
        /// 保护时间(ms)
        /// </summary>
        public uint GuardTime;
        /// <summary>
        /// 生命系数
        /// </summary>
        public byte LifeTimeFactor;
        /// <summary>
        /// 通讯超时
        /// </summary>
        public uint TimeOut;
        /// <summary>
        /// HeartbeatTime Canopen新加此参数(ms)
        /// </summary>
        public ushort HeartbeatTime;
    }

    /// <summary>
    /// 从站pdo映射参数
    /// </summary>
    public class PdoMapPara
    {
        /// <summary>
        /// PDO 映射索引
        /// </summary>
        public int Index;
        /// <summary>
        /// 映射对象列表
        /// </summary>
        public List<PdoObjPara> ObjLst = null;
    }
    /// <summary>
    /// PDO映射对象参数
    /// </summary>
    public class PdoObjPara
    {
        /// <summary>
        /// PDO对象索引
        /// </summary>
        public uint Index;
        /// <summary>
        /// PDO对象子索引
        /// </summary>
        public uint SubIndex;
        /// <summary>
        /// PDO对象类型
        /// </summary>
        public DataType Type;
    }

    /// <summary>
    /// 从站pdo通信参数
    /// </summary>
    public class PdoCommPara
    {
        public uint Index;
        public uint BaseCobId;
        public uint TransmissionType;
        public bool IsInhibttime;
        public int Inhibittime;
        public bool IsEventtimer;
        public int Eventtimer;
        public bool IsSYNCStartValue;
        public int SYNCStartValue;
    }

    /// <summary>
    /// Master地址映射信息
    /// </summary>
    public class MasterAddrMapInfo
    {
        public uint RxPDO_PLC_Map_Start_Offset;
        public uint TxPDO_PLC_Map_Start_Offset;
        public uint CommuInfo_PLC_Map_Start_Offset;
    }
}
