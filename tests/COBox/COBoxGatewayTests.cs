using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using COBox.COBox配置程序.UI层;
using I_Mdls;
using Xunit;
using static Tests.COBoxSession;

namespace Tests
{
    [Collection("COBox")]
    public class COBoxGatewayTests
    {
        [Fact]
        public void ScanListsTheNodesWithTheirEdsAndNamesANodeWithoutOne()
        {
            COBoxConfigForm form = Open(WorkMode.LinkMode);
            try
            {
                CanBus bus = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus;
                Click(form, "toolStripButton_Scan_Click");
                ScanForm scan = OpenForm<ScanForm>();
                scan.numericUpDownEnd.Value = 10;
                Click(scan, "buttonEnsure_Click");
                Assert.True(WaitFor(() => Messages.Contains("Scan success!")));
                Pump(200);
                Assert.Equal(new byte[] { 1, 2, 3 }, bus.Devices.Keys.OrderBy(k => k));
                Assert.Equal("IO_Demo", bus.Devices[3].CustomName);
                Assert.True(bus.Devices[1].IsMaster);
                Assert.Contains(Messages, m => m.StartsWith("Node 4: no EDS file") && m.Contains("VendorID=0x0000abcd"));
                Assert.Equal("[3] IO_Demo", COBoxCfg.COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList.Rows[3].Cells[2].Value);
                Assert.Empty(Errors);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void DownloadReachesOneHundredPercentAndUploadBringsTheNetworkBack()
        {
            COBoxConfigForm form = Open(WorkMode.LinkMode);
            try
            {
                CanBus bus = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus;
                ObjLinkForm link = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance;
                Device slave = AddSlave(form, 2, "IO");
                link.comboBoxDeviceList_B.Text = slave.UIName;
                Click(link, "dataGridViewTpdoObjsB_CellContentClick", new DataGridViewCellEventArgs(0, 0));

                ToolStripProgressBar progress = (ToolStripProgressBar)typeof(COBoxConfigForm).GetField("toolStripProgressBarCOMain", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                int highest = 0;
                Click(form, "toolStripButtonDownloadCfg_Click");
                Assert.True(WaitFor(() => { highest = Math.Max(highest, progress.Value); return Messages.Contains("Success!"); }));
                Assert.Equal(100, highest);
                Assert.Equal(0x182u, ReadSdo(1, 0x1400, 1));
                Assert.Equal(0x20000108u, ReadSdo(1, 0x1600, 1));
                Assert.Equal(0x182u, ReadSdo(2, 0x1800, 1));

                Click(form, "toolStripButtonDelAllDevice_Click");
                Click(form, "toolStripButtonUploadCfg_Click");
                Assert.Equal("Upload success", Messages.Last());
                Assert.Equal("IO", bus.Devices[2].CustomName);
                Assert.Equal(2, bus.CobIdPdoMaps[0x182].Count);
                Assert.Equal("[2] [1800] Input1 ", link.dataGridViewRpdoObjsA.Rows[0].Cells[4].Value);
                Assert.Empty(Errors);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
