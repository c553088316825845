/*
 * Lets the user pick an EDS from a vendor/product tree, give it a node id and a name, and add a
 * device built from it to the CAN bus of COBoxCfg.COBoxMainInstance.DeviceListFormInstance. Load
 * builds the tree from COData.VendorEdsMap and proposes a free node id. Clicking a product node
 * selects it and fills the name box, and buttonEnsure_Click checks the selection, id and name
 * before adding the device and refreshing the device-list and object-link views. Custom EDS files
 * are imported through a link-style label and deleted through a right-click menu, following the
 * same rules as EdsRepositoryForm.
 */
namespace COBox.COBox配置程序.UI层
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using global::COBox.COBox配置程序.数据层;
    using MultiLanguage;

    public class SelectEdsFileForm : Form
    {
        private Button buttonCancel;
        private Button buttonEnsure;
        private IContainer components = null;
        private ContextMenuStrip contextMenuStripNode;
        private ImageList imageListEdsSelect;
        private Label label1;
        private Label label2;
        private Label labelAddCustomEds;
        private NumericUpDown numericUpDownNodeId;
        private TextBox textBoxDeviceName;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private TreeNode TreeNodeRoot = new TreeNode();
        private TreeView treeViewEDS;

        public SelectEdsFileForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Rejects the id in numericUpDownNodeId when any device already on the bus has that
        /// NodeID, comparing after a cast to byte; an empty bus always passes.
        /// </summary>
        private bool CheckInput()
        {
            foreach (Device device in COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices.Values)
            {
                if (device.NodeID == ((byte) this.numericUpDownNodeId.Value))
                {
                    MessageBox.Show(Language.GetString("站号已经被占用。", "NodeId number already exists."));
                    return false;
                }
            }
            return true;
        }

        private void labelAddCustomEds_Click(object sender, EventArgs e)
        {
            TreeNode newVendorNode;
            TreeNode newProductNode;
            EDS target = new EDS();
            // A null path from LoadWithDialog leaves everything unchanged. Otherwise exceptions
            // without a Type entry are rethrown, a false result only selects the existing product,
            // and a true result adds a node under a matching or new vendor.
            string edsPath = target.LoadWithDialog();
            if (edsPath != null)
            {
                bool added = true;
                try
                {
                    added = COBoxCfg.COBoxMainInstance.COData.AddCustomEds(edsPath, target);
                }
                catch (Exception ex)
                {
                    if (ex.Data["Type"] == null)
                    {
                        throw;
                    }
                    MessageBox.Show(ex.Message);
                    return;
                }
                if (added)
                {
                    foreach (TreeNode vendorNode in this.TreeNodeRoot.Nodes)
                    {
                        if (vendorNode.Text == target.GetVendorName())
                        {
                            TreeNode productNode = new TreeNode();
                            vendorNode.Nodes.Add(productNode);
                            productNode.Text = target.GetProductName();
                            productNode.Tag = target;
                            productNode.ContextMenuStrip = this.contextMenuStripNode;
                            this.treeViewEDS.SelectedNode = productNode;
                            this.treeViewEDS.Focus();
                            return;
                        }
                    }
                    newVendorNode = new TreeNode();
                    this.TreeNodeRoot.Nodes.Add(newVendorNode);
                    newVendorNode.Text = target.GetVendorName();
                    newProductNode = new TreeNode();
                    newVendorNode.Nodes.Add(newProductNode);
                    newProductNode.Text = target.GetProductName();
                    newProductNode.Tag = target;
                    newProductNode.ContextMenuStrip = this.contextMenuStripNode;
                    this.treeViewEDS.SelectedNode = newProductNode;
                    this.treeViewEDS.Focus();
                }
                else
                {
                    foreach (TreeNode vendorNode in this.TreeNodeRoot.Nodes)
                    {
                        foreach (TreeNode productNode in vendorNode.Nodes)
                        {
                            if (productNode.Text == target.GetProductName())
                            {
                                this.treeViewEDS.SelectedNode = productNode;
                                this.treeViewEDS.Focus();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Underlines the label on hover and restores the plain 9-point font on leave, so it reads
        /// as a link; each call builds a new Font.
        /// </summary>
        private void labelAddCustomEds_MouseEnter(object sender, EventArgs e)
        {
            this.labelAddCustomEds.Font = new Font("微软雅黑", 9f, FontStyle.Underline);
        }

        private void labelAddCustomEds_MouseLeave(object sender, EventArgs e)
        {
            this.labelAddCustomEds.Font = new Font("微软雅黑", 9f);
        }

        private void SelectEdsFileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs also for the close that Load triggers after a failed node-id lookup, and clears
            // the main instance's reference to this form.
            COBoxCfg.COBoxMainInstance.SelectEdsFileFormInstance = null;
        }

        private void SelectEdsFileForm_Load(object sender, EventArgs e)
        {
            this.loadTreeViewEDS();
            try
            {
                // If GetIdleNodeId throws, or its value falls outside the control's range (Minimum
                // is 1), the message is shown and the form closes.
                this.numericUpDownNodeId.Value = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.GetIdleNodeId();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                base.Close();
            }
        }

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // No selection or an untagged node makes the calls below throw, which the catch
                // shows as a failed delete; the right-click selection comes from
                // treeViewEDS_NodeMouseClick, which fires for any mouse button.
                TreeNode selectedNode = this.treeViewEDS.SelectedNode;
                EDS tag = (EDS) this.treeViewEDS.SelectedNode.Tag;
                if (tag.IsPeltaroDevice())
                {
                    MessageBox.Show(Language.GetString("不能删除信捷主从站。", "Peltaro device can't be delete."));
                }
                else
                {
                    foreach (Device device in COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices.Values)
                    {
                        // A file still used by a device on the bus, matched by FullName, is not
                        // deleted.
                        if (device.Eds.FullName == tag.FullName)
                        {
                            MessageBox.Show(Language.GetString("删除失败：请先删除项目中的以此EDS文件描述的设备。", "Delete failed：Please delete the device created by this EDS."));
                            return;
                        }
                    }
                    DeviceIdInfo deviceIdInfo = tag.GetDeviceIdInfo();
                    // Removal keys on the node text and drops a vendor whose map becomes empty;
                    // because the maps change before File.Delete, a failing delete is reported
                    // while the entries stay removed.
                    COBoxCfg.COBoxMainInstance.COData.VendorEdsMap[deviceIdInfo.sub1].EDSMap.Remove(selectedNode.Text);
                    if (COBoxCfg.COBoxMainInstance.COData.VendorEdsMap[deviceIdInfo.sub1].EDSMap.Count == 0)
                    {
                        COBoxCfg.COBoxMainInstance.COData.VendorEdsMap.Remove(deviceIdInfo.sub1);
                    }
                    COBoxCfg.COBoxMainInstance.COData.DeviceIdInfoToEdsMap.Remove(deviceIdInfo);
                    File.Delete(tag.FullName);
                    this.loadTreeViewEDS();
                    MessageBox.Show(Language.GetString("删除成功", "Delete success") + "(" + tag.GetProductName() + ")");
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(Language.GetString("删除失败：", "Delete failed ") + exception.Message);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            // Root and vendor nodes have no Tag, so a null selection and a tagless node both get
            // the same please-choose message.
            if (this.treeViewEDS.SelectedNode == null)
            {
                MessageBox.Show(Language.GetString("请先选择设备。", "Please choose a device frist."));
            }
            else if (this.treeViewEDS.SelectedNode.Tag == null)
            {
                MessageBox.Show(Language.GetString("请先选择设备。", "Please choose a device frist."));
            }
            else if (this.CheckInput())
            {
                // The device is built from Clone() of the selected EDS rather than from the
                // instance kept in the node's Tag and in VendorEdsMap.
                EDS eds = ((EDS) this.treeViewEDS.SelectedNode.Tag).Clone();
                // Files flagged by the master check are refused with a message asking for a slave,
                // and nothing is added.
                if (eds.IsPeltaroMaster())
                {
                    MessageBox.Show(Language.GetString("请选择【从站】。", "Please choose a slave device."));
                }
                else
                {
                    // The node id passed here is 0 and is replaced on the next line by the chosen
                    // value; the device is built before the name check, but nothing is added to
                    // the bus if the name is empty.
                    Device device = new Device(eds, 0, eds.IsMasterByEds(), COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus, "");
                    device.NodeID = (byte) this.numericUpDownNodeId.Value;
                    if (this.textBoxDeviceName.Text == "")
                    {
                        MessageBox.Show(Language.GetString("请输入设备名。", "Need device name."));
                    }
                    else
                    {
                        device.CustomName = this.textBoxDeviceName.Text;
                        // The device is added to the bus first, and then the device list and the
                        // object-link combo boxes are refreshed from it.
                        COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.AddDeviceWithCobIdPdoMapInfo(device);
                        COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_DeviceList_AddDevice2(device);
                        COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_ComboBox_Show(COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Bus);
                        try
                        {
                            // The next proposed id is requested only after the new device is on
                            // the bus. If the call throws or its result is outside the control's
                            // range, the message is shown and the form closes, while the device
                            // just added stays on the bus.
                            this.numericUpDownNodeId.Value = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.GetIdleNodeId();
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message);
                            base.Close();
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectEdsFileForm));
            this.treeViewEDS = new System.Windows.Forms.TreeView();
            this.buttonEnsure = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelAddCustomEds = new System.Windows.Forms.Label();
            this.imageListEdsSelect = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxDeviceName = new System.Windows.Forms.TextBox();
            this.numericUpDownNodeId = new System.Windows.Forms.NumericUpDown();
            this.contextMenuStripNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNodeId)).BeginInit();
            this.contextMenuStripNode.SuspendLayout();
            base.SuspendLayout();
            this.treeViewEDS.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.treeViewEDS, "treeViewEDS");
            this.treeViewEDS.Name = "treeViewEDS";
            this.treeViewEDS.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewEDS_NodeMouseClick);
            resources.ApplyResources(this.buttonEnsure, "buttonEnsure");
            this.buttonEnsure.Name = "buttonEnsure";
            this.buttonEnsure.UseVisualStyleBackColor = true;
            this.buttonEnsure.Click += new System.EventHandler(this.buttonEnsure_Click);
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            resources.ApplyResources(this.labelAddCustomEds, "labelAddCustomEds");
            this.labelAddCustomEds.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelAddCustomEds.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelAddCustomEds.Name = "labelAddCustomEds";
            this.labelAddCustomEds.Click += new System.EventHandler(this.labelAddCustomEds_Click);
            this.labelAddCustomEds.MouseEnter += new System.EventHandler(this.labelAddCustomEds_MouseEnter);
            this.labelAddCustomEds.MouseLeave += new System.EventHandler(this.labelAddCustomEds_MouseLeave);
            this.imageListEdsSelect.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageListEdsSelect, "imageListEdsSelect");
            this.imageListEdsSelect.TransparentColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.textBoxDeviceName.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.textBoxDeviceName, "textBoxDeviceName");
            this.textBoxDeviceName.Name = "textBoxDeviceName";
            this.numericUpDownNodeId.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.numericUpDownNodeId, "numericUpDownNodeId");
            this.numericUpDownNodeId.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownNodeId.Name = "numericUpDownNodeId";
            this.numericUpDownNodeId.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.contextMenuStripNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.删除ToolStripMenuItem });
            this.contextMenuStripNode.Name = "contextMenuStripNode";
            resources.ApplyResources(this.contextMenuStripNode, "contextMenuStripNode");
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            resources.ApplyResources(this.删除ToolStripMenuItem, "删除ToolStripMenuItem");
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.textBoxDeviceName);
            base.Controls.Add(this.numericUpDownNodeId);
            base.Controls.Add(this.labelAddCustomEds);
            base.Controls.Add(this.buttonEnsure);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.treeViewEDS);
            base.Name = "SelectEdsFileForm";
            base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectEdsFileForm_FormClosing);
            base.Load += new System.EventHandler(this.SelectEdsFileForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNodeId)).EndInit();
            this.contextMenuStripNode.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void loadTreeViewEDS()
        {
            // Detaches the previous root so that a reload after a delete replaces the tree instead
            // of adding a second root.
            this.TreeNodeRoot.Remove();
            this.TreeNodeRoot = new TreeNode();
            this.treeViewEDS.Nodes.Add(this.TreeNodeRoot);
            this.TreeNodeRoot.Text = Language.GetString("CANopen设备列表", "CANopen Devices");
            foreach (VendorEDSList list in COBoxCfg.COBoxMainInstance.COData.VendorEdsMap.Values)
            {
                TreeNode vendorNode = new TreeNode();
                vendorNode.Text = list.VendorName;
                // This vendor name is inserted at index 0 so it heads the list, and the others
                // follow VendorEdsMap order; each product node's text is its EDSMap key.
                if (list.VendorName == "Wuxi Peltaro Electric Co.,Ltd")
                {
                    this.TreeNodeRoot.Nodes.Insert(0, vendorNode);
                }
                else
                {
                    this.TreeNodeRoot.Nodes.Add(vendorNode);
                }
                foreach (string str in list.EDSMap.Keys)
                {
                    TreeNode productNode = new TreeNode();
                    vendorNode.Nodes.Add(productNode);
                    productNode.Text = str;
                    EDS eds = list.EDSMap[str];
                    productNode.Tag = eds;
                    productNode.ContextMenuStrip = this.contextMenuStripNode;
                }
            }
            this.treeViewEDS.ExpandAll();
            this.treeViewEDS.SelectedNode = null;
        }

        private void treeViewEDS_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only product nodes carry a Tag. Clicking one with either mouse button selects it and
            // copies its text into the device name box, overwriting what was typed.
            if (e.Node.Tag != null)
            {
                this.treeViewEDS.SelectedNode = e.Node;
                EDS tag = (EDS) e.Node.Tag;
                this.textBoxDeviceName.Text = e.Node.Text;
            }
        }
    }
}
