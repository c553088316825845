using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using global::MelteTor.Common;
using global::MelteTor.Data;
using global::MelteTor.UpdateProgress;
using global::MelteTor.WinForms;
using Xunit;

namespace Tests.MelteTor
{
    using MultiLanguage = global::MelteTor.Common.MultiLanguage;

    /// <summary>
    /// MelteTor's jobs, driven as MainForm drives them: MainProgress with a log, a progress maximum and progress steps;
    /// InitProtocol by port ("Eth": IP), DeviceAutoUpdate, then StopUpdate.
    /// </summary>
    [Collection("MelteTor")]
    public class MelteTorTests
    {
        /// <summary>
        /// Collects what MainProgress reports: log lines, the maximum and the current step total.
        /// </summary>
        internal sealed class Run
        {
            public readonly List<string> Log = new List<string>();
            public int Max, Value;
            public bool Result;
            internal MainProgress Progress;

            public Run()
            {
                // A new maximum resets Value to 0. Steps stop at Max, e.g. Max 600, Value 590,
                // step 20 gives 600.
                Progress = new MainProgress(Log.Add, max => { Max = max; Value = 0; }, step => Value = Math.Min(Max, Value + step));
            }

            public Run Update(E_ProgressType type, string port, string file, int baudRate = 115200, string ip = "127.0.0.1")
            {
                // "Eth" means Ethernet at ip; any other port is a serial port name used with
                // baudRate.
                E_CommMode commMode = port == "Eth" ? E_CommMode.Eth : E_CommMode.Coms;
                if (commMode == E_CommMode.Eth) Progress.InitProtocol(ip, type);
                else Progress.InitProtocol(port, baudRate, type);
                Result = Progress.DeviceAutoUpdate(file, commMode, type);
                // Every run ends with StopUpdate, whether the update succeeded or not.
                Progress.StopUpdate(type);
                return this;
            }
        }

        internal static byte[] Data(int length, int seed)
        {
            byte[] data = new byte[length];
            // A fixed seed gives the same bytes every run, so a failure repeats.
            new Random(seed).NextBytes(data);
            return data;
        }

        /// <summary>A PLC .sys file (PLCFile): version 1, PLC type.series.model 1.1.1 for versions 1-9, sections at memAddrs</summary>
        internal static byte[] SysFile(uint[] memAddrs, byte[][] sections)
        {
            // The header is 0x14 bytes plus 12 per section (file offset, memory address, length).
            // Two sections give 0x14 + 24 = 0x2C, where the first section's data starts.
            int head = 0x14 + 12 * sections.Length;
            byte[] file = new byte[head + sections.Sum(s => s.Length)];
            file[0] = 1;
            byte[] fwInfo = { 1, 1, 1, 1, 9, 1, 9, 1, 9 };
            Array.Copy(fwInfo, 0, file, 4, fwInfo.Length);
            // The section count takes one byte, so at most 255 sections.
            file[0x10] = (byte)sections.Length;
            // pos grows by each section's length, so the sections lie back to back after the
            // header.
            for (int i = 0, pos = head; i < sections.Length; pos += sections[i].Length, i++)
            {
                BitConverter.GetBytes((uint)pos).CopyTo(file, 0x14 + 12 * i);
                BitConverter.GetBytes(memAddrs[i]).CopyTo(file, 0x18 + 12 * i);
                BitConverter.GetBytes((uint)sections[i].Length).CopyTo(file, 0x1c + 12 * i);
                sections[i].CopyTo(file, pos);
            }
            return file;
        }

