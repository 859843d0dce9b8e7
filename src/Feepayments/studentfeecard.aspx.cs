using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;

public partial class Feepayments_studentfeecard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Feepayments_studentfeecard));
        if (!IsPostBack)
        {
            try
            {
                if (Request.QueryString["rollno"] != null)
                {
                    spnHead.Attributes.Add("name", Request.QueryString["rollno"].ToString());
                }
                else
                {
                    spnHead.Attributes.Add("name", string.Empty);
                }
            }
            catch (Exception ex)
            {
                spnHead.InnerText = ex.Message;
            }
        }
    }

    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowFeeCardReport(string rollNo)
    {
        General gnl = new General();

        // Staff see any student's card; a student only their own, and a caller without a session none.
        if (Session["LevelId"] == null)
        {
            if (Session["UserCode"] == null)
                return "SE";
            rollNo = Session["UserCode"].ToString();
        }
        // If Roll no. is not specified , it will take it from Session variable 
        if (rollNo == string.Empty && Session["UserCode"] != null)
        {
            rollNo = Session["UserCode"].ToString();
        }

        return gnl.ShowStudentFeeCard(rollNo, true, true, true);
    }
}
