/*
 * Builds a Crystal Reports view of one saved estimate from two SQL Server reads. BILLDATA must be
 * called after construction for the form to show anything. It reads the first report-parameter row
 * for the header and footer strings, fills a table with the estimate's joined rows, loads the
 * report file, binds the table and both strings, and hands the document to the viewer. The
 * document is kept in a field so that closing the form can close and dispose it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace ESTIMATE_SOFTWARE.REPORT
{
    /// <summary>
    /// Shows a saved estimate: its lines in PCSNP_BILL with its header in PCSNP_BILLPRINT, and
    /// the report header and footer of PCSNP_REPORTPARAMETER.
    /// </summary>
    public partial class ESTIMATECUSTOMER : Form
    {
        SqlConnection con;
        SqlDataAdapter da;
        DataSet ds;
        DataTable dt;
        /// <summary>
        /// Set only inside BILLDATA, so it stays null when BILLDATA is never called or fails before
        /// this point. That is why the close handler checks it.
        /// </summary>
        ReportDocument rd;
        string oheader, ofooter;

        public ESTIMATECUSTOMER()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the estimate billNo of type etype (the bill's SettType) in session ssn and shows
        /// it. The rows are read here, before the caller resets its screen.
        /// </summary>
        public void BILLDATA(TextBox billNo, string etype, string ssn, string fm)
        {
            // Neither adapter opens the connection itself; each Fill opens and closes it around
            // its own read, and the finally block closes it in any case.
            con = new SqlConnection(ConfigurationManager.ConnectionStrings["ESTIMATE"].ConnectionString);
            try
            {
                string printcommand = "select Order_Header,Order_Footer from PCSNP_REPORTPARAMETER";
                da = new SqlDataAdapter(printcommand, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_REPORTPARAMETER");
                // Only the first row is read. With no row, both report parameters get empty
                // strings rather than staying null.
                if (ds.Tables["PCSNP_REPORTPARAMETER"].Rows.Count > 0)
                {
                    oheader = ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Header"].ToString();
                    ofooter = ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Footer"].ToString();
                }
                else
                {
                    oheader = "";
                    ofooter = "";
                }

                // The lines in SNo order, each with its bill's header and totals.
                string selectcommand = "select PCSNP_BILL.SNo,PCSNP_BILL.Particular,PCSNP_BILL.DNO,PCSNP_BILL.Box,PCSNP_BILL.PCS,PCSNP_BILL.UOM,PCSNP_BILL.Rate,PCSNP_BILL.LDiscPer,PCSNP_BILL.DiscPer,PCSNP_BILL.TaxCode,PCSNP_BILL.TaxableAmt,PCSNP_BILL.GST,PCSNP_BILL.Total,PCSNP_BILLPRINT.BillNo,PCSNP_BILLPRINT.BillDate,PCSNP_BILLPRINT.CustomerName,PCSNP_BILLPRINT.Mobile_No,PCSNP_BILLPRINT.Address,PCSNP_BILLPRINT.TransportName,PCSNP_BILLPRINT.Tax_Amt,PCSNP_BILLPRINT.GST as BPGST,PCSNP_BILLPRINT.PackingCharge,PCSNP_BILLPRINT.ForwardingCharge,PCSNP_BILLPRINT.Misc,PCSNP_BILLPRINT.Gross_Amt,PCSNP_BILLPRINT.Total_Amt,PCSNP_BILLPRINT.Adv_Amt,PCSNP_BILLPRINT.Bal_Amt,PCSNP_BILLPRINT.SettMode,PCSNP_BILLPRINT.TotalCase,PCSNP_BILLPRINT.Remark from PCSNP_BILLPRINT INNER JOIN PCSNP_BILL on PCSNP_BILLPRINT.BillNo=PCSNP_BILL.BillNo and PCSNP_BILLPRINT.Session=PCSNP_BILL.Session and PCSNP_BILLPRINT.SettType=PCSNP_BILL.SettType where PCSNP_BILLPRINT.BillNo=@BillNo and PCSNP_BILLPRINT.Session=@Session and PCSNP_BILLPRINT.SettType=@SettType order by LEFT(PCSNP_BILL.SNo,PATINDEX('%[0-9]%',PCSNP_BILL.SNo)-1), CONVERT(INT,SUBSTRING(PCSNP_BILL.SNo,PATINDEX('%[0-9]%',PCSNP_BILL.SNo),LEN(PCSNP_BILL.SNo)))";
                // The inner join on BillNo, Session and SettType keeps out lines with the same
                // bill number from another session or type. It also returns no rows when the
                // header has no lines. The order by splits SNo at its first digit and sorts the
                // text prefix, then the rest as a number, so A2 comes before A10, which plain text
                // order would reverse.
                da = new SqlDataAdapter(selectcommand, con);
                // Trimmed so that stray spaces typed around the bill number still match.
                da.SelectCommand.Parameters.AddWithValue("@BillNo", billNo.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Session", ssn);
                da.SelectCommand.Parameters.AddWithValue("@SettType", etype);
                dt = new DataTable();
                da.Fill(dt);
                rd = new ReportDocument();//calling report methods
                rd.Load("C:\\ESTIMATEREPORTS\\ESTIMATECUSTOMER.rpt");//report source
                // Each row repeats the bill's header and totals, and the header GST arrives as
                // BPGST so it stays apart from each line's own GST column.
                rd.SetDataSource(dt);
                rd.SetParameterValue("Header", oheader);
                rd.SetParameterValue("Footer", ofooter);
                crystalReportViewer1.ReportSource = rd;
            }
            catch (SqlException sqle)
            {
                // Errors are only shown. The caller is not told, and the form keeps a viewer with
                // no report source.
                MessageBox.Show(sqle.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }

        private void ESTIMATECUSTOMER_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs only when BILLDATA got as far as creating the document.
            if (rd != null)
            {
                rd.Close();
                rd.Dispose();
            }
        }
    }
}
