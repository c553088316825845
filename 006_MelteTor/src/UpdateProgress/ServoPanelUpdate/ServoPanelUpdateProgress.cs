/*
 * Drives a firmware download to a servo panel over a serial port, one request-and-acknowledge
 * exchange at a time. Before the handshake, device check and DownloadData, a caller needs to set
 * the callbacks, connect through SetProtocol and parse the binary file with LoadDataFile, because
 * those steps use the stored port and the parsed file list. DownloadData walks each file marked
 * for download. For each one it erases flash at the first section, then cuts every section into
 * packets framed as command byte, address, payload and a 2-byte CRC. The CRC scratch field is
 * shared by the erase and write framers, and progress is pushed through the stored callbacks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using MelteTor.Common;
using MelteTor.Communication;
using MelteTor.Data;

namespace MelteTor.UpdateProgress.ServoPanelUpdate {
    internal class ServoPanelUpdateProgress : IUpdateProgress {
        #region IUpdateProgress
        public E_ProgressType progressType {
            get { return E_ProgressType.ServoPanel; }
        }

        /// <summary>
        /// Any of the three callbacks may be null; every use below checks before invoking, so
        /// logging and progress simply become no-ops.
        /// </summary>
        public void InitLogFuc(Action<string> showLog,
                               Action<int> setPgValueMax, Action<int> reportPgValue) {
            _mShowLog = showLog;
            _mSetPgValueMax = setPgValueMax;
            _mReportPgValue = reportPgValue;
        }

        private void PrintNormalStr(string str) {
            if (_mShowLog == null) {
                return;
            }
            _mShowLog(str);
        }

        /// <summary>
        /// 上报进度条
        /// </summary>
        /// <param name="value"></param>
        private void ReportPgValue(int value) {
            if (_mReportPgValue != null) {
                _mReportPgValue(value);
            }
        }

        /// <summary>
        /// Only a CommProtocol_DoNetSerialPort is accepted; any other protocol type, or a failed
        /// Connect, gives false, leaving _protocol null or unconnected. commMode is not used.
        /// </summary>
        public bool SetProtocol(ICommProtocol protocol, E_CommMode commMode) {
            _protocol = protocol as CommProtocol_DoNetSerialPort;
            return _protocol != null && _protocol.Connect();
        }

        /// <summary>
        /// 解析文件
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public UpdateErr LoadDataFile(string file) {
            // Fills _fileDownLoad, which DownloadData and SetPgValRange index directly, so this
            // has to succeed before either runs.
            return ServoPanelFile.ParseBinFile(file, out _fileDownLoad);
        }

        /// <summary>
        /// 握手，收到0xCC代表握手成功
        /// </summary>
        /// <returns></returns>
        public UpdateErr ShakeHands() {
            byte recByte;
            // Resends 0x88 until a read returns 0xCC; a failed or different read just loops again,
            // so the only other way out is a write failure.
            do {
                if (!_protocol.WriteByte(0x88)) {
                    return UpdateErr.SendDataFail;
                }
            } while (!_protocol.ReadByte(out recByte) || recByte != 0xcc);
            return UpdateErr.Success;
        }

        /// <summary>
        /// 校验产品型号及版本信息
        /// </summary>
        /// <param name="detailInfo"></param>
        /// <returns></returns>
        public UpdateErr CheckModelVersionInfo(out string detailInfo) {
            detailInfo = "";
            // Waits one second before the query; the reply must be a single byte equal to 0x1f,
            // and detailInfo is always returned empty.
            System.Threading.Thread.Sleep(1000);
            if (!_protocol.WriteByte(0x49)) {
                return UpdateErr.SendDataFail;
            }

            byte recByte;
            if (!Read8(out recByte)) {
                return UpdateErr.RequestDeviceInfoTimeout;
            }
            if (recByte != 0x1f) {
                return UpdateErr.DeviceTypeNotMatch;
            }
            return UpdateErr.Success;
        }

        /// <summary>
        /// 读取一个byte
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool Read8(out byte value) {
            value = 0x00;
            byte[] msg = new byte[1];
            // Succeeds only when exactly one byte arrives; on failure value stays 0.
            if (_protocol.Read(msg, 1) == 1) {
                Array.Reverse(msg);
                value = msg[0];
                return true;
            }
            return false;
        }

        private bool Read16(out UInt16 value) {
            value = 0x0000;
            byte[] msg = new byte[2];
            if (_protocol.Read(msg, 2) == 2) {
                // The wire sends the most significant byte first; reversing before BitConverter
                // turns bytes 0x12, 0x34 into 0x1234 on a little-endian host.
                Array.Reverse(msg);
                value = BitConverter.ToUInt16(msg, 0);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 下载数据
        /// </summary>
        /// <returns></returns>
        public UpdateErr DownloadData() {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            UpdateErr errorNo = UpdateErr.Success;
            // Sets the progress maximum before any packet is sent, so the later increments have a
            // range to fill.
            SetPgValRange();
            // The first failing erase or write aborts the whole download and returns its error
            // without logging the total time.
            for (byte f = 0; f < _fileDownLoad.Count; f++) {
                FileDownLoadStruct fileDown = _fileDownLoad[f];
                if (!fileDown.FileInfo.IsDownload) {
                    continue;
                }
                //擦除区域
                PrintNormalStr(UpdateNotify.EraseFlash);
                errorNo = EraseAllSecFlash(fileDown);
                if (errorNo != UpdateErr.Success) {
                    return errorNo;
                }
                //写段地址的数据
                PrintNormalStr(UpdateNotify.ReadyToDownloadData);
                errorNo = WriteAllSecData(fileDown);
                if (errorNo != UpdateErr.Success) {
                    return errorNo;
                }
            }
            stopwatch.Stop();
            //log总耗时
            PrintNormalStr(string.Format("{0}{1}ms", UpdateNotify.TotalTimeDownload, stopwatch.Elapsed.TotalMilliseconds));
            return errorNo;
        }

        private void SetPgValRange() {
            int sumLen = 0;
            for (byte i = 0; i < _fileDownLoad.Count; i++) {
                if (_fileDownLoad[i].FileInfo.IsDownload) {
                    uint startAddr = _fileDownLoad[i].SecList[0].MemAddr;
                    // The span runs from the first section's start to the last section's end, so
                    // gaps between sections count toward the total; sections 0x1000+0x200 and
                    // 0x3000+0x100 give 0x3100-0x1000 = 0x2100. Each downloaded file needs at
                    // least one section.
                    uint endAddr = _fileDownLoad[i].SecList[_fileDownLoad[i].SecList.Count - 1].MemAddr + _fileDownLoad[i].SecList[_fileDownLoad[i].SecList.Count - 1].SecLen;
                    sumLen += (int)(endAddr - startAddr);
                }
            }
            if (_mSetPgValueMax != null) {
                _mSetPgValueMax(sumLen);
            }
        }

        #region 擦除
        /// <summary>
        /// 擦除所有的段
        /// </summary>
        /// <param name="fileDown"></param>
        /// <returns></returns>
        private UpdateErr EraseAllSecFlash(FileDownLoadStruct fileDown) {
            UpdateErr errorNo;
            int j = 0;
            // Only one erase command is sent, at the first section's memory address; the other
            // sections get no erase command of their own here.
            uint memSecAddr = fileDown.SecList[j].MemAddr;
            errorNo = EraseSecFlash(memSecAddr);
            if (errorNo != UpdateErr.Success) {
                return errorNo;
            }
            return UpdateErr.Success;
        }

        private UpdateErr EraseSecFlash(uint memSecAddr) {
            if (!SendEraseCmd(memSecAddr)) {
                return UpdateErr.SendDataFail;
            }
            // Fixed 500 ms pause between sending the erase frame and starting to poll for the
            // acknowledgement.
            System.Threading.Thread.Sleep(500);
            return ReadEraseAck();
        }

        private bool SendEraseCmd(uint addr) {
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(string.Format("{0}0x{1:X8}", UpdateNotify.EraseAddr, addr));
            }

            //send cmd
            if (!_protocol.WriteByte(0x45)) {
                return false;
            }
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(string.Format("==>{0}0x{1:X2}", Environment.NewLine, (byte)(0x45)));
            }

            //send addr
            byte[] buffer01 = BitConverter.GetBytes(addr);
            Array.Reverse(buffer01);
            if (!_protocol.Write(buffer01, 4)) {
                return false;
            }
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(buffer01);
            }

            //send crc
            ServoCRC.CRC_ResetCRC(ref _crc);
            ServoCRC.CRC_AddByte(ref _crc, 0x45);
            ServoCRC.CRC_AddLong(ref _crc, addr);
            byte[] buffer02 = BitConverter.GetBytes(_crc);
            Array.Reverse(buffer02);
            // The ushort CRC is sent as 2 bytes, high byte first after the reverse.
            if (!_protocol.Write(buffer02, 2)) {
                return false;
            }
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(buffer02);
            }

            return true;
        }

        private UpdateErr ReadEraseAck() {
            byte ack;
            ushort ackCrc;
            // A timeout and a non-0xFC reply both come back false from ReadAck, so both are
            // reported as EraseFlashTimeOut.
            if (!ReadAck(out ack, out ackCrc)) {
                return UpdateErr.EraseFlashTimeOut;
            }
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(string.Format("<== {0}0xFC{0}0x{1:X4}{0}", Environment.NewLine, ackCrc));
            }
            return UpdateErr.Success;
        }

        /// <summary>
        /// 读应答
        /// </summary>
        /// <param name="ack"></param>
        /// <param name="ackCrc"></param>
        /// <returns>应答不是0xFC返回false</returns>
        private bool ReadAck(out byte ack, out ushort ackCrc) {
            ackCrc = 0;
            ack = 0;
            // Polls up to 600 times with 50 ms sleeps, roughly 30 s plus the port's own read
            // waits; the first byte read decides the result, and ackCrc stays 0.
            for (int j = 0; j < 600; j++) {
                if (_protocol.ReadByte(out ack)) {
                    return ack == 0xfc;
                }
                System.Threading.Thread.Sleep(50);
            }
            return false;
        }

        #endregion 擦除

        #region 写数据

        /// <summary>
        /// 写所有的段数据
        /// </summary>
        /// <param name="fileDown"></param>
        /// <returns></returns>
        private UpdateErr WriteAllSecData(FileDownLoadStruct fileDown) {
            for (int i = 0; i < fileDown.SecList.Count; i++) {
                uint memSecAddr = fileDown.SecList[i].MemAddr;
                // File position = common data offset + this file's code offset + the section's
                // file offset; for example 0x100 + 0x2000 + 0x40 = 0x2140.
                uint fileSecAddr = ServoPanelFile.DataOffsetAddr + fileDown.FileInfo.CodeOffsetAddr + fileDown.SecList[i].FileAddr;
                uint secLen = fileDown.SecList[i].SecLen;
                //写一段数据
                UpdateErr errorNo = WriteSecData(memSecAddr, fileSecAddr, secLen);
                if (errorNo != UpdateErr.Success) {
                    return errorNo;
                }
            }
            return UpdateErr.Success;
        }

        private UpdateErr WriteSecData(uint memStartAddr, uint fileSecStartAddr, uint writeLen) {
            UpdateErr errorNo;
            uint memAddr = memStartAddr;
            uint fileAddr = fileSecStartAddr;
            int j = 0;
            int k = 0; //remember the write bytes
            byte[] packBuf;
            // Packet size comes from ServoPanelFile according to the boot version; the memory and
            // file addresses both advance by this size per packet.
            uint packLen = ServoPanelFile.GetPackLenByBootVer();
            // GetDataFram yields the next packet starting at fileAddr, bounded by the section end
            // (fileSecStartAddr + writeLen), and returns false when none remain, which ends the
            // loop.
            while (ServoPanelFile.GetDataFram(packLen, fileAddr, fileSecStartAddr + writeLen, out packBuf)) {
                //write a package
                errorNo = WriteDataPackage(memAddr, packBuf);
                if (errorNo != UpdateErr.Success) {
                    return errorNo;
                }
                memAddr += packLen;
                fileAddr += packLen;
                // Progress is reported as bytes since the last report. Because k is added after
                // this check, the 10th packet with packLen 256 reports 9*256 = 2304 and resets; k
                // then becomes 256 and carries into the next report.
                if (++j == 10) {
                    ReportPgValue(k);
                    j = 0;
                    k = 0;
                }
                k += (int)packLen;
            }
            // After the section's last packet, 0x51 is sent with no result check and no reply
            // awaited, then the remaining byte count is reported.
            _protocol.WriteByte(0x51);
            ReportPgValue(k);
            return UpdateErr.Success;
        }

        private UpdateErr WriteDataPackage(uint addr, byte[] packBuf) {
            if (SendWriteDataFromCmd(addr, packBuf)) {
                return BusWriteAck();
            }
            return UpdateErr.SendDataFail;
        }

        private UpdateErr BusWriteAck() {
            byte ack;
            // Same 600 × 50 ms polling as ReadAck, but a received byte other than 0xFC is reported
            // as WriteFlashFail, kept apart from the timeout case.
            for (int j = 0; j < 600; j++) {
                if (_protocol.ReadByte(out ack)) {
                    if (ack == 0xfc) {
                        return UpdateErr.Success;
                    }
                    return UpdateErr.WriteFlashFail; //negative ack
                }
                System.Threading.Thread.Sleep(50);
            }
            return UpdateErr.WriteFlashTimeOut;
        }

        /// <summary>
        /// 从应用程序发送写数据命令
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        private bool SendWriteDataFromCmd(uint addr, byte[] buffer) {
            if (Appconfig.LogMode == 1) {
                // The logged range end is addr plus the packet length, one past the last byte
                // written.
                Log.WriteUILog(string.Format("{0}0x{1:X8}-0x{2:X8}", UpdateNotify.WriteAddr, addr, addr + buffer.Length));
            }

            //send cmd
            if (!_protocol.WriteByte(0x57)) {
                return false;
            }
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(string.Format("==>{0}0x{1:X2}", Environment.NewLine, (byte)(0x57)));
            }

            //send addr
            byte[] buffer01 = BitConverter.GetBytes(addr);
            Array.Reverse(buffer01);
            if (!_protocol.Write(buffer01, 4)) {
                return false;
            }
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(buffer01);
            }

            //send val
            if (!_protocol.Write(buffer, buffer.Length)) {
                return false;
            }
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(buffer);
            }

            //send crc
            ServoCRC.CRC_ResetCRC(ref _crc);
            ServoCRC.CRC_AddByte(ref _crc, 0x57);
            ServoCRC.CRC_AddLong(ref _crc, addr);
            ServoCRC.CRC_AddByteArray(ref _crc, buffer, buffer.Length);
            byte[] buffer02 = BitConverter.GetBytes(_crc);
            Array.Reverse(buffer02);
            if (!_protocol.Write(buffer02, 2)) {
                return false;
            }
            if (Appconfig.LogMode == 1) {
                Log.WriteUILog(buffer02);
            }
            return true;
        }
        #endregion 写数据

        #endregion IUpdateProgress

        #region field
        private CommProtocol_DoNetSerialPort _protocol;
        /// <summary>
        /// Scratch CRC reused by both frame builders and reset at the start of each frame, so it
        /// only holds the CRC of the frame being built.
        /// </summary>
        private ushort _crc;

        private Action<string> _mShowLog;
        private Action<int> _mSetPgValueMax;
        private Action<int> _mReportPgValue;

        /// <summary>
        /// Set by LoadDataFile; entries whose FileInfo.IsDownload is false are skipped by both the
        /// progress range and the download.
        /// </summary>
        private List<FileDownLoadStruct> _fileDownLoad; //文件下载信息
        #endregion field
    }
}
