/*
 * Opens the fee adjustments report as the clerk and checks that its filters change which students
 * are listed. The year-by-head pivot shows the actual amount, the adjustment and the payable
 * amount. Each call returns HTML that is searched for students' names and amount cells.
 */
namespace FeePayments.Tests;

public class RptFeeAdjustmentsTests
{
    const string Report = "Feepayments_rptfeeadjustments";

    [Fact]
    public void ReportsFilterByCourseClassAndFeeType()
    {
        var site = Site.Clerk();
        Assert.Contains("id=\"__ddlCourse\"", site.Get("Feepayments/Rptfeeadjustments.aspx"));
        Assert.Contains("ddlSeatType", site.Ajax(Report, "FillSeatTypes"));
        Assert.Contains("Tuition Fee", site.Ajax(Report, "ShowFeeTypes", 600, -1, "0"));

        string all = site.Ajax(Report, "ShowFeeAdjustmentsReport", 600, 0, 0, 0, 0);
        Assert.Contains("Farid Khan", all);
        Assert.Contains("Gita Menon", all);
        Assert.DoesNotContain("Hari Prasad", all);
        string tuitionFirstYear = site.Ajax(Report, "ShowFeeAdjustmentsReport", 600, 0, 600, 1, 0);
        Assert.DoesNotContain("Farid Khan", tuitionFirstYear);
        Assert.DoesNotContain("Gita Menon", tuitionFirstYear);

        // The year-by-head pivot: Farid's II year tuition, 40000 actual, 5000 off, 35000 payable.
        string pivot = site.Ajax(Report, "ShowFeeAdjustmentsReportNew", 600, 0, 601, 0, 0, "C");
        // 40,000 actual less the 5,000 adjustment leaves 35,000 payable, in consecutive cells.
        Assert.Contains("<td align='right' class='cellBorder'>40,000.00</td><td align='right' class='cellBorder'>5,000.00</td>"
            + "<td align='right' class='cellBorder'>35,000.00</td>", pivot);
        // The pivot without the fee-type filter still leaves out the second student.
        Assert.DoesNotContain("Gita Menon", site.Ajax(Report, "ShowFeeAdjustmentsReportNew", 600, 0, 0, 0, 0, "C"));
    }
}
