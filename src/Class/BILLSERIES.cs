using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE.Class
{
    /// <summary>
    /// The next bill number that the screens' REFERENCENO show before an estimate is saved.
    /// </summary>
    public static class BILLSERIES
    {
        /// <summary>
        /// Shows the series' next number (Prefix + CurrNo) for the session in txtORDERNO without
        /// advancing it; GETCURRBILLSERIES hands it out when the estimate is saved.
        /// </summary>
        public static void REFERENCENO(SqlConnection con, TextBox txtORDERNO, string description, string session)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("select Prefix + CONVERT(VARCHAR(20), CurrNo) from PCSNP_SERIES where Transaction_Description=@Transaction_Description and Session=@Session", con);
                cmd.Parameters.AddWithValue("@Transaction_Description", description);
                cmd.Parameters.AddWithValue("@Session", session);
                con.Open();
                txtORDERNO.Text = Convert.ToString(cmd.ExecuteScalar());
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
    }
}
