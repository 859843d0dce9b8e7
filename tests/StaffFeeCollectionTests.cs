/*
 * Tests the staff fee collection page through a clerk's session, in two layouts: a list of one
 * cashier's receipts over a date range, and a cumulative table that splits each cashier's takings
 * into bank and cash. Open loads the page before any Ajax call, and each test posts its dates as
 * dd/MM/yyyy strings. The assertions match exact HTML fragments, so cell classes, digit grouping
 * and HTML encoding are all part of what is checked.
 */
using System.Text.RegularExpressions;

namespace FeePayments.Tests;

public class StaffFeeCollectionTests
{
    /// <summary>
    /// Logs in as a clerk, fetches the page once and checks its script object, then returns the
    /// same session for the Ajax calls.
    /// </summary>
    static Site Open()
    {
        var site = Site.Clerk();
        Assert.Contains("var Feepayments_StaffFeeCollection", site.Get("Feepayments/StaffFeeCollection.aspx"));
        return site;
    }

    [Fact]
    public void OneStaffMembersReceiptsInTheRange()
    {
        // The last argument is the cashier code, and the range covers March 2019 only.
        string report = Open().Ajax("Feepayments_StaffFeeCollection", "FeeCollectionReport", "01/03/2019", "31/03/2019", "cash5a");
        Assert.Contains("<option value='cash5a' selected='selected'>Cashier Five A</option>", report);
        Assert.Contains("<td class='cellBorder'>590001</td><td class='cellBorder'>01/03/2019</td><td class='cellBorder'>18BP500</td>", report);
        Assert.Contains("<td class='cellBorder'>Tuition Fee,Bus Fee</td><td class='cellBorder'>10100.00,3000.00</td><td class='cellBorder'>Cash</td>", report);
        Assert.Contains("<td class='cellBorder'>590002</td>", report);
        Assert.DoesNotContain("590003", report); // cash5b's
        Assert.DoesNotContain("590005", report); // April
        // Receipt 590001's heads add up to 13,100, which leaves 20,000 of this sub total, the bank
        // amount that the cumulative test shows for cash5a.
        Assert.Contains("SUB TOTAL</td><td align='right' class='cellBorder'>33,100.00</td>", report);
    }

    [Fact]
    public void CumulativeSplitsBankFromCashPerStaffMember()
    {
        var site = Open();
        string report = site.Ajax("Feepayments_StaffFeeCollection", "FeeCollectionReport_Cumulative", "01/03/2019", "31/03/2019");
        // After the code and name come the bank, cash and total columns: 20,000 + 13,100 = 33,100,
        // the same as the sub total in the list layout.
        Assert.Matches("cash5a</td><td[^>]*>Cashier Five A</td><td[^>]*>20,000.00</td><td[^>]*>13,100.00</td><td[^>]*>33,100.00</td>", report);
        Assert.Matches("cash5b</td><td[^>]*>Cashier Five B</td><td[^>]*>0.00</td><td[^>]*>1,200.00</td><td[^>]*>1,200.00</td>", report);
        // A range with no receipts gives the "No data found" text instead of a table.
        Assert.Contains("No data found", site.Ajax("Feepayments_StaffFeeCollection", "FeeCollectionReport_Cumulative", "01/01/1990", "02/01/1990"));
    }

    [Fact]
    public void CashierWithAnApostropheInTheCodeIsReportedAndNamesShowAsText()
    {
        var site = Open();
        string report = site.Ajax("Feepayments_StaffFeeCollection", "FeeCollectionReport", "01/05/2017", "31/05/2017", "");
        // The apostrophe and the ampersand come out encoded as &#39; and &amp;, both in the option
        // value and in its text.
        Assert.Contains("<option value='o&#39;neil' >O&#39;Neil &amp; Sons</option>", report);
        Assert.Contains("<td class='cellBorder'>B7R1</td><td class='cellBorder'>02/05/2017</td><td class='cellBorder'>B7001</td>"
            + "<td class='cellBorder'>D&#39;Souza &amp; Sons</td><td class='cellBorder'>Lab &amp; Library Fee</td>", report);
        Assert.Contains("SUB TOTAL</td><td align='right' class='cellBorder'>300.75</td>", report);
        // 200.25 + 100.50 = 300.75, which equals the list's sub total for May 2017.
        Assert.Matches("o&#39;neil</td><td[^>]*>O&#39;Neil &amp; Sons</td><td[^>]*>200.25</td><td[^>]*>100.50</td><td[^>]*>300.75</td>",
            site.Ajax("Feepayments_StaffFeeCollection", "FeeCollectionReport_Cumulative", "01/05/2017", "31/05/2017"));
    }
}
