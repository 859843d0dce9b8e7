/*
 * Builds two HTML summary tables for Ajax callers, one per fee and one per student, for a course,
 * branch, semester and date range. Each method asks the data layer for a DataSet and reads its
 * tables by position: table 0 holds the amount rows, table 1 the fee-type heads and table 2 the
 * revenue groups. For each revenue group it writes a title row, a header row with one column per
 * head belonging to that group, and then the amount rows of that group. Rows are tied to their
 * group by comparing RevenueId values as strings, so no lookup structure is built and every pass
 * rescans the tables.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Feepayments_rptfeecollection : System.Web.UI.Page
{
    /// <summary>
    /// Each method assigns a new data-access object here just before its query, so no state from an
    /// earlier call is reused.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;
    DataTable dt;

    [Ajax.AjaxMethod]
    public string ShowTotalFeeCollections(int courseId, int branchId, int semId, DateTime fromDate, DateTime toDate)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The returned DataSet must hold at least three tables in the order read below, or
        // indexing Tables throws.
        DataSet ds = objAdmin.GetTotalFeeCollections(courseId, branchId, semId, fromDate, toDate);

        DataTable dtfees = ds.Tables[0];
        DataTable dtheads = ds.Tables[1];
        DataTable dtrevenues = ds.Tables[2];
        sb.Append("<table width='90%' class='popupTable' cellspacing='0'>");
        foreach (DataRow drRev in dtrevenues.Rows)
        {
            // The title spans every column of the group's header: with 3 heads for this revenue
            // the span is 3 + 3 = 6, which is Sl.No, Fee Name, the 3 heads and Total.
            sb.Append("<tr style='color:#99552b;background-color:#F7F7DE'><td colspan='" + (dtheads.Select("RevenueId=" + drRev["RevenueId"]).Length+3).ToString() + "' align='center' style='font-weight:bold'>" + HttpUtility.HtmlEncode(drRev["RevenueName"].ToString()) + "</td></tr>");
            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td style='width:4%'>Sl.No</td>");
            sb.Append("<td style='width:20%' align='left'>Fee Name</td>");
            foreach (DataRow dr in dtheads.Rows)
            {
                // RevenueId is compared by its string form, so both tables must render the same id
                // text for a head to land in this group.
                if (drRev["RevenueId"].ToString() == dr["RevenueId"].ToString())
                {
                    sb.Append("<td align='right'>" + HttpUtility.HtmlEncode(dr["FeeTypeName"].ToString()) + "</td>");
                }
            }
            sb.Append("<td style='width:10%' align='right'>Total</td>");
            sb.Append("</tr>");
            // Serial numbers restart at 1 for each revenue group.
            int sno = 1;
            foreach (DataRow dr in dtfees.Rows)
            {
                if (drRev["RevenueId"].ToString() == dr["RevenueId"].ToString())
                {
                    sb.Append("<tr>");
                    sb.Append("<td>" + sno.ToString() + ".</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["FeeDesc"].ToString()) + "</td>");
                    foreach (DataRow dh in dtheads.Rows)
                    {
                        if (drRev["RevenueId"].ToString() == dh["RevenueId"].ToString())
                        {
                            if (Convert.ToInt32(dr[0]) == 104)
                            {
                                // The first column of the head row names a column in the fee row,
                                // and that column's text is written as the cell. If the fee table
                                // has no column with that name, the indexer throws.
                                sb.Append("<td align='right'>" +dr[dh[0].ToString()].ToString()+ "</td>");
                            }
                            else
                            {
                                sb.Append("<td align='right'>" +dr[dh[0].ToString()].ToString()+ "</td>");
                            }
                        }
                    }
                    // TOTAL must convert to decimal; a DBNull value makes Convert.ToDecimal throw
                    // and the whole response fails.
                    decimal Total = Convert.ToDecimal(dr["TOTAL"]) ;
                    sb.Append("<td align='right'>" + Total.ToString() + "</td>");
                    sb.Append("</tr>");
                    sno++;
                }
               
            }
        }
        sb.Append("</table>");
        return sb.ToString();
    }



    /// <summary>
    /// Uses the same layout as ShowTotalFeeCollections, but each body row is a student taken from
    /// GetTotalStudentCollections and its total is read from the "Total" column.
    /// </summary>
    [Ajax.AjaxMethod]
     public string ShowStudents(int courseId, int branchId, int semId, DateTime fromDate, DateTime toDate)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new NsCAPDAL.CAPAdminDAL();
        DataSet ds = objAdmin.GetTotalStudentCollections(courseId, branchId, semId, fromDate, toDate);

        DataTable dtfees = ds.Tables[0];
        DataTable dtheads = ds.Tables[1];
        DataTable dtrevenues = ds.Tables[2];
        sb.Append("<table width='90%' class='popupTable' cellspacing='0'>");
    
        foreach(DataRow drRev in dtrevenues.Rows )
        {
           // Title span is the head count for this revenue plus 3, which covers Sl.No, the student
           // name column and Total.
           sb.Append("<tr style='color:#99552b;background-color:#F7F7DE'><td colspan='"+(dtheads.Select("RevenueId=" + drRev["RevenueId"]).Length+3).ToString()+"' align='center' style='font-weight:bold'>"+HttpUtility.HtmlEncode(drRev["RevenueName"].ToString())+"</td></tr>");
        sb.Append("<tr class='gvHeaderStyle'>"); 
        sb.Append("<td style='width:4%'>Sl.No</td>");
        sb.Append("<td style='width:20%' align='left'>Name of the Student</td>");
        foreach (DataRow drHead in dtheads.Rows)
        {
            if (drRev["RevenueId"].ToString() == drHead["RevenueId"].ToString())
            {
                sb.Append("<td align='right'>" + HttpUtility.HtmlEncode(drHead["FeeTypeName"].ToString()) + "</td>");
            }
        }
            sb.Append("<td style='width:10%' align='right'>Total</td>");
            sb.Append("</tr>");
            int sno = 1;
            foreach (DataRow dr in dtfees.Rows)
            {
                if (drRev["RevenueId"].ToString() == dr["RevenueId"].ToString())
                {

                    sb.Append("<tr>");
                    sb.Append("<td>" + sno.ToString() + ".</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    foreach (DataRow dtH in dtheads.Rows)
                    {
                        if (drRev["RevenueId"].ToString() == dtH["RevenueId"].ToString())
                        {
                            if (Convert.ToInt32(dr[0]) == 104)
                            {
                                // Looks up the per-head amount by the column name held in the head
                                // row's first column, the same scheme as the fee report.
                                sb.Append("<td align='right'>" + dr[dtH[0].ToString()].ToString() + "</td>");
                            }
                            else
                            {
                                sb.Append("<td align='right'>" + dr[dtH[0].ToString()].ToString() + "</td>");
                            }
                        }
                    }


                    decimal Total = Convert.ToDecimal(dr["Total"]);
                    sb.Append("<td align='right'>" + Total.ToString() + "</td>");
                    sb.Append("</tr>");
                    sno++;
                }
            }
        }
        sb.Append("</table>");
        return sb.ToString();
    }
}
