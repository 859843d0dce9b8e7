/*
 * Builds the academic-year dues report as HTML strings that Ajax methods return to client script.
 * Page_Load fills the course and year dropdowns on the first request only. The client then calls
 * ShowDuesReport_AcadamicYear, which fetches one DataTable of dues and renders it grouped by
 * course, with committed, paid and balance amounts each split into student and reimbursement
 * parts. Some of those amounts are links that call onDetailsLinkClick with a one-letter code, and
 * that code reaches ShowAcadamicYearDues_Details as searchby to list the students behind the
 * amount. Each Ajax method creates its own data-access object, so calls share no other state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;
using System.Text;

public partial class Feepayments_rptacadamicfeedues : System.Web.UI.Page
{
    /// <summary>
    /// Data-access object, assigned afresh in Page_Load and in each Ajax method before use, so no
    /// method depends on a value left by an earlier call.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objdal;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page class and AjaxGeneral so that client script can call their
        // AjaxMethod members; this runs on every request, including postbacks.
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_rptacadamicfeedues));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        // The dropdowns are filled only on the first request, because on a postback their items
        // are restored from view state.
        if (!this.IsPostBack)
        {
            objdal = new NsCAPDAL.CAPAdminDAL();
            ddlcourse.DataTextField = "coursename";
            ddlcourse.DataValueField = "courseid";
            ddlcourse.DataSource = objdal.GetCourses(false)[0];
            ddlcourse.DataBind();
            // The "-All-" entry carries value 0, and ShowDuesReport_AcadamicYear treats course id
            // 0 as the whole college: it uses the title COLLEGE, labels each course total by name
            // and adds a grand-total row.
            ddlcourse.Items.Insert(0, new ListItem("-All-", "0"));
            ddlyear.Items.Add(new ListItem("-Select-", "0"));
            // The year is taken from the converted Indian time, so the list starts at the current
            // year there and not at the server's local year.
            int year = General.ConvertUTCTimeToIndianTime().Year;
            // Adds seven years after the "-Select-" placeholder: the current year Y, then Y-1,
            // down to Y-6.
            for (int i = 0; i < 7; i++)
            {
                ddlyear.Items.Add(new ListItem(year.ToString(), year.ToString()));
                year--;
            }
        }
    }
    /// <summary>
    /// Renders the dues summary. arrcourseid and arrcoursename are parallel arrays, so
    /// arrcoursename needs an entry at every index used in arrcourseid. Returns an error message
    /// when the DAL gives null, and a "No data found" message when the table has no rows.
    /// </summary>
    [AjaxMethod]
    public string ShowDuesReport_AcadamicYear(int courseid, int acadamicyear, string coursename,int[] arrcourseid,string[] arrcoursename,string revenueids, string revenuenames)
    {
        StringBuilder sb = new StringBuilder();
        objdal = new NsCAPDAL.CAPAdminDAL();
        // TrimEnd removes every trailing comma, so "3,5,," becomes "3,5" before the list is passed
        // to the DAL and put into the detail links.
        if (revenueids != string.Empty)
        {
            revenueids = revenueids.TrimEnd(',');

        }
        DataTable dt = objdal.GetDuesByAcadamicYear(courseid, acadamicyear,revenueids);
        if (dt != null)
        {

            if (dt.Rows.Count>0)
            {
                // Course 0 gives the title COLLEGE; any other course uses the HTML-encoded course
                // name passed in by the client.
                string title = (courseid==0?"COLLEGE":HttpUtility.HtmlEncode(coursename)) + " DUES FOR THE ACADAMIC YEAR- " + acadamicyear;
                sb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                sb.Append("<tr><td align='center'>" + General.ReportHead(title) + "</td></tr>");
                sb.Append("<tr><td valign='top'>");
                sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder'>Sl.No</td>");
                sb.Append("<td class='headcellBorder'>Year</td>");
                sb.Append("<td class='headcellBorder'>No.Of</br>Students</td>");
                // The revenue names heading spans all nine amount columns. The two header rows
                // below split those columns into three groups (committed, paid, balance), and each
                // group into Student, Reimburse and Total.
                sb.Append("<td class='headcellBorder' colspan='9' align='center'>" +HttpUtility.HtmlEncode(revenuenames.Trim().TrimEnd(',')) + "</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder' colspan='3'>&nbsp;</td>");
                sb.Append("<td class='headcellBorder' colspan='3' align='center'>Committted</td>");
                sb.Append("<td class='headcellBorder' colspan='3' align='center'>Paid</td>");
                sb.Append("<td class='headcellBorder' colspan='3' align='center'>Balance</td>");
                sb.Append("</tr>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder' colspan='3'>&nbsp;</td>");
                sb.Append("<td class='headcellBorder' align='center'>Student</td>");
                sb.Append("<td class='headcellBorder' align='center'>Reimburse</td>");
                sb.Append("<td class='headcellBorder' align='center'>Total</td>");

                sb.Append("<td class='headcellBorder' align='center'>Student</td>");
                sb.Append("<td class='headcellBorder' align='center'>Reimburse</td>");
                sb.Append("<td class='headcellBorder' align='center'>Total</td>");

                sb.Append("<td class='headcellBorder' align='center'>Student</td>");
                sb.Append("<td class='headcellBorder' align='center'>Reimburse</td>");
                sb.Append("<td class='headcellBorder' align='center'>Total</td>");
                sb.Append("</tr>");
                // Running grand totals, using the same nine-slot layout as arrTotal: slots 0-2 are
                // committed, 3-5 are paid and 6-8 are balance, each as student, reimbursement,
                // total.
                double[] grandarrTotal = new double[9];
                int slno = 1;
                // Courses are rendered in the order of arrcourseid, not the order of rows in dt,
                // and only courses that have matching rows appear.
                for (int a = 0; a < arrcourseid.Length;a++ )
                {
                    // Filters the summary rows for this course with a DataTable filter expression;
                    // the id is an int, so no quoting is needed.
                    DataRow[] drarr=dt.Select("courseid="+arrcourseid[a]);
                    if (drarr.Length > 0)
                    {
                       
                        // Per-course totals, reset for each course that has rows.
                        double[] arrTotal = new double[9];
                       
                        sb.Append("<tr><td align='left' class='cellBorder' colspan='12'><b>" + HttpUtility.HtmlEncode(arrcoursename[a]) + "</b></td></tr>");
                        foreach (DataRow dr in drarr)
                        {
                            sb.Append("<tr>");
                            // slno is not reset per course, so the serial numbers run on across
                            // all course groups.
                            sb.Append("<td class='cellBorder'>" + slno + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(dr["yearandcoursename"].ToString()) + "(" + dr["batch"].ToString() + ")</td>");
                            sb.Append("<td align='center' class='cellBorder'>" + dr["noofstudents"].ToString() + "</td>");
                            // A DBNull amount is left at 0, so a missing value counts as nothing
                            // committed or paid instead of failing the conversion.
                            double studentcommit=0, studentpaid=0, reimcommit=0, reimpaid=0;
                            if (dr["studenttuitioncommit"] != DBNull.Value)
                            {
                                studentcommit = Convert.ToDouble(dr["studenttuitioncommit"]);
                            }
                            if (dr["studenttuitionpaid"] != DBNull.Value)
                            {
                                studentpaid = Convert.ToDouble(dr["studenttuitionpaid"]);
                            }
                            if (dr["ratuitioncommit"] != DBNull.Value)
                            {
                                reimcommit = Convert.ToDouble(dr["ratuitioncommit"]);
                            }
                            if (dr["ratuitionpaid"] != DBNull.Value)
                            {
                                reimpaid = Convert.ToDouble(dr["ratuitionpaid"]);
                            }
                            // revenueids is JavaScript-encoded because it sits inside a
                            // single-quoted script string, then HTML-encoded because that script
                            // sits inside a double-quoted onclick attribute. The final letter
                            // tells the details view which amount was clicked: C here, and E, S
                            // and R on the reimbursement-committed, student-balance and
                            // reimbursement-balance links.
                            sb.Append("<td class='cellBorder' align='center' style='color:Green'><span class='spanLink' onclick=\"onDetailsLinkClick("+arrcourseid[a]+","+acadamicyear+"," + dr["yearid"].ToString() + ",'" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(revenueids)) + "','C')\"><u><b>" + General.IndianCultureAmount(studentcommit,false) + "</b></u></span></td>");
                            sb.Append("<td class='cellBorder' align='center' style='color:Green'><span class='spanLink' onclick=\"onDetailsLinkClick(" + arrcourseid[a] + "," + acadamicyear + "," + dr["yearid"].ToString() + ",'" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(revenueids)) + "','E')\"><u><b>" + General.IndianCultureAmount(reimcommit, false) + "</b></u></span></td>");
                            // The total columns are plain text, not links; only the student and
                            // reimbursement parts of committed and balance can be drilled into.
                            sb.Append("<td class='cellBorder' align='center' style='color:Green'>" + General.IndianCultureAmount(studentcommit+reimcommit,false) + "</td>");

                            sb.Append("<td class='cellBorder' align='center' style='color:Blue'>" + General.IndianCultureAmount(studentpaid,false) + "</td>");
                            sb.Append("<td class='cellBorder' align='center' style='color:Blue'>" + General.IndianCultureAmount(reimpaid,false) + "</td>");
                            sb.Append("<td class='cellBorder' align='center' style='color:Blue'>" + General.IndianCultureAmount(studentpaid+reimpaid,false) + "</td>");

                            // Balance is committed minus paid; for example, 50000 committed and
                            // 30000 paid shows 20000. An overpayment would show as a negative
                            // amount.
                            sb.Append("<td class='cellBorder' align='center' style='color:Red'><span class='spanLink' onclick=\"onDetailsLinkClick(" + arrcourseid[a] + "," + acadamicyear + "," + dr["yearid"].ToString() + ",'" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(revenueids)) + "','S')\"><u><b>" + General.IndianCultureAmount(studentcommit - studentpaid,false) + "</b></u></span></td>");
                            sb.Append("<td class='cellBorder' align='center' style='color:Red'><span class='spanLink' onclick=\"onDetailsLinkClick(" + arrcourseid[a] + "," + acadamicyear + "," + dr["yearid"].ToString() + ",'" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(revenueids)) + "','R')\"><u><b>" + General.IndianCultureAmount(reimcommit - reimpaid,false) + "</b></u></span></td>");
                            sb.Append("<td class='cellBorder' align='center' style='color:Red'>" + General.IndianCultureAmount((studentcommit-studentpaid)+(reimcommit-reimpaid),false) + "</td>");
                            // Slots are filled in the same order as the cells above, so the color
                            // rule in the totals loop (index below 3 green, 3-5 blue, otherwise
                            // red) matches the columns.
                            arrTotal[0] += studentcommit;
                            arrTotal[1] += reimcommit;
                            arrTotal[2] += studentcommit+reimcommit;

                            arrTotal[3] += studentpaid;
                            arrTotal[4] += reimpaid;
                            arrTotal[5] += studentpaid+reimpaid;

                            arrTotal[6] += (studentcommit-studentpaid);
                            arrTotal[7] += (reimcommit - reimpaid);
                            arrTotal[8] +=(studentcommit - studentpaid) + (reimcommit - reimpaid);
                            sb.Append("</tr>");
                            slno++;
                        }
                        sb.Append("<tr>");
                            // With a single course selected, the row reads just "Total"; in the
                            // all-courses view, it is prefixed with the course name so the groups
                            // can be told apart.
                            sb.Append("<td class='cellBorder' colspan='3' align='right'><b>" + ((courseid==0)?HttpUtility.HtmlEncode(arrcoursename[a])+"  Total":"Total") + "</b></td>");
                       
                            for (int i = 0; i < arrTotal.Length; i++)
                            {
                                sb.Append("<td class='cellBorder' align='center' style='color:");
                                if (i < 3) { sb.Append("Green'>"); }
                                else if (i > 2 && i < 6) { sb.Append("Blue'>"); }
                                else { sb.Append("Red'>"); }
                                sb.Append("<b>" + General.IndianCultureAmount(arrTotal[i],false) + "</b></td>");
                                // Each course total is added into the grand total as it is
                                // written, so the grand total covers only the courses that were
                                // rendered.
                                grandarrTotal[i] += arrTotal[i];
                            }
                        sb.Append("</tr>");
                    }
                }
                // The grand-total row appears only in the all-courses view, where more than one
                // course group can appear.
                if (courseid == 0)
                {
                    sb.Append("<tr>");
                    sb.Append("<td class='cellBorder' colspan='3' align='right'><b>Grand Total</b></td>");
                    for (int i = 0; i < grandarrTotal.Length; i++)
                    {
                        sb.Append("<td class='cellBorder' align='center' style='color:");
                        if (i < 3) { sb.Append("Green'>"); }
                        else if (i > 2 && i < 6) { sb.Append("Blue'>"); }
                        else { sb.Append("Red'>"); }
                        sb.Append("<b>" + General.IndianCultureAmount(grandarrTotal[i],false) + "</b></td>");
                        grandarrTotal[i] += grandarrTotal[i];
                    }
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
                sb.Append("</td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
                // Appends the shared utility buttons, passing a script that empties #divreport and
                // calls ResizeIFrame.
                sb.Append("</br>" + General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame()"));
            }
            else
            {
                sb.Append("<span class='style24'>No data found !</span>");
            }
                 
           
            
        }
        else
        {
            sb.Append("<span class='style24'>Error when getting data !</span>");
        
        }
         return sb.ToString();
    }

    /// <summary>
    /// Lists the students behind one clicked amount from the summary. searchby is the link letter
    /// (C, E, S or R), and yearid comes from the clicked row.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string ShowAcadamicYearDues_Details(int courseid, int acadamicyear,string revenueids,int yearid,string searchby)
    {
        StringBuilder sb = new StringBuilder();
      
       
       
        if (revenueids != string.Empty)
        {
            // Trailing commas are removed here as well, so the list has the same form whether it
            // comes from the summary call or from a link.
            revenueids = revenueids.TrimEnd(',');

        }
        objdal = new NsCAPDAL.CAPAdminDAL();
        // Char.Parse accepts only a one-character string, so any other searchby value throws a
        // FormatException before the query runs.
        DataTable dt = objdal.GetDuesByAcadamicYear(courseid, acadamicyear, revenueids,yearid, Char.Parse(searchby));
        if (dt != null)
        {

            if (dt.Rows.Count > 0)
            {
                sb.Append("<div id='tblReport' style='background-color:White'>");
                sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder'>Sl.No</td>");
                sb.Append("<td class='headcellBorder' align='left'>Roll.No</td>");
                sb.Append("<td class='headcellBorder' align='left'>Student Name</td>");
                sb.Append("<td class='headcellBorder' align='left'>Semester</td>");
                sb.Append("<td class='headcellBorder' align='left'>Branch</td>");
                
                sb.Append("<td class='headcellBorder' align='right'>Committed</td>");
                // Paid and Balance columns appear only for the balance links (S and R); the
                // committed links (C and E) show only the Committed column.
                if (searchby == "S" || searchby == "R")
                {
                    sb.Append("<td class='headcellBorder' align='right'>Paid</td>");
                    sb.Append("<td class='headcellBorder' align='right'>Balance</td>");
                }
                sb.Append("</tr>");
                int slno = 1;
                // Slot 0 holds committed, slot 1 paid and slot 2 balance. All three are summed for
                // every row, even when paid and balance are not shown.
                double[] arrTotal = new double[3];
                foreach (DataRow dr in dt.Rows)
                {
                    double paidamount = 0, commitedamount = 0;
                    // These values are converted without a DBNull check, unlike the summary
                    // method.
                    commitedamount = Convert.ToDouble(dr["commited"]);
                    paidamount = Convert.ToDouble(dr["paid"]);
                  
                    sb.Append("<tr>");
                    sb.Append("<td class='cellBorder'>" + slno + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["semestername"].ToString()) + "</td>");
                    sb.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["branch"].ToString()) + "</td>");
                   
                    sb.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(commitedamount, false) + "</td>");
                    if (searchby == "S" || searchby == "R")
                    {
                        sb.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(paidamount, false) + "</td>");
                        sb.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(commitedamount - paidamount, false) + "</td>");
                    }
                    sb.Append("</tr>");
                    
                    arrTotal[0] += commitedamount;
                    arrTotal[1] += paidamount;
                    arrTotal[2] += commitedamount - paidamount;
                    slno++;
                }
                sb.Append("<tr>");
                // The label spans the five text columns, so the totals below fall under Committed
                // and, for S and R, under Paid and Balance.
                sb.Append("<td colspan='5' align='right' class='cellBorder'><b>GRAND TOTAL</b></td>");
                sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(arrTotal[0], false) + "</td>");
                if (searchby == "S" || searchby == "R")
                {
                    sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(arrTotal[1], false) + "</td>");
                    sb.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(arrTotal[2], false) + "</td>");
                }
                sb.Append("</tr>");
                sb.Append("</table>");
                sb.Append("</div>");
            }
            else
            {
                sb.Append("No data found");
            }

        }
        else
        {
            sb.Append("error when getting details");

        }
        return sb.ToString();
    }
}
