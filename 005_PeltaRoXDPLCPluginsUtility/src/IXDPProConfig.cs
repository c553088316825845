namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// XDPPro编程平台环境信息接口
    /// </summary>
    public interface IXDPProConfig
    {
        /// <summary>
        /// 当前工程中CPU模块的IP地址
        /// </summary>
        string ServerIP { get; }

        /// <summary>
        /// 当前工程CPU模块的设备名
        /// </summary>
        string ServerName { get; }

        /// <summary>
        /// 判断连接是否可用
        /// </summary>
        bool CheckSerial_Ethernet();

        /// <summary>
        /// XDPPro系统要求使用的IDL文件信息(用-f参数传递给主机动态库)
        /// </summary>
        string XNetIP { get; }

        /// <summary>
        /// 当XNet_IP是老协议的IP(XDC系列)或COM3-COM5口时的TCP端口号(用-p参数传递给主机动态库)
        /// </summary>
        int XNetPort { get; }
    }
}
