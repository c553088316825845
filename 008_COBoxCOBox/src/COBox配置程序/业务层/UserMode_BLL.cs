/*
 * Works out how much PDO room is left between a master and a slave, using each device's EDS
 * sections and the bus-wide map of COB-ID to node and section. The _MT variant counts the master's
 * TPDOs and the slave's RPDOs. The _MR variant counts the master's RPDOs and the slave's TPDOs.
 * For each side, the results are the sum of 8 minus the used bytes of every related PDO, and the
 * count of its unused mapping entries. A PDO counts as related only when isPdoReleatedToDevice
 * accepts its COB-ID for the other device.
 */
using System.Collections.Generic;
using MultiLanguage;
using COBox.COBox配置程序.数据层;
using static COBox.COBox配置程序.UI层.COBoxCfg;
using XNetClient;
using System.Net.Sockets;
using XNetClient.Net;
using System.Windows.Forms;
using 日志操作;

namespace COBox.COBox配置程序.业务层
{
    public class UserMode_BLL
    {
        public UserMode_BLL()
        {
        }

        public void BuildObjLink(Device _a, string objSectionNameA,
                                 Device _b, string objSectionNameB)
        {
        }

        /// <summary>
        /// 获取主站与从站之间的剩余字节数和剩余可用map数
        /// </summary>
        /// <param name="_devM">主站</param>
        /// <param name="_devS">从站</param>
        /// <param name="_leftbytesNumM">主站的剩余字节数</param>
        /// <param name="_canUseMapsNumM">主站的剩余可用map数</param>
        /// <param name="_leftbytesNumS">从站的剩余字节数</param>
        /// <param name="_canUseMapsNumS">从站的剩余可用map数</param>
        public void GetLeftBytesAndCanUseMapsNum_MT(Device _devM, Device _devS, ref int _leftbytesNumM, ref int _canUseMapsNumM,
                                                                                 ref int _leftbytesNumS, ref int _canUseMapsNumS)
        {
            //初始化输出参数
            _leftbytesNumM = 0;
            // The outputs are reset so the totals do not add onto whatever the caller passed in.
            _canUseMapsNumM = 0;
            _leftbytesNumS = 0;
            _canUseMapsNumS = 0;
            // The master's transmit PDOs are counted against the slave.
            List<Section> tpdoSections = _devM.Eds.GetTPDOSections();
            foreach (Section sec in tpdoSections)
            {
                List<Section> usedMaps = null;
                List<Section> leftMaps = null;
                int usedBytes = 0;
                //读第一个cobid,确认该cobid与_devS有关系
                if (isPdoReleatedToDevice(_devM, sec.Name, _devS))
                {
                    _devM.Eds.GetPDOMapsAndBytes(_devM.NodeID, sec.Name, ref usedMaps, ref leftMaps, ref usedBytes);
                    // A PDO holds 8 bytes. Two related TPDOs using 3 and 8 bytes leave 5 + 0 = 5.
                    _leftbytesNumM += 8 - usedBytes;
                    // leftMaps is filled by GetPDOMapsAndBytes and holds the mapping entries still
                    // free in this PDO.
                    _canUseMapsNumM += leftMaps.Count;
                }
                else
                {
                    continue;
                }
            }


            // The slave's receive PDOs are counted against the master.
            List<Section> rpdoSections = _devS.Eds.GetRPDOSections();
            foreach (Section sec in rpdoSections)
            {
                List<Section> usedMaps = null;
                List<Section> leftMaps = null;
                int usedBytes = 0;
                //读第一个cobid,确认该cobid与_devS有关系
                if (isPdoReleatedToDevice(_devS, sec.Name, _devM))
                {
                    _devS.Eds.GetPDOMapsAndBytes(_devS.NodeID, sec.Name, ref usedMaps, ref leftMaps, ref usedBytes);
                    _leftbytesNumS += 8 - usedBytes;
                    _canUseMapsNumS += leftMaps.Count;
                }
                else
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Mirror of the _MT variant: master receive PDOs and slave transmit PDOs.
        /// </summary>
        public void GetLeftBytesAndCanUseMapsNum_MR(Device _devM, Device _devS, ref int _leftbytesNumM, ref int _canUseMapsNumM,
                                                                                 ref int _leftbytesNumS, ref int _canUseMapsNumS)
        {
            //初始化输出参数
            _leftbytesNumM = 0;
            _canUseMapsNumM = 0;
            _leftbytesNumS = 0;
            _canUseMapsNumS = 0;
            List<Section> rpdoSections = _devM.Eds.GetRPDOSections();
            foreach (Section sec in rpdoSections)
            {
                List<Section> usedMaps = null;
                List<Section> leftMaps = null;
                int usedBytes = 0;
                //读第一个cobid,确认该cobid与_devS有关系
                if (isPdoReleatedToDevice(_devM, sec.Name, _devS))
                {
                    _devM.Eds.GetPDOMapsAndBytes(_devM.NodeID, sec.Name, ref usedMaps, ref leftMaps, ref usedBytes);
                    _leftbytesNumM += 8 - usedBytes;
                    _canUseMapsNumM += leftMaps.Count;
                }
                else
                {
                    continue;
                }
            }


            // The slave's transmit PDOs are counted against the master.
            List<Section> tpdoSections = _devS.Eds.GetTPDOSections();
            foreach (Section sec in tpdoSections)
            {
                List<Section> usedMaps = null;
                List<Section> leftMaps = null;
                int usedBytes = 0;
                //读第一个cobid,确认该cobid与_devS有关系
                if (isPdoReleatedToDevice(_devS, sec.Name, _devM))
                {
                    _devS.Eds.GetPDOMapsAndBytes(_devS.NodeID, sec.Name, ref usedMaps, ref leftMaps, ref usedBytes);
                    _leftbytesNumS += 8 - usedBytes;
                    _canUseMapsNumS += leftMaps.Count;
                }
                else
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// 判断指定section是否相关某个设备(即主站映射的对象属于与从站)
        /// </summary>
        private bool isPdoReleatedToDevice(Device _devM, string _pdoSectionName, Device _devS)
        {
            // The map is keyed by COB-ID, with an inner map from node id to Section for the
            // devices on that COB-ID.
            Dictionary<uint, Dictionary<byte, Section>> cobIdPdoMaps = COBoxMainInstance.DeviceListFormInstance.CanBus.CobIdPdoMaps;
            uint _cobId = _devM.Eds.GetCobId(_pdoSectionName, _devM.NodeID);
            // A COB-ID that does not appear in the bus map is treated as related to any device.
            if (cobIdPdoMaps.ContainsKey(_cobId))
            {
                // The PDO is related if the other device's node is on this COB-ID, or if only one
                // node is. COB-ID 0x181 listed for nodes 1 and 2 is unrelated to node 3, but if it
                // is listed only for node 1 it is related.
                if (cobIdPdoMaps[_cobId].ContainsKey(_devS.NodeID) || cobIdPdoMaps[_cobId].Count == 1)
                    return true;//与_devS有关系
                else
                    return false;
            }
            else
            {
                return true;
            }
        }
    }
}
