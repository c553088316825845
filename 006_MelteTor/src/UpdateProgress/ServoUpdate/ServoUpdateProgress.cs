/*
 * Runs the servo panel update flow and reports Servo; re-listing IUpdateProgress maps the
 * interface's progressType to this new property.
 */
using MelteTor.Data;

namespace MelteTor.UpdateProgress.ServoUpdate
{
    /// <summary>
    /// 伺服驱动器升级：协议与文件同伺服面板（ServoPanelUpdateProgress、ServoPanelFile 的 DS5E 固件结构），走串口
    /// </summary>
    internal class ServoUpdateProgress : ServoPanelUpdate.ServoPanelUpdateProgress, IUpdateProgress
    {
        public new E_ProgressType progressType
        {
            get { return E_ProgressType.Servo; }
        }
    }
}
