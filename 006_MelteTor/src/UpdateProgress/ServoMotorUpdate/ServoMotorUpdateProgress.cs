/*
 * Sends update data to a servo motor over a serial port by reading and writing blocks of 16-bit
 * words. The call order is SetProtocol, LoadDataFile, ShakeHands and then DownloadData, because
 * DownloadData reads the static buffer that LoadDataFile fills. Each Read or Write sends one
 * request, sizes the expected reply from that request, and then parses the reply.
 */
using System;
using MelteTor.Communication;
using MelteTor.Communication.ModBusComm;
using MelteTor;
using MelteTor.Common;
using MelteTor.Data;

namespace MelteTor.UpdateProgress.ServoMotorUpdate
{
    class ServoMotorUpdateProgress : IUpdateProgress
    {
        private CommProtocol_DoNetSerialPort _protocol;

        /// <summary>
        /// These callbacks are static, so the last InitLogFuc call applies to every instance; each
        /// may be null and is checked before use.
        /// </summary>
        private static Action<string> m_showLog;
        private static Action<int> m_setPgValueMax;
        private static Action<int> m_reportPgValue;

        #region Public
        public E_ProgressType progressType
        {
            get { return E_ProgressType.ServoMotor; }
        }

        public void InitLogFuc(Action<string> showLog, Action<int> setPgValueMax, Action<int> reportPgValue)
        {
            ServoMotorUpdateProgress.m_showLog = showLog;
            ServoMotorUpdateProgress.m_setPgValueMax = setPgValueMax;
            ServoMotorUpdateProgress.m_reportPgValue = reportPgValue;
        }

        private void PrintNormalStr(string str)
        {
            if (m_showLog == null)
                return;
            m_showLog(str);
        }

        public bool SetProtocol(ICommProtocol protocol, E_CommMode commMode)
        {
            // protocol must be a CommProtocol_DoNetSerialPort; any other type leaves _protocol
            // null, so Connect throws.
            _protocol = protocol as CommProtocol_DoNetSerialPort;
            return _protocol.Connect();
        }

        public UpdateErr LoadDataFile(string file)
        {
            return DatFile.ParseDsFile(file);
        }

        public UpdateErr ShakeHands()
        {
            // Reads one word at 0x1201, then two words at 0x1219; the values read are discarded,
            // and a failure at either step returns SendDataFail.
            short[] values = new short[1] { 0 };
            UpdateErr err = Read(0x1201, values);
            if (err == UpdateErr.Success)
            {
                values = new short[2] { 0, 0 };
                err = Read(0x1219, values);
                if (err == UpdateErr.Success)
                {
                    return UpdateErr.Success;
                }
            }
            return UpdateErr.SendDataFail;
        }

        public UpdateErr CheckModelVersionInfo(out string detailInfo)
        {
            // Performs no check, so it always succeeds with empty detail.
            detailInfo = "";
            return UpdateErr.Success;
        }

        public UpdateErr DownloadData()
        {
            PrintNormalStr(UpdateNotify.ReadyToDownloadData);
            short[] values = new short[1];

            // The buffer is written between two marker writes to the same register; a failure at
            // any of the three steps returns WriteFlashFail and skips the steps after it.
            values[0] = 0x1234;
            UpdateErr err = Write(0x2D00, values);  //45 0x2d
            if (err == UpdateErr.Success)
            {
                // DatFile.Buf must already be loaded; its bytes are sent as words starting at
                // 0xE000.
                err = WriteWords(0xE000, ModBusUtility.ByteArrayToShortArrayNoChangeOrder(DatFile.Buf));
                if (err == UpdateErr.Success)
                {
                    values[0] = 0x4321;
                    err = Write(0x2D00, values);
                    if (err == UpdateErr.Success)
                    {
                        return UpdateErr.Success;
                    }
                }
            }

            return UpdateErr.WriteFlashFail;
        }

        private UpdateErr Read(UInt16 address, short[] result)
        {
            byte[] request = WordsReader.Request_Buffer(address, (UInt16)result.Length);

            _protocol.Write(request, request.Length);
            // The reply length is derived from the request, so exactly that many bytes are read
            // before they are parsed into result.
            int numToReceive = WordsReader.CalcNumToReceive(request);
            byte[] receiveBuffer = new byte[numToReceive];

            _protocol.Read(receiveBuffer, numToReceive);
            return WordsReader.Response_Buffer(receiveBuffer, result);
        }

        private UpdateErr WriteWords(UInt16 address, short[] result)
        {
            int fitLen = WordsWriter.CalcFitLength();
            // This is the chunk count minus one; the loop runs iTotalLen + 1 times and reports one
            // progress step per pass.
            int iTotalLen = (result.Length - 1) / fitLen;
            if (m_setPgValueMax != null)
                m_setPgValueMax.Invoke(iTotalLen);
            for (int i = 0; i <= (result.Length - 1) / fitLen; i++)
            {
                UpdateErr err;
                // The last chunk takes the remainder: with 10 words and fitLen 4, i runs from 0 to
                // 2, and the last chunk copies 2 words from offset 8.
                if (i == (result.Length - 1) / fitLen)
                {
                    int thisLen = result.Length - fitLen * i;
                    int allOffset = i * fitLen;
                    short[] temp = new short[thisLen];
                    Array.Copy(result, allOffset, temp, 0, temp.Length);

                    // Offsets count words, and the sum is cast to UInt16, so it wraps past 0xFFFF.
                    err = Write((UInt16)(address + allOffset), temp);
                }
                else
                {
                    short[] temp = new short[fitLen];
                    int allOffset = i * fitLen;
                    Array.Copy(result, allOffset, temp, 0, fitLen);
                    err = Write((UInt16)(address + allOffset), temp);
                }
                // Progress is reported even after a failed write; the error is then returned and
                // the remaining chunks are not sent.
                if (m_reportPgValue != null)
                    m_reportPgValue.Invoke(1);
                if (err != UpdateErr.Success)
                {
                   return err;
                }
            }

            return UpdateErr.Success;
        }

        private UpdateErr Write(UInt16 address, short[] result)
        {
            byte[] request = WordsWriter.Request_Buffer(address, (UInt16)result.Length, result);
            _protocol.Write(request, request.Length);

            // As in Read, the reply size comes from the request; the reply only decides the
            // returned status.
            int numToReceive = WordsWriter.CalcNumToReceive(request);
            byte[] receiveBuffer = new byte[numToReceive];

            _protocol.Read(receiveBuffer, numToReceive);
            return WordsWriter.Response_Buffer(receiveBuffer);
        }

        #endregion

    }
}
