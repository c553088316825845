using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ABox;
using IPBox;
using Xunit;
using static Tests.FormDriver;
using static Tests.ABoxSession;

namespace Tests
{
    [Collection("ABox")]
    public class ABoxDataMonitorTests
    {
        /// <summary>The data-monitoring page of a linked box, as its menu node shows it.</summary>
        static ABoxConfigForm OpenDataMonitoring(out TreeView tree)
        {
            ABoxConfigForm form = Link(false, Id);
            // Nodes.Find searches the whole tree; indexing [0] throws if the menu has no such
            // node.
            ClickNode(form, "MenuTreeView_NodeMouseClick", Find<TreeView>(form, "MenuTreeView").Nodes.Find("Node_DataMonitoring", true)[0]);
            tree = Find<TreeView>(form, "treeViewDataMonitoring");
            return form;
        }

        static void SetProtocol(ABoxConfigForm form, TreeNode port, string protocol)
        {
            // The context-menu handlers act on the selected node, so the port is selected before
            // the click.
            port.TreeView.SelectedNode = port;
            Click(form, "属性设置ToolStripMenuItem_Click");
            ConfigInterfaceForm dialog = OpenForm<ConfigInterfaceForm>();
            dialog.comboBoxCommuProtocol.SelectedItem = protocol;
            Click(dialog, "buttonEnsure_Click");
        }

        static TreeNode AddSerialDevice(ABoxConfigForm form, TreeNode port, string name, int station)
        {
            port.TreeView.SelectedNode = port;
            Click(form, "添加设备ToolStripMenuItem_Click");
            ABoxAddSerialDevice dialog = OpenForm<ABoxAddSerialDevice>();
            Find<TextBox>(dialog, "textBoxDeviceName").Text = name;
            Find<NumericUpDown>(dialog, "numericUpDownStation").Value = station;
            Click(dialog, "buttonEnsure_Click");
            // Relies on the new device being appended as the port's last child.
            return port.Nodes.Cast<TreeNode>().Last();
        }

        static TreeNode AddEthDevice(ABoxConfigForm form, TreeNode port, string name, string ip)
        {
            port.TreeView.SelectedNode = port;
            Click(form, "添加设备ToolStripMenuItem_Click");
            ABoxAddEthDevice dialog = OpenForm<ABoxAddEthDevice>();
            dialog.comboBoxCommuProtocol.SelectedItem = "ModbusTcp";
            Find<TextBox>(dialog, "textBoxDeviceName").Text = name;
            Find<IPTextBox>(dialog, "ipTextBoxDevice").Text = ip;
            Click(dialog, "buttonEnsure_Click");
            // LastOrDefault gives null when the port has no child, as after a refused add on an
            // empty port. On a port that already has devices, it would return an earlier one.
            return port.Nodes.Cast<TreeNode>().LastOrDefault();
        }

        /// <summary>Fills the add-command window; its check may keep it open.</summary>
        static ABoxAddCommandForm Command(ABoxAddCommandForm dialog, string name, string format, string obj, string offset, int num)
        {
            Find<TextBox>(dialog, "textBoxCmdName").Text = name;
            Find<ComboBox>(dialog, "comboBoxDataFormat").Text = format;
            Find<ComboBox>(dialog, "comboBoxDataObj").Text = obj;
            Find<TextBox>(dialog, "textBoxStartOffsetA").Text = offset;
            Find<NumericUpDown>(dialog, "numericUpDownDataNum").Value = num;
            Click(dialog, "buttonEnsure_Click");
            return dialog;
        }

        static ABoxAddCommandForm AddCommand(ABoxConfigForm form, TreeNode device)
        {
            device.TreeView.SelectedNode = device;
            Click(form, "添加指令ToolStripMenuItem_Click");
            return OpenForm<ABoxAddCommandForm>();
        }

        /// <summary>Selects a row and presses Delete: the key goes through the grid's key processing.</summary>
        static void PressDelete(DataGridView grid, int row)
        {
            // The current cell and the selection are both set, so the Delete key acts on this row
            // only.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
            Message keyDown = Message.Create(grid.Handle, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);   // WM_KEYDOWN
            // WndProc is protected, so it is reached by reflection. Sending WM_KEYDOWN this way
            // runs the grid's own key handling rather than calling a handler directly.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { keyDown });
        }

        static string[] Row(DataGridView grid, int row)
        {
            // Every one of the first five cells must hold a value; a null cell, as in the new row,
            // throws here.
            return grid.Rows[row].Cells.Cast<DataGridViewCell>().Take(5).Select(c => c.Value.ToString()).ToArray();
        }

