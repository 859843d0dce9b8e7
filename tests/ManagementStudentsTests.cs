/*
 * Tests committing tuition for management-seat students. ShowStudents lists them with the course's
 * tuition fee id, SaveTutionFee takes comma-ended student ids and amounts plus that fee id, and a
 * reload shows the saved amount beside the course's actual amount.
 */
namespace FeePayments.Tests;

public class ManagementStudentsTests
{
    const string Page = "Feepayments_managementstudents";

    [Fact]
    public void CommittedTuitionSavedShowsOnReload()
    {
        var site = Site.Clerk();
        Assert.Contains("id=\"ddlCourse\"", site.Get("Feepayments/managementstudents.aspx"));
        // Seat type "M" lists Esha and leaves out Anil; the fee id in spnFeeId is the 1 passed to
        // the save.
        string students = site.Ajax(Page, "ShowStudents", 600, 0, 600, "M");
        Assert.Contains("<span id='spnFeeId'>1</span>", students);
        Assert.Contains("<td style='display:none'>604</td><td align='left'>26BS604</td><td align='left'>Esha Gupta</td>", students);
        Assert.DoesNotContain("Anil", students);

        // An empty answer means the save succeeded.
        Assert.Equal("", site.Ajax(Page, "SaveTutionFee", "604,", "85000,", 1));
        students = site.Ajax(Page, "ShowStudents", 600, 0, 600, "M");
        // Act.Amount stays at the course's 90000, while the input shows the committed 85000.
        Assert.Contains("Act.Amount</b></td><td style='width:1%'>:</td><td align='left'>90000.00", students);
        Assert.Contains("value='85000.00'", students);
        // A course with no tuition fee set answers only this message.
        Assert.Contains("<span class='style24'>Tuition fee not set for the course</span>", site.Ajax(Page, "ShowStudents", 601, 0, 602, "C"));
    }
}
