/*
 * Drives the vhui32.exe tool through cmd.exe and turns its text output into message boxes or a
 * device list. The members match VirtualUsb and differ only in the executable named in each
 * command. Each public method deletes its result file, runs one command whose -r option writes
 * output there, then reads the file and matches known phrases. A missing file makes ReadAllText
 * throw, and each catch shows a failure message. DeviceList drops the header piece and the Android
 * entries, then keeps each entry's first line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XNetClient;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;
using System.Management;

namespace ABox
{
    class VirtualUsb32
    {
        /// <summary>
        /// Computed once, when the class is first used, from ABoxConfigForm.publicPathStr.
        /// </summary>
        private static readonly string virUsbFilePath = ABoxConfigForm.publicPathStr + "\\PELTARO\\XNET\\modules\\ABox\\"; //获取XNet运行目录
        /// <summary>
        /// The complete commands end with a quoted -r result path, which the methods below read.
        /// </summary>
        private static string serverIstall = "vhui32.exe -i -r \"" + virUsbFilePath + "VihuiInstall.txt\""; //服务安装指令
        /// <summary>
        /// LicenseWrite appends the filtered license, the closing quote and the -r option.
        /// </summary>
        private static string serverLicense = "vhui32.exe -t \"LICENSE SERVER,"; //服务器输入授权码指令
        private static string licenseStatus = "vhui32.exe -t \"LIST LICENSES\" -r \"" + virUsbFilePath + "LicenseResult.txt\""; //授权码状态指令
        private static string deviceList = "vhui32.exe -t \"LIST\" -r \"" + virUsbFilePath + "LIST.txt\""; //查询连接USB设备列表
        private static string autoList = "vhui32.exe -t \"LIST\" -r \"" + virUsbFilePath + "AutoFind.txt\""; //查询设备自动启动选项
        private static string autoFind = "vhui32.exe -t \"AUTOFIND\" -r \"" + virUsbFilePath + "AutoFind.txt\""; //开启自动查询设备
        private static string deviceStopAuto = "vhui32.exe -t \"AUTO USE CLEAR ALL\" -r \"" + virUsbFilePath + "AutoResult.txt\""; //关闭自动启用USB设备
        /// <summary>
        /// DeviceUse and DeviceStopUse complete this and deviceStop with a device name, the closing
        /// quote and -r.
        /// </summary>
        private static string deviceUse = "vhui32.exe -t \"USE,"; //启用指定设备
        private static string deviceStop = "vhui32.exe -t \"STOP USING,"; //停用指定设备
        private static string relativePath = "modules\\ABox\\element\\VirtualUSB\\"; //相对路径

        /// <summary>
        /// 安装后台服务
        /// </summary>
        public static void VirServerInstall()
        {
            // Removing old output first means a failed run leads to the catch message and not to
            // stale text.
            File.Delete(virUsbFilePath + "VihuiInstall.txt");
            CmdCommand(serverIstall);
            try
            {
                string rstr = File.ReadAllText(virUsbFilePath + "VihuiInstall.txt");
                // The first matching phrase decides the message. Unmatched output reports a
                // general error.
                if (rstr.Contains("is already running as a service")) { MessageBox.Show("后台服务已成功安装"); }
                else if (rstr.Contains("installed and started successfully")) { MessageBox.Show("后台服务安装成功"); }
                else if (rstr.Contains("service StartService failed, error 2")) { MessageBox.Show("后台服务文件路径错误"); }
                else { MessageBox.Show("后台服务发生异常错误"); }
            }
            catch { MessageBox.Show("后台服务安装失败"); }
        }

        /// <summary>
        /// USB设备自动查询复选框判定
        /// </summary>
        public static void DeviceAutoFind()
        {
            File.Delete(virUsbFilePath + "AutoFind.txt");
            // The list query and autoFind share AutoFind.txt. The second read below sees
            // autoFind's output when that command writes the file.
            CmdCommand(autoList);
            try
            {
                string rstr = File.ReadAllText(virUsbFilePath + "AutoFind.txt");
                if (rstr.Contains("Auto-Find currently on")) { MessageBox.Show("自动查询设备已开启"); }
                else if (rstr.Contains("Auto-Find currently off"))
                {
                    CmdCommand(autoFind);
                    rstr = File.ReadAllText(virUsbFilePath + "AutoFind.txt");
                    // Shows nothing if the autoFind reply lacks OK.
                    if (rstr.Contains("OK")) { MessageBox.Show("开启自动查询设备成功"); }
                }
                else { MessageBox.Show("开启自动查询设备异常"); }
            }
            catch { MessageBox.Show("开启自动查询设备失败"); }
        }

        /// <summary>
        /// 关闭USB设备自动启用
        /// </summary>
        public static void DeviceStopAuto()
        {
            File.Delete(virUsbFilePath + "AutoResult.txt");
            CmdCommand(deviceStopAuto);
            try
            {
                string rstr = File.ReadAllText(virUsbFilePath + "AutoResult.txt");
                if (!rstr.Contains("OK")) { MessageBox.Show("关闭自启设备异常"); }
            }
            catch { MessageBox.Show("关闭自启设备失败"); }
        }

        /// <summary>
        /// 刷新并获取已备案设备列表
        /// </summary>
        public static string[] DeviceList()
        {
            File.Delete(virUsbFilePath + "LIST.txt");
            CmdCommand1(deviceList);
            string lineStr = "";
            try { lineStr = File.ReadAllText(virUsbFilePath + "LIST.txt"); } // 将指定文件里的内容读取到str中。
            catch { MessageBox.Show("设备刷新指令执行异常"); }
            // Splits on --> markers. "Hub\n--> Dev B\n y\n" gives "Hub\n" and " Dev B\n y\n".
            String[] sArray = lineStr.Split(new string[] { "-->" }, StringSplitOptions.RemoveEmptyEntries);
            ArrayList arr = new ArrayList(sArray);
            // Zero or one piece returns an array holding one empty string.
            if (arr.Count == 1) { String[] num_0 = { "" }; return num_0; }
            else
            {
                if (arr.Count == 0) { String[] num_0 = { "" }; return num_0; }
                // Discards the text before the first marker, "Hub\n" in the example.
                arr.RemoveRange(0, 1);
                if (arr.Count > 0)
                {

                    for (int i = arr.Count - 1; i >= 0; i--)
                    {
                        // Removes entries containing Android. The loop goes backwards so that
                        // RemoveAt does not skip items.
                        if (arr[i].ToString().Contains("Android"))
                        {
                            arr.RemoveAt(i);
                        }
                    }
                }
                else { arr.Clear(); }
                string[] array = (string[])arr.ToArray(typeof(string));
                for (int k = 0; k < array.Length; k++)
                {
                    // Cuts each entry to its first line, so the example yields " Dev B\n".
                    array[k] = StrEndDel(array[k]);
                }
                return array;
            }
        }

        /// <summary>
        /// 服务器输入授权码
        /// </summary>
        /// <param name="license">写入的授权码</param>
        public static void LicenseWrite(string license)
        {
            File.Delete(virUsbFilePath + "InputLicense.txt");
            // Quote and percent characters are removed from the license before it is placed inside
            // the quoted argument.
            CmdCommand(serverLicense + CmdArgFilter(license) + "\" " + "-r \"" + virUsbFilePath + "InputLicense.txt\"");
            try
            {
                string rstr = File.ReadAllText(virUsbFilePath + "InputLicense.txt");
                // Success requires the output to be exactly "OK\r\n".
                if (rstr == "OK\r\n") { MessageBox.Show("授权码写入成功"); }
                else { MessageBox.Show("授权码写入失败，请核对授权码格式"); }
            }
            catch { MessageBox.Show("授权码写入失败"); }
        }

        /// <summary>
        /// 授权码授权状态
        /// </summary>
        public static void LicenseStatu()
        {
            File.Delete(virUsbFilePath + "LicenseResult.txt");
            CmdCommand(licenseStatus);
            try
            {
                string rstr = File.ReadAllText(virUsbFilePath + "LicenseResult.txt");
                // Success rests only on the word unlimited appearing in the output.
                if (rstr.Contains("unlimited")) { MessageBox.Show("检测到成功授权设备"); }
                else { MessageBox.Show("未检测到成功授权设备"); }
            }
            catch { MessageBox.Show("授权码状态读取失败"); }
        }

        /// <summary>
        /// 授权码授权状态
        /// </summary>
        public static string LicenseInfo()
        {
            // Same command as LicenseStatu, but it returns the raw text, or a fixed message if
            // reading fails.
            File.Delete(virUsbFilePath + "LicenseResult.txt");
            CmdCommand(licenseStatus);
            try
            {
                string rstr = File.ReadAllText(virUsbFilePath + "LicenseResult.txt");
                return rstr;
            }
            catch { return "授权码信息读取异常"; }
        }

        /// <summary>
        /// 指定设备启用
        /// </summary>
        public static void DeviceUse(string deviceName)
        {
            File.Delete(virUsbFilePath + "AutoResult.txt");
            CmdCommand(deviceUse + CmdArgFilter(deviceName) + "\" " + "-r \"" + virUsbFilePath + "AutoResult.txt\"");
            try
            {
                string rstr = File.ReadAllText(virUsbFilePath + "AutoResult.txt");
                // OK wins over FAILED, and FAILED is reported as still being applied.
                if (rstr.Contains("OK")) { MessageBox.Show("设备成功启用"); }
                else if (rstr.Contains("FAILED")) { MessageBox.Show("设备启用正在应用中"); }
                else MessageBox.Show("设备启用异常");
            }
            catch { MessageBox.Show("设备启用失败"); }
        }
        /// <summary>
        /// 指定设备停用
        /// </summary>
        public static void DeviceStopUse(string deviceName)
        {
            File.Delete(virUsbFilePath + "AutoResult.txt");
            CmdCommand(deviceStop + CmdArgFilter(deviceName) + "\" " + "-r \"" + virUsbFilePath + "AutoResult.txt\"");
            try
            {
                string rstr = File.ReadAllText(virUsbFilePath + "AutoResult.txt");
                if (rstr.Contains("OK")) { MessageBox.Show("设备已成功停用"); }
                else if (rstr.Contains("FAILED")) { MessageBox.Show("设备停用正在应用中"); }
                else MessageBox.Show("设备停用异常");
            }
            catch { MessageBox.Show("设备停用失败"); }
        }

        public static void CmdCommand(string command)
        {
            try
            {
                // The tool path is relative, so it resolves against the working directory of this
                // process.
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("cmd.exe", "/S /C " + relativePath + command);
                startInfo.CreateNoWindow = true;
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                System.Diagnostics.Process process = new System.Diagnostics.Process() { StartInfo = startInfo };
                process.Start();
                // Gives the tool up to 10.5 seconds and returns whether or not it has exited.
                process.WaitForExit(10500);
            }
            catch { MessageBox.Show("CMD指令执行异常"); }
        }

        /// <summary>
        /// Identical to CmdCommand apart from the error message. DeviceList calls it.
        /// </summary>
        public static void CmdCommand1(string command)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo("cmd.exe", "/S /C " + relativePath + command);
                startInfo.CreateNoWindow = true;
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                System.Diagnostics.Process process = new System.Diagnostics.Process() { StartInfo = startInfo };
                process.Start();
                process.WaitForExit(10500);
            }
            catch { MessageBox.Show("LIST-CMD指令执行异常"); }

        }
        /// <summary>
        /// Returns the text through its first line break. It returns an empty string if there is no
        /// break or if the break is the first character.
        /// </summary>
        private static string StrEndDel(string str)
        {
            int flag = str.IndexOf('\n');
            if (flag > 0)
            {
                str = str.Remove(flag + 1);
            }
            else
            {
                str = "";
            }
            return str;
        }

        /// <summary>
        /// 去除可能破坏命令行引号或展开变量的字符
        /// </summary>
        private static string CmdArgFilter(string arg)
        {
            // null is passed through unchanged.
            if (arg == null) return arg;
            return arg.Replace("\"", "").Replace("%", "");
        }
    }
}
