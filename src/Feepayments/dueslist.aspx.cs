/*
 * Builds the fee-dues report pages as HTML strings, returned by page methods that client script
 * calls without a full postback. Page_Load registers the page type with the Ajax library and fills
 * the course drop-down once. Each report method creates its own CAPAdminDAL, asks it for a
 * DataSet, filters those tables again in memory with DataTable.Select and Compute, and appends
 * table markup to a StringBuilder while building running totals. The abstract reports write
 * clickable due cells whose _showDetailedReport arguments follow the parameter order of
 * ShowDetailedReport, which lists dues student by student. A missing or short DataSet gives a
 * short message span instead of a table, and ShowAllDuesList and ShowDetailedReport give an empty
 * string.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using Ajax;
using NsCAPDAL;

public partial class Feepayments_dueslist : System.Web.UI.Page
{
    #region variables

    /// <summary>
    /// Data-access object for every query on this page. Page_Load and each Ajax method assign a
    /// fresh instance before use, so no method depends on the value another call left behind.
    /// </summary>
    CAPAdminDAL objAdmin;
    /// <summary>
    /// Course selector filled in Page_Load. Each item's value is the course id, its text the course
    /// name, and a "name" attribute carries the row's noofbranches value for client script to read.
    /// </summary>
    protected DropDownList ddlCourse;
    #endregion

    #region events
    /// <summary>
    /// Runs on every request. The Ajax registration happens on postbacks too, but the drop-down is
    /// only filled on the first GET; after that it is restored from view state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type with the Ajax library, which emits the client-side proxies for
        // the [AjaxMethod] members below. Without this call on each render, the script calls to
        // ShowDuesList, FillBatches and the others would have no endpoint.
        Utility.RegisterTypeForAjax(typeof(Feepayments_dueslist));
        // The course list is loaded only on the first request. Filling it again on a postback
        // would add a second copy of every item on top of those restored from view state.
        if (!IsPostBack)
        {
            // Created here only for the course query. The Ajax methods never rely on this
            // instance, since each one assigns a new CAPAdminDAL to the same field before
            // querying.
            objAdmin = new CAPAdminDAL();
           
            // Takes the first table of the result. Its rows must carry coursename, courseid and
            // noofbranches columns, because the loop below reads each of them by name.
            DataTable dtCourses = objAdmin.GetCourses(false)[0];

            // When the query gives no table, the drop-down stays empty, with not even the "-All-"
            // entry, but the onchange handler below is still attached.
            if (dtCourses != null)
            {
                // The "-All-" item uses value 0, the same value the report methods treat as "no
                // single course or batch". It is added before the loop so it is always the first
                // option.
                ddlCourse.Items.Add(new ListItem("-All-", "0"));

                foreach (DataRow dr in dtCourses.Rows)
                {
                    // One option per course row, with the name as the visible text and the id as
                    // the value that client script sends back to the report methods.
                    ListItem LstItm = new ListItem(dr["coursename"].ToString(), dr["courseid"].ToString());
                    // ListItem attributes are rendered onto the <option> tag, so client script can
                    // read the branch count of the chosen course without a server round trip.
                    LstItm.Attributes.Add("name", dr["noofbranches"].ToString());
                    ddlCourse.Items.Add(LstItm);
                }
            }
            // Changing the course runs the same _onCancelClick handler that every report's utility
            // buttons are wired to, so picking a new course resets whatever report is on screen.
            ddlCourse.Attributes.Add("onchange", "_onCancelClick()");
        }
    }
    #endregion
    /// <summary>
    /// This code is used to show list of dues filtering by Course and Batch
    /// </summary>
    /// <param name="courseId">course id</param>
    /// <param name="arrCourseId">courseids</param>
    /// <param name="arrCourseName">CourseNames</param>
    /// <param name="revenueId">revenu id of selected head</param>
    /// <param name="revenueHead">selected head</param>
    /// <param name="batch">batch</param>
    /// <returns></returns>
    #region AjaxMethods

    [AjaxMethod()]
    public string ShowDuesList(int courseId, int[] arrCourseId, string[] arrCourseName, int revenueId, string revenueHead, int batch,bool includdetained)
    {
        // Builds the course/batch abstract with one column per figure (actual, reimbursed, paid,
        // due). The outer loop walks arrCourseId and arrCourseName in parallel, so both arrays
        // must have the same length and order. The middle loop takes the batch/semester rows of
        // table 0 for that course, and the inner loop takes the seat-type rows of table 1 for each
        // batch. Totals are kept at three levels: subDues per batch, dues1 per course and gdues
        // for the whole report.
        StringBuilder htmlStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsDues = new DataSet();
        // A batch of 0 means all batches and uses the three-argument DAL overload. Any other batch
        // uses the six-argument overload, whose two ref results are not used afterwards in this
        // method.
        if (batch == 0)
        {
            dsDues = objAdmin.GetDuesList(courseId, revenueId,includdetained);
        }
        else
        {
            int branchcount = 0;
            int fillbranchcount = 0;
            dsDues = objAdmin.GetDuesList(courseId, revenueId, batch, ref branchcount, ref fillbranchcount,includdetained);
        }

        // Both tables are needed: table 0 supplies the batch/semester headings and table 1 the
        // seat-type rows. With fewer tables, the method returns only the error span and no report
        // markup.
        if (dsDues.Tables.Count >= 2)
        {
            DataTable dtCourseDues = dsDues.Tables[0];
            DataTable dtYearSeatDues = dsDues.Tables[1];
            htmlStr.Append("<div id='tblReport' style='background-color:White;width:1000px; overflow-x:scroll'>");
            // A revenue head of "-All-" leaves the "Of ..." part out of the title. Any other head
            // is upper-cased and HTML-encoded before it is inserted. The "as on" date is the
            // current UTC time converted to Indian time, with the time part dropped.
            htmlStr.Append(General.ReportHead("FEE DUES ABSTRACT " + (revenueHead == "-All-" ? "" : " Of " + HttpUtility.HtmlEncode(revenueHead.ToUpper())) + " AS ON " + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime().Date)));
            htmlStr.Append("<table width='95%' cellspacing='0' cellpadding='2'>");
            int gtotal = 0;
            // Shared layout for gdues, dues1 and subDues: 0 actual tuition, 1 actual other, 2 paid
            // tuition, 3 paid other, 4 tuition reimbursed (RAmount), 5 other reimbursed
            // (OthRAmount). The header order shown on screen is actual, reimbursed, paid, so the
            // totals rows print the indexes in the order 0,1,4,5,2,3.
            double[] gdues = new double[6];
            for (int i = 0; i < arrCourseId.Length; i++)
            {
                // Course-level totals and the student count are reset for each course, so every
                // course block reports only its own rows.
                double[] dues1 = new double[6];
                int courseTotal = 0;
                // The course name comes from the client array and is HTML-encoded. The batch, seat
                // type and scholarship values taken from the DataSet are written as they are.
                htmlStr.Append("<tr><td class='reportHeading1' colspan='11'>" + HttpUtility.HtmlEncode(arrCourseName[i]) + "</td></tr>");

                htmlStr.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder'>S.No</td><td class='cellBorder'>Batch</td><td class='cellBorder'>Seat Type</td><td class='cellBorder'>Scholarship</td><td class='cellBorder'>No.Of.Students</td>");

                // A revenue id of 0 is the all-heads view: each money heading spans two columns,
                // tuition and other. Any other id gives single columns, because only one fee kind
                // is shown.
                if (revenueId == 0)
                {
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Total Fee</td><td colspan='2' class='cellBorder'>Reimbursed Fee</td><td colspan='2' class='cellBorder'>Fees Paid</td><td colspan='2' class='cellBorder'>Fee Dues<br/>(From Students)</td>");
                }
                else
                {
                    htmlStr.Append("<td class='cellBorder'>Total Fee</td><td class='cellBorder'>Reimbursed Fee</td><td class='cellBorder'>Fee Paid </td><td class='cellBorder'>Fee Dues<br/>(From Students)</td>");

                }

                htmlStr.Append("</tr>");
                // The filter text is built from an integer, so it always parses. A course with no
                // rows in table 0 still gets its heading rows, and with batch 0 it gets a total
                // row of zeros.
                DataRow[] drCourse = dtCourseDues.Select("CourseId=" + arrCourseId[i]);
                foreach (DataRow dr in drCourse)
                {
                    // SemesterId and YearId go through Convert.ToInt16, so values above 32767
                    // throw an OverflowException rather than being truncated.
                    int sem = Convert.ToInt16(dr["SemesterId"]);
                    int yearid = Convert.ToInt16(dr["YearId"]);
                    double[] subDues = new double[6];
                    // Sub-heading row for one batch and semester. Only the all-heads view adds the
                    // second level of captions that splits each pair into tuition and other.
                    htmlStr.Append("<tr class='reportHeading2WithBackground'><td colspan='5' align='left' class='cellBorder'>" + dr["Batch"].ToString() + " Batch (" + dr["SemesterName"] + " )</td>");
                    if (revenueId == 0)
                    {
                        htmlStr.Append("<td class='cellBorder'>Tution Fee</td><td class='cellBorder'>Other Fees</td><td class='cellBorder'>Tution Reimbursed Fee</td><td class='cellBorder'>Other Reimbursed Fees</td><td class='cellBorder'>Tution Fee</td><td class='cellBorder'>Other Fees</td><td class='cellBorder'>Tution Fee</td><td class='cellBorder'>Other Fees</td>");

                    }
                    htmlStr.Append("</tr>");
                    // Seat-type rows are matched on SemesterId and Batch only, not on course id.
                    // Batch is inserted unquoted, so it must be numeric for the filter expression
                    // to parse.
                    DataRow[] drYearSeat = dtYearSeatDues.Select("SemesterId=" + sem + " And Batch=" + dr["Batch"].ToString());
                    // The serial number restarts at 1 for each batch block. BranchTotal collects
                    // that block's student count for its total row.
                    int sno = 1;
                    int BranchTotal = 0;
                    foreach (DataRow dRow in drYearSeat)
                    {
                        // SeatTypeID and Scholarship1 are read once per row because they go into
                        // the drill-down link arguments below.
                        int seattypeid = Convert.ToInt32(dRow["SeatTypeID"].ToString());
                        int Scholarship1 = Convert.ToInt32(dRow["Scholarship1"]);

                        htmlStr.Append("<tr align='left'>");
                        htmlStr.Append("<td class='cellBorder'>" + sno + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["Batch"].ToString() + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["SeatType"].ToString() + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["Scholarship"].ToString() + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + dRow["NoOfStudents"].ToString() + "</td>");
                        // Student counts use Int16 conversion, so a NoOfStudents value over 32767
                        // throws.
                        BranchTotal += Convert.ToInt16(dRow["NoOfStudents"]);

                        // Due from the student = actual minus reimbursed minus paid. For example,
                        // 50000 actual, 20000 reimbursed and 10000 paid give a tuition due of
                        // 20000. Neither ts nor os is floored here: the all-heads cells print them
                        // as computed, and the single-head cells below floor them at zero.
                        double ts = Convert.ToDouble(dRow["ActTutionFee"]) - Convert.ToDouble(dRow["RAmount"]) - Convert.ToDouble(dRow["PaidTutionFee"]);
                        double os = Convert.ToDouble(dRow["ActOtherFee"]) - Convert.ToDouble(dRow["OthRAmount"]) - Convert.ToDouble(dRow["PaidOtherFee"]);
                        // All-heads view: six plain amount cells, then two clickable due cells.
                        // The tuition due cell passes fee type 10 and the other-fee due cell
                        // passes fee type 0.
                        if (revenueId == 0)
                        {
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["ActTutionFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["ActOtherFee"]) + "</td>");

                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["RAmount"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["OthRAmount"]) + "</td>");

                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["PaidTutionFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["PaidOtherFee"]) + "</td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            // Link arguments in order: course id, branch 0, semester, seat type,
                            // fee type 10, year, scholarship flag and include-detained. This is
                            // the same order as the parameters of ShowDetailedReport.
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",10," + yearid + "" + ", " + Scholarship1);
                            // bool.ToString gives "True" or "False". Lower-casing turns it into a
                            // valid JavaScript boolean literal inside the onclick call.
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(ts) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",");
                            // Fee type 0 here marks the other-fee drill-down, as opposed to the 10
                            // used in the tuition cell just before it.
                            htmlStr.Append("0" + "," + yearid + "" + "," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(os) + "</span></td>");
                        }
                        else if (revenueId == 10) //show only tution fees
                        {
                            // Tuition-only view: actual, reimbursed and paid tuition, then a
                            // linked due cell. The due cell is clamped at zero, so an overpaid row
                            // shows 0 instead of a negative amount.
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["ActTutionFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["RAmount"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["PaidTutionFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'><u><b><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport( " + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",10,");
                            htmlStr.Append("" + yearid + "," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            // Example: actual 40000, reimbursed 30000, paid 15000 gives ts =
                            // -5000, which is displayed as 0.
                            htmlStr.Append(">" + General.IndianCultureAmount((ts >= 0 ? ts : 0)) + "</span></td>");
                        }
                        else
                        {
                            // Any other revenue id shows the other-fee columns. That id is passed
                            // through as the fee type of the link, so the detailed report is
                            // filtered to that head.
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["ActOtherFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["OthRAmount"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["PaidOtherFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport( " + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",");
                            htmlStr.Append("" + revenueId + "," + yearid + "," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            // The other-fee due is clamped at zero for display in the same way as
                            // the tuition-only view.
                            htmlStr.Append(">" + General.IndianCultureAmount((os >= 0 ? os : 0)) + "</span></td>");
                        }

                        htmlStr.Append("</tr>");

                        sno++;
                        // The raw column values are accumulated, not the clamped dues, and the
                        // batch due is recomputed from these sums. Example: two rows with ts of
                        // -5000 and 8000 show 0 and 8000 in the tuition-only view, but the batch
                        // due comes out as 3000.
                        subDues[0] += Convert.ToDouble(dRow["ActTutionFee"]);
                        subDues[1] += Convert.ToDouble(dRow["ActOtherFee"]);
                        subDues[2] += Convert.ToDouble(dRow["PaidTutionFee"]);
                        subDues[3] += Convert.ToDouble(dRow["PaidOtherFee"]);
                        subDues[4] += Convert.ToDouble(dRow["RAmount"]);
                        subDues[5] += Convert.ToDouble(dRow["OthRAmount"]);
                    }
                    // The batch's student count is added to the course count whether or not a
                    // course total row is printed later.
                    courseTotal += BranchTotal;

                    // Batch sums roll up into the course array index by index, keeping the
                    // six-slot layout described at gdues.
                    dues1[0] += subDues[0];
                    dues1[1] += subDues[1];
                    dues1[2] += subDues[2];
                    dues1[3] += subDues[3];
                    dues1[4] += subDues[4];
                    dues1[5] += subDues[5];
                    htmlStr.Append("<tr class='reportHeading2'>");
                    // The four blank cells line up under S.No, Batch, Seat Type and Scholarship,
                    // so the student count falls under No.Of.Students.
                    htmlStr.Append("<td colspan='4' class='cellBorder'>&nbsp;</td><td  align='right' class='cellBorder'>" + BranchTotal + "</td>");
                    double dues = 0;
                    if (revenueId == 0)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[0]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[1]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[4]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[5]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[2]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[3]) + "</td>");


                        // All-heads batch row: the tuition due is floored at zero, while the
                        // other-fee due two lines below is printed as computed, so it can be
                        // negative.
                        dues = subDues[0] - subDues[4] - subDues[2];
                        dues = dues >= 0 ? dues : 0;
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues) + "</td>");
                        dues = subDues[1] - subDues[5] - subDues[3];
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues) + "</td>");

                    }
                    else if (revenueId == 10) // fee dues
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[0]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[4]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[2]) + "</td>");
                        // In the tuition-only view the batch-level due is not floored, even though
                        // the row cells above it were. A negative batch sum therefore prints as
                        // negative.
                        dues = subDues[0] - subDues[4] - subDues[2];
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues) + "</td>");

                    }
                    else
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[1]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[5]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[3]) + "</td>");
                        // For any other revenue id, the batch due uses the other-fee slots 1, 5
                        // and 3, unfloored.
                        dues = subDues[1] - subDues[5] - subDues[3];
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues) + "</td>");
                    }
                    htmlStr.Append("</tr>");
                }
                // Course and grand totals appear only for the all-batches request. With a specific
                // batch, dues1 is never folded into gdues and the grand total block at the end is
                // skipped as well.
                if (batch == 0)
                {
                    htmlStr.Append("<tr class='reportHeading2'>");
                    htmlStr.Append("<td colspan='4' class='cellBorder'>" + HttpUtility.HtmlEncode(arrCourseName[i]) + " TOTAL</td><td align='right' class='cellBorder'>" + courseTotal + "</td>");
                    if (revenueId == 0)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[0]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[1]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[4]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[5]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[2]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[3]) + "</td>");
                        // Course dues are derived from the summed slots rather than by adding the
                        // batch due cells. As a result, the floor applied to batch tuition dues
                        // does not carry over to this row.
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[0] - dues1[4] - dues1[2]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[1] - dues1[5] - dues1[3]) + "</td>");

                    }
                    else if (revenueId == 10) // show only fee due
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[0]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[4]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[2]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[0] - dues1[4] - dues1[2]) + "</td>");
                    }
                    else
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[1]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[5]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[3]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[1] - dues1[5] - dues1[3]) + "</td>");
                    }


                    htmlStr.Append("</tr>");
                    // Course figures roll into the report-wide count and the six grand-total
                    // slots, only inside the batch == 0 branch.
                    gtotal += courseTotal;
                    gdues[0] += dues1[0];
                    gdues[1] += dues1[1];
                    gdues[2] += dues1[2];
                    gdues[3] += dues1[3];
                    gdues[4] += dues1[4];
                    gdues[5] += dues1[5];
                }


            }


            // A blank spacer row separates the last course block from the grand total.
            htmlStr.Append("<tr><td colspan='11'>&nbsp;</td></tr>");
            if (batch == 0)
            {
                htmlStr.Append("<tr class='reportHeading2'>");
                htmlStr.Append("<td colspan='4' class='cellBorder'>GRAND TOTAL</td><td align='right' class='cellBorder'>" + gtotal + "</td>");
                if (revenueId == 0)
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[4]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[5]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[2]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[3]) + "</td>");
                    // Grand dues are again computed from the summed slots: slot 0 minus 4 minus 2
                    // for tuition and slot 1 minus 5 minus 3 for other fees.
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0] - gdues[4] - gdues[2]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1] - gdues[5] - gdues[3]) + "</td>");
                }
                else if (revenueId == 10)
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[4]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[2]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0] - gdues[4] - gdues[2]) + "</td>");
                }
                else
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[5]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[3]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1] - gdues[5] - gdues[3]) + "</td>");
                }
                htmlStr.Append("</tr>");
            }

            // The utility buttons are wired to _onCancelClick, the same handler Page_Load attaches
            // to the course drop-down.
            htmlStr.Append("</table></div></br>.");
            htmlStr.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));


        }
        else
        {
            // Returned when the DataSet has fewer than two tables, so the client shows a message
            // in place of the report.
            htmlStr.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return htmlStr.ToString();

    }

    [AjaxMethod()]
    public string ShowDuesList_New(int courseId, int[] arrCourseId, string[] arrCourseName, int revenueId, string revenueHead, int batch, bool includdetained)
    {
        // Variant of ShowDuesList that splits every figure into a Student part and a Govt part and
        // keeps twelve accumulators instead of six. The data fetch, the course/batch/seat-type
        // nesting and the three levels of totals follow the same pattern. The header has three
        // rows: fee group, fee kind, then Student/Govt.
        StringBuilder htmlStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsDues = new DataSet();
        if (batch == 0)
        {
            dsDues = objAdmin.GetDuesList(courseId, revenueId, includdetained);
        }
        else
        {
            int branchcount = 0;
            int fillbranchcount = 0;
            dsDues = objAdmin.GetDuesList(courseId, revenueId, batch, ref branchcount, ref fillbranchcount, includdetained);
        }

        if (dsDues.Tables.Count >= 2)
        {
            DataTable dtCourseDues = dsDues.Tables[0];
            DataTable dtYearSeatDues = dsDues.Tables[1];
            htmlStr.Append("<div id='tblReport' style='background-color:White;width:800px;overflow-x:scroll'>");
            htmlStr.Append(General.ReportHead("FEE DUES ABSTRACT " + (revenueHead == "-All-" ? "" : " Of " + HttpUtility.HtmlEncode(revenueHead.ToUpper())) + " AS ON " + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime().Date)));
            htmlStr.Append("<table width='95%' cellspacing='0' cellpadding='2'>");
            int gtotal = 0;
            // Slot layout for the all-heads view: 0/1 committed tuition student/govt, 2/3
            // committed other, 4/5 paid tuition, 6/7 paid other, 8/9 tuition due, 10/11 other due.
            // For a single head only slots 0 to 5 are used: committed, paid and due, each as
            // student then govt.
            double[] gdues = new double[12];
            for (int i = 0; i < arrCourseId.Length; i++)
            {
                double[] dues1 = new double[12];
                int courseTotal = 0;
                htmlStr.Append("<tr><td class='reportHeading1' colspan='11'>" + HttpUtility.HtmlEncode(arrCourseName[i]) + "</td></tr>");

                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td class='cellBorder'>S.No</td>");
                htmlStr.Append("<td class='cellBorder'>Batch</td>");
                htmlStr.Append("<td class='cellBorder'>Seat Type</td>");
                htmlStr.Append("<td class='cellBorder'>Scholarship</td>");
                htmlStr.Append("<td class='cellBorder'>No.Of.Students</td>");

                // The all-heads view needs four columns per group (tuition student/govt and other
                // student/govt), so each group heading spans 4. A single head needs two, student
                // and govt.
                if (revenueId == 0)
                {
                    htmlStr.Append("<td colspan='4' class='cellBorder'>Committed Fee</td>");
                    htmlStr.Append("<td colspan='4' class='cellBorder'>Fee Paid</td>");
                    htmlStr.Append("<td colspan='4' class='cellBorder'>Fee Due</td>");
                }
                else
                {
                    htmlStr.Append("<td class='cellBorder' colspan='2'>Committed</td>");
                    htmlStr.Append("<td class='cellBorder' colspan='2'>Fee Paid</td>");
                    htmlStr.Append("<td class='cellBorder' colspan='2'>Fee Due </td>");
                }

                htmlStr.Append("</tr>");
                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td colspan='5'>&nbsp;</td>");
                // Second header row. The all-heads view names Tuition and Other under each group,
                // while a single head puts the Student/Govt captions here directly.
                if(revenueId == 0)
                {
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Tuition</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Other</td>");

                    htmlStr.Append("<td colspan='2' class='cellBorder'>Tuition</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Other</td>");

                    htmlStr.Append("<td colspan='2' class='cellBorder'>Tuition</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Other</td>");
                }
                else
                {
                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");
                }

                htmlStr.Append("</tr>");
                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td colspan='5'>&nbsp;</td>");
                // Third header row. Only the all-heads view has Student/Govt captions at this
                // level; a single head fills the row with blank cells so every row has the same
                // width.
                if (revenueId == 0)
                {
                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");
                }
                else
                {
                    htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                    htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");

                    htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                    htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");

                    htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                    htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                }
                htmlStr.Append("</tr>");

                DataRow[] drCourse = dtCourseDues.Select("CourseId=" + arrCourseId[i]);
                foreach (DataRow dr in drCourse)
                {
                    int sem = Convert.ToInt16(dr["SemesterId"]);
                    int yearid = Convert.ToInt16(dr["YearId"]);
                    double[] subDues = new double[12];
                    htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                    // The batch heading spans the whole row: 5 descriptive columns plus 12 money
                    // columns gives 17, or plus 6 gives 11.
                    htmlStr.Append("<td colspan='" + (revenueId == 0 ? "17" : "11") + "' align='left' class='cellBorder'>" + dr["Batch"].ToString() + " Batch (" + dr["SemesterName"] + " )</td>");
                    htmlStr.Append("</tr>");
                    DataRow[] drYearSeat = dtYearSeatDues.Select("SemesterId=" + sem + " And Batch=" + dr["Batch"].ToString());
                    int sno = 1;
                    int BranchTotal = 0;
                    foreach (DataRow dRow in drYearSeat)
                    {
                        int seattypeid = Convert.ToInt32(dRow["SeatTypeID"].ToString());
                        int Scholarship1 = Convert.ToInt32(dRow["Scholarship1"]);

                        htmlStr.Append("<tr align='left'>");
                        htmlStr.Append("<td class='cellBorder'>" + sno + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["Batch"].ToString() + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["SeatType"].ToString() + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["Scholarship"].ToString() + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + dRow["NoOfStudents"].ToString() + "</td>");
                        BranchTotal += Convert.ToInt16(dRow["NoOfStudents"]);
                        // Payable and refund are reused for four amount pairs in turn. ts/os
                        // follow the student dues and tsp/osp the government dues as the paid
                        // amounts are subtracted.
                        double Payable = 0;
                        double refund = 0;
                        double ts = 0;
                        double os = 0;
                        double tsp = 0;
                        double osp = 0;
                        if (revenueId == 0)
                        {
                            Payable = Convert.ToDouble(dRow["ActTutionFee"]);
                            refund = Convert.ToDouble(dRow["RAmount"]);
                            // Split rule: when the amount is at least the reimbursed part, the
                            // student share is the difference, otherwise the whole amount is
                            // shown. Example: 60000 actual tuition with 40000 reimbursed shows
                            // 20000 student and 40000 govt; with 70000 reimbursed it shows 60000
                            // student and 70000 govt.
                            if (Payable >= refund)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable - refund, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(refund, false) + "</td>");
                            // The student due starts at the student committed share and the
                            // government due at the reimbursed amount. The paid pair below is then
                            // subtracted from each.
                            ts = Payable >= refund ? Payable - refund : Payable;
                            tsp = refund;
                            subDues[0] += ts;
                            subDues[1] += refund;

                            Payable = Convert.ToDouble(dRow["ActOtherFee"]);
                            refund = Convert.ToDouble(dRow["OthRAmount"]);
                            if (Payable >= refund)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable - refund, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(refund, false) + "</td>");

                            os = Payable >= refund ? Payable - refund : Payable;
                            osp = refund;
                            subDues[2] += os;
                            subDues[3] += refund;


                            // Payments use the same split, with paidscholartuition as the
                            // government part. Continuing the example: 25000 paid with 15000 from
                            // scholarship gives a student paid of 10000, so ts = 20000 - 10000 =
                            // 10000 and tsp = 40000 - 15000 = 25000.
                            Payable = Convert.ToDouble(dRow["PaidTutionFee"]);
                            refund = Convert.ToDouble(dRow["paidscholartuition"]);
                            if (Payable >= refund)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable - refund, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(refund, false) + "</td>");
                            ts -= Payable >= refund ? Payable - refund : Payable;
                            tsp -= refund;
                            // The student paid share is recomputed with the same conditional
                            // rather than stored, so the slot always matches the value subtracted
                            // from ts one line above.
                            subDues[4] += Payable >= refund ? Payable - refund : Payable;
                            subDues[5] += refund;


                            Payable = Convert.ToDouble(dRow["PaidOtherFee"]);
                            // Other-fee payments are split with paidscholarother as the government
                            // part and reduce os and osp the same way.
                            refund = Convert.ToDouble(dRow["paidscholarother"]);
                            if (Payable >= refund)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable - refund, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(refund, false) + "</td>");
                            os -= Payable >= refund ? Payable - refund : Payable;
                            osp -= refund;
                            subDues[6] += Payable >= refund ? Payable - refund : Payable;
                            subDues[7] += refund;

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            // Tuition student due link: fee type 10 and scholarship 0.
                            // ShowDetailedReport reads scholar 0 as the non-scholarship list.
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",10,");
                            htmlStr.Append("" + yearid + ",0");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(ts, false) + "</span></td>");

                            // A negative student tuition due, meaning the student paid more than
                            // the student share, is taken off the government tuition due. Example:
                            // ts = -3000 and tsp = 25000 makes tsp 22000. No such step is applied
                            // to the other-fee dues.
                            if (ts < 0)
                            {
                                tsp += ts;
                            }

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + arrCourseId[i] + ",0," + sem);
                            htmlStr.Append("," + seattypeid + ",10");
                            // The government tuition cell passes scholarship 1, which
                            // ShowDetailedReport reads as the scholarship list.
                            htmlStr.Append("," + yearid + ",1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(tsp, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",0,");
                            // The other-fee student cell passes scholarship -1. ShowDetailedReport
                            // sends any value other than 0 or 1 to its all-students overload.
                            htmlStr.Append("" + yearid + ",-1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(os, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + arrCourseId[i] + ",0," + sem);
                            htmlStr.Append("," + seattypeid + ",0");
                            htmlStr.Append("," + yearid + ",1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(osp, false) + "</span></td>");

                            // The row cells above show ts, tsp, os and osp as computed, including
                            // negatives, but only non-negative parts go into the due totals. A row
                            // showing -3000 adds 0 to slot 8.
                            subDues[8] += ((ts < 0) ? 0 : ts);
                            subDues[9] += ((tsp < 0) ? 0 : tsp);
                            subDues[10] += ((os < 0) ? 0 : os);
                            subDues[11] += ((osp < 0) ? 0 : osp);
                        }
                        else if (revenueId == 10) //show only tution fees
                        {
                            // Tuition-only view: the same split of committed and paid tuition into
                            // student and govt, with results in slots 0 to 5. There is no zero
                            // floor and no transfer of student overpayment to the government due.
                            Payable = Convert.ToDouble(dRow["ActTutionFee"]);
                            refund = Convert.ToDouble(dRow["RAmount"]);
                            if (Payable >= refund)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable - refund, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(refund, false) + "</td>");
                            ts = Payable >= refund ? Payable - refund : Payable;
                            tsp = refund;
                            subDues[0] += ts;
                            subDues[1] += refund;

                            Payable = Convert.ToDouble(dRow["PaidTutionFee"]);
                            refund = Convert.ToDouble(dRow["paidscholartuition"]);
                            if (Payable >= refund)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable - refund, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(refund, false) + "</td>");
                            ts -= Payable >= refund ? Payable - refund : Payable;
                            tsp -= refund;
                            subDues[2] += Payable >= refund ? Payable - refund : Payable;
                            subDues[3] += refund;

                            htmlStr.Append("<td align='right' class='cellBorder'>" + "<u><b><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport( " + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",10,");
                            // Both tuition-only due links pass fee type 10. The student cell sends
                            // scholarship 0 and the govt cell sends 1.
                            htmlStr.Append("" + yearid + ",0");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">" + General.IndianCultureAmount(ts, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'>" + "<u><b><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport( " + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",10,");
                            htmlStr.Append("" + yearid + ",1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">" + General.IndianCultureAmount(tsp, false) + "</span></td>");

                            // Due slots 4 and 5 receive ts and tsp unclamped, so a negative row
                            // due lowers the batch total.
                            subDues[4] += ts;
                            subDues[5] += tsp;
                        }
                        else
                        {
                            // Any other revenue id: the other-fee pair with OthRAmount and
                            // paidscholarother, using the same slots 0 to 5 as the tuition-only
                            // view. The links pass fee type 0 rather than the revenue id.
                            Payable = Convert.ToDouble(dRow["ActOtherFee"]);
                            refund = Convert.ToDouble(dRow["OthRAmount"]);
                            if (Payable >= refund)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable - refund, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(refund, false) + "</td>");

                            os = Payable >= refund ? Payable - refund : Payable;
                            osp = refund;
                            subDues[0] += os;
                            subDues[1] += refund;

                            Payable = Convert.ToDouble(dRow["PaidOtherFee"]);
                            refund = Convert.ToDouble(dRow["paidscholarother"]);
                            if (Payable >= refund)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable - refund, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Payable, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(refund, false) + "</td>");

                            os -= Payable >= refund ? Payable - refund : Payable;
                            osp -= refund;
                            subDues[2] += Payable >= refund ? Payable - refund : Payable;
                            subDues[3] += refund;

                            htmlStr.Append("<td align='right' class='cellBorder'>" + "<u><b><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport( " + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",0,");
                            // Other-fee student link with scholarship -1, which ShowDetailedReport
                            // sends to its all-students overload; the govt link below uses 1.
                            htmlStr.Append("" + yearid + ",-1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">" + General.IndianCultureAmount(os, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'>" + "<u><b><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport( " + arrCourseId[i] + ",0," + sem + "," + seattypeid + ",0,");
                            htmlStr.Append("" + yearid + ",1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">" + General.IndianCultureAmount(osp, false) + "</span></td>");

                            subDues[4] += os;
                            subDues[5] += osp;
                        }
                        htmlStr.Append("</tr>");

                        sno++;
                        
                    }
                    courseTotal += BranchTotal;

                    // All twelve slots roll up even for a single head. Slots 6 to 11 stay zero
                    // there, so the extra additions do not change anything.
                    dues1[0] += subDues[0];
                    dues1[1] += subDues[1];
                    dues1[2] += subDues[2];
                    dues1[3] += subDues[3];
                    dues1[4] += subDues[4];
                    dues1[5] += subDues[5];
                    dues1[6] += subDues[6];
                    dues1[7] += subDues[7];
                    dues1[8] += subDues[8];
                    dues1[9] += subDues[9];
                    dues1[10] += subDues[10];
                    dues1[11] += subDues[11];

                    htmlStr.Append("<tr class='reportHeading2'>");
                    htmlStr.Append("<td colspan='4' class='cellBorder'>&nbsp;</td><td  align='right' class='cellBorder'>" + BranchTotal + "</td>");
                    // The all-heads batch row prints the twelve slots in storage order, which
                    // matches the header column order, unlike ShowDuesList's reordering.
                    if (revenueId == 0)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[0], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[1], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[2], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[3], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[4], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[5], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[6], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[7], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[8], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[9], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[10], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[11], false) + "</td>");
                       
                    }
                    else
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[0], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[1], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[2], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[3], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[4], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subDues[5], false) + "</td>");
                    }
                    htmlStr.Append("</tr>");
                }
                // As in ShowDuesList, course and grand totals are written only when all batches
                // were requested.
                if (batch == 0)
                {
                    htmlStr.Append("<tr class='reportHeading2'>");
                    htmlStr.Append("<td colspan='4' class='cellBorder'>" + HttpUtility.HtmlEncode(arrCourseName[i]) + " TOTAL</td><td align='right' class='cellBorder'>" + courseTotal + "</td>");
                    if (revenueId == 0)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[0], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[1], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[2], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[3], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[4], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[5], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[6], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[7], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[8], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[9], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[10], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[11], false) + "</td>");
                    }
                    else 
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[0], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[1], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[2], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[3], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[4], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues1[5], false) + "</td>");
                    }
                    htmlStr.Append("</tr>");
                    gtotal += courseTotal;
                    gdues[0] += dues1[0];
                    gdues[1] += dues1[1];
                    gdues[2] += dues1[2];
                    gdues[3] += dues1[3];
                    gdues[4] += dues1[4];
                    gdues[5] += dues1[5];
                    gdues[6] += dues1[6];
                    gdues[7] += dues1[7];
                    gdues[8] += dues1[8];
                    gdues[9] += dues1[9];
                    gdues[10] += dues1[10];
                    gdues[11] += dues1[11];
                }

            }
            // No spacer row is written before the grand total here, unlike ShowDuesList.
            if (batch == 0)
            {
                htmlStr.Append("<tr class='reportHeading2'>");
                htmlStr.Append("<td colspan='4' class='cellBorder'>GRAND TOTAL</td><td align='right' class='cellBorder'>" + gtotal + "</td>");
                if (revenueId == 0)
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[2], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[3], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[4], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[5], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[6], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[7], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[8], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[9], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[10], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[11], false) + "</td>");
                    
                }
                else
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[2], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[3], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[4], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[5], false) + "</td>");
                }
                htmlStr.Append("</tr>");
            }

            htmlStr.Append("</table></div></br>.");
            htmlStr.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        else
        {
            htmlStr.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return htmlStr.ToString();

    }

    /// <summary>
    /// This code is used to get list of revenue heads
    /// </summary>
    /// <returns></returns>
    [AjaxMethod()]
    public string ShowRevenueHeads()
    {
        // Delegates to General.ShowRevenueHeads and returns its markup unchanged.
        General objGen = new General();
        return objGen.ShowRevenueHeads();
    }

    /// <summary>
    /// This method is used to get Batch in selected courseid
    /// </summary>
    /// <param name="courseId">course id</param>
    /// <returns></returns>
    [AjaxMethod()]
    public string FillBatches(int courseId)
    {
        // Returns markup for a batch <select> that replaces the one on the page. Its "-All-"
        // option has value 0, the batch value the dues methods treat as all batches.
        StringBuilder htmlstr = new StringBuilder();
        // The select is disabled only when courseId is exactly 0. A negative id also skips the
        // query below but leaves the select enabled with just "-All-".
        htmlstr.Append("<select id='ddlBatch'  " + (courseId == 0 ? "disabled='disabled'" : "") + " style='width:25%' >" + "<option value='0'>-All-</option>");
        if (courseId > 0)
        {
            objAdmin = new CAPAdminDAL();
            // The semester rows of the course supply both the batch values and the semester names
            // used as option tooltips.
            DataTable dtBatch = objAdmin.getSemesters(courseId);

            foreach (DataRow dr in dtBatch.Rows)
            {
                string temp = dr["Batch"].ToString();
                // Empty and "0" batches are skipped so that "-All-" stays the only option with
                // value 0. Repeated batch values in the rows would each get their own option.
                if (temp != "" && temp != "0")
                {
                    htmlstr.Append("<option value='" + temp + "' title='" + dr["SemesterName"].ToString() + "'>" + temp + "</option>");
                }
            }
        }
        htmlstr.Append("</select>");
        return htmlstr.ToString();
    }

    /// <summary>
    /// This method is used to get branch wise list
    /// </summary>
    /// <param name="courseId">course id</param>
    /// <param name="revenueId">revenu id</param>
    /// <param name="batch">select batch</param>
    /// <param name="courseName">course name </param>
    /// <param name="revenueHead">revenue head</param>
    /// <returns></returns>
    [AjaxMethod()]
    public string ShowBranchesDuesList(int courseId, int revenueId, int batch, string courseName, string revenueHead, bool includdetained)
    {
        // Branch-wise abstract for one course and one batch, in the six-column style of
        // ShowDuesList. Table 0 holds one row per branch and table 1 the seat-type rows, matched
        // by BranchId. The two ref results from the DAL are used as the semester and year in every
        // drill-down link, so all links in this report share one semester and year.
        StringBuilder htmlStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        int semesterId = 0;
        int yearId = 0;
        // The same six-argument overload ShowDuesList calls, but here its ref outputs are kept and
        // reused as link arguments.
        DataSet dsDues = objAdmin.GetDuesList(courseId, revenueId, batch, ref semesterId, ref yearId, includdetained);
        if (dsDues != null && dsDues.Tables.Count >= 2)
        {
            DataTable dtCourseDues = dsDues.Tables[0];
            DataTable dtYearSeatDues = dsDues.Tables[1];

            // When table 1 has no seat-type rows, the method returns "No data found" rather than
            // an empty table.
            if (dtYearSeatDues.Rows.Count > 0)
            {
                htmlStr.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                // This report checks for a revenue head of "-" to leave out the "Of ..." part,
                // whereas ShowDuesList checks for "-All-".
                htmlStr.Append(General.ReportHead(HttpUtility.HtmlEncode(courseName) + ", " + batch + " DUES ABSTRACT " + (revenueHead == "-" ? "" : (" Of " + HttpUtility.HtmlEncode(revenueHead.ToUpper())))));
                htmlStr.Append("<table width='95%'  cellspacing='0' cellpadding='2'>");
                htmlStr.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder'>S.No</td><td class='cellBorder'>Batch</td><td class='cellBorder'>Seat Type</td><td class='cellBorder'>Scholarship</td><td class='cellBorder'>No.Of.Students</td>");

                if (revenueId == 0)
                {
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Total Fee</td><td colspan='2' class='cellBorder'> Reimbursed Fee</td><td colspan='2' class='cellBorder'>Fees Paid </td><td colspan='2' class='cellBorder'>Fee Dues<br/>(From Students)</td>");
                }
                else
                {
                    htmlStr.Append("<td class='cellBorder'>Total Fee</td><td class='cellBorder'>Reimbursed Fee</td><td class='cellBorder'>Fees Paid</td><td class='cellBorder'>Fee Dues<br/>(From Students)</td>");
                }

                htmlStr.Append("</tr>");
                int gtotal = 0;
                // Same six-slot layout as in ShowDuesList: 0/1 actual tuition/other, 2/3 paid, 4/5
                // reimbursed.
                double[] gdues = new double[6];
                foreach (DataRow dr in dtCourseDues.Rows)
                {
                    double[] dues = new double[6];
                    // BranchId uses Int16 conversion, so ids above 32767 throw.
                    int BranchId = Convert.ToInt16(dr["BranchId"]);
                    htmlStr.Append("<tr class='reportHeading2WithBackground'><td colspan='5' align='left' class='cellBorder'>" + dr["Branch"].ToString() + "</td>");
                    if (revenueId == 0)
                    {
                        htmlStr.Append("<td class='cellBorder'>Tution Fee</td><td class='cellBorder'>Other Fees</td><td class='cellBorder'>Tution Fee</td><td class='cellBorder'>Other Fees</td><td class='cellBorder'>Tution Fee</td><td class='cellBorder'>Other Fees</td><td class='cellBorder'>Tution Fee</td><td class='cellBorder'>Other Fees</td>");
                    }
                    htmlStr.Append("</tr>");
                    // Seat-type rows of one branch. The filter is built from the branch id's text
                    // and has no batch or semester condition; the DAL call above already scoped
                    // the data to the chosen batch.
                    DataRow[] drYearSeat = dtYearSeatDues.Select("BranchId=" + dr["BranchId"].ToString());
                    int sno = 1;
                    int BranchTotal = 0;
                    foreach (DataRow dRow in drYearSeat)
                    {
                        int Scholarship1 = Convert.ToInt32(dRow["Scholarship1"]);
                        int SeatType = Convert.ToInt32(dRow["SeatTypeId"]);
                        htmlStr.Append("<tr class='reportData1' align='left'>");
                        htmlStr.Append("<td class='cellBorder'>" + sno + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["Batch"].ToString() + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["SeatType"].ToString() + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["Scholarship"].ToString() + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + dRow["NoOfStudents"].ToString() + "</td>");
                        BranchTotal += Convert.ToInt16(dRow["NoOfStudents"]);
                        // As in ShowDuesList, due = actual - reimbursed - paid. In this method no
                        // view clamps the row due at zero, so an overpaid row shows a negative
                        // amount.
                        double ts = Convert.ToDouble(dRow["ActTutionFee"]) - Convert.ToDouble(dRow["RAmount"]) - Convert.ToDouble(dRow["PaidTutionFee"]);
                        double os = Convert.ToDouble(dRow["ActOtherFee"]) - Convert.ToDouble(dRow["OthRAmount"]) - Convert.ToDouble(dRow["PaidOtherFee"]);
                        if (revenueId == 0)
                        {
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["ActTutionFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["ActOtherFee"]) + "</td>");

                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["RAmount"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["OthRAmount"]) + "</td>");

                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["PaidTutionFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["PaidOtherFee"]) + "</td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            // Branch drill-down links pass the real BranchId plus the semester and
                            // year returned by the DAL, whereas the course abstract passes branch
                            // 0.
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append(", " + SeatType + ",10," + yearId);//10 - Show tution fee only
                            htmlStr.Append("," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(ts) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append("," + SeatType + ",0," + yearId);
                            htmlStr.Append(",");
                            htmlStr.Append(Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(os) + "</span></td>");
                        }
                        else if (revenueId == 10) //show only tution fees
                        {
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["ActTutionFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["RAmount"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["PaidTutionFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append("," + SeatType + ",10," + yearId);//10 - Show tution fee only
                            htmlStr.Append("," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">" + General.IndianCultureAmount(ts) + "</span></td>");
                        }
                        else
                        {
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["ActOtherFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["OthRAmount"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dRow["PaidOtherFee"]) + "</td>");
                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            // For any other head, the revenue id itself is sent as the fee type,
                            // so the detailed report shows that head's students.
                            htmlStr.Append("," + SeatType + "," + revenueId + "," + yearId);
                            htmlStr.Append("," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">" + General.IndianCultureAmount(os) + "</span></td>");
                        }
                        htmlStr.Append("</tr>");

                        dues[0] += Convert.ToDouble(dRow["ActTutionFee"]);
                        dues[1] += Convert.ToDouble(dRow["ActOtherFee"]);
                        dues[2] += Convert.ToDouble(dRow["PaidTutionFee"]);
                        dues[3] += Convert.ToDouble(dRow["PaidOtherFee"]);
                        // The column name here differs only in case from RAmount above. DataRow
                        // lookup by name falls back to a case-insensitive match, so both read the
                        // same column.
                        dues[4] += Convert.ToDouble(dRow["Ramount"]);
                        dues[5] += Convert.ToDouble(dRow["OthRAmount"]);

                        sno++;
                    }
                    htmlStr.Append("<tr class='reportHeading2'>");
                    // Branch totals row. Its dues are derived from the summed slots and are not
                    // floored.
                    htmlStr.Append("<td colspan='4' align='right' class='cellBorder'> " + dr["Branch"].ToString() + " TOTALS</td><td  align='right' class='cellBorder'>" + BranchTotal + "</td>");

                    gtotal += BranchTotal;
                    if (revenueId == 0)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[0]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[1]) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[4]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[5]) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[2]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[3]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[0] - dues[4] - dues[2]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[1] - dues[5] - dues[3]) + "</td>");
                    }
                    else if (revenueId == 10)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[0]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[4]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[2]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[0] - dues[4] - dues[2]) + "</td>");
                    }
                    else
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[1]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[5]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[3]) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[1] - dues[5] - dues[3]) + "</td>");
                    }
                    htmlStr.Append("</tr>");

                    gdues[0] += dues[0];
                    gdues[1] += dues[1];
                    gdues[2] += dues[2];
                    gdues[3] += dues[3];
                    gdues[4] += dues[4];
                    gdues[5] += dues[5];
                }
                // Spacer and grand total. Unlike ShowDuesList, the grand total is written
                // regardless of batch, since this report always covers one batch.
                htmlStr.Append("<tr><td colspan='11' >&nbsp;</td></tr>");
                htmlStr.Append("<tr class='reportHeading2'>");
                htmlStr.Append("<td colspan='4' class='cellBorder'>GRAND TOTAL</td><td align='right' class='cellBorder'>" + gtotal + "</td>");
                if (revenueId == 0)
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[4]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[5]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[2]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[3]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0] - gdues[4] - gdues[2]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1] - gdues[5] - gdues[3]) + "</td>");
                }
                else if (revenueId == 10)
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[4]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[2]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0] - gdues[4] - gdues[2]) + "</td>");
                }
                else
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[5]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[3]) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1] - gdues[5] - gdues[3]) + "</td>");
                }
                htmlStr.Append("</tr>");
                htmlStr.Append("</table></div></br>");

                htmlStr.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));

            }
            else
            {
                htmlStr.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            htmlStr.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return htmlStr.ToString();
    }

    [AjaxMethod()]
    public string ShowBranchesDuesList_New(int courseId, int revenueId, int batch, string courseName, string revenueHead, bool includdetained)
    {
        // Branch-wise variant with the Student/Govt split and twelve slots, like ShowDuesList_New.
        // It differs in three ways: there is no transfer of student overpayment to the government
        // due, the due slots 8 to 11 take values unclamped, and several links pass the row's
        // scholarship flag instead of a fixed 0 or 1.
        StringBuilder htmlStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        int semesterId = 0;
        int yearId = 0;
        DataSet dsDues = objAdmin.GetDuesList(courseId, revenueId, batch, ref semesterId, ref yearId, includdetained);
        if (dsDues != null && dsDues.Tables.Count >= 2)
        {
            DataTable dtCourseDues = dsDues.Tables[0];
            DataTable dtYearSeatDues = dsDues.Tables[1];

            if (dtYearSeatDues.Rows.Count > 0)
            {
                htmlStr.Append("<div id='tblReport' style='background-color:White;width:800px; overflow-x:scroll'>");
                htmlStr.Append(General.ReportHead(HttpUtility.HtmlEncode(courseName) + ", " + batch + " DUES ABSTRACT " + (revenueHead == "-" ? "" : (" Of " + HttpUtility.HtmlEncode(revenueHead.ToUpper())))));
                htmlStr.Append("<table width='95%'  cellspacing='0' cellpadding='2'>");

                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td class='cellBorder'>S.No</td>");
                htmlStr.Append("<td class='cellBorder'>Batch</td>");
                htmlStr.Append("<td class='cellBorder'>Seat Type</td>");
                htmlStr.Append("<td class='cellBorder'>Scholarship</td>");
                htmlStr.Append("<td class='cellBorder'>No.Of.Students</td>");

                // Same column plan as ShowDuesList_New but with the group captions Payable, Paid
                // and Due.
                if (revenueId == 0)
                {
                    htmlStr.Append("<td colspan='4' class='cellBorder'>Payable</td>");                    
                    htmlStr.Append("<td colspan='4' class='cellBorder'>Paid</td>");
                    htmlStr.Append("<td colspan='4' class='cellBorder'>Due</td>");
                }
                else
                {
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Payable</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Paid</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Due</td>");
                }

                htmlStr.Append("</tr>");
                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td colspan='5'>&nbsp;</td>");
                if (revenueId == 0)
                {
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Tuition</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Other</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Tuition</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Other</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Tuition</td>");
                    htmlStr.Append("<td colspan='2' class='cellBorder'>Other</td>");
                }
                else
                {
                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");
                }

                htmlStr.Append("</tr>");
                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td colspan='5'>&nbsp;</td>");
                if (revenueId == 0)
                {
                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");

                    htmlStr.Append("<td class='cellBorder'>Student</td>");
                    htmlStr.Append("<td class='cellBorder'>Govt</td>");
                }
                else
                {
                    htmlStr.Append("<td class='cellBorder'></td>");
                    htmlStr.Append("<td class='cellBorder'></td>");
                    htmlStr.Append("<td class='cellBorder'></td>");
                    htmlStr.Append("<td class='cellBorder'></td>");
                    htmlStr.Append("<td class='cellBorder'></td>");
                    htmlStr.Append("<td class='cellBorder'></td>");
                }

                htmlStr.Append("</tr>");


                int gtotal = 0;
                double[] gdues = new double[12];
                foreach (DataRow dr in dtCourseDues.Rows)
                {
                    double[] dues = new double[12];
                    int BranchId = Convert.ToInt16(dr["BranchId"]);
                    htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                    // The branch heading spans all columns: 17 for the twelve-column view and 11
                    // for the six-column one.
                    htmlStr.Append("<td class='cellBorder' colspan='" + (revenueId == 0 ? "17" : "11") + "' align='left'>" + dr["Branch"].ToString() + "</td>");
                    htmlStr.Append("</tr>");
                    DataRow[] drYearSeat = dtYearSeatDues.Select("BranchId=" + dr["BranchId"].ToString());
                    int sno = 1;
                    int BranchTotal = 0;
                    foreach (DataRow dRow in drYearSeat)
                    {
                        int Scholarship1 = Convert.ToInt32(dRow["Scholarship1"]);
                        int SeatType = Convert.ToInt32(dRow["SeatTypeId"]);
                        htmlStr.Append("<tr class='reportData1' align='left'>");
                        htmlStr.Append("<td class='cellBorder'>" + sno + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["Batch"].ToString() + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["SeatType"].ToString() + "</td>");
                        htmlStr.Append("<td class='cellBorder'>" + dRow["Scholarship"].ToString() + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + dRow["NoOfStudents"].ToString() + "</td>");
                        BranchTotal += Convert.ToInt16(dRow["NoOfStudents"]);
                        // tp/tr hold each amount and its government part in turn. ts, tsp, os and
                        // osp follow the running student and government dues for the row.
                        double tp = 0, tr = 0;
                        double ts = 0;
                        double os = 0;
                        double tsp = 0;
                        double osp = 0;
                        if (revenueId == 0)
                        {
                            tp = Convert.ToDouble(dRow["ActTutionFee"]);
                            tr =Convert.ToDouble(dRow["RAmount"]);
                            
                            // Same split rule as in ShowDuesList_New: if the amount is at least
                            // the government part, the student share is the difference; otherwise
                            // the full amount is shown and counted.
                            if (tp >= tr)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp - tr, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tr, false) + "</td>");
                            ts = tp >= tr ? tp - tr : tp;
                            tsp = tr;
                            dues[0] += ts;
                            dues[1] += tr;
                            

                            tp = Convert.ToDouble(dRow["ActOtherFee"]);
                            tr = Convert.ToDouble(dRow["OthRAmount"]);
                            if (tp >= tr)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp - tr, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tr, false) + "</td>");
                            
                            os = tp >= tr ? tp - tr : tp;
                            osp = tr;
                            dues[2] += os;
                            dues[3] += tr;

                            tp = Convert.ToDouble(dRow["PaidTutionFee"]);
                            tr = Convert.ToDouble(dRow["paidscholartuition"]);
                            if (tp >= tr)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp - tr, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tr, false) + "</td>");
                            // Subtracting the split payment gives the remaining dues. Example:
                            // committed student 20000 and paid student 12000 give ts = 8000.
                            ts-= (tp >= tr ? tp - tr : tp);
                            tsp-=tr;
                            dues[4] += (tp >= tr ? tp - tr : tp);
                            dues[5] += tr;

                            tp = Convert.ToDouble(dRow["PaidOtherFee"]);
                            tr = Convert.ToDouble(dRow["paidscholarother"]);
                            if (tp >= tr)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp - tr,false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tr, false) + "</td>");
                            os -= (tp >= tr ? tp - tr : tp);
                            osp -= tr;
                            dues[6] += (tp >= tr ? tp - tr : tp);
                            dues[7] += tr;

                            // Row dues go into the totals as they are, so a negative due on one
                            // row offsets positive dues on other rows in the branch and grand
                            // totals.
                            dues[8] += ts;
                            dues[9] += tsp;
                            dues[10] += os;
                            dues[11] += osp;

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append(", " + SeatType + ",10," + yearId);//10 - Show tution fee only
                            htmlStr.Append("," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(ts, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            // The government tuition cell uses fee type 10 but passes the row's
                            // Scholarship1 value rather than 1, so it opens the same student list
                            // as the row's scholarship category.
                            htmlStr.Append(", " + SeatType + ",10," + yearId);
                            htmlStr.Append(",");
                            htmlStr.Append(Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(tsp, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append(", " + SeatType + ",0," + yearId);
                            // The other-fee student cell passes scholarship -1, which leads
                            // ShowDetailedReport to its all-students overload.
                            htmlStr.Append(",-1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(os, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append(", " + SeatType + ",0," + yearId);
                            htmlStr.Append(",");
                            htmlStr.Append(Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(osp, false) + "</span></td>");
                        }
                        else if (revenueId == 10) //show only tution fees
                        {
                            // Tuition-only view: both due links pass fee type 10 and the row's
                            // scholarship flag, and slots 4 and 5 take the unclamped dues.
                            tp = Convert.ToDouble(dRow["ActTutionFee"]);
                            tr = Convert.ToDouble(dRow["RAmount"]);
                            if (tp >= tr)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp - tr, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tr, false) + "</td>");
                            ts = tp >= tr ? tp - tr : tp;
                            tsp = tr;
                            dues[0] += ts;
                            dues[1] += tr;
                            
                            tp = Convert.ToDouble(dRow["PaidTutionFee"]);
                            tr = Convert.ToDouble(dRow["paidscholartuition"]);
                            if (tp >= tr)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp - tr, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tr, false) + "</td>");
                            ts -= (tp >= tr ? tp - tr : tp);
                            tsp -= tr;
                            dues[2] += (tp >= tr ? tp - tr : tp);
                            dues[3] += tr;

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append(", " + SeatType + ",10," + yearId);//10 - Show tution fee only
                            htmlStr.Append("," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(ts, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append(", " + SeatType + ",10," + yearId);//10 - Show tution fee only
                            htmlStr.Append("," + Scholarship1);
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(tsp, false) + "</span></td>");

                            dues[4] += ts;
                            dues[5] += tsp;
                        }
                        else
                        {
                            // Any other revenue id: the other-fee split into slots 0 to 5. The
                            // links pass fee type 0, not the revenue id, with scholarship -1 for
                            // the student cell and 1 for the govt cell.
                            tp = Convert.ToDouble(dRow["ActOtherFee"]);
                            tr = Convert.ToDouble(dRow["OthRAmount"]);
                            if (tp >= tr)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp - tr, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tr, false) + "</td>");

                            os = tp >= tr ? tp - tr : tp;
                            osp = tr;
                            dues[0] += os;
                            dues[1] += tr;

                            tp = Convert.ToDouble(dRow["PaidOtherFee"]);
                            tr = Convert.ToDouble(dRow["paidscholarother"]);
                            if (tp >= tr)
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp - tr, false) + "</td>");
                            }
                            else
                            {
                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tp, false) + "</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(tr, false) + "</td>");

                            os -= (tp >= tr ? tp - tr : tp);
                            osp -= tr;
                            dues[2] += (tp >= tr ? tp - tr : tp);
                            dues[3] += tr;

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append(", " + SeatType + ",0," + yearId);
                            htmlStr.Append(",-1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(os, false) + "</span></td>");

                            htmlStr.Append("<td align='right' class='cellBorder'><span class='dataLink' ");
                            htmlStr.Append(" onclick=\"_showDetailedReport(" + courseId + "," + BranchId + "," + semesterId);
                            htmlStr.Append(", " + SeatType + ",0," + yearId);
                            htmlStr.Append(",1");
                            htmlStr.Append("," + includdetained.ToString().ToLower() + ")\"");
                            htmlStr.Append(">");
                            htmlStr.Append(General.IndianCultureAmount(osp, false) + "</span></td>");
                            dues[4] += os;
                            dues[5] += osp;
                        }
                        htmlStr.Append("</tr>");


                        sno++;
                    }

                    // Branch total row. The branch's student count is added to the grand count
                    // before the money cells are written.
                    htmlStr.Append("<tr class='reportHeading2'>");
                    htmlStr.Append("<td colspan='4' align='right' class='cellBorder'> " + dr["Branch"].ToString() + " TOTALS</td><td  align='right' class='cellBorder'>" + BranchTotal + "</td>");

                    gtotal += BranchTotal;
                    if (revenueId == 0)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[0], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[1], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[2], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[3], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[4], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[5], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[6], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[7], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[8], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[9], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[10], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[11], false) + "</td>");
                    }
                    else
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[0], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[1], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[2], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[3], false) + "</td>");

                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[4], false) + "</td>");
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(dues[5], false) + "</td>");
                    }
                    htmlStr.Append("</tr>");
                    
                    gdues[0] += dues[0];
                    gdues[1] += dues[1];
                    gdues[2] += dues[2];
                    gdues[3] += dues[3];
                    gdues[4] += dues[4];
                    gdues[5] += dues[5];
                    gdues[6] += dues[6];
                    gdues[7] += dues[7];
                    gdues[8] += dues[8];
                    gdues[9] += dues[9];
                    gdues[10] += dues[10];
                    gdues[11] += dues[11];
                }
                // The grand total is written without a spacer row and regardless of batch.
                htmlStr.Append("<tr class='reportHeading2'>");
                htmlStr.Append("<td colspan='4' class='cellBorder'>GRAND TOTAL</td><td align='right' class='cellBorder'>" + gtotal + "</td>");
                if (revenueId == 0)
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[2], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[3], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[4], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[5], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[6], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[7], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[8], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[9], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[10], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[11], false) + "</td>");
                }
                else
                {
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[0], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[1], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[2], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[3], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[4], false) + "</td>");
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(gdues[5], false) + "</td>");
                }
                htmlStr.Append("</tr>");
                htmlStr.Append("</table></div></br>");

                htmlStr.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));

            }
            else
            {
                htmlStr.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            htmlStr.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return htmlStr.ToString();
    }
    /// <summary>
    /// This code is used to get all dues list
    /// </summary>
    /// <returns></returns>
    [AjaxMethod]
    public string ShowAllDuesList(bool excludescholar)
    {
        // Builds a matrix with one column per revenue head, where each cell is the summed
        // dueamount. Rows are grouped by course and year, split by branch where the course has
        // branches, followed by detained and alumni rows and the course total. When the DataSet is
        // null or has fewer than five tables, the method returns an empty string with no message.
        StringBuilder htmlStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsDues = objAdmin.GetDuesList(excludescholar);

        if (dsDues != null && dsDues.Tables.Count >= 5)
        {
            // Table roles as used below: 0 has the due rows (courseid, semesterid, branchid,
            // revenueid, dueamount); 1 the courses; 2 the years per course with semesterid and
            // yearname; 3 the branches per course; 4 the revenue heads, which fix the column
            // order.
            DataTable drCourseAll = dsDues.Tables[0];
            DataTable dtCourse = dsDues.Tables[1];
            DataTable dtYear = dsDues.Tables[2];
            DataTable dtBranch = dsDues.Tables[3];
            DataTable dtRevenue = dsDues.Tables[4];
            if (drCourseAll.Rows.Count > 0)
            {
                htmlStr.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                htmlStr.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
                htmlStr.Append("<tr><td align='center'>" + General.ReportHead("DUES LIST AS ON " + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime().Date)) + "</td></tr>");
                htmlStr.Append("<tr><td valign='top'>");
                htmlStr.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td class='headcellBorder'>&nbsp;</td>");
                foreach (DataRow dr in dtRevenue.Rows)
                {
                    htmlStr.Append("<td class='headcellBorder'>" + dr["revenuename"].ToString() + "</td>");
                }
                htmlStr.Append("<td class='headcellBorder' align='right'>Total</td>");
                htmlStr.Append("</tr>");
                // Every per-column array is indexed by a revenue row's position in table 4, so the
                // cells, year totals, course totals and grand totals always stay aligned.
                double[] total = new double[dtRevenue.Rows.Count];
                foreach (DataRow drc in dtCourse.Rows)
                {
                    double[] cdues = new double[dtRevenue.Rows.Count];
                    int courseid = Convert.ToInt32(drc["courseid"]);
                    // Courses with no due rows are skipped entirely, with no heading and no total
                    // row.
                    DataRow[] drArr = drCourseAll.Select("courseid=" + drc["courseid"].ToString());
                    if (drArr.Length > 0)
                    {
                        DataRow[] drArrYear = dtYear.Select("courseid=" + drc["courseid"].ToString());

                        foreach (DataRow drYear in drArrYear)
                        {
                            int semesterid = Convert.ToInt32(drYear["semesterid"]);
                            // This check uses semesterid alone. It decides whether a year block is
                            // drawn, and the Compute filters below add the course condition back.
                            drArr = drCourseAll.Select("semesterid=" + drYear["semesterid"].ToString());
                            if (drArr.Length > 0)
                            {
                                htmlStr.Append("<tr><td colspan='2' align='left' class='reportHeading2WithBackground'><b>" + drc["coursename"].ToString() + ", " + drYear["yearname"].ToString() + "</b></td></tr>");
                                DataRow[] drArrBranch = dtBranch.Select("courseid=" + drc["courseid"].ToString());
                                object objDues = null;
                                double rowtotal = 0;
                                // With branches, each branch gets its own row and ryrtotal sums
                                // each revenue column for the year. Without branches, one
                                // unlabelled row sums every branch.
                                if (drArrBranch.Length > 0)
                                {
                                    double[] ryrtotal = new double[dtRevenue.Rows.Count];
                                    foreach (DataRow drBranch in drArrBranch)
                                    {
                                        double brnchtotal = 0;
                                        htmlStr.Append("<tr>");
                                        htmlStr.Append("<td align='left' class='cellBorder'><b>" + drBranch["branch"].ToString() + "</b></td>");

                                        int i = 0;
                                        foreach (DataRow revDr in dtRevenue.Rows)
                                        {
                                            // Compute returns DBNull when no rows match. Such
                                            // cells are left blank and add nothing to the totals.
                                            objDues = drCourseAll.Compute("sum(dueamount)",
                                                    "courseid=" + courseid + " and semesterid=" + semesterid + " and branchid=" + drBranch["branchid"].ToString() + " and revenueid=" + revDr["revenueid"].ToString());
                                            htmlStr.Append("<td class='cellBorder' align='right'>");
                                            if (objDues != null && objDues != DBNull.Value)
                                            {
                                                htmlStr.Append(General.IndianCultureAmount(Convert.ToDouble(objDues), false));
                                                brnchtotal += Convert.ToDouble(objDues);
                                                ryrtotal[i] += Convert.ToDouble(objDues);
                                            }
                                            else
                                            {
                                                htmlStr.Append("&nbsp;");
                                            }
                                            htmlStr.Append("</td>");
                                            i++;
                                        }
                                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(brnchtotal, false) + "</td>");
                                        htmlStr.Append("</tr>");
                                    }
                                    htmlStr.Append("<tr>");
                                    htmlStr.Append("<td align='right' class='cellBorder'><b>" + drc["coursename"].ToString() + "<br/>" + drYear["yearname"] + " Total</b></td>");
                                    rowtotal = 0;
                                    // Year totals are printed and then added into cdues, the
                                    // running per-column course totals.
                                    for (int i = 0; i < ryrtotal.Length; i++)
                                    {
                                        htmlStr.Append("<td class='cellBorder' align='right'><b>" + General.IndianCultureAmount(ryrtotal[i], false) + "</b></td>");
                                        rowtotal += ryrtotal[i];
                                        cdues[i] += ryrtotal[i];
                                    }
                                    htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(rowtotal, false) + "</b></td>");
                                    htmlStr.Append("</tr>");
                                }
                                else
                                {
                                    //No Branch data
                                    rowtotal = 0;
                                    // j walks the revenue columns in the same order as the header,
                                    // so cdues[j] lines up with its column.
                                    int j = 0;
                                    htmlStr.Append("<tr>");
                                    htmlStr.Append("<td align='left' class='cellBorder'>&nbsp;</td>");
                                    foreach (DataRow revDr in dtRevenue.Rows)
                                    {
                                        objDues = drCourseAll.Compute("sum(dueamount)",
                                                "courseid=" + courseid + " and semesterid=" + semesterid + " and revenueid=" + revDr["revenueid"].ToString());
                                        htmlStr.Append("<td class='cellBorder' align='right'>");
                                        if (objDues != null && objDues != DBNull.Value)
                                        {
                                            htmlStr.Append(General.IndianCultureAmount(Convert.ToDouble(objDues), false));
                                            rowtotal += Convert.ToDouble(objDues);
                                            cdues[j] += Convert.ToDouble(objDues);
                                        }
                                        else
                                        {
                                            htmlStr.Append("&nbsp;");
                                        }
                                        htmlStr.Append("</td>");
                                        j++;
                                    }
                                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(rowtotal, false) + "</td>");
                                    htmlStr.Append("</tr>");
                                }
                            }
                        }

                        // Due rows with semesterid -1 are shown under the course's DETAINED
                        // STUDENTS label. This block only displays them; the block further down
                        // adds them into the course totals.
                        drArr = drCourseAll.Select("courseid=" + drc["courseid"].ToString() + " and semesterid=-1");
                        double rtotal = 0;
                        object odues = 0;
                        if (drArr.Length > 0)
                        {
                            htmlStr.Append("<tr>");
                            htmlStr.Append("<td class='reportHeading2WithBackground' align='right'><b>" + drc["coursename"].ToString() + " DETAINED STUDENTS</b></td>");
                            foreach (DataRow revDr in dtRevenue.Rows)
                            {
                                odues =
                                    drCourseAll.Compute("sum(dueamount)",
                                   "courseid=" + drc["courseid"].ToString() + " and semesterid=-1 and revenueid=" + revDr["revenueid"].ToString());
                                htmlStr.Append("<td class='cellBorder' align='right'>");
                                if (odues != null && odues != DBNull.Value)
                                {
                                    htmlStr.Append(General.IndianCultureAmount(Convert.ToDouble(odues), false));
                                    rtotal += Convert.ToDouble(odues);

                                }
                                else
                                {
                                    htmlStr.Append("&nbsp;");
                                }
                                htmlStr.Append("</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(rtotal, false) + "</b></td>");
                            htmlStr.Append("</tr>");
                        }

                        // Due rows with semesterid -2 are shown under the ALUMNI STUDENTS label,
                        // with their own row total and the same display-only role.
                        drArr = drCourseAll.Select("courseid=" + drc["courseid"].ToString() + " and semesterid=-2");
                        if (drArr.Length > 0)
                        {
                            rtotal = 0;
                            htmlStr.Append("<tr>");
                            htmlStr.Append("<td class='reportHeading2WithBackground' align='right'><b>" + drc["coursename"].ToString() + " ALUMNI STUDENTS</b></td>");
                            foreach (DataRow revDr in dtRevenue.Rows)
                            {
                                odues =
                                    drCourseAll.Compute("sum(dueamount)",
                                    "courseid=" + drc["courseid"].ToString() + " and semesterid=-2 and revenueid=" + revDr["revenueid"].ToString());
                                htmlStr.Append("<td class='cellBorder' align='right'>");
                                if (odues != null && odues != DBNull.Value)
                                {
                                    htmlStr.Append(General.IndianCultureAmount(Convert.ToDouble(odues), false));
                                    rtotal += Convert.ToDouble(odues);
                                }
                                else
                                {
                                    htmlStr.Append("&nbsp;");
                                }
                                htmlStr.Append("</td>");
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(rtotal, false) + "</b></td>");
                            htmlStr.Append("</tr>");
                        }

                        {
                            // Adds the -1 and -2 sums into cdues column by column, whether or not
                            // those rows were drawn. When there are no such rows, Compute gives
                            // DBNull and nothing is added.
                            int i = 0;
                            foreach (DataRow revDr in dtRevenue.Rows)
                            {
                                object odues1 =
                                       drCourseAll.Compute("sum(dueamount)",
                                       "courseid=" + courseid + " and semesterid=-1 and revenueid=" + revDr["revenueid"].ToString());
                                if (odues1 != null && odues1 != DBNull.Value)
                                {
                                    cdues[i] += Convert.ToDouble(odues1);
                                }

                                object odues2 =
                                    drCourseAll.Compute("sum(dueamount)",
                                    "courseid=" + courseid + " and semesterid=-2 and revenueid=" + revDr["revenueid"].ToString());
                                if (odues2 != null && odues2 != DBNull.Value)
                                {
                                    cdues[i] += Convert.ToDouble(odues2);
                                }
                                i++;
                            }
                        }

                        htmlStr.Append("<tr>");
                        htmlStr.Append("<td align='right' class='cellBorder'><b>" + drc["coursename"].ToString() + " Total</b></td>");
                        rtotal = 0;
                        // The course total is printed from cdues (years plus detained plus alumni)
                        // and added into the grand totals.
                        for (int i = 0; i < cdues.Length; i++)
                        {
                            htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(cdues[i], false) + "</b></td>");
                            rtotal += cdues[i];
                            total[i] += cdues[i];
                        }
                        htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(rtotal, false) + "</b></td>");
                        htmlStr.Append("</tr>");
                    }
                }
                htmlStr.Append("<tr>");
                htmlStr.Append("<td align='right' class='cellBorder'><b>Grand Total</b></td>");
                double grdtotal = 0;
                // The grand total row sums each revenue column across the courses shown, then sums
                // the columns for the last cell.
                for (int i = 0; i < total.Length; i++)
                {
                    htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(total[i], false) + "</b></td>");
                    grdtotal += total[i];
                }
                htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(grdtotal, false) + "</b></td>");
                htmlStr.Append("</tr>");
                htmlStr.Append("</table>");
                htmlStr.Append("</td></tr>");
                htmlStr.Append("</table>");
                htmlStr.Append("</div>");
                htmlStr.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
            {
                htmlStr.Append("<span class='style24'>No data found !</span>");
            }
        }
        return htmlStr.ToString();
    }
    /// <summary>
    /// This code is used to display detailed report based selected feetype show all students with due amount column
    /// </summary>
    /// <param name="courseId">course id</param>
    /// <param name="branchId">branch id</param>
    /// <param name="semesterId">semester id</param>
    /// <param name="seatTypeId">seat type</param>
    /// <param name="feeTypeId">fee type (tution or other)</param>
    /// <param name="yearId">year id</param>
    /// <param name="scholar">scholarship</param>
    /// <returns></returns>
    [AjaxMethod()]
    public string ShowDetailedReport(int courseId, int branchId, int semesterId, int seatTypeId, int feeTypeId, int yearId, int scholar, bool includedetained)
    {
        // Lists each student's outstanding balance per revenue head, grouped by branch, with
        // branch and grand totals. It expects four tables: branches, students, per-student
        // balances by revenue and year, and revenue heads. A null DataSet gives an empty string.
        StringBuilder htmlStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        bool isScholar = true;

        DataSet dsDues = null;
        // scholar 0 or 1 picks the first overload with isScholar false or true. Any other value,
        // such as the -1 sent by the other-fee links, uses the all-students overload, whose
        // argument order differs: semester comes before branch, and fee type before seat type.
        if (scholar == 0 || scholar == 1)
        {
            //Non scholarship and  scholarship and both
            if (scholar == 0)
                isScholar = false;

            dsDues = objAdmin.ShowStudentsDuesList(courseId, branchId, semesterId, seatTypeId, feeTypeId, yearId, isScholar, includedetained);
        }
        else
        {
            //All
            dsDues = objAdmin.ShowStudentsDuesList(courseId, semesterId, branchId, feeTypeId, seatTypeId, yearId, includedetained);
        }
        if (dsDues != null)
        {

            DataTable dtBranches = dsDues.Tables[0];
            DataTable dtDues = dsDues.Tables[1];
            DataTable dtDuesTotal = dsDues.Tables[2];
            DataTable dtRevenue = dsDues.Tables[3];
            // With no branch rows, a single placeholder is used (id 0, name "-"), so students
            // whose BranchId is 0 are still listed under one block.
            int branchCount = dtBranches.Rows.Count;
            bool valid = true;
            if (branchCount == 0)
            {
                branchCount = 1;
                valid = false;
            }

            int[] branchIds = new int[branchCount];
            string[] branchNames = new string[branchCount];
            if (!valid)
            {
                branchIds[0] = 0;
                branchNames[0] = "-";
            }
            else
            {
                //Assigning branch ids
                branchCount = 0;
                foreach (DataRow dr in dtBranches.Rows)
                {
                    // Branch ids use Int16 conversion and keep table order, which sets the order
                    // of the branch blocks.
                    branchIds[branchCount] = Convert.ToInt16(dr["BranchId"]);
                    branchNames[branchCount] = dr["BranchName"].ToString();
                    branchCount++;
                }
            }

            htmlStr.Append("<div style='background-color:White;' id='tblReport1'>");
            htmlStr.Append("<table width=95%' style=';border-color:black' cellpadding='2' cellspacing='0'>");
            int sno = 1;
            // Holds the revenue ids that get a column, in revenue-table order. The column is typed
            // byte, so a revenue id outside 0 to 255 cannot be stored in it.
            DataTable dtDues1 = new DataTable();
            dtDues1.Columns.Add("revenueid", typeof(byte));

            AmountInWords.AmountInWords writeAmout = new AmountInWords.AmountInWords();
            StringBuilder header = new StringBuilder();
            header.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder'>Sl.No</td><td class='cellBorder' align='left'>Roll.No</td><td class='cellBorder' align='left'>Name</td>");

            foreach (DataRow dr in dtRevenue.Rows)
            {
                // The revenue 10 column appears only when feeTypeId is 10. All other heads appear
                // for every fee type, provided at least one balance row exists for them.
                if (feeTypeId == 10 || dr["revenueid"].ToString() != "10")
                {
                    DataRow[] drYearArr = dtDuesTotal.Select("revenueid=" + dr["revenueid"].ToString());
                    if (drYearArr.Length > 0)
                    {
                        header.Append("<td class='cellBorder'>" + dr["RevenueName"].ToString() + "</td>");
                        DataRow RecAddDr = dtDues1.NewRow();
                        RecAddDr["revenueid"] = dr["revenueid"];
                        dtDues1.Rows.Add(RecAddDr);
                    }
                }
            }
            // span is the number of revenue columns plus the TOTAL column; feeTypeId 0 takes one
            // off. Example: 3 columns with fee type 10 gives span 4 and arrays of 5 (0 to 2
            // revenue, 3 total). With fee type 0 it gives span 3 and arrays of 4, total at index
            // 3.
            int span = dtDues1.Rows.Count + 1;


            if (feeTypeId == 0)
                span--;


            double[] subtotal = new double[span + 1];
            header.Append("<td align='right' class='cellBorder'>TOTAL</td></tr>");
            htmlStr.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
            int count = 0;
            for (int i = 0; i < branchIds.Length; i++)
            {
                DataRow[] drArr = dtDues.Select("BranchId=" + branchIds[i]);
                double[] branchTotals = new double[span + 1];
                if (drArr.Length > 0)
                {
                    // The branch heading spans the three leading columns (Sl.No, Roll.No, Name)
                    // plus span.
                    htmlStr.Append("<tr class='reportHeading2WithBackground'><td align='left' colspan='" + (span + 3) + "'>" + branchNames[i] + "</td></tr>");
                    htmlStr.Append(header.ToString());
                    sno = 1;
                    foreach (DataRow bdr in drArr)
                    {
                        htmlStr.Append("<tr ><td class='cellBorder'>" + sno + "</td>");
                        htmlStr.Append("<td class='cellBorder' align='left'>" + bdr["RollNo"].ToString() + "</td><td class='cellBorder' align='left'>" + bdr["StudentName"].ToString() + "</td>");
                        double rowtotal = 0;
                        count = 0;
                        // count tracks the revenue column so that the branch and grand arrays line
                        // up with the printed cells.
                        foreach (DataRow revrow in dtDues1.Rows)
                        {
                            DataView dview = dtDuesTotal.DefaultView;
                            // The distinct YearId list covers all balance rows, not just this
                            // student, so every year is checked for every student and revenue.
                            DataTable dtYears = dview.ToTable(true, new string[] { "YearId" });
                            if (dtYears.Rows.Count > 0)
                            {
                                double revenueDue = 0;
                                for (int x = 0; x < dtYears.Rows.Count; x++)
                                {
                                    int yrid = Convert.ToInt32(dtYears.Rows[x]["yearId"].ToString());
                                    // Only the first matching row per student, revenue and year is
                                    // read. Balances across years are summed into revenueDue.
                                    DataRow[] drow = dtDuesTotal.Select("StudentId=" + bdr["StudentId"].ToString() + " And RevenueId=" + revrow["RevenueId"].ToString() + " And YearId=" + yrid);
                                    if (drow.Length > 0)
                                    {
                                        revenueDue += Convert.ToDouble(drow[0]["BalanceAmount"]);
                                    }
                                }
                                // Only a positive balance is printed and counted; zero or negative
                                // gives a blank cell. When the balance table has no rows at all,
                                // no cell is written for the column.
                                if (revenueDue > 0)
                                {
                                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(revenueDue) + "</td>");
                                    // A revenue 10 balance replaces the running row total instead
                                    // of adding to it. With heads in order 10 then 20 and dues
                                    // 5000 and 2000, the total becomes 5000 then 7000. In order 20
                                    // then 10, it becomes 2000 and then is reset to 5000.
                                    if (Convert.ToInt32(revrow["RevenueId"].ToString()) == 10)
                                    {
                                        rowtotal = revenueDue;

                                    }
                                    else
                                    {
                                        rowtotal += revenueDue;
                                    }
                                    branchTotals[count] += revenueDue;
                                    subtotal[count] += revenueDue;
                                }
                                else
                                {
                                    htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                }
                            }
                            count++;
                        }
                        // After the loop, count equals the number of revenue columns, which is the
                        // TOTAL slot.
                        branchTotals[count] += rowtotal;
                        subtotal[count] += rowtotal;
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(rowtotal) + "</td>");

                        htmlStr.Append("</tr>");
                        sno++;
                    }
                    htmlStr.Append("<tr class='reportHeading2'><td colspan='3' align='right' class='cellBorder'>" + branchNames[i] + " TOTALS </td>");
                    count = 0;
                    foreach (DataRow dr2 in dtDues1.Rows)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(branchTotals[count]) + "</td>");
                        count++;
                    }
                    htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(branchTotals[count]) + "</td>");
                    htmlStr.Append("</tr>");
                }
            }
            htmlStr.Append("<tr class='reportHeading2WithBackground'><td colspan='3' align='right' class='cellBorder' >GRAND TOTALS</td>");
            count = 0;
            foreach (DataRow dr2 in dtDues1.Rows)
            {
                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subtotal[count]) + "</td>");
                count++;
            }
            htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(subtotal[count]) + "</td>");
            htmlStr.Append("</tr>");
            htmlStr.Append("</table></td></tr>");
            htmlStr.Append("</table>");
            htmlStr.Append("</div>");
            // This overload receives the div id tblReport1 used at the top of this report, instead
            // of the tblReport id the abstract reports use.
            htmlStr.Append("<br/>" + General.AppendUtilityButtons("tblReport1"));


        }
        return htmlStr.ToString();
    }

    /// <summary>
    /// This method is used to get list of dues by year
    /// </summary>
    /// <param name="courseid">course id</param>
    /// <param name="batch">batch</param>
    /// <returns></returns>
    [AjaxMethod()]
    public string ShowDuesListByYear(int courseid, int batch)
    {
        // Year-wise committed, paid and balance report. For each course it goes through each
        // semester, then each seat type, and writes nine cells per year (tuition, other and year
        // total, each as committed, paid, balance) plus a three-cell overall total. Semester and
        // course total rows come from the vht and vt matrices.
        StringBuilder htmlStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsYearDues = objAdmin.GetDuesListByYear(courseid, batch);

        if (dsYearDues != null && dsYearDues.Tables.Count >= 6)
        {
            // Table roles: 0 seat rows (courseid, semesterid, seattypeid, noofstudents,
            // primaryid); 1 amounts per referenceid and yearid; 2 courses; 3 years per course; 4
            // seat types; 5 semester names.
            DataTable dtDues = dsYearDues.Tables[0];
            DataTable dtYears = dsYearDues.Tables[3];
            DataTable dtYearOnly = dsYearDues.Tables[2];
            DataTable dtYearSeat = dsYearDues.Tables[1];
            DataTable dtSeats = dsYearDues.Tables[4];
            DataTable dtSemesters = dsYearDues.Tables[5];

            DataView dview = dtDues.DefaultView;
            // Distinct course and semester pairs, sorted just below, give the order of the
            // semester blocks within each course.
            DataTable dtCourse = dview.ToTable(true, new string[] { "courseid", "semesterid" });
            
            htmlStr.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
            htmlStr.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
            htmlStr.Append("<tr><td align='center'>" + General.ReportHead("DUES LIST BY BATCH & YEAR") + "</td></tr>");

            DataRow[] drCourse = dtCourse.Select(string.Empty, "courseid,semesterid");

            foreach (DataRow dr in dtYearOnly.Rows)
            {
                // A course gets a block only when it has a course/semester pair and at least one
                // seat row with students.
                DataRow[] cdr = dtCourse.Select("courseid=" + dr["courseid"].ToString());

                if (cdr.Length > 0)
                {
                    cdr = dtDues.Select("courseid=" + dr["courseid"].ToString() + " and noofstudents>0");
                    if (cdr.Length > 0)
                    {

                        DataRow[] dryr = dtYears.Select("courseid=" + dr["courseid"].ToString());

                        htmlStr.Append("<tr><td valign='top'>");
                        htmlStr.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                        htmlStr.Append("<tr class='reportHeading2WithBackground'><td align='left' colspan='2'>" + dr["coursename"].ToString() + "</td></tr>");
                        htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                        htmlStr.Append("<td align='left' class='headcellBorder'>Seat Type</td>");
                        htmlStr.Append("<td align='left' class='headcellBorder'>No.Of<br/>Students</td>");
                        // Each year heading spans nine cells: three groups of Committed, Paid and
                        // Balance, for tuition, other fees and the year total.
                        foreach (DataRow v in dryr)
                        {
                            htmlStr.Append("<td colspan='9' align='center' class='headcellBorder'>" + v["yearname"].ToString() + "</td>");
                        }
                        htmlStr.Append("<td align='center' colspan='3' class='headcellBorder'>Total</td>");

                        htmlStr.Append("</tr>");

                        htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                        htmlStr.Append("<td align='left' colspan='2' class='headcellBorder'>&nbsp;</td>");
                        foreach (DataRow r in dryr)
                        {
                            htmlStr.Append("<td colspan='3' align='center' class='headcellBorder'>Tuition Fee</td>");
                            htmlStr.Append("<td colspan='3' align='center' class='headcellBorder'>Other Fee</td>");
                            htmlStr.Append("<td colspan='3' align='center' class='headcellBorder'>" + r["yearname"].ToString() + " Total</td>");
                        }
                        htmlStr.Append("<td align='center' colspan='3' class='headcellBorder'>Total</td>");
                        htmlStr.Append("</tr>");
                        htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                        htmlStr.Append("<td align='left' colspan='2' class='headcellBorder'>&nbsp;</td>");
                        foreach (DataRow r in dryr)
                        {
                            htmlStr.Append("<td align='center' class='headcellBorder'>Committed</td>");
                            htmlStr.Append("<td align='center' class='headcellBorder'>Paid</td>");
                            htmlStr.Append("<td align='center' class='headcellBorder'>Balance</td>");
                            htmlStr.Append("<td align='center' class='headcellBorder'>Committed</td>");
                            htmlStr.Append("<td align='center' class='headcellBorder'>Paid</td>");
                            htmlStr.Append("<td align='center' class='headcellBorder'>Balance</td>");
                            htmlStr.Append("<td align='center' class='headcellBorder'>Committed</td>");
                            htmlStr.Append("<td align='center' class='headcellBorder'>Paid</td>");
                            htmlStr.Append("<td align='center' class='headcellBorder'>Balance</td>");
                        }
                        htmlStr.Append("<td align='center' class='headcellBorder'>Committed</td>");
                        htmlStr.Append("<td align='center' class='headcellBorder'>Paid</td>");
                        htmlStr.Append("<td align='center' class='headcellBorder'>Balance</td>");
                        htmlStr.Append("</tr>");

                        // Course-level totals per year, where the first index is the year's
                        // position in dryr and the second is one of the nine cells.
                        double[,] vt = new double[dryr.Length, 9];
                        double grossCommit = 0;
                        double grossPaid = 0;
                        double grossBalance = 0;
                        // drCourse holds pairs for all courses, but the filter on the current
                        // course id means pairs from other courses match nothing and are skipped.
                        foreach (DataRow cr in drCourse)
                        {
                            cdr = dtDues.Select("courseid=" + dr["courseid"].ToString() + " and semesterid=" + cr["semesterid"].ToString() + " and noofstudents>0");
                            if (cdr.Length > 0)
                            {
                                DataRow[] drchk = dtSemesters.Select("Semesterid=" + cr["semesterid"]);
                                string semname = string.Empty;
                                // If the semester id is missing from table 5, the heading and
                                // total label are left empty.
                                if (drchk.Length > 0)
                                    semname = drchk[0]["semestername"].ToString();

                                htmlStr.Append("<tr><td align='left' colspan='2' class='cellBorder'><b>" + semname + "</b></td></tr>");
                                double[,] vht = new double[dryr.Length, 9];
                                double seatCommitted = 0;
                                double seatPaid = 0;
                                int grandTotal1 = 0;
                                int colCount = 0;

                                // av[y] is set when any seat type has a commitment in year y. The
                                // semester total row then prints that year's sums; otherwise it
                                // prints blanks.
                                bool[] av = new bool[dryr.Length];
                                foreach (DataRow s in dtSeats.Rows)
                                {
                                    cdr = dtDues.Select("courseid=" + dr["courseid"].ToString() + " and semesterid=" + cr["semesterid"].ToString() + " and seattypeid=" + s["seattypeid"].ToString());
                                    if (cdr.Length > 0)
                                    {
                                        int seattotal = 0;
                                        // Builds an OR filter over the seat rows' primary ids. Ids
                                        // 5 and 8 give "(referenceid=5 or referenceid=8 or
                                        // referenceid=0)". The final referenceid=0 term closes the
                                        // chain left open by the trailing " or ", and it also
                                        // matches any rows whose referenceid is 0.
                                        string pids = "(";
                                        foreach (DataRow drTot in cdr)
                                        {
                                            seattotal += Convert.ToInt16(drTot["noofstudents"]);
                                            pids += "referenceid=" + drTot["primaryid"].ToString() + " or ";
                                        }
                                        grandTotal1 += seattotal;
                                        htmlStr.Append("<tr>");
                                        htmlStr.Append("<td align='left' class='cellBorder'>" + s["seattype"].ToString() + "</td>");
                                        htmlStr.Append("<td align='center' class='cellBorder'>" + seattotal + "</td>");


                                        int primaryId = Convert.ToInt16(cdr[0]["primaryid"]);
                                        double studentCommitted = 0;
                                        double studentPaid = 0;
                                        pids += " referenceid=0)";
                                        int i = 0;
                                        colCount = 0;
                                        foreach (DataRow d1 in dryr)
                                        {
                                            // Amount rows for this seat type's ids in one year.
                                            // Tuition and other commitments and payments are
                                            // summed separately.
                                            cdr = dtYearSeat.Select(pids + " and yearid=" + d1["yearid"].ToString());
                                            double yearCommitted = 0;
                                            double yeatPaid = 0;
                                            double yearOtherCommitted = 0;
                                            double yeatOtherPaid = 0;
                                            foreach (DataRow dRow in cdr)
                                            {
                                                double tuitionCommit = Convert.ToDouble(dRow["tuitioncommit"]);
                                                double tuitionPaid = Convert.ToDouble(dRow["paidtuition"]);
                                                yearCommitted += tuitionCommit;
                                                yeatPaid += tuitionPaid;
                                                tuitionCommit = Convert.ToDouble(dRow["othercommit"]);
                                                tuitionPaid = Convert.ToDouble(dRow["paidother"]);
                                                yearOtherCommitted += tuitionCommit;
                                                yeatOtherPaid += tuitionPaid;
                                            }
                                            // Figures are written only when a commitment exists in
                                            // the year. A year with payments but no commitment
                                            // shows nine blanks and adds nothing to the totals.
                                            if (yearCommitted > 0 || yearOtherCommitted > 0)
                                            {
                                                double totalCommitted = 0;
                                                double totalPaid = 0;
                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(yearCommitted, false) + "</td>");
                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(yeatPaid, false) + "</td>");
                                                // Balance = committed - paid. It is not floored, so
                                                // an overpayment shows as negative and lowers the
                                                // totals.
                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(yearCommitted - yeatPaid, false) + "</td>");

                                                vht[i, 0] += yearCommitted;
                                                vht[i, 1] += yeatPaid;
                                                vht[i, 2] += yearCommitted - yeatPaid;

                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(yearOtherCommitted, false) + "</td>");
                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(yeatOtherPaid, false) + "</td>");
                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(yearOtherCommitted - yeatOtherPaid, false) + "</td>");

                                                vht[i, 3] += yearOtherCommitted;
                                                vht[i, 4] += yeatOtherPaid;
                                                vht[i, 5] += yearOtherCommitted - yeatOtherPaid;


                                                // The year total columns add tuition and other.
                                                // Example: 30000 + 5000 committed and 20000 + 5000
                                                // paid give 35000, 25000 and 10000.
                                                totalCommitted = yearCommitted + yearOtherCommitted;
                                                totalPaid = yeatPaid + yeatOtherPaid;

                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(totalCommitted, false) + "</td>");
                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(totalPaid, false) + "</td>");
                                                htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(totalCommitted - totalPaid, false) + "</td>");

                                                studentCommitted += totalCommitted;
                                                studentPaid += totalPaid;
                                                vht[i, 6] += totalCommitted;
                                                vht[i, 7] += totalPaid;
                                                vht[i, 8] += totalCommitted - totalPaid;

                                                av[colCount] = true;
                                            }
                                            else
                                            {
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                                if (!av[colCount])
                                                {
                                                    av[colCount] = false;
                                                }
                                            }
                                            i++;
                                            colCount++;
                                        }
                                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(studentCommitted, false) + "</td>");
                                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(studentPaid, false) + "</td>");
                                        htmlStr.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(studentCommitted - studentPaid, false) + "</td>");
                                        htmlStr.Append("</tr>");

                                        seatCommitted += studentCommitted;
                                        seatPaid += studentPaid;


                                    }
                                } //End of seat type
                                // Semester total row: the student count across seat types, then
                                // the nine sums per year. Sums are printed only for years flagged
                                // in av.
                                htmlStr.Append("<tr>");
                                htmlStr.Append("<td align='center' class='cellBorder'><b>" + semname + "<br/>Total</b></td>");
                                htmlStr.Append("<td align='center' class='cellBorder'><b>" + grandTotal1 + "</b></td>");
                                colCount = 0;
                                int flagCount = 0;
                                foreach (DataRow d1 in dryr)
                                {
                                    for (int k = 0; k < 9; k++)
                                    {
                                        if (av[flagCount])
                                        {
                                            htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(vht[colCount, k], false) + "</b></td>");
                                            // Sums for a year are carried into vt only when av is
                                            // set. Nothing is lost for an unflagged year, since
                                            // vht only gets values inside the committed branch.
                                            vt[colCount, k] += vht[colCount, k];
                                        }
                                        else
                                        {
                                            htmlStr.Append("<td class='cellBorder'>&nbsp;</td>");
                                        }
                                    }
                                    colCount++;
                                    flagCount++;
                                }
                                htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(seatCommitted, false) + "</b></td>");
                                htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(seatPaid, false) + "</b></td>");
                                htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(seatCommitted - seatPaid, false) + "</b></td>");
                                htmlStr.Append("</tr>");

                                // Gross totals use the semester-level committed and paid amounts,
                                // so the balance is their difference, summed over semesters.
                                grossCommit += seatCommitted;
                                grossPaid += seatPaid;
                                grossBalance += (seatCommitted - seatPaid);
                            }
                        }
                        // The course total row is written only when batch is 0. Otherwise vt and
                        // the gross totals are built but not printed.
                        if (batch == 0)
                        {
                            htmlStr.Append("<tr>");
                            htmlStr.Append("<td align='right' colspan='2' class='cellBorder'><b>" + dr["coursename"].ToString() + " Total</b></td>");
                            int colCount = 0;
                            foreach (DataRow d1 in dryr)
                            {
                                for (int k = 0; k < 9; k++)
                                {
                                    htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(vt[colCount, k], false) + "</b></td>");
                                }
                                colCount++;
                            }
                            htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(grossCommit, false) + "</b></td>");
                            htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(grossPaid, false) + "</b></td>");
                            htmlStr.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(grossBalance, false) + "</b></td>");
                            htmlStr.Append("</tr>");
                        }
                        htmlStr.Append("</table>");
                        htmlStr.Append("</td></tr>");
                    }
                }
            }
            htmlStr.Append("</table>");
            htmlStr.Append("</div>");
            htmlStr.Append("</br>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        else
        {
            // Returned when the DataSet is null or has fewer than six tables.
            htmlStr.Append("<span class='style24'>Error when getting data !</span>");
        }
        return htmlStr.ToString();
    }

    /// <summary>
    /// This code is used to get branch abstract dues
    /// </summary>
    /// <param name="courseid">course id</param>
    /// <returns></returns>
    [AjaxMethod()]
    public string ShowBranchAbstractDues(int courseid, string coursename)
    {
        // Branch abstract for one course. Each branch row has three sections (actual fee,
        // received, due), and each section gives amount and count per student year plus a total
        // pair. A footer row sums every column. The source table needs studentyearid, branchid,
        // branch, committedfee, studentpaid and balance.
        StringBuilder htmlStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtDues = objAdmin.GetBranchAbstractDuesList(courseid);

        if (dtDues != null)
        {
            DataView dview = dtDues.DefaultView;
            // Distinct student years set the number of year columns. Distinct branch and id pairs
            // set the rows, in first-seen order, not sorted.
            DataTable dtYear = dview.ToTable(true, new string[] { "studentyearid" });
            DataTable dtBranch = dview.ToTable(true, new string[] { "branchid", "branch" });
            if (dtYear.Rows.Count > 0)
            {
                // Years are sorted by id, but the headings are numbered by position. Ids 3 and 4
                // are labelled "I Year" and "II Year".
                DataRow[] drYear = dtYear.Select(string.Empty, "studentyearid");
                htmlStr.Append("<div id='tblReport' style='background-color:White;width=1000px;overflow-x:scroll'>");
                htmlStr.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                htmlStr.Append("<tr><td align='center'>" + General.ReportHead(HttpUtility.HtmlEncode(coursename) + " DUES LIST AS ON " + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime())) + "</td></tr>");
                htmlStr.Append("<tr><td valign='top'>");
                htmlStr.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                // Each section needs an amount and a count per year, plus a total amount and
                // count. With 4 years that is 4 × 2 + 2 = 10 columns.
                int colspan = drYear.Length * 2 + 2;
                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td align='center' class='headcellBorder'></td>");
                htmlStr.Append("<td align='center' class='headcellBorder' colspan='" + colspan + "'>ACTUAL FEE</td>");
                htmlStr.Append("<td align='center' class='headcellBorder' colspan='" + colspan + "'>RECEIVED</td>");
                htmlStr.Append("<td align='center' class='headcellBorder' colspan='" + colspan + "'>DUE</td>");
                htmlStr.Append("</tr>");
                int colcount = 1;
                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td align='center' class='headcellBorder'></td>");
                for (int i = 1; i < 4; i++)
                {
                    colcount = 1;
                    foreach (DataRow dr in drYear)
                    {
                        htmlStr.Append("<td align='center' class='headcellBorder' colspan='2'>" + General.ConvertIntegerToRoman(colcount) + " Year</td>");
                        colcount++;
                    }
                    htmlStr.Append("<td align='center' class='headcellBorder' colspan='2'>TOTAL</td>");
                }

                htmlStr.Append("</tr>");
                htmlStr.Append("<tr class='reportHeading2WithBackground'>");
                htmlStr.Append("<td align='center' class='headcellBorder'>Branch</td>");
                for (int i = 1; i < 4; i++)
                {
                    colcount = 1;
                    foreach (DataRow dr in drYear)
                    {
                        htmlStr.Append("<td align='center' class='headcellBorder'>Amount</td>");
                        htmlStr.Append("<td align='center' class='headcellBorder'>Nos</td>");
                        colcount++;
                    }
                    htmlStr.Append("<td align='center' class='headcellBorder'>Amount</td>");
                    htmlStr.Append("<td align='center' class='headcellBorder'>Nos</td>");
                }
                htmlStr.Append("</tr>");
                // Footer totals: one row per section and one slot per column of that section.
                double[,] vt = new double[3, colspan];
                int i1 = 0;
                foreach (DataRow br in dtBranch.Rows)
                {
                    htmlStr.Append("<tr>");
                    htmlStr.Append("<td align='center' class='cellBorder'>" + br["branch"].ToString() + "</td>");
                    // Section 1 sums committedfee, 2 sums studentpaid and 3 sums balance. Each
                    // section has its own cell colour class.
                    for (int sup = 1; sup <= 3; sup++)
                    {
                        object obj = null;
                        double rowt = 0;
                        int rowTot = 0;
                        string cl = "lightorange_1";


                        if (sup == 2)
                        {
                            cl = "lightgreen_1";
                        }
                        else if (sup == 3)
                        {
                            cl = "lightred_1";
                        }
                        i1 = 0;
                        foreach (DataRow dr in drYear)
                        {
                            double total = 0;
                            int tot = 0;
                            if (sup == 1)
                            {
                                obj = dtDues.Compute("sum(committedfee)", "branchid=" + br["branchid"].ToString() + " and studentyearid=" + dr["studentyearid"].ToString());
                                // The count is the number of rows in the source table with a
                                // positive value for that branch and year, not a sum of any
                                // student-count column.
                                tot = dtDues.Select("branchid=" + br["branchid"].ToString() + " and studentyearid=" + dr["studentyearid"].ToString() + " and committedfee>0").Length;
                            }
                            else if (sup == 2)
                            {
                                obj = dtDues.Compute("sum(studentpaid)", "branchid=" + br["branchid"].ToString() + " and  studentyearid=" + dr["studentyearid"].ToString());
                                tot = dtDues.Select("branchid=" + br["branchid"].ToString() + " and studentyearid=" + dr["studentyearid"].ToString() + " and studentpaid>0").Length;
                            }
                            else
                            {
                                obj = dtDues.Compute("sum(balance)", "branchid=" + br["branchid"].ToString() + " and studentyearid=" + dr["studentyearid"].ToString());
                                tot = dtDues.Select("branchid=" + br["branchid"].ToString() + " and studentyearid=" + dr["studentyearid"].ToString() + " and balance>0").Length;
                            }
                            // Compute gives DBNull when no rows match, which leaves the amount at
                            // 0.
                            if (obj != null && obj != DBNull.Value)
                            {
                                total = Convert.ToDouble(obj);
                            }

                            // Amounts here use plain double ToString rather than the Indian amount
                            // formatting of the other reports, so they follow the thread culture's
                            // default format.
                            htmlStr.Append("<td class='cellBorder " + cl + "' align='right'>" + total.ToString() + "</td>");
                            htmlStr.Append("<td class='cellBorder " + cl + "' align='right'>" + tot + "</td>");
                            rowt += total;
                            rowTot += tot;
                            // Slots alternate amount then count for each year, and the final pair
                            // holds the row totals. With 2 years: 0 and 1 for year I, 2 and 3 for
                            // year II, 4 and 5 for the totals.
                            vt[sup - 1, i1] += total;
                            i1++;

                            vt[sup - 1, i1] += tot;
                            i1++;
                        }
                        vt[sup - 1, i1] += rowt;
                        i1++;
                        vt[sup - 1, i1] += rowTot;
                        htmlStr.Append("<td class='cellBorder " + cl + "' align='right'><b>" + rowt.ToString() + "</b></td>");
                        htmlStr.Append("<td class='cellBorder " + cl + "' align='right'><b>" + rowTot.ToString() + "</b></td>");
                    }
                    htmlStr.Append("</tr>");
                }
                htmlStr.Append("<tr>");
                htmlStr.Append("<td class='cellBorder'></td>");
                // The footer prints all three sections of column totals in the same slot order,
                // after one blank label cell.
                for (int sup = 0; sup < 3; sup++)
                {
                    i1 = 0;
                    for (; i1 < colspan; i1++)
                    {
                        htmlStr.Append("<td align='right' class='cellBorder'><b>" + vt[sup, i1] + "</b></td>");
                    }
                }
                htmlStr.Append("</tr>");

                htmlStr.Append("</table>");
                htmlStr.Append("</td></tr>");
                htmlStr.Append("</table>");
                htmlStr.Append("</div>");
                htmlStr.Append("</br>" + General.AppendUtilityButtons(true, "_onCancelClick()"));

            }
            else
            {
                // When the source table has no rows, there are no years, and "No dues" is returned
                // instead of a table.
                htmlStr.Append("<span class='style24'>No dues</span>");
            }
        }
        else
        {
            // Returned when the DAL gives a null table.
            htmlStr.Append("<span class='style24'>Error while getting details</span>");
        }
        return htmlStr.ToString();
    }
    #endregion
}
