/*
 * Builds fee report HTML on the server for client-side Ajax calls. The page registers itself with
 * the Ajax library. Each AjaxMethod assigns objDal a new CAPAdminDAL, calls GetFeeReport, reads
 * table 0 as committed fees and table 1 as paid fees, and returns one HTML string.
 * ShowFeeReport_Old lists students under each revenue id, with a subtotal per group and a grand
 * total. ShowFeeReport builds one row per student and one column group per requested revenue id. A
 * group splits into student and reimbursed halves when any paid row for it has a positive ramount.
 * Both methods return a short message instead of a table when the DataSet is null or either table
 * is empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NsCAPDAL;
using System.Data;
using System.Text;
using Ajax;
using AmountInWords;

public partial class Feepayments_feereport : System.Web.UI.Page
{
    /// <summary>
    /// Data access object shared by the report methods; each method assigns a fresh instance before
    /// its query, so its value is never relied on across calls.
    /// </summary>
    CAPAdminDAL objDal;

    /// <summary>
    /// Registers the page type with the Ajax library on every request, so the methods marked
    /// AjaxMethod can be called from client script. It does this before the postback check, so
    /// postbacks are covered too.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Feepayments_feereport));        
        if (!this.IsPostBack)
        {
            // Only on the first load does the master page's body element get an onload handler
            // calling _onBodyLoad(). A master page without a control named MasterBody returns
            // null, and the handler is skipped.
            System.Web.UI.HtmlControls.HtmlGenericControl objBody = (System.Web.UI.HtmlControls.HtmlGenericControl)this.Master.FindControl("MasterBody");
            if (objBody != null)
            {
                objBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }

    }
    /// <summary>
    /// Renders a flat report: one heading row per distinct RevenueId in the committed table, then
    /// that revenue's paid rows, then a subtotal. A grand total follows the last group. The HTML
    /// string goes back to the caller, and the method writes no state beyond objDal.
    /// </summary>
    [AjaxMethod()]
    public string ShowFeeReport_Old(int CourseId, int BranchId, int SemesterId, int FeeTypeId, string Course, string Branch, string Semester, int SeatTypeId, string FeeType, int SectionId, int batch, int yearId, string yearName, bool excludeScholar)
    {
        StringBuilder sb = new StringBuilder();
        objDal = new CAPAdminDAL();
        // The DAL filters by the ids passed in, including excludeScholar. The code below also
        // filters scholarship rows itself for one revenue id.
        DataSet ds = objDal.GetFeeReport(CourseId, BranchId, SemesterId, FeeTypeId, SeatTypeId, SectionId, yearId, batch, excludeScholar);
        // A null DataSet yields the Database error message at the end instead of a report.
        if (ds != null)
        {
            string seattype = string.Empty;
            DataTable dtCommittedFee = ds.Tables[0];
            DataTable dtPaidFee = ds.Tables[1];
            // Both tables must have at least one row. If either is empty, the reply is No records,
            // even when the other table has data.
            if (dtPaidFee.Rows.Count > 0 && dtCommittedFee.Rows.Count > 0)
            {
                sb.Append("<div id='tblReport' style='background-color:White'>");
                sb.Append(General.ReportHead("FEES REPORT"));
                sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sb.Append("<tr><td style='width:50%' align='right' class='reportHeading2'>Course</td><td style='width:1%'>:</td><td align='left' class='reportData1'>" + HttpUtility.HtmlEncode(Course) + "</td></tr>");
                // The Branch row is written only for a non-empty branch name; the other header
                // values are HTML-encoded before insertion.
                if (Branch!="")
                {
                    sb.Append("<tr><td class='reportHeading2' align='right'>Branch</td><td>:</td><td align='left' class='reportData1'>" + HttpUtility.HtmlEncode(Branch) + "</td></tr>");
                }
                sb.Append("<tr><td class='reportHeading2' align='right'>Semester</td><td>:</td><td align='left' class='reportData1'>" + HttpUtility.HtmlEncode(yearName) + " Payments Of " + HttpUtility.HtmlEncode(Semester) + "</td></tr>");               
                if (seattype == "C")
                {
                    seattype = "Convener";
                }
                else if (seattype == "M")
                {
                    seattype = "Management";
                }
                else
                {
                    seattype = "";
                }
                if (seattype != "")
                {
                    sb.Append("<tr><td class='reportHeading2' align='right'>Seat Type</td><td>:</td><td align='left' class='reportData1'>" + seattype + "</td></tr>");
                }
                sb.Append("<tr><td colspan='3'><table width='100%' cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='reportHeading2WithBackground'><td  align='left' class='cellBorder'>Sl.No</td><td  align='left' class='cellBorder'>Roll.No</td><td  align='left' class='cellBorder'>Student Name</td><td class='cellBorder'>Due.Date</td>");
                sb.Append("<td align='right' class='cellBorder'>Committed.Amount</td><td align='right' class='cellBorder'>Paid.Amt</td><td align='right' class='cellBorder'>Balance.Amt</td></tr>");
                // Distinct RevenueId values from the committed table decide which groups appear
                // and in what order. Paid rows whose RevenueId never occurs in the committed table
                // are not shown.
                DataTable dtFeeType = dtCommittedFee.DefaultView.ToTable(true, "RevenueId");
                double grantotalcommit = 0;
                double grantotalpaid = 0;
                double grantotalbalance = 0;
                foreach (DataRow drFeeType in dtFeeType.Rows)
                {
                    // The filter is built by concatenating the id's text, which works as a numeric
                    // comparison in a DataTable expression. The group's display name is taken from
                    // the first matching committed row.
                    DataRow[] drs = dtCommittedFee.Select("RevenueId=" + drFeeType["RevenueId"].ToString());
                    string feetypename = "";
                    if (drs.Length > 0)
                    {
                        feetypename = drs[0]["FeeTypeName"].ToString();
                    }
                    sb.Append("<tr class='reportHeading2WithBackground'><td align='left' colspan='9'>Fee Type :&nbsp;&nbsp;<span class='reportData1'>" + HttpUtility.HtmlEncode(feetypename) + "</span></td></tr>");

                    double STotalCommit = 0;
                    double STotalPaid = 0;
                    double STotalBalance = 0;
                    // Paid rows for this revenue are sorted by StudentType, then RollNo. This
                    // order sets the serial numbers below.
                    DataRow[] drPaidFees = dtPaidFee.Select("RevenueId=" + drFeeType["RevenueId"].ToString(),"StudentType,RollNo");
                    // Serial numbers restart at 1 in each revenue group, and they count only rows
                    // that pass the scholarship filter.
                    int cnt = 1;
                    foreach (DataRow drPaidFee in drPaidFees)
                    {
                        bool ScholaShipStudent = Convert.ToBoolean(drPaidFee["Scholarship"]);
                        // A row is skipped only when all three hold: the student has Scholarship
                        // true, excludeScholar is set, and the revenue id's text is exactly "10".
                        // For every other revenue id, scholarship students are still listed.
                        if (!ScholaShipStudent || (!excludeScholar || (drFeeType["RevenueId"].ToString() != "10")))
                        {
                            double studentTotalAmount = 0;
                            // A null TotalAmount or PaidAmount counts as 0, so a student with no
                            // payment shows the full committed amount as balance.
                            if (drPaidFee["TotalAmount"] != DBNull.Value)
                            {
                                studentTotalAmount = Convert.ToDouble((drPaidFee["TotalAmount"]));
                            }
                            double studentPaidAmount = 0;
                            if (drPaidFee["PaidAmount"] != DBNull.Value)
                            {
                                studentPaidAmount = Convert.ToDouble(drPaidFee["PaidAmount"]);
                            }
                            // The balance is not floored here. An overpayment, for example 5000
                            // committed and 5500 paid, shows -500 and lowers the subtotals.
                            double studentBalanceAmount = studentTotalAmount - studentPaidAmount;
                            // Each amount goes into both the revenue group's subtotal and the
                            // report-wide grand total.
                            STotalCommit += studentTotalAmount;
                            STotalPaid += studentPaidAmount;
                            STotalBalance += studentBalanceAmount;
                            grantotalcommit += studentTotalAmount;
                            grantotalpaid += studentPaidAmount;
                            grantotalbalance += studentBalanceAmount;
                            sb.Append("<tr><td align='center' class='cellBorder'>" + cnt + "</td><td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(drPaidFee["RollNo"].ToString()) + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(drPaidFee["StudentName"].ToString()) + "</td>");
                            sb.Append("<td align='left' class='cellBorder'>&nbsp;" + HttpUtility.HtmlEncode(drPaidFee["DueDate"].ToString()) + "</td>");
                            // With the "#.00" format, amounts have no group separators. A zero
                            // amount prints as ".00" because # suppresses the leading zero.
                            sb.Append("<td align='right' class='cellBorder'>" + studentTotalAmount.ToString("#.00") + "</td>");
                            sb.Append("<td align='right' class='cellBorder'>" + studentPaidAmount.ToString("#.00") + "</td>");
                            sb.Append("<td align='right' class='cellBorder'>" + studentBalanceAmount.ToString("#.00") + "</td></tr>");
                            cnt++;
                        }
                    }
                    // A subtotal row appears only when the group's committed sum is positive. A
                    // group whose rows were all filtered out, or all zero, shows a heading and no
                    // total.
                    if (STotalCommit > 0)
                    {
                        sb.Append("<tr  class='reportHeading2WithBackground'><td colspan='4' align='right' class='cellBorder'>Total</td>");
                        // Subtotals use "#,##.00", which adds thousands separators from the
                        // current culture, unlike the per-row cells.
                        sb.Append("<td align='right' class='cellBorder'>" + STotalCommit.ToString("#,##.00") + "</td>");
                        sb.Append("<td align='right' class='cellBorder'>" + STotalPaid.ToString("#,##.00") + "</td>");
                        sb.Append("<td align='right' class='cellBorder'>" + STotalBalance.ToString("#,##.00") + "</td></tr>");
                    }
                }
                // The grand total follows the same positive-committed rule as the subtotals.
                if (grantotalcommit > 0)
                {
                    sb.Append("<tr  class='reportHeading2WithBackground'><td colspan='4' align='right' class='cellBorder'>Grand Total</td>");
                    sb.Append("<td align='right' class='cellBorder'>" + grantotalcommit.ToString("#,##.00") + "</td>");
                    sb.Append("<td align='right' class='cellBorder'>" + grantotalpaid.ToString("#,##.00") + "</td>");
                    sb.Append("<td align='right' class='cellBorder'>" + grantotalbalance.ToString("#,##.00") + "</td></tr>");
                }

                sb.Append("</table></td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
                // No extra script is passed to the utility buttons here; ShowFeeReport passes one.
                sb.Append(General.AppendUtilityButtons(true, ""));
            }
            else
            {
                // Reached when the DataSet exists but one of its two tables is empty.
                sb.Append("<span class='style24'>No records</span>");
            }
        }
        else
        {
            sb.Append("<span class='style24'>Database error</span>");
        }
        return sb.ToString();
    }







    /// <summary>
    /// Renders a student-by-fee-type grid. arrrevenueid and arrrevenuename are read in parallel by
    /// index, so arrrevenuename needs at least as many entries. Each revenue id gets a column
    /// group: committed, paid, payment details and balance. The group doubles into Student and
    /// Reimbruse sub-columns when any paid row for that id has ramount above zero. The total
    /// columns appear only when more than one revenue id is requested. Grand totals are gathered
    /// while student rows are written, then printed in one final row.
    /// </summary>
    [AjaxMethod()]
    public string ShowFeeReport(int CourseId, int BranchId, int SemesterId, int FeeTypeId, string Course, string Branch, string Semester, int SeatType, string FeeType, int SectionId, int batch, int yearId, string yearName, bool excludeScholar,string seattypename,int[] arrrevenueid,string[] arrrevenuename,int noofdisplayfields)
    {
        StringBuilder sb = new StringBuilder();
        objDal = new CAPAdminDAL();
        // This method passes SeatType as an integer id, and the name shown in the header comes
        // from seattypename.
        DataSet ds = objDal.GetFeeReport(CourseId, BranchId, SemesterId, FeeTypeId, SeatType, SectionId, yearId, batch, excludeScholar);
        if (ds != null)
        {            
            DataTable dtCommittedFee = ds.Tables[0];
            DataTable dtPaidFee = ds.Tables[1];
            // As in the older method, both tables need rows; otherwise the reply is No records.
            if (dtPaidFee.Rows.Count > 0 && dtCommittedFee.Rows.Count > 0)
            {
                // The container has a fixed 1000px width with horizontal scrolling, because the
                // column count grows with the number of revenue ids, and up to eight per id when
                // split.
                sb.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
                sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                sb.Append("<tr><td align='center'>" + General.ReportHead("FEES REPORT") + "</td></tr>");     
                sb.Append("<tr><td valign='top'>");
                sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sb.Append("<tr><td style='width:50%' align='right' class='reportHeading2'>Course</td><td style='width:1%'>:</td><td align='left' class='reportData1'>" + HttpUtility.HtmlEncode(Course) + "</td></tr>");
                if (Branch != "")
                {
                    sb.Append("<tr><td class='reportHeading2' align='right'>Branch</td><td>:</td><td align='left' class='reportData1'>" + HttpUtility.HtmlEncode(Branch) + "</td></tr>");
                }
                sb.Append("<tr><td class='reportHeading2' align='right'>Semester</td><td>:</td><td align='left' class='reportData1'>" + HttpUtility.HtmlEncode(yearName) + " Payments Of " + HttpUtility.HtmlEncode(Semester) + "</td></tr>");
                // The Seat Type row appears only when the caller passes a non-empty seattypename.
                if (seattypename != string.Empty)
                {
                    sb.Append("<tr><td class='reportHeading2' align='right'>Seat Type</td><td>:</td><td align='left' class='reportData1'>" + HttpUtility.HtmlEncode(seattypename) + "</td></tr>");
                }
                sb.Append("</table></td></tr>");
                // Distinct (RevenueId, feetypename) pairs from the committed table. In this method
                // they serve only to size the colspan of the amount-in-words row at the end.
                DataTable dtFeeType = dtCommittedFee.DefaultView.ToTable(true, "RevenueId","feetypename");
                // One flag per requested revenue id, set in the header loop below. Every later
                // loop reads it to decide between eight split cells and four plain cells, so
                // header, body and footer stay aligned.
                bool[] blnshowcolumns = new bool[arrrevenueid.Length];
                // Same as arrrevenueid.Length > 1: a lone revenue id gets no Total group, since it
                // would repeat the only group.
                bool blnshowtotal =( arrrevenueid.Length>1?true:false);
                sb.Append("<tr><td valign='top'>");
                sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td  align='left' class='headcellBorder' >Sl.No</td>");
                sb.Append("<td  align='left' class='headcellBorder'>Roll.No</td>");
                sb.Append("<td  align='left' class='headcellBorder'>Student Name</td>");
                sb.Append("<td  align='left' class='headcellBorder'>Mode Of<br/>Admission</td>");
                // Per-revenue grand totals, indexed like arrrevenueid. Each entry holds six sums:
                // 0 student committed, 1 student paid, 2 student balance, 3 reimbursed committed,
                // 4 scholaramount paid, 5 reimbursed balance.
                double[][]feetotals=new double[arrrevenueid.Length][];
                // celloncnt advances in step with the loop index, so feetotals lines up with
                // arrrevenueid.
                int celloncnt=0;                
                bool blnanysplit=false;
                for (int i = 0; i < arrrevenueid.Length; i++)
                {
                    // A revenue id is split when at least one paid row for it, across all
                    // students, has ramount above zero. For example, if any student has ramount
                    // 35000 for that id, every student gets the eight-cell layout for it.
                    DataRow[] drrs = dtPaidFee.Select("revenueid=" + arrrevenueid[i] + " and ramount>0");
                    if (drrs.Length > 0)
                    {
                        // The header cell has no colspan of its own. Its name attribute,
                        // multicolspan or singlecolspan, marks whether its group has eight cells
                        // or four beneath it.
                        sb.Append("<td  align='center' class='headcellBorder' name='multicolspan'>" + HttpUtility.HtmlEncode(arrrevenuename[i]) + "</td>");
                        blnshowcolumns[i] = true;
                        // blnanysplit records that at least one group is split. The Total group
                        // and the third header row depend on it.
                        blnanysplit = true;
                    }
                    else
                    {
                        sb.Append("<td  align='center' class='headcellBorder' name='singlecolspan'>" + HttpUtility.HtmlEncode(arrrevenuename[i]) + "</td>");
                        blnshowcolumns[i] = false;
                    }
                    // Each revenue id's entry starts at six zeros before any student row is added.
                    feetotals[celloncnt] = new double[] { 0, 0, 0, 0, 0, 0 };
                    celloncnt++;
                }
                if (blnshowtotal)
                {
                    // The Total heading counts as split when any revenue group is split, since its
                    // Student and Reimbruse totals then gather split figures from those groups.
                    sb.Append("<td  align='center' class='headcellBorder' name='" + (blnanysplit == true ? "multicolspan" : "singlecolspan") + "'>Total</td>");
                }
                sb.Append("</tr>");
                {

                    // Second header row. Four empty leading cells sit under Sl.No, Roll.No,
                    // Student Name and Mode Of Admission, then each group's four headings; in a
                    // split group each heading spans two cells.
                    sb.Append("<tr class='reportHeading2WithBackground'><td colspan='4'></td>");
                    for (int cellcnt = 0; cellcnt < arrrevenueid.Length; cellcnt++)
                    {
                        if (blnshowcolumns[cellcnt])
                        {
                            sb.Append("<td align='center' class='headcellBorder' colspan='2' name='C'>Commit.Amt</td>");
                            sb.Append("<td align='center' class='headcellBorder' colspan='2' name='P'>Paid.Amt</td>");
                            sb.Append("<td align='center' class='headcellBorder' colspan='2' name='D'>Payment Details</td>");
                            sb.Append("<td align='center' class='headcellBorder' colspan='2' name='B'>Balance.Amt</td>");
                        }
                        else
                        {
                            sb.Append("<td align='center' class='headcellBorder' name='C'>Commit.Amt</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='P'>Paid.Amt</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='D'>Payment Details</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='B'>Balance.Amt</td>");
                        }
                    }
                    // The Total group has no Payment Details column, so it gets three headings
                    // where a revenue group gets four.
                    if (blnshowtotal)
                    {
                        if (blnanysplit)
                        {
                        sb.Append("<td align='center' class='headcellBorder' colspan='2' name='C'>Commit.Amt</td>");
                        sb.Append("<td align='center' class='headcellBorder' colspan='2' name='P'>Paid.Amt</td>");
                        sb.Append("<td align='center' class='headcellBorder' colspan='2' name='B'>Balance.Amt</td>");
                        }
                        else
                        {
                            sb.Append("<td align='center' class='headcellBorder' name='C'>Commit.Amt</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='P'>Paid.Amt</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='B'>Balance.Amt</td>");
                        }
                    }
                    sb.Append("</tr>");
                    // The third header row exists only when something is split. Unsplit groups get
                    // four blank cells there so their columns keep lining up under the four
                    // headings above.
                    if (blnanysplit)
                    {
                        sb.Append("<tr class='reportHeading2WithBackground'>");
                        sb.Append("<td colspan='4'></td>");
                        for (int cellcnt = 0; cellcnt < arrrevenueid.Length; cellcnt++)
                        {
                            if (blnshowcolumns[cellcnt])
                            {
                                sb.Append("<td align='center' class='headcellBorder' name='C'>Student</td>");
                                sb.Append("<td align='center' class='headcellBorder' name='C'>Reimbruse</td>");
                                sb.Append("<td align='center' class='headcellBorder' name='P'>Student</td>");
                                sb.Append("<td align='center' class='headcellBorder' name='P'>Reimbruse</td>");
                                sb.Append("<td align='center' class='headcellBorder' name='D'>Student</td>");
                                sb.Append("<td align='center' class='headcellBorder' name='D'>Reimbruse</td>");
                                sb.Append("<td align='center' class='headcellBorder' name='B'>Student</td>");
                                sb.Append("<td align='center' class='headcellBorder' name='B'>Reimbruse</td>");
                            }
                            else
                            {
                                sb.Append("<td align='right' class='headcellBorder' name='C'>&nbsp;</td>");
                                sb.Append("<td align='right' class='headcellBorder' name='P'>&nbsp;</td>");
                                sb.Append("<td align='right' class='headcellBorder' name='D'>&nbsp;</td>");
                                sb.Append("<td align='right' class='headcellBorder' name='B'>&nbsp;</td>");
                            }
                        }
                        if (blnshowtotal)
                        {
                            sb.Append("<td align='center' class='headcellBorder' name='C'>Student</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='C'>Reimbruse</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='P'>Student</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='P'>Reimbruse</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='B'>Student</td>");
                            sb.Append("<td align='center' class='headcellBorder' name='B'>Reimbruse</td>");

                        }
                        sb.Append("</tr>");
                    }
                }

                // One body row for each distinct combination of roll number, name, seat type and
                // scholarship in the paid table. A student listed with two different seat types
                // would get two rows.
                DataTable dtStudents = dtPaidFee.DefaultView.ToTable(true, "rollno", "studentname","seattype","scholarship");
                int rowcnt = 1;
                // Background colours by column kind: clrsc1 committed, clrsc2 paid, clrsc3
                // balance, clrsc4 payment details.
                string clrsc1 = "style='background-color:#FDDCDC;color:Black'";
                string clrsc2 = "style='background-color:#E2F2EE;color:Black'";
                string clrsc3 = "style='background-color:#FCEEE0;color:Black'";
                string clrsc4="style='background-color:#F2E0FB;color:Black'";
                foreach (DataRow drStudent in dtStudents.Rows)
                {
                    // With excludeScholar set, a student appears only if the scholarship value's
                    // text, lowercased, is "false". A null scholarship becomes an empty string and
                    // is left out as well. Unlike the older method, this drops scholarship
                    // students from every revenue id.
                    if (!excludeScholar || (excludeScholar && drStudent["scholarship"].ToString().ToLower()=="false"))
                    {
                        // Each row is built in its own buffer, then appended whole once all its
                        // cells, including the per-student totals, are written.
                        StringBuilder sbrows = new StringBuilder();
                        string rollno = drStudent["rollno"].ToString();
                        // The tooltip text is attribute-encoded, while cell contents use plain
                        // HTML encoding.
                        sbrows.Append("<tr title='" + HttpUtility.HtmlAttributeEncode(rollno + ", " + drStudent["studentname"].ToString()) + "'>");
                        sbrows.Append("<td class='cellBorder'>" + rowcnt + "</td>");
                        sbrows.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(drStudent["rollno"].ToString()) + "</td>");
                        sbrows.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(drStudent["studentname"].ToString()) + "</td>");
                        sbrows.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(drStudent["seattype"].ToString()) + "</td>");
                        double totalcommit = 0;
                        double totalpaid = 0;
                        double totalbalance = 0;
                        double reimtotalcommit = 0;
                        double reimtotalpaid = 0;
                        double reimtotalbalance = 0;
                        // Reset for each student so celloncnt indexes feetotals from the first fee
                        // type again.
                        celloncnt = 0;
                        // Cells are written in arrrevenueid order, the same order as the header
                        // groups, whether or not the student has data for that id.
                        for (int cellcnt = 0; cellcnt < arrrevenueid.Length; cellcnt++)
                        {
                            // Apostrophes in the roll number are doubled so they stay inside the
                            // quoted filter literal. Only the first matching row is read if more
                            // than one comes back.
                            DataRow[] drrs = dtPaidFee.Select("rollno='" + rollno.Replace("'", "''") + "' and revenueid=" + arrrevenueid[cellcnt] + "");
                            if (drrs.Length > 0)
                            {
                                double commitamt = 0;
                                double paidamt = 0;
                                double bal = 0;
                                double reimcommitamt = 0;
                                double studentpaidamt = 0;
                                double scholarpaidamt = 0;
                                // Each null amount column counts as 0, so a missing reimbursement
                                // leaves the whole committed amount on the student side.
                                if (drrs[0]["totalamount"] != DBNull.Value)
                                {
                                    commitamt = Convert.ToDouble(drrs[0]["totalamount"]);
                                }
                                if (drrs[0]["paidamount"] != DBNull.Value)
                                {
                                    paidamt = Convert.ToDouble(drrs[0]["paidamount"]);
                                }
                                if (drrs[0]["ramount"] != DBNull.Value)
                                {
                                    reimcommitamt = Convert.ToDouble(drrs[0]["ramount"]);
                                }
                                if (drrs[0]["studentpaid"] != DBNull.Value)
                                {
                                    studentpaidamt = Convert.ToDouble(drrs[0]["studentpaid"]);
                                }
                                if (drrs[0]["scholaramount"] != DBNull.Value)
                                {
                                    scholarpaidamt = Convert.ToDouble(drrs[0]["scholaramount"]);
                                }
                                // The plain balance is floored at zero. For example, 20000
                                // committed and 22000 paid give -2000, which becomes 0.
                                bal = commitamt - paidamt;
                                if (bal < 0)
                                {
                                    bal = 0;
                                }
                                if (blnshowcolumns[cellcnt])
                                {
                                    // The split layout divides committed into student and
                                    // reimbursed parts. For example, totalamount 50000, ramount
                                    // 35000, studentpaid 10000 and scholaramount 20000 show
                                    // committed 15000 and 35000, paid 10000 and 20000, and balance
                                    // 5000 and 15000.
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(commitamt-reimcommitamt) + "</td>");
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(reimcommitamt) + "</td>");
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(studentpaidamt) + "</td>");
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(scholarpaidamt) + "</td>");
                                    // Details are HTML-encoded before each "~" is turned into a
                                    // line break. In the other order, the inserted <br/> tags
                                    // would be escaped and show as text.
                                    sbrows.Append("<td class='cellBorder' align='center' " + clrsc4 + " name='D'>" + HttpUtility.HtmlEncode(drrs[0]["receiptdetails"].ToString()).Replace("~","<br/>") + "</td>");
                                    sbrows.Append("<td class='cellBorder' align='center' " + clrsc4 + " name='D'>" + HttpUtility.HtmlEncode(drrs[0]["reimbursedetails"].ToString()).Replace("~", "<br/>") + "</td>");
                                    // These two balance cells are not floored. A student who paid
                                    // 17000 against a 15000 share shows -2000 here, while the
                                    // totals below add 0 for that cell.
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(commitamt - reimcommitamt - studentpaidamt) + "</td>");
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(reimcommitamt - scholarpaidamt) + "</td>");
                                }
                                else
                                {
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(commitamt) + "</td>");
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(paidamt) + "</td>");
                                    sbrows.Append("<td class='cellBorder' align='center' " + clrsc4 + " name='D'>" + HttpUtility.HtmlEncode(drrs[0]["receiptdetails"].ToString()).Replace("~", "<br/>") + "</td>");
                                    sbrows.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(bal) + "</td>");
                                    // The totals below add the split figures: here the paid cell's
                                    // figure counts as the student's, so they add what is shown.
                                    studentpaidamt = paidamt;
                                    scholarpaidamt = 0;
                                }
                                totalcommit += commitamt-reimcommitamt;
                                totalpaid += studentpaidamt;
                                // The conditional binds tighter than +=, so each balance is
                                // floored at zero on its own before it is added; a negative
                                // balance never offsets another one.
                                totalbalance += commitamt - reimcommitamt-  studentpaidamt < 0 ? 0 : commitamt - reimcommitamt-  studentpaidamt;
                                reimtotalcommit += reimcommitamt;
                                reimtotalpaid += scholarpaidamt;
                                reimtotalbalance += reimcommitamt - scholarpaidamt < 0 ? 0 : reimcommitamt - scholarpaidamt;
                                // The same split figures, with the same zero floors, go into this
                                // fee type's running grand totals. Slot order as listed where
                                // feetotals is declared.
                                feetotals[celloncnt][0] += commitamt-reimcommitamt;
                                feetotals[celloncnt][1] += studentpaidamt;
                                feetotals[celloncnt][2] += commitamt - reimcommitamt - studentpaidamt <0 ? 0 : commitamt-reimcommitamt-studentpaidamt;
                                feetotals[celloncnt][3] += reimcommitamt;
                                feetotals[celloncnt][4] += scholarpaidamt;
                                feetotals[celloncnt][5] += reimcommitamt - scholarpaidamt < 0 ? 0 : reimcommitamt - scholarpaidamt;
                            }
                            else
                            {
                                if (blnshowcolumns[cellcnt])
                                {
                                    sbrows.Append("<td class='cellBorder' name='C'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='C'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='P'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='P'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='D'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='D'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='B'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='B'>&nbsp;</td>");
                                }
                                else
                                {
                                    sbrows.Append("<td class='cellBorder' name='C'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='P'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='D'>&nbsp;</td>");
                                    sbrows.Append("<td class='cellBorder' name='B'>&nbsp;</td>");
                                }

                            }
                            // The increment runs on both branches, so celloncnt moves with cellcnt
                            // even for blank cells.
                            celloncnt++;
                        }
                        // Per-student totals across all requested revenue ids, in three or six
                        // cells to match the Total headings.
                        if (blnshowtotal)
                        {
                            if (blnanysplit)
                            {
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(totalcommit) + "</td>");
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(reimtotalcommit) + "</td>");
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(totalpaid) + "</td>");
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(reimtotalpaid) + "</td>");
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(totalbalance) + "</td>");
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(reimtotalbalance) + "</td>");
                            }
                            else
                            {
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(totalcommit) + "</td>");
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(totalpaid) + "</td>");
                                sbrows.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(totalbalance) + "</td>");
                            }
                        }
                        sbrows.Append("</tr>");
                        sb.Append(sbrows.ToString());
                        rowcnt++;
                    }
                }
                sb.Append("<tr class='reportHeading2WithBackground'>");
                // Grand totals are read from feetotals in the same slot order as the per-student
                // cells: committed, paid, then balance, student before reimbursed.
                sb.Append("<td align='right' class='headcellBorder' colspan='4'>Grand Total</td>");
                // Reset so the footer reads feetotals from the first revenue id again.
                celloncnt = 0;
                // Report-wide sums of the six feetotals slots across all revenue ids, used by the
                // final Total cells and the words row.
                double[] ftot = new double[] { 0, 0, 0, 0, 0, 0 };
                for (int cellcnt = 0; cellcnt < arrrevenueid.Length; cellcnt++)
                {
                    if (blnshowcolumns[cellcnt])
                    {
                        sb.Append("<td align='right' class='cellBorder' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(feetotals[celloncnt][0]) + "</td>");
                        sb.Append("<td align='right' class='cellBorder' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(feetotals[celloncnt][3]) + "</td>");
                        sb.Append("<td align='right' class='cellBorder' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(feetotals[celloncnt][1]) + "</td>");
                        sb.Append("<td align='right' class='cellBorder' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(feetotals[celloncnt][4]) + "</td>");
                        // Footer detail cells stay blank; receipt text is not totalled.
                        sb.Append("<td class='cellBorder' name='D'>&nbsp;</td>");
                        sb.Append("<td class='cellBorder' name='D'>&nbsp;</td>");
                        sb.Append("<td align='right' class='cellBorder' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(feetotals[celloncnt][2]) + "</td>");
                        sb.Append("<td align='right' class='cellBorder' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(feetotals[celloncnt][5]) + "</td>");

                    }
                    else
                    {
                        sb.Append("<td align='right' class='cellBorder' " + clrsc1 + " name='C'>" + General.IndianCultureAmount(feetotals[celloncnt][0]) + "</td>");
                        sb.Append("<td align='right' class='cellBorder' " + clrsc2 + " name='P'>" + General.IndianCultureAmount(feetotals[celloncnt][1]) + "</td>");
                        sb.Append("<td class='cellBorder' name='D'>&nbsp;</td>");
                        sb.Append("<td align='right' class='cellBorder' " + clrsc3 + " name='B'>" + General.IndianCultureAmount(feetotals[celloncnt][2]) + "</td>");
                    }
                    ftot[0] += feetotals[celloncnt][0];
                    ftot[1] += feetotals[celloncnt][1];
                    ftot[2] += feetotals[celloncnt][2];
                    ftot[3] += feetotals[celloncnt][3];
                    ftot[4] += feetotals[celloncnt][4];
                    ftot[5] += feetotals[celloncnt][5];
                    celloncnt++;                    
                }
                if (blnshowtotal)
                {
                    if (blnanysplit)
                    {
                        // These overall totals use a fixed custom numeric pattern through
                        // String.Format, while every other amount goes through
                        // General.IndianCultureAmount, so their digit grouping can differ from the
                        // cells beside them.
                        sb.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + String.Format("{0:0,00.00}",ftot[0]) + "</td>");
                        sb.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + String.Format("{0:0,00.00}", ftot[3]) + "</td>");
                        sb.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + String.Format("{0:0,00.00}", ftot[1]) + "</td>");
                        sb.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + String.Format("{0:0,00.00}", ftot[4]) + "</td>");
                        sb.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + String.Format("{0:0,00.00}", ftot[2]) + "</td>");
                        sb.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + String.Format("{0:0,00.00}", ftot[5]) + "</td>");
                    }
                    else
                    {
                        sb.Append("<td class='cellBorder' align='right' " + clrsc1 + " name='C'>" + String.Format("{0:0,00.00}", ftot[0]) + "</td>");
                        sb.Append("<td class='cellBorder' align='right' " + clrsc2 + " name='P'>" + String.Format("{0:0,00.00}", ftot[1]) + "</td>");
                        sb.Append("<td class='cellBorder' align='right' " + clrsc3 + " name='B'>" + String.Format("{0:0,00.00}", ftot[2]) + "</td>");
                    }
                }
                sb.Append("</tr>");
                AmountInWords.AmountInWords objTakaWords = new AmountInWords.AmountInWords();
                sb.Append("<tr>");
                // The colspan is the count of distinct fee types in the committed table plus 7,
                // for example 10 for three fee types. It is not derived from the columns emitted
                // above.
                sb.Append("<td align='center' colspan='" + (dtFeeType.Rows.Count + 7) + "' class='cellBorder'><b>");
                sb.Append("Student:"); 
                // The student balance is written in words only when it is above zero. The
                // reimbursed balance is always converted, zero included.
                if (ftot[2] > 0)
                {
                     sb.Append(objTakaWords.ConvertIntoWords(Convert.ToDecimal(ftot[2]))); 
                }
                sb.Append("&nbsp;&nbsp;&nbsp;Reimbrusment:" + objTakaWords.ConvertIntoWords(Convert.ToDecimal(ftot[5])));
                sb.Append("</b></td>");
                sb.Append("</tr>");            
                sb.Append("</table></td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
                                
                // Passes a script string that empties #divReport and calls ResizeIFrame.
                sb.Append(General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));                
            }
            else
            {
                sb.Append("<span class='style24'>No records</span>");
            }
        }
        else
        {
            // Reached only when GetFeeReport returned no DataSet at all.
            sb.Append("<span class='style24'>Database error</span>");
        }      
        return sb.ToString();
    }
    
}
