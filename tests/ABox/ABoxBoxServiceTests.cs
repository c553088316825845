using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using ABox;
using XNetClient;
using Xunit;
using static Tests.ABoxSession;

namespace Tests
{
    /// <summary>The box's own services, reached through the frpc stand-in, which the code starts beside the module</summary>
    [Collection("ABox")]
    public class ABoxBoxServiceTests
    {
        [Fact]
        public void DownloadsTheHistoryLogToACsvFile()
        {
            RunBesideTheModule(GetType(), nameof(DownloadLog));
        }

        public static void DownloadLog()
        {
            Start();
            try
            {
                ABoxConfigForm form = Link(false, Id);
                Click(form, "buttonSerialInfoEnable_Click");
                FileToChoose = Path.Combine(CommonFolder, "log.csv");
                Click(form, "buttonLogDownload_Click");
                Assert.True(WaitFor(() => form.Enabled && File.Exists(FileToChoose)));
                string[] lines = File.ReadAllLines(FileToChoose);
                Assert.Equal("Time,Event", lines[0]);
                Assert.EndsWith(",Power on", lines[1]);
                Assert.EndsWith(",DataMonitorEnable", lines[2]);
                Assert.Empty(Process.GetProcessesByName("frpc_64"));
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }

        [Fact]
        public void UpdatesTheFirmwareFromAFileAndRefusesOneWithoutMd5Info()
        {
            RunBesideTheModule(GetType(), nameof(UpdateFirmware));
        }

        public static void UpdateFirmware()
        {
            Start();
            try
            {
                ABoxConfigForm form = Link(true, Id, "12345678");
                string folder = Path.Combine(CommonFolder, "firmware");
                Directory.CreateDirectory(folder);
                FileToChoose = Path.Combine(folder, "ABox_1_0_26.abinx");
                byte[] image = new byte[2500];
                new Random(1).NextBytes(image);
                File.WriteAllBytes(FileToChoose, image);
                Click(form, "ABoxUpdateButton_Click");
                Assert.Equal("Could not find file \"" + Path.Combine(folder, "md5.info") + "\"", Messages.Last());
                Assert.True(form.Enabled);

                File.WriteAllText(Path.Combine(folder, "md5.info"), string.Concat(MD5.Create().ComputeHash(image).Select(b => b.ToString("x2"))));
                Click(form, "ABoxUpdateButton_Click");
                Assert.True(WaitFor(() => Messages.Contains("Update success,Restart takes effect") && form.Enabled));
                XNet box = Box();
                ushort[] sysPara = new ushort[110];
                box.ReadRegs(XNetRegs.XNET_Reg_SYSPara, 0, sysPara);
                box.CloseXNet();
                Assert.Equal(new ushort[] { 1, 0, 26 }, sysPara.Skip(106).Take(3));
                Assert.Empty(Errors);
            }
            finally
            {
                Stop();
            }
        }
    }
}
