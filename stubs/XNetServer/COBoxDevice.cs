// Stand-in for the COBox CANopen gateway behind the X-Net server (a device kind, see XNetServer.cs): COBox
// (008_COBoxCOBox) and CanControlAPI (002) reach it through stream objects of class 1 whose number is the request
// kind (SO_Type: 1 Cfg, 2 Start, 3 Stop, 4 SdoRead, 5 SdoWrite), written and then read back. A request is a 10-byte
// head (SDO count, offset of the device-info records, 2 reserved), SDO records (30-byte head: length, node, index,
// sub-index, data type, data length, master flag, device type code, read flag (CanControlAPI), …; then the value, low
// byte first) and 48-byte device-info records. The answer has the same layout, with the error code at bytes 4-5:
// 0 = done, else the high word of the CANopen SDO abort code (0x0504 the node does not answer, 0x0602 no such object,
// 0x0609 no such sub-index, 0x0601 read only, 0x0607 wrong length, 0x0800 other).
//
// The gateway holds a small CANopen network: itself as master (node 1, node 0 in requests) and three nodes, each with
// its object dictionary. It executes SDO requests on it; keeps the downloaded configuration (read back by the upload)
// and executes it a quarter at a time as the client asks for the download progress (master object 0x7003; a record
// that fails stays, and the progress stops there); start / stop set the nodes' NMT state (master object 0x1F82,
// sub-index = node).
using System;
using System.Collections.Generic;
using System.Linq;

namespace XNetServer
{
    public class COBoxDevice : Device
    {
        const ushort INTEGER16 = 3, UNSIGNED8 = 5, UNSIGNED16 = 6, UNSIGNED32 = 7;
        const byte Operational = 5, Stopped = 4;

        readonly Dictionary<byte, CanNode> network = new Dictionary<byte, CanNode>();
        CanNode master;
        /// <summary>Records of the downloaded configuration not executed yet</summary>
        List<byte[]> pending = new List<byte[]>();
        int configured;

        public override void Loaded()
        {
            master = new CanNode(1, 0x00000000, 0x85134136, 0x00140401, 0);
            master.Add(0x1006, 0, UNSIGNED32, 0, true);
            master.Add(0x1017, 0, UNSIGNED16, 0, true);
            for (ushort i = 0; i < 4; i++)
            {
                master.AddPdo((ushort)(0x1400 + i), 0x80000201u + 0x100u * i, false);
                master.AddPdo((ushort)(0x1800 + i), 0x80000181u + 0x100u * i, true);
            }
            master.AddArray(0x2000, 32, UNSIGNED8, true);   //PLC寄存器 ← RPDO
            master.AddArray(0x2001, 32, UNSIGNED8, true);   //PLC寄存器 → TPDO
            master.Add(0x7000, 1, UNSIGNED32, 0, true);     //CAN线号
            master.Add(0x7000, 2, UNSIGNED32, 0, true);     //波特率
            master.Add(0x7003, 0, UNSIGNED8, 0, false);     //下载进度
            for (ushort index = 0x7010; index <= 0x7012; index++)
            {
                for (byte sub = 0; sub <= 2; sub++) master.Add(index, sub, UNSIGNED32, 0, true);
            }
            network[1] = master;
            network[2] = IoModule(2);
            network[3] = IoModule(3);
            network[4] = new CanNode(4, 0x00000000, 0x0000abcd, 0x00000002, 0x00000001);   //没有EDS的设备
        }

        /// <summary>A digital / analogue I/O module (IO_Demo.eds of COBox's EDS library)</summary>
        static CanNode IoModule(byte id)
        {
            CanNode node = new CanNode(id, 0x000f0191, 0x00000321, 0x00001001, 0x00010000);
            node.Add(0x100c, 0, UNSIGNED16, 0, true);
            node.Add(0x100d, 0, UNSIGNED8, 0, true);
            node.Add(0x1017, 0, UNSIGNED16, 0, true);
            node.AddPdo(0x1400, 0x200u + id, false, 0x62000108, 0x62000208);
            node.AddPdo(0x1401, 0x300u + id, false, 0x64110110, 0x64110210);
            node.AddPdo(0x1800, 0x180u + id, true, 0x60000108, 0x60000208);
            node.AddPdo(0x1801, 0x280u + id, true, 0x64010110, 0x64010210);
            node.AddArray(0x6000, 2, UNSIGNED8, false);
            node.AddArray(0x6200, 2, UNSIGNED8, true);
            node.AddArray(0x6401, 2, INTEGER16, false);
            node.AddArray(0x6411, 2, INTEGER16, true);
            return node;
        }

