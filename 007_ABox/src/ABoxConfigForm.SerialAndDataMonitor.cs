/*
 * Handles the serial-port, virtual-serial-port and data-monitoring pages of the configuration
 * form. Settings edits follow one path: copy XmlConfig into a fresh XmlDocument, change nodes in
 * the copy, push the copy with WriteConfig and a "DataMonitorEnable" command, then reload
 * XmlConfig from the copy. Starting virtual serial ports disables the form and moves the work to a
 * background STA thread. That thread ends the wait by posting one of two delegates, set up in
 * VirtualPortInit, back to the UI thread. The monitoring tree, its context menus and the two
 * command grids all act through DataMonitor, keyed by the string in grid column 6, which indexes
 * IdCmdPairMap.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using System.Xml.XPath;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Management;
using System.Collections.Concurrent;
using Microsoft.Win32;
using XNetClient;
using ABox.Resources;
using System.Diagnostics.Eventing.Reader;
using MultiLanguage;
using CustomListBox;

namespace ABox
{
    public partial class ABoxConfigForm : Form
    {
        /// <summary>
        /// Writes the two physical serial ports' settings into the device configuration. Work is
        /// done on a copy so that XmlConfig is only reloaded after WriteConfig and the enable
        /// command have both returned. Any exception shows its message and skips the success box,
        /// leaving XmlConfig as it was.
        /// </summary>
        private void buttonSerialInfoEnable_Click(object sender, EventArgs e)
        {
            #region COM端口配置
            try
            {
                // In remote mode the remote link to the device is built before anything is
                // written.
                if (IsRomote)
                {
                    ABox.Instance.XNet_Comm.ButldRemoteLink(DeviceID, DevicePassword);
                }
                XmlDocument xmlConfig = new XmlDocument();
                xmlConfig.LoadXml(XmlConfig.InnerXml);

                // Device names are fixed as ttyS0 and ttyS1. Baud, data, check and stop bits are
                // copied as the combo boxes' raw text, with no validation here.
                XmlElement selectNodeCom0SerialNo = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/SerialNo");
                selectNodeCom0SerialNo.InnerText = "ttyS0";
                XmlElement selectNodeCom0BaudRate = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/BaudRate");
                selectNodeCom0BaudRate.InnerText = comboBoxCom0Baud.Text;
                XmlElement selectNodeCom0DataBit = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/DataBit");
                selectNodeCom0DataBit.InnerText = comboBoxCom0DataBit.Text;
                XmlElement selectNodeCom0CheckBit = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/CheckBit");
                selectNodeCom0CheckBit.InnerText = comboBoxCom0CheckBit.Text;
                XmlElement selectNodeCom0StopBit = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com0/StopBit");
                selectNodeCom0StopBit.InnerText = comboBoxCom0StopBit.Text;
                XmlElement selectNodeCom1SerialNo = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/SerialNo");
                selectNodeCom1SerialNo.InnerText = "ttyS1";
                XmlElement selectNodeCom1BaudRate = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/BaudRate");
                selectNodeCom1BaudRate.InnerText = comboBoxCom1Baud.Text;
                XmlElement selectNodeCom1DataBit = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/DataBit");
                selectNodeCom1DataBit.InnerText = comboBoxCom1DataBit.Text;
                XmlElement selectNodeCom1CheckBit = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/CheckBit");
                selectNodeCom1CheckBit.InnerText = comboBoxCom1CheckBit.Text;
                XmlElement selectNodeCom1StopBit = (XmlElement)xmlConfig.SelectSingleNode("Config/ABoxInfo/Serial/Com1/StopBit");
                selectNodeCom1StopBit.InnerText = comboBoxCom1StopBit.Text;

                // WriteConfig pushes the edited copy, and the command makes the device act on it.
                // Only then is the copy made the form's current configuration.
                WriteConfig(xmlConfig);
                SendABoxConfigCmd("DataMonitorEnable");
                XmlConfig.LoadXml(xmlConfig.InnerXml);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show(Language.GetString("成功。", "Success."));
            #endregion
        }

        /// <summary>
        /// Rebuilds the drop-down list of Windows COM names for virtual port 0 or 1 and may pick a
        /// default. Slots COM0 to COM20 are filled first. Any COM listed under the SerialComm
        /// registry map then gets "(Using)" appended. Only COM1 to COM20 are offered. Any _index
        /// other than 0 or 1 does nothing after the registry scan.
        /// </summary>
        private void VComGetAvailableCOMNo(int _index)
        {
            string[] availableComList = new string[256];
            for (int i = 0; i <= 20; i++)
            {
                availableComList[i] = "COM" + i.ToString();
            }
            // Hardware\DeviceMap\SerialComm holds one value per serial port Windows currently
            // knows, for example a value whose data is "COM3".
            RegistryKey key = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            if (key != null)
            {
                string[] subKeys = key.GetValueNames();
                foreach (string str in subKeys)
                {
                    string comName = (string)key.GetValue(str);
                    if (comName.Substring(0, 3) == "COM")
                    {
                        // The digits after "COM" index the slot. Names whose number does not
                        // parse, or falls outside the array, are skipped by the empty catch, so no
                        // suffix is added for them.
                        string comNo = comName.Substring(3, comName.Length - 3);
                        try
                        {
                            availableComList[int.Parse(comNo)] += "(Using)";
                        }
                        catch
                        {

                        }
                    }
                }
                key.Close();//Mono：键不关闭则一直读到第一次打开时的值
            }
            switch (_index)
            {
                case 0:
                    // The current text is saved before Items.Clear and written back, so the user's
                    // current choice survives the rebuild.
                    string temp0 = comboBoxVirtualSerialPort0.Text;
                    comboBoxVirtualSerialPort0.Items.Clear();
                    comboBoxVirtualSerialPort0.Text = temp0;
                    for (int i = 1; i <= 20; i++)
                    {
                        comboBoxVirtualSerialPort0.Items.Add(availableComList[i]);
                        // A default is picked only while this box is empty or shows the same port
                        // as the other box. The candidate must be unmarked ("COM20" has 5
                        // characters, while any "(Using)" entry has at least 11) and must differ
                        // from the other box. Example: box 1 shows COM1 and box 0 is empty, with
                        // COM1 and COM2 free. At i=1 COM1 is rejected as box 1's port; at i=2 COM2
                        // is picked, and after that the condition fails, so the first free port
                        // wins.
                        if ((comboBoxVirtualSerialPort0.Text == "" || comboBoxVirtualSerialPort0.Text == comboBoxVirtualSerialPort1.Text) && availableComList[i].Length <= 7 && availableComList[i] != comboBoxVirtualSerialPort1.Text)
                        {
                            comboBoxVirtualSerialPort0.Text = availableComList[i];
                        }
                    }
                    break;
                case 1:
                    string temp1 = comboBoxVirtualSerialPort1.Text;
                    comboBoxVirtualSerialPort1.Items.Clear();
                    comboBoxVirtualSerialPort1.Text = temp1;
                    for (int i = 1; i <= 20; i++)
                    {
                        comboBoxVirtualSerialPort1.Items.Add(availableComList[i]);
                        // Mirror of the port 0 rule with the two boxes swapped. It keeps the
                        // defaults of the two virtual ports from landing on the same COM name.
                        if ((comboBoxVirtualSerialPort1.Text == "" || comboBoxVirtualSerialPort1.Text == comboBoxVirtualSerialPort0.Text) && availableComList[i].Length <= 7 && availableComList[i] != comboBoxVirtualSerialPort0.Text)
                        {
                            comboBoxVirtualSerialPort1.Text = availableComList[i];
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The list is rebuilt on every drop-down, so it reflects the ports registered at the
        /// moment it opens.
        /// </summary>
        private void comboBoxVirtualSerialPort0_DropDown(object sender, EventArgs e)
        {
            VComGetAvailableCOMNo(0);
        }

        private void comboBoxVirtualSerialPort1_DropDown(object sender, EventArgs e)
        {
            VComGetAvailableCOMNo(1);
        }

        /// <summary>
        /// The combo's Enabled state mirrors the checkbox. buttonVirtualSerialEnable_Click reads
        /// Enabled, not Checked, to decide which ports to create.
        /// </summary>
        private void IfVirtualSerialPortCheckBox0_CheckedChanged(object sender, EventArgs e)
        {
            if (IfVirtualSerialPortCheckBox0.Checked == true)
            {
                comboBoxVirtualSerialPort0.Enabled = true;
                panelImageVCOM0.BackgroundImage = global::ABox.Resources.ResourceFile.连接的串口;
            }
            else
            {
                comboBoxVirtualSerialPort0.Enabled = false;
                panelImageVCOM0.BackgroundImage = global::ABox.Resources.ResourceFile.断开的串口;
            }
        }

        private void IfVirtualSerialPortCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (IfVirtualSerialPortCheckBox1.Checked == true)
            {
                comboBoxVirtualSerialPort1.Enabled = true;
                panelImageVCOM1.BackgroundImage = global::ABox.Resources.ResourceFile.连接的串口;
            }
            else
            {
                comboBoxVirtualSerialPort1.Enabled = false;
                panelImageVCOM1.BackgroundImage = global::ABox.Resources.ResourceFile.断开的串口;
            }
        }

        /// <summary>
        /// Tray-menu handler that stops the virtual serial ports. CheapRelease is retried each time
        /// the user answers OK to its error message, and Cancel returns at once. In that case frp
        /// stays running and the form stays hidden.
        /// </summary>
        private void 退出虚拟串口ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {              
                while (true)
                {
                    try
                    {
                        ABox.Instance.vp.CheapRelease();
                        break;
                    }
                    catch(Exception ex)
                    {
                        if (MessageBox.Show(ex.Message, Language.GetString("提示", "Info"), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == System.Windows.Forms.DialogResult.OK)
                        {
                            continue;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
               
                // Once the ports are released, the frp clients are closed and "DataMonitorEnable"
                // is sent to the device.
                Frp.FrpClose();
                SendABoxConfigCmd("DataMonitorEnable");
            }
            catch(Exception et)
            {
                MessageBox.Show(et.Message);
                notifyIconMainForm.Visible = false;
                ABox.Instance.ABoxConfigFormInstance.PartClose = true;
                this.Close();
                return;
            }
            // Normal path: the tray icon is hidden and the configuration form, hidden while the
            // ports ran, is shown again.
            notifyIconMainForm.Visible = false;
            ABox.Instance.ABoxConfigFormInstance.Show();
            
        }

        /// <summary>
        /// Creates the two callbacks the virtual-port worker thread posts through BeginInvoke. It
        /// must run before that thread can finish, or the posted delegate fields are still unset.
        /// </summary>
        private void VirtualPortInit()
        {
            // Success callback: re-enables the form, moves to the tray with a balloon shown for
            // 1000 ms and hides the config form. It leaves only "exit virtual serial port" enabled
            // in the tray menu, so VPN exit and USB pass-through cannot be chosen while the ports
            // run.
            this.delegate_virtualPortEnable += new Delegate_VirtualPortEnable(() =>
            {
                this.Enabled = true;
                this.notifyIconMainForm.Visible = true;
                this.notifyIconMainForm.ShowBalloonTip(1000, "配置工具", "虚拟串口正在运行...", ToolTipIcon.Info);
                ABox.Instance.ABoxConfigFormInstance.Hide();
                this.contextMenuStripIcon.Items["退出VPNToolStripMenuItem"].Enabled = false;
                this.contextMenuStripIcon.Items["退出虚拟串口ToolStripMenuItem"].Enabled = true;
                this.contextMenuStripIcon.Items["打开USB透传ToolStripMenuItem"].Enabled = false;
            });
            // Failure callback: only re-enables the form, which was disabled before the worker
            // started.
            this.delegate_ABoxConfigFormEnable += new Delegate_ABoxConfigFormEnable(() =>
            {
                this.Enabled = true;
            });
        }

        /// <summary>
        /// Starts the virtual serial ports. The length test rejects any name of 6 characters or
        /// more. Every plain name up to "COM20" has at most 5, and any "(Using)"-marked name is
        /// longer, so ports marked busy are refused.
        /// </summary>
        private void buttonVirtualSerialEnable_Click(object sender, EventArgs e)
        {
            if (this.comboBoxVirtualSerialPort0.Text.Length >= 6 || comboBoxVirtualSerialPort1.Text.Length >= 6)
            {
                MessageBox.Show(Language.GetString("端口不可用。", "Error ComPort."));
            }
            else
            {
                try
                {
                    // A slot left null means that port is not created.
                    // ConfigVirtualSerialPortThread branches on these nulls.
                    string[] comList = new string[2];
                    if (!comboBoxVirtualSerialPort0.Enabled && !comboBoxVirtualSerialPort1.Enabled)
                    {
                        throw new Exception(Language.GetString("没有选择串口", "No COM Choosed"));
                    }
                    else
                    {
                        if (this.comboBoxVirtualSerialPort0.Enabled)
                        {
                            comList[0] = this.comboBoxVirtualSerialPort0.Text;
                        }
                        if (this.comboBoxVirtualSerialPort1.Enabled)
                        {
                            comList[1] = this.comboBoxVirtualSerialPort1.Text;
                        }
                        // The edited copy is kept in the xmlConfig field, not a local, because the
                        // worker thread passes it to ConfigVirtualSerialPort. It only copies it
                        // into XmlConfig when that call succeeds.
                        this.xmlConfig = null;
                        this.xmlConfig = new XmlDocument();
                        this.xmlConfig.LoadXml(this.XmlConfig.InnerXml);
                        XmlElement selectNodettyS0 = (XmlElement)this.xmlConfig.SelectSingleNode("Config/ABoxInfo/VirtualSerial/ttyS0");
                        // Each virtual port's YES/NO flag is taken from its checkbox, so an
                        // unchecked port is written as NO.
                        selectNodettyS0.InnerText = this.IfVirtualSerialPortCheckBox0.Checked ? "YES" : "NO";
                        XmlElement selectNodettyS1 = (XmlElement)this.xmlConfig.SelectSingleNode("Config/ABoxInfo/VirtualSerial/ttyS1");
                        selectNodettyS1.InnerText = this.IfVirtualSerialPortCheckBox1.Checked ? "YES" : "NO";
                        // The form stays disabled until the worker posts one of the
                        // VirtualPortInit delegates. The progress window is given the new
                        // VirtualSerialPort instance.
                        this.Enabled = false;
                        ABox.Instance.vp = new VirtualSerialPort();
                        ProcessWin.ProcessForm processWinForm = new ProcessWin.ProcessForm("配置虚拟串口", "配置进度：", ABox.Instance.vp);
                        processWinForm.Show();
                        Thread configThread = new Thread(ConfigVirtualSerialPortThread);
                        // The worker runs in a single-threaded apartment. ApartmentState has to be
                        // set before Start to take effect.
                        configThread.ApartmentState = ApartmentState.STA;
                        configThread.Start(comList);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs on the background thread started by buttonVirtualSerialEnable_Click, with the
        /// two-slot port array as its argument. Message boxes are shown from this thread. Form
        /// state is only changed through BeginInvoke, either delegate_ABoxConfigFormEnable on
        /// failure or delegate_virtualPortEnable on success.
        /// </summary>
        private void ConfigVirtualSerialPortThread(Object obj)
        {
            string[] comList = (string[])obj;
            try
            {                
                if (IsRomote)
                {
                    ABox.Instance.XNet_Comm.ButldRemoteLink(DeviceID, DevicePassword);
                }
                // Remote mode: any running frp client is closed first. Server address and token
                // are read from XmlConfig, then an ini file is written and an frp client started
                // for each requested port. COMA goes with ttyS0 and COMB with ttyS1.
                if (IsRomote)
                {
                    Frp.FrpClose();
                    ABox.Instance.FrpServer.ServerAddr = ((XmlElement)XmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/ServerAddr")).InnerText;
                    ABox.Instance.FrpServer.ServerToken = ((XmlElement)XmlConfig.SelectSingleNode("Config/ABoxInfo/FRP/Token")).InnerText;
                    if (comList[0] != null && comList[1] != null)
                    {
                        ABox.Instance.FrpServer.FrpConfigSerialttyS0(DeviceID, ((XmlElement)XmlConfig.SelectSingleNode("Config/RemoteCfg/Password")).InnerText, "rscc_COMA.ini");
                        ABox.Instance.FrpServer.FrpConfigSerialttyS1(DeviceID, ((XmlElement)XmlConfig.SelectSingleNode("Config/RemoteCfg/Password")).InnerText, "rscc_COMB.ini");
                        Frp.FrpStart("rscc_COMA.ini");
                        Frp.FrpStart("rscc_COMB.ini");
                    }
                    else if (comList[0] != null && comList[1] == null)
                    {
                        ABox.Instance.FrpServer.FrpConfigSerialttyS0(DeviceID, ((XmlElement)XmlConfig.SelectSingleNode("Config/RemoteCfg/Password")).InnerText, "rscc_COMA.ini");
                        Frp.FrpStart("rscc_COMA.ini");
                    }
                    else if (comList[0] == null && comList[1] != null)
                    {
                        ABox.Instance.FrpServer.FrpConfigSerialttyS1(DeviceID, ((XmlElement)XmlConfig.SelectSingleNode("Config/RemoteCfg/Password")).InnerText, "rscc_COMB.ini");
                        Frp.FrpStart("rscc_COMB.ini");
                    }
                    else
                    {

                    }
                }
                if (IsRomote)
                {
                    if (!ABox.Instance.vp.ConfigVirtualSerialPort(comList, "127.0.0.1", xmlConfig))
                    {
                        throw new Exception(Language.GetString("启动虚拟串口失败","Virtual Serial Port Build Error"));
                    }
                }
                else
                {
                    string host = (ABox.Instance.XNet_Comm.DeviceInfo.net >> 8).ToString() + "." + ((byte)ABox.Instance.XNet_Comm.DeviceInfo.net).ToString() + "." + (ABox.Instance.XNet_Comm.DeviceInfo.station >> 8).ToString() + "." + ((byte)ABox.Instance.XNet_Comm.DeviceInfo.station).ToString();
                    if (!ABox.Instance.vp.ConfigVirtualSerialPort(comList, host, xmlConfig))
                    {
                        throw new Exception(Language.GetString("启动虚拟串口失败","Virtual Serial Port Build Error"));
                    }
                }
                // XmlConfig takes the edited flags only after the ports were created. On any
                // failure it keeps its old content.
                XmlConfig = null;
                XmlConfig = new XmlDocument();
                XmlConfig.LoadXml(this.xmlConfig.InnerXml);
            }
            catch (Exception ex)
            {
                // On failure in remote mode the frp clients just started are closed again. Then
                // the form is re-enabled without showing the tray icon.
                if (IsRomote)
                {
                    Frp.FrpClose();
                }
                MessageBox.Show(ex.Message);
                this.BeginInvoke(this.delegate_ABoxConfigFormEnable);
                return;
            }
            this.BeginInvoke(this.delegate_virtualPortEnable);
        }

        /// <summary>
        /// Fills the system-information table and creates the monitor object bound to the
        /// per-device grid and the all-commands grid. The later grid handlers use DataMonitor, so
        /// this must run first.
        /// </summary>
        private void DataMonitoringInit()
        {
            InitSysInfoList();
            DataMonitor = new CDataMonitor(CommandDataGridViewDevice, dataGridViewAllCmd);
        }

        /// <summary>
        /// Adds the fixed read-only rows of system data, each holding a name, an address and a
        /// size/type text. Rows depend on the model. ABox_4G gets three rows (4G signal, work mode,
        /// ID), ABox_Wifi gets two (work mode, ID), and every other model gets seven, with the four
        /// GPS rows added.
        /// </summary>
        private void InitSysInfoList()
        {
            int rowNum;
            switch (VersionController.GetABoxModel())
            {
                case ABoxModels.ABox_4G:
                case ABoxModels.ABox_Wifi:
                    break;
                default:
                    rowNum = this.dataGridViewSysInfoList.Rows.Add();
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[0].Value = @"GPS纬度";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[1].Value = @"SD0";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[2].Value = @"4(字节，浮点数)";
                    rowNum = this.dataGridViewSysInfoList.Rows.Add();
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[0].Value = @"GPS经度";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[1].Value = @"SD2";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[2].Value = @"4(字节，浮点数)";
                    rowNum = this.dataGridViewSysInfoList.Rows.Add();
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[0].Value = @"GPS信号强度";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[1].Value = @"SD4";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[2].Value = @"1(寄存器，整数)";
                    rowNum = this.dataGridViewSysInfoList.Rows.Add();
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[0].Value = @"GPS是否定位成功";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[1].Value = @"SD5";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[2].Value = @"1(寄存器,0/2：失败/成功)";
                    break;
            }
            // The 4G signal row is left out only for ABox_Wifi, so ABox_4G still gets it even
            // though it skipped the GPS rows above.
            switch (VersionController.GetABoxModel())
            {
                case ABoxModels.ABox_Wifi:
                    break;
                default:
                    rowNum = this.dataGridViewSysInfoList.Rows.Add();
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[0].Value = @"4G信号强度";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[1].Value = @"SD6";
                    this.dataGridViewSysInfoList.Rows[rowNum].Cells[2].Value = @"1(寄存器，整数)";
                    break;
            }
            rowNum = this.dataGridViewSysInfoList.Rows.Add();
            this.dataGridViewSysInfoList.Rows[rowNum].Cells[0].Value = @"工作模式";
            this.dataGridViewSysInfoList.Rows[rowNum].Cells[1].Value = @"SD7";
            this.dataGridViewSysInfoList.Rows[rowNum].Cells[2].Value = @"1(寄存器，工作模式1(A)/2(B)/3(C))";
            rowNum = this.dataGridViewSysInfoList.Rows.Add();
            this.dataGridViewSysInfoList.Rows[rowNum].Cells[0].Value = @"ABox ID";
            this.dataGridViewSysInfoList.Rows[rowNum].Cells[1].Value = @"SD100";
            this.dataGridViewSysInfoList.Rows[rowNum].Cells[2].Value = @"10(字节，字节数组)";
        }

        /// <summary>
        /// Switches the visible panel by the clicked node's Name. Right clicks are ignored here
        /// because treeViewDataMonitoring_MouseUp handles them. Interface nodes change nothing.
        /// </summary>
        private void treeViewDataMonitoring_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            else
            {
                switch (e.Node.Name)
                {
                    case "Node_InterfaceCOM0": break;
                    case "Node_InterfaceCOM1": break;
                    case "Node_InterfaceEth": break;
                    case "Node_All":
                        this.panel_Device.Visible = false;
                        this.panel_SysInfo.Visible = false;
                        this.panel_All.Visible = true;
                        DataMonitor.ALLCmdShow();
                        break;
                    case "Node_SysInfo":
                        this.panel_Device.Visible = false;
                        this.panel_SysInfo.Visible = true;
                        this.panel_All.Visible = false;
                        break;
                    case "Node_Device":
                        this.panel_Device.Visible = true;
                        this.panel_SysInfo.Visible = false;
                        this.panel_All.Visible = false;
                        // Device nodes carry a DeviceNodeTag. It is stored on the grid and its
                        // deviceName picks which commands DataMonitor shows.
                        this.CommandDataGridViewDevice.Tag = e.Node.Tag;
                        DataMonitor.DeviceCmdShow((e.Node.Tag as DeviceNodeTag).deviceName);
                        // The labels are filled only when both the parent text and the device name
                        // are present. Otherwise both are blanked.
                        if (e.Node.Parent.Text != null && (e.Node.Tag as DeviceNodeTag).deviceName != null)
                        {
                            this.labelInterface.Text = e.Node.Parent.Text;
                            this.labelDeviceName.Text = (e.Node.Tag as DeviceNodeTag).deviceName;
                        }
                        else
                        {
                            this.labelInterface.Text = "";
                            this.labelDeviceName.Text = "";
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Deleting rows is handed to DataMonitor, using the key in column 6 and the row index for
        /// each selected row. The grid's own removal is cancelled, so what the grid shows
        /// afterwards is left to DataMonitor, which holds both grids.
        /// </summary>
        private void CommandDataGridViewDevice_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            foreach (DataGridViewRow dgvr in this.CommandDataGridViewDevice.SelectedRows)
            {
                DataMonitor.DeleteCmd((string)dgvr.Cells[6].Value, dgvr.Index);
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Same handling for the all-commands grid, with the built-in row removal cancelled in the
        /// same way.
        /// </summary>
        private void dataGridViewAllCmd_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            foreach (DataGridViewRow dgvr in this.dataGridViewAllCmd.SelectedRows)
            {
                DataMonitor.DeleteCmd((string)dgvr.Cells[6].Value, dgvr.Index);
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Opens the command editor for the double-clicked row. The key in column 6 is looked up in
        /// IdCmdPairMap for the command's IDNo, and the editor is then filled with InputCmd. Header
        /// cells (index -1) are ignored. Any exception, such as a key missing from the map, is
        /// swallowed and nothing opens.
        /// </summary>
        private void dataGridViewAllCmd_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == -1 || e.RowIndex == -1)
                {
                    return;
                }
                ABoxAddCommandForm addCommandForm = new ABoxAddCommandForm(DataMonitor, DataMonitor.IdCmdPairMap[(string)this.dataGridViewAllCmd.Rows[e.RowIndex].Cells[6].Value].IDNo, e.RowIndex);
                addCommandForm.Show();
                addCommandForm.InputCmd(DataMonitor.IdCmdPairMap[(string)this.dataGridViewAllCmd.Rows[e.RowIndex].Cells[6].Value]);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same editor path as dataGridViewAllCmd_CellMouseDoubleClick, reading the row from the
        /// per-device grid.
        /// </summary>
        private void CommandDataGridViewDevice_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == -1 || e.RowIndex == -1)
                {
                    return;
                }
                ABoxAddCommandForm addCommandForm = new ABoxAddCommandForm(DataMonitor, DataMonitor.IdCmdPairMap[(string)this.CommandDataGridViewDevice.Rows[e.RowIndex].Cells[6].Value].IDNo, e.RowIndex);
                addCommandForm.Show();
                addCommandForm.InputCmd(DataMonitor.IdCmdPairMap[(string)this.CommandDataGridViewDevice.Rows[e.RowIndex].Cells[6].Value]);
            }
            catch
            {

            }
        }

        private void CommandDataGridViewDevice_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// On right click, selects the node under the pointer so the context-menu handlers, which
        /// read SelectedNode, act on it. Add Device is first enabled and then adjusted by the node
        /// and model rules below.
        /// </summary>
        private void treeViewDataMonitoring_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode currentNode = this.treeViewDataMonitoring.GetNodeAt(e.X, e.Y);
                if (currentNode != null)
                {
                    this.treeViewDataMonitoring.SelectedNode = currentNode;
                    cMSpDataMonitorInterface.Items["ToolStripMenuItemAddDevice"].Enabled = true;
                    if (currentNode.Name == @"Node_InterfaceEth")
                    {
                        // The Ethernet interface never offers protocol setup.
                        this.cMSpDataMonitorInterface.Items["ToolStripMenuItemProtocol"].Enabled = false;
                    }
                    else
                    {
                        switch (VersionController.GetABoxModel())
                        {
                            case ABoxModels.ABox_4G:
                            case ABoxModels.ABox_Wifi:
                                // On ABox_4G and ABox_Wifi, COM0 offers neither protocol setup nor
                                // adding devices. COM1 keeps both.
                                if (currentNode.Name == @"Node_InterfaceCOM0")
                                {
                                    this.cMSpDataMonitorInterface.Items["ToolStripMenuItemProtocol"].Enabled = false;
                                    this.cMSpDataMonitorInterface.Items["ToolStripMenuItemAddDevice"].Enabled = false;
                                }
                                else
                                {
                                    this.cMSpDataMonitorInterface.Items["ToolStripMenuItemProtocol"].Enabled = true;
                                }
                                break;
                            default:
                                this.cMSpDataMonitorInterface.Items["ToolStripMenuItemProtocol"].Enabled = true;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the add-device form for the selected interface node. A COM node must already carry
        /// its protocol string in Tag. The form gets the node, tree and device menu so it can
        /// attach the new device node. Other node names open nothing.
        /// </summary>
        private void 添加设备ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeViewDataMonitoring.SelectedNode;
            switch (node.Name)
            {
                case @"Node_InterfaceCOM0":
                case @"Node_InterfaceCOM1":
                    if (node.Tag == null)
                    {
                        MessageBox.Show(Language.GetString("请先配置此通信口的协议。", "Please configure the protocol first."));
                        break;
                    }
                    ABoxAddSerialDevice addSerialDevice = new ABoxAddSerialDevice();
                    addSerialDevice.FatherNode = node;
                    addSerialDevice.FatherTreeView = this.treeViewDataMonitoring;
                    addSerialDevice.DeviceContextMenuStrip = cMSpDataMonitorDevice;
                    addSerialDevice.Name = "添加串口设备";
                    addSerialDevice.labelInterface.Text = node.Text;
                    addSerialDevice.labellabelCommuProtocol.Text = node.Tag as string;
                    addSerialDevice.Show();
                    break;
                // Ethernet devices need no configured protocol first, and the form is given
                // DataMonitor.
                case @"Node_InterfaceEth":
                    ABoxAddEthDevice addEthDevice = new ABoxAddEthDevice(DataMonitor);
                    addEthDevice.FatherNode = node;
                    addEthDevice.FatherTreeView = this.treeViewDataMonitoring;
                    addEthDevice.DeviceContextMenuStrip = cMSpDataMonitorDevice;
                    addEthDevice.Name = "添加以太网设备";
                    addEthDevice.labelInterface.Text = node.Text;
                    addEthDevice.Show();
                    break;
            }
        }

        /// <summary>
        /// Opens the protocol settings form for the selected interface, passing its current
        /// protocol from Tag. A node that is not one of the three interfaces passes an empty
        /// interface name.
        /// </summary>
        private void 属性设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeViewDataMonitoring.SelectedNode;
            string interfaceTemp = "";
            switch (node.Name)
            {
                case @"Node_InterfaceCOM0": interfaceTemp = "COM0";
                    break;
                case @"Node_InterfaceCOM1": interfaceTemp = "COM1";
                    break;
                case @"Node_InterfaceEth": interfaceTemp = "Ethernet";
                    break;
            }
            ConfigInterfaceForm configInterfaceForm = new ConfigInterfaceForm(interfaceTemp, (string)node.Tag);
            configInterfaceForm.Name = interfaceTemp;
            configInterfaceForm.FatherNode = node;
            configInterfaceForm.Show();
        }

        /// <summary>
        /// Shows a node's protocol string beside the node's bottom-right corner. A COM0 or COM1
        /// node without a string Tag instead gets a hint to right-click to set its protocol. Nodes
        /// whose Tag is not a string and whose text is neither COM name show nothing.
        /// </summary>
        private void treeViewDataMonitoring_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            if (e.Node.Tag != null && e.Node.Tag is string)
            {
                this.toolTipABox.Active = true;
                this.toolTipABox.Show((string)e.Node.Tag, this.treeViewDataMonitoring, e.Node.Bounds.Location.X + e.Node.Bounds.Width, e.Node.Bounds.Location.Y + e.Node.Bounds.Height);
            }
            else if (e.Node.Text == "COM0" || e.Node.Text == "COM1")
            {
                this.toolTipABox.Active = true;
                this.toolTipABox.Show("右键配置通信口协议", this.treeViewDataMonitoring, e.Node.Bounds.Location.X + e.Node.Bounds.Width, e.Node.Bounds.Location.Y + e.Node.Bounds.Height);
            }
        }

        private void treeViewDataMonitoring_MouseLeave(object sender, EventArgs e)
        {
            this.toolTipABox.Hide(this.treeViewDataMonitoring);
            this.toolTipABox.Active = false;
        }

        /// <summary>
        /// Shows the command's ShowInfo text near the hovered cell. The offset is the cell's
        /// bottom-right corner minus 6 pixels, plus the grid's location, because the tooltip is
        /// placed relative to panel_All. Exceptions, for example an unknown key, are swallowed, so
        /// no tooltip is shown.
        /// </summary>
        private void dataGridViewAllCmd_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == -1 || e.RowIndex == -1)
                {
                    return;
                }
                int locationX = this.dataGridViewAllCmd.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).X + this.dataGridViewAllCmd.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Width - 6;
                int locationY = this.dataGridViewAllCmd.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Y + this.dataGridViewAllCmd.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Height - 6;
                this.toolTipABox.Active = true;
                this.toolTipABox.Show(DataMonitor.IdCmdPairMap[(string)this.dataGridViewAllCmd.Rows[e.RowIndex].Cells[6].Value].ShowInfo, this.panel_All, this.dataGridViewAllCmd.Location.X + locationX, this.dataGridViewAllCmd.Location.Y + locationY);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Header cells are skipped, matching the enter handler, which never shows a tooltip for
        /// them.
        /// </summary>
        private void dataGridViewAllCmd_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1 || e.RowIndex == -1)
            {
                return;
            }
            this.toolTipABox.Hide(this.panel_All);
            this.toolTipABox.Active = false;
        }

        /// <summary>
        /// Same tooltip placement as dataGridViewAllCmd_CellMouseEnter, relative to panel_Device.
        /// </summary>
        private void CommandDataGridViewDevice_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == -1 || e.RowIndex == -1)
                {
                    return;
                }
                int locationX = this.CommandDataGridViewDevice.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).X + this.CommandDataGridViewDevice.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Width - 6;
                int locationY = this.CommandDataGridViewDevice.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Y + this.CommandDataGridViewDevice.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Height - 6;
                this.toolTipABox.Active = true;
                this.toolTipABox.Show(DataMonitor.IdCmdPairMap[(string)this.CommandDataGridViewDevice.Rows[e.RowIndex].Cells[6].Value].ShowInfo, this.panel_Device, this.CommandDataGridViewDevice.Location.X + locationX, this.CommandDataGridViewDevice.Location.Y + locationY);
            }
            catch
            {

            }
        }

        private void CommandDataGridViewDevice_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1 || e.RowIndex == -1)
            {
                return;
            }
            this.toolTipABox.Hide(this.panel_Device);
            this.toolTipABox.Active = false;
        }

        /// <summary>
        /// Enforces a firmware-dependent cap on the total number of monitored commands before
        /// opening the add form. Tag1_0_23 allows 50, and Tag1_0_24 or any other tag allows 500.
        /// With 50 commands on Tag1_0_23, the check 50 &gt;= 50 blocks the 51st.
        /// </summary>
        private void 添加指令ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (VersionController.GetFirmwareTag())
            {
                case FirmwareTags.Tag1_0_23:
                    if (DataMonitor.IdCmdPairMap.Count >= 50)
                    {
                        MessageBox.Show(Language.GetString("当前版本支持最大50条监控指令。更多指令将在后续更新中开放。", "Current version support no more than 50 commands."));
                        return;
                    }
                    break;
                case FirmwareTags.Tag1_0_24:
                default:
                    if (DataMonitor.IdCmdPairMap.Count >= 500)
                    {
                        MessageBox.Show(Language.GetString("当前版本支持最大500条监控指令。更多指令将在后续更新中开放。", "Current version support no more than 500 commands."));
                        return;
                    }
                    break;
            }
            TreeNode node = this.treeViewDataMonitoring.SelectedNode;
            // The selected node is expected to be a device node. Its DeviceNodeTag tells the new
            // command which device it belongs to.
            DeviceNodeTag tag = node.Tag as DeviceNodeTag;
            ABoxAddCommandForm addCommandForm = new ABoxAddCommandForm(DataMonitor, tag);
            addCommandForm.Show();
        }

        /// <summary>
        /// Removes the device's commands from DataMonitor first, then removes its node from the
        /// tree.
        /// </summary>
        private void 删除设备ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeViewDataMonitoring.SelectedNode;
            DeviceNodeTag tag = node.Tag as DeviceNodeTag;
            DataMonitor.DeleteDeviceCmd(tag.deviceName);
            node.Remove();
        }

        private void 配置设备ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeViewDataMonitoring.SelectedNode;
            DeviceNodeTag tag = node.Tag as DeviceNodeTag;
            // Reopens the matching add form in edit mode, chosen by the tag's interface name. An
            // interface name other than COM0, COM1 or Ethernet opens nothing.
            switch (tag.interfaceName)
            {
                case @"COM0":
                case @"COM1":
                    ABoxAddSerialDevice addForm = new ABoxAddSerialDevice();
                    addForm.labelInterface.Text = tag.interfaceName;
                    addForm.labellabelCommuProtocol.Text = tag.showProtocol;
                    addForm.Show();
                    addForm.InputDeviceInfo(node, DataMonitor);
                    addForm.Name = "添加串口设备";
                    break;
                case @"Ethernet":
                    ABoxAddEthDevice ethForm = new ABoxAddEthDevice(DataMonitor);
                    ethForm.Show();
                    ethForm.labelInterface.Text = tag.interfaceName;
                    ethForm.comboBoxCommuProtocol.Text = tag.showProtocol;
                    ethForm.Name = "添加以太网设备";
                    ethForm.InputDeviceInfo(node);
                    break;
            }
        }

        /// <summary>
        /// Writes the monitoring command list to the device. DataMonitor adds its commands into a
        /// copy of XmlConfig, the copy is written, and XmlConfig is reloaded from it. Only then is
        /// "DataMonitorEnable" sent, so if that command throws, XmlConfig already holds the new
        /// list.
        /// </summary>
        private void buttonEnableDataMonitor_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsRomote)
                {
                    ABox.Instance.XNet_Comm.ButldRemoteLink(DeviceID, DevicePassword);
                }
                XmlDocument xmlConfig = new XmlDocument();
                xmlConfig.LoadXml(this.XmlConfig.InnerXml);
                this.DataMonitor.GetCmdList(ref xmlConfig);
                WriteConfig(xmlConfig);
                // RemoveAll empties the document before LoadXml fills it with the written copy.
                XmlConfig.RemoveAll();
                XmlConfig.LoadXml(xmlConfig.InnerXml);
                SendABoxConfigCmd("DataMonitorEnable");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show(Language.GetString("成功。", "Success."));
        }
    }
}
