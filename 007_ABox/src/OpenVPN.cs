/*
 * Starts and stops the bundled OpenVPN client as a separate process. StartVPN launches it hidden
 * from its own folder. CloseVPN ends every running process named openvpn, whoever started it.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ABox
{
    /// <summary>
    /// OpenVPN客户端：经frpc的VPN访问端口(127.0.0.1:1194)连接ABox
    /// </summary>
    public static class OpenVPN
    {
        /// <summary>
        /// 启动OpenVPN客户端
        /// </summary>
        public static void StartVPN()
        {
            string path = Path.Combine(Application.StartupPath, "modules", "ABox", "element", "OpenVPN");
            ProcessStartInfo openvpn = new ProcessStartInfo(Path.Combine(path, "openvpn.exe"), "--config client.ovpn");
            // client.ovpn is a relative path, so it is looked up in this working directory.
            openvpn.WorkingDirectory = path;
            openvpn.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(openvpn);
        }

        /// <summary>
        /// 关闭所有OpenVPN客户端
        /// </summary>
        public static void CloseVPN()
        {
            foreach (Process p in Process.GetProcessesByName("openvpn"))
            {
                if (p.ProcessName == "openvpn")
                {
                    p.Kill();
                    // Each kill is awaited, so once CloseVPN returns those processes have exited.
                    p.WaitForExit();
                }
            }
        }
    }
}
