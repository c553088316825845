/*
 * Lets the user edit transmission type, inhibit time and event timer for two PDOs on two devices,
 * writing every control change straight into each device's Eds through the change handlers. Load
 * fills the labels and controls from the Eds, and since setting a control's value fires its
 * handler, those initial values are written back before Load ends with KeepCopy on both Eds.
 * Closing with OK keeps the edits; any other close runs RestoreCopy on both. Only one PDO's timer
 * controls stay enabled, chosen by whether pdoA is a TPDO section.
 */
#region
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using COBox.COBox配置程序.数据层;
using MultiLanguage;

#endregion

namespace COBox.COBox配置程序.UI层
{
    public partial class PdoConfigForm : Form
    {
        /// <summary>
        /// Load and every handler read these four fields unchecked, so the form is meant to be
        /// built with the four-argument constructor.
        /// </summary>
        private Device devA;
        private Section pdoA;
        private Device devB;
        private Section pdoB;
        
        public PdoConfigForm()
        {
            InitializeComponent();
        }

        public PdoConfigForm(Device _devA, Section _pdoA, Device _devB, Section _pdoB)
        {
            InitializeComponent();
            devA = _devA;
            pdoA = _pdoA;
            devB = _devB;
            pdoB = _pdoB;
        }

        private void PdoConfigForm_Load(object sender, EventArgs e)
        {
            #region 显示PDO基本信息
            labelDevNameA.Text = devA.UIName;
            labelDevNameB.Text = devB.UIName;
            labelPDONameA.Text = devA.Eds.GetKeyValue(pdoA.Name, "ParameterName");
            labelPDONameB.Text = devB.Eds.GetKeyValue(pdoB.Name, "ParameterName");
            labelPDOIndexA.Text = pdoA.Name;
            labelPDOIndexB.Text = pdoB.Name;
            // Shown as lowercase hex with a "0x" prefix; a COB-ID of 385 displays as 0x181.
            labelCobIdA.Text = "0x" + devA.Eds.GetCobId(pdoA.Name, devA.NodeID).ToString("x");
            labelCobIdB.Text = "0x" + devB.Eds.GetCobId(pdoB.Name, devB.NodeID).ToString("x");
            #endregion

            #region 显示传输方式
            // The stored type goes through EDS.AnyToDecimal, then int.Parse, and is used as an
            // index into the 256 list items, so item i stands for type i; a result of 254 selects
            // item 254. Setting Text fires the TextChanged handler, which writes that index back.
            comboBoxTransmissionTypeA.Text = comboBoxTransmissionTypeA.Items[int.Parse(EDS.AnyToDecimal(devA.Eds.GetPDOTransmissionType(pdoA.Name)))] as string;
            comboBoxTransmissionTypeB.Text = comboBoxTransmissionTypeB.Items[int.Parse(EDS.AnyToDecimal(devB.Eds.GetPDOTransmissionType(pdoB.Name)))] as string;
            #endregion

            #region 显示禁止时间与触发时间
            // If pdoA is not a TPDO, A's timers are disabled and B's are loaded; otherwise the
            // reverse. Any parse or range failure disables that control instead of failing the
            // load.
            bool flagA = IsTPDO(pdoA);
            if (!flagA)
            {
                numericUpDownInhibitTimeA.Enabled = false;
                numericUpDownEventTimerA.Enabled = false;
                try
                {
                    // The stored inhibit time is shown divided by 10 with integer division; a
                    // stored 55 shows as 5, and the ValueChanged handler then writes 50 back.
                    numericUpDownInhibitTimeB.Value = Convert.ToUInt64(EDS.AnyToDecimal(devB.Eds.GetPDOInhibitTime(pdoB.Name))) / 10;
                }
                catch
                {
                    numericUpDownInhibitTimeB.Enabled = false;
                }
                try
                {
                    // No AnyToDecimal here, so text that Convert.ToUInt64 cannot parse, or a value
                    // above the 65535 maximum, reaches the catch.
                    numericUpDownEventTimerB.Value = (decimal)Convert.ToUInt64(devB.Eds.GetPDOEventTime(pdoB.Name));
                }
                catch
                {
                    numericUpDownEventTimerB.Enabled = false;
                }

            }
            else if (flagA == true)
            {
                numericUpDownInhibitTimeB.Enabled = false;
                numericUpDownEventTimerB.Enabled = false;
                try
                {
                    numericUpDownInhibitTimeA.Value = Convert.ToUInt64(EDS.AnyToDecimal(devA.Eds.GetPDOInhibitTime(pdoA.Name))) / 10;
                }
                catch
                {
                    numericUpDownInhibitTimeA.Enabled = false;
                }
                try
                {
                    numericUpDownEventTimerA.Value = (decimal)Convert.ToUInt64(devA.Eds.GetPDOEventTime(pdoA.Name));
                }
                catch
                {
                    numericUpDownEventTimerA.Enabled = false;
                }

            }
            #endregion

            // Taken after the initial control writes above, so RestoreCopy returns to those
            // values.
            devA.Eds.KeepCopy();
            devB.Eds.KeepCopy();

        }

