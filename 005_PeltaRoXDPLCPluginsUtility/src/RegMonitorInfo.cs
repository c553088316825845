namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// 寄存器监控信息
    /// </summary>
    public class RegMonitorInfo
    {
    }
}
