/*
 * Lets the user link a chosen slave device's PDOs to the bus master's PDOs and unlink them. The
 * master's receive and transmit object lists are shown in the "A" grids and the slave's transmit
 * and receive PDOs in the "B" grids. Selecting a name in the combo box sets DeviceS, which
 * triggers a display refresh. Clicking the read-only check box in column 0 of a slave PDO row adds
 * up the lengths of the object rows that follow it, then calls BuildPdoLink or KillPdoLink, then
 * UpdateRegRanges, then the refresh routines. Each slave grid row's Tag is an Object[] whose
 * element 0 is a DeviceSRowType and element 1 a Section; each PdoRow is followed by its ObjRows.
 * The SelectionChangedFlag_R/_T fields are shared between the link handlers and the master grids'
 * SelectionChanged handlers so the pairing logic does not run during a refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using COBox.COBox配置程序.数据层;
using COBox.COBox配置程序.业务层;

namespace COBox.COBox配置程序.UI层
{
    /// <summary>
    /// Dockable window that keeps no device objects of its own; the master and slave are looked up
    /// again on each read of DeviceM and DeviceS.
    /// </summary>
    public class ObjLinkForm : DockContent
    {
        #region "构造函数"
        public ObjLinkForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Scaling runs on Load, after InitializeComponent in the constructor has already created
        /// the grid columns.
        /// </summary>
        private void ObjLinkForm_Load(object sender, EventArgs e)
        {
            InitDPI();
        }
        /// <summary>
        /// Multiplies every column width of the four PDO grids by COBox.Instance.ScalingInX, cast
        /// to int before the multiply, so widths only change by whole-number factors.
        /// </summary>
        private void InitDPI()
        {
            foreach (Control enumControl in new Control[] { dataGridViewRpdoObjsA, dataGridViewTpdoObjsA, dataGridViewTpdoObjsB, dataGridViewRpdoObjsB })
            {
                if (enumControl is DataGridView)
                    foreach (DataGridViewColumn column in (enumControl as DataGridView).Columns)
                        column.Width *= (int)COBox.Instance.ScalingInX;
            }
        }
        #endregion
        #region "属性"

        /// <summary>
        /// Bus last assigned through the Bus property; only its MasterNodeId is used by this form.
        /// </summary>
        private CanBus bus = null;
        /// <summary>
        /// Assigning the bus stores it and refreshes the device list shown in this form; reading
        /// returns the stored value unchanged.
        /// </summary>
        public CanBus Bus
        {
            get
            {
                return bus;
            }
            set
            {
                bus = value;
                //刷新设备列表的显示
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_BusChanged();
            }
        }

        /// <summary>
        /// Master device, read from the device list form's bus using this form's Bus.MasterNodeId
        /// as key. Any exception during the lookup, for instance a null Bus, is swallowed and null
        /// is returned.
        /// </summary>
        public Device DeviceM
        {
            get
            {
                try
                {
                    Device rev = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[Bus.MasterNodeId];
                    return rev;
                }
                catch
                {
                    return null;
                }
            }
            // Stores nothing; the getter always derives the master from Bus. A non-null value only
            // drops the current slave if it has the same node id, and then refreshes the master
            // display. A null value does nothing.
            set
            {
                if (value == null)
                { }
                else
                {
                    //主站发生变化时，丢弃当前选择的从站
                    if (value.NodeID == deviceS_NodeId)
                    {
                        // A device cannot be master and selected slave at once, so a slave with
                        // the new master's node id is cleared through the DeviceS setter.
                        this.DeviceS = null;
                    }

                    //刷新主站显示
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMLoad();

                }
            }
        }

        /// <summary>
        /// Node id of the selected slave; 0 stands for no slave. DeviceS resolves it against the
        /// device list form's bus on each read.
        /// </summary>
        private Byte deviceS_NodeId = 0;
        /// <summary>
        /// The getter returns null if the lookup throws. The setter records only the node id, and
        /// refreshes the slave display in both the null and the non-null case.
        /// </summary>
        public Device DeviceS
        {
            get
            {
                try
                {
                    Device rev = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[deviceS_NodeId];
                    return rev;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                if (value == null)
                {
                    // Resetting to 0 makes the getter look up node 0.
                    deviceS_NodeId = 0;
                    // If the combo box held text, clearing it raises TextChanged, and
                    // comboBoxDeviceList_B_TextChanged then assigns DeviceS again with whatever
                    // GetDeviceByUIName returns for an empty name.
                    comboBoxDeviceList_B.Text = "";
                }
                else
                {
                    // Only the node id is kept, so later reads return the bus's device object for
                    // that id, not the instance that was passed in.
                    deviceS_NodeId = value.NodeID;
                }

                //刷新从站的显示
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSChanged();
            }

        }
        #endregion
        #region "成员"
        //显示数据更新业务封装类对象
        public UserMode_BLL BLLInstance = new UserMode_BLL();

        //标志datagrid是否正在被清除选择项
        public bool SelectionChangedFlag_R = false;
        /// <summary>
        /// Each flag makes the matching master grid's SelectionChanged handler return at once. The
        /// handlers raise their own flag while they change the selection. The link handlers raise
        /// both flags around RefreshShow_ObjLink_DeviceMPdoRefresh_Smart.
        /// </summary>
        public bool SelectionChangedFlag_T = false; 

        #endregion
        #region "事件"

        /// <summary>
        /// Resolves the combo text, together with the combo's Tag, to a device and makes it the
        /// slave; a null result clears the slave and its node id.
        /// </summary>
        private void comboBoxDeviceList_B_TextChanged(object sender, EventArgs e)
        {
            this.DeviceS = COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.GetDeviceByUIName(comboBoxDeviceList_B.Text, comboBoxDeviceList_B.Tag);
        }

        /// <summary>
        /// Keeps the two tab controls opposite: the master receive tab pairs with the slave
        /// transmit tab, and the master transmit tab with the slave receive tab. Setting
        /// tabControlPdo_B raises its own SelectedIndexChanged, which selects the tab A already
        /// shows, so no further change happens and the exchange ends.
        /// </summary>
        private void tabControlPdo_A_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlPdo_A.SelectedTab.Name == tabPageRxPdo_A.Name)
            {
                tabControlPdo_B.SelectedTab = tabPageTxPdo_B;
            }
            else if (tabControlPdo_A.SelectedTab.Name == tabPageTxPdo_A.Name)
            {
                tabControlPdo_B.SelectedTab = tabPageRxPdo_B;
            }
            else
            { }
        }

        /// <summary>
        /// Mirror of tabControlPdo_A_SelectedIndexChanged: the slave receive tab selects the master
        /// transmit tab and the slave transmit tab selects the master receive tab.
        /// </summary>
        private void tabControlPdo_B_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControlPdo_B.SelectedTab.Name == tabPageRxPdo_B.Name)
            {
                tabControlPdo_A.SelectedTab = tabPageTxPdo_A;
            }
            else if (tabControlPdo_B.SelectedTab.Name == tabPageTxPdo_B.Name)
            {
                tabControlPdo_A.SelectedTab = tabPageRxPdo_A;
            }
            else
            { }
        }

        private void buttonAddLink_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Column 1 of a PDO row holds "+" (objects hidden) or "-" (objects shown). A click flips
        /// the sign and sets Visible on the following ObjRow rows, stopping at the first row of
        /// another type or at the end of the grid. Example: PDO at row 3, objects at rows 4 to 6,
        /// next PDO at row 7; clicking "+" shows rows 4, 5 and 6 and stops at row 7.
        /// </summary>
        private void dataGridViewTpdoObjsB_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header.
            if (e.RowIndex < 0) return;
            int columnIndex = e.ColumnIndex;
            switch (columnIndex)
            {
                case 1://关联对象【-/+】项
                    if (dataGridViewTpdoObjsB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == "+")
                    {
                        dataGridViewTpdoObjsB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "-";
                        int index = e.RowIndex;
                        while (true)
                        {
                            index++;
                            // Equivalent to index < Rows.Count, so the walk never indexes past the
                            // last row.
                            if (dataGridViewTpdoObjsB.Rows.Count >= index + 1)
                            {
                                // Tag element 0 tells object rows from PDO rows; the first
                                // non-object row belongs to the next PDO.
                                if ((DeviceSRowType)((Object[])dataGridViewTpdoObjsB.Rows[index].Tag)[0] == DeviceSRowType.ObjRow)
                                {
                                    dataGridViewTpdoObjsB.Rows[index].Visible = true;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else if (dataGridViewTpdoObjsB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == "-")
                    {
                        dataGridViewTpdoObjsB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "+";
                        int index = e.RowIndex;
                        while (true)
                        {
                            index++;
                            if (dataGridViewTpdoObjsB.Rows.Count >= index + 1)
                            {
                                if ((DeviceSRowType)((Object[])dataGridViewTpdoObjsB.Rows[index].Tag)[0] == DeviceSRowType.ObjRow)
                                {
                                    dataGridViewTpdoObjsB.Rows[index].Visible = false;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Same expand and collapse of a PDO's object rows as in the slave transmit grid, applied
        /// to the slave receive grid.
        /// </summary>
        private void dataGridViewRpdoObjsB_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            int columnIndex = e.ColumnIndex;
            switch (columnIndex)
            {
                case 1://关联对象【-/+】项
                    if (dataGridViewRpdoObjsB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == "+")
                    {
                        dataGridViewRpdoObjsB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "-";
                        int index = e.RowIndex;
                        while (true)
                        {
                            index++;
                            if (dataGridViewRpdoObjsB.Rows.Count >= index + 1)
                            {
                                if ((DeviceSRowType)((Object[])dataGridViewRpdoObjsB.Rows[index].Tag)[0] == DeviceSRowType.ObjRow)
                                {
                                    dataGridViewRpdoObjsB.Rows[index].Visible = true;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else if (dataGridViewRpdoObjsB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == "-")
                    {
                        dataGridViewRpdoObjsB.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "+";
                        int index = e.RowIndex;
                        while (true)
                        {
                            index++;
                            if (dataGridViewRpdoObjsB.Rows.Count >= index + 1)
                            {
                                if ((DeviceSRowType)((Object[])dataGridViewRpdoObjsB.Rows[index].Tag)[0] == DeviceSRowType.ObjRow)
                                {
                                    dataGridViewRpdoObjsB.Rows[index].Visible = false;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the link check box in column 0 of a slave transmit PDO row. That column is
        /// read-only, so the click does not toggle it and EditedFormattedValue still holds the
        /// current state: "false" means the PDO is not linked and the click links it; "true" means
        /// it is linked and the click unlinks it. Other columns and object rows are ignored.
        /// </summary>
        private void dataGridViewTpdoObjsB_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            Object[] tag = (Object[])dataGridViewTpdoObjsB.Rows[e.RowIndex].Tag;
            if ((DeviceSRowType)tag[0] == DeviceSRowType.PdoRow && e.ColumnIndex == 0)
            {
                // Stays null unless BuildPdoLink fills it through ref or the unlink branch finds
                // the master's section; the final refresh receives it either way.
                List<DataGridViewRow> rowsToRefresh = null;//需要刷新映射显示的Objs
                int TotalSize = 0;
                Section pdo = (Section)tag[1];
                // Starts on the row after the PDO row, where the PDO's object rows begin.
                int index = e.RowIndex + 1;
                switch (dataGridViewTpdoObjsB.Rows[e.RowIndex].Cells[0].EditedFormattedValue.ToString().ToLower())
                {
                    case "false":
                        #region "连接"
                        // The PDO is the last row, so it has no object rows to map.
                        if (index == dataGridViewTpdoObjsB.Rows.Count)
                        {
                            MessageBox.Show(MultiLanguage.Language.GetString("请先为PDO配置对象。","Please add objs to pdo frist!"));
                            return;
                        }
                        List<Section> objs = new List<Section>();
                        Object[] objTag = (Object[])dataGridViewTpdoObjsB.Rows[index].Tag;
                        List<int> interLaced = new List<int>();

                        // Sums the byte lengths of the consecutive object rows under this PDO to
                        // get the PDO's data length.
                        while ((DeviceSRowType)objTag[0] == DeviceSRowType.ObjRow)
                        {
                            // Column 4 of an object row holds the object's length as text;
                            // Int32.Parse throws if it is not a whole number.
                            int length = Int32.Parse(dataGridViewTpdoObjsB.Rows[index].Cells[4].Value.ToString());
                            TotalSize += length;
                            /*
                             * TotalSize为PDO数据长度，如果PDO的第一个字节不在排列位置的开始，加一个字节位置，引入一个Gap，
                             * 在Sub16~Sub18有工程意义，CobId[0x500]
                             * */
                            if (length > 1 && ((TotalSize - length) % 2 != 0))
                            {
                                // An object longer than one byte that would start at an odd offset
                                // is moved to the next even offset, and its new start offset is
                                // recorded in interLaced. Example with lengths 1, 2, 1: after 1,
                                // TotalSize is 1. Adding 2 gives 3, but its start 1 is odd, so
                                // TotalSize becomes 4 and 2 is recorded. The last object brings
                                // TotalSize to 5.
                                TotalSize++;
                                interLaced.Add((TotalSize - length));
                            }

                            index++;
                            // Stops when the object rows run to the end of the grid.
                            if (index >= dataGridViewTpdoObjsB.Rows.Count)
                            {
                                break;
                            }
                            else
                            {
                                objTag = (Object[])dataGridViewTpdoObjsB.Rows[index].Tag;
                            }
                        }
                        //检查是否有映射
                        if (TotalSize == 0)
                        {
                            // TotalSize stays 0 when the row after the PDO is not an object row,
                            // so the loop never ran, or when every length is 0.
                            MessageBox.Show(MultiLanguage.Language.GetString("请先为PDO配置对象。", "Please add objs to pdo frist!"));
                            return;
                        }

                        try
                        {
                            // The second argument is false for a slave transmit PDO; the receive
                            // grid handler passes true. The auto toolbar button's state selects
                            // automatic or manual linking, and rowsToRefresh may be filled through
                            // ref.
                            COBoxCfg.COBoxMainInstance.COProfessions.EDSConfig.BuildPdoLink(DeviceM, false, DeviceS, pdo, TotalSize, interLaced, ref rowsToRefresh, toolStripButtonAuto.Checked);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions that carry a "Type" entry in Data are shown to the user,
                            // and execution goes on to the refresh below. Any other exception is
                            // rethrown with "throw;", which keeps its stack trace.
                            if (ex.Data["Type"] != null)
                            {
                                MessageBox.Show(ex.Message);
                            }
                            else
                            {
                                throw;
                            }
                        }
                        #endregion
                        break;
                    case "true":
                        #region "断开"
                        /**
                    * 从站的发送PDO
                    *      与主站关联的接收PDO断开，即清除关联信息，断开关联对象；
                    **/
                        Section cobid = null;
                        Section pdoM = (Section)tag[1];
                        // KillPdoLink sets cobid through ref to the master-side section of the
                        // link, or leaves it null.
                        COBoxCfg.COBoxMainInstance.COProfessions.EDSConfig.KillPdoLink(DeviceM, ref cobid, DeviceS, pdoM);
                        if (cobid != null)
                        {
                            rowsToRefresh = new List<DataGridViewRow>();
                            // The master's objects mapped through that section are turned into
                            // rows of the master receive grid. A slave transmit PDO is linked with
                            // the master's receive side, so only those rows need a refresh.
                            List<Section> objMLs = DeviceM.Eds.GetObjsByPdo(cobid);
                            foreach (Section objML in objMLs)
                            {
                                // ObjNameRowIndexMap maps object names to row indexes; objects
                                // without an entry are skipped.
                                if (COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjNameRowIndexMap.ContainsKey(objML.Name))
                                {
                                    rowsToRefresh.Add(dataGridViewRpdoObjsA.Rows[COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjNameRowIndexMap[objML.Name]]);
                                }
                            }
                        }
                        #endregion
                        break;
                }
                //用于刷新的RowsToRefresh，当PDO是连接显示时，增加主站PDO的对象项，否则，减少主站PDO的对象项
                DeviceM.UpdateRegRanges();
                //刷新
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSConfigured();
                //刷新主站关联对象数据
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.SelectionChangedFlag_R = true;
                // Both flags are raised so that selection changes made during the refresh do not
                // run the row-pairing logic in the master grids' SelectionChanged handlers; they
                // are lowered again right after. The flags are reached through ObjLinkFormInstance
                // rather than this.
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.SelectionChangedFlag_T = true;
                // rowsToRefresh may be null here, after a link attempt that did not fill it or an
                // unlink that found no master section.
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(rowsToRefresh, dataGridViewRpdoObjsA);
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.SelectionChangedFlag_R = false;
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.SelectionChangedFlag_T = false;
            }
        }

        /// <summary>
        /// Receive-grid counterpart of dataGridViewTpdoObjsB_CellContentClick. It uses the same
        /// read-only check box logic and alignment rule, passes true to BuildPdoLink, and collects
        /// the rows to refresh from the master transmit grid. A slave receive PDO is linked with
        /// the master's transmit side.
        /// </summary>
        private void dataGridViewRpdoObjsB_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;
            Object[] tag = (Object[])dataGridViewRpdoObjsB.Rows[e.RowIndex].Tag;
            if ((DeviceSRowType)tag[0] == DeviceSRowType.PdoRow && e.ColumnIndex == 0)
            {
                List<DataGridViewRow> rowsToRefresh = null;//需要刷新映射显示的Objs
                int TotalSize = 0;
                Section pdo = (Section)tag[1];
                int index = e.RowIndex + 1;
                switch (dataGridViewRpdoObjsB.Rows[e.RowIndex].Cells[0].EditedFormattedValue.ToString().ToLower())
                {
                    case "false":
                        #region "连接"
                        if (index == dataGridViewRpdoObjsB.Rows.Count)
                        {
                            MessageBox.Show(MultiLanguage.Language.GetString("请先为PDO配置对象。", "Please add objs to pdo frist!"));
                            return;
                        }
                        List<Section> objs = new List<Section>();
                        Object[] objTag = (Object[])dataGridViewRpdoObjsB.Rows[index].Tag;
                        List<int> interLaced = new List<int>();

                        while ((DeviceSRowType)objTag[0] == DeviceSRowType.ObjRow)
                        {
                            // Same length and even-offset alignment rule as the transmit grid:
                            // lengths 2, 1, 2 give offsets 0, 2 and 4 (the last moved from 3),
                            // TotalSize 6, and interLaced holds 4.
                            int length = Int32.Parse(dataGridViewRpdoObjsB.Rows[index].Cells[4].Value.ToString());
                            TotalSize += length;
                            /*
                             * TotalSize为PDO数据长度，如果PDO的第一个字节不在排列位置的开始，加一个字节位置，引入一个Gap，
                             * 在Sub16~Sub18有工程意义，CobId[0x500]
                             * */
                            if (length > 1 && ((TotalSize - length) % 2 != 0))
                            {
                                TotalSize++;
                                interLaced.Add((TotalSize - length));
                            }
                            
                            index++;
                            if (index >= dataGridViewRpdoObjsB.Rows.Count)
                            {
                                break;
                            }
                            else
                            {
                                objTag = (Object[])dataGridViewRpdoObjsB.Rows[index].Tag;
                            }
                        }
                        //检查是否有映射
                        if (TotalSize == 0)
                        {
                            MessageBox.Show(MultiLanguage.Language.GetString("请先为PDO配置对象。", "Please add objs to pdo frist!"));
                            return;
                        }

                        try
                        {
                            // true marks a slave receive PDO. The ref list and the exception
                            // handling work as in the transmit handler.
                            COBoxCfg.COBoxMainInstance.COProfessions.EDSConfig.BuildPdoLink(DeviceM, true, DeviceS, pdo, TotalSize, interLaced, ref rowsToRefresh, toolStripButtonAuto.Checked);
                        }
                        catch (Exception ex)
                        {
                            if (ex.Data["Type"] != null)
                            {
                                MessageBox.Show(ex.Message);
                            }
                            else
                            {
                                throw;
                            }
                        }

                        #endregion
                        break;
                    case "true":
                        #region "断开"
                        /**
                         * 从站的接收PDO
                         *      与主站关联的发送PDO断开，即清除关联信息，断开关联对象；
                         **/
                        Section cobid = null;
                        Section pdoM = (Section)tag[1];
                        COBoxCfg.COBoxMainInstance.COProfessions.EDSConfig.KillPdoLink(DeviceM, ref cobid, DeviceS, pdoM);
                        if (cobid != null)
                        {
                            rowsToRefresh = new List<DataGridViewRow>();
                            List<Section> objMLs = DeviceM.Eds.GetObjsByPdo(cobid);
                            foreach (Section objML in objMLs)
                            {
                                if (COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjNameRowIndexMap.ContainsKey(objML.Name))
                                {
                                    // Rows are taken from the master transmit grid, matching the
                                    // refresh target below.
                                    rowsToRefresh.Add(dataGridViewTpdoObjsA.Rows[COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjNameRowIndexMap[objML.Name]]);
                                }
                            }
                        }
                        #endregion
                        break;
                }
                //用于刷新的RowsToRefresh，当PDO是连接显示时，增加主站PDO的对象项，否则，减少主站PDO的对象项
                DeviceM.UpdateRegRanges();
                //刷新
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSConfigured();
                //刷新主站PDO的对象项行内容
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.SelectionChangedFlag_R = true;
                // Same flag bracket as in the transmit handler, with dataGridViewTpdoObjsA as the
                // grid refreshed.
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.SelectionChangedFlag_T = true;
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(rowsToRefresh, dataGridViewTpdoObjsA);
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.SelectionChangedFlag_R = false;
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.SelectionChangedFlag_T = false;
            }
        }
        #region "鼠标右击PDO行"
        //右击事件：选中PDO行后，弹出 菜单 “添加对象”
        private void dataGridViewTpdoObjsB_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            #region "if判断"
            // Row index -1 is the header row.
            if (e.RowIndex == -1)//鼠标右击，选择到表格加粗底线
            {
                return;
            }
            #endregion
            // Only the right button changes selection or menu state; a left press is left to the
            // grid's normal handling.
            if (e.Button == MouseButtons.Right)//自动通过鼠标位置判断右击所点击的目标对象
            {
                // A right press on an unselected row clears both slave grids and selects only that
                // row. A right press on an already selected row clears only the other slave grid,
                // so a multi-row selection in this grid is kept.
                if (dataGridViewTpdoObjsB.Rows[e.RowIndex].Selected == false)//如果此行不是选中行，选为当前选中
                {
                    if (e.RowIndex >= 0)
                    {
                        dataGridViewRpdoObjsB.ClearSelection();
                        dataGridViewTpdoObjsB.ClearSelection();
                        DataGridViewRow row = dataGridViewTpdoObjsB.Rows[e.RowIndex];
                        row.Selected = true;
                        // For a PDO row the context menu follows its link state: linked enables
                        // only the PDO properties item, unlinked enables only the add object item.
                        // Object rows leave both items as they were.
                        if ((DeviceSRowType)((Object[])row.Tag)[0] == DeviceSRowType.PdoRow)
                        {
                            string phrase = row.Cells[0].EditedFormattedValue.ToString().ToLower();
                            if (phrase == "true")
                            {
                                添加对象ToolStripMenuItem.Enabled = false;
                                pDO属性ToolStripMenuItem.Enabled = true;
                            }
                            else
                            {
                                添加对象ToolStripMenuItem.Enabled = true;
                                pDO属性ToolStripMenuItem.Enabled = false;
                            }
                        }
                    }
                }
                else//如果此行已经是选中行，则不清除其他
                {
                    if (e.RowIndex >= 0)
                    {
                        dataGridViewRpdoObjsB.ClearSelection();
                        DataGridViewRow row = dataGridViewTpdoObjsB.Rows[e.RowIndex];
                        // Same menu rule as above, applied without changing this grid's selection.
                        if ((DeviceSRowType)((Object[])row.Tag)[0] == DeviceSRowType.PdoRow)
                        {
                            string phrase = row.Cells[0].EditedFormattedValue.ToString().ToLower();
                            if (phrase == "true")
                            {
                                添加对象ToolStripMenuItem.Enabled = false;
                                pDO属性ToolStripMenuItem.Enabled = true;
                            }
                            else
                            {
                                添加对象ToolStripMenuItem.Enabled = true;
                                pDO属性ToolStripMenuItem.Enabled = false;
                            }
                        }

                    }
                }
            }
        }
        //右击事件：选中PDO行后，弹出 菜单 “添加对象”
        private void dataGridViewRpdoObjsB_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            #region "if判断"
            if (e.RowIndex == -1)//鼠标右击，选择到表格加粗底线
            {
                return;
            }
            #endregion
            // Mirror of the transmit grid handler: a right press selects in the receive grid,
            // clears the transmit grid, and sets the same two menu items from the PDO row's link
            // state.
            if (e.Button == MouseButtons.Right)//自动通过鼠标位置判断右击所点击的目标对象
            {
                if (dataGridViewRpdoObjsB.Rows[e.RowIndex].Selected == false)//如果此行不是选中行，选为当前选中
                {
                    if (e.RowIndex >= 0)
                    {
                        dataGridViewTpdoObjsB.ClearSelection();
                        dataGridViewRpdoObjsB.ClearSelection();
                        DataGridViewRow row = dataGridViewRpdoObjsB.Rows[e.RowIndex];
                        row.Selected = true;
                        if ((DeviceSRowType)((Object[])row.Tag)[0] == DeviceSRowType.PdoRow)
                        {
                            string phrase = row.Cells[0].EditedFormattedValue.ToString().ToLower();
                            if (phrase == "true")
                            {
                                添加对象ToolStripMenuItem.Enabled = false;
                                pDO属性ToolStripMenuItem.Enabled = true;
                            }
                            else
                            {
                                添加对象ToolStripMenuItem.Enabled = true;
                                pDO属性ToolStripMenuItem.Enabled = false;
                            }
                        }
                    }
                }
                else//如果此行已经是选中行，则不清除其他
                {
                    if (e.RowIndex >= 0)
                    {
                        dataGridViewTpdoObjsB.ClearSelection();
                        DataGridViewRow row = dataGridViewRpdoObjsB.Rows[e.RowIndex];
                        if ((DeviceSRowType)((Object[])row.Tag)[0] == DeviceSRowType.PdoRow)
                        {
                            string phrase = row.Cells[0].EditedFormattedValue.ToString().ToLower();
                            if (phrase == "true")
                            {
                                添加对象ToolStripMenuItem.Enabled = false;
                                pDO属性ToolStripMenuItem.Enabled = true;
                            }
                            else
                            {
                                添加对象ToolStripMenuItem.Enabled = true;
                                pDO属性ToolStripMenuItem.Enabled = false;
                            }
                        }
                    }
                }
            }
        }
        //菜单“添加对象”点击事件
        private void 添加对象ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            #region "if判断"
            DataGridViewSelectedRowCollection rows;
            // The slave tab being shown decides which grid's selection is used.
            if (tabControlPdo_B.SelectedTab.Name == tabPageRxPdo_B.Name)
            {
                rows = dataGridViewRpdoObjsB.SelectedRows;
            }
            else
            {
                rows = dataGridViewTpdoObjsB.SelectedRows;
            }
            // Exactly one row must be selected; with none or several the menu does nothing.
            if (rows.Count != 1)//没有或者多个行
            {
                return;
            }
            #endregion
            DataGridViewRow selectedRow = rows[0];

            // Only a PDO row carries the PDO section to edit; object rows are ignored.
            if ((DeviceSRowType)((Object[])selectedRow.Tag)[0] != DeviceSRowType.PdoRow)
            { return; }
            Section pdo = (Section)((Object[])selectedRow.Tag)[1];

            // The new object mapping window is stored on the main instance, replacing any earlier
            // reference, so other code can reach the open window.
            COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm(this.DeviceS, pdo.Name, false);
            COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();
        }
        //菜单“PDO属性”点击事件
        private void pDO属性ToolStripMenuItem_Click(object sender, EventArgs e)
        { 
            #region "if判断"
            DataGridViewSelectedRowCollection rows;
            if (tabControlPdo_B.SelectedTab.Name == tabPageRxPdo_B.Name)
            {
                rows = dataGridViewRpdoObjsB.SelectedRows;
            }
            else
            {
                rows = dataGridViewTpdoObjsB.SelectedRows;
            }
            if (rows.Count != 1)//没有或者多个行
            {
                return;
            }
            #endregion
            DataGridViewRow selectedRow = rows[0];
            if ((DeviceSRowType)((Object[])selectedRow.Tag)[0] != DeviceSRowType.PdoRow)
            { return; }
            // The link state is read from the read-only check box in column 0, as in the link
            // handlers.
            string phrase = selectedRow.Cells[0].EditedFormattedValue.ToString().ToLower();
            if (phrase == "false")//只有映射成功的PDO才能打开属性界面
            {
                return;
            }
            Section pdo = (Section)((Object[])selectedRow.Tag)[1];
            Section cobid = null;
            // Finds the master-side section of the link. The slave PDO's COB-ID comes from its EDS
            // and node id. CobIdPdoMaps maps a COB-ID to a dictionary from node id to section, and
            // the entry for the master's node is taken. A COB-ID with fewer than two entries has
            // no partner, so nothing opens.
            UInt32 cobidValue = DeviceS.Eds.GetCobId(pdo.Name, DeviceS.NodeID);
            Dictionary<UInt32, Dictionary<byte, Section>> cobIdPdoMaps = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            if (cobIdPdoMaps.ContainsKey(cobidValue))
            {
                Dictionary<byte, Section> ds = cobIdPdoMaps[cobidValue];
                if (ds.Count < 2)
                {
                    return;
                }
                else
                {
                    // The loop ends with cobid set to the master's section if its node id is a
                    // key, and null otherwise.
                    foreach (byte key in ds.Keys)
                    {
                        if (key == DeviceM.NodeID)
                        {
                            cobid = ds[key];
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            if (cobid == null)
            {
                return;
            }
            // The configuration window receives both ends of the link: master, master section,
            // slave and slave PDO.
            PdoConfigForm pdoCinfigFormInstance = new PdoConfigForm(DeviceM, cobid, DeviceS, pdo);

            pdoCinfigFormInstance.Show();
        }
        #endregion
        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ObjLinkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the main MDI form is closing, this child cancels its own close if the config
            // form's SureClose is set. For every other close reason the form is hidden and the
            // close cancelled, so the same instance stays alive and can be shown again.
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                if (COBoxCfg.COBoxMainInstance.COBoxConfigFormInstance.SureClose)
                {
                    e.Cancel = true;
                }
                //如果子窗口事件已经处理，则不再处理
                if (COBoxCfg.COBoxMainInstance.COBoxConfigFormInstance.SubWinCloseFlag)
                {
                    return;
                }
            }
            else//用户主动点击触发，隐藏子窗口，结束本次关闭函数。
            {
                this.Hide();
                e.Cancel = true;
            }
        }
        #region "配置/绑定"
        /// <summary>
        /// Auto and manual act as a pair: setting one to a state sets the other to the opposite,
        /// which raises the other's CheckedChanged. That handler finds the first button already in
        /// the matching state and does not set it again, so the exchange stops after one step. The
        /// manual label is visible exactly when auto is off.
        /// </summary>
        private void toolStripButtonAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (toolStripButtonAuto.Checked)
            {
                labelManual.Visible = false;
                if (toolStripButtonManual.Checked)
                {
                    toolStripButtonManual.Checked = false;
                }

            }
            else
            {
                labelManual.Visible = true;
                if (!toolStripButtonManual.Checked)
                {
                    toolStripButtonManual.Checked = true;
                }
            }
        }

        /// <summary>
        /// Entering or leaving manual mode clears the master grids' selections, so a row pair
        /// chosen in manual mode does not remain after the switch.
        /// </summary>
        private void toolStripButtonManual_CheckedChanged(object sender, EventArgs e)
        {
            if (toolStripButtonManual.Checked)
            {
                labelManual.Visible = true;
                dataGridViewRpdoObjsA.ClearSelection();
                dataGridViewTpdoObjsA.ClearSelection();
                if (toolStripButtonAuto.Checked)
                {
                    toolStripButtonAuto.Checked = false;
                }

            }
            else
            {
                dataGridViewRpdoObjsA.ClearSelection();
                dataGridViewTpdoObjsA.ClearSelection();
                labelManual.Visible = false;
                if (!toolStripButtonAuto.Checked)
                {
                    toolStripButtonAuto.Checked = true;
                }
            }

        }

        /// <summary>
        /// In manual mode one selected row is widened to its pair: row 2k goes with 2k+1. Clicking
        /// row 5 selects rows 4 and 5, and clicking row 4 selects rows 4 and 5. Any other number of
        /// selected rows clears the selection. The flag stops the handler from running again for
        /// the SelectionChanged events raised by its own ClearSelection and Selected calls. In auto
        /// mode nothing is changed.
        /// </summary>
        private void dataGridViewRpdoObjsA_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChangedFlag_R) return;
            SelectionChangedFlag_R = true;
            if (toolStripButtonManual.Checked)
            {
                if (dataGridViewRpdoObjsA.SelectedRows.Count == 1)
                {
                    int index = dataGridViewRpdoObjsA.SelectedRows[0].Index;
                    if (index < 0)
                    {
                        SelectionChangedFlag_R = false;
                        return;
                    }
                    int other;
                    // An even index pairs with the row below it, an odd index with the row above
                    // it.
                    if (index % 2 == 0)
                    {
                        other = index + 1;
                    }
                    else
                    {
                        other = index - 1;
                    }
                    dataGridViewRpdoObjsA.ClearSelection();
                    dataGridViewRpdoObjsA.Rows[index].Selected = true;
                    dataGridViewRpdoObjsA.Rows[other].Selected = true;
                }
                else
                {
                    dataGridViewRpdoObjsA.ClearSelection();
                }
            }
            SelectionChangedFlag_R = false;
        }

        /// <summary>
        /// Same pairing of rows 2k and 2k+1 in manual mode as the receive grid, using
        /// SelectionChangedFlag_T as the re-entry guard.
        /// </summary>
        private void dataGridViewTpdoObjsA_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChangedFlag_T) return;
            SelectionChangedFlag_T = true;
            if (toolStripButtonManual.Checked)
            {
                if (dataGridViewTpdoObjsA.SelectedRows.Count == 1)
                {
                    int index = dataGridViewTpdoObjsA.SelectedRows[0].Index;
                    if (index < 0)
                    {
                        SelectionChangedFlag_T = false;
                        return;
                    }
                    int other;
                    if (index % 2 == 0)
                    {
                        other = index + 1;
                    }
                    else
                    {
                        other = index - 1;
                    }
                    dataGridViewTpdoObjsA.ClearSelection();
                    dataGridViewTpdoObjsA.Rows[index].Selected = true;
                    dataGridViewTpdoObjsA.Rows[other].Selected = true;
                }
                else
                {
                    dataGridViewTpdoObjsA.ClearSelection();
                }
            }
            SelectionChangedFlag_T = false;
        }

        /// <summary>
        /// Button counterpart of the PDO properties menu item. It shows a message when no row, more
        /// than one row, an object row or an unlinked PDO is selected. If the COB-ID lookup finds
        /// no master section, it returns without a message.
        /// </summary>
        private void buttonPdoConfig_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection rows;
            if (tabControlPdo_B.SelectedTab.Name == tabPageRxPdo_B.Name)
            {
                rows = dataGridViewRpdoObjsB.SelectedRows;
            }
            else
            {
                rows = dataGridViewTpdoObjsB.SelectedRows;
            }
            // Selection comes from the slave grid on the shown tab.
            if (rows.Count < 1)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("请先选择一个从站已连接的PDO", "No pdo is selected"));
                return;
            }
            else if (rows.Count > 1)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("只能选择一个从站已连接的PDO进行配置", "Only one Slave's pdo can be selected"));
                return;
            }
            DataGridViewRow selectedRow = rows[0];
            if ((DeviceSRowType)((Object[])selectedRow.Tag)[0] != DeviceSRowType.PdoRow)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("必须选择【从站】【已连接】的【PDO】", "No pdo is selected"));
                return;
            }
            string phrase = selectedRow.Cells[0].EditedFormattedValue.ToString().ToLower();
            // Only a linked PDO, shown with its check box ticked, can be configured.
            if (phrase == "false")
            {
                MessageBox.Show(MultiLanguage.Language.GetString("必须选择【从站】【已连接】的【PDO】", "No pdo is selected"));
                return;
            }
            Section pdo = (Section)((Object[])selectedRow.Tag)[1];
            Section cobid = null;
            UInt32 cobidValue = DeviceS.Eds.GetCobId(pdo.Name, DeviceS.NodeID);
            Dictionary<UInt32, Dictionary<byte, Section>> cobIdPdoMaps = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            // Same COB-ID lookup as the PDO properties menu item: the slave PDO's COB-ID must map
            // to at least two nodes, one of them the master.
            if (cobIdPdoMaps.ContainsKey(cobidValue))
            {
                Dictionary<byte, Section> ds = cobIdPdoMaps[cobidValue];
                if (ds.Count < 2)
                {
                    return;
                }
                else
                {
                    foreach (byte key in ds.Keys)
                    {
                        if (key == DeviceM.NodeID)
                        {
                            cobid = ds[key];
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
            }
            if (cobid == null)
            {
                return;
            }
            PdoConfigForm pdoCinfigFormInstance = new PdoConfigForm(DeviceM, cobid, DeviceS, pdo);

            pdoCinfigFormInstance.Show();  

        }

        /// <summary>
        /// Opens the object mapping window for a single unlinked slave PDO. Objects are added
        /// before linking, since the link handlers refuse a PDO without object rows.
        /// </summary>
        private void buttonObjectBind_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection rows;
            if (tabControlPdo_B.SelectedTab.Name == tabPageRxPdo_B.Name)
            {
                rows = dataGridViewRpdoObjsB.SelectedRows;
            }
            else
            {
                rows = dataGridViewTpdoObjsB.SelectedRows;
            }
            if (rows.Count < 1)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("请先选择一个从站未连接的PDO", "No pdo is selected"));
                return;
            }
            else if (rows.Count > 1)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("只能选择一个从站未连接的PDO进行配置", "Only one Slave's pdo can be selected"));
                return;
            }
            DataGridViewRow selectedRow = rows[0];
            // The link state is checked before the row type; either check failing shows the same
            // message.
            string phrase = selectedRow.Cells[0].EditedFormattedValue.ToString().ToLower();
            if (phrase == "true")
            {
                MessageBox.Show(MultiLanguage.Language.GetString("必须选择【从站】【未连接】的【PDO】", "No pdo is selected"));
                return;
            }
            if ((DeviceSRowType)((Object[])selectedRow.Tag)[0] != DeviceSRowType.PdoRow)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("必须选择【从站】【未连接】的【PDO】", "No pdo is selected"));
                return;
            }
            Section pdo = (Section)((Object[])selectedRow.Tag)[1];

            // Opens the same window as the add object menu item and replaces the main instance's
            // reference.
            COBoxCfg.COBoxMainInstance.ObjMapFormInstance = new ObjMapForm(this.DeviceS, pdo.Name, false);
            COBoxCfg.COBoxMainInstance.ObjMapFormInstance.Show();

        }
        #endregion
        #endregion
        #region "方法"
        /// <summary>
        /// Returns the master receive grid rows whose column 4 text begins with "[id]" as its own
        /// space-separated token. For slave 5, "[5] x" and "[5]" match, while "[50] x" does not,
        /// because the whole first token is compared. Null and empty cells are skipped. The grid is
        /// reached through ObjLinkFormInstance, not this.
        /// </summary>
        public List<DataGridViewRow> GetRelateRows_MR(byte _slaveNodeId)
        {
            // The byte is written in decimal, so node 12 gives "[12]".
            string nodeId = "[" + _slaveNodeId + "]";
            List<DataGridViewRow> getResult = new List<DataGridViewRow>();
            //筛选主站的rpdo
            DataGridView dgv = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                DataGridViewCell cell = row.Cells[4];
                if (cell.Value != null)
                {
                    if (cell.Value.ToString() != "")
                    {
                        // Only the first space-separated token is compared.
                        if (cell.Value.ToString().Split(new char[] { ' ' })[0] == nodeId)
                        {
                            getResult.Add(row);
                        }
                    }
                }
            }
            return getResult;
        }

        /// <summary>
        /// Same "[id]" token match as GetRelateRows_MR, applied to column 4 of the master transmit
        /// grid.
        /// </summary>
        public List<DataGridViewRow> GetRelateRows_MT(byte _slaveNodeId)
        {
            string nodeId = "[" + _slaveNodeId + "]";
            List<DataGridViewRow> getResult = new List<DataGridViewRow>();
            //筛选主站的tpdo
            DataGridView dgv = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                DataGridViewCell cell = row.Cells[4];
                if (cell.Value != null)
                {
                    if (cell.Value.ToString() != "")
                    {
                        if (cell.Value.ToString().Split(new char[] { ' ' })[0] == nodeId)
                        {
                            getResult.Add(row);
                        }
                    }
                }
            }
            return getResult;
        }
        #endregion

        #region "子窗口初始化"

        /// <summary>
        /// Controls created by InitializeComponent. The combo box, the master tab control, its
        /// pages and grids, the slave grids, labelDevice_A and the context menu are public; the
        /// rest are private.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxDeviceList_B;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TabControl tabControlPdo_A;
        public System.Windows.Forms.TabPage tabPageRxPdo_A;
        public System.Windows.Forms.TabPage tabPageTxPdo_A;
        public System.Windows.Forms.DataGridView dataGridViewRpdoObjsA;
        public System.Windows.Forms.DataGridView dataGridViewTpdoObjsA;
        private System.Windows.Forms.TabControl tabControlPdo_B;
        private System.Windows.Forms.TabPage tabPageRxPdo_B;
        private System.Windows.Forms.TabPage tabPageTxPdo_B;
        public System.Windows.Forms.DataGridView dataGridViewTpdoObjsB;
        public System.Windows.Forms.Label labelDevice_A;
        public System.Windows.Forms.DataGridView dataGridViewRpdoObjsB;
        public System.Windows.Forms.ContextMenuStrip contextMenuStripRightClickPdo;
        private System.Windows.Forms.ToolStripMenuItem 添加对象ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDO属性ToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripConfig;
        private System.Windows.Forms.ToolStripButton toolStripButtonAuto;
        private System.Windows.Forms.ToolStripButton toolStripButtonManual;
        private System.Windows.Forms.Label labelManual;
        private System.Windows.Forms.Button buttonPdoConfig;
        private System.Windows.Forms.Button buttonObjectBind;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        /// <summary>
        /// Column 0 of the slave transmit grid: the read-only link check box read through
        /// EditedFormattedValue.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column3;
        /// <summary>
        /// Column 1 of the slave transmit grid, holding the "+" or "-" used to show or hide object
        /// rows.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        /// <summary>
        /// Column 2 of the slave transmit grid; Column1 below is column 4, the object length that
        /// is parsed when linking.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        /// <summary>
        /// Column 0 of the slave receive grid: the read-only link check box.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        /// <summary>
        /// Column 1 of the slave receive grid, a text box column holding the "+" or "-" read by
        /// dataGridViewRpdoObjsB_CellClick.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewButtonColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;

        /// <summary>
        /// Container that owns the context menu strip, which is created with it; it is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, and with it the context menu, only on explicit
        /// disposal, then passes on to the DockContent disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form. The two master grids are read-only with five columns, and column 4 is
        /// the one GetRelateRows_MR/_MT search for "[id]". The slave grids have six read-only
        /// columns each and are wired to the click, content-click and mouse-down handlers. The
        /// master tab control starts on its receive page and the slave tab control, which adds its
        /// transmit page first, on the transmit page, matching the pairing in the tab handlers.
        /// Auto mode starts checked and manual unchecked. Layout is suspended while controls are
        /// set up and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjLinkForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            this.comboBoxDeviceList_B = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControlPdo_A = new System.Windows.Forms.TabControl();
            this.tabPageRxPdo_A = new System.Windows.Forms.TabPage();
            this.dataGridViewRpdoObjsA = new System.Windows.Forms.DataGridView();
            this.tabPageTxPdo_A = new System.Windows.Forms.TabPage();
            this.dataGridViewTpdoObjsA = new System.Windows.Forms.DataGridView();
            this.tabControlPdo_B = new System.Windows.Forms.TabControl();
            this.tabPageTxPdo_B = new System.Windows.Forms.TabPage();
            this.dataGridViewTpdoObjsB = new System.Windows.Forms.DataGridView();
            this.tabPageRxPdo_B = new System.Windows.Forms.TabPage();
            this.dataGridViewRpdoObjsB = new System.Windows.Forms.DataGridView();
            this.labelDevice_A = new System.Windows.Forms.Label();
            this.contextMenuStripRightClickPdo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加对象ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDO属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripConfig = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAuto = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonManual = new System.Windows.Forms.ToolStripButton();
            this.labelManual = new System.Windows.Forms.Label();
            this.buttonPdoConfig = new System.Windows.Forms.Button();
            this.buttonObjectBind = new System.Windows.Forms.Button();
            this.Column3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControlPdo_A.SuspendLayout();
            this.tabPageRxPdo_A.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRpdoObjsA)).BeginInit();
            this.tabPageTxPdo_A.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTpdoObjsA)).BeginInit();
            this.tabControlPdo_B.SuspendLayout();
            this.tabPageTxPdo_B.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTpdoObjsB)).BeginInit();
            this.tabPageRxPdo_B.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRpdoObjsB)).BeginInit();
            this.contextMenuStripRightClickPdo.SuspendLayout();
            this.toolStripConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxDeviceList_B
            // 
            resources.ApplyResources(this.comboBoxDeviceList_B, "comboBoxDeviceList_B");
            this.comboBoxDeviceList_B.BackColor = System.Drawing.Color.White;
            this.comboBoxDeviceList_B.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.comboBoxDeviceList_B.FormattingEnabled = true;
            this.comboBoxDeviceList_B.Name = "comboBoxDeviceList_B";
            this.comboBoxDeviceList_B.TextChanged += new System.EventHandler(this.comboBoxDeviceList_B_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabControlPdo_A
            // 
            resources.ApplyResources(this.tabControlPdo_A, "tabControlPdo_A");
            this.tabControlPdo_A.Controls.Add(this.tabPageRxPdo_A);
            this.tabControlPdo_A.Controls.Add(this.tabPageTxPdo_A);
            this.tabControlPdo_A.Multiline = true;
            this.tabControlPdo_A.Name = "tabControlPdo_A";
            this.tabControlPdo_A.SelectedIndex = 0;
            this.tabControlPdo_A.SelectedIndexChanged += new System.EventHandler(this.tabControlPdo_A_SelectedIndexChanged);
            // 
            // tabPageRxPdo_A
            // 
            resources.ApplyResources(this.tabPageRxPdo_A, "tabPageRxPdo_A");
            this.tabPageRxPdo_A.Controls.Add(this.dataGridViewRpdoObjsA);
            this.tabPageRxPdo_A.Name = "tabPageRxPdo_A";
            this.tabPageRxPdo_A.UseVisualStyleBackColor = true;
            // 
            // dataGridViewRpdoObjsA
            // 
            resources.ApplyResources(this.dataGridViewRpdoObjsA, "dataGridViewRpdoObjsA");
            this.dataGridViewRpdoObjsA.AllowUserToAddRows = false;
            this.dataGridViewRpdoObjsA.AllowUserToResizeRows = false;
            this.dataGridViewRpdoObjsA.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewRpdoObjsA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewRpdoObjsA.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewRpdoObjsA.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn11,
            this.Column2,
            this.dataGridViewTextBoxColumn13,
            this.dataGridViewTextBoxColumn12,
            this.dataGridViewTextBoxColumn14});
            this.dataGridViewRpdoObjsA.Name = "dataGridViewRpdoObjsA";
            this.dataGridViewRpdoObjsA.ReadOnly = true;
            this.dataGridViewRpdoObjsA.RowHeadersVisible = false;
            dataGridViewCellStyle21.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle21.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewRpdoObjsA.RowsDefaultCellStyle = dataGridViewCellStyle21;
            this.dataGridViewRpdoObjsA.RowTemplate.Height = 19;
            this.dataGridViewRpdoObjsA.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRpdoObjsA.SelectionChanged += new System.EventHandler(this.dataGridViewRpdoObjsA_SelectionChanged);
            // 
            // tabPageTxPdo_A
            // 
            resources.ApplyResources(this.tabPageTxPdo_A, "tabPageTxPdo_A");
            this.tabPageTxPdo_A.Controls.Add(this.dataGridViewTpdoObjsA);
            this.tabPageTxPdo_A.Name = "tabPageTxPdo_A";
            this.tabPageTxPdo_A.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTpdoObjsA
            // 
            resources.ApplyResources(this.dataGridViewTpdoObjsA, "dataGridViewTpdoObjsA");
            this.dataGridViewTpdoObjsA.AllowUserToAddRows = false;
            this.dataGridViewTpdoObjsA.AllowUserToResizeRows = false;
            this.dataGridViewTpdoObjsA.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewTpdoObjsA.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewTpdoObjsA.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewTpdoObjsA.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn16});
            this.dataGridViewTpdoObjsA.Name = "dataGridViewTpdoObjsA";
            this.dataGridViewTpdoObjsA.ReadOnly = true;
            this.dataGridViewTpdoObjsA.RowHeadersVisible = false;
            dataGridViewCellStyle23.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle23.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTpdoObjsA.RowsDefaultCellStyle = dataGridViewCellStyle23;
            this.dataGridViewTpdoObjsA.RowTemplate.Height = 19;
            this.dataGridViewTpdoObjsA.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTpdoObjsA.SelectionChanged += new System.EventHandler(this.dataGridViewTpdoObjsA_SelectionChanged);
            // 
            // tabControlPdo_B
            // 
            resources.ApplyResources(this.tabControlPdo_B, "tabControlPdo_B");
            this.tabControlPdo_B.Controls.Add(this.tabPageTxPdo_B);
            this.tabControlPdo_B.Controls.Add(this.tabPageRxPdo_B);
            this.tabControlPdo_B.Multiline = true;
            this.tabControlPdo_B.Name = "tabControlPdo_B";
            this.tabControlPdo_B.SelectedIndex = 0;
            this.tabControlPdo_B.SelectedIndexChanged += new System.EventHandler(this.tabControlPdo_B_SelectedIndexChanged);
            // 
            // tabPageTxPdo_B
            // 
            resources.ApplyResources(this.tabPageTxPdo_B, "tabPageTxPdo_B");
            this.tabPageTxPdo_B.Controls.Add(this.dataGridViewTpdoObjsB);
            this.tabPageTxPdo_B.Name = "tabPageTxPdo_B";
            this.tabPageTxPdo_B.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTpdoObjsB
            // 
            resources.ApplyResources(this.dataGridViewTpdoObjsB, "dataGridViewTpdoObjsB");
            this.dataGridViewTpdoObjsB.AllowUserToAddRows = false;
            this.dataGridViewTpdoObjsB.AllowUserToResizeRows = false;
            this.dataGridViewTpdoObjsB.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewTpdoObjsB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewTpdoObjsB.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewTpdoObjsB.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column5,
            this.Column4,
            this.dataGridViewTextBoxColumn9,
            this.Column1,
            this.dataGridViewTextBoxColumn10});
            this.dataGridViewTpdoObjsB.Name = "dataGridViewTpdoObjsB";
            this.dataGridViewTpdoObjsB.RowHeadersVisible = false;
            dataGridViewCellStyle25.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle25.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle25.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle25.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTpdoObjsB.RowsDefaultCellStyle = dataGridViewCellStyle25;
            this.dataGridViewTpdoObjsB.RowTemplate.Height = 19;
            this.dataGridViewTpdoObjsB.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTpdoObjsB.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTpdoObjsB_CellClick);
            this.dataGridViewTpdoObjsB.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTpdoObjsB_CellContentClick);
            this.dataGridViewTpdoObjsB.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewTpdoObjsB_CellMouseDown);
            // 
            // tabPageRxPdo_B
            // 
            resources.ApplyResources(this.tabPageRxPdo_B, "tabPageRxPdo_B");
            this.tabPageRxPdo_B.Controls.Add(this.dataGridViewRpdoObjsB);
            this.tabPageRxPdo_B.Name = "tabPageRxPdo_B";
            this.tabPageRxPdo_B.UseVisualStyleBackColor = true;
            // 
            // dataGridViewRpdoObjsB
            // 
            resources.ApplyResources(this.dataGridViewRpdoObjsB, "dataGridViewRpdoObjsB");
            this.dataGridViewRpdoObjsB.AllowUserToAddRows = false;
            this.dataGridViewRpdoObjsB.AllowUserToResizeRows = false;
            this.dataGridViewRpdoObjsB.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewRpdoObjsB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewRpdoObjsB.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewRpdoObjsB.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumn1,
            this.dataGridViewButtonColumn1,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6,
            this.dataGridViewTextBoxColumn7,
            this.dataGridViewTextBoxColumn8});
            this.dataGridViewRpdoObjsB.Name = "dataGridViewRpdoObjsB";
            this.dataGridViewRpdoObjsB.RowHeadersVisible = false;
            dataGridViewCellStyle27.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle27.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle27.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle27.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewRpdoObjsB.RowsDefaultCellStyle = dataGridViewCellStyle27;
            this.dataGridViewRpdoObjsB.RowTemplate.Height = 19;
            this.dataGridViewRpdoObjsB.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewRpdoObjsB.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRpdoObjsB_CellClick);
            this.dataGridViewRpdoObjsB.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewRpdoObjsB_CellContentClick);
            this.dataGridViewRpdoObjsB.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewRpdoObjsB_CellMouseDown);
            // 
            // labelDevice_A
            // 
            resources.ApplyResources(this.labelDevice_A, "labelDevice_A");
            this.labelDevice_A.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.labelDevice_A.Name = "labelDevice_A";
            // 
            // contextMenuStripRightClickPdo
            // 
            resources.ApplyResources(this.contextMenuStripRightClickPdo, "contextMenuStripRightClickPdo");
            this.contextMenuStripRightClickPdo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加对象ToolStripMenuItem,
            this.pDO属性ToolStripMenuItem});
            this.contextMenuStripRightClickPdo.Name = "contextMenuStripRightClickPdo";
            // 
            // 添加对象ToolStripMenuItem
            // 
            resources.ApplyResources(this.添加对象ToolStripMenuItem, "添加对象ToolStripMenuItem");
            this.添加对象ToolStripMenuItem.Name = "添加对象ToolStripMenuItem";
            this.添加对象ToolStripMenuItem.Click += new System.EventHandler(this.添加对象ToolStripMenuItem_Click);
            // 
            // pDO属性ToolStripMenuItem
            // 
            resources.ApplyResources(this.pDO属性ToolStripMenuItem, "pDO属性ToolStripMenuItem");
            this.pDO属性ToolStripMenuItem.Name = "pDO属性ToolStripMenuItem";
            this.pDO属性ToolStripMenuItem.Click += new System.EventHandler(this.pDO属性ToolStripMenuItem_Click);
            // 
            // toolStripConfig
            // 
            resources.ApplyResources(this.toolStripConfig, "toolStripConfig");
            this.toolStripConfig.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAuto,
            this.toolStripButtonManual});
            this.toolStripConfig.Name = "toolStripConfig";
            // 
            // toolStripButtonAuto
            // 
            resources.ApplyResources(this.toolStripButtonAuto, "toolStripButtonAuto");
            this.toolStripButtonAuto.BackColor = System.Drawing.Color.White;
            this.toolStripButtonAuto.Checked = true;
            this.toolStripButtonAuto.CheckOnClick = true;
            this.toolStripButtonAuto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonAuto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAuto.Name = "toolStripButtonAuto";
            this.toolStripButtonAuto.CheckedChanged += new System.EventHandler(this.toolStripButtonAuto_CheckedChanged);
            // 
            // toolStripButtonManual
            // 
            resources.ApplyResources(this.toolStripButtonManual, "toolStripButtonManual");
            this.toolStripButtonManual.CheckOnClick = true;
            this.toolStripButtonManual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonManual.Name = "toolStripButtonManual";
            this.toolStripButtonManual.CheckedChanged += new System.EventHandler(this.toolStripButtonManual_CheckedChanged);
            // 
            // labelManual
            // 
            resources.ApplyResources(this.labelManual, "labelManual");
            this.labelManual.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelManual.Name = "labelManual";
            // 
            // buttonPdoConfig
            // 
            resources.ApplyResources(this.buttonPdoConfig, "buttonPdoConfig");
            this.buttonPdoConfig.Name = "buttonPdoConfig";
            this.buttonPdoConfig.UseVisualStyleBackColor = true;
            this.buttonPdoConfig.Click += new System.EventHandler(this.buttonPdoConfig_Click);
            // 
            // buttonObjectBind
            // 
            resources.ApplyResources(this.buttonObjectBind, "buttonObjectBind");
            this.buttonObjectBind.Name = "buttonObjectBind";
            this.buttonObjectBind.UseVisualStyleBackColor = true;
            this.buttonObjectBind.Click += new System.EventHandler(this.buttonObjectBind_Click);
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Column5
            // 
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn9
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn10
            // 
            dataGridViewCellStyle26.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridViewTextBoxColumn10.DefaultCellStyle = dataGridViewCellStyle26;
            resources.ApplyResources(this.dataGridViewTextBoxColumn10, "dataGridViewTextBoxColumn10");
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            this.dataGridViewTextBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle31.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle31;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn16
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn16, "dataGridViewTextBoxColumn16");
            this.dataGridViewTextBoxColumn16.Name = "dataGridViewTextBoxColumn16";
            this.dataGridViewTextBoxColumn16.ReadOnly = true;
            this.dataGridViewTextBoxColumn16.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn11
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn11, "dataGridViewTextBoxColumn11");
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.ReadOnly = true;
            this.dataGridViewTextBoxColumn11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn13
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn13, "dataGridViewTextBoxColumn13");
            this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            this.dataGridViewTextBoxColumn13.ReadOnly = true;
            this.dataGridViewTextBoxColumn13.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn12
            // 
            dataGridViewCellStyle34.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridViewTextBoxColumn12.DefaultCellStyle = dataGridViewCellStyle34;
            resources.ApplyResources(this.dataGridViewTextBoxColumn12, "dataGridViewTextBoxColumn12");
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.ReadOnly = true;
            this.dataGridViewTextBoxColumn12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn14
            // 
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.White;
            this.dataGridViewTextBoxColumn14.DefaultCellStyle = dataGridViewCellStyle16;
            resources.ApplyResources(this.dataGridViewTextBoxColumn14, "dataGridViewTextBoxColumn14");
            this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
            this.dataGridViewTextBoxColumn14.ReadOnly = true;
            this.dataGridViewTextBoxColumn14.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.ReadOnly = true;
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewButtonColumn1
            // 
            resources.ApplyResources(this.dataGridViewButtonColumn1, "dataGridViewButtonColumn1");
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.ReadOnly = true;
            this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn6
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn7
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn8
            // 
            dataGridViewCellStyle22.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle22;
            resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ObjLinkForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.toolStripConfig);
            this.Controls.Add(this.buttonObjectBind);
            this.Controls.Add(this.buttonPdoConfig);
            this.Controls.Add(this.labelManual);
            this.Controls.Add(this.labelDevice_A);
            this.Controls.Add(this.tabControlPdo_A);
            this.Controls.Add(this.comboBoxDeviceList_B);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tabControlPdo_B);
            this.Name = "ObjLinkForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ObjLinkForm_FormClosing);
            this.Load += new System.EventHandler(this.ObjLinkForm_Load);
            this.tabControlPdo_A.ResumeLayout(false);
            this.tabPageRxPdo_A.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRpdoObjsA)).EndInit();
            this.tabPageTxPdo_A.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTpdoObjsA)).EndInit();
            this.tabControlPdo_B.ResumeLayout(false);
            this.tabPageTxPdo_B.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTpdoObjsB)).EndInit();
            this.tabPageRxPdo_B.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewRpdoObjsB)).EndInit();
            this.contextMenuStripRightClickPdo.ResumeLayout(false);
            this.toolStripConfig.ResumeLayout(false);
            this.toolStripConfig.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
