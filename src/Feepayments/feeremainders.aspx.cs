/*
 * Builds printable fee reminder letters as one HTML string and returns it to client script through
 * an Ajax method. For the chosen course, branch and semester, it asks the admin data layer for two
 * tables: fee lines per student, and one row per student. For each student it builds a letter with
 * a current-year dues table, a previous-years dues table and a grand total. A letter is kept only
 * if the student owes something in the current year or an earlier one.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using Ajax;
using NsCAPDAL;
using System.Web;
using System.Web.UI;

    public partial class Feepayments_feeremainders : System.Web.UI.Page
    {
        /// <summary>
        /// Data-layer object; each Ajax call creates a new instance and assigns it here before
        /// querying.
        /// </summary>
        CAPAdminDAL objAdmin;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Registers this page type with the Ajax library so client script can call the methods
            // marked AjaxMethod.
            Utility.RegisterTypeForAjax(typeof(Feepayments_feeremainders));
        }

        [AjaxMethod()]
        public string ShowFeeRamainders(int courseid, int branchId, int semesterId, string dueDate,
            bool excludeScholars)
        {

            System.Text.StringBuilder displayMessage = new StringBuilder();
                objAdmin = new CAPAdminDAL();
                // The code below reads table 0 as fee lines (RevenueName, Amount, AmountPaid,
                // BalanceAmount, YearId) and table 1 as student rows (name, addresses, YearId,
                // semester, branch).
                DataSet dsFeeRemainders = objAdmin.GetFeeRemainders(courseid, branchId, semesterId, excludeScholars, "");

                // Any result other than exactly two tables gives the error span. Two tables with
                // no student rows give an empty string, with no wrapper div or buttons.
                if (dsFeeRemainders != null && dsFeeRemainders.Tables.Count == 2)
                {
                    DataTable dt1 = dsFeeRemainders.Tables[0];
                    DataTable dt = dsFeeRemainders.Tables[1];
                    if (dt.Rows.Count > 0)
                    {
                        displayMessage.Append("<div id='tblReport' style='background-color:White'>");
                        foreach (DataRow dr in dt.Rows)
                        {
                            // YearId on the student row is the student's current year. It splits
                            // fee lines into current and previous dues below.
                            int stuId = Convert.ToInt32(dr["StudentId"]);
                            byte yearId = Convert.ToByte(dr["YearId"]);
                            // Holds all of the student's fee lines, paid or not. It only decides
                            // whether a letter is built at all.
                            DataRow[] studentFees = dt1.Select("StudentId="+ stuId );
                            System.Text.StringBuilder studentReport = new StringBuilder();
                            // Set when a dues row is written. Letters with nothing owed are still
                            // built but are then dropped.
                            bool flag = false;
                            bool isScholar = Convert.ToBoolean(dr["Scholarship"]);
                            if (studentFees.Length > 0)
                            {
                                // page-break-after makes each letter print on its own page.
                                studentReport.Append("<table  style='page-break-after:always'>");
                                studentReport.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
                                studentReport.Append("<tr><td colspan='3' style='height:35px'>&nbsp;</td></tr>");
                            studentReport.Append("<tr><td colspan='3'>" + General.ReportHead("") + "</td></tr>");
                                studentReport.Append("<tr class='reportHeading1'><td style='width:10%'></td><td align='left' colspan='2'>To</td>");
                                studentReport.Append("<tr class='reportHeading1'><td></td><td align='left' colspan='2'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td></tr>");
                                string address = dr["PermanentAddress"].ToString();
                                // Falls back to the local address when the permanent one is empty
                                // or holds the literal text "null" or "NA".
                                if (address == "" || address == "null" || address == "NA")
                                    address = dr["LocalAddress"].ToString();

                                studentReport.Append("<tr class='reportHeading1'><td></td><td align='left' style='width:50%'>" + HttpUtility.HtmlEncode(address) + "</td><td>&nbsp;</td></tr>");
                                studentReport.Append("<tr><td colspan='3' style='height:20px'>&nbsp;</td></tr>");
                                studentReport.Append("<tr><td>&nbsp;</td><td colspan='2' class='reportData2'><p style='text-indent:75px;line-height:20px;text-align:justify'>");
                                studentReport.Append("Dear parent, You are requested to pay the following fee dues for your ward " + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + ", studying , " +
                                    HttpUtility.HtmlEncode(dr["semestername"].ToString()) + " " + HttpUtility.HtmlEncode(dr["branch"].ToString()));
                                // The due date is shown exactly as the caller passed it. It is
                                // HTML-encoded but never parsed.
                                studentReport.Append(" on or before " + HttpUtility.HtmlEncode(dueDate) + "");
                                studentReport.Append("</p></td></tr>");
                                studentReport.Append("<tr><td colspan='3' style='height:20px'>&nbsp;</td></tr>");
                                studentReport.Append("<tr><td colspan='3' align='center'><table width='95%' cellspacing='0' cellpadding='2' border='1'>");
                                // Current dues are the lines for the student's own YearId with a
                                // positive balance. Fully paid lines are left out.
                                DataRow[] yeardues = dt1.Select("StudentId=" + stuId + " And YearId=" + yearId + " and balanceamount>0");
                                Double total = 0, total2 = 0;
                                if (yeardues.Length > 0)
                                {
                                    studentReport.Append("<tr><td colspan='4' align='center' class='reportHeading1'>Current Dues</td></tr>");
                                    studentReport.Append("<tr class='reportHeading2'><td style='width:50%' align='left'>Fee Type</td><td style='width:15%' align='right'>Act.Amount</td><td style='width:15%' align='right'>Paid.Amount</td><td align='right'>Dues</td></tr>");
                                    foreach (DataRow dr1 in yeardues)
                                    {
                                        flag = true;
                                        studentReport.Append("<tr class='reportData1'><td align='left'>" + HttpUtility.HtmlEncode(dr1["RevenueName"].ToString()) + "</td>");
                                        // The {0:0,00.00} format adds group separators and two
                                        // decimals. For example, 1234.5 shows as 1,234.50 under a
                                        // culture with comma grouping and a period decimal point.
                                        studentReport.Append("<td align='right'>" + String.Format("{0:0,00.00}", dr1["Amount"]) + "</td>");
                                        studentReport.Append("<td align='right'>" + String.Format("{0:0,00.00}", dr1["AmountPaid"]) + "</td>");
                                        studentReport.Append("<td align='right'>" + String.Format("{0:0,00.00}", dr1["BalanceAmount"]) + "</td>");
                                        studentReport.Append("</tr>");
                                        // total sums only the balances shown in this section, not
                                        // Amount or AmountPaid.
                                        total = total + Convert.ToDouble(
                                                dr1["BalanceAmount"]);
                                    }
                                    studentReport.Append("<tr class='reportHeading1'><td colspan='3' align='right'>Total</td><td align='right'>" + String.Format("{0:0,00.00}", total) + "</td></tr>");
                                }
                                // Together these conditions select only years below the current
                                // one. Lines for a later YearId appear in neither section and
                                // never count toward the totals.
                                yeardues = dt1.Select("StudentId=" + stuId + " And YearId<>" + yearId + " and yearid<" + yearId + " and balanceamount>0");
                                if (yeardues.Length > 0)
                                {
                                    // Set once for the section instead of per row. The branch is
                                    // entered only when rows exist, so the effect is the same.
                                    flag = true;
                                    studentReport.Append("<tr><td colspan='4' align='center' class='reportHeading1'>Previous Dues</td></tr>");
                                    studentReport.Append("<tr class='reportHeading2'><td style='width:50%' align='left'>Fee Type</td><td style='width:15%' align='right'>Act.Amount</td><td style='width:15%' align='right'>Paid.Amount</td><td align='right'>Being Paid</td></tr>");
                                    foreach (DataRow dr1 in yeardues)
                                    {
                                        studentReport.Append("<tr class='reportData1'><td align='left'>" + HttpUtility.HtmlEncode(dr1["RevenueName"].ToString()) + "</td>");
                                        studentReport.Append("<td align='right'>" + String.Format("{0:0,00.00}", dr1["Amount"]) + "</td>");
                                        studentReport.Append("<td align='right'>" + String.Format("{0:0,00.00}", dr1["AmountPaid"]) + "</td>");
                                        studentReport.Append("<td align='right'>" + String.Format("{0:0,00.00}", dr1["BalanceAmount"]) + "</td>");
                                        studentReport.Append("</tr>");
                                        // total2 collects the earlier-year balances separately so
                                        // each section can print its own subtotal.
                                        total2 = total2 + Convert.ToDouble(
                                                dr1["BalanceAmount"]); ;
                                    }
                                    studentReport.Append("<tr class='reportHeading1'><td colspan='3' align='right'>Total</td><td align='right'>" + String.Format("{0:0,00.00}", total2) + "</td></tr>");
                                }
                                // Both totals start at zero, so a missing section adds nothing.
                                // For example, current dues of 1500 and previous dues of 500 give
                                // a grand total of 2000.
                                studentReport.Append("<tr class='reportHeading1'><td colspan='3' align='right'>Grand Total</td><td align='right'>" + String.Format("{0:0,00.00}", (total + total2)) + "</td></tr>");
                                studentReport.Append("</table>");
                                studentReport.Append("</td></tr>");
                                studentReport.Append("</table></td></tr></table>");

                            
                                // The letter for this student is appended only when at least one
                                // positive-balance line went into either section.
                                if (flag)
                                    displayMessage.Append(studentReport.ToString());
                            }

                        }

                        // Closes the report wrapper and appends the shared utility buttons, whose
                        // cancel button calls _onCancelClick. This is skipped when there are no
                        // student rows.
                        displayMessage.Append("</div><br/>");
                        displayMessage.Append(General.AppendUtilityButtons(true, "_onCancelClick()"));
                                               
                    }
                }
                else
                {
                    // Shown for a null data set or for a table count other than two.
                    displayMessage.Append("<span class='style24'>Sorry, database error !</span>");
                }

            
            // Returns the letters, an empty string, or the error span. The client decides how to
            // display it.
            return displayMessage.ToString();
        }
    }
