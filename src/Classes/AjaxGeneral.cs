using NsCAPDAL;

/// <summary>
/// Ajax methods that several pages register and call.
/// </summary>
public class AjaxGeneral
{
    // The next free receipt number of the officer's receipt book for the year, "" when all are taken.
    [Ajax.AjaxMethod]
    public string ShowReceiptNumbers(int officerId, int yearId)
    {
        return new CAPAdminDAL().GetNextReceiptNumber(officerId, yearId);
    }
}
