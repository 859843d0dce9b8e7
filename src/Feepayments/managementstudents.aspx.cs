/*
 * Serves a page whose browser script calls two Ajax methods: one to list management students for a
 * chosen course, branch, semester and admission type, and one to save a fee amount for each.
 * ShowStudents asks the data layer for a fee table and a student table and returns finished HTML.
 * That HTML has one editable amount box per student, prefilled from the student's committed amount
 * or else the fee's actual amount. SaveTutionFee passes student ids, amounts and a fee type id on
 * to the data layer and returns its message. No state is kept between calls.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Text;
using System.Data.SqlClient;
public partial class Feepayments_managementstudents : System.Web.UI.Page
{
    #region Declarations

    /// <summary>
    /// Assigned anew at the start of each Ajax method, so neither method depends on anything set up
    /// in Page_Load.
    /// </summary>
    CAPAdminDAL objAdmin;

    #endregion

    #region Page Events

    /// <summary>
    /// Page load event
    /// </summary>
    /// <param name="sender">Page</param>
    /// <param name="e">Event arguments</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers this page type so its Ajax.AjaxMethod members can be called from the browser;
        // this runs on every request, not only the first load.
        Ajax.Utility.RegisterTypeForAjax(typeof(Feepayments_managementstudents));
        //Loads on Page load
        if (!IsPostBack)
        {
            //To Hide Section Tag on Loading
            CourseBranchSemester1.IsShowSection = false;
            //To call a JavaScript function on body load
            HtmlGenericControl body = (HtmlGenericControl) Master.FindControl("MasterBody");
            if (body != null)
            {
                // Runs the client's _onBodyLoad when the page loads; skipped without error if the
                // master page has no MasterBody control.
                body.Attributes.Add("onload", "_onBodyLoad()");
            }

            //To call a JavaScript function and to reset the controls
            CourseBranchSemester1.CourseMethods = "_onCancelClick()";
            CourseBranchSemester1.BranchMethods = "_onCancelClick()";
            CourseBranchSemester1.SemesterMethods = "_onCancelClick()";
        }
    }

    #endregion

    #region User defined methods

    /// <summary>
    /// To Show Selected Students with Estimated Fee
    /// </summary>
    /// <param name="CourseId">Selected Course Id</param>
    /// <param name="BranchId">Selected Branch Id</param>
    /// <param name="SemesterId">Selected Semester Id</param>
    /// <param name="AdmissionType">Selected Admission Type</param>
    /// <returns>Displays Students</returns>
    [Ajax.AjaxMethod]
    public string ShowStudents(int CourseId, int BranchId, int SemesterId, string AdmissionType)
    {
        StringBuilder sbHTML = new StringBuilder(); ;
        objAdmin = new CAPAdminDAL();
        string stretMsg = "";

        //To Get StudentsData
        DataSet dsStudents = objAdmin.GetManagementStudents(CourseId, BranchId, SemesterId, ref stretMsg, Convert.ToChar(AdmissionType));
        // A non-empty message replaces the whole listing with that text; an empty message with a
        // null DataSet returns an empty string.
        if (stretMsg == "")
        {
            if (dsStudents != null)
            {
                //Bind Data to Fields
                DataTable dtFees = dsStudents.Tables[0];
                // Table 0 is read as the fee row and table 1 as the students; if either table is
                // absent, indexing throws.
                DataTable dtStudents = dsStudents.Tables[1];
                double dblActAmount = 0;
                // With no fee row, the actual amount stays 0, the header table is left out and no
                // fee type id is emitted.
                if (dtFees.Rows.Count > 0)
                {
                    //Show Actual Amount
                    dblActAmount = Convert.ToDouble(dtFees.Rows[0]["ActualAmount"]);
                    sbHTML.Append("<table width='80%' cellspacing='0' cellpadding='2' >");
                    // Format "#.00" drops a leading zero, so 1250 shows as 1250.00 and 0.5 as .50.
                    sbHTML.Append("<tr><td align='right' style='width:40%'><b>Act.Amount</b></td><td style='width:1%'>:</td><td align='left'>" + dblActAmount.ToString("#.00") + "</td>");
                    // The fee type id is kept in a hidden span with the fixed id spnFeeId inside
                    // the returned markup.
                    sbHTML.Append("<td style='display:none'><span id='spnFeeId'>" + dtFees.Rows[0]["FeeTypeId"].ToString() + "</span></td></tr>");
                    sbHTML.Append("</table>");
                }
                //Student Tables
                sbHTML.Append("<table class='popupTable' cellspacing='0' cellpadding='2' id='tblStudents'>");
                sbHTML.Append("<tr class='gvHeaderStyle'>");
                sbHTML.Append("<td style='width:5%'>Sl.No</td>");
                sbHTML.Append("<td style='display:none'>StudentId</td>");
                sbHTML.Append("<td style='width:20%' align='left'>Roll.No</td>");
                sbHTML.Append("<td style='width:35%' align='left'>Student Name</td>");
                sbHTML.Append("<td style='width:20%' align='right'>Commit.Amount</td>");
                sbHTML.Append("</tr>");
                int i = 1;
                double dblAmount;
                //To Populate Student Details
                foreach (DataRow dr in dtStudents.Rows)
                {
                    // Each student defaults to the actual amount, and a stored CommitAmount
                    // overrides it; for example, actual 50000 with commit 45000 gives a box
                    // showing 45000.00.
                    dblAmount = dblActAmount;
                    if (dr["CommitAmount"] != DBNull.Value)
                    {
                        dblAmount = Convert.ToDouble(dr["CommitAmount"]);
                    }
                    sbHTML.Append("<tr>");
                    sbHTML.Append("<td>" + i + "</td>");
                    sbHTML.Append("<td style='display:none'>" + dr["StudentId"].ToString() + "</td>");
                    sbHTML.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                    sbHTML.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                    // Box ids follow the serial number i (txt1, txt2, and so on), in the same
                    // order as the hidden StudentId cells.
                    sbHTML.Append("<td align='right'><input type='text' id='txt" + i + "' value='" + dblAmount.ToString("#.00") + "' style='text-align:right'/></td>");
                    sbHTML.Append("</tr>");
                    i = i + 1;
                }
                // i starts at 1, so i > 1 only when at least one student row was written; the Save
                // and Cancel buttons appear only then.
                if (i > 1)
                {
                    //To Display Buttons
                    sbHTML.Append("<tr>");
                    sbHTML.Append("<td colspan='5'>");
                    sbHTML.Append("<input type='button' value='Save' class='buttonStyle' onclick='_onSaveClick()'/>&nbsp;");
                    sbHTML.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()'/>");
                    sbHTML.Append("</td>");
                    sbHTML.Append("</tr>");
                }
                sbHTML.Append("</table>");
            }
        }
        else
        {
            // The message is placed into the markup exactly as received from the data layer.
            sbHTML.Append("<span class='style24'>" + stretMsg + "</span>");
        }
        return sbHTML.ToString();
    }

    /// <summary>
    /// To Save Management Student's Tution Fee
    /// </summary>
    /// <param name="strIds">Selected Student Ids</param>
    /// <param name="strAmounts">Amounts of Each Student</param>
    /// <param name="feeTypeId">Fee Type Id</param>
    /// <returns>Display Message</returns>
    [Ajax.AjaxMethod]
    public string SaveTutionFee(string strIds, string strAmounts, int feeTypeId)
    {
        //To Save Management Fee 
        objAdmin = new CAPAdminDAL();
        // Returns whatever message the data layer gives; the format of strIds and strAmounts is
        // set by the data layer and the calling script, not here.
        return objAdmin.SaveManagementStudentsTutionFee(strIds, strAmounts, feeTypeId);
    }

    #endregion
}
