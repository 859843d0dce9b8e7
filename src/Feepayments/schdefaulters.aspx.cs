/*
 * Builds scholarship defaulter reports as HTML fragments for Ajax calls. On the first load,
 * Page_Load fills the category list from the castes table, with an '-All-' entry first.
 * SearchReport filters by course, branch, batch, category and academic year, and ShowAllReport
 * filters by category and year only. Both read the fourth table of the returned data set, filter
 * and sort its rows in memory, write one row per student, and end with a totals row and utility
 * buttons. A category of '-' means no single category: the title drops the prefix and a Category
 * column is added.
 */
using System;
using System.Data;

public partial class Feepayments_schdefaulters : System.Web.UI.Page
{
    /// <summary>
    /// Set in Page_Load only on the first request. Each report method assigns a fresh instance
    /// before using it.
    /// </summary>
    private NsCAPDAL.CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_schdefaulters));
        if (!IsPostBack)
        {

            // Add Master body onload event
            System.Web.UI.HtmlControls.HtmlGenericControl objBody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
            if (objBody != null)
            {
                objBody.Attributes.Add("onload", "_onBodyLoad()");
            }

            objAdmin = new NsCAPDAL.CAPAdminDAL();
            DataTable dtCaste = objAdmin.GetCastes();

            // An '-All-' row with CasteId 0 is inserted at index 0 of the in-memory table, so it
            // is listed first and posts 0.
            DataRow drAll = dtCaste.NewRow();
            drAll["CasteId"] = 0;
            drAll["CasteName"] = "-All-";
            dtCaste.Rows.InsertAt(drAll, 0);
            ddlCategory.DataTextField = "CasteName";
            ddlCategory.DataValueField = "CasteId";
            ddlCategory.DataSource = dtCaste;
            ddlCategory.DataBind();

            // Changing the category runs the client function _onCategoryChange.
            ddlCategory.Attributes.Add("onchange", "_onCategoryChange()");
        }
       
    }

    /// <summary>
    /// Method to Search Scholarship Defaulters Report
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="branchId"></param>
    /// <param name="courseName"></param>
    /// <param name="branch"></param>
    /// <param name="category"></param>
    /// <param name="batch"></param>
    /// <param name="academicyear"></param>
    [Ajax.AjaxMethod()]
    public string SearchReport(int courseId, int branchId, string courseName, string branch, string category,int batch,int academicyear)
    {
        
        System.Text.StringBuilder sbSearch = new System.Text.StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // Only a null data set counts as a database error. The report reads Tables[3], so the data
        // set must hold at least four tables.
        DataSet ds = objAdmin.GetScholarshipDefaulters(courseId,branchId,batch,category,academicyear);

            if (ds != null)
        {
            DataTable dtData = ds.Tables[3];
            if (dtData.Rows.Count > 0)
            {
                sbSearch.Append("<div id='tblReport' style='background-color:White'>");
                // With category '-' the title starts with a space and has no prefix. Otherwise the
                // category leads, followed by batch, course name and branch in brackets. The whole
                // title is HTML-encoded before ReportHead.
                string strTitle = (category != "-" ? category : "") + " SCHOLARSHIP STUDENTS DEFAULTERS LIST ( " + 
                    batch + " " + courseName + " " + branch + " )";
                
                sbSearch.Append("<table width='95%' cellspacing='0' class='reportTable'>");
                sbSearch.Append("<tr><td>" + General.ReportHead(System.Web.HttpUtility.HtmlEncode(strTitle)) + "</td></tr>");
                sbSearch.Append("<tr><td valign='top'>");

                sbSearch.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sbSearch.Append("<tr class='reportHeading2WithBackground' align='left'><td>Sl.No</td><td>Roll.No</td><td>Student Name</td>");
                // Category '-' adds this header cell and a matching Caste cell in each row, so
                // both checks must stay in step.
                if (category == "-")
                {
                    sbSearch.Append("<td>Category</td>");
                }
                sbSearch.Append("<td>Year</td><td align='right'>Act.Amount</td>");
                sbSearch.Append("<td align='right'>Paid.Amt</td><td align='right'>Balance</td></tr>");
                int iCount = 1;
                double dTotAmt = 0, dTotPaid = 0;
               // Rows with an empty roll number are left out, and the rest are ordered by yearid,
               // then rollno. The totals count only these filtered rows.
               DataRow[] drSorted = dtData.Select("rollno<>''", "yearid,rollno");
               foreach (DataRow dr in drSorted)
                {
                    sbSearch.Append("<tr align='left'><td class='cellBorder'>" + iCount+ "</td>");
                    sbSearch.Append("<td class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                    sbSearch.Append("<td class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    if (category == "-")
                    {
                        sbSearch.Append("<td class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["Caste"].ToString()) + "</td>");
                    }
                    sbSearch.Append("<td class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["YearName"].ToString()) + "</td>");
                    // The format '0,0.00' groups thousands and keeps two decimals, so 1234.5 shows
                    // as 1,234.50 where the culture's group separator is a comma.
                    sbSearch.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", dr["Amount"]) + "</td>");
                    sbSearch.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", dr["AmountPaid"]) + "</td>");
                    sbSearch.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", dr["BalanceAmount"]) + "</td>");
                    dTotAmt += Convert.ToDouble(dr["Amount"]);
                    dTotPaid += Convert.ToDouble(dr["AmountPaid"]);
                    
                   
                    sbSearch.Append("</tr>");
                    iCount++;
                }
                // The Total label spans the leading columns: 5 with the Category column and 4
                // without, so the three sums line up under the amount columns.
                sbSearch.Append("<tr class='reportHeading2WithBackground'><td colspan='" + (category == "-" ? "5" : "4") + "' align='right'>Total</td>");
                sbSearch.Append("<td align='right'>" + string.Format("{0:0,0.00}", dTotAmt) + "</td>");
                sbSearch.Append("<td align='right'>" + string.Format("{0:0,0.00}", dTotPaid) + "</td>");
                // The balance total is the amount total minus the paid total, not a sum of
                // BalanceAmount. Amounts 10000 and 5000 with 4000 and 5000 paid give 15000, 9000
                // and 6000.
                sbSearch.Append("<td align='right'>" + string.Format("{0:0,0.00}", dTotAmt - dTotPaid) + "</td>");
                sbSearch.Append("</tr>");
                sbSearch.Append("</table>");


                sbSearch.Append("</td></tr></table>");
                sbSearch.Append("</div><br>");
                // The utility buttons are given _onCancelClick as their script.
                sbSearch.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
            {
                sbSearch.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            sbSearch.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sbSearch.ToString();
    }

    /// <summary>
    /// Method to Show Scholarship Defaulters Report for all courses
    /// </summary>
    /// <param name="category"></param>
    /// <param name="academicyear"></param>
    [Ajax.AjaxMethod()]
    public string ShowAllReport(string category, int academicyear)
    {

        System.Text.StringBuilder sbSearch = new System.Text.StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The two-argument overload serves all courses. The layout below matches SearchReport,
        // except the title has no batch, course or branch part.
        DataSet ds = objAdmin.GetScholarshipDefaulters(category, academicyear);

        if (ds != null)
        {
            // As in SearchReport, only a null data set is an error, and the fourth table must
            // exist.
            DataTable dtData = ds.Tables[3];
            if (dtData.Rows.Count > 0)
            {
                sbSearch.Append("<div id='tblReport' style='background-color:White'>");
                string strTitle = (category != "-" ? category : "") + " SCHOLARSHIP STUDENTS DEFAULTERS LIST";

                sbSearch.Append("<table width='95%' cellspacing='0' cellpadding='2' class='reportTable' >");
                sbSearch.Append("<tr><td>" + General.ReportHead(System.Web.HttpUtility.HtmlEncode(strTitle)) + "</td></tr>");
                sbSearch.Append("<tr><td valign='top'>");

                sbSearch.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sbSearch.Append("<tr class='reportHeading2WithBackground' align='left'><td>Sl.No.</td><td>Roll.No</td><td>Student Name</td>");
                if (category == "-")
                {
                    sbSearch.Append("<td>Category</td>");
                }
                sbSearch.Append("<td>Year</td><td align='right' >Act.Amount</td>");
                sbSearch.Append("<td align='right'>Paid.Amt</td><td align='right'>Balance</td></tr>");
                int iCount = 1;
                double dTotAmt = 0, dTotPaid = 0;
                // Same filter and order as SearchReport: empty roll numbers are dropped, then rows
                // are ordered by yearid and rollno.
                DataRow[] drSorted = dtData.Select("rollno<>''", "yearid,rollno");
                foreach (DataRow dr in drSorted)
                {
                    sbSearch.Append("<tr align='left'><td class='cellBorder'>" + iCount + "</td>");
                    sbSearch.Append("<td class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                    sbSearch.Append("<td class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    if (category == "-")
                    {
                        sbSearch.Append("<td class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["Caste"].ToString()) + "</td>");
                    }
                    sbSearch.Append("<td class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["YearName"].ToString()) + "</td>");
                    sbSearch.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", dr["Amount"]) + "</td>");
                    sbSearch.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", dr["AmountPaid"]) + "</td>");
                    sbSearch.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", dr["BalanceAmount"]) + "</td>");
                    dTotAmt += Convert.ToDouble(dr["Amount"]);
                    dTotPaid += Convert.ToDouble(dr["AmountPaid"]);


                    sbSearch.Append("</tr>");
                    iCount++;
                }
                // Colspan 5 or 4 follows the optional Category column, and the balance total is
                // again amount minus paid.
                sbSearch.Append("<tr class='reportHeading2WithBackground'><td colspan='" + (category == "-" ? "5" : "4") + "' align='right'>Total</td>");
                sbSearch.Append("<td align='right'>" + string.Format("{0:0,0.00}", dTotAmt) + "</td>");
                sbSearch.Append("<td align='right'>" + string.Format("{0:0,0.00}", dTotPaid) + "</td>");
                sbSearch.Append("<td align='right'>" + string.Format("{0:0,0.00}", dTotAmt - dTotPaid) + "</td>");
                sbSearch.Append("</tr>");
                sbSearch.Append("</table>");


                sbSearch.Append("</td></tr></table>");
                sbSearch.Append("</div><br>");
                sbSearch.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
            {
                sbSearch.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            sbSearch.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sbSearch.ToString();
    }
}
