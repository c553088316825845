/*
 * Holds the program's settings in static fields that start with built-in defaults. Init overlays
 * values from the appSettings section. SetToolMode and SetLang apply command-line choices, the
 * latter by writing the registry value that MultiLanguage reads.
 */
using System.Collections.Specialized;
using System.Configuration;
using MelteTor.Data;
using Microsoft.Win32;

namespace MelteTor.Common
{
    /// <summary>
    /// 程序配置：MelteTor.exe.config 的 appSettings，命令行参数 SetTool / SetLang
    /// </summary>
    internal static class Appconfig
    {
        /// <summary>
        /// Key under HKEY_CURRENT_USER, shared with MultiLanguage.SetNationFromRegedit.
        /// </summary>
        internal const string RegPath = @"Software\MelteTor";

        internal static string LocalIP = "192.168.6.2";
        internal static string RemoteIP = "192.168.6.6";
        /// <summary>1：记录通讯日志（Log.WriteUILog）</summary>
        internal static int LogMode = 0;
        /// <summary>PLC下载模式（E_DownloadMode）</summary>
        internal static int PLC_DownloadMode = (int)E_DownloadMode.Normal;
        /// <summary>true：不校验PLC设备信息</summary>
        internal static bool PLC_NoVerCheck = false;
        /// <summary>启动时选中的设备类型</summary>
        internal static E_ProgressType ToolMode = E_ProgressType.PLC;

        internal static void Init()
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            LocalIP = settings["LocalIP"] ?? LocalIP;
            RemoteIP = settings["RemoteIP"] ?? RemoteIP;
            // A missing key keeps the current value. A key that is present but unparseable makes
            // TryParse write 0 or false, so a bad PLC_DownloadMode becomes 0, which is
            // E_DownloadMode.Force.
            int.TryParse(settings["LogMode"] ?? LogMode.ToString(), out LogMode);
            int.TryParse(settings["PLC_DownloadMode"] ?? PLC_DownloadMode.ToString(), out PLC_DownloadMode);
            bool.TryParse(settings["PLC_NoVerCheck"] ?? PLC_NoVerCheck.ToString(), out PLC_NoVerCheck);
        }

        /// <summary>
        /// 设置启动时的设备类型，如 SetTool ServoPanel
        /// </summary>
        internal static void SetToolMode(string mode)
        {
            E_ProgressType type;
            // Matching ignores case, and Enum.TryParse also accepts numeric text, so "3" selects
            // VFDCANopen; unknown text leaves ToolMode unchanged.
            if (System.Enum.TryParse(mode, true, out type))
            {
                ToolMode = type;
            }
        }

        /// <summary>
        /// 设置界面语言（写入注册表，MultiLanguage.SetNationFromRegedit 读取），如 SetLang en-US
        /// </summary>
        internal static void SetLang(string lang)
        {
            // CreateSubKey opens the key, or creates it when absent.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegPath))
            {
                key.SetValue("Language", lang);
            }
        }
    }
}
