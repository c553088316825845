/*
 * Drives a firmware download to a PLC over a serial or Ethernet link, using byte-framed commands
 * that the device answers with a single byte. SetProtocol stores the link and connects.
 * LoadDataFile parses the image and fills the file version, firmware info, section data and file
 * type that later steps read, so both calls must come before the exchanges that use them.
 * ShakeHands swaps fixed ten-byte texts, CheckModelVersionInfo fetches a 34-byte device record and
 * matches it against the file, and DownloadData erases and writes flash, then sends sleep and
 * end-of-transmission. Most commands get up to five attempts, each command kind sets its own read
 * timeout on the shared protocol, and logging and progress go through static callbacks shared by
 * every instance.
 */
using MelteTor.Communication;
using MelteTor.Common;
using MelteTor.Data;
using MelteTor.Data.PLC;
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;


namespace MelteTor.UpdateProgress.PLCUpdate
{
    /// <summary>
    /// Every command frame built here starts with byte 1, then the command code, then any payload,
    /// and ends with a CheckSum byte over everything after the first byte.
    /// </summary>
    class PLCUpdateProgress : IUpdateProgress
    {
        /// <summary>
        /// Handshake text sent by ShakeHands; its ten ASCII bytes match the fixed write length used
        /// there.
        /// </summary>
        private const string _CALL = "ABCDE01234";
        /// <summary>
        /// Reply ShakeHands waits for; a reply that differs in any byte just causes the call text
        /// to be sent again.
        /// </summary>
        private const string _RECALL = "ZYXWV98765";
        /// <summary>
        /// Must equal byte 10 of the device record, otherwise Check reports ToolVersionNotMatch.
        /// </summary>
        private const byte _toolVersion = 1;
        private const byte _debugVersion = 11;
        /// <summary>
        /// Attempt limit for the retry loops; after five failures the error from the last attempt
        /// is returned.
        /// </summary>
        private const int RETRY = 5;

        private ICommProtocol _protocol;
        private int _fileVersion;
        /// <summary>
        /// Identity and version ranges from the loaded file; Check compares the device record
        /// against these.
        /// </summary>
        private PLCFWInfo _fwInfo;
        /// <summary>
        /// Section data filled by LoadDataFile and passed on unchanged to GetActualDownloadSecInfo.
        /// </summary>
        private object _secInfo = null;
        /// <summary>
        /// Bin files skip the device record check and the sleep command, and use the flat download
        /// path instead of per-section writes.
        /// </summary>
        private E_FileType _fileType;
        private E_CommMode _commMode;

        /// <summary>
        /// Static, so calling InitLogFuc on any instance rewires logging and progress for all
        /// instances.
        /// </summary>
        private static Action<string> m_showLog;
        protected static Action<int> m_setPgValueMax;
        private static Action<int> m_reportPgValue;

        #region Public
        public E_ProgressType progressType
        {
            get { return E_ProgressType.PLC; }
        }

        /// <summary>
        /// Any callback may be null; PrintNormalStr, ReportPgValue and the download methods check
        /// before calling.
        /// </summary>
        public void InitLogFuc(Action<string> showLog, Action<int> setPgValueMax, Action<int> reportPgValue)
        {
            PLCUpdateProgress.m_showLog = showLog;
            PLCUpdateProgress.m_setPgValueMax = setPgValueMax;
            PLCUpdateProgress.m_reportPgValue = reportPgValue;
        }

        protected void PrintNormalStr(string str)
        {
            if (m_showLog == null)
                return;
            m_showLog(str);
        }

        protected void ReportPgValue(int value)
        {
            if (m_reportPgValue != null)
                m_reportPgValue(value);
        }

        /// <summary>
        /// Must run before any exchange, since every command uses _protocol. The comm mode also
        /// decides the handshake delay, the authentication timeout and which concrete reader Read8
        /// uses. The result is whatever Connect returns.
        /// </summary>
        public bool SetProtocol(ICommProtocol protocol, E_CommMode commMode)
        {
            _commMode = commMode;
            _protocol = protocol;
            return _protocol.Connect();
        }

