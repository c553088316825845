namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// 本地设备操作接口
    /// </summary>
    public interface IComm
    {
        /// <summary>
        /// 向某一类型寄存器的某一位置之后连续写几个设备(PLC/扩展模块)的寄存器
        /// </summary>
        /// <param name="regType">寄存器类型</param>
        /// <param name="offset">要写的寄存器偏移地址(从0开始)</param>
        /// <param name="buf">要写的值(缓冲区大小表示要写几个寄存器)</param>
        void Write(XNetSocketClient.PLCRegType regType, int offset, short[] buf);

        /// <summary>
        /// 从某一类型寄存器的某一位置之后连续读几个设备(PLC/扩展模块)的寄存器
        /// </summary>
        /// <param name="regType">寄存器类型</param>
        /// <param name="offset">要读的寄存器偏移地址(从0开始)</param>
        /// <param name="buf">要读取的缓冲区(内部根据缓冲区大小确定要读几个寄存器)</param>
        void Read(XNetSocketClient.PLCRegType regType, int offset, short[] buf);

        /// <summary>
        /// 读lib/mypas等设备配置文件
        /// </summary>
        /// <param name="cfgInfo">配置文件信息</param>
        /// <param name="buf">要读取的配置文件</param>
        void ReadConfigFile(ConfigFileInfo cfgInfo, byte[] buf);

        /// <summary>
        /// 写lib/mypas等设备配置文件
        /// </summary>
        /// <param name="cfgInfo">配置文件信息</param>
        /// <param name="buf">要写的配置文件</param>
        void WriteConfigFile(ConfigFileInfo cfgInfo, byte[] buf);

        /// <summary>
        /// 读设备名称
        /// </summary>
        /// <param name="devName">设备名称</param>
        void ReadDeviceName(out string devName);

        /// <summary>
        /// 总线配置读写接口实例(不能反复Create，在HostIO生命周期内使用同一个实例)
        /// </summary>
        XNetSocketClient.IXNetConfigReadWrite XNetConfigRW { get; }

        /// <summary>
        /// 与设备断开连接
        /// </summary>
        void Disconnect();

        /// <summary>
        /// 是否为总线通讯连接
        /// </summary>
        bool IsXNetComm { get; }
    }
}
