using System.IO;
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

        [Fact]
        public void EdsLibraryTakesACustomEdsFileAndDeletesIt()
        {
            COBoxConfigForm form = Open(WorkMode.EditMode);
            try
            {
                FileToChoose = Path.Combine(CommonFolder, "Valve.eds");
                File.WriteAllText(FileToChoose, File.ReadAllText(Path.Combine(Bin, "DeviceEds", "IO_Demo.eds"))
                    .Replace("0x00001001", "0x00002002").Replace("IO Demo Module", "Valve Module"));
                Click(form, "添加EDSToolStripMenuItem_Click");
                EdsRepositoryForm repository = COBoxCfg.COBoxMainInstance.EdsRepositoryFormInstance;
                Find<Button>(repository, "buttonOpen").PerformClick();

                Assert.True(File.Exists(EdsLibrary + "/Valve_u.eds"));
                TreeView tree = Find<TreeView>(repository, "treeViewEDS");
                Assert.Equal("Valve Module", tree.SelectedNode.Text);
                Assert.Contains("Valve Module", new EdsCollection().VendorEdsMap[0x321].EDSMap.Keys);

                Click(repository, "删除ToolStripMenuItem_Click");
                Assert.False(File.Exists(EdsLibrary + "/Valve_u.eds"));
                Assert.Contains("(Valve Module)", Messages.Last());
                Assert.DoesNotContain("Valve Module", tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
            }
            finally
            {
                Close(form);
            }
        }
    }
}
