/*
 * Runs the data side of the estimate entry form. On load it reads the connection string and
 * settings, fills the settlement and tax combo boxes and starts a new estimate. Lines entered
 * through btnADD_Click go into dgvORDER: they overwrite a picked row, merge into an equal row or
 * are appended, and OVADISC then reprices the whole grid, while GETTOTAL and GetTAX supply label
 * totals and per-code tax settings. Every method shares one SqlConnection held in a field, and
 * most close it in a finally block, so each starts with it closed. For printing without saving,
 * IUEBILL must write the estimate to the print tables before GETEPRINT hands its number to the
 * print form, and EDELETE removes those rows afterwards; btnSPRINT_Click instead saves, prints and
 * resets.
 */
using System;
using ESTIMATE_SOFTWARE.Class;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATEWOP : Form
    {
        /// <summary>
        /// The one connection used by every method here. SqlDataAdapter.Fill opens and closes a
        /// closed connection by itself, so only the code that runs commands directly calls Open,
        /// and the finally blocks close it again.
        /// </summary>
        SqlConnection con;
        SqlCommand cmd, cmdBID, cmdRID;
        SqlDataAdapter da;
        DataSet ds, dsORGINFO;
        DataTable dt;
        SqlDataReader reader;
        ReportDocument rd;

        /// <summary>
        /// session and firm scope the queries and inserts. date is fixed when the form loads, in dd
        /// MMMM yyyy form, and is what CUSTCHECK passes on, while the print rows take estimateDATE
        /// instead.
        /// </summary>
        string session, firm, date, esttype;
        string waestimate, defmsgtype, path, smsg, imagepath, filetype;
        string oheader, ofooter, phoneno, mobileno;
        int ocopies;
        /// <summary>
        /// Settlement values built by IUEBILL as text: settmode keeps the chosen description, and
        /// each payment field holds an amount formatted as 0.00.
        /// </summary>
        string getsettmode, settmode, cashpayment, cheque, ccredit, tranamt, paytm, custcredit, custgrcredit, settamount, bchand1, prefno;
        /// <summary>
        /// index is a grid row picked for overwriting, -1 when none; rowindex is the row
        /// btnADD_Click found equal to the entered line, -1 when none; row is the row btnADD_Click
        /// finally writes.
        /// </summary>
        int count = 0, index = -1, rowindex = -1, row;
        /// <summary>
        /// gst and taxableamt hold the sums GETTOTAL shows; ovadisc comes from the ovadisc setting
        /// on load.
        /// </summary>
        double gst, taxableamt, tvalue, ovadisc;
        /// <summary>
        /// getbox and getqty are the boxes and pieces already on a matched row; totbox and totqty
        /// are what btnADD_Click writes to columns 3 and 4.
        /// </summary>
        double getbox, getqty, totbox, totqty;
        /// <summary>
        /// Kept as the exact text written to the grid, so the match in btnADD_Click compares them
        /// with the cells' formatted text.
        /// </summary>
        string price, discper, discamt;
        double calTaxAmt, calVAT, calVAT1, calVAT2, value, values, round, round1, round2, round3;
        /// <summary>
        /// The settings of one tax code as loaded by GetTAX, including the rates in vat, vat1, vat2
        /// and roundtax below; they are empty or zero when the code is unknown.
        /// </summary>
        string cumtype, taxon, taxon1, stax, stax1, taxtype, taxod;
        double vat, vat1, vat2, roundtax;

        public ESTIMATEWOP()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the connection and the settings, fills the combo boxes from their tables and
        /// starts a new estimate.
        /// </summary>
        private void ESTIMATEWOP_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing ESTIMATE connection string throws here before con is set. This is why
                // the finally block checks con for null.
                con = new SqlConnection(ConfigurationManager.ConnectionStrings["ESTIMATE"].ConnectionString);
                session = ConfigurationManager.AppSettings["Session"];
                firm = ConfigurationManager.AppSettings["Firm"];
                ovadisc = Convert.ToDouble(ConfigurationManager.AppSettings["ovadisc"]);
                waestimate = ConfigurationManager.AppSettings["waestimate"];
                defmsgtype = ConfigurationManager.AppSettings["defmsgtype"];
                path = ConfigurationManager.AppSettings["path"];
                smsg = ConfigurationManager.AppSettings["smsg"];
                imagepath = ConfigurationManager.AppSettings["imagepath"];
                filetype = ConfigurationManager.AppSettings["filetype"];
                date = DateTime.Now.ToString("dd MMMM yyyy");
                // WOP marks this screen's estimates. GETEPRINT passes it to the print form, and
                // the print inserts and GETORDERNO use the same text for SettType.
                esttype = "WOP";

                // The settlement descriptions fill cmbSMODE in the order the table returns them.
                // IUEBILL later looks the chosen description up again to get its settlement mode.
                da = new SqlDataAdapter("select Description from PCSNP_SETTLEMENT", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_SETTLEMENT");
                foreach (DataRow dr in ds.Tables["PCSNP_SETTLEMENT"].Rows)
                {
                    cmbSMODE.Items.Add(dr["Description"].ToString());
                }
                // Each tax code becomes a cmbGST item; GetTAX reads the settings of whichever code
                // is chosen.
                da = new SqlDataAdapter("select TaxCode from PCSNP_TAX", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_TAX");
                foreach (DataRow dr in ds.Tables["PCSNP_TAX"].Rows)
                {
                    cmbGST.Items.Add(dr["TaxCode"].ToString());
                }
                // A bill type is chosen before the new-estimate reset below, since the next number
                // depends on it: NET uses the net series, and any other type uses the discount
                // series.
                cmbBILLTYPE.SelectedIndex = 0;
                // Checking the option runs the new-estimate reset, which shows the next number.
                rbtnCRORDER.Checked = true;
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
                if (con != null) con.Close();
            }
        }

        /// <summary>
        /// Adds the entered line to dgvORDER, or updates a line. When index is set by an earlier
        /// row selection, that row is overwritten. Otherwise a row matching on particular, design
        /// number, tax code, rate and line discount has its boxes and pieces summed into it.
        /// Failing both, a new row is appended. OVADISC then prices every line and rebuilds the
        /// totals.
        /// </summary>
        private void btnADD_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in screen order and stop at the first empty field, which gets the
                // focus. Design number, boxes and line discount may be left empty.
                if (String.IsNullOrEmpty(txtPARTICULAR.Text.Trim()))
                {
                    MessageBox.Show("PARTICULAR SHOULD NOT EMPTY");
                    txtPARTICULAR.Focus();
                }
                else if (String.IsNullOrEmpty(txtPCSDOZEN.Text.Trim()))
                {
                    MessageBox.Show("PCS/DOZEN SHOULD NOT EMPTY");
                    txtPCSDOZEN.Focus();
                }
                else if (String.IsNullOrEmpty(txtPRICE.Text.Trim()))
                {
                    MessageBox.Show("AMOUNT SHOULD NOT EMPTY");
                    txtPRICE.Focus();
                }
                else if (String.IsNullOrEmpty(cmbGST.Text.Trim()))
                {
                    MessageBox.Show("TAX SHOULD NOT EMPTY");
                    cmbGST.Focus();
                }
                else
                {
                    // An empty line discount is 0 %. The net price is the price less the line
                    // discount: 100 less 10 % gives 90.00, a line discount of 10.00 a piece.
                    price = txtPRICE.Text.Trim();
                    discper = string.IsNullOrEmpty(txtDISCPER.Text.Trim()) ? "0" : txtDISCPER.Text.Trim();
                    // Text that is not a number in price, discount or pieces throws here or just
                    // below. The catch shows the message and nothing is added to the grid.
                    discamt = (Convert.ToDouble(price) * Convert.ToDouble(discper) / 100).ToString("0.00");
                    txtNETPRICE.Text = (Convert.ToDouble(price) - Convert.ToDouble(discamt)).ToString("0.00");
                    totbox = string.IsNullOrEmpty(txtBOX.Text.Trim()) ? 0 : Convert.ToDouble(txtBOX.Text.Trim());
                    totqty = Convert.ToDouble(txtPCSDOZEN.Text.Trim());

                    // Reset so that a match from an earlier add cannot carry over into this one.
                    rowindex = -1;
                    foreach (DataGridViewRow dgvrow in dgvORDER.Rows)
                    {
                        // Equal means the same particular, design number, tax code, price text and
                        // discount text, so a price of 100 and one of 100.00 count as different
                        // lines. The loop does not stop at a match, so when several rows are equal
                        // the last one is used.
                        if (dgvrow.Cells[1].FormattedValue.ToString().Equals(txtPARTICULAR.Text.Trim()) && dgvrow.Cells[2].FormattedValue.ToString().Equals(txtDNO.Text.Trim()) &&
                            dgvrow.Cells[10].FormattedValue.ToString().Equals(cmbGST.Text.Trim()) && dgvrow.Cells[15].FormattedValue.ToString().Equals(price) &&
                            dgvrow.Cells[6].FormattedValue.ToString().Equals(discper))
                        {
                            rowindex = dgvrow.Index;
                            getbox = Convert.ToDouble(dgvORDER.Rows[rowindex].Cells[3].FormattedValue.ToString());
                            getqty = Convert.ToDouble(dgvORDER.Rows[rowindex].Cells[4].FormattedValue.ToString());
                        }
                    }
                    // A picked row takes precedence over a matching row, so the search result is
                    // ignored while index is set.
                    if (index != -1)
                    {
                        // The picked row is overwritten, so its boxes and pieces are replaced.
                        row = index;
                    }
                    else if (rowindex != -1)
                    {
                        row = rowindex;
                        // Worked example: a row holding 2 boxes and 24 pieces, added again with 1
                        // box and 12 pieces, ends with 3 boxes and 36 pieces.
                        totbox = getbox + totbox;
                        totqty = getqty + totqty;
                    }
                    else if (dgvORDER.DataSource != null)
                    {
                        // A reopened estimate is bound to its DataTable, so the new line goes
                        // into the table; Rows.Add throws on a bound grid.
                        DataTable dsum = dgvORDER.DataSource as DataTable;
                        // Only SNo is set on the new DataRow. The other columns are written
                        // through the grid cells below, on the last grid row, which is taken as
                        // the one just added.
                        DataRow drow = dsum.NewRow();
                        drow["SNo"] = txtSNO.Text.Trim();
                        dsum.Rows.Add(drow);
                        row = dgvORDER.Rows.Count - 1;
                    }
                    else
                    {
                        // Unbound grid: the row is appended and gets the serial number from txtSNO
                        // in column 0.
                        dgvORDER.Rows.Add();
                        row = dgvORDER.Rows.Count - 1;
                        dgvORDER[0, row].Value = txtSNO.Text.Trim();
                    }
                    // Only the entered columns are written here. Columns 5, 8, 9 and 11 to 14 are
                    // left for OVADISC to compute, and column 7 takes the discount of one piece.
                    dgvORDER[1, row].Value = txtPARTICULAR.Text.Trim();
                    dgvORDER[2, row].Value = txtDNO.Text.Trim();
                    dgvORDER[3, row].Value = totbox;
                    dgvORDER[4, row].Value = totqty;
                    dgvORDER[6, row].Value = discper;
                    dgvORDER[7, row].Value = discamt;
                    dgvORDER[10, row].Value = cmbGST.Text.Trim();
                    dgvORDER[15, row].Value = price;
                    // OVADISC prices every line from its base rate (15) and line discount (6)
                    // with the overall discount, and rebuilds the labels and the total boxes.
                    OVADISC();
                    // The next serial number is one more than the highest one in the grid, not the
                    // row count: serials 1, 2 and 5 give 6. A cell with no value converts to 0. An
                    // overwritten row keeps its own serial.
                    int sno = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                    sno++;
                    txtSNO.Text = sno.ToString();
                    dgvORDER.ClearSelection();
                    txtPARTICULAR.Text = "";
                    txtDNO.Text = "";
                    txtBOX.Text = "";
                    txtPCSDOZEN.Text = "";
                    txtPRICE.Text = "";
                    txtDISCPER.Text = "";
                    // Resetting index ends the overwrite, so the next add merges or appends again.
                    index = -1;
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

        /// <summary>
        /// Recomputes the grid totals for the two labels only, from the taxable (11) and GST (12)
        /// columns.
        /// </summary>
        private void GETTOTAL()
        {
            try
            {
                // Both sums restart at zero, so each call reflects the whole grid. With rows of
                // taxable 90.00 and 180.00 and GST 4.50 and 9.00, the labels show 270.00 and
                // 13.50.
                gst = 0;
                taxableamt = 0;
                for (int i = 0; i < dgvORDER.Rows.Count; i++)
                {
                    // Cells are read as formatted text. A blank or non-numeric cell throws, the
                    // message is shown and both labels keep their old text.
                    gst += Convert.ToDouble(dgvORDER[12, i].FormattedValue.ToString());
                    taxableamt += Convert.ToDouble(dgvORDER[11, i].FormattedValue.ToString());
                }
                label18.Text = taxableamt.ToString("0.00");
                label19.Text = gst.ToString("0.00");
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
        /// Loads the tax settings of the code in cmbGST. An unknown code clears them, so no tax
        /// rule matches.
        /// </summary>
        private void GetTAX()
        {
            try
            {
                da = new SqlDataAdapter("select CumType,TaxOn,TaxOn1,STax,STax1,TaxType,TaxOD,VAT,VAT1,VAT2,RoundTax from PCSNP_TAX where TaxCode=@TaxCode", con);
                // The code is matched as trimmed text; when several rows share a code, only the
                // first one is read.
                da.SelectCommand.Parameters.AddWithValue("@TaxCode", cmbGST.Text.Trim());
                DataTable dtTAX = new DataTable();
                da.Fill(dtTAX);
                if (dtTAX.Rows.Count > 0)
                {
                    cumtype = dtTAX.Rows[0]["CumType"].ToString();
                    taxon = dtTAX.Rows[0]["TaxOn"].ToString();
                    taxon1 = dtTAX.Rows[0]["TaxOn1"].ToString();
                    stax = dtTAX.Rows[0]["STax"].ToString();
                    stax1 = dtTAX.Rows[0]["STax1"].ToString();
                    taxtype = dtTAX.Rows[0]["TaxType"].ToString();
                    taxod = dtTAX.Rows[0]["TaxOD"].ToString();
                    // The rates are converted as numbers. A NULL in any of them throws, and the
                    // fields set earlier in this call keep their new values.
                    vat = Convert.ToDouble(dtTAX.Rows[0]["VAT"]);
                    vat1 = Convert.ToDouble(dtTAX.Rows[0]["VAT1"]);
                    vat2 = Convert.ToDouble(dtTAX.Rows[0]["VAT2"]);
                    roundtax = Convert.ToDouble(dtTAX.Rows[0]["RoundTax"]);
                }
                else
                {
                    cumtype = ""; taxon = ""; taxon1 = ""; stax = ""; stax1 = ""; taxtype = ""; taxod = "";
                    vat = 0; vat1 = 0; vat2 = 0; roundtax = 0;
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
        /// Shows the next estimate number of the chosen bill type without taking it: the series
        /// advances only when the bill is saved (GETCURRBILLSERIES).
        /// </summary>
        private void REFERENCENO()
        {
            // Only the exact text NET picks the net series; any other type, an empty one included,
            // uses the discount series. txtORDERNO is passed as the box the number goes to.
            BILLSERIES.REFERENCENO(con, txtORDERNO, cmbBILLTYPE.Text.Trim().Equals("NET") ? "ESTIMATE NET" : "ESTIMATE DISCOUNT", session);
        }

        /// <summary>
        /// Offers this session's saved estimate numbers as suggestions in the order number box.
        /// </summary>
        private void GETORDERNO()
        {
            try
            {
                // Only bills saved with SettType WOP in this session and firm are offered, as read
                // from PCSNP_BILLPRINT. The print tables are not searched.
                da = new SqlDataAdapter("select BillNo from PCSNP_BILLPRINT where SettType='WOP' and Session=@Session and Firm=@Firm", con);
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                da.SelectCommand.Parameters.AddWithValue("@Firm", firm);
                DataTable dtORDER = new DataTable();
                da.Fill(dtORDER);
                AutoCompleteStringCollection orders = new AutoCompleteStringCollection();
                foreach (DataRow dr in dtORDER.Rows)
                {
                    orders.Add(dr["BillNo"].ToString());
                }
                // The whole suggestion list is replaced on each call, so it holds the numbers
                // saved up to that call.
                txtORDERNO.AutoCompleteCustomSource = orders;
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
        /// Offers the saved customers' names as suggestions in the customer name box.
        /// </summary>
        private void CUSTOMERBIND()
        {
            try
            {
                // Every customer in the table is offered, with no session or firm filter.
                da = new SqlDataAdapter("select CustomerName from PCSNP_CUSTOMER", con);
                DataTable dtCUST = new DataTable();
                da.Fill(dtCUST);
                AutoCompleteStringCollection customers = new AutoCompleteStringCollection();
                foreach (DataRow dr in dtCUST.Rows)
                {
                    customers.Add(dr["CustomerName"].ToString());
                }
                txtCUSTNAME.AutoCompleteCustomSource = customers;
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
        /// Shows the customer's balance before this estimate (debits less credits, as the sibling
        /// screens show it).
        /// </summary>
        private void GETCURRBAL()
        {
            // The balance is formatted to two decimals. IUEBILL later stores this label text as
            // CurrBal, so the balance must be read before the print rows are written.
            lblBALANCE.Text = CUSTOMERBALANCE.GETCURRBAL(con, txtCUSTNAME.Text.Trim(), session, firm).ToString("0.00");
        }

        /// <summary>
        /// Saves this estimate's customer (CUSTOMERCHECK, the same for every screen).
        /// </summary>
        private void CUSTCHECK()
        {
            // Passes the load-time date, not the date in estimateDATE.
            CUSTOMERCHECK.CUSTCHECK(con, txtCUSTNAME.Text.Trim(), txtMOBILENO.Text.Trim(), txtADDRESS.Text.Trim(), date, session, firm);
        }

        /// <summary>
        /// Writes the estimate to the print tables only, for printing without saving: the
        /// settlement split as in IUBILL, one PCSNP_PRINTBILL row per grid row and one
        /// PCSNP_PRINTBILLPRINT header. The reference number is kept; no series is taken. False
        /// when the rows could not be written.
        /// </summary>
        private bool IUEBILL()
        {
            try
            {
                // The description chosen in cmbSMODE is looked up for its settlement mode. No
                // match leaves the mode empty, which counts as customer credit below.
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
                // Exactly one payment field gets the gross amount and every other field "0.00";
                // an unknown or empty mode is customer credit.
                settmode = cmbSMODE.Text.Trim();
                // Worked example: a gross of 1250.5 with mode P - PAYTM gives paytm 1250.50 and
                // 0.00 in every other field. An empty or non-numeric gross amount throws here, so
                // the method returns false with nothing written.
                settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                cashpayment = "0.00"; cheque = "0.00"; ccredit = "0.00"; tranamt = "0.00"; paytm = "0.00"; custcredit = "0.00"; custgrcredit = "0.00";
                if (getsettmode.Equals("C - CASH PAYMENT", StringComparison.InvariantCultureIgnoreCase)) cashpayment = settamount;
                else if (getsettmode.Equals("B - BANKER CHEQUE", StringComparison.InvariantCultureIgnoreCase)) cheque = settamount;
                else if (getsettmode.Equals("R - CREDIT CARD", StringComparison.InvariantCultureIgnoreCase)) ccredit = settamount;
                else if (getsettmode.Equals("B - BANK TRANSFER", StringComparison.InvariantCultureIgnoreCase)) tranamt = settamount;
                else if (getsettmode.Equals("P - PAYTM", StringComparison.InvariantCultureIgnoreCase)) paytm = settamount;
                else if (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase)) custgrcredit = settamount;
                else custcredit = settamount;

                // Rows are written only while the new-estimate option is checked.
                if (rbtnCRORDER.Checked == true)
                {
                    // One transaction for the bill's statements: when one fails, closing the connection
                    // rolls back the others, so no part of the bill is left behind.
                    con.Open();
                    SqlTransaction tran = con.BeginTransaction();
                    // Each grid row becomes one detail row, with every cell sent as its formatted
                    // text. BillDate is estimateDATE parsed with the current culture, and BillTime
                    // is the 12-hour clock time of the write.
                    for (int ro = 0; ro < dgvORDER.Rows.Count; ro++)
                    {
                        cmd = new SqlCommand("insert into PCSNP_PRINTBILL(BillNo,SNo,Particular,DNO,Box,PCS,PreRate,LDiscPer,LDiscAmt,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)" +
                            "values(@BillNo,@SNo,@Particular,@DNO,@Box,@PCS,@PreRate,@LDiscPer,@LDiscAmt,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)", con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[ro].Cells[0].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Particular", dgvORDER.Rows[ro].Cells[1].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DNO", dgvORDER.Rows[ro].Cells[2].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[ro].Cells[3].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[ro].Cells[4].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PreRate", dgvORDER.Rows[ro].Cells[5].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@LDiscPer", dgvORDER.Rows[ro].Cells[6].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@LDiscAmt", dgvORDER.Rows[ro].Cells[7].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[ro].Cells[8].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[ro].Cells[9].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[ro].Cells[10].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[ro].Cells[11].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[ro].Cells[12].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[ro].Cells[13].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[ro].Cells[14].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[ro].Cells[15].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        cmd.Parameters.AddWithValue("@SettType", "WOP");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                    }
                    // The header carries the gross, tax, GST, packing and miscellaneous amounts as
                    // typed, the settlement split from above with an empty cheque number, and
                    // lblBALANCE as the current balance.
                    cmd = new SqlCommand("insert into PCSNP_PRINTBILLPRINT(BillNo,CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,GRCredit,CurrBal,Remark,BillStatus,SettType,BillDate,BillTime,Session,Firm)" +
                        "values(@BillNo,@CustomerName,@Mobile_No,@Address,@Total_Amt,@Tax_Amt,@GST,@PackingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@GRCredit,@CurrBal,@Remark,@BillStatus,@SettType,@BillDate,@BillTime,@Session,@Firm)", con, tran);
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
                    cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();
                    // The commit makes the detail rows and the header permanent together.
                    tran.Commit();
                    con.Close();
                }
                // Also reached with the option unchecked, so true does not by itself mean that
                // rows were written.
                return true;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Loads the report header and footer, then hands the order written to the print tables
        /// to the estimate print form and shows it. Errors show nothing.
        /// </summary>
        private void GETEPRINT()
        {
            try
            {
                // Only the first row of PCSNP_REPORTPARAMETER is read. No row gives an empty
                // header and footer and one copy.
                da = new SqlDataAdapter("select Order_Header,Order_Footer,Order_Copies from PCSNP_REPORTPARAMETER", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_REPORTPARAMETER");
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
                        // A copy count that is not a whole number throws; the message is shown and
                        // the print form is not opened.
                        ocopies = Convert.ToInt32(ds.Tables["PCSNP_REPORTPARAMETER"].Rows[0]["Order_Copies"].ToString());
                    }
                }
                else
                {
                    oheader = "";
                    ofooter = "";
                    ocopies = 1;
                }
                ESTIMATE_SOFTWARE.REPORT.ESTIMATEPRINT estimateobj = new ESTIMATE_SOFTWARE.REPORT.ESTIMATEPRINT();
                // The delegate passes the order number box, WOP, session and firm to BILLDATA
                // before the form is shown, so the print rows must already exist for that number.
                new delPASSBILL(estimateobj.BILLDATA)(txtORDERNO, esttype, session, firm);
                // Show returns at once, without waiting for the print form to close.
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

        /// <summary>
        /// Removes the estimate's rows from the print tables once the print form has read them.
        /// </summary>
        private void EDELETE()
        {
            try
            {
                // Rows are removed by bill number and session only, with firm not checked. The
                // detail rows go first, then the header, each delete with its own open and close;
                // if the first delete throws, the second is not attempted.
                cmd = new SqlCommand("delete from PCSNP_PRINTBILL where BillNo=@BillNo and Session=@Session", con);
                cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                cmd.Parameters.AddWithValue("@Session", session);
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();

                cmd = new SqlCommand("delete from PCSNP_PRINTBILLPRINT where BillNo=@BillNo and Session=@Session", con);
                cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                cmd.Parameters.AddWithValue("@Session", session);
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception exce)
            {
                MessageBox.Show(exce.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Saves the estimate and shows it in the customer estimate report. The checks are those of
        /// btnSAVE_Click; the reset runs last, after the report has read the order number.
        /// </summary>
        private void btnSPRINT_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks stop at the first failure: a text field gets a tooltip and the focus, and
                // an empty grid gets a message box.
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
                    // The balance is read first, so lblBALANCE shows the balance before this
                    // estimate while the save runs.
                    GETCURRBAL();
                    // A save that failed keeps the screen as it is, so the estimate can be saved again.
                    if (!IUBILL()) return;
                    // The customer is stored only after a successful save, before the report is
                    // shown.
                    CUSTCHECK();
                    GETPRINT();
                    GETRESET();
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
        /// Keeps the shown number in step with the bill type. With the new-estimate option
        /// unchecked, changing the type leaves the order number as it is.
        /// </summary>
        private void cmbBILLTYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The reference number follows the bill type only while a new estimate is entered.
            if (rbtnCRORDER.Checked == true)
            {
                REFERENCENO();
            }
        }
    }
}
