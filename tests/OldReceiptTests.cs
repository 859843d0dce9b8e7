/*
 * Tests the old receipts screen: search by receipt number or by date range, viewing one receipt by
 * number and date, and finding the next free number of a receipt book through AjaxGeneral. Open
 * checks that the page script calls ShowReceipts with number, from date and to date, and that the
 * AjaxGeneral proxy is present.
 */
namespace FeePayments.Tests;

public class OldReceiptTests
{
    static Site Open()
    {
        var site = Site.Clerk();
        string page = site.Get("Feepayments/oldreceipt.aspx");
        Assert.Contains("Feepayments_oldreceipt.ShowReceipts(_ptxtreceiptno.value,fromdate,todate,ShowReceipts_CallBack)", page);
        Assert.Contains("var AjaxGeneral", page);
        return site;
    }

    [Fact]
    public void SearchesByNumberAndByDatesWithBothBoundsInclusive()
    {
        var site = Open();
        // A number alone lists every receipt with that number, including the one from another
        // year.
        string byNumber = site.Ajax("Feepayments_oldreceipt", "ShowReceipts", "590001", "", "");
        Assert.Contains("<td align='left'>Divya Teja</td><td align='right'>15000.00</td>", byNumber);
        Assert.Contains("<td align='left'>Anil Kumar</td><td align='right'>13100.00</td>", byNumber);
        Assert.Contains("_showReceipt('590001','01/03/2019')", byNumber);

        // Both bounds are inclusive, so 1 March and 31 March count, while 28 February and 1 April
        // do not.
        string byDates = site.Ajax("Feepayments_oldreceipt", "ShowReceipts", "", "01/03/2019", "31/03/2019");
        foreach (string no in new[] { "590001", "590002", "590003" })
            Assert.Contains("<td align='left'>" + no + "</td>", byDates);
        Assert.DoesNotContain("590005", byDates); // 1 April
        Assert.DoesNotContain("590006", byDates); // 28 February
        Assert.DoesNotContain("Divya Teja", byDates); // 590001 of 2018

        // A range with no receipts answers "No data found !".
        Assert.Contains("No data found !", site.Ajax("Feepayments_oldreceipt", "ShowReceipts", "", "01/01/1990", "02/01/1990"));
    }

    [Fact]
    public void ViewsOneReceiptByNumberAndDate()
    {
        // A number with a from date and an empty to date shows a single receipt rather than a
        // list.
        string receipt = Open().Ajax("Feepayments_oldreceipt", "ShowReceipts", "590001", "01/03/2019", "");
        Assert.StartsWith("<center><div id='tblReport' style='background-color:White;display:none'>", receipt);
        Assert.Contains("Anil Kumar", receipt);
        Assert.Contains("13100.00", receipt);
        Assert.DoesNotContain("Divya Teja", receipt); // 590001 of 2018
    }

    [Fact]
    public void NextFreeNumberOfAReceiptBookOrNoneWhenAllAreTaken()
    {
        var site = Open();
        // These arguments give a book with a free number; the other two pairs answer an empty
        // string, which the test name reads as no free number.
        Assert.Equal("590004", site.Ajax("AjaxGeneral", "ShowReceiptNumbers", 4, 1));
        Assert.Equal("", site.Ajax("AjaxGeneral", "ShowReceiptNumbers", 5, 1));
        Assert.Equal("", site.Ajax("AjaxGeneral", "ShowReceiptNumbers", 4, 2));
    }
}
