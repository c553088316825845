/*
 * Plugin that the host program loads as an IConfigModule; it supplies the button image, name, text
 * and position. Its button_Click first links to the device over X-Net. The configuration window
 * then opens in link mode when a COBox answers, or in offline edit mode when the search throws.
 * The host must set MainFormInstance before any click, because the main window is hidden while the
 * configuration window is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using I_Mdls;

using XNetClient;
using COBox.COBox配置程序.UI层;

namespace COBox
{
    /// <summary>COBox配置模块：由主程序创建，按钮打开COBox配置窗口</summary>
    public class COBox : IConfigModule
    {
        /// <summary>
        /// Holds the last constructed module; the click handler reaches the module through it.
        /// </summary>
        public static COBox Instance = null;
        public Image ButtonImg { get { return buttonImg; } }
        public string ButtonName { get { return buttonName; } }
        public string ButtonText { get { return buttonText; } }
        public int LocationIndex { get { return 7; } }
        public double ScalingWinX { get; set; }
        public double ScalingWinY { get; set; }
        public double ScalingInX { get; set; }
        public double ScalingInY { get; set; }
        public Form MainFormInstance { get; set; }

        public Image buttonImg;
        public string buttonName;
        public string buttonText;

        public COBoxConfigForm COBoxConfigFormInstance = null;
        public XNetClient.XNet XNet_Comm = null;

        public COBox(string _dllPath)
        {
            Instance = this;
            this.buttonImg = new Bitmap(32, 32);    // 按钮图标（空白占位）
            this.buttonName = "buttonCOBox";
            this.buttonText = "COBox";
        }

        public void button_Click(object sender, EventArgs e)
        {
            try
            {
                // Ends the link from a previous click. On the first click XNet_Comm is still null,
                // and the resulting exception is ignored like any other.
                XNet_Comm.CloseXNet();
            }
            catch
            { }
            // 通过X-Net查找COBox，找不到时进入离线编辑模式
            WorkMode mode = WorkMode.LinkMode;
            try
            {
                XNet_Comm = new XNetClient.XNet();
                // Any exception from creating the client or finding the device selects edit mode,
                // and its message is appended to the notice.
                XNet_Comm.FindDevice("auto", XNetDevice.COBox);
            }
            catch (Exception ex)
            {
                mode = WorkMode.EditMode;
                MessageBox.Show(MultiLanguage.Language.GetString("未找到COBox，进入离线编辑模式。\r\n", "COBox not found, editing offline.\r\n") + ex.Message);
            }
            COBox.Instance.COBoxConfigFormInstance = new COBoxConfigForm(mode);
            COBox.Instance.MainFormInstance.Hide();
            COBox.Instance.COBoxConfigFormInstance.Show();
        }
    }
}
