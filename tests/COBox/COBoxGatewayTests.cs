using System.Linq;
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
    }
}
