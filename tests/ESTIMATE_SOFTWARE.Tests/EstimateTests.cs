/*
 * Drives the ESTIMATE form as a user would, through the Ui helpers inside Ui.Run, and checks the
 * grid, the total boxes and the rows the form writes through Db. AddLine fills the line inputs and
 * returns the messages that clicking ADD raised, leaving each test to assert on them. Line
 * arithmetic is tested for the stock GST codes and for tax codes that AddTax inserts into
 * PCSNP_TAX. Saving, reopening through rbtnEORDER and the order number, editing or deleting a
 * picked line, and failed saves are all checked against the stored rows. Unique names and the
 * Session setting keep each test's queries on its own rows.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ESTIMATE_SOFTWARE.Tests
{
    /// <summary>
    /// The ESTIMATE screen (particulars and design numbers, SettType 'WP') driven as a user would.
    /// Every test uses its own particular and customer names, so none depends on another's rows.
    /// </summary>
    public class EstimateTests
    {
        /// <summary>
        /// Read from appSettings on each use. Series and bill queries add it so they look only at
        /// rows of that session.
        /// </summary>
        static string Session { get { return ConfigurationManager.AppSettings["Session"]; } }

        static string Unique(string prefix)
        {
            // Appends the first 8 of the 32 hex digits of a new GUID, so particulars and customer
            // names practically never repeat between tests or runs.
            return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        static T Get<T>(Form f, string name) where T : class
        {
            return Ui.Get<T>(f, name);
        }

        static DataGridView Grid(Form f)
        {
            return Get<DataGridView>(f, "dgvORDER");
        }

        static string Cell(Form f, int col, int row)
        {
            // FormattedValue compares cells as displayed text, so amounts are checked as "1000"
            // rather than as numbers.
            return Grid(f)[col, row].FormattedValue.ToString();
        }

        /// <summary>Fills the line inputs and clicks ADD; returns the messages it showed.</summary>
        static System.Collections.Generic.List<string> AddLine(Form f, string particular, string dno, string box, string pcs, string rate, string tax)
        {
            Get<TextBox>(f, "txtPARTICULAR").Text = particular;
            Get<TextBox>(f, "txtDNO").Text = dno;
            Get<TextBox>(f, "txtBOX").Text = box;
            Get<TextBox>(f, "txtPCSDOZEN").Text = pcs;
            Get<TextBox>(f, "txtRATE").Text = rate;
            Get<ComboBox>(f, "cmbGST").Text = tax;
            return Ui.Messages(() => Get<Button>(f, "btnADD").PerformClick());
        }

        static void Customer(Form f, string name)
        {
            Get<TextBox>(f, "txtCUSTNAME").Text = name;
            Get<TextBox>(f, "txtMOBILENO").Text = "9876543210";
            Get<TextBox>(f, "txtADDRESS").Text = "MAIN ROAD";
        }

        static int CurrNo(string description)
        {
            // Gives the current number of a series in this session, which is also the number a new
            // estimate shows before saving.
            return Convert.ToInt32(Db.Scalar("select CurrNo from PCSNP_SERIES where Transaction_Description=@p0 and Session=@p1", description, Session));
        }

        static void AddTax(string code, string taxon, string taxon1, string stax, string taxtype, double vat, double vat1, double vat2)
        {
            // Inserts a percentage tax code whose TaxOn, TaxOn1, STax, TaxType and three rates
            // come from the arguments. STax1 'Extra', TaxOD 'N' and RoundTax 50 are fixed, and the
            // caller makes the code unique.
            Db.Exec("insert into PCSNP_TAX(TaxCode,CumType,TaxOn,TaxOn1,STax,STax1,TaxType,TaxOD,VAT,VAT1,VAT2,RoundTax) values(@p0,'Percentage',@p1,@p2,@p3,'Extra',@p4,'N',@p5,@p6,@p7,50)",
                code, taxon, taxon1, stax, taxtype, vat, vat1, vat2);
        }

        [Fact]
        public void ExtraCodeGivesTaxableRateTimesPiecesAndGstAtTheRate()
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                // One box of 40 pieces at 25 gives an amount and taxable value of 40 × 25 = 1000,
                // with GST 12% of that being 120.
                Assert.Empty(AddLine(f, Unique("SAREE"), "D1", "1", "40", "25", "GST 12%"));
                Assert.Equal(1, Grid(f).Rows.Count);
                Assert.Equal("1", Cell(f, 0, 0));
                Assert.Equal("1000", Cell(f, 6, 0));
                Assert.Equal("1000", Cell(f, 8, 0));
                Assert.Equal("120", Cell(f, 9, 0));
                Assert.Equal("1000.00", Get<TextBox>(f, "txtTAXAMT").Text);
                Assert.Equal("120.00", Get<TextBox>(f, "txtGST").Text);
                Assert.Equal("1120.00", Get<TextBox>(f, "txtGROSSAMT").Text);
                // After the add, the serial moves on to 2 and the inputs are cleared for the next
                // line.
                Assert.Equal("2", Get<TextBox>(f, "txtSNO").Text);
                Assert.Equal("", Get<TextBox>(f, "txtPARTICULAR").Text);

                // A lone decimal point in the packing charge counts as empty on leaving it.
                Ui.Leave(Get<TextBox>(f, "txtPCKCHARGE"), ".", Get<TextBox>(f, "txtREMARK"));
                Assert.Equal("0.00", Get<TextBox>(f, "txtPCKCHARGE").Text);

                // An overall discount of 10 % comes off packing, GST and miscellaneous once, however
                // often the miscellaneous box is left.
                typeof(ESTIMATE).GetField("ovadisc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(f, 10.0);
                Get<TextBox>(f, "txtPCKCHARGE").Text = "50";
                Ui.Leave(Get<TextBox>(f, "txtMISCELLANEOUS"), "10", Get<TextBox>(f, "txtREMARK"));
                // Leaving the box a second time with its own text must not discount again, so the
                // 10 becomes 9 rather than 8.10.
                Ui.Leave(Get<TextBox>(f, "txtMISCELLANEOUS"), Get<TextBox>(f, "txtMISCELLANEOUS").Text, Get<TextBox>(f, "txtREMARK"));
                // Packing, GST and miscellaneous are each 10% off: 50 to 45, 120 to 108 and 10 to
                // 9.
                Assert.Equal("45.00|108.00|9.00|1144.00", string.Join("|", new[] { "txtPCKCHARGE", "txtGST", "txtMISCELLANEOUS", "txtGROSSAMT" }.Select(b => Get<TextBox>(f, b).Text)));
            });
        }

        /// <summary>
        /// The taxable value is the rate divided by 1 plus the tax rate: 300 / 1.05 = 285.71, 500 /
        /// 1.12 = 446.43 and 300 / 1.18 = 254.24. The tax is the remainder (14.29, 53.57 and
        /// 45.76), rounded by the code's type. Gross adds the rounded tax back, for example 285.71
        /// + 14 = 299.71.
        /// </summary>
        [Theory]
        [InlineData("GST 5% INC", "300", "285.71", "14", "299.71")]   // Low: .29 below .50, floor
        [InlineData("GST 12% INC", "500", "446.43", "54", "500.43")]  // Both: .57 from .50 up, ceiling
        [InlineData("GST 18% INC", "300", "254.24", "46", "300.24")]  // High: .76 from .50 up, ceiling
        public void InclusiveCodeBacksTheTaxOutAndRoundsByItsType(string code, string rate, string taxable, string tax, string gross)
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                // With no design number or box and one piece, the rate is the whole inclusive
                // price.
                Assert.Empty(AddLine(f, Unique("LEHENGA"), "", "", "1", rate, code));
                Assert.Equal(taxable, Cell(f, 8, 0));
                Assert.Equal(tax, Cell(f, 9, 0));
                Assert.Equal(gross, Get<TextBox>(f, "txtGROSSAMT").Text);
            });
        }

        [Fact]
        public void SameParticularDesignCodeAndRateMergeIntoOneLine()
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                string item = Unique("KURTI");
                // The second add matches particular, design number, rate and tax code, so it adds
                // into the first line. Pieces become 10 + 10 = 20, the empty box adds nothing to
                // 1, the amount is 1000 and GST 5% is 50.
                AddLine(f, item, "D7", "1", "10", "50", "GST 5%");
                Assert.Empty(AddLine(f, item, "D7", "", "10", "50", "GST 5%"));
                Assert.Equal(1, Grid(f).Rows.Count);
                Assert.Equal("1", Cell(f, 3, 0));
                Assert.Equal("20", Cell(f, 4, 0));
                Assert.Equal("1000", Cell(f, 6, 0));
                Assert.Equal("50", Cell(f, 9, 0));
                Assert.Equal("1050.00", Get<TextBox>(f, "txtGROSSAMT").Text);
                // Merging takes no new serial, so the next one is still 2.
                Assert.Equal("2", Get<TextBox>(f, "txtSNO").Text);
            });
        }

        [Fact]
        public void NewParticularIsSavedToTheItemsAndOfferedNextTime()
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                string item = Unique("DUPATTA");
                // The unique particular cannot be among the suggestions before the line is added.
                Assert.DoesNotContain(item, Get<TextBox>(f, "txtPARTICULAR").AutoCompleteCustomSource.Cast<string>());
                AddLine(f, item, "", "1", "2", "150", "GST 5%");
                DataTable rows = Db.Query("select Price from PCSNP_ITEM where Particular=@p0", item);
                Assert.Equal(1, rows.Rows.Count);
                // The rate given on the line is stored as the item's price.
                Assert.Equal(150, Convert.ToDouble(rows.Rows[0]["Price"]));
                Assert.Contains(item, Get<TextBox>(f, "txtPARTICULAR").AutoCompleteCustomSource.Cast<string>());
                var next = Ui.Open<ESTIMATE>();
                // A newly opened form offers the new particular as well.
                Assert.Contains(item, Get<TextBox>(next, "txtPARTICULAR").AutoCompleteCustomSource.Cast<string>());
            });
        }

        [Fact]
        public void EmptyParticularIsRefused()
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                Assert.Equal(new[] { "PARTICULAR SHOULD NOT EMPTY" }, AddLine(f, "", "D1", "1", "1", "10", "GST 5%"));
                Assert.Equal(0, Grid(f).Rows.Count);
            });
        }

        [Fact]
        public void SavingANewEstimateWritesTheBillDayBookSeriesAndCustomer()
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                // Both series are read before the save so their advance can be checked afterwards.
                int bill = CurrNo("ESTIMATE NET"), receipt = CurrNo("Receipt");
                string no = Get<TextBox>(f, "txtORDERNO").Text;
                // A new estimate shows the current NET series number with the EN/ prefix.
                Assert.Equal("EN/" + bill, no);
                // Picking a bill type renumbers at once; the save takes NET again.
                var type = Get<ComboBox>(f, "cmbBILLTYPE");
                type.SelectedIndex = 1;
                // Index 1 switches to the discount series with prefix ED/. Going back to index 0
                // restores the same NET number, so switching did not use one up.
                Assert.Equal("ED/" + CurrNo("ESTIMATE DISCOUNT"), Get<TextBox>(f, "txtORDERNO").Text);
                type.SelectedIndex = 0;
                Assert.Equal(no, Get<TextBox>(f, "txtORDERNO").Text);
                string name = Unique("RADHA");
                string item = Unique("SHAWL");
                Customer(f, name);
                // Two boxes of 4 pieces at 250 with GST 12% give 1000 taxable and 120 tax. The
                // header's total and, in CASH mode, its cash column are both 1120.
                AddLine(f, item, "D9", "2", "4", "250", "GST 12%");
                Get<ComboBox>(f, "cmbSMODE").Text = "CASH";

                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));

                DataTable lines = Db.Query("select Particular,DNO,PCS,TaxableAmt,GST,CustomerName from PCSNP_BILL where BillNo=@p0 and SettType='WP' and Session=@p1", no, Session);
                Assert.Equal(1, lines.Rows.Count);
                Assert.Equal(item, lines.Rows[0]["Particular"].ToString());
                Assert.Equal("D9", lines.Rows[0]["DNO"].ToString());
                Assert.Equal(120, Convert.ToDouble(lines.Rows[0]["GST"]));
                DataTable head = Db.Query("select CustomerName,Total_Amt,Cash,SettMode from PCSNP_BILLPRINT where BillNo=@p0 and SettType='WP' and Session=@p1", no, Session);
                Assert.Equal(1, head.Rows.Count);
                Assert.Equal(name, head.Rows[0]["CustomerName"].ToString());
                Assert.Equal(1120, Convert.ToDouble(head.Rows[0]["Total_Amt"]));
                Assert.Equal(1120, Convert.ToDouble(head.Rows[0]["Cash"]));
                DataTable day = Db.Query("select Reference_No,Amount from PCSNP_DAYBOOK_MANAGEMENT where Narration=@p0 and DayBook_Head='WP' and Session=@p1", no, Session);
                Assert.Equal(1, day.Rows.Count);
                // The day book entry refers to the receipt number taken in this save, with the RC/
                // prefix.
                Assert.Equal("RC/" + receipt, day.Rows[0]["Reference_No"].ToString());
                // Each series moves on by exactly one.
                Assert.Equal(bill + 1, CurrNo("ESTIMATE NET"));
                Assert.Equal(receipt + 1, CurrNo("Receipt"));
                Assert.Equal("9876543210", Db.Scalar("select MobileNo from PCSNP_CUSTOMER where CustomerName=@p0", name).ToString());
                // The new customer gets both a customer row holding the mobile number and an
                // opening balance row.
                Assert.Equal(1, Db.Query("select CustomerName from PCSNP_OPNBAL where CustomerName=@p0", name).Rows.Count);
                // The screen is reset for the next estimate.
                Assert.Equal(0, Grid(f).Rows.Count);
                Assert.Equal("", Get<TextBox>(f, "txtCUSTNAME").Text);
            });
        }

        [Fact]
        public void ASaveThatFailsPartwayWritesNoPartOfTheBillAndKeepsTheScreen()
        {
            Ui.Run(() =>
            {
                // A remark longer than its column (250) fails the header after the lines went in.
                var f = Ui.Open<ESTIMATE>();
                string no = Get<TextBox>(f, "txtORDERNO").Text;
                Customer(f, Unique("GITA"));
                AddLine(f, Unique("SILK"), "A1", "1", "10", "100", "GST 5%");
                Get<TextBox>(f, "txtREMARK").Text = new string('R', 260);
                Assert.DoesNotContain("BILL SAVED SUCCESSFULLY", Assert.Single(Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick())));
                // Lines would be stored under the number the screen showed, so finding none means
                // the whole save was undone.
                Assert.Equal(0, Db.Query("select SNo from PCSNP_BILL where BillNo=@p0 and Session=@p1", no, Session).Rows.Count);
                // The grid keeps its line, so the entry is not lost.
                Assert.Equal(1, Grid(f).Rows.Count);

                // An update that fails the same way keeps the estimate's old lines.
                f = Ui.Open<ESTIMATE>();
                no = Get<TextBox>(f, "txtORDERNO").Text;
                Customer(f, Unique("GITA"));
                AddLine(f, Unique("SILK"), "A1", "1", "10", "100", "GST 5%");
                // This first save succeeds; its message is not checked.
                Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick());
                // Choosing edit mode and typing the saved number reopens the estimate before
                // another line is added.
                Get<RadioButton>(f, "rbtnEORDER").Checked = true;
                Get<TextBox>(f, "txtORDERNO").Text = no;
                AddLine(f, Unique("COTTON"), "B2", "1", "3", "200", "GST 18%");
                Get<TextBox>(f, "txtREMARK").Text = new string('R', 260);
                Assert.DoesNotContain("BILL UPDATED SUCCESSFULLY", Assert.Single(Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick())));
                // Only the original SILK line remains stored after the failed update.
                Assert.Equal(1, Db.Query("select SNo from PCSNP_BILL where BillNo=@p0 and Session=@p1", no, Session).Rows.Count);
            });
        }

        [Fact]
        public void ReopenedEstimateTakesANewLineAndSavesAsTheGridShows()
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                string no = Get<TextBox>(f, "txtORDERNO").Text;
                string name = Unique("MEERA");
                string first = Unique("SILK"), second = Unique("COTTON");
                Customer(f, name);
                AddLine(f, first, "A1", "1", "10", "100", "GST 5%");
                Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick());

                Get<RadioButton>(f, "rbtnEORDER").Checked = true;
                Get<TextBox>(f, "txtORDERNO").Text = no;
                // A reopened estimate binds the grid to a DataTable, which the line edits then
                // work on.
                Assert.IsType<DataTable>(Grid(f).DataSource);
                Assert.Equal(1, Grid(f).Rows.Count);
                Assert.Equal(name, Get<TextBox>(f, "txtCUSTNAME").Text);
                Assert.Equal("2", Get<TextBox>(f, "txtSNO").Text);
                // Three pieces at 200 come to 600, with GST 18% of 108. Added to the first line's
                // 1000 + 50, the gross becomes 1758.
                Assert.Empty(AddLine(f, second, "B2", "1", "3", "200", "GST 18%"));
                Assert.Equal(2, Grid(f).Rows.Count);
                var shown = Enumerable.Range(0, 2).Select(r => Cell(f, 0, r) + "|" + Cell(f, 1, r) + "|" + Cell(f, 4, r) + "|" + Convert.ToDouble(Cell(f, 9, r))).ToList();
                Assert.Equal("1758.00", Get<TextBox>(f, "txtGROSSAMT").Text);

                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));

                DataTable lines = Db.Query("select SNo,Particular,PCS,GST from PCSNP_BILL where BillNo=@p0 and SettType='WP' and Session=@p1", no, Session);
                var saved = lines.Rows.Cast<DataRow>().Select(r => r["SNo"] + "|" + r["Particular"] + "|" + r["PCS"] + "|" + Convert.ToDouble(r["GST"])).ToList();
                // Both lists are sorted because neither grid order nor query order is relied on.
                Assert.Equal(shown.OrderBy(s => s), saved.OrderBy(s => s));
                Assert.Equal(1758, Convert.ToDouble(Db.Scalar("select Total_Amt from PCSNP_BILLPRINT where BillNo=@p0 and Session=@p1", no, Session)));
            });
        }

        static System.Collections.Generic.List<string> PickRow(Form f, int row, DialogResult answer)
        {
            // Double-clicks the row, answers its prompt with the given result and returns the
            // messages shown.
            return Ui.Messages(() => Ui.DoubleClick(Grid(f), row), answer);
        }

        [Fact]
        public void PickedLineIsModifiedOnYesAndDeletedOnNoInAReopenedEstimate()
        {
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                string no = Get<TextBox>(f, "txtORDERNO").Text;
                string first = Unique("CHIFFON"), second = Unique("GEORGETTE");
                Customer(f, Unique("SITA"));
                AddLine(f, first, "C1", "1", "2", "100", "GST 5%");
                AddLine(f, second, "C2", "1", "4", "100", "GST 5%");
                Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick());
                Get<RadioButton>(f, "rbtnEORDER").Checked = true;
                Get<TextBox>(f, "txtORDERNO").Text = no;

                // Answering Yes loads the picked line into the inputs for changing.
                Assert.Equal(new[] { "What you want to do ?" }, PickRow(f, 1, DialogResult.Yes));
                Assert.Equal(second, Get<TextBox>(f, "txtPARTICULAR").Text);
                Assert.Equal("GST 5%", Get<ComboBox>(f, "cmbGST").Text);
                Get<TextBox>(f, "txtPCSDOZEN").Text = "6";
                // Adding the edited line replaces row 1 instead of appending, so there are still
                // two rows and the second now has 6 pieces.
                Assert.Empty(Ui.Messages(() => Get<Button>(f, "btnADD").PerformClick()));
                Assert.Equal(2, Grid(f).Rows.Count);
                Assert.Equal("6", Cell(f, 4, 1));

                // Answering No deletes the first line from both the grid and its bound table. The
                // remaining line is renumbered to serial 1.
                PickRow(f, 0, DialogResult.No);
                Assert.Equal(1, Grid(f).Rows.Count);
                Assert.Equal(1, ((DataTable)Grid(f).DataSource).Rows.Count);
                Assert.Equal("1", Cell(f, 0, 0));
                Assert.Equal("2", Get<TextBox>(f, "txtSNO").Text);
                // What remains is 6 × 100 = 600 plus GST 5% of 30, giving 630.
                Assert.Equal("630.00", Get<TextBox>(f, "txtGROSSAMT").Text);

                Assert.Equal(new[] { "BILL UPDATED SUCCESSFULLY" }, Ui.Messages(() => Get<Button>(f, "btnSAVE").PerformClick()));
                DataTable lines = Db.Query("select SNo,Particular,PCS from PCSNP_BILL where BillNo=@p0 and Session=@p1", no, Session);
                Assert.Equal(1, lines.Rows.Count);
                // The stored line carries the renumbered serial and the edited piece count.
                Assert.Equal("1|" + second + "|6", lines.Rows[0]["SNo"] + "|" + lines.Rows[0]["Particular"] + "|" + lines.Rows[0]["PCS"]);
            });
        }

        [Fact]
        public void OnDiscountedValueRoundsAnExtraTax()
        {
            string code = Unique("ODV");
            // This is an 18% extra tax on the discounted value, with both other rates zero.
            AddTax(code, "On Discounted Value", "On Value", "Extra", "Both", 18, 0, 0);
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                Assert.Empty(AddLine(f, Unique("TOWEL"), "", "", "1", "105", code));
                Assert.Equal("105", Cell(f, 8, 0));
                Assert.Equal("19", Cell(f, 9, 0));   // 18.90 rounded up at .50, where On Value would keep 18.9
            });
        }

        [Theory]
        [InlineData("On Value", "18.9")]             // the main tax as On Value: Extra is not rounded
        [InlineData("On Discounted Value", "19")]    // the main tax as On Discounted Value: rounded
        public void OnTaxComputesTheMainTaxByItsSecondBasisAndKeepsTheOtherRatesOut(string taxon1, string tax)
        {
            string code = Unique("ONTAX");
            // TaxOn is 'On Tax' with rates of 18%, 5% and 3%. The tax on 105 comes out as 18%
            // alone, either 18.9 or 19 depending on TaxOn1, so the 5% and 3% rates add nothing.
            AddTax(code, "On Tax", taxon1, "Extra", "Both", 18, 5, 3);
            Ui.Run(() =>
            {
                var f = Ui.Open<ESTIMATE>();
                Assert.Empty(AddLine(f, Unique("BEDSHEET"), "", "", "1", "105", code));
                Assert.Equal("105", Cell(f, 8, 0));
                Assert.Equal(tax, Cell(f, 9, 0));
                // Gross is the taxable value plus that tax: 105 + 18.9 = 123.90, or 105 + 19 =
                // 124.00.
                Assert.Equal((105 + Convert.ToDouble(tax)).ToString("0.00"), Get<TextBox>(f, "txtGROSSAMT").Text);
            });
        }
    }
}
