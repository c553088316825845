using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Tests.MelteTor
{
    /// <summary>
    /// A device stand-in of stubs/MelteTorDevices behind socat: on a pseudo-terminal ("pty", Port), or on UDP / TCP port
    /// 5000 of 127.0.0.1 ("udp", "tcp"); device "none" never answers. Its flash image lands in FlashFile when the update ends.
    /// </summary>
    sealed class MelteTorStandIn : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "meltetor-" + Guid.NewGuid().ToString("N"));
        private readonly Process _socat;

        public string Port { get { return Path.Combine(Dir, "tty"); } }

        public string FlashFile { get { return Path.Combine(Dir, "flash.bin"); } }

        public MelteTorStandIn(string link, string device, string arg = "")
        {
            Directory.CreateDirectory(Dir);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MelteTorDevices.exe");
            // raw,echo=0 passes bytes unchanged and does not echo them back. reuseaddr lets a new
            // listener bind 5000 while an earlier connection is still in TIME_WAIT.
            string address = link == "pty" ? "pty,link=" + Port + ",raw,echo=0" : link + "-listen:5000,reuseaddr";
            // Trim drops the trailing space when arg is empty; "sleep 600" keeps the line open
            // without answering.
            string command = device == "none" ? "sleep 600" : ("mono " + exe + " " + device + " " + FlashFile + " " + arg).Trim();
            _socat = Process.Start(new ProcessStartInfo("socat", address + " \"exec:" + command + "\"") { UseShellExecute = false });
            string table = "/proc/net/" + link;
            // Waits at most 200 × 25 ms = 5 s, then goes on without an error.
            for (int i = 0; i < 200; i++)
            {
                if (link == "pty" ? File.Exists(Port) : Listening(table)) return;
                Thread.Sleep(25);
            }
        }

        /// <summary>Whether a socket of /proc/net/udp or tcp has local port 5000; for tcp it must listen (state 0A), not be an earlier connection in TIME_WAIT</summary>
        private static bool Listening(string table)
        {
            foreach (string line in File.ReadAllLines(table))
            {
                string[] fields = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // /proc/net prints ports in hex: 0x1388 is 5000. Field 1 is the local address,
                // field 3 the state.
                if (fields[1].EndsWith(":1388") && (table.EndsWith("udp") || fields[3] == "0A")) return true;
            }
            return false;
        }

        /// <summary>A file of the test's own in the stand-in's folder</summary>
        public string Write(string name, byte[] content)
        {
            string file = Path.Combine(Dir, name);
            File.WriteAllBytes(file, content);
            return file;
        }

        /// <summary>The flash image's bytes at addr (empty when the update did not end)</summary>
        public byte[] Flash(int addr, int count)
        {
            byte[] flash = File.Exists(FlashFile) ? File.ReadAllBytes(FlashFile) : new byte[0];
            // Clamps to the bytes that exist, e.g. 600 flash bytes, addr 500 and count 200 give
            // 100. A start past the end gives none.
            byte[] result = new byte[Math.Max(0, Math.Min(count, flash.Length - addr))];
            // Math.Min keeps the source index in range when result is empty.
            Array.Copy(flash, Math.Min(addr, flash.Length), result, 0, result.Length);
            return result;
        }

        public void Dispose()
        {
            // socat must have ended before its folder is deleted.
            if (!_socat.HasExited) _socat.Kill();
            _socat.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }
}
