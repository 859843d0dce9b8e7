using System.Data;
using System.Text;
using System.Web;

/// <summary>
/// The course, branch and semester choice: __ddlCourse, __hdnBranchId (set by __ddlBranch) and __ddlSem;
/// the page sets what runs when the semester changes.
/// </summary>
public partial class WUCCourseBranch : System.Web.UI.UserControl
{
    protected NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();

    private string _onSemesterChange;

    public string OnSemesterChange
    {
        get { return _onSemesterChange; }
        set { _onSemesterChange = value; }
    }

    // The options of a lookup table: value from its first column, text from its second.
    protected string Options(DataTable dt)
    {
        StringBuilder sb = new StringBuilder();
        foreach (DataRow dr in dt.Rows)
            sb.Append("<option value='" + dr[0] + "'>" + HttpUtility.HtmlEncode(dr[1].ToString()) + "</option>");
        return sb.ToString();
    }
}
