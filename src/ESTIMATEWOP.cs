/*
 * Saves an estimate order from a Windows Forms screen and sends the messages and printouts that
 * follow the save. On save, btnSAVE_Click validates the form. It then runs GETCURRBAL, IUBILL,
 * CUSTCHECK, SENDMESSAGE, the optional WhatsApp PDF step SENDWAPPPRINT and GETRESET, in that
 * order. SENDMESSAGE picks an SMS text from the status combo box and calls an HTTP gateway.
 * SENDWAPPPRINT and GETPRINT read the report header and footer settings from SQL Server and build
 * an estimate report. The methods share the form-level connection con, the adapter da, the data
 * sets and the oheader, ofooter and ocopies fields, and every method that uses con closes it in a
 * finally block.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using ESTIMATE_SOFTWARE.Class;
using ESTIMATE_SOFTWARE.CLASS;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATEWOP : Form
    {
        #region FUNCTIONS

        /// <summary>
        /// Builds the estimate report as a PDF for the order in txtORDERNO and the current session,
        /// hands it to one of two senders and then deletes the file. Errors from any step, SQL or
        /// otherwise, are shown in a message box rather than thrown, so the caller carries on.
        /// </summary>
        private void SENDWAPPPRINT()
        {
            try
            {
                string printcommand = "select Order_Header,Order_Footer,Order_Copies from PCSNP_REPORTPARAMETER";
                da = new SqlDataAdapter(printcommand, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_REPORTPARAMETER");
                // When the parameter table has no row, the header and footer fall back to empty
                // strings and the copies to one, so the report parameters below always have
                // values.
                if (ds.Tables["PCSNP_REPORTPARAMETER"].Rows.Count > 0)
                {
                    oheader = ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Header"].ToString();
                    ofooter = ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Footer"].ToString();
                    // An empty Order_Copies means one copy, and a database null counts as empty
                    // because ToString turns it into an empty string. A non-numeric value makes
                    // Convert.ToInt32 throw, and that lands in the general catch.
                    if (string.IsNullOrEmpty(ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Copies"].ToString()))
                    {
                        ocopies = 1;
                    }
                    else
                    {
                        ocopies = Convert.ToInt32(ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Copies"].ToString());
                    }

                }
                else
                {
                    oheader = "";
                    ofooter = "";
                    ocopies = 1;
                }

                // Only the first organization row with User_Level 'T' is used. Its Mobile_No
                // becomes the recipient when the form's mobile box is blank.
                string connfetchMobileandPhoneNo = "select Phone_No,Mobile_No from PCSNP_ORGANIZATION where User_Level='T'";
                da = new SqlDataAdapter(connfetchMobileandPhoneNo, con);
                dsORGINFO = new DataSet();
                da.Fill(dsORGINFO, "PCSNP_ORGANIZATION");
                // With no matching row, phoneno and mobileno keep whatever values they already
                // held, so the fallback number can come from an earlier call.
                if (dsORGINFO.Tables["PCSNP_ORGANIZATION"].Rows.Count > 0)
                {
                    phoneno = dsORGINFO.Tables["PCSNP_ORGANIZATION"].Rows[0]["Phone_No"].ToString();
                    mobileno = dsORGINFO.Tables["PCSNP_ORGANIZATION"].Rows[0]["Mobile_No"].ToString();
                }

                // Joins the printed-bill header to its item rows on both bill number and session,
                // because the same number can repeat across sessions. The ORDER BY splits SNo at
                // its first digit: for A10, PATINDEX gives 2, the prefix is A and the number is
                // 10, so A2 sorts before A10 rather than after it as in plain text order. Every
                // SNo must contain a digit, because otherwise PATINDEX returns 0 and LEFT receives
                // a length of -1, which SQL Server rejects.
                string selectcommand = "select PCSNP_BILL.BillNo,PCSNP_BILL.SNo,PCSNP_BILL.Particular,PCSNP_BILL.DNO,PCSNP_Bill.Quantity,PCSNP_BILL.Box,PCSNP_BILL.PCS,PCSNP_BILL.Rate,PCSNP_BILL.Total,PCSNP_BILL.TaxCode,PCSNP_BILL.TaxableAmt,PCSNP_BILL.GST,PCSNP_BILL.PreRate,PCSNP_BILL.LDiscPer,PCSNP_BILL.LDiscAmt,PCSNP_BILL.DiscPer,PCSNP_BILL.DiscAmt,PCSNP_Bill.ActRate,PCSNP_BILLPRINT.BillNo as BPBILLNO,PCSNP_BILLPRINT.CustomerName,PCSNP_BILLPRINT.Mobile_No,PCSNP_BILLPRINT.Address,PCSNP_BILLPRINT.Gross_Amt,PCSNP_BILLPRINT.Total_Amt,PCSNP_BILLPRINT.Adv_Amt,PCSNP_BILLPRINT.Bal_Amt,PCSNP_BILLPRINT.Tax_Amt,PCSNP_BILLPRINT.GST as BPGST,PCSNP_BILLPRINT.PackingCharge,PCSNP_BILLPRINT.ForwardingCharge,PCSNP_BILLPRINT.Misc,PCSNP_BILLPRINT.CurrBal,PCSNP_BILLPRINT.ModCurrBal,PCSNP_BILLPRINT.SettMode,PCSNP_BILLPRINT.TotalCase,PCSNP_BILLPRINT.Remark,PCSNP_BILLPRINT.BillDate,PCSNP_BILLPRINT.BillTime,PCSNP_BILLPRINT.BillModifyDate,PCSNP_BILLPRINT.BillModifyTime,PCSNP_BILLPRINT.Session,PCSNP_BILLPRINT.Firm from PCSNP_BILLPRINT INNER JOIN PCSNP_BILL on PCSNP_BILLPRINT.BillNo=PCSNP_BILL.BillNo and PCSNP_BILLPRINT.Session=PCSNP_BILL.Session where PCSNP_BILLPRINT.BillNo=@BillNO and PCSNP_BILLPRINT.Session=@Session order by LEFT(PCSNP_BILL.SNo,PATINDEX('%[0-9]%',PCSNP_BILL.SNo)-1), CONVERT(INT,SUBSTRING(PCSNP_BILL.SNo,PATINDEX('%[0-9]%',PCSNP_BILL.SNo),LEN(PCSNP_BILL.SNo)))";
                da = new SqlDataAdapter(selectcommand, con);
                // The order number is trimmed here just as in the file name below, so spaces typed
                // around it do not break the match.
                da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                dt = new DataTable();
                da.Fill(dt);
                // rd is a field, so the finally block can release whatever report was loaded even
                // when a later step throws.
                rd = new ReportDocument();//calling report methods
                rd.Load("C:\\ESTIMATEREPORTS\\ESTIMATEOTHERREPORT.rpt");//report source
                // The joined table feeds the report directly, while Header and Footer come from
                // the parameter table read above.
                rd.SetDataSource(dt);
                rd.SetParameterValue("Header", oheader);
                rd.SetParameterValue("Footer", ofooter);
                // The message type chooses the sender. Only the exact text Whats App Automation
                // goes to WHATSAPPAUTOMATION; any other value goes to SMSWHATSAPP along with the
                // message, image path, file type, customer name, session and firm.
                if (defmsgtype.Equals("Whats App Automation"))
                {
                    // The PDF name is path followed by the order number and the estimate date,
                    // joined by a hyphen and passed through REPLACEPATTERN.GetReplaceValue. The
                    // date is formatted as a two-digit day, the full month name and a four-digit
                    // year. The same expression is rebuilt for the export, the send and the
                    // delete, so all three must stay identical. Convert.ToDateTime throws if
                    // estimateDATE.Text cannot be parsed.
                    rd.ExportToDisk(ExportFormatType.PortableDocFormat, path + REPLACEPATTERN.GetReplaceValue(txtORDERNO.Text.Trim() + "-" + Convert.ToDateTime(estimateDATE.Text).ToString("dd MMMM yyyy")) + ".pdf");
                    // A blank mobile box falls back to the organization mobile number read
                    // earlier.
                    WHATSAPPAUTOMATION.SendFormEstimateSms(path + REPLACEPATTERN.GetReplaceValue(txtORDERNO.Text.Trim() + "-" + Convert.ToDateTime(estimateDATE.Text).ToString("dd MMMM yyyy")) + ".pdf", (string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) ? mobileno : txtMOBILENO.Text.Trim()), defmsgtype);
                    File.Delete(path + REPLACEPATTERN.GetReplaceValue(txtORDERNO.Text.Trim() + "-" + Convert.ToDateTime(estimateDATE.Text).ToString("dd MMMM yyyy")) + ".pdf");
                }
                else
                {
                    rd.ExportToDisk(ExportFormatType.PortableDocFormat, path + REPLACEPATTERN.GetReplaceValue(txtORDERNO.Text.Trim() + "-" + Convert.ToDateTime(estimateDATE.Text).ToString("dd MMMM yyyy")) + ".pdf");
                    SMSWHATSAPP.SendSms(smsg, imagepath, path + REPLACEPATTERN.GetReplaceValue(txtORDERNO.Text.Trim() + "-" + Convert.ToDateTime(estimateDATE.Text).ToString("dd MMMM yyyy")) + ".pdf", (string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) ? mobileno : txtMOBILENO.Text.Trim().ToString()), txtCUSTNAME.Text.Trim().ToString(), filetype, defmsgtype, session, firm);
                    // The PDF is deleted only after the send call returns normally.
                    File.Delete(path + REPLACEPATTERN.GetReplaceValue(txtORDERNO.Text.Trim() + "-" + Convert.ToDateTime(estimateDATE.Text).ToString("dd MMMM yyyy")) + ".pdf");
                }

            }
            catch (SqlException sqle)
            {
                // The two captions tell SQL failures apart from other failures, such as a bad date
                // or a bad copies value.
                MessageBox.Show(sqle.Message, "ERROR 1561", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR 1565", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // The report is closed even when the export or the send failed.
                if (rd != null)
                {
                    rd.Close();
                    rd.Dispose();
                    rd = null;
                }
                // Fill opens and closes con by itself when con starts closed; closing here also
                // covers a connection that an earlier step left open.
                con.Close();
            }

        }

        /// <summary>
        /// Loads the order header, footer and copy count into the shared fields, then opens the
        /// ESTIMATECUSTOMER report form. It passes that form the order number box, the estimate
        /// type, the session and the firm through a delPASSBILL delegate bound to its BILLDATA
        /// method. Unlike SENDWAPPPRINT, it shows errors without a caption.
        /// </summary>
        private void GETPRINT()
        {
            try
            {
                string printcommand = "select Order_Header,Order_Footer,Order_Copies from PCSNP_REPORTPARAMETER";
                da = new SqlDataAdapter(printcommand, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_REPORTPARAMETER");
                // Follows the same fallback rules as SENDWAPPPRINT: no row gives an empty header
                // and footer and one copy.
                if (ds.Tables["PCSNP_REPORTPARAMETER"].Rows.Count > 0)
                {
                    oheader = ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Header"].ToString();
                    ofooter = ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Footer"].ToString();
                    if (string.IsNullOrEmpty(ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Copies"].ToString()))
                    {
                        ocopies = 1;
                    }
                    else
                    {
                        ocopies = Convert.ToInt32(ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Copies"].ToString());
                    }

                }
                else
                {
                    oheader = "";
                    ofooter = "";
                    ocopies = 1;
                }
                ESTIMATE_SOFTWARE.REPORT.ESTIMATECUSTOMER estimateobj = new ESTIMATE_SOFTWARE.REPORT.ESTIMATECUSTOMER();
                // The delegate is created and invoked in one expression, so BILLDATA runs before
                // the form is shown.
                new delPASSBILL(estimateobj.BILLDATA)(txtORDERNO, esttype, session, firm);
                estimateobj.Show();
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString());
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


        public void SendSMS()
        {


        }

        /// <summary>
        /// THIS FUNCTION SEND AN SMS
        /// </summary>
        private void SENDMESSAGE()
        {
            // Sends at most one SMS for the status chosen in cmbESTATUS. Pending, Cancel, Ready
            // and Complete each have their own text, and any other status sends nothing. Each
            // check needs a mobile number before it tests connectivity, because && stops at the
            // first false condition. The gateway host comes from the smsgateway app setting, and
            // the number and the text are URL-escaped before they go into the query string.
            try
            {


                if (cmbESTATUS.Text == "Pending" && !string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) && CheckInternetConnection() == true)
                {

                    // The delivery time is the current clock time in 12-hour form with AM or PM,
                    // not a value taken from the form.
                    string s = "Dear  " + txtCUSTNAME.Text.Trim() + "\r\nTHANK YOY FOR GIVING ORDER\r\nYOUR ORDER DETAIL:\r\nORDER NO. " + txtORDERNO.Text.Trim()
                               + "\r\nDELIVERY DATE " + estimateDATE.Text + " DELIVRY TIME " + DateTime.Now.ToString("hh:mm:ss tt") + "\r\nREGARDS, SAMPLE STORE";
                    // GetResponse throws a WebException for network failures and for error status
                    // codes. The body is read and discarded, so success is judged only by no
                    // exception being thrown.
                    HttpWebResponse resp1 = (HttpWebResponse)WebRequest.Create("http://" + System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "/index.php/smsapi/httpapi/?uname=USERNAME&password=PASSWORD&sender=SENDERID&receiver=" + Uri.EscapeDataString(txtMOBILENO.Text.Trim()) + "&route=TA&msgtype=1&sms=" + Uri.EscapeDataString(s)).GetResponse();
                    Stream dataStream11 = resp1.GetResponseStream();
                    System.IO.StreamReader sreader = new System.IO.StreamReader(dataStream11);
                    sreader.ReadToEnd();
                    resp1.Close();
                    dataStream11.Close();
                    sreader.Close();
                }
                if (cmbESTATUS.Text == "Cancel" && !string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) && CheckInternetConnection() == true)
                {

                    string s = "Dear  " + txtCUSTNAME.Text.Trim() + "\r\nYOUR ORDER IS CANCEL\r\nREGARDS, SAMPLE STORE";

                    HttpWebResponse resp1 = (HttpWebResponse)WebRequest.Create("http://" + System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "/index.php/smsapi/httpapi/?uname=USERNAME&password=PASSWORD&sender=SENDERID&receiver=" + Uri.EscapeDataString(txtMOBILENO.Text.Trim()) + "&route=TA&msgtype=1&sms=" + Uri.EscapeDataString(s)).GetResponse();
                    Stream dataStream11 = resp1.GetResponseStream();
                    System.IO.StreamReader sreader = new System.IO.StreamReader(dataStream11);
                    sreader.ReadToEnd();
                    resp1.Close();
                    dataStream11.Close();
                    sreader.Close();

                }
                if (cmbESTATUS.Text == "Ready" && !string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) && CheckInternetConnection() == true)
                {

                    string s = "Dear  " + txtCUSTNAME.Text.Trim() + "\r\nYOUR ORDER IS READY PLEASE COLLECT\r\nREGARS, SAMPLE STORE";
                    HttpWebResponse resp1 = (HttpWebResponse)WebRequest.Create("http://" + System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "/index.php/smsapi/httpapi/?uname=USERNAME&password=PASSWORD&sender=SENDERID&receiver=" + Uri.EscapeDataString(txtMOBILENO.Text.Trim()) + "&route=TA&msgtype=1&sms=" + Uri.EscapeDataString(s)).GetResponse();

                    Stream dataStream11 = resp1.GetResponseStream();
                    System.IO.StreamReader sreader = new System.IO.StreamReader(dataStream11);
                    sreader.ReadToEnd();
                    resp1.Close();
                    dataStream11.Close();
                    sreader.Close();
                }
                if (cmbESTATUS.Text == "Complete" && !string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) && CheckInternetConnection() == true)
                {

                    string s = "Dear  " + txtCUSTNAME.Text.Trim() + "\r\nTHANK YOU FOR RECEIVING ORDER\r\nPLEASE VISIT AGAIN\r\nREGARS, SAMPLE STORE";
                    // This status uses route PA, where the other three use TA.
                    HttpWebResponse resp1 = (HttpWebResponse)WebRequest.Create("http://" + System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "/index.php/smsapi/httpapi/?uname=USERNAME&password=PASSWORD&sender=SENDERID&receiver=" + Uri.EscapeDataString(txtMOBILENO.Text.Trim()) + "&route=PA&msgtype=1&sms=" + Uri.EscapeDataString(s)).GetResponse();
                    Stream dataStream11 = resp1.GetResponseStream();
                    System.IO.StreamReader sreader = new System.IO.StreamReader(dataStream11);
                    sreader.ReadToEnd();
                    resp1.Close();
                    dataStream11.Close();
                    sreader.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures are shown but never rethrown, so after a failed SMS btnSAVE_Click still
                // goes on to the WhatsApp step and the reset.
                MessageBox.Show(ex.Message.ToString());
            }

        }

        /// <summary>
        /// THIS FUNCTION CHECKS AN INTERNET CONNECTION
        /// </summary>
        public static bool CheckInternetConnection()
        {
            // Returns true as soon as a stream to the checkurl app setting opens, and false on any
            // exception, including a missing setting or a timeout. The using block closes the
            // stream without reading it.
            try
            {
                using (WebClient client = new WebClient())
                {
                    using (client.OpenRead(System.Configuration.ConfigurationManager.AppSettings["checkurl"]))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// THIS FUNCTION GET CURRENT BILL SERIES
        /// </summary>
        private void GETCURRBILLSERIES()
        {
            // Asks the GETCURRBILLSERIES stored procedure for the current number of an estimate
            // series in this session and writes it into txtORDERNO. Bill type NET selects the
            // ESTIMATE NET series; any other text, including blank, selects ESTIMATE DISCOUNT.
            try
            {
                if (cmbBILLTYPE.Text.Trim().Equals("NET"))
                {
                    cmdBID = new SqlCommand("GETCURRBILLSERIES", con);
                    cmdBID.CommandType = CommandType.StoredProcedure;
                    cmdBID.Parameters.AddWithValue("@Transaction_Description", "ESTIMATE NET");
                    cmdBID.Parameters.AddWithValue("@Session", session);
                    // The output parameter needs an explicit size, so the returned number is
                    // capped at 30 characters.
                    cmdBID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                    cmdBID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                    //---- For Parameter passing

                    con.Open();
                    cmdBID.ExecuteNonQuery();
                    con.Close();
                    // A database null output becomes an empty string here, which btnSAVE_Click
                    // then rejects as an empty bill number.
                    txtORDERNO.Text = cmdBID.Parameters["@CurrNo"].Value.ToString();
                }
                else
                {
                    cmdBID = new SqlCommand("GETCURRBILLSERIES", con);
                    cmdBID.CommandType = CommandType.StoredProcedure;
                    cmdBID.Parameters.AddWithValue("@Transaction_Description", "ESTIMATE DISCOUNT");
                    cmdBID.Parameters.AddWithValue("@Session", session);
                    cmdBID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                    cmdBID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                    //---- For Parameter passing

                    con.Open();
                    cmdBID.ExecuteNonQuery();
                    con.Close();
                    txtORDERNO.Text = cmdBID.Parameters["@CurrNo"].Value.ToString();
                }

            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// THIS FUNCTION GET CURRENT RECEIPT SERIES
        /// </summary>
        private void GETCURRRECEIPTSERIES()
        {
            // Runs the GETCURRRECEIPTSERIES stored procedure for the Receipt series in the current
            // session. It uses the same open, execute and close steps and the same error handling
            // as GETCURRBILLSERIES.
            try
            {

                cmdRID = new SqlCommand("GETCURRRECEIPTSERIES", con);
                cmdRID.CommandType = CommandType.StoredProcedure;
                cmdRID.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                cmdRID.Parameters.AddWithValue("@Session", session);
                cmdRID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmdRID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                //---- For Parameter passing

                con.Open();
                cmdRID.ExecuteNonQuery();
                con.Close();

            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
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


        #endregion

        #region BUTTON CLICK

        /// <summary>
        /// THIS FUNCTION IS USE FOR SAVE BILL
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {

            // Validates the order number, the customer name, at least one grid row and the gross
            // amount, in that order. The first failure shows a tooltip or message and stops the
            // checks, so each click reports only one problem.
            try
            {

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
                else if (dgvORDER.Rows.Count == 0)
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
                    GETCURRBAL();
                    // A save that failed keeps the screen as it is and sends nothing.
                    if (!IUBILL()) return;
                    CUSTCHECK();
                    SENDMESSAGE();
                    // Only the exact value Y turns on the WhatsApp PDF. SENDWAPPPRINT reads the
                    // order number, date, mobile number and name from the form, so it is called
                    // before GETRESET.
                    if (waestimate.Equals("Y"))
                    {
                        SENDWAPPPRINT();
                    }
                    GETRESET();

                }
            }
            catch (SqlException sqle)
            {
                MessageBox.Show(sqle.Message.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                // con is closed again here in case a called step left it open after an exception.
                con.Close();
            }
        }

        #endregion
    }
}
