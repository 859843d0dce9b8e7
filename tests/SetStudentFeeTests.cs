/*
 * Adds, changes and deletes one student's bus fee through the set-student-fee page. After each
 * step it checks the fee listing and the adjustment and transaction rows written. The other tests
 * check the listing without edit rights, and that saves without a login answer "SE" and leave the
 * fee untouched. Clerk logs in and confirms that the page's script object was loaded.
 */
namespace FeePayments.Tests;

public class SetStudentFeeTests
{
    const string Page = "Feepayments_setstudentfee";

    static Site Clerk()
    {
        var site = Site.Clerk();
        Assert.Contains("var " + Page + " = {", site.Get("Feepayments/setstudentfee.aspx"));
        return site;
    }

    [Fact]
    public void FeeAddedChangedAndDeletedShowsInShowStudentFees()
    {
        var site = Clerk();
        Assert.Contains("-Select-", site.Ajax(Page, "ShowRevenueHeads"));
        // Anil gets a bus fee (revenue head 2) of 5000 at a concession of 500, then it is changed to 4000, then deleted.
        Assert.Equal("", site.Ajax(Page, "InsertUpdateFee", 0, 2, 4500.0, 1, 600, "26BS600", "01/09/2026", "", "bus", false, 2026, 0.0, "C", 5000.0));
        // The three booleans grant rights for the listing; with all false, no edit, delete or add
        // controls appear.
        string fees = site.Ajax(Page, "ShowStudentFees", "26BS600", true, true, true);
        Assert.Contains("Anil Kumar", fees);
        Assert.Contains("<td align='left'>Tuition Fee</td><td align='right'>40000.00</td><td align='right' name='0.00'>40000.00</td><td align='right'>10000.00</td>", fees);
        // 5000 actual less the 500 concession gives 4500 payable.
        Assert.Contains("<td align='left'>Bus Fee</td><td align='right'>5000.00</td><td align='right' name='0.00'>4500.00</td>", fees);
        Assert.Contains("<td align='left'>01/09/2026</td>", fees);
        // The new fee's SlNo is read from the database, because the edit link and the later update
        // and delete calls are keyed on it.
        int slNo = Convert.ToInt32(Site.Scalar("select SlNo from tblStudentFees where StudentId=600 and FeeTypeId=2"));
        Assert.Contains($"_onStudentFeeEditClick(this,1,{slNo},2)", fees);

        // Passing that SlNo instead of 0 updates the existing fee to 4000 and adds a due date.
        Assert.Equal("", site.Ajax(Page, "InsertUpdateFee", slNo, 2, 4000.0, 1, 600, "26BS600", "01/09/2026", "15/10/2026", "bus route", false, 2026, 0.0, "A", 5000.0));
        fees = site.Ajax(Page, "ShowStudentFees", "26BS600", true, true, true);
        Assert.Contains("name='0.00'>4000.00</td>", fees);
        Assert.Contains("<td align='left'>15/10/2026</td><td align='left'>01/09/2026</td><td align='left'>bus route</td>", fees);
        // Each save adds one adjustment row for the fee: C at insert, then A at update.
        Assert.Equal("C,A", Site.Scalar($"select string_agg(AdjustmentType, ',' order by AdjustmentId) from tblFeeAdjustments where SlNo={slNo}"));

        Assert.Equal("", site.Ajax(Page, "DeleteStudentFee", slNo, 600, 2, 1));
        Assert.DoesNotContain("Bus Fee", site.Ajax(Page, "ShowStudentFees", "26BS600", true, true, true));
        Assert.Equal("I,D", Site.Scalar("select string_agg(TransactionType, ',' order by TransactionType desc) from tblStudentFeeTransactions where StudentId=600"));
    }

    [Fact]
    public void UnknownRollNumberAndWithoutRightsShowNoButtons()
    {
        var site = Clerk();
        Assert.Contains("Invalid roll number", site.Ajax(Page, "ShowStudentFees", "NOSUCH", true, true, true));
        string fees = site.Ajax(Page, "ShowStudentFees", "26BS600", false, false, false);
        Assert.Contains("Tuition Fee", fees);
        Assert.DoesNotContain("editimage", fees);
        Assert.DoesNotContain("deleteimage", fees);
        Assert.DoesNotContain("Add New Fee", fees);
    }

    [Fact]
    public void SavesWithoutASessionAnswerSE()
    {
        var site = new Site();
        // A fresh Site has no session cookie.
        Assert.Equal("SE", site.Ajax(Page, "InsertUpdateFee", 0, 2, 100.0, 1, 600, "26BS600", "", "", "", false, 0, 0.0, "C", 100.0));
        Assert.Equal("SE", site.Ajax(Page, "DeleteStudentFee", 600, 600, 1, 1));
        Assert.Equal("SE", site.Ajax("Feepayments_feeadjustments", "UpdateFees", "600~", "1~", "~", "~", "C"));
        Assert.Equal("SE", site.Ajax("Feepayments_feeadjustments", "DeleteFees", "600,", 1, 1, new[] { 600 }));
        // Fee SlNo 600 still holds 40000 after all the refused calls.
        Assert.Equal(40000m, Site.Scalar("select Amount from tblStudentFees where SlNo=600"));
    }
}
