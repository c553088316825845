// Stand-in for the ABox gateway behind the X-Net server (a device kind, see XNetServer.cs), as the ABox module
// (007_ABox) reaches it:
// - system parameters: 110 registers of type XNET_Reg_SYSPara (0xf1): [10] model code (0 ABox, 1 ABox-4G,
//   2 ABox-Wifi), [105] hardware version, [106..108] software version (1.0.25 here; written registers are kept,
//   so a client may set another version);
// - its configuration, an XML document with the root Config: read and written as config file type 6 (firmware
//   1.0.23) and as stream object class 1 number 1 (later firmware), both the same document;
// - commands, written as config file type 6 too: <ABoxCmd>ConfigEnable</ABoxCmd> (restart: the written
//   configuration takes effect, its RemoteCfg/Password becomes the password of the remote link),
//   DataMonitorEnable (the data-monitoring commands take effect), ABoxInitial (factory reset: the configuration
//   and password of the start), VirtualSerialEnable, VPNEnable.
using System;
using System.Text;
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
            switch (command)
            {
                case "ConfigEnable":
                    Password = config.SelectSingleNode("Config/RemoteCfg/Password").InnerText;
                    return 0;
                case "DataMonitorEnable":
                    Console.WriteLine("ABox " + Id + ": monitoring " + config.SelectSingleNode("Config/ABoxInfo/DataMonitor/CommandNum").InnerText + " commands");
                    return 0;
                case "ABoxInitial":
                    FactoryReset();
                    return 0;
                case "VirtualSerialEnable":
                case "VPNEnable":
                    return 0;
                default:
                    return 1;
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
