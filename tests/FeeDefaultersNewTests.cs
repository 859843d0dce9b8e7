/*
 * Tests the fee defaulters page: the per-class matrix of who owes which fee, the college-wide list
 * with parents' phones, and the SMS sender shared with the fee dues page. Sent reads only the
 * lines the SMS log gained during one call, so earlier test runs do not disturb the comparison.
 */
namespace FeePayments.Tests;

public class FeeDefaultersNewTests
{
    const string Page = "Feepayments_FeeDefaultersNew";

    static Site Open()
    {
        var site = Site.Clerk();
        Assert.Contains("Feepayments_FeeDefaultersNew", site.Get("Feepayments/FeeDefaultersNew.aspx"));
        return site;
    }

    /// <summary>
    /// Course 700, branch 700 and class 701 are fixed with their labels, while the seat type, the
    /// fee type (0 for all) and the section vary.
    /// </summary>
    static string List(Site site, string seatType, int feeTypeId, int sectionId = 1) => site.Ajax(Page, "ShowFeeDefaultersList",
        700, 700, 701, sectionId, seatType, feeTypeId, "B.Pharm", "Pharmacy", "II B.Pharm", "", true);

    // What the GSM modem stand-in records while the action runs.
    static string Sent(Func<string> action, out string result)
    {
        // The log lives under App_Data of the folder named by FEE_SITE. A missing file counts as
        // length 0.
        string log = Path.Combine(Environment.GetEnvironmentVariable("FEE_SITE")!, "App_Data", "SentSms.txt");
        long before = File.Exists(log) ? new FileInfo(log).Length : 0;
        result = action();
        using var file = File.OpenRead(log);
        // Seeking to the earlier length skips every line written before the action.
        file.Seek(before, SeekOrigin.Begin);
        return new StreamReader(file).ReadToEnd();
    }

    [Fact]
    public void TheMatrixListsWhoOwesTheChosenFee()
    {
        var site = Open();
        Assert.Contains("<option value='0'>--All--</option><option value='1'>Tuition Fee</option><option value='2'>Bus Fee</option></select>",
            site.Ajax(Page, "GetFeeTypeByCourse", 700, 701));
        // Only the chosen Tuition Fee column appears. 25PH702 owes nothing, and the total is
        // 20,000+60,000=80,000.
        string list = List(site, "A", 1);
        Assert.Contains("<tr  class='reportHeading1'><td align='left'>RollNo</td><td align='left'>StudentName</td><td align='right'>Tuition Fee</td><td align='right'>Total</td></tr>", list);
        Assert.Contains("<td align='left'>25PH700</td><td align='left'>Ravi Teja</td><td align='right'>20,000.00</td>", list);
        Assert.Contains("<td align='left'>25PH701</td><td align='left'>Meena Kumari</td><td align='right'>60,000.00</td>", list);
        Assert.DoesNotContain("25PH702", list);
        Assert.Contains("<td align='right'><b>80,000.00</b></td>", list);
    }

    [Fact]
    public void SectionSeatTypeAndADueDateAheadLeaveOut()
    {
        var site = Open();
        string list = List(site, "A", 0);
        // With all fees, the total column is added after Tuition Fee. Ravi's total is 9,000.00 and
        // Meena's cell reads ###.
        Assert.Contains("<td align='left'>25PH700</td><td align='left'>Ravi Teja</td><td align='right'>20,000.00</td><td align='right'>9,000.00</td>", list);
        Assert.Contains("<td align='left'>25PH701</td><td align='left'>Meena Kumari</td><td align='right'>60,000.00</td><td align='right'>###</td>", list);
        Assert.DoesNotContain("25PH703", list);
        // 25PH703 belongs to section 2, so it shows only when that section is asked for.
        Assert.Contains("25PH703", List(site, "A", 0, 2));
        Assert.DoesNotContain("25PH700", List(site, "M", 0));
        // A seat type with no students gives the no-data message instead of a table.
        Assert.Equal("<span class='style24'>No data found</span>", List(site, "F", 0));
        Assert.Contains("<select id='ddlSection' class='dropDownListStyle' onchange='RefreshDetails()'>", site.Get("Feepayments/FeeDefaultersNew.aspx"));
    }

    [Fact]
    public void TheCollegeListListsWhoOwesWithTheirParentsPhones()
    {
        string list = Open().Ajax(Page, "ShowAllDefaultersList", true);
        Assert.Contains("<td>25PH700</td><td>Ravi Teja</td><td align='right'>20,000.00</td>", list);
        Assert.DoesNotContain("25PH702", list);
        // The SMS button's arguments carry comma-terminated names and phone numbers, with Ravi
        // Teja paired to 9200000700.
        Assert.Matches("_sendSMS\\('[^']*Ravi Teja,[^']*','[^']*9200000700,", list);
    }

    [Fact]
    public void ANameWithAnApostropheAndAnAmpersandShowsAsStoredInBothListsAndTheSmsButton()
    {
        var site = Open();
        Assert.Contains("<td align='left'>C8001</td><td align='left'>D&#39;Souza &amp; Sons</td>",
            site.Ajax(Page, "ShowFeeDefaultersList", 1800, 1800, 1800, 1, "A", 0, "C8 Course", "C8 Branch", "I C8", "", true));
        string list = site.Ajax(Page, "ShowAllDefaultersList", true);
        Assert.Contains("<td>C8001</td><td>D&#39;Souza &amp; Sons</td>", list);
        Assert.Matches(@"_sendSMS\('[^']*D\\u0027Souza &amp; Sons,[^']*','[^']*9200001800,", list);
    }

    [Theory]
    [InlineData("Feepayments_FeeDefaultersNew")]
    [InlineData("Feepayments_FeeDues")]
    public void EachParentWithANumberIsTextedAndAFailedSendListedBack(string page)
    {
        var site = Open();
        // The four names and numbers are parallel. Meena has no number and is skipped without
        // being listed, Sita's 92-x fails and is listed back, and Ravi and Arjun are texted. Each
        // log line is number, tab, message.
        string sent = Sent(() => site.Ajax(page, "SendSMS", "Ravi Teja,Meena Kumari,Sita Devi,Arjun Reddy,", "9200000700,,92-x,9200000702,", "Bus Fee"), out string failed);
        Assert.Equal("9200000700\tDear parent please pay Bus Fee of your child Ravi Teja\n"
            + "9200000702\tDear parent please pay Bus Fee of your child Arjun Reddy\n", sent);
        Assert.Equal("<table border='0'><tr><td style='width:60%'></td><td></td></tr><tr><td>Sita Devi</td><td>92-x</td></tr></table>", failed);
        // A failed name is HTML-encoded in the returned table.
        Assert.Contains("<tr><td>D&#39;Souza &amp; Sons</td><td>92-x</td></tr>", site.Ajax(page, "SendSMS", "D'Souza & Sons,", "92-x,", "Bus Fee"));
    }
}
