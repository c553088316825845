namespace COBox.COBox配置程序.数据层
{
    /// <summary>
    /// CAN网络的系统配置：节点保护、心跳、同步，随配置一起下载
    /// </summary>
    public class SysInformation
    {
        /// <summary>心跳时间(ms)，0为不使用</summary>
        public ushort HeartbeatTime = 0;
        /// <summary>节点保护时间(ms)，0为不使用</summary>
        public ushort NodeGuardTime = 0;
        /// <summary>寿命因子</summary>
        public byte LifeTimeFactor = 3;
        /// <summary>同步周期(us)，0为不发送同步报文</summary>
        public uint SyncTime = 0;
    }
}
