using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using COBox.COBox配置程序.UI层;
using I_Mdls;
using Xunit;
using static Tests.FormDriver;
using static Tests.COBoxSession;

namespace Tests
{
    [Collection("COBox")]
    public class COBoxGatewayTests
    {
        [Fact]
        public void ScanListsTheNodesWithTheirEdsAndNamesANodeWithoutOne()
        {
            Run(WorkMode.LinkMode, form =>
            {
                CanBus bus = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus;
                Click(form, "toolStripButton_Scan_Click");
                ScanForm scan = OpenForm<ScanForm>();
                scan.numericUpDownEnd.Value = 10;
                Click(scan, "buttonEnsure_Click");
                // The scan finishes asynchronously, so the test waits for its message. On failure
                // it lists every message seen.
                Assert.True(WaitFor(() => Messages.Contains("Scan success!")), string.Join(" | ", Messages));
                Pump(200);
                // Keys are sorted because dictionary order is not part of the check.
                Assert.Equal(new byte[] { 1, 2, 3 }, bus.Devices.Keys.OrderBy(k => k));
                Assert.Equal("IO_Demo", bus.Devices[3].CustomName);
                Assert.True(bus.Devices[1].IsMaster);
                // Node 4 answers but has no EDS file. It is reported and kept out of the device
                // list.
                Assert.Contains(Messages, m => m.StartsWith("Node 4: no EDS file") && m.Contains("VendorID=0x0000abcd"));
                Assert.Equal("[3] IO_Demo", COBoxCfg.COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList.Rows[3].Cells[2].Value);
                Assert.Empty(Errors);
            });
        }

        [Fact]
        public void DownloadReachesOneHundredPercentAndUploadBringsTheNetworkBack()
        {
            Run(WorkMode.LinkMode, form =>
            {
                CanBus bus = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus;
                ObjLinkForm link = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance;
                Device slave = AddSlave(form, 2, "IO");
                link.comboBoxDeviceList_B.Text = slave.UIName;
                Click(link, "dataGridViewTpdoObjsB_CellContentClick", new DataGridViewCellEventArgs(0, 0));

                // The progress bar is private, so it is read by reflection.
                ToolStripProgressBar progress = (ToolStripProgressBar)typeof(COBoxConfigForm).GetField("toolStripProgressBarCOMain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                int highest = 0;
                Click(form, "toolStripButtonDownloadCfg_Click");
                // The value is sampled on every poll, and the highest seen is checked rather than
                // the final one.
                Assert.True(WaitFor(() => { highest = Math.Max(highest, progress.Value); return Messages.Contains("Success!"); }), string.Join(" | ", Messages));
                Assert.Equal(100, highest);
                // In CANopen, 0x1400 and 0x1800 sub 1 hold the COB-IDs of RPDO1 and TPDO1. 0x182
                // is 0x180 plus node 2.
                Assert.Equal(0x182u, ReadSdo(1, 0x1400, 1));
                // A PDO mapping entry packs index, subindex and bit length: index 0x2000, sub
                // 0x01, 8 bits.
                Assert.Equal(0x20000108u, ReadSdo(1, 0x1600, 1));
                Assert.Equal(0x182u, ReadSdo(2, 0x1800, 1));

                Click(form, "toolStripButtonDelAllDevice_Click");
                // With every device deleted, the network shown after the upload can only come from
                // the gateway.
                Click(form, "toolStripButtonUploadCfg_Click");
                Assert.Equal("Upload success", Messages.Last());
                Assert.Equal("IO", bus.Devices[2].CustomName);
                Assert.Equal(2, bus.CobIdPdoMaps[0x182].Count);
                Assert.Equal("[2] [1800] Input1 ", link.dataGridViewRpdoObjsA.Rows[0].Cells[4].Value);
                Assert.Empty(Errors);
            });
        }

        [Fact]
        public void NetworkStartsAndStops()
        {
            Run(WorkMode.LinkMode, form =>
            {
                // 0x1F82 sub n is the NMT request for node n. Per CANopen, 0x7F is
                // pre-operational, 5 operational and 4 stopped.
                Assert.Equal(0x7fu, ReadSdo(1, 0x1f82, 2));
                Click(form, "toolStripButtonStart_Click");
                Assert.Equal(5u, ReadSdo(1, 0x1f82, 2));
                Assert.Equal(5u, ReadSdo(1, 0x1f82, 4));
                Click(form, "toolStripButtonStop_Click");
                Assert.Equal(4u, ReadSdo(1, 0x1f82, 3));
                Assert.Empty(Messages);
            });
        }

        [Fact]
        public void SdoIsWrittenAndReadAndAMissingNodeReportsTheGatewaysError()
        {
            Run(WorkMode.LinkMode, form =>
            {
                Click(form, "读写SdoSToolStripMenuItem_Click");
                SdoAccessForm sdo = OpenForm<SdoAccessForm>();
                sdo.numericUpDownNodeId.Value = 3;
                sdo.textBoxIndex.Text = "6411";
                sdo.numericUpDownSubIndex.Value = 2;
                sdo.comboBoxDataType.SelectedItem = "INTEGER16";
                sdo.textBoxValue.Text = "0x1234";
                Click(sdo, "buttonWrite_Click");
                Assert.Equal("Write success", sdo.labelResult.Text);
                // The value is cleared so that the read has to fill it again.
                sdo.textBoxValue.Text = "";
                Click(sdo, "buttonRead_Click");
                Assert.Equal("0x1234", sdo.textBoxValue.Text);

                // No device answers at node 9, so the gateway's error is shown.
                sdo.numericUpDownNodeId.Value = 9;
                Click(sdo, "buttonRead_Click");
                Assert.Equal("Read failed: COBox: Error 504", sdo.labelResult.Text);
            });
        }

        [Fact]
        public void GuardingAndSyncTimesGoOutWithTheDownload()
        {
            Run(WorkMode.LinkMode, form =>
            {
                CanBus bus = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus;
                AddSlave(form, 2, "IO");
                Click(form, "toolStripButtonSysInfoCfg_Click");
                SysInfoForm settings = OpenForm<SysInfoForm>();
                settings.numericUpDownNodeGuardTime.Value = 200;
                settings.numericUpDownLifeTimeFactor.Value = 3;
                settings.numericUpDownSyncTime.Value = 10000;
                Click(settings, "buttonEnsure_Click");

                Click(form, "toolStripButtonDownloadCfg_Click");
                Assert.True(WaitFor(() => Messages.Contains("Success!")), string.Join(" | ", Messages));
                Assert.Equal(300u, ReadSdo(2, 0x100c, 0));
                Assert.Equal(3u, ReadSdo(2, 0x100d, 0));
                Assert.Equal(0x00c80302u, ReadSdo(1, 0x7001, 2));
                Assert.Equal(10000u, ReadSdo(1, 0x1006, 0));

                // SysInfo is reset, so the checked values must come back from the upload.
                bus.SysInfo = new SysInformation();
                Click(form, "toolStripButtonUploadCfg_Click");
                Assert.Equal(200, bus.SysInfo.NodeGuardTime);
                Assert.Equal(3, bus.SysInfo.LifeTimeFactor);
                Assert.Equal(10000u, bus.SysInfo.SyncTime);
                Assert.Empty(Errors);
            });
        }
    }
}
