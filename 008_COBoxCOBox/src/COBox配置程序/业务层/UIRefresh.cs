/*
 * Rebuilds the WinForms grids, labels and combo box of the configuration windows from the CAN bus
 * model, reaching every form through the static COBoxMainInstance. The device-list part draws a
 * bus row, one master row and the slave rows. The object-link part fills the master grids with
 * PDO-mappable objects and the objects they are linked to on other nodes, then shades the rows by
 * link group. It also fills the slave grids with each PDO and its hidden mapped-object rows. The
 * object-map part lists the selectable objects of one device and the entries of one PDO mapping.
 * Row Tags keep the model objects that the partial refreshes read back, so a full refresh must
 * fill a grid before any partial refresh of it runs.
 */
using I_MultiLanguage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using static COBox.COBox配置程序.UI层.COBoxCfg;

namespace COBox.COBox配置程序.业务层
{
    /// <summary>
    /// Holds no model state of its own apart from ObjNameRowIndexMap; every method reads its data
    /// and target controls from the forms held by COBoxMainInstance.
    /// </summary>
    public class UIRefresh //业务层的窗体刷新
    {
        /// <summary>
        /// 记录当前OBJ窗口上每一行的Name
        /// </summary>
        public Dictionary<string, int> ObjNameRowIndexMap = new Dictionary<string, int>();

        #region  #1 构造函数

        public UIRefresh()
        { 
        }

        #endregion


        #region  #2 刷新全部


        //刷新全部UI
        public void RefreshAll()
        {
            // The device list is redrawn first, so the master and slave rows reflect the current
            // bus before the object-link window is rebuilt.
            RefreshShow_DeviceList2();

            // Clearing the selected slave makes RefreshShow_ObjLink_DeviceSChanged take its early
            // path and empty both slave grids instead of drawing a device that may no longer
            // exist.
            COBoxMainInstance.ObjLinkFormInstance.DeviceS = null;

            RefreshShow_ObjLink_BusChanged();
        }

        #endregion


        #region  #3 窗口:设备列表

        /// <summary>
        /// 刷新"设备列表"窗口的DataGridView,全部刷新
        /// </summary>
        public void RefreshShow_DeviceList2()
        {
            // All three controls come from the device-list form, and the bus shown is the one that
            // form currently holds.
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgv = COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList;
            ImageList imgList = COBoxMainInstance.DeviceListFormInstance.imageListDeviceList;
            // The expand state lives in the Tag of row 0, the bus row. When the grid is still
            // empty it defaults to expanded, so a first draw shows all device rows.
            bool isShowChildNode = true;
            if (dgv.Rows.Count != 0)
            {
                isShowChildNode = (bool)dgv.Rows[0].Tag;
            }

            // Clears every row and rebuilds them, so any Tag or per-row menu set earlier is
            // replaced.
            dgv.Rows.Clear();
            int busRowIndex = dgv.Rows.Add();
            DataGridViewRow busRow = dgv.Rows[busRowIndex];
            // Stores the expand state back on the new bus row, so the next full or incremental
            // refresh can read it again.
            busRow.Tag = isShowChildNode;
            // Image 3 is shown while the bus row is expanded and image 4 while it is collapsed.
            if (isShowChildNode)
                busRow.Cells[0].Value = imgList.Images[3];
            else
                busRow.Cells[0].Value = imgList.Images[4];
            busRow.Cells[1].Value = imgList.Images[0];
            busRow.Cells[2].Value = bus.Name;
            // Reserves row 1 for the master before the loop, so the master always sits directly
            // under the bus row whatever its position in bus.Devices. Any device with IsMaster
            // writes into this one row. If the bus has no master, the row stays blank and has no
            // Tag.
            int devMasterRowIndex = dgv.Rows.Add();
            foreach (Device dev in bus.Devices.Values)
            {
                int rowIndex = 0;
                DataGridViewRow row;
                if (dev.IsMaster)
                {
                    rowIndex = devMasterRowIndex;
                    row = dgv.Rows[rowIndex];
                    row.Cells[1].Value = imgList.Images[1];

                }
                else
                {
                    // Slave rows are appended in the enumeration order of bus.Devices, after the
                    // reserved master row.
                    rowIndex = dgv.Rows.Add();
                    row = dgv.Rows[rowIndex];
                    row.Cells[1].Value = imgList.Images[2];
                }
                // Device rows follow the bus row's expand state, so collapsing hides the master
                // and every slave together.
                if (isShowChildNode)
                {
                    row.Visible = true;
                }
                else
                {
                    row.Visible = false;
                }
                row.Cells[0].Value = null;
                // Swaps the image cell in column 0 for an empty text cell, so device rows show no
                // expand icon. Only the bus row keeps an image there.
                row.Cells.RemoveAt(0); row.Cells.Insert(0, new DataGridViewTextBoxCell());
                row.Cells[0].Value = "";

                row.Cells[2].Value = dev.UIName;

                // The Device object is kept in the Tag, so handlers can reach the model from a
                // clicked row. Each device row also gets the device-node context menu.
                row.Tag = dev;
                row.ContextMenuStrip = COBoxMainInstance.DeviceListFormInstance.contextMenuStripDeviceNode;
            }
        }

        /// <summary>
        /// Appends one slave row to the end of the grid without rebuilding, so existing rows and
        /// their Tags stay as they are. It always uses the slave icon (image 2), so it is meant for
        /// non-master devices.
        /// </summary>
        public void RefreshShow_DeviceList_AddDevice2(Device _dev)
        {
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgv = COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList;
            ImageList imgList = COBoxMainInstance.DeviceListFormInstance.imageListDeviceList;
            // Reads the same expand flag from row 0 as the full refresh does. The new row then
            // matches the visibility of its siblings.
            bool isShowChildNode = true;
            if (dgv.Rows.Count != 0)
            {
                isShowChildNode = (bool)dgv.Rows[0].Tag;
            }

            int rowIndex = dgv.Rows.Add();
            DataGridViewRow row = dgv.Rows[rowIndex];
            if (isShowChildNode)
            {
                row.Visible = true;
            }
            else
            {
                row.Visible = false;
            }
            // Replaces the image cell in column 0 with an empty text cell, in the same way as the
            // full refresh.
            row.Cells[0].Value = null;
            row.Cells.RemoveAt(0); row.Cells.Insert(0, new DataGridViewTextBoxCell());
            row.Cells[0].Value = "";

            row.Cells[1].Value = imgList.Images[2];
            row.Cells[2].Value = _dev.UIName;
            row.Tag = _dev;
            row.ContextMenuStrip = COBoxMainInstance.DeviceListFormInstance.contextMenuStripDeviceNode;
        }

        #endregion


        #region  #4 窗口:OBJ关联

        /// <summary>
        /// 刷新全部,包括从站列表一块刷新.
        /// </summary>
        public void RefreshShow_ObjLink()
        {
            // Master grids are rebuilt first: they repopulate ObjNameRowIndexMap and the Section
            // Tags that the link and colour passes depend on.
            RefreshShow_ObjLink_DeviceMLoad();

            // The slave combo box is filled from the bus held by the object-link form, not from
            // the device-list form's bus that the grids use. With no bus, the combo box is left as
            // it is.
            if (COBoxMainInstance.ObjLinkFormInstance.Bus != null)
            {
                RefreshShow_ObjLink_ComboBox_Show(COBoxMainInstance.ObjLinkFormInstance.Bus);
            }
            else
            {
            }

            // Slave grids are rebuilt last, against the DeviceM and DeviceS that are current at
            // that moment.
            RefreshShow_ObjLink_DeviceSChanged();
        }

