using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using MultiLanguage;
using XNetClient;
using Xunit;

namespace Tests
{
    public class XNetClientTests
    {
        [Fact]
        public void Crc16IsTheModbusCrcOfTheFirstLenBytes()
        {
            byte[] data = Encoding.ASCII.GetBytes("123456789XYZ");
            // 0x4B37 is the CRC-16/MODBUS check value of "123456789". The trailing "XYZ" shows
            // that only the first 9 bytes count.
            Assert.Equal(0x4B37, CRC.GetCRC16(data, 9));
        }

        [Fact]
        public void LanguageFollowsTheUiCulture()
        {
            CultureInfo old = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("中文", Language.GetString("中文", "English"));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("English", Language.GetString("中文", "English"));
            }
            finally
            {
                // Restored so that later code on this thread keeps its own UI culture.
                Thread.CurrentThread.CurrentUICulture = old;
            }
        }
    }

    /// <summary>The jobs of XNet against the X-Net stand-in, which XNet starts from config.ini</summary>
    public class XNetServerTests : IClassFixture<XNetServerFixture>
    {
        const string PlcId = "00100100100010001";      //XD3-PLC (XNetDevices.txt): COM1, password 00000000
        const string ABoxId = "0010020030a0b0004";     //ABox: Ethernet (port 9), IP 127.0.0.1, password 12345678

        static XNet Open()
        {
            // Error messages follow the UI culture, so en-US makes them comparable with the
            // English strings the tests assert.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            return new XNet();
        }

        [Fact]
        public void XNetStartsTheServerAndResetStartsItAnew()
        {
            XNetServerFixture.StopServer();
            Assert.False(XNet.IfServerIsRunning());
            XNet xnet = Open();
            try
            {
                Assert.True(XNet.IfServerIsRunning());
                xnet.FindDevice("auto", XNetDevice.PLC_XD);
                xnet.WriteRegs(XNetRegs.D, 0, new ushort[] { 7 });
                xnet.ReSetServer(true);
                xnet.FindDevice("auto", XNetDevice.PLC_XD);
                ushort[] regs = new ushort[1];
                xnet.ReadRegs(XNetRegs.D, 0, regs);
                // D0 reads 0 after the reset, so the restarted server did not keep the 7 written
                // before it.
                Assert.Equal(0, regs[0]);
            }
            finally
            {
                xnet.CloseXNet();
            }
            xnet.CloseServer();
            // Gives the server process time to exit before it is checked.
            Thread.Sleep(200);
            Assert.False(XNet.IfServerIsRunning());
        }

        [Fact]
        public void FindsDevicesByTypeAndIdLocallyAndAfterRemoteLink()
        {
            XNet xnet = Open();
            try
            {
                xnet.FindDevice("auto", XNetDevice.PLC_XD);
                Assert.Equal(new[] { 3, 1, 1, 1 }, new int[] { xnet.DeviceInfo.type, xnet.DeviceInfo.serial, xnet.DeviceInfo.model, xnet.DeviceInfo.commNo });
                xnet.FindDevice(9, ABoxId);
                Assert.Equal(new[] { 20, 3, 9, 127 * 256 + 0, 0 * 256 + 1 },
                             new int[] { xnet.DeviceInfo.type, xnet.DeviceInfo.serial, xnet.DeviceInfo.commNo, xnet.DeviceInfo.net, xnet.DeviceInfo.station });
                // Before a remote link exists, the PLC on COM1 is not found through port 9 or port
                // 0xf0.
                Assert.Equal("Find timeout.", Assert.Throws<Exception>(() => xnet.FindDevice(9, PlcId)).Message);
                Assert.Equal("Find timeout.", Assert.Throws<Exception>(() => xnet.FindDevice(0xf0, PlcId)).Message);
                Assert.Equal("Password error.", Assert.Throws<Exception>(() => xnet.ButldRemoteLink(PlcId, "12345678")).Message);
                Assert.Equal("Device not register.", Assert.Throws<Exception>(() => xnet.ButldRemoteLink("00100100200010001", "00000000")).Message);
                xnet.ButldRemoteLink(PlcId, "00000000");
                // After the remote link, the PLC is found through port 0xf0, and commNo reports
                // that port.
                xnet.SetComPort(0xf0);
                xnet.FindDevice("remote", PlcId);
                Assert.Equal(new[] { 3, 0xf0 }, new int[] { xnet.DeviceInfo.type, xnet.DeviceInfo.commNo });
            }
            finally
            {
                xnet.CloseXNet();
            }
        }

        [Fact]
        public void WritesAndReadsRegistersAndCoils()
        {
            XNet xnet = Open();
            try
            {
                xnet.FindDevice("auto", XNetDevice.PLC_XD);
                xnet.WriteRegs(XNetRegs.D, 200, new ushort[] { 1, 0x1234, 0xffff });
                xnet.WriteCoils(XNetCoils.M, 10, new ushort[] { 1, 0, 1, 1, 0, 0, 0, 0, 1 });
                xnet.WriteRegs_Remote(PlcId, XNetRegs.HD, 5, new ushort[] { 0xabcd });
                xnet.WriteCoils_Remote(PlcId, XNetCoils.Y, 0, new ushort[] { 0, 1 });
                ushort[] regs = new ushort[4];
                // Reading from D199 shows that the unwritten D199 is 0 and that the three values
                // land at D200 to D202.
                xnet.ReadRegs_Remote(PlcId, XNetRegs.D, 199, regs);
                Assert.Equal(new ushort[] { 0, 1, 0x1234, 0xffff }, regs);
                ushort[] coils = new ushort[10];
                xnet.ReadCoils_Remote(PlcId, XNetCoils.M, 10, coils);
                // M19 was never written and reads 0.
                Assert.Equal(new ushort[] { 1, 0, 1, 1, 0, 0, 0, 0, 1, 0 }, coils);
                // HD5 was written remotely and is read back locally, so both paths reach the same
                // device.
                xnet.ReadRegs(XNetRegs.HD, 5, regs);
                Assert.Equal(0xabcd, regs[0]);
                xnet.ReadCoils(XNetCoils.Y, 0, coils);
                Assert.Equal(new ushort[] { 0, 1, 0 }, coils.Take(3));
                // more registers than one Ethernet frame holds, up to the 20000 the client allows
                ushort[] many = Enumerable.Range(0, 5000).Select(i => (ushort)(i * 7)).ToArray();
                xnet.WriteRegs_Remote(PlcId, XNetRegs.D, 1000, many);
                ushort[] manyBack = new ushort[5000];
                xnet.ReadRegs_Remote(PlcId, XNetRegs.D, 1000, manyBack);
                Assert.Equal(many, manyBack);
            }
            finally
            {
                xnet.CloseXNet();
            }
        }

        [Fact]
        public void WritesAndReadsConfigFiles()
        {
            XNet xnet = Open();
            try
            {
                xnet.FindDevice("auto", XNetDevice.PLC_XD);
                byte[] project = Encoding.UTF8.GetBytes("<Config>工程</Config>");
                // The length is the UTF-8 byte count, which exceeds the character count because of
                // the Chinese text.
                xnet.WriteConfig(2, 0, project, project.Length);
                xnet.WriteConfig(1, 2, new byte[] { 1, 2, 3 }, 3);
                xnet.WriteConfig_Remote(PlcId, 1, 3, new byte[] { 4 }, 1);
                // A read returns more bytes than were written, so only the written length is
                // compared.
                Assert.Equal(project, xnet.ReadConfig_Remote(PlcId, 2, 0).Take(project.Length));
                Assert.Equal(new byte[] { 1, 2, 3, 0 }, xnet.ReadConfig(1, 2).Take(4));
                // Config (1,3) is kept apart from (1,2), and the byte after it reads 0.
                Assert.Equal(new byte[] { 4, 0 }, xnet.ReadConfig(1, 3).Take(2));
                // Reading a config that was never written fails with this message.
                Assert.Equal("Read error:3", Assert.Throws<Exception>(() => xnet.ReadConfig(3, 0)).Message);
            }
            finally
            {
                xnet.CloseXNet();
            }
        }

        [Fact]
        public void WritesAndReadsStreamObjectsLargerThanAChunk()
        {
            XNet xnet = Open();
            try
            {
                xnet.FindDevice("auto", XNetDevice.PLC_XD);
                byte[] content = new byte[45000];
                // The fixed seed makes the content the same on every run.
                new Random(3).NextBytes(content);
                byte[] publicInfo = Enumerable.Range(0, 32).Select(i => (byte)i).ToArray();
                xnet.WriteStreamObject(1, 5, publicInfo, new byte[8], content, "");
                xnet.WriteStreamObject_Remote(PlcId, 1, 6, new byte[32], new byte[0], content.Take(20000).ToArray(), "");
                byte[] readInfo = new byte[32];
                Assert.Equal(content, xnet.ReadStreamObject_Remote(PlcId, 1, 5, ref readInfo));
                // The public info comes back through the ref argument.
                Assert.Equal(publicInfo, readInfo);
                Assert.Equal(content.Take(20000), xnet.ReadStreamObject(1, 6, ref readInfo));
                // Object 7 was never written.
                Assert.Equal("No this SO obj. errcode：4", Assert.Throws<Exception>(() => xnet.ReadStreamObject(1, 7, ref readInfo)).Message);
            }
            finally
            {
                xnet.CloseXNet();
            }
        }

        [Fact]
        public void ListsAdaptersAndScansThroughTheServer()
        {
            XNet xnet = Open();
            try
            {
                foreach (NetAdapterInfo adapter in xnet.GetAdapterMap().Values)
                {
                    Assert.Equal(System.Net.Sockets.AddressFamily.InterNetwork, IPAddress.Parse(adapter.Ip).AddressFamily);
                }
                byte[] scan = xnet.XmpScan("127.0.0.1", new byte[6]);
                Assert.Equal(1, scan[3]);
                // Device fields follow a 4-byte header: the id is 10 bytes at 0, the IP 4 at 10,
                // the name 64 at 14, then 2 bytes at 78 and one byte each at 80 and 81.
                Func<int, int, byte[]> field = (at, length) => scan.Skip(4 + at).Take(length).ToArray();
                DeviceInfo device = new DeviceInfo(field(0, 10), field(10, 4), field(14, 64), field(78, 2), field(80, 1), field(81, 1));
                // DeviceId splits the ABox id "0010020030a0b0004" into dashed groups.
                Assert.Equal("001-002-003-0a0b-0004 127.0.0.1 ABox 20 3",
                             string.Join(" ", device.DeviceId, device.DeviceIp, device.DeviceName, device.DeviceType, device.DeviceSerial));
            }
            finally
            {
                xnet.CloseXNet();
            }
        }
    }
}
