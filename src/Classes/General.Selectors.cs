using System.Data;
using System.Text;
using System.Web;

// The selectors that report pages put into their forms: revenue heads, a course's branches and years.
public partial class General
{
    NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();

    // <select id='ddlRevenueHead'> of every revenue head, "-All-" (0) first.
    public string ShowRevenueHeads()
    {
        return RevenueHeadsSelect(dal.GetRevenueHeads(0));
    }

    // Only the heads whose fees the students of a class are committed to.
    public string ShowRevenueHeads(int semesterId)
    {
        return RevenueHeadsSelect(dal.GetRevenueHeads(semesterId));
    }

    static string RevenueHeadsSelect(DataTable dt)
    {
        StringBuilder sb = new StringBuilder("<select id='ddlRevenueHead'><option value='0'>-All-</option>");
        foreach (DataRow dr in dt.Rows)
            sb.Append("<option value='" + dr["RevenueId"] + "'>" + HttpUtility.HtmlEncode(dr["RevenueName"].ToString()) + "</option>");
        return sb.Append("</select>").ToString();
    }

    // A course's branches (<select id='ddlBranch'>) and years with their batch (<select id='ddlYear'>),
    // "-All-" (0) first, with the given onchange handlers.
    public StringBuilder ShowBranchAndYear(int courseId, string branchMethods, string yearMethods)
    {
        StringBuilder sb = new StringBuilder("<select id='ddlBranch' onchange='" + branchMethods + "'><option value='0'>-All-</option>");
        foreach (DataRow dr in dal.GetBranches(courseId).Tables[0].Rows)
            sb.Append("<option value='" + dr["BranchId"] + "'>" + HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</option>");
        sb.Append("</select> <select id='ddlYear' onchange='" + yearMethods + "'><option value='0'>-All-</option>");
        foreach (DataRow dr in dal.GetYearsByCourseId(courseId, true).Rows)
            sb.Append("<option value='" + dr["YearId"] + "' title='" + dr["Batch"] + "'>" + dr["YearName"] + " (" + dr["Batch"] + ")</option>");
        return sb.Append("</select>");
    }

    // The ids and names of the branches of a report's branch table (id first, name second).
    public void GetBranches(DataTable dtBranch, out int[] branchIds, out string[] branchNames)
    {
        branchIds = new int[dtBranch.Rows.Count];
        branchNames = new string[dtBranch.Rows.Count];
        for (int i = 0; i < dtBranch.Rows.Count; i++)
        {
            branchIds[i] = System.Convert.ToInt32(dtBranch.Rows[i][0]);
            branchNames[i] = dtBranch.Rows[i][1].ToString();
        }
    }
}
