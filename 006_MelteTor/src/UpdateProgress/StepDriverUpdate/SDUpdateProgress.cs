/*
 * Runs the PLC update flow and reports StepDriver; re-listing IUpdateProgress maps the interface's
 * progressType to this new property.
 */
using MelteTor.Data;

namespace MelteTor.UpdateProgress.StepDriverUpdate
{
    /// <summary>
    /// 步进驱动器升级：协议同 PLCUpdateProgress（PLC Bootloader 命令，.bin 文件），走串口
    /// </summary>
    class SDUpdateProgress : PLCUpdate.PLCUpdateProgress, IUpdateProgress
    {
        public new E_ProgressType progressType
        {
            get { return E_ProgressType.StepDriver; }
        }
    }
}
