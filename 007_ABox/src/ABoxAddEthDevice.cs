/*
 * Dialog that adds an Ethernet device to the device tree or edits an existing one. To add, the
 * caller sets FatherNode, FatherTreeView and DeviceContextMenuStrip before showing the form. To
 * edit, the caller calls InputDeviceInfo. deviceNode stays null when adding and holds the edited
 * node when editing, and buttonEnsure_Click branches on it. The address is stored in the node's
 * DeviceNodeTag as one string of IP, port and station joined by commas. Layout, the name check and
 * node creation come from DeviceFormLayout.
 */
using System;
using System.Windows.Forms;
using IPBox;
using MultiLanguage;

namespace ABox
{
    /// <summary>
    /// 添加/配置以太网设备：协议、设备名称、地址（IP,端口,站号）、连接标志(SD)
    /// </summary>
    public class ABoxAddEthDevice : Form
    {
        public TreeNode FatherNode;                     //以太网节点（添加时）
        public TreeView FatherTreeView;                 //设备树
        public ContextMenuStrip DeviceContextMenuStrip; //设备节点右键菜单
        public Label labelInterface;
        public ComboBox comboBoxCommuProtocol;

        private TreeNode deviceNode = null;             //被配置的设备节点（配置时）
        /// <summary>
        /// Receives the old name and the updated tag when an existing device is saved.
        /// </summary>
        private CDataMonitor dataMonitor;
        private TextBox textBoxDeviceName;
        private IPTextBox ipTextBoxDevice;
        private NumericUpDown numericUpDownPort;
        private NumericUpDown numericUpDownStation;
        private NumericUpDown numericUpDownLinkFlag;

        public ABoxAddEthDevice(CDataMonitor _dataMonitor)
        {
            dataMonitor = _dataMonitor;
            labelInterface = new Label();
            comboBoxCommuProtocol = new ComboBox();
            comboBoxCommuProtocol.Name = "comboBoxCommuProtocol";
            textBoxDeviceName = new TextBox();
            textBoxDeviceName.Name = "textBoxDeviceName";
            ipTextBoxDevice = new IPTextBox();
            ipTextBoxDevice.Name = "ipTextBoxDevice";
            numericUpDownPort = new NumericUpDown();
            numericUpDownPort.Name = "numericUpDownPort";
            numericUpDownStation = new NumericUpDown();
            numericUpDownStation.Name = "numericUpDownStation";
            numericUpDownLinkFlag = new NumericUpDown();
            numericUpDownLinkFlag.Name = "numericUpDownLinkFlag";
            comboBoxCommuProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            // Protocol choices come from the bus information for the Ethernet interface; the first
            // one is preselected when the list is not empty.
            comboBoxCommuProtocol.Items.AddRange(CBusInfoFile.GetCommuProtocolList("Ethernet").ToArray());
            if (comboBoxCommuProtocol.Items.Count > 0)
            {
                comboBoxCommuProtocol.SelectedIndex = 0;
            }
            // Defaults are port 502 within 0..65535, station 1 within 0..255 and link flag 200
            // within 0..9999; each Minimum stays at the NumericUpDown default of 0.
            numericUpDownPort.Maximum = 65535;
            numericUpDownPort.Value = 502;
            numericUpDownStation.Maximum = 255;
            numericUpDownStation.Value = 1;
            numericUpDownLinkFlag.Maximum = 9999;
            numericUpDownLinkFlag.Value = 200;
            // Build spaces the seven caption/control pairs 32 pixels apart from y 16, which puts
            // the buttons at y 246 and makes the client area 288 high.
            DeviceFormLayout.Build(this, Language.GetString("添加以太网设备", "Ethernet device"), new Control[] {
                DeviceFormLayout.Caption(Language.GetString("通信口：", "Interface:")), labelInterface,
                DeviceFormLayout.Caption(Language.GetString("通信协议：", "Protocol:")), comboBoxCommuProtocol,
                DeviceFormLayout.Caption(Language.GetString("设备名称：", "Device name:")), textBoxDeviceName,
                DeviceFormLayout.Caption(Language.GetString("IP地址：", "IP:")), ipTextBoxDevice,
                DeviceFormLayout.Caption(Language.GetString("端口：", "Port:")), numericUpDownPort,
                DeviceFormLayout.Caption(Language.GetString("站号：", "Station:")), numericUpDownStation,
                DeviceFormLayout.Caption(Language.GetString("连接标志(SD)：", "Link flag (SD):")), numericUpDownLinkFlag },
                new EventHandler(buttonEnsure_Click));
        }

