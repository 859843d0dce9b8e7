/*
 * Two Ajax lookups for the new payment page: GetAmountInWords turns a numeric string into words,
 * and GetStudentDetails returns a roll number's student name, course, category and section as one
 * comma-separated string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Newtonsoft.Json;





public partial class Feepayments_newpayment : System.Web.UI.Page
{
    static CAPAdminDAL capDal = new CAPAdminDAL();

    [Ajax.AjaxMethod]
    public string GetAmountInWords(string amount)
    {
        // Convert.ToDecimal parses with the current culture and throws on text that is not a
        // number.
        decimal _amount = Convert.ToDecimal(amount);

        AmountInWords.AmountInWords air = new AmountInWords.AmountInWords();

        return (air.ConvertIntoWords(_amount)).Trim();
    }

    [Ajax.AjaxMethod]
    public string GetStudentDetails(string RollNo)
    {
        NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();

        string _studentName, _course, _section, _cat, _branch;
        char feeType = '-';
        dal.GetStudentInformation(RollNo, out _course, out _section, out _cat, out _studentName, out feeType);

        return _studentName + "," + _course + "," + _cat + "," + _section;
    }
}
