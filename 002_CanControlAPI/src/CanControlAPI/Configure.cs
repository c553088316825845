/*
 * Declares the shared vocabulary for configuring CAN and CANopen communication: device roles, bus
 * stations, buffer modes, baud-rate codes, NMT commands, node-monitoring choices, object data
 * types, and delegate signatures through which callers plug in file access, PLC register access
 * and scan-progress reporting.
 */
using System.Xml.Serialization;

namespace CanControlAPI
{
   public enum AccessType
   {
      ReadAccess,
      WriteAccess
   }

   public enum CanType : byte //CanOpen Master CanBus CanOpen Slave
   {
      CanOpenMaster = 0,
      CanBus = 1,
      CanOpenSlave = 2,
      /// <summary>
      /// TYPE_CAN has the same value as CanBus (1), so the two compare equal and turning the value
      /// back into a name may yield either one.
      /// </summary>
      TYPE_CAN = CanBus
   }

   public enum CanOpenDeviceType //CAN类型枚举
   {
      Slave, //从机
      Master  //主机
   }

   public enum CanBusCacheBit : byte //CANbus缓冲深度
   {
      CacheBit8,
      CacheBit16,
      /// <summary>
      /// This member has no explicit value, so it takes 2, following the two members before it.
      /// </summary>
      一次接收一帧数据
   }

   public enum CanBusStation : byte
   {
      CAN1 = 1,
      CAN2 = 0x02,
      CAN3 = 0x03,
      CAN4 = 0x04
   }

   public enum CanBusBaudRate : byte //CAN波特率枚举
   {
      BaudRate1000k = 0x00,
      BaudRate500k = 0x01,
      BaudRate250k = 0x02,
      BaudRate125k = 0x03,
      BaudRate100k = 0x04,
      BaudRate50k = 0x05,
      BaudRate20k = 0x06,
      BaudRate10k = 0x07,
      /// <summary>
      /// These aliases reuse codes 0x00–0x07 of the BaudRate names, so each pair is the same value.
      /// </summary>
      波特率1000Kbps = BaudRate1000k,
      ZLG_CAN_CAN_BAUDRATE_1M = BaudRate1000k,
      ZLG_CAN_CAN_BAUDRATE_500k = BaudRate500k,
      ZLG_CAN_CAN_BAUDRATE_250k = BaudRate250k,
      ZLG_CAN_CAN_BAUDRATE_125k = BaudRate125k,
      ZLG_CAN_CAN_BAUDRATE_100k = BaudRate100k,
      ZLG_CAN_CAN_BAUDRATE_50k = BaudRate50k,
      ZLG_CAN_CAN_BAUDRATE_20k = BaudRate20k,
      ZLG_CAN_CAN_BAUDRATE_10k = BaudRate10k,
      /// <summary>
      /// From 0x08 each later member counts up by one, e.g. the 25k member is 0x09, the 200k member
      /// 0x10 and the 5M member 0x14.
      /// </summary>
      ZLG_CAN_CAN_BAUDRATE_12k5 = 0x08,
      ZLG_CAN_CAN_BAUDRATE_25k,
      ZLG_CAN_CAN_BAUDRATE_31k25,
      ZLG_CAN_CAN_BAUDRATE_33k33,
      ZLG_CAN_CAN_BAUDRATE_40k,
      ZLG_CAN_CAN_BAUDRATE_62k5,
      ZLG_CAN_CAN_BAUDRATE_80k,
      ZLG_CAN_CAN_BAUDRATE_83k33,
      ZLG_CAN_CAN_BAUDRATE_200k,
      ZLG_CAN_CAN_BAUDRATE_400k,
      ZLG_CAN_CAN_BAUDRATE_666k,
      ZLG_CAN_CAN_BAUDRATE_2M,
      ZLG_CAN_CAN_BAUDRATE_5M
   }
   /// <summary>
   /// NMT命令
   /// </summary>
   public enum NMT : byte
   {
      Application_Reset = 0x02,
      Communication_Reset = 0x03,
      Pre_Operatianal = 0x04,
      Operatianal = 0x05,
      Stopped = 0x06
   }

   public enum DeviceType : byte
   {
      XDPRO = 1,
      XnetToolConfig = 2,
      /// <summary>
      /// This member has no explicit value, so it becomes 3, one past XnetToolConfig.
      /// </summary>
      DEV_TYPE_USBCANOE_CFGFILE
   }

   /// <summary>
   /// 选择在线节点监控方式
   /// </summary>
   public enum SysInfoSet
   {
      NodeGuard,
      Heartbeat,
      None
   }

   /// <summary>
   /// CANopen对象数据类型
   /// </summary>
   public enum DataType : ushort
   {
      BOOLEAN = 0x01,
      INTEGER8 = 0x02,
      INTEGER16 = 0x03,
      INTEGER32 = 0x04,
      UNSIGNED8 = 0x05,
      UNSIGNED16 = 0x06,
      UNSIGNED32 = 0x07,
      REAL32 = 0x08,
      VISIBLE_STRING = 0x09,
      UNICODE_STRING = 0x0B
   }

   public delegate byte[] CC_CANCommuPortReadFile(CanBusStation station, uint fileNo); //读CAN线station的文件(流对象)fileNo, 失败返回null
   public delegate bool CC_CANCommuPortWriteFile(CanBusStation station, uint fileNo, byte[] data); //写CAN线station的文件(流对象)fileNo
   /// <summary>
   /// The length of regs sets how many registers are covered, so the caller sizes the array before
   /// the call.
   /// </summary>
   public delegate bool CC_CANCommuPortReadPLCReg(uint offset, ushort[] regs); //从offset起读regs.Length个PLC寄存器
   public delegate bool CC_CANCommuPortWritePLCReg(uint offset, ushort[] regs); //从offset起写regs.Length个PLC寄存器
   public delegate void CC_CanOpenMasterScanShowCallBack(int progress); //扫描进度(0~100)
}
