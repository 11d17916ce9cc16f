namespace quariTra
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.dsMBRegs = new System.Data.DataSet();
            this.MbPollRegs = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dgvCurrent = new System.Windows.Forms.DataGridView();
            this.Val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbAutoRefresh = new System.Windows.Forms.CheckBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.lblSerial = new System.Windows.Forms.Label();
            this.tmrLiveData = new System.Windows.Forms.Timer(this.components);
            this.cbLogger = new System.Windows.Forms.CheckBox();
            this.tbLogFileName = new System.Windows.Forms.TextBox();
            this.btnLogBrowse = new System.Windows.Forms.Button();
            this.tbCol1 = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.lblSSLines = new System.Windows.Forms.Label();
            this.btnAvgReset = new System.Windows.Forms.Button();
            this.tbAvgReset = new System.Windows.Forms.TextBox();
            this.cbBeeper = new System.Windows.Forms.CheckBox();
            this.tabCtrlSettings = new System.Windows.Forms.TabControl();
            this.tbConnect = new System.Windows.Forms.TabPage();
            this.btnScanSerial = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbMBid = new System.Windows.Forms.ComboBox();
            this.cbBaud = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.lblLines = new System.Windows.Forms.Label();
            this.dgvLog = new System.Windows.Forms.DataGridView();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dsMBRegs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MbPollRegs)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCurrent)).BeginInit();
            this.tabCtrlSettings.SuspendLayout();
            this.tbConnect.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).BeginInit();
            this.SuspendLayout();
            // 
            // dsMBRegs
            // 
            this.dsMBRegs.DataSetName = "NewDataSet";
            this.dsMBRegs.Tables.AddRange(new System.Data.DataTable[] {
            this.MbPollRegs});
            // 
            // MbPollRegs
            // 
            this.MbPollRegs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.MbPollRegs.TableName = "MbPollRegs";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Reg";
            this.dataColumn1.DataType = typeof(short);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Name";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButton1,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 621);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1052, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearToolStripMenuItem});
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(32, 20);
            this.toolStripSplitButton1.Text = "toolStripSplitButton1";
            this.toolStripSplitButton1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(136, 17);
            this.toolStripStatusLabel1.Text = "Connect/Discover First...";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dgvCurrent);
            this.groupBox2.Controls.Add(this.cbAutoRefresh);
            this.groupBox2.Controls.Add(this.lblLocation);
            this.groupBox2.Controls.Add(this.lblSerial);
            this.groupBox2.Location = new System.Drawing.Point(858, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(183, 233);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Current Values";
            // 
            // dgvCurrent
            // 
            this.dgvCurrent.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCurrent.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Val,
            this.Unit});
            this.dgvCurrent.Location = new System.Drawing.Point(6, 32);
            this.dgvCurrent.Name = "dgvCurrent";
            this.dgvCurrent.RowHeadersVisible = false;
            this.dgvCurrent.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvCurrent.Size = new System.Drawing.Size(177, 439);
            this.dgvCurrent.TabIndex = 12;
            // 
            // Val
            // 
            this.Val.HeaderText = "Value";
            this.Val.Name = "Val";
            this.Val.Width = 25;
            // 
            // Unit
            // 
            this.Unit.HeaderText = "Units";
            this.Unit.Name = "Unit";
            // 
            // cbAutoRefresh
            // 
            this.cbAutoRefresh.AutoSize = true;
            this.cbAutoRefresh.Checked = true;
            this.cbAutoRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoRefresh.Location = new System.Drawing.Point(158, 16);
            this.cbAutoRefresh.Name = "cbAutoRefresh";
            this.cbAutoRefresh.Size = new System.Drawing.Size(15, 14);
            this.cbAutoRefresh.TabIndex = 11;
            this.cbAutoRefresh.UseVisualStyleBackColor = true;
            this.cbAutoRefresh.CheckedChanged += new System.EventHandler(this.cbAutoRefresh_CheckedChanged);
            // 
            // lblLocation
            // 
            this.lblLocation.AutoSize = true;
            this.lblLocation.Location = new System.Drawing.Point(43, 16);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(44, 13);
            this.lblLocation.TabIndex = 8;
            this.lblLocation.Text = "location";
            this.lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(6, 16);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(31, 13);
            this.lblSerial.TabIndex = 8;
            this.lblSerial.Text = "serial";
            this.lblSerial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tmrLiveData
            // 
            this.tmrLiveData.Interval = 200;
            this.tmrLiveData.Tick += new System.EventHandler(this.tmrLiveData_Tick);
            // 
            // cbLogger
            // 
            this.cbLogger.AutoSize = true;
            this.cbLogger.Location = new System.Drawing.Point(12, 24);
            this.cbLogger.Name = "cbLogger";
            this.cbLogger.Size = new System.Drawing.Size(15, 14);
            this.cbLogger.TabIndex = 23;
            this.cbLogger.UseVisualStyleBackColor = true;
            this.cbLogger.CheckedChanged += new System.EventHandler(this.cbLogger_CheckedChanged);
            // 
            // tbLogFileName
            // 
            this.tbLogFileName.Location = new System.Drawing.Point(69, 22);
            this.tbLogFileName.Name = "tbLogFileName";
            this.tbLogFileName.Size = new System.Drawing.Size(735, 20);
            this.tbLogFileName.TabIndex = 24;
            // 
            // btnLogBrowse
            // 
            this.btnLogBrowse.Location = new System.Drawing.Point(33, 19);
            this.btnLogBrowse.Name = "btnLogBrowse";
            this.btnLogBrowse.Size = new System.Drawing.Size(30, 23);
            this.btnLogBrowse.TabIndex = 25;
            this.btnLogBrowse.Text = "...";
            this.btnLogBrowse.UseVisualStyleBackColor = true;
            this.btnLogBrowse.Click += new System.EventHandler(this.btnLogBrowse_Click);
            // 
            // tbCol1
            // 
            this.tbCol1.Location = new System.Drawing.Point(49, 66);
            this.tbCol1.Name = "tbCol1";
            this.tbCol1.Size = new System.Drawing.Size(141, 20);
            this.tbCol1.TabIndex = 26;
            this.tbCol1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.enter_validates_handler);
            this.tbCol1.Validated += new System.EventHandler(this.tbCol1_Validated);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(15, 69);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(31, 13);
            this.label25.TabIndex = 27;
            this.label25.Text = "Col1:";
            // 
            // lblSSLines
            // 
            this.lblSSLines.AutoSize = true;
            this.lblSSLines.Location = new System.Drawing.Point(46, 50);
            this.lblSSLines.Name = "lblSSLines";
            this.lblSSLines.Size = new System.Drawing.Size(114, 13);
            this.lblSSLines.TabIndex = 28;
            this.lblSSLines.Text = "Steady State Lines: 33";
            // 
            // btnAvgReset
            // 
            this.btnAvgReset.Location = new System.Drawing.Point(864, 595);
            this.btnAvgReset.Name = "btnAvgReset";
            this.btnAvgReset.Size = new System.Drawing.Size(75, 23);
            this.btnAvgReset.TabIndex = 29;
            this.btnAvgReset.Text = "ResetAvg";
            this.btnAvgReset.UseVisualStyleBackColor = true;
            this.btnAvgReset.Click += new System.EventHandler(this.btnAvgReset_Click);
            // 
            // tbAvgReset
            // 
            this.tbAvgReset.Location = new System.Drawing.Point(945, 597);
            this.tbAvgReset.Name = "tbAvgReset";
            this.tbAvgReset.Size = new System.Drawing.Size(63, 20);
            this.tbAvgReset.TabIndex = 30;
            this.tbAvgReset.Text = "0";
            // 
            // cbBeeper
            // 
            this.cbBeeper.AutoSize = true;
            this.cbBeeper.Location = new System.Drawing.Point(12, 559);
            this.cbBeeper.Name = "cbBeeper";
            this.cbBeeper.Size = new System.Drawing.Size(90, 17);
            this.cbBeeper.TabIndex = 32;
            this.cbBeeper.Text = "Beep on error";
            this.cbBeeper.UseVisualStyleBackColor = true;
            // 
            // tabCtrlSettings
            // 
            this.tabCtrlSettings.Controls.Add(this.tbConnect);
            this.tabCtrlSettings.Controls.Add(this.tabPage1);
            this.tabCtrlSettings.Location = new System.Drawing.Point(12, 12);
            this.tabCtrlSettings.Name = "tabCtrlSettings";
            this.tabCtrlSettings.SelectedIndex = 0;
            this.tabCtrlSettings.Size = new System.Drawing.Size(858, 541);
            this.tabCtrlSettings.TabIndex = 5;
            // 
            // tbConnect
            // 
            this.tbConnect.Controls.Add(this.btnScanSerial);
            this.tbConnect.Controls.Add(this.btnConnect);
            this.tbConnect.Controls.Add(this.btnScan);
            this.tbConnect.Controls.Add(this.label1);
            this.tbConnect.Controls.Add(this.label2);
            this.tbConnect.Controls.Add(this.cbMBid);
            this.tbConnect.Controls.Add(this.cbBaud);
            this.tbConnect.Controls.Add(this.label13);
            this.tbConnect.Controls.Add(this.cbPort);
            this.tbConnect.Location = new System.Drawing.Point(4, 22);
            this.tbConnect.Name = "tbConnect";
            this.tbConnect.Size = new System.Drawing.Size(850, 515);
            this.tbConnect.TabIndex = 4;
            this.tbConnect.Text = "Connect";
            this.tbConnect.UseVisualStyleBackColor = true;
            // 
            // btnScanSerial
            // 
            this.btnScanSerial.Location = new System.Drawing.Point(9, 65);
            this.btnScanSerial.Name = "btnScanSerial";
            this.btnScanSerial.Size = new System.Drawing.Size(77, 25);
            this.btnScanSerial.TabIndex = 3;
            this.btnScanSerial.Text = "Scan";
            this.btnScanSerial.UseVisualStyleBackColor = true;
            this.btnScanSerial.Click += new System.EventHandler(this.btnScanSerial_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(134, 94);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(81, 23);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(134, 65);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(81, 23);
            this.btnScan.TabIndex = 2;
            this.btnScan.Text = "Discover";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-2, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(76, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 0;
            // 
            // cbMBid
            // 
            this.cbMBid.DropDownHeight = 212;
            this.cbMBid.FormattingEnabled = true;
            this.cbMBid.IntegralHeight = false;
            this.cbMBid.Items.AddRange(new object[] {
            "42"});
            this.cbMBid.Location = new System.Drawing.Point(215, 38);
            this.cbMBid.Name = "cbMBid";
            this.cbMBid.Size = new System.Drawing.Size(220, 21);
            this.cbMBid.TabIndex = 1;
            // 
            // cbBaud
            // 
            this.cbBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBaud.FormattingEnabled = true;
            this.cbBaud.Items.AddRange(new object[] {
            "115200",
            "57600",
            "38400",
            "19200",
            "9600",
            "4800",
            "1200"});
            this.cbBaud.Location = new System.Drawing.Point(137, 38);
            this.cbBaud.Name = "cbBaud";
            this.cbBaud.Size = new System.Drawing.Size(69, 21);
            this.cbBaud.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(154, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(0, 13);
            this.label13.TabIndex = 0;
            // 
            // cbPort
            // 
            this.cbPort.FormattingEnabled = true;
            this.cbPort.Items.AddRange(new object[] {
            "COM1",
            "COM6"});
            this.cbPort.Location = new System.Drawing.Point(1, 38);
            this.cbPort.Name = "cbPort";
            this.cbPort.Size = new System.Drawing.Size(130, 21);
            this.cbPort.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.btnNext);
            this.tabPage1.Controls.Add(this.lblLines);
            this.tabPage1.Controls.Add(this.dgvLog);
            this.tabPage1.Controls.Add(this.btnSave);
            this.tabPage1.Controls.Add(this.btnClear);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.tbLogFileName);
            this.tabPage1.Controls.Add(this.lblSSLines);
            this.tabPage1.Controls.Add(this.cbLogger);
            this.tabPage1.Controls.Add(this.btnLogBrowse);
            this.tabPage1.Controls.Add(this.label25);
            this.tabPage1.Controls.Add(this.tbCol1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(850, 515);
            this.tabPage1.TabIndex = 5;
            this.tabPage1.Text = "Datalogging";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(166, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(24, 13);
            this.label5.TabIndex = 33;
            this.label5.Text = "/25";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(196, 48);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(98, 41);
            this.btnNext.TabIndex = 32;
            this.btnNext.Text = "Please Wait...";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblLines
            // 
            this.lblLines.AutoSize = true;
            this.lblLines.Location = new System.Drawing.Point(629, 69);
            this.lblLines.Name = "lblLines";
            this.lblLines.Size = new System.Drawing.Size(79, 13);
            this.lblLines.TabIndex = 31;
            this.lblLines.Text = "Lines: 10/5000";
            // 
            // dgvLog
            // 
            this.dgvLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLog.Location = new System.Drawing.Point(12, 92);
            this.dgvLog.Name = "dgvLog";
            this.dgvLog.Size = new System.Drawing.Size(832, 417);
            this.dgvLog.TabIndex = 30;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(784, 63);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(52, 24);
            this.btnSave.TabIndex = 29;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(726, 63);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(52, 24);
            this.btnClear.TabIndex = 29;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(46, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 27;
            this.label4.Text = "Filename";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "R/T";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1052, 643);
            this.Controls.Add(this.cbBeeper);
            this.Controls.Add(this.tbAvgReset);
            this.Controls.Add(this.btnAvgReset);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabCtrlSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "Form1";
            this.Text = "i-captor Logger+ v0.9";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dsMBRegs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MbPollRegs)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCurrent)).EndInit();
            this.tabCtrlSettings.ResumeLayout(false);
            this.tbConnect.ResumeLayout(false);
            this.tbConnect.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLog)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Data.DataSet dsMBRegs;
        private System.Data.DataTable MbPollRegs;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.Label lblSerial;
        private System.Windows.Forms.CheckBox cbAutoRefresh;
        private System.Windows.Forms.Timer tmrLiveData;
        private System.Windows.Forms.DataGridViewTextBoxColumn MBReg;
        private System.Windows.Forms.DataGridViewTextBoxColumn cName;
        private System.Windows.Forms.DataGridViewTextBoxColumn utag;
        private System.Windows.Forms.DataGridView dgvCurrent;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Val;
        private System.Windows.Forms.DataGridViewTextBoxColumn Unit;
        private System.Windows.Forms.DataGridViewTextBoxColumn mBRegDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tagDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dTDataGridViewTextBoxColumn;
        private System.Windows.Forms.CheckBox cbLogger;
        private System.Windows.Forms.TextBox tbLogFileName;
        private System.Windows.Forms.Button btnLogBrowse;
        private System.Windows.Forms.TextBox tbCol1;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label lblSSLines;
        private System.Windows.Forms.Button btnAvgReset;
        private System.Windows.Forms.TextBox tbAvgReset;
        private System.Windows.Forms.CheckBox cbBeeper;
        private System.Windows.Forms.TabControl tabCtrlSettings;
        private System.Windows.Forms.TabPage tbConnect;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbMBid;
        private System.Windows.Forms.ComboBox cbBaud;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cbPort;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.DataGridView dgvLog;
        private System.Windows.Forms.Label lblLines;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnScanSerial;
    }
}
