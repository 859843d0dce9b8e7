/*
 * Drives a fee adjustment screen whose script calls these Ajax methods in sequence. FillYears
 * fills a year list that triggers the fee type list. ShowFeeTypes fills a fee list, and
 * ShowStudents renders one row per student with the amount, due date and remarks for the chosen
 * fee. UpdateFees and DeleteFees take the rows the script collects from that grid. Both check the
 * session user first and return "SE" when there is none. They hand the work to the data layer and
 * return its reply string unchanged.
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
using Ajax;

public partial class Feepayments_feeadjustments : System.Web.UI.Page
{
    /// <summary>
    /// Created anew inside each Ajax method rather than once per page, because those calls do not
    /// go through Page_Load.
    /// </summary>
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so the Ajax proxies are always
        // emitted for the page.
        Utility.RegisterTypeForAjax(typeof(Feepayments_feeadjustments));
        if (!IsPostBack)
        {
            // On first load the master page body is told to call _onBodyLoad, and the course
            // selector is wired to _fillYears. This starts the year, fee type and student chain.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
            CourseBranchSemester1.CourseMethods = "_fillYears()";
        }
    }
    [AjaxMethod]
    public string FillSeatTypes()
    {
        return General.FillSeatTypesDropDown("_onSeatTypeChange()");
    }
    [AjaxMethod]
    public string ShowFeeTypes(int CourseId,int yearId,int seatType,int batch)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder strBuilder = new StringBuilder();
        // A null table is treated as no fee types and yields a list holding only the -Select-
        // option.
        DataTable dt = objAdmin.GetFeeTypesByYear(CourseId, yearId,seatType,batch);
        // Changing the fee clears the student grid so stale rows are never shown against a new
        // fee.
        strBuilder.Append("<select id='ddlFees' onchange=\"$('#divStudents').html('');ResizeIFrame();\"><option value='0'>-Select-</option>");
        if (dt != null)
        {
            // ToTable with distinct set to true collapses repeated RevenueId and FeeName pairs.
            // For example, three rows for one revenue give a single option.
            DataTable dtRevenues = dt.DefaultView.ToTable(true, "RevenueId", "FeeName");
            foreach (DataRow dr in dtRevenues.Rows)
            {
                strBuilder.Append("<option value='" + dr["RevenueId"].ToString() + "'>" + dr["FeeName"].ToString() + "</option>");
            }
        }
        strBuilder.Append("</select>");
        return strBuilder.ToString();
  }    
    
    [AjaxMethod]
    public string ShowStudents(int branchId,int semesterId,int section,int feeTypeId,int seatType,string feeAmount,bool allowEdit,bool allowDelete,int yearId)
    {
        StringBuilder strBuilder = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // A null table leads to the database error message, and an empty table leads to the
        // fee-type-not-set message. Only a non-empty table renders the grid.
        DataTable dtStudents = objAdmin.GetStudentFees(branchId, semesterId, section, feeTypeId, seatType, yearId);
        if (dtStudents != null)
        {
            if (dtStudents.Rows.Count > 0)
            {
                strBuilder.Append("<table width='95%' class='gvStyle' cellpadding='2' cellspacing='0'>");
                strBuilder.Append("<tr>");                
                // The checked radio value, C for concession or A for adjustment, is what the
                // script is expected to send as the adjustmenttype for UpdateFees.
                strBuilder.Append("<td style='width:50%' align='right'><input type='radio' id='radconcession' name='radtype' value='C' checked='checked'/>Concession</td>");
                strBuilder.Append("<td style='width:50%' align='left'><input type='radio' id='radadjust' name='radtype' value='A'/>Adjustment</td>");
                strBuilder.Append("</tr>");
                strBuilder.Append("</table>");
                strBuilder.Append("<table width='95%' class='popupTable' cellpadding='2' cellspacing='0' id='tblStudents'>");

                strBuilder.Append("<tr align='left' class='gvHeaderStyle'>");
                strBuilder.Append("<td style='width:3%'>S.No</td><td style='width:5%'><input type='checkbox' onclick=\"_onHeadCheckBoxClick(this)\"/></td><td style='width:15%'>Roll.No</td><td style='width:35%'>Student Name</td><td align='right' style='width:10%'>Amount</td><td align='left' style='width:10%'>Due.Date<br/>dd/MM/yyyy</td><td align='left'>Remarks</td>");
                strBuilder.Append("</tr>");
                int i = 1;
                double amount;
                foreach (DataRow dr in dtStudents.Rows)
                {
                    strBuilder.Append("<tr align='left'>");
                    strBuilder.Append("<td>" + i + "</td>");
                    // Row indexes start at 1 and link chk_, txt_, txtDate_ and txtRemarks_ for the
                    // same student. The checkbox title holds the fee's SlNo and its value holds
                    // the student id.
                    strBuilder.Append("<td><input type='checkbox' id='chk_" + i + "' title='" + dr["SlNo"].ToString() + "' onclick='_onCheckBoxClick(this)' value='" + dr["studentid"].ToString() + "'></td>");
                    strBuilder.Append("<td >" + dr["RollNo"].ToString() + "</td>");
                    strBuilder.Append("<td >" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    amount = Convert.ToDouble(dr["Amount"]);
                    // The "#.00" format always shows two decimals but drops a leading zero. So
                    // 1500 becomes "1500.00" and 0.5 becomes ".50". The same text is kept in the
                    // title next to the editable value.
                    strBuilder.Append("<td align='right'><input type='text' id='txt_" + i + "' value='" + amount.ToString("#.00") + "' style='text-align:right;width:95%' disabled='disabled' title='" + amount.ToString("#.00") + "'/></td>");
                    // All inputs start disabled; the script's checkbox handlers decide when they
                    // can be edited.
                    strBuilder.Append("<td align='left'><input type='text' disabled='disabled' style='width:75%' id='txtDate_" + i + "' value='" + dr["DueDate"].ToString() + "' title='" + dr["DueDate"].ToString() + "'/></td>");
                    strBuilder.Append("<td align='left'><input type='text' disabled='disabled' maxlength='100' id='txtRemarks_" + i + "' value='" + HttpUtility.HtmlEncode(dr["Remarks"].ToString()) + "'/></td>");
                    strBuilder.Append("</tr>");
                    i++;
                }
                strBuilder.Append("</table>");
                strBuilder.Append("<table>");
                strBuilder.Append("<tr>");
                // The Update and Delete buttons appear only when the caller's flags allow them.
                // Cancel is always shown and clears the grid.
                if (allowEdit)
                {
                    strBuilder.Append("<td align='left'><input type='button' value='Update' class='newbuttonStyle' onclick='_onUpdate()'/></td>");
                }
                if (allowDelete)
                {
                    strBuilder.Append("<td align='left'><input type='button' value='Delete' class='newbuttonStyle' onclick='_onDeleteClick()' class='buttonStyle'></td>");
                }
                strBuilder.Append("<td align='left'><input type='button' value='Cancel' class='newbuttonStyle' onclick=\"$('#divStudents').html('');ResizeIFrame();\"/></td>");
                strBuilder.Append("</tr>");
                strBuilder.Append("</table>");
            }
            else
            {
                strBuilder.Append("<span class='style24'>Fee type not set to selected criteria</span>");
            }
        }
        else
        {
            strBuilder.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return strBuilder.ToString();
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string UpdateFees(string strNos,string strAmounts,string strDates,string strRemarks,string adjustmenttype)
    {
        objAdmin = new CAPAdminDAL();
        int userId = 0;
        // A missing session leaves userId at 0, and the Int16 conversion limits ids to 32767.
        if (Session["UserId"] != null)
        {
            userId = Convert.ToInt16(Session["UserId"]);
        }
        if (userId > 0)
        {

         // adjustmenttype must be exactly one character, or char.Parse throws. The number, amount,
         // date and remark strings are passed through unparsed for the data layer to split.
         return objAdmin.UpdateStudentFees(strNos, strAmounts, strDates, strRemarks, userId,char.Parse(adjustmenttype));
        }
        else
        {
            return "SE";
        }
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string DeleteFees(string strSlNos, int revenueid, int yearid, int[] arrstudentid)
    {
        // Returns "SE" before any work when no user is in session, the same code UpdateFees uses.
        if (Session["UserId"] == null)
        {
            return "SE";
        }
        objAdmin = new CAPAdminDAL();
        // Builds one transaction row per selected student to send along with the SlNo list. The
        // column types are fixed, so yearid must fit in a byte and the session UserId in an Int16.
        DataTable dt = new DataTable();
        dt.Columns.Add("studentid", typeof(Int32));
        dt.Columns.Add("revenueid", typeof(Int32));
        dt.Columns.Add("yearid", typeof(byte));
        dt.Columns.Add("transactiontype", typeof(char));
        dt.Columns.Add("transactionby", typeof(Int16));
        dt.Columns.Add("transactiondate", typeof(DateTime));
        // An empty student array produces an empty table, which is still passed on together with
        // strSlNos.
        for (int i = 0; i < arrstudentid.Length; i++)
        {
            DataRow dr = dt.NewRow();
            dr["studentid"] = arrstudentid[i];
            dr["revenueid"] = revenueid;
            dr["yearid"] = yearid;
            // Every row is marked as a D transaction and stamped with the same revenue, year,
            // acting user and converted time.
            dr["transactiontype"] = "D";
            dr["transactionby"] = Session["UserId"];
            dr["transactiondate"] = General.ConvertUTCTimeToIndianTime();
            dt.Rows.Add(dr);
        }
        return objAdmin.DeleteStudentFeesDues(strSlNos,dt);
    }
    
    [AjaxMethod]
    public string FillYears(int courseId)
    {
        StringBuilder strBuilder = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // The true flag is passed straight through to GetYearsByCourseId, and a null result gives
        // a list with only the placeholder.
        DataTable dt = objAdmin.GetYearsByCourseId(courseId,true);
        strBuilder.Append("<select id='ddlYear' onchange='_fillFeeTypes()'><option value='0'>-Select Year-</option>");
        if (dt != null)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Each option carries its batch in the title and uses YearId as its value.
                // Choosing a year calls _fillFeeTypes.
                strBuilder.Append("<option value='"+dr["YearId"].ToString()+"' title='"+dr["Batch"].ToString()+"'>" + dr["YearName"].ToString() + "</option>");
            }
        }
        strBuilder.Append("</select>");
        return strBuilder.ToString();
    }
    
}
