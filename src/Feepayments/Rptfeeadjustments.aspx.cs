/*
 * Builds fee-adjustment and fee-history reports as HTML strings on the server and hands them back
 * to client script through methods marked with Ajax.AjaxMethod. Page_Load registers the page class
 * with the Ajax library, and on first load it wires client handlers for the body onload and for
 * semester changes in the course/branch control. Each report method follows the same path: it
 * makes a new CAPAdminDAL, fetches a DataTable or DataSet, derives distinct heads, years or
 * students with DataView.ToTable or Select, and appends nested table markup to a StringBuilder.
 * Text cells are HTML-encoded, and the report ends with the shared utility buttons. The only state
 * the methods share is the objAdmin field, which each of them reassigns before using it.
 */
using System;
using System.Data; 
using System.Web;
 
using System.Text; 
using NsCAPDAL;
using Ajax;

public class Feepayments_rptfeeadjustments :System.Web.UI.Page ,System.Web.SessionState.IRequiresSessionState{

        #region Variables
        /// <summary>
        /// Course/branch selector control; Page_Load sets the client script it runs when the
        /// semester changes.
        /// </summary>
        protected WUCCourseBranch WUCCourseBranch1;
        /// <summary>
        /// Data-access object; every report method assigns a fresh instance before its query, so no
        /// call depends on a value left by an earlier one.
        /// </summary>
        CAPAdminDAL objAdmin;
        #endregion
        /// <summary>
        /// Ajax type registration runs on every request, postbacks included, while the body onload
        /// hook and the semester-change hook are set only on the first, non-postback load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(Feepayments_rptfeeadjustments));
            if (!IsPostBack)
            {
                // The master page may not contain a control with this ID; the null check below
                // means the onload hook is then silently skipped rather than throwing.
                System.Web.UI.HtmlControls.HtmlGenericControl MasterBody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
                if (MasterBody != null)
                {
                    MasterBody.Attributes.Add("onload", "_onBodyLoad()");
                }
                // The value is a string of client script naming a JavaScript function, not a
                // server-side delegate.
                WUCCourseBranch1.OnSemesterChange = "_fillFeeTypes()";   
            }     
        }               
        #region AJAX

        /// <summary>
        /// Returns dropdown markup built by General, passing the client function to run when the
        /// seat type changes.
        /// </summary>
        [Ajax.AjaxMethod()]
        public string FillSeatTypes()
        {
            return General.FillSeatTypesDropDown("_onSeatTypeChange()");            
        }

        /// <summary>
        /// Groups adjustments by revenue head and prints one row per student within each head, with
        /// Actual (ActAmount), Adjusted (Amount) and Disc.Amt (their difference), then a subtotal
        /// per head and a grand total. The adjustment-type argument to the data layer is fixed at
        /// '-' here, whereas the other two report methods parse it from the caller's string.
        /// </summary>
        [Ajax.AjaxMethod()]
        public string ShowFeeAdjustmentsReport(int courseId,int branchId,int semesterId,int feeTypeId,int seatType)
        {
            StringBuilder sbBody = new StringBuilder();            
            objAdmin = new CAPAdminDAL();
            DataTable dt = objAdmin.ShowFeeAdjustments(courseId, branchId, semesterId, feeTypeId, seatType, '-');

             // A null table produces an empty string and no buttons; the client receives nothing
             // to render.
             if (dt != null)
            {
                // The extra Flag column starts as DBNull on every row, so the flag='Y' filter
                // below matches nothing until rows are marked during the loop.
                dt.Columns.Add("Flag", typeof(char));
                DataView dv = dt.DefaultView;
                // ToTable with distinct=true yields one row per unique RevenueId/RevenueName pair,
                // and the heads are listed in that order.
                DataTable dtHeads = dv.ToTable(true, "RevenueId", "RevenueName");
                sbBody.Append("<center><div style='width=1000px;overflow:auto' id='tblReport'>");
                sbBody.Append("<table width='98%' cellpadding='2' cellspacing='0' class='reportMainTable'>");
                sbBody.Append("<tr><td>" + General.ReportHead("FEE ADJUSTMENTS") + "</td></tr>");
                
                // Serial number of the printed rows; it is reset to 1 at each head, so numbering
                // restarts within every group.
                int n = 1;
                sbBody.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
                sbBody.Append("<tr class='reportHeading2WithBackground'>");
                sbBody.Append("<td>Sl.No.</td>");
                sbBody.Append("<td>Roll.No</td>");
                sbBody.Append("<td>Name</td>");
                sbBody.Append("<td>Branch</td>");
                sbBody.Append("<td>Semester</td>");
                sbBody.Append("<td align='right'>Actual</td>");
                sbBody.Append("<td align='right'>Adjusted</td>");
                sbBody.Append("<td align='right'>Disc.Amt</td>");
                sbBody.Append("</tr>");
                double grandTotal = 0;
                foreach (DataRow dr in dtHeads.Rows)
                {
                    StringBuilder sb = new StringBuilder();
                    double subtotal = 0;
                    // The filter is built by concatenating the raw id into the expression, which
                    // fits numeric ids without quoting.
                    DataRow[] drr = dt.Select("revenueid=" + dr["RevenueId"].ToString()); 
                    if(drr.Length>0)
                    { 
                        sbBody.Append("<tr class='reportHeading2WithBackground'>");
                        sbBody.Append("<td align='left' colspan='8' class='cellBorder'>" + HttpUtility.HtmlEncode(dr["revenuename"].ToString()) + "</td></tr>");
                        n = 1;
                        foreach(DataRow dRow in drr)
                        {
                            DataRow[] drrr = dt.Select("studentid=" + dRow["studentid"].ToString() + " and revenueid=" + dr["RevenueId"].ToString()+" and flag='Y'");
                            if (drrr.Length == 0)
                            {
                                sbBody.Append("<tr align='left'>");
                                sbBody.Append("<td class='cellBorder'>"+ n + "</td>");
                                sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["RollNo"].ToString()) + "</td>");
                                sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["StudentName"].ToString()) + "</td>");
                                sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["Branch"].ToString()) + "&nbsp;</td>");
                                sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["SemesterName"].ToString()) + "</td>");
                                double ActAmt = Convert.ToDouble(dRow["ActAmount"]);
                                double Amt = Convert.ToDouble(dRow["Amount"]);
                                // Example: ActAmount 5000 and Amount 4200 give a Disc.Amt of
                                // 800.00; a larger Amount gives a negative discount, which still
                                // adds to both totals.
                                double Diff = ActAmt - Amt;
                                sbBody.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0.00}",ActAmt) + "</td>");
                                sbBody.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0.00}", Amt) + "</td>");
                                sbBody.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0.00}", Diff) + "</td>");
                                sbBody.Append("</tr>");
                                n = n + 1;
                                subtotal = subtotal + Diff;
                                grandTotal = grandTotal + Diff;
                            }
                                // Marking happens whether or not the row was printed and is stored
                                // in dt itself, so later Select calls on dt see it.
                                dRow["Flag"] = 'Y';                                
                        }
                        // n is still 1 when no row was printed for this head, and in that case no
                        // subtotal row is written.
                        if (n > 1)
                        {
                            sbBody.Append(sb.ToString());
                            sbBody.Append("<tr class='reportHeading2WithBackground'>");
                            sbBody.Append("<td align='right' colspan='6' class='cellBorder'>" + HttpUtility.HtmlEncode(dr["RevenueName"].ToString().ToUpper()) + " TOTAL</td>");
                            sbBody.Append("<td align='right' colspan='2' class='cellBorder'>" + string.Format("{0:0.00}", subtotal) + "</td>");                            
                            sbBody.Append("</tr>");
                        }
                    }
                }
                // The grand total row and the amount in words appear only when the net discount is
                // above zero; a zero or negative total shows neither.
                if (grandTotal > 0)
                { 
                    sbBody.Append("<tr class='reportHeading2WithBackground'>");
                    sbBody.Append("<td align='right' colspan='6' class='cellBorder'>Grand Total</td>");
                    sbBody.Append("<td align='right' colspan='2' class='cellBorder'>" + string.Format("{0:0.00}", grandTotal) + "</td>");
                    sbBody.Append("</tr>");
                    AmountInWords.AmountInWords objAmtInWds = new AmountInWords.AmountInWords();
                    // The double total is converted to decimal before AmountInWords renders it as
                    // text spanning all eight columns.
                    sbBody.Append("<tr class='reportHeading2WithBackground'><td align='right' colspan='8'>" + objAmtInWds.ConvertIntoWords(Convert.ToDecimal(grandTotal)) + "</td></tr>");
                }
                sbBody.Append("</table>");
                sbBody.Append("</td></tr>");
                sbBody.Append("</table></div></center>");
                // The utility buttons come after the closing div, and the cancel button is wired
                // to the client's _onCancelClick.
                sbBody.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
            }

            return sbBody.ToString();
        }

      /// <summary>
      /// Cross-tab version: one row per distinct student, with column groups for each year and,
      /// inside each year, each revenue head, holding Actual, Disc.Amt and Payable, followed by
      /// per-student totals and a Grand Total row. Char.Parse requires adjustmenttype to be exactly
      /// one character; otherwise it throws before any query is run.
      /// </summary>
      [Ajax.AjaxMethod()]
      public string ShowFeeAdjustmentsReportNew(int courseId, int branchId, int semesterId, int feeTypeId, int seatType, string adjustmenttype)
      {
          StringBuilder sbBody = new StringBuilder();
          objAdmin = new CAPAdminDAL();
          DataTable dt = objAdmin.ShowFeeAdjustments(courseId, branchId, semesterId, feeTypeId, seatType, Char.Parse(adjustmenttype));

          if (dt != null)
          {
              dt.Columns.Add("Flag", typeof(char));
              DataView dv = dt.DefaultView;
              DataTable dtHeads = dv.ToTable(true, "RevenueId", "RevenueName");
              // Distinct year pairs set how many year column groups the report has.
              DataTable dtYears = dv.ToTable(true, new string[] { "yearid", "yearname" }); 
              // Students are distinct on all five columns together, so one student id that appears
              // with two different branch or semester names yields two rows.
              DataTable dtStudents = dv.ToTable(true, new string[]{ "studentid","rollno", "studentname", "branch", "semestername" });

              // An empty filter returns all year rows, sorted by yearid ascending; the header
              // columns, the cell loop and the totals arrays all follow this same order, which
              // keeps them aligned.
              DataRow[] drYears = dtYears.Select(string.Empty, "yearid");
               
              sbBody.Append("<center><div style='width=800px;overflow:auto' id='tblReport'>");
              sbBody.Append("<table width='98%' cellpadding='2' cellspacing='0' class='reportMainTable'>");
              sbBody.Append("<tr><td>" + General.ReportHead("FEE ADJUSTMENTS") + "</td></tr>");

              int n = 1;
              sbBody.Append("<tr><td valign='top'><table width='100%' cellspacing='0' cellpadding='2'>");
              sbBody.Append("<tr class='reportHeading2WithBackground'>");

              sbBody.Append("<td colspan='5' class='headcellBorder'>&nbsp;</td>");
              // Each year header spans three columns per head. Example: with 2 heads the colspan
              // is 6, and the full table width is 5 + years × heads × 3 + 3 columns.
              foreach(DataRow dr in drYears)
                  sbBody.Append("<td align='center' colspan='" + dtHeads.Rows.Count * 3 + "' class='headcellBorder'>" + HttpUtility.HtmlEncode(dr["yearname"].ToString()) + "</td>");

              sbBody.Append("<td colspan='3' class='headcellBorder'>&nbsp;</td>");
              sbBody.Append("</tr>");

              sbBody.Append("<tr class='reportHeading2WithBackground'><td colspan='5' class='headcellBorder'>&nbsp;</td>");
              foreach (DataRow dr in drYears)
              {
                  foreach (DataRow drr in dtHeads.Rows)
                  {
                      sbBody.Append("<td align='center' colspan='3' class='headcellBorder'>" + HttpUtility.HtmlEncode(drr["RevenueName"].ToString()) + "</td>");
                  }
              }
              sbBody.Append("<td colspan='3' class='headcellBorder' align='center'>Total</td>");
              sbBody.Append("</tr>");

              sbBody.Append("<tr class='reportHeading2WithBackground'>");
              sbBody.Append("<td class='headcellBorder'>Sl.No.</td>");
              sbBody.Append("<td class='headcellBorder'>Roll.No</td>");
              sbBody.Append("<td class='headcellBorder'>Name</td>");
              sbBody.Append("<td class='headcellBorder'>Branch</td>");
              sbBody.Append("<td class='headcellBorder'>Semester</td>");
              foreach (DataRow dr in drYears)
              {
                  foreach (DataRow dr1 in dtHeads.Rows)
                  {
                      sbBody.Append("<td align='right' class='headcellBorder'>Actual</td>");
                      sbBody.Append("<td align='right' class='headcellBorder'>Disc.Amt</td>");
                      sbBody.Append("<td align='right' class='headcellBorder'>Payable</td>");
                  }
              }
              sbBody.Append("<td align='right' class='headcellBorder'>Actual</td>");
              sbBody.Append("<td align='right' class='headcellBorder'>Disc.Amt</td>");
              sbBody.Append("<td align='right' class='headcellBorder'>Payable</td>");
              sbBody.Append("</tr>");

              // The totals are indexed [position of the year in drYears, position of the head in
              // dtHeads.Rows], so each cell accumulates one year/head column summed down all
              // students.
              double[,] SubTot = new double[drYears.Length, dtHeads.Rows.Count];
              double[,] SubDiffTot = new double[drYears.Length, dtHeads.Rows.Count];
              double[,] AccTot = new double[drYears.Length, dtHeads.Rows.Count];
              n = 1;
              
              foreach(DataRow dS in dtStudents.Rows)
	          {
                  sbBody.Append("<tr align='left'>");
                  sbBody.Append("<td class='cellBorder'>" + n + "</td>");
                  sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dS["RollNo"].ToString()) + "</td>");
                  sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dS["StudentName"].ToString()) + "</td>");
                  sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dS["Branch"].ToString()) + "&nbsp;</td>");
                  sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dS["SemesterName"].ToString()) + "</td>");
                  
                  // Running sums for this student across every year and head; they feed the last
                  // three Total cells of the row.
                  double notPaidActAmt = 0;
                  double notPaidDiffAmt = 0;
                  double notPaidPAbleAmt = 0;
                  // Both counters are declared inside the student loop, so j restarts at 0 for
                  // each student; i resets at each year and j advances after each year.
                  int i,j=0;
                  foreach (DataRow dry in drYears)
                  {
                      i=0;
                      foreach (DataRow drr in dtHeads.Rows)
                      {
                          // Only drrPaid[0] is used, so if more than one row matches the same
                          // student, head and year, the later rows are ignored.
                          DataRow[] drrPaid = dt.Select("studentid=" + dS["studentid"].ToString() + " and revenueid=" + drr["RevenueId"].ToString()+" and yearid="+dry["yearid"].ToString());
                          if (drrPaid.Length > 0)    
                          {
                              double ActAmt = Convert.ToDouble(drrPaid[0]["ActAmount"]);
                              double Amt = Convert.ToDouble(drrPaid[0]["Amount"]);
                              double Diff = ActAmt - Amt;
                              // The cell order Actual, difference, Amount matches the header
                              // labels Actual, Disc.Amt, Payable.
                              sbBody.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(ActAmt,false) + "</td>");
                              sbBody.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Diff,false) + "</td>");
                              sbBody.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(Amt, false) + "</td>");
                              notPaidActAmt += ActAmt;                              
                              notPaidDiffAmt += Diff;
                              notPaidPAbleAmt += Amt;
                              SubTot[j, i] += ActAmt;
                              SubDiffTot[j, i] += Diff;
                              AccTot[j, i] += Amt;
                          }
                          else
                          {
                              // A student with no row for this year and head gets three blank
                              // cells, which keeps the columns aligned and adds nothing to any
                              // total.
                              sbBody.Append("<td class='cellBorder'>&nbsp;</td>");
                              sbBody.Append("<td class='cellBorder'>&nbsp;</td>");
                              sbBody.Append("<td class='cellBorder'>&nbsp;</td>");
                          }
                          i = i + 1;                          
                      }
                      j++;
                  }                 
                  sbBody.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(notPaidActAmt, false) + "</td>");
                  sbBody.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(notPaidDiffAmt, false) + "</td>");
                  sbBody.Append("<td class='cellBorder' align='right'>" + General.IndianCultureAmount(notPaidPAbleAmt, false) + "</td>");
                  sbBody.Append("</tr>");
                  n = n + 1;
	          }

              // The grand total walks the arrays in the same year-then-head order as the columns;
              // the sum of all of them equals the sum of every student's Total cells.
              sbBody.Append("<tr class='reportHeading2WithBackground'>");
              sbBody.Append("<td colspan='5' align='right' class='headcellBorder'>Grand Total</td>");
              int k = 0;
              double notactamt = 0;
              double notdiffamt = 0;
              double notpayableamt = 0;
              foreach (DataRow dry in drYears)
              {
                  int m=0;
                  foreach (DataRow dr1 in dtHeads.Rows)
                  {
                      sbBody.Append("<td align='right' class='headcellBorder'>" + General.IndianCultureAmount(SubTot[k, m], false) + "</td>");
                      sbBody.Append("<td align='right' class='headcellBorder'>" + General.IndianCultureAmount(SubDiffTot[k, m], false) + "</td>");
                      sbBody.Append("<td align='right' class='headcellBorder'>" + General.IndianCultureAmount(AccTot[k, m], false) + "</td>");                      
                      notactamt += SubTot[k, m];
                      notdiffamt += SubDiffTot[k, m];
                      notpayableamt += AccTot[k, m];
                      m = m + 1;
                  }
                  k = k + 1;
              }

              sbBody.Append("<td class='headcellBorder' align='right'>" + General.IndianCultureAmount(notactamt, false) + "</td>");
              sbBody.Append("<td class='headcellBorder' align='right'>" + General.IndianCultureAmount(notdiffamt, false) + "</td>");
              sbBody.Append("<td class='headcellBorder' align='right'>" + General.IndianCultureAmount(notpayableamt, false) + "</td>");

              sbBody.Append("</tr>");
              sbBody.Append("</table>");
              sbBody.Append("</td></tr>");
              sbBody.Append("</table></div></center>");
              sbBody.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
          }

          return sbBody.ToString();
      }

      /// <summary>
      /// Lists every adjustment row under its revenue head, with who changed it, when, and the
      /// remarks. Unlike ShowFeeAdjustmentsReport there is no Flag column, so repeat rows for one
      /// student are all shown, and no totals are computed.
      /// </summary>
      [Ajax.AjaxMethod()]
      public string ShowFeeAdjustmentsHistory(int courseId, int branchId, int semesterId, int feeTypeId, int seatType,string adjustmenttype)
      {
          StringBuilder sbBody = new StringBuilder();
          objAdmin = new CAPAdminDAL();
          DataTable dt = objAdmin.ShowFeeAdjustments(courseId, branchId, semesterId, feeTypeId, seatType,char.Parse(adjustmenttype));

          if (dt != null)
          {
              DataView dv = dt.DefaultView;
              DataTable dtHeads = dv.ToTable(true, "RevenueId", "RevenueName");
              sbBody.Append("<center><div style='width=800px;overflow:auto' id='tblReport'>");
              sbBody.Append("<table width='98%' cellpadding='2' cellspacing='0' class='reportMainTable'>");
              sbBody.Append("<tr><td>" + General.ReportHead("FEE ADJUSTMENTS") + "</td></tr>");

              int n = 1;
              sbBody.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
              sbBody.Append("<tr class='reportHeading2WithBackground'>");
              sbBody.Append("<td>Sl.No.</td>");
              sbBody.Append("<td>Roll.No</td>");
              sbBody.Append("<td>Name</td>");
              sbBody.Append("<td>Branch</td>");
              sbBody.Append("<td>Semester</td>");
              sbBody.Append("<td align='right'>Actual</td>");
              sbBody.Append("<td align='right'>Adjusted</td>");             
              sbBody.Append("<td>Updated By</td>");
              sbBody.Append("<td>Updated Date</td>");
              sbBody.Append("<td>Remarks</td></tr>");


              foreach (DataRow dr in dtHeads.Rows)
              {
                  // Rows appear in the order dt holds them within each head; n is reset per head,
                  // as in the first report.
                  DataRow[] drr = dt.Select("revenueid=" + dr["RevenueId"].ToString());
                  if (drr.Length > 0)
                  {
                      sbBody.Append("<tr class='reportHeading2WithBackground'>");
                      sbBody.Append("<td align='left' colspan='11' class='cellBorder'>" + HttpUtility.HtmlEncode(dr["revenuename"].ToString()) + "</td></tr>");
                      n = 1;
                      foreach (DataRow dRow in drr)
                      {
                          sbBody.Append("<tr align='left'>");
                          sbBody.Append("<td class='cellBorder'>" + n + "</td>");
                          sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["RollNo"].ToString()) + "</td>");
                          sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["StudentName"].ToString()) + "</td>");
                          sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["Branch"].ToString()) + "&nbsp;</td>");
                          sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["SemesterName"].ToString()) + "</td>");                          
                          // The format is applied to the boxed column value without any
                          // conversion, so the two-decimal pattern takes effect only if the column
                          // holds a numeric type.
                          sbBody.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0.00}", dRow["ActAmount"]) + "</td>");
                          sbBody.Append("<td align='right' class='cellBorder'>" + string.Format("{0:0.00}", dRow["adjustedamount"]) + "</td>");
                          sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["employeename"].ToString()) + "</td>");
                          // The modified date is printed with its default ToString text, not with
                          // a fixed pattern as in ShowDeletedHistory.
                          sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["modifieddate"].ToString()) + "</td>");
                          sbBody.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dRow["remarks"].ToString()) + "&nbsp;</td>");
                          sbBody.Append("</tr>");
                          n = n + 1;
                      }
                  }
              }
              sbBody.Append("</table>");
              sbBody.Append("</td></tr>");
              sbBody.Append("</table></div></center>");
              sbBody.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
          }

          return sbBody.ToString();
      }

        /// <summary>
        /// A semesterId of 0 or more asks General for that semester's revenue heads; a negative
        /// value, for example -1, calls the overload that takes no argument.
        /// </summary>
        [Ajax.AjaxMethod()]
        public string ShowFeeTypes(int courseId,int semesterId,string seatType)
        {
            General objGeneral = new General();
            if (semesterId >= 0)
            {
                return objGeneral.ShowRevenueHeads(semesterId);
            }
            else
            {
                return objGeneral.ShowRevenueHeads();
            }
        }

        /// <summary>
        /// Reports deleted or inserted fee entries, grouped by semester and then by branch, using
        /// parallel arrays: arrsemesterid[i] pairs with arrsemester[i], and arrbranchid[j] with
        /// arrbranch[j]. The loops are bounded by arrsemester.Length and arrbranchid.Length, so
        /// shorter partner arrays cause an IndexOutOfRangeException.
        /// </summary>
        [Ajax.AjaxMethod()]
        public string ShowDeletedHistory(int courseid,int branchid,int semesterid,int seattype,int revenueid,string coursename,int[] arrbranchid, int[] arrsemesterid, string[] arrbranch, string[] arrsemester, string transactiontype)
        {
            StringBuilder sbBody = new StringBuilder();
            objAdmin = new CAPAdminDAL();
            // Char.Parse requires transactiontype to be one character; the same string is compared
            // to "D" below to pick the column labels.
            DataSet ds = objAdmin.GetFeeDeletedHistory(courseid, branchid, semesterid, revenueid, seattype, char.Parse(transactiontype));
            // Table 0 is expected to hold students (branchid, semesterid, studentid, rollno,
            // studentname) and table 1 the history entries keyed by studentid; a null set or fewer
            // than two tables produces the error message instead.
            if (ds != null && ds.Tables.Count >= 2)
            {
                DataTable dtStudents = ds.Tables[0];
                DataTable dtHistory = ds.Tables[1];
                // With history rows present but no students matching any branch/semester pair,
                // only the header row and the buttons are produced.
                if (dtHistory.Rows.Count > 0)
                {
                    sbBody.Append("<div id='tblReport' style='background-color:White'>");
                    sbBody.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
                    sbBody.Append("<tr><td align='center'>" + General.ReportHead("DELETED FEES HISTORY FOR " + HttpUtility.HtmlEncode(coursename)) + "</td></tr>");
                    sbBody.Append("<tr><td valign='top'>");
                    sbBody.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                    sbBody.Append("<tr class='reportHeading2WithBackground'>");
                    sbBody.Append("<td class='headcellBorder'>Sl.No</td>");
                    sbBody.Append("<td class='headcellBorder' align='left'>Roll.No</td>");
                    sbBody.Append("<td class='headcellBorder' align='left'>Student Name</td>");
                    sbBody.Append("<td class='headcellBorder' align='left'>Fee Type</td>");
                    sbBody.Append("<td class='headcellBorder' align='left'>Year</td>");
                    // Only "D" gives Deleted labels; any other value is labelled as Inserted.
                    if (transactiontype == "D")
                    {
                        sbBody.Append("<td class='headcellBorder' align='left'>Deleted By</td>");
                        sbBody.Append("<td class='headcellBorder' align='center'>Deleted Date</td>");
                    }
                    else
                    {
                        sbBody.Append("<td class='headcellBorder' align='left'>Inserted By</td>");
                        sbBody.Append("<td class='headcellBorder' align='center'>Inserted Date</td>");
                    }
                    sbBody.Append("</tr>");
                    int n = 1;
                    for (int i = 0; i < arrsemester.Length; i++)
                    {
                        for (int j = 0; j < arrbranchid.Length; j++)
                        {
                            // A group header is written only for branch/semester pairs that have
                            // students. A branch id of 0 or less omits the branch name, so
                            // arrbranchid {0} with arrsemester {"Sem 1"} gives a header of just
                            // "Sem 1".
                            DataRow[] drBranch= dtStudents.Select("branchid="+arrbranchid[j]+" and semesterid="+arrsemesterid[i]);
                            if (drBranch.Length > 0)
                            {
                                sbBody.Append("<tr><td align='left' colspan='7' class='cellBorder'><b>" + (arrbranchid[j]>0 ? HttpUtility.HtmlEncode(arrbranch[j])+", ":string.Empty) + HttpUtility.HtmlEncode(arrsemester[i]) + "</b></td></tr>");
                                foreach (DataRow dr in drBranch)
                                {
                                    // A student with no history rows adds no lines, though the
                                    // group header has already been written.
                                    DataRow[] drHistory = dtHistory.Select("studentid=" + dr["studentid"].ToString());
                                    // Roll number and name are printed only on a student's first
                                    // history line; later lines get two blank cells. n counts
                                    // history lines and is never reset between groups.
                                    bool flag = true;
                                    foreach (DataRow drEntry in drHistory)
                                    {
                                        sbBody.Append("<tr>");
                                        sbBody.Append("<td class='cellBorder'>" + n + "</td>");
                                        if (flag)
                                        {
                                            sbBody.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["rollno"].ToString()) + "</td>");
                                            sbBody.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
                                            flag = false;
                                        }
                                        else
                                            sbBody.Append("<td class='cellBorder'>&nbsp;</td><td class='cellBorder'>&nbsp;</td>");   
                                        sbBody.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drEntry["revenuename"].ToString()) + "</td>");
                                        sbBody.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drEntry["yearname"].ToString()) + "</td>");
                                        sbBody.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(drEntry["employeename"].ToString()) + "</td>");
                                        // Convert.ToDateTime throws on a DBNull date; the pattern
                                        // is day.month.year with a 12-hour clock and an AM/PM
                                        // marker.
                                        sbBody.Append("<td class='cellBorder' align='center'>" + Convert.ToDateTime(drEntry["transactiondate"]).ToString("dd.MM.yyyy hh:mm tt") + "</td>");
                                        sbBody.Append("</tr>");
                                        n = n + 1;
                                    }
                                }
                            }
                        }
                    }
                    sbBody.Append("</table>");
                    sbBody.Append("</td></tr>");
                    sbBody.Append("</table>");
                    sbBody.Append("</div>");
                    // The buttons are added only in the branch that has history rows; the
                    // message-only outcomes return a single span.
                    sbBody.Append("<br/>" + General.AppendUtilityButtons(true, "_onCancelClick()"));
                }
                else
                    sbBody.Append("<span class='style24'>No data found !</span>");
            }
            else
                sbBody.Append("<span class='style24'>Error when getting data !</span>");

            return sbBody.ToString();
        }

        #endregion
    }
