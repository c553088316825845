namespace COBox.COBox配置程序.UI层
{
    partial class ObjMapForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjMapForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewEnabledObjs = new System.Windows.Forms.DataGridView();
            this.dataGridViewDeviceObjs = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonAddMapPdo = new System.Windows.Forms.Button();
            this.buttonDelMapPdo = new System.Windows.Forms.Button();
            this.buttonEnsure = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonDelMapPdo_All = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.labelTotalSize = new System.Windows.Forms.Label();
            this.labelReadonly = new System.Windows.Forms.Label();
            this.buttonUpMove = new System.Windows.Forms.Button();
            this.buttonDownMove = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledPDOIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledPDOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledPDOType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEnabledObjDataFormate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEnabledObjs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDeviceObjs)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewEnabledObjs
            // 
            resources.ApplyResources(this.dataGridViewEnabledObjs, "dataGridViewEnabledObjs");
            this.dataGridViewEnabledObjs.AllowUserToAddRows = false;
            this.dataGridViewEnabledObjs.AllowUserToResizeRows = false;
            this.dataGridViewEnabledObjs.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewEnabledObjs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewEnabledObjs.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewEnabledObjs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewEnabledObjs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnEnabledPDOIndex,
            this.ColumnEnabledPDOName,
            this.ColumnEnabledPDOType,
            this.ColumnEnabledObjDataFormate});
            this.dataGridViewEnabledObjs.Name = "dataGridViewEnabledObjs";
            this.dataGridViewEnabledObjs.RowHeadersVisible = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewEnabledObjs.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewEnabledObjs.RowTemplate.Height = 23;
            this.dataGridViewEnabledObjs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewEnabledObjs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewEnabledObjs_CellMouseClick);
            this.dataGridViewEnabledObjs.SelectionChanged += new System.EventHandler(this.dataGridViewEnabledObjs_SelectionChanged);
            // 
            // dataGridViewDeviceObjs
            // 
            resources.ApplyResources(this.dataGridViewDeviceObjs, "dataGridViewDeviceObjs");
            this.dataGridViewDeviceObjs.AllowUserToAddRows = false;
            this.dataGridViewDeviceObjs.AllowUserToResizeRows = false;
            this.dataGridViewDeviceObjs.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewDeviceObjs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewDeviceObjs.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewDeviceObjs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDeviceObjs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.Column5});
            this.dataGridViewDeviceObjs.Name = "dataGridViewDeviceObjs";
            this.dataGridViewDeviceObjs.ReadOnly = true;
            this.dataGridViewDeviceObjs.RowHeadersVisible = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewDeviceObjs.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewDeviceObjs.RowTemplate.Height = 23;
            this.dataGridViewDeviceObjs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewDeviceObjs.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewDeviceObjs_CellMouseClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // buttonAddMapPdo
            // 
            resources.ApplyResources(this.buttonAddMapPdo, "buttonAddMapPdo");
            this.buttonAddMapPdo.Name = "buttonAddMapPdo";
            this.buttonAddMapPdo.UseVisualStyleBackColor = true;
            this.buttonAddMapPdo.Click += new System.EventHandler(this.buttonAddMapPdo_Click);
            // 
            // buttonDelMapPdo
            // 
            resources.ApplyResources(this.buttonDelMapPdo, "buttonDelMapPdo");
            this.buttonDelMapPdo.Name = "buttonDelMapPdo";
            this.buttonDelMapPdo.UseVisualStyleBackColor = true;
            this.buttonDelMapPdo.Click += new System.EventHandler(this.buttonDelMapPdo_Click);
            // 
            // buttonEnsure
            // 
            resources.ApplyResources(this.buttonEnsure, "buttonEnsure");
            this.buttonEnsure.Name = "buttonEnsure";
            this.buttonEnsure.UseVisualStyleBackColor = true;
            this.buttonEnsure.Click += new System.EventHandler(this.buttonEnsure_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // buttonDelMapPdo_All
            // 
            resources.ApplyResources(this.buttonDelMapPdo_All, "buttonDelMapPdo_All");
            this.buttonDelMapPdo_All.Name = "buttonDelMapPdo_All";
            this.buttonDelMapPdo_All.UseVisualStyleBackColor = true;
            this.buttonDelMapPdo_All.Click += new System.EventHandler(this.buttonDelMapPdo_All_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // labelTotalSize
            // 
            resources.ApplyResources(this.labelTotalSize, "labelTotalSize");
            this.labelTotalSize.Name = "labelTotalSize";
            // 
            // labelReadonly
            // 
            resources.ApplyResources(this.labelReadonly, "labelReadonly");
            this.labelReadonly.ForeColor = System.Drawing.Color.Firebrick;
            this.labelReadonly.Name = "labelReadonly";
            // 
            // buttonUpMove
            // 
            resources.ApplyResources(this.buttonUpMove, "buttonUpMove");
            this.buttonUpMove.Name = "buttonUpMove";
            this.buttonUpMove.UseVisualStyleBackColor = true;
            this.buttonUpMove.Click += new System.EventHandler(this.buttonUpMove_Click);
            // 
            // buttonDownMove
            // 
            resources.ApplyResources(this.buttonDownMove, "buttonDownMove");
            this.buttonDownMove.Name = "buttonDownMove";
            this.buttonDownMove.UseVisualStyleBackColor = true;
            this.buttonDownMove.Click += new System.EventHandler(this.buttonDownMove_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column5
            // 
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnEnabledPDOIndex
            // 
            resources.ApplyResources(this.ColumnEnabledPDOIndex, "ColumnEnabledPDOIndex");
            this.ColumnEnabledPDOIndex.Name = "ColumnEnabledPDOIndex";
            this.ColumnEnabledPDOIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnEnabledPDOName
            // 
            resources.ApplyResources(this.ColumnEnabledPDOName, "ColumnEnabledPDOName");
            this.ColumnEnabledPDOName.Name = "ColumnEnabledPDOName";
            this.ColumnEnabledPDOName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnEnabledPDOType
            // 
            resources.ApplyResources(this.ColumnEnabledPDOType, "ColumnEnabledPDOType");
            this.ColumnEnabledPDOType.Name = "ColumnEnabledPDOType";
            this.ColumnEnabledPDOType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnEnabledObjDataFormate
            // 
            resources.ApplyResources(this.ColumnEnabledObjDataFormate, "ColumnEnabledObjDataFormate");
            this.ColumnEnabledObjDataFormate.Name = "ColumnEnabledObjDataFormate";
            this.ColumnEnabledObjDataFormate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ObjMapForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonDownMove);
            this.Controls.Add(this.buttonUpMove);
            this.Controls.Add(this.labelReadonly);
            this.Controls.Add(this.labelTotalSize);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.buttonDelMapPdo);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.buttonDelMapPdo_All);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonEnsure);
            this.Controls.Add(this.buttonAddMapPdo);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewDeviceObjs);
            this.Controls.Add(this.dataGridViewEnabledObjs);
            this.Name = "ObjMapForm";
            this.Load += new System.EventHandler(this.ObjMapConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEnabledObjs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDeviceObjs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public System.Windows.Forms.DataGridView dataGridViewEnabledObjs;
        public System.Windows.Forms.DataGridView dataGridViewDeviceObjs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonAddMapPdo;
        private System.Windows.Forms.Button buttonDelMapPdo;
        private System.Windows.Forms.Button buttonEnsure;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonDelMapPdo_All;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.Label labelTotalSize;
        private System.Windows.Forms.Label labelReadonly;
        private System.Windows.Forms.Button buttonUpMove;
        private System.Windows.Forms.Button buttonDownMove;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledPDOIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledPDOName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledPDOType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnabledObjDataFormate;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
    }
}
