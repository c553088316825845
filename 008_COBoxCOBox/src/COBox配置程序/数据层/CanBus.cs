using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MultiLanguage;
using static COBox.COBox配置程序.UI层.COBoxCfg;

namespace COBox.COBox配置程序.数据层
{
    /// <summary>
    /// 一条CAN总线：总线上的设备、系统配置，以及COB-ID与各设备PDO的对应关系
    /// </summary>
    public class CanBus
    {
        public string Name;
        /// <summary>站号 - 设备</summary>
        public Dictionary<byte, Device> Devices = new Dictionary<byte, Device>();
        /// <summary>
        /// This stays 1 until a device added as master overwrites it. Removing that device does not
        /// reset it.
        /// </summary>
        public byte MasterNodeId = 1;
        public SysInformation SysInfo = new SysInformation();
        /// <summary>COB-ID - (站号 - 使用此COB-ID的PDO段)，同一COB-ID下有两个设备即为PDO已连接</summary>
        public Dictionary<uint, Dictionary<byte, Section>> CobIdPdoMaps = new Dictionary<uint, Dictionary<byte, Section>>();

        public CanBus(string _name)
        {
            Name = _name;
        }

        /// <summary>
        /// 按设备标识从EDS库中找到EDS，创建设备并加入总线，不登记PDO的COB-ID
        /// </summary>
        /// <returns>EDS库中没有此设备时返回null</returns>
        public Device AddDevice(DeviceIdInfo _dii, byte _nodeId, bool _isMaster, string _name)
        {
            string edsFullName;
            // When the identity has no EDS in the library, this shows a message box and returns
            // null, so every caller must check for null.
            if (!COBoxMainInstance.COData.DeviceIdInfoToEdsMap.TryGetValue(_dii, out edsFullName))
            {
                MessageBox.Show(Language.GetString("站号" + _nodeId + "：EDS库中没有此设备的EDS文件，请先添加EDS。\r\n",
                    "Node " + _nodeId + ": no EDS file of this device in the EDS library, please add it first.\r\n")
                    + "VendorID=0x" + _dii.sub1.ToString("x8") + " ProductCode=0x" + _dii.sub2.ToString("x8") + " Revision=0x" + _dii.sub3.ToString("x8"));
                return null;
            }
            EDS eds = new EDS();
            eds.Load(edsFullName);
            Device dev = new Device(eds, _nodeId, _isMaster, this, _name ?? eds.FileName);
            // This overwrites any device already at this node id. COB-ID entries of the replaced
            // device are left as they are.
            Devices[_nodeId] = dev;
            if (_isMaster)
            {
                MasterNodeId = _nodeId;
            }
            return dev;
        }

        /// <summary>
        /// 按设备标识添加设备，并登记其PDO的COB-ID
        /// </summary>
        public void AddDeviceWithCobIdPdoMapInfo(DeviceIdInfo _dii, byte _nodeId, bool _isMaster)
        {
            Device dev = AddDevice(_dii, _nodeId, _isMaster, null);
            if (dev != null)
            {
                AddCobIdPdoMapInfo(dev);
            }
        }

        /// <summary>
        /// 添加已创建的设备，并登记其PDO的COB-ID
        /// </summary>
        public void AddDeviceWithCobIdPdoMapInfo(Device _dev)
        {
            Devices[_dev.NodeID] = _dev;
            if (_dev.IsMaster)
            {
                MasterNodeId = _dev.NodeID;
            }
            AddCobIdPdoMapInfo(_dev);
        }

        public void DelDevice(byte _nodeId)
        {
            // The node is removed from every COB-ID entry, but entries that become empty are kept.
            foreach (Dictionary<byte, Section> pdos in CobIdPdoMaps.Values)
            {
                pdos.Remove(_nodeId);
            }
            Devices.Remove(_nodeId);
        }

        public void ClearDevices()
        {
            Devices.Clear();
            CobIdPdoMaps.Clear();
        }

        /// <summary>
        /// 获取最小的空闲站号
        /// </summary>
        public byte GetIdleNodeId()
        {
            // Only node ids 1 to 64 are searched. The method throws when all 64 are taken.
            for (byte nodeId = 1; nodeId <= 64; nodeId++)
            {
                if (!Devices.ContainsKey(nodeId))
                {
                    return nodeId;
                }
            }
            throw new Exception(Language.GetString("没有空闲的站号。", "No idle node id."));
        }

        /// <summary>
        /// 按各设备EDS中的COB-ID重新登记全部PDO
        /// </summary>
        public void ReloadCobIdPdoMapInfo()
        {
            // The registry is cleared first so that COB-IDs no longer present in any EDS do not
            // survive.
            CobIdPdoMaps.Clear();
            foreach (Device dev in Devices.Values)
            {
                AddCobIdPdoMapInfo(dev);
            }
        }

        /// <summary>
        /// 设置设备PDO的COB-ID，并改变登记
        /// </summary>
        public void SetDeviceCobId(byte _nodeId, Section _pdo, uint _cobId)
        {
            Device dev = Devices[_nodeId];
            // The old COB-ID must be read before SetCobId overwrites it, otherwise its registry
            // entry could no longer be found.
            uint oldCobId = dev.Eds.GetCobId(_pdo.Name, _nodeId);
            if (CobIdPdoMaps.ContainsKey(oldCobId))
            {
                CobIdPdoMaps[oldCobId].Remove(_nodeId);
                // An empty entry is removed so the old COB-ID no longer counts as in use.
                if (CobIdPdoMaps[oldCobId].Count == 0)
                {
                    CobIdPdoMaps.Remove(oldCobId);
                }
            }
            dev.Eds.SetCobId(_pdo.Name, _cobId);
            AddCobIdPdoMap(_cobId, _nodeId, _pdo);
        }

        /// <summary>
        /// 获取与设备的PDO连接的另一设备及其PDO段名
        /// </summary>
        /// <returns>PDO未连接时返回false</returns>
        public bool GetLinkPdo(Device _dev, string _pdoSectionName, ref Device _devLink, ref string _pdoLinkSectionName)
        {
            uint cobId = _dev.Eds.GetCobId(_pdoSectionName, _dev.NodeID);
            if (!CobIdPdoMaps.ContainsKey(cobId))
            {
                return false;
            }
            foreach (KeyValuePair<byte, Section> pdo in CobIdPdoMaps[cobId])
            {
                // Returns the first other node that still has a device. When more than two nodes
                // share the COB-ID, which one is returned depends on dictionary order.
                if (pdo.Key != _dev.NodeID && Devices.ContainsKey(pdo.Key))
                {
                    _devLink = Devices[pdo.Key];
                    _pdoLinkSectionName = pdo.Value.Name;
                    return true;
                }
            }
            return false;
        }

        private void AddCobIdPdoMapInfo(Device _dev)
        {
            foreach (Section pdo in _dev.Eds.GetPDOSections())
            {
                AddCobIdPdoMap(_dev.Eds.GetCobId(pdo.Name, _dev.NodeID), _dev.NodeID, pdo);
            }
        }

        private void AddCobIdPdoMap(uint _cobId, byte _nodeId, Section _pdo)
        {
            if (!CobIdPdoMaps.ContainsKey(_cobId))
            {
                CobIdPdoMaps.Add(_cobId, new Dictionary<byte, Section>());
            }
            // This is an indexer assignment, so registering the same node twice under one COB-ID
            // keeps only the latest PDO section.
            CobIdPdoMaps[_cobId][_nodeId] = _pdo;
        }
    }
}