        /// <summary>
        /// CAN总线改变引起刷新OBJ窗口
        /// </summary>
        public void RefreshShow_ObjLink_BusChanged()
        {
            // A bus change needs no more than a full object-link refresh.
            RefreshShow_ObjLink();
        }

        /// <summary>
        /// 刷新OBJ窗口 - 刷新主站A窗口信息
        /// </summary>
        public void RefreshShow_ObjLink_DeviceMLoad()
        {
            // Requires ObjLinkFormInstance.DeviceM to be set, because its name and EDS are read
            // without a null check. Links are looked up on the device-list form's bus.
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgvR = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
            DataGridView dgvT = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;
            Device devChanged = COBoxMainInstance.ObjLinkFormInstance.DeviceM;

            COBoxMainInstance.ObjLinkFormInstance.labelDevice_A.Text = devChanged.UIName;
            // Only objects returned by GetCanMapObjSections are considered. The PDOMapping key
            // then filters them further.
            List<Section> objSections = devChanged.Eds.GetCanMapObjSections();
            dgvR.Rows.Clear();
            dgvT.Rows.Clear();
            // Row indices from a previous master are invalid once both grids are cleared, so the
            // map is reset together with them.
            ObjNameRowIndexMap.Clear();
            foreach (Section section in objSections)
            {
                string thisPDOMapping = devChanged.Eds.GetKeyValue(section.Name, "PDOMapping");
                string thisAccess = devChanged.Eds.GetKeyValue(section.Name, "AccessType").ToLower();
                // Only an exact "1" passes. Any other text for PDOMapping skips the object.
                if (thisPDOMapping != "1") continue; //过滤掉OBJ的PDOMapping都为false的。
                // Write-type access (wo or rww) puts the object in the RPDO grid and read-type
                // access (ro or rwr) puts it in the TPDO grid. Any other access type, such as
                // plain rw, is shown in neither grid.
                if (thisAccess == "wo" || thisAccess == "rww") //rx pdo变量
                {
                    int rowIndex = dgvR.Rows.Add();
                    // Section names have the form "[iiii]" or "[iiiisubN]", so characters 1 to 4
                    // are the hexadecimal object index.
                    string OBJIndex = section.Name.Substring(1, 4); //对象索引,4位字, 是十六进制,刷新显示
                    // The sub-index is whatever lies between "sub" and the closing bracket. For
                    // example, "[6000sub12]" has length 11 and gives Substring(8, 2) = "12", while
                    // "[6000]" gives "-".
                    string OBJSubIndex = section.Name.Length >= 7 ? section.Name.Substring(8, section.Name.Length - 9) : "-"; //大于七，能>=. 2015-08-20 23:56:49
                    string OBJPlcAddress = "";
                    string OBJSize = "";
                    string OBJLinkWhatChanged = "";
                    List<Section> sections;
                    // Under IsPeltaroMaster, the PLC address is built from the ParameterName.
                    // Otherwise the ParameterName is shown as the address unchanged.
                    if (devChanged.Eds.IsPeltaroMaster()) //信捷plc地址
                    {
                        string[] temp = devChanged.Eds.GetKeyValue(section.Name, "ParameterName").Split(new char[] { '_' });
                        // ParameterName is split on '_'. The second part is added to the RPDO map
                        // start offset, and the third part is appended. For example, "X_5_3" with
                        // an offset of 100 gives "D105_3". The name needs at least three parts and
                        // a numeric second part, or an exception is thrown.
                        OBJPlcAddress = "D" + (devChanged.Eds.GetRxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(temp[1])).ToString() + "_" + temp[2];
                    }
                    else //施耐德 plc地址
                    {
                        OBJPlcAddress = devChanged.Eds.GetKeyValue(section.Name, "ParameterName");
                    }
                    // Converts the DataType value, which may be in any base AnyToDecimal accepts,
                    // into a byte count: 1 for BOOLEAN and 8-bit types, 2 for 16-bit types, 4 for
                    // 32-bit types, and "-" for any other type.
                    switch (Convert.ToUInt16(EDS.AnyToDecimal(devChanged.Eds.GetKeyValue(section.Name, "DataType"))))
                    {
                        case EDS.DATATYPE_BOOLEAN:
                            OBJSize = "1";
                            break;
                        case EDS.DATATYPE_INTEGER8:
                            OBJSize = "1";
                            break;
                        case EDS.DATATYPE_INTEGER16:
                            OBJSize = "2";
                            break;
                        case EDS.DATATYPE_INTEGER32:
                            OBJSize = "4";
                            break;
                        case EDS.DATATYPE_UNSIGNED8:
                            OBJSize = "1";
                            break;
                        case EDS.DATATYPE_UNSIGNED16:
                            OBJSize = "2";
                            break;
                        case EDS.DATATYPE_UNSIGNED32:
                            OBJSize = "4";
                            break;
                        default:
                            OBJSize = "-"; break;
                    }
                    // Gets the master's PDOs that involve this object for its node ID. Each of
                    // them may be linked to a PDO of another device on the bus.
                    sections = devChanged.Eds.ObjGetPdos(section.Name, devChanged.NodeID);

                    foreach (Section item in sections)
                    {
                        Device devLink = null;
                        String currentLinkObj = null;
                        // GetLinkPdo fills devLink and currentLinkObj only when it returns true.
                        // Otherwise the PDO adds nothing but the separator below.
                        if (bus.GetLinkPdo(devChanged, item.Name, ref devLink, ref currentLinkObj))
                        {
                            // Finds the byte position of this object inside the master PDO. A
                            // result of -1 means the object was not located there, and that link
                            // is skipped.
                            int byteNo = devChanged.Eds.ByteNoOfPdo(item.Name, section.Name);
                            if (byteNo != -1)
                            {
                                // Looks up the object that sits at the same byte position in the
                                // linked PDO of the other device. This pairs the master's object
                                // with the partner object it exchanges data with.
                                Section sectionTemp = devLink.Eds.GetObjByByteIndex(currentLinkObj, byteNo);
                                if (sectionTemp != null)
                                {
                                    // Link text has the form "[nodeID] linkedPdo ParameterName".
                                    // Several links are concatenated into one cell.
                                    OBJLinkWhatChanged += "["+devLink.NodeID.ToString()+"] " + currentLinkObj + " " + devLink.Eds.GetKeyValue(sectionTemp.Name, "ParameterName");
                                }
                            }
                        }
                        // In the RPDO grid a space is added after every PDO, linked or not, so an
                        // object without links can end up as spaces only. SetDevMColor trims this
                        // column before measuring it.
                        OBJLinkWhatChanged += " ";
                    }
                    dgvR.Rows[rowIndex].Cells[0].Value = OBJIndex;
                    dgvR.Rows[rowIndex].Cells[1].Value = OBJSubIndex;
                    dgvR.Rows[rowIndex].Cells[2].Value = OBJSize;
                    dgvR.Rows[rowIndex].Cells[3].Value = OBJPlcAddress;
                    dgvR.Rows[rowIndex].Cells[4].Value = OBJLinkWhatChanged;
                    // The Section is stored in the Tag. The RPDO and TPDO refresh methods and the
                    // smart refresh read it back from there.
                    dgvR.Rows[rowIndex].Tag = section;
                    ObjNameRowIndexMap[section.Name] = rowIndex;
                }
                else if (thisAccess == "ro" || thisAccess == "rwr") //tx pdo变量
                {
                    // Same construction as the RPDO branch, but with the TX-PDO offset for Peltaro
                    // addresses. Here the trailing space is added only after a link that was
                    // found.
                    int rowIndex = dgvT.Rows.Add();
                    string OBJIndex = section.Name.Substring(1, 4); //对象索引,4位字, 是十六进制,刷新显示
                    string OBJSubIndex = section.Name.Length >= 7 ? section.Name.Substring(8, section.Name.Length - 9) : "-"; //大于七，能>=. 2015-08-20 23:56:49
                    string OBJPlcAddress = "";
                    string OBJSize = "";
                    string OBJLinkWhatChanged = "";
                    List<Section> sections;
                    if (devChanged.Eds.IsPeltaroMaster()) //信捷plc地址
                    {
                        string[] temp = devChanged.Eds.GetKeyValue(section.Name, "ParameterName").Split(new char[] { '_' });
                        OBJPlcAddress = "D" + (devChanged.Eds.GetTxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(temp[1])).ToString() + "_" + temp[2];
                    }
                    else //施耐德 plc地址
                    {
                        OBJPlcAddress = devChanged.Eds.GetKeyValue(section.Name, "ParameterName");
                    }
                    switch (Convert.ToUInt16(EDS.AnyToDecimal(devChanged.Eds.GetKeyValue(section.Name, "DataType"))))
                    {
                        case EDS.DATATYPE_BOOLEAN:
                            OBJSize = "1"; break;
                        case EDS.DATATYPE_INTEGER8:
                            OBJSize = "1"; break;
                        case EDS.DATATYPE_INTEGER16:
                            OBJSize = "2"; break;
                        case EDS.DATATYPE_INTEGER32:
                            OBJSize = "4"; break;
                        case EDS.DATATYPE_UNSIGNED8:
                            OBJSize = "1"; break;
                        case EDS.DATATYPE_UNSIGNED16:
                            OBJSize = "2"; break;
                        case EDS.DATATYPE_UNSIGNED32:
                            OBJSize = "4"; break;
                        default:
                            OBJSize = "-"; break;
                    }
                    sections = devChanged.Eds.ObjGetPdos(section.Name, devChanged.NodeID);

                    foreach (Section item in sections)
                    {
                        Device devLink = null;
                        String currentLinkObj = null;
                        // The loop body works as in the RPDO branch, except that a missing byte
                        // position skips the PDO with continue and adds no separator.
                        if (bus.GetLinkPdo(devChanged, item.Name, ref devLink, ref currentLinkObj))
                        {
                            int byteNo = devChanged.Eds.ByteNoOfPdo(item.Name, section.Name);
                            if (byteNo == -1)
                            {
                                continue;
                            }
                            Section sectionTemp = devLink.Eds.GetObjByByteIndex(currentLinkObj, byteNo);
                            if (sectionTemp != null)
                            {
                                OBJLinkWhatChanged += "[" + devLink.NodeID.ToString() + "] " + currentLinkObj + " " + devLink.Eds.GetKeyValue(sectionTemp.Name, "ParameterName") + " ";
                            }
                        }
                    }
                    dgvT.Rows[rowIndex].Cells[0].Value = OBJIndex;
                    dgvT.Rows[rowIndex].Cells[1].Value = OBJSubIndex;
                    dgvT.Rows[rowIndex].Cells[2].Value = OBJSize;
                    dgvT.Rows[rowIndex].Cells[3].Value = OBJPlcAddress;
                    dgvT.Rows[rowIndex].Cells[4].Value = OBJLinkWhatChanged;
                    dgvT.Rows[rowIndex].Tag = section;
                    ObjNameRowIndexMap[section.Name] = rowIndex;
                }
                else
                {
                    // Objects whose access type is neither RX nor TX get no row in either grid and
                    // no entry in ObjNameRowIndexMap.
                    continue;
                }
            }
            
            // Shading runs after both grids are complete, because it compares the link text of
            // neighbouring rows.
            SetDevMColor();
        }

