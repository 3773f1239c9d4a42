using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ESTIMATE_SOFTWARE.Class;

namespace ESTIMATE_SOFTWARE
{
    public partial class PROCESSESTIMATE : Form
    {
        public PROCESSESTIMATE()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Connects, reads the working year, firm and overall discount from the settings, fills the
        /// combo boxes and starts a new estimate (which shows the next estimate number).
        /// </summary>
        private void PROCESSESTIMATE_Load(object sender, EventArgs e)
        {
            con = new SqlConnection(ConfigurationManager.ConnectionStrings["ESTIMATE"].ConnectionString);
            try
            {
                session = ConfigurationManager.AppSettings["Session"];
                firm = ConfigurationManager.AppSettings["Firm"];
                ovadisc = Convert.ToDouble(ConfigurationManager.AppSettings["ovadisc"]);
                date = DateTime.Now.ToString("dd MMMM yyyy");
                esttype = "WOP";

                da = new SqlDataAdapter("select Description from PCSNP_SETTLEMENT", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_SETTLEMENT");
                foreach (DataRow dr in ds.Tables["PCSNP_SETTLEMENT"].Rows)
                {
                    cmbSMODE.Items.Add(dr["Description"].ToString());
                }
                da = new SqlDataAdapter("select TaxCode from PCSNP_TAX", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_TAX");
                foreach (DataRow dr in ds.Tables["PCSNP_TAX"].Rows)
                {
                    cmbGST.Items.Add(dr["TaxCode"].ToString());
                }
                cmbBILLTYPE.Items.AddRange(new object[] { "NET", "DISCOUNT" });
                cmbESTATUS.Items.AddRange(new object[] { "Paid", "Pending", "Ready", "Complete", "Cancel" });
                cmbBILLTYPE.Text = "NET";
                // Checking the create option resets the form and shows the next estimate number.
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
                con.Close();
            }
        }

        /// <summary>
        /// Loads the tax settings of the code in cmbGST from PCSNP_TAX into the fields GETCALCULATE
        /// and OVADISC read. An unknown code clears them, so no tax rule applies.
        /// </summary>
        void GetVAT()
        {
            try
            {
                string query = "select CumType,TaxOn,TaxOn1,STax,STax1,TaxType,TaxOD,VAT,VAT1,VAT2,RoundTax from PCSNP_TAX where TaxCode=@TaxCode";
                da = new SqlDataAdapter(query, con);
                da.SelectCommand.Parameters.AddWithValue("@TaxCode", cmbGST.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "PCSNP_TAX");
                if (ds.Tables["PCSNP_TAX"].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables["PCSNP_TAX"].Rows[0];
                    cumtype = dr["CumType"].ToString();
                    taxon = dr["TaxOn"].ToString();
                    taxon1 = dr["TaxOn1"].ToString();
                    stax = dr["STax"].ToString();
                    stax1 = dr["STax1"].ToString();
                    taxtype = dr["TaxType"].ToString();
                    taxod = dr["TaxOD"].ToString();
                    vat = Convert.ToDouble(dr["VAT"]);
                    vat1 = Convert.ToDouble(dr["VAT1"]);
                    vat2 = Convert.ToDouble(dr["VAT2"]);
                    roundtax = Convert.ToDouble(dr["RoundTax"]);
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
        /// Shows the next number of the bill type's series (ESTIMATE NET for "NET", else ESTIMATE
        /// DISCOUNT) without advancing it; GETCURRBILLSERIES hands it out when the estimate is saved.
        /// </summary>
        private void REFERENCENO()
        {
            BILLSERIES.REFERENCENO(con, txtORDERNO, cmbBILLTYPE.Text.Trim().Equals("NET") ? "ESTIMATE NET" : "ESTIMATE DISCOUNT", session ?? "");
        }

        private void btnNEW_Click(object sender, EventArgs e)
        {
            GETRESET();
        }
        private void GETRESET()
        {
            txtCUSTNAME.Text = "";
            txtMOBILENO.Text = "";
            txtADDRESS.Text = "";
            txtDNO.Text = "";
            txtBOX.Text = "";
            txtPCSDOZEN.Text = "";
            txtRATE.Text = "";
            txtREMARK.Text = "";
            // The amount boxes go back to 0.00, since txtMISCELLANEOUS_Leave converts them.
            txtPCKCHARGE.Text = "0.00";
            txtTAXAMT.Text = "0.00";
            txtGST.Text = "0.00";
            txtMISCELLANEOUS.Text = "0.00";
            label18.Text = "0.00";
            label19.Text = "0.00";
            cmbESTATUS.Text = "Paid";
            txtGROSSAMT.Text = "";
            // Rows.Clear throws on a bound grid, so it is unbound first.
            dgvORDER.DataSource = null;
            dgvORDER.Rows.Clear();
            index = -1;
            txtSNO.Text = "1";
            cmbBILLTYPE.Enabled = true;
            // A new estimate shows its number; in edit mode the number is cleared for the user to
            // type the one to reopen.
            if (rbtnCRORDER.Checked == true)
            {
                REFERENCENO();
                this.ActiveControl = cmbBILLTYPE;
            }
            if (rbtnEORDER.Checked == true)
            {
                txtORDERNO.Text = "";
                this.ActiveControl = txtORDERNO;
            }
        }
        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (dr == DialogResult.OK)
            {
                Close();
            }
        }

        private void PROCESSESTIMATE_KeyDown(object sender, KeyEventArgs e)
        {
            // In the design number box, Enter or Tab on an empty line ends line entry: the overall
            // discount is applied and focus jumps to the totals. Elsewhere Enter moves on like Tab.
            if (txtDNO.Focused == true)
            {
                if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Tab))
                {
                    if (string.IsNullOrEmpty(txtDNO.Text.Trim()))
                    {
                        OVADISC();
                        txtTAXAMT.Focus();
                    }
                    else
                    {
                        e.SuppressKeyPress = true;
                        this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    }
                }
            }
            else
            {
                if (e.KeyCode == Keys.Return)
                {
                    e.SuppressKeyPress = true;
                    this.SelectNextControl(this.ActiveControl, true, true, true, true);
                }
            }
            if (e.KeyCode == Keys.Escape) // Close
            {
                DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (dr == DialogResult.OK)
                {
                    Close();
                }
                if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }
            if (e.KeyCode == Keys.F1)
            {
                rbtnCRORDER.Checked = true;
            }
            if (e.KeyCode == Keys.F2)
            {
                rbtnEORDER.Checked = true;
            }
            if (e.KeyCode == Keys.F3)
            {
                GETTOTAL();
            }
            if (e.KeyCode == Keys.F7)
            {
                txtDNO.Focus();
            }
        }

        private void rbtnCRORDER_CheckedChanged(object sender, EventArgs e)
        {
            // The date is set before GETRESET, which leaves it alone.
            if (rbtnCRORDER.Checked == true)
            {
                txtORDERNO.ReadOnly = true;
                estimateDATE.Text = DateTime.Now.ToString("dd MMMM yyyy");
                GETRESET();
            }
        }

        private void rbtnEORDER_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnEORDER.Checked == true)
            {
                // The grid is cleared before the number, because clearing the number reloads the
                // (empty) estimate into a bound table that new lines are added to.
                dgvORDER.DataSource = null;
                dgvORDER.Rows.Clear();
                index = -1;
                txtORDERNO.ReadOnly = false;
                txtORDERNO.Text = "";
                txtSNO.Text = "1";
                txtDNO.Text = "";
                txtBOX.Text = "";
                txtPCSDOZEN.Text = "";
                txtRATE.Text = "";
                txtTAXAMT.Text = "0.00";
                txtPCKCHARGE.Text = "0.00";
                txtGST.Text = "0.00";
                txtMISCELLANEOUS.Text = "0.00";
                txtGROSSAMT.Text = "";
                txtREMARK.Text = "";
                label18.Text = "0.00";
                label19.Text = "0.00";
                cmbESTATUS.Text = "Paid";
                // The bill type is locked while editing, so a reopened estimate keeps its type.
                cmbBILLTYPE.Enabled = false;
                this.ActiveControl = txtORDERNO;
            }
        }

