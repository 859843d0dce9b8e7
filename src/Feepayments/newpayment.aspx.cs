/*
 * Runs the fee collection page: it loads the bank list and the current date, shows a student's
 * outstanding fees with late fines as an editable HTML table, then records chosen payments and
 * returns a printable receipt. ShowFees reads the student, fee and fine tables, walks top-level
 * fees and their sub-fees, and works out each overdue fine from day-banded fine rates.
 * SaveFeePayments takes the chosen rows as parallel pipe-separated lists and rebuilds them into a
 * table. It saves them through InsertFeePaymentDetails and, on success, renders the receipt twice
 * through ReceiptGeneration, as ORIGINAL and DUPLICATE.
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
using System.Text;
using Ajax;
using Newtonsoft.Json;
using AmountInWords;

public partial class Feepayments_newpayment : System.Web.UI.Page
{
    private CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Both this page and Feepayments_newreceipt are registered, so page script can call Ajax
        // methods of either class.
        Utility.RegisterTypeForAjax(typeof(Feepayments_newpayment));
        Utility.RegisterTypeForAjax(typeof(Feepayments_newreceipt));
        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            } 
            objAdmin = new CAPAdminDAL();
            DataTable dtBanks = objAdmin.GetBanks();
            ddlBank.DataTextField = "BankName";
            ddlBank.DataValueField = "BankId";
            ddlBank.DataSource = dtBanks;
            ddlBank.DataBind();
            // The payment date box defaults to the date from General.ConvertUTCTimeToIndianTime in
            // dd/MM/yyyy form.
            txtDate.Value = General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy");
        }
    }

    [AjaxMethod]
    public string ShowFees(string rollNo, string DOP)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // DOP is converted here and parsed later with DateTime.Parse, so it must arrive in a form
        // that General.DateConversion turns into a parseable date.
        DOP = General.DateConversion(DOP);
        // A null DataSet is reported as an invalid roll number. Otherwise table 0 holds the
        // student, table 1 the fees with parent, amounts, balance and due date, and table 3 the
        // fine bands per fee type.
        DataSet ds=objAdmin.getFeePaymentDeatails(rollNo);
        if (ds != null)
        {

            DataTable dt = ds.Tables[0];
            DataTable dtFees = ds.Tables[1];
            DataTable dtFines = ds.Tables[3];

            // With no student row the method returns an empty string.
            if (dt.Rows.Count > 0)
            {
                DataRow drStudent = dt.Rows[0];
                sb.Append("<table id='tblStudent' class='popupTable' width='80%'>");
                sb.Append("<tr><td align='right' style='width:35%'>Name</td><td style='width:1%'>:</td><td align='left'><span id='spnName'>" + HttpUtility.HtmlEncode(drStudent["StudentName"].ToString()) + "</span></td></tr>");
                sb.Append("<tr><td align='right'>Semester</td><td>:</td><td align='left'><span id='spnSem'>" + drStudent["SemesterName"].ToString() + "</span></td></tr>");

                // The Branch line is shown only when the student has a non-empty branch name.
                if (drStudent["BranchName"].ToString() != "")
                {
                    sb.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'><span id='spnBranch'>" + drStudent["BranchName"].ToString() + "</span></td></tr>");  
                }
                
                sb.Append("</table><br/>");

                // The fee table is rendered only if at least one fee still has a positive balance.
                // Once shown, it also lists fees with zero balance, with their checkbox disabled.
                DataRow[] drs = dtFees.Select("Balance>0");
                if (drs.Length > 0)
                {
                    // dtTemp collects FeeTypeIds already rendered as sub-fees. A later top-level
                    // fee whose id is found there is skipped rather than shown twice.
                    DataTable dtTemp=new DataTable();
                    dtTemp.Columns.Add("FeeId",System.Type.GetType("System.Int16"));
                    DateTime dtDOP = DateTime.Parse(DOP);
                    sb.Append("<table width='100%' class='popupTable' cellspacing='1' id='tblFees'>");
                    sb.Append("<tr class='gvHeaderStyle' align='left'>");
                    sb.Append("<td>S.No</td>");
                    sb.Append("<td></td>");
                    sb.Append("<td>Fee Name</td>");
                    sb.Append("<td align='right'>Amount</td>");
                    sb.Append("<td align='right'>Paid</td>");
                    sb.Append("<td align='right'>Fine/Day</td>");
                    sb.Append("<td align='right'>Total.Fine</td>");
                    sb.Append("<td align='right'>Payble</td>");
                    sb.Append("<td>Due.Date</td>");
                    sb.Append("<td align='right'>Being Paid</td>");
                    sb.Append("<td>Year</td>");
                    sb.Append("</tr>");

                    // i is the suffix shared by one row's element ids such as chk_, txtfine_,
                    // spnPayble and txtfee_, so page script can find the cells of one row. It also
                    // advances past each group heading, so the suffixes are not contiguous. j
                    // numbers top-level fees, counting skipped ones too.
                    int i=1;
                    int j = 0;
                    
                    // Top-level fees have ParentId 0; sub-fees carry their parent's FeeTypeId in
                    // ParentId.
                    DataRow[] dr1 = dtFees.Select("ParentId=0");
                   
                    foreach (DataRow dr in dr1)
                    {
                        DataRow[] tTemp = dtTemp.Select("FeeId=" + dr["FeeTypeId"].ToString());
                        j++;
                        if (tTemp.Length == 0)
                        {
                            double dueAmnt = 0;
                            double payAmnt = 0;
                            double FinePerDay = 0;
                            double tFine = 0;
                            double Balance = 0;
                            sb.Append("<tr align='left'>");
                            sb.Append("<td>" + j + "</td>");
 
                            DataRow[] drSubs = dtFees.Select("ParentId=" + dr["FeeTypeId"].ToString());

                            // A fee with sub-fees becomes a heading row, and each sub-fee gets its
                            // own payable row; a fee without sub-fees is itself the payable row.
                            if (drSubs.Length > 0)
                            {
                                string feeName = dr["FeeName"].ToString();

                                sb.Append("<td colspan='2'><span class='profileSubHead'>" + feeName + "</span></td>");
                                sb.Append("</tr>");

                                i++;

                                foreach (DataRow drSub in drSubs)
                                {
                                    // tFine is reset for each sub-fee so a fine never carries over
                                    // from the previous row.
                                    tFine = 0;
                                    sb.Append("<tr><td></td>");

                                    dueAmnt = System.Convert.ToDouble(drSub["CommitAmount"].ToString());
                                    payAmnt = System.Convert.ToDouble(drSub["PaidAmount"]);
                                    FinePerDay = System.Convert.ToDouble(drSub["FinePerDay"]);
                                    Balance = System.Convert.ToDouble(drSub["Balance"]);
                                    if (drSub["DueDate"] != DBNull.Value)
                                    {
                                        DateTime dtDueDate = System.Convert.ToDateTime(drSub["DueDate"]);
                                        // A fine applies only when the payment date is after the
                                        // due date; DueDays counts whole days, since TimeSpan.Days
                                        // drops any part day.
                                        if (dtDOP > dtDueDate)
                                        {
                                            TimeSpan days = dtDOP - dtDueDate;
                                            int DueDays=days.Days;
                                            // Fine bands for this fee type, sorted by DueDays
                                            // ascending. Each band's DueDays is the last overdue
                                            // day it covers, and its FineAmount is the rate per
                                            // day.
                                            drs = dtFines.Select("FeeTypeId=" + drSub["FeeTypeId"].ToString(),"DueDays");
                                            if (drs.Length > 0)
                                            {
                                                int dd = 0;
                                                int fdd = 0;
                                                int preday=0;
                                                foreach (DataRow drr in drs)
                                                {
                                                    dd =System.Convert.ToInt16(drr["DueDays"]);
                                                    if (fdd == 0)
                                                    {
                                                        fdd = dd;
                                                    }
                                                    else
                                                    {
                                                        // The first band covers dd days; each later band
                                                        // covers the gap to the previous band's DueDays.
                                                        // Example: bands (10, rate 5) and (30, rate 10) with
                                                        // 45 days overdue charge 10 x 5 = 50, leaving 35,
                                                        // then 20 x 10 = 200, leaving 15.
                                                        fdd = dd - preday;
                                                    }
                                                    FinePerDay = System.Convert.ToDouble(drr["FineAmount"]);
                                                    if (DueDays >= fdd)
                                                    {
                                                        tFine = tFine + (fdd * FinePerDay);
                                                        DueDays = DueDays - fdd;
                                                    }
                                                    else
                                                    {
                                                        tFine = tFine + (DueDays * FinePerDay);
                                                        DueDays = 0;
                                                        break;
                                                    }
                                                    preday = dd;
                                                }
                                                // Days left after the last band are charged at that
                                                // band's rate: in the example 15 x 10 = 150, for a
                                                // fine of 400. With only 8 days overdue, the first
                                                // band charges 8 x 5 = 40 and the loop stops.
                                                if (DueDays > 0)
                                                {
                                                    tFine = tFine + (DueDays * FinePerDay);
                                                }
                                            }
                                            else
                                            {
                                                // Without fine bands the fee's own FinePerDay
                                                // applies to every overdue day, e.g. 12 days at 2 =
                                                // 24.
                                                tFine = DueDays * FinePerDay;
                                            }
                                        }
                                    }
                                    tFine = tFine > 0 ? tFine : 0;

                                    // Only rows with a positive balance get an enabled checkbox;
                                    // otherwise the fine is zeroed, so Payable shows just the
                                    // balance.
                                    if (Balance > 0)
                                    {
                                        // The checkbox title carries the sub-fee's FeeTypeId and
                                        // the fee-name cell's title the parent fee's name.
                                        sb.Append("<td> <input type='checkbox' onclick='CheckMe(this)' name='" + i + "' id='chk_" + i + "' title='" + drSub["FeeTypeId"].ToString() +"'/></td><td title='" + feeName + "'>" + drSub["FeeName"].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        sb.Append("<td> <input type='checkbox' onclick='CheckMe(this)' disabled='disabled' name='" + i + "' id='chk_" + i + "' title='" + drSub["FeeTypeId"].ToString() + "'/></td><td title='" + feeName + "'>" + drSub["FeeName"].ToString() + "</td>");
                                        tFine = 0;

                                    }
                                    sb.Append("<td align='right'><span id='spncommit_" + i + "'>" + string.Format("{0:n}", dueAmnt) + "</span></td>");
                                    sb.Append("<td align='right'><span id='spnpaid_" + i + "'>" + string.Format("{0:n}", payAmnt) + "</span></td>");
                                    // After banded fines, FinePerDay holds the rate of the last
                                    // band reached, so this column shows that rate rather than the
                                    // fee's own one.
                                    sb.Append("<td align='right'>" + string.Format("{0:n}", FinePerDay) + "</td>");
                                    sb.Append("<td align='right'><input type='text' id='txtfine_" + i + "' value='" + string.Format("{0:n}", tFine) + "' style='width:75%;text-align:right' disabled='disabled' onblur='CalculateSum()'/></td>");
                                    // Payable is balance plus fine, e.g. 5000 + 400 shows as
                                    // 5,400.00; {0:n} uses the current culture's group separators
                                    // with two decimals.
                                    sb.Append("<td align='right'><span id='spnPayble" + i + "'>" + string.Format("{0:n}", Balance + tFine) + "</span></td>");
                                    sb.Append("<td>" + drSub["DueDate"].ToString() + "</td>");                                     

                                    if (payAmnt < dueAmnt)
                                    {
                                        // Being-paid boxes start at 0.00 and disabled; the box
                                        // title carries the RevenueId and the year cell's title
                                        // the YearId.
                                        sb.Append("<td align='right'><input type='text' value='0.00' style='width:75px;text-align:right;' disabled='disabled'  onblur='changeMe(this);' onclick='SelectMe(this)' id='txtfee_" + i + "' title='" + drSub["RevenueId"] + "'/></td>");
                                    }
                                    else
                                    {
                                        sb.Append("<td align='right'><input type='text' value='0.00' style='width:75px;text-align:right;' disabled='disabled'  onblur='changeMe(this);' onclick='SelectMe(this)' id='txtfee_" + i + "' title='" + drSub["RevenueId"] + "'/></td>");
                                    }
                                    sb.Append("<td align='left' title='" + drSub["YearId"].ToString() + "'>" + drSub["YearName"].ToString() + "</td>");
                                    sb.Append("</tr>");

                                    // Recording the sub-fee's id lets the check at the top of the
                                    // loop skip a later top-level row with the same FeeTypeId.
                                    DataRow dtRow = dtTemp.NewRow();
                                    dtRow["FeeId"] = drSub["FeeTypeId"];
                                    dtTemp.Rows.Add(dtRow);
                                    i++;
                                }
                            }
                            else
                            {
                                // Same fine calculation as for sub-fees, applied to the fee's own
                                // row.
                                dueAmnt = System.Convert.ToDouble(dr["CommitAmount"].ToString());
                                payAmnt = System.Convert.ToDouble(dr["PaidAmount"]);
                                FinePerDay = System.Convert.ToDouble(dr["FinePerDay"]);
                                Balance = System.Convert.ToDouble(dr["Balance"]);
                                if (dr["DueDate"] !=DBNull.Value)
                                {
                                    DateTime dtDueDate = System.Convert.ToDateTime(dr["DueDate"]);
                                    if (dtDOP > dtDueDate)
                                    {
                                        TimeSpan days = dtDOP - dtDueDate;
                                        int DueDays=days.Days;
                                        drs = dtFines.Select("FeeTypeId=" + dr["FeeTypeId"].ToString(),"DueDays");
                                        if (drs.Length > 0)
                                        {
                                            int dd = 0;
                                            int fdd = 0;
                                            int preday=0;
                                            foreach (DataRow drr in drs)
                                            {
                                                dd =System.Convert.ToInt16(drr["DueDays"]);
                                                if (fdd == 0)
                                                {
                                                    fdd = dd;
                                                }
                                                else
                                                {
                                                    fdd = dd - preday;
                                                }
                                                FinePerDay = System.Convert.ToDouble(drr["FineAmount"]);
                                                if (DueDays >= fdd)
                                                {
                                                    tFine = tFine + (fdd * FinePerDay);
                                                    DueDays = DueDays - fdd;
                                                }
                                                else
                                                {
                                                    tFine = tFine + (DueDays * FinePerDay);
                                                    DueDays = 0;
                                                    break;
                                                }
                                                preday = dd;
                                            }
                                            if (DueDays > 0)
                                            {
                                                tFine = tFine + (DueDays * FinePerDay);
                                            }
                                        }
                                        else
                                        {
                                            tFine = DueDays * FinePerDay;
                                        }
                                    }
                                }

                                tFine = tFine > 0 ? tFine : 0;
                                if (Balance > 0)
                                {
                                    sb.Append("<td> <input type='checkbox' onclick='CheckMe(this)' name='" + i + "' id='chk_" + i + "' title='" + dr["FeeTypeId"].ToString() + "'/></td>");
                                }
                                else
                                {
                                    // A fully paid fee keeps its row but gets a disabled checkbox
                                    // and no fine.
                                    sb.Append("<td> <input type='checkbox' onclick='CheckMe(this)' disabled='disabled' name='" + i + "' id='chk_" + i + "' title='" + dr["FeeTypeId"].ToString() + "'/></td>");
                                    tFine = 0;

                                }

                                sb.Append("<td>" + dr["FeeName"].ToString() + "</td>");
                                sb.Append("<td align='right'>" + string.Format("{0:n}", dueAmnt) + "</td>");
                                sb.Append("<td align='right'>" + string.Format("{0:n}", payAmnt) + "</td>");
                                sb.Append("<td align='right'>" + string.Format("{0:n}", FinePerDay) + "</td>");
                                sb.Append("<td align='right'><input type='text' id='txtfine_" + i + "' value='" + string.Format("{0:n}", tFine) + "' style='width:75%;text-align:right' disabled='disabled' onblur='CalculateSum()'/></td>");
                                sb.Append("<td align='right'><span id='spnPayble" + i + "'>" + string.Format("{0:n}", Balance + tFine) + "</span></td>");
                                sb.Append("<td>" + dr["DueDate"].ToString() + "</td>");

                                if (payAmnt < dueAmnt)
                                {
                                    sb.Append("<td align='right'><input type='text' value='0.00' style='width:75px;text-align:right;' disabled='disabled'  onblur='changeMe(this);' onclick='SelectMe(this)' id='txtfee_" + i + "' title='" + dr["RevenueId"] + "'/></td>");
                                }
                                else
                                {
                                    sb.Append("<td align='right'><input type='text' value='0.00' style='width:75px;text-align:right;' disabled='disabled'  onblur='changeMe(this);' onclick='SelectMe(this)' id='txtfee_" + i + "' title='" + dr["RevenueId"] + "'/></td>");
                                }
                                sb.Append("<td align='left' title='" + dr["YearId"].ToString() +"'>" + dr["YearName"].ToString() +"</td>");
                                sb.Append("</tr>");
                                i++;
                            }
                        }
                    }
                    // Read-only total box; its value is not set here.
                    sb.Append("<tr><td colspan='9' align='right'>Amount Being Paid</td>");
                    sb.Append("<td align='right'><input type='text' id='txtBeingPaid' style='text-align:right;width:75px' readonly='readonly'/></td>");
                    sb.Append("</tr>");
                    sb.Append("</table>");

 
                }

            }
        }
        else
        {
            sb.Append("<span class='style24'>Invalid roll number</span>");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Session read access is requested because the paying user's id comes from Session["UserId"].
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string SaveFeePayments(string RollNo, string DOP, string PayMethod, int BankId, string DDNo, string Branch, string DDDate, string FeeTypeIds, string Amounts, string BankName, string FineAmounts, string StudentDetails, string FeeNames, string ReceiptNo, string RevenueIds,string YearIds,string YearNames)
    {
        
        string message = string.Empty;
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        DOP = General.DateConversion(DOP);
        string receiptNo = "";
        // A missing UserId gives 0 through Convert.ToInt16, and a value outside the Int16 range
        // throws.
        int UserId = Convert.ToInt16(Session["UserId"]);

        // One row per fee being paid, handed to InsertFeePaymentDetails. Its column types mean
        // every id and amount string must parse, and each YearId must fit in a byte.
        DataTable dtFees = new DataTable();
        dtFees.TableName = "TblFees";
        dtFees.Columns.Add("FeeTypeId", System.Type.GetType("System.Int16"));
        dtFees.Columns.Add("RevenueId", System.Type.GetType("System.Int16"));
        dtFees.Columns.Add("PayingAmount", System.Type.GetType("System.Double"));
        dtFees.Columns.Add("FineAmount", System.Type.GetType("System.Double"));
        dtFees.Columns.Add("YearId", System.Type.GetType("System.Byte"));

        // All list parameters are pipe-separated, parallel by index and end with a separator. For
        // example, "5|7|" splits into 5, 7 and an empty last item, which the loop bound Length - 1
        // leaves out.
        string[] arrFeeTypes = FeeTypeIds.Split('|');
        string[] arrRevenueIds = RevenueIds.Split('|');

        string[] arrAmounts = Amounts.Split('|');
        string[] arrFines = FineAmounts.Split('|');

        string[] arrYears = YearIds.Split('|');
        string[] arrYearNames = YearNames.Split('|');
        bool IsSinglePrint = true;
        // The loop length comes from FeeTypeIds, so each other list needs at least as many items.
        for (int i = 0; i < arrFeeTypes.Length - 1; i++)
        {
            DataRow dr = dtFees.NewRow();
            dr["FeeTypeId"] = arrFeeTypes[i];
            dr["RevenueId"] = arrRevenueIds[i];
            dr["PayingAmount"] = arrAmounts[i];
            dr["FineAmount"] = arrFines[i];
            dr["YearId"] = arrYears[i];
            dtFees.Rows.Add(dr);
            // Any fee with RevenueId 2 or 3 clears IsSinglePrint, which is passed on to
            // InsertFeePaymentDetails.
            if (arrRevenueIds[i] == "2" || arrRevenueIds[i] == "3")
            {
                IsSinglePrint = false;
            }
        }

        // An empty DD date is passed on as an empty string; only a given date is converted.
        if (DDDate != "")
        {
            DDDate = General.DateConversion(DDDate);
        }

        StringBuilder sbRpt = new StringBuilder();
        StringBuilder sbErr = new StringBuilder();
        // An empty message means the save succeeded and receiptNo has been filled by the call; any
        // other text is returned to the caller as it stands.
        message = objAdmin.InsertFeePaymentDetails(RollNo, DOP, PayMethod, BankId, DDNo, Branch, DDDate, BankName, out receiptNo, dtFees, ReceiptNo, IsSinglePrint, UserId, 0, "");

        if (message == "")
        {
            // StudentDetails follows the same pipe rule; ReceiptGeneration prints items 0 to 2 as
            // roll number, name and semester.
            string[] studentDetails = StudentDetails.Split('|');
            // A receipt number supplied by the caller is kept over the one returned by the insert.
            if (ReceiptNo == "")
            {
                ReceiptNo = receiptNo.ToString();
            }
            string[] arrFeeNames = FeeNames.Split('|');
            // The receipt block is rendered hidden with display:none.
            sbRpt.Append("<div id='tblReport' style='background-color:White;display:none'>");
            sbRpt.Append(ReceiptGeneration(ReceiptNo, arrFeeNames, arrAmounts, "ORIGINAL", DOP, studentDetails, arrFines, arrYearNames));
            // Line breaks pad the gap between the two copies, fewer as the fee list grows. Four
            // fees plus the empty last item give 13 - 5 = 8 breaks, and 13 or more items give
            // none.
            for (int i = 13 - arrFeeNames.Length; i > 0; i--)
            {
                sbRpt.Append("<br/>");
            }
            sbRpt.Append(ReceiptGeneration(ReceiptNo, arrFeeNames, arrAmounts, "DUPLICATE", DOP, studentDetails, arrFines, arrYearNames));
            sbRpt.Append("</div>");
        }
        else
        {
            sbErr.Append(message);
        }

        // Exactly one of the builders has content, so the result is either the receipt HTML or the
        // error message.
        return sbRpt.Append(sbErr).ToString();

    }

    /// <summary>
    /// Each arrFeeNames item is "fee~group", and every item before the empty last one must contain
    /// a ~ or reading arrval[1] throws. arrAmounts and arrFine are read at the same index.
    /// </summary>
    private string ReceiptGeneration(string receiptNo, string[] arrFeeNames, string[] arrAmounts,string ReportName,string payDate,string[] studentDetails,string[] arrFine,string[] arryearNames)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(General.ReportHead(ReportName));
        sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        sb.Append("<tr align='left'>");
        sb.Append("<td style='width:15%' align='left' class='reportHeading1'>ReceiptNo</td><td style='width:1%'>:</td><td class='reportData1' style='width:34%'>" + receiptNo + "</td>");
        sb.Append("<td style='width:15%' align='left' class='reportHeading1'>Date</td><td style='width:1%'>:</td><td style='width:34%' class='reportData1'>" + payDate + "</td>");
        sb.Append("</tr>");
        sb.Append("<tr align='left'><td class='reportHeading1'>Roll.No</td><td>:</td><td class='reportData1'>" + studentDetails[0] + "</td><td class='reportHeading1'>Name</td><td>:</td><td class='reportData1'>" + studentDetails[1] + "</td></tr>");
        sb.Append("<tr align='left'><td class='reportHeading1'>Semester</td><td>:</td><td class='reportData1' align='left'>" + studentDetails[2] + "</td></tr>");
        sb.Append("</table><br/>");

        sb.Append("<table width='90%' cellspacing='0' cellpadding='2'>");
        sb.Append("<tr><td style='width:5%'></td><td style='width:5%'>&nbsp;</td><td style='width:45%'></td><td style='width:30%'></td><td>&nbsp;</td></tr>");
        decimal amnt =0;
        decimal totFine = 0;
        int i = 0;
        int k = 0;
        // preHeadYear holds the last group label written, so consecutive items of one group share
        // a single heading.
        string preHeadYear = "";
        int sNo = 0;
        for (i = 0; i < arrFeeNames.Length - 1; i++)
        {
            string strval = arrFeeNames[i];
            string[] arrval = strval.Split('~');
            sNo++;
            double amnt1 = 0;
            if (arrval[1] != "")
            {
                // A new or changed group label emits a numbered heading row, then the fee as an
                // indented row; items with an empty label are numbered rows of their own. sNo
                // counts items, so a heading shows the number of its first item.
                if ((preHeadYear=="") || ((arrval[1] != preHeadYear)))
                {
                    sb.Append("<tr class='receiptData'><td align='center'>"+sNo+"</td><td>&nbsp;</td>");
                    sb.Append("<td align='left'><b>" + arrval[1] + "</b></td></tr>");
                    k++;
                }
                sb.Append("<tr class='receiptData'><td>&nbsp;</td><td>&nbsp;</td><td align='left'>&nbsp;&nbsp;&nbsp;" + arrval[0] + "</td>");
                amnt1 = System.Convert.ToDouble(arrAmounts[i]);
                
                sb.Append("<td align='right'>" + amnt1.ToString("#.00") + "</td><td>&nbsp;</td>");
                sb.Append("</tr>");
                k++;
                preHeadYear = arrval[1];
            }
            else
            {
                sb.Append("<tr class='receiptData'><td align='center'>"+sNo+"</td><td>&nbsp;</td>");
                amnt1 = System.Convert.ToDouble(arrAmounts[i]);

                sb.Append("<td align='left'>" + arrval[0] + "</td>");
                sb.Append("<td align='right'>" + amnt1.ToString("#.00") + "</td><td>&nbsp;</td>");
                sb.Append("</tr>");
                k++;
            }
            // Amounts and fines are totalled as decimals for the total and its words, while each
            // item's figure was printed from a double with #.00.
            amnt = amnt + System.Convert.ToDecimal(arrAmounts[i]);
            totFine = totFine + System.Convert.ToDecimal(arrFine[i]);
        }
        if (totFine > 0)
        {
            // The Late Fee row is numbered i + 1, where i ends at the item count: 4 fees give
            // number 5.
            sb.Append("<tr class='reportData1'><td>"+System.Convert.ToString(i+1)+"</td><td align='left'>Late Fee</td><td align='right'>" + string.Format("{0:0.00}", totFine) + "</td></tr>");
        }
        // The printed total is fees plus fines, e.g. 3000 + 400 = 3400.00, and the same value is
        // converted to words below.
        amnt = amnt  + totFine;

        sb.Append("<tr class='reportHeading1' ><td colspan='3' align='right'>Total</td><td align='right'>" + string.Format("{0:0.00}", amnt) + "</td></tr>");

        AmountInWords.AmountInWords objWords = new AmountInWords.AmountInWords();
        sb.Append("<tr class='reportHeading1'><td colspan='3' align='right'>" + objWords.ConvertIntoWords(amnt) + "</td></tr>");

        sb.Append("<tr><td colspan='3' style='height:50px'>&nbsp;</td></tr>");
        sb.Append("<tr><td colspan='3'>");

        sb.Append("<table width='100%' cellspacing='0' cellpadding='0'>");
        sb.Append("<tr class='reportHeading1'>");
        sb.Append("<td style='width:25%'>Student Signature</td>");
        sb.Append("<td style='width:25%'>A.O Signature</td>");
        sb.Append("<td style='width:25%'>Management Signature</td>");
        sb.Append("<td style='width:25%'>Accountant Signature</td>");
        sb.Append("</tr>");
        sb.Append("</table>");
        sb.Append("</td></tr>");
        sb.Append("</table>");

        return sb.ToString();
    }
}
