namespace COBox.COBox配置程序.UI层
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using MultiLanguage;

    /// <summary>
    /// 扫描窗口：输入要扫描的站号范围，开始扫描总线
    /// </summary>
    public class ScanForm : Form
    {
        private Label labelStart;
        private Label labelEnd;
        public NumericUpDown numericUpDownStart;
        public NumericUpDown numericUpDownEnd;
        private Button buttonEnsure;
        private Button buttonCancel;

        public ScanForm()
        {
            this.InitializeComponent();
        }

        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            // Equal values are allowed and scan a single node. Only start greater than end is
            // refused, and the form stays open.
            if (numericUpDownStart.Value > numericUpDownEnd.Value)
            {
                MessageBox.Show(Language.GetString("起始站号不能大于结束站号。", "The start node id must not be greater than the end node id."));
                return;
            }
            // Both controls are limited to 1..127, so the byte casts never truncate.
            COBoxCfg.COBoxMainInstance.COBoxConfigFormInstance.delegate_Scan((byte)numericUpDownStart.Value, (byte)numericUpDownEnd.Value);
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelStart = new Label();
            this.labelEnd = new Label();
            this.numericUpDownStart = new NumericUpDown();
            this.numericUpDownEnd = new NumericUpDown();
            this.buttonEnsure = new Button();
            this.buttonCancel = new Button();
            this.labelStart.Text = Language.GetString("起始站号", "Start node id");
            this.labelStart.SetBounds(20, 22, 110, 20);
            this.numericUpDownStart.SetBounds(140, 20, 80, 20);
            this.numericUpDownStart.Minimum = 1;
            this.numericUpDownStart.Maximum = 127;
            this.numericUpDownStart.Value = 1;
            this.labelEnd.Text = Language.GetString("结束站号", "End node id");
            this.labelEnd.SetBounds(20, 52, 110, 20);
            this.numericUpDownEnd.SetBounds(140, 50, 80, 20);
            this.numericUpDownEnd.Minimum = 1;
            this.numericUpDownEnd.Maximum = 127;
            this.numericUpDownEnd.Value = 64;
            this.buttonEnsure.Text = Language.GetString("扫描", "Scan");
            this.buttonEnsure.SetBounds(40, 90, 80, 26);
            this.buttonEnsure.Click += new EventHandler(this.buttonEnsure_Click);
            this.buttonCancel.Text = Language.GetString("取消", "Cancel");
            this.buttonCancel.SetBounds(140, 90, 80, 26);
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.Text = Language.GetString("扫描", "Scan");
            this.ClientSize = new Size(260, 135);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.AcceptButton = this.buttonEnsure;
            this.CancelButton = this.buttonCancel;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Controls.AddRange(new Control[] { this.labelStart, this.numericUpDownStart, this.labelEnd, this.numericUpDownEnd, this.buttonEnsure, this.buttonCancel });
        }
    }
}
