/*
 * Serves a fee-card page whose Ajax method returns a student's payment report as HTML. Page_Load
 * registers the page class for Ajax calls and, on first load only, points the master page body's
 * onload at a client handler. It then fills hdnType with the logged-in student's code, or with the
 * pt query value when one is given. ShowPaymentsReport runs the same session check on every call
 * before handing the roll number to General.ShowStudentFeeCard.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using NsCAPDAL;


public class Feepayments_studentpayments : System.Web.UI.Page
{
    protected HtmlInputHidden hdnType;

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_studentpayments));
        if (!IsPostBack)
        {
            HtmlGenericControl MasterBody = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            
            if (MasterBody != null)
            {
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }
            // A session without LevelId is a student login, and the hidden field gets their own
            // code. If UserCode is missing as well, the visitor is sent to the default page
            // instead.
            if (Session["LevelId"] == null)
            {
                if (Session["UserCode"] == null)
                    Response.Redirect(@"..\Default.aspx");
                hdnType.Value = Session["UserCode"].ToString();

            }
            try
            {
                if (Request.QueryString.Count > 0 )
                {                    
                    // A pt value in the query string replaces whatever code the session put in the
                    // hidden field.
                    if (Request.QueryString["pt"] != null)
                    {
                        hdnType.Value = Request.QueryString["pt"];
                    }

                }
            }
            catch (Exception ex)
            {
            }
           
        }
    }
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string ShowPaymentsReport(string rollNo)
    {
        // Staff see any student's payments; a student only their own, and a caller without a session none.
        if (Session["LevelId"] == null)
        {
            if (Session["UserCode"] == null)
                return "SE";
            rollNo = Session["UserCode"].ToString();
        }
        StringBuilder sbResult = new StringBuilder();

        General g = new General();
        sbResult.Append(g.ShowStudentFeeCard(rollNo, true,true,false));
        return sbResult.ToString();
    }
}
