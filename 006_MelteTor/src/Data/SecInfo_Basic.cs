/*
 * Plain data records for firmware downloads. SecInfo_Basic describes one section as PLCFile reads
 * it from a .sys section table. FileDownLoadStruct groups a file's FileInfomation, servo firmware
 * and model records, and its section list.
 */
using System.Collections.Generic;

namespace MelteTor.Data
{
    /// <summary>
    /// 段信息：段在文件中的地址，在Flash中的地址，段长度
    /// </summary>
    public struct SecInfo_Basic
    {
        /// <summary>
        /// Offset in the loaded file buffer where the section's data starts.
        /// </summary>
        public uint FileAddr;
        public uint MemAddr;
        /// <summary>
        /// Section length in bytes, read from the third uint of the table entry.
        /// </summary>
        public uint SecLen;
    }

    /// <summary>
    /// 固件文件中一个文件的信息
    /// </summary>
    public struct FileInfomation
    {
        public uint Type;
        public uint SegmentIndex;
        public uint SegmentCount;
        public uint CPU;
        public uint CodeOffsetAddr;
        public uint FMAddr;
        public bool IsDownload;
    }

    /// <summary>
    /// 一个文件的下载信息
    /// </summary>
    public struct FileDownLoadStruct
    {
        public FileInfomation FileInfo;
        public ushort ServoType;
        public Servo.DS5EFWINFO FMInfo;
        public Servo.DS5EMODELINFO ModelInfo;
        public List<SecInfo_Basic> SecList;
    }

    /// <summary>
    /// 伺服（DS5E）固件结构
    /// </summary>
    public static class Servo
    {
        public struct DS5EFWINFO
        {
        }

        public struct DS5EMODELINFO
        {
        }
    }
}
