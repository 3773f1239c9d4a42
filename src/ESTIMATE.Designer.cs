using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE
{
    partial class ESTIMATE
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

        public ESTIMATE()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.rbtnCRORDER = new System.Windows.Forms.RadioButton();
            this.rbtnEORDER = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbBILLTYPE = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtORDERNO = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.estimateDATE = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCUSTNAME = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtMOBILENO = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtADDRESS = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lblBALANCE = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtSNO = new System.Windows.Forms.TextBox();
            this.txtPARTICULAR = new System.Windows.Forms.TextBox();
            this.txtDNO = new System.Windows.Forms.TextBox();
            this.txtBOX = new System.Windows.Forms.TextBox();
            this.txtPCSDOZEN = new System.Windows.Forms.TextBox();
            this.txtRATE = new System.Windows.Forms.TextBox();
            this.cmbGST = new System.Windows.Forms.ComboBox();
            this.btnADD = new System.Windows.Forms.Button();
            this.dgvORDER = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label15 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.txtTAXAMT = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtGST = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtPCKCHARGE = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtMISCELLANEOUS = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtGROSSAMT = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cmbSMODE = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmbESTATUS = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.txtREMARK = new System.Windows.Forms.TextBox();
            this.btnSAVE = new System.Windows.Forms.Button();
            this.btnNEW = new System.Windows.Forms.Button();
            this.btnCLOSE = new System.Windows.Forms.Button();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvORDER)).BeginInit();
            this.SuspendLayout();
            // 
            // rbtnCRORDER
            // 
            this.rbtnCRORDER.AutoSize = true;
            this.rbtnCRORDER.Location = new System.Drawing.Point(12, 12);
            this.rbtnCRORDER.Name = "rbtnCRORDER";
            this.rbtnCRORDER.TabIndex = 0;
            this.rbtnCRORDER.TabStop = true;
            this.rbtnCRORDER.Text = "NEW ESTIMATE (F1)";
            this.rbtnCRORDER.UseVisualStyleBackColor = true;
            this.rbtnCRORDER.CheckedChanged += new System.EventHandler(this.rbtnCRORDER_CheckedChanged);
            // 
            // rbtnEORDER
            // 
            this.rbtnEORDER.AutoSize = true;
            this.rbtnEORDER.Location = new System.Drawing.Point(170, 12);
            this.rbtnEORDER.Name = "rbtnEORDER";
            this.rbtnEORDER.TabIndex = 1;
            this.rbtnEORDER.TabStop = true;
            this.rbtnEORDER.Text = "EDIT ESTIMATE (F2)";
            this.rbtnEORDER.UseVisualStyleBackColor = true;
            this.rbtnEORDER.CheckedChanged += new System.EventHandler(this.rbtnEORDER_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(350, 14);
            this.label1.Name = "label1";
            this.label1.TabIndex = 40;
            this.label1.Text = "BILL TYPE";
            // 
            // cmbBILLTYPE
            // 
            this.cmbBILLTYPE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBILLTYPE.FormattingEnabled = true;
            this.cmbBILLTYPE.Items.AddRange(new object[] {
            "NET",
            "DISCOUNT"});
            this.cmbBILLTYPE.Location = new System.Drawing.Point(420, 10);
            this.cmbBILLTYPE.Name = "cmbBILLTYPE";
            this.cmbBILLTYPE.Size = new System.Drawing.Size(110, 21);
            this.cmbBILLTYPE.TabIndex = 2;
            this.cmbBILLTYPE.SelectedIndexChanged += new System.EventHandler(this.cmbBILLTYPE_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(545, 14);
            this.label2.Name = "label2";
            this.label2.TabIndex = 41;
            this.label2.Text = "BILL NO.";
            // 
            // txtORDERNO
            // 
            this.txtORDERNO.Location = new System.Drawing.Point(605, 10);
            this.txtORDERNO.Name = "txtORDERNO";
            this.txtORDERNO.Size = new System.Drawing.Size(125, 20);
            this.txtORDERNO.TabIndex = 3;
            this.txtORDERNO.ReadOnly = true;
            this.txtORDERNO.TextChanged += new System.EventHandler(this.txtORDERNO_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(745, 14);
            this.label3.Name = "label3";
            this.label3.TabIndex = 42;
            this.label3.Text = "DATE";
            // 
            // estimateDATE
            // 
            this.estimateDATE.CustomFormat = "dd MMMM yyyy";
            this.estimateDATE.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.estimateDATE.Location = new System.Drawing.Point(788, 10);
            this.estimateDATE.Name = "estimateDATE";
            this.estimateDATE.Size = new System.Drawing.Size(200, 20);
            this.estimateDATE.TabIndex = 4;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 48);
            this.label4.Name = "label4";
            this.label4.TabIndex = 43;
            this.label4.Text = "CUSTOMER NAME";
            // 
            // txtCUSTNAME
            // 
            this.txtCUSTNAME.Location = new System.Drawing.Point(115, 44);
            this.txtCUSTNAME.Name = "txtCUSTNAME";
            this.txtCUSTNAME.Size = new System.Drawing.Size(225, 20);
            this.txtCUSTNAME.TabIndex = 5;
            this.txtCUSTNAME.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtCUSTNAME.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(355, 48);
            this.label5.Name = "label5";
            this.label5.TabIndex = 44;
            this.label5.Text = "MOBILE NO.";
            // 
            // txtMOBILENO
            // 
            this.txtMOBILENO.Location = new System.Drawing.Point(430, 44);
            this.txtMOBILENO.Name = "txtMOBILENO";
            this.txtMOBILENO.Size = new System.Drawing.Size(150, 20);
            this.txtMOBILENO.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(595, 48);
            this.label6.Name = "label6";
            this.label6.TabIndex = 45;
            this.label6.Text = "ADDRESS";
            // 
            // txtADDRESS
            // 
            this.txtADDRESS.Location = new System.Drawing.Point(660, 44);
            this.txtADDRESS.Name = "txtADDRESS";
            this.txtADDRESS.Size = new System.Drawing.Size(328, 20);
            this.txtADDRESS.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 80);
            this.label7.Name = "label7";
            this.label7.TabIndex = 46;
            this.label7.Text = "BALANCE";
            // 
            // lblBALANCE
            // 
            this.lblBALANCE.AutoSize = true;
            this.lblBALANCE.Location = new System.Drawing.Point(115, 80);
            this.lblBALANCE.Name = "lblBALANCE";
            this.lblBALANCE.TabIndex = 47;
            this.lblBALANCE.Text = "0.00";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 108);
            this.label8.Name = "label8";
            this.label8.TabIndex = 48;
            this.label8.Text = "S.NO.";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(62, 108);
            this.label9.Name = "label9";
            this.label9.TabIndex = 49;
            this.label9.Text = "PARTICULAR";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(312, 108);
            this.label10.Name = "label10";
            this.label10.TabIndex = 50;
            this.label10.Text = "D.NO.";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(412, 108);
            this.label11.Name = "label11";
            this.label11.TabIndex = 51;
            this.label11.Text = "BOX";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(492, 108);
            this.label12.Name = "label12";
            this.label12.TabIndex = 52;
            this.label12.Text = "PCS/DOZEN";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(592, 108);
            this.label13.Name = "label13";
            this.label13.TabIndex = 53;
            this.label13.Text = "RATE";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(692, 108);
            this.label14.Name = "label14";
            this.label14.TabIndex = 54;
            this.label14.Text = "TAX";
            // 
            // txtSNO
            // 
            this.txtSNO.Location = new System.Drawing.Point(12, 126);
            this.txtSNO.Name = "txtSNO";
            this.txtSNO.Size = new System.Drawing.Size(45, 20);
            this.txtSNO.TabIndex = 8;
            this.txtSNO.ReadOnly = true;
            this.txtSNO.TabStop = false;
            // 
            // txtPARTICULAR
            // 
            this.txtPARTICULAR.Location = new System.Drawing.Point(62, 126);
            this.txtPARTICULAR.Name = "txtPARTICULAR";
            this.txtPARTICULAR.Size = new System.Drawing.Size(245, 20);
            this.txtPARTICULAR.TabIndex = 9;
            this.txtPARTICULAR.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtPARTICULAR.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            // 
            // txtDNO
            // 
            this.txtDNO.Location = new System.Drawing.Point(312, 126);
            this.txtDNO.Name = "txtDNO";
            this.txtDNO.Size = new System.Drawing.Size(95, 20);
            this.txtDNO.TabIndex = 10;
            // 
            // txtBOX
            // 
            this.txtBOX.Location = new System.Drawing.Point(412, 126);
            this.txtBOX.Name = "txtBOX";
            this.txtBOX.Size = new System.Drawing.Size(75, 20);
            this.txtBOX.TabIndex = 11;
            // 
            // txtPCSDOZEN
            // 
            this.txtPCSDOZEN.Location = new System.Drawing.Point(492, 126);
            this.txtPCSDOZEN.Name = "txtPCSDOZEN";
            this.txtPCSDOZEN.Size = new System.Drawing.Size(95, 20);
            this.txtPCSDOZEN.TabIndex = 12;
            // 
            // txtRATE
            // 
            this.txtRATE.Location = new System.Drawing.Point(592, 126);
            this.txtRATE.Name = "txtRATE";
            this.txtRATE.Size = new System.Drawing.Size(95, 20);
            this.txtRATE.TabIndex = 13;
            // 
            // cmbGST
            // 
            this.cmbGST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGST.FormattingEnabled = true;
            this.cmbGST.Location = new System.Drawing.Point(692, 126);
            this.cmbGST.Name = "cmbGST";
            this.cmbGST.Size = new System.Drawing.Size(150, 21);
            this.cmbGST.TabIndex = 14;
            // 
            // btnADD
            // 
            this.btnADD.Location = new System.Drawing.Point(850, 124);
            this.btnADD.Name = "btnADD";
            this.btnADD.Size = new System.Drawing.Size(75, 24);
            this.btnADD.TabIndex = 15;
            this.btnADD.Text = "ADD";
            this.btnADD.UseVisualStyleBackColor = true;
            this.btnADD.Click += new System.EventHandler(this.btnADD_Click);
            // 
            // dgvORDER
            // 
            this.dgvORDER.AllowUserToAddRows = false;
            this.dgvORDER.AllowUserToDeleteRows = false;
            this.dgvORDER.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvORDER.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column11,
            this.Column12,
            this.Column13});
            this.dgvORDER.Location = new System.Drawing.Point(12, 156);
            this.dgvORDER.Name = "dgvORDER";
            this.dgvORDER.ReadOnly = true;
            this.dgvORDER.RowHeadersVisible = true;
            this.dgvORDER.Size = new System.Drawing.Size(976, 300);
            this.dgvORDER.TabIndex = 16;
            this.dgvORDER.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvORDER_DataBindingComplete);
            this.dgvORDER.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvORDER_RowHeaderMouseClick);
            this.dgvORDER.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvORDER_RowHeaderMouseClick);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "S.NO.";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 45;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "PARTICULAR";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.Width = 190;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "D.NO.";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column3.Width = 70;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "BOX";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column4.Width = 55;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "PCS/DOZEN";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column5.Width = 75;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "RATE";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column6.Width = 70;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "TOTAL";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column7.Width = 80;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "TAX CODE";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column8.Width = 90;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "TAXABLE AMT";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            this.Column9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column9.Width = 85;
            // 
            // Column10
            // 
            this.Column10.HeaderText = "GST";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            this.Column10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column10.Width = 70;
            // 
            // Column11
            // 
            this.Column11.HeaderText = "DISC %";
            this.Column11.Name = "Column11";
            this.Column11.ReadOnly = true;
            this.Column11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column11.Width = 55;
            // 
            // Column12
            // 
            this.Column12.HeaderText = "DISC AMT";
            this.Column12.Name = "Column12";
            this.Column12.ReadOnly = true;
            this.Column12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column12.Width = 65;
            // 
            // Column13
            // 
            this.Column13.HeaderText = "ACT. RATE";
            this.Column13.Name = "Column13";
            this.Column13.ReadOnly = true;
            this.Column13.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column13.Width = 70;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 466);
            this.label15.Name = "label15";
            this.label15.TabIndex = 55;
            this.label15.Text = "TAXABLE";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(75, 466);
            this.label18.Name = "label18";
            this.label18.TabIndex = 56;
            this.label18.Text = "0.00";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(180, 466);
            this.label16.Name = "label16";
            this.label16.TabIndex = 57;
            this.label16.Text = "GST";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(215, 466);
            this.label19.Name = "label19";
            this.label19.TabIndex = 58;
            this.label19.Text = "0.00";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 498);
            this.label17.Name = "label17";
            this.label17.TabIndex = 59;
            this.label17.Text = "TAX AMT";
            // 
            // txtTAXAMT
            // 
            this.txtTAXAMT.Location = new System.Drawing.Point(90, 494);
            this.txtTAXAMT.Name = "txtTAXAMT";
            this.txtTAXAMT.Size = new System.Drawing.Size(100, 20);
            this.txtTAXAMT.TabIndex = 17;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(205, 498);
            this.label20.Name = "label20";
            this.label20.TabIndex = 60;
            this.label20.Text = "GST";
            // 
            // txtGST
            // 
            this.txtGST.Location = new System.Drawing.Point(240, 494);
            this.txtGST.Name = "txtGST";
            this.txtGST.Size = new System.Drawing.Size(100, 20);
            this.txtGST.TabIndex = 18;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(355, 498);
            this.label21.Name = "label21";
            this.label21.TabIndex = 61;
            this.label21.Text = "PACKING";
            // 
            // txtPCKCHARGE
            // 
            this.txtPCKCHARGE.Location = new System.Drawing.Point(415, 494);
            this.txtPCKCHARGE.Name = "txtPCKCHARGE";
            this.txtPCKCHARGE.Size = new System.Drawing.Size(90, 20);
            this.txtPCKCHARGE.TabIndex = 19;
            this.txtPCKCHARGE.Leave += new System.EventHandler(this.txtPCKCHARGE_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(520, 498);
            this.label22.Name = "label22";
            this.label22.TabIndex = 62;
            this.label22.Text = "MISC.";
            // 
            // txtMISCELLANEOUS
            // 
            this.txtMISCELLANEOUS.Location = new System.Drawing.Point(560, 494);
            this.txtMISCELLANEOUS.Name = "txtMISCELLANEOUS";
            this.txtMISCELLANEOUS.Size = new System.Drawing.Size(90, 20);
            this.txtMISCELLANEOUS.TabIndex = 20;
            this.txtMISCELLANEOUS.Leave += new System.EventHandler(this.txtMISCELLANEOUS_Leave);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(665, 498);
            this.label23.Name = "label23";
            this.label23.TabIndex = 63;
            this.label23.Text = "GROSS AMT";
            // 
            // txtGROSSAMT
            // 
            this.txtGROSSAMT.Location = new System.Drawing.Point(740, 494);
            this.txtGROSSAMT.Name = "txtGROSSAMT";
            this.txtGROSSAMT.Size = new System.Drawing.Size(150, 20);
            this.txtGROSSAMT.TabIndex = 21;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(12, 532);
            this.label24.Name = "label24";
            this.label24.TabIndex = 64;
            this.label24.Text = "SETT. MODE";
            // 
            // cmbSMODE
            // 
            this.cmbSMODE.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSMODE.FormattingEnabled = true;
            this.cmbSMODE.Location = new System.Drawing.Point(90, 528);
            this.cmbSMODE.Name = "cmbSMODE";
            this.cmbSMODE.Size = new System.Drawing.Size(160, 21);
            this.cmbSMODE.TabIndex = 22;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(265, 532);
            this.label25.Name = "label25";
            this.label25.TabIndex = 65;
            this.label25.Text = "STATUS";
            // 
            // cmbESTATUS
            // 
            this.cmbESTATUS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbESTATUS.FormattingEnabled = true;
            this.cmbESTATUS.Items.AddRange(new object[] {
            "Paid",
            "Pending",
            "Cancel",
            "Ready",
            "Complete"});
            this.cmbESTATUS.Location = new System.Drawing.Point(320, 528);
            this.cmbESTATUS.Name = "cmbESTATUS";
            this.cmbESTATUS.Size = new System.Drawing.Size(120, 21);
            this.cmbESTATUS.TabIndex = 23;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(455, 532);
            this.label26.Name = "label26";
            this.label26.TabIndex = 66;
            this.label26.Text = "REMARK";
            // 
            // txtREMARK
            // 
            this.txtREMARK.Location = new System.Drawing.Point(515, 528);
            this.txtREMARK.Name = "txtREMARK";
            this.txtREMARK.Size = new System.Drawing.Size(473, 20);
            this.txtREMARK.TabIndex = 24;
            // 
            // btnSAVE
            // 
            this.btnSAVE.Location = new System.Drawing.Point(683, 566);
            this.btnSAVE.Name = "btnSAVE";
            this.btnSAVE.Size = new System.Drawing.Size(95, 30);
            this.btnSAVE.TabIndex = 25;
            this.btnSAVE.Text = "SAVE";
            this.btnSAVE.UseVisualStyleBackColor = true;
            this.btnSAVE.Click += new System.EventHandler(this.btnSAVE_Click);
            // 
            // btnNEW
            // 
            this.btnNEW.Location = new System.Drawing.Point(788, 566);
            this.btnNEW.Name = "btnNEW";
            this.btnNEW.Size = new System.Drawing.Size(95, 30);
            this.btnNEW.TabIndex = 26;
            this.btnNEW.Text = "NEW";
            this.btnNEW.UseVisualStyleBackColor = true;
            this.btnNEW.Click += new System.EventHandler(this.btnNEW_Click);
            // 
            // btnCLOSE
            // 
            this.btnCLOSE.Location = new System.Drawing.Point(893, 566);
            this.btnCLOSE.Name = "btnCLOSE";
            this.btnCLOSE.Size = new System.Drawing.Size(95, 30);
            this.btnCLOSE.TabIndex = 27;
            this.btnCLOSE.Text = "CLOSE";
            this.btnCLOSE.UseVisualStyleBackColor = true;
            this.btnCLOSE.Click += new System.EventHandler(this.btnCLOSE_Click);
            // 
            // ESTIMATE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 608);
            this.Controls.Add(this.btnCLOSE);
            this.Controls.Add(this.btnNEW);
            this.Controls.Add(this.btnSAVE);
            this.Controls.Add(this.txtREMARK);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.cmbESTATUS);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.cmbSMODE);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.txtGROSSAMT);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.txtMISCELLANEOUS);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.txtPCKCHARGE);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.txtGST);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.txtTAXAMT);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.dgvORDER);
            this.Controls.Add(this.btnADD);
            this.Controls.Add(this.cmbGST);
            this.Controls.Add(this.txtRATE);
            this.Controls.Add(this.txtPCSDOZEN);
            this.Controls.Add(this.txtBOX);
            this.Controls.Add(this.txtDNO);
            this.Controls.Add(this.txtPARTICULAR);
            this.Controls.Add(this.txtSNO);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblBALANCE);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtADDRESS);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtMOBILENO);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtCUSTNAME);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.estimateDATE);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtORDERNO);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbBILLTYPE);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbtnEORDER);
            this.Controls.Add(this.rbtnCRORDER);
            this.KeyPreview = true;
            this.Name = "ESTIMATE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ESTIMATE";
            this.Load += new System.EventHandler(this.ESTIMATE_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESTIMATE_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvORDER)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Opens the screen on a new estimate: the connection and working context from the
        /// settings, today's date, the settlement modes and tax codes from their tables, then
        /// create mode, whose reset fills the lists and shows the next bill number.
        /// </summary>
        private void ESTIMATE_Load(object sender, EventArgs e)
        {
            try
            {
                con = new SqlConnection(ConfigurationManager.ConnectionStrings["ESTIMATE"].ConnectionString);
                session = ConfigurationManager.AppSettings["Session"];
                firm = ConfigurationManager.AppSettings["Firm"];
                ovadisc = Convert.ToDouble(ConfigurationManager.AppSettings["ovadisc"]);
                date = DateTime.Now.ToString("dd MMMM yyyy");

                da = new SqlDataAdapter("select Description from PCSNP_SETTLEMENT", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_SETTLEMENT");
                foreach (DataRow dr in ds.Tables["PCSNP_SETTLEMENT"].Rows)
                {
                    cmbSMODE.Items.Add(dr["Description"].ToString());
                }
                da = new SqlDataAdapter("select TaxCode from PCSNP_TAX", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_TAX");
                foreach (DataRow dr in ds.Tables["PCSNP_TAX"].Rows)
                {
                    cmbGST.Items.Add(dr["TaxCode"].ToString());
                }
                cmbBILLTYPE.Text = "NET";
                rbtnCRORDER.Checked = true;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                if (con != null)
                {
                    con.Close();
                }
            }
        }
        private System.Windows.Forms.RadioButton rbtnCRORDER;
        private System.Windows.Forms.RadioButton rbtnEORDER;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbBILLTYPE;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtORDERNO;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker estimateDATE;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCUSTNAME;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtMOBILENO;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtADDRESS;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblBALANCE;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtSNO;
        private System.Windows.Forms.TextBox txtPARTICULAR;
        private System.Windows.Forms.TextBox txtDNO;
        private System.Windows.Forms.TextBox txtBOX;
        private System.Windows.Forms.TextBox txtPCSDOZEN;
        private System.Windows.Forms.TextBox txtRATE;
        private System.Windows.Forms.ComboBox cmbGST;
        private System.Windows.Forms.Button btnADD;
        private System.Windows.Forms.DataGridView dgvORDER;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column9;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column11;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column12;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtTAXAMT;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtGST;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtPCKCHARGE;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtMISCELLANEOUS;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtGROSSAMT;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cmbSMODE;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cmbESTATUS;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox txtREMARK;
        private System.Windows.Forms.Button btnSAVE;
        private System.Windows.Forms.Button btnNEW;
        private System.Windows.Forms.Button btnCLOSE;
        private System.Windows.Forms.ToolTip tooltip;

        private SqlConnection con;
        private SqlCommand cmd;
        private SqlCommand cmdBID;
        private SqlCommand cmdRID;
        private SqlDataAdapter da;
        private DataSet ds;
        private SqlDataReader reader;
        private string session;
        private string firm;
        private string date;
        private double ovadisc;
        // packing, GST and miscellaneous as the miscellaneous box's Leave last wrote them, discounted
        private string discpck, discgst, discmisc;
        private int index = -1;
        private int rowindex = -1;
        private int row;
        private int count;
        private string price;
        private double tvalue;
        private double getbox;
        private double getqty;
        private double totbox;
        private double totqty;
        private double gst;
        private double taxableamt;
        private double calTaxAmt;
        private double calVAT;
        private double calVAT1;
        private double calVAT2;
        private double value;
        private double values;
        private double round;
        private double round1;
        private double round2;
        private double round3;
        private string cumtype;
        private string taxon;
        private string taxon1;
        private string stax;
        private string stax1;
        private string taxtype;
        private string taxod;
        private double vat;
        private double vat1;
        private double vat2;
        private double roundtax;
        private string getsettmode;
        private string settmode;
        private string cashpayment;
        private string ccredit;
        private string custcredit;
        private string bchand1;
        private string cheque;
        private string tranamt;
        private string paytm;
        private string custgrcredit;
        private string settamount;
        private string prefno;
    }
}
