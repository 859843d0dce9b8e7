/*
 * Lets an operator look up one student by roll number and view, add, edit or delete that student's
 * fee lines year by year. ShowStudentFees reads three tables from GetStudentFeesToAdjust: years,
 * the student and fee lines. It renders a details card, then a link list and one fee table per
 * year, and the caller's flags decide which controls appear. ShowRevenueHeads supplies the
 * fee-type dropdown. InsertUpdateFee and DeleteStudentFee write changes and return "SE" when the
 * session has no UserId. Each data method stores a new CAPAdminDAL in objAdmin before use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Text;
using System.Security.Cryptography;
using Ajax;

public partial class Feepayments_setstudentfee : System.Web.UI.Page
{
    /// <summary>
    /// Reassigned at the start of each data method, so no call relies on a connection object left
    /// by another.
    /// </summary>
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request so the Ajax library can emit client proxies for the [AjaxMethod]
        // members.
        Utility.RegisterTypeForAjax(typeof(Feepayments_setstudentfee));
        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                // Makes the browser run _onBodyLoad once the page loads; a missing MasterBody
                // control skips this step.
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ShowStudentFees(string rollNo,bool allowNew,bool allowEdit,bool allowDelete)
    {
        StringBuilder strBuilder = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Table order is fixed: 0 holds the years, 1 the student and 2 the fee lines. A null set
        // shows the invalid-roll message.
        DataSet ds = objAdmin.GetStudentFeesToAdjust(rollNo);
        if (ds != null)
        {
            DataTable dtYears = ds.Tables[0];
            DataTable dtStudents = ds.Tables[1];
            DataTable dtStudentFees = ds.Tables[2];
            // A non-null set must carry the student in the first row of table 1; an empty student
            // table throws here.
            DataRow drStudent = dtStudents.Rows[0];
            General objGenral = new General();
            // The student id goes into the table's name attribute, where client script can read it
            // back.
            strBuilder.Append("<center><table width='80%' class='popupTable' cellspacing='0' id='tblStudent' name='" + drStudent["studentid"].ToString() + "'>");
            strBuilder.Append("<tr class='gvHeaderStyle'><td align='left' colspan='4'>Student Details</td></tr>");
            strBuilder.Append("<tr><td align='right'>Roll.No</td><td>:</td><td align='left'>" + rollNo + "</td>");
            // The photo cell spans the first four detail rows; its path comes from
            // General.RetunStudentPhotoPath using the roll number and student id.
            strBuilder.Append("<td rowspan='4' valign='middle' align='center'><img src='" + objGenral.RetunStudentPhotoPath(rollNo, drStudent["Studentid"].ToString()) + "' width='100' height='100'/></td>");
            strBuilder.Append("</tr>");
            strBuilder.Append("<tr><td style='width:25%' align='right'>Name</td><td style='width:1%'>:</td><td align='left'>" + drStudent["StudentName"].ToString() + "</td></tr>");
            strBuilder.Append("<tr><td align='right'>Course</td><td>:</td><td align='left'>" + drStudent["Course"].ToString() + "</td></tr>");
            strBuilder.Append("<tr><td align='right'>Semester</td><td>:</td><td align='left'>" + drStudent["Semester"].ToString() + "</td></tr>");
            // The Branch row is left out when the value is empty, and the Halt row below is left
            // out when it is blank after trimming.
            if (drStudent["Branch"].ToString() != "")
            {
                strBuilder.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'>" + drStudent["Branch"].ToString() + "</td></tr>");
            }
            strBuilder.Append("<tr><td align='right'>Seat Type</td><td>:</td><td align='left'>" + drStudent["seattype"].ToString() + "</td></tr>");
            // Case-insensitive match on "true", so a boolean True shows Yes and any other value,
            // including DBNull, shows No.
            strBuilder.Append("<tr><td align='right'>Scholarship</td><td>:</td><td align='left'>" + (drStudent["scholarship"].ToString().ToLower() == "true" ? "Yes" : "No") + "</td></tr>");
            if (drStudent["halt"].ToString().Trim() != string.Empty)
            {
                strBuilder.Append("<tr><td align='right'>Halt</td><td>:</td><td align='left'>" + drStudent["halt"].ToString() + "</td></tr>");
            }
            strBuilder.Append("</table><br/>");
            strBuilder.Append("<div id='div_yearfees'>");
            // Each link targets #year{yearid}, which matches the id of the per-year div built in
            // the next loop, so both loops must use the same yearid.
            strBuilder.Append("<ul>");
            foreach (DataRow dr in dtYears.Rows)
            {
                strBuilder.Append("<li><a href='#year" + dr["yearid"].ToString() + "'>" + dr["yearname"].ToString() + "</a></li>");
            }
            strBuilder.Append("</ul>");
            foreach (DataRow dr in dtYears.Rows)
            {
                Int16 yearId = Convert.ToInt16(dr["YearId"]);
                // The numeric filter picks that year's fee lines from table 2; yearId 2, for
                // example, gives "YearId=2".
                DataRow[] drs = dtStudentFees.Select("YearId=" + yearId);
                strBuilder.Append("<div id='year" + dr["yearid"].ToString() + "'>");
                strBuilder.Append("<table width='95%' class='popupTable' name='tblyear' cellspacing='0' id='tbl" + yearId + "'>");
                // A hidden header row keeps the year name inside each year's table.
                strBuilder.Append("<tr class='gvHeaderStyle' style='display:none'><td align='left' colspan='9'>" + dr["YearName"].ToString() + "</td></tr>");
                strBuilder.Append("<tr align='left' class='gvHeaderStyle'>");
                strBuilder.Append("<td>Fee Type</td>");
                strBuilder.Append("<td align='right'>Fee<br/>Amount</td>");
                strBuilder.Append("<td align='right'>Payable<br/>Amount</td>");
                strBuilder.Append("<td align='right'>Paid</td>");                
                strBuilder.Append("<td>Due Date</br>dd/MM/yyyy</td>");
                strBuilder.Append("<td>Permission</br>dd/MM/yyyy</td>");
                strBuilder.Append("<td>Remarks</td>");
                strBuilder.Append("<td></td>");
                strBuilder.Append("<td></td>");
                strBuilder.Append("</tr>");
                foreach (DataRow dr1 in drs)
                {
                    // The row's name attribute carries acadamicyear for client script.
                    strBuilder.Append("<tr name='"+dr1["acadamicyear"].ToString()+"'>");
                    strBuilder.Append("<td align='left'>" + dr1["FeeType"].ToString() + "</td>");
                    strBuilder.Append("<td align='right'>" + string.Format("{0:0.00}", dr1["actualamount"]) + "</td>");
                    // The cell shows Amount, and its name keeps ramount. "{0:0.00}" keeps the
                    // zero, so 0 renders as "0.00" and 1500 as "1500.00".
                    strBuilder.Append("<td align='right' name='" + string .Format("{0:0.00}", dr1["ramount"])+ "'>" + string.Format("{0:0.00}", dr1["Amount"]) + "</td>");
                    strBuilder.Append("<td align='right'>" + string.Format("{0:0.00}", dr1["AmountPaid"]) + "</td>");                    
                    // When a permission date exists, Permission fills the first date column and
                    // DueDate the second; otherwise DueDate comes first and the empty Permission
                    // second.
                    if (dr1["Permission"].ToString() != string.Empty)
                    {
                        strBuilder.Append("<td align='left'>" + dr1["Permission"].ToString() + "</td>");
                        strBuilder.Append("<td align='left'>" + dr1["DueDate"].ToString() + "</td>");
                    }
                    else
                    {
                        strBuilder.Append("<td align='left'>" + dr1["DueDate"].ToString() + "</td>");
                        strBuilder.Append("<td align='left'>" + dr1["Permission"].ToString() + "</td>");
                    }
                    strBuilder.Append("<td align='left'>" + dr1["Remarks"].ToString() + "</td>");                   
                    if (allowEdit)
                    {
                        // The edit handler receives the clicked element, yearId, the line's SlNo
                        // and revenueid.
                        strBuilder.Append("<td class='spanLink' ><div class='editimage' onclick=\"_onStudentFeeEditClick(this," + yearId + "," + dr1["SlNo"].ToString() + "," + dr1["revenueid"].ToString() + ")\"></div></td>");
                    }
                    else
                    {
                        strBuilder.Append("<td>&nbsp;</td>");
                    }
                    if (allowDelete)
                    {
                        // The delete handler receives SlNo, revenueid and yearId for the line.
                        strBuilder.Append("<td ><div class='deleteimage' onclick=\"_deleteStudentFee(" + dr1["SlNo"].ToString() + "," + dr1["revenueid"].ToString() + "," + yearId + ")\"></div></td>");
                    }
                    else
                    {
                        strBuilder.Append("<td>&nbsp;</td>");
                    }
                    strBuilder.Append("</tr>");
                }
                // With allowNew set, each year's table ends with an Add New Fee button that passes
                // that yearId.
                if (allowNew)
                {
                    strBuilder.Append("<tr>");
                    strBuilder.Append("<td colspan='7'><input type='button' class='newbuttonStyle' onclick=\"onAddNewFeeClick(" + yearId + ")\" value='Add New Fee'/></td>");
                    strBuilder.Append("</tr>");
                }
                strBuilder.Append("</table>");
                strBuilder.Append("</div>");
            }
            strBuilder.Append("</div>");
            strBuilder.Append("</center>");
        }
        else
        {
            strBuilder.Append("<span class='style24'>Invalid roll number/ database error !</span>");
        }
        return strBuilder.ToString();
    }
    [AjaxMethod]
    public string ShowRevenueHeads()
    {
        General objGen = new General();
        string strResul = objGen.ShowRevenueHeads();
        // Relabels the shared markup's "-All-" entry as "-Select-"; markup without that text
        // passes through unchanged.
        strResul = strResul.Replace("-All-", "-Select-");
        return strResul;
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string InsertUpdateFee(int slNo, int revenueId, double amount, int yearId, int studentId, string rollNo, string dueDate, string permission, string remarks, bool isDetained, int acadamicyear, double reimburse, string adjustmenttype,double actualamount)
    {
        if (Session["UserId"] != null)
        {
            // slNo 0 means insert ('I'); any other value updates that existing record ('U').
            char flag = slNo == 0 ? 'I' : 'U';
            Int16 userId = Convert.ToInt16(Session["UserId"]);
            // Empty date strings are passed on empty; only non-empty ones go through
            // General.DateConversion.
            if (dueDate != string.Empty)
            {
                dueDate = General.DateConversion(dueDate);
            }
            if (permission != string.Empty)
            {
                permission = General.DateConversion(permission);
            }
            objAdmin = new CAPAdminDAL();
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 1500.75 becomes
            // 1501, 1500.5 becomes 1500 and 1501.5 becomes 1502. adjustmenttype must be a single
            // character.
            return objAdmin.InsertUpdateStudentFee(flag, slNo, studentId, rollNo, revenueId, yearId, Convert.ToInt32(amount), dueDate, permission, remarks, isDetained, userId, acadamicyear, Convert.ToInt32(reimburse), char.Parse(adjustmenttype), Convert.ToInt32(actualamount));
        }
        // Returned when the session has no UserId; nothing is written.
        return "SE";
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string DeleteStudentFee(int slNo, int studentid, int revenueid, int yearid)
    {
        if (Session["UserId"] != null)
        {
            objAdmin = new CAPAdminDAL();
            // Same column layout as the per-student delete table in the fee-adjustment page, here
            // with a single row.
            DataTable dt = new DataTable();
            dt.Columns.Add("studentid", typeof(Int32));
            dt.Columns.Add("revenueid", typeof(byte));
            dt.Columns.Add("yearid", typeof(byte));
            dt.Columns.Add("transactiontype", typeof(char));
            dt.Columns.Add("transactionby", typeof(Int16));
            dt.Columns.Add("transactiondate", typeof(DateTime));
            DataRow dr = dt.NewRow();
            dr["studentid"] = studentid;
            dr["revenueid"] = revenueid;
            dr["yearid"] = yearid;
            dr["transactiontype"] = "D";
            dr["transactionby"] = Session["UserId"];
            dr["transactiondate"] = General.ConvertUTCTimeToIndianTime();
            dt.Rows.Add(dr);
            // The single slNo becomes a comma-terminated list, so 42 is sent as "42,", in the same
            // call that DeleteFees makes with many records.
            return objAdmin.DeleteStudentFeesDues(slNo.ToString() + ",", dt);
        }
        else
        {
            return "SE";
        }
    }
}
