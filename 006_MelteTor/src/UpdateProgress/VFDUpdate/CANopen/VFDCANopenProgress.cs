/*
 * Updates a frequency converter over CANopen by reusing the bootloader steps of its PLC base
 * class. LoadDataFile parses the binary file into model information and splits it into sections.
 * DownloadData must run after it, because it reads the section list that LoadDataFile fills. The
 * class lists IUpdateProgress again, so calls through that interface reach these new members and
 * not the hidden base ones.
 */
using System.Collections.Generic;
using MelteTor.Data;
using MelteTor.Data.VFD;

namespace MelteTor.UpdateProgress.VFDUpdate.CANopen
{
    /// <summary>
    /// 变频器（CANopen）升级：文件由 CANopenFile 分包（1024字节，Flash地址0x8000起），
    /// 用 PLCUpdateProgress 的 PLC Bootloader 命令下载（握手、Flash认证、擦除、写入、EOT），走串口
    /// </summary>
    class VFDCANopenProgress : PLCUpdate.PLCUpdateProgress, IUpdateProgress
    {
        private CANMODELINFO _modelInfo;
        private List<SecInfo_Basic> _secInfoLst;

        public new E_ProgressType progressType
        {
            get { return E_ProgressType.VFDCANopen; }
        }

        public new UpdateErr LoadDataFile(string file)
        {
            // The parse result is returned only after grouping, which uses the serial and boot
            // version read from the file.
            UpdateErr err = CANopenFile.ParseBinFile(file, out this._modelInfo);
            CANopenFile.GroupData(this._modelInfo.Serial, this._modelInfo.BootVer, out this._secInfoLst);
            return err;
        }

        public new UpdateErr DownloadData()
        {
            PrintNormalStr(UpdateNotify.ReadyToDownloadData);
            // The summed section lengths become the progress maximum, so the per-section reports
            // below add up to exactly a full bar.
            uint total = 0;
            foreach (SecInfo_Basic secInfo in this._secInfoLst)
            {
                total += secInfo.SecLen;
            }
            if (m_setPgValueMax != null)
                m_setPgValueMax((int)total);

            //擦除
            UpdateErr err = EraseSecFlash(this._secInfoLst[0].MemAddr, total);
            if (err != UpdateErr.Success)
            {
                return err;
            }

            //逐包写入
            foreach (SecInfo_Basic secInfo in this._secInfoLst)
            {
                byte[] packBuf;
                // Copies the section's bytes from file offset FileAddr up to FileAddr + SecLen
                // into packBuf.
                CANopenFile.GetDataFram(secInfo.SecLen, secInfo.FileAddr, secInfo.FileAddr + secInfo.SecLen, out packBuf);
                // Authentication is repeated before every section write; the first failed
                // authentication or write ends the download with that error, and EOT is not sent.
                err = FlashAuthent();
                if (err == UpdateErr.Success)
                {
                    err = WritePackData(secInfo.MemAddr, packBuf);
                }
                if (err != UpdateErr.Success)
                {
                    return err;
                }
                ReportPgValue((int)secInfo.SecLen);
            }

            return EOT();
        }
    }
}
