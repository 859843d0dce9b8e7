/*
 * Builds the HTML for two staff fee-collection reports and hands it to the browser through Ajax
 * calls. Page_Load registers the page class and AjaxGeneral for Ajax, and on first load sets the
 * master body's onload to call _onBodyLoad. Each Ajax method converts its dates with
 * General.DateConversion and fetches a DataSet from CAPAdminDAL.StaffFeeCollection, where table 0
 * holds fee rows and table 1 the staff list with code in column 0 and name in column 1. It then
 * builds the markup in a fresh StringBuilder. The methods share no state, and the amount column in
 * each fee row is a comma-separated list that is summed piece by piece.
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

public partial class Feepayments_StaffFeeCollection : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so Ajax calls from the page can
        // reach both the page's methods and AjaxGeneral's.
        Utility.RegisterTypeForAjax(typeof(Feepayments_StaffFeeCollection));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));

        // The onload hook goes on only on the first load, and only when the master page has a
        // control named MasterBody, so a master page without it just gets no hook.
        if (!IsPostBack)
        {
            HtmlGenericControl bodyMaster = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (bodyMaster != null)
            {
                bodyMaster.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Returns one HTML fragment: a staff dropdown, then a section per selected staff member with
    /// receipt rows and a subtotal, then a grand total. An empty employeecode means all staff.
    /// </summary>
    [AjaxMethod]
    public string FeeCollectionReport(string fromDate,string toDate,string employeecode)
    {
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        StringBuilder htmlFeeCollection = new StringBuilder();
        fromDate = General.DateConversion(fromDate);
        toDate = General.DateConversion(toDate);
        DataSet dsFeeList = objAdmin.StaffFeeCollection(fromDate, toDate);
        // Only a null DataSet gives the "Records not found" message. A DataSet that comes back
        // with empty tables still yields the dropdown and an empty report showing a zero total.
        if (dsFeeList != null)
        {
            DataTable dtFeeList = dsFeeList.Tables[0];
            DataTable dtStaffList = dsFeeList.Tables[1];
            htmlFeeCollection.Append("<table width='100%' cellpadding='2' cellspacing='0' class='gvStyle'>");
            htmlFeeCollection.Append("<tr><td style='width:40%' align='right'>Select Staff:</td>");
            htmlFeeCollection.Append("<td align='left'><select id='ddlstaff' onchange='_showReport()'>");
            htmlFeeCollection.Append("<option value='-'>-All-</option>");
            // The option whose code equals employeecode is marked selected, so the dropdown still
            // shows the current filter after _showReport redraws the report.
            foreach (DataRow drStaffRow in dtStaffList.Rows)
            {
                htmlFeeCollection.Append("<option value='" + HttpUtility.HtmlEncode(drStaffRow[0].ToString()) + "' " + (employeecode == drStaffRow[0].ToString() ? "selected='selected'" : "") + ">" + HttpUtility.HtmlEncode(drStaffRow[1].ToString()) + "</option>"); 
            }
            htmlFeeCollection.Append("</select></td></tr>");
            htmlFeeCollection.Append("</table><br/>");

            htmlFeeCollection.Append("<div id='tblReport' style='background-color:White'>");
            htmlFeeCollection.Append("<table class='reportMainTable' border='0' cellpadding='2' cellspacing='0' width='95%'>");
            string headOfReport = "FEE COLLECTION BY STAFF DURING THE PERIOD BETWEEN " + fromDate + " AND " + toDate;
            htmlFeeCollection.Append("<tr><td>" + General.ReportHead(headOfReport) + "</td></tr>");
            htmlFeeCollection.Append("<tr><td><table width='100%' cellspacing='0' cellpadding='2'>");
            double totalAmount = 0;
            DataRow[] drStaff = null;
            // An empty string picks every staff row with a non-empty code. Any other value, null
            // included, goes through the else branch, so null filters on an empty code.
            if (employeecode == string.Empty)
            {
                drStaff = dtStaffList.Select("[employee code]<>''");
            }
            else
            {
                // Single quotes are doubled because the value is put inside a quoted
                // DataTable.Select filter literal. For example, O'Neil becomes O''Neil.
                drStaff = dtStaffList.Select("[employee code]='" + (employeecode ?? string.Empty).Replace("'", "''") + "'");
            }
            foreach (DataRow drStaffs in drStaff)
            {
                // The fee rows for this staff member are sorted by the dop column, so receipts
                // appear in that order within the section.
                DataRow[] drFeeList = dtFeeList.Select(" [Employee Code] ='" + drStaffs[0].ToString().Replace("'", "''") + "'","dop");
                htmlFeeCollection.Append("<tr class='reportHeading2WithBackground'><td colspan='2' align='right' class='cellBorder'>EMPLOYEE CODE</td><td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", HttpUtility.HtmlEncode(drStaffs[0].ToString())) + "</td>");
                htmlFeeCollection.Append("<td colspan='2' align='right' class='cellBorder'>EMPLOYEE NAME</td><td colspan='2' align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", HttpUtility.HtmlEncode(drStaffs[1].ToString())) + "</td>");
                htmlFeeCollection.Append("</tr>");
                htmlFeeCollection.Append("<tr align='left' class='reportHeading2WithBackground'><td class='cellBorder'>Receipt No</td>");
                htmlFeeCollection.Append("<td align='left' class='cellBorder'>Payment Date</td><td class='cellBorder'>Roll.No</td><td class='cellBorder'>Student Name</td><td class='cellBorder'>Fee Types</td><td class='cellBorder'>Amounts Paid</td><td class='cellBorder'>Payment Method</td>");
                htmlFeeCollection.Append("<td align='right' class='cellBorder'>Bank</td><td class='cellBorder'>DD/Cheqe No</td><td class='cellBorder'>Branch</td><td class='cellBorder'>DD/Cheque Date</td>");
                htmlFeeCollection.Append("</tr>");
                double dDayWiseTotal = 0;
                // Rows are read by position. Columns 2 through 12 map to the headers above, and
                // the roll number sits in column 12 even though it is shown third.
                for (int i = 0; i < drFeeList.Length; i++)
                {
                    htmlFeeCollection.Append("<tr  align='left'>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drFeeList[i][2].ToString()) + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + drFeeList[i][3].ToString() + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drFeeList[i][12].ToString()) + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drFeeList[i][4].ToString()) + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drFeeList[i][5].ToString()) + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + drFeeList[i][6].ToString() + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drFeeList[i][7].ToString()) + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drFeeList[i][8].ToString()) + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drFeeList[i][9].ToString()) + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(drFeeList[i][10].ToString()) + "</td>");
                    htmlFeeCollection.Append("<td class='cellBorder'>" + drFeeList[i][11].ToString() + "</td>");
                    htmlFeeCollection.Append("</tr>");
                    string[] strAmt = drFeeList[i][6].ToString().Split(',');
                    for (int j = 0; j < strAmt.Length; j++)
                    {
                        if (strAmt[j] != string.Empty)
                        {
                            dDayWiseTotal = dDayWiseTotal + Convert.ToDouble(strAmt[j]);
                        }
                    }
                }
                // The per-staff subtotal is added into the grand total only after that staff
                // member's rows are all summed.
                totalAmount = totalAmount + dDayWiseTotal;
                htmlFeeCollection.Append("<tr class='reportHeading2WithBackground'><td colspan='5' align='right' class='cellBorder'>SUB TOTAL</td><td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", dDayWiseTotal) + "</td>");
            }
            // The grand total row is written even when no staff row matched, and it then shows
            // zero.
            htmlFeeCollection.Append("<tr class='reportHeading2WithBackground'><td colspan='5' align='right' class='cellBorder'>TOTAL COLLECTION</td><td align='right' class='cellBorder'>" + string.Format("{0:0,0.00}", totalAmount) + "</td>");

            htmlFeeCollection.Append("</table></td></tr>");
            htmlFeeCollection.Append("</table>");
            htmlFeeCollection.Append("</div>");
            // The utility buttons are wired to the client's _onCancelClick handler.
            htmlFeeCollection.Append("<br>" +General.AppendUtilityButtons(true,"_onCancelClick()"));
        }
        else
        {
            htmlFeeCollection.Append("<span class='style24'>Records not found !</span>");
        }
        return htmlFeeCollection.ToString();
    }

    /// <summary>
    /// Returns a summary table with one row per staff member, splitting what each collected into
    /// bank (any payment method other than Cash) and cash, plus a total row.
    /// </summary>
    [AjaxMethod]
    public string FeeCollectionReport_Cumulative(string fromdate, string todate)
    {
        StringBuilder sbStudentFees = new StringBuilder();
        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        DataSet dsStfDue = objAdmin.StaffFeeCollection(fromdate, todate);
        // A null DataSet, or one with fewer than two tables, gives the "Error while getting data"
        // message instead of a table.
        if (dsStfDue != null && dsStfDue.Tables.Count >= 2)
        {
            DataTable dtFeeList = dsStfDue.Tables[0];
            DataTable dtStaffList = dsStfDue.Tables[1];
            // When there are no fee rows, the "No data found" message is returned even if the
            // staff list has entries.
            if (dtFeeList.Rows.Count > 0)
            {
                sbStudentFees.Append("<div id='tblReport' style='background-color:White'>");
                sbStudentFees.Append("<table width='95%' cellpadding='2' cellspacing='0'>");
                sbStudentFees.Append("<tr><td align='center' colspan='5'>" + General.ReportHead("FEE COLLECTION BY STAFF FROM " + fromdate + " - " + todate) + " </td></tr>");
                sbStudentFees.Append("<tr class='reportHeading2WithBackground'>");
                sbStudentFees.Append("<td style='width:5%' align='center'>Sl.No</td>");
                sbStudentFees.Append("<td style='width:15%'  align='left'>Employee Code</td>");
                sbStudentFees.Append("<td style='width:40%'  align='left'>Employee Name</td>");
                sbStudentFees.Append("<td style='width:15%'  align='right'>Bank</td>");
                sbStudentFees.Append("<td style='width:15%'  align='right'>Cash</td>");
                sbStudentFees.Append("<td align='right'>Total</td>");
                sbStudentFees.Append("</tr>");
                // SI is both the serial number printed in each row and a counter. After the loop
                // it equals the number of staff rows plus one.
                int SI = 1;
                double Cash = 0;
                double bank=0;
                double CashPerEmployee, bankPerEmployee;
                // Every staff row is listed here, unlike the detail report, including staff with
                // no collections, who show zero in each column.
                foreach (DataRow dr in dtStaffList.Rows)
                {
                    CashPerEmployee = 0;
                    bankPerEmployee = 0;
                    sbStudentFees.Append("<tr>");
                    sbStudentFees.Append("<td align='center' class='cellBorder'>" + SI + "</td>");
                    sbStudentFees.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(dr[0].ToString()) + "</td>");
                    sbStudentFees.Append("<td align='left' class='cellBorder'>" + HttpUtility.HtmlEncode(dr[1].ToString()) + "</td>");
                    // A row counts as bank when its payment method is anything other than the
                    // exact value 'Cash'. For example, cash "500" and cheque "1000,200" give bank
                    // 1200, cash 500 and total 1700.
                    DataRow [] drs = dtFeeList.Select("[Employee Code]='" + dr[0].ToString().Replace("'", "''") + "' and [payment method]<>'Cash'");
                    foreach (DataRow dr1 in drs)
                    {
                        string[] aryAmt = dr1[6].ToString().Split(',');
                        for (int i = 0; i < aryAmt.Length; i++)
                        {
                            // Each piece is trimmed before the empty check, so an entry like "100,
                            // 200" sums to 300, and a blank piece between commas is skipped.
                            if (aryAmt[i].Trim() != string.Empty)
                                bankPerEmployee = bankPerEmployee + Convert.ToDouble(aryAmt[i].Trim());
                        }
                    }
                    drs = dtFeeList.Select("[Employee Code]='" + dr[0].ToString().Replace("'", "''") + "' and [payment method]='Cash'");
                    foreach (DataRow dr1 in drs)
                    {
                        string[] aryAmt = dr1[6].ToString().Split(',');
                        for (int i = 0; i < aryAmt.Length; i++)
                        {
                            if (aryAmt[i].Trim() != string.Empty)
                                CashPerEmployee = CashPerEmployee + Convert.ToDouble(aryAmt[i].Trim());
                        }
                    }
                    // Amounts are formatted with General.IndianCultureAmount, with false passed as
                    // its second argument in every column.
                    sbStudentFees.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(bankPerEmployee, false) + "</td>");
                    sbStudentFees.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount(CashPerEmployee, false) + "</td>");
                    sbStudentFees.Append("<td align='right' class='cellBorder'>" + General.IndianCultureAmount((bankPerEmployee + CashPerEmployee), false) + "</td>");
                    sbStudentFees.Append("</tr>");
                    // The running bank and cash totals are updated after each staff row is written
                    // and feed the grand total row.
                    bank = bank + bankPerEmployee;
                    Cash = Cash + CashPerEmployee;
                    SI = SI + 1;
                }
                // The total row appears only when SI is above 2, that is, when at least two staff
                // rows were written. With a single staff member the row itself already shows the
                // total.
                if (SI > 2)
                {
                    sbStudentFees.Append("<tr>");
                    sbStudentFees.Append("<td colspan='3' align='right' class='cellBorder'><b>TOTAL</b></td>");
                    sbStudentFees.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(bank, false) + "</b></td>");
                    sbStudentFees.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount(Cash, false) + "</b></td>");
                    sbStudentFees.Append("<td align='right' class='cellBorder'><b>" + General.IndianCultureAmount((bank + Cash), false) + "</b></td>");
                    sbStudentFees.Append("</tr>");
                }
                sbStudentFees.Append("</table>");
                sbStudentFees.Append("</div><br/>");
                // The buttons' handler clears #divReport on the client and calls ResizeIFrame.
                sbStudentFees.Append(General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
            }
            else
            {
                sbStudentFees.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            sbStudentFees.Append("<span class='style24'>Error while getting data</span>");
        }
        return sbStudentFees.ToString();
    }

}
