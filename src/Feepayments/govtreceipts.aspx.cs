/*
 * Records government fee receipts against students from one web page. Page_Load fills the category
 * and bank drop-downs once. The Ajax-registered methods serve client script: ShowStudents builds
 * an entry grid, SaveReceipts stores the values posted back from it, ShowReceipts lists saved
 * receipts, and ShowReceiptDetails, UpdateReceipts and the two delete methods work on the receipt
 * chosen there. Every method that writes data first checks for a UserId in session and returns
 * "SE" without one. Each method gives objAdmin a new CAPAdminDAL before using it, so the field
 * carries nothing from one call to the next.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public class Feepayments_govtreceipts : System.Web.UI.Page
{
    protected DropDownList ddlCategory;
    protected DropDownList ddlBank;
    /// <summary>
    /// Data-access object for all reads and writes. It is created again inside every method, never
    /// shared.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the generated client proxies for the
        // [Ajax.AjaxMethod] methods are always on the page.
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_govtreceipts));
        if (!IsPostBack)
        {
            // Puts an onload handler on the master page's body so the page script runs at startup.
            // The null check skips this if the master has no MasterBody control.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }

            objAdmin = new NsCAPDAL.CAPAdminDAL();
            DataTable dt = objAdmin.GetCastes();
            // Inserting at index 0 makes "-All-" the first and default option, with value 0.
            DataRow dr = dt.NewRow();
            dr["CasteId"] = 0;
            dr["CasteName"] = "-All-";
            dt.Rows.InsertAt(dr, 0);
            ddlCategory.DataTextField = "CasteName";
            ddlCategory.DataValueField = "CasteId";
            ddlCategory.DataSource = dt;
            ddlCategory.DataBind();

            dt = objAdmin.GetBanks();
            // Placeholder bank with value 0 heads the list, so an unchosen bank posts 0.
            dr = dt.NewRow();
            dr["BankId"] = 0;
            dr["BankName"] = "-Select-";
            dt.Rows.InsertAt(dr, 0);
            ddlBank.DataTextField = "BankName";
            ddlBank.DataValueField = "BankId";
            ddlBank.DataSource = dt;
            ddlBank.DataBind();
        }
    }
    /// <summary>
    /// Returns an empty string when the data layer gives no dataset or no student rows, so the
    /// client gets nothing to render.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowStudents(int CourseId, int BranchId, int SemesterId, string category, int batch)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = objAdmin.GetScholarshipStudents(CourseId, BranchId, SemesterId, true, category, 'O', batch);
        DataTable dtStudents = null;
        if (ds != null)
        {
            dtStudents = ds.Tables[0];
        }

        if (dtStudents != null && dtStudents.Rows.Count > 0)
        {
            // Table 2 of the same dataset holds the year options. Once students exist, the dataset
            // must have at least three tables or this index throws.
            DataTable dtFees = ds.Tables[2];

            StringBuilder sb1 = new StringBuilder();

            sb.Append("<table width='96%' class='popupTable' cellspacing='0' id='tblStudents'>");
            sb.Append("<tr class='gvHeaderStyle'><td style='width:5%'>Sl.No</td>");
            sb.Append("<td style='width:8%'><input type='checkbox' id='chkHead' checked='checked' onclick=\"OnClickHeaderCheckBox('tblStudents',1,this)\"/></td>");
            sb.Append("<td style='width:10%' align='left'>Roll.No</td>");
            sb.Append("<td style='width:30%' align='left'>Student Name</td>");
            sb.Append("<td style='width:10%' align='left'>Category</td>");
            sb.Append("<td style='width:15%' align='left'>Amount For</td>");
            sb.Append("<td style='width:10%' align='right'>Amount</td>");
            sb.Append("<td style='width:5%' align='center'><span class='spanLink' onclick='_onAddClick()'>Add</span></td>");
            sb.Append("<td style='width:5%' align='right'></td>");
            sb.Append("</tr>");

            // sno numbers the rows and keys their controls. For example, the third student gets
            // checkbox chk3, select ddlYear3 and textbox txt3, which script can pair by that
            // number.
            int sno = 1;
            foreach (DataRow dr in dtStudents.Rows)
            {
                sb.Append("<tr>");
                sb.Append("<td>" + sno + "</td>");
                // The StudentId is kept in the checkbox title rather than shown, so script reads
                // it from there when saving.
                sb.Append("<td><input type='checkbox' id='chk" + sno + "' checked='checked' title='" + dr["StudentId"].ToString() + "' onclick='_onCheckBoxClick(this)'/></td>");
                sb.Append("<td align='left' title='" + HttpUtility.HtmlEncode(dr["SeatType"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["Caste"].ToString()) + "</td>");

                sb1 = new StringBuilder();
                sb1.Append("<select id='ddlYear" +sno.ToString()+ "'>");
                // Every student row repeats the same year list from dtFees, each option with the
                // fixed title '0' and name '10'.
                foreach (DataRow dr1 in dtFees.Rows)
                {
                    sb1.Append("<option value='"+dr1["YearId"].ToString()+"' title='0' name='10'>"+dr1["YearName"].ToString()+"</option>");
                }
                sb1.Append("</select>");
                sb.Append("<td align='left'>" + sb1.ToString() + "</td>");

                // Amount textbox spans the last two header columns, the Amount column and the
                // blank one after Add.
                sb.Append("<td colspan='2'><input type='text' id='txt" + sno + "' style='text-align:right;width:75%'/></td>");
                sb.Append("</tr>");
                sno++;
            }
            sb.Append("</table>");
        }

        return sb.ToString();
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string SaveReceipts(int SerialNo, int Amount, string RecDate, string RefNo, string StudentIds, string StrAmounts, string StrSemIds, string StrFeeIds, string ddNo, string ddDate,string bank,string StrRevenueIds)
    {
        int userId = 0;
        if (Session["UserId"] != null)
        {
            // Convert.ToInt16 throws OverflowException for a session UserId above 32767.
            userId = Convert.ToInt16(Session["UserId"]);
        }
        if (userId > 0)
        {
            RecDate = General.DateConversion(RecDate);

            // Row shape handed to InsertGovtReceipts. AccRefNo is never set here, so it stays null
            // on each new row.
            DataTable Students = new DataTable();
            Students.Columns.Add("SerialNo", Type.GetType("System.Int16"));
            Students.Columns.Add("StudentId", Type.GetType("System.Int32"));
            Students.Columns.Add("YearId", Type.GetType("System.Byte"));
            Students.Columns.Add("Amount", Type.GetType("System.Int32"));
            Students.Columns.Add("FeeTypeId", Type.GetType("System.Byte"));
            Students.Columns.Add("AccRefNo", Type.GetType("System.String"));
            Students.Columns.Add("RevenueId", typeof(byte));

            // Parallel lists: position i of each one belongs to the same receipt line. Amounts are
            // split on '|' and the rest on ','.
            string[] arrStudents = StudentIds.Split(',');
            string[] arrAmt = StrAmounts.Split('|');
            string[] arrSems = StrSemIds.Split(',');
            string[] arrFees = StrFeeIds.Split(',');
            string[] arrRevenues = StrRevenueIds.Split(',');
            // The last split element is not used. For example, "12,15," splits into "12", "15" and
            // "", giving two rows. An empty StudentIds yields no rows.
            int length = arrStudents.Length - 1;

            DataRow dr;
            for (int i = 0; i < length; i++)
            {
                dr = Students.NewRow();
                dr["SerialNo"] = SerialNo;
                // String values are converted to the column types on assignment, so a non-numeric
                // entry throws. Any list shorter than the student list throws an index error.
                dr["StudentId"] = arrStudents[i];
                dr["YearId"] = arrSems[i];
                dr["Amount"] = arrAmt[i];
                dr["FeeTypeId"] = arrFees[i];
                dr["RevenueId"] = arrRevenues[i];
                Students.Rows.Add(dr);
            }

            ddDate = General.DateConversion(ddDate);
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            return objAdmin.InsertGovtReceipts(SerialNo, RecDate, Amount, RefNo, Students, ddNo, ddDate, bank, 'T', userId);
        }
        return "SE";
    }
    /// <summary>
    /// The arrays are parallel and indexed by arrRefNo. A negative ref number skips the line, a
    /// positive one updates an existing detail's amount, and zero with a positive student id adds a
    /// new detail row.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string UpdateReceipts(int serialNo, int Amount, string RecDate, string RefNo, string ddNo, string ddDate, string bank, int[] arrRefNo, string[] arrAmount, int[] arrStudentId, int[] arrSemId, int[] arrFeeId, int[] arrRevenueid)
    {
        int userId = 0;
        if (Session["UserId"] != null)
        {
            userId = Convert.ToInt16(Session["UserId"]);
        }
        if (userId > 0)
        {
            StringBuilder upds = new StringBuilder();
            DataTable ins = new DataTable();
            ins.Columns.Add("SerialNo", Type.GetType("System.Int16"));
            ins.Columns.Add("StudentId", Type.GetType("System.Int32"));
            ins.Columns.Add("YearId", Type.GetType("System.Byte"));
            ins.Columns.Add("Amount", Type.GetType("System.Int32"));
            ins.Columns.Add("FeeTypeId", Type.GetType("System.Byte"));
            ins.Columns.Add("AccRefNo", Type.GetType("System.String"));
            // Unlike SaveReceipts, RevenueId is Int16 here.
            ins.Columns.Add("RevenueId", typeof(short));

            for (int i = 0; i < arrRefNo.Length; i++)
            {
                // Example: arrRefNo {7, 0, -1} with student ids {4, 9, 3} builds an update for ref
                // 7, inserts a row for student 9, and ignores the third line.
                if (arrRefNo[i] >= 0)
                {
                    if (arrRefNo[i] > 0)
                    {
                        int updAmount;
                        // An amount that does not parse as int is skipped for updates only. The
                        // insert branch assigns the raw string and relies on column conversion.
                        if (int.TryParse(arrAmount[i], out updAmount))
                        {
                            // Statements are joined into one batch string, each starting with a
                            // space. Both values are ints, so only digits enter the SQL text.
                            upds.Append(" Update tblGovtReceiptDetails Set Amount=" + updAmount + " Where AccRefNo=" + arrRefNo[i]);
                        }
                    }
                    else if (arrStudentId[i] > 0)
                    {
                        DataRow dr = ins.NewRow();
                        dr["SerialNo"] = serialNo;
                        dr["StudentId"] = arrStudentId[i];
                        dr["YearId"] = arrSemId[i];
                        dr["Amount"] = arrAmount[i];
                        dr["FeeTypeId"] = arrFeeId[i];
                        dr["RevenueId"] = arrRevenueid[i];
                        ins.Rows.Add(dr);
                    }
                }
            }

            RecDate = General.DateConversion(RecDate);
            ddDate = General.DateConversion(ddDate);
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            return objAdmin.UpdateGovtReceipts(serialNo, RecDate, Amount, RefNo, ddNo, ddDate, bank, upds.ToString(), ins, userId);
        }
        return "SE";
    }
    /// <summary>
    /// Lists receipts matching the reference number and date as HTML, or returns an empty string
    /// when none match.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowReceipts(string RefNo, string RecDate)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataTable dt = objAdmin.GetGovtReceipts(RefNo, RecDate);
        if (dt != null && dt.Rows.Count > 0)
        {
            sb.Append("<center><table width='75%' id='tblReceipts' class='popupTable' cellspacing='0' cellpadding='2'>");
            sb.Append("<tr class='gvHeaderStyle'><td style='width:10%'>Ref.No</td><td style='width:20%'>Date</td><td style='width:20%' align='right'>Amount</td><td></td></tr>");
            string strRefNo, strRecDate, strDDNo, strDDDate,strbank,Amt;
            foreach (DataRow dr in dt.Rows)
            {
                strRefNo = dr["RefNo"].ToString();
                strRecDate = dr["RecDate"].ToString();
                strDDNo = dr["DDNo"].ToString();
                strDDDate = dr["DDDate"].ToString();
                strbank = dr["Bank"].ToString();
                Amt = dr["RecAmount"].ToString();

                sb.Append("<tr>");
                sb.Append("<td title='" + HttpUtility.HtmlEncode(strDDNo) + "'>" + HttpUtility.HtmlEncode(strRefNo) + "</td>");
                sb.Append("<td title='" + HttpUtility.HtmlEncode(strDDDate) + "'>" + HttpUtility.HtmlEncode(strRecDate) + "</td>");
                sb.Append("<td align='right' title='" + HttpUtility.HtmlEncode(strbank) + "'>" + Amt + "</td>");
                // Text arguments are JavaScript-string-encoded, then HTML-encoded, because they
                // sit in single-quoted JS strings inside a double-quoted attribute. SerialNo and
                // the amount go in as bare numeric arguments.
                sb.Append("<td><a href='#' class='spanLink' onclick=\"_onViewClick(" + dr["SerialNo"].ToString() + ",'" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(strRefNo)) + "','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(strRecDate)) + "'," + Amt + ",'" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(strDDNo)) + "','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(strDDDate)) + "','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(strbank)) + "')\">View</a></td>");
                sb.Append("</tr>");
            }
            sb.Append("</table></center>");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns the DataTable itself, leaving its serialization to the Ajax library, unlike the
    /// HTML-returning methods.
    /// </summary>
    [Ajax.AjaxMethod]
    public DataTable ShowReceiptDetails(int SerialNo)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        return objAdmin.GetGovtReceiptDetails(SerialNo);
    }
    /// <summary>
    /// Only checks that UserId exists in session, not that it is positive as the save and update
    /// methods do. masterAlso is passed straight to the data layer.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string DeleteStudentReceipt(int serialNo, int studentId, bool masterAlso, int yearId, int feeId)
    {
        if (Session["UserId"] == null)
            return "SE";
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        return objAdmin.DeleteGovtStudentReceipt(serialNo, studentId, masterAlso, yearId, feeId);
    }

    /// <summary>
    /// Removes a whole receipt by serial number, under the same session check as
    /// DeleteStudentReceipt.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string RemoveGovtReceipt(int serialno)
    {
        if (Session["UserId"] == null)
            return "SE";
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        return objAdmin.DeleteGovtReceipt(serialno);
    }
}