        private void txtORDERNO_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every keystroke, and only in edit mode (in create mode the number is
                // read-only and filled by the form). The grid is always bound to the lines found,
                // even none, since btnADD adds edit-mode lines to the bound table.
                if (rbtnEORDER.Checked == true)
                {
                    dgvORDER.DataSource = null;
                    string qry = "select SNo,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate from PCSNP_BILL where BillNo=@BillNo and SettType='WOP' and Session=@Session order by " +
                      "LEFT(SNo,PATINDEX('%[0-9]%',SNo)-1), CONVERT(INT,SUBSTRING(SNo,PATINDEX('%[0-9]%',SNo),LEN(SNo)))";
                    da = new SqlDataAdapter(qry, con);
                    da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session ?? "");
                    dt = new DataTable();
                    da.Fill(dt);
                    dgvORDER.AutoGenerateColumns = false;
                    string[] names = { "SNo", "DNO", "Box", "PCS", "Rate", "Total", "TaxCode", "TaxableAmt", "GST", "DiscPer", "DiscAmt", "ActRate" };
                    for (int c = 0; c < names.Length; c++)
                    {
                        dgvORDER.Columns[c].Name = names[c];
                        dgvORDER.Columns[c].DataPropertyName = names[c];
                    }
                    dgvORDER.DataSource = dt;
                    dgvORDER.ClearSelection();
                    index = -1;
                    if (dgvORDER.Rows.Count > 0)
                    {
                        int max = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                        max = max + 1;
                        txtSNO.Text = max.ToString();
                    }
                    else
                    {
                        txtSNO.Text = "1";
                    }
                    GETTOTAL();

                    string qry1 = "select CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,BillDate,BillStatus,BillType," +
                        "SettMode,Remark from PCSNP_BILLPRINT where BillNo=@BillNo and SettType='WOP' and Session=@Session";
                    da = new SqlDataAdapter(qry1, con);
                    da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session ?? "");
                    ds = new DataSet();
                    da.Fill(ds, "PCSNP_BILLPRINT");
                    if (ds.Tables["PCSNP_BILLPRINT"].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables["PCSNP_BILLPRINT"].Rows[0];
                        // The address goes in after the name, whose TextChanged looks it up.
                        txtCUSTNAME.Text = dr["CustomerName"].ToString();
                        txtADDRESS.Text = dr["Address"].ToString();
                        txtMOBILENO.Text = dr["Mobile_No"].ToString();
                        txtTAXAMT.Text = dr["Tax_Amt"].ToString();
                        txtPCKCHARGE.Text = dr["PackingCharge"].ToString();
                        txtGST.Text = dr["GST"].ToString();
                        txtMISCELLANEOUS.Text = dr["Misc"].ToString();
                        txtGROSSAMT.Text = dr["Total_Amt"].ToString();
                        cmbESTATUS.Text = dr["BillStatus"].ToString();
                        estimateDATE.Text = Convert.ToDateTime(dr["BillDate"]).ToString("dd MMMM yyyy");
                        cmbBILLTYPE.Text = dr["BillType"].ToString();
                        cmbSMODE.Text = dr["SettMode"].ToString();
                        txtREMARK.Text = dr["Remark"].ToString();
                    }
                    else
                    {
                        txtCUSTNAME.Text = "";
                        txtMOBILENO.Text = "";
                        txtADDRESS.Text = "";
                        txtTAXAMT.Text = "0.00";
                        txtPCKCHARGE.Text = "0.00";
                        txtMISCELLANEOUS.Text = "0.00";
                        txtGST.Text = "0.00";
                        txtGROSSAMT.Text = "";
                        txtREMARK.Text = "";
                        cmbESTATUS.Text = "Paid";
                    }
                }
            }
            catch (SqlException s) { MessageBox.Show(s.Message.ToString()); }
            catch (Exception es) { MessageBox.Show(es.Message.ToString()); }
            finally { con.Close(); }
        }

        private void dgvORDER_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show("What you want to do ?", "Modify/Delete Particular", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    // The picked row is overwritten by the next Add. The rate comes from column 11,
                    // the undiscounted rate the line was entered with.
                    index = e.RowIndex;
                    txtDNO.Focus();
                    txtDNO.Text = dgvORDER[1, e.RowIndex].Value.ToString();
                    txtBOX.Text = dgvORDER[2, e.RowIndex].Value.ToString();
                    txtPCSDOZEN.Text = dgvORDER[3, e.RowIndex].Value.ToString();
                    txtRATE.Text = dgvORDER[11, e.RowIndex].Value.ToString();
                    cmbGST.Text = dgvORDER[6, e.RowIndex].Value.ToString();
                }
                if (dr == DialogResult.No)
                {
                    // After a delete the lines are renumbered from 1 and totals rebuilt from the
                    // remaining rows.
                    // A bound grid (edit mode) loses the line from its table, where btnADD adds
                    // lines too; an unbound grid loses the row itself.
                    count = 1;
                    DataTable dsum = dgvORDER.DataSource as DataTable;
                    if (dsum != null) dsum.Rows.RemoveAt(e.RowIndex); else dgvORDER.Rows.RemoveAt(e.RowIndex);
                    index = -1;
                    gst = 0; taxableamt = 0;
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        gst = gst + Convert.ToDouble(dgvORDER[8, i].FormattedValue.ToString());
                        taxableamt = taxableamt + Convert.ToDouble(dgvORDER[7, i].FormattedValue.ToString());
                    }
                    label18.Text = taxableamt.ToString("0.00");
                    label19.Text = gst.ToString("0.00");
                    txtTAXAMT.Text = taxableamt.ToString("0.00");
                    txtGST.Text = gst.ToString("0.00");
                    txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        dgvORDER.Rows[i].Cells[0].Value = count.ToString();
                        count = count + 1;
                    }
                    txtSNO.Text = count.ToString();
                    txtDNO.Focus();
                }
            }
            catch (SqlException s) { MessageBox.Show(s.Message.ToString()); }
            catch (Exception es) { MessageBox.Show(es.Message.ToString()); }
            finally { con.Close(); }
        }

        /// <summary>
        /// Saves this estimate's customer (CUSTOMERCHECK, the same for every screen).
        /// </summary>
        private void CUSTCHECK()
        {
            CUSTOMERCHECK.CUSTCHECK(con, txtCUSTNAME.Text.Trim(), txtMOBILENO.Text.Trim(), txtADDRESS.Text.Trim(), date, session, firm);
        }
    }
}
