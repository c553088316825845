/*
 * Shows the devices of one CAN bus in a docked grid and handles the row menu commands (configure,
 * delete, clone) and cell clicks. The form owns a CanBus, adds a master device to it on load and
 * hands the same bus to the object-link form. Each row keeps its Device in Tag, except row 0,
 * whose Tag holds a bool that clicking its first cell flips. The menu handlers act on
 * SelectedRows[0], which the right-click handler sets. After any change they call the shared
 * RefreshUIShow methods so the list and the object-link views match the bus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using COBox.COBox配置程序.数据层;

namespace COBox.COBox配置程序.UI层
{
    public partial class DeviceListForm : DockContent
    {
        /// <summary>
        /// Load passes this same instance to ObjLinkFormInstance.Bus, so both forms read and change
        /// one set of devices.
        /// </summary>
        public CanBus CanBus = new CanBus("CAN总线");

        public DeviceListForm()
        {
            InitializeComponent();
        }

        private void DeviceListForm_Load(object sender, EventArgs e)
        {
            // The master is built from a fixed identity array. The delete handler uses the
            // identical array, so resetting the master recreates the same device.
            DeviceIdInfo masterIdInfo = new DeviceIdInfo(new uint[] { 4u, 2232631606u, 1311745u, 0u, 0u });
            CanBus.AddDeviceWithCobIdPdoMapInfo(masterIdInfo, (byte)1, true);
            // The list is rebuilt from the bus before the object-link form is given the bus.
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_DeviceList2();
            COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Bus = CanBus;
        }

        /// <summary>
        /// When the MDI parent closes, SureClose decides whether the close is cancelled. For any
        /// other reason the form is only hidden and the close cancelled, so the instance and its
        /// bus stay alive and can be shown again.
        /// </summary>
        private void DeviceListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                if (COBoxCfg.COBoxMainInstance.COBoxConfigFormInstance.SureClose)
                {
                    e.Cancel = true;
                }
                if (COBoxCfg.COBoxMainInstance.COBoxConfigFormInstance.SubWinCloseFlag)
                {
                    return;
                }
            }
            else
            {
                this.Hide();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Opens the device dialog modally, and refreshes only when it returns OK. A master change
        /// also refreshes the object-link combo box (if that form has a bus) and reloads the master
        /// side. A slave change refreshes the slave side.
        /// </summary>
        private void 配置ToolStripMenuItem_Click_DGV(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridViewDeviceList.SelectedRows[0];
            Device device = (Device)row.Tag;
            DeviceCfgForm cfgForm = new DeviceCfgForm(device, DeviceCfgFormInitType.ConfigDevice);
            if (cfgForm.ShowDialog() == DialogResult.OK)
            {
                if (device.IsMaster)
                {
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_DeviceList2();
                    if (COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Bus != null)
                    {
                        COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_ComboBox_Show(COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Bus);
                    }
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMLoad();
                }
                else
                {
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_DeviceList2();
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSChanged();
                }
            }
        }

        /// <summary>
        /// The master is never removed outright. After the user confirms, it is deleted and
        /// re-added with its fixed identity, then every view refreshes. Cancel returns with nothing
        /// changed.
        /// </summary>
        private void 删除ToolStripMenuItem_Click_DGV(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridViewDeviceList.SelectedRows[0];
            Device device = (Device)row.Tag;
            if (device.IsMaster)
            {
                DialogResult result = MessageBox.Show(MultiLanguage.Language.GetString("主站不会被删除，但是其内容会被初始化,是否确认？", "Master can't be delete,but it's info will be initial again.Are you sure？"), "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (result == DialogResult.OK)
                {
                    CanBus.DelDevice(device.NodeID);
                    DeviceIdInfo masterIdInfo = new DeviceIdInfo(new uint[] { 4u, 2232631606u, 1311745u, 0u, 0u });
                    CanBus.AddDeviceWithCobIdPdoMapInfo(masterIdInfo, (byte)1, true);
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshAll();
                }
                else
                {
                    return;
                }
            }
            else
            {
                // The RPDO and TPDO rows tied to this node are collected before DelDevice runs.
                // The smart refreshes below are then given those rows to update.
                List<DataGridViewRow> rpdoRows = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.GetRelateRows_MR(device.NodeID);
                List<DataGridViewRow> tpdoRows = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.GetRelateRows_MT(device.NodeID);
                CanBus.DelDevice(device.NodeID);
                dataGridViewDeviceList.Rows.Remove(row);
                // Clears the object-link form's slave, since it may be the device just removed.
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.DeviceS = null;
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(rpdoRows, COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA);
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(tpdoRows, COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA);
                if (COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Bus != null)
                {
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_ComboBox_Show(COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Bus);
                }
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSChanged();
            }
        }

        /// <summary>
        /// Only slaves can be cloned. The copy from SlaveClone is edited in clone mode, and the
        /// list is rebuilt only if the dialog returns OK.
        /// </summary>
        private void 克隆从站ToolStripMenuItem_Click_DGV(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridViewDeviceList.SelectedRows[0];
            Device device = (Device)row.Tag;
            if (device.IsMaster)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("【主站】不能被克隆", "Master cannot be cloned "));
            }
            else
            {
                Device clone = device.SlaveClone();
                DeviceCfgForm cfgForm = new DeviceCfgForm(clone, DeviceCfgFormInitType.CloneSlaveDevice);
                if (cfgForm.ShowDialog() == DialogResult.OK)
                {
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_DeviceList2();
                }
            }
        }

        /// <summary>
        /// A right-click on a data cell selects only that row, so the menu handlers reading
        /// SelectedRows[0] act on the row under the cursor.
        /// </summary>
        private void dataGridViewDeviceList_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                dataGridViewDeviceList.ClearSelection();
                dataGridViewDeviceList.Rows[e.RowIndex].Selected = true;
                // Mono is detected by whether the Mono.Runtime type exists. In that case the row's
                // menu, if it has one, is shown at the cursor here.
                if (Type.GetType("Mono.Runtime") != null && dataGridViewDeviceList.Rows[e.RowIndex].ContextMenuStrip != null)//Mono不弹出行的右键菜单
                {
                    dataGridViewDeviceList.Rows[e.RowIndex].ContextMenuStrip.Show(Cursor.Position);
                }
            }
        }

        private void dataGridViewDeviceList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only cell (0,0) toggles row 0's bool Tag, then the list is rebuilt.
            if (e.RowIndex == 0 && e.ColumnIndex == 0)
            {
                if ((bool)dataGridViewDeviceList.Rows[e.RowIndex].Tag)
                {
                    dataGridViewDeviceList.Rows[e.RowIndex].Tag = false;
                }
                else
                {
                    dataGridViewDeviceList.Rows[e.RowIndex].Tag = true;
                }
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_DeviceList2();
            }
            else
            {
                // Header clicks (RowIndex -1) and rows without a Tag are ignored.
                if (e.RowIndex < 0 || dataGridViewDeviceList.Rows[e.RowIndex].Tag == null)
                {
                    return;
                }
                // A device matching the current master by node ID and EDS device name is not taken
                // as the slave. Any exception also returns. For example, clicking column 2 of row
                // 0 casts its bool Tag to Device and throws, so the row is ignored.
                try
                {
                    Device device = (Device)dataGridViewDeviceList.Rows[e.RowIndex].Tag;
                    if (device.NodeID == COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.DeviceM.NodeID && device.Eds.GetDeviceName() == COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.DeviceM.Eds.GetDeviceName())
                    {
                        return;
                    }
                }
                catch
                {
                    return;
                }
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.DeviceS = (Device)dataGridViewDeviceList.Rows[e.RowIndex].Tag;
            }
        }
    }
}
