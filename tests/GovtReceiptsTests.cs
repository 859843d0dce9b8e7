/*
 * Exercises the government-receipt entry screen and its report through their Ajax endpoints, then
 * reads the database with Site.Scalar to confirm what was stored. The main test takes one receipt
 * through a fixed order: list eligible students, save it split over two students, list it, change
 * the split, remove one student's line, then remove the receipt. Each step depends on the rows the
 * step before it left behind. The other tests cover session refusal, HTML encoding, date ordering
 * and report totals against seeded data.
 */
namespace FeePayments.Tests;

public class GovtReceiptsTests
{
    /// <summary>
    /// Page is the entry screen's Ajax class and Report is the report screen's; every call below
    /// names one of them.
    /// </summary>
    const string Page = "Feepayments_govtreceipts", Report = "Feepayments_govtreceiptsreport";

    [Fact]
    public void GovtReceiptSharedOverTwoStudentsIsSavedListedChangedAndRemoved()
    {
        var site = Site.Clerk();
        Assert.Contains("id=\"ddlSemester\"", site.Get("Feepayments/govtreceipts.aspx"));
        string students = site.Ajax(Page, "ShowStudents", 1100, 1100, 1100, "0", 2026);
        Assert.Contains("26PH101", students);
        Assert.DoesNotContain("26PH102", students);                    // not a scholarship student
        // Multi-student values travel as delimited strings that line up by position: ids and flags
        // end with a trailing comma and amounts are '|'-separated. So 1100 gets 30000 and 1101
        // gets 25000, which add up to the 55000 header amount. An empty reply means the save
        // succeeded.
        Assert.Equal("", site.Ajax(Page, "SaveReceipts", 0, 55000, "14/12/2026", "GR-1150", "1100,1101,", "30000|25000|", "1,1,", "0,0,",
            "DD900", "10/12/2026", "St. Mary's Bank", "10,10,"));
        // The serial number is assigned on save, so the test looks it up by the reference number
        // before making the later calls.
        int serial = (int)Site.Scalar("select SerialNo from tblGovtReceipts where RefNo='GR-1150'");
        Assert.Contains("_onViewClick(" + serial + ",'GR-1150','14/12/2026',55000.00,'DD900','10/12/2026','St. Mary\\u0027s Bank')",
            site.Ajax(Page, "ShowReceipts", "GR-1150", "14/12/2026"));
        // Fee type 0 goes to the year's fee under the line's revenue head, which the dues reports read as paid.
        Assert.Equal(55000m, Site.Scalar($"select sum(Amount) from tblGovtReceiptDetails where SerialNo={serial} and FeeTypeId=1100"));
        Assert.Contains("\"RollNo\":\"26PH101\"", site.Ajax(Page, "ShowReceiptDetails", serial));

        // Each student's detail line has its own AccRefNo, which UpdateReceipts uses to address
        // that line.
        int ref0 = (int)Site.Scalar($"select AccRefNo from tblGovtReceiptDetails where SerialNo={serial} and StudentId=1100");
        int ref1 = (int)Site.Scalar($"select AccRefNo from tblGovtReceiptDetails where SerialNo={serial} and StudentId=1101");
        // UpdateReceipts takes parallel arrays rather than delimited strings; lowering the second
        // share to 20000 and the header to 50000 keeps the parts equal to the whole (30000 +
        // 20000).
        Assert.Equal("", site.Ajax(Page, "UpdateReceipts", serial, 50000, "14/12/2026", "GR-1150", "DD900", "10/12/2026", "State Bank",
            new[] { ref0, ref1 }, new[] { "30000", "20000" }, new[] { 1100, 1101 }, new[] { 1, 1 }, new[] { 1100, 1100 }, new[] { 10, 10 }));
        Assert.Equal(20000m, Site.Scalar($"select Amount from tblGovtReceiptDetails where AccRefNo={ref1}"));
        Assert.Equal(50000m, Site.Scalar($"select Amount from tblGovtReceipts where SerialNo={serial}"));

        // Removing one student's line leaves the other, so the detail count falls from two to one.
        Assert.Equal("", site.Ajax(Page, "DeleteStudentReceipt", serial, 1101, false, 1, 1100));
        Assert.Equal(1L, Site.Scalar($"select count(*) from tblGovtReceiptDetails where SerialNo={serial}"));
        Assert.Equal("", site.Ajax(Page, "RemoveGovtReceipt", serial));
        Assert.Equal(0L, Site.Scalar("select count(*) from tblGovtReceipts where RefNo='GR-1150'"));
    }

