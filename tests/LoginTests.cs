/*
 * Checks staff login. The right password shows the user name and the receipt link, and the session
 * carries over to the next page. A wrong password shows an error and leaves Default.aspx without
 * the link.
 */
namespace FeePayments.Tests;

public class LoginTests
{
    [Fact]
    public void StaffLogsInAndSeesTheLinks()
    {
        var site = new Site();
        string page = site.Login("clerk1", "clerk1pw");
        Assert.Contains("Logged in as clerk1", page);
        Assert.Contains("Feepayments/FeeReceipt.aspx", page);
        // the session stays for the next page
        Assert.Contains("Logged in as clerk1", site.Get("Default.aspx"));
    }

    [Fact]
    public void WrongPasswordIsRefusedAndSetsNothing()
    {
        var site = new Site();
        string page = site.Login("clerk1", "nope");
        Assert.Contains("Wrong user code or password.", page);
        // The next page still lacks the staff link, so the failed login left no session.
        Assert.DoesNotContain("Feepayments/FeeReceipt.aspx", site.Get("Default.aspx"));
    }
}
