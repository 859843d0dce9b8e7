/*
 * Tests the fee counter screens: loading a student's dues with late fines, and saving payments as
 * one receipt or one per group. Fine pulls the fine input that follows a fee's name in either
 * screen's markup. Payment builds the saveFeePayments argument list with pipe-terminated parallel
 * lists of fee types, amounts, fines, revenue ids and names. Saves without a staff session must
 * answer SE and write nothing.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FeePayments.Tests;

public class FeePaymentsTests
{
    // The late fine shown in a fee's row of either counter screen.
    public static string Fine(string html, string fee) =>
        Regex.Match(html, fee + "</td>.*?(?:name='fineamt'|id='txtfine_\\d+') value='([^']*)'").Groups[1].Value;

    /// <summary>
    /// The date is fixed at 15/07/2026. An empty receiptNo is passed except where the clerk's own
    /// number is under test.
    /// </summary>
    static object[] Payment(string rollNo, string receiptNo, string feeTypeIds, string amounts, string fines, string revenueIds, string feeNames) =>
        new object[] { rollNo, "15/07/2026", "CA", -1, "", "", "", feeTypeIds, amounts, "", fines, rollNo + "|x|I Sem", feeNames, receiptNo, revenueIds, "1|1|", "I|I|", 0, "0|0|" };

    [Fact]
    public void ClerkSeesTheStudentAndTheDuesWithTheirFines()
    {
        var site = Site.Clerk();
        Assert.Contains("FeePaymentsOnLoad()", site.Get("Feepayments/FeePayments.aspx"));
        string html = site.Ajax("FeePayments", "getFeePaymentDetails", "26CS400", true, "15/07/2026");
        Assert.Contains("<span id='spnName'>Ravi Teja</span>", html);
        Assert.Contains("src='../TempPhotos/26CS400.jpg'", html);
        Assert.Equal("150.00", Fine(html, "Counter Tuition"));   // 15 days late at 10 a day
        Assert.Equal("0.00", Fine(html, "Counter Bus"));          // due in December
        Assert.Contains("<option value='1' >State Bank</option>", html);
        Assert.Contains("<span id='spnName'>D&#39;Souza &amp; Sons</span>", site.Ajax("FeePayments", "getFeePaymentDetails", "C8001", true, "15/07/2026"));
        Assert.Contains("<span id='spnName'>D&#39;Souza &amp; Sons</span>", site.Ajax("FeePayments", "getFeePaymentDetails_WithSubHeads", "C8001", true, "15/07/2026"));
    }

    [Fact]
    public void PaymentOfTwoGroupsPrintsAReceiptForEachAndLowersTheBalance()
    {
        var site = Site.Clerk();
        var args = new List<object>(Payment("26CS400", "", "400|401|", "20000|4000|", "150|0|", "1|2|", "Counter Tuition|Counter Bus|"));
        // The multiple-receipt call adds the group of each fee, 1 and 2 here, and a remark.
        args.AddRange(new object[] { new[] { 1, 2 }, "first instalment" });
        string html = site.Ajax("FeePayments", "saveFeePayments_MultipleReceipts", args.ToArray());

        Assert.StartsWith("<center><div id='tblReport'", html);
        string[] receipts = html.Split("<div style='page-break-after:always'></div>");
        // The receipts are separated by page-break divs, so two groups give two pieces.
        Assert.Equal(2, receipts.Length);
        Assert.Contains("Counter Tuition ( I )</td><td align='right'>20000.00", receipts[0]);
        Assert.Contains("Late Fee</td><td align='right'>150.00", receipts[0]);
        // 20000 tuition plus the 150 fine gives 20150, which the receipt also writes in words.
        Assert.Contains("Total</td><td align='right'>20150.00", receipts[0]);
        Assert.Contains("Rupees Twenty Thousand One Hundred Fifty Only", receipts[0]);
        Assert.Contains("Counter Bus ( I )</td><td align='right'>4000.00", receipts[1]);
        Assert.Contains("Rupees Four Thousand Only", receipts[1]);

        Assert.Equal(2L, Site.Scalar("select count(*) from tblReceipts where StudentId=400 and Remarks='first instalment'"
            + " and UserId=(select UserId from tblUsers where UserCode='clerk1') and ReceiptDate='2026-07-15'"));
        // Both receipts together hold 20000+150+4000=24150.
        Assert.Equal(24150m, Site.Scalar("select sum(Amount+FineAmount) from tblReceiptDetails d join tblReceipts r using (ReceiptId) where r.StudentId=400"));
        html = site.Ajax("FeePayments", "getFeePaymentDetails", "26CS400", true, "15/07/2026");
        Assert.Contains("<span name='spnpayable'>20,000.00</span>", html);
        Assert.Contains("<span name='spnpayable'>6,000.00</span>", html);
    }

    [Fact]
    public void SingleReceiptKeepsTheClerksReceiptNumber()
    {
        // 5000.5 is saved as written and spelled out as Five Thousand and Fifty Paise.
        string html = Site.Clerk().Ajax("FeePayments", "saveFeePayments", Payment("26CS403", "M-403", "400|", "5000.5|", "0|", "1|", "Counter Tuition|"));
        Assert.Contains("M-403", html);
        Assert.Contains("Rupees Five Thousand and Fifty Paise Only", html);
        Assert.Equal(5000.5m, Site.Scalar("select sum(Amount) from tblReceiptDetails d join tblReceipts r using (ReceiptId) where r.ReceiptNo='M-403' and r.StudentId=403"));
    }

    [Fact]
    public void SavesWithoutAStaffSessionAnswerSE()
    {
        var args = Payment("26CS403", "", "400|", "100|", "0|", "1|", "Counter Tuition|");
        // The multiple-receipt variant needs the same arguments plus a group array and a remark.
        var multiple = new List<object>(args) { new[] { 1 }, "" }.ToArray();
        Assert.Equal("SE", new Site().Ajax("FeePayments", "saveFeePayments", args));
        Assert.Equal("SE", new Site().Ajax("FeePayments", "saveFeePayments_MultipleReceipts", multiple));
        var student = new Site();
        student.Login("26CS001", "asha");
        Assert.Equal("SE", student.Ajax("FeePayments", "saveFeePayments", args));   // no LevelId
        Assert.Equal(0L, Site.Scalar("select count(*) from tblReceiptDetails d join tblReceipts r using (ReceiptId) where r.StudentId=403 and d.Amount=100"));
    }

    [Fact]
    public void FinesFollowTheSlabsAndSkipFeesNotYetDueOrPermitted()
    {
        string html = Site.Clerk().Ajax("FeePayments", "getFeePaymentDetails", "26CS402", true, "16/07/2026");
        // Working the comment's slabs: 10×5 + 20×10 = 250, and the remaining 150 over 15 days is
        // 10 a day.
        Assert.Equal("400.00", Fine(html, "Counter Exam"));   // 45 days: 10 at 5, 20 at 10, 15 more at the last rate
        Assert.Equal("0.00", Fine(html, "Counter Bus"));
        Assert.Equal("0.00", Fine(html, "Counter Library"));  // permitted till 31 July
        Assert.DoesNotContain("Counter Tuition", html);        // paid in full
    }

    [Fact]
    public void SubHeadsStandUnderTheirParentFee()
    {
        string html = Site.Clerk().Ajax("FeePayments", "getFeePaymentDetails_WithSubHeads", "26CS401", true, "15/07/2026");
        Assert.Matches("<b>Counter Special</b>.*Counter Library.*Counter Lab", html);
        // Sub-head fines use the ids txt1, txt2 in display order under their parent.
        Assert.Contains("<input type='text' id='txt1' value='30.00'", html);   // library: 15 days at 2
        Assert.Contains("<input type='text' id='txt2' value='0.00'", html);    // lab: not yet due
    }
}
