/*
 * Works out an overall discount and the resulting tax for every row of the order grid, limits
 * keyboard input on the settlement, status and tax-code combo boxes, the amount boxes and the
 * grid, and saves and prints the estimate. OVADISC reads each row's real rate, pieces and tax
 * code, writes back the discounted rate, taxable amount, tax, discount and row total, and sums
 * them into the totals boxes. When rbtnCRORDER is checked, btnPRINT_Click checks the required
 * fields and calls IUEBILL, which stores the grid rows and a header row in one transaction.
 * GETEPRINT then opens the print window. The methods share the form's connection, adapter, command
 * and rounding fields, and IUEBILL stores the same grid cells that OVADISC fills.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ESTIMATE_SOFTWARE.REPORT;
using System.Text.RegularExpressions;

namespace ESTIMATE_SOFTWARE
{
    public partial class PROCESSESTIMATE : Form
    {
        #region OVADISC

        /// <summary>
        /// Recomputes every grid row for the overall discount ovadisc and its tax settings, writes
        /// the results into the row, then totals the rows into the labels and boxes. taxon, taxon1
        /// and stax choose the tax base. taxtype, and how the tax's two decimal digits compare with
        /// roundtax, decide how each tax is rounded. round1 and round3 collect those digits across
        /// rows and are not zeroed in this method.
        /// </summary>
        private void OVADISC()
        {
            try
            {

                // gst and taxableamt are zeroed because the loop adds each row to them; without
                // this, a second call would add on top of the first call's totals.
                gst = 0;
                taxableamt = 0;

                double r_rate, a_rate, pcs;
             
                double discvalue = 0;

                // An empty grid skips the loop, so every total below comes out as 0.00.
                for (int i = 0; i < dgvORDER.Rows.Count; i++)
                {

                    r_rate = Convert.ToDouble(dgvORDER.Rows[i].Cells[11].FormattedValue.ToString());//real rate
                    pcs = Convert.ToDouble(dgvORDER.Rows[i].Cells[3].FormattedValue.ToString());//pcs
                    // The row's tax code is put into cmbGST before GetVAT runs; after the loop,
                    // cmbGST is left showing the last row's code.
                    cmbGST.Text = dgvORDER.Rows[i].Cells[6].FormattedValue.ToString();//tax code
                    // Example: real rate 200 and ovadisc 10 give a_rate 200 - 20 = 180.
                    a_rate = r_rate - r_rate * ovadisc / 100;//act rate
                    // tvalue is the undiscounted line value and discvalue the discount on it: 200
                    // x 5 pieces gives 1000, and 10 percent of that gives discvalue 100.
                    tvalue = r_rate * pcs;//total
                    discvalue = tvalue * ovadisc / 100;
                    // cumtype, taxon, taxon1, taxod, stax, stax1, taxtype, vat, vat1, vat2 and
                    // roundtax are read below but not set in this method, so they hold whatever
                    // GetVAT or earlier code left in them.
                    GetVAT();

                    // When cumtype is not "Percentage", none of the branches below runs, and
                    // calTaxAmt and calVAT keep their earlier values, such as the previous row's,
                    // when they are written to the grid.
                    if (cumtype == "Percentage")
                    {
                        // With "On Value" the base is the full tvalue; the discount is still
                        // written to the grid but does not lower the tax.
                        if (taxon == "On Value")
                        {

                            // Extra adds the tax on top with no rounding rule: tvalue 1000 and vat
                            // 5 give calTaxAmt 1000 and calVAT 50.
                            if (stax == "Extra")
                            {
                                calTaxAmt = tvalue;
                                calVAT = tvalue * vat / 100;
                               

                            }
                            if (stax == "Inclusive")
                            {

                                // Inclusive takes the tax back out of tvalue: 1050 with vat 5
                                // gives 1050 / 105 x 100 = 1000 taxable and calVAT 50.
                                calTaxAmt = tvalue / (100 + vat) * 100;
                                calVAT = calTaxAmt * vat / 100;
                                value = calVAT;
                                // values holds the two digits after the decimal point as a whole
                                // number from 0 to 99: 52.37 gives 37 and 52.05 gives 5. The
                                // "0.00" format rounds first, so 52.376 gives 38. The split needs
                                // '.' as the current culture's decimal separator; otherwise
                                // vals[1] does not exist and the row fails.
                                var vals = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(vals[1]);

                                // Low only rounds down. Digits below roundtax floor the tax;
                                // otherwise the unrounded tax is kept. With roundtax 50, 52.37
                                // becomes 52 and 52.60 stays 52.60.
                                if (taxtype == "Low")
                                {
                                    // values is turned back into a fraction, and round1
                                    // accumulates it across rows. Example: values 34 gives round
                                    // 0.34, and values 5 gives 0.05.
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

                                    // Both always ends on a whole amount and splits at roundtax:
                                    // with roundtax 50, 52.37 becomes 52 and 52.50 becomes 53.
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

                                    // High only rounds up. Digits at or above roundtax raise the
                                    // tax to the next whole amount, and lower digits keep it as it
                                    // is: with roundtax 50, 52.60 becomes 53 and 52.37 stays.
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

                                    // Any other taxtype leaves the tax unrounded, and this branch
                                    // adds nothing to round1.
                                    calVAT = value;
                                }


                            }



                        }

                        // With "On Discounted Value" the base is tvalue minus discvalue, so the
                        // discount lowers the tax.
                        if (taxon == "On Discounted Value")
                        {

                            if (stax == "Extra")
                            {
                                // Example: tvalue 1000 less discvalue 100 gives calTaxAmt 900, and
                                // vat 5 gives value 45.00.
                                calTaxAmt = tvalue - discvalue;
                                value = calTaxAmt * vat / 100;
                                var vals = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(vals[1]);

                                if (taxtype == "Low")
                                {

                                    if (values < roundtax)
                                    {
                                        // In this Extra branch, round takes values as it is, not
                                        // divided by 100. So a tax of 45.37 adds 37 to round1,
                                        // where the Inclusive branches add 0.37. Every taxtype
                                        // here, the last one included, adds to round1.
                                        round = values;
                                        round1 = round1 + round;
                                        // Math.Floor is applied to calTaxAmt * vat / 100 again,
                                        // the same amount as value, so 45.37 becomes 45.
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
                                // The tax is backed out of the net amount: 1050 less 10 percent is
                                // 945, and with vat 5, 945 / 105 x 100 gives 900 taxable and 45
                                // tax. Rounding follows the same taxtype rules as the Inclusive
                                // "On Value" branch.
                                calTaxAmt = (tvalue - discvalue) / (100 + vat) * 100;
                                calVAT = calTaxAmt * vat / 100;
                                value = calVAT;
                                var vals = value.ToString("0.00").Split('.');
                                values = Convert.ToDouble(vals[1]);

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
                        // Under "On Tax", taxon1 picks the base as above and calVAT gets the same
                        // rounding rules. calVAT1 is worked out on the same base at vat1 with no
                        // rounding, and calVAT2 at vat2 follows on calTaxAmt.
                        if (taxon == "On Tax")
                        {
                            if (taxon1 == "On Value")
                            {

                                if (stax == "Extra")
                                {
                                    calTaxAmt = tvalue;


                                    calVAT = tvalue * vat / 100;
                                    // Example: calTaxAmt 1000 and vat1 2 give calVAT1 20.
                                    calVAT1 = calTaxAmt * vat1 / 100;

                                }
                                if (stax == "Inclusive")
                                {

                                    calTaxAmt = tvalue / (100 + vat) * 100;
                                    calVAT = calTaxAmt * vat / 100;
                                    calVAT1 = calTaxAmt * vat1 / 100;
                                    value = calVAT;
                                    var vals = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(vals[1]);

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
                            if (taxon1 == "On Discounted Value")
                            {
                                if (stax == "Extra")
                                {
                                    calTaxAmt = tvalue - discvalue;



                                    value = calTaxAmt * vat / 100;
                                    // Here calVAT1 is taken on the discounted base: 900 at vat1 2
                                    // gives 18.
                                    calVAT1 = calTaxAmt * vat1 / 100;
                                    var vals = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(vals[1]);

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
                                    calTaxAmt = (tvalue - discvalue) / (100 + vat) * 100;
                                    calVAT = calTaxAmt * vat / 100;
                                    calVAT1 = calTaxAmt * vat1 / 100;
                                    value = calVAT;
                                    var vals = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(vals[1]);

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

                            // calVAT2 is built on calTaxAmt from whichever taxon1 branch ran; if
                            // taxon1 matched neither choice, calTaxAmt keeps its earlier value.
                            // With taxod "Y" the Extra case follows the taxtype rounding and adds
                            // to round3; otherwise the Extra case stays unrounded.
                            if (taxod == "Y")
                            {

                                if (stax1 == "Extra")
                                {


                                    value = calTaxAmt * vat2 / 100;
                                    var vals = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(vals[1]);

                                    if (taxtype == "Low")
                                    {

                                        if (values < roundtax)
                                        {
                                            // As in the Extra branches for calVAT, round2 takes
                                            // values undivided, so 12.37 adds 37 to round3.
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
                                if (stax1 == "Inclusive")
                                {

                                    // This does not back vat2 out of an amount: it takes vat2
                                    // percent of calTaxAmt, as Extra does. Example: calTaxAmt 1000
                                    // and vat2 2.5 give 25.00. round2 is divided by 100 here,
                                    // unlike the Extra case.
                                    calVAT2 = calTaxAmt * vat2 / 100;
                                    value = calVAT2;
                                    var vals = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(vals[1]);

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
                                // Without taxod "Y", the Extra second tax is taken unrounded and
                                // round3 is not added to.
                                if (stax1 == "Extra")
                                {
                                    calVAT2 = calTaxAmt * vat2 / 100;
                                }
                                // The Inclusive second tax follows the taxtype rounding whatever
                                // taxod is.
                                if (stax1 == "Inclusive")
                                {

                                    calVAT2 = calTaxAmt * vat2 / 100;
                                    value = calVAT2;
                                    var vals = value.ToString("0.00").Split('.');
                                    values = Convert.ToDouble(vals[1]);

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
                   
                    // Cell 4 gets the discounted rate, cell 5 the taxable amount plus calVAT, cell
                    // 7 the taxable amount, cell 8 calVAT, cell 9 the percentage and cell 10 the
                    // discount. Each part is rounded to 2 decimals before the total is formed, so
                    // 899.996 and 45.004 give 900 + 45 = 945.
                    dgvORDER[4, i].Value = a_rate.ToString("0.00");//act rate  
                    dgvORDER[5, i].Value = Math.Round(calTaxAmt, 2) + Math.Round(calVAT, 2);//total
                    dgvORDER[7, i].Value = Math.Round(calTaxAmt, 2);//taxable amount;
                    dgvORDER[8, i].Value = Math.Round(calVAT, 2);//gst
                    dgvORDER[9, i].Value = ovadisc;
                    dgvORDER[10, i].Value = discvalue.ToString("0.00");//discamt;
                    // The totals read back the cells' formatted values, so they sum the 2-decimal
                    // amounts stored above rather than the unrounded calTaxAmt and calVAT.
                    gst += Convert.ToDouble(dgvORDER[8, i].FormattedValue.ToString());
                    taxableamt += Convert.ToDouble(dgvORDER[7, i].FormattedValue.ToString());

                }
                // The labels and txtTAXAMT and txtGST show the same two totals.
                label18.Text = taxableamt.ToString("0.00");
                label19.Text = gst.ToString("0.00");


                txtTAXAMT.Text = taxableamt.ToString("0.00");
                txtGST.Text = gst.ToString("0.00");
                // Gross is the taxable amount plus tax and nothing else: 900 + 45 shows 945.00.
                txtGROSSAMT.Text = (taxableamt + gst).ToString("0.00");
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            catch (Exception ex)
            {
                // An error in any row, such as a blank rate, shows its message and stops. Rows
                // already processed keep their new values, but the totals are not updated.
                MessageBox.Show(ex.Message.ToString());
            }
            finally
            {
                // OVADISC does not open con, and closing an SqlConnection that is already closed
                // does nothing.
                con.Close();
            }

        }

        #endregion
        #region POSTINGDETAILS

        /// <summary>
        /// Marking every key press handled stops characters from being typed into cmbSMODE.
        /// </summary>
        private void cmbSMODE_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Delete raises KeyDown but no KeyPress, so it has to be stopped here; Backspace is
        /// stopped both here and by the KeyPress handler.
        /// </summary>
        private void cmbSMODE_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// cmbESTATUS uses the same pair of handlers, which together keep characters, Delete and
        /// Backspace from editing its text.
        /// </summary>
        private void cmbESTATUS_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
            {
                e.Handled = true;
            }
        }

        private void cmbESTATUS_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// cmbGST gets the same two key handlers; OVADISC still sets its text from code.
        /// </summary>
        private void cmbGST_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cmbGST_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Lets through digits, control keys such as Backspace, and one '.'. Typing '.' into "12.5"
        /// or typing 'a' is refused, while '.' into "12" is accepted. The check looks at the whole
        /// text, so a '.' typed over a selection that holds the existing point is refused too.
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
            else if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// An empty box, or a lone "." that the key filter lets through, becomes "0.00". Any other
        /// text is reformatted to 2 decimals.
        /// </summary>
        private void txtTAXAMT_Leave(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtTAXAMT.Text.Trim()) || txtTAXAMT.Text.Trim() == ".")
            {
                txtTAXAMT.Text = "0.00";
                return;
            }
            // Example: "12.5" becomes "12.50" and ".5" becomes "0.50".
            txtTAXAMT.Text = Convert.ToDouble(txtTAXAMT.Text.Trim()).ToString("0.00");
        }

        /// <summary>
        /// Same filter as txtTAXAMT_KeyPress, checking txtGST's own text for an existing point.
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
            else if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Blank text or a lone "." becomes "0.00"; otherwise the number is rewritten with 2
        /// decimals, so "7" becomes "7.00".
        /// </summary>
        private void txtGST_Leave(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtGST.Text.Trim()) || txtGST.Text.Trim() == ".")
            {
                txtGST.Text = "0.00";
                return;
            }
            txtGST.Text = Convert.ToDouble(txtGST.Text.Trim()).ToString("0.00");
        }

        #endregion
        #region BILLDETAILS

        /// <summary>
        /// Left and Right arrows are swallowed, so they do not move the grid's current cell; Up,
        /// Down and other keys pass through.
        /// </summary>
        private void dgvORDER_KeyDown(object sender, KeyEventArgs e)
        {
            // Masking with Keys.KeyCode drops Shift, Ctrl and Alt, so Shift+Left is blocked as
            // well.
            Keys key = e.KeyData & Keys.KeyCode;
            if (key == Keys.Left || key == Keys.Right)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first one that fails, pointing at the
        /// field with a tooltip or a message box. The estimate is saved, printed and the form reset
        /// only when every check passes and rbtnCRORDER is checked; otherwise nothing further
        /// happens.
        /// </summary>
        private void btnPRINT_Click(object sender, EventArgs e)
        {
            try
            {

                // Text made only of spaces counts as empty, because it is trimmed first.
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
                    // The bill rows are inserted before GETEPRINT is called, and GETEPRINT
                    // receives txtORDERNO. GETRESET runs last, after the form's values have been
                    // used. A print that could not be written keeps the screen as it is.
                    if (!IUEBILL()) return;
                    CUSTCHECK();
                    GETEPRINT();
                    // GETEPRINT handles its own errors, so EDELETE and GETRESET still run when the
                    // print window could not be opened.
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
                // Closes con on every way out of the handler, including after an error in
                // CUSTCHECK or EDELETE; closing an already closed connection does nothing.
                con.Close();
            }
        }
        /// <summary>
        /// Saves the estimate. It first looks up the settlement mode for the chosen description,
        /// then inserts one PCSNP_PRINTBILL row per grid row and one PCSNP_PRINTBILLPRINT header
        /// row, in one transaction. False when the rows could not be written.
        /// </summary>
        private bool IUEBILL()
        {
            try
            {
                // Looks up the settlement code stored for the description shown in cmbSMODE. The
                // code picks the branch below, while the description is what gets saved as
                // settmode.
                string query1 = "select Settlement_Mode from PCSNP_SETTLEMENT where Description=@Description";
                da = new SqlDataAdapter(query1, con);
                da.SelectCommand.Parameters.AddWithValue("@Description", cmbSMODE.Text.Trim());
                ds = new DataSet();
                // Fill opens and closes con itself when it is closed, so the connection is closed
                // again before con.Open further down.
                da.Fill(ds, "APOS_Settlement_Master");

                if (ds.Tables["APOS_Settlement_Master"].Rows.Count > 0)
                {
                    getsettmode = ds.Tables["APOS_Settlement_Master"].Rows[0]["Settlement_Mode"].ToString();
                }
                else
                {
                    // No matching row gives an empty code, which falls to the last branch and
                    // books the whole amount as customer credit.
                    getsettmode = "";
                }

                // Each branch puts the gross amount, formatted to 2 decimals, into one payment
                // field and "0.00" into the others, and settamount gets the gross in every branch.
                // Matching ignores case. Example: gross "1234.5" with cash gives cashpayment
                // "1234.50" and cheque, card, transfer, Paytm and credit "0.00". A gross that is
                // not a number throws here, before any row is written, so IUEBILL returns false.
                if (getsettmode.Equals("C - CASH PAYMENT", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cashpayment = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    // The cash branch also sets bchand1 to the gross; every other branch sets it
                    // to "0.00".
                    bchand1 = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    ccredit = "0.00";
                    custcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                }
                else if (getsettmode.Equals("B - BANKER CHEQUE", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    cheque = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    ccredit = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("R - CREDIT CARD", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("B - BANK TRANSFER", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    cheque = "0.00";
                    tranamt = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    paytm = "0.00";
                }
                else if (getsettmode.Equals("P - PAYTM", StringComparison.InvariantCultureIgnoreCase))
                {
                    settmode = cmbSMODE.Text.Trim();
                    ccredit = "0.00";
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    custcredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                }
                else
                {
                    // Any other code, unknown or empty, is treated as customer credit.
                    settmode = cmbSMODE.Text.Trim();
                    custcredit = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    settamount = Convert.ToDouble(txtGROSSAMT.Text.Trim()).ToString("0.00");
                    bchand1 = "0.00";
                    cashpayment = "0.00";
                    ccredit = "0.00";
                    cheque = "0.00";
                    tranamt = "0.00";
                    paytm = "0.00";
                }


                // When rbtnCRORDER is not checked, nothing is written and IUEBILL still returns
                // true.
                if (rbtnCRORDER.Checked == true)
                {
                    // One transaction for the bill's statements: when one fails, closing the connection
                    // rolls back the others, so no part of the bill is left behind.
                    con.Open();
                    SqlTransaction tran = con.BeginTransaction();
                    // Writes one PCSNP_PRINTBILL row per grid row, all under the bill number from
                    // txtORDERNO; each cell is passed as its formatted text in a string parameter.
                    for (int ro = 0; ro < dgvORDER.Rows.Count; ro++)
                    {

                        string PRINTBILL = "insert into PCSNP_PRINTBILL(BillNo,SNo,DNO,Box,PCS,Rate,Total,TaxCode,TaxableAmt,GST,DiscPer,DiscAmt,ActRate,BillDate,BillTime,BillStatus,SettType,Session,Firm)"
                                          + "values(@BillNo,@SNo,@DNO,@Box,@PCS,@Rate,@Total,@TaxCode,@TaxableAmt,@GST,@DiscPer,@DiscAmt,@ActRate,@BillDate,@BillTime,@BillStatus,@SettType,@Session,@Firm)";
                        cmd = new SqlCommand(PRINTBILL, con, tran);
                        cmd.Parameters.AddWithValue("@BillNo", txtORDERNO.Text.Trim());
                        cmd.Parameters.AddWithValue("@SNo", dgvORDER.Rows[ro].Cells[0].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DNO", dgvORDER.Rows[ro].Cells[1].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Box", dgvORDER.Rows[ro].Cells[2].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@PCS", dgvORDER.Rows[ro].Cells[3].FormattedValue.ToString());
                        // @Rate takes cell 4, which OVADISC fills with the discounted rate, while
                        // @ActRate below takes cell 11, which OVADISC reads as the undiscounted
                        // rate.
                        cmd.Parameters.AddWithValue("@Rate", dgvORDER.Rows[ro].Cells[4].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@Total", dgvORDER.Rows[ro].Cells[5].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxCode", dgvORDER.Rows[ro].Cells[6].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@TaxableAmt", dgvORDER.Rows[ro].Cells[7].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@GST", dgvORDER.Rows[ro].Cells[8].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscPer", dgvORDER.Rows[ro].Cells[9].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@DiscAmt", dgvORDER.Rows[ro].Cells[10].FormattedValue.ToString());
                        cmd.Parameters.AddWithValue("@ActRate", dgvORDER.Rows[ro].Cells[11].FormattedValue.ToString());
                        // estimateDATE's text is parsed with the current culture. BillTime is a
                        // 12-hour string such as "03:07:45 PM", and because DateTime.Now is read
                        // again for each row and for the header, the stored times can differ by a
                        // second.
                        cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                        cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                        cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                        // Every row and the header are stored with SettType "WOP".
                        cmd.Parameters.AddWithValue("@SettType", "WOP");
                        cmd.Parameters.AddWithValue("@Session", session);
                        cmd.Parameters.AddWithValue("@Firm", firm);
                        cmd.ExecuteNonQuery();

                    }
                    // The header row takes the customer details and the totals boxes as text, plus
                    // the payment split chosen above; it is the one insert outside the loop.
                    string PRINTBILLPRINT = "insert into PCSNP_PRINTBILLPRINT(BillNo,CustomerName,Mobile_No,Address,Total_Amt,Tax_Amt,GST,PackingCharge,Misc,SettMode,Cash,Cheque,ChequeNo,CBCard,TransferAmt,Paytm,Credit,Remark,BillStatus,SettType,BillDate,BillTime,Session,Firm)"
                                                      + "values(@BillNo,@CustomerName,@Mobile_No,@Address,@Total_Amt,@Tax_Amt,@GST,@PackingCharge,@Misc,@SettMode,@Cash,@Cheque,@ChequeNo,@CBCard,@TransferAmt,@Paytm,@Credit,@Remark,@BillStatus,@SettType,@BillDate,@BillTime,@Session,@Firm)";
                    cmd = new SqlCommand(PRINTBILLPRINT, con, tran);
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
                    // ChequeNo is stored empty for every settlement mode, the cheque mode
                    // included.
                    cmd.Parameters.AddWithValue("@ChequeNo", "");
                    cmd.Parameters.AddWithValue("@CBCard", ccredit);
                    cmd.Parameters.AddWithValue("@TransferAmt", tranamt);
                    cmd.Parameters.AddWithValue("@Paytm", paytm);
                    cmd.Parameters.AddWithValue("@Credit", custcredit);
                    cmd.Parameters.AddWithValue("@Remark", txtREMARK.Text.Trim());
                    cmd.Parameters.AddWithValue("@BillStatus", cmbESTATUS.Text.Trim());
                    cmd.Parameters.AddWithValue("@SettType", "WOP");
                    cmd.Parameters.AddWithValue("@BillDate", Convert.ToDateTime(estimateDATE.Text));
                    cmd.Parameters.AddWithValue("@BillTime", DateTime.Now.ToString("hh:mm:ss tt"));
                    cmd.Parameters.AddWithValue("@Session", session);
                    cmd.Parameters.AddWithValue("@Firm", firm);
                    cmd.ExecuteNonQuery();
                    // The rows and the header are committed only after the header insert has
                    // succeeded.
                    tran.Commit();
                    con.Close();

                }

                return true;
            }
            catch (SqlException ex)
            {
                MessageBox.Show(ex.Message.ToString());
                // The message is shown here, so the caller only has to act on the false result.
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

        #endregion
        #region PRINT

        /// <summary>
        /// Loads the report settings and opens the estimate print window for the bill in
        /// txtORDERNO. Errors are shown as a message rather than passed to the caller.
        /// </summary>
        private void GETEPRINT()
        {
            try
            {
                // Only the first row of PCSNP_REPORTPARAMETER is used; any further rows are
                // ignored.
                string cmdstr = "select Order_Header,Order_Footer,Order_Copies from PCSNP_REPORTPARAMETER";
                da = new SqlDataAdapter(cmdstr, con);
                ds = new DataSet();
                da.Fill(ds);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    oheader = ds.Tables[0].Rows[0]["Order_Header"].ToString();
                    ofooter = ds.Tables[0].Rows[0]["Order_Footer"].ToString();
                    // A blank or non-numeric copy count makes Convert.ToInt32 throw, and the print
                    // window is then not opened.
                    ocopies = Convert.ToInt32(ds.Tables[0].Rows[0]["Order_Copies"].ToString());
                }
                else
                {
                    // Without a settings row, the header and footer are blank and the copy count
                    // is 1.
                    oheader = "";
                    ofooter = "";
                    ocopies = 1;
                }


                ESTIMATEPRINT frm = new ESTIMATEPRINT();

                // Calling through delPASSBILL is the same as calling frm.BILLDATA directly. It
                // receives the txtORDERNO TextBox itself, not its text, together with esttype,
                // session and firm.
                new delPASSBILL(frm.BILLDATA).Invoke(txtORDERNO, esttype, session, firm);

                // Show does not wait for the window to close, so btnPRINT_Click goes on to EDELETE
                // and GETRESET while the print window stays open.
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
                // Fill leaves con as it found it; this close makes sure the connection ends
                // closed.
                con.Close();
            }
        }
        #endregion
    }
}
