/*
 * Imports fee receipts from generated Excel workbooks in two sheet layouts, then checks the stored
 * receipts and the error text for rows that fail. Import builds a one-sheet workbook, uploads it,
 * confirms the sheet is offered, and only then calls the named import method on that sheet. In F1
 * each row is one fee with a FeeType column; in F2 each row is one receipt, with a column for each
 * fee head.
 */
namespace FeePayments.Tests;

public class ReceiptsOfflineTests
{
    const string Page = "Feepayments_receiptsoffline";

    static readonly string[] F1Head = { "ReceiptNo", "RollNo", "ReceiptDate", "PayMode", "DDNo", "DDDate", "Bank", "Branch", "Year", "FeeType", "Amount" };
    /// <summary>
    /// F2's columns after Remarks are fee head names, which are matched against the heads in the
    /// database.
    /// </summary>
    static readonly string[] F2Head = { "RollNo", "ReceiptNo", "Year", "ReceiptDate", "PayMode", "DDNo", "DDDate", "Bank", "Branch", "Remarks", "Tuition Fee", "Transport Fee" };

    static string Import(Site site, string method, params string[][] rows)
    {
        string sheets = Workbook.Upload(site, "FR", "r.xlsx", Workbook.Xlsx(("Receipts", rows)));
        Assert.Contains("<option value=\"Receipts\">Receipts</option>", sheets);
        return site.Ajax(Page, method, ".xlsx", "Receipts");
    }

    /// <summary>
    /// coalesce turns a student with no receipts into 0 instead of NULL, so the comparison still
    /// works on a number.
    /// </summary>
    static object Paid(int studentId) => Site.Scalar($"select coalesce(sum(d.Amount), 0) from tblReceiptDetails d join tblReceipts r on r.ReceiptId=d.ReceiptId where r.StudentId={studentId}");

    [Fact]
    public void ReceiptsOfEitherLayoutLowerTheStudentsBalances()
    {
        var site = Site.Clerk();
        string page = site.Get("Feepayments/receiptsoffline.aspx");
        Assert.Contains("var Feepayments_receiptsoffline = {", page);
        Assert.Contains("onload=\"_onBodyLoad()\"", page);
        Assert.Contains("<td class='cellBorder'>Transport Fee</td>", site.Ajax(Page, "showYearsAndHeads"));
        // The two F1 rows sharing OF1 become one receipt of 15000 + 10000 = 25000; the row with an
        // empty receipt number is stored as NR1.
        Assert.Equal("", Import(site, "ImportFeeReceipts_F1", F1Head,
            new[] { "OF1", "26PH001", "01/07/2026", "Cash", "", "", "", "", "1", "Tuition Fee", "15000" },
            new[] { "OF1", "26PH001", "01/07/2026", "Cash", "", "", "", "", "1", "Transport Fee", "10000" },
            new[] { "", "26PH002", "02/07/2026", "DD", "D77", "30/06/2026", "State Bank", "Guntur", "1", "Tuition Fee", "20000" }));
        Assert.Equal(25000m, Paid(1200));
        Assert.Equal("NR1 DD D77 2026-06-30 State Bank", Site.Scalar("select ReceiptNo||' '||PayMethod||' '||DDNo||' '||DDDate||' '||BankName from tblReceipts where StudentId=1201"));
        string card = site.Ajax("Feepayments_studentfeecard", "ShowFeeCardReport", "26PH001");
        Assert.Contains("OF1", card);
        Assert.Contains(">25,000.00</td>", card);        // tuition still due

        Assert.Equal("", Import(site, "ImportFeeReceipts_F2", F2Head,
            new[] { "25PH004", "OF2", "2", "03/07/2026", "CASH", "", "", "", "", "", "5000", "" }));
        Assert.Equal(5000m, Paid(1203));
        Assert.Equal(1L, Site.Scalar("select count(*) from tblReceipts where StudentId=1203 and ReceiptNo='OF2' and ReceiptDate='2026-07-03' and PayMethod='CA'"));
    }

    [Fact]
    public void RowsThatCantBeUsedAreReportedAndNothingIsSaved()
    {
        var site = Site.Clerk();
        // Errors come back as one div per failing row, in row order.
        Assert.Equal("<div>Check revenue(Hostel Fee) head to : RollNo, ReceiptNo => 26PH003, R8</div><div>No student details to : RollNo, ReceiptNo => XX999, R9</div>",
            Import(site, "ImportFeeReceipts_F1", F1Head,
                new[] { "R8", "26PH003", "01/07/2026", "CA", "", "", "", "", "1", "Hostel Fee", "100" },
                new[] { "R9", "XX999", "01/07/2026", "CA", "", "", "", "", "1", "Tuition Fee", "100" }));
        Assert.Equal("<div>Fee (1, Tuition Fee) not set\\already paid : RollNo, ReceiptNo => 26PH003, R7</div><div>Check year to : RollNo, ReceiptNo => 26PH002, R6</div>",
            Import(site, "ImportFeeReceipts_F1", F1Head,
                new[] { "R7", "26PH003", "01/07/2026", "CA", "", "", "", "", "1", "Tuition Fee", "100" },
                new[] { "R6", "26PH002", "01/07/2026", "CA", "", "", "", "", "4", "Tuition Fee", "100" }));
        // A single F2 row can raise several errors, and an empty roll number gets a message of its
        // own.
        Assert.Equal("<div>No committed fee to : RollNo, ReceiptNo => 26PH003, R5(Tuition Fee, 1 year)</div><div>No amount to any fee type : RollNo, ReceiptNo => 26PH003, R5</div><div>Roll.No should not empty</div>",
            Import(site, "ImportFeeReceipts_F2", F2Head,
                new[] { "26PH003", "R5", "1", "01/07/2026", "CA", "", "", "", "", "", "100", "" },
                new[] { "", "R4", "1", "01/07/2026", "CA", "", "", "", "", "", "100", "" }));
        // A header that names a head missing from the database fails the sheet with one message.
        Assert.Equal("<div>No Hostel Fee fee head in database, Please check fee head names</div>",
            Import(site, "ImportFeeReceipts_F2", F2Head.Append("Hostel Fee").ToArray(), new[] { "26PH003" }));
        foreach (string method in new[] { "ImportFeeReceipts_F1", "ImportFeeReceipts_F2" })
            Assert.Equal("<div>Only .xls and .xlsx files can be imported</div>", site.Ajax(Page, method, ".csv", "Receipts"));
        // None of the rejected imports above stored a receipt numbered R…, so a failed import
        // saves nothing.
        Assert.Equal(0L, Site.Scalar("select count(*) from tblReceipts where StudentId in (1201, 1202) and ReceiptNo like 'R%'"));
        Assert.Equal("SE", new Site().Ajax(Page, "ImportFeeReceipts_F1", ".xlsx", "Receipts"));
    }
}