        /// <summary>A servo panel firmware file (ServoPanelFile): one file, two 2048-byte sections to 0x1000 and 0x1800, CRC16 at the end</summary>
        internal static byte[] ServoPanelFile(byte[] data)
        {
            // 0x60 header bytes, then the data, then 2 CRC bytes. Data must be 4096 bytes to fill
            // the two 2048-byte sections declared below.
            byte[] file = new byte[0x60 + data.Length + 2];
            uint[] head = { 1, 7, 0x20, 0x40, 0x60 };
            uint[] fileInfo = { 1, 0, 0, 2, 0, 0, 0 };
            uint[] segments = { 2, 0, 0x1000, 2048, 2048, 0x1800, 2048 };
            for (int i = 0; i < head.Length; i++) BitConverter.GetBytes(head[i]).CopyTo(file, 4 * i);
            for (int i = 0; i < fileInfo.Length; i++) BitConverter.GetBytes(fileInfo[i]).CopyTo(file, 0x20 + 4 * i);
            for (int i = 0; i < segments.Length; i++) BitConverter.GetBytes(segments[i]).CopyTo(file, 0x40 + 4 * i);
            data.CopyTo(file, 0x60);
            byte crc1, crc2;
            // The CRC covers everything but its own two bytes, stored crc2 first.
            Utility.CRC16(file, file.Length - 2, out crc1, out crc2);
            file[file.Length - 2] = crc2;
            file[file.Length - 1] = crc1;
            return file;
        }