        public UpdateErr LoadDataFile(string file)
        {
            // Fills all five out fields as one set, so a later call replaces every value from an
            // earlier file.
            return PLCFile.ParsePLCFile(file, _commMode, (E_DownloadMode)Appconfig.PLC_DownloadMode, out _fileVersion, out _fwInfo, out _secInfo, out _fileType);
        }

        public UpdateErr ShakeHands()
        {
            // On Ethernet each call waits one second before the first send.
            if (_commMode == E_CommMode.Eth)
                System.Threading.Thread.Sleep(1000);

            byte[] callBuffer = Encoding.ASCII.GetBytes(_CALL);
            // There is no attempt cap. The loop ends only on a matching reply, a failed write, or
            // a socket error other than a timeout. A short read or a different text sends the call
            // again.
            while (true)
            {
                try
                {
                    if (!_protocol.Write(callBuffer, 10))
                    {
                        return UpdateErr.SendDataFail;
                    }
                    byte[] recvhandShakeBuffer = new byte[10];
                    int n = _protocol.Read(recvhandShakeBuffer, 10);
                    if (n == 10 && Encoding.ASCII.GetString(recvhandShakeBuffer).Equals(_RECALL))
                    {
                        return UpdateErr.Success;
                    }
                }
                catch (System.Net.Sockets.SocketException se)
                {
                    // Timeout errors restart the loop; any other socket error goes up to the
                    // caller.
                    if (se.SocketErrorCode == System.Net.Sockets.SocketError.TimedOut)
                        continue;
                    else
                        throw se;
                }
            }
        }

        /// <summary>
        /// Sends only the three-byte read-info frame. The reply is read by the caller,
        /// CheckModelVersionInfo.
        /// </summary>
        private UpdateErr SendReadInfoRequest()
        {
            //发送请求设备信息命令
            byte[] recvInfoBuffer = new byte[3];
            recvInfoBuffer[0] = 1;
            recvInfoBuffer[1] = (byte)Mode_Command.RequestReadInfo;
            // num is 2, so the sum covers byte 1 alone and the checksum equals the command code.
            recvInfoBuffer[2] = CheckSum(recvInfoBuffer, recvInfoBuffer.Length - 1);
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog(string.Format("{0}", "ReadInfo"));
                Log.WriteUILog("==>");
                Log.WriteUILog(recvInfoBuffer);
            }
            if (_protocol.Write(recvInfoBuffer, recvInfoBuffer.Length))
            {
                return UpdateErr.Success;
            }
            else
            {
                return UpdateErr.SendDataFail;
            }
        }

