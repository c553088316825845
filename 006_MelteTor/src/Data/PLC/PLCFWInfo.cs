using System.Runtime.InteropServices;

namespace MelteTor.Data.PLC
{
    /// <summary>
    /// 固件适用的PLC信息（.sys 文件头，见 PLCFile）
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PLCFWInfo
    {
        public byte PLCType;
        public byte PLCSeries;
        public byte PLCModel;
        public byte PLCLowestVerNo;
        public byte PLCHighestVerNo;
        public byte SeriesLowestVerNo;
        public byte SeriesHighestVerNo;
        public byte ModelLowestVerNo;
        public byte ModelHighestVerNo;
    }

    /// <summary>
    /// 设备应答的模块信息：应答帧 01 + 本结构(32字节) + 校验和，共34字节
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct PLCFModuleInfo
    {
        public byte PLCType;
        public byte PLCSeries;
        public byte PLCModel;
        public byte PLCLowestVerNo;
        public byte PLCHighestVerNo;
        public byte SeriesLowestVerNo;
        public byte SeriesHighestVerNo;
        public byte ModelLowestVerNo;
        public byte ModelHighestVerNo;
        /// <summary>Bootloader版本，须与升级工具版本一致</summary>
        public byte BootVersion;
        public fixed byte Reserved[22];
    }

    /// <summary>
    /// Bootloader命令：帧格式 01 命令 [参数] 校验和（除首字节外各字节之和的低8位）；
    /// 握手 "ABCDE01234" 应答 "ZYXWV98765"；单字节 04 (EOT) 结束升级，应答 04；其余命令应答 06 (ACK)
    /// </summary>
    public enum Mode_Command : byte
    {
        /// <summary>请求设备信息，应答 01 + PLCFModuleInfo + 校验和</summary>
        RequestReadInfo = 0x49,
        /// <summary>Flash操作认证，每次擦除、写入前发送</summary>
        FlashAuthent = 0x41,
        /// <summary>擦除：起始地址(4字节) 长度(4字节)，小端</summary>
        EraseFlash = 0x45,
        /// <summary>写入：地址(4字节，小端) 数据</summary>
        SendData = 0x57,
        /// <summary>进入休眠（.sys 文件下载完后）</summary>
        Sleep = 0x53
    }
}
