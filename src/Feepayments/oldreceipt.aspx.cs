/*
 * Serves an Ajax search over fee receipts and turns the result into an HTML fragment for the page
 * script. ShowReceipts converts the optional dates, asks CAPAdminDAL.SearchReceipts for matches
 * and chooses a layout from the shape of the returned DataSet. A one-table result becomes a list
 * with a print icon per receipt that calls the client function _showReceipt with that receipt's
 * number and date. A three-table result is handed to General.ReceiptOnWhitePaper and wrapped in a
 * hidden div. ReceiptGeneration separately builds a printable receipt from a report title, student
 * details and a fee table, ending with the total in words and signature captions.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using NsCAPDAL;

public partial class Feepayments_oldreceipt : System.Web.UI.Page
{
    /// <summary>
    /// Assigned a new CAPAdminDAL in ShowReceipts before each search.
    /// </summary>
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both types are registered because the page script calls ShowReceipts of this class and
        // AjaxGeneral.ShowReceiptNumbers.
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_oldreceipt));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
    }

    [Ajax.AjaxMethod]
    public string ShowReceipts(string receiptNo, string fromDate, string toDate)
    {
        StringBuilder html = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Empty dates are passed on to the search as empty strings; only non-empty ones go through
        // General.DateConversion.
        if (fromDate != string.Empty)
        {
            fromDate = General.DateConversion(fromDate);
        }
        if (toDate != string.Empty)
        {
            toDate = General.DateConversion(toDate);
        }
        double totalAmount = 0d;
        DataSet receipts = objAdmin.SearchReceipts(receiptNo, fromDate, toDate, ref totalAmount);
        if (receipts != null)
        {
            // The number of tables decides the layout: one table gives the search list, three give
            // the white-paper receipt, and any other count falls through and returns an empty
            // string.
            int tableCount = receipts.Tables.Count;
            if (tableCount == 1)
            {
                DataTable receiptTable = receipts.Tables[0];
                // An empty single table gives a "No data found" message instead of a header-only
                // table.
                if (receiptTable.Rows.Count > 0)
                {
                    html.Append("<center><table width='75%' class='popupTable' cellspacing='0' id='tblReceipts'>");
                    html.Append("<tr class='gvHeaderStyle'>");
                    html.Append("<td align='center'>Sl.No</td>");
                    html.Append("<td align='left'>Receipt.No</td>");
                    html.Append("<td align='center'>Receipt.Date</td>");
                    html.Append("<td align='left'>Received.From</td>");
                    html.Append("<td align='right'>Amount</td>");
                    html.Append("<td>&nbsp;</td>");
                    html.Append("<td></td>");
                    html.Append("</tr>");
                    int slNo = 1;
                    foreach (DataRow row in receiptTable.Rows)
                    {
                        html.Append("<tr>");
                        html.Append("<td align='center'>" + slNo + "</td>");
                        // Each database value is HTML encoded so text from the data cannot break
                        // the table markup.
                        html.Append("<td align='left'>" + HttpUtility.HtmlEncode(row["ReceiptNo"].ToString()) + "</td>");
                        html.Append("<td align='center'>" + HttpUtility.HtmlEncode(row["ReceiptDate"].ToString()) + "</td>");
                        html.Append("<td align='left'>" + HttpUtility.HtmlEncode(row["ReceivedFrom"].ToString()) + "</td>");
                        html.Append("<td align='right'>" + HttpUtility.HtmlEncode(row["receiptamount"].ToString()) + "</td>");
                        html.Append("<td>&nbsp;</td>");
                        // Values are JavaScript-string encoded first so quotes stay inside the
                        // script literals, then HTML encoded because the call sits in a
                        // double-quoted onclick attribute, which the browser decodes before
                        // running the script.
                        html.Append("<td><div class='printimage' onclick=\"_showReceipt('" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(row["ReceiptNo"].ToString())) + "','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(row["ReceiptDate"].ToString())) + "')\"></div></td>");
                        html.Append("</tr>");
                        slNo++;
                    }
                    html.Append("</table></center>");
                }
                else
                {
                    html.Append("<span class='style24'>No data found !</span>");
                }
            }
            else if (tableCount == 3)
            {
                General general = new General();
                // The receipt is wrapped with display:none, so it stays invisible until something
                // on the client changes that style.
                html.Append("<center><div id='tblReport' style='background-color:White;display:none'>");
                // Receives the receipt number as given and fromDate after conversion, not the raw
                // input.
                html.Append(general.ReceiptOnWhitePaper(receipts, receiptNo, fromDate));
                html.Append("</div></center>");
            }
        }
        else
        {
            // A null DataSet is the only case reported as a database error.
            html.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return html.ToString();
    }

    /// <summary>
    /// studentDetails must hold at least three entries, read as roll no, name and semester; _dtfees
    /// must have FeeName and Amount columns.
    /// </summary>
    private string ReceiptGeneration(string ReportName, string payDate, string[] studentDetails, DataTable _dtfees, string receiptNo)
    {
        StringBuilder html = new StringBuilder();
        html.Append(General.ReportHead(ReportName));
        html.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        html.Append("<tr align='left'>");
        html.Append("<td style='width:15%' align='left' class='reportHeading1'>ReceiptNo</td><td style='width:1%'>:</td><td class='reportData1' style='width:34%'>" + HttpUtility.HtmlEncode(receiptNo) + "</td>");
        html.Append("<td style='width:15%' align='left' class='reportHeading1'>Date</td><td style='width:1%'>:</td><td style='width:34%' class='reportData1'>" + HttpUtility.HtmlEncode(payDate) + "</td>");
        html.Append("</tr>");
        html.Append("<tr align='left'><td class='reportHeading1'>Roll.No</td><td>:</td><td class='reportData1'>" + HttpUtility.HtmlEncode(studentDetails[0]) + "</td><td class='reportHeading1'>Name</td><td>:</td><td class='reportData1'>" + HttpUtility.HtmlEncode(studentDetails[1]) + "</td></tr>");
        html.Append("<tr align='left'><td class='reportHeading1'>Semester</td><td>:</td><td class='reportData1' align='left'>" + HttpUtility.HtmlEncode(studentDetails[2]) + "</td></tr>");
        html.Append("</table><br/>");
        html.Append("<table width='90%' cellspacing='0' cellpadding='2'>");
        html.Append("<tr class='reportHeading1'><td style='width:5%'>Sl.No</td><td style='width:65%' align='left'>Particulars</td><td align='right'>Amount</td></tr>");
        decimal total = 0m;
        int slNo = 1;
        foreach (DataRow fee in _dtfees.Rows)
        {
            double amount = Convert.ToDouble(fee["Amount"]);
            html.Append("<tr class='reportData1' >");
            html.Append("<td>" + slNo + "</td>");
            html.Append("<td align='left'>" + HttpUtility.HtmlEncode(fee["FeeName"].ToString()) + "</td>");
            // The 0.00 format always shows two decimals, e.g. 250 is printed as "250.00".
            html.Append("<td align='right'>" + string.Format("{0:0.00}", amount) + "</td>");
            html.Append("</tr>");
            // Each amount is added as a decimal, so fees of 1500.5 and 250 give a total of
            // 1750.50, which is both printed and passed to ConvertIntoWords.
            total += Convert.ToDecimal(amount);
            slNo++;
        }
        html.Append("<tr class='reportHeading1' ><td colspan='2' align='right'>Total</td><td align='right'>" + string.Format("{0:0.00}", total) + "</td></tr>");
        AmountInWords.AmountInWords words = new AmountInWords.AmountInWords();
        // The text from ConvertIntoWords is appended without HTML encoding.
        html.Append("<tr class='reportHeading1'><td colspan='3' align='right'>" + words.ConvertIntoWords(total) + "</td></tr>");
        html.Append("<tr><td colspan='3' style='height:50px'>&nbsp;</td></tr>");
        html.Append("<tr><td colspan='3'>");
        html.Append("<table width='100%' cellspacing='0' cellpadding='0'>");
        html.Append("<tr class='reportHeading1'>");
        html.Append("<td style='width:25%'>Student Signature</td>");
        html.Append("<td style='width:25%'>A.O Signature</td>");
        html.Append("<td style='width:25%'>Management Signature</td>");
        html.Append("<td style='width:25%'>Accountant Signature</td>");
        html.Append("</tr>");
        html.Append("</table>");
        html.Append("</td></tr>");
        html.Append("</table>");
        return html.ToString();
    }
}
