namespace COBox.COBox配置程序.UI层
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using global::COBox.COBox配置程序.数据层;
    using MultiLanguage;

    /// <summary>
    /// 系统配置窗口：节点保护、心跳和同步时间，随配置一起下载
    /// </summary>
    public class SysInfoForm : Form
    {
        private Label labelNodeGuardTime;
        private Label labelLifeTimeFactor;
        private Label labelHeartbeatTime;
        private Label labelSyncTime;
        private Label labelNote;
        public NumericUpDown numericUpDownNodeGuardTime;
        public NumericUpDown numericUpDownLifeTimeFactor;
        public NumericUpDown numericUpDownHeartbeatTime;
        public NumericUpDown numericUpDownSyncTime;
        private Button buttonEnsure;
        private Button buttonCancel;

        public SysInfoForm()
        {
            // InitializeComponent must run first. The Maximum limits must be set before Value is
            // assigned, or values above the default 100 throw ArgumentOutOfRangeException.
            this.InitializeComponent();
            SysInformation sysInfo = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SysInfo;
            numericUpDownNodeGuardTime.Value = sysInfo.NodeGuardTime;
            numericUpDownLifeTimeFactor.Value = sysInfo.LifeTimeFactor;
            numericUpDownHeartbeatTime.Value = sysInfo.HeartbeatTime;
            numericUpDownSyncTime.Value = sysInfo.SyncTime;
        }

        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            // Node guarding and heartbeat may not both be nonzero. Both at 0 is accepted.
            if (numericUpDownNodeGuardTime.Value != 0 && numericUpDownHeartbeatTime.Value != 0)
            {
                MessageBox.Show(Language.GetString("节点保护和心跳只能使用其中一种，另一种的时间请设为0。", "Use either node guarding or heartbeat: set the other time to 0."));
                return;
            }
            SysInformation sysInfo = COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.SysInfo;
            // Each Maximum equals the target type's max and there are no decimal places, so these
            // casts never truncate. Values are written straight into the bus settings, while
            // Cancel leaves them untouched.
            sysInfo.NodeGuardTime = (ushort)numericUpDownNodeGuardTime.Value;
            sysInfo.LifeTimeFactor = (byte)numericUpDownLifeTimeFactor.Value;
            sysInfo.HeartbeatTime = (ushort)numericUpDownHeartbeatTime.Value;
            sysInfo.SyncTime = (uint)numericUpDownSyncTime.Value;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelNodeGuardTime = new Label();
            this.labelLifeTimeFactor = new Label();
            this.labelHeartbeatTime = new Label();
            this.labelSyncTime = new Label();
            this.labelNote = new Label();
            this.numericUpDownNodeGuardTime = new NumericUpDown();
            this.numericUpDownLifeTimeFactor = new NumericUpDown();
            this.numericUpDownHeartbeatTime = new NumericUpDown();
            this.numericUpDownSyncTime = new NumericUpDown();
            this.buttonEnsure = new Button();
            this.buttonCancel = new Button();
            this.labelNodeGuardTime.Text = Language.GetString("节点保护时间(ms)", "Guard time (ms)");
            this.labelNodeGuardTime.SetBounds(20, 22, 150, 20);
            this.numericUpDownNodeGuardTime.SetBounds(180, 20, 100, 20);
            this.numericUpDownNodeGuardTime.Maximum = ushort.MaxValue;
            this.labelLifeTimeFactor.Text = Language.GetString("寿命因子", "Life time factor");
            this.labelLifeTimeFactor.SetBounds(20, 52, 150, 20);
            this.numericUpDownLifeTimeFactor.SetBounds(180, 50, 100, 20);
            this.numericUpDownLifeTimeFactor.Maximum = byte.MaxValue;
            this.labelHeartbeatTime.Text = Language.GetString("心跳时间(ms)", "Heartbeat time (ms)");
            this.labelHeartbeatTime.SetBounds(20, 82, 150, 20);
            this.numericUpDownHeartbeatTime.SetBounds(180, 80, 100, 20);
            this.numericUpDownHeartbeatTime.Maximum = ushort.MaxValue;
            this.labelSyncTime.Text = Language.GetString("同步周期(us)", "Sync period (us)");
            this.labelSyncTime.SetBounds(20, 112, 150, 20);
            this.numericUpDownSyncTime.SetBounds(180, 110, 100, 20);
            this.numericUpDownSyncTime.Maximum = uint.MaxValue;
            this.labelNote.Text = Language.GetString("时间为0表示不使用。", "A time of 0 switches it off.");
            this.labelNote.SetBounds(20, 142, 260, 20);
            this.buttonEnsure.Text = Language.GetString("确定", "OK");
            this.buttonEnsure.SetBounds(60, 172, 80, 26);
            this.buttonEnsure.Click += new EventHandler(this.buttonEnsure_Click);
            this.buttonCancel.Text = Language.GetString("取消", "Cancel");
            this.buttonCancel.SetBounds(170, 172, 80, 26);
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.Text = Language.GetString("系统配置", "System settings");
            this.ClientSize = new Size(310, 215);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.AcceptButton = this.buttonEnsure;
            this.CancelButton = this.buttonCancel;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.AddRange(new Control[] { this.labelNodeGuardTime, this.numericUpDownNodeGuardTime, this.labelLifeTimeFactor, this.numericUpDownLifeTimeFactor,
                this.labelHeartbeatTime, this.numericUpDownHeartbeatTime, this.labelSyncTime, this.numericUpDownSyncTime, this.labelNote, this.buttonEnsure, this.buttonCancel });
        }
    }
}
