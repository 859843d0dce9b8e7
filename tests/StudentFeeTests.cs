/*
 * Tests the student fee pages and the due-date permission page, each through a Site session that
 * is logged in as a student, logged in as a clerk, or not logged in. The dues, fee card and
 * payments checks cover what a student sees, including the case where a student asks for another
 * roll number. A session without a login gets the login form or the bare "SE" reply. The
 * permission tests show how the date argument narrows the list of outstanding fees that have a
 * permission.
 */
namespace FeePayments.Tests;

public class StudentFeeTests
{
    [Fact]
    public void StudentSeesOnlyTheFeesStillDue()
    {
        var site = new Site();
        site.Login("26CS001", "asha");
        string page = site.Get("Feepayments/studentfeedues.aspx");
        Assert.Contains("<td>Tuition Fee</td>", page);
        // The dues page shows amounts without digit grouping, whereas the fee card shows
        // 70,000.00.
        Assert.Contains("<td align='right'>70000.00</td>", page);
        Assert.DoesNotContain("Bus Fee", page);
    }

    [Fact]
    public void StudentWithNothingDueIsToldSoAndVisitorIsSentToLogin()
    {
        var site = new Site();
        site.Login("26CS300", "meena");
        Assert.Contains("No dues !", site.Get("Feepayments/studentfeedues.aspx"));
        // A fresh Site that has not logged in gets the login form, which is recognised by its
        // password field.
        Assert.Contains("txtPassword", new Site().Get("Feepayments/studentfeedues.aspx"));
    }

    [Fact]
    public void FeeCardOfATypedRollNumberShowsFeesPaymentsAndReceipts()
    {
        var site = Site.Clerk();
        // The rollno in the query string is echoed into the page as a name attribute.
        Assert.Contains("name=\"26CS001\"", site.Get("Feepayments/StudentFeeCard.aspx?rollno=26CS001"));
        string card = site.Ajax("Feepayments_studentfeecard", "ShowFeeCardReport", "26CS001");
        Assert.Contains("Asha Rao", card);
        Assert.Contains("1001", card);                      // the receipt
        Assert.Contains(">70,000.00</td>", card);           // tuition balance: student's and reimbursed share
        Assert.Contains("Invalid Roll Number !", site.Ajax("Feepayments_studentfeecard", "ShowFeeCardReport", "XX999"));
    }

    [Fact]
    public void FeeCardWithoutARollNumberIsTheLoggedInStudentsOwn()
    {
        var site = new Site();
        site.Login("25CS003", "priya");
        // With an empty roll number, the card is that of the logged-in student.
        string card = site.Ajax("Feepayments_studentfeecard", "ShowFeeCardReport", "");
        Assert.Contains("Priya Nair", card);
        Assert.Contains("II B.Tech I Sem", card);
    }

    [Fact]
    public void PaymentsReportShowsTheCardWithoutReceiptsAndFillsTheStudentsRollNumber()
    {
        var site = new Site();
        site.Login("26CS300", "meena");
        Assert.Contains("value=\"26CS300\"", site.Get("Feepayments/studentpayments.aspx"));
        string report = site.Ajax("Feepayments_studentpayments", "ShowPaymentsReport", "26CS300");
        Assert.Contains("Meena Iyer", report);
        Assert.Contains(">0.00</td>", report);
        // This report shows the card without the receipts section.
        Assert.DoesNotContain("Receipt.No", report);
    }

    [Fact]
    public void AStudentSeesOnlyTheirOwnCardAndPaymentsAndAVisitorNone()
    {
        var student = new Site();
        student.Login("26CS300", "meena");
        // Although another student's roll number is passed, the logged-in student gets their own
        // card and payments.
        Assert.Contains("Meena Iyer", student.Ajax("Feepayments_studentfeecard", "ShowFeeCardReport", "26CS001"));
        Assert.Contains("Meena Iyer", student.Ajax("Feepayments_studentpayments", "ShowPaymentsReport", "26CS001"));
        Assert.Equal("SE", new Site().Ajax("Feepayments_studentfeecard", "ShowFeeCardReport", "26CS001"));
        Assert.Equal("SE", new Site().Ajax("Feepayments_studentpayments", "ShowPaymentsReport", "26CS001"));
    }

    [Fact]
    public void DueDatePermissionListsOutstandingFeesWithPermissionUpToTheDate()
    {
        var site = Site.Clerk();
        Assert.Contains("id=\"ddlSemester\"", site.Get("Feepayments/duedatepermission.aspx"));
        string all = site.Ajax("Feepayments_duedatepermission", "ShowPermissionStudents", 1, 0, 0, "");
        Assert.Contains("26EC002", all);
        // These are a due date followed by the permission date.
        Assert.Contains("<td  class='cellBorder'>31/08/2026</td><td  class='cellBorder'>31/12/2026</td>", all);
        Assert.DoesNotContain("26CS001", all);
        // With 30/12/2026 nothing is listed, yet with 31/12/2026 (and other filters) 26EC002 is
        // listed, because its permission runs to that date.
        Assert.Contains("No data found", site.Ajax("Feepayments_duedatepermission", "ShowPermissionStudents", 1, 0, 0, "30/12/2026"));
        Assert.Contains("26EC002", site.Ajax("Feepayments_duedatepermission", "ShowPermissionStudents", 1, 2, 1, "31/12/2026"));
    }
}
