/*
 * Implements ICommProtocol over a serial port by polling. The port's own read timeout is kept
 * short, and Read loops over it until the requested byte count, ReadTimeOut or an error ends the
 * wait. WriteByte and ReadByte wrap single bytes around Write and Read.
 */
using System;
using System.IO.Ports;
using MelteTor.Data;

namespace MelteTor.Communication
{
    /// <summary>
    /// 串口（8 数据位，无校验，1 停止位；各类设备相同）
    /// </summary>
    class CommProtocol_DoNetSerialPort : ICommProtocol
    {
        /// <summary>每次等待数据的时长（毫秒）：关闭端口后读操作最迟这么久后结束</summary>
        private const int _pollTime = 50;

        private readonly SerialPort _serialPort;

        public int ReadTimeOut { get; set; } = 1000;

        internal CommProtocol_DoNetSerialPort(string portName, int baudRate, E_ProgressType type)
        {
            this._serialPort = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One);
            // The short poll lets Read recheck its deadline, and notice a closed port, every 50
            // ms.
            this._serialPort.ReadTimeout = _pollTime;
        }

        public bool Connect()
        {
            try
            {
                this._serialPort.Open();
                // Drops bytes received before opening, so the first reply is not mixed with stale
                // data.
                this._serialPort.DiscardInBuffer();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void DisConnect()
        {
            this._serialPort.Close();
        }

        public bool Write(byte[] buffer, int count)
        {
            try
            {
                this._serialPort.Write(buffer, 0, count);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal bool WriteByte(byte value)
        {
            return this.Write(new byte[] { value }, 1);
        }

        public int Read(byte[] buffer, int count)
        {
            int n = 0;
            DateTime begin = DateTime.Now;
            // ReadTimeOut 0 waits with no deadline. With the default 1000, a request for 34 bytes
            // of which only 20 arrive returns 20 after about a second, possibly one poll later.
            while (n < count && (this.ReadTimeOut == 0 || (DateTime.Now - begin).TotalMilliseconds < this.ReadTimeOut))
            {
                try
                {
                    n += this._serialPort.Read(buffer, n, count - n);
                }
                catch (TimeoutException)
                {
                }
                catch (Exception)
                {
                    // Any other error, such as reading a closed port, ends the wait and returns
                    // the bytes read so far.
                    break;
                }
            }
            return n;
        }

        internal bool ReadByte(out byte value)
        {
            byte[] buffer = new byte[1];
            bool result = this.Read(buffer, 1) == 1;
            // On failure, value is the 0 left in the new array.
            value = buffer[0];
            return result;
        }
    }
}
