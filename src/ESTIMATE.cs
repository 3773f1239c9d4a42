/*
 * Adds line items to an estimate's order grid (dgvORDER), works out each line's taxable amount and
 * tax, keeps running totals, and records new items and customers in SQL Server. btnADD_Click is
 * the main path: it validates the input boxes, then either overwrites the row picked for editing,
 * merges into a matching row, or appends a new row. For each line it calls GetTAX and then
 * GETCALCULATE, which reads the tax settings held in form fields and leaves its results in
 * calTaxAmt and calVAT. It then re-sums grid columns 8 and 9 for the totals and calls ITEMCHECK to
 * add an unseen particular to the item table. The methods share the connection con, the
 * calculation fields and the edit marker index, and each one closes con in its finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Net.Mail;
using ESTIMATE_SOFTWARE.Class;
namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATE : Form
    {
        /// <summary>
        /// Validates the entry boxes, writes one line into dgvORDER, refreshes the totals and
        /// clears the boxes for the next entry. Column layout used throughout: 0 serial, 1
        /// particular, 2 DNO, 3 box, 4 PCS, 5 rate, 6 total, 7 tax code, 8 taxable amount, 9 GST,
        /// 12 the rate used to match rows. Any exception, including a failed number conversion, is
        /// shown in a message box and leaves the grid as it was at the point of failure.
        /// </summary>
        private void btnADD_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in order and stop at the first empty box, which gets focus, so the
                // user fixes one field at a time. Box and DNO are not required.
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
                    // rowindex ends as the index of the last grid row that matches the new entry,
                    // or stays -1 when no row matches.
                    rowindex = -1;
                    foreach (DataGridViewRow row in dgvORDER.Rows)
                    {
                        // A row matches only when the particular, DNO, tax code and rate (column
                        // 12) are all equal as exact, case-sensitive strings after trimming the
                        // boxes. A rate typed as "10" therefore does not match a row holding
                        // "10.00", and the entry becomes a separate line.
                        if (row.Cells[1].Value.ToString().Equals(txtPARTICULAR.Text.Trim()) && row.Cells[2].Value.ToString().Equals(txtDNO.Text.Trim()) &&
                            row.Cells[7].FormattedValue.ToString().Equals(cmbGST.Text.Trim()) && row.Cells[12].FormattedValue.ToString().Equals(txtRATE.Text.Trim()))
                        {
                            rowindex = row.Index;
                            getbox = Convert.ToDouble(dgvORDER.Rows[rowindex].Cells[3].FormattedValue.ToString());
                            getqty = Convert.ToDouble(dgvORDER.Rows[rowindex].Cells[4].FormattedValue.ToString());
                        }
                    }

                    // When index is not -1, a row was picked for editing, and that row is
                    // overwritten with the box values instead of being merged or appended.
                    if (index.ToString() != "" && index != -1)
                    {
                        if (string.IsNullOrEmpty(txtRATE.Text.Trim()))
                        {
                            price = "0";
                        }
                        else
                        {
                            price = txtRATE.Text.Trim();
                        }
                        // The line value is the rate times the PCS count. For example, a rate of
                        // 25 and 12 PCS give tvalue 300.
                        tvalue = Convert.ToDouble(price) * Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                        // GetTAX must run before GETCALCULATE, because GETCALCULATE reads only the
                        // tax settings held in fields and the amounts it writes depend on them.
                        GetTAX();
                        GETCALCULATE(tvalue);
                        // The serial in column 0 is not touched, so an edited row keeps its place
                        // number.
                        dgvORDER[1, index].Value = txtPARTICULAR.Text.Trim();
                        dgvORDER[2, index].Value = txtDNO.Text.Trim();
                        dgvORDER[3, index].Value = txtBOX.Text.Trim();
                        dgvORDER[4, index].Value = txtPCSDOZEN.Text.Trim();
                        dgvORDER[5, index].Value = txtRATE.Text.Trim();
                        dgvORDER[6, index].Value = tvalue;
                        dgvORDER[7, index].Value = cmbGST.Text.Trim();
                        dgvORDER[8, index].Value = Math.Round(calTaxAmt, 2);
                        dgvORDER[9, index].Value = Math.Round(calVAT, 2);
                        dgvORDER[12, index].Value = txtRATE.Text.Trim();
                    }
                    else
                    {
                        int sno = 0;

                        // Merge path: the new box and PCS counts are added to the matched row's
                        // counts, and tax is recomputed on the combined value rather than summed
                        // per entry.
                        if (rowindex != -1)
                        {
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
                                // For example, a row holding 10 PCS and 2 boxes, plus a new entry
                                // of 5 PCS and 1 box at rate 20, gives totqty 15, totbox 3 and
                                // tvalue 300.
                                totqty = getqty + Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                                totbox = getbox + Convert.ToDouble(txtBOX.Text.Trim());
                                tvalue = Convert.ToDouble(price) * totqty;
                                GetTAX();
                                GETCALCULATE(tvalue);
                                dgvORDER[1, rowindex].Value = txtPARTICULAR.Text.Trim();
                                dgvORDER[2, rowindex].Value = txtDNO.Text.Trim();
                                // The merged counts are written as numbers, while the other paths
                                // write the box text, so column 3 can hold either kind of value.
                                dgvORDER[3, rowindex].Value = totbox;
                                dgvORDER[4, rowindex].Value = totqty;
                                dgvORDER[5, rowindex].Value = txtRATE.Text.Trim();
                                dgvORDER[6, rowindex].Value = tvalue;
                                dgvORDER[7, rowindex].Value = cmbGST.Text.Trim();
                                dgvORDER[8, rowindex].Value = Math.Round(calTaxAmt, 2);
                                dgvORDER[9, rowindex].Value = Math.Round(calVAT, 2);
                                dgvORDER[12, rowindex].Value = txtRATE.Text.Trim();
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
                                totqty = getqty + Convert.ToDouble(txtPCSDOZEN.Text.Trim());
                                totbox = getbox + Convert.ToDouble(txtBOX.Text.Trim());
                                tvalue = Convert.ToDouble(price) * totqty;
                                GetTAX();
                                GETCALCULATE(tvalue);
                                dgvORDER[1, rowindex].Value = txtPARTICULAR.Text.Trim();
                                dgvORDER[2, rowindex].Value = txtDNO.Text.Trim();
                                dgvORDER[3, rowindex].Value = totbox;
                                dgvORDER[4, rowindex].Value = totqty;
                                dgvORDER[5, rowindex].Value = txtRATE.Text.Trim();
                                dgvORDER[6, rowindex].Value = tvalue;
                                dgvORDER[7, rowindex].Value = cmbGST.Text.Trim();
                                dgvORDER[8, rowindex].Value = Math.Round(calTaxAmt, 2);
                                dgvORDER[9, rowindex].Value = Math.Round(calVAT, 2);
                                dgvORDER[12, rowindex].Value = txtRATE.Text.Trim();
                            }
                        }
                        else if (rbtnEORDER.Checked)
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
                            GetTAX();
                            GETCALCULATE(tvalue);
                            // If the grid's DataSource is not a DataTable, dt is null and the next
                            // line throws, and the general catch shows the error message.
                            DataTable dt = dgvORDER.DataSource as DataTable;
                            DataRow dr = dt.NewRow();
                            dr["SNo"] = txtSNO.Text.Trim();
                            dr["Particular"] = txtPARTICULAR.Text.Trim();
                            dr["DNO"] = txtDNO.Text.Trim();
                            dr["Box"] = txtBOX.Text.Trim();
                            dr["PCS"] = txtPCSDOZEN.Text.Trim();
                            dr["Rate"] = txtRATE.Text.Trim();
                            // On this path Total is stored as text with two decimals, while the
                            // unbound path stores the raw double.
                            dr["Total"] = tvalue.ToString("0.00");
                            dr["TaxCode"] = cmbGST.Text.Trim();
                            dr["TaxableAmt"] = Math.Round(calTaxAmt, 2);
                            dr["GST"] = Math.Round(calVAT, 2);
                            dr["ActRate"] = txtRATE.Text.Trim();
                            dt.Rows.Add(dr);

                            // The next serial is one past the highest serial in the grid, not the
                            // row count, so gaps left by deleted rows are not reused. txtSNO is
                            // read-only and reset to 1, so every serial cell holds a number.
                            sno = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                            sno++;
                            txtSNO.Text = sno.ToString();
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
                            GetTAX();
                            GETCALCULATE(tvalue);
                            // Unbound path: an empty row is appended, its index is taken as the
                            // last row, and the cells are filled one by one.
                            dgvORDER.Rows.Add();
                            row = dgvORDER.Rows.Count - 1;
                            dgvORDER[0, row].Value = txtSNO.Text.Trim();
                            dgvORDER[1, row].Value = txtPARTICULAR.Text.Trim();
                            dgvORDER[2, row].Value = txtDNO.Text.Trim();
                            dgvORDER[3, row].Value = txtBOX.Text.Trim();
                            dgvORDER[4, row].Value = txtPCSDOZEN.Text.Trim();
                            dgvORDER[5, row].Value = txtRATE.Text.Trim();
                            dgvORDER[6, row].Value = tvalue;
                            dgvORDER[7, row].Value = cmbGST.Text.Trim();
                            dgvORDER[8, row].Value = Math.Round(calTaxAmt, 2);
                            dgvORDER[9, row].Value = Math.Round(calVAT, 2);
                            dgvORDER[12, row].Value = txtRATE.Text.Trim();

                            // The serial is recomputed the same way as on the bound path, from the
                            // highest serial in the grid, and not from txtSNO.
                            sno = dgvORDER.Rows.Cast<DataGridViewRow>().Max(r => Convert.ToInt32(r.Cells[0].Value));
                            sno++;
                            txtSNO.Text = sno.ToString();
                        }
                    }
                    // Totals are rebuilt from every row on each add, not adjusted by the change,
                    // so edits and merges are reflected without tracking old values.
                    gst = 0;
                    taxableamt = 0;
                    for (int k = 0; k < dgvORDER.Rows.Count; k++)
                    {
                        gst = gst + Convert.ToDouble(dgvORDER[9, k].FormattedValue.ToString());

                        taxableamt = taxableamt + Convert.ToDouble(dgvORDER[8, k].FormattedValue.ToString());
                    }
                    label18.Text = taxableamt.ToString("0.00");
                    label19.Text = gst.ToString("0.00");

              
                    // Gross is the taxable total plus the GST total. For example, taxable 300 and
                    // GST 36 give a gross of 336.00.
                    txtTAXAMT.Text=  taxableamt.ToString("0.00");
                    txtGST.Text = gst.ToString("0.00");
                    txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
                    dgvORDER.ClearSelection();
                    // ITEMCHECK reads txtPARTICULAR and txtRATE, so it must run before those boxes
                    // are cleared below.
                    ITEMCHECK();
                    ITEMBIND();             
                    txtPARTICULAR.Text = "";
                    txtBOX.Text = "";
                    txtPCSDOZEN.Text = "";
                    txtRATE.Text = "";
                    txtREMARK.Text = "";
                    txtDNO.Text = "";
                    // Resetting index ends edit mode, so the next add merges or appends instead of
                    // overwriting the same row.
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
                // con is a shared connection that ITEMCHECK opens and closes. Closing it here also
                // covers a failure in the middle of ITEMCHECK.
                con.Close();
            }
        }
        /// <summary>
        /// Re-sums the GST (column 9) and taxable amount (column 8) of every grid row into gst and
        /// taxableamt and shows them in label18 and label19. Unlike btnADD_Click, it does not
        /// update txtTAXAMT, txtGST or txtGROSSAMT.
        /// </summary>
        private void GETTOTAL()
        {
            try
            {
                gst = 0;
                taxableamt = 0;
                for (int k = 0; k < dgvORDER.Rows.Count; k++)
                {
                    gst = gst + Convert.ToDouble(dgvORDER[9, k].FormattedValue.ToString());

                    taxableamt = taxableamt + Convert.ToDouble(dgvORDER[8, k].FormattedValue.ToString());
                }
                label18.Text = taxableamt.ToString("0.00");
                label19.Text = gst.ToString("0.00");              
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
        /// Turns one line value into calTaxAmt (the taxable amount) and calVAT (the tax), plus
        /// calVAT1 and calVAT2 in the "On Tax" mode. It works only from fields set beforehand:
        /// cumtype, taxon, taxon1, stax, stax1, taxod, vat, vat1, vat2, taxtype and roundtax. Each
        /// rounding step adds the dropped or kept paise into round1 or round3, which are never
        /// reset here, so they build up across calls.
        /// </summary>
        private void GETCALCULATE(double tvalue)
        {
            try
            {
                // Only the "Percentage" type computes anything. For any other type, calTaxAmt and
                // calVAT keep the values from the previous call.
                if (cumtype == "Percentage")
                {
                    // The "On Value" cases that follow do the same work as the "On Discounted
                    // Value" ones below, except that the Extra case here does no rounding.
                    if (taxon == "On Value")
                    {
                        if (stax == "Extra")
                        {
                            // Extra means the tax is added on top of the line value: the whole
                            // value is taxable. For example, 1000 at vat 18 gives calVAT 180.
                            calTaxAmt = (tvalue);
                            calVAT = (tvalue) * vat / 100;
                        }
                        if (stax == "Inclusive")
                        {
                            // Inclusive means the tax is already inside the line value and is
                            // backed out. For example, 1180 at vat 18 gives calTaxAmt 1180/118*100
                            // = 1000 and calVAT 180.
                            calTaxAmt = tvalue / (100 + vat) * 100;
                            calVAT = calTaxAmt * vat / 100;
                            value = calVAT;
                            // The tax is formatted to two decimals and split at the point, so
                            // values holds the paise as a whole number from 0 to 99. For example,
                            // 180.37 gives 37. The split expects '.' as the decimal separator of
                            // the current culture.
                            string[] sarray = value.ToString("0.00").Split('.');
                            values = Convert.ToDouble(sarray[1]);
                            // Low: paise below roundtax are dropped and the rest are kept. With
                            // roundtax 50, 180.37 becomes 180, while 180.62 stays 180.62.
                            if (taxtype == "Low")
                            {
                                // The digits become a fraction again: for 12.05, values is 5
                                // and round is .05; round1 accumulates these fractions across
                                // calls.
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
                                // Both: paise below roundtax round down and the rest round up to
                                // the next whole amount. With roundtax 50, 180.37 becomes 180 and
                                // 180.62 becomes 181.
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
                                // High: paise at or above roundtax round up and smaller ones are
                                // kept. With roundtax 50, 180.62 becomes 181, while 180.37 stays
                                // 180.37.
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
                                // Any other rounding type keeps the tax at full precision.
                                calVAT = value;
                            }
                        }
                    }
                    // "On Discounted Value" uses the same Extra and Inclusive formulas as "On
                    // Value", but it also rounds the Extra tax.
                    if (taxon == "On Discounted Value")
                    {
                        if (stax == "Extra")
                        {
                            // The Extra tax is computed into value first so its paise can be read,
                            // and calVAT is then set from the same product, rounded or not.
                            calTaxAmt = (tvalue);
                            value = calTaxAmt * vat / 100;
                            string[] sarray = value.ToString("0.00").Split('.');
                            values = Convert.ToDouble(sarray[1]);
                            if (taxtype == "Low")
                            {
                                if (values < roundtax)
                                {
                                    // Unlike the Inclusive branches, round here receives the paise
                                    // as a whole number (37 for 180.37), not as a fraction, before
                                    // being added to round1.
                                    round = values;
                                    round1 = round1 + round;
                                    // The tax is floored to whole units, so 180.37 becomes 180.
                                    calVAT = Math.Floor(calTaxAmt * vat / 100);
                                }
                                else
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = (calTaxAmt) * vat / 100;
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
                                    calVAT = (calTaxAmt) * vat / 100;
                                }
                            }
                            else
                            {
                                round = values;
                                round1 = round1 + round;
                                calVAT = (calTaxAmt) * vat / 100;
                            }
                        }
                        if (stax == "Inclusive")
                        {
                            // Inclusive here is identical to the Inclusive branch under "On
                            // Value": the tax is backed out of the value, then rounded by taxtype.
                            calTaxAmt = tvalue / (100 + vat) * 100;
                            calVAT = calTaxAmt * vat / 100;
                            value = calVAT;
                            string[] sarray = value.ToString("0.00").Split('.');
                            values = Convert.ToDouble(sarray[1]);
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
                    // "On Tax" works with up to three figures. taxon1 picks how the base tax
                    // calVAT is computed, calVAT1 is a second rate on the same taxable amount, and
                    // calVAT2 is a third rate that is rounded or not depending on taxod.
                    if (taxon == "On Tax")
                    {
                        // If taxon1 is neither "On Value" nor "On Discounted Value", calTaxAmt
                        // keeps its earlier value, and calVAT2 below is computed from it.
                        if (taxon1 == "On Value")
                        {
                            if (stax == "Extra")
                            {
                                calTaxAmt = (tvalue);
                                calVAT = (tvalue) * vat / 100;
                                // calVAT1 is always taken at full precision. At taxable 1000 with
                                // vat1 9, it is 90.
                                calVAT1 = calTaxAmt * vat1 / 100;
                               
                            }
                            if (stax == "Inclusive")
                            {
                                calTaxAmt = tvalue / (100 + vat) * 100;
                                calVAT = calTaxAmt * vat / 100;
                                calVAT1 = calTaxAmt * vat1 / 100;
                                value = calVAT;
                                string[] sarray = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sarray[1]);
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
                        // Same as the "On Discounted Value" logic above, with calVAT1 added next
                        // to it.
                        if (taxon1 == "On Discounted Value")
                        {
                            if (stax == "Extra")
                            {
                                calTaxAmt = (tvalue);
                                value = calTaxAmt * vat / 100;
                                // calVAT1 is computed from the unrounded taxable amount and is
                                // never rounded, unlike calVAT.
                                calVAT1 = calTaxAmt * vat1 / 100;
                                string[] sarray = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sarray[1]);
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
                                        calVAT = (calTaxAmt) * vat / 100;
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
                                        calVAT = (calTaxAmt) * vat / 100;
                                    }
                                }
                                else
                                {
                                    round = values;
                                    round1 = round1 + round;
                                    calVAT = (calTaxAmt) * vat / 100;
                                }
                            }
                            if (stax == "Inclusive")
                            {
                                calTaxAmt = tvalue / (100 + vat) * 100;
                                calVAT = calTaxAmt * vat / 100;
                                calVAT1 = calTaxAmt * vat1 / 100;
                                value = calVAT;
                                string[] sarray = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sarray[1]);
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
                        // calVAT2 is vat2 percent of calTaxAmt, so it depends on the taxon1 branch
                        // having set calTaxAmt first. When taxod is "Y", both Extra and Inclusive
                        // results are rounded. Otherwise only Inclusive is.
                        if (taxod == "Y")
                        {
                            if (stax1 == "Extra")
                            {
                                // The paise of the third tax are read the same way as for calVAT.
                                // For example, 1000 at vat2 2.5 gives 25.00, so values is 0.
                                value = calTaxAmt * vat2 / 100;
                                string[] sarray = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sarray[1]);
                                if (taxtype == "Low")
                                {
                                    if (values < roundtax)
                                    {
                                        // The third tax keeps its own rounding figures, in round2
                                        // and round3, separate from round and round1.
                                        round2 = values;
                                        round3 = round3 + round2;
                                        calVAT2 = Math.Floor(calTaxAmt * vat2 / 100);
                                    }
                                    else
                                    {
                                        round2 = values;
                                        round3 = round3 + round2;
                                        calVAT2 = (calTaxAmt) * vat2 / 100;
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
                                        calVAT2 = (calTaxAmt) * vat2 / 100;
                                    }
                                }
                                else
                                {
                                    round2 = values;
                                    round3 = round3 + round2;
                                    calVAT2 = (calTaxAmt) * vat2 / 100;
                                }
                            }
                            if (stax1 == "Inclusive")
                            {
                                // In this Inclusive case the tax is not backed out of the value:
                                // it is the same vat2 percent of calTaxAmt as in Extra, and only
                                // the rounding differs.
                                calVAT2 = (calTaxAmt) * vat2 / 100;
                                value = calVAT2;
                                string[] sarray = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sarray[1]);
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
                            // Without taxod "Y", an Extra third tax is kept at full precision.
                            if (stax1 == "Extra")
                            {
                                calVAT2 = (calTaxAmt) * vat2 / 100;
                            }
                            if (stax1 == "Inclusive")
                            {
                                // Inclusive without "Y" is still rounded by taxtype, the same way
                                // as under "Y".
                                calVAT2 = (calTaxAmt) * vat2 / 100;
                                value = calVAT2;
                                string[] sarray = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sarray[1]);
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
            catch (Exception a)
            {
                MessageBox.Show(a.Message.ToString());
            }
            finally
            {
                // No query runs in this method, so closing con only repeats the close done by the
                // other methods. It does no harm on a connection that is already closed.
                con.Close();
            }
        }
        private void dgvORDER_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Clears the selection after each data binding, so a freshly bound grid shows no row
            // highlighted.
            dgvORDER.ClearSelection();
        }
        /// <summary>
        /// Adds the particular in txtPARTICULAR to PCSNP_ITEM with txtRATE as its price, unless a
        /// row with that particular already exists. The lookup and the insert are separate steps,
        /// so two screens adding the same new item at once could both insert it. Errors are caught
        /// and not shown, so a database failure does not stop a line from being added.
        /// </summary>
        private void ITEMCHECK()
        {
            try
            {
                con.Open();
                // The particular is passed as a parameter, so quotes or other symbols in the name
                // are sent as data and not as SQL.
                string sqlselect = "select Particular from PCSNP_ITEM where Particular=@Particular";
                cmd = new SqlCommand(sqlselect, con);
                cmd.Parameters.AddWithValue("@Particular", txtPARTICULAR.Text.Trim());
                
                reader = cmd.ExecuteReader();
                // HasRows is read before the connection is closed, because the reader cannot be
                // used once con closes.
                bool itemExists = (reader != null && reader.HasRows);
                // con must be closed before the insert, because the reader opened on it would
                // block a second command on the same connection.
                con.Close();
                if (itemExists == false)
                {
                    // The price is sent as the trimmed rate text, so the database column type
                    // decides how that text is converted.
                    string sqlinsert = "insert into PCSNP_ITEM(Particular,Price)values(@Particular,@Price)";
                    cmd = new SqlCommand(sqlinsert, con);
                    cmd.Parameters.AddWithValue("@Particular", txtPARTICULAR.Text.Trim());
                    cmd.Parameters.AddWithValue("@Price", txtRATE.Text.Trim());
                    
                            con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();
                }
            }
            
            catch(SqlException ex)
            {
                // The exception text is built and discarded, so failures here are silent and the
                // caller carries on to ITEMBIND.
                ex.ToString();
            }
            catch (Exception d)
            {
                d.ToString();
            }
            finally
            {
                // Ensures con is closed whether the lookup, the insert or neither ran, since
                // btnADD_Click and the other methods expect to find it closed.
                con.Close();
            }
        }
        /// <summary>
        /// Saves this estimate's customer (CUSTOMERCHECK, the same for every screen).
        /// </summary>
        private void CUSTCHECK()
        {
            // Passes the trimmed customer name, mobile number and address, together with the
            // form's date, session and firm fields, on the shared connection con.
            CUSTOMERCHECK.CUSTCHECK(con, txtCUSTNAME.Text.Trim(), txtMOBILENO.Text.Trim(), txtADDRESS.Text.Trim(), date, session, firm);
        }

        
    }
}