        /// <summary>
        /// 单独刷新DeviceA-Rpdo对应列的关联
        /// </summary>
        public void RefreshShow_ObjLink_DeviceMRpdoRefresh()
        {
            // Rebuilds only column 4, the link text, of the master RPDO grid. The other columns
            // and the row order are kept. Every row's Tag must already hold a Section from
            // RefreshShow_ObjLink_DeviceMLoad, or the cast fails.
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgvR = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
            Device devChanged = COBoxMainInstance.ObjLinkFormInstance.DeviceM;
            string OBJLinkWhatChanged = "";
            foreach (DataGridViewRow item in dgvR.Rows)
            {
                // The text is reset for each row, so links from the previous row do not carry
                // over.
                OBJLinkWhatChanged = "";
                Section section = (Section)item.Tag;
                List<Section> sections = devChanged.Eds.ObjGetPdos(section.Name, devChanged.NodeID);

                foreach (Section item2 in sections)
                {
                    Device devLink = null;
                    String currentLinkObj = null;
                    if (bus.GetLinkPdo(devChanged, item2.Name, ref devLink, ref currentLinkObj))
                    {
                        // -1 means the object was not found in this PDO, so that PDO adds nothing.
                        int byteNo = devChanged.Eds.ByteNoOfPdo(item2.Name, section.Name);
                        if (byteNo == -1)
                        {
                            continue;
                        }
                        Section sectionTemp = devLink.Eds.GetObjByByteIndex(currentLinkObj, byteNo);
                        if (sectionTemp != null)
                        {
                            OBJLinkWhatChanged += "[" + devLink.NodeID.ToString() + "] " + currentLinkObj + " " + devLink.Eds.GetKeyValue(sectionTemp.Name, "ParameterName") + " ";
                        }
                    }
                }
                // Unlike the full load, a space is added only after a link that was found, so a
                // row without links ends up as an empty string.
                item.Cells[4].Value = OBJLinkWhatChanged;
            }
            // Shading is recomputed because changed link text can split or merge the groups of
            // rows.
            SetDevMColor();
        }

        /// <summary>
        /// 单独刷新DeviceA-Tpdo对应列的关联,连接上了，用颜色区分不同的关联。
        /// </summary>
        public void RefreshShow_ObjLink_DeviceMTpdoRefresh()
        {
            // Same pass as the RPDO refresh, applied to the master TPDO grid. Its rows also need
            // Section Tags from the full load.
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            Device devChanged = COBoxMainInstance.ObjLinkFormInstance.DeviceM;

            DataGridView dgvT = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;
            string OBJLinkWhatChanged = "";

            foreach (DataGridViewRow item in dgvT.Rows)
            {
                Section section = (Section)item.Tag; //存放的是section对象
                OBJLinkWhatChanged = "";
                List<Section> sections = devChanged.Eds.ObjGetPdos(section.Name, devChanged.NodeID);
                foreach (Section item2 in sections)
                {
                    Device devLink = null;
                    String currentLinkObj = null;
                    if (bus.GetLinkPdo(devChanged, item2.Name, ref devLink, ref currentLinkObj))
                    {
                        int byteNo = devChanged.Eds.ByteNoOfPdo(item2.Name, section.Name); //第一个参数是指主站的pdo对象，第二个参数是  主站的pdo下对象。
                        if (byteNo == -1)
                        {
                            continue;
                        }
                        Section sectionTemp = devLink.Eds.GetObjByByteIndex(currentLinkObj, byteNo);
                        if (sectionTemp != null)
                        {
                            OBJLinkWhatChanged += "[" + devLink.NodeID.ToString() + "] " + currentLinkObj + " " + devLink.Eds.GetKeyValue(sectionTemp.Name, "ParameterName") + " ";
                        }
                    }
                }
                // Only the link column is replaced. The index, size and PLC address columns are
                // left untouched.
                item.Cells[4].Value = OBJLinkWhatChanged;
            }
            SetDevMColor();
        }

