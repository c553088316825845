/*
 * Reads a servo firmware package into a static buffer and turns it into download jobs, one per
 * entry in the package's file table, each holding its slice of the segment table. ParseBinFile
 * loads the file and rejects a version above 1 or a failing trailing CRC. It then reads the header
 * offsets and passes them to ParseFileInformations and ParseDownloadSection. The bytes stay in
 * _mBuffer afterwards, so GetDataFram reads frames from the package parsed last and needs
 * ParseBinFile to have run first. DataOffsetAddr likewise holds the code stream offset of the last
 * parsed package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MelteTor.Common;
using MelteTor.Data;

namespace MelteTor.UpdateProgress.ServoPanelUpdate {
    internal class ServoPanelFile {
        private const UInt32 _fileVer = 1;
        /// <summary>
        /// Whole package contents, replaced on each ParseBinFile call and read by every other
        /// static method here.
        /// </summary>
        private static byte[] _mBuffer;
        internal static uint DataOffsetAddr;

        /// <summary>
        /// 解析文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileDowns"></param>
        /// <returns></returns>
        internal static UpdateErr ParseBinFile(string fileName, out List<FileDownLoadStruct> fileDowns) {
            fileDowns = new List<FileDownLoadStruct>();
            _mBuffer = File.ReadAllBytes(fileName);
            //文件头
            uint ver = BitConverter.ToUInt32(_mBuffer, 0);
            // Versions 0 and 1 are accepted; a newer one returns before the CRC is checked.
            if (ver > _fileVer) { //文件格式不能支持
                return UpdateErr.UnSupportFmFileFormat;
            }
            //CRC检查
            byte crc1;
            byte crc2;
            // The CRC covers every byte except the last two, which hold the stored checksum: the
            // second-to-last byte must equal crc2 and the last byte crc1.
            Utility.CRC16(_mBuffer, _mBuffer.Length - 2, out crc1, out crc2);
            if (_mBuffer[_mBuffer.Length - 2] != crc2 || _mBuffer[_mBuffer.Length - 1] != crc1) {
                return UpdateErr.UnSupportFmFileFormat;
            }

            // The header is a run of 32-bit words: version at 0, servo type at 4, file table at 8,
            // segment table at 0x0c, code stream at 16; the servo type is later narrowed to
            // ushort, dropping its upper 16 bits.
            uint servoType = BitConverter.ToUInt32(_mBuffer, 0x04);
            //段信息存储地址
            uint segmentInfoOffsetAddr = BitConverter.ToUInt32(_mBuffer, 0x0c);
            //文件信息存储地址
            uint fileInfoOffsetAddr = BitConverter.ToUInt32(_mBuffer, 0x08);
            //码流存储的地址
            uint msgFileOffsetAddr = BitConverter.ToUInt32(_mBuffer, 16);
            DataOffsetAddr = msgFileOffsetAddr;
            //得到文件信息
            List<FileInfomation> fileInfomations = ParseFileInformations(fileInfoOffsetAddr);

            //段信息存储的总地址
            List<SecInfo_Basic> downloadSecLst = ParseDownloadSection(segmentInfoOffsetAddr);

            //将段对应的地址和本地地址相同的保存起来
            for (int i = 0; i < fileInfomations.Count; i++) {
                FileDownLoadStruct fileDown = new FileDownLoadStruct
                {
                    FileInfo = fileInfomations[i],
                    ServoType = (ushort)servoType,
                    FMInfo = new Servo.DS5EFWINFO(),
                    ModelInfo = new Servo.DS5EMODELINFO()
                };
                //对应段信息
                if (downloadSecLst.Count >= fileInfomations[i].SegmentIndex + fileInfomations[i].SegmentCount) {
                    fileDown.SecList = downloadSecLst.GetRange((int)fileInfomations[i].SegmentIndex, (int)fileInfomations[i].SegmentCount);
                }
                fileDowns.Add(fileDown);
            }
            return UpdateErr.Success;
        }

        /// <summary>
        /// 段信息存储地址（一个段占用12个字节，包含段在文件中地址，待删除段在Eeprom中的地址，段长度）
        /// </summary>
        /// <param name="segmentOffsetAddr"></param>
        /// <returns></returns>
        private static List<SecInfo_Basic> ParseDownloadSection(uint segmentOffsetAddr) {
            // The table is a 32-bit segment count followed by 12-byte records of file address,
            // memory address and length; record i starts at offset + 4 + i * 12.
            uint secCnt = BitConverter.ToUInt32(_mBuffer, (int)(segmentOffsetAddr));
            List<SecInfo_Basic> downloadSecLst = new List<SecInfo_Basic>();
            int pos = (int)segmentOffsetAddr + 4;
            for (int i = 0; i < secCnt; i++) {
                SecInfo_Basic secInfo = new SecInfo_Basic
                {
                    FileAddr = BitConverter.ToUInt32(_mBuffer, pos + i * 12),
                    MemAddr = BitConverter.ToUInt32(_mBuffer, pos + 4 + i * 12),
                    SecLen = BitConverter.ToUInt32(_mBuffer, pos + 8 + i * 12)
                };
                downloadSecLst.Add(secInfo);
            }
            return downloadSecLst;
        }

        /// <summary>
        /// The file table is a 32-bit count followed by 24-byte records of six 32-bit fields,
        /// record i starting at offset + 4 + i * 24; every entry comes back marked for download.
        /// </summary>
        private static List<FileInfomation> ParseFileInformations(uint fileInfoOffsetAddr) {
            uint fileCnt = BitConverter.ToUInt32(_mBuffer, (int)(fileInfoOffsetAddr));
            List<FileInfomation> lst = new List<FileInfomation>();
            int pos = (int)fileInfoOffsetAddr + 4;
            for (int i = 0; i < fileCnt; i++) {
                FileInfomation info = new FileInfomation
                {
                    Type = BitConverter.ToUInt32(_mBuffer, pos + i * 24),
                    SegmentIndex = BitConverter.ToUInt32(_mBuffer, pos + 4 + i * 24),
                    SegmentCount = BitConverter.ToUInt32(_mBuffer, pos + 8 + i * 24),
                    CPU = BitConverter.ToUInt32(_mBuffer, pos + 12 + i * 24),
                    CodeOffsetAddr = BitConverter.ToUInt32(_mBuffer, pos + 16 + i * 24),
                    FMAddr = BitConverter.ToUInt32(_mBuffer, pos + 20 + i * 24),
                    IsDownload = true
                };
                lst.Add(info);
            }
            return lst;
        }

        /// <summary>
        /// 获取发送流水字节数 
        /// </summary>
        /// <returns></returns>
        internal static uint GetPackLenByBootVer() {
            // Frame size is fixed at 2048 bytes.
            return 2048;
        }
        /// <summary>
        /// 获取某个地址的数据帧 并且检查是否超出段
        /// </summary>
        /// <param name="perLen">包的长度</param>
        /// <param name="fileAddr">起始地址</param>
        /// <param name="secEndAddr">结束</param>
        /// <param name="packBuf">包数据</param>
        /// <returns></returns>
        internal static bool GetDataFram(uint perLen, uint fileAddr, uint secEndAddr, out byte[] packBuf) {
            packBuf = new byte[perLen];
            // Only the start address is compared with the section end; on false, packBuf is still
            // a zero-filled array of perLen bytes.
            if (fileAddr >= secEndAddr) {
                return false;
            }
            // A full perLen bytes is copied whatever the distance to secEndAddr; Array.Copy throws
            // if the buffer holds fewer bytes from fileAddr on.
            Array.Copy(_mBuffer, fileAddr, packBuf, 0, perLen);
            return true;
        }

    }
}