        /// <summary>
        /// Validates the 34-byte device record against _fwInfo. The steps run in order: header and
        /// checksum, boot version, identity fields, then three version ranges. The first failure
        /// decides the result.
        /// </summary>
        private unsafe UpdateErr Check(byte[] receivedBuffer, out string detailInfo)
        {
            detailInfo = "";

            // When PLC_NoVerCheck is set, the record is not inspected at all.
            if (Appconfig.PLC_NoVerCheck)
            {
                return UpdateErr.Success;
            }

            // Sums bytes 1 through Length-3 (1 to 31 for a 34-byte record) into a ushort and keeps
            // the low byte, which must match byte 33.
            ushort sum = 0;
            for (int i = 1; i < receivedBuffer.Length - 2; i++)
            {
                sum += receivedBuffer[i];
            }

            if (receivedBuffer[0] != 1 || (byte)sum != receivedBuffer[33])
            {
                detailInfo = UpdateNotify.VaildDeviceInfo;
                return UpdateErr.DeviceInfoNotMatch;
            }
            else if (receivedBuffer[10] != _toolVersion)
            {
                detailInfo = UpdateNotify.BootVersion + receivedBuffer[10] + "    " + UpdateNotify.ToolVersion + _toolVersion;
                return UpdateErr.ToolVersionNotMatch;
            }

            PLCFModuleInfo fmi;
            // Reinterprets the bytes from index 1 on as a PLCFModuleInfo, so the struct layout
            // must line up with the record bytes. fixed pins the array so the pointer stays valid
            // during the copy.
            fixed (byte* p = receivedBuffer)
            {
                fmi = *((PLCFModuleInfo*)(p + 1));
            }

            // Type, series and model are compared only when PLC_DownloadMode is nonzero. The three
            // version ranges below are compared in every mode.
            if (Appconfig.PLC_DownloadMode != 0 && fmi.PLCType != _fwInfo.PLCType)
            {
                return UpdateErr.PLCTypeNotMatch;
            }

            if (Appconfig.PLC_DownloadMode != 0 && fmi.PLCSeries != _fwInfo.PLCSeries)
            {
                return UpdateErr.SerialNotMatch;
            }

            if (Appconfig.PLC_DownloadMode != 0 && fmi.PLCModel != _fwInfo.PLCModel)
            {
                return UpdateErr.ModelTypeNotMatch;
            }

            // The device range and the file range must overlap. Example: device V2-V5 with file
            // V6-V8 fails because 5 < 6, while device V2-V5 with file V4-V9 passes. A failure here
            // returns PLCTypeNotMatch along with detail text.
            if (fmi.PLCHighestVerNo < _fwInfo.PLCLowestVerNo || fmi.PLCLowestVerNo > _fwInfo.PLCHighestVerNo)
            {
                detailInfo = UpdateNotify.HWPLCVer + fmi.PLCLowestVerNo + " - V" + fmi.PLCHighestVerNo + "    "
                               + UpdateNotify.FileVersion + _fwInfo.PLCLowestVerNo + " - V" + _fwInfo.PLCHighestVerNo;
                return UpdateErr.PLCTypeNotMatch;
            }

            if (fmi.SeriesHighestVerNo < _fwInfo.SeriesLowestVerNo || fmi.SeriesLowestVerNo > _fwInfo.SeriesHighestVerNo)
            {
                detailInfo = UpdateNotify.HWSeriesVer + fmi.SeriesLowestVerNo + " - V" + fmi.SeriesHighestVerNo + "    "
                               + UpdateNotify.FileVersion + _fwInfo.SeriesLowestVerNo + " - V" + _fwInfo.SeriesHighestVerNo;
                return UpdateErr.SerialNotMatch;
            }

            if (fmi.ModelHighestVerNo < _fwInfo.ModelLowestVerNo || fmi.ModelLowestVerNo > _fwInfo.ModelHighestVerNo)
            {
                detailInfo = UpdateNotify.HWModelVer + fmi.ModelLowestVerNo + " - V" + fmi.ModelHighestVerNo + "    "
                               + UpdateNotify.FileVersion + _fwInfo.ModelLowestVerNo + " - V" + _fwInfo.ModelHighestVerNo;
                return UpdateErr.ModelTypeNotMatch;
            }

            return UpdateErr.Success;
        }

        /// <summary>
        /// Bin files return Success without contacting the device. Otherwise the request is sent
        /// and 34 bytes are read, and the send and read are retried together.
        /// </summary>
        public UpdateErr CheckModelVersionInfo(out string detailInfo)
        {
            detailInfo = "";
            if (_fileType == E_FileType.Bin)
                return UpdateErr.Success;

            byte[] receivedBuffer = new byte[34];
            int retryNum = 0;
            while (retryNum < RETRY)
            {
                // A failed send and a short read each count as one attempt. The loop exits early
                // only when exactly 34 bytes arrive.
                if (SendReadInfoRequest() != UpdateErr.Success)
                {
                    retryNum++;
                }
                else
                {
                    if (_protocol.Read(receivedBuffer, 34) != 34)
                    {
                        retryNum++;
                        continue;
                    }
                    else
                        break;
                }
            }
            // The buffer is logged even when every attempt failed; it then holds whatever the last
            // read left.
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("<==");
                Log.WriteUILog(receivedBuffer);
            }

