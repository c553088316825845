using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;


namespace ABox
{
    /// <summary>
    /// 获取需要写入的ID等，写入frpc.ini文件；开关frpc_.exe
    /// </summary>
    public class Frp
    {
        /// <summary>
        /// Used with SHGetSpecialFolderPath, so every config file lives under the all-users
        /// Documents folder, shared by all accounts on the machine.
        /// </summary>
        private const int CSIDL_COMMON_DOCUMENTS = 46;  //System folder for all users to store documents. corresponds to %ALLUSERSPROFILE%\Documents.
        [DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);

        private StringBuilder PathBuilder;

        private string FrpcIniPath;//Frp启动配置文件路径。

        public string ServerAddr = "203.0.113.10";//Frps服务器ip
        public string ServerToken = "<FRP_SERVER_TOKEN>";//Frps服务器密码
        private string ID;

        private string downLoadIP;
        /// <summary>
        /// Each read re-parses rscc.ini and overwrites whatever was assigned through the setter. It
        /// throws if the file, or a section matching the current ID, is missing.
        /// </summary>
        public string DownLoadIP
        {
            get
            {
                ReadDownloadIpPort();
                return downLoadIP;
            }
            set
            {
                downLoadIP = value;
            }
        }
        private string downLoadPort;
        public string DownLoadPort
        {
            get
            {
                ReadDownloadIpPort();
                return downLoadPort;
            }
            set
            {
                downLoadPort = value;
            }
        }


        public Frp()
        {
            string str1, str2;



            byte[] bTemp = new byte[65535];
            int i;

            string section = "common";

            string key = "serverPath";



            str1 = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            str2 = str1 + "\\PELTARO\\XNET\\Config.ini";


            i = GetPrivateProfileString(section, key, null, bTemp, bTemp.GetUpperBound(0), str2);
            PathBuilder = new StringBuilder(260);
            // PathBuilder is the base of every config path in the instance methods. 260 characters
            // (MAX_PATH) is the buffer size SHGetSpecialFolderPath expects.
            SHGetSpecialFolderPath(IntPtr.Zero, PathBuilder, CSIDL_COMMON_DOCUMENTS, false);
        }

