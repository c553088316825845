/*
 * Loads a CANopen firmware image into a static buffer, reads its model information block and
 * splits the whole image into fixed-size sections for flashing. ParseBinFile has to run first,
 * since GroupData and GetDataFram both read the buffer it stores. Each byte of the model block is
 * rotated right by three bits before the bytes are laid over a CANMODELINFO struct.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MelteTor.Common;
using MelteTor.Data;
using MelteTor.Data.VFD;

namespace MelteTor.UpdateProgress.VFDUpdate.CANopen {
    internal class CANopenFile {
        private static byte[] _mBuffer;

        internal static UpdateErr ParseBinFile(string fileName, out CANMODELINFO fmInfo) {
            _mBuffer = File.ReadAllBytes(fileName);
            // Always returns Success; a file shorter than 0x800 plus the struct size makes the
            // byte reads throw instead.
            GetSysModeInfo(GetSysInfoAddr(), out fmInfo);
            return UpdateErr.Success;
        }


        private static unsafe void GetSysModeInfo(uint startAddr, out CANMODELINFO fmInfo) {
            fmInfo = new CANMODELINFO();
            int fmInfoLen = sizeof(CANMODELINFO);
            byte[] buffer = new byte[fmInfoLen];
            // Each byte is rotated right by 3 bits within 8 bits: 0x09 >> 3 gives 0x01, 0x09 << 5
            // gives 0x120, and the byte cast keeps 0x20 | 0x01 = 0x21.
            for (uint i = startAddr; i < startAddr + fmInfoLen; i++) {
                int tmp = _mBuffer[i];
                tmp = (tmp >> 3) | (tmp << 5);
                buffer[i - startAddr] = (byte)tmp;
            }
            // Pinning the buffer lets its bytes be copied straight into the struct in the struct's
            // in-memory field layout.
            fixed (byte* p = buffer) {
                fmInfo = *(CANMODELINFO*)p;
            }
        }

        /// <summary>
        /// 获取发送流水字节数 
        /// </summary>
        /// <returns></returns>
        internal static uint GetPackLenByBootVer(ushort serial, ushort bootVer) {
            // Frame size is fixed at 1024 bytes.
            return 1024;
        }

        /// <summary>
        /// 写入的固件的首地址
        /// </summary>
        /// <param name="serial">机型代码</param>
        /// <param name="bootVer">bootloader代码</param>
        /// <returns></returns>
        internal static uint GetFlashAddr(ushort serial, ushort bootVer) {
            return 0x8000;
        }
        /// <summary>
        /// 系统模块信息所在的其实地址
        /// </summary>
        /// <returns></returns>
        internal static uint GetSysInfoAddr() {
            return 0x800;
        }

        /// <summary>
        /// 按照协议分组
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="bootVer"></param>
        /// <param name="secInfoLst"></param>
        internal static void GroupData(ushort serial, ushort bootVer, out List<SecInfo_Basic> secInfoLst) {
            secInfoLst = new List<SecInfo_Basic>();
            //包的大小
            uint packLen = GetPackLenByBootVer(serial, bootVer);
            //段的地址
            uint segAddr = GetFlashAddr(serial, bootVer);

            //段的个数
            uint secCount = (uint)(_mBuffer.Length / packLen);
            // The section count rounds up; a 2500-byte image gives 2 full sections plus one more,
            // and an empty image gives none.
            if (_mBuffer.Length % packLen != 0) {
                secCount++;
            }

            for (int i = 0; i < secCount; i++) {
                // The last section takes what remains and every other is packLen long; for 2500
                // bytes the lengths are 1024, 1024 and 452, file offsets 0, 1024 and 2048, flash
                // addresses 0x8000, 0x8400 and 0x8800.
                SecInfo_Basic secBasicInfo = new SecInfo_Basic
                {
                    SecLen = i == secCount - 1 ? (uint)(_mBuffer.Length - (i * packLen)) : packLen,
                    FileAddr = (uint)(i * packLen),
                    MemAddr = (uint)(segAddr + (i * packLen))
                };
                secInfoLst.Add(secBasicInfo);
            }
        }


        /// <remarks>获取某个地址的数据帧 并且检查是否超出段</remarks>
        /// <param name="perLen">包的长度</param>
        /// <param name="fileAddr">起始地址</param>
        /// <param name="secEndAddr">结束</param>
        internal static bool GetDataFram(uint perLen, uint fileAddr, uint secEndAddr, out byte[] packBuf) {
            packBuf = new byte[perLen];
            // As in the servo file, only the start address is checked, packBuf stays zero-filled
            // on false, and a full perLen bytes is copied otherwise.
            if (fileAddr >= secEndAddr) {
                return false;
            }
            Array.Copy(_mBuffer, fileAddr, packBuf, 0, perLen);
            return true;
        }
    }
}
