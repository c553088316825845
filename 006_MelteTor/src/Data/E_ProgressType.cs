namespace MelteTor.Data
{
    /// <summary>
    /// 升级的设备类型
    /// </summary>
    public enum E_ProgressType
    {
        PLC,
        ServoMotor,
        ServoPanel,
        VFDCANopen,
        Servo,
        LD,
        StepDriver,
        VFDEtherCAT
    }

    /// <summary>
    /// 通讯方式：串口 / 网口
    /// </summary>
    public enum E_CommMode
    {
        Coms,
        Eth
    }

    /// <summary>
    /// 固件文件类型：.bin 整体烧写，.sys 按段烧写
    /// </summary>
    public enum E_FileType
    {
        Bin,
        Sys
    }

    /// <summary>
    /// PLC下载模式：0 强制下载（不校验PLC类型、系列、机型），其余为正常下载
    /// </summary>
    public enum E_DownloadMode
    {
        Force = 0,
        Normal = 1
    }
}
