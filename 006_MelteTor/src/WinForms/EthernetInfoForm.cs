/*
 * Shows the devices found on the network in a modal list and lets the user pick one. The
 * constructor builds one row per DeviceInfo and stores the object in that row's Tag. After the
 * dialog closes, GetSelectDevive reads the object back from the selected row.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MelteTor.Common;

namespace MelteTor.WinForms
{
    /// <summary>
    /// 网口扫描结果：选择一台设备
    /// </summary>
    public class EthernetInfoForm : Form
    {
        private readonly ListView devLst = new ListView();

        public EthernetInfoForm(List<DeviceInfo> devInfoLst)
        {
            bool cn = MultiLanguage.IsChinese;
            this.Text = cn ? "选择设备" : "Choose a device";
            this.ClientSize = new System.Drawing.Size(520, 260);
            this.StartPosition = FormStartPosition.CenterParent;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            this.devLst.Dock = DockStyle.Fill;
            this.devLst.View = View.Details;
            this.devLst.FullRowSelect = true;
            this.devLst.MultiSelect = false;
            this.devLst.HideSelection = false;
            this.devLst.Columns.Add(cn ? "设备名称" : "Name", 120);
            this.devLst.Columns.Add(cn ? "IP地址" : "IP address", 100);
            this.devLst.Columns.Add("ID", 150);
            this.devLst.Columns.Add(cn ? "本机网卡" : "Local adapter", 140);
            foreach (DeviceInfo devInfo in devInfoLst)
            {
                // Columns follow the header order: name, device IP, ID, then the local adapter
                // name and the local IP joined by a space.
                ListViewItem item = new ListViewItem(new string[] { devInfo.DevName, devInfo.DevIp, devInfo.DevId, devInfo.LocalNetworkName + " " + devInfo.LocalIp });
                item.Tag = devInfo;
                this.devLst.Items.Add(item);
            }
            // Setting DialogResult closes a dialog shown with ShowDialog, so a double-click acts
            // like pressing OK.
            this.devLst.DoubleClick += (sender, e) => this.DialogResult = DialogResult.OK;

            // With right-to-left flow, the first button added (Cancel) sits at the right edge and
            // OK sits to its left.
            FlowLayoutPanel btnPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            Button btnCancel = new Button { Text = cn ? "取消" : "Cancel", DialogResult = DialogResult.Cancel };
            Button btnOK = new Button { Text = cn ? "确定" : "OK", DialogResult = DialogResult.OK };
            btnPanel.Controls.Add(btnCancel);
            btnPanel.Controls.Add(btnOK);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;

            // The Fill list is added before the Bottom panel. Docking lays out the later-added
            // panel first, so the list fills only the space left above it.
            this.Controls.Add(this.devLst);
            this.Controls.Add(btnPanel);
        }

        /// <summary>
        /// 选中的设备，未选为 null
        /// </summary>
        public DeviceInfo GetSelectDevive()
        {
            // Pressing OK with no row selected still yields null, so the caller has to check the
            // result.
            return this.devLst.SelectedItems.Count == 0 ? null : this.devLst.SelectedItems[0].Tag as DeviceInfo;
        }
    }
}
