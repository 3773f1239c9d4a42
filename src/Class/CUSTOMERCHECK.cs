/*
 * Records the estimate's customer in two tables. A name not yet in PCSNP_CUSTOMER is inserted
 * there, and it also gets an opening-balance row in PCSNP_OPNBAL for the session and firm. A name
 * already on file gets its mobile number updated, and its address too when the stored name and
 * address pair does not match. Each step opens and closes the shared connection itself, and the
 * finally block closes it once more on every path.
 */
using System;
using System.Data.SqlClient;

namespace ESTIMATE_SOFTWARE.Class
{
    /// <summary>
    /// The customer save that the screens' CUSTCHECK make after an estimate is saved.
    /// </summary>
    public static class CUSTOMERCHECK
    {
        public static void CUSTCHECK(SqlConnection con, string customer, string mobile, string address, string date, string session, string firm)
        {
            SqlCommand cmd;
            try
            {
                con.Open();
                string sqlselect = "select Address from PCSNP_CUSTOMER where CustomerName=@CustomerName";
                cmd = new SqlCommand(sqlselect, con);
                cmd.Parameters.AddWithValue("@CustomerName", customer);
                SqlDataReader readerCUST = cmd.ExecuteReader();
                // The check looks only at whether any row matched the name; the address it selects
                // is never read. Closing the connection next also ends this reader, which has to
                // happen before another command runs on the same connection.
                bool customerExists = (readerCUST != null && readerCUST.HasRows);
                con.Close();
                if (customerExists == false)
                {
                    string sqlinsert = "insert into PCSNP_CUSTOMER(CustomerName,MobileNo,Address)values(@CustomerName,@MobileNo,@Address)";
                    cmd = new SqlCommand(sqlinsert, con);
                    cmd.Parameters.AddWithValue("@CustomerName", customer);
                    cmd.Parameters.AddWithValue("@MobileNo", mobile);
                    cmd.Parameters.AddWithValue("@Address", address);
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();

                    // The new customer starts with DR and CR of 0.00, so GETCURRBAL returns 0 for
                    // them until settlement rows are added. PmtDate is parsed from the same date
                    // text the screen shows, for example "13 December 2026".
                    string sqlinsert1 = "insert into PCSNP_OPNBAL(CustomerName,MobileNo,Address,DR,CR,PmtDate,Session,Firm)values(@CustomerName,@MobileNo,@Address,@DR,@CR,@PmtDate,@Session,@Firm)";
                    cmd = new SqlCommand(sqlinsert1, con);
                    cmd.Parameters.AddWithValue("@CustomerName", customer);
                    cmd.Parameters.AddWithValue("@MobileNo", mobile);
                    cmd.Parameters.AddWithValue("@Address", address);
                    cmd.Parameters.AddWithValue("@DR", "0.00");
                    cmd.Parameters.AddWithValue("@CR", "0.00");
                    cmd.Parameters.AddWithValue("@PmtDate", Convert.ToDateTime(date));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();
                }
                else
                {
                    con.Open();
                    // Matching on both name and address decides which update runs below. A match
                    // means only the mobile number changes. No match means the new address
                    // replaces the stored one.
                    string sqlselect1 = "select * from PCSNP_CUSTOMER where CustomerName=@CustomerName and Address=@Address";
                    cmd = new SqlCommand(sqlselect1, con);
                    cmd.Parameters.AddWithValue("@CustomerName", customer);
                    cmd.Parameters.AddWithValue("@Address", address);
                    SqlDataReader readerADD = cmd.ExecuteReader();
                    bool addressExists = (readerADD != null && readerADD.HasRows);
                    con.Close();
                    if (addressExists == true)
                    {
                        string sqlupdate = "update PCSNP_CUSTOMER set MobileNo=@MobileNo where CustomerName=@CustomerName and Address=@Address";
                        cmd = new SqlCommand(sqlupdate, con);
                        cmd.Parameters.AddWithValue("@CustomerName", customer);
                        cmd.Parameters.AddWithValue("@MobileNo", mobile);
                        cmd.Parameters.AddWithValue("@Address", address);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                    else
                    {
                        // The update is keyed by name alone, so every PCSNP_CUSTOMER row with this
                        // name takes the new mobile number and address.
                        string sqlupdate1 = "update PCSNP_CUSTOMER set MobileNo=@MobileNo,Address=@Address where CustomerName=@CustomerName";
                        cmd = new SqlCommand(sqlupdate1, con);
                        cmd.Parameters.AddWithValue("@CustomerName", customer);
                        cmd.Parameters.AddWithValue("@MobileNo", mobile);
                        cmd.Parameters.AddWithValue("@Address", address);
                        con.Open();
                        cmd.ExecuteNonQuery();
                        con.Close();
                    }
                }
            }
            catch (SqlException ex)
            {
                ex.ToString();
            }
            catch (Exception d)
            {
                d.ToString();
            }
            finally
            {
                con.Close();
            }
        }
    }
}
