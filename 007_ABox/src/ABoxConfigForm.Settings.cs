/*
 * Moves ABox settings between an XmlDocument and the form's controls, and sends that document to
 * and from the device over XNet. Each settings area has a pair of methods: one copies nodes at
 * fixed paths under Config/ABoxInfo or Config/RemoteCfg into controls, and the other writes
 * control values back into the same nodes. ReadConfig and the import handler replace the shared
 * XmlConfig field, then run the ToControl methods in a fixed order. Export copies XmlConfig and
 * runs the ToXML methods on the copy. WriteConfig chooses the transfer call and the root element
 * name from the firmware tag and the device model.
 */
using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.IO.Ports;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using XNetClient;
using MultiLanguage; 
using XNetABox.Instance.UI.ABox;
 
namespace ABox
{
    public partial class ABoxConfigForm : Form
    {
        /// <summary>
        /// Both ports get their SerialNo set to the fixed names "ttyS0" and "ttyS1", not to
        /// anything from the UI. The combo box texts are stored exactly as shown, with no checking.
        /// Every node is cast and dereferenced directly, so a missing node raises
        /// NullReferenceException, which the export handler catches and reports.
        /// </summary>
        private void SerialToXML(ref XmlDocument _xmlConfig)
        {
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/SerialNo")).InnerText = "ttyS0";
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/BaudRate")).InnerText = comboBoxCom0Baud.Text;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/DataBit")).InnerText = comboBoxCom0DataBit.Text;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/CheckBit")).InnerText = comboBoxCom0CheckBit.Text;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/StopBit")).InnerText = comboBoxCom0StopBit.Text;

            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/SerialNo")).InnerText = "ttyS1";
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/BaudRate")).InnerText = comboBoxCom1Baud.Text;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/DataBit")).InnerText = comboBoxCom1DataBit.Text;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/CheckBit")).InnerText = comboBoxCom1CheckBit.Text;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/StopBit")).InnerText = comboBoxCom1StopBit.Text;

        }

        /// <summary>
        /// Only the four line settings are read for each port; SerialNo is not read back. Values go
        /// into the combo boxes as raw text.
        /// </summary>
        private void SerialToControl(XmlDocument _xmlConfig)
        {
            comboBoxCom0Baud.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/BaudRate")).InnerText;
            comboBoxCom0DataBit.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/DataBit")).InnerText;
            comboBoxCom0CheckBit.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/CheckBit")).InnerText;
            comboBoxCom0StopBit.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/StopBit")).InnerText;

            comboBoxCom1Baud.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/BaudRate")).InnerText;
            comboBoxCom1DataBit.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/DataBit")).InnerText;
            comboBoxCom1CheckBit.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/CheckBit")).InnerText;
            comboBoxCom1StopBit.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/StopBit")).InnerText;
        }

        /// <summary>
        /// DevicePassword comes from the same text box that XNetToXML checks and writes into
        /// Config/RemoteCfg/Password, so both nodes receive the same text.
        /// </summary>
        private void FRPToXML(ref XmlDocument _xmlConfig)
        {
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/ServerAddr")).InnerText = FrpServerAddrtextBox.Text;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/Token")).InnerText = FrpServerCMDTextBox.Text;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/DevicePassword")).InnerText = Sf1PasswordTextBox.Text;
        }

        /// <summary>
        /// The first two nodes fill text boxes. The third statement changes no control: inside the
        /// document it copies Config/RemoteCfg/Password into FRP/DevicePassword. The password text
        /// box itself is filled later, by XNetToControl.
        /// </summary>
        private void FRPToControl(XmlDocument _xmlConfig)
        {
            FrpServerAddrtextBox.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/ServerAddr")).InnerText;
            FrpServerCMDTextBox.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/Token")).InnerText;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/DevicePassword")).InnerText = ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/Password")).InnerText;
        }

        /// <summary>
        /// Each checkbox is stored as the literal text "YES" or "NO", which VirtualSerialToControl
        /// compares against.
        /// </summary>
        private void VirtualSerialToXML(ref XmlDocument _xmlConfig)
        {
            if (IfVirtualSerialPortCheckBox0.Checked)
            {
                ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VirtualSerial/ttyS0")).InnerText = "YES";
            }
            else
            {
                ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VirtualSerial/ttyS0")).InnerText = "NO";
            }

            if (IfVirtualSerialPortCheckBox1.Checked)
            {
                ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VirtualSerial/ttyS1")).InnerText = "YES";
            }
            else
            {
                ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VirtualSerial/ttyS1")).InnerText = "NO";
            }
        }

        /// <summary>
        /// On ABox_4G and ABox_Wifi the ttyS0 node is never read, so that checkbox keeps whatever
        /// state it already had. ttyS1 is read for every model.
        /// </summary>
        private void VirtualSerialToControl(XmlDocument _xmlConfig)
        {
            switch (VersionController.GetABoxModel())
            {
                case ABoxModels.ABox_4G:
                case ABoxModels.ABox_Wifi:
                    break;
                default:
                    // The comparison is exact and case-sensitive. Any text other than "YES", for
                    // example "yes" or an empty node, leaves the box unchecked.
                    if (((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VirtualSerial/ttyS0")).InnerText == "YES")
                    {
                        IfVirtualSerialPortCheckBox0.Checked = true;
                    }
                    else
                    {
                        IfVirtualSerialPortCheckBox0.Checked = false;
                    }
                    break;
            }
            
            if (((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VirtualSerial/ttyS1")).InnerText == "YES")
            {
                IfVirtualSerialPortCheckBox1.Checked = true;
            }
            else
            {
                IfVirtualSerialPortCheckBox1.Checked = false;
            }
        }

        /// <summary>
        /// Enable is always written as "TRUE". The command list is then produced by
        /// DataMonitor.GetCmdList, which receives the document by ref.
        /// </summary>
        private void DataMonitorToXML(ref XmlDocument _xmlConfig)
        {
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/DataMonitor/Enable")).InnerText = "TRUE";
            DataMonitor.GetCmdList(ref _xmlConfig);
        }
        /// <summary>
        /// ReadConfig and the import handler call DataMonitor.Release before loading a new
        /// document, and they call this method last.
        /// </summary>
        private void DataMonitorToControl(XmlDocument _xmlConfig)
        {
            // The CommandList element is handed over together with the tree view and its context
            // menu. AddCmdList decides how the tree is filled from it.
            XmlElement DataMonitorCmdList = (XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/DataMonitor/CommandList");
            DataMonitor.AddCmdList(DataMonitorCmdList, this.treeViewDataMonitoring, cMSpDataMonitorDevice);
        }

        /// <summary>
        /// Enable is always written as "FALSE", whatever the form shows. Addresses are stored in
        /// the string form that OutPutStrIPorMask returns.
        /// </summary>
        private void VPNToXML(ref XmlDocument _xmlConfig)
        {
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/Enable")).InnerText = "FALSE";
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/VPNGate")).InnerText = VPNGateIpTextBox.OutPutStrIPorMask();
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/VPNMask")).InnerText = VPNMaskIpTextBox.OutPutStrIPorMask();
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/StartIp")).InnerText = StartIpTextBox.OutPutStrIPorMask();
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/EndIp")).InnerText = EndIpTextBox.OutPutStrIPorMask();
        }
        /// <summary>
        /// This is the reverse of VPNToXML. The Enable node is not read.
        /// </summary>
        private void VPNToControl(XmlDocument _xmlConfig)
        {
            VPNGateIpTextBox.InPutStrIPorMask(((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/VPNGate")).InnerText);
            VPNMaskIpTextBox.InPutStrIPorMask(((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/VPNMask")).InnerText);
            StartIpTextBox.InPutStrIPorMask(((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/StartIp")).InnerText);
            EndIpTextBox.InPutStrIPorMask(((XmlElement)_xmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/EndIp")).InnerText);
        }

        /// <summary>
        /// The nodes are written in this order, so if the password check fails the earlier nodes
        /// have already been changed. In export this is harmless, because the copy is not saved
        /// once the exception reaches the handler's catch.
        /// </summary>
        private void XNetToXML(ref XmlDocument _xmlConfig)
        {
            //COM选择
            byte ifRemote = 0x08;
            // COM_No is stored as a decimal number. The base value 0x08 gives "8"; with the remote
            // box checked, bit 0x80 is added, giving 0x88, which is written as "136".
            if (IfRemoteCheckBox.Checked)
                ifRemote |= 0x80;
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/COM_No")).InnerText = ifRemote.ToString();
            //DNS服务器IP地址
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/DispatchServerIP")).InnerText = Convert.ToString(dispatchIpTextBox.OutPutUInt32IPorMask());

            // An empty server name is stored as "0". XNetToControl turns "0" back into an empty
            // text box.
            if (dphDNStextBox.Text.Length == 0)
                ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/DispatchServerName")).InnerText = "0";
            else
                ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/DispatchServerName")).InnerText = dphDNStextBox.Text;
            //用户密码
            if (!(Sf1PasswordTextBox.Text.Length == 8))
                throw new Exception(Language.GetString("设备密码必须为8个字符", "ABox password should be 8 chars"));
            if (Sf1PasswordTextBox.Text.Length == 0)
                ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/Password")).InnerText = "0";
            else
                ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/Password")).InnerText = Sf1PasswordTextBox.Text;
            //DNS服务器认证级别
            ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/SecurityLevel")).InnerText = "1";
            //取消ID验证
            foreach (XmlElement x in ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/AvailableUserName")).ChildNodes)
            {
                // Every child of AvailableUserName is set to "0", whatever its previous value or
                // however many children there are.
                x.InnerText = "0";
            }

        }
        /// <summary>
        /// This must run after FRPToControl if FRP/DevicePassword is to match the file:
        /// FRPToControl copies the stored password inside the document, and this method fills the
        /// text box from the same node.
        /// </summary>
        private void XNetToControl(XmlDocument _xmlConfig)
        {
            // The IP is stored as a decimal UInt32 string. Non-numeric text makes Convert.ToUInt32
            // throw FormatException, and a value above UInt32.MaxValue throws OverflowException.
            dispatchIpTextBox.InPutUInt32IPorMask(Convert.ToUInt32(((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/DispatchServerIP")).InnerText));

            // The "0" placeholder written by XNetToXML means no name, so it is shown as an empty
            // box.
            if (((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/DispatchServerName")).InnerText != "0")
                dphDNStextBox.Text = ((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/DispatchServerName")).InnerText;
            else
                dphDNStextBox.Text = "";

            // Only level "1" is accepted, and it is the only level XNetToXML writes. Any value not
            // listed here, such as "0", matches no case and leaves the password box unchanged.
            switch (((XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/SecurityLevel")).InnerText)
            {
                case "1":
                    XmlElement xml_Password = (XmlElement)_xmlConfig.SelectSingleNode("Config/RemoteCfg/Password");
                    // A stored "0" means no password and becomes an empty box. Any other text, for
                    // example "12345678", is shown as it is.
                    if (xml_Password.InnerText != "0")
                    {
                        Sf1PasswordTextBox.Text = xml_Password.InnerText;
                    }
                    else
                    {
                        Sf1PasswordTextBox.Text = "";
                    }
                    break;
                // Levels 2 and 3 throw. In ReadConfig and import this aborts the load, and the
                // message box shows the text.
                case "2":
                    throw new Exception("Config file error: \"SafeMode2\" ");
                case "3":
                    throw new Exception("Config file error: \"SafeMode3\" ");
            }
        }


        /// <summary>
        /// 通过XNet读取ABox配置文件
        /// 更新控件显示、
        /// </summary>
        private void ReadConfig()
        {
            // Every failure is caught here and shown with its message, and the method returns
            // before the success popup. Controls filled before the failing step keep their new
            // values.
            try
            {
                // Release runs before any device access, so it happens even when the read then
                // fails.
                DataMonitor.Release();
                byte[] _tmpbyte;
                // The firmware tag decides which transfer protocol is used. Only Tag1_0_23 uses
                // the older ReadConfig calls; every other tag goes to the stream-object read.
                switch (VersionController.GetFirmwareTag())
                {
                    case FirmwareTags.Tag1_0_23:
                        //获取配置文件
                        if (IsRomote)
                        {
                            // IsRomote decides whether the config is read through the remote call
                            // for DeviceID or through the local one. Both use the same arguments,
                            // 6 and 0.
                            _tmpbyte = ABox.Instance.XNet_Comm.ReadConfig_Remote(DeviceID, 6, 0);
                        }
                        else
                        {
                            _tmpbyte = ABox.Instance.XNet_Comm.ReadConfig(6, 0);
                        }
                        // XmlConfig is replaced before parsing. If LoadXml throws, the field is
                        // left holding an empty document.
                        XmlConfig = new XmlDocument();
                        // Trailing NUL characters are trimmed off the decoded buffer. XML does not
                        // allow NUL, so LoadXml would reject the text if they stayed after the
                        // root element.
                        string _defaultconfig = System.Text.Encoding.UTF8.GetString(_tmpbyte).TrimEnd((char)0x00);
                        XmlConfig.LoadXml(_defaultconfig);

                        WorkModeToControl(XmlConfig);
                        InterfaceInfoToControl(XmlConfig);
                        // On ABox_4G, any exception from WirelessToControl is swallowed so the
                        // remaining sections still load. On other models it propagates to the
                        // outer catch.
                        if(VersionController.GetABoxModel()==ABoxModels.ABox_4G)
                        {
                            try
                            {
                                WirelessToControl(XmlConfig);
                            }
                            catch
                            {
                                ;
                            }
                        }
                        else
                            WirelessToControl(XmlConfig);

                        SerialToControl(XmlConfig);
                        FRPToControl(XmlConfig);
                        VirtualSerialToControl(XmlConfig);
                        VPNToControl(XmlConfig);
                        XNetToControl(XmlConfig);
                        
                        DataMonitorToControl(XmlConfig);
                        break;
                    // Tag1_0_24 has no code of its own and falls through to default.
                    case FirmwareTags.Tag1_0_24:

                    default:
                        //获取配置文件
                        byte[] _tmpbyte1;
                        // This 32-byte buffer is passed by ref to the read call.
                        byte[] stateBuff = new byte[32];
                        // The configuration is read as stream object 1, 1 through the remote call
                        // for DeviceID.
                        _tmpbyte1 = ABox.Instance.XNet_Comm.ReadStreamObject_Remote(DeviceID, 1, 1, ref stateBuff);
                        XmlConfig = new XmlDocument();
                        string _defaultconfig1 = System.Text.Encoding.UTF8.GetString(_tmpbyte1).TrimEnd((char)0x00);
                        //ABox当前模式
                        switch (VersionController.GetABoxModel())
                        {
                            case ABoxModels.ABox_4G:
                                _defaultconfig1=_defaultconfig1.Replace("Config_4g>","Config>");
                                break;
                            case ABoxModels.ABox_Wifi:
                                _defaultconfig1 = _defaultconfig1.Replace("Config_w>", "Config>");
                                break;
                        }
                        XmlConfig.LoadXml(_defaultconfig1);

                        WorkModeToControl(XmlConfig);
                        InterfaceInfoToControl(XmlConfig);
                        // In this branch WirelessToControl is not guarded, so its failure aborts
                        // the rest of the load on every model.
                        WirelessToControl(XmlConfig);
                        SerialToControl(XmlConfig);
                        FRPToControl(XmlConfig);
                        VirtualSerialToControl(XmlConfig);
                        VPNToControl(XmlConfig);
                        XNetToControl(XmlConfig);

                        DataMonitorToControl(XmlConfig);
                        break;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return;
            }
            // This is reached only when no exception was caught above.
            new MessageBox_Delay().Show(Language.GetString("读取成功！", "Read success!"), 500);
        }
        
        
        /// <summary>
        /// 按指定格式将配置文件写到ABox里去
        /// </summary>
        public void WriteConfig(XmlDocument _xmlConfig)
        {
            // Exceptions are not handled here except around the remote write on Tag1_0_23, so they
            // reach the caller.
            byte[] _tmpbyte;
            switch (VersionController.GetFirmwareTag())
            {
                case FirmwareTags.Tag1_0_23:
                    // The document is sent as it is, with its "Config" root and no renaming.
                    _tmpbyte = System.Text.Encoding.UTF8.GetBytes(_xmlConfig.InnerXml);
                    if (IsRomote)
                    {
                        try
                        {
                            // If this first remote write fails, its exception is dropped and one
                            // reconnect is attempted.
                            ABox.Instance.XNet_Comm.WriteConfig_Remote(DeviceID, 6, 0, _tmpbyte, _tmpbyte.Length);
                        }
                        catch
                        {
                            //重连一次
                            try
                            {
                                // The new XNet object is created before the old one is closed, and
                                // only then placed into ABox.Instance.XNet_Comm. The link, port
                                // 240 and device lookup must all succeed before the write is
                                // repeated.
                                XNet _new = new XNet();
                                ABox.Instance.XNet_Comm.CloseXNet();
                                ABox.Instance.XNet_Comm = _new;
                                ABox.Instance.XNet_Comm.ButldRemoteLink(DeviceID, DevicePassword);
                                ABox.Instance.XNet_Comm.SetComPort((byte)240);
                                ABox.Instance.XNet_Comm.FindDevice((byte)240, DeviceID);
                                ABox.Instance.XNet_Comm.WriteConfig_Remote(DeviceID, 6, 0, _tmpbyte, _tmpbyte.Length);
                            }
                            catch (Exception e)
                            {
                                // A failure during the retry is wrapped in a localized "Commu
                                // Error" exception that carries the inner message. The first
                                // failure's message is not included.
                                throw new Exception(Language.GetString("通信失败 \r\n", "Commu Error\r\n") + e.Message);
                            }
                        }
                    }
                    else
                    {
                        // The local write has no retry, so any exception goes straight to the
                        // caller.
                        ABox.Instance.XNet_Comm.WriteConfig(6, 0, _tmpbyte, _tmpbyte.Length);
                    }
                    break;
                case FirmwareTags.Tag1_0_24:

                default:
                    //ABox当前模式
                    switch (VersionController.GetABoxModel())
                    {
                        case ABoxModels.ABox_4G:
                            // The rename is plain text and changes every "Config>", closing tags
                            // included. For example, "<Config><ABoxInfo/></Config>" becomes
                            // "<Config_4g><ABoxInfo/></Config_4g>". Any nested element whose name
                            // ends in Config would be renamed too.
                            string _config_4g = _xmlConfig.InnerXml.Replace("Config>", "Config_4g>");
                            _tmpbyte = System.Text.Encoding.UTF8.GetBytes(_config_4g);
                            break;
                        case ABoxModels.ABox_Wifi:
                            string _config_w = _xmlConfig.InnerXml.Replace("Config>", "Config_w>");
                            _tmpbyte = System.Text.Encoding.UTF8.GetBytes(_config_w);
                            break;

                        default:
                            // Models other than 4G and Wifi keep the "Config" root.
                            _tmpbyte = System.Text.Encoding.UTF8.GetBytes(_xmlConfig.InnerXml);
                            break;
                    }
                    // These output buffers, 32 bytes and 1 byte, are passed to the stream write
                    // call.
                    byte[] _out = new byte[32];
                    byte[] _bufferLen = new byte[1];
                    // Stream object 1, 1 is the same object that ReadConfig reads. This branch has
                    // no reconnect or retry.
                    if (IsRomote)
                    {
                        ABox.Instance.XNet_Comm.WriteStreamObject_Remote(DeviceID, 1, 1, _out, _bufferLen, _tmpbyte, null);
                    }
                    else
                    {
                        ABox.Instance.XNet_Comm.WriteStreamObject(1, 1, _out, _bufferLen, _tmpbyte, null);
                    }
                    break;
            }

        }

        /// <summary>
        /// The data monitor document is sent as stream object 1, 2 through the remote call for
        /// DeviceID. It is encoded as UTF-8 and its root is not renamed.
        /// </summary>
        public void WriteDataMonitor(XmlDocument _dataMonitor)
        {
            byte[] _tmpbyte;
            byte[] _out = new byte[32];
            byte[] _bufferLen = new byte[1];                                   
            _tmpbyte = System.Text.Encoding.UTF8.GetBytes(_dataMonitor.InnerXml);
            ABox.Instance.XNet_Comm.WriteStreamObject_Remote(DeviceID, 1, 2, _out, _bufferLen, _tmpbyte, null);
        }

        /// <summary>
        /// The panel name is built from the part after the first '_' in the node name, so "xxx_VPN"
        /// becomes "Panel_VPN". A node name with no '_' makes [1] throw IndexOutOfRangeException.
        /// </summary>
        private void MenuTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            string _panelName = "Panel_" + e.Node.Name.Split('_')[1];
            switch (_panelName)
            {
                // The guide node opens the WorkMode panel and shows the six wizard buttons. Every
                // other node hides them, so they appear only while the guide is in use.
                case "Panel_ConfigGuide":
                    _panelName = "Panel_WorkMode";

                    buttonToWAN.Visible = true;
                    buttonToLAN.Visible = true;
                    buttonToEnable.Visible = true;
                    buttonBackToWAN.Visible = true;
                    buttonBackToLAN.Visible = true;
                    buttonBackToWorkMode.Visible = true;
                    break;
                default:
                    buttonToWAN.Visible = false;
                    buttonToLAN.Visible = false;
                    buttonToEnable.Visible = false;
                    buttonBackToWAN.Visible = false;
                    buttonBackToLAN.Visible = false;
                    buttonBackToWorkMode.Visible = false;
                    break;
            }

            panelControl.ShowPanel(_panelName);
        }

        /// <summary>
        /// Each wizard button only switches panels by the target panel's Name. The forward buttons
        /// go to WAN, LAN and EnableConfig, and the back buttons go to WorkMode, WAN and LAN.
        /// </summary>
        private void buttonToLAN_Click(object sender, EventArgs e)
        {
            panelControl.ShowPanel(Panel_LAN.Name);
        }

        private void buttonToWAN_Click(object sender, EventArgs e)
        {
            panelControl.ShowPanel(Panel_WAN.Name);
        }

        private void buttonToEnable_Click(object sender, EventArgs e)
        {
            panelControl.ShowPanel(Panel_EnableConfig.Name);
        }

        private void buttonBackToWorkMode_Click(object sender, EventArgs e)
        {
            panelControl.ShowPanel(Panel_WorkMode.Name);
        }

        private void buttonBackToWAN_Click(object sender, EventArgs e)
        {
            panelControl.ShowPanel(Panel_WAN.Name);
        }

        private void buttonBackToLAN_Click(object sender, EventArgs e)
        {
            panelControl.ShowPanel(Panel_LAN.Name);
        }

        /// <summary>
        /// Cancel in the confirmation dialog keeps the form open. OK either hides the form, when a
        /// USB VPN or USB LAN session is active, or lets it close after cleanup.
        /// </summary>
        private void ABoxConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            DialogResult _result = MessageBox.Show(Language.GetString("关闭前请注意保存配置信息！\r\n确定要关闭？", "Are you sure you have saved config info? "), "提示",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (_result == DialogResult.OK)
            {                
                // While a USB session is active the close is cancelled. The form is hidden through
                // ABox.Instance.ABoxConfigFormInstance and left reachable from the tray icon.
                if (isUSBVPN || isUSBLAN)
                {
                    notifyIconMainForm.Visible = true;
                    ABox.Instance.ABoxConfigFormInstance.Hide();
                    // Menu items are looked up by key. A renamed item makes the indexer return
                    // null, and the next line then throws.
                    contextMenuStripIcon.Items["退出VPNToolStripMenuItem"].Enabled = false;
                    contextMenuStripIcon.Items["退出虚拟串口ToolStripMenuItem"].Enabled = false;
                    contextMenuStripIcon.Items["打开USB透传ToolStripMenuItem"].Enabled = true;
                    e.Cancel = true;
                }
                else
                {
                    // FRP is closed and its config file deleted only on a real close, never in the
                    // USB-session branch.
                    Frp.FrpClose();//断FRP
                    //frp配置文件删除
                    ABox.Instance.FrpServer.DeleteConfigFile();

                    // PartClose decides where control returns. If it is set, the link form is
                    // shown again with LinkSuccess reset; otherwise the main form is shown.
                    if (PartClose)
                    {
                        ABox.Instance.ABoxLinkFormInstance.LinkSuccess = false;
                        ABox.Instance.ABoxLinkFormInstance.Show();
                        ABox.Instance.ABoxLinkFormInstance.Enabled = true;
                    }
                    else
                    {
                        ABox.Instance.MainFormInstance.Show();
                    }

                    // ABoxUsing is cleared and saved only on a real close.
                    ABoxSettings.Default.ABoxUsing = false;
                    ABoxSettings.Default.Save();
                }
                return;
            }
            else
                e.Cancel = true;

        }

        private void 退出XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing goes through ABoxConfigForm_FormClosing, so the save reminder and the
            // USB-session check also apply here.
            this.Close();
        }

        private void 帮助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both the Chinese and the English help texts are built, and Language.GetString
            // receives both.
            string s;
            s = "使用说明：\r\n "; s += "一、进入配置界面时会自动读取一次ABox的参数。\r\n";
            s += " 二、选择设置向导，可配置ABox的基本联网参数，根据向导，重启ABox生效。\r\n ";
            s += "三、用户配置里面可以配置连接密码等参数，需要去系统工具里重启ABox生效。\r\n ";
            s += "四、用户功能里的功能和功能参数都是直接运行生效的。主要有VPN、虚拟串口、数据监控三种功能。\r\n ";
            s += "五、系统工具可以初始化、升级、重启ABox\r\n";

            string s1;
            s1 = "Directions：\r\n "; s1 += "1、ABox parameters are read during loading the ABox config page .\r\n";
            s1 += " 2、Use the guide option，you can config ABox base parameters( how to link to the internet,wifi info and 4g infp ).Restart ABox to enable it.\r\n ";
            s1 += "3、To enable the user parameters also need to restart ABox.\r\n ";
            s1 += "4、The User functions no need to restart ABox。We have the following functions:Virtual serial port,VPN and Data monitor.\r\n ";
            s1 += "5、System tools can make the ABox Init,Update and Restart.\r\n";

            MessageBox.Show(Language.GetString(s, s1));
        }

        private void 关于AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Language.GetString receives the Chinese and English texts for the body and for the
            // caption.
            string s;
            s = "ABox支持以下功能：\n1.具有虚拟串口功能。\n2.具有VPN功能。\n3.支持多种不同厂商协议的设备数据监控。\n4.提供记录历史数据功能，并实现了历史数据的热上传。\n";
            string str1;
            str1 = "ABox supports the following functions：\n1.Virtual serial port.\n2.VPN.\n3.Support a variety of different vendors agreement equipment monitoring data.\n4.Provide function of recording historical data, and implements the hot upload historical data.\n";
            MessageBox.Show(Language.GetString(s, str1), Language.GetString("示例ABox\n", "PELTARO ABox\n"));
        }

        /// <summary>
        /// Unlike ReadConfig, this path does no root renaming and does not guard WirelessToControl
        /// on 4G. The file therefore has to carry a "Config" root, as export writes it.
        /// </summary>
        private void 导入ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //选择配置文件
            try
            {
                System.Windows.Forms.OpenFileDialog sdFlag = new OpenFileDialog();
                sdFlag.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                sdFlag.Filter = "ConfigFile|*.acfg";
                sdFlag.FilterIndex = 1;
                sdFlag.RestoreDirectory = true;

                // Cancelling returns without any message. The success message is shown only after
                // a load that did not throw.
                if (sdFlag.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // XmlConfig is replaced before Load. A parse failure therefore leaves it as an
                    // empty document, and the error is reported by the catch.
                    DataMonitor.Release();
                    //配置文件导入
                    XmlConfig = new XmlDocument();
                    XmlConfig.Load(sdFlag.FileName);

                    WorkModeToControl(XmlConfig);
                    InterfaceInfoToControl(XmlConfig);
                    WirelessToControl(XmlConfig);
                    SerialToControl(XmlConfig);
                    FRPToControl(XmlConfig);
                    VirtualSerialToControl(XmlConfig);
                    VPNToControl(XmlConfig);
                    XNetToControl(XmlConfig);

                    DataMonitorToControl(XmlConfig);
                }
                else return;

            }
            catch (Exception ex)
            {
                MessageBox.Show(Language.GetString("异常。", "Abnormal.") + "\r\n" + ex.Message);
                return;
            }
            MessageBox.Show(Language.GetString("成功。", "Success."));
        }

        /// <summary>
        /// Export writes only to the chosen file; nothing is sent to the device here.
        /// </summary>
        private void 导出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string _filepath;
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.Filter = "ConfigFile|*.acfg";
                if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _filepath = fileDialog.FileName;
                }
                else
                {
                    // Cancelling the dialog returns before any work, and no message is shown.
                    return;
                }
                // The copy isolates the writes, so the ToXML methods never change XmlConfig
                // itself. They only fill nodes that already exist, so export depends on a document
                // loaded earlier by a read or an import.
                XmlDocument _xmlconfig = new XmlDocument();
                _xmlconfig.LoadXml(XmlConfig.InnerXml);

                WorkModeToXML(ref _xmlconfig);
                InterfaceInfoToXML(ref _xmlconfig);
                WirelessToXML(ref _xmlconfig);
                SerialToXML(ref _xmlconfig);
                FRPToXML(ref _xmlconfig);
                VirtualSerialToXML(ref _xmlconfig);
                DataMonitorToXML(ref _xmlconfig);
                VPNToXML(ref _xmlconfig);
                // XNetToXML runs last. Its password-length exception skips Save, so no partial
                // file is written.
                XNetToXML(ref _xmlconfig);
                _xmlconfig.Save(_filepath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Language.GetString("异常。", "Abnormal.") + "\r\n" + ex.Message);
                return;
            }
            MessageBox.Show(Language.GetString("成功。", "Success."));
        }

        private void RJ45WAN_RBtn_CheckedChanged(object sender, EventArgs e)
        {
            // The handler fires both when the button is checked and when it is unchecked. This
            // test makes only the newly checked button apply its layout.
            if (WANRJ45_RBtn.Checked)
            {
                //修改连接方式示意图
                panelLinkMode.BackgroundImage = Resources.ResourceFile.以太网连互联网;
                //使能和去使能
                StaModeGroupBox.Enabled = false;
                // Ethernet WAN enables the WAN, LAN and AP groups and disables the station group,
                // and the label records "AP".
                WANGroupBox.Enabled = true;
                LANGroupBox.Enabled = true;
                groupBox_AP.Enabled = true;
                WANGroupBox.Enabled = true;
                //保存当前设置
                WirelessModeLabel_main.Text = "AP";

                // The 4G model then disables the AP and station groups again. The other models
                // keep the settings above.
                switch (VersionController.GetABoxModel())
                {
                    case ABoxModels.ABox_4G:
                        groupBox_AP.Enabled = false;
                        StaModeGroupBox.Enabled = false;
                        break;
                    case ABoxModels.ABox:
                        break;
                    case ABoxModels.ABox_Wifi:
                        break;
                }
            }
        }

        private void Wireless_RBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Wi-Fi WAN enables the station group and disables AP, and the label records "STA".
            if (Wireless_RBtn.Checked)
            {
                //修改连接方式示意图
                panelLinkMode.BackgroundImage = Resources.ResourceFile.wifi连互联网;
                //使能和去使能
                StaModeGroupBox.Enabled = true;
                LANGroupBox.Enabled = true;
                groupBox_AP.Enabled = false;
                WANGroupBox.Enabled = true;
                //保存当前设置
                WirelessModeLabel_main.Text = "STA";

                // On 4G both wireless groups end up disabled even in this mode.
                switch (VersionController.GetABoxModel())
                {
                    case ABoxModels.ABox_4G:
                        groupBox_AP.Enabled = false;
                        StaModeGroupBox.Enabled = false;
                        break;
                    case ABoxModels.ABox:
                        break;
                    case ABoxModels.ABox_Wifi:
                        break;
                }
            }
        }

        private void WAN4G_RBtn_CheckedChanged(object sender, EventArgs e)
        {
            // 4G WAN disables the wired WAN group and enables AP, and the label records "AP".
            if (WAN4G_RBtn.Checked)
            {
                //修改连接方式示意图
                panelLinkMode.BackgroundImage = Resources.ResourceFile._4G联互联网;
                //使能和去使能
                StaModeGroupBox.Enabled = false;
                WANGroupBox.Enabled = false;
                LANGroupBox.Enabled = true;
                groupBox_AP.Enabled = true;
                //保存当前设置
                WirelessModeLabel_main.Text = "AP";

                // On ABox_4G the AP and station groups are disabled after the settings above.
                switch (VersionController.GetABoxModel())
                {
                    case ABoxModels.ABox_4G:
                        groupBox_AP.Enabled = false;
                        StaModeGroupBox.Enabled = false;
                        break;
                    case ABoxModels.ABox:
                        break;
                    case ABoxModels.ABox_Wifi:
                        break;
                }
            }
        }
        private void WAN_DHCPComboBox_TextChanged(object sender, EventArgs e)
        {
            // Choosing DHCP disables the three address boxes and sets each to 0.
            if (WAN_DHCPComboBox.Text == "DHCP")
            {
                WAN_IpTextBox.Enabled = false;
                WAN_MaskTextBox.Enabled = false;
                WAN_GateTextBox.Enabled = false;
                WAN_IpTextBox.InPutUInt32IPorMask(0);
                WAN_MaskTextBox.InPutUInt32IPorMask(0);
                WAN_GateTextBox.InPutUInt32IPorMask(0);
            }
            else if (WAN_DHCPComboBox.Text == "Static")
            {
                WAN_IpTextBox.Enabled = true;
                WAN_MaskTextBox.Enabled = true;
                WAN_GateTextBox.Enabled = true;
            }
        }
        private void StaEncryptionComboBox_TextChanged(object sender, EventArgs e)
        {
            // Only the exact text "None" disables the password box; every other encryption choice
            // enables it.
            if (StaEncryptionComboBox.Text == "None")
            {
                StaPasswordTextBox.Enabled = false;
            }
            else
            {
                StaPasswordTextBox.Enabled = true;
            }
        }
        private void WirelessEnableCB_main_CheckedChanged(object sender, EventArgs e)
        {
            // The flag stops the two checkboxes from feeding each other. When main changes, the
            // flag is set, son is updated, son's handler sees the flag and returns, and then the
            // flag is cleared.
            if (!WirelessEnableCB_flag)
            {
                WirelessEnableCB_flag = true;
                WirelessEnableCB_son.Checked = WirelessEnableCB_main.Checked;
                WirelessEnableCB_flag = false;
            }
        }
        /// <summary>
        /// This is the mirror of the main handler and uses the same shared flag, so a change made
        /// in either box stops after one copy.
        /// </summary>
        private void WirelessEnableCB_son_CheckedChanged(object sender, EventArgs e)
        {
            if (!WirelessEnableCB_flag)
            {
                WirelessEnableCB_flag = true;
                WirelessEnableCB_main.Checked = WirelessEnableCB_son.Checked;
                WirelessEnableCB_flag = false;
            }
        }
        /// <summary>
        /// Same guard pattern for the mode label. Only the main-to-son direction is handled here.
        /// </summary>
        private void WirelessModeLabel_main_TextChanged(object sender, EventArgs e)
        {
            if (!WirelessModeLabel_flag)
            {
                WirelessModeLabel_flag = true;
                WirelessModeLabel_son.Text = WirelessModeLabel_main.Text;
                WirelessModeLabel_flag = false;
            }
        }
    }
}
