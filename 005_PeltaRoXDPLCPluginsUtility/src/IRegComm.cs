using System.Collections.Generic;

namespace PeltaRo.XDPLC.Plugins.Utility
{
    /// <summary>
    /// 模块实时读写接口
    /// </summary>
    public interface IRegComm
    {
        /// <summary>
        /// 是否处于在线状态(监控/置数/强制等操作)
        /// </summary>
        bool IsMonitor { get; set; }

        /// <summary>
        /// 收集需要读的寄存器地址和数据类型等信息，供编程软件来进行集中读写操作(监控/置数/强制等操作)
        /// </summary>
        /// <returns>返回寄存器信息</returns>
        List<RegMonitorInfo> GatherRegs();

        /// <summary>
        /// 编程软件把模块寄存器的值写入模块中进行显示(监控)
        /// </summary>
        /// <param name="vals">模块寄存器的值</param>
        void PutMoniVals(List<RegMonitorInfo> vals);
    }
}
