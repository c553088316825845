using System;
using System.Collections.Generic;
using System.Linq;
using CanControlAPI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The caller's side of CC_ControlAPIFunc: file / stream object and register delegates that answer as the
    /// COBox gateway on CAN1 does, as far as these tests need (records laid out as COBox's FileContent_Request).
    /// </summary>
    internal class GatewayDelegates
    {
        /// <summary>
        /// Objects are keyed by node, index and sub-index.
        /// </summary>
        public readonly Dictionary<Tuple<int, int, int>, uint> Objects = new Dictionary<Tuple<int, int, int>, uint>();
        public readonly List<uint> Written = new List<uint>();
        public readonly ushort[] Regs = new ushort[32];
        public byte[] Config = new byte[10];
        public bool Running;
        private readonly Dictionary<uint, byte[]> answers = new Dictionary<uint, byte[]>();

        public GatewayDelegates(CC_ControlAPIFunc api)
        {
            api.CC_WriteFile = Write;
            // Only CAN1 answers; other lines get null. File 1 returns the stored configuration.
            // Any other file returns the last answer Write stored for it, and one never written
            // throws.
            api.CC_ReadFile = (station, fileNo) => station != CanBusStation.CAN1 ? null : fileNo == 1 ? Config : answers[fileNo];
            api.CC_WritePLCReg = (offset, regs) => { Array.Copy(regs, 0, Regs, offset, regs.Length); return true; };
            api.CC_ReadPLCReg = (offset, regs) => { Array.Copy(Regs, offset, regs, 0, regs.Length); return true; };
        }

        public void AddNode(int node, uint vendor)
        {
            // CANopen identity object: sub 0 counts the entries, sub 1 is the vendor ID, sub 2 the
            // product code.
            Objects[Tuple.Create(node, 0x1018, 0)] = 4;
            Objects[Tuple.Create(node, 0x1018, 1)] = vendor;
            Objects[Tuple.Create(node, 0x1018, 2)] = 0x20;
        }

        private bool Write(CanBusStation station, uint fileNo, byte[] data)
        {
            Written.Add(fileNo);
            byte[] answer = new byte[10];
            if (fileNo == 1)
            {
                Config = data;
                // Node 0, object 0x7003 is the progress read after a download. Storing the
                // configuration sets it to 100, full progress.
                Objects[Tuple.Create(0, 0x7003, 0)] = 100;
            }
            else if (fileNo == 2 || fileNo == 3)
                Running = fileNo == 2;
            else if (fileNo == 4 || fileNo == 5 || fileNo == 0x2D)
            {
                // Request record: node at byte 14, index big-endian in bytes 15-16, sub-index at
                // 17, size at 23, value little-endian from byte 40. Bytes 15-16 = 0x20 0x00 give
                // index 0x2000.
                Tuple<int, int, int> key = Tuple.Create((int)data[14], (data[15] << 8) + data[16], (int)data[17]);
                int size = data[23];
                uint value;
                // Only an unknown node fails, with 0x06 in byte 4; the caller sees 0x0600. A known
                // node with a missing object reads 0.
                if (!Objects.TryGetValue(key, out value) && !Objects.Keys.Any(k => k.Item1 == key.Item1))
                    answer[4] = 0x06; // no such node
                else if (fileNo == 5)
                    Objects[key] = (uint)data.Skip(40).Take(size).Select((b, i) => b << (8 * i)).Sum();
                else
                {
                    // The answer keeps the request from byte 10 on, so the value goes at the same
                    // byte 40.
                    answer = answer.Concat(data.Skip(10)).ToArray();
                    answer[3] = 1;
                    for (int i = 0; i < size; i++)
                        answer[40 + i] = (byte)(value >> (8 * i));
                }
            }
            // A request in file 0x2D is answered in file 0x2F.
            answers[fileNo == 0x2D ? 0x2Fu : fileNo] = answer;
            return true;
        }
    }

    public class CanControlAPITests
    {
        private static CC_ControlAPIFunc NewApi(out GatewayDelegates gateway)
        {
            CC_ControlAPIFunc api = new CC_ControlAPIFunc();
            // The SDO test further down skips this call and so goes through files 0x2D and 0x2F.
            api.CC_InitVersion(DeviceType.XnetToolConfig);
            gateway = new GatewayDelegates(api);
            return api;
        }

        [Fact]
        public void StartAndStopTheMaster()
        {
            GatewayDelegates gateway;
            CC_ControlAPIFunc api = NewApi(out gateway);
            Assert.True(api.CC_CanOpenMasterStartSystem(CanBusStation.CAN1));
            Assert.True(gateway.Running);
            Assert.True(api.CC_CanOpenMasterStopSystem(CanBusStation.CAN1));
            Assert.False(gateway.Running);
            Assert.Equal(new uint[] { 2, 3 }, gateway.Written);
            // CAN2 reads null, so the start is reported as failed.
            Assert.False(api.CC_CanOpenMasterStartSystem(CanBusStation.CAN2)); // no answer on that line
        }

        [Fact]
        public void ScanFindsTheAnsweringNodesWithTheirIdentity()
        {
            GatewayDelegates gateway;
            CC_ControlAPIFunc api = NewApi(out gateway);
            gateway.AddNode(1, 0x100);
            gateway.AddNode(5, 0x500);
            List<int> progress = new List<int>();
            List<DeviceInfo> devices = api.CC_CanOpenMasterScanDevice(CanBusStation.CAN1, progress.Add);
            // Only nodes with an identity object answer, here 1 and 5.
            Assert.Equal(new uint[] { 1, 5 }, devices.Select(d => d.NodeId));
            Assert.Equal(0x500u, devices[1].VendorID);
            Assert.Equal(0x20u, devices[1].ProductCode);
            Assert.Equal(4u, devices[1].numberofEntries);
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public void SdoWriteThenReadGivesTheValueAndAMissingNodeItsErrorCode()
        {
            GatewayDelegates gateway;
            CC_ControlAPIFunc api = NewApi(out gateway);
            gateway.AddNode(5, 0x500);
            CC_SDOInfo sdo = new CC_SDOInfo { _Station = CanBusStation.CAN1, _NodeId = 5, _Index = 0x2000, _SubIndex = 1, DataType = (ushort)DataType.UNSIGNED16, value = 0xBEEF };
            // 0 is success.
            Assert.Equal(0u, api.CC_CanOpenMasterSDOW(sdo));
            Assert.Equal(0xBEEFu, gateway.Objects[Tuple.Create(5, 0x2000, 1)]);
            sdo.value = 0;
            Assert.Equal(0u, api.CC_CanOpenMasterSDOR(ref sdo));
            Assert.Equal(0xBEEFu, sdo.value);
            sdo._NodeId = 9;
            // Node 9 has no objects, so the read returns the missing-node code.
            Assert.Equal(0x0600u, api.CC_CanOpenMasterSDOR(ref sdo));
        }

        [Fact]
        public void SdoReadOfTheFileDeviceGoesThroughTheRequestAndResultFiles()
        {
            CC_ControlAPIFunc api = new CC_ControlAPIFunc();
            GatewayDelegates gateway = new GatewayDelegates(api);
            gateway.Objects[Tuple.Create(5, 0x1000, 0)] = 0x191;
            CC_SDOInfo sdo = new CC_SDOInfo { _Station = CanBusStation.CAN1, _NodeId = 5, _Index = 0x1000, DataType = (ushort)DataType.UNSIGNED32 };
            Assert.Equal(0u, api.CC_CanOpenMasterSDOR(ref sdo));
            Assert.Equal(0x191u, sdo.value);
            // Without CC_InitVersion, only the request file is written: no configuration, start or
            // stop.
            Assert.Equal(new uint[] { 0x2D }, gateway.Written);
        }

        [Fact]
        public void DownloadThenUploadGivesBackTheMasterAndTheSlave()
        {
            GatewayDelegates gateway;
            CC_ControlAPIFunc api = NewApi(out gateway);
            MasterDevice master = new MasterDevice
            {
                NodeId = 1, IsMaster = true, SynPeriod = 10000,
                DevInfo = new EdsDevInfo { NumberofEntries = 4, VendorID = 0x100, ProductCode = 2, DeviceTypeCode = 0x12D },
                AddrMapInfo = new MasterAddrMapInfo { RxPDO_PLC_Map_Start_Offset = 100, TxPDO_PLC_Map_Start_Offset = 200, CommuInfo_PLC_Map_Start_Offset = 300 }
            };
            SlaveDevice slave = new SlaveDevice
            {
                NodeId = 5,
                DevInfo = new EdsDevInfo { NumberofEntries = 4, VendorID = 0x500, SerialNumber = 77, DeviceTypeCode = 0x191 },
                ProtectInfo = new ProtectInfo { Mode = SysInfoSet.Heartbeat, HeartbeatTime = 250, TimeOut = 500 },
                MapLst = new List<PdoMapPara> { new PdoMapPara { Index = 0x1A00, ObjLst = new List<PdoObjPara> {
                    new PdoObjPara { Index = 0x6000, SubIndex = 1, Type = DataType.UNSIGNED8 },
                    new PdoObjPara { Index = 0x6401, SubIndex = 2, Type = DataType.UNSIGNED16 } } } },
                CommLst = new List<PdoCommPara> { new PdoCommPara { Index = 0x1800, BaseCobId = 0x180, TransmissionType = 0xFF, IsEventtimer = true, Eventtimer = 100 } }
            };
            CanCannel channel = new CanCannel { CannelId = 1, Baudrate = 500000, Master = master, SlaveList = new List<SlaveDevice> { slave } };
            Assert.True(api.CC_CanOpenMasterDownloadConfigInfo(new List<CanCannel> { channel }));

            List<CanCannel> uploaded;
            Assert.True(api.CC_CanOpenMasterUploadConfigInfo(out uploaded));
            CanCannel back = Assert.Single(uploaded);
            Assert.Equal(500000, back.Baudrate);
            Assert.Equal(1, back.Master.NodeId);
            Assert.Equal(10000, back.Master.SynPeriod);
            Assert.Equal(0x12Du, back.Master.DevInfo.DeviceTypeCode);
            Assert.Equal(300u, back.Master.AddrMapInfo.CommuInfo_PLC_Map_Start_Offset);
            SlaveDevice slaveBack = Assert.Single(back.SlaveList);
            Assert.Equal(5, slaveBack.NodeId);
            Assert.Equal(77u, slaveBack.DevInfo.SerialNumber);
            Assert.Equal(0x191u, slaveBack.DevInfo.DeviceTypeCode);
            Assert.Equal(SysInfoSet.Heartbeat, slaveBack.ProtectInfo.Mode);
            Assert.Equal(250, slaveBack.ProtectInfo.HeartbeatTime);
            Assert.Equal(500u, slaveBack.ProtectInfo.TimeOut);
            PdoCommPara comm = Assert.Single(slaveBack.CommLst);
            Assert.Equal(new uint[] { 0x1800, 0x180, 0xFF }, new[] { comm.Index, comm.BaseCobId, comm.TransmissionType });
            // The inhibit time was never set, so it comes back off.
            Assert.True(comm.IsEventtimer && comm.Eventtimer == 100 && !comm.IsInhibttime);
            PdoMapPara map = Assert.Single(slaveBack.MapLst);
            Assert.Equal(new[] { "6000:1:UNSIGNED8", "6401:2:UNSIGNED16" }, map.ObjLst.Select(o => o.Index.ToString("X") + ":" + o.SubIndex + ":" + o.Type));
        }

        [Fact]
        public void UploadTakesAConfigurationWhoseDeviceDescriptionsLieBeyond64KB()
        {
            GatewayDelegates gateway;
            CC_ControlAPIFunc api = NewApi(out gateway);
            // 60 slaves, each with 4 TPDOs of 8 mapped objects, make a configuration larger than
            // 0x10000 bytes. The upload must read past the first 64 KB.
            List<SlaveDevice> slaves = Enumerable.Range(2, 60).Select(node => new SlaveDevice
            {
                NodeId = node,
                DevInfo = new EdsDevInfo { NumberofEntries = 4, VendorID = 0x500 }, ProtectInfo = new ProtectInfo(),
                CommLst = Enumerable.Range(0, 4).Select(pdo => new PdoCommPara { Index = (uint)(0x1800 + pdo), BaseCobId = 0x180, TransmissionType = 0xFF }).ToList(),
                MapLst = Enumerable.Range(0, 4).Select(pdo => new PdoMapPara { Index = 0x1A00 + pdo,
                    ObjLst = Enumerable.Range(1, 8).Select(sub => new PdoObjPara { Index = 0x6000, SubIndex = (uint)sub, Type = DataType.UNSIGNED8 }).ToList() }).ToList()
            }).ToList();
            MasterDevice master = new MasterDevice { NodeId = 1, IsMaster = true, DevInfo = new EdsDevInfo { NumberofEntries = 4 }, AddrMapInfo = new MasterAddrMapInfo(),
                MapLst = new List<PdoMapPara>(), CommLst = new List<PdoCommPara>() };
            Assert.True(api.CC_CanOpenMasterDownloadConfigInfo(new List<CanCannel> { new CanCannel { CannelId = 1, Baudrate = 500000, Master = master, SlaveList = slaves } }));
            Assert.True(gateway.Config.Length > 0x10000);

            List<CanCannel> uploaded;
            Assert.True(api.CC_CanOpenMasterUploadConfigInfo(out uploaded));
            Assert.Equal(60, Assert.Single(uploaded).SlaveList.Count);
        }

        [Fact]
        public void DownloadFailsWhenTheMasterDoesNotReachFullProgressOrAPdoObjectHasNoSize()
        {
            GatewayDelegates gateway;
            CC_ControlAPIFunc api = NewApi(out gateway);
            CanCannel channel = new CanCannel
            {
                CannelId = 1,
                Master = new MasterDevice { NodeId = 1, DevInfo = new EdsDevInfo(), AddrMapInfo = new MasterAddrMapInfo() },
                SlaveList = new List<SlaveDevice>()
            };
            CC_CANCommuPortWriteFile write = api.CC_WriteFile;
            // File 1 is accepted without reaching the gateway, so the progress object is not set
            // to 100.
            api.CC_WriteFile = (station, fileNo, data) => fileNo == 1 || write(station, fileNo, data); // the master takes the file but never gets on
            // Progress stops at 40, so the download reports failure.
            gateway.Objects[Tuple.Create(0, 0x7003, 0)] = 40;
            Assert.False(api.CC_CanOpenMasterDownloadConfigInfo(new List<CanCannel> { channel }));

            // VISIBLE_STRING has no fixed size to map.
            channel.Master.MapLst = new List<PdoMapPara> { new PdoMapPara { Index = 0x1A00, ObjLst = new List<PdoObjPara> { new PdoObjPara { Index = 0x6000, Type = DataType.VISIBLE_STRING } } } };
            channel.Master.CommLst = new List<PdoCommPara> { new PdoCommPara { Index = 0x1800 } };
            Assert.False(api.CC_CanOpenMasterDownloadConfigInfo(new List<CanCannel> { channel }));
        }

        [Fact]
        public void CanLineSettingsDownloadAndUpload()
        {
            GatewayDelegates gateway;
            CC_ControlAPIFunc api = NewApi(out gateway);
            Assert.True(api.CC_CanBusDownload(new CanBus(2, 250000, 1, 3, CanType.CanOpenMaster)));
            CanBus canBus;
            Assert.True(api.CC_CanBusUpload(2, out canBus));
            Assert.Equal(CanBusStation.CAN2, canBus.CannelIndex);
            // BaudRate holds a code. ConvertBaudRate gives back 250000.
            Assert.Equal(250000, canBus.ConvertBaudRate(canBus.BaudRate));
            Assert.Equal(CanBusCacheBit.CacheBit16, canBus.CacheBit);
            Assert.Equal(3, canBus.NodeId);
            Assert.Equal(CanType.CanOpenMaster, canBus.Type);
            Assert.True(api.CC_CanBusUpload(1, out canBus));
            Assert.Equal(0, canBus.NodeId); // CAN1 kept its own registers
        }

        [Fact]
        public void NmtCommandGoesToTheLinesNmtRegisters()
        {
            GatewayDelegates gateway;
            CC_ControlAPIFunc api = NewApi(out gateway);
            Assert.True(api.CC_CanOpenMasterNMTCmd(5, 2, NMT.Operatianal));
            // The line's NMT registers start at 8 + 4 = 12 and hold the node (5), then the
            // command.
            Assert.Equal(new ushort[] { 5, (ushort)NMT.Operatianal }, gateway.Regs.Skip(8 + 4).Take(2));
        }
    }
}
