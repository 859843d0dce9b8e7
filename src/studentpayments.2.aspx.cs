using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Feepayments_studentpayments : System.Web.UI.Page
{
    /// <summary>
    /// Copies the "pt" query value into hdnType only on the first GET, so postbacks keep whatever
    /// the hidden field then holds; any failure is swallowed and the page still renders.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        try
        {
            if (!IsPostBack)
            {
                if (Request.QueryString.Count > 0 )
                {                    
                    if (Request.QueryString["pt"] != null)
                    {
                        hdnType.Value = Request.QueryString["pt"];
                    }

                }
            }
        }
        catch (Exception ex)
        {
        }
    }
}
