/*
 * Returns the DAL's fee details as JSON to an Ajax call whose session holds LevelId, and the text
 * "SE" otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using Ajax;
using Newtonsoft.Json;

public partial class Feepayments_rptvidyadeevena : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Feepayments_rptvidyadeevena));
    }

    /// <summary>
    /// Read-only session access is requested so that Session["LevelId"] can be checked inside the
    /// call.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string GetVDDetails(int academicyear, int quarterno, string fromdate, string todate, bool notpaidlist)
    {
        if (Session["LevelId"] != null)
        {
            // The not-paid list always sends empty dates. Otherwise both dates are converted only
            // when fromdate is not empty, and todate is not checked on its own.
            if(!notpaidlist)
            {
            if (fromdate != "")
            {
                fromdate = General.DateConversion(fromdate);
                todate = General.DateConversion(todate);
            } 
            }
            else
            {
                fromdate = "";
                todate = "";
            }
            CAPAdminDAL objadmin = new CAPAdminDAL();
            return JsonConvert.SerializeObject(objadmin.GetVidyaDeevenaDetails(academicyear, quarterno, fromdate, todate, notpaidlist)); 
        }
        return "SE";
    }

}
