using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE.Class
{
    /// <summary>
    /// The customer's balance that the screens' GETCURRBAL show and save as CurrBal or ModCurrBal.
    /// </summary>
    public static class CUSTOMERBALANCE
    {
        /// <summary>
        /// The debits less the credits of the customer's opening balance and settlement rows for the
        /// session and firm. A reopened estimate may show its customer as "name-address", which
        /// finds the same rows. An empty amount counts as 0.
        /// </summary>
        public static double GETCURRBAL(SqlConnection con, string customer, string session, string firm)
        {
            double dr = 0, cr = 0, amt;
            try
            {
                DataTable dtBAL = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter("select DR,CR from PCSNP_OPNBAL where (CustomerName=@CustomerName or CustomerName+'-'+Address=@CustomerName) and Session=@Session and Firm=@Firm", con);
                da.SelectCommand.Parameters.AddWithValue("@CustomerName", customer);
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                da.Fill(dtBAL);
                da = new SqlDataAdapter("select DR,CR from PCSNP_AR_CUSTSETTLEMENT where (Cust_Name=@Cust_Name or Cust_Name+'-'+Address=@Cust_Name) and Session=@Session and Firm=@Firm", con);
                da.SelectCommand.Parameters.AddWithValue("@Cust_Name", customer);
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                da.Fill(dtBAL);
                foreach (DataRow drow in dtBAL.Rows)
                {
                    if (double.TryParse(drow["DR"].ToString(), out amt)) dr += amt;
                    if (double.TryParse(drow["CR"].ToString(), out amt)) cr += amt;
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
            return dr - cr;
        }
    }
}
