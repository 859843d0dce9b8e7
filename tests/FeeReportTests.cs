/*
 * Drives the fee report, reminder letter and scholarship-defaulter endpoints through a clerk
 * session and checks their HTML against seeded dues. FeeReport fixes one argument set for the
 * Diploma course and two revenue heads, and varies only the scholarship exclusion flag. Rows are
 * isolated by slicing the HTML from a student's label to the next </tr>, so a row's assertions
 * cannot be met by another student's figures.
 */
using System.Text.RegularExpressions;

namespace FeePayments.Tests;

// Feereport, feeremainders and schdefaulters on the Diploma course of tests/seed/03_fee_reports.sql.
public class FeeReportTests
{
    /// <summary>
    /// The two arrays pair head ids with head names by position, so they must keep the same length
    /// and order.
    /// </summary>
    static string FeeReport(Site site, bool excludeScholar) => site.Ajax("Feepayments_feereport", "ShowFeeReport",
        1000, 0, 0, 0, "Diploma", "", "All", 0, "-All-", 0, 0, 2, "Year II", excludeScholar, "",
        new[] { 1, 2 }, new[] { "Tuition Fee", "Transport Fee" }, 4);

    [Fact]
    public void FeeReportShowsEachHeadsCommittedPaidAndBalanceWithTheReimbursedShareApart()
    {
        var site = Site.Clerk();
        Assert.Contains("ddlRevenueHead", site.Get("Feepayments/Feereport.aspx"));
        string report = FeeReport(site, false);
        // Ravi's tuition: student 10,000 and reimbursed 20,000 committed, 4,000 paid by him (receipt 10002), 6,000 and 20,000 due.
        int ravi = report.IndexOf("D25001, Ravi Teja");
        // Slicing up to the first </tr> after the label keeps the checks to this student's row; if
        // the label were missing, IndexOf would give -1 and Substring would throw, failing the
        // test.
        string row = report.Substring(ravi, report.IndexOf("</tr>", ravi) - ravi);
        Assert.Contains(">10,000.00</td>", row);
        Assert.Contains(">20,000.00</td>", row);
        Assert.Contains(">4,000.00</td>", row);
        Assert.Contains(">6,000.00</td>", row);
        Assert.Contains("10002 01/07/2026 4000.00", row);
        Assert.Contains(">5,000.00</td>", row);           // the bus fee, unpaid
        int lata = report.IndexOf("D25004, Lata Mani");
        Assert.Contains(">30,000.00</td>", report.Substring(lata, report.IndexOf("</tr>", lata) - lata));
        Assert.Contains("Student:", report);
    }

    [Fact]
    public void FeeReportCanLeaveOutScholarshipStudents()
    {
        string report = FeeReport(Site.Clerk(), true);
        Assert.DoesNotContain("Ravi Teja", report);
        Assert.DoesNotContain("Gopal Rao", report);
        Assert.Contains("Lata Mani", report);
    }

    [Fact]
    public void GrandTotalOfAnUnsplitHeadAddsTheFiguresItsCellsShow()
    {
        // Course 1900 (tests/seed/10_govt_paid_bus_fee.sql): a bus fee of 10,000 with no reimbursed share, 4,000 of it paid by the government.
        string report = Site.Clerk().Ajax("Feepayments_feereport", "ShowFeeReport", 1900, 0, 0, 0, "Govt Paid Course", "", "All", 0, "-All-",
            0, 0, 0, "", false, "", new[] { 2 }, new[] { "Transport Fee" }, 4);
        // Returns the inner text of every td in the row that starts at the label, in column order.
        string[] Cells(string label)
        {
            int at = report.IndexOf(label);
            return Regex.Matches(report.Substring(at, report.IndexOf("</tr>", at) - at), "<td[^>]*>(.*?)</td>").Select(m => m.Groups[1].Value).ToArray();
        }
        // [^4..] keeps the row's last four cells and the Where drops the third of them, leaving
        // committed, paid and balance: 10,000 committed less 4,000 paid leaves 6,000. The
        // grand-total row must show exactly the same three figures.
        Assert.Equal(new[] { "10,000.00", "4,000.00", "6,000.00" }, Cells("D9001, Nisha Verma")[^4..].Where((c, i) => i != 2));
        Assert.Equal(new[] { "10,000.00", "4,000.00", "6,000.00" }, Cells("Grand Total")[^4..].Where((c, i) => i != 2));
    }

    [Fact]
    public void ReminderLettersGoToStudentsWhoOweWithThisYearsAndEarlierDues()
    {
        var site = Site.Clerk();
        // The date reappears in each letter as the 'on or before' deadline, and the last flag,
        // when true, leaves scholarship students out.
        string letters = site.Ajax("Feepayments_feeremainders", "ShowFeeRamainders", 1000, 1000, 1000, "31/12/2026", false);
        Assert.Contains("Ravi Teja", letters);
        Assert.Contains("Permanent Street 4", letters);
        Assert.Contains("on or before 31/12/2026", letters);
        Assert.Contains("26,000.00", letters);               // this year's tuition due
        Assert.Contains("5,000.00", letters);                // last year's due, and the bus fee
        Assert.DoesNotContain("Sita Devi", letters);         // owes nothing
        Assert.Contains("Lake Road Hostel", letters);        // no permanent address ("NA"): the local one
        Assert.DoesNotContain("Gopal Rao", letters);         // another branch
    }

    [Fact]
    public void ReminderLettersCanLeaveOutScholarshipStudents()
    {
        string letters = Site.Clerk().Ajax("Feepayments_feeremainders", "ShowFeeRamainders", 1000, 1000, 1000, "31/12/2026", true);
        Assert.DoesNotContain("Ravi Teja", letters);
        Assert.Contains("Lata Mani", letters);
    }

    [Fact]
    public void ScholarshipDefaultersAreScholarsWhoOweInTheCategoryAndAcademicYear()
    {
        var site = Site.Clerk();
        Assert.Contains("-All-", site.Get("Feepayments/schdefaulters.aspx"));
        // The results are narrowed by category and year; the 2025 call below expects the same
        // student's 26,000.00 to disappear, so the year filter is being tested too.
        string report = site.Ajax("Feepayments_schdefaulters", "SearchReport", 1000, 0, "Diploma", "", "SC", 0, 2026);
        Assert.Contains("D25001", report);
        Assert.Contains("26,000.00", report);
        Assert.DoesNotContain("D25004", report);             // not a scholar
        Assert.DoesNotContain("D25003", report);             // BC
        Assert.DoesNotContain("26,000.00", site.Ajax("Feepayments_schdefaulters", "SearchReport", 1000, 0, "Diploma", "", "SC", 0, 2025));
        // ShowAllReport with '-' and 0 must cover both the SC and the BC student.
        string all = site.Ajax("Feepayments_schdefaulters", "ShowAllReport", "-", 0);
        Assert.Contains("D25001", all);
        Assert.Contains("D25003", all);
    }
}
