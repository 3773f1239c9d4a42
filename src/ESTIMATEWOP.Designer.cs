using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATEWOP : System.Windows.Forms.Form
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripClose = new System.Windows.Forms.ToolStripButton();
            this.rbtnCRORDER = new System.Windows.Forms.RadioButton();
            this.rbtnEORDER = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtORDERNO = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.estimateDATE = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbBILLTYPE = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbESTATUS = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCUSTNAME = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtMOBILENO = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtADDRESS = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblBALANCE = new System.Windows.Forms.Label();
            this.btnCCLOSE = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.txtSNO = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtPARTICULAR = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtDNO = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtBOX = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtPCSDOZEN = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtPRICE = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtDISCPER = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtNETPRICE = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbGST = new System.Windows.Forms.ComboBox();
            this.btnADD = new System.Windows.Forms.Button();
            this.dgvORDER = new System.Windows.Forms.DataGridView();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.txtTAXAMT = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtGST = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txtPCKCHARGE = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtMISCELLANEOUS = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.txtGROSSAMT = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cmbSMODE = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtREMARK = new System.Windows.Forms.TextBox();
            this.btnSAVE = new System.Windows.Forms.Button();
            this.btnSPRINT = new System.Windows.Forms.Button();
            this.btnPRINT = new System.Windows.Forms.Button();
            this.btnNEW = new System.Windows.Forms.Button();
            this.btnCLOSE = new System.Windows.Forms.Button();
            this.SNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Particular = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DNO = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Box = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PCS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PreRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LDiscPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LDiscAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Total = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TaxCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TaxableAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GST = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiscPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiscAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvORDER)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripNew,
            this.toolStripClose});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1014, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripNew
            // 
            this.toolStripNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripNew.Name = "toolStripNew";
            this.toolStripNew.Text = "New";
            this.toolStripNew.Click += new System.EventHandler(this.toolStripNew_Click);
            // 
            // toolStripClose
            // 
            this.toolStripClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripClose.Name = "toolStripClose";
            this.toolStripClose.Text = "Close";
            this.toolStripClose.Click += new System.EventHandler(this.toolStripClose_Click);
            // 
            // rbtnCRORDER
            // 
            this.rbtnCRORDER.AutoSize = true;
            this.rbtnCRORDER.Location = new System.Drawing.Point(12, 36);
            this.rbtnCRORDER.Name = "rbtnCRORDER";
            this.rbtnCRORDER.Size = new System.Drawing.Size(75, 17);
            this.rbtnCRORDER.Text = "New (F1)";
            this.rbtnCRORDER.TabIndex = 1;
            this.rbtnCRORDER.CheckedChanged += new System.EventHandler(this.rbtnCRORDER_CheckedChanged);
            // 
            // rbtnEORDER
            // 
            this.rbtnEORDER.AutoSize = true;
            this.rbtnEORDER.Location = new System.Drawing.Point(100, 36);
            this.rbtnEORDER.Name = "rbtnEORDER";
            this.rbtnEORDER.Size = new System.Drawing.Size(75, 17);
            this.rbtnEORDER.Text = "Edit (F2)";
            this.rbtnEORDER.TabIndex = 2;
            this.rbtnEORDER.CheckedChanged += new System.EventHandler(this.rbtnEORDER_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(240, 39);
            this.label1.Name = "label1";
            this.label1.Text = "Order No.";
            this.label1.TabIndex = 3;
            // 
            // txtORDERNO
            // 
            this.txtORDERNO.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtORDERNO.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtORDERNO.Location = new System.Drawing.Point(305, 36);
            this.txtORDERNO.Name = "txtORDERNO";
            this.txtORDERNO.ReadOnly = true;
            this.txtORDERNO.Size = new System.Drawing.Size(100, 20);
            this.txtORDERNO.TabIndex = 4;
            this.txtORDERNO.TextChanged += new System.EventHandler(this.txtORDERNO_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(420, 39);
            this.label2.Name = "label2";
            this.label2.Text = "Date";
            this.label2.TabIndex = 5;
            // 
            // estimateDATE
            // 
            this.estimateDATE.CustomFormat = "dd MMMM yyyy";
            this.estimateDATE.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.estimateDATE.Location = new System.Drawing.Point(455, 36);
            this.estimateDATE.Name = "estimateDATE";
            this.estimateDATE.Size = new System.Drawing.Size(150, 20);
            this.estimateDATE.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(620, 39);
            this.label3.Name = "label3";
            this.label3.Text = "Bill Type";
            this.label3.TabIndex = 7;
            // 
            // cmbBILLTYPE
            // 
            this.cmbBILLTYPE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBILLTYPE.FormattingEnabled = true;
            this.cmbBILLTYPE.Items.AddRange(new object[] {
            "NET",
            "DISCOUNT"});
            this.cmbBILLTYPE.Location = new System.Drawing.Point(680, 36);
            this.cmbBILLTYPE.Name = "cmbBILLTYPE";
            this.cmbBILLTYPE.Size = new System.Drawing.Size(90, 21);
            this.cmbBILLTYPE.TabIndex = 8;
            this.cmbBILLTYPE.SelectedIndexChanged += new System.EventHandler(this.cmbBILLTYPE_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(785, 39);
            this.label4.Name = "label4";
            this.label4.Text = "Status";
            this.label4.TabIndex = 9;
            // 
            // cmbESTATUS
            // 
            this.cmbESTATUS.FormattingEnabled = true;
            this.cmbESTATUS.Items.AddRange(new object[] {
            "Paid",
            "Pending",
            "Cancel",
            "Ready",
            "Complete"});
            this.cmbESTATUS.Location = new System.Drawing.Point(830, 36);
            this.cmbESTATUS.Name = "cmbESTATUS";
            this.cmbESTATUS.Size = new System.Drawing.Size(110, 21);
            this.cmbESTATUS.TabIndex = 10;
            this.cmbESTATUS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbESTATUS_KeyDown);
            this.cmbESTATUS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbESTATUS_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 73);
            this.label5.Name = "label5";
            this.label5.Text = "Customer";
            this.label5.TabIndex = 11;
            // 
            // txtCUSTNAME
            // 
            this.txtCUSTNAME.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtCUSTNAME.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtCUSTNAME.Location = new System.Drawing.Point(70, 70);
            this.txtCUSTNAME.Name = "txtCUSTNAME";
            this.txtCUSTNAME.Size = new System.Drawing.Size(220, 20);
            this.txtCUSTNAME.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(305, 73);
            this.label6.Name = "label6";
            this.label6.Text = "Mobile";
            this.label6.TabIndex = 13;
            // 
            // txtMOBILENO
            // 
            this.txtMOBILENO.Location = new System.Drawing.Point(350, 70);
            this.txtMOBILENO.Name = "txtMOBILENO";
            this.txtMOBILENO.Size = new System.Drawing.Size(120, 20);
            this.txtMOBILENO.TabIndex = 14;
            this.txtMOBILENO.TextChanged += new System.EventHandler(this.txtMOBILENO_TextChanged);
            this.txtMOBILENO.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMOBILENO_KeyPress);
            this.txtMOBILENO.Leave += new System.EventHandler(this.txtMOBILENO_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(485, 73);
            this.label7.Name = "label7";
            this.label7.Text = "Address";
            this.label7.TabIndex = 15;
            // 
            // txtADDRESS
            // 
            this.txtADDRESS.Location = new System.Drawing.Point(540, 70);
            this.txtADDRESS.Name = "txtADDRESS";
            this.txtADDRESS.Size = new System.Drawing.Size(260, 20);
            this.txtADDRESS.TabIndex = 16;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(815, 73);
            this.label8.Name = "label8";
            this.label8.Text = "Balance";
            this.label8.TabIndex = 17;
            // 
            // lblBALANCE
            // 
            this.lblBALANCE.AutoSize = true;
            this.lblBALANCE.Location = new System.Drawing.Point(865, 73);
            this.lblBALANCE.Name = "lblBALANCE";
            this.lblBALANCE.Text = "0.00";
            this.lblBALANCE.TabIndex = 18;
            // 
            // btnCCLOSE
            // 
            this.btnCCLOSE.Location = new System.Drawing.Point(940, 68);
            this.btnCCLOSE.Name = "btnCCLOSE";
            this.btnCCLOSE.Size = new System.Drawing.Size(62, 23);
            this.btnCCLOSE.Text = "EXIT";
            this.btnCCLOSE.UseVisualStyleBackColor = true;
            this.btnCCLOSE.TabIndex = 19;
            this.btnCCLOSE.Click += new System.EventHandler(this.btnCCLOSE_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 105);
            this.label9.Name = "label9";
            this.label9.Text = "S.No";
            this.label9.TabIndex = 20;
            // 
            // txtSNO
            // 
            this.txtSNO.Location = new System.Drawing.Point(12, 122);
            this.txtSNO.Name = "txtSNO";
            this.txtSNO.ReadOnly = true;
            this.txtSNO.TabStop = false;
            this.txtSNO.Size = new System.Drawing.Size(40, 20);
            this.txtSNO.Text = "1";
            this.txtSNO.TabIndex = 21;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(57, 105);
            this.label10.Name = "label10";
            this.label10.Text = "Particular";
            this.label10.TabIndex = 22;
            // 
            // txtPARTICULAR
            // 
            this.txtPARTICULAR.Location = new System.Drawing.Point(57, 122);
            this.txtPARTICULAR.Name = "txtPARTICULAR";
            this.txtPARTICULAR.Size = new System.Drawing.Size(200, 20);
            this.txtPARTICULAR.TabIndex = 23;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(262, 105);
            this.label11.Name = "label11";
            this.label11.Text = "D.No";
            this.label11.TabIndex = 24;
            // 
            // txtDNO
            // 
            this.txtDNO.Location = new System.Drawing.Point(262, 122);
            this.txtDNO.Name = "txtDNO";
            this.txtDNO.Size = new System.Drawing.Size(80, 20);
            this.txtDNO.TabIndex = 25;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(347, 105);
            this.label12.Name = "label12";
            this.label12.Text = "Box";
            this.label12.TabIndex = 26;
            // 
            // txtBOX
            // 
            this.txtBOX.Location = new System.Drawing.Point(347, 122);
            this.txtBOX.Name = "txtBOX";
            this.txtBOX.Size = new System.Drawing.Size(60, 20);
            this.txtBOX.TabIndex = 27;
            this.txtBOX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBOX_KeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(412, 105);
            this.label13.Name = "label13";
            this.label13.Text = "Pcs";
            this.label13.TabIndex = 28;
            // 
            // txtPCSDOZEN
            // 
            this.txtPCSDOZEN.Location = new System.Drawing.Point(412, 122);
            this.txtPCSDOZEN.Name = "txtPCSDOZEN";
            this.txtPCSDOZEN.Size = new System.Drawing.Size(60, 20);
            this.txtPCSDOZEN.TabIndex = 29;
            this.txtPCSDOZEN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPCSDOZEN_KeyPress);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(477, 105);
            this.label14.Name = "label14";
            this.label14.Text = "Price";
            this.label14.TabIndex = 30;
            // 
            // txtPRICE
            // 
            this.txtPRICE.Location = new System.Drawing.Point(477, 122);
            this.txtPRICE.Name = "txtPRICE";
            this.txtPRICE.Size = new System.Drawing.Size(80, 20);
            this.txtPRICE.TabIndex = 31;
            this.txtPRICE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRATE_KeyPress);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(562, 105);
            this.label15.Name = "label15";
            this.label15.Text = "Disc %";
            this.label15.TabIndex = 32;
            // 
            // txtDISCPER
            // 
            this.txtDISCPER.Location = new System.Drawing.Point(562, 122);
            this.txtDISCPER.Name = "txtDISCPER";
            this.txtDISCPER.Size = new System.Drawing.Size(60, 20);
            this.txtDISCPER.TabIndex = 33;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(627, 105);
            this.label16.Name = "label16";
            this.label16.Text = "Net Price";
            this.label16.TabIndex = 34;
            // 
            // txtNETPRICE
            // 
            this.txtNETPRICE.Location = new System.Drawing.Point(627, 122);
            this.txtNETPRICE.Name = "txtNETPRICE";
            this.txtNETPRICE.ReadOnly = true;
            this.txtNETPRICE.TabStop = false;
            this.txtNETPRICE.Size = new System.Drawing.Size(80, 20);
            this.txtNETPRICE.TabIndex = 35;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(712, 105);
            this.label17.Name = "label17";
            this.label17.Text = "GST";
            this.label17.TabIndex = 36;
            // 
            // cmbGST
            // 
            this.cmbGST.FormattingEnabled = true;
            this.cmbGST.Location = new System.Drawing.Point(712, 122);
            this.cmbGST.Name = "cmbGST";
            this.cmbGST.Size = new System.Drawing.Size(110, 21);
            this.cmbGST.TabIndex = 37;
            this.cmbGST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbGST_KeyDown);
            this.cmbGST.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbGST_KeyPress);
            // 
            // btnADD
            // 
            this.btnADD.Location = new System.Drawing.Point(827, 121);
            this.btnADD.Name = "btnADD";
            this.btnADD.Size = new System.Drawing.Size(70, 23);
            this.btnADD.Text = "ADD";
            this.btnADD.UseVisualStyleBackColor = true;
            this.btnADD.TabIndex = 38;
            this.btnADD.Click += new System.EventHandler(this.btnADD_Click);
            // 
            // dgvORDER
            // 
            this.dgvORDER.AllowUserToAddRows = false;
            this.dgvORDER.AllowUserToDeleteRows = false;
            this.dgvORDER.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvORDER.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SNo,
            this.Particular,
            this.DNO,
            this.Box,
            this.PCS,
            this.PreRate,
            this.LDiscPer,
            this.LDiscAmt,
            this.Rate,
            this.Total,
            this.TaxCode,
            this.TaxableAmt,
            this.GST,
            this.DiscPer,
            this.DiscAmt,
            this.ActRate});
            this.dgvORDER.Location = new System.Drawing.Point(12, 152);
            this.dgvORDER.Name = "dgvORDER";
            this.dgvORDER.MultiSelect = false;
            this.dgvORDER.ReadOnly = true;
            this.dgvORDER.RowHeadersVisible = true;
            this.dgvORDER.RowHeadersWidth = 30;
            this.dgvORDER.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvORDER.Size = new System.Drawing.Size(990, 300);
            this.dgvORDER.TabIndex = 39;
            this.dgvORDER.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvORDER_RowHeaderMouseClick);
            this.dgvORDER.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvORDER_RowHeaderMouseClick);
            this.dgvORDER.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvORDER_KeyDown);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(700, 460);
            this.label20.Name = "label20";
            this.label20.Text = "Taxable :";
            this.label20.TabIndex = 40;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(760, 460);
            this.label18.Name = "label18";
            this.label18.Text = "0.00";
            this.label18.TabIndex = 41;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(850, 460);
            this.label21.Name = "label21";
            this.label21.Text = "GST :";
            this.label21.TabIndex = 42;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(890, 460);
            this.label19.Name = "label19";
            this.label19.Text = "0.00";
            this.label19.TabIndex = 43;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(12, 485);
            this.label22.Name = "label22";
            this.label22.Text = "Tax Amt";
            this.label22.TabIndex = 44;
            // 
            // txtTAXAMT
            // 
            this.txtTAXAMT.Location = new System.Drawing.Point(12, 502);
            this.txtTAXAMT.Name = "txtTAXAMT";
            this.txtTAXAMT.Size = new System.Drawing.Size(100, 20);
            this.txtTAXAMT.TabIndex = 45;
            this.txtTAXAMT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTAXAMT_KeyPress);
            this.txtTAXAMT.Leave += new System.EventHandler(this.txtTAXAMT_Leave);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(117, 485);
            this.label23.Name = "label23";
            this.label23.Text = "GST";
            this.label23.TabIndex = 46;
            // 
            // txtGST
            // 
            this.txtGST.Location = new System.Drawing.Point(117, 502);
            this.txtGST.Name = "txtGST";
            this.txtGST.Size = new System.Drawing.Size(100, 20);
            this.txtGST.TabIndex = 47;
            this.txtGST.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGST_KeyPress);
            this.txtGST.Leave += new System.EventHandler(this.txtGST_Leave);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(222, 485);
            this.label24.Name = "label24";
            this.label24.Text = "Packing";
            this.label24.TabIndex = 48;
            // 
            // txtPCKCHARGE
            // 
            this.txtPCKCHARGE.Location = new System.Drawing.Point(222, 502);
            this.txtPCKCHARGE.Name = "txtPCKCHARGE";
            this.txtPCKCHARGE.Size = new System.Drawing.Size(100, 20);
            this.txtPCKCHARGE.TabIndex = 49;
            this.txtPCKCHARGE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPCKCHARGE_KeyPress);
            this.txtPCKCHARGE.Leave += new System.EventHandler(this.txtPCKCHARGE_Leave);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(327, 485);
            this.label25.Name = "label25";
            this.label25.Text = "Misc";
            this.label25.TabIndex = 50;
            // 
            // txtMISCELLANEOUS
            // 
            this.txtMISCELLANEOUS.Location = new System.Drawing.Point(327, 502);
            this.txtMISCELLANEOUS.Name = "txtMISCELLANEOUS";
            this.txtMISCELLANEOUS.Size = new System.Drawing.Size(100, 20);
            this.txtMISCELLANEOUS.TabIndex = 51;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(432, 485);
            this.label26.Name = "label26";
            this.label26.Text = "Gross";
            this.label26.TabIndex = 52;
            // 
            // txtGROSSAMT
            // 
            this.txtGROSSAMT.Location = new System.Drawing.Point(432, 502);
            this.txtGROSSAMT.Name = "txtGROSSAMT";
            this.txtGROSSAMT.Size = new System.Drawing.Size(110, 20);
            this.txtGROSSAMT.TabIndex = 53;
            this.txtGROSSAMT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGROSSAMT_KeyPress);
            this.txtGROSSAMT.Leave += new System.EventHandler(this.txtGROSSAMT_Leave);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(547, 485);
            this.label27.Name = "label27";
            this.label27.Text = "Sett. Mode";
            this.label27.TabIndex = 54;
            // 
            // cmbSMODE
            // 
            this.cmbSMODE.FormattingEnabled = true;
            this.cmbSMODE.Location = new System.Drawing.Point(547, 502);
            this.cmbSMODE.Name = "cmbSMODE";
            this.cmbSMODE.Size = new System.Drawing.Size(150, 21);
            this.cmbSMODE.TabIndex = 55;
            this.cmbSMODE.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbSMODE_KeyDown);
            this.cmbSMODE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbSMODE_KeyPress);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(702, 485);
            this.label28.Name = "label28";
            this.label28.Text = "Remark";
            this.label28.TabIndex = 56;
            // 
            // txtREMARK
            // 
            this.txtREMARK.Location = new System.Drawing.Point(702, 502);
            this.txtREMARK.Name = "txtREMARK";
            this.txtREMARK.Size = new System.Drawing.Size(300, 20);
            this.txtREMARK.TabIndex = 57;
            // 
            // btnSAVE
            // 
            this.btnSAVE.Location = new System.Drawing.Point(12, 540);
            this.btnSAVE.Name = "btnSAVE";
            this.btnSAVE.Size = new System.Drawing.Size(100, 30);
            this.btnSAVE.Text = "SAVE";
            this.btnSAVE.UseVisualStyleBackColor = true;
            this.btnSAVE.TabIndex = 58;
            this.btnSAVE.Click += new System.EventHandler(this.btnSAVE_Click);
            // 
            // btnSPRINT
            // 
            this.btnSPRINT.Location = new System.Drawing.Point(117, 540);
            this.btnSPRINT.Name = "btnSPRINT";
            this.btnSPRINT.Size = new System.Drawing.Size(100, 30);
            this.btnSPRINT.Text = "SAVE && PRINT";
            this.btnSPRINT.UseVisualStyleBackColor = true;
            this.btnSPRINT.TabIndex = 59;
            this.btnSPRINT.Click += new System.EventHandler(this.btnSPRINT_Click);
            // 
            // btnPRINT
            // 
            this.btnPRINT.Location = new System.Drawing.Point(222, 540);
            this.btnPRINT.Name = "btnPRINT";
            this.btnPRINT.Size = new System.Drawing.Size(100, 30);
            this.btnPRINT.Text = "PRINT";
            this.btnPRINT.UseVisualStyleBackColor = true;
            this.btnPRINT.TabIndex = 60;
            this.btnPRINT.Click += new System.EventHandler(this.btnPRINT_Click);
            // 
            // btnNEW
            // 
            this.btnNEW.Location = new System.Drawing.Point(327, 540);
            this.btnNEW.Name = "btnNEW";
            this.btnNEW.Size = new System.Drawing.Size(100, 30);
            this.btnNEW.Text = "NEW";
            this.btnNEW.UseVisualStyleBackColor = true;
            this.btnNEW.TabIndex = 61;
            this.btnNEW.Click += new System.EventHandler(this.btnNEW_Click);
            // 
            // btnCLOSE
            // 
            this.btnCLOSE.Location = new System.Drawing.Point(432, 540);
            this.btnCLOSE.Name = "btnCLOSE";
            this.btnCLOSE.Size = new System.Drawing.Size(100, 30);
            this.btnCLOSE.Text = "CLOSE";
            this.btnCLOSE.UseVisualStyleBackColor = true;
            this.btnCLOSE.TabIndex = 62;
            this.btnCLOSE.Click += new System.EventHandler(this.btnCLOSE_Click);
            // 
            // SNo
            // 
            this.SNo.HeaderText = "S.No";
            this.SNo.Name = "SNo";
            this.SNo.ReadOnly = true;
            this.SNo.Width = 40;
            // 
            // Particular
            // 
            this.Particular.HeaderText = "Particular";
            this.Particular.Name = "Particular";
            this.Particular.ReadOnly = true;
            this.Particular.Width = 160;
            // 
            // DNO
            // 
            this.DNO.HeaderText = "D.No";
            this.DNO.Name = "DNO";
            this.DNO.ReadOnly = true;
            this.DNO.Width = 70;
            // 
            // Box
            // 
            this.Box.HeaderText = "Box";
            this.Box.Name = "Box";
            this.Box.ReadOnly = true;
            this.Box.Width = 45;
            // 
            // PCS
            // 
            this.PCS.HeaderText = "Pcs";
            this.PCS.Name = "PCS";
            this.PCS.ReadOnly = true;
            this.PCS.Width = 45;
            // 
            // PreRate
            // 
            this.PreRate.HeaderText = "Pre Rate";
            this.PreRate.Name = "PreRate";
            this.PreRate.ReadOnly = true;
            this.PreRate.Width = 65;
            // 
            // LDiscPer
            // 
            this.LDiscPer.HeaderText = "Disc %";
            this.LDiscPer.Name = "LDiscPer";
            this.LDiscPer.ReadOnly = true;
            this.LDiscPer.Width = 50;
            // 
            // LDiscAmt
            // 
            this.LDiscAmt.HeaderText = "Disc Amt";
            this.LDiscAmt.Name = "LDiscAmt";
            this.LDiscAmt.ReadOnly = true;
            this.LDiscAmt.Width = 60;
            // 
            // Rate
            // 
            this.Rate.HeaderText = "Rate";
            this.Rate.Name = "Rate";
            this.Rate.ReadOnly = true;
            this.Rate.Width = 65;
            // 
            // Total
            // 
            this.Total.HeaderText = "Total";
            this.Total.Name = "Total";
            this.Total.ReadOnly = true;
            this.Total.Width = 75;
            // 
            // TaxCode
            // 
            this.TaxCode.HeaderText = "GST";
            this.TaxCode.Name = "TaxCode";
            this.TaxCode.ReadOnly = true;
            this.TaxCode.Width = 80;
            // 
            // TaxableAmt
            // 
            this.TaxableAmt.HeaderText = "Taxable";
            this.TaxableAmt.Name = "TaxableAmt";
            this.TaxableAmt.ReadOnly = true;
            this.TaxableAmt.Width = 75;
            // 
            // GST
            // 
            this.GST.HeaderText = "GST Amt";
            this.GST.Name = "GST";
            this.GST.ReadOnly = true;
            this.GST.Width = 65;
            // 
            // DiscPer
            // 
            this.DiscPer.HeaderText = "O.Disc %";
            this.DiscPer.Name = "DiscPer";
            this.DiscPer.ReadOnly = true;
            this.DiscPer.Width = 55;
            // 
            // DiscAmt
            // 
            this.DiscAmt.HeaderText = "O.Disc Amt";
            this.DiscAmt.Name = "DiscAmt";
            this.DiscAmt.ReadOnly = true;
            this.DiscAmt.Width = 60;
            // 
            // ActRate
            // 
            this.ActRate.HeaderText = "Act Rate";
            this.ActRate.Name = "ActRate";
            this.ActRate.ReadOnly = true;
            this.ActRate.Width = 65;
            // 
            // ESTIMATEWOP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 582);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.rbtnCRORDER);
            this.Controls.Add(this.rbtnEORDER);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtORDERNO);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.estimateDATE);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbBILLTYPE);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbESTATUS);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtCUSTNAME);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtMOBILENO);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtADDRESS);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblBALANCE);
            this.Controls.Add(this.btnCCLOSE);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtSNO);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtPARTICULAR);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtDNO);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtBOX);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtPCSDOZEN);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtPRICE);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.txtDISCPER);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.txtNETPRICE);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.cmbGST);
            this.Controls.Add(this.btnADD);
            this.Controls.Add(this.dgvORDER);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.txtTAXAMT);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.txtGST);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.txtPCKCHARGE);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.txtMISCELLANEOUS);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.txtGROSSAMT);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.cmbSMODE);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.txtREMARK);
            this.Controls.Add(this.btnSAVE);
            this.Controls.Add(this.btnSPRINT);
            this.Controls.Add(this.btnPRINT);
            this.Controls.Add(this.btnNEW);
            this.Controls.Add(this.btnCLOSE);
            this.KeyPreview = true;
            this.Name = "ESTIMATEWOP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ESTIMATE";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ESTIMATEWOP_FormClosed);
            this.Load += new System.EventHandler(this.ESTIMATEWOP_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESTIMATEWOP_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvORDER)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private bool IUBILL()
        {
            try
            {
                //Settlement Mode
                da = new SqlDataAdapter("select Settlement_Mode from PCSNP_SETTLEMENT where Description=@Description", con);
                da.SelectCommand.Parameters.AddWithValue("@Description", cmbSMODE.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "PCSNP_SETTLEMENT");
                if (ds.Tables["PCSNP_SETTLEMENT"].Rows.Count > 0)
                {
                    getsettmode = ds.Tables["PCSNP_SETTLEMENT"].Rows[0]["Settlement_Mode"].ToString();
                }
                else
                {
                    getsettmode = "";
                }
                if (getsettmode.Equals("C - CASH PAYMENT", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cashpayment = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    ccredit = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                }
                else if (getsettmode.Equals("B - BANKER CHEQUE", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cheque = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    ccredit = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("R - CREDIT CARD", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("B - BANK TRANSFER", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("P - PAYTM", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                }
                else if (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    custgrcredit = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    ccredit = "0.00";
                    custcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                else
                {
                    settmode = cmbSMODE.Text.Trim();
                    custcredit = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    ccredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                if (rbtnCRORDER.Checked == true)
                {
                    GETCURRBILLSERIES();
                    // One transaction for the bill's statements: when one fails, closing the connection
                    // rolls back the others, so no part of the bill is left behind.
                    con.Open();
                    SqlTransaction tran = con.BeginTransaction();
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        //Insert Data
                        cmd = new SqlCommand("insert into PCSNP_BILL(BillNo,CustomerName,SNo,Particular,DNO,Box,PCS,PreRate,LDiscPer,LDiscAmt,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                     "values(@BillNo,@CustomerName,@SNo,@Particular,@DNO,@Box,@PCS,@PreRate,@LDiscPer,@LDiscAmt,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)", con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                        cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[i].Cells[0].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Particular", dgvORDER.Rows[i].Cells[1].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DNO", dgvORDER.Rows[i].Cells[2].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[i].Cells[3].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[i].Cells[4].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PreRate", dgvORDER.Rows[i].Cells[5].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@LDiscPer", dgvORDER.Rows[i].Cells[6].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@LDiscAmt", dgvORDER.Rows[i].Cells[7].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[i].Cells[8].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[i].Cells[9].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[i].Cells[10].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[i].Cells[11].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[i].Cells[12].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[i].Cells[13].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[i].Cells[14].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[i].Cells[15].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@BillDate", System.Convert.ToDateTime(estimateDATE.Text));
                        cmd.Parameters.AddWithValue("@BillTime", System.DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@SettType", "WOP");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                    }
                    cmd = new SqlCommand("insert into PCSNP_BILLPRINT(BillNo,CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,GRCredit,CurrBal,Remark,BillStatus,SettType,BillType,BillDate,BillTime,Session,Firm)" +
                        "values(@BillNo,@CustomerName,@Mobile_No,@Address,@Total_Amt,@Tax_Amt,@GST,@PackingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@GRCredit,@CurrBal,@Remark,@BillStatus,@SettType,@BillType,@BillDate,@BillTime,@Session,@Firm)", con, tran);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                    cmd.Parameters.AddWithValue("@Mobile_No", txtMOBILENO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                    cmd.Parameters.AddWithValue("@Total_Amt", txtGROSSAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Tax_Amt", txtTAXAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                    cmd.Parameters.AddWithValue("@PackingCharge", txtPCKCHARGE.Text.Trim());
                    cmd.Parameters.AddWithValue("@Misc", txtMISCELLANEOUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@SettMode", settmode);
                    cmd.Parameters.AddWithValue("@Cash", cashpayment);
                    cmd.Parameters.AddWithValue("@Cheque", cheque);
                    cmd.Parameters.AddWithValue("@ChequeNo", "");
                    cmd.Parameters.AddWithValue("@CBCard", ccredit);
                    cmd.Parameters.AddWithValue("@TransferAmt", tranamt);
                    cmd.Parameters.AddWithValue("@Paytm", paytm);
                    cmd.Parameters.AddWithValue("@Credit", custcredit);
                    cmd.Parameters.AddWithValue("@GRCredit", custgrcredit);
                    cmd.Parameters.AddWithValue("@CurrBal", lblBALANCE.Text);
                    cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@SettType", "WOP");
                    cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillDate", System.Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@BillTime", System.DateTime.Now.ToString("hh:mm:ss tt"));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();
                    if ((string.IsNullOrEmpty(cmbSMODE.Text.Trim())) || (getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase)) || (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        //CREDIT Settlement
                        cmd = new SqlCommand("insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)", con, tran);
                        cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@PInvoiceNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                        cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                        cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                        cmd.Parameters.AddWithValue("@Received_Date", Convert.ToDateTime(estimateDATE.Text));
                        cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                        cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                        cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                        cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                        cmd.Parameters.AddWithValue("@GRCredit_Amt", custgrcredit);
                        cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                        cmd.Parameters.AddWithValue("@PAYTM", paytm);
                        cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@Type", "WOP");
                        cmd.Parameters.AddWithValue("@DR", custcredit);
                        cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit)).ToString());
                        cmd.Parameters.AddWithValue("@Narration", txtREMARK.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                    }
                    //RECEIPT SERIES
                    cmd = new SqlCommand("GETRECEIPTSERIES", con, tran);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.Add("@CurrSeries", SqlDbType.VarChar, 30);
                    cmd.Parameters["@CurrSeries"].Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    prefno = cmd.Parameters["@CurrSeries"].Value.ToString();
                    cmd = new SqlCommand("insert into PCSNP_DAYBOOK_MANAGEMENT(Date,DayBook_Type,Reference_No,Settlement_Mode,DayBook_Head,Cash,CBCard,Cheque,Credit,GRCredit,Transfer_Amt,PAYTM,TaxableAmt,Tax,Amount,Pay_Amount,BillType,Status,Narration,Session,Firm)values(@Date,@DayBook_Type,@Reference_No,@Settlement_Mode,@DayBook_Head,@Cash,@CBCard,@Cheque,@Credit,@GRCredit,@Transfer_Amt,@PAYTM,@TaxableAmt,@Tax,@Amount,@Pay_Amount,@BillType,@Status,@Narration,@Session,@Firm)", con, tran);
                    cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@DayBook_Type", "Receipt");
                    cmd.Parameters.AddWithValue("@Reference_No", prefno);
                    cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                    cmd.Parameters.AddWithValue("@DayBook_Head", "WOP");
                    cmd.Parameters.AddWithValue("@Cash", cashpayment);
                    cmd.Parameters.AddWithValue("@CBCard", ccredit);
                    cmd.Parameters.AddWithValue("@Cheque", cheque);
                    cmd.Parameters.AddWithValue("@Credit", custcredit);
                    cmd.Parameters.AddWithValue("@GRCredit", custgrcredit);
                    cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                    cmd.Parameters.AddWithValue("@PAYTM", paytm);
                    cmd.Parameters.AddWithValue("@TaxableAmt", txtTAXAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Tax", txtGST.Text.Trim());
                    cmd.Parameters.AddWithValue("@Amount", settamount);
                    cmd.Parameters.AddWithValue("@Pay_Amount", "0.00");
                    cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                    cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@Narration", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();
                    tran.Commit();
                    con.Close();
                    GETCURRRECEIPTSERIES();
                    MessageBox.Show("BILL SAVED SUCCESSFULLY");
                }
                if (rbtnEORDER.Checked == true)
                {
                    //BILLNO. is available in DB
                    con.Open();
                    string sqlselect = "select CustomerName from PCSNP_BILLPRINT where BillNo=@BillNo and Session=@Session";
                    cmd = new SqlCommand(sqlselect, con);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    reader = cmd.ExecuteReader();
                    Boolean rowExists = reader != null && reader.HasRows;
                    con.Close();
                    if (rowExists == true)
                    {
                        // One transaction for the bill's statements: when one fails, closing the connection
                        // rolls back the others, so no part of the bill is left behind.
                        con.Open();
                        SqlTransaction tran = con.BeginTransaction();
                        //DELETE BILLNO PRODUCTS
                        String sqldelete = "delete from PCSNP_BILL where BillNo=@BillNo and Session=@Session";
                        cmd = new SqlCommand(sqldelete, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.ExecuteNonQuery();
                        for (int i = 0; i < dgvORDER.Rows.Count; i++)
                        {
                            //Insert Data
                            cmd = new SqlCommand("insert into PCSNP_BILL(BillNo,CustomerName,SNo,Particular,DNO,Box,PCS,PreRate,LDiscPer,LDiscAmt,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                         "values(@BillNo,@CustomerName,@SNo,@Particular,@DNO,@Box,@PCS,@PreRate,@LDiscPer,@LDiscAmt,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)", con, tran);
                            cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[i].Cells[0].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Particular", dgvORDER.Rows[i].Cells[1].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DNO", dgvORDER.Rows[i].Cells[2].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[i].Cells[3].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[i].Cells[4].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@PreRate", dgvORDER.Rows[i].Cells[5].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@LDiscPer", dgvORDER.Rows[i].Cells[6].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@LDiscAmt", dgvORDER.Rows[i].Cells[7].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[i].Cells[8].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[i].Cells[9].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[i].Cells[10].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[i].Cells[11].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[i].Cells[12].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[i].Cells[13].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[i].Cells[14].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[i].Cells[15].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@BillDate", System.Convert.ToDateTime(estimateDATE.Text));
                            cmd.Parameters.AddWithValue("@BillTime", System.DateTime.Now.ToString("hh:mm:ss tt"));
                            cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                            cmd.Parameters.AddWithValue("@SettType", "WOP");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            cmd.ExecuteNonQuery();
                        }
                        //UPDATE BILLPRINT
                        String sqlupdate = "update PCSNP_BILLPRINT set CustomerName=@CustomerName,Mobile_No=@Mobile_No,Address=@Address,Total_Amt=@Total_Amt,Tax_Amt=@Tax_Amt,GST=@GST,PackingCharge=@PackingCharge,Misc=@Misc,SettMode=@SettMode,Cash=@Cash,Cheque=@Cheque,ChequeNo=@ChequeNo,CBCard=@CBCard,TransferAmt=@TransferAmt,Paytm=@Paytm,Credit=@Credit,GRCredit=@GRCredit,ModCurrBal=@ModCurrBal,Remark=@Remark,BillStatus=@BillStatus,BillType=@BillType,BillDate=@BillDate,BillModifyDate=@BillModifyDate,BillModifyTime=@BillModifyTime where BillNo=@BillNo and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(sqlupdate, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                        cmd.Parameters.AddWithValue("@Mobile_No", txtMOBILENO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                        cmd.Parameters.AddWithValue("@Total_Amt", txtGROSSAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@Tax_Amt", txtTAXAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                        cmd.Parameters.AddWithValue("@PackingCharge", txtPCKCHARGE.Text.Trim());
                        cmd.Parameters.AddWithValue("@Misc", txtMISCELLANEOUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@SettMode", settmode);
                        cmd.Parameters.AddWithValue("@Cash", cashpayment);
                        cmd.Parameters.AddWithValue("@Cheque", cheque);
                        cmd.Parameters.AddWithValue("@ChequeNo", "");
                        cmd.Parameters.AddWithValue("@CBCard", ccredit);
                        cmd.Parameters.AddWithValue("@TransferAmt", tranamt);
                        cmd.Parameters.AddWithValue("@Paytm", paytm);
                        cmd.Parameters.AddWithValue("@Credit", custcredit);
                        cmd.Parameters.AddWithValue("@GRCredit", custgrcredit);
                        cmd.Parameters.AddWithValue("@ModCurrBal", lblBALANCE.Text);
                        cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillDate", System.Convert.ToDateTime(estimateDATE.Text));
                        cmd.Parameters.AddWithValue("@BillModifyDate", System.Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@BillModifyTime", System.DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                        String sqlupdate2 = "update PCSNP_DAYBOOK_MANAGEMENT set Date=@Date,DayBook_Type=@DayBook_Type,Settlement_Mode=@Settlement_Mode,DayBook_Head=@DayBook_Head,Cash=@Cash,CBCard=@CBCard,Cheque=@Cheque,Credit=@Credit,GRCredit=@GRCredit,Transfer_Amt=@Transfer_Amt,PAYTM=@PAYTM,TaxableAmt=@TaxableAmt,Tax=@Tax,Amount=@Amount,Pay_Amount=@Pay_Amount,BillType=@BillType,Status=@Status where Narration=@Narration and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(sqlupdate2, con, tran);
                        cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(estimateDATE.Text));
                        cmd.Parameters.AddWithValue("@DayBook_Type", "Receipt");
                        cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                        cmd.Parameters.AddWithValue("@DayBook_Head", "WOP");
                        cmd.Parameters.AddWithValue("@Cash", cashpayment);
                        cmd.Parameters.AddWithValue("@CBCard", ccredit);
                        cmd.Parameters.AddWithValue("@Cheque", cheque);
                        cmd.Parameters.AddWithValue("@Credit", custcredit);
                        cmd.Parameters.AddWithValue("@GRCredit", custgrcredit);
                        cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                        cmd.Parameters.AddWithValue("@PAYTM", paytm);
                        cmd.Parameters.AddWithValue("@TaxableAmt", txtTAXAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@Tax", txtGST.Text.Trim());
                        cmd.Parameters.AddWithValue("@Amount", settamount);
                        cmd.Parameters.AddWithValue("@Pay_Amount", "0.00");
                        cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@Narration", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                        //MODIFY CREDIT SETTLEMENT
                        if ((getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase)) || (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase)) || (string.IsNullOrEmpty(cmbSMODE.Text.Trim())))
                        {
                            string sqlselect1 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(sqlselect1, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            SqlDataReader reader1 = cmd.ExecuteReader();
                            Boolean rowExists1 = reader1 != null && reader1.HasRows;
                            reader1.Close();
                            if (rowExists1 == true)
                            {
                                string sqlupdate1 = "update PCSNP_AR_CUSTSETTLEMENT set Status=@Status,MobileNo=@MobileNo,Cust_Name=@Cust_Name,Address=@Address,Settlement_Mode=@Settlement_Mode,Received_Date=@Received_Date,Cash_Amt=@Cash_Amt,CrCard_Amt=@CrCard_Amt,Cheque_Amt=@Cheque_Amt,Credit_Amt=@Credit_Amt,GRCredit_Amt=@GRCredit_Amt,Transfer_Amt=@Transfer_Amt, PAYTM=@PAYTM, DR=@DR,CR=@CR,BillType=@BillType,Narration=@Narration where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(sqlupdate1, con, tran);
                                cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                                cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                                cmd.Parameters.AddWithValue("@Settlement_Mode", cmbSMODE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Received_Date", Convert.ToDateTime(estimateDATE.Text));
                                cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                                cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                                cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                                cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                                cmd.Parameters.AddWithValue("@GRCredit_Amt", custgrcredit);
                                cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                                cmd.Parameters.AddWithValue("@PAYTM", paytm);
                                cmd.Parameters.AddWithValue("@DR", custcredit);
                                cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit)).ToString("0.00"));
                                cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Narration", txtREMARK.Text.Trim());
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                cmd = new SqlCommand("insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)", con, tran);
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@PInvoiceNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                                cmd.Parameters.AddWithValue("@Settlement_Mode", cmbSMODE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Received_Date", Convert.ToDateTime(estimateDATE.Text));
                                cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                                cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                                cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                                cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                                cmd.Parameters.AddWithValue("@GRCredit_Amt", custgrcredit);
                                cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                                cmd.Parameters.AddWithValue("@PAYTM", paytm);
                                cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                                cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                                cmd.Parameters.AddWithValue("@Type", "WOP");
                                cmd.Parameters.AddWithValue("@DR", custcredit);
                                cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit)).ToString("0.00"));
                                cmd.Parameters.AddWithValue("@Narration", txtREMARK.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            //DELETE FROM CREDIT SETTLEMENT
                            string sqlselect1 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(sqlselect1, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            SqlDataReader reader2 = cmd.ExecuteReader();
                            Boolean rowExists2 = reader2 != null && reader2.HasRows;
                            reader2.Close();
                            if (rowExists2 == true)
                            {
                                string sqldelete1 = "delete from  PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(sqldelete1, con, tran);
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tran.Commit();
                        con.Close();
                        MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                    }
                    else
                    {
                        //BILLNO. is not available in DB
                        MessageBox.Show("BILL NO. DOESN'T EXIST");
                    }
                }
                return true;
            }
            catch (SqlException se)
            {
                MessageBox.Show(se.Message.ToString());
                return false;
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message.ToString());
                return false;
            }
            finally
            {
                con.Close();
            }
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripNew;
        private System.Windows.Forms.ToolStripButton toolStripClose;
        private System.Windows.Forms.RadioButton rbtnCRORDER;
        private System.Windows.Forms.RadioButton rbtnEORDER;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtORDERNO;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker estimateDATE;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbBILLTYPE;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbESTATUS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCUSTNAME;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtMOBILENO;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtADDRESS;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblBALANCE;
        private System.Windows.Forms.Button btnCCLOSE;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtSNO;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtPARTICULAR;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtDNO;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtBOX;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtPCSDOZEN;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtPRICE;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtDISCPER;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtNETPRICE;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cmbGST;
        private System.Windows.Forms.Button btnADD;
        private System.Windows.Forms.DataGridView dgvORDER;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtTAXAMT;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtGST;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox txtPCKCHARGE;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox txtMISCELLANEOUS;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox txtGROSSAMT;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cmbSMODE;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox txtREMARK;
        private System.Windows.Forms.Button btnSAVE;
        private System.Windows.Forms.Button btnSPRINT;
        private System.Windows.Forms.Button btnPRINT;
        private System.Windows.Forms.Button btnNEW;
        private System.Windows.Forms.Button btnCLOSE;
        private System.Windows.Forms.DataGridViewTextBoxColumn SNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Particular;
        private System.Windows.Forms.DataGridViewTextBoxColumn DNO;
        private System.Windows.Forms.DataGridViewTextBoxColumn Box;
        private System.Windows.Forms.DataGridViewTextBoxColumn PCS;
        private System.Windows.Forms.DataGridViewTextBoxColumn PreRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn LDiscPer;
        private System.Windows.Forms.DataGridViewTextBoxColumn LDiscAmt;
        private System.Windows.Forms.DataGridViewTextBoxColumn Rate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Total;
        private System.Windows.Forms.DataGridViewTextBoxColumn TaxCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn TaxableAmt;
        private System.Windows.Forms.DataGridViewTextBoxColumn GST;
        private System.Windows.Forms.DataGridViewTextBoxColumn DiscPer;
        private System.Windows.Forms.DataGridViewTextBoxColumn DiscAmt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActRate;
        private System.Windows.Forms.ToolTip tooltip;
    }
}
