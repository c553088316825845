namespace MelteTor.WinForms
{
    partial class MainForm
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
            this.devTypeLab = new System.Windows.Forms.Label();
            this.devTypeCbx = new System.Windows.Forms.ComboBox();
            this.commParaTitleLab = new System.Windows.Forms.Label();
            this.commParaLab = new System.Windows.Forms.Label();
            this.btnCommPara = new System.Windows.Forms.Button();
            this.fileLab = new System.Windows.Forms.Label();
            this.fileTxt = new System.Windows.Forms.TextBox();
            this.btnFile = new System.Windows.Forms.Button();
            this.pgBar = new System.Windows.Forms.ProgressBar();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.logTxt = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // devTypeLab
            // 
            this.devTypeLab.AutoSize = true;
            this.devTypeLab.Location = new System.Drawing.Point(12, 15);
            this.devTypeLab.Name = "devTypeLab";
            // 
            // devTypeCbx
            // 
            this.devTypeCbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.devTypeCbx.Location = new System.Drawing.Point(120, 12);
            this.devTypeCbx.Name = "devTypeCbx";
            this.devTypeCbx.Size = new System.Drawing.Size(160, 20);
            this.devTypeCbx.TabIndex = 0;
            this.devTypeCbx.SelectedIndexChanged += new System.EventHandler(this.devTypeCbx_SelectedIndexChanged);
            // 
            // commParaTitleLab
            // 
            this.commParaTitleLab.AutoSize = true;
            this.commParaTitleLab.Location = new System.Drawing.Point(12, 45);
            this.commParaTitleLab.Name = "commParaTitleLab";
            // 
            // commParaLab
            // 
            this.commParaLab.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.commParaLab.Location = new System.Drawing.Point(120, 42);
            this.commParaLab.Name = "commParaLab";
            this.commParaLab.Size = new System.Drawing.Size(280, 21);
            this.commParaLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCommPara
            // 
            this.btnCommPara.Location = new System.Drawing.Point(406, 41);
            this.btnCommPara.Name = "btnCommPara";
            this.btnCommPara.Size = new System.Drawing.Size(40, 23);
            this.btnCommPara.TabIndex = 1;
            this.btnCommPara.Text = "...";
            this.btnCommPara.Click += new System.EventHandler(this.btnCommPara_Click);
            // 
            // fileLab
            // 
            this.fileLab.AutoSize = true;
            this.fileLab.Location = new System.Drawing.Point(12, 75);
            this.fileLab.Name = "fileLab";
            // 
            // fileTxt
            // 
            this.fileTxt.Location = new System.Drawing.Point(120, 72);
            this.fileTxt.Name = "fileTxt";
            this.fileTxt.Size = new System.Drawing.Size(280, 21);
            this.fileTxt.TabIndex = 2;
            // 
            // btnFile
            // 
            this.btnFile.Location = new System.Drawing.Point(406, 71);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new System.Drawing.Size(40, 23);
            this.btnFile.TabIndex = 3;
            this.btnFile.Text = "...";
            this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
            // 
            // pgBar
            // 
            this.pgBar.Location = new System.Drawing.Point(12, 106);
            this.pgBar.Name = "pgBar";
            this.pgBar.Size = new System.Drawing.Size(272, 23);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(290, 106);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 4;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(371, 106);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 5;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // logTxt
            // 
            this.logTxt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.logTxt.Location = new System.Drawing.Point(12, 140);
            this.logTxt.Multiline = true;
            this.logTxt.Name = "logTxt";
            this.logTxt.ReadOnly = true;
            this.logTxt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.logTxt.Size = new System.Drawing.Size(434, 240);
            this.logTxt.TabIndex = 6;
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(458, 392);
            this.Controls.Add(this.devTypeLab);
            this.Controls.Add(this.devTypeCbx);
            this.Controls.Add(this.commParaTitleLab);
            this.Controls.Add(this.commParaLab);
            this.Controls.Add(this.btnCommPara);
            this.Controls.Add(this.fileLab);
            this.Controls.Add(this.fileTxt);
            this.Controls.Add(this.btnFile);
            this.Controls.Add(this.pgBar);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.logTxt);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MelteTor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label devTypeLab;
        private System.Windows.Forms.ComboBox devTypeCbx;
        private System.Windows.Forms.Label commParaTitleLab;
        private System.Windows.Forms.Label commParaLab;
        private System.Windows.Forms.Button btnCommPara;
        private System.Windows.Forms.Label fileLab;
        private System.Windows.Forms.TextBox fileTxt;
        private System.Windows.Forms.Button btnFile;
        private System.Windows.Forms.ProgressBar pgBar;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.TextBox logTxt;
    }
}
