/*
 * Main window of the update tool: the user picks a device type, communication parameters and a
 * file, and Start runs the whole update on a background thread through MainProgress. MainProgress
 * receives ShowLog, SetPgValueMax and ReportPgValue as callbacks. Each of them posts its work to
 * the UI thread with BeginInvoke, so the worker never touches controls directly. The string "Eth"
 * in _commPortName marks a network link, and any other value is a serial port name. SetRunning
 * disables every input while an update runs, which keeps these fields fixed while the worker reads
 * them.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using MelteTor.Common;
using MelteTor.Data;
using MelteTor.UpdateProgress;

namespace MelteTor.WinForms
{
    /// <summary>
    /// 主界面：选择设备类型、通讯参数与升级文件，在工作线程中升级
    /// </summary>
    public partial class MainForm : Form
    {
        private readonly MainProgress _mainProgress;

        /// <summary>启动时的串口：设备类型不提供网口时改用它</summary>
        private readonly string _serialPortName;

        private string _commPortName;

        /// <summary>
        /// Default baud rate until the communication dialog returns another one.
        /// </summary>
        private int _baudRate = 115200;

        private string _ipAddr = Appconfig.RemoteIP;

        private E_ProgressType _progressType;

        public MainForm()
        {
            this.InitializeComponent();

            string[] portNames = SerialPort.GetPortNames();
            // The first port the system reports, or an empty string when there is none.
            this._serialPortName = portNames.Length > 0 ? portNames[0] : "";
            this._commPortName = this._serialPortName;

            this._mainProgress = new MainProgress(this.ShowLog, this.SetPgValueMax, this.ReportPgValue);

            this.devTypeLab.Text = UpdateNotify.DeviceTypeTxt;
            this.commParaTitleLab.Text = UpdateNotify.CommParaTxt;
            this.fileLab.Text = UpdateNotify.FileTxt;
            this.btnStart.Text = UpdateNotify.StartTxt;
            this.btnStop.Text = UpdateNotify.StopTxt;

            // The combo box lists every E_ProgressType value and starts on the configured tool
            // mode; ProgressType casts the selection back.
            this.devTypeCbx.DataSource = Enum.GetValues(typeof(E_ProgressType));
            this.devTypeCbx.SelectedItem = Appconfig.ToolMode;
            this.ShowCommPara();
        }

        private E_ProgressType ProgressType
        {
            get { return (E_ProgressType)this.devTypeCbx.SelectedItem; }
        }

        private void ShowCommPara()
        {
            // Shows "Eth" followed by the IP address for a network link, and otherwise the port
            // and baud rate, e.g. "COM3  115200".
            this.commParaLab.Text = this._commPortName == "Eth"
                ? "Eth  " + this._ipAddr
                : this._commPortName + "  " + this._baudRate;
        }

        private void devTypeCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 通讯参数对话框只对PLC与LD提供网口（ConfigParaFrom.GetComList）
            if (this._commPortName == "Eth" && this.ProgressType != E_ProgressType.PLC && this.ProgressType != E_ProgressType.LD)
            {
                this._commPortName = this._serialPortName;
                this.ShowCommPara();
            }
        }

        private void btnCommPara_Click(object sender, EventArgs e)
        {
            using (ConfigParaFrom dlg = new ConfigParaFrom(this.ProgressType, this._commPortName, this._baudRate, this._ipAddr))
            {
                // The fields change only on OK; Cancel keeps the previous settings.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this._commPortName = dlg.CommPortName;
                    this._baudRate = dlg.BaudRate;
                    this._ipAddr = dlg.IpAddr;
                    this.ShowCommPara();
                }
            }
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    this.fileTxt.Text = dlg.FileName;
                }
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // The type is saved at start, so Stop acts on the type of the running update.
            this._progressType = this.ProgressType;
            this.logTxt.Clear();
            this.pgBar.Value = 0;
            this.SetRunning(true);

            // The file name and type are read on the UI thread before the worker starts. The
            // lambda reads the connection fields directly, and SetRunning keeps them fixed.
            string file = this.fileTxt.Text;
            E_ProgressType type = this._progressType;
            Thread updateThread = new Thread(() =>
            {
                E_CommMode commMode;
                if (this._commPortName == "Eth")
                {
                    this._mainProgress.InitProtocol(this._ipAddr, type);
                    commMode = E_CommMode.Eth;
                }
                else
                {
                    this._mainProgress.InitProtocol(this._commPortName, this._baudRate, type);
                    commMode = E_CommMode.Coms;
                }

                bool success = this._mainProgress.DeviceAutoUpdate(file, commMode, type);
                // StopUpdate is called after every attempt, whether it succeeded or not.
                this._mainProgress.StopUpdate(type);

                this.ShowLog(success ? UpdateNotify.UpdateSuccess : UpdateNotify.UpdateFail);
                this.BeginInvoke(new Action(() => this.SetRunning(false)));
            });
            // A background thread does not keep the process alive if the window closes during an
            // update.
            updateThread.IsBackground = true;
            updateThread.Start();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Uses the type saved at Start; the combo box is disabled while an update runs anyway.
            this._mainProgress.StopUpdate(this._progressType);
        }

        private void SetRunning(bool running)
        {
            this.btnStart.Enabled = !running;
            this.btnStop.Enabled = running;
            this.devTypeCbx.Enabled = !running;
            this.btnCommPara.Enabled = !running;
            this.btnFile.Enabled = !running;
        }

        private void ShowLog(string msg)
        {
            this.BeginInvoke(new Action(() => this.logTxt.AppendText(msg + Environment.NewLine)));
        }

        private void SetPgValueMax(int max)
        {
            this.BeginInvoke(new Action(() =>
            {
                // Value is reset before the new maximum is set, so each phase starts from an empty
                // bar.
                this.pgBar.Value = 0;
                this.pgBar.Maximum = max;
            }));
        }

        private void ReportPgValue(int value)
        {
            // The bar is capped at Maximum: with Maximum 5000, Value 4500 and a report of 1024, it
            // shows 5000 and not 5524.
            this.BeginInvoke(new Action(() => this.pgBar.Value = Math.Min(this.pgBar.Maximum, this.pgBar.Value + value)));
        }
    }
}
