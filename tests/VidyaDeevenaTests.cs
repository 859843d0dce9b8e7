/*
 * Imports released amounts for year 2026, quarter 1 and revenue 1 from an uploaded sheet under one
 * release date, and reads them back through the report. The report is read within and outside a
 * date range, and as the list of students not yet paid. The Import helper passes the upload's
 * answer on as the file the import should read.
 */
namespace FeePayments.Tests;

public class VidyaDeevenaTests
{
    static string Import(Site site, params string[][] rows)
    {
        string file = Workbook.Upload(site, "VD", "vd.xlsx", Workbook.Xlsx(("vd", rows)));
        return site.Ajax("Feepayments_vidyadeevena", "ImportVDAmount", 2026, 1, 1, file, "15/07/2026");
    }

    [Fact]
    public void ReleasedAmountsAreStoredAndReportedForTheirDatesWithTheStudentsNotPaid()
    {
        var site = Site.Clerk();
        Assert.Contains("id='ddlRevenueHead'", site.Get("Feepayments/vidyadeevena.aspx"));
        // The second id carries a leading '*' and a trailing space, yet its amount is stored:
        // 17500 + 12500.5 = 30000.5.
        Assert.Equal("", Import(site, new[] { "studentid", "releasedamount" }, new[] { "AP1203", "17500" }, new[] { "*AP1204 ", "12500.5" }));
        Assert.Equal(30000.5m, Site.Scalar("select sum(Amount) from tblVidyaDeevena where AcademicYear=2026 and QuarterNo=1 and RevenueId=1 and ReleasedOn='2026-07-15'"));

        Assert.Contains("var Feepayments_rptvidyadeevena = {", site.Get("Feepayments/rptvidyadeevena.aspx"));
        const string Report = "Feepayments_rptvidyadeevena";
        string released = site.Ajax(Report, "GetVDDetails", 2026, 1, "01/07/2026", "31/07/2026", false);
        Assert.Contains("{\"RollNo\":\"25PH004\",\"StudentName\":\"Dinesh Babu\",\"CourseName\":\"B.Pharm\",\"Branch\":\"Pharmacy\",\"ApplicationNo\":\"AP1203\",\"RevenueName\":\"Tuition Fee\",\"ReleasedAmount\":17500.00,\"ReleasedOn\":\"15/07/2026\"}", released);
        Assert.Contains("\"ReleasedAmount\":12500.50", released);
        // A range after the release date, or quarter 2, answers with an empty JSON array.
        Assert.Equal("[]", site.Ajax(Report, "GetVDDetails", 2026, 1, "01/08/2026", "31/08/2026", false));
        Assert.Equal("[]", site.Ajax(Report, "GetVDDetails", 2026, 2, "", "", false));
        // With the last flag true, the report lists students with no release: 25PH006 but not
        // 25PH004.
        string notPaid = site.Ajax(Report, "GetVDDetails", 2026, 1, "01/07/2026", "31/07/2026", true);
        Assert.Contains("\"RollNo\":\"25PH006\"", notPaid);
        Assert.DoesNotContain("25PH004", notPaid);
        Assert.Equal("SE", new Site().Ajax(Report, "GetVDDetails", 2026, 1, "", "", true));
    }

    [Fact]
    public void ImportReportsTheRowItCantUseAndSavesNothing()
    {
        var site = Site.Clerk();
        // The row count starts at the first data row, so the empty id is reported as row 2.
        Assert.Equal("No studentid in row:2", Import(site, new[] { "studentid", "releasedamount" }, new[] { "AP1205", "100" }, new[] { "", "100" }));
        Assert.Equal("No student with studentid XX1", Import(site, new[] { "studentid", "releasedamount" }, new[] { "AP1205", "100" }, new[] { "XX1", "100" }));
        // A non-numeric amount answers with the text of the parse exception.
        Assert.StartsWith("Input string was not in a correct format", Import(site, new[] { "studentid", "releasedamount" }, new[] { "AP1205", "ten" }));
        // A file name that is not an uploaded workbook answers empty.
        Assert.Equal("", site.Ajax("Feepayments_vidyadeevena", "ImportVDAmount", 2026, 1, 1, "../web.config", "15/07/2026"));
        // Student 1205 has no stored amount, even though its row was valid each time. So a refused
        // row stops the whole sheet.
        Assert.Equal(0L, Site.Scalar("select count(*) from tblVidyaDeevena where StudentId=1205"));
    }
}
