/*
 * Downloads a text log from a remote box over TCP and appends it to a local file. The constructor
 * connects at once. DownloadLogFileToString sends a 1024-byte command packet beginning with "D".
 * It then reads fixed 1024-byte packets, appending the text after each 24-byte header, until a
 * packet starts with "END", and answers that with a "C" packet. DownloadLogFileToPath wraps this,
 * writes the result and sets the state and percent fields that callers read through the
 * properties.
 */
using System;
using System.Text;
using XNetClient;
using ProcessWin;
using MultiLanguage;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;

namespace ABox
{
    public class ABoxFileDownLoadLog : IProcessObj
    {
        /// <summary>
        /// Public fields, so they can also be set from outside; Percent and State only read them.
        /// </summary>
        public int percent = 0;
        public E_State state = E_State.idle;

        public int Percent
        {
            get { return percent; }
        }

        public E_State State
        {
            get { return state; }
        }

        const int dataPacketLength = 1024;//大数据包长度
        const int dataLength = 1000;//数据实际长度
        const int headLength = 24;//包头长度

        /// <summary>
        /// Not reset between downloads, so the total package count is computed only while this is
        /// still zero, that is on the first data packet the object ever receives.
        /// </summary>
        long finishPackages = 0;//文件下载成功的包数
        long totalPackages = 0;//文件传输总包数
        TcpClient aboxClient = new TcpClient();
        string savePath = "";
        public ABoxFileDownLoadLog(string _frpIp, int _frpPort, string _savePath) //实例化 ABox文件下载组件
        {
            aboxClient.Connect(_frpIp, _frpPort);
            savePath = _savePath;
        }

        private string DownloadLogFileToString()
        {
            byte[] cmdPackage = new byte[dataPacketLength];//初始化1k字节命令包
            byte[] buff = new byte[2048];//原始接收缓存区 2k字节

            //命令处理

            //设置长连接超时情况，如发送失败，可能会因远程异常关闭导致
            Array.Clear(cmdPackage, 0, cmdPackage.Length);
            Array.Copy(Encoding.ASCII.GetBytes("D"), cmdPackage, Encoding.Default.GetBytes("D").Length);//cmd字段

            // A receive that waits longer than 4 s throws a SocketException, which
            // DownloadLogFileToPath turns into the "no info log" message.
            aboxClient.Client.ReceiveTimeout = 4000;
            aboxClient.Client.SendTimeout = 4000;

            int result = 0;
            result = aboxClient.Client.Send(cmdPackage, cmdPackage.Length, SocketFlags.None);
            if (result != cmdPackage.Length) { throw new Exception("发送失败"); }

            bool isDownload = true;
            string logInfoStr = "";
            while (isDownload) //开始传输，接收端响应
            {
                Array.Clear(buff, 0, buff.Length);
                int tlen = 0;
                // TCP may deliver fewer bytes than asked for, so reading repeats until a whole
                // 1024-byte packet is in the first half of buff.
                while (tlen < dataPacketLength)
                {
                    int recvLen = 0;
                    recvLen = aboxClient.Client.Receive(buff, tlen, dataPacketLength - tlen, SocketFlags.None);
                    // Zero bytes from Receive means the remote side closed the connection.
                    if (recvLen == 0)
                    {
                        throw new Exception("AboxDownload: Abox closed the tcp link.");
                    }
                    tlen += recvLen;
                }

                String str = Encoding.UTF8.GetString(buff, 0, 3);
                if (str != "END")
                {
                    if (finishPackages == 0)
                    {
                        // The total payload length is big-endian in bytes 8–11; for example L =
                        // 2500 gives 2500 / 1000 = 2 plus 1 for the 500-byte remainder, so 3
                        // packages, and percent after the first is 1 * 100 / 3 = 33.
                        long L = (buff[8] << 24) + (buff[9] << 16) + (buff[10] << 8) + buff[11];//全部长度
                        totalPackages = L / dataLength + (L % dataLength == 0 ? 0 : 1);
                    }
                    finishPackages++;
                    percent = (int)(finishPackages * 100 / totalPackages);

                    logInfoStr += Encoding.UTF8.GetString(buff, headLength, dataLength);

                }
                else
                {
                    // The END packet carries its own payload length big-endian in bytes 4–7, which
                    // must fit in the 1000 bytes after the header.
                    int L = (buff[4] << 24) + (buff[5] << 16) + (buff[6] << 8) + buff[7];//长度
                    if (L < 0 || L > dataPacketLength - headLength)
                    {
                        throw new Exception("AboxDownload: invalid packet length.");
                    }
                    logInfoStr += Encoding.UTF8.GetString(buff, headLength, L);
                    //文件下载完成
                    Array.Clear(cmdPackage, 0, cmdPackage.Length);
                    Array.Copy(Encoding.Default.GetBytes("C"), cmdPackage, Encoding.Default.GetBytes("D").Length);//cmd
                    aboxClient.Client.Send(cmdPackage, cmdPackage.Length, SocketFlags.None);
                    isDownload = false;
                }
            }

            return logInfoStr;
        }
        public void DownloadLogFileToPath()
        {
            try
            {
                state = E_State.executing;
                String logInfoStr = DownloadLogFileToString();
                String logStr = logInfoStr.Replace("\n", System.Environment.NewLine);

                // Append mode, so each download is added to the end of any existing file.
                StreamWriter logStreamWriter = new StreamWriter(savePath, true, Encoding.UTF8);
                logStreamWriter.Write(logStr);
                logStreamWriter.Close();
                state = E_State.finished;
                percent = 100;

            }
            catch (Exception e)
            {
                SocketException se = e as SocketException;
                state = E_State.error;
                // Only a timeout gets the localized message; any other exception is rethrown as a
                // new Exception carrying just its message.
                if (se != null && se.ErrorCode == (int)SocketError.TimedOut) throw new Exception(Language.GetString("未能在ABox中读取到历史记录。", "No info log in box."));
                throw new Exception(e.Message);
            }
        }
    }
}