        private static T Field<T>(object o, string name)
        {
            // Reads only private instance fields. A renamed field makes GetField return null and
            // this throws.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void MainFormStartsWithTheToolAndLanguageOfTheArguments()
        {
            // SetLang and SetNationFromRegedit change the UI culture; finally puts it back so
            // later tests keep their language.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Appconfig.SetToolMode("ServoPanel");
                Appconfig.SetLang("en-US");
                MultiLanguage.SetNationFromRegedit();
                using (MainForm form = new MainForm())
                {
                    Assert.Equal(E_ProgressType.ServoPanel, Field<ComboBox>(form, "devTypeCbx").SelectedItem);
                    Assert.Equal("Start", Field<Button>(form, "btnStart").Text);
                }
                Appconfig.SetLang("zh-CN");
                MultiLanguage.SetNationFromRegedit();
                using (ConfigParaFrom dlg = new ConfigParaFrom(E_ProgressType.PLC, "Eth", 9600, "127.0.0.1"))
                {
                    Assert.Equal("通讯参数设置", dlg.Text);
                    Assert.Equal("IP地址", Field<Label>(dlg, "commParaLab").Text);
                }
            }
            finally
            {
                // Later tests' MainForm starts in PLC mode.
                Appconfig.ToolMode = E_ProgressType.PLC;
                CultureInfo.DefaultThreadCurrentUICulture = null;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void MainFormGoesBackToItsSerialPortForATypeWithoutEthernet()
        {
            string port = System.IO.Ports.SerialPort.GetPortNames().FirstOrDefault() ?? "";
            Appconfig.ToolMode = E_ProgressType.PLC;
            using (MainForm form = new MainForm())
            {
                form.Show();
                // the communication dialog, answered as a user does: Eth, an IP, OK
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 };
                answer.Tick += (sender, e) =>
                {
                    // Visible skips ConfigParaFrom instances that are not shown.
                    ConfigParaFrom dlg = Application.OpenForms.OfType<ConfigParaFrom>().FirstOrDefault(f => f.Visible);
                    if (dlg == null) return;
                    answer.Stop();
                    Field<ComboBox>(dlg, "commPortCbx").Text = "Eth";
                    Field<TextBox>(dlg, "ipAddrTxt").Text = "127.0.0.1";
                    Field<Button>(dlg, "btnOK").PerformClick();
                };
                answer.Start();
                Field<Button>(form, "btnCommPara").PerformClick();
                answer.Dispose();
                Label commPara = Field<Label>(form, "commParaLab");
                // Port and address are separated by two spaces.
                Assert.Equal("Eth  127.0.0.1", commPara.Text);

                Field<ComboBox>(form, "devTypeCbx").SelectedItem = E_ProgressType.ServoMotor;
                // ServoMotor has no Ethernet, so the label shows the serial port and 115200.
                Assert.Equal(port + "  115200", commPara.Text);
                if (port == "") return;    // no serial port on this machine: Start has none to open
                // An empty temporary file is enough; the test checks the serial port used, not the
                // update.
                Field<TextBox>(form, "fileTxt").Text = System.IO.Path.GetTempFileName();
                Field<Button>(form, "btnStart").PerformClick();
                // Start stays disabled while the update runs; waits up to 30 s for it to come
                // back.
                Assert.True(FormDriver.WaitFor(() => Field<Button>(form, "btnStart").Enabled, 30000));
                object protocol = Field<object>(Field<object>(form, "_mainProgress"), "_protocol");
                Assert.Equal(port, Field<System.IO.Ports.SerialPort>(protocol, "_serialPort").PortName);
                // The log must not show a NullReferenceException's message.
                Assert.DoesNotContain(new NullReferenceException().Message, Field<TextBox>(form, "logTxt").Text);
            }
        }

        [Fact]
        public void ConfigParaFromKeepsTheChosenPortAndRefusesMissingInput()
        {
            using (ConfigParaFrom dlg = new ConfigParaFrom(E_ProgressType.PLC, "Eth", 9600, "not an ip"))
            {
                ComboBox ports = Field<ComboBox>(dlg, "commPortCbx");
                Label errInfo = Field<Label>(dlg, "errInfoLab");
                MethodInfo closing = typeof(ConfigParaFrom).GetMethod("ConfigParaFrom_FormClosing", BindingFlags.Instance | BindingFlags.NonPublic);
                Func<bool> close = () =>
                {
                    FormClosingEventArgs e = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    closing.Invoke(dlg, new object[] { dlg, e });
                    return !e.Cancel;
                };
                // The closing handler checks the input only when the result is OK.
                dlg.DialogResult = DialogResult.OK;

                // "not an ip" is refused and keeps the dialog open.
                Assert.False(close());
                Assert.Equal(UpdateNotify.ConfigIPAddr, errInfo.Text);

                // Clearing the port selection sets the error at once, before any close.
                ports.SelectedIndex = -1;
                Assert.Equal(UpdateNotify.ConfigCommPortName, errInfo.Text);
                Assert.False(close());

                // The last port in the list is "Eth", as asserted below.
                ports.SelectedIndex = ports.Items.Count - 1;
                Field<TextBox>(dlg, "ipAddrTxt").Text = "127.0.0.1";
                Assert.True(close());
                Assert.Equal("Eth", dlg.CommPortName);
                Assert.Equal("127.0.0.1", dlg.IpAddr);
                Assert.Equal(9600, dlg.BaudRate);
            }
        }

        [Fact]
        public void UpdatesAPlcOverSerialWithBinAndSysFiles()
        {
            byte[] bin = Data(600, 1);
            using (MelteTorStandIn plc = new MelteTorStandIn("pty", "plc"))
            {
                // A .bin file at the default 115200 baud lands at flash address 0.
                Run run = new Run().Update(E_ProgressType.PLC, plc.Port, plc.Write("fw.bin", bin));
                Assert.True(run.Result, string.Join("\n", run.Log));
                Assert.Equal(bin, plc.Flash(0, 600));
                // Steps count bytes: 600 bytes sent give 600.
                Assert.Equal(600, run.Value);
            }
            byte[][] sections = { Data(1500, 2), Data(700, 3) };
            using (MelteTorStandIn plc = new MelteTorStandIn("pty", "plc"))
            {
                // Each .sys section lands at its own memory address, here at 9600 baud.
                Run run = new Run().Update(E_ProgressType.PLC, plc.Port, plc.Write("fw.sys", SysFile(new uint[] { 0x4000, 0x8000 }, sections)), 9600);
                Assert.True(run.Result, string.Join("\n", run.Log));
                Assert.Equal(sections[0], plc.Flash(0x4000, 1500));
                Assert.Equal(sections[1], plc.Flash(0x8000, 700));
                Assert.Contains(UpdateNotify.SetSleep, run.Log);
            }
        }

        [Fact]
        public void UpdatesAPlcOverEthernet()
        {
            byte[][] sections = { Data(2100, 4) };
            using (MelteTorStandIn plc = new MelteTorStandIn("udp", "plc"))
            {
                Run run = new Run().Update(E_ProgressType.PLC, "Eth", plc.Write("fw.sys", SysFile(new uint[] { 0x2000 }, sections)));
                Assert.True(run.Result, string.Join("\n", run.Log));
                Assert.Equal(sections[0], plc.Flash(0x2000, 2100));
                Assert.Contains(UpdateNotify.StartSetIP, run.Log);
            }
        }

        [Fact]
        public void UpdatesAServoPanel()
        {
            byte[] data = Data(4096, 5);
            using (MelteTorStandIn panel = new MelteTorStandIn("pty", "servopanel"))
            {
                Run run = new Run().Update(E_ProgressType.ServoPanel, panel.Port, panel.Write("panel.bin", ServoPanelFile(data)), 57600);
                Assert.True(run.Result, string.Join("\n", run.Log));
                // The sections at 0x1000 and 0x1800 are 2048 bytes each and meet, so 4096 bytes
                // from 0x1000 hold all the data.
                Assert.Equal(data, panel.Flash(0x1000, 4096));
                Assert.Equal(4096, run.Value);
            }
        }

        [Fact]
        public void UpdatesAServoMotorEncoder()
        {
            byte[] data = Data(500, 6);
            using (MelteTorStandIn motor = new MelteTorStandIn("pty", "servomotor"))
            {
                Run run = new Run().Update(E_ProgressType.ServoMotor, motor.Port, motor.Write("motor.dat", data));
                Assert.True(run.Result, string.Join("\n", run.Log));
                Assert.Equal(data, motor.Flash(0, 500));
                Assert.Equal(run.Max, run.Value);
            }
        }

        [Fact]
        public void StopEndsAnUpdateHalfWay()
        {
            using (MelteTorStandIn plc = new MelteTorStandIn("pty", "plc"))
            {
                Run run = new Run();
                // 256 KiB keeps the update running long enough to be stopped halfway.
                string file = plc.Write("fw.bin", Data(256 * 1024, 7));
                Task<Run> update = Task.Run(() => run.Update(E_ProgressType.PLC, plc.Port, file));
                // Waits at most 400 × 25 ms = 10 s for the first progress step.
                for (int i = 0; i < 400 && run.Value == 0; i++) Thread.Sleep(25);
                run.Progress.StopUpdate(E_ProgressType.PLC);
                Assert.True(update.Wait(20000));
                Assert.False(run.Result);
                // At least one step ran and the last one did not.
                Assert.InRange(run.Value, 1, run.Max - 1);
                // No flash image means the update never ended.
                Assert.Empty(plc.Flash(0, 1));
            }
        }

        [Fact]
        public void UpdatesEndWithTheErrorTheCodeReports()
        {
            // a device that does not answer
            using (MelteTorStandIn silent = new MelteTorStandIn("pty", "none"))
            {
                Run run = new Run().Update(E_ProgressType.ServoMotor, silent.Port, silent.Write("motor.dat", Data(10, 8)));
                Assert.False(run.Result);
                Assert.Equal(MultiLanguage.ErrString(UpdateErr.SendDataFail), run.Log.Last());
            }
            // a PLC of another type than the file's
            using (MelteTorStandIn plc = new MelteTorStandIn("pty", "plc", "2.1.1"))
            {
                Run run = new Run().Update(E_ProgressType.PLC, plc.Port, plc.Write("fw.sys", SysFile(new uint[] { 0 }, new[] { Data(10, 9) })));
                Assert.False(run.Result);
                Assert.StartsWith(MultiLanguage.ErrString(UpdateErr.PLCTypeNotMatch), run.Log.Last());
            }
            // files of the wrong type or format
            using (MelteTorStandIn panel = new MelteTorStandIn("pty", "servopanel"))
            {
                // The .hex file is refused by its type alone, before any device is reached.
                Run run = new Run().Update(E_ProgressType.PLC, "Eth", panel.Write("fw.hex", Data(10, 10)));
                Assert.Equal(MultiLanguage.ErrString(UpdateErr.UnSupportFileType), run.Log.Last());
                byte[] broken = ServoPanelFile(Data(4096, 11));
                // One bit flipped in the data makes the stored CRC disagree.
                broken[100] ^= 1;
                run = new Run().Update(E_ProgressType.ServoPanel, panel.Port, panel.Write("panel.bin", broken));
                Assert.False(run.Result);
                Assert.Equal(MultiLanguage.ErrString(UpdateErr.UnSupportFmFileFormat), run.Log.Last());
            }
        }
    }
}
