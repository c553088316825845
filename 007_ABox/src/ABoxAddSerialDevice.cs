/*
 * Two parts: a dialog that adds or edits a serial device node, and DeviceFormLayout, the helpers
 * both device dialogs share. The serial dialog follows the same pattern as the Ethernet one, with
 * deviceNode null when adding. Its address is only the station number, and its interface and
 * protocol come from the two public labels the caller fills in. DeviceFormLayout.Build places
 * controls as caption/control pairs and wires the OK handler. CheckDeviceName keeps names unique
 * across the tree's device level, and AddDeviceNode attaches a finished tag as a new child node.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MultiLanguage;

namespace ABox
{
    /// <summary>
    /// 添加/配置串口设备：设备名称、站号、连接标志(SD)
    /// </summary>
    public class ABoxAddSerialDevice : Form
    {
        public TreeNode FatherNode;                     //通信口节点（添加时）
        public TreeView FatherTreeView;                 //设备树
        public ContextMenuStrip DeviceContextMenuStrip; //设备节点右键菜单
        public Label labelInterface;
        public Label labellabelCommuProtocol;

        private TreeNode deviceNode = null;             //被配置的设备节点（配置时）
        /// <summary>
        /// Set only by InputDeviceInfo, so it stays null when adding; only the edit branch of the
        /// OK handler uses it.
        /// </summary>
        private CDataMonitor dataMonitor = null;
        private TextBox textBoxDeviceName;
        private NumericUpDown numericUpDownStation;
        private NumericUpDown numericUpDownLinkFlag;

        public ABoxAddSerialDevice()
        {
            labelInterface = new Label();
            labellabelCommuProtocol = new Label();
            textBoxDeviceName = new TextBox();
            textBoxDeviceName.Name = "textBoxDeviceName";
            numericUpDownStation = new NumericUpDown();
            numericUpDownStation.Name = "numericUpDownStation";
            numericUpDownLinkFlag = new NumericUpDown();
            numericUpDownLinkFlag.Name = "numericUpDownLinkFlag";
            // Minimum is raised to 1, which also lifts the default Value of 0 to 1, so the station
            // starts at 1 within 1..247.
            numericUpDownStation.Minimum = 1;
            numericUpDownStation.Maximum = 247;
            numericUpDownLinkFlag.Maximum = 9999;
            numericUpDownLinkFlag.Value = 200;
            DeviceFormLayout.Build(this, Language.GetString("添加串口设备", "Serial device"), new Control[] {
                DeviceFormLayout.Caption(Language.GetString("通信口：", "Interface:")), labelInterface,
                DeviceFormLayout.Caption(Language.GetString("通信协议：", "Protocol:")), labellabelCommuProtocol,
                DeviceFormLayout.Caption(Language.GetString("设备名称：", "Device name:")), textBoxDeviceName,
                DeviceFormLayout.Caption(Language.GetString("站号：", "Station:")), numericUpDownStation,
                DeviceFormLayout.Caption(Language.GetString("连接标志(SD)：", "Link flag (SD):")), numericUpDownLinkFlag },
                new EventHandler(buttonEnsure_Click));
        }

        /// <summary>
        /// 配置已有设备：显示设备信息，确定后修改设备及其指令
        /// </summary>
        public void InputDeviceInfo(TreeNode _deviceNode, CDataMonitor _dataMonitor)
        {
            deviceNode = _deviceNode;
            dataMonitor = _dataMonitor;
            DeviceNodeTag tag = _deviceNode.Tag as DeviceNodeTag;
            textBoxDeviceName.Text = tag.deviceName;
            // For serial devices deviceAddr holds only the station number, e.g. "5"; non-numeric
            // text or a value outside 1..247 throws here.
            numericUpDownStation.Value = decimal.Parse(tag.deviceAddr);
            numericUpDownLinkFlag.Value = decimal.Parse(tag.linkFlag);
        }

        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            string deviceName = textBoxDeviceName.Text.Trim();
            TreeView treeView = deviceNode != null ? deviceNode.TreeView : FatherTreeView;
            // Only the name is validated; the station and link flag are kept in range by their
            // controls.
            string error = DeviceFormLayout.CheckDeviceName(treeView, deviceName, deviceNode);
            if (error != null)
            {
                MessageBox.Show(error);
                return;
            }
            if (deviceNode != null)
            {
                //配置设备
                DeviceNodeTag tag = deviceNode.Tag as DeviceNodeTag;
                string oldDeviceName = tag.deviceName;
                tag.deviceName = deviceName;
                tag.deviceAddr = numericUpDownStation.Value.ToString();
                tag.linkFlag = numericUpDownLinkFlag.Value.ToString();
                deviceNode.Text = deviceName;
                dataMonitor.ConfigDeviceCmd(oldDeviceName, tag);
            }
            else
            {
                //添加设备
                DeviceNodeTag tag = new DeviceNodeTag();
                // Interface and protocol are copied from the labels the caller filled in before
                // showing the dialog.
                tag.interfaceName = labelInterface.Text;
                tag.showProtocol = labellabelCommuProtocol.Text;
                tag.deviceName = deviceName;
                tag.deviceAddr = numericUpDownStation.Value.ToString();
                tag.linkFlag = numericUpDownLinkFlag.Value.ToString();
                DeviceFormLayout.AddDeviceNode(FatherNode, FatherTreeView, DeviceContextMenuStrip, tag);
            }
            Close();
        }
    }

    /// <summary>
    /// 设备对话框的公共部分：布局、名称检查、添加设备节点
    /// </summary>
    internal static class DeviceFormLayout
    {
        /// <summary>
        /// AutoSize lets a caption in either language take its natural width.
        /// </summary>
        public static Label Caption(string _text)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = _text;
            return label;
        }

        /// <summary>
        /// 两列布局：说明文字与输入控件成对，末尾为确定/取消按钮
        /// </summary>
        public static void Build(Form _form, string _title, Control[] _pairs, EventHandler _ensure)
        {
            // Each pass takes one caption and its control, so _pairs must hold an even number of
            // controls. Example: five pairs put rows at y 16, 48, 80, 112 and 144 and leave y at
            // 176. The buttons then sit at 182 and the client area becomes 340 by 224.
            int y = 16;
            for (int i = 0; i < _pairs.Length; i += 2)
            {
                // Captions sit 4 pixels lower than their controls so they line up with the text
                // inside them.
                _pairs[i].Location = new Point(16, y + 4);
                _pairs[i + 1].Location = new Point(140, y);
                _pairs[i + 1].Size = new Size(180, 21);
                _form.Controls.Add(_pairs[i]);
                _form.Controls.Add(_pairs[i + 1]);
                y += 32;
            }
            Button buttonEnsure = new Button();
            buttonEnsure.Name = "buttonEnsure";
            buttonEnsure.Location = new Point(130, y + 6);
            buttonEnsure.Size = new Size(90, 26);
            buttonEnsure.Text = Language.GetString("确定", "OK");
            // OK runs the dialog's own handler, which closes the form itself on success; Cancel
            // only closes.
            buttonEnsure.Click += _ensure;
            Button buttonCancel = new Button();
            buttonCancel.Location = new Point(230, y + 6);
            buttonCancel.Size = new Size(90, 26);
            buttonCancel.Text = Language.GetString("取消", "Cancel");
            buttonCancel.Click += delegate { _form.Close(); };
            _form.Controls.Add(buttonEnsure);
            _form.Controls.Add(buttonCancel);
            _form.ClientSize = new Size(340, y + 48);
            _form.FormBorderStyle = FormBorderStyle.FixedDialog;
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.Text = _title;
        }

        /// <summary>
        /// 设备名称不能为空、不能含'_'（指令名为 设备名_指令名），且在设备树中唯一
        /// </summary>
        public static string CheckDeviceName(TreeView _treeView, string _deviceName, TreeNode _self)
        {
            // Names are compared exactly, and callers pass a trimmed name, so leading and trailing
            // spaces do not count.
            if (_deviceName == "" || _deviceName.Contains("_"))
            {
                return Language.GetString("设备名称不能为空，且不能包含\"_\"。", "The device name must not be empty nor hold \"_\".");
            }
            // Only two levels are searched: interface nodes at the root and their direct children.
            foreach (TreeNode interfaceNode in _treeView.Nodes)
            {
                foreach (TreeNode node in interfaceNode.Nodes)
                {
                    DeviceNodeTag tag = node.Tag as DeviceNodeTag;
                    // Skipping _self lets an edited device keep its own name; nodes without a
                    // DeviceNodeTag are ignored.
                    if (node != _self && tag != null && tag.deviceName == _deviceName)
                    {
                        return Language.GetString("设备名称已存在。", "The device name already exists.");
                    }
                }
            }
            // A null result means the name is acceptable; otherwise the text is the message to
            // show.
            return null;
        }

        /// <summary>
        /// 在通信口节点下添加设备节点
        /// </summary>
        public static void AddDeviceNode(TreeNode _fatherNode, TreeView _treeView, ContextMenuStrip _deviceContextMenuStrip, DeviceNodeTag _tag)
        {
            TreeNode node = new TreeNode(_tag.deviceName);
            // All device nodes share this Name; the device name itself is in Text and in the Tag.
            node.Name = "Node_Device";
            node.Tag = _tag;
            node.ImageKey = "大设备.ico";
            node.SelectedImageKey = "大设备.ico";
            node.ContextMenuStrip = _deviceContextMenuStrip;
            // Expanding the parent and selecting the new node makes the new device visible and
            // current in the tree.
            _fatherNode.Nodes.Add(node);
            _fatherNode.Expand();
            _treeView.SelectedNode = node;
        }
    }
}
