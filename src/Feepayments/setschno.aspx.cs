/*
 * Code-behind for a page that lets staff view and set application numbers for scholarship
 * students, either typed into a generated HTML table or imported from an uploaded Excel sheet.
 * ShowScholarStudents builds the table markup that client script inserts into the page.
 * SaveApplicationNo and ImportApplicationNo both pass parallel roll-number and application-number
 * arrays to ApplicationNosSaving. ApplicationNosSaving packs them into a two-column DataTable and
 * returns the save result string from CAPAdminDAL. The import path expects the sheet to be saved
 * beforehand under a file name built from the session ID.
 */
using System;
using System.Data;
using ExcelOleDb;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Feepayments_setschno : System.Web.UI.Page
{
    /// <summary>
    /// Each method that uses this field assigns it a new instance just before use, so nothing
    /// carries over between calls.
    /// </summary>
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type so the methods marked AjaxMethod can be called from client
        // script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_setschno));
        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                // Added only on the first request, so the body's onload handler runs once when the
                // page is first shown.
                body.Attributes.Add("onload", "onBodyLoad()");
            }
        }
    }

    [Ajax.AjaxMethod]
    public string ShowScholarStudents(int courseId, int branchId, int semesterId)
    {
        StringBuilder html = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable students = objAdmin.GetScholarApplicationNo(courseId, branchId, semesterId);
        if (students != null)
        {
            if (students.Rows.Count > 0)
            {
                html.Append("<table width='90%' cellspacing='0' cellpadding='2' class='popupTable' id='tblStudents'>");
                // The header checkbox and each row checkbox pass the table id and column index 1
                // to client-side functions.
                html.Append("<tr class='gvHeaderStyle' align='left'><td>Sl.No</td><td><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblStudents',1,this)\"/></td><td>Roll.No</td><td>Student Name</td><td>Application.No</td></tr>");
                int slNo = 1;
                // Rows alternate styling: the first row gets no class, the second gets evenRow,
                // the third none, and so on.
                bool isEvenRow = false;
                string rowClass;
                foreach (DataRow row in students.Rows)
                {
                    rowClass = string.Empty;
                    if (isEvenRow)
                    {
                        rowClass = "class='evenRow'";
                        isEvenRow = false;
                    }
                    else
                    {
                        isEvenRow = true;
                    }
                    html.Append("<tr " + rowClass + ">");
                    html.Append("<td>" + slNo + "</td>");
                    html.Append("<td><input type='checkbox' onclick=\"OnClickRowCheckBox('tblStudents',1)\"/></td>");
                    html.Append("<td align='left'>" + HttpUtility.HtmlEncode(row["RollNo"].ToString()) + "</td>");
                    html.Append("<td align='left'>" + HttpUtility.HtmlEncode(row["StudentName"].ToString()) + "</td>");
                    // The current application number fills the text box so it can be edited in
                    // place; input is capped at 20 characters.
                    html.Append("<td><input type='text' style='width:200px' maxlength='20' value=\"" + HttpUtility.HtmlEncode(row["ApplicationNo"].ToString()) + "\"/></td>");
                    html.Append("</tr>");
                    slNo++;
                }
                html.Append("<tr><td colspan='5'><div style='float:left'><input type='button' value='Save' class='buttonStyle' onclick='onSaveClick()'/></div>");
                // Cancel clears the student container and resizes the frame without saving
                // anything.
                html.Append("<div style='float:left'><input type='button' value='Cancel' class='buttonStyle' onclick=\"_divstudents.innerHTML='';ResizeIFrame();\"/></div></td></tr>");
                html.Append("</table>");
            }
            else
            {
                html.Append("<span class='style24'>No students !</span>");
            }
        }
        // When the DAL returns null, the result is an empty string, not the "No students" message.
        return html.ToString();
    }

    [Ajax.AjaxMethod]
    public string SaveApplicationNo(string[] arrRollNo, string[] arrApplicationNo, bool isWithBatch)
    {
        return ApplicationNosSaving(arrRollNo, arrApplicationNo, isWithBatch);
    }

    /// <summary>
    /// Read access to session state is requested because the upload path is built from
    /// Session.SessionID.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string ImportApplicationNo(string fileExtension, string sheetName, bool isWithBatch)
    {
        string message = string.Empty;
        if (fileExtension != ".xls" && fileExtension != ".xlsx")
        {
            // An unsupported extension returns an empty string, the same as a missing file.
            return message;
        }
        string filePath = HttpContext.Current.Server.MapPath("..//TempPhotos//AN_" + Session.SessionID.ToString() + fileExtension);
        if (File.Exists(filePath))
        {
            // HDR=YES takes the first sheet row as column names, so the sheet needs rollno and
            // appno headers; IMEX=1 with ImportMixedTypes=Text reads mixed columns as text.
            OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source=" + filePath + ";Extended Properties=\"Excel 8.0;IMEX=1;HDR=YES;TypeGuessRows=0;ImportMixedTypes=Text\"");
            try
            {
                connection.Open();
                // Removing "]" keeps the sheet name inside the brackets; the "$" suffix addresses
                // a worksheet.
                OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [" + sheetName.Replace("]", string.Empty) + "$]", connection);
                DataSet sheetData = new DataSet();
                adapter.Fill(sheetData);
                if (sheetData.Tables.Count > 0)
                {
                    DataTable sheet = sheetData.Tables[0];
                    int rowCount = sheet.Rows.Count;
                    if (rowCount > 0)
                    {
                        foreach (DataRow row in sheet.Rows)
                        {
                            // Cleaning happens before the distinct tables are built, so cells that
                            // differ only in line breaks or outer spaces count as duplicates.
                            row["rollno"] = row["rollno"].ToString().Replace(Environment.NewLine, "").Trim();
                            row["appno"] = row["appno"].ToString().Replace(Environment.NewLine, "").Trim();
                        }

                        DataTable distinctRollNos = sheet.DefaultView.ToTable(true, "rollno");
                        DataTable distinctAppNos = sheet.DefaultView.ToTable(true, "appno");

                        foreach (DataRow rollRow in distinctRollNos.Rows)
                        {
                            string rollNo = rollRow["rollno"].ToString();
                            // Blank roll numbers are skipped, so several empty rows do not count
                            // as duplicates.
                            if (rollNo != string.Empty)
                            {
                                // Single quotes are doubled so the value stays a valid literal in
                                // the Select filter.
                                DataRow[] matches = sheet.Select("rollno='" + rollNo.Replace("'", "''") + "'");
                                if (matches.Length > 1)
                                {
                                    message = "Duplicate roll.no(" + rollNo + ") exists, please remove";
                                    // Stops at the first duplicate found; the message names only
                                    // that value.
                                    break;
                                }
                            }
                        }

                        if (message == string.Empty)
                        {
                            foreach (DataRow appRow in distinctAppNos.Rows)
                            {
                                string appNo = appRow["appno"].ToString();
                                if (appNo != string.Empty)
                                {
                                    DataRow[] matches = sheet.Select("appno='" + appNo.Replace("'", "''") + "'");
                                    if (matches.Length > 1)
                                    {
                                        message = "Duplicate application.no(" + appNo + ") exists, please remove";
                                        break;
                                    }
                                }
                            }
                        }

                        if (message == string.Empty)
                        {
                            // Arrays have one slot per sheet row, blank rows included; those blank
                            // entries still reach ApplicationNosSaving.
                            string[] rollNos = new string[rowCount];
                            string[] appNos = new string[rowCount];
                            int index = 0;
                            foreach (DataRow row in sheet.Rows)
                            {
                                rollNos[index] = row["RollNo"].ToString().Trim();
                                appNos[index] = row["AppNo"].ToString().Trim();
                                index++;
                            }
                            message = ApplicationNosSaving(rollNos, appNos, isWithBatch);
                        }
                    }
                    else
                    {
                        message = "No application.nos are in sheet";
                    }
                }
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing column or an unreadable file, becomes the
                // returned message instead of an exception.
                message = ex.Message;
            }
            finally
            {
                if (connection.State == ConnectionState.Open)
                {
                    connection.Close();
                }
                // The uploaded file is deleted after every attempt, whether it succeeded or
                // failed, so each import needs a fresh upload.
                File.Delete(filePath);
            }
        }
        return message;
    }

    private string ApplicationNosSaving(string[] ArrRollNo, string[] ArrAppNo, bool IncludeBatch)
    {
        DataTable applicationNos = new DataTable();
        applicationNos.Columns.Add("RNo", typeof(string));
        applicationNos.Columns.Add("AppNo", typeof(string));
        // Iterates by the roll-number array length, so the application-number array must be at
        // least as long.
        for (int i = 0; i < ArrRollNo.Length; i++)
        {
            DataRow row = applicationNos.NewRow();
            row["RNo"] = ArrRollNo[i].Trim();
            string appNo = ArrAppNo[i].Trim();
            // An empty application number leaves AppNo as DBNull instead of an empty string.
            if (appNo != string.Empty)
            {
                // With batch enabled, the first four characters are dropped: "ABCD5678" becomes
                // "5678". A value of four characters or fewer is kept whole.
                if (IncludeBatch && appNo.Length > 4)
                {
                    appNo = appNo.Substring(4);
                }
                row["AppNo"] = appNo;
            }
            applicationNos.Rows.Add(row);
        }
        objAdmin = new CAPAdminDAL();
        // The DAL's returned string goes straight back to the caller as the user-facing message.
        return objAdmin.SaveScholarApplicationNo(applicationNos);
    }
}
