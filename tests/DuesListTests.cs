/*
 * Drives the dues-list Ajax methods as a clerk and reads figures out of the returned HTML tables
 * by row label. Row splits the markup at each "<tr" and strips tags and thousands commas from
 * every cell. It returns the cells after the label of the first row whose first cell matches, and
 * throws if none does. Amounts renders expected integers in the same "0.00" form so arrays compare
 * directly. Each abstract is checked against sums taken straight from the fee, receipt and
 * government receipt tables. The views covered are per course, per branch, per year, the
 * all-course matrix and the student drill-down.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FeePayments.Tests;

// The fee dues abstract (dueslist) on course 800 of tests/seed/16_dues_abstract.sql: A paid in full (the government her
// tuition), B in part, C nothing (batch 2026); D, and the alumnus F, of batch 2025; E detained; course 801 has G alone.
public class DuesListTests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, so every test gets its own clerk session.
    /// </summary>
    readonly Site site = Site.Clerk();

    string Call(string method, params object[] args) => site.Ajax("Feepayments_dueslist", method, args);

    // The cells after the first one of the first row whose first cell reads label (tags and commas taken out).
    static string[] Row(string html, string label) =>
        html.Split("<tr").Select(tr => Regex.Matches(tr.Split("</tr>")[0], "<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
                .Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]+>|,", "").Trim()).ToArray())
            .First(cells => cells.Length > 0 && cells[0] == label).Skip(1).ToArray();

    /// <summary>
    /// For example, 250000 becomes "250000.00", which matches a cell like 2,50,000.00 once Row has
    /// removed the commas.
    /// </summary>
    static string[] Amounts(params int[] values) => values.Select(v => v.ToString("0.00")).ToArray();

    /// <summary>
    /// Courses 800 and 801 are always passed with their names, while the course filter, revenue
    /// head and detained flag vary. With course and head 0 and "-All-", both course rows appear.
    /// </summary>
    string Abstract(int courseId, int revenueId, string head, bool detained) =>
        Call("ShowDuesList_New", courseId, new[] { 800, 801 }, new[] { "Dues Course", "Other Dues Course" }, revenueId, head, 0, detained);

    [Fact]
    public void AbstractOfACourseSumsItsCommitmentsAndPayments()
    {
        string page = site.Get("Feepayments/dueslist.aspx");
        Assert.Contains("<option value=\"800\" name=\"2\">Dues Course</option>", page);
        Assert.Contains("var Feepayments_dueslist", page);
        Assert.Contains("<option value='10'>", Call("ShowRevenueHeads"));
        Assert.Contains("<option value='2025' title='II DC'>2025</option>", Call("FillBatches", 800));

        string html = Abstract(0, 0, "-All-", false);
        // Committed, paid and due, each tuition (student, govt) and other (student, govt).
        string[] total = Row(html, "Dues Course TOTAL");
        // The first cell is the count: five non-detained students. The twelve amounts are
        // committed, paid and due, each split four ways. Committed 250000+40000+25000+0=315000,
        // paid 80000+40000+15000+0=135000, and due 170000+10000=180000, which is 315000-135000.
        Assert.Equal(new[] { "5" }.Concat(Amounts(250000, 40000, 25000, 0, 80000, 40000, 15000, 0, 170000, 0, 10000, 0)), total);
        decimal committed = (decimal)Site.Scalar("select sum(Amount + RAmount) from tblStudentFees f join tblStudents s using (StudentId) where s.CourseId=800 and not s.IsDetained");
        decimal paid = (decimal)Site.Scalar("select sum(d.Amount) from tblReceiptDetails d join tblReceipts r using (ReceiptId) join tblStudents s using (StudentId) where s.CourseId=800 and not s.IsDetained")
            + (decimal)Site.Scalar("select sum(g.Amount) from tblGovtReceiptDetails g join tblStudents s using (StudentId) where s.CourseId=800 and not s.IsDetained");
        // Skip(1) drops the student count, so each group of four cells can be summed against the
        // database.
        Assert.Equal(committed, total.Skip(1).Take(4).Sum(c => decimal.Parse(c)));
        Assert.Equal(paid, total.Skip(5).Take(4).Sum(c => decimal.Parse(c)));
        Assert.Equal(committed - paid, total.Skip(9).Sum(c => decimal.Parse(c)));
        // Course 801's single student owes the whole 99000 of student tuition.
        Assert.Equal(new[] { "1" }.Concat(Amounts(99000, 0, 0, 0, 0, 0, 0, 0, 99000, 0, 0, 0)), Row(html, "Other Dues Course TOTAL"));
    }

    [Fact]
    public void BranchViewSplitsABatchByBranch()
    {
        string html = Call("ShowBranchesDuesList_New", 800, 0, 2026, "Dues Course", "-", false);
        // Batch 2026 splits into two Civil students and one Mech student. Their committed tuition,
        // 60000+60000, equals the batch's 120000.
        Assert.Equal(new[] { "2" }.Concat(Amounts(60000, 40000, 20000, 0, 20000, 40000, 10000, 0, 40000, 0, 10000, 0)), Row(html, "Civil TOTALS"));
        Assert.Equal(new[] { "1" }.Concat(Amounts(60000, 0, 0, 0, 0, 0, 0, 0, 60000, 0, 0, 0)), Row(html, "Mech TOTALS"));
        // The drill-down gets the batch's semester (800) and year (1).
        Assert.Contains("_showDetailedReport(800,801,800, 2,10,1,0,false)", html);
    }

    [Fact]
    public void AllCourseMatrixTotalsEachCourseWithDetainedAndAlumni()
    {
        // Here the header row's first cell is the literal &nbsp;. Column positions are looked up
        // by head name rather than fixed, and [^1] is the row total.
        string html = Call("ShowAllDuesList", false);
        string[] heads = Row(html, "&nbsp;");
        int tuition = Array.IndexOf(heads, (string)Site.Scalar("select RevenueName from tblRevenueHeads where RevenueId=10"));
        int transport = Array.IndexOf(heads, "Transport Fee");
        string[] total = Row(html, "Dues Course Total");
        // Tuition 230000 plus transport 10000 gives the course total of 240000.
        Assert.Equal(("230000.00", "10000.00", "240000.00"), (total[tuition], total[transport], total[^1]));
        Assert.Equal("110000.00", Row(html, "Dues CourseI Total")[^1]);
        Assert.Equal("60000.00", Row(html, "Dues Course DETAINED STUDENTS")[^1]);
        Assert.Equal("20000.00", Row(html, "Dues Course ALUMNI STUDENTS")[^1]);
        Assert.Equal("99000.00", Row(html, "Other Dues Course Total")[^1]);
    }

    [Fact]
    public void DuesByBatchAndYearAddUpPerYear()
    {
        // Per year (I, II) tuition, other and the year's total, each committed, paid, balance; then the whole.
        Assert.Equal(Amounts(300000, 120000, 180000, 20000, 10000, 10000, 320000, 130000, 190000,
                50000, 0, 50000, 5000, 5000, 0, 55000, 5000, 50000, 375000, 135000, 240000),
            Row(Call("ShowDuesListByYear", 800, 0), "Dues Course Total"));
        // Batch 2026 has only year I, so no II DC heading appears, and the count 4 leads its total
        // row.
        string batch = Call("ShowDuesListByYear", 800, 2026);
        Assert.Equal(Amounts(220000, 60000, 160000, 20000, 10000, 10000, 240000, 70000, 170000, 240000, 70000, 170000).Prepend("4"),
            Row(batch, "I DCTotal"));
        Assert.DoesNotContain("II DC", batch);
        // Equal counts of opening and closing table tags show no table is left open when a year
        // section is skipped.
        Assert.Equal(Regex.Matches(batch, "<table").Count, Regex.Matches(batch, "</table>").Count);
    }

    [Fact]
    public void BranchAbstractCountsAndSumsPerYear()
    {
        string html = Call("ShowBranchAbstractDues", 800, "Dues Course");
        // Actual fee, received and due: per year amount and number of students, then the total.
        Assert.Equal(new[] { "180000", "3", "0", "0", "180000", "3", "70000", "2", "0", "0", "70000", "2", "110000", "2", "0", "0", "110000", "2" }, Row(html, "Civil"));
        Assert.Equal(new[] { "140000", "3", "55000", "1", "195000", "4", "60000", "2", "5000", "1", "65000", "3", "80000", "2", "50000", "1", "130000", "3" }, Row(html, "Mech"));
    }

    [Fact]
    public void DrillDownListsTheStudentsWhoOwe()
    {
        // Batch 2026, management seats, tuition, non-scholars.
        string html = Call("ShowDetailedReport", 800, 0, 800, 2, 10, 1, 0, false);
        // Serial row 1 holds roll number, name, then the amount and its running figure, both
        // 40000.
        Assert.Equal(new[] { "DC801", "Dues B", "40000.00", "40000.00" }, Row(html, "1").Take(4));
        Assert.Equal(Amounts(60000, 60000), Row(html, "Mech TOTALS"));
        Assert.Equal(Amounts(100000, 100000), Row(html, "GRAND TOTALS"));
        // Detained DC804 is left out while the last flag is false.
        Assert.DoesNotContain("DC804", html);
        // Every student (scholar -1), the other heads only.
        html = Call("ShowDetailedReport", 800, 0, 800, 2, 0, 1, -1, false);
        Assert.Equal(Amounts(10000, 10000), Row(html, "GRAND TOTALS"));
        Assert.Contains(">Transport Fee<", html);
    }

    [Fact]
    public void DrillDownOfTheStudentAndGovtFiguresTotalsEachFigure()
    {
        // Course 1500 (tests/seed/06_scholar_share_and_receipt_order.sql): a scholar owes 8000 of his own share and the 30000 reimbursed.
        string html = Call("ShowDuesList_New", 1500, new[] { 1500 }, new[] { "Scholar Course" }, 10, "Tuition", 0, false);
        // [^2..] takes the last two cells: 8000 of the scholar's own share and 30000 from the
        // government.
        Assert.Equal(Amounts(8000, 30000), Row(html, "1")[^2..]);
        // The scholar argument picks the figure: 0 totals the student share, 8000, and 1 totals
        // the government share, 30000.
        Assert.Equal(Amounts(8000, 8000), Row(Call("ShowDetailedReport", 1500, 0, 1500, 1, 10, 1, 0, false), "GRAND TOTALS"));
        Assert.Equal(Amounts(30000, 30000), Row(Call("ShowDetailedReport", 1500, 0, 1500, 1, 10, 1, 1, false), "GRAND TOTALS"));
    }

    [Fact]
    public void DetainedStudentsCountOnlyWhenIncluded()
    {
        // Including detained students adds one to the count and 60000 to committed and due tuition
        // (250000→310000, 170000→230000). Paid figures are unchanged.
        Assert.Equal(new[] { "6" }.Concat(Amounts(310000, 40000, 25000, 0, 80000, 40000, 15000, 0, 230000, 0, 10000, 0)),
            Row(Abstract(0, 0, "-All-", true), "Dues Course TOTAL"));
        Assert.Contains("DC804", Call("ShowDetailedReport", 800, 0, 800, 2, 10, 1, 0, true));
    }

    [Fact]
    public void ARevenueHeadFiltersToThatHead()
    {
        // Committed, paid and due, each student and govt.
        string html = Abstract(800, 2, "Transport Fee", false);
        Assert.Contains("Of TRANSPORT FEE", html);
        // A single head gives six amounts (student and govt for committed, paid and due) instead
        // of twelve.
        Assert.Equal(new[] { "5" }.Concat(Amounts(20000, 0, 10000, 0, 10000, 0)), Row(html, "Dues Course TOTAL"));
        // The tuition figures match the tuition columns of the all-heads abstract.
        Assert.Equal(new[] { "5" }.Concat(Amounts(250000, 40000, 80000, 40000, 170000, 0)), Row(Abstract(800, 10, "Tuition", false), "Dues Course TOTAL"));
    }
}
