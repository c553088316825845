namespace COBox.COBox配置程序.UI层
{
    partial class DeviceCfgForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceCfgForm));
            this.numericUpDownNodeId = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonEnsure = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxDeviceName = new System.Windows.Forms.TextBox();
            this.numericUpDownRxPDOMapStartOffset = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownTxPDOMapStartOffset = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownExInfoStartOffset = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.flowLayoutPanelMain = new System.Windows.Forms.FlowLayoutPanel();
            this.panelBase = new System.Windows.Forms.Panel();
            this.panelAdvanced_Master = new System.Windows.Forms.Panel();
            this.labelTpdoInfo = new System.Windows.Forms.Label();
            this.labelRpdoInfo = new System.Windows.Forms.Label();
            this.panelAdvancedEx = new System.Windows.Forms.Panel();
            this.labelExInfo = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNodeId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRxPDOMapStartOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTxPDOMapStartOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExInfoStartOffset)).BeginInit();
            this.flowLayoutPanelMain.SuspendLayout();
            this.panelBase.SuspendLayout();
            this.panelAdvanced_Master.SuspendLayout();
            this.panelAdvancedEx.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // numericUpDownNodeId
            // 
            resources.ApplyResources(this.numericUpDownNodeId, "numericUpDownNodeId");
            this.numericUpDownNodeId.BackColor = System.Drawing.Color.White;
            this.numericUpDownNodeId.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownNodeId.Name = "numericUpDownNodeId";
            this.numericUpDownNodeId.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonEnsure
            // 
            resources.ApplyResources(this.buttonEnsure, "buttonEnsure");
            this.buttonEnsure.Name = "buttonEnsure";
            this.buttonEnsure.UseVisualStyleBackColor = true;
            this.buttonEnsure.Click += new System.EventHandler(this.buttonEnsure_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxDeviceName
            // 
            resources.ApplyResources(this.textBoxDeviceName, "textBoxDeviceName");
            this.textBoxDeviceName.BackColor = System.Drawing.Color.White;
            this.textBoxDeviceName.Name = "textBoxDeviceName";
            // 
            // numericUpDownRxPDOMapStartOffset
            // 
            resources.ApplyResources(this.numericUpDownRxPDOMapStartOffset, "numericUpDownRxPDOMapStartOffset");
            this.numericUpDownRxPDOMapStartOffset.BackColor = System.Drawing.Color.White;
            this.numericUpDownRxPDOMapStartOffset.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDownRxPDOMapStartOffset.Name = "numericUpDownRxPDOMapStartOffset";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // numericUpDownTxPDOMapStartOffset
            // 
            resources.ApplyResources(this.numericUpDownTxPDOMapStartOffset, "numericUpDownTxPDOMapStartOffset");
            this.numericUpDownTxPDOMapStartOffset.BackColor = System.Drawing.Color.White;
            this.numericUpDownTxPDOMapStartOffset.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDownTxPDOMapStartOffset.Name = "numericUpDownTxPDOMapStartOffset";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // numericUpDownExInfoStartOffset
            // 
            resources.ApplyResources(this.numericUpDownExInfoStartOffset, "numericUpDownExInfoStartOffset");
            this.numericUpDownExInfoStartOffset.BackColor = System.Drawing.Color.White;
            this.numericUpDownExInfoStartOffset.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDownExInfoStartOffset.Name = "numericUpDownExInfoStartOffset";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // flowLayoutPanelMain
            // 
            resources.ApplyResources(this.flowLayoutPanelMain, "flowLayoutPanelMain");
            this.flowLayoutPanelMain.BackColor = System.Drawing.Color.White;
            this.flowLayoutPanelMain.Controls.Add(this.panelBase);
            this.flowLayoutPanelMain.Controls.Add(this.panelAdvanced_Master);
            this.flowLayoutPanelMain.Controls.Add(this.panelAdvancedEx);
            this.flowLayoutPanelMain.Controls.Add(this.panelButtons);
            this.flowLayoutPanelMain.Name = "flowLayoutPanelMain";
            // 
            // panelBase
            // 
            resources.ApplyResources(this.panelBase, "panelBase");
            this.panelBase.BackColor = System.Drawing.Color.Transparent;
            this.panelBase.Controls.Add(this.label1);
            this.panelBase.Controls.Add(this.label2);
            this.panelBase.Controls.Add(this.textBoxDeviceName);
            this.panelBase.Controls.Add(this.numericUpDownNodeId);
            this.panelBase.Name = "panelBase";
            // 
            // panelAdvanced_Master
            // 
            resources.ApplyResources(this.panelAdvanced_Master, "panelAdvanced_Master");
            this.panelAdvanced_Master.BackColor = System.Drawing.Color.Transparent;
            this.panelAdvanced_Master.Controls.Add(this.labelTpdoInfo);
            this.panelAdvanced_Master.Controls.Add(this.labelRpdoInfo);
            this.panelAdvanced_Master.Controls.Add(this.label3);
            this.panelAdvanced_Master.Controls.Add(this.numericUpDownRxPDOMapStartOffset);
            this.panelAdvanced_Master.Controls.Add(this.label4);
            this.panelAdvanced_Master.Controls.Add(this.numericUpDownTxPDOMapStartOffset);
            this.panelAdvanced_Master.Name = "panelAdvanced_Master";
            // 
            // labelTpdoInfo
            // 
            resources.ApplyResources(this.labelTpdoInfo, "labelTpdoInfo");
            this.labelTpdoInfo.Name = "labelTpdoInfo";
            // 
            // labelRpdoInfo
            // 
            resources.ApplyResources(this.labelRpdoInfo, "labelRpdoInfo");
            this.labelRpdoInfo.Name = "labelRpdoInfo";
            // 
            // panelAdvancedEx
            // 
            resources.ApplyResources(this.panelAdvancedEx, "panelAdvancedEx");
            this.panelAdvancedEx.BackColor = System.Drawing.Color.Transparent;
            this.panelAdvancedEx.Controls.Add(this.labelExInfo);
            this.panelAdvancedEx.Controls.Add(this.numericUpDownExInfoStartOffset);
            this.panelAdvancedEx.Controls.Add(this.label5);
            this.panelAdvancedEx.Name = "panelAdvancedEx";
            // 
            // labelExInfo
            // 
            resources.ApplyResources(this.labelExInfo, "labelExInfo");
            this.labelExInfo.Name = "labelExInfo";
            // 
            // panelButtons
            // 
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.BackColor = System.Drawing.Color.Transparent;
            this.panelButtons.Controls.Add(this.buttonEnsure);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Name = "panelButtons";
            // 
            // DeviceCfgForm
            // 
            this.AcceptButton = this.buttonEnsure;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.flowLayoutPanelMain);
            this.Name = "DeviceCfgForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeviceCfgForm_FormClosing);
            this.Load += new System.EventHandler(this.DeviceCfgForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNodeId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRxPDOMapStartOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTxPDOMapStartOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownExInfoStartOffset)).EndInit();
            this.flowLayoutPanelMain.ResumeLayout(false);
            this.panelBase.ResumeLayout(false);
            this.panelBase.PerformLayout();
            this.panelAdvanced_Master.ResumeLayout(false);
            this.panelAdvanced_Master.PerformLayout();
            this.panelAdvancedEx.ResumeLayout(false);
            this.panelAdvancedEx.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.NumericUpDown numericUpDownNodeId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonEnsure;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxDeviceName;
        private System.Windows.Forms.NumericUpDown numericUpDownRxPDOMapStartOffset;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownExInfoStartOffset;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownTxPDOMapStartOffset;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMain;
        private System.Windows.Forms.Panel panelBase;
        private System.Windows.Forms.Panel panelAdvanced_Master;
        private System.Windows.Forms.Panel panelAdvancedEx;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Label labelTpdoInfo;
        private System.Windows.Forms.Label labelRpdoInfo;
        private System.Windows.Forms.Label labelExInfo;
    }
}
