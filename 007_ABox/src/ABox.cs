/*
 * Provides the ABox entry for a host that loads IConfigModule plugins: the button image, name and
 * text, plus the click handler that opens ABox configuration. The constructor stores the object in
 * the static Instance field, which button_Click uses to reach the forms. A click is refused when
 * more than one XNetConfigTool process is running and the ABoxUsing setting is on. Otherwise the
 * click builds a new Frp object, closes any previous XNet connection and replaces it, then hides
 * the host's main form and shows a new ABoxLinkForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using I_Mdls;
using System.Diagnostics;

using XNetClient;
using XNetABox.Instance.UI.ABox;

namespace ABox
{
    public class ABox : IConfigModule
    {
        public const bool DEBUG = false;
        /// <summary>
        /// Set by the constructor, so the most recently constructed ABox is the one that
        /// button_Click and the other classes reach through Instance.
        /// </summary>
        public static ABox Instance = null;
        public Image ButtonImg { get { return buttonImg; } }
        public string ButtonName { get { return buttonName; } }
        public string ButtonText { get { return buttonText; } }
        public int LocationIndex { get { return 6; } }
        public double ScalingWinX { get; set; }
        public double ScalingWinY { get; set; }
        public double ScalingInX { get; set; }
        public double ScalingInY { get; set; } 
        public Form MainFormInstance { get; set; }

        public Image buttonImg;
        public string buttonName;
        public string buttonText;
        public E_ProtocolType ProtocolType = E_ProtocolType.modbusABoxClient;

        public ABoxLinkForm ABoxLinkFormInstance = null;
        public ABoxConfigForm ABoxConfigFormInstance = null;

        public VirtualSerialPort vp = new VirtualSerialPort();  // 虚拟主机侧串口
        public ABoxUpdate aBoxUpdate = null;
        public ABoxFileDownLoadLog afd = null;

        public Frp FrpServer = null;
        public XNetClient.XNet XNet_Comm = null;
        public ABox(string _dllPath)
        {
            Instance = this;
            // _dllPath must end with a path separator, because the file name is appended directly:
            // "C:\\mods\\" gives "C:\\mods\\image\\ABox.ico". Image.FromFile throws if the file is
            // missing.
            this.buttonImg = System.Drawing.Image.FromFile(_dllPath + "image\\ABox.ico");
            this.buttonName = "buttonABox";
            // Only the exact names "zh-CN" and "en" match. A culture such as "en-US" takes the
            // default branch and leaves buttonText null.
            switch (System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                case "zh-CN":
                    this.buttonText = "ABox";
                    break;
                case "en":
                    this.buttonText = "ABox";
                    break;
                default:
                    break;
            }
        }
        public void button_Click(object sender, EventArgs e)
        {
            // 检测其余程序ABox是否开启
            if (OtherXNetConfigToolIsRunning() && ABoxSettings.Default.ABoxUsing == true)
            {
                MessageBox.Show(MultiLanguage.Language.GetString("检测到ABox配置已经在运行，当前版本不支持同时配置多个ABox。", "Other ABox configuring is running.Configuring multiple ABox is not supported."));
                return; 
            }

            FrpServer = new Frp();
            try
            {
                // On the first click XNet_Comm is still null, so this call throws and the empty
                // catch swallows the exception. On later clicks it closes the previous connection
                // before the object is replaced.
                XNet_Comm.CloseXNet();
            }
            catch
            { }
            XNet_Comm = new XNetClient.XNet();
            ABox.Instance.ABoxLinkFormInstance = new ABoxLinkForm();
            // The host must assign MainFormInstance before the first click, or this line throws.
            ABox.Instance.MainFormInstance.Hide();
            ABox.Instance.ABoxLinkFormInstance.Show();
        }
        private bool OtherXNetConfigToolIsRunning()
        {
            int num = 0;
            var pros = Process.GetProcessesByName("XNetConfigTool");
            foreach (Process p in pros)
            {
                // 专用于ABox的XNetConfigTool.exe 故检测XNetConfigTool进程数量
                if (p.ProcessName == "XNetConfigTool")
                {
                    num++;
                }
            }
            // The check needs more than one match. If this tool itself runs as XNetConfigTool.exe,
            // its own process is one of those counted.
            if (num > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

}
