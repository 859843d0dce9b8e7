/*
 * Renders fee summaries as HTML tables for Ajax callers. Each method takes a course, branch and
 * semester, loads a DataSet from the data layer and reads a list of fee heads from one table.
 * Those heads become the columns, and each row of the other table supplies one value per head. The
 * result is returned as a markup string for the page's script to insert.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Feepayments_feeadjustments : System.Web.UI.Page
{
    [Ajax.AjaxMethod]
    public string ShowFeeTotals(int courseId, int branchId, int semId)
    {
        StringBuilder sb = new StringBuilder();

        // Assigns the shared objAdmin field declared in the other half of this partial class, so
        // each call gets its own data-access instance.
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = objAdmin.GetFeeTotals(courseId, branchId, semId);

        // The result must hold at least two tables: fee rows first, then the fee heads that drive
        // the columns.
        DataTable dtfees = ds.Tables[0];
        DataTable dtheads = ds.Tables[1];

        sb.Append("<table width='96%' class='popupTable' cellspacing='0'>");
        sb.Append("<tr class='gvHeaderStyle'>");
        sb.Append("<td style='width:10%'>Sl.No</td>");
        sb.Append("<td style='width:30%' align='left'>Fee Name</td>");
        foreach (DataRow dr in dtheads.Rows)
        {
            // Header text comes from FeeTypeName, but the cell lookup below uses the head row's
            // first column. Both must name the same fee type so captions line up with values.
            sb.Append("<td align='right'>" + dr["FeeTypeName"].ToString() + "</td>");
        }
        sb.Append("<td style='width:10%' align='right'>Total</td>");
        sb.Append("</tr>");
        int sno = 1;
        foreach (DataRow dr in dtfees.Rows)
        {
            sb.Append("<tr>");
            sb.Append("<td>" + sno.ToString() + "</td>");
            sb.Append("<td align='left'>" + dr["FeeDesc"].ToString() + "</td>");
            foreach (DataRow dh in dtheads.Rows)
            {
                // The first column of each head row is used as a column name in the fee row, so
                // every fee row must carry one column per head.
                sb.Append("<td align='right'>"+dr[dh[0].ToString()].ToString()+"</td>");
            }
            // Convert.ToInt32 rounds a fractional TOTAL to a whole number before display, so
            // 1250.50 would show as 1250.
            int Total = Convert.ToInt32(dr["TOTAL"]);
            sb.Append("<td align='right'>" + Total.ToString() + "</td>");
            sb.Append("</tr>");
            sno++;
        }
        sb.Append("</table>");
        return sb.ToString();
    }
    [Ajax.AjaxMethod]
    public string ShowStudents(int courseId, int branchId, int semId)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = objAdmin.GetStudentFees(courseId, branchId, semId);
        DataTable dtStudents = ds.Tables[0];
        // Fee heads are read from the third table; the second table is not read here.
        DataTable dtFees = ds.Tables[2];
        // If there are no students the method returns an empty string instead of an empty table.
        if (dtStudents != null && dtStudents.Rows.Count > 0)
        {
            sb.Append("<table width='96%' class='popupTable' cellspacing='0'>");
            sb.Append("<tr class='gvHeaderStyle'><td style='width:5%'>Sl.No</td>");
            sb.Append("<td style='width:10%' align='left'>Roll.No</td>");
            sb.Append("<td style='width:25%' align='left'>Student Name</td>");
            foreach (DataRow dr in dtFees.Rows)
            {
                sb.Append("<td align='right'>" + dr["FeeDesc"].ToString() + "</td>");
            }
            sb.Append("<td style='width:10%' align='right'>Total</td>");
            sb.Append("</tr>");
            int sno = 1;
            foreach (DataRow dr in dtStudents.Rows)
            {
                sb.Append("<tr>");
                sb.Append("<td>" + sno + "</td>");
                // The seat type appears only as a tooltip on the roll number.
                sb.Append("<td align='left' title='"+dr["SeatType"].ToString()+"'>" + dr["RollNo"].ToString() + "</td>");
                sb.Append("<td align='left'>" + System.Web.HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");

                foreach (DataRow dh in dtFees.Rows)
                {
                    // Each fee head's first column names the matching amount column in the student
                    // row.
                    sb.Append("<td align='right'>"+dr[dh[0].ToString()].ToString()+"</td>");
                }

                sb.Append("<td align='right'>" + dr["Total"].ToString() + "</td>");
                sb.Append("</tr>");
                sno++;
            }
            sb.Append("</table>");
        }

        return sb.ToString();
    }
}
