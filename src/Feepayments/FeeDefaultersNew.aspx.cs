/*
 * Serves a fee-defaulters page: its browser script calls the Ajax-registered methods here and
 * inserts the HTML strings they return. GetFeeTypeByCourse builds a fee-type drop-down.
 * ShowFeeDefaultersList and ShowAllDefaultersList each fetch a three-table data set, pivot one row
 * per student fee into one row per roll number with a column per fee head, and render a report
 * with row, column and grand totals. SendSMS opens a GSM modem from stored settings and sends a
 * reminder for each name and number pair, with SMSSending writing failures into a field that
 * SendSMS must create first. GetFeeDefaulters renders per-fee detail rows while adding into
 * instance counters.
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
using NsCAPDAL;

using System.IO.Ports;
using System.Text;
using System.Data.SqlClient;
using GsmComm.GsmCommunication;
using GsmComm.PduConverter;


public class Feepayments_FeeDefaultersNew : System.Web.UI.Page
{
    /// <summary>
    /// Data access object used by every query here; SendSMS replaces it with a fresh instance
    /// before reading the modem settings.
    /// </summary>
    NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();
    /// <summary>
    /// Serial number printed in the first column by GetFeeDefaulters; it starts at 1 and grows by
    /// one per fee row written.
    /// </summary>
    private int _rowIndex = 1;
    /// <summary>
    /// Failure rows for SMS sending; SendSMS creates it and SMSSending appends to it, so SMSSending
    /// must run only after SendSMS has set it.
    /// </summary>
    StringBuilder sbFailedData;
    /// <summary>
    /// Balance sums added by GetFeeDefaulters; nothing there resets them, so they keep growing
    /// across calls on the same instance.
    /// </summary>
    private double _subTotal;
    private double _total;
    /// <summary>
    /// Course, branch, semester and section selector; each *Methods property holds client script
    /// run when that selection changes.
    /// </summary>
    protected CourseBranchSemester ctlDefaulters;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // Registers this page type with the Ajax library, so client script can call the
            // methods marked Ajax.AjaxMethod below.
            Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_FeeDefaultersNew));
            
            HtmlGenericControl MasterBody = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            // Runs the client-side _onBodyLoad function when the master page's body element loads.
            MasterBody.Attributes.Add("onload", "_onBodyLoad()");
            // Changing course or semester also reloads the fee-type list, since GetFeeTypeByCourse
            // takes both ids; branch and section changes only refresh the report.
            ctlDefaulters.CourseMethods = "RefreshDetails();getFeeType()";
            ctlDefaulters.BranchMethods = "RefreshDetails()";
            ctlDefaulters.SemesterMethods = "RefreshDetails();getFeeType()";
            ctlDefaulters.SectionMethods = "RefreshDetails()";
            ctlDefaulters.IsShowSection = true;
        }
    }

    [Ajax.AjaxMethod]
    public string GetFeeTypeByCourse(int courseid,int SemesterId)
    {
        StringBuilder sbResult = new StringBuilder();
        DataTable dt = new DataTable();
        dt = dal.GetFeeTypes(courseid,SemesterId);
         // Value 0 is the first choice and stands for all fee types.
         sbResult.Append("<select id='ddlFeeTypes'  onchange='RefreshDetails()'><option value='0'>--All--</option>");
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow drRow = dt.Rows[i];
            // Finds the children of the current row by ParentId. A child row with no children of
            // its own matches neither branch below, so it is skipped here and appears only inside
            // its parent's group.
            DataRow[] drParent = dt.Select("ParentId=" + drRow["FeeTypeId"].ToString());
            // Example: Tuition (no parent, no children) becomes a plain option; Exam with children
            // Theory and Lab becomes an optgroup labelled Exam holding Theory and Lab, and Theory
            // and Lab add nothing when reached on their own.
            if (drParent.Length == 0 && drRow["ParentId"] == DBNull.Value)
            {
                sbResult.Append("<option value='" + drRow["FeeTypeId"].ToString() + "'>" + drRow["FeeName"].ToString() + "</option>");
            }
            else if (drParent.Length > 0)
            {
                sbResult.Append("<optgroup label='" + drRow["FeeName"].ToString() + "'>");
                foreach (DataRow drChild in drParent)
                {
                    sbResult.Append("<option value='" + drChild["FeeTypeId"].ToString() + "'>" + drChild["FeeName"].ToString() + "</option>");
                }
                sbResult.Append("</optgroup>");
            }
        }
        sbResult.Append("</select>");
        return sbResult.ToString();
    }

    [Ajax.AjaxMethod]
    public string ShowFeeDefaultersList(int courseid, int branchid, int semsterid, int sectionid, string seatTyp,int feetypeid, string Course, string Branch, string Semester, string SeatType,bool AllowPrint)
    {
        StringBuilder sbResult = new StringBuilder();

        StringBuilder sbPhoneNo = new StringBuilder();
        StringBuilder sbStudentName = new StringBuilder();

        DataSet AllData = new DataSet();
        // char.Parse throws unless seatTyp is exactly one character long.
        AllData = dal.GetFeeDefaultersNew(courseid, branchid, semsterid, sectionid, char.Parse(seatTyp), feetypeid);
        if (AllData != null && AllData.Tables.Count == 3)
        {
            // Table 0 is the head list used for the no-data check and for filling existing rows.
            // Table 1 holds one row per student fee with RollNo, StudentName, FeeName, Amount and
            // MobileNo. Table 2 supplies the fee columns shown.
            DataTable dtAllHeads = AllData.Tables[0];
            DataTable dt = AllData.Tables[1];
            DataTable dtHeads = AllData.Tables[2];
            DataTable dtAllData = new DataTable();
            dtAllData.Columns.Add("RollNo");
            dtAllData.Columns.Add("StudentName");
            // One text column per fee head after RollNo and StudentName; this order fixes the
            // report's column order and the indexes of totalAmountPerHead.
            foreach (DataRow drHead in dtHeads.Rows)
            {
                dtAllData.Columns.Add(drHead["FeeName"].ToString());
            }
            // Marker for cells with no outstanding amount; the rendering loop treats it and DBNull
            // alike.
            string hypen = "###";
            // Example: detail rows (R1, Tuition, 500), (R1, Exam, 200), (R2, Exam, 200) with heads
            // Tuition and Exam give R1 = 500, 200 and R2 = ###, 200. The report then shows row
            // totals 700.00 and 200.00, head totals 500.00 and 400.00, and a grand total of
            // 900.00.
            foreach (DataRow drRow in dt.Rows)
            {
                // Looks up the pivot row for this roll number; the student's first fee row creates
                // it and later fee rows fill cells in it.
                DataRow[] drOld = dtAllData.Select("RollNo='" + drRow["RollNo"].ToString() + "'");
                if (drOld == null || drOld.Length == 0)
                {
                    DataRow drNew = dtAllData.NewRow();
                    drNew["RollNo"] = drRow["RollNo"].ToString();
                    drNew["StudentName"] = drRow["StudentName"].ToString();
                    foreach (DataRow drHead in dtHeads.Rows)
                    {
                        // Heads before the matching fee get the marker; the break leaves heads
                        // after it as DBNull, which rendering also shows as the marker.
                        drNew[drHead["FeeName"].ToString()] = hypen;
                        if (drRow["FeeName"].ToString() == drHead["FeeName"].ToString())
                        {
                            drNew[drHead["FeeName"].ToString()] = drRow["Amount"].ToString();
                            break;
                        }
                    }
                    dtAllData.Rows.Add(drNew);
                }
                else
                {
                    // Matches the fee name against table 0 and writes the amount into the
                    // same-named column of the existing row.
                    foreach (DataRow drHead in dtAllHeads.Rows)
                    {
                        if (drRow["FeeName"].ToString() == drHead["FeeName"].ToString())
                        {
                            drOld[0][drHead["FeeName"].ToString()] = drRow["Amount"].ToString();
                            break;
                        }
                    }
                    dtAllData.AcceptChanges();
                }
            }
            dtAllData.AcceptChanges();

            // The report is built only when both the head list and the detail rows are non-empty.
            if (dtAllHeads.Rows.Count > 0 && dt.Rows.Count > 0)
            {
                double totalPerRow = 0;
                sbResult.Append("<div id='tblReport' style='background-color:white;'>");
                sbResult.Append(General.ReportHead("FEE DEFAULTERS LIST"));

                sbResult.Append("<table  cellpadding='2' cellspacing='0'>");
                sbResult.Append("<tr><td style='width:50%' align='right' class='reportHeading2'>Course</td><td style='width:1%'>:</td><td align='left' class='reportData2'>" + HttpUtility.HtmlEncode(Course) + "</td></tr>");
                // The Branch and Seat Type lines are left out when their display text is empty.
                if (Branch != "")
                {
                    sbResult.Append("<tr><td align='right' class='reportHeading2'>Branch</td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(Branch) + "</td></tr>");
                }
                sbResult.Append("<tr><td align='right' class='reportHeading2'>Semester</td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(Semester) + "</td></tr>");
                if (SeatType != "")
                {
                    sbResult.Append("<tr><td align='right' class='reportHeading2'>Seat Type</td><td>:</td><td class='reportData2' align='left'>" + HttpUtility.HtmlEncode(SeatType) + "</td></tr>");
                }
                sbResult.Append("<tr><td colspan='3' align='center' class='reportData2'>all fields marked with " + hypen + " are paid or due date not arrived</td></tr>");
                sbResult.Append("<tr><td colspan='3'><table  cellspacing='0' cellpadding='2'>");
                sbResult.Append("<tr  class='reportHeading1'>");

                int i = 0;
                foreach (DataColumn dc in dtAllData.Columns)
                {
                    // The first two columns, roll number and name, are left-aligned; fee columns
                    // are right-aligned.
                    if (i <= 1)
                        sbResult.Append("<td align='left'>" + dc.ColumnName + "</td>");
                    else
                        sbResult.Append("<td align='right'>" + dc.ColumnName + "</td>");
                    i++;
                }
                sbResult.Append("<td align='right'>Total</td>");
                sbResult.Append("</tr>");
                // Spans roll number, name, every fee head and the Total column.
                int colspan = 3 + dtHeads.Rows.Count;
                sbResult.Append("<tr><td colspan='" + colspan.ToString() + "'><hr/></td></tr>");

                // Builds comma-terminated name and number lists for students that have a mobile
                // number, one entry per distinct roll number, name and number combination.
                foreach (DataRow dr in dt.DefaultView.ToTable(true, "RollNo", "StudentName", "MobileNo").Rows)
                {
                    if (dr["MobileNo"] != DBNull.Value)
                    {
                        sbStudentName.Append(dr["StudentName"].ToString() + ",");
                        sbPhoneNo.Append(dr["MobileNo"].ToString() + ",");
                    }
                }

                // Per-head column totals, indexed by column position minus the two leading
                // columns.
                double[] totalAmountPerHead = new double[dtHeads.Rows.Count];
                foreach (DataRow drRow in dtAllData.Rows)
                {
                    sbResult.Append("<tr  class='reportData2'>");
                    i = 0;
                    totalPerRow = 0;
                    foreach (DataColumn dc in dtAllData.Columns)
                    {
                        if (i >= 2)
                        {
                            if (drRow[i] != DBNull.Value && drRow[i].ToString() != hypen)
                            {
                                double totOutstand = Convert.ToDouble(drRow[dc.ColumnName]);
                                sbResult.Append("<td align='right'>" + totOutstand.ToString("##,##,###.00") + "</td>");
                                totalAmountPerHead[i - 2] += totOutstand;
                                totalPerRow += totOutstand;
                            }
                            else
                                sbResult.Append("<td align='right'>" + hypen + "</td>");
                        }
                        else
                        {
                            sbResult.Append("<td align='left'>" + HttpUtility.HtmlEncode(drRow[dc.ColumnName].ToString()) + "</td>");
                        }
                        i++;
                    }

                    // The #.00 format drops a zero integer part, so a row with nothing outstanding
                    // shows .00.
                    sbResult.Append("<td align='right' class='reportHeading1'>" + totalPerRow.ToString("#.00") + "</td></tr>");
                }

                double grandTotalOutstand = 0;
                sbResult.Append("<tr><td colspan='" + colspan.ToString() + "'><hr/></td></tr>");
                sbResult.Append("<tr class='reportHeading1'><td colspan='2'>Totals</td>");
                // The grand total is the sum of the per-head column totals.
                for (i = 0; i < dtHeads.Rows.Count; i++)
                {
                    sbResult.Append("<td align='right'><b>" + totalAmountPerHead[i].ToString("##,##,##,###.00") + "</b></td>");
                    grandTotalOutstand += totalAmountPerHead[i];
                }
                sbResult.Append("<td align='right'>" + grandTotalOutstand.ToString("##,##,##,###.00") + "</td></tr>");
                sbResult.Append("</table></td></tr>");
                sbResult.Append("</table>");
                sbResult.Append("</div>");
                // Shared utility buttons; AllowPrint is passed through to them.
                sbResult.Append(General.AppendUtilityButtons(AllowPrint, ""));
            }
            else
            {
                sbResult.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            sbResult.Append("<span class='style24'>Database error</span>");
        }
        
        return sbResult.ToString();
    }

    [Ajax.AjaxMethod]
    public string SendSMS(string StudentNames,string MobileNos,string FeeName)
    {
        sbFailedData = new StringBuilder();
        dal = new CAPAdminDAL();
        // Modem settings: entries 0, 1 and 2 are passed as port, baud rate and timeout, in
        // GsmCommMain's constructor order.
        int[] portInfo = dal.GetModemData();
        GsmCommMain comm1 = new GsmCommMain(portInfo[0], portInfo[1], portInfo[2]);
        
        // The trailing comma leaves the last element of each array empty, and SMSSending stops one
        // element short of the end.
        string[] arrNames = StudentNames.Split(',');
        string[] arrMobileNos = MobileNos.Split(',');
        sbFailedData.Append("<table border='0'><tr><td style='width:60%'></td><td></td></tr>");
        // Opened before the try, so the finally block runs only once the connection is up.
        comm1.Open();
        try
        {
            SMSSending(portInfo[0], portInfo[1], portInfo[2], arrNames, arrMobileNos, 0, comm1, FeeName);
            sbFailedData.Append("</table>");
        }
        finally
        {
            // Closes the modem even when sending throws.
            if (comm1 != null && comm1.IsConnected())
                comm1.Close();
        }
        return sbFailedData.ToString();
    }

    private void SMSSending(int PortId, int BaudRate, int TimeOut, string[] arrNames, string[] arrMobileNos, int RowId, GsmCommMain ComMain, string FeeName)
    {
        // Reopens the port if it is no longer connected, as may happen after a failed send.
        if (!(ComMain.IsConnected()))
            ComMain.Open();
        for (int i = RowId; i < arrNames.Length-1; i++)
        {
            // arrMobileNos is indexed with the names' index, so both lists must hold the same
            // number of entries.
            if (arrMobileNos[i] != "")
            {
                string sendMsg = "Dear parent please pay " + FeeName + " of your child " + arrNames[i];
                try
                {  SmsSubmitPdu pdu;
                    // Encodes the text and destination number as an SMS-SUBMIT PDU for the modem.
                    pdu = new SmsSubmitPdu(sendMsg, arrMobileNos[i]);
                    ComMain.SendMessage(pdu);
                }
                catch (Exception ex)
                {
                    sbFailedData.Append("<tr><td>"+ HttpUtility.HtmlEncode(arrNames[i]) +"</td><td>"+HttpUtility.HtmlEncode(arrMobileNos[i])+"</td></tr>");
                    SMSSending(PortId, BaudRate, TimeOut, arrNames, arrMobileNos, i + 1, ComMain, FeeName);
                    break;
                }
            }
        }
    }

    [Ajax.AjaxMethod]
    public string ShowAllDefaultersList(bool AllowPrint)
    {
        StringBuilder sbResult = new StringBuilder();

        DataSet AllData = dal.GetAllFeeDefaulters();

        StringBuilder sbPhoneNo = new StringBuilder();
        StringBuilder sbStudentName = new StringBuilder();
        if (AllData != null && AllData.Tables.Count == 3)
        {
            DataTable dtAllHeads = AllData.Tables[0];
            DataTable dt = AllData.Tables[1];
            DataTable dtHeads = AllData.Tables[2];
            DataTable dtAllData = new DataTable();
            dtAllData.Columns.Add("RollNo");
            dtAllData.Columns.Add("StudentName");
            foreach (DataRow drHead in dtHeads.Rows)
            {
                dtAllData.Columns.Add(drHead["FeeName"].ToString());
            }
            string hyphen = "###";
            foreach (DataRow drRow in dt.Rows)
            {
                DataRow[] drOld = dtAllData.Select("RollNo='" + drRow["RollNo"].ToString() + "'");
                if (drOld == null || drOld.Length == 0)
                {
                    DataRow drNew = dtAllData.NewRow();
                    drNew["RollNo"] = drRow["RollNo"].ToString();
                    drNew["StudentName"] = drRow["StudentName"].ToString();
                    // Unlike the filtered report there is no break: every head gets the marker
                    // first and the matching one is then overwritten, so no fee cell is left
                    // DBNull.
                    foreach (DataRow drHead in dtHeads.Rows)
                    {
                        drNew[drHead["FeeName"].ToString()] = hyphen;
                        if (drRow["FeeName"].ToString() == drHead["FeeName"].ToString())
                        {
                            drNew[drHead["FeeName"].ToString()] = drRow["Amount"].ToString();
                        }
                    }
                    dtAllData.Rows.Add(drNew);
                }
                else
                {
                    // Existing rows are filled by matching against table 2, the heads shown as
                    // columns.
                    foreach (DataRow drHead in dtHeads.Rows)
                    {
                        if (drRow["FeeName"].ToString() == drHead["FeeName"].ToString())
                        {
                            drOld[0][drHead["FeeName"].ToString()] = drRow["Amount"].ToString();
                        }
                    }
                }
            }
            if (dtAllHeads.Rows.Count > 0 && dt.Rows.Count > 0)
            {
                sbResult.Append("<div id='tblReport' style='background-color:white'>");
                sbResult.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sbResult.Append("<tr><td class='reportMainHeading' align='center' colspan='3'>" + General.CollegeName + "</td></tr>");
                sbResult.Append("<tr><td class='reportHeading1' align='center' colspan='3'>" + General.CollegeAddress + "</td></tr>");
                sbResult.Append("<tr><td class='reportHeading2' align='center' colspan='3'>FEE DEFAULTERS LIST</td></tr>");
                sbResult.Append("<tr><td colspan='3'><hr></td></tr>");
                sbResult.Append("<tr><td colspan='3'>all fields marked with ### are paid or due date not arrived</td></tr>");
                sbResult.Append("<tr><td colspan='3'><table width='100%' cellspacing='0' cellpadding='2'>");
                sbResult.Append("<tr  class='reportHeading1'>");

                int i = 0;
                foreach (DataColumn dc in dtAllData.Columns)
                {
                    if (i <= 1)
                        sbResult.Append("<td>" + dc.ColumnName + "</td>");
                    else
                        sbResult.Append("<td align='right'>" + dc.ColumnName + "</td>");
                    i++;
                }
                sbResult.Append("<td align='right'>Total</td>");
                sbResult.Append("</tr>");
                // Roll number, name and each head; the +1 below adds the Total column.
                int colspan = 2 + dtHeads.Rows.Count;
                sbResult.Append("<tr><td colspan='" + Convert.ToString(colspan + 1) + "'><hr/></td></tr>");

                foreach (DataRow dr in dt.DefaultView.ToTable(true, "RollNo", "StudentName", "MobileNo").Rows)
                {
                    if (dr["MobileNo"] != DBNull.Value)
                    {
                        sbStudentName.Append(dr["StudentName"].ToString() + ",");
                        sbPhoneNo.Append(dr["MobileNo"].ToString() + ",");
                    }
                }

                double[] totalAmountPerHead = new double[dtHeads.Rows.Count];
                foreach (DataRow drRow in dtAllData.Rows)
                {
                    double totalPerRow = 0;
                    sbResult.Append("<tr  class='reportData2'>");
                    i = 0;
                    foreach (DataColumn dc in dtAllData.Columns)
                    {
                        if (i >= 2)
                        {
                            // Only the marker needs checking, since every fee cell was filled when
                            // the row was created.
                            if (drRow[i].ToString() != hyphen)
                            {
                                double totOutstand = Convert.ToDouble(drRow[dc.ColumnName]);
                                sbResult.Append("<td align='right'>" + totOutstand.ToString("##,##,###.00") + "</td>");
                                totalAmountPerHead[i - 2] += totOutstand;
                                totalPerRow += totOutstand;
                            }
                            else
                                sbResult.Append("<td align='right'>" + hyphen + "</td>");
                        }
                        else
                        {
                            sbResult.Append("<td>" + HttpUtility.HtmlEncode(drRow[dc.ColumnName].ToString()) + "</td>");
                        }
                        i++;
                    }
                    sbResult.Append("<td align='right'>" + totalPerRow.ToString("#.00") + "</td>");
                    sbResult.Append("</tr>");
                }

                double grandTotalOutstand = 0;
                sbResult.Append("<tr><td colspan='" + Convert.ToString(colspan + 1) + "'><hr/></td></tr>");
                sbResult.Append("<tr><td colspan='2'>Totals</td>");
                for (i = 0; i < dtHeads.Rows.Count; i++)
                {
                    sbResult.Append("<td align='right'><b>" + totalAmountPerHead[i].ToString("##,##,##,###.00") + "</b></td>");
                    grandTotalOutstand += totalAmountPerHead[i];
                }
                sbResult.Append("</tr>");
                sbResult.Append("<tr><td colspan='" + Convert.ToString(colspan + 1) + "'>Grand Total : <b>" + grandTotalOutstand.ToString("##,##,##,###.00") + "<b></td></tr>");
                sbResult.Append("</table></td></tr>");
                sbResult.Append("</table>");
                // The Print button is rendered disabled when AllowPrint is false.
                sbResult.Append("</div><br/><br/><input type='button' class='buttonStyle' value='Print' onclick='PrintReport()' " + (AllowPrint ? "" : "disabled='disabled'") + ">&nbsp;");
                // The name and number lists are JavaScript-string-encoded and then HTML-encoded
                // for the onclick attribute, so _sendSMS gets the comma lists that SendSMS
                // expects.
                sbResult.Append("<input type='button' value='Send SMS' class='buttonStyle' onclick=\"_sendSMS('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(sbStudentName.ToString())) + "','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(sbPhoneNo.ToString())) + "')\">");
            }
            else
            {
                sbResult.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            sbResult.Append("<span class='style24'>Database error</span>");
        }
        return sbResult.ToString();
    }

    /// <summary>
    /// Writes one table row per fee record of each given student, matched on StudentId, with serial
    /// number, roll number, name, fee name, amount, paid amount and balance. Each balance goes into
    /// both _subTotal and _total, and _rowIndex advances, so these fields carry over between calls
    /// on this instance.
    /// </summary>
    private StringBuilder GetFeeDefaulters(DataRow[] drCourseStudents, DataTable dtFees)
    {

        StringBuilder sbResult = new StringBuilder();
        foreach (DataRow dr in drCourseStudents)
        {
            DataRow[] drFees = dtFees.Select("StudentId=" + dr["StudentId"].ToString());
            foreach (DataRow drRow in drFees)
            {
                double Amount = Convert.ToDouble(drRow["Amount"]);
                double PaidAmount = Convert.ToDouble(drRow["PaidAmount"]);
                double Balance = Convert.ToDouble(drRow["Balance"]);

                sbResult.Append("<tr style='background-color:White' class='reportData2'><td>" + _rowIndex + "</td><td align='left'>" + dr["RollNo"].ToString() + "</td>");
                sbResult.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                sbResult.Append("<td align='left'>" + drRow["FeeName"].ToString() + "</td>");
                sbResult.Append("<td align='right'>" + Amount.ToString("#.00") + "</td>");
                sbResult.Append("<td align='right'>" + PaidAmount.ToString("#.00") + "</td>");
                sbResult.Append("<td align='right'>" + Balance.ToString("#.00") + "</td>");
                sbResult.Append("</tr>");
                _subTotal += Balance;
                _total += Balance;
                _rowIndex++;
            }
        }
        return sbResult;
    }
}
