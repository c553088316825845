/*
 * Configuration window for an ABox device. On load it reads system registers through
 * ABox.Instance.XNet_Comm, stores the hardware version, software version and model code in static
 * fields, and enables or disables controls to suit the reported model. It then collects the
 * settings panels into a PanelControl that switches between them, loads the rest of the
 * configuration and prepares the virtual serial port, update and download features. Pairs of
 * ...ToControl and ...ToXML methods copy values between an XmlDocument under Config/ABoxInfo and
 * the form's controls, translating stored codes to display text and back. Under Mono the
 * constructor restores tree node names and routes the Delete key for the two command grids through
 * their row-deleting handlers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using XNetClient;
using IPBox;
using System.Xml;
using System.Net.NetworkInformation;
using System.Threading;
using System.Management;
using System.Net.Sockets;
using System.Security.Cryptography;
using CustomListBox;
using MultiLanguage;
using XNetABox.Instance.UI.ABox;

namespace ABox
{
    public partial class ABoxConfigForm : Form
    {
        #region 字段
        /// <summary>
        /// Passed to SHGetSpecialFolderPath in the Load handler; the folder it returns is the base
        /// of both ConfigFilePath and publicPathStr.
        /// </summary>
        private const int CSIDL_COMMON_DOCUMENTS = 0x002e;//文档路径
        private const byte EthernetCommPort = 9;
        /// <summary>
        /// Full path of COMCfg.xml under the common documents folder; it is only set in the Load
        /// handler, so it is null until the form has loaded.
        /// </summary>
        private string ConfigFilePath;
        /// <summary>
        /// Buffer that SHGetSpecialFolderPath fills with the folder path; it is created in the Load
        /// handler.
        /// </summary>
        private StringBuilder PathBuilder;
        /// <summary>
        /// The model code, hardware version and three software version parts are static, so every
        /// instance shares them and they hold the values from the last device read; Load fills them
        /// from register indices 10 and 105 to 108.
        /// </summary>
        public static ushort ABoxModelCode = 0;
        public static ushort HardVersion = 0;
        public static ushort SoftVersion0 = 0;
        public static ushort SoftVersion1 = 0;
        public static ushort SoftVersion2 = 0;
        /// <summary>
        /// When false, Load disables the VPN and network time buttons; when true, it disables the
        /// two license buttons instead. It is read during Load, so it must be set before the form
        /// loads for that choice to apply.
        /// </summary>
        public bool IsRomote = false;
        public string DeviceID = null;
        public string DevicePassword = null;
        /// <summary>
        /// Static copy of the bare common documents folder path, without the subfolders that
        /// ConfigFilePath adds.
        /// </summary>
        public static string publicPathStr = null;
        /// <summary>
        /// Set to true just before Close is called after a failed register read or configuration
        /// load in the Load handler.
        /// </summary>
        public bool PartClose = false;
        private List<System.Windows.Forms.Panel> panelList;
        private PanelControl panelControl;
        /// <summary>
        /// XmlConfig and xmlConfig are two separate fields whose names differ only in letter case.
        /// </summary>
        private XmlDocument XmlConfig;
        private XmlDocument xmlConfig;
        private CDataMonitor DataMonitor;
        
        //虚拟串口
        private Delegate_VirtualPortEnable delegate_virtualPortEnable = null;
        private Delegate_ABoxConfigFormEnable delegate_ABoxConfigFormEnable = null;
        //无线信息
        bool WirelessEnableCB_flag = false;
        bool WirelessModeLabel_flag = false;
        private Delegate_winEnableDown delegate_winEnableDown = null;
        private Delegate_winEnableUpdate delegate_winEnableUp = null;
        //USB透传
        private bool pingFlag = false;
        private bool isUSBVPN = false;
        private bool isUSBLAN = false;
        private bool listFlag = false;
        /// <summary>
        /// Field initializer: GetOSBit runs when the instance is created, before the constructor
        /// body.
        /// </summary>
        private bool systemFlag = GetOSBit();
        /// <summary>
        /// Starts as a one-element array holding an empty string, not as null or an empty array.
        /// </summary>
        private string[] deviceStrTemp = new string[1] { "" };

        /// <summary>
        /// Fills the StringBuilder with the path of the shell folder given by nFolder; passing
        /// false for fCreate asks it not to create that folder.
        /// </summary>
        [DllImport("shell32.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

        /// <summary>
        /// Static, so every instance shares it; Load sets it from the LAN IP box.
        /// </summary>
        private static string aboxLanIP;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel MainPanel;
        private TextBox dphDNStextBox;
        private Label label41;
        private Label label44;
        private CheckBox IfRemoteCheckBox;
        private Label label47;
        private Label label48;
        private TextBox Sf1PasswordTextBox;
        private System.Windows.Forms.Panel Panel_EnableConfig;
        private Label label40;
        private System.Windows.Forms.Panel Panel_InitABox;
        private Label label39;
        private Button ABoxInitButton;
        private System.Windows.Forms.Panel Panel_WAN;
        private CheckBox WirelessEnableCB_main;
        private Label label15;
        private Label label22;
        private ComboBox StaEncryptionComboBox;
        private Label label20;
        private Label label21;
        private TextBox StaPasswordTextBox;
        private TextBox StaESSIDTextBox;
        private Label label19;
        private ComboBox StaChannelComboBox;
        private Label label18;
        private Label label17;
        private TextBox APPasswordTextBox;
        private TextBox APESSIDTextBox;
        private System.Windows.Forms.Panel Panel_LAN;
        private Label label6;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private ComboBox WAN_DHCPComboBox;
        private Label label8;
        private Label label10;
        private Label label7;
        private ComboBox LAN_DHCPComboBox;
        private System.Windows.Forms.Panel Panel_WorkMode;
        private RadioButton Wireless_RBtn;
        private RadioButton WANRJ45_RBtn;
        private Label label1;
        private Label TitleLabel;
        private TreeView MenuTreeView;
        private TextBox FrpServerCMDTextBox;
        private Label label26;
        private TextBox FrpServerAddrtextBox;
        private Label label24;
        private System.Windows.Forms.Panel Panel_VPN;
        private Label label38;
        private Label label37;
        private Label label34;
        private Label label35;
        private Label label36;
        private Label label33;
        private System.Windows.Forms.Panel Panel_VirtualSerialPort;
        private CheckBox IfVirtualSerialPortCheckBox0;
        private Label label23;
        private System.Windows.Forms.Panel Panel_DataMonitoring;
        private Button buttonEnableDataMonitor;
        private Label label2;
        private System.Windows.Forms.Panel Panel_Serial;
        private Label label4;
        private CheckBox IfVirtualSerialPortCheckBox1;
        private Button buttonVirtualSerialEnable;
        private TabControl tabPageSerial;
        private TabPage tabPage_COM0;
        private ComboBox comboBoxCom0StopBit;
        private ComboBox comboBoxCom0CheckBit;
        private ComboBox comboBoxCom0DataBit;
        private ComboBox comboBoxCom0Baud;
        private Label label28;
        private Label label29;
        private Label label30;
        private Label label31;
        private TabPage tabPage_COM1;
        private ComboBox comboBoxCom1StopBit;
        private ComboBox comboBoxCom1CheckBit;
        private ComboBox comboBoxCom1DataBit;
        private ComboBox comboBoxCom1Baud;
        private Button buttonVPNEnable;
        private Button buttonLogDownload;
        private RadioButton WAN4G_RBtn;
        private Label label3;
        private ComboBox comboBoxVirtualSerialPort0;
        private Label label5;
        private ComboBox comboBoxVirtualSerialPort1;
        private System.Windows.Forms.Panel Panel_Update;
        private Label label9;
        private Button ABoxUpdateButton;
        private System.Windows.Forms.Timer aBoxFormTimer;
        public DataGridView CommandDataGridViewDevice;
        public DataGridView dataGridViewAllCmd;
        private System.Windows.Forms.Panel Panel_ABoxInfo;
        private Label label53;
        private System.Windows.Forms.Panel Panel_Server;
        private TabControl tabControlServerConfig;
        private TabPage tabPageXNet;
        private TabPage tabPageFrp;
        private Label label16;
        private Button buttonToWAN;
        private Button buttonToLAN;
        private System.Windows.Forms.Panel panelLinkMode;
        private Label label42;
        public Label labelID;
        private Button buttonToEnable;
        private System.Windows.Forms.Panel panelImageVCOM0;
        private System.Windows.Forms.Panel panelImageVCOM1;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private Label WirelessModeLabel_main;
        private Label WirelessModeLabel_son;
        private CheckBox WirelessEnableCB_son;
        private GroupBox groupBox_AP;
        private GroupBox LANGroupBox;
        private GroupBox WANGroupBox;
        private GroupBox StaModeGroupBox;
        private ImageList imageList_ABoxMenuTreeView;
        private Button buttonEnableConfig;
        private Button buttonSerialInfoEnable;
        private Label label27;
        private System.Windows.Forms.Panel panel_Device;
        private System.Windows.Forms.Panel panelTtys0;
        private System.Windows.Forms.Panel panel2;
        private Label label50;
        private Label label32;
        private Label label46;
        private Label label49;
        private MenuStrip menuStripABox;
        private ToolStripMenuItem 文件FToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem 退出XToolStripMenuItem;
        private ToolStripMenuItem 工具TToolStripMenuItem;
        private ToolStripMenuItem 帮助HToolStripMenuItem;
        private ToolStripMenuItem 关于AToolStripMenuItem;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel_SysInfo;
        public DataGridView dataGridViewSysInfoList;
        private Label label56;
        private System.Windows.Forms.Panel panel_All;
        private Label label55;
        private ToolTip toolTipABox;
        private Button buttonBackToLAN;
        private Button buttonBackToWorkMode;
        private Button buttonBackToWAN;
        private ToolStripMenuItem 导入ToolStripMenuItem;
        private ToolStripMenuItem 导出ToolStripMenuItem;
        private ToolStripMenuItem 帮助ToolStripMenuItem;
        private IPTextBox WAN_IpTextBox;
        private IPTextBox WAN_GateTextBox;
        private IPTextBox WAN_MaskTextBox;
        private IPTextBox EndIpTextBox;
        private IPTextBox StartIpTextBox;
        private IPTextBox VPNMaskIpTextBox;
        private IPTextBox VPNGateIpTextBox;
        private IPTextBox LAN_MaskTextBox;
        private IPTextBox LAN_IpTextBox;
        private IPTextBox dispatchIpTextBox;
        private TreeView treeViewDataMonitoring;
        private ImageList imageListDataMonitoring;
        private ContextMenuStrip cMSpDataMonitorInterface;
        private ToolStripMenuItem ToolStripMenuItemAddDevice;
        private ToolStripMenuItem ToolStripMenuItemProtocol;
        private ContextMenuStrip cMSpDataMonitorDevice;
        private ToolStripMenuItem 删除设备ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 添加指令ToolStripMenuItem;
        private Label labelDeviceName;
        private Label label25;
        private Label labelInterface;
        private Label label57;
        private Label label52;
        private Label label54;
        private Label label59;
        private Label label58;
        private Label label62;
        private Label label61;
        private Label label60;
        private ToolStripMenuItem 配置设备ToolStripMenuItem;
        private Label labelABoxVersion;
        private Label label63;
        private Label label64;
        private Label label65;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnLocation;
        private DataGridViewTextBoxColumn ColumnLength;
        private DataGridViewTextBoxColumn ColumnDeviceName_All;
        private DataGridViewTextBoxColumn ColumnLinkFlag_All;
        private DataGridViewTextBoxColumn ColumnCmdName_All;
        private DataGridViewTextBoxColumn ColumnDeviceObj_All;
        private DataGridViewTextBoxColumn ColumnSaveAddr_All;
        private DataGridViewCheckBoxColumn ColumnHDA_All;
        private DataGridViewTextBoxColumn ColumnCmdID_All;
        public NotifyIcon notifyIconMainForm;
        private ContextMenuStrip contextMenuStripIcon;
        private ToolStripMenuItem 退出虚拟串口ToolStripMenuItem;
        private ToolStripMenuItem 退出VPNToolStripMenuItem;
        private DataGridViewTextBoxColumn ColumnCmdName;
        private DataGridViewTextBoxColumn ColumnProtocol;
        private DataGridViewTextBoxColumn ColumnDevDataAddr;
        private DataGridViewTextBoxColumn ColumnObjNum;
        private DataGridViewTextBoxColumn ColumnABoxDataAddr;
        private DataGridViewCheckBoxColumn ColumnHda;
        private DataGridViewTextBoxColumn ColumnCmdID;
        private System.Windows.Forms.Panel Panel_VirtualUSB;
        private Label labNetTime;
        private Label lable3Usb;
        private Button btnUsbStart;
        private Button btnLicense;
        private Label label2Usb;
        private Label label1Usb;
        private Button btnNetTime;
        private Button btnLicQuery;
        private Button btnServerCheck;
        private MyListBox myListBox1;
        private ToolStripMenuItem 打开USB透传ToolStripMenuItem;
        private Label label66;
        private Label label43;

        #endregion

        #region 方法
        /// <summary>
        /// 界面构造函数
        /// </summary>
        public ABoxConfigForm()
        {
            InitializeComponent();
            // Both trees are fixed up right after the designer builds them; only nodes whose Tag
            // holds a string are renamed.
            NameNodesFromTag(MenuTreeView.Nodes);
            NameNodesFromTag(treeViewDataMonitoring.Nodes);
            if (Type.GetType("Mono.Runtime") != null)//Mono的DataGridView按Delete键直接删行，不引发UserDeletingRow：改由KeyDown交给其处理
            {
                // Turning off AllowUserToDeleteRows stops the grid's own row deletion. The Delete
                // key then goes through the same handler the UserDeletingRow event would call,
                // with new event args that wrap the grid's current row.
                CommandDataGridViewDevice.AllowUserToDeleteRows = dataGridViewAllCmd.AllowUserToDeleteRows = false;
                CommandDataGridViewDevice.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete) CommandDataGridViewDevice_UserDeletingRow(s, new DataGridViewRowCancelEventArgs(CommandDataGridViewDevice.CurrentRow)); };
                dataGridViewAllCmd.KeyDown += (s, e) => { if (e.KeyCode == Keys.Delete) dataGridViewAllCmd_UserDeletingRow(s, new DataGridViewRowCancelEventArgs(dataGridViewAllCmd.CurrentRow)); };
            }
        }
        /// <summary>
        /// Mono读取资源中的TreeNode时不还原Name：资源把节点名同时存于Tag，这里还原
        /// </summary>
        private static void NameNodesFromTag(TreeNodeCollection nodes)
        {
            // Walks the whole tree depth first. Each node is checked, then its children are
            // processed recursively, whether or not its own Tag was a string.
            foreach (TreeNode node in nodes)
            {
                // Tags that are not strings, null included, are left as they are. After renaming,
                // the Tag is cleared. Example: a node with Tag "NodeA" ends up with Name "NodeA"
                // and Tag null.
                if (node.Tag is string name)
                {
                    node.Name = name;
                    node.Tag = null;
                }
                NameNodesFromTag(node.Nodes);
            }
        }
        /// <summary>
        /// 界面加载
        /// </summary>
        private void ABoxConfigForm_Load(object sender, EventArgs e)
        {
            // Runs first in Load, before the device register read.
            ResetPCSerial();//重置串口
            // A capacity of 260 matches the Windows MAX_PATH limit for the path the shell call
            // writes.
            PathBuilder = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, PathBuilder, CSIDL_COMMON_DOCUMENTS, false);
            // The config path is the common documents folder followed by \PELTARO\XNET\COMCfg.xml;
            // publicPathStr keeps only the folder.
            ConfigFilePath = PathBuilder.ToString() + "\\PELTARO\\XNET\\COMCfg.xml";
            publicPathStr = PathBuilder.ToString();
            // Registers this form with the shared ABox.Instance object before the device read.
            ABox.Instance.ABoxConfigFormInstance = this;
            // 110 words cover register indices 0 to 109; the code below uses index 10 and indices
            // 105 to 108.
            ushort[] receiveData = new ushort[110];
            try
            {
                // Reads the system parameter registers from offset 0 into receiveData.
                ABox.Instance.XNet_Comm.ReadRegs(XNetRegs.XNET_Reg_SYSPara, 0, receiveData);
                ABoxConfigForm.HardVersion = receiveData[105];
                ABoxConfigForm.SoftVersion0 = receiveData[106];
                ABoxConfigForm.SoftVersion1 = receiveData[107];
                ABoxConfigForm.SoftVersion2 = receiveData[108];
                ABoxConfigForm.ABoxModelCode = receiveData[10];
                // The model is looked up right after ABoxModelCode is stored. The 4G and Wifi
                // cases each disable the uplink radio button the model lacks, turn off the COM0
                // virtual port controls and select the COM1 tab (index 1). Any other model keeps
                // every control enabled and the default window title.
                switch (VersionController.GetABoxModel())
                {
                    case ABoxModels.ABox_4G:
                        Wireless_RBtn.Enabled = false;
                        IfVirtualSerialPortCheckBox0.Enabled = false;
                        comboBoxVirtualSerialPort0.Enabled = false;
                        panelTtys0.Enabled = false;
                        tabPageSerial.SelectedIndex = 1;
                        this.Text = "ABox-4G";
                        break;
                    case ABoxModels.ABox_Wifi:
                        WAN4G_RBtn.Enabled = false;
                        IfVirtualSerialPortCheckBox0.Enabled = false;
                        comboBoxVirtualSerialPort0.Enabled = false;
                        panelTtys0.Enabled = false;
                        tabPageSerial.SelectedIndex = 1;
                        this.Text = "ABox-Wifi";
                        break;
                }
            }
            catch (Exception exp)
            {
                // A failed device read shows the exception message, sets PartClose and closes the
                // form.
                MessageBox.Show(exp.Message);
                PartClose = true;
                Close();
            }
            // The step buttons are hidden while the panel list is built, and shown again right
            // after PanelControl is created.
            buttonToWAN.Visible = false;
            buttonToLAN.Visible = false;
            buttonToEnable.Visible = false;
            // Thirteen settings panels go into one list, in this order, and PanelControl receives
            // that list.
            panelList = new List<System.Windows.Forms.Panel>();
            panelList.Add(Panel_WorkMode);
            panelList.Add(Panel_WAN);
            panelList.Add(Panel_LAN);
            panelList.Add(Panel_ABoxInfo);
            panelList.Add(Panel_Server);
            panelList.Add(Panel_EnableConfig);
            panelList.Add(Panel_Serial);
            panelList.Add(Panel_VirtualSerialPort);
            panelList.Add(Panel_DataMonitoring);
            panelList.Add(Panel_VPN);
            panelList.Add(Panel_VirtualUSB);
            panelList.Add(Panel_InitABox);
            panelList.Add(Panel_Update);
            panelControl = new PanelControl(panelList);
            buttonToWAN.Visible = true;
            buttonToLAN.Visible = true;
            buttonToEnable.Visible = true;
            buttonBackToWAN.Visible = true;
            buttonBackToLAN.Visible = true;
            buttonBackToWorkMode.Visible = true;
            // The work mode panel is shown first, addressed by its Name.
            panelControl.ShowPanel(Panel_WorkMode.Name);
            // DataMonitoringInit runs before ReadConfig.
            DataMonitoringInit();
            try
            {
                // Example: HardVersion 2 with software parts 1, 0 and 3 gives "H2 / v1.0.3".
                labelABoxVersion.Text = "H" + HardVersion.ToString() + " / v" + SoftVersion0.ToString() + "." + SoftVersion1.ToString() + "." + SoftVersion2.ToString();
                // ReadConfig is in the same try block, so a failure there also sets PartClose and
                // closes the form.
                ReadConfig();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                PartClose = true;
                Close();
            }
            //检查PC是否有空口可用
            if (VersionController.GetABoxModel() != ABoxModels.ABox_4G
                && VersionController.GetABoxModel() != ABoxModels.ABox_Wifi)
            {
                // COM0 is searched only for models other than 4G and Wifi, which matches the COM0
                // controls disabled for those models above; COM1 is searched for every model.
                VComGetAvailableCOMNo(0);
            }
            VComGetAvailableCOMNo(1);

            // A local connection gets a disabled VPN button with an explanatory caption and a
            // disabled network time button. A remote one gets an enabled VPN button and disabled
            // license and license query buttons.
            if (IsRomote == false)
            {
                buttonVPNEnable.Text = "局域网不开放VPN";
                buttonVPNEnable.Enabled = false;
                btnNetTime.Enabled = false;
            }
            else
            {
                buttonVPNEnable.Enabled = true;
                btnLicense.Enabled = false;
                btnLicQuery.Enabled = false;
            }
            // These three setup calls run after the COM numbers and the remote-dependent buttons
            // are set.
            VirtualPortInit();
            UpdateInit();
            DownloadInit();

            // Marks the ABox as in use in the persisted settings and saves them right away.
            ABoxSettings.Default.ABoxUsing = true;
            ABoxSettings.Default.Save();

            // Sets the list box icon size to 22 by 32.
            myListBox1.SetIconSize(22, 32);
            // Read after ReadConfig has run, so aboxLanIP holds whatever address the LAN IP box
            // contains at the end of loading.
            aboxLanIP = LAN_IpTextBox.OutPutStrIPorMask().ToString();//加载LAN口IP

        }
        /// <summary>
        /// XML到控件：WorkMode
        /// </summary>
        private void WorkModeToControl(XmlDocument _xmlConfig)
        {
            // Maps the stored WorkMode code to exactly one checked radio button: LLWAP to wired
            // WAN, LLLSta to wireless and LLLAP4G to 4G. Any other text throws. A missing node
            // makes the as cast return null, and reading InnerText then raises
            // NullReferenceException.
            switch ((_xmlConfig.SelectSingleNode("Config/ABoxInfo/WorkMode") as XmlElement).InnerText)
            {
                case "LLWAP":
                    WANRJ45_RBtn.Checked = true;
                    Wireless_RBtn.Checked = false;
                    WAN4G_RBtn.Checked = false;
                    break;
                case "LLLSta":
                    WANRJ45_RBtn.Checked = false;
                    Wireless_RBtn.Checked = true;
                    WAN4G_RBtn.Checked = false;
                    break;
                case "LLLAP4G":
                    WANRJ45_RBtn.Checked = false;
                    Wireless_RBtn.Checked = false;
                    WAN4G_RBtn.Checked = true;
                    break;
                default:
                    throw new Exception("WorkModeToControl：XMLinfo have default value <WorkMode> ");
            }
        }
        /// <summary>
        /// XML到控件：InterfaceInfo
        /// </summary>
        private void InterfaceInfoToControl(XmlDocument _xmlConfig)
        {
            // Each value is read from Config/ABoxInfo/InterfaceInfo, and every node must exist,
            // because a null from the as cast fails on InnerText.
            LAN_DHCPComboBox.Text = (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/LAN/IfDHCP") as XmlElement).InnerText;
            LAN_IpTextBox.InPutStrIPorMask((_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/LAN/IP") as XmlElement).InnerText);
            LAN_MaskTextBox.InPutStrIPorMask((_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/LAN/Mask") as XmlElement).InnerText);


            WAN_DHCPComboBox.Text = (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/WAN/IfDHCP") as XmlElement).InnerText;
            WAN_IpTextBox.InPutStrIPorMask((_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/WAN/IP") as XmlElement).InnerText);
            WAN_MaskTextBox.InPutStrIPorMask((_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/WAN/Mask") as XmlElement).InnerText);
            WAN_GateTextBox.InPutStrIPorMask((_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/WAN/Gate") as XmlElement).InnerText);
            // Calls the WAN DHCP handler directly, with a null sender and null event args, so it
            // also runs when the new Text equals the old one and no TextChanged event fires. The
            // handler therefore must not rely on its parameters.
            WAN_DHCPComboBox_TextChanged(null, null);

        }

        /// <summary>
        /// Validates the LAN and WAN controls and writes them back into the document. LAN needs
        /// DHCP text TRUE or FALSE plus a non-empty IP and mask. WAN needs DHCP or Static, and
        /// Static also requires IP, mask and gateway. In DHCP mode the WAN address boxes are
        /// written as they stand, even when empty. Each failed check throws an Exception with a
        /// message for the user.
        /// </summary>
        private void InterfaceInfoToXML(ref XmlDocument _xmlConfig)
        {
            //LAN
            if (LAN_DHCPComboBox.Text != "TRUE" && LAN_DHCPComboBox.Text != "FALSE")
            {
                throw new Exception(Language.GetString("<LAN-DHCP>非法的值", "InterfaceInfoToXML：Control have default value <LAN-DHCP> "));
            }
            if (LAN_IpTextBox.OutPutStrIPorMask() == "")
            {
                throw new Exception(Language.GetString("<LAN>IP 不能为空", "Interface<LAN>：Ip should not be nul."));
            }
            if (LAN_MaskTextBox.OutPutStrIPorMask() == "")
            {
                throw new Exception(Language.GetString("<LAN>掩码 不能为空", "Interface<LAN>：Mask should not be nul."));
            }
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/LAN/IfDHCP") as XmlElement).InnerText
                = LAN_DHCPComboBox.Text;
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/LAN/IP") as XmlElement).InnerText
                = LAN_IpTextBox.OutPutStrIPorMask();
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/LAN/Mask") as XmlElement).InnerText
                = LAN_MaskTextBox.OutPutStrIPorMask();
            //WAN
            if (WAN_DHCPComboBox.Text != "DHCP" && WAN_DHCPComboBox.Text != "Static")
            {
                // This throw, and the Static checks below it, come after the LAN nodes were
                // written, so a WAN error leaves the document with new LAN values and old WAN
                // values.
                throw new Exception("InterfaceInfoToXML：Control have default value <WAN-DHCP>");
            }

            if (WAN_DHCPComboBox.Text == "Static")
            {
                if (WAN_IpTextBox.OutPutStrIPorMask() == "")
                {
                    throw new Exception("Interface<WAN>：Ip should not be nul under static mode.");
                }
                if (WAN_MaskTextBox.OutPutStrIPorMask() == "")
                {
                    throw new Exception("Interface<WAN>：Mask should not be nul under static mode.");
                }
                if (WAN_GateTextBox.OutPutStrIPorMask() == "")
                {
                    throw new Exception("Interface<WAN>：Gate should not be nul under static mode.");
                }
            }
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/WAN/IfDHCP") as XmlElement).InnerText
                = WAN_DHCPComboBox.Text;
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/WAN/IP") as XmlElement).InnerText
                = WAN_IpTextBox.OutPutStrIPorMask();
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/WAN/Mask") as XmlElement).InnerText
                = WAN_MaskTextBox.OutPutStrIPorMask();
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/InterfaceInfo/WAN/Gate") as XmlElement).InnerText
                = WAN_GateTextBox.OutPutStrIPorMask();
        }

        /// <summary>
        /// 控件到xml：WorkMode
        /// </summary>
        private void WorkModeToXML(ref XmlDocument _xmlConfig)
        {
            // The buttons are checked in the order wired, wireless, 4G, and the first checked one
            // wins. If none is checked, the WorkMode node keeps its previous text.
            if (WANRJ45_RBtn.Checked == true)
            {
                (_xmlConfig.SelectSingleNode("Config/ABoxInfo/WorkMode") as XmlElement).InnerText = "LLWAP";
            }
            else if (Wireless_RBtn.Checked == true)
            {
                (_xmlConfig.SelectSingleNode("Config/ABoxInfo/WorkMode") as XmlElement).InnerText = "LLLSta";
            }
            else if (WAN4G_RBtn.Checked == true)
            {
                (_xmlConfig.SelectSingleNode("Config/ABoxInfo/WorkMode") as XmlElement).InnerText = "LLLAP4G";
            }
        }

        /// <summary>
        /// XML到控件：Wireless
        /// </summary>
        private void WirelessToControl(XmlDocument _xmlConfig)
        {
            // Only the exact text TRUE checks the box; FALSE, a lowercase true or any other value
            // leaves it unchecked.
            if ((_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/Enable") as XmlElement).InnerText == "TRUE")
            {
                WirelessEnableCB_main.Checked = true;  
            }
            else
            {
                WirelessEnableCB_main.Checked = false;
            }
            // The mode is shown in a label, and WirelessToXML copies it back unchanged.
            WirelessModeLabel_main.Text = (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/Mode") as XmlElement).InnerText;
            APESSIDTextBox.Text = (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/APInfo/ESSID") as XmlElement).InnerText;
            APPasswordTextBox.Text = (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/APInfo/Password") as XmlElement).InnerText;
            StaChannelComboBox.Text = (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Channel") as XmlElement).InnerText;
            // Translates stored encryption codes to display names: psk2 to WPA2-PSK, psk to
            // WPA-PSK, psk-mixed to WPA/WPA2 Mixed and none to None. Any other code throws after
            // the enable, mode, AP and channel controls were already set, leaving the STA ESSID
            // and password boxes unchanged.
            switch ((_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Encryption") as XmlElement).InnerText)
            {
                case "psk2":
                    StaEncryptionComboBox.Text = "WPA2-PSK";
                    break;
                case "psk":
                    StaEncryptionComboBox.Text = "WPA-PSK";
                    break;
                case "psk-mixed":
                    StaEncryptionComboBox.Text = "WPA/WPA2 Mixed";
                    break;
                case "none":
                    StaEncryptionComboBox.Text = "None";
                    break;
                default:
                    throw new Exception("Undefine encryption");
            }
            StaESSIDTextBox.Text = (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/ESSID") as XmlElement).InnerText;
            StaPasswordTextBox.Text = (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Password") as XmlElement).InnerText;
        }

        /// <summary>
        /// 控件到XML：Wireless
        /// </summary>
        private void WirelessToXML(ref XmlDocument _xmlConfig)
        {
            // Writes Enable as TRUE or FALSE, the two values WirelessToControl tells apart.
            if (WirelessEnableCB_main.Checked == true)
            {
                (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/Enable") as XmlElement).InnerText = "TRUE";
            }
            else
            {
                (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/Enable") as XmlElement).InnerText = "FALSE";
            }
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/Mode") as XmlElement).InnerText = WirelessModeLabel_main.Text;
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/APInfo/ESSID") as XmlElement).InnerText = APESSIDTextBox.Text;
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/APInfo/Password") as XmlElement).InnerText = APPasswordTextBox.Text;
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Channel") as XmlElement).InnerText = StaChannelComboBox.Text;
            // Reverses the mapping in WirelessToControl. A display name outside the four known
            // ones throws after Enable, Mode, the AP fields and Channel have been written, so the
            // document keeps those new values with the old encryption, STA ESSID and password.
            switch (StaEncryptionComboBox.Text)
            {
                case "WPA2-PSK":
                    (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Encryption") as XmlElement).InnerText = "psk2";
                    break;
                case "WPA-PSK":
                    (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Encryption") as XmlElement).InnerText = "psk";
                    break;
                case "WPA/WPA2 Mixed":
                    (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Encryption") as XmlElement).InnerText = "psk-mixed";
                    break;
                case "None":
                    (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Encryption") as XmlElement).InnerText = "none";
                    break;
                default:
                    throw new Exception("Undefine Encryption");
            }
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/ESSID") as XmlElement).InnerText = StaESSIDTextBox.Text;
            (_xmlConfig.SelectSingleNode("Config/ABoxInfo/Wireless/STAInfo/Password") as XmlElement).InnerText = StaPasswordTextBox.Text;
        }
        #endregion
    }
}