            // retryNum reaches RETRY only when all attempts failed, because a full read breaks out
            // with a smaller count.
            if (retryNum == RETRY)
            {
                return UpdateErr.RequestDeviceInfoTimeout;
            }

            //检查型号版本信息
            return Check(receivedBuffer, out detailInfo);
        }

        /// <summary>
        /// Sends the flash-authentication frame and waits for 0x06. It overwrites ReadTimeOut, so a
        /// caller sending another command afterwards must set its own timeout after this call
        /// returns.
        /// </summary>
        protected UpdateErr FlashAuthent()
        {
            if (_commMode == E_CommMode.Eth)
                _protocol.ReadTimeOut = 0;
            else
                _protocol.ReadTimeOut = 200000;

            byte[] sendBuffer = new byte[3];
            sendBuffer[0] = 1;
            sendBuffer[1] = (byte)Mode_Command.FlashAuthent;
            sendBuffer[2] = CheckSum(sendBuffer, sendBuffer.Length - 1);
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog(string.Format("{0}", "FlashAuthent"));
            }
            if (!_protocol.Write(sendBuffer, sendBuffer.Length))
            {
                return UpdateErr.SendDataFail;
            }
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("==>");
                Log.WriteUILog(sendBuffer);
            }

            if (!ReadAck())
            {
                return UpdateErr.FlashAuthentFail;
            }
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("<== " + Environment.NewLine + "0x" + "06" + Environment.NewLine);
            }
            return UpdateErr.Success;
        }

        /// <summary>
        /// One erase attempt. The frame holds the header, command, 4-byte start address, 4-byte
        /// length and checksum, 11 bytes in all.
        /// </summary>
        private UpdateErr EraseSecFlash_Once(uint eraseSecStartAddr, uint eraseSecLen)
        {
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog(UpdateNotify.EraseAddr + "0x" + eraseSecStartAddr.ToString("X8")
                         + "-" + "0x" + (eraseSecStartAddr + eraseSecLen).ToString("X8"));
            }
            byte[] sendBuffer = new byte[11];
            sendBuffer[0] = 1;
            sendBuffer[1] = (byte)Mode_Command.EraseFlash;
            // BitConverter uses the machine's byte order, which is little-endian on common
            // platforms, so there the address goes out low byte first.
            byte[] byteEraseSecStartAddr = BitConverter.GetBytes((uint)eraseSecStartAddr);
            sendBuffer[2] = byteEraseSecStartAddr[0];
            sendBuffer[3] = byteEraseSecStartAddr[1];
            sendBuffer[4] = byteEraseSecStartAddr[2];
            sendBuffer[5] = byteEraseSecStartAddr[3];
            byte[] byteEraseSecLen = BitConverter.GetBytes((uint)eraseSecLen);
            sendBuffer[6] = byteEraseSecLen[0];
            sendBuffer[7] = byteEraseSecLen[1];
            sendBuffer[8] = byteEraseSecLen[2];
            sendBuffer[9] = byteEraseSecLen[3];
            sendBuffer[10] = CheckSum(sendBuffer, sendBuffer.Length - 1);
            if (!_protocol.Write(sendBuffer, sendBuffer.Length))
            {
                return UpdateErr.SendDataFail;
            }
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("==>");
                Log.WriteUILog(sendBuffer);
            }

            if (!ReadAck())
            {
                return UpdateErr.EraseFlashFail;
            }
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("<== " + Environment.NewLine + "0x" + "06" + Environment.NewLine);
            }
            return UpdateErr.Success;
        }
        /// <summary>
        /// Authenticates once, then tries the erase up to five times with a 30-second read timeout.
        /// An authentication failure is returned without any erase being sent.
        /// </summary>
        protected UpdateErr EraseSecFlash(uint eraseSecStartAddr, uint eraseSecLen)
        {
            UpdateErr result = FlashAuthent();
            if (result != UpdateErr.Success)
            {
                return result;
            }
            // Set after FlashAuthent because that call overwrites ReadTimeOut.
            _protocol.ReadTimeOut = 30000;

            int retryNum = 0;
            while (retryNum < RETRY)
            {
                result = EraseSecFlash_Once(eraseSecStartAddr, eraseSecLen);
                if (result == UpdateErr.Success)
                {
                    break;
                }
                else
                {
                    retryNum++;
                    if (Appconfig.LogMode == 1)
                    {
                        Log.WriteUILog("retry");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes one section in frames taken from the file between fileSecStartAddr and
        /// fileSecStartAddr + writeLen. Each frame gets its own FlashAuthent before the write. Both
        /// addresses and the progress value step by 1024 per frame.
        /// </summary>
        private UpdateErr WriteSecData(uint memSecStartAddr, uint fileSecStartAddr, uint writeLen)
        {
            UpdateErr err;
            uint writeAddr = memSecStartAddr;
            uint fileAddr = fileSecStartAddr;

            //循环写入
            byte[] packBuf;
            while (PLCFile.GetDataFram(fileAddr, fileSecStartAddr + writeLen, out packBuf))
            {
                //验证
                err = FlashAuthent();
                if (err != UpdateErr.Success)
                {
                    return err;
                }
                //写入
                err = WritePackData(writeAddr, packBuf);
                if (err != UpdateErr.Success)
                {
                    return err;
                }

                writeAddr += 1024u;
                fileAddr += 1024u;
                ReportPgValue(1024);
            }

            return UpdateErr.Success;
        }

        /// <summary>
        /// The frame is 6 header bytes, the payload and a checksum, so a 1024-byte payload gives
        /// 1031 bytes.
        /// </summary>
        private UpdateErr WritePackData_Once(uint writeAddr, byte[] packBuf)
        {
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog(UpdateNotify.WriteAddr + "0x" + writeAddr.ToString("X8")
                         + "-" + "0x" + (writeAddr + packBuf.Length).ToString("X8"));
            }
            byte[] sendBuffer = new byte[6 + packBuf.Length + 1];
            sendBuffer[0] = 1;
            sendBuffer[1] = (byte)Mode_Command.SendData;
            byte[] byteWriteAddr = BitConverter.GetBytes((uint)writeAddr);
            sendBuffer[2] = byteWriteAddr[0];
            sendBuffer[3] = byteWriteAddr[1];
            sendBuffer[4] = byteWriteAddr[2];
            sendBuffer[5] = byteWriteAddr[3];

            Array.Copy(packBuf, 0, sendBuffer, 6, packBuf.Length);
            // num is the index of the checksum slot, so the sum runs over bytes 1 through 5 plus
            // the payload length.
            sendBuffer[6 + packBuf.Length] = CheckSum(sendBuffer, 6 + packBuf.Length);
            if (!_protocol.Write(sendBuffer, sendBuffer.Length))
            {
                return UpdateErr.SendDataFail;
            }
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("==>");
                Log.WriteUILog(sendBuffer);
            }

            if (!ReadAck())
            {
                return UpdateErr.WriteFlashTimeOut;
            }
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("<== " + Environment.NewLine + "0x" + "06" + Environment.NewLine);
            }
            return UpdateErr.Success;
        }
        /// <summary>
        /// Sets a 5-second read timeout, replacing the one FlashAuthent left. It then tries the
        /// write up to five times at the same address.
        /// </summary>
        protected UpdateErr WritePackData(uint writeAddr, byte[] packBuf)
        {
            UpdateErr result = UpdateErr.Success;
            _protocol.ReadTimeOut = 5000;

            int retryNum = 0;
            while (retryNum < RETRY)
            {
                result = WritePackData_Once(writeAddr, packBuf);
                if (result == UpdateErr.Success)
                {
                    break;
                }
                else
                {
                    retryNum++;
                    if (Appconfig.LogMode == 1)
                    {
                        Log.WriteUILog("retry");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For Bin files nothing is sent and Success is returned, so Sleep never retries in that
        /// case.
        /// </summary>
        private UpdateErr Sleep_Once()
        {
            if (_fileType != E_FileType.Bin)
            {
                PrintNormalStr(UpdateNotify.SetSleep);
                byte[] sendBuffer = new byte[3];
                sendBuffer[0] = 1;
                sendBuffer[1] = (byte)Mode_Command.Sleep;
                sendBuffer[2] = CheckSum(sendBuffer, 2);
                if (!_protocol.Write(sendBuffer, sendBuffer.Length))
                {
                    return UpdateErr.SendDataFail;
                }
                if (Appconfig.LogMode == 1)
                {
                    Log.WriteUILog("==>");
                    Log.WriteUILog(sendBuffer);
                }
                if (!ReadAck())
                {
                    return UpdateErr.SystemSleepFail;
                }
                if (Appconfig.LogMode == 1)
                {
                    Log.WriteUILog("<== " + Environment.NewLine + "0x" + "06" + Environment.NewLine);
                }
            }
            return UpdateErr.Success;
        }
        private UpdateErr Sleep()
        {
            UpdateErr result = UpdateErr.Success;
            _protocol.ReadTimeOut = 10000;

            int retryNum = 0;
            while (retryNum < RETRY)
            {
                result = Sleep_Once();
                if (result == UpdateErr.Success)
                {
                    break;
                }
                else
                {
                    retryNum++;
                    if (Appconfig.LogMode == 1)
                    {
                        Log.WriteUILog("retry");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the single byte 4 with no header or checksum and expects the device to answer with
        /// 4.
        /// </summary>
        private UpdateErr EOT_Once()
        {
            PrintNormalStr(UpdateNotify.EOT);
            byte[] sendBuffer = new byte[1];
            sendBuffer[0] = 4;
            if (!_protocol.Write(sendBuffer, sendBuffer.Length))
            {
                return UpdateErr.SendDataFail;
            }
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("==>");
                Log.WriteUILog(sendBuffer);
            }

            if (!ReadEOT())
            {
                return UpdateErr.UpdateEndFail;
            }
            if (Appconfig.LogMode == 1)
            {
                Log.WriteUILog("<== " + Environment.NewLine + "0x" + "04" + Environment.NewLine);
            }

            return UpdateErr.Success;
        }
        /// <summary>
        /// Uses the same retry scheme as Sleep, with a 10-second read timeout.
        /// </summary>
        protected UpdateErr EOT()
        {
            UpdateErr result = UpdateErr.Success;
            _protocol.ReadTimeOut = 10000;

            int retryNum = 0;
            while (retryNum < RETRY)
            {
                result = EOT_Once();
                if (result == UpdateErr.Success)
                {
                    break;
                }
                else
                {
                    retryNum++;
                    if (Appconfig.LogMode == 1)
                    {
                        Log.WriteUILog("retry");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Erases one region from address 0 that covers the whole bin length, then writes the
        /// frames in order. GetBinDataFram advances writeAddr by ref, so fileAddr lags one step
        /// behind and holds the start address of the frame being written.
        /// </summary>
        private UpdateErr DownloadBinFile()
        {
            UpdateErr err;
            uint writeAddr = 0u;
            uint fileAddr = writeAddr;

            if (m_setPgValueMax != null)
                m_setPgValueMax((int)PLCFile.GetBinDataTotalLen());

            //擦除
            err = EraseSecFlash(fileAddr, PLCFile.GetBinDataTotalLen());
            if (err != UpdateErr.Success)
            {
                return err;
            }

            //循环写入
            byte[] packBuf;
            while (PLCFile.GetBinDataFram(ref writeAddr, out packBuf))
            {
                err = WritePackData(fileAddr, packBuf);
                if (err != UpdateErr.Success)
                {
                    return err;
                }

                // Progress advances by 256 per frame here, while WriteSecData uses 1024 per frame.
                ReportPgValue(256);
                fileAddr = writeAddr;
            }

            return UpdateErr.Success;
        }

        private UpdateErr DownloadSysFile()
        {
            UpdateErr err;

            // Sections are chosen by file version and download mode. The progress maximum is the
            // sum of their lengths, cast to int.
            List<SecInfo_Basic> actualDlList = PLCFile.GetActualDownloadSecInfo(_fileVersion, (E_DownloadMode)Appconfig.PLC_DownloadMode, _secInfo);
            int total = 0;
            foreach (var item in actualDlList)
            {
                total += (int)item.SecLen;
            }
            if (m_setPgValueMax != null)
                m_setPgValueMax(total);

            for (int i = 0; i < actualDlList.Count; i++)
            {
                uint memAddr = actualDlList[i].MemAddr;
                uint fileAddr = actualDlList[i].FileAddr;
                uint secLen = actualDlList[i].SecLen;
                //擦除
                err = EraseSecFlash(memAddr, secLen);
                if (err != UpdateErr.Success)
                {
                    return err;
                }
                //写入
                err = WriteSecData(memAddr, fileAddr, secLen);
                if (err != UpdateErr.Success)
                {
                    return err;
                }
            }

            return UpdateErr.Success;
        }

        /// <summary>
        /// Runs the download, then Sleep, then EOT, stopping at the first error. The stopwatch
        /// times only the download step.
        /// </summary>
        public UpdateErr DownloadData()
        {
            PrintNormalStr(UpdateNotify.ReadyToDownloadData);
            Stopwatch sw = new Stopwatch();
            sw.Start();

            //开始下载
            UpdateErr err;
            if (_fileType == E_FileType.Bin)
            {
                err = DownloadBinFile();
                if (err != UpdateErr.Success)
                {
                    return err;
                }
            }
            else
            {
                err = DownloadSysFile();
                if (err != UpdateErr.Success)
                {
                    return err;
                }
            }
            sw.Stop();
            PrintNormalStr(UpdateNotify.TotalTimeDownload + sw.Elapsed.TotalMilliseconds.ToString() + "ms");
           
            //睡眠
            err = Sleep();
            if (err != UpdateErr.Success)
            {
                return err;
            }

            //EOT
            err = EOT();
            if (err != UpdateErr.Success)
            {
                return err;
            }
            
            return UpdateErr.Success;
        }
        #endregion

        #region Private
        /// <summary>
        /// Sums buffer[1] through buffer[num-1], skipping the leading 1, and keeps the low byte.
        /// Example: bytes 1, 0x80, 0x90 with num 3 sum to 0x110, so the checksum is 0x10.
        /// </summary>
        private byte CheckSum(byte[] buffer, int num)
        {
            ushort iSum = 0;
            for (int i = 1; i < num; i++)
            {
                iSum += buffer[i];
            }
            return (byte)iSum;
        }

        /// <summary>
        /// Reads one reply byte. The cast picks the concrete class by mode, so the protocol must be
        /// the UDP class for any mode other than Coms and the serial port class for Coms.
        /// </summary>
        private bool Read8(out byte value)
        {
            bool result = false;
            value = 0;
            if (_commMode != E_CommMode.Coms)
                result = (_protocol as CommProtocol_EtherNet_UDP).ReadByte(out value);
            else
                result = (_protocol as CommProtocol_DoNetSerialPort).ReadByte(out value);
            return result;
        }

        /// <summary>
        /// Counts only the seconds and milliseconds parts of the elapsed span and compares them
        /// with four thirds of timeout. Example: a timeout of 300 gives a 400 ms limit.
        /// </summary>
        private bool IsTimeOut(DateTime begin, int timeout)
        {
            TimeSpan ts = DateTime.Now - begin;
            double msCount = (double)ts.Seconds * 1000.0 + (double)ts.Milliseconds;
            return msCount > timeout * 4.0 / 3.0;
        }

        /// <summary>
        /// True only if a byte was read and it is 0x06; any other byte counts as a failure.
        /// </summary>
        private bool ReadAck()
        {
            byte value;
            bool result = Read8(out value);
            if (result && value == 0x06)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Like ReadAck, but expects 0x04, the same byte EOT_Once sends.
        /// </summary>
        private bool ReadEOT()
        {
            byte value;
            bool result = Read8(out value);
            if (result && value == 0x04)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
