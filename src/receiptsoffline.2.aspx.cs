using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Feepayments_receiptsoffline : System.Web.UI.Page
{
    /// <summary>
    /// No server-side setup is done on load.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
    }
}
