/*
 * Builds fee-dues reports as HTML strings that client script requests through the Ajax library.
 * Page_Load registers this page class and AjaxGeneral for Ajax calls and, on the first request,
 * hooks the body's load event. Each report method asks CAPAdminDAL.ShowStudentsDuesList for a
 * DataSet, filters its tables with DataTable.Select expressions, and writes nested HTML tables
 * with one row per student and branch and grand totals. Totals are kept in arrays indexed by
 * column position, so the order of header cells, student cells and total cells must stay in step.
 * FillBranchAndYear and ShowFeeTypes return markup from General for the selection controls that
 * come before a report.
 */
using System;
using System.Data;
using System.Linq;
using Ajax;
using System.Text;
using System.Web;
using NsCAPDAL;
using AmountInWords;

public partial class Feepayments_rptfeedues : System.Web.UI.Page
{
    /// <summary>
    /// Set to a new CAPAdminDAL at the start of each report method; no method reads a value left in
    /// it by an earlier call.
    /// </summary>
    CAPAdminDAL objAdmin;
    /// <summary>
    /// Runs on every request: the Ajax type registration happens each time, while the onload hook
    /// is added only when the request is not a postback.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Registration exposes the [AjaxMethod] methods of this page, and those of AjaxGeneral, to
        // the page's client script.
        Utility.RegisterTypeForAjax(typeof(Feepayments_rptfeedues));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));

        if (!IsPostBack)
        {
            // The master page's body element is found by id; FindControl returns null if the
            // master has no control with that id, and then no onload hook is added.
            System.Web.UI.HtmlControls.HtmlGenericControl MasterBody = 
                 (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");

            if (MasterBody != null)
            {
                // Sets the body's onload attribute so that the client function _onBodyLoad runs
                // once the page has loaded.
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Returns the string form of General.ShowBranchAndYear's result for the course, passing an
    /// empty string and the script text "_fillFeeTypes()" as its other two arguments.
    /// </summary>
    [AjaxMethod]
    public string FillBranchAndYear(int courseId)
    {
        General objGeneral = new General();
        return objGeneral.ShowBranchAndYear(courseId, "", "_fillFeeTypes()").ToString();
    }

    /// <summary>
    /// Reads six tables from the DAL (branches, semester/year rows, student dues per head,
    /// per-student balances by fee type and year, head names, and students per branch and semester)
    /// and writes one inner table per semester row. Within it each branch gets a section with a
    /// column for every head of that year, plus Prev.Dues and Total Due. Returns an empty string
    /// when the DAL returns null.
    /// </summary>
    [AjaxMethod]
    public string ShowDuesReport(int courseId, int branchId, int semesterId, int feeTypeId, string seatType, bool excludeScholars, bool excludePermission,int batch,int yearId)
    {
        StringBuilder reportStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Convert.ToChar(string) needs a string of exactly one character; a longer or empty
        // seatType throws FormatException and a null one throws ArgumentNullException.
        DataSet dsDues = objAdmin.ShowStudentsDuesList(courseId, semesterId, branchId, feeTypeId, System.Convert.ToChar(seatType),batch,yearId);
         
        // When the DataSet is null nothing is appended, and the method returns an empty string.
        if(dsDues != null)
        {
            // The DAL's result order fixes these table positions; if that order changes, each
            // table below takes on the wrong role.
            DataTable dtBranch= dsDues.Tables[0];
            DataTable dtSemYear = dsDues.Tables[1];
            DataTable dtStudDues = dsDues.Tables[2];
            DataTable dtYearRevenue = dsDues.Tables[3];
            DataTable dtRevenue = dsDues.Tables[4];
            DataTable dtSemBranchStud = dsDues.Tables[5];

            int branches = dtBranch.Rows.Count;
            bool dataExists = true;

            if(branches == 0)
            {
                branches = 1; 
                dataExists = false;
            }
            int[] arrBranchId = new int[branches];
            string[] arrBranchName = new string[branches];

            if(!dataExists)
            {
                arrBranchId[0] = 0;
                arrBranchName[0] = "-";
            }
            else
            {
                // branches is reset so it can serve as the write index; after the loop it equals
                // the row count again.
                branches = 0;
                foreach (DataRow drBranch in dtBranch.Rows)
                {   arrBranchId[branches] = System.Convert.ToInt16(drBranch["BranchId"]);
                    arrBranchName[branches] = drBranch["BranchName"].ToString();
                    branches++;
                }
            }

            // These fragments are appended to Select filter strings. The date fragment uses the
            // #...# date literal of DataColumn expressions and keeps rows whose DueDate is before
            // the current time from General.ConvertUTCTimeToIndianTime, or whose DueDate is empty.
            string excludeScholarship = (excludeScholars == true) ? " And Scholarship<>1" : "";
            string excludePerm = (excludePermission == true) ? " And (DueDate<#" + General.ConvertUTCTimeToIndianTime() + "# Or DueDate Is Null)" : "";

            reportStr.Append("<div style='background-color:White;overflow:auto' id='tblReport'>");
            reportStr.Append("<table width=95%' style='border-width:1px;border-color:black' cellpadding='2' cellspacing=1''>");
            reportStr.Append("<tr><td>" + General.ReportHead("FEES DUES") + "</td></tr>");

            string[] arrCols = { "YearId", "RevenueId" };
            // ToTable with distinct = true yields each (YearId, RevenueId) pair once, so every
            // head appears once for each year it has dues in.
            DataTable dtDisplay = dtStudDues.DefaultView.ToTable(true, arrCols);

            // slNo is not reset per semester or branch, so serial numbers run on through the whole
            // report.
            int slNo = 1, revLength, i;
            double semTotal, grandTotal = 0;
            DataRow[] drRevs,drBranchStud,drRevFee;
            AmountInWords.AmountInWords objAmount = new AmountInWords.AmountInWords();

            foreach (DataRow drSemYear in dtSemYear.Rows)
            {
                // Reset for each semester: it turns true only when a student row is printed, and
                // only then is the Total row written.
                dataExists = false;
                int semYearId = System.Convert.ToInt16(drSemYear["YearId"]);
                // The heads for this semester are those of its year plus those stored with YearId
                // 0, which show in every semester.
                drRevs = dtDisplay.Select("YearId=" + semYearId + " Or YearId=0");
                // revLength becomes heads + 6: four leading cells (Sl.No, Roll.No, name,
                // scholarship), the heads, Prev.Dues and Total Due. For example 3 heads give a
                // heading colspan of 9.
                revLength = drRevs.Length + 1;

                // One slot per head plus a last slot for previous dues. After the head loop the
                // cell index cols equals drRevs.Length, which is the index of that last slot.
                double[] yearRows = new double[drRevs.Length + 1];
 
                revLength += 5;
                reportStr.Append("<tr><td>");
                reportStr.Append("<table width='100%' border='1' cellspacing='0' cellpadding='2'>");

                for(i=0;i<arrBranchId.Length;i++)
                {                    
                    // Students of this branch in this semester; with excludeScholars set, the
                    // Scholarship<>1 fragment is added to the filter.
                    drBranchStud = dtSemBranchStud.Select("BranchId=" + arrBranchId[i] + " And SemesterId=" + drSemYear["SemesterId"].ToString() + excludeScholarship);

                    if (drBranchStud.Length > 0)
                    {
                        // This lookup filters on the year alone, so it gives the same result for
                        // every branch. When the year has no rows, only the "Due date(s) not
                        // applied" line is written for the branch.
                        DataRow[] yearRevs=dtYearRevenue.Select("YearId=" + semYearId);
                        if (yearRevs.Length > 0)
                        {
                            // "-" is the placeholder name set when the DAL returned no branches.
                            if (arrBranchName[i] != "-")
                            {
                                reportStr.Append("<tr class='reportHeading2'><td colspan='" + revLength + "' align='left'>" + HttpUtility.HtmlEncode(drSemYear["SemesterName"].ToString()) + " - " + HttpUtility.HtmlEncode(arrBranchName[i]) + "</td></tr>");
                            }
                            else
                            {
                                reportStr.Append("<tr class='reportHeading2'><td colspan='" + revLength + "' align='left'>" + HttpUtility.HtmlEncode(drSemYear["SemesterName"].ToString()) + "</td></tr>");
                            }
                            // The header cells must match the data cells written for each student
                            // below: four fixed cells, one per head, then two trailing cells.
                            reportStr.Append("<tr class='reportHeading2'><td>Sl.No</td><td>Roll.No</td><td>Student Name</td><td>Scholaship</td>");

                            foreach (DataRow drRev in drRevs)
                            {
                           
                                // Gets the display name of the head; [0] throws
                                // IndexOutOfRangeException unless table 4 has a row for every head
                                // id in the dues.
                                DataRow[] drRevData=dtRevenue.Select("RevenueId=" + drRev["RevenueId"].ToString());
                                reportStr.Append("<td>" + HttpUtility.HtmlEncode(drRevData[0]["RevenueName"].ToString()) + "</td>");
                            }

                            reportStr.Append("<td>Prev.Dues</td><td align='right'>Total Due</td></tr>");

                            foreach (DataRow drStud in drBranchStud)
                            {
                                // The row is built apart and appended only when the student has
                                // something due, so students with nothing outstanding are left out
                                // and use no serial number.
                                StringBuilder rowStr = new StringBuilder();
                                bool dataExistsStud = false;
                                double studentTotal = 0;
                                // SeatType and AdmissionStatus must each convert to a single char;
                                // they are matched against the dues rows below.
                                char seatTypeId = System.Convert.ToChar(drStud["SeatType"]);
                                char admissionStatus = System.Convert.ToChar(drStud["AdmissionStatus"]);
                                bool scholarship = false;
                                // A null Scholarship is shown as "No".
                                if (drStud["Scholarship"] != DBNull.Value)
                                {
                                    scholarship = System.Convert.ToBoolean(drStud["Scholarship"]);
                                }
                                rowStr.Append("<tr class='reportData1'><td>" + slNo + "</td><td>" + HttpUtility.HtmlEncode(drStud["RollNo"].ToString()) + "</td>");
                                rowStr.Append("<td>" + HttpUtility.HtmlEncode(drStud["StudentName"].ToString()) + "</td><td>" + ((scholarship == true) ? "Yes" : "No") + "</td>");
                                int cols = 0;
                                foreach (DataRow drRev in drRevs)
                                {
                                    // Decides whether the head applies to this student: 'A' in
                                    // AdmissionType or EntryType matches everyone, otherwise the
                                    // value must equal the student's seat type or admission
                                    // status. For example a student with seat type 'M' matches
                                    // rows with AdmissionType 'A' or 'M'.
                                    DataRow[] drRevNewFee=dtStudDues.Select("RevenueId=" + drRev["RevenueId"].ToString() +" And (YearId=" + drRev["YearId"].ToString() + ") And (AdmissionType='A' Or AdmissionType='" + seatTypeId + "') And (EntryType='A' Or EntryType='" + admissionStatus + "')");

                                     if (drRevNewFee.Length > 0)
                                     {
                                        // Uses the fee type of the first matching dues row to find
                                        // this student's balance for the semester's year, with the
                                        // due-date filter applied; only the first balance row
                                        // found is used.
                                        drRevFee=dtYearRevenue.Select("StudentId=" + drStud["StudentId"].ToString() + " And FeeTypeId=" + drRevNewFee[0]["FeeTypeId"].ToString() + " And YearId=" + semYearId + excludePerm);

                                       if (drRevFee.Length > 0)
                                       {
                                           double balanceAmount = System.Convert.ToDouble(drRevFee[0]["BalanceAmount"]);
                                           // A zero or negative balance leaves the cell blank and
                                           // is added to no total.
                                           if (balanceAmount > 0)
                                           {
                                               rowStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", balanceAmount) + "</td>");
                                               yearRows[cols] += balanceAmount;
                                               studentTotal += balanceAmount;
                                               dataExistsStud = true;
                                           }
                                           else
                                           {
                                               rowStr.Append("<td>&nbsp;</td>");
                                           }
                                       }
                                       else
                                       {
                                           rowStr.Append("<td>&nbsp;</td>");
                                       }
                                   }
                                   else
                                   {
                                       rowStr.Append("<td>&nbsp;</td>");
                                   }
                                   cols++;
                                }                               

                                // Adds up the student's balances of all earlier years, whatever
                                // the fee type; the due-date filter is not part of this
                                // expression. Compute returns DBNull when no row matches, hence
                                // the check.
                                object prevDues = dtYearRevenue.Compute("Sum(BalanceAmount)", "StudentId=" + drStud["StudentId"].ToString() + " And YearId<" + semYearId);

                               if (prevDues != null && prevDues != DBNull.Value)
                                {
                                    rowStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", prevDues));
                                    yearRows[cols] += System.Convert.ToDouble(prevDues);
                                    studentTotal += System.Convert.ToDouble(prevDues);
                                    dataExistsStud = true;
                                }
                                else
                                {
                                    rowStr.Append("<td>&nbsp;</td>");
                                }
                            
                                // The "#.00" format differs from the other cells: 1234.5 prints as
                                // "1234.50" and 0 prints as ".00".
                                rowStr.Append("<td align='right'>" + (studentTotal.ToString("#.00")) + "</td></tr>");

                                if (dataExistsStud)
                                {    
                                    reportStr.Append(rowStr.ToString());
                                    slNo++;
                                    dataExists = true;
                                }
                            }
                        }
                        else
                        {
                            reportStr.Append("<tr class='reportHeading2'><td> " + HttpUtility.HtmlEncode(drSemYear["SemesterName"].ToString()) + " - Due date(s) not applied to any fee</td></tr>");
                        }
                    }
                }

                // semTotal adds every slot of yearRows, previous dues included. For example heads
                // of 1000 and 500 and previous dues of 200 give a Total cell of 1700.
                semTotal = 0;
                if (dataExists)
                {

                    reportStr.Append("<tr class='reportHeading1'><td align='right' colspan='4'>Total</td>");
                    for (i = 0; i < yearRows.Length; i++)
                    {
                        reportStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", yearRows[i]) + "</td>");
                        semTotal += yearRows[i];
                    }
                    reportStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", semTotal) + "</td></tr>");
                    grandTotal += semTotal;
                }
              
                // The amount in words is written only for a positive semester total, converted to
                // decimal for ConvertIntoWords.
                if (semTotal > 0)
                {
                    reportStr.Append("<tr><td align='right' class='reportHeading1' colspan='" + revLength + "'>" + objAmount.ConvertIntoWords(System.Convert.ToDecimal(semTotal)) + "</td></tr>");
                }
                reportStr.Append("</table>");
                reportStr.Append("</td></tr>");
                
            }

            // The grand total over all semesters appears only in words; no numeric grand-total row
            // is written.
            if(grandTotal > 0)
            {
                reportStr.Append("<tr><td class='reportHeading1' align='right'>" + objAmount.ConvertIntoWords(System.Convert.ToDecimal(grandTotal)) + "</td></tr>");
            }
            
            reportStr.Append("</table>");
            // The utility buttons follow the report, with _onCancelClick() passed as the client
            // handler.
            reportStr.Append("</div><br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        return reportStr.ToString();
    }

    /// <summary>
    /// This variant lays out one table per branch, with a column for each fee head returned in
    /// table 3 and a TOTAL column. excludeScholars leaves out scholarship students and
    /// excludePermission the dues whose (permitted) due date is still ahead.
    /// </summary>
    [AjaxMethod]
    public string ShowDuesReportNew(int courseId, int branchId, int semesterId, int feeTypeId, string seatType, bool excludeScholars, bool excludePermission, int batch, int yearId, string yearName, string semName)
    {
        // Same DAL call as ShowDuesReport, but only the first four tables are read here: branches,
        // students, dues per student and head, and the heads.
        StringBuilder reportStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet dsDues = objAdmin.ShowStudentsDuesList(courseId, semesterId, branchId, feeTypeId, System.Convert.ToChar(seatType), batch, yearId);

        // An empty string is returned when the DAL returns null.
        if (dsDues != null)
        {
            DataTable dtBranch = dsDues.Tables[0];
            DataTable dtStudents = dsDues.Tables[1];
            DataTable dtStudDues = dsDues.Tables[2];
            DataTable dtRevenue = dsDues.Tables[3];

            int branches = dtBranch.Rows.Count;
            bool dataExists = true;

            // Same placeholder-branch handling as in ShowDuesReport: one branch with id 0 named
            // "-" when the DAL returns no branches.
            if (branches == 0)
            {
                branches = 1;
                dataExists = false;
            }
            int[] arrBranchId = new int[branches];
            string[] arrBranchName = new string[branches];

            if (!dataExists)
            {
                arrBranchId[0] = 0;
                arrBranchName[0] = "-";
            }
            else
            {
                branches = 0;
                foreach (DataRow drBranch in dtBranch.Rows)
                {
                    arrBranchId[branches] = System.Convert.ToInt16(drBranch["BranchId"]);
                    arrBranchName[branches] = drBranch["BranchName"].ToString();
                    branches++;
                }
            }

            // Compares the Scholarship column with the boolean false here, while ShowDuesReport
            // compares it with 1.
            string excludeScholarship = (excludeScholars == true) ? " And Scholarship=false" : "";
            string excludePerm = (excludePermission == true) ? " And (DueDate<#" + General.ConvertUTCTimeToIndianTime() + "# Or DueDate Is Null)" : "";

            // A nonzero batch replaces the semester name, so batch 3 with year name "X" gives the
            // heading "X FEES DUES OF  BATCH 3 STUDENTS".
            semName = (batch == 0) ? semName : " BATCH " + batch;
            // The heading is HTML-encoded here, before it is handed to General.ReportHead.
            string heading = HttpUtility.HtmlEncode(yearName +" FEES DUES OF " + semName+ " STUDENTS");
            reportStr.Append("<div style='background-color:White;overflow:auto' id='tblReport'>");
            reportStr.Append("<table width=95%' style='border-width:1px;border-color:black' cellpadding='2' cellspacing='1'>");
            reportStr.Append("<tr><td>");
            reportStr.Append(General.ReportHead(heading));
            reportStr.Append("</td></tr>");

            int slNo = 1;
            
            AmountInWords.AmountInWords objAmount = new AmountInWords.AmountInWords();

            // The column header row is built once and written again at the top of each branch
            // section.
            StringBuilder reportHeading = new StringBuilder();

            reportHeading.Append("<tr class='reportHeading2'><td>Sl.No</td><td>Roll.No</td><td>Name</td>");
            foreach (DataRow drRevs in dtRevenue.Rows)
            {
                reportHeading.Append("<td>" + HttpUtility.HtmlEncode(drRevs["RevenueName"].ToString()) + "</td>");
            }

            // One slot per head plus a last slot for the row total; 4 heads give cols 5, with
            // index 4 holding the total. grandTotalRow and each branch's rowTotalArray use the
            // same indexes.
            int cols = dtRevenue.Rows.Count + 1;

            double[] grandTotalRow = new double[cols];

            reportHeading.Append("<td align='right'>TOTAL</td></tr>");


            reportStr.Append("<tr><td>");
            reportStr.Append("<table width='100%' border='1' cellspacing='2' cellpadding='2'>");

            int k = 0;

            for (int i = 0; i < arrBranchId.Length; i++)
            {
                // Every student matched here is printed, even with no dues, unlike the methods
                // below.
                DataRow[] drBranchStudents = dtStudents.Select("BranchId=" + arrBranchId[i] + excludeScholarship);

                // New for each branch, so each branch's totals row covers only its own students.
                double[] rowTotalArray = new double[cols];

                if (drBranchStudents.Length > 0)
                {
                    // cols + 3 spans the three leading cells, the heads and the total; 4 heads
                    // give colspan 8.
                    reportStr.Append("<tr class='reportHeading1'><td align='left' colspan='" + (cols + 3) + "'>" + HttpUtility.HtmlEncode(arrBranchName[i]) + "</td></tr>");
                    reportStr.Append(reportHeading.ToString());

                    // Serial numbers start again at 1 in each branch.
                    slNo = 1;

                    foreach (DataRow drStud in drBranchStudents)
                    {
                        reportStr.Append("<tr class='reportData1'><td>" + slNo + "</td>");

                        reportStr.Append("<td>" + HttpUtility.HtmlEncode(drStud["RollNo"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(drStud["StudentName"].ToString()) + "</td>");

                        double rowTotal = 0;
                        // k follows the head position, so each balance lands in the same slot as
                        // its header column.
                        k = 0;
                        foreach (DataRow drRevs in dtRevenue.Rows)
                        {
                            // Only the first matching row's balance is shown; any further rows for
                            // the same student and head are not counted.
                            DataRow[] drRevFee = dtStudDues.Select("StudentId=" + drStud["StudentId"].ToString() + " And RevenueId=" + drRevs["RevenueId"].ToString() + excludePerm);
                            
                            if (drRevFee.Length > 0)
                            {
                                double balance = System.Convert.ToDouble(drRevFee[0]["BalanceAmount"]);
                                reportStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", balance) + "</td>");
                                rowTotal += balance;
                                rowTotalArray[k] += balance;
                                grandTotalRow[k] += balance;
                            }
                            else
                            {
                                reportStr.Append("<td>&nbsp;</td>");
                            }
                            k++;

                        }
                        // report row total

                        rowTotalArray[k] += rowTotal;
                        // After the head loop k equals the head count, which is the slot for the
                        // row total.
                        grandTotalRow[k] += rowTotal;


                        reportStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", rowTotal) + "</td>");
                        reportStr.Append("</tr>");
                        slNo++;
                    }

                    // report total
                    reportStr.Append("<tr class='reportHeading2'><td colspan='3' align='right'>" + HttpUtility.HtmlEncode(arrBranchName[i]) + " TOTALS </td>");
                    // The branch totals row reads the same slots in header order, then the total
                    // slot at index k.
                    k = 0;
                    foreach (DataRow drRevs in dtRevenue.Rows)
                    {
                        reportStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", rowTotalArray[k]) + "</td>");
                        k++;
                    }

                    reportStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", rowTotalArray[k]) + "</td>");
                    reportStr.Append("</tr>");
                }               
            }


            // The grand totals row is written even when no branch had students, in which case
            // every cell shows 0.
            reportStr.Append("<tr class='reportHeading2'><td colspan='3' align='right' >GRAND TOTALS</td>");
            
            k = 0;
            foreach (DataRow drRevs in dtRevenue.Rows)
            {
                reportStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", grandTotalRow[k]) + "</td>");
                k++;
            }

            reportStr.Append("<td align='right'>" + string.Format("{0:0,0.00}", grandTotalRow[k]) + "</td>");
            reportStr.Append("</tr>");

            
            reportStr.Append("</table></td></tr>");
            reportStr.Append("</table>");
            reportStr.Append("</div><br/>"+General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        return reportStr.ToString();
    }

    /// <summary>
    /// Differs from ShowDuesReportNew in four ways: it uses the longer DAL overload, drops the
    /// scholarship-only head per cell instead of dropping scholarship students, sums all year rows
    /// of a head, and prints only students who have some dues. Each roll number calls the client
    /// function showFeeCard when clicked.
    /// </summary>
    [AjaxMethod]
    public string ShowDuesReportNew_VALSAVAN(int courseId, int branchId, int semesterId, int feeTypeId,int seatTypeId, bool excludeScholars, bool excludePermission, int batch, int yearId, string yearName, string semName)
    {
        StringBuilder reportStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();

        // The fee type goes as a string, with section 0 and the three boolean options false, so
        // any scholarship handling happens in this method.
        DataSet dsDues = objAdmin.ShowStudentsDuesList(courseId, semesterId, branchId, feeTypeId.ToString(), seatTypeId, batch, yearId, 0, false,false,false);

        if (dsDues != null)
        {
            DataTable dtBranch = dsDues.Tables[0];
            DataTable dtStudents = dsDues.Tables[1];
            DataTable dtStudDues = dsDues.Tables[2];
            DataTable dtRevenue = dsDues.Tables[3];

            // Same placeholder-branch handling as in the methods above.
            int branches = dtBranch.Rows.Count;
            bool dataExists = true;

            if (branches == 0)
            {
                branches = 1;
                dataExists = false;
            }
            int[] arrBranchId = new int[branches];
            string[] arrBranchName = new string[branches];

            if (!dataExists)
            {
                arrBranchId[0] = 0;
                arrBranchName[0] = "-";
            }
            else
            {
                branches = 0;
                foreach (DataRow drBranch in dtBranch.Rows)
                {
                    arrBranchId[branches] = System.Convert.ToInt16(drBranch["BranchId"]);
                    arrBranchName[branches] = drBranch["BranchName"].ToString();
                    branches++;
                }
            }

            // This version filters on the Permission column, unlike ShowDuesReportNew, which
            // filters on DueDate.
            string excludePerm = (excludePermission == true) ? " And (Permission<#" + General.ConvertUTCTimeToIndianTime() + "# Or Permission Is Null)" : "";

            semName = (batch == 0) ? semName : " BATCH " + batch;
            string heading = HttpUtility.HtmlEncode(yearName + " FEES DUES OF " + semName + " STUDENTS");
            reportStr.Append("<center><div style='background-color:White;overflow:auto' id='tblReport'>");
            reportStr.Append("<table width=95%' style='border-collapse:collapse;border-color:black' cellpadding='2' cellspacing='0' class='reportTable'>");
            reportStr.Append("<tr><td>");
            reportStr.Append(General.ReportHead(heading));
            reportStr.Append("</td></tr>");

            int slNo = 1;

            AmountInWords.AmountInWords objAmount = new AmountInWords.AmountInWords();

            StringBuilder reportHeading = new StringBuilder();

            reportHeading.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder'>Sl.No</td><td class='cellBorder'>Roll.No</td><td class='cellBorder'>Name</td>");
            foreach (DataRow drRevs in dtRevenue.Rows)
            {
                reportHeading.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drRevs["RevenueName"].ToString()) + "</td>");
            }

            int cols = dtRevenue.Rows.Count + 1;

            double[] grandTotalRow = new double[cols];

            reportHeading.Append("<td align='right' class='cellBorder'>TOTAL</td></tr>");


            reportStr.Append("<tr><td>");
            reportStr.Append("<table width='100%' border='0' cellspacing='0' cellpadding='2'>");

            int k = 0;

            for (int i = 0; i < arrBranchId.Length; i++)
            {
                // No scholarship filter here; scholarship students are handled cell by cell below.
                DataRow[] drBranchStudents = dtStudents.Select("BranchId=" + arrBranchId[i]);

                double[] rowTotalArray = new double[cols];

                if (drBranchStudents.Length > 0)
                {
                    // cols + 3 covers the three leading columns, the heads and the total.
                    reportStr.Append("<tr class='reportHeading2WithBackground'><td align='left' colspan='" + (cols + 3) + "' class='cellBorder'>" + HttpUtility.HtmlEncode(arrBranchName[i]) + "</td></tr>");
                    reportStr.Append(reportHeading.ToString());

                    slNo = 1;

                    foreach (DataRow drStud in drBranchStudents)
                    {
                        StringBuilder rowCells = new StringBuilder();

                        double rowTotal = 0;
                        k = 0;

                        bool hasDues = false;

                        // Convert.ToBoolean throws InvalidCastException on DBNull, so this path
                        // needs a non-null Scholarship for every student, unlike ShowDuesReport,
                        // which checks for DBNull.
                        bool scholarship = System.Convert.ToBoolean(drStud["Scholarship"]);

                        foreach (DataRow drRevs in dtRevenue.Rows)
                        {
                                // A cell is blanked only when all three hold: the student has a
                                // scholarship, excludeScholars is set, and the head's RevenueId
                                // reads "10" as a string. Every other head of a scholarship
                                // student is still filled.
                                if (!scholarship || !excludeScholars || (drRevs["RevenueId"].ToString() != "10"))
                                {
                                    DataRow[] drRevFee = dtStudDues.Select("StudentId=" + drStud["StudentId"].ToString() + " And RevenueId=" + drRevs["RevenueId"].ToString() + excludePerm);

                                    if (drRevFee.Length > 0)
                                    {
                                        // The rows are the head's dues of each year: all of them count.
                                        double balance = drRevFee.Sum(drYearFee => System.Convert.ToDouble(drYearFee["BalanceAmount"]));
                                        rowCells.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", balance) + "</td>");
                                        rowTotal += balance;
                                        rowTotalArray[k] += balance;
                                        grandTotalRow[k] += balance;
                                        hasDues = true;
                                    }
                                    else
                                    {
                                        rowCells.Append("<td class='cellBorder'>&nbsp;</td>");
                                    }
                                }
                                else
                                {
                                    rowCells.Append("<td class='cellBorder'>&nbsp;</td>");
                                }
                                k++;

                        }

                        // Branch and grand totals take a student's row total only when the row is
                        // printed, so the total slot equals the sum of the printed Total cells.
                        if (hasDues)
                        {
                            // report row total

                            rowTotalArray[k] += rowTotal;
                            grandTotalRow[k] += rowTotal;

                            
                            reportStr.Append("<tr class='reportData1'><td class='cellBorder'>" + slNo + "</td>");

                            // The roll number is JavaScript-string encoded and then attribute
                            // encoded, because it sits inside a quoted script literal that is
                            // itself inside the onclick attribute.
                            reportStr.Append("<td class='cellBorder'><span class='spanLink' onclick=\"showFeeCard('" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(drStud["RollNo"].ToString())) + "')\">" + HttpUtility.HtmlEncode(drStud["RollNo"].ToString()) + "</span></td><td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStud["StudentName"].ToString()) + "</td>");
                            reportStr.Append(rowCells.ToString());
                            reportStr.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", rowTotal) + "</td>");
                            reportStr.Append("</tr>");
                            slNo++;
                        }
                    }

                    // report total
                    reportStr.Append("<tr class='reportHeading2WithBackground'><td colspan='3' align='right' class='cellBorder'>" + HttpUtility.HtmlEncode(arrBranchName[i]) + " TOTALS </td>");
                    k = 0;
                    foreach (DataRow drRevs in dtRevenue.Rows)
                    {
                        reportStr.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", rowTotalArray[k]) + "</td>");
                        k++;
                    }

                    reportStr.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", rowTotalArray[k]) + "</td>");
                    reportStr.Append("</tr>");
                }
            }


            reportStr.Append("<tr class='reportHeading2WithBackground'><td colspan='3' align='right' >GRAND TOTALS</td>");

            k = 0;
            foreach (DataRow drRevs in dtRevenue.Rows)
            {
                reportStr.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", grandTotalRow[k]) + "</td>");
                k++;
            }

            reportStr.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", grandTotalRow[k]) + "</td>");
            reportStr.Append("</tr>");


            reportStr.Append("</table></td></tr>");
            reportStr.Append("</table>");
            reportStr.Append("</div></center><br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        return reportStr.ToString();
    }



    /// <summary>
    /// Writes a Committed/Paid/Balance triplet for every head of every year in arrYearId. It adds a
    /// year subtotal triplet when more than one year is shown and an overall triplet at the end,
    /// after five leading cells (Sl.No, Roll.No, name, student and parent mobile). arrYearName runs
    /// parallel to arrYearId and must be at least as long. Section, detained, scholarship and
    /// total-due options are passed to the DAL.
    /// </summary>
    [AjaxMethod]
    public string ShowDuesReportNew_VALSAVAN_New(int courseId, int branchId, int semesterId, string feeTypeIds, int seatTypeId, bool excludeScholars, bool excludePermission, int batch, int yearId, string yearName, string semName, int[] arrYearId, string[] arrYearName, int sectionId, bool includedetained, string asondate,bool totalduestudents)
    {
        StringBuilder reportStr = new StringBuilder();
        objAdmin = new CAPAdminDAL();

        // excludeScholars goes to the DAL here, so this method does no scholarship filtering of
        // its own.
        DataSet dsDues = objAdmin.ShowStudentsDuesList(courseId, semesterId, branchId, feeTypeIds, seatTypeId, batch, yearId, sectionId, includedetained,excludeScholars,totalduestudents);
        
        if (dsDues != null)
        {
            DataTable dtBranch = dsDues.Tables[0];
            DataTable dtStudents = dsDues.Tables[1];
            DataTable dtStudDues = dsDues.Tables[2];
            DataTable dtRevenue = dsDues.Tables[3];

            int branches = dtBranch.Rows.Count;
            bool dataExists = true;

            if (branches == 0)
            {
                branches = 1;
                dataExists = false;
            }
            int[] arrBranchId = new int[branches];
            string[] arrBranchName = new string[branches];

            if (!dataExists)
            {
                arrBranchId[0] = 0;
                arrBranchName[0] = "-";
            }
            else
            {
                branches = 0;
                foreach (DataRow drBranch in dtBranch.Rows)
                {
                    arrBranchId[branches] = System.Convert.ToInt16(drBranch["BranchId"]);
                    arrBranchName[branches] = drBranch["BranchName"].ToString();
                    branches++;
                }
            }

            // Keeps dues whose Permission is empty or earlier than asondate, as converted by
            // General.DateConversion into the #...# date literal.
            string excludePerm = (excludePermission == true) ? " And (Permission Is Null or Permission<#" + General.DateConversion(asondate) + "#)" : "";

            semName = (batch == 0) ? semName : " BATCH " + batch;

            // A year name of "-All-" is left out of the heading.
            string heading = HttpUtility.HtmlEncode(((yearName == "-All-") ? "" : yearName) + " FEES DUES OF " + semName + " STUDENTS AS ON " + asondate);

            reportStr.Append("<center><div style='background-color:White;overflow:auto;width:1000px' id='tblReport'>");

            DataTable dtDisplay = null;
            string []arrColsAll = { "RevenueId", "YearId" };
            // Distinct (RevenueId, YearId) pairs from the dues, so a year gets columns only for
            // the heads that occur in its dues.
            dtDisplay = dtStudDues.DefaultView.ToTable(true, arrColsAll);


            reportStr.Append("<table width=95%' style='border-collapse:collapse;border-color:black' border='1' cellpadding='2' cellspacing='1'>");
            reportStr.Append("<tr><td>");
            reportStr.Append(General.ReportHead(heading));
            reportStr.Append("</td></tr>");

            int slNo = 1;

            AmountInWords.AmountInWords objAmount = new AmountInWords.AmountInWords();

            StringBuilder reportHeading = new StringBuilder();

            // Each jagged array is indexed [year position][head position]. revByYearId fixes the
            // head order per year that the headers, student cells and both totals rows all follow.
            int[][] revByYearId = new int[arrYearId.Length][];
            double[][] commitTotalArray = new double[arrYearId.Length][];
            double[][] balanceTotalArray = new double[arrYearId.Length][];
            double[][] paidTotalArray = new double[arrYearId.Length][];


            reportHeading.Append("<tr class='reportHeading2WithBackground'>");
            reportHeading.Append("<td class='cellBorder'>Sl.No</td>");
            reportHeading.Append("<td class='cellBorder'>Roll.No</td>");
            reportHeading.Append("<td class='cellBorder'>Name</td>");
            reportHeading.Append("<td class='cellBorder'>Student Mobile</td>");
            reportHeading.Append("<td class='cellBorder'>Parent Mobile</td>");
            int cols = 3;
            int revCount = 0;


            for (int i = 0; i < arrYearId.Length; i++)
            {

                // A year with no dues rows gets zero-length arrays and adds no columns to any row.
                DataRow[] drRevs = dtDisplay.Select("YearId=" + arrYearId[i]);
                revByYearId[i] = new int[drRevs.Length];
                commitTotalArray[i] = new double[drRevs.Length];
                paidTotalArray[i] = new double[drRevs.Length];
                balanceTotalArray[i] = new double[drRevs.Length];

                if (drRevs.Length > 0)
                {
                    // A year's heading spans three cells per head. For example, 4 heads give
                    // colspan 12, and cols grows by the same 12 cells.
                    reportHeading.Append("<td colspan='" + System.Convert.ToString(drRevs.Length * 3) + "' class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(arrYearName[i]) + "</td>");
                    cols += drRevs.Length * 3;
                    revCount = 0;
                    foreach (DataRow drRevDisplay in drRevs)
                    {
                        // Head ids go through Convert.ToInt16, so they must fit in 16 bits.
                        revByYearId[i][revCount] = System.Convert.ToInt16(drRevDisplay["RevenueId"]);
                        revCount++;
                    }

                    if (arrYearId.Length > 1)
                    {
                        reportHeading.Append("<td class='cellBorder' colspan='3'>-</td>");
                        cols += 3;
                    }
                }
            }
            reportHeading.Append("<td align='center' class='cellBorder' colspan='3'>Total</td>");
            reportHeading.Append("</tr>");
            // Second header row: the filler spans the five leading cells, then one cell spanning
            // three per head.
            reportHeading.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder' colspan='5'>&nbsp;</td>");

            



            for (int i = 0; i < arrYearId.Length; i++)
            {
                if (revByYearId[i].Length > 0)
                {
                    for (int j = 0; j < revByYearId[i].Length; j++)
                    {
                        // If a head id has no row in the heads table, its cell is left blank.
                        DataRow[] drRevHead = dtRevenue.Select("RevenueId=" + revByYearId[i][j].ToString());
                        reportHeading.Append("<td class='cellBorder' align='center' colspan='3'>&nbsp;");
                        if (drRevHead.Length > 0)
                        {
                            reportHeading.Append(HttpUtility.HtmlEncode(drRevHead[0]["RevenueName"].ToString()));
                        }
                        reportHeading.Append("</td>");
                        
                    }
                    if (arrYearId.Length > 1)
                    {
                        reportHeading.Append("<td class='cellBorder' colspan='3' align='center'>" + HttpUtility.HtmlEncode(arrYearName[i]) + " Total</td>");
                    }
                }
            }

            reportHeading.Append("<td align='right' class='cellBorder' colspan='3'>&nbsp;</td>");
            reportHeading.Append("</tr>");

            // Third header row: Committed, Paid and Balance under each head, each year subtotal
            // and the final total.
            reportHeading.Append("<tr class='reportHeading2WithBackground'><td class='cellBorder' colspan='5'>&nbsp;</td>");

            for (int i = 0; i < arrYearId.Length; i++)
            {
                if (revByYearId[i].Length > 0)
                {
                    for (int j = 0; j < revByYearId[i].Length; j++)
                    {
                        DataRow[] drRevHead = dtRevenue.Select("RevenueId=" + revByYearId[i][j].ToString());
                        reportHeading.Append("<td class='cellBorder' align='center'>Committed</td>");
                        reportHeading.Append("<td class='cellBorder' align='center'>Paid</td>");
                        reportHeading.Append("<td class='cellBorder' align='center'>Balance</td>");
                    }
                    if (arrYearId.Length > 1)
                    {
                        reportHeading.Append("<td class='cellBorder' align='center'>Committed</td>");
                        reportHeading.Append("<td class='cellBorder' align='center'>Paid</td>");
                        reportHeading.Append("<td class='cellBorder' align='center'>Balance</td>");

                    }
                }
            }
            reportHeading.Append("<td class='cellBorder' align='center'>Committed</td>");
            reportHeading.Append("<td class='cellBorder' align='center'>Paid</td>");
            reportHeading.Append("<td class='cellBorder' align='center'>Balance</td>");
            reportHeading.Append("</tr>");

            reportStr.Append("<tr><td valign='top'>");
            reportStr.Append("<table width='100%' border='0' cellspacing='0' cellpadding='2'>");

            revCount = 0;

            // branches equals the branch row count after the fill loop, or 1 for the placeholder
            // branch.
            for (int i = 0; i < branches; i++)
            {
                DataRow[] drBranchStudents = dtStudents.Select("BranchId=" + arrBranchId[i]);

                double[][] commitRowTotalArray = new double[arrYearId.Length][];
                double[][] balanceRowTotalArray = new double[arrYearId.Length][];
                double[][] paidRowTotalArray = new double[arrYearId.Length][];


                // A year with no heads keeps a null entry in these arrays; no loop below reads it,
                // since every loop over that year's heads runs zero times.
                for (int j = 0; j < arrYearId.Length; j++)
                {
                    for (int k = 0; k < revByYearId[j].Length; k++)
                    {
                        commitRowTotalArray[j] = new double[revByYearId[j].Length];
                        paidRowTotalArray[j] = new double[revByYearId[j].Length];
                        balanceRowTotalArray[j] = new double[revByYearId[j].Length];
                    }

                }

                if (drBranchStudents.Length > 0)
                {
                    // cols + 5 spans the whole row: cols starts at the 3 total cells and adds three
                    // per head and three per year subtotal, plus the five leading columns.
                    reportStr.Append("<tr class='reportHeading2WithBackground'><td align='left' colspan='" + (cols + 5) + "' class='cellBorder'>" + HttpUtility.HtmlEncode(arrBranchName[i]) + "</td></tr>");

                    reportStr.Append(reportHeading.ToString());

                    slNo = 1;

                    foreach (DataRow drStud in drBranchStudents)
                    {
                        StringBuilder rowCells = new StringBuilder();

                        double commitRowTotal = 0;
                        double balanceRowTotal = 0;
                        double paidRowTotal = 0;
                        double committedAmount;
                        double paidAmount;
                        double balanceAmount;
                        revCount = 0;

                        bool hasDues = false;

                        string scholarship = drStud["Scholarship"].ToString();
                        bool schols = scholarship.Equals("Yes");
                        double yearCommitTotal;
                        double yearBalanceTotal;
                        double yearPaidTotal;


                        // Cells for each student go year by year and head by head in revByYearId
                        // order, so they line up under the three header rows.
                        for (int j = 0; j < arrYearId.Length; j++)
                        {
                            // The year subtotals restart for each year of each student.
                            yearCommitTotal = 0;
                            yearBalanceTotal = 0;
                            yearPaidTotal = 0;

                            for (int k = 0; k < revByYearId[j].Length; k++)
                            {
                                    DataRow[] drRevFee = dtStudDues.Select("StudentId=" + drStud["StudentId"].ToString() + " And YearId=" + arrYearId[j].ToString() + " And RevenueId=" + revByYearId[j][k].ToString() + excludePerm);

                                    if (drRevFee.Length > 0)
                                    {
                                        committedAmount = System.Convert.ToDouble(drRevFee[0]["commitamount"]);
                                        paidAmount = System.Convert.ToDouble(drRevFee[0]["paidamount"]);
                                        balanceAmount = System.Convert.ToDouble(drRevFee[0]["BalanceAmount"]);


                                        rowCells.Append("<td align='right' class='cellBorderRed'>" + General.IndianCultureAmount(committedAmount, false) + "</td>");
                                        rowCells.Append("<td align='right' class='cellBorderGreen'>" + General.IndianCultureAmount(paidAmount, false) + "</td>");
                                        rowCells.Append("<td align='right' class='cellBorderOrange'>" + General.IndianCultureAmount(balanceAmount, false) + "</td>");
                                        // Each amount is added to four sums: the student's overall
                                        // triplet, the branch arrays, the grand arrays and the
                                        // year subtotal.
                                        balanceRowTotal += balanceAmount;
                                        commitRowTotal += committedAmount;
                                        paidRowTotal += paidAmount;

                                        balanceRowTotalArray[j][k] += balanceAmount;
                                        commitRowTotalArray[j][k] += committedAmount;
                                        paidRowTotalArray[j][k] += paidAmount;


                                        balanceTotalArray[j][k] += balanceAmount;
                                        commitTotalArray[j][k] += committedAmount;
                                        paidTotalArray[j][k] += paidAmount;


                                        yearBalanceTotal += balanceAmount;
                                        yearCommitTotal += committedAmount;
                                        yearPaidTotal += paidAmount;
                                        // Students with no dues row are not printed and do not take a serial number.
                                        hasDues = true;
                                    }
                                    else
                                    {
                                        rowCells.Append("<td class='cellBorderRed'>&nbsp;</td>");
                                        rowCells.Append("<td class='cellBorderGreen'>&nbsp;</td>");
                                        rowCells.Append("<td class='cellBorderOrange'>&nbsp;</td>");
                                    }
                            }
                            // Example: two heads with committed 5000 and 3000 and paid 5000 and
                            // 1000 give a subtotal of 8000 committed and 6000 paid; the balance
                            // cell shows the year's balance sum only when it is above zero and is
                            // blank otherwise.
                            if (revByYearId[j].Length > 0  && arrYearId.Length > 1)
                            {
                                rowCells.Append("<td class='cellBorderRed' align='right'>" + General.IndianCultureAmount(yearCommitTotal, false) + "</td>");
                                rowCells.Append("<td class='cellBorderGreen' align='right'>" + General.IndianCultureAmount(yearPaidTotal, false) + "</td>");
                                rowCells.Append("<td class='cellBorderOrange' align='right'>&nbsp;");
                                if (yearBalanceTotal > 0)
                                {
                                    rowCells.Append(General.IndianCultureAmount(yearBalanceTotal, false));
                                }
                                rowCells.Append("</td>");
                            }
                        }

                        if (hasDues)
                        {
                            reportStr.Append("<tr class='reportData1'>");

                            reportStr.Append("<td class='cellBorder'>" + slNo + "</td>");


                            // The roll number cell's markup comes from General.AppendFeeCardLink.
                            reportStr.Append("<td align='left' class='cellBorder'>" + General.AppendFeeCardLink(drStud["RollNo"].ToString()) + "</td>");

                            reportStr.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drStud["StudentName"].ToString()) + "</td>");
                            reportStr.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(drStud["studentmobile"].ToString()) + "</td>");
                            // DBNull.ToString() returns an empty string, so a null father mobile
                            // also falls back to the mother's number.
                            if ((drStud["fathermobile"].ToString() == string.Empty))
                            {
                                reportStr.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(drStud["mothermobile"].ToString()) + "</td>");
                            }
                            else
                            {
                                reportStr.Append("<td class='cellBorder' align='center'>" + HttpUtility.HtmlEncode(drStud["fathermobile"].ToString()) + "</td>");
                            }


                            reportStr.Append(rowCells.ToString());


                            reportStr.Append("<td align='right' class='cellBorderRed'>" + General.IndianCultureAmount(commitRowTotal, false) + "</td>");
                            reportStr.Append("<td align='right' class='cellBorderGreen'>" + General.IndianCultureAmount(paidRowTotal, false) + "</td>");

                            reportStr.Append("<td align='right' class='cellBorderOrange'>" + General.IndianCultureAmount(balanceRowTotal, false) + "</td>");

                            reportStr.Append("</tr>");
                            slNo++;
                        }
                    }

                    // report total

                    reportStr.Append("<tr class='reportHeading2WithBackground'><td colspan='5' align='right' class='cellBorder'>" + HttpUtility.HtmlEncode(arrBranchName[i]) + " TOTALS </td>");
                    // totals sums balances, commitTotals committed amounts and paidTotals paid
                    // amounts across every year and head of the branch.
                    double totals = 0;
                    double commitTotals = 0;
                    double paidTotals = 0;

                    for (int l = 0; l < arrYearId.Length; l++)
                    {
                        double total=0;
                        double paid = 0;
                        double balance = 0;
                        for (int j = 0; j < revByYearId[l].Length; j++)
                        {
                            reportStr.Append("<td  align='right' class='cellBorderRed'>" + General.IndianCultureAmount(commitRowTotalArray[l][j], false) + "</td>");
                            reportStr.Append("<td  align='right' class='cellBorderGreen'>" + General.IndianCultureAmount(paidRowTotalArray[l][j], false) + "</td>");
                            reportStr.Append("<td align='right' class='cellBorderOrange'>" + General.IndianCultureAmount(balanceRowTotalArray[l][j], false) + "</td>");
                            balance += balanceRowTotalArray[l][j];
                            total += commitRowTotalArray[l][j];
                            paid += paidRowTotalArray[l][j];


                            totals += balanceRowTotalArray[l][j];
                            commitTotals += commitRowTotalArray[l][j];
                           paidTotals += paidRowTotalArray[l][j];
                        }
                        // The subtotal cells follow the same rule as the student rows, so this row
                        // has as many cells as the header rows.
                        if (revByYearId[l].Length > 0 && arrYearId.Length > 1)
                        {
                            reportStr.Append("<td align='right' class='cellBorderRed'>" + General.IndianCultureAmount(total, false) + "</td>");
                            reportStr.Append("<td align='right' class='cellBorderGreen'>" + General.IndianCultureAmount(paid, false) + "</td>");
                            reportStr.Append("<td align='right' class='cellBorderOrange'>&nbsp;");
                            if (balance > 0)
                            {
                                reportStr.Append(General.IndianCultureAmount(balance, false));
                            }
                            reportStr.Append("</td>");
                        }
                    }
 
                    reportStr.Append("<td align='right' class='cellBorderRed'>" + General.IndianCultureAmount(commitTotals, false) + "</td>");
                    reportStr.Append("<td align='right' class='cellBorderGreen'>" + General.IndianCultureAmount(paidTotals, false) + "</td>");
                    reportStr.Append("<td align='right' class='cellBorderOrange'>" + General.IndianCultureAmount(totals, false) + "</td>");
                    reportStr.Append("</tr>");
                }
            }


            // The grand totals come from the arrays kept across all branches, so they equal the
            // sum of the branch totals rows.
            reportStr.Append("<tr class='reportHeading2WithBackground'><td colspan='5' align='right' >GRAND TOTALS</td>");

            double grandTotals = 0;
            double commitGrandTotals = 0;
            double paidGrandTotals = 0;

            for (int l = 0; l < arrYearId.Length; l++)
            {
                double total = 0;
                double paid = 0;
                double balance = 0;

                for (int j = 0; j < revByYearId[l].Length; j++)
                {
                    reportStr.Append("<td align='right' class='cellBorderRed'>" + General.IndianCultureAmount(commitTotalArray[l][j], false) + "</td>");
                    reportStr.Append("<td align='right' class='cellBorderGreen'>" + General.IndianCultureAmount(paidTotalArray[l][j], false) + "</td>");
                    reportStr.Append("<td align='right' class='cellBorderOrange'>" + General.IndianCultureAmount(balanceTotalArray[l][j], false) + "</td>");

                    balance += balanceTotalArray[l][j];
                    total += commitTotalArray[l][j];
                    paid += paidTotalArray[l][j];
                    
                    grandTotals += balanceTotalArray[l][j];
                    commitGrandTotals += commitTotalArray[l][j];
                    paidGrandTotals += paidTotalArray[l][j];
                }
                if (revByYearId[l].Length > 0 && arrYearId.Length > 1)
                {
                    reportStr.Append("<td align='right' class='cellBorderRed'>" + General.IndianCultureAmount(total, false) + "</td>");
                    reportStr.Append("<td align='right' class='cellBorderGreen'>" + General.IndianCultureAmount(paid, false) + "</td>");
                    reportStr.Append("<td align='right' class='cellBorderOrange'>&nbsp;");
                    if (balance > 0)
                    {
                        reportStr.Append(General.IndianCultureAmount(balance, false));
                    }
                    reportStr.Append("</td>");
                }
            }
            reportStr.Append("<td align='right' class='cellBorderRed'>" + General.IndianCultureAmount(commitGrandTotals, false) + "</td>");
            reportStr.Append("<td align='right' class='cellBorderGreen'>" + General.IndianCultureAmount(paidGrandTotals, false) + "</td>");
            reportStr.Append("<td align='right' class='cellBorderOrange'>" + General.IndianCultureAmount(grandTotals, false) + "</td>");

            reportStr.Append("</tr>");

            reportStr.Append("</table></td></tr>");
            reportStr.Append("</table>");
            reportStr.Append("</div></center><br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        return reportStr.ToString();
    }


    /// <summary>
    /// When semesterid is positive, it returns General.ShowRevenueHeads for that semester;
    /// otherwise it returns the overload without arguments.
    /// </summary>
    [AjaxMethod]
    public string ShowFeeTypes(int courseId,int semesterid,string seatType)
    {
        General objGeneral = new General();
        if (semesterid > 0)
        {    
         return objGeneral.ShowRevenueHeads(semesterid);
        }
        else
        {
            return objGeneral.ShowRevenueHeads();
        }
    }

}
