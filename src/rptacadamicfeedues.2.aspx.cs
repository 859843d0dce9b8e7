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
    SqlConnection cn;
    SqlCommand cmd;
    FeePaymentAcadamic Ph;
    cClass objcls;
    dbconn dcls;
    string adon = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        objcls = new cClass();
        dcls = new dbconn();
        Ph = new FeePaymentAcadamic();
        adon = objcls.GetUserName();
        if (adon == "") { Response.Redirect("~/Errorpages/Forbidden1.html"); }
        objcls.YearDrpDwnList(ddlyear, "Select");
        cmd = new SqlCommand("select distinct asy_year,asy_year from studentmaster_acd with(nolock) ", cn);
        if (cmd.Connection.State == ConnectionState.Closed) { cmd.Connection.Open(); }
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        DataSet ds = new DataSet();
        da.Fill(ds);
        ddlyear.DataTextField = "asy_year";
        ddlyear.DataValueField = "asy_year";
        ddlyear.DataSource = ds;
        ddlyear.SelectedIndex = 1;
        ddlyear.DataBind();
        if (cmd.Connection.State == ConnectionState.Open) { cmd.Connection.Close(); }
    }
    [WebMethod]
    public static string acadamicannualduefeedue(string asyr, string course, string branch, string year, string reporttype)
    {
        try{
       DataSet ds;
      dbconn  dbs = new dbconn();
       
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
