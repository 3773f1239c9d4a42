using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;
using System.Speech.Synthesis;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using System.Web;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATEOTHER : Form
    {
        private bool IUBILL()
        {
            try
            {
                //BILLSETTLEMENT MODE---- To know above selected mode of settlement ---  If settlement is other than G - CUSTOMER CREDIT ------If condition starts
                string str = "select Settlement_Mode from PCSNP_SETTLEMENT where Description=@Description";
                da = new SqlDataAdapter(str, con);
                da.SelectCommand.Parameters.AddWithValue("@Description", cmbSMODE.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "PCSNP_SETTLEMENT");
                if (ds.Tables["PCSNP_SETTLEMENT"].Rows.Count > 0)
                {
                    getsettmode = ds.Tables["PCSNP_SETTLEMENT"].Rows[0]["Settlement_Mode"].ToString();
                }
                else { getsettmode = ""; }

                if (getsettmode.Equals("C - CASH PAYMENT", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cashpayment = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    bchand1 = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    ccredit = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    advamt = Convert.ToDouble(txtADVAMT.Text.Trim()).ToString("0.00");
                }

                else if (getsettmode.Equals("B - BANKER CHEQUE", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cheque = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    advamt = Convert.ToDouble(txtADVAMT.Text.Trim()).ToString("0.00");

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
                    ccredit = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    advamt = Convert.ToDouble(txtADVAMT.Text.Trim()).ToString("0.00");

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
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    advamt = Convert.ToDouble(txtADVAMT.Text.Trim()).ToString("0.00");

                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("P - PAYTM", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    advamt = Convert.ToDouble(txtADVAMT.Text.Trim()).ToString("0.00");

                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                }
                else if (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    custgrcredit = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");//--this new adding on 2-4-19
                    advamt = Convert.ToDouble(txtADVAMT.Text.Trim()).ToString("0.00");//--this new adding on 2-4-19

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
                    custcredit = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    advamt = Convert.ToDouble(txtADVAMT.Text.Trim()).ToString("0.00");

                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    ccredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }

                // if radio button - CRORDER Selected
                if (rbtnCRORDER.Checked)
                {
                    //GETTING CURRENT SERIES ------ To get current series
                    GETCURRBILLSERIES();

                    // One transaction for the bill's statements: when one fails, closing the connection
                    // rolls back the others, so no part of the bill is left behind.
                    con.Open();
                    SqlTransaction tran = con.BeginTransaction();
                    // INSERTING ORDER ITEMS INTO 'PCSNP_BILL' TABLE ------ Main bill Table
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        string s = "insert into PCSNP_BILL(BillNo,CustomerName,Address,MobileNo,SNo,Particular,PCS,Box,UOM,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                            "values(@BillNo,@CustomerName,@Address,@MobileNo,@SNo,@Particular,@PCS,@Box,@UOM,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                        cmd = new SqlCommand(s, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                        cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                        cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                        cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[i].Cells[0].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Particular", dgvORDER.Rows[i].Cells[1].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[i].Cells[2].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[i].Cells[3].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@UOM", dgvORDER.Rows[i].Cells[4].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[i].Cells[5].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[i].Cells[6].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[i].Cells[7].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[i].Cells[8].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[i].Cells[9].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[i].Cells[10].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[i].Cells[11].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[i].Cells[12].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@SettType", "WP");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                    }
                    // INSERTING ORDER ITEMS INTO 'PCSNP_BILLPRINT' TABLE ------ Main bill master Table
                    string s1 = "insert into PCSNP_BILLPRINT(BillNo,CustomerName,Mobile_No,Address,TransportName,Gross_Amt,Total_Amt,Adv_Amt,Bal_Amt,Tax_Amt,GST,PackingCharge,ForwardingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,GRCredit,CurrBal,TotalCase,Remark,BillStatus,BillType,SettType,BillDate,BillTime,Session,Firm)" +
                        "values(@BillNo,@CustomerName,@Mobile_No,@Address,@TransportName,@Gross_Amt,@Total_Amt,@Adv_Amt,@Bal_Amt,@Tax_Amt,@GST,@PackingCharge,@ForwardingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@GRCredit,@CurrBal,@TotalCase,@Remark,@BillStatus,@BillType,@SettType,@BillDate,@BillTime,@Session,@Firm)";
                    cmd = new SqlCommand(s1, con, tran);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                    cmd.Parameters.AddWithValue("@Mobile_No", txtMOBILENO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                    //new adding on 01-03-18 --for transport
                    cmd.Parameters.AddWithValue("@TransportName", txtTRANSPORT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Gross_Amt", txtGROSSAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Total_Amt", txtNETAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Adv_Amt", txtADVAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Bal_Amt", txtBALAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Tax_Amt", txtTAXAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                    cmd.Parameters.AddWithValue("@PackingCharge", txtPCKCHARGE.Text.Trim());
                    cmd.Parameters.AddWithValue("@ForwardingCharge", txtFWDCHARGE.Text.Trim());
                    cmd.Parameters.AddWithValue("@Misc", "0.00");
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
                    cmd.Parameters.AddWithValue("@TotalCase", txtNOC.Text.Trim());
                    cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillType", "NET");
                    cmd.Parameters.AddWithValue("@SettType", "WP");
                    cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();

                    // INSERTING SETTLEMENT MODE INTO THE 'PCSNP_AR_CUSTSETTLEMENT' TABLE ------   Accounts Receivable Table
                    // If settlement is G - CUSTOMER CREDIT, inserting bill
                    if (string.IsNullOrEmpty(cmbSMODE.Text.Trim()) || getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase))
                    {

                            string s2 = "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)" +
                             "values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)";
                            cmd = new SqlCommand(s2, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@PInvoiceNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                            cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                            cmd.Parameters.AddWithValue("@Received_Date", Convert.ToDateTime(date));
                            cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                            cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                            cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                            cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                            cmd.Parameters.AddWithValue("@GRCredit_Amt", custgrcredit);
                            cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                            cmd.Parameters.AddWithValue("@PAYTM", paytm);
                            cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                            cmd.Parameters.AddWithValue("@BillType", "NET");
                            cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                            cmd.Parameters.AddWithValue("@Type", "WP");
                            cmd.Parameters.AddWithValue("@DR", custcredit);
                            cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit) + Convert.ToDouble(advamt)).ToString());
                            cmd.Parameters.AddWithValue("@Narration", txtREMARK.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            cmd.ExecuteNonQuery();

                    } //---- if condition for inserting CREDIT bill to CUSTOMER ends here

                    //Getting New receipt series to insert DEBIT in PCSNP_DAYBOOK_MANAGEMENT table for Credit Customers bill
                    cmd = new SqlCommand("GETRECEIPTSERIES", con, tran);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.Add("@CurrSeries", SqlDbType.VarChar, 30);
                    cmd.Parameters["@CurrSeries"].Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    prefno = cmd.Parameters["@CurrSeries"].Value.ToString();

                    // INSERTING SETTLEMENT MODE INTO THE 'PCSNP_DAYBOOK_MANAGEMENT' TABLE ------ Daybook Management Table

                    string s3 = "insert into PCSNP_DAYBOOK_MANAGEMENT(Date,DayBook_Type,Reference_No,Settlement_Mode,DayBook_Head,Cash,CBCard,Cheque,Credit,GRCredit,Transfer_Amt,PAYTM,TaxableAmt,Tax,Amount,Pay_Amount,BillType,Status,Narration,Session,Firm)" +
                        "values(@Date,@DayBook_Type,@Reference_No,@Settlement_Mode,@DayBook_Head,@Cash,@CBCard,@Cheque,@Credit,@GRCredit,@Transfer_Amt,@PAYTM,@TaxableAmt,@Tax,@Amount,@Pay_Amount,@BillType,@Status,@Narration,@Session,@Firm)";
                    cmd = new SqlCommand(s3, con, tran);
                    cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(date));
                    cmd.Parameters.AddWithValue("@DayBook_Type", "Receipt");
                    cmd.Parameters.AddWithValue("@Reference_No", prefno);
                    cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                    cmd.Parameters.AddWithValue("@DayBook_Head", "WP");
                    cmd.Parameters.AddWithValue("@Cash", cashpayment);
                    cmd.Parameters.AddWithValue("@CBCard", ccredit);
                    cmd.Parameters.AddWithValue("@Cheque", cheque);
                    cmd.Parameters.AddWithValue("@Credit", custcredit);
                    cmd.Parameters.AddWithValue("@GRCredit", custgrcredit);
                    cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                    cmd.Parameters.AddWithValue("@PAYTM", paytm);
                    cmd.Parameters.AddWithValue("@TaxableAmt", txtTAXAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Tax", txtGST.Text.Trim());
                    cmd.Parameters.AddWithValue("@Amount", settamount);//----this is Tot_Amt with advance amt detail
                    cmd.Parameters.AddWithValue("@Pay_Amount", "0.00");
                    cmd.Parameters.AddWithValue("@BillType", "NET");
                    cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@Narration", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();

                    tran.Commit();
                    con.Close();
                    //UPDATING CURRENT RECEIPT SERIES
                    GETCURRRECEIPTSERIES(); 
                    //  GIVING STATUS -Bill Saved Successfully
                    MessageBox.Show("BILL SAVED SUCCESSFULLY");
                }

                //IF BILL MODIFIED PRESS EDIT ORDER BUTTON and UPDATE esctimate BILL ---Updation
                if (rbtnEORDER.Checked)
                {

                    //IF BILL EXIST----------If Bill exist and after modification again it do IUBILL process
                    con.Open();
                    string strBILLNO = "select CustomerName from PCSNP_BILLPRINT where BillNo=@BillNo and Session=@Session";
                    cmd = new SqlCommand(strBILLNO, con);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    reader = cmd.ExecuteReader();
                    bool billExists = reader != null && reader.HasRows;
                    con.Close();
                    if (billExists)
                    {
                        // One transaction for the bill's statements: when one fails, closing the connection
                        // rolls back the others, so no part of the bill is left behind.
                        con.Open();
                        SqlTransaction tran = con.BeginTransaction();
                        //DELETING ESTIMATE FROM 'PCSNP_BILL' TABLE - For Deleting particulars of bill ----Bill old particular delete statement
                        string strDB = "delete from PCSNP_BILL where BillNo=@BillNo and Session=@Session";
                        cmd = new SqlCommand(strDB, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.ExecuteNonQuery();

                        //MODIFY ESTIMATE ---newly imported particulars of the bill
                        //MODIFY ESTIMATE ORDER  ----Bill new particular update statement

                        // INSERTING ORDER ITEMS INTO 'PCSNP_BILL' TABLE ------ Main bill Table
                        for (int i = 0; i < dgvORDER.Rows.Count; i++)
                        {
                            string s = "insert into PCSNP_BILL(BillNo,CustomerName,Address,MobileNo,SNo,Particular,PCS,Box,UOM,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                                "values(@BillNo,@CustomerName,@Address,@MobileNo,@SNo,@Particular,@PCS,@Box,@UOM,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                            cmd = new SqlCommand(s, con, tran);
                            cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                            cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                            cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[i].Cells[0].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Particular", dgvORDER.Rows[i].Cells[1].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[i].Cells[2].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[i].Cells[3].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@UOM", dgvORDER.Rows[i].Cells[4].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[i].Cells[5].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[i].Cells[6].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[i].Cells[7].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[i].Cells[8].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[i].Cells[9].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[i].Cells[10].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[i].Cells[11].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[i].Cells[12].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                            cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                            cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                            cmd.Parameters.AddWithValue("@SettType", "WP");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            cmd.ExecuteNonQuery();
                        }

                        // UPDATING ORDER INTO 'PCSNP_BILLPRINT' TABLE ---Update Main Bill Master.Here no saving purpose because saving has already done before
                        string s1 = "update PCSNP_BILLPRINT set CustomerName=@CustomerName,Mobile_No=@Mobile_No,Address=@Address,TransportName=@TransportName,Gross_Amt=@Gross_Amt,Total_Amt=@Total_Amt,Adv_Amt=@Adv_Amt,Bal_Amt=@Bal_Amt,Tax_Amt=@Tax_Amt,GST=@GST,PackingCharge=@PackingCharge,ForwardingCharge=@ForwardingCharge,Misc=@Misc,SettMode=@SettMode,Cash=@Cash,Cheque=@Cheque,ChequeNo=@ChequeNo,CBCard=@CBCard,TransferAmt=@TransferAmt,Paytm=@Paytm,Credit=@Credit,GRCredit=@GRCredit,ModCurrBal=@ModCurrBal,TotalCase=@TotalCase,Remark=@Remark,BillType=@BillType,BillStatus=@BillStatus,BillDate=@BillDate,BillModifyDate=@BillModifyDate,BillModifyTime=@BillModifyTime where BillNo=@BillNo and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(s1, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                        cmd.Parameters.AddWithValue("@Mobile_No", txtMOBILENO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                        //new adding on 01-03-18 --for transport
                        cmd.Parameters.AddWithValue("@TransportName", txtTRANSPORT.Text.Trim());
                        cmd.Parameters.AddWithValue("@Gross_Amt", txtGROSSAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@Total_Amt", txtNETAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@Adv_Amt", txtADVAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@Bal_Amt", txtBALAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@Tax_Amt", txtTAXAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                        cmd.Parameters.AddWithValue("@PackingCharge", txtPCKCHARGE.Text.Trim());
                        cmd.Parameters.AddWithValue("@ForwardingCharge", txtFWDCHARGE.Text.Trim());
                        cmd.Parameters.AddWithValue("@Misc", "0.00");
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
                        cmd.Parameters.AddWithValue("@TotalCase", txtNOC.Text.Trim());
                        cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillType", "NET");
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        cmd.Parameters.AddWithValue("@BillModifyDate", Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@BillModifyTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();

                        string s3 = "update PCSNP_DAYBOOK_MANAGEMENT set Date=@Date,DayBook_Type=@DayBook_Type,Settlement_Mode=@Settlement_Mode,DayBook_Head=@DayBook_Head,Cash=@Cash,CBCard=@CBCard,Cheque=@Cheque,Credit=@Credit,GRCredit=@GRCredit,Transfer_Amt=@Transfer_Amt,PAYTM=@PAYTM,TaxableAmt=@TaxableAmt,Tax=@Tax,Amount=@Amount,Pay_Amount=@Pay_Amount,BillType=@BillType,Status=@Status where Narration=@Narration and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(s3, con, tran);
                        cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@DayBook_Type", "Receipt");
                        cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                        cmd.Parameters.AddWithValue("@DayBook_Head", "WP");
                        cmd.Parameters.AddWithValue("@Cash", cashpayment);
                        cmd.Parameters.AddWithValue("@CBCard", ccredit);
                        cmd.Parameters.AddWithValue("@Cheque", cheque);
                        cmd.Parameters.AddWithValue("@Credit", custcredit);
                        cmd.Parameters.AddWithValue("@GRCredit", custgrcredit);
                        cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                        cmd.Parameters.AddWithValue("@PAYTM", paytm);
                        cmd.Parameters.AddWithValue("@TaxableAmt", txtTAXAMT.Text.Trim());
                        cmd.Parameters.AddWithValue("@Tax", txtGST.Text.Trim());
                        cmd.Parameters.AddWithValue("@Amount", settamount);//----this is Tot_Amt with advance amt detail
                        cmd.Parameters.AddWithValue("@Pay_Amount", "0.00");
                        cmd.Parameters.AddWithValue("@BillType", "NET");
                        cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@Narration", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();

                        //Updating PCSNP_AR_CUSTSETTLEMENT --condition G only for Customer
                        //Checking if BILL EXIST in PCSNP_AR_CUSTSETTLEMENT if settlement is changed from customer credit to Goodsreturn or cash all order requires alteration, if from credit to others alteration not required only below condition makes to update, if others to others row delete query checks and deletes row  
                        if (getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase) || string.IsNullOrEmpty(cmbSMODE.Text.Trim()))
                        {

                            string str15 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(str15, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            SqlDataReader dr20 = cmd.ExecuteReader();
                            bool settlementExists = dr20 != null && dr20.HasRows;
                            dr20.Close();
                            if (settlementExists)
                            {
                                //IF BILL EXIST
                                string str27 = "update PCSNP_AR_CUSTSETTLEMENT set Status=@Status,MobileNo=@MobileNo,Cust_Name=@Cust_Name,Address=@Address,Cash_Amt=@Cash_Amt,CrCard_Amt=@CrCard_Amt,Cheque_Amt=@Cheque_Amt,Credit_Amt=@Credit_Amt,GRCredit_Amt=@GRCredit_Amt,Transfer_Amt=@Transfer_Amt,Settlement_Mode=@Settlement_Mode, PAYTM=@PAYTM, DR=@DR,CR=@CR,BillType=@BillType,Narration=@Narration where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(str27, con, tran);
                                cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                                cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                                cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                                cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                                cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                                cmd.Parameters.AddWithValue("@GRCredit_Amt", custgrcredit);
                                cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                                cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                                cmd.Parameters.AddWithValue("@PAYTM", paytm);
                                cmd.Parameters.AddWithValue("@DR", custcredit);
                                cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit) + Convert.ToDouble(advamt)).ToString("0.00"));
                                cmd.Parameters.AddWithValue("@BillType", "NET");
                                cmd.Parameters.AddWithValue("@Narration", txtREMARK.Text.Trim());
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                //IF BILL DOESN'T EXIST - If it is handcash/goodsreturn bill--- Modifaction - if bill is changed fromcustomer to other types it might not exist
                                //INSERTING CHANGED BILL INTO 'PCSNP_AR_CUSTSETTLEMENT' TABLE if modification is changing DEBIT to HANDCASH / GOODSRETURN
                                string s2=
                                        "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)" +
                                        "values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)";
                                cmd = new SqlCommand(s2, con, tran);
                                
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@PInvoiceNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                                cmd.Parameters.AddWithValue("@Settlement_Mode", cmbSMODE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Received_Date", Convert.ToDateTime(date));
                                cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                                cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                                cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                                cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                                cmd.Parameters.AddWithValue("@GRCredit_Amt", custgrcredit);
                                cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                                cmd.Parameters.AddWithValue("@PAYTM", paytm);
                                cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                                cmd.Parameters.AddWithValue("@BillType", "NET");
                                cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                                cmd.Parameters.AddWithValue("@Type", "WP");
                                cmd.Parameters.AddWithValue("@DR", custcredit);
                                cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit) + Convert.ToDouble(advamt)).ToString("0.00"));
                                cmd.Parameters.AddWithValue("@Narration", txtREMARK.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.ExecuteNonQuery();
                            }
                    }
                    else
                    {

                    // ---- else part-If not R-- -if not credit row delete if modified and done as handcash or goodsreturn then here on modifying old deleting entry credit from customer records deletion process

                        string str16 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(str16, con, tran);
                        cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        SqlDataReader dr25 = cmd.ExecuteReader();
                        bool oldSettlementExists = dr25 != null && dr25.HasRows;
                        dr25.Close();
                        if (oldSettlementExists)
                        {
                            string str28 = "delete from  PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(str28, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            cmd.ExecuteNonQuery();
                        }
                    }
                        tran.Commit();
                        con.Close();
                        //  GIVING STATUS - Bill Updated Successfully
                        MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                    }

                    //IF BILL NO DOESN'T EXIST 
                    else
                    {
                        MessageBox.Show("BILL NO. DOESN'T EXIST");
                    }
                }
                return true;
            }
            catch (SqlException exp)//-SQL Exception
            {
                MessageBox.Show(exp.Message.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
            finally
            {
                con.Close();
            }
        }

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripClose = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtnCRORDER = new System.Windows.Forms.RadioButton();
            this.rbtnEORDER = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtORDERNO = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.estimateDATE = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCUSTNAME = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMOBILENO = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtADDRESS = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtTRANSPORT = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lblBALANCE = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtSNO = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtPARTICULAR = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtBOX = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtQUANTITY = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbUOM = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtRATE = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbGST = new System.Windows.Forms.ComboBox();
            this.btnADD = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.txtTAXAMT = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtGST = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtPCKCHARGE = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtFWDCHARGE = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtGROSSAMT = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtNETAMT = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtADVAMT = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.txtBALAMT = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtNOC = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cmbSMODE = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmbESTATUS = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.txtREMARK = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.btnSAVE = new System.Windows.Forms.Button();
            this.btnPRINT = new System.Windows.Forms.Button();
            this.btnNEW = new System.Windows.Forms.Button();
            this.btnCLOSE = new System.Windows.Forms.Button();
            this.dgvORDER = new System.Windows.Forms.DataGridView();
            this.SNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Particular = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Box = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PCS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UOM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Total = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TaxCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TaxableAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GST = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiscPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiscAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvCUSTSALE = new System.Windows.Forms.DataGridView();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvORDER)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCUSTSALE)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripNew,
            this.toolStripClose});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripNew
            // 
            this.toolStripNew.Name = "toolStripNew";
            this.toolStripNew.Size = new System.Drawing.Size(43, 20);
            this.toolStripNew.Text = "&New";
            this.toolStripNew.Click += new System.EventHandler(this.toolStripNew_Click);
            // 
            // toolStripClose
            // 
            this.toolStripClose.Name = "toolStripClose";
            this.toolStripClose.Size = new System.Drawing.Size(48, 20);
            this.toolStripClose.Text = "&Close";
            this.toolStripClose.Click += new System.EventHandler(this.toolStripClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtnCRORDER);
            this.groupBox1.Controls.Add(this.rbtnEORDER);
            this.groupBox1.Location = new System.Drawing.Point(12, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 45);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // rbtnCRORDER
            // 
            this.rbtnCRORDER.AutoSize = true;
            this.rbtnCRORDER.Location = new System.Drawing.Point(15, 17);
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
            this.rbtnEORDER.Location = new System.Drawing.Point(155, 17);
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
            this.label1.Location = new System.Drawing.Point(330, 45);
            this.label1.Name = "label1";
            this.label1.TabIndex = 2;
            this.label1.Text = "ESTIMATE NO.";
            // 
            // txtORDERNO
            // 
            this.txtORDERNO.Location = new System.Drawing.Point(420, 42);
            this.txtORDERNO.Name = "txtORDERNO";
            this.txtORDERNO.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtORDERNO.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtORDERNO.Size = new System.Drawing.Size(130, 20);
            this.txtORDERNO.TabIndex = 3;
            this.txtORDERNO.TextChanged += new System.EventHandler(this.txtORDERNO_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(570, 45);
            this.label2.Name = "label2";
            this.label2.TabIndex = 4;
            this.label2.Text = "DATE";
            // 
            // estimateDATE
            // 
            this.estimateDATE.CustomFormat = "dd MMMM yyyy";
            this.estimateDATE.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.estimateDATE.Location = new System.Drawing.Point(615, 42);
            this.estimateDATE.Name = "estimateDATE";
            this.estimateDATE.Size = new System.Drawing.Size(180, 20);
            this.estimateDATE.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 88);
            this.label3.Name = "label3";
            this.label3.TabIndex = 6;
            this.label3.Text = "CUSTOMER";
            // 
            // txtCUSTNAME
            // 
            this.txtCUSTNAME.Location = new System.Drawing.Point(90, 85);
            this.txtCUSTNAME.Name = "txtCUSTNAME";
            this.txtCUSTNAME.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtCUSTNAME.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtCUSTNAME.Size = new System.Drawing.Size(220, 20);
            this.txtCUSTNAME.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(325, 88);
            this.label4.Name = "label4";
            this.label4.TabIndex = 8;
            this.label4.Text = "MOBILE NO.";
            // 
            // txtMOBILENO
            // 
            this.txtMOBILENO.Location = new System.Drawing.Point(400, 85);
            this.txtMOBILENO.Name = "txtMOBILENO";
            this.txtMOBILENO.Size = new System.Drawing.Size(150, 20);
            this.txtMOBILENO.TabIndex = 9;
            this.txtMOBILENO.TextChanged += new System.EventHandler(this.txtMOBILENO_TextChanged);
            this.txtMOBILENO.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMOBILENO_KeyPress);
            this.txtMOBILENO.Leave += new System.EventHandler(this.txtMOBILENO_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(565, 88);
            this.label5.Name = "label5";
            this.label5.TabIndex = 10;
            this.label5.Text = "ADDRESS";
            // 
            // txtADDRESS
            // 
            this.txtADDRESS.Location = new System.Drawing.Point(630, 85);
            this.txtADDRESS.Name = "txtADDRESS";
            this.txtADDRESS.Size = new System.Drawing.Size(358, 20);
            this.txtADDRESS.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 118);
            this.label6.Name = "label6";
            this.label6.TabIndex = 12;
            this.label6.Text = "TRANSPORT";
            // 
            // txtTRANSPORT
            // 
            this.txtTRANSPORT.Location = new System.Drawing.Point(90, 115);
            this.txtTRANSPORT.Name = "txtTRANSPORT";
            this.txtTRANSPORT.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtTRANSPORT.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtTRANSPORT.Size = new System.Drawing.Size(220, 20);
            this.txtTRANSPORT.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(325, 118);
            this.label7.Name = "label7";
            this.label7.TabIndex = 14;
            this.label7.Text = "CURRENT BALANCE";
            // 
            // lblBALANCE
            // 
            this.lblBALANCE.AutoSize = true;
            this.lblBALANCE.Location = new System.Drawing.Point(440, 118);
            this.lblBALANCE.Name = "lblBALANCE";
            this.lblBALANCE.TabIndex = 15;
            this.lblBALANCE.Text = "0.00";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 148);
            this.label8.Name = "label8";
            this.label8.TabIndex = 16;
            this.label8.Text = "S.NO";
            // 
            // txtSNO
            // 
            this.txtSNO.Location = new System.Drawing.Point(12, 165);
            this.txtSNO.Name = "txtSNO";
            this.txtSNO.ReadOnly = true;
            this.txtSNO.TabStop = false;
            this.txtSNO.Size = new System.Drawing.Size(45, 20);
            this.txtSNO.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(62, 148);
            this.label9.Name = "label9";
            this.label9.TabIndex = 18;
            this.label9.Text = "PARTICULAR";
            // 
            // txtPARTICULAR
            // 
            this.txtPARTICULAR.Location = new System.Drawing.Point(62, 165);
            this.txtPARTICULAR.Name = "txtPARTICULAR";
            this.txtPARTICULAR.Size = new System.Drawing.Size(250, 20);
            this.txtPARTICULAR.TabIndex = 19;
            this.txtPARTICULAR.TextChanged += new System.EventHandler(this.txtPARTICULAR_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(317, 148);
            this.label10.Name = "label10";
            this.label10.TabIndex = 20;
            this.label10.Text = "BOX";
            // 
            // txtBOX
            // 
            this.txtBOX.Location = new System.Drawing.Point(317, 165);
            this.txtBOX.Name = "txtBOX";
            this.txtBOX.Size = new System.Drawing.Size(60, 20);
            this.txtBOX.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(382, 148);
            this.label11.Name = "label11";
            this.label11.TabIndex = 22;
            this.label11.Text = "QUANTITY";
            // 
            // txtQUANTITY
            // 
            this.txtQUANTITY.Location = new System.Drawing.Point(382, 165);
            this.txtQUANTITY.Name = "txtQUANTITY";
            this.txtQUANTITY.Size = new System.Drawing.Size(70, 20);
            this.txtQUANTITY.TabIndex = 23;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(457, 148);
            this.label12.Name = "label12";
            this.label12.TabIndex = 24;
            this.label12.Text = "UOM";
            // 
            // cmbUOM
            // 
            this.cmbUOM.FormattingEnabled = true;
            this.cmbUOM.Items.AddRange(new object[] {
            "PCS",
            "BOX",
            "DOZEN",
            "SET",
            "KG",
            "MTR"});
            this.cmbUOM.Location = new System.Drawing.Point(457, 165);
            this.cmbUOM.Name = "cmbUOM";
            this.cmbUOM.Size = new System.Drawing.Size(80, 21);
            this.cmbUOM.TabIndex = 25;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(542, 148);
            this.label13.Name = "label13";
            this.label13.TabIndex = 26;
            this.label13.Text = "RATE";
            // 
            // txtRATE
            // 
            this.txtRATE.Location = new System.Drawing.Point(542, 165);
            this.txtRATE.Name = "txtRATE";
            this.txtRATE.Size = new System.Drawing.Size(80, 20);
            this.txtRATE.TabIndex = 27;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(627, 148);
            this.label14.Name = "label14";
            this.label14.TabIndex = 28;
            this.label14.Text = "TAX";
            // 
            // cmbGST
            // 
            this.cmbGST.FormattingEnabled = true;
            this.cmbGST.Location = new System.Drawing.Point(627, 165);
            this.cmbGST.Name = "cmbGST";
            this.cmbGST.Size = new System.Drawing.Size(120, 21);
            this.cmbGST.TabIndex = 29;
            // 
            // btnADD
            // 
            this.btnADD.Location = new System.Drawing.Point(752, 162);
            this.btnADD.Name = "btnADD";
            this.btnADD.Size = new System.Drawing.Size(75, 28);
            this.btnADD.TabIndex = 30;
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
            this.SNo,
            this.Particular,
            this.Box,
            this.PCS,
            this.UOM,
            this.Rate,
            this.Total,
            this.TaxCode,
            this.TaxableAmt,
            this.GST,
            this.DiscPer,
            this.DiscAmt,
            this.ActRate});
            this.dgvORDER.Location = new System.Drawing.Point(12, 195);
            this.dgvORDER.Name = "dgvORDER";
            this.dgvORDER.ReadOnly = true;
            this.dgvORDER.RowHeadersVisible = true;
            this.dgvORDER.Size = new System.Drawing.Size(976, 250);
            this.dgvORDER.TabIndex = 60;
            this.dgvORDER.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvORDER_RowHeaderMouseClick);
            this.dgvORDER.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvORDER_RowHeaderMouseClick);
            // 
            // SNo
            // 
            this.SNo.HeaderText = "S.NO";
            this.SNo.Name = "SNo";
            this.SNo.ReadOnly = true;
            this.SNo.Width = 45;
            // 
            // Particular
            // 
            this.Particular.HeaderText = "PARTICULAR";
            this.Particular.Name = "Particular";
            this.Particular.ReadOnly = true;
            this.Particular.Width = 220;
            // 
            // Box
            // 
            this.Box.HeaderText = "BOX";
            this.Box.Name = "Box";
            this.Box.ReadOnly = true;
            this.Box.Width = 55;
            // 
            // PCS
            // 
            this.PCS.HeaderText = "PCS";
            this.PCS.Name = "PCS";
            this.PCS.ReadOnly = true;
            this.PCS.Width = 55;
            // 
            // UOM
            // 
            this.UOM.HeaderText = "UOM";
            this.UOM.Name = "UOM";
            this.UOM.ReadOnly = true;
            this.UOM.Width = 60;
            // 
            // Rate
            // 
            this.Rate.HeaderText = "RATE";
            this.Rate.Name = "Rate";
            this.Rate.ReadOnly = true;
            this.Rate.Width = 70;
            // 
            // Total
            // 
            this.Total.HeaderText = "TOTAL";
            this.Total.Name = "Total";
            this.Total.ReadOnly = true;
            this.Total.Width = 80;
            // 
            // TaxCode
            // 
            this.TaxCode.HeaderText = "TAX CODE";
            this.TaxCode.Name = "TaxCode";
            this.TaxCode.ReadOnly = true;
            this.TaxCode.Width = 80;
            // 
            // TaxableAmt
            // 
            this.TaxableAmt.HeaderText = "TAXABLE AMT";
            this.TaxableAmt.Name = "TaxableAmt";
            this.TaxableAmt.ReadOnly = true;
            this.TaxableAmt.Width = 85;
            // 
            // GST
            // 
            this.GST.HeaderText = "GST";
            this.GST.Name = "GST";
            this.GST.ReadOnly = true;
            this.GST.Width = 70;
            // 
            // DiscPer
            // 
            this.DiscPer.HeaderText = "DISC %";
            this.DiscPer.Name = "DiscPer";
            this.DiscPer.ReadOnly = true;
            this.DiscPer.Width = 55;
            // 
            // DiscAmt
            // 
            this.DiscAmt.HeaderText = "DISC AMT";
            this.DiscAmt.Name = "DiscAmt";
            this.DiscAmt.ReadOnly = true;
            this.DiscAmt.Width = 65;
            // 
            // ActRate
            // 
            this.ActRate.HeaderText = "ACT RATE";
            this.ActRate.Name = "ActRate";
            this.ActRate.ReadOnly = true;
            this.ActRate.Width = 70;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 455);
            this.label15.Name = "label15";
            this.label15.TabIndex = 31;
            this.label15.Text = "TAXABLE AMT";
            // 
            // txtTAXAMT
            // 
            this.txtTAXAMT.Location = new System.Drawing.Point(12, 472);
            this.txtTAXAMT.Name = "txtTAXAMT";
            this.txtTAXAMT.ReadOnly = true;
            this.txtTAXAMT.TabStop = false;
            this.txtTAXAMT.Size = new System.Drawing.Size(110, 20);
            this.txtTAXAMT.TabIndex = 32;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(127, 455);
            this.label16.Name = "label16";
            this.label16.TabIndex = 33;
            this.label16.Text = "GST";
            // 
            // txtGST
            // 
            this.txtGST.Location = new System.Drawing.Point(127, 472);
            this.txtGST.Name = "txtGST";
            this.txtGST.ReadOnly = true;
            this.txtGST.TabStop = false;
            this.txtGST.Size = new System.Drawing.Size(110, 20);
            this.txtGST.TabIndex = 34;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(242, 455);
            this.label17.Name = "label17";
            this.label17.TabIndex = 35;
            this.label17.Text = "PACKING";
            // 
            // txtPCKCHARGE
            // 
            this.txtPCKCHARGE.Location = new System.Drawing.Point(242, 472);
            this.txtPCKCHARGE.Name = "txtPCKCHARGE";
            this.txtPCKCHARGE.Size = new System.Drawing.Size(110, 20);
            this.txtPCKCHARGE.TabIndex = 36;
            this.txtPCKCHARGE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAMOUNT_KeyPress);
            this.txtPCKCHARGE.Leave += new System.EventHandler(this.txtAMOUNT_Leave);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(357, 455);
            this.label18.Name = "label18";
            this.label18.TabIndex = 37;
            this.label18.Text = "FORWARDING";
            // 
            // txtFWDCHARGE
            // 
            this.txtFWDCHARGE.Location = new System.Drawing.Point(357, 472);
            this.txtFWDCHARGE.Name = "txtFWDCHARGE";
            this.txtFWDCHARGE.Size = new System.Drawing.Size(110, 20);
            this.txtFWDCHARGE.TabIndex = 38;
            this.txtFWDCHARGE.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAMOUNT_KeyPress);
            this.txtFWDCHARGE.Leave += new System.EventHandler(this.txtAMOUNT_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(472, 455);
            this.label19.Name = "label19";
            this.label19.TabIndex = 39;
            this.label19.Text = "GROSS AMT";
            // 
            // txtGROSSAMT
            // 
            this.txtGROSSAMT.Location = new System.Drawing.Point(472, 472);
            this.txtGROSSAMT.Name = "txtGROSSAMT";
            this.txtGROSSAMT.Size = new System.Drawing.Size(110, 20);
            this.txtGROSSAMT.TabIndex = 40;
            this.txtGROSSAMT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGROSSAMT_KeyPress);
            this.txtGROSSAMT.Leave += new System.EventHandler(this.txtGROSSAMT_Leave);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(587, 455);
            this.label20.Name = "label20";
            this.label20.TabIndex = 41;
            this.label20.Text = "NET AMT";
            // 
            // txtNETAMT
            // 
            this.txtNETAMT.Location = new System.Drawing.Point(587, 472);
            this.txtNETAMT.Name = "txtNETAMT";
            this.txtNETAMT.ReadOnly = true;
            this.txtNETAMT.TabStop = false;
            this.txtNETAMT.Size = new System.Drawing.Size(110, 20);
            this.txtNETAMT.TabIndex = 42;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(702, 455);
            this.label21.Name = "label21";
            this.label21.TabIndex = 43;
            this.label21.Text = "ADVANCE";
            // 
            // txtADVAMT
            // 
            this.txtADVAMT.Location = new System.Drawing.Point(702, 472);
            this.txtADVAMT.Name = "txtADVAMT";
            this.txtADVAMT.Size = new System.Drawing.Size(110, 20);
            this.txtADVAMT.TabIndex = 44;
            this.txtADVAMT.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAMOUNT_KeyPress);
            this.txtADVAMT.Leave += new System.EventHandler(this.txtAMOUNT_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(817, 455);
            this.label22.Name = "label22";
            this.label22.TabIndex = 45;
            this.label22.Text = "BALANCE";
            // 
            // txtBALAMT
            // 
            this.txtBALAMT.Location = new System.Drawing.Point(817, 472);
            this.txtBALAMT.Name = "txtBALAMT";
            this.txtBALAMT.ReadOnly = true;
            this.txtBALAMT.TabStop = false;
            this.txtBALAMT.Size = new System.Drawing.Size(110, 20);
            this.txtBALAMT.TabIndex = 46;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(12, 505);
            this.label23.Name = "label23";
            this.label23.TabIndex = 47;
            this.label23.Text = "NO. OF CASES";
            // 
            // txtNOC
            // 
            this.txtNOC.Location = new System.Drawing.Point(12, 522);
            this.txtNOC.Name = "txtNOC";
            this.txtNOC.Size = new System.Drawing.Size(110, 20);
            this.txtNOC.TabIndex = 48;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(127, 505);
            this.label24.Name = "label24";
            this.label24.TabIndex = 49;
            this.label24.Text = "SETTLEMENT";
            // 
            // cmbSMODE
            // 
            this.cmbSMODE.FormattingEnabled = true;
            this.cmbSMODE.Location = new System.Drawing.Point(127, 522);
            this.cmbSMODE.Name = "cmbSMODE";
            this.cmbSMODE.Size = new System.Drawing.Size(150, 21);
            this.cmbSMODE.TabIndex = 50;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(282, 505);
            this.label25.Name = "label25";
            this.label25.TabIndex = 51;
            this.label25.Text = "STATUS";
            // 
            // cmbESTATUS
            // 
            this.cmbESTATUS.FormattingEnabled = true;
            this.cmbESTATUS.Items.AddRange(new object[] {
            "Paid",
            "Pending",
            "Ready",
            "Complete",
            "Cancel"});
            this.cmbESTATUS.Location = new System.Drawing.Point(282, 522);
            this.cmbESTATUS.Name = "cmbESTATUS";
            this.cmbESTATUS.Size = new System.Drawing.Size(110, 21);
            this.cmbESTATUS.TabIndex = 52;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(397, 505);
            this.label26.Name = "label26";
            this.label26.TabIndex = 53;
            this.label26.Text = "REMARK";
            // 
            // txtREMARK
            // 
            this.txtREMARK.Location = new System.Drawing.Point(397, 522);
            this.txtREMARK.Name = "txtREMARK";
            this.txtREMARK.Size = new System.Drawing.Size(300, 20);
            this.txtREMARK.TabIndex = 54;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(712, 505);
            this.label27.Name = "label27";
            this.label27.TabIndex = 55;
            this.label27.Text = "CUSTOMER SALES";
            // 
            // dgvCUSTSALE
            // 
            this.dgvCUSTSALE.AllowUserToAddRows = false;
            this.dgvCUSTSALE.AllowUserToDeleteRows = false;
            this.dgvCUSTSALE.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCUSTSALE.Location = new System.Drawing.Point(712, 522);
            this.dgvCUSTSALE.Name = "dgvCUSTSALE";
            this.dgvCUSTSALE.ReadOnly = true;
            this.dgvCUSTSALE.RowHeadersVisible = false;
            this.dgvCUSTSALE.Size = new System.Drawing.Size(276, 76);
            this.dgvCUSTSALE.TabIndex = 61;
            this.dgvCUSTSALE.TabStop = false;
            // 
            // btnSAVE
            // 
            this.btnSAVE.Location = new System.Drawing.Point(12, 565);
            this.btnSAVE.Name = "btnSAVE";
            this.btnSAVE.Size = new System.Drawing.Size(90, 28);
            this.btnSAVE.TabIndex = 56;
            this.btnSAVE.Text = "&SAVE";
            this.btnSAVE.UseVisualStyleBackColor = true;
            this.btnSAVE.Click += new System.EventHandler(this.btnSAVE_Click);
            // 
            // btnPRINT
            // 
            this.btnPRINT.Location = new System.Drawing.Point(108, 565);
            this.btnPRINT.Name = "btnPRINT";
            this.btnPRINT.Size = new System.Drawing.Size(90, 28);
            this.btnPRINT.TabIndex = 57;
            this.btnPRINT.Text = "&PRINT";
            this.btnPRINT.UseVisualStyleBackColor = true;
            this.btnPRINT.Click += new System.EventHandler(this.btnPRINT_Click);
            // 
            // btnNEW
            // 
            this.btnNEW.Location = new System.Drawing.Point(204, 565);
            this.btnNEW.Name = "btnNEW";
            this.btnNEW.Size = new System.Drawing.Size(90, 28);
            this.btnNEW.TabIndex = 58;
            this.btnNEW.Text = "&NEW";
            this.btnNEW.UseVisualStyleBackColor = true;
            this.btnNEW.Click += new System.EventHandler(this.btnNEW_Click);
            // 
            // btnCLOSE
            // 
            this.btnCLOSE.Location = new System.Drawing.Point(300, 565);
            this.btnCLOSE.Name = "btnCLOSE";
            this.btnCLOSE.Size = new System.Drawing.Size(90, 28);
            this.btnCLOSE.TabIndex = 59;
            this.btnCLOSE.Text = "&CLOSE";
            this.btnCLOSE.UseVisualStyleBackColor = true;
            this.btnCLOSE.Click += new System.EventHandler(this.btnCLOSE_Click);
            // 
            // ESTIMATEOTHER
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 605);
            this.Controls.Add(this.btnCLOSE);
            this.Controls.Add(this.btnNEW);
            this.Controls.Add(this.btnPRINT);
            this.Controls.Add(this.btnSAVE);
            this.Controls.Add(this.dgvCUSTSALE);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.txtREMARK);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.cmbESTATUS);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.cmbSMODE);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.txtNOC);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.txtBALAMT);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.txtADVAMT);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.txtNETAMT);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.txtGROSSAMT);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtFWDCHARGE);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.txtPCKCHARGE);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.txtGST);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.txtTAXAMT);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.dgvORDER);
            this.Controls.Add(this.btnADD);
            this.Controls.Add(this.cmbGST);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.txtRATE);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cmbUOM);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.txtQUANTITY);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtBOX);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtPARTICULAR);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtSNO);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblBALANCE);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtTRANSPORT);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtADDRESS);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtMOBILENO);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtCUSTNAME);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.estimateDATE);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtORDERNO);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ESTIMATEOTHER";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ESTIMATE OTHER";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ESTIMATEOTHER_FormClosed);
            this.Load += new System.EventHandler(this.ESTIMATEOTHER_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ESTIMATEOTHER_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvORDER)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCUSTSALE)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripNew;
        private System.Windows.Forms.ToolStripMenuItem toolStripClose;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbtnCRORDER;
        private System.Windows.Forms.RadioButton rbtnEORDER;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtORDERNO;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker estimateDATE;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCUSTNAME;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtMOBILENO;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtADDRESS;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtTRANSPORT;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblBALANCE;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtSNO;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtPARTICULAR;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtBOX;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtQUANTITY;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbUOM;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtRATE;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbGST;
        private System.Windows.Forms.Button btnADD;
        private System.Windows.Forms.DataGridView dgvORDER;
        private System.Windows.Forms.DataGridViewTextBoxColumn SNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Particular;
        private System.Windows.Forms.DataGridViewTextBoxColumn Box;
        private System.Windows.Forms.DataGridViewTextBoxColumn PCS;
        private System.Windows.Forms.DataGridViewTextBoxColumn UOM;
        private System.Windows.Forms.DataGridViewTextBoxColumn Rate;
        private System.Windows.Forms.DataGridViewTextBoxColumn Total;
        private System.Windows.Forms.DataGridViewTextBoxColumn TaxCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn TaxableAmt;
        private System.Windows.Forms.DataGridViewTextBoxColumn GST;
        private System.Windows.Forms.DataGridViewTextBoxColumn DiscPer;
        private System.Windows.Forms.DataGridViewTextBoxColumn DiscAmt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActRate;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtTAXAMT;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtGST;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtPCKCHARGE;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtFWDCHARGE;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtGROSSAMT;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtNETAMT;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtADVAMT;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtBALAMT;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtNOC;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cmbSMODE;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cmbESTATUS;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox txtREMARK;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.DataGridView dgvCUSTSALE;
        private System.Windows.Forms.Button btnSAVE;
        private System.Windows.Forms.Button btnPRINT;
        private System.Windows.Forms.Button btnNEW;
        private System.Windows.Forms.Button btnCLOSE;
        private System.Windows.Forms.ToolTip tooltip;
    }
}
