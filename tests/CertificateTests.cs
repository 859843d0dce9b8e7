/*
 * Drives the certificate receipt page's Ajax methods against the seeded database and reads back
 * both the HTML and the stored rows. A clerk adds, edits and deletes a receipt for student 501. A
 * visitor without a login views 18BP500's list. Save and delete calls made without a staff session
 * must answer SE and leave the table untouched.
 */
namespace FeePayments.Tests;

public class CertificateTests
{
    const string Page = "Feepayments_certificate";

    [Fact]
    public void AReceiptIsAddedChangedAndDeleted()
    {
        var site = Site.Clerk();
        Assert.Contains("var Feepayments_certificate", site.Get("Feepayments/certificate.aspx"));
        // Before the save, student 501 has no receipt table to show.
        Assert.DoesNotContain("tblData", site.Ajax(Page, "ShowStudentDetails", "18BP501", true, true, true));

        // Passing 0 as the serial adds a new receipt, and an empty reply means success. The serial
        // the database assigned is read back on the next line so the edit and delete can target
        // that row.
        Assert.Equal("", site.Ajax(Page, "SaveCertificateReceipt", 0, 501, "S", "200", "study & sports", "10/03/2019"));
        string serial = Site.Scalar("select SerialNo from tblCertificateReceipts where StudentId=501").ToString();
        string shown = site.Ajax(Page, "ShowStudentDetails", "18BP501", true, true, true);
        // The serial sits in a hidden first cell, the amount is shown with two decimals, and the
        // stored & in the remark comes back HTML-encoded as &amp;.
        Assert.Contains("<td style='display:none'>" + serial + "</td><td align='left'>S</td><td align='left'>10/03/2019</td><td align='right'>200.00</td><td align='left'>study &amp; sports</td>", shown);

        // Passing the existing serial rewrites that same row. The dd/MM/yyyy date 11/03/2019 is
        // stored as 2019-03-11, as the concatenated query on the next line shows.
        Assert.Equal("", site.Ajax(Page, "SaveCertificateReceipt", int.Parse(serial), 501, "B", "250.50", "bonafide", "11/03/2019"));
        Assert.Equal("B|2019-03-11|250.50|bonafide", Site.Scalar("select Certificate||'|'||DOP||'|'||Amount||'|'||Remarks from tblCertificateReceipts where StudentId=501"));

        Assert.Equal("", site.Ajax(Page, "DeleteCertificateReceipt", int.Parse(serial)));
        Assert.Equal(0L, Site.Scalar("select count(*) from tblCertificateReceipts where StudentId=501"));
    }

    [Fact]
    public void ListShowsOnlyTheStudentsReceiptsWithTheLinksAllowed()
    {
        var site = new Site();
        // With the flags false, false, true, the edit link of receipt 1 is hidden, the delete link
        // of 500 is shown, and some control is rendered disabled.
        string shown = site.Ajax(Page, "ShowStudentDetails", "18BP500", false, false, true);
        Assert.Contains("<span id='spnName'>Anil Kumar</span>", shown);
        Assert.Contains("<td align='left'>T</td><td align='left'>03/03/2019</td><td align='right'>150.00</td><td align='left'>TC issued</td>", shown);
        Assert.Contains("onclick='_onEditClick(1)' style='display:none'", shown);
        Assert.Contains("onclick='_onDeleteClick(500)' style='display:block'", shown);
        Assert.Contains("disabled='disabled'", shown);
        // An unknown roll number yields a message in place of the student's details.
        Assert.Contains("Invalid roll number !", site.Ajax(Page, "ShowStudentDetails", "NOSUCH", true, true, true));
    }

    [Fact]
    public void SaveAndDeleteWithoutAStaffSessionAnswerSE()
    {
        var student = new Site();
        student.Login("26CS001", "asha");
        Assert.Equal("SE", student.Ajax(Page, "SaveCertificateReceipt", 0, 500, "S", "10", "", "01/01/2026"));
        Assert.Equal("SE", new Site().Ajax(Page, "DeleteCertificateReceipt", 500));
        // Student 500's single seeded receipt is still there, so neither refused call wrote
        // anything.
        Assert.Equal(1L, Site.Scalar("select count(*) from tblCertificateReceipts where StudentId=500"));
    }
}
