namespace ESTIMATE_SOFTWARE
{
    partial class PROCESSESTIMATE
    {
        /// <summary>
        /// Required designer variable. Disposed by the Dispose override in PROCESSESTIMATE.DeleteAndFields.cs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtnCRORDER = new System.Windows.Forms.RadioButton();
            this.rbtnEORDER = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtORDERNO = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.estimateDATE = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbBILLTYPE = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCUSTNAME = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtMOBILENO = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtADDRESS = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbESTATUS = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtSNO = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtDNO = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtBOX = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPCSDOZEN = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtRATE = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbGST = new System.Windows.Forms.ComboBox();
            this.btnADD = new System.Windows.Forms.Button();
            this.dgvORDER = new System.Windows.Forms.DataGridView();
            this.colSNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBOX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPCS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRATE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTOTAL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTAXCODE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTAXABLEAMT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGST = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDISCPER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDISCAMT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colACTRATE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label14 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txtTAXAMT = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtGST = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtPCKCHARGE = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtMISCELLANEOUS = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtGROSSAMT = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbSMODE = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txtREMARK = new System.Windows.Forms.TextBox();
            this.btnSAVE = new System.Windows.Forms.Button();
            this.btnSPRINT = new System.Windows.Forms.Button();
            this.btnPRINT = new System.Windows.Forms.Button();
            this.btnDELETE = new System.Windows.Forms.Button();
            this.btnNEW = new System.Windows.Forms.Button();
            this.btnCLOSE = new System.Windows.Forms.Button();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvORDER)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtnCRORDER);
            this.groupBox1.Controls.Add(this.rbtnEORDER);
            this.groupBox1.Location = new System.Drawing.Point(12, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 44);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // rbtnCRORDER
            // 
            this.rbtnCRORDER.AutoSize = true;
            this.rbtnCRORDER.Location = new System.Drawing.Point(10, 17);
            this.rbtnCRORDER.Name = "rbtnCRORDER";
            this.rbtnCRORDER.Size = new System.Drawing.Size(130, 17);
            this.rbtnCRORDER.TabIndex = 0;
            this.rbtnCRORDER.Text = "NEW ESTIMATE (F1)";
            this.rbtnCRORDER.UseVisualStyleBackColor = true;
            this.rbtnCRORDER.CheckedChanged += new System.EventHandler(this.rbtnCRORDER_CheckedChanged);
            // 
            // rbtnEORDER
            // 
            this.rbtnEORDER.AutoSize = true;
            this.rbtnEORDER.Location = new System.Drawing.Point(155, 17);
            this.rbtnEORDER.Name = "rbtnEORDER";
            this.rbtnEORDER.Size = new System.Drawing.Size(135, 17);
            this.rbtnEORDER.TabIndex = 1;
            this.rbtnEORDER.Text = "EDIT ESTIMATE (F2)";
            this.rbtnEORDER.UseVisualStyleBackColor = true;
            this.rbtnEORDER.CheckedChanged += new System.EventHandler(this.rbtnEORDER_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(325, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "ESTIMATE NO.";
            // 
            // txtORDERNO
            // 
            this.txtORDERNO.Location = new System.Drawing.Point(410, 19);
            this.txtORDERNO.Name = "txtORDERNO";
            this.txtORDERNO.ReadOnly = true;
            this.txtORDERNO.Size = new System.Drawing.Size(130, 20);
            this.txtORDERNO.TabIndex = 1;
            this.txtORDERNO.TextChanged += new System.EventHandler(this.txtORDERNO_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(553, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 31;
            this.label2.Text = "DATE";
            // 
            // estimateDATE
            // 
            this.estimateDATE.CustomFormat = "dd MMMM yyyy";
            this.estimateDATE.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.estimateDATE.Location = new System.Drawing.Point(595, 19);
            this.estimateDATE.Name = "estimateDATE";
            this.estimateDATE.Size = new System.Drawing.Size(150, 20);
            this.estimateDATE.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(758, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 32;
            this.label3.Text = "BILL TYPE";
            // 
            // cmbBILLTYPE
            // 
            this.cmbBILLTYPE.FormattingEnabled = true;
            this.cmbBILLTYPE.Location = new System.Drawing.Point(830, 19);
            this.cmbBILLTYPE.Name = "cmbBILLTYPE";
            this.cmbBILLTYPE.Size = new System.Drawing.Size(158, 21);
            this.cmbBILLTYPE.TabIndex = 3;
            this.cmbBILLTYPE.TextChanged += new System.EventHandler(this.cmbBILLTYPE_TextChanged);
            this.cmbBILLTYPE.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbBILLTYPE_KeyDown);
            this.cmbBILLTYPE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbBILLTYPE_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 13);
            this.label4.TabIndex = 33;
            this.label4.Text = "CUSTOMER NAME";
            // 
            // txtCUSTNAME
            // 
            this.txtCUSTNAME.Location = new System.Drawing.Point(118, 60);
            this.txtCUSTNAME.Name = "txtCUSTNAME";
            this.txtCUSTNAME.Size = new System.Drawing.Size(220, 20);
            this.txtCUSTNAME.TabIndex = 4;
            this.txtCUSTNAME.TextChanged += new System.EventHandler(this.txtCUSTNAME_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(350, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 13);
            this.label5.TabIndex = 34;
            this.label5.Text = "MOBILE NO.";
            // 
            // txtMOBILENO
            // 
            this.txtMOBILENO.Location = new System.Drawing.Point(425, 60);
            this.txtMOBILENO.Name = "txtMOBILENO";
            this.txtMOBILENO.Size = new System.Drawing.Size(130, 20);
            this.txtMOBILENO.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(567, 63);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 35;
            this.label6.Text = "ADDRESS";
            // 
            // txtADDRESS
            // 
            this.txtADDRESS.Location = new System.Drawing.Point(630, 60);
            this.txtADDRESS.Name = "txtADDRESS";
            this.txtADDRESS.Size = new System.Drawing.Size(160, 20);
            this.txtADDRESS.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(800, 63);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 13);
            this.label7.TabIndex = 36;
            this.label7.Text = "STATUS";
            // 
            // cmbESTATUS
            // 
            this.cmbESTATUS.FormattingEnabled = true;
            this.cmbESTATUS.Location = new System.Drawing.Point(858, 60);
            this.cmbESTATUS.Name = "cmbESTATUS";
            this.cmbESTATUS.Size = new System.Drawing.Size(130, 21);
            this.cmbESTATUS.TabIndex = 7;
            this.cmbESTATUS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbESTATUS_KeyDown);
            this.cmbESTATUS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbESTATUS_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 98);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 37;
            this.label8.Text = "S.NO.";
            // 
            // txtSNO
            // 
            this.txtSNO.Location = new System.Drawing.Point(12, 116);
            this.txtSNO.Name = "txtSNO";
            this.txtSNO.ReadOnly = true;
            this.txtSNO.Size = new System.Drawing.Size(50, 20);
            this.txtSNO.TabIndex = 8;
            this.txtSNO.TabStop = false;
            this.txtSNO.Text = "1";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(70, 98);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = "DESIGN NO. (F7)";
            // 
            // txtDNO
            // 
            this.txtDNO.Location = new System.Drawing.Point(70, 116);
            this.txtDNO.Name = "txtDNO";
            this.txtDNO.Size = new System.Drawing.Size(130, 20);
            this.txtDNO.TabIndex = 9;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(208, 98);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 13);
            this.label10.TabIndex = 39;
            this.label10.Text = "BOX";
            // 
            // txtBOX
            // 
            this.txtBOX.Location = new System.Drawing.Point(208, 116);
            this.txtBOX.Name = "txtBOX";
            this.txtBOX.Size = new System.Drawing.Size(70, 20);
            this.txtBOX.TabIndex = 10;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(286, 98);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(68, 13);
            this.label11.TabIndex = 40;
            this.label11.Text = "PCS/DOZEN";
            // 
            // txtPCSDOZEN
            // 
            this.txtPCSDOZEN.Location = new System.Drawing.Point(286, 116);
            this.txtPCSDOZEN.Name = "txtPCSDOZEN";
            this.txtPCSDOZEN.Size = new System.Drawing.Size(80, 20);
            this.txtPCSDOZEN.TabIndex = 11;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(374, 98);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(36, 13);
            this.label12.TabIndex = 41;
            this.label12.Text = "RATE";
            // 
            // txtRATE
            // 
            this.txtRATE.Location = new System.Drawing.Point(374, 116);
            this.txtRATE.Name = "txtRATE";
            this.txtRATE.Size = new System.Drawing.Size(90, 20);
            this.txtRATE.TabIndex = 12;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(472, 98);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(29, 13);
            this.label13.TabIndex = 42;
            this.label13.Text = "GST";
            // 
            // cmbGST
            // 
            this.cmbGST.FormattingEnabled = true;
            this.cmbGST.Location = new System.Drawing.Point(472, 115);
            this.cmbGST.Name = "cmbGST";
            this.cmbGST.Size = new System.Drawing.Size(140, 21);
            this.cmbGST.TabIndex = 13;
            this.cmbGST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbGST_KeyDown);
            this.cmbGST.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbGST_KeyPress);
            // 
            // btnADD
            // 
            this.btnADD.Location = new System.Drawing.Point(620, 113);
            this.btnADD.Name = "btnADD";
            this.btnADD.Size = new System.Drawing.Size(80, 25);
            this.btnADD.TabIndex = 14;
            this.btnADD.Text = "&ADD";
            this.btnADD.UseVisualStyleBackColor = true;
            this.btnADD.Click += new System.EventHandler(this.btnADD_Click);
            // 
            // dgvORDER
            // 
            this.dgvORDER.AllowUserToAddRows = false;
            this.dgvORDER.AllowUserToDeleteRows = false;
            this.dgvORDER.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvORDER.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSNO,
            this.colDNO,
            this.colBOX,
            this.colPCS,
            this.colRATE,
            this.colTOTAL,
            this.colTAXCODE,
            this.colTAXABLEAMT,
            this.colGST,
            this.colDISCPER,
            this.colDISCAMT,
            this.colACTRATE});
            this.dgvORDER.Location = new System.Drawing.Point(12, 148);
            this.dgvORDER.MultiSelect = false;
            this.dgvORDER.Name = "dgvORDER";
            this.dgvORDER.ReadOnly = true;
            this.dgvORDER.RowHeadersVisible = true;
            this.dgvORDER.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvORDER.Size = new System.Drawing.Size(976, 300);
            this.dgvORDER.TabIndex = 15;
            this.dgvORDER.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvORDER_RowHeaderMouseClick);
            this.dgvORDER.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvORDER_RowHeaderMouseClick);
            this.dgvORDER.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvORDER_DataBindingComplete);
            this.dgvORDER.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvORDER_KeyDown);
            // 
            // colSNO
            // 
            this.colSNO.HeaderText = "S.NO.";
            this.colSNO.Name = "colSNO";
            this.colSNO.ReadOnly = true;
            this.colSNO.Width = 50;
            // 
            // colDNO
            // 
            this.colDNO.HeaderText = "DESIGN NO.";
            this.colDNO.Name = "colDNO";
            this.colDNO.ReadOnly = true;
            this.colDNO.Width = 110;
            // 
            // colBOX
            // 
            this.colBOX.HeaderText = "BOX";
            this.colBOX.Name = "colBOX";
            this.colBOX.ReadOnly = true;
            this.colBOX.Width = 55;
            // 
            // colPCS
            // 
            this.colPCS.HeaderText = "PCS/DOZEN";
            this.colPCS.Name = "colPCS";
            this.colPCS.ReadOnly = true;
            this.colPCS.Width = 75;
            // 
            // colRATE
            // 
            this.colRATE.HeaderText = "RATE";
            this.colRATE.Name = "colRATE";
            this.colRATE.ReadOnly = true;
            this.colRATE.Width = 70;
            // 
            // colTOTAL
            // 
            this.colTOTAL.HeaderText = "TOTAL";
            this.colTOTAL.Name = "colTOTAL";
            this.colTOTAL.ReadOnly = true;
            this.colTOTAL.Width = 80;
            // 
            // colTAXCODE
            // 
            this.colTAXCODE.HeaderText = "TAX CODE";
            this.colTAXCODE.Name = "colTAXCODE";
            this.colTAXCODE.ReadOnly = true;
            this.colTAXCODE.Width = 90;
            // 
            // colTAXABLEAMT
            // 
            this.colTAXABLEAMT.HeaderText = "TAXABLE AMT";
            this.colTAXABLEAMT.Name = "colTAXABLEAMT";
            this.colTAXABLEAMT.ReadOnly = true;
            this.colTAXABLEAMT.Width = 90;
            // 
            // colGST
            // 
            this.colGST.HeaderText = "GST";
            this.colGST.Name = "colGST";
            this.colGST.ReadOnly = true;
            this.colGST.Width = 70;
            // 
            // colDISCPER
            // 
            this.colDISCPER.HeaderText = "DISC %";
            this.colDISCPER.Name = "colDISCPER";
            this.colDISCPER.ReadOnly = true;
            this.colDISCPER.Width = 60;
            // 
            // colDISCAMT
            // 
            this.colDISCAMT.HeaderText = "DISC AMT";
            this.colDISCAMT.Name = "colDISCAMT";
            this.colDISCAMT.ReadOnly = true;
            this.colDISCAMT.Width = 75;
            // 
            // colACTRATE
            // 
            this.colACTRATE.HeaderText = "ACT. RATE";
            this.colACTRATE.Name = "colACTRATE";
            this.colACTRATE.ReadOnly = true;
            this.colACTRATE.Width = 75;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(600, 456);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(99, 13);
            this.label14.TabIndex = 43;
            this.label14.Text = "TOTAL TAXABLE :";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label18.Location = new System.Drawing.Point(705, 456);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(32, 13);
            this.label18.TabIndex = 44;
            this.label18.Text = "0.00";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(800, 456);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(72, 13);
            this.label15.TabIndex = 45;
            this.label15.Text = "TOTAL GST :";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label19.Location = new System.Drawing.Point(878, 456);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(32, 13);
            this.label19.TabIndex = 46;
            this.label19.Text = "0.00";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 482);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(82, 13);
            this.label16.TabIndex = 47;
            this.label16.Text = "TAXABLE AMT";
            // 
            // txtTAXAMT
            // 
            this.txtTAXAMT.Location = new System.Drawing.Point(12, 500);
            this.txtTAXAMT.Name = "txtTAXAMT";
            this.txtTAXAMT.Size = new System.Drawing.Size(100, 20);
            this.txtTAXAMT.TabIndex = 16;
            this.txtTAXAMT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTAXAMT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTAXAMT_KeyPress);
            this.txtTAXAMT.Leave += new System.EventHandler(this.txtTAXAMT_Leave);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(120, 482);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(29, 13);
            this.label17.TabIndex = 48;
            this.label17.Text = "GST";
            // 
            // txtGST
            // 
            this.txtGST.Location = new System.Drawing.Point(120, 500);
            this.txtGST.Name = "txtGST";
            this.txtGST.Size = new System.Drawing.Size(100, 20);
            this.txtGST.TabIndex = 17;
            this.txtGST.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGST.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGST_KeyPress);
            this.txtGST.Leave += new System.EventHandler(this.txtGST_Leave);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(228, 482);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(55, 13);
            this.label20.TabIndex = 49;
            this.label20.Text = "PACKING";
            // 
            // txtPCKCHARGE
            // 
            this.txtPCKCHARGE.Location = new System.Drawing.Point(228, 500);
            this.txtPCKCHARGE.Name = "txtPCKCHARGE";
            this.txtPCKCHARGE.Size = new System.Drawing.Size(100, 20);
            this.txtPCKCHARGE.TabIndex = 18;
            this.txtPCKCHARGE.Text = "0.00";
            this.txtPCKCHARGE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(336, 482);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(37, 13);
            this.label21.TabIndex = 50;
            this.label21.Text = "MISC.";
            // 
            // txtMISCELLANEOUS
            // 
            this.txtMISCELLANEOUS.Location = new System.Drawing.Point(336, 500);
            this.txtMISCELLANEOUS.Name = "txtMISCELLANEOUS";
            this.txtMISCELLANEOUS.Size = new System.Drawing.Size(100, 20);
            this.txtMISCELLANEOUS.TabIndex = 19;
            this.txtMISCELLANEOUS.Text = "0.00";
            this.txtMISCELLANEOUS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMISCELLANEOUS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMISCELLANEOUS_KeyPress);
            this.txtMISCELLANEOUS.Leave += new System.EventHandler(this.txtMISCELLANEOUS_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(444, 482);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(69, 13);
            this.label22.TabIndex = 51;
            this.label22.Text = "GROSS AMT";
            // 
            // txtGROSSAMT
            // 
            this.txtGROSSAMT.Location = new System.Drawing.Point(444, 500);
            this.txtGROSSAMT.Name = "txtGROSSAMT";
            this.txtGROSSAMT.Size = new System.Drawing.Size(110, 20);
            this.txtGROSSAMT.TabIndex = 20;
            this.txtGROSSAMT.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(562, 482);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(75, 13);
            this.label23.TabIndex = 52;
            this.label23.Text = "SETTLEMENT";
            // 
            // cmbSMODE
            // 
            this.cmbSMODE.FormattingEnabled = true;
            this.cmbSMODE.Location = new System.Drawing.Point(562, 499);
            this.cmbSMODE.Name = "cmbSMODE";
            this.cmbSMODE.Size = new System.Drawing.Size(150, 21);
            this.cmbSMODE.TabIndex = 21;
            this.cmbSMODE.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbSMODE_KeyDown);
            this.cmbSMODE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbSMODE_KeyPress);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(720, 482);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(51, 13);
            this.label24.TabIndex = 53;
            this.label24.Text = "REMARK";
            // 
            // txtREMARK
            // 
            this.txtREMARK.Location = new System.Drawing.Point(720, 500);
            this.txtREMARK.Name = "txtREMARK";
            this.txtREMARK.Size = new System.Drawing.Size(268, 20);
            this.txtREMARK.TabIndex = 22;
            // 
            // btnSAVE
            // 
            this.btnSAVE.Location = new System.Drawing.Point(12, 540);
            this.btnSAVE.Name = "btnSAVE";
            this.btnSAVE.Size = new System.Drawing.Size(95, 30);
            this.btnSAVE.TabIndex = 23;
            this.btnSAVE.Text = "&SAVE";
            this.btnSAVE.UseVisualStyleBackColor = true;
            this.btnSAVE.Click += new System.EventHandler(this.btnSAVE_Click);
            // 
            // btnSPRINT
            // 
            this.btnSPRINT.Location = new System.Drawing.Point(113, 540);
            this.btnSPRINT.Name = "btnSPRINT";
            this.btnSPRINT.Size = new System.Drawing.Size(115, 30);
            this.btnSPRINT.TabIndex = 24;
            this.btnSPRINT.Text = "SAVE && PRI&NT";
            this.btnSPRINT.UseVisualStyleBackColor = true;
            this.btnSPRINT.Click += new System.EventHandler(this.btnSPRINT_Click);
            // 
            // btnPRINT
            // 
            this.btnPRINT.Location = new System.Drawing.Point(234, 540);
            this.btnPRINT.Name = "btnPRINT";
            this.btnPRINT.Size = new System.Drawing.Size(95, 30);
            this.btnPRINT.TabIndex = 25;
            this.btnPRINT.Text = "&PRINT";
            this.btnPRINT.UseVisualStyleBackColor = true;
            this.btnPRINT.Click += new System.EventHandler(this.btnPRINT_Click);
            // 
            // btnDELETE
            // 
            this.btnDELETE.Location = new System.Drawing.Point(335, 540);
            this.btnDELETE.Name = "btnDELETE";
            this.btnDELETE.Size = new System.Drawing.Size(95, 30);
            this.btnDELETE.TabIndex = 26;
            this.btnDELETE.Text = "&DELETE";
            this.btnDELETE.UseVisualStyleBackColor = true;
            this.btnDELETE.Click += new System.EventHandler(this.btnDELETE_Click);
            // 
            // btnNEW
            // 
            this.btnNEW.Location = new System.Drawing.Point(436, 540);
            this.btnNEW.Name = "btnNEW";
            this.btnNEW.Size = new System.Drawing.Size(95, 30);
            this.btnNEW.TabIndex = 27;
            this.btnNEW.Text = "NE&W";
            this.btnNEW.UseVisualStyleBackColor = true;
            this.btnNEW.Click += new System.EventHandler(this.btnNEW_Click);
            // 
            // btnCLOSE
            // 
            this.btnCLOSE.Location = new System.Drawing.Point(537, 540);
            this.btnCLOSE.Name = "btnCLOSE";
            this.btnCLOSE.Size = new System.Drawing.Size(95, 30);
            this.btnCLOSE.TabIndex = 28;
            this.btnCLOSE.Text = "&CLOSE";
            this.btnCLOSE.UseVisualStyleBackColor = true;
            this.btnCLOSE.Click += new System.EventHandler(this.btnCLOSE_Click);
            // 
            // PROCESSESTIMATE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 582);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtORDERNO);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.estimateDATE);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbBILLTYPE);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtCUSTNAME);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtMOBILENO);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtADDRESS);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cmbESTATUS);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.txtSNO);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtDNO);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtBOX);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtPCSDOZEN);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtRATE);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cmbGST);
            this.Controls.Add(this.btnADD);
            this.Controls.Add(this.dgvORDER);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.txtTAXAMT);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.txtGST);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.txtPCKCHARGE);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.txtMISCELLANEOUS);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.txtGROSSAMT);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.cmbSMODE);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.txtREMARK);
            this.Controls.Add(this.btnSAVE);
            this.Controls.Add(this.btnSPRINT);
            this.Controls.Add(this.btnPRINT);
            this.Controls.Add(this.btnDELETE);
            this.Controls.Add(this.btnNEW);
            this.Controls.Add(this.btnCLOSE);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "PROCESSESTIMATE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PROCESS ESTIMATE";
            this.Load += new System.EventHandler(this.PROCESSESTIMATE_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PROCESSESTIMATE_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvORDER)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtnCRORDER;
        private System.Windows.Forms.RadioButton rbtnEORDER;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtORDERNO;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker estimateDATE;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbBILLTYPE;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCUSTNAME;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtMOBILENO;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtADDRESS;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbESTATUS;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtSNO;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtDNO;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtBOX;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtPCSDOZEN;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtRATE;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbGST;
        private System.Windows.Forms.Button btnADD;
        private System.Windows.Forms.DataGridView dgvORDER;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBOX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPCS;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRATE;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTOTAL;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTAXCODE;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTAXABLEAMT;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGST;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDISCPER;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDISCAMT;
        private System.Windows.Forms.DataGridViewTextBoxColumn colACTRATE;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtTAXAMT;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtGST;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtPCKCHARGE;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtMISCELLANEOUS;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtGROSSAMT;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cmbSMODE;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtREMARK;
        private System.Windows.Forms.Button btnSAVE;
        private System.Windows.Forms.Button btnSPRINT;
        private System.Windows.Forms.Button btnPRINT;
        private System.Windows.Forms.Button btnDELETE;
        private System.Windows.Forms.Button btnNEW;
        private System.Windows.Forms.Button btnCLOSE;
        private System.Windows.Forms.ToolTip tooltip;

        // data access
        private System.Data.SqlClient.SqlConnection con;
        private System.Data.SqlClient.SqlCommand cmd;
        private System.Data.SqlClient.SqlCommand cmdBID;
        private System.Data.SqlClient.SqlCommand cmdRID;
        private System.Data.SqlClient.SqlDataAdapter da;
        private System.Data.DataSet ds;
        private System.Data.DataSet dsCUST;
        private System.Data.DataTable dt;
        private System.Data.SqlClient.SqlDataReader reader;

        // working year, firm, today's date ("dd MMMM yyyy") and the estimate type handed to the reports
        private string session, firm, date, esttype;
        // -1: no grid row picked for editing
        private int index = -1;
        private int rowindex, row, count, ocopies;
        private string price;
        private double tvalue, getbox, getqty, totbox, totqty, gst, taxableamt;
        private double calTaxAmt, calVAT, calVAT1, calVAT2, value, values, round, round1, round2, round3;
        // tax settings of the code in cmbGST, loaded by GetVAT
        private string cumtype, taxon, taxon1, stax, stax1, taxtype, taxod;
        private double vat, vat1, vat2, roundtax;
        // overall discount percent (appSettings "ovadisc")
        private double ovadisc;
        // packing, GST and miscellaneous as the miscellaneous box's Leave last wrote them, discounted
        private string discpck, discgst, discmisc;
        private string getsettmode, settmode, cashpayment, bchand1, ccredit, custcredit, cheque, tranamt, paytm, settamount;
        private string prefno, oheader, ofooter;
    }
}