        /// <summary>
        /// 智能刷新
        /// </summary>
        /// <param name="_devMChangedObjRows">DataGridViewRow类型的List, 其中DataGridViewRow的Tag是Section对象</param>
        /// <param name="_dgv"></param>
        public void RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(List<DataGridViewRow> _devMChangedObjRows, DataGridView _dgv)
        {
            // A null list returns at once, without changing the selection or the shading.
            if (_devMChangedObjRows == null)
            {
                return;
            }
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            Device devChanged = COBoxMainInstance.ObjLinkFormInstance.DeviceM;
            string OBJLinkWhatChanged = "";

            // Clears the selection first, because moving CurrentCell below changes which rows are
            // selected.
            _dgv.ClearSelection();
            foreach (DataGridViewRow item in _devMChangedObjRows)
            {
                OBJLinkWhatChanged = "";
                Section section = (Section)item.Tag;
                // Each given row must carry a Section in its Tag, as the rows of the master grids
                // do. Rows of other grids would fail the cast.
                List<Section> sections = devChanged.Eds.ObjGetPdos(section.Name, devChanged.NodeID);

                foreach (Section item2 in sections)
                {
                    Device devLink = null;
                    String currentLinkObj = null;
                    if (bus.GetLinkPdo(devChanged, item2.Name, ref devLink, ref currentLinkObj))
                    {
                        int byteNo = devChanged.Eds.ByteNoOfPdo(item2.Name, section.Name);
                        if (byteNo == -1)
                        {
                            continue;
                        }
                        Section sectionTemp = devLink.Eds.GetObjByByteIndex(currentLinkObj, byteNo);
                        if (sectionTemp != null)
                        {
                            OBJLinkWhatChanged += "["+devLink.NodeID.ToString()+"] " + currentLinkObj + " " + devLink.Eds.GetKeyValue(sectionTemp.Name, "ParameterName")+" ";
                        }
                    }
                }
                item.Cells[4].Value = OBJLinkWhatChanged;
                // Moving CurrentCell to each changed row in turn scrolls the grid there, leaving
                // the last row as the current one.
                _dgv.CurrentCell = item.Cells[0];
            }
            // Setting CurrentCell changed the selection, so this second pass selects every changed
            // row together again.
            foreach (DataGridViewRow item in _devMChangedObjRows)
            {
                item.Selected = true; //补漏洞代码
            }
            SetDevMColor();
        }

        //刷新后再按相同关联设置颜色。
        private void SetDevMColor()
        {
            // Start value for the comparison. The first even row whose prefix differs from it
            // raises count to 1 and is shaded gray. The same value is used again for the TPDO
            // grid.
            string PlcAdd = "1_1_2_3_asd85134136";
            int count = 0;
            DataGridView dgvR = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
            Color color=Color.White;
            foreach (DataGridViewRow item in dgvR.Rows)
            {
                // Rows are coloured in pairs. Only even-indexed rows are evaluated, and each odd
                // row copies the colour chosen for the even row above it.
                if (item.Index%2==0)
                {
                    // The group key is up to the first ten characters of the link text, which
                    // begin with the bracketed node ID of the linked device. Text that is shorter
                    // than three characters after trimming counts as "no link".
                    string plcAdd = item.Cells[4].Value.ToString().Trim().Length < 3 ? "" : item.Cells[4].Value.ToString().Substring(0, Math.Min(10, item.Cells[4].Value.ToString().Length));
                    // A new key starts a new group. Consecutive even rows with the same key stay
                    // in one group.
                    if (plcAdd != PlcAdd)
                    {
                        count++;
                        PlcAdd = plcAdd;

                    }
                    // Groups alternate in colour: odd-numbered groups are LightGray and
                    // even-numbered groups are White. Rows without a link are always White. For
                    // example, keys A, A, B on rows 0, 2 and 4 give gray, gray, white.
                    if (count % 2 == 0 || plcAdd == "")
                    {
                        item.DefaultCellStyle.BackColor = Color.White;
                        color = Color.White;
                    }
                    else
                    {
                        item.DefaultCellStyle.BackColor = Color.LightGray;
                        color = Color.LightGray;
                    }
                }
                else
                {
                    // Uses the colour chosen for the preceding even row. Row 1 therefore takes row
                    // 0's colour, and so on.
                    item.DefaultCellStyle.BackColor = color;
                }
            }
            DataGridView dgvT = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;
            // Key and group counter are reset, so the TPDO grid's grouping does not depend on the
            // RPDO grid.
            PlcAdd = "1_1_2_3_asd85134136";
            count = 0;
            foreach (DataGridViewRow item in dgvT.Rows)
            {
                if (item.Index % 2 == 0)
                {
                    // This grid's text is not trimmed, and it takes exactly ten characters once
                    // the length reaches three. TPDO link text gets no padding spaces when nothing
                    // is linked, so an unlinked row is empty.
                    string plcAdd = item.Cells[4].Value.ToString().Length < 3 ? "" : item.Cells[4].Value.ToString().Substring(0, 10);
                    if (plcAdd != PlcAdd)
                    {
                        count++;
                        PlcAdd = plcAdd;

                    }
                    if (count % 2 == 0 || plcAdd == "")
                    {
                        item.DefaultCellStyle.BackColor = Color.White;
                        color = Color.White;
                    }
                    else
                    {
                        item.DefaultCellStyle.BackColor = Color.LightGray;
                        color = Color.LightGray;
                    }
                }
                else
                {
                    item.DefaultCellStyle.BackColor = color;
                }
            }
        }

