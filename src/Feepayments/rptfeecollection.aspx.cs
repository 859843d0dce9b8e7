/*
 * Serves the fee collection report page: it registers this page and AjaxGeneral for client Ajax
 * calls and exposes methods that return ready-made HTML fragments. Both report methods convert the
 * incoming dates, fetch a multi-table DataSet from CAPAdminDAL and walk its tables with
 * DataTable.Select to build nested tables with running totals. The older report groups rows by
 * revenue, then branch and semester, then student. The current one lays out one row per receipt,
 * grouped by course, with one column per revenue head that has fees. Both end with
 * General.AppendUtilityButtons wired to the client _onCancelClick handler, or with a short message
 * when data is missing.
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

public partial class Feepayments_rptfeecollection : System.Web.UI.Page, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, not only the first, so the client proxies for these
        // Ajax methods are emitted on postbacks too.
        Utility.RegisterTypeForAjax(typeof(Feepayments_rptfeecollection));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
            HtmlGenericControl MasterBody =(HtmlGenericControl)Master.FindControl("MasterBody");
            if (MasterBody != null)
            {
                // Hooks the client _onBodyLoad handler to the master page body on first load only,
                // and only when the master exposes a MasterBody control.
                MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Returns the revenue head markup from General.ShowRevenueHeads; the returned markup comes
    /// from that call alone.
    /// </summary>
    [AjaxMethod]
    public string FillFeeTypes(int semesterId)
    {
        General objGeneral = new General();
        return objGeneral.ShowRevenueHeads();
    }

    
    /// <summary>
    /// Builds the revenue, branch and semester grouped report. arrRevenueId and arrRevenueName are
    /// parallel, so arrRevenueName must be at least as long as arrRevenueId, and their order sets
    /// the order of the revenue sections.
    /// </summary>
    [AjaxMethod]
    public string FeeCollectionReport_Old(int courseId, int branchId, int semesterId,int revenueId, string fromDate, string toDate,int[] arrRevenueId,string[] arrRevenueName)
    {
        CAPAdminDAL dal=new CAPAdminDAL();
        StringBuilder str = new StringBuilder();
        // Dates are converted before the query, and the converted text is also what appears in the
        // report heading.
        fromDate = General.DateConversion(fromDate);
        toDate = General.DateConversion(toDate);
        DataSet dsReport = dal.ShowFeeCollection(courseId,branchId,semesterId ,revenueId,fromDate,toDate);
        // At least four tables are needed because tables 0 to 3 are read by position; a null or
        // shorter DataSet produces only the error message.
        if (dsReport != null && dsReport.Tables.Count >= 4)
        {
            DataTable dtBranch = dsReport.Tables[0];
            DataTable dtSem = dsReport.Tables[1];
            DataTable dtData = dsReport.Tables[2];
            DataTable dtFees = dsReport.Tables[3];

            int TotalBranches = 0;
            General objGeneral = new General();
            int[] arrainBranches = null;
            string[] arrastrBranches;
            // Fills parallel arrays of branch ids and names from table 0; index j below pairs an
            // id with its name.
            objGeneral.GetBranches(dtBranch, out arrainBranches, out arrastrBranches);
            TotalBranches = arrainBranches.Length;

            str.Append(@"<div id='tblReport' style='background-color:White'>");
            str.Append(@"<table class='reportMainTable' border='0' cellpadding='2' cellspacing='0' width='95%'>");

            //Header
            string reportHead = "FEE COLLECTION FOR DATE RANGE " + HttpUtility.HtmlEncode(fromDate) + " - " + HttpUtility.HtmlEncode(toDate);
            str.Append(@"<tr><td>" + General.ReportHead(reportHead) + "</td></tr>");
            str.Append("<tr>");
            str.Append(@"<td>");
            str.Append(@"<table width='100%' cellspacing='0' cellpadding='2'>");
            //Table Header
            str.Append(@"<tr align='left' class='reportHeading2WithBackground'>");
            str.Append(@"<td class='cellBorder'>Sl.No</td>");
            str.Append(@"<td class='cellBorder'>Roll.No</td>");
            str.Append(@"<td class='cellBorder'>Student Name</td>");
            str.Append(@"<td align='right' class='cellBorder'>Amount</td>");
            str.Append(@"<td class='cellBorder'>Recipt.No</td>");
            str.Append(@"<td class='cellBorder'>Date</td>");
            str.Append(@"<td class='cellBorder'>DD/Cheque No</td>");
            str.Append(@"<td class='cellBorder'>Bank, Branch</td>");
            str.Append("</tr>");
            //Table Data
            double totalAmount = 0;
            for (int k = 0; k < arrRevenueId.Length; k++)
            {
                // This Select only tests whether the revenue has any fee rows at all; the variable
                // is overwritten per student further down.
                DataRow[] fees = dtFees.Select("RevenueId=" + arrRevenueId[k]);
                if (fees.Length > 0)
                {
                    str.Append("<tr class='reportHeading2WithBackground'><td  colspan='8' class='cellBorder'>" + HttpUtility.HtmlEncode(arrRevenueName[k]) + "</td></tr>");
                    double feepartTotal = 0;
                    for (int j = 0; j < TotalBranches; j++)
                    {
                        foreach (DataRow dr3 in dtSem.Rows)
                        {
                                // Each branch and semester pair becomes its own section, and only
                                // pairs with at least one student row in table 2 are shown.
                                DataRow[] selData2 = dtData.Select("BranchId=" + arrainBranches[j] + " And SemesterId=" + dr3["SemesterId"].ToString());
                                if (selData2.Length > 0)
                                {
                                    string semesterData = dr3["SemesterName"].ToString() + " " + arrastrBranches[j];
                                    str.Append(@"<tr class='reportHeading2WithBackground' align='left'><td colspan='8' class='cellBorder'>" + HttpUtility.HtmlEncode(semesterData) + "</td></tr>");
                                    // Serial number and subtotal reset for every branch and
                                    // semester section, while feepartTotal runs across the whole
                                    // revenue and totalAmount across the whole report.
                                    int slNo = 1;
                                    double subtotal = 0;
                                    foreach (DataRow dr2 in selData2)
                                    {
                                        // A student with several payments under this revenue gets
                                        // one row per payment, and a student with none gets no
                                        // row.
                                        fees = dtFees.Select("StudentId=" + dr2["StudentId"].ToString() + " And RevenueId=" + arrRevenueId[k]);
                                        foreach (DataRow feerow in fees)
                                        {
                                            str.Append("<tr  align='left'>");
                                            str.Append("<td class='cellBorder'>" + slNo + "</td>");
                                            // The roll number is first escaped as a JavaScript
                                            // string for the quoted _showFeeCard argument, then
                                            // HTML-encoded because it sits inside an attribute
                                            // value.
                                            str.Append("<td class='cellBorder'><u><span class='spanLink' onclick=\"_showFeeCard('"+HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dr2["RollNo"].ToString()))+"')\">" + HttpUtility.HtmlEncode(dr2["RollNo"].ToString()) + "</span></u></td>");
                                            str.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr2["StudentName"].ToString()) + "</td>");
                                            double amt = Convert.ToDouble(feerow["Amount"]);
                                            subtotal += amt;
                                            feepartTotal += amt;
                                            totalAmount += amt;
                                            // The "0,0.00" pattern adds group separators and two
                                            // decimals, so 1234.5 renders as "1,234.50".
                                            str.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", amt) + "</td>");
                                            str.Append("<td class='cellBorder'>&nbsp;" + HttpUtility.HtmlEncode(feerow["ReceiptNo"].ToString()) + "</td>");
                                            str.Append("<td class='cellBorder'>&nbsp;" + feerow["PaidDate"].ToString() + "</td>");
                                            str.Append("<td class='cellBorder'>&nbsp;" + HttpUtility.HtmlEncode(feerow["DDOrChequeNo"].ToString()) + "</td>");
                                            str.Append("<td class='cellBorder'>&nbsp;" + HttpUtility.HtmlEncode(feerow["BankName"].ToString() + " " + feerow["Branch"].ToString()) + "</td>");
                                            str.Append("</tr>");
                                            slNo = slNo + 1;
                                        }
                                    }
                                    // The subtotal row is written for every section that has
                                    // students, even when none of them paid under this revenue and
                                    // the subtotal is 0.
                                    str.Append("<tr class='reportHeading2WithBackground'><td colspan='3' align='right' class='cellBorder'>Sub Total</td>");
                                    str.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", subtotal) + "</td><td colspan='4' class='cellBorder'>&nbsp;</td></tr>");
                                }
                        }
                    }
                    // A revenue total row appears only when the revenue collected a positive
                    // amount.
                    if (feepartTotal > 0)
                    {
                        str.Append("<tr class='reportHeading2WithBackground'><td colspan='3' align='right' class='cellBorder'>" + HttpUtility.HtmlEncode(arrRevenueName[k].ToUpper()) + " TOTAL </td>");
                        str.Append("<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", feepartTotal) + "</td><td colspan='4'>&nbsp;</td>");
                    }
                }
            }
            if (totalAmount > 0)
            {
                str.Append("<tr class='reportHeading2WithBackground'><td colspan='3' align='right' class='cellBorder'>Grand Total : </td>");
                str.Append("<td class='cellBorder'>" + String.Format("{0:0,0.00}", totalAmount) + "</td><td colspan='4'>&nbsp;</td></tr>");
                AmountInWords.AmountInWords amt_words = new AmountInWords.AmountInWords();
                // The grand total is shown in words as well, converted to decimal for
                // AmountInWords, and only when the overall amount is positive.
                str.Append("<tr class='reportHeading2WithBackground'><td align='center' class='cellBorder' colspan='8'>" + amt_words.ConvertIntoWords(Convert.ToDecimal(totalAmount)) + "</td></tr>");
            }
            str.Append(@"</table>");
            str.Append(@"</td></tr>");
            str.Append(@"</table>");
            str.Append(@"</div>");
            str.Append("<br>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
        }
        else
        {
            str.Append("<span class='style24'>Sorry, database error !</span>");
        }

        return str.ToString();
    }




    /// <summary>
    /// Builds the receipt-level report. courseids and coursenames are comma-separated lists matched
    /// by position, and modeofpayment and revenueid are passed straight to the data layer to filter
    /// the rows.
    /// </summary>
    [AjaxMethod]
    public string FeeCollectionReport(string revenueid,string fromdate,string todate,string modeofpayment,string courseids,string coursenames)
    {
        StringBuilder str = new StringBuilder();
        CAPAdminDAL db = new CAPAdminDAL();
        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);
        DataSet dsReport = db.ShowFeeCollection(revenueid, fromdate, todate, modeofpayment, courseids);
        // Tables are read by position: 0 revenue heads, 1 receipts, 2 students, 3 fee lines. Fewer
        // than four tables, or a null result, gives the error message.
        if (dsReport != null && dsReport.Tables.Count >= 4)
        {
            DataTable dtRevenues = dsReport.Tables[0];
            DataTable dtReceipts = dsReport.Tables[1];
            DataTable dtStudents = dsReport.Tables[2];
            DataTable dtFees = dsReport.Tables[3];
            if (dtRevenues.Rows.Count > 0)
            {
                // A flag column marks which revenue heads get a column: 1 when table 3 has any fee
                // line for the head, 0 otherwise. The header and every data row read this flag, so
                // their columns stay aligned.
                dtRevenues.Columns.Add("flag", typeof(byte));
                // The trailing comma is trimmed before splitting, so "3,5," yields ["3","5"]
                // rather than a third empty entry; names are split the same way to keep indexes
                // paired.
                courseids = courseids.TrimEnd(',');
                string[] arrcid = courseids.Split(',');
                coursenames = coursenames.TrimEnd(',');
                string[] arrcnames = coursenames.Split(',');
                
                str.Append(@"<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll' >");
                str.Append(@"<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                str.Append(@"<tr><td align='center'>" + General.ReportHead("FEE COLLECTION FOR DATE RANGE " + HttpUtility.HtmlEncode(fromdate) + " To " + HttpUtility.HtmlEncode(todate)) + "</td></tr>");
                str.Append(@"<tr><td valign='top'>");
                str.Append(@"<table width='100%'  cellpadding='2' cellspacing='0'>");

                str.Append(@"<tr class='reportHeading2WithBackground'>");
                str.Append(@"<td class='headcellBorder'>Sl.No</td>");
                str.Append(@"<td class='headcellBorder'>Receipt.No</td>");
                str.Append(@"<td class='headcellBorder'>Date</td>");
                str.Append(@"<td class='headcellBorder'>Roll.No</td>");
                str.Append(@"<td class='headcellBorder'>Student Name</td>");
                str.Append(@"<td class='headcellBorder'>Payment <br/>Mode</td>");
                str.Append(@"<td class='headcellBorder'>Narration</td>");
                foreach (DataRow row in dtRevenues.Rows)
                {
                    DataRow[] temp = dtFees.Select(@"revenueid=" + row["revenueid"].ToString());
                    if (temp.Length > 0)
                    {
                        str.Append(@"<td class='headcellBorder'>" + HttpUtility.HtmlEncode(row["revenuename"].ToString()) + "</td>");
                        row["flag"] = 1;
                    }
                    else
                    {
                        row["flag"] = 0; 
                    }
                }
                str.Append(@"<td class='headcellBorder' align='right'>Net Total</td>");
                str.Append(@"</tr>");

                // colTotal has one extra slot after the revenue columns for the Net Total column.
                // For example, with 2 flagged heads its length is 3.
                int colCount = dtRevenues.Select("flag=1").Length;
                double[] colTotal = new double[colCount + 1];

                int serial = 1;
                for (int i = 0; i < arrcid.Length; i++)
                {
                    int cid;
                    // A course id that is not an integer yields no rows, so that course is
                    // skipped, and only a parsed int enters the filter expression. Receipts are
                    // sorted by receipt number.
                    DataRow[] tempData = int.TryParse(arrcid[i], out cid) ? dtReceipts.Select(@"cid=" + cid, "receiptno") : new DataRow[0];
                    if (tempData.Length > 0)
                    {
                        // Per-course column totals, reset for each course; colTotal keeps running
                        // across all courses.
                        double[] branchTotal = new double[colCount];
                        str.Append("<tr><td colspan='6' class='cellBorder' align='left'><b>" + HttpUtility.HtmlEncode(arrcnames[i]) + "</b></td></tr>");
                        foreach (DataRow dr in tempData)
                        {
                            // When no student matches the receipt, the roll number shows "-" and
                            // the name comes from the receipt's receivedfrom field.
                            DataRow[] tempDataStudents = dtStudents.Select(@"studentid=" + dr["studentid"].ToString());
                            str.Append("<tr>");
                            str.Append(@"<td class='cellBorder'>" + serial + "</td>");
                            str.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["receiptno"].ToString()) + "</td>");
                            str.Append("<td class='cellBorder'>" + dr["paiddate"].ToString() + "</td>");
                            if (tempDataStudents.Length > 0)
                            {
                                str.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(tempDataStudents[0]["rollno"].ToString()) + "</td>");
                                str.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(tempDataStudents[0]["studentname"].ToString()) + "</td>");
                            }
                            else
                            {
                                str.Append("<td class='cellBorder'>-</td>");
                                str.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["receivedfrom"].ToString()) + "</td>");
                            }
                            str.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["paymentmethod"].ToString()) + "</td>");
                            str.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["narration"].ToString()) + "</td>");
                            double total = 0;
                            int JJ = 0;
                            // JJ counts only flagged heads, and it walks them in the same row
                            // order as the header loop. For example, with heads A, B and C where
                            // only A and C are flagged, A maps to index 0 and C to index 1.
                            foreach (DataRow ro in dtRevenues.Rows)
                            {
                                if (ro["flag"].ToString() == "1")
                                {
                                    // Fee lines tie to a receipt through refno equal to the
                                    // receipt's slno. Only the first matching line per head is
                                    // shown and summed.
                                    tempDataStudents = dtFees.Select(@"refno=" + dr["slno"].ToString() + " and revenueid=" + ro["revenueid"].ToString());
                                    str.Append("<td class='cellBorder' align='right'>");
                                    if (tempDataStudents.Length > 0)
                                    {
                                        double amount = 0;
                                        amount = Convert.ToDouble(tempDataStudents[0]["amount"]);
                                        total += amount;
                                        str.Append(String.Format("{0:0,0.00}", amount));
                                        branchTotal[JJ] += amount;
                                        colTotal[JJ] += amount;
                                    }
                                    else
                                    {
                                        str.Append(@"&nbsp;");
                                    }
                                    str.Append("</td>");
                                    JJ++;
                                }
                            }
                            str.Append(@"<td align='right' class='cellBorder'>" + String.Format("{0:0,0.00}", total) + "</td>");
                            // After the loop JJ equals colCount, so the receipt's net total lands
                            // in the extra last slot of colTotal.
                            colTotal[JJ] += total;
                            str.Append("</tr>");
                            // Serial numbers keep counting across courses rather than restarting
                            // per course.
                            serial++;
                        }
                        // The course total row sums branchTotal into its own net figure. For
                        // example, [100, 50] gives a net of 150.
                        str.Append("<tr class='reportHeading2WithBackground'><td colspan='7' align='right'>" + HttpUtility.HtmlEncode(arrcnames[i]) + " Total</td>");
                        double rowtotal = 0d;
                        for (int j = 0; j < branchTotal.Length; j++)
                        {
                            str.Append("<td align='right' class='headcellBorder' align='right'>" + String.Format("{0:0,0.00}", branchTotal[j]) + "</td>");
                            rowtotal = rowtotal + branchTotal[j];
                        }
                        str.Append("<td align='right' class='headcellBorder' align='right'>" + String.Format("{0:0,0.00}", rowtotal) + "</td>");
                    }
                }
                // The grand total row is added whenever more than one course id was passed, even
                // if only one of them had receipts.
                if (arrcid.Length > 1)
                {
                    str.Append("<tr class='reportHeading2WithBackground'><td colspan='7' align='right'>Grant Total</td>");
                    for (int i = 0; i < colTotal.Length; i++)
                    {
                        str.Append("<td align='right' class='headcellBorder' align='right'>" + String.Format("{0:0,0.00}", colTotal[i]) + "</td>");
                    }
                    str.Append("</tr>");
                }
                str.Append(@"</table>");
                str.Append(@"</td></tr>");
                str.Append(@"</table>");
                str.Append(@"</div>");
                str.Append("<br/>"+General.AppendUtilityButtons(true, "_onCancelClick()"));
            }
            else
            {
                // Shown when table 0 has no revenue heads, in which case no columns could be
                // built.
                str.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            str.Append("<span class='style24'>Error when getting data</span>");
        }

        return str.ToString();
    }
}
