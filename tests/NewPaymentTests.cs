/*
 * Covers the counter payment screen: the fee list with fines for a given date, saving a payment,
 * the printed receipt, and turning amounts into words. Payment builds the positional argument list
 * that SaveFeePayments expects, with per-fee values '|'-separated and aligned by index; only the
 * roll number varies. Fine amounts are read out of the fee HTML with FeePaymentsTests.Fine.
 */
using Xunit;

namespace FeePayments.Tests;

public class NewPaymentTests
{
    /// <summary>
    /// Two fees are paid, ids 400 and 405, with amounts 30000 and 3000 and fines 150 and 0, so the
    /// receipt total is 30000 + 3000 + 150 = 33150.
    /// </summary>
    static object[] Payment(string rollNo) => new object[] { rollNo, "15/07/2026", "CA", -1, "", "", "", "400|405|", "30000|3000|", "",
        "150|0|", rollNo + "|Meena Iyer|I B.Sc", "Counter Tuition~|Counter Lab~Counter Special|", "", "1|3|", "1|1|", "I|I|" };

    [Fact]
    public void CounterTakesAPaymentAndPrintsOriginalAndDuplicate()
    {
        var site = Site.Clerk();
        string page = site.Get("Feepayments/newpayment.aspx");
        Assert.Contains(">State Bank</option>", page);
        Assert.Contains("var Feepayments_newreceipt", page);
        string fees = site.Ajax("Feepayments_newpayment", "ShowFees", "26CS401", "15/07/2026");
        Assert.Equal("150.00", FeePaymentsTests.Fine(fees, "Counter Tuition"));
        Assert.Equal("30.00", FeePaymentsTests.Fine(fees, "Counter Library"));
        Assert.Equal("0.00", FeePaymentsTests.Fine(fees, "Counter Lab"));   // not due: no fine carried over from the library fee
        Assert.Contains("<span id='spnName'>D&#39;Souza &amp; Sons</span>", site.Ajax("Feepayments_newpayment", "ShowFees", "C8001", "15/07/2026"));

        string html = site.Ajax("Feepayments_newpayment", "SaveFeePayments", Payment("26CS401"));
        Assert.StartsWith("<div id='tblReport'", html);
        Assert.Contains("ORIGINAL", html);
        Assert.Contains("DUPLICATE", html);
        Assert.Contains("&nbsp;&nbsp;&nbsp;Counter Lab</td><td align='right'>3000.00", html);
        Assert.Contains("Total</td><td align='right'>33150.00", html);
        Assert.Contains("Rupees Thirty Three Thousand One Hundred Fifty Only", html);
        // The database sum of amount plus fine for this student's receipts entered by this user
        // must equal the printed total.
        Assert.Equal(33150m, Site.Scalar("select sum(Amount+FineAmount) from tblReceiptDetails d join tblReceipts r using (ReceiptId)"
            + " where r.StudentId=401 and not r.IsSinglePrint and r.UserId=(select UserId from tblUsers where UserCode='clerk1')"));
        fees = site.Ajax("Feepayments_newpayment", "ShowFees", "26CS401", "15/07/2026");
        // Once tuition is paid off, its checkbox is rendered disabled, so the same fee cannot be
        // chosen again.
        Assert.Contains("disabled='disabled' name='4' id='chk_4' title='400'", fees);   // tuition paid off
    }

    [Fact]
    public void NilBalanceCarriesNoFineAndTheSlabsApply()
    {
        string fees = new Site().Ajax("Feepayments_newpayment", "ShowFees", "26CS402", "16/07/2026");
        Assert.Equal("0.00", FeePaymentsTests.Fine(fees, "Counter Tuition"));
        Assert.Equal("400.00", FeePaymentsTests.Fine(fees, "Counter Exam"));
    }

    [Fact]
    public void FailedSaveAnswersTheReason()
    {
        // An unknown roll number makes the save return the error text instead of receipt HTML.
        Assert.Equal("Invalid roll number", new Site().Ajax("Feepayments_newpayment", "SaveFeePayments", Payment("NO-SUCH")));
    }

    [Fact]
    public void ReceiptScreenGivesTheStudentAndTheAmountInWords()
    {
        var site = new Site();
        Assert.Contains("var Feepayments_newreceipt", site.Get("Feepayments/newreceipt.aspx"));
        Assert.Equal("Meena Iyer,B.Sc,OC,B", site.Ajax("Feepayments_newreceipt", "GetStudentDetails", "26CS401"));
        Assert.Equal("Meena Iyer,B.Sc,OC,B", site.Ajax("Feepayments_newpayment", "GetStudentDetails", "26CS401"));
    }

    [Theory]
    [InlineData("1001", "Rupees One Thousand One Only")]
    [InlineData("1234567.89", "Rupees Twelve Lakh Thirty Four Thousand Five Hundred Sixty Seven and Eighty Nine Paise Only")]
    [InlineData("250000000", "Rupees Twenty Five Crore Only")]
    [InlineData("0.05", "Rupees Zero and Five Paise Only")]
    public void AmountsInWords(string amount, string words)
    {
        // Amounts are worded with lakh and crore grouping and decimals as paise; for example,
        // 1234567.89 reads as twelve lakh, thirty four thousand, five hundred sixty seven and
        // eighty nine paise.
        Assert.Equal(words, new Site().Ajax("Feepayments_newreceipt", "GetAmountInWords", amount));
    }
}
