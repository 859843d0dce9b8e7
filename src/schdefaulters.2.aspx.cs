using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;

public partial class Feepayments_schdefaulters : System.Web.UI.Page
{
    /// <summary>
    /// No server-side setup is done on load for this page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
