using System;
/// <summary>  
/// CAN通信相关函数定义
/// </summary>
namespace CanControlAPI
{
    /// <summary>
    /// CanOpen SDO通讯信息类
    /// </summary>
    public class CC_SDOInfo
    {
        /// <summary>
        /// CAN线号
        /// </summary>
        public CanBusStation _Station;

        /// <summary>
        /// Node ID
        /// </summary>
        public byte _NodeId;

        /// <summary>
        /// SDO数据类型
        /// </summary>
        public ushort DataType;

        /// <summary>
        /// SDO Index
        /// </summary>
        public ushort _Index;

        /// <summary>
        /// SDO SubIndex
        /// </summary>
        public byte _SubIndex;

        /// <summary>
        /// SDO通信数据
        /// </summary>
        public uint value;

        /// <summary>
        /// 判断主从站SDO通信
        /// </summary>
        public Boolean isMaster;

        /// <summary>
        /// 下载设备定义文件DCF中SDO通信响应消息
        /// </summary>
        public uint ResultCode;

        /// <summary>
        /// 设备类型
        /// </summary>
        public uint DeviceTypeCode;

    }

    /// <summary>
    /// 从站设备信息
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// 项目总数
        /// </summary>
        public uint numberofEntries;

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
        /// 节点号
        /// </summary>
        public uint NodeId;

    }

}