        /// <summary>
        /// 开启frpc_x,启动端口转换
        /// </summary>
        public static void FrpStart(string _fileName)
        {
            //判断系统是32位还是64位
            string str = SystemPlatform_32_64();
            StringBuilder FrpcIniPath = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, FrpcIniPath, CSIDL_COMMON_DOCUMENTS, false);
            //判断文件夹是否存在
            if (!Directory.Exists(FrpcIniPath.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc"))
            {

                Directory.CreateDirectory(FrpcIniPath.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc");
            }
            string _parameter = FrpcIniPath.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\" + _fileName;


            // Runs frpc_32.exe or frpc_64.exe, depending on SystemPlatform_32_64. The config path
            // is quoted because it may contain spaces. _fileName must match the name given to the
            // FrpConfig method that wrote it.
            ProcessStartInfo PSinfo = new ProcessStartInfo(Application.StartupPath + "\\modules\\ABox\\element\\frpc_" + str + ".exe", "-c \"" + _parameter + "\"");
            PSinfo.WindowStyle = ProcessWindowStyle.Hidden;//进程窗口为隐藏
            Process.Start(PSinfo);//打开进程

        }

        /// <summary>
        /// 关闭所有通过frpc_打开的端口转换进程
        /// </summary>
        public static void FrpClose()
        {
            string str = SystemPlatform_32_64();
            Process[] pTemp = System.Diagnostics.Process.GetProcesses();

            for (int i = 0; i < pTemp.Length; i++)
            {
                try
                {
                    // ProcessName has no ".exe". Every process with this name is killed, including
                    // ones this instance did not start.
                    if (pTemp[i].ProcessName == "frpc_" + str)
                    {
                        // Kill does not wait. The process may still be exiting when the method
                        // returns.
                        pTemp[i].Kill();//停止相应的进程。

                    }
                }
                catch (InvalidOperationException) { }//Mono：列表中可有已退出而未回收的子进程

            }

        }

        /// <summary>
        /// 生成Frp启动配置文件
        /// </summary>
        /// <param name="_id"> ID由ABox生成</param>
        /// <param name="_password">与登录密码是和一个，用于匹配登录成功后分配的服务。</param>
        /// <param name="_fileName">配置文件后缀不同，允许多混合连接</param>
        public void FrpConfigSerialttyS0(string _id, string _password, string _fileName)
        {
            FrpcIniPath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\" + _fileName;
            //判断文件夹是否存在
            if (!Directory.Exists(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc"))
            {

                Directory.CreateDirectory(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc");
            }
            string str = "";
            //读写遥控ID
            string[] strArray = new string[5] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
            // Packs the 17-character ID into 8 bytes, written as 16 hex characters. Example:
            // "12345678900AB0042" splits into 123|456|789|00AB|0042 and gives 00 7b c8 15 00 ab 00
            // 2a, so "007bc81500ab002a". Only 8 of the 10 bytes are used.
            byte[] byArray = new byte[10];
            // Segment 0 can reach 999, so it takes two bytes (high, then low).
            byArray[0] = (byte)(Convert.ToInt32(strArray[0]) >> 8);
            byArray[1] = (byte)Convert.ToInt32(strArray[0]);
            // Segments 1 and 2 keep only their low byte, so 456 becomes 0xc8 and 789 becomes 0x15.
            byArray[2] = (byte)Convert.ToInt32(strArray[1]);
            byArray[3] = (byte)Convert.ToInt32(strArray[2]);
            // Segment 3 is parsed as hex and segment 4 as decimal, each split into two bytes. An
            // ID shorter than 17 characters throws ArgumentOutOfRangeException. Non-numeric text
            // throws FormatException.
            byArray[4] = (byte)(Convert.ToInt32(strArray[3], 16) >> 8);
            byArray[5] = (byte)Convert.ToInt32(strArray[3], 16);
            byArray[6] = (byte)(Convert.ToInt32(strArray[4]) >> 8);
            byArray[7] = (byte)Convert.ToInt32(strArray[4]);

            for (int i = 0; i < 8; i++)
            {
                str += byArray[i].ToString("x2");
            }
            // ReadDownloadIpPort builds its section name from ID. A FrpConfig method must run
            // first in this instance, or the search looks for "[_download_visitor]".
            ID = str;//保存ID


            string IniContent;
            IniContent = "[common]\r\n";
            IniContent += ("server_addr = " + ServerAddr + "\r\n");
            IniContent += "server_port = 540\r\n";
            IniContent += ("privilege_token = " + ServerToken + "\r\n");
            IniContent += "tcp_mux = true\r\n";
            IniContent += "pool_count = 5\r\n";
            IniContent += "protocol = tcp\r\n\r\n";


            IniContent += ("[" + str + "_ttyS0_visitor]\r\n");
            IniContent += ("role = visitor\r\n");
            IniContent += ("type = stcp\r\n");
            // An stcp visitor connects to the server-side proxy with this name. sk must equal that
            // proxy's secret key, or the connection is refused.
            IniContent += ("server_name = " + str + "_ttyS0\r\n");
            IniContent += ("sk = " + _password + "\r\n");
            IniContent += ("bind_addr = 127.0.0.1\r\n");
            // Each tunnel type binds its own local port (ttyS0 1199, ttyS1 1200, VPN 1194,
            // download 1201), so several frpc instances can run side by side.
            IniContent += ("bind_port = 1199\r\n");//设备列表 ttyS0
            IniContent += ("use_encryption = false\r\n");
            IniContent += ("use_compression = true\r\n\r\n");



            // Delete before writing because the previous file was made hidden. File.WriteAllText
            // throws UnauthorizedAccessException on an existing hidden file. Delete does nothing
            // if the file is absent.
            File.Delete(FrpcIniPath);//删除历史文件
            File.WriteAllText(FrpcIniPath, IniContent);//写入配置文件


            FileInfo file = new FileInfo(FrpcIniPath);//隐藏配置文件
            if (file.Exists)
            {
                // This replaces all attributes with Hidden alone.
                file.Attributes = FileAttributes.Hidden;
            }
        }

        public void FrpConfigSerialttyS1(string _id, string _password, string _fileName)
        {
            FrpcIniPath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\" + _fileName;
            //判断文件夹是否存在
            if (!Directory.Exists(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc"))
            {
                //不存在则新建
                Directory.CreateDirectory(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc");
            }
            string str = "";
            //ID生成
            string[] strArray = new string[5] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
            byte[] byArray = new byte[10];
            byArray[0] = (byte)(Convert.ToInt32(strArray[0]) >> 8);
            byArray[1] = (byte)Convert.ToInt32(strArray[0]);
            byArray[2] = (byte)Convert.ToInt32(strArray[1]);
            byArray[3] = (byte)Convert.ToInt32(strArray[2]);
            byArray[4] = (byte)(Convert.ToInt32(strArray[3], 16) >> 8);
            byArray[5] = (byte)Convert.ToInt32(strArray[3], 16);
            byArray[6] = (byte)(Convert.ToInt32(strArray[4]) >> 8);
            byArray[7] = (byte)Convert.ToInt32(strArray[4]);

            for (int i = 0; i < 8; i++)
            {
                str += byArray[i].ToString("x2");
            }


            ID = str;//保存ID

            string IniContent;
            IniContent = "[common]\r\n";
            IniContent += ("server_addr = " + ServerAddr + "\r\n");
            IniContent += "server_port = 540\r\n";
            IniContent += ("privilege_token = " + ServerToken + "\r\n");
            IniContent += "tcp_mux = true\r\n";
            IniContent += "pool_count = 5\r\n";
            IniContent += "protocol = tcp\r\n\r\n";


            IniContent += ("[" + str + "_ttyS1_visitor]\r\n");
            IniContent += ("role = visitor\r\n");
            IniContent += ("type = stcp\r\n");
            IniContent += ("server_name = " + str + "_ttyS1\r\n");
            IniContent += ("sk = " + _password + "\r\n");
            IniContent += ("bind_addr = 127.0.0.1\r\n");
            IniContent += ("bind_port = 1200\r\n");//辅助 ttyS1
            IniContent += ("use_encryption = false\r\n");
            IniContent += ("use_compression = true\r\n\r\n");


            File.Delete(FrpcIniPath);//删除历史文件
            File.WriteAllText(FrpcIniPath, IniContent);//写入配置文件

            FileInfo file = new FileInfo(FrpcIniPath);//隐藏
            if (file.Exists)
            {
                file.Attributes = FileAttributes.Hidden;
            }
        }

        public void FrpConfigVPN(string _id, string _password, string _fileName)
        {
            FrpcIniPath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\" + _fileName;
            //判断文件夹是否存在
            if (!Directory.Exists(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc"))
            {
                //不存在则新建
                Directory.CreateDirectory(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc");
            }
            string str = "";
            //ID生成
            string[] strArray = new string[5] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
            byte[] byArray = new byte[10];
            byArray[0] = (byte)(Convert.ToInt32(strArray[0]) >> 8);
            byArray[1] = (byte)Convert.ToInt32(strArray[0]);
            byArray[2] = (byte)Convert.ToInt32(strArray[1]);
            byArray[3] = (byte)Convert.ToInt32(strArray[2]);
            byArray[4] = (byte)(Convert.ToInt32(strArray[3], 16) >> 8);
            byArray[5] = (byte)Convert.ToInt32(strArray[3], 16);
            byArray[6] = (byte)(Convert.ToInt32(strArray[4]) >> 8);
            byArray[7] = (byte)Convert.ToInt32(strArray[4]);

            for (int i = 0; i < 8; i++)
            {
                str += byArray[i].ToString("x2");
            }


            ID = str;//保存ID

            string IniContent;
            IniContent = "[common]\r\n";
            IniContent += ("server_addr = " + ServerAddr + "\r\n");
            IniContent += "server_port = 540\r\n";
            IniContent += ("privilege_token = " + ServerToken + "\r\n");
            IniContent += "tcp_mux = true\r\n";
            IniContent += "pool_count = 5\r\n";
            IniContent += "protocol = tcp\r\n\r\n";


            IniContent += ("[" + str + "_VPN_visitor]\r\n");
            IniContent += ("role = visitor\r\n");
            IniContent += ("type = stcp\r\n");
            IniContent += ("server_name = " + str + "_VPN\r\n");
            IniContent += ("sk = " + _password + "\r\n");
            IniContent += ("bind_addr = 127.0.0.1\r\n");
            IniContent += ("bind_port = 1194\r\n");
            IniContent += ("use_encryption = false\r\n");
            IniContent += ("use_compression = true\r\n\r\n");


            File.Delete(FrpcIniPath);//删除历史文件
            File.WriteAllText(FrpcIniPath, IniContent);//写入配置文件

            FileInfo file = new FileInfo(FrpcIniPath);//隐藏
            if (file.Exists)
            {
                file.Attributes = FileAttributes.Hidden;
            }
        }

        public void FrpConfigDownLoad(string _id, string _password, string _fileName)
        {
            FrpcIniPath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\" + _fileName;
            //判断文件夹是否存在
            if (!Directory.Exists(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc"))
            {
                //不存在则新建
                Directory.CreateDirectory(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc");
            }
            string str = "";
            //ID生成
            string[] strArray = new string[5] { _id.Substring(0, 3), _id.Substring(3, 3), _id.Substring(6, 3), _id.Substring(9, 4), _id.Substring(13, 4) };
            byte[] byArray = new byte[10];
            byArray[0] = (byte)(Convert.ToInt32(strArray[0]) >> 8);
            byArray[1] = (byte)Convert.ToInt32(strArray[0]);
            byArray[2] = (byte)Convert.ToInt32(strArray[1]);
            byArray[3] = (byte)Convert.ToInt32(strArray[2]);
            byArray[4] = (byte)(Convert.ToInt32(strArray[3], 16) >> 8);
            byArray[5] = (byte)Convert.ToInt32(strArray[3], 16);
            byArray[6] = (byte)(Convert.ToInt32(strArray[4]) >> 8);
            byArray[7] = (byte)Convert.ToInt32(strArray[4]);

            for (int i = 0; i < 8; i++)
            {
                str += byArray[i].ToString("x2");
            }


            ID = str;//保存ID

            string IniContent;
            IniContent = "[common]\r\n";
            IniContent += ("server_addr = " + ServerAddr + "\r\n");
            IniContent += "server_port = 540\r\n";
            IniContent += ("privilege_token = " + ServerToken + "\r\n");
            IniContent += "tcp_mux = true\r\n";
            IniContent += "pool_count = 5\r\n";
            IniContent += "protocol = tcp\r\n\r\n";


            IniContent += ("[" + str + "_download_visitor]\r\n");
            IniContent += ("role = visitor\r\n");
            IniContent += ("type = stcp\r\n");
            IniContent += ("server_name = " + str + "_download\r\n");
            IniContent += ("sk = " + _password + "\r\n");
            IniContent += ("bind_addr = 127.0.0.1\r\n");
            IniContent += ("bind_port = 1201\r\n");//下载 
            IniContent += ("use_encryption = false\r\n");
            IniContent += ("use_compression = true\r\n");


            File.Delete(FrpcIniPath);//删除历史文件
            File.WriteAllText(FrpcIniPath, IniContent);//写入配置文件

            FileInfo file = new FileInfo(FrpcIniPath);//隐藏
            if (file.Exists)
            {
                file.Attributes = FileAttributes.Hidden;
            }
        }

        /// <summary>
        /// 关闭ABox是后删除Frp配置文件
        /// </summary>
        public void DeleteConfigFile()
        {
            try
            {
                // These names must match the _fileName values passed to the FrpConfig methods.
                // Each delete has its own try, so one failure does not stop the others.
                FrpcIniPath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\rscc_COMA.ini";
                File.Delete(FrpcIniPath);
            }
            catch { }
            try
            {
                FrpcIniPath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\rscc_COMB.ini";
                File.Delete(FrpcIniPath);
            }
            catch { }
            try
            {
                FrpcIniPath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\rscc_VPN.ini";
                File.Delete(FrpcIniPath);
            }
            catch { }
            try
            {
                FrpcIniPath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\rscc.ini";
                File.Delete(FrpcIniPath);
            }
            catch { }
        }

        /// <summary>
        /// 获取浏览器一侧是否已经远程ABox，通过读取配置文件，获取ip和端口
        /// </summary>
        private void ReadDownloadIpPort()
        {

            //读
            string filePath = PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc\\rscc.ini";
            //判断文件夹是否存在
            if (!Directory.Exists(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc"))
            {
                //不存在则新建
                Directory.CreateDirectory(PathBuilder.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\rsc");
            }
            // Creating the directory does not create rscc.ini. A missing file throws
            // FileNotFoundException here.
            string[] strArray = File.ReadAllLines(filePath);
            bool ifFind = false;
            // Reset first, so a failed read never leaves values from an earlier call.
            downLoadIP = "";//清空历史缓存
            downLoadPort = "";

            for (int i = 0; i < strArray.Length; i++)
            {
                // After the section header matches, the flag stays set. The first bind_addr and
                // bind_port lines after it are used.
                if (strArray[i] == ("[" + ID + "_download_visitor]"))
                {
                    ifFind = true;
                }

                if (ifFind && strArray[i].StartsWith("bind_addr"))
                {
                    Match mt = Regex.Match(strArray[i], @"\d{1,3}.\d{1,3}.\d{1,3}.\d{1,3}");
                    if (!mt.Success)
                    {
                        throw new Exception("Some errors in frp config file.");
                    }
                    else
                    {
                        downLoadIP = mt.Value;
                    }
                }
                if (ifFind && strArray[i].StartsWith("bind_port"))
                {
                    // Keeps only the digits, so "bind_port = 1201" gives "1201".
                    downLoadPort = Regex.Replace(strArray[i], "[^0-9]+", "");
                    if (downLoadPort == null)
                    {
                        throw new Exception("Some errors in frp config file.");
                    }
                    // Stops at the port, so bind_addr must come before bind_port in the section,
                    // as the FrpConfig methods write it.
                    break;
                }
            }
            if (!ifFind)
            {
                throw new Exception("Some errors in frp config file.");
            }


        }

        /// <summary>
        /// 获取系统是32位还是64位位宽
        /// </summary>
        /// <returns></returns>
        private static string SystemPlatform_32_64()
        {
            string p = string.Empty;
            // Under Mono this returns the width of the current process, not the operating system.
            if (Type.GetType("Mono.Runtime") != null) return (IntPtr.Size * 8).ToString();//Mono下无WMI，取进程位宽

            ConnectionOptions oConn = new ConnectionOptions();
            ManagementScope oMs = new ManagementScope("\\\\localhost", oConn);
            //取CPU体系
            ObjectQuery oQuery = new ObjectQuery("select AddressWidth from Win32_Processor");
            ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
            ManagementObjectCollection oReturnCollection = oSearcher.Get();

            foreach (ManagementObject oMv in oReturnCollection)
            {
                // AddressWidth is 32 or 64. With several processors the last one wins. With none,
                // the result is empty and the executable name becomes "frpc_".
                p = oMv["AddressWidth"].ToString();

            }
            return p;
        }
    }
}
