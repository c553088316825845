/*
 * Shows the EDS files held in COBoxCfg.COBoxMainInstance.COData as a tree, with vendors under one
 * root and products under each vendor, and lets the user import an EDS through a file dialog or
 * delete one from a right-click menu. Loading the form and each successful delete rebuild the
 * whole tree from VendorEdsMap, while an import patches the existing tree in place. Product nodes
 * keep their EDS in Tag, and deletion depends on that Tag, on the node text being the EDSMap key
 * and on the right-click selection set up in the constructor.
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

    public class EdsRepositoryForm : Form
    {
        private Button buttonExit;
        private Button buttonOpen;
        private IContainer components = null;
        private ContextMenuStrip contextMenuStripNode;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private TreeNode TreeNodeRoot = new TreeNode();
        private TreeView treeViewEDS;

        public EdsRepositoryForm()
        {
            this.InitializeComponent();
            // SelectedNode does not follow a right click by itself, so the clicked node is
            // selected here first; the delete item then acts on the node that was right-clicked.
            this.treeViewEDS.NodeMouseClick += delegate (object s, TreeNodeMouseClickEventArgs ev)
            {
                if (ev.Button == MouseButtons.Right)
                {
                    this.treeViewEDS.SelectedNode = ev.Node;
                }
            };
        }

        private void AddEds_Load(object sender, EventArgs e)
        {
            this.loadTreeViewEDS();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.treeViewEDS.Focus();
            base.Close();
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            TreeNode newVendorNode;
            TreeNode newProductNode;
            this.treeViewEDS.Focus();
            EDS target = new EDS();
            string edsPath = target.LoadWithDialog();
            if (edsPath != null)
            {
                bool added = true;
                try
                {
                    // A false result means the file was not added, and the else branch below then
                    // only selects an existing node with the same product name.
                    added = COBoxCfg.COBoxMainInstance.COData.AddCustomEds(edsPath, target);
                }
                catch (Exception ex)
                {
                    // Only exceptions carrying a Type entry in Data are shown, and they end the
                    // import; any other exception is rethrown to the caller.
                    if (ex.Data["Type"] == null)
                    {
                        throw;
                    }
                    MessageBox.Show(ex.Message);
                    return;
                }
                if (added)
                {
                    // On a vendor-name match the product is appended under that vendor and
                    // selected, and the handler returns before the new-vendor code runs.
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
                    // A new vendor node is appended at the end of the root, even for the vendor
                    // that loadTreeViewEDS puts first, and stays there until the next reload.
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
                    // Every matching product node is selected in turn, so with duplicate names the
                    // last one visited stays selected.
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

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selection, or with a node that has no EDS Tag, the calls below throw and
                // the catch reports a failed delete.
                TreeNode selectedNode = this.treeViewEDS.SelectedNode;
                EDS tag = (EDS) selectedNode.Tag;
                if (tag.IsPeltaroDevice())
                {
                    MessageBox.Show(Language.GetString("不能删除信捷主从站。", "Peltaro device can't be delete."));
                }
                else
                {
                    // Deletion is refused while any device on the bus was built from a file with
                    // the same FullName.
                    foreach (Device device in COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices.Values)
                    {
                        if (device.Eds.FullName == tag.FullName)
                        {
                            MessageBox.Show(Language.GetString("删除失败：请先删除项目中的以此EDS文件描述的设备。", "Delete failed：Please delete the device created by this EDS."));
                            return;
                        }
                    }
                    DeviceIdInfo deviceIdInfo = tag.GetDeviceIdInfo();
                    // Removes by the node text, which is the EDSMap key for nodes built by
                    // loadTreeViewEDS; a vendor whose map becomes empty is dropped, so no empty
                    // vendor node is rebuilt.
                    COBoxCfg.COBoxMainInstance.COData.VendorEdsMap[deviceIdInfo.sub1].EDSMap.Remove(selectedNode.Text);
                    if (COBoxCfg.COBoxMainInstance.COData.VendorEdsMap[deviceIdInfo.sub1].EDSMap.Count == 0)
                    {
                        COBoxCfg.COBoxMainInstance.COData.VendorEdsMap.Remove(deviceIdInfo.sub1);
                    }
                    // The maps change before the file is deleted, so if File.Delete throws, the
                    // catch reports it while those entries stay removed and the tree is not
                    // reloaded.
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

        private void EdsRepositoryForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the main instance's reference so it no longer points at this closed form.
            COBoxCfg.COBoxMainInstance.EdsRepositoryFormInstance = null;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EdsRepositoryForm));
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.treeViewEDS = new System.Windows.Forms.TreeView();
            this.contextMenuStripNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripNode.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            this.buttonOpen.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            this.treeViewEDS.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.treeViewEDS, "treeViewEDS");
            this.treeViewEDS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.treeViewEDS.Name = "treeViewEDS";
            this.contextMenuStripNode.Items.AddRange(new ToolStripItem[] { this.删除ToolStripMenuItem });
            this.contextMenuStripNode.Name = "contextMenuStripNode";
            resources.ApplyResources(this.contextMenuStripNode, "contextMenuStripNode");
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            resources.ApplyResources(this.删除ToolStripMenuItem, "删除ToolStripMenuItem");
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.treeViewEDS);
            base.Controls.Add(this.buttonExit);
            base.Controls.Add(this.buttonOpen);
            base.Name = "EdsRepositoryForm";
            base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EdsRepositoryForm_FormClosed);
            base.Load += new System.EventHandler(this.AddEds_Load);
            this.contextMenuStripNode.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void loadTreeViewEDS()
        {
            // Detaches the old root first so that repeated calls do not leave several roots in the
            // view.
            this.TreeNodeRoot.Remove();
            this.TreeNodeRoot = new TreeNode();
            this.treeViewEDS.Nodes.Add(this.TreeNodeRoot);
            this.TreeNodeRoot.Text = Language.GetString("CANopen设备列表", "CANopen Devices");
            foreach (VendorEDSList list in COBoxCfg.COBoxMainInstance.COData.VendorEdsMap.Values)
            {
                TreeNode vendorNode = new TreeNode();
                vendorNode.Text = list.VendorName;
                // This vendor name goes to index 0 so it heads the list; the others follow in
                // VendorEdsMap enumeration order.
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
    }
}
