using MelteTor.Data;

namespace MelteTor.UpdateProgress.VFDUpdate.EtherCAT
{
    /// <summary>
    /// 变频器（EtherCAT）升级：协议同 PLCUpdateProgress（PLC Bootloader 命令，.bin 文件），走串口
    /// </summary>
    class VFDEtherCATProgress : PLCUpdate.PLCUpdateProgress, IUpdateProgress
    {
        /// <summary>
        /// Hides the base member; a reference typed as the base class still sees the base value.
        /// </summary>
        public new E_ProgressType progressType
        {
            get { return E_ProgressType.VFDEtherCAT; }
        }
    }
}
