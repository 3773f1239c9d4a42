/*
 * Builds a Crystal Reports view of one estimate that was printed without being saved, following
 * the same steps as the saved-estimate form but against the print tables and another report file.
 * BILLDATA must be called after construction. It takes the header and footer strings from the
 * first report-parameter row, fills a table with the joined print rows for the given bill, session
 * and type, and binds both to the loaded report before giving it to the viewer. The report
 * document lives in a field until the form closes, when it is closed and disposed.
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
    /// Shows an estimate printed without saving: its lines in PCSNP_PRINTBILL with its header in
    /// PCSNP_PRINTBILLPRINT, and the report header and footer of PCSNP_REPORTPARAMETER.
    /// </summary>
    public partial class ESTIMATEPRINT : Form
    {
        SqlConnection con;
        SqlDataAdapter da;
        DataSet ds;
        DataTable dt;
        /// <summary>
        /// Assigned only in BILLDATA. It remains null if that method is never called or throws
        /// before creating it, so the close handler guards against null.
        /// </summary>
        ReportDocument rd;
        string oheader, ofooter;

        public ESTIMATEPRINT()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the print rows of billNo of type etype (the bill's SettType) in session ssn and
        /// shows them. The rows are read here, as the caller deletes them right after Show.
        /// </summary>
        public void BILLDATA(TextBox billNo, string etype, string ssn, string fm)
        {
            // The connection is never opened explicitly: each Fill opens and closes it for its own
            // read, and finally closes it whatever happens.
            con = new SqlConnection(ConfigurationManager.ConnectionStrings["ESTIMATE"].ConnectionString);
            try
            {
                string printcommand = "select Order_Header,Order_Footer from PCSNP_REPORTPARAMETER";
                da = new SqlDataAdapter(printcommand, con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_REPORTPARAMETER");
                // Only the first parameter row counts. An empty table leaves both strings empty
                // rather than null when they reach the report.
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
                string selectcommand = "select PCSNP_PRINTBILL.SNo,PCSNP_PRINTBILL.Particular,PCSNP_PRINTBILL.DNO,PCSNP_PRINTBILL.Box,PCSNP_PRINTBILL.PCS,PCSNP_PRINTBILL.UOM,PCSNP_PRINTBILL.Rate,PCSNP_PRINTBILL.LDiscPer,PCSNP_PRINTBILL.DiscPer,PCSNP_PRINTBILL.TaxCode,PCSNP_PRINTBILL.TaxableAmt,PCSNP_PRINTBILL.GST,PCSNP_PRINTBILL.Total,PCSNP_PRINTBILLPRINT.BillNo,PCSNP_PRINTBILLPRINT.BillDate,PCSNP_PRINTBILLPRINT.CustomerName,PCSNP_PRINTBILLPRINT.Mobile_No,PCSNP_PRINTBILLPRINT.Address,PCSNP_PRINTBILLPRINT.TransportName,PCSNP_PRINTBILLPRINT.Tax_Amt,PCSNP_PRINTBILLPRINT.GST as BPGST,PCSNP_PRINTBILLPRINT.PackingCharge,PCSNP_PRINTBILLPRINT.ForwardingCharge,PCSNP_PRINTBILLPRINT.Misc,PCSNP_PRINTBILLPRINT.Gross_Amt,PCSNP_PRINTBILLPRINT.Total_Amt,PCSNP_PRINTBILLPRINT.Adv_Amt,PCSNP_PRINTBILLPRINT.Bal_Amt,PCSNP_PRINTBILLPRINT.SettMode,PCSNP_PRINTBILLPRINT.TotalCase,PCSNP_PRINTBILLPRINT.Remark from PCSNP_PRINTBILLPRINT INNER JOIN PCSNP_PRINTBILL on PCSNP_PRINTBILLPRINT.BillNo=PCSNP_PRINTBILL.BillNo and PCSNP_PRINTBILLPRINT.Session=PCSNP_PRINTBILL.Session and PCSNP_PRINTBILLPRINT.SettType=PCSNP_PRINTBILL.SettType where PCSNP_PRINTBILLPRINT.BillNo=@BillNo and PCSNP_PRINTBILLPRINT.Session=@Session and PCSNP_PRINTBILLPRINT.SettType=@SettType order by LEFT(PCSNP_PRINTBILL.SNo,PATINDEX('%[0-9]%',PCSNP_PRINTBILL.SNo)-1), CONVERT(INT,SUBSTRING(PCSNP_PRINTBILL.SNo,PATINDEX('%[0-9]%',PCSNP_PRINTBILL.SNo),LEN(PCSNP_PRINTBILL.SNo)))";
                // Joining on all three of BillNo, Session and SettType stops print lines with the
                // same number from another session or type from mixing in. A header without lines
                // yields an empty table. Sorting splits SNo at its first digit, ordering by the
                // text before it and then by the remainder as an integer, so B3 precedes B12
                // instead of following it as text order would.
                da = new SqlDataAdapter(selectcommand, con);
                // Trimmed so that spaces around the typed bill number do not prevent a match.
                da.SelectCommand.Parameters.AddWithValue("@BillNo", billNo.Text.Trim());
                da.SelectCommand.Parameters.AddWithValue("@Session", ssn);
                da.SelectCommand.Parameters.AddWithValue("@SettType", etype);
                dt = new DataTable();
                da.Fill(dt);
                rd = new ReportDocument();//calling report methods
                rd.Load("C:\\ESTIMATEREPORTS\\ESTIMATEPRINT.rpt");//report source
                // Every row carries the bill's header and totals alongside one line. The header
                // GST is aliased BPGST so it does not collide with the line GST column.
                rd.SetDataSource(dt);
                rd.SetParameterValue("Header", oheader);
                rd.SetParameterValue("Footer", ofooter);
                crystalReportViewer1.ReportSource = rd;
            }
            catch (SqlException sqle)
            {
                // The failure is only reported in a message box. BILLDATA returns normally, and
                // the viewer is left without a report.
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

        private void ESTIMATEPRINT_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Skipped when BILLDATA never created a document.
            if (rd != null)
            {
                rd.Close();
                rd.Dispose();
            }
        }
    }
}
