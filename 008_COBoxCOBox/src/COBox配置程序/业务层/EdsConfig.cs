/*
 * Links a master device's PDO to a slave device's PDO and can undo that link. BuildPdoLink picks
 * an idle TPDO or RPDO on the master and collects a run of free object rows from the matching grid
 * on the object-link form, either found automatically or starting from the user's selection. It
 * drops the positions listed as skipped, writes the remaining objects into the master PDO's
 * mapping table, and then gives both PDOs the slave's COB-ID. KillPdoLink finds every PDO that
 * shares the slave PDO's COB-ID in the bus's CobIdPdoMaps and restores each one from its device's
 * EdsBackup. Errors meant for the user are thrown as Exceptions with Data["Type"] set to "UI".
 */
using System;
using COBox.COBox配置程序.数据层;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using COBox.COBox配置程序.UI层;
using MultiLanguage;

namespace COBox.COBox配置程序.业务层
{
    /// <summary>
    /// Holds no state of its own: every method works on the Device EDS objects passed in, or on the
    /// bus and grids reached through COBoxCfg.COBoxMainInstance.
    /// </summary>
    public class EdsConfig
    {
        #region D互联PDO
        /// <summary>
        /// The TPDO and RPDO branches differ only in which idle PDO and which grid they use.
        /// _pdoSBytesNum is the length of the row run to find, and _jumpObjs are 1-based positions
        /// removed from that run before mapping. _relateRows receives every row of the run, skipped
        /// ones included.
        /// </summary>
        public void BuildPdoLink(Device _devM, bool _masterIsTPDO, Device _devS, Section _pdoS, int _pdoSBytesNum, List<int> _jumpObjs, ref List<DataGridViewRow> _relateRows, bool _autoMode)
        {
            Exception ex = new Exception();
            
            if (_masterIsTPDO)
            {
                Section objPdoM = GetCanUseTpdo(_devM);
                List<Section> objObjM = GetSerialIdleTpdoObjs(_pdoSBytesNum, ref _relateRows, _autoMode,_jumpObjs);;
                // A null object list comes only from the automatic search; the manual search
                // throws its own messages instead.
                if (objPdoM == null || objObjM == null)
                {
                    ex = new Exception(Language.GetString("主站Pdo或对象不够用了",
                        "Master's idle pdo or object is not enough."));
                    ex.Data.Add("Type", "UI");
                    throw ex;
                }

                // A false result can leave the mapping entries written before the failure in the
                // master's EDS.
                if (!BindObjsToPdo(_devM, objPdoM, objObjM))
                {
                    ex = new Exception(Language.GetString("PDO映射对象不够或Pdo字节数超出。",
                        "PDO map object is not enough."));
                    ex.Data.Add("Type", "UI");
                    throw ex;
                }
                // COB-IDs are changed only after mapping succeeds, so a failed bind leaves both
                // devices' identifiers as they were.
                LinkPdo(_devM, objPdoM, _devS, _pdoS);
            }
            else
            {
                Section objPdoM = GetCanUseRpdo(_devM);
                List<Section> objObjM = GetSerialIdleRpdoObjs(_pdoSBytesNum, ref _relateRows, _autoMode,_jumpObjs);
                if (objPdoM == null || objObjM == null)
                {
                    ex = new Exception(Language.GetString("主站Pdo或对象不够用了",
                        "Master's idle pdo or object is not enough."));
                    ex.Data.Add("Type", "UI");
                    throw ex;
                }

                if (!BindObjsToPdo(_devM, objPdoM, objObjM))
                {
                    ex = new Exception(Language.GetString("PDO映射对象不够或Pdo字节数超出。",
                        "PDO map object is not enough."));
                    ex.Data.Add("Type", "UI");
                    throw ex;
                }
                LinkPdo(_devM, objPdoM, _devS, _pdoS);
            }
        }
        /// <summary>
        /// Returns false when fewer than two PDOs share the slave PDO's COB-ID. Returns true both
        /// after restoring a link and when the COB-ID is not in the map at all; in that case
        /// nothing changes and _pdoM keeps the caller's value.
        /// </summary>
        public bool KillPdoLink(Device _devM, ref Section _pdoM, Device _devS, Section _pdoS)
        {
            uint cobid = _devS.Eds.GetCobId(_pdoS.Name,(byte)_devS.NodeID);
            Dictionary<uint, Dictionary<byte, Section>> pdoMaps = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            if (pdoMaps.ContainsKey(cobid))
            {
                Dictionary<byte, Section> rs = pdoMaps[cobid];
                // One entry or none under this COB-ID means there is no other side to unlink.
                if (rs.Count < 2)
                {
                    return false;
                }
                // The keys are copied first, so the loop does not enumerate rs itself while
                // PdoBackUp calls back into CanBus to set COB-IDs.
                List<Byte> nodeIds = new List<byte>();
                foreach (byte nodeid in rs.Keys)
                {
                    nodeIds.Add(nodeid); 
                }
                foreach (byte nodeid in nodeIds)
                {
                    Device dev = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[nodeid];
                    string s = rs[nodeid].Name;
                    // _pdoM is replaced only when the master's node is among the linked entries.
                    if (nodeid == _devM.NodeID)
                    {
                        _pdoM = rs[nodeid];
                    }
                    PdoBackUp(dev, rs[nodeid]);
                }
            }
            return true;
        }
        /// <summary>
        /// Only the automatic search can return null. The manual search either returns a full run
        /// or throws.
        /// </summary>
        private List<Section> GetSerialIdleRpdoObjs(int _bytesNum, ref List<DataGridViewRow> _relateRows, bool _autoMode, List<int> _jumpObjs)
        {
            List<Section> objs; 
            if (_autoMode)
            {
                objs = GetSerialIdleRpdoObjsAuto(_bytesNum, ref _relateRows);
            }
            else
            {
                objs = GetSerialIdleRpdoObjsManual(_bytesNum, ref _relateRows);
            }
            if (objs == null)
            {
                return null;
            }
            // Each removal shifts later items left by one, so i is subtracted, and _jumpObjs must
            // be ascending. Example: with five objects and {2,4}, index 1 is removed first, then
            // index 4-1-1=2, which held original position 4. The result has _bytesNum minus
            // _jumpObjs.Count entries.
            for (int i = 0; i < _jumpObjs.Count; i++)
            {
                objs.RemoveAt(_jumpObjs[i] - 1 - i);
            }
            return objs;
        }
        /// <summary>
        /// Scans the RPDO grid top to bottom for _bytesNum consecutive rows whose fifth cell is
        /// empty text. Any row that does not qualify clears the current run.
        /// </summary>
        private List<Section> GetSerialIdleRpdoObjsAuto(int _bytesNum, ref List<DataGridViewRow> _relateRows)
        {
            _relateRows = new List<DataGridViewRow>();
            List<Section> objs = new List<Section>();
            DataGridView dgv=COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
            int count = 0;
            bool notIgnoreOdd=true;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // A run may only begin on an even row index; once begun, rows of either parity
                // extend it. Example with _bytesNum 2: row 1 is free but odd and resets, row 2 is
                // free and even and starts the run, and free row 3 completes it, returning rows 2
                // and 3.
                if ((row.Cells[4].Value.ToString() == "")&&( !notIgnoreOdd || notIgnoreOdd && (row.Index % 2 == 0)))
                {
                    notIgnoreOdd = false;
                    count++;
                    objs.Add((Section)row.Tag);
                    _relateRows.Add(row);
                    // count is at least 1 here, so a _bytesNum of zero or less never matches and
                    // the method ends by returning null.
                    if (count == _bytesNum)
                    {
                        return objs;
                    }
                }
                else
                {
                    notIgnoreOdd = true;
                    count = 0;
                    objs.Clear();
                    _relateRows.Clear();
                }
            }
            // No qualifying run anywhere leaves the caller's _relateRows null as well.
            _relateRows = null;
            return null;
        }
        /// <summary>
        /// Requires exactly two selected rows; more or fewer throws a UI exception. Rows below both
        /// selected indices are passed over, so the run starts at the lower selected row and must
        /// be free without a break.
        /// </summary>
        private List<Section> GetSerialIdleRpdoObjsManual(int _bytesNum, ref List<DataGridViewRow> _relateRows)
        {
            Exception ex;
            if (COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA.SelectedRows.Count>2)
            {
                ex = new Exception(Language.GetString("主站只能选则一个对象作为\"起始匹配对象\"。",
                        "Only one Master's Data Object can be selected."));
                ex.Data.Add("Type", "UI");
                throw ex;
            }
            if (COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA.SelectedRows.Count < 2)
            {
                ex = new Exception(Language.GetString("请先选则一个主站对象作为\"起始匹配对象\"。",
                        "Please select a Master's Data Object frist."));
                ex.Data.Add("Type", "UI");
                throw ex;
            }
            // SelectedRows order is kept as given, so the lower bound is taken against both rows
            // rather than assuming which one comes first.
            DataGridViewRow startRow = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA.SelectedRows[0];
            DataGridViewRow baseRow = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA.SelectedRows[1];

            _relateRows = new List<DataGridViewRow>();
            List<Section> objs = new List<Section>();
            DataGridView dgv = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA;
            int count = 0;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (row.Index<startRow.Index && row.Index<baseRow.Index)
                {

                }
                else if (row.Cells[4].Value.ToString() == "")
                {
                    count++;
                    objs.Add((Section)row.Tag);
                    _relateRows.Add(row);
                    if (count == _bytesNum)
                    {
                        return objs;
                    }
                }
                else
                {
                    // The first occupied row after the start ends the search with an exception; no
                    // later run is tried.
                    count = 0;
                    objs.Clear();
                    _relateRows.Clear();
                    ex = new Exception(Language.GetString("主站选中的对象后面，不存在足够连续空闲的对象用于匹配", ""));
                    ex.Data.Add("Type", "UI");
                    throw ex;
                }
            }
            // Reaching the last row before _bytesNum free rows are collected is reported with the
            // same message.
            _relateRows = null;
            ex = new Exception(Language.GetString("主站选中的对象后面，不存在足够连续空闲的对象用于匹配", ""));
            ex.Data.Add("Type", "UI");
            throw ex;
        }
        /// <summary>
        /// Same dispatch and skip-position removal as the RPDO version, applied to the TPDO grid.
        /// </summary>
        private List<Section> GetSerialIdleTpdoObjs(int _bytesNum, ref List<DataGridViewRow> _relateRows, bool _autoMode, List<int> _jumpObjs)
        {
            List<Section> objs;
            if (_autoMode)
            {
                objs = GetSerialIdleTpdoObjsAuto(_bytesNum,ref _relateRows);
            }
            else
            {
                objs = GetSerialIdleTpdoObjsManual(_bytesNum,ref _relateRows);
            }
            if (objs == null)
            {
                return null;
            }

            for (int i = 0; i < _jumpObjs.Count; i++)
            {
                objs.RemoveAt(_jumpObjs[i] - 1 - i);
            }
            return objs;
        }
        /// <summary>
        /// Same even-start run search as GetSerialIdleRpdoObjsAuto, over dataGridViewTpdoObjsA.
        /// </summary>
        private List<Section> GetSerialIdleTpdoObjsAuto(int _bytesNum, ref List<DataGridViewRow> _relateRows)
        {
            _relateRows = new List<DataGridViewRow>();
            List<Section> objs = new List<Section>();
            DataGridView dgv = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;
            int count = 0;
            bool notIgnoreOdd = true;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if ((row.Cells[4].Value.ToString() == "") && (!notIgnoreOdd || notIgnoreOdd && (row.Index % 2 == 0)))
                {
                    notIgnoreOdd = false;
                    count++;
                    objs.Add((Section)row.Tag);
                    _relateRows.Add(row);
                    if (count == _bytesNum)
                    {
                        return objs;
                    }
                }
                else
                {
                    notIgnoreOdd = true;
                    count = 0;
                    objs.Clear();
                    _relateRows.Clear();
                }
            }
            _relateRows = null;
            return null;
        }
        /// <summary>
        /// Same two-selection rule and consecutive-run search as the RPDO manual version, over the
        /// TPDO grid.
        /// </summary>
        private List<Section> GetSerialIdleTpdoObjsManual(int _bytesNum, ref List<DataGridViewRow> relateRows)
        {
            Exception ex;
            if (COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA.SelectedRows.Count > 2)
            {
                ex = new Exception(Language.GetString("主站只能选则一个对象作为\"起始匹配对象\"。",
                        "Only one Master's Data Object can be selected."));
                ex.Data.Add("Type", "UI");
                throw ex;
            }
            if (COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA.SelectedRows.Count < 2)
            {
                ex = new Exception(Language.GetString("请先选则一个主站对象作为\"起始匹配对象\"。",
                        "Please select a Master's Data Object frist."));
                ex.Data.Add("Type", "UI");
                throw ex;
            }
            DataGridViewRow startRow = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA.SelectedRows[0];
            DataGridViewRow baseRow = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA.SelectedRows[1];

            relateRows = new List<DataGridViewRow>();
            List<Section> objs = new List<Section>();
            DataGridView dgv = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA;
            int count = 0;
            foreach (DataGridViewRow row in dgv.Rows)
            {
                if (row.Index < startRow.Index && row.Index < baseRow.Index)
                {

                }
                else if (row.Cells[4].Value.ToString() == "")
                {
                    count++;
                    objs.Add((Section)row.Tag);
                    relateRows.Add(row);
                    if (count == _bytesNum)
                    {
                        return objs;
                    }
                }
                else
                {
                    count = 0;
                    objs.Clear();
                    relateRows.Clear();
                    ex = new Exception(Language.GetString("主站选中的对象后面，不存在足够连续空闲的对象用于匹配", ""));
                    ex.Data.Add("Type", "UI");
                    throw ex;
                }
            }
            relateRows = null;
            ex = new Exception(Language.GetString("主站选中的对象后面，不存在足够连续空闲的对象用于匹配", ""));
            ex.Data.Add("Type", "UI");
            throw ex;
        }
        /// <summary>
        /// Whatever GetOneIdleTpdo returns, null included, goes to BuildPdoLink, which reports null
        /// as no free PDO.
        /// </summary>
        private Section GetCanUseTpdo(Device _dev)
        {
            return _dev.Eds.GetOneIdleTpdo((byte)_dev.NodeID);
        }
        private Section GetCanUseRpdo(Device _dev)
        {
            return _dev.Eds.GetOneIdleRpdo((byte)_dev.NodeID);
        }
        /// <summary>
        /// Writes one mapping entry per object into the first existing sub-entries of the PDO's
        /// mapping section, starting at sub1. It then sets sub0 to the number of entries written.
        /// Returns false when slots run out.
        /// </summary>
        private bool BindObjsToPdo(Device _dev, Section _pdo, List<Section> objs)
        {
            string pdoMapSectionName = EDS.GetPdoMapSectionName(_pdo.Name); 
            
            string sectionKeySubName = pdoMapSectionName.Substring(0, 5) + "sub0]"; //取得前5个字符，即1601，或1a01，和“sub0]“拼成1601sub0
            // SubNumber counts sub0 as well, so one is subtracted to get the number of mapping
            // slots.
            int pdoMapNumber = Convert.ToInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue(pdoMapSectionName, "SubNumber"))) - 1;


            int valuableObjNum = _dev.Eds.GetSubSections(pdoMapSectionName).Length-1;
            // The slot count is capped by the sub-sections actually present, so the loop never
            // probes past them.
            pdoMapNumber = valuableObjNum < pdoMapNumber ? valuableObjNum : pdoMapNumber;
            int currentPos = 1; // 从映射表的的第一个往后搜索。

            foreach (Section obj in objs)
            {
                if (currentPos > pdoMapNumber)
                {
                    return false;
                }
                bool mapped = false;
                do
                {
                    // Missing sub-entries are skipped by advancing currentPos without writing
                    // anything.
                    Section sec = _dev.Eds.GetSection(pdoMapSectionName.Substring(0, 5) + "sub" + currentPos.ToString() + "]");
                    if (sec != null)
                    {
                        string sectionName = obj.Name.Substring(1, 4);// 对象序号
                        string objSubIndex;
                        if (obj.Name.Length > 7)
                        {
                            // Takes the text between "sub" and the closing bracket as hex.
                            // Example: "[2000sub3]" gives Substring(8,1) = "3", which becomes
                            // "03".
                            objSubIndex = Convert.ToUInt32(obj.Name.Substring(8, obj.Name.Length - 9), 16).ToString("x2");  // 对象子序号
                        }
                        else
                        {
                            objSubIndex = "00";
                        }

                        string bits, valueOld;
                        int bytein = 0;
                        // Size in bytes times 8 gives the bit length, written as two hex digits,
                        // for example 2 bytes gives 16 bits, shown as "10".
                        bytein = _dev.Eds.GetObjByteSize(obj) * 8;
                        bits = bytein.ToString("x2");       // bit数
                        // Example: object "[2000sub3]" of 2 bytes yields "0x20000310", that is
                        // index 2000, sub-index 03 and 0x10 bits.
                        valueOld = "0x" + sectionName + objSubIndex + bits;

                        string sectionKeySubNameNow = pdoMapSectionName.Substring(0, 5) + "sub" + currentPos.ToString() + "]"; // 拼成sectionKeySubName是映射表在16进制的表达方式如1a02
                        _dev.Eds.SetKeyValue(sectionKeySubNameNow, "DefaultValue", valueOld);
                        // Written as decimal after each entry, so sub0 ends equal to the last slot
                        // number used.
                        _dev.Eds.SetKeyValue(sectionKeySubName, "DefaultValue", currentPos.ToString());
                        currentPos++;
                        mapped = true;
                        break;
                    }
                    currentPos++;
                } while (currentPos <= pdoMapNumber);
                if (!mapped)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Both PDOs receive the slave PDO's current COB-ID, so the master's PDO uses the same
        /// identifier as the slave's.
        /// </summary>
        private void LinkPdo(Device _devM, Section _pdoM, Device _devS, Section _pdoS)
        {
            /*
             * 判断按钮按下时，两个pdo的cobid高位，给出新的pdo
             */
            uint cobid = _devS.Eds.GetCobId(_pdoS.Name, (byte)_devS.NodeID);
            // In CANopen, bit 31 set marks a PDO as not valid. Clearing it, as in 0x80000181
            // becoming 0x00000181, enables the shared PDO.
            cobid = (UInt32)(cobid & 0x7FFFFFFFu);
         
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(_devS.NodeID, _pdoS, cobid);
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(_devM.NodeID, _pdoM, cobid);
        }
        /// <summary>
        /// Puts a PDO's COB-ID and communication parameters back to the values held in the device's
        /// EdsBackup.
        /// </summary>
        private void PdoBackUp(Device _dev,Section _pdo)
        {
            uint cobid = _dev.EdsBackup.GetCobId(_pdo.Name,(byte)_dev.NodeID);
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SetDeviceCobId(_dev.NodeID,_pdo, cobid);

            // A TPDO gets transmission type (sub2), inhibit time (sub3) and event timer (sub5)
            // restored. An RPDO gets only sub2.
            if (EDS.IsTPDOSection(_pdo.Name))
            {
                // Each value is restored in its own try, so a missing or failing entry is ignored
                // and the others are still copied.
                try
                {
                    _dev.Eds.SetKeyValue(_pdo.Name.Substring(0, 5) + "sub2]", "DefaultValue",
                       _dev.EdsBackup.GetKeyValue(_pdo.Name.Substring(0, 5) + "sub2]", "DefaultValue"));
                }
                catch { }
                try
                {
                    _dev.Eds.SetKeyValue(_pdo.Name.Substring(0, 5) + "sub3]", "DefaultValue",
                     _dev.EdsBackup.GetKeyValue(_pdo.Name.Substring(0, 5) + "sub3]", "DefaultValue"));
                }
                catch { }
                try
                {
                    _dev.Eds.SetKeyValue(_pdo.Name.Substring(0, 5) + "sub5]", "DefaultValue",
                    _dev.EdsBackup.GetKeyValue(_pdo.Name.Substring(0, 5) + "sub5]", "DefaultValue"));
                }
                catch { }
            }
            else
            {
                try
                {
                    _dev.Eds.SetKeyValue(_pdo.Name.Substring(0, 5) + "sub2]", "DefaultValue",
                        _dev.EdsBackup.GetKeyValue(_pdo.Name.Substring(0, 5) + "sub2]", "DefaultValue"));
                }
                catch { }
            }
        }
        #endregion
    }
}
