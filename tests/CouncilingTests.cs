/*
 * Tests counselling DD payments: one DD paid for several students, and the report of a year's DD
 * payments. The receipts page saves a DD spread over two students, lists it per branch, and then
 * updates and deletes the per-student details by paired student and serial arrays. The report page
 * is checked grouped by DD and by branch, including totals that keep paise and names that are
 * HTML-encoded.
 */
namespace FeePayments.Tests;

public class CouncilingTests
{
    const string Page = "Feepayments_councilingreceipts", Report = "Feepayments_rptcouncilingpayments";

    [Fact]
    public void CounsellingDDOverTwoStudentsIsSavedShownChangedAndDeleted()
    {
        var site = Site.Clerk();
        Assert.Contains(">B.Pharm</option>", site.Get("Feepayments/councilingreceipts.aspx"));
        // Branches are filled for course 1100, and branch 1101 is the one used by the list calls
        // below.
        Assert.Contains("<option value='1101'>Pharmacology</option>", site.Ajax(Page, "FillBranches", 1100));
        // Student ids, amounts and the last argument are parallel comma-terminated lists, so 1106
        // and 1107 each get 40000 from DD-1150. The two dates are dd/MM/yyyy.
        Assert.Equal("", site.Ajax(Page, "SavePayments", 0, "DD-1150", "01/08/2026", "05/08/2026", "State Bank", "1106,1107,", "40000,40000,", 2026, "1,1,"));
        // The new serial is looked up by DD number, because the save call returns only an empty
        // string.
        int serial = (int)Site.Scalar("select SerialNo from tblCouncilingPayments where DDNo='DD-1150'");
        string stored = site.Ajax(Page, "ShowCouncilingPayments", 1100, 2026, 1101);
        Assert.Contains("<td title='1106'>26PH106</td><td>Farhan Ali</td><td align='right'><input type='text' id='txtE_1' value='40000.00'", stored);
        // Once counselling covers 26PH106, that student drops out of the list of students still
        // owing.
        Assert.DoesNotContain("26PH106", site.Ajax(Page, "ShowStudents", 1100, 2026, 1101));   // paid by counselling now

        // The three arrays run in parallel: each student id pairs with its serial and its new
        // amount, and 36000.50 keeps its paise.
        Assert.Equal("", site.Ajax(Page, "UpdateCouncilingPayments", new[] { 1106, 1107 }, new[] { serial, serial }, new[] { "35000", "36000.50" }));
        Assert.Equal(36000.50m, Site.Scalar($"select Amount from tblCouncilingPaymentDetails where SerialNo={serial} and StudentId=1107"));
        Assert.Equal(35000m, Site.Scalar($"select Amount from tblCouncilingPaymentDetails where SerialNo={serial} and StudentId=1106"));
        Assert.Equal("", site.Ajax(Page, "DeleteCouncilingPayments", new[] { 1106, 1107 }, new[] { serial, serial }));
        Assert.Equal(0L, Site.Scalar($"select count(*) from tblCouncilingPaymentDetails where SerialNo={serial}"));
    }

    [Fact]
    public void StudentWhoPaidTheCommitmentIsNotListedAsOwing()
    {
        // 1107 is still listed for branch 1101 in 2026. 26PH103 is absent because, as the test
        // name says, they paid the commitment.
        string students = new Site().Ajax(Page, "ShowStudents", 1100, 2026, 1101);
        Assert.Contains("title='1107' name='1'", students);
        Assert.DoesNotContain("26PH103", students);
    }

    [Fact]
    public void InvalidAmountInTheUpdateIsRefused()
    {
        // The malformed amount "20,0x" is refused with a message, and the seeded 20000 for student
        // 1104 stays as it was.
        Assert.Equal("Invalid amount", new Site().Ajax(Page, "UpdateCouncilingPayments", new[] { 1104 }, new[] { 1100 }, new[] { "20,0x" }));
        Assert.Equal(20000m, Site.Scalar("select Amount from tblCouncilingPaymentDetails where SerialNo=1100 and StudentId=1104"));
    }

    [Fact]
    public void ReportListsTheDDsPaymentsByDDAndByBranch()
    {
        var site = Site.Clerk();
        Assert.Contains(">B.Pharm</option>", site.Get("Feepayments/rptcouncilingpayments.aspx"));
        // Year 2025, course 1100 and branch 0 with an empty name give every branch. Amounts come
        // back with thousands separators, such as 45,000.00.
        string byDD = site.Ajax(Report, "ShowCouncilingPayments", 2025, 1100, 0, "");
        Assert.Contains("DD-1100, 01/08/2025, Canara Bank", byDD);
        Assert.Contains("<td>25PH108</td><td>Naveen Raj</td><td>Pharmacology</td><td align='right'>25,000.00</td>", byDD);
        Assert.Contains(">Total</td><td align='right'>45,000.00</td>", byDD);
        string byBranch = site.Ajax(Report, "ShowCouncilingPaymentsByBranchGroup", 2025, 1100, 0);
        Assert.Contains("Branch : Pharmaceutics</td></tr><tr class='reportData2' align='left'><td>1</td><td>25PH104</td>", byBranch);
        Assert.Contains("Grand Total</td><td align='right'>45,000.00</td>", byBranch);
        // Narrowing to branch 1101 (Pharmacology) leaves out 25PH104, whom the branch-grouped
        // report places under Pharmaceutics.
        Assert.DoesNotContain("25PH104", site.Ajax(Report, "ShowCouncilingPayments", 2025, 1100, 1101, "Pharmacology"));
    }

    [Fact]
    public void ReportKeepsThePaiseAndShowsNamesAsText()
    {
        var site = Site.Clerk();
        // Course 1700's rows show the apostrophe as &#39; and the ampersand as &amp;. The paise
        // survive into the sub-total and total, 300.75.
        string byDD = site.Ajax(Report, "ShowCouncilingPayments", 2026, 1700, 0, "");
        Assert.Contains("<td>B7001</td><td>D&#39;Souza &amp; Sons</td><td>Tax &amp; Audit</td><td align='right'>100.50</td>", byDD);
        Assert.Contains("Sub.Total</td><td align='right' class='reportData1'>300.75</td>", byDD);
        Assert.Contains(">Total</td><td align='right'>300.75</td>", byDD);
        string byBranch = site.Ajax(Report, "ShowCouncilingPaymentsByBranchGroup", 2026, 1700, 0);
        Assert.Contains("Branch : Women&#39;s Studies</td>", byBranch);
        Assert.Contains("Grand Total</td><td align='right'>300.75</td>", byBranch);
    }
}
