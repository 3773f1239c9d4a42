/*
 * Applies an overall discount percentage to every line of the order grid. It recomputes each
 * line's taxable amount and tax under the selected tax mode and fraction-rounding rule, then
 * writes the line figures and the order totals back to the grid, two labels and the total boxes.
 * OVADISC reads each row from fixed grid columns and calls GetTAX for the row before branching on
 * shared fields such as cumtype, taxon, stax, vat and roundtax. It sums the totals in the form
 * fields gst and taxableamt. Key handlers stop typing in three combo boxes, block Tab and
 * Left/Right in the grid, and limit the tax and GST boxes to a decimal number. The print button
 * checks required fields and, when rbtnCRORDER is checked, runs the save, print, delete and reset
 * steps in a fixed order.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Speech.Synthesis;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml.XPath;

namespace ESTIMATE_SOFTWARE
{
    public partial class ESTIMATEWOP : Form
    {
        /// <summary>
        /// Column roles per row: cell 15 is the base amount c, cell 6 the row's own discount
        /// percent, cell 4 a multiplier r, and the form field ovadisc the overall discount percent.
        /// Example: c = 200, cell 6 = 10, ovadisc = 5 gives d = 180, m = 171 and e = 190. With r =
        /// 2, tvalue = 342. The shared connection con is closed in the finally whether the loop
        /// finished or failed.
        /// </summary>
        private void OVADISC()
        {
            try
            {
                // The running totals are zeroed here, so running OVADISC again rebuilds them from
                // the current rows instead of adding to old totals.
                gst = 0;
                taxableamt = 0;
                // c is the base, d the base after the row discount, e the base after the overall
                // discount only, m the base after both discounts, and r the multiplier. s is a
                // per-row deduction that stays zero throughout.
                double c, d, e, m, r;
                double s = 0;
                for (int i = 0; i < dgvORDER.Rows.Count; i++)
                {
                    c = Convert.ToDouble(dgvORDER.Rows[i].Cells[15].FormattedValue.ToString());
                    // discamt is a form field that is overwritten on every pass, so after the loop
                    // it holds only the last row's line-discount amount, as text.
                    discamt = ((c * Convert.ToDouble(dgvORDER.Rows[i].Cells[6].FormattedValue.ToString())) / 100).ToString("0.00");
                    // m below applies ovadisc to d, so the two discounts compound. A 10% row
                    // discount followed by 5% overall takes 200 to 171, not 170.
                    d = (c - ((c * Convert.ToDouble(dgvORDER.Rows[i].Cells[6].FormattedValue.ToString())) / 100));
                    r = Convert.ToDouble(dgvORDER.Rows[i].Cells[4].FormattedValue.ToString());
                    // This is set before GetTAX is called for the same row, so the combo shows
                    // this row's cell 10 text while GetTAX runs. After the loop it holds the last
                    // row's value.
                    cmbGST.Text = dgvORDER.Rows[i].Cells[10].FormattedValue.ToString();
                    // e leaves out the row discount from cell 6. It is written to column 5 only
                    // and does not feed the tax.
                    e = c - (c * ovadisc / 100);

                    m = (d - (d * ovadisc / 100));

                    // m is rounded to two decimals by formatting and parsing before it is
                    // multiplied, so tvalue is built from the shown figure. Example: m = 12.3456
                    // becomes 12.35, and with r = 3 tvalue is 37.05.
                    tvalue = Convert.ToDouble(m.ToString("0.00")) * r;
                    // s is reset for every row and nothing here changes it. So tvalue - s equals
                    // tvalue in the discounted-value branches, and column 14 always gets 0.00.
                    s = 0;

                    // GetTAX runs once per row, before any of the branches below read cumtype,
                    // taxon, taxon1, stax, stax1, taxod, taxtype, vat, vat1, vat2 or roundtax.
                    GetTAX();
                    // Only the "Percentage" mode computes anything. For any other cumtype, or a
                    // taxon or stax matching none of the strings below, calTaxAmt and calVAT are
                    // not assigned. The row then receives whatever values they still hold from the
                    // previous row or an earlier call.
                    if (cumtype == "Percentage")
                    {
                        // "Extra" adds tax on top of tvalue. "Inclusive" treats tvalue as already
                        // containing the tax and backs it out.
                        if (taxon == "On Value")
                        {
                            if (stax == "Extra")
                            {
                                // In this branch the taxable amount is tvalue itself and the tax
                                // is vat percent of it, with no fraction rounding. Example: tvalue
                                // 342 and vat 18 give 61.56.
                                calTaxAmt = tvalue;
                                calVAT = (tvalue * vat / 100);
                            }

                            if (stax == "Inclusive")
                            {
                                // The tax is backed out of tvalue. Example: tvalue 118 and vat 18
                                // give 118 / 118 * 100 = 100 taxable and 18 tax.
                                calTaxAmt = (tvalue / (100 + vat) * 100);
                                calVAT = (calTaxAmt * vat / 100);
                                // value keeps the unrounded tax, and every rounding branch below
                                // starts from it.
                                value = calVAT;

                                // The tax is formatted to two decimals and split on '.', so sep[1]
                                // is the two-digit fraction, 0 to 99. For example, 61.56 gives
                                // values = 56. This needs the formatted string to use '.' as its
                                // decimal separator.
                                String[] sep = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sep[1]);
                                // taxtype picks the rounding rule by comparing the 0-99 fraction
                                // with roundtax. Low floors below roundtax and otherwise keeps the
                                // exact tax. Both floors below and ceils at or above. High ceils
                                // at or above and otherwise keeps it. Example with roundtax 50:
                                // 12.34 becomes 12 under Low and Both and stays 12.34 under High.
                                // 12.67 stays 12.67 under Low and becomes 13 under Both and High.
                                if (taxtype == "Low")
                                {

                                    // In the Inclusive branches, round is the fraction as a
                                    // decimal (56 becomes 0.56) and round1 adds it up. OVADISC
                                    // never resets round1, so it keeps accumulating over every row
                                    // and every call.
                                    round = values / 100;
                                    round1 = round + round1;

                                    if (values < roundtax)
                                    {
                                        // Floor and Ceiling act on value, the unrounded tax, not
                                        // on the two-decimal string.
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
                                    round1 = round + round1;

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
                                    round1 = round + round1;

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

                        // The base is tvalue - s. With s at zero this equals the On Value base,
                        // but unlike On Value the Extra case here also goes through fraction
                        // rounding.
                        if (taxon == "On Discounted Value")
                        {
                            if (stax == "Extra")
                            {
                                calTaxAmt = tvalue - s;
                                // value is used only to read the fraction. Each branch below
                                // recomputes calTaxAmt * vat / 100 for calVAT, which is the same
                                // number.
                                value = (calTaxAmt * vat / 100);

                                String[] sep = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sep[1]);
                                if (taxtype == "Low")
                                {
                                    if (values < roundtax)
                                    {
                                        // In the Extra branches round takes the whole two-digit
                                        // fraction (56, not 0.56) before it is added to round1.
                                        round = (values);
                                        round1 = round1 + round;
                                        calVAT = Math.Floor((calTaxAmt * vat / 100));
                                    }
                                    else
                                    {
                                        round = (values);
                                        round1 = round1 + round;
                                        calVAT = (calTaxAmt * vat / 100);
                                    }
                                }
                                else if (taxtype == "Both")
                                {
                                    if (values < roundtax)
                                    {
                                        round = (values);
                                        round1 = round1 + round;
                                        calVAT = Math.Floor((calTaxAmt * vat / 100));
                                    }
                                    else
                                    {
                                        round = (values);
                                        round1 = round1 + round;
                                        calVAT = Math.Ceiling((calTaxAmt * vat / 100));
                                    }
                                }
                                else if (taxtype == "High")
                                {
                                    if (values >= roundtax)
                                    {
                                        round = (values);
                                        round1 = round1 + round;
                                        calVAT = Math.Ceiling((calTaxAmt * vat / 100));
                                    }
                                    else
                                    {
                                        round = (values);
                                        round1 = round1 + round;
                                        calVAT = (calTaxAmt * vat / 100);
                                    }
                                }
                                else
                                {
                                    round = (values);
                                    round1 = round1 + round;
                                    calVAT = (calTaxAmt * vat / 100);
                                }
                            }

                            if (stax == "Inclusive")
                            {
                                // This is the same back-calculation as the Inclusive case under On
                                // Value, applied to tvalue - s.
                                calTaxAmt = ((tvalue - s) / (100 + vat) * 100);
                                calVAT = (calTaxAmt * vat / 100);
                                value = calVAT;
                                String[] sep = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(sep[1]);
                                if (taxtype == "Low")
                                {

                                    round = values / 100;
                                    round1 = round + round1;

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
                                    round1 = round + round1;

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
                                    round1 = round + round1;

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

                        // Under "On Tax", taxon1 chooses the base for the first tax as in the
                        // cases above, and calVAT1 is vat1 percent of that same calTaxAmt. A
                        // second tax, calVAT2 at rate vat2, follows on that calTaxAmt. taxod
                        // decides whether its Extra case is fraction-rounded; its Inclusive case
                        // is rounded either way.
                        if (taxon == "On Tax")
                        {
                            if (taxon1 == "On Value")
                            {
                                if (stax == "Extra")
                                {
                                    calTaxAmt = tvalue;
                                    calVAT = (tvalue * vat / 100);
                                    // calVAT1 is never fraction-rounded. Like calVAT2, it is not
                                    // written to the grid or the totals in this method.
                                    calVAT1 = (calTaxAmt * vat1 / 100);

                                }
                                if (stax == "Inclusive")
                                {
                                    // Only vat is backed out of tvalue. vat1 is then taken as a
                                    // percentage of that same base.
                                    calTaxAmt = tvalue / (100 + vat) * 100;
                                    calVAT = (calTaxAmt * vat / 100);
                                    calVAT1 = (calTaxAmt * vat1 / 100);
                                    value = calVAT;

                                    String[] sep = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(sep[1]);
                                    if (taxtype == "Low")
                                    {

                                        round = values / 100;
                                        round1 = round + round1;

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
                                        round1 = round + round1;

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
                                        round1 = round + round1;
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

                            if (taxon1 == "On Discounted Value")
                            {
                                if (stax == "Extra")
                                {
                                    // With s at zero, the base here is again tvalue, and calVAT1
                                    // is computed from it before the first tax is rounded.
                                    calTaxAmt = tvalue - s;
                                    value = (calTaxAmt * vat / 100);
                                    calVAT1 = (calTaxAmt * vat1 / 100);
                                    String[] sep = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(sep[1]);
                                    if (taxtype == "Low")
                                    {
                                        if (values < roundtax)
                                        {
                                            round = (values);
                                            round1 = round1 + round;
                                            calVAT = Math.Floor((calTaxAmt * vat / 100));
                                        }
                                        else
                                        {
                                            round = (values);
                                            round1 = round1 + round;
                                            calVAT = (calTaxAmt * vat / 100);
                                        }
                                    }
                                    else if (taxtype == "Both")
                                    {
                                        if (values < roundtax)
                                        {
                                            round = (values);
                                            round1 = round1 + round;
                                            calVAT = Math.Floor((calTaxAmt * vat / 100));
                                        }
                                        else
                                        {
                                            round = (values);
                                            round1 = round1 + round;
                                            calVAT = Math.Ceiling((calTaxAmt * vat / 100));
                                        }
                                    }
                                    else if (taxtype == "High")
                                    {
                                        if (values >= roundtax)
                                        {
                                            round = (values);
                                            round1 = round1 + round;
                                            calVAT = Math.Ceiling((calTaxAmt * vat / 100));
                                        }
                                        else
                                        {
                                            round = (values);
                                            round1 = round1 + round;
                                            calVAT = (calTaxAmt * vat / 100);
                                        }
                                    }
                                    else
                                    {
                                        round = (values);
                                        round1 = round1 + round;
                                        calVAT = (calTaxAmt * vat / 100);
                                    }
                                }

                                if (stax == "Inclusive")
                                {
                                    // vat alone is backed out of tvalue - s, and calVAT1 is vat1
                                    // percent of the result, unrounded.
                                    calTaxAmt = ((tvalue - s) / (100 + vat) * 100);
                                    calVAT = (calTaxAmt * vat / 100);
                                    calVAT1 = (calTaxAmt * vat1 / 100);
                                    value = calVAT;
                                    String[] sep = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(sep[1]);
                                    if (taxtype == "Low")
                                    {

                                        round = values / 100;
                                        round1 = round + round1;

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
                                        round1 = round + round1;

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
                                        round1 = round + round1;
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


                            // When taxod is "Y", the second tax is fraction-rounded for both Extra
                            // and Inclusive. round2 and round3 play the parts that round and
                            // round1 play for the first tax, and round3 is also never reset here.
                            if (taxod == "Y")
                            {
                                if (stax1 == "Extra")
                                {
                                    value = (calTaxAmt * vat2 / 100);
                                    String[] sep = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(sep[1]);
                                    if (taxtype == "Low")
                                    {
                                        if (values < roundtax)
                                        {
                                            // As with the first tax, Extra stores the whole
                                            // two-digit fraction in round2, while the Inclusive
                                            // branches below store it divided by 100.
                                            round2 = (values);
                                            round3 = round3 + round2;
                                            calVAT2 = Math.Floor((calTaxAmt * vat2 / 100));
                                        }
                                        else
                                        {
                                            round2 = (values);
                                            round3 = round3 + round2;
                                            calVAT2 = (calTaxAmt * vat2 / 100);
                                        }
                                    }
                                    else if (taxtype == "Both")
                                    {
                                        if (values < roundtax)
                                        {
                                            round2 = (values);
                                            round3 = round3 + round2;
                                            calVAT2 = Math.Floor((calTaxAmt * vat2 / 100));
                                        }
                                        else
                                        {
                                            round2 = (values);
                                            round3 = round3 + round2;
                                            calVAT2 = Math.Ceiling((calTaxAmt * vat2 / 100));
                                        }
                                    }
                                    else if (taxtype == "High")
                                    {
                                        if (values >= roundtax)
                                        {
                                            round2 = (values);
                                            round3 = round3 + round2;
                                            calVAT2 = Math.Ceiling((calTaxAmt * vat2 / 100));
                                        }
                                        else
                                        {
                                            round2 = (values);
                                            round3 = round3 + round2;
                                            calVAT2 = (calTaxAmt * vat2 / 100);
                                        }
                                    }
                                    else
                                    {
                                        round2 = (values);
                                        round3 = round3 + round2;
                                        calVAT2 = (calTaxAmt * vat2 / 100);
                                    }
                                }

                                if (stax1 == "Inclusive")
                                {
                                    // Even for Inclusive, the second tax is vat2 percent of
                                    // calTaxAmt, with no back-calculation from tvalue; only the
                                    // rounding path differs from Extra.
                                    calVAT2 = (calTaxAmt * vat2 / 100);
                                    value = calVAT2;
                                    String[] sep = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(sep[1]);
                                    if (taxtype == "Low")
                                    {

                                        round2 = values / 100;
                                        round3 = round2 + round3;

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
                                        round3 = round2 + round3;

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
                                        round3 = round2 + round3;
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
                                // Without taxod "Y", the Extra second tax is left unrounded, while
                                // the Inclusive case below is still fraction-rounded.
                                if (stax1 == "Extra")
                                {
                                    calVAT2 = (calTaxAmt * vat2 / 100);
                                }

                                if (stax1 == "Inclusive")
                                {
                                    calVAT2 = (calTaxAmt * vat2 / 100);
                                    value = calVAT2;
                                    String[] sep = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(sep[1]);
                                    if (taxtype == "Low")
                                    {

                                        round2 = values / 100;
                                        round3 = round2 + round3;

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
                                        round3 = round2 + round3;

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
                                        round3 = round2 + round3;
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
                    // e and m are formatted with "N2", which includes group separators, unlike the
                    // "0.00" used for the other columns.
                    dgvORDER[5, i].Value = e.ToString("N" + 2);
                    dgvORDER[8, i].Value = m.ToString("N" + 2);

                    // Column 9 is the line total: taxable amount plus tax, each rounded to two
                    // decimals first. Columns 11 and 12 hold the two parts. Example: 100 and 18
                    // give 118.
                    dgvORDER[9, i].Value = Math.Round(calTaxAmt, 2) + Math.Round(calVAT, 2);
                    dgvORDER[11, i].Value = Math.Round(calTaxAmt, 2);
                    dgvORDER[12, i].Value = Math.Round(calVAT, 2);

                    // Column 13 records the overall discount percent that was applied, and column
                    // 14 the value of s.
                    dgvORDER[13, i].Value = ovadisc;
                    dgvORDER[14, i].Value = s.ToString("0.00");

                    // The totals are read back from the cells' formatted text rather than from
                    // calVAT and calTaxAmt, so they add exactly what the grid displays.
                    gst = gst + Convert.ToDouble(dgvORDER[12, i].FormattedValue.ToString());
                    taxableamt = taxableamt + Convert.ToDouble(dgvORDER[11, i].FormattedValue.ToString());

                }
                // After the loop, the same totals go to two labels and to the tax and GST boxes,
                // and the gross box gets their sum. An exception mid-loop skips this, leaving
                // earlier rows updated but the totals unchanged.
                label18.Text = taxableamt.ToString("0.00");
                label19.Text = gst.ToString("0.00");
                txtTAXAMT.Text = taxableamt.ToString("0.00");
                txtGST.Text = gst.ToString("0.00");
                txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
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
        /// Every typed character is marked handled, so typing cannot change the text. The KeyDown
        /// handler below also blocks Delete and Backspace. Arrow keys are not handled in either.
        /// </summary>
        private void cmbSMODE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Delete raises no KeyPress, so it can only be stopped in KeyDown. Backspace is caught
        /// both here and in the KeyPress handler.
        /// </summary>
        private void cmbSMODE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// This applies the same Delete and Backspace block as the cmbSMODE handler, to cmbESTATUS.
        /// </summary>
        private void cmbESTATUS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Every typed character is swallowed, so cmbESTATUS cannot be typed into.
        /// </summary>
        private void cmbESTATUS_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Typing is blocked for cmbGST. OVADISC still sets its text in code.
        /// </summary>
        private void cmbGST_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Delete and Backspace are blocked for cmbGST, matching the other two combo boxes.
        /// </summary>
        private void cmbGST_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Keys.KeyCode masks out the modifier bits, so Shift+Tab and Ctrl+Left are caught too.
        /// SuppressKeyPress also stops the matching KeyPress event. Up, Down, Enter and all other
        /// keys fall through to the grid's normal handling.
        /// </summary>
        private void dgvORDER_KeyDown(object sender, KeyEventArgs e)
        {
            var keyCode = e.KeyData & Keys.KeyCode;
            switch (keyCode)
            {
                case Keys.Tab:
                case Keys.Left:
                case Keys.Right:
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                default:
                    break;
            }
        }

        /// <summary>
        /// Digits, control characters such as Backspace, and a single '.' are accepted. A second
        /// '.' is refused whenever the box already contains one anywhere, even if that one is
        /// selected and about to be replaced.
        /// </summary>
        private void txtTAXAMT_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtTAXAMT.Text.Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// An empty or blank box, or a lone decimal point, becomes "0.00". Anything else is
        /// reformatted to two decimals. Example: "12.5" becomes "12.50".
        /// </summary>
        private void txtTAXAMT_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTAXAMT.Text.Trim()) || txtTAXAMT.Text.Trim() == ".")
            {
                txtTAXAMT.Text = "0.00";
                return;
            }
            txtTAXAMT.Text = Convert.ToDouble(txtTAXAMT.Text.Trim()).ToString("0.00");
        }

        /// <summary>
        /// This uses the same filter as the taxable-amount box: digits, control characters, and at
        /// most one '.' in the box.
        /// </summary>
        private void txtGST_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                if (txtGST.Text.Contains("."))
                {
                    e.Handled = true;
                    return;
                }
            }
            else if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// A blank box or a lone decimal point becomes "0.00", and any other value is shown with two
        /// decimals.
        /// </summary>
        private void txtGST_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtGST.Text.Trim()) || txtGST.Text.Trim() == ".")
            {
                txtGST.Text = "0.00";
                return;
            }
            // Trimmed text is parsed and reformatted. For example, "18" becomes "18.00".
            txtGST.Text = Convert.ToDouble(txtGST.Text.Trim()).ToString("0.00");
        }

        /// <summary>
        /// The checks run in order and stop at the first failure: bill number, customer name, at
        /// least one grid row, then gross amount. Each failed text check shows a titled tooltip
        /// beside its box and moves focus there. A missing row is reported in a message box
        /// instead.
        /// </summary>
        private void btnPRINT_Click(object sender, EventArgs e)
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
                else if (rbtnCRORDER.Checked)
                {
                    // These steps run in sequence: the balance is read, then the bill is saved,
                    // the customer checked, the print made, the estimate deleted and the form
                    // reset. Each step catches its own errors. A print that could not be written
                    // stops the steps and keeps the screen as it is; after any other step the rest
                    // still run.
                    GETCURRBAL();
                    // IUEBILL returns a bool. On false the handler returns before CUSTCHECK, so
                    // nothing is printed, deleted or reset, and the finally still closes con.
                    if (!IUEBILL()) return;
                    CUSTCHECK();
                    GETEPRINT();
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
                // This runs on every path, including failed checks and the early return after
                // IUEBILL.
                con.Close();
            }
        }
    }
}
