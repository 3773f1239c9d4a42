/*
 * Saves a bill from the order form to SQL Server, either as a new bill or as an edit of an
 * existing one, and reports the outcome in a message box. It first turns the chosen settlement
 * description into a settlement mode. It then puts the gross amount into one of the payment-bucket
 * fields (cash, cheque, card, transfer, Paytm, customer credit) and sets the others to zero, and
 * those form-level fields feed every insert and update that follows. A new bill writes line items,
 * a header row, a receivable entry for credit or no mode, and a day-book receipt numbered by a
 * stored procedure; an edit replaces the line items and updates the header, day-book and
 * receivable rows in place. Each path does its writes inside one transaction on the form's shared
 * connection, and the method returns false only when an exception is caught.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Data;
using System.Management;
using System.Resources;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;
using System.Data.Sql;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Diagnostics.Eventing.Reader;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.NetworkInformation;
using System.Security;
using CrystalDecisions.Windows.Forms;
using System.Speech.Synthesis;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics.Eventing;

#endregion Using Directives

namespace ESTIMATE_SOFTWARE
{
    public partial class PROCESSESTIMATE : Form
    {
        #region DECLARATION
        /// <summary>
        /// Returns true when nothing throws, which includes the cases where neither radio button is
        /// checked and where the bill to edit is not found. It returns false after showing the
        /// message of any caught exception. The settlement fields settmode, cashpayment, cheque,
        /// ccredit, tranamt, paytm, custcredit, settamount and bchand1 are set on every call,
        /// before any database write.
        /// </summary>
        bool IUBILL()
        {
            // A parse failure of the gross amount in the branches below throws before the
            // connection is opened, so a bad amount writes nothing; the catch blocks turn it into
            // a message and a false result.
            try
            {
                // The combo shows the settlement description, while the stored code is the
                // Settlement_Mode text, and the branches below compare against that full text.
                string query1 = "select Settlement_Mode from PCSNP_SETTLEMENT where Description=@Description";
                da = new SqlDataAdapter(query1, con);
                da.SelectCommand.Parameters.AddWithValue("@Description", cmbSMODE.Text.Trim());
                ds = new DataSet();
                // The table name given to Fill is only the DataSet's local name; the rows come
                // from PCSNP_SETTLEMENT and are read back through Tables[0].
                da.Fill(ds, "APOS_Settlement_Master");
                // If several rows share a description, the first returned row is used; if none
                // match, the mode becomes the empty string, which takes the final else branch and
                // books the whole amount as customer credit.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    getsettmode = ds.Tables[0].Rows[0]["Settlement_Mode"].ToString();
                }
                else
                {
                    getsettmode = "";
                }
                // Exactly one bucket receives the gross amount and the rest are set to "0.00", so
                // the buckets always add up to settamount. Example: gross "1250.5" with cash gives
                // cashpayment "1250.50", settamount "1250.50" and every other bucket "0.00".
                if (getsettmode.Equals("C - CASH PAYMENT", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cashpayment = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    // bchand1 carries the gross amount only in the cash branch; every other branch
                    // resets it to "0.00".
                    bchand1 = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    ccredit = "0.00"; custcredit = "0.00"; cheque = "0.00"; tranamt = "0.00";
                    paytm = "0.00";
                    // settamount is the gross amount in every branch and is later written as the
                    // day-book Amount.
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                }
                else if (getsettmode.Equals("B - BANKER CHEQUE", StringComparison.InvariantCultureIgnoreCase))
                {
                    // In cheque mode the amount goes into cheque; the cheque number column is
                    // written as an empty string further down.
                    settmode = cmbSMODE.Text.Trim();
                    cheque = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00"; custcredit = "0.00"; ccredit = "0.00"; tranamt = "0.00";
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("R - CREDIT CARD", StringComparison.InvariantCultureIgnoreCase))
                {
                    // In card mode the amount goes into ccredit, which is written to the CBCard
                    // and CrCard_Amt columns.
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00"; custcredit = "0.00"; cheque = "0.00"; tranamt = "0.00";
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("B - BANK TRANSFER", StringComparison.InvariantCultureIgnoreCase))
                {
                    // "B - BANK TRANSFER" starts with the same letter as "B - BANKER CHEQUE", but
                    // the comparison is on the whole text, so each mode keeps its own branch. Here
                    // the amount lands in tranamt.
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00"; custcredit = "0.00"; cheque = "0.00";
                    tranamt = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("P - PAYTM", StringComparison.InvariantCultureIgnoreCase))
                {
                    // In Paytm mode the amount lands in paytm.
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00"; custcredit = "0.00"; cheque = "0.00"; tranamt = "0.00";
                    paytm = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                }
                else
                {
                    // Reached for "G - CUSTOMER CREDIT", for an empty mode and for any mode text
                    // not listed above. All of them book the gross amount as customer credit,
                    // which the receivable row later carries as DR.
                    settmode = cmbSMODE.Text.Trim();
                    custcredit = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00"; ccredit = "0.00"; cheque = "0.00"; tranamt = "0.00";
                    paytm = "0.00";
                }
                // This is the new-bill path. rbtnCRORDER and rbtnEORDER are tested separately; if
                // neither is checked, nothing is saved and the method still returns true.
                if (rbtnCRORDER.Checked)
                {
                    // Runs before the connection is opened below. If it left con open, the Open
                    // call would throw InvalidOperationException, which the general catch reports.
                    GETCURRBILLSERIES();
                    // One transaction for the bill's statements: when one fails, closing the connection
                    // rolls back the others, so no part of the bill is left behind.
                    con.Open();
                    SqlTransaction tran = con.BeginTransaction();
                    // Each command is given the transaction, because a SqlCommand on a connection
                    // with a pending local transaction throws on execute unless its Transaction is
                    // set.
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        string query = "insert into PCSNP_BILL(BillNo,CustomerName,SNo,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)values(@BillNo,@CustomerName,@SNo,@DNO,@Box,@PCS,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                        cmd = new SqlCommand(query, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                        // Cells 0 to 11 are read by position, so the grid's column order must
                        // match this list. FormattedValue sends the displayed text as a string, so
                        // any conversion to the column types happens in the database.
                        cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[i].Cells[0].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DNO", dgvORDER.Rows[i].Cells[1].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[i].Cells[2].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[i].Cells[3].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[i].Cells[4].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[i].Cells[5].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[i].Cells[6].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[i].Cells[7].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[i].Cells[8].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[i].Cells[9].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[i].Cells[10].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[i].Cells[11].FormattedValue.ToString());
                        // The bill date comes from the date picker's text, parsed with the current
                        // culture; the receivable and day-book rows use the date field instead.
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        // Stored as 12-hour text with AM/PM, for example "03:07:45 PM". Each grid
                        // row takes its own clock reading, so rows of one bill can differ by a
                        // second.
                        cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        // "WOP" is written as SettType here and in the header row, and as Type and
                        // DayBook_Head in the receivable and day-book rows.
                        cmd.Parameters.AddWithValue("@SettType", "WOP");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                    }
                    // Writes one header row per bill, carrying the totals as typed in the text
                    // boxes and the settlement buckets worked out above.
                    string query2 = "insert into PCSNP_BILLPRINT(BillNo,CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,Remark,BillStatus,SettType,BillType,BillDate,BillTime,Session,Firm)values(@BillNo,@CustomerName,@Mobile_No,@Address,@Total_Amt,@Tax_Amt,@GST,@PackingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@Remark,@BillStatus,@SettType,@BillType,@BillDate,@BillTime,@Session,@Firm)";
                    cmd = new SqlCommand(query2, con, tran);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                    cmd.Parameters.AddWithValue("@Mobile_No", txtMOBILENO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                    // Total_Amt gets the raw trimmed text, while the buckets hold the same amount
                    // reformatted to two decimals.
                    cmd.Parameters.AddWithValue("@Total_Amt", txtGROSSAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Tax_Amt", txtTAXAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                    cmd.Parameters.AddWithValue("@PackingCharge", txtPCKCHARGE.Text.Trim());
                    cmd.Parameters.AddWithValue("@Misc", txtMISCELLANEOUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@SettMode", settmode);
                    cmd.Parameters.AddWithValue("@Cash", cashpayment);
                    cmd.Parameters.AddWithValue("@Cheque", cheque);
                    // No cheque number is captured on this form, so the column always gets an
                    // empty string.
                    cmd.Parameters.AddWithValue("@ChequeNo", "");
                    cmd.Parameters.AddWithValue("@CBCard", ccredit);
                    cmd.Parameters.AddWithValue("@TransferAmt", tranamt);
                    cmd.Parameters.AddWithValue("@Paytm", paytm);
                    cmd.Parameters.AddWithValue("@Credit", custcredit);
                    cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@SettType", "WOP");
                    cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();
                    // A receivable row is written only for customer credit or when no mode is
                    // chosen; a paid mode leaves PCSNP_AR_CUSTSETTLEMENT untouched on a new bill.
                    if (string.IsNullOrEmpty(cmbSMODE.Text.Trim()) || getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string query3 = "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Session,Firm)values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Session,@Firm)";
                        cmd = new SqlCommand(query3, con, tran);
                        // The bill number serves as both the receipt number and the invoice
                        // number, and the edit path finds this row again by it.
                        cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@PInvoiceNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                        cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                        // Received_Date is taken from the date field, not from the date picker
                        // that set BillDate.
                        cmd.Parameters.AddWithValue("@Received_Date", Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                        cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                        cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                        cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                        cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                        cmd.Parameters.AddWithValue("@PAYTM", paytm);
                        cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                        cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.Parameters.AddWithValue("@Type", "WOP");
                        // DR is the credited amount and CR is the sum of the other buckets.
                        // Example: 1500 on customer credit gives DR "1500.00" and CR 0+0+0+0+0,
                        // written as "0" because this ToString has no format; the edit path writes
                        // "0.00".
                        cmd.Parameters.AddWithValue("@DR", custcredit);
                        cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm)).ToString());
                        cmd.ExecuteNonQuery();
                    }
                    // The stored procedure runs inside the transaction, so the series number it
                    // returns belongs to the same unit of work as the rows around it.
                    cmd = new SqlCommand("GETRECEIPTSERIES", con, tran);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                    cmd.Parameters.AddWithValue("@Session", session);
                    // An output parameter of type VarChar needs a size; 30 characters bounds the
                    // returned series text.
                    cmd.Parameters.Add("@CurrSeries", SqlDbType.VarChar, 30);
                    cmd.Parameters["@CurrSeries"].Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    // prefno becomes the day-book Reference_No, while the bill number itself is
                    // kept in Narration.
                    prefno = cmd.Parameters["@CurrSeries"].Value.ToString();
                    // Every new bill adds one day-book receipt row, whatever the settlement mode,
                    // customer credit included.
                    string query5 = "insert into PCSNP_DAYBOOK_MANAGEMENT(Date,DayBook_Type,Reference_No,Settlement_Mode,DayBook_Head,Cash,CBCard,Cheque,Credit,Transfer_Amt,PAYTM,TaxableAmt,Tax,Amount,Pay_Amount,BillType,Status,Narration,Session,Firm)values(@Date,@DayBook_Type,@Reference_No,@Settlement_Mode,@DayBook_Head,@Cash,@CBCard,@Cheque,@Credit,@Transfer_Amt,@PAYTM,@TaxableAmt,@Tax,@Amount,@Pay_Amount,@BillType,@Status,@Narration,@Session,@Firm)";
                    cmd = new SqlCommand(query5, con, tran);
                    cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(date));
                    cmd.Parameters.AddWithValue("@DayBook_Type", "Receipt");
                    cmd.Parameters.AddWithValue("@Reference_No", prefno);
                    cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                    cmd.Parameters.AddWithValue("@DayBook_Head", "WOP");
                    cmd.Parameters.AddWithValue("@Cash", cashpayment);
                    cmd.Parameters.AddWithValue("@CBCard", ccredit);
                    cmd.Parameters.AddWithValue("@Cheque", cheque);
                    cmd.Parameters.AddWithValue("@Credit", custcredit);
                    cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                    cmd.Parameters.AddWithValue("@PAYTM", paytm);
                    cmd.Parameters.AddWithValue("@TaxableAmt", txtTAXAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Tax", txtGST.Text.Trim());
                    cmd.Parameters.AddWithValue("@Amount", settamount);
                    // Pay_Amount is always "0.00" on this receipt, and Amount carries the gross.
                    cmd.Parameters.AddWithValue("@Pay_Amount", "0.00");
                    cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                    cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                    // Narration holds the bill number, and the edit path matches the day-book row
                    // by Narration, Session and Firm.
                    cmd.Parameters.AddWithValue("@Narration", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();
                    // Committing only after the day-book insert keeps the line items, header,
                    // receivable and receipt rows together as one unit.
                    tran.Commit();
                    con.Close();
                    // Called only after the commit, with the connection closed. If it throws, the
                    // bill stays saved, but the catch still shows the error and returns false.
                    GETCURRRECEIPTSERIES();
                    MessageBox.Show("BILL SAVED SUCCESSFULLY");
                }
                // This is the edit path. The bill must already exist in PCSNP_BILLPRINT for this
                // session before anything is changed.
                if (rbtnEORDER.Checked)
                {
                    con.Open();
                    // The existence check matches BillNo and Session, while the header update
                    // below also filters on Firm.
                    string query2 = "select CustomerName from PCSNP_BILLPRINT where BillNo=@BillNo and Session=@Session";
                    cmd = new SqlCommand(query2, con);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Session", session);
                    reader = cmd.ExecuteReader();
                    // HasRows is read before the connection is closed, because the reader cannot
                    // be read after that.
                    bool billExists = reader != null && reader.HasRows;
                    con.Close();
                    if (billExists)
                    {
                        // One transaction for the bill's statements: when one fails, closing the connection
                        // rolls back the others, so no part of the bill is left behind.
                        con.Open();
                        SqlTransaction tran = con.BeginTransaction();
                        // The bill's line items are removed and rebuilt from the grid, so rows
                        // removed in the grid disappear and edited ones are replaced. This delete
                        // filters on BillNo and Session.
                        string query = "delete from PCSNP_BILL where BillNo=@BillNo and Session=@Session";
                        cmd = new SqlCommand(query, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.ExecuteNonQuery();
                        for (int i = 0; i < dgvORDER.Rows.Count; i++)
                        {
                            // Uses the same column mapping as the new-bill insert, with cells 0 to
                            // 11 read by position.
                            string query4 = "insert into PCSNP_BILL(BillNo,CustomerName,SNo,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)values(@BillNo,@CustomerName,@SNo,@DNO,@Box,@PCS,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                            cmd = new SqlCommand(query4, con, tran);
                            cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                            cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[i].Cells[0].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DNO", dgvORDER.Rows[i].Cells[1].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[i].Cells[2].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[i].Cells[3].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[i].Cells[4].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[i].Cells[5].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[i].Cells[6].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[i].Cells[7].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[i].Cells[8].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[i].Cells[9].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[i].Cells[10].FormattedValue.ToString());
                            cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[i].Cells[11].FormattedValue.ToString());
                            // BillDate is taken from the date picker again, and BillTime records
                            // the time of this edit rather than of the first save.
                            cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                            cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                            cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                            cmd.Parameters.AddWithValue("@SettType", "WOP");
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            cmd.ExecuteNonQuery();
                        }
                        // Updates the existing header in place. BillDate, BillTime and SettType
                        // keep their saved values, and the edit is recorded in BillModifyDate and
                        // BillModifyTime.
                        string query3 = "update PCSNP_BILLPRINT set CustomerName=@CustomerName,Mobile_No=@Mobile_No,Address=@Address,Total_Amt=@Total_Amt,Tax_Amt=@Tax_Amt,GST=@GST,PackingCharge=@PackingCharge,Misc=@Misc,SettMode=@SettMode,Cash=@Cash,Cheque=@Cheque,ChequeNo=@ChequeNo,CBCard=@CBCard,TransferAmt=@TransferAmt,Paytm=@Paytm,Credit=@Credit,Remark=@Remark,BillStatus=@BillStatus,BillType=@BillType,BillModifyDate=@BillModifyDate,BillModifyTime=@BillModifyTime where BillNo=@BillNo and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(query3, con, tran);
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
                        cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                        // The modify date comes from the date field, not from the date picker.
                        cmd.Parameters.AddWithValue("@BillModifyDate", Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@BillModifyTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                        // Updates the day-book receipt in place, finding it by the bill number in
                        // Narration. Reference_No is not in the SET list, so the receipt number
                        // drawn when the bill was created stays, and no new series number is
                        // taken.
                        string query5 = "update PCSNP_DAYBOOK_MANAGEMENT set Date=@Date,DayBook_Type=@DayBook_Type,Settlement_Mode=@Settlement_Mode,DayBook_Head=@DayBook_Head,Cash=@Cash,CBCard=@CBCard,Cheque=@Cheque,Credit=@Credit,Transfer_Amt=@Transfer_Amt,PAYTM=@PAYTM,TaxableAmt=@TaxableAmt,Tax=@Tax,Amount=@Amount,Pay_Amount=@Pay_Amount,BillType=@BillType,Status=@Status where Narration=@Narration and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(query5, con, tran);
                        cmd.Parameters.AddWithValue("@Date", Convert.ToDateTime(date));
                        cmd.Parameters.AddWithValue("@DayBook_Type", "Receipt");
                        cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                        cmd.Parameters.AddWithValue("@DayBook_Head", "WOP");
                        cmd.Parameters.AddWithValue("@Cash", cashpayment);
                        cmd.Parameters.AddWithValue("@CBCard", ccredit);
                        cmd.Parameters.AddWithValue("@Cheque", cheque);
                        cmd.Parameters.AddWithValue("@Credit", custcredit);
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
                        // For customer credit or no mode, the receivable row is updated if present
                        // and created otherwise, so a bill switched to credit gains one.
                        if (getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase) || string.IsNullOrEmpty(cmbSMODE.Text.Trim()))
                        {
                            string query6 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(query6, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            // Runs on the same connection and transaction. The reader must be
                            // closed before the next command, because without multiple active
                            // result sets a connection allows only one open reader.
                            SqlDataReader reader1 = cmd.ExecuteReader();
                            bool settlementExists = reader1 != null && reader1.HasRows;
                            reader1.Close();
                            if (settlementExists)
                            {
                                // Rewrites the amounts, mode, status and bill type. Received_Date,
                                // PInvoiceNo, GST and Type keep the values written when the row
                                // was created.
                                string query7 = "update PCSNP_AR_CUSTSETTLEMENT set Status=@Status,MobileNo=@MobileNo,Cust_Name=@Cust_Name,Cash_Amt=@Cash_Amt,CrCard_Amt=@CrCard_Amt,Cheque_Amt=@Cheque_Amt,Credit_Amt=@Credit_Amt,Transfer_Amt=@Transfer_Amt,Settlement_Mode=@Settlement_Mode, PAYTM=@PAYTM, DR=@DR,CR=@CR,BillType=@BillType where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(query7, con, tran);
                                cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                                cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                                cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                                cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                                cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                                cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                                cmd.Parameters.AddWithValue("@Settlement_Mode", settmode);
                                cmd.Parameters.AddWithValue("@PAYTM", paytm);
                                cmd.Parameters.AddWithValue("@DR", custcredit);
                                // CR is formatted "0.00" here; for example, 800 on customer credit
                                // gives DR "800.00" and CR "0.00".
                                cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm)).ToString("0.00"));
                                cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                string query8 = "insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Session,Firm)values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Session,@Firm)";
                                cmd = new SqlCommand(query8, con, tran);
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@PInvoiceNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@MobileNo", txtMOBILENO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Cust_Name", txtCUSTNAME.Text.Trim());
                                // cmbSMODE.Text.Trim() is the same text that settmode holds, since
                                // every branch above sets settmode from it.
                                cmd.Parameters.AddWithValue("@Settlement_Mode", cmbSMODE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Received_Date", Convert.ToDateTime(date));
                                cmd.Parameters.AddWithValue("@Cash_Amt", cashpayment);
                                cmd.Parameters.AddWithValue("@CrCard_Amt", ccredit);
                                cmd.Parameters.AddWithValue("@Cheque_Amt", cheque);
                                cmd.Parameters.AddWithValue("@Credit_Amt", custcredit);
                                cmd.Parameters.AddWithValue("@Transfer_Amt", tranamt);
                                cmd.Parameters.AddWithValue("@PAYTM", paytm);
                                cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                                cmd.Parameters.AddWithValue("@BillType", cmbBILLTYPE.Text.Trim());
                                cmd.Parameters.AddWithValue("@Status", cmbESTATUS.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.Parameters.AddWithValue("@Type", "WOP");
                                cmd.Parameters.AddWithValue("@DR", custcredit);
                                cmd.Parameters.AddWithValue("@CR", (Convert.ToDouble(cashpayment) + Convert.ToDouble(ccredit) + Convert.ToDouble(cheque) + Convert.ToDouble(tranamt) + Convert.ToDouble(paytm)).ToString("0.00"));
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            // With a paid mode on edit, any receivable row for this bill is
                            // removed, so switching a credit bill to cash or card clears its
                            // outstanding entry.
                            string query6 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(query6, con, tran);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            SqlDataReader reader1 = cmd.ExecuteReader();
                            bool settlementExists = reader1 != null && reader1.HasRows;
                            reader1.Close();
                            if (settlementExists)
                            {
                                // The delete filters on the same three keys as the lookup, so it
                                // removes only receivable rows for this bill, session and firm.
                                string query7 = "delete from  PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(query7, con, tran);
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        // All edit statements commit together; the existence check ran before the
                        // transaction and is not part of it.
                        tran.Commit();
                        con.Close();
                        MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                    }
                    else
                    {
                        // The not-found case shows a message but is not treated as a failure, and
                        // the method goes on to return true.
                        MessageBox.Show("BILL NO. DOESN'T EXIST");
                    }
                }
                return true;
            }
            catch (SqlException sqlEx)
            {
                // Database errors, such as constraint or conversion failures on insert, are shown
                // only as a message box; the uncommitted transaction is left for the finally block
                // to close.
                MessageBox.Show(sqlEx.Message.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
            finally
            {
                // This closes the connection even when a step throws, which also rolls back what
                // the transaction had not committed. Calling Close on a connection that is already
                // closed has no effect.
                con.Close();
            }
        }
        #endregion DECLARATION
    }
}
