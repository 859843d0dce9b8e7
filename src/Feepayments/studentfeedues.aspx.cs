/*
 * Shows the logged-in student's outstanding fees. Page_Load takes the roll number from
 * Session["UserCode"], loads fees through GetStudentFees, and writes a table of the rows with a
 * positive balance into divDues.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;

public partial class Feepayments_studentfeedues : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, before the first-load check.
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_studentfeedues));

        if (!IsPostBack)
        {
            if (Session["UserCode"] != null)
            {
                NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();

                StringBuilder sb = new StringBuilder();

                String _rollNo = Session["UserCode"].ToString();
                DataSet ds = dal.GetStudentFees(_rollNo);

                if (ds != null)
                {
                    DataTable dtFeeDues = ds.Tables[0];
                    // Only the first table is read, and rows with a BalanceAmount of 0 or less are
                    // left out.
                    DataRow[] drDues = dtFeeDues.Select("BalanceAmount>0");

                    if (drDues.Length > 0)
                    {
                        sb.Append("<table class='popupTable' cellspacing='0' width='100%'>");
                        sb.Append("<tr class='gvHeaderStyle' align='left'><td style='width:5%'>Sl.No</td><td style='width:25%'>Fee Name</td>");
                        sb.Append("<td style='width:15%'>Year</td><td align='right' style='width:15%'>Act.Amount</td>");
                        sb.Append("<td style='width:15%' align='right'>Paid Amount</td><td align='right' style='width:15%'>Balance</td><td>Due.Date</td></tr>");

                        // Serial numbers count only the rows shown, starting at 1.
                        int sl_no = 1;

                        // Values are written with plain ToString, so amounts and dates appear in
                        // whatever form the data and the current culture give.
                        foreach (DataRow dr in drDues)
                        {
                            sb.Append("<tr align='left'>");
                            sb.Append("<td>" + sl_no + "</td>");
                            sb.Append("<td>" + dr["FeeName"].ToString() + "</td>");
                            sb.Append("<td>" + dr["YearName"].ToString() + "</td>");
                            sb.Append("<td align='right'>" + dr["Amount"].ToString() + "</td>");
                            sb.Append("<td align='right'>" + dr["PaidAmount"].ToString() + "</td>");
                            sb.Append("<td align='right'>" + dr["BalanceAmount"].ToString() + "</td>");
                            sb.Append("<td>" + dr["DueDate"].ToString() + "</td>");
                            sb.Append("</tr>");
                            sl_no++;
                        }

                        sb.Append("</table>");
                    }
                    else
                        sb.Append("<span class='style24'>No dues !</span>");
                }
                // When GetStudentFees returns null nothing is appended, so divDues is set to an
                // empty string.
                divDues.InnerHtml = sb.ToString();
            }
            else
                Response.Redirect(@"..\Default.aspx");
        }
    }
}
