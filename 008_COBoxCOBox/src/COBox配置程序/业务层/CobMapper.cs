/*
 * Scans a range of node ids on a background thread by reading object 0x1018 from each node through
 * SDO reads. Each found node is queued onto the config form's thread with BeginInvoke and
 * collected in LinkedNode. After the loop, a refresh delegate rebuilds the CAN bus device list
 * from those nodes. Progress is reported through delegate_ProcessScanAdd, with false for each step
 * and true when the scan ends or fails. StartSystem and StopSystem send SO_Start and SO_Stop with
 * no SDO content.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UNOLib;
using 日志操作;
using MultiLanguage;
using COBox.COBox配置程序.数据层;
using static COBox.COBox配置程序.UI层.COBoxCfg;
using System.Windows.Forms;
using COBox.COBox配置程序.UI层.EdsCfgBin;
using COBox.ScanDevices;

namespace COBox.COBox配置程序.业务层
{
    #region 扫描过程类
    public class Scan
    {
        /// <summary>
        /// Filled only by delegate_AddNewNode, which runs on the form's thread through BeginInvoke,
        /// and read by delegate_RefreshCANBuses on that same thread.
        /// </summary>
        List<Node> LinkedNode = new List<Node>();
        private Delegate_RefreshCANBuses delegate_RefreshCANBuses = null;
        private Delegate_AddNewNode delegate_AddNewNode = null;

        public Scan()
        {
            delegate_RefreshCANBuses = null;
            //为下面的线程操作控件做准备 0.1
            delegate_RefreshCANBuses += new Delegate_RefreshCANBuses(delegate()
            {
                CanBus _canBus = COBoxMainInstance.DeviceListFormInstance.CanBus;
                // Clears the bus first, so after a scan the list holds only the nodes found in
                // that scan.
                _canBus.ClearDevices();
                foreach (Node nd in LinkedNode)
                {
                    // Each node is re-added with its identity info, node id and master flag. The
                    // refreshed bus is then handed to the object link form and the device list
                    // view is redrawn.
                    _canBus.AddDeviceWithCobIdPdoMapInfo(nd.Dii, nd.NodeId, nd.IsMaster);
                };
                COBoxMainInstance.ObjLinkFormInstance.Bus = _canBus;
                COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_DeviceList2();
            }
                );

            delegate_AddNewNode = null;
            //为下面的线程操作控件做准备 0.2
            delegate_AddNewNode += new Delegate_AddNewNode(delegate(byte _nodeId, DeviceIdInfo _dii, bool _isMaster)
            {
                Node nd = new Node(_nodeId, _dii, _isMaster);
                LinkedNode.Add(nd);
            }
                );
        }

        /// <summary>
        /// 扫描设备
        /// </summary>
        public void ScanDevices(byte _startStation, byte _endStation)
        {
            // Cleared on the caller's thread before the worker starts. The range is handed to the
            // thread as a two-byte array of start and end.
            LinkedNode.Clear();
            //开一个线程
            Thread t = new Thread(new ParameterizedThreadStart(ScanThread));
            //把节点范围作为参数传进线程
            t.Start(new byte[] { _startStation, _endStation });
        }

        public void StartSystem()
        {
            WriteActiveRequest();
        }

        public void StopSystem()
        {
            WriteScanRequest();
        }
        
        private void ScanThread(Object obj)
        {
            //扫描范围
            byte[] _range = (byte[])obj;

            // Holds the node id reported by the first device that answers. The loop skips this id
            // because the master takes no part in mapping.
            byte _masterSlotId = 0;

            try
            {
                byte _newNodeId = 0;
                bool _newIsMaster = false;

                // Starts with node id 0. The reply then overwrites _newNodeId and _newIsMaster
                // with the answering device's own node id and master flag.
                DeviceIdInfo _newDii = ReadDeviceInfo(ref _newNodeId, ref _newIsMaster);
                //扫描第一个设备，即主站
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(delegate_AddNewNode, new object[] { _newNodeId, _newDii, _newIsMaster });

                _masterSlotId = _newNodeId;
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                        COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessScanAdd,
                        new object[] { false }
                    );

            }
            catch (Exception e)
            {
                // If the first read fails, progress is closed with true, the error is shown and
                // the thread returns without scanning slaves or refreshing the bus.
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                       COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessScanAdd,
                       new object[] { true }
                   );
                MessageBox.Show(e.Message);
                return;
            }
            
            //从站号
            for (byte _aimSlotId = _range[0]; _aimSlotId <= _range[1]; _aimSlotId++)
            {
                //遇到自己，跳过（主站的站号是不参与映射的）
                if (_masterSlotId == _aimSlotId)
                {
                    //"进度条中的总步数
                    COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                        COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessScanAdd,
                        new object[] { false }
                    );
                    // The master's own id still advances the progress bar, so the total number of
                    // steps stays the same. For range 1..5 with master 3, nodes 1, 2, 4 and 5 are
                    // read and node 3 is only counted.
                    continue;
                }
                Thread.Sleep(0);
                try
                {
                    byte _newNodeId = _aimSlotId;
                    bool _newIsMaster = false;
                    //扫描第二个~~第n个设备
                    DeviceIdInfo _newDii = ReadDeviceInfo(ref _newNodeId, ref _newIsMaster);
                    // The node is added under the scanned id _aimSlotId, not the id that came back
                    // in _newNodeId.
                    COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(delegate_AddNewNode, new object[] { _aimSlotId, _newDii, _newIsMaster });
                }
                catch (Exception) { /* 若遇到发送输出异常，则跳过 */  }
                // Runs whether or not the read succeeded. A node that fails to answer is skipped
                // silently, and only its progress step remains.
                COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                        COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessScanAdd,
                        new object[] { false }
                    );
            }

            Thread.Sleep(500);
            COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(
                        COBoxMainInstance.COBoxConfigFormInstance.delegate_ProcessScanAdd,
                        new object[] { true }
                    );
            // BeginInvoke calls on the same form run in the order they were queued. The bus
            // rebuild therefore runs after every queued add has reached LinkedNode.
            COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(delegate_RefreshCANBuses);
            COBoxMainInstance.COBoxConfigFormInstance.BeginInvoke(COBoxMainInstance.COBoxConfigFormInstance.delegate_ShowMessage, new object[] { Language.GetString("扫描成功！", "Scan success!") });
        }

        private void WriteScanRequest()
        {
            FileHead_Request _fileHead = new FileHead_Request(SO_Type.SO_Stop, 0);
            FileContent_Request _fileContent = new FileContent_Request();
            COBoxMainInstance.COProfessions.Comm_CO.SendRequest(_fileHead, _fileContent);
        }

        /// <summary>
        /// 向下位机发送读取设备信息请求，获取设备信息后置变量_devInfo
        /// </summary>
        /// <param name="_nodeId">想要扫描的设备号</param>
        private DeviceIdInfo ReadDeviceInfo(ref byte _nodeId, ref bool _isMaster)
        {
            // Index 0 holds the count read from 0x1018 sub 0. Indices 1 to 4 hold sub 1 to sub 4.
            // Entries beyond the reported count stay 0.
            UInt32[] _devInfo = new UInt32[5];//设备核心描述信息
            //确定要读0x1018：0x0
            FileHead_Request _fileHead = new FileHead_Request(SO_Type.SO_SdoRead, 1);
            FileContent_Request _fileContent = new FileContent_Request();
            // Sub 0 is read as data type 5 with 1 byte. Its single value byte becomes the count.
            _fileContent.AddSDO(_nodeId, 0x1018, 0, 5, 1, false, 0, new byte[1]);
            FileContent_Ack _fileAck = COBoxMainInstance.COProfessions.Comm_CO.SendRequest(_fileHead, _fileContent);
            _devInfo[0] = _fileAck.Content[0].Value[0];
            // The count is clamped to 4 so that _devInfo indices 1 to 4 stay in range. A reported
            // count of 9 reads only subs 1 to 4, and a count of 0 skips the loop.
            int _getInfoNum = _devInfo[0] <= 4 ? (int)_devInfo[0] : 4; //最多读5个设备描述信息
            //读0x1018:0x1 – 0x1018:0x4
            for (byte _nd = 0x1; _nd <= _getInfoNum; _nd++)
            {
                // A fresh content object is needed for each sub-index, while the header with its
                // count of 1 is reused.
                _fileContent = new FileContent_Request();
                _fileContent.AddSDO(_nodeId, 0x1018, _nd, 7, 4, false, 0, new byte[4]);
                _fileAck = COBoxMainInstance.COProfessions.Comm_CO.SendRequest(_fileHead, _fileContent);
                // The four value bytes are assembled little-endian. Bytes 0x78, 0x56, 0x34, 0x12
                // give 0x12345678.
                _devInfo[_nd] = (uint)(_fileAck.Content[0].Value[3] << 24) + (uint)(_fileAck.Content[0].Value[2] << 16) + (uint)(_fileAck.Content[0].Value[1] << 8) + (uint)(_fileAck.Content[0].Value[0]);
            }
            DeviceIdInfo _dII = new DeviceIdInfo(_devInfo);

            // Taken from the last reply received, which is the sub 0 reply when the count is 0.
            _nodeId = _fileAck.Content[0].NodeId;    //通过该值来获得配置文件的配置段
            _isMaster = _fileAck.Content[0].IsMaster;

            return _dII;
        }

        private void WriteActiveRequest()
        {
            FileHead_Request _fileHead = new FileHead_Request(SO_Type.SO_Start, 0);
            FileContent_Request _fileContent = new FileContent_Request();
            COBoxMainInstance.COProfessions.Comm_CO.SendRequest(_fileHead, _fileContent);
        }

        private delegate void Delegate_AddNewNode(byte _nodeId, DeviceIdInfo _dii, bool _isMaster);
        private delegate void Delegate_RefreshCANBuses();
    }
    #endregion
    #region 扫描节点类
    /// <summary>
    /// Plain record of one scanned node, as stored in LinkedNode.
    /// </summary>
    public class Node
    {
        public byte NodeId;
        public DeviceIdInfo Dii;
        public bool IsMaster;
        
        public Node(byte _nodeId, DeviceIdInfo _dii, bool _isMaster)
        {
            NodeId = _nodeId;
            Dii = _dii;
            IsMaster = _isMaster;
        }
    }
    #endregion
}
