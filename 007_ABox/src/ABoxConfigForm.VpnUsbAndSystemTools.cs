/*
 * Drives an ABox device from its configuration window: log download, firmware update, VPN start
 * and stop, the USB-sharing service with its device list and ping monitor, and writing or
 * resetting the device configuration. Several actions share one order of steps: restart the Frp
 * tunnel with a freshly generated config, disable the form, do the slow work on a worker thread,
 * then re-enable the form through delegate_winEnableDown or delegate_winEnableUp. Configuration
 * changes are made on a copy of XmlConfig, written with WriteConfig, and only then committed back
 * to XmlConfig. Commands go to the device as small XML documents through SendABoxConfigCmd. The
 * flags listFlag and pingFlag are read by background loops and are their only stop signal.
 */
using MultiLanguage;
using ProcessWin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using XNetClient;

namespace ABox
{
    public partial class ABoxConfigForm : Form
    {
        /// <summary>
        /// 下载Log日志文件
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLogDownload_Click(object sender, EventArgs e)
        {
            // Every failure in the setup below ends in the catch, which closes the tunnel and
            // re-enables the form, so the form is never left disabled by an exception here.
            try
            {
                // Any running tunnel is closed first so that FrpStart below runs with the download
                // config. The server address and token are re-read from XmlConfig on each click,
                // so edits saved earlier take effect.
                Frp.FrpClose();
                ABox.Instance.FrpServer.ServerAddr = ((XmlElement)(XmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/ServerAddr"))).InnerText;
                ABox.Instance.FrpServer.ServerToken = ((XmlElement)(XmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/Token"))).InnerText;

                // The form stays disabled until the worker thread finishes and posts
                // delegate_winEnableDown, or until the cancel or error paths below re-enable it.
                this.Enabled = false;//配置ABox过程中，该窗口为不可用状态
                ABox.Instance.FrpServer.FrpConfigDownLoad(DeviceID,  ((XmlElement)(XmlConfig.SelectSingleNode("Config/RemoteCfg/Password"))).InnerText, "rscc.ini");
                Frp.FrpStart("rscc.ini");


                String pathStr;
                // The tunnel is already up while this dialog is open. Choosing Cancel is the one
                // normal path that must undo it.
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "CSV|*.csv";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    pathStr = sfd.FileName;
                }
                else
                {
                    // The tunnel is closed and the form re-enabled here because no worker thread
                    // will run to do it.
                    Frp.FrpClose();
                    this.Enabled = true;//配置ABox过程中，该窗口为不可用状态
                    return;
                }

                // The port comes from the Frp server object as text. A value that is not a number
                // throws FormatException, which lands in the catch below.
                ABox.Instance.afd = new ABoxFileDownLoadLog(ABox.Instance.FrpServer.DownLoadIP, int.Parse(ABox.Instance.FrpServer.DownLoadPort), pathStr);
                // The progress form is handed the same downloader object that the worker thread
                // uses.
                ProcessForm processForm = new ProcessForm("ABox下载日志文件", "下载进度：", ABox.Instance.afd);
                processForm.Show();

                // The thread is made STA because the code it runs may show a MessageBox. The
                // button handler returns at once and leaves the download to this thread.
                Thread tReadThread = new Thread(ABoxDownloadLogThread);
                tReadThread.ApartmentState = ApartmentState.STA;
                tReadThread.Start();
            }
            catch (Exception ex)
            {
                // Closing the tunnel here is needed because the tunnel may already have been
                // started before the failing step.
                Frp.FrpClose();
                MessageBox.Show(ex.Message);
                this.Enabled = true;//配置ABox过程中，该窗口为不可用状态
            }
        }
        /// <summary>
        /// wz文件下载的一些初始化工作
        /// </summary>
        private void DownloadInit()
        {
            //窗口使下载完成而使用
            delegate_winEnableDown += (delegate()
            {
                // Runs on the UI thread through BeginInvoke. Each call to DownloadInit adds this
                // handler once more, so calling it twice makes it run twice per download.
                this.Enabled = true;//配置ABox过程中，该窗口为不可用状态
                this.BringToFront();
            });


        }
        /// <summary>
        /// ABox下载Log日志
        /// </summary>
        private void ABoxDownloadLogThread()
        {
            try
            {
                // This blocks the worker thread until the whole log file has been written to the
                // path chosen in the save dialog.
                ABox.Instance.afd.DownloadLogFileToPath();
            }
            catch (Exception e)
            {
                Frp.FrpClose();
                MessageBox.Show(e.Message);
            }
            // The tunnel is closed on both outcomes, so after a failure Frp.FrpClose runs twice.
            Frp.FrpClose();
            // BeginInvoke hands the re-enable step to the UI thread. The form is only re-enabled
            // if DownloadInit has added a handler to delegate_winEnableDown.
            this.BeginInvoke(delegate_winEnableDown);
        }

        #region 打开关闭ABox配置窗口

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonImport_Click(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// VPN配置启动，首先写入VPN配置，然后启动VPN
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        #region VPN和UsbVPN启动、退出、测试

        private void buttonVPNEnable_Click(object sender, EventArgs e)
        {

            // VPNStart has already shown its own error message when it returns false, so nothing
            // more is shown here.
            if (!VPNStart())
                return;

            MessageBox.Show(Language.GetString("VPN正在运行。", "VPN is running."));

            // The window is hidden and only the tray icon stays. Its menu offers only "exit VPN",
            // so the user can't start the virtual serial port or USB passthrough while the VPN
            // runs.
            notifyIconMainForm.Visible = true;
            ABox.Instance.ABoxConfigFormInstance.Hide();
            contextMenuStripIcon.Items["退出VPNToolStripMenuItem"].Enabled = true;
            contextMenuStripIcon.Items["退出虚拟串口ToolStripMenuItem"].Enabled = false;
            contextMenuStripIcon.Items["打开USB透传ToolStripMenuItem"].Enabled = false;
        }
        
        private bool VPNStart()
        {
            try
            {

                // For a remote device the remote link is built first, so that the config write and
                // the command below reach that device.
                if (IsRomote)
                {
                    ABox.Instance.XNet_Comm.ButldRemoteLink( DeviceID, DevicePassword);

                }
                // The edits are made on a copy. If any step before the reload below throws,
                // XmlConfig keeps its old contents.
                XmlDocument tmpXmlConfig = new XmlDocument();
                tmpXmlConfig.LoadXml(XmlConfig.InnerXml);
                if (isUSBVPN)
                {
                    ((XmlElement)(tmpXmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/VPNGate"))).InnerText = aboxLanIP;
                    ((XmlElement)(tmpXmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/VPNMask"))).InnerText = "255.255.255.0";
                    ((XmlElement)(tmpXmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/StartIp"))).InnerText = StrIPHandle(aboxLanIP) + "240";
                    ((XmlElement)(tmpXmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/EndIp"))).InnerText = StrIPHandle(aboxLanIP) + "250";

                }
                else
                {
                    ((XmlElement)(tmpXmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/VPNGate"))).InnerText = VPNGateIpTextBox.OutPutStrIPorMask();
                    ((XmlElement)(tmpXmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/VPNMask"))).InnerText = VPNMaskIpTextBox.OutPutStrIPorMask();
                    ((XmlElement)(tmpXmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/StartIp"))).InnerText = StartIpTextBox.OutPutStrIPorMask();
                    ((XmlElement)(tmpXmlConfig.SelectSingleNode("Config/ABoxInfo/VPN/EndIp"))).InnerText = EndIpTextBox.OutPutStrIPorMask();
                }


                // The local VPN is stopped before the new config is written. It is restarted only
                // at the very end, after the tunnel is up.
                OpenVPN.CloseVPN();


                // XmlConfig is replaced only after WriteConfig returns without throwing.
                WriteConfig(tmpXmlConfig);
                XmlConfig.LoadXml(tmpXmlConfig.InnerXml);

                // This command is sent after the new VPN settings have been written, so it acts on
                // them.
                SendABoxConfigCmd("VPNEnable");

                // The tunnel is restarted with the VPN config in rscc_VPN.ini, not the download
                // config used by the other actions.
                Frp.FrpClose();
                ABox.Instance.FrpServer.ServerAddr = ((XmlElement)(XmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/ServerAddr"))).InnerText;
                ABox.Instance.FrpServer.ServerToken = ((XmlElement)(XmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/Token"))).InnerText;
                ABox.Instance.FrpServer.FrpConfigVPN(DeviceID, ((XmlElement)(XmlConfig.SelectSingleNode("Config/RemoteCfg/Password"))).InnerText, "rscc_VPN.ini");
                Frp.FrpStart("rscc_VPN.ini");

                // Starting the VPN last means it only runs once the device config, the device
                // command and the tunnel are all in place.
                OpenVPN.StartVPN();
                return true;
            }
            catch (Exception ex)
            {
                // The tunnel is closed here, but a VPN that was running is not restarted. On
                // failure the caller is left with the VPN stopped.
                Frp.FrpClose();
                MessageBox.Show(ex.Message);
                return false;
            }

        }

        private void 退出VPNToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // VPNExit may close the whole window on error. In that case the Show call below runs
            // on a form that is being closed.
            VPNExit();

            notifyIconMainForm.Visible = false;
            ABox.Instance.ABoxConfigFormInstance.Show();

        }

        private void VPNExit()
        {
            try
            {
                // The shutdown order is the reverse of VPNStart. The device is then switched back
                // with the DataMonitorEnable command.
                OpenVPN.CloseVPN();
                Frp.FrpClose();
                SendABoxConfigCmd("DataMonitorEnable");
            }
            catch (Exception ex)
            {
                // If the device can't be reached, the whole configuration window is closed.
                // PartClose is set before Close.
                MessageBox.Show(ex.Message);
                notifyIconMainForm.Visible = false;
                ABox.Instance.ABoxConfigFormInstance.PartClose = true;
                ABox.Instance.ABoxConfigFormInstance.Close();
            }

        }

        #endregion 
        
        /// <summary>
        /// 系统工具使用
        /// </summary>
        #region systemToolUse


        private void btnNetTime_Click(object sender, EventArgs e)
        {
            // The button works only for a remote device. For a local one, clicks do nothing.
            if (IsRomote)//Usb远程
            {
                // The ping loop starts only when the USB service is running, which the code
                // detects from the button text "退出服务", and only when this button shows its start
                // label. Any other state falls to the stop branch.
                if (btnUsbStart.Text == "退出服务" && btnNetTime.Text == "启动网络测试")//VPN连接之后
                {
                    pingFlag = true;
                    ParameterizedThreadStart tPingT = new ParameterizedThreadStart(NetTime);
                    Thread tPingThread = new Thread(tPingT);
                    tPingThread.IsBackground = true;
                    // The target is aboxLanIP as it is at this moment. NetTime keeps that address
                    // for its whole loop.
                    tPingThread.Start(aboxLanIP);

                    lable3Usb.Visible = true;
                    labNetTime.Visible = true;
                    btnNetTime.Text = "停止网络测试";
                    btnNetTime.BackColor = Color.LightGray;

                }
                else
                {
                    // Clearing pingFlag only ends NetTime after its current pass. That pass can
                    // take up to 3.2 s for the ping plus 0.6 s of sleep, and its label updates can
                    // still arrive in that time.
                    pingFlag = false;
                    lable3Usb.Visible = false;
                    labNetTime.Visible = false;
                    btnNetTime.Text = "启动网络测试";
                    btnNetTime.BackColor = Color.White;
                }
            }

        }

        private void btnServerCheck_Click(object sender, EventArgs e)
        {
            // systemFlag chooses the 32-bit or the 64-bit VirtualUsb wrapper. The same choice is
            // repeated in every USB action in this file.
            if (systemFlag)
            {
                VirtualUsb32.VirServerInstall();
                VirtualUsb32.DeviceAutoFind();
                VirtualUsb32.DeviceStopAuto();
            }
            else
            {
                VirtualUsb.VirServerInstall();
                VirtualUsb.DeviceAutoFind();
                VirtualUsb.DeviceStopAuto();
            }
        }

        private void btnLicense_Click(object sender, EventArgs e)
        {
            ABoxUsbLicenseInput aBoxUsbLicenseInput = new ABoxUsbLicenseInput();
            aBoxUsbLicenseInput.ShowDialog();
        }

        private void btnLicQuery_Click(object sender, EventArgs e)
        {
            if (systemFlag)
            {
                VirtualUsb32.LicenseStatu();
            }
            else
            {
                VirtualUsb.LicenseStatu();
            }
        }

        private void btnUsbStart_Click(object sender, EventArgs e)
        {
            // A new thread object is made on every click, but it is started only in the start
            // branch. In the stop branch it is never started.
            ThreadStart resultRciveT = new ThreadStart(ResultRcive);
            Thread resultRciveThread = new Thread(resultRciveT);
            resultRciveThread.IsBackground = true;

            // The button text holds the service state, so the branch depends on the exact Chinese
            // label. Changing the label text breaks this toggle.
            if (btnUsbStart.Text == "启动服务")
            {
                if (IsRomote)
                {
                    // isUSBVPN must be set before VPNStart, because VPNStart reads it to build the
                    // address range from aboxLanIP.
                    pingFlag = true;
                    btnNetTime.Enabled = true;
                    isUSBVPN = true;
                    btnLicense.Enabled = true;
                    btnLicQuery.Enabled = true;
                    VPNStart();
                }
                else
                {
                    isUSBLAN = true;
                }
                // listFlag must be true before the thread starts, because ResultRcive exits as
                // soon as it sees the flag false.
                listFlag = true;
                resultRciveThread.Start();
                MenuTreeView.Enabled = false;
                btnUsbStart.Text = "退出服务";

            }
            else
            {
                // Clearing listFlag stops ResultRcive after its current pass. Resetting
                // deviceStrTemp to {""} matches what ListUpdate treats as an empty list, so a late
                // pass does not refill the cleared list box.
                listFlag = false;
                pingFlag = false;
                myListBox1.Items.Clear();
                deviceStrTemp = new string[1] { "" };
                if (IsRomote)
                {
                    VPNExit();
                    isUSBVPN = false;
                    btnLicense.Enabled = false;
                    btnLicQuery.Enabled = false;
                }
                else
                {
                    isUSBLAN = false;
                }

                btnUsbStart.Text = "启动服务";
                MenuTreeView.Enabled = true;
                btnNetTime.Enabled = false;
                lable3Usb.Visible = false;
                labNetTime.Visible = false;
                btnNetTime.Text = "启动网络测试";
                btnNetTime.BackColor = Color.White;
            }
        }

        private void myListBox1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // With no item selected, ToString throws. The empty catch absorbs this, so the
                // double-click then does nothing.
                string itemTemp = myListBox1.SelectedItem.ToString();
                // Only the text inside the first pair of parentheses is passed to DeviceUse or
                // DeviceStopUse.
                string itemStrDel = StrItemHandle(itemTemp);

                if (systemFlag)
                {
                    if (itemTemp != "")
                    {
                        // Items marked "In-use by you" are released, and all other items are
                        // claimed, so a double-click toggles ownership of a device. An empty item
                        // text makes both branches skip.
                        if (itemTemp.Contains("In-use by you"))
                        {
                            VirtualUsb32.DeviceStopUse(itemStrDel);
                        }
                        else
                        {
                            VirtualUsb32.DeviceUse(itemStrDel);
                        }
                    }
                }
                else
                {

                    if (itemTemp != "")
                    {
                        if (itemTemp.Contains("In-use by you"))
                        {
                            VirtualUsb.DeviceStopUse(itemStrDel);
                        }
                        else
                        {
                            VirtualUsb.DeviceUse(itemStrDel);
                        }
                    }
                }
            }
            catch { }
        }

        private void 打开USB透传ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            notifyIconMainForm.Visible = false;
            ABox.Instance.ABoxConfigFormInstance.Show();
        }

        #region 系统工具所需方法

        private void ResultRcive()
        {
            // Each pass refreshes the list box and then fetches a new list, so the box always
            // shows the list fetched one pass earlier. One pass lasts about 450 ms plus the time
            // of the DeviceList call.
            while (listFlag)
            {
                ListUpdateInvoke();
                Thread.Sleep(50);
                if (systemFlag)
                {
                    // The field is written on this worker thread and read on the UI thread inside
                    // ListUpdate.
                    deviceStrTemp = VirtualUsb32.DeviceList();
                }
                else
                {
                    deviceStrTemp = VirtualUsb.DeviceList();
                }
                Thread.Sleep(400);
            }
        }

        private void ListUpdateInvoke()
        {
            // From the worker thread the call is sent to the UI thread with Invoke, and that call
            // lands in the else branch there.
            if (myListBox1.InvokeRequired)//等待异步
            {
                // This loop spins until the handle exists. It gives up only if the control is
                // being disposed.
                while (!myListBox1.IsHandleCreated)
                {
                    if (myListBox1.Disposing || myListBox1.IsDisposed)
                        return;
                }
                try
                {
                    MyInvokeDeviceList MethodInvokerR = new MyInvokeDeviceList(ListUpdateInvoke);
                    // Invoke blocks until ListUpdate finishes. Errors, for example from a control
                    // disposed during shutdown, are swallowed.
                    myListBox1.Invoke(MethodInvokerR);
                }
                catch { }
            }
            else//当前线程使用
            {
                ListUpdate();

            }
        }
        /// <summary>
        /// 当前线程刷新USB设备列表
        /// </summary>
        private void ListUpdate()
        {
            string[] strTemp;
            // An empty list box is written as {""} so that it compares equal to the reset value of
            // deviceStrTemp and does not trigger a rebuild.
            if (myListBox1.Items.Count > 0)
            {
                strTemp = new string[myListBox1.Items.Count];
                for (int i = 0; i < myListBox1.Items.Count; i++)
                {
                    strTemp[i] = myListBox1.Items[i].ToString();
                }
            }
            else
            {
                strTemp = new string[1] { "" };
            }
            // The box is rebuilt only when the item texts differ from the latest device strings,
            // which avoids flicker every 450 ms.
            if (!deviceStrTemp.SequenceEqual(strTemp))
            {
                myListBox1.Items.Clear();
                //设置列表框中的背景图片
                Image bitmap = Image.FromFile(@"modules\ABox\element\VirtualUSB\USBDeviceMin.png");
                // The same bitmap object is shared by all items. The file is loaded again on each
                // rebuild.
                foreach (string strTemp1 in deviceStrTemp)
                {
                    CustomListBox.MyListBoxItem mLBItem = new CustomListBox.MyListBoxItem(strTemp1, bitmap);
                    myListBox1.Items.Add(mLBItem);
                }
            }
        }

        private string StrItemHandle(string str)
        {
            // For example, "Device (1-2) In-use by you" has '(' at 7 and ')' at 11. Remove(11)
            // leaves "Device (1-2", and Remove(0, 8) leaves "1-2".
            int h = str.IndexOf('(');
            int e = str.IndexOf(')');
            // A closing parenthesis before the opening one, or a missing one, gives "". Callers
            // still pass that "" on to the device calls.
            if ((h >= 0) && (e > h))
            {
                str = str.Remove(e);
                str = str.Remove(0, h + 1);
            }
            else
                str = "";
            return str;
        }

        /// <param name="targetIP"></param>
        public void NetTime(object targetIP)
        {
            // The loop ends only when pingFlag is cleared. Every pass, even a failed one, sleeps
            // 600 ms, so the loop never spins fast.
            while (pingFlag)
            {
                try
                {
                    String rtStr = "";

                    String strr = targetIP.ToString().Trim();//目标地址
                    // A new Ping object is made on each pass.
                    Ping pingSender = new Ping();
                    PingOptions options = new PingOptions();

                    // Use the default Ttl value which is 128,
                    // but change the fragmentation behavior.
                    options.DontFragment = true;

                    string data = "test data abcabc";
                    byte[] buffer = Encoding.ASCII.GetBytes(data);
                    // The wait is 3200 ms, so a lost reply holds this pass for up to 3.2 s before
                    // " Time Out" is shown.
                    int timeout = 3200;
                    PingReply reply = pingSender.Send(strr, timeout, buffer, options);

                    if (reply.Status == IPStatus.Success)
                    {
                        // A round trip under 1 ms is reported as 0. It is shown as "1" so that the
                        // label never reads 0.
                        if (reply.RoundtripTime == 0)
                        {
                            rtStr = "1";
                        }
                        else
                            rtStr = reply.RoundtripTime.ToString();
                    }
                    else
                        rtStr = (" Time Out");
                    // The label gets either a bare number of milliseconds or a status text, with
                    // no unit added.
                    PingUpdateInvoke(rtStr);
                    Thread.Sleep(600);
                }
                catch
                {
                    // Exceptions from Send, such as a bad address or no network, are shown as
                    // "network abort", and the loop keeps going.
                    PingUpdateInvoke("network abort");
                    Thread.Sleep(600);
                }
            }

        }

        public void PingUpdateInvoke(string msg)
        {
            // Same pattern as ListUpdateInvoke. Here Invoke is not wrapped in a try, so an error
            // during shutdown propagates into NetTime's catch.
            if (labNetTime.InvokeRequired)//等待异步
            {
                while (!labNetTime.IsHandleCreated)
                {
                    if (labNetTime.Disposing || labNetTime.IsDisposed)
                        return;
                }

                MyInvokePing MethodInvoker = new MyInvokePing(PingUpdateInvoke);
                // The message is passed through to the UI thread, where the call runs again and
                // takes the else branch.
                labNetTime.Invoke(MethodInvoker, msg);
            }
            else//当前线程使用
            {
                labNetTime.Text = msg;

            }
        }
        /// <summary>
        /// 返回win系统位数
        /// true = 32
        /// false = 64
        /// </summary>
        /// <returns></returns>
        public static bool GetOSBit()
        {
            try
            {
                // The test looks at the pointer size of the running process. A 64-bit process
                // gives false, any other size gives true, and an exception also gives true.
                if (System.IntPtr.Size == 8)//系统位数
                    return false;
                else
                    return true;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// IP地址处理
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string StrIPHandle(string str)
        {
            int h = str.LastIndexOf('.');
            // A string with no dot, or with a dot only at index 0, is returned unchanged after a
            // warning. The caller then appends "240" to the whole address.
            if (h > 0)
                str = str.Remove(h + 1);
            else
                MessageBox.Show("IP格式有误");
            return str;
        }

        #endregion
        #endregion

        #region 配置生效保存配置

        /// <summary>
        /// 使默认配置写入文件并重启生效
        /// </summary>
        /// <param name="sender">按钮</param>
        /// <param name="e">按钮</param>
        private void buttonEnableConfig_Click(object sender, EventArgs e)
        {
            bool writing = false;//写入ABox后的异常来自ABox重启断网，之前的为配置错误
            try
            {
                if (IsRomote)
                {
                    ABox.Instance.XNet_Comm.ButldRemoteLink(DeviceID, DevicePassword);
                }
                // All section writers edit this copy by ref. XmlConfig itself is never updated in
                // this method.
                XmlDocument tmpXmlCfgInfo = new XmlDocument();
                tmpXmlCfgInfo.LoadXml(XmlConfig.InnerXml);

                // The sections are gathered from the UI before the confirmation dialog. An error
                // in any of them is shown and nothing is written.
                WorkModeToXML(ref tmpXmlCfgInfo);
                InterfaceInfoToXML(ref tmpXmlCfgInfo);
                WirelessToXML(ref tmpXmlCfgInfo);
                SerialToXML(ref tmpXmlCfgInfo);
                FRPToXML(ref tmpXmlCfgInfo);
                VirtualSerialToXML(ref tmpXmlCfgInfo);
                DataMonitorToXML(ref tmpXmlCfgInfo);          //关于数据监控部分
                VPNToXML(ref tmpXmlCfgInfo);
                XNetToXML(ref tmpXmlCfgInfo);                   //ABox XNET通讯单元

                // Cancel returns before anything reaches the device.
                if (MessageBox.Show(Language.GetString("重启将写入并生效ABox全部配置参数，过程将持续1-2分钟，是否确定要重启？", "Reset ABox will write all config info,And this process need one or two minutes,Are you sure?"), Language.GetString("重启确认", "Reset Ensure"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                //写到ABox上
                WriteConfig(tmpXmlCfgInfo);
                // The flag is set only after WriteConfig returns. An exception from
                // SendABoxConfigCmd is then taken as the device restarting.
                writing = true;



                SendABoxConfigCmd("ConfigEnable");
            }
            catch (Exception ex)
            {
                // Before the write, an exception means a config or communication error. It is
                // shown, and the window stays open.
                if (!writing)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                //ABox断网，提示
                MessageBox.Show(Language.GetString("成功。", "Success."));
                // After a restart the window is closed, with PartClose set first, whether the
                // command returned or the link dropped.
                PartClose = true;
                Close();
                return;
            }
            MessageBox.Show(Language.GetString("成功。", "Success."));
            PartClose = true;
            Close();
        }

        private void ABoxInitButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The confirmation is checked first. Cancel leaves the device untouched.
                if (MessageBox.Show(Language.GetString("ABox初始化能使ABox配置参数恢复到出厂设置，不会改变固件版本。\r\n可以使用ABox更新功能进行版本回退。", "ABox initial Makes the config information back to the factory Settings."), Language.GetString("ABox初始化", "ABoxInit"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                // Only the remote path of SendABoxConfigCmd can throw. Any throw is taken as the
                // device resetting and reported as success.
                SendABoxConfigCmd("ABoxInitial");
            }
            catch (Exception)
            {
                //ABox断网，提示
                MessageBox.Show(Language.GetString("成功。", "Success."));
                PartClose = true;
                Close();
                return;
            }
            MessageBox.Show(Language.GetString("成功。", "Success."));
            PartClose = true;
            Close();
        }
        /// <summary>
        /// ABox更新参数初始化
        /// </summary>
        private void UpdateInit()
        {
            //窗口使下载完成而使用
            delegate_winEnableUp += (delegate()
            {
                this.Enabled = true;//配置ABox过程中，该窗口为不可用状态

                // Setting TopMost on and then off at once brings the window to the front without
                // leaving it always on top.
                TopMost = true;//窗口置于顶端
                TopMost = false;
            });

        }
        private void ABoxUpdateButton_Click(object sender, EventArgs e)
        {
            // The form is disabled before any work. Every exit below either re-enables it or hands
            // that job to ABoxUpdataThread.
            this.Enabled = false;
            ABox.Instance.aBoxUpdate = new ABoxUpdate();
            try
            {
                ABox.Instance.FrpServer.ServerAddr = ((XmlElement)(XmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/ServerAddr"))).InnerText;
                ABox.Instance.FrpServer.ServerToken = ((XmlElement)(XmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/Token"))).InnerText;
                // Only a remote update needs the tunnel. A local update talks to the device
                // address directly, so the cancel and error paths close Frp only when IsRomote.
                if (IsRomote)
                {
                    Frp.FrpClose();
                    ABox.Instance.FrpServer.FrpConfigDownLoad(DeviceID,  ((XmlElement)(XmlConfig.SelectSingleNode("Config/RemoteCfg/Password"))).InnerText, "rscc.ini");
                    Frp.FrpStart("rscc.ini");
                }

                OpenFileDialog ofd = new OpenFileDialog();
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                // Firmware tag 1_0_23 accepts .abin and .abinx. Other firmware depends on the
                // hardware tag: H1 accepts both, and H2 or an unknown tag accepts only .abinx.
                switch (VersionController.GetFirmwareTag())
                {
                    case FirmwareTags.Tag1_0_23:
                        ofd.Filter = "ABox升级文件|*.abin;*.abinx";
                        break;
                    case FirmwareTags.Tag1_0_24:
                    default:
                        switch (VersionController.GetHardwareTag())
                        {
                            case HardwareTags.TagH1:
                                ofd.Filter = "ABox升级文件|*.abin;*.abinx";
                                break;
                            case HardwareTags.TagH2:
                            default:
                                ofd.Filter = "ABox升级文件|*.abinx";
                                break;
                        }
                        break;
                }


                // The model check runs after the tag check and overrides its filter. A 4G model
                // accepts only .abinx4g, a Wifi model only .abinxw, and other models keep the
                // filter chosen above.
                switch (VersionController.GetABoxModel())
                {
                    case ABoxModels.ABox_4G:
                        ofd.Filter = "ABox升级文件|*.abinx4g";
                        break;
                    case ABoxModels.ABox_Wifi:
                        ofd.Filter = "ABox升级文件|*.abinxw";
                        break;
                    default:
                        break;
                }

                ofd.FilterIndex = 1;
                ofd.RestoreDirectory = true;

                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (IsRomote)
                    {
                        //远程升级
                        ABox.Instance.aBoxUpdate.Config(ofd.FileName, ABox.Instance.FrpServer.DownLoadIP, int.Parse(ABox.Instance.FrpServer.DownLoadPort));
                    }
                    else
                    {
                        //本地升级
                        String localIP = (ABox.Instance.XNet_Comm.DeviceInfo.net >> 8).ToString() + "." +
                                        ((byte)ABox.Instance.XNet_Comm.DeviceInfo.net).ToString() + "." +
                                        (ABox.Instance.XNet_Comm.DeviceInfo.station >> 8).ToString() + "." +
                                        ((byte)ABox.Instance.XNet_Comm.DeviceInfo.station).ToString();
                        ABox.Instance.aBoxUpdate.Config(ofd.FileName, localIP, 1201);
                    }
                }
                else
                {
                    // Cancelling the file dialog undoes the tunnel and re-enables the form, since
                    // no worker thread will do it.
                    if (IsRomote)
                        Frp.FrpClose();
                    this.Enabled = true;
                    return;
                }

                // The file has been configured into the updater, but nothing is sent until this
                // second confirmation.
                if (MessageBox.Show(Language.GetString("ABox升级过程中请确保网络通信正常，过程中请不要从此电脑或其他电脑对其配置。\r\n文件名：" + ofd.FileName, "Make sure the network is ok，During updata process,Don't config it.\r\nFile name:" + ofd.FileName), Language.GetString("ABox升级", "ABox Updata"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    ProcessForm processForm = new ProcessForm("更新ABox", "更新进度：", ABox.Instance.aBoxUpdate);
                    processForm.Show();

                    // As with the log download, the update runs on an STA thread, and the progress
                    // form watches the same updater object.
                    Thread tReadThread = new Thread(ABoxUpdataThread);
                    tReadThread.ApartmentState = ApartmentState.STA;
                    tReadThread.Start();
                }
                else
                {
                    if (IsRomote)
                        Frp.FrpClose();
                    this.Enabled = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                if (IsRomote)
                    Frp.FrpClose();
                MessageBox.Show(ex.Message);
                this.Enabled = true;
            }
        }
        private void ABoxUpdataThread()
        {
            try
            {
                // On success the tunnel is closed only for remote updates. The error path does not
                // close it.
                ABox.Instance.aBoxUpdate.Update();
                if (IsRomote)
                {
                    Frp.FrpClose();
                }
            }
            catch (Exception e)
            {
                // The updater's state is set to Error before the message box, which blocks this
                // thread until it is dismissed.
                ABox.Instance.aBoxUpdate.state = E_State.Error;
                MessageBox.Show(e.Message);
                this.BeginInvoke(delegate_winEnableUp);
                return;
            }
            // The form is re-enabled on both paths through delegate_winEnableUp, which UpdateInit
            // must have subscribed.
            MessageBox.Show(Language.GetString("升级成功，重启ABox后生效", "Update success,Restart takes effect"));
            this.BeginInvoke(delegate_winEnableUp);
        }

        #endregion

        #region 发送命令

        public void SendABoxConfigCmd(string _cmd)
        {
            // The command is wrapped as an XML document: a declaration, a fixed comment node, and
            // the root element ABoxCmd holding the command text. "VPNEnable" becomes
            // <ABoxCmd>VPNEnable</ABoxCmd> after the first two nodes.
            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration declaration = xmlDoc.CreateXmlDeclaration("1.0", "us-ascii", null);
            XmlComment comment = xmlDoc.CreateComment(" edited with XMLSpy v2011 (http://www.altova.com) by author (vendor) ");
            xmlDoc.AppendChild(declaration);
            xmlDoc.AppendChild(comment);
            XmlElement cmd = xmlDoc.CreateElement("ABoxCmd");
            xmlDoc.AppendChild(cmd);
            cmd.InnerText = _cmd;
            // The whole InnerXml, declaration included, is encoded with the system default code
            // page, not the encoding named in the declaration.
            Byte[] writeByte = Encoding.Default.GetBytes(xmlDoc.InnerXml);

            if (IsRomote) //远程连接
            {
                //写到背板ABox上失败则提示
                try
                {
                    // A remote failure is rethrown with a localized prefix. Callers such as
                    // buttonEnableConfig_Click and ABoxInitButton_Click rely on this throw.
                    ABox.Instance.XNet_Comm.WriteConfig_Remote(DeviceID, 6, 0, writeByte, writeByte.Length);
                }
                catch (Exception ex)
                {
                    throw (new Exception(Language.GetString("通信失败 \r\n重试结果：\r\n", "Commu Error\r\nRetry result：\r\n") + ex.Message));
                }
            }
            else
            {
                try
                {
                    // A local failure is swallowed, so local callers can't tell whether the
                    // command reached the device.
                    ABox.Instance.XNet_Comm.WriteConfig(6, 0, writeByte, writeByte.Length);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// 重置pc串口。可以释放Windows XP中的串口
        /// </summary>
        private void ResetPCSerial()//Reset PC serial port
        {
            try
            {
                // The key is opened for writing under HKEY_LOCAL_MACHINE, which needs
                // administrator rights. A refusal is absorbed by the empty catch.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\COM Name Arbiter", true);
                if (regKey != null)
                {
                    // DeleteValue throws when ComDB is absent, and the empty catch absorbs that
                    // too. The method never reports an outcome.
                    regKey.DeleteValue("ComDB");
                }
            }
            catch
            { }
        }


        #endregion

        /// <summary>
        /// The designer container is released only on an explicit dispose. Worker threads started
        /// in this file are not stopped here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
