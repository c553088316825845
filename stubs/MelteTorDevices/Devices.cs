// Stand-ins for the devices that 006_MelteTor updates (the real ones are not to be had here).
// Each speaks its bootloader protocol on standard input/output, so socat can put it behind a
// pseudo-terminal (serial), a UDP port or a TCP port; it keeps a flash image and writes it to a file
// when the update ends, so that what arrived can be compared with the firmware file.
//   mono MelteTorDevices.exe plc <flash file> [type.series.model]   PLC bootloader (also step driver, VFDs, logistics driver)
//   mono MelteTorDevices.exe servopanel <flash file>                servo panel bootloader (also servo drive)
//   mono MelteTorDevices.exe servomotor <flash file>                servo motor encoder (Modbus RTU, station 1)
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace MelteTorDevices
{
    static class Program
    {
        static void Main(string[] args)
        {
            Link link = new Link();
            Flash flash = new Flash(args[1]);
            switch (args[0])
            {
                case "plc": new PlcBootloader(link, flash, args.Length > 2 ? args[2] : "1.1.1").Run(); break;
                case "servopanel": new ServoPanelBootloader(link, flash).Run(); break;
                case "servomotor": new ServoMotorEncoder(link, flash).Run(); break;
                default: Console.Error.WriteLine("unknown device: " + args[0]); break;
            }
        }
    }

    /// <summary>Bytes from standard input (read on a thread of its own), answers to standard output.</summary>
    class Link
    {
        private readonly BlockingCollection<int> _bytes = new BlockingCollection<int>();
        private readonly Stream _out = Console.OpenStandardOutput();

        public Link()
        {
            Stream input = Console.OpenStandardInput();
            new Thread(() =>
            {
                byte[] buffer = new byte[4096];
                int n;
                while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < n; i++) _bytes.Add(buffer[i]);
                }
                _bytes.Add(-1);
            }) { IsBackground = true }.Start();
        }

        /// <summary>Next byte; ends the program when the input is closed.</summary>
        public byte Next()
        {
            int b = _bytes.Take();
            if (b < 0) Environment.Exit(0);
            return (byte)b;
        }

        public byte[] Next(int count)
        {
            byte[] result = new byte[count];
            for (int i = 0; i < count; i++) result[i] = Next();
            return result;
        }

        /// <summary>The bytes that follow until the line has been quiet for gapMs.</summary>
        public byte[] UntilGap(int gapMs)
        {
            MemoryStream ms = new MemoryStream();
            int b;
            while (_bytes.TryTake(out b, gapMs))
            {
                if (b < 0) Environment.Exit(0);
                ms.WriteByte((byte)b);
            }
            return ms.ToArray();
        }

        public void Send(params byte[] data)
        {
            _out.Write(data, 0, data.Length);
            _out.Flush();
        }
    }

    /// <summary>Flash memory: erased bytes are 0xFF, writing can only clear bits, unerased memory holds 0x00.</summary>
    class Flash
    {
        private readonly byte[] _mem = new byte[1 << 20];
        private readonly string _file;
        private int _used;

        public Flash(string file)
        {
            _file = file;
        }

        public void Erase(uint addr, uint len)
        {
            for (uint i = addr; i < addr + len && i < _mem.Length; i++) _mem[i] = 0xFF;
        }

        public void Write(uint addr, byte[] data, int offset, int count)
        {
            for (int i = 0; i < count; i++) _mem[addr + i] &= data[offset + i];
            _used = Math.Max(_used, (int)addr + count);
        }

        /// <summary>Writes the memory up to the last written byte to the flash file.</summary>
        public void Save()
        {
            File.WriteAllBytes(_file, _mem.Take(_used).ToArray());
        }

        public int Size { get { return _mem.Length; } }
    }

    /// <summary>
    /// PLC bootloader, as 006's PLCUpdateProgress speaks to it (Mode_Command, PLCFModuleInfo):
    /// "ABCDE01234" → "ZYXWV98765"; 01 cmd [args] checksum → 06 (read info → 34-byte record); 04 → 04.
    /// Erasing and writing are refused (15) until a flash authentication after the handshake.
    /// </summary>
    class PlcBootloader
    {
        private const byte ReadInfo = 0x49, FlashAuthent = 0x41, EraseFlash = 0x45, SendData = 0x57, Sleep = 0x53;
        private const byte Ack = 0x06, Nak = 0x15, Eot = 0x04;
        private readonly Link _link;
        private readonly Flash _flash;
        private readonly byte[] _typeSeriesModel;
        private bool _authenticated;

        public PlcBootloader(Link link, Flash flash, string typeSeriesModel)
        {
            _link = link;
            _flash = flash;
            _typeSeriesModel = typeSeriesModel.Split('.').Select(byte.Parse).ToArray();
        }

        private static byte Sum(byte[] frame, int from, int to)
        {
            int sum = 0;
            for (int i = from; i < to; i++) sum += frame[i];
            return (byte)sum;
        }

        public void Run()
        {
            while (true)
            {
                byte b = _link.Next();
                if (b == 'A')
                {
                    if (Encoding.ASCII.GetString(_link.UntilGap(100)) != "BCDE01234") continue;
                    _authenticated = false;
                    _link.Send(Encoding.ASCII.GetBytes("ZYXWV98765"));
                }
                else if (b == Eot)
                {
                    _flash.Save();
                    _link.Send(Eot);
                }
                else if (b == 1)
                {
                    byte[] frame = new byte[] { 1 }.Concat(_link.UntilGap(100)).ToArray();
                    _link.Send(Command(frame));
                }
            }
        }

        private byte[] Command(byte[] frame)
        {
            if (frame.Length < 3 || Sum(frame, 1, frame.Length - 1) != frame[frame.Length - 1]) return new byte[] { Nak };
            switch (frame[1])
            {
                case ReadInfo:
                    // PLCFModuleInfo: type, series, model, PLC/series/model versions 1..9, boot version 1, reserved
                    byte[] info = new byte[34];
                    info[0] = 1;
                    Array.Copy(_typeSeriesModel, 0, info, 1, 3);
                    for (int i = 4; i < 10; i += 2) { info[i] = 1; info[i + 1] = 9; }
                    info[10] = 1;
                    info[33] = Sum(info, 1, 32);
                    return info;
                case FlashAuthent:
                    _authenticated = true;
                    return new byte[] { Ack };
                case EraseFlash:
                case SendData:
                    if (!_authenticated || frame.Length < 7) return new byte[] { Nak };
                    uint addr = BitConverter.ToUInt32(frame, 2);
                    if (frame[1] == EraseFlash) _flash.Erase(addr, BitConverter.ToUInt32(frame, 6));
                    else _flash.Write(addr, frame, 6, frame.Length - 7);
                    return new byte[] { Ack };
                case Sleep:
                    return new byte[] { Ack };
                default:
                    return new byte[] { Nak };
            }
        }
    }

    /// <summary>
    /// Servo panel bootloader, as 006's ServoPanelUpdateProgress speaks to it:
    /// 88 → CC; 49 → 1F (device type); 45 addr crc → FC (erases from addr); 57 addr data(2048) crc → FC / FE; 51 ends a section.
    /// The flash file is written after each write.
    /// Addresses and CRC (CRC-16/CCITT as ServoCRC) high byte first.
    /// </summary>
    class ServoPanelBootloader
    {
        private const int PackLen = 2048;
        private readonly Link _link;
        private readonly Flash _flash;

        public ServoPanelBootloader(Link link, Flash flash)
        {
            _link = link;
            _flash = flash;
        }

        private static ushort Crc(byte[] data)
        {
            ushort crc = 0;
            foreach (byte b in data)
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++) crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        private static uint BigEndian(byte[] data, int index, int count)
        {
            uint value = 0;
            for (int i = 0; i < count; i++) value = (value << 8) | data[index + i];
            return value;
        }

        public void Run()
        {
            while (true)
            {
                byte cmd = _link.Next();
                if (cmd == 0x88) _link.Send(0xCC);
                else if (cmd == 0x49) _link.Send(0x1F);
                else if (cmd == 0x45 || cmd == 0x57)
                {
                    byte[] frame = new byte[] { cmd }.Concat(_link.Next(4 + (cmd == 0x57 ? PackLen : 0) + 2)).ToArray();
                    bool crcOk = Crc(frame.Take(frame.Length - 2).ToArray()) == BigEndian(frame, frame.Length - 2, 2);
                    uint addr = BigEndian(frame, 1, 4);
                    if (crcOk && cmd == 0x45) _flash.Erase(addr, (uint)_flash.Size - addr);
                    if (crcOk && cmd == 0x57)
                    {
                        _flash.Write(addr, frame, 5, PackLen);
                        _flash.Save();
                    }
                    _link.Send(crcOk ? (byte)0xFC : (byte)0xFE);
                }
            }
        }
    }

    /// <summary>
    /// Servo motor encoder, as 006's ServoMotorUpdateProgress speaks to it: Modbus RTU station 1, read (0x03) and
    /// write (0x10) holding registers. 0x1201 model, 0x1219-0x121A version; 0x1234 to 0x2D00 starts an update,
    /// the firmware goes to 0xE000 on (each register two file bytes, low first), 0x4321 to 0x2D00 ends it.
    /// </summary>
    class ServoMotorEncoder
    {
        private readonly Link _link;
        private readonly Flash _flash;
        private readonly ushort[] _regs = new ushort[0x10000];
        private bool _updating;

        public ServoMotorEncoder(Link link, Flash flash)
        {
            _link = link;
            _flash = flash;
            _regs[0x1201] = 0x0501;
            _regs[0x1219] = 0x0001;
            _regs[0x121A] = 0x0002;
        }

        private static ushort Crc(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++) crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        private void Answer(byte[] frame)
        {
            ushort crc = Crc(frame, frame.Length - 2);
            frame[frame.Length - 2] = (byte)crc;
            frame[frame.Length - 1] = (byte)(crc >> 8);
            _link.Send(frame);
        }

        public void Run()
        {
            while (true)
            {
                if (_link.Next() != 1) continue;
                byte function = _link.Next();
                if (function != 0x03 && function != 0x10) continue;
                byte[] head = _link.Next(4);
                byte[] body = new byte[0];
                if (function == 0x10)
                {
                    byte byteCount = _link.Next();
                    body = new byte[] { byteCount }.Concat(_link.Next(byteCount)).ToArray();
                }
                byte[] frame = new byte[] { 1, function }.Concat(head).Concat(body).Concat(_link.Next(2)).ToArray();
                if (Crc(frame, frame.Length - 2) != (frame[frame.Length - 2] | frame[frame.Length - 1] << 8)) continue;

                int addr = head[0] << 8 | head[1], count = head[2] << 8 | head[3];
                if (function == 0x03)
                {
                    byte[] answer = new byte[5 + 2 * count];
                    answer[0] = 1; answer[1] = 0x03; answer[2] = (byte)(2 * count);
                    for (int i = 0; i < count; i++)
                    {
                        answer[3 + 2 * i] = (byte)(_regs[addr + i] >> 8);
                        answer[4 + 2 * i] = (byte)_regs[addr + i];
                    }
                    Answer(answer);
                    continue;
                }
                for (int i = 0; i < count; i++)
                {
                    ushort value = (ushort)(body[1 + 2 * i] << 8 | body[2 + 2 * i]);
                    _regs[addr + i] = value;
                    if (addr + i >= 0xE000 && _updating)
                    {
                        uint offset = (uint)(addr + i - 0xE000) * 2;
                        _flash.Erase(offset, 2);
                        _flash.Write(offset, new byte[] { (byte)value, (byte)(value >> 8) }, 0, 2);
                    }
                }
                if (_regs[0x2D00] == 0x1234) _updating = true;
                if (_regs[0x2D00] == 0x4321 && _updating) { _updating = false; _flash.Save(); }
                Answer(new byte[] { 1, 0x10, head[0], head[1], head[2], head[3], 0, 0 });
            }
        }
    }
}
