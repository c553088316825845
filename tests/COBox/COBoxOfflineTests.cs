using System.Windows.Forms;
using COBox.COBox配置程序.UI层;
using I_Mdls;
using Xunit;
using static Tests.COBoxSession;

namespace Tests
{
    [Collection("COBox")]
    public class COBoxOfflineTests
    {
        [Fact]
        public void MainWindowShowsTheMasterAndDocksThePdoLinkView()
        {
            COBoxConfigForm form = Open(WorkMode.EditMode);
            try
            {
                DeviceListForm list = COBoxCfg.COBoxMainInstance.DeviceListFormInstance;
                ObjLinkForm link = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance;
                Assert.Equal("[1] COBox_Master", list.dataGridViewDeviceList.Rows[1].Cells[2].Value);
                Assert.Equal("[1] COBox_Master", link.labelDevice_A.Text);
                Assert.Equal("D1000_L", link.dataGridViewRpdoObjsA.Rows[0].Cells[3].Value);
                Assert.Same(form, list.Parent.Parent);
                Assert.Same(form, link.Parent.Parent);
                Assert.Equal(DockStyle.Left, list.Dock);
                Assert.Equal(DockStyle.Fill, link.Dock);
                Assert.True(list.Visible && link.Visible);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
