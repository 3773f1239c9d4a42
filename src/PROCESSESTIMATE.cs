/*
 * Builds the item lines of an estimate in the dgvORDER grid, works out the tax on each line, and
 * then saves and prints the bill. btnADD_Click checks the entry boxes and computes rate times
 * pieces. It then runs GetVAT and GETCALCULATE, which leaves the taxable amount and tax in the
 * shared fields calTaxAmt and calVAT. These go into a new, edited or merged grid row, and columns
 * 7 and 8 are then summed into the totals. btnSPRINT_Click checks the header fields and, if IUBILL
 * succeeds, runs CUSTCHECK, GETPRINT and GETRESET in that order. Each handler closes the shared
 * connection con in its finally block.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using ESTIMATE_SOFTWARE.REPORT;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Linq.Expressions;

namespace ESTIMATE_SOFTWARE
{
    public partial class PROCESSESTIMATE : Form
    {
        /// <summary>
        /// Adds, edits or merges one item line and then rebuilds the bill totals. The grid columns
        /// written are 0 serial, 1 DNO text, 2 boxes, 3 pieces, 4 rate, 5 line value, 6 tax code, 7
        /// taxable amount, 8 tax and 11 a second copy of the rate that is used for matching. The
        /// bound-table branch stores the same values under SNo, DNO, Box, PCS, Rate, Total,
        /// TaxCode, TaxableAmt, GST and ActRate.
        /// </summary>
        private void btnADD_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in order and stop at the first empty box, so one click shows at
                // most one message and moves focus to that box. The box count is not among the
                // required fields.
                if (string.IsNullOrEmpty(txtPCSDOZEN.Text.Trim()))
                {
                    MessageBox.Show("PCS/DOZEN SHOULD NOT EMPTY");
                    txtPCSDOZEN.Focus();
                }
                else if (string.IsNullOrEmpty(txtRATE.Text.Trim()))
                {
                    MessageBox.Show("AMOUNT SHOULD NOT EMPTY");
                    txtRATE.Focus();
                }
                else if(string.IsNullOrEmpty(cmbGST.Text.Trim()))
                {
                    MessageBox.Show("TAX SHOULD NOT EMPTY");
                    cmbGST.Focus();
                }
                else
                {
                    // An empty box counts as 0, because a merge adds boxes with Convert.ToDouble.
                    if (String.IsNullOrEmpty(txtBOX.Text.Trim())) txtBOX.Text = "0";
                    // rowindex is reset so that -1 means no existing line matches this entry.
                    // getbox and getqty are not reset here and are read only when a match sets
                    // rowindex.
                    rowindex = -1;
                    // A line matches when its DNO, tax code and column 11 rate equal the trimmed
                    // entries as text, so a rate typed as 20 does not match a line holding 20.00.
                    // The loop does not break, so when several lines match, the last one wins.
                    foreach (DataGridViewRow dgvrow in dgvORDER.Rows)
                    {
                        if (dgvrow.Cells[1].Value.ToString().Equals(txtDNO.Text.Trim()) && dgvrow.Cells[6].FormattedValue.ToString().Equals(cmbGST.Text.Trim()) && dgvrow.Cells[11].FormattedValue.ToString().Equals(txtRATE.Text.Trim()))
                        {
                            rowindex=dgvrow.Index;
                            getbox= Convert.ToDouble(dgvORDER.Rows[rowindex].Cells[2].FormattedValue.ToString());
                            getqty= Convert.ToDouble(dgvORDER.Rows[rowindex].Cells[3].FormattedValue.ToString());
                        }
                    }
                    // index holds the grid row picked for editing, with -1 meaning none. In edit
                    // mode the chosen row is overwritten with the entry values and no merge or new
                    // row happens, even when another line matches the entry.
                    if (index.ToString()!="" && index != -1)
                    {
                        if (string.IsNullOrEmpty(txtRATE.Text.Trim()))
                        {
                            price = "0";
                        }
                        else
                        {
                            price = txtRATE.Text.Trim();
                        }
                        // The line value is rate times pieces. For example, rate 25 and 12 pieces
                        // give tvalue 300. The box count plays no part in the value.
                        tvalue = Convert.ToDouble(price) * Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                        // GetVAT runs before GETCALCULATE on every path. GETCALCULATE reads vat,
                        // stax, taxon, taxtype and roundtax as they stand when it is called, and
                        // it hands back its results through the fields calTaxAmt and calVAT, not a
                        // return value.
                        GetVAT();
                        
                        GETCALCULATE(tvalue);
                        // Column 0 is not written, so an edited line keeps its serial.
                        dgvORDER[1, index].Value = txtDNO.Text.Trim();      
                        dgvORDER[2, index].Value = txtBOX.Text.Trim();
                        dgvORDER[3, index].Value = txtPCSDOZEN.Text.Trim();
                        dgvORDER[4, index].Value = txtRATE.Text.Trim();
                        // The unrounded tvalue is stored as a number here, while the bound-table
                        // branch stores it as text with two decimals.
                        dgvORDER[5, index].Value = tvalue;
                        dgvORDER[6, index].Value = cmbGST.Text.Trim();
                        // The taxable amount and tax are rounded to two places before they go into
                        // the grid, so the totals below add up the rounded figures.
                        dgvORDER[7, index].Value = Math.Round(calTaxAmt,2);
                        dgvORDER[8, index].Value = Math.Round(calVAT,2);                        
                        dgvORDER[11, index].Value = txtRATE.Text.Trim();
                    }
                    else
                    {
                        // s receives the highest serial found in column 0, so that the next entry
                        // can get the following number.
                        int s = 0;
                        // A matching line exists, so the new entry is merged into it instead of
                        // being added as a second line with the same DNO, tax code and rate.
                        if (rowindex != -1)
                        {
                            if (rbtnEORDER.Checked)
                            {
                                if(rowindex!=-1)
                                {
                                    if (string.IsNullOrEmpty(txtRATE.Text.Trim()))
                                    {
                                        price = "0";
                                    }
                                    else
                                    {
                                        price = txtRATE.Text.Trim();
                                    }
                                    // Merge example: the line holds 2 boxes and 10 pieces, and the
                                    // entry is 1 box and 5 pieces at rate 20. The line becomes 3
                                    // boxes, 15 pieces and tvalue 300. Tax is computed afresh on
                                    // the merged value, not added to the old tax.
                                    totqty = getqty + Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                                    totbox = getbox + Convert.ToDouble(txtBOX.Text.Trim());
                                    tvalue = Convert.ToDouble(price) * totqty;
                                    GetVAT();
                                    GETCALCULATE(tvalue);
                                    dgvORDER[1, rowindex].Value = txtDNO.Text.Trim();
                                    // The merged box and piece counts are stored as numbers, while
                                    // a fresh line stores the text typed into the entry boxes.
                                    dgvORDER[2, rowindex].Value = totbox;
                                    dgvORDER[3, rowindex].Value = totqty;
                                    dgvORDER[4, rowindex].Value = txtRATE.Text.Trim();
                                    dgvORDER[5, rowindex].Value = tvalue;
                                    dgvORDER[6, rowindex].Value = cmbGST.Text.Trim();
                                    dgvORDER[7, rowindex].Value = Math.Round(calTaxAmt, 2);
                                    dgvORDER[8, rowindex].Value = Math.Round(calVAT, 2);
                                    dgvORDER[11, rowindex].Value = txtRATE.Text.Trim();
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(txtRATE.Text.Trim()))
                                    {
                                        price = "0";
                                    }
                                    else
                                    {
                                        price = txtRATE.Text.Trim();
                                    }
                                    tvalue = Convert.ToDouble(price) * Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                                    GetVAT();
                                    GETCALCULATE(tvalue);
                                    DataTable dsum = dgvORDER.DataSource as DataTable;
                                    DataRow drow = dsum.NewRow();
                                        drow["SNo"] = txtSNO.Text.Trim();
                                        drow["DNO"] = txtDNO.Text.Trim();
                                        drow["Box"] = txtBOX.Text.Trim();
                                        drow["PCS"] = txtPCSDOZEN.Text.Trim();
                                        drow["Rate"] = txtRATE.Text.Trim();
                                        drow["Total"] = tvalue.ToString("0.00");
                                        drow["TaxCode"] = cmbGST.Text.Trim();
                                        drow["TaxableAmt"] = Math.Round(calTaxAmt, 2);
                                        drow["GST"] = Math.Round(calVAT, 2);
                                        drow["ActRate"] = txtRATE.Text.Trim();
                                        dsum.Rows.Add(drow);
                                        s=dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                                    s++;
                                    txtSNO.Text = s.ToString();
                                }
                            }
                            else
                            {
                                // Without rbtnEORDER checked, the merge works the same way, adding
                                // boxes and pieces into the matched row and recomputing value and
                                // tax.
                                if (string.IsNullOrEmpty(txtRATE.Text.Trim()))
                                {
                                    price = "0";
                                }
                                else
                                {
                                    price = txtRATE.Text.Trim();
                                }
                                totqty = getqty + Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                                totbox = getbox + Convert.ToDouble(txtBOX.Text.Trim());
                                tvalue = Convert.ToDouble(price) * totqty;
                                GetVAT();
                                GETCALCULATE(tvalue);
                                dgvORDER[1, rowindex].Value = txtDNO.Text.Trim();
                                dgvORDER[2, rowindex].Value = totbox;
                                dgvORDER[3, rowindex].Value = totqty;
                                dgvORDER[4, rowindex].Value = txtRATE.Text.Trim();
                                dgvORDER[5, rowindex].Value = tvalue;
                                dgvORDER[6, rowindex].Value = cmbGST.Text.Trim();
                                dgvORDER[7, rowindex].Value = Math.Round(calTaxAmt, 2);
                                dgvORDER[8, rowindex].Value = Math.Round(calVAT, 2);
                                dgvORDER[11, rowindex].Value = txtRATE.Text.Trim();
                            }                            
                        }
                        else
                        {
                            // No match and rbtnEORDER checked: the grid is bound to a DataTable,
                            // so the line is added as a new DataRow and the grid shows it through
                            // the binding.
                            if (rbtnEORDER.Checked)
                            {
                                if (string.IsNullOrEmpty(txtRATE.Text.Trim()))
                                {
                                    price = "0";
                                }
                                else
                                {
                                    price = txtRATE.Text.Trim();
                                }
                                tvalue = Convert.ToDouble(price) * Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                                GetVAT();
                                GETCALCULATE(tvalue);
                                // This path needs dgvORDER.DataSource to be a DataTable with the
                                // column names used below. Otherwise NewRow or the named
                                // assignments throw, and the catch shows the message.
                                DataTable dsum = dgvORDER.DataSource as DataTable;
                                DataRow drow = dsum.NewRow();
                                drow["SNo"] = txtSNO.Text.Trim();
                                drow["DNO"] = txtDNO.Text.Trim();
                                drow["Box"] = txtBOX.Text.Trim();
                                drow["PCS"] = txtPCSDOZEN.Text.Trim();
                                drow["Rate"] = txtRATE.Text.Trim();
                                // Total is stored as text with two decimals, so 300 becomes
                                // 300.00.
                                drow["Total"] = tvalue.ToString("0.00");
                                drow["TaxCode"] = cmbGST.Text.Trim();
                                drow["TaxableAmt"] = Math.Round(calTaxAmt, 2);
                                drow["GST"] = Math.Round(calVAT, 2);
                                drow["ActRate"] = txtRATE.Text.Trim();
                                dsum.Rows.Add(drow);
                                // The next serial is the largest value in column 0 plus one. For
                                // example, serials 1, 2 and 4 give 5, so gaps left by removed
                                // lines are not filled again. Each cell in column 0 must convert
                                // to an integer.
                                s = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                                s++;
                                txtSNO.Text = s.ToString();
                            }
                            else
                            {
                                // No match and an unbound grid: the row is added directly and
                                // filled cell by cell.
                                if (string.IsNullOrEmpty(txtRATE.Text.Trim()))
                                {
                                    price = "0";
                                }
                                else
                                {
                                    price = txtRATE.Text.Trim();
                                }
                                tvalue = Convert.ToDouble(price) * Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                                GetVAT();
                                GETCALCULATE(tvalue);
                                
                                dgvORDER.Rows.Add();
                                // Count - 1 is the row just added only when the grid keeps no
                                // empty add-new row at its end.
                                row = dgvORDER.Rows.Count - 1;
                                // Column 0 gets the serial shown in txtSNO, and the serial update
                                // below then moves txtSNO on to the next number.
                                dgvORDER[0, row].Value = txtSNO.Text.Trim();
                                dgvORDER[1, row].Value = txtDNO.Text.Trim();
                                dgvORDER[2, row].Value = txtBOX.Text.Trim();
                                dgvORDER[3, row].Value = txtPCSDOZEN.Text.Trim();
                                dgvORDER[4, row].Value = txtRATE.Text.Trim();
                                dgvORDER[5, row].Value = tvalue;
                                dgvORDER[6, row].Value = cmbGST.Text.Trim();
                                dgvORDER[7, row].Value = Math.Round(calTaxAmt, 2);
                                dgvORDER[8, row].Value = Math.Round(calVAT, 2);
                                dgvORDER[11, row].Value = txtRATE.Text.Trim();                                
                                s = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                                s++;
                                txtSNO.Text = s.ToString();
                            }
                        }
                    }
                    // On every path the totals are rebuilt from all grid rows rather than adjusted
                    // by the change, so edits and merges cannot leave them out of step with the
                    // lines.
                    gst = 0;
                    taxableamt = 0;
                    for (int i = 0; i < dgvORDER.Rows.Count; i++)
                    {
                        // Sums the rounded tax in column 8 and the taxable amount in column 7 over
                        // every row. A cell whose formatted text is not a number stops the sum
                        // with an exception, which the catch shows.
                        gst += Convert.ToDouble(dgvORDER[8, i].FormattedValue.ToString());
                        taxableamt += Convert.ToDouble(dgvORDER[7, i].FormattedValue.ToString());
                    }
                    // label18, label19 and the two text boxes show the same two sums. The gross
                    // amount is their total, so taxable 1000.00 and tax 50.00 give 1050.00.
                    label18.Text = taxableamt.ToString("0.00");
                    label19.Text = gst.ToString("0.00");
                    txtTAXAMT.Text = taxableamt.ToString("0.00");
                    txtGST.Text = (gst).ToString("0.00");                    
                    txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
                    // The entry boxes are cleared for the next item, while txtSNO keeps the next
                    // serial. Setting index to -1 ends any edit, so the next click adds or merges.
                    dgvORDER.ClearSelection();
                    txtBOX.Text = "";
                    txtPCSDOZEN.Text = "";
                    txtRATE.Text = "";
                    txtREMARK.Text = "";
                    txtDNO.Text = "";
                    index = -1;
                    txtDNO.Focus();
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
                // Closes the shared connection after each click, errors included.
                // SqlConnection.Close on a connection that is already closed does not throw.
                con.Close();
            }
        }
        /// <summary>
        /// After the grid binds, the default selection is removed so that no row looks picked.
        /// </summary>
        private void dgvORDER_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dgvORDER.ClearSelection();
        }
        /// <summary>
        /// Runs the same summation as the end of btnADD_Click but refreshes only label18 and
        /// label19, leaving txtTAXAMT, txtGST and txtGROSSAMT as they are.
        /// </summary>
        void GETTOTAL()
        {
            try
            {
                // gst and taxableamt are shared fields, so they are zeroed before the loop adds
                // every row into them.
                gst = 0;
                taxableamt = 0;
                for (int i = 0; i < dgvORDER.Rows.Count; i++)
                {
                    gst += Convert.ToDouble(dgvORDER[8, i].FormattedValue.ToString());
                    taxableamt += Convert.ToDouble(dgvORDER[7, i].FormattedValue.ToString());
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
        /// Splits a line value into its taxable amount and tax using the tax settings fields, and
        /// writes calTaxAmt and calVAT, plus calVAT1 and calVAT2 in the On Tax mode. Nothing is
        /// returned. When cumtype is not Percentage, or taxon matches none of the three modes,
        /// nothing is assigned and the fields keep the previous line's values.
        /// </summary>
        void GETCALCULATE(double tvalue)
        {
            try
            {
                if (cumtype == "Percentage")
                {
                    // taxon chooses the mode: On Value, On Discounted Value or On Tax. The three
                    // ifs are separate, but the strings differ, so at most one mode runs.
                    if (taxon == "On Value")
                    {
                        // Extra and Inclusive are tested with separate ifs. Any other stax leaves
                        // calTaxAmt and calVAT untouched in this mode.
                        if (stax == "Extra")
                        {
                            // Extra means the tax comes on top, so the whole value is taxable. For
                            // example, 1000 at vat 5 gives calTaxAmt 1000 and calVAT 50. This
                            // branch applies no rounding.
                            calTaxAmt = tvalue;
                            calVAT = tvalue * vat / 100;
                        }
                        if (stax == "Inclusive")
                        {
                            // Inclusive means the value already contains the tax, so the base is
                            // extracted. For example, 1050 at vat 5 gives 1050 / 105 * 100 = 1000
                            // taxable and 50 tax.
                            calTaxAmt = tvalue / (100 + vat) * 100;
                            calVAT = calTaxAmt * vat / 100;
                            value = calVAT;
                            // values is the two-digit fraction of the tax, read from its text with
                            // two decimals as a whole number from 0 to 99. For example, 47.36
                            // gives 36. roundtax is compared with this number.
                            string[] sp = value.ToString("0.00").Split('.');
                            values = Convert.ToDouble(sp[1]);
                            // Low: below roundtax the tax is cut down to the whole unit, and
                            // otherwise it is left as computed. With roundtax 50, 47.36 becomes 47
                            // and 47.72 stays 47.72.
                            if (taxtype == "Low")
                            {
                                // round expresses the fraction as part of one unit, so 36 gives
                                // 0.36. round1 adds these up over calls and is never cleared in
                                // this method.
                                round = values / 100;
                                round1 = round1 + round;
                                if (values < roundtax)
                                {
                                    calVAT = Math.Floor(value);
                                }
                                else
                                {
                                    calVAT = value;
                                }
                            }
                            else if (taxtype == "Both")
                            {
                                // Both: the tax always ends as a whole number, rounded down below
                                // roundtax and up from roundtax on. With roundtax 50, 47.36 gives
                                // 47 and 47.72 gives 48.
                                round = values / 100;
                                round1 = round1 + round;
                                if (values < roundtax)
                                {
                                    calVAT = Math.Floor(value);
                                }
                                else
                                {
                                    calVAT = Math.Ceiling(value);
                                }
                            }
                            else if (taxtype == "High")
                            {
                                // High: the tax is raised to the next whole unit only from
                                // roundtax on. With roundtax 50, 47.72 gives 48 and 47.36 stays
                                // 47.36.
                                round = values / 100;
                                round1 = round1 + round;
                                if (values >= roundtax)
                                {
                                    calVAT = Math.Ceiling(value);
                                }
                                else
                                {
                                    calVAT = value;
                                }
                            }
                            else
                            {
                                // Any other taxtype leaves the tax unrounded and adds nothing to
                                // round1.
                                calVAT = value;
                            }
                        }
                    }
                    // On Discounted Value takes its base straight from tvalue, the same way as On
                    // Value, and subtracts no discount here. It differs from On Value in that the
                    // Extra case is also rounded by taxtype.
                    if (taxon == "On Discounted Value")
                    {
                        if (stax == "Extra")
                        {
                            calTaxAmt = tvalue;
                            // The fraction is read from the unrounded tax. In these Extra branches
                            // round gets the raw fraction, for example 36, while the Inclusive
                            // branches divide it by 100.
                            value = calTaxAmt * vat / 100;
                            string[] sp = value.ToString("0.00").Split('.');
                            values = Convert.ToDouble(sp[1]);
                            // The Low, Both and High rules are the same as above, applied to
                            // calTaxAmt * vat / 100. For example, 1000 at vat 5 gives 50.00, whose
                            // fraction 0 is below any positive roundtax, so Low and Both floor it
                            // to 50.
                            if (taxtype == "Low")
                            {
                                if (values < roundtax)
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = Math.Floor(calTaxAmt * vat / 100);
                                }
                                else
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = calTaxAmt * vat / 100;
                                }
                            }
                            else if (taxtype == "Both")
                            {
                                if (values < roundtax)
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = Math.Floor(calTaxAmt * vat / 100);
                                }
                                else
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = Math.Ceiling(calTaxAmt * vat / 100);
                                }
                            }
                            else if (taxtype == "High")
                            {
                                if (values >= roundtax)
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = Math.Ceiling(calTaxAmt * vat / 100);
                                }
                                else
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = calTaxAmt * vat / 100;
                                }
                            }
                            else
                            {
                                // Any other taxtype leaves the tax unrounded but still adds the
                                // fraction to round1.
                                round = values;
                                round1 = round1 + round;
                                calVAT = calTaxAmt * vat / 100;
                            }
                        }
                        // Inclusive on this path extracts the base and rounds the tax exactly as
                        // the On Value Inclusive branch does.
                        if (stax == "Inclusive")
                        {
                            calTaxAmt = tvalue / (100 + vat) * 100;
                            calVAT = calTaxAmt * vat / 100;
                            value = calVAT;
                            string[] sp = value.ToString("0.00").Split('.');
                            values = Convert.ToDouble(sp[1]);
                            if (taxtype == "Low")
                            {
                                round = values / 100;
                                round1 = round1 + round;
                                if (values < roundtax)
                                {
                                    calVAT = Math.Floor(value);
                                }
                                else
                                {
                                    calVAT = value;
                                }
                            }
                            else if (taxtype == "Both")
                            {
                                round = values / 100;
                                round1 = round1 + round;
                                if (values < roundtax)
                                {
                                    calVAT = Math.Floor(value);
                                }
                                else
                                {
                                    calVAT = Math.Ceiling(value);
                                }
                            }
                            else if (taxtype == "High")
                            {
                                round = values / 100;
                                round1 = round1 + round;
                                if (values >= roundtax)
                                {
                                    calVAT = Math.Ceiling(value);
                                }
                                else
                                {
                                    calVAT = value;
                                }
                            }
                            else
                            {
                                calVAT = value;
                            }
                        }
                    }
                    // On Tax uses taxon1 to choose the base rule and adds two further amounts:
                    // calVAT1 at rate vat1, never rounded, and calVAT2 at rate vat2, rounded
                    // according to taxod, stax1 and taxtype.
                    if (taxon == "On Tax")
                    {
                        if (taxon1 == "On Value")
                        {
                            if (stax == "Extra")
                            {
                                // calVAT1 is taken from calTaxAmt, which equals tvalue here. For
                                // example, 1000 at vat1 2 gives 20.
                                calTaxAmt = tvalue;
                                calVAT = tvalue * vat / 100;
                                calVAT1 = calTaxAmt * vat1 / 100;
                            }
                            if (stax == "Inclusive")
                            {
                                // calVAT1 uses the extracted base, not tvalue. For example, 1050
                                // at vat 5 and vat1 2 gives base 1000 and calVAT1 20.
                                calTaxAmt = tvalue / (100 + vat) * 100;
                                calVAT = calTaxAmt * vat / 100;
                                calVAT1 = calTaxAmt * vat1 / 100;
                                value = calVAT;
                                string[] sp = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sp[1]);
                                if (taxtype == "Low")
                                {
                                    round = values / 100;
                                    round1 = round1 + round;
                                    if (values < roundtax)
                                    {
                                        calVAT = Math.Floor(value);
                                    }
                                    else
                                    {
                                        calVAT = value;
                                    }
                                }
                                else if (taxtype == "Both")
                                {
                                    round = values / 100;
                                    round1 = round1 + round;
                                    if (values < roundtax)
                                    {
                                        calVAT = Math.Floor(value);
                                    }
                                    else
                                    {
                                        calVAT = Math.Ceiling(value);
                                    }
                                }
                                else if (taxtype == "High")
                                {
                                    round = values / 100;
                                    round1 = round1 + round;
                                    if (values >= roundtax)
                                    {
                                        calVAT = Math.Ceiling(value);
                                    }
                                    else
                                    {
                                        calVAT = value;
                                    }
                                }
                                else
                                {
                                    calVAT = value;
                                }
                            }
                        }
                        // Works like On Discounted Value above, with calVAT1 added from the same
                        // base.
                        if (taxon1 == "On Discounted Value")
                        {
                            if (stax == "Extra")
                            {
                                calTaxAmt = tvalue;
                                value = calTaxAmt * vat / 100;
                                calVAT1 = calTaxAmt * vat1 / 100;
                                string[] sp = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sp[1]);
                                if (taxtype == "Low")
                                {
                                    if (values < roundtax)
                                    {
                                        round = values;
                                        round1 = round1 + round;
                                        calVAT = Math.Floor(calTaxAmt * vat / 100);
                                    }
                                    else
                                    {
                                        round = values;
                                        round1 = round1 + round;
                                        calVAT = calTaxAmt * vat / 100;
                                    }
                                }
                                else if (taxtype == "Both")
                                {
                                    if (values < roundtax)
                                    {
                                        round = values;
                                        round1 = round1 + round;
                                        calVAT = Math.Floor(calTaxAmt * vat / 100);
                                    }
                                    else
                                    {
                                        round = values;
                                        round1 = round1 + round;
                                        calVAT = Math.Ceiling(calTaxAmt * vat / 100);
                                    }
                                }
                                else if (taxtype == "High")
                                {
                                    if (values >= roundtax)
                                    {
                                        round = values;
                                        round1 = round1 + round;
                                        calVAT = Math.Ceiling(calTaxAmt * vat / 100);
                                    }
                                    else
                                    {
                                        round = values;
                                        round1 = round1 + round;
                                        calVAT = calTaxAmt * vat / 100;
                                    }
                                }
                                else
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = calTaxAmt * vat / 100;
                                }
                            }
                            if (stax == "Inclusive")
                            {
                                calTaxAmt = tvalue / (100 + vat) * 100;
                                calVAT = calTaxAmt * vat / 100;
                                calVAT1 = calTaxAmt * vat1 / 100;
                                value = calVAT;
                                string[] sp = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sp[1]);
                                if (taxtype == "Low")
                                {
                                    round = values / 100;
                                    round1 = round1 + round;
                                    if (values < roundtax)
                                    {
                                        calVAT = Math.Floor(value);
                                    }
                                    else
                                    {
                                        calVAT = value;
                                    }
                                }
                                else if (taxtype == "Both")
                                {
                                    round = values / 100;
                                    round1 = round1 + round;
                                    if (values < roundtax)
                                    {
                                        calVAT = Math.Floor(value);
                                    }
                                    else
                                    {
                                        calVAT = Math.Ceiling(value);
                                    }
                                }
                                else if (taxtype == "High")
                                {
                                    round = values / 100;
                                    round1 = round1 + round;
                                    if (values >= roundtax)
                                    {
                                        calVAT = Math.Ceiling(value);
                                    }
                                    else
                                    {
                                        calVAT = value;
                                    }
                                }
                                else
                                {
                                    calVAT = value;
                                }
                            }
                        }
                        // calVAT2 is computed from whatever calTaxAmt the taxon1 step left. If
                        // taxon1 or stax matched nothing, that is still the previous line's base.
                        if (taxod == "Y")
                        {
                            // taxod Y with stax1 Extra rounds calVAT2 by taxtype. round2 gets the
                            // raw fraction, for example 36, and round3 adds these up.
                            if (stax1 == "Extra")
                            {
                                value = calTaxAmt * vat2 / 100;
                                string[] sp = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sp[1]);
                                if (taxtype == "Low")
                                {
                                    if (values < roundtax)
                                    {
                                        round2 = values;
                                        round3 = round3 + round2;
                                        calVAT2 = Math.Floor(calTaxAmt * vat2 / 100);
                                    }
                                    else
                                    {
                                        round2 = values;
                                        round3 = round3 + round2;
                                        calVAT2 = calTaxAmt * vat2 / 100;
                                    }
                                }
                                else if (taxtype == "Both")
                                {
                                    if (values < roundtax)
                                    {
                                        round2 = values;
                                        round3 = round3 + round2;
                                        calVAT2 = Math.Floor(calTaxAmt * vat2 / 100);
                                    }
                                    else
                                    {
                                        round2 = values;
                                        round3 = round3 + round2;
                                        calVAT2 = Math.Ceiling(calTaxAmt * vat2 / 100);
                                    }
                                }
                                else if (taxtype == "High")
                                {
                                    if (values >= roundtax)
                                    {
                                        round2 = values;
                                        round3 = round3 + round2;
                                        calVAT2 = Math.Ceiling(calTaxAmt * vat2 / 100);
                                    }
                                    else
                                    {
                                        round2 = values;
                                        round3 = round3 + round2;
                                        calVAT2 = calTaxAmt * vat2 / 100;
                                    }
                                }
                                else
                                {
                                    round2 = values;
                                    round3 = round3 + round2;
                                    calVAT2 = calTaxAmt * vat2 / 100;
                                }
                            }
                            // stax1 Inclusive computes calVAT2 from calTaxAmt with the same
                            // formula as Extra and then rounds it. round2 here is the fraction
                            // divided by 100.
                            if (stax1 == "Inclusive")
                            {
                                calVAT2 = calTaxAmt * vat2 / 100;
                                value = calVAT2;
                                string[] sp = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sp[1]);
                                if (taxtype == "Low")
                                {
                                    round2 = values / 100;
                                    round3 = round3 + round2;
                                    if (values < roundtax)
                                    {
                                        calVAT2 = Math.Floor(value);
                                    }
                                    else
                                    {
                                        calVAT2 = value;
                                    }
                                }
                                else if (taxtype == "Both")
                                {
                                    round2 = values / 100;
                                    round3 = round3 + round2;
                                    if (values < roundtax)
                                    {
                                        calVAT2 = Math.Floor(value);
                                    }
                                    else
                                    {
                                        calVAT2 = Math.Ceiling(value);
                                    }
                                }
                                else if (taxtype == "High")
                                {
                                    round2 = values / 100;
                                    round3 = round3 + round2;
                                    if (values >= roundtax)
                                    {
                                        calVAT2 = Math.Ceiling(value);
                                    }
                                    else
                                    {
                                        calVAT2 = value;
                                    }
                                }
                                else
                                {
                                    calVAT2 = value;
                                }
                            }
                        }

                        else
                        {
                            // Without taxod Y, an Extra second tax is left unrounded, while an
                            // Inclusive one is still rounded by taxtype below.
                            if (stax1 == "Extra")
                            {
                                calVAT2 = calTaxAmt * vat2 / 100;
                            }
                            if (stax1 == "Inclusive")
                            {
                                calVAT2 = calTaxAmt * vat2 / 100;
                                value = calVAT2;
                                string[] sp = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sp[1]);
                                if (taxtype == "Low")
                                {
                                    round2 = values / 100;
                                    round3 = round3 + round2;
                                    if (values < roundtax)
                                    {
                                        calVAT2 = Math.Floor(value);
                                    }
                                    else
                                    {
                                        calVAT2 = value;
                                    }
                                }
                                else if (taxtype == "Both")
                                {
                                    round2 = values / 100;
                                    round3 = round3 + round2;
                                    if (values < roundtax)
                                    {
                                        calVAT2 = Math.Floor(value);
                                    }
                                    else
                                    {
                                        calVAT2 = Math.Ceiling(value);
                                    }
                                }
                                else if (taxtype == "High")
                                {
                                    round2 = values / 100;
                                    round3 = round3 + round2;
                                    if (values >= roundtax)
                                    {
                                        calVAT2 = Math.Ceiling(value);
                                    }
                                    else
                                    {
                                        calVAT2 = value;
                                    }
                                }
                                else
                                {
                                    calVAT2 = value;
                                }
                            }
                        }
                    }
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
        /// Checks the bill number, the customer name, that the grid has at least one row and the
        /// gross amount, in that order. A tooltip or message is shown for the first one that fails,
        /// and nothing is saved.
        /// </summary>
        private void btnSPRINT_Click(object sender, EventArgs e)
        {
            try
            {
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
                else if (dgvORDER.Rows.Count <= 0)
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
                    // The bill is saved before the customer check and the report. The reset runs
                    // last so the report still reads the bill number from the form before the
                    // fields are cleared. A save that failed keeps the screen as it is.
                    if (!IUBILL()) return;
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
                // The finally block also runs after the early return when IUBILL fails, so the
                // connection is closed on that path too.
                con.Close();
            }
        }
        /// <summary>
        /// Loads the report header, footer and copy count into the fields oheader, ofooter and
        /// ocopies, then opens the estimate report form for the current bill.
        /// </summary>
        void GETPRINT()
        {
            try
            {
                string cmdstr = "select Order_Header,Order_Footer,Order_Copies from PCSNP_REPORTPARAMETER";
                // Fill opens con itself when it is closed and returns it to that state afterwards,
                // so no Open call is needed here.
                da = new SqlDataAdapter(cmdstr, con);
                ds = new DataSet();
                da.Fill(ds);
                // Only the first row of the parameter table is read, even when it holds several.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    oheader = ds.Tables[0].Rows[0]["Order_Header"].ToString();
                    ofooter = ds.Tables[0].Rows[0]["Order_Footer"].ToString();
                    // Order_Copies must be numeric text. Otherwise the conversion throws, the
                    // report form below is not opened and the error is shown.
                    ocopies = Convert.ToInt32(ds.Tables[0].Rows[0]["Order_Copies"].ToString());
                }
                else
                {
                    // With no settings row, the header and footer are empty and one copy is used.
                    oheader = "";
                    ofooter = "";
                    ocopies = 1;
                }

                // The form receives the txtORDERNO control itself along with esttype, session and
                // firm. Show is modeless, so this method and its caller carry on at once while the
                // form stays open.
                ESTIMATECUSTOMER frm = new ESTIMATECUSTOMER();
                frm.BILLDATA(txtORDERNO,esttype,session,firm);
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
        public void SendSMS()
        {
          
        }
    }
}
