/*
 * Shows a dialog that adds a command mapping a device data range onto an ABox object, or replaces
 * an existing command. One constructor takes a device for a new command. The other rebuilds the
 * device details from dataMonitor.IdCmdPairMap for an existing command id and records the id and
 * row. The CBusInfoFile built from the device protocol drives every list and limit: the formats,
 * the objects for each format, the radix of the start offset, whether a decimal part is allowed,
 * and the maximum count. On OK the fields are validated first. Only after that is the old command
 * deleted, and the new one is added at the remembered row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MultiLanguage;
using I_Mdls;
using System.Text;
using System.Runtime.InteropServices;

namespace ABox
{
    public partial class ABoxAddCommandForm : Form
    {
        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);
        const int CSIDL_COMMON_DOCUMENTS = 0x002e; // All Users/Documents

        /// <summary>
        /// Non-null only in edit mode. buttonEnsure_Click then deletes this command before adding
        /// the edited version.
        /// </summary>
        public string OldCmdId = null;
        /// <summary>
        /// Stays -1 for a new command. It is passed unchanged to AddCmdPair as the target row.
        /// </summary>
        int OldRowIndex = -1;

        CDataMonitor dataMonitor = null;
        DeviceNodeTag DeviceInfo = null;
        /// <summary>
        /// Built from the device's showProtocol. It supplies the formats, the objects for each
        /// format, offset radix, decimal places and the maximum count per command.
        /// </summary>
        CBusInfoFile Bf = null;

        public ABoxAddCommandForm()
        {
            InitializeComponent();
        }
        public ABoxAddCommandForm(CDataMonitor _dataMonitor, DeviceNodeTag _deviceInfo)
        {
            InitializeComponent();
            this.dataMonitor = _dataMonitor;
            this.DeviceInfo = _deviceInfo;
            Bf = new CBusInfoFile(this.DeviceInfo.showProtocol);
        }
        public ABoxAddCommandForm(CDataMonitor _dataMonitor, string _cmdID, int _oldRowIndex)
        {
            InitializeComponent();
            this.dataMonitor = _dataMonitor;
            DeviceInfo = new DeviceNodeTag();
            this.DeviceInfo.deviceName = _dataMonitor.IdCmdPairMap[_cmdID].DeviceName;
            this.DeviceInfo.deviceAddr = _dataMonitor.IdCmdPairMap[_cmdID].DeviceAddr;
            this.DeviceInfo.showProtocol = _dataMonitor.IdCmdPairMap[_cmdID].ShowProtocol;
            this.DeviceInfo.interfaceName = _dataMonitor.IdCmdPairMap[_cmdID].Interface;
            // 设备数据区信息
            this.DeviceInfo.linkFlag = _dataMonitor.IdCmdPairMap[_cmdID].LinkFlag.Substring(2);
            this.DeviceInfo.LinkFlagEnable = _dataMonitor.IdCmdPairMap[_cmdID].DevLinkFlagEnable;
            this.DeviceInfo.LinkFlagFormat = _dataMonitor.IdCmdPairMap[_cmdID].DevLinkFlagDataFormat;
            this.DeviceInfo.linklFlagObject = _dataMonitor.IdCmdPairMap[_cmdID].DevLinkFlagObjName;
            this.DeviceInfo.LinkFlagNo = _dataMonitor.IdCmdPairMap[_cmdID].DevLinkFlagOffset;
            this.DeviceInfo.CardInfoEnable = _dataMonitor.IdCmdPairMap[_cmdID].DevCardInfoEnable;
            this.DeviceInfo.CardInfoFormat = _dataMonitor.IdCmdPairMap[_cmdID].DevCardInfoDataFormat;
            this.DeviceInfo.CardInfoObject = _dataMonitor.IdCmdPairMap[_cmdID].DevCardInfoObjName;
            this.DeviceInfo.CardInfoNo = _dataMonitor.IdCmdPairMap[_cmdID].DevCardInfoOffset;

            Bf = new CBusInfoFile(this.DeviceInfo.showProtocol);
            this.OldCmdId = _cmdID;
            this.OldRowIndex = _oldRowIndex;
        }
        private void AddCommandForm_Load(object sender, EventArgs e)
        {
            List<string> formats = Bf.GetFormats();
            foreach (string s in formats)
            {
                this.comboBoxDataFormat.Items.Add(s);
            }
            // Selecting index 0 changes the combo's text, which runs
            // comboBoxDataFormat_TextChanged and fills the other lists for the first format. This
            // throws if GetFormats returns an empty list.
            this.comboBoxDataFormat.SelectedIndex = 0;
        }
        /// <summary>
        /// The order of assignments matters. Setting the format rebuilds the object lists, and
        /// setting the data object runs comboBoxDataObj_TextChanged, which resets the start offset
        /// to "0". The offset is therefore written only after both.
        /// </summary>
        public void InputCmd(CommandPair _cmd)
        {
            this.textBoxCmdName.Text = _cmd.CmdName;
            this.comboBoxDataFormat.Text = _cmd.DataFormat;
            this.comboBoxDataObj.Text = _cmd.DataObj;
            // "12.3" splits into A "12" and B "3". A value without a dot goes wholly into A, and B
            // keeps whatever the change handlers left there.
            if (_cmd.StartOffset.Split('.').Length == 2)
            {
                this.textBoxStartOffsetA.Text = _cmd.StartOffset.Split('.')[0];
                this.comboBoxStartOffsetB.Text = _cmd.StartOffset.Split('.')[1];
            }
            else
            {
                this.textBoxStartOffsetA.Text = _cmd.StartOffset;
            }
            // decimal.Parse throws on non-numeric text. NumericUpDown throws if the value lies
            // outside its Minimum and Maximum.
            this.numericUpDownDataNum.Value = decimal.Parse(_cmd.ObjNum);
            this.comboBoxABoxObj.Text = _cmd.ABoxObj;
            this.numericUpDownABoxStartOffset.Value = decimal.Parse(_cmd.ABoxStartOffset);
            // An HdaTime of "0" means history is off, and the time box gets its default of 5.
            // Checking the box in the else branch runs checkBoxHda_CheckedChanged, which
            // overwrites the count set just above with 1.
            if (_cmd.HdaTime == "0")
            {
                this.checkBoxHda.Checked = false;
                this.numericUpDownHdaTime.Value = 5;
            }
            else
            {
                this.checkBoxHda.Checked = true;
                this.numericUpDownHdaTime.Value = decimal.Parse(_cmd.HdaTime);
            }
        }
        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            try
            {
                // The ABox range must end within 100000. Start 99990 with 10 values gives 100000
                // and is accepted; with 20 values it gives 100010 and is rejected.
                if (numericUpDownABoxStartOffset.Value + numericUpDownDataNum.Value > 100000)
                {
                    throw new Exception(Language.GetString("ABox 访问范围越界。", "ABox:Out of value."));
                }
                CBusInfoFile bf = new CBusInfoFile(this.DeviceInfo.showProtocol);
                string dataOffset = "";
                // The decimal combo is enabled only when the object's increment is 0.1. In that
                // case the shown offset is joined as "A.B" before it is converted.
                if (comboBoxStartOffsetB.Enabled)
                {
                    dataOffset = dataMonitor.ShowOffsetToDataOffset(this.textBoxStartOffsetA.Text + "." + comboBoxStartOffsetB.Text,
                                                                    this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text, bf);
                }
                else
                {
                    dataOffset = dataMonitor.ShowOffsetToDataOffset(this.textBoxStartOffsetA.Text,
                                                                    this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text, bf);
                }
                // Any exception from the conversion or from CheckViewCmd is shown in the catch,
                // and the dialog stays open with nothing changed.
                bf.CheckViewCmd(this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text, dataOffset, this.numericUpDownDataNum.Value.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            // The deletion happens only after validation has passed, so a rejected edit leaves the
            // original command in place.
            if (OldCmdId != null)
            {
                dataMonitor.DeleteCmd(this.OldCmdId, this.OldRowIndex);
            }
            if (comboBoxStartOffsetB.Enabled)
            {
                // The history time is sent as "0" when the box is unchecked, which matches the
                // test InputCmd uses to read it back.
                dataMonitor.AddCmdPair(this.DeviceInfo, this.textBoxCmdName.Text, this.comboBoxDataFormat.Text, this.comboBoxDataObj.Text, this.textBoxStartOffsetA.Text + "." + comboBoxStartOffsetB.Text,
                    this.numericUpDownDataNum.Value.ToString(), this.comboBoxABoxObj.Text, this.numericUpDownABoxStartOffset.Value.ToString(),
                    this.checkBoxHda.Checked ? this.numericUpDownHdaTime.Value.ToString() : "0", this.OldRowIndex);
            }
            else
            {
                dataMonitor.AddCmdPair(this.DeviceInfo, this.textBoxCmdName.Text, this.comboBoxDataFormat.Text, this.comboBoxDataObj.Text, this.textBoxStartOffsetA.Text,
                    this.numericUpDownDataNum.Value.ToString(), this.comboBoxABoxObj.Text, this.numericUpDownABoxStartOffset.Value.ToString(),
                    this.checkBoxHda.Checked ? this.numericUpDownHdaTime.Value.ToString() : "0", this.OldRowIndex);
            }
            this.Close();
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Changing the format rebuilds both object lists. Bit maps onto ABox object M; Byte, Word
        /// and DWord map onto D. Any other format offers D and M and adds no data objects, so the
        /// SelectedIndex assignment below throws and the empty catch skips it.
        /// </summary>
        private void comboBoxDataFormat_TextChanged(object sender, EventArgs e)
        {
            this.comboBoxDataObj.Items.Clear();
            this.comboBoxABoxObj.Items.Clear();
            try
            {
                switch (this.comboBoxDataFormat.Text)
                {
                    case "Bit":
                        {
                            this.comboBoxABoxObj.Items.Add("M");
                            this.comboBoxABoxObj.Text = "M";
                            this.comboBoxDataObj.Items.AddRange(Bf.GetBits().ToArray());
                            break;
                        }
                    case "Byte":
                        {
                            this.comboBoxABoxObj.Items.Add("D");
                            this.comboBoxABoxObj.Text = "D";
                            this.comboBoxDataObj.Items.AddRange(Bf.GetBytes().ToArray());
                            break;
                        }
                    case "Word":
                        {
                            this.comboBoxABoxObj.Items.Add("D");
                            this.comboBoxABoxObj.Text = "D";
                            this.comboBoxDataObj.Items.AddRange(Bf.GetWords().ToArray());
                            break;
                        }
                    case "DWord":
                        {
                            this.comboBoxABoxObj.Items.Add("D");
                            this.comboBoxABoxObj.Text = "D";
                            this.comboBoxDataObj.Items.AddRange(Bf.GetDWords().ToArray());
                            break;
                        }
                    default:
                        {
                            this.comboBoxABoxObj.Items.Add("D");
                            this.comboBoxABoxObj.Items.Add("M");
                            this.comboBoxABoxObj.Text = "D";
                            break;
                        }
                }
                // If this changes the data object's text, comboBoxDataObj_TextChanged runs and
                // resets start offset A to "0".
                this.comboBoxDataObj.SelectedIndex = 0;
            }
            catch { }
            uint maxDec = Bf.GetObjectMaxDecimalNum(this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text);
            this.comboBoxStartOffsetB.Items.Clear();
            // Offers the decimal digits 0 through maxDec inclusive; a maxDec of 7 gives the items
            // "0" to "7".
            for (uint i = 0; i <= maxDec; i++)
            {
                this.comboBoxStartOffsetB.Items.Add(i.ToString());
            }

            // This is an exact float comparison, so it matches only when GetObjectIncrement
            // returns exactly (float)0.1.
            if (Bf.GetObjectIncrement(this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text) == (float)0.1)
            {
                this.comboBoxStartOffsetB.Enabled = true;
                this.comboBoxStartOffsetB.Text = "0";
            }
            else
            {
                this.comboBoxStartOffsetB.Enabled = false;
                this.comboBoxStartOffsetB.Text = "";
            }
            // Lowering Maximum below the current value makes NumericUpDown lower the value to the
            // new Maximum.
            this.numericUpDownDataNum.Maximum = Bf.GetMaxNumInOneCmd(this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text);
        }
        private void checkBoxHda_CheckedChanged(object sender, EventArgs e)
        {
            // With history on, a command covers a single value, so the count is forced to 1 and
            // locked.
            if (this.checkBoxHda.Checked == true)
            {
                this.numericUpDownHdaTime.Enabled = true;
                this.numericUpDownDataNum.Value = 1;
                this.numericUpDownDataNum.Enabled = false;
            }
            else
            {
                this.numericUpDownHdaTime.Enabled = false;
                this.numericUpDownDataNum.Enabled = true;
            }
        }
        /// <summary>
        /// This mirrors the format handler but also resets offset A to "0". It leaves B's text
        /// alone when B is enabled, keeping the previous digit.
        /// </summary>
        private void comboBoxDataObj_TextChanged(object sender, EventArgs e)
        {
            uint maxDec = Bf.GetObjectMaxDecimalNum(this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text);
            comboBoxStartOffsetB.Items.Clear();
            for (uint i = 0; i <= maxDec; i++)
            {
                comboBoxStartOffsetB.Items.Add(i.ToString());

            }

            if (Bf.GetObjectIncrement(this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text) == (float)0.1)
            {
                comboBoxStartOffsetB.Enabled = true;
            }
            else
            {
                comboBoxStartOffsetB.Enabled = false;
                comboBoxStartOffsetB.Text = "";
            }

            this.numericUpDownDataNum.Maximum = Bf.GetMaxNumInOneCmd(this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text);
            // Writing "0" runs CheckStartOffsetA, and "0" passes the check for every radix.
            this.textBoxStartOffsetA.Text = "0";
        }
        private void textBoxStartOffsetA_TextChanged(object sender, EventArgs e)
        {
            CheckStartOffsetA();
        }
        /// <summary>
        /// The radix comes from GetObjectShowPower as a string. Unknown values are checked as
        /// decimal. Invalid input is reset to "0", and that reset runs the check again and passes.
        /// </summary>
        private void CheckStartOffsetA()
        {
            switch (Bf.GetObjectShowPower(this.comboBoxDataObj.Text, this.comboBoxDataFormat.Text))
            {
                case "2":
                    {
                        if (!CBusInfoFile.IsBinary(this.textBoxStartOffsetA.Text))
                        {
                            this.textBoxStartOffsetA.Text = "0";
                            MessageBox.Show(Language.GetString("非法输入，请注意进制、格式等问题", "Binary mismatch "));
                        }
                        break;
                    }
                case "8":
                    {
                        if (!CBusInfoFile.IsOctal(this.textBoxStartOffsetA.Text))
                        {
                            this.textBoxStartOffsetA.Text = "0";
                            MessageBox.Show(Language.GetString("非法输入，请注意进制、格式等问题", "Binary mismatch "));
                        }
                        break;
                    }
                case "10":
                    {
                        if (!CBusInfoFile.IsDecimal(this.textBoxStartOffsetA.Text))
                        {
                            this.textBoxStartOffsetA.Text = "0";
                            MessageBox.Show(Language.GetString("非法输入，请注意进制、格式等问题", "Binary mismatch "));
                        }
                        break;
                    }
                case "16":
                    {
                        if (!CBusInfoFile.IsHexadecimal(this.textBoxStartOffsetA.Text))
                        {
                            this.textBoxStartOffsetA.Text = "0";
                            MessageBox.Show(Language.GetString("非法输入，请注意进制、格式等问题", "Binary mismatch "));
                        }
                        break;
                    }
                default:
                    {
                        if (!CBusInfoFile.IsDecimal(this.textBoxStartOffsetA.Text))
                        {
                            this.textBoxStartOffsetA.Text = "0";
                            MessageBox.Show(Language.GetString("非法输入，请注意进制、格式等问题", "Binary mismatch "));
                        }
                        break;
                    }
            }
        }
    }
}
