/*
 * Imports offline fee receipts from an Excel sheet that has already been saved under TempPhotos
 * with a name built from the session ID, and lists the fee head names through Ajax calls.
 * ImportFeeReceipts_F1 reads a layout with one row per fee line and groups the rows into receipts
 * by roll and receipt number. ImportFeeReceipts_F2 reads a layout with one row per receipt, where
 * the fee heads are columns from index 10 onward. Both methods check each row against lookup
 * tables from GetDataToImportReceipts and build a receipt table and a detail table linked by
 * RefNo. They hand both tables to ImportFeeReceipts only when no row produced an error, and they
 * always delete the temporary file afterwards. Each Ajax method creates a new DAL instance in the
 * shared objAdmin field before using it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using ExcelOleDb;
using System.Text;
using Ajax;
using System.IO;

public partial class Feepayments_receiptsoffline : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method creates a new instance here before use, so no call depends on a value left
    /// by an earlier one.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the methods marked with AjaxMethod so client script can call them. This runs
        // on every load, postbacks included.
        Utility.RegisterTypeForAjax(typeof(Feepayments_receiptsoffline));

        // On first load only, the master page body is hooked to call _onBodyLoad. If the master
        // has no MasterBody control, the hook is skipped.
        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");

            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Reads columns by name: RollNo, ReceiptNo, ReceiptDate, PayMode, DDNo, DDDate, Bank, Branch,
    /// Year, FeeType and Amount. Returns HTML div messages, an empty string when the save succeeds
    /// with nothing to report, or "SE" when the session has no UserId. Session access is ReadWrite
    /// because it reads Session values.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ImportFeeReceipts_F1(string fileExtension, string sheetName)
    {
        StringBuilder sbMsg = new StringBuilder();
        if (Session["UserId"] != null)
        {
            int userId = Convert.ToInt16(Session["UserId"]);
            string receiptRef = String.Empty;
            string RollNo = string.Empty;
            string ReceiptNo = string.Empty;
            string adminNo = string.Empty;
            // The extension is checked before any path is built, so a rejected call never opens or
            // deletes a file.
            if (fileExtension != ".xls" && fileExtension != ".xlsx")
                return "<div>Only .xls and .xlsx files can be imported</div>";
            // The path must match where the upload stored the file: TempPhotos beside this folder,
            // named FR_ plus the session ID plus the extension. This gives one file per session
            // and extension.
            string Curpath = System.Web.HttpContext.Current.Server.MapPath("..\\TempPhotos") + "\\FR_" + Session.SessionID + fileExtension;
            // With HDR=YES the first sheet row supplies the column names used below. With IMEX=1,
            // columns of mixed type are read as text.
            string connectionStr = "Provider=Microsoft.Jet.OlEDB.4.0;data source=" + Curpath + ";Extended Properties='Excel 8.0;HDR=YES;ImportMixedTypes=Text;imex=1'";
            DataTable dtReceipts = new DataTable();
            DataTable dtExelData = new DataTable();
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionStr))
                {
                    connection.Open();
                    // Excel sheets are addressed as [name$]. Any "]" is removed so the name cannot
                    // close the bracket early, and a null name becomes an empty one.
                    string sqlstr = "Select * From [" + (sheetName ?? string.Empty).Replace("]", "") + "$]";
                    OleDbDataAdapter myCommand = new OleDbDataAdapter(sqlstr, connection);                    

                    myCommand.Fill(dtExelData);

                    // The column is added after Fill so that every row can store the receipt
                    // number used for grouping.
                    dtExelData.Columns.Add("NewReceiptNo", typeof(string));
                }
                
                if (dtExelData.Rows.Count > 0)
                {
                    // Rows with a blank ReceiptNo get NR1, NR2 and so on in sheet order. For
                    // example, three blank rows become three separate receipts even if they share
                    // a roll number.
                    int receiptNoCount = 1;
                    foreach (DataRow dr in dtExelData.Rows)
                    {
                        if (dr["ReceiptNo"].ToString().Trim() == string.Empty)
                        {
                            dr["NewReceiptNo"] = "NR" + receiptNoCount;
                            receiptNoCount = receiptNoCount + 1;
                        }
                        else
                        {
                            dr["NewReceiptNo"] = dr["ReceiptNo"];
                        }
                    }
                    dtExelData.AcceptChanges();

                    // Takes distinct (RollNo, NewReceiptNo) pairs, so one receipt is made per
                    // pair. For example, rows (A1,R5),(A1,R5),(A1,NR1) give two receipts. RollNo
                    // keeps its untrimmed sheet value here.
                    dtReceipts = dtExelData.DefaultView.ToTable(true, "RollNo", "NewReceiptNo");
                    
                    objAdmin = new NsCAPDAL.CAPAdminDAL();
                    // The lookups rely on table order: 0 students, 2 revenue heads, 3 course
                    // years, 4 paid or committed fees.
                    DataSet ds = objAdmin.GetDataToImportReceipts();

                    if (ds != null)
                    {
                        DataTable dtStudent = ds.Tables[0];
                        DataTable dtyears = ds.Tables[1];
                        DataTable dtRevenue = ds.Tables[2];
                        DataTable dtBatchYears = ds.Tables[3];
                        DataTable dtPaidFee = ds.Tables[4];
                        DataTable dtReceiptsNew = new DataTable();
                        DataTable dtDetails = new DataTable();
                        
                        
                        // This shape, together with dtDetails, is what ImportFeeReceipts receives.
                        // SerialNo is the key that detail rows refer to.
                        dtReceiptsNew.Columns.Add("SerialNo", typeof(int));
                        dtReceiptsNew.Columns.Add("ReceiptNo", typeof(string));
                        dtReceiptsNew.Columns.Add("RollNo", typeof(string));
                        dtReceiptsNew.Columns.Add("ReceiptDate", typeof(string));
                        dtReceiptsNew.Columns.Add("PayMode", typeof(string));
                        dtReceiptsNew.Columns.Add("DDNo", typeof(string));
                        dtReceiptsNew.Columns.Add("DDDate", typeof(string));
                        dtReceiptsNew.Columns.Add("Bank", typeof(string));
                        dtReceiptsNew.Columns.Add("Branch", typeof(string));

                        // RefNo joins each detail row to the SerialNo of its receipt. FineAmount
                        // is never filled here, so it stays DBNull.
                        dtDetails.Columns.Add("RefNo", typeof(int));
                        dtDetails.Columns.Add("FeeTypeId", typeof(short));
                        dtDetails.Columns.Add("RevenueId", typeof(short));
                        dtDetails.Columns.Add("PayingAmount", typeof(double));
                        dtDetails.Columns.Add("FineAmount", typeof(double));
                        dtDetails.Columns.Add("YearId", typeof(short));

                        // The counter rises only when a receipt row is created, so SerialNo values
                        // run 1, 2, 3 without gaps.
                        int RefNo = 0;
                        // Stays true only while no row has produced a message. Any message turns
                        // it off and blocks the save, so a file is saved entirely or not at all.
                        bool shawOnlyErrors = true;
                        foreach (DataRow dr in dtReceipts.Rows)
                        {
                            // A failure in one pair is caught here and reported, and the loop
                            // carries on, so every bad row in the sheet gets a message.
                            try
                            {
                                RollNo = dr["RollNo"].ToString().Trim();
                                // Pairs with a blank roll number are skipped with no message in
                                // this layout.
                                if (RollNo != string.Empty)
                                {
                                    ReceiptNo = dr["NewReceiptNo"].ToString();

                                    receiptRef = "RollNo, ReceiptNo => "+RollNo + ", "+ ReceiptNo;
                                    // Single quotes are doubled so that a roll number containing
                                    // one stays inside the quoted DataTable filter literal.
                                    DataRow[] drStudents = dtStudent.Select("RollNo='" + RollNo.Replace("'", "''") + "'");

                                    if (drStudents.Length > 0)
                                    {
                                        // These conversions throw when a student column is empty
                                        // or not convertible. The catch below then reports the
                                        // roll number.
                                        int StudentId = Convert.ToInt32(drStudents[0]["StudentId"]);
                                        int courseId = Convert.ToInt16(drStudents[0]["CId"]);
                                        char SeatType = Convert.ToChar(drStudents[0]["SeatType"]);
                                        char AdmissionStatus = Convert.ToChar(drStudents[0]["AdmissionStatus"]);
                                        short batch = Convert.ToInt16(drStudents[0]["Batch"]);
                                        string ddDate = "";
                                        //Student Found : Enter Receipts

                                        DataRow[] drReceiptData = dtExelData.Select("NewReceiptNo='" + ReceiptNo.Replace("'", "''") + "' And RollNo='" + RollNo.Replace("'", "''") + "'");
                                        DataRow drNewRow = null;

                                        // The sheet rows are matched again with the trimmed roll
                                        // number. If the sheet cell had leading or trailing
                                        // spaces, the untrimmed value from the distinct table
                                        // finds no match, and the "have spaces" message is used.
                                        if (drReceiptData.Length > 0)
                                        {
                                            // Date and payment fields come only from the first
                                            // matching sheet row. Later rows of the same receipt
                                            // add fee lines only.
                                            RefNo = RefNo + 1;

                                            drNewRow = dtReceiptsNew.NewRow();
                                            drNewRow["SerialNo"] = RefNo;
                                            drNewRow["ReceiptNo"] = ReceiptNo.Trim();
                                            drNewRow["RollNo"] = RollNo;
                                            //Receipt Common Details
                                            ddDate = drReceiptData[0]["ReceiptDate"].ToString().Trim();
                                            // Dates go through General.DateConversion before being
                                            // stored as strings.
                                            ddDate = General.DateConversion(ddDate);
                                            drNewRow["ReceiptDate"] = ddDate;

                                            string PayMode = drReceiptData[0]["PayMode"].ToString().Trim();
                                            // The mode is cut to its first two characters; for
                                            // example, "Cheque" becomes "Ch" and "DD" stays "DD".
                                            // A value of one character or empty becomes "CA".
                                            if (PayMode.Length > 1)
                                                PayMode = PayMode.Substring(0, 2);
                                            else
                                                PayMode = "CA";
                                            drNewRow["PayMode"] = PayMode;

                                            ddDate = drReceiptData[0]["DDNo"].ToString();
                                            // The DD number is compared untrimmed. When it is
                                            // empty, DDNo, DDDate, Bank and Branch stay DBNull.
                                            if (ddDate != "")
                                            {
                                                drNewRow["DDNo"] = ddDate;

                                                ddDate = drReceiptData[0]["DDDate"].ToString().Trim();
                                                ddDate = General.DateConversion(ddDate);
                                                drNewRow["DDDate"] = ddDate;

                                                drNewRow["Bank"] = drReceiptData[0]["Bank"].ToString().Trim();
                                                drNewRow["Branch"] = drReceiptData[0]["Branch"].ToString().Trim();
                                            }

                                            // The receipt row is added before its fee lines are
                                            // checked. A receipt whose lines all fail stays in the
                                            // table, but the error flag stops the save.
                                            dtReceiptsNew.Rows.Add(drNewRow);
                                            //Receipts Common Details Added - 1
                                            //Other fee setup
                                            foreach (DataRow drInner in drReceiptData)
                                            {
                                                string year = drInner["Year"].ToString().Trim();
                                                string feeType = drInner["FeeType"].ToString().Trim();

                                                // Year is inserted into the filter unquoted, so it
                                                // must be numeric. A blank or text value makes
                                                // Select throw, and the per-pair catch reports it.
                                                DataRow[] drYear = dtBatchYears.Select("CourseId=" + courseId + " And slno=" + year);

                                                if (drYear.Length > 0)
                                                {
                                                    short YearId = Convert.ToInt16(drYear[0]["YearId"]);
                                                    // The FeeType text must equal a RevenueName exactly,
                                                    // after trimming the sheet value.
                                                    DataRow[] drFee = dtRevenue.Select("RevenueName='" + feeType.Replace("'", "''") + "'");
                                                    
                                                    if (drFee.Length > 0)
                                                    {
                                                        short RevenueId = Convert.ToInt16(drFee[0]["RevenueId"]);
                                                        // FeeTypeId is always 0 for imported lines; only
                                                        // RevenueId and YearId identify the fee.
                                                        short FeeTypeId = 0;
                                                        
                                                        // A line is accepted only when table 4 has a row for
                                                        // this student, revenue head and year. Otherwise the
                                                        // "not set\already paid" message is used.
                                                        DataRow[] drPaidFee = dtPaidFee.Select("StudentId=" + StudentId + " And RevenueId=" + RevenueId + " And YearId=" + YearId);

                                                        // A blank Amount is reported the same way. A
                                                        // non-numeric amount throws when it is stored in the
                                                        // double column and is caught per pair.
                                                        if (drPaidFee.Length > 0 && drInner["Amount"].ToString() != string.Empty)
                                                        {
                                                            drNewRow = dtDetails.NewRow();
                                                            drNewRow["RefNo"] = RefNo;
                                                            drNewRow["FeeTypeId"] = FeeTypeId;
                                                            drNewRow["RevenueId"] = RevenueId;
                                                            drNewRow["PayingAmount"] = drInner["Amount"].ToString().Trim();
                                                            drNewRow["YearId"] = YearId;

                                                            dtDetails.Rows.Add(drNewRow);
                                                        }
                                                        else
                                                        {
                                                            // Each failing fee line adds its own message, so one
                                                            // receipt can report several lines.
                                                            sbMsg.Append("<div>" + "Fee ("+  year+", "+ feeType + ") not set\\already paid : " + receiptRef + "</div>");
                                                            shawOnlyErrors = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        sbMsg.Append("<div>" + "Check revenue("+ feeType + ") head to : " + receiptRef + "</div>");
                                                        shawOnlyErrors = false;
                                                    }
                                                }
                                                else
                                                {
                                                    sbMsg.Append("<div>" + "Check year to : " + receiptRef + "</div>");
                                                    shawOnlyErrors = false;
                                                }
                                            }// Other fee setup  despatch End
                                        } //Receipts Common Details
                                        else
                                        {
                                            sbMsg.Append("<div>" + "Roll.No have spaces : " + RollNo + "</div>");
                                            shawOnlyErrors = false;
                                        }
                                    }
                                    else
                                    {
                                        sbMsg.Append("<div>" + "No student details to : " + receiptRef + "</div>");
                                        shawOnlyErrors = false;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Reports the trimmed roll number of the pair that failed, with
                                // the exception text.
                                sbMsg.Append("<div>" + "Roll.No:"+ RollNo+"=>" + ex.Message + "</div>");
                                shawOnlyErrors = false;
                            }
                        }

                        // No errors and no receipts (for example, every roll number blank) gives
                        // "No data to save". No errors with receipts saves. Any error skips saving
                        // and returns only the messages.
                        if (shawOnlyErrors && dtReceiptsNew.Rows.Count == 0)
                            sbMsg.Append("<div>No data to save</div>");
                        else if (shawOnlyErrors)
                        {
                            objAdmin = new NsCAPDAL.CAPAdminDAL();
                            // A non-empty string from the DAL is treated as a save error and
                            // passed back to the caller.
                            string message = objAdmin.ImportFeeReceipts(dtReceiptsNew, dtDetails, userId);

                            if (message != string.Empty)
                            {
                                sbMsg.Append("<div>" + "Save error:" + message + "</div>");
                            }
                        }
                    }
                    else
                        sbMsg.Append("<div>Error when getting data</div>");
                }
                else
                {
                    // The sheet was read but had no data rows below the header.
                    sbMsg.Append("<div>No receipts</div>");
                }
            }
            catch (Exception ex)
            {
                // Errors outside the per-pair loop land here, such as a missing file, a bad sheet
                // name or a missing column. The roll and receipt values are those of the last pair
                // reached, or empty if the loop never started.
                sbMsg.Append("<div>" + RollNo + ", "+ ReceiptNo +"\r\n" + receiptRef + ":  " + ex.Message + "</div>");
            }
            finally
            {
                // Runs on success, on error and on the early return in F2, so the uploaded file
                // never outlives the call. A later import in the same session needs a new upload.
                if (Curpath != "" && File.Exists(Curpath))
                    File.Delete(Curpath);
            }
        }
        else
        {
            // "SE" is returned alone, with no div, when the session has no UserId.
            sbMsg.Append("SE");
        }
        return sbMsg.ToString();
    }

    /// <summary>
    /// One sheet row is one receipt. Fixed fields are read by name, and every column from index 10
    /// onward is a fee head whose header must equal a revenue name. The row's Year applies to all
    /// of its fees. It returns messages the same way as F1.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string ImportFeeReceipts_F2(string fileExtension, string sheetName)
    {
        StringBuilder sbMsg = new StringBuilder();
        if (Session["UserId"] != null)
        {
            int userId = Convert.ToInt16(Session["UserId"]);
            if (fileExtension != ".xls" && fileExtension != ".xlsx")
                return "<div>Only .xls and .xlsx files can be imported</div>";
            string Curpath = System.Web.HttpContext.Current.Server.MapPath("..\\TempPhotos") + "\\FR_" + Session.SessionID + fileExtension;
            string connectionStr = "Provider=Microsoft.Jet.OlEDB.4.0;data source=" + Curpath + ";Extended Properties='Excel 8.0;HDR=YES;ImportMixedTypes=Text;imex=1'";
            DataTable dtExelData = new DataTable();
            string receiptRef = string.Empty;
            string rollNo = string.Empty;
            string receiptNo = string.Empty;
            try
            {
                using (OleDbConnection connection = new OleDbConnection(connectionStr))
                {
                    connection.Open();
                    // The sheet name is bracketed and cleaned as in F1.
                    string sqlstr = "Select * From [" + (sheetName ?? string.Empty).Replace("]", "") + "$]";
                    OleDbDataAdapter myCommand = new OleDbDataAdapter(sqlstr, connection);                    
                    myCommand.Fill(dtExelData);
                }
                
                if (dtExelData.Rows.Count > 0)
                {
                    // The lookup tables are fetched only when the sheet has rows, using the same
                    // table order as F1.
                    objAdmin = new NsCAPDAL.CAPAdminDAL();
                    DataSet ds = objAdmin.GetDataToImportReceipts();
                    if (ds != null)
                    {
                        DataTable dtStudent = ds.Tables[0];
                        DataTable dtYearsNo = ds.Tables[1];
                        DataTable dtRevenue = ds.Tables[2];
                        DataTable dtYears = ds.Tables[3];
                        DataTable dtPaidFee = ds.Tables[4];

                        // The arrays are sized to the full column count, so a sheet column index
                        // can be used directly. Slots below 10 are never filled.
                        int feeColumnsCount = dtExelData.Columns.Count;
                        int[] IdOfFeeHeads = new int[feeColumnsCount];
                        string[] NameOfFeeHeads = new string[feeColumnsCount];

                        // Every fee column header is resolved before any row is read. For example,
                        // if column 10 is headed "Tuition" and that revenue exists,
                        // IdOfFeeHeads[10] gets its id and NameOfFeeHeads[10] gets "Tuition".
                        for (int colCount = 10; colCount < feeColumnsCount; colCount++)
                        {
                            DataRow[] feedr = dtRevenue.Select("revenuename='" + dtExelData.Columns[colCount].ColumnName.Trim().Replace("'", "''") + "'");

                            if (feedr.Length > 0)
                            {
                                IdOfFeeHeads[colCount] = Convert.ToInt16(feedr[0]["revenueid"]);
                                NameOfFeeHeads[colCount] = dtExelData.Columns[colCount].ColumnName.Trim();
                            }
                            else
                            {
                                // One unknown header ends the whole import here with no rows
                                // processed. The finally block still deletes the file.
                                return "<div>No " + dtExelData.Columns[colCount].ColumnName + " fee head in database, Please check fee head names</div>";
                            }
                        }

                        //Creating datatables **********/
                        DataTable dtReceipts = new DataTable();
                        DataTable dtDetails = new DataTable();

                        dtReceipts.Columns.Add("SerialNo", typeof(int));
                        dtReceipts.Columns.Add("ReceiptNo", typeof(string));
                        dtReceipts.Columns.Add("RollNo", typeof(string));
                        dtReceipts.Columns.Add("ReceiptDate", typeof(string));
                        dtReceipts.Columns.Add("PayMode", typeof(string));
                        dtReceipts.Columns.Add("DDNo", typeof(string));
                        dtReceipts.Columns.Add("DDDate", typeof(string));
                        dtReceipts.Columns.Add("Bank", typeof(string));
                        dtReceipts.Columns.Add("Branch", typeof(string));

                        dtDetails.Columns.Add("RefNo", typeof(int));
                        dtDetails.Columns.Add("FeeTypeId", typeof(short));
                        dtDetails.Columns.Add("RevenueId", typeof(short));
                        dtDetails.Columns.Add("PayingAmount", typeof(double));
                        dtDetails.Columns.Add("FineAmount", typeof(double));
                        dtDetails.Columns.Add("YearId", typeof(short));

                        int RefNo = 0;
                        bool shawOnlyErrors = true;

                        // There is no grouping or NR numbering in this layout. Every row becomes
                        // its own receipt, with ReceiptNo taken as written.
                        foreach (DataRow dr in dtExelData.Rows)
                        {
                            try
                            {
                                rollNo = dr["RollNo"].ToString().Trim();
                                // Unlike F1, a blank roll number here is an error that blocks the
                                // save.
                                if (rollNo != string.Empty)
                                {
                                    receiptNo = dr["ReceiptNo"].ToString();

                                    receiptRef = "RollNo, ReceiptNo => " + rollNo + ", " + receiptNo;
                                    DataRow[] drStudents = dtStudent.Select("RollNo='" + rollNo.Replace("'", "''") + "'");

                                    if (drStudents.Length > 0)
                                    {
                                        int StudentId = Convert.ToInt32(drStudents[0]["StudentId"]);
                                        int courseId = Convert.ToInt16(drStudents[0]["CId"]);
                                        char SeatType = Convert.ToChar(drStudents[0]["SeatType"]);
                                        char AdmissionStatus = Convert.ToChar(drStudents[0]["AdmissionStatus"]);
                                        short batch = Convert.ToInt16(drStudents[0]["Batch"]);


                                        // The year lookup is done once per row, because every fee
                                        // column on the row shares the Year value. A blank or text
                                        // year throws and is caught per row.
                                        DataRow[] drYear = dtYears.Select("CourseId=" + courseId + " And slno=" + dr["Year"].ToString().Trim());

                                        if (drYear.Length > 0)
                                        {
                                            short YearId = Convert.ToInt16(drYear[0]["YearId"]);
                                            string ddDate = "";
                                            DataRow drNewRow = null;

                                            // RefNo rises once per accepted row and links the
                                            // detail lines made from its fee columns.
                                            RefNo = RefNo + 1;

                                            drNewRow = dtReceipts.NewRow();
                                            drNewRow["SerialNo"] = RefNo;
                                            drNewRow["ReceiptNo"] = receiptNo.Trim();
                                            drNewRow["RollNo"] = rollNo;
                                            //Receipt Common Details
                                            ddDate = dr["ReceiptDate"].ToString().Trim();
                                            ddDate = General.DateConversion(ddDate);
                                            drNewRow["ReceiptDate"] = ddDate;

                                            // Pay mode is handled as in F1: the first two
                                            // characters are kept, and a value of one character or
                                            // empty becomes "CA".
                                            string PayMode = dr["PayMode"].ToString().Trim();
                                            if (PayMode.Length > 1)
                                                PayMode = PayMode.Substring(0, 2);
                                            else
                                                PayMode = "CA";
                                            drNewRow["PayMode"] = PayMode;

                                            // DD details are filled only when DDNo is not empty,
                                            // as in F1.
                                            ddDate = dr["DDNo"].ToString();
                                            if (ddDate != "")
                                            {
                                                drNewRow["DDNo"] = ddDate;

                                                ddDate = dr["DDDate"].ToString().Trim();
                                                ddDate = General.DateConversion(ddDate);
                                                drNewRow["DDDate"] = ddDate;

                                                drNewRow["Bank"] = dr["Bank"].ToString().Trim();
                                                drNewRow["Branch"] = dr["Branch"].ToString().Trim();
                                            }

                                            dtReceipts.Rows.Add(drNewRow);
                                            //Receipts Common Details Added - 1
                                            //Other fee setup
                                            bool flgAmountFound = false;
                                            // The loop walks the same fee columns resolved above,
                                            // so IdOfFeeHeads[j] is always a looked-up id here.
                                            for (int j = 10; j < feeColumnsCount; j++)
                                            {
                                                int revenueHeadId = IdOfFeeHeads[j];

                                                if (dr[j].ToString() != string.Empty && Convert.ToDouble(dr[j]) > 0)
                                                {
                                                    // As in F1, a fee line needs a row in table 4 for
                                                    // this student, revenue head and year.
                                                    DataRow[] drPaidFee = dtPaidFee.Select("StudentId=" + StudentId + " And RevenueId=" + revenueHeadId + " And YearId=" + YearId);

                                                    if (drPaidFee.Length > 0)
                                                    {
                                                        short feeTypeId = 0;

                                                        drNewRow = dtDetails.NewRow();
                                                        drNewRow["RefNo"] = RefNo;
                                                        drNewRow["FeeTypeId"] = feeTypeId;
                                                        drNewRow["RevenueId"] = revenueHeadId;
                                                        drNewRow["PayingAmount"] = dr[j].ToString().Trim();
                                                        drNewRow["YearId"] = YearId;

                                                        dtDetails.Rows.Add(drNewRow);
                                                        flgAmountFound = true;
                                                    }
                                                    else
                                                    {
                                                        // The message names the fee head and the year number
                                                        // (slno) so the failing cell can be found.
                                                        sbMsg.Append("<div>No committed fee to : " + receiptRef + "(" + NameOfFeeHeads[j] + ", " + drYear[0]["slno"] + " year)</div>");
                                                        shawOnlyErrors = false;
                                                    }
                                                }
                                            }// Other fee setup  despatch End

                                            // A row whose fee cells are all empty, zero or
                                            // negative produces a message and blocks the save.
                                            if (!flgAmountFound)
                                            {
                                                sbMsg.Append("<div>No amount to any fee type : " + receiptRef + "</div>");
                                                shawOnlyErrors = false;
                                            }
                                        }
                                        else
                                        {
                                            sbMsg.Append("<div>" + "Check year to : " + receiptRef + "</div>");
                                            shawOnlyErrors = false;
                                        }
                                    } //Receipts Common Details
                                    else
                                    {
                                        sbMsg.Append("<div>" + "No student details to : " + receiptRef + "</div>");
                                        shawOnlyErrors = false;
                                    }
                                }
                                else
                                {
                                    sbMsg.Append("<div>" + "Roll.No should not empty" + "</div>");
                                    shawOnlyErrors = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                sbMsg.Append("<div>" + "Roll.No:" + rollNo + "=>" + ex.Message + "</div>");
                                shawOnlyErrors = false;
                            }
                        }

                        // Saving needs no errors plus at least one receipt and one detail line.
                        // Otherwise "No datat to save" is returned.
                        if (shawOnlyErrors)
                        {
                            if (dtReceipts.Rows.Count > 0 && dtDetails.Rows.Count > 0)
                            {
                                objAdmin = new NsCAPDAL.CAPAdminDAL();
                                // Both tables go to the DAL in one call. A non-empty string
                                // returned by it is reported as a save error.
                                string message = objAdmin.ImportFeeReceipts(dtReceipts, dtDetails, userId);

                                if (message != string.Empty)
                                {
                                    sbMsg.Append("<div>" + "Save error:" + message + "</div>");
                                }
                            }
                            else
                                sbMsg.Append("<div>No datat to save</div>");
                        }
                    }
                    else
                        sbMsg.Append("<div>Error when getting data</div>");
                }
                else
                {
                    sbMsg.Append("<div>No receipts</div>");
                }
            }
            catch (Exception ex)
            {
                // Catches read and lookup failures outside the row loop, as in F1.
                sbMsg.Append("<div>" + rollNo + ", " + receiptNo + "\r\n" + receiptRef + ":  " + ex.Message + "</div>");
            }
            finally
            {
                // The temporary file is deleted on every path, as in F1.
                if (Curpath != "" && File.Exists(Curpath))
                    File.Delete(Curpath);
            }
        }
        else
        {
            // "SE" is returned when the session has no UserId.
            sbMsg.Append("SE");
        }
        return sbMsg.ToString();
    }

    /// <summary>
    /// Builds an HTML table listing every revenue head name from CAPStoresDAL.GetRevenueHeads,
    /// under a heading that tells the user how Fee Type values should be written. It does not check
    /// the session.
    /// </summary>
    [AjaxMethod]
    public string showYearsAndHeads()
    {
        StringBuilder str = new StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        str.Append("<table width='100%' style='background-color:White' cellspacing='0' cellpadding='2'>");
        str.Append("<tr class='reportHeading2WithBackground'><td>In Excel sheet, Fee Type should be like following</td></tr>");
        DataTable dt = new DataTable();

        str.Append("<tr class='headcellBorder'><td class='cellBorder'>FEE TYPES</td></tr>");
        NsCAPDAL.CAPStoresDAL objstor = new NsCAPDAL.CAPStoresDAL();
        dt = objstor.GetRevenueHeads();
        foreach (DataRow dr in dt.Rows)
        {
            // Names are HTML-encoded so that any markup characters in them show as text inside the
            // returned table.
            str.Append("<tr><td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["RevenueName"].ToString()) + "</td></tr>");
        }

        str.Append("</table>");
        return str.ToString();
    }
}
