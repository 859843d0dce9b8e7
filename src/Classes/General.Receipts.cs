/*
 * Renders a stored receipt as printable HTML and resolves a student's photo path, both through a
 * new CAPAdminDAL on each call. ReceiptOnWhitePaper takes the header fields from the first row
 * that GetReceipt returns and lists every row as a fee line. It then adds late fees, the total in
 * figures and in words, the payment details and the signature boxes.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using NsCAPDAL;

public partial class General
{
    // A stored receipt printed on plain paper: read by its number (and date, when given; the callers'
    // DataSet is not read).
    public string ReceiptOnWhitePaper(DataSet dsReceipt, string receiptNo, string receiptDate)
    {
        DataTable dt = new CAPAdminDAL().GetReceipt(receiptNo, receiptDate);
        // An unknown receipt gives a short message instead of a receipt; the receipt number is
        // encoded because it comes from the caller.
        if (dt.Rows.Count == 0)
            return "<span class='style24'>Receipt " + HttpUtility.HtmlEncode(receiptNo) + " not found</span>";
        DataRow drReceipt = dt.Rows[0];
        StringBuilder sb = new StringBuilder();
        sb.Append(ReportHead("FEE RECEIPT"));
        sb.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        sb.Append("<tr align='left'><td style='width:15%' class='reportHeading1'>ReceiptNo</td><td style='width:1%'>:</td><td class='reportData1' style='width:34%'>" + HttpUtility.HtmlEncode(drReceipt["ReceiptNo"].ToString()) + "</td>");
        sb.Append("<td style='width:15%' class='reportHeading1'>Date</td><td style='width:1%'>:</td><td class='reportData1' style='width:34%'>" + Convert.ToDateTime(drReceipt["ReceiptDate"]).ToString("dd/MM/yyyy") + "</td></tr>");
        sb.Append("<tr align='left'><td class='reportHeading1'>Roll.No</td><td>:</td><td class='reportData1'>" + HttpUtility.HtmlEncode(drReceipt["RollNo"].ToString()) + "</td><td class='reportHeading1'>Name</td><td>:</td><td class='reportData1'>" + HttpUtility.HtmlEncode(drReceipt["StudentName"].ToString()) + "</td></tr>");
        sb.Append("<tr align='left'><td class='reportHeading1'>Course</td><td>:</td><td class='reportData1'>" + HttpUtility.HtmlEncode(drReceipt["CourseName"].ToString()) + "</td><td class='reportHeading1'>Semester</td><td>:</td><td class='reportData1'>" + HttpUtility.HtmlEncode(drReceipt["SemesterName"].ToString()) + "</td></tr>");
        sb.Append("</table><br/>");
        sb.Append("<table width='90%' cellspacing='0' cellpadding='2'>");
        sb.Append("<tr class='reportHeading1'><td style='width:5%'>Sl.No</td><td style='width:65%' align='left'>Particulars</td><td align='right'>Amount</td></tr>");
        decimal amount = 0, fine = 0;
        int i = 0;
        // Lines are numbered from 1, while the fines of all lines are summed into a single Late
        // Fee row.
        foreach (DataRow dr in dt.Rows)
        {
            i++;
            sb.Append("<tr class='reportData1'><td>" + i + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["FeeName"].ToString()) + " ( " + dr["YearName"] + " )</td>");
            sb.Append("<td align='right'>" + string.Format("{0:0.00}", dr["Amount"]) + "</td></tr>");
            amount += Convert.ToDecimal(dr["Amount"]);
            fine += Convert.ToDecimal(dr["FineAmount"]);
        }
        // Late Fee takes the next serial number and appears only when the fines add up to more
        // than zero. For example, lines of 1500.00 and 500.00 with fines of 50 and 0 give rows 1
        // and 2, Late Fee as row 3 with 50.00, and a total of 2050.00.
        if (fine > 0)
            sb.Append("<tr class='reportData1'><td>" + (i + 1) + "</td><td align='left'>Late Fee</td><td align='right'>" + string.Format("{0:0.00}", fine) + "</td></tr>");
        // The fine is added after the loop so that both the Total and the amount in words cover
        // it.
        amount += fine;
        sb.Append("<tr class='reportHeading1'><td colspan='2' align='right'>Total</td><td align='right'>" + string.Format("{0:0.00}", amount) + "</td></tr>");
        sb.Append("<tr class='reportHeading1'><td colspan='3' align='right'>" + new AmountInWords.AmountInWords().ConvertIntoWords(amount) + "</td></tr>");
        sb.Append("<tr class='reportData1'><td colspan='3' align='left'>Paid by " + drReceipt["PayMethodName"]);
        // For any pay method other than "CA", the instrument number, its date when present, and
        // the bank and branch follow.
        if (drReceipt["PayMethod"].ToString() != "CA")
            sb.Append(" No. " + HttpUtility.HtmlEncode(drReceipt["DDNo"].ToString()) + (drReceipt["DDDate"] == DBNull.Value ? "" : " Dt. " + Convert.ToDateTime(drReceipt["DDDate"]).ToString("dd/MM/yyyy"))
                + " " + HttpUtility.HtmlEncode(drReceipt["BankName"] + " " + drReceipt["Branch"]));
        // Remarks go on a new line in the same cell, encoded like the other stored text.
        sb.Append("<br/>" + HttpUtility.HtmlEncode(drReceipt["Remarks"].ToString()) + "</td></tr>");
        sb.Append("<tr><td colspan='3' style='height:50px'>&nbsp;</td></tr>");
        sb.Append("<tr><td colspan='3'><table width='100%' cellspacing='0' cellpadding='0'><tr class='reportHeading1'>");
        sb.Append("<td style='width:25%'>Student Signature</td><td style='width:25%'>A.O Signature</td><td style='width:25%'>Management Signature</td><td style='width:25%'>Accountant Signature</td>");
        sb.Append("</tr></table></td></tr>");
        sb.Append("</table>");
        return sb.ToString();
    }

    // The student's photo as stored (a path under the web root), for a page one folder down.
    public string RetunStudentPhotoPath(string rollNo, string studentId)
    {
        // studentId is converted first: null becomes 0 through Convert.ToInt32, and non-numeric
        // text throws FormatException.
        return "../" + new CAPAdminDAL().GetStudentPhoto(Convert.ToInt32(studentId), rollNo);
    }
}
