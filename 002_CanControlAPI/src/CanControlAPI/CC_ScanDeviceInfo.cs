/// <summary>  
/// CAN通信相关函数定义
/// </summary>
namespace CanControlAPI
{
    /// <summary>
    /// CanOpen添加设备信息类
    /// </summary>
    public class CC_ScanDeviceInfo
    {
        /// <summary>
        /// CAN线号
        /// </summary>
        public CanBusStation _Station;

        /// <summary>
        /// 子设备SDO扫描起始地址
        /// </summary>
        public byte StationMin;

        /// <summary>
        /// 子设备SDO扫描终止地址
        /// </summary>
        public byte StationMax;
    }
}