        private bool IsTPDO(Section _pdo)//检查当前PDO是发送还是接收
        {
            return EDS.IsTPDOSection(_pdo.Name);
        }
        
        private void buttonEnsure_Click(object sender, EventArgs e)
        {
            #region 确认禁止时间小于触发时间
            // A's pair is always checked, B's only when enabled; an event time of 0 skips the
            // check. Inhibit 5 with event 5 is rejected.
            if (numericUpDownEventTimerA.Value != 0 && numericUpDownInhibitTimeA.Value >= numericUpDownEventTimerA.Value)
            {
                MessageBox.Show(Language.GetString("触发时间必须大于禁止时间", "The event time must be greater than the inhibition time "));
                return;
            }
            if (numericUpDownEventTimerB.Enabled)
            {
                if (numericUpDownEventTimerB.Value != 0 && numericUpDownInhibitTimeB.Value >= numericUpDownEventTimerB.Value)
                {
                    MessageBox.Show(Language.GetString("触发时间必须大于禁止时间", "The event time must be greater than the inhibition time "));
                    return;
                }
                
            }
            
            #endregion

            #region 确认PDO传输方式
            bool flag = false;
            // The number before the first '-' in the shown text is the type; a text starting
            // "254-" gives 254.
            int transTypeA = Convert.ToInt32(comboBoxTransmissionTypeA.Text.Split(new char[] { '-' })[0]);
            int transTypeB = Convert.ToInt32(comboBoxTransmissionTypeB.Text.Split(new char[] { '-' })[0]);
            if ((transTypeA >= 241 && transTypeA <= 253) || (transTypeB >= 241 && transTypeB <= 253))
            {
                flag = true;
            }
            if (flag)
            {
                if (MessageBox.Show(Language.GetString("信捷的设备暂不支持Reserved类型，确认继续？", "PELTARO device do not support Reserved type，conitnue？"), Language.GetString("确认", "Ensure"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    // Cancelling the prompt leaves the form open with all edits still in the Eds.
                    return;
                }
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            #endregion

        }

        private void PdoConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, the window's close box or any other non-OK close rolls both Eds back to the
            // snapshot from Load.
            if (DialogResult != DialogResult.OK)
            {
                devA.Eds.RestoreCopy();
                devB.Eds.RestoreCopy();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void comboBoxTransmissionTypeA_TextChanged(object sender, EventArgs e)
        {
            // Text not found in the list gives -1, which the byte cast turns into 255 in the
            // default unchecked context.
            byte transType = (byte)comboBoxTransmissionTypeA.Items.IndexOf(comboBoxTransmissionTypeA.Text);
            // Uses the first five characters of the section name plus "sub2]"; "[1800]" becomes
            // "[1800sub2]". Sub-index 3 holds inhibit time and 5 the event timer below.
            string transmissionType = pdoA.Name.Substring(0, 5) + "sub2]";
            devA.Eds.SetKeyValue(transmissionType, "DefaultValue", "" + transType);
        }

        private void comboBoxTransmissionTypeB_TextChanged(object sender, EventArgs e)
        {
            byte transType = (byte)comboBoxTransmissionTypeB.Items.IndexOf(comboBoxTransmissionTypeB.Text);
            string transmissionType = pdoB.Name.Substring(0, 5) + "sub2]";
            devB.Eds.SetKeyValue(transmissionType, "DefaultValue", "" + transType);
        }

        private void numericUpDownInhibitTimeA_ValueChanged(object sender, EventArgs e)
        {
            // Stored value is ten times the displayed one; 5 is written as "50". The 6553 maximum
            // keeps this at most 65530.
            string inhibitTime = (numericUpDownInhibitTimeA.Value * 10).ToString();
            string strinh = pdoA.Name.Substring(0, 5) + "sub3]";
            devA.Eds.SetKeyValue(strinh, "DefaultValue", "" + inhibitTime);
        }

        private void numericUpDownInhibitTimeB_ValueChanged(object sender, EventArgs e)
        {
            string inhibitTime = (numericUpDownInhibitTimeB.Value * 10).ToString();
            string strinh = pdoB.Name.Substring(0, 5) + "sub3]";
            devB.Eds.SetKeyValue(strinh, "DefaultValue", "" + inhibitTime);
        }

        private void numericUpDownEventTimerA_ValueChanged(object sender, EventArgs e)
        {
            string eventTime = numericUpDownEventTimerA.Value.ToString();
            string strEvt = pdoA.Name.Substring(0, 5) + "sub5]";
            devA.Eds.SetKeyValue(strEvt, "DefaultValue", "" + eventTime);
        }

        private void numericUpDownEventTimerB_ValueChanged(object sender, EventArgs e)
        {
            string eventTime = numericUpDownEventTimerB.Value.ToString();
            string strEvt = pdoB.Name.Substring(0, 5) + "sub5]";
            devB.Eds.SetKeyValue(strEvt, "DefaultValue", "" + eventTime);
        }

    }
}
