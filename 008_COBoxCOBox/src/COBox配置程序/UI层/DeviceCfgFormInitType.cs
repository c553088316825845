namespace COBox.COBox配置程序.UI层
{
    /// <summary>设备配置窗口的打开方式</summary>
    public enum DeviceCfgFormInitType
    {
        /// <summary>
        /// DeviceCfgForm receives one of these with the device it opens.
        /// </summary>
        AddNewDevice,       //添加新设备
        ConfigDevice,       //配置设备
        CloneSlaveDevice,   //克隆从站
    }
}
