/*
 * Builds, sends, saves and restores a COBox CAN bus configuration as a list of SDO writes.
 * GetFileContent walks every device of the CanBus held by the device list form. It adds the sync
 * time once, then for each node its supervision settings, the extra 0x7010–0x7012 entries for
 * Peltaro masters, and a disable, write, enable sequence for each PDO whose settings differ from
 * the device's EdsBackup. GetExInfo adds per-device names and IDs. DownloadConfig sends header,
 * content and extra info on a worker thread and polls progress, while SaveConfig writes the same
 * three parts into one file. UploadConfig and LoadConfig go the other way: ShowUploadInfo rebuilds
 * the bus devices and values from a read-back or file buffer, and the UI is then refreshed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using COBox.COBox配置程序.数据层;
using static COBox.COBox配置程序.UI层.COBoxCfg;

namespace COBox.COBox配置程序.业务层
{
    /// <summary>
    /// Keeps no configuration of its own beyond the Buses dictionary; every method reads or
    /// rebuilds the CanBus held by COBoxMainInstance.DeviceListFormInstance, and download progress
    /// and messages go to COBoxConfigFormInstance.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 总线集合
        /// </summary>
        public Dictionary<string, CanBus> Buses = new Dictionary<string, CanBus>();

        /// <summary>
        /// 下载
        /// </summary>
        public void DownloadConfig()
        {
            // Runs the download on a separate thread so the form stays responsive during the
            // half-second polling, which is why DownloadConfigThread reaches the form only through
            // BeginInvoke.
            Thread th = new Thread(DownloadConfigThread);
            th.Start();
        }
        /// <summary>
        /// 下载
        /// </summary>
        public void DownloadConfigThread()
        {
            // Sends progress 0 to the form before anything else. Every UI update in this method
            // goes through BeginInvoke because it runs off the UI thread, and BeginInvoke queues
            // the call without waiting for it.
            COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessDownloadSet,
                (byte)0);
            // Content is built before the header because the header needs the content's entry
            // count and byte length.
            FileContent_Request c = GetFileContent();
            // The header carries the SDO count and the length of header plus content, where 10 is
            // the header's own size, matching the 10-byte offset in SaveConfig; for 200 bytes of
            // content the second value is 210.
            FileHead_Request h = new FileHead_Request(SO_Type.SO_Cfg, (uint)c.Content.Count, (uint)(10 + c.ContentLen));
            // Extra info is not counted in the header length; it is passed after the content in
            // the write.
            FileExInfo_Request e = GetExInfo();

            try
            {
                // If the write throws, the exception text is shown and the end value 0xFF is sent
                // to the progress display. The method then returns before any polling, so neither
                // the success nor the failure message follows.
                COBoxMainInstance.COProfessions.Comm_CO.WriteSO(h, c, e);
            }
            catch (Exception ex)
            {
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                    COBoxMainInstance.COBoxConfigFormInstance.delegate_ShowMessage,
                    ex.Message);
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                    COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessDownloadSet,
                    (byte)0xFF);
                return;
            }
            
            // Polling state: process holds the latest reading, process_old the one before it, and
            // i counts consecutive readings that did not change.
            byte process_old = 0;
            byte process = 0;
            int i = 0;
            // Loops until the device reports 100 or i passes 3. With readings 0, 20, 20, 20, 20,
            // 20 the counter goes 1, 0, 1, 2, 3, 4, and the loop stops after the sixth poll
            // without success.
            do 
            {
                process_old = process;
                try
                {
                    // If a progress read throws, polling stops with the last good value, which is
                    // below 100 unless the download had already finished, so the failure message
                    // is shown.
                    process = GetDownloadProcess();
                }
                catch (Exception)
                {
                    break;
                }
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                    COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessDownloadSet,
                    process);
                // The first poll is compared against the initial 0, so a device reporting 0 four
                // times in a row ends the loop after about two seconds at 500 ms per poll; any
                // change resets the counter to 0.
                if (process == process_old)
                {
                    i++;
                }
                else
                {
                    i = 0;
                }
                Thread.Sleep(500);

            } while (process != 100 && i <= 3);

            Thread.Sleep(800);

            COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                    COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessDownloadSet,
                    (byte)0xFF);
            // The outcome depends only on whether the final reading equals 100; a stall and a
            // failed read both lead to the failure message.
            if (process == 100)
            {
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                    COBoxMainInstance.COBoxConfigFormInstance.delegate_ShowMessage,
                    MultiLanguage.Language.GetString("下载成功！","Success!"));
            }
            else
            {
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                    COBoxMainInstance.COBoxConfigFormInstance.delegate_ShowMessage,
                    MultiLanguage.Language.GetString("下载失败！","Failed!"));
            }
        }
        /// <summary>
        /// 获取下载进度
        /// </summary>
        /// <returns></returns>
        private byte GetDownloadProcess()
        {
            // Builds a one-entry SDO read of object 0x7003 sub-index 0 on node 0, one byte long,
            // with the master flag set. The first byte of the first returned value is the
            // progress, where 100 ends the polling loop. Exceptions from SendRequest, or an empty
            // reply, propagate to the loop, which stops on them.
            FileHead_Request fh_r = new FileHead_Request(SO_Type.SO_SdoRead, 1);
            FileContent_Request fc_r = new FileContent_Request();
            fc_r.AddSDO(0x0, 0x7003, 0x0, 0x5, 1, true, 0, new byte[1]);
            FileContent_Ack fh_a = COBoxMainInstance.COProfessions.Comm_CO.SendRequest(fh_r, fc_r);
            return fh_a.Content[0].Value[0];
        }
        /// <summary>
        /// 上传
        /// </summary>
        public void UploadConfig()
        {
            // Asks the device for its stored configuration with an empty, zero-count request. The
            // reply replaces the whole device list through ShowUploadInfo, and exceptions from
            // ReadSO or from a conflicting reply reach the caller.
            FileHead_Request fh_r = new FileHead_Request(SO_Type.SO_Cfg, 0);
            FileContent_Request fc_r = new FileContent_Request();
            FileContent_Ack fc_a = COBoxMainInstance.COProfessions.Comm_CO.ReadSO(fh_r, fc_r);
            ShowUploadInfo(fc_a);

            // The full UI refresh runs only after the bus has been rebuilt, so the views show the
            // uploaded devices.
            COBoxMainInstance.COProfessions.RefreshUIShow.RefreshAll();
        }
        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="_savePath"></param>
        public void SaveConfig(string _savePath)
        {
            // Builds the same three parts as DownloadConfigThread and lays them out back to back:
            // a 10-byte header at offset 0, the content at 10, and the extra info at 10 +
            // ContentLen. With ContentLen 200 and ExInfosLen 40 the file is 250 bytes.
            FileContent_Request fc_r = GetFileContent();
            FileExInfo_Request fx_r = GetExInfo();
            FileHead_Request fh_r = new FileHead_Request(SO_Type.SO_Cfg, (uint)fc_r.Content.Count, (uint)(10 + fc_r.ContentLen));
            byte[] content = new byte[10 + fc_r.ContentLen + fx_r.ExInfosLen];
            fh_r.CopyToArray(content, 0, 10);
            fc_r.CopyToArray(content, 10, fc_r.ContentLen);
            fx_r.CopyToArray(content, 10 + fc_r.ContentLen, fx_r.ExInfosLen);

            // FileMode.Create replaces any existing file at the path.
            System.IO.FileStream fs = new System.IO.FileStream(_savePath, System.IO.FileMode.Create);
            fs.Write(content, 0, content.Length);
            fs.Close();
        }
        /// <summary>
        /// 加载文件
        /// </summary>
        /// <param name="_loadPath"></param>
        public void LoadConfig(string _loadPath)
        {
            // Reads the whole file into one buffer and builds a FileContent_Ack from it. The
            // buffer then goes through ShowUploadInfo and RefreshAll just as an upload reply does,
            // so a file written by SaveConfig restores devices and values by the same path as
            // UploadConfig.
            System.IO.FileStream fs = new System.IO.FileStream(_loadPath, System.IO.FileMode.Open);
            long len = fs.Length;
            byte[] buffer = new byte[len];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();
            FileContent_Ack fc_a = new FileContent_Ack(buffer);
            ShowUploadInfo(fc_a);

            COBoxMainInstance.COProfessions.RefreshUIShow.RefreshAll();
        }
        /// <summary>
        /// 提取配置文件内容
        /// </summary>
        /// <returns></returns>
        private FileContent_Request GetFileContent()
        {
            // Entries are appended in call order: the sync time first, then for each device its
            // supervision entries, its extra entries and its changed PDOs.
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;

            FileContent_Request fc_c = new FileContent_Request();

            AddSysInfo_SyncTime(fc_c);
            foreach (Device _dev in bus.Devices.Values)
            {
                // EdsBackup is the baseline each PDO is compared against. Only PDOs whose new
                // settings differ from it are rewritten, so an unchanged device gets no PDO
                // entries.
                EDS edsOld = _dev.EdsBackup;
                EDS edsNew = _dev.Eds;
                List<Section> pdoChanged = GetChangedPdo(edsOld, edsNew, _dev.NodeID);
                AddSysInfoForEachNode(fc_c, _dev);
                AddExInfoForEachNode(fc_c, _dev);
                foreach (Section _pssc in pdoChanged)
                {
                    // For each changed PDO, the communication sub-sections and the matching
                    // mapping sub-sections are taken from both EDS versions. The loops below index
                    // old and new arrays by the same position, so both versions must have the same
                    // layout.
                    Section[] edsOld_pss = edsOld.GetSubSections(_pssc.Name);
                    Section[] edsNew_pss = edsNew.GetSubSections(_pssc.Name);

                    string _pmsc_sub = EDS.GetPdoMapSectionName(_pssc.Name);
                    Section[] edsOld_pmss = edsOld.GetSubSections(_pmsc_sub);
                    Section[] edsNew_pmss = edsNew.GetSubSections(_pmsc_sub);

                    #region PDO和PdoMap从站已有配置信息
                    //先禁用PDO
                    byte _ni_cobid = _dev.NodeID;
                    // The object index comes from the section name: for "[1800sub1]", Substring(1,
                    // 4) gives "1800", parsed as hex 0x1800. Sub-index 1 holds the COB-ID, which
                    // is written first with bit 31 set to disable the PDO before its other
                    // settings change.
                    ushort _idx_cobid = Convert.ToUInt16(edsNew_pss[1].Name.Substring(1, 4), 16);
                    byte _sub_cobid = 1;
                    ushort _dt_cobid = Convert.ToUInt16(EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pss[1].Name, "DataType")));
                    uint _bl_cobid = (uint)(EDS.GetByteLengthByDataType(_dt_cobid));
                    byte[] _vl_cobid = EDS.GetArrayValue(_dt_cobid, (edsNew.GetCobId(edsNew_pss[1].Name, _dev.NodeID) | 0x80000000u).ToString());

                    fc_c.AddSDO(_ni_cobid, _idx_cobid, _sub_cobid, _dt_cobid, _bl_cobid, _dev.IsMaster, _dev.Eds.GetDeviceTypeCode(), _vl_cobid);

                    byte _ni_pssc = _dev.NodeID;
                    // Mapping sub-index 0, the entry count, is set to 0 next, so the mapping
                    // entries below are written while the count is zero.
                    ushort _idx_sub_0_ss = Convert.ToUInt16(edsNew_pmss[0].Name.Substring(1, 4), 16);
                    byte _sub_sub_0_ss = 0;
                    ushort _dt_sub_0_ss = Convert.ToUInt16(EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pmss[0].Name, "DataType")));
                    uint _bl_sub_0_ss = (uint)(EDS.GetByteLengthByDataType(_dt_sub_0_ss));
                    byte[] _vl_sub_0_ss = EDS.GetArrayValue(_dt_sub_0_ss, "0");

                    fc_c.AddSDO(_ni_pssc, _idx_sub_0_ss, _sub_sub_0_ss, _dt_sub_0_ss, _bl_sub_0_ss, _dev.IsMaster, _dev.Eds.GetDeviceTypeCode(), _vl_sub_0_ss);

                    // Walks the communication parameters, skipping the COB-ID at position 1, which
                    // is written before and after this loop.
                    for (int i = 0; i < edsNew_pss.Length; i++)
                    {
                        if (i == 1)
                            continue;
                        String _dv_old = EDS.AnyToDecimal(edsOld.GetKeyValue(edsOld_pss[i].Name, "DefaultValue"));
                        String _dv_new = EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pss[i].Name, "DefaultValue"));
                        // Peltaro devices get only the parameters whose DefaultValue changed.
                        // Other devices get sub2, sub3 and sub5 every time the PDO is rewritten,
                        // whether or not those changed, and no other sub-indices.
                        if (_dev.Eds.IsPeltaroDevice())
                        {
                            if (_dv_old != _dv_new)
                            {
                                byte _ni_pdos = _dev.NodeID;
                                ushort _idx_pdo_subx = Convert.ToUInt16(edsNew_pss[i].Name.Substring(1, 4), 16);
                                // Sub-index parsing: the length minus 9 skips "[xxxxsub" and the
                                // closing bracket. So "[1800sub5]" gives "5", and "[1a00sub10]"
                                // gives "10", read as hex 0x10 = 16.
                                byte _sub_pdo_subx = Convert.ToByte(edsNew_pss[i].Name.Substring(8, edsNew_pss[i].Name.Length - 9), 16);
                                ushort _dt_pdo_subx = Convert.ToUInt16(EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pss[i].Name, "DataType")));
                                uint _bl_pdo_subx = (uint)(EDS.GetByteLengthByDataType(_dt_pdo_subx));
                                byte[] _vl_pdo_subx = EDS.GetArrayValue(_dt_pdo_subx, _dv_new);
                                fc_c.AddSDO(_ni_pdos, _idx_pdo_subx, _sub_pdo_subx, _dt_pdo_subx, _bl_pdo_subx, _dev.IsMaster, _dev.Eds.GetDeviceTypeCode(), _vl_pdo_subx);
                            }
                        }
                        else
                        {
                            // Characters 5 to 8 of a name such as "[1800sub2]" are "sub2"; this
                            // match assumes every sub-section name has that shape.
                            string _str_pdo_subx = edsNew_pss[i].Name.Substring(5, 4);
                            if (_str_pdo_subx == "sub2" ||
                                _str_pdo_subx == "sub3" ||
                                _str_pdo_subx == "sub5")
                            {
                                byte _ni_pdos = _dev.NodeID;
                                ushort _idx_pdo_subx = Convert.ToUInt16(edsNew_pss[i].Name.Substring(1, 4), 16);
                                byte _sub_pdo_subx = Convert.ToByte(edsNew_pss[i].Name.Substring(8, edsNew_pss[i].Name.Length - 9), 16);
                                ushort _dt_pdo_subx = Convert.ToUInt16(EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pss[i].Name, "DataType")));
                                uint _bl_pdo_subx = (uint)(EDS.GetByteLengthByDataType(_dt_pdo_subx));
                                byte[] _vl_pdo_subx = EDS.GetArrayValue(_dt_pdo_subx, _dv_new);
                                fc_c.AddSDO(_ni_pdos, _idx_pdo_subx, _sub_pdo_subx, _dt_pdo_subx, _bl_pdo_subx, _dev.IsMaster, _dev.Eds.GetDeviceTypeCode(),_vl_pdo_subx);
                            }
                        }
                    }
                    // The new mapping count is kept as a string for the final write, and as a
                    // number to bound the entries sent for non-Peltaro devices.
                    string _std_sum = EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pmss[0].Name, "DefaultValue"));
                    uint _sum = Convert.ToUInt32(EDS.AnyToDecimal(_std_sum));

                    // Mapping entries start at 1 because position 0 is the count. For non-Peltaro
                    // devices only entries 1 to the count are sent, so with a count of 3, entries
                    // 1, 2 and 3 go out and any higher ones are skipped, changed or not.
                    for (int i = 1; i < edsNew_pmss.Length; i++)
                    {
                        String _dv_old = EDS.AnyToDecimal(edsOld.GetKeyValue(edsOld_pmss[i].Name, "DefaultValue"));
                        String _dv_new = EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pmss[i].Name, "DefaultValue"));
                        if (_dev.Eds.IsPeltaroDevice())
                        {
                            if (_dv_old != _dv_new)
                            {
                                byte _ni_pdos = _dev.NodeID;
                                ushort _idx_pdo_subx = Convert.ToUInt16(edsNew_pmss[i].Name.Substring(1, 4), 16);
                                byte _sub_pdo_subx = Convert.ToByte(edsNew_pmss[i].Name.Substring(8, edsNew_pmss[i].Name.Length - 9), 16);
                                ushort _dt_pdo_subx = Convert.ToUInt16(EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pmss[i].Name, "DataType")));
                                uint _bl_pdo_subx = (uint)(EDS.GetByteLengthByDataType(_dt_pdo_subx));
                                byte[] _vl_pdo_subx = EDS.GetArrayValue(_dt_pdo_subx, _dv_new);
                                fc_c.AddSDO(_ni_pdos, _idx_pdo_subx, _sub_pdo_subx, _dt_pdo_subx, _bl_pdo_subx, _dev.IsMaster, _dev.Eds.GetDeviceTypeCode(), _vl_pdo_subx);
                            }
                        }
                        else
                        {
                            if (i <= _sum)
                            {
                                byte _ni_pdos = _dev.NodeID;
                                ushort _idx_pdo_subx = Convert.ToUInt16(edsNew_pmss[i].Name.Substring(1, 4), 16);
                                byte _sub_pdo_subx = Convert.ToByte(edsNew_pmss[i].Name.Substring(8, edsNew_pmss[i].Name.Length - 9), 16);
                                ushort _dt_pdo_subx = Convert.ToUInt16(EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pmss[i].Name, "DataType")));
                                uint _bl_pdo_subx = (uint)(EDS.GetByteLengthByDataType(_dt_pdo_subx));
                                byte[] _vl_pdo_subx = EDS.GetArrayValue(_dt_pdo_subx, _dv_new);
                                fc_c.AddSDO(_ni_pdos, _idx_pdo_subx, _sub_pdo_subx, _dt_pdo_subx, _bl_pdo_subx, _dev.IsMaster, _dev.Eds.GetDeviceTypeCode(), _vl_pdo_subx);
                            }
                        }
                    }
                    //最后设置
                    
                    byte _node1 = _dev.NodeID;
                    // With the entries in place, the mapping count is set back to its new value.
                    ushort _index1 = Convert.ToUInt16(edsNew_pmss[0].Name.Substring(1, 4), 16);
                    byte _subIndex1 = 0;
                    ushort _dType1 = Convert.ToUInt16(EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pmss[0].Name, "DataType")));
                    uint _byteLen1 = (uint)(EDS.GetByteLengthByDataType(_dType1));
                    byte[] _value1 = EDS.GetArrayValue(_dType1, _std_sum);

                    fc_c.AddSDO(_node1, _index1, _subIndex1, _dType1, _byteLen1, _dev.IsMaster, _dev.Eds.GetDeviceTypeCode(), _value1);

                    //最后设置
                    byte _node = _dev.NodeID;
                    // Last, the COB-ID is written again without bit 31, re-enabling the PDO.
                    // Keeping these two writes at the end means the device gets the final count
                    // and the enabled COB-ID only after every other entry of this PDO.
                    ushort _index = Convert.ToUInt16(edsNew_pss[1].Name.Substring(1, 4), 16);
                    byte _subIndex = 1;
                    ushort _dType = Convert.ToUInt16(EDS.AnyToDecimal(edsNew.GetKeyValue(edsNew_pss[1].Name, "DataType")));
                    uint _byteLen = (uint)(EDS.GetByteLengthByDataType(_dType));
                    byte[] _value = EDS.GetArrayValue(_dType, edsNew.GetCobId(edsNew_pss[1].Name,_dev.NodeID).ToString());

                    fc_c.AddSDO(_node, _index, _subIndex, _dType, _byteLen, _dev.IsMaster, _dev.Eds.GetDeviceTypeCode(), _value);

                    #endregion
                }
            }
            return fc_c;
        }
        /// <summary>
        /// 提取配置补充文件内容
        /// </summary>
        /// <returns></returns>
        private FileExInfo_Request GetExInfo()
        {
            // One extra-info record per device, in the dictionary's enumeration order, carrying
            // its custom name, master flag, node ID and device ID info.
            FileExInfo_Request fi_c = new FileExInfo_Request();
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;

            foreach (Device dev in bus.Devices.Values)
            {
                fi_c.AddDeviceExinfo(dev.CustomName, dev.IsMaster, dev.NodeID, dev.Eds.GetDeviceIdInfo());
            }

            return fi_c;
        }
        /// <summary>
        /// 添加系统配置信息
        /// </summary>
        /// <param name="_fh_c"></param>
        private void AddSysInfoForEachNode(FileContent_Request _fh_c, Device _slaveDevice)
        {
            // Masters get nothing here. For each slave, entries go both to the master (0x7001,
            // 0x7002) and to the slave itself, depending on which of heartbeat time and node guard
            // time is non-zero.
            if (_slaveDevice.IsMaster == true)
            {
            }
            else
            {
                SysInformation sysInfo = COBoxMainInstance.DeviceListFormInstance.CanBus.SysInfo;
                byte mNodeId = COBoxMainInstance.DeviceListFormInstance.CanBus.MasterNodeId;
                byte[] _tempValue;
                uint _slaveDeviceType = _slaveDevice.Eds.GetDeviceTypeCode();//从站适配器类型码
                // Each SDO carries the type code of the device it is addressed to, so master
                // entries use the master's code. The master must be in Devices under MasterNodeId,
                // or the dictionary indexer throws.
                uint _masterDeviceType = COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[mNodeId].Eds.GetDeviceTypeCode();//主站适配器类型码
                // With both times zero, the master's 0x7001 and 0x7002 entries for this slave
                // carry its node ID followed by zeros, and the slave's 0x1017, 0x100c and 0x100d
                // are zeroed where its EDS has those sections.
                if (sysInfo.HeartbeatTime == 0 && sysInfo.NodeGuardTime == 0)
                {
                    _fh_c.AddSDO(mNodeId, 0x7001, 0x0, 0x7, 0x4, true, _masterDeviceType, new byte[] { _slaveDevice.NodeID, 0x0, 0x0, 0x0 });
                    _fh_c.AddSDO(mNodeId, 0x7002, 0x0, 0x7, 0x4, true, _masterDeviceType, new byte[] { _slaveDevice.NodeID, 0x0, 0x0, 0x0 });

                    #region 从站
                    if (_slaveDevice.Eds.ContainsSection("[1017]"))//从站心跳
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x1017, 0x0, 6, 2, false, _slaveDeviceType, new byte[2]);
                    }
                    if (_slaveDevice.Eds.ContainsSection("[100c]"))//引导
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x100c, 0x0, 6, 2, false, _slaveDeviceType, new byte[2]);
                    }
                    if (_slaveDevice.Eds.ContainsSection("[100d]"))
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x100d, 0x0, 5, 1, false, _slaveDeviceType, new byte[1]);
                    }
                    #endregion
                }
                else if (sysInfo.HeartbeatTime == 0 && sysInfo.NodeGuardTime != 0)
                {
                    _fh_c.AddSDO(mNodeId, 0x7002, 0x0, 0x7, 0x4, true, _masterDeviceType, new byte[] { _slaveDevice.NodeID, 0x0, 0x0, 0x0 });
                    // Node guarding only: 0x7002 is cleared, and 0x7001 gets [slave node, life
                    // time factor, guard time low, guard time high]. A guard time of 1000 with
                    // factor 3 gives [node, 3, 0xE8, 0x03]; ShowUploadInfo reads the same
                    // positions back.
                    _tempValue = new byte[] { _slaveDevice.NodeID, sysInfo.LifeTimeFactor, (byte)(sysInfo.NodeGuardTime), (byte)(sysInfo.NodeGuardTime >> 8) };
                    _fh_c.AddSDO(mNodeId, 0x7001, 0x0, 0x7, 0x4, true, _masterDeviceType, _tempValue);
                    
                    #region 从站
                    if (_slaveDevice.Eds.ContainsSection("[1017]"))
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x1017, 0x0, 6, 2, false, _slaveDeviceType, new byte[2]);
                    }
                    // The slave's 0x100c gets 1.5 times the guard time as two bytes, low first:
                    // 1000 becomes 1500 = 0x05DC, sent as 0xDC, 0x05. Only the low 16 bits of the
                    // product are sent. Unlike 0x1017, both 0x100c and 0x100d are written even if
                    // the EDS lacks those sections.
                    _fh_c.AddSDO(_slaveDevice.NodeID, 0x100c, 0x0, 6, 2, false, _slaveDeviceType, new byte[]{((byte)((uint)(sysInfo.NodeGuardTime * 1.5))),((byte)(((uint)(sysInfo.NodeGuardTime * 1.5))>>8))});
                    _fh_c.AddSDO(_slaveDevice.NodeID, 0x100d, 0x0, 5, 1, false, _slaveDeviceType, new byte[] { sysInfo.LifeTimeFactor });
                    #endregion
                }
                else if (sysInfo.HeartbeatTime != 0 && sysInfo.NodeGuardTime == 0)
                {
                    _fh_c.AddSDO(mNodeId, 0x7001, 0x0, 0x7, 0x4, true, _masterDeviceType, new byte[] { _slaveDevice.NodeID, 0x0, 0x0, 0x0 });
                    // Heartbeat only: 0x7001 is cleared, and 0x7002 gets [slave node, 0, heartbeat
                    // low, heartbeat high]; a heartbeat of 1000 gives [node, 0, 0xE8, 0x03].
                    _tempValue = new byte[] { _slaveDevice.NodeID, 0x0, (byte)sysInfo.HeartbeatTime, (byte)(sysInfo.HeartbeatTime >> 8) };
                    _fh_c.AddSDO(mNodeId, 0x7002, 0x0, 0x7, 0x4, true, _masterDeviceType, _tempValue);
                    
                    #region 从站
                    if (_slaveDevice.Eds.ContainsSection("[100c]"))//引导
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x100c, 0x0, 6, 2, false, _slaveDeviceType, new byte[2]);//引导
                    }
                    if (_slaveDevice.Eds.ContainsSection("[100d]"))
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x100d, 0x0, 5, 1, false, _slaveDeviceType, new byte[] { 0 });
                    }
                    // The slave's own 0x1017 gets half the configured heartbeat time, written even
                    // if the EDS lacks the section. 1000 gives 500 = 0x01F4, sent as 0xF4, 0x01;
                    // integer division drops the remainder, so 1001 also gives 500.
                    _fh_c.AddSDO(_slaveDevice.NodeID, 0x1017, 0x0, 6, 2, false, _slaveDeviceType, new byte[]{((byte)(sysInfo.HeartbeatTime /2)),((byte)(sysInfo.HeartbeatTime /2 >>8))});
                    #endregion 
                }
                else 
                {
                    // Both times non-zero is handled exactly like both zero: every supervision
                    // entry for this slave is cleared.
                    _fh_c.AddSDO(mNodeId, 0x7001, 0x0, 0x7, 0x4, true, _masterDeviceType, new byte[] { _slaveDevice.NodeID, 0x0, 0x0, 0x0 });
                    _fh_c.AddSDO(mNodeId, 0x7002, 0x0, 0x7, 0x4, true, _masterDeviceType, new byte[] { _slaveDevice.NodeID, 0x0, 0x0, 0x0 });

                    #region 从站
                    if (_slaveDevice.Eds.ContainsSection("[1017]"))//从站心跳
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x1017, 0x0, 6, 2, false, _slaveDeviceType, new byte[2]);
                    }
                    if (_slaveDevice.Eds.ContainsSection("[100c]"))//引导
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x100c, 0x0, 6, 2, false, _slaveDeviceType, new byte[2]);
                    }
                    if (_slaveDevice.Eds.ContainsSection("[100d]"))
                    {
                        _fh_c.AddSDO(_slaveDevice.NodeID, 0x100d, 0x0, 5, 1, false, _slaveDeviceType, new byte[1]);
                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// 添加补充型配置信息
        /// </summary>
        private void AddExInfoForEachNode(FileContent_Request _fh_c, Device _dev)
        {
            // Despite its name, this is the type code of the device being configured, and every
            // entry here goes to that device's own node.
            uint _masterDeviceType = _dev.Eds.GetDeviceTypeCode();
            // Only devices reported as Peltaro masters get extra entries. Objects 0x7010, 0x7011
            // and 0x7012 each get sub-indices 0 to 2 from their EDS DefaultValue, which makes nine
            // 4-byte writes in all.
            if (_dev.Eds.IsPeltaroMaster())
            {
                uint _sub0 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7010sub0]","DefaultValue")));
                uint _sub1 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7010sub1]", "DefaultValue")));
                uint _sub2 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7010sub2]", "DefaultValue")));
                uint _sub_2_0 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7011sub0]", "DefaultValue")));
                uint _sub_2_1 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7011sub1]", "DefaultValue")));
                uint _sub_2_2 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7011sub2]", "DefaultValue")));
                uint _sub_3_0 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7012sub0]", "DefaultValue")));
                uint _sub_3_1 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7012sub1]", "DefaultValue")));
                uint _sub_3_2 = Convert.ToUInt32(EDS.AnyToDecimal(_dev.Eds.GetKeyValue("[7012sub2]", "DefaultValue")));

                // Each value is split into bytes lowest first: 0x12345678 is sent as 0x78, 0x56,
                // 0x34, 0x12.
                _fh_c.AddSDO(_dev.NodeID, 0x7010, 0x00, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//同步
                    (byte)(_sub0),(byte)(_sub0 >>8),(byte)(_sub0 >>16),(byte)(_sub0 >>24), });
                _fh_c.AddSDO(_dev.NodeID, 0x7010, 0x01, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//ECATState
                    (byte)(_sub1),(byte)(_sub1 >>8),(byte)(_sub1 >>16),(byte)(_sub1 >>24), });  
                _fh_c.AddSDO(_dev.NodeID, 0x7010, 0x02, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//AppState
                    (byte)(_sub2),(byte)(_sub2 >>8),(byte)(_sub2 >>16),(byte)(_sub2 >>24), });  
                _fh_c.AddSDO(_dev.NodeID, 0x7011, 0x00, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//同步
                    (byte)(_sub_2_0),(byte)(_sub_2_0 >>8),(byte)(_sub_2_0 >>16),(byte)(_sub_2_0 >>24), });
                _fh_c.AddSDO(_dev.NodeID, 0x7011, 0x01, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//ECATState
                    (byte)(_sub_2_1),(byte)(_sub_2_1 >>8),(byte)(_sub_2_1 >>16),(byte)(_sub_2_1 >>24), });  
                _fh_c.AddSDO(_dev.NodeID, 0x7011, 0x02, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//AppState
                    (byte)(_sub_2_2),(byte)(_sub_2_2 >>8),(byte)(_sub_2_2 >>16),(byte)(_sub_2_2 >>24), });
                _fh_c.AddSDO(_dev.NodeID, 0x7012, 0x00, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//同步
                    (byte)(_sub_3_0),(byte)(_sub_3_0 >>8),(byte)(_sub_3_0 >>16),(byte)(_sub_3_0 >>24), });
                _fh_c.AddSDO(_dev.NodeID, 0x7012, 0x01, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//ECATState
                    (byte)(_sub_3_1),(byte)(_sub_3_1 >>8),(byte)(_sub_3_1 >>16),(byte)(_sub_3_1 >>24), });  
                _fh_c.AddSDO(_dev.NodeID, 0x7012, 0x02, 7, 4, _dev.IsMaster, _masterDeviceType, new byte[] {//AppState
                    (byte)(_sub_3_2),(byte)(_sub_3_2 >>8),(byte)(_sub_3_2 >>16),(byte)(_sub_3_2 >>24), });
            }
        }
        /// <summary>
        /// 添加同步时间配置信息
        /// </summary>
        /// <param name="_fh_c"></param>
        private void AddSysInfo_SyncTime(FileContent_Request _fh_c)
        {
            // The sync time goes to the master as object 0x1006 in four bytes, lowest first. 10000
            // (0x2710) becomes 0x10, 0x27, 0x00, 0x00, which ShowUploadInfo reassembles the same
            // way.
            SysInformation sysInfo = COBoxMainInstance.DeviceListFormInstance.CanBus.SysInfo;
            byte mNodeId = COBoxMainInstance.DeviceListFormInstance.CanBus.MasterNodeId;
            byte[] _tempValue = new byte[] { (byte)(sysInfo.SyncTime), (byte)(sysInfo.SyncTime >> 8), (byte)(sysInfo.SyncTime >> 16), (byte)(sysInfo.SyncTime >> 24) };
            uint _masterDeviceType = COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[mNodeId].Eds.GetDeviceTypeCode();
            _fh_c.AddSDO(mNodeId, 0x1006, 0x0, 0x7, 0x4, true, _masterDeviceType, _tempValue);
        }
        /// <summary>
        /// 获取修改后的配置信息
        /// </summary>
        /// <param name="_edsOld"></param>
        /// <param name="_edsNew"></param>
        /// <param name="_nodeId"></param>
        /// <returns></returns>
        private List<Section> GetChangedPdo(EDS _edsOld, EDS _edsNew, uint _nodeId)
        {
            // Candidate PDOs come from the new EDS only; each is kept when PDOChanged finds any
            // difference from the old one.
            List<Section> lstPsc_N = _edsNew.GetPDOSections(); //pdo的名字标识，是1800,1810,1814等考呀的区分主站N个发送PDO、从站N个接收PDO。
            List<Section> lstPsc_C = new List<Section>();

            foreach (var _psc in lstPsc_N)
            {
                if (PDOChanged(_edsOld, _edsNew, _psc.Name, _nodeId))
                {
                    lstPsc_C.Add(_psc);
                }
            }
            return lstPsc_C;
        }
        /// <summary>
        /// 获取原配置信息与新配置信息发送变化
        /// </summary>
        /// <param name="_edsOld"></param>
        /// <param name="_edsNew"></param>
        /// <param name="_pdoSectionName"></param>
        /// <param name="_nodeId"></param>
        /// <returns></returns>
        private bool PDOChanged(EDS _edsOld, EDS _edsNew, string _pdoSectionName, uint _nodeId)
        {
            // Returns true at the first difference. Position 1 of the communication sub-sections
            // is compared by the COB-ID computed for this node; every other position compares
            // DefaultValue after AnyToDecimal. Positions run over the new array's length, so the
            // old EDS must have at least as many sub-sections.
            Section[] _pdo_old = _edsOld.GetSubSections(_pdoSectionName);
            Section[] _pdo_new = _edsNew.GetSubSections(_pdoSectionName);
            Section[] _pdo_old_map;
            Section[] _pdo_new_map;

            for (int i = 0; i < _pdo_new.Length; i++)
            {
                if (i == 1)
                {
                    if (_edsOld.GetCobId(_pdoSectionName,_nodeId) != _edsNew.GetCobId(_pdoSectionName,_nodeId))
                        return true;
                }
                else
                {
                    String _dv_old = EDS.AnyToDecimal(_edsOld.GetKeyValue(_pdo_old[i].Name, "DefaultValue"));
                    String _dv_new = EDS.AnyToDecimal(_edsNew.GetKeyValue(_pdo_new[i].Name, "DefaultValue"));
                    if (_dv_old != _dv_new)
                        return true;
                }
            }
            // The mapping sub-sections, including the count at position 0, are then compared the
            // same way; no difference in either list returns false and the PDO is skipped.
            string _pdoMapSectionName = EDS.GetPdoMapSectionName(_pdoSectionName);
            _pdo_old_map = _edsOld.GetSubSections(_pdoMapSectionName);
            _pdo_new_map = _edsNew.GetSubSections(_pdoMapSectionName);

            for (int i = 0; i < _pdo_new_map.Length; i++)
            {
                    String _dv_old = EDS.AnyToDecimal(_edsOld.GetKeyValue(_pdo_old_map[i].Name, "DefaultValue"));
                    String _dv_new = EDS.AnyToDecimal(_edsNew.GetKeyValue(_pdo_new_map[i].Name, "DefaultValue"));
                    if (_dv_old != _dv_new)
                        return true;
            }
            return false;
        }
        /// <summary>
        /// 刷新配置信息
        /// </summary>
        /// <param name="_ack"></param>
        private void RefreshConfigInfo(FileContent_Ack _ack)
        {
            // Resets each device's Eds to its EdsBackup first. Every SDO of the reply then writes
            // its value, as lowercase hex without a prefix, into the matching section's
            // DefaultValue, and the device list view is refreshed last.
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            foreach (Device dev in bus.Devices.Values)
            {
                dev.Eds = dev.EdsBackup;
            }
            foreach (SDO item in _ack.Content)
            {
                string _v = EDS.GetValueFromArray(item.DataType, item.Value).ToString("x");
                // An SDO for a node that is not in the bus makes the dictionary indexer throw
                // KeyNotFoundException.
                Device dev = bus.Devices[item.NodeId];
                string _s;
                // Sub-index 0 maps to the plain "[xxxx]" section unless the section's DataType is
                // 8 or 9, in which case it maps to "[xxxxsub0]". Other sub-indices always use the
                // sub form: index 0x1800 sub-index 2 gives "[1800sub2]".
                if (item.SubIndex == 0)
                {
                    ushort dType = Convert.ToUInt16(EDS.AnyToDecimal(dev.Eds.GetKeyValue("[" + item.Index.ToString("x4") + "]", "DataType")));
                    if (dType != 8 && dType != 9)
                    {
                        _s = "[" + item.Index.ToString("x4") + "]";
                    }
                    else
                    {
                        _s = "[" + item.Index.ToString("x4") + "sub" + item.SubIndex.ToString("x1") + "]";
                    }
                }
                else
                {
                    _s = "[" + item.Index.ToString("x4") + "sub" + item.SubIndex.ToString("x") + "]";
                }
                dev.Eds.SetKeyValue(_s, "DefaultValue", _v);
            }
            COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_DeviceList2();
        }
        /// <summary>
        /// 显示内存读取信息
        /// </summary>
        /// <param name="_ack"></param>
        private void ShowUploadInfo(FileContent_Ack _ack)
        {
            // Clears all devices and re-adds them from devInfos, then applies each SDO. Master
            // entries 0x7002, 0x7001 and 0x1006 are decoded back into the heartbeat time, the node
            // guard time with its life time factor, and the sync time. Any other entry becomes a
            // "0x"-prefixed hex DefaultValue.
            CanBus bus = COBoxMainInstance.DeviceListFormInstance.CanBus;
            bus.ClearDevices();
            foreach (var deviceInfo in _ack.devInfos)
            { 
                 bus.AddDevice(deviceInfo.Dii, deviceInfo.NodeId, deviceInfo.IsMaster, deviceInfo.DeviceName);
            }
            foreach (SDO item in _ack.Content)
            {
                // The master entries repeat once per slave, and each overwrites the same SysInfo
                // fields, so the last one read wins.
                if (item.NodeId == bus.MasterNodeId && item.Index == 0x7002)
                {
                    // Bytes 2 and 3 hold the time, low byte first: [node, 0, 0xE8, 0x03] gives
                    // 0xE8 + 0x03 × 256 = 1000.
                    bus.SysInfo.HeartbeatTime = (ushort)(item.Value[0 + 2] + (item.Value[0 + 3] << 8));
                }
                else if (item.NodeId == bus.MasterNodeId && item.Index == 0x7001)
                {
                    bus.SysInfo.NodeGuardTime = (ushort)(item.Value[0 + 2] + (item.Value[0 + 3] << 8));
                    // Byte 1 holds the life time factor; byte 0, the slave node ID, is not read
                    // here.
                    bus.SysInfo.LifeTimeFactor = item.Value[0 + 1];
                }
                else if (item.NodeId == bus.MasterNodeId && item.Index == 0x1006)
                {
                    bus.SysInfo.SyncTime = item.Value[0] + ((uint)item.Value[1] << 8) + ((uint)item.Value[2] << 16) + ((uint)item.Value[3] << 24);
                }
                else
                {
                    string _v = "0x" + EDS.GetValueFromArray(item.DataType, item.Value).ToString("x");
                    Device dev = bus.Devices[item.NodeId];
                    // An entry is applied only when its recorded device type code matches the type
                    // of the device now at that node. A mismatch aborts the load with an
                    // exception, leaving the bus with the devices re-added and only the entries
                    // applied so far.
                    if (dev.Eds.GetDeviceTypeCode() == item.DeviceTypeCode)
                    {
                        string _s;
                        if (item.SubIndex == 0)
                        {
                            // Here the decision uses the section's ObjectType: 8 or 9 sends
                            // sub-index 0 to "[xxxxsub0]", and any other value sends it to
                            // "[xxxx]".
                            ushort temp_objectType = Convert.ToUInt16(EDS.AnyToDecimal(dev.Eds.GetKeyValue("[" + item.Index.ToString("x4") + "]", "ObjectType")));
                            if (temp_objectType != 8 && temp_objectType != 9)
                            {
                                _s = "[" + item.Index.ToString("x4") + "]";
                            }
                            else
                            {
                                _s = "[" + item.Index.ToString("x4") + "sub" + item.SubIndex.ToString("x1") + "]";
                            }
                        }
                        else
                        {
                            _s = "[" + item.Index.ToString("x4") + "sub" + item.SubIndex.ToString("x") + "]";
                        }
                        dev.Eds.SetKeyValue(_s, "DefaultValue", _v);
                    }
                    else
                    {
                        throw new Exception(
                            MultiLanguage.Language.GetString(
                                "配置信息内容发生冲突（同站点不同设备类型）。此处可以断言COBox内配置信息非法。请写入新的配置信息以覆盖非法信息。",
                                "COBox config info was broken.Please write new config."));
                    }
                }
            }
            // ReloadCobIdPdoMapInfo runs only after every value has been applied, so it works on
            // the complete uploaded configuration.
            bus.ReloadCobIdPdoMapInfo();
        }
    }
}
