namespace ABox
{
    partial class ABoxAddCommandForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ABoxAddCommandForm));
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxDataObj = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxDataFormat = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownDataNum = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxABoxObj = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.numericUpDownABoxStartOffset = new System.Windows.Forms.NumericUpDown();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonEnsure = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxStartOffsetA = new System.Windows.Forms.TextBox();
            this.comboBoxStartOffsetB = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.numericUpDownHdaTime = new System.Windows.Forms.NumericUpDown();
            this.checkBoxHda = new System.Windows.Forms.CheckBox();
            this.textBoxCmdName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownABoxStartOffset)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHdaTime)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxDataObj
            // 
            this.comboBoxDataObj.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDataObj, "comboBoxDataObj");
            this.comboBoxDataObj.Name = "comboBoxDataObj";
            this.comboBoxDataObj.TextChanged += new System.EventHandler(this.comboBoxDataObj_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboBoxDataFormat
            // 
            this.comboBoxDataFormat.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("comboBoxDataFormat.AutoCompleteCustomSource"),
            resources.GetString("comboBoxDataFormat.AutoCompleteCustomSource1"),
            resources.GetString("comboBoxDataFormat.AutoCompleteCustomSource2")});
            this.comboBoxDataFormat.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxDataFormat, "comboBoxDataFormat");
            this.comboBoxDataFormat.Name = "comboBoxDataFormat";
            this.comboBoxDataFormat.TextChanged += new System.EventHandler(this.comboBoxDataFormat_TextChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // numericUpDownDataNum
            // 
            resources.ApplyResources(this.numericUpDownDataNum, "numericUpDownDataNum");
            this.numericUpDownDataNum.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownDataNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDataNum.Name = "numericUpDownDataNum";
            this.numericUpDownDataNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // comboBoxABoxObj
            // 
            this.comboBoxABoxObj.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("comboBoxABoxObj.AutoCompleteCustomSource"),
            resources.GetString("comboBoxABoxObj.AutoCompleteCustomSource1")});
            this.comboBoxABoxObj.FormattingEnabled = true;
            this.comboBoxABoxObj.Items.AddRange(new object[] {
            resources.GetString("comboBoxABoxObj.Items"),
            resources.GetString("comboBoxABoxObj.Items1")});
            resources.ApplyResources(this.comboBoxABoxObj, "comboBoxABoxObj");
            this.comboBoxABoxObj.Name = "comboBoxABoxObj";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // numericUpDownABoxStartOffset
            // 
            resources.ApplyResources(this.numericUpDownABoxStartOffset, "numericUpDownABoxStartOffset");
            this.numericUpDownABoxStartOffset.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericUpDownABoxStartOffset.Name = "numericUpDownABoxStartOffset";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxStartOffsetA);
            this.groupBox1.Controls.Add(this.comboBoxStartOffsetB);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboBoxDataObj);
            this.groupBox1.Controls.Add(this.numericUpDownDataNum);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // textBoxStartOffsetA
            // 
            resources.ApplyResources(this.textBoxStartOffsetA, "textBoxStartOffsetA");
            this.textBoxStartOffsetA.Name = "textBoxStartOffsetA";
            this.textBoxStartOffsetA.TextChanged += new System.EventHandler(this.textBoxStartOffsetA_TextChanged);
            // 
            // comboBoxStartOffsetB
            // 
            resources.ApplyResources(this.comboBoxStartOffsetB, "comboBoxStartOffsetB");
            this.comboBoxStartOffsetB.FormattingEnabled = true;
            this.comboBoxStartOffsetB.Name = "comboBoxStartOffsetB";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.comboBoxABoxObj);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.numericUpDownABoxStartOffset);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // numericUpDownHdaTime
            // 
            this.numericUpDownHdaTime.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            resources.ApplyResources(this.numericUpDownHdaTime, "numericUpDownHdaTime");
            this.numericUpDownHdaTime.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownHdaTime.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownHdaTime.Name = "numericUpDownHdaTime";
            this.numericUpDownHdaTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // checkBoxHda
            // 
            resources.ApplyResources(this.checkBoxHda, "checkBoxHda");
            this.checkBoxHda.Name = "checkBoxHda";
            this.checkBoxHda.UseVisualStyleBackColor = true;
            this.checkBoxHda.CheckedChanged += new System.EventHandler(this.checkBoxHda_CheckedChanged);
            // 
            // textBoxCmdName
            // 
            resources.ApplyResources(this.textBoxCmdName, "textBoxCmdName");
            this.textBoxCmdName.Name = "textBoxCmdName";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.textBoxCmdName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.checkBoxHda);
            this.panel5.Controls.Add(this.numericUpDownHdaTime);
            this.panel5.Controls.Add(this.label13);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.groupBox1);
            this.panel8.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label3);
            this.panel4.Controls.Add(this.comboBoxDataFormat);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // ABoxAddCommandForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.buttonEnsure);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ABoxAddCommandForm";
            this.Load += new System.EventHandler(this.AddCommandForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownABoxStartOffset)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHdaTime)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxDataObj;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxDataFormat;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownDataNum;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxABoxObj;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numericUpDownABoxStartOffset;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonEnsure;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numericUpDownHdaTime;
        private System.Windows.Forms.CheckBox checkBoxHda;
        private System.Windows.Forms.TextBox textBoxCmdName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxStartOffsetA;
        private System.Windows.Forms.ComboBox comboBoxStartOffsetB;
        private System.Windows.Forms.Label label9;
    }
}
