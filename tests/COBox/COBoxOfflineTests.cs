/*
 * Drives the configuration program's forms without a live bus, each test running in edit mode
 * through `Run` and acting on the main form's device list and PDO link views. Handlers are invoked
 * by passing their names to `Click` or `DeviceMenu`. `AnswerDialog` and `FileToChoose` are set
 * before the step that opens a dialog or file prompt. Results are checked in the EDS data, the
 * bus's COB-ID maps and the grid cells. Most tests end by asserting that `Errors` is empty.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using COBox.COBox配置程序.UI层;
using I_Mdls;
using Xunit;
using static Tests.FormDriver;
using static Tests.COBoxSession;

namespace Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests never touch the
    /// shared main instance at the same time.
    /// </summary>
    [Collection("COBox")]
    public class COBoxOfflineTests
    {
        [Fact]
        public void MainWindowShowsTheMasterAndDocksThePdoLinkView()
        {
            Run(WorkMode.EditMode, form =>
            {
                DeviceListForm list = COBoxCfg.COBoxMainInstance.DeviceListFormInstance;
                ObjLinkForm link = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance;
                // The master is expected in the second row of the device list, with its label in
                // the third column.
                Assert.Equal("[1] COBox_Master", list.dataGridViewDeviceList.Rows[1].Cells[2].Value);
                Assert.Equal("[1] COBox_Master", link.labelDevice_A.Text);
                // The master's first RPDO object is shown as register D1000_L; after the start
                // offset is set to 1200, the slave test expects D1200_L here instead.
                Assert.Equal("D1000_L", link.dataGridViewRpdoObjsA.Rows[0].Cells[3].Value);
                // Each view is docked inside a container whose own parent is the main form, hence
                // the two `Parent` steps.
                Assert.Same(form, list.Parent.Parent);
                Assert.Same(form, link.Parent.Parent);
                Assert.Equal(DockStyle.Left, list.Dock);
                Assert.Equal(DockStyle.Fill, link.Dock);
                Assert.True(list.Visible && link.Visible);
            });
        }

        [Fact]
        public void EdsLibraryTakesACustomEdsFileAndDeletesIt()
        {
            Run(WorkMode.EditMode, form =>
            {
                FileToChoose = Path.Combine(CommonFolder, "Valve.eds");
                // Starts from the bundled IO_Demo.eds and swaps two values, so the library sees a
                // distinct device named Valve Module.
                File.WriteAllText(FileToChoose, File.ReadAllText(Path.Combine(Bin, "DeviceEds", "IO_Demo.eds"))
                    .Replace("0x00001001", "0x00002002").Replace("IO Demo Module", "Valve Module"));
                Click(form, "添加EDSToolStripMenuItem_Click");
                EdsRepositoryForm repository = COBoxCfg.COBoxMainInstance.EdsRepositoryFormInstance;
                Find<Button>(repository, "buttonOpen").PerformClick();

                // The library keeps the added file under the name Valve_u.eds rather than the
                // chosen name.
                Assert.True(File.Exists(EdsLibrary + "/Valve_u.eds"));
                TreeView tree = Find<TreeView>(repository, "treeViewEDS");
                Assert.Equal("Valve Module", tree.SelectedNode.Text);
                // A fresh `EdsCollection` re-reads the library, so this shows the file is indexed
                // under vendor 0x321 and not merely shown in the tree.
                Assert.Contains("Valve Module", new EdsCollection().VendorEdsMap[0x321].EDSMap.Keys);

                Click(repository, "删除ToolStripMenuItem_Click");
                Assert.False(File.Exists(EdsLibrary + "/Valve_u.eds"));
                Assert.Contains("(Valve Module)", Messages.Last());
                // Library entries sit two levels below the root node, so both levels are flattened
                // before the name is searched.
                Assert.DoesNotContain("Valve Module", tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
            });
        }

        [Fact]
        public void SlavesAreAddedConfiguredClonedAndDeletedAndTheMasterTakesItsRegisterOffsets()
        {
            Run(WorkMode.EditMode, form =>
            {
                CanBus bus = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus;
                DataGridView list = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList;
                Device slave = AddSlave(form, 5, "Valves");
                // The new slave takes the third row, after the two rows already present.
                Assert.Equal("[5] Valves", list.Rows[2].Cells[2].Value);
                // TPDO1's COB-ID follows the CANopen default of 0x180 plus the node ID, so node 5
                // gives 0x185.
                Assert.Equal(0x185u, slave.Eds.GetCobId("[1800]", slave.NodeID));

                // Assigned before the menu click, so the configuration dialog it opens is renamed
                // and confirmed.
                AnswerDialog = f => { Find<TextBox>(f, "textBoxDeviceName").Text = "Pumps"; Find<Button>(f, "buttonEnsure").PerformClick(); };
                DeviceMenu("配置ToolStripMenuItem", slave);
                Assert.Equal("[5] Pumps", list.Rows[2].Cells[2].Value);

                AnswerDialog = f => Find<Button>(f, "buttonEnsure").PerformClick();
                DeviceMenu("克隆从站ToolStripMenuItem", slave);
                // The clone is given node 2, so its TPDO1 COB-ID is 0x180 + 2 = 0x182 and it keeps
                // the custom name Pumps.
                Device clone = bus.Devices[2];
                Assert.Equal("Pumps", clone.CustomName);
                Assert.Equal(0x182u, clone.Eds.GetCobId("[1800]", clone.NodeID));
                Assert.Equal(4, list.Rows.Count);

                DeviceMenu("删除ToolStripMenuItem", slave);
                // Deleting node 5 leaves only the master (1) and the clone (2).
                Assert.Equal(new byte[] { 1, 2 }, bus.Devices.Keys.OrderBy(k => k));
                Assert.Equal(3, list.Rows.Count);

                Device master = bus.Devices[1];
                AnswerDialog = f => { Find<NumericUpDown>(f, "numericUpDownRxPDOMapStartOffset").Value = 1200; Find<Button>(f, "buttonEnsure").PerformClick(); };
                DeviceMenu("配置ToolStripMenuItem", master);
                // The new offset is stored in the master's EDS and renames its linked registers
                // from D1000 to D1200.
                Assert.Equal(1200u, master.Eds.GetRxPdoPLCMapStartOffset_PELTARO());
                Assert.Equal("D1200_L", COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA.Rows[0].Cells[3].Value);
                Assert.Empty(Errors);
            });
        }

        [Fact]
        public void PdoBytesCountADummyEntryAndFindAnObjectAbove8000h()
        {
            string path = Path.Combine(Path.GetTempPath(), "pdo-" + System.Guid.NewGuid().ToString("N") + ".eds");
            // Builds a TPDO1 mapping with two entries: a one-byte dummy of data type 5, and a
            // 16-bit object at A000h whose `DataType` 0x0006 is UNSIGNED16.
            File.WriteAllLines(path, new[] {
                "[1A00]", "ObjectType=0x9", "SubNumber=3",
                "[1A00sub0]", "ObjectType=0x7", "DefaultValue=2",
                "[1A00sub1]", "ObjectType=0x7", "DefaultValue=0x00050008", // dummy UNSIGNED8: no such object
                "[1A00sub2]", "ObjectType=0x7", "DefaultValue=0xA0000010",
                "[A000]", "ObjectType=0x7", "DataType=0x0006", "DefaultValue=0" });
            EDS eds = new EDS();
            eds.Load(path);
            // The file is deleted straight after loading, so the calls below work only on what
            // `Load` kept in memory.
            File.Delete(path);
            // The query goes through the communication section [1800], and section names come back
            // in lower case. Position 1 counts the one-byte dummy placed ahead of A000h.
            Assert.Equal(1, eds.ByteNoOfPdo("[1800]", "[a000]"));
            // Byte 2 still falls inside the 16-bit object, even though the dummy has no section of
            // its own.
            Assert.Equal("[a000]", eds.GetObjByByteIndex("[1800]", 2).Name);
            Assert.Contains(eds.GetDeviceProfileSections(), s => s.Name == "[a000]");
        }

        [Fact]
        public void PdosAreLinkedMappedAndTheirTransmissionIsSet()
        {
            Run(WorkMode.EditMode, form =>
            {
                CanBus bus = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus;
                ObjLinkForm link = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance;
                Device master = bus.Devices[1];
                Device slave = AddSlave(form, 2, "IO");
                link.comboBoxDeviceList_B.Text = slave.UIName;

                // the slave's TPDO1 (its two inputs) goes to the master's first free RPDO objects
                Click(link, "dataGridViewTpdoObjsB_CellContentClick", new DataGridViewCellEventArgs(0, 0));
                // Linking the slave's TPDO1 sets the master's RPDO1 ([1400]) to the same COB-ID,
                // 0x180 + 2 = 0x182.
                Assert.Equal(0x182u, master.Eds.GetCobId("[1400]", 1));
                // Two map entries are expected, one for each input carried by the PDO.
                Assert.Equal(2, bus.CobIdPdoMaps[0x182].Count);
                Assert.Equal("[2] [1800] Input1 ", link.dataGridViewRpdoObjsA.Rows[0].Cells[4].Value);
                Assert.Equal("[2] [1800] Input2 ", link.dataGridViewRpdoObjsA.Rows[1].Cells[4].Value);
                Assert.Equal(true, link.dataGridViewTpdoObjsB.Rows[0].Cells[0].Value);
                // Both linked inputs fall within the single register D1000.
                Assert.Equal("D1000 - 1000", master.GetRpdoRegRange());

                // the slave's RPDO1 maps its first analogue output too
                Find<TabControl>(link, "tabControlPdo_B").SelectedIndex = 1;
                link.dataGridViewRpdoObjsB.Rows[0].Selected = true;
                Click(link, "添加对象ToolStripMenuItem_Click");
                ObjMapForm map = COBoxCfg.COBoxMainInstance.ObjMapFormInstance;
                map.dataGridViewDeviceObjs.ClearSelection();
                map.dataGridViewDeviceObjs.Rows[2].Selected = true;
                Find<Button>(map, "buttonAddMapPdo").PerformClick();
                // Mapping entries pack index, sub-index and bit length, so 0x64110110 is object
                // 6411h sub 1 with 16 bits. Sub 0 rises to 3 because RPDO1 already held two
                // entries.
                Assert.Equal("0x64110110", slave.Eds.GetKeyValue("[1600sub3]", "DefaultValue"));
                Assert.Equal("3", slave.Eds.GetKeyValue("[1600sub0]", "DefaultValue"));
                Find<Button>(map, "buttonEnsure").PerformClick();

                // transmission type, inhibit time and event timer of the linked TPDO
                Find<TabControl>(link, "tabControlPdo_B").SelectedIndex = 0;
                link.dataGridViewTpdoObjsB.ClearSelection();
                link.dataGridViewTpdoObjsB.Rows[0].Selected = true;
                Click(link, "pDO属性ToolStripMenuItem_Click");
                PdoConfigForm properties = OpenForm<PdoConfigForm>();
                ComboBox transmission = Find<ComboBox>(properties, "comboBoxTransmissionTypeB");
                // Picks the second entry of the combo box, which the check below expects to be
                // stored as transmission type 1.
                transmission.Text = (string)transmission.Items[1];
                Find<NumericUpDown>(properties, "numericUpDownInhibitTimeB").Value = 5;
                Find<NumericUpDown>(properties, "numericUpDownEventTimerB").Value = 100;
                Find<Button>(properties, "buttonEnsure").PerformClick();
                Assert.Equal("1", slave.Eds.GetPDOTransmissionType("[1800]"));
                // An inhibit time of 5 is stored as 50, since CANopen counts this value in units
                // of 100 µs. The event timer of 100 is kept as entered.
                Assert.Equal("50", slave.Eds.GetPDOInhibitTime("[1800]"));
                Assert.Equal("100", slave.Eds.GetPDOEventTime("[1800]"));
                Assert.Empty(Errors);
            });
        }

        [Fact]
        public void ProjectIsSavedToACocfgFileAndOpenedAgain()
        {
            Run(WorkMode.EditMode, form =>
            {
                CanBus bus = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus;
                ObjLinkForm link = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance;
                Device slave = AddSlave(form, 3, "IO");
                link.comboBoxDeviceList_B.Text = slave.UIName;
                // Links the slave's TPDO1 before saving, so the link must survive the round trip.
                Click(link, "dataGridViewTpdoObjsB_CellContentClick", new DataGridViewCellEventArgs(0, 0));

                FileToChoose = Path.Combine(CommonFolder, "network.cocfg");
                Click(form, "保存SToolStripMenuItem_Click");
                Assert.True(File.Exists(FileToChoose));
                Click(form, "toolStripButtonDelAllDevice_Click");
                // Deleting all devices leaves only the master on the bus.
                Assert.Single(bus.Devices);

                Click(form, "打开OToolStripMenuItem_Click");
                // Opening the file restores node 3 with its custom name IO.
                Assert.Equal("IO", bus.Devices[3].CustomName);
                // The master's RPDO1 COB-ID is restored as 0x183, matching node 3.
                Assert.Equal(0x183u, bus.Devices[1].Eds.GetCobId("[1400]", 1));
                // The bus's COB-ID map is rebuilt with both of the link's entries.
                Assert.Equal(2, bus.CobIdPdoMaps[0x183].Count);
                Assert.Equal("[3] [1800] Input1 ", link.dataGridViewRpdoObjsA.Rows[0].Cells[4].Value);
                Assert.Equal("[3] IO", COBoxCfg.COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList.Rows[2].Cells[2].Value);
                Assert.Empty(Errors);
            });
        }
    }
}
