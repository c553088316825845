/*
 * Edits the mapping entries of one PDO in a device's EDS data. It derives the mapping section from
 * the PDO section name, writes packed object descriptors into that section's "subN" subsections,
 * and keeps "sub0" as the count of entries in use. The device grid holds the objects that can be
 * added and the enabled grid holds the current entries; every edit changes the EDS values first
 * and then calls the shared RefreshUIShow helpers. CurrentDevice is looked up by node ID each time
 * it is read, so edits always go to whichever instance the global device list holds. Delete
 * rewrites the kept entries from sub1 upward, and the move buttons swap two entries' values in
 * place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
namespace COBox.COBox配置程序.UI层
{
    public partial class ObjMapForm : Form
    {
        /// <summary>
        /// Bracketed section name such as "[1800]"; characters 1–2 and 3–4 are read as hex digits
        /// by the properties below, so it needs at least five characters.
        /// </summary>
        public string PDOSectionName;
        public Device CurrentDevice
        {
            get
            {
                try
                {
                    // Resolved from the global device list on every read; any exception, such as
                    // an unknown node ID, is caught and turns into a null result.
                    return COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[this.currentDeviceNodeId];
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // Only the node ID is stored, so a later read can return a different instance than
                // the one passed in; a null value throws here.
                this.currentDeviceNodeId = value.NodeID;
            }
        }

        public string PDOMapSectionName
        {
            get
            {
                // Adds 2 to the first two hex digits and keeps the last two, e.g. "[1800]" gives
                // 0x18 + 2 = 0x1a and so "[1a00]", and "[1400]" gives "[1600]"; ToString("x")
                // yields lowercase with no padding.
                string poSectionIndex = PDOSectionName.Substring(1, 2);
                string SDOIndex = (Convert.ToInt32(poSectionIndex, 16) + 2).ToString("x");

                return "[" + SDOIndex + PDOSectionName.Substring(3, 2) + "]";
            }
        }

        public bool IsTPDO
        {
            get
            {
                // True only for sections whose first two digits are exactly "18" or "19".
                string poSectionIndex = PDOSectionName.Substring(1, 2);
                if (poSectionIndex == "18" || poSectionIndex == "19")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Key into the global device list; set through the CurrentDevice setter.
        /// </summary>
        public byte currentDeviceNodeId = 0;
        /// <summary>
        /// Set once by the constructor; also read by the selection handler to keep the move buttons
        /// disabled.
        /// </summary>
        private bool ReadOnly = false;
        public ObjMapForm(Device _dev, string _pdoSectionName, bool _readOnly)
        {
            InitializeComponent();
            // Hides the title-bar buttons.
            this.ControlBox = false;
            this.CurrentDevice = _dev;
            this.PDOSectionName = _pdoSectionName;
            this.ReadOnly = _readOnly;
            // Read-only mode disables add, delete and delete-all here; the move buttons are
            // handled separately in dataGridViewEnabledObjs_SelectionChanged.
            if (_readOnly)
            {
                buttonAddMapPdo.Enabled = false;
                buttonDelMapPdo.Enabled = false;
                buttonDelMapPdo_All.Enabled = false;
                labelReadonly.Text = MultiLanguage.Language.GetString("不可以配置【已连接的PDO】", "[Linked pdo] could not be changed");
            }
            else
            {
                labelReadonly.Text = "";
            }
        }

        private void ObjMapConfigForm_Load(object sender, EventArgs e)
        {
            // Columns are scaled before the refresh call that follows, and the labels are set
            // after it.
            InitDPI();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjMap();
            this.label4.Text = CurrentDevice.UIName;
            this.label5.Text = PDOSectionName;
            // Shows the object name the EDS gives for the PDO section itself, not for the mapping
            // section.
            this.label6.Text = CurrentDevice.Eds.GetObjName(PDOSectionName);
        }

        private void InitDPI()
        {
            // Only direct children are searched; both grids are added straight to this.Controls in
            // InitializeComponent.
            foreach (Control childctrl in this.Controls)
            {
                if (childctrl is DataGridView)
                {
                    foreach (DataGridViewColumn CC in ((DataGridView)childctrl).Columns)
                    {
                        // The factor is cast to int before multiplying, so 2.0 doubles each width
                        // while 1.5 scales by 1.
                        CC.Width = (int)COBox.Instance.ScalingInX * CC.Width;
                    }
                }
            }
        }


        /// <summary>
        /// Appends the selected device objects to the end of the mapping. The EDS is written first,
        /// and the grids and link views are then redrawn through RefreshUIShow.
        /// </summary>
        private void buttonAddMapPdo_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection SelectRows = dataGridViewDeviceObjs.SelectedRows;

            if (SelectRows.Count == 0) return;
            // Entry-count subsection, e.g. "[1a00sub0]" for "[1a00]".
            string NumOfPdosecName = PDOMapSectionName.Substring(0, 5) + "sub0]";

            // Highest sub-index that may be written: SubNumber minus 1, capped at the number of
            // subsections found minus 1, so neither sets a higher bound than the other.
            int maxAddObjNum = Convert.ToInt32(EDS.AnyToDecimal(CurrentDevice.Eds.GetKeyValue(PDOMapSectionName, "SubNumber"))) - 1;

            int pdoSubObjCount = CurrentDevice.Eds.GetSubSections(PDOMapSectionName).Length - 1;
            maxAddObjNum = pdoSubObjCount < maxAddObjNum ? pdoSubObjCount : maxAddObjNum;


            // Column 3 holds the data type name; EDS.GetSize turns each into a length, and the
            // total of new plus existing entries must not exceed 8 or nothing is written.
            int xLength = 0;
            int subIndex;
            foreach (DataGridViewRow selectRow in SelectRows)
            {
                xLength += EDS.GetSize(selectRow.Cells[3].Value.ToString());
            }
            foreach (DataGridViewRow row in dataGridViewEnabledObjs.Rows)
            {
                xLength += EDS.GetSize(row.Cells[3].Value.ToString());
            }
            if (xLength > 8)
            {
                DialogResult dr = MessageBox.Show(MultiLanguage.Language.GetString("长度溢出，单个PDO最大支持8个字节", "Length error,pdo length should be no more than 8 bytes"));
                return;
            }
            else
            {
                // New entries start right after the existing ones, on the assumption that the
                // enabled rows fill sub1 to subN with no gaps.
                subIndex = dataGridViewEnabledObjs.Rows.Count + 1;
            }

            // SelectedRows order follows the order of selection, so the first two indexes are
            // compared and the loop direction chosen so that entries are added top to bottom in
            // grid order.
            if (SelectRows.Count > 1)
            {
                if (SelectRows[0].Index < SelectRows[1].Index)
                {
                    for (int selectIndex = 0; selectIndex <SelectRows.Count; selectIndex++)
                    {
                        // Walks up from subIndex until a subsection with that name exists, writes
                        // there and stops. Missing sub-indexes are skipped, and the do-while makes
                        // at least one attempt even when subIndex already exceeds maxAddObjNum.
                        do
                        {
                        Section mapSection = CurrentDevice.Eds.GetSection(PDOMapSectionName.Substring(0, 5) + "sub" + subIndex.ToString() + "]");
                        if (mapSection != null)
                        {
                            // Column 0 is taken as the object index text exactly as shown; no
                            // padding or parsing is applied.
                            string objIndex = SelectRows[selectIndex].Cells[0].Value.ToString();
                            string objSubIndex;
                            try
                            {
                                // Column 1 is parsed as hex and written as two digits, e.g. "1"
                                // becomes "01"; any parse failure falls back to "00".
                                objSubIndex = Convert.ToUInt32((SelectRows[selectIndex].Cells[1].Value.ToString()), 16).ToString("x2");
                            }
                            catch
                            {
                                objSubIndex = "00";
                            }
                            uint dataType = 0;
                            // CANopen data type codes. A name not listed leaves dataType at 0, the
                            // same as "-".
                            switch (SelectRows[selectIndex].Cells[3].Value.ToString())
                            {
                                case "BOOLEAN": dataType = 0x0001; break;
                                case "INTEGER8": dataType = 0x0002; break;
                                case "INTEGER16": dataType = 0x0003; break;
                                case "INTEGER32": dataType = 0x0004; break;
                                case "UNSIGNED8": dataType = 0x0005; break;
                                case "UNSIGNED16": dataType = 0x0006; break;
                                case "UNSIGNED32": dataType = 0x0007; break;
                                case "-": dataType = 0x0000; break;
                            }
                            string dataTypeStr = dataType.ToString("x4");
                            int objSize = EDS.GetBitLengthByDataType("0x" + dataTypeStr);
                            // Packed as index, sub-index and bit length in hex, e.g. index "6000",
                            // sub-index "01" and a length of 16 bits give "0x60000110".
                            string objValue = "0x" + objIndex + objSubIndex + objSize.ToString("x2");

                            string objtempsecName = PDOMapSectionName.Substring(0, 5) + "sub" + subIndex.ToString() + "]";
                            CurrentDevice.Eds.SetKeyValue(objtempsecName, "DefaultValue", objValue);
                            // Writing the count after each entry leaves sub0 equal to the last
                            // sub-index used.
                            CurrentDevice.Eds.SetKeyValue(NumOfPdosecName, "DefaultValue", subIndex.ToString());
                            subIndex++;
                            break;
                        }
                        subIndex++;
                        } while (subIndex <= maxAddObjNum);
                    }
                }
                else
                {
                    // The selection was made bottom-up, so it is walked from its end to keep grid
                    // order.
                    for (int selectIndex = SelectRows.Count - 1; selectIndex >= 0; selectIndex--)
                    {
                        do
                        { 
                        Section mapSection = CurrentDevice.Eds.GetSection(PDOMapSectionName.Substring(0, 5) + "sub" + subIndex.ToString() + "]");
                        if (mapSection != null)
                        {
                            string objIndex = SelectRows[selectIndex].Cells[0].Value.ToString();

                            string objSubIndex;
                            try
                            {
                                objSubIndex = Convert.ToUInt32((SelectRows[selectIndex].Cells[1].Value.ToString()), 16).ToString("x2");
                            }
                            catch
                            {
                                objSubIndex = "00";
                            }
                            uint dataType = 0;
                            switch (SelectRows[selectIndex].Cells[3].Value.ToString())
                            {
                                case "BOOLEAN": dataType = 0x0001; break;
                                case "INTEGER8": dataType = 0x0002; break;
                                case "INTEGER16": dataType = 0x0003; break;
                                case "INTEGER32": dataType = 0x0004; break;
                                case "UNSIGNED8": dataType = 0x0005; break;
                                case "UNSIGNED16": dataType = 0x0006; break;
                                case "UNSIGNED32": dataType = 0x0007; break;
                                case "-": dataType = 0x0000; break;
                            }
                            string dataTypeStr = dataType.ToString("x4");
                            int objSize = EDS.GetBitLengthByDataType("0x" + dataTypeStr);
                            string objValue = "0x" + objIndex + objSubIndex + objSize.ToString("x2");

                            string objtempsecName = PDOMapSectionName.Substring(0, 5) + "sub" + subIndex.ToString() + "]";
                            CurrentDevice.Eds.SetKeyValue(objtempsecName, "DefaultValue", objValue);
                            CurrentDevice.Eds.SetKeyValue(NumOfPdosecName, "DefaultValue", subIndex.ToString());
                            subIndex++;
                            break;
                        }
                        subIndex++;
                        } while (subIndex <= maxAddObjNum);
                    }
                }
            }
            else
            {
                // With a single selected row, the reverse loop runs exactly once.
                for (int selectIndex = SelectRows.Count - 1; selectIndex >= 0; selectIndex--)
                {
                    do
                    {
                        Section mapSection = CurrentDevice.Eds.GetSection(PDOMapSectionName.Substring(0, 5) + "sub" + subIndex.ToString() + "]");
                        if (mapSection != null)
                        {
                            string objIndex = SelectRows[selectIndex].Cells[0].Value.ToString();

                            string objSubIndex;
                            try
                            {
                                objSubIndex = Convert.ToUInt32((SelectRows[selectIndex].Cells[1].Value.ToString()), 16).ToString("x2");
                            }
                            catch
                            {
                                objSubIndex = "00";
                            }
                            uint dataType = 0;
                            switch (SelectRows[selectIndex].Cells[3].Value.ToString())
                            {
                                case "BOOLEAN": dataType = 0x0001; break;
                                case "INTEGER8": dataType = 0x0002; break;
                                case "INTEGER16": dataType = 0x0003; break;
                                case "INTEGER32": dataType = 0x0004; break;
                                case "UNSIGNED8": dataType = 0x0005; break;
                                case "UNSIGNED16": dataType = 0x0006; break;
                                case "UNSIGNED32": dataType = 0x0007; break;
                                case "-": dataType = 0x0000; break;
                            }
                            string dataTypeStr = dataType.ToString("x4");
                            int objSize = EDS.GetBitLengthByDataType("0x" + dataTypeStr);
                            string objValue = "0x" + objIndex + objSubIndex + objSize.ToString("x2");

                            string objtempsecName = PDOMapSectionName.Substring(0, 5) + "sub" + subIndex.ToString() + "]";
                            CurrentDevice.Eds.SetKeyValue(objtempsecName, "DefaultValue", objValue);
                            CurrentDevice.Eds.SetKeyValue(NumOfPdosecName, "DefaultValue", subIndex.ToString());
                            subIndex++;
                            break;
                        }
                        subIndex++;
                    } while (subIndex <= maxAddObjNum);
                }
            }
            // Object colors and link views are refreshed as well, since the set of mapped objects
            // has changed.
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjMap_PDOMapShow();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjMap_Objs_SetUsingColor();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSConfigured();

            dataGridViewEnabledObjs.ClearSelection();
            dataGridViewDeviceObjs.ClearSelection();
        }

        /// <summary>
        /// Keeps every unselected entry and rewrites them from sub1 upward, so deleting closes any
        /// gap.
        /// </summary>
        private void buttonDelMapPdo_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> objNames = new Dictionary<string, string>();
            foreach (DataGridViewRow row in dataGridViewEnabledObjs.Rows)
            {
                if (!row.Selected)
                {
                    // Each enabled row's Tag is a string array whose first item is its EDS
                    // subsection name.
                    string secName = ((string[])row.Tag)[0];
                    string mapValue = CurrentDevice.Eds.GetKeyValue(secName, "DefaultValue");
                    objNames.Add(secName, mapValue);
                }
            }

            // The kept values must be read before this call, which resets the count to zero.
            DelMapPdo_All();
            string NumOfPdosecName = PDOMapSectionName.Substring(0, 5) + "sub0]";

            int maxAddObjNum = Convert.ToInt32(EDS.AnyToDecimal(CurrentDevice.Eds.GetKeyValue(PDOMapSectionName, "SubNumber"))) - 1;

            int pdoSubObjCount = CurrentDevice.Eds.GetSubSections(PDOMapSectionName).Length - 1;
            maxAddObjNum = pdoSubObjCount < maxAddObjNum ? pdoSubObjCount : maxAddObjNum;

            // Refills from sub1 using the same search as the add handler, writing values in the
            // order the dictionary yields them.
            int subIndex = 1;
            foreach (string value in objNames.Values)
            {
                do
                {
                    Section mapSection = CurrentDevice.Eds.GetSection(PDOMapSectionName.Substring(0, 5) + "sub" + subIndex.ToString() + "]");
                    if (mapSection != null)
                    {
                        CurrentDevice.Eds.SetKeyValue(mapSection.Name, "DefaultValue", value);
                        CurrentDevice.Eds.SetKeyValue(NumOfPdosecName, "DefaultValue", subIndex.ToString());
                        subIndex++;
                        break;
                    }
                    subIndex++;
                } while (subIndex <= maxAddObjNum);
            }
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjMap_PDOMapShow();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjMap_Objs_SetUsingColor();
            dataGridViewDeviceObjs.ClearSelection();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSConfigured();
        }

        private void buttonDelMapPdo_All_Click(object sender, EventArgs e)
        {
            // Only the count in sub0 is reset; the subN values stay as they were.
            DelMapPdo_All();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjMap_PDOMapShow();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjMap_Objs_SetUsingColor();
            dataGridViewDeviceObjs.ClearSelection();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSConfigured();
        }

        private void DelMapPdo_All()
        {
            // Setting the count to 0 marks every entry as unused without clearing their values.
            string NumOfPdosecName = PDOMapSectionName.Substring(0, 5) + "sub0]";//PDO映射子对象数量项
            CurrentDevice.Eds.SetKeyValue(NumOfPdosecName, "DefaultValue", 0.ToString());
        }

        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            // Register ranges are recomputed from the edited mapping before the form closes.
            CurrentDevice.UpdateRegRanges();
            this.Close();
        }

        private void dataGridViewEnabledObjs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicking in one grid clears the other's selection, so the add and delete actions
            // only see rows from one side.
            this.dataGridViewDeviceObjs.ClearSelection();
        }

        private void dataGridViewDeviceObjs_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            this.dataGridViewEnabledObjs.ClearSelection();
        }

        /// <summary>
        /// Swaps the selected entry with the one above it by exchanging their EDS DefaultValue
        /// strings.
        /// </summary>
        private void buttonUpMove_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectRows = dataGridViewEnabledObjs.SelectedRows;
            if (selectRows.Count != 1) return;
            DataGridViewRow selectRow = selectRows[0];
            string secName = ((string[])selectRow.Tag)[0];
            foreach (DataGridViewRow row in dataGridViewEnabledObjs.Rows)
            {
                // Looks for the row directly above; for the top row none matches and nothing is
                // swapped, though the refresh still runs.
                if (row.Index + 1 == selectRow.Index)
                {
                    string tempSecName = ((string[])row.Tag)[0];
                    string tempMapValue = CurrentDevice.Eds.GetKeyValue(tempSecName, "DefaultValue");
                    CurrentDevice.Eds.SetKeyValue(tempSecName, "DefaultValue", CurrentDevice.Eds.GetKeyValue(secName, "DefaultValue"));
                    CurrentDevice.Eds.SetKeyValue(secName, "DefaultValue", tempMapValue);
                    // The selection follows the moved value so repeated clicks keep moving the
                    // same entry.
                    row.Selected = true;
                    selectRow.Selected = false;
                    break;
                }
            }
            // Object colors are not refreshed, since a swap leaves the set of mapped objects
            // unchanged.
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjMap_PDOMapShow();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSConfigured();
        }

        /// <summary>
        /// Same swap as buttonUpMove_Click but with the row below; for the bottom row nothing is
        /// swapped.
        /// </summary>
        private void buttonDownMove_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selectRows = dataGridViewEnabledObjs.SelectedRows;
            if (selectRows.Count != 1) return;
            DataGridViewRow selectRow = selectRows[0];
            string secName = ((string[])selectRow.Tag)[0];
            foreach (DataGridViewRow row in dataGridViewEnabledObjs.Rows)
            {
                if (row.Index == selectRow.Index + 1)
                {
                    string tempSecName = ((string[])row.Tag)[0];
                    string tempMapValue = CurrentDevice.Eds.GetKeyValue(tempSecName, "DefaultValue");
                    CurrentDevice.Eds.SetKeyValue(tempSecName, "DefaultValue", CurrentDevice.Eds.GetKeyValue(secName, "DefaultValue"));
                    CurrentDevice.Eds.SetKeyValue(secName, "DefaultValue", tempMapValue);
                    row.Selected = true;
                    selectRow.Selected = false;
                    break;
                }
            }
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.ObjMap_PDOMapShow();
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSConfigured();
        }

        private void dataGridViewEnabledObjs_SelectionChanged(object sender, EventArgs e)
        {
            // Moving is allowed only with exactly one selected row and only when the form was not
            // opened read-only.
            if (this.dataGridViewEnabledObjs.SelectedRows.Count == 1 && !this.ReadOnly)
            {
                buttonUpMove.Enabled = true;
                buttonDownMove.Enabled = true;
            }
            else
            {
                buttonUpMove.Enabled = false;
                buttonDownMove.Enabled = false;
            }
        }
    }
}