        /// <summary>
        /// 刷新整个Pdo列表
        /// </summary>
        public void RefreshShow_ObjLink_DeviceSChanged()
        {
            // CobIdPdoMaps is keyed by COB-ID and then by node ID. A slave PDO counts as linked to
            // the master when its COB-ID entry contains the master's node ID.
            Dictionary<uint, Dictionary<byte, Section>> dic = COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            DataGridView dgvR = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsB;
            DataGridView dgvT = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsB;
            Device devChanged = COBoxMainInstance.ObjLinkFormInstance.DeviceS;
            Device devLink = COBoxMainInstance.ObjLinkFormInstance.DeviceM;
            // Both a slave (DeviceS) and a master (DeviceM) are needed. If either is missing, both
            // slave grids are emptied and nothing else changes, including the combo box.
            if (devChanged == null || devLink == null)
            {
                dgvR.Rows.Clear();
                dgvT.Rows.Clear();
                return;
            }
            // The slave's RX-PDO sections fill the RPDO grid and its TX-PDO sections fill the TPDO
            // grid.
            List<Section> sectionsR = devChanged.Eds.GetRPDOSections(); //返回pdo通讯
            List<Section> sectionsT = devChanged.Eds.GetTPDOSections();
            dgvR.Rows.Clear(); //清空
            dgvT.Rows.Clear();
            foreach (Section section in sectionsR)
            {
                // COB-ID of this PDO for the slave's node ID. It is the lookup key into
                // CobIdPdoMaps.
                uint id = devChanged.Eds.GetCobId(section.Name, devChanged.NodeID);
                int rowIndex = dgvR.Rows.Add();
                // Only PDO header rows get the right-click PDO menu and the gray background.
                // Mapped-object rows stay plain.
                dgvR.Rows[rowIndex].ContextMenuStrip = COBoxMainInstance.ObjLinkFormInstance.contextMenuStripRightClickPdo;
                dgvR.Rows[rowIndex].DefaultCellStyle.BackColor = Color.LightGray;
                dgvR.Rows[rowIndex].Cells[0].Value = null;
                // Column 0 becomes a check box on PDO rows only. Its TrueValue and FalseValue are
                // set to booleans, so the value read back is a bool.
                dgvR.Rows[rowIndex].Cells.RemoveAt(0); dgvR.Rows[rowIndex].Cells.Insert(0, new DataGridViewCheckBoxCell());
                ((DataGridViewCheckBoxCell)dgvR.Rows[rowIndex].Cells[0]).TrueValue = true;
                ((DataGridViewCheckBoxCell)dgvR.Rows[rowIndex].Cells[0]).FalseValue = false;
                // The box is checked only when the COB-ID is known and has an entry for the
                // master's node ID. In every other case it is unchecked.
                if (dic.ContainsKey(id))
                {
                    if (dic[id].ContainsKey(devLink.NodeID))
                    {
                        dgvR.Rows[rowIndex].Cells[0].Value = true;
                    }
                    else
                    {
                        dgvR.Rows[rowIndex].Cells[0].Value = false;
                    }
                }
                else
                {
                    ((DataGridViewCheckBoxCell)dgvR.Rows[rowIndex].Cells[0]).Value = false;
                }
                // "+" marks a collapsed PDO, and its object rows below are created hidden.
                // RefreshShow_ObjLink_DeviceSConfigured reads "-" as expanded.
                dgvR.Rows[rowIndex].Cells[1].Value = "+";
                dgvR.Rows[rowIndex].Cells[2].Value = section.Name.Substring(1, 4);
                dgvR.Rows[rowIndex].Cells[3].Value = "-";
                dgvR.Rows[rowIndex].Cells[5].Value = devChanged.Eds.GetKeyValue(section.Name, "ParameterName");
                // PDO rows are tagged {PdoRow, section} and object rows {ObjRow, object}. Code
                // that walks these grids tells the two kinds apart by the first element.
                dgvR.Rows[rowIndex].Tag = new object[] { DeviceSRowType.PdoRow, section };
                int pdoSubObjSizeSum = 0;
                // The mapping section of this PDO lists its mapped entries. Each entry is resolved
                // to the object it refers to.
                List<Section> pdoMaps = devChanged.Eds.GetSubMaps(EDS.GetPdoMapSectionName(section.Name)); //PDO映射的子对象
                foreach (Section mapSub in pdoMaps)
                {
                    int objsize = 0;
                    // An entry that resolves to no object is skipped entirely. It adds no row and
                    // no size.
                    Section objInDic = devChanged.Eds.GetObjByMap(mapSub);
                    if (objInDic == null)
                    {
                        continue;
                    }
                    int index = dgvR.Rows.Add();
                    objsize = devChanged.Eds.GetObjByteSize(objInDic);
                    dgvR.Rows[index].Cells[0].Value = null;
                    dgvR.Rows[index].Cells.RemoveAt(0); dgvR.Rows[index].Cells.Insert(0, new DataGridViewTextBoxCell());
                    dgvR.Rows[index].Cells[0].Value = "";
                    dgvR.Rows[index].Cells[1].Value = "";
                    // The two leading spaces indent the object index under its PDO row.
                    dgvR.Rows[index].Cells[2].Value = "  " + objInDic.Name.Substring(1, 4);
                    dgvR.Rows[index].Cells[3].Value = objInDic.Name.Length >= 7 ? objInDic.Name.Substring(8, objInDic.Name.Length - 9) : "-";
                    dgvR.Rows[index].Cells[4].Value = objsize;
                    dgvR.Rows[index].Cells[5].Value = devChanged.Eds.GetKeyValue(objInDic.Name, "ParameterName");
                    dgvR.Rows[index].Tag = new object[] { DeviceSRowType.ObjRow, objInDic };
                    // Object rows start hidden, matching the "+" collapsed state of the PDO row.
                    dgvR.Rows[index].Visible = false;
                    pdoSubObjSizeSum += objsize;
                }
                // The PDO row shows the sum of its objects' byte sizes. For example, objects of 2
                // and 4 bytes give 6.
                dgvR.Rows[rowIndex].Cells[4].Value = pdoSubObjSizeSum;
            }

            foreach (Section section in sectionsT)
            {
                uint id = devChanged.Eds.GetCobId(section.Name, devChanged.NodeID);
                int rowIndex = dgvT.Rows.Add();
                dgvT.Rows[rowIndex].ContextMenuStrip = COBoxMainInstance.ObjLinkFormInstance.contextMenuStripRightClickPdo;
                dgvT.Rows[rowIndex].DefaultCellStyle.BackColor = Color.LightGray;
                dgvT.Rows[rowIndex].Cells[0].Value = null;
                dgvT.Rows[rowIndex].Cells.RemoveAt(0); dgvT.Rows[rowIndex].Cells.Insert(0, new DataGridViewCheckBoxCell());
                ((DataGridViewCheckBoxCell)dgvT.Rows[rowIndex].Cells[0]).TrueValue = true;
                ((DataGridViewCheckBoxCell)dgvT.Rows[rowIndex].Cells[0]).FalseValue = false;
                if (dic.ContainsKey(id))
                {
                    if (dic[id].ContainsKey(devLink.NodeID))
                    {
                        dgvT.Rows[rowIndex].Cells[0].Value = true;
                    }
                    else
                    {
                        dgvT.Rows[rowIndex].Cells[0].Value = false;
                    }
                }
                else
                {
                    ((DataGridViewCheckBoxCell)dgvT.Rows[rowIndex].Cells[0]).Value = false;
                }
                dgvT.Rows[rowIndex].Cells[1].Value = "+";
                dgvT.Rows[rowIndex].Cells[2].Value = section.Name.Substring(1, 4);
                dgvT.Rows[rowIndex].Cells[3].Value = "-";
                dgvT.Rows[rowIndex].Cells[5].Value = devChanged.Eds.GetKeyValue(section.Name, "ParameterName");
                dgvT.Rows[rowIndex].Tag = new object[] { DeviceSRowType.PdoRow, section };
                int pdoSubObjSizeSum = 0;
                List<Section> pdoMaps = devChanged.Eds.GetSubMaps(EDS.GetPdoMapSectionName(section.Name));
                foreach (Section mapSub in pdoMaps)
                {
                    int objsize = 0;
                    Section objInDic = devChanged.Eds.GetObjByMap(mapSub);
                    if (objInDic == null)
                    {
                        continue;
                    }
                    int index = dgvT.Rows.Add();
                    objsize = devChanged.Eds.GetObjByteSize(objInDic);
                    dgvT.Rows[index].Cells[0].Value = null;
                    dgvT.Rows[index].Cells.RemoveAt(0); dgvT.Rows[index].Cells.Insert(0, new DataGridViewTextBoxCell());
                    dgvT.Rows[index].Cells[0].Value = "";
                    dgvT.Rows[index].Cells[1].Value = "";
                    dgvT.Rows[index].Cells[2].Value = "  " + objInDic.Name.Substring(1, 4);
                    dgvT.Rows[index].Cells[3].Value = objInDic.Name.Length >= 7 ? objInDic.Name.Substring(8, objInDic.Name.Length - 9) : "-";
                    dgvT.Rows[index].Cells[4].Value = objsize;
                    dgvT.Rows[index].Cells[5].Value = devChanged.Eds.GetKeyValue(objInDic.Name, "ParameterName");
                    dgvT.Rows[index].Tag = new object[] { DeviceSRowType.ObjRow, objInDic };
                    dgvT.Rows[index].Visible = false;
                    pdoSubObjSizeSum += objsize;
                }
                dgvT.Rows[rowIndex].Cells[4].Value = pdoSubObjSizeSum;
            }
            if (COBoxMainInstance.ObjLinkFormInstance.DeviceS != null)
            {
                // The combo box text is set to the slave's name only when it differs from what is
                // already shown.
                if (COBoxMainInstance.ObjLinkFormInstance.comboBoxDeviceList_B.Text != COBoxMainInstance.ObjLinkFormInstance.DeviceS.UIName)
                {
                    COBoxMainInstance.ObjLinkFormInstance.comboBoxDeviceList_B.Text = COBoxMainInstance.ObjLinkFormInstance.DeviceS.UIName;
                }
            }
        }