        [Fact]
        public void EditsInterfacesDevicesAndCommandsAndRejectsABadCommand()
        {
            Start();
            try
            {
                TreeView tree;
                ABoxConfigForm form = OpenDataMonitoring(out tree);
                TreeNode com0 = tree.Nodes["Node_InterfaceCOM0"];
                TreeNode eth = tree.Nodes["Node_InterfaceEth"];
                tree.SelectedNode = com0;
                // With no protocol on the port, adding a device is refused with a message instead
                // of a dialog.
                Click(form, "添加设备ToolStripMenuItem_Click");
                Assert.Equal("Please configure the protocol first.", Messages.Last());
                SetProtocol(form, com0, "ModbusRtu");
                Assert.Equal("ModbusRtu", com0.Tag);

                TreeNode meter = AddSerialDevice(form, com0, "Meter", 3);
                DeviceNodeTag tag = (DeviceNodeTag)meter.Tag;
                Assert.Equal("Meter COM0 ModbusRtu 3 200", string.Join(" ", meter.Text, tag.interfaceName, tag.showProtocol, tag.deviceAddr, tag.linkFlag));
                Assert.Equal("Node_Device", meter.Name);
                ClickNode(form, "treeViewDataMonitoring_NodeMouseClick", meter);

                // The check refuses this offset. The window stays open, so the same dialog is
                // filled again below.
                ABoxAddCommandForm dialog = Command(AddCommand(form, meter), "Volts", "Word", "_4x", "65535", 2);
                Assert.Equal("Num error: over limit.", Messages.Last());
                Assert.True(dialog.Visible);
                // For Word data the count is capped at 125.
                Assert.Equal(125, Find<NumericUpDown>(dialog, "numericUpDownDataNum").Maximum);
                Command(dialog, "Volts", "Word", "_4x", "100", 2);
                Assert.False(dialog.Visible);
                Command(AddCommand(form, meter), "Alarm", "Bit", "_1x", "8", 16);
                DataGridView grid = form.CommandDataGridViewDevice;
                // The last column counts positions from zero to num-1: 2 words give D(0-1), 16
                // bits give M(0-15).
                Assert.Equal(new[] { "Volts", "ModbusRtu", "_4x100", "2", "D(0-1)" }, Row(grid, 0));
                Assert.Equal(new[] { "Alarm", "ModbusRtu", "_1x8", "16", "M(0-15)" }, Row(grid, 1));

                // edit the first command (double click on its row), delete the second
                Click(form, "CommandDataGridViewDevice_CellMouseDoubleClick", new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
                Command(OpenForm<ABoxAddCommandForm>(), "Volts", "Word", "_4x", "100", 4);
                // After the count is edited from 2 to 4, the range becomes D(0-3).
                Assert.Equal(new[] { "Volts", "ModbusRtu", "_4x100", "4", "D(0-3)" }, Row(grid, 0));
                PressDelete(grid, 1);
                // The grid's new row is left out of the count.
                Assert.Equal(1, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));

                // edit the serial device: its commands follow
                tree.SelectedNode = meter;
                Click(form, "配置设备ToolStripMenuItem_Click");
                ABoxAddSerialDevice edit = OpenForm<ABoxAddSerialDevice>();
                Assert.Equal("Meter", Find<TextBox>(edit, "textBoxDeviceName").Text);
                Find<TextBox>(edit, "textBoxDeviceName").Text = "Meter2";
                Find<NumericUpDown>(edit, "numericUpDownStation").Value = 5;
                Click(edit, "buttonEnsure_Click");
                // The station number is stored as the device address.
                Assert.Equal("Meter2 5", meter.Text + " " + ((DeviceNodeTag)meter.Tag).deviceAddr);
                ClickNode(form, "treeViewDataMonitoring_NodeMouseClick", tree.Nodes["Node_All"]);
                // The one remaining command now shows the renamed device.
                Assert.Equal(new object[] { "Meter2" }, form.dataGridViewAllCmd.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                // an Ethernet device: a name in use is refused; add, edit its IP, delete it
                AddEthDevice(form, eth, "Meter2", "127.0.0.1");
                Assert.Equal("The device name already exists.", Messages.Last());
                // The refused dialog stays open and is closed before the next add.
                OpenForm<ABoxAddEthDevice>().Close();
                TreeNode drive = AddEthDevice(form, eth, "Drive", "127.0.0.1");
                // For an Ethernet device the address is IP, port and station, comma-separated; the
                // written config shows port 502 and station 1.
                Assert.Equal("Ethernet ModbusTcp 127.0.0.1,502,1", string.Join(" ", ((DeviceNodeTag)drive.Tag).interfaceName, ((DeviceNodeTag)drive.Tag).showProtocol, ((DeviceNodeTag)drive.Tag).deviceAddr));
                tree.SelectedNode = drive;
                Click(form, "配置设备ToolStripMenuItem_Click");
                ABoxAddEthDevice editEth = OpenForm<ABoxAddEthDevice>();
                Find<IPTextBox>(editEth, "ipTextBoxDevice").Text = "127.0.0.2";
                Click(editEth, "buttonEnsure_Click");
                Assert.Equal("127.0.0.2,502,1", ((DeviceNodeTag)drive.Tag).deviceAddr);
                tree.SelectedNode = drive;
                Click(form, "删除设备ToolStripMenuItem_Click");
                Assert.Empty(eth.Nodes);
                // Errors holds exceptions raised on the UI thread during the test.
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void WritesTheMonitoringToTheBoxAndReadsItBackIntoTheTree()
        {
            Start();
            try
            {
                TreeView tree;
                ABoxConfigForm form = OpenDataMonitoring(out tree);
                TreeNode com1 = tree.Nodes["Node_InterfaceCOM1"];
                SetProtocol(form, com1, "ModbusRtu");
                TreeNode meter = AddSerialDevice(form, com1, "Meter", 7);
                Command(AddCommand(form, meter), "Volts", "Word", "_3x", "10", 2);
                Command(AddCommand(form, meter), "Relay", "Bit", "_0x", "0", 4);
                TreeNode drive = AddEthDevice(form, tree.Nodes["Node_InterfaceEth"], "Drive", "127.0.0.1");
                Command(AddCommand(form, drive), "Speed", "DWord", "_4x", "0", 1);
                Command(AddCommand(form, drive), "Torque", "Word", "_4x", "4", 1);
                ClickNode(form, "treeViewDataMonitoring_NodeMouseClick", tree.Nodes["Node_All"]);
                // Row 3 is the fourth command, Torque, so it is never written to the box.
                PressDelete(form.dataGridViewAllCmd, 3);
                Click(form, "buttonEnableDataMonitor_Click");
                Assert.Equal("Success.", Messages.Last());

                XmlDocument config = BoxConfig();
                // The count covers the entries in CommandList, which can outnumber the grid's
                // rows. Entries are therefore picked by both name and type.
                Assert.Equal("5", Text(config, "ABoxInfo/DataMonitor/CommandNum"));
                // _3x is written as InReg, _0x as Coil and _4x as Reg; COM1 becomes ttyS1.
                Assert.Equal("Read Meter_Volts ModbusRtu InReg 10 2 ttyS1 7", CommandText(config, "Meter_Volts", "Read"));
                Assert.Equal("Write Meter_Relay ModbusRtu Coil 0 4 ttyS1 7", CommandText(config, "Meter_Relay", "Write"));
                Assert.Equal("Read Drive_Speed ModbusTcp Reg 0 1 Ethernet 1", CommandText(config, "Drive_Speed", "Read"));
                Assert.Equal("127.0.0.1 502", Text(config, "ABoxInfo/DataMonitor/CommandList/*[CmdName='Drive_Speed']/Net_Ip") + " " + Text(config, "ABoxInfo/DataMonitor/CommandList/*[CmdName='Drive_Speed']/Net_Port"));

                // linked again: the tree and the commands come from the box
                form.PartClose = true;
                form.Close();
                // Lets the close finish before linking again.
                Pump(200);
                // A fresh link rebuilds the tree from the box, not from the closed form.
                form = OpenDataMonitoring(out tree);
                com1 = tree.Nodes["Node_InterfaceCOM1"];
                Assert.Equal("ModbusRtu", com1.Tag);
                Assert.Equal("Meter 7", com1.Nodes[0].Text + " " + ((DeviceNodeTag)com1.Nodes[0].Tag).deviceAddr);
                Assert.Equal("Drive 127.0.0.1,502,1", tree.Nodes["Node_InterfaceEth"].Nodes[0].Text + " " + ((DeviceNodeTag)tree.Nodes["Node_InterfaceEth"].Nodes[0].Tag).deviceAddr);
                ClickNode(form, "treeViewDataMonitoring_NodeMouseClick", tree.Nodes["Node_All"]);
                // In this grid the command name is in column 2; Torque is absent because it was
                // deleted before the write.
                Assert.Equal(new[] { "Volts", "Relay", "Speed" }, form.dataGridViewAllCmd.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[2].Value));
                // One DWord spans two positions, 0 to 1.
                Assert.Equal("D0-1", form.dataGridViewAllCmd.Rows[2].Cells[4].Value);
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }

        static string CommandText(XmlDocument config, string cmdName, string cmdType)
        {
            XmlNode cmd = config.SelectSingleNode("Config/ABoxInfo/DataMonitor/CommandList/*[CmdName='" + cmdName + "' and CmdType='" + cmdType + "']");
            // The indexer yields the first child element of that name; a missing command or field
            // throws here.
            return string.Join(" ", new[] { "CmdType", "CmdName", "Protocol", "ObjName", "DeviceOffset", "Num", "SerialNo", "DeviceStation" }.Select(n => cmd[n].InnerText));
        }
    }
}
