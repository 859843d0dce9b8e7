/*
 * Logs a user in: GetUser checks the code and password. The session then keeps UserId, UserCode
 * and, if it is set, LevelId. A visitor who is already signed in sees their code in place of the
 * form.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>
/// The login page: the other pages send a visitor without a session here.
/// </summary>
public partial class _Default : System.Web.UI.Page
{
    protected Panel pnlLogin;
    protected TextBox txtUserCode;
    protected TextBox txtPassword;
    protected Button btnLogin;
    protected Label lblMessage;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserCode"] != null)
        {
            pnlLogin.Visible = false;
            // Encoded because the code is shown as page text.
            lblMessage.Text = "Logged in as " + Server.HtmlEncode(Session["UserCode"].ToString());
        }
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        // The code is trimmed; the password is used exactly as typed.
        DataSet ds = new NsCAPDAL.CAPAdminDAL().GetUser(txtUserCode.Text.Trim(), txtPassword.Text);
        if (ds == null || ds.Tables[0].Rows.Count == 0)
        {
            lblMessage.Text = "Wrong user code or password.";
            return;
        }
        DataRow dr = ds.Tables[0].Rows[0];
        Session["UserId"] = dr["UserId"];
        Session["UserCode"] = dr["UserCode"];
        if (dr["LevelId"] != DBNull.Value)
            Session["LevelId"] = dr["LevelId"];
        // Reloading the page lets Page_Load hide the form.
        Response.Redirect("~/Default.aspx");
    }
}
