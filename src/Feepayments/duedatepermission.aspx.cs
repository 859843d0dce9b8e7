/*
 * Produces the due-date permission student list as an HTML fragment for an Ajax call. Page_Load
 * only registers the class for Ajax. ShowPermissionStudents asks the data layer for students
 * matching course, branch, semester and permission date, then writes one numbered row per student
 * inside a report frame headed by General.ReportHead.
 */
using System;
using System.Data;

public partial class Feepayments_duedatepermission : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_duedatepermission));
       
    }

    /// <summary>
    /// Method to Display Students with Installment and Activity information
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="branchId"></param>
    /// <param name="semesterId"></param>
    [Ajax.AjaxMethod()]
    public string ShowPermissionStudents(int courseId, int branchId, int semesterId, string permissiondate)
    {
        System.Text.StringBuilder sbStudents = new System.Text.StringBuilder();
        NsCAPDAL.CAPAdminDAL objAdmin = new NsCAPDAL.CAPAdminDAL();
        // permissiondate is passed on as the raw string. A null table gives the error span, and an
        // empty one gives the 'No data found' span.
        DataTable dtStudents = objAdmin.ShowDueDatePermissionStudents(courseId, branchId, semesterId, permissiondate);
        if (dtStudents != null)
        {
            if (dtStudents.Rows.Count > 0)
            {
                sbStudents.Append("<center><div id='tblReport' style='background-color:White'>");
                sbStudents.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                sbStudents.Append("<tr><td>");
                sbStudents.Append(General.ReportHead("DUE.DATE PERMISSION STUDENTS LIST"));
                sbStudents.Append("</td></tr>");
                sbStudents.Append("<tr><td>");

                sbStudents.Append("<table width='100%'  cellspacing='0' cellpadding='2'>");            
                sbStudents.Append("<tr align='left' class='reportHeading2WithBackground'>");
                sbStudents.Append("<td>Sl.No</td>");
                sbStudents.Append("<td>Roll.No</td>");
                sbStudents.Append("<td>Student Name</td>");
                sbStudents.Append("<td>Semester, Branch</td>");
                sbStudents.Append("<td>Fee Type</td>");
                sbStudents.Append("<td align='right'>Balance</td>");
                sbStudents.Append("<td >Due.Date</td>");                
                sbStudents.Append("<td >Permission</td>");
                sbStudents.Append("</tr>");
                int iCount = 1;                                
                string strSem;
                double dBalance;

                foreach (DataRow dr in dtStudents.Rows)
                {
                    // Semester names are shortened by replacing "Semester" with "Sem", so "First
                    // Semester" becomes "First Sem".
                    strSem = dr["SemesterName"].ToString().Replace("Semester", "Sem");
                    sbStudents.Append("<tr align='left'>");
                    sbStudents.Append("<td  class='cellBorder'>" + iCount + "</td>");                   
                    sbStudents.Append("<td  class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                    sbStudents.Append("<td  class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    sbStudents.Append("<td  class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(strSem));
                    // The branch is appended after a comma only when it is non-empty. DataRow name
                    // lookup ignores case when no two columns differ only by case, so 'branch' and
                    // 'Branch' read the same column.
                    if (dr["branch"].ToString() != string.Empty)
                    {

                        sbStudents.Append(", " + System.Web.HttpUtility.HtmlEncode(dr["Branch"].ToString()));
                    }
                    sbStudents.Append("</td>");
                    sbStudents.Append("<td  class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["FeeName"].ToString()) + "</td>");
                    dBalance = Convert.ToDouble(dr["balance"]);
                    sbStudents.Append("<td align='right'  class='cellBorder'>" + dBalance.ToString("#.00") + "</td>");
                    // The Due.Date column is filled from ActDate and the Permission column from
                    // DueDate, both as encoded text.
                    sbStudents.Append("<td  class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["ActDate"].ToString()) + "</td>");
                    sbStudents.Append("<td  class='cellBorder'>" + System.Web.HttpUtility.HtmlEncode(dr["DueDate"].ToString()) + "</td>");
                    sbStudents.Append("</tr>");
                    iCount++;                    
                }
                sbStudents.Append("</table>");

                sbStudents.Append("</td></tr>");
                sbStudents.Append("</table></div></center>");
                if (iCount > 1)
                {
                    // Utility buttons are added once at least one row has been written. Their
                    // script clears #divReport and calls ResizeIFrame.
                    sbStudents.Append("<br/>" + General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
                }
            }
            else
            {
                sbStudents.Append("<span class='style24'>No data found </span>" );                
            }
        }
        else
        {
            sbStudents.Append("<span class='style24'>Sorry, database error </span>" );                
        }
        return sbStudents.ToString();
    }


}
