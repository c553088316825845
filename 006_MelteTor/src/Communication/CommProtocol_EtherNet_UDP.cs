using System;
using System.Net;
using System.Net.Sockets;

namespace MelteTor.Communication
{
    /// <summary>
    /// 网口（UDP）：每次写为一个数据报，设备的应答为一个数据报
    /// </summary>
    class CommProtocol_EtherNet_UDP : ICommProtocol
    {
        /// <summary>设备Bootloader的端口</summary>
        internal const int Port = 5000;

        protected readonly string _ip;
        protected Socket _socket;
        /// <summary>
        /// Sized to hold any UDP datagram whole; a smaller buffer could not take a maximum-size
        /// datagram.
        /// </summary>
        private readonly byte[] _recvBuffer = new byte[65536];
        private int _readTimeOut = 1000;

        public int ReadTimeOut
        {
            get { return this._readTimeOut; }
            set
            {
                this._readTimeOut = value;
                // Before Connect the value is only stored; Connect applies it to the new socket.
                if (this._socket != null)
                {
                    this._socket.ReceiveTimeout = value;
                }
            }
        }

        internal CommProtocol_EtherNet_UDP(string ip)
        {
            this._ip = ip;
        }

        public virtual bool Connect()
        {
            try
            {
                this._socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                this._socket.ReceiveTimeout = this._readTimeOut;
                // Connect on a UDP socket sends nothing. It fixes the peer for Send and filters
                // Receive to it. A malformed IP string throws here and gives false.
                this._socket.Connect(IPAddress.Parse(this._ip), Port);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void DisConnect()
        {
            if (this._socket != null)
            {
                this._socket.Close();
            }
        }

        public bool Write(byte[] buffer, int count)
        {
            try
            {
                // True only if all count bytes went out as one datagram; any exception, including
                // use before Connect, gives false.
                return this._socket.Send(buffer, count, SocketFlags.None) == count;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 读到 count 个字节为止；超时抛出 SocketException（TimedOut）
        /// </summary>
        public int Read(byte[] buffer, int count)
        {
            int n = 0;
            while (n < count)
            {
                int len;
                try
                {
                    // A stream socket reads only what is still missing. A datagram socket must
                    // take one whole datagram; bytes past count are dropped, not kept for the next
                    // Read.
                    len = this._socket.SocketType == SocketType.Stream
                        ? this._socket.Receive(this._recvBuffer, Math.Min(count - n, this._recvBuffer.Length), SocketFlags.None)
                        : this._socket.Receive(this._recvBuffer);
                }
                catch (SocketException se) when (se.SocketErrorCode == SocketError.WouldBlock)
                {
                    // Mono 报告超时为 WouldBlock
                    throw new SocketException((int)SocketError.TimedOut);
                }
                // Zero bytes ends the loop, so the result can be less than count.
                if (len == 0)
                {
                    break;
                }
                int copyLen = Math.Min(len, count - n);
                Array.Copy(this._recvBuffer, 0, buffer, n, copyLen);
                n += copyLen;
            }
            return n;
        }

        internal bool ReadByte(out byte value)
        {
            // Any failure, timeout included, gives false with value left at 0.
            value = 0;
            byte[] buffer = new byte[1];
            try
            {
                if (this.Read(buffer, 1) == 1)
                {
                    value = buffer[0];
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
