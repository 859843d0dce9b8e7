using System.Text.RegularExpressions;

namespace FeePayments.Tests;

// rptfeedues on course 900 (tests/seed/17_dues_reports.sql): MPC's students, one in II year with dues of two years.
public class RptFeeDuesTests
{
    const string Page = "Feepayments_rptfeedues";

    // The report as the page's script asks for it: every year of the course, all seat types and sections, as on today.
    static string Report(Site site, int branchId, string heads, bool excludeScholars, bool excludePermission, bool totalDue) =>
        site.Ajax(Page, "ShowDuesReportNew_VALSAVAN_New", 900, branchId, 0, heads, 0, excludeScholars, excludePermission, 0, 0, "-All-", "B.Sc",
            new[] { 1, 2 }, new[] { "I", "II" }, 0, false, DateTime.Today.ToString("dd/MM/yyyy"), totalDue);

    // A student's row: its cells' texts joined by '|', from the roll number on.
    static string Row(string html, string rollNo) =>
        string.Join("|", Regex.Matches(Regex.Match(html, "<tr class='reportData1'>(?:(?!</tr>).)*'" + rollNo + "'.*?</tr>").Value, "<td[^>]*>(.*?)</td>")
            .Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]+>|&nbsp;", ""))).Split('|', 2)[1];

    static string[] Rolls(string html) => Regex.Matches(html, "showFeeCard\\('([^']+)'\\)").Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void DuesReportShowsCommittedPaidAndBalanceByYearAndHeadForTheBranch()
    {
        var site = Site.Clerk();
        Assert.Contains("<option value=\"900\">B.Sc</option>", site.Get("Feepayments/rptfeedues.aspx"));
        Assert.Contains("<option value='900'>MPC</option>", site.Ajax(Page, "FillBranchAndYear", 900));
        Assert.Contains("<option value='2'>Transport Fee</option>", site.Ajax(Page, "ShowFeeTypes", 900, 0, "A"));

        string html = Report(site, 900, "0", false, false, false);
        // Tuition and transport of year I, its total, nothing of year II, the overall total.
        Assert.Equal("26BS900|Anil Kumar|9000000900|9100000900|30,000.00|10,000.00|20,000.00|10,000.00|0.00|10,000.00|40,000.00|10,000.00|30,000.00"
            + "|||||||0.00|0.00||40,000.00|10,000.00|30,000.00", Row(html, "26BS900"));
        Assert.Equal("25BS903|Divya Sen|9000000903|9100000903|30,000.00|30,000.00|0.00||||30,000.00|30,000.00|"
            + "|30,000.00|0.00|30,000.00|10,000.00|0.00|10,000.00|40,000.00|0.00|40,000.00|70,000.00|30,000.00|40,000.00", Row(html, "25BS903"));
        Assert.Equal(new[] { "25BS903", "26BS900", "26BS901", "26BS902", "26BS904" }, Rolls(html));
        Assert.Contains("GRAND TOTALS</td><td align='right' class='cellBorderRed'>1,55,000.00</td>", html);

        html = Report(site, 900, "1", false, false, false);
        Assert.DoesNotContain("Transport", html);
        Assert.Contains("30,000.00|10,000.00|20,000.00|30,000.00|10,000.00|20,000.00", Row(html, "26BS900"));
    }

    [Theory]
    [InlineData(true, false, false, "26BS901")]  // the scholarship student
    [InlineData(false, true, false, "26BS904")]  // the one whose permission is still ahead (26BS900's has passed)
    [InlineData(false, false, true, "26BS902")]  // the one who paid all
    public void EachOptionLeavesOutItsStudentsOnly(bool excludeScholars, bool excludePermission, bool totalDue, string leftOut)
    {
        var all = new[] { "25BS903", "26BS900", "26BS901", "26BS902", "26BS904", "26BZ905" };
        Assert.Equal(all.Where(r => r != leftOut), Rolls(Report(new Site(), 0, "0", excludeScholars, excludePermission, totalDue)).OrderBy(r => r));
    }

    [Fact]
    public void BranchLayoutLeavesOutScholarsAndDuesWithAPermissionAhead()
    {
        var site = Site.Clerk();
        string BranchReport(bool excludeScholars, bool excludePermission) =>
            site.Ajax(Page, "ShowDuesReportNew", 900, 0, 0, 0, "A", excludeScholars, excludePermission, 0, 0, "", "B.Sc");
        string GrandTotal(string html) => Regex.Match(html, "GRAND TOTALS</td>(?:(?!</tr>).)*<td align='right'>([^<]*)</td></tr>").Groups[1].Value.Replace(",", "");
        string all = BranchReport(false, false);
        Assert.Contains("Bina Roy", all);
        Assert.Equal("150000.00", GrandTotal(all));
        string noScholars = BranchReport(true, false);
        Assert.DoesNotContain("Bina Roy", noScholars);
        Assert.Equal("130000.00", GrandTotal(noScholars));
        // 26BS904's tuition of 30,000 has a permission up to 2099: it is neither listed nor totalled.
        string noPermission = BranchReport(false, true);
        Assert.Equal("120000.00", GrandTotal(noPermission));
        Assert.DoesNotContain("30", Regex.Match(noPermission, "<td>26BS904</td>.*?</tr>").Value);
    }

    [Fact]
    public void BranchLayoutByNumericSeatTypeAddsAHeadsDuesOfEveryYear()
    {
        // 25BS903 owes tuition of year II only (year I paid) and transport of year II.
        string html = Site.Clerk().Ajax(Page, "ShowDuesReportNew_VALSAVAN", 900, 0, 0, 0, 0, false, false, 0, 0, "", "B.Sc");
        Assert.Equal(new[] { "30000.00", "10000.00", "40000.00" }, Regex.Matches(Regex.Match(html, ">25BS903<.*?</tr>").Value, "<td[^>]*>([^<]*)</td>")
            .Select(m => m.Groups[1].Value.Replace(",", "")).Skip(1).Where(c => c != "&nbsp;"));
    }
}
