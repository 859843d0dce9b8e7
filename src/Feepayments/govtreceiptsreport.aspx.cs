/*
 * Drives the government receipts report page. On first load it fills the category filter, and
 * three Ajax methods return finished HTML for the page to insert. ShowReport pivots per-student,
 * per-year receipt amounts into a grid with row and column totals. ShowReportByProceedingNo lists
 * the amounts under one proceeding number with the total in figures and words, and ProceedingsList
 * lists proceedings in a date range with a grand total. Each method puts a fresh CAPAdminDAL in
 * the shared objAdmin field and returns a message span instead of a table when the data layer
 * gives nothing or no rows.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;
using AmountInWords;
using System.Web.SessionState;

public partial class Feepayments_govtreceiptsreport : System.Web.UI.Page, IRequiresSessionState
{
    /// <summary>
    /// Data-layer handle shared with the other partial file; each Ajax method and the first page
    /// load assign a fresh instance before using it.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the Ajax client proxies for this class are
        // registered whenever the page renders.
        Utility.RegisterTypeForAjax(typeof(Feepayments_govtreceiptsreport));
        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
            // Each change of course, branch or semester in the selector control runs the page
            // script _clearData().
            CourseBranchSemester1.CourseMethods = "_clearData()";
            CourseBranchSemester1.BranchMethods = "_clearData()";
            CourseBranchSemester1.SemesterMethods = "_clearData()";

            objAdmin = new CAPAdminDAL();
            DataTable dtCats = objAdmin.GetCastes();
            // A row with CasteId 0 and text -All- is inserted at index 0, so the list opens on the
            // unfiltered choice.
            DataRow dr = dtCats.NewRow();
            dr["CasteId"] = 0;
            dr["CasteName"] = "-All-";
            dtCats.Rows.InsertAt(dr, 0);
            ddlCategory.DataTextField = "CasteName";
            ddlCategory.DataValueField = "CasteId";
            ddlCategory.DataSource = dtCats;
            ddlCategory.DataBind();
        }
    }

    [AjaxMethod]
    public string ShowReport(int branchId, int semesterId, string courseName, string branchName, string semesterName, string category)
    {
        StringBuilder str = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // The data layer must return exactly two tables; null or any other table count is reported
        // as a database error.
        DataSet dsReport = objAdmin.ShowGovtReceiptsReport(branchId, semesterId, category);
        if (dsReport != null && dsReport.Tables.Count == 2)
        {
            DataTable dt = dsReport.Tables[0];//Years
            DataTable dt2 = dsReport.Tables[1];//Data
            if (dt2.Rows.Count > 0)
            {
                // One running total per year column, in the order of table 0, filled while student
                // rows are written and printed in the footer.
                double[] studTotal = new double[dt.Rows.Count];
                str.Append("<div id='tblReport' style='background-color:White'>");
                // A category of "-" means all categories: the title then gets no category suffix
                // and an extra Category column is shown.
                string head = @"Govt.RECEIPTS FOR " + HttpUtility.HtmlEncode(courseName) + ", " + HttpUtility.HtmlEncode(semesterName) + ", " + HttpUtility.HtmlEncode(branchName) + (category != "-" ? "( " + HttpUtility.HtmlEncode(category) + " )" : "");
                str.Append(@"<table class='reportTable' width='100%' cellpadding='2' cellspacing='0'>");
                str.Append(@"<tr><td>" + General.ReportHead(head) + "</td></tr>");
                str.Append(@"<tr><td valign='top'>");
                str.Append(@"<table width='100%' cellpadding='2' cellspacing='0'>");

                str.Append(@"<tr class='reportHeading2WithBackground' align='left'>");
                str.Append(@"<td>Sl.No</td>");
                str.Append(@"<td>Roll.No</td>");
                str.Append(@"<td>Appl.No</td>");
                str.Append(@"<td>Student Name</td>");
                if (category == "-")
                {
                    str.Append(@"<td>Category</td>");
                }
                foreach (DataRow dr in dt.Rows)
                {
                    str.Append(@"<td align='right'>" + dr["YearName"].ToString() + "</td>");
                }
                str.Append(@"<td align='right'>Total</td></tr>");
                int k = 1;
                // dtStud records students already written. Table 1 can hold several rows for one
                // student, and only the first occurrence emits a row. The later rows are skipped
                // because their amounts are already summed through Compute.
                DataTable dtStud = new DataTable();
                double studTot = 0;
                dtStud.Columns.Add("StudentId", System.Type.GetType("System.Int32"));
                foreach (DataRow dr in dt2.Rows)
                {
                    int id = Convert.ToInt32(dr["StudentId"]);
                    DataRow[] rows = dtStud.Select("StudentId=" + id.ToString());
                    if (rows.Length == 0)
                    {
                        studTot = 0;
                        str.Append(@"<tr align='left'>");
                        str.Append(@"<td class='cellBorder'>" + k + "</td>");
                        str.Append(@"<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                        str.Append(@"<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["ApplicationNo"].ToString()) + "</td>");
                        str.Append(@"<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                        if (category == "-")
                        {
                            str.Append(@"<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Category"].ToString()) + "</td>");
                        }
                        int colcount = 0;
                        foreach (DataRow dr2 in dt.Rows)
                        {
                            // Sums every Amount of this student in this year over the whole of
                            // table 1, not just the current row. Example: student 7 with rows year
                            // 1 = 1000, year 1 = 500, year 2 = 2000 gets cells 1500.00 and 2000.00
                            // and a total of 3500.00. A sum over no matching rows gives DBNull,
                            // which is shown as zero.
                            object objAmt = dt2.Compute("Sum(Amount)", @"StudentId=" + id + " And YearId=" + dr2["YearId"].ToString());
                            double amt = 0;
                            if (objAmt != null && objAmt != DBNull.Value)
                            {
                                amt = Convert.ToDouble(objAmt);
                            }
                            // The custom format #.00 drops a leading zero, so 0 prints as .00 and
                            // 0.5 as .50, while 1500 prints as 1500.00.
                            str.Append(@"<td align='right' class='cellBorder'>" + amt.ToString("#.00") + "</td>");
                            studTot = studTot + amt;
                            // colcount follows the order of table 0, the same order as the header
                            // cells, so studTotal[colcount] accumulates the grand total for that
                            // year.
                            studTotal[colcount] += amt;
                            colcount = colcount + 1;
                        }
                        str.Append(@"<td align='right' class='cellBorder'>" + studTot.ToString("#.00") + "</td>");
                        str.Append(@"</tr>");
                        k = k + 1;
                        DataRow newrow = dtStud.NewRow();
                        newrow["StudentId"] = id;
                        dtStud.Rows.Add(newrow);
                    }
                }
                // The label spans the fixed columns Sl.No, Roll.No, Appl.No and Student Name, plus
                // Category when all categories are shown, hence 5 or 4.
                str.Append(@"<tr class='reportHeading2WithBackground'><td " + (category == "-" ? " colspan='5'" : " colspan='4'") + " align='right'>Total</td>");
                // studTot is reused for the grand total, which is the sum of every year column.
                studTot = 0;
                for (int j = 0; j < studTotal.Length; j++)
                {
                    str.Append("<td align='right'>" + studTotal[j].ToString("#.00") + "</td>");
                    studTot = studTot + studTotal[j];
                }
                str.Append("<td align='right'>" + studTot.ToString("#.00") + "</td>");

                str.Append("</tr>");
                str.Append(@"</table>");
                str.Append(@"</td></tr></table>");
                str.Append(@"</div><br/>");

                // The utility buttons are appended only under a report that has rows.
                str.Append(General.AppendUtilityButtons(true, "_clearData()"));
            }
            else
            {
                str.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            str.Append("<span class='style24'>Sorry, database error !</span>");
        }

        return str.ToString();
    }

    [AjaxMethod]
    public string ShowReportByProceedingNo(string proceedingno)
    {
        StringBuilder str = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // This overload takes a proceeding number and returns one table; null means the data layer
        // failed, while zero rows means nothing matched.
        DataTable dtReport = objAdmin.ShowGovtReceiptsReport(proceedingno);
        if (dtReport != null)
        {
            if (dtReport.Rows.Count > 0)
            {
                str.Append( "<div id='tblReport' style='background-color:White'>");
                str.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
                str.Append("<tr><td align='center'>" + General.ReportHead("SCHOLARSHIP DETAILS FOR PROCEEDING.NO:" + HttpUtility.HtmlEncode(proceedingno)) + "</td></tr>");
                str.Append("<tr><td valign='top'>");

                str.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                str.Append("<tr class='reportHeading2WithBackground'>");
                str.Append("<td class='headcellBorder'>Sl.No</td>");
                str.Append("<td class='headcellBorder'>Roll.No</td>");
                str.Append("<td class='headcellBorder'>Student Name</td>");
                str.Append("<td class='headcellBorder'>Year</td>");
                str.Append("<td class='headcellBorder' align='right'>Amount</td>");
                str.Append("</tr>");
                int slno = 1;
                double total = 0d;
                foreach (DataRow dr in dtReport.Rows)
                {
                    // amount is converted without a DBNull check, so every row must carry an
                    // amount; ProceedingsList, by contrast, treats a missing amount as zero.
                    double amt = Convert.ToDouble(dr["amount"]);
                    str.Append("<tr>");
                    str.Append("<td class='cellBorder'>" + slno + "</td>");
                    str.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
                    str.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
                    str.Append("<td class='cellBorder' align='left'>" + dr["yearname"].ToString() + "</td>");
                    str.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(amt, false) + "</td>");
                    str.Append("</tr>");
                    total += amt;
                    slno++;
                }
                str.Append("<tr><td align='right' colspan='4'><b>TOTAL AMOUNT</b></td><td align='right'><b>" + General.IndianCultureAmount(total, false) + "</b></td></tr>");
                // The total in words comes from AmountInWords.ConvertIntoWords applied to the same
                // summed total, converted to decimal.
                AmountInWords.AmountInWords amt_words = new AmountInWords.AmountInWords();
                
                str.Append("<tr><td colspan='5' align='center' class='cellBorder'><b> " + amt_words.ConvertIntoWords(Convert.ToDecimal(total)) + "</b></td></tr>");
                str.Append("</table>");
                str.Append("</td></tr>");
                str.Append("</table>");
                str.Append("</div>");
                
                str.Append("</br>" + General.AppendUtilityButtons(true, "_clearData()"));
            }
            else
            {
                str.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            str.Append("<span class='style24'>Error while getting data</span>");
        }
        return str.ToString();
    }

    [AjaxMethod]
    public string ProceedingsList(string fromdate, string todate)
    {
        StringBuilder str = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Only non-empty dates go through General.DateConversion; an empty string is passed to
        // GetProceedingsList unchanged.
        if (fromdate != string.Empty)
        {
            fromdate = General.DateConversion(fromdate);
        }
        if (todate != string.Empty)
        {
            todate = General.DateConversion(todate);
        }
        DataTable dtReport = objAdmin.GetProceedingsList(fromdate, todate);
        if (dtReport != null)
        {
            if (dtReport.Rows.Count > 0)
            {
                str.Append(@"<div id='tblReport' style='background-color:White'>");

                str.Append(@"<table width='95%' cellpadding='2' cellspacing='0'>");
                str.Append(@"<tr><td align='center'>" + General.ReportHead("PROCEEDINGS LIST") + "</td></tr>");
                str.Append(@"<tr><td valign='top'>");

                str.Append(@"<table width='100%' cellpadding='2' cellspacing='0'>");
                str.Append(@"<tr class='reportHeading2WithBackground'>");
                str.Append(@"<td class='headcellBorder' align='center' style='width:3%'>Sl.No</td>");
                str.Append(@"<td class='headcellBorder' align='left'>Proceeding.No</td>");
                str.Append(@"<td class='headcellBorder' align='center'>Date</td>");
                str.Append(@"<td class='headcellBorder' align='right'>Amount</td>");
                str.Append(@"</tr>");

                double total = 0d;
                int slno = 1;
                foreach (DataRow dr in dtReport.Rows)
                {
                    // A null recamount counts as zero both in its row and in the grand total.
                    double amt = dr["recamount"] != DBNull.Value ? Convert.ToDouble(dr["recamount"]) : 0d;
                    str.Append("<tr>");
                    str.Append("<td class='cellBorder'  align='center' >" + slno + "</td>");
                    str.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["refno"].ToString()) + "</td>");
                    // recdate is printed with its default ToString form, without date formatting.
                    str.Append("<td class='cellBorder' align='center'>" + dr["recdate"].ToString() + "</td>");
                    str.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(amt, false) + "</td>");
                    str.Append("</tr>");
                    slno++;
                    total += amt;
                }

                str.Append("<tr class='reportHeading2WithBackground'>");
                str.Append("<td colspan='3' align='right' class='headcellBorder'>Total</td>");
                str.Append("<td align='right' class='headcellBorder'>" + General.IndianCultureAmount(total,false) + "</td>");
                str.Append("</tr>");

                str.Append(@"</table>");
                str.Append(@"</td></tr></table>");

                str.Append(@"</div>");

                str.Append("<br/>" + General.AppendUtilityButtons(true, "_clearData()"));
            }
            else
            {
                str.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            str.Append("<span class='style24'>Error while getting data !</span>");
        }
        return str.ToString();
    }
}
