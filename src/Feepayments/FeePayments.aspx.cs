/*
 * Serves a fee-collection screen through Ajax calls. Page_Load registers the page so that client
 * script can call its [AjaxMethod] members, and wires the body's onload to FeePaymentsOnLoad.
 * getFeePaymentDetails and getFeePaymentDetails_WithSubHeads take a roll number and a payment
 * date. They load the student's fees from CAPAdminDAL, work out late fines from due dates and fine
 * tiers, and return an HTML form listing due fees, payment methods and banks. The client sends the
 * chosen fees back as pipe-separated strings to saveFeePayments or
 * saveFeePayments_MultipleReceipts, which rebuild them as a DataTable, save them through
 * InsertFeePaymentDetails, and return receipt HTML or the message the save returned. AppendFeeType
 * renders one fee row for the sub-head layout, and ReceiptGeneration builds a printable receipt
 * table from parallel arrays.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ajax;
using System.Text;
public partial class FeePayments : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request. The Ajax registrations happen each time, and the body onload hook is
    /// added only on the first, non-postback load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both registrations run on postbacks too, so the client script for the [AjaxMethod]
        // members of FeePayments and AjaxGeneral is available on every rendered page.
        Utility.RegisterTypeForAjax(typeof(FeePayments));//we pass the type of the current page to register it
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        if (!IsPostBack)
        {
            // Expects the master page to hold a control with id MasterBody that is an
            // HtmlGenericControl. If FindControl finds nothing, the cast gives null and the next
            // line throws NullReferenceException.
            HtmlGenericControl objHtmlBody = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            objHtmlBody.Attributes.Add("onload", "FeePaymentsOnLoad()");
        }
    }

    /// <summary>
    /// Returns one HTML string. When fewer than four tables come back it returns a database
    /// error/invalid roll number message. It returns "No data found" when the fee-line table is
    /// empty and "No dues" when no line has a balance above zero. Otherwise it returns the student
    /// header, per-year fee tables, totals, payment method inputs and Save/Cancel buttons.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string getFeePaymentDetails(string rollNo, bool AllowNew, string DOP)
    {
        NsCAPDAL.CAPAdminDAL objCAPAdmin = new NsCAPDAL.CAPAdminDAL();
        // The data set is read by position. Table 0 is the student header, of which only the first
        // row is used. Table 1 holds fee lines, table 2 holds banks, and table 3 holds fine tiers
        // keyed by FeeTypeId and DueDays.
        DataSet dsFee = objCAPAdmin.getFeePaymentDeatails(rollNo);
        StringBuilder strBuilder = new StringBuilder();
        // The converted date is parsed with DateTime.Parse for each fee row below. If the result
        // cannot be parsed, a FormatException ends the call.
        DOP = General.DateConversion(DOP);
        if (dsFee.Tables.Count > 3)
        {
            DataTable dtFeePayments = dsFee.Tables[0], dtFeePaymentsDetails = dsFee.Tables[1], dtBanks = dsFee.Tables[2], dtFine = dsFee.Tables[3];
            if (dtFeePaymentsDetails.Rows.Count > 0)
            {
                // Reads row 0 of the student table directly, so that table must have a row
                // whenever table 1 has fee lines.
                DataRow drStudentDetails = dtFeePayments.Rows[0];
                strBuilder.Append("<table width='85%' align='center' border='0' cellspacing='2' cellpadding='2'  id='tblSeats'>");
                General objGeneral = new General();
                strBuilder.Append("<tr>");
                strBuilder.Append("<td align='right'><b>Name</b></td>");
                strBuilder.Append(" <td> :</td>");
                // The student name goes through HtmlEncode before it is placed in the span.
                strBuilder.Append(" <td align='left'><span id='spnName'>" + HttpUtility.HtmlEncode(drStudentDetails["StudentName"].ToString()) + "</span></td>");
                strBuilder.Append("<td>&nbsp;</td>");
                strBuilder.Append("<td align='right'><b>Semester</b></td>");
                strBuilder.Append(" <td> :</td>");
                strBuilder.Append(" <td align='left'><span id='spnSem'>" + drStudentDetails["SemesterName"].ToString() + "</span></td>");
                // The photo URL comes from General.RetunStudentPhotoPath, which is given the roll
                // number and the studentid column. The image spans the four header rows at the
                // right.
                strBuilder.Append("<td valign='middle' rowspan='4'><img src='" + objGeneral.RetunStudentPhotoPath(rollNo, dsFee.Tables[0].Rows[0]["studentid"].ToString()) + "' width='100px' height='100px' alt='Student Photo' /></td>");

                strBuilder.Append("</tr>");
                strBuilder.Append("<tr>");
                strBuilder.Append("<td align='right'><b>Course</b></td>");
                strBuilder.Append(" <td> :</td>");
                strBuilder.Append(" <td align='left'><span id='spnCourse'>" + drStudentDetails["CourseName"].ToString() + "</span></td>");
                strBuilder.Append("<td>&nbsp;</td>");
                strBuilder.Append("<td align='right'><b>Branch</b></td>");
                strBuilder.Append(" <td> :</td>");
                strBuilder.Append(" <td align='left'><span id='spnBranch'>" + drStudentDetails["BranchName"].ToString() + "</span></td>");
                strBuilder.Append("</tr>");

                strBuilder.Append("<tr>");
                strBuilder.Append("<td align='right'><b>Seat Type</b></td>");
                strBuilder.Append(" <td> :</td>");
                strBuilder.Append(" <td align='left'><span id='spnseattype'>" + drStudentDetails["seattype"].ToString() + "</span></td>");
                strBuilder.Append("<td>&nbsp;</td>");
                strBuilder.Append("<td align='right'><b>Scholarship</b></td>");
                strBuilder.Append(" <td> :</td>");
                strBuilder.Append(" <td align='left'><span id='spnsch'>" + drStudentDetails["scholarship"].ToString() + "</span></td>");
                strBuilder.Append("</tr>");

                strBuilder.Append("<tr>");
                // The receipt number box starts empty and is limited to 20 characters. The save
                // methods receive whatever is typed here as ReceiptNo.
                strBuilder.Append("<td align='right'><b>Receipt.No</b></td><td>:</td><td align='left'><input type='text' id='txtReceiptNo' maxlength='20'/></td>");
                strBuilder.Append("</tr>");
                strBuilder.Append("<tr><td colspan='7'>&nbsp;</td></tr></table>");

                // This first filter only decides whether anything is due at all. The same
                // balance>0 test is repeated per year below.
                DataRow[] drdue = dtFeePaymentsDetails.Select("balance>0");
                if (drdue.Length > 0)
                {
                    strBuilder.Append("<div id='divfees'>");
                    strBuilder.Append("<ul>");
                    DataView v = dtFeePaymentsDetails.DefaultView;
                    // ToTable with distinct=true gives each (yearid, yearname) pair once across
                    // all fee lines, including years whose lines are fully paid. Such years are
                    // dropped by the per-year filter in both loops, so the link list and the year
                    // panels always match.
                    DataTable distinctYear = v.ToTable(true, "yearid", "yearname");
                    foreach (DataRow drd in distinctYear.Rows)
                    {
                        drdue = dtFeePaymentsDetails.Select("yearid=" + drd["yearid"].ToString() + " and balance>0");
                        if (drdue.Length > 0)
                        {
                            // The href '#year_{id}' matches the id of the div written for the same
                            // year in the next loop, which pairs each link with its panel.
                            strBuilder.Append("<li><a href='#year_" + drd["yearid"].ToString() + "'>" + drd["yearname"].ToString() + "</a></li>");
                        }
                    }
                    strBuilder.Append("</ul>");
                    // These totals add up only rows with balance>0, so fully paid lines add
                    // nothing to Payable, Reimburse or Paid. For example, due rows with
                    // CommitAmount 10000 and 5000 give totPayble 15000.
                    double totPayble = 0, totReimb = 0, totPaid = 0, totBalance = 0;
                    foreach (DataRow dr in distinctYear.Rows)
                    {
                        drdue = dtFeePaymentsDetails.Select("yearid=" + dr["yearid"].ToString() + " and balance>0");
                        if (drdue.Length > 0)
                        {
                            strBuilder.Append("<div id='year_" + dr["yearid"].ToString() + "'>");
                            strBuilder.Append("<table width='100%' cellpadding='2' cellspacing='0' class='popupTable' name='tblyearfees'>");
                            strBuilder.Append("<tr class='gvHeaderStyle'>");
                            strBuilder.Append("<td> &nbsp;</td>");
                            strBuilder.Append("<td align='left'>Fee Name</td>");
                            strBuilder.Append("<td align='right'>Amount</td>");
                            strBuilder.Append("<td align='right'>Reimburse</td>");
                            strBuilder.Append("<td align='right'>Paid</td>");
                            strBuilder.Append("<td align='right'>Fine/Day</td>");
                            strBuilder.Append("<td align='right'>Total Fine</td>");
                            strBuilder.Append("<td align='right'>Balance</td>");
                            strBuilder.Append("<td align='center'>Due Date</td>");
                            strBuilder.Append("<td align='right'>Being Paid</td>");
                            strBuilder.Append("<td style='display:none'>RevenueId</td>");
                            strBuilder.Append("<td align='left' style='display:none'>Year</td>");
                            strBuilder.Append("<td style='display:none'>YearId</td>");
                            strBuilder.Append("</tr>");
                            foreach (DataRow dRow in drdue)
                            {
                                // The same DOP string is parsed again for every row, so PayDate is
                                // the same for all rows.
                                DateTime PayDate = DateTime.Parse(DOP);
                                
                                
                                // The row's name carries its groupid. Further on, the checkbox
                                // carries FeeTypeId as its name and slno as its value.
                                strBuilder.Append("<tr name='" + dRow["groupid"].ToString() + "'>");
                                // Each amount is parsed from its ToString() text using the server
                                // culture. A DBNull turns into an empty string, and double.Parse
                                // then throws.
                                double CommitAmount = double.Parse(dRow["CommitAmount"].ToString());
                                double Reimburse = double.Parse(dRow["RAmount"].ToString());
                                double PaidAmount = double.Parse(dRow["PaidAmount"].ToString());
                                double FinePerDay = double.Parse(dRow["FinePerDay"].ToString());
                                double TotalFine = 0;
                                double payble = double.Parse(dRow["Balance"].ToString());
                                totPayble += CommitAmount;
                                totReimb += Reimburse;
                                totPaid += PaidAmount;
                                totBalance += payble;
                                // A fine is charged only when the line has a due date and the pay
                                // date falls strictly after it. Otherwise TotalFine stays 0.
                                if (dRow["DueDate"] != DBNull.Value)
                                {
                                    DateTime dtDueDate = Convert.ToDateTime(dRow["DueDate"]);
                                    if (PayDate > dtDueDate)
                                    {
                                        TimeSpan ts = PayDate - dtDueDate;
                                        // TimeSpan.Days counts whole days and drops any part day,
                                        // so a gap of 4 days and 6 hours gives 4.
                                        int daydiff = ts.Days;
                                        // Gets this fee type's tiers sorted by DueDays ascending.
                                        // Each DueDays is a cumulative day mark, and its
                                        // FineAmount is the daily rate for the days up to that
                                        // mark.
                                        DataRow[] drFine = dtFine.Select("FeeTypeId=" + dRow["FeeTypeId"].ToString(), "DueDays");
                                        if (drFine.Length > 0)
                                        {
                                            int DueDays = 0, nextdays = 0, prevdays = 0;

                                            foreach (DataRow dr1 in drFine)
                                            {
                                                DueDays = Convert.ToInt16(dr1["DueDays"]);
                                                // The first tier's length is its own mark. Each
                                                // later tier's length is its mark minus the previous
                                                // one, so marks 10 and 30 give segments of 10 and 20
                                                // days.
                                                if (nextdays == 0)
                                                {
                                                    nextdays = DueDays;
                                                }
                                                else
                                                {
                                                    nextdays = DueDays - prevdays;
                                                }
                                                // FinePerDay is overwritten with each tier's rate.
                                                // The Fine/Day column therefore shows the rate of
                                                // the last tier reached, not the line's own
                                                // FinePerDay.
                                                FinePerDay = Convert.ToDouble(dr1["FineAmount"]);
                                                // Worked case: tiers of 10 days at 5 and 30 days at
                                                // 10, with daydiff 25. The first tier adds 10×5=50
                                                // and leaves 15 days. The second segment is 20 days,
                                                // which exceeds 15, so 15×10=150 is added and the
                                                // loop breaks, giving a TotalFine of 200.
                                                if (daydiff >= nextdays)
                                                {
                                                    TotalFine += nextdays * FinePerDay;
                                                    daydiff -= nextdays;
                                                }
                                                else
                                                {
                                                    TotalFine += daydiff * FinePerDay;
                                                    daydiff = 0;
                                                    break;
                                                }
                                                prevdays = DueDays;
                                            }
                                            // Days past the last mark are charged at the last
                                            // tier's rate. With the same tiers and daydiff 40, the
                                            // tiers add 50+200 and leave 10 days, which add
                                            // 10×10=100, for a total of 350.
                                            if (daydiff > 0)
                                                TotalFine += daydiff * FinePerDay;
                                        }
                                        else
                                        {
                                            // When the fee type has no tiers, the line's own daily
                                            // rate applies flat. For example, 12 days at 2.5 gives
                                            // 30.
                                            TotalFine = daydiff * FinePerDay;
                                        }
                                    }
                                }
                                // Any negative result from the rates is raised to zero before
                                // display.
                                TotalFine = TotalFine > 0 ? TotalFine : 0; 
                                // A positive balance gets an enabled checkbox. Otherwise the
                                // checkbox is disabled and the fine is reset to 0, so nothing is
                                // shown as owed.
                                if (payble > 0)
                                {
                                    strBuilder.Append("<td> <input type='checkbox' onclick='CheckMe(this)' name='" + dRow["FeeTypeId"].ToString() + "' value='" + dRow["slno"].ToString() + "'/></td>");
                                }
                                else
                                {
                                    strBuilder.Append("<td> <input type='checkbox' onclick='CheckMe(this)' disabled='disabled' name='" + dRow["FeeTypeId"].ToString() + "' value='" + dRow["slno"].ToString() + "'/></td>");
                                    TotalFine = 0;
                                }
                                strBuilder.Append("<td align='left'>" + dRow["FeeName"].ToString() + "</td>");
                                strBuilder.Append("<td align='right'>" + String.Format("{0:n}", CommitAmount) + "</td>");
                                strBuilder.Append("<td align='right'>" + String.Format("{0:n}", Reimburse) + "</td>");
                                strBuilder.Append("<td align='right'>" + String.Format("{0:n}", PaidAmount) + "</td>");
                                strBuilder.Append("<td align='right'>" + String.Format("{0:n}", FinePerDay) + "</td>");
                                // The fine box is disabled and holds the fine as plain 0.00 text
                                // in both value and title, without the group separators that the
                                // {0:n} columns add. For example, under en-US, 1234.5 shows as
                                // 1,234.50 there.
                                strBuilder.Append("<td align='right'><input type='text' name='fineamt' value='" + string.Format("{0:0.00}", TotalFine) + "' style='width:50px;text-align:right' disabled='disabled' onblur='CalculateSum()' title='" + string.Format("{0:0.00}", TotalFine) + "'/></td>");
                                strBuilder.Append("<td align='right'><span name='spnpayable'>" + String.Format("{0:n}", payble) + "</span></td>");
                                // The due date is written with DataRow ToString, so its format
                                // follows the server culture, and a null date prints as empty.
                                strBuilder.Append("<td align='center'>" + dRow["DueDate"].ToString() + "</td>");
                                if (PaidAmount < CommitAmount)
                                {
                                    strBuilder.Append("<td align='right'><input type='text' value='0.00' style='width:100px; text-align:right;' disabled='disabled'  onblur='changeMe(this);' onclick='SelectMe(this)' name='txtFee'/></td>");
                                }
                                else
                                {
                                    strBuilder.Append("<td align='right'><input type='text' value='0.00' style='width:100px; text-align:right;' disabled='disabled'  onblur='changeMe(this);' onclick='SelectMe(this)' name='txtFee'/></td>");
                                }
                                // These hidden cells keep RevenueId, YearName and YearId in each
                                // row without displaying them.
                                strBuilder.Append("<td style='display:none'>" + dRow["RevenueId"] + "</td>");
                                strBuilder.Append("<td align='left' style='display:none'>" + dRow["YearName"].ToString() + "</td>");
                                strBuilder.Append("<td align='left' style='display:none'>" + dRow["YearId"].ToString() + "</td>");
                                strBuilder.Append("</tr>");
                            }
                            strBuilder.Append("</table>");
                            
                            strBuilder.Append("</div>");
                        }
                    }
                    strBuilder.Append("</div>");

                    strBuilder.Append("<table cellpadding='2' cellspacing='0' width='100%'>");
                    strBuilder.Append("<tr class='gvHeaderStyle'>");
                    strBuilder.Append("<td align='left' style='width:15%'><b>Totals</b></td>");
                    // The totals are formatted by General.IndianCultureAmount with false as its
                    // second argument. These totals cover the same due rows shown in the year
                    // panels.
                    strBuilder.Append("<td align='left' style='width:15%'><b>Payable:" + General.IndianCultureAmount(totPayble,false)+"</b></td>");
                    strBuilder.Append("<td align='left' style='width:15%'><b>Reimburse:" + General.IndianCultureAmount(totReimb, false) + "</b></td>");
                    strBuilder.Append("<td align='left' style='width:15%'><b>Paid:" + General.IndianCultureAmount(totPaid, false) + "</b></td>");
                    strBuilder.Append("<td align='left' style='width:15%'><b>Balance:" + General.IndianCultureAmount(totBalance, false) + "</b></td>");
                    // The total being paid starts at 0.00 in a read-only box with id txtTotFee.
                    strBuilder.Append("<td align='right'><input type='text' value='0.00' style='width:70px; text-align:right;color:White' align='right' readonly='readonly' id='txtTotFee'/></td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("</table>");


                    strBuilder.Append("</br><table width='98%' align='center' cellspacing='0' cellpadding='2' class='gvStyle' id='tblPaymentMethod'>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td align='left'>Remarks:</td>");
                    strBuilder.Append("<td><textarea rows='3' cols='60' id='txtremarks'></textarea></td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td colspan='2'>Fee Payment Method </td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td colspan='2'>");
                    strBuilder.Append("<table cellspacing='0' cellpadding='2'>");
                    strBuilder.Append("<tr>");
                    // Each method radio carries a two-letter code as its value. The codes are CA
                    // (cash), DD, CH (cheque), CN (challan), CR (card), OE (on-line) and UP (UPI).
                    // Cash is checked by default, and each click calls showHideDet.
                    strBuilder.Append("<td><input type='radio' id='optPayMethod1' name='optPayMethod' checked='checked' onclick='showHideDet(this)' value='CA'  />Cash </td>");
                    strBuilder.Append("<td><input type='radio' id='optPayMethod2' name='optPayMethod' onclick='showHideDet(this)'   value='DD'/>DD</td>");
                    strBuilder.Append("<td><input type='radio' id='optPayMethod3' name='optPayMethod' onclick='showHideDet(this)'  value='CH'/>Cheque</td>");
                    strBuilder.Append("<td><input type='radio' id='optPayMethod4' name='optPayMethod' onclick='showHideDet(this)'  value='CN'/>Challan</td>");
                    strBuilder.Append("<td><input type='radio' id='optPayMethod5' name='optPayMethod' onclick='showHideDet(this)'  value='CR'/>Card</td>");
                    strBuilder.Append("<td><input type='radio' id='optPayMethod6' name='optPayMethod' onclick='showHideDet(this)'  value='OE'/>On-Line</td>");
                    strBuilder.Append("<td><input type='radio' id='optPayMethod7' name='optPayMethod' onclick='showHideDet(this)'  value='UP'/>UPI</td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("</table>");
                    strBuilder.Append("</td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td colspan='2'>");
                    // The DD/cheque detail table starts hidden with display:none.
                    strBuilder.Append("<table width='60%' align='center' cellspacing='0' cellpadding='0' id='tblPaymentModeDet' style='display:none;'>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td id='tdddhead'>DD /Cheque No. </td>");
                    strBuilder.Append("<td>&nbsp; </td>");
                    strBuilder.Append("<td>Bank Name </td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td><input type='text' id='txtNo' /></td>");
                    strBuilder.Append("<td>&nbsp; </td>");
                    // The bank list starts with a -1 "Select Bank" placeholder, followed by one
                    // option per row of table 2 using bankid and bankname as they come.
                    strBuilder.Append("<td><select id='drpBank'><option value='-1'>Select Bank</option>");
                    foreach (DataRow dr in dtBanks.Rows)
                    {
                        strBuilder.Append("<option value='" + dr["bankid"] + "' >" + dr["bankname"] + "</option>");
                    }
                    strBuilder.Append("</select></td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td>Branch</td>");
                    strBuilder.Append("<td>&nbsp; </td>");
                    strBuilder.Append("<td>Date </td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td><input type='text' id='txtBranch' /></td>");
                    strBuilder.Append("<td>&nbsp; </td>");
                    strBuilder.Append("<td><input type='text' id='txtDDDate' class='datePicker'  /></td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("</table>");
                    strBuilder.Append("</td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td >&nbsp;</td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("</table>");
                    strBuilder.Append("<table width='65%' align='center' cellspacing='2' cellpadding='2'>");
                    // When AllowNew is false, the Save button is rendered disabled, so the form
                    // can be viewed but not submitted through it.
                    strBuilder.Append("<tr><td height='50px'> <input type='button' class='buttonStyle' onclick='InsertFeePaymentDetails_callback()'  id='btnSave' value ='Save' " + (AllowNew ? "" : "disabled='disabled'") + ">");
                    strBuilder.Append("&nbsp;<input type='button' class='buttonStyle' value='Cancel' onclick='_onCancelClick()' /></td></tr>");
                    strBuilder.Append("</table>");
                }
                else
                {
                    strBuilder.Append("<span  class='subMainHead'>No dues</span>");
                }
            }
            else
            {
                strBuilder.Append("<span class='subMainHead'>No data found</span>");
            }
        }
        else
        {
            strBuilder.Append("<span class='subMainHead'>Sorry database error/Invalid roll number</span>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Returns "SE" unless both LevelId and UserId are in session. Otherwise it saves all selected
    /// fees in one InsertFeePaymentDetails call under the given groupId with empty remarks. It
    /// returns receipt HTML when the call returns an empty string, and otherwise the returned
    /// message as is.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string saveFeePayments(string StudentId, string DOP, string PayMethod, int BankId, string DDNo, string Branch, string DDDate, string FeeTypeIds, string Amounts, string BankName, string FineAmounts, string StudentDetails, string FeeNames, string ReceiptNo, string RevenueIds, string YearIds, string YearNames, int groupId, string feedueslnos)
    {
        string strResult = string.Empty;
        NsCAPDAL.CAPAdminDAL objCAPAdmin = new NsCAPDAL.CAPAdminDAL();
        // The payment date is converted before it goes to the data layer and to the receipt.
        DOP = General.DateConversion(DOP);
        string _strReceiptNo = "";
        if (Session["LevelId"] != null && Session["UserId"] != null)
        {
            // Convert.ToInt16 throws OverflowException if the stored user id falls outside
            // -32768..32767.
            int UserId = Convert.ToInt16(Session["UserId"]);
            // The table is named TblFees and its columns are typed. Each string piece is converted
            // on assignment, and a piece that cannot convert throws. YearId is a Byte, so it
            // accepts only 0..255.
            DataTable dtFees = new DataTable();
            dtFees.TableName = "TblFees";
            dtFees.Columns.Add("FeeTypeId", Type.GetType("System.Int32"));
            dtFees.Columns.Add("RevenueId", Type.GetType("System.Int32"));
            dtFees.Columns.Add("PayingAmount", Type.GetType("System.Double"));
            dtFees.Columns.Add("FineAmount", Type.GetType("System.Double"));
            dtFees.Columns.Add("YearId", Type.GetType("System.Byte"));
            dtFees.Columns.Add("feedueslno", typeof(int));
            
            // These are parallel lists: index i in each refers to the same fee. Each list is
            // indexed up to the FeeTypeIds count, so a shorter list throws
            // IndexOutOfRangeException.
            string[] collFeeTypeIds = FeeTypeIds.Split('|');
            string[] collRevId = RevenueIds.Split('|');
            string[] collAmounts = Amounts.Split('|');
            string[] collFineAmounts = FineAmounts.Split('|');
            string[] collYearIds = YearIds.Split('|');
            string[] collYearNames = YearNames.Split('|');
            string[] collfeedueslno = feedueslnos.Split('|');
            bool IsSinglePrint=true;//Use only if Allow Multiple Receipt is true;
            // Each list must end with '|'. For example, "5|7|" splits to ["5","7",""] and the loop
            // adds 2 rows. A list without the trailing pipe would have its last item left unread.
            for (int i = 0; i < collFeeTypeIds.Length - 1; i++)//count  is less 2 if split string ends with | .
            {
                DataRow dr = dtFees.NewRow();
                dr["FeeTypeId"] = collFeeTypeIds[i];
                dr["RevenueId"] = collRevId[i];
                dr["PayingAmount"] = collAmounts[i];
                dr["FineAmount"] = collFineAmounts[i];
                dr["YearId"] = collYearIds[i];
                dr["feedueslno"] = collfeedueslno[i];
                dtFees.Rows.Add(dr);
            }
            
            // DDDate is converted only when something was entered. An empty value goes to the data
            // layer unchanged.
            if (DDDate != "")
            {
                DDDate = General.DateConversion(DDDate);
            }
            #region Printing
            StringBuilder strBulder = new StringBuilder();
            StringBuilder strBulder1 = new StringBuilder();

            #endregion
            // IsSinglePrint is always true here and the remarks argument is an empty string. The
            // typed ReceiptNo goes in as is, and the data layer returns its own receipt number
            // through _strReceiptNo.
            strResult = objCAPAdmin.InsertFeePaymentDetails(StudentId, DOP, PayMethod, BankId, DDNo, Branch, DDDate, BankName, out _strReceiptNo, dtFees, ReceiptNo, IsSinglePrint, UserId,groupId,"");
            // An empty return string counts as success. Any other text is taken as a message and
            // returned to the client instead of a receipt.
            if (strResult == "")
            {
                string[] collStudentDet = StudentDetails.Split('|');
                // When the user typed no receipt number, the number returned by the data layer is
                // used to print the receipt.
                if (ReceiptNo == "")
                {
                    ReceiptNo = _strReceiptNo.ToString();
                }
                General objGeneral = new General();
                // The receipt markup comes from General.ReceiptOnWhitePaper, which is given the
                // receipt number and the converted payment date.
                strBulder.Append(objGeneral.ReceiptOnWhitePaper(null, ReceiptNo, DOP));
            }
            else
            {
                strBulder.Append(strResult);
                
            }
            return strBulder.ToString();
        }
        // Returned without calling the data layer whenever the session lacks LevelId or UserId.
        return "SE";
    }

/// <summary>
/// Saves the selected fees as one InsertFeePaymentDetails call per distinct group, each giving its
/// own receipt. All receipts come back together, separated by page breaks. Unlike saveFeePayments,
/// only UserId is needed in session, and the remarks are passed through.
/// </summary>
[AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string saveFeePayments_MultipleReceipts(string StudentId, string DOP, string PayMethod, int BankId, string DDNo, string Branch, string DDDate, string FeeTypeIds, string Amounts, string BankName, string FineAmounts, string StudentDetails, string FeeNames, string ReceiptNo, string RevenueIds, string YearIds, string YearNames, int groupId, string feedueslnos, int[] arrgroupid, string receiptremarks)
    {
        string strResult = string.Empty;
        NsCAPDAL.CAPAdminDAL objCAPAdmin = new NsCAPDAL.CAPAdminDAL();
        DOP = General.DateConversion(DOP);
        string _strReceiptNo = "";
        if (Session["UserId"] != null)
        {
            int UserId = Convert.ToInt16(Session["UserId"]);
            DataTable dtFees = new DataTable();
            dtFees.Columns.Add("FeeTypeId", Type.GetType("System.Int32"));
            dtFees.Columns.Add("RevenueId", Type.GetType("System.Int32"));
            dtFees.Columns.Add("PayingAmount", Type.GetType("System.Double"));
            dtFees.Columns.Add("FineAmount", Type.GetType("System.Double"));
            dtFees.Columns.Add("YearId", Type.GetType("System.Byte"));
            dtFees.Columns.Add("feedueslno", typeof(int));
            // groupid is used only to split rows into groups. It is not copied into the per-group
            // tables sent to the data layer.
            dtFees.Columns.Add("groupid", typeof(byte));
            string[] collFeeTypeIds = FeeTypeIds.Split('|');
            string[] collRevId = RevenueIds.Split('|');
            string[] collAmounts = Amounts.Split('|');
            string[] collFineAmounts = FineAmounts.Split('|');
            string[] collYearIds = YearIds.Split('|');
            string[] collYearNames = YearNames.Split('|');
            string[] collfeedueslno = feedueslnos.Split('|');
            bool IsSinglePrint = true;//Use only if Allow Multiple Receipt is true;
            for (int i = 0; i < collFeeTypeIds.Length - 1; i++)//count  is less 2 if split string ends with | .
            {
                DataRow dr = dtFees.NewRow();
                dr["FeeTypeId"] = collFeeTypeIds[i];
                dr["RevenueId"] = collRevId[i];
                dr["PayingAmount"] = collAmounts[i];
                dr["FineAmount"] = collFineAmounts[i];
                dr["YearId"] = collYearIds[i];
                dr["feedueslno"] = collfeedueslno[i];
                // With no typed receipt number, each row takes its group from arrgroupid at the
                // same index. That array must be as long as the fee lists, with values 0..255.
                // With a typed number, every row goes to group 0, so there is a single insert and
                // a single receipt under that number.
                dr["groupid"] = (ReceiptNo == "") ? arrgroupid[i] : 0;
                dtFees.Rows.Add(dr);
            }
            string[] collReceiptNos;
            // Gets the distinct group ids. collReceiptNos gets one slot per group, filled in the
            // order of the sorted loop below.
            DataTable dtGroupIds = dtFees.DefaultView.ToTable(true, new string[] { "groupid" });
            collReceiptNos = new string[dtGroupIds.Rows.Count];
            if (DDDate != "")
            {
                DDDate = General.DateConversion(DDDate);
            }
            int rowindex = 0;
            // Select("", "groupid") returns all rows sorted ascending, so groups are saved in
            // groupid order. For example, arrgroupid [2,1,2] saves group 1 first and then group 2,
            // and their receipts land in slots 0 and 1.
            foreach (DataRow d in dtGroupIds.Select("", "groupid"))
            {
                // Rebuilt for each group with the same TblFees name and the same six typed columns
                // as saveFeePayments, so the data layer sees the same shape.
                DataTable customTable = new DataTable();
                customTable.TableName = "TblFees";
                customTable.Columns.Add("FeeTypeId", Type.GetType("System.Int32"));
                customTable.Columns.Add("RevenueId", Type.GetType("System.Int32"));
                customTable.Columns.Add("PayingAmount", Type.GetType("System.Double"));
                customTable.Columns.Add("FineAmount", Type.GetType("System.Double"));
                customTable.Columns.Add("YearId", Type.GetType("System.Byte"));
                customTable.Columns.Add("feedueslno", typeof(int));
                foreach (DataRow dr in dtFees.Select("groupid=" + d["groupid"].ToString()))
                {
                    DataRow dr1 = customTable.NewRow();
                    dr1["FeeTypeId"] = dr["FeeTypeId"];
                    dr1["RevenueId"] = dr["RevenueId"];
                    dr1["PayingAmount"] = dr["PayingAmount"];
                    dr1["FineAmount"] = dr["FineAmount"];
                    dr1["YearId"] = dr["YearId"];
                    dr1["feedueslno"] = dr["feedueslno"];
                    customTable.Rows.Add(dr1);
                }
                strResult = "";
                // The result is trimmed, so a whitespace-only reply also counts as success. The
                // group id is passed as Int32 along with the receipt remarks.
                strResult = objCAPAdmin.InsertFeePaymentDetails(StudentId, DOP, PayMethod, BankId, DDNo, Branch, DDDate, BankName, out _strReceiptNo, customTable, ReceiptNo, IsSinglePrint, UserId, Convert.ToInt32(d["groupid"]),receiptremarks).Trim();
                if (strResult == "")
                {
                    // The slot gets the data layer's receipt number, or the typed one if the user
                    // entered it.
                    collReceiptNos[rowindex] = (ReceiptNo == "") ? _strReceiptNo : ReceiptNo;
                }
                else
                {
                    // "error" marks a failed group. The loop goes on to save the remaining groups,
                    // and failed slots are skipped when printing.
                    collReceiptNos[rowindex] = "error";
                }
                rowindex++;
            }
            #region Printing
            StringBuilder strBulder = new StringBuilder();
            StringBuilder strBulder1 = new StringBuilder();

            #endregion
            string[] collStudentDet = StudentDetails.Split('|');
            if (ReceiptNo == "")
            {
                ReceiptNo = _strReceiptNo.ToString();
            }
            General objGeneral = new General();

            bool IsCheck = false;
            StringBuilder strbbuilder = new StringBuilder();
            for (rowindex = 0; rowindex < collReceiptNos.Length; rowindex++)
            {
                // Only slots holding a real receipt number produce receipt HTML. Empty and "error"
                // slots are passed over.
                if (collReceiptNos[rowindex] != "" && collReceiptNos[rowindex] != "error")
                {
                    IsCheck = true;
                    strbbuilder.Append(objGeneral.ReceiptOnWhitePaper(null, collReceiptNos[rowindex], DOP));
                    // A page break is added only if a later slot still holds a receipt, so none
                    // trails the last one. For example, ["R1","error","R3"] prints R1, then a
                    // break, then R3.
                    if (collReceiptNos.Skip(rowindex + 1).Any(g => g != "" && g != "error"))
                    {
                        strbbuilder.Append("<div style='page-break-after:always'></div>");
                    }
                }
            }
            if (IsCheck)
            {
                // The receipts are wrapped in a hidden div with id tblReport, so the markup
                // arrives in the response but is not displayed as returned.
                strBulder.Append("<center><div id='tblReport' style='background-color:White;display:none'>");
                strBulder.Append(strbbuilder.ToString());
                strBulder.Append("</div></center>");
            }
            else
            {
                // When no group succeeded, strResult holds the message from the last insert. With
                // no fee rows at all it is empty, and an empty span comes back.
                strBulder.Append("<span class='style24'>" + strResult + "</span>");
            }
            return strBulder.ToString();
        }
        return "SE";
    }

    /// <summary>
    /// Builds receipt markup from parallel arrays. It shows header images, the report name, receipt
    /// number and date, then roll number, name and semester from studentDetails[0..2]. These are
    /// followed by numbered fee lines with their year in brackets, an optional Late Fee line, the
    /// total in figures and in words, and four signature captions.
    /// </summary>
    private string ReceiptGeneration
        (string receiptNo,string[] arrFeeNames,string[] arrAmounts,string ReportName,string payDate,string[] studentDetails,string[] arrFine,string[] arryearNames)
    {
        StringBuilder strbuilder = new StringBuilder();
        strbuilder.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        // The image paths are relative to the page and use backslashes. The logo is fixed at 105px
        // square.
        strbuilder.Append("<tr><td valign='top'><img src='..\\CollegeImages\\title_logo.jpg' border='0' width='105px' height='105px'/></td>");
        strbuilder.Append("<td><img src='..\\CollegeImages\\title_name.jpg' border='0' height='105px'/></td></tr>");
        strbuilder.Append("<tr><td colspan='2' class='reportHeading1'>" + ReportName + "</td></tr><tr><td colspan='2'>&nbsp;</td></tr></table>");
        strbuilder.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        strbuilder.Append("<tr align='left'>");
        strbuilder.Append("<td style='width:15%' align='left' class='reportHeading1'>ReceiptNo</td><td style='width:1%'>:</td><td class='reportData1' style='width:34%'>" + receiptNo + "</td>");
        strbuilder.Append("<td style='width:15%' align='left' class='reportHeading1'>Date</td><td style='width:1%'>:</td><td style='width:34%' class='reportData1'>" + payDate + "</td>");
        strbuilder.Append("</tr>");
        strbuilder.Append("<tr align='left'><td class='reportHeading1'>Roll.No</td><td>:</td><td class='reportData1'>" + studentDetails[0] + "</td><td class='reportHeading1'>Name</td><td>:</td><td class='reportData1'>" + studentDetails[1] + "</td></tr>");
        strbuilder.Append("<tr align='left'><td class='reportHeading1'>Semester</td><td>:</td><td class='reportData1' align='left'>" + studentDetails[2] + "</td></tr>");
        strbuilder.Append("</table><br/>");
        strbuilder.Append("<table width='90%' cellspacing='0' cellpadding='2'>");

        strbuilder.Append("<tr class='reportHeading1'><td style='width:5%'>Sl.No</td><td style='width:65%' align='left'>Particulars</td><td align='right'>Amount</td></tr>");
        decimal Amount = 0;
        decimal TotalFine = 0;
        int i;
        // arrFeeNames comes from a split that ends with an empty item, so Length-1 lines are
        // printed. arrAmounts, arrFine and arryearNames must each have at least that many items.
        for (i = 0; i < arrFeeNames.Length - 1; i++)
        {
            strbuilder.Append("<tr class='reportData1' >");
            strbuilder.Append("<td>" + Convert.ToString(i + 1) + "</td>");
            strbuilder.Append("<td align='left'>"+arrFeeNames[i]+" ( " + arryearNames[i] + " )</td>");             
            strbuilder.Append("<td align='right'>" + String.Format("{0:0.00}", arrAmounts[i]) + "</td>");
            strbuilder.Append("</tr>");
            // Amounts and fines are converted with Convert.ToDecimal under the server culture.
            // Fines are only summed and are never shown per line.
            Amount += Convert.ToDecimal(arrAmounts[i]);
            TotalFine += Convert.ToDecimal(arrFine[i]);
        }
        if (TotalFine > 0)
        {
            strbuilder.Append("<tr class='reportData1'><td>" + Convert.ToString(i+1) + "</td><td align='left'>Late Fee</td><td align='right'>" + string.Format("{0:0.00}", TotalFine) + "</td></tr>");
        }
        // The total includes the late fee, and that total is what ConvertIntoWords turns into
        // words.
        Amount += TotalFine;
        strbuilder.Append("<tr class='reportHeading1' ><td colspan='2' align='right'>Total</td><td align='right'>" + String.Format("{0:0.00}", Amount) + "</td></tr>");
        AmountInWords.AmountInWords obj = new AmountInWords.AmountInWords();
        strbuilder.Append("<tr class='reportHeading1'><td colspan='3' align='right'>" + obj.ConvertIntoWords(Amount) + "</td></tr>");
        strbuilder.Append("<tr><td colspan='3' style='height:50px'>&nbsp;</td></tr>");
        strbuilder.Append("<tr><td colspan='3'>");
        strbuilder.Append("<table width='100%' cellspacing='0' cellpadding='0'>");
        strbuilder.Append("<tr class='reportHeading1'>");
        strbuilder.Append("<td style='width:25%'>Student Signature</td>");
        strbuilder.Append("<td style='width:25%'>A.O Signature</td>");
        strbuilder.Append("<td style='width:25%'>Management Signature</td>");
        strbuilder.Append("<td style='width:25%'>Accountant Signature</td>");
        strbuilder.Append("</tr>");
        strbuilder.Append("</table>");
        strbuilder.Append("</td></tr>");
        strbuilder.Append("</table>");
        return strbuilder.ToString();
    }

    /// <summary>
    /// Renders an alternative form in which fee lines are grouped under parent heads in one table
    /// with hidden id columns. Each row is built by AppendFeeType, and element ids are numbered per
    /// row instead of shared names. It offers only cash, DD and cheque. Error states come back as
    /// single-cell tables instead of spans.
    /// </summary>
    [AjaxMethod]
    public string getFeePaymentDetails_WithSubHeads(string rollNo, bool AllowNew, string DOP)
    {
        NsCAPDAL.CAPAdminDAL objCAPAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet dsFee = objCAPAdmin.getFeePaymentDeatails(rollNo);
        StringBuilder strBuilder = new StringBuilder();
        DOP = General.DateConversion(DOP);
        if (dsFee.Tables.Count > 1)
        {
            // Gates on the student table having rows. Fee lines, banks and fines are read from
            // tables 1, 2 and 3 below.
            if (dsFee.Tables[0].Rows.Count > 0)
            {
                strBuilder.Append("<table width='85%' align='center' border='0' cellspacing='2' cellpadding='2'  id='tblSeats'>");
                strBuilder.Append("<tr>");
                strBuilder.Append("<td align='right'><b>Name</b></td>");
                strBuilder.Append(" <td> :</td>");
                // Only the name is HTML-encoded. Semester, course and branch are inserted as they
                // come.
                strBuilder.Append(" <td align='left'><span id='spnName'>" + HttpUtility.HtmlEncode(dsFee.Tables[0].Rows[0]["StudentName"].ToString()) + "</span></td>");
                strBuilder.Append("<td>&nbsp;</td>");
                strBuilder.Append("<td align='right'><b>Semester</b></td>");
                strBuilder.Append(" <td> :</td>");
                strBuilder.Append(" <td align='left'><span id='spnSem'>" + dsFee.Tables[0].Rows[0]["SemesterName"].ToString() + "</span></td>");
                strBuilder.Append("</tr>");
                
                

                strBuilder.Append("<tr>");
                strBuilder.Append("<td align='right'><b>Course</b></td>");
                strBuilder.Append(" <td> :</td>");
                strBuilder.Append(" <td align='left'><span id='spnCourse'>" + dsFee.Tables[0].Rows[0]["CourseName"].ToString() + "</span></td>");
                strBuilder.Append("<td>&nbsp;</td>");
                strBuilder.Append("<td align='right'><b>Branch</b></td>");
                strBuilder.Append(" <td> :</td>");
                strBuilder.Append(" <td align='left'><span id='spnBranch'>" + dsFee.Tables[0].Rows[0]["BranchName"].ToString() + "</span></td>");
                strBuilder.Append("</tr>");
                
                strBuilder.Append("<tr>");
                strBuilder.Append("<td align='right'><b>Receipt.No</b></td><td>:</td><td align='left'><input type='text' id='txtReceiptNo'/></td>");
                strBuilder.Append("</tr>");

                strBuilder.Append("<tr><td colspan='7'>&nbsp;</td></tr></table>");

                // Whether any line has Balance>0 decides between the payment form and a no-dues
                // list. Once the form is chosen, it shows every fee line of table 1, and fully
                // paid ones get a disabled checkbox from AppendFeeType.
                DataRow[] drdue = dsFee.Tables[1].Select("Balance>0");
                if (drdue.Length > 0)
                {
                    // Parsed once and shared by every fee row's fine calculation.
                    DateTime PayDate = DateTime.Parse(DOP);
                    strBuilder.Append("<table width='100%' align='center' cellspacing='0' cellpadding='2' class='popupTable' id='tblFeePayments'><tbody id='tblFeePaymentsT'>");
                    strBuilder.Append("<tr class='gvHeaderStyle'>");
                    strBuilder.Append("<td> &nbsp;</td>");
                    strBuilder.Append("<td align='left'>Fee Name</td>");
                    strBuilder.Append("<td align='right'>Amount</td>");
                    strBuilder.Append("<td align='right'>Paid</td>");
                    strBuilder.Append("<td align='right'>Fine/Day</td>");
                    strBuilder.Append("<td align='right'>Total Fine</td>");
                    strBuilder.Append("<td align='right'>Payble</td>");
                    strBuilder.Append("<td align='left'>Due Date</td>");
                    strBuilder.Append("<td align='right'>Being Paid</td>");
                    strBuilder.Append("<td style='display:none'>RevenueId</td>");
                    strBuilder.Append("<td align='left'>Year</td>");
                    strBuilder.Append("<td style='display:none'>YearId</td>");
                    strBuilder.Append("</tr>");
                    DataTable dtFees = dsFee.Tables[1];
                    // Top-level fees have ParentId 0. Their sub-heads are the lines whose ParentId
                    // equals the parent's FeeTypeId.
                    DataRow[] drParents = dtFees.Select("ParentId=0");
                    // RowId counts across parents and children alike, so every rendered fee row
                    // gets its own number for the ids txt{n}, spnPayble{n} and txtFee{n}. Parent
                    // heading rows take no number.
                    int RowId = 0;
                    DataTable dtFine = dsFee.Tables[3];
                    foreach (DataRow dr in drParents)
                    {
                        // Convert.ToInt16 throws OverflowException for a FeeTypeId above 32767.
                        int FeeId = Convert.ToInt16(dr["FeeTypeId"]);
                        DataRow[] drChilds = dtFees.Select("ParentId=" + FeeId);

                        // A parent with no sub-heads becomes an ordinary fee row with no indent. A
                        // parent with sub-heads becomes a bold heading row with only its name,
                        // followed by its children.
                        if (drChilds.Length == 0)
                        {
                            RowId++;
                            strBuilder.Append(AppendFeeType(dr, dtFine, PayDate, RowId, string.Empty));
                        }
                        else
                        {
                            // A 15px floated spacer is placed before each child's checkbox, which
                            // indents the sub-head rows under their heading.
                            string EmptySpace = "<div style='width:15px;float:left'></div>";
                            strBuilder.Append("<tr><td colspan='5' align='left' class='style24'><b>" + dr["FeeName"].ToString() + "</b></td></tr>");
                            foreach (DataRow dr1 in drChilds)
                            {
                                RowId++;
                                strBuilder.Append(AppendFeeType(dr1, dtFine, PayDate, RowId, EmptySpace));
                            }
                        }
                    }
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td colspan='9' ><hr size='1'  noshade='noshade' style='height:1px; color:whitesmoke;' width='98%'/> </td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    // The summary row points at txtTotFee, which starts at 0.00 and is read-only.
                    strBuilder.Append("<td colspan='8' > <b>Total Fee being paid </b></td>");
                    strBuilder.Append("<td><input type='text' value='0.00' style='width:70px; text-align:right;' align='right' readonly='readonly' id='txtTotFee'/></td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("</tbody></table>");
                    strBuilder.Append("<table width='65%' align='center' cellspacing='2' cellpadding='2'>");
                    strBuilder.Append("<tr><td height='50px'></td></tr>");
                    strBuilder.Append("</table>");
                    strBuilder.Append("<table width='98%' align='center' cellspacing='0' cellpadding='2' class='gvStyle' id='tblPaymentMethod'>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td> Fee Payment Method </td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td>");
                    strBuilder.Append("<table cellspacing='0' cellpadding='2'>");
                    strBuilder.Append("<tr>");
                    // Only three methods are offered here, and these radios carry no value
                    // attribute, unlike the coded radios in getFeePaymentDetails.
                    strBuilder.Append("<td><input type='radio' id='optPayMethod1' name='optPayMethod' checked='checked' onclick='showHideDet(this)'  />Cash </td>");
                    strBuilder.Append("<td><input type='radio' id='optPayMethod2' name='optPayMethod' onclick='showHideDet(this)'   />DD </td>");
                    strBuilder.Append("<td><input type='radio' id='optPayMethod3' name='optPayMethod' onclick='showHideDet(this)'  />Cheque </td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("</table>");
                    strBuilder.Append("</td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td>");
                    strBuilder.Append("<table width='60%' align='center' cellspacing='0' cellpadding='0' id='tblPaymentModeDet' style='display:none;'>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td>DD /Cheque No. </td>");
                    strBuilder.Append("<td>&nbsp; </td>");
                    strBuilder.Append("<td>Bank Name </td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td><input type='text' id='txtNo' /></td>");
                    strBuilder.Append("<td>&nbsp; </td>");
                    strBuilder.Append("<td><select id='drpBank'><option value='-1'>Select Bank</option>");
                    // One option is written per row of table 2 after the -1 placeholder.
                    for (int dtableCount = 0; dtableCount < dsFee.Tables[2].Rows.Count; dtableCount++)
                    {
                        strBuilder.Append("<option value='" + dsFee.Tables[2].Rows[dtableCount]["bankid"] + "' >" + dsFee.Tables[2].Rows[dtableCount]["bankname"] + "</option>");
                    }
                    strBuilder.Append("</select></td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td>Branch</td>");
                    strBuilder.Append("<td>&nbsp; </td>");
                    strBuilder.Append("<td>Date </td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td><input type='text' id='txtBranch' /></td>");
                    strBuilder.Append("<td>&nbsp; </td>");
                    // The date box is read-only and gets its value through the calendar link,
                    // which calls OnDatePickerClick.
                    strBuilder.Append("<td><input type='text' id='txtDDDate'  style='width:65%' readonly='readonly'/><a href='javascript:void(0)' onclick=\"OnDatePickerClick()\"><img name='popcal' align='absMiddle' src='../DateTime/calbtn.gif' width='20' height='20' border='0' alt='' id='IMG' /></a></td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("</table>");
                    strBuilder.Append("</td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td >&nbsp;</td>");
                    strBuilder.Append("</tr>");
                    strBuilder.Append("</table>");
                    strBuilder.Append("<table width='65%' align='center' cellspacing='2' cellpadding='2'>");
                    strBuilder.Append("<tr><td height='50px'> <input type='button' class='buttonStyle' onclick='InsertFeePaymentDetails_callback()'  id='btnSave' value ='Save' " + (AllowNew ? "" : "disabled='disabled'") + ">");
                    strBuilder.Append("&nbsp;<input type='button' class='buttonStyle' value='Cancel' onclick='_onCancelClick()' /></td></tr>");
                    strBuilder.Append("</table>");
                }
                else
                {
                    // The no-dues list shows every fee line of table 1 with CommitAmount and
                    // PaidAmount in 0.00 form.
                    strBuilder.Append("<table width='75%' class='gvStyle'>");
                    strBuilder.Append("<tr><td class='subMainHead' colspan='3'>No dues</td></tr>");
                    strBuilder.Append("<tr class='gvHeaderStyle'><td style='width:25%' align='left'>Fee Name</td><td align='right' style='width:25%'>Amount Payble</td><td align='right' style='width:25%'>Amount Paid</td></tr>");
                    foreach (DataRow dr in dsFee.Tables[1].Rows)
                    {
                        strBuilder.Append("<tr><td align='left'>" + dr["FeeName"].ToString() + "</td><td align='right'>" + string.Format("{0:0.00}", dr["CommitAmount"]) + "</td>");
                        strBuilder.Append("<td align='right'>" + string.Format("{0:0.00}", dr["PaidAmount"]) + "</td></tr>");
                    }
                    strBuilder.Append("</table>");
                }
            }
            else
            {
                strBuilder.Append("<table width='98%' align='center' cellspacing='0' cellpadding='2' class='gvStyle'>");
                strBuilder.Append("<tr><td height='50px' class='subMainHead'>No data found...</td></tr>");
                strBuilder.Append("</table>");
            }
        }
        else
        {
            strBuilder.Append("<table width='98%' align='center' cellspacing='0' cellpadding='2' class='gvStyle'>");
            strBuilder.Append("<tr><td height='50px' class='subMainHead'>Sorry database error/Invalid roll number...</td></tr>");
            strBuilder.Append("</table>");
        }
        return strBuilder.ToString();
    }

    /// <summary>
    /// Returns one table row for a fee line, with the same tiered fine rules as
    /// getFeePaymentDetails. RowId makes the row's element ids unique, and EmptySpace is placed
    /// before the checkbox to indent sub-heads. There is no Reimburse column, and the Year column
    /// is visible.
    /// </summary>
    private string AppendFeeType(DataRow dRow,DataTable dtFine,DateTime PayDate,int RowId,string EmptySpace)
    {
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("<tr>");
        double CommitAmount = double.Parse(dRow["CommitAmount"].ToString());
        double PaidAmount = double.Parse(dRow["PaidAmount"].ToString());
        double FinePerDay = double.Parse(dRow["FinePerDay"].ToString());
        double TotalFine = 0;
        // Parsed from ToString() under the server culture. A DBNull amount gives an empty string,
        // and double.Parse then throws.
        double payble = double.Parse(dRow["Balance"].ToString());
        if (dRow["DueDate"] != DBNull.Value)
        {
            DateTime dtDueDate = Convert.ToDateTime(dRow["DueDate"]);
            if (PayDate > dtDueDate)
            {

                TimeSpan ts = PayDate - dtDueDate;
                // Whole days only. For example, a pay date 3 days and 20 hours after the due date
                // counts as 3.
                int daydiff = ts.Days;
                // Gets the tiers for this fee type sorted by DueDays. Each DueDays is a cumulative
                // day mark, and FineAmount is the daily rate up to it.
                DataRow[] drFine = dtFine.Select("FeeTypeId=" + dRow["FeeTypeId"].ToString(),"DueDays");
                if (drFine.Length > 0)
                {

                    int DueDays = 0,nextdays=0,prevdays=0;

                    foreach (DataRow dr in drFine)
                    {
                        DueDays = Convert.ToInt16(dr["DueDays"]);
                        if (nextdays == 0)
                        {
                            nextdays = DueDays;
                        }
                        else
                        {
                            // Later tiers cover the days between the previous mark and this one.
                            // For example, marks 5 and 15 give segments of 5 and 10 days.
                            nextdays = DueDays - prevdays;
                        }
                        // The rate is overwritten with each tier's rate, so the Fine/Day cell
                        // shows the last tier reached instead of the line's FinePerDay.
                        FinePerDay = Convert.ToDouble(dr["FineAmount"]);
                        // Worked case: tiers of 5 days at 10 and 15 days at 20, with daydiff 8.
                        // The first tier adds 5×10=50 and leaves 3 days. Since 3 is less than the
                        // 10-day segment, 3×20=60 is added and the loop breaks, giving 110.
                        if (daydiff >= nextdays)
                        {
                            TotalFine += nextdays * FinePerDay;
                            daydiff -= nextdays;
                        }
                        else
                        {
                            TotalFine += daydiff * FinePerDay;
                            daydiff = 0;
                            break;
                        }
                        prevdays = DueDays;
                    }
                    // Days past the final mark are charged at the last tier's rate.
                    if (daydiff > 0)
                        TotalFine += daydiff * FinePerDay;
                }
                else
                {
                    // With no tiers for this fee type, the line's own FinePerDay applies to every
                    // late day.
                    TotalFine = daydiff*FinePerDay;
                }
                
            }
        }
        TotalFine = TotalFine > 0 ? TotalFine : 0;
        // Fully paid lines reach this method because all lines are rendered. They get a disabled
        // checkbox and a fine of 0.
        if (payble > 0)
        {
           // The checkbox name is the row number and its id is the FeeTypeId.
           strBuilder.Append("<td>" + EmptySpace + "<div style='float:left'><input type='checkbox' onclick='CheckMe(this)' name='" + RowId + "' id='" + dRow["FeeTypeId"].ToString() + "' /></div></td>");
        }
        else
        {
           strBuilder.Append("<td>" + EmptySpace + "<div style='float:left'><input type='checkbox' onclick='CheckMe(this)' disabled='disabled' name='" + RowId + "' id='" + dRow["FeeTypeId"].ToString() + "' /></div></td>");
            TotalFine = 0;
        }
        strBuilder.Append("<td align='left'>" + dRow["FeeName"].ToString() + "</td>");
        strBuilder.Append("<td align='right'>" + String.Format("{0:n}", CommitAmount) + "</td>");
        strBuilder.Append("<td align='right'>" + String.Format("{0:n}", PaidAmount) + "</td>");
        strBuilder.Append("<td align='right'>" + String.Format("{0:n}", FinePerDay) + "</td>");
        // The fine box id is txt plus the row number. Its value and title both carry the fine as
        // 0.00 text.
        strBuilder.Append("<td align='right'><input type='text' id='txt"+RowId+"' value='" + string.Format("{0:0.00}", TotalFine) + "' style='width:75%;text-align:right' disabled='disabled' onblur='CalculateSum()' title='" + string.Format("{0:0.00}",TotalFine)+ "'/></td>");        
        strBuilder.Append("<td align='right'><span id='spnPayble"+RowId+"'>" + String.Format("{0:n}", payble) + "</span></td>");
        // The due date prints through DataRow ToString, so the format follows the server culture,
        // and a null date prints as empty.
        strBuilder.Append("<td>" + dRow["DueDate"].ToString() + "</td>");
        if (PaidAmount < CommitAmount)
        {
           strBuilder.Append("<td><input type='text' value='0.00' style='width:70px; text-align:right;' disabled='disabled'  onblur='changeMe(this);' onclick='SelectMe(this)' id='txtFee" + RowId + "'/></td>");
        }
        else
        {
            strBuilder.Append("<td><input type='text' value='0.00' style='width:70px; text-align:right;' disabled='disabled'  onblur='changeMe(this);' onclick='SelectMe(this)' id='txtFee"+RowId+"'/></td>");
        }
        // RevenueId stays hidden, while YearName is shown. YearId is kept in a hidden last cell.
        strBuilder.Append("<td style='display:none'>" + dRow["RevenueId"] + "</td>");
        strBuilder.Append("<td align='left'>" + dRow["YearName"].ToString() + "</td>");
        strBuilder.Append("<td align='left' style='display:none'>" + dRow["YearId"].ToString() + "</td>");
        strBuilder.Append("</tr>");
        return strBuilder.ToString();
    }
}
