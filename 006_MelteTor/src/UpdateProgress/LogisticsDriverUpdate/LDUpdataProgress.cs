/*
 * Runs the PLC update flow and reports LD; re-listing IUpdateProgress maps the interface's
 * progressType to this new property.
 */
using MelteTor.Data;

namespace MelteTor.UpdateProgress.LogisticsDriverUpdate
{
    /// <summary>
    /// 物流驱动器升级：协议同 PLCUpdateProgress（PLC Bootloader 命令），走网口TCP（CommProtocol_EtherNet_TCP）
    /// </summary>
    class LDUpdataProgress : PLCUpdate.PLCUpdateProgress, IUpdateProgress
    {
        public new E_ProgressType progressType
        {
            get { return E_ProgressType.LD; }
        }
    }
}
