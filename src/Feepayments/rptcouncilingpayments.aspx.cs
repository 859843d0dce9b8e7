/*
 * Serves the counselling payments report as HTML strings returned to client script through Ajax
 * methods. Page_Load fills the course and batch dropdowns and wires the client handlers.
 * FillBranches then supplies the branch dropdown markup for the chosen course. Both report methods
 * read the same two-table DataSet, one table of demand-draft records and one of student payments
 * linked to them by SerialNo. ShowCouncilingPayments groups payments under each draft, while
 * ShowCouncilingPaymentsByBranchGroup groups them by branch and shows the draft details on each
 * row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;
using NsCAPDAL;

public partial class Feepayments_rptcouncilingpayments : System.Web.UI.Page
{
    /// <summary>
    /// Assigned afresh by Page_Load and by each Ajax method that uses it, so no call depends on an
    /// earlier one.
    /// </summary>
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Feepayments_rptcouncilingpayments));

        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            ddlCourse.DataSource= objAdmin.GetCourses(false)[0];
            ddlCourse.DataBind();
            // Changing the course calls the client function _fillBranches, which presumably
            // requests new branch markup from FillBranches.
            ddlCourse.Attributes.Add("onchange", "_fillBranches()");

            int year = General.ConvertUTCTimeToIndianTime().Year;
            // Lists four batch years, from the current year Y in Indian time down to Y-3, with no
            // placeholder entry.
            for (int i = 0; i < 4; i++)
            {
                ddlBatch.Items.Add(year.ToString());
                year = year - 1;
            }
            // The body onload handler is attached only when the master page has a MasterBody
            // control; otherwise nothing is attached.
            HtmlGenericControl bodyMaster = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bodyMaster != null)
            {
                bodyMaster.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Returns a complete select element, not just its options. It always includes "-All-" with
    /// value 0, and a course id of 0 or less yields only that option without a database call.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillBranches(int courseId)
    {
        StringBuilder html = new StringBuilder();
        html.Append("<select id='ddlBranch' onchange='_onBranchChange(this)'><option value='0'>-All-</option>");
        if (courseId > 0)
        {
            objAdmin = new CAPAdminDAL();
            DataTable dtBranches = objAdmin.GetBranches(courseId).Tables[0];
            foreach (DataRow dr in dtBranches.Rows)
            {
                // Branch names are HTML-encoded, while ids are written as given.
                html.Append("<option value='" + dr["BranchId"].ToString() + "'>" + HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</option>");
            }
        }
        html.Append("</select>");
        return html.ToString();
    }

    [Ajax.AjaxMethod]
    public string ShowCouncilingPayments(int batch, int courseId, int branchId, string branchName)
    {
        StringBuilder html = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // The DataSet must hold exactly two tables, records first and payments second; any other
        // count is reported as a database error.
        DataSet ds = objAdmin.GetCouncilingPayments(batch, courseId, branchId);
        if (ds != null && ds.Tables.Count == 2)
        {
            DataTable dtRecords = ds.Tables[0];
            DataTable dtPayments = ds.Tables[1];

            if (dtRecords.Rows.Count > 0)
            {
                html.Append("<div id='tblReport' style='background-color:White'>");
                html.Append("<table width='98%' border='1'>");
                // A branchName of "-" adds nothing to the heading; any other name is appended
                // directly after the batch number.
                string headOfReport = "COUNCILING PAYMENTS FOR BATCH " + batch + (branchName == "-" ? "" : HttpUtility.HtmlEncode(branchName));
                html.Append("<tr><td>" + General.ReportHead(headOfReport) + "</td></tr>");
                html.Append("<tr><td>");
                html.Append("<table  width='100%' border='1' cellpadding='2'>");
                html.Append("<tr class='reportHeading2' align='left'>");
                html.Append("<td style='width:5%'>Sl.No</td><td style='width:15%'>Roll.No</td><td style='width:45%'>Student Name</td>");
                // An empty branchName adds a Branch column; this same test sets the column spans
                // below, so all rows keep the same width.
                if (branchName == "")
                {
                    html.Append("<td style='width:10%'>Branch</td>");
                }
                html.Append("<td align='right'>Amount</td>");
                html.Append("</tr>");
                int srno = 1;
                double total = 0;
                int intColSpan = 0;

                foreach (DataRow dr in dtRecords.Rows)
                {
                    // Finds the payments made under this draft record; a record with no payments
                    // produces no rows and adds nothing to the total.
                    DataRow[] payments = dtPayments.Select("SerialNo=" + dr["SerialNo"].ToString());
                    if (payments.Length > 0)
                    {
                        double subTotal = 0;
                        // The draft-details cell spans the middle columns: 3 when the Branch
                        // column is shown, 2 when it is not, leaving the Amount column empty.
                        intColSpan = branchName == "" ? 3 : 2;
                        html.Append("<tr><td class='reportHeading1' align='right'>DD.Details</td>");
                        html.Append("<td align='left' class='reportData1' colspan='" + intColSpan + "'>" + HttpUtility.HtmlEncode(dr["DDNo"].ToString()) + ", " + dr["DDDate"].ToString() + ", " + HttpUtility.HtmlEncode(dr["BankName"].ToString()) + "</td>");
                        html.Append("</tr>");
                        foreach (DataRow drPayment in payments)
                        {
                            html.Append("<tr class='reportData2' align='left'>");
                            // srno is not reset per draft, so numbering runs on across the whole
                            // report.
                            html.Append("<td>" + srno + "</td><td>" + HttpUtility.HtmlEncode(drPayment["RollNo"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(drPayment["StudentName"].ToString()) + "</td>");
                            if (branchName == "")
                            {
                                html.Append("<td>" + HttpUtility.HtmlEncode(drPayment["Branch"].ToString()) + "</td>");
                            }
                            subTotal += System.Convert.ToDouble(drPayment["Amount"]);
                            // The format "0,0.00" adds group separators and two decimals, and pads
                            // to at least two integer digits; 1234.5 shows as "1,234.50", and 5 as
                            // "05.00".
                            html.Append("<td align='right'>" + string.Format("{0:0,0.00}", drPayment["Amount"]) + "</td>");
                            html.Append("</tr>");
                            srno++;
                        }
                        // The label spans intColSpan plus one cells, 4 or 3, which fills every
                        // column before Amount.
                        html.Append("<tr><td class='reportHeading1' align='right' colspan='"+(intColSpan+1)+"'>Sub.Total</td>");
                        html.Append("<td align='right' class='reportData1'>" + string.Format("{0:0,0.00}", subTotal) + "</td></tr>");
                        total += subTotal;
                    }
                }

                // Recomputed here because intColSpan is only set inside the loop and stays 0 if no
                // record had payments.
                intColSpan = branchName == "" ? 4 : 3;
                html.Append("<tr class='reportHeading1'><td align='right' colspan='"+intColSpan+"'>Total</td><td align='right'>" + string.Format("{0:0,0.00}", total) + "</td></tr>");
                html.Append("</table>");
                html.Append("</td></tr></table>");
                html.Append("</div><br>");
                html.Append(General.AppendUtilityButtons(true,"divreport.innerHTML='';ResizeIFrame();"));
            }
            else
            {
                html.Append("<span class='style24'>No data founc</span>");
            }
        }
        else
        {
            html.Append("<span class='style24'>Sorry, database error !");
        }
        return html.ToString();
    }

    /// <summary>
    /// Same data as ShowCouncilingPayments, but grouped by branch with each draft's number, date
    /// and bank on every payment row. There is no branch name parameter, so the heading shows only
    /// the batch.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowCouncilingPaymentsByBranchGroup(int batch, int courseId, int branchId)
    {
        StringBuilder html = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet ds = objAdmin.GetCouncilingPayments(batch, courseId, branchId);
        if (ds != null && ds.Tables.Count == 2)
        {
            DataTable dtRecords = ds.Tables[0];
            DataTable dtPayments = ds.Tables[1];

            if (dtRecords.Rows.Count > 0)
            {
                html.Append("<div id='tblReport' style='background-color:White'>");
                html.Append("<table width='98%' border='1'>");
                string headOfReport = "COUNCILING PAYMENTS FOR BATCH " + batch;
                html.Append("<tr><td>" + General.ReportHead(headOfReport) + "</td></tr>");
                html.Append("<tr><td>");
                html.Append("<table  width='100%' border='1' cellpadding='2'>");
                html.Append("<tr class='reportHeading1' align='left'>");
                html.Append("<td>Sl.No</td><td>Roll.No</td><td>Student Name</td><td>DD.No</td><td>DD.Date</td><td>Bank</td><td align='right'>Amount</td></tr>");

                double Grandtotal = 0;
                DataView dvUniqueBranches = dtPayments.DefaultView;
                // ToTable with distinct set to true gives one row per branch value, in the order
                // each value first appears in the payments table's default view.
                DataTable dtUniqueBranches = dvUniqueBranches.ToTable(true, new string[] { "Branch" });
                foreach (DataRow branch in dtUniqueBranches.Rows)
                {
                    html.Append("<tr class='reportHeading2'><td align='left' colspan='7'>Branch : " + HttpUtility.HtmlEncode(branch["Branch"].ToString()) + "</td></tr>");
                    // Single quotes in the branch name are doubled so that the value stays a valid
                    // string literal in the filter expression.
                    DataRow[] drsBranch = dtPayments.Select("Branch='" + branch["Branch"].ToString().Replace("'", "''") + "'");
                    // Serial numbers restart at 1 for each branch.
                    int srno = 1;
                    double subTotal = 0;

                    foreach (DataRow drbranch in drsBranch)
                    {
                        // Looks up the draft record for this payment; a payment without a matching
                        // record is skipped, both in the rows and in the subtotal.
                        DataRow[] drPayments = dtRecords.Select("SerialNo=" + drbranch["SerialNo"].ToString());
                        if (drPayments.Length > 0)
                        {
                            html.Append("<tr class='reportData2' align='left'><td>" + srno + "</td>");
                            html.Append("<td>" + HttpUtility.HtmlEncode(drbranch["RollNo"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(drbranch["StudentName"].ToString()) + "</td>");
                            // Only the first matching record is used for the draft details.
                            html.Append("<td>" + HttpUtility.HtmlEncode(drPayments[0]["DDNo"].ToString()) + "</td>");
                            html.Append("<td>" + drPayments[0]["DDDate"].ToString() + "</td>");
                            html.Append("<td>" + HttpUtility.HtmlEncode(drPayments[0]["BankName"].ToString()) + "</td>");
                            subTotal += System.Convert.ToDouble(drbranch["Amount"]);
                            html.Append("<td align='right'>" + string.Format("{0:0,0.00}", drbranch["Amount"]) + "</td>");
                            html.Append("</tr>");
                            srno++;
                        }
                    }
                    html.Append("<tr class='reportHeading2'><td align='right' colspan='6'>Sub.Total</td>");
                    html.Append("<td align='right'>" + string.Format("{0:0,0.00}", subTotal) + "</td></tr>");
                    // The grand total is the sum of the branch subtotals, so it leaves out
                    // payments skipped for having no draft record.
                    Grandtotal = Grandtotal + subTotal;
                }
                html.Append("<tr class='reportHeading2'><td align='right' colspan='6'>Grand Total</td>");
                html.Append("<td align='right'>" + string.Format("{0:0,0.00}", Grandtotal) + "</td></tr>");
                html.Append("</table>");
                html.Append("</td></tr></table>");
                html.Append("</div><br>");
                html.Append(General.AppendUtilityButtons(true, "divreport.innerHTML='';ResizeIFrame();"));
            }
            else
            {
                html.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            html.Append("<span class='style24'>Sorry, database error !");
        }
        return html.ToString();
    }

}
