/*
 * Tests the previous-dues page: saving dues per student and fee type, reading them back in the
 * class grid, and the messages for empty classes and courses. Row cuts one student's grid row out
 * of the HTML so column order can be checked per student.
 */
using System.Text.RegularExpressions;

namespace FeePayments.Tests;

public class FeeDuesTests
{
    const string Page = "Feepayments_FeeDues";

    static Site Open()
    {
        var site = Site.Clerk();
        Assert.Contains("Feepayments_FeeDues", site.Get("Feepayments/FeeDues.aspx"));
        return site;
    }

    // The grid row of a roll number.
    static string Row(string grid, string rollNo) => Regex.Match(grid, "<tr align='left'>(?:(?!</tr>).)*" + rollNo + ".*?</tr>").Value;

    [Fact]
    public void DuesSavedForTwoStudentsAndTwoFeesComeBackInTheGrid()
    {
        var site = Open();
        Assert.Contains("<option value='1'>I</option><option value='2'>II</option></select>", site.Ajax(Page, "FillYears", 700));
        // Student ids, fee type ids and amounts are parallel arrays saved under year 1. The four
        // amounts sum to 25000+8000+55000.5+4500=92500.5, as the last check confirms.
        Assert.Equal("Dues saved", site.Ajax(Page, "SavePreviousDues",
            new[] { 700, 700, 701, 701 }, new[] { 1, 2, 1, 2 }, new[] { "25000", "8000", "55000.5", "4500" }, 1));

        string grid = site.Ajax(Page, "ShowPreviousDues", 700, 700, 701, 1, 1);
        // Columns: tuition for convener seats, tuition for management seats, bus fee for all.
        Assert.Matches("<td align='right' title='[0-9]+'><input type='text' title='30000'value='25000' .*<td><input type='text'  title='0'/></td>"
            + "<td align='right' title='[0-9]+'><input type='text' title='9000'value='8000' ", Row(grid, "25PH700"));
        Assert.Matches("<td><input type='text'  title='0'/></td><td align='right' title='[0-9]+'><input type='text' title='60000'value='55000.5' "
            + ".*title='9000'value='4500' ", Row(grid, "25PH701"));
        // Arjun has none saved: the course's fee is offered.
        Assert.Contains("<td align='right' title='0'><input type='text' title='30000'value='30000' ", Row(grid, "25PH702"));
        Assert.DoesNotContain("25PH703", grid);
        Assert.Equal(92500.5m, Site.Scalar("select sum(Amount) from tblStudentFees where YearId=1 and StudentId in (700, 701)"));
    }

    [Fact]
    public void SavingAgainChangesTheDueInPlace()
    {
        var site = Open();
        site.Ajax(Page, "SavePreviousDues", new[] { 703 }, new[] { 1 }, new[] { "100" }, 1);
        site.Ajax(Page, "SavePreviousDues", new[] { 703 }, new[] { 1 }, new[] { "150" }, 1);
        // A second save for the same student and year replaces the amount, leaving one row with
        // 150.
        Assert.Equal("1|150.00", Site.Scalar("select count(*) || '|' || max(Amount) from tblStudentFees where StudentId=703 and YearId=1"));
    }

    [Fact]
    public void AClassWithoutStudentsOrACourseWithoutFeesSaysSo()
    {
        var site = Open();
        // Section 700 has no students, and year 2 of the course has no fee types.
        Assert.Equal("<span class='style24'>No students</span>", site.Ajax(Page, "ShowPreviousDues", 700, 700, 700, 1, 1));
        Assert.Equal("<span class='style24'>No fee types</span>", site.Ajax(Page, "ShowPreviousDues", 700, 700, 701, 1, 2));
        Assert.Contains("<td>D&#39;Souza &amp; Sons</td>", site.Ajax(Page, "ShowPreviousDues", 1800, 1800, 1800, 1, 1));
    }
}
