/*
 * Builds a fee receipt on the first load from query-string values, HTML-encoding each one before
 * joining them into an HTML table that becomes the inner HTML of divReceipt.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class FeeReceipt : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The receipt markup is built only on the initial request, not on postbacks.
        if (!IsPostBack)
        {
            // A missing key gives null, and concatenating null adds empty text, so the receipt
            // still renders.
            string amt = HttpUtility.HtmlEncode(Request.QueryString["amt"]);
            string sname = HttpUtility.HtmlEncode(Request.QueryString["sname"]);
            string pmode = HttpUtility.HtmlEncode(Request.QueryString["pmode"]);
            string bank = HttpUtility.HtmlEncode(Request.QueryString["bank"]);
            string chqdt = HttpUtility.HtmlEncode(Request.QueryString["chqdt"]);
            string chqno = HttpUtility.HtmlEncode(Request.QueryString["chqno"]);
            string towards = HttpUtility.HtmlEncode(Request.QueryString["towards"]);
            string recpno = HttpUtility.HtmlEncode(Request.QueryString["recpno"]);
            StringBuilder sb = new StringBuilder();
            sb.Append("<table width='100%' border='0' class='gvStyle' cellspacing='3' cellpadding='3'><tr align='center' class='gvHeaderStyle'><td colspan='2' style='font-size:18px'><b>Northbridge Institute of Technology</b></td></tr>");
            sb.Append("<tr align='center' class='gvHeaderStyle'><td colspan='2' style='font-size:16px'><b>Receipt</b></td></tr>");
            // The date printed is the current time after General.ConvertUTCTimeToIndianTime, shown
            // as day-month-year.
            sb.Append("<tr><td style='width:15%'><b>Receipt No: </b>" + recpno + "</td><td align='right'><b>Date: </b>" + General.ConvertUTCTimeToIndianTime().ToString("dd-MM-yyyy") + "</td></tr>");
            sb.Append("<tr><td colspan='2' style='font-size:14px'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Received with thanks from " + sname + " Rupees " + amt + " by " + pmode);
            // The match is exact and case-sensitive, so "cash" or a missing pmode takes the cheque
            // branch.
            if (pmode != "Cash")
            {
                // Closes the sentence row, then adds a row with the instrument number, its date
                // and the bank.
                sb.Append("</td></tr><tr><td colspan='2'><b>No: </b>" + chqno + "  <b>Date :</b>" + chqdt + " drawn on " + bank + "</td></tr>");
                sb.Append("<tr><td colspan='2' style='font-size:14px'>towards " + towards + "</td></tr>");
            }
            else
            {
                // For cash, the "towards" text finishes the same row and closes it.
                sb.Append(" towards " + towards + "</td></tr>");
            }
            // The amount appears again in a final row beside a signature label.
            sb.Append("<tr><td style='font-size:15px'><b>Rs :</b>" + amt + "</td><td align='right'>Signature</td></tr></table>");
            divReceipt.InnerHtml = sb.ToString();
        }

    }
}