        /// <summary>
        /// 配置已有设备：显示设备信息（协议不可改），确定后修改设备及其指令
        /// </summary>
        public void InputDeviceInfo(TreeNode _deviceNode)
        {
            // Setting deviceNode switches the OK handler into edit mode.
            deviceNode = _deviceNode;
            DeviceNodeTag tag = _deviceNode.Tag as DeviceNodeTag;
            // deviceAddr is read as "<ip>,<port>,<station>", e.g. "<ip>,502,1" gives port 502 and
            // station 1. Fewer than three parts, a non-number or a value outside a control's range
            // throws here.
            string[] address = tag.deviceAddr.Split(',');
            comboBoxCommuProtocol.Text = tag.showProtocol;
            // The protocol is shown but locked, and the save path never writes showProtocol back.
            comboBoxCommuProtocol.Enabled = false;
            textBoxDeviceName.Text = tag.deviceName;
            ipTextBoxDevice.InPutStrIPorMask(address[0]);
            numericUpDownPort.Value = decimal.Parse(address[1]);
            numericUpDownStation.Value = decimal.Parse(address[2]);
            numericUpDownLinkFlag.Value = decimal.Parse(tag.linkFlag);
        }

        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            string deviceName = textBoxDeviceName.Text.Trim();
            TreeView treeView = deviceNode != null ? deviceNode.TreeView : FatherTreeView;
            // Checks run in order and stop at the first error: name, then protocol, then IP. An
            // empty string from OutPutStrIPorMask counts as an invalid address.
            string error = DeviceFormLayout.CheckDeviceName(treeView, deviceName, deviceNode);
            if (error == null && comboBoxCommuProtocol.Text == "")
            {
                error = Language.GetString("请选择通信协议。", "Please choose a protocol.");
            }
            if (error == null && ipTextBoxDevice.OutPutStrIPorMask() == "")
            {
                error = Language.GetString("IP地址不合法。", "Invalid IP address.");
            }
            if (error != null)
            {
                MessageBox.Show(error);
                return;
            }
            // Rebuilds the address in the same order InputDeviceInfo splits it, so an edited
            // device reads back correctly.
            string deviceAddr = ipTextBoxDevice.OutPutStrIPorMask() + "," + numericUpDownPort.Value.ToString() + "," + numericUpDownStation.Value.ToString();
            if (deviceNode != null)
            {
                //配置设备
                DeviceNodeTag tag = deviceNode.Tag as DeviceNodeTag;
                // The old name is kept before the tag changes, because ConfigDeviceCmd receives
                // both the old name and the updated tag.
                string oldDeviceName = tag.deviceName;
                tag.deviceName = deviceName;
                tag.deviceAddr = deviceAddr;
                tag.linkFlag = numericUpDownLinkFlag.Value.ToString();
                deviceNode.Text = deviceName;
                dataMonitor.ConfigDeviceCmd(oldDeviceName, tag);
            }
            else
            {
                //添加设备
                DeviceNodeTag tag = new DeviceNodeTag();
                // Devices added here always get the interface name "Ethernet", whatever
                // labelInterface shows.
                tag.interfaceName = "Ethernet";
                tag.showProtocol = comboBoxCommuProtocol.Text;
                tag.deviceName = deviceName;
                tag.deviceAddr = deviceAddr;
                tag.linkFlag = numericUpDownLinkFlag.Value.ToString();
                DeviceFormLayout.AddDeviceNode(FatherNode, FatherTreeView, DeviceContextMenuStrip, tag);
            }
            // The form closes only after a successful save; a validation error returns earlier and
            // leaves it open.
            Close();
        }
    }
}
