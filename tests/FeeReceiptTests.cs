/*
 * Renders the fee receipt page from query-string values and checks its printed text: a cash
 * receipt must leave out the cheque line, and a cheque receipt must show the cheque number, date
 * and bank.
 */
namespace FeePayments.Tests;

public class FeeReceiptTests
{
    [Fact]
    public void CashReceiptShowsItsValuesWithoutTheChequeLine()
    {
        string page = new Site().Get("Feepayments/FeeReceipt.aspx?amt=1500&sname=Ravi+Kumar&pmode=Cash&towards=Tuition+Fee&recpno=R-17");
        Assert.Contains("<b>Receipt No: </b>R-17", page);
        Assert.Contains("Received with thanks from Ravi Kumar Rupees 1500 by Cash towards Tuition Fee", page);
        Assert.DoesNotContain("drawn on", page);
    }

    [Fact]
    public void ChequeReceiptShowsTheChequeLineEncoded()
    {
        // The payer's name arrives URL-encoded as %26 and must come back HTML-encoded as &amp; in
        // the page.
        string page = new Site().Get("Feepayments/FeeReceipt.aspx?amt=900&sname=A+%26+B&pmode=Cheque&bank=SBI&chqdt=02-03-2026&chqno=445&towards=Bus&recpno=9");
        Assert.Contains("<b>No: </b>445  <b>Date :</b>02-03-2026 drawn on SBI", page);
        Assert.Contains("from A &amp; B Rupees 900 by Cheque</td>", page);
        Assert.Contains("towards Bus", page);
    }
}
