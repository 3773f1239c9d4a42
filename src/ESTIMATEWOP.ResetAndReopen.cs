/*
 * Resets the estimate form to a blank entry, reloads a saved estimate of settlement type 'WOP'
 * when an order number is typed in edit mode, and filters keyboard input. Two radio buttons switch
 * modes: new-entry mode makes the order number read-only and resets, while edit mode makes it
 * editable so that txtORDERNO_TextChanged can query PCSNP_BILL for the lines and PCSNP_BILLPRINT
 * for the header. Handlers share the grid dgvORDER by column position (0 SNo, 10 TaxCode, 11
 * TaxableAmt, 12 GST, 15 ActRate) and the form fields count, index, gst and taxableamt. Form-level
 * key handling drives focus movement and the F-key shortcuts.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATEWOP : Form
    {
        private void btnNEW_Click(object sender, EventArgs e)
        {
            GETRESET();
        }
        /// <summary>
        /// Blanks every entry field and the grid, restarts the serial number at 1, re-enables bill
        /// type and rebinds customers, then finishes per mode. New-entry mode calls REFERENCENO and
        /// focuses bill type, and edit mode blanks the order number and focuses it. If neither
        /// radio is checked, only the common reset runs.
        /// </summary>
        private void GETRESET()
        {
            txtCUSTNAME.Text = "";
            txtMOBILENO.Text = "";
            txtADDRESS.Text = "";
            txtPRICE.Text = "";
            txtDISCPER.Text = "";
            txtNETPRICE.Text = "";
            txtREMARK.Text = "";
            txtPARTICULAR.Text = "";
            txtBOX.Text = "";
            // Packing charge restarts at "0.00" rather than empty, the same value its Leave
            // handler gives an empty box.
            txtPCKCHARGE.Text = "0.00";
            txtPCSDOZEN.Text = "";
            txtTAXAMT.Text = "";
            txtGST.Text = "";
            txtMISCELLANEOUS.Text = "";
            lblBALANCE.Text = "0.00";
            label18.Text = "0.00";
            label19.Text = "0.00";
            cmbESTATUS.Text = "Paid";
            txtGROSSAMT.Text = "";
            // The grid is unbound first because a bound DataGridView refuses Rows.Clear with an
            // exception.
            dgvORDER.DataSource = null;
            dgvORDER.Rows.Clear();
            // count restarts here; the row-delete handler sets it to 1 before renumbering.
            count = 0;
            txtSNO.Text = "1";
            cmbBILLTYPE.Enabled = true;
            CUSTOMERBIND();
            if (rbtnCRORDER.Checked == true)
            {
                REFERENCENO();
                this.ActiveControl = cmbBILLTYPE;
            }
            if (rbtnEORDER.Checked == true)
            {
                // Blanking the order number while edit mode is on fires txtORDERNO_TextChanged,
                // which then looks up an empty bill number.
                txtORDERNO.Text = "";
                this.ActiveControl = txtORDERNO; // to move focus to orderno control.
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

        /// <summary>
        /// Decides focus movement from which control has focus, then checks Escape and the F-keys
        /// separately, so one key can hit both parts.
        /// </summary>
        private void ESTIMATEWOP_KeyDown(object sender, KeyEventArgs e)
        {
            // In the particular box, Enter or Tab on empty text ends line entry: OVADISC runs and
            // focus jumps to tax amount; with text, focus moves on like a Tab.
            if (txtPARTICULAR.Focused == true)
            {
                if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Tab))
                {
                    if (string.IsNullOrEmpty(txtPARTICULAR.Text.Trim()))
                    {
                        OVADISC();
                        txtTAXAMT.Focus();
                    }
                    else
                    {
                        // SuppressKeyPress keeps the key out of the text box; SelectNextControl
                        // moves forward through tab-stop controls, nested ones included, wrapping
                        // at the end.
                        e.SuppressKeyPress = true;
                        this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    }
                }
            }
            else
            {
                // Elsewhere only Enter advances focus; Tab keeps its default handling.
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
                    // Cancel only leaves the handler early; the F-key checks below would not match
                    // Escape anyway.
                    return;
                }
            }
            if (e.KeyCode == Keys.F1)
            {
                // Checking a radio button raises its CheckedChanged handler, which does the mode
                // switch.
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
                txtPARTICULAR.Focus();
            }
        }
        private void toolStripClose_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (dr == DialogResult.OK)
            {
                Close();
            }
        }
        private void toolStripNew_Click(object sender, EventArgs e)
        {
            GETRESET();
        }
        /// <summary>
        /// Fires on every text change, so each keystroke in edit mode reruns both queries for the
        /// partial number. Errors are shown in a message box and the connection is closed in
        /// finally whether or not it was opened.
        /// </summary>
        private void txtORDERNO_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbtnEORDER.Checked == true)
                {
                    dgvORDER.DataSource = null;
                    // The ORDER BY splits SNo into its leading non-digit prefix and its numeric
                    // part so "2" sorts before "10": for "10", PATINDEX gives 1, LEFT(SNo,0) is ''
                    // and the number is 10.
                    string qry = "select SNo,Particular,DNO,Box,PCS,PreRate,LDiscPer,LDiscAmt,Rate,Total,TaxCode," +
                    "TaxableAmt,GST,DiscPer,DiscAmt,ActRate from PCSNP_BILL where BillNo=@BillNo and SettType='WOP' and Session=@Session order by " +
                      "LEFT(SNo,PATINDEX('%[0-9]%',SNo)-1), CONVERT(INT,SUBSTRING(SNo,PATINDEX('%[0-9]%',SNo),LEN(SNo)))";
                    da = new SqlDataAdapter(qry, con);
                    da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    // A null session becomes an empty string because a parameter whose value is
                    // null is sent as not supplied.
                    da.SelectCommand.Parameters.AddWithValue("@Session", session ?? "");
                    dt = new DataTable();
                    da.Fill(dt);
                    // With no rows the grid stays unbound (DataSource was set to null above), so
                    // Rows.Count is 0 and the serial number falls back to 1.
                    if (dt.Rows.Count > 0)
                    {
                        // Columns are mapped by position, so the grid must already hold at least
                        // 16 columns in this order; AutoGenerateColumns off stops extra columns
                        // being added on binding.
                        dgvORDER.AutoGenerateColumns = false;
                        dgvORDER.Columns[0].Name = "SNo";
                        dgvORDER.Columns[0].DataPropertyName = "SNo";
                        dgvORDER.Columns[1].Name = "Particular";
                        dgvORDER.Columns[1].DataPropertyName = "Particular";
                        dgvORDER.Columns[2].Name = "DNO";
                        dgvORDER.Columns[2].DataPropertyName = "DNO";
                        dgvORDER.Columns[3].Name = "Box";
                        dgvORDER.Columns[3].DataPropertyName = "Box";
                        dgvORDER.Columns[4].Name = "PCS";
                        dgvORDER.Columns[4].DataPropertyName = "PCS";
                        dgvORDER.Columns[5].Name = "PreRate";
                        dgvORDER.Columns[5].DataPropertyName = "PreRate";
                        dgvORDER.Columns[6].Name = "LDiscPer";
                        dgvORDER.Columns[6].DataPropertyName = "LDiscPer";
                        dgvORDER.Columns[7].Name = "LDiscAmt";
                        dgvORDER.Columns[7].DataPropertyName = "LDiscAmt";
                        dgvORDER.Columns[8].Name = "Rate";
                        dgvORDER.Columns[8].DataPropertyName = "Rate";
                        dgvORDER.Columns[9].Name = "Total";
                        dgvORDER.Columns[9].DataPropertyName = "Total";
                        dgvORDER.Columns[10].Name = "TaxCode";
                        dgvORDER.Columns[10].DataPropertyName = "TaxCode";
                        dgvORDER.Columns[11].Name = "TaxableAmt";
                        dgvORDER.Columns[11].DataPropertyName = "TaxableAmt";
                        dgvORDER.Columns[12].Name = "GST";
                        dgvORDER.Columns[12].DataPropertyName = "GST";
                        dgvORDER.Columns[13].Name = "DiscPer";
                        dgvORDER.Columns[13].DataPropertyName = "DiscPer";
                        dgvORDER.Columns[14].Name = "DiscAmt";
                        dgvORDER.Columns[14].DataPropertyName = "DiscAmt";
                        dgvORDER.Columns[15].Name = "ActRate";
                        dgvORDER.Columns[15].DataPropertyName = "ActRate";
                        dgvORDER.DataSource = dt;
                        dgvORDER.ClearSelection();
                    }
                    if (dgvORDER.Rows.Count > 0)
                    {
                        // The next serial is the highest SNo plus one, e.g. rows 1, 2 and 5 give
                        // 6; a non-numeric SNo makes Convert.ToInt32 throw into the catch below.
                        int max = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                        max = max + 1;
                        txtSNO.Text = max.ToString();
                    }
                    else
                    {
                        txtSNO.Text = "1";
                    }
                    // Sums each line's GST (column 12) and taxable amount (column 11) from their
                    // formatted text for the two summary labels.
                    gst = 0; taxableamt = 0;
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        gst = gst + Convert.ToDouble(dgvORDER[12, i].FormattedValue.ToString());
                        taxableamt = taxableamt + Convert.ToDouble(dgvORDER[11, i].FormattedValue.ToString());
                    }
                    label18.Text = taxableamt.ToString("0.00");
                    label19.Text = gst.ToString("0.00");

                    // CustomerName is returned as name, '-', address, so the name box shows both
                    // while Address also fills its own box.
                    string qry1 = "select CustomerName+'-'+Address as CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,BillDate,BillStatus,BillType," +
                        "SettMode,Remark from PCSNP_BILLPRINT where BillNo=@BillNo and SettType='WOP' and Session=@Session";
                    da = new SqlDataAdapter(qry1, con);
                    da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session ?? "");
                    ds = new DataSet();
                    da.Fill(ds, "PCSNP_BILLPRINT");
                    if (ds.Tables["PCSNP_BILLPRINT"].Rows.Count > 0)
                    {
                        txtCUSTNAME.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["CustomerName"].ToString();
                        txtADDRESS.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Address"].ToString();
                        txtTAXAMT.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Tax_Amt"].ToString();
                        txtPCKCHARGE.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["PackingCharge"].ToString();
                        txtGST.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["GST"].ToString();
                        txtMISCELLANEOUS.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Misc"].ToString();
                        txtGROSSAMT.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Total_Amt"].ToString();
                        cmbESTATUS.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["BillStatus"].ToString();
                        // Shown in the same "dd MMMM yyyy" format that new-entry mode uses for
                        // today's date.
                        estimateDATE.Text = Convert.ToDateTime(ds.Tables["PCSNP_BILLPRINT"].Rows[0]["BillDate"]).ToString("dd MMMM yyyy");
                        cmbBILLTYPE.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["BillType"].ToString();
                        cmbSMODE.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["SettMode"].ToString();
                        txtREMARK.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Remark"].ToString();
                        txtMOBILENO.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Mobile_No"].ToString();
                        // GETCURRBAL runs only after the header fields are filled.
                        GETCURRBAL();
                    }
                    else
                    {
                        // With no header row the header fields go back to their defaults, but the
                        // grid and summary labels keep whatever the line query loaded.
                        txtCUSTNAME.Text = "";
                        txtMOBILENO.Text = "";
                        txtADDRESS.Text = "";
                        txtTAXAMT.Text = "";
                        txtPCKCHARGE.Text = "0.00";
                        txtMISCELLANEOUS.Text = "";
                        txtGST.Text = "";
                        txtGROSSAMT.Text = "";
                        txtREMARK.Text = "";
                        cmbESTATUS.Text = "Paid";
                        lblBALANCE.Text = "0.0";
                    }
                }
            }
            catch (SqlException s) { MessageBox.Show(s.ToString()); }
            catch (Exception es) { MessageBox.Show(es.ToString()); }
            finally { con.Close(); }
        }

        private void btnCCLOSE_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (dr == DialogResult.OK)
            {
                Close();
            }
        }

        /// <summary>
        /// The guard matters because CheckedChanged also fires on the button being unchecked.
        /// </summary>
        private void rbtnCRORDER_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnCRORDER.Checked == true)
            {
                txtORDERNO.ReadOnly = true;
                // Today's date is set before GETRESET, which does not touch the date.
                estimateDATE.Text = DateTime.Now.ToString("dd MMMM yyyy");
                GETRESET();
            }
        }

        /// <summary>
        /// Clears the line and amount fields itself instead of calling GETRESET, so customer name,
        /// mobile, address, balance and summary labels keep their values. Bill type is locked and
        /// GETORDERNO runs before focus goes to the order number.
        /// </summary>
        private void rbtnEORDER_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnEORDER.Checked == true)
            {
                txtORDERNO.ReadOnly = false;
                // Edit mode is already checked here, so this clear fires the order lookup with an
                // empty number.
                txtORDERNO.Text = "";
                dgvORDER.DataSource = null;
                dgvORDER.Rows.Clear();
                txtSNO.Text = "1";
                txtPARTICULAR.Text = "";
                txtBOX.Text = "";
                txtPCSDOZEN.Text = "";
                txtPRICE.Text = "";
                txtDISCPER.Text = "";
                txtNETPRICE.Text = "";
                txtTAXAMT.Text = "";
                txtPCKCHARGE.Text = "0.00";
                txtGST.Text = "";
                txtMISCELLANEOUS.Text = "";
                txtGROSSAMT.Text = "";
                txtREMARK.Text = "";
                cmbESTATUS.Text = "Paid";
                cmbBILLTYPE.Enabled = false;
                GETORDERNO();
                this.ActiveControl = txtORDERNO; // to move focus to orderno control.
            }
        }

        /// <summary>
        /// Discarding every typed character leaves this box usable only for display; the next four
        /// handlers and txtBAMT_KeyPress do the same.
        /// </summary>
        private void txtCTAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void txtCPAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void txtCBAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void txtCGROSSAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbCOSTATUS_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void txtMOBILENO_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Allows digits, '-', ',' and control keys such as Backspace, and hides the tooltip on any
        /// key press.
        /// </summary>
        private void txtMOBILENO_KeyPress(object sender, KeyPressEventArgs e)
        {
            tooltip.Hide(txtMOBILENO);
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '-') && (e.KeyChar != ','))
            {
                e.Handled = true;
            }
        }

        private void txtBAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Allows digits, control keys and one decimal point: a second '.' is dropped once the text
        /// already holds one.
        /// </summary>
        private void txtGROSSAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtGROSSAMT.Text.Contains(".") == true)
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                    e.Handled = true;
            }
        }

        private void txtGROSSAMT_Leave(object sender, EventArgs e)
        {
            // A lone decimal point, which the key filter lets through, counts as empty.
            if (string.IsNullOrEmpty(txtGROSSAMT.Text.Trim()) || txtGROSSAMT.Text.Trim() == ".")
            {
                txtGROSSAMT.Text = "0.00";
            }
            else
            {
                txtGROSSAMT.Text = (Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00"));
            }
        }

        private void txtMOBILENO_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Yes copies the clicked line into the entry fields for editing and keeps its position in
        /// index; No deletes the line, recomputes totals and renumbers; Cancel does nothing.
        /// </summary>
        private void dgvORDER_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show("What you want to do ?", "Modify/Delete Particular", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    index = -1;
                    index = dgvORDER.CurrentCell.RowIndex;
                    txtDNO.Focus();
                    txtPARTICULAR.Text = dgvORDER[1, e.RowIndex].Value.ToString();
                    txtDNO.Text = dgvORDER[2, e.RowIndex].Value.ToString();
                    txtBOX.Text = dgvORDER[3, e.RowIndex].Value.ToString();
                    txtPCSDOZEN.Text = dgvORDER[4, e.RowIndex].Value.ToString();
                    // The price box is filled from ActRate (column 15), the discount from LDiscPer
                    // (column 6) and the GST combo from TaxCode (column 10).
                    txtPRICE.Text = dgvORDER[15, e.RowIndex].Value.ToString();
                    txtDISCPER.Text = dgvORDER[6, e.RowIndex].Value.ToString();
                    cmbGST.Text = dgvORDER[10, e.RowIndex].Value.ToString();
                }
                if (dr == DialogResult.No)
                {
                    count = 1;
                    // A reopened estimate's grid is bound, so its line leaves the table.
                    if (dgvORDER.DataSource is DataTable) ((DataTable)dgvORDER.DataSource).Rows.RemoveAt(e.RowIndex); else dgvORDER.Rows.RemoveAt(e.RowIndex);
                    // Gross amount is taxable plus GST only, e.g. 100.00 taxable and 18.00 GST
                    // give 118.00; packing and miscellaneous are not added here.
                    gst = 0; taxableamt = 0;
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        gst = gst + Convert.ToDouble(dgvORDER[12, i].FormattedValue.ToString());
                        taxableamt = taxableamt + Convert.ToDouble(dgvORDER[11, i].FormattedValue.ToString());
                    }
                    txtTAXAMT.Text = taxableamt.ToString("0.00");
                    txtGST.Text = gst.ToString("0.00");
                    txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
                    // Renumbers from 1 in grid order, e.g. three rows get 1, 2 and 3 and txtSNO
                    // ends at 4.
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        dgvORDER.Rows[i].Cells[0].Value = count.ToString();
                        count = count + 1;
                        txtSNO.Text = count.ToString();
                    }
                    // The max-plus-one step gives the same value as the loop after renumbering,
                    // and 1 for an empty grid.
                    if (Convert.ToInt32(dgvORDER.Rows.Count.ToString()) == 0)
                    {
                        txtSNO.Text = "1";
                    }
                    else
                    {
                        int max = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                        max = max + 1;
                        txtSNO.Text = max.ToString();
                    }
                    txtDNO.Focus();
                }
            }
            catch (SqlException s) { MessageBox.Show(s.Message.ToString()); }
            catch (Exception es) { MessageBox.Show(es.Message.ToString()); }
            finally { con.Close(); }
        }
        private void ESTIMATEWOP_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Same one-decimal-point filter as the gross amount box.
        /// </summary>
        private void txtBOX_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtBOX.Text.Contains(".") == true)
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Same one-decimal-point filter, for the pieces box.
        /// </summary>
        private void txtPCSDOZEN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtPCSDOZEN.Text.Contains(".") == true)
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                    e.Handled = true;
            }
        }

        /// <summary>
        /// The decimal-point test reads txtPRICE's text.
        /// </summary>
        private void txtRATE_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtPRICE.Text.Contains(".") == true)
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Same one-decimal-point filter, for the packing charge.
        /// </summary>
        private void txtPCKCHARGE_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtPCKCHARGE.Text.Contains(".") == true)
                {
                    e.Handled = true;
                }
            }
            else
            {
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                    e.Handled = true;
            }
        }
        /// <summary>
        /// Empty or a lone "." becomes "0.00", and "5" becomes "5.00".
        /// </summary>
        private void txtPCKCHARGE_Leave(object sender, EventArgs e)
        {
            // A lone decimal point, which the key filter lets through, counts as empty.
            if (string.IsNullOrEmpty(txtPCKCHARGE.Text.Trim()) || txtPCKCHARGE.Text.Trim() == ".")
            {
                txtPCKCHARGE.Text = "0.00";
            }
            else
            {
                txtPCKCHARGE.Text = (Convert.ToDouble(txtPCKCHARGE.Text.Trim()).ToString("0.00"));
            }
        }
    }
}
