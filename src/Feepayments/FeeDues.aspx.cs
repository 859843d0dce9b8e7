/*
 * Fee dues page: it registers itself for Ajax calls and, on first load, wires the shared
 * course/branch/semester/section control to client refresh scripts. Its Ajax methods return HTML
 * for a fee-type dropdown, a year selector and an editable grid of previous dues per student and
 * fee. They also save those dues and send payment reminder SMS messages through a GSM modem.
 * `SendSMS` and the recursive `SMSSending` share the `sbFailedData` field, which collects the rows
 * for entries that could not be sent. `GetFeeDefaulters` adds into the running fields `_subTotal`,
 * `_total` and `_rowIndex` instead of local variables.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using GsmComm.GsmCommunication;
using GsmComm.PduConverter;
using System.Text;

public partial class Feepayments_FeeDues : System.Web.UI.Page
{
    /// <summary>
    /// Shared data-access object; `SendSMS`, `ShowPreviousDues` and `SavePreviousDues` replace it
    /// with a new instance before use.
    /// </summary>
    NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Set up only on the first request. Course changes also call `_fillYears`, so the dues
        // year list follows the selected course.
        if (!IsPostBack)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_FeeDues));

            // Assumes the master page has a control with id `MasterBody`. Without it the cast
            // result is null and setting the attribute throws.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "_onBodyLoad()");

            ctlDefaulters.CourseMethods = "RefreshDetails();_fillYears()";
            ctlDefaulters.BranchMethods = "RefreshDetails()";
            ctlDefaulters.SemesterMethods = "RefreshDetails();";
            ctlDefaulters.SectionMethods = "RefreshDetails()";

            ctlDefaulters.IsShowSection = true;
        }
    }

    /// <summary>
    /// Returns a select whose first option is "--All--" with value 0, followed by the fee types for
    /// the given course and semester. Changing it calls `RefreshDetails`.
    /// </summary>
    [Ajax.AjaxMethod]
    public string GetFeeTypeByCourse(int courseid, int SemesterId)
    {
        StringBuilder sb = new StringBuilder();

        DataTable dt = new DataTable();
        dt=dal.GetFeeTypes(courseid,SemesterId);

        sb.Append("<select id='ddlFeeTypes' style='width:75%' onchange='RefreshDetails()'><option value='0'>--All--</option>");

        for (int i = 0; i < dt.Rows.Count; i++)
        {
            sb.Append("<option value='" + dt.Rows[i]["FeeTypeId"].ToString() + "'>" + dt.Rows[i]["FeeName"].ToString() + "</option>");
        }

        sb.Append("</select>");
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string ShowFeeDefaultersList(int courseid, int branchid, int semsterid, int sectionid, string seatTyp, int feetypeid, string Course, string Branch, string Semester, string SeatType, int YearId)
    {
        return "";
    }

    [Ajax.AjaxMethod]
    public string SaveDues(string StudentIds, int DuesYear, string FeeTypeIds, string Amounts, string ActualAmounts)
    {
        return "";
    }

    /// <summary>
    /// Kept as a field so the recursive `SMSSending` can add failure rows to the table that
    /// `SendSMS` opened.
    /// </summary>
    StringBuilder sbFailedData;
    /// <summary>
    /// Names and mobile numbers arrive as comma-separated lists matched by position. The returned
    /// HTML table lists the name and number of each entry whose send threw.
    /// </summary>
    [Ajax.AjaxMethod]
    public string SendSMS(string StudentNames, string MobileNos, string FeeName)
    {
        sbFailedData = new StringBuilder();
        dal = new NsCAPDAL.CAPAdminDAL();

        int[] ModemData = dal.GetModemData();

        // The three modem values go to `GsmCommMain` in the order `SMSSending` names them:
        // `PortId`, `BaudRate`, `TimeOut`. The port is opened before the `try`, so a failure in
        // `Open` skips the `finally` block.
        GsmCommMain ComMain = new GsmComm.GsmCommunication.GsmCommMain(ModemData[0], ModemData[1], ModemData[2]);

        string[] arrNames = StudentNames.Split(',');
        string[] arrMobileNos = MobileNos.Split(',');
        sbFailedData.Append("<table border='0'><tr><td style='width:60%'></td><td></td></tr>");
        ComMain.Open();
        try
        {
            SMSSending(ModemData[0], ModemData[1], ModemData[2], arrNames, arrMobileNos, 0, ComMain, FeeName);
            sbFailedData.Append("</table>");
        }
        finally
        {
            // Closes the port whether sending finished or threw, but only if it is still
            // connected.
            if (ComMain != null)
                if (ComMain.IsConnected())
                    ComMain.Close();
        }


        return sbFailedData.ToString();
    }

    /// <summary>
    /// Walks entries from `RowId` and skips blank mobile numbers. On a failed send it records the
    /// entry, recurses from the next index and returns, so each failure adds one stack frame and
    /// the outer loop stops. The port is reopened if it has disconnected.
    /// </summary>
    private void SMSSending(int PortId, int BaudRate, int TimeOut, string[] arrNames, string[] arrMobileNos, int RowId, GsmComm.GsmCommunication.GsmCommMain ComMain, string FeeName)
    {
        string msg = "";

        if(!ComMain.IsConnected())
            ComMain.Open();


        while(RowId < arrNames.Length - 1)
            {
                if (arrMobileNos[RowId] != "")
                {
                    // For example, with `FeeName` "Tuition Fee" and name "A", the text is "Dear
                    // parent please pay Tuition Fee of your child A".
                    msg = "Dear parent please pay " + FeeName + " of your child " + arrNames[RowId];

                    try
                    {
                        SmsSubmitPdu pdu = new SmsSubmitPdu(msg, arrMobileNos[RowId]);
                        ComMain.SendMessage(pdu);
                    }
                    catch
                    {
                        // Name and number are HTML-encoded before going into the failure table.
                        sbFailedData.Append("<tr><td>" + HttpUtility.HtmlEncode(arrNames[RowId]) + "</td><td>"+HttpUtility.HtmlEncode(arrMobileNos[RowId])+"</td></tr>");
                        SMSSending(PortId, BaudRate, TimeOut, arrNames, arrMobileNos, RowId+1, ComMain, FeeName);
                        return;
                    }
                }

    
                RowId++;
            }
    }

    [Ajax.AjaxMethod]
    public string ShowAllDefaultersList()
    {
        return "'All' Option Unavailable";
    }

    /// <summary>
    /// For each student it selects that student's fee rows with a `StudentId` filter expression and
    /// writes one table row per fee. Each row shows amount, paid and balance in "#.00" format, so
    /// 1250.5 prints "1250.50" and 0 prints ".00". Each balance is added to both totals and the row
    /// counter advances.
    /// </summary>
    private StringBuilder GetFeeDefaulters(DataRow[] drCourseStudents, DataTable dtFees)
    {

        StringBuilder sb = new StringBuilder();

        DataRow[] drStudFees;

        double _amount, _paidAmount, _balance;
        foreach (DataRow drCourseStudent in drCourseStudents)
        {
            drStudFees = dtFees.Select("StudentId=" + drCourseStudent["StudentId"].ToString());
          
            foreach (DataRow drFee in drStudFees)
            {
                _amount = Convert.ToDouble(drFee["Amount"]);
                _paidAmount = Convert.ToDouble(drFee["PaidAmount"]);
                _balance = Convert.ToDouble(drFee["Balance"]);

                sb.Append("<tr style='background-color:White' class='reportData2'><td>" + _rowIndex + "</td><td align='left'>" + drCourseStudent["RollNo"].ToString() + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(drCourseStudent["StudentName"].ToString()) + "</td>");
                sb.Append("<td align='left'>" + drFee["FeeName"].ToString() + "</td>");
                sb.Append("<td align='right'>" + _amount.ToString("#.00") + "</td>");
                sb.Append("<td align='right'>" + _paidAmount.ToString("#.00") + "</td>");
                sb.Append("<td align='right'>" + _balance.ToString("#.00") + "</td>");
                sb.Append("</tr>");

                _subTotal += _balance;
                _total += _balance;

                _rowIndex++;
            }
        }

        return sb;
    }

    /// <summary>
    /// Running totals and the row number persist across calls on the same instance;
    /// `GetFeeDefaulters` never resets them.
    /// </summary>
    double _subTotal = 0;
    double _total = 0;
    int _rowIndex = 1;

    #region Fee Dues Admin

    /// <summary>
    /// Table 0 holds the fee columns, with amount and admission type. Table 1 holds the students
    /// and table 2 the dues already saved. The grid has a check-all header box, one column per fee,
    /// and one row per student with a checked box whose title carries the `StudentId`.
    /// </summary>
    [Ajax.AjaxMethod]
    public String ShowPreviousDues(int courseid, int branchid, int semsterid, int sectionid,int yearId)
    {
        StringBuilder sb = new StringBuilder();
        dal = new NsCAPDAL.CAPAdminDAL();

        DataSet ds = dal.GetPreviousFeeDues(courseid, branchid, semsterid, sectionid, yearId);



        // Any failure of this test, including a null `DataSet`, produces the database error
        // message instead of the grid.
        if (ds != null && ds.Tables.Count > 1)
        {
            DataTable dtFees = ds.Tables[0];
            DataTable dtStudents = ds.Tables[1];
            DataTable dtDues = ds.Tables[2];

            if (dtFees.Rows.Count > 0)
            {
                if (dtStudents.Rows.Count > 0)
                {
                    // Parallel arrays indexed by fee column, filled once from the header pass so
                    // the student loop does not reread fee rows.
                    int _totalFees = dtFees.Rows.Count;
                    string revenueName;
                    double[] FeeAmount=new double[_totalFees];
                    int[] FeeTypeId = new int[_totalFees];
                    char[] arrAdmissionType = new char[_totalFees];
                    char[] arrEntryType = new char[_totalFees];

                    sb.Append("<div style='overflow:auto;width:780px'>");
                    sb.Append("<table class='popupTable' cellspacing='0' id='tblDues'>");
                    sb.Append("<tr class='gvHeaderStyle' align='left'><td><input type='checkbox' checked='checked' onclick=\"OnClickHeaderCheckBox('tblDues',0,this)\"/></td><td>Roll.No</td><td>Student Name</td>");

                    int i = 0;
                    
                    foreach(DataRow dr in dtFees.Rows)
                    {
                        FeeTypeId[i] = Convert.ToInt16(dr["FeeTypeId"]);
                        FeeAmount[i] = Convert.ToDouble(dr["Amount"]);
                        arrAdmissionType[i] = Convert.ToChar(dr["AdmissionType"]);
                        arrEntryType[i] = Convert.ToChar(dr["EntryType"]);

                        // The admission type code chooses the header suffix: 'A' adds none, and C,
                        // F, M, D and S add a bracketed label. Any other code leaves the raw code
                        // as the header text.
                        revenueName = dr["AdmissionType"].ToString();

                        if (revenueName == "A")
                            revenueName = dr["RevenueName"].ToString();
                        else if (revenueName == "C")
                            revenueName = dr["RevenueName"].ToString() + "<br/>(Convener)";
                        else if (revenueName == "F")
                            revenueName = dr["RevenueName"].ToString() + "<br/>(Free)";
                        else if (revenueName == "M")
                            revenueName = dr["RevenueName"].ToString() + "<br/>(Management)";
                        else if (revenueName == "D")
                            revenueName = dr["RevenueName"].ToString() + "</br>(Convener-Double)";
                        else if (revenueName == "S")
                            revenueName = dr["RevenueName"].ToString() + "</br>(Spot)";


                        // The header cell title carries the fee type id for that column.
                        sb.Append("<td align='right' title='" + FeeTypeId[i] + "'>" + revenueName + "<br/><input type='checkbox'/></td>");

                        i++;
                    }

                    sb.Append("</tr>");
                    int sl_no = 1;
                    int _studentId;
                    char _seatType;
                    double _amount;
                    DataRow[] drDues;
                    foreach (DataRow drStudent in dtStudents.Rows)
                    {
                        _studentId = Convert.ToInt32(drStudent["StudentId"]);
                        sb.Append("<tr align='left'>");
                        sb.Append("<td><input type='checkbox' checked='checked' title='"+_studentId+"' onclick=\"OnClickRowCheckBox('tblDues',0)\"/>" + sl_no + "</td>");
                        sb.Append("<td><input type='text' value='" + drStudent["RollNo"].ToString() + "' readonly='readonly' style='border-width:0;width:99%'/></td><td>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</td>");
                        _seatType = Convert.ToChar(drStudent["SeatType"]);

                        // Reuses `i` from the header loop as the fee column index.
                        for (i = 0; i < _totalFees; i++)
                        {
                            _amount = FeeAmount[i];

                            // A fee applies to a student when its admission type is 'A' or equals
                            // the student's `SeatType`. Other cells get an unlabelled text box
                            // titled 0.
                            if (arrAdmissionType[i] == 'A' || arrAdmissionType[i] == _seatType)
                            {
                                // Looks up a saved due for this student and fee. The cell title is
                                // its `SlNo`, or 0 when none exists.
                                drDues = dtDues.Select("StudentId=" + _studentId + " And FeeTypeId=" + FeeTypeId[i]);
                                if (drDues.Length > 0)
                                    sb.Append("<td align='right' title='" + drDues[0]["SlNo"].ToString() + "'>");
                                else
                                    sb.Append("<td align='right' title='0'>");

                                // The input title keeps the fee's standard amount, while the value
                                // shows the saved due when one exists. For example, a fee of 5000
                                // with a saved due of 3000 gives title 5000 and value 3000.
                                sb.Append("<input type='text' title='" + _amount + "'");
                                if (drDues.Length > 0)
                                    _amount = Convert.ToDouble(drDues[0]["Amount"]);

                                sb.Append("value='" + _amount + "' style='text-align:right;'/>");
                                sb.Append("</td>");
                            }
                            else
                                sb.Append("<td><input type='text'  title='0'/></td>");
                        }

                            
                        
                        sb.Append("</tr>");
                        sl_no++;
                    }
                    sb.Append("</table>");
                    sb.Append("</div>");
                    sb.Append("<br/><input type='button' value='Save' class='buttonStyle' onclick='_saveDues()'/>");
                }
                else
                    sb.Append("<span class='style24'>No students</span>");
            }
            else
                sb.Append("<span class='style24'>No fee types</span>");
        }
        else
            sb.Append("<span class='style24'>Sorry, database error !</span>");

        return sb.ToString();
    }

    /// <summary>
    /// Passes the arrays straight to the data layer, which takes `dueYear` as its second argument
    /// and returns its string result unchanged.
    /// </summary>
    [Ajax.AjaxMethod]
    public string SavePreviousDues(int[] arrStudentId, int[] arrFeeId, string[] arrAmount, int dueYear)
    {
        dal = new NsCAPDAL.CAPAdminDAL();

        return dal.SavePreviousDues(arrStudentId,dueYear, arrFeeId, arrAmount);
    }

    /// <summary>
    /// Returns an empty string when the course has no years. Otherwise it returns a select whose
    /// "-Select Year-" placeholder has no value attribute, followed by a Submit button that calls
    /// `OnGoClick`.
    /// </summary>
    [Ajax.AjaxMethod]
    public string FillYears(int courseId)
    {
        StringBuilder sb = new StringBuilder();
        DataTable dtYears = dal.GetYearsByCourseId(courseId);

        if (dtYears != null && dtYears.Rows.Count > 0)
        {
            sb.Append("Dues In Year&nbsp;:&nbsp;<select id='ddlDuesYear'><option>-Select Year-</option>");
            foreach (DataRow dr in dtYears.Rows)
            {
                sb.Append("<option value='"+ dr["YearId"].ToString() +"'>" + dr["YearName"].ToString() + "</option>");
            }
            sb.Append("</select>&nbsp;<input type='button' value='Submit' class='buttonStyle' onclick='OnGoClick()'/>");
        }
        
        return sb.ToString();
    }

    #endregion
}
