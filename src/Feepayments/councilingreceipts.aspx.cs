/*
 * Serves the counselling receipts fee page. Page_Load fills the course and batch lists. The
 * Ajax-registered methods return HTML fragments or status strings for client script to place in
 * the page. FillBranches builds the branch select for a course, ShowStudents lists students whose
 * commitment is not yet fully paid so amounts can be entered, and SavePayments turns the
 * comma-separated ids and amounts it gets back into a table for the data layer.
 * ShowCouncilingPayments lists stored payments with checkboxes and amount boxes numbered from 1,
 * and UpdateCouncilingPayments and DeleteCouncilingPayments take the chosen student ids and serial
 * numbers and send one batch of SQL text to the data layer.
 */
using System;
using System.Data;
using System.Globalization;

public partial class Feepayments_councilingreceipts : System.Web.UI.Page
{
    /// <summary>
    /// Data-access object. Page_Load sets it only on the first request, so every Ajax method below
    /// assigns a new instance before using it.
    /// </summary>
    private NsCAPDAL.CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // This sits outside the IsPostBack check, so the class is registered for Ajax on postbacks
        // as well as on the first load.
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_councilingreceipts));
        if (!IsPostBack)
        {
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            ddlCourse.DataTextField = "CourseName"; ddlCourse.DataValueField = "CourseId";
            // GetCourses(false) returns an indexable result, and its first element is bound. The
            // list shows CourseName and posts CourseId.
            ddlCourse.DataSource = objAdmin.GetCourses(false)[0];
            ddlCourse.DataBind();
            ddlCourse.Attributes.Add("onchange", "_fillBranches()");
            // The batch list holds the current year in Indian time and the three years before it,
            // newest first. For a year Y the items are Y, Y-1, Y-2 and Y-3.
            int currentYear = General.ConvertUTCTimeToIndianTime().Year;
            for (int i = 0; i < 4; i++)
            {
                ddlBatch.Items.Add(currentYear.ToString()); currentYear--;
            }            
            // Add Master body onload event
            System.Web.UI.HtmlControls.HtmlGenericControl objBody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
            // The master page may have no MasterBody control, so the onload hook is added only
            // when the lookup finds one.
            if (objBody != null)
            {
                objBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Method to get Branches by CourseId
    /// </summary>
    /// <param name="courseId"></param>
    [Ajax.AjaxMethod()]
    public string FillBranches(int courseId)
    {
        // Returns the whole select element as markup, with a '-Select-' option of value 0 first.
        // Picking a branch clears divStudents on the client.
        System.Text.StringBuilder sbBranch = new System.Text.StringBuilder();
        sbBranch.Append("<select id='ddlBranch' onchange=\"divStudents.innerHTML='';\">" +
            "<option value='0'>-Select-</option>");
        // A course id of 0 or less, as the placeholder sends, skips the database and returns a
        // select holding only '-Select-'.
        if (courseId > 0)
        {
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            DataTable dtBranches = objAdmin.GetBranches(courseId).Tables[0];
            foreach (DataRow dr in dtBranches.Rows)
            {
                // Branch names are HTML-encoded, while BranchId goes into the option value as it
                // comes from the table.
                sbBranch.Append("<option value='" + dr["BranchId"].ToString()
                    + "'>" + System.Web.HttpUtility.HtmlEncode(dr["Branch"].ToString()) + "</option>");
            }
        }
        sbBranch.Append("</select>");
        return sbBranch.ToString();
    }

    /// <summary>
    /// Method to get Students By Selection Criteria
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="batch"></param>
    /// <param name="branchId"></param>
    [Ajax.AjaxMethod()]
    public string ShowStudents(int courseId, int batch, int branchId)
    {
        System.Text.StringBuilder sbStudents = new System.Text.StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // A null table gives the error text and an empty one gives the 'No first year' message.
        // Otherwise a table with id tblStudents is built, and its header checkbox starts checked.
        DataTable dtStudents = objAdmin.GetCouncilingStudents(courseId, batch, branchId);
        if (dtStudents != null)
        {
            if (dtStudents.Rows.Count > 0)
            {
                sbStudents.Append("<table width='100%' class='popupTable' cellspacing='0' id='tblStudents'>");
                sbStudents.Append("<tr class='gvHeaderStyle' align='left'><td style='width:5%'>");
                sbStudents.Append("<input type='checkbox' checked='checked' onclick=\"OnClickHeaderCheckBox('tblStudents',0,this)\"/></td>");
                sbStudents.Append("<td style='width:15%'>Roll.No</td><td style='width:75%'>Name</td><td align='right'>Amount</td></tr>");
                int iAmount, iAmtTobePaid, iAmtPaid, iRemAmount;
                foreach (DataRow dr in dtStudents.Rows)
                {                    
                    // Convert.ToInt32 throws on DBNull, so CommitAmount, AmountPaid and Amount
                    // must have values in every row that reaches these lines.
                    iAmount = Convert.ToInt32(dr["CommitAmount"]);
                    iAmtPaid = Convert.ToInt32(dr["AmountPaid"]);
                    // A student is listed only when CommitAmount exceeds AmountPaid and the row's
                    // Amount is 0. For example, a commitment of 30000 with 12000 paid and Amount 0
                    // gives a row prefilled with 18000.
                    if (iAmount > iAmtPaid)
                    {
                        iAmtTobePaid = Convert.ToInt32(dr["Amount"].ToString());
                        if (iAmtTobePaid == 0)
                        {
                            iRemAmount = iAmount - iAmtPaid;
                            sbStudents.Append("<tr align='left'>");
                            // Every row starts checked. The checkbox title holds StudentId and its
                            // name holds the year id, so both ids sit beside the amount box of the
                            // same row.
                            sbStudents.Append("<td><input type='checkbox' onclick=\"OnClickRowCheckBox('tblStudents',0)\" checked='checked' title='"
                                + dr["StudentId"].ToString() + "' name='" + dr["yearid"].ToString() + "'></td>");
                            sbStudents.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                            sbStudents.Append("<td>" + System.Web.HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                            sbStudents.Append("<td align='right'><input type='text' style='text-align:right' value='"
                                + (iRemAmount > 0 ? iRemAmount.ToString() : "") + "' style='width:95%'/></td></tr>");
                            sbStudents.Append("</tr>");
                        }
                    }
                }
                sbStudents.Append("</table>");
            }
            else
            {
                sbStudents.Append("No first year tution fee amount for batch " + batch);
            }
        }
        else
        {
            sbStudents.Append("Error when getting data");
        }
        return sbStudents.ToString();
    }

    /// <summary>
    /// Method to Save Councilng Payments   
    /// </summary>
    /// <param name="ddNo"></param>
    /// <param name="ddDate"></param>
    /// <param name="bankName"></param>
    /// <param name="strStudentIds"></param>
    /// <param name="strAmounts"></param>
    /// <param name="Batch"></param>
    /// <param name="strYearIds"></param>
    [Ajax.AjaxMethod()]
    public string SavePayments(int serialNo,string ddNo, string ddDate,string recDate ,string bankName, 
        string strStudentIds, string strAmounts, int Batch, string strYearIds)
    {
        // Both dates pass through General.DateConversion, and only the converted strings reach the
        // data layer.
        ddDate = General.DateConversion(ddDate);
        recDate = General.DateConversion(recDate);
        
        // GetData  to be saved
        DataTable dtPayment = new DataTable();
        // SerialNo, StudentId and Amount are typed Int32, and YearId and RevenueId are byte. The
        // string parts assigned below are converted when stored, and a part that is not a number
        // in range throws.
        dtPayment.Columns.Add("SerialNo", Type.GetType("System.Int32"));
        dtPayment.Columns.Add("StudentId", Type.GetType("System.Int32"));
        dtPayment.Columns.Add("Amount", Type.GetType("System.Int32"));        
        dtPayment.Columns.Add("YearId", typeof(byte));
        dtPayment.Columns.Add("RevenueId", typeof(byte));
        // The three lists are matched by position: part i of each belongs to the same student.
        string[] arrStudentIds = strStudentIds.Split(',');
        string[] arrAmount = strAmounts.Split(',');
        string[] arrYearIds = strYearIds.Split(',');
        DataRow dr;
        // Adding data to datatable
        for (int i = 0; i < arrStudentIds.Length - 1; i++)
        {
            // The loop stops one short of the split length, so the last part is never stored. For
            // "5,7," the split gives "5", "7" and "", and two rows are added.
            dr = dtPayment.NewRow();
            dr["SerialNo"] = serialNo;
            dr["StudentId"] = arrStudentIds[i];
            dr["Amount"] = arrAmount[i];
            dr["YearId"] = arrYearIds[i];
            // Every row gets RevenueId 10 and the same serialNo that was passed in.
            dr["RevenueId"] = 10;            
            dtPayment.Rows.Add(dr);
        }
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The first argument is always 0 here, and serialNo reaches the data layer only through
        // the rows. The returned string goes straight back to the client.
        return objAdmin.SaveCouncilingPayments(0,ddNo, ddDate,recDate,bankName, dtPayment, Batch);
    }

    /// <summary>
    /// Method to Get Stored Payments
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="batch"></param>
    /// <param name="branchId"></param>
    [Ajax.AjaxMethod()]
    public string ShowCouncilingPayments(int courseId, int batch, int branchId)
    {
        System.Text.StringBuilder sbStored = new System.Text.StringBuilder();        
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // Argument order differs from ShowStudents: batch comes first, then course and branch.
        DataSet dsStoredData = objAdmin.GetCouncilingPayments(batch, courseId, branchId);
        if (dsStoredData != null)
        {
            // The result must hold exactly two tables, and only the second is shown. Any other
            // table count gives the database error text.
            if (dsStoredData.Tables.Count == 2)
            {
                DataTable dtStored = dsStoredData.Tables[1];
                if (dtStored.Rows.Count > 0)
                {
                    sbStored.Append("<table width='100%' class='popupTable' cellspacing='0' id='tblStudents'>");
                    sbStored.Append("<tr class='gvHeaderStyle' align='left'>");
                    sbStored.Append("<td>Sl.No</td><td><input type='checkbox' onclick='_onHeadCheckClick(this)'/></td><td>Roll.No</td><td>Student Name</td><td align='right'>Amount</td></tr>");
                    int iSlNo = 1; double dAmt;
                    foreach (DataRow dr in dtStored.Rows)
                    {
                        dAmt = Convert.ToDouble(dr["Amount"]);
                        sbStored.Append("<tr align='left'>");
                        sbStored.Append("<td>" + iSlNo + "</td>");
                       // SerialNo is kept in the checkbox cell's title and StudentId in the roll
                       // number cell's title. Ids chkE_n and txtE_n count up from 1, so row n
                       // pairs chkE_n with txtE_n.
                       sbStored.Append("<td title='" + dr["SerialNo"].ToString() + "'><input type='checkbox' id='chkE_" + iSlNo.ToString() +
                            "' onclick='_onItemCheckClick(this)'/></td>");
                        sbStored.Append("<td title='" + dr["StudentId"].ToString() + "'>" + System.Web.HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td><td>" + System.Web.HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                        // The amount box starts disabled, and its title keeps the stored value.
                        // Both use two decimals, so 1500 shows as 1500.00.
                        sbStored.Append("<td align='right'><input type='text' id='txtE_" + iSlNo.ToString() +
                            "' value='" + dAmt.ToString("0.00") + "' disabled='disabled' " +
                            "title='" + dAmt.ToString("0.00") + "'/></td>");
                        sbStored.Append("</tr>");
                        iSlNo++;
                    }
                    sbStored.Append("</table>");
                    // Both buttons call _onUpdateDeleteClick, with 'U' for update and 'D' for
                    // delete.
                    sbStored.Append("<br/><input type='button' value='Update' class='buttonStyle' onclick=\"_onUpdateDeleteClick('U')\"/>");
                    sbStored.Append("&nbsp;<input type='button' value='Delete' class='buttonStyle' onclick=\"_onUpdateDeleteClick('D')\"/>");

                }
                else
                {
                    sbStored.Append("<span class='style24'>No data found</span>");
                }
            }
            else
            {
                sbStored.Append("<span class='style24'>Sorry, database error !");
            }
        }
        else
        {
            sbStored.Append("<span class='style24'>Sorry, database error !");
        }
        return sbStored.ToString();
    }

    /// <summary>
    /// Method to Update Payment details
    /// </summary>
    /// <param name="arrStudentId"></param>
    /// <param name="arrSlNo"></param>
    /// <param name="amount"></param>
    [Ajax.AjaxMethod()]
    public string UpdateCouncilingPayments(int[] arrStudentId, int[] arrSlNo, string[] amount)
    {
        System.Text.StringBuilder sbUpdate = new System.Text.StringBuilder();
        decimal dAmount;
        // The arrays are read at the same index, so amount and arrSlNo need at least as many items
        // as arrStudentId.
        for (int j = 0; j < arrStudentId.Length; j++)
        {
            // Amounts are parsed with the invariant culture and NumberStyles.Number, so a dot is
            // the decimal separator and "1,500.50" is accepted. The first amount that fails
            // returns 'Invalid amount' before anything is sent.
            if (!decimal.TryParse(amount[j], NumberStyles.Number, CultureInfo.InvariantCulture, out dAmount))
            {
                return "Invalid amount";
            }
            // Each index adds one space-prefixed UPDATE to a single text batch. Amount 1500.5 for
            // student 7 and serial 3 adds Set Amount=1500.5 Where StudentId=7 And SerialNo=3.
            sbUpdate.Append(" Update tblCouncilingPaymentDetails Set Amount=" + dAmount.ToString(CultureInfo.InvariantCulture) + " Where StudentId=" +
                arrStudentId[j] + " And SerialNo=" + arrSlNo[j]);
        }
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // An empty student array sends an empty string. The data layer's reply is returned as it
        // is.
        return objAdmin.UpdateDeleteCouncilingPayments(sbUpdate.ToString());
    }

    /// <summary>
    /// Method to Delete Payment details
    /// </summary>
    /// <param name="arrStudentId"></param>
    /// <param name="arrSlNo"></param>
    [Ajax.AjaxMethod()]
    public string DeleteCouncilingPayments(int[] arrStudentId, int[] arrSlNo)
    {
        System.Text.StringBuilder sbDelete = new System.Text.StringBuilder();
        for (int j = 0; j < arrStudentId.Length; j++)
        {
            // Each pair adds one space-prefixed DELETE keyed on StudentId and SerialNo, and all of
            // them go in one call.
            sbDelete.Append(@" Delete From tblCouncilingPaymentDetails Where StudentId=" + arrStudentId[j] + " And SerialNo=" + arrSlNo[j]);
        }
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        return objAdmin.UpdateDeleteCouncilingPayments(sbDelete.ToString());        
    }

}
