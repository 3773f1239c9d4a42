using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Drawing.Imaging;
using System.Management;
using System.ComponentModel;
using System.Net.Mail;
using System.Media;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Linq;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATE : Form
    {
        /// <summary>
        /// Saves the bill on screen. When rbtnCRORDER is checked it creates a new bill, and when
        /// rbtnEORDER is checked it rewrites an existing one. Every branch puts the whole gross
        /// amount into exactly one payment column and writes "0.00" to all the others, so the
        /// print, settlement and day-book rows always agree on the split. Each command opens and
        /// closes the connection on its own, with no shared transaction. If one step fails, the
        /// rows written by earlier steps stay in place.
        /// </summary>
        private void IUBILL()
        {
            //try block
            try
            {
                #region ADD SETTLEMENT CODE
                //get selected sett mode name
                var sqlCMD1 = "select Settlement_Mode from PCSNP_SETTLEMENT where Description=@Description";
                // The combo shows a description, but the branches below compare on the stored
                // Settlement_Mode code. This lookup turns the on-screen text into that code.
                da = new SqlDataAdapter(sqlCMD1, con);
                da.SelectCommand.Parameters.AddWithValue("@Description", cmbSMODE.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "PCSNP_SETTLEMENT");
                if (ds.Tables["PCSNP_SETTLEMENT"].Rows.Count > 0)
                {
                    getsettmode = ds.Tables["PCSNP_SETTLEMENT"].Rows[0]["Settlement_Mode"].ToString();
                }
                else
                {
                    // When the combo text is empty or matches no description, getsettmode is
                    // empty. None of the named branches match an empty value, so the bill falls
                    // into the final else branch and is stored as customer credit.
                    getsettmode = "";
                }

                //SAVE SETTLEMENT
                if (getsettmode.Equals("C - CASH PAYMENT", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cashpayment = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    ccredit = "0.00";
                    custcredit = "0.00";
                    // bchand1 is set to the gross amount only for cash payments. Every other mode
                    // sets it to "0.00".
                    bchand1 = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                    custgrcredit = "0.00";
                    settamount = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                }
                else if (getsettmode.Equals("B - BANKER CHEQUE", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cheque = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    settamount = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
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
                    ccredit = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    settamount = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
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
                    tranamt = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    settamount = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    ccredit = "0.00";
                    bchand1 = "0.00";
                    custgrcredit = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    cheque = "0.00";
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("P - PAYTM", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    paytm = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    settamount = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    ccredit = "0.00";
                    tranamt = "0.00";
                }
                else if (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    custgrcredit = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    settamount = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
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
                    custcredit = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    settamount = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    ccredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                #endregion

                #region SAVE BILLING
                if (rbtnCRORDER.Checked)
                {
                    // This runs before the first row of the new bill is inserted. All rows of the
                    // bill then use the number in txtORDERNO.
                    GETCURRBILLSERIES();

                    //save data into details
                    for (int k = 0; k < dgvORDER.Rows.Count; k++)
                    {
                        var sqlCMD = "insert into PCSNP_BILL(BillNo,CustomerName,SNo,Particular,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                                     "values(@BillNo,@CustomerName,@SNo,@Particular,@DNO,@Box,@PCS,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                        cmd = new SqlCommand(sqlCMD, con);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                        cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[k].Cells[0].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Particular", dgvORDER.Rows[k].Cells[1].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DNO", dgvORDER.Rows[k].Cells[2].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[k].Cells[3].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[k].Cells[4].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[k].Cells[5].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[k].Cells[6].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[k].Cells[7].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[k].Cells[8].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[k].Cells[9].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[k].Cells[10].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[k].Cells[11].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[k].Cells[12].FormattedValue.ToString());
                        // Convert.ToDateTime parses the date text using the current culture. If
                        // the text cannot be parsed, it throws before this row is written.
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        // The time is stored as 12-hour text with AM/PM, for example "03:07:45
                        // PM".
                        cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        // "WP" is written to the SettType column of both the bill lines and the
                        // bill print row. It is also written to Type in the settlement row and to
                        // DayBook_Head in the day-book row.
                        cmd.Parameters.AddWithValue("@SettType", "WP");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }

                    //save data into print
                    var pcsCMD = "insert into PCSNP_BILLPRINT(BillNo,CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,GRCredit,CurrBal,Remark,BillStatus,BillType,SettType,BillDate,BillTime,Session,Firm)" +
                                  "values(@BillNo,@CustomerName,@Mobile_No,@Address,@Total_Amt,@Tax_Amt,@GST,@PackingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@GRCredit,@CurrBal,@Remark,@BillStatus,@BillType,@SettType,@BillDate,@BillTime,@Session,@Firm)";
                    cmd = new SqlCommand(pcsCMD, con);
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
                    // CurrBal is written only when the bill is created. An edit writes the balance
                    // to ModCurrBal instead and leaves CurrBal as it was.
                    cmd.Parameters.AddWithValue("@CurrBal", lblBALANCE.Text);
                    cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                    cmd.Parameters.AddWithValue("@SettType", "WP");
                    cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();

                    //save data into customer settlement
                    if (string.IsNullOrEmpty(cmbSMODE.Text.Trim()) || getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var pcsCusCMD = "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)" +
                            "values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)";
                        cmd = new SqlCommand(pcsCusCMD, con);
                        // The bill number is used as both the receipt number and the invoice
                        // number. The edit path finds this row again by that value.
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
                        cmd.Parameters.AddWithValue("@Type", "WP");
                        // DR carries the amount left on credit, and CR carries the sum of every
                        // other column. Since only one column is non-zero, exactly one side holds
                        // the gross amount. For example, a 1250.50 credit bill gives DR "1250.50"
                        // and CR "0". A goods return of 1250.50 gives DR "0.00" and CR "1250.5".
                        cmd.Parameters.AddWithValue("@DR", custcredit);
                        // Here the sum uses ToString() with no format, so trailing zeros are
                        // dropped (1250.50 becomes "1250.5"). The edit path formats the same sum
                        // with "0.00".
                        cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit)).ToString());
                        cmd.Parameters.AddWithValue("@Narration", txtREMARK.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }

                    //SERIES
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

                    //save data into daybook management
                    var pcsDBCMD = "insert into PCSNP_DAYBOOK_MANAGEMENT(Date,DayBook_Type,Reference_No,Settlement_Mode,DayBook_Head,Cash,CBCard,Cheque,Credit,GRCredit,Transfer_Amt,PAYTM,TaxableAmt,Tax,Amount,Pay_Amount,BillType,Status,Narration,Session,Firm)" +
                                  "values(@Date,@DayBook_Type,@Reference_No,@Settlement_Mode,@DayBook_Head,@Cash,@CBCard,@Cheque,@Credit,@GRCredit,@Transfer_Amt,@PAYTM,@TaxableAmt,@Tax,@Amount,@Pay_Amount,@BillType,@Status,@Narration,@Session,@Firm)";
                    cmd = new SqlCommand(pcsDBCMD, con);
                    cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@DayBook_Type", "Receipt");
                    // The receipt number becomes the day-book reference, while Narration stores
                    // the bill number. The edit path finds the day-book row through Narration, so
                    // the bill number must keep going there.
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
                    cmd.Parameters.AddWithValue("@Amount", settamount);
                    // A bill is always posted as a receipt, so Pay_Amount is always "0.00" and the
                    // amount goes into Amount.
                    cmd.Parameters.AddWithValue("@Pay_Amount", "0.00");
                    cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                    cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@Narration", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();

                    // This runs only after the day-book row has been written with prefno.
                    GETCURRRECEIPTSERIES();

                    MessageBox.Show("BILL SAVED SUCCESSFULLY");
                }
                #endregion

                #region EDIT BILLING
                // The create and edit sections are separate ifs rather than an else. If neither
                // radio button is checked, only the settlement values are worked out and nothing
                // is saved.
                if (rbtnEORDER.Checked)
                {
                    //check bill number is available or no
                    con.Open();
                    // The existence check matches on BillNo and Session only. The update below
                    // also filters on Firm.
                    var sqlCMD7x = "select CustomerName from PCSNP_BILLPRINT where BillNo=@BillNo and Session=@Session";
                    cmd = new SqlCommand(sqlCMD7x, con);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        // Closing the connection also closes the open reader. That has to happen
                        // before the next command runs on the same connection.
                        con.Close();

                        //delete data into details
                        var sqlCMD = "delete from PCSNP_BILL where BillNo=@BillNo and Session=@Session";
                        cmd = new SqlCommand(sqlCMD, con);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        //save data into details again
                        for (int a = 0; a < dgvORDER.Rows.Count; a++)
                        {
                            sqlCMD1 = "insert into PCSNP_BILL(BillNo,CustomerName,SNo,Particular,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                                     "values(@BillNo,@CustomerName,@SNo,@Particular,@DNO,@Box,@PCS,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                            cmd = new SqlCommand(sqlCMD1, con);
                            cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[a].Cells[0].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Particular", dgvORDER.Rows[a].Cells[1].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DNO", dgvORDER.Rows[a].Cells[2].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[a].Cells[3].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[a].Cells[4].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[a].Cells[5].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[a].Cells[6].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[a].Cells[7].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[a].Cells[8].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[a].Cells[9].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[a].Cells[10].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[a].Cells[11].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[a].Cells[12].FormattedValue.ToString());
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

                        //update data into print
                        var pcsCMD = "update PCSNP_BILLPRINT set CustomerName=@CustomerName,Mobile_No=@Mobile_No,Address=@Address,Total_Amt=@Total_Amt,Tax_Amt=@Tax_Amt,GST=@GST,PackingCharge=@PackingCharge,Misc=@Misc,SettMode=@SettMode,Cash=@Cash,Cheque=@Cheque,ChequeNo=@ChequeNo,CBCard=@CBCard,TransferAmt=@TransferAmt,Paytm=@Paytm,Credit=@Credit,GRCredit=@GRCredit,ModCurrBal=@ModCurrBal,Remark=@Remark,BillType=@BillType,BillStatus=@BillStatus,BillDate=@BillDate,BillModifyDate=@BillModifyDate,BillModifyTime=@BillModifyTime " +
                                     "where BillNo=@BillNo and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(pcsCMD, con);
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
                        cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        // The modify date is parsed from the date field rather than from the
                        // estimate date picker.
                        cmd.Parameters.AddWithValue("@BillModifyDate", Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@BillModifyTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        //update data into daybook management
                        var pcsDBCMD = "update PCSNP_DAYBOOK_MANAGEMENT set Date=@Date,DayBook_Type=@DayBook_Type,Settlement_Mode=@Settlement_Mode,DayBook_Head=@DayBook_Head,Cash=@Cash,CBCard=@CBCard,Cheque=@Cheque,Credit=@Credit,GRCredit=@GRCredit,Transfer_Amt=@Transfer_Amt,PAYTM=@PAYTM,TaxableAmt=@TaxableAmt,Tax=@Tax,Amount=@Amount,Pay_Amount=@Pay_Amount,BillType=@BillType,Status=@Status " +
                                       "where Narration=@Narration and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(pcsDBCMD, con);
                        cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(estimateDATE.Text));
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
                        cmd.Parameters.AddWithValue("@Amount", settamount);
                        cmd.Parameters.AddWithValue("@Pay_Amount", "0.00");
                        cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@Narration", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();

                        //save data into customer settlement
                        if (getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase) || string.IsNullOrEmpty(cmbSMODE.Text.Trim()))
                        {
                            //CHECK BILL AVAILABILITY IN AR-RECEIPT
                            con.Open();
                            var sqlCh = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(sqlCh, con);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            reader = cmd.ExecuteReader();
                            // The row is found by receipt number, Session and Firm, matching how
                            // it was inserted with the bill number as AR_ReceiptNo.
                            if (reader != null && reader.HasRows)
                            {
                                con.Close();

                                // PInvoiceNo, GST, Type and Session are not in the SET list, so
                                // they keep their values from the first insert.
                                var pcsARCMD = "update PCSNP_AR_CUSTSETTLEMENT set Status=@Status,MobileNo=@MobileNo,Cust_Name=@Cust_Name,Address=@Address,Settlement_Mode=@Settlement_Mode,Received_Date=@Received_Date,Cash_Amt=@Cash_Amt,CrCard_Amt=@CrCard_Amt,Cheque_Amt=@Cheque_Amt,Credit_Amt=@Credit_Amt,GRCredit_Amt=@GRCredit_Amt,Transfer_Amt=@Transfer_Amt, PAYTM=@PAYTM, DR=@DR,CR=@CR,BillType=@BillType,Narration=@Narration " +
                                               "where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(pcsARCMD, con);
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
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            else
                            {
                                // This covers a bill that was first saved under a fully paid mode
                                // and had no settlement row, and is now changed to credit or goods
                                // return.
                                con.Close();

                                var pcsARCMD = "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)" +
                                               "values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)";
                                cmd = new SqlCommand(pcsARCMD, con);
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
                                cmd.Parameters.AddWithValue("@Type", "WP");
                                cmd.Parameters.AddWithValue("@DR", custcredit);
                                cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit)).ToString("0.00"));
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
                            //CHECK BILL AVAILABILITY IN AR-RECEIPT
                            con.Open();
                            var sqlCh = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(sqlCh, con);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            reader = cmd.ExecuteReader();
                            if (reader != null && reader.HasRows)
                            {
                                con.Close();

                                var pcsARCMD = "delete from  PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(pcsARCMD, con);
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                            else
                            {
                                // No settlement row exists, so there is nothing to remove. Only
                                // the connection, which is still open for the reader, has to be
                                // closed.
                                con.Close();
                            }
                        }
                        MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                    }
                    else
                    {
                        // Closes the connection, which also closes the reader left open by the
                        // failed lookup.
                        con.Close();
                        MessageBox.Show("BILL NO. DOESN'T EXIST");
                    }
                }
                #endregion
            }
            //SQL Exception
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString());
            }
            //catch block
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                // Runs on every path, including after a failure while the connection is open.
                // Calling Close on a connection that is already closed has no effect.
                con.Close();
            }
        }
    }
}
