/*
 * Supplies every user-facing string of the update tool in Chinese or English, choosing the
 * language each time a property is read. Each property is a getter that passes its two literals to
 * Text, which checks MultiLanguage.IsChinese. Nothing is cached, so a language change shows up on
 * the next read. Step messages report progress during an update. The entries ending in a colon or
 * in "V" read as prefixes that still lack their value. The last two groups hold field captions and
 * prompts for the communication parameters and the main window's labels and buttons.
 */
using MelteTor.Common;

namespace MelteTor.UpdateProgress
{
    /// <summary>
    /// 升级过程中显示的提示文字（中/英）
    /// </summary>
    internal static class UpdateNotify
    {
        /// <summary>
        /// Returns cn when the current language is Chinese and en otherwise, so each read costs
        /// only one flag check.
        /// </summary>
        private static string Text(string cn, string en)
        {
            return MultiLanguage.IsChinese ? cn : en;
        }

        /// <summary>
        /// Step messages mostly come in pairs: one ending in an ellipsis when a step starts and one
        /// when it completes, e.g. StartSetIP then EndSetIP.
        /// </summary>
        internal static string StartSetIP { get { return Text("开始设置本机IP…", "Setting the local IP address..."); } }
        internal static string EndSetIP { get { return Text("本机IP设置完成", "Local IP address set"); } }
        internal static string CommSet { get { return Text("打开通讯端口…", "Opening the communication port..."); } }
        internal static string CommSuccess { get { return Text("通讯端口已打开", "Communication port opened"); } }
        internal static string LoadDataFile { get { return Text("加载升级文件…", "Loading the update file..."); } }
        internal static string LoadSuccess { get { return Text("升级文件加载成功", "Update file loaded"); } }
        internal static string ShakeHands { get { return Text("正在与设备握手，请给设备上电…", "Handshaking, please power on the device..."); } }
        internal static string ConnectSuccess { get { return Text("握手成功", "Device connected"); } }
        internal static string CheckModelVersionInfo { get { return Text("校验型号版本信息…", "Checking model and version..."); } }
        internal static string CheckSuccess { get { return Text("校验通过", "Check passed"); } }
        internal static string EraseFlash { get { return Text("擦除Flash…", "Erasing flash..."); } }
        /// <summary>
        /// These end in a colon and space, so they read as the start of a line that still needs an
        /// address or a duration after it.
        /// </summary>
        internal static string EraseAddr { get { return Text("擦除地址：", "Erase address: "); } }
        internal static string WriteAddr { get { return Text("写入地址：", "Write address: "); } }
        internal static string ReadyToDownloadData { get { return Text("开始下载数据…", "Downloading data..."); } }
        internal static string TotalTimeDownload { get { return Text("下载总耗时：", "Total download time: "); } }
        internal static string SetSleep { get { return Text("设置休眠…", "Setting the device to sleep..."); } }
        internal static string EOT { get { return Text("结束升级…", "Ending the update..."); } }
        internal static string VaildDeviceInfo { get { return Text("设备信息校验错误", "Invalid device information"); } }
        /// <summary>
        /// Version captions end in "V", so a number written right after them reads as a version
        /// such as V plus the digits.
        /// </summary>
        internal static string BootVersion { get { return Text("Boot版本：V", "Boot version: V"); } }
        internal static string ToolVersion { get { return Text("工具版本：V", "Tool version: V"); } }
        internal static string HWPLCVer { get { return Text("硬件PLC版本：V", "Hardware PLC version: V"); } }
        internal static string HWSeriesVer { get { return Text("硬件系列版本：V", "Hardware series version: V"); } }
        internal static string HWModelVer { get { return Text("硬件机型版本：V", "Hardware model version: V"); } }
        internal static string FileVersion { get { return Text("文件版本：V", "File version: V"); } }
        internal static string UpdateSuccess { get { return Text("升级成功", "Update succeeded"); } }
        internal static string UpdateFail { get { return Text("升级失败", "Update failed"); } }

        /// <summary>
        /// Field captions and prompts for choosing the port, the baud rate and the IP address.
        /// </summary>
        internal static string IPTxt { get { return Text("IP地址", "IP address"); } }
        internal static string BaudRateTxt { get { return Text("波特率", "Baud rate"); } }
        internal static string ConfigCommPortName { get { return Text("请选择端口", "Please choose a port"); } }
        internal static string ConfigBaudRate { get { return Text("请选择波特率", "Please choose a baud rate"); } }
        internal static string ConfigIPAddr { get { return Text("请输入正确的IP地址", "Please enter a valid IP address"); } }

        /// <summary>
        /// Captions for the main window; MainForm assigns these to its labels and buttons in its
        /// constructor.
        /// </summary>
        internal static string DeviceTypeTxt { get { return Text("设备类型", "Device type"); } }
        internal static string CommParaTxt { get { return Text("通讯参数", "Communication"); } }
        internal static string FileTxt { get { return Text("升级文件", "Firmware file"); } }
        internal static string StartTxt { get { return Text("开始升级", "Start"); } }
        internal static string StopTxt { get { return Text("停止", "Stop"); } }
    }
}
