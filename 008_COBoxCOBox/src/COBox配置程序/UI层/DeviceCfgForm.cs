/*
 * A dialog that edits one Device's name and node ID and, for a master-type EDS, three PLC map
 * start offsets, in add, configure or clone mode. Load shows panels by mode and master/slave,
 * fills the fields, snapshots the EDS with KeepCopy, and only then hooks the offset handlers, so
 * the initial values do not fire them. Each offset change is written into the device at once and
 * the range label is refreshed. OK checks that the node ID is unique on the bus, writes the values
 * back, and adds the device to the bus in add and clone modes. Any close without OK restores the
 * EDS snapshot.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MultiLanguage;
using COBox.COBox配置程序.数据层;


namespace COBox.COBox配置程序.UI层
{
    public partial class DeviceCfgForm : Form
    {
        /// <summary>
        /// Edited in place, not copied; on a close without OK only its Eds is rolled back.
        /// </summary>
        private Device ConfigDevice = null;
        /// <summary>
        /// Picks the panels shown in Load and whether OK adds the device to the bus.
        /// </summary>
        private DeviceCfgFormInitType InitType = DeviceCfgFormInitType.AddNewDevice;

        public DeviceCfgForm(Device dev, DeviceCfgFormInitType _initType)
        {
            InitializeComponent();

            ConfigDevice = dev;
            InitType = _initType;
        }

        private void DeviceCfgForm_Load(object sender, EventArgs e)
        {
            // Together with the designer minimum of 1, node IDs range from 1 to 64.
            numericUpDownNodeId.Maximum = 64;

            switch(InitType)
            {
                case DeviceCfgFormInitType.AddNewDevice:      //添加新设备
                    // In add mode a master shows only the base panel, but the offsets are still
                    // loaded, because OK writes them back through the Set methods.
                    if (ConfigDevice.Eds.IsPeltaroMaster())
                    {
                        panelBase.Visible = true;
                        panelAdvanced_Master.Visible = false;
                        panelAdvancedEx.Visible = false;
                        panelButtons.Visible = true;
                        // Height is the visible panels plus a 50-pixel margin; for example, a
                        // 120-pixel base and 40-pixel buttons give 210.
                        this.Height = panelBase.Height + panelButtons.Height + 50;

                        numericUpDownRxPDOMapStartOffset.Value = ConfigDevice.Eds.GetRxPdoPLCMapStartOffset_PELTARO();
                        numericUpDownTxPDOMapStartOffset.Value = ConfigDevice.Eds.GetTxPdoPLCMapStartOffset_PELTARO();
                        numericUpDownExInfoStartOffset.Value = ConfigDevice.Eds.GetExInfoPLCMapStartOffset_PELTARO();
                        labelRpdoInfo.Text = ConfigDevice.GetRpdoRegRange();
                        labelTpdoInfo.Text = ConfigDevice.GetTpdoRegRange();
                        labelExInfo.Text = ConfigDevice.GetExInfoRegRange();
                    }
                    else//slave
                    {
                        this.Height = panelBase.Height + panelButtons.Height + 50;
                        panelBase.Visible = true;
                        panelAdvanced_Master.Visible = false;
                        panelAdvancedEx.Visible = false;
                        panelButtons.Visible = true;
                    }
                    try
                    {
                        // Proposes a free node ID from the bus; if that throws, the message is
                        // shown and the dialog closes.
                        numericUpDownNodeId.Value = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.GetIdleNodeId();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        this.Close();
                    }
                    // A new device is named after its EDS file by default.
                    textBoxDeviceName.Text = ConfigDevice.Eds.FileName;
                    break;
                
                case DeviceCfgFormInitType.ConfigDevice:      //配置设备
                    if (ConfigDevice.Eds.IsPeltaroMaster())
                    {
                        panelBase.Visible = true;
                        panelAdvanced_Master.Visible = true;
                        panelAdvancedEx.Visible = true;
                        panelButtons.Visible = true;
                        this.Height = panelBase.Height + panelAdvanced_Master.Height + 
                            panelAdvancedEx.Height + panelButtons.Height + 50;

                        numericUpDownRxPDOMapStartOffset.Value = ConfigDevice.Eds.GetRxPdoPLCMapStartOffset_PELTARO();
                        numericUpDownTxPDOMapStartOffset.Value = ConfigDevice.Eds.GetTxPdoPLCMapStartOffset_PELTARO();
                        numericUpDownExInfoStartOffset.Value = ConfigDevice.Eds.GetExInfoPLCMapStartOffset_PELTARO();
                        labelRpdoInfo.Text = ConfigDevice.GetRpdoRegRange();
                        labelTpdoInfo.Text = ConfigDevice.GetTpdoRegRange();
                        labelExInfo.Text = ConfigDevice.GetExInfoRegRange();
                    }
                    else//slave
                    {
                        this.Height = panelBase.Height + panelButtons.Height + 50;
                        panelBase.Visible = true;
                        panelAdvanced_Master.Visible = false;
                        panelAdvancedEx.Visible = false;
                        panelButtons.Visible = true;
                    }

                    // An existing device keeps its node ID, so the control is locked; CheckInput
                    // still runs on OK.
                    numericUpDownNodeId.Enabled = false;
                    textBoxDeviceName.Text = ConfigDevice.CustomName;
                    numericUpDownNodeId.Value = ConfigDevice.NodeID;
                    break;
                
                // A clone shows only the base panel whatever the EDS type, keeps the source's
                // custom name, and gets a fresh idle node ID.
                case DeviceCfgFormInitType.CloneSlaveDevice:
                    this.Height = panelBase.Height + panelButtons.Height + 50;
                    panelBase.Visible = true;
                    panelAdvanced_Master.Visible = false;
                    panelAdvancedEx.Visible = false;
                    panelButtons.Visible = true;
                    numericUpDownNodeId.Enabled = true;

                    textBoxDeviceName.Text = ConfigDevice.CustomName;
                    try
                    {
                        numericUpDownNodeId.Value = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.GetIdleNodeId();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        this.Close();
                    }
                    break;
            }

            //保存原始副本
            ConfigDevice.Eds.KeepCopy();

            // Hooked after the values above are set, so filling the form does not call the Set
            // methods.
            numericUpDownRxPDOMapStartOffset.ValueChanged += new EventHandler(numericUpDownRxPDOMapStartOffset_ValueChanged);
            numericUpDownTxPDOMapStartOffset.ValueChanged += new EventHandler(numericUpDownTxPDOMapStartOffset_ValueChanged);
            numericUpDownExInfoStartOffset.ValueChanged += new EventHandler(numericUpDownExInfoStartOffset_ValueChanged);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Because the result is not OK, FormClosing restores the EDS copy.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            // A duplicate node ID stops the dialog here, before the device is changed.
            if (this.CheckInput() == false)
            {
                return;
            }

            //下面的代码公共
            ConfigDevice.NodeID = (byte)numericUpDownNodeId.Value;
            // Only an exactly empty name is rejected; a name made of spaces passes.
            if (textBoxDeviceName.Text == "")
            {
                MessageBox.Show(Language.GetString("请输入设备名。", "Need device name."));
                return;
            }
            ConfigDevice.CustomName = textBoxDeviceName.Text;

            if (ConfigDevice.Eds.IsPeltaroMaster())
            {
                ConfigDevice.SetRpdoRegRange((int)numericUpDownRxPDOMapStartOffset.Value);
                ConfigDevice.SetTpdoRegRange((int)numericUpDownTxPDOMapStartOffset.Value);
                ConfigDevice.SetExInfoRegRange((int)numericUpDownExInfoStartOffset.Value);
            }
            else//slave
            {
            }

            switch (InitType)
            {
                case DeviceCfgFormInitType.AddNewDevice:      //添加新设备
                    // Add and clone put the device on the bus; in configure mode the device is
                    // already there.
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.AddDeviceWithCobIdPdoMapInfo(ConfigDevice);
                    break;
                case DeviceCfgFormInitType.ConfigDevice:      //配置设备
                    break;
                case DeviceCfgFormInitType.CloneSlaveDevice:      //克隆子设备
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.AddDeviceWithCobIdPdoMapInfo(ConfigDevice);
                    break;
            }

            // An OK result makes FormClosing skip RestoreCopy, so the EDS edits are kept.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private bool CheckInput()
        {
           // Compares by reference, so the device being edited never clashes with its own node ID.
           // Configuring node 5 passes, but adding a new device as 5 fails if another device
           // already uses 5.
           foreach(Device d in COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices.Values)
           {
               if (!(d == this.ConfigDevice))
               {
                   // Values from 1 to 64 fit the byte cast unchanged.
                   if (d.NodeID == (Byte)this.numericUpDownNodeId.Value)
                   {
                       MessageBox.Show(Language.GetString("站号已经被占用。", "NodeId number already exists."));
                       return false;
                   }
               }
           }

            return true;
        }

        /// <summary>
        /// Applied at once, so the label shows the new register range while the user is still
        /// editing.
        /// </summary>
        private void numericUpDownRxPDOMapStartOffset_ValueChanged(object sender, EventArgs e)
        {
            //刷新偏移起始地址
            ConfigDevice.SetRpdoRegRange((int)numericUpDownRxPDOMapStartOffset.Value);

            //刷新未偏移RPDO寄存器范围
            labelRpdoInfo.Text = ConfigDevice.GetRpdoRegRange();
        }

        private void numericUpDownTxPDOMapStartOffset_ValueChanged(object sender, EventArgs e)
        {
            //刷新偏移起始地址
            ConfigDevice.SetTpdoRegRange((int)numericUpDownTxPDOMapStartOffset.Value);

            //刷新未偏移TPDO寄存器范围
            labelTpdoInfo.Text = ConfigDevice.GetTpdoRegRange();
        }

        private void numericUpDownExInfoStartOffset_ValueChanged(object sender, EventArgs e)
        {
            //刷新偏移起始地址
            ConfigDevice.SetExInfoRegRange((int)numericUpDownExInfoStartOffset.Value);

            //刷新扩展信息寄存器范围
            labelExInfo.Text = ConfigDevice.GetExInfoRegRange();
        }

        /// <summary>
        /// Cancel, Esc and the window's close box all leave the result not OK, so the snapshot from
        /// Load is restored.
        /// </summary>
        private void DeviceCfgForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                ConfigDevice.Eds.RestoreCopy();
            }
        }

    }
}
