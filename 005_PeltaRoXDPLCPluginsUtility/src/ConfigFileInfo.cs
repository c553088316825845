namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// 读写扩展模块配置文件时需要的信息
    /// </summary>
    public struct ConfigFileInfo
    {
        /// <summary>
        /// SetModbusAddress.exe中设置的Modbus协议站号
        /// </summary>
        public int ModbusAddr;
        /// <summary>
        /// 总线配置文件类型(第几个配置文件)，0-3分别表示此前单总线软件中的ALL ff/ff/ff/ALL ff(标准)/ff/ff/xx/ff(老协议)
        /// /ff/xx/xx/ff(用于径向柔性机构)/ALL xx/ALL xx/ALL xx 其中xx表示可写 0-3
        /// </summary>
        public int XnetCfgType;
        /// <summary>
        /// 总线端口(COM1/COM2/COM3/COM4/COM5)，以XDPPro的 XDPCom.CommType的COM1起始值 + 此值 表示
        /// </summary>
        public int XnetComNum;
    }
}
