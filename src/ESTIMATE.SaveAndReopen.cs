/*
 * Saves an estimate bill from the form and reopens a saved one for editing. It also handles the
 * screen's keys, buttons, grid edits and charge boxes. A save runs btnSAVE_Click's checks and
 * reads the customer balance. IUBILL then splits the gross over payment columns by the mode code
 * found in PCSNP_SETTLEMENT and writes line, print, customer-settlement and day-book rows,
 * inserting them in create mode and rewriting them in edit mode. The two radio buttons pick the
 * mode, and txtORDERNO is the shared key: in create mode it shows a series preview that the save
 * replaces, and in edit mode every change to it reloads that bill's lines and header. Form fields
 * such as getsettmode, the payment strings, index and the disc strings carry state between
 * handlers, and most methods that touch con close it in a finally block.
 */
using System;
using ESTIMATE_SOFTWARE.Class;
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
        /// print, settlement and day-book rows always agree on the split. The bill's rows are
        /// written in one transaction, so if one step fails, none of them stay. False when the
        /// save failed.
        /// </summary>
        private bool IUBILL()
        {
            //try block
            try
            {
                #region ADD SETTLEMENT CODE
                //get selected sett mode name
                var sqlCMD1 = "select Settlement_Mode from PCSNP_SETTLEMENT where Description=@Description";
                // Turns the description chosen in cmbSMODE into its mode code; every comparison
                // below tests that code, never the text shown. Fill opens con itself when it is
                // closed and closes it again afterwards.
                da = new SqlDataAdapter(sqlCMD1, con);
                da.SelectCommand.Parameters.AddWithValue("@Description", cmbSMODE.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "PCSNP_SETTLEMENT");
                // With no matching row, for example an empty combo or a description missing from
                // PCSNP_SETTLEMENT, getsettmode becomes empty. An empty code matches none of the
                // named modes and falls to the final else, which treats the bill as customer
                // credit.
                if (ds.Tables["PCSNP_SETTLEMENT"].Rows.Count > 0)
                {
                    getsettmode = ds.Tables["PCSNP_SETTLEMENT"].Rows[0]["Settlement_Mode"].ToString();
                }
                else
                {
                    getsettmode = "";
                }

                //SAVE SETTLEMENT
                if (getsettmode.Equals("C - CASH PAYMENT", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cashpayment = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    ccredit = "0.00";
                    custcredit = "0.00";
                    bchand1 = (Convert.ToDouble(txtGROSSAMT.Text.Trim())).ToString("0.00");
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                    custgrcredit = "0.00";
                    // settamount is the gross in every branch and becomes the day-book Amount.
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
                    // Goods return puts the gross in custgrcredit, which later counts toward the
                    // settlement CR rather than DR.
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
                    // Reached by "G - CUSTOMER CREDIT" and by any code not named above, including
                    // the empty one. For a 500 gross, custcredit is "500.00" and the six other
                    // columns are "0.00".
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
                // Create mode writes a new bill.
                if (rbtnCRORDER.Checked)
                {
                    // Runs before con is opened for the transaction, with its own open and close,
                    // and writes the number it receives into txtORDERNO, which every statement
                    // below reads. It shows its own errors and does not stop the save, which then
                    // uses whatever number the box still holds.
                    GETCURRBILLSERIES();

                    // One transaction for the bill's statements: when one fails, closing the connection
                    // rolls back the others, so no part of the bill is left behind.
                    con.Open();
                    SqlTransaction tran = con.BeginTransaction();
                    //save data into details
                    for (int k = 0; k < dgvORDER.Rows.Count; k++)
                    {
                        // One PCSNP_BILL row per grid line. Cells 0 to 12 are read by position in
                        // the SNo-to-ActRate order that txtORDERNO_TextChanged names, so moving
                        // grid columns would shift values into the wrong fields. FormattedValue
                        // stores each cell's text as the grid displays it.
                        var sqlCMD = "insert into PCSNP_BILL(BillNo,CustomerName,SNo,Particular,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                                     "values(@BillNo,@CustomerName,@SNo,@Particular,@DNO,@Box,@PCS,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                        // Each command is given tran because a command on a connection with a
                        // pending local transaction must join it, or ExecuteNonQuery throws
                        // InvalidOperationException.
                        cmd = new SqlCommand(sqlCMD, con, tran);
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
                        // Parses the "dd MMMM yyyy" text that the radio and reload handlers write
                        // into estimateDATE, using the current culture.
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        // Uses the 12-hour clock with an AM/PM marker. Each line takes
                        // DateTime.Now separately, so lines of one bill can differ by a second.
                        cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        // "WP" is the SettType that txtORDERNO_TextChanged filters on, so a bill
                        // saved with another value would not reload on this screen.
                        cmd.Parameters.AddWithValue("@SettType", "WP");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                    }

                    //save data into print
                    var pcsCMD = "insert into PCSNP_BILLPRINT(BillNo,CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,GRCredit,CurrBal,Remark,BillStatus,BillType,SettType,BillDate,BillTime,Session,Firm)" +
                                  "values(@BillNo,@CustomerName,@Mobile_No,@Address,@Total_Amt,@Tax_Amt,@GST,@PackingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@GRCredit,@CurrBal,@Remark,@BillStatus,@BillType,@SettType,@BillDate,@BillTime,@Session,@Firm)";
                    // One print row per bill carries the header and the payment split. CurrBal
                    // comes from lblBALANCE, which btnSAVE_Click refreshed through GETCURRBAL just
                    // before this call, so it holds the balance before this bill.
                    cmd = new SqlCommand(pcsCMD, con, tran);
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
                    // No cheque number is collected on this screen, so an empty string is stored
                    // in every mode.
                    cmd.Parameters.AddWithValue("@ChequeNo", "");
                    cmd.Parameters.AddWithValue("@CBCard", ccredit);
                    cmd.Parameters.AddWithValue("@TransferAmt", tranamt);
                    cmd.Parameters.AddWithValue("@Paytm", paytm);
                    cmd.Parameters.AddWithValue("@Credit", custcredit);
                    cmd.Parameters.AddWithValue("@GRCredit", custgrcredit);
                    cmd.Parameters.AddWithValue("@CurrBal", lblBALANCE.Text);
                    cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                    cmd.Parameters.AddWithValue("@SettType", "WP");
                    cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();

                    //save data into customer settlement
                    if (string.IsNullOrEmpty(cmbSMODE.Text.Trim()) || getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Written only for customer credit, goods return or an empty mode; paid
                        // modes get no settlement row. Both AR_ReceiptNo and PInvoiceNo are the
                        // bill number, and the edit branch finds this row again by AR_ReceiptNo.
                        var pcsCusCMD = "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)" +
                            "values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)";
                        cmd = new SqlCommand(pcsCusCMD, con, tran);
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
                        // DR is the credit part and CR the sum of the six other columns. A 500
                        // credit bill gives DR "500.00" and CR 0, written with default formatting
                        // as "0". A 300 goods return gives DR "0.00" and CR "300".
                        cmd.Parameters.AddWithValue("@DR", custcredit);
                        cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm) + Convert.ToDouble(custgrcredit)).ToString());
                        cmd.Parameters.AddWithValue("@Narration", txtREMARK.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                    }

                    //SERIES
                    cmd = new SqlCommand("GETRECEIPTSERIES", con, tran);
                    // Reads the receipt series' current number inside the transaction into prefno
                    // for the day-book Reference_No. GETCURRRECEIPTSERIES, called after the
                    // commit, is the call that moves the series on.
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.Add("@CurrSeries", SqlDbType.VarChar, 30);
                    cmd.Parameters["@CurrSeries"].Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    // The output is declared as varchar of up to 30 characters. Its value can be
                    // read once ExecuteNonQuery has returned.
                    prefno = cmd.Parameters["@CurrSeries"].Value.ToString();

                    //save data into daybook management
                    var pcsDBCMD = "insert into PCSNP_DAYBOOK_MANAGEMENT(Date,DayBook_Type,Reference_No,Settlement_Mode,DayBook_Head,Cash,CBCard,Cheque,Credit,GRCredit,Transfer_Amt,PAYTM,TaxableAmt,Tax,Amount,Pay_Amount,BillType,Status,Narration,Session,Firm)" +
                                  "values(@Date,@DayBook_Type,@Reference_No,@Settlement_Mode,@DayBook_Head,@Cash,@CBCard,@Cheque,@Credit,@GRCredit,@Transfer_Amt,@PAYTM,@TaxableAmt,@Tax,@Amount,@Pay_Amount,@BillType,@Status,@Narration,@Session,@Firm)";
                    // A day-book row is written for every created bill, whatever the mode.
                    // Narration holds the bill number, and the edit branch finds the row by that
                    // value rather than by Reference_No.
                    cmd = new SqlCommand(pcsDBCMD, con, tran);
                    cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(estimateDATE.Text));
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
                    cmd.Parameters.AddWithValue("@Amount", settamount);
                    // Pay_Amount stays "0.00" because this row records money received for the
                    // bill.
                    cmd.Parameters.AddWithValue("@Pay_Amount", "0.00");
                    cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                    cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@Narration", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();

                    // Committing comes before GETCURRRECEIPTSERIES, so the receipt series moves on
                    // only once the rows are stored. If an exception stops the method before this
                    // line, the finally closes con and the uncommitted rows are rolled back.
                    tran.Commit();
                    con.Close();
                    // Errors here are shown by GETCURRRECEIPTSERIES itself, so the success message
                    // still follows and IUBILL still returns true.
                    GETCURRRECEIPTSERIES();

                    MessageBox.Show("BILL SAVED SUCCESSFULLY");
                }
                #endregion

                #region EDIT BILLING
                // A separate if rather than an else. Edit mode rewrites a bill that already
                // exists.
                if (rbtnEORDER.Checked)
                {
                    //check bill number is available or no
                    con.Open();
                    // The existence check filters on BillNo and Session only and runs before any
                    // transaction exists. con is then closed and reopened so the transaction can
                    // begin.
                    var sqlselect = "select CustomerName from PCSNP_BILLPRINT where BillNo=@BillNo and Session=@Session";
                    cmd = new SqlCommand(sqlselect, con);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    reader = cmd.ExecuteReader();
                    if (reader != null && reader.HasRows)
                    {
                        con.Close();

                        // One transaction for the bill's statements: when one fails, closing the connection
                        // rolls back the others, so no part of the bill is left behind.
                        con.Open();
                        SqlTransaction tran = con.BeginTransaction();
                        //delete data into details
                        var sqlCMD = "delete from PCSNP_BILL where BillNo=@BillNo and Session=@Session";
                        cmd = new SqlCommand(sqlCMD, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.ExecuteNonQuery();

                        //save data into details again
                        for (int a = 0; a < dgvORDER.Rows.Count; a++)
                        {
                            // Reuses sqlCMD1, which held the settlement lookup. BillTime is taken
                            // afresh, so the reinserted lines carry the edit time, not the
                            // original one.
                            sqlCMD1 = "insert into PCSNP_BILL(BillNo,CustomerName,SNo,Particular,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                                     "values(@BillNo,@CustomerName,@SNo,@Particular,@DNO,@Box,@PCS,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                            cmd = new SqlCommand(sqlCMD1, con, tran);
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
                            cmd.ExecuteNonQuery();
                        }

                        //update data into print
                        var pcsCMD = "update PCSNP_BILLPRINT set CustomerName=@CustomerName,Mobile_No=@Mobile_No,Address=@Address,Total_Amt=@Total_Amt,Tax_Amt=@Tax_Amt,GST=@GST,PackingCharge=@PackingCharge,Misc=@Misc,SettMode=@SettMode,Cash=@Cash,Cheque=@Cheque,ChequeNo=@ChequeNo,CBCard=@CBCard,TransferAmt=@TransferAmt,Paytm=@Paytm,Credit=@Credit,GRCredit=@GRCredit,ModCurrBal=@ModCurrBal,Remark=@Remark,BillType=@BillType,BillStatus=@BillStatus,BillDate=@BillDate,BillModifyDate=@BillModifyDate,BillModifyTime=@BillModifyTime " +
                                     "where BillNo=@BillNo and Session=@Session and Firm=@Firm";
                        // Updates the print row in place and also matches Firm. CurrBal keeps the
                        // balance from creation, the current balance goes to ModCurrBal instead,
                        // and SettType and BillTime are left untouched.
                        cmd = new SqlCommand(pcsCMD, con, tran);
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
                        cmd.Parameters.AddWithValue("@BillModifyDate", Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@BillModifyTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();

                        //update data into daybook management
                        var pcsDBCMD = "update PCSNP_DAYBOOK_MANAGEMENT set Date=@Date,DayBook_Type=@DayBook_Type,Settlement_Mode=@Settlement_Mode,DayBook_Head=@DayBook_Head,Cash=@Cash,CBCard=@CBCard,Cheque=@Cheque,Credit=@Credit,GRCredit=@GRCredit,Transfer_Amt=@Transfer_Amt,PAYTM=@PAYTM,TaxableAmt=@TaxableAmt,Tax=@Tax,Amount=@Amount,Pay_Amount=@Pay_Amount,BillType=@BillType,Status=@Status " +
                                       "where Narration=@Narration and Session=@Session and Firm=@Firm";
                        // Finds the day-book row through Narration, which creation set to the bill
                        // number. Reference_No is not in the update, so the receipt number from
                        // creation stays and no new receipt number is read. When no row matches,
                        // nothing changes.
                        cmd = new SqlCommand(pcsDBCMD, con, tran);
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
                        cmd.ExecuteNonQuery();

                        //save data into customer settlement
                        if (getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase) || string.IsNullOrEmpty(cmbSMODE.Text.Trim()))
                        {
                            //CHECK BILL AVAILABILITY IN AR-RECEIPT
                            var sqlCh = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            // The same three cases as on creation: customer credit, goods return
                            // or no mode. Whether a settlement row already exists decides between
                            // update and insert.
                            cmd = new SqlCommand(sqlCh, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            reader = cmd.ExecuteReader();
                            // The reader must be closed before the next command runs on con,
                            // because a connection allows only one open reader unless multiple
                            // active result sets are enabled.
                            if (reader != null && reader.HasRows)
                            {
                                reader.Close();

                                var pcsARCMD = "update PCSNP_AR_CUSTSETTLEMENT set Status=@Status,MobileNo=@MobileNo,Cust_Name=@Cust_Name,Address=@Address,Settlement_Mode=@Settlement_Mode,Received_Date=@Received_Date,Cash_Amt=@Cash_Amt,CrCard_Amt=@CrCard_Amt,Cheque_Amt=@Cheque_Amt,Credit_Amt=@Credit_Amt,GRCredit_Amt=@GRCredit_Amt,Transfer_Amt=@Transfer_Amt, PAYTM=@PAYTM, DR=@DR,CR=@CR,BillType=@BillType,Narration=@Narration " +
                                               "where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(pcsARCMD, con, tran);
                                cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                                cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                                // cmbSMODE's trimmed text is the same value every branch above put
                                // into settmode.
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
                                // CR is the sum of the paid columns and goods return, here written
                                // with two decimals.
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
                                // No row exists yet, for example when a paid bill is edited into a
                                // credit one, so a new row is inserted with the same fields as on
                                // creation.
                                reader.Close();
                                var pcsARCMD = "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)" +
                                               "values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)";
                                cmd = new SqlCommand(pcsARCMD, con, tran);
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
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            //CHECK BILL AVAILABILITY IN AR-RECEIPT
                            var sqlCh = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            // The bill now has a paid mode. A settlement row left from an earlier
                            // credit version is deleted, so the settlement table no longer holds
                            // this bill.
                            cmd = new SqlCommand(sqlCh, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            reader = cmd.ExecuteReader();
                            if (reader != null && reader.HasRows)
                            {
                                reader.Close();

                                var pcsARCMD = "delete from  PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(pcsARCMD, con, tran);
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                // No settlement row exists, so there is nothing to remove. Only
                                // the reader has to be closed.
                                reader.Close();
                            }
                        }
                        // The deletes, inserts and updates above are kept only from this point on.
                        // A failure before it leaves the stored bill as it was.
                        tran.Commit();
                        con.Close();
                        MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                    }
                    else
                    {
                        // No bill matched the number and session. The method still goes on to
                        // return true below.
                        con.Close();
                        MessageBox.Show("BILL NO. DOESN'T EXIST");
                    }
                }
                #endregion
                // Also reached when edit mode found no bill or when neither radio button is
                // checked. btnSAVE_Click then still runs CUSTCHECK and GETRESET.
                return true;
            }
            //SQL Exception
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString());
                // False tells btnSAVE_Click to keep the screen so the user can correct it and save
                // again.
                return false;
            }
            //catch block
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
            finally
            {
                // Runs on every path, including after a failure while the connection is open,
                // when closing also rolls back what the transaction had not committed. Calling
                // Close on a connection that is already closed has no effect.
                con.Close();
            }
        }

        /// <summary>
        /// Reads the tax settings of the code in cmbGST from PCSNP_TAX into the fields that
        /// GETCALCULATE works from. An unknown code clears them, so GETCALCULATE does nothing.
        /// </summary>
        private void GetTAX()
        {
            try
            {
                // The first row for the code in cmbGST is used. Fill opens and closes con itself
                // when it is closed.
                da = new SqlDataAdapter("select CumType,TaxOn,TaxOn1,STax,STax1,TaxType,TaxOD,VAT,VAT1,VAT2,RoundTax from PCSNP_TAX where TaxCode=@TaxCode", con);
                da.SelectCommand.Parameters.AddWithValue("@TaxCode", cmbGST.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "PCSNP_TAX");
                if (ds.Tables["PCSNP_TAX"].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables["PCSNP_TAX"].Rows[0];
                    cumtype = dr["CumType"].ToString();
                    taxon = dr["TaxOn"].ToString();
                    taxon1 = dr["TaxOn1"].ToString();
                    stax = dr["STax"].ToString();
                    stax1 = dr["STax1"].ToString();
                    taxtype = dr["TaxType"].ToString();
                    taxod = dr["TaxOD"].ToString();
                    vat = Convert.ToDouble(dr["VAT"]);
                    vat1 = Convert.ToDouble(dr["VAT1"]);
                    vat2 = Convert.ToDouble(dr["VAT2"]);
                    roundtax = Convert.ToDouble(dr["RoundTax"]);
                }
                else
                {
                    // Clearing every field means the next calculation never works from the
                    // previous code's rates.
                    cumtype = "";
                    taxon = "";
                    taxon1 = "";
                    stax = "";
                    stax1 = "";
                    taxtype = "";
                    taxod = "";
                    vat = 0;
                    vat1 = 0;
                    vat2 = 0;
                    roundtax = 0;
                }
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
                con.Close();
            }
        }

        /// <summary>
        /// Loads the particulars of PCSNP_ITEM as the suggestions of txtPARTICULAR, so an item
        /// saved by ITEMCHECK is offered next time. Errors are swallowed like ITEMCHECK's.
        /// </summary>
        private void ITEMBIND()
        {
            try
            {
                // Reads every row each time. The collection is replaced, not appended to, so the
                // suggestions match the table as it is now.
                da = new SqlDataAdapter("select Particular from PCSNP_ITEM", con);
                DataTable dtITEM = new DataTable();
                da.Fill(dtITEM);
                AutoCompleteStringCollection items = new AutoCompleteStringCollection();
                foreach (DataRow dr in dtITEM.Rows)
                {
                    items.Add(dr["Particular"].ToString());
                }
                txtPARTICULAR.AutoCompleteCustomSource = items;
            }
            catch (SqlException ex)
            {
                // The string is discarded, so a failure shows nothing and leaves the previous
                // suggestions in place.
                ex.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Loads the customer names of PCSNP_CUSTOMER as the suggestions of txtCUSTNAME.
        /// </summary>
        private void CUSTOMERBIND()
        {
            try
            {
                // Reads every customer name each time, and replaces the earlier suggestions as a
                // whole.
                da = new SqlDataAdapter("select CustomerName from PCSNP_CUSTOMER", con);
                DataTable dtCUST = new DataTable();
                da.Fill(dtCUST);
                AutoCompleteStringCollection names = new AutoCompleteStringCollection();
                foreach (DataRow dr in dtCUST.Rows)
                {
                    names.Add(dr["CustomerName"].ToString());
                }
                txtCUSTNAME.AutoCompleteCustomSource = names;
            }
            catch (SqlException ex)
            {
                // The string is discarded, so a failure leaves the previous name suggestions
                // unchanged.
                ex.ToString();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Hands out the current bill number of the chosen bill type's series into txtORDERNO and
        /// advances the series. Only the exact text "NET" uses ESTIMATE NET; every other bill type
        /// uses ESTIMATE DISCOUNT.
        /// </summary>
        private void GETCURRBILLSERIES()
        {
            try
            {
                cmdBID = new SqlCommand("GETCURRBILLSERIES", con);
                cmdBID.CommandType = CommandType.StoredProcedure;
                // The test is case-sensitive, so "net" or "Net" selects the discount series.
                // REFERENCENO applies the same rule, and the two must stay alike or the preview
                // and the saved number would come from different series.
                if (cmbBILLTYPE.Text.Trim().Equals("NET"))
                {
                    cmdBID.Parameters.AddWithValue("@Transaction_Description", "ESTIMATE NET");
                }
                else
                {
                    cmdBID.Parameters.AddWithValue("@Transaction_Description", "ESTIMATE DISCOUNT");
                }
                cmdBID.Parameters.AddWithValue("@Session", session);
                // The output holds up to 30 characters. It is read only after the call has
                // returned.
                cmdBID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmdBID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                // con is open only around the call. This lets IUBILL call here before it opens con
                // for its own transaction.
                con.Open();
                cmdBID.ExecuteNonQuery();
                con.Close();
                // The box receives the number even when it already showed a preview, so the saved
                // bill uses this value.
                txtORDERNO.Text = cmdBID.Parameters["@CurrNo"].Value.ToString();
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Advances the receipt series whose current number IUBILL read with GETRECEIPTSERIES.
        /// </summary>
        private void GETCURRRECEIPTSERIES()
        {
            try
            {
                // Same session as GETRECEIPTSERIES in IUBILL, so both work on the same receipt
                // series.
                cmdRID = new SqlCommand("GETCURRRECEIPTSERIES", con);
                cmdRID.CommandType = CommandType.StoredProcedure;
                cmdRID.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                cmdRID.Parameters.AddWithValue("@Session", session);
                cmdRID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmdRID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                // Opened only for the call. IUBILL has already closed con after its commit.
                con.Open();
                cmdRID.ExecuteNonQuery();
                con.Close();
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Shows the next bill number of the chosen bill type in txtORDERNO without advancing the
        /// series; GETCURRBILLSERIES hands it out at save.
        /// </summary>
        private void REFERENCENO()
        {
            // Same case-sensitive "NET" test as GETCURRBILLSERIES, so the preview comes from the
            // series that the save will draw from.
            BILLSERIES.REFERENCENO(con, txtORDERNO, cmbBILLTYPE.Text.Trim().Equals("NET") ? "ESTIMATE NET" : "ESTIMATE DISCOUNT", session);
        }

        /// <summary>
        /// Shows the customer's balance before this estimate (debits less credits, as the sibling
        /// screens show it).
        /// </summary>
        private void GETCURRBAL()
        {
            // Uses the trimmed name as typed, and formats the result to two places, for example
            // 1500.5 becomes "1500.50". IUBILL stores this text as the bill's balance.
            lblBALANCE.Text = CUSTOMERBALANCE.GETCURRBAL(con, txtCUSTNAME.Text.Trim(), session, firm).ToString("0.00");
        }

        /// <summary>
        /// Clears the screen for the next estimate. In create mode the next bill number is shown;
        /// in edit mode the bill number is cleared for the user to type the one to load.
        /// </summary>
        private void GETRESET()
        {
            txtCUSTNAME.Text = "";
            txtMOBILENO.Text = "";
            txtADDRESS.Text = "";
            txtPARTICULAR.Text = "";
            txtDNO.Text = "";
            txtBOX.Text = "";
            txtPCSDOZEN.Text = "";
            txtRATE.Text = "";
            txtREMARK.Text = "";
            txtTAXAMT.Text = "0.00";
            txtGST.Text = "0.00";
            txtPCKCHARGE.Text = "0.00";
            txtMISCELLANEOUS.Text = "0.00";
            // Left empty rather than "0.00", so btnSAVE_Click's gross check stops a save until the
            // gross has been worked out.
            txtGROSSAMT.Text = "";
            lblBALANCE.Text = "0.00";
            // label18 and label19 show the taxable and GST totals that
            // dgvORDER_RowHeaderMouseClick writes.
            label18.Text = "0.00";
            label19.Text = "0.00";
            cmbESTATUS.Text = "Paid";
            // A reopened estimate's grid is bound; it is unbound first, so the clear empties the
            // grid itself and create mode adds its lines with Rows.Add.
            dgvORDER.DataSource = null;
            dgvORDER.Rows.Clear();
            txtSNO.Text = "1";
            // -1 means no grid line is marked for overwrite, which clears any line picked with Yes
            // in dgvORDER_RowHeaderMouseClick.
            index = -1;
            // Reloads the suggestions so an item or customer saved with the last bill is offered
            // at once.
            ITEMBIND();
            CUSTOMERBIND();
            if (rbtnCRORDER.Checked == true)
            {
                // Setting txtORDERNO here fires txtORDERNO_TextChanged, but that handler only acts
                // in edit mode, so nothing is loaded.
                REFERENCENO();
                this.ActiveControl = cmbBILLTYPE;
            }
            if (rbtnEORDER.Checked == true)
            {
                // Clearing the box fires txtORDERNO_TextChanged. In edit mode that binds an empty
                // line table and resets the header fields.
                txtORDERNO.Text = "";
                this.ActiveControl = txtORDERNO;
            }
        }

        /// <summary>
        /// The checks run in order and stop at the first failure. The balance is read before the
        /// bill is written, the customer is checked after it, and the reset comes last because
        /// the save and the customer check read the form fields.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            try
            {
                // Each check shows its hint next to the field concerned and moves focus there.
                // Only when all four pass is the balance read and the bill written.
                if (string.IsNullOrEmpty(txtORDERNO.Text.Trim()))
                {
                    tooltip.ToolTipTitle = "EMPTY";
                    tooltip.Show("BILL NO. SHOULDN'T EMPTY", txtORDERNO);
                    txtORDERNO.Focus();
                }
                else if (string.IsNullOrEmpty(txtCUSTNAME.Text.Trim()))
                {
                    tooltip.ToolTipTitle = "EMPTY";
                    tooltip.Show("CUSTOMER NAME SHOULDN'T EMPTY", txtCUSTNAME);
                    txtCUSTNAME.Focus();
                }
                else if (dgvORDER.Rows.Count < 1)
                {
                    MessageBox.Show("ATLEAST ONE ITEM SHOULD BE IN ORDER");
                }
                else if (string.IsNullOrEmpty(txtGROSSAMT.Text.Trim()))
                {
                    tooltip.ToolTipTitle = "EMPTY";
                    tooltip.Show("GROSS AMOUNT SHOULDN'T EMPTY", txtGROSSAMT);
                    txtGROSSAMT.Focus();
                }
                else
                {
                    // Must come before IUBILL, which stores lblBALANCE as the balance before this
                    // bill.
                    GETCURRBAL();
                    // A save that failed keeps the screen as it is, so the estimate can be saved again.
                    if (!IUBILL()) return; // INSERT MASTER
                    // Runs after every save that IUBILL reports as done, including an edit-mode
                    // save that found no bill.
                    CUSTCHECK(); // CHECK CUSTOMER
                    GETRESET(); // RESET TO DEFAULT
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message.ToString());
            }
            finally
            {
                // The save path's methods close con themselves; this covers an exception raised on
                // the way to them.
                con.Close();
            }
        }

        private void btnNEW_Click(object sender, EventArgs e)
        {
            GETRESET();
        }

        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (dr == DialogResult.OK)
            {
                Close();
            }
        }

        /// <summary>
        /// Enter moves to the next control; Enter or Tab on an empty particular ends line entry
        /// and jumps to the packing charge. Esc asks before closing, F1 and F2 switch between new
        /// and edit mode, F3 retotals the labels and F7 goes back to the particular.
        /// </summary>
        private void ESTIMATE_KeyDown(object sender, KeyEventArgs e)
        {
            // Only inside the particular box do Enter and Tab matter, because an empty particular
            // marks the end of line entry.
            if (txtPARTICULAR.Focused == true)
            {
                if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Tab))
                {
                    if (string.IsNullOrEmpty(txtPARTICULAR.Text.Trim()))
                    {
                        // The key is not suppressed here, so it is still processed after focus has
                        // moved to the packing charge.
                        txtPCKCHARGE.Focus();
                    }
                    else
                    {
                        e.SuppressKeyPress = true;
                        // Moves forward through tab stops into nested controls and wraps at the
                        // end, like Tab. SuppressKeyPress stops Enter from reaching the box as a
                        // key press.
                        this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    }
                }
            }
            else
            {
                if (e.KeyCode == Keys.Return)
                {
                    e.SuppressKeyPress = true;
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
            }
            // Cancel returns at once. Because the key is Escape, none of the function-key tests
            // below could match anyway.
            if (e.KeyCode == Keys.Escape) // Close
            {
                DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (dr == DialogResult.OK)
                {
                    Close();
                }
                if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }
            if (e.KeyCode == Keys.F1)
            {
                // Checking the radio fires rbtnCRORDER_CheckedChanged, which sets the mode and
                // resets the screen.
                rbtnCRORDER.Checked = true;
            }
            if (e.KeyCode == Keys.F2)
            {
                // Fires rbtnEORDER_CheckedChanged, which unlocks txtORDERNO and resets the screen.
                rbtnEORDER.Checked = true;
            }
            if (e.KeyCode == Keys.F3)
            {
                GETTOTAL();
            }
            if (e.KeyCode == Keys.F7)
            {
                txtPARTICULAR.Focus();
            }
        }

        private void rbtnCRORDER_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked. This test lets only the
            // newly checked one act.
            if (rbtnCRORDER.Checked == true)
            {
                // The number comes from the series, so the user cannot type it in create mode.
                txtORDERNO.ReadOnly = true;
                cmbBILLTYPE.Enabled = true;
                // IUBILL parses this "dd MMMM yyyy" text back into a date with Convert.ToDateTime.
                estimateDATE.Text = DateTime.Now.ToString("dd MMMM yyyy");
                // The reset shows the next number for the current bill type and puts focus on the
                // bill type.
                GETRESET();
            }
        }

        private void rbtnEORDER_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnEORDER.Checked == true)
            {
                // The user types the number to load. The bill type is locked so a reopened bill
                // keeps the type that was loaded.
                txtORDERNO.ReadOnly = false;
                cmbBILLTYPE.Enabled = false;
                GETRESET();
            }
        }

        private void cmbBILLTYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only create mode shows a preview. In edit mode the bill type is disabled and comes
            // from the loaded bill.
            if (rbtnCRORDER.Checked == true)
            {
                REFERENCENO();
            }
        }

        /// <summary>
        /// In edit mode, loads the WP estimate whose number is typed: its lines into the grid, bound
        /// to a DataTable so that btnADD_Click adds to the table, and its header into the fields.
        /// The table is bound even when no line is found, so an add never meets an unbound grid.
        /// </summary>
        private void txtORDERNO_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every change to the box, so each typed character queries both tables.
                // Partial numbers simply find no bill.
                if (rbtnEORDER.Checked == true)
                {
                    // Unbinds first, so the column settings below are applied to a grid that has
                    // no data source.
                    dgvORDER.DataSource = null;
                    string qry = "select SNo,Particular,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate from PCSNP_BILL where BillNo=@BillNo and SettType='WP' and Session=@Session order by " +
                        "LEFT(SNo,PATINDEX('%[0-9]%',SNo)-1), CONVERT(INT,SUBSTRING(SNo,PATINDEX('%[0-9]%',SNo),LEN(SNo)))";
                    da = new SqlDataAdapter(qry, con);
                    da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    // With generation off, binding fills the grid's existing columns. Its first 13
                    // columns get the names and bound fields that IUBILL's positional reads
                    // expect.
                    dgvORDER.AutoGenerateColumns = false;
                    string[] names = { "SNo", "Particular", "DNO", "Box", "PCS", "Rate", "Total", "TaxCode", "TaxableAmt", "GST", "DiscPer", "DiscAmt", "ActRate" };
                    for (int i = 0; i < names.Length; i++)
                    {
                        dgvORDER.Columns[i].Name = names[i];
                        dgvORDER.Columns[i].DataPropertyName = names[i];
                    }
                    dgvORDER.DataSource = dt;
                    dgvORDER.ClearSelection();
                    if (dgvORDER.Rows.Count > 0)
                    {
                        int max = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                        max = max + 1;
                        txtSNO.Text = max.ToString();
                    }
                    else
                    {
                        txtSNO.Text = "1";
                    }
                    // A reload drops any line marked for overwrite.
                    index = -1;
                    // Retotals from the reloaded lines before the stored header values are put
                    // into the boxes below.
                    GETTOTAL();

                    string qry1 = "select CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,BillDate,BillStatus,BillType," +
                        "SettMode,Remark from PCSNP_BILLPRINT where BillNo=@BillNo and SettType='WP' and Session=@Session";
                    da = new SqlDataAdapter(qry1, con);
                    da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    ds = new DataSet();
                    da.Fill(ds, "PCSNP_BILLPRINT");
                    // The header row also has to have SettType WP and the same session. Its stored
                    // amounts then replace what GETTOTAL put into the boxes.
                    if (ds.Tables["PCSNP_BILLPRINT"].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables["PCSNP_BILLPRINT"].Rows[0];
                        txtCUSTNAME.Text = dr["CustomerName"].ToString();
                        txtMOBILENO.Text = dr["Mobile_No"].ToString();
                        txtADDRESS.Text = dr["Address"].ToString();
                        txtTAXAMT.Text = dr["Tax_Amt"].ToString();
                        txtGST.Text = dr["GST"].ToString();
                        txtPCKCHARGE.Text = dr["PackingCharge"].ToString();
                        txtMISCELLANEOUS.Text = dr["Misc"].ToString();
                        txtGROSSAMT.Text = dr["Total_Amt"].ToString();
                        cmbESTATUS.Text = dr["BillStatus"].ToString();
                        // Writes the date back in the "dd MMMM yyyy" form that IUBILL parses.
                        estimateDATE.Text = Convert.ToDateTime(dr["BillDate"]).ToString("dd MMMM yyyy");
                        cmbBILLTYPE.Text = dr["BillType"].ToString();
                        // A bill saved with no mode (customer credit) clears the list's choice;
                        // setting Text to "" would keep the previous one.
                        cmbSMODE.SelectedIndex = cmbSMODE.FindStringExact(dr["SettMode"].ToString());
                        txtREMARK.Text = dr["Remark"].ToString();
                        // Reads the balance for the loaded customer name.
                        GETCURRBAL();
                    }
                    else
                    {
                        // No header was found. cmbBILLTYPE, cmbSMODE and estimateDATE keep their
                        // earlier values; only the fields below are reset.
                        txtCUSTNAME.Text = "";
                        txtMOBILENO.Text = "";
                        txtADDRESS.Text = "";
                        txtTAXAMT.Text = "0.00";
                        txtGST.Text = "0.00";
                        txtPCKCHARGE.Text = "0.00";
                        txtMISCELLANEOUS.Text = "0.00";
                        txtGROSSAMT.Text = "";
                        txtREMARK.Text = "";
                        cmbESTATUS.Text = "Paid";
                        lblBALANCE.Text = "0.00";
                    }
                }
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
                con.Close();
            }
        }

        /// <summary>
        /// Yes puts the clicked line into the inputs and marks it for btnADD_Click to overwrite. No
        /// deletes it (through the DataTable when the grid is bound), renumbers the lines from 1
        /// and retotals.
        /// </summary>
        private void dgvORDER_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show("What you want to do ?", "Modify/Delete Particular", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // index marks this line so that the next add overwrites it instead of
                    // appending.
                    index = e.RowIndex;
                    txtPARTICULAR.Focus();
                    txtPARTICULAR.Text = dgvORDER[1, e.RowIndex].Value.ToString();
                    txtDNO.Text = dgvORDER[2, e.RowIndex].Value.ToString();
                    txtBOX.Text = dgvORDER[3, e.RowIndex].Value.ToString();
                    txtPCSDOZEN.Text = dgvORDER[4, e.RowIndex].Value.ToString();
                    // The rate box gets column 12, ActRate, rather than column 5, Rate.
                    txtRATE.Text = dgvORDER[12, e.RowIndex].Value.ToString();
                    cmbGST.Text = dgvORDER[7, e.RowIndex].Value.ToString();
                }
                if (dr == DialogResult.No)
                {
                    // A grid loaded by txtORDERNO_TextChanged is bound, so the line is removed
                    // from its DataTable and the grid follows. A grid filled in create mode has no
                    // DataTable and loses the row directly.
                    DataTable dt = dgvORDER.DataSource as DataTable;
                    if (dt != null)
                    {
                        dt.Rows.Remove(((DataRowView)dgvORDER.Rows[e.RowIndex].DataBoundItem).Row);
                    }
                    else
                    {
                        dgvORDER.Rows.RemoveAt(e.RowIndex);
                    }
                    // The mark is cleared because row indexes shift after a delete.
                    index = -1;
                    count = 1;
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        dgvORDER.Rows[i].Cells[0].Value = count.ToString();
                        count = count + 1;
                    }
                    txtSNO.Text = count.ToString();
                    // Retotals from the GST and taxable columns of the lines that remain.
                    gst = 0;
                    taxableamt = 0;
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        gst = gst + Convert.ToDouble(dgvORDER[9, i].FormattedValue.ToString());
                        taxableamt = taxableamt + Convert.ToDouble(dgvORDER[8, i].FormattedValue.ToString());
                    }
                    label18.Text = taxableamt.ToString("0.00");
                    label19.Text = gst.ToString("0.00");
                    txtTAXAMT.Text = taxableamt.ToString("0.00");
                    txtGST.Text = gst.ToString("0.00");
                    // Gross is taxable plus GST only. For 1000.00 and 50.00 it is 1050.00, and
                    // packing and miscellaneous are added only when the miscellaneous box is left
                    // again. txtGST now differs from discgst, so that leave takes ovadisc off the
                    // new GST.
                    txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
                    txtPARTICULAR.Focus();
                }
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
                con.Close();
            }
        }

        private void txtPCKCHARGE_Leave(object sender, EventArgs e)
        {
            // A lone decimal point counts as empty.
            if (string.IsNullOrEmpty(txtPCKCHARGE.Text.Trim()) || txtPCKCHARGE.Text.Trim() == ".")
            {
                // An empty box, or a lone ".", is stored as "0.00" so the later sums can parse it.
                txtPCKCHARGE.Text = "0.00";
            }
            else
            {
                // Reformats to two places: "12.5" becomes "12.50". This handler has no try, so
                // text that is not a number throws from here.
                txtPCKCHARGE.Text = Convert.ToDouble(txtPCKCHARGE.Text.Trim()).ToString("0.00");
            }
        }

        /// <summary>
        /// As on the other estimate screens, leaving the miscellaneous box takes the overall
        /// discount ovadisc (a percentage) off packing, GST and miscellaneous, and makes the gross
        /// taxable plus packing plus GST less miscellaneous, so the saved settlement includes them.
        /// </summary>
        private void txtMISCELLANEOUS_Leave(object sender, EventArgs e)
        {
            try
            {
                // An empty box or a lone "." becomes "0.00", just as txtPCKCHARGE_Leave does for
                // the packing charge.
                if (string.IsNullOrEmpty(txtMISCELLANEOUS.Text.Trim()) || txtMISCELLANEOUS.Text.Trim() == ".")
                {
                    txtMISCELLANEOUS.Text = "0.00";
                }
                else
                {
                    txtMISCELLANEOUS.Text = Convert.ToDouble(txtMISCELLANEOUS.Text.Trim()).ToString("0.00");
                }
                // A box that still shows what the last leave wrote is already discounted, so
                // leaving the field again does not take the discount twice.
                if (txtPCKCHARGE.Text != discpck) txtPCKCHARGE.Text = (Convert.ToDouble(txtPCKCHARGE.Text.Trim()) - ((Convert.ToDouble(txtPCKCHARGE.Text.Trim()) * ovadisc) / 100)).ToString("0.00");
                // Same test as for packing. With ovadisc 10, a GST of 50.00 becomes 45.00, and
                // leaving again finds "45.00" equal to discgst and leaves it alone.
                if (txtGST.Text != discgst) txtGST.Text = (Convert.ToDouble(txtGST.Text.Trim()) - ((Convert.ToDouble(txtGST.Text.Trim()) * ovadisc) / 100)).ToString("0.00");
                // The value was reformatted above, so "18" becomes "18.00" and matches a discmisc
                // of "18.00", and no second discount is taken.
                if (txtMISCELLANEOUS.Text != discmisc) txtMISCELLANEOUS.Text = (Convert.ToDouble(txtMISCELLANEOUS.Text.Trim()) - ((Convert.ToDouble(txtMISCELLANEOUS.Text.Trim()) * ovadisc) / 100)).ToString("0.00");
                // Remembers the discounted texts. discpck, discgst and discmisc are shared fields
                // that the next leave compares against.
                discpck = txtPCKCHARGE.Text;
                discgst = txtGST.Text;
                discmisc = txtMISCELLANEOUS.Text;
                // Miscellaneous is subtracted. With ovadisc 10, taxable 1000.00, packing 100 to
                // 90.00, GST 50 to 45.00 and miscellaneous 20 to 18.00, the gross is 1000 + 90 +
                // 45 - 18 = 1117.00.
                txtGROSSAMT.Text = ((Convert.ToDouble(txtTAXAMT.Text.Trim()) + Convert.ToDouble(txtPCKCHARGE.Text.Trim()) + Convert.ToDouble(txtGST.Text.Trim())) - Convert.ToDouble(txtMISCELLANEOUS.Text.Trim())).ToString("0.00");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }
    }
}
