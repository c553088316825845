// Stand-in for the vendor's X-Net server X_Net_Windows, which XNet (010_XNetClient/src/XNet.cs) reaches on
// TCP 127.0.0.1:2323 and through which the tools reach their devices. It answers every frame that XNet sends:
// a request is a 2-byte big-endian length, a command byte and a body; a reply is the same length, a status byte
// (0 = ok) and a payload. The offsets below are those of XNet.cs (byte 2 = command).
//
// It is started as X_Net_Windows (stubs/native/X_Net_Windows.c), which listens on the port and hands the socket
// over; its devices come from XNetDevices.txt beside it, and it keeps in memory what is written to them.
//
// How device behaviour is added (ABox*.cs, COBox*.cs …, each in its own file):
// - A line of XNetDevices.txt names a kind; kind K makes the device an instance of the class XNetServer.KDevice
//   (e.g. ABoxDevice), a subclass of Device (Device.cs); an unknown kind is a plain Device.
// - Device keeps registers, coils, config files and stream objects, and answers through virtual methods that a
//   subclass overrides (calling base to keep or read what is stored): Loaded() (after the data-file fields are
//   set: set default registers/files there), ReadRegisters/WriteRegisters, ReadCoils/WriteCoils,
//   ReadConfig/WriteConfig, ReadStreamObject/WriteStreamObject. Each returns the status byte of the reply.
// - A stream object reaches WriteStreamObject whole (after its last chunk, CRC checked and cut off);
//   ReadStreamObject is asked at apply-read, and its answer is what the chunks read. So a device that answers
//   requests (e.g. an SDO request written as stream object class 1) stores its answer with base.WriteStreamObject
//   and the client reads it back.
// - Calls to one device come one at a time (the server locks the device).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace XNetServer
{
    public static class Server
    {
        public static List<Device> Devices;

        public static int Main(string[] args)
        {
            int listener;
            if (args.Length != 1 || !int.TryParse(args[0], out listener))
            {
                Console.Error.WriteLine("Start X_Net_Windows (beside this program): it listens on 127.0.0.1:2323 and runs this server.");
                return 1;
            }
            Devices = Device.Load(AppDomain.CurrentDomain.BaseDirectory + "XNetDevices.txt");
            Console.WriteLine("X-Net stand-in on 127.0.0.1:2323, devices:");
            foreach (Device device in Devices)
            {
                Console.WriteLine("  " + device);
            }
            while (true)
            {
                int client = Native.accept(listener, IntPtr.Zero, IntPtr.Zero);
                if (client < 0)
                {
                    if (Marshal.GetLastWin32Error() == Native.EINTR) continue;
                    return 1;
                }
                Thread thread = new Thread(new Connection(client).Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }

    /// <summary>One client (one XNet) on the server</summary>
    class Connection
    {
        readonly int socket;
        /// <summary>Devices logged on by remote link (0x05)</summary>
        readonly HashSet<Device> linked = new HashSet<Device>();
        /// <summary>Stream objects being written: after apply-write, until the last chunk</summary>
        readonly Dictionary<(Device, byte, uint), StreamObject> writing = new Dictionary<(Device, byte, uint), StreamObject>();
        /// <summary>Stream objects being read: answered at apply-read</summary>
        readonly Dictionary<(Device, byte, uint), StreamObject> reading = new Dictionary<(Device, byte, uint), StreamObject>();

        public Connection(int _socket)
        {
            socket = _socket;
        }

        public void Run()
        {
            try
            {
                byte[] head = new byte[2];
                while (Native.ReadAll(socket, head, 0, 2))
                {
                    int length = (head[0] << 8) + head[1];
                    byte[] request = new byte[length + 2];
                    Array.Copy(head, request, 2);
                    if (length == 0 || !Native.ReadAll(socket, request, 2, length)) break;
                    byte[] reply = Answer(request);
                    if (!Native.WriteAll(socket, reply)) break;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("X-Net stand-in: " + ex);
            }
            Native.close(socket);
        }

        static byte[] Reply(byte status, byte[] payload = null)
        {
            if (payload == null) payload = new byte[0];
            byte[] reply = new byte[payload.Length + 3];
            reply[0] = (byte)((payload.Length + 1) >> 8);
            reply[1] = (byte)(payload.Length + 1);
            reply[2] = status;
            Array.Copy(payload, 0, reply, 3, payload.Length);
            return reply;
        }

        static uint Get32(byte[] r, int at)
        {
            return (uint)((r[at] << 24) | (r[at + 1] << 16) | (r[at + 2] << 8) | r[at + 3]);
        }

        static byte[] Bytes32(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        byte[] Answer(byte[] r)
        {
            byte command = r[2];
            switch (command)
            {
                case 0x00: //查找设备(型号/系列/子型号)
                    return Found(Server.Devices.Find(d => d.Type == r[4] && (r[5] == 0 || d.Serial == r[5])
                                                             && (r[6] == 0 || d.Model == r[6]) && Reaches(r[3], d)), r[3]);
                case 0x07: //查找设备(ID)
                    {
                        Device device = ById(r, 4);
                        return Found(device != null && Reaches(r[3], device) ? device : null, r[3]);
                    }
                case 0x05: //远程认证
                    {
                        Device device = ById(r, 3);
                        if (device == null) return Reply(0x23);   //未注册的接收方
                        if (Encoding.UTF8.GetString(r, 53, 8).TrimEnd('\0') != device.Password) return Reply(0x13);   //密码错误
                        linked.Add(device);
                        return Reply(0);
                    }
                case 0x81: //绑定通信口
                case 0x82: //释放通信口
                case 0xff: //保活
                    return Reply(0);
                case 0x09: //搜索网口设备
                    return Scan();
                case 0x01:
                case 0x02:
                case 0x03:
                    {
                        ushort net = (ushort)((r[3] << 8) + r[4]);
                        ushort station = (ushort)((r[5] << 8) + r[6]);
                        Device device = Server.Devices.Find(d => d.Net == net && d.Station == station);
                        if (device == null) return Reply(1);   //设备未响应
                        lock (device) return ToDevice(device, r);
                    }
                case 0x21:
                case 0x22:
                case 0x23:
                    {
                        //远程: 命令后为设备ID(10字节), 之后同本地命令
                        Device device = ById(r, 3);
                        if (device == null) return Reply(0x23);   //未注册的接收方
                        byte[] local = new byte[r.Length - 10];
                        Array.Copy(r, 0, local, 0, 3);
                        Array.Copy(r, 13, local, 3, r.Length - 13);
                        local[2] = (byte)(command & 0x0f);
                        lock (device) return ToDevice(device, local);
                    }
                default:
                    return Reply(1);
            }
        }

        /// <summary>Whether the device is reached on the port: 0 = any, 0xf0 = remote (linked), 0x81 = Ethernet</summary>
        bool Reaches(byte port, Device device)
        {
            switch (port)
            {
                case 0: return true;
                case 0xf0: return linked.Contains(device);
                case 0x81: return device.Ip != null;
                default: return device.Port == port;
            }
        }

        static Device ById(byte[] r, int at)
        {
            return Server.Devices.Find(d =>
            {
                for (int i = 0; i < 8; i++)
                {
                    if (d.IdBytes[i] != r[at + i]) return false;
                }
                return true;
            });
        }

        static byte[] Found(Device device, byte port)
        {
            if (device == null) return Reply(4);   //Find timeout
            return Reply(0, new byte[] { device.Type, device.Serial, device.Model,
                                         (byte)(device.Net >> 8), (byte)device.Net, (byte)(device.Station >> 8), (byte)device.Station,
                                         port == 0 ? device.Port : port });
        }

        /// <summary>Records of the devices with an IP, as DeviceInfo's constructor takes them: ID 10, IP 4, name 64, type 2, serial 1, model 1</summary>
        static byte[] Scan()
        {
            List<Device> found = Server.Devices.FindAll(d => d.Ip != null);
            byte[] payload = new byte[1 + found.Count * 82];
            payload[0] = (byte)found.Count;
            for (int i = 0; i < found.Count; i++)
            {
                Device device = found[i];
                int at = 1 + i * 82;
                Array.Copy(device.IdBytes, 0, payload, at, 10);
                payload[at + 10] = device.Ip[1];
                payload[at + 11] = device.Ip[0];
                payload[at + 12] = device.Ip[3];
                payload[at + 13] = device.Ip[2];
                byte[] name = Encoding.UTF8.GetBytes(device.Name);
                Array.Copy(name, 0, payload, at + 14, Math.Min(name.Length, 64));
                payload[at + 78] = device.Type;
                payload[at + 80] = device.Serial;
                payload[at + 81] = device.Model;
            }
            return Reply(0, payload);
        }

        /// <summary>Config files (0x01), registers and coils (0x02), stream objects (0x03) of a device</summary>
        byte[] ToDevice(Device device, byte[] r)
        {
            switch (r[2])
            {
                case 0x01:
                    {
                        byte type = r[8];
                        byte commNo = type == 1 ? r[9] : (byte)0;
                        int at = type == 1 ? 10 : 9;
                        if (r[7] == 1)
                        {
                            byte[] data = new byte[r.Length - at];
                            Array.Copy(r, at, data, 0, data.Length);
                            return Reply(device.WriteConfig(type, commNo, data));
                        }
                        byte[] file;
                        byte status = device.ReadConfig(type, commNo, out file);
                        return Reply(status, status == 0 ? file : null);
                    }
                case 0x02:
                    {
                        byte type = r[8];
                        uint offset = (uint)((r[9] << 16) | (r[10] << 8) | r[11]);
                        int count = (r[12] << 8) | r[13];
                        bool write = r[7] == 0x81;
                        if (type < 0x80)   //线圈 (XNetCoils)
                        {
                            bool[] coils = new bool[count];
                            if (write)
                            {
                                for (int i = 0; i < count; i++) coils[i] = (r[15 + i / 8] >> (i % 8) & 1) != 0;
                                return Reply(device.WriteCoils(type, offset, coils));
                            }
                            byte status = device.ReadCoils(type, offset, coils);
                            byte[] bits = new byte[1 + (count + 7) / 8];   //起始位 + 线圈
                            for (int i = 0; i < count; i++) if (coils[i]) bits[1 + i / 8] |= (byte)(1 << (i % 8));
                            return Reply(status, status == 0 ? bits : null);
                        }
                        ushort[] regs = new ushort[count];   //寄存器 (XNetRegs), 低字节在前
                        if (write)
                        {
                            for (int i = 0; i < count; i++) regs[i] = (ushort)(r[14 + i * 2] | (r[15 + i * 2] << 8));
                            return Reply(device.WriteRegisters(type, offset, regs));
                        }
                        byte readStatus = device.ReadRegisters(type, offset, regs);
                        byte[] data = new byte[count * 2];
                        for (int i = 0; i < count; i++)
                        {
                            data[i * 2] = (byte)regs[i];
                            data[i * 2 + 1] = (byte)(regs[i] >> 8);
                        }
                        return Reply(readStatus, readStatus == 0 ? data : null);
                    }
                case 0x03:
                    return StreamObjectCommand(device, r);
            }
            return Reply(1);
        }

        byte[] StreamObjectCommand(Device device, byte[] r)
        {
            byte soClass = r[8];
            uint soNo = (uint)((r[9] << 16) | (r[10] << 8) | r[11]);
            var key = (device, soClass, soNo);
            StreamObject so;
            switch (r[7])
            {
                case 0x02: //ApplyWrite: 长度(含CRC) 公共信息32 私有信息
                    {
                        so = new StreamObject { Class = soClass, No = soNo, PublicInfo = new byte[32], PrivateInfo = new byte[r.Length - 56],
                                                Content = new byte[Get32(r, 16)] };
                        Array.Copy(r, 24, so.PublicInfo, 0, 32);
                        Array.Copy(r, 56, so.PrivateInfo, 0, so.PrivateInfo.Length);
                        writing[key] = so;
                        return Reply(0);
                    }
                case 0x12: //StartWrite: 文件名
                    if (!writing.TryGetValue(key, out so)) return Reply(3);
                    so.FileName = Encoding.Default.GetString(r, 17, r[16]);
                    return Reply(0);
                case 0x14: //写一包
                    {
                        uint offset = Get32(r, 12);
                        uint length = Get32(r, 16);
                        if (!writing.TryGetValue(key, out so) || offset + length > so.Content.Length || 20 + length > r.Length) return Reply(1);
                        byte[] content = so.Content;
                        Array.Copy(r, 20, content, offset, length);
                        if (offset + length < content.Length) return Reply(0);
                        writing.Remove(key);
                        //最后一包: 末尾2字节为CRC16(高字节在前)
                        int crc = content.Length < 2 ? -1 : (content[content.Length - 2] << 8) | content[content.Length - 1];
                        if (content.Length < 2 || XNetClient.CRC.GetCRC16(content, content.Length - 2) != crc) return Reply(2);
                        so.Content = new byte[content.Length - 2];
                        Array.Copy(content, so.Content, so.Content.Length);
                        return Reply(device.WriteStreamObject(so));
                    }
                case 0x01: //ApplyRead: 长度(不含CRC) 公共信息32
                    {
                        byte status = device.ReadStreamObject(soClass, soNo, out so);
                        if (status != 0) return Reply(status);
                        reading[key] = so;
                        byte[] payload = new byte[36];
                        Array.Copy(Bytes32((uint)so.Content.Length), payload, 4);
                        Array.Copy(so.PublicInfo, 0, payload, 4, Math.Min(32, so.PublicInfo.Length));
                        return Reply(0, payload);
                    }
                case 0x13: //读一包
                    {
                        uint offset = Get32(r, 12);
                        uint length = Get32(r, 16);
                        if (!reading.TryGetValue(key, out so)) return Reply(3);
                        if (offset + length > so.Content.Length) return Reply(1);
                        byte[] chunk = new byte[length];
                        Array.Copy(so.Content, offset, chunk, 0, length);
                        return Reply(0, chunk);
                    }
            }
            return Reply(1);
        }
    }

    /// <summary>The socket calls of libc: the listening socket comes from X_Net_Windows, outside Mono's socket layer</summary>
    static class Native
    {
        public const int EINTR = 4;

        [DllImport("libc", SetLastError = true)]
        public static extern int accept(int socket, IntPtr address, IntPtr addressLength);
        [DllImport("libc", SetLastError = true)]
        static extern IntPtr read(int socket, ref byte buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        static extern IntPtr write(int socket, ref byte buffer, IntPtr count);
        [DllImport("libc")]
        public static extern int close(int socket);

        public static bool ReadAll(int socket, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                long n = (long)read(socket, ref buffer[offset], (IntPtr)count);
                if (n < 0 && Marshal.GetLastWin32Error() == EINTR) continue;
                if (n <= 0) return false;
                offset += (int)n;
                count -= (int)n;
            }
            return true;
        }

        public static bool WriteAll(int socket, byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                long n = (long)write(socket, ref buffer[offset], (IntPtr)(buffer.Length - offset));
                if (n < 0 && Marshal.GetLastWin32Error() == EINTR) continue;
                if (n <= 0) return false;
                offset += (int)n;
            }
            return true;
        }
    }
}
