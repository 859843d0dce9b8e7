/*
 * Runs one of two stored procedures through dbconn.GetDatatable11 with the course, branch and
 * academic year, and returns the resulting DataSet as XML text, or an empty string if any step
 * throws.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.Services;

public partial class Feepayments_rptacadamicfeedues : System.Web.UI.Page
{
    [WebMethod]
    public static string acadamicannualduefeedue(string asyr, string course, string branch, string year, string reporttype)
    {
        try{
       DataSet ds;
      dbconn  dbs = new dbconn();
       
        // Only this exact text selects the course-branch-year procedure; any other report type,
        // including null, falls back to the course procedure.
        if (reporttype == "Course(brnach and year(wise))")
        {
            ds = dbs.GetDatatable11("PRS_GroupDue_report_ByCourseBranchYear", course, branch, asyr);
        }
        else {
            ds = dbs.GetDatatable11("PRS_GroupDue_report_ByCourse", course, branch, asyr);
        }
        return ds.GetXml();
        }catch(Exception){
            return "";

        }
    }
}
