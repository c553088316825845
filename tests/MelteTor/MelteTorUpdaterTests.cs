using global::MelteTor.Data;
using Xunit;

namespace Tests.MelteTor
{
    /// <summary>
    /// The five updaters that stand on the PLC bootloader and servo panel protocols, against the same stand-ins,
    /// at baud rates ConfigParaFrom offers for them.
    /// </summary>
    [Collection("MelteTor")]
    public class MelteTorUpdaterTests
    {
        [Theory]
        [InlineData(E_ProgressType.VFDCANopen, 115200, 0x8000)]
        [InlineData(E_ProgressType.StepDriver, 19200, 0)]
        [InlineData(E_ProgressType.VFDEtherCAT, 57600, 0)]
        [InlineData(E_ProgressType.LD, 0, 0)]
        public void UpdatesOverThePlcBootloader(E_ProgressType type, int baudRate, int flashAddr)
        {
            // Seeding with the type gives each case different bytes.
            byte[] firmware = MelteTorTests.Data(3000, (int)type);
            using (MelteTorStandIn device = new MelteTorStandIn(type == E_ProgressType.LD ? "tcp" : "pty", "plc"))
            {
                string port = type == E_ProgressType.LD ? "Eth" : device.Port;
                MelteTorTests.Run run = new MelteTorTests.Run().Update(type, port, device.Write("fw.bin", firmware), baudRate);
                Assert.True(run.Result, string.Join("\n", run.Log));
                // VFDCANopen images land at 0x8000, the others at 0.
                Assert.Equal(firmware, device.Flash(flashAddr, firmware.Length));
                Assert.Equal(run.Max, run.Value);
            }
        }

        [Fact]
        public void UpdatesAServoDriveAsAServoPanel()
        {
            byte[] data = MelteTorTests.Data(4096, 12);
            using (MelteTorStandIn servo = new MelteTorStandIn("pty", "servopanel"))
            {
                MelteTorTests.Run run = new MelteTorTests.Run().Update(E_ProgressType.Servo, servo.Port, servo.Write("servo.bin", MelteTorTests.ServoPanelFile(data)), 115200);
                Assert.True(run.Result, string.Join("\n", run.Log));
                Assert.Equal(data, servo.Flash(0x1000, 4096));
            }
        }
    }
}
