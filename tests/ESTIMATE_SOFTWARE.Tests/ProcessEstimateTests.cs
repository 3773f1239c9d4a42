/*
 * Drives the estimate form on a single UI thread through the support helpers, then checks both
 * what the screen shows and what is stored in the database. The private helpers type into named
 * controls found by reflection, click buttons while collecting and answering any message boxes,
 * and read a series' next number straight from PCSNP_SERIES for the form's session. Most tests
 * build the same two-line estimate worth 441.00 and then save, reopen, change, delete or print it.
 * All tests share one database, and every save advances a series counter, so the tests read
 * expected numbers at run time rather than fixing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ESTIMATE_SOFTWARE.Tests
{
    /// <summary>
    /// PROCESSESTIMATE driven as a user would: lines, tax rules, save, reopen, update, delete, print.
    /// Numbers come from the series, which other tests advance, so each test reads them.
    /// </summary>
    public class ProcessEstimateTests
    {
        /// <summary>
        /// Looks up the form's field by name through Ui.Get, so these names must match the form's
        /// control fields exactly; a name that matches no field throws MissingFieldException.
        /// </summary>
        static T Get<T>(Form f, string name) where T : class { return Ui.Get<T>(f, name); }
        static string Text(Form f, string name) { return Get<Control>(f, name).Text; }
        static void Set(Form f, string name, string text) { Get<Control>(f, name).Text = text; }
        static DataGridView Grid(Form f) { return Get<DataGridView>(f, "dgvORDER"); }
        /// <summary>
        /// Returns the text of every message box the click raised, in order, each one answered with
        /// answer; an empty list means the click showed none.
        /// </summary>
        static List<string> Click(Form f, string button, DialogResult answer = DialogResult.OK)
        {
            return Ui.Messages(() => Get<Button>(f, button).PerformClick(), answer);
        }

        /// <summary>
        /// Loading must show no message box; f is assigned inside the lambda because Ui.Messages
        /// returns only the message texts.
        /// </summary>
        static PROCESSESTIMATE Open()
        {
            PROCESSESTIMATE f = null;
            Assert.Empty(Ui.Messages(() => f = Ui.Open<PROCESSESTIMATE>()));
            return f;
        }

        /// <summary>
        /// Fills the line editors in the order design, box, pieces, rate, tax code, then presses
        /// Add; box defaults to "1".
        /// </summary>
        static List<string> AddLine(Form f, string dno, string pcs, string rate, string tax, string box = "1")
        {
            Set(f, "txtDNO", dno); Set(f, "txtBOX", box); Set(f, "txtPCSDOZEN", pcs); Set(f, "txtRATE", rate); Set(f, "cmbGST", tax);
            return Click(f, "btnADD");
        }

        static string Customer(Form f)
        {
            // The random suffix keeps each customer name unique across tests that share the
            // database, which lets a test expect exactly one customer row and one opening-balance
            // row for it.
            string name = "CUST " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Set(f, "txtCUSTNAME", name); Set(f, "txtMOBILENO", "9876543210"); Set(f, "txtADDRESS", "MAIN ROAD");
            return name;
        }

        /// <summary>
        /// Reads the form's private session field; the series lookup and every table query below
        /// are keyed on it.
        /// </summary>
        static string Session(Form f) { return Ui.Get<string>(f, "session"); }

        static string Next(Form f, string series)
        {
            // Builds prefix plus current counter for the series in this session. Before a save it
            // equals the number the form shows; after a successful save it has moved on.
            return Convert.ToString(Db.Scalar("select Prefix + CONVERT(VARCHAR(20), CurrNo) from PCSNP_SERIES where Transaction_Description=@p0 and Session=@p1", series, Session(f)));
        }

        static int Count(string table, string where, params object[] args)
        {
            // table and where are spliced into the SQL text, while the values bind as @p0, @p1 and
            // so on.
            return Convert.ToInt32(Db.Scalar("select count(*) from " + table + " where " + where, args));
        }

        static double Num(object v) { return Convert.ToDouble(v); }

        // Two lines: 3 x 100 at GST 12% (300 + 36) and 2 x 50 at GST 5% (100 + 5): gross 441.00.
        static void TwoLines(Form f)
        {
            Assert.Empty(AddLine(f, "D1", "3", "100", "GST 12%"));
            Assert.Empty(AddLine(f, "D2", "2", "50", "GST 5%"));
        }

        /// <summary>
        /// Captures the number shown before saving, because a successful save resets the form to
        /// the next number; exactly one message, the success message, must appear.
        /// </summary>
        static string SaveNew(Form f, string mode)
        {
            string no = Text(f, "txtORDERNO");
            Customer(f);
            TwoLines(f);
            Set(f, "cmbSMODE", mode);
            Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Click(f, "btnSAVE"));
            return no;
        }

        /// <summary>
        /// Checking the edit radio and then typing the number loads that estimate; no message box
        /// may appear while it loads.
        /// </summary>
        static void Reopen(Form f, string no)
        {
            Get<RadioButton>(f, "rbtnEORDER").Checked = true;
            Assert.Empty(Ui.Messages(() => Set(f, "txtORDERNO", no)));
        }

        static void PickRow(Form f, int row, DialogResult answer)
        {
            // Double-clicking a line asks exactly one question. Yes loads the line into the
            // editors for change, and No removes it, as the two Reopen tests show.
            Assert.Single(Ui.Messages(() => Ui.DoubleClick(Grid(f), row), answer));
        }

        static string AllText(Control c)
        {
            // Joins a control's text with the text of all its descendants, depth first, so report
            // content can be searched whichever control holds it.
            return c.Text + "\n" + string.Join("\n", c.Controls.Cast<Control>().Select(AllText));
        }

        [Fact]
        public void Opens_WithSeededCombos_AndNextNumber()
        {
            Ui.Run(() =>
            {
                var f = Open();
                Assert.Contains("CASH", Get<ComboBox>(f, "cmbSMODE").Items.Cast<object>().Select(x => x.ToString()));
                Assert.Contains("GST 18% INC", Get<ComboBox>(f, "cmbGST").Items.Cast<object>().Select(x => x.ToString()));
                // A new form starts in create mode on the net series; choosing DISCOUNT as the
                // bill type switches the shown number to the discount series.
                Assert.True(Get<RadioButton>(f, "rbtnCRORDER").Checked);
                Assert.Equal(Next(f, "ESTIMATE NET"), Text(f, "txtORDERNO"));
                Set(f, "cmbBILLTYPE", "DISCOUNT");
                Assert.Equal(Next(f, "ESTIMATE DISCOUNT"), Text(f, "txtORDERNO"));
            });
        }

        [Fact]
        public void AddLine_ExtraCode_TaxesTheValue()
        {
            Ui.Run(() =>
            {
                var f = Open();
                Assert.Empty(AddLine(f, "D1", "3", "100", "GST 12%"));
                Assert.Equal(1, Grid(f).Rows.Count);
                // Column 7 holds the line value: 3 pieces × 100 = 300. GST 12% adds 36 for a gross
                // of 336, and the serial moves on to 2.
                Assert.Equal(300.0, Num(Grid(f)[7, 0].Value));
                Assert.Equal("300.00", Text(f, "txtTAXAMT"));
                Assert.Equal("36.00", Text(f, "txtGST"));
                Assert.Equal("336.00", Text(f, "txtGROSSAMT"));
                Assert.Equal("2", Text(f, "txtSNO"));

                // A lone decimal point typed into the taxable or GST box counts as empty on leaving it.
                foreach (string box in new[] { "txtTAXAMT", "txtGST" })
                {
                    Ui.Leave(Get<TextBox>(f, box), ".", Get<TextBox>(f, "txtREMARK"));
                    Assert.Equal("0.00", Text(f, box));
                }
            });
        }

        // Low floors GST whose paise are under 50, Both rounds up from 50, High rounds up from 50.
        [Theory]
        [InlineData("GST 5% INC", "3", "285.71", "14.00")]   // 14.29 -> 14
        [InlineData("GST 12% INC", "5", "446.43", "54.00")]  // 53.57 -> 54
        [InlineData("GST 18% INC", "3", "254.24", "46.00")]  // 45.76 -> 46
        public void AddLine_InclusiveCode_BacksOutAndRoundsTax(string code, string pcs, string taxable, string gst)
        {
            Ui.Run(() =>
            {
                var f = Open();
                // Inclusive codes treat pieces × rate as tax-inclusive and back out the taxable
                // value: 300 / 1.05 = 285.71, 500 / 1.12 = 446.43, 300 / 1.18 = 254.24. What
                // remains is the GST before rounding.
                Assert.Empty(AddLine(f, "D1", pcs, "100", code));
                Assert.Equal(taxable, Text(f, "txtTAXAMT"));
                Assert.Equal(gst, Text(f, "txtGST"));
            });
        }

        [Fact]
        public void AddLine_SameDesignCodeAndRate_MergesIntoFirst()
        {
            Ui.Run(() =>
            {
                var f = Open();
                Assert.Empty(AddLine(f, "D1", "3", "100", "GST 12%"));
                Assert.Empty(AddLine(f, "D1", "2", "100", "GST 12%"));
                Assert.Equal(1, Grid(f).Rows.Count);
                // The same design and rate fold into row 0: column 3 pieces go 3 + 2 = 5 and
                // column 2 boxes go 1 + 1 = 2, giving 500 taxable and 60 GST.
                Assert.Equal(5.0, Num(Grid(f)[3, 0].Value));
                Assert.Equal(2.0, Num(Grid(f)[2, 0].Value));
                Assert.Equal("500.00", Text(f, "txtTAXAMT"));
                Assert.Equal("60.00", Text(f, "txtGST"));

                // An empty box merges as none.
                Assert.Empty(AddLine(f, "D1", "1", "100", "GST 12%", ""));
                // Pieces reach 6 while boxes stay at 2.
                Assert.Equal(6.0, Num(Grid(f)[3, 0].Value));
                Assert.Equal(2.0, Num(Grid(f)[2, 0].Value));
            });
        }

        [Fact]
        public void AddLine_EmptyPieces_ShowsMessage_AddsNothing()
        {
            Ui.Run(() =>
            {
                var f = Open();
                Assert.Equal(new[] { "PCS/DOZEN SHOULD NOT EMPTY" }, AddLine(f, "D1", "", "100", "GST 12%"));
                // Validation stops the Add before any grid row is created.
                Assert.Equal(0, Grid(f).Rows.Count);
            });
        }

        [Fact]
        public void SaveNew_Cash_WritesRowsFromTheSeries_AndResets()
        {
            Ui.Run(() =>
            {
                var f = Open();
                string ses = Session(f);
                string no = Text(f, "txtORDERNO");
                // Read before saving: the day-book row must carry this receipt number, and the
                // save must advance the Receipt series past it.
                string receipt = Next(f, "Receipt");
                string name = Customer(f);
                TwoLines(f);
                Set(f, "cmbSMODE", "CASH");
                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Click(f, "btnSAVE"));

                // Each grid line becomes one PCSNP_BILL row with settlement type WOP. The single
                // PCSNP_BILLPRINT header carries the whole 441 gross (300 + 36 + 100 + 5) in its
                // Cash column.
                Assert.Equal(2, Count("PCSNP_BILL", "BillNo=@p0 and SettType='WOP' and Session=@p1", no, ses));
                var head = Db.Query("select Cash,Credit,Total_Amt,CustomerName from PCSNP_BILLPRINT where BillNo=@p0 and Session=@p1", no, ses);
                Assert.Equal(1, head.Rows.Count);
                Assert.Equal(441.0, Num(head.Rows[0]["Cash"]));
                Assert.Equal(name, head.Rows[0]["CustomerName"]);
                var day = Db.Query("select Reference_No,Amount from PCSNP_DAYBOOK_MANAGEMENT where Narration=@p0 and DayBook_Head='WOP' and Session=@p1", no, ses);
                Assert.Equal(1, day.Rows.Count);
                Assert.Equal(receipt, day.Rows[0]["Reference_No"]);
                Assert.NotEqual(receipt, Next(f, "Receipt"));
                Assert.NotEqual(no, Next(f, "ESTIMATE NET"));
                // A cash sale writes no receivable settlement row, yet the customer row and an
                // opening-balance row are each created once.
                Assert.Equal(0, Count("PCSNP_AR_CUSTSETTLEMENT", "AR_ReceiptNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(1, Count("PCSNP_CUSTOMER", "CustomerName=@p0", name));
                Assert.Equal(1, Count("PCSNP_OPNBAL", "CustomerName=@p0", name));
                // reset to a fresh estimate
                Assert.Equal(0, Grid(f).Rows.Count);
                Assert.Equal("", Text(f, "txtCUSTNAME"));
                Assert.Equal(Next(f, "ESTIMATE NET"), Text(f, "txtORDERNO"));
            });
        }

        [Fact]
        public void SaveNew_CreditMode_DiscountSeries_WritesArRow()
        {
            Ui.Run(() =>
            {
                var f = Open();
                Set(f, "cmbBILLTYPE", "DISCOUNT");
                // The discount series supplies the number, so SaveNew must have used exactly the
                // counter read here and then advanced it.
                string before = Next(f, "ESTIMATE DISCOUNT");
                string no = SaveNew(f, "CUSTOMER CREDIT");
                Assert.Equal(before, no);
                Assert.NotEqual(before, Next(f, "ESTIMATE DISCOUNT"));
                // Customer credit adds one receivable row for the full 441, with the same amount
                // in Credit_Amt and DR and with type WOP.
                var ar = Db.Query("select Credit_Amt,DR,Type from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@p0 and Session=@p1", no, Session(f));
                Assert.Equal(1, ar.Rows.Count);
                Assert.Equal(441.0, Num(ar.Rows[0]["Credit_Amt"]));
                Assert.Equal(441.0, Num(ar.Rows[0]["DR"]));
                Assert.Equal("WOP", ar.Rows[0]["Type"]);
            });
        }

        [Fact]
        public void Reopen_ChangeALine_Update()
        {
            Ui.Run(() =>
            {
                var f = Open();
                string ses = Session(f);
                string no = SaveNew(f, "CASH");
                Reopen(f, no);
                Assert.Equal(2, Grid(f).Rows.Count);
                // Reloading restores both lines, the taxable total of 400 (300 + 100) in label18,
                // the 441 gross, and the customer, address and settlement mode.
                Assert.Equal("400.00", Text(f, "label18"));
                Assert.Equal(441.0, Num(Text(f, "txtGROSSAMT")));
                Assert.StartsWith("CUST ", Text(f, "txtCUSTNAME"));
                Assert.Equal("MAIN ROAD", Text(f, "txtADDRESS"));
                Assert.Equal("CASH", Text(f, "cmbSMODE"));

                // Yes moves D1 into the editors, and Add then writes it back in place rather than
                // appending, so 5 × 100 = 500 plus D2's 100 gives 600 taxable.
                PickRow(f, 0, DialogResult.Yes);
                Assert.Equal("D1", Text(f, "txtDNO"));
                Set(f, "txtPCSDOZEN", "5");
                Assert.Empty(Click(f, "btnADD"));
                Assert.Equal(2, Grid(f).Rows.Count);
                Assert.Equal("600.00", Text(f, "txtTAXAMT"));
                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Click(f, "btnSAVE"));

                // The update rewrites the stored line and both totals: 500 + 60 for D1 plus 105
                // for D2 makes 665, which also reaches the day-book Cash amount.
                Assert.Equal(5.0, Num(Db.Scalar("select PCS from PCSNP_BILL where BillNo=@p0 and DNO='D1' and Session=@p1", no, ses)));
                Assert.Equal(2, Count("PCSNP_BILL", "BillNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(665.0, Num(Db.Scalar("select Total_Amt from PCSNP_BILLPRINT where BillNo=@p0 and Session=@p1", no, ses)));
                Assert.Equal(665.0, Num(Db.Scalar("select Cash from PCSNP_DAYBOOK_MANAGEMENT where Narration=@p0 and Session=@p1", no, ses)));
            });
        }

        [Fact]
        public void Reopen_PickNo_DeletesTheLine()
        {
            Ui.Run(() =>
            {
                var f = Open();
                string no = SaveNew(f, "CASH");
                Reopen(f, no);
                // No removes D1 outright. D2 is renumbered to serial 1 in column 0, the gross
                // falls to D2's 100 + 5 = 105, and the next serial is 2.
                PickRow(f, 0, DialogResult.No);
                Assert.Equal(1, Grid(f).Rows.Count);
                Assert.Equal("D2", Grid(f)[1, 0].Value.ToString());
                Assert.Equal("1", Grid(f)[0, 0].Value.ToString());
                Assert.Equal("105.00", Text(f, "txtGROSSAMT"));
                Assert.Equal("2", Text(f, "txtSNO"));
            });
        }

        [Fact]
        public void Update_UnknownNumber_SaysSo_WritesNoLines()
        {
            Ui.Run(() =>
            {
                var f = Open();
                // This number was never issued, so edit mode loads nothing and the save finds no
                // estimate to update.
                string no = "EN/X" + Guid.NewGuid().ToString("N").Substring(0, 6);
                Reopen(f, no);
                Customer(f);
                Assert.Empty(AddLine(f, "D1", "3", "100", "GST 12%"));
                Assert.Equal(new[] { "BILL NO. DOESN'T EXIST" }, Click(f, "btnSAVE"));
                // No line is written under that number in any session.
                Assert.Equal(0, Count("PCSNP_BILL", "BillNo=@p0", no));
            });
        }

        [Fact]
        public void Delete_RemovesTheWopRows()
        {
            Ui.Run(() =>
            {
                var f = Open();
                string ses = Session(f);
                string no = SaveNew(f, "CUSTOMER CREDIT");
                Reopen(f, no);
                // Deleting an estimate saved on credit clears its lines, header, day-book entry
                // and receivable row for the session.
                Assert.Equal(new[] { "ESTIMATE DELETED SUCCESSFULLY" }, Click(f, "btnDELETE"));
                Assert.Equal(0, Count("PCSNP_BILL", "BillNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(0, Count("PCSNP_BILLPRINT", "BillNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(0, Count("PCSNP_DAYBOOK_MANAGEMENT", "Narration=@p0 and Session=@p1", no, ses));
                Assert.Equal(0, Count("PCSNP_AR_CUSTSETTLEMENT", "AR_ReceiptNo=@p0 and Session=@p1", no, ses));
            });
        }

        [Fact]
        public void SaveAndPrint_SavesAndOpensTheEstimateReport()
        {
            Ui.Run(() =>
            {
                var f = Open();
                string no = Text(f, "txtORDERNO");
                Customer(f);
                TwoLines(f);
                Set(f, "cmbSMODE", "CASH");
                // Save-and-print gives the same success message as Save, then leaves exactly one
                // ESTIMATECUSTOMER report open.
                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Click(f, "btnSPRINT"));
                Assert.Equal(2, Count("PCSNP_BILL", "BillNo=@p0 and Session=@p1", no, Session(f)));
                var report = Assert.Single(Ui.OpenForms("ESTIMATECUSTOMER"));
                string text = AllText(report);
                Assert.Contains(no, text);
                Assert.Contains("D1", text);
                Assert.Contains("D2", text);
                // The report must show the number, both designs and the 441 gross, and the
                // estimate form itself has been reset.
                Assert.Contains("441", text);
                Assert.Equal("", Text(f, "txtCUSTNAME"));
            });
        }

        [Fact]
        public void PrintWithoutSaving_OpensPrintReport_LeavesNoRows()
        {
            Ui.Run(() =>
            {
                var f = Open();
                string ses = Session(f);
                string no = Text(f, "txtORDERNO");
                Customer(f);
                TwoLines(f);
                Set(f, "cmbSMODE", "CASH");
                // Printing without saving shows no message and opens ESTIMATEPRINT with both
                // lines.
                Assert.Empty(Click(f, "btnPRINT"));
                var report = Assert.Single(Ui.OpenForms("ESTIMATEPRINT"));
                string text = AllText(report);
                Assert.Contains("D1", text);
                Assert.Contains("D2", text);
                // Afterwards there are no print rows and no bill rows under this number, and the
                // net series still shows the same number, so printing consumed nothing.
                Assert.Equal(0, Count("PCSNP_PRINTBILL", "BillNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(0, Count("PCSNP_PRINTBILLPRINT", "BillNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(0, Count("PCSNP_BILL", "BillNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(no, Next(f, "ESTIMATE NET"));
            });
        }

        [Fact]
        public void OverallDiscount_EnterOnEmptyDesignBox_RepricesLines()
        {
            Ui.Run(() =>
            {
                string code = "DV " + Guid.NewGuid().ToString("N").Substring(0, 6);
                // Adds a tax code at 12% on the discounted value, with a unique name so it cannot
                // clash with seeded codes.
                Db.Exec("insert into PCSNP_TAX(TaxCode,CumType,TaxOn,TaxOn1,STax,STax1,TaxType,TaxOD,VAT,VAT1,VAT2,RoundTax) values(@p0,'Percentage','On Discounted Value','On Value','Extra','Extra','None','N',12,0,0,0)", code);
                // The 10% overall discount holds for this test only, because Ui.Run restores the
                // settings when the body ends.
                Env.Setting("ovadisc", "10");
                var f = Open();
                Assert.Empty(AddLine(f, "D1", "3", "100", code));
                Assert.Equal("300.00", Text(f, "txtTAXAMT"));
                // Return in the empty design box applies the discount to every line. Rate 100 less
                // 10% gives 90 in column 4, the discount for 3 pieces is 30 in column 10, taxable
                // is 270, GST is 12% of 270 = 32.40, and the gross is 302.40.
                Assert.Empty(Ui.Messages(() => Ui.Key(f, Get<Control>(f, "txtDNO"), Keys.Return)));
                Assert.Equal("90.00", Grid(f)[4, 0].Value.ToString());
                Assert.Equal("30.00", Grid(f)[10, 0].Value.ToString());
                Assert.Equal("270.00", Text(f, "txtTAXAMT"));
                Assert.Equal("32.40", Text(f, "txtGST"));
                Assert.Equal("302.40", Text(f, "txtGROSSAMT"));

                // Leaving the miscellaneous box takes the discount off packing, GST and
                // miscellaneous once: a lone point counts as none, and leaving again changes nothing.
                Set(f, "txtPCKCHARGE", "50");
                Ui.Leave(Get<TextBox>(f, "txtMISCELLANEOUS"), ".", Get<TextBox>(f, "txtREMARK"));
                Assert.Equal("0.00", Text(f, "txtMISCELLANEOUS"));
                // Leaving with 10 takes 10% off packing (50 → 45), GST (32.40 → 29.16) and
                // miscellaneous (10 → 9). Leaving again with the 9.00 already shown must not
                // discount a second time.
                Ui.Leave(Get<TextBox>(f, "txtMISCELLANEOUS"), "10", Get<TextBox>(f, "txtREMARK"));
                Ui.Leave(Get<TextBox>(f, "txtMISCELLANEOUS"), Text(f, "txtMISCELLANEOUS"), Get<TextBox>(f, "txtREMARK"));
                Assert.Equal("45.00|29.16|9.00|335.16", Text(f, "txtPCKCHARGE") + "|" + Text(f, "txtGST") + "|" + Text(f, "txtMISCELLANEOUS") + "|" + Text(f, "txtGROSSAMT"));
            });
        }

        [Fact]
        public void ASaveOrPrintThatFailsPartwayWritesNoPartOfTheBillAndKeepsTheScreen()
        {
            Ui.Run(() =>
            {
                // A remark longer than its column (250) fails the header after the lines went in.
                var f = Open();
                string ses = Session(f);
                string no = Text(f, "txtORDERNO");
                Customer(f);
                TwoLines(f);
                // No PCSNP_BILL row survives the failed header, so the line inserts were undone
                // with it, and the grid keeps both lines for another attempt.
                Set(f, "txtREMARK", new string('R', 260));
                Assert.DoesNotContain("BILL SAVED SUCCESSFULLY", Assert.Single(Click(f, "btnSAVE")));
                Assert.Equal(0, Count("PCSNP_BILL", "BillNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(2, Grid(f).Rows.Count);

                // Printing without saving fails the same way: no print rows, no report, the lines stay.
                no = Text(f, "txtORDERNO");
                Assert.Single(Click(f, "btnPRINT"));
                Assert.Empty(Ui.OpenForms("ESTIMATEPRINT"));
                Assert.Equal(0, Count("PCSNP_PRINTBILL", "BillNo=@p0 and Session=@p1", no, ses));
                Assert.Equal(2, Grid(f).Rows.Count);

                // An update that fails the same way keeps the estimate's old lines.
                f = Open();
                no = SaveNew(f, "CASH");
                Reopen(f, no);
                // One line is removed on screen before the failing update, yet both stored lines
                // must still be there afterwards.
                PickRow(f, 0, DialogResult.No);
                Set(f, "txtREMARK", new string('R', 260));
                Assert.DoesNotContain("BILL UPDATED SUCCESSFULLY", Assert.Single(Click(f, "btnSAVE")));
                Assert.Equal(2, Count("PCSNP_BILL", "BillNo=@p0 and Session=@p1", no, ses));
            });
        }

        [Fact]
        public void Save_NoCustomerName_ShowsTip_WritesNothing()
        {
            Ui.Run(() =>
            {
                var f = Open();
                string no = Text(f, "txtORDERNO");
                TwoLines(f);
                // A missing customer name shows no message box. The warning goes into the form's
                // tooltip, whose text is read from the ToolTip's private tooltip_window field.
                Assert.Empty(Click(f, "btnSAVE"));
                var tip = Get<ToolTip>(f, "tooltip");
                var window = (Control)typeof(ToolTip).GetField("tooltip_window", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tip);
                Assert.Equal("CUSTOMER NAME SHOULDN'T EMPTY", window.Text);
                Assert.Equal(0, Count("PCSNP_BILL", "BillNo=@p0", no));
                // Nothing is saved, the series is not advanced and the lines stay on screen.
                Assert.Equal(no, Next(f, "ESTIMATE NET"));
                Assert.Equal(2, Grid(f).Rows.Count);
            });
        }

        [Fact]
        public void Save_EachSettlementMode_PutsTheAmountInItsColumn()
        {
            Ui.Run(() =>
            {
                var f = Open();
                var columns = new[] { "Cash", "Cheque", "CBCard", "TransferAmt", "Paytm", "Credit" };
                var modes = new[] { "CASH", "CHEQUE", "CREDIT CARD", "BANK TRANSFER", "PAYTM", "CUSTOMER CREDIT" };
                // One form serves all six saves, because each success resets it to the next
                // number. Every mode must put 441 in its own column and zero in the other five.
                for (int m = 0; m < modes.Length; m++)
                {
                    string no = SaveNew(f, modes[m]);
                    var head = Db.Query("select " + string.Join(",", columns) + " from PCSNP_BILLPRINT where BillNo=@p0 and Session=@p1", no, Session(f)).Rows[0];
                    for (int c = 0; c < columns.Length; c++)
                        Assert.True((c == m ? 441.0 : 0.0) == Num(head[columns[c]]), modes[m] + ": " + columns[c] + " = " + head[columns[c]]);
                }
            });
        }

        [Fact]
        public void Update_ArRow_FollowsTheMode()
        {
            Ui.Run(() =>
            {
                var f = Open();
                string ses = Session(f);
                string no = SaveNew(f, "CASH");
                // Recounts this estimate's receivable rows each time it is called.
                Func<int> ar = () => Count("PCSNP_AR_CUSTSETTLEMENT", "AR_ReceiptNo=@p0 and Session=@p1", no, ses);
                Assert.Equal(0, ar());

                Reopen(f, no);
                // Switching to customer credit on update creates the receivable row.
                Set(f, "cmbSMODE", "CUSTOMER CREDIT");
                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Click(f, "btnSAVE"));
                Assert.Equal(1, ar());

                Reopen(f, no);
                // Adding D3 at 1 × 100 plus 12% = 112 raises the gross to 441 + 112 = 553. The
                // existing receivable row is updated, not duplicated.
                Assert.Empty(AddLine(f, "D3", "1", "100", "GST 12%"));
                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Click(f, "btnSAVE"));
                Assert.Equal(1, ar());
                Assert.Equal(553.0, Num(Db.Scalar("select Credit_Amt from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@p0 and Session=@p1", no, ses)));

                Reopen(f, no);
                // Switching back to cash removes the receivable row.
                Set(f, "cmbSMODE", "CASH");
                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Click(f, "btnSAVE"));
                Assert.Equal(0, ar());
            });
        }
    }
}
