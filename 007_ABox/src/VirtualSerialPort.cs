/*
 * Creates two virtual serial-port pairs, renames one end of each to a user COM name and bridges
 * the other end to TCP, reporting progress through Percent and State to its IProcessObj caller.
 * ConfigVirtualSerialPort reads the registry serial device map, and if any of the four expected
 * port names is missing it removes and reinstalls both pairs with an external setup tool. It then
 * renames the requested ends, sends the configuration to the device form and starts one com2tcp
 * process per port. External tools are started without waiting, and completion is detected by
 * polling the registry or the process list. Coms is set by ConfigVirtualSerialPort and cleared by
 * CheapRelease, so CheapRelease needs a prior configure call.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Xml;
using System.Management;
using ProcessWin;
using System.IO.Ports;
using System.Threading;
using System.Diagnostics;
using MultiLanguage;

namespace ABox
{
    /// <summary>
    /// 虚拟串口模块
    /// </summary>
    public class VirtualSerialPort: IProcessObj
    {
        #region 常量
        private const int steps = 5;
        #endregion

        #region 属性
        public int Percent
        {
            get { return percent; }
        }
        public E_State State
        {
            get { return state; }
        }
        #endregion

        #region 内部变量
        /// <summary>
        /// Progress runs from 0 to 100. These fields are public alongside the read-only properties,
        /// so outside code can also change them.
        /// </summary>
        public int percent = 0;
        public E_State state = E_State.IDLE;
        private int perStep;
        private string[] Coms;
        #endregion

        #region ini
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);
        
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, byte[] retVal, int size, string filePath);
        #endregion

        public VirtualSerialPort()        
        {
            state = E_State.IDLE;
            // Each completed step adds 20. A full reinstall adds 60 before the port steps, and
            // success always ends at 100 regardless.
            perStep = 20;
        }

        /// <summary>
        /// 打开虚拟串口
        /// </summary>
        /// <param name="_coms"></param>
        /// <param name="_comtotcp_ip"></param>
        /// <param name="_xmlConfig"></param>
        /// <returns></returns>
        public bool ConfigVirtualSerialPort(string[] _coms, string _comtotcp_ip, XmlDocument _xmlConfig)
        {
            // Every failure path below sets ERROR and resets percent to 0 before returning false.
            state = E_State.RUNNING;

            try
            {
                Coms = _coms;
                #region 硬件释放
                // Drivers are installed only when InitOver finds one of the four names missing.
                // Pairs 0 and 1 are removed first, so the install starts from no existing pairs.
                if (!InitOver())
                {
                    if (!HardRelease())
                    {
                        state = E_State.ERROR;
                        percent = 0;
                        return false;
                    }
                    percent += perStep;

                    //装XNET0/IDLE0口
                    if (!InstallDriver("XNET0", "IDLE0"))
                    {

                        state = E_State.ERROR;
                        percent = 0;
                        return false;
                    }
                    percent += perStep;

                    //装XNET1/IDLE1口
                    if (!InstallDriver("XNET1", "IDLE1"))
                    {

                        state = E_State.ERROR;
                        percent = 0;
                        return false;
                    }
                    percent += perStep;
                }
                #endregion
            }
            catch
            {
                // Any exception during the install phase triggers a full removal before reporting
                // failure.
                HardRelease();
                state = E_State.ERROR;
                percent = 0;
                return false;
            }

            // _coms has two slots, and null means that port is not wanted; the array must have at
            // least two elements. Port 0 is bridged on 1199 and port 1 on 1200. If both are null,
            // no branch runs and the method still reports OVER at 100 without sending any
            // configuration.
            if (_coms[0] != null && _coms[1] == null)
            {
                //init Vittual COM0
                if (!GetVittualCom0(_coms[0]))
                {
                    HardRelease();
                    state = E_State.ERROR;
                    percent = 0;
                    return false;
                }
                // The configuration is written and the enable command sent only after the rename
                // has been confirmed in the registry, and before the bridge starts.
                ABox.Instance.ABoxConfigFormInstance.WriteConfig(_xmlConfig);
                ABox.Instance.ABoxConfigFormInstance.SendABoxConfigCmd("VirtualSerialEnable");
                com2tcp("XNET0", _comtotcp_ip, "1199");
                percent += perStep;
            }
            else if (_coms[0] == null && _coms[1] != null)
            {
                //init Vittual COM1
                if (!GetVittualCom1(_coms[1]))
                {
                    HardRelease();
                    state = E_State.ERROR;
                    percent = 0;
                    return false;
                }
                ABox.Instance.ABoxConfigFormInstance.WriteConfig(_xmlConfig);
                ABox.Instance.ABoxConfigFormInstance.SendABoxConfigCmd("VirtualSerialEnable");
                com2tcp("XNET1", _comtotcp_ip, "1200");
                percent += perStep;
            }
            else if (_coms[0] != null && _coms[1] != null)
            {
                //init Vittual COM0
                if (!GetVittualCom0(_coms[0]))
                {
                    HardRelease();
                    state = E_State.ERROR;
                    percent = 0;
                    return false;
                }
                //init Vittual COM1
                if (!GetVittualCom1(_coms[1]))
                {
                    HardRelease();
                    state = E_State.ERROR;
                    percent = 0;
                    return false;
                }
                ABox.Instance.ABoxConfigFormInstance.WriteConfig(_xmlConfig);
                ABox.Instance.ABoxConfigFormInstance.SendABoxConfigCmd("VirtualSerialEnable");
                com2tcp("XNET0", _comtotcp_ip, "1199");
                percent += perStep;
                com2tcp("XNET1", _comtotcp_ip, "1200");
                percent += perStep;
            }
            state = E_State.OVER;
            percent = 100;
            return true;
        }

        /// <summary>
        /// 启动com2tcp桥接
        /// </summary>
        /// <param name="_com"></param>
        /// <param name="_ip"></param>
        /// <param name="_port"></param>
        public void com2tcp(string _com, string _ip, string _port)
        {

            #region 启动com2tcp
            // The arguments are joined into one command line, so any value containing whitespace
            // or a quote makes the call return silently. For "XNET0" and "1199" the line is
            // "--ignore-dsr \\.\XNET0 <ip> 1199". The process is not awaited.
            if (!IsSafeArgument(_com) || !IsSafeArgument(_ip) || !IsSafeArgument(_port))
            {
                return;
            }
            string path = GetMainPath() + @"\modules\ABox\element\VirtualSerialPort";
            string cmd = "--ignore-dsr " + @"\\.\" + _com + @" " + _ip + @" " + _port;
            ProcessStartInfo setupc = new ProcessStartInfo("com2tcp.exe", cmd);
            setupc.WorkingDirectory = path;
            setupc.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(setupc);
            #endregion
        }

        /// <summary>
        /// 关闭com2tcp
        /// </summary>
        public void com2tcpClose()
        {
            #region 关闭com2tcp
            // Kills every process named com2tcp on the machine, not only the ones started here.
            // Only InvalidOperationException is ignored; other errors from Kill propagate.
            Process[] ps = Process.GetProcesses();
            foreach (Process p in ps)
            {
                try
                {
                    if (p.ProcessName == "com2tcp")
                    {
                        p.Kill();
                    }
                }
                catch (InvalidOperationException) { }//Mono：列表中可有已退出而未回收的子进程
            }
            #endregion
        }
        /// <summary>
        /// 硬释放，强制删除0号1号驱动
        /// </summary>
        /// <returns></returns>
        public bool HardRelease()
        {
            #region 删除0号驱动
            // Starts both removal commands without waiting and stops the bridges. It then polls
            // every 200 ms, up to 25 times (5 s), until no setupc process is left. A timeout
            // returns false, and the removals themselves are not verified.
            string path = GetVComSetupcPath();
            string cmd = "--silent remove 0";
            ProcessStartInfo setupc = new ProcessStartInfo("setupc.exe", cmd);
            setupc.WorkingDirectory = path;
            setupc.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(setupc);
            #endregion

            #region 删除1号驱动
            cmd = "--silent remove 1";
            setupc = new ProcessStartInfo("setupc.exe", cmd);
            setupc.WorkingDirectory = path;
            setupc.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(setupc);
            #endregion

            com2tcpClose();

            for (int i = 0; i < 25; i++)
            {
                Thread.Sleep(200);
                if (cmdOver())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 轻释放，强制关闭占用的串口
        /// </summary>
        /// <returns></returns>
        public bool CheapRelease()
        {
            #region 关闭占用COM0
            // Opening and closing the port succeeds only if no other program holds it; otherwise a
            // localized message naming the port is thrown. Coms must already be set by
            // ConfigVirtualSerialPort.
            if (Coms[0] != null)
            {
                try
                {
                    SerialPort sp = new SerialPort(Coms[0]);
                    sp.Open();
                    sp.Close();
                    Coms[0] = null;
                }
                catch
                {
                    throw new Exception(Language.GetString(Coms[0] + " 未关闭", "You should close " + Coms[0] + " frist."));
                }
            }
            #endregion

            #region 关闭占用COM1
            if (Coms[1] != null)
            {
                try
                {
                    SerialPort sp = new SerialPort(Coms[1]);
                    sp.Open();
                    sp.Close();
                }
                catch
                {
                    throw new Exception(Language.GetString(Coms[1] + " 未关闭", "You should close " + Coms[1] + " frist."));
                }
                Coms[1] = null;
            }
            #endregion 

            // After the bridges stop, both ends are renamed back to IDLE0 and IDLE1, and the
            // results of the renames are ignored.
            com2tcpClose();
            GetVittualCom0("IDLE0");
            GetVittualCom1("IDLE1");
            return true;
        }

        /// <summary>
        /// 获得0号虚拟串口
        /// </summary>
        /// <param name="_com"></param>
        /// <returns></returns>
        private bool GetVittualCom0(string _com)
        {
            #region 欧版
            // Renames the CNCB0 end, the one CheapRelease returns to IDLE0, then polls the
            // registry every 200 ms for up to 5 s until the new name appears. Any exception gives
            // false.
            try
            {
                if (!IsSafeArgument(_com))
                {
                    return false;
                }
                string path = GetVComSetupcPath();
                string cmd = "--silent change CNCB0 PortName=" + _com;
                ProcessStartInfo setupc = new ProcessStartInfo("setupc.exe", cmd);
                setupc.WorkingDirectory = path;
                setupc.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(setupc);
                for (int i = 0; i < 25; i++)
                {
                    Thread.Sleep(200);
                    if (HasCom(_com))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// 获得1号虚拟串口
        /// </summary>
        /// <param name="_com"></param>
        /// <returns></returns>
        private bool GetVittualCom1(string _com)
        {
            #region 欧版
            try
            {
                if (!IsSafeArgument(_com))
                {
                    return false;
                }
                string path = GetVComSetupcPath();
                // Same as GetVittualCom0, but for the CNCB1 end that CheapRelease returns to
                // IDLE1.
                string cmd = "--silent change CNCB1 PortName=" + _com;
                ProcessStartInfo setupc = new ProcessStartInfo("setupc.exe", cmd);
                setupc.WorkingDirectory = path;
                setupc.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(setupc);
                for (int i = 0; i < 25; i++)
                {
                    Thread.Sleep(200);
                    if (HasCom(_com))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// 参数中不含空白和引号
        /// </summary>
        /// <param name="_arg"></param>
        /// <returns></returns>
        private static bool IsSafeArgument(string _arg)
        {
            // Null passes. A space, tab, CR, LF or quote fails, so a value cannot split into extra
            // command-line arguments.
            return _arg == null || _arg.IndexOfAny(new char[] { ' ', '\t', '\r', '\n', '"' }) < 0;
        }

        /// <summary>
        /// 是否有该串口
        /// </summary>
        /// <param name="_com"></param>
        /// <returns></returns>
        private bool HasCom(string _com)
        {
            #region 欧版
            try
            {
                // Compares registry values, which are port names, rather than value names, using
                // an exact case-sensitive match. A missing key or any exception gives false.
                RegistryKey myReg = Registry.LocalMachine.OpenSubKey(@"Hardware\DeviceMap\SerialComm");
                if (myReg != null)
                {
                    string[] items = myReg.GetValueNames();
                    foreach (string valueName in items)
                    {
                        string value = (string)myReg.GetValue(valueName);
                        if (value == _com)
                        {
                            myReg.Close();//Mono：键不关闭则一直读到第一次打开时的值
                            return true;
                        }
                    }
                    myReg.Close();
                }
                return false;
            }
            catch
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// 是否已经存在虚拟串口
        /// </summary>
        /// <returns></returns>
        private bool InitOver()
        {
            #region 欧版
            try
            {
                // Returns true only when all four names are present among the SerialComm values; a
                // missing key gives false.
                RegistryKey myReg = Registry.LocalMachine.OpenSubKey(@"Hardware\DeviceMap\SerialComm");
                bool bXn0 = false;
                bool bId0 = false;
                bool bXn1 = false;
                bool bId1 = false;
                if (myReg != null)
                {
                    string[] items = myReg.GetValueNames();
                    foreach (string valueName in items)
                    {
                        string value = (string)myReg.GetValue(valueName);
                        switch (value)
                        {
                            case "XNET0":
                                bXn0 = true;
                                break;
                            case "XNET1":
                                bXn1 = true;
                                break;
                            case "IDLE0":
                                bId0 = true;
                                break;
                            case "IDLE1":
                                bId1 = true;
                                break;
                        }                        
                    }
                    myReg.Close();//Mono：键不关闭则一直读到第一次打开时的值
                }
                if (bXn0 && bId0 && bXn1 && bId1)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
            #endregion
        }

        /// <summary>
        /// 安装虚拟驱动
        /// </summary>
        /// <returns></returns>
        private bool InstallDriver(string _xnet, string _idle)
        {
            #region 自装
            try
            {
                string path = GetVComSetupcPath();
                // Installs one pair with both port names. It then checks once per second, up to
                // 120 s, until both names appear in the registry.
                string cmd = "--silent install PortName=" + _xnet + " PortName=" + _idle;
                ProcessStartInfo setupc = new ProcessStartInfo("setupc.exe", cmd);
                setupc.WorkingDirectory = path;
                setupc.WindowStyle = ProcessWindowStyle.Hidden;
                Process.Start(setupc);

                int i = 120;
                while (i-- != 0)
                {
                    Thread.Sleep(1000);
                    if (InstallOver(_xnet, _idle))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
            #endregion
        }

        private bool InstallOver(string _value1, string _value2)
        {
            try
            {
                // True only when both names appear among the SerialComm values, in any order.
                RegistryKey myReg = Registry.LocalMachine.OpenSubKey(@"Hardware\DeviceMap\SerialComm");
                bool bXn0 = false;
                bool bId0 = false;
                if (myReg != null)
                {
                    string[] items = myReg.GetValueNames();
                    foreach (string valueName in items)
                    {
                        string value = (string)myReg.GetValue(valueName);
                        if (value == _value1)
                        {
                            bXn0 = true;
                        }
                        if (value == _value2)
                        {
                            bId0 = true;
                        }
                    }
                    myReg.Close();//Mono：键不关闭则一直读到第一次打开时的值
                }
                if (bXn0 && bId0)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }



        private bool cmdOver()
        {
            // Any running setupc process counts as unfinished, including ones this class did not
            // start.
            Process[] ps = Process.GetProcesses();
            foreach (Process p in ps)
            {
                try
                {
                    if (p.ProcessName == "setupc")
                    {
                        return false;
                    }
                }
                catch (InvalidOperationException) { }//Mono：列表中可有已退出而未回收的子进程
            }
            return true;
        }

        /// <summary>
        /// 得到虚拟串口的操作器的路径
        /// </summary>
        /// <returns></returns>
        private string GetVComSetupcPath()
        {
            // The tool folder is picked from the bit width text, "32" or "64". Any other value,
            // including an empty string, throws.
            switch (SystemPlatform_32_64())
            {
                case "32":
                    return GetMainPath() + @"\modules\ABox\element\VCom_x86";
                case "64":
                    return GetMainPath() + @"\modules\ABox\element\VCom_x64";
                default:
                    throw new Exception(Language.GetString("未知操作系统","Unknow OS"));
            }
        }

        /// <summary>
        /// 得到系统是32位还是64位
        /// </summary>
        /// <returns></returns>
        private string SystemPlatform_32_64()
        {
            string addressWidth = string.Empty;
            // Under Mono this is the process width, so 8-byte pointers give "64". Through WMI it
            // is the processor's AddressWidth, so a 32-bit process on a 64-bit OS also gets "64".
            // The loop keeps the value of the last processor returned.
            if (Type.GetType("Mono.Runtime") != null) return (IntPtr.Size * 8).ToString();//Mono下无WMI，取进程位宽
            ConnectionOptions conOpt = new ConnectionOptions();
            ManagementScope scope = new ManagementScope(@"\\localhost", conOpt);
            ObjectQuery query = new ObjectQuery("select AddressWidth from Win32_Processor");
            ManagementObjectSearcher search = new ManagementObjectSearcher(scope, query);
            ManagementObjectCollection baseOs = search.Get();
            foreach (ManagementObject mo in baseOs)
            {
                addressWidth = mo["AddressWidth"].ToString();
            }
            return addressWidth;
        }

        /// <summary>
        /// 获取主程序路径
        /// </summary>
        /// <returns></returns>
        private string GetMainPath()
        {
            string str, cfgStr, path;
            
            // Reads serverPath from section [common] of config.ini under CommonApplicationData.
            // The buffer is decoded with the system default ANSI code page and cut at the first
            // NUL, so a missing key yields an empty string.
            byte[] temp = new byte[65535];
            int i;
            string section = "common";
            string key = "serverPath";
            path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            cfgStr = path + "\\PELTARO\\XNET\\config.ini";
            i = GetPrivateProfileString(section, key, null, temp, temp.GetUpperBound(0), cfgStr);
            str = System.Text.Encoding.GetEncoding(0).GetString(temp);
            str = str.Substring(0, str.IndexOf('\0'));
            return str;
        }
    }
}
