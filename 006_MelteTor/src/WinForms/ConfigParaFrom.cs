/*
 * Dialog for choosing the connection for an update: either a serial port with a baud rate, or
 * "Eth" with an IP address. The choices on offer depend on the progress type passed to the
 * constructor. The constructor stores the starting port, baud rate and IP and fills the controls
 * from them, and the public properties read the controls back after the dialog closes. Choosing
 * "Eth" swaps the baud-rate box for the IP text box and resizes the form. For PLC, a scan button
 * searches each network adapter over UDP and stores the chosen device on the IP box's Tag, which
 * is where LocalIP reads it. Input is checked on every selection change, and an OK close is
 * blocked while the input is invalid. USB insert/remove window messages rebuild the port list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MelteTor.Common;
using MelteTor.Data;

namespace MelteTor.WinForms
{
    public partial class ConfigParaFrom : Form
    {
        /// <summary>
        /// Decides which baud rates and ports are listed and which checks CheckInput applies.
        /// </summary>
        private E_ProgressType _progressType;

        /// <summary>
        /// Starting values used only by DataToUI to fill the controls; later reads go through the
        /// properties.
        /// </summary>
        private string _commPortName;

        private int _baudRate;

        private string _ipAddr;


        /// <summary>
        /// 当前串口
        /// </summary>
        public string CommPortName
        {
            get
            {
                // For the network option this text is "Eth", not a port name.
                return this.commPortCbx.Text;
            }
        }

        /// <summary>
        /// 当前波特率
        /// </summary>
        public int BaudRate
        {
            get
            {
                // Looks up the value behind the displayed baud-rate text through
                // Utility.GetComboxValue and casts it to int. A label such as "1M" is stored with
                // 1000000 in GetBaudList.
                return (int)Utility.GetComboxValue(this.baudRateCbx, this.baudRateCbx.Text);
            }
        }
        /// <summary>
        /// 当前ip地址
        /// </summary>
        public string IpAddr
        { 
            get
            {
                return this.ipAddrTxt.Text;
            }
        }

        public string LocalIP
        {
            get
            {
                // Tag is set only when a device is picked in btnScan_Click. Without that, LocalIP
                // is an empty string.
                DeviceInfo devInfo = ipAddrTxt.Tag as DeviceInfo;
                if (devInfo == null)
                {
                    return "";
                }
                return devInfo.LocalIp;
            }
        }

        public ConfigParaFrom(E_ProgressType progressType, string portName,int baudRate, string ip)
        {
            this.InitializeComponent();

            this._progressType = progressType;

            this._commPortName = portName;

            this._baudRate = baudRate;

            this._ipAddr = ip;

            this.DataToUI();
        }


        /// <summary>
        /// Fills the baud list before the port list. The selected port then decides whether the
        /// baud box or the IP box is shown.
        /// </summary>
        private void DataToUI()
        {
            this.RefreshBaudRate(this._baudRate);
            this.RefreshComport(this._commPortName);

            this.ipAddrTxt.Text = this._ipAddr;

            // Unlike commPortCbx_SelectedIndexChanged, this does not resize the form or change the
            // scan button.
            if (this.CommPortName == "Eth")
            {
                this.baudRateCbx.Visible = false;
                this.ipAddrTxt.Visible = true;

                this.commParaLab.Text = UpdateProgress.UpdateNotify.IPTxt;
            }
            else
            {
                this.baudRateCbx.Visible = true;
                this.ipAddrTxt.Visible = false;

                this.commParaLab.Text = UpdateProgress.UpdateNotify.BaudRateTxt;
            }
        }
        

        /// <summary>
        /// Gives a fixed baud-rate list for each progress type. Any type not named here gets the
        /// 4800–115200 default list.
        /// </summary>
        private List<ItemStruct> GetBaudList()
        {
            List<ItemStruct> baudRateItemLst = new List<ItemStruct>();

            if (this._progressType == E_ProgressType.StepDriver)
            {
                baudRateItemLst.Add(new ItemStruct("19200", 19200));
                baudRateItemLst.Add(new ItemStruct("115200", 115200));
            }
            else if (this._progressType == E_ProgressType.VFDEtherCAT)
            {
                baudRateItemLst.Add(new ItemStruct("57600", 57600));
            }
            else if (this._progressType == E_ProgressType.VFDCANopen)
            {
                baudRateItemLst.Add(new ItemStruct("115200", 115200));
            }
            else if (this._progressType == E_ProgressType.ServoMotor)
            {
                baudRateItemLst.Add(new ItemStruct("300", 300));
                baudRateItemLst.Add(new ItemStruct("600", 600));
                baudRateItemLst.Add(new ItemStruct("1200", 1200));
                baudRateItemLst.Add(new ItemStruct("2400", 2400));
                baudRateItemLst.Add(new ItemStruct("4800", 4800));
                baudRateItemLst.Add(new ItemStruct("9600", 9600));
                baudRateItemLst.Add(new ItemStruct("19200", 19200));
                baudRateItemLst.Add(new ItemStruct("38400", 38400));
                baudRateItemLst.Add(new ItemStruct("57600", 57600));
                baudRateItemLst.Add(new ItemStruct("115200", 115200));
                baudRateItemLst.Add(new ItemStruct("192000", 192000));
                baudRateItemLst.Add(new ItemStruct("256000", 256000));
                baudRateItemLst.Add(new ItemStruct("288000", 288000));
                baudRateItemLst.Add(new ItemStruct("384000", 384000));
                baudRateItemLst.Add(new ItemStruct("512000", 512000));
                baudRateItemLst.Add(new ItemStruct("576000", 576000));
                baudRateItemLst.Add(new ItemStruct("768000", 768000));
                // From here the labels are short forms, while the stored values are full rates.
                baudRateItemLst.Add(new ItemStruct("1M", 1000000));
                baudRateItemLst.Add(new ItemStruct("2M", 2000000));
                baudRateItemLst.Add(new ItemStruct("3M", 3000000));
                baudRateItemLst.Add(new ItemStruct("4M", 4000000));
                baudRateItemLst.Add(new ItemStruct("5M", 5000000));
                baudRateItemLst.Add(new ItemStruct("6M", 6000000));
            }
            else if (this._progressType == E_ProgressType.ServoPanel)
            {
                baudRateItemLst.Add(new ItemStruct("19200", 19200));
                baudRateItemLst.Add(new ItemStruct("57600", 57600));
            }
            else if (this._progressType == E_ProgressType.Servo)
            {
                baudRateItemLst.Add(new ItemStruct("57600", 57600));
                baudRateItemLst.Add(new ItemStruct("115200", 115200));
            }
            else
            {
                baudRateItemLst.Add(new ItemStruct("4800", 4800));
                baudRateItemLst.Add(new ItemStruct("9600", 9600));
                baudRateItemLst.Add(new ItemStruct("19200", 19200));
                baudRateItemLst.Add(new ItemStruct("38400", 38400));

                baudRateItemLst.Add(new ItemStruct("115200", 115200));
            }

            return baudRateItemLst;
        }

        /// <summary>
        /// Rebuilds the items first, so that setting the value afterwards can match one of the new
        /// entries.
        /// </summary>
        private void RefreshBaudRate(int value)
        {
            Utility.InitCombbox(this.baudRateCbx, this.GetBaudList());
            Utility.SetUIControl(this.baudRateCbx, value);
        }
        
        /// <summary>
        /// Every type except LD lists the serial ports on the machine. PLC and LD also get an "Eth"
        /// entry, so LD offers only "Eth".
        /// </summary>
        private List<ItemStruct> GetComList()
        {
            List<ItemStruct> comPortItemLst = new List<ItemStruct>();

            if (this._progressType != E_ProgressType.LD)
            {
                List<string> portNames = new List<string>(System.IO.Ports.SerialPort.GetPortNames());

                // Sorts by port number instead of by text, so COM2 comes before COM10; plain
                // string order would give COM1, COM10, COM2.
                portNames.Sort((name1, name2) => {
                    // Takes the first run of digits in the name; for example, "COM12" gives 12.
                    int num1 = int.Parse(System.Text.RegularExpressions.Regex.Match(name1, @"\d+").Value);
                    int num2 = int.Parse(System.Text.RegularExpressions.Regex.Match(name2, @"\d+").Value);
                    return num1.CompareTo(num2);
                });
                //按编号排序

                foreach (string portName in portNames)
                {
                    comPortItemLst.Add(new ItemStruct(portName, portName));
                }
            }

            if (this._progressType == E_ProgressType.PLC 
             || this._progressType == E_ProgressType.LD)
            {
                comPortItemLst.Add(new ItemStruct("Eth", "Eth"));
            }

            return comPortItemLst;
        }

        /// <summary>
        /// Used after USB changes; it re-selects "COM3", not the port chosen before.
        /// </summary>
        private void RefreshComport()
        {
            Utility.InitCombbox(this.commPortCbx, this.GetComList());
            Utility.SetUIControl(this.commPortCbx, "COM3");
        }

        private void RefreshComport(string comPort)
        {
            Utility.InitCombbox(this.commPortCbx, this.GetComList());

            Utility.SetUIControl(this.commPortCbx, comPort);
        }

        protected override void WndProc(ref Message m)
        {
            // The handler passed to USB_Insert_Remove_Event.Do rebuilds the port list whether a
            // device was inserted or removed. The base call afterwards keeps normal message
            // handling.
            USB_Insert_Remove_Event.Do(m, (bool insert) => this.RefreshComport());

            base.WndProc(ref m);
        }

        private void commPortCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The form is resized only when the IP box's visibility actually changes, so choosing
            // the same mode again does not move it further. It grows to 450 for PLC, which also
            // shows the scan button, or 370 otherwise, and moves 40 pixels left. Switching back
            // narrows it to 370 and moves it 40 pixels right again.
            if (this.commPortCbx.Text == "Eth")
            {
                if (!this.ipAddrTxt.Visible)
                {
                    Size = new Size(this._progressType == E_ProgressType.PLC ? 450 : 370, Size.Height);
                    Location = new System.Drawing.Point(Location.X - 40, Location.Y);
                }

                this.baudRateCbx.Visible = false;
                this.ipAddrTxt.Visible = true;
                this.btnScan.Visible = this._progressType == E_ProgressType.PLC;
                this.commParaLab.Text = UpdateProgress.UpdateNotify.IPTxt;
            }
            else
            {
                if (this.ipAddrTxt.Visible)
                {
                    Size = new Size(370, Size.Height);
                    Location = new System.Drawing.Point(Location.X + 40, Location.Y);
                }

                this.baudRateCbx.Visible = true;
                this.ipAddrTxt.Visible = false;
                this.btnScan.Visible = false;
                this.commParaLab.Text = UpdateProgress.UpdateNotify.BaudRateTxt;
            }

            // Re-checks the input after each switch so the error label matches the new mode.
            string errInfo;
            this.CheckInput(out errInfo);
            this.errInfoLab.Text = errInfo;
        }

        /// <summary>
        /// Scans each adapter in turn on the UI thread, with the wait cursor on, and gathers every
        /// reply into one list. The chosen device is kept in the IP box's Tag for LocalIP, and its
        /// address is shown in the IP box.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            Application.UseWaitCursor = true;
            List<DeviceInfo> scanDevLst = new List<DeviceInfo>();
            
            Dictionary<string, Bus_UdpScan.NetAdapterInfo> adapterMap = Bus_UdpScan.UdpScan.GetAdapterMap();
            foreach (Bus_UdpScan.NetAdapterInfo adapterInfo in adapterMap.Values)
            {
                Dictionary<string, Bus_UdpScan.DeviceInfo> scanDevMap = Bus_UdpScan.UdpScan.Scan(adapterInfo.Ip, adapterInfo.Mac);
                foreach (Bus_UdpScan.DeviceInfo data in scanDevMap.Values)
                {
                    scanDevLst.Add(this.ParseDevInfo(adapterInfo.Ip, adapterInfo.Name, data));
                }
            }

            Application.UseWaitCursor = false;

            EthernetInfoForm dlg = new EthernetInfoForm(scanDevLst);

            // The selection is used only when the dialog returns OK and a device was actually
            // chosen.
            if (dlg.ShowDialog() == DialogResult.OK
             && dlg.GetSelectDevive() != null)
            {
                this.ipAddrTxt.Tag = dlg.GetSelectDevive();
                this.ipAddrTxt.Text = dlg.GetSelectDevive().DevIp;
            }
        }

        /// <summary>
        /// Turns a raw scan reply into a DeviceInfo, tagged with the adapter address and adapter
        /// name it was found on. The name bytes are decoded as UTF-8.
        /// </summary>
        private DeviceInfo ParseDevInfo(string localIp, string networkName, Bus_UdpScan.DeviceInfo info)
        {
            DeviceInfo devInfo = new DeviceInfo();

            devInfo.LocalIp = localIp;
            devInfo.LocalNetworkName = networkName;
            this.GetDevID(info.Id, out devInfo.DevId);
            devInfo.DevIp = $"{info.Ip[1]}.{info.Ip[0]}.{info.Ip[3]}.{info.Ip[2]}";
            devInfo.DevName = System.Text.Encoding.UTF8.GetString(info.Name);

            return devInfo;
        }

        /// <summary>
        /// Swaps each pair of bytes before formatting; for example, {0x12,0x34,0x56,0x78} becomes
        /// {0x34,0x12,0x78,0x56}. The swapped bytes then go to XNetUtility.ToDevIDString.
        /// </summary>
        private void GetDevID(byte[] id,out string devId)
        {
            byte[] swapID = new byte[id.Length];
            for (int i = 0; i < id.Length; i += 2)
            {
                swapID[i + 1] = id[i];
                swapID[i] = id[i + 1];
            }

            XNetSocketClient.XNetUtility.ToDevIDString(false, swapID, out devId);
        }

        private void baudRateCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            string errInfo;
            this.CheckInput(out errInfo);
            this.errInfoLab.Text = errInfo;
        }

        /// <summary>
        /// Checks input only when closing with OK; any other close skips the check. On failure the
        /// form stays open and shows the reason.
        /// </summary>
        private void ConfigParaFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
            string errInfo;
            if (this.DialogResult == DialogResult.OK
             && !this.CheckInput(out errInfo))
            {
                this.errInfoLab.Text = errInfo;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Every type needs a port. Servo also needs a baud rate. PLC needs a parseable IP address
        /// on "Eth" and a baud rate otherwise. Other types pass with just a port. The error text is
        /// empty when the input is valid.
        /// </summary>
        private bool CheckInput(out string errInfo)
        {
            errInfo = "";

            if (string.IsNullOrEmpty(this.commPortCbx.Text))
            {
                errInfo = UpdateProgress.UpdateNotify.ConfigCommPortName;
                return false;
            }

            if (this._progressType == E_ProgressType.Servo)
            {
                if (string.IsNullOrEmpty(this.baudRateCbx.Text))
                {
                    errInfo = UpdateProgress.UpdateNotify.ConfigBaudRate;
                    return false;
                }
            }
            else if (this._progressType == E_ProgressType.PLC)
            {
                if (this.commPortCbx.Text == "Eth")
                {
                    System.Net.IPAddress ip;
                    // The address must be valid IPAddress.TryParse input.
                    if (!System.Net.IPAddress.TryParse(this.ipAddrTxt.Text, out ip))
                    {
                        errInfo = UpdateProgress.UpdateNotify.ConfigIPAddr;
                        return false;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(this.baudRateCbx.Text))
                    {
                        errInfo = UpdateProgress.UpdateNotify.ConfigBaudRate;
                        return false;
                    }
                }
            }   

            return true;
        }
    }
}
