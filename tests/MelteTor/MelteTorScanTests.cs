using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using global::MelteTor.Common;
using global::MelteTor.Data;
using global::MelteTor.WinForms;
using Xunit;

namespace Tests.MelteTor
{
    /// <summary>
    /// ConfigParaFrom's Ethernet scan through the X-Net stand-in: one record per adapter and device with an IP
    /// in XNetDevices.txt (none without an Ethernet adapter); the device picked in EthernetInfoForm fills the IP box.
    /// </summary>
    [Collection("MelteTor")]
    public class MelteTorScanTests : IClassFixture<XNetServerFixture>
    {
        [Fact]
        public void ScanListsTheDevicesAndPutsThePickedOnesAddressInTheDialog()
        {
            // A device counts only with at least nine fields and an IP in field 7 ("-" means
            // none). Field 1 is the id, 7 the IP and 8 the name, as the asserts below use them.
            List<string[]> ipDevices = File.ReadAllLines(Path.Combine(XNetServerFixture.Bin, "XNetDevices.txt"))
                .Where(l => !l.StartsWith("#")).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length > 8 && f[7] != "-").ToList();
            // The scan yields one record per adapter and device, e.g. 2 adapters and 3 devices
            // give 6.
            int adapters = Bus_UdpScan.UdpScan.GetAdapterMap().Count;
            // the COBox tests' dialog answerer stays on for the whole run: keep it off this test's dialog
            COBoxSession.AnswerDialog = null;

            using (ConfigParaFrom dlg = new ConfigParaFrom(E_ProgressType.PLC, "Eth", 9600, ""))
            using (Timer pick = new Timer { Interval = 50 })
            {
                List<DeviceInfo> listed = null;
                // Ticks run on this thread while the scan's dialog pumps messages. The timer stops
                // itself so it answers only once.
                pick.Tick += (sender, e) =>
                {
                    EthernetInfoForm form = Application.OpenForms.OfType<EthernetInfoForm>().FirstOrDefault();
                    if (form == null) return;
                    pick.Stop();
                    ListView devLst = form.Controls.OfType<ListView>().Single();
                    listed = devLst.Items.Cast<ListViewItem>().Select(item => (DeviceInfo)item.Tag).ToList();
                    // With no rows the dialog still closes with OK and nothing picked.
                    if (listed.Count > 0) devLst.Items[0].Selected = true;
                    form.DialogResult = DialogResult.OK;
                };
                pick.Start();
                typeof(ConfigParaFrom).GetMethod("btnScan_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { dlg, EventArgs.Empty });

                // If EthernetInfoForm never opened, listed is still null here.
                Assert.Equal(adapters * ipDevices.Count, listed.Count);
                if (listed.Count > 0)
                {
                    // The first record belongs to the first device in the file.
                    string[] device = ipDevices[0];
                    Assert.Equal(device[1], listed[0].DevId);
                    Assert.Equal(device[7], listed[0].DevIp);
                    // DevName comes padded with NUL characters.
                    Assert.Equal(device[8], listed[0].DevName.TrimEnd('\0'));
                    Assert.Equal(device[7], dlg.IpAddr);
                }
            }
        }
    }
}
