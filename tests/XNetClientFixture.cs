using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// A Windows common folder of the tests' own (WINDOWS_COMMON_FOLDER, laid out by WindowsCommonFolder.sh beside
    /// the binaries), so that XNet starts the X-Net stand-in beside the binaries; no stand-in runs before the
    /// first test and after the last.
    /// </summary>
    public class XNetServerFixture : IDisposable
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// A fresh Guid gives each fixture instance its own folder, so the folder deleted in
        /// Dispose is only ever this fixture's.
        /// </summary>
        public readonly string CommonFolder = Path.Combine(Path.GetTempPath(), "xnet-test-" + Guid.NewGuid().ToString("N"));

        public XNetServerFixture()
        {
            // No X_Net_Windows may run before the first test, so XNet has to start its own once
            // the variable points at this folder.
            StopServer();
            Process process = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(Bin, "WindowsCommonFolder.sh") + "\" \"" + CommonFolder + "\"") { UseShellExecute = false });
            // The script must finish laying out the folder before XNet can be pointed at it.
            process.WaitForExit();
            Environment.SetEnvironmentVariable("WINDOWS_COMMON_FOLDER", CommonFolder);
        }

        /// <summary>Stops every X_Net_Windows and waits until none is left</summary>
        public static void StopServer()
        {
            foreach (Process server in Process.GetProcessesByName("X_Net_Windows"))
            {
                try
                {
                    server.Kill();
                    server.WaitForExit();
                }
                catch (SystemException)
                {
                    //ended meanwhile
                }
            }
            // Waits at most 100 × 20 ms = 2 s for processes that were still exiting or had just
            // started.
            for (int i = 0; i < 100 && Process.GetProcessesByName("X_Net_Windows").Length > 0; i++)
            {
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            StopServer();
            Environment.SetEnvironmentVariable("WINDOWS_COMMON_FOLDER", null);
            Directory.Delete(CommonFolder, true);
        }
    }
}
