/*
 * Drives the ESTIMATEOTHER form through the Ui helpers inside Ui.Run and checks both what the
 * screen shows and what the form writes through Db. Fill enters one fixed estimate of two lines
 * plus packing, forwarding and an advance. SaveNew saves that estimate and finds its bill number
 * by customer name, so each test passes a customer name of its own. Reopening is F2 followed by
 * typing the bill number, and deleting a line is a grid double-click answered No. The failure
 * tests force an over-long remark to make the header write fail, then check that no part of the
 * bill stayed.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ESTIMATE_SOFTWARE.Tests
{
    /// <summary>
    /// The ESTIMATEOTHER screen: lines with units, packing/forwarding, advance and balance, saved
    /// as WP estimates, reopened, and printed through the print tables.
    /// </summary>
    public class EstimateOtherTests
    {
        static T Get<T>(Form form, string name) where T : class { return Ui.Get<T>(form, name); }

        /// <summary>
        /// Goes through Control.Text, so text boxes and combo boxes such as cmbUOM and cmbGST are
        /// set the same way.
        /// </summary>
        static void Set(Form form, string name, string text) { Get<Control>(form, name).Text = text; }

        static string Text(Form form, string name) { return Get<Control>(form, name).Text; }

        /// <summary>
        /// Fills every line input in turn and clicks ADD. Because it asserts that no message box
        /// appeared, any refusal of the line fails the calling test right there.
        /// </summary>
        static void AddLine(Form form, string particular, string box, string quantity, string unit, string rate, string tax)
        {
            Set(form, "txtPARTICULAR", particular);
            Set(form, "txtBOX", box);
            Set(form, "txtQUANTITY", quantity);
            Set(form, "cmbUOM", unit);
            Set(form, "txtRATE", rate);
            Set(form, "cmbGST", tax);
            Assert.Empty(Ui.Messages(() => Get<Button>(form, "btnADD").PerformClick()));
        }

        // Two lines: 10 PCS at 100 with GST 18% (1000 + 180) and 5 MTR at 40 with GST 5% (200 + 10);
        // packing 50, forwarding 30 and an advance of 500, then F3.
        static ESTIMATEOTHER Fill(string customer, string mode)
        {
            var form = Ui.Open<ESTIMATEOTHER>();
            Set(form, "txtCUSTNAME", customer);
            Set(form, "txtMOBILENO", "9876543210");
            Set(form, "txtADDRESS", "MAIN ROAD");
            Set(form, "txtTRANSPORT", "KPN PARCEL");
            AddLine(form, "SHIRT", "2", "10", "PCS", "100", "GST 18%");
            AddLine(form, "CLOTH", "1", "5", "MTR", "40", "GST 5%");
            Set(form, "txtPCKCHARGE", "50");
            Set(form, "txtFWDCHARGE", "30");
            Set(form, "txtADVAMT", "500");
            Ui.Key(form, Get<TextBox>(form, "txtADVAMT"), Keys.F3);
            // This case count is what the save writes as TotalCase, which the credit test checks
            // as "3".
            Set(form, "txtNOC", "3");
            // The settlement mode comes from the caller: CASH in most tests, and CUSTOMER CREDIT
            // where the receivable row is checked.
            Set(form, "cmbSMODE", mode);
            return form;
        }

        /// <summary>
        /// Requires the save to show exactly the success message and nothing else. It then reads
        /// the bill number back from the header table by customer name, which is why callers use
        /// names that no other test saves.
        /// </summary>
        static string SaveNew(string customer, string mode)
        {
            var form = Fill(customer, mode);
            Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(form, "btnSAVE").PerformClick()));
            return (string)Db.Scalar("select BillNo from PCSNP_BILLPRINT where CustomerName=@p0", customer);
        }

        static double Num(object value) { return Convert.ToDouble(value); }

        [Fact]
        public void AddingLinesWorksOutTaxNetAmountAndBalance()
        {
            Ui.Run(() =>
            {
                var form = Fill("OTHER ADD", "CASH");
                var grid = Get<DataGridView>(form, "dgvORDER");
                Assert.Equal(2, grid.Rows.Count);
                // Columns 1, 2, 3, 4 and 7 hold the particular, box, quantity, unit and tax code
                // of the first line. Column 9 is its tax amount: 18% of 10 × 100 = 180.
                Assert.Equal(new[] { "SHIRT", "2", "10", "PCS", "GST 18%" }, new[] { 1, 2, 3, 4, 7 }.Select(c => grid[c, 0].FormattedValue.ToString()));
                Assert.Equal(180, Num(grid[9, 0].Value));
                Assert.Equal("MTR", grid[4, 1].FormattedValue.ToString());
                // The serial box already offers 3, the number the next line would take after two.
                Assert.Equal("3", Text(form, "txtSNO"));
                // Taxable is 1000 + 200 = 1200 and tax is 180 + 10 = 190, so gross is 1390. Net
                // adds packing 50 and forwarding 30 to give 1470, and the balance takes off the
                // 500 advance to leave 970.
                Assert.Equal("1200.00", Text(form, "txtTAXAMT"));
                Assert.Equal("190.00", Text(form, "txtGST"));
                Assert.Equal("1390.00", Text(form, "txtGROSSAMT"));
                Assert.Equal("1470.00", Text(form, "txtNETAMT"));
                Assert.Equal("970.00", Text(form, "txtBALAMT"));

                // A lone decimal point typed into the gross amount counts as empty on leaving it.
                Ui.Leave(Get<TextBox>(form, "txtGROSSAMT"), ".", Get<TextBox>(form, "txtREMARK"));
                Assert.Equal("0.00", Text(form, "txtGROSSAMT"));
            });
        }

        [Fact]
        public void SavingANewCreditEstimateWritesLinesHeaderDayBookAndReceivable()
        {
            Ui.Run(() =>
            {
                string bill = SaveNew("OTHER SAVE", "CUSTOMER CREDIT");
                // EN/ is the prefix of the NET estimate series, matching the NET bill type written
                // to the header below.
                Assert.StartsWith("EN/", bill);

                DataTable lines = Db.Query("select UOM, Address, MobileNo from PCSNP_BILL where BillNo=@p0 and SettType='WP'", bill);
                // Units are sorted before comparing because the query gives no row order.
                Assert.Equal(new[] { "MTR", "PCS" }, lines.Rows.Cast<DataRow>().Select(r => r["UOM"].ToString()).OrderBy(u => u));
                // Each line row repeats the address and mobile number entered on the header part
                // of the screen.
                Assert.All(lines.Rows.Cast<DataRow>(), r => Assert.Equal("MAIN ROAD|9876543210", r["Address"] + "|" + r["MobileNo"]));

                DataRow head = Db.Query("select * from PCSNP_BILLPRINT where BillNo=@p0 and SettType='WP'", bill).Rows[0];
                Assert.Equal("KPN PARCEL", head["TransportName"]);
                Assert.Equal(1390, Num(head["Gross_Amt"]));
                Assert.Equal(1470, Num(head["Total_Amt"]));
                Assert.Equal(500, Num(head["Adv_Amt"]));
                Assert.Equal(970, Num(head["Bal_Amt"]));
                Assert.Equal("3", head["TotalCase"]);
                Assert.Equal("NET", head["BillType"]);

                // The day book entry is keyed by the bill number in Narration and carries the full
                // net amount, not the balance.
                Assert.Equal(1470, Num(Db.Scalar("select Amount from PCSNP_DAYBOOK_MANAGEMENT where Narration=@p0 and DayBook_Head='WP'", bill)));
                DataRow ar = Db.Query("select DR, CR, Type from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@p0", bill).Rows[0];
                // The receivable row debits the net 1470 and credits the 500 advance, leaving the
                // same 970 as the header's balance.
                Assert.Equal("1470|500|WP", Num(ar["DR"]) + "|" + Num(ar["CR"]) + "|" + ar["Type"]);
            });
        }

        [Fact]
        public void AReopenedEstimateLosesALineAndIsUpdated()
        {
            Ui.Run(() =>
            {
                string bill = SaveNew("OTHER REOPEN", "CASH");
                var form = Ui.Open<ESTIMATEOTHER>();
                // F2 is sent with no source control and must raise no message before the bill
                // number is typed in.
                Assert.Empty(Ui.Messages(() => Ui.Key(form, null, Keys.F2)));
                Assert.Empty(Ui.Messages(() => Set(form, "txtORDERNO", bill)));
                var grid = Get<DataGridView>(form, "dgvORDER");
                // A reopened estimate shows the customer name and the address joined by a hyphen
                // in the name box.
                Assert.Equal("OTHER REOPEN-MAIN ROAD", Text(form, "txtCUSTNAME"));
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal(1470, Num(Text(form, "txtNETAMT")));

                // Answering No to the prompt on row 1 removes the CLOTH line. Net drops by 200 +
                // 10 to 1260, and the balance drops by the same to 760.
                Assert.Equal(new[] { "What you want to do ?" }, Ui.Messages(() => Ui.DoubleClick(grid, 1), DialogResult.No));
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("1260.00", Text(form, "txtNETAMT"));
                Assert.Equal("760.00", Text(form, "txtBALAMT"));

                // One PCS at 100 with GST 5% adds 105, taking the balance from 760 to 865.
                AddLine(form, "CAP", "1", "1", "PCS", "100", "GST 5%");
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("865.00", Text(form, "txtBALAMT"));
                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(form, "btnSAVE").PerformClick()));
                DataTable lines = Db.Query("select Particular from PCSNP_BILL where BillNo=@p0", bill);
                // The update replaces the stored lines with the grid: CLOTH is gone and CAP has
                // been added.
                Assert.Equal(new[] { "CAP", "SHIRT" }, lines.Rows.Cast<DataRow>().Select(r => r["Particular"].ToString()).OrderBy(p => p));
                Assert.Equal(865, Num(Db.Scalar("select Bal_Amt from PCSNP_BILLPRINT where BillNo=@p0", bill)));
            });
        }

        [Fact]
        public void ASaveThatFailsPartwayWritesNoPartOfTheBillAndKeepsTheScreen()
        {
            Ui.Run(() =>
            {
                // A remark longer than its column (250) fails the header after the lines went in.
                var form = Fill("OTHER FAIL", "CASH");
                Set(form, "txtREMARK", new string('R', 260));
                // The number is read before saving because the next check looks for lines stored
                // under it.
                string number = Text(form, "txtORDERNO");
                Assert.DoesNotContain("BILL SAVED SUCCESSFULLY", Assert.Single(Ui.Messages(() => Get<Button>(form, "btnSAVE").PerformClick())));
                // No line survives even though lines go in before the header, so the whole save is
                // undone together.
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILL where BillNo=@p0", number)));
                // The grid keeping both rows lets the user correct the remark and save again.
                Assert.Equal(2, Get<DataGridView>(form, "dgvORDER").Rows.Count);

                // An update that fails the same way keeps the estimate's old lines.
                string bill = SaveNew("OTHER FAIL EDIT", "CASH");
                form = Ui.Open<ESTIMATEOTHER>();
                Ui.Key(form, null, Keys.F2);
                Set(form, "txtORDERNO", bill);
                // The line removed on screen must still be in the database after the failed
                // update, as the count of 2 shows.
                Ui.Messages(() => Ui.DoubleClick(Get<DataGridView>(form, "dgvORDER"), 1), DialogResult.No);
                Set(form, "txtREMARK", new string('R', 260));
                Assert.DoesNotContain("BILL UPDATED SUCCESSFULLY", Assert.Single(Ui.Messages(() => Get<Button>(form, "btnSAVE").PerformClick())));
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILL where BillNo=@p0", bill)));
            });
        }

        /// <summary>
        /// The report viewer's Text is what the print checks search for the printed content.
        /// </summary>
        static string Shown(Form report) { return Get<Control>(report, "crystalReportViewer1").Text; }

        [Fact]
        public void PrintingANewEstimateShowsItOnceEachTime()
        {
            Ui.Run(() =>
            {
                var form = Fill("OTHER PRINT", "CASH");
                string bill = Text(form, "txtORDERNO");
                Assert.Empty(Ui.Messages(() => Get<Button>(form, "btnPRINT").PerformClick()));
                string first = Shown(Assert.Single(Ui.OpenForms("ESTIMATEPRINT")));
                Assert.Contains("CLOTH", first);
                Assert.Contains("KPN PARCEL", first);
                // No print rows for the bill remain once the report is shown.
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_PRINTBILL where BillNo=@p0", bill)));

                // Printing does not take the number, so the same number prints again, with only
                // the lines entered this time.
                Assert.Equal(bill, Text(form, "txtORDERNO"));
                Set(form, "txtCUSTNAME", "OTHER PRINT");
                AddLine(form, "SHIRT", "2", "10", "PCS", "100", "GST 18%");
                Assert.Empty(Ui.Messages(() => Get<Button>(form, "btnPRINT").PerformClick()));
                string second = Shown(Ui.OpenForms("ESTIMATEPRINT")[1]);
                Assert.DoesNotContain("CLOTH", second);
                // SHIRT appearing on a single report line shows that the first print's rows did
                // not carry over into the second.
                Assert.Single(second.Split('\n').Where(l => l.Contains("SHIRT")));

                // A print whose header cannot be written leaves no print rows and keeps the lines.
                Set(form, "txtCUSTNAME", "OTHER PRINT");
                AddLine(form, "CAP", "1", "1", "PCS", "100", "GST 5%");
                Set(form, "txtREMARK", new string('R', 260));
                // The over-long remark makes the print show one message instead of a report, so
                // the window count stays at 2 and no print rows are left behind.
                Assert.Single(Ui.Messages(() => Get<Button>(form, "btnPRINT").PerformClick()));
                Assert.Equal(2, Ui.OpenForms("ESTIMATEPRINT").Count);
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_PRINTBILL where BillNo=@p0", bill)));
                // The grid still holds the CAP line, so the print can be tried again.
                Assert.Equal(1, Get<DataGridView>(form, "dgvORDER").Rows.Count);
            });
        }

        [Fact]
        public void SavingWithoutACustomerNameWritesNothingAndSaysSo()
        {
            Ui.Run(() =>
            {
                var form = Fill("", "CASH");
                // The series number and header count are taken before the save so the checks below
                // can prove that neither moved.
                object series = Db.Scalar("select CurrNo from PCSNP_SERIES where Transaction_Description='ESTIMATE NET'");
                object headers = Db.Scalar("select count(*) from PCSNP_BILLPRINT");
                // No message box appears, because the refusal is shown as a tooltip instead.
                Assert.Empty(Ui.Messages(() => Get<Button>(form, "btnSAVE").PerformClick()));
                var tip = Get<ToolTip>(form, "tooltip");
                // ToolTip keeps its popup window in the non-public tooltip_window field. Reading
                // that window's Text gives the tooltip message actually shown.
                var window = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tip);
                Assert.Equal("CUSTOMER NAME SHOULDN'T EMPTY", window.Text);
                Assert.Equal(series, Db.Scalar("select CurrNo from PCSNP_SERIES where Transaction_Description='ESTIMATE NET'"));
                Assert.Equal(headers, Db.Scalar("select count(*) from PCSNP_BILLPRINT"));
                // The two lines stay in the grid after the refusal.
                Assert.Equal(2, Get<DataGridView>(form, "dgvORDER").Rows.Count);
            });
        }
    }
}