        public override byte WriteStreamObject(StreamObject so)
        {
            if (so.Class != 1 || so.No < 1 || so.No > 5)
            {
                return base.WriteStreamObject(so);
            }
            List<byte[]> records = Records(so.Content);
            if (records == null)
            {
                return 1;
            }
            if (so.No == 1)   //下载配置: 保存(上传时读回), 读进度时执行
            {
                pending = records;
                configured = records.Count;
                master.Objects[0x700300].Value[0] = (byte)(records.Count == 0 ? 100 : 0);
                return base.WriteStreamObject(so);
            }
            ushort error = 0;
            List<byte[]> answers = new List<byte[]>();
            if (so.No == 4 && records.Count == 1 && Node(records[0]) == master && Get16(records[0], 5) == 0x7003)
            {
                Step();
            }
            else
            {
                Finish();
            }
            if (so.No == 2 || so.No == 3)   //启动 / 停止网络
            {
                foreach (CanNode node in network.Values) node.NmtState = so.No == 2 ? Operational : Stopped;
            }
            foreach (byte[] record in records)
            {
                byte[] answer;
                error = Execute(record, so.No == 5, out answer);
                if (error != 0) break;
                answers.Add(answer);
            }
            byte[] content = new byte[error != 0 ? 10 : 10 + answers.Sum(a => a.Length)];
            if (error == 0)
            {
                Put32(content, 0, (uint)answers.Count);
                int at = 10;
                foreach (byte[] answer in answers)
                {
                    Array.Copy(answer, 0, content, at, answer.Length);
                    at += answer.Length;
                }
            }
            content[4] = (byte)(error >> 8);
            content[5] = (byte)error;
            return base.WriteStreamObject(new StreamObject { Class = so.Class, No = so.No, PublicInfo = so.PublicInfo, PrivateInfo = so.PrivateInfo, FileName = so.FileName, Content = content });
        }

        /// <summary>Executes the next quarter of the downloaded configuration and sets the progress (0x7003)</summary>
        void Step()
        {
            for (int count = Math.Max(1, (configured + 3) / 4); count > 0 && pending.Count > 0; count--)
            {
                byte[] answer;
                //读标志的记录(CanControlAPI): 读出并核对值
                if (pending[0][19] == 1 ? Execute(pending[0], false, out answer) != 0 || !answer.Skip(30).SequenceEqual(pending[0].Skip(30))
                                        : Execute(pending[0], true, out answer) != 0)
                {
                    break;
                }
                pending.RemoveAt(0);
            }
            master.Objects[0x700300].Value[0] = (byte)(configured == 0 ? 100 : (configured - pending.Count) * 100 / configured);
        }

        /// <summary>Executes the rest of the downloaded configuration before another request</summary>
        void Finish()
        {
            int left;
            do
            {
                left = pending.Count;
                Step();
            } while (pending.Count > 0 && pending.Count < left);
        }

        CanNode Node(byte[] record)
        {
            CanNode node;
            return record[4] == 0 ? master : network.TryGetValue(record[4], out node) ? node : null;
        }

        /// <summary>Reads or writes the object of one SDO record; the answer is the record with the node's data and the value</summary>
        ushort Execute(byte[] record, bool write, out byte[] answer)
        {
            answer = null;
            CanNode node = Node(record);
            if (node == null)
            {
                return 0x0504;   //节点无应答
            }
            ushort index = Get16(record, 5);
            byte sub = record[7];
            uint deviceType = Get32(record, 15);
            if (deviceType != 0 && deviceType != BitConverter.ToUInt32(node.Objects[0x100000].Value, 0))
            {
                return 0x0800;   //该节点是另一种设备
            }
            byte[] value = new byte[record.Length - 30];
            Array.Copy(record, 30, value, 0, value.Length);
            if (node == master && (index == 0x7001 || index == 0x7002) && write && value.Length == 4)
            {
                sub = value[0];   //节点保护表 / 心跳表: 按从站节点号存放, 读时子索引为从站节点号
                if (!node.Objects.ContainsKey(index << 8 | sub)) node.Add(index, sub, UNSIGNED32, 0, true);
            }
            if (node == master && index == 0x1f82 && !write)
            {
                CanNode state;
                if (!network.TryGetValue(sub, out state)) return 0x0609;
                node.Objects[0x1f8200 | sub] = new CanObject { DataType = UNSIGNED8, Value = new byte[] { state.NmtState } };
            }
            CanObject obj;
            if (!node.Objects.TryGetValue(index << 8 | sub, out obj))
            {
                return node.Objects.Keys.Any(key => key >> 8 == index) ? (ushort)0x0609 : (ushort)0x0602;
            }
            if (write)
            {
                if (!obj.Writable) return 0x0601;
                if (value.Length != obj.Value.Length) return 0x0607;
                obj.Value = value;
            }
            answer = new byte[30 + obj.Value.Length];
            Array.Copy(record, answer, 30);
            Put32(answer, 0, (uint)answer.Length);
            answer[4] = node.Id;
            answer[8] = (byte)(obj.DataType >> 8);
            answer[9] = (byte)obj.DataType;
            Put32(answer, 10, (uint)obj.Value.Length);
            answer[14] = (byte)(node == master ? 1 : 0);
            Put32(answer, 15, BitConverter.ToUInt32(node.Objects[0x100000].Value, 0));
            Array.Copy(obj.Value, 0, answer, 30, obj.Value.Length);
            return 0;
        }