        public void RefreshShow_ObjLink_DeviceSConfigured()
        {
            // Saves which PDOs are expanded, rebuilds the slave grids, then applies the saved
            // state again, so a rebuild does not collapse what the user had opened.
            DataGridView dgvR = COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsB;
            DataGridView dgvT = COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsB;
            // Keyed by PDO section name across both grids. Add throws on a duplicate name, so RPDO
            // and TPDO section names must all differ.
            Dictionary<string, bool> dicResult = new Dictionary<string, bool>();
            foreach (DataGridViewRow item in dgvR.Rows)
            {
                if ((DeviceSRowType)((object[])item.Tag)[0] == DeviceSRowType.PdoRow)
                {
                    Section section = (Section)((object[])item.Tag)[1];
                    string visbleText = item.Cells[1].Value.ToString();
                    // "-" in column 1 means the PDO is currently expanded. "+" means it is
                    // collapsed.
                    if (visbleText == "-")
                    {
                        dicResult.Add(section.Name, true);
                    }
                    else
                    {
                        dicResult.Add(section.Name, false);
                    }
                }
            }
            foreach (DataGridViewRow item in dgvT.Rows)
            {
                if ((DeviceSRowType)((object[])item.Tag)[0] == DeviceSRowType.PdoRow)
                {
                    Section section = (Section)((object[])item.Tag)[1];
                    string visbleText = item.Cells[1].Value.ToString();
                    if (visbleText == "-")
                    {
                        dicResult.Add(section.Name, true);
                    }
                    else
                    {
                        dicResult.Add(section.Name, false);
                    }
                }
            }
            // After this call the grids hold new rows, all collapsed. Only the section names link
            // the old state to the new rows.
            RefreshShow_ObjLink_DeviceSChanged();
            // Carries the expand state of the latest PDO row down to the object rows that follow
            // it. A PDO with no saved entry leaves the previous value in force for its own
            // children.
            bool childisShow = false;
            foreach (DataGridViewRow item in dgvR.Rows)
            {
                if ((DeviceSRowType)((object[])item.Tag)[0] == DeviceSRowType.PdoRow)
                {
                    Section section = (Section)((object[])item.Tag)[1];
                    // PDOs that were not present before the rebuild keep the "+" they were given.
                    if (dicResult.ContainsKey(section.Name))
                    {
                        if (dicResult[section.Name])
                        {
                            childisShow = true;
                            item.Cells[1].Value = "-";
                        }
                        else
                        {
                            childisShow = false;
                            item.Cells[1].Value = "+";
                        }
                    }
                }
                else
                {
                    // Object rows are shown or hidden according to the PDO row directly above
                    // them.
                    if (childisShow)
                    {
                        item.Visible = true;
                    }
                    else
                    {
                        item.Visible = false;
                    }
                }
            }
            // Reset so the TPDO grid does not inherit the last RPDO state.
            childisShow = false;
            foreach (DataGridViewRow item in dgvT.Rows)
            {
                if ((DeviceSRowType)((object[])item.Tag)[0] == DeviceSRowType.PdoRow)
                {
                    Section section = (Section)((object[])item.Tag)[1];
                    if (dicResult.ContainsKey(section.Name))
                    {
                        if (dicResult[section.Name])
                        {
                            childisShow = true;
                            item.Cells[1].Value = "-";
                        }
                        else
                        {
                            childisShow = false;
                            item.Cells[1].Value = "+";
                        }
                    }
                }
                else
                {
                    if (childisShow)
                    {
                        item.Visible = true;
                    }
                    else
                    {
                        item.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// 更新下拉菜单 和 checkbox的信息
        /// </summary>
        /// <param name="_bus">传进来的总线对象</param>
        public void RefreshShow_ObjLink_ComboBox_Show(CanBus _bus)
        {
            // A null bus leaves the combo box unchanged.
            if (_bus == null)
            {
                return;
            }
            ComboBox comboBoxDeviceB = COBoxMainInstance.ObjLinkFormInstance.comboBoxDeviceList_B;
            ///Store the devices in the bus into the combobox
            if (_bus.Devices.Count > 0)
            {
                /// 刷新comboBoxDeviceList_B这个下拉框
                comboBoxDeviceB.Items.Clear();
                // The bus is kept in the combo box's Tag for later lookups, such as
                // GetDeviceByUIName, which takes the bus as an object.
                comboBoxDeviceB.Tag = _bus;
                /// All device will write to ComboBox expcet Master device
                foreach (Device dev in _bus.Devices.Values)
                {
                    // Only slaves are offered. The master is shown in the A grids.
                    if (!dev.IsMaster)
                    {
                        comboBoxDeviceB.Items.Add(dev.UIName);
                    }
                }
            }
            ///null to ComboBox
            else
            {
                // An empty bus clears both the items and the text. A non-empty bus keeps any text
                // already shown.
                comboBoxDeviceB.Items.Clear();
                comboBoxDeviceB.Text = "";
            }
        }

        #endregion


        #region  #5 窗口:对象选择

        /// <summary>
        /// 刷新全部
        /// </summary>
        public void RefreshShow_ObjMap()
        {
            // The object list is refreshed before the mapping list. Its colours depend on the
            // current mappings of the same device.
            ObjMap_ObjsShow();
            ObjMap_PDOMapShow();
        }

        public void ObjMap_ObjsShow()
        {
            DataGridView dgvDeviceObjs = COBoxMainInstance.ObjMapFormInstance.dataGridViewDeviceObjs;
            // Saves the selected row index so it can be selected again after the rebuild. With no
            // selection, the indexer throws, the error is ignored, and index 0 is used.
            int hightlightRowIndex = 0;
            try
            {
                hightlightRowIndex = dgvDeviceObjs.SelectedRows[0].Index;
            }
            catch { 
            }
            dgvDeviceObjs.Rows.Clear();
            Device dev = COBoxMainInstance.ObjMapFormInstance.CurrentDevice;
            bool isTPDO = COBoxMainInstance.ObjMapFormInstance.IsTPDO;
            // Uses the object-map form's CurrentDevice and IsTPDO, which must be set before this
            // runs.
            List<Section> sections = dev.Eds.GetCanMapObjSections();
            foreach (Section section in sections)
            {
                string thisPDOMapping = "";
                // A missing PDOMapping key is read as "0", which filters the object out below.
                try
                {
                    thisPDOMapping = dev.Eds.GetKeyValue(section.Name, "PDOMapping");
                }
                catch
                {
                    thisPDOMapping = "0";
                }
                string thisAccess = dev.Eds.GetKeyValue(section.Name, "AccessType").ToLower();
                if (isTPDO)
                {
                    if (thisPDOMapping != "1") continue; //过滤掉OBJ的PDOMapping都为false的。
                    // For a TPDO only write-type objects are excluded, so ro, rwr and any other
                    // access type such as rw are listed.
                    if (thisAccess == "wo" || thisAccess == "rww") continue; //取出RX型的映射的obj
                }
                else
                {
                    if (thisPDOMapping != "1") continue; //过滤掉OBJ的PDOMapping都为false的。
                    // For an RPDO only read-type objects are excluded, so an rw object appears in
                    // both lists.
                    if (thisAccess == "ro" || thisAccess == "rwr") continue; //取出Tx型的映射的obj
                }
                int rowIndex = dgvDeviceObjs.Rows.Add();
                dgvDeviceObjs.Rows[rowIndex].Cells[0].Value = section.Name.Substring(1, 4); //字串1-4位是打印出来的结果
                // A name of length 6 is a plain "[iiii]" with no sub-index. Longer names are cut
                // between "sub" and "]".
                if (section.Name.Length == 6)
                {
                    dgvDeviceObjs.Rows[rowIndex].Cells[1].Value = ""; //子索引
                }
                else
                {
                    dgvDeviceObjs.Rows[rowIndex].Cells[1].Value = section.Name.Substring(8, section.Name.Length - 9);
                }

                //plc地址
                string plcAddress = "";
                // Builds the same PLC address as the link window, choosing the TX or RX start
                // offset from IsTPDO.
                if (dev.Eds.IsPeltaroMaster()) //信捷plc地址
                {
                    string[] temp = dev.Eds.GetKeyValue(section.Name, "ParameterName").Split(new char[] { '_' });
                    if (isTPDO)
                    {
                        plcAddress = "D" + (dev.Eds.GetTxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(temp[1])).ToString() + "_" + temp[2];
                    }
                    else
                    {
                        plcAddress = "D" + (dev.Eds.GetRxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(temp[1])).ToString() + "_" + temp[2];
                    }
                }
                else //施耐德 plc地址
                {
                    plcAddress = dev.Eds.GetKeyValue(section.Name, "ParameterName");
                }
                dgvDeviceObjs.Rows[rowIndex].Cells[2].Value = plcAddress;

                // Unlike the link window, this column shows the type name. Unknown types show "-".
                switch (Convert.ToUInt16(EDS.AnyToDecimal(dev.Eds.GetKeyValue(section.Name, "DataType"))))
                {
                    case EDS.DATATYPE_BOOLEAN:
                        dgvDeviceObjs.Rows[rowIndex].Cells[3].Value = "BOOLEAN"; break;
                    case EDS.DATATYPE_INTEGER8:
                        dgvDeviceObjs.Rows[rowIndex].Cells[3].Value = "INTEGER8"; break;
                    case EDS.DATATYPE_INTEGER16:
                        dgvDeviceObjs.Rows[rowIndex].Cells[3].Value = "INTEGER16"; break;
                    case EDS.DATATYPE_INTEGER32:
                        dgvDeviceObjs.Rows[rowIndex].Cells[3].Value = "INTEGER32"; break;
                    case EDS.DATATYPE_UNSIGNED8:
                        dgvDeviceObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED8"; break;
                    case EDS.DATATYPE_UNSIGNED16:
                        dgvDeviceObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED16"; break;
                    case EDS.DATATYPE_UNSIGNED32:
                        dgvDeviceObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED32"; break;
                    default:
                        dgvDeviceObjs.Rows[rowIndex].Cells[3].Value = "-"; break;
                }
                // The plain section name is the Tag here, and ObjMap_Objs_SetUsingColor casts it
                // back to a string.
                dgvDeviceObjs.Rows[rowIndex].Tag = section.Name;
            }
            // Selects the saved index again. If the list is now shorter, the out-of-range error is
            // ignored and no row stays selected.
            try
            {
                dgvDeviceObjs.ClearSelection();
                dgvDeviceObjs.Rows[hightlightRowIndex].Selected = true;
            }
            catch
            {
            }
            // Colouring runs after the rows exist, because it reads each row's Tag.
            ObjMap_Objs_SetUsingColor();
        }

        public void ObjMap_Objs_SetUsingColor()
        {
            DataGridView dgvDeviceObjs = COBoxMainInstance.ObjMapFormInstance.dataGridViewDeviceObjs;
            Device dev = COBoxMainInstance.ObjMapFormInstance.CurrentDevice;
            // Maps object names to a count for this node ID. Rows are matched to it by the section
            // name stored in their Tag.
            Dictionary<string,int> dic = dev.Eds.GetMappedObjDictionary(dev.NodeID);
            foreach (DataGridViewRow item in dgvDeviceObjs.Rows)
            {
                string objname = (string)item.Tag;
                if (dic.ContainsKey(objname))
                {
                    int count = dic[objname];
                    // A count of at most 1 gives LightGray and a higher count gives DarkGray.
                    // Objects not in the dictionary stay White.
                    if (count <= 1)
                    {
                        item.DefaultCellStyle.BackColor = Color.LightGray;
                    }
                    else
                    {
                        item.DefaultCellStyle.BackColor = Color.DarkGray;
                    }
                }
                else
                {
                    item.DefaultCellStyle.BackColor = Color.White;
                }

            }
        }

        public void ObjMap_PDOMapShow()
        {
            DataGridView dgvEnabledObjs = COBoxMainInstance.ObjMapFormInstance.dataGridViewEnabledObjs;

            // Saves and restores the selected row, falling back to index 0, as in ObjMap_ObjsShow.
            int hightlightRowIndex = 0;
            try
            {
                hightlightRowIndex = dgvEnabledObjs.SelectedRows[0].Index;
            }
            catch
            {
            }
            dgvEnabledObjs.Rows.Clear();
            // PDOMapSectionName on the object-map form chooses which mapping's sub-entries are
            // listed.
            string pdoSectionName = COBoxMainInstance.ObjMapFormInstance.PDOMapSectionName;
            Device dev = COBoxMainInstance.ObjMapFormInstance.CurrentDevice;
            List<Section> sections = dev.Eds.GetSubMaps(pdoSectionName);
            bool isTPDO = COBoxMainInstance.ObjMapFormInstance.IsTPDO;
            int sumByte = 0;
            foreach (Section section in sections)
            {
                // The DefaultValue of a mapping entry is normalised to "0x" plus eight lowercase
                // hex digits. For example, 0x60000108 gives "0x60000108".
                string objToShow = "0x" + Convert.ToUInt32(EDS.AnyToDecimal(dev.Eds.GetKeyValue(section.Name, "DefaultValue"))).ToString("x8");
                // Characters 2 to 5 are the object index. In the example this is "6000".
                string objAdd = objToShow.Substring(2, 4);//为对象值
                string objAddSub;
                string Index = "[" + objAdd + "]"; //6字节格式
                // Characters 6 and 7 are the sub-index byte, written in hex without a leading
                // zero. "01" becomes "1". The last byte of the value is not used here.
                objAddSub = Convert.ToByte(objToShow.Substring(6, 2), 16).ToString("x");

                string nameOfMapping;
                int i;
                // The ObjectType of the base index decides the name form. Types 8 and 9 use
                // "[iiiisubN]" names and every other type uses "[iiii]". The example gives
                // "[6000sub1]".
                i = int.Parse(EDS.AnyToDecimal(dev.Eds.GetKeyValue(Index, "ObjectType")));
                if (i == 8 || i == 9) 
                {
                    nameOfMapping = "[" + objAdd + "sub" + objAddSub+ "]"; //8字节格式
                }
                else
                {
                    nameOfMapping = Index;
                }
                int rowIndex = dgvEnabledObjs.Rows.Add(); // Index :索引
                // Index and sub-index are taken back out of the built name, with the same length-6
                // rule used for object names.
                dgvEnabledObjs.Rows[rowIndex].Cells[0].Value = nameOfMapping.Substring(1, 4);
                if (nameOfMapping.Length == 6)
                {
                    dgvEnabledObjs.Rows[rowIndex].Cells[1].Value = ""; //子索引
                }
                else
                {
                    dgvEnabledObjs.Rows[rowIndex].Cells[1].Value = nameOfMapping.Substring(8, nameOfMapping.Length - 9);
                } 
                //plc地址
                string plcAddress = "";
                if (dev.Eds.IsPeltaroMaster()) //信捷plc地址
                {
                    // The PLC address and the data type are read from the mapped object, not from
                    // the mapping entry itself.
                    string[] temp = dev.Eds.GetKeyValue(nameOfMapping, "ParameterName").Split(new char[] { '_' });
                    if (isTPDO)
                    {
                        plcAddress = "D" + (dev.Eds.GetTxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(temp[1])).ToString() + "_" + temp[2];
                    }
                    else
                    {
                        plcAddress = "D" + (dev.Eds.GetRxPdoPLCMapStartOffset_PELTARO() + Convert.ToUInt32(temp[1])).ToString() + "_" + temp[2];
                    }
                }
                else //施耐德 plc地址
                {
                    plcAddress = dev.Eds.GetKeyValue(nameOfMapping, "ParameterName");
                }
                dgvEnabledObjs.Rows[rowIndex].Cells[2].Value = plcAddress;

                switch (Convert.ToUInt16(EDS.AnyToDecimal(dev.Eds.GetKeyValue(nameOfMapping, "DataType"))))
                {
                    case EDS.DATATYPE_BOOLEAN:
                        dgvEnabledObjs.Rows[rowIndex].Cells[3].Value = "BOOLEAN"; break;
                    case EDS.DATATYPE_INTEGER8:
                        dgvEnabledObjs.Rows[rowIndex].Cells[3].Value = "INTEGER8"; break;
                    case EDS.DATATYPE_INTEGER16:
                        dgvEnabledObjs.Rows[rowIndex].Cells[3].Value = "INTEGER16"; break;
                    case EDS.DATATYPE_INTEGER32:
                        dgvEnabledObjs.Rows[rowIndex].Cells[3].Value = "INTEGER32"; break;
                    case EDS.DATATYPE_UNSIGNED8:
                        dgvEnabledObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED8"; break;
                    case EDS.DATATYPE_UNSIGNED16:
                        dgvEnabledObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED16"; break;
                    case EDS.DATATYPE_UNSIGNED32:
                        dgvEnabledObjs.Rows[rowIndex].Cells[3].Value = "UNSIGNED32"; break;
                    default:
                        dgvEnabledObjs.Rows[rowIndex].Cells[3].Value = "-"; break;
                }
                // The running total uses the size EDS.GetSize reports for the type name just
                // written to column 3.
                sumByte += EDS.GetSize(dgvEnabledObjs.Rows[rowIndex].Cells[3].Value.ToString());
                // The Tag keeps both the mapping entry's section name and the mapped object's
                // name, so handlers can reach either one.
                dgvEnabledObjs.Rows[rowIndex].Tag = new string[] { section.Name, nameOfMapping };
            }
            try
            {
                dgvEnabledObjs.ClearSelection();
                dgvEnabledObjs.Rows[hightlightRowIndex].Selected = true;
            }
            catch
            {
            }
            // The label shows the summed size of all listed entries in bytes. An empty mapping
            // shows "0 byte".
            COBoxMainInstance.ObjMapFormInstance.labelTotalSize.Text = sumByte.ToString() + " byte";
        }

        #endregion


        #region  #6 窗口:PDO关联

        private void RefreshShow_PDOLink_DeviceList_Show(CanBus _bus)
        {
        }

        public void RefreshShow_PDOLink()
        {
        }

        public void RefreshShow_PDOLink_DeviceAChanged()
        {
        }

        public void RefreshShow_PDOLink_DeviceBChanged()
        {
        }

        public void RefreshShow_PDOLink_BusChanged()
        {
        }

        public void RefreshShow_PDOLink_PDOLinkChanged(Device _deviceA, Device _deviceB)
        {
        }

        public void RefreshShow_dataGridViewPDOObjsA(Device _deviceA, string _pdoSectionName)
        {
        }

        public void RefreshShow_dataGridViewPDOObjsB(Device _deviceB, string _pdoSectionName)
        {
        }

        public void RefreshShow_dataGridViewPDOObjsA()
        {
        }

        public void RefreshShow_dataGridViewPDOObjsB()
        {
        }


        /// <summary>
        /// 刷新PODObjs AB
        /// </summary>
        /// <param name="_deviceA"></param>
        /// <param name="_pdoSectionNameA"></param>
        /// <param name="_deviceB"></param>
        /// <param name="_pdoSectionNameB"></param>
        public void RefreshShow_PDOObjs_AB(Device _deviceA, string _pdoSectionNameA,
                                                  Device _deviceB, string _pdoSectionNameB)
        {
            RefreshShow_dataGridViewPDOObjsA(_deviceA, _pdoSectionNameA);
            RefreshShow_dataGridViewPDOObjsB(_deviceB, _pdoSectionNameB);
        }

        /// <summary>
        /// 刷新PODObjs AB
        /// </summary>
        public void RefreshShow_PDOObjs_AB()
        {
            RefreshShow_dataGridViewPDOObjsA();
            RefreshShow_dataGridViewPDOObjsB();
        }

        #endregion

        
        #region  #7 功能函数

        /// <summary>
        /// Linear search over the bus devices. It returns the first device whose UIName matches, or
        /// null when none matches. _bus must be a CanBus, because it is cast directly.
        /// </summary>
        public Device GetDeviceByUIName(string _deviceName, object _bus)
        {
            foreach (Device dev in ((CanBus)_bus).Devices.Values)
            {
                if (dev.UIName == _deviceName)
                {
                    return dev;
                }
            }
            return null;
        }

        private void EnabledTPDO_A_Show(Device _deviceA)
        {
        }

        private void EnabledRPDO_A_Show(Device _deviceA)
        {
        }

        private void EnabledTPDO_B_Show(Device _deviceB)
        {
        }

        private void EnabledRPDO_B_Show(Device _deviceB)
        {
        }

        #endregion
    }
}
