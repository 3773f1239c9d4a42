/*
 * Runs a Windows Forms screen for estimates kept under settlement type WP. The user builds lines
 * in dgvORDER, and the form keeps the taxable amount, GST, gross, net and balance boxes in step
 * with the grid. A new estimate (rbtnCRORDER) shows the next number of the ESTIMATE NET series.
 * The edit option (rbtnEORDER) reloads a saved estimate from PCSNP_BILL and PCSNP_BILLPRINT each
 * time txtORDERNO changes. Each line's amounts come from GetTAX, which reads the tax code's
 * settings into shared fields, then GETCALCULATE, which turns them into calTaxAmt and calVAT;
 * GETTOTAL then sums the grid. Saving and printing read the customer's balance, write, record the
 * customer and reset the form, all over the one shared connection con.
 */
using System;
using ESTIMATE_SOFTWARE.Class;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Printing;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATEOTHER : Form
    {
        /// <summary>
        /// Works out which settlement column the net amount belongs in, then, only for a new
        /// estimate, writes every grid line and one header row into the print tables and prints.
        /// Nothing is written when the edit option is selected. False when the rows could not be
        /// written.
        /// </summary>
        private bool IUPBILL()
        {
            try
            {
               
                // The chosen description is looked up in PCSNP_SETTLEMENT to get its
                // Settlement_Mode code, and that code, not the description shown in the combo,
                // decides which amount column the net goes into.
                string strselect = "select Settlement_Mode from PCSNP_SETTLEMENT where Description=@Description";
                da = new SqlDataAdapter(strselect, con);
                da.SelectCommand.Parameters.AddWithValue("@Description", cmbSMODE.Text.Trim());
                ds = new DataSet();
                da.Fill(ds, "APOS_Settlement_Master");
                if (ds.Tables["APOS_Settlement_Master"].Rows.Count > 0)
                {

                    getsettmode = ds.Tables["APOS_Settlement_Master"].Rows[0]["Settlement_Mode"].ToString();

                }
                else
                {
                    getsettmode = "";
                }
                if (getsettmode.Equals("C - CASH PAYMENT", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cashpayment = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    bchand1 = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    ccredit = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                }
                else if (getsettmode.Equals("B - BANKER CHEQUE", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cheque = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    ccredit = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }

                else if (getsettmode.Equals("R - CREDIT CARD", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }

                else if (getsettmode.Equals("B - BANK TRANSFER", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("P - PAYTM", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                }
                else if (getsettmode.Equals("GR - GOODS RETURN", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    custgrcredit = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    ccredit = "0.00";
                    custcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                else
                {
                    settmode = cmbSMODE.Text.Trim();
                    custcredit = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtNETAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    ccredit = "0.00";
                    custgrcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                if (rbtnCRORDER.Checked == true)
                {
                    // One transaction for the bill's statements: when one fails, closing the connection
                    // rolls back the others, so no part of the bill is left behind.
                    con.Open();
                    SqlTransaction tran = con.BeginTransaction();
                    // One PCSNP_PRINTBILL row per grid row, in grid order. Cells are read by
                    // position (0 SNo, 1 Particular, 2 Box, 3 PCS, 4 UOM, 5 Rate, 6 Total, 7
                    // TaxCode, 8 TaxableAmt, 9 GST, 10 DiscPer, 11 DiscAmt, 12 ActRate), the same
                    // order txtORDERNO_TextChanged binds, so moving a grid column changes what is
                    // stored. FormattedValue is used, so every value goes in as the text the grid
                    // displays.
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {

                        string thermalcombillinsert = "insert into PCSNP_PRINTBILL(BillNo,SNo,Particular,PCS,Box,UOM,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm"
                              + ")values(@BillNo,@SNo,@Particular,@PCS,@Box,@UOM,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                        cmd = new SqlCommand(thermalcombillinsert, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[i].Cells[0].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Particular", dgvORDER.Rows[i].Cells[1].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[i].Cells[2].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[i].Cells[3].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@UOM", dgvORDER.Rows[i].Cells[4].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[i].Cells[5].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[i].Cells[6].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[i].Cells[7].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[i].Cells[8].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[i].Cells[9].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[i].Cells[10].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[i].Cells[11].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[i].Cells[12].FormattedValue.ToString());
                        // Convert.ToDateTime parses the date box's text in the current culture;
                        // that text was written with the 'dd MMMM yyyy' format by the option
                        // handlers or the edit lookup.
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        // The time is stored as 12-hour text with AM/PM and is taken again for
                        // each row, so the rows of one bill can differ by a second.
                        cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        // WP is the same value as esttype, which GETEPRINT hands to the report
                        // together with the bill number.
                        cmd.Parameters.AddWithValue("@SettType", "WP");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();
                    }
                    // The header row of the print bill: customer details and totals go in as the
                    // text of the form boxes, the settlement columns come from the fields set
                    // above, Misc and ChequeNo are fixed, and CurrBal is whatever GETCURRBAL last
                    // put in lblBALANCE.
                    string thermalcombillprintinsert = "insert into PCSNP_PRINTBILLPRINT(BillNo,CustomerName,Mobile_No,Address,TransportName,Gross_Amt,Total_Amt,Adv_Amt,Bal_Amt,Tax_Amt,GST,PackingCharge,ForwardingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,GRCredit,CurrBal,TotalCase,Remark,BillStatus,SettType,BillDate,BillTime,Session,Firm"
                        + ")values(@BillNo,@CustomerName,@Mobile_No,@Address,@TransportName,@Gross_Amt,@Total_Amt,@Adv_Amt,@Bal_Amt,@Tax_Amt,@GST,@PackingCharge,@ForwardingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@GRCredit,@CurrBal,@TotalCase,@Remark,@BillStatus,@SettType,@BillDate,@BillTime,@Session,@Firm)";

                    cmd = new SqlCommand(thermalcombillprintinsert, con, tran);
                    cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    cmd.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
                    cmd.Parameters.AddWithValue("@Mobile_No", txtMOBILENO.Text.Trim());
                    cmd.Parameters.AddWithValue("@Address", txtADDRESS.Text.Trim());
                    cmd.Parameters.AddWithValue("@TransportName", txtTRANSPORT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Gross_Amt", txtGROSSAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Total_Amt", txtNETAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Adv_Amt", txtADVAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Bal_Amt", txtBALAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@Tax_Amt", txtTAXAMT.Text.Trim());
                    cmd.Parameters.AddWithValue("@GST", txtGST.Text.Trim());
                    cmd.Parameters.AddWithValue("@PackingCharge", txtPCKCHARGE.Text.Trim());
                    cmd.Parameters.AddWithValue("@ForwardingCharge", txtFWDCHARGE.Text.Trim());
                    cmd.Parameters.AddWithValue("@Misc", "0.00");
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
                    cmd.Parameters.AddWithValue("@TotalCase", txtNOC.Text.Trim());
                    cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@SettType", "WP");
                    cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();
                    // The rows are committed and the connection closed before the report is
                    // opened, so the rows it reads for this bill number are already in the
                    // database.
                    tran.Commit();
                    con.Close();
                    GETEPRINT();
                }
                return true;
            }
            catch (SqlException sqlex)
            {
                // Errors are reported here and not thrown, so the caller only sees the false
                // result and decides from that whether to go on.
                MessageBox.Show(sqlex.Message.ToString());
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                return false;
            }
            finally
            {
                // Closing here also rolls back the inserts when one of them failed.
                con.Close();
            }
        }
        private void btnNEW_Click(object sender, EventArgs e)
        {
            GETRESET();
        }
        /// <summary>
        /// Clears the form for the next estimate: entry boxes and totals emptied, charges and
        /// advance at 0.00, status Paid, grid unbound and emptied, serial back to 1 and the
        /// suggestion lists reloaded. The last step depends on the option: a new estimate shows a
        /// previewed number and starts at the date box, the edit option empties the number box and
        /// waits there.
        /// </summary>
        private void GETRESET()
        {
            txtCUSTNAME.Text = "";
            txtMOBILENO.Text = "";
            txtADDRESS.Text = "";
            txtTRANSPORT.Text = "";
            txtPARTICULAR.Text = "";
            txtRATE.Text = "";
            txtREMARK.Text = "";
            txtQUANTITY.Text = "";
            txtBOX.Text = "";
            // Charges and advance start at 0.00 so net amount and balance can be worked out and saved.
            txtPCKCHARGE.Text = "0.00";
            txtFWDCHARGE.Text = "0.00";
            // Tax, GST and the totals stay empty until GETTOTAL fills them after the first line is
            // added.
            txtTAXAMT.Text = "";
            txtGST.Text = "";
            lblBALANCE.Text = "0.00";
            cmbESTATUS.Text = "Paid";
            txtGROSSAMT.Text = "";
            txtNETAMT.Text = "";
            txtADVAMT.Text = "0.00";
            txtBALAMT.Text = "";
            txtNOC.Text = "";
            // Setting index back to -1 drops any row picked for modifying, so the next Add appends
            // or merges instead of overwriting a row of the previous estimate.
            index = -1;
            // The source is removed before Rows.Clear, because a DataGridView bound to a reopened
            // estimate's DataTable does not let its rows be cleared directly.
            dgvORDER.DataSource = null;
            dgvORDER.Rows.Clear();
            // count is the running serial used when the row-header handler renumbers the grid
            // after a delete.
            count = 0;
            txtSNO.Text = "1";
            dgvCUSTSALE.DataSource = null;
            CUSTOMERBIND();
            TRANSPORTBIND();
            if (rbtnCRORDER.Checked == true)
            {
                // Writing the number fires txtORDERNO_TextChanged, which does nothing while the
                // new-estimate option is checked.
                REFERENCENO();
                this.ActiveControl = estimateDATE;
            }
            if (rbtnEORDER.Checked == true)
            {
                // Emptying the number fires txtORDERNO_TextChanged with the edit option checked,
                // so the lookup runs again for the empty number.
                txtORDERNO.Text = "";
                this.ActiveControl = txtORDERNO;
            }
        }
        private void btnCLOSE_Click(object sender, EventArgs e)
        {
            // The form closes only on OK; Cancel leaves it open with everything entered. The other
            // close buttons and the tool strip item ask the same question.
            if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                this.Close();
            }
        }
        /// <summary>
        /// Keyboard handling for the form: Enter moves to the next control in tab order, Escape
        /// asks before closing, F1 and F2 switch between new and edit, F3 recomputes the totals and
        /// F7 clears the particular for a new line. The particular box gets its own Enter and Tab
        /// handling first.
        /// </summary>
        private void ESTIMATEOTHER_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPARTICULAR.Focused == true)
            {
                if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
                {
                    // An empty particular means line entry is finished, so focus jumps past the
                    // other line fields to the packing charge.
                    if (string.IsNullOrEmpty(txtPARTICULAR.Text.Trim()))
                    {
                        txtPCKCHARGE.Focus();
                    }
                    else
                    {
                        // SuppressKeyPress keeps the Enter or Tab from also reaching the focused
                        // control as a key press once the focus has been moved by hand.
                        e.SuppressKeyPress = true;
                        this.SelectNextControl(this.ActiveControl, true, true, true, true);
                    }
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
            // Escape is checked separately from the navigation above, so it works whichever
            // control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult dr = MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (dr == DialogResult.OK)
                {
                    this.Close();
                }
                if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }
            if (e.KeyCode == Keys.F1)
            {
                // Checking an option runs its CheckedChanged handler, which resets the form;
                // setting Checked to a value it already has raises no event, so pressing F1 twice
                // does not reset twice.
                rbtnCRORDER.Checked = true;
            }
            if (e.KeyCode == Keys.F2)
            {
                rbtnEORDER.Checked = true;
            }
            if (e.KeyCode == Keys.F3)
            {
                // F3 recomputes taxable amount, GST, gross, net and balance from the grid and the
                // charge boxes without adding a line.
                GETTOTAL();
            }
            if (e.KeyCode == Keys.F7)
            {
                // The particular is emptied and focused so a new line can be started from anywhere
                // on the form.
                txtPARTICULAR.Text = "";
                txtPARTICULAR.Focus();

            }
        }
        private void toolStripClose_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                this.Close();
            }
        }
        private void toolStripNew_Click(object sender, EventArgs e)
        {
            GETRESET();
        }

        private void txtMOBILENO_TextChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Hides any tooltip shown on this box as soon as a key is typed. Only digits, hyphens,
        /// commas and control keys such as Backspace are let through.
        /// </summary>
        private void txtMOBILENO_KeyPress(object sender, KeyPressEventArgs e)
        {
            tooltip.Hide(txtMOBILENO);
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '-') && (e.KeyChar != ','))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Lets through digits, control keys and one decimal point; a second point is dropped.
        /// Example: typing 1, 2, point, 5, point, 0 leaves 12.50 in the box.
        /// </summary>
        private void txtGROSSAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtGROSSAMT.Text.Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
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
                // Reformats the typed amount to two decimals, so 12.5 becomes 12.50 and 7 becomes
                // 7.00.
                txtGROSSAMT.Text = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
            }
        }

        private void btnCCLOSE_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do You want to Close ?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                this.Close();
            }
        }
        private void txtPARTICULAR_TextChanged(object sender, EventArgs e)
        {
            try
            {
               
            }
            finally
            {
                con.Close();
            }
        }
        /// <summary>
        /// CheckedChanged fires on both checking and unchecking; only the checked case acts. The
        /// number box turns read-only because the number comes from the series, the date box gets
        /// today in 'dd MMMM yyyy' form, and GETRESET previews the next number.
        /// </summary>
        private void rbtnCRORDER_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnCRORDER.Checked == true)
            {
                txtORDERNO.ReadOnly = true;
                estimateDATE.Text = DateTime.Now.ToString("dd MMMM yyyy");
                GETRESET();
            }
        }

        /// <summary>
        /// The number box becomes editable so a saved estimate's number can be typed or picked from
        /// the suggestions. Line entry and totals are cleared here directly; the customer boxes are
        /// left to the lookup txtORDERNO_TextChanged runs when the number changes.
        /// </summary>
        private void rbtnEORDER_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnEORDER.Checked == true)
            {
                txtORDERNO.ReadOnly = false;
                txtORDERNO.Text = "";
                dgvORDER.DataSource = null;
                dgvORDER.Rows.Clear();
                txtSNO.Text = "1";
                txtPARTICULAR.Text = "";
                txtQUANTITY.Text = "";
                txtBOX.Text = "";
                txtRATE.Text = "";
                txtTAXAMT.Text = "";
                txtPCKCHARGE.Text = "0.00";
                txtFWDCHARGE.Text = "0.00";
                txtGST.Text = "";
                txtGROSSAMT.Text = "";
                txtNETAMT.Text = "";
                txtADVAMT.Text = "";
                txtBALAMT.Text = "";
                txtNOC.Text = "";
                txtREMARK.Text = "";
                cmbESTATUS.Text = "Paid";
                // The list of saved WP numbers is built again each time the edit option is
                // checked, so estimates saved since the last time appear among the suggestions.
                GETORDERNO();
                this.ActiveControl = txtORDERNO;
            }
        }

        /// <summary>
        /// Swallows every character key, Backspace included; keys that raise no KeyPress, such as
        /// Delete, are not affected. The handlers below do the same for their controls.
        /// </summary>
        private void txtBAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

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

        private void txtMOBILENO_Leave(object sender, EventArgs e)
        {
     
        }

        /// <summary>
        /// In edit mode each change of the number reloads the estimate: its lines from PCSNP_BILL
        /// into the grid, its header from PCSNP_BILLPRINT into the boxes, then the customer's
        /// balance. It runs on every keystroke, so partial numbers are queried as well; a number
        /// with no header row clears the header boxes. With the new-estimate option checked the
        /// handler does nothing.
        /// </summary>
        private void txtORDERNO_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbtnEORDER.Checked == true)
                {
                    // The grid is unbound first so the previous estimate's table is dropped before
                    // the new one is read.
                    dgvORDER.DataSource = null;
                    // Sorts SNo by the text before its first digit, then by the number from that
                    // digit on, so serials come out 1, 2, 10 instead of the text order 1, 10, 2.
                    string strselect = "select SNo,Particular,Box,PCS,UOM,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate from PCSNP_BILL where BillNo=@BillNo and SettType='WP' and Session=@Session order by LEFT(SNo,PATINDEX('%[0-9]%', SNo)-1), CONVERT(INT,SUBSTRING(SNo,PATINDEX('%[0-9]%',SNo),LEN(SNo)))";
                    da = new SqlDataAdapter(strselect, con);
                    da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    dt = new DataTable();
                    da.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        // Columns are mapped by hand with AutoGenerateColumns off, so the grid
                        // keeps its 13 designed columns in their positions, which the rest of the
                        // form reads by index.
                        dgvORDER.AutoGenerateColumns = false;

                        dgvORDER.Columns[0].Name = "SNo";
                        dgvORDER.Columns[0].DataPropertyName = "SNo";

                        dgvORDER.Columns[1].Name = "Particular";
                        dgvORDER.Columns[1].DataPropertyName = "Particular";

                        dgvORDER.Columns[2].Name = "Box";
                        dgvORDER.Columns[2].DataPropertyName = "Box";

                        dgvORDER.Columns[3].Name = "PCS";
                        dgvORDER.Columns[3].DataPropertyName = "PCS";

                        dgvORDER.Columns[4].Name = "UOM";
                        dgvORDER.Columns[4].DataPropertyName = "UOM";

                        dgvORDER.Columns[5].Name = "Rate";
                        dgvORDER.Columns[5].DataPropertyName = "Rate";

                        dgvORDER.Columns[6].Name = "Total";
                        dgvORDER.Columns[6].DataPropertyName = "Total";

                        dgvORDER.Columns[7].Name = "TaxCode";
                        dgvORDER.Columns[7].DataPropertyName = "TaxCode";

                        dgvORDER.Columns[8].Name = "TaxableAmt";
                        dgvORDER.Columns[8].DataPropertyName = "TaxableAmt";

                        dgvORDER.Columns[9].Name = "GST";
                        dgvORDER.Columns[9].DataPropertyName = "GST";

                        dgvORDER.Columns[10].Name = "DiscPer";
                        dgvORDER.Columns[10].DataPropertyName = "DiscPer";

                        dgvORDER.Columns[11].Name = "DiscAmt";
                        dgvORDER.Columns[11].DataPropertyName = "DiscAmt";

                        dgvORDER.Columns[12].Name = "ActRate";
                        dgvORDER.Columns[12].DataPropertyName = "ActRate";

                        // From here dt is the grid's source until the next lookup, GETRESET or the
                        // edit option unbinds it.
                        dgvORDER.DataSource = dt;
                        dgvORDER.ClearSelection();
                    }

                    if (dgvORDER.Rows.Count > 0)
                    {
                        // The next serial is one past the highest SNo in the grid, so gaps are
                        // kept: serials 1, 2, 5 make the next one 6. Every SNo must convert to an
                        // int for this.
                        int maxoid = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                        maxoid = maxoid + 1;
                        txtSNO.Text = maxoid.ToString();
                    }
                    else
                    {
                        txtSNO.Text = "1";
                    }

                    // Sums the loaded lines into the shared gst and taxableamt fields; the total
                    // boxes themselves are filled from the saved header below, not from these
                    // sums.
                    gst = 0;
                    taxableamt = 0;
                    for (int j = 0; j < dgvORDER.Rows.Count; j++)
                    {
                        gst = gst + Convert.ToDouble(dgvORDER[9, j].FormattedValue.ToString());
                        taxableamt = taxableamt + Convert.ToDouble(dgvORDER[8, j].FormattedValue.ToString());
                    }
                    // CustomerName is read as name, hyphen, address, so the customer box shows
                    // both, and GETCURRBAL then looks up the balance with that combined text.
                    strselect = "select CustomerName+'-'+Address as CustomerName,Mobile_No,Address,TransportName,Gross_Amt,Total_Amt,Adv_Amt,Bal_Amt,Tax_Amt,GST,PackingCharge,ForwardingCharge,Misc,BillDate,BillStatus,BillType,SettMode,TotalCase,Remark from PCSNP_BILLPRINT where BillNo=@BillNo and SettType='WP' and Session=@Session";
                    da = new SqlDataAdapter(strselect, con);
                    da.SelectCommand.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                    da.SelectCommand.Parameters.AddWithValue("@Session", session);
                    ds = new DataSet();
                    da.Fill(ds, "PCSNP_BILLPRINT");
                    if (ds.Tables["PCSNP_BILLPRINT"].Rows.Count > 0)
                    {
                        txtCUSTNAME.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["CustomerName"].ToString();
                        txtMOBILENO.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Mobile_No"].ToString();
                        txtADDRESS.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Address"].ToString();
                        txtTRANSPORT.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["TransportName"].ToString();
                        txtTAXAMT.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Tax_Amt"].ToString();
                        txtPCKCHARGE.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["PackingCharge"].ToString();
                        txtFWDCHARGE.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["ForwardingCharge"].ToString();
                        txtGST.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["GST"].ToString();
                        txtGROSSAMT.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Gross_Amt"].ToString();
                        txtNETAMT.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Total_Amt"].ToString();
                        txtADVAMT.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Adv_Amt"].ToString();
                        txtBALAMT.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Bal_Amt"].ToString();
                        cmbESTATUS.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["BillStatus"].ToString();
                        // The stored date is turned back into the 'dd MMMM yyyy' text the date box
                        // holds for new estimates.
                        estimateDATE.Text = Convert.ToDateTime(ds.Tables["PCSNP_BILLPRINT"].Rows[0]["BillDate"]).ToString("dd MMMM yyyy");
                        cmbSMODE.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["SettMode"].ToString();
                        txtNOC.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["TotalCase"].ToString();
                        txtREMARK.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Remark"].ToString();
                        txtMOBILENO.Text = ds.Tables["PCSNP_BILLPRINT"].Rows[0]["Mobile_No"].ToString();
                        // Runs after txtCUSTNAME is filled, since it reads the customer from that
                        // box.
                        GETCURRBAL();
                    }
                    else
                    {
                        // No header for this number: the boxes go back to the same defaults the
                        // edit option sets, and the balance label to 0.00.
                        txtCUSTNAME.Text = "";
                        txtMOBILENO.Text = "";
                        txtADDRESS.Text = "";
                        txtTRANSPORT.Text = "";
                        txtTAXAMT.Text = "";
                        txtPCKCHARGE.Text = "0.00";
                        txtFWDCHARGE.Text = "0.00";
                        txtGST.Text = "";
                        txtGROSSAMT.Text = "";
                        txtNETAMT.Text = "";
                        txtADVAMT.Text = "";
                        txtBALAMT.Text = "";
                        txtNOC.Text = "";
                        txtREMARK.Text = "";
                        cmbESTATUS.Text = "Paid";
                        lblBALANCE.Text = "0.00";
                    }
                }                
            }
            catch (SqlException sqlex)
            {
                MessageBox.Show(sqlex.Message.ToString());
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

        private void ESTIMATEOTHER_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        /// <summary>
        /// Yes loads the clicked line into the entry boxes and remembers its row in index, so the
        /// next Add overwrites it; No deletes the line, rebuilds the totals and renumbers the
        /// serials; Cancel does nothing.
        /// </summary>
        private void dgvORDER_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                //--------MESSAGE BOX COMES WHILE CLICKING DATAGRIDVIEW ROW HEADER----------
                DialogResult dr = MessageBox.Show("What you want to do ?", "Modify/Delete Particular", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                //------------IF YES IS CLICKED, PARTICULAR NAME, BOX, QTY, UOM, RATE IS TO BE TRANSFER TO TEXTBOX "TO BE MODIFY"---------
                if (dr == DialogResult.Yes)
                {
                    index = -1;
                    index = dgvORDER.CurrentCell.RowIndex;
                    txtPARTICULAR.Focus();
                    txtPARTICULAR.Text = dgvORDER[1, e.RowIndex].Value.ToString();
                    // The rate box gets column 12 (ActRate), not column 5; btnADD_Click writes the
                    // entered rate into both, so either gives the same value for lines entered
                    // here.
                    txtRATE.Text = dgvORDER[12, e.RowIndex].Value.ToString();
                    txtBOX.Text = dgvORDER[2, e.RowIndex].Value.ToString();
                    cmbUOM.Text = dgvORDER[4, e.RowIndex].Value.ToString();
                    txtQUANTITY.Text = dgvORDER[3, e.RowIndex].Value.ToString();
                    cmbGST.Text = dgvORDER[7, e.RowIndex].Value.ToString();
                }
                //--------------if NO is cliked getting down the amt from gross amt --const tax from TAXAMT ---- DELETE THE PARTICULAR NAME=====
                if (dr == DialogResult.No)
                {
                    // count starts the renumbering loop below at 1.
                    count = 1;
                    // A reopened estimate's grid is bound, so the line leaves its table (where
                    // btnADD_Click adds lines too); an unbound grid loses the row itself.
                    if (dgvORDER.DataSource is DataTable) ((DataTable)dgvORDER.DataSource).Rows.RemoveAt(e.RowIndex); else dgvORDER.Rows.RemoveAt(e.RowIndex);
                    //---------------------------------RESETING THE NO FROM 1-----------
                    gst = 0;
                    taxableamt = 0;
                    for (int j = 0; j < dgvORDER.Rows.Count; j++)
                    {
                        gst = gst + Convert.ToDouble(dgvORDER[9, j].FormattedValue.ToString());
                        taxableamt = taxableamt + Convert.ToDouble(dgvORDER[8, j].FormattedValue.ToString());
                    }
                    // Totals are rebuilt from the remaining rows rather than subtracted, so gross
                    // stays equal to taxable amount plus GST: 1000.00 taxable and 180.00 GST give
                    // 1180.00. GETTOTAL then brings the net amount and balance up to date.
                    txtTAXAMT.Text = taxableamt.ToString("0.00");
                    txtGST.Text = gst.ToString("0.00");
                    txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
                    GETTOTAL();

                    // Serials are rewritten 1, 2, 3 in grid order, so a deleted line leaves no
                    // gap: deleting the second of 1, 2, 3 gives 1, 2. On a bound grid the new
                    // values go into the DataTable's SNo column.
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        dgvORDER.Rows[i].Cells[0].Value = count.ToString();
                        count++;
                        //-----------------SNO INCREMENTED AFTER DELETING THE PARTICULAR -------
                        txtSNO.Text = count.ToString();
                    }
                    // An empty grid has no highest serial (Max over no rows throws), so the serial
                    // restarts at 1 instead.
                    if (Convert.ToInt32(dgvORDER.Rows.Count.ToString()) == 0)
                    {
                        txtSNO.Text = "1";
                    }
                    else
                    {
                        int maxoid = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                        maxoid = maxoid + 1;
                        txtSNO.Text = maxoid.ToString();
                    }
                    txtPARTICULAR.Focus();
                }
            }
            catch (SqlException sqlex)
            {
                MessageBox.Show(sqlex.Message.ToString());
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
        /// State shared by every handler. con is the single connection; da, ds, dt and cmd are
        /// created again by each query, so a method cannot count on them still holding an earlier
        /// result.
        /// </summary>
        SqlConnection con;
        SqlCommand cmd, cmdBID, cmdRID;
        SqlDataAdapter da;
        DataSet ds;
        DataTable dt;
        SqlDataReader reader;
        /// <summary>
        /// session and firm come from appSettings at load and are stored with every row; date is
        /// the load day as text, passed to CUSTCHECK; esttype is WP for the report; price holds the
        /// rate text inside btnADD_Click.
        /// </summary>
        string session, firm, date, esttype, price;
        /// <summary>
        /// Settlement fields IUPBILL fills before it writes the print header: the mode code and
        /// description, and the amount columns, each as text with two decimals.
        /// </summary>
        string getsettmode, settmode, cashpayment, bchand1, ccredit, custcredit, custgrcredit, cheque, tranamt, paytm, settamount, advamt, prefno;
        /// <summary>
        /// Tax settings GetTAX reads for the chosen code and GETCALCULATE consumes; they keep their
        /// values between lines until the next GetTAX call.
        /// </summary>
        string cumtype, taxon, taxon1, stax, taxtype;
        /// <summary>
        /// vat and roundtax are the code's rate and rounding threshold; calTaxAmt and calVAT are
        /// GETCALCULATE's results for one line; value is the tax before rounding and values its
        /// paise as a number; tvalue is the line value, rate times quantity.
        /// </summary>
        double vat, roundtax, calTaxAmt, calVAT, value, values, tvalue;
        /// <summary>
        /// gst and taxableamt are grid sums shared by GETTOTAL and the grid handlers; getbox and
        /// getqty hold a matching row's boxes and quantity, totbox and totqty the merged amounts in
        /// btnADD_Click.
        /// </summary>
        double gst, taxableamt, getbox, getqty, totbox, totqty;
        /// <summary>
        /// count is the running serial for renumbering after a delete; rowindex is the matching row
        /// found in btnADD_Click, -1 for none; row is the index of a newly added unbound row.
        /// </summary>
        int count, rowindex, row;
        // -1 means no grid row is picked for modifying, so btnADD_Click adds a line.
        int index = -1;

        public ESTIMATEOTHER()
        {
            // The connection exists before any handler can run.
            con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["ESTIMATE"].ConnectionString);
            InitializeComponent();
        }

        /// <summary>
        /// Reads the session and firm, fills the settlement and tax-code lists, and checks the
        /// new-estimate option last, because the reset that checking triggers needs session for the
        /// number preview and the suggestion lists.
        /// </summary>
        private void ESTIMATEOTHER_Load(object sender, EventArgs e)
        {
            try
            {
                session = System.Configuration.ConfigurationManager.AppSettings["Session"];
                firm = System.Configuration.ConfigurationManager.AppSettings["Firm"];
                date = DateTime.Now.ToString("dd MMMM yyyy");
                esttype = "WP";
                // SqlDataAdapter.Fill opens a closed connection itself and closes it again, so
                // these reads need no explicit Open.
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
                // Checking the new-estimate option runs its handler, which sets the date and
                // resets the form with a fresh reference number.
                rbtnCRORDER.Checked = true;
            }
            catch (SqlException sqlex)
            {
                MessageBox.Show(sqlex.Message.ToString());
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
        /// Adds the entered line to dgvORDER, or updates one, as ESTIMATE does: a row picked
        /// through its header (index) is overwritten; a row with the same particular, unit, tax
        /// code and rate gets the boxes and quantity added; otherwise a new row is appended, to
        /// the DataTable when the grid shows a reopened estimate. Then the totals are rebuilt.
        /// </summary>
        private void btnADD_Click(object sender, EventArgs e)
        {
            try
            {
                // Particular, quantity, rate and tax code are required and checked in that order,
                // with focus sent to the first one missing; the box count may be left empty.
                if (String.IsNullOrEmpty(txtPARTICULAR.Text.Trim()))
                {
                    MessageBox.Show("PARTICULAR SHOULD NOT EMPTY");
                    txtPARTICULAR.Focus();
                }
                else if (String.IsNullOrEmpty(txtQUANTITY.Text.Trim()))
                {
                    MessageBox.Show("QUANTITY SHOULD NOT EMPTY");
                    txtQUANTITY.Focus();
                }
                else if (String.IsNullOrEmpty(txtRATE.Text.Trim()))
                {
                    MessageBox.Show("AMOUNT SHOULD NOT EMPTY");
                    txtRATE.Focus();
                }
                else if (String.IsNullOrEmpty(cmbGST.Text.Trim()))
                {
                    MessageBox.Show("TAX SHOULD NOT EMPTY");
                    cmbGST.Focus();
                }
                else
                {
                    // An empty box counts as 0, because a merge adds boxes with Convert.ToDouble.
                    if (String.IsNullOrEmpty(txtBOX.Text.Trim())) txtBOX.Text = "0";
                    rowindex = -1;
                    // Looks for a row with the same particular, unit, tax code and rate. The loop
                    // does not stop at a match, so with several matching rows the last one wins.
                    // Matching is on text, so a rate typed as 100 does not match a row showing
                    // 100.00.
                    foreach (DataGridViewRow row in dgvORDER.Rows)
                    {
                        if (row.Cells[1].Value.ToString().Equals(txtPARTICULAR.Text.Trim()) && row.Cells[4].FormattedValue.ToString().Equals(cmbUOM.Text.Trim()) &&
                            row.Cells[7].FormattedValue.ToString().Equals(cmbGST.Text.Trim()) && row.Cells[12].FormattedValue.ToString().Equals(txtRATE.Text.Trim()))
                        {
                            rowindex = row.Index;
                            getbox = Convert.ToDouble(dgvORDER.Rows[rowindex].Cells[2].FormattedValue.ToString());
                            getqty = Convert.ToDouble(dgvORDER.Rows[rowindex].Cells[3].FormattedValue.ToString());
                        }
                    }
                    price = txtRATE.Text.Trim();
                    // A row picked for modifying takes priority over a matching row, so editing a
                    // line never merges it into another one.
                    if (index != -1)
                    {
                        // GetTAX must run before GETCALCULATE, which reads the settings it sets.
                        // Example: rate 50 and quantity 12 give a line value of 600, which
                        // GETCALCULATE then splits into taxable amount and tax.
                        tvalue = Convert.ToDouble(price) * Convert.ToDouble(txtQUANTITY.Text.Trim());
                        GetTAX();
                        GETCALCULATE(tvalue);
                        // Column 0 (SNo) and the discount columns 10 and 11 keep their old values;
                        // everything else is taken from the entry boxes.
                        dgvORDER[1, index].Value = txtPARTICULAR.Text.Trim();
                        dgvORDER[2, index].Value = txtBOX.Text.Trim();
                        dgvORDER[3, index].Value = txtQUANTITY.Text.Trim();
                        dgvORDER[4, index].Value = cmbUOM.Text.Trim();
                        dgvORDER[5, index].Value = txtRATE.Text.Trim();
                        dgvORDER[6, index].Value = tvalue;
                        dgvORDER[7, index].Value = cmbGST.Text.Trim();
                        dgvORDER[8, index].Value = Math.Round(calTaxAmt, 2);
                        dgvORDER[9, index].Value = Math.Round(calVAT, 2);
                        dgvORDER[12, index].Value = txtRATE.Text.Trim();
                    }
                    else if (rowindex != -1)
                    {
                        // The whole merged quantity is priced again at the current rate.
                        totqty = getqty + Convert.ToDouble(txtQUANTITY.Text.Trim());
                        // Example: a row with 2 boxes and 10 pieces plus an entry of 1 box and 5
                        // pieces becomes 3 boxes and 15 pieces, priced at 15 times the rate. The
                        // rate column stays as it is, since the match required the same rate.
                        totbox = getbox + Convert.ToDouble(txtBOX.Text.Trim());
                        tvalue = Convert.ToDouble(price) * totqty;
                        GetTAX();
                        GETCALCULATE(tvalue);
                        dgvORDER[2, rowindex].Value = totbox;
                        dgvORDER[3, rowindex].Value = totqty;
                        dgvORDER[6, rowindex].Value = tvalue;
                        dgvORDER[8, rowindex].Value = Math.Round(calTaxAmt, 2);
                        dgvORDER[9, rowindex].Value = Math.Round(calVAT, 2);
                    }
                    else
                    {
                        // A new line: its value, taxable amount and tax are worked out the same
                        // way as in the two branches above before the row is created.
                        tvalue = Convert.ToDouble(price) * Convert.ToDouble(txtQUANTITY.Text.Trim());
                        GetTAX();
                        GETCALCULATE(tvalue);
                        // A reopened estimate is bound to a DataTable, where Rows.Add on the grid
                        // throws, so the line goes into the table.
                        if (dgvORDER.DataSource is DataTable)
                        {
                            DataRow dr = ((DataTable)dgvORDER.DataSource).NewRow();
                            dr["SNo"] = txtSNO.Text.Trim();
                            dr["Particular"] = txtPARTICULAR.Text.Trim();
                            dr["Box"] = txtBOX.Text.Trim();
                            dr["PCS"] = txtQUANTITY.Text.Trim();
                            dr["UOM"] = cmbUOM.Text.Trim();
                            dr["Rate"] = txtRATE.Text.Trim();
                            dr["Total"] = tvalue.ToString("0.00");
                            dr["TaxCode"] = cmbGST.Text.Trim();
                            dr["TaxableAmt"] = Math.Round(calTaxAmt, 2);
                            dr["GST"] = Math.Round(calVAT, 2);
                            dr["DiscPer"] = "0.00";
                            dr["DiscAmt"] = "0.00";
                            dr["ActRate"] = txtRATE.Text.Trim();
                            ((DataTable)dgvORDER.DataSource).Rows.Add(dr);
                        }
                        else
                        {
                            // An unbound grid gets a blank row filled cell by cell, with the
                            // discount columns at 0.00 as in the DataTable branch.
                            dgvORDER.Rows.Add();
                            row = dgvORDER.Rows.Count - 1;
                            dgvORDER[0, row].Value = txtSNO.Text.Trim();
                            dgvORDER[1, row].Value = txtPARTICULAR.Text.Trim();
                            dgvORDER[2, row].Value = txtBOX.Text.Trim();
                            dgvORDER[3, row].Value = txtQUANTITY.Text.Trim();
                            dgvORDER[4, row].Value = cmbUOM.Text.Trim();
                            dgvORDER[5, row].Value = txtRATE.Text.Trim();
                            dgvORDER[6, row].Value = tvalue;
                            dgvORDER[7, row].Value = cmbGST.Text.Trim();
                            dgvORDER[8, row].Value = Math.Round(calTaxAmt, 2);
                            dgvORDER[9, row].Value = Math.Round(calVAT, 2);
                            dgvORDER[10, row].Value = "0.00";
                            dgvORDER[11, row].Value = "0.00";
                            dgvORDER[12, row].Value = txtRATE.Text.Trim();
                        }
                        // The serial advances only when a line is appended, to one past the
                        // highest serial in the grid; modifying or merging keeps it.
                        int sno = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                        sno++;
                        txtSNO.Text = sno.ToString();
                    }
                    // Totals are rebuilt on every path. The entry boxes are then cleared and index
                    // reset so the next entry is a fresh line; unit and tax code stay selected for
                    // it.
                    GETTOTAL();
                    dgvORDER.ClearSelection();
                    txtPARTICULAR.Text = "";
                    txtBOX.Text = "";
                    txtQUANTITY.Text = "";
                    txtRATE.Text = "";
                    index = -1;
                    txtPARTICULAR.Focus();
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception d)
            {
                MessageBox.Show(d.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Rebuilds the taxable amount, GST and gross amount from the grid, then the net amount
        /// (gross + packing + forwarding) and the balance (net - advance).
        /// </summary>
        private void GETTOTAL()
        {
            try
            {
                gst = 0;
                taxableamt = 0;
                for (int k = 0; k < dgvORDER.Rows.Count; k++)
                {
                    // Columns 9 (GST) and 8 (taxable amount) of every row are summed from their
                    // displayed text; a cell that does not convert ends the method in the catch
                    // with the boxes unchanged.
                    gst = gst + Convert.ToDouble(dgvORDER[9, k].FormattedValue.ToString());
                    taxableamt = taxableamt + Convert.ToDouble(dgvORDER[8, k].FormattedValue.ToString());
                }
                txtTAXAMT.Text = taxableamt.ToString("0.00");
                txtGST.Text = gst.ToString("0.00");
                txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
                // Example: lines with taxable 1000.00 and 500.00 and GST 180.00 and 90.00 give
                // gross 1770.00; packing 50.00 and forwarding 30.00 make the net 1850.00. An empty
                // charge box fails the conversion and leaves net and balance as they were.
                txtNETAMT.Text = (taxableamt + gst + Convert.ToDouble(txtPCKCHARGE.Text.Trim()) + Convert.ToDouble(txtFWDCHARGE.Text.Trim())).ToString("0.00");
                // The balance is taken from the net text just written, so both use the same
                // rounded figure: a net of 1850.00 and an advance of 850.00 leave 1000.00.
                txtBALAMT.Text = (Convert.ToDouble(txtNETAMT.Text) - Convert.ToDouble(txtADVAMT.Text.Trim())).ToString("0.00");
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Packing, forwarding and advance take digits and one decimal point.
        /// </summary>
        private void txtAMOUNT_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits, control keys and one decimal point are let through, the same rule as the
            // gross box: typing 1, point, 2, point, 5 gives 1.25.
            if (e.KeyChar == '.')
            {
                if (((TextBox)sender).Text.Contains("."))
                {
                    e.Handled = true;
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// An empty packing, forwarding or advance box becomes 0.00; then net amount and balance
        /// are worked out again.
        /// </summary>
        private void txtAMOUNT_Leave(object sender, EventArgs e)
        {
            try
            {
                TextBox txtAMOUNT = (TextBox)sender;
                if (string.IsNullOrEmpty(txtAMOUNT.Text.Trim()))
                {
                    txtAMOUNT.Text = "0.00";
                }
                else
                {
                    // Example: 50 becomes 50.00, and GETTOTAL then recomputes net and balance, so
                    // leaving the advance box updates the balance at once.
                    txtAMOUNT.Text = Convert.ToDouble(txtAMOUNT.Text.Trim()).ToString("0.00");
                }
                GETTOTAL();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the tax settings of the code in cmbGST from PCSNP_TAX for GETCALCULATE. An
        /// unknown code is taken as no tax, so a line never keeps the previous line's amounts.
        /// </summary>
        private void GetTAX()
        {
            try
            {
                // The settings go into the shared tax fields rather than being returned; only the
                // first row found for the code is used.
                string strtax = "select CumType,TaxOn,TaxOn1,STax,TaxType,VAT,RoundTax from PCSNP_TAX where TaxCode=@TaxCode";
                da = new SqlDataAdapter(strtax, con);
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
                    taxtype = dr["TaxType"].ToString();
                    vat = Convert.ToDouble(dr["VAT"].ToString());
                    roundtax = Convert.ToDouble(dr["RoundTax"].ToString());
                }
                else
                {
                    // The fallback leaves taxon1, taxtype and roundtax as the previous code set
                    // them, but with Extra on the plain value they are not read. Example: a line
                    // worth 600 with an unknown code gets taxable 600 and tax 0.
                    cumtype = "Percentage";
                    taxon = "On Value";
                    stax = "Extra";
                    vat = 0;
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// The tax split of ESTIMATE.GETCALCULATE, cut to the two amounts this screen keeps:
        /// calTaxAmt and calVAT, from the line value and the settings GetTAX read. "On Tax" splits
        /// the main tax by its second basis; the second and third taxes ESTIMATE works out
        /// (calVAT1, calVAT2) are shown and saved nowhere, so they are left out. Only
        /// "Percentage" is handled; otherwise, as there, the amounts keep what the previous call
        /// left in them.
        /// </summary>
        private void GETCALCULATE(double tvalue)
        {
            try
            {
                // Example: TaxOn "On Tax" with TaxOn1 "On Value" is worked out as "On Value".
                string taxbasis = taxon;
                if (taxon == "On Tax")
                {
                    taxbasis = taxon1;
                }
                // Any other basis leaves calTaxAmt and calVAT untouched, as a non-percentage type
                // does.
                if (cumtype == "Percentage" && (taxbasis == "On Value" || taxbasis == "On Discounted Value"))
                {
                    if (stax == "Extra")
                    {
                        // Extra tax is added on top, so the whole line value is taxable. Example:
                        // 1000 at a rate of 18 gives calTaxAmt 1000 and value 180; on the plain
                        // value calVAT is 180, on the discounted value it is set by the rounding
                        // step below.
                        calTaxAmt = (tvalue);
                        value = calTaxAmt * vat / 100;
                        if (taxbasis == "On Value")
                        {
                            calVAT = value;
                        }
                    }
                    if (stax == "Inclusive")
                    {
                        // Inclusive tax is taken out of the value. Example: 1180 at a rate of 18
                        // gives 1180 / 118 × 100 = 1000 taxable and 1000 × 18 / 100 = 180 tax,
                        // which add back up to 1180.
                        calTaxAmt = tvalue / (100 + vat) * 100;
                        calVAT = calTaxAmt * vat / 100;
                        value = calVAT;
                    }
                    // An inclusive tax, and an extra one on the discounted value, is rounded by its
                    // paise: Low and Both go down below roundtax, Both and High go up from it.
                    if (stax == "Inclusive" || (stax == "Extra" && taxbasis == "On Discounted Value"))
                    {
                        // The paise are the two digits after the point of the amount formatted to
                        // 0.00, read as a number from 0 to 99. Example: 180.45 gives 45; with
                        // taxtype Both and roundtax 50 the tax becomes 180, while 180.60 would
                        // become 181. Only calVAT is rounded; calTaxAmt keeps its value.
                        string[] sarray = value.ToString("0.00").Split('.');
                        values = Convert.ToDouble(sarray[1]);
                        if ((taxtype == "Low" || taxtype == "Both") && values < roundtax)
                        {
                            calVAT = Math.Floor(value);
                        }
                        else if ((taxtype == "Both" || taxtype == "High") && values >= roundtax)
                        {
                            calVAT = Math.Ceiling(value);
                        }
                        else
                        {
                            // A taxtype outside Low, Both and High, or paise on the side of
                            // roundtax its type does not round, keeps the unrounded amount.
                            calVAT = value;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception a)
            {
                MessageBox.Show(a.Message.ToString());
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// The checks stop at the first failure, as in the sibling screens. The balance is read
        /// before the estimate is written and the customer is saved after it; the reset comes
        /// last because both still read the form.
        /// </summary>
        private void btnSAVE_Click(object sender, EventArgs e)
        {
            try
            {
                // Bill number, customer name, at least one line and gross amount are checked; a
                // failed check shows a tooltip on the box or a message and nothing is saved.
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
                    // A save that failed keeps the screen as it is, so the estimate can be saved again.
                    if (!IUBILL()) return;
                    CUSTCHECK();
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
                con.Close();
            }
        }

        /// <summary>
        /// Same checks as saving. Only a new estimate is printed: IUPBILL writes it to the print
        /// tables and prints it, then its print rows are deleted, so printing the same number
        /// again does not double its lines.
        /// </summary>
        private void btnPRINT_Click(object sender, EventArgs e)
        {
            try
            {
                if (String.IsNullOrEmpty(txtORDERNO.Text.Trim()))
                {
                    tooltip.ToolTipTitle = "EMPTY";
                    tooltip.Show("BILL NO. SHOULDN'T EMPTY", txtORDERNO);
                    txtORDERNO.Focus();
                }
                else if (String.IsNullOrEmpty(txtCUSTNAME.Text.Trim()))
                {
                    tooltip.ToolTipTitle = "EMPTY";
                    tooltip.Show("CUSTOMER NAME SHOULDN'T EMPTY", txtCUSTNAME);
                    txtCUSTNAME.Focus();
                }
                else if (dgvORDER.Rows.Count < 1)
                {
                    MessageBox.Show("ATLEAST ONE ITEM SHOULD BE IN ORDER");
                }
                else if (String.IsNullOrEmpty(txtGROSSAMT.Text.Trim()))
                {
                    tooltip.ToolTipTitle = "EMPTY";
                    tooltip.Show("GROSS AMOUNT SHOULDN'T EMPTY", txtGROSSAMT);
                    txtGROSSAMT.Focus();
                }
                else if (rbtnCRORDER.Checked == true)
                {
                    GETCURRBAL();
                    // A print that could not be written keeps the screen as it is.
                    if (!IUPBILL()) return;
                    // IUPBILL has already opened the report, which reads its rows before Show
                    // returns, so deleting the print rows afterwards does not empty the open
                    // report.
                    CUSTCHECK();
                    EDELETE();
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
        /// Hands out the next number of the 'ESTIMATE NET' series into txtORDERNO and advances the
        /// series; this screen has no bill type and always saves BillType NET.
        /// </summary>
        private void GETCURRBILLSERIES()
        {
            try
            {
                // The stored procedure is given the series name and session and hands the number
                // back through the output parameter @CurrNo, up to 30 characters.
                cmdBID = new SqlCommand("GETCURRBILLSERIES", con);
                cmdBID.CommandType = CommandType.StoredProcedure;
                cmdBID.Parameters.AddWithValue("@Transaction_Description", "ESTIMATE NET");
                cmdBID.Parameters.AddWithValue("@Session", session);
                cmdBID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmdBID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
                // A command, unlike an adapter's Fill, needs the connection opened by hand.
                con.Open();
                cmdBID.ExecuteNonQuery();
                con.Close();
                // Output parameter values stay on the command after the call, so they can be read
                // once the connection is closed.
                txtORDERNO.Text = cmdBID.Parameters["@CurrNo"].Value.ToString();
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
        /// Advances the receipt series whose current number IUBILL read for the day book.
        /// </summary>
        private void GETCURRRECEIPTSERIES()
        {
            try
            {
                cmdRID = new SqlCommand("GETCURRRECEIPTSERIES", con);
                cmdRID.CommandType = CommandType.StoredProcedure;
                cmdRID.Parameters.AddWithValue("@Transaction_Description", "Receipt");
                cmdRID.Parameters.AddWithValue("@Session", session);
                // @CurrNo must be declared for the procedure, but its value is not read here; only
                // the advance of the series matters.
                cmdRID.Parameters.Add("@CurrNo", SqlDbType.VarChar, 30);
                cmdRID.Parameters["@CurrNo"].Direction = ParameterDirection.Output;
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

        /// <summary>
        /// Shows the next estimate number without advancing the series; saving takes it with
        /// GETCURRBILLSERIES.
        /// </summary>
        private void REFERENCENO()
        {
            BILLSERIES.REFERENCENO(con, txtORDERNO, "ESTIMATE NET", session);
        }

        /// <summary>
        /// Opens the estimate report for the number in txtORDERNO; the report reads its rows (and
        /// its own header and footer) before Show returns.
        /// </summary>
        private void GETEPRINT()
        {
            try
            {
                REPORT.ESTIMATEPRINT frm = new REPORT.ESTIMATEPRINT();
                // The number box itself, not its text, is handed to the report's BILLDATA through
                // a delPASSBILL delegate, together with esttype, session and firm, before the
                // report is shown.
                new delPASSBILL(frm.BILLDATA).Invoke(txtORDERNO, esttype, session, firm);
                frm.Show();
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
        /// Deletes the print rows of the estimate once it has been printed.
        /// </summary>
        private void EDELETE()
        {
            try
            {
                // Deletes by bill number and session only, so print rows for that number in this
                // session go whatever their settlement type; the line rows go first, then the
                // header row.
                string sqlPRINTBILL = "delete from PCSNP_PRINTBILL where BillNo=@BillNo and Session=@Session";
                cmd = new SqlCommand(sqlPRINTBILL, con);
                cmd.Parameters.AddWithValue("@BillNo", (txtORDERNO.Text.Trim()));
                cmd.Parameters.AddWithValue("@Session", session);
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();

                string sqlPRINTBILLPRINT = "delete from PCSNP_PRINTBILLPRINT where BillNo=@BillNo and Session=@Session";
                cmd = new SqlCommand(sqlPRINTBILLPRINT, con);
                cmd.Parameters.AddWithValue("@BillNo", (txtORDERNO.Text.Trim()));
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
        /// Shows the customer's balance before this estimate (debits less credits, as the sibling
        /// screens show it).
        /// </summary>
        private void GETCURRBAL()
        {
            lblBALANCE.Text = CUSTOMERBALANCE.GETCURRBAL(con, txtCUSTNAME.Text.Trim(), session, firm).ToString("0.00");
        }

        /// <summary>
        /// Offers this session's WP estimate numbers as suggestions in txtORDERNO.
        /// </summary>
        private void GETORDERNO()
        {
            try
            {
                // Only this session's WP headers are offered, one suggestion per header row found.
                da = new SqlDataAdapter("select BillNo from PCSNP_BILLPRINT where SettType='WP' and Session=@Session", con);
                da.SelectCommand.Parameters.AddWithValue("@Session", session);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_BILLPRINT");
                AutoCompleteStringCollection billnos = new AutoCompleteStringCollection();
                foreach (DataRow dr in ds.Tables["PCSNP_BILLPRINT"].Rows)
                {
                    billnos.Add(dr["BillNo"].ToString());
                }
                txtORDERNO.AutoCompleteCustomSource = billnos;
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
        /// Offers the saved customer names as suggestions in txtCUSTNAME.
        /// </summary>
        private void CUSTOMERBIND()
        {
            try
            {
                // Reloaded on every reset, so a customer saved by CUSTCHECK is offered for the
                // next estimate.
                da = new SqlDataAdapter("select CustomerName from PCSNP_CUSTOMER", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_CUSTOMER");
                AutoCompleteStringCollection customers = new AutoCompleteStringCollection();
                foreach (DataRow dr in ds.Tables["PCSNP_CUSTOMER"].Rows)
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
        /// Offers the transport names already used on estimates as suggestions in txtTRANSPORT.
        /// </summary>
        private void TRANSPORTBIND()
        {
            try
            {
                // distinct keeps each transport once; a null TransportName comes out as an empty
                // suggestion.
                da = new SqlDataAdapter("select distinct TransportName from PCSNP_BILLPRINT", con);
                ds = new DataSet();
                da.Fill(ds, "PCSNP_BILLPRINT");
                AutoCompleteStringCollection transports = new AutoCompleteStringCollection();
                foreach (DataRow dr in ds.Tables["PCSNP_BILLPRINT"].Rows)
                {
                    transports.Add(dr["TransportName"].ToString());
                }
                txtTRANSPORT.AutoCompleteCustomSource = transports;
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
        /// Saves this estimate's customer (CUSTOMERCHECK, the same for every screen).
        /// </summary>
        private void CUSTCHECK()
        {
            // date is the day the form was loaded, not the text of the estimate's date box.
            CUSTOMERCHECK.CUSTCHECK(con, txtCUSTNAME.Text.Trim(), txtMOBILENO.Text.Trim(), txtADDRESS.Text.Trim(), date, session, firm);
        }
    }
}
