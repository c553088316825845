/*
 * Copies the fixed-size byte fields of a device record and decodes them into display strings and
 * integers.
 */
using System.Text;

namespace XNetClient
{
    public class DeviceInfo
    {
        public byte[] Id = new byte[10];
        public byte[] Ip = new byte[4];
        public byte[] Name = new byte[64];
        public byte[] Type = new byte[2];
        public byte[] Serial = new byte[1];
        public byte[] Model = new byte[1];

        public string DeviceId;
        public string DeviceIp;
        public string DeviceName;
        public int DeviceType;
        public int DeviceSerial;
        public int DeviceModel;

        public DeviceInfo(byte[] _id, byte[] _ip, byte[] _name, byte[] _type, byte[] _serial, byte[] _model)
        {
            // Each copy throws if its source array is shorter than the stated length.
            System.Array.Copy(_id, Id, 10);
            System.Array.Copy(_ip, Ip, 4);
            System.Array.Copy(_name, Name, 64);
            System.Array.Copy(_type, Type, 2);
            System.Array.Copy(_serial, Serial, 1);
            System.Array.Copy(_model, Model, 1);

            // Pairs are read big-endian. For example, Id bytes 0,12,1,2,0xAB,0x0C,0,7 give
            // "012-001-002-ab0c-0007". Bytes 8 and 9 are copied but not used.
            var dId1 = ((int)Id[0]*256 + Id[1]).ToString("d3");
            var dId2 = Id[2].ToString("d3");
            var dId3 = Id[3].ToString("d3");

            var dId4 = Id[4].ToString("x2") + Id[5].ToString("x2");
            var dId5 = ((int)Id[6]*256 + Id[7]).ToString("d4");
            DeviceId = dId1 + "-" + dId2 + "-" + dId3 + "-" + dId4 + "-" + dId5;
            DeviceIp = Ip[1] + "." + Ip[0] + "." + Ip[3] + "." + Ip[2];
            // The trailing NUL padding of the 64-byte field is removed.
            DeviceName = System.Text.Encoding.UTF8.GetString(Name, 0, 64).TrimEnd(new char[] { '\0' });
            // Little-endian, so Type bytes 0x14,0x00 give 20.
            DeviceType = Type[1] * 256 + Type[0];
            DeviceSerial = Serial[0];
            DeviceModel = Model[0];
        }
    }
}
