/*
 * Keeps an in-memory table of data-monitor commands, each a CommandPair keyed by a counter-issued
 * ID string, and mirrors it into two grids: one for a single device's commands and one for all
 * commands. AddCmdPair adds commands typed in by the user, and AddCmdList loads them from an XML
 * configuration, also adding device nodes to a tree. GetCmdList writes the table back to that XML
 * with one element per access right. Delete, rename and refresh methods keep IdCmdPairMap and
 * IdKeyList in step and redraw whichever grid is visible. Start offsets are kept in the text base
 * shown for the object and converted to and from decimal around each CBusInfoFile call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using XNetClient;
using IPBox;

namespace ABox
{
    /// <summary>
    /// Which grid gets changed is decided each time by showDgv_Device.Visible, so callers must set
    /// grid visibility before they add, delete or refresh.
    /// </summary>
    public class CDataMonitor
    {
        /// <summary>
        /// Next ID to hand out. It only ever increases: deletes and Release leave it alone, so an
        /// ID is not reused within one instance.
        /// </summary>
        private int IDCnt = 0;      //实现指令ID的递增
        /// <summary>
        /// Keyed by the decimal text of the ID. Every key here also appears in IdKeyList, and the
        /// add and delete methods change both together.
        /// </summary>
        public Dictionary<string, CommandPair> IdCmdPairMap = new Dictionary<string, CommandPair>();    //每条指令以及监控到得数据
        /// <summary>
        /// Keeps the IDs in the order they were added. The delete and rename loops index through
        /// this list, not the dictionary.
        /// </summary>
        public List<string> IdKeyList = new List<string>();        //IdCmdPairMap关键词链表
        /// <summary>
        /// Set only by DeviceCmdShow and ConfigDeviceCmd. RefreshDgvShow uses it to redraw the same
        /// device's commands after a change.
        /// </summary>
        private string ShowingDeviceName;   //当前显示的设备名称
        /// <summary>
        /// Its Tag is expected to hold the DeviceNodeTag of the device now shown. AddCmdPair
        /// compares that tag to decide whether a new command belongs in this grid.
        /// </summary>
        private DataGridView showDgv_Device;   //显示每个设备指令的DataGridView
        /// <summary>
        /// Filled only while showDgv_Device is hidden, or when ALLCmdShow runs with this grid
        /// visible.
        /// </summary>
        private DataGridView showDgv_All;      //显示所有指令的DataGridView

        /// <summary>
        /// 构造函数
        /// </summary>
        public CDataMonitor(DataGridView _showDgv_Device, DataGridView _showDgv_All)
        {
            // Both grids are dereferenced without null checks in the add, show and delete methods,
            // so neither argument may be null.
            showDgv_Device = _showDgv_Device;
            showDgv_All = _showDgv_All;
        }

        /// <summary>
        /// 增加一条指令信息//返回当前指令总数
        /// </summary>
        /// <param name="_deviceInfo"></param>
        /// <param name="_cmdName"></param>
        /// <param name="_dataFormat"></param>
        /// <param name="_dataObj"></param>
        /// <param name="_startOffset"></param>
        /// <param name="_objNum"></param>
        /// <param name="_aBoxObj"></param>
        /// <param name="_aBoxStartOffset"></param>
        /// <param name="_hdaTime"></param>
        /// <param name="_showRowIndex"></param>
        /// <returns></returns>
        public int AddCmdPair(DeviceNodeTag _deviceInfo, string _cmdName, string _dataFormat, string _dataObj, string _startOffset, string _objNum, 
            string _aBoxObj, string _aBoxStartOffset, string _hdaTime, int _showRowIndex)
        {
            //处理指令数据格式
            CommandPair cmdP = new CommandPair();
            // Text form of the access rights, used only inside ShowInfo. The CmdPowers list is
            // what export and import work from.
            string cmdPowerStr = "";
            CBusInfoFile thisBf = new CBusInfoFile(_deviceInfo.showProtocol);
            // The protocol file decides from the data format and object whether the command may
            // only be read. Otherwise it gets both rights, and GetCmdList will later write it out
            // as two command elements.
            if (thisBf.IfReadOnly(_dataFormat, _dataObj))
            {
                cmdP.CmdPowers.Add("Read");
                cmdPowerStr += "Read ";
            }
            else
            {
                // The text lists Read before Write, but the list stores Write first. So GetCmdList
                // emits the Write element before the Read one for this command.
                cmdPowerStr += "Read ";
                cmdPowerStr += "Write ";
                cmdP.CmdPowers.Add("Write");
                cmdP.CmdPowers.Add("Read");
            }

            cmdP.DeviceName = _deviceInfo.deviceName;
            cmdP.CmdName = _cmdName;
            cmdP.Interface = _deviceInfo.interfaceName;
            cmdP.DeviceAddr = _deviceInfo.deviceAddr;
            cmdP.ShowProtocol = _deviceInfo.showProtocol;
            cmdP.DataFormat = _dataFormat;
            cmdP.DataObj = _dataObj;
            cmdP.StartOffset = _startOffset;
            cmdP.ObjNum = _objNum;
            cmdP.ABoxObj = _aBoxObj;
            cmdP.ABoxStartOffset = _aBoxStartOffset;
            cmdP.HdaTime = _hdaTime;
            // The link flag is kept with an "SD" prefix. GetCmdList and AddTreeViewDevice strip
            // the first two characters to get the bare offset back.
            cmdP.LinkFlag = "SD" + _deviceInfo.linkFlag;
            cmdP.DevLinkFlagEnable = _deviceInfo.LinkFlagEnable;
            cmdP.DevLinkFlagDataFormat = _deviceInfo.LinkFlagFormat;
            cmdP.DevLinkFlagObjName = _deviceInfo.linklFlagObject;
            cmdP.DevLinkFlagOffset = _deviceInfo.LinkFlagNo;

            cmdP.DevCardInfoEnable = _deviceInfo.CardInfoEnable;
            cmdP.DevCardInfoDataFormat = _deviceInfo.CardInfoFormat;
            cmdP.DevCardInfoObjName = _deviceInfo.CardInfoObject;
            cmdP.DevCardInfoOffset = _deviceInfo.CardInfoNo;

            // The new command takes the current counter value, so the first command is "0". The
            // counter then moves on to the next free ID.
            cmdP.IDNo = IDCnt.ToString();
            IDCnt++;

            //指令信息文本
            cmdP.ShowInfo = "设备名称：" + cmdP.DeviceName + "\n设备协议：" + cmdP.ShowProtocol + "\n设备地址：" + cmdP.DeviceAddr + "\n连接标志：" + cmdP.LinkFlag + 
                "\n\n指令名称：" + cmdP.CmdName + "\n指令权限：" + cmdPowerStr + "\n数据规格：" + cmdP.DataFormat + "\n设备对象：" + cmdP.DataObj + cmdP.StartOffset +
                "\n数量：" + cmdP.ObjNum + "\nABox对象：" + cmdP.ABoxObj + cmdP.ABoxStartOffset + "\n";
            // The command is stored in both collections before any grid work. So an early return
            // below still leaves it in memory, just not shown.
            IdCmdPairMap[cmdP.IDNo] = cmdP;
            IdKeyList.Add(cmdP.IDNo);

            // When the device grid is visible, the all-commands grid is not touched here. It is
            // only rebuilt later by ALLCmdShow.
            if (showDgv_Device.Visible)   //显示单设备指令//避免重复判断，不将单设备显示写到函数里
            {
                //*******显示单设备DataGridView*******//
                if (showDgv_Device.Tag == null) return IDCnt;
                // A command for a different device than the one shown (interface, address or name
                // differ) is stored but gets no row until that device is shown.
                if ((showDgv_Device.Tag as DeviceNodeTag).interfaceName != _deviceInfo.interfaceName || 
                    (showDgv_Device.Tag as DeviceNodeTag).deviceAddr != _deviceInfo.deviceAddr ||
                    (showDgv_Device.Tag as DeviceNodeTag).deviceName != _deviceInfo.deviceName) 
                   return IDCnt;

                //添加的行数
                int addRow = 0;
                // -1 appends at the end. Any other value inserts an empty row at that index and
                // fills it, so the index must lie between 0 and the current row count.
                if (_showRowIndex != -1)
                {
                    DataGridViewRow tempRow = new DataGridViewRow();
                    showDgv_Device.Rows.Insert(_showRowIndex, tempRow);
                    addRow = _showRowIndex;
                }
                else addRow = showDgv_Device.Rows.Add();

                //添加指令
                showDgv_Device.Rows[addRow].Cells[0].Value = cmdP.CmdName;
                showDgv_Device.Rows[addRow].Cells[1].Value = cmdP.ShowProtocol;
                // The start goes to decimal and back through float, which normalizes its text. For
                // example, with a base "16" object, "0A" becomes "10", then 10, then "a" in the
                // cell.
                float start = float.Parse(ShowOffsetToDataOffset(cmdP.StartOffset, cmdP, thisBf));
                float end =start + (float.Parse(cmdP.ObjNum) * thisBf.GetObjectNumScale(cmdP.DataObj, cmdP.DataFormat)) - 1;
                showDgv_Device.Rows[addRow].Cells[2].Value = cmdP.DataObj + DataOffsetToShowOffset(start.ToString(), cmdP, thisBf);
                showDgv_Device.Rows[addRow].Cells[3].Value = cmdP.ObjNum;
                // A DWord takes two ABox slots per object. For ABox start "100" and count "5" this
                // shows "(100-109)"; other formats show "(100-104)". Both values must parse as
                // numbers or float.Parse throws.
                if (cmdP.DataFormat == "DWord")
                    showDgv_Device.Rows[addRow].Cells[4].Value = cmdP.ABoxObj + "(" + cmdP.ABoxStartOffset + "-" + ((float.Parse(cmdP.ABoxStartOffset) + (float.Parse(cmdP.ObjNum) * 2))- 1).ToString() + ")";
                else
                    showDgv_Device.Rows[addRow].Cells[4].Value = cmdP.ABoxObj + "(" + cmdP.ABoxStartOffset + "-" + ((float.Parse(cmdP.ABoxStartOffset) + float.Parse(cmdP.ObjNum)) - 1).ToString() + ")";
                // Any HdaTime other than the exact text "0" ticks the check box, including an
                // empty string.
                showDgv_Device.Rows[addRow].Cells[5].Value = cmdP.HdaTime == "0" ? false : true;
                showDgv_Device.Rows[addRow].Cells[6].Value = cmdP.IDNo;

                showDgv_Device.ClearSelection();
                showDgv_Device.Rows[addRow].Selected = true;
                // Setting CurrentCell on the new last row makes the grid scroll it into view. Rows
                // inserted in the middle keep the current scroll position.
                if (addRow == showDgv_Device.Rows.Count - 1 && addRow != -1)   //滚动条置底
                    showDgv_Device.CurrentCell = showDgv_Device.Rows[addRow].Cells[1];
            }
            else     //显示所有指令，直接将指令添加到ALL的DataGridView中//无超限判断
            {
                //*******显示所有设备********//
                //添加的行数
                int addRow = 0;
                // Same row-index rule as the device grid. This branch runs whenever the device
                // grid is hidden, whether or not showDgv_All is visible.
                if (_showRowIndex != -1)
                {
                    DataGridViewRow tempRow = new DataGridViewRow();
                    showDgv_All.Rows.Insert(_showRowIndex, tempRow);
                    addRow = _showRowIndex;
                }
                else addRow = showDgv_All.Rows.Add();

                showDgv_All.Rows[addRow].Cells[0].Value = cmdP.DeviceName;
                showDgv_All.Rows[addRow].Cells[1].Value = cmdP.LinkFlag;
                showDgv_All.Rows[addRow].Cells[2].Value = cmdP.CmdName;
                float start = float.Parse(ShowOffsetToDataOffset(cmdP.StartOffset, cmdP, thisBf));
                float end = start + (float.Parse(cmdP.ObjNum) * thisBf.GetObjectNumScale(cmdP.DataObj, cmdP.DataFormat)) - 1;
                // Unlike the device grid, the object count is folded into the object cell, e.g.
                // "a(5)". The ABox range below also has no parentheses.
                showDgv_All.Rows[addRow].Cells[3].Value = cmdP.DataObj + DataOffsetToShowOffset(start.ToString(), cmdP, thisBf) + "(" + cmdP.ObjNum + ")";
                if (cmdP.DataFormat == "DWord")
                    showDgv_All.Rows[addRow].Cells[4].Value = cmdP.ABoxObj + cmdP.ABoxStartOffset + "-" + ((float.Parse(cmdP.ABoxStartOffset) + (float.Parse(cmdP.ObjNum) * 2))- 1).ToString();
                else
                    showDgv_All.Rows[addRow].Cells[4].Value = cmdP.ABoxObj + cmdP.ABoxStartOffset + "-" + ((float.Parse(cmdP.ABoxStartOffset) + float.Parse(cmdP.ObjNum)) - 1).ToString();
                showDgv_All.Rows[addRow].Cells[5].Value = cmdP.HdaTime == "0" ? false : true;
                showDgv_All.Rows[addRow].Cells[6].Value = cmdP.IDNo;

                showDgv_All.ClearSelection();
                showDgv_All.Rows[addRow].Selected = true;
                if (addRow == showDgv_All.Rows.Count - 1 && addRow != -1)   //滚动条置底
                    showDgv_All.CurrentCell = showDgv_All.Rows[addRow].Cells[1];
            }
            // IDCnt has already been incremented, so this is the new command's ID plus one. It
            // also equals the number of IDs issued so far by this instance.
            return IDCnt;   //返回新加的ID//放在各种情况外，隔离表格显示
        }

        /// <summary>
        /// 增加指令链表/用于配置文件导入
        /// </summary>
        /// <param name="_cmdList"></param>
        /// <param name="_tv"></param>
        /// <param name="_cms"></param>
        public void AddCmdList(XmlElement _cmdList, TreeView _tv, ContextMenuStrip _cms)
        {
            // Every child of the list is cast to XmlElement, so a comment or text node among the
            // commands would make the cast throw.
            foreach (XmlNode thisCmd in _cmdList)
            {
                XmlElement thisCmdEle = (XmlElement)thisCmd;

                CommandPair cmdP = new CommandPair();
                //使用xml文档初始化
                string[] deviceSCmdName = thisCmdEle["CmdName"].InnerText.Split(new char[] { '_' });
                cmdP.DeviceName = deviceSCmdName[0];
                cmdP.CmdName = deviceSCmdName[1];
                // Each XML element carries one access right. Elements for the same command are
                // merged again further down.
                cmdP.CmdPowers.Add(thisCmdEle["CmdType"].InnerText);
                // Serial ports store only the station as the address. Ethernet builds
                // "ip,port,station", which GetCmdList splits on commas when writing back out.
                switch (thisCmdEle["SerialNo"].InnerText)
                {
                    case "ttyS0":
                        cmdP.DeviceAddr = thisCmdEle["DeviceStation"].InnerText;
                        break;
                    case "ttyS1":
                        cmdP.DeviceAddr = thisCmdEle["DeviceStation"].InnerText;
                        break;
                    case "Ethernet":
                        // A missing child makes the XmlElement indexer return null, so InnerText
                        // throws. When DeviceStation is missing the station defaults to "0", but a
                        // missing Net_Ip or Net_Port still throws from the catch.
                        try  //为兼容配置文件，加入异常处理机制
                        {
                            cmdP.DeviceAddr = thisCmdEle["Net_Ip"].InnerText + "," + thisCmdEle["Net_Port"].InnerText + "," + thisCmdEle["DeviceStation"].InnerText;
                        }
                        catch
                        {
                            cmdP.DeviceAddr = thisCmdEle["Net_Ip"].InnerText + "," + thisCmdEle["Net_Port"].InnerText + ",0";
                        }
                        break;
                    default:
                        // Unknown interface names stop the whole import at this element. Commands
                        // already read from earlier elements stay in memory.
                        throw new Exception("Error InterFace.");
                }
                // The XML stores port names as ttyS0/ttyS1, while the in-memory interface uses
                // COM0/COM1, which AddTreeViewDevice and GetCmdList expect.
                cmdP.Interface = ttySxToCOM(thisCmdEle["SerialNo"].InnerText);
                cmdP.ShowProtocol = thisCmdEle["ProtocolName"].InnerText;
                cmdP.DataFormat = thisCmdEle["DataFormat"].InnerText;
                CBusInfoFile thisBf = new CBusInfoFile(cmdP.ShowProtocol);
                // The stored object name is first mapped to the protocol's object code. Then
                // "obj,offset,num" goes through the protocol file's real-to-view conversion and
                // comes back as three comma-separated fields.
                string[] showDataInfo = thisBf.RealCmdToViewCmd(DataObjToShowObj(thisCmdEle["Protocol"].InnerText, thisCmdEle["ObjName"].InnerText) +
                    "," + thisCmdEle["DeviceOffset"].InnerText + "," + thisCmdEle["Num"].InnerText).Split(new char[] { ',' });
                cmdP.DataObj = showDataInfo[0];
                // The offset from the file is decimal and is turned into the base shown for this
                // object. For example, "13.1" with base "16" is kept as "d.1".
                cmdP.StartOffset = DataOffsetToShowOffset(showDataInfo[1], cmdP.DataObj, cmdP.DataFormat, thisBf);
                cmdP.ObjNum = showDataInfo[2];
                cmdP.ABoxObj = thisCmdEle["ABoxObj"].InnerText;
                cmdP.ABoxStartOffset = thisCmdEle["ABoxOffset"].InnerText;
                cmdP.HdaTime = thisCmdEle["HDATime"].InnerText;
                // Same "SD" prefix rule as AddCmdPair, so the duplicate check below compares like
                // with like.
                cmdP.LinkFlag = "SD" + thisCmdEle["LinkFlagSDOffset"].InnerText;

                //指令ID+指令信息//Cmd和IdKeyList同步,放在同一判断中
                string belongID = BelongToCmdPair(cmdP);
                if (belongID == null)
                {
                    string cmdPowerStr = "";
                    foreach (string cmdPower in cmdP.CmdPowers)
                    {
                        cmdPowerStr += cmdPower + " ";
                    }
                    cmdP.ShowInfo = "设备名称：" + cmdP.DeviceName + "\n设备协议：" + cmdP.ShowProtocol + "\n设备地址：" + cmdP.DeviceAddr + "\n连接标志：" + cmdP.LinkFlag +
                        "\n\n指令名称：" + cmdP.CmdName + "\n指令权限：" + cmdPowerStr + "\n数据规格：" + cmdP.DataFormat + "\n设备对象：" + cmdP.DataObj + cmdP.StartOffset +
                        "\n数量：" + cmdP.ObjNum + "\nABox对象：" + cmdP.ABoxObj + cmdP.ABoxStartOffset + "\n";
                    cmdP.IDNo = IDCnt.ToString();
                    IDCnt++;
                    // The key is brand new from the counter, so this Remove finds nothing unless
                    // the dictionary already holds that key.
                    IdCmdPairMap.Remove(cmdP.IDNo);
                    IdCmdPairMap[cmdP.IDNo] = cmdP;
                    IdKeyList.Add(cmdP.IDNo);
                    // Only newly created commands add a tree node, and AddTreeViewDevice itself
                    // skips devices already present under the interface.
                    AddTreeViewDevice(IdCmdPairMap[cmdP.IDNo], _tv, _cms);
                }
                else       //追加指令权限
                {
                    // The same right can be added twice if the file repeats an element, and export
                    // would then write it twice.
                    IdCmdPairMap[belongID].CmdPowers.Add(thisCmdEle["CmdType"].InnerText);
                    string cmdPowerStr = "";
                    foreach (string cmdPower in IdCmdPairMap[belongID].CmdPowers)
                    {
                        cmdPowerStr += cmdPower + " ";
                    }
                    // The text is rebuilt from the incoming element's fields, which equal the
                    // stored ones since the duplicate check compared them all.
                    IdCmdPairMap[belongID].ShowInfo = "设备名称：" + cmdP.DeviceName + "\n设备协议：" + cmdP.ShowProtocol + "\n设备地址：" + cmdP.DeviceAddr + "\n连接标志：" + cmdP.LinkFlag +
                        "\n\n指令名称：" + cmdP.CmdName + "\n指令权限：" + cmdPowerStr + "\n数据规格：" + cmdP.DataFormat + "\n设备对象：" + cmdP.DataObj + cmdP.StartOffset +
                        "\n数量：" + cmdP.ObjNum + "\nABox对象：" + cmdP.ABoxObj + cmdP.ABoxStartOffset + "\n";
                }
            }
        }

        /// <summary>
        /// 获取指令链表/用于配置文件导出
        /// </summary>
        /// <param name="_xmlConfig"></param>
        public void GetCmdList(ref XmlDocument _xmlConfig)
        {
            // The CommandList node must already exist at this path, otherwise the cast yields null
            // and RemoveAll throws.
            XmlElement cmdList = (XmlElement)_xmlConfig.SelectSingleNode(@"Config/ABoxInfo/DataMonitor/CommandList");
            // RemoveAll drops all old children and attributes, so the list is rebuilt from memory
            // alone.
            cmdList.RemoveAll();
            // Counts written elements across all commands. It names them Command1, Command2 and so
            // on, and ends up as CommandNum.
            int realCmdCnt = 0;
            foreach (CommandPair cmd in IdCmdPairMap.Values)
            {
                // A command with two rights produces two elements that differ only in CmdType.
                // AddCmdList merges them back on import.
                foreach (string powerStr in cmd.CmdPowers)
                {
                    realCmdCnt++;
                    XmlElement tempEle = _xmlConfig.CreateElement("Command" + realCmdCnt.ToString());
                    XmlElement cmdTypeEle = _xmlConfig.CreateElement("CmdType");
                    XmlElement cmdNameEle = _xmlConfig.CreateElement("CmdName");
                    XmlElement protocalEle = _xmlConfig.CreateElement("Protocol");
                    XmlElement showProtocolEle = _xmlConfig.CreateElement("ProtocolName");
                    XmlElement devStationEle = _xmlConfig.CreateElement("DeviceStation");
                    XmlElement devIpEle = _xmlConfig.CreateElement("Net_Ip");
                    XmlElement devPortEle = _xmlConfig.CreateElement("Net_Port");
                    XmlElement objEle = _xmlConfig.CreateElement("ObjName");
                    XmlElement dataFormatEle = _xmlConfig.CreateElement("DataFormat");
                    XmlElement startOffsetEle = _xmlConfig.CreateElement("DeviceOffset");
                    XmlElement objNumEle = _xmlConfig.CreateElement("Num");
                    XmlElement aBoxObjEle = _xmlConfig.CreateElement("ABoxObj");
                    XmlElement aBoxOffsetEle = _xmlConfig.CreateElement("ABoxOffset");
                    XmlElement interfaceEle = _xmlConfig.CreateElement("SerialNo");
                    XmlElement hdaTimeEle = _xmlConfig.CreateElement("HDATime");
                    XmlElement linkFlagOffsetEle = _xmlConfig.CreateElement("LinkFlagSDOffset");

                    cmdTypeEle.InnerText = powerStr;
                    cmdNameEle.InnerText = cmd.DeviceName + "_" + cmd.CmdName;
                    // Serial commands still get empty Net_Ip and Net_Port elements. An interface
                    // outside these three cases leaves SerialNo and DeviceStation empty.
                    switch (cmd.Interface)
                    {
                        case "COM0":
                            interfaceEle.InnerText = "ttyS0";
                            devStationEle.InnerText = cmd.DeviceAddr;
                            break;
                        case "COM1":
                            interfaceEle.InnerText = "ttyS1";
                            devStationEle.InnerText = cmd.DeviceAddr;
                            break;
                        case "Ethernet":
                            interfaceEle.InnerText = cmd.Interface;
                            // The Ethernet address must hold at least three comma-separated parts,
                            // as AddCmdList builds it, or the indexes below throw.
                            string[] netInfos = Regex.Split(cmd.DeviceAddr, ",", RegexOptions.IgnoreCase);
                            devIpEle.InnerText = netInfos[0];
                            devPortEle.InnerText = netInfos[1];
                            devStationEle.InnerText = netInfos[2];
                            break;
                    }
                    CBusInfoFile thisBf = new CBusInfoFile(cmd.ShowProtocol);
                    // The shown start offset is first turned into decimal, then the view form
                    // "obj,offset,num" goes through the protocol file's view-to-real conversion.
                    // The result's three fields fill ObjName, DeviceOffset and Num.
                    string[] dataInfo = thisBf.ViewCmdToRealCmd(cmd.DataObj + "," + ShowOffsetToDataOffset(cmd.StartOffset, cmd, thisBf) + "," + cmd.ObjNum).Split(new char[] { ',' });
                    protocalEle.InnerText = thisBf.RealProtocol;
                    showProtocolEle.InnerText = cmd.ShowProtocol;
                    // Maps a Modbus code such as "_0x" back to the stored name "Coil". Other
                    // protocols pass the object through unchanged.
                    objEle.InnerText = ShowObjToDataObj(thisBf.RealProtocol, dataInfo[0]); 
                    startOffsetEle.InnerText = dataInfo[1];
                    objNumEle.InnerText = dataInfo[2];
                    dataFormatEle.InnerText = cmd.DataFormat;
                    aBoxObjEle.InnerText = cmd.ABoxObj;
                    aBoxOffsetEle.InnerText = cmd.ABoxStartOffset;
                    hdaTimeEle.InnerText = cmd.HdaTime;
                    // Removes the "SD" prefix added on the way in, so the file stores only the
                    // offset.
                    linkFlagOffsetEle.InnerText = cmd.LinkFlag.Substring(2);

                    //整合指令
                    tempEle.AppendChild(cmdTypeEle);
                    tempEle.AppendChild(cmdNameEle);
                    tempEle.AppendChild(protocalEle);
                    tempEle.AppendChild(showProtocolEle);
                    tempEle.AppendChild(devStationEle);
                    tempEle.AppendChild(devIpEle);
                    tempEle.AppendChild(devPortEle);
                    tempEle.AppendChild(objEle);
                    tempEle.AppendChild(dataFormatEle);
                    tempEle.AppendChild(startOffsetEle);
                    tempEle.AppendChild(objNumEle);
                    tempEle.AppendChild(aBoxObjEle);
                    tempEle.AppendChild(aBoxOffsetEle);
                    tempEle.AppendChild(interfaceEle);
                    tempEle.AppendChild(hdaTimeEle);
                    tempEle.AppendChild(linkFlagOffsetEle);
                    cmdList.AppendChild(tempEle);
                }//end foreach
            }//end foreach
            //参数修改//放在循环外
            ((XmlElement)_xmlConfig.SelectSingleNode(@"Config/ABoxInfo/DataMonitor/CommandNum")).InnerText = realCmdCnt.ToString();
        }


        //**********从内存中删掉指定的指令************//
        public void DeleteCmd(string _cmdID, int _showRowIndex)
        {
            // The row index must refer to the grid that DelectVisibledDgvRowAt will pick, the
            // device grid when it is visible. Otherwise the wrong row or an out-of-range index is
            // hit.
            IdCmdPairMap.Remove(_cmdID);
            IdKeyList.Remove(_cmdID);

            //**________**//
            DelectVisibledDgvRowAt(_showRowIndex);
            //**^^^^^^^^**//
        }

        //**********从内存中删掉整个设备指令************//
        public void DeleteDeviceCmd(string _deviceName)
        {
            //不能直接在list中删除，报索引超限,采用倒序方式删除，不影响前面指令索引值
            for (int i = IdKeyList.Count - 1; i >= 0; i--)
            {
                // Walking from the end means removing entry i leaves entries 0..i-1 where they
                // were, so the loop never skips or overruns.
                if (IdCmdPairMap[IdKeyList[i]].DeviceName == _deviceName)
                {
                    IdCmdPairMap.Remove(IdKeyList[i]);
                    // IDs are unique, so removing by value removes exactly the entry at i.
                    IdKeyList.Remove(IdKeyList[i]);
                }
            }

            //**________**//刷新屏幕//修改指令信息，刷新表格
            RefreshDgvShow();
            //**^^^^^^^^**//
        }

        /// <summary>
        /// 清除所有指令信息
        /// </summary>
        public void Release()
        {
            // The counter is not reset, so IDs issued after a clear carry on from the old ones.
            IdCmdPairMap.Clear();
            IdKeyList.Clear();
        }

        /// <summary>
        /// 修改设备指令信息，刷新表格
        /// </summary>
        /// <param name="_oldDeviceName"></param>
        /// <param name="_deviceInfo"></param>
        public void ConfigDeviceCmd(string _oldDeviceName, DeviceNodeTag _deviceInfo)
        {
            // Every command whose device name matches is updated. The interface and protocol are
            // kept, and only name, address and link flag take the new values.
            for (int i = IdKeyList.Count - 1; i >= 0; i--)
            {
                if (IdCmdPairMap[IdKeyList[i]].DeviceName == _oldDeviceName)
                {
                    // The new link flag gets the same "SD" prefix used everywhere else in memory.
                    IdCmdPairMap[IdKeyList[i]].DeviceName = _deviceInfo.deviceName;
                    IdCmdPairMap[IdKeyList[i]].DeviceAddr = _deviceInfo.deviceAddr;
                    IdCmdPairMap[IdKeyList[i]].LinkFlag = "SD" + _deviceInfo.linkFlag;
                    string cmdPowerStr = "";
                    foreach (string cmdPower in IdCmdPairMap[IdKeyList[i]].CmdPowers)
                    {
                        cmdPowerStr += cmdPower + " ";
                    }
                    IdCmdPairMap[IdKeyList[i]].ShowInfo = "设备名称：" + IdCmdPairMap[IdKeyList[i]].DeviceName + "\n设备协议：" + IdCmdPairMap[IdKeyList[i]].ShowProtocol + "\n设备地址：" +
                        IdCmdPairMap[IdKeyList[i]].DeviceAddr + "\n连接标志：" + IdCmdPairMap[IdKeyList[i]].LinkFlag +
                                "\n\n指令名称：" + IdCmdPairMap[IdKeyList[i]].CmdName + "\n指令权限：" + cmdPowerStr + "\n数据规格：" + IdCmdPairMap[IdKeyList[i]].DataFormat + "\n设备对象：" + IdCmdPairMap[IdKeyList[i]].DataObj + IdCmdPairMap[IdKeyList[i]].StartOffset +
                                "\n数量：" + IdCmdPairMap[IdKeyList[i]].ObjNum + "\nABox对象：" + IdCmdPairMap[IdKeyList[i]].ABoxObj + IdCmdPairMap[IdKeyList[i]].ABoxStartOffset + "\n";
                }
            }
            // Without this, the refresh would look for the old name and the device grid would come
            // up empty.
            if (ShowingDeviceName == _oldDeviceName)
                ShowingDeviceName = _deviceInfo.deviceName;
            //**________**//
            RefreshDgvShow();
            //**^^^^^^^^**//
        }

        /// <summary>
        /// 刷新表格数据
        /// </summary>
        public void RefreshDgvShow()
        {
            // Each show method returns at once if its grid is hidden, so only the visible grid is
            // rebuilt.
            DeviceCmdShow(ShowingDeviceName);
            ALLCmdShow();
        }

        //*********显示单个设备的指令**********//
        public void DeviceCmdShow(string _deviceName)
        {
            // When hidden, the method returns before ShowingDeviceName is updated, so the
            // remembered device stays as it was.
            if (!showDgv_Device.Visible)
                return;

            // The grid is rebuilt from scratch, so row order follows the dictionary's enumeration,
            // not any earlier insert positions.
            ShowingDeviceName = _deviceName;
            showDgv_Device.Rows.Clear();
            CBusInfoFile tempBf = null;
            string thisProtocal = "";
            foreach (CommandPair cmd in IdCmdPairMap.Values)
            {
                if (cmd.DeviceName == _deviceName)
                {
                    // The protocol file is reloaded only when the protocol differs from the
                    // previous matching command's. Consecutive commands on one protocol share one
                    // instance.
                    if (thisProtocal != cmd.ShowProtocol)
                        tempBf = new CBusInfoFile(cmd.ShowProtocol);
                    thisProtocal = cmd.ShowProtocol;
                    int addRow = showDgv_Device.Rows.Add();
                    showDgv_Device.Rows[addRow].Cells[0].Value = cmd.CmdName;
                    showDgv_Device.Rows[addRow].Cells[1].Value = cmd.ShowProtocol;
                    float start = float.Parse(ShowOffsetToDataOffset(cmd.StartOffset, cmd, tempBf));
                    float end = start + (float.Parse(cmd.ObjNum) * tempBf.GetObjectNumScale(cmd.DataObj, cmd.DataFormat)) - 1;
                    showDgv_Device.Rows[addRow].Cells[2].Value = cmd.DataObj + DataOffsetToShowOffset(start.ToString(), cmd, tempBf);
                    showDgv_Device.Rows[addRow].Cells[3].Value = cmd.ObjNum;
                    if (cmd.DataFormat == "DWord")
                        showDgv_Device.Rows[addRow].Cells[4].Value = cmd.ABoxObj + "(" + cmd.ABoxStartOffset + "-" + ((float.Parse(cmd.ABoxStartOffset) + (float.Parse(cmd.ObjNum) * 2))- 1).ToString() + ")";
                    else
                        showDgv_Device.Rows[addRow].Cells[4].Value = cmd.ABoxObj + "(" + cmd.ABoxStartOffset + "-" + ((float.Parse(cmd.ABoxStartOffset) + float.Parse(cmd.ObjNum)) - 1).ToString() + ")";
                    showDgv_Device.Rows[addRow].Cells[5].Value = cmd.HdaTime == "0" ? false : true;
                    showDgv_Device.Rows[addRow].Cells[6].Value = cmd.IDNo;
                }
            }
        }

        //*********显示所有设备的指令**********//
        public void ALLCmdShow()
        {
            // Returns without clearing when hidden, so stale rows can remain until it is next
            // called while visible.
            if (!showDgv_All.Visible)
                return;

            showDgv_All.Rows.Clear();
            foreach (CommandPair cmd in IdCmdPairMap.Values)
            {
                // A protocol file is loaded for every command, since commands here can come from
                // any device and protocol.
                CBusInfoFile tempBf = new CBusInfoFile(cmd.ShowProtocol);
                int addRow = showDgv_All.Rows.Add();
                showDgv_All.Rows[addRow].Cells[0].Value = cmd.DeviceName;
                showDgv_All.Rows[addRow].Cells[1].Value = cmd.LinkFlag;
                showDgv_All.Rows[addRow].Cells[2].Value = cmd.CmdName;
                float start = float.Parse(ShowOffsetToDataOffset(cmd.StartOffset, cmd, tempBf));
                float end = start + (float.Parse(cmd.ObjNum) * tempBf.GetObjectNumScale(cmd.DataObj, cmd.DataFormat)) - 1;
                showDgv_All.Rows[addRow].Cells[3].Value = cmd.DataObj + DataOffsetToShowOffset(start.ToString(), cmd, tempBf) + "(" + cmd.ObjNum + ")";
                if(cmd.DataFormat == "DWord")
                    showDgv_All.Rows[addRow].Cells[4].Value = cmd.ABoxObj + cmd.ABoxStartOffset + "-" + ((float.Parse(cmd.ABoxStartOffset) + (float.Parse(cmd.ObjNum) * 2)) - 1).ToString();
                else
                    showDgv_All.Rows[addRow].Cells[4].Value = cmd.ABoxObj + cmd.ABoxStartOffset + "-" + ((float.Parse(cmd.ABoxStartOffset) + float.Parse(cmd.ObjNum)) - 1).ToString();
                showDgv_All.Rows[addRow].Cells[5].Value = cmd.HdaTime == "0" ? false : true;
                showDgv_All.Rows[addRow].Cells[6].Value = cmd.IDNo;
            }
        }

        //*********在表格视图中删除指令*******//
        public void DelectVisibledDgvRowAt(int _rowIndex)
        {
            // Uses the same visibility test as AddCmdPair, so a row is removed from the grid that
            // a new command would have gone into.
            if (showDgv_Device.Visible)
            {
                showDgv_Device.Rows.RemoveAt(_rowIndex);
            }
            else
            {
                showDgv_All.Rows.RemoveAt(_rowIndex);
            }
        }

        /// <summary>
        /// 判断新导入的指令是否已经存在，否则搜集相关指令，用于追加配置
        /// </summary>
        /// <param name="_cp"></param>
        /// <returns></returns>
        private string BelongToCmdPair(CommandPair _cp)
        {
            // Returns the first stored command whose device, interface, address, protocol, object,
            // offsets, count, ABox target, HdaTime and link flag all equal the given one. Access
            // rights are ignored, and null means no match.
            foreach (CommandPair cp in IdCmdPairMap.Values)
            {
                if (cp.DeviceName == _cp.DeviceName && cp.Interface == _cp.Interface && cp.CmdName == _cp.CmdName && cp.DeviceAddr == _cp.DeviceAddr && cp.ShowProtocol == _cp.ShowProtocol
                    && cp.DataFormat == _cp.DataFormat && cp.DataObj == _cp.DataObj && cp.StartOffset == _cp.StartOffset && cp.ObjNum == _cp.ObjNum && cp.ABoxObj == _cp.ABoxObj && cp.
                    ABoxStartOffset == _cp.ABoxStartOffset && cp.HdaTime == _cp.HdaTime && cp.LinkFlag == _cp.LinkFlag)
                {
                    return cp.IDNo;
                }
            }
            return null;
        }

        /// <summary>
        /// 添加设备到设备树
        /// </summary>
        /// <param name="_tv"></param>
        private void AddTreeViewDevice(CommandPair _cp, TreeView _tv, ContextMenuStrip _cms)
        {
            //3个接口基本节点
            TreeNode tvCOM0 = null;
            TreeNode tvCOM1 = null;
            TreeNode tvEth = null;
            // The tree must have top-level nodes with these names for every interface that
            // commands use, otherwise the matching variable stays null and its Nodes loop throws.
            foreach (TreeNode tvBaseNode in _tv.Nodes)
            {
                switch (tvBaseNode.Name)
                {
                    case "Node_InterfaceCOM0":
                        tvCOM0 = tvBaseNode;
                        break;
                    case "Node_InterfaceCOM1":
                        tvCOM1 = tvBaseNode;
                        break;
                    case "Node_InterfaceEth":
                        tvEth = tvBaseNode;
                        break;
                }
            }

            // The three cases differ only in the base node used, and in that the serial cases also
            // store the protocol on the base node's Tag.
            switch (_cp.Interface)
            {
                case "COM0":
                    TreeNode devNodeCOM0 = new TreeNode(_cp.DeviceName);
                    DeviceNodeTag Tag0 = new DeviceNodeTag();
                    devNodeCOM0.Name = "Node_Device";
                    Tag0.deviceName = _cp.DeviceName;
                    Tag0.deviceAddr = _cp.DeviceAddr;
                    // Strips the "SD" prefix, so the node tag holds the same bare link flag a
                    // DeviceNodeTag built elsewhere would.
                    Tag0.linkFlag = _cp.LinkFlag.Substring(2);
                    Tag0.interfaceName = _cp.Interface;
                    Tag0.showProtocol = _cp.ShowProtocol;
                    devNodeCOM0.Tag = Tag0;
                    devNodeCOM0.ImageKey = "大设备.ico";
                    devNodeCOM0.SelectedImageKey = "大设备.ico";
                    devNodeCOM0.ContextMenuStrip = _cms;
                    bool isExistCOM0 = false;
                    foreach (TreeNode thisCOM0 in tvCOM0.Nodes)
                    {
                        // Link-flag object, format and number and the card-info fields are not set
                        // on this new tag and keep DeviceNodeTag's defaults. An existing node
                        // counts as the same device only if its own values equal those defaults
                        // too.
                        if ((thisCOM0.Tag as DeviceNodeTag).deviceName == Tag0.deviceName && (thisCOM0.Tag as DeviceNodeTag).deviceAddr == Tag0.deviceAddr &&
                            (thisCOM0.Tag as DeviceNodeTag).linkFlag == Tag0.linkFlag && (thisCOM0.Tag as DeviceNodeTag).interfaceName == Tag0.interfaceName &&
                            (thisCOM0.Tag as DeviceNodeTag).showProtocol == Tag0.showProtocol && (thisCOM0.Tag as DeviceNodeTag).linklFlagObject == Tag0.linklFlagObject &&
                            (thisCOM0.Tag as DeviceNodeTag).LinkFlagFormat == Tag0.LinkFlagFormat && (thisCOM0.Tag as DeviceNodeTag).LinkFlagNo == Tag0.LinkFlagNo &&
                            (thisCOM0.Tag as DeviceNodeTag).CardInfoObject == Tag0.CardInfoObject && (thisCOM0.Tag as DeviceNodeTag).CardInfoFormat == Tag0.CardInfoFormat &&
                            (thisCOM0.Tag as DeviceNodeTag).CardInfoNo == Tag0.CardInfoNo)
                        {
                            isExistCOM0 = true;
                            break;
                        }
                    }
                    if (!isExistCOM0)
                    {
                        tvCOM0.Nodes.Add(devNodeCOM0);
                        // Each newly added serial device overwrites the base node's Tag with its
                        // protocol.
                        tvCOM0.Tag = _cp.ShowProtocol;    //添加协议至Tag//基础节点Tag采用协议名第一个，子节点采用TAG=DeviceName//IContextProtocol方法采用
                    }
                    break;
                case "COM1":
                    TreeNode devNodeCOM1 = new TreeNode(_cp.DeviceName);
                    DeviceNodeTag Tag1 = new DeviceNodeTag();
                    devNodeCOM1.Name = "Node_Device";
                    Tag1.deviceName = _cp.DeviceName;
                    Tag1.deviceAddr = _cp.DeviceAddr;
                    Tag1.linkFlag = _cp.LinkFlag.Substring(2);
                    Tag1.interfaceName = _cp.Interface;
                    Tag1.showProtocol = _cp.ShowProtocol;
                    devNodeCOM1.Tag = Tag1;
                    devNodeCOM1.ImageKey = "大设备.ico";
                    devNodeCOM1.SelectedImageKey = "大设备.ico";
                    devNodeCOM1.ContextMenuStrip = _cms;
                    bool isExistCOM1 = false;
                    foreach (TreeNode thisCOM1 in tvCOM1.Nodes)
                    {
                        if ((thisCOM1.Tag as DeviceNodeTag).deviceName == Tag1.deviceName && (thisCOM1.Tag as DeviceNodeTag).deviceAddr == Tag1.deviceAddr &&
                            (thisCOM1.Tag as DeviceNodeTag).linkFlag == Tag1.linkFlag && (thisCOM1.Tag as DeviceNodeTag).interfaceName == Tag1.interfaceName &&
                            (thisCOM1.Tag as DeviceNodeTag).showProtocol == Tag1.showProtocol && (thisCOM1.Tag as DeviceNodeTag).linklFlagObject == Tag1.linklFlagObject &&
                            (thisCOM1.Tag as DeviceNodeTag).LinkFlagFormat == Tag1.LinkFlagFormat && (thisCOM1.Tag as DeviceNodeTag).LinkFlagNo == Tag1.LinkFlagNo &&
                            (thisCOM1.Tag as DeviceNodeTag).CardInfoObject == Tag1.CardInfoObject && (thisCOM1.Tag as DeviceNodeTag).CardInfoFormat == Tag1.CardInfoFormat &&
                            (thisCOM1.Tag as DeviceNodeTag).CardInfoNo == Tag1.CardInfoNo)
                        {
                            isExistCOM1 = true;
                            break;
                        }
                    }
                    if (!isExistCOM1)
                    {
                        tvCOM1.Nodes.Add(devNodeCOM1);
                        tvCOM1.Tag = _cp.ShowProtocol;    //添加协议至Tag//基础节点Tag采用协议名第一个，子节点采用TAG=DeviceName//IContextProtocol方法采用
                    }
                    break;
                case "Ethernet":
                    TreeNode devNodeEth = new TreeNode(_cp.DeviceName);
                    DeviceNodeTag tag2 = new DeviceNodeTag();
                    devNodeEth.Name = "Node_Device";
                    tag2.deviceName = _cp.DeviceName;
                    tag2.deviceAddr = _cp.DeviceAddr;
                    tag2.linkFlag = _cp.LinkFlag.Substring(2);
                    tag2.interfaceName = _cp.Interface;
                    tag2.showProtocol = _cp.ShowProtocol;
                    devNodeEth.Tag = tag2;
                    devNodeEth.ImageKey = "大设备.ico";
                    devNodeEth.SelectedImageKey = "大设备.ico";
                    devNodeEth.ContextMenuStrip = _cms;
                    bool isExistEth = false;
                    foreach (TreeNode thisEth in tvEth.Nodes)
                    {
                        if ((thisEth.Tag as DeviceNodeTag).deviceName == tag2.deviceName && (thisEth.Tag as DeviceNodeTag).deviceAddr == tag2.deviceAddr &&
                            (thisEth.Tag as DeviceNodeTag).linkFlag == tag2.linkFlag && (thisEth.Tag as DeviceNodeTag).interfaceName == tag2.interfaceName &&
                            (thisEth.Tag as DeviceNodeTag).showProtocol == tag2.showProtocol && (thisEth.Tag as DeviceNodeTag).linklFlagObject == tag2.linklFlagObject &&
                            (thisEth.Tag as DeviceNodeTag).LinkFlagFormat == tag2.LinkFlagFormat && (thisEth.Tag as DeviceNodeTag).LinkFlagNo == tag2.LinkFlagNo &&
                            (thisEth.Tag as DeviceNodeTag).CardInfoObject == tag2.CardInfoObject && (thisEth.Tag as DeviceNodeTag).CardInfoFormat == tag2.CardInfoFormat &&
                            (thisEth.Tag as DeviceNodeTag).CardInfoNo == tag2.CardInfoNo)
                        {
                            isExistEth = true;
                            break;
                        }
                    }
                    if (!isExistEth)
                    {
                        // The Ethernet base node's Tag is left unchanged when a device is added.
                        tvEth.Nodes.Add(devNodeEth);
                    }
                    break;
                default:
                    throw new Exception("Error InterFace.");
            }
        }

        /// <summary>
        /// ABox2协议名转换为底层协议名
        /// </summary>
        /// <param name="_commProtocol"></param>
        /// <param name="_dataObjStr"></param>
        /// <returns></returns>
        private string DataObjToShowObj(string _commProtocol, string _dataObjStr)
        {
            // Only ModbusTcp and ModbusRtu names are mapped: Coil to "_0x", InCoil to "_1x", Reg
            // to "_4x", InReg to "_3x". Any other Modbus name throws, and other protocols pass
            // through as is.
            switch (_commProtocol)
            {
                case "ModbusTcp":
                case "ModbusRtu":
                    switch (_dataObjStr)
                    {
                        case "Coil":
                            return "_0x";
                        case "InCoil":
                            return "_1x";
                        case "Reg":
                            return "_4x";
                        case "InReg":
                            return "_3x";
                        default:
                            throw new Exception("Undefine Obj.");
                    }
                default:
                    return _dataObjStr;
            }
        }

        /// <summary>
        /// 底层协议名转换为ABox2协议名
        /// </summary>
        /// <param name="_commProtocol"></param>
        /// <param name="_showObjStr"></param>
        /// <returns></returns>
        private string ShowObjToDataObj(string _commProtocol, string _showObjStr)
        {
            // Exact inverse of DataObjToShowObj, so an object survives an import and export round
            // trip unchanged.
            switch (_commProtocol)
            {
                case "ModbusTcp":
                case "ModbusRtu":
                    switch (_showObjStr)
                    {
                        case "_0x":
                            return "Coil";
                        case "_1x":
                            return "InCoil";
                        case "_4x":
                            return "Reg";
                        case "_3x":
                            return "InReg";
                        default:
                            throw new Exception("Undefine Obj.");
                    }
                default:
                    return _showObjStr;
            }
        }

        private string ttySxToCOM(string _ttySx)
        {
            // Maps file port names to the in-memory interface names. Anything else throws, as does
            // the same check in AddCmdList.
            switch (_ttySx)
            {
                case "ttyS0":
                    return "COM0";
                case "ttyS1":
                    return "COM1";
                case "Ethernet":
                    return "Ethernet";
                default:
                    throw new Exception("Error InterFace.");
            }
        }

        //底层表格指令offset转换为显示文本  例如：13.1  //传入指令信息
        //将相对数字转换为文件进制
        private string DataOffsetToShowOffset(string _startOffset_data, string _dataObj, string _dataFormat, CBusInfoFile _bf)
        {
            // The protocol file gives the base the object is shown in as text: "2", "8", "10" or
            // "16". Any other value falls back to decimal.
            string showPower = _bf.GetObjectShowPower(_dataObj, _dataFormat);
            string realOffset = _startOffset_data.Split(new char[] { '.' })[0];
            string bitOffset = "";
            if (_startOffset_data.Split(new char[] { '.' }).Length > 1)
            {
                bitOffset = _startOffset_data.Split(new char[] { '.' })[1];
            }
            // Only the part before the dot is converted; the part after the dot is kept as given.
            // For example "13.1" with base "8" gives "15.1". Non-numeric input makes
            // Convert.ToInt32 throw.
            int trueOffset = Convert.ToInt32(realOffset);
            switch (showPower)
            {
                case "2":
                    realOffset = Convert.ToString(trueOffset, 2);
                    break;
                case "8":
                    realOffset = Convert.ToString(trueOffset, 8);
                    break;
                case "10":
                    realOffset = Convert.ToString(trueOffset);
                    break;
                case "16":
                    realOffset = Convert.ToString(trueOffset, 16);
                    break;
                default:
                    realOffset = Convert.ToString(trueOffset);
                    break;
            }
            // The dot is added back only if the input had one, so "13" stays without a fractional
            // part.
            if (_startOffset_data.Split(new char[] { '.' }).Length > 1)
                return realOffset + "." + bitOffset;
            else
                return realOffset;
        }

        private string DataOffsetToShowOffset(string _startOffset_data, CommandPair _cmd, CBusInfoFile _bf)
        {
            return DataOffsetToShowOffset(_startOffset_data, _cmd.DataObj, _cmd.DataFormat, _bf);
        }

        //显示表格指令offset转换为实际数值
        //例如输出23.0，不然输出23.0的地方，必须得将字符串强制转换成23
        public string ShowOffsetToDataOffset(string _startOffset_show, string _dataObj, string _dataFormat, CBusInfoFile _bf)
        {
            // Inverse of DataOffsetToShowOffset, and public so code outside the class can turn a
            // shown offset into decimal.
            string showPower = _bf.GetObjectShowPower(_dataObj, _dataFormat);
            string realOffset = _startOffset_show.Split(new char[] { '.' })[0];
            string bitOffset = "";
            if (_startOffset_show.Split(new char[] { '.' }).Length > 1)
            {
                bitOffset = _startOffset_show.Split(new char[] { '.' })[1];
            }

            //在低层将指定进制数量转化为十进制数才是解决方法

            switch (showPower)
            {
                case "2":
                    // Parses the text in the shown base. For example "1A.3" with base "16" gives
                    // "26.3", and a digit not valid for that base throws.
                    realOffset = Convert.ToInt32(realOffset, 2).ToString();
                    break;
                case "8":
                    realOffset = Convert.ToInt32(realOffset, 8).ToString();
                    break;
                case "10":
                    realOffset = Convert.ToInt32(realOffset).ToString();
                    break;
                case "16":
                    realOffset = Convert.ToInt32(realOffset, 16).ToString();
                    break;
                default:
                    realOffset = Convert.ToInt32(realOffset).ToString();
                    break;
            }
            // The part after the dot is passed through unconverted, so only the part before it
            // changes base.
            if (_startOffset_show.Split(new char[] { '.' }).Length > 1)
                return realOffset + "." + bitOffset;
            else
                return realOffset;
        }
        /// <summary>
        /// Convenience overload that reads the object and data format from the command, used by the
        /// grid and export code.
        /// </summary>
        private string ShowOffsetToDataOffset(string _startOffset_show, CommandPair _cmd, CBusInfoFile _bf)
        {
            return ShowOffsetToDataOffset(_startOffset_show, _cmd.DataObj, _cmd.DataFormat, _bf);
        }

        //end
    }
}
