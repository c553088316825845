// Stand-in for a device behind the X-Net server (see XNetServer.cs for how a kind of device adds its behaviour):
// it keeps what is written to it (registers, coils, config files, stream objects) and answers reads with it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace XNetServer
{
    /// <summary>A stream object (流对象): content without the CRC, 32 bytes of public info, private info</summary>
    public class StreamObject
    {
        public byte Class;
        public uint No;
        public byte[] PublicInfo;
        public byte[] PrivateInfo;
        public string FileName;
        public byte[] Content;
    }

    public class Device
    {
        #region From XNetDevices.txt

        public string Kind;
        /// <summary>ID as DeviceInfo shows it, e.g. 001-002-003-0a0b-0004</summary>
        public string Id;
        /// <summary>ID as XNet sends it (10 bytes)</summary>
        public byte[] IdBytes;
        public string Password;
        public byte Type;
        public byte Serial;
        public byte Model;
        /// <summary>Communication port the device is found on (COM number, 9 = Ethernet)</summary>
        public byte Port;
        /// <summary>IPv4 address, null for a device without one</summary>
        public byte[] Ip;
        public string Name;
        /// <summary>Address of the device in commands: its IP (as XNet.AdderLink sets it), else net 0 and station = port</summary>
        public ushort Net;
        public ushort Station;

        #endregion

        /// <summary>Registers and coils by type (XNetRegs / XNetCoils value), then address</summary>
        protected readonly Dictionary<byte, Dictionary<uint, ushort>> Registers = new Dictionary<byte, Dictionary<uint, ushort>>();
        protected readonly Dictionary<byte, Dictionary<uint, bool>> Coils = new Dictionary<byte, Dictionary<uint, bool>>();
        /// <summary>Config files by (file type, communication port)</summary>
        protected readonly Dictionary<(byte, byte), byte[]> ConfigFiles = new Dictionary<(byte, byte), byte[]>();
        /// <summary>Stream objects by (class, number)</summary>
        protected readonly Dictionary<(byte, uint), StreamObject> StreamObjects = new Dictionary<(byte, uint), StreamObject>();

        /// <summary>Called once the fields from XNetDevices.txt are set</summary>
        public virtual void Loaded()
        {
        }

        public virtual byte ReadRegisters(byte type, uint offset, ushort[] values)
        {
            Read(Registers, type, offset, values);
            return 0;
        }

        public virtual byte WriteRegisters(byte type, uint offset, ushort[] values)
        {
            Write(Registers, type, offset, values);
            return 0;
        }

        public virtual byte ReadCoils(byte type, uint offset, bool[] values)
        {
            Read(Coils, type, offset, values);
            return 0;
        }

        public virtual byte WriteCoils(byte type, uint offset, bool[] values)
        {
            Write(Coils, type, offset, values);
            return 0;
        }

        /// <summary>Reads values from offset on; what was never written reads as 0 / false</summary>
        static void Read<T>(Dictionary<byte, Dictionary<uint, T>> store, byte type, uint offset, T[] values)
        {
            Dictionary<uint, T> byAddress;
            store.TryGetValue(type, out byAddress);
            for (int i = 0; i < values.Length; i++)
            {
                T value = default(T);
                if (byAddress != null) byAddress.TryGetValue(offset + (uint)i, out value);
                values[i] = value;
            }
        }

        static void Write<T>(Dictionary<byte, Dictionary<uint, T>> store, byte type, uint offset, T[] values)
        {
            Dictionary<uint, T> byAddress;
            if (!store.TryGetValue(type, out byAddress)) store[type] = byAddress = new Dictionary<uint, T>();
            for (int i = 0; i < values.Length; i++) byAddress[offset + (uint)i] = values[i];
        }

        /// <param name="type">=1 普通文件 =2 配置工程文件 =3 启动工程文件 …</param>
        /// <param name="commNo">communication port (type 1 only, else 0)</param>
        public virtual byte WriteConfig(byte type, byte commNo, byte[] data)
        {
            ConfigFiles[(type, commNo)] = data;
            return 0;
        }

        /// <returns>3 if there is no such file</returns>
        public virtual byte ReadConfig(byte type, byte commNo, out byte[] data)
        {
            return ConfigFiles.TryGetValue((type, commNo), out data) ? (byte)0 : (byte)3;
        }

        public virtual byte WriteStreamObject(StreamObject so)
        {
            StreamObjects[(so.Class, so.No)] = so;
            return 0;
        }

        /// <returns>3 if there is no such object (对象不存在)</returns>
        public virtual byte ReadStreamObject(byte soClass, uint soNo, out StreamObject so)
        {
            return StreamObjects.TryGetValue((soClass, soNo), out so) ? (byte)0 : (byte)3;
        }

        public override string ToString()
        {
            return Kind + " " + Id + " type " + Type + " serial " + Serial + " model " + Model + " port " + Port
                   + (Ip == null ? "" : " IP " + string.Join(".", Ip)) + " " + Name;
        }

        /// <summary>
        /// Devices of the data file: one a line, "kind ID password type serial model port IP name" ('#' starts a
        /// comment, IP "-" for none); kind K makes an instance of XNetServer.KDevice, if there is such a class.
        /// </summary>
        public static List<Device> Load(string path)
        {
            List<Device> devices = new List<Device>();
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Split('#')[0].Trim();
                if (text.Length == 0) continue;
                string[] f = Regex.Split(text, @"\s+");
                System.Type kind = System.Type.GetType("XNetServer." + f[0] + "Device");
                Device device = (Device)Activator.CreateInstance(kind != null && kind.IsSubclassOf(typeof(Device)) ? kind : typeof(Device));
                device.Kind = f[0];
                device.Id = f[1];
                device.IdBytes = IdToBytes(f[1]);
                device.Password = f[2];
                device.Type = ToByte(f[3]);
                device.Serial = ToByte(f[4]);
                device.Model = ToByte(f[5]);
                device.Port = ToByte(f[6]);
                device.Ip = f[7] == "-" ? null : Array.ConvertAll(f[7].Split('.'), byte.Parse);
                device.Name = string.Join(" ", f, 8, f.Length - 8);
                device.Net = device.Ip == null ? (ushort)0 : (ushort)(device.Ip[0] << 8 | device.Ip[1]);
                device.Station = device.Ip == null ? device.Port : (ushort)(device.Ip[2] << 8 | device.Ip[3]);
                device.Loaded();
                devices.Add(device);
            }
            return devices;
        }

        static byte ToByte(string text)
        {
            return text.StartsWith("0x") ? byte.Parse(text.Substring(2), NumberStyles.HexNumber) : byte.Parse(text);
        }

        /// <summary>ID bytes as XNet builds them from the ID without '-' (XNet.ButldRemoteLink)</summary>
        public static byte[] IdToBytes(string id)
        {
            id = id.Replace("-", "");
            int id0 = Convert.ToInt32(id.Substring(0, 3));
            int id3 = Convert.ToInt32(id.Substring(9, 4), 16);
            int id4 = Convert.ToInt32(id.Substring(13, 4));
            return new byte[] { (byte)(id0 >> 8), (byte)id0, Convert.ToByte(id.Substring(3, 3)), Convert.ToByte(id.Substring(6, 3)),
                                (byte)(id3 >> 8), (byte)id3, (byte)(id4 >> 8), (byte)id4, 0, 0 };
        }
    }
}
