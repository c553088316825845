/*
 * Pushes a firmware file to an ABox over TCP and reports progress while doing so. Config stores
 * the file path and target address, and it rejects the file unless its MD5 matches the md5.info
 * file beside it. Update must run after Config. Update sends a U2 command and then the file name,
 * and waits for a 4-byte OK_ reply. It then streams the file in 1024-byte packets, waits for each
 * packet to be acknowledged before sending the next, and finally reads a 1024-byte verdict.
 * Percent and State read the fields that Update writes as it goes.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net.Sockets;
using XNetClient;
using ProcessWin;
using System.Security.Cryptography;
using MultiLanguage;

namespace ABox
{
    public class ABoxUpdate : IProcessObj
    {
        /// <summary>
        /// Update opens this stream and its finally block closes it.
        /// </summary>
        FileStream _File;//要发送传输的文件
        String filePath;//发送传输的文件路径
        String frpIp;
        int frpPort;

        /// <summary>
        /// Counts packets the device has acknowledged with OK_. Together with totalPackages it
        /// drives percent.
        /// </summary>
        long finishPackages = 0;//文件下载成功的包数
        long totalPackages = 0;//文件传输总包数
        /// <summary>
        /// Whole-number progress from 0 to 100. Update refreshes it after each acknowledged packet.
        /// </summary>
        public int percent = 0;
        /// <summary>
        /// Update moves this from idle to executing and then to finished. A bad reply or a closed
        /// connection sets it to error instead.
        /// </summary>
        public E_State state = E_State.idle;

        public int Percent
        {
            get { return percent; }
        }

        public E_State State
        {
            get { return state; }
        }

        /// <summary>
        /// Created with the instance. Update connects it, closes it on a bad reply, and closes it
        /// again at the end of the transfer.
        /// </summary>
        TcpClient aboxClient = new TcpClient();
        public ABoxUpdate() //实例化 ABox固件更新组件
        {
            filePath = "";
            frpIp = "";
            frpPort = 0;
            percent = 0;
            state = E_State.idle;
        }

        /// <summary>
        /// Stores the settings and then runs Md5Check at once. A file without a matching md5.info
        /// throws here, before any connection is made.
        /// </summary>
        public void Config(string _filePath,string _frpIp,int _frpPort)
        {
            filePath = _filePath;
            frpIp = _frpIp;
            frpPort = _frpPort;

            if (Md5Check() == false) { throw new Exception(Language.GetString("文件校验未通过（不是合法的文件或校验文件缺失）", "Updata file check error!")); }
        }

        public void Update()
        {
            state = E_State.executing;
            // The connect and the file open come before the try. If either fails, state stays at
            // executing and the finally block does not run.
            aboxClient.Connect(frpIp, frpPort);
            _File = new FileStream(filePath, FileMode.Open); //获取文件
            try
            {
                // Ceiling of length/1000, because each packet carries at most 1000 bytes. For
                // example, a 2500-byte file gives 2 + 1 = 3 packets.
                totalPackages = _File.Length / 1000 + ((_File.Length % 1000) == 0 ? 0 : 1);//计算总包数
                finishPackages = 0;//清空

                String _fileStr = "";
                String[] split = filePath.Split(new Char[] { '\\', '/' });
                // Takes the last path segment and cuts it at its first dot, so C:\fw\abox.v2.bin
                // gives abox.
                _fileStr = (split[(split.Length - 1)].Split(new Char[] { '.' }))[0];

                //发送和接收缓存
                byte[] cmdPackageBuff = new byte[1024];
                byte[] recvBuff = new byte[1024];

                //发送升级指令和文件名
                //发送开始 
                Array.Clear(cmdPackageBuff, 0, cmdPackageBuff.Length);
                // Every command goes out as a full 1024-byte buffer, with zero padding after the
                // command text.
                Array.Copy(Encoding.Default.GetBytes("U2"), cmdPackageBuff, Encoding.Default.GetBytes("U2").Length);//cmd指令，文件升级 
                aboxClient.Client.Send(cmdPackageBuff, cmdPackageBuff.Length, SocketFlags.None);

                //发送文件名到ABox文件,无后缀
                Array.Clear(cmdPackageBuff, 0, cmdPackageBuff.Length);
                Array.Copy(Encoding.Default.GetBytes("NME"), cmdPackageBuff, Encoding.Default.GetBytes("NME").Length);//cmd指令
                // The name starts at offset 4, after the NME tag and one zero byte.
                Array.Copy(Encoding.Default.GetBytes(_fileStr), 0, cmdPackageBuff, 4, Encoding.Default.GetBytes(_fileStr).Length);
                aboxClient.Client.Send(cmdPackageBuff, cmdPackageBuff.Length, SocketFlags.None);

                int recvLength = 0;
                do
                {
                    // Keeps reading until exactly four bytes have arrived. A running total of zero
                    // after a read is treated as the peer closing the connection.
                    recvLength += aboxClient.Client.Receive(recvBuff, recvLength, 4 - recvLength, SocketFlags.None);
                    if (recvLength == 0)
                    {
                        aboxClient.Close();
                        state = E_State.error;
                        throw new Exception("Target machine actively refused.");
                    }
                }
                while (recvLength < 4 | recvLength != 4);

                // Decodes the whole buffer and strips trailing zero bytes. The reply therefore
                // matches only if it is OK_ followed by a zero byte.
                string resStr = Encoding.UTF8.GetString(recvBuff).TrimEnd('\0');

                if (resStr != "OK_")
                {
                    aboxClient.Close();
                    state = E_State.error;
                    throw new Exception("Recver:MD5 fail");
                }

                //一直发送文件直到发送完毕,如果文件过大，;发送部分数据分包，防止粘包
                _File.Seek(0, SeekOrigin.Begin);

                long getLength = 0;//文件长度
                do
                {
                    long data = 0;
                    Array.Clear(cmdPackageBuff, 0, cmdPackageBuff.Length);
                    // The payload sits at offset 24. Bytes 0 to 3 stay zero, except on the last
                    // packet, which carries END there.
                    data = _File.Read(cmdPackageBuff, 24, 1000);
                    getLength += data;
                    // The running total reaching the file length marks the last packet, including
                    // a short tail packet.
                    if (getLength == _File.Length)
                    {
                        Array.Copy(Encoding.Default.GetBytes("END"), cmdPackageBuff, Encoding.Default.GetBytes("END").Length);
                    }
                    // Writes the payload length big-endian into bytes 4 to 7. A full packet stores
                    // 0, 0, 3, 232 for 1000.
                    cmdPackageBuff[4] = (byte)(data >> 24);
                    cmdPackageBuff[4 + 1] = (byte)(data >> 16);
                    cmdPackageBuff[4 + 2] = (byte)(data >> 8);
                    cmdPackageBuff[4 + 3] = (byte)(data >> 0);

                    aboxClient.Client.Send(cmdPackageBuff, cmdPackageBuff.Length, SocketFlags.None);
                    recvLength = 0;
                    do
                    {
                        recvLength += aboxClient.Client.Receive(recvBuff, recvLength, 4 - recvLength, SocketFlags.None);
                        if (recvLength == 0)
                        {
                            aboxClient.Close();
                            state = E_State.error;
                            throw new Exception("Target machine actively refused.");
                        }
                    }
                    while (recvLength < 4 | recvLength != 4);

                    resStr = Encoding.UTF8.GetString(recvBuff).TrimEnd('\0');

                    if (resStr != "OK_")
                    {
                        aboxClient.Close();//关闭发送端链接
                        state = E_State.error;
                        throw new Exception("Recver:data fail");
                    }

                    //返回OK后计数
                    finishPackages += 1;
                    // Counted only after OK_ arrives. For example, 2 of 3 packets gives 66.
                    percent = (int)((double)finishPackages / (double)totalPackages * 100);
                } while (getLength < _File.Length);

                // After the last packet the device sends a result block of 1024 bytes, and this
                // loop reads all of it.
                recvLength = 0;
                do //发送完毕，文件总结找发送端验证 
                {
                    recvLength += aboxClient.Client.Receive(recvBuff, recvLength, 1024 - recvLength, SocketFlags.None);
                    if (recvLength == 0)
                    {
                        state = E_State.error;
                        throw new Exception("Target machine actively refused.");
                    }
                }
                while (recvLength < 1024);
                resStr = Encoding.UTF8.GetString(recvBuff).TrimEnd('\0');
                //关闭链接
                aboxClient.Close();

                // State becomes finished before the result is checked. An ERR or unknown reply
                // therefore throws with State already finished.
                state = E_State.finished;
                switch (resStr)
                {
                    case "OK_":
                        break;
                    case "ERR":
                        throw new Exception("ABox:Err");
                    default:
                        throw new Exception("Recver:Unknow result");
                }
            }
            finally
            {
                // Closes the file on every exit from the try, including the thrown errors.
                _File.Close();
            }
        }

        /// <summary>
        /// Hashes the file to lowercase hex and compares it with the whole text of md5.info in the
        /// same folder. There is no trimming, so any extra character in md5.info fails the check.
        /// </summary>
        public bool Md5Check()
        {
            FileStream file = new FileStream(filePath, FileMode.Open);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] md5value = md5.ComputeHash(file);
            file.Close();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < md5value.Length; i++)
            {
                sb.Append(md5value[i].ToString("x2"));
            }
            string value = sb.ToString();
            string md5filePath = "";
            // Rebuilds the folder from every segment but the last, so C:\fw\abox.bin gives C:\fw,
            // joined with the platform separator.
            string[] split = filePath.Split(new Char[] { '\\', '/' });
            for (int i = 0; i < split.Length - 1; i++)
            {
                md5filePath += split[i];
                if (i != split.Length - 2) md5filePath += Path.DirectorySeparatorChar;
            }
            string fileV = File.ReadAllText(md5filePath + Path.DirectorySeparatorChar + "md5.info");
            if (fileV == value) { return true; }
            else return false;
        }
    }
}