    [Fact]
    public void SaveAndDeleteWithoutASessionAnswerSE()
    {
        Assert.Equal("SE", new Site().Ajax(Page, "SaveReceipts", 0, 100, "14/12/2026", "GR-1151", "1100,", "100|", "1,", "0,", "", "", "", "10,"));
        Assert.Equal(0L, Site.Scalar("select count(*) from tblGovtReceipts where RefNo='GR-1151'"));
        // Serial 1600 is seeded data; its detail count staying at one afterwards shows that the
        // refused calls changed nothing.
        Assert.Equal("SE", new Site().Ajax(Page, "DeleteStudentReceipt", 1600, 1600, true, 1, 1600));
        Assert.Equal("SE", new Site().Ajax(Page, "RemoveGovtReceipt", 1600));
        Assert.Equal(1L, Site.Scalar("select count(*) from tblGovtReceiptDetails where SerialNo=1600"));
    }

    [Fact]
    public void StudentsNamesAreShownAsText()
    {
        // Mary D'Souza: tests/seed/07_scholar_name_with_apostrophe.sql.
        var site = Site.Clerk();
        Assert.Contains("<td align='left'>Mary D&#39;Souza</td>", site.Ajax(Page, "ShowStudents", 1600, 1600, 1600, "0", 2026));
        // Both screens build their student rows themselves, so each must encode the apostrophe as
        // &#39;.
        Assert.Contains("<td align='left'>Mary D&#39;Souza</td>", site.Ajax(Report, "ShowStudents", 1600, 0, 0, "A", "01/11/2026", "30/11/2026", "0"));
    }

    [Fact]
    public void ReceiptsListInDateOrder()
    {
        // 15/11/2023 comes before 05/12/2023 (tests/seed/06_scholar_share_and_receipt_order.sql).
        Assert.Matches("GR-ORD1.*GR-ORD2", Site.Clerk().Ajax(Page, "ShowReceipts", "", ""));
    }

    [Fact]
    public void ReportShowsEachStudentsAmountByYearForACategoryOrAll()
    {
        var site = Site.Clerk();
        Assert.Contains("<option value=\"0\">-All-</option>", site.Get("Feepayments/govtreceiptsreport.aspx"));
        string all = site.Ajax(Report, "ShowReport", 1100, 1101, "B.Pharm", "Pharmaceutics", "II B.Pharm", "-");
        Assert.Contains("<td class='cellBorder'>AP1104</td><td class='cellBorder'>Gopal Varma</td><td class='cellBorder'>BC</td>"
            + "<td align='right' class='cellBorder'>30000.00</td><td align='right' class='cellBorder'>30000.00</td>"
            + "<td align='right' class='cellBorder'>60000.00</td>", all);
        // In the footer row, the two year columns add up: 60000 + 45000 = 105000.
        Assert.Contains("<td align='right'>60000.00</td><td align='right'>45000.00</td><td align='right'>105000.00</td>", all);
        string sc = site.Ajax(Report, "ShowReport", 1100, 1101, "B.Pharm", "Pharmaceutics", "II B.Pharm", "SC");
        Assert.Contains("( SC )", sc);
        Assert.Contains("25PH105", sc);
        Assert.DoesNotContain("25PH104", sc);
    }

    [Fact]
    public void ProceedingShowsItsTotalInWordsAndTheListKeepsToTheDates()
    {
        var site = new Site();
        string proceeding = site.Ajax(Report, "ShowReportByProceedingNo", "PROC-1101");
        Assert.Contains("<b>45,000.00</b>", proceeding);
        Assert.Contains("Forty Five Thousand", proceeding);
        Assert.Contains("No data found", site.Ajax(Report, "ShowReportByProceedingNo", "PROC-0"));
        // With the same start and end date, only proceedings dated that day are listed, so
        // PROC-1101 is left out.
        string list = site.Ajax(Report, "ProceedingsList", "01/10/2025", "01/10/2025");
        Assert.Contains("<td class='cellBorder' align='left'>PROC-1100</td><td class='cellBorder' align='center'>01/10/2025</td>", list);
        Assert.DoesNotContain("PROC-1101", list);
    }

    [Fact]
    public void GovtFeeTotalsAndStudentsFeesKeepToTheDatesAndAdmissionType()
    {
        var site = new Site();
        string totals = site.Ajax(Report, "ShowFeeTotals", 1100, 0, 0, "A", "01/09/2025", "31/10/2026", "0");
        Assert.Contains("<td align='left'>Pharm Tuition</td><td align='right'>105000.00</td><td align='right'>105000.00</td>", totals);
        Assert.Contains("<td align='right'>60000.00</td>", site.Ajax(Report, "ShowFeeTotals", 1100, 0, 0, "A", "01/09/2025", "31/12/2025", "0"));
        // Admission type 'M' keeps only students whose roll cell carries the Management title.
        string management = site.Ajax(Report, "ShowStudents", 1100, 1100, 1101, "M", "01/09/2025", "31/10/2026", "0");
        Assert.Contains("<td align='left' title='Management'>25PH105</td>", management);
        Assert.Contains("<td align='right'>45000.00</td><td align='right'>45000.00</td>", management);
        Assert.DoesNotContain("25PH104", management);
    }
}
