namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// XDPPro环境配置接口定义
    /// </summary>
    public interface IXDPProPluginEnv
    {
        /// <summary>
        /// 获取错误码对应的文本信息
        /// </summary>
        /// <param name="errcode">错误码</param>
        /// <returns>文本错误信息(多语言)</returns>
        string ErrMsg(int errcode);

        /// <summary>
        /// 环境配置信息
        /// </summary>
        IXDPProConfig Config { get; }

        /// <summary>
        /// PLC操作接口
        /// </summary>
        IComm PLCComm { get; }

        /// <summary>
        /// 创建某一类型的设备通讯接口
        /// </summary>
        /// <param name="devType">设备类型</param>
        /// <returns>创建的设备通讯接口</returns>
        IComm FindLocalDevice(XNetSocketClient.DeviceType devType);
    }
}
