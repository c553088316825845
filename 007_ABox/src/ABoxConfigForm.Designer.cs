using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ABox
{
    public partial class ABoxConfigForm : Form
    {
        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ABoxConfigForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cMSpDataMonitorInterface = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAddDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemProtocol = new System.Windows.Forms.ToolStripMenuItem();
            this.MainPanel = new System.Windows.Forms.Panel();
            this.labelID = new System.Windows.Forms.Label();
            this.MenuTreeView = new System.Windows.Forms.TreeView();
            this.imageList_ABoxMenuTreeView = new System.Windows.Forms.ImageList(this.components);
            this.Panel_Update = new System.Windows.Forms.Panel();
            this.labelABoxVersion = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.ABoxUpdateButton = new System.Windows.Forms.Button();
            this.Panel_InitABox = new System.Windows.Forms.Panel();
            this.label39 = new System.Windows.Forms.Label();
            this.ABoxInitButton = new System.Windows.Forms.Button();
            this.Panel_VPN = new System.Windows.Forms.Panel();
            this.label64 = new System.Windows.Forms.Label();
            this.EndIpTextBox = new IPBox.IPTextBox();
            this.StartIpTextBox = new IPBox.IPTextBox();
            this.VPNMaskIpTextBox = new IPBox.IPTextBox();
            this.VPNGateIpTextBox = new IPBox.IPTextBox();
            this.buttonVPNEnable = new System.Windows.Forms.Button();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.Panel_Serial = new System.Windows.Forms.Panel();
            this.buttonSerialInfoEnable = new System.Windows.Forms.Button();
            this.tabPageSerial = new System.Windows.Forms.TabControl();
            this.tabPage_COM0 = new System.Windows.Forms.TabPage();
            this.panelTtys0 = new System.Windows.Forms.Panel();
            this.label31 = new System.Windows.Forms.Label();
            this.comboBoxCom0StopBit = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.comboBoxCom0CheckBit = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.comboBoxCom0DataBit = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.comboBoxCom0Baud = new System.Windows.Forms.ComboBox();
            this.tabPage_COM1 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label50 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.comboBoxCom1Baud = new System.Windows.Forms.ComboBox();
            this.label46 = new System.Windows.Forms.Label();
            this.comboBoxCom1DataBit = new System.Windows.Forms.ComboBox();
            this.label49 = new System.Windows.Forms.Label();
            this.comboBoxCom1CheckBit = new System.Windows.Forms.ComboBox();
            this.comboBoxCom1StopBit = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.Panel_DataMonitoring = new System.Windows.Forms.Panel();
            this.label57 = new System.Windows.Forms.Label();
            this.treeViewDataMonitoring = new System.Windows.Forms.TreeView();
            this.imageListDataMonitoring = new System.Windows.Forms.ImageList(this.components);
            this.buttonLogDownload = new System.Windows.Forms.Button();
            this.buttonEnableDataMonitor = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel_Device = new System.Windows.Forms.Panel();
            this.label52 = new System.Windows.Forms.Label();
            this.labelInterface = new System.Windows.Forms.Label();
            this.labelDeviceName = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.CommandDataGridViewDevice = new System.Windows.Forms.DataGridView();
            this.ColumnCmdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnProtocol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDevDataAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnObjNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnABoxDataAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnHda = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnCmdID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel_SysInfo = new System.Windows.Forms.Panel();
            this.dataGridViewSysInfoList = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label56 = new System.Windows.Forms.Label();
            this.panel_All = new System.Windows.Forms.Panel();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.dataGridViewAllCmd = new System.Windows.Forms.DataGridView();
            this.ColumnDeviceName_All = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLinkFlag_All = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCmdName_All = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDeviceObj_All = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSaveAddr_All = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnHDA_All = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnCmdID_All = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Panel_WAN = new System.Windows.Forms.Panel();
            this.buttonBackToWorkMode = new System.Windows.Forms.Button();
            this.StaModeGroupBox = new System.Windows.Forms.GroupBox();
            this.WirelessModeLabel_main = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.StaChannelComboBox = new System.Windows.Forms.ComboBox();
            this.StaEncryptionComboBox = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.WirelessEnableCB_main = new System.Windows.Forms.CheckBox();
            this.StaESSIDTextBox = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.StaPasswordTextBox = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.WANGroupBox = new System.Windows.Forms.GroupBox();
            this.WAN_GateTextBox = new IPBox.IPTextBox();
            this.WAN_MaskTextBox = new IPBox.IPTextBox();
            this.WAN_IpTextBox = new IPBox.IPTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.WAN_DHCPComboBox = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.buttonToLAN = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.Panel_LAN = new System.Windows.Forms.Panel();
            this.buttonBackToWAN = new System.Windows.Forms.Button();
            this.LANGroupBox = new System.Windows.Forms.GroupBox();
            this.LAN_MaskTextBox = new IPBox.IPTextBox();
            this.LAN_IpTextBox = new IPBox.IPTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.LAN_DHCPComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox_AP = new System.Windows.Forms.GroupBox();
            this.WirelessEnableCB_son = new System.Windows.Forms.CheckBox();
            this.WirelessModeLabel_son = new System.Windows.Forms.Label();
            this.APESSIDTextBox = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.APPasswordTextBox = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.buttonToEnable = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.Panel_WorkMode = new System.Windows.Forms.Panel();
            this.label62 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.buttonToWAN = new System.Windows.Forms.Button();
            this.WAN4G_RBtn = new System.Windows.Forms.RadioButton();
            this.Wireless_RBtn = new System.Windows.Forms.RadioButton();
            this.WANRJ45_RBtn = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.panelLinkMode = new System.Windows.Forms.Panel();
            this.label42 = new System.Windows.Forms.Label();
            this.Panel_VirtualUSB = new System.Windows.Forms.Panel();
            this.label43 = new System.Windows.Forms.Label();
            this.myListBox1 = new CustomListBox.MyListBox();
            this.labNetTime = new System.Windows.Forms.Label();
            this.lable3Usb = new System.Windows.Forms.Label();
            this.btnUsbStart = new System.Windows.Forms.Button();
            this.btnLicense = new System.Windows.Forms.Button();
            this.label2Usb = new System.Windows.Forms.Label();
            this.label1Usb = new System.Windows.Forms.Label();
            this.btnNetTime = new System.Windows.Forms.Button();
            this.btnLicQuery = new System.Windows.Forms.Button();
            this.btnServerCheck = new System.Windows.Forms.Button();
            this.label66 = new System.Windows.Forms.Label();
            this.Panel_Server = new System.Windows.Forms.Panel();
            this.label59 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tabControlServerConfig = new System.Windows.Forms.TabControl();
            this.tabPageXNet = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dispatchIpTextBox = new IPBox.IPTextBox();
            this.IfRemoteCheckBox = new System.Windows.Forms.CheckBox();
            this.label41 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.dphDNStextBox = new System.Windows.Forms.TextBox();
            this.tabPageFrp = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.FrpServerAddrtextBox = new System.Windows.Forms.TextBox();
            this.FrpServerCMDTextBox = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.Panel_VirtualSerialPort = new System.Windows.Forms.Panel();
            this.panelImageVCOM0 = new System.Windows.Forms.Panel();
            this.label65 = new System.Windows.Forms.Label();
            this.panelImageVCOM1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.IfVirtualSerialPortCheckBox1 = new System.Windows.Forms.CheckBox();
            this.IfVirtualSerialPortCheckBox0 = new System.Windows.Forms.CheckBox();
            this.buttonVirtualSerialEnable = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxVirtualSerialPort0 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxVirtualSerialPort1 = new System.Windows.Forms.ComboBox();
            this.Panel_EnableConfig = new System.Windows.Forms.Panel();
            this.buttonBackToLAN = new System.Windows.Forms.Button();
            this.buttonEnableConfig = new System.Windows.Forms.Button();
            this.label40 = new System.Windows.Forms.Label();
            this.Panel_ABoxInfo = new System.Windows.Forms.Panel();
            this.label58 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.Sf1PasswordTextBox = new System.Windows.Forms.TextBox();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.aBoxFormTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStripABox = new System.Windows.Forms.MenuStrip();
            this.文件FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导入ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.退出XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工具TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipABox = new System.Windows.Forms.ToolTip(this.components);
            this.cMSpDataMonitorDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除设备ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.配置设备ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.添加指令ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.退出虚拟串口ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出VPNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打开USB透传ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIconMainForm = new System.Windows.Forms.NotifyIcon(this.components);
            this.cMSpDataMonitorInterface.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.Panel_Update.SuspendLayout();
            this.Panel_InitABox.SuspendLayout();
            this.Panel_VPN.SuspendLayout();
            this.Panel_Serial.SuspendLayout();
            this.tabPageSerial.SuspendLayout();
            this.tabPage_COM0.SuspendLayout();
            this.panelTtys0.SuspendLayout();
            this.tabPage_COM1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.Panel_DataMonitoring.SuspendLayout();
            this.panel_Device.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandDataGridViewDevice)).BeginInit();
            this.panel_SysInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSysInfoList)).BeginInit();
            this.panel_All.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAllCmd)).BeginInit();
            this.Panel_WAN.SuspendLayout();
            this.StaModeGroupBox.SuspendLayout();
            this.WANGroupBox.SuspendLayout();
            this.Panel_LAN.SuspendLayout();
            this.LANGroupBox.SuspendLayout();
            this.groupBox_AP.SuspendLayout();
            this.Panel_WorkMode.SuspendLayout();
            this.panelLinkMode.SuspendLayout();
            this.Panel_VirtualUSB.SuspendLayout();
            this.Panel_Server.SuspendLayout();
            this.tabControlServerConfig.SuspendLayout();
            this.tabPageXNet.SuspendLayout();
            this.panel3.SuspendLayout();
            this.tabPageFrp.SuspendLayout();
            this.panel4.SuspendLayout();
            this.Panel_VirtualSerialPort.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.Panel_EnableConfig.SuspendLayout();
            this.Panel_ABoxInfo.SuspendLayout();
            this.menuStripABox.SuspendLayout();
            this.cMSpDataMonitorDevice.SuspendLayout();
            this.contextMenuStripIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // cMSpDataMonitorInterface
            // 
            this.cMSpDataMonitorInterface.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAddDevice,
            this.ToolStripMenuItemProtocol});
            this.cMSpDataMonitorInterface.Name = "cMSpDataMonitorInterface";
            resources.ApplyResources(this.cMSpDataMonitorInterface, "cMSpDataMonitorInterface");
            // 
            // ToolStripMenuItemAddDevice
            // 
            this.ToolStripMenuItemAddDevice.Name = "ToolStripMenuItemAddDevice";
            resources.ApplyResources(this.ToolStripMenuItemAddDevice, "ToolStripMenuItemAddDevice");
            this.ToolStripMenuItemAddDevice.Click += new System.EventHandler(this.添加设备ToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemProtocol
            // 
            this.ToolStripMenuItemProtocol.Name = "ToolStripMenuItemProtocol";
            resources.ApplyResources(this.ToolStripMenuItemProtocol, "ToolStripMenuItemProtocol");
            this.ToolStripMenuItemProtocol.Click += new System.EventHandler(this.属性设置ToolStripMenuItem_Click);
            // 
            // MainPanel
            // 
            this.MainPanel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.MainPanel.Controls.Add(this.labelID);
            this.MainPanel.Controls.Add(this.MenuTreeView);
            this.MainPanel.Controls.Add(this.Panel_WorkMode);
            this.MainPanel.Controls.Add(this.Panel_VirtualUSB);
            this.MainPanel.Controls.Add(this.Panel_Server);
            this.MainPanel.Controls.Add(this.Panel_VirtualSerialPort);
            this.MainPanel.Controls.Add(this.Panel_EnableConfig);
            this.MainPanel.Controls.Add(this.Panel_ABoxInfo);
            this.MainPanel.Controls.Add(this.Panel_Update);
            this.MainPanel.Controls.Add(this.Panel_InitABox);
            this.MainPanel.Controls.Add(this.Panel_VPN);
            this.MainPanel.Controls.Add(this.Panel_Serial);
            this.MainPanel.Controls.Add(this.Panel_DataMonitoring);
            this.MainPanel.Controls.Add(this.Panel_WAN);
            this.MainPanel.Controls.Add(this.Panel_LAN);
            resources.ApplyResources(this.MainPanel, "MainPanel");
            this.MainPanel.Name = "MainPanel";
            // 
            // labelID
            // 
            resources.ApplyResources(this.labelID, "labelID");
            this.labelID.ForeColor = System.Drawing.Color.DarkGreen;
            this.labelID.Name = "labelID";
            // 
            // MenuTreeView
            // 
            this.MenuTreeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.MenuTreeView, "MenuTreeView");
            this.MenuTreeView.HideSelection = false;
            this.MenuTreeView.HotTracking = true;
            this.MenuTreeView.ImageList = this.imageList_ABoxMenuTreeView;
            this.MenuTreeView.ItemHeight = 35;
            this.MenuTreeView.Name = "MenuTreeView";
            this.MenuTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("MenuTreeView.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("MenuTreeView.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("MenuTreeView.Nodes2"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("MenuTreeView.Nodes3")))});
            this.MenuTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.MenuTreeView_NodeMouseClick);
            // 
            // imageList_ABoxMenuTreeView
            // 
            this.imageList_ABoxMenuTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_ABoxMenuTreeView.ImageStream")));
            for (int i = 0; i < 27; i++) this.imageList_ABoxMenuTreeView.Images.Add(new System.Drawing.Bitmap(16, 16));//图标：空白占位
            this.imageList_ABoxMenuTreeView.TransparentColor = System.Drawing.Color.White;
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(0, "参数设置.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(1, "配置向导.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(2, "工作模式.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(3, "联网设置.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(4, "局域网设置.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(5, "用户参数.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(6, "安全设置.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(7, "服务器.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(8, "配置使能.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(9, "用户功能.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(10, "串口设置.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(11, "虚拟串口.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(12, "数据监控.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(13, "VPN.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(14, "开机启动项.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(15, "系统工具.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(16, "初始化.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(17, "设备升级.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(18, "向导.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(19, "导入导出.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(20, "连接.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(21, "以太网口.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(22, "串口设置右.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(23, "以太网口2.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(24, "表格3 (2).png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(25, "信息.png");
            this.imageList_ABoxMenuTreeView.Images.SetKeyName(26, "USBDevice.png");
            // 
            // Panel_Update
            // 
            this.Panel_Update.BackColor = System.Drawing.Color.White;
            this.Panel_Update.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_Update.Controls.Add(this.labelABoxVersion);
            this.Panel_Update.Controls.Add(this.label63);
            this.Panel_Update.Controls.Add(this.label9);
            this.Panel_Update.Controls.Add(this.ABoxUpdateButton);
            resources.ApplyResources(this.Panel_Update, "Panel_Update");
            this.Panel_Update.Name = "Panel_Update";
            // 
            // labelABoxVersion
            // 
            resources.ApplyResources(this.labelABoxVersion, "labelABoxVersion");
            this.labelABoxVersion.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.labelABoxVersion.Name = "labelABoxVersion";
            // 
            // label63
            // 
            resources.ApplyResources(this.label63, "label63");
            this.label63.Name = "label63";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // ABoxUpdateButton
            // 
            resources.ApplyResources(this.ABoxUpdateButton, "ABoxUpdateButton");
            this.ABoxUpdateButton.Name = "ABoxUpdateButton";
            this.ABoxUpdateButton.UseVisualStyleBackColor = true;
            this.ABoxUpdateButton.Click += new System.EventHandler(this.ABoxUpdateButton_Click);
            // 
            // Panel_InitABox
            // 
            this.Panel_InitABox.BackColor = System.Drawing.Color.White;
            this.Panel_InitABox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_InitABox.Controls.Add(this.label39);
            this.Panel_InitABox.Controls.Add(this.ABoxInitButton);
            resources.ApplyResources(this.Panel_InitABox, "Panel_InitABox");
            this.Panel_InitABox.Name = "Panel_InitABox";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // ABoxInitButton
            // 
            resources.ApplyResources(this.ABoxInitButton, "ABoxInitButton");
            this.ABoxInitButton.Name = "ABoxInitButton";
            this.ABoxInitButton.UseVisualStyleBackColor = true;
            this.ABoxInitButton.Click += new System.EventHandler(this.ABoxInitButton_Click);
            // 
            // Panel_VPN
            // 
            this.Panel_VPN.BackColor = System.Drawing.Color.White;
            this.Panel_VPN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_VPN.Controls.Add(this.label64);
            this.Panel_VPN.Controls.Add(this.EndIpTextBox);
            this.Panel_VPN.Controls.Add(this.StartIpTextBox);
            this.Panel_VPN.Controls.Add(this.VPNMaskIpTextBox);
            this.Panel_VPN.Controls.Add(this.VPNGateIpTextBox);
            this.Panel_VPN.Controls.Add(this.buttonVPNEnable);
            this.Panel_VPN.Controls.Add(this.label38);
            this.Panel_VPN.Controls.Add(this.label37);
            this.Panel_VPN.Controls.Add(this.label34);
            this.Panel_VPN.Controls.Add(this.label35);
            this.Panel_VPN.Controls.Add(this.label36);
            this.Panel_VPN.Controls.Add(this.label33);
            resources.ApplyResources(this.Panel_VPN, "Panel_VPN");
            this.Panel_VPN.Name = "Panel_VPN";
            // 
            // label64
            // 
            resources.ApplyResources(this.label64, "label64");
            this.label64.Name = "label64";
            // 
            // EndIpTextBox
            // 
            resources.ApplyResources(this.EndIpTextBox, "EndIpTextBox");
            this.EndIpTextBox.Name = "EndIpTextBox";
            this.EndIpTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // StartIpTextBox
            // 
            resources.ApplyResources(this.StartIpTextBox, "StartIpTextBox");
            this.StartIpTextBox.Name = "StartIpTextBox";
            this.StartIpTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // VPNMaskIpTextBox
            // 
            resources.ApplyResources(this.VPNMaskIpTextBox, "VPNMaskIpTextBox");
            this.VPNMaskIpTextBox.Name = "VPNMaskIpTextBox";
            this.VPNMaskIpTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.Mask;
            // 
            // VPNGateIpTextBox
            // 
            resources.ApplyResources(this.VPNGateIpTextBox, "VPNGateIpTextBox");
            this.VPNGateIpTextBox.Name = "VPNGateIpTextBox";
            this.VPNGateIpTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // buttonVPNEnable
            // 
            resources.ApplyResources(this.buttonVPNEnable, "buttonVPNEnable");
            this.buttonVPNEnable.Name = "buttonVPNEnable";
            this.buttonVPNEnable.UseVisualStyleBackColor = true;
            this.buttonVPNEnable.Click += new System.EventHandler(this.buttonVPNEnable_Click);
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // Panel_Serial
            // 
            this.Panel_Serial.BackColor = System.Drawing.Color.White;
            this.Panel_Serial.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_Serial.Controls.Add(this.buttonSerialInfoEnable);
            this.Panel_Serial.Controls.Add(this.tabPageSerial);
            this.Panel_Serial.Controls.Add(this.label4);
            resources.ApplyResources(this.Panel_Serial, "Panel_Serial");
            this.Panel_Serial.Name = "Panel_Serial";
            // 
            // buttonSerialInfoEnable
            // 
            resources.ApplyResources(this.buttonSerialInfoEnable, "buttonSerialInfoEnable");
            this.buttonSerialInfoEnable.Name = "buttonSerialInfoEnable";
            this.buttonSerialInfoEnable.UseVisualStyleBackColor = true;
            this.buttonSerialInfoEnable.Click += new System.EventHandler(this.buttonSerialInfoEnable_Click);
            // 
            // tabPageSerial
            // 
            this.tabPageSerial.Controls.Add(this.tabPage_COM0);
            this.tabPageSerial.Controls.Add(this.tabPage_COM1);
            resources.ApplyResources(this.tabPageSerial, "tabPageSerial");
            this.tabPageSerial.Name = "tabPageSerial";
            this.tabPageSerial.SelectedIndex = 0;
            // 
            // tabPage_COM0
            // 
            this.tabPage_COM0.Controls.Add(this.panelTtys0);
            resources.ApplyResources(this.tabPage_COM0, "tabPage_COM0");
            this.tabPage_COM0.Name = "tabPage_COM0";
            this.tabPage_COM0.UseVisualStyleBackColor = true;
            // 
            // panelTtys0
            // 
            this.panelTtys0.Controls.Add(this.label31);
            this.panelTtys0.Controls.Add(this.comboBoxCom0StopBit);
            this.panelTtys0.Controls.Add(this.label30);
            this.panelTtys0.Controls.Add(this.comboBoxCom0CheckBit);
            this.panelTtys0.Controls.Add(this.label29);
            this.panelTtys0.Controls.Add(this.comboBoxCom0DataBit);
            this.panelTtys0.Controls.Add(this.label28);
            this.panelTtys0.Controls.Add(this.comboBoxCom0Baud);
            resources.ApplyResources(this.panelTtys0, "panelTtys0");
            this.panelTtys0.Name = "panelTtys0";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // comboBoxCom0StopBit
            // 
            this.comboBoxCom0StopBit.FormattingEnabled = true;
            this.comboBoxCom0StopBit.Items.AddRange(new object[] {
            resources.GetString("comboBoxCom0StopBit.Items"),
            resources.GetString("comboBoxCom0StopBit.Items1"),
            resources.GetString("comboBoxCom0StopBit.Items2")});
            resources.ApplyResources(this.comboBoxCom0StopBit, "comboBoxCom0StopBit");
            this.comboBoxCom0StopBit.Name = "comboBoxCom0StopBit";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // comboBoxCom0CheckBit
            // 
            this.comboBoxCom0CheckBit.FormattingEnabled = true;
            this.comboBoxCom0CheckBit.Items.AddRange(new object[] {
            resources.GetString("comboBoxCom0CheckBit.Items"),
            resources.GetString("comboBoxCom0CheckBit.Items1"),
            resources.GetString("comboBoxCom0CheckBit.Items2")});
            resources.ApplyResources(this.comboBoxCom0CheckBit, "comboBoxCom0CheckBit");
            this.comboBoxCom0CheckBit.Name = "comboBoxCom0CheckBit";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // comboBoxCom0DataBit
            // 
            this.comboBoxCom0DataBit.FormattingEnabled = true;
            this.comboBoxCom0DataBit.Items.AddRange(new object[] {
            resources.GetString("comboBoxCom0DataBit.Items"),
            resources.GetString("comboBoxCom0DataBit.Items1"),
            resources.GetString("comboBoxCom0DataBit.Items2"),
            resources.GetString("comboBoxCom0DataBit.Items3"),
            resources.GetString("comboBoxCom0DataBit.Items4")});
            resources.ApplyResources(this.comboBoxCom0DataBit, "comboBoxCom0DataBit");
            this.comboBoxCom0DataBit.Name = "comboBoxCom0DataBit";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // comboBoxCom0Baud
            // 
            this.comboBoxCom0Baud.FormattingEnabled = true;
            this.comboBoxCom0Baud.Items.AddRange(new object[] {
            resources.GetString("comboBoxCom0Baud.Items"),
            resources.GetString("comboBoxCom0Baud.Items1"),
            resources.GetString("comboBoxCom0Baud.Items2"),
            resources.GetString("comboBoxCom0Baud.Items3"),
            resources.GetString("comboBoxCom0Baud.Items4"),
            resources.GetString("comboBoxCom0Baud.Items5"),
            resources.GetString("comboBoxCom0Baud.Items6"),
            resources.GetString("comboBoxCom0Baud.Items7"),
            resources.GetString("comboBoxCom0Baud.Items8"),
            resources.GetString("comboBoxCom0Baud.Items9"),
            resources.GetString("comboBoxCom0Baud.Items10"),
            resources.GetString("comboBoxCom0Baud.Items11"),
            resources.GetString("comboBoxCom0Baud.Items12"),
            resources.GetString("comboBoxCom0Baud.Items13"),
            resources.GetString("comboBoxCom0Baud.Items14"),
            resources.GetString("comboBoxCom0Baud.Items15"),
            resources.GetString("comboBoxCom0Baud.Items16"),
            resources.GetString("comboBoxCom0Baud.Items17"),
            resources.GetString("comboBoxCom0Baud.Items18"),
            resources.GetString("comboBoxCom0Baud.Items19"),
            resources.GetString("comboBoxCom0Baud.Items20"),
            resources.GetString("comboBoxCom0Baud.Items21"),
            resources.GetString("comboBoxCom0Baud.Items22")});
            resources.ApplyResources(this.comboBoxCom0Baud, "comboBoxCom0Baud");
            this.comboBoxCom0Baud.Name = "comboBoxCom0Baud";
            // 
            // tabPage_COM1
            // 
            this.tabPage_COM1.Controls.Add(this.panel2);
            resources.ApplyResources(this.tabPage_COM1, "tabPage_COM1");
            this.tabPage_COM1.Name = "tabPage_COM1";
            this.tabPage_COM1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label50);
            this.panel2.Controls.Add(this.label32);
            this.panel2.Controls.Add(this.comboBoxCom1Baud);
            this.panel2.Controls.Add(this.label46);
            this.panel2.Controls.Add(this.comboBoxCom1DataBit);
            this.panel2.Controls.Add(this.label49);
            this.panel2.Controls.Add(this.comboBoxCom1CheckBit);
            this.panel2.Controls.Add(this.comboBoxCom1StopBit);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.Name = "label50";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // comboBoxCom1Baud
            // 
            this.comboBoxCom1Baud.FormattingEnabled = true;
            this.comboBoxCom1Baud.Items.AddRange(new object[] {
            resources.GetString("comboBoxCom1Baud.Items"),
            resources.GetString("comboBoxCom1Baud.Items1"),
            resources.GetString("comboBoxCom1Baud.Items2"),
            resources.GetString("comboBoxCom1Baud.Items3"),
            resources.GetString("comboBoxCom1Baud.Items4"),
            resources.GetString("comboBoxCom1Baud.Items5"),
            resources.GetString("comboBoxCom1Baud.Items6"),
            resources.GetString("comboBoxCom1Baud.Items7"),
            resources.GetString("comboBoxCom1Baud.Items8"),
            resources.GetString("comboBoxCom1Baud.Items9"),
            resources.GetString("comboBoxCom1Baud.Items10"),
            resources.GetString("comboBoxCom1Baud.Items11"),
            resources.GetString("comboBoxCom1Baud.Items12"),
            resources.GetString("comboBoxCom1Baud.Items13"),
            resources.GetString("comboBoxCom1Baud.Items14"),
            resources.GetString("comboBoxCom1Baud.Items15"),
            resources.GetString("comboBoxCom1Baud.Items16"),
            resources.GetString("comboBoxCom1Baud.Items17"),
            resources.GetString("comboBoxCom1Baud.Items18"),
            resources.GetString("comboBoxCom1Baud.Items19"),
            resources.GetString("comboBoxCom1Baud.Items20"),
            resources.GetString("comboBoxCom1Baud.Items21"),
            resources.GetString("comboBoxCom1Baud.Items22")});
            resources.ApplyResources(this.comboBoxCom1Baud, "comboBoxCom1Baud");
            this.comboBoxCom1Baud.Name = "comboBoxCom1Baud";
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // comboBoxCom1DataBit
            // 
            this.comboBoxCom1DataBit.FormattingEnabled = true;
            this.comboBoxCom1DataBit.Items.AddRange(new object[] {
            resources.GetString("comboBoxCom1DataBit.Items"),
            resources.GetString("comboBoxCom1DataBit.Items1"),
            resources.GetString("comboBoxCom1DataBit.Items2"),
            resources.GetString("comboBoxCom1DataBit.Items3"),
            resources.GetString("comboBoxCom1DataBit.Items4")});
            resources.ApplyResources(this.comboBoxCom1DataBit, "comboBoxCom1DataBit");
            this.comboBoxCom1DataBit.Name = "comboBoxCom1DataBit";
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.Name = "label49";
            // 
            // comboBoxCom1CheckBit
            // 
            this.comboBoxCom1CheckBit.FormattingEnabled = true;
            this.comboBoxCom1CheckBit.Items.AddRange(new object[] {
            resources.GetString("comboBoxCom1CheckBit.Items"),
            resources.GetString("comboBoxCom1CheckBit.Items1"),
            resources.GetString("comboBoxCom1CheckBit.Items2")});
            resources.ApplyResources(this.comboBoxCom1CheckBit, "comboBoxCom1CheckBit");
            this.comboBoxCom1CheckBit.Name = "comboBoxCom1CheckBit";
            // 
            // comboBoxCom1StopBit
            // 
            this.comboBoxCom1StopBit.FormattingEnabled = true;
            this.comboBoxCom1StopBit.Items.AddRange(new object[] {
            resources.GetString("comboBoxCom1StopBit.Items"),
            resources.GetString("comboBoxCom1StopBit.Items1"),
            resources.GetString("comboBoxCom1StopBit.Items2")});
            resources.ApplyResources(this.comboBoxCom1StopBit, "comboBoxCom1StopBit");
            this.comboBoxCom1StopBit.Name = "comboBoxCom1StopBit";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // Panel_DataMonitoring
            // 
            this.Panel_DataMonitoring.BackColor = System.Drawing.Color.White;
            this.Panel_DataMonitoring.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_DataMonitoring.Controls.Add(this.label57);
            this.Panel_DataMonitoring.Controls.Add(this.treeViewDataMonitoring);
            this.Panel_DataMonitoring.Controls.Add(this.buttonLogDownload);
            this.Panel_DataMonitoring.Controls.Add(this.buttonEnableDataMonitor);
            this.Panel_DataMonitoring.Controls.Add(this.label2);
            this.Panel_DataMonitoring.Controls.Add(this.panel_Device);
            this.Panel_DataMonitoring.Controls.Add(this.panel_SysInfo);
            this.Panel_DataMonitoring.Controls.Add(this.panel_All);
            resources.ApplyResources(this.Panel_DataMonitoring, "Panel_DataMonitoring");
            this.Panel_DataMonitoring.Name = "Panel_DataMonitoring";
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label57.Name = "label57";
            // 
            // treeViewDataMonitoring
            // 
            this.treeViewDataMonitoring.ContextMenuStrip = this.cMSpDataMonitorInterface;
            resources.ApplyResources(this.treeViewDataMonitoring, "treeViewDataMonitoring");
            this.treeViewDataMonitoring.ImageList = this.imageListDataMonitoring;
            this.treeViewDataMonitoring.ItemHeight = 22;
            this.treeViewDataMonitoring.Name = "treeViewDataMonitoring";
            this.treeViewDataMonitoring.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewDataMonitoring.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewDataMonitoring.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewDataMonitoring.Nodes2"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewDataMonitoring.Nodes3"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeViewDataMonitoring.Nodes4")))});
            this.treeViewDataMonitoring.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.treeViewDataMonitoring_NodeMouseHover);
            this.treeViewDataMonitoring.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewDataMonitoring_NodeMouseClick);
            this.treeViewDataMonitoring.MouseLeave += new System.EventHandler(this.treeViewDataMonitoring_MouseLeave);
            this.treeViewDataMonitoring.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewDataMonitoring_MouseUp);
            // 
            // imageListDataMonitoring
            // 
            this.imageListDataMonitoring.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDataMonitoring.ImageStream")));
            for (int i = 0; i < 5; i++) this.imageListDataMonitoring.Images.Add(new System.Drawing.Bitmap(16, 16));//图标：空白占位
            this.imageListDataMonitoring.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDataMonitoring.Images.SetKeyName(0, "串口设置右.png");
            this.imageListDataMonitoring.Images.SetKeyName(1, "以太网口2.png");
            this.imageListDataMonitoring.Images.SetKeyName(2, "表格3 (2).png");
            this.imageListDataMonitoring.Images.SetKeyName(3, "信息.png");
            this.imageListDataMonitoring.Images.SetKeyName(4, "大设备.ico");
            // 
            // buttonLogDownload
            // 
            this.buttonLogDownload.BackColor = System.Drawing.SystemColors.Window;
            this.buttonLogDownload.FlatAppearance.BorderColor = System.Drawing.SystemColors.WindowFrame;
            resources.ApplyResources(this.buttonLogDownload, "buttonLogDownload");
            this.buttonLogDownload.Name = "buttonLogDownload";
            this.buttonLogDownload.UseVisualStyleBackColor = false;
            this.buttonLogDownload.Click += new System.EventHandler(this.buttonLogDownload_Click);
            // 
            // buttonEnableDataMonitor
            // 
            this.buttonEnableDataMonitor.FlatAppearance.BorderColor = System.Drawing.SystemColors.WindowFrame;
            resources.ApplyResources(this.buttonEnableDataMonitor, "buttonEnableDataMonitor");
            this.buttonEnableDataMonitor.Name = "buttonEnableDataMonitor";
            this.buttonEnableDataMonitor.UseVisualStyleBackColor = true;
            this.buttonEnableDataMonitor.Click += new System.EventHandler(this.buttonEnableDataMonitor_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel_Device
            // 
            this.panel_Device.BackColor = System.Drawing.Color.White;
            this.panel_Device.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Device.Controls.Add(this.label52);
            this.panel_Device.Controls.Add(this.labelInterface);
            this.panel_Device.Controls.Add(this.labelDeviceName);
            this.panel_Device.Controls.Add(this.label25);
            this.panel_Device.Controls.Add(this.label27);
            this.panel_Device.Controls.Add(this.CommandDataGridViewDevice);
            resources.ApplyResources(this.panel_Device, "panel_Device");
            this.panel_Device.Name = "panel_Device";
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label52.Name = "label52";
            // 
            // labelInterface
            // 
            resources.ApplyResources(this.labelInterface, "labelInterface");
            this.labelInterface.ForeColor = System.Drawing.Color.RoyalBlue;
            this.labelInterface.Name = "labelInterface";
            // 
            // labelDeviceName
            // 
            resources.ApplyResources(this.labelDeviceName, "labelDeviceName");
            this.labelDeviceName.ForeColor = System.Drawing.Color.RoyalBlue;
            this.labelDeviceName.Name = "labelDeviceName";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label25.Name = "label25";
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
            this.label27.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label27.Name = "label27";
            // 
            // CommandDataGridViewDevice
            // 
            this.CommandDataGridViewDevice.AllowUserToAddRows = false;
            this.CommandDataGridViewDevice.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.CommandDataGridViewDevice.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.CommandDataGridViewDevice.BackgroundColor = System.Drawing.Color.White;
            this.CommandDataGridViewDevice.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CommandDataGridViewDevice.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.CommandDataGridViewDevice.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.CommandDataGridViewDevice.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCmdName,
            this.ColumnProtocol,
            this.ColumnDevDataAddr,
            this.ColumnObjNum,
            this.ColumnABoxDataAddr,
            this.ColumnHda,
            this.ColumnCmdID});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CommandDataGridViewDevice.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.CommandDataGridViewDevice, "CommandDataGridViewDevice");
            this.CommandDataGridViewDevice.GridColor = System.Drawing.SystemColors.ActiveCaption;
            this.CommandDataGridViewDevice.Name = "CommandDataGridViewDevice";
            this.CommandDataGridViewDevice.ReadOnly = true;
            this.CommandDataGridViewDevice.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.CommandDataGridViewDevice.RowTemplate.Height = 23;
            this.CommandDataGridViewDevice.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.CommandDataGridViewDevice_CellMouseDoubleClick);
            this.CommandDataGridViewDevice.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.CommandDataGridViewDevice_CellMouseEnter);
            this.CommandDataGridViewDevice.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.CommandDataGridViewDevice_CellMouseLeave);
            this.CommandDataGridViewDevice.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.CommandDataGridViewDevice_UserDeletingRow);
            this.CommandDataGridViewDevice.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CommandDataGridViewDevice_MouseDoubleClick);
            // 
            // ColumnCmdName
            // 
            resources.ApplyResources(this.ColumnCmdName, "ColumnCmdName");
            this.ColumnCmdName.Name = "ColumnCmdName";
            this.ColumnCmdName.ReadOnly = true;
            // 
            // ColumnProtocol
            // 
            resources.ApplyResources(this.ColumnProtocol, "ColumnProtocol");
            this.ColumnProtocol.Name = "ColumnProtocol";
            this.ColumnProtocol.ReadOnly = true;
            // 
            // ColumnDevDataAddr
            // 
            resources.ApplyResources(this.ColumnDevDataAddr, "ColumnDevDataAddr");
            this.ColumnDevDataAddr.Name = "ColumnDevDataAddr";
            this.ColumnDevDataAddr.ReadOnly = true;
            // 
            // ColumnObjNum
            // 
            resources.ApplyResources(this.ColumnObjNum, "ColumnObjNum");
            this.ColumnObjNum.Name = "ColumnObjNum";
            this.ColumnObjNum.ReadOnly = true;
            // 
            // ColumnABoxDataAddr
            // 
            resources.ApplyResources(this.ColumnABoxDataAddr, "ColumnABoxDataAddr");
            this.ColumnABoxDataAddr.Name = "ColumnABoxDataAddr";
            this.ColumnABoxDataAddr.ReadOnly = true;
            // 
            // ColumnHda
            // 
            resources.ApplyResources(this.ColumnHda, "ColumnHda");
            this.ColumnHda.Name = "ColumnHda";
            this.ColumnHda.ReadOnly = true;
            // 
            // ColumnCmdID
            // 
            resources.ApplyResources(this.ColumnCmdID, "ColumnCmdID");
            this.ColumnCmdID.Name = "ColumnCmdID";
            this.ColumnCmdID.ReadOnly = true;
            // 
            // panel_SysInfo
            // 
            this.panel_SysInfo.BackColor = System.Drawing.Color.White;
            this.panel_SysInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_SysInfo.Controls.Add(this.dataGridViewSysInfoList);
            this.panel_SysInfo.Controls.Add(this.label56);
            resources.ApplyResources(this.panel_SysInfo, "panel_SysInfo");
            this.panel_SysInfo.Name = "panel_SysInfo";
            // 
            // dataGridViewSysInfoList
            // 
            this.dataGridViewSysInfoList.AllowDrop = true;
            this.dataGridViewSysInfoList.AllowUserToAddRows = false;
            this.dataGridViewSysInfoList.AllowUserToResizeColumns = false;
            this.dataGridViewSysInfoList.AllowUserToResizeRows = false;
            this.dataGridViewSysInfoList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewSysInfoList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewSysInfoList.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewSysInfoList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewSysInfoList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewSysInfoList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewSysInfoList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnLocation,
            this.ColumnLength});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewSysInfoList.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dataGridViewSysInfoList, "dataGridViewSysInfoList");
            this.dataGridViewSysInfoList.GridColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataGridViewSysInfoList.Name = "dataGridViewSysInfoList";
            this.dataGridViewSysInfoList.ReadOnly = true;
            this.dataGridViewSysInfoList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewSysInfoList.RowTemplate.Height = 23;
            // 
            // ColumnName
            // 
            resources.ApplyResources(this.ColumnName, "ColumnName");
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnLocation
            // 
            resources.ApplyResources(this.ColumnLocation, "ColumnLocation");
            this.ColumnLocation.Name = "ColumnLocation";
            this.ColumnLocation.ReadOnly = true;
            // 
            // ColumnLength
            // 
            resources.ApplyResources(this.ColumnLength, "ColumnLength");
            this.ColumnLength.Name = "ColumnLength";
            this.ColumnLength.ReadOnly = true;
            // 
            // label56
            // 
            this.label56.ForeColor = System.Drawing.Color.RoyalBlue;
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // 
            // panel_All
            // 
            this.panel_All.BackColor = System.Drawing.Color.White;
            this.panel_All.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_All.Controls.Add(this.label54);
            this.panel_All.Controls.Add(this.label55);
            this.panel_All.Controls.Add(this.dataGridViewAllCmd);
            resources.ApplyResources(this.panel_All, "panel_All");
            this.panel_All.Name = "panel_All";
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label54.Name = "label54";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.ForeColor = System.Drawing.Color.RoyalBlue;
            this.label55.Name = "label55";
            // 
            // dataGridViewAllCmd
            // 
            this.dataGridViewAllCmd.AllowDrop = true;
            this.dataGridViewAllCmd.AllowUserToAddRows = false;
            this.dataGridViewAllCmd.AllowUserToResizeRows = false;
            this.dataGridViewAllCmd.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewAllCmd.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewAllCmd.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewAllCmd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewAllCmd.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewAllCmd.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewAllCmd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnDeviceName_All,
            this.ColumnLinkFlag_All,
            this.ColumnCmdName_All,
            this.ColumnDeviceObj_All,
            this.ColumnSaveAddr_All,
            this.ColumnHDA_All,
            this.ColumnCmdID_All});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.ControlDark;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewAllCmd.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.dataGridViewAllCmd, "dataGridViewAllCmd");
            this.dataGridViewAllCmd.GridColor = System.Drawing.SystemColors.ActiveCaption;
            this.dataGridViewAllCmd.Name = "dataGridViewAllCmd";
            this.dataGridViewAllCmd.ReadOnly = true;
            this.dataGridViewAllCmd.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewAllCmd.RowTemplate.Height = 23;
            this.dataGridViewAllCmd.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewAllCmd_CellMouseDoubleClick);
            this.dataGridViewAllCmd.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAllCmd_CellMouseEnter);
            this.dataGridViewAllCmd.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAllCmd_CellMouseLeave);
            this.dataGridViewAllCmd.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewAllCmd_UserDeletingRow);
            // 
            // ColumnDeviceName_All
            // 
            resources.ApplyResources(this.ColumnDeviceName_All, "ColumnDeviceName_All");
            this.ColumnDeviceName_All.Name = "ColumnDeviceName_All";
            this.ColumnDeviceName_All.ReadOnly = true;
            // 
            // ColumnLinkFlag_All
            // 
            resources.ApplyResources(this.ColumnLinkFlag_All, "ColumnLinkFlag_All");
            this.ColumnLinkFlag_All.Name = "ColumnLinkFlag_All";
            this.ColumnLinkFlag_All.ReadOnly = true;
            this.ColumnLinkFlag_All.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ColumnCmdName_All
            // 
            resources.ApplyResources(this.ColumnCmdName_All, "ColumnCmdName_All");
            this.ColumnCmdName_All.Name = "ColumnCmdName_All";
            this.ColumnCmdName_All.ReadOnly = true;
            // 
            // ColumnDeviceObj_All
            // 
            resources.ApplyResources(this.ColumnDeviceObj_All, "ColumnDeviceObj_All");
            this.ColumnDeviceObj_All.Name = "ColumnDeviceObj_All";
            this.ColumnDeviceObj_All.ReadOnly = true;
            // 
            // ColumnSaveAddr_All
            // 
            resources.ApplyResources(this.ColumnSaveAddr_All, "ColumnSaveAddr_All");
            this.ColumnSaveAddr_All.Name = "ColumnSaveAddr_All";
            this.ColumnSaveAddr_All.ReadOnly = true;
            // 
            // ColumnHDA_All
            // 
            resources.ApplyResources(this.ColumnHDA_All, "ColumnHDA_All");
            this.ColumnHDA_All.Name = "ColumnHDA_All";
            this.ColumnHDA_All.ReadOnly = true;
            this.ColumnHDA_All.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnHDA_All.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnCmdID_All
            // 
            resources.ApplyResources(this.ColumnCmdID_All, "ColumnCmdID_All");
            this.ColumnCmdID_All.Name = "ColumnCmdID_All";
            this.ColumnCmdID_All.ReadOnly = true;
            // 
            // Panel_WAN
            // 
            this.Panel_WAN.BackColor = System.Drawing.Color.White;
            this.Panel_WAN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_WAN.Controls.Add(this.buttonBackToWorkMode);
            this.Panel_WAN.Controls.Add(this.StaModeGroupBox);
            this.Panel_WAN.Controls.Add(this.WANGroupBox);
            this.Panel_WAN.Controls.Add(this.buttonToLAN);
            this.Panel_WAN.Controls.Add(this.label15);
            resources.ApplyResources(this.Panel_WAN, "Panel_WAN");
            this.Panel_WAN.Name = "Panel_WAN";
            // 
            // buttonBackToWorkMode
            // 
            resources.ApplyResources(this.buttonBackToWorkMode, "buttonBackToWorkMode");
            this.buttonBackToWorkMode.Name = "buttonBackToWorkMode";
            this.buttonBackToWorkMode.UseVisualStyleBackColor = true;
            this.buttonBackToWorkMode.Click += new System.EventHandler(this.buttonBackToWorkMode_Click);
            // 
            // StaModeGroupBox
            // 
            this.StaModeGroupBox.Controls.Add(this.WirelessModeLabel_main);
            this.StaModeGroupBox.Controls.Add(this.label22);
            this.StaModeGroupBox.Controls.Add(this.StaChannelComboBox);
            this.StaModeGroupBox.Controls.Add(this.StaEncryptionComboBox);
            this.StaModeGroupBox.Controls.Add(this.label19);
            this.StaModeGroupBox.Controls.Add(this.WirelessEnableCB_main);
            this.StaModeGroupBox.Controls.Add(this.StaESSIDTextBox);
            this.StaModeGroupBox.Controls.Add(this.label20);
            this.StaModeGroupBox.Controls.Add(this.StaPasswordTextBox);
            this.StaModeGroupBox.Controls.Add(this.label21);
            resources.ApplyResources(this.StaModeGroupBox, "StaModeGroupBox");
            this.StaModeGroupBox.Name = "StaModeGroupBox";
            this.StaModeGroupBox.TabStop = false;
            // 
            // WirelessModeLabel_main
            // 
            resources.ApplyResources(this.WirelessModeLabel_main, "WirelessModeLabel_main");
            this.WirelessModeLabel_main.Name = "WirelessModeLabel_main";
            this.WirelessModeLabel_main.TextChanged += new System.EventHandler(this.WirelessModeLabel_main_TextChanged);
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // StaChannelComboBox
            // 
            this.StaChannelComboBox.FormattingEnabled = true;
            this.StaChannelComboBox.Items.AddRange(new object[] {
            resources.GetString("StaChannelComboBox.Items"),
            resources.GetString("StaChannelComboBox.Items1"),
            resources.GetString("StaChannelComboBox.Items2"),
            resources.GetString("StaChannelComboBox.Items3"),
            resources.GetString("StaChannelComboBox.Items4"),
            resources.GetString("StaChannelComboBox.Items5"),
            resources.GetString("StaChannelComboBox.Items6"),
            resources.GetString("StaChannelComboBox.Items7"),
            resources.GetString("StaChannelComboBox.Items8"),
            resources.GetString("StaChannelComboBox.Items9")});
            resources.ApplyResources(this.StaChannelComboBox, "StaChannelComboBox");
            this.StaChannelComboBox.Name = "StaChannelComboBox";
            // 
            // StaEncryptionComboBox
            // 
            this.StaEncryptionComboBox.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("StaEncryptionComboBox.AutoCompleteCustomSource")});
            this.StaEncryptionComboBox.FormattingEnabled = true;
            this.StaEncryptionComboBox.Items.AddRange(new object[] {
            resources.GetString("StaEncryptionComboBox.Items"),
            resources.GetString("StaEncryptionComboBox.Items1"),
            resources.GetString("StaEncryptionComboBox.Items2"),
            resources.GetString("StaEncryptionComboBox.Items3")});
            resources.ApplyResources(this.StaEncryptionComboBox, "StaEncryptionComboBox");
            this.StaEncryptionComboBox.Name = "StaEncryptionComboBox";
            this.StaEncryptionComboBox.TextChanged += new System.EventHandler(this.StaEncryptionComboBox_TextChanged);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // WirelessEnableCB_main
            // 
            resources.ApplyResources(this.WirelessEnableCB_main, "WirelessEnableCB_main");
            this.WirelessEnableCB_main.Name = "WirelessEnableCB_main";
            this.WirelessEnableCB_main.UseVisualStyleBackColor = true;
            this.WirelessEnableCB_main.CheckedChanged += new System.EventHandler(this.WirelessEnableCB_main_CheckedChanged);
            // 
            // StaESSIDTextBox
            // 
            resources.ApplyResources(this.StaESSIDTextBox, "StaESSIDTextBox");
            this.StaESSIDTextBox.Name = "StaESSIDTextBox";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // StaPasswordTextBox
            // 
            resources.ApplyResources(this.StaPasswordTextBox, "StaPasswordTextBox");
            this.StaPasswordTextBox.Name = "StaPasswordTextBox";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // WANGroupBox
            // 
            this.WANGroupBox.Controls.Add(this.WAN_GateTextBox);
            this.WANGroupBox.Controls.Add(this.WAN_MaskTextBox);
            this.WANGroupBox.Controls.Add(this.WAN_IpTextBox);
            this.WANGroupBox.Controls.Add(this.label14);
            this.WANGroupBox.Controls.Add(this.WAN_DHCPComboBox);
            this.WANGroupBox.Controls.Add(this.label13);
            this.WANGroupBox.Controls.Add(this.label11);
            this.WANGroupBox.Controls.Add(this.label12);
            resources.ApplyResources(this.WANGroupBox, "WANGroupBox");
            this.WANGroupBox.Name = "WANGroupBox";
            this.WANGroupBox.TabStop = false;
            // 
            // WAN_GateTextBox
            // 
            resources.ApplyResources(this.WAN_GateTextBox, "WAN_GateTextBox");
            this.WAN_GateTextBox.Name = "WAN_GateTextBox";
            this.WAN_GateTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // WAN_MaskTextBox
            // 
            resources.ApplyResources(this.WAN_MaskTextBox, "WAN_MaskTextBox");
            this.WAN_MaskTextBox.Name = "WAN_MaskTextBox";
            this.WAN_MaskTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.Mask;
            // 
            // WAN_IpTextBox
            // 
            resources.ApplyResources(this.WAN_IpTextBox, "WAN_IpTextBox");
            this.WAN_IpTextBox.Name = "WAN_IpTextBox";
            this.WAN_IpTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // WAN_DHCPComboBox
            // 
            this.WAN_DHCPComboBox.FormattingEnabled = true;
            this.WAN_DHCPComboBox.Items.AddRange(new object[] {
            resources.GetString("WAN_DHCPComboBox.Items"),
            resources.GetString("WAN_DHCPComboBox.Items1")});
            resources.ApplyResources(this.WAN_DHCPComboBox, "WAN_DHCPComboBox");
            this.WAN_DHCPComboBox.Name = "WAN_DHCPComboBox";
            this.WAN_DHCPComboBox.TextChanged += new System.EventHandler(this.WAN_DHCPComboBox_TextChanged);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // buttonToLAN
            // 
            resources.ApplyResources(this.buttonToLAN, "buttonToLAN");
            this.buttonToLAN.Name = "buttonToLAN";
            this.buttonToLAN.UseVisualStyleBackColor = true;
            this.buttonToLAN.Click += new System.EventHandler(this.buttonToLAN_Click);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // Panel_LAN
            // 
            this.Panel_LAN.BackColor = System.Drawing.Color.White;
            this.Panel_LAN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_LAN.Controls.Add(this.buttonBackToWAN);
            this.Panel_LAN.Controls.Add(this.LANGroupBox);
            this.Panel_LAN.Controls.Add(this.groupBox_AP);
            this.Panel_LAN.Controls.Add(this.buttonToEnable);
            this.Panel_LAN.Controls.Add(this.label6);
            resources.ApplyResources(this.Panel_LAN, "Panel_LAN");
            this.Panel_LAN.Name = "Panel_LAN";
            // 
            // buttonBackToWAN
            // 
            resources.ApplyResources(this.buttonBackToWAN, "buttonBackToWAN");
            this.buttonBackToWAN.Name = "buttonBackToWAN";
            this.buttonBackToWAN.UseVisualStyleBackColor = true;
            this.buttonBackToWAN.Click += new System.EventHandler(this.buttonBackToWAN_Click);
            // 
            // LANGroupBox
            // 
            this.LANGroupBox.Controls.Add(this.LAN_MaskTextBox);
            this.LANGroupBox.Controls.Add(this.LAN_IpTextBox);
            this.LANGroupBox.Controls.Add(this.label7);
            this.LANGroupBox.Controls.Add(this.LAN_DHCPComboBox);
            this.LANGroupBox.Controls.Add(this.label8);
            this.LANGroupBox.Controls.Add(this.label10);
            resources.ApplyResources(this.LANGroupBox, "LANGroupBox");
            this.LANGroupBox.Name = "LANGroupBox";
            this.LANGroupBox.TabStop = false;
            // 
            // LAN_MaskTextBox
            // 
            resources.ApplyResources(this.LAN_MaskTextBox, "LAN_MaskTextBox");
            this.LAN_MaskTextBox.Name = "LAN_MaskTextBox";
            this.LAN_MaskTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // LAN_IpTextBox
            // 
            resources.ApplyResources(this.LAN_IpTextBox, "LAN_IpTextBox");
            this.LAN_IpTextBox.Name = "LAN_IpTextBox";
            this.LAN_IpTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // LAN_DHCPComboBox
            // 
            this.LAN_DHCPComboBox.FormattingEnabled = true;
            this.LAN_DHCPComboBox.Items.AddRange(new object[] {
            resources.GetString("LAN_DHCPComboBox.Items"),
            resources.GetString("LAN_DHCPComboBox.Items1")});
            resources.ApplyResources(this.LAN_DHCPComboBox, "LAN_DHCPComboBox");
            this.LAN_DHCPComboBox.Name = "LAN_DHCPComboBox";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // groupBox_AP
            // 
            this.groupBox_AP.Controls.Add(this.WirelessEnableCB_son);
            this.groupBox_AP.Controls.Add(this.WirelessModeLabel_son);
            this.groupBox_AP.Controls.Add(this.APESSIDTextBox);
            this.groupBox_AP.Controls.Add(this.label18);
            this.groupBox_AP.Controls.Add(this.APPasswordTextBox);
            this.groupBox_AP.Controls.Add(this.label17);
            resources.ApplyResources(this.groupBox_AP, "groupBox_AP");
            this.groupBox_AP.Name = "groupBox_AP";
            this.groupBox_AP.TabStop = false;
            // 
            // WirelessEnableCB_son
            // 
            resources.ApplyResources(this.WirelessEnableCB_son, "WirelessEnableCB_son");
            this.WirelessEnableCB_son.Name = "WirelessEnableCB_son";
            this.WirelessEnableCB_son.UseVisualStyleBackColor = true;
            this.WirelessEnableCB_son.CheckedChanged += new System.EventHandler(this.WirelessEnableCB_son_CheckedChanged);
            // 
            // WirelessModeLabel_son
            // 
            resources.ApplyResources(this.WirelessModeLabel_son, "WirelessModeLabel_son");
            this.WirelessModeLabel_son.Name = "WirelessModeLabel_son";
            // 
            // APESSIDTextBox
            // 
            resources.ApplyResources(this.APESSIDTextBox, "APESSIDTextBox");
            this.APESSIDTextBox.Name = "APESSIDTextBox";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // APPasswordTextBox
            // 
            resources.ApplyResources(this.APPasswordTextBox, "APPasswordTextBox");
            this.APPasswordTextBox.Name = "APPasswordTextBox";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // buttonToEnable
            // 
            resources.ApplyResources(this.buttonToEnable, "buttonToEnable");
            this.buttonToEnable.Name = "buttonToEnable";
            this.buttonToEnable.UseVisualStyleBackColor = true;
            this.buttonToEnable.Click += new System.EventHandler(this.buttonToEnable_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // Panel_WorkMode
            // 
            this.Panel_WorkMode.BackColor = System.Drawing.Color.White;
            this.Panel_WorkMode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_WorkMode.Controls.Add(this.label62);
            this.Panel_WorkMode.Controls.Add(this.label61);
            this.Panel_WorkMode.Controls.Add(this.label60);
            this.Panel_WorkMode.Controls.Add(this.buttonToWAN);
            this.Panel_WorkMode.Controls.Add(this.WAN4G_RBtn);
            this.Panel_WorkMode.Controls.Add(this.Wireless_RBtn);
            this.Panel_WorkMode.Controls.Add(this.WANRJ45_RBtn);
            this.Panel_WorkMode.Controls.Add(this.label1);
            this.Panel_WorkMode.Controls.Add(this.panelLinkMode);
            resources.ApplyResources(this.Panel_WorkMode, "Panel_WorkMode");
            this.Panel_WorkMode.Name = "Panel_WorkMode";
            // 
            // label62
            // 
            resources.ApplyResources(this.label62, "label62");
            this.label62.BackColor = System.Drawing.Color.White;
            this.label62.Name = "label62";
            // 
            // label61
            // 
            resources.ApplyResources(this.label61, "label61");
            this.label61.BackColor = System.Drawing.Color.White;
            this.label61.Name = "label61";
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.BackColor = System.Drawing.Color.White;
            this.label60.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label60.Name = "label60";
            // 
            // buttonToWAN
            // 
            resources.ApplyResources(this.buttonToWAN, "buttonToWAN");
            this.buttonToWAN.Name = "buttonToWAN";
            this.buttonToWAN.UseVisualStyleBackColor = true;
            this.buttonToWAN.Click += new System.EventHandler(this.buttonToWAN_Click);
            // 
            // WAN4G_RBtn
            // 
            resources.ApplyResources(this.WAN4G_RBtn, "WAN4G_RBtn");
            this.WAN4G_RBtn.Name = "WAN4G_RBtn";
            this.WAN4G_RBtn.UseVisualStyleBackColor = true;
            this.WAN4G_RBtn.CheckedChanged += new System.EventHandler(this.WAN4G_RBtn_CheckedChanged);
            // 
            // Wireless_RBtn
            // 
            resources.ApplyResources(this.Wireless_RBtn, "Wireless_RBtn");
            this.Wireless_RBtn.Name = "Wireless_RBtn";
            this.Wireless_RBtn.UseVisualStyleBackColor = true;
            this.Wireless_RBtn.CheckedChanged += new System.EventHandler(this.Wireless_RBtn_CheckedChanged);
            // 
            // WANRJ45_RBtn
            // 
            resources.ApplyResources(this.WANRJ45_RBtn, "WANRJ45_RBtn");
            this.WANRJ45_RBtn.Name = "WANRJ45_RBtn";
            this.WANRJ45_RBtn.UseVisualStyleBackColor = true;
            this.WANRJ45_RBtn.CheckedChanged += new System.EventHandler(this.RJ45WAN_RBtn_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panelLinkMode
            // 
            this.panelLinkMode.BackgroundImage = global::ABox.Resources.ResourceFile._4G联互联网;
            resources.ApplyResources(this.panelLinkMode, "panelLinkMode");
            this.panelLinkMode.Controls.Add(this.label42);
            this.panelLinkMode.Name = "panelLinkMode";
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // Panel_VirtualUSB
            // 
            this.Panel_VirtualUSB.BackColor = System.Drawing.Color.White;
            this.Panel_VirtualUSB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_VirtualUSB.Controls.Add(this.label43);
            this.Panel_VirtualUSB.Controls.Add(this.myListBox1);
            this.Panel_VirtualUSB.Controls.Add(this.labNetTime);
            this.Panel_VirtualUSB.Controls.Add(this.lable3Usb);
            this.Panel_VirtualUSB.Controls.Add(this.btnUsbStart);
            this.Panel_VirtualUSB.Controls.Add(this.btnLicense);
            this.Panel_VirtualUSB.Controls.Add(this.label2Usb);
            this.Panel_VirtualUSB.Controls.Add(this.label1Usb);
            this.Panel_VirtualUSB.Controls.Add(this.btnNetTime);
            this.Panel_VirtualUSB.Controls.Add(this.btnLicQuery);
            this.Panel_VirtualUSB.Controls.Add(this.btnServerCheck);
            this.Panel_VirtualUSB.Controls.Add(this.label66);
            resources.ApplyResources(this.Panel_VirtualUSB, "Panel_VirtualUSB");
            this.Panel_VirtualUSB.Name = "Panel_VirtualUSB";
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // myListBox1
            // 
            this.myListBox1.BackColor = System.Drawing.Color.White;
            this.myListBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.myListBox1, "myListBox1");
            this.myListBox1.FormattingEnabled = true;
            this.myListBox1.Name = "myListBox1";
            this.myListBox1.RowBackColor1 = System.Drawing.Color.Gainsboro;
            this.myListBox1.RowBackColor2 = System.Drawing.Color.Honeydew;
            this.myListBox1.SelectedColor = System.Drawing.Color.SkyBlue;
            this.myListBox1.DoubleClick += new System.EventHandler(this.myListBox1_DoubleClick);
            // 
            // labNetTime
            // 
            resources.ApplyResources(this.labNetTime, "labNetTime");
            this.labNetTime.ForeColor = System.Drawing.Color.Blue;
            this.labNetTime.Name = "labNetTime";
            // 
            // lable3Usb
            // 
            resources.ApplyResources(this.lable3Usb, "lable3Usb");
            this.lable3Usb.Name = "lable3Usb";
            // 
            // btnUsbStart
            // 
            resources.ApplyResources(this.btnUsbStart, "btnUsbStart");
            this.btnUsbStart.Name = "btnUsbStart";
            this.btnUsbStart.UseVisualStyleBackColor = true;
            this.btnUsbStart.Click += new System.EventHandler(this.btnUsbStart_Click);
            // 
            // btnLicense
            // 
            this.btnLicense.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnLicense, "btnLicense");
            this.btnLicense.Name = "btnLicense";
            this.btnLicense.UseVisualStyleBackColor = false;
            this.btnLicense.Click += new System.EventHandler(this.btnLicense_Click);
            // 
            // label2Usb
            // 
            resources.ApplyResources(this.label2Usb, "label2Usb");
            this.label2Usb.Name = "label2Usb";
            // 
            // label1Usb
            // 
            resources.ApplyResources(this.label1Usb, "label1Usb");
            this.label1Usb.Name = "label1Usb";
            // 
            // btnNetTime
            // 
            this.btnNetTime.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnNetTime, "btnNetTime");
            this.btnNetTime.Name = "btnNetTime";
            this.btnNetTime.UseVisualStyleBackColor = false;
            this.btnNetTime.Click += new System.EventHandler(this.btnNetTime_Click);
            // 
            // btnLicQuery
            // 
            this.btnLicQuery.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnLicQuery, "btnLicQuery");
            this.btnLicQuery.Name = "btnLicQuery";
            this.btnLicQuery.UseVisualStyleBackColor = false;
            this.btnLicQuery.Click += new System.EventHandler(this.btnLicQuery_Click);
            // 
            // btnServerCheck
            // 
            this.btnServerCheck.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.btnServerCheck, "btnServerCheck");
            this.btnServerCheck.Name = "btnServerCheck";
            this.btnServerCheck.UseVisualStyleBackColor = false;
            this.btnServerCheck.Click += new System.EventHandler(this.btnServerCheck_Click);
            // 
            // label66
            // 
            resources.ApplyResources(this.label66, "label66");
            this.label66.Name = "label66";
            // 
            // Panel_Server
            // 
            this.Panel_Server.BackColor = System.Drawing.Color.White;
            this.Panel_Server.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_Server.Controls.Add(this.label59);
            this.Panel_Server.Controls.Add(this.label16);
            this.Panel_Server.Controls.Add(this.tabControlServerConfig);
            resources.ApplyResources(this.Panel_Server, "Panel_Server");
            this.Panel_Server.Name = "Panel_Server";
            // 
            // label59
            // 
            resources.ApplyResources(this.label59, "label59");
            this.label59.Name = "label59";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // tabControlServerConfig
            // 
            this.tabControlServerConfig.Controls.Add(this.tabPageXNet);
            this.tabControlServerConfig.Controls.Add(this.tabPageFrp);
            resources.ApplyResources(this.tabControlServerConfig, "tabControlServerConfig");
            this.tabControlServerConfig.Name = "tabControlServerConfig";
            this.tabControlServerConfig.SelectedIndex = 0;
            // 
            // tabPageXNet
            // 
            this.tabPageXNet.Controls.Add(this.panel3);
            resources.ApplyResources(this.tabPageXNet, "tabPageXNet");
            this.tabPageXNet.Name = "tabPageXNet";
            this.tabPageXNet.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dispatchIpTextBox);
            this.panel3.Controls.Add(this.IfRemoteCheckBox);
            this.panel3.Controls.Add(this.label41);
            this.panel3.Controls.Add(this.label44);
            this.panel3.Controls.Add(this.dphDNStextBox);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // dispatchIpTextBox
            // 
            resources.ApplyResources(this.dispatchIpTextBox, "dispatchIpTextBox");
            this.dispatchIpTextBox.Name = "dispatchIpTextBox";
            this.dispatchIpTextBox.textBoxType = IPBox.IPTextBox.TextBoxType.IP;
            // 
            // IfRemoteCheckBox
            // 
            resources.ApplyResources(this.IfRemoteCheckBox, "IfRemoteCheckBox");
            this.IfRemoteCheckBox.Checked = true;
            this.IfRemoteCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IfRemoteCheckBox.Name = "IfRemoteCheckBox";
            this.IfRemoteCheckBox.UseVisualStyleBackColor = true;
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // dphDNStextBox
            // 
            resources.ApplyResources(this.dphDNStextBox, "dphDNStextBox");
            this.dphDNStextBox.Name = "dphDNStextBox";
            // 
            // tabPageFrp
            // 
            this.tabPageFrp.Controls.Add(this.panel4);
            resources.ApplyResources(this.tabPageFrp, "tabPageFrp");
            this.tabPageFrp.Name = "tabPageFrp";
            this.tabPageFrp.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label26);
            this.panel4.Controls.Add(this.FrpServerAddrtextBox);
            this.panel4.Controls.Add(this.FrpServerCMDTextBox);
            this.panel4.Controls.Add(this.label24);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // FrpServerAddrtextBox
            // 
            resources.ApplyResources(this.FrpServerAddrtextBox, "FrpServerAddrtextBox");
            this.FrpServerAddrtextBox.Name = "FrpServerAddrtextBox";
            // 
            // FrpServerCMDTextBox
            // 
            resources.ApplyResources(this.FrpServerCMDTextBox, "FrpServerCMDTextBox");
            this.FrpServerCMDTextBox.Name = "FrpServerCMDTextBox";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // Panel_VirtualSerialPort
            // 
            this.Panel_VirtualSerialPort.BackColor = System.Drawing.Color.White;
            this.Panel_VirtualSerialPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_VirtualSerialPort.Controls.Add(this.panelImageVCOM0);
            this.Panel_VirtualSerialPort.Controls.Add(this.label65);
            this.Panel_VirtualSerialPort.Controls.Add(this.panelImageVCOM1);
            this.Panel_VirtualSerialPort.Controls.Add(this.groupBox1);
            this.Panel_VirtualSerialPort.Controls.Add(this.buttonVirtualSerialEnable);
            this.Panel_VirtualSerialPort.Controls.Add(this.label23);
            this.Panel_VirtualSerialPort.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.Panel_VirtualSerialPort, "Panel_VirtualSerialPort");
            this.Panel_VirtualSerialPort.Name = "Panel_VirtualSerialPort";
            // 
            // panelImageVCOM0
            // 
            this.panelImageVCOM0.BackgroundImage = global::ABox.Resources.ResourceFile.断开的串口;
            resources.ApplyResources(this.panelImageVCOM0, "panelImageVCOM0");
            this.panelImageVCOM0.Name = "panelImageVCOM0";
            // 
            // label65
            // 
            resources.ApplyResources(this.label65, "label65");
            this.label65.Name = "label65";
            // 
            // panelImageVCOM1
            // 
            this.panelImageVCOM1.BackgroundImage = global::ABox.Resources.ResourceFile.断开的串口;
            resources.ApplyResources(this.panelImageVCOM1, "panelImageVCOM1");
            this.panelImageVCOM1.Name = "panelImageVCOM1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.IfVirtualSerialPortCheckBox1);
            this.groupBox1.Controls.Add(this.IfVirtualSerialPortCheckBox0);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // IfVirtualSerialPortCheckBox1
            // 
            resources.ApplyResources(this.IfVirtualSerialPortCheckBox1, "IfVirtualSerialPortCheckBox1");
            this.IfVirtualSerialPortCheckBox1.Name = "IfVirtualSerialPortCheckBox1";
            this.IfVirtualSerialPortCheckBox1.UseVisualStyleBackColor = true;
            this.IfVirtualSerialPortCheckBox1.CheckedChanged += new System.EventHandler(this.IfVirtualSerialPortCheckBox1_CheckedChanged);
            // 
            // IfVirtualSerialPortCheckBox0
            // 
            resources.ApplyResources(this.IfVirtualSerialPortCheckBox0, "IfVirtualSerialPortCheckBox0");
            this.IfVirtualSerialPortCheckBox0.Name = "IfVirtualSerialPortCheckBox0";
            this.IfVirtualSerialPortCheckBox0.UseVisualStyleBackColor = true;
            this.IfVirtualSerialPortCheckBox0.CheckedChanged += new System.EventHandler(this.IfVirtualSerialPortCheckBox0_CheckedChanged);
            // 
            // buttonVirtualSerialEnable
            // 
            resources.ApplyResources(this.buttonVirtualSerialEnable, "buttonVirtualSerialEnable");
            this.buttonVirtualSerialEnable.Name = "buttonVirtualSerialEnable";
            this.buttonVirtualSerialEnable.UseVisualStyleBackColor = true;
            this.buttonVirtualSerialEnable.Click += new System.EventHandler(this.buttonVirtualSerialEnable_Click);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.comboBoxVirtualSerialPort0);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.comboBoxVirtualSerialPort1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBoxVirtualSerialPort0
            // 
            resources.ApplyResources(this.comboBoxVirtualSerialPort0, "comboBoxVirtualSerialPort0");
            this.comboBoxVirtualSerialPort0.FormattingEnabled = true;
            this.comboBoxVirtualSerialPort0.Name = "comboBoxVirtualSerialPort0";
            this.comboBoxVirtualSerialPort0.DropDown += new System.EventHandler(this.comboBoxVirtualSerialPort0_DropDown);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // comboBoxVirtualSerialPort1
            // 
            resources.ApplyResources(this.comboBoxVirtualSerialPort1, "comboBoxVirtualSerialPort1");
            this.comboBoxVirtualSerialPort1.FormattingEnabled = true;
            this.comboBoxVirtualSerialPort1.Name = "comboBoxVirtualSerialPort1";
            this.comboBoxVirtualSerialPort1.DropDown += new System.EventHandler(this.comboBoxVirtualSerialPort1_DropDown);
            // 
            // Panel_EnableConfig
            // 
            this.Panel_EnableConfig.BackColor = System.Drawing.Color.White;
            this.Panel_EnableConfig.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_EnableConfig.Controls.Add(this.buttonBackToLAN);
            this.Panel_EnableConfig.Controls.Add(this.buttonEnableConfig);
            this.Panel_EnableConfig.Controls.Add(this.label40);
            resources.ApplyResources(this.Panel_EnableConfig, "Panel_EnableConfig");
            this.Panel_EnableConfig.Name = "Panel_EnableConfig";
            // 
            // buttonBackToLAN
            // 
            resources.ApplyResources(this.buttonBackToLAN, "buttonBackToLAN");
            this.buttonBackToLAN.Name = "buttonBackToLAN";
            this.buttonBackToLAN.UseVisualStyleBackColor = true;
            this.buttonBackToLAN.Click += new System.EventHandler(this.buttonBackToLAN_Click);
            // 
            // buttonEnableConfig
            // 
            resources.ApplyResources(this.buttonEnableConfig, "buttonEnableConfig");
            this.buttonEnableConfig.Name = "buttonEnableConfig";
            this.buttonEnableConfig.UseVisualStyleBackColor = true;
            this.buttonEnableConfig.Click += new System.EventHandler(this.buttonEnableConfig_Click);
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // Panel_ABoxInfo
            // 
            this.Panel_ABoxInfo.BackColor = System.Drawing.Color.White;
            this.Panel_ABoxInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel_ABoxInfo.Controls.Add(this.label58);
            this.Panel_ABoxInfo.Controls.Add(this.label47);
            this.Panel_ABoxInfo.Controls.Add(this.label48);
            this.Panel_ABoxInfo.Controls.Add(this.label53);
            this.Panel_ABoxInfo.Controls.Add(this.Sf1PasswordTextBox);
            resources.ApplyResources(this.Panel_ABoxInfo, "Panel_ABoxInfo");
            this.Panel_ABoxInfo.Name = "Panel_ABoxInfo";
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.Name = "label58";
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label47.Name = "label47";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // 
            // Sf1PasswordTextBox
            // 
            resources.ApplyResources(this.Sf1PasswordTextBox, "Sf1PasswordTextBox");
            this.Sf1PasswordTextBox.Name = "Sf1PasswordTextBox";
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.TitleLabel.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.TitleLabel.Name = "TitleLabel";
            // 
            // aBoxFormTimer
            // 
            this.aBoxFormTimer.Interval = 45;
            // 
            // menuStripABox
            // 
            resources.ApplyResources(this.menuStripABox, "menuStripABox");
            this.menuStripABox.BackColor = System.Drawing.Color.Transparent;
            this.menuStripABox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件FToolStripMenuItem,
            this.工具TToolStripMenuItem,
            this.帮助HToolStripMenuItem});
            this.menuStripABox.Name = "menuStripABox";
            // 
            // 文件FToolStripMenuItem
            // 
            this.文件FToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导入ToolStripMenuItem,
            this.导出ToolStripMenuItem,
            this.toolStripSeparator,
            this.退出XToolStripMenuItem});
            this.文件FToolStripMenuItem.Name = "文件FToolStripMenuItem";
            resources.ApplyResources(this.文件FToolStripMenuItem, "文件FToolStripMenuItem");
            // 
            // 导入ToolStripMenuItem
            // 
            this.导入ToolStripMenuItem.Name = "导入ToolStripMenuItem";
            resources.ApplyResources(this.导入ToolStripMenuItem, "导入ToolStripMenuItem");
            this.导入ToolStripMenuItem.Click += new System.EventHandler(this.导入ToolStripMenuItem_Click);
            // 
            // 导出ToolStripMenuItem
            // 
            this.导出ToolStripMenuItem.Name = "导出ToolStripMenuItem";
            resources.ApplyResources(this.导出ToolStripMenuItem, "导出ToolStripMenuItem");
            this.导出ToolStripMenuItem.Click += new System.EventHandler(this.导出ToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // 退出XToolStripMenuItem
            // 
            this.退出XToolStripMenuItem.Name = "退出XToolStripMenuItem";
            resources.ApplyResources(this.退出XToolStripMenuItem, "退出XToolStripMenuItem");
            this.退出XToolStripMenuItem.Click += new System.EventHandler(this.退出XToolStripMenuItem_Click);
            // 
            // 工具TToolStripMenuItem
            // 
            this.工具TToolStripMenuItem.Name = "工具TToolStripMenuItem";
            resources.ApplyResources(this.工具TToolStripMenuItem, "工具TToolStripMenuItem");
            // 
            // 帮助HToolStripMenuItem
            // 
            this.帮助HToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.帮助ToolStripMenuItem,
            this.关于AToolStripMenuItem});
            this.帮助HToolStripMenuItem.Name = "帮助HToolStripMenuItem";
            resources.ApplyResources(this.帮助HToolStripMenuItem, "帮助HToolStripMenuItem");
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            resources.ApplyResources(this.帮助ToolStripMenuItem, "帮助ToolStripMenuItem");
            this.帮助ToolStripMenuItem.Click += new System.EventHandler(this.帮助ToolStripMenuItem_Click);
            // 
            // 关于AToolStripMenuItem
            // 
            this.关于AToolStripMenuItem.Name = "关于AToolStripMenuItem";
            resources.ApplyResources(this.关于AToolStripMenuItem, "关于AToolStripMenuItem");
            this.关于AToolStripMenuItem.Click += new System.EventHandler(this.关于AToolStripMenuItem_Click);
            // 
            // toolTipABox
            // 
            this.toolTipABox.ShowAlways = true;
            // 
            // cMSpDataMonitorDevice
            // 
            this.cMSpDataMonitorDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除设备ToolStripMenuItem,
            this.配置设备ToolStripMenuItem,
            this.toolStripSeparator1,
            this.添加指令ToolStripMenuItem});
            this.cMSpDataMonitorDevice.Name = "cMSpDataMonitorDevice";
            resources.ApplyResources(this.cMSpDataMonitorDevice, "cMSpDataMonitorDevice");
            // 
            // 删除设备ToolStripMenuItem
            // 
            this.删除设备ToolStripMenuItem.Name = "删除设备ToolStripMenuItem";
            resources.ApplyResources(this.删除设备ToolStripMenuItem, "删除设备ToolStripMenuItem");
            this.删除设备ToolStripMenuItem.Click += new System.EventHandler(this.删除设备ToolStripMenuItem_Click);
            // 
            // 配置设备ToolStripMenuItem
            // 
            this.配置设备ToolStripMenuItem.Name = "配置设备ToolStripMenuItem";
            resources.ApplyResources(this.配置设备ToolStripMenuItem, "配置设备ToolStripMenuItem");
            this.配置设备ToolStripMenuItem.Click += new System.EventHandler(this.配置设备ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // 添加指令ToolStripMenuItem
            // 
            this.添加指令ToolStripMenuItem.Name = "添加指令ToolStripMenuItem";
            resources.ApplyResources(this.添加指令ToolStripMenuItem, "添加指令ToolStripMenuItem");
            this.添加指令ToolStripMenuItem.Click += new System.EventHandler(this.添加指令ToolStripMenuItem_Click);
            // 
            // contextMenuStripIcon
            // 
            this.contextMenuStripIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.退出虚拟串口ToolStripMenuItem,
            this.退出VPNToolStripMenuItem,
            this.打开USB透传ToolStripMenuItem});
            this.contextMenuStripIcon.Name = "contextMenuStripIcon";
            resources.ApplyResources(this.contextMenuStripIcon, "contextMenuStripIcon");
            // 
            // 退出虚拟串口ToolStripMenuItem
            // 
            this.退出虚拟串口ToolStripMenuItem.Name = "退出虚拟串口ToolStripMenuItem";
            resources.ApplyResources(this.退出虚拟串口ToolStripMenuItem, "退出虚拟串口ToolStripMenuItem");
            this.退出虚拟串口ToolStripMenuItem.Click += new System.EventHandler(this.退出虚拟串口ToolStripMenuItem_Click);
            // 
            // 退出VPNToolStripMenuItem
            // 
            this.退出VPNToolStripMenuItem.Name = "退出VPNToolStripMenuItem";
            resources.ApplyResources(this.退出VPNToolStripMenuItem, "退出VPNToolStripMenuItem");
            this.退出VPNToolStripMenuItem.Click += new System.EventHandler(this.退出VPNToolStripMenuItem_Click);
            // 
            // 打开USB透传ToolStripMenuItem
            // 
            this.打开USB透传ToolStripMenuItem.Name = "打开USB透传ToolStripMenuItem";
            resources.ApplyResources(this.打开USB透传ToolStripMenuItem, "打开USB透传ToolStripMenuItem");
            this.打开USB透传ToolStripMenuItem.Click += new System.EventHandler(this.打开USB透传ToolStripMenuItem_Click);
            // 
            // notifyIconMainForm
            // 
            this.notifyIconMainForm.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIconMainForm.ContextMenuStrip = this.contextMenuStripIcon;
            resources.ApplyResources(this.notifyIconMainForm, "notifyIconMainForm");
            // 
            // ABoxConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.menuStripABox);
            this.Controls.Add(this.TitleLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStripABox;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ABoxConfigForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ABoxConfigForm_FormClosing);
            this.Load += new System.EventHandler(this.ABoxConfigForm_Load);
            this.cMSpDataMonitorInterface.ResumeLayout(false);
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.Panel_Update.ResumeLayout(false);
            this.Panel_Update.PerformLayout();
            this.Panel_InitABox.ResumeLayout(false);
            this.Panel_InitABox.PerformLayout();
            this.Panel_VPN.ResumeLayout(false);
            this.Panel_VPN.PerformLayout();
            this.Panel_Serial.ResumeLayout(false);
            this.Panel_Serial.PerformLayout();
            this.tabPageSerial.ResumeLayout(false);
            this.tabPage_COM0.ResumeLayout(false);
            this.panelTtys0.ResumeLayout(false);
            this.panelTtys0.PerformLayout();
            this.tabPage_COM1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.Panel_DataMonitoring.ResumeLayout(false);
            this.Panel_DataMonitoring.PerformLayout();
            this.panel_Device.ResumeLayout(false);
            this.panel_Device.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CommandDataGridViewDevice)).EndInit();
            this.panel_SysInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSysInfoList)).EndInit();
            this.panel_All.ResumeLayout(false);
            this.panel_All.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAllCmd)).EndInit();
            this.Panel_WAN.ResumeLayout(false);
            this.Panel_WAN.PerformLayout();
            this.StaModeGroupBox.ResumeLayout(false);
            this.StaModeGroupBox.PerformLayout();
            this.WANGroupBox.ResumeLayout(false);
            this.WANGroupBox.PerformLayout();
            this.Panel_LAN.ResumeLayout(false);
            this.Panel_LAN.PerformLayout();
            this.LANGroupBox.ResumeLayout(false);
            this.LANGroupBox.PerformLayout();
            this.groupBox_AP.ResumeLayout(false);
            this.groupBox_AP.PerformLayout();
            this.Panel_WorkMode.ResumeLayout(false);
            this.Panel_WorkMode.PerformLayout();
            this.panelLinkMode.ResumeLayout(false);
            this.panelLinkMode.PerformLayout();
            this.Panel_VirtualUSB.ResumeLayout(false);
            this.Panel_VirtualUSB.PerformLayout();
            this.Panel_Server.ResumeLayout(false);
            this.Panel_Server.PerformLayout();
            this.tabControlServerConfig.ResumeLayout(false);
            this.tabPageXNet.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPageFrp.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.Panel_VirtualSerialPort.ResumeLayout(false);
            this.Panel_VirtualSerialPort.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.Panel_EnableConfig.ResumeLayout(false);
            this.Panel_EnableConfig.PerformLayout();
            this.Panel_ABoxInfo.ResumeLayout(false);
            this.Panel_ABoxInfo.PerformLayout();
            this.menuStripABox.ResumeLayout(false);
            this.menuStripABox.PerformLayout();
            this.cMSpDataMonitorDevice.ResumeLayout(false);
            this.contextMenuStripIcon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
