/*
 * Chooses the UI language and supplies localized texts. SetNationFromRegedit reads the language
 * saved by Appconfig.SetLang and sets the UI culture. IsChinese tests the calling thread's UI
 * culture, and ErrString uses that test to return Chinese or English text for each UpdateErr.
 * Until SetNationFromRegedit has run, IsChinese follows whatever culture the thread started with.
 */
using System.Globalization;
using System.Threading;
using MelteTor.UpdateProgress;
using Microsoft.Win32;

namespace MelteTor.Common
{
    /// <summary>
    /// 界面语言：中文（zh-CN，默认）或英文
    /// </summary>
    internal static class MultiLanguage
    {
        internal static bool IsChinese
        {
            // Checked on every access against the calling thread; any culture name beginning with
            // zh counts, such as zh-TW.
            get { return Thread.CurrentThread.CurrentUICulture.Name.StartsWith("zh"); }
        }

        /// <summary>
        /// 按注册表中保存的语言设置界面语言（所有线程）
        /// </summary>
        internal static void SetNationFromRegedit()
        {
            string lang = null;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Appconfig.RegPath))
            {
                // A missing key leaves lang null, which selects Chinese.
                if (key != null)
                {
                    lang = key.GetValue("Language") as string;
                }
            }

            // Only two cultures can result: a value starting with zh, or no value at all, gives
            // zh-CN; every other value, such as fr-FR, gives en-US.
            CultureInfo culture = new CultureInfo(lang == null || lang.StartsWith("zh") ? "zh-CN" : "en-US");
            // Sets the default for threads in the app domain; the current thread is then set
            // explicitly as well, so it switches at once.
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        internal static string ErrString(UpdateErr err)
        {
            switch (err)
            {
                // None shares the value 0 with Success, so it also returns the Success text.
                case UpdateErr.Success: return IsChinese ? "成功" : "Success";
                case UpdateErr.UnSupportFileType: return IsChinese ? "不支持的文件类型" : "Unsupported file type";
                case UpdateErr.UnSupportFmFileFormat: return IsChinese ? "不支持的固件文件格式" : "Unsupported firmware file format";
                case UpdateErr.FailToOpenComPort: return IsChinese ? "打开通讯端口失败" : "Failed to open the communication port";
                case UpdateErr.SendDataFail: return IsChinese ? "发送数据失败" : "Failed to send data";
                case UpdateErr.RequestDeviceInfoTimeout: return IsChinese ? "读取设备信息超时" : "Reading the device information timed out";
                case UpdateErr.DeviceInfoNotMatch: return IsChinese ? "设备信息不匹配" : "Device information does not match";
                case UpdateErr.DeviceTypeNotMatch: return IsChinese ? "设备类型不匹配" : "Device type does not match";
                case UpdateErr.ToolVersionNotMatch: return IsChinese ? "工具版本与Boot版本不匹配" : "Tool version does not match the boot version";
                case UpdateErr.PLCTypeNotMatch: return IsChinese ? "PLC类型不匹配" : "PLC type does not match";
                case UpdateErr.SerialNotMatch: return IsChinese ? "系列不匹配" : "Series does not match";
                case UpdateErr.ModelTypeNotMatch: return IsChinese ? "机型不匹配" : "Model does not match";
                case UpdateErr.FlashAuthentFail: return IsChinese ? "Flash认证失败" : "Flash authentication failed";
                case UpdateErr.EraseFlashFail: return IsChinese ? "擦除Flash失败" : "Erasing flash failed";
                case UpdateErr.EraseFlashTimeOut: return IsChinese ? "擦除Flash超时" : "Erasing flash timed out";
                case UpdateErr.WriteFlashFail: return IsChinese ? "写入Flash失败" : "Writing flash failed";
                case UpdateErr.WriteFlashTimeOut: return IsChinese ? "写入Flash超时" : "Writing flash timed out";
                case UpdateErr.SystemSleepFail: return IsChinese ? "设置休眠失败" : "Setting the device to sleep failed";
                case UpdateErr.UpdateEndFail: return IsChinese ? "结束升级失败" : "Ending the update failed";
                // Values without a case fall back to the enum name, or to the number when
                // undefined: (UpdateErr)99 gives "99".
                default: return err.ToString();
            }
        }
    }
}
