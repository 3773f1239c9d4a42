using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATEWOP : System.Windows.Forms.Form
    {
        private void IUBILL()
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
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        //Insert Data
                        cmd = new SqlCommand("insert into PCSNP_BILL(BillNo,CustomerName,SNo,Particular,DNO,Box,PCS,PreRate,LDiscPer,LDiscAmt,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                     "values(@BillNo,@CustomerName,@SNo,@Particular,@DNO,@Box,@PCS,@PreRate,@LDiscPer,@LDiscAmt,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)", con);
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
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    cmd = new SqlCommand("insert into PCSNP_BILLPRINT(BillNo,CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,GRCredit,CurrBal,Remark,BillStatus,SettType,BillType,BillDate,BillTime,Session,Firm)" +
                        "values(@BillNo,@CustomerName,@Mobile_No,@Address,@Total_Amt,@Tax_Amt,@GST,@PackingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@GRCredit,@CurrBal,@Remark,@BillStatus,@SettType,@BillType,@BillDate,@BillTime,@Session,@Firm)", con);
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
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();
                    if ((string.IsNullOrEmpty(cmbSMODE.Text.Trim())) || (getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase)) || (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase)))
                    {
                        //CREDIT Settlement
                        cmd = new SqlCommand("insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)", con);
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
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    //RECEIPT SERIES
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
                    cmd = new SqlCommand("insert into PCSNP_DAYBOOK_MANAGEMENT(Date,DayBook_Type,Reference_No,Settlement_Mode,DayBook_Head,Cash,CBCard,Cheque,Credit,GRCredit,Transfer_Amt,PAYTM,TaxableAmt,Tax,Amount,Pay_Amount,BillType,Status,Narration,Session,Firm)values(@Date,@DayBook_Type,@Reference_No,@Settlement_Mode,@DayBook_Head,@Cash,@CBCard,@Cheque,@Credit,@GRCredit,@Transfer_Amt,@PAYTM,@TaxableAmt,@Tax,@Amount,@Pay_Amount,@BillType,@Status,@Narration,@Session,@Firm)", con);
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
                    con.Open();
                    cmd.ExecuteNonQuery();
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
                        //DELETE BILLNO PRODUCTS
                        String sqldelete = "delete from PCSNP_BILL where BillNo=@BillNo and Session=@Session";
                        cmd = new SqlCommand(sqldelete, con);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@Session", session);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                        for (int i = 0; i < dgvORDER.Rows.Count; i++)
                        {
                            //Insert Data
                            cmd = new SqlCommand("insert into PCSNP_BILL(BillNo,CustomerName,SNo,Particular,DNO,Box,PCS,PreRate,LDiscPer,LDiscAmt,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                         "values(@BillNo,@CustomerName,@SNo,@Particular,@DNO,@Box,@PCS,@PreRate,@LDiscPer,@LDiscAmt,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)", con);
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
                            con.Open();
                            cmd.ExecuteNonQuery();
                            con.Close();
                        }
                        //UPDATE BILLPRINT
                        String sqlupdate = "update PCSNP_BILLPRINT set CustomerName=@CustomerName,Mobile_No=@Mobile_No,Address=@Address,Total_Amt=@Total_Amt,Tax_Amt=@Tax_Amt,GST=@GST,PackingCharge=@PackingCharge,Misc=@Misc,SettMode=@SettMode,Cash=@Cash,Cheque=@Cheque,ChequeNo=@ChequeNo,CBCard=@CBCard,TransferAmt=@TransferAmt,Paytm=@Paytm,Credit=@Credit,GRCredit=@GRCredit,ModCurrBal=@ModCurrBal,Remark=@Remark,BillStatus=@BillStatus,BillType=@BillType,BillDate=@BillDate,BillModifyDate=@BillModifyDate,BillModifyTime=@BillModifyTime where BillNo=@BillNo and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(sqlupdate, con);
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
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                        String sqlupdate2 = "update PCSNP_DAYBOOK_MANAGEMENT set Date=@Date,DayBook_Type=@DayBook_Type,Settlement_Mode=@Settlement_Mode,DayBook_Head=@DayBook_Head,Cash=@Cash,CBCard=@CBCard,Cheque=@Cheque,Credit=@Credit,GRCredit=@GRCredit,Transfer_Amt=@Transfer_Amt,PAYTM=@PAYTM,TaxableAmt=@TaxableAmt,Tax=@Tax,Amount=@Amount,Pay_Amount=@Pay_Amount,BillType=@BillType,Status=@Status where Narration=@Narration and Session=@Session and Firm=@Firm";
                        cmd = new SqlCommand(sqlupdate2, con);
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
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                        //MODIFY CREDIT SETTLEMENT
                        if ((getsettmode.Equals("G - CUSTOMER CREDIT", StringComparison.InvariantCultureIgnoreCase)) || (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase)) || (string.IsNullOrEmpty(cmbSMODE.Text.Trim())))
                        {
                            con.Open();
                            string sqlselect1 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(sqlselect1, con);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            SqlDataReader reader1 = cmd.ExecuteReader();
                            Boolean rowExists1 = reader1 != null && reader1.HasRows;
                            con.Close();
                            if (rowExists1 == true)
                            {
                                string sqlupdate1 = "update PCSNP_AR_CUSTSETTLEMENT set Status=@Status,MobileNo=@MobileNo,Cust_Name=@Cust_Name,Address=@Address,Settlement_Mode=@Settlement_Mode,Received_Date=@Received_Date,Cash_Amt=@Cash_Amt,CrCard_Amt=@CrCard_Amt,Cheque_Amt=@Cheque_Amt,Credit_Amt=@Credit_Amt,GRCredit_Amt=@GRCredit_Amt,Transfer_Amt=@Transfer_Amt, PAYTM=@PAYTM, DR=@DR,CR=@CR,BillType=@BillType,Narration=@Narration where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(sqlupdate1, con);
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
                                cmd = new SqlCommand("insert into PCSNP_AR_CUSTSETTLEMENT(AR_ReceiptNo,PInvoiceNo,MobileNo,Cust_Name,Address,Settlement_Mode,Received_Date,Cash_Amt,CrCard_Amt,Cheque_Amt,Credit_Amt,GRCredit_Amt,Transfer_Amt,PAYTM,GST,BillType,Status,Type,DR,CR,Narration,Session,Firm)values(@AR_ReceiptNo,@PInvoiceNo,@MobileNo,@Cust_Name,@Address,@Settlement_Mode,@Received_Date,@Cash_Amt,@CrCard_Amt,@Cheque_Amt,@Credit_Amt,@GRCredit_Amt,@Transfer_Amt,@PAYTM,@GST,@BillType,@Status,@Type,@DR,@CR,@Narration,@Session,@Firm)", con);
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
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                        }
                        else
                        {
                            //DELETE FROM CREDIT SETTLEMENT
                            con.Open();
                            string sqlselect1 = "select AR_ReceiptNo from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                            cmd = new SqlCommand(sqlselect1, con);
                            cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                            cmd.Parameters.AddWithValue("@Session", session);
                            cmd.Parameters.AddWithValue("@Firm", firm);
                            SqlDataReader reader2 = cmd.ExecuteReader();
                            Boolean rowExists2 = reader2 != null && reader2.HasRows;
                            con.Close();
                            if (rowExists2 == true)
                            {
                                string sqldelete1 = "delete from  PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Session=@Session and Firm=@Firm";
                                cmd = new SqlCommand(sqldelete1, con);
                                cmd.Parameters.AddWithValue("@AR_ReceiptNo", txtORDERNO.Text.Trim());
                                cmd.Parameters.AddWithValue("@Session", session);
                                cmd.Parameters.AddWithValue("@Firm", firm);
                                con.Open();
                                cmd.ExecuteNonQuery();
                                con.Close();
                            }
                        }
                        MessageBox.Show("BILL UPDATED SUCCESSFULLY");
                    }
                    else
                    {
                        //BILLNO. is not available in DB
                        MessageBox.Show("BILL NO. DOESN'T EXIST");
                    }
                }
            }
            catch (SqlException se)
            {
                MessageBox.Show(se.Message.ToString());
            }
            catch (Exception se)
            {
                MessageBox.Show(se.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }
    }
}
