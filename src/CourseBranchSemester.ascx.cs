/*
 * Builds HTML `<select>` markup for course, branch, semester, section and seat-type dropdowns and
 * returns it as strings from Ajax methods. `FillCourseBranchSemesterControl` writes the whole row
 * fragment at once, and the single `Fill*` methods rebuild one dropdown each. The host page sets
 * the `*Methods` script strings, `IsShowSection` and `HtmlType` to control what the markup
 * contains. The shared `dal` object supplies the rows for every list except seat type, which is
 * fixed.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using NsCAPDAL;
using System.Text;

public partial class CourseBranchSemester : System.Web.UI.UserControl
{
    #region Methods

    /// <summary>
    /// One data-access object per control instance, shared by every Fill method.
    /// </summary>
    NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();

    /// <summary>
    /// The fragment starts with `HtmlType` and then the course select, which sits inside a cell
    /// opened by the surrounding markup. It goes on with the branch and semester label/select pairs
    /// and the optional section pair, and ends with `&lt;/tr&gt;`.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillCourseBranchSemesterControl(int SemId)
    {
        StringBuilder sb = new StringBuilder();

        // A `SemId` of 0 gives the generic label "Semester". Any other value looks up a term type
        // name, which becomes the heading text shown before the semester select.
        if (SemId == 0)
            Semester = "Semester";
        else
            Semester = dal.GetTermTypeName(SemId);

        // `HtmlType` is prefixed as is. `CourseMethods` is written verbatim into the single-quoted
        // `onchange` attribute, and a null value yields an empty attribute.
        sb.Append(HtmlType+ "<select id=\"ddlCourse\" class=\"dropDownListStyle\" onchange='"+ CourseMethods +"'>");


        DataTable dt = dal.GetCourse();


        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // The option value is `CourseID` and the text is `CourseName`. There is no placeholder
            // option, so the first row returned is the initial selection.
            sb.Append("<option value='"+ dt.Rows[i]["CourseID"].ToString() +"'>" +dt.Rows[i]["CourseName"].ToString()+"</option>");
        }

        sb.Append("</select>");

        sb.Append("</td><td><span class='style24'>BRANCH</span></td><td>");

        sb.Append("<select id=\"ddlBranch\" class=\"dropDownListStyle\" onchange='" + BranchMethods + "'>");


        dt = dal.GetBranches();


        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sb.Append("<option value='" + dt.Rows[i]["BranchID"].ToString() + "'>" + dt.Rows[i]["BranchName"].ToString() + "</option>");
        }

        sb.Append("</select>");

        sb.Append("</td><td><span class='style24'>"+Semester+"</span></td><td>");

        sb.Append("<select id=\"ddlSemester\" class=\"dropDownListStyle\" onchange='" + SemesterMethods + "'>");

        // The same `SemId` that picked the label also filters the semester rows. The second
        // argument, `true`, is passed through unchanged.
        dt = dal.GetSemester(SemId, true);

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sb.Append("<option value='" + dt.Rows[i]["SemesterID"].ToString() + "'>" + dt.Rows[i]["SemesterName"].ToString() + "</option>");
        }

        sb.Append("</select>");

        sb.Append("</td>");


        // Section cells are added only when the host set `IsShowSection`. Otherwise the row closes
        // straight after the semester cell.
        if (IsShowSection)
        {
            sb.Append("<td><span class='style24'>SECTION</span></td><td>");

            sb.Append("<select id='ddlSection' class='dropDownListStyle' onchange='" + SectionMethods + "'>");

            dt = dal.GetSection();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<option value='" + dt.Rows[i]["SectionID"].ToString() + "'>" + dt.Rows[i]["SectionName"].ToString() + "</option>");
            }

            sb.Append("</select>");

            sb.Append("</td>");
        }


        sb.Append("</tr>");
        return sb.ToString();
    }

    /// <summary>
    /// Same course select as in the combined method, but without `HtmlType` or cell wrappers, so
    /// client script can replace just this dropdown.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillCourse()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("<select id=\"ddlCourse\" class=\"dropDownListStyle\" onchange='" + CourseMethods + "'>");


        DataTable dt = dal.GetCourse();


        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sb.Append("<option value='" + dt.Rows[i]["CourseID"].ToString() + "'>" + dt.Rows[i]["CourseName"].ToString() + "</option>");
        }

        sb.Append("</select>");



        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string FillBranch()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("<select id=\"ddlBranch\" class=\"dropDownListStyle\" onchange='" + BranchMethods + "'>");


        DataTable dt = dal.GetBranches();


        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sb.Append("<option value='" + dt.Rows[i]["BranchID"].ToString() + "'>" + dt.Rows[i]["BranchName"].ToString() + "</option>");
        }

        sb.Append("</select>");



        return sb.ToString();
    }

    /// <summary>
    /// Updates the `Semester` label property like the combined method does, but the returned markup
    /// holds only the select, with no label.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillSemester(int SemId)
    {
        StringBuilder sb = new StringBuilder();

        if (SemId == 0)
            Semester = "Semester";
        else
            Semester = dal.GetTermTypeName(SemId);

        sb.Append("<select id=\"ddlSemester\" class=\"dropDownListStyle\" onchange='" + SemesterMethods + "'>");

        DataTable dt = dal.GetSemester(SemId, true);

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sb.Append("<option value='" + dt.Rows[i]["SemesterID"].ToString() + "'>" + dt.Rows[i]["SemesterName"].ToString() + "</option>");
        }

        sb.Append("</select>");



        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string FillSection()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("<select id='ddlSection' class='dropDownListStyle' onchange='" + SectionMethods + "'>");

        DataTable dt = dal.GetSection();

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sb.Append("<option value='" + dt.Rows[i]["SectionID"].ToString() + "'>" + dt.Rows[i]["SectionName"].ToString() + "</option>");
        }

        sb.Append("</select>");



        return sb.ToString();
    }

    /// <summary>
    /// Fixed list not read from the database: option values are the single letters A, G, C, M, F
    /// and S, with A shown as ALL. The element id is `ddlSeattype` and its `onchange` comes from
    /// `SeattypeMethods`.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillSeatType()
    {
        StringBuilder sb = new StringBuilder();

        
        sb.Append("<select id='ddlSeattype' class='dropDownListStyle' onchange='" + SeattypeMethods + "'>");
        sb.Append("<option value='A'>ALL</option>");
        sb.Append("<option value='G'>GENERAL</option>");
        sb.Append("<option value='C'>CONVENER</option>");
        sb.Append("<option value='M'>MANAGEMENT</option>");
        sb.Append("<option value='F'>FREE</option>");
        sb.Append("<option value='S'>SPOT</option>");
        sb.Append("</select>");



        return sb.ToString();
    }
    #endregion

    #region Properties

    /// <summary>
    /// Label text written by `FillCourseBranchSemesterControl` and `FillSemester` from the `SemId`
    /// they receive.
    /// </summary>
    private string _semester;

    public string Semester
    {
        get { return _semester; }
        set { _semester = value; }
    }

    /// <summary>
    /// Each `*Methods` string is JavaScript inserted as the `onchange` handler of the matching
    /// select.
    /// </summary>
    private string _courseMethods;

    public string CourseMethods
    {
        get { return _courseMethods; }
        set { _courseMethods = value; }
    }

    private string _branchMethods;

    public string BranchMethods
    {
        get { return _branchMethods; }
        set { _branchMethods = value; }
    }

    private string _semesterMethods;

    public string SemesterMethods
    {
        get { return _semesterMethods; }
        set { _semesterMethods = value; }
    }

    private string _sectionMethods;

    public string SectionMethods
    {
        get { return _sectionMethods; }
        set { _sectionMethods = value; }
    }

    private string _seattypeMethods;

    public string SeattypeMethods
    {
        get { return _seattypeMethods; }
        set { _seattypeMethods = value; }
    }

    /// <summary>
    /// When true, the combined fragment also includes the section label and select.
    /// </summary>
    private bool _isShowSection;

    public bool IsShowSection
    {
        get { return _isShowSection; }
        set { _isShowSection = value; }
    }

    /// <summary>
    /// Markup placed before the course select, and only by `FillCourseBranchSemesterControl`.
    /// </summary>
    private string _htmlType;

    public string HtmlType
    {
        get { return _htmlType; }
        set { _htmlType = value; }
    }
    #endregion
}
