/*
 * Drives the ESTIMATEWOP form through its controls and checks both what it shows and what it
 * writes to the database. Each test runs inside Ui.Run and usually starts from NewEstimate, which
 * adds two fixed lines for a customer name unique to that test. Actions go through button clicks,
 * key presses and row-header double clicks, and Ui.Messages captures the message boxes they raise.
 * Saving and printing tests read the numbering series before and after an action to see whether it
 * used up a number. The checks cover line and overall discounts, GST rounding, new and modified
 * estimates, deleted lines, printing, and failed saves.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ESTIMATE_SOFTWARE.Tests
{
    /// <summary>The ESTIMATEWOP screen: estimates with particular, line discount and overall discount.</summary>
    public class EstimateWopTests
    {
        /// <summary>
        /// Forwards to Ui.Get, so each helper below finds its control by the control's Name string.
        /// </summary>
        static T Get<T>(Form f, string name) where T : class { return Ui.Get<T>(f, name); }
        static DataGridView Grid(Form f) { return Get<DataGridView>(f, "dgvORDER"); }
        /// <summary>
        /// Compares the grid's FormattedValue text, so the expected strings follow each column's
        /// own display format: one column gives "100.00" while another gives "180" or "32.4".
        /// </summary>
        static string Cell(Form f, int col, int row) { return Grid(f)[col, row].FormattedValue.ToString(); }

        /// <summary>
        /// Fills every entry box for one line and clicks Add; the design number comes from the
        /// particular ("SHIRT" gives "D-SHIRT") and the box count is always 1. Asserting that no
        /// message appears makes any validation complaint fail the test at the line that caused it.
        /// An empty discount, as PANT uses, adds the line without a discount.
        /// </summary>
        static void Line(Form f, string particular, string pcs, string price, string disc, string gst)
        {
            Get<TextBox>(f, "txtPARTICULAR").Text = particular;
            Get<TextBox>(f, "txtDNO").Text = "D-" + particular;
            Get<TextBox>(f, "txtBOX").Text = "1";
            Get<TextBox>(f, "txtPCSDOZEN").Text = pcs;
            Get<TextBox>(f, "txtPRICE").Text = price;
            Get<TextBox>(f, "txtDISCPER").Text = disc;
            Get<ComboBox>(f, "cmbGST").Text = gst;
            Assert.Empty(Ui.Messages(() => Get<Button>(f, "btnADD").PerformClick()));
        }

        /// <summary>A new estimate for a new customer with two lines: 2 x 100 less 10 % at 18 % and 1 x 250 at 5 %.</summary>
        static ESTIMATEWOP NewEstimate(string customer, string mode)
        {
            var f = Ui.Open<ESTIMATEWOP>();
            Get<TextBox>(f, "txtCUSTNAME").Text = customer;
            Get<TextBox>(f, "txtMOBILENO").Text = "9876543210";
            Get<TextBox>(f, "txtADDRESS").Text = "MAIN ROAD";
            Get<ComboBox>(f, "cmbSMODE").Text = mode;
            // These two lines set the totals most tests assert: 180 taxable + 32.40 GST and 250
            // taxable + 12.50 GST, so 430.00 taxable, 44.90 GST and 474.90 gross.
            Line(f, "SHIRT", "2", "100", "10", "GST 18%");
            Line(f, "PANT", "1", "250", "", "GST 5%");
            return f;
        }

        /// <summary>
        /// Reads the current counter of the numbering series with this description; tests compare
        /// it before and after an action to see whether a number was used.
        /// </summary>
        static int Series(string description)
        {
            return Convert.ToInt32(Db.Scalar("select CurrNo from PCSNP_SERIES where Transaction_Description=@p0 and Session='2026-2027'", description));
        }

        /// <summary>
        /// Eight hex characters of a new GUID give each test its own customer name, so queries
        /// filtered by name only see the rows that test wrote.
        /// </summary>
        static string Customer() { return "WOP " + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Tests search the report viewer's text for the bill number, the particulars and the
        /// totals.
        /// </summary>
        static string Shown(Form report) { return Get<Control>(report, "crystalReportViewer1").Text; }

        [Fact]
        public void AddingLinesAppliesTheLineDiscountAndTotalsTheGst()
        {
            Ui.Run(() =>
            {
                var f = NewEstimate(Customer(), "CASH");
                Assert.Equal(2, Grid(f).Rows.Count);
                // line 1: 100 less 10 % = 90.00 a piece, 2 pieces = 180.00 taxable, 18 % = 32.40
                Assert.Equal("100.00", Cell(f, 5, 0));
                Assert.Equal("10.00", Cell(f, 7, 0));
                Assert.Equal("90.00", Cell(f, 8, 0));
                Assert.Equal("180", Cell(f, 11, 0));
                Assert.Equal("32.4", Cell(f, 12, 0));
                Assert.Equal("250", Cell(f, 11, 1));
                Assert.Equal("12.5", Cell(f, 12, 1));
                // After the adds, txtNETPRICE still holds the last line's net price, 250.00 for
                // PANT.
                Assert.Equal("250.00", Get<TextBox>(f, "txtNETPRICE").Text);
                Assert.Equal("430.00", Get<Label>(f, "label18").Text);
                Assert.Equal("44.90", Get<Label>(f, "label19").Text);
                Assert.Equal("430.00", Get<TextBox>(f, "txtTAXAMT").Text);
                Assert.Equal("44.90", Get<TextBox>(f, "txtGST").Text);
                Assert.Equal("474.90", Get<TextBox>(f, "txtGROSSAMT").Text);
                // After two lines the serial box offers 3 for the next line.
                Assert.Equal("3", Get<TextBox>(f, "txtSNO").Text);

                // A lone decimal point typed into an amount box counts as empty on leaving it.
                foreach (string box in new[] { "txtTAXAMT", "txtGST", "txtPCKCHARGE", "txtGROSSAMT" })
                {
                    // Ui.Leave types "." into each box and moves focus to the remark box, which
                    // fires the leave handling that turns the box into 0.00.
                    Ui.Leave(Get<TextBox>(f, box), ".", Get<TextBox>(f, "txtREMARK"));
                    Assert.Equal("0.00", Get<TextBox>(f, box).Text);
                }
            });
        }

        [Fact]
        public void EnterOnTheEmptyParticularAppliesTheOverallDiscountToEveryLine()
        {
            Ui.Run(() =>
            {
                var f = NewEstimate(Customer(), "CASH");
                // ovadisc is private, so reflection sets the overall discount percentage to 10
                // before Enter applies it.
                typeof(ESTIMATEWOP).GetField("ovadisc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, 10.0);
                // Enter is sent to the particular box that the test name calls empty, which
                // applies the overall discount instead of starting a new line.
                Ui.Key(f, Get<TextBox>(f, "txtPARTICULAR"), Keys.Enter);
                // line 1: 100 less 10 % overall = 90.00; 90 less 10 % overall = 81.00 net, x 2 = 162
                Assert.Equal("90.00", Cell(f, 5, 0));
                Assert.Equal("81.00", Cell(f, 8, 0));
                Assert.Equal("162", Cell(f, 11, 0));
                // Column 13 now shows the overall percentage, 10, on both lines.
                Assert.Equal("10", Cell(f, 13, 0));
                // PANT has no line discount of its own: 250 less 10 % overall = 225.00.
                Assert.Equal("225.00", Cell(f, 8, 1));
                Assert.Equal("10", Cell(f, 13, 1));
                // 162 + 225 taxable; 29.16 + 11.25 GST
                Assert.Equal("387.00", Get<Label>(f, "label18").Text);
                // 29.16 + 11.25 = 40.41 GST, and 387.00 + 40.41 = 427.41 gross.
                Assert.Equal("40.41", Get<TextBox>(f, "txtGST").Text);
                Assert.Equal("427.41", Get<TextBox>(f, "txtGROSSAMT").Text);
            });
        }

        [Fact]
        public void SavingANewCreditEstimateWritesBillHeaderDayBookAndSettlement()
        {
            Ui.Run(() =>
            {
                string customer = Customer();
                // An opening balance of 500 DR and a settlement of 100 CR give this customer a
                // prior balance of 400, which the header's CurrBal must record.
                Db.Exec("insert into PCSNP_OPNBAL(CustomerName,DR,CR,Session,Firm) values(@p0,500,0,'2026-2027','1')", customer);
                Db.Exec("insert into PCSNP_AR_CUSTSETTLEMENT(Cust_Name,DR,CR,Session,Firm) values(@p0,0,100,'2026-2027','1')", customer);
                // Both counters are read before the save because a credit estimate uses one
                // estimate number and one receipt number.
                int net = Series("ESTIMATE NET"), receipt = Series("Receipt");
                var f = NewEstimate(customer, "CUSTOMER CREDIT");
                string billno = Get<TextBox>(f, "txtORDERNO").Text;
                // A new estimate's number is "EN/" followed by the current series value, and it is
                // shown before anything is saved.
                Assert.Equal("EN/" + net, billno);

                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));

                var lines = Db.Query("select Particular,PreRate,LDiscPer,LDiscAmt,Rate,TaxableAmt,GST,SettType from PCSNP_BILL where BillNo=@p0 and Session='2026-2027' order by SNo", billno);
                Assert.Equal(2, lines.Rows.Count);
                Assert.Equal("SHIRT", lines.Rows[0]["Particular"]);
                Assert.Equal("100.00", lines.Rows[0]["PreRate"]);
                Assert.Equal("10", lines.Rows[0]["LDiscPer"]);
                Assert.Equal("10.00", lines.Rows[0]["LDiscAmt"]);
                Assert.Equal("90.00", lines.Rows[0]["Rate"]);
                // Each stored line has SettType "WOP", the same tag the settlement row gets in its
                // Type column below.
                Assert.Equal("WOP", lines.Rows[0]["SettType"]);
                var head = Db.Query("select CustomerName,Total_Amt,Credit,CurrBal,BillType,BillStatus from PCSNP_BILLPRINT where BillNo=@p0 and Session='2026-2027'", billno);
                Assert.Equal("474.90", head.Rows[0]["Total_Amt"]);
                // In CUSTOMER CREDIT mode the whole gross of 474.90 is recorded as Credit, and the
                // bill status is Paid.
                Assert.Equal("474.90", head.Rows[0]["Credit"]);
                Assert.Equal("400.00", head.Rows[0]["CurrBal"]);
                Assert.Equal("NET", head.Rows[0]["BillType"]);
                Assert.Equal("Paid", head.Rows[0]["BillStatus"]);
                var day = Db.Query("select Reference_No,DayBook_Head,Amount from PCSNP_DAYBOOK_MANAGEMENT where Narration=@p0 and Session='2026-2027'", billno);
                // The day book row is found by the bill number in Narration, and its reference is
                // the receipt number taken from the Receipt series.
                Assert.Equal("RC/" + receipt, day.Rows[0]["Reference_No"]);
                Assert.Equal("474.90", day.Rows[0]["Amount"]);
                var ar = Db.Query("select DR,Type from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@p0 and Session='2026-2027'", billno);
                Assert.Equal(474.90, Convert.ToDouble(ar.Rows[0]["DR"]), 2);
                Assert.Equal("WOP", ar.Rows[0]["Type"]);
                Assert.Equal(net + 1, Series("ESTIMATE NET"));
                Assert.Equal(receipt + 1, Series("Receipt"));
                // Saving also stores the mobile number against the new customer's name.
                Assert.Equal("9876543210", Db.Scalar("select MobileNo from PCSNP_CUSTOMER where CustomerName=@p0", customer));
                // the screen is ready for the next estimate
                Assert.Equal("EN/" + (net + 1), Get<TextBox>(f, "txtORDERNO").Text);
                // After a save the form shows the next number and an empty grid.
                Assert.Equal(0, Grid(f).Rows.Count);
            });
        }

        [Fact]
        public void AReopenedEstimateIsModifiedThroughTheRowHeaderAndUpdated()
        {
            Ui.Run(() =>
            {
                string customer = Customer();
                var f = NewEstimate(customer, "CUSTOMER CREDIT");
                string billno = Get<TextBox>(f, "txtORDERNO").Text;
                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));

                // Checking rbtnEORDER switches the form to reopening saved estimates, and typing
                // the bill number then loads that estimate; neither step may show a message.
                Assert.Empty(Ui.Messages(() => Get<RadioButton>(f, "rbtnEORDER").Checked = true));
                Assert.Empty(Ui.Messages(() => Get<TextBox>(f, "txtORDERNO").Text = billno));
                Assert.Equal(2, Grid(f).Rows.Count);
                // The reopened customer box joins the name and the address with a hyphen.
                Assert.Equal(customer + "-MAIN ROAD", Get<TextBox>(f, "txtCUSTNAME").Text);
                Assert.Equal("474.90", Get<TextBox>(f, "txtGROSSAMT").Text);
                Assert.Equal("430.00", Get<Label>(f, "label18").Text);
                Assert.Equal("CUSTOMER CREDIT", Get<ComboBox>(f, "cmbSMODE").Text);
                // lblBALANCE shows 474.90 for a customer whose only entry is this credit estimate.
                Assert.Equal("474.90", Get<Label>(f, "lblBALANCE").Text);

                // modify line 1: the row header's Yes loads the line with its base price
                Ui.Messages(() => Ui.DoubleClick(Grid(f), 0), DialogResult.Yes);
                Assert.Equal("SHIRT", Get<TextBox>(f, "txtPARTICULAR").Text);
                // The price box gets the base price 100, not the discounted 90, so adding the line
                // again reapplies the 10 % line discount: 3 x 90 = 270.
                Assert.Equal("100", Get<TextBox>(f, "txtPRICE").Text);
                Get<TextBox>(f, "txtPCSDOZEN").Text = "3";
                Assert.Empty(Ui.Messages(() => Get<Button>(f, "btnADD").PerformClick()));
                // Adding the loaded line again replaces it in place, so the grid still has 2 rows.
                Assert.Equal(2, Grid(f).Rows.Count);
                Assert.Equal("270", Cell(f, 11, 0));

                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));
                // The update rewrites the stored lines: SNo 1 now has 3 pieces, and the bill still
                // has exactly 2 rows.
                Assert.Equal("3", Db.Scalar("select PCS from PCSNP_BILL where BillNo=@p0 and SNo='1' and Session='2026-2027'", billno));
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILL where BillNo=@p0 and Session='2026-2027'", billno)));
                var head = Db.Query("select Total_Amt,ModCurrBal,BillModifyDate from PCSNP_BILLPRINT where BillNo=@p0 and Session='2026-2027'", billno);
                // 270 + 48.60 + 250 + 12.50
                Assert.Equal("581.10", head.Rows[0]["Total_Amt"]);
                // ModCurrBal holds 474.90, the saved total before the change, while Total_Amt and
                // the settlement DR both move to 581.10.
                Assert.Equal("474.90", head.Rows[0]["ModCurrBal"]);
                Assert.NotEqual(DBNull.Value, head.Rows[0]["BillModifyDate"]);
                Assert.Equal(581.10, Convert.ToDouble(Db.Scalar("select DR from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@p0 and Session='2026-2027'", billno)), 2);
            });
        }

        [Fact]
        public void NoOnTheRowHeaderOfAReopenedEstimateDeletesTheLine()
        {
            Ui.Run(() =>
            {
                var f = NewEstimate(Customer(), "CASH");
                string billno = Get<TextBox>(f, "txtORDERNO").Text;
                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));
                Get<RadioButton>(f, "rbtnEORDER").Checked = true;
                Get<TextBox>(f, "txtORDERNO").Text = billno;

                // Answering No to the row-header question removes the line instead of loading it.
                Ui.Messages(() => Ui.DoubleClick(Grid(f), 0), DialogResult.No);
                Assert.Equal(1, Grid(f).Rows.Count);
                Assert.Equal("PANT", Cell(f, 1, 0));
                // The remaining PANT line is renumbered to serial 1, and the next serial offered
                // drops to 2.
                Assert.Equal("1", Cell(f, 0, 0));
                Assert.Equal("2", Get<TextBox>(f, "txtSNO").Text);
                // 250 + 12.50 GST = 262.50.
                Assert.Equal("262.50", Get<TextBox>(f, "txtGROSSAMT").Text);

                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));
                Assert.Equal("PANT", Db.Scalar("select Particular from PCSNP_BILL where BillNo=@p0 and Session='2026-2027'", billno));
            });
        }

        [Fact]
        public void PrintingWithoutSavingShowsTheEstimateAndRemovesThePrintRows()
        {
            Ui.Run(() =>
            {
                // Printing without saving must not use a number, so the series is read here and
                // compared after the print.
                int net = Series("ESTIMATE NET");
                var f = NewEstimate(Customer(), "CASH");
                string billno = Get<TextBox>(f, "txtORDERNO").Text;
                Assert.Empty(Ui.Messages(() => Get<Button>(f, "btnPRINT").PerformClick()));
                // The print shows no message and opens exactly one ESTIMATEPRINT form.
                string shown = Shown(Assert.Single(Ui.OpenForms("ESTIMATEPRINT")));
                Assert.Contains(billno, shown);
                Assert.Contains("SHIRT", shown);
                Assert.Contains("PANT", shown);
                // The print tables are emptied once the report is shown, and no saved header
                // exists for this bill number.
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_PRINTBILL where BillNo=@p0", billno)));
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_PRINTBILLPRINT where BillNo=@p0", billno)));
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILLPRINT where BillNo=@p0 and Session='2026-2027'", billno)));
                Assert.Equal(net, Series("ESTIMATE NET"));
                // Printing without saving also clears the grid.
                Assert.Equal(0, Grid(f).Rows.Count);

                // A print whose header cannot be written leaves no print rows and keeps the lines.
                Get<TextBox>(f, "txtCUSTNAME").Text = Customer();
                Line(f, "CAP", "1", "100", "", "GST 5%");
                // A 260-character remark makes writing the print header fail, which shows exactly
                // one message.
                Get<TextBox>(f, "txtREMARK").Text = new string('R', 260);
                Assert.Single(Ui.Messages(() => Get<Button>(f, "btnPRINT").PerformClick()));
                // There is still only one ESTIMATEPRINT form, so the failed print opened no second
                // report.
                Assert.Single(Ui.OpenForms("ESTIMATEPRINT"));
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_PRINTBILL where BillNo=@p0", billno)));
                // The CAP line stays in the grid, so the estimate can be corrected and printed
                // again.
                Assert.Equal(1, Grid(f).Rows.Count);
            });
        }

        [Fact]
        public void ASaveThatFailsPartwayWritesNoPartOfTheBillAndKeepsTheScreen()
        {
            Ui.Run(() =>
            {
                // A remark longer than its column (250) fails the header after the lines went in.
                var f = NewEstimate(Customer(), "CASH");
                string billno = Get<TextBox>(f, "txtORDERNO").Text;
                Get<TextBox>(f, "txtREMARK").Text = new string('R', 260);
                // The failed save shows one message that is not the success text, and none of the
                // bill's lines remain in PCSNP_BILL even though they were written before the
                // header failed.
                Assert.DoesNotContain("BILL SAVED SUCCESSFULLY", Assert.Single(Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick())));
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILL where BillNo=@p0 and Session='2026-2027'", billno)));
                // The screen keeps both lines after the failure.
                Assert.Equal(2, Grid(f).Rows.Count);

                // An update that fails the same way keeps the estimate's old lines.
                f = NewEstimate(Customer(), "CASH");
                billno = Get<TextBox>(f, "txtORDERNO").Text;
                Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick());
                Get<RadioButton>(f, "rbtnEORDER").Checked = true;
                Get<TextBox>(f, "txtORDERNO").Text = billno;
                Ui.Messages(() => Ui.DoubleClick(Grid(f), 0), DialogResult.No);
                Get<TextBox>(f, "txtREMARK").Text = new string('R', 260);
                Assert.DoesNotContain("BILL UPDATED SUCCESSFULLY", Assert.Single(Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick())));
                // Both original lines are still stored, so the on-screen deletion and the failed
                // update were both discarded.
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILL where BillNo=@p0 and Session='2026-2027'", billno)));
            });
        }

        [Fact]
        public void SaveAndPrintShowsTheSavedEstimate()
        {
            Ui.Run(() =>
            {
                var f = NewEstimate(Customer(), "CASH");
                string billno = Get<TextBox>(f, "txtORDERNO").Text;
                // btnSPRINT saves and then opens ESTIMATECUSTOMER for the saved estimate, whose
                // text includes the 474.90 gross.
                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSPRINT").PerformClick()));
                string shown = Shown(Assert.Single(Ui.OpenForms("ESTIMATECUSTOMER")));
                Assert.Contains(billno, shown);
                Assert.Contains("SHIRT", shown);
                Assert.Contains("474.90", shown);
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILL where BillNo=@p0 and Session='2026-2027'", billno)));
            });
        }

        [Fact]
        public void SavingWithAnEmptyGridWritesNothing()
        {
            Ui.Run(() =>
            {
                int net = Series("ESTIMATE NET");
                var f = Ui.Open<ESTIMATEWOP>();
                string customer = Customer();
                Get<TextBox>(f, "txtCUSTNAME").Text = customer;
                // An empty grid stops the save with this message before any number, header or
                // customer row is written.
                Assert.Equal(new[] { "ATLEAST ONE ITEM SHOULD BE IN ORDER" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));
                Assert.Equal(net, Series("ESTIMATE NET"));
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILLPRINT where CustomerName=@p0", customer)));
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_CUSTOMER where CustomerName=@p0", customer)));
            });
        }

        [Fact]
        public void InclusiveCodesRoundTheGstByTheirRule()
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATEWOP>();
                // 100 at 12 % inclusive: 89.29 + 10.71, paise 71 at or over 50: "Both" rounds up to 11
                Line(f, "A", "1", "100", "", "GST 12% INC");
                // 110 at 5 % inclusive: 104.76 + 5.24, paise 24 under 50: "Low" rounds down to 5
                Line(f, "B", "1", "110", "", "GST 5% INC");
                // 100 at 18 % inclusive: 84.75 + 15.25, paise 25 under 50: "High" keeps 15.25
                Line(f, "C", "1", "100", "", "GST 18% INC");
                // For A, 100 / 1.12 = 89.29 taxable; each GST cell follows its code's rounding
                // rule rather than plain two-decimal rounding, and the three together give 11 + 5
                // + 15.25 = 31.25.
                Assert.Equal("89.29", Cell(f, 11, 0));
                Assert.Equal("11", Cell(f, 12, 0));
                Assert.Equal("5", Cell(f, 12, 1));
                Assert.Equal("15.25", Cell(f, 12, 2));
                Assert.Equal("31.25", Get<Label>(f, "label19").Text);
            });
        }

        [Fact]
        public void OnDiscountedValueExtraFloorsTheGstUnderTheCutOff()
        {
            Ui.Run(() =>
            {
                string code = "WOP DV " + Guid.NewGuid().ToString("N").Substring(0, 6);
                // Adds a tax code used only by this test: 18 % charged extra on the discounted
                // value, with TaxType Low and RoundTax 50, the cut-off named in the test.
                Db.Exec("insert into PCSNP_TAX(TaxCode,CumType,TaxOn,TaxOn1,STax,STax1,TaxType,TaxOD,VAT,VAT1,VAT2,RoundTax) values(@p0,'Percentage','On Discounted Value','On Value','Extra','Extra','Low','N',18,0,0,50)", code);
                var f = Ui.Open<ESTIMATEWOP>();
                // 101 at 18 % extra: 18.18, paise 18 under 50: "Low" rounds down to 18
                Line(f, "A", "1", "101", "", code);
                Assert.Equal("101", Cell(f, 11, 0));
                Assert.Equal("18", Cell(f, 12, 0));
                // 101 + 18 = 119.00 gross.
                Assert.Equal("119.00", Get<TextBox>(f, "txtGROSSAMT").Text);
            });
        }
    }
}
