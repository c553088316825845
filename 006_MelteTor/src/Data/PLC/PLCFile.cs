/*
 * Loads a PLC firmware file into one static buffer and serves it in packets. ParsePLCFile reads
 * the whole file and, for .sys, the header and section table; the packet methods then copy slices
 * from that buffer. ParsePLCFile must run first, and each call replaces the buffer that all later
 * packet calls read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MelteTor.UpdateProgress;

namespace MelteTor.Data.PLC
{
    /// <summary>
    /// PLC固件文件。
    /// .bin：整个文件从Flash地址0开始写入，每包256字节。
    /// .sys：0x00 文件格式版本(uint)；0x04 PLCFWInfo；0x10 段数(uint)；0x14 起每段12字节
    ///       （段在文件中的地址，在Flash中的地址，段长度，均为uint小端）；段数据按文件地址存放，每包1024字节。
    /// </summary>
    internal class PLCFile
    {
        private const uint _fileVer = 1;
        private const uint _binPackLen = 256;
        private const uint _sysPackLen = 1024;
        private static byte[] _mBuffer;

        internal static unsafe UpdateErr ParsePLCFile(string fileName, E_CommMode commMode, E_DownloadMode downloadMode,
            out int fileVersion, out PLCFWInfo fwInfo, out object secInfo, out E_FileType fileType)
        {
            fileVersion = 0;
            fwInfo = new PLCFWInfo();
            secInfo = null;
            fileType = E_FileType.Bin;

            // Extension matching ignores case, so .BIN is accepted.
            string ext = Path.GetExtension(fileName).ToLower();
            if (ext != ".bin" && ext != ".sys")
            {
                return UpdateErr.UnSupportFileType;
            }

            _mBuffer = File.ReadAllBytes(fileName);
            if (ext == ".bin")
            {
                // A .bin file has no header, so version stays 0, fwInfo stays zero and secInfo
                // stays null.
                return UpdateErr.Success;
            }

            fileType = E_FileType.Sys;
            fileVersion = (int)BitConverter.ToUInt32(_mBuffer, 0);
            if (fileVersion > _fileVer)
            {
                return UpdateErr.UnSupportFmFileFormat;
            }
            fixed (byte* p = _mBuffer)
            {
                // Copies the nine packed bytes at 0x04..0x0C straight into the struct; fixed pins
                // the array while the pointer is in use.
                fwInfo = *(PLCFWInfo*)(p + 0x04);
            }

            List<SecInfo_Basic> secLst = new List<SecInfo_Basic>();
            uint secCnt = BitConverter.ToUInt32(_mBuffer, 0x10);
            for (int i = 0; i < secCnt; i++)
            {
                // Entry i sits at 0x14 + 12 * i, so the third entry (i = 2) starts at 0x2C.
                int pos = 0x14 + i * 12;
                secLst.Add(new SecInfo_Basic
                {
                    FileAddr = BitConverter.ToUInt32(_mBuffer, pos),
                    MemAddr = BitConverter.ToUInt32(_mBuffer, pos + 4),
                    SecLen = BitConverter.ToUInt32(_mBuffer, pos + 8)
                });
            }
            // The list is returned as object; GetActualDownloadSecInfo casts it back.
            secInfo = secLst;
            return UpdateErr.Success;
        }

        /// <summary>
        /// 实际要下载的段
        /// </summary>
        internal static List<SecInfo_Basic> GetActualDownloadSecInfo(int fileVersion, E_DownloadMode downloadMode, object secInfo)
        {
            return (List<SecInfo_Basic>)secInfo;
        }

        internal static uint GetBinDataTotalLen()
        {
            return (uint)_mBuffer.Length;
        }

        /// <summary>
        /// 取 .bin 文件 writeAddr 处的一包数据，writeAddr 移到下一包
        /// </summary>
        internal static bool GetBinDataFram(ref uint writeAddr, out byte[] packBuf)
        {
            return GetPack(_binPackLen, ref writeAddr, (uint)_mBuffer.Length, out packBuf);
        }

        /// <summary>
        /// 取 .sys 文件 fileAddr 处的一包数据（不超出段尾 secEndAddr）
        /// </summary>
        internal static bool GetDataFram(uint fileAddr, uint secEndAddr, out byte[] packBuf)
        {
            // fileAddr is passed by value here, so the caller's address is not moved; secEndAddr
            // is exclusive.
            return GetPack(_sysPackLen, ref fileAddr, secEndAddr, out packBuf);
        }

        private static bool GetPack(uint packLen, ref uint fileAddr, uint endAddr, out byte[] packBuf)
        {
            packBuf = null;
            if (fileAddr >= endAddr)
            {
                return false;
            }
            // The last packet is cut to what remains. A 600-byte .bin file gives packets of 256,
            // 256 and 88 bytes as the address moves 0, 256, 512, 768, and the next call returns
            // false.
            packBuf = new byte[Math.Min(packLen, endAddr - fileAddr)];
            Array.Copy(_mBuffer, fileAddr, packBuf, 0, packBuf.Length);
            // Advances by the full packet length even after a short last packet, which lands at or
            // past endAddr, so the following call stops.
            fileAddr += packLen;
            return true;
        }
    }
}
