/*
 * Dialog that connects to an ABox and then opens the configuration window. It links either over
 * Ethernet by device ID or remotely by device ID plus an eight-character password. After a
 * successful link, the ID is saved to ABoxSettings, and for a remote link the password too. Those
 * saved values are restored whenever that mode is chosen again. LinkSuccess decides what closing
 * the dialog does: if no link was made, the main form is shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MultiLanguage;
using XNetABox.Instance.UI.ABox;

namespace ABox
{
    /// <summary>
    /// 连接ABox：以太网（设备ID）或远程（设备ID+8位密码），连接成功后打开配置窗口
    /// </summary>
    public class ABoxLinkForm : Form
    {
        private const byte EthernetCommPort = 9;   //以太网通信口
        private const byte RemoteCommPort = 240;   //远程通信口

        /// <summary>
        /// 是否已连接并打开配置窗口
        /// </summary>
        public bool LinkSuccess { get; set; }

        private RadioButton radioButtonEth;
        private RadioButton radioButtonRemote;
        private Label labelID;
        private TextBox textBoxID;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonLink;

        public ABoxLinkForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            radioButtonEth = new RadioButton();
            radioButtonRemote = new RadioButton();
            labelID = new Label();
            textBoxID = new TextBox();
            labelPassword = new Label();
            textBoxPassword = new TextBox();
            buttonLink = new Button();
            SuspendLayout();

            radioButtonEth.AutoSize = true;
            radioButtonEth.Location = new Point(24, 20);
            radioButtonEth.Name = "radioButtonEth";
            radioButtonEth.Text = Language.GetString("以太网连接", "Ethernet");
            radioButtonEth.Checked = true;
            radioButtonEth.CheckedChanged += new EventHandler(radioButtonEth_CheckedChanged);

            radioButtonRemote.AutoSize = true;
            radioButtonRemote.Location = new Point(160, 20);
            radioButtonRemote.Name = "radioButtonRemote";
            radioButtonRemote.Text = Language.GetString("远程连接", "Remote");

            labelID.AutoSize = true;
            labelID.Location = new Point(24, 62);
            labelID.Name = "labelID";
            labelID.Text = Language.GetString("设备ID：", "Device ID:");

            textBoxID.Location = new Point(110, 58);
            textBoxID.Name = "textBoxID";
            textBoxID.Size = new Size(180, 21);

            labelPassword.AutoSize = true;
            labelPassword.Location = new Point(24, 98);
            labelPassword.Name = "labelPassword";
            labelPassword.Text = Language.GetString("设备密码：", "Password:");

            textBoxPassword.Location = new Point(110, 94);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.Size = new Size(180, 21);
            textBoxPassword.MaxLength = 8;
            textBoxPassword.PasswordChar = '*';

            buttonLink.Location = new Point(110, 136);
            buttonLink.Name = "buttonLink";
            buttonLink.Size = new Size(100, 28);
            buttonLink.Text = Language.GetString("连接", "Link");
            buttonLink.Click += new EventHandler(buttonLink_Click);

            AcceptButton = buttonLink;
            ClientSize = new Size(320, 184);
            Controls.Add(radioButtonEth);
            Controls.Add(radioButtonRemote);
            Controls.Add(labelID);
            Controls.Add(textBoxID);
            Controls.Add(labelPassword);
            Controls.Add(textBoxPassword);
            Controls.Add(buttonLink);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "ABoxLinkForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = Language.GetString("连接ABox", "Link ABox");
            Load += new EventHandler(ABoxLinkForm_Load);
            FormClosing += new FormClosingEventHandler(ABoxLinkForm_FormClosing);
            ResumeLayout(false);
            PerformLayout();
        }

        private void ABoxLinkForm_Load(object sender, EventArgs e)
        {
            // The handler was attached after Checked was set to true during initialization, so it
            // is called once here to fill the fields for the starting mode.
            radioButtonEth_CheckedChanged(null, null);
        }

        /// <summary>
        /// 切换连接方式，显示上次使用的ID和密码
        /// </summary>
        private void radioButtonEth_CheckedChanged(object sender, EventArgs e)
        {
            // Only the Ethernet button has this handler. It still covers both modes, because
            // checking either button changes this one.
            if (radioButtonEth.Checked)
            {
                textBoxID.Text = ABoxSettings.Default.LinkForm_EthId;
                textBoxPassword.Text = "";
                textBoxPassword.Enabled = false;
            }
            else
            {
                textBoxID.Text = ABoxSettings.Default.LinkForm_RemoteId;
                textBoxPassword.Text = ABoxSettings.Default.LinkForm_RemotePassword;
                textBoxPassword.Enabled = true;
            }
        }

        private void buttonLink_Click(object sender, EventArgs e)
        {
            bool isRemote = radioButtonRemote.Checked;
            // Dashes are removed, so an ID typed in dash-separated groups is sent and saved as one
            // string.
            string id = textBoxID.Text.Trim().Replace("-", "");
            string password = textBoxPassword.Text;
            // Disabling the form blocks repeated clicks while linking. It is re-enabled only on
            // failure, because success hides the form.
            Enabled = false;
            try
            {
                if (isRemote)
                {
                    // MaxLength 8 caps the length, so this rejects only shorter passwords,
                    // including an empty one.
                    if (password.Length != 8)
                    {
                        throw new Exception(Language.GetString("设备密码必须为8个字符", "ABox password should be 8 chars"));
                    }
                    ABox.Instance.XNet_Comm.ButldRemoteLink(id, password);
                    ABox.Instance.XNet_Comm.SetComPort(RemoteCommPort);
                    ABox.Instance.XNet_Comm.FindDevice(RemoteCommPort, id);
                    ABoxSettings.Default.LinkForm_RemoteId = id;
                    ABoxSettings.Default.LinkForm_RemotePassword = password;
                }
                else
                {
                    ABox.Instance.XNet_Comm.SetComPort(EthernetCommPort);
                    ABox.Instance.XNet_Comm.FindDevice(EthernetCommPort, id);
                    ABoxSettings.Default.LinkForm_EthId = id;
                }
                // Settings are saved only after the link calls return without an exception.
                ABoxSettings.Default.Save();
            }
            catch (Exception ex)
            {
                Enabled = true;
                MessageBox.Show(ex.Message);
                return;
            }

            // Set before Hide, so FormClosing does not bring the main form back later.
            LinkSuccess = true;
            ABoxConfigForm configForm = new ABoxConfigForm();
            configForm.IsRomote = isRemote;
            configForm.DeviceID = id;
            // The password is empty for Ethernet links, because the password box is cleared in
            // that mode.
            configForm.DevicePassword = password;
            configForm.labelID.Text = id;
            Hide();
            configForm.Show();
        }

        private void ABoxLinkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!LinkSuccess)
            {
                ABox.Instance.MainFormInstance.Show();
            }
        }
    }
}
