/*
 * Checks the academic-year dues report, its drill-down lists, and the JSON page method that
 * returns group dues as XML. Cells flattens a fragment's table cells into '|'-joined text with
 * inner tags removed, so a whole table can be asserted as one string. The drill-down is called
 * with the arguments the summary places in onDetailsLinkClick, and its total must equal the figure
 * it was linked from.
 */
using System.Text.Json;
using System.Text.RegularExpressions;

namespace FeePayments.Tests;

// rptacadamicfeedues on course 900 (tests/seed/17_dues_reports.sql), academic year 2026: batch 2026 in I year, 2025 in II.
public class RptAcadamicFeeDuesTests
{
    const string Page = "Feepayments_rptacadamicfeedues";

    /// <summary>
    /// Nested tags inside a cell are stripped, so a linked figure compares as its plain number.
    /// </summary>
    static string Cells(string row) => string.Join("|", Regex.Matches(row, "<td[^>]*>(.*?)</td>").Select(m => Regex.Replace(m.Groups[1].Value, "<[^>]+>", "")));

    [Fact]
    public void AcadamicYearReportTotalsTheSeedAndListsTheStudentsBehindAFigure()
    {
        var site = Site.Clerk();
        string page = site.Get("Feepayments/rptacadamicfeedues.aspx");
        Assert.Contains("<option value=\"900\">B.Sc</option>", page);
        Assert.Contains("<select id='ddlRevenueHead'>", page);

        string html = site.Ajax(Page, "ShowDuesReport_AcadamicYear", 900, 2026, "B.Sc", new[] { 900 }, new[] { "B.Sc" }, "0,", "-All-,");
        // By year of study and for the course: committed, paid and balance, each as student's share, reimbursed share, both.
        Assert.Contains("|1|I B.Sc(2026)|5|1,55,000.00|15,000.00|1,70,000.00|45,000.00|15,000.00|60,000.00|1,10,000.00|0.00|1,10,000.00"
            + "|2|II B.Sc(2025)|1|40,000.00|0.00|40,000.00|0.00|0.00|0.00|40,000.00|0.00|40,000.00"
            + "|Total|1,95,000.00|15,000.00|2,10,000.00|45,000.00|15,000.00|60,000.00|1,50,000.00|0.00|1,50,000.00", Cells(html));

        // The student balance of I year: the students who owe, adding up to the figure.
        Assert.Contains("onDetailsLinkClick(900,2026,1,'0','S')", html);
        // Only the four students who owe are listed: their committed 1,25,000 less 15,000 paid
        // gives the 1,10,000 the summary links from.
        string details = site.Ajax(Page, "ShowAcadamicYearDues_Details", 900, 2026, "0", 1, "S");
        // The pattern pulls roll numbers out of the HTML, and their order is part of the
        // expectation.
        Assert.Equal(new[] { "26BS900", "26BS901", "26BS904", "26BZ905" }, Regex.Matches(details, ">(2\\d\\w\\w9\\d\\d)<").Select(m => m.Groups[1].Value));
        Assert.Contains("GRAND TOTAL|1,25,000.00|15,000.00|1,10,000.00", Cells(details));
        // The reimbursed share committed: the scholarship student alone.
        Assert.Contains("26BS901|Bina Roy|I B.Sc|MPC|15,000.00|GRAND TOTAL|15,000.00", Cells(site.Ajax(Page, "ShowAcadamicYearDues_Details", 900, 2026, "0", 1, "E")));
    }

    [Fact]
    public void NamesWithAmpersandsAndApostrophesShowAsText()
    {
        var site = Site.Clerk();
        // Names containing & are passed raw; every place the report prints them must encode them.
        string html = site.Ajax(Page, "ShowDuesReport_AcadamicYear", 1700, 2026, "Commerce & Law", new[] { 1700 }, new[] { "Commerce & Law" }, "0,", "Tuition & Special Fee,");
        Assert.Contains("Commerce &amp; Law DUES FOR THE ACADAMIC YEAR- 2026", html);
        Assert.Contains(">Tuition &amp; Special Fee</td>", html);
        Assert.Contains("<b>Commerce &amp; Law</b>", html);
        Assert.Contains(">I Commerce &amp; Law(2026)</td>", html);
        string details = site.Ajax(Page, "ShowAcadamicYearDues_Details", 1700, 2026, "0", 1, "S");
        Assert.Contains(">D&#39;Souza &amp; Sons</td><td class='cellBorder' align='left'>I Com &amp; Law</td><td class='cellBorder' align='left'>Tax &amp; Audit</td>", details);
    }

    [Fact]
    public void PageMethodReturnsTheGroupDuesAsXml()
    {
        var site = new Site();
        string Call(string reporttype)
        {
            var body = new StringContent(JsonSerializer.Serialize(new { asyr = "2026", course = "900", branch = "0", year = "", reporttype }),
                System.Text.Encoding.UTF8, "application/json");
            var response = site.Http.PostAsync("Feepayments/rptacadamicfeedues.aspx/acadamicannualduefeedue", body).Result;
            // ASP.NET page methods wrap their return value in a 'd' property; whitespace is
            // stripped so the XML matches regardless of indentation.
            return Regex.Replace(JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement.GetProperty("d").GetString(), "\\s+", "");
        }
        // Each reporttype gives a different grouping: this one returns a row per branch and year,
        // while 'Course' returns a single row for the course.
        string xml = Call("Course(brnach and year(wise))");
        Assert.Contains("<branchname>MPC</branchname><yearname>I</yearname><noofstudents>4</noofstudents><committed>140000.00</committed><paid>60000.00</paid><balance>80000.00</balance>", xml);
        Assert.Contains("<branchname>BZC</branchname><yearname>I</yearname><noofstudents>1</noofstudents><committed>30000.00</committed>", xml);
        Assert.Equal("<NewDataSet><Table><coursename>B.Sc</coursename><noofstudents>6</noofstudents><committed>210000.00</committed><paid>60000.00</paid><balance>150000.00</balance></Table></NewDataSet>",
            Call("Course"));
    }
}
