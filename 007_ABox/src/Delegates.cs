namespace ABox
{
    /// <summary>
    /// 虚拟串口启动完成后，窗口隐藏到托盘
    /// </summary>
    public delegate void Delegate_VirtualPortEnable();

    /// <summary>
    /// 配置窗口恢复可用
    /// </summary>
    public delegate void Delegate_ABoxConfigFormEnable();

    /// <summary>
    /// 日志下载完成后窗口恢复可用
    /// </summary>
    public delegate void Delegate_winEnableDown();

    /// <summary>
    /// 固件升级完成后窗口恢复可用
    /// </summary>
    public delegate void Delegate_winEnableUpdate();

    /// <summary>
    /// 跨线程刷新网络延时显示
    /// </summary>
    public delegate void MyInvokePing(string _msg);

    /// <summary>
    /// 跨线程刷新USB设备列表
    /// </summary>
    public delegate void MyInvokeDeviceList();
}
