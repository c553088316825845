using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

namespace Tests
{
    public class CanControlAPIExampleTests : IClassFixture<XNetServerFixture>
    {
        /// <summary>
        /// CallerFilePath gives this source file's path at compile time. The README is two folders
        /// above it.
        /// </summary>
        private static string ReadmeExample([CallerFilePath] string testFile = "")
        {
            string readme = File.ReadAllText(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "README.md"));
            int section = readme.IndexOf("## CanControlAPI (002)");
            // The first csharp block after the section heading, up to its closing fence.
            int start = readme.IndexOf("```csharp\n", section) + "```csharp\n".Length;
            return readme.Substring(start, readme.IndexOf("```", start) - start);
        }

        /// <summary>Runs a command in the binaries' folder; its output goes through a file, which the X-Net stand-in that it starts does not hold open</summary>
        private static string Run(string command)
        {
            string output = Path.Combine(Path.GetTempPath(), "CanControlAPIExample.out");
            // Single quotes keep the command's double quotes intact for bash -c.
            Process process = Process.Start(new ProcessStartInfo("bash", "-c '" + command + " > \"" + output + "\" 2>&1'") { UseShellExecute = false, WorkingDirectory = XNetServerFixture.Bin });
            Assert.True(process.WaitForExit(60000));
            string text = File.ReadAllText(output);
            Assert.True(process.ExitCode == 0, text);
            return text;
        }

        [Fact]
        public void TheReadmeExampleRunsEveryJobAgainstTheGatewayStandIn()
        {
            string source = Path.Combine(Path.GetTempPath(), "CanControlAPIExample.cs");
            File.WriteAllText(source, ReadmeExample());
            Run("mcs -out:CanControlAPIExample.exe -r:CanControlAPI.dll -r:XNetClient.dll \"" + source + "\"");
            string output = Run("mono CanControlAPIExample.exe");
            // The server is stopped before the checks, so a failing check does not leave it
            // running.
            XNetServerFixture.StopServer();
            foreach (string line in new[] { "start: True", "node 2: vendor 0x321, product 0x1001", "SDO read: 0, value 0x5a", "download: True", "upload: True",
                "line 1, master 1, slave 2: heartbeat 200 ms, TPDO 0x1800 maps 0x6000", "NMT: True", "stop: True" })
                Assert.Contains(line + "\n", output);
        }
    }
}
