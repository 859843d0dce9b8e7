/*
 * Checks the fee collection register and the collection totals by fee head and by student for
 * seeded receipts. Open starts a clerk session, loads the report page and the fee-type list, and
 * asserts both render before any report is called. Dates are passed as dd/MM/yyyy text, and course
 * ids and names as comma-terminated lists matched by position.
 */
namespace FeePayments.Tests;

public class RptFeeCollectionTests
{
    const string Page = "Feepayments_rptfeecollection";
    /// <summary>
    /// The opening markup of a right-aligned amount cell in the register, shared by the row
    /// assertions.
    /// </summary>
    const string Cell = "<td class='cellBorder' align='right'>";

    static Site Open()
    {
        var site = Site.Clerk();
        string page = site.Get("Feepayments/rptfeecollection.aspx");
        Assert.Contains("id=\"__ddlCourse\"", page);
        Assert.Contains("<select id='ddlRevenueHead'>", site.Ajax(Page, "FillFeeTypes", 0));
        return site;
    }

    [Fact]
    public void RegisterOfARangeAddsUpToItsReceipts()
    {
        // Revenue head '0' and an empty pay mode are used here; the next test narrows both.
        string report = Open().Ajax(Page, "FeeCollectionReport", "0", "01/03/2019", "31/03/2019", "", "500,", "B.Pharm,");
        // In this receipt row, 10,100 and 3,000 sit in two head columns, the third column is empty
        // (&nbsp;), and 13,100 is the row total.
        Assert.Contains("<td class='cellBorder'>590001</td><td class='cellBorder'>01/03/2019</td><td align='left' class='cellBorder'>18BP500</td>"
            + "<td align='left' class='cellBorder'>Anil Kumar</td><td class='cellBorder'>Cash</td><td class='cellBorder'>first term</td>"
            + Cell + "10,100.00</td>" + Cell + "3,000.00</td>" + Cell + "&nbsp;</td><td align='right' class='cellBorder'>13,100.00</td>", report);
        Assert.Contains("<td class='cellBorder'>590002</td>", report);
        Assert.Contains("<td class='cellBorder'>590003</td>", report);
        Assert.DoesNotContain("590005", report);
        Assert.DoesNotContain("590006", report);
        // Course totals add up each column, and the last one sums them: 30,100 + 3,000 + 1,200 =
        // 34,300.
        Assert.Contains("B.Pharm Total</td><td align='right' class='headcellBorder' align='right'>30,100.00</td><td align='right' class='headcellBorder' align='right'>3,000.00</td>"
            + "<td align='right' class='headcellBorder' align='right'>1,200.00</td><td align='right' class='headcellBorder' align='right'>34,300.00</td>", report);
    }

    [Fact]
    public void RevenueHeadAndPaymentModeNarrowTheRegister()
    {
        string report = Open().Ajax(Page, "FeeCollectionReport", "1", "01/03/2019", "31/03/2019", "CA", "500,", "B.Pharm,");
        Assert.Contains("<td class='headcellBorder'>Tuition Fee</td><td class='headcellBorder' align='right'>Net Total</td>", report);
        Assert.Contains("590001", report);
        Assert.DoesNotContain("590002", report); // a DD
        Assert.DoesNotContain("590003", report); // no tuition on it
        // With a single head column, that head's total and the net total are both 10,100.
        Assert.Contains("B.Pharm Total</td><td align='right' class='headcellBorder' align='right'>10,100.00</td><td align='right' class='headcellBorder' align='right'>10,100.00</td>", report);
    }

    [Fact]
    public void TotalsByFeeHeadAndByStudent()
    {
        var site = Open();
        string totals = site.Ajax(Page, "ShowTotalFeeCollections", 500, 0, 0, "01/03/2019", "31/03/2019");
        Assert.Contains("<td align='left'>I Year Fee</td><td align='right'>30100.00</td><td align='right'>30100.00</td>", totals);
        // One head with amounts in two columns: 500 + 700 = 1,200 in the last cell.
        Assert.Contains("<td align='left'>II Year Fee</td><td align='right'>500.00</td><td align='right'>700.00</td><td align='right'>1200.00</td>", totals);

        // The second 500, which the totals call does not pass, is what keeps a student out of the
        // list below.
        string students = site.Ajax(Page, "ShowStudents", 500, 500, 0, "01/03/2019", "31/03/2019");
        Assert.Contains("<td align='left'>Anil Kumar</td><td align='right'>10100.00</td><td align='right'>10100.00</td>", students);
        Assert.Contains("<td align='left'>Chandra Sekhar</td><td align='right'>500.00</td><td align='right'>700.00</td><td align='right'>1200.00</td>", students);
        Assert.DoesNotContain("Bhavana Reddy", students); // another branch
    }

    [Fact]
    public void StoredNamesShowAsTextAndPaiseAreKept()
    {
        var site = Open();
        // Remarks containing < and &, and names with apostrophes, must come out HTML-encoded.
        string report = site.Ajax(Page, "FeeCollectionReport", "0", "01/05/2017", "31/05/2017", "", "1700,", "Commerce & Law,");
        Assert.Contains("<td align='left' class='cellBorder'>B7001</td><td align='left' class='cellBorder'>D&#39;Souza &amp; Sons</td><td class='cellBorder'>Cash</td>"
            + "<td class='cellBorder'>fee &lt; 500 &amp; bus</td>", report);
        string totals = site.Ajax(Page, "ShowTotalFeeCollections", 1700, 0, 0, "01/05/2017", "31/05/2017");
        Assert.Contains("<td align='right'>Lab &amp; Library Fee</td>", totals);
        // Paise are kept in the totals: 300.75 is not rounded.
        Assert.Contains("<td align='left'>I Year Fee</td><td align='right'>300.75</td><td align='right'>300.75</td>", totals);
        Assert.Contains("<td align='left'>D&#39;Souza &amp; Sons</td><td align='right'>100.50</td><td align='right'>100.50</td>",
            site.Ajax(Page, "ShowStudents", 1700, 0, 0, "01/05/2017", "31/05/2017"));
    }
}