        /// <summary>The SDO records of a request (null if it is not well formed)</summary>
        static List<byte[]> Records(byte[] request)
        {
            if (request.Length < 10) return null;
            List<byte[]> records = new List<byte[]>();
            int at = 10;
            for (uint i = Get32(request, 0); i > 0; i--)
            {
                if (at + 30 > request.Length) return null;
                int length = (int)Get32(request, at);
                if (length < 30 || at + length > request.Length || Get32(request, at + 10) != length - 30) return null;
                byte[] record = new byte[length];
                Array.Copy(request, at, record, 0, length);
                records.Add(record);
                at += length;
            }
            return records;
        }

        static ushort Get16(byte[] data, int at)
        {
            return (ushort)((data[at] << 8) | data[at + 1]);
        }

        static uint Get32(byte[] data, int at)
        {
            return (uint)((data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3]);
        }

        static void Put32(byte[] data, int at, uint value)
        {
            data[at] = (byte)(value >> 24);
            data[at + 1] = (byte)(value >> 16);
            data[at + 2] = (byte)(value >> 8);
            data[at + 3] = (byte)value;
        }
    }

    /// <summary>An object of a node's dictionary: its CANopen data type and value (low byte first)</summary>
    class CanObject
    {
        public ushort DataType;
        public byte[] Value;
        public bool Writable;
    }

    /// <summary>A node of the gateway's CANopen network: its object dictionary (key index &lt;&lt; 8 | sub-index) and NMT state</summary>
    class CanNode
    {
        public readonly byte Id;
        public byte NmtState = 0x7f;   //pre-operational
        public readonly Dictionary<int, CanObject> Objects = new Dictionary<int, CanObject>();

        /// <summary>A node with its device type (0x1000), error register (0x1001) and identity (0x1018)</summary>
        public CanNode(byte id, uint deviceType, uint vendorId, uint productCode, uint revision)
        {
            Id = id;
            Add(0x1000, 0, 7, deviceType, false);
            Add(0x1001, 0, 5, 0, false);
            Add(0x1018, 0, 5, 4, false);
            Add(0x1018, 1, 7, vendorId, false);
            Add(0x1018, 2, 7, productCode, false);
            Add(0x1018, 3, 7, revision, false);
            Add(0x1018, 4, 7, 0, false);
        }

        public void Add(ushort index, byte sub, ushort dataType, uint value, bool writable)
        {
            int size = dataType == 7 || dataType == 4 ? 4 : dataType == 6 || dataType == 3 ? 2 : 1;
            Objects[index << 8 | sub] = new CanObject { DataType = dataType, Value = BitConverter.GetBytes(value).Take(size).ToArray(), Writable = writable };
        }

        /// <summary>An array: sub-index 0 holds the number of entries</summary>
        public void AddArray(ushort index, byte count, ushort dataType, bool writable)
        {
            Add(index, 0, 5, count, false);
            for (byte sub = 1; sub <= count; sub++) Add(index, sub, dataType, 0, writable);
        }

        /// <summary>A PDO: communication parameters (a TPDO has inhibit time and event timer) and 8 mapping entries</summary>
        public void AddPdo(ushort communication, uint cobId, bool transmit, params uint[] mapping)
        {
            Add(communication, 0, 5, transmit ? 5u : 2u, false);
            Add(communication, 1, 7, cobId, true);
            Add(communication, 2, 5, 0xff, true);
            if (transmit)
            {
                Add(communication, 3, 6, 0, true);
                Add(communication, 5, 6, 0, true);
            }
            ushort map = (ushort)(communication + 0x200);
            Add(map, 0, 5, (uint)mapping.Length, true);
            for (byte sub = 1; sub <= 8; sub++) Add(map, sub, 7, sub <= mapping.Length ? mapping[sub - 1] : 0, true);
        }
    }
}
