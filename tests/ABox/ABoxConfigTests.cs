using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ABox;
using IPBox;
using XNetClient;
using Xunit;
using static Tests.FormDriver;
using static Tests.ABoxSession;

namespace Tests
{
    [Collection("ABox")]
    public class ABoxConfigTests
    {
        [Fact]
        public void LinksByEthernetAndRemotelyAndShowsTheBoxModelAndVersions()
        {
            ABoxLinkForm link = Start();
            try
            {
                // An ID that no box answers to gives no form and a Find timeout message.
                Assert.Null(Link(false, "001-002-003-0a0b-0009"));
                Assert.Equal("Find timeout.", Messages[Messages.Count - 1]);
                // A wrong password gives no form, and the link form stays up.
                Assert.Null(Link(true, Id, "87654321"));
                Assert.Equal("Password error.", Messages[Messages.Count - 1]);
                Assert.True(link.Visible);

                ABoxConfigForm form = Link(false, "001-002-003-0a0b-0004");
                Assert.False(link.Visible);
                Assert.False(form.IsRomote);
                // The form must show Id, so the ID text linked with above and Id name the same
                // box.
                Assert.Equal(Id, form.labelID.Text);
                Assert.Equal("H2 / v1.0.25", Find<Label>(form, "labelABoxVersion").Text);
                Assert.Contains("Read success!", Messages);
                // With PartClose set, closing the form brings the link form back, as checked
                // below.
                form.PartClose = true;
                form.Close();
                // Lets the close be handled before the link form is checked.
                Pump(200);
                Assert.True(link.Visible);

                // an ABox-4G on firmware 1.0.23: the config comes as config file 6, through the remote link
                XNet box = Box();
                ushort[] sysPara = new ushort[110];
                box.ReadRegs(XNetRegs.XNET_Reg_SYSPara, 0, sysPara);
                // Register 10 set to 1 must give the ABox-4G title, and register 108 is the last
                // version part: 1.0.23.
                sysPara[10] = 1;
                sysPara[108] = 23;
                box.WriteRegs(XNetRegs.XNET_Reg_SYSPara, 0, sysPara);
                // The connection is closed before the form links to the box.
                box.CloseXNet();
                form = Link(true, Id, "12345678");
                Assert.True(form.IsRomote);
                Assert.Equal("ABox-4G", form.Text);
                Assert.Equal("H2 / v1.0.23", Find<Label>(form, "labelABoxVersion").Text);
                Assert.False(Find<RadioButton>(form, "Wireless_RBtn").Enabled);
                // The remote link must still read the config, here the default LAN address.
                Assert.Equal("192.168.8.1", Find<IPTextBox>(form, "LAN_IpTextBox").Text);
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void ReadsTheBoxConfigurationIntoThePages()
        {
            Start();
            try
            {
                // Path and value come in pairs. The dispatch IP is stored as a number: 167772161 =
                // 10 × 16777216 + 1, shown as 10.0.0.1.
                SetBoxConfig("ABoxInfo/WorkMode", "LLLSta", "ABoxInfo/Wireless/Mode", "STA", "ABoxInfo/InterfaceInfo/LAN/IP", "10.1.2.3",
                             "ABoxInfo/InterfaceInfo/WAN/IfDHCP", "Static", "ABoxInfo/InterfaceInfo/WAN/IP", "10.0.0.5",
                             "ABoxInfo/Wireless/STAInfo/ESSID", "plant", "ABoxInfo/Wireless/STAInfo/Encryption", "psk",
                             "ABoxInfo/FRP/Token", "tok", "RemoteCfg/DispatchServerIP", "167772161", "RemoteCfg/DispatchServerName", "dispatch.example",
                             "ABoxInfo/Serial/Com0/BaudRate", "115200", "ABoxInfo/Serial/Com1/CheckBit", "Odd", "ABoxInfo/VirtualSerial/ttyS1", "YES");
                ABoxConfigForm form = Link(false, Id);
                Assert.True(Find<RadioButton>(form, "Wireless_RBtn").Checked);
                Assert.Equal("STA", Find<Label>(form, "WirelessModeLabel_main").Text);
                Assert.Equal("10.1.2.3", Find<IPTextBox>(form, "LAN_IpTextBox").Text);
                Assert.Equal("10.0.0.5", Find<IPTextBox>(form, "WAN_IpTextBox").Text);
                // A Static WAN must leave the WAN IP box editable.
                Assert.True(Find<IPTextBox>(form, "WAN_IpTextBox").Enabled);
                Assert.Equal("plant", Find<TextBox>(form, "StaESSIDTextBox").Text);
                Assert.Equal("WPA-PSK", Find<ComboBox>(form, "StaEncryptionComboBox").Text);
                Assert.Equal("127.0.0.1", Find<TextBox>(form, "FrpServerAddrtextBox").Text);
                Assert.Equal("tok", Find<TextBox>(form, "FrpServerCMDTextBox").Text);
                Assert.Equal("10.0.0.1", Find<IPTextBox>(form, "dispatchIpTextBox").Text);
                Assert.Equal("dispatch.example", Find<TextBox>(form, "dphDNStextBox").Text);
                Assert.Equal("12345678", Find<TextBox>(form, "Sf1PasswordTextBox").Text);
                Assert.Equal("115200", Find<ComboBox>(form, "comboBoxCom0Baud").Text);
                Assert.Equal("Odd", Find<ComboBox>(form, "comboBoxCom1CheckBit").Text);
                Assert.True(Find<CheckBox>(form, "IfVirtualSerialPortCheckBox1").Checked);
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }
        [Fact]
        public void SetupGuideWritesTheSettingsAndRestartsTheBoxAnInvalidIpShowsTheCodesMessage()
        {
            ABoxLinkForm link = Start();
            try
            {
                ABoxConfigForm form = Link(false, Id);
                // 256 is no valid octet, so nothing is written and the form stays open with the
                // message checked below.
                Find<IPTextBox>(form, "LAN_IpTextBox").Text = "192.168.8.256";
                Click(form, "buttonEnableConfig_Click");
                Assert.Equal("Interface<LAN>：Ip should not be nul.", Messages.Last());
                Assert.True(form.Visible);

                Find<IPTextBox>(form, "LAN_IpTextBox").Text = "192.168.9.1";
                Find<RadioButton>(form, "Wireless_RBtn").Checked = true;
                Find<TextBox>(form, "StaESSIDTextBox").Text = "plant";
                Find<ComboBox>(form, "WAN_DHCPComboBox").Text = "Static";
                Find<IPTextBox>(form, "WAN_IpTextBox").Text = "10.0.0.5";
                Find<IPTextBox>(form, "WAN_MaskTextBox").Text = "255.0.0.0";
                Find<IPTextBox>(form, "WAN_GateTextBox").Text = "10.0.0.1";
                Find<TextBox>(form, "Sf1PasswordTextBox").Text = "abcdefgh";
                Click(form, "buttonEnableConfig_Click");
                // Lets the restart's messages and the return to the link form come through.
                Pump(300);
                Assert.Equal(new[] { "Success.", "Are you sure you have saved config info? " }, Messages.Skip(Messages.Count - 2));
                Assert.False(form.Visible);
                Assert.True(link.Visible);
                XmlDocument config = BoxConfig();
                Assert.Equal("LLLSta", Text(config, "ABoxInfo/WorkMode"));
                Assert.Equal("STA", Text(config, "ABoxInfo/Wireless/Mode"));
                Assert.Equal("plant", Text(config, "ABoxInfo/Wireless/STAInfo/ESSID"));
                Assert.Equal("192.168.9.1", Text(config, "ABoxInfo/InterfaceInfo/LAN/IP"));
                Assert.Equal("Static 10.0.0.5 255.0.0.0 10.0.0.1", string.Join(" ", new[] { "IfDHCP", "IP", "Mask", "Gate" }.Select(n => Text(config, "ABoxInfo/InterfaceInfo/WAN/" + n))));
                Assert.Equal("abcdefgh", Text(config, "RemoteCfg/Password"));
                // restarted: the new password is the one of the remote link
                Assert.NotNull(Link(true, Id, "abcdefgh"));
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void WritesTheSerialParametersOfBothPorts()
        {
            Start();
            try
            {
                ABoxConfigForm form = Link(false, Id);
                Find<ComboBox>(form, "comboBoxCom0Baud").Text = "38400";
                Find<ComboBox>(form, "comboBoxCom1DataBit").Text = "7";
                Find<ComboBox>(form, "comboBoxCom1CheckBit").Text = "Odd";
                Find<ComboBox>(form, "comboBoxCom1StopBit").Text = "2";
                Click(form, "buttonSerialInfoEnable_Click");
                Assert.Equal("Success.", Messages.Last());
                XmlDocument config = BoxConfig();
                // Only the Com0 baud rate was changed, so its other values stay 8, Even and 1;
                // Com1 keeps its 19200 baud.
                Assert.Equal("ttyS0 38400 8 Even 1", string.Join(" ", Serial(config, "Com0")));
                Assert.Equal("ttyS1 19200 7 Odd 2", string.Join(" ", Serial(config, "Com1")));
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }

        /// <summary>
        /// Values come back in this order: SerialNo, BaudRate, DataBit, CheckBit, StopBit.
        /// </summary>
        static string[] Serial(XmlDocument config, string port)
        {
            return new[] { "SerialNo", "BaudRate", "DataBit", "CheckBit", "StopBit" }.Select(n => Text(config, "ABoxInfo/Serial/" + port + "/" + n)).ToArray();
        }

        [Fact]
        public void ExportsTheConfigurationToAFileAndImportsItBack()
        {
            Start();
            try
            {
                ABoxConfigForm form = Link(false, Id);
                // The same file is chosen for the export and the import.
                FileToChoose = Path.Combine(CommonFolder, "box.acfg");
                Find<IPTextBox>(form, "LAN_IpTextBox").Text = "192.168.7.1";
                Find<ComboBox>(form, "comboBoxCom1Baud").Text = "57600";
                Click(form, "导出ToolStripMenuItem_Click");
                Assert.Equal("Success.", Messages.Last());
                XmlDocument file = new XmlDocument();
                file.Load(FileToChoose);
                Assert.Equal("192.168.7.1", Text(file, "ABoxInfo/InterfaceInfo/LAN/IP"));
                Assert.Equal("57600", Text(file, "ABoxInfo/Serial/Com1/BaudRate"));

                // The fields are changed after the export, so the import must visibly restore the
                // exported values.
                Find<IPTextBox>(form, "LAN_IpTextBox").Text = "10.10.10.10";
                Find<ComboBox>(form, "comboBoxCom1Baud").Text = "9600";
                Click(form, "导入ToolStripMenuItem_Click");
                Assert.Equal("Success.", Messages.Last());
                Assert.Equal("192.168.7.1", Find<IPTextBox>(form, "LAN_IpTextBox").Text);
                Assert.Equal("57600", Find<ComboBox>(form, "comboBoxCom1Baud").Text);
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void FactoryResetRestoresTheBoxAndHelpAndAboutShowTheirTexts()
        {
            ABoxLinkForm link = Start();
            try
            {
                SetBoxConfig("ABoxInfo/InterfaceInfo/LAN/IP", "10.9.9.9");
                ABoxConfigForm form = Link(false, Id);
                Click(form, "ABoxInitButton_Click");
                Pump(300);
                Assert.Equal(new[] { "Success.", "Are you sure you have saved config info? " }, Messages.Skip(Messages.Count - 2));
                Assert.True(link.Visible);
                Assert.Equal("192.168.8.1", Text(BoxConfig(), "ABoxInfo/InterfaceInfo/LAN/IP"));

                // The reset closes the form, so the box is linked again for the help and about
                // texts.
                form = Link(false, Id);
                Click(form, "帮助ToolStripMenuItem_Click");
                Assert.StartsWith("Directions", Messages.Last());
                Click(form, "关于AToolStripMenuItem_Click");
                Assert.StartsWith("ABox supports the following functions", Messages.Last());
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }
    }
}
