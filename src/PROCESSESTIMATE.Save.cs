/*
 * Saves an order estimate entered on the form, then texts the customer a message that depends on
 * the chosen order status. The save button validates the form and writes the master record through
 * IUBILL. It then runs CUSTCHECK, SENDMESSAGE and GETRESET in that order. The two numbering
 * methods call stored procedures over the shared connection con, using the shared session value,
 * and read back a string output parameter. The SMS sender and the connectivity check take their
 * hosts from the appSettings keys smsgateway and checkurl.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Speech.Synthesis;
using System.Net;
using System.Web;

using CrystalDecisions;
using CrystalDecisions.Shared;


using CrystalDecisions.ReportSource;
using CrystalDecisions.CrystalReports.Engine;
using System.Net.NetworkInformation;


namespace ESTIMATE_SOFTWARE
{
    public partial class PROCESSESTIMATE : System.Windows.Forms.Form
    {
        #region METHODS
        /// <summary>
        /// Has four independent status blocks that differ only in message text and route. The
        /// status text can equal only one of Pending, Cancel, Ready or Complete, so at most one SMS
        /// goes out per call; any other status sends nothing.
        /// </summary>
        private void SENDMESSAGE()  // Send SMS
        {
            try
            {
                // Because && short-circuits, the network check runs only after the status matches
                // and the trimmed mobile number is non-empty. An offline machine therefore skips
                // the send without showing an error.
                if (cmbESTATUS.Text == "Pending" && !string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) && CheckInternetConnection())
                {
                    // MESSAGE FOR PENDING ORDER
                    string message = "Dear  " + txtCUSTNAME.Text.Trim() + "\r\nTHANK YOY FOR GIVING ORDER" + "\r\nYOUR ORDER DETAIL:\r\nORDER NO. " + txtORDERNO.Text.Trim() + "\r\nDELIVERY DATE " + estimateDATE.Text + " DELIVRY TIME " + DateTime.Now.ToString("hh:mm:ss tt") + "\r\nREGARDS, SUNRISE CAKES";

                    // Uri.EscapeDataString turns the CR LF pairs and spaces in the text into
                    // %0D%0A and %20, so the message stays one query value. The mobile number is
                    // escaped the same way.
                    WebRequest myReq = WebRequest.Create("http://" + System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "/index.php/smsapi/httpapi/?uname=YOUR_SMS_USER&password=YOUR_SMS_PASSWORD&sender=SENDER_ID&receiver=" + Uri.EscapeDataString(txtMOBILENO.Text.Trim()) + "&route=TA&msgtype=1&sms=" + Uri.EscapeDataString(message));

                    // The request is synchronous, so the form waits until the gateway answers. A
                    // non-success HTTP status makes GetResponse throw a WebException, which the
                    // catch at the bottom reports.
                    HttpWebResponse response = (HttpWebResponse)myReq.GetResponse();

                    System.IO.Stream streamResponse = response.GetResponseStream();

                    StreamReader streamRead = new StreamReader(streamResponse);
                    // The reply body is read to its end before the response objects are closed.
                    string responseString = streamRead.ReadToEnd();

                    response.Close();
                    streamResponse.Close();
                    streamRead.Close();

                }
                // MESSAGE FOR CANCEL ORDER
                if (cmbESTATUS.Text == "Cancel" && !string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) && CheckInternetConnection())
                {
                    // The cancellation text carries only the customer name, not the order number
                    // or date.
                    string message = "Dear  " + txtCUSTNAME.Text.Trim() + "\r\nYOUR ORDER IS CANCEL" + "\r\nREGARDS, SUNRISE CAKES";

                    WebRequest myReq = WebRequest.Create("http://" + System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "/index.php/smsapi/httpapi/?uname=YOUR_SMS_USER&password=YOUR_SMS_PASSWORD&sender=SENDER_ID&receiver=" + Uri.EscapeDataString(txtMOBILENO.Text.Trim()) + "&route=TA&msgtype=1&sms=" + Uri.EscapeDataString(message));

                    HttpWebResponse response = (HttpWebResponse)myReq.GetResponse();

                    System.IO.Stream streamResponse = response.GetResponseStream();

                    StreamReader streamRead = new StreamReader(streamResponse);
                    string responseString = streamRead.ReadToEnd();

                    response.Close();
                    streamResponse.Close();
                    streamRead.Close();
                }
                // MESSAGE FOR READY ORDER
                if (cmbESTATUS.Text == "Ready" && !string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) && CheckInternetConnection())
                {

                    // The ready notice asks the customer to collect and includes no order details.
                    string message = "Dear  " + txtCUSTNAME.Text.Trim() + "\r\nYOUR ORDER IS READY PLEASE COLLECT" + "\r\nREGARS, SUNRISE CAKES";

                    WebRequest myReq = WebRequest.Create("http://" + System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "/index.php/smsapi/httpapi/?uname=YOUR_SMS_USER&password=YOUR_SMS_PASSWORD&sender=SENDER_ID&receiver=" + Uri.EscapeDataString(txtMOBILENO.Text.Trim()) + "&route=TA&msgtype=1&sms=" + Uri.EscapeDataString(message));

                    HttpWebResponse response = (HttpWebResponse)myReq.GetResponse();

                    System.IO.Stream streamResponse = response.GetResponseStream();

                    StreamReader streamRead = new StreamReader(streamResponse);
                    string responseString = streamRead.ReadToEnd();

                    response.Close();
                    streamResponse.Close();
                    streamRead.Close();
                }

                // MESSAGE FOR COMPLETE ORDER
                if (cmbESTATUS.Text == "Complete" && !string.IsNullOrEmpty(txtMOBILENO.Text.Trim()) && CheckInternetConnection())
                {
                    string message = "Dear  " + txtCUSTNAME.Text.Trim() + "\r\nTHANK YOU FOR RECEIVING ORDER" + "\r\nPLEASE VISIT AGAIN\r\nREGARS, SUNRISE CAKES";

                    // This is the only block that sends route=PA; the other three send route=TA.
                    WebRequest myReq = WebRequest.Create("http://" + System.Configuration.ConfigurationManager.AppSettings["smsgateway"] + "/index.php/smsapi/httpapi/?uname=YOUR_SMS_USER&password=YOUR_SMS_PASSWORD&sender=SENDER_ID&receiver=" + Uri.EscapeDataString(txtMOBILENO.Text.Trim()) + "&route=PA&msgtype=1&sms=" + Uri.EscapeDataString(message));

                    HttpWebResponse response = (HttpWebResponse)myReq.GetResponse();

                    System.IO.Stream streamResponse = response.GetResponseStream();

                    StreamReader streamRead = new StreamReader(streamResponse);
                    string responseString = streamRead.ReadToEnd();

                    response.Close();
                    streamResponse.Close();
                    streamRead.Close();
                }

            }
            catch (Exception ex)
            {
                // Every failure, from a DNS error to an HTTP error, ends here as a message box and
                // is not rethrown. btnSAVE therefore still reaches GETRESET after a failed send.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Counts the internet as reachable when the URL under checkurl can be opened for reading.
        /// The stream is disposed at once, without reading the body.
        /// </summary>
        public static bool CheckInternetConnection()
        {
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
                // Every exception, including a missing checkurl setting or a timeout, becomes
                // false, and SENDMESSAGE then skips the send without a message.
                return false;
            }
        }
        /// <summary>
        /// Asks the GETCURRBILLSERIES procedure for the current number of the session's series and
        /// shows it in txtORDERNO. Net and discount estimates are numbered in separate series.
        /// </summary>
        private void GETCURRBILLSERIES() // get current BILL no according to Year
        {
            try
            {
                #region NET

                // Only the exact trimmed text NET selects the net series. Every other value,
                // including an empty bill type, falls through to the discount series.
                if (cmbBILLTYPE.Text.Trim().Equals("NET"))
                {
                    cmdBID = new SqlCommand("GETCURRBILLSERIES", con);
                    cmdBID.CommandType = CommandType.StoredProcedure;
                    cmdBID.Parameters.AddWithValue("@Transaction_Description", "ESTIMATE NET");
                    cmdBID.Parameters.AddWithValue("@Session", session);
                    // The output parameter needs an explicit size of 30 characters; a longer
                    // number would be cut off when read back.
                    cmdBID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                    cmdBID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                    // The shared connection is opened just for this call and closed straight
                    // after, so other methods find it closed.
                    con.Open();
                    cmdBID.ExecuteNonQuery();
                    con.Close();
                    // If the procedure leaves @CurrNo NULL, the value is DBNull and ToString gives
                    // an empty string. btnSAVE then stops at its first check with the empty bill
                    // number tooltip.
                    txtORDERNO.Text = cmdBID.Parameters["@CurrNo"].Value.ToString();
                }
                #endregion
                #region DISCOUNT
                else
                {
                    cmdBID = new SqlCommand("GETCURRBILLSERIES", con);
                    cmdBID.CommandType = CommandType.StoredProcedure;
                    cmdBID.Parameters.AddWithValue("@Transaction_Description", "ESTIMATE DISCOUNT");
                    cmdBID.Parameters.AddWithValue("@Session", session);
                    cmdBID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                    cmdBID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                    con.Open();
                    cmdBID.ExecuteNonQuery();
                    con.Close();
                    txtORDERNO.Text = cmdBID.Parameters["@CurrNo"].Value.ToString();

                }
                #endregion
            }

            catch (SqlException ex)
            {
                // On any error the box is shown and txtORDERNO keeps whatever text it held before.
                MessageBox.Show(ex.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                //close connection
                con.Close();
            }
        }  // get current BILL no according to Year
        /// <summary>
        /// Follows the bill method's pattern, using the Receipt series of the current session.
        /// </summary>
        private void GETCURRRECEIPTSERIES() // get current RECEIPT no according to Year
        {
            try
            {
                cmdRID = new SqlCommand("GETCURRRECEIPTSERIES", con);
                cmdRID.CommandType = CommandType.StoredProcedure;
                cmdRID.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                cmdRID.Parameters.AddWithValue("@Session", session);
                cmdRID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmdRID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                con.Open();
                cmdRID.ExecuteNonQuery();
                // The returned number stays in the @CurrNo parameter of the cmdRID field rather
                // than being written to a text box.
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
                //close connection
                con.Close();
            }
        }  // get current RECEIPT no according to Year
        #endregion
        #region BUTTONS
        /// <summary>
        /// Validates the form in a fixed order, then saves and notifies.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first failing check is reported; the user is pointed at that field with
                // a tooltip and focus.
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
                    // The item grid gets a message box instead of a tooltip, since no single text
                    // box is at fault.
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
                    // The master record is written first. IUBILL reports its own errors and does not
                    // throw; a save that failed keeps the screen as it is and sends nothing.
                    if (!IUBILL()) return; // INSERT MASTER
                    // CUSTCHECK runs only after the master record has been written.
                    CUSTCHECK(); // CHECK CUSTOMER
                    // SENDMESSAGE reads the name, order number, mobile number and status fields
                    // directly, so it runs before the reset while they still hold the saved
                    // order's values.
                    SENDMESSAGE(); // SEND SMS

                    GETRESET(); // RESET TO DEFAULT
                }
            }
            catch (SqlException ex)
            {
                // Errors thrown outside IUBILL land here as a plain message; GETRESET is skipped,
                // so the screen keeps its entries.
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message.ToString());
            }
            finally
            {
                // Closing the shared connection here leaves it closed even if a called method
                // threw while it was open.
                con.Close();
            }

        }  // INSERT UPDATE DATA FROM FORM
        #endregion
    }
}
