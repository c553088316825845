namespace COBox.COBox配置程序.UI层
{
    partial class COBoxConfigForm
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COBoxConfigForm));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件FToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.打开OToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.添加EDSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.退出XToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.视图VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设备列表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PDO连接ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工具TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.读写SdoSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.内容CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Scan = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUploadCfg = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDownloadCfg = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSysInfoCfg = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddDevice = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelDevice = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelAllDevice = new System.Windows.Forms.ToolStripButton();
            this.dockPanelMain = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.statusStripCOBoxMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelCOMain = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarCOMain = new System.Windows.Forms.ToolStripProgressBar();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStripCOBoxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件FToolStripMenuItem1,
            this.视图VToolStripMenuItem,
            this.工具TToolStripMenuItem,
            this.帮助HToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // 文件FToolStripMenuItem1
            // 
            this.文件FToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开OToolStripMenuItem,
            this.保存SToolStripMenuItem,
            this.toolStripSeparator2,
            this.添加EDSToolStripMenuItem,
            this.toolStripSeparator1,
            this.退出XToolStripMenuItem1});
            this.文件FToolStripMenuItem1.Name = "文件FToolStripMenuItem1";
            resources.ApplyResources(this.文件FToolStripMenuItem1, "文件FToolStripMenuItem1");
            // 
            // 打开OToolStripMenuItem
            // 
            resources.ApplyResources(this.打开OToolStripMenuItem, "打开OToolStripMenuItem");
            this.打开OToolStripMenuItem.Name = "打开OToolStripMenuItem";
            this.打开OToolStripMenuItem.Click += new System.EventHandler(this.打开OToolStripMenuItem_Click);
            // 
            // 保存SToolStripMenuItem
            // 
            resources.ApplyResources(this.保存SToolStripMenuItem, "保存SToolStripMenuItem");
            this.保存SToolStripMenuItem.Name = "保存SToolStripMenuItem";
            this.保存SToolStripMenuItem.Click += new System.EventHandler(this.保存SToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // 添加EDSToolStripMenuItem
            // 
            this.添加EDSToolStripMenuItem.Name = "添加EDSToolStripMenuItem";
            resources.ApplyResources(this.添加EDSToolStripMenuItem, "添加EDSToolStripMenuItem");
            this.添加EDSToolStripMenuItem.Click += new System.EventHandler(this.添加EDSToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // 退出XToolStripMenuItem1
            // 
            this.退出XToolStripMenuItem1.Name = "退出XToolStripMenuItem1";
            resources.ApplyResources(this.退出XToolStripMenuItem1, "退出XToolStripMenuItem1");
            this.退出XToolStripMenuItem1.Click += new System.EventHandler(this.退出XToolStripMenuItem1_Click);
            // 
            // 视图VToolStripMenuItem
            // 
            this.视图VToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.设备列表ToolStripMenuItem,
            this.PDO连接ToolStripMenuItem});
            this.视图VToolStripMenuItem.Name = "视图VToolStripMenuItem";
            resources.ApplyResources(this.视图VToolStripMenuItem, "视图VToolStripMenuItem");
            // 
            // 设备列表ToolStripMenuItem
            // 
            this.设备列表ToolStripMenuItem.Name = "设备列表ToolStripMenuItem";
            resources.ApplyResources(this.设备列表ToolStripMenuItem, "设备列表ToolStripMenuItem");
            this.设备列表ToolStripMenuItem.Click += new System.EventHandler(this.设备列表ToolStripMenuItem_Click);
            // 
            // PDO连接ToolStripMenuItem
            // 
            this.PDO连接ToolStripMenuItem.Name = "PDO连接ToolStripMenuItem";
            resources.ApplyResources(this.PDO连接ToolStripMenuItem, "PDO连接ToolStripMenuItem");
            this.PDO连接ToolStripMenuItem.Click += new System.EventHandler(this.PDO连接ToolStripMenuItem_Click);
            // 
            // 工具TToolStripMenuItem
            // 
            this.工具TToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.读写SdoSToolStripMenuItem});
            this.工具TToolStripMenuItem.Name = "工具TToolStripMenuItem";
            resources.ApplyResources(this.工具TToolStripMenuItem, "工具TToolStripMenuItem");
            // 
            // 读写SdoSToolStripMenuItem
            // 
            this.读写SdoSToolStripMenuItem.Name = "读写SdoSToolStripMenuItem";
            resources.ApplyResources(this.读写SdoSToolStripMenuItem, "读写SdoSToolStripMenuItem");
            this.读写SdoSToolStripMenuItem.Click += new System.EventHandler(this.读写SdoSToolStripMenuItem_Click);
            // 
            // 帮助HToolStripMenuItem
            // 
            this.帮助HToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.内容CToolStripMenuItem});
            this.帮助HToolStripMenuItem.Name = "帮助HToolStripMenuItem";
            resources.ApplyResources(this.帮助HToolStripMenuItem, "帮助HToolStripMenuItem");
            // 
            // 内容CToolStripMenuItem
            // 
            this.内容CToolStripMenuItem.Name = "内容CToolStripMenuItem";
            resources.ApplyResources(this.内容CToolStripMenuItem, "内容CToolStripMenuItem");
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Scan,
            this.toolStripSeparator6,
            this.toolStripButtonStop,
            this.toolStripButtonStart,
            this.toolStripSeparator7,
            this.toolStripButtonUploadCfg,
            this.toolStripButtonDownloadCfg,
            this.toolStripSeparator8,
            this.toolStripButtonSysInfoCfg,
            this.toolStripButtonAddDevice,
            this.toolStripButtonDelDevice,
            this.toolStripButtonDelAllDevice});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton_Scan
            // 
            resources.ApplyResources(this.toolStripButton_Scan, "toolStripButton_Scan");
            this.toolStripButton_Scan.Name = "toolStripButton_Scan";
            this.toolStripButton_Scan.Click += new System.EventHandler(this.toolStripButton_Scan_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // toolStripButtonStop
            // 
            resources.ApplyResources(this.toolStripButtonStop, "toolStripButtonStop");
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // toolStripButtonStart
            // 
            resources.ApplyResources(this.toolStripButtonStart, "toolStripButtonStart");
            this.toolStripButtonStart.Name = "toolStripButtonStart";
            this.toolStripButtonStart.Click += new System.EventHandler(this.toolStripButtonStart_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // toolStripButtonUploadCfg
            // 
            resources.ApplyResources(this.toolStripButtonUploadCfg, "toolStripButtonUploadCfg");
            this.toolStripButtonUploadCfg.Name = "toolStripButtonUploadCfg";
            this.toolStripButtonUploadCfg.Click += new System.EventHandler(this.toolStripButtonUploadCfg_Click);
            // 
            // toolStripButtonDownloadCfg
            // 
            resources.ApplyResources(this.toolStripButtonDownloadCfg, "toolStripButtonDownloadCfg");
            this.toolStripButtonDownloadCfg.Name = "toolStripButtonDownloadCfg";
            this.toolStripButtonDownloadCfg.Click += new System.EventHandler(this.toolStripButtonDownloadCfg_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // toolStripButtonSysInfoCfg
            // 
            resources.ApplyResources(this.toolStripButtonSysInfoCfg, "toolStripButtonSysInfoCfg");
            this.toolStripButtonSysInfoCfg.Name = "toolStripButtonSysInfoCfg";
            this.toolStripButtonSysInfoCfg.Click += new System.EventHandler(this.toolStripButtonSysInfoCfg_Click);
            // 
            // toolStripButtonAddDevice
            // 
            resources.ApplyResources(this.toolStripButtonAddDevice, "toolStripButtonAddDevice");
            this.toolStripButtonAddDevice.Name = "toolStripButtonAddDevice";
            this.toolStripButtonAddDevice.Click += new System.EventHandler(this.toolStripButtonAddDevice_Click);
            // 
            // toolStripButtonDelDevice
            // 
            resources.ApplyResources(this.toolStripButtonDelDevice, "toolStripButtonDelDevice");
            this.toolStripButtonDelDevice.Name = "toolStripButtonDelDevice";
            this.toolStripButtonDelDevice.Click += new System.EventHandler(this.toolStripButtonDelDevice_Click_DGV);
            // 
            // toolStripButtonDelAllDevice
            // 
            resources.ApplyResources(this.toolStripButtonDelAllDevice, "toolStripButtonDelAllDevice");
            this.toolStripButtonDelAllDevice.Name = "toolStripButtonDelAllDevice";
            this.toolStripButtonDelAllDevice.Click += new System.EventHandler(this.toolStripButtonDelAllDevice_Click);
            // 
            // dockPanelMain
            // 
            this.dockPanelMain.ActiveAutoHideContent = null;
            resources.ApplyResources(this.dockPanelMain, "dockPanelMain");
            this.dockPanelMain.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanelMain.DockLeftPortion = 0.2D;
            this.dockPanelMain.Name = "dockPanelMain";
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.dockPanelMain.Skin = dockPanelSkin1;
            // 
            // statusStripCOBoxMain
            // 
            this.statusStripCOBoxMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelCOMain,
            this.toolStripProgressBarCOMain});
            resources.ApplyResources(this.statusStripCOBoxMain, "statusStripCOBoxMain");
            this.statusStripCOBoxMain.Name = "statusStripCOBoxMain";
            // 
            // toolStripStatusLabelCOMain
            // 
            this.toolStripStatusLabelCOMain.ForeColor = System.Drawing.Color.Green;
            this.toolStripStatusLabelCOMain.Name = "toolStripStatusLabelCOMain";
            resources.ApplyResources(this.toolStripStatusLabelCOMain, "toolStripStatusLabelCOMain");
            // 
            // toolStripProgressBarCOMain
            // 
            this.toolStripProgressBarCOMain.Name = "toolStripProgressBarCOMain";
            resources.ApplyResources(this.toolStripProgressBarCOMain, "toolStripProgressBarCOMain");
            // 
            // COBoxConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statusStripCOBoxMain);
            this.Controls.Add(this.dockPanelMain);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.Name = "COBoxConfigForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.COBoxConfigForm_FormClosing);
            this.Load += new System.EventHandler(this.COBoxConfigForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStripCOBoxMain.ResumeLayout(false);
            this.statusStripCOBoxMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 视图VToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 设备列表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PDO连接ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 工具TToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 读写SdoSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助HToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 内容CToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton_Scan;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripButtonStart;
        private System.Windows.Forms.ToolStripButton toolStripButtonStop;
        private System.Windows.Forms.ToolStripButton toolStripButtonSysInfoCfg;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDevice;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelDevice;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelAllDevice;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dockPanelMain;
        private System.Windows.Forms.ToolStripButton toolStripButtonDownloadCfg;
        private System.Windows.Forms.ToolStripButton toolStripButtonUploadCfg;
        private System.Windows.Forms.StatusStrip statusStripCOBoxMain;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarCOMain;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCOMain;
        private System.Windows.Forms.ToolStripMenuItem 文件FToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 打开OToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存SToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 退出XToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 添加EDSToolStripMenuItem;
    }
}
