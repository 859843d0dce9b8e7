/*
 * Tests the fee adjustment page and its reports on the seeded classes. A clerk applies a
 * concession to one fee row and deletes another, and the per-fee, history and deleted-history
 * reports are checked to reflect only those changes. Class totals and names or remarks with
 * special characters are also checked as HTML.
 */
namespace FeePayments.Tests;

public class FeeAdjustmentsTests
{
    const string Page = "Feepayments_feeadjustments", Report = "Feepayments_rptfeeadjustments";

    /// <summary>
    /// Opens the page first and checks that it emits the client proxy object for its Ajax methods
    /// before handing back the session.
    /// </summary>
    static Site Clerk()
    {
        var site = Site.Clerk();
        Assert.Contains("var " + Page + " = {", site.Get("Feepayments/feeadjustments.aspx"));
        return site;
    }

    [Fact]
    public void ConcessionOnOneOfTwoStudentsChangesItsBalanceOnlyAndShowsInTheReports()
    {
        var site = Clerk();
        Assert.Contains("title='2026'>I</option>", site.Ajax(Page, "FillYears", 600));
        Assert.Contains("<option value='1'>Tuition Fee</option>", site.Ajax(Page, "ShowFeeTypes", 600, 1, 1, 2026));
        string students = site.Ajax(Page, "ShowStudents", 600, 600, 0, 1, 0, "", true, true, 1);
        Assert.Contains("title='601' onclick='_onCheckBoxClick(this)' value='601'", students);
        Assert.Contains("Chitra Devi", students);

        // The lists are "~"-terminated and parallel: fee row 601 gets 35000, a date and a remark
        // under type C. Row 602 of the other student keeps 40000.
        Assert.Equal("", site.Ajax(Page, "UpdateFees", "601~", "35000~", "30/09/2026~", "merit scholar~", "C"));
        Assert.Equal(35000m, Site.Scalar("select Amount from tblStudentFees where SlNo=601"));
        Assert.Equal(40000m, Site.Scalar("select Amount from tblStudentFees where SlNo=602"));
        Assert.Contains("value='30/09/2026'", site.Ajax(Page, "ShowStudents", 600, 600, 0, 1, 0, "", true, true, 1));

        // The flat report shows the old 40000, the new 35000 and their difference, 5000, for Bala
        // Murali only.
        string flat = site.Ajax(Report, "ShowFeeAdjustmentsReport", 600, 600, 600, 1, 0);
        Assert.Contains("<td class='cellBorder'>Bala Murali</td><td class='cellBorder'>Physics&nbsp;</td><td class='cellBorder'>I B.Sc</td>"
            + "<td align='right' class='cellBorder'>40000.00</td><td align='right' class='cellBorder'>35000.00</td><td align='right' class='cellBorder'>5000.00</td>", flat);
        Assert.DoesNotContain("Chitra", flat);
        // The history is filtered by transaction type, so the C concession appears under "C" and
        // not under "A". It also records the clerk's name.
        string history = site.Ajax(Report, "ShowFeeAdjustmentsHistory", 600, 600, 600, 1, 0, "C");
        Assert.Contains("Bala Murali", history);
        Assert.Contains("<td class='cellBorder'>Fee Clerk</td>", history);
        Assert.Contains("merit scholar", history);
        Assert.DoesNotContain("Bala Murali", site.Ajax(Report, "ShowFeeAdjustmentsHistory", 600, 600, 600, 1, 0, "A"));
    }

    [Fact]
    public void DeletionAppearsInTheDeletedHistory()
    {
        var site = Clerk();
        Assert.Contains("Deepa Rani", site.Ajax(Page, "ShowStudents", 600, 600, 0, 2, 0, "", true, true, 1));
        // A successful delete answers an empty string and removes fee row 603.
        Assert.Equal("", site.Ajax(Page, "DeleteFees", "603,", 2, 1, new[] { 603 }));
        Assert.Equal(0L, Site.Scalar("select count(*) from tblStudentFees where SlNo=603"));

        // Course, class and branch arrays are shared, and only the trailing type differs: "D"
        // lists the deletion, "I" does not.
        object[] args = { 600, 0, 0, 0, 0, "B.Sc", new[] { 600, 601 }, new[] { 600, 601 }, new[] { "Physics", "Maths" }, new[] { "I B.Sc", "II B.Sc" } };
        string deleted = site.Ajax(Report, "ShowDeletedHistory", args.Append("D").ToArray());
        Assert.Contains("DELETED FEES HISTORY FOR B.Sc", deleted);
        Assert.Contains("<td class='cellBorder' align='left'>Deepa Rani</td><td class='cellBorder' align='left'>Transport Fee</td>"
            + "<td class='cellBorder' align='left'>I</td><td class='cellBorder' align='left'>Fee Clerk</td>", deleted);
        string inserted = site.Ajax(Report, "ShowDeletedHistory", args.Append("I").ToArray());
        Assert.DoesNotContain("Deepa Rani", inserted);
    }

    [Fact]
    public void DeletingAFeeWhoseIdIsAbove255DeletesAndLogsIt()
    {
        // The fee row and student id 1501 lie above 255, and the delete still removes the row and
        // logs one D transaction for fee type 921.
        Assert.Equal("", Clerk().Ajax(Page, "DeleteFees", "1501,", 921, 1, new[] { 1501 }));
        Assert.Equal(0L, Site.Scalar("select count(*) from tblStudentFees where SlNo=1501"));
        Assert.Equal(1L, Site.Scalar("select count(*) from tblStudentFeeTransactions where StudentId=1501 and FeeTypeId=921 and TransactionType='D'"));
    }

    [Fact]
    public void FeeTotalsAndStudentsFeesOfAClass()
    {
        var site = Clerk();
        // The totals table shows a fee's amount both with two decimals and as a whole number,
        // 25000.00 and 25000.
        string totals = site.Ajax(Page, "ShowFeeTotals", 601, 0, 602);
        Assert.Contains("<td align='left'>Tuition Fee</td><td align='right'>25000.00</td><td align='right'>25000</td>", totals);
        string students = site.Ajax(Page, "ShowStudents", 601, 0, 602);
        Assert.Contains("<td align='left'>Hari Prasad</td><td align='right'>25000.00</td><td align='right'>25000.00</td>", students);
    }

    [Fact]
    public void ANameAndARemarkWithAnApostropheAndSignsShowAsStored()
    {
        var site = Clerk();
        // The name and the remark come back HTML-encoded: the apostrophe as &#39;, & as &amp; and
        // < as &lt;.
        string students = site.Ajax(Page, "ShowStudents", 1800, 1800, 0, 1800, 0, "", true, true, 1);
        Assert.Contains("<td >D&#39;Souza &amp; Sons</td>", students);
        Assert.Contains("id='txtRemarks_1' value='fee &lt; 500 &amp; father&#39;s leave'/>", students);
        Assert.Contains("<td align='left'>D&#39;Souza &amp; Sons</td>", site.Ajax(Page, "ShowStudents", 1800, 0, 1800));
    }
}
