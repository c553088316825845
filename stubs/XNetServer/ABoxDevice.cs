// Stand-in for the ABox gateway behind the X-Net server (a device kind, see XNetServer.cs), as the ABox module
// (007_ABox) reaches it:
// - system parameters: 110 registers of type XNET_Reg_SYSPara (0xf1): [10] model code (0 ABox, 1 ABox-4G,
//   2 ABox-Wifi), [105] hardware version, [106..108] software version (1.0.25 here; written registers are kept,
//   so a client may set another version);
// - its configuration, an XML document with the root Config: read and written as config file type 6 (firmware
//   1.0.23) and as stream object class 1 number 1 (later firmware), both the same document;
// - commands, written as config file type 6 too: <ABoxCmd>ConfigEnable</ABoxCmd> (restart: the written
//   configuration takes effect, its RemoteCfg/Password becomes the password of the remote link),
//   DataMonitorEnable (the data-monitoring commands take effect; virtual serial ports and VPN off), ABoxInitial
//   (factory reset: the configuration and password of the start), VirtualSerialEnable, VPNEnable;
// - its services behind the frp server, which it stands in for too: on 127.0.0.1:7000 a connection from the frpc
//   stand-in (stubs/ABox/frpc.c) names a service "<ID in hex>_<service> <password>" and then talks to it:
//   download (history log: "D" → 1024-byte packets, the first with the total length at bytes 8..11, 1000 bytes of
//   data from byte 24, the last starting "END" with its length at bytes 4..7; firmware: "U2", "NME" + name, data
//   packets, each answered "OK_", then "OK_" or "ERR"; a name ending in a version x_y_z (e.g. ABox_1_0_26, the
//   file name up to its first '.') becomes the software version), ttyS0 / ttyS1 (the serial ports, while
//   VirtualSerialEnable: they send back what they get) and VPN (while VPNEnable: it sends the VPN's gate and mask
//   and keeps the session). Its history log is a CSV of what it did. A connection that sends "login" is an frpc
//   logging in: the box answers "OK" and, while it stays open, does not serve its ports on its own IP (next item);
// - the same services on its own IP (XNetDevices.txt), as the module reaches them over the Ethernet link: ttyS0 on
//   port 1199, ttyS1 on 1200, download on 1201. Its IP is 127.0.0.1 here, the address the frpc visitors bind to the
//   same ports, so it serves them only while no frpc is logged in;
// - its VirtualHere USB server, on 127.0.0.1:7575 for the vhui stand-in (stubs/ABox/vhui.c): one request line,
//   LIST (address, name and user of its USB devices), USE,<address>, STOP USING,<address>, LICENSE SERVER,<licence>
//   (refused: there is no key here to check a licence against, so none is taken) and LIST LICENSES (none).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace XNetServer
{
    public class ABoxDevice : Device
    {
        /// <summary>XNetRegs.XNET_Reg_SYSPara</summary>
        public const byte SysParaRegisters = 0xf1;
        const byte ConfigFileType = 6;

        /// <summary>The configuration as written last (what reads return)</summary>
        XmlDocument config;
        /// <summary>Password of the data file, restored by the factory reset</summary>
        string factoryPassword;
        /// <summary>Port of the frp server stand-in</summary>
        const int FrpServerPort = 7000;
        /// <summary>History log: one CSV line per thing done</summary>
        readonly List<string> log = new List<string>();
        bool virtualSerialEnabled;
        bool vpnEnabled;
        /// <summary>Port of the VirtualHere USB server stand-in</summary>
        const int UsbServerPort = 7575;
        /// <summary>USB devices on the box's port: VirtualHere address and name</summary>
        static readonly string[,] UsbDevices = { { "abox.11", "USB Flash Drive" }, { "abox.12", "USB Serial Converter" }, { "abox.13", "Android Phone" } };
        /// <summary>Addresses of the USB devices in use by the client</summary>
        readonly HashSet<string> usbInUse = new HashSet<string>();
        /// <summary>Services on the box's own IP, from port 1199 on</summary>
        static readonly string[] DirectServices = { "ttyS0", "ttyS1", "download" };
        const int FirstDirectPort = 1199;
        readonly List<TcpListener> directListeners = new List<TcpListener>();
        /// <summary>Connections of the frpc clients logged in</summary>
        int frpcLogins;

        public override void Loaded()
        {
            ushort[] sysPara = new ushort[110];
            sysPara[10] = 0;      //型号码: ABox
            sysPara[105] = 2;     //硬件版本 H2
            sysPara[106] = 1;     //软件版本 1.0.25
            sysPara[107] = 0;
            sysPara[108] = 25;
            base.WriteRegisters(SysParaRegisters, 0, sysPara);
            factoryPassword = Password;
            FactoryReset();
            Log("Power on");
            ServeDirectly(true);
            Thread server = new Thread(FrpServer);
            server.IsBackground = true;
            server.Start();
            Thread usbServer = new Thread(UsbServer);
            usbServer.IsBackground = true;
            usbServer.Start();
        }

        void Log(string text)
        {
            lock (log) log.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "," + text);
        }

        void FactoryReset()
        {
            config = new XmlDocument();
            config.LoadXml(FactoryConfig);
            Password = factoryPassword;
            config.SelectSingleNode("Config/RemoteCfg/Password").InnerText = Password;
            config.SelectSingleNode("Config/ABoxInfo/FRP/DevicePassword").InnerText = Password;
        }

        public override byte ReadConfig(byte type, byte commNo, out byte[] data)
        {
            if (type != ConfigFileType) return base.ReadConfig(type, commNo, out data);
            data = Encoding.UTF8.GetBytes(config.OuterXml);
            return 0;
        }

        public override byte WriteConfig(byte type, byte commNo, byte[] data)
        {
            if (type != ConfigFileType) return base.WriteConfig(type, commNo, data);
            XmlDocument written = new XmlDocument();
            try
            {
                written.LoadXml(Encoding.UTF8.GetString(data).TrimEnd('\0'));
            }
            catch (XmlException)
            {
                return 1;
            }
            if (written.DocumentElement.Name == "ABoxCmd") return Command(written.DocumentElement.InnerText);
            config = written;
            return 0;
        }

        public override byte ReadStreamObject(byte soClass, uint soNo, out StreamObject so)
        {
            if (soClass != 1 || soNo != 1) return base.ReadStreamObject(soClass, soNo, out so);
            so = new StreamObject { Class = 1, No = 1, PublicInfo = new byte[32], PrivateInfo = new byte[0],
                                    Content = Encoding.UTF8.GetBytes(config.OuterXml) };
            return 0;
        }

        public override byte WriteStreamObject(StreamObject so)
        {
            if (so.Class != 1 || so.No != 1) return base.WriteStreamObject(so);
            return WriteConfig(ConfigFileType, 0, so.Content);
        }

        /// <summary>Applies a command of the ABox module to the configuration</summary>
        byte Command(string command)
        {
            Console.WriteLine("ABox " + Id + ": " + command);
            Log(command);
            switch (command)
            {
                case "ConfigEnable":
                    Password = config.SelectSingleNode("Config/RemoteCfg/Password").InnerText;
                    return 0;
                case "DataMonitorEnable":
                    virtualSerialEnabled = false;
                    vpnEnabled = false;
                    Console.WriteLine("ABox " + Id + ": monitoring " + config.SelectSingleNode("Config/ABoxInfo/DataMonitor/CommandNum").InnerText + " commands");
                    return 0;
                case "ABoxInitial":
                    FactoryReset();
                    return 0;
                case "VirtualSerialEnable":
                    virtualSerialEnabled = true;
                    return 0;
                case "VPNEnable":
                    vpnEnabled = true;
                    return 0;
                default:
                    return 1;
            }
        }

        /// <summary>The frp server with the box's services behind it</summary>
        void FrpServer()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, FrpServerPort);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine("ABox " + Id + ": no frp server on 127.0.0.1:" + FrpServerPort + ": " + ex.Message);
                return;
            }
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StringBuilder head = new StringBuilder();
                    for (int c = stream.ReadByte(); c >= 0 && c != '\n'; c = stream.ReadByte()) head.Append((char)c);
                    if (head.ToString() == "login")
                    {
                        Login(stream);
                        return;
                    }
                    string[] visit = head.ToString().Split(' ');
                    string idHex = BitConverter.ToString(IdBytes, 0, 8).Replace("-", "").ToLower();
                    if (visit.Length != 2 || !visit[0].StartsWith(idHex + "_") || visit[1] != Password)
                    {
                        Console.WriteLine("ABox " + Id + ": frp visitor refused: " + visit[0]);
                        return;
                    }
                    string service = visit[0].Substring(idHex.Length + 1);
                    Console.WriteLine("ABox " + Id + ": frp visitor of " + service);
                    Service(stream, service);
                }
                catch (IOException)
                {
                }
            }
        }

        void Service(Stream stream, string service)
        {
            switch (service)
            {
                case "download":
                    Download(stream);
                    break;
                case "ttyS0":
                case "ttyS1":
                    if (virtualSerialEnabled) stream.CopyTo(stream);
                    break;
                case "VPN":
                    if (vpnEnabled) Vpn(stream);
                    break;
            }
        }

        /// <summary>An frpc logged in: its visitors take the box's ports on 127.0.0.1 until its connection ends</summary>
        void Login(Stream stream)
        {
            lock (directListeners)
            {
                if (frpcLogins++ == 0) ServeDirectly(false);
            }
            try
            {
                stream.Write(Encoding.ASCII.GetBytes("OK\n"), 0, 3);
                while (stream.Read(new byte[256], 0, 256) > 0)
                {
                }
            }
            finally
            {
                lock (directListeners)
                {
                    if (--frpcLogins == 0) ServeDirectly(true);
                }
            }
        }

        /// <summary>Starts or stops serving on the box's own IP (DirectServices)</summary>
        void ServeDirectly(bool serve)
        {
            lock (directListeners)
            {
                foreach (TcpListener listener in directListeners) listener.Stop();
                directListeners.Clear();
                for (int i = 0; serve && Ip != null && i < DirectServices.Length; i++)
                {
                    TcpListener listener = new TcpListener(new IPAddress(Ip), FirstDirectPort + i);
                    if (!Start(listener)) continue;
                    directListeners.Add(listener);
                    string service = DirectServices[i];
                    Thread thread = new Thread(() => AcceptDirectly(listener, service));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
        }

        /// <summary>Starts a listener, trying for a second: a killed frpc may close its login before its visitors' ports</summary>
        bool Start(TcpListener listener)
        {
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    listener.Start();
                    return true;
                }
                catch (SocketException ex)
                {
                    if (attempt == 20)
                    {
                        Console.Error.WriteLine("ABox " + Id + ": cannot serve on " + listener.LocalEndpoint + ": " + ex.Message);
                        return false;
                    }
                    Thread.Sleep(50);
                }
            }
        }

        void AcceptDirectly(TcpListener listener, string service)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)   //stopped (ServeDirectly)
                {
                    return;
                }
                Thread thread = new Thread(() =>
                {
                    using (client)
                    {
                        try
                        {
                            Service(client.GetStream(), service);
                        }
                        catch (IOException)
                        {
                        }
                    }
                });
                thread.IsBackground = true;
                thread.Start();
            }
        }

        static byte[] ReadPacket(Stream stream)
        {
            byte[] packet = new byte[1024];
            for (int at = 0; at < packet.Length;)
            {
                int n = stream.Read(packet, at, packet.Length - at);
                if (n <= 0) return null;
                at += n;
            }
            return packet;
        }

        static void Put32(byte[] packet, int at, int value)
        {
            packet[at] = (byte)(value >> 24);
            packet[at + 1] = (byte)(value >> 16);
            packet[at + 2] = (byte)(value >> 8);
            packet[at + 3] = (byte)value;
        }

        /// <summary>History log ("D") and firmware update ("U2"), in 1024-byte packets</summary>
        void Download(Stream stream)
        {
            for (byte[] packet = ReadPacket(stream); packet != null; packet = ReadPacket(stream))
            {
                string command = Encoding.ASCII.GetString(packet, 0, 2).TrimEnd('\0');
                if (command == "D")
                {
                    string text;
                    lock (log) text = "Time,Event\n" + string.Join("\n", log) + "\n";
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    int at = 0;
                    for (; data.Length - at > 1000; at += 1000)
                    {
                        byte[] part = new byte[1024];
                        Put32(part, 8, data.Length);
                        Array.Copy(data, at, part, 24, 1000);
                        stream.Write(part, 0, part.Length);
                    }
                    byte[] end = new byte[1024];
                    Encoding.ASCII.GetBytes("END").CopyTo(end, 0);
                    Put32(end, 4, data.Length - at);
                    Array.Copy(data, at, end, 24, data.Length - at);
                    stream.Write(end, 0, end.Length);
                }
                else if (command == "U2")
                {
                    Update(stream);
                }
            }
        }

        void Update(Stream stream)
        {
            byte[] ok = Encoding.ASCII.GetBytes("OK_\0");
            byte[] packet = ReadPacket(stream);
            if (packet == null || Encoding.ASCII.GetString(packet, 0, 3) != "NME") return;
            string name = Encoding.Default.GetString(packet, 4, 1020).TrimEnd('\0');
            stream.Write(ok, 0, ok.Length);
            MemoryStream image = new MemoryStream();
            do
            {
                packet = ReadPacket(stream);
                if (packet == null) return;
                int length = (packet[4] << 24) | (packet[5] << 16) | (packet[6] << 8) | packet[7];
                image.Write(packet, 24, Math.Min(length, 1000));
                stream.Write(ok, 0, ok.Length);
            }
            while (Encoding.ASCII.GetString(packet, 0, 3) != "END");
            byte[] result = new byte[1024];
            Encoding.ASCII.GetBytes(image.Length > 0 ? "OK_" : "ERR").CopyTo(result, 0);
            if (image.Length > 0)
            {
                Log("Firmware " + name + " (" + image.Length + " bytes)");
                Match version = Regex.Match(name, @"(\d+)_(\d+)_(\d+)$");
                if (version.Success)
                {
                    lock (this) base.WriteRegisters(SysParaRegisters, 106, new[] { ushort.Parse(version.Groups[1].Value), ushort.Parse(version.Groups[2].Value), ushort.Parse(version.Groups[3].Value) });
                }
            }
            stream.Write(result, 0, result.Length);
        }

        /// <summary>A VPN session: the VPN's gate and mask, then kept until the client ends it</summary>
        void Vpn(Stream stream)
        {
            string vpn;
            lock (this) vpn = "VPN " + config.SelectSingleNode("Config/ABoxInfo/VPN/VPNGate").InnerText + " " + config.SelectSingleNode("Config/ABoxInfo/VPN/VPNMask").InnerText + "\n";
            byte[] data = Encoding.ASCII.GetBytes(vpn);
            stream.Write(data, 0, data.Length);
            Log("VPN client connected");
            while (stream.Read(new byte[256], 0, 256) > 0)
            {
            }
            Log("VPN client disconnected");
        }

        /// <summary>The VirtualHere USB server: one request a connection</summary>
        void UsbServer()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, UsbServerPort);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine("ABox " + Id + ": no USB server on 127.0.0.1:" + UsbServerPort + ": " + ex.Message);
                return;
            }
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                        byte[] answer = Encoding.ASCII.GetBytes(UsbRequest(reader.ReadLine() ?? ""));
                        client.GetStream().Write(answer, 0, answer.Length);
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        string UsbRequest(string request)
        {
            string address = request.Substring(request.IndexOf(',') + 1);
            bool known = false;
            for (int i = 0; i < UsbDevices.GetLength(0); i++) known |= UsbDevices[i, 0] == address;
            lock (usbInUse)
            {
                if (request == "LIST")
                {
                    StringBuilder list = new StringBuilder();
                    for (int i = 0; i < UsbDevices.GetLength(0); i++)
                    {
                        list.Append(UsbDevices[i, 0] + "\t" + UsbDevices[i, 1] + "\t" + (usbInUse.Contains(UsbDevices[i, 0]) ? "you" : "") + "\n");
                    }
                    return list.ToString();
                }
                if (request.StartsWith("USE,"))
                {
                    return known && usbInUse.Add(address) ? "OK\r\n" : "FAILED\r\n";
                }
                if (request.StartsWith("STOP USING,"))
                {
                    return usbInUse.Remove(address) ? "OK\r\n" : "FAILED\r\n";
                }
                if (request.StartsWith("LICENSE SERVER,"))
                {
                    Log("USB licence refused");
                    return "FAILED\r\n";
                }
                return "";
            }
        }

        /// <summary>Configuration of a new box (its passwords are the one of the data file)</summary>
        const string FactoryConfig = @"<Config>
  <ABoxInfo>
    <WorkMode>LLWAP</WorkMode>
    <InterfaceInfo>
      <LAN><IfDHCP>TRUE</IfDHCP><IP>192.168.8.1</IP><Mask>255.255.255.0</Mask></LAN>
      <WAN><IfDHCP>DHCP</IfDHCP><IP>0.0.0.0</IP><Mask>0.0.0.0</Mask><Gate>0.0.0.0</Gate></WAN>
    </InterfaceInfo>
    <Wireless>
      <Enable>TRUE</Enable>
      <Mode>AP</Mode>
      <APInfo><ESSID>ABox</ESSID><Password>abox1234</Password></APInfo>
      <STAInfo><Channel>auto</Channel><Encryption>psk2</Encryption><ESSID></ESSID><Password></Password></STAInfo>
    </Wireless>
    <Serial>
      <Com0><SerialNo>ttyS0</SerialNo><BaudRate>9600</BaudRate><DataBit>8</DataBit><CheckBit>Even</CheckBit><StopBit>1</StopBit></Com0>
      <Com1><SerialNo>ttyS1</SerialNo><BaudRate>19200</BaudRate><DataBit>8</DataBit><CheckBit>None</CheckBit><StopBit>1</StopBit></Com1>
    </Serial>
    <FRP><ServerAddr>127.0.0.1</ServerAddr><Token>frp</Token><DevicePassword></DevicePassword></FRP>
    <VirtualSerial><ttyS0>NO</ttyS0><ttyS1>NO</ttyS1></VirtualSerial>
    <DataMonitor><Enable>FALSE</Enable><CommandNum>0</CommandNum><CommandList /></DataMonitor>
    <VPN><Enable>FALSE</Enable><VPNGate>192.168.8.1</VPNGate><VPNMask>255.255.255.0</VPNMask><StartIp>192.168.8.240</StartIp><EndIp>192.168.8.250</EndIp></VPN>
  </ABoxInfo>
  <RemoteCfg>
    <COM_No>8</COM_No>
    <DispatchServerIP>2130706433</DispatchServerIP>
    <DispatchServerName>0</DispatchServerName>
    <Password></Password>
    <SecurityLevel>1</SecurityLevel>
    <AvailableUserName><UserName0>0</UserName0><UserName1>0</UserName1><UserName2>0</UserName2><UserName3>0</UserName3></AvailableUserName>
  </RemoteCfg>
</Config>";
    }
}
