namespace COBox.COBox配置程序.UI层
{
    partial class PdoConfigForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdoConfigForm));
            this.comboBoxTransmissionTypeA = new System.Windows.Forms.ComboBox();
            this.numericUpDownInhibitTimeA = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownEventTimerA = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonEnsure = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numericUpDownEventTimerB = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownInhibitTimeB = new System.Windows.Forms.NumericUpDown();
            this.comboBoxTransmissionTypeB = new System.Windows.Forms.ComboBox();
            this.labelPDOIndexA = new System.Windows.Forms.Label();
            this.labelPDONameA = new System.Windows.Forms.Label();
            this.labelDevNameA = new System.Windows.Forms.Label();
            this.labelPDOIndexB = new System.Windows.Forms.Label();
            this.labelPDONameB = new System.Windows.Forms.Label();
            this.labelDevNameB = new System.Windows.Forms.Label();
            this.labelCobIdB = new System.Windows.Forms.Label();
            this.labelCobIdA = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInhibitTimeA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventTimerA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventTimerB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInhibitTimeB)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxTransmissionTypeA
            // 
            this.comboBoxTransmissionTypeA.FormattingEnabled = true;
            this.comboBoxTransmissionTypeA.Items.AddRange(new object[] {
            resources.GetString("comboBoxTransmissionTypeA.Items"), resources.GetString("comboBoxTransmissionTypeA.Items1"), resources.GetString("comboBoxTransmissionTypeA.Items2"), resources.GetString("comboBoxTransmissionTypeA.Items3"),
            resources.GetString("comboBoxTransmissionTypeA.Items4"), resources.GetString("comboBoxTransmissionTypeA.Items5"), resources.GetString("comboBoxTransmissionTypeA.Items6"), resources.GetString("comboBoxTransmissionTypeA.Items7"),
            resources.GetString("comboBoxTransmissionTypeA.Items8"), resources.GetString("comboBoxTransmissionTypeA.Items9"), resources.GetString("comboBoxTransmissionTypeA.Items10"), resources.GetString("comboBoxTransmissionTypeA.Items11"),
            resources.GetString("comboBoxTransmissionTypeA.Items12"), resources.GetString("comboBoxTransmissionTypeA.Items13"), resources.GetString("comboBoxTransmissionTypeA.Items14"), resources.GetString("comboBoxTransmissionTypeA.Items15"),
            resources.GetString("comboBoxTransmissionTypeA.Items16"), resources.GetString("comboBoxTransmissionTypeA.Items17"), resources.GetString("comboBoxTransmissionTypeA.Items18"), resources.GetString("comboBoxTransmissionTypeA.Items19"),
            resources.GetString("comboBoxTransmissionTypeA.Items20"), resources.GetString("comboBoxTransmissionTypeA.Items21"), resources.GetString("comboBoxTransmissionTypeA.Items22"), resources.GetString("comboBoxTransmissionTypeA.Items23"),
            resources.GetString("comboBoxTransmissionTypeA.Items24"), resources.GetString("comboBoxTransmissionTypeA.Items25"), resources.GetString("comboBoxTransmissionTypeA.Items26"), resources.GetString("comboBoxTransmissionTypeA.Items27"),
            resources.GetString("comboBoxTransmissionTypeA.Items28"), resources.GetString("comboBoxTransmissionTypeA.Items29"), resources.GetString("comboBoxTransmissionTypeA.Items30"), resources.GetString("comboBoxTransmissionTypeA.Items31"),
            resources.GetString("comboBoxTransmissionTypeA.Items32"), resources.GetString("comboBoxTransmissionTypeA.Items33"), resources.GetString("comboBoxTransmissionTypeA.Items34"), resources.GetString("comboBoxTransmissionTypeA.Items35"),
            resources.GetString("comboBoxTransmissionTypeA.Items36"), resources.GetString("comboBoxTransmissionTypeA.Items37"), resources.GetString("comboBoxTransmissionTypeA.Items38"), resources.GetString("comboBoxTransmissionTypeA.Items39"),
            resources.GetString("comboBoxTransmissionTypeA.Items40"), resources.GetString("comboBoxTransmissionTypeA.Items41"), resources.GetString("comboBoxTransmissionTypeA.Items42"), resources.GetString("comboBoxTransmissionTypeA.Items43"),
            resources.GetString("comboBoxTransmissionTypeA.Items44"), resources.GetString("comboBoxTransmissionTypeA.Items45"), resources.GetString("comboBoxTransmissionTypeA.Items46"), resources.GetString("comboBoxTransmissionTypeA.Items47"),
            resources.GetString("comboBoxTransmissionTypeA.Items48"), resources.GetString("comboBoxTransmissionTypeA.Items49"), resources.GetString("comboBoxTransmissionTypeA.Items50"), resources.GetString("comboBoxTransmissionTypeA.Items51"),
            resources.GetString("comboBoxTransmissionTypeA.Items52"), resources.GetString("comboBoxTransmissionTypeA.Items53"), resources.GetString("comboBoxTransmissionTypeA.Items54"), resources.GetString("comboBoxTransmissionTypeA.Items55"),
            resources.GetString("comboBoxTransmissionTypeA.Items56"), resources.GetString("comboBoxTransmissionTypeA.Items57"), resources.GetString("comboBoxTransmissionTypeA.Items58"), resources.GetString("comboBoxTransmissionTypeA.Items59"),
            resources.GetString("comboBoxTransmissionTypeA.Items60"), resources.GetString("comboBoxTransmissionTypeA.Items61"), resources.GetString("comboBoxTransmissionTypeA.Items62"), resources.GetString("comboBoxTransmissionTypeA.Items63"),
            resources.GetString("comboBoxTransmissionTypeA.Items64"), resources.GetString("comboBoxTransmissionTypeA.Items65"), resources.GetString("comboBoxTransmissionTypeA.Items66"), resources.GetString("comboBoxTransmissionTypeA.Items67"),
            resources.GetString("comboBoxTransmissionTypeA.Items68"), resources.GetString("comboBoxTransmissionTypeA.Items69"), resources.GetString("comboBoxTransmissionTypeA.Items70"), resources.GetString("comboBoxTransmissionTypeA.Items71"),
            resources.GetString("comboBoxTransmissionTypeA.Items72"), resources.GetString("comboBoxTransmissionTypeA.Items73"), resources.GetString("comboBoxTransmissionTypeA.Items74"), resources.GetString("comboBoxTransmissionTypeA.Items75"),
            resources.GetString("comboBoxTransmissionTypeA.Items76"), resources.GetString("comboBoxTransmissionTypeA.Items77"), resources.GetString("comboBoxTransmissionTypeA.Items78"), resources.GetString("comboBoxTransmissionTypeA.Items79"),
            resources.GetString("comboBoxTransmissionTypeA.Items80"), resources.GetString("comboBoxTransmissionTypeA.Items81"), resources.GetString("comboBoxTransmissionTypeA.Items82"), resources.GetString("comboBoxTransmissionTypeA.Items83"),
            resources.GetString("comboBoxTransmissionTypeA.Items84"), resources.GetString("comboBoxTransmissionTypeA.Items85"), resources.GetString("comboBoxTransmissionTypeA.Items86"), resources.GetString("comboBoxTransmissionTypeA.Items87"),
            resources.GetString("comboBoxTransmissionTypeA.Items88"), resources.GetString("comboBoxTransmissionTypeA.Items89"), resources.GetString("comboBoxTransmissionTypeA.Items90"), resources.GetString("comboBoxTransmissionTypeA.Items91"),
            resources.GetString("comboBoxTransmissionTypeA.Items92"), resources.GetString("comboBoxTransmissionTypeA.Items93"), resources.GetString("comboBoxTransmissionTypeA.Items94"), resources.GetString("comboBoxTransmissionTypeA.Items95"),
            resources.GetString("comboBoxTransmissionTypeA.Items96"), resources.GetString("comboBoxTransmissionTypeA.Items97"), resources.GetString("comboBoxTransmissionTypeA.Items98"), resources.GetString("comboBoxTransmissionTypeA.Items99"),
            resources.GetString("comboBoxTransmissionTypeA.Items100"), resources.GetString("comboBoxTransmissionTypeA.Items101"), resources.GetString("comboBoxTransmissionTypeA.Items102"), resources.GetString("comboBoxTransmissionTypeA.Items103"),
            resources.GetString("comboBoxTransmissionTypeA.Items104"), resources.GetString("comboBoxTransmissionTypeA.Items105"), resources.GetString("comboBoxTransmissionTypeA.Items106"), resources.GetString("comboBoxTransmissionTypeA.Items107"),
            resources.GetString("comboBoxTransmissionTypeA.Items108"), resources.GetString("comboBoxTransmissionTypeA.Items109"), resources.GetString("comboBoxTransmissionTypeA.Items110"), resources.GetString("comboBoxTransmissionTypeA.Items111"),
            resources.GetString("comboBoxTransmissionTypeA.Items112"), resources.GetString("comboBoxTransmissionTypeA.Items113"), resources.GetString("comboBoxTransmissionTypeA.Items114"), resources.GetString("comboBoxTransmissionTypeA.Items115"),
            resources.GetString("comboBoxTransmissionTypeA.Items116"), resources.GetString("comboBoxTransmissionTypeA.Items117"), resources.GetString("comboBoxTransmissionTypeA.Items118"), resources.GetString("comboBoxTransmissionTypeA.Items119"),
            resources.GetString("comboBoxTransmissionTypeA.Items120"), resources.GetString("comboBoxTransmissionTypeA.Items121"), resources.GetString("comboBoxTransmissionTypeA.Items122"), resources.GetString("comboBoxTransmissionTypeA.Items123"),
            resources.GetString("comboBoxTransmissionTypeA.Items124"), resources.GetString("comboBoxTransmissionTypeA.Items125"), resources.GetString("comboBoxTransmissionTypeA.Items126"), resources.GetString("comboBoxTransmissionTypeA.Items127"),
            resources.GetString("comboBoxTransmissionTypeA.Items128"), resources.GetString("comboBoxTransmissionTypeA.Items129"), resources.GetString("comboBoxTransmissionTypeA.Items130"), resources.GetString("comboBoxTransmissionTypeA.Items131"),
            resources.GetString("comboBoxTransmissionTypeA.Items132"), resources.GetString("comboBoxTransmissionTypeA.Items133"), resources.GetString("comboBoxTransmissionTypeA.Items134"), resources.GetString("comboBoxTransmissionTypeA.Items135"),
            resources.GetString("comboBoxTransmissionTypeA.Items136"), resources.GetString("comboBoxTransmissionTypeA.Items137"), resources.GetString("comboBoxTransmissionTypeA.Items138"), resources.GetString("comboBoxTransmissionTypeA.Items139"),
            resources.GetString("comboBoxTransmissionTypeA.Items140"), resources.GetString("comboBoxTransmissionTypeA.Items141"), resources.GetString("comboBoxTransmissionTypeA.Items142"), resources.GetString("comboBoxTransmissionTypeA.Items143"),
            resources.GetString("comboBoxTransmissionTypeA.Items144"), resources.GetString("comboBoxTransmissionTypeA.Items145"), resources.GetString("comboBoxTransmissionTypeA.Items146"), resources.GetString("comboBoxTransmissionTypeA.Items147"),
            resources.GetString("comboBoxTransmissionTypeA.Items148"), resources.GetString("comboBoxTransmissionTypeA.Items149"), resources.GetString("comboBoxTransmissionTypeA.Items150"), resources.GetString("comboBoxTransmissionTypeA.Items151"),
            resources.GetString("comboBoxTransmissionTypeA.Items152"), resources.GetString("comboBoxTransmissionTypeA.Items153"), resources.GetString("comboBoxTransmissionTypeA.Items154"), resources.GetString("comboBoxTransmissionTypeA.Items155"),
            resources.GetString("comboBoxTransmissionTypeA.Items156"), resources.GetString("comboBoxTransmissionTypeA.Items157"), resources.GetString("comboBoxTransmissionTypeA.Items158"), resources.GetString("comboBoxTransmissionTypeA.Items159"),
            resources.GetString("comboBoxTransmissionTypeA.Items160"), resources.GetString("comboBoxTransmissionTypeA.Items161"), resources.GetString("comboBoxTransmissionTypeA.Items162"), resources.GetString("comboBoxTransmissionTypeA.Items163"),
            resources.GetString("comboBoxTransmissionTypeA.Items164"), resources.GetString("comboBoxTransmissionTypeA.Items165"), resources.GetString("comboBoxTransmissionTypeA.Items166"), resources.GetString("comboBoxTransmissionTypeA.Items167"),
            resources.GetString("comboBoxTransmissionTypeA.Items168"), resources.GetString("comboBoxTransmissionTypeA.Items169"), resources.GetString("comboBoxTransmissionTypeA.Items170"), resources.GetString("comboBoxTransmissionTypeA.Items171"),
            resources.GetString("comboBoxTransmissionTypeA.Items172"), resources.GetString("comboBoxTransmissionTypeA.Items173"), resources.GetString("comboBoxTransmissionTypeA.Items174"), resources.GetString("comboBoxTransmissionTypeA.Items175"),
            resources.GetString("comboBoxTransmissionTypeA.Items176"), resources.GetString("comboBoxTransmissionTypeA.Items177"), resources.GetString("comboBoxTransmissionTypeA.Items178"), resources.GetString("comboBoxTransmissionTypeA.Items179"),
            resources.GetString("comboBoxTransmissionTypeA.Items180"), resources.GetString("comboBoxTransmissionTypeA.Items181"), resources.GetString("comboBoxTransmissionTypeA.Items182"), resources.GetString("comboBoxTransmissionTypeA.Items183"),
            resources.GetString("comboBoxTransmissionTypeA.Items184"), resources.GetString("comboBoxTransmissionTypeA.Items185"), resources.GetString("comboBoxTransmissionTypeA.Items186"), resources.GetString("comboBoxTransmissionTypeA.Items187"),
            resources.GetString("comboBoxTransmissionTypeA.Items188"), resources.GetString("comboBoxTransmissionTypeA.Items189"), resources.GetString("comboBoxTransmissionTypeA.Items190"), resources.GetString("comboBoxTransmissionTypeA.Items191"),
            resources.GetString("comboBoxTransmissionTypeA.Items192"), resources.GetString("comboBoxTransmissionTypeA.Items193"), resources.GetString("comboBoxTransmissionTypeA.Items194"), resources.GetString("comboBoxTransmissionTypeA.Items195"),
            resources.GetString("comboBoxTransmissionTypeA.Items196"), resources.GetString("comboBoxTransmissionTypeA.Items197"), resources.GetString("comboBoxTransmissionTypeA.Items198"), resources.GetString("comboBoxTransmissionTypeA.Items199"),
            resources.GetString("comboBoxTransmissionTypeA.Items200"), resources.GetString("comboBoxTransmissionTypeA.Items201"), resources.GetString("comboBoxTransmissionTypeA.Items202"), resources.GetString("comboBoxTransmissionTypeA.Items203"),
            resources.GetString("comboBoxTransmissionTypeA.Items204"), resources.GetString("comboBoxTransmissionTypeA.Items205"), resources.GetString("comboBoxTransmissionTypeA.Items206"), resources.GetString("comboBoxTransmissionTypeA.Items207"),
            resources.GetString("comboBoxTransmissionTypeA.Items208"), resources.GetString("comboBoxTransmissionTypeA.Items209"), resources.GetString("comboBoxTransmissionTypeA.Items210"), resources.GetString("comboBoxTransmissionTypeA.Items211"),
            resources.GetString("comboBoxTransmissionTypeA.Items212"), resources.GetString("comboBoxTransmissionTypeA.Items213"), resources.GetString("comboBoxTransmissionTypeA.Items214"), resources.GetString("comboBoxTransmissionTypeA.Items215"),
            resources.GetString("comboBoxTransmissionTypeA.Items216"), resources.GetString("comboBoxTransmissionTypeA.Items217"), resources.GetString("comboBoxTransmissionTypeA.Items218"), resources.GetString("comboBoxTransmissionTypeA.Items219"),
            resources.GetString("comboBoxTransmissionTypeA.Items220"), resources.GetString("comboBoxTransmissionTypeA.Items221"), resources.GetString("comboBoxTransmissionTypeA.Items222"), resources.GetString("comboBoxTransmissionTypeA.Items223"),
            resources.GetString("comboBoxTransmissionTypeA.Items224"), resources.GetString("comboBoxTransmissionTypeA.Items225"), resources.GetString("comboBoxTransmissionTypeA.Items226"), resources.GetString("comboBoxTransmissionTypeA.Items227"),
            resources.GetString("comboBoxTransmissionTypeA.Items228"), resources.GetString("comboBoxTransmissionTypeA.Items229"), resources.GetString("comboBoxTransmissionTypeA.Items230"), resources.GetString("comboBoxTransmissionTypeA.Items231"),
            resources.GetString("comboBoxTransmissionTypeA.Items232"), resources.GetString("comboBoxTransmissionTypeA.Items233"), resources.GetString("comboBoxTransmissionTypeA.Items234"), resources.GetString("comboBoxTransmissionTypeA.Items235"),
            resources.GetString("comboBoxTransmissionTypeA.Items236"), resources.GetString("comboBoxTransmissionTypeA.Items237"), resources.GetString("comboBoxTransmissionTypeA.Items238"), resources.GetString("comboBoxTransmissionTypeA.Items239"),
            resources.GetString("comboBoxTransmissionTypeA.Items240"), resources.GetString("comboBoxTransmissionTypeA.Items241"), resources.GetString("comboBoxTransmissionTypeA.Items242"), resources.GetString("comboBoxTransmissionTypeA.Items243"),
            resources.GetString("comboBoxTransmissionTypeA.Items244"), resources.GetString("comboBoxTransmissionTypeA.Items245"), resources.GetString("comboBoxTransmissionTypeA.Items246"), resources.GetString("comboBoxTransmissionTypeA.Items247"),
            resources.GetString("comboBoxTransmissionTypeA.Items248"), resources.GetString("comboBoxTransmissionTypeA.Items249"), resources.GetString("comboBoxTransmissionTypeA.Items250"), resources.GetString("comboBoxTransmissionTypeA.Items251"),
            resources.GetString("comboBoxTransmissionTypeA.Items252"), resources.GetString("comboBoxTransmissionTypeA.Items253"), resources.GetString("comboBoxTransmissionTypeA.Items254"), resources.GetString("comboBoxTransmissionTypeA.Items255")});
            resources.ApplyResources(this.comboBoxTransmissionTypeA, "comboBoxTransmissionTypeA");
            this.comboBoxTransmissionTypeA.Name = "comboBoxTransmissionTypeA";
            this.comboBoxTransmissionTypeA.TextChanged += new System.EventHandler(this.comboBoxTransmissionTypeA_TextChanged);
            // 
            // numericUpDownInhibitTimeA
            // 
            resources.ApplyResources(this.numericUpDownInhibitTimeA, "numericUpDownInhibitTimeA");
            this.numericUpDownInhibitTimeA.Maximum = new decimal(new int[] {
            6553,
            0,
            0,
            0});
            this.numericUpDownInhibitTimeA.Name = "numericUpDownInhibitTimeA";
            this.numericUpDownInhibitTimeA.ValueChanged += new System.EventHandler(this.numericUpDownInhibitTimeA_ValueChanged);
            // 
            // numericUpDownEventTimerA
            // 
            resources.ApplyResources(this.numericUpDownEventTimerA, "numericUpDownEventTimerA");
            this.numericUpDownEventTimerA.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownEventTimerA.Name = "numericUpDownEventTimerA";
            this.numericUpDownEventTimerA.ValueChanged += new System.EventHandler(this.numericUpDownEventTimerA_ValueChanged);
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
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // numericUpDownEventTimerB
            // 
            resources.ApplyResources(this.numericUpDownEventTimerB, "numericUpDownEventTimerB");
            this.numericUpDownEventTimerB.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownEventTimerB.Name = "numericUpDownEventTimerB";
            this.numericUpDownEventTimerB.ValueChanged += new System.EventHandler(this.numericUpDownEventTimerB_ValueChanged);
            // 
            // numericUpDownInhibitTimeB
            // 
            resources.ApplyResources(this.numericUpDownInhibitTimeB, "numericUpDownInhibitTimeB");
            this.numericUpDownInhibitTimeB.Maximum = new decimal(new int[] {
            6553,
            0,
            0,
            0});
            this.numericUpDownInhibitTimeB.Name = "numericUpDownInhibitTimeB";
            this.numericUpDownInhibitTimeB.ValueChanged += new System.EventHandler(this.numericUpDownInhibitTimeB_ValueChanged);
            // 
            // comboBoxTransmissionTypeB
            // 
            this.comboBoxTransmissionTypeB.FormattingEnabled = true;
            this.comboBoxTransmissionTypeB.Items.AddRange(new object[] {
            resources.GetString("comboBoxTransmissionTypeB.Items"), resources.GetString("comboBoxTransmissionTypeB.Items1"), resources.GetString("comboBoxTransmissionTypeB.Items2"), resources.GetString("comboBoxTransmissionTypeB.Items3"),
            resources.GetString("comboBoxTransmissionTypeB.Items4"), resources.GetString("comboBoxTransmissionTypeB.Items5"), resources.GetString("comboBoxTransmissionTypeB.Items6"), resources.GetString("comboBoxTransmissionTypeB.Items7"),
            resources.GetString("comboBoxTransmissionTypeB.Items8"), resources.GetString("comboBoxTransmissionTypeB.Items9"), resources.GetString("comboBoxTransmissionTypeB.Items10"), resources.GetString("comboBoxTransmissionTypeB.Items11"),
            resources.GetString("comboBoxTransmissionTypeB.Items12"), resources.GetString("comboBoxTransmissionTypeB.Items13"), resources.GetString("comboBoxTransmissionTypeB.Items14"), resources.GetString("comboBoxTransmissionTypeB.Items15"),
            resources.GetString("comboBoxTransmissionTypeB.Items16"), resources.GetString("comboBoxTransmissionTypeB.Items17"), resources.GetString("comboBoxTransmissionTypeB.Items18"), resources.GetString("comboBoxTransmissionTypeB.Items19"),
            resources.GetString("comboBoxTransmissionTypeB.Items20"), resources.GetString("comboBoxTransmissionTypeB.Items21"), resources.GetString("comboBoxTransmissionTypeB.Items22"), resources.GetString("comboBoxTransmissionTypeB.Items23"),
            resources.GetString("comboBoxTransmissionTypeB.Items24"), resources.GetString("comboBoxTransmissionTypeB.Items25"), resources.GetString("comboBoxTransmissionTypeB.Items26"), resources.GetString("comboBoxTransmissionTypeB.Items27"),
            resources.GetString("comboBoxTransmissionTypeB.Items28"), resources.GetString("comboBoxTransmissionTypeB.Items29"), resources.GetString("comboBoxTransmissionTypeB.Items30"), resources.GetString("comboBoxTransmissionTypeB.Items31"),
            resources.GetString("comboBoxTransmissionTypeB.Items32"), resources.GetString("comboBoxTransmissionTypeB.Items33"), resources.GetString("comboBoxTransmissionTypeB.Items34"), resources.GetString("comboBoxTransmissionTypeB.Items35"),
            resources.GetString("comboBoxTransmissionTypeB.Items36"), resources.GetString("comboBoxTransmissionTypeB.Items37"), resources.GetString("comboBoxTransmissionTypeB.Items38"), resources.GetString("comboBoxTransmissionTypeB.Items39"),
            resources.GetString("comboBoxTransmissionTypeB.Items40"), resources.GetString("comboBoxTransmissionTypeB.Items41"), resources.GetString("comboBoxTransmissionTypeB.Items42"), resources.GetString("comboBoxTransmissionTypeB.Items43"),
            resources.GetString("comboBoxTransmissionTypeB.Items44"), resources.GetString("comboBoxTransmissionTypeB.Items45"), resources.GetString("comboBoxTransmissionTypeB.Items46"), resources.GetString("comboBoxTransmissionTypeB.Items47"),
            resources.GetString("comboBoxTransmissionTypeB.Items48"), resources.GetString("comboBoxTransmissionTypeB.Items49"), resources.GetString("comboBoxTransmissionTypeB.Items50"), resources.GetString("comboBoxTransmissionTypeB.Items51"),
            resources.GetString("comboBoxTransmissionTypeB.Items52"), resources.GetString("comboBoxTransmissionTypeB.Items53"), resources.GetString("comboBoxTransmissionTypeB.Items54"), resources.GetString("comboBoxTransmissionTypeB.Items55"),
            resources.GetString("comboBoxTransmissionTypeB.Items56"), resources.GetString("comboBoxTransmissionTypeB.Items57"), resources.GetString("comboBoxTransmissionTypeB.Items58"), resources.GetString("comboBoxTransmissionTypeB.Items59"),
            resources.GetString("comboBoxTransmissionTypeB.Items60"), resources.GetString("comboBoxTransmissionTypeB.Items61"), resources.GetString("comboBoxTransmissionTypeB.Items62"), resources.GetString("comboBoxTransmissionTypeB.Items63"),
            resources.GetString("comboBoxTransmissionTypeB.Items64"), resources.GetString("comboBoxTransmissionTypeB.Items65"), resources.GetString("comboBoxTransmissionTypeB.Items66"), resources.GetString("comboBoxTransmissionTypeB.Items67"),
            resources.GetString("comboBoxTransmissionTypeB.Items68"), resources.GetString("comboBoxTransmissionTypeB.Items69"), resources.GetString("comboBoxTransmissionTypeB.Items70"), resources.GetString("comboBoxTransmissionTypeB.Items71"),
            resources.GetString("comboBoxTransmissionTypeB.Items72"), resources.GetString("comboBoxTransmissionTypeB.Items73"), resources.GetString("comboBoxTransmissionTypeB.Items74"), resources.GetString("comboBoxTransmissionTypeB.Items75"),
            resources.GetString("comboBoxTransmissionTypeB.Items76"), resources.GetString("comboBoxTransmissionTypeB.Items77"), resources.GetString("comboBoxTransmissionTypeB.Items78"), resources.GetString("comboBoxTransmissionTypeB.Items79"),
            resources.GetString("comboBoxTransmissionTypeB.Items80"), resources.GetString("comboBoxTransmissionTypeB.Items81"), resources.GetString("comboBoxTransmissionTypeB.Items82"), resources.GetString("comboBoxTransmissionTypeB.Items83"),
            resources.GetString("comboBoxTransmissionTypeB.Items84"), resources.GetString("comboBoxTransmissionTypeB.Items85"), resources.GetString("comboBoxTransmissionTypeB.Items86"), resources.GetString("comboBoxTransmissionTypeB.Items87"),
            resources.GetString("comboBoxTransmissionTypeB.Items88"), resources.GetString("comboBoxTransmissionTypeB.Items89"), resources.GetString("comboBoxTransmissionTypeB.Items90"), resources.GetString("comboBoxTransmissionTypeB.Items91"),
            resources.GetString("comboBoxTransmissionTypeB.Items92"), resources.GetString("comboBoxTransmissionTypeB.Items93"), resources.GetString("comboBoxTransmissionTypeB.Items94"), resources.GetString("comboBoxTransmissionTypeB.Items95"),
            resources.GetString("comboBoxTransmissionTypeB.Items96"), resources.GetString("comboBoxTransmissionTypeB.Items97"), resources.GetString("comboBoxTransmissionTypeB.Items98"), resources.GetString("comboBoxTransmissionTypeB.Items99"),
            resources.GetString("comboBoxTransmissionTypeB.Items100"), resources.GetString("comboBoxTransmissionTypeB.Items101"), resources.GetString("comboBoxTransmissionTypeB.Items102"), resources.GetString("comboBoxTransmissionTypeB.Items103"),
            resources.GetString("comboBoxTransmissionTypeB.Items104"), resources.GetString("comboBoxTransmissionTypeB.Items105"), resources.GetString("comboBoxTransmissionTypeB.Items106"), resources.GetString("comboBoxTransmissionTypeB.Items107"),
            resources.GetString("comboBoxTransmissionTypeB.Items108"), resources.GetString("comboBoxTransmissionTypeB.Items109"), resources.GetString("comboBoxTransmissionTypeB.Items110"), resources.GetString("comboBoxTransmissionTypeB.Items111"),
            resources.GetString("comboBoxTransmissionTypeB.Items112"), resources.GetString("comboBoxTransmissionTypeB.Items113"), resources.GetString("comboBoxTransmissionTypeB.Items114"), resources.GetString("comboBoxTransmissionTypeB.Items115"),
            resources.GetString("comboBoxTransmissionTypeB.Items116"), resources.GetString("comboBoxTransmissionTypeB.Items117"), resources.GetString("comboBoxTransmissionTypeB.Items118"), resources.GetString("comboBoxTransmissionTypeB.Items119"),
            resources.GetString("comboBoxTransmissionTypeB.Items120"), resources.GetString("comboBoxTransmissionTypeB.Items121"), resources.GetString("comboBoxTransmissionTypeB.Items122"), resources.GetString("comboBoxTransmissionTypeB.Items123"),
            resources.GetString("comboBoxTransmissionTypeB.Items124"), resources.GetString("comboBoxTransmissionTypeB.Items125"), resources.GetString("comboBoxTransmissionTypeB.Items126"), resources.GetString("comboBoxTransmissionTypeB.Items127"),
            resources.GetString("comboBoxTransmissionTypeB.Items128"), resources.GetString("comboBoxTransmissionTypeB.Items129"), resources.GetString("comboBoxTransmissionTypeB.Items130"), resources.GetString("comboBoxTransmissionTypeB.Items131"),
            resources.GetString("comboBoxTransmissionTypeB.Items132"), resources.GetString("comboBoxTransmissionTypeB.Items133"), resources.GetString("comboBoxTransmissionTypeB.Items134"), resources.GetString("comboBoxTransmissionTypeB.Items135"),
            resources.GetString("comboBoxTransmissionTypeB.Items136"), resources.GetString("comboBoxTransmissionTypeB.Items137"), resources.GetString("comboBoxTransmissionTypeB.Items138"), resources.GetString("comboBoxTransmissionTypeB.Items139"),
            resources.GetString("comboBoxTransmissionTypeB.Items140"), resources.GetString("comboBoxTransmissionTypeB.Items141"), resources.GetString("comboBoxTransmissionTypeB.Items142"), resources.GetString("comboBoxTransmissionTypeB.Items143"),
            resources.GetString("comboBoxTransmissionTypeB.Items144"), resources.GetString("comboBoxTransmissionTypeB.Items145"), resources.GetString("comboBoxTransmissionTypeB.Items146"), resources.GetString("comboBoxTransmissionTypeB.Items147"),
            resources.GetString("comboBoxTransmissionTypeB.Items148"), resources.GetString("comboBoxTransmissionTypeB.Items149"), resources.GetString("comboBoxTransmissionTypeB.Items150"), resources.GetString("comboBoxTransmissionTypeB.Items151"),
            resources.GetString("comboBoxTransmissionTypeB.Items152"), resources.GetString("comboBoxTransmissionTypeB.Items153"), resources.GetString("comboBoxTransmissionTypeB.Items154"), resources.GetString("comboBoxTransmissionTypeB.Items155"),
            resources.GetString("comboBoxTransmissionTypeB.Items156"), resources.GetString("comboBoxTransmissionTypeB.Items157"), resources.GetString("comboBoxTransmissionTypeB.Items158"), resources.GetString("comboBoxTransmissionTypeB.Items159"),
            resources.GetString("comboBoxTransmissionTypeB.Items160"), resources.GetString("comboBoxTransmissionTypeB.Items161"), resources.GetString("comboBoxTransmissionTypeB.Items162"), resources.GetString("comboBoxTransmissionTypeB.Items163"),
            resources.GetString("comboBoxTransmissionTypeB.Items164"), resources.GetString("comboBoxTransmissionTypeB.Items165"), resources.GetString("comboBoxTransmissionTypeB.Items166"), resources.GetString("comboBoxTransmissionTypeB.Items167"),
            resources.GetString("comboBoxTransmissionTypeB.Items168"), resources.GetString("comboBoxTransmissionTypeB.Items169"), resources.GetString("comboBoxTransmissionTypeB.Items170"), resources.GetString("comboBoxTransmissionTypeB.Items171"),
            resources.GetString("comboBoxTransmissionTypeB.Items172"), resources.GetString("comboBoxTransmissionTypeB.Items173"), resources.GetString("comboBoxTransmissionTypeB.Items174"), resources.GetString("comboBoxTransmissionTypeB.Items175"),
            resources.GetString("comboBoxTransmissionTypeB.Items176"), resources.GetString("comboBoxTransmissionTypeB.Items177"), resources.GetString("comboBoxTransmissionTypeB.Items178"), resources.GetString("comboBoxTransmissionTypeB.Items179"),
            resources.GetString("comboBoxTransmissionTypeB.Items180"), resources.GetString("comboBoxTransmissionTypeB.Items181"), resources.GetString("comboBoxTransmissionTypeB.Items182"), resources.GetString("comboBoxTransmissionTypeB.Items183"),
            resources.GetString("comboBoxTransmissionTypeB.Items184"), resources.GetString("comboBoxTransmissionTypeB.Items185"), resources.GetString("comboBoxTransmissionTypeB.Items186"), resources.GetString("comboBoxTransmissionTypeB.Items187"),
            resources.GetString("comboBoxTransmissionTypeB.Items188"), resources.GetString("comboBoxTransmissionTypeB.Items189"), resources.GetString("comboBoxTransmissionTypeB.Items190"), resources.GetString("comboBoxTransmissionTypeB.Items191"),
            resources.GetString("comboBoxTransmissionTypeB.Items192"), resources.GetString("comboBoxTransmissionTypeB.Items193"), resources.GetString("comboBoxTransmissionTypeB.Items194"), resources.GetString("comboBoxTransmissionTypeB.Items195"),
            resources.GetString("comboBoxTransmissionTypeB.Items196"), resources.GetString("comboBoxTransmissionTypeB.Items197"), resources.GetString("comboBoxTransmissionTypeB.Items198"), resources.GetString("comboBoxTransmissionTypeB.Items199"),
            resources.GetString("comboBoxTransmissionTypeB.Items200"), resources.GetString("comboBoxTransmissionTypeB.Items201"), resources.GetString("comboBoxTransmissionTypeB.Items202"), resources.GetString("comboBoxTransmissionTypeB.Items203"),
            resources.GetString("comboBoxTransmissionTypeB.Items204"), resources.GetString("comboBoxTransmissionTypeB.Items205"), resources.GetString("comboBoxTransmissionTypeB.Items206"), resources.GetString("comboBoxTransmissionTypeB.Items207"),
            resources.GetString("comboBoxTransmissionTypeB.Items208"), resources.GetString("comboBoxTransmissionTypeB.Items209"), resources.GetString("comboBoxTransmissionTypeB.Items210"), resources.GetString("comboBoxTransmissionTypeB.Items211"),
            resources.GetString("comboBoxTransmissionTypeB.Items212"), resources.GetString("comboBoxTransmissionTypeB.Items213"), resources.GetString("comboBoxTransmissionTypeB.Items214"), resources.GetString("comboBoxTransmissionTypeB.Items215"),
            resources.GetString("comboBoxTransmissionTypeB.Items216"), resources.GetString("comboBoxTransmissionTypeB.Items217"), resources.GetString("comboBoxTransmissionTypeB.Items218"), resources.GetString("comboBoxTransmissionTypeB.Items219"),
            resources.GetString("comboBoxTransmissionTypeB.Items220"), resources.GetString("comboBoxTransmissionTypeB.Items221"), resources.GetString("comboBoxTransmissionTypeB.Items222"), resources.GetString("comboBoxTransmissionTypeB.Items223"),
            resources.GetString("comboBoxTransmissionTypeB.Items224"), resources.GetString("comboBoxTransmissionTypeB.Items225"), resources.GetString("comboBoxTransmissionTypeB.Items226"), resources.GetString("comboBoxTransmissionTypeB.Items227"),
            resources.GetString("comboBoxTransmissionTypeB.Items228"), resources.GetString("comboBoxTransmissionTypeB.Items229"), resources.GetString("comboBoxTransmissionTypeB.Items230"), resources.GetString("comboBoxTransmissionTypeB.Items231"),
            resources.GetString("comboBoxTransmissionTypeB.Items232"), resources.GetString("comboBoxTransmissionTypeB.Items233"), resources.GetString("comboBoxTransmissionTypeB.Items234"), resources.GetString("comboBoxTransmissionTypeB.Items235"),
            resources.GetString("comboBoxTransmissionTypeB.Items236"), resources.GetString("comboBoxTransmissionTypeB.Items237"), resources.GetString("comboBoxTransmissionTypeB.Items238"), resources.GetString("comboBoxTransmissionTypeB.Items239"),
            resources.GetString("comboBoxTransmissionTypeB.Items240"), resources.GetString("comboBoxTransmissionTypeB.Items241"), resources.GetString("comboBoxTransmissionTypeB.Items242"), resources.GetString("comboBoxTransmissionTypeB.Items243"),
            resources.GetString("comboBoxTransmissionTypeB.Items244"), resources.GetString("comboBoxTransmissionTypeB.Items245"), resources.GetString("comboBoxTransmissionTypeB.Items246"), resources.GetString("comboBoxTransmissionTypeB.Items247"),
            resources.GetString("comboBoxTransmissionTypeB.Items248"), resources.GetString("comboBoxTransmissionTypeB.Items249"), resources.GetString("comboBoxTransmissionTypeB.Items250"), resources.GetString("comboBoxTransmissionTypeB.Items251"),
            resources.GetString("comboBoxTransmissionTypeB.Items252"), resources.GetString("comboBoxTransmissionTypeB.Items253"), resources.GetString("comboBoxTransmissionTypeB.Items254"), resources.GetString("comboBoxTransmissionTypeB.Items255")});
            resources.ApplyResources(this.comboBoxTransmissionTypeB, "comboBoxTransmissionTypeB");
            this.comboBoxTransmissionTypeB.Name = "comboBoxTransmissionTypeB";
            this.comboBoxTransmissionTypeB.TextChanged += new System.EventHandler(this.comboBoxTransmissionTypeB_TextChanged);
            // 
            // labelPDOIndexA
            // 
            resources.ApplyResources(this.labelPDOIndexA, "labelPDOIndexA");
            this.labelPDOIndexA.Name = "labelPDOIndexA";
            // 
            // labelPDONameA
            // 
            resources.ApplyResources(this.labelPDONameA, "labelPDONameA");
            this.labelPDONameA.Name = "labelPDONameA";
            // 
            // labelDevNameA
            // 
            resources.ApplyResources(this.labelDevNameA, "labelDevNameA");
            this.labelDevNameA.Name = "labelDevNameA";
            // 
            // labelPDOIndexB
            // 
            resources.ApplyResources(this.labelPDOIndexB, "labelPDOIndexB");
            this.labelPDOIndexB.Name = "labelPDOIndexB";
            // 
            // labelPDONameB
            // 
            resources.ApplyResources(this.labelPDONameB, "labelPDONameB");
            this.labelPDONameB.Name = "labelPDONameB";
            // 
            // labelDevNameB
            // 
            resources.ApplyResources(this.labelDevNameB, "labelDevNameB");
            this.labelDevNameB.Name = "labelDevNameB";
            // 
            // labelCobIdB
            // 
            resources.ApplyResources(this.labelCobIdB, "labelCobIdB");
            this.labelCobIdB.Name = "labelCobIdB";
            // 
            // labelCobIdA
            // 
            resources.ApplyResources(this.labelCobIdA, "labelCobIdA");
            this.labelCobIdA.Name = "labelCobIdA";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // PdoConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelCobIdB);
            this.Controls.Add(this.labelCobIdA);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.numericUpDownEventTimerB);
            this.Controls.Add(this.numericUpDownInhibitTimeB);
            this.Controls.Add(this.numericUpDownEventTimerA);
            this.Controls.Add(this.numericUpDownInhibitTimeA);
            this.Controls.Add(this.labelPDOIndexB);
            this.Controls.Add(this.labelPDONameB);
            this.Controls.Add(this.labelDevNameB);
            this.Controls.Add(this.labelPDOIndexA);
            this.Controls.Add(this.labelPDONameA);
            this.Controls.Add(this.labelDevNameA);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.comboBoxTransmissionTypeB);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.buttonEnsure);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxTransmissionTypeA);
            this.Name = "PdoConfigForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PdoConfigForm_FormClosing);
            this.Load += new System.EventHandler(this.PdoConfigForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInhibitTimeA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventTimerA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEventTimerB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInhibitTimeB)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxTransmissionTypeA;
        private System.Windows.Forms.NumericUpDown numericUpDownInhibitTimeA;
        private System.Windows.Forms.NumericUpDown numericUpDownEventTimerA;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonEnsure;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numericUpDownEventTimerB;
        private System.Windows.Forms.NumericUpDown numericUpDownInhibitTimeB;
        private System.Windows.Forms.ComboBox comboBoxTransmissionTypeB;
        private System.Windows.Forms.Label labelPDOIndexA;
        private System.Windows.Forms.Label labelPDONameA;
        private System.Windows.Forms.Label labelDevNameA;
        private System.Windows.Forms.Label labelPDOIndexB;
        private System.Windows.Forms.Label labelPDONameB;
        private System.Windows.Forms.Label labelDevNameB;
        private System.Windows.Forms.Label labelCobIdB;
        private System.Windows.Forms.Label labelCobIdA;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
    }
}
