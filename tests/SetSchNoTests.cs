/*
 * Sets students' application numbers from an uploaded sheet or typed in, and reads them back in
 * the class grid and the database. An upload under the "AppNo" key answers with a sheet picker.
 * ImportApplicationNo then takes the extension, the sheet name and a flag, and works on the
 * workbook last uploaded in the session. Each refused import answers with one message and leaves
 * stored numbers as they were.
 */
namespace FeePayments.Tests;

public class SetSchNoTests
{
    const string Page = "Feepayments_setschno";

    [Fact]
    public void ApplicationNosImportedFromASheetAndTypedShowForTheClass()
    {
        var site = Site.Clerk();
        string page = site.Get("Feepayments/setschno.aspx");
        Assert.Contains("var Feepayments_setschno = {", page);
        Assert.Contains("id=\"__ddlSem\"", page);
        // The picker lists both sheets in workbook order. Only "Nos" is imported; its second roll
        // number is padded with spaces.
        byte[] book = Workbook.Xlsx(("Other", new[] { new[] { "x" } }),
            ("Nos", new[] { new[] { "rollno", "appno" }, new[] { "26PH001", "2026AP1200" }, new[] { " 26PH002 ", "2026AP1201" } }));
        string sheets = Workbook.Upload(site, "AppNo", "nos.xlsx", book);
        Assert.Contains("<select id='_ddlsheet'><option value=''>-Select Sheet-</option><option value=\"Other\">Other</option><option value=\"Nos\">Nos</option></select>", sheets);
        Assert.Contains("onclick='ImportFromFile()'", sheets);
        Assert.Equal("", site.Ajax(Page, "ImportApplicationNo", ".xlsx", "Nos", true));
        // Roll numbers and application numbers go as parallel arrays, matched by position.
        Assert.Equal("", site.Ajax(Page, "SaveApplicationNo", new[] { "26PH003" }, new[] { "AP9999" }, false));
        string grid = site.Ajax(Page, "ShowScholarStudents", 1200, 0, 1200);
        Assert.Contains("<td align='left'>26PH001</td><td align='left'>Anil Kumar</td><td><input type='text' style='width:200px' maxlength='20' value=\"AP1200\"/>", grid);
        Assert.Contains("value=\"AP1201\"", grid);
        Assert.Contains("value=\"AP9999\"", grid);
        // A class with no students answers with a span-wrapped message; the span is removed before
        // comparing.
        Assert.Equal("No students !", site.Ajax(Page, "ShowScholarStudents", 1200, 0, 1).Replace("<span class='style24'>", "").Replace("</span>", ""));
    }

    [Fact]
    public void ImportRefusesDuplicatesUnknownRollNosAndOtherFiles()
    {
        var site = Site.Clerk();
        // Each upload replaces the last one, so every import below reads only the sheet uploaded
        // just before it.
        Workbook.Upload(site, "AppNo", "d.xlsx", Workbook.Xlsx(("S", new[] { new[] { "rollno", "appno" }, new[] { "26PH003", "A1" }, new[] { "26PH003", "A2" } })));
        Assert.Equal("Duplicate roll.no(26PH003) exists, please remove", site.Ajax(Page, "ImportApplicationNo", ".xlsx", "S", false));
        Workbook.Upload(site, "AppNo", "d.xlsx", Workbook.Xlsx(("S", new[] { new[] { "rollno", "appno" }, new[] { "26PH003", "A1" }, new[] { "26PH002", "A1" } })));
        Assert.Equal("Duplicate application.no(A1) exists, please remove", site.Ajax(Page, "ImportApplicationNo", ".xlsx", "S", false));
        Workbook.Upload(site, "AppNo", "d.xlsx", Workbook.Xlsx(("S", new[] { new[] { "rollno", "appno" }, new[] { "26PH003", "A1" }, new[] { "XX999", "A2" } })));
        Assert.Equal("No student with roll.no: XX999", site.Ajax(Page, "ImportApplicationNo", ".xlsx", "S", false));
        Workbook.Upload(site, "AppNo", "d.xlsx", Workbook.Xlsx(("S", new[] { new[] { "rollno", "appno" } })));
        Assert.Equal("No application.nos are in sheet", site.Ajax(Page, "ImportApplicationNo", ".xlsx", "S", false));
        // After four refused sheets, student 1202 still holds its number.
        Assert.Equal("AP1202", Site.Scalar("select ApplicationNo from tblStudents where StudentId=1202"));

        // A text file is not read as a workbook. The answer is an error page instead of a sheet
        // picker.
        string answer = Workbook.Upload(site, "AppNo", "nos.txt", "rollno,appno\n26PH003,A1"u8.ToArray());
        Assert.Contains("The file could not be read", answer);
        Assert.True(answer.Length > 2000);     // the script's sign of a failed upload
        // Importing after that failed upload answers empty and changes nothing.
        Assert.Equal("", site.Ajax(Page, "ImportApplicationNo", ".txt", "S", false));
        Assert.Equal("AP1202", Site.Scalar("select ApplicationNo from tblStudents where StudentId=1202"));
    }
}
