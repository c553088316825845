namespace MelteTor.WinForms
{
    partial class ConfigParaFrom
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigParaFrom));
            this.commParaGbx = new System.Windows.Forms.GroupBox();
            this.commParaTlp = new System.Windows.Forms.TableLayoutPanel();
            this.baudRateCbx = new System.Windows.Forms.ComboBox();
            this.commPortCbx = new System.Windows.Forms.ComboBox();
            this.commParaLab = new System.Windows.Forms.Label();
            this.commPortLab = new System.Windows.Forms.Label();
            this.ipAddrTxt = new IPTextBox();
            this.btnScan = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errInfoLab = new System.Windows.Forms.Label();
            this.commParaGbx.SuspendLayout();
            this.commParaTlp.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // commParaGbx
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.commParaGbx, 3);
            this.commParaGbx.Controls.Add(this.commParaTlp);
            resources.ApplyResources(this.commParaGbx, "commParaGbx");
            this.commParaGbx.Name = "commParaGbx";
            this.commParaGbx.TabStop = false;
            // 
            // commParaTlp
            // 
            resources.ApplyResources(this.commParaTlp, "commParaTlp");
            this.commParaTlp.Controls.Add(this.baudRateCbx, 4, 0);
            this.commParaTlp.Controls.Add(this.commPortCbx, 1, 0);
            this.commParaTlp.Controls.Add(this.commParaLab, 2, 0);
            this.commParaTlp.Controls.Add(this.commPortLab, 0, 0);
            this.commParaTlp.Controls.Add(this.ipAddrTxt, 3, 0);
            this.commParaTlp.Controls.Add(this.btnScan, 5, 0);
            this.commParaTlp.Name = "commParaTlp";
            // 
            // baudRateCbx
            // 
            resources.ApplyResources(this.baudRateCbx, "baudRateCbx");
            this.baudRateCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudRateCbx.FormattingEnabled = true;
            this.baudRateCbx.Name = "baudRateCbx";
            this.baudRateCbx.SelectedIndexChanged += new System.EventHandler(this.baudRateCbx_SelectedIndexChanged);
            // 
            // commPortCbx
            // 
            resources.ApplyResources(this.commPortCbx, "commPortCbx");
            this.commPortCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.commPortCbx.FormattingEnabled = true;
            this.commPortCbx.Name = "commPortCbx";
            this.commPortCbx.SelectedIndexChanged += new System.EventHandler(this.commPortCbx_SelectedIndexChanged);
            // 
            // commParaLab
            // 
            resources.ApplyResources(this.commParaLab, "commParaLab");
            this.commParaLab.Name = "commParaLab";
            // 
            // commPortLab
            // 
            resources.ApplyResources(this.commPortLab, "commPortLab");
            this.commPortLab.Name = "commPortLab";
            // 
            // ipAddrTxt
            // 
            resources.ApplyResources(this.ipAddrTxt, "ipAddrTxt");
            this.ipAddrTxt.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ipAddrTxt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipAddrTxt.Name = "ipAddrTxt";
            // 
            // btnScan
            // 
            resources.ApplyResources(this.btnScan, "btnScan");
            this.btnScan.Name = "btnScan";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.commParaGbx, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.errInfoLab, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // errInfoLab
            // 
            resources.ApplyResources(this.errInfoLab, "errInfoLab");
            this.errInfoLab.ForeColor = System.Drawing.Color.Red;
            this.errInfoLab.Name = "errInfoLab";
            // 
            // ConfigParaFrom
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigParaFrom";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigParaFrom_FormClosing);
            this.commParaGbx.ResumeLayout(false);
            this.commParaTlp.ResumeLayout(false);
            this.commParaTlp.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox commParaGbx;
        private System.Windows.Forms.TableLayoutPanel commParaTlp;
        private System.Windows.Forms.Label commPortLab;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox commPortCbx;
        private System.Windows.Forms.Label commParaLab;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ComboBox baudRateCbx;
        private IPTextBox ipAddrTxt;
        private System.Windows.Forms.Label errInfoLab;
        private System.Windows.Forms.Button btnScan;
    }
}
