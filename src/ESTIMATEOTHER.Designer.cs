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
        private void IUBILL()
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

                    // INSERTING ORDER ITEMS INTO 'PCSNP_BILL' TABLE ------ Main bill Table
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        string s = "insert into PCSNP_BILL(BillNo,CustomerName,Address,MobileNo,SNo,Particular,PCS,Box,UOM,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                            "values(@BillNo,@CustomerName,@Address,@MobileNo,@SNo,@Particular,@PCS,@Box,@UOM,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                        cmd = new SqlCommand(s, con);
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
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    // INSERTING ORDER ITEMS INTO 'PCSNP_BILLPRINT' TABLE ------ Main bill master Table
                    string s1 = "insert into PCSNP_BILLPRINT(BillNo,CustomerName,Mobile_No,Address,TransportName,Gross_Amt,Total_Amt,Adv_Amt,Bal_Amt,Tax_Amt,GST,PackingCharge,ForwardingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,GRCredit,CurrBal,TotalCase,Remark,BillStatus,BillType,SettType,BillDate,BillTime,Session,Firm)" +
                        "values(@BillNo,@CustomerName,@Mobile_No,@Address,@TransportName,@Gross_Amt,@Total_Amt,@Adv_Amt,@Bal_Amt,@Tax_Amt,@GST,@PackingCharge,@ForwardingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@GRCredit,@CurrBal,@TotalCase,@Remark,@BillStatus,@BillType,@SettType,@BillDate,@BillTime,@Session,@Firm)";
                    cmd = new SqlCommand(s1, con);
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
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();

                    // INSERTING SETTLEMENT MODE INTO THE 'PCSNP_AR_CUSTSETTLEMENT' TABLE ------   Accounts Receivable Table
                    // If settlement is G - CUSTOMER CREDIT, inserting bill
                    if (string.IsNullOrEmpty(cmbSMODE.Text.Trim()) || getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase))
                    {

                            string s2 = "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)" +
                             "values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)";
                            cmd = new SqlCommand(s2, con);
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
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();

                    } //---- if condition for inserting CREDIT bill to CUSTOMER ends here

                    //Getting New receipt series to insert DEBIT in PCSNP_DAYBOOK_MANAGEMENT table for Credit Customers bill
                    cmd = new SqlCommand("GETRECEIPTSERIES", con);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.Add("@CurrSeries", SqlDbType.VarChar, 30);
                    cmd.Parameters["@CurrSeries"].Direction = ParameterDirection.Output;
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();
                    prefno = cmd.Parameters["@CurrSeries"].Value.ToString();

                    // INSERTING SETTLEMENT MODE INTO THE 'PCSNP_DAYBOOK_MANAGEMENT' TABLE ------ Daybook Management Table

                    string s3 = "insert into PCSNP_DAYBOOK_MANAGEMENT(Date,DayBook_Type,Reference_No,Settlement_Mode,DayBook_Head,Cash,CBCard,Cheque,Credit,GRCredit,Transfer_Amt,PAYTM,TaxableAmt,Tax,Amount,Pay_Amount,BillType,Status,Narration,Session,Firm)" +
                        "values(@Date,@DayBook_Type,@Reference_No,@Settlement_Mode,@DayBook_Head,@Cash,@CBCard,@Cheque,@Credit,@GRCredit,@Transfer_Amt,@PAYTM,@TaxableAmt,@Tax,@Amount,@Pay_Amount,@BillType,@Status,@Narration,@Session,@Firm)";
                    cmd = new SqlCommand(s3, con);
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
                    con.Open();
                    cmd.ExecuteNonQuery();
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
                        //DELETING ESTIMATE FROM 'PCSNP_BILL' TABLE - For Deleting particulars of bill ----Bill old particular delete statement
                        string strDB = "delete from PCSNP_BILL where BillNo=@BillNo and Session=@Session";
                        cmd = new SqlCommand(strDB, con);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        //MODIFY ESTIMATE ---newly imported particulars of the bill
                        //MODIFY ESTIMATE ORDER  ----Bill new particular update statement

                        // INSERTING ORDER ITEMS INTO 'PCSNP_BILL' TABLE ------ Main bill Table
                        for (int i = 0; i < dgvORDER.Rows.Count; i++)
                        {
                            string s = "insert into PCSNP_BILL(BillNo,CustomerName,Address,MobileNo,SNo,Particular,PCS,Box,UOM,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                                "values(@BillNo,@CustomerName,@Address,@MobileNo,@SNo,@Particular,@PCS,@Box,@UOM,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                            cmd = new SqlCommand(s, con);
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
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                        }

                        // UPDATING ORDER INTO 'PCSNP_BILLPRINT' TABLE ---Update Main Bill Master.Here no saving purpose because saving has already done before
                        string s1 = "update PCSNP_BILLPRINT set CustomerName=@CustomerName,Mobile_No=@Mobile_No,Address=@Address,TransportName=@TransportName,Gross_Amt=@Gross_Amt,Total_Amt=@Total_Amt,Adv_Amt=@Adv_Amt,Bal_Amt=@Bal_Amt,Tax_Amt=@Tax_Amt,GST=@GST,PackingCharge=@PackingCharge,ForwardingCharge=@ForwardingCharge,Misc=@Misc,SettMode=@SettMode,Cash=@Cash,Cheque=@Cheque,ChequeNo=@ChequeNo,CBCard=@CBCard,TransferAmt=@TransferAmt,Paytm=@Paytm,Credit=@Credit,GRCredit=@GRCredit,ModCurrBal=@ModCurrBal,TotalCase=@TotalCase,Remark=@Remark,BillType=@BillType,BillStatus=@BillStatus,BillModifyDate=@BillModifyDate,BillModifyTime=@BillModifyTime where BillNo=@BillNo and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(s1, con);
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
                        cmd.Parameters.AddWithValue("@BillModifyDate", Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@BillModifyTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        string s3 = "update PCSNP_DAYBOOK_MANAGEMENT set Date=@Date,DayBook_Type=@DayBook_Type,Settlement_Mode=@Settlement_Mode,DayBook_Head=@DayBook_Head,Cash=@Cash,CBCard=@CBCard,Cheque=@Cheque,Credit=@Credit,GRCredit=@GRCredit,Transfer_Amt=@Transfer_Amt,PAYTM=@PAYTM,TaxableAmt=@TaxableAmt,Tax=@Tax,Amount=@Amount,Pay_Amount=@Pay_Amount,BillType=@BillType,Status=@Status where Narration=@Narration and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(s3, con);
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
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        //Updating PCSNP_AR_CUSTSETTLEMENT --condition G only for Customer
                        //Checking if BILL EXIST in PCSNP_AR_CUSTSETTLEMENT if settlement is changed from customer credit to Goodsreturn or cash all order requires alteration, if from credit to others alteration not required only below condition makes to update, if others to others row delete query checks and deletes row  
                        if (getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase) || string.IsNullOrEmpty(cmbSMODE.Text.Trim()))
                        {

                            con.Open();
                            string str15 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(str15, con);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            SqlDataReader dr20 = cmd.ExecuteReader();
                            bool settlementExists = dr20 != null && dr20.HasRows;
                            con.Close();
                            if (settlementExists)
                            {
                                //IF BILL EXIST
                                string str27 = "update PCSNP_AR_CUSTSETTLEMENT set Status=@Status,MobileNo=@MobileNo,Cust_Name=@Cust_Name,Address=@Address,Cash_Amt=@Cash_Amt,CrCard_Amt=@CrCard_Amt,Cheque_Amt=@Cheque_Amt,Credit_Amt=@Credit_Amt,GRCredit_Amt=@GRCredit_Amt,Transfer_Amt=@Transfer_Amt,Settlement_Mode=@Settlement_Mode, PAYTM=@PAYTM, DR=@DR,CR=@CR,BillType=@BillType,Narration=@Narration where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(str27, con);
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
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            else
                            {
                                //IF BILL DOESN'T EXIST - If it is handcash/goodsreturn bill--- Modifaction - if bill is changed fromcustomer to other types it might not exist
                                //INSERTING CHANGED BILL INTO 'PCSNP_AR_CUSTSETTLEMENT' TABLE if modification is changing DEBIT to HANDCASH / GOODSRETURN
                                string s2=
                                        "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)" +
                                        "values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)";
                                cmd = new SqlCommand(s2, con);
                                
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
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                    }
                    else
                    {

                    // ---- else part-If not R-- -if not credit row delete if modified and done as handcash or goodsreturn then here on modifying old deleting entry credit from customer records deletion process

                        con.Open();
                        string str16 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(str16, con);
                        cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        SqlDataReader dr25 = cmd.ExecuteReader();
                        bool oldSettlementExists = dr25 != null && dr25.HasRows;
                        con.Close();
                        if (oldSettlementExists)
                        {
                            string str28 = "delete from  PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(str28, con);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                        }
                    }
                        //  GIVING STATUS - Bill Updated Successfully
                        MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                    }

                    //IF BILL NO DOESN'T EXIST 
                    else
                    {
                        MessageBox.Show("BILL NO. DOESN'T EXIST");
                    }
                }
            }
            catch (SqlException exp)//-SQL Exception
            {
                MessageBox.Show(exp.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }
    }
}
