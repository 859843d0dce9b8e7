/*
 * Builds a student's fee card as one HTML fragment inside the div tblReport. That id is the
 * default target of the print and export buttons from AppendUtilityButtons(bool, string). It reads
 * the three tables of GetStudentFeeCard in order: Tables[0] for the student header, Tables[1] for
 * the fee lines and Tables[2] for the receipts. Each flag turns one section on or off.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

// A student's fee card: who the student is, the fees of each year with what was paid and is due,
// and the receipts.
public partial class General
{
    public string ShowStudentFeeCard(string rollNo, bool showStudent, bool showFees, bool showReceipts)
    {
        DataSet ds = dal.GetStudentFeeCard(rollNo);
        // Only the student row decides validity: an unknown roll number leaves Tables[0] empty,
        // and the message replaces the whole card whatever the flags say.
        if (ds.Tables[0].Rows.Count == 0)
            return "<span class='style24'>Invalid Roll Number !</span>";

        StringBuilder sb = new StringBuilder("<div id='tblReport'>");
        DataRow st = ds.Tables[0].Rows[0];
        if (showStudent)
        {
            // Text fields are HTML-encoded before they go into the markup, and Course and Branch
            // share one cell, separated by a comma.
            sb.Append("<table class='reportTable' width='100%'><tr><td>Roll.No: " + HttpUtility.HtmlEncode(st["RollNo"].ToString())
                + "</td><td>Name: " + HttpUtility.HtmlEncode(st["StudentName"].ToString()) + "</td><td>Course: " + HttpUtility.HtmlEncode(st["CourseName"].ToString())
                + ", " + HttpUtility.HtmlEncode(st["Branch"].ToString()) + "</td></tr><tr><td>Class: " + HttpUtility.HtmlEncode(st["SemesterName"].ToString())
                + "</td><td>Batch: " + st["Batch"] + "</td><td>Seat: " + HttpUtility.HtmlEncode(st["SeatType"].ToString()) + "</td></tr></table>");
        }
        if (showFees)
        {
            sb.Append("<table class='reportTable' width='100%' cellspacing='0'><tr class='reportHeading2WithBackground'><td>Year</td><td>Fee</td>"
                + "<td align='right'>Committed</td><td align='right'>Reimbursable</td><td align='right'>Paid</td><td align='right'>Govt.Paid</td>"
                + "<td align='right'>Balance</td><td>Due.Date</td></tr>");
            double committed = 0, paid = 0, govtPaid = 0, balance = 0;
            foreach (DataRow dr in ds.Tables[1].Rows)
            {
                sb.Append("<tr><td class='cellBorder'>" + dr["YearName"] + "</td><td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["FeeName"].ToString())
                    + "</td><td class='cellBorder' align='right'>" + IndianCultureAmount(dr["Amount"]) + "</td><td class='cellBorder' align='right'>" + IndianCultureAmount(dr["RAmount"])
                    + "</td><td class='cellBorder' align='right'>" + IndianCultureAmount(dr["PaidAmount"]) + "</td><td class='cellBorder' align='right'>" + IndianCultureAmount(dr["GovtPaid"])
                    + "</td><td class='cellBorder' align='right'>" + IndianCultureAmount(dr["BalanceAmount"]) + "</td><td class='cellBorder'>"
                    + (dr["DueDate"] == DBNull.Value ? "" : Convert.ToDateTime(dr["DueDate"]).ToString("dd/MM/yyyy")) + "</td></tr>");
                // Committed is the whole fee, the student's share plus the reimbursable one
                // (Amount in StudentFeesSql). The balance is that less both payments: a line of
                // 50,000 with 30,000 paid and 10,000 paid by the government adds 10,000 to
                // balance, shown as 10,000.00.
                committed += Convert.ToDouble(dr["Amount"]);
                paid += Convert.ToDouble(dr["PaidAmount"]);
                govtPaid += Convert.ToDouble(dr["GovtPaid"]);
                balance += Convert.ToDouble(dr["BalanceAmount"]);
            }
            // The Reimbursable column gets no total, so its cell is left empty to keep the eight
            // columns aligned.
            sb.Append("<tr class='reportHeading2'><td colspan='2'>Total</td><td align='right'>" + IndianCultureAmount(committed) + "</td><td></td><td align='right'>"
                + IndianCultureAmount(paid) + "</td><td align='right'>" + IndianCultureAmount(govtPaid) + "</td><td align='right'>" + IndianCultureAmount(balance) + "</td><td></td></tr></table>");
        }
        if (showReceipts)
        {
            sb.Append("<table class='reportTable' width='100%' cellspacing='0'><tr class='reportHeading2WithBackground'><td>Receipt.No</td><td>Date</td><td>Mode</td><td align='right'>Amount</td></tr>");
            // Each receipt's Amount already includes its fines, because GetStudentFeeCard sums
            // Amount plus FineAmount per receipt.
            foreach (DataRow dr in ds.Tables[2].Rows)
                sb.Append("<tr><td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["ReceiptNo"].ToString()) + "</td><td class='cellBorder'>" + Convert.ToDateTime(dr["ReceiptDate"]).ToString("dd/MM/yyyy")
                    + "</td><td class='cellBorder'>" + dr["PayMethod"] + "</td><td class='cellBorder' align='right'>" + IndianCultureAmount(dr["Amount"]) + "</td></tr>");
            sb.Append("</table>");
        }
        // The closing div is appended whichever sections were shown, so a call with every flag
        // false returns an empty tblReport.
        return sb.Append("</div>").ToString();
    }
}
