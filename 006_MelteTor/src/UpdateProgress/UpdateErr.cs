/*
 * Lists update results. None and Success are both 0, so either one means no error; the rest count
 * up from 1, ending with UpdateEndFail at 18.
 */
namespace MelteTor.UpdateProgress
{
    /// <summary>
    /// 升级结果（文字见 MultiLanguage.ErrString）
    /// </summary>
    public enum UpdateErr
    {
        None = 0,
        Success = None,
        UnSupportFileType,
        UnSupportFmFileFormat,
        FailToOpenComPort,
        SendDataFail,
        RequestDeviceInfoTimeout,
        DeviceInfoNotMatch,
        DeviceTypeNotMatch,
        ToolVersionNotMatch,
        PLCTypeNotMatch,
        SerialNotMatch,
        ModelTypeNotMatch,
        FlashAuthentFail,
        EraseFlashFail,
        EraseFlashTimeOut,
        WriteFlashFail,
        WriteFlashTimeOut,
        SystemSleepFail,
        UpdateEndFail
    }
}
