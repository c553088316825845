/*
 * Runs the configuration window. On load it creates a new shared COBoxCfg instance and initializes
 * it, then docks the two child forms and fills the public delegates that drive the status label
 * and progress bar. Every toolbar and menu handler reaches its data through
 * COBoxCfg.COBoxMainInstance: its child forms, and the ScanBus, ConfigCObox and RefreshUIShow
 * helpers under COProfessions. The handlers therefore depend on Load having run first. Closing
 * asks for confirmation, closes both docked child forms and shows the program's main form again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;

using WeifenLuo.WinFormsUI.Docking;
using System.Net.Sockets;

using XNetClient;
using I_Mdls;
using MultiLanguage;
using COBox.By_System;

namespace COBox.COBox配置程序.UI层
{
    public partial class COBoxConfigForm : Form
    {
        /// <summary>
        /// Defaults to LinkMode, which leaves all commands enabled; only EditMode changes anything
        /// in Load.
        /// </summary>
        private WorkMode mode = WorkMode.LinkMode;
        /// <summary>
        /// Both flags become true only when the user confirms closing in
        /// COBoxConfigForm_FormClosing.
        /// </summary>
        public bool SureClose = false;
        public bool SubWinCloseFlag = false;
        /// <summary>
        /// Keeps the LinkMode default.
        /// </summary>
        public COBoxConfigForm()
        {
            InitializeComponent();        
        }
        public COBoxConfigForm(WorkMode _mode)
        {
            InitializeComponent();
            this.mode = _mode;
        }
        /// <summary>
        /// Order matters here: the shared instance must exist and be initialized before MdiInit
        /// stores child forms on it, and DelegateInit fills the delegates last. Each load replaces
        /// any earlier shared instance.
        /// </summary>
        private void COBoxConfigForm_Load(object sender, EventArgs e)
        {
            COBoxCfg.COBoxMainInstance = new COBoxCfg();

            COBoxCfg.COBoxMainInstance.COInit();
            MdiInit();
            DelegateInit();

            switch (this.mode)
            {
                // Edit mode turns off the commands that talk to the bus: scan, start/stop,
                // upload/download and SDO access. Adding or deleting devices and the file menu
                // stay usable.
                case WorkMode.EditMode: 
                    toolStripButton_Scan.Enabled = false;
                    toolStripButtonStop.Enabled = false;
                    toolStripButtonStart.Enabled = false;

                    toolStripButtonUploadCfg.Enabled = false;
                    toolStripButtonDownloadCfg.Enabled = false;
                    读写SdoSToolStripMenuItem.Enabled = false;
                    break;
                case WorkMode.LinkMode: break;
            }
        }

		#region 委托类型声明
		/// <summary>
		/// Signatures for the callbacks that report scan progress, download progress and messages
		/// back to this form.
		/// </summary>
		public delegate void Delegate_Scan(byte _startStation,byte _endStation); 
		public delegate void Delegate_ProcessAdd(bool _finish);
        public delegate void Delegate_ProcessSet(byte _process);
        public delegate void Delegate_ShowMessage(string _str);
		#endregion

		/// <summary>
		/// These stay null until DelegateInit runs in Load. Invoking one before that throws a
		/// NullReferenceException.
		/// </summary>
		public Delegate_Scan delegate_Scan = null;
        public Delegate_ProcessAdd delegate_ProcessScanAdd = null;
        public Delegate_ProcessSet delegate_ProcessDownloadSet = null;
        public Delegate_ShowMessage delegate_ShowMessage = null;

        #region MDI子窗口初始化
        /// <summary>
        /// Registers this form on the shared instance and makes it the MDI parent of both child
        /// forms. The link-target list fills the dock panel, and the device list docks left, taking
        /// the 0.2 DockLeftPortion set in the designer.
        /// </summary>
        private void MdiInit()
        {
            COBoxCfg.COBoxMainInstance.COBoxConfigFormInstance = this;

            //创建并显示通讯连接目标列表窗口
            COBoxCfg.COBoxMainInstance.ObjLinkFormInstance = new ObjLinkForm();
            COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.MdiParent = this;
            COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Show(this.dockPanelMain);
            COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.DockTo(this.dockPanelMain, DockStyle.Fill);

            //创建设备列表窗口
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance = new DeviceListForm();
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.MdiParent = this;
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.Show(this.dockPanelMain);
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.DockTo(this.dockPanelMain, DockStyle.Left);
        }
        #endregion

        #region 委托及事件函数初始化

        private void DelegateInit()
        {          

            // Sizes the progress bar to the station count plus two before starting the scan. For
            // example, stations 1 to 10 give 10 - 1 + 1 + 1 = 11. The byte operands are promoted
            // to int for this arithmetic.
            this.delegate_Scan += delegate(byte _startStation, byte _endStation)//开始扫描
            {
                this.toolStripStatusLabelCOMain.Text = Language.GetString("正在扫描", "");
                this.toolStripProgressBarCOMain.Maximum = _endStation - _startStation + 1 + 1;
                this.toolStripProgressBarCOMain.Value = 0;
                COBoxCfg.COBoxMainInstance.COProfessions.ScanBus.ScanDevices(_startStation, _endStation);
            };

            // Each call with false advances the bar by one step. A call with true resets the bar
            // and the status text to the ready state.
            this.delegate_ProcessScanAdd += delegate(bool _finish)
            {
                if (_finish == true)
                {
                    this.toolStripProgressBarCOMain.Value = 0;
                    this.toolStripStatusLabelCOMain.Text = "就绪";
                }
                else
                {
                    this.toolStripProgressBarCOMain.Value += 1;
                }
            };

            // 0xFF means the download is finished. Any other byte is used as the bar value
            // directly, against the Maximum of 100 set when the download starts, so 50 shows the
            // bar half full.
            this.delegate_ProcessDownloadSet += delegate(byte _process)
            {
                if (_process == 0xFF)
                {
                    this.toolStripProgressBarCOMain.Value = 0;
                    this.toolStripStatusLabelCOMain.Text = "就绪";
                }
                else
                {
                    this.toolStripProgressBarCOMain.Value = _process;
                    this.toolStripStatusLabelCOMain.Text = "正在下载";
                }
            };

            // Shows any text passed in as a plain message box.
            this.delegate_ShowMessage += delegate(string _str)
            {
                MessageBox.Show(_str);
            };
        }
        #endregion


        #region 命令菜单事件处理函数

        /// <summary>
        /// Opens a new scan window on every click.
        /// </summary>
        private void toolStripButton_Scan_Click(object sender, EventArgs e)//扫描
        {
            ScanForm s = new ScanForm(); s.Show();
        }

        /// <summary>
        /// The bar is prepared before DownloadConfig runs, so progress values sent through
        /// delegate_ProcessDownloadSet are read as percentages.
        /// </summary>
        private void toolStripButtonDownloadCfg_Click(object sender, EventArgs e)//下载配置
        {
            this.toolStripProgressBarCOMain.Maximum = 100;
            this.toolStripProgressBarCOMain.Value = 0;
            COBoxCfg.COBoxMainInstance.COProfessions.ConfigCObox.DownloadConfig();
        }

        /// <summary>
        /// The success message appears only if UploadConfig returns without throwing. Any
        /// exception's message is shown instead.
        /// </summary>
        private void toolStripButtonUploadCfg_Click(object sender, EventArgs e)//上传配置
        {
            try
            {
                COBoxCfg.COBoxMainInstance.COProfessions.ConfigCObox.UploadConfig();
            }
            catch(Exception ex)
            {
                MessageBox.Show( ex.Message);
                return;
            }
            MessageBox.Show(Language.GetString("上传成功", "Upload success"));
        }

        /// <summary>
        /// OK lets the close go ahead; any other answer cancels it.
        /// </summary>
        private void COBoxConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult res = MessageBox.Show(Language.GetString("关闭前请注意保存配置信息。\r\n确认要关闭？", "Are you sure you have saved config info? "), "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (res == DialogResult.OK)
            {
                // Both flags are set before the child forms are closed, so they already read true
                // while those forms close.
                this.SureClose = true;
                this.SubWinCloseFlag = true;

                COBoxCfg.COBoxMainInstance.DeviceListFormInstance.Close();
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Close();

                e.Cancel = false;
                // Shows the program's main form again once this window is allowed to close.
                COBox.Instance.MainFormInstance.Show();
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shows the device list form already created in MdiInit; no new form is made.
        /// </summary>
        private void 设备列表ToolStripMenuItem_Click(object sender, EventArgs e)//视图菜单（弹出设备列表）
        {
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.Show();
        }

        /// <summary>
        /// Shows the link-target form already created in MdiInit.
        /// </summary>
        private void PDO连接ToolStripMenuItem_Click(object sender, EventArgs e)//视图菜单弹出（弹出目标对象列表）
        {
            COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Show();
        }
        
        /// <summary>
        /// Keeps a single EDS selection window. A second click only brings the existing one to the
        /// front while the reference is set.
        /// </summary>
        private void toolStripButtonAddDevice_Click(object sender, EventArgs e)//增加设备
        {
            if (COBoxCfg.COBoxMainInstance.SelectEdsFileFormInstance == null)
            {
                COBoxCfg.COBoxMainInstance.SelectEdsFileFormInstance = new SelectEdsFileForm();
                COBoxCfg.COBoxMainInstance.SelectEdsFileFormInstance.Show();
            }
            else
            {
                COBoxCfg.COBoxMainInstance.SelectEdsFileFormInstance.BringToFront();
            }
        }

        private void toolStripButtonStart_Click(object sender, EventArgs e)//启动系统
        {
            try
            {
                COBoxCfg.COBoxMainInstance.COProfessions.ScanBus.StartSystem();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        private void toolStripButtonStop_Click(object sender, EventArgs e)//停止系统
        {
            try
            {
                COBoxCfg.COBoxMainInstance.COProfessions.ScanBus.StopSystem();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        /// <summary>
        /// Needs exactly one selected row. The Device to delete is carried in that row's Tag.
        /// </summary>
        private void toolStripButtonDelDevice_Click_DGV(object sender, EventArgs e)//删除设备
        {

            if (COBoxCfg.COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList.SelectedRows.Count != 1)
            {
                MessageBox.Show(Language.GetString("请先选择一个设备。", "Please select a device frist."));
                return;
            }

            DataGridViewRow row = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList.SelectedRows[0];
            Device device2del = (Device)row.Tag;

            if (device2del == null)
            {
                MessageBox.Show(Language.GetString("请先选择设备。", "Please select device frist."));
                return;
            }              
            else if (device2del.IsMaster) //主站从站有区分
            {
                // The master is never removed. Confirming clears it and re-adds a master with the
                // same default id info used by the delete-all command, then redraws everything.
                DialogResult diaRes = MessageBox.Show(Language.GetString("主站不会被删除，但是其内容会被初始化,是否确认？", "Master can't be delete,but it's info will be initial again.Are you sure？"), "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (diaRes == DialogResult.OK)
                {

#region 请求删除主站设备，则发送删除全部设备指令，同时重新初始化主站信息
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.DelDevice(device2del.NodeID);
                    DeviceIdInfo devIdInfo = new DeviceIdInfo(
                        new UInt32[] { //主站
                            4,               
                            0x85134136,               
                            0x00140401, 
                            0,
                            0});
                    COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.AddDeviceWithCobIdPdoMapInfo(devIdInfo, 1, true);
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshAll();                    
#endregion
                }
                else 
                {
                    return;
                }
            }
            else //从站
            {
                // The PDO link rows tied to this node are collected before the device is removed
                // from the bus, so they can still be found and refreshed afterwards.
                List<DataGridViewRow> relateRows_MR = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.GetRelateRows_MR(device2del.NodeID);
                List<DataGridViewRow> relateRows_MT = COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.GetRelateRows_MT(device2del.NodeID);

                COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.DelDevice(device2del.NodeID);
                COBoxCfg.COBoxMainInstance.DeviceListFormInstance.dataGridViewDeviceList.Rows.Remove(row);


                // DeviceS is cleared before the two link grids are refreshed with the collected
                // rows.
                COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.DeviceS = null;
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(relateRows_MR, COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewRpdoObjsA);
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceMPdoRefresh_Smart(relateRows_MT, COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.dataGridViewTpdoObjsA);

                // The combo boxes are refreshed only when a Bus is already set on the link form.
                if (COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Bus != null)
                {
                    COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_ComboBox_Show(COBoxCfg.COBoxMainInstance.ObjLinkFormInstance.Bus);
                }
                COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshShow_ObjLink_DeviceSChanged();
            }
        }
        /// <summary>
        /// Clears every device, then immediately re-adds the default master as node 1. The bus is
        /// never left without a master after this command.
        /// </summary>
        private void toolStripButtonDelAllDevice_Click(object sender, EventArgs e)//删除全部设备
        {
            #region 删除全部设备，同时重新初始化主站信息

            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.ClearDevices();
            DeviceIdInfo devIdInfo = new DeviceIdInfo(
                        new UInt32[] { //主站 
                            4,
                            0x85134136, //默认主站 ID
                            0x00140401,
                            0,
                            0});
            COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.AddDeviceWithCobIdPdoMapInfo(devIdInfo, 1, true);
            
            COBoxCfg.COBoxMainInstance.COProfessions.RefreshUIShow.RefreshAll();
            #endregion
        }

        /// <summary>
        /// Each click opens a new system information window.
        /// </summary>
        private void toolStripButtonSysInfoCfg_Click(object sender, EventArgs e)//打开系统配置窗口
        {
            SysInfoForm s = new SysInfoForm(); s.Show();
        }
        #endregion

        /// <summary>
        /// Each click opens a new SDO access window.
        /// </summary>
        private void 读写SdoSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SdoAccessForm s = new SdoAccessForm(); s.Show();
        }

        /// <summary>
        /// Looks in the desktop folder for *.cocfg files. Cancelling returns without any message.
        /// Unlike saving, exceptions from LoadConfig are not caught here.
        /// </summary>
        private void 打开OToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlgOpen = new OpenFileDialog();
            fileDlgOpen.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            fileDlgOpen.Filter = "ConfigFile|*.cocfg";
            fileDlgOpen.FilterIndex = 1;
            fileDlgOpen.RestoreDirectory = true;
            if (fileDlgOpen.ShowDialog() == DialogResult.OK)
            {
                COBoxCfg.COBoxMainInstance.COProfessions.ConfigCObox.LoadConfig(fileDlgOpen.FileName);
            }
            else
            {
                return;
            }

            MessageBox.Show(Language.GetString("成功。", "Success."));
        }

        /// <summary>
        /// Cancelling the dialog returns without any message. Any exception from SaveConfig is
        /// shown together with its text, and the success message is skipped.
        /// </summary>
        private void 保存SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName;
                SaveFileDialog fileDlgOpen = new SaveFileDialog();
                fileDlgOpen.Filter = "ConfigFile|*.cocfg";
                if (fileDlgOpen.ShowDialog() == DialogResult.OK)
                {
                    fileName = fileDlgOpen.FileName;
                }
                else
                {
                    return;
                }
                COBoxCfg.COBoxMainInstance.COProfessions.ConfigCObox.SaveConfig(fileName);
            }
            catch (Exception ee)
            {
                MessageBox.Show(Language.GetString("异常。", "Abnormal.")+"\r\n"+ee.Message);
                return;
            }

            MessageBox.Show(Language.GetString("成功。", "Success."));
        }

        /// <summary>
        /// Goes through COBoxConfigForm_FormClosing, so the confirmation prompt still applies.
        /// </summary>
        private void 退出XToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same single-window rule as adding a device: while the reference is set, the existing EDS
        /// repository window is brought forward instead of a new one being created.
        /// </summary>
        private void 添加EDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (COBoxCfg.COBoxMainInstance.EdsRepositoryFormInstance == null)
            {
                COBoxCfg.COBoxMainInstance.EdsRepositoryFormInstance = new EdsRepositoryForm();
                COBoxCfg.COBoxMainInstance.EdsRepositoryFormInstance.Show();
            }
            else
            {
                COBoxCfg.COBoxMainInstance.EdsRepositoryFormInstance.BringToFront();
            }

        }
    }
}
