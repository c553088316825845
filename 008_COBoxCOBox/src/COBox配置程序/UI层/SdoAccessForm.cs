namespace COBox.COBox配置程序.UI层
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using global::COBox.COBox配置程序.数据层;
    using global::COBox.COBox配置程序.业务层;
    using MultiLanguage;

    /// <summary>
    /// SDO读写窗口：通过COBox读写网络中一个设备的一个对象
    /// </summary>
    public class SdoAccessForm : Form
    {
        private Label labelNodeId;
        private Label labelIndex;
        private Label labelSubIndex;
        private Label labelDataType;
        private Label labelValue;
        public Label labelResult;
        public NumericUpDown numericUpDownNodeId;
        public TextBox textBoxIndex;
        public NumericUpDown numericUpDownSubIndex;
        public ComboBox comboBoxDataType;
        public TextBox textBoxValue;
        private Button buttonRead;
        private Button buttonWrite;

        public SdoAccessForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 读一个SDO，值以十六进制显示
        /// </summary>
        private void buttonRead_Click(object sender, EventArgs e)
        {
            try
            {
                // The data type code is the list position plus one. The item order must stay
                // aligned with the EDS data type codes, as the default selection
                // DATATYPE_UNSIGNED32 - 1 also assumes.
                UInt16 dataType = (UInt16)(comboBoxDataType.SelectedIndex + 1);
                // The receive buffer is sized from the data type alone, not from what the device
                // answers.
                uint len = (uint)EDS.GetByteLengthByDataType(dataType);
                FileContent_Ack ack = COBoxCfg.COBoxMainInstance.COProfessions.Comm_CO.ReadSdo((byte)numericUpDownNodeId.Value, GetIndex(), (byte)numericUpDownSubIndex.Value,
                    dataType, len, IsMaster(), GetDeviceTypeCode(), new byte[len]);
                // Only the first content entry is shown, in lower-case hex without padding, for
                // example 26 shows as 0x1a.
                textBoxValue.Text = "0x" + EDS.GetValueFromArray(dataType, ack.Content[0].Value).ToString("x");
                labelResult.Text = Language.GetString("读取成功", "Read success");
            }
            catch (Exception ex)
            {
                labelResult.Text = Language.GetString("读取失败：", "Read failed: ") + ex.Message;
            }
        }

        /// <summary>
        /// 写一个SDO，值可为十进制或0x开头的十六进制
        /// </summary>
        private void buttonWrite_Click(object sender, EventArgs e)
        {
            try
            {
                UInt16 dataType = (UInt16)(comboBoxDataType.SelectedIndex + 1);
                byte[] value = EDS.GetArrayValue(dataType, EDS.AnyToDecimal(textBoxValue.Text));
                COBoxCfg.COBoxMainInstance.COProfessions.Comm_CO.SendSdo((byte)numericUpDownNodeId.Value, GetIndex(), (byte)numericUpDownSubIndex.Value,
                    dataType, (uint)value.Length, IsMaster(), GetDeviceTypeCode(), value);
                labelResult.Text = Language.GetString("写入成功", "Write success");
            }
            catch (Exception ex)
            {
                labelResult.Text = Language.GetString("写入失败：", "Write failed: ") + ex.Message;
            }
        }

        /// <summary>
        /// The index is always read as hex, with any "0x" removed. "1018" and "0x1018" both give
        /// 0x1018 (4120). Text that is not hex, or is above FFFF, throws, and the caller's catch
        /// shows the message in labelResult.
        /// </summary>
        private UInt16 GetIndex()
        {
            return Convert.ToUInt16(textBoxIndex.Text.Replace("0x", ""), 16);
        }

        private bool IsMaster()
        {
            return (byte)numericUpDownNodeId.Value == COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.MasterNodeId;
        }

        /// <summary>
        /// 设备类型码：项目中有此站号的设备时取其EDS中的值
        /// </summary>
        private uint GetDeviceTypeCode()
        {
            Device dev;
            if (COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices.TryGetValue((byte)numericUpDownNodeId.Value, out dev))
            {
                return dev.Eds.GetDeviceTypeCode();
            }
            return 0;
        }

        private void InitializeComponent()
        {
            this.labelNodeId = new Label();
            this.labelIndex = new Label();
            this.labelSubIndex = new Label();
            this.labelDataType = new Label();
            this.labelValue = new Label();
            this.labelResult = new Label();
            this.numericUpDownNodeId = new NumericUpDown();
            this.textBoxIndex = new TextBox();
            this.numericUpDownSubIndex = new NumericUpDown();
            this.comboBoxDataType = new ComboBox();
            this.textBoxValue = new TextBox();
            this.buttonRead = new Button();
            this.buttonWrite = new Button();
            this.labelNodeId.Text = Language.GetString("站号", "Node id");
            this.labelNodeId.SetBounds(20, 22, 110, 20);
            this.numericUpDownNodeId.SetBounds(140, 20, 160, 20);
            this.numericUpDownNodeId.Maximum = 127;
            this.numericUpDownNodeId.Value = 1;
            this.labelIndex.Text = Language.GetString("索引(十六进制)", "Index (hex)");
            this.labelIndex.SetBounds(20, 52, 110, 20);
            this.textBoxIndex.SetBounds(140, 50, 160, 20);
            this.textBoxIndex.Text = "1018";
            this.labelSubIndex.Text = Language.GetString("子索引", "Sub-index");
            this.labelSubIndex.SetBounds(20, 82, 110, 20);
            this.numericUpDownSubIndex.SetBounds(140, 80, 160, 20);
            this.numericUpDownSubIndex.Maximum = 255;
            this.labelDataType.Text = Language.GetString("数据类型", "Data type");
            this.labelDataType.SetBounds(20, 112, 110, 20);
            this.comboBoxDataType.SetBounds(140, 110, 160, 20);
            this.comboBoxDataType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDataType.Items.AddRange(new object[] { "BOOLEAN", "INTEGER8", "INTEGER16", "INTEGER32", "UNSIGNED8", "UNSIGNED16", "UNSIGNED32" });
            this.comboBoxDataType.SelectedIndex = EDS.DATATYPE_UNSIGNED32 - 1;
            this.labelValue.Text = Language.GetString("值", "Value");
            this.labelValue.SetBounds(20, 142, 110, 20);
            this.textBoxValue.SetBounds(140, 140, 160, 20);
            this.buttonRead.Text = Language.GetString("读", "Read");
            this.buttonRead.SetBounds(60, 175, 80, 26);
            this.buttonRead.Click += new EventHandler(this.buttonRead_Click);
            this.buttonWrite.Text = Language.GetString("写", "Write");
            this.buttonWrite.SetBounds(180, 175, 80, 26);
            this.buttonWrite.Click += new EventHandler(this.buttonWrite_Click);
            this.labelResult.SetBounds(20, 212, 290, 40);
            this.Text = Language.GetString("读写SDO", "SDO access");
            this.ClientSize = new Size(330, 260);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Controls.AddRange(new Control[] { this.labelNodeId, this.numericUpDownNodeId, this.labelIndex, this.textBoxIndex, this.labelSubIndex, this.numericUpDownSubIndex,
                this.labelDataType, this.comboBoxDataType, this.labelValue, this.textBoxValue, this.buttonRead, this.buttonWrite, this.labelResult });
        }
    }
}
