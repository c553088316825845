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
      CanOpenSlave = 2
   }

   public enum CanOpenDeviceType //CAN类型枚举
   {
      Slave, //从机
      Master  //主机
   }

   public enum CanBusCacheBit : byte //CANbus缓冲深度
   {
      CacheBit8,
      CacheBit16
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
}
