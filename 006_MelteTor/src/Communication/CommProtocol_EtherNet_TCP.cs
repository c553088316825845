/*
 * Reuses the UDP class's reads and writes but connects with a TCP stream socket. QuitBoot opens a
 * fresh connection just to send the end-of-transmission byte.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace MelteTor.Communication
{
    /// <summary>
    /// 网口（TCP）：读写同 CommProtocol_EtherNet_UDP，只是连接为TCP
    /// </summary>
    class CommProtocol_EtherNet_TCP : CommProtocol_EtherNet_UDP
    {
        internal CommProtocol_EtherNet_TCP(string ip) : base(ip)
        {
        }

        public override bool Connect()
        {
            try
            {
                // A new socket is made on each Connect, so reconnecting after DisConnect works. A
                // malformed IP or a refused connection makes Connect return false.
                this._socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                this._socket.ReceiveTimeout = this.ReadTimeOut;
                this._socket.Connect(IPAddress.Parse(this._ip), Port);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 让设备退出Bootloader：重新连接，发送 EOT(0x04)
        /// </summary>
        internal void QuitBoot()
        {
            if (this.Connect())
            {
                // No reply is read; the connection is closed right after sending.
                this.Write(new byte[] { 4 }, 1);
                this.DisConnect();
            }
        }
    }
}
