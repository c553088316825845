using System.IO;
using System.Windows.Forms;
using System.Xml;
using ABox;
using IPBox;
using XNetClient;
using Xunit;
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
                Assert.Null(Link(false, "001-002-003-0a0b-0009"));
                Assert.Equal("Find timeout.", Messages[Messages.Count - 1]);
                Assert.Null(Link(true, Id, "87654321"));
                Assert.Equal("Password error.", Messages[Messages.Count - 1]);
                Assert.True(link.Visible);

                ABoxConfigForm form = Link(false, "001-002-003-0a0b-0004");
                Assert.False(link.Visible);
                Assert.False(form.IsRomote);
                Assert.Equal(Id, form.labelID.Text);
                Assert.Equal("H2 / v1.0.25", Find<Label>(form, "labelABoxVersion").Text);
                Assert.Contains("Read success!", Messages);
                form.PartClose = true;
                form.Close();
                Pump(200);
                Assert.True(link.Visible);

                // an ABox-4G on firmware 1.0.23: the config comes as config file 6, through the remote link
                XNet box = Box();
                ushort[] sysPara = new ushort[110];
                box.ReadRegs(XNetRegs.XNET_Reg_SYSPara, 0, sysPara);
                sysPara[10] = 1;
                sysPara[108] = 23;
                box.WriteRegs(XNetRegs.XNET_Reg_SYSPara, 0, sysPara);
                box.CloseXNet();
                form = Link(true, Id, "12345678");
                Assert.True(form.IsRomote);
                Assert.Equal("ABox-4G", form.Text);
                Assert.Equal("H2 / v1.0.23", Find<Label>(form, "labelABoxVersion").Text);
                Assert.False(Find<RadioButton>(form, "Wireless_RBtn").Enabled);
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
    }
}
