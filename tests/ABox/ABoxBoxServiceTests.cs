using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CustomListBox;
using ABox;
using XNetClient;
using Xunit;
using static Tests.FormDriver;
using static Tests.ABoxSession;

namespace Tests
{
    /// <summary>
    /// The box's own services, reached through the frpc stand-in, which the code starts beside the module, or over
    /// the Ethernet link on the box's IP (127.0.0.1)
    /// </summary>
    [Collection("ABox")]
    public class ABoxBoxServiceTests
    {
        [Fact]
        public void DownloadsTheHistoryLogToACsvFile()
        {
            // Only public static jobs are passed here by nameof, so a rename keeps the link, but
            // the job must stay public and static.
            RunBesideTheModule(GetType(), nameof(DownloadLog));
        }

        public static void DownloadLog()
        {
            Start();
            try
            {
                ABoxConfigForm form = Link(false, Id);
                // The serial settings are written before the download; the checks below expect the
                // log's second and third rows to be the Power on and DataMonitorEnable events.
                Click(form, "buttonSerialInfoEnable_Click");
                // Set before the click, since the download asks for its target file during the
                // click.
                FileToChoose = Path.Combine(CommonFolder, "log.csv");
                Click(form, "buttonLogDownload_Click");
                // Both must hold: the file can exist before it is fully written, so the form being
                // enabled again marks the end of the download.
                Assert.True(WaitFor(() => form.Enabled && File.Exists(FileToChoose)));
                string[] lines = File.ReadAllLines(FileToChoose);
                Assert.Equal("Time,Event", lines[0]);
                Assert.EndsWith(",Power on", lines[1]);
                Assert.EndsWith(",DataMonitorEnable", lines[2]);
                // A link over Ethernet must leave no frpc_64 process behind.
                Assert.Empty(Process.GetProcessesByName("frpc_64"));
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }

        [Theory]
        [InlineData(nameof(UpdateFirmwareRemotely))]
        [InlineData(nameof(UpdateFirmwareLocally))]
        public void UpdatesTheFirmwareFromAFileAndRefusesOneWithoutMd5Info(string job)
        {
            RunBesideTheModule(GetType(), job);
        }

        public static void UpdateFirmwareRemotely() => UpdateFirmware(true);

        public static void UpdateFirmwareLocally() => UpdateFirmware(false);

        static void UpdateFirmware(bool remote)
        {
            Start();
            try
            {
                ABoxConfigForm form = Link(remote, Id, "12345678");
                string folder = Path.Combine(CommonFolder, "firmware");
                Directory.CreateDirectory(folder);
                // The version in the file name, 1_0_26, is what registers 106 to 108 must read
                // after the update.
                FileToChoose = Path.Combine(folder, "ABox_1_0_26.abinx");
                byte[] image = new byte[2500];
                // The fixed seed gives the same 2500 bytes on every run.
                new Random(1).NextBytes(image);
                File.WriteAllBytes(FileToChoose, image);
                // Only the remote run tries the update before md5.info exists; it must fail with
                // the missing-file message and leave the form usable.
                if (remote)
                {
                    Click(form, "ABoxUpdateButton_Click");
                    Assert.Equal("Could not find file \"" + Path.Combine(folder, "md5.info") + "\"", Messages.Last());
                    Assert.True(form.Enabled);
                }

                // md5.info holds the image's MD5 as 32 lowercase hex digits with no line break.
                File.WriteAllText(Path.Combine(folder, "md5.info"), string.Concat(MD5.Create().ComputeHash(image).Select(b => b.ToString("x2"))));
                ReadingTime = 1000;     // the success message is still up when the update's progress window is done
                Click(form, "ABoxUpdateButton_Click");
                Assert.True(WaitFor(() => Messages.Contains("Update success,Restart takes effect") && form.Enabled));
                // The progress window must be gone within 2 seconds of the success message.
                Assert.True(WaitFor(() => !Application.OpenForms.OfType<ProcessWin.ProcessForm>().Any(), 2000));
                XNet box = Box();
                ushort[] sysPara = new ushort[110];
                box.ReadRegs(XNetRegs.XNET_Reg_SYSPara, 0, sysPara);
                // The connection is closed before the checks, so a failing check does not leave it
                // open.
                box.CloseXNet();
                Assert.Equal(new ushort[] { 1, 0, 26 }, sysPara.Skip(106).Take(3));
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }
        [Fact]
        public void StartsAndStopsTheVpnOfARemoteLink()
        {
            RunBesideTheModule(GetType(), nameof(Vpn));
        }

        public static void Vpn()
        {
            Start();
            try
            {
                ABoxConfigForm form = Link(true, Id, "12345678");
                string log = Path.Combine(Bin, "modules", "ABox", "element", "OpenVPN", "openvpn.log");
                // An earlier run's log is removed, so it cannot satisfy the wait below.
                File.Delete(log);
                Click(form, "buttonVPNEnable_Click");
                Assert.Equal("VPN is running.", Messages.Last());
                // A running VPN hides the form and leaves only the tray icon.
                Assert.False(form.Visible);
                Assert.True(form.notifyIconMainForm.Visible);
                Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("Initialization Sequence Completed")));
                Assert.Contains("VPN gate and mask 192.168.8.1 255.255.255.0", File.ReadAllText(log));
                Assert.Single(Process.GetProcessesByName("openvpn"));

                // Leaving the VPN from the tray menu must show the form again and end both openvpn
                // and frpc_64.
                Click(form, "退出VPNToolStripMenuItem_Click");
                Assert.True(form.Visible);
                Assert.False(form.notifyIconMainForm.Visible);
                Assert.Empty(Process.GetProcessesByName("openvpn"));
                Assert.Empty(Process.GetProcessesByName("frpc_64"));
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }
        [Fact]
        public void UsbPassThroughListsConnectsAndReleasesTheBoxDevicesAndTakesNoLicenceWithoutKey()
        {
            RunBesideTheModule(GetType(), nameof(UsbPassThrough));
        }

        public static void UsbPassThrough()
        {
            Start();
            try
            {
                // the client's settings of an earlier run go; the list's icon is loaded from the working folder as
                // the file modules\ABox\element\VirtualUSB\USBDeviceMin.png
                string usb = Path.Combine(Bin, "modules", "ABox", "element", "VirtualUSB");
                File.Delete(Path.Combine(usb, "vhui.state"));
                File.Copy(Path.Combine(usb, "USBDeviceMin.png"), Bin + "modules\\ABox\\element\\VirtualUSB\\USBDeviceMin.png", true);
                ABoxConfigForm form = Link(false, Id);
                // The Virtual USB page is opened first; its buttons are used below.
                ClickNode(form, "MenuTreeView_NodeMouseClick", Find<TreeView>(form, "MenuTreeView").Nodes.Find("Node_VirtualUSB", true)[0]);
                Click(form, "btnServerCheck_Click");
                // The last two messages must be these two notices, in this order.
                Assert.Equal(new[] { "后台服务安装成功", "开启自动查询设备成功" }, Messages.Skip(Messages.Count - 2));

                Click(form, "btnUsbStart_Click");
                MyListBox list = Find<MyListBox>(form, "myListBox1");
                // The list is filled from a thread, so the test waits for both devices.
                Assert.True(WaitFor(() => list.Items.Count == 2));
                Assert.Equal(new[] { " USB Flash Drive (abox.11)\n", " USB Serial Converter (abox.12)\n" }, list.Items.Cast<object>().Select(i => i.ToString()));
                list.SelectedIndex = 1;
                // The first double click takes the selected device into use, and the second
                // releases it.
                Click(form, "myListBox1_DoubleClick");
                Assert.Equal("设备成功启用", Messages.Last());
                Assert.True(WaitFor(() => list.Items.Count == 2 && list.Items[1].ToString().Contains("In-use by you")));
                // The entry is selected again before the second double click, which acts on the
                // selected entry.
                list.SelectedIndex = 1;
                Click(form, "myListBox1_DoubleClick");
                Assert.Equal("设备已成功停用", Messages.Last());
                Assert.True(WaitFor(() => list.Items.Count == 2 && !list.Items[1].ToString().Contains("In-use by you")));

                // The licence dialog is answered with a code that has no valid key, so writing it
                // must fail and the query must find no licensed device.
                AnswerDialog = dialog =>
                {
                    Find<TextBox>(dialog, "textBoxLicense").Text = "abox,unlimited,MCACFQCmP2zWXgGm";
                    Find<Button>(dialog, "buttonEnsure").PerformClick();
                };
                Click(form, "btnLicense_Click");
                Assert.Equal("授权码写入失败，请核对授权码格式", Messages.Last());
                Click(form, "btnLicQuery_Click");
                Assert.Equal("未检测到成功授权设备", Messages.Last());

                // A second click stops the listing, which must then be empty.
                Click(form, "btnUsbStart_Click");
                Pump(1000);   //the list's thread ends
                Assert.Empty(list.Items);
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }
        [Theory]
        [InlineData(nameof(VirtualSerialPortsRemotely))]
        [InlineData(nameof(VirtualSerialPortsLocally))]
        public void OpensTheVirtualSerialPortsWhoseBytesReachTheBoxAndClosesThem(string job)
        {
            RunBesideTheModule(GetType(), job);
        }

        public static void VirtualSerialPortsRemotely() => VirtualSerialPorts(true);

        public static void VirtualSerialPortsLocally() => VirtualSerialPorts(false);

        static void VirtualSerialPorts(bool remote)
        {
            Start();
            try
            {
                ABoxConfigForm form = Link(remote, Id, "12345678");
                ClickNode(form, "MenuTreeView_NodeMouseClick", Find<TreeView>(form, "MenuTreeView").Nodes.Find("Node_VirtualSerialPort", true)[0]);
                // Port 1 is ticked before enabling, so its pair is opened.
                Find<CheckBox>(form, "IfVirtualSerialPortCheckBox1").Checked = true;
                // The port name is read before enabling; it is used to open the port and to check
                // that it is gone at the end.
                string com = Find<ComboBox>(form, "comboBoxVirtualSerialPort1").Text;
                Click(form, "buttonVirtualSerialEnable_Click");
                // Opening the ports may take up to a minute; on a timeout, the messages shown so
                // far are given as the reason.
                Assert.True(WaitFor(() => form.notifyIconMainForm.Visible && !form.Visible, 60000), string.Join(" | ", Messages));
                Assert.Single(Process.GetProcessesByName("com2tcp"));

                // what a program writes to the virtual port goes to the box's ttyS1, which sends it back
                using (FileStream port = new FileStream(Path.Combine(Bin, com), FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
                {
                    byte[] hello = Encoding.ASCII.GetBytes("hello ABox");
                    port.Write(hello, 0, hello.Length);
                    port.Flush();
                    byte[] echo = new byte[hello.Length];
                    // The read runs in a task, so a missing echo fails the test after 10 seconds
                    // instead of blocking it.
                    Task<int> read = Task.Run(() =>
                    {
                        int n = 0;
                        while (n < echo.Length) n += port.Read(echo, n, echo.Length - n);
                        return n;
                    });
                    Assert.True(read.Wait(10000));
                    Assert.Equal("hello ABox", Encoding.ASCII.GetString(echo));
                }

                Click(form, "退出虚拟串口ToolStripMenuItem_Click");
                Assert.True(form.Visible);
                Assert.False(form.notifyIconMainForm.Visible);
                Assert.Empty(Process.GetProcessesByName("com2tcp"));
                Assert.False(File.Exists(Path.Combine(Bin, com)));
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
                // the port pairs, which stay (as com0com's do) until they are removed
                Process.Start(new ProcessStartInfo(Path.Combine(Bin, "setupc.exe"), "--silent remove 0") { UseShellExecute = false }).WaitForExit();
                Process.Start(new ProcessStartInfo(Path.Combine(Bin, "setupc.exe"), "--silent remove 1") { UseShellExecute = false }).WaitForExit();
            }
        }
    }
}
