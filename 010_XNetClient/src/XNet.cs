/*
 * Client for a separate server process, reached over TCP, that relays commands to field devices.
 * The constructors make sure a local server process is running, starting it from a path read from
 * an INI file if needed. They then connect the socket, create a one-slot semaphore and start a
 * background keep-alive thread. Every operation builds a frame that starts with a two-byte
 * big-endian length excluding itself, sends it while holding the semaphore, reads back a two-byte
 * length plus that many payload bytes, and throws when the status byte is nonzero. FindDevice or
 * AdderLink fills DeviceInfo, whose net and station every register, coil, config and stream-object
 * frame copies, so one of them must succeed first. The _Remote variants insert a ten-byte ID block
 * after the command byte and shift the rest of the frame by ten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Data;
using MultiLanguage;

namespace XNetClient
{
    public class XNet
    {
        /// <summary>
        /// One-slot semaphore taken by every exchange, the keep-alive ping included, from Send
        /// until its reply has been read. Requests and replies share one socket and carry no tag,
        /// so two overlapping exchanges would read each other's reply bytes.
        /// </summary>
        Semaphore sema;

        /// <summary>
        /// Win32 INI-file entry points. StartServer reads the server folder and file name through
        /// GetPrivateProfileString.
        /// </summary>
        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, Byte[] retVal, int size, string filePath);

        #region

        /// <summary>设备通信口数量</summary>
        public byte ComNum
        {
            // Looked up again on every read from the type, serial and model in DeviceInfo, so the
            // value follows the latest FindDevice or AdderLink. The count returned by XDI is
            // truncated to a byte.
            get
            {
                int startCom;
                int comSum;
                XDI.GetComPortInfo(DeviceInfo.type, DeviceInfo.serial, DeviceInfo.model, out startCom, out comSum);
                return (byte)comSum;
            }
        }
        /// <summary>设备起始通信口</summary>
        public int StartCom
        {
            // Same lookup as ComNum, but returns the first port number of the range instead of the
            // count.
            get
            {
                int startCom;
                int comSum;
                XDI.GetComPortInfo(DeviceInfo.type, DeviceInfo.serial, DeviceInfo.model, out startCom, out comSum);
                return startCom;
            }
        }

        #endregion

        /// <summary>
        /// The single connection to the server. ReSetServer(true) closes it and replaces it with a
        /// new TcpClient, so no reference to the old one should be kept elsewhere.
        /// </summary>
        TcpClient tcpClient = new TcpClient();
        /// <summary>
        /// Device table consulted only by ComNum and StartCom.
        /// </summary>
        XNetDevInfo XDI = new XNetDevInfo();

        /// <summary>注册的设备信息</summary>
        public St_deviceInfo DeviceInfo;

        public XNet()
        {
            if (!IfServerIsRunning())//保证系统中有服务器主进程在运行
            {
                this.StartServer();
                // Gives a freshly launched server process 100 ms before Connect. There is no
                // retry, so a slower start leaves the socket unconnected.
                Thread.Sleep(100);
            }
            // type, serial and model start at zero. net, station and commNo are not touched here,
            // so device commands need a FindDevice or AdderLink call first to give them meaning.
            DeviceInfo.type = 0;
            DeviceInfo.serial = 0;
            DeviceInfo.model = 0;
            DeviceInfo.idStr = "";
            DeviceInfo.idArray = null;
            try
            {
                // A connect failure is swallowed, so the constructor still finishes. The failure
                // only shows up as an exception from the first Send or Receive.
                tcpClient.Connect("127.0.0.1", 2323);
            }
            catch { }
            
            // Created before StartAliveThread because the thread takes this semaphore on its first
            // ping.
            sema = new Semaphore(1, 1);
            StartAliveThread();
        }

        /// <summary>初始化X-Net 默认IP:127.0.0.1 端口:2323</summary>
        /// <param name="_xnetIp">服务器IP</param>
        /// <param name="_xnetPort">服务器端口</param>
        public XNet(string _xnetIp, int _xnetPort)
        {
            // A server process is launched only when the target is the loopback address and none
            // is running. For any other host the server must already be listening there.
            if (!IfServerIsRunning() && _xnetIp == "127.0.0.1")//保证系统中有服务器主进程在运行
            {
                this.StartServer();
                Thread.Sleep(100);
            }
            DeviceInfo.type = 0;
            DeviceInfo.serial = 0;
            DeviceInfo.model = 0;
            DeviceInfo.idStr = "";
            DeviceInfo.idArray = null;
            // Unlike the parameterless constructor, a connect failure is not caught here. It
            // propagates out of the constructor before the semaphore and the keep-alive thread
            // exist.
            tcpClient.Connect(_xnetIp, _xnetPort);

            sema = new Semaphore(1, 1);
            StartAliveThread();
        }

        /// <summary>关闭X-Net</summary>
        public void CloseXNet()
        {
            try
            {
                // Setting ReleaseThread lets KeepAliveThread leave its loop at its next one-second
                // check. Any exception from Close is swallowed, so calling this twice is harmless.
                ReleaseThread = true;
                tcpClient.Close();
            }
            catch{}
        }

        #region ============X-Net服务器设置相关函数============

        System.Timers.Timer systemReSetServerTimer = null; //服务器重启定时器

        /// <summary>
        /// 服务器重启等待功能标志
        /// </summary>
        /// <param name="_waitResult">是否等待服务器重启，false则自动在别的线程关闭并开启服务器并连接，不等待马上返回；true则同步执行</param>
        public void ReSetServer(bool _waitResult)
        {
            if (_waitResult)//马上执行
            {
                this.CloseServer();
                // Each 50 ms pause is the only gap between kill, launch and connect. If the new
                // process is not listening yet, Connect throws to the caller.
                Thread.Sleep(50);
                this.StartServer();
                Thread.Sleep(50);
                this.DeviceInfo.type = 0;
                this.DeviceInfo.serial = 0;
                this.DeviceInfo.model = 0;
                this.tcpClient.Close();
                this.tcpClient = new TcpClient();
                this.tcpClient.Connect("127.0.0.1", 2323);
            }
            else//启用定时器，不等待马上返回
            {
                // Asynchronous path: a one-shot 1 ms timer calls ReSetServer_Tick on a timer
                // thread, which runs the synchronous branch. The caller returns at once, and
                // exceptions from the restart do not reach it.
                System.Timers.Timer aTimer = new System.Timers.Timer(1);
                aTimer.Elapsed += new System.Timers.ElapsedEventHandler(ReSetServer_Tick);
                aTimer.AutoReset = false;//只执行一次
                aTimer.Enabled = true;//使能
            }
        }

        /// <summary>判断服务器进程是否启动</summary>
        public static bool IfServerIsRunning()
        {
            // GetProcessesByName already filters by name, and the loop checks again. The result is
            // true as soon as one process with that name exists.
            System.Diagnostics.Process[] myProc = System.Diagnostics.Process.GetProcessesByName("X_Net_Windows");
            foreach (System.Diagnostics.Process item in myProc)
            {
                if (item.ProcessName == "X_Net_Windows")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 关闭服务器
        /// </summary>
        public void CloseServer()
        {
            // Closes this client's socket first, then kills each process with the server's name.
            // Any other client on the machine that uses the same server loses its connection too.
            CloseXNet();
            System.Diagnostics.Process[] myProc = System.Diagnostics.Process.GetProcessesByName("X_Net_Windows");
            foreach (System.Diagnostics.Process item in myProc)
            {
                if (item.ProcessName == "X_Net_Windows")
                {
                    item.Kill();
                }
            }
        }

        #endregion

        #region ============建立连接相关函数============

        /// <summary>发送认证请求</summary>
        /// <param name="_id">配置的电脑ID</param>
        /// <param name="_password">配置的电脑密码</param>
        public void ButldRemoteLink(string _id, string _password)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            //当一块buffer复用时，使用Array.Clear清除脏数据。
            byte[] _Buff_Tx = new byte[200];
            // Sends a link request carrying a 17-character ID and a password, then waits for a
            // status reply. Status 0 returns normally, and each other code becomes an exception
            // with a specific or generic message.
            byte[] _Buff_Rx = new byte[200];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            //buff的0号字节存长度(高8位)
            //buff的1号字节存长度(低8位)
            //buff的2号字节(协议cmd) 网络API发送数据:0x03 LINK:0x05
            //buff的3号字节(待发送的ID第0个字节)
            //buff的4号字节(待发送的ID第1个字节)
            //buff的5号字节(待发送的ID第2个字节)
            //buff的6号字节(待发送的ID第3个字节)
            //buff的7号字节(待发送的ID第4个字节)
            //buff的8号字节(待发送的ID第5个字节)
            //buff的9号字节(待发送的ID第6个字节)
            //buff的10号字节(待发送的ID第7个字节)
            //buff的11号字节(保留，默认为0)
            //buff的12号字节(保留，默认为0)
            //buff的53号字节之后为待发送的口令字节
            #endregion
            _Buff_Tx[0] = 0;
            // Length 59 counts the bytes after the header. The 61 bytes sent hold the command at
            // index 2, the ID block at 3..12, zeros up to 52 and the password from 53, so only 8
            // password bytes (53..60) go on the wire. A password longer than 147 UTF-8 bytes makes
            // Array.Copy throw because the buffer ends at 200.
            _Buff_Tx[1] = 59;
            _Buff_Tx[2] = 5;
            // The ID must have at least 17 characters, cut into groups of 3, 3, 3, 4 and 4. A
            // shorter string throws ArgumentOutOfRangeException here, outside the try, so it is
            // not rewrapped.
            string[] ID_Str = new string[]{_id.Substring(0,3),_id.Substring(3,3),
                                           _id.Substring(6, 3),_id.Substring(9, 4),_id.Substring(13, 4)};

            byte[] _password_Bytes;
            try
            {
                // Groups 0 and 4 are decimal and fill two bytes big-endian, groups 1 and 2 are
                // decimal and keep only their low byte, and group 3 is parsed as hexadecimal into
                // two bytes. "001002003ABCD0005" becomes 00 01 02 03 AB CD 00 05 followed by the
                // two zero bytes.
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3],16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4])>>8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch(Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                // Rewrapping keeps only the message. Callers no longer see whether the cause was a
                // FormatException or an OverflowException.
                throw new Exception(ex.Message);
            }
            _password_Bytes = System.Text.Encoding.UTF8.GetBytes(_password);
            Array.Copy(_password_Bytes, 0, _Buff_Tx, 53, _password_Bytes.Length);
            // Taken only after the frame is complete, so ID errors never hold the semaphore. The
            // finally releases it on success and on every exception thrown below.
            sema.WaitOne();
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 61, SocketFlags.None);

                #region 返回协议为：长度（2字节，但是不含自身的2个字节）+返回数据

                // Receive can return fewer bytes than asked, so the loop counts bytes until both
                // length bytes have arrived. A return of 0 means the peer closed the connection
                // and is reported as a disconnect.
                int i = 0;
                while (i < 2)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2 - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }

                // Big-endian payload length, not counting the two length bytes themselves. Bytes
                // 0x00, 0x01 give 1, meaning only the status byte follows.
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];

                i = 0;
                while (i < _length)
                {
                    int rxNum = 0;
                    // Payload is received starting at index 2, so _Buff_Rx[2] is the first payload
                    // byte: the status examined below.
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2, _length - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }
                #endregion

                #region 返回数据成功标志位的解释与处理

                // Status 0 is success and skips the switch. Known codes map to specific messages,
                // and any other value is reported as "Error code:" followed by the number.
                if(_Buff_Rx[2]!=0)
                {
                    switch (_Buff_Rx[2])
                    {
                        case 1:
                            throw new Exception(Language.GetString("设备未响应。","Device no answer."));
                        case 0x10:
                            throw new Exception(Language.GetString("发起方未登录。", "PC logon failed."));
                        case 0x11:
                            throw new Exception(Language.GetString("接收方未登录。", "device not logon."));
                        case 0x12:
                            throw new Exception(Language.GetString("安全模式不匹配。", "Different safemode."));
                        case 0x13:
                            throw new Exception(Language.GetString("密码错误。", "Password error."));
                        case 0x20:
                            throw new Exception(Language.GetString("未注册的发起方。", "PC not register."));
                        case 0x21:
                            throw new Exception(Language.GetString("发起方口令错误。", "PC cmd error."));
                        case 0x22:
                            throw new Exception(Language.GetString("不被允许的接收方。", "ABox no answer."));
                        case 0x23:
                            throw new Exception(Language.GetString("未注册的接收方。", "Device not register."));
                        case 0x24:
                            throw new Exception(Language.GetString("接收方口令错误。", "Device cmd error"));
                        case 0xff:
                            throw new Exception(Language.GetString("登录失败，请检查服务器域名、电脑网络状况、及协议栈配置的本地连接是否正确。", "Logon error."));
                        default:
                            throw new Exception("Error code:" + _Buff_Rx[2].ToString());
                    }
                }
                #endregion
            }
            finally
            {
                sema.Release();
            }
        }

        #endregion

        #region ============设置通信口相关函数============

        /// <summary>
        /// 设置X-Net指定通信端口
        /// </summary>
        /// <param name="_com">指定端口</param>
        public void SetComPort(byte _com)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            //当一块buffer复用时，使用Array.Clear清除脏数据。
            byte[] _Buff_Tx = new byte[20];
            // Asks the server to bind a port for this connection. The 4-byte frame is length 2,
            // command 0x81 and the port byte, and only a zero status is accepted.
            byte[] _Buff_Rx = new byte[20];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            //buff的0号字节存长度(高8位)
            //buff的1号字节存长度(低8位)
            //buff的2号字节(协议cmd)
            //buff的3号字节
            #endregion

            #region 发送配置命令
            _Buff_Tx[0] = 0;
            _Buff_Tx[1] = 2;
            _Buff_Tx[2] = 0x81;
            _Buff_Tx[3] = _com;
            sema.WaitOne();
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 4, SocketFlags.None);
                #endregion
                #region ============返回响应数据============

                #region 返回协议为：长度（2字节，但是不含自身的2个字节）+返回数据

                int i = 0;
                while (i < 2)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2 - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }

                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];

                i = 0;
                while (i < _length)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2, _length - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }
                #endregion

                #region 返回数据成功标志位的解释与处理

                // Only the status byte is examined. Any nonzero value becomes a generic "Error
                // code:n" exception.
                if (_Buff_Rx[2] != 0)
                {
                    throw new Exception("Error code:" + _Buff_Rx[2].ToString());
                }
                #endregion
            }
            finally
            {
                sema.Release();
            }

            #endregion
        }
        /// <summary>
        /// 设置X-Net指定通信端口
        /// </summary>
        /// <param name="_comPort">指定端口 com1-com8</param>
        public void SetComPort(string _comPort)
        {
            // Accepts "com" in any case followed by a number that fits a byte. "COM3" lowercases
            // to "com3" and splits on 'm' into "co" and "3", giving port 3. "COM" alone or
            // "COM300" fails conversion and raises the COMx error.
            byte _com = 0;
            // Substring(0, 3) sits outside the try, so an argument shorter than three characters
            // throws ArgumentOutOfRangeException instead of the COMx error.
            if (_comPort.Substring(0, 3).ToLower() == "com")
            {
                try
                {
                    _com = Convert.ToByte(_comPort.ToLower().Split('m')[1]);
                }
                catch
                {
                    throw new Exception(Language.GetString("不支持的端口", "COMx error"));
                }
            }
            else
            {
                throw new Exception(Language.GetString("不支持的端口", "COMx error"));
            }
            this.SetComPort(_com);
        }

        /// <summary>
        /// 释放X-Net指定通信端口
        /// </summary>
        /// <param name="_com">指定端口</param>
        public void ReleaseComPort(byte _com)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            //当一块buffer复用时，使用Array.Clear清除脏数据
            byte[] _Buff_Tx = new byte[20];
            // Same 4-byte frame and reply handling as SetComPort(byte), with command 0x82 so the
            // server releases the port instead of binding it.
            byte[] _Buff_Rx = new byte[20];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            //buff的0号字节存长度(高8位)
            //buff的1号字节存长度(低8位)
            //buff的2号字节(协议cmd)
            //buff的3号字节(端口)
            #endregion
            _Buff_Tx[0] = 0;
            _Buff_Tx[1] = 2;
            _Buff_Tx[2] = 0x82;
            _Buff_Tx[3] = _com;
            sema.WaitOne();
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 4, SocketFlags.None);
                #region 返回协议为：长度（2字节，但是不含自身的2个字节）+返回数据

                int i = 0;
                while (i < 2)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2 - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }

                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];

                i = 0;
                while (i < _length)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2, _length - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }
                #endregion

                #region 返回数据成功标志位的解释与处理

                if (_Buff_Rx[2] != 0)
                {
                    throw new Exception("Error code:" + _Buff_Rx[2].ToString());
                }
                #endregion
            }
            finally
            {
                sema.Release();
            }
        }
        /// <summary>
        /// 释放X-Net当前通信端口
        /// </summary>
        public void ReleaseComPort()
        {
            // Uses the commNo recorded by the last successful FindDevice. AdderLink does not set
            // it.
            this.ReleaseComPort(DeviceInfo.commNo);
        }
        /// <summary>
        /// 释放指定通信端口
        /// </summary>
        /// <param name="_comPort">端口，com1-com8</param>
        public void ReleaseComPort(string _comPort)
        {
            // Same name parsing as SetComPort(string), including the short-string behavior of
            // Substring.
            byte _com = 0;
            if (_comPort.Substring(0, 3).ToLower() == "com")
            {
                try
                {
                    _com = Convert.ToByte(_comPort.ToLower().Split('m')[1]);
                }
                catch
                {
                    throw new Exception(Language.GetString("不支持的端口", "COMx error"));
                }
            }
            else
            {
                throw new Exception(Language.GetString("不支持的端口", "COMx error"));
            }
            this.ReleaseComPort(_com);
        }
        #endregion

        #region ============查找设备相关函数============

        /// <summary>
        /// 查找设备
        /// </summary>
        /// <param name="_comPort">绑定的端口 0=自动查找</param>
        /// <param name="_type">设备型号</param>
        /// <param name="_serial">设备系列</param>
        /// <param name="_model">设备子型号</param>
        public void FindDevice(byte _comPort, byte _type, byte _serial, byte _model)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            //当一块buffer复用时，使用Array.Clear清除脏数据。
            byte[] _Buff_Tx = new byte[20];
            // Searches for a device by model on a port, where 0 lets the server search
            // automatically. The 7-byte frame is length 5, command 0, port, type, serial and
            // model. On success the reply fills DeviceInfo, which later register, coil, config and
            // stream-object frames use to address the device.
            byte[] _Buff_Rx = new byte[20];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            //buff的0号字节存长度(高8位)
            //buff的1号字节存长度(低8位)
            //buff的2号字节(协议cmd)
            //buff的3号字节(端口)
            //buff的4号字节(型号)
            //buff的5号字节(系列)
            //buff的6号字节(子系列)
            #endregion

            #region 发送配置命令
            _Buff_Tx[0] = 0;
            _Buff_Tx[1] = 5;
            _Buff_Tx[2] = 0x00;
            _Buff_Tx[3] = _comPort;
            _Buff_Tx[4] = _type;
            _Buff_Tx[5] = _serial;
            _Buff_Tx[6] = _model;
            // The semaphore is held only around the exchange. The frame above is built without it
            // because it touches no shared state.
            sema.WaitOne();
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 7, SocketFlags.None);
                #endregion
                #region ============返回响应数据============

                #region 返回协议为：长度（2字节，但是不含自身的2个字节）+返回数据

                int i = 0;
                while (i < 2)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2 - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }

                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];

                i = 0;
                while (i < _length)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2, _length - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }
                #endregion

                #region 返回数据成功标志位的解释与处理

                // On status 0, reply bytes 3..10 give type, serial, model, a big-endian net, a
                // big-endian station and commNo. Bytes 0x01, 0x02 at 6..7 give net 258. Every
                // nonzero status throws and leaves DeviceInfo as it was.
                switch (_Buff_Rx[2])
                {
                    case 0:
                        this.DeviceInfo.type = _Buff_Rx[3];
                        this.DeviceInfo.serial = _Buff_Rx[4];
                        this.DeviceInfo.model = _Buff_Rx[5];
                        this.DeviceInfo.net = (UInt16)((_Buff_Rx[6] << 8) + _Buff_Rx[7]);
                        this.DeviceInfo.station = (UInt16)((_Buff_Rx[8] << 8) + _Buff_Rx[9]);
                        this.DeviceInfo.commNo = _Buff_Rx[10];
                        break;
                    case 1:
                        throw new Exception("Default error.");
                    case 2:
                        throw new Exception("Illegal commNo.");
                    case 3:
                        throw new Exception("Can't find the commNo.");
                    case 4:
                        throw new Exception("Find timeout.");
                    default:
                        throw new Exception("Default error.");
                }
                #endregion
            }
            finally
            {
                sema.Release();
            }

            #endregion
        }
        /// <summary>
        /// 查找设备
        /// </summary>
        /// <param name="_comPort">绑定的端口 0=自动查找</param>
        /// <param name="_id">设备的唯一ID</param>
        public void FindDevice(byte _comPort, string _id)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            //当一块buffer复用时，使用Array.Clear清除脏数据。
            byte[] _Buff_Tx = new byte[20];
            // Same search keyed by a 17-character ID instead of a model. The frame is length 12,
            // command 0x07, the port at index 3 and the ten ID bytes at 4..13, one position later
            // than in ButldRemoteLink because the port byte comes first.
            byte[] _Buff_Rx = new byte[20];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            //buff的0号字节存长度(高8位)
            //buff的1号字节存长度(低8位)
            //buff的2号字节(协议cmd)
            //buff的3号字节(端口)
            //buff的4号字节(ID第0个字节，10字节)
            //buff的5号字节(ID第1个字节，10字节)
            //buff的6号字节(ID第2个字节，10字节)
            //buff的7号字节(ID第3个字节，10字节)
            //buff的8号字节(ID第4个字节，10字节)
            //buff的9号字节(ID第5个字节，10字节)
            //buff的10号字节(ID第6个字节，10字节)
            //buff的11号字节(ID第7个字节，10字节)
            //buff的12号字节(ID第8个字节，10字节)
            //buff的13号字节(ID第9个字节，10字节)
            #endregion
            string[] ID_Str = new string[]{_id.Substring(0,3),_id.Substring(3,3),
                                           _id.Substring(6, 3),_id.Substring(9, 4),_id.Substring(13, 4)};
            #region 发送配置命令
            _Buff_Tx[0] = 0;
            _Buff_Tx[1] = 12;
            _Buff_Tx[2] = 0x07;
            _Buff_Tx[3] = _comPort;
            // The ID is parsed before the semaphore is taken. A Substring failure on a short ID
            // happens even earlier, outside this try, and keeps its own exception type.
            try
            {
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3],16) >> 8);
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4])>>8);
                _Buff_Tx[11] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[12] = (byte)0;
                _Buff_Tx[13] = (byte)0;
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message);
            }
            sema.WaitOne();
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 14, SocketFlags.None);
                #endregion
                #region ============返回响应数据============

                #region 返回协议为：长度（2字节，但是不含自身的2个字节）+返回数据

                int i = 0;
                while (i < 2)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2 - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }

                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];

                i = 0;
                while (i < _length)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2, _length - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    i = i + rxNum;
                }
                #endregion

                #region 返回数据成功标志位的解释与处理

                // Decoded exactly as in the model-based overload: type, serial, model, net,
                // station and commNo from reply bytes 3..10.
                switch (_Buff_Rx[2])
                {
                    case 0:
                        this.DeviceInfo.type = _Buff_Rx[3];
                        this.DeviceInfo.serial = _Buff_Rx[4];
                        this.DeviceInfo.model = _Buff_Rx[5];
                        this.DeviceInfo.net = (UInt16)((_Buff_Rx[6] << 8) + _Buff_Rx[7]);
                        this.DeviceInfo.station = (UInt16)((_Buff_Rx[8] << 8) + _Buff_Rx[9]);
                        this.DeviceInfo.commNo = _Buff_Rx[10];
                        break;
                    case 1:
                        throw new Exception("Default error.");
                    case 2:
                        throw new Exception("Illegal commNo.");
                    case 3:
                        throw new Exception("Can't find the commNo.");
                    case 4:
                        throw new Exception("Find timeout.");
                    default:
                        throw new Exception("Default error.");
                }
                #endregion
            }
            finally
            {
                sema.Release();
            }

            #endregion
        }
        /// <summary>
        /// 查找设备
        /// </summary>
        /// <param name="_commuPort">绑定的端口 0=自动查找</param>
        /// <param name="_id">设备的唯一ID</param>
        public void FindDevice(string _commuPort, string _id)
        {
            byte _port = 0;
            // Maps a port name to the port byte. "COM5" gives 5, the network-port names give 0x81,
            // the remote names give 0xf0, and "auto" gives 0. StartsWith tolerates strings shorter
            // than three characters, unlike the XNetDevice overload below.
            if (_commuPort.ToLower().StartsWith("com", StringComparison.Ordinal))
            {
                _port = Convert.ToByte(_commuPort.ToLower().Split('m')[1]);
            }
            else if (_commuPort.ToLower() == "ethernet" || _commuPort == "以太网" || _commuPort == "以太网口" || _commuPort == "网口")
            {
                // 0x81 is the same port value that AdderLink binds through SetComPort.
                _port = 0x81;
            }
            else if (_commuPort.ToLower() == "remote" || _commuPort == "远程通信口")
            {
                _port = 0xf0;
            }
            else if (_commuPort.ToLower() == "auto" || _commuPort == "autotry" || _commuPort == "自动查找")
            {
                _port = 0;
            }
            else
            {
                // Unrecognized names fall back to 0, the same as "auto", instead of throwing, so a
                // misspelled name becomes an automatic search.
                _port = 0;
            }
            this.FindDevice(_port, _id);
        }

        /// <summary>
        /// 查找设备
        /// </summary>
        /// <param name="_commuPort">绑定的端口 0=自动查找</param>
        /// <param name="_dev">设备类型</param>
        public void FindDevice(string _commuPort, XNetDevice _dev)
        {
            // Combines a port name with a device family and forwards to the model-based
            // FindDevice. model is always sent as 0.
            byte _port = 0;
            byte _type = 0;
            byte _serial = 0;
            byte _model = 0;
            // Substring(0, 3) throws ArgumentOutOfRangeException for names shorter than three
            // characters, such as the two-character "网口". That name is accepted by the ID overload
            // but not listed here.
            if (_commuPort.Substring(0, 3).ToLower() == "com")
            {
                _port = Convert.ToByte(_commuPort.ToLower().Split('m')[1]);
            }
            else if (_commuPort.ToLower() == "ethernet" || _commuPort == "以太网" || _commuPort == "以太网口")
            {
                _port = 0x81;
            }
            else if (_commuPort.ToLower() == "remote" || _commuPort == "远程通信口")
            {
                _port = 0xf0;
            }
            else if(_commuPort.ToLower() == "auto" || _commuPort == "autotry"|| _commuPort == "自动查找")
            {
                _port = 0;
            }
            else
            {
                _port = 0;
            }
            // Families map to a type and, for the type-20 group, a serial: WBox sends type 20 and
            // serial 2. An enum value not listed keeps type 0 and serial 0.
            switch (_dev)
            {
                case XNetDevice.PLC_XD: _type = 3; break;
                case XNetDevice.PLC_XE: _type = 4; break;
                case XNetDevice.TouchWin: _type = 5; break;
                case XNetDevice._4GBox :
                    _type = 20; _serial = 1; break;
                case XNetDevice.WBox:
                    _type = 20; _serial = 2; break;
                case XNetDevice.ABox:
                    _type = 20; _serial = 3; break;
                case XNetDevice.COBox:
                    _type = 20; _serial = 4; break;
            }
            this.FindDevice(_port, _type, _serial, _model);
        }

        /// <summary>网口适配器模式，通过IP地址进行通信，不支持查找配置设备</summary>
        public void AdderLink(string _ipStr)
        {
            UInt16[] _ip = new UInt16[4];
            string[] _tempIpStrArray = _ipStr.Split('.');
            for (int i = 0; i < 4; i++)
            {
                _ip[i] = UInt16.Parse(_tempIpStrArray[i]);
            }
            // The port is bound before DeviceInfo changes. If the server rejects the binding, the
            // previous net and station stay in place.
            this.SetComPort((Byte)0x81);
            this.DeviceInfo.net = (UInt16)((_ip[0]) << 8 | (_ip[1]));
            this.DeviceInfo.station = (UInt16)((_ip[2]) << 8 | (_ip[3]));

            // type, serial and model are set to 255 rather than taken from a device reply. ComNum
            // and StartCom look up these 255 values.
            this.DeviceInfo.type = 255;
            this.DeviceInfo.serial = 255;
            this.DeviceInfo.model = 255;
        }

        /// <summary>网口适配器模式，通过Net和Station进行通信，不支持查找配置设备</summary>
        public void AdderLink(UInt16 _net, UInt16 _station)
        {
            // Same as the string overload, with net and station given directly instead of derived
            // from an IP address.
            this.SetComPort((Byte)0x81);
            this.DeviceInfo.net = _net;
            this.DeviceInfo.station = _station;

            this.DeviceInfo.type = 255;
            this.DeviceInfo.serial = 255;
            this.DeviceInfo.model = 255;
        }

        /// <summary>搜索网口设备</summary>
        public byte[] XmpScan(string _adapterIp,byte[] _mac)
        {
            // Sends a scan request naming a local adapter and its MAC address and returns the raw
            // reply buffer. The caller has to decode the reply using the length in bytes 0..1.
            byte[] _Buff_Tx = new byte[1024];
            byte[] _Buff_Rx = new byte[65530];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            // Taken before the try. The catch releases it before rethrowing, and the normal path
            // releases it once afterwards, so each path releases exactly once.
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                _Buff_Tx[0] = 0;
                // The 52 bytes sent are command 0x09, the adapter IP as UTF-8 text from index 3
                // and six MAC bytes at 23..28. The IP text must fit in the 20 bytes before 23, or
                // the MAC overwrites its tail. A MAC array shorter than 6 bytes makes Array.Copy
                // throw.
                _Buff_Tx[1] = 50;
                _Buff_Tx[2] = 0x09;
                byte[] _ipstr_Bytes;
                _ipstr_Bytes = System.Text.Encoding.UTF8.GetBytes(_adapterIp);
                Array.Copy(_ipstr_Bytes, 0, _Buff_Tx, 3, _ipstr_Bytes.Length);
                Array.Copy(_mac, 0, _Buff_Tx, 23, 6);
                tcpClient.Client.Send(_Buff_Tx, 52, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    // Each Receive appends at 2 + rxbufIndex, so a reply split across several
                    // reads is assembled in order behind the length header.
                    rxLength = tcpClient.Client.Receive(_Buff_Rx, 2 + rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            #region 错误信息的读取

            Byte _res = _Buff_Rx[2];
            if (_res != 0) //结果判定正常
            {
                throw new Exception("Write error:" + _Buff_Rx[2].ToString());
            }
            #endregion
            // Returns the whole 65530-byte buffer: length at 0..1, status 0 at 2, data from 3, and
            // zeros after the reply.
            return _Buff_Rx;
        }
        #endregion

        #region ============配置读取设备相关函数============
        #region 通用

        /// <summary>
        /// 写文件，在设备端创建一个工程配置文件
        /// </summary>
        /// <param name="_type">=1 普通文件 =2 配置工程文件 =3 启动工程文件</param>
        /// <param name="_data">数组 data[0] 代表文件类型及操作模式，data[1]及之后为数据</param>
        /// <param name="_datalen">data[0]及之后的长度</param>
        public void WriteConfig(byte _type, byte _deviceCommNo, byte[] _data, int _datalen)
        {
            #region buff赋值

            //当一块buffer复用时，使用Array.Clear清除脏数据。
            byte[] _Buff_Tx = new byte[65530];
            // Sends a file or configuration block to the device at DeviceInfo's net and station.
            // Byte 7 is 1 for writing (ReadConfig sends 0) and byte 8 is the file type. Only the
            // status byte of the reply is checked.
            byte[] _Buff_Rx = new byte[200];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            // Taken before the try. The catch and the normal path each release it once before the
            // status byte is checked.
            sema.WaitOne();

            #endregion

            #region 发送文件数据
            try//数据打包并发送
            {
                _Buff_Tx[2] = 0x01;
                _Buff_Tx[3] = (Byte)(DeviceInfo.net >> 8);
                _Buff_Tx[4] = (Byte)(DeviceInfo.net);
                _Buff_Tx[5] = (Byte)(DeviceInfo.station >> 8);
                _Buff_Tx[6] = (Byte)(DeviceInfo.station);
                _Buff_Tx[7] = (Byte)1;//=1 代表本地网口发起方
                _Buff_Tx[8] = (Byte)_type;
                // Type 1 inserts the comm number at index 9 and data from 10; other types put data
                // from 9. With _datalen 100 and type 1, 110 bytes are sent and the header is 108
                // (0x00, 0x6C). The 65530-byte buffer caps _datalen at 65520 for type 1.
                if (_type == (byte)1)
                {
                    _Buff_Tx[9] = _deviceCommNo;
                    Array.Copy(_data, 0, _Buff_Tx, 10, _datalen);
                    _Buff_Tx[0] = (Byte)((_datalen + 10 - 2) >> 8);
                    _Buff_Tx[1] = (Byte)(_datalen + 10 - 2);
                    tcpClient.Client.Send(_Buff_Tx, _datalen + 10, SocketFlags.None);
                }
                else
                {
                    _Buff_Tx[0] = (Byte)((_datalen + 9 - 2) >> 8);
                    _Buff_Tx[1] = (Byte)(_datalen + 9 - 2);
                    Array.Copy(_data, 0, _Buff_Tx, 9, _datalen);
                    tcpClient.Client.Send(_Buff_Tx, _datalen + 9, SocketFlags.None);
                }
                #region 响应处理
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    // The reply is received at fixed index 2, and only _Buff_Rx[2], the status, is
                    // used afterwards.
                    rxLength = tcpClient.Client.Receive(_Buff_Rx, 2, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
                #endregion
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            #region 错误信息的读取
            // Checked after the semaphore is released, so throwing here cannot leave it held.
            Byte _res = _Buff_Rx[2];
            if (_res != 0) //结果判定正常
            {
                throw new Exception("Write error:" + _Buff_Rx[2].ToString());
            }
            #endregion
        }

        /// <summary>
        /// 读取设备中配置文件
        /// </summary>
        /// <param name="_type">=1 普通文件 =2 配置工程文件 =3 启动工程文件</param>
        /// <returns>配置工程文件数据</returns>
        public byte[] ReadConfig(byte _type, byte _deviceCommNo)
        {
            #region buff赋值

            //当一块buffer复用时，使用Array.Clear清除脏数据。
            byte[] _Buff_Tx = new byte[200];
            // Requests a file block by type and returns its contents. The request carries the
            // target net and station, byte 7 = 0 and the type, plus the comm number when the type
            // is 1.
            byte[] _Buff_Rx = new byte[65530];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            sema.WaitOne();

            #endregion
            #region 发送配置命令
            try
            {
                _Buff_Tx[2] = 0x01;
                _Buff_Tx[3] = (Byte)(DeviceInfo.net >> 8);
                _Buff_Tx[4] = (Byte)(DeviceInfo.net);
                _Buff_Tx[5] = (Byte)(DeviceInfo.station >> 8);
                _Buff_Tx[6] = (Byte)(DeviceInfo.station);
                _Buff_Tx[7] = (Byte)0;
                _Buff_Tx[8] = _type;
                // Type 1 sends 10 bytes with length 8 (comm number at 9). Other types send 9 bytes
                // with length 7. Only these header bytes are used from the 200-byte buffer.
                if (_type == (byte)1)
                {
                    _Buff_Tx[9] = _deviceCommNo;
                    _Buff_Tx[0] = (byte)0;
                    _Buff_Tx[1] = (byte)(8);
                    tcpClient.Client.Send(_Buff_Tx, 10, SocketFlags.None);
                }
                else
                {
                    _Buff_Tx[0] = (byte)0;
                    _Buff_Tx[1] = (byte)(7);
                    tcpClient.Client.Send(_Buff_Tx, 9, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            #region ============返回响应数据============
            int _length = 0;
            try//返回协议为：长度（2字节，但是不含自身的2个字节）+返回数据
            {
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }

                _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                while (rxbufIndex < _length)
                {
                    int rxLength = 0;
                    // Appends at 2 + rxbufIndex, so a reply of up to 65528 payload bytes is
                    // gathered in order after the length header.
                    rxLength = tcpClient.Client.Receive(_Buff_Rx, 2 + rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            // Released before the status check, so the throw below does not hold it.
            sema.Release();
            Byte _res = _Buff_Rx[2];
            if (_res != 0) //结果错误
            {
                throw new Exception("Read error:" + _Buff_Rx[2].ToString());
            }
            else
            {
                byte[] _buf = new byte[65530];
                Array.Clear(_buf, 0, _buf.Length);
                // Returns a new 65530-byte array holding the _length - 1 payload bytes that follow
                // the status byte, padded with zeros. With _length 5, reply bytes 3..6 become
                // result bytes 0..3. The array size does not reveal the real data length.
                Array.Copy(_Buff_Rx, 3, _buf, 0, _length - 1);
                return _buf;
            }
        }

        /// <summary>
        /// 写文件，在设备端创建一个工程配置文件
        /// </summary>
        /// <param name="_id">待写的设备唯一ID</param>
        /// <param name="_type">=1 普通文件 =2 配置工程文件 =3 启动工程文件</param>
        /// <param name="_data">数组 data[0] 代表文件类型及操作模式，data[1]及之后为数据</param>
        /// <param name="_datalen">data[0]及之后的长度</param>
        public void WriteConfig_Remote(string _id, byte _type, byte _deviceCommNo, byte[] _data, int _datalen)
        {
            #region buff赋值
            //当一块buffer复用时，使用Array.Clear清除脏数据。
            byte[] _Buff_Tx = new byte[65530];
            // Remote form of WriteConfig. Command 0x21 and the ten-byte ID at 3..12 precede the
            // same fields, each shifted by ten: net and station at 13..16, flag 1 at 17, type at
            // 18, and comm number or data after that.
            byte[] _Buff_Rx = new byte[200];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            _Buff_Tx[2] = 0x21;
            try
            {
                // ID parsing matches ButldRemoteLink: groups of 3, 3, 3, 4 and 4 characters, the
                // fourth in hexadecimal. Here Substring is inside the try, so a short ID also
                // becomes an "id error" exception.
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #endregion
            // Taken only after the ID is parsed, so ID errors never hold the semaphore.
            sema.WaitOne();
            #region 发送文件数据
            try//数据打包并发送
            {
                _Buff_Tx[13] = (Byte)(DeviceInfo.net >> 8);
                _Buff_Tx[14] = (Byte)(DeviceInfo.net);
                _Buff_Tx[15] = (Byte)(DeviceInfo.station >> 8);
                _Buff_Tx[16] = (Byte)(DeviceInfo.station);
                _Buff_Tx[17] = (Byte)1;//=1 代表本地网口发起方
                _Buff_Tx[18] = (Byte)_type;
                // Type 1 puts the comm number at 19 and data from 20. With _datalen 100, 120 bytes
                // are sent and the header is 118. Other types put data from 19 and send _datalen +
                // 19 bytes.
                if (_type == (byte)1)
                {
                    _Buff_Tx[19] = _deviceCommNo;
                    Array.Copy(_data, 0, _Buff_Tx, 20, _datalen);
                    _Buff_Tx[0] = (Byte)((_datalen + 20 - 2) >> 8);
                    _Buff_Tx[1] = (Byte)(_datalen + 20 - 2);
                    tcpClient.Client.Send(_Buff_Tx, _datalen + 20, SocketFlags.None);
                }
                else
                {
                    _Buff_Tx[0] = (Byte)((_datalen + 19 - 2) >> 8);
                    _Buff_Tx[1] = (Byte)(_datalen + 19 - 2);
                    Array.Copy(_data, 0, _Buff_Tx, 19, _datalen);
                    tcpClient.Client.Send(_Buff_Tx, _datalen + 19, SocketFlags.None);
                }
                #region 响应处理
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_Buff_Rx, 2, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
                #endregion
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            #region 错误信息的读取
            Byte _res = _Buff_Rx[2];
            if (_res != 0) //结果判定正常
            {
                throw new Exception("Write error:" + _Buff_Rx[2].ToString());
            }
            #endregion
        }

        /// <summary>
        /// 读取设备中配置文件
        /// </summary>
        /// <param name="_id">待读的设备唯一ID</param>
        /// <param name="_type">=1 普通文件 =2 配置工程文件 =3 启动工程文件</param>
        /// <returns>配置工程文件数据</returns>
        public byte[] ReadConfig_Remote(string _id, byte _type, byte _deviceCommNo)
        {
            #region buff赋值
            //当一块buffer复用时，使用Array.Clear清除脏数据。
            byte[] _Buff_Tx = new byte[200];
            // Remote form of ReadConfig. Command 0x21 and the ID block come first, then net,
            // station, flag 0 and type at 13..18.
            byte[] _Buff_Rx = new byte[65530];
            Array.Clear(_Buff_Tx, 0, _Buff_Tx.Length);
            Array.Clear(_Buff_Rx, 0, _Buff_Rx.Length);
            _Buff_Tx[2] = 0x21;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #endregion
            sema.WaitOne();
            #region 发送配置命令
            try
            {
                _Buff_Tx[13] = (Byte)(DeviceInfo.net >> 8);
                _Buff_Tx[14] = (Byte)(DeviceInfo.net);
                _Buff_Tx[15] = (Byte)(DeviceInfo.station >> 8);
                _Buff_Tx[16] = (Byte)(DeviceInfo.station);
                _Buff_Tx[17] = (Byte)0;
                _Buff_Tx[18] = _type;
                // Type 1 sends 20 bytes with length 18 (comm number at 19). Other types send 19
                // bytes with length 17.
                if (_type == (byte)1)
                {
                    _Buff_Tx[19] = _deviceCommNo;
                    _Buff_Tx[0] = (byte)0;
                    _Buff_Tx[1] = (byte)(18);
                    tcpClient.Client.Send(_Buff_Tx, 20, SocketFlags.None);
                }
                else
                {
                    _Buff_Tx[0] = (byte)0;
                    _Buff_Tx[1] = (byte)(17);
                    tcpClient.Client.Send(_Buff_Tx, 19, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            #region ============返回响应数据============
            int _length = 0;
            try//返回协议为：长度（2字节，但是不含自身的2个字节）+返回数据
            {
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }

                _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                while (rxbufIndex < _length)
                {
                    int rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_Buff_Rx, 2 + rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("远程主机积极拒绝。", "Connection disconnected."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            Byte _res = _Buff_Rx[2];
            if (_res != 0) //结果错误
            {
                throw new Exception("Read error:" + _Buff_Rx[2].ToString());
            }
            else
            {
                byte[] _buf = new byte[65530];
                Array.Clear(_buf, 0, _buf.Length);
                // Same result shape as ReadConfig: payload after the status byte, copied into a
                // zero-padded 65530-byte array.
                Array.Copy(_Buff_Rx, 3, _buf, 0, _length - 1);
                return _buf;
            }
        }

        #endregion
        #endregion

        #region ============读写寄存器与继电器相关函数============

        /// <summary>
        /// 读设备寄存器
        /// </summary>
        /// <param name="_regType">寄存器类型</param>
        /// <param name="_offSet">读起始地址</param>
        /// <param name="_regs">读写二进制数据的缓存</param>
        public void ReadRegs(XNetRegs _regType, UInt32 _offSet, UInt16[] _regs)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // Reads _regs.Length 16-bit registers starting at _offSet. The request carries no
            // data, and the reply is one status byte followed by two bytes per register, low byte
            // first.
            int regLength = _regs.Length;
            int _dataLength = 12;
            byte[] _Buff_Tx = new byte[24];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_read = new byte[65535];
            // PacketMaxLength is 20000, so a full reply is at most 1 + 40000 bytes, within the
            // 65535-byte read buffer.
            if (regLength > PacketMaxLength)
            {
                throw new Exception(Language.GetString("每次读取寄存器个数不能超过20000个。", "You can read no more than 20000 regs once."));
            }
            #endregion
            #region 指令编辑
            // Fixed 14-byte request with length 12. Command 0x02, net and station, the read flag
            // 0x01 at 7, the register type at 8, a three-byte offset at 9..11 and a two-byte count
            // at 12..13.
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x02;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            _Buff_Tx[7] = (byte)0x01;

            #endregion

            _Buff_Tx[8] = (Byte)(_regType);
            // Only the low 24 bits of the offset are sent, big-endian: 0x012345 becomes 01 23 45.
            _Buff_Tx[9] = (byte)(_offSet >> 16);
            _Buff_Tx[10] = (byte)(_offSet >> 8);
            _Buff_Tx[11] = (byte)_offSet;
            _Buff_Tx[12] = (byte)(regLength >> 8);
            _Buff_Tx[13] = (byte)(regLength);
            #endregion
            sema.WaitOne();
            #region 命令发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 14, SocketFlags.None);
                #region 应答1查结果消息
                //1、从客户端中，读消息长度（防止消息分包，防止丢包）
                int i = 0;
                while (i < 2)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2 - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("读取寄存器失败,tcpClient recv到0个字节", "Read regs error,tcpClient recv 0 bytes."));
                    }
                    i = i + rxNum;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                i = 0;
                while (i < _length)
                {
                    int rxNum = 0;
                    // The payload is stored from index 0 and each partial Receive appends at i, so
                    // _buf_read[0] is the status and register data starts at 1.
                    rxNum = tcpClient.Client.Receive(_buf_read, i, _length - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("读取寄存器失败,tcpClient recv到0个字节", "Read regs error,tcpClient recv 0 bytes."));
                    }
                    i = i + rxNum;
                }
                #endregion
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            // Checked after the semaphore is released. An empty _regs array sends count 0 and
            // converts nothing.
            if (_buf_read[0] == 0)
            {
                BufToRegs(_buf_read, 1, _regs, regLength);
            }
            else
            {
                throw new Exception(Language.GetString("读取寄存器失败，错误码" + _buf_read[0].ToString(), "Read regs error,Error code:" + _buf_read[0].ToString()));
            }
        }

        /// <summary>
        /// 读远程通信口设备寄存器
        /// </summary>
        /// <param name="_id">待读设备ID</param>
        /// <param name="_regType">寄存器类型</param>
        /// <param name="_offSet">读起始地址</param>
        /// <param name="_regs">读写二进制数据的缓存</param>
        public void ReadRegs_Remote(string _id, XNetRegs _regType, UInt32 _offSet, UInt16[] _regs)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // Remote form of ReadRegs. The ten-byte ID block at 3..12 pushes every field down by
            // ten, so the request grows to 24 bytes with length 22 and command 0x22.
            int regLength = _regs.Length;
            int _dataLength = 22;
            byte[] _Buff_Tx = new byte[24];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_read = new byte[65535];
            if (regLength > PacketMaxLength)
            {
                throw new Exception(Language.GetString("每次读取寄存器个数不能超过20000个。", "You can read no more than 20000 regs once."));
            }
            #endregion
            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x22;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #region 设备连接信息

            _Buff_Tx[13] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[14] = (byte)(DeviceInfo.net);
            _Buff_Tx[15] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[16] = (byte)(DeviceInfo.station);
            _Buff_Tx[17] = (byte)0x01;

            #endregion

            _Buff_Tx[18] = (Byte)(_regType);
            _Buff_Tx[19] = (byte)(_offSet >> 16);
            _Buff_Tx[20] = (byte)(_offSet >> 8);
            _Buff_Tx[21] = (byte)_offSet;
            _Buff_Tx[22] = (byte)(regLength >> 8);
            _Buff_Tx[23] = (byte)(regLength);
            #endregion
            // Taken after the ID is parsed, so ID errors leave it untouched.
            sema.WaitOne();
            #region 命令发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 24, SocketFlags.None);
                #region 应答1查结果消息
                //1、从客户端中，读消息长度（防止消息分包，防止丢包）
                int i = 0;
                while (i < 2)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_Buff_Rx, 2 - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("读取寄存器失败,tcpClient recv到0个字节", "Read regs error,tcpClient recv 0 bytes."));
                    }
                    i = i + rxNum;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                i = 0;
                while (i < _length)
                {
                    int rxNum = 0;
                    rxNum = tcpClient.Client.Receive(_buf_read, i, _length - i, SocketFlags.None);
                    if (rxNum == 0)
                    {
                        throw new Exception(Language.GetString("读取寄存器失败,tcpClient recv到0个字节", "Read regs error,tcpClient recv 0 bytes."));
                    }
                    i = i + rxNum;
                }
                #endregion
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            if (_buf_read[0] == 0)
            {
                BufToRegs(_buf_read, 1, _regs, regLength);
            }
            else
            {
                throw new Exception(Language.GetString("读取寄存器失败，错误码" + _buf_read[0].ToString(), "Read regs error,Error code:" + _buf_read[0].ToString()));
            }
        }

        /// <summary>
        /// 写设备寄存器
        /// </summary>
        /// <param name="_regType">寄存器类型</param>
        /// <param name="_offSet">读起始地址</param>
        /// <param name="_regs">读写二进制数据的缓存</param>
        public void WriteRegs(XNetRegs _regType, UInt32 _offSet, UInt16[] _regs)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // Writes _regs starting at _offSet. It uses the same 14-byte header as ReadRegs, with
            // the write flag 0x81 and two bytes per register appended low byte first, and expects
            // a reply whose first byte is 0.
            int regLength = _regs.Length;
            int _sendLength;
            int _dataLength;
            byte[] _Buff_Tx = new byte[65536];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_write = new byte[9000];
            if (regLength > PacketMaxLength)
            {
                throw new Exception(Language.GetString("每次读取寄存器个数不能超过20000个。", "You can read no more than 20000 regs once."));
            }
            #endregion
            #region 指令编辑
            //指令长度（2字节） + 指令码（1字节）+ 目标设备信息（5字节） + 寄存器类型（1字节）+ 起始地址（3字节） + 寄存器个数（2字节） + 寄存器数据 ：
            //20000个寄存器发送的字符串长度 = 14 + ( 20000 * 2 ) = 40014 字节
            _sendLength = 14 + regLength * 2;
            // The length field excludes its own two bytes. For 3 registers, _sendLength is 14 + 6
            // = 20 and the header holds 18.
            _dataLength = _sendLength - 2;
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x02;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            // 0x81 here versus 0x01 in ReadRegs is the only header byte that distinguishes a write
            // from a read.
            _Buff_Tx[7] = (byte)0x81;

            #endregion

            _Buff_Tx[8] = (Byte)(_regType);
            _Buff_Tx[9] = (byte)(_offSet >> 16);
            _Buff_Tx[10] = (byte)(_offSet >> 8);
            _Buff_Tx[11] = (byte)_offSet;
            _Buff_Tx[12] = (byte)(regLength >> 8);
            _Buff_Tx[13] = (byte)(regLength);
            // Each register is stored low byte first, so 0x1234 goes out as 34 12.
            RegsToBuf(_regs, _Buff_Tx, 14, regLength);//寄存器 数据
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("写寄存器失败,tcpClient recv到0个字节", "Write regs error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    // The reply is appended into _buf_write from index 0. Only its first byte, the
                    // status, is used.
                    rxLength = tcpClient.Client.Receive(_buf_write, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读取寄存器失败,tcpClient recv到0个字节", "Read regs error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            #region 错误信息的读取
            Byte _res = _buf_write[0];
            if (_res != 0) //结果判定正常
            {
                throw new Exception("Write error:" + _buf_write[0].ToString());
            }
            #endregion
        }

        /// <summary>
        /// 写设备寄存器
        /// </summary>
        /// <param name="_regType">寄存器类型</param>
        /// <param name="_offSet">读起始地址</param>
        /// <param name="_regs">读写二进制数据的缓存</param>
        public void WriteRegs_Remote(string _id, XNetRegs _regType, UInt32 _offSet, UInt16[] _regs)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // Remote form of WriteRegs: command 0x22 and the ID block at 3..12, then the same
            // header at 13..23 and register data from 24.
            int regLength = _regs.Length;
            int _dataLength = 12;
            int _sendLength;
            byte[] _Buff_Tx = new byte[65536];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_write = new byte[9000];
            if (regLength > PacketMaxLength)
            {
                throw new Exception(Language.GetString("每次读取寄存器个数不能超过20000个。", "You can read no more than 20000 regs once."));
            }
            #endregion
            #region 指令编辑
            //指令长度（2字节） + 指令码（1字节）+ 设备ID（10字节）+ 目标设备信息（5字节） + 寄存器类型（1字节）+ 起始地址（3字节） + 寄存器个数（2字节） + 寄存器数据
            _sendLength = 24 + regLength * 2;
            // Ten bytes more than the local form. Three registers give _sendLength 30 and length
            // field 28.
            _dataLength = _sendLength - 2;
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x22;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #region 设备连接信息

            _Buff_Tx[13] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[14] = (byte)(DeviceInfo.net);
            _Buff_Tx[15] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[16] = (byte)(DeviceInfo.station);
            _Buff_Tx[17] = (byte)0x81;

            #endregion

            _Buff_Tx[18] = (Byte)(_regType);
            _Buff_Tx[19] = (byte)(_offSet >> 16);
            _Buff_Tx[20] = (byte)(_offSet >> 8);
            _Buff_Tx[21] = (byte)_offSet;
            _Buff_Tx[22] = (byte)(regLength >> 8);
            _Buff_Tx[23] = (byte)(regLength);
            RegsToBuf(_regs, _Buff_Tx, 24, regLength);//寄存器 数据
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("写寄存器失败,tcpClient recv到0个字节", "Write regs error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_write, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读取寄存器失败,tcpClient recv到0个字节", "Read regs error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            #region 错误信息的读取
            Byte _res = _buf_write[0];
            if (_res != 0) //结果判定正常
            {
                throw new Exception("Write error:" + _buf_write[0].ToString());
            }
            #endregion
        }

        /// <summary>
        /// 从网络buf到寄存器的转换
        /// </summary>
        /// <param name="_buf"></param>
        /// <param name="_regs"></param>
        /// <param name="_num"></param>
        void BufToRegs(byte[] _buf, int _bufStartIndex, UInt16[] _regs, int _num)
        {
            // Reads _num little-endian pairs starting at _bufStartIndex: bytes 34 12 give 0x1234.
            // The buffer must hold at least _bufStartIndex + 2 * _num bytes.
            for (int i = 0; i < _num; i++)
            {
                _regs[i] = (UInt16)(_buf[_bufStartIndex + i * 2] + (_buf[_bufStartIndex + (i * 2 + 1)] << 8));
            }
        }

        /// <summary>
        /// 从寄存器到网络buf的转换
        /// </summary>
        /// <param name="_regs"></param>
        /// <param name="_buf"></param>
        /// <param name="_num"></param>
        void RegsToBuf(UInt16[] _regs, byte[] _buf, int _bufStartIndex, int _num)
        {
            // Inverse of BufToRegs: writes low byte then high byte for each register at
            // _bufStartIndex + 2i.
            for (int i = 0; i < _num; i++)
            {
                _buf[(i * 2) + _bufStartIndex] = (byte)(_regs[i]);//寄存器低字节
                _buf[(i * 2 + 1) + _bufStartIndex] = (byte)((_regs[i]) >> 8);//寄存器高字节
            }
        }

        /// <summary>
        /// 读开关量(位线圈)
        /// </summary>
        /// <param name="_coilType">线圈类型</param>
        /// <param name="_offSet">读起始地址</param>
        /// <param name="_coils">读写二进制数据的缓存</param>
        public void ReadCoils(XNetCoils _coilType, UInt32 _offSet, UInt16[] _coils)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // Reads _coils.Length bit values starting at _offSet. The reply is a status byte, a
            // start-bit count and packed bits, unpacked into one 0 or 1 per array element.
            int coilLength = _coils.Length;
            int _dataLength = 12;
            byte[] _Buff_Tx = new byte[24];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_read = new byte[9000];
            // Limited to 500 coils per call. The request still carries the count in two bytes.
            if (coilLength > 500)
            {
                throw new Exception(Language.GetString("每次读取线圈个数不能超过500个。", "You can read no more than 500 coils once."));
            }
            #endregion
            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x02;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            // Read flag 1, matching ReadRegs. The coil type at 8 selects the bit area.
            _Buff_Tx[7] = (byte)1;

            #endregion

            _Buff_Tx[8] = (byte)(_coilType);
            _Buff_Tx[9] = (byte)(_offSet >> 16);
            _Buff_Tx[10] = (byte)(_offSet >> 8);
            _Buff_Tx[11] = (byte)_offSet;
            _Buff_Tx[12] = (byte)(coilLength >> 8);
            _Buff_Tx[13] = (byte)(coilLength);
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 14, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读取线圈失败,tcpClient recv到0个字节", "Read coils error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    // Appends at rxbufIndex, so status, start bit and packed data end up at
                    // indexes 0, 1 and 2 onward.
                    rxLength = tcpClient.Client.Receive(_buf_read, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读取线圈失败,tcpClient recv到0个字节", "Read coils error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            if (_buf_read[0] == 0)
            {
                // Byte 1 of the reply tells BufToCoils how many leading bits of byte 2 to skip
                // before the first requested coil.
                BufToCoils(_buf_read, 2, _buf_read[1], _coils, coilLength);
            }
            else
            {
                throw new Exception(Language.GetString("读取线圈失败，错误码" + _buf_read[0].ToString(), "Read coils error,Error code:" + _buf_read[0].ToString()));
            }
        }

        /// <summary>
        /// 读远程通信口开关量(位线圈)
        /// </summary>
        /// <param name="_id">待读设备ID</param>
        /// <param name="_coilType">线圈类型</param>
        /// <param name="_offSet">读起始地址</param>
        /// <param name="_coils">读写二进制数据的缓存</param>
        public void ReadCoils_Remote(string _id, XNetCoils _coilType, UInt32 _offSet, UInt16[] _coils)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // Remote form of ReadCoils: command 0x22, the ID block at 3..12, and the 14-byte
            // header shifted to 13..23, for 24 bytes in total.
            int coilLength = _coils.Length;
            int _dataLength = 22;
            byte[] _Buff_Tx = new byte[24];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_read = new byte[9000];
            if (coilLength > 500)
            {
                throw new Exception(Language.GetString("每次读取线圈个数不能超过500个。", "You can read no more than 500 coils once."));
            }
            #endregion
            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x22;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #region 设备连接信息

            _Buff_Tx[13] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[14] = (byte)(DeviceInfo.net);
            _Buff_Tx[15] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[16] = (byte)(DeviceInfo.station);
            _Buff_Tx[17] = (byte)1;

            #endregion

            _Buff_Tx[18] = (byte)(_coilType);
            _Buff_Tx[19] = (byte)(_offSet >> 16);
            _Buff_Tx[20] = (byte)(_offSet >> 8);
            _Buff_Tx[21] = (byte)_offSet;
            _Buff_Tx[22] = (byte)(coilLength >> 8);
            _Buff_Tx[23] = (byte)(coilLength);
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, 24, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读取线圈失败,tcpClient recv到0个字节", "Read coils error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_read, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读取线圈失败,tcpClient recv到0个字节", "Read coils error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            if (_buf_read[0] == 0)
            {
                BufToCoils(_buf_read, 2, _buf_read[1], _coils, coilLength);
            }
            else
            {
                throw new Exception(Language.GetString("读取线圈失败，错误码" + _buf_read[0].ToString(), "Read coils error,Error code:" + _buf_read[0].ToString()));
            }
        }

        /// <summary>
        /// 写开关量(位线圈)
        /// </summary>
        /// <param name="_coilType">线圈类型</param>
        /// <param name="_offSet">读起始地址</param>
        /// <param name="_coils">读写二进制数据的缓存</param>
        public void WriteCoils(XNetCoils _coilType, UInt32 _offSet, UInt16[] _coils)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // Writes _coils packed eight to a byte, least significant bit first, after a 15-byte
            // header whose last byte (14) is reserved and sent as 0.
            int coilLength = _coils.Length;
            int _dataLength;
            int _sendLength;
            byte[] _Buff_Tx = new byte[1500];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_write = new byte[9000];
            if (coilLength > 500)
            {
                throw new Exception(Language.GetString("每次读取寄存器个数不能超过500个。", "You can read no more than 500 regs once."));
            }
            #endregion
            #region 指令编辑
            //指令长度（2字节） + 指令码（1字节）+ 目标设备信息（5字节） + 寄存器类型（1字节）+ 起始地址（3字节） + 线圈个数（2字节） + 保留（1字节） + 线圈数据 ：
            //500个线圈发送的字符串长度 = 15 + ( 500 / 8 ) + 1 = 78 字节
            if (coilLength % 8 == 0)
            {
                // Packed bytes are the count divided by 8, rounded up: 16 coils need 2 bytes
                // (_sendLength 17), and 10 coils also need 2 (15 + 1 + 1 = 17). The length field
                // is then 15.
                _sendLength = 15 + (int)(coilLength / 8);
            }
            else
            {
                _sendLength = 15 + (int)(coilLength / 8) + 1;
            }
            _dataLength = _sendLength - 2;
            _Buff_Tx[0] = (byte)(_dataLength >> 8);
            _Buff_Tx[1] = (byte)(_dataLength);
            _Buff_Tx[2] = 0x02;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            _Buff_Tx[7] = (byte)0x81;

            #endregion

            _Buff_Tx[8] = (byte)(_coilType);
            _Buff_Tx[9] = (byte)(_offSet >> 16);
            _Buff_Tx[10] = (byte)(_offSet >> 8);
            _Buff_Tx[11] = (byte)_offSet;
            _Buff_Tx[12] = (byte)(coilLength >> 8);
            _Buff_Tx[13] = (byte)(coilLength);
            _Buff_Tx[14] = 0;
            // The coil bits start right after the reserved byte at 14.
            CoilsToBuf(_coils, _Buff_Tx, 15, coilLength);//寄存器 数据
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("写寄存器失败,tcpClient recv到0个字节", "Write regs error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_write, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读取寄存器失败,tcpClient recv到0个字节", "Read regs error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            #region 错误信息的读取
            Byte _res = _buf_write[0];
            if (_res != 0) //结果判定正常
            {
                throw new Exception("Write error:" + _buf_write[0].ToString());
            }
            #endregion
        }

        /// <summary>
        /// 写开关量(位线圈)
        /// </summary>
        /// <param name="_id">待读设备ID</param>
        /// <param name="_coilType">线圈类型</param>
        /// <param name="_offSet">读起始地址</param>
        /// <param name="_coils">读写二进制数据的缓存</param>
        public void WriteCoils_Remote(string _id, XNetCoils _coilType, UInt32 _offSet, UInt16[] _coils)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // Remote form of WriteCoils: the ID block moves the header to 13..24 and the packed
            // bits to 25.
            int coilLength = _coils.Length;
            int _dataLength;
            int _sendLength;
            byte[] _Buff_Tx = new byte[1500];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_write = new byte[9000];
            if (coilLength > 500)
            {
                throw new Exception(Language.GetString("每次读取寄存器个数不能超过500个。", "You can read no more than 500 regs once."));
            }
            #endregion
            #region 指令编辑
            //指令长度（2字节） + 指令码（1字节）+ 设备ID（10字节）+ 目标设备信息（5字节） + 寄存器类型（1字节）+ 起始地址（3字节） + 线圈个数（2字节） + 保留（1字节） + 线圈数据 ：
            //500个线圈发送的字符串长度 = 25 + ( 500 / 8 ) + 1 = 88 字节
            if (coilLength % 8 == 0)
            {
                // Ten bytes more than the local form. 10 coils give 25 + 1 + 1 = 27 bytes sent and
                // length field 25.
                _sendLength = 25 + (int)(coilLength / 8);
            }
            else
            {
                _sendLength = 25 + (int)(coilLength / 8) + 1;
            }
            _dataLength = _sendLength - 2;
            _Buff_Tx[0] = (byte)(_dataLength >> 8);
            _Buff_Tx[1] = (byte)(_dataLength);
            _Buff_Tx[2] = 0x22;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #region 设备连接信息

            _Buff_Tx[13] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[14] = (byte)(DeviceInfo.net);
            _Buff_Tx[15] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[16] = (byte)(DeviceInfo.station);
            _Buff_Tx[17] = (byte)0x81;

            #endregion

            _Buff_Tx[18] = (byte)(_coilType);
            _Buff_Tx[19] = (byte)(_offSet >> 16);
            _Buff_Tx[20] = (byte)(_offSet >> 8);
            _Buff_Tx[21] = (byte)_offSet;
            _Buff_Tx[22] = (byte)(coilLength >> 8);
            _Buff_Tx[23] = (byte)(coilLength);
            _Buff_Tx[24] = 0;
            CoilsToBuf(_coils, _Buff_Tx, 25, coilLength);//寄存器 数据
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("写寄存器失败,tcpClient recv到0个字节", "Write regs error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_write, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读取寄存器失败,tcpClient recv到0个字节", "Read regs error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();
            #region 错误信息的读取
            Byte _res = _buf_write[0];
            if (_res != 0) //结果判定正常
            {
                throw new Exception("Write error:" + _buf_write[0].ToString());
            }
            #endregion
        }

        /// <summary>
        /// 从网络buf到线圈的转换
        /// </summary>
        /// <param name="_buf"></param>
        /// <param name="_bufStartIndex"></param>
        /// <param name="_startBit">起始字节的起始位</param>
        /// <param name="_coils"></param>
        /// <param name="_num"></param>
        void BufToCoils(byte[] _buf, int _bufStartIndex, byte _startBit, UInt16[] _coils, int _num)
        {
            // bit walks every bit position from the start of the first data byte, while i counts
            // only stored coils. Each nonzero _startBit consumes one position without storing.
            for (int i = 0, bit = 0; i < _num; bit++)
            {
                byte temp = 0;
                if (_startBit != 0)
                {
                    _startBit--;
                    continue;
                }
                // Bit (bit % 8) of byte (bit / 8), least significant bit first. With start bit 3
                // and first byte 0xA8 (1010 1000), positions 0..2 are skipped and the coils
                // receive 1, 0, 1, 0, 1 from bits 3..7.
                temp = (byte)(_buf[_bufStartIndex + (bit / 8)] >> (bit % 8) & 0x01);
                _coils[i++] = temp;
            }
        }

        /// <summary>
        /// 从线圈到网络buf的转换
        /// </summary>
        /// <param name="_coils"></param>
        /// <param name="_buf"></param>
        /// <param name="_bufStartIndex"></param>
        /// <param name="_num"></param>
        void CoilsToBuf(UInt16[] _coils, byte[] _buf, int _bufStartIndex, int _num)
        {
            // Clears the ceil(_num / 8) target bytes first because the loop only ORs bits in, so
            // stale bits would otherwise survive.
            Array.Clear(_buf, _bufStartIndex, (_num + 7) >> 3);
            for (int i = 0; i < _num; i++)
            {
                byte temp = (byte)(_coils[i] & 0x01);
                // Only bit 0 of each value counts, so 2 packs as 0 and 3 as 1. Coils {1, 0, 1}
                // pack into byte 0x05.
                _buf[_bufStartIndex + (i / 8)] |= (byte)(temp << (i % 8));
            }
        }
        #endregion

        #region ============流对象读写相关函数============

        /// <summary>
        /// 发送WriteStreamObject命令
        /// </summary>
        /// <param name="_soClass">SO对象的分类序号</param>
        /// <param name="_soNo">SO对象的编号</param>
        /// <param name="_soPublicInfo">SO对象的公共数据区32字节</param>
        /// <param name="_soPrivateInfo">SO对象的私有数据区最大512字节</param>
        /// <param name="_objContent">SO原始数据内容</param>
        /// <param name="_fileName">SO文件名 前2个必须为file</param>
        public void WriteStreamObject(Byte _soClass, UInt32 _soNo, Byte[] _soPublicInfo, Byte[] _soPrivateInfo,
                                    Byte[] _objContent, string _fileName)
        {
            // The order is fixed: append the two CRC bytes, announce the resulting total length
            // with ApplyWrite, then send the content in chunks with SOWrite. The length announced
            // and the bytes sent are the same array.
            byte[] _objContent_plus = AddCRC16(_objContent);
            ApplyWrite(_soClass, _soNo, (UInt32)(_objContent_plus.Length), _soPublicInfo, _soPrivateInfo);
            SOWrite(_soClass, _soNo, _objContent_plus);
        }

        /// <summary>
        /// 发送ApplyWrite申请包
        /// </summary>
        void ApplyWrite(Byte _soClass, UInt32 _soNo, UInt32 _objLength, Byte[] _soPublicInfo, Byte[] _soPrivateInfo)
        {
            // The public info must be exactly 32 bytes because the private info is placed directly
            // after it at index 56. The private part has no length check here.
            if (_soPublicInfo.Length != 32)
            {
                throw new Exception(Language.GetString("流对象信息公共部分长度异常，必须为32字节。", "SO public info Length error(!=32byte)."));
            }
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 24 header bytes plus 32 public bytes give 56, and the private bytes follow. A
            // 100-byte private block gives 156 bytes sent and length field 154.
            int _sendLength = 56 + _soPrivateInfo.Length;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_applyWrite = new byte[50];//经验证无粘包产生，节省内存
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x03;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            // Byte 7 selects the stream-object step: 0x02 for this apply-write, 0x12 for
            // start-write, 0x14 for a data chunk, 0x01 for apply-read and 0x13 for a read chunk.
            _Buff_Tx[7] = (byte)0x02;

            #endregion

            _Buff_Tx[8] = (Byte)_soClass;
            _Buff_Tx[9] = (byte)(_soNo >> 16);
            _Buff_Tx[10] = (byte)(_soNo >> 8);
            _Buff_Tx[11] = (byte)_soNo;
            _Buff_Tx[12] = 0;//SO对象的文档号 当前接口均为0 保留
            _Buff_Tx[13] = 0;
            _Buff_Tx[14] = 0;
            _Buff_Tx[15] = 0;
            // The object length is written twice as big-endian 32-bit values, at 16..19 and again
            // at 20..23. Length 0x00012345 becomes 00 01 23 45 in both places.
            _Buff_Tx[16] = (byte)(_objLength >> 24);
            _Buff_Tx[17] = (byte)(_objLength >> 16);
            _Buff_Tx[18] = (byte)(_objLength >> 8);
            _Buff_Tx[19] = (byte)_objLength;
            _Buff_Tx[20] = (byte)(_objLength >> 24);
            _Buff_Tx[21] = (byte)(_objLength >> 16);
            _Buff_Tx[22] = (byte)(_objLength >> 8);
            _Buff_Tx[23] = (byte)_objLength;
            #region SO对象的公共数据区32 + 私有数据结构512
            // Public info fills 24..55 and private info starts at 56, the end of the fixed part of
            // the frame.
            Array.Copy(_soPublicInfo, 0, _Buff_Tx, 24, _soPublicInfo.Length);
            Array.Copy(_soPrivateInfo, 0, _Buff_Tx, 24 + _soPublicInfo.Length, _soPrivateInfo.Length);
            #endregion
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    // The reply is read into a 50-byte buffer from index 0, so its status lands at
                    // index 0 and the reply must not exceed 50 bytes.
                    rxLength = tcpClient.Client.Receive(_buf_applyWrite, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);//Write error时 已经关闭可能性
            }
            #endregion
            sema.Release();

            //错误信息的读取
            switch (_buf_applyWrite[0])
            {
                // Status 0 lets SOWrite proceed. Codes 3, 4 and 5 have their own messages, and
                // every other value throws a generic apply-write error.
                case 0:
                    break;
                case 3:
                    throw new Exception(Language.GetString("正在写流对象。 errcode：3", "Writing. errcode：3"));
                case 4:
                    throw new Exception(Language.GetString("正在读该流对象。 errcode：4", "Reading. errcode：4"));
                case 5:
                    throw new Exception(Language.GetString("流对象太大,内存不够.", "SO object out of value"));
                default://各种其他不可知情况
                    throw new Exception(Language.GetString("申请写失败:", "Apply write error:") + _buf_applyWrite[0].ToString());
            }
        }

        /// <summary>
        /// 发送StartWrite命令
        /// </summary>
        /// <param name="_soClass">SO对象的分类序号</param>
        /// <param name="_soNo">SO对象的编号</param>
        /// <param name="_fileName">SO文件名</param>
        void SOStartWrite(Byte _soClass, UInt32 _soNo, string _fileName)
        {
            // The file name is encoded with Encoding.Default. It must encode to fewer than 256
            // bytes because its length is sent in the single byte at index 16.
            byte[] fileStringBytes = System.Text.Encoding.Default.GetBytes(_fileName);
            if (fileStringBytes.Length >= 256)
            {
                throw new Exception(Language.GetString("流对象文件名长度异常，必须小于256字节。", "SO file name length error(>=256byte)."));
            }
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 17 fixed bytes plus the name. A 10-byte name gives 27 bytes sent and length field
            // 25.
            int _sendLength = 17 + fileStringBytes.Length;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_startWrite = new byte[50];//经验证无粘包产生，节省内存
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x03;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            _Buff_Tx[7] = (byte)0x12;

            #endregion

            _Buff_Tx[8] = (Byte)_soClass;
            _Buff_Tx[9] = (byte)(_soNo >> 16);
            _Buff_Tx[10] = (byte)(_soNo >> 8);
            _Buff_Tx[11] = (byte)_soNo;
            _Buff_Tx[12] = 0;//保留
            _Buff_Tx[13] = 0;//保留
            _Buff_Tx[14] = 0;
            _Buff_Tx[15] = 0;
            _Buff_Tx[16] = (byte)(fileStringBytes.Length);
            Array.Copy(fileStringBytes, 0, _Buff_Tx, 17, fileStringBytes.Length);
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_startWrite, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);//Write error时 已经关闭可能性
            }
            #endregion
            sema.Release();

            //错误信息的读取
            switch (_buf_startWrite[0])
            {
                // Only code 3 has its own message. Any other nonzero status throws a generic
                // error.
                case 0:
                    break;
                case 3:
                    throw new Exception(Language.GetString("设备无法打开文件。 errcode：3", "Device can't open the file. errcode：3"));
                default://各种其他不可知情况
                    throw new Exception(Language.GetString("失败:", "error:") + _buf_startWrite[0].ToString());
            }
        }

        /// <summary>
        /// 发送写流对象包
        /// </summary>
        /// <param name="_objContent">数据缓存</param>
        void SOWrite(Byte _soClass, UInt32 _soNo, Byte[] _objContent)
        {
            // Splits the content into chunks of at most 20000 bytes. The loop sends full chunks
            // while more than 20000 bytes remain, and the last call sends the rest. 45002 bytes go
            // out as 20000 at offset 0, 20000 at 20000 and 5002 at 40000. Exactly 40000 bytes go
            // out as two 20000-byte chunks.
            UInt32 _offset = 0;
            UInt32 _length = (UInt32)_objContent.Length;
            UInt32 _lengthWrite = 0;
            while (_length > 20000)
            {
                _lengthWrite = 20000;
                _length = _length - 20000;
                SOWriteOnePacket(_soClass, _soNo, _offset, _lengthWrite, _objContent, (int)_offset);
                _offset = _offset + 20000;
            }
            // Each chunk is a separate locked exchange, so other requests, the keep-alive
            // included, may run between chunks.
            SOWriteOnePacket(_soClass, _soNo, _offset, _length, _objContent, (int)_offset);
        }

        /// <summary>
        /// 发送流对象
        /// </summary>
        /// <param name="_offset"></param>
        /// <param name="_length"></param>
        void SOWriteOnePacket(Byte _soClass, UInt32 _soNo, UInt32 _offset, UInt32 _length, Byte[] _objContent, int _startIndex)
        {
            // Guards the per-chunk limit that SOWrite already keeps.
            if (_length > (UInt32)20000)
            {
                throw new Exception(Language.GetString("分包过大，不得大于20k。", "Too large packet.(>20k)"));
            }
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 20 header bytes plus the chunk: a full 20000-byte chunk sends 20020 bytes with
            // length field 20018.
            int _sendLength = 20 + (int)_length;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_startWrite = new byte[50];//经验证无粘包产生，节省内存
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x03;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            _Buff_Tx[7] = (byte)0x14;

            #endregion

            _Buff_Tx[8] = (Byte)_soClass;
            _Buff_Tx[9] = (byte)(_soNo >> 16);
            _Buff_Tx[10] = (byte)(_soNo >> 8);
            _Buff_Tx[11] = (byte)_soNo;
            // Offset and length are both sent as big-endian 32-bit values, so the device places
            // each chunk by its offset.
            _Buff_Tx[12] = (byte)(_offset >> 24);
            _Buff_Tx[13] = (byte)(_offset >> 16);
            _Buff_Tx[14] = (byte)(_offset >> 8);
            _Buff_Tx[15] = (byte)_offset;
            _Buff_Tx[16] = (byte)(_length >> 24);
            _Buff_Tx[17] = (byte)(_length >> 16);
            _Buff_Tx[18] = (byte)(_length >> 8);
            _Buff_Tx[19] = (byte)_length;
            // Callers pass _startIndex equal to _offset, so the chunk copied from the content
            // matches the offset announced in the frame.
            Array.Copy(_objContent, _startIndex, _Buff_Tx, 20, _length);
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length2 = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length2)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_startWrite, rxbufIndex, _length2 - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);//Write error时 已经关闭可能性
            }
            #endregion
            sema.Release();

            //错误信息的读取
            Byte _res = _buf_startWrite[0];
            // Any nonzero status stops the transfer. Chunks already sent are not rolled back by
            // this code.
            if (_res != 0) //结果判定正常
            {
                throw new Exception(Language.GetString("写失败:", "Apply write error:") + _buf_startWrite[0].ToString());
            }
        }

        //==========================================================

        /// <summary>
        /// 发送WriteStreamObject命令
        /// </summary>
        /// <param name="_id">待写入设备的ID</param>
        /// <param name="_soClass">SO对象的分类序号</param>
        /// <param name="_soNo">SO对象的编号</param>
        /// <param name="_soPublicInfo">SO对象的公共数据区32字节</param>
        /// <param name="_soPrivateInfo">SO对象的私有数据区最大512字节</param>
        /// <param name="_objContent">SO原始数据内容</param>
        /// <param name="_fileName">SO文件名 前2个必须为file</param>
        public void WriteStreamObject_Remote(string _id, Byte _soClass, UInt32 _soNo, Byte[] _soPublicInfo, Byte[] _soPrivateInfo,
                                    Byte[] _objContent, string _fileName)
        {
            // Remote form of WriteStreamObject with the same order of CRC, apply step and chunked
            // write, each frame carrying the ID.
            byte[] _objContent_plus = this.AddCRC16(_objContent);
            ApplyWrite_Remote(_id, _soClass, _soNo, (UInt32)(_objContent_plus.Length), _soPublicInfo, _soPrivateInfo);
            SOWrite_Remote(_id, _soClass, _soNo, _objContent_plus);
        }

        /// <summary>
        /// 发送ApplyWrite申请包
        /// </summary>
        void ApplyWrite_Remote(string _id, Byte _soClass, UInt32 _soNo, UInt32 _objLength, Byte[] _soPublicInfo, Byte[] _soPrivateInfo)
        {
            if (_soPublicInfo.Length != 32)
            {
                throw new Exception(Language.GetString("流对象信息公共部分长度异常，必须为32字节。", "SO public info Length error(!=32byte)."));
            }
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 66 = 56 + 10 ID bytes. Public info lands at 34..65 and private info from 66.
            int _sendLength = 66 + _soPrivateInfo.Length;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_applyWrite = new byte[50];//经验证无粘包产生，节省内存
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            // Command 0x23 is used for every remote stream-object step. Byte 17 still selects the
            // step, as in the local form.
            _Buff_Tx[2] = 0x23;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #region 设备连接信息

            _Buff_Tx[13] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[14] = (byte)(DeviceInfo.net);
            _Buff_Tx[15] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[16] = (byte)(DeviceInfo.station);
            _Buff_Tx[17] = (byte)0x02;

            #endregion

            _Buff_Tx[18] = (Byte)_soClass;
            _Buff_Tx[19] = (byte)(_soNo >> 16);
            _Buff_Tx[20] = (byte)(_soNo >> 8);
            _Buff_Tx[21] = (byte)_soNo;
            _Buff_Tx[22] = 0;//SO对象的文档号 当前接口均为0 保留
            _Buff_Tx[23] = 0;
            _Buff_Tx[24] = 0;
            _Buff_Tx[25] = 0;
            _Buff_Tx[26] = (byte)(_objLength >> 24);
            _Buff_Tx[27] = (byte)(_objLength >> 16);
            _Buff_Tx[28] = (byte)(_objLength >> 8);
            _Buff_Tx[29] = (byte)_objLength;
            _Buff_Tx[30] = (byte)(_objLength >> 24);
            _Buff_Tx[31] = (byte)(_objLength >> 16);
            _Buff_Tx[32] = (byte)(_objLength >> 8);
            _Buff_Tx[33] = (byte)_objLength;
            #region SO对象的公共数据区32 + 私有数据结构512
            Array.Copy(_soPublicInfo, 0, _Buff_Tx, 34, _soPublicInfo.Length);
            Array.Copy(_soPrivateInfo, 0, _Buff_Tx, 34 + _soPublicInfo.Length, _soPrivateInfo.Length);
            #endregion
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_applyWrite, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();

            //错误信息的读取
            switch (_buf_applyWrite[0])
            {
                case 0:
                    break;
                case 3:
                    throw new Exception(Language.GetString("正在写流对象。 errcode：3", "Writing. errcode：3"));
                case 4:
                    throw new Exception(Language.GetString("正在读该流对象。 errcode：4", "Reading. errcode：4"));
                case 5:
                    throw new Exception(Language.GetString("流对象太大,内存不够.", "SO object out of value"));
                default://各种其他不可知情况
                    throw new Exception(Language.GetString("申请写失败:", "Apply write error:") + _buf_applyWrite[0].ToString());
            }
        }

        /// <summary>
        /// 发送写流对象包
        /// </summary>
        /// <param name="_objContent">数据缓存</param>
        void SOWrite_Remote(string _id, Byte _soClass, UInt32 _soNo, Byte[] _objContent)
        {
            // Same 20000-byte chunking as SOWrite, but through the remote one-packet sender.
            UInt32 _offset = 0;
            UInt32 _length = (UInt32)_objContent.Length;
            UInt32 _lengthWrite = 0;
            while (_length > 20000)
            {
                _lengthWrite = 20000;
                _length = _length - 20000;
                SOWriteOnePacket_Remote(_id, _soClass, _soNo, _offset, _lengthWrite, _objContent, (int)_offset);
                _offset = _offset + 20000;
            }
            SOWriteOnePacket_Remote(_id, _soClass, _soNo, _offset, _length, _objContent, (int)_offset);
        }

        /// <summary>
        /// 发送流对象
        /// </summary>
        /// <param name="_offset"></param>
        /// <param name="_length"></param>
        void SOWriteOnePacket_Remote(string _id, Byte _soClass, UInt32 _soNo, UInt32 _offset, UInt32 _length, Byte[] _objContent, int _startIndex)
        {
            if (_length > (UInt32)20000)
            {
                throw new Exception(Language.GetString("分包过大，不得大于20k。", "Too large packet.(>20k)"));
            }
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 30 header bytes plus the chunk. A full chunk sends 20030 bytes with length field
            // 20028.
            int _sendLength = 30 + (int)_length;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_startWrite = new byte[50];//经验证无粘包产生，节省内存
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x23;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #region 设备连接信息

            _Buff_Tx[13] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[14] = (byte)(DeviceInfo.net);
            _Buff_Tx[15] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[16] = (byte)(DeviceInfo.station);
            _Buff_Tx[17] = (byte)0x14;

            #endregion

            _Buff_Tx[18] = (Byte)_soClass;
            _Buff_Tx[19] = (byte)(_soNo >> 16);
            _Buff_Tx[20] = (byte)(_soNo >> 8);
            _Buff_Tx[21] = (byte)_soNo;
            _Buff_Tx[22] = (byte)(_offset >> 24);
            _Buff_Tx[23] = (byte)(_offset >> 16);
            _Buff_Tx[24] = (byte)(_offset >> 8);
            _Buff_Tx[25] = (byte)_offset;
            _Buff_Tx[26] = (byte)(_length >> 24);
            _Buff_Tx[27] = (byte)(_length >> 16);
            _Buff_Tx[28] = (byte)(_length >> 8);
            _Buff_Tx[29] = (byte)_length;
            Array.Copy(_objContent, _startIndex, _Buff_Tx, 30, _length);
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length2 = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length2)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_startWrite, rxbufIndex, _length2 - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();

            //错误信息的读取
            Byte _res = _buf_startWrite[0];
            if (_res != 0) //结果判定正常
            {
                throw new Exception(Language.GetString("写失败:", "Apply write error:") + _buf_startWrite[0].ToString());
            }
        }
        //========================================

        /// <summary>
        /// 为流对象CRC校验码准备
        /// </summary>
        /// <param name="_objContent"></param>
        /// <returns></returns>
        private byte[] AddCRC16(byte[] _objContent)
        {
            // Appends the CRC high byte first: a CRC of 0xABCD adds AB then CD. The result is a
            // new array two bytes longer, and the input is left unchanged.
            int _crc = CRC.GetCRC16(_objContent, _objContent.Length);
            List<byte> tempList = _objContent.ToList();
            tempList.Add((byte)(_crc >> 8));
            tempList.Add((byte)(_crc));
            return tempList.ToArray();
        }

        /// <summary>
        /// 读取设备流对象
        /// </summary>
        /// <param name="_soClass"></param>
        /// <param name="_soNo"></param>
        /// <param name="_soPublicInfo">SO对象的公共信息，包括：CRC校验码 应用加载状态 自启动模块状态 应用加载命令 应用处理过程 预留(整型5个) 文件创建时间 文件更新时间 文件描述</param>
        /// <returns>SO原始数据内容</returns>
        public byte[] ReadStreamObject(Byte _soClass, UInt32 _soNo, ref byte[] _soPublicInfo)
        {
            // ApplyRead returns the reply without its status byte. Bytes 0..3 hold the object
            // length and 4..35 the 32-byte public info.
            byte[] _ReadStreamObject = ApplyRead(_soClass, _soNo);
            // Copied into the caller's array, which must already hold at least 32 bytes because it
            // is not reallocated here.
            Array.Copy(_ReadStreamObject, 4, _soPublicInfo, 0, 32);
            // Big-endian 32-bit length: 00 00 4E 22 gives 20002, and an array of exactly that size
            // is then filled chunk by chunk.
            int _length = (_ReadStreamObject[0] << 24) + (_ReadStreamObject[1] << 16) + (_ReadStreamObject[2] << 8) + _ReadStreamObject[3];
            if (_length == 0)
            {
                throw new Exception(Language.GetString("设备：请求读取的对象不存在。", "Device：Object not exist."));
            }
            byte[] _objContent = new byte[_length];
            SORead(_soClass, _soNo, ref _objContent);
            return _objContent;
        }

        /// <summary>
        /// 发送Read流对象申请包
        /// </summary>
        byte[] ApplyRead(Byte _soClass, UInt32 _soNo)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 12-byte request: command 0x03, net and station, apply-read step 0x01 at 7, class at
            // 8 and the low 24 bits of the object number.
            int _sendLength = 12;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_applyRead = new byte[2048];//经验证无粘包产生，节省内存
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x03;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            _Buff_Tx[7] = (byte)0x01;

            #endregion

            _Buff_Tx[8] = (Byte)_soClass;
            _Buff_Tx[9] = (byte)(_soNo >> 16);
            _Buff_Tx[10] = (byte)(_soNo >> 8);
            _Buff_Tx[11] = (byte)_soNo;
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_applyRead, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();

            //错误信息的读取
            switch (_buf_applyRead[0])
            {
                // Status 0 continues. 3 and 4 have their own messages, and any other value throws
                // a generic apply-read error.
                case 0:
                    break;
                case 3:
                    throw new Exception(Language.GetString("对象不存在。 errcode：4", "No this SO obj. errcode：4"));
                case 4:
                    throw new Exception(Language.GetString("正在写流对象。 errcode：4", "Writing. errcode：4"));
                default://各种其他不可知情况
                    throw new Exception(Language.GetString("申请读失败:", "Apply read error:") + _buf_applyRead[0].ToString());
            }
            // Returns all 2047 bytes that follow the status byte, whatever the real reply length.
            // Unused tail bytes stay zero.
            byte[] _buffRx = new byte[_buf_applyRead.Length - 1];
            Array.Copy(_buf_applyRead, 1, _buffRx, 0, _buf_applyRead.Length - 1);
            return _buffRx;
        }

        /// <summary>
        /// 设备返回流对象
        /// </summary>
        /// <param name="_soClass"></param>
        /// <param name="_soNo"></param>
        /// <param name="_objContent"></param>
        void SORead(Byte _soClass, UInt32 _soNo, ref byte[] _objContent)
        {
            // Same chunking as SOWrite, applied to reading. Each chunk is received directly into
            // _objContent at its offset.
            UInt32 _offset = 0;
            UInt32 _length = (UInt32)_objContent.Length;
            UInt32 _lengthRead = 0;
            while (_length > 20000)
            {
                _lengthRead = 20000;
                _length = _length - 20000;
                SOReadOnePacket(_soClass, _soNo, _offset, _lengthRead, ref _objContent, (int)_offset);
                _offset = _offset + 20000;
            }
            SOReadOnePacket(_soClass, _soNo, _offset, _length, ref _objContent, (int)_offset);
        }

        /// <summary>
        /// 读流对象
        /// </summary>
        /// <returns></returns>
        void SOReadOnePacket(Byte _soClass, UInt32 _soNo, UInt32 _offset, UInt32 _length, ref byte[] _objContent, int _startIndex)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 20-byte request: read step 0x13, class, object number, then big-endian offset and
            // length of the wanted chunk.
            int _sendLength = 20;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_read = new byte[1];
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x03;
            #region 设备连接信息

            _Buff_Tx[3] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[4] = (byte)(DeviceInfo.net);
            _Buff_Tx[5] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[6] = (byte)(DeviceInfo.station);
            _Buff_Tx[7] = (byte)0x13;

            #endregion

            _Buff_Tx[8] = (Byte)_soClass;
            _Buff_Tx[9] = (byte)(_soNo >> 16);
            _Buff_Tx[10] = (byte)(_soNo >> 8);
            _Buff_Tx[11] = (byte)_soNo;
            _Buff_Tx[12] = (byte)(_offset >> 24);
            _Buff_Tx[13] = (byte)(_offset >> 16);
            _Buff_Tx[14] = (byte)(_offset >> 8);
            _Buff_Tx[15] = (byte)_offset;
            _Buff_Tx[16] = (byte)(_length >> 24);
            _Buff_Tx[17] = (byte)(_length >> 16);
            _Buff_Tx[18] = (byte)(_length >> 8);
            _Buff_Tx[19] = (byte)_length;
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int ret = 0;
                int rxbufIndex = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                // Reply length minus the status byte gives the number of data bytes still to come.
                int _length2 = (_Buff_Rx[0] << 8) + _Buff_Rx[1] - 1;
                ret = 0;
                // The status byte is read on its own so that the data can be received straight
                // into the caller's array without an intermediate buffer.
                ret = tcpClient.Client.Receive(_buf_read, 1, SocketFlags.None);
                if (ret == 0)
                {
                    throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                }
                Byte _res = _buf_read[0];
                if (_res != 0) //结果判定正常
                {
                    throw new Exception(Language.GetString("读失败:", "Read error:") + _buf_read[0].ToString());
                }
                rxbufIndex = 0;
                while (rxbufIndex < _length2)
                {
                    ret = 0;
                    // Each Receive writes at _startIndex + rxbufIndex, so partial reads append in
                    // order inside the chunk's slot of _objContent.
                    ret = tcpClient.Client.Receive(_objContent, _startIndex + rxbufIndex, _length2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            // Released only on success. The catch above releases before rethrowing, so each path
            // releases once.
            sema.Release();
            #endregion
        }

        //==========================================================

        /// <summary>
        /// 读取设备流对象
        /// </summary>
        /// <param name="_soClass"></param>
        /// <param name="_soNo"></param>
        /// <param name="_soPublicInfo">SO对象的公共信息，包括：CRC校验码 应用加载状态 自启动模块状态 应用加载命令 应用处理过程 预留(整型5个) 文件创建时间 文件更新时间 文件描述</param>
        /// <returns>SO原始数据内容</returns>
        public byte[] ReadStreamObject_Remote(string _id, Byte _soClass, UInt32 _soNo, ref byte[] _soPublicInfo)
        {
            // Remote form of ReadStreamObject, with the same length and public-info layout in the
            // apply-read reply.
            byte[] _ReadStreamObject = ApplyRead_Remote(_id, _soClass, _soNo);
            Array.Copy(_ReadStreamObject, 4, _soPublicInfo, 0, 32);
            int _length = (_ReadStreamObject[0] << 24) + (_ReadStreamObject[1] << 16) + (_ReadStreamObject[2] << 8) + _ReadStreamObject[3];
            if (_length == 0)
            {
                throw new Exception(Language.GetString("设备：请求读取的对象不存在。", "Device：Object not exist."));
            }
            byte[] _objContent = new byte[_length];
            SORead_Remote(_id, _soClass, _soNo, ref _objContent);
            return _objContent;
        }

        /// <summary>
        /// 发送Read流对象申请包
        /// </summary>
        byte[] ApplyRead_Remote(string _id, Byte _soClass, UInt32 _soNo)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 22 bytes: the local 12-byte request plus the ten ID bytes, with command 0x23.
            int _sendLength = 22;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_applyRead = new byte[2048];//经验证无粘包产生，节省内存
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x23;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #region 设备连接信息

            _Buff_Tx[13] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[14] = (byte)(DeviceInfo.net);
            _Buff_Tx[15] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[16] = (byte)(DeviceInfo.station);
            _Buff_Tx[17] = (byte)0x01;

            #endregion

            _Buff_Tx[18] = (Byte)_soClass;
            _Buff_Tx[19] = (byte)(_soNo >> 16);
            _Buff_Tx[20] = (byte)(_soNo >> 8);
            _Buff_Tx[21] = (byte)_soNo;
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int rxbufIndex = 0;
                int ret = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                int _length = (_Buff_Rx[0] << 8) + _Buff_Rx[1];
                rxbufIndex = 0;
                int rxLength = 0;
                while (rxbufIndex < _length)
                {
                    rxLength = 0;
                    rxLength = tcpClient.Client.Receive(_buf_applyRead, rxbufIndex, _length - rxbufIndex, SocketFlags.None);
                    if (rxLength == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + rxLength;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            #endregion
            sema.Release();

            //错误信息的读取
            switch (_buf_applyRead[0])
            {
                case 0:
                    break;
                case 3:
                    throw new Exception(Language.GetString("对象不存在。 errcode：4", "No this SO obj. errcode：4"));
                case 4:
                    throw new Exception(Language.GetString("正在写流对象。 errcode：4", "Writing. errcode：4"));
                default://各种其他不可知情况
                    throw new Exception(Language.GetString("申请读失败:", "Apply read error:") + _buf_applyRead[0].ToString());
            }
            byte[] _buffRx = new byte[_buf_applyRead.Length - 1];
            Array.Copy(_buf_applyRead, 1, _buffRx, 0, _buf_applyRead.Length - 1);
            return _buffRx;
        }

        /// <summary>
        /// 设备返回流对象
        /// </summary>
        /// <param name="_soClass"></param>
        /// <param name="_soNo"></param>
        /// <param name="_objContent"></param>
        void SORead_Remote(string _id, Byte _soClass, UInt32 _soNo, ref byte[] _objContent)
        {
            // Same chunking as SORead, using the remote one-packet reader.
            UInt32 _offset = 0;
            UInt32 _length = (UInt32)_objContent.Length;
            UInt32 _lengthRead = 0;
            while (_length > 20000)
            {
                _lengthRead = 20000;
                _length = _length - 20000;
                SOReadOnePacket_Remote(_id, _soClass, _soNo, _offset, _lengthRead, ref _objContent, (int)_offset);
                _offset = _offset + 20000;
            }
            SOReadOnePacket_Remote(_id, _soClass, _soNo, _offset, _length, ref _objContent, (int)_offset);
        }

        /// <summary>
        /// 读流对象
        /// </summary>
        /// <returns></returns>
        void SOReadOnePacket_Remote(string _id, Byte _soClass, UInt32 _soNo, UInt32 _offset, UInt32 _length, ref byte[] _objContent, int _startIndex)
        {
            #region Buff 指针操作相关参考 MSDN Buffer 类
            // 30 bytes: the local 20-byte chunk request plus the ten ID bytes.
            int _sendLength = 30;
            int _dataLength = _sendLength - 2;
            byte[] _Buff_Tx = new byte[_sendLength];
            byte[] _Buff_Rx = new byte[2];
            byte[] _buf_read = new byte[1];
            #endregion

            #region 指令编辑
            _Buff_Tx[0] = (byte)((_dataLength) >> 8);
            _Buff_Tx[1] = (byte)((_dataLength));
            _Buff_Tx[2] = 0x23;
            try
            {
                string[] ID_Str = new string[] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
                _Buff_Tx[3] = (byte)(Convert.ToInt32(ID_Str[0]) >> 8);
                _Buff_Tx[4] = (byte)(Convert.ToInt32(ID_Str[0]));
                _Buff_Tx[5] = (byte)(Convert.ToInt32(ID_Str[1]));
                _Buff_Tx[6] = (byte)(Convert.ToInt32(ID_Str[2]));
                _Buff_Tx[7] = (byte)(Convert.ToInt32(ID_Str[3], 16) >> 8);
                _Buff_Tx[8] = (byte)(Convert.ToInt32(ID_Str[3], 16));
                _Buff_Tx[9] = (byte)(Convert.ToInt32(ID_Str[4]) >> 8);
                _Buff_Tx[10] = (byte)(Convert.ToInt32(ID_Str[4]));
                _Buff_Tx[11] = (byte)0;
                _Buff_Tx[12] = (byte)0;
            }
            catch (Exception ex) //待发送的id对比获取的共10个字节长度码
            {
                throw new Exception("id error :" + ex.Message);
            }
            #region 设备连接信息

            _Buff_Tx[13] = (byte)(DeviceInfo.net >> 8);
            _Buff_Tx[14] = (byte)(DeviceInfo.net);
            _Buff_Tx[15] = (byte)(DeviceInfo.station >> 8);
            _Buff_Tx[16] = (byte)(DeviceInfo.station);
            _Buff_Tx[17] = (byte)0x13;

            #endregion

            _Buff_Tx[18] = (Byte)_soClass;
            _Buff_Tx[19] = (byte)(_soNo >> 16);
            _Buff_Tx[20] = (byte)(_soNo >> 8);
            _Buff_Tx[21] = (byte)_soNo;
            _Buff_Tx[22] = (byte)(_offset >> 24);
            _Buff_Tx[23] = (byte)(_offset >> 16);
            _Buff_Tx[24] = (byte)(_offset >> 8);
            _Buff_Tx[25] = (byte)_offset;
            _Buff_Tx[26] = (byte)(_length >> 24);
            _Buff_Tx[27] = (byte)(_length >> 16);
            _Buff_Tx[28] = (byte)(_length >> 8);
            _Buff_Tx[29] = (byte)_length;
            #endregion
            sema.WaitOne();
            #region 命令编辑与发送
            try
            {
                tcpClient.Client.Send(_Buff_Tx, _sendLength, SocketFlags.None);
                int ret = 0;
                int rxbufIndex = 0;
                while (rxbufIndex < 2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_Buff_Rx, 2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
                // As in the local form, the data length excludes the status byte that is read
                // separately next.
                int _length2 = (_Buff_Rx[0] << 8) + _Buff_Rx[1] - 1;
                ret = 0;
                ret = tcpClient.Client.Receive(_buf_read, 1, SocketFlags.None);
                if (ret == 0)
                {
                    throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                }
                Byte _res = _buf_read[0];
                if (_res != 0) //结果判定正常
                {
                    throw new Exception(Language.GetString("读失败:", "Read error:") + _buf_read[0].ToString());
                }
                rxbufIndex = 0;
                while (rxbufIndex < _length2)
                {
                    ret = 0;
                    ret = tcpClient.Client.Receive(_objContent, _startIndex + rxbufIndex, _length2 - rxbufIndex, SocketFlags.None);
                    if (ret == 0)
                    {
                        throw new Exception(Language.GetString("读失败,tcpClient recv到0个字节", "Read error,tcpClient recv 0 bytes."));
                    }
                    rxbufIndex = rxbufIndex + ret;
                }
            }
            catch (Exception ex)
            {
                sema.Release();
                throw new Exception(ex.Message);
            }
            sema.Release();
            #endregion
        }

        #endregion

        #region 保活后台线程实现

        private void StartAliveThread()
        {
            // A background thread, so it does not keep the process alive once the foreground
            // threads end.
            Thread thread1 = new Thread(KeepAliveThread);
            thread1.IsBackground = true;
            thread1.Start();
        }

        /// <summary>
        /// Set by CloseXNet. KeepAliveThread checks it once per loop pass.
        /// </summary>
        private bool ReleaseThread = false;
        /// <summary>
        /// Upper bound on the register count per ReadRegs or WriteRegs call, and the size of each
        /// stream-object chunk.
        /// </summary>
        private const int PacketMaxLength = 20000;
        /// <summary>
        /// Seconds between pings, because the loop sleeps one second for each count.
        /// </summary>
        private const int AliveTimeOut_s = 120;

        private void KeepAliveThread()
        {
            try
            {
                // After 120 one-second sleeps it sends a 3-byte ping (length 1, command 0xff)
                // under the semaphore and reads up to 3 reply bytes. A zero-byte Send or Receive,
                // or any exception, releases the semaphore and ends the thread, so no further
                // pings are sent for this instance.
                int dly = 0;
                while (!ReleaseThread)
                {
                    Thread.Sleep(1000);
                    dly++;
                    if (dly >= AliveTimeOut_s)
                    {
                        dly = 0;
                        sema.WaitOne();
                        try
                        {
                            byte[] _Buff_Tx = new byte[3];
                            byte[] _Buff_Rx = new byte[3];
                            _Buff_Tx[0] = 0;
                            _Buff_Tx[1] = 1;
                            _Buff_Tx[2] = 0xff;
                            int ret = 0;
                            ret = tcpClient.Client.Send(_Buff_Tx, 3, SocketFlags.None);
                            if (ret == 0)
                            {
                                sema.Release();
                                return;
                            }
                            ret = 0;
                            // Accepts whatever 1 to 3 bytes arrive, and their content is not
                            // inspected.
                            ret = tcpClient.Client.Receive(_Buff_Rx, 3, SocketFlags.None);
                            if (ret == 0)
                            {
                                sema.Release();
                                return;
                            }

                        }catch
                        {
                            sema.Release();
                            return;
                        }
                        sema.Release();
                    }
                }
            }
            catch
            {
                
            }
        }

        #endregion

        #region 内部调用变量与函数定义

        /// <summary>
        /// Static, so the server folder read by the most recent StartServer call is shared by all
        /// instances.
        /// </summary>
        public static string ExePath;

        /// <summary>启动服务器</summary>
        private void StartServer()
        {
            //准备服务器绝对路径
            #region 读取配置文件信息，用于启动服务器路径

            string common;
            // Reads the server folder and file name from section "common" of config.ini under the
            // common application data folder, then launches that file with a hidden window.
            string configPath;
            string serverPath;
            string serverName;

            Byte[] _tempbuff = new byte[65535];
            Int32 _len;
            string appName = "common";
            string keyName = "serverPath";
            string keyName2 = "serverName";
            common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            configPath = common + "\\PELTARO\\XNET\\config.ini";
            // The size passed is GetUpperBound(0), which is 65534, one less than the buffer, so
            // the string plus its terminating NUL always fits.
            _len = GetPrivateProfileString(appName, keyName, null, _tempbuff, _tempbuff.GetUpperBound(0), configPath);
            // Code page 0 is the system default code page. The text is cut at the first NUL
            // because the rest of the 65535-byte buffer is padding.
            ExePath = System.Text.Encoding.GetEncoding(0).GetString(_tempbuff);
            ExePath = ExePath.Substring(0, ExePath.IndexOf('\0'));

            _len = GetPrivateProfileString(appName, keyName2, null, _tempbuff, _tempbuff.GetUpperBound(0), configPath);
            serverName = System.Text.Encoding.GetEncoding(0).GetString(_tempbuff);
            serverName = serverName.Substring(0, serverName.IndexOf('\0'));
            // Folder and file name joined with a backslash, for example "C:\srv" + "\" +
            // "server.exe". A missing key yields an empty part.
            serverPath = ExePath + "\\" + serverName;
            #endregion
            //启动服务器

            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(serverPath);
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            // Process.Start returns without waiting for the server to listen. Callers sleep
            // briefly before connecting.
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(startInfo);

        }

        /// <summary>
        /// ReSetNetworkXNET定时处理
        /// </summary>
        private void ReSetServer_Tick(Object source, System.Timers.ElapsedEventArgs e)
        {
            // Runs on the timer's thread, so the whole synchronous restart, including Connect,
            // happens off the caller's thread.
            this.ReSetServer(true);
         }

        /// <summary>
        /// 将byte类型的数据组合成一个Word，高低位分别用两个byte相组合的结果。
        /// <param name="high">高字节</param>
        /// <param name="low">低字节</param>
        /// <returns>UInt16数字类型</returns>
        /// </summary>
        private UInt16 Byte2Word(byte high, byte low)
        {
            // Masks keep each byte in its slot: high 0x12 and low 0x34 give 0x1234.
            int temp = (int)low & 0xff;
            temp |= (((int)high << 8) & 0xff00);
            UInt16 res = (UInt16)(0x0000ffff & temp);
            return res;
        }

        /// <summary>
        /// 获取网卡名与信息对应表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, NetworkInterface> GetAdapterInfoMap()
        {
            // Keeps only Ethernet and Wi-Fi adapters, whatever their state. Iterating from the end
            // means that when two adapters share a name, the one earlier in the array overwrites
            // the later.
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            Dictionary<string, NetworkInterface> nicMap = new Dictionary<string, NetworkInterface>();
            nicMap.Clear();
            for (int i = (nics.Length - 1); i >= 0; i--)
            {
                if (nics[i].NetworkInterfaceType == NetworkInterfaceType.Ethernet ||//网线
                    nics[i].NetworkInterfaceType == NetworkInterfaceType.Wireless80211)//wifi网卡
                {
                    nicMap[nics[i].Name] = nics[i];
                }
            }
            return nicMap;
        }

        /// <summary>
        /// 获取网卡名与信息对应表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, NetAdapterInfo> GetAdapterMap()
        {
            // Builds adapter entries (name, IPv4 text, MAC bytes) for Ethernet and Wi-Fi adapters
            // that are up. The results feed calls such as XmpScan, which needs an adapter IP and a
            // 6-byte MAC.
            Dictionary<string, NetAdapterInfo> netAdapterMap = new Dictionary<string, NetAdapterInfo>();
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            Dictionary<string, NetworkInterface> nicMap = new Dictionary<string, NetworkInterface>();
            nicMap.Clear();
            for (int i = (nics.Length - 1); i >= 0; i--)
            {
                if (nics[i].NetworkInterfaceType == NetworkInterfaceType.Ethernet ||//网线
                    nics[i].NetworkInterfaceType == NetworkInterfaceType.Wireless80211)//wifi网卡
                {
                    if (nics[i].OperationalStatus == OperationalStatus.Up)
                    {
                        // Iterating from the end with this check keeps the first qualifying
                        // adapter found for a given name, which is the one later in the system's
                        // list.
                        if ( netAdapterMap.ContainsKey(nics[i].Name) == false)
                        {
                            string _ipv4addr = "";
                            PhysicalAddress _macPa = nics[i].GetPhysicalAddress();
                            Byte[] _macBytes = _macPa.GetAddressBytes();
                            IPInterfaceProperties IPProperties = nics[i].GetIPProperties();
                            UnicastIPAddressInformationCollection IPCollection = IPProperties.UnicastAddresses;
                            // When an adapter has several IPv4 addresses, the last one enumerated
                            // is kept. IPv6 entries are ignored.
                            foreach (UnicastIPAddressInformation ADDRESS in IPCollection)
                            {
                                if (ADDRESS.Address.AddressFamily == AddressFamily.InterNetwork)//不检查IPV6 该协议不支持
                                {
                                    _ipv4addr = ADDRESS.Address.ToString();
                                }
                            }
                            // Adapters without any IPv4 address are left out of the map.
                            if (_ipv4addr == "")//跳过无IPV4网关
                            {
                                continue;
                            }
                            // A MAC shorter than 6 bytes is skipped, since XmpScan copies exactly
                            // six MAC bytes.
                            if (_macBytes.Length < 6)//跳过mac不正确的网关
                            {
                                continue;
                            }
                            netAdapterMap[nics[i].Name] = new NetAdapterInfo(nics[i].Name, _ipv4addr, _macBytes);
                        }
                        nicMap[nics[i].Name] = nics[i];
                    }
                }
            }
            return netAdapterMap;
        }
        #endregion
    }
}
