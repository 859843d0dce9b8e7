/*
 * Records certificate fee receipts for students through Ajax calls from the page's client script.
 * Page_Load registers the class for Ajax and, on the first request only, sets the master page
 * body's onload to call _onBodyLoad(). ShowStudentDetails looks up a roll number and returns
 * ready-made HTML: student details, a receipts table with Edit and Delete links, and New and
 * Cancel buttons. SaveCertificateReceipt and DeleteCertificateReceipt return "SE" when the session
 * has no LevelId; otherwise they return the data layer's string result.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;

using NsCAPDAL;
using Ajax;

public partial class Feepayments_certificate : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method assigns a new instance here before using it.
    /// </summary>
    CAPAdminDAL objDal;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the Ajax methods stay callable from the
        // client.
        Utility.RegisterTypeForAjax(typeof(Feepayments_certificate));

        if (!IsPostBack)
        {
            // If the master page has no control with this id, the onload hook is skipped.
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");

            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    [AjaxMethod]
    public string ShowStudentDetails(string RollNo, bool AllowNew, bool AllowEdit, bool AllowDelete)
    {
        StringBuilder sbMsg = new StringBuilder();
        objDal = new CAPAdminDAL();

        DataSet ds = objDal.GetStudentCertificateReceipts(RollNo,"-");

        if (ds != null && ds.Tables.Count > 0)
        {
            DataTable dtStudent = ds.Tables[0];
            // The first table holds the student and the second holds that student's receipts.
            DataTable dtReceipts = ds.Tables[1];

            if (dtStudent.Rows.Count > 0)
            {
                DataRow dr = dtStudent.Rows[0];
                sbMsg.Append("<table width='100%' class='innerTable' id='tblStudent' cellspacing='0'>");
                sbMsg.Append("<tr><td style='width:40%' align='right'>Name</td><td style='width:1%'>:</td><td align='left'><span id='spnName'>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</span></td></tr>");
                if (dr["BranchName"].ToString() != "")
                    sbMsg.Append("<tr><td align='right'>Branch</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["BranchName"].ToString()) + "</td></tr>");
                sbMsg.Append("<tr><td align='right'>Semester/Year</td><td>:</td><td align='left'>" + HttpUtility.HtmlEncode(dr["SemesterName"].ToString()) + "</td></tr>");
                // StudentId is written into a hidden span and is not HTML-encoded.
                sbMsg.Append("<tr><td><span id='spnId' style='display:none'>" + dr["StudentId"].ToString() + "</span></td></tr>");
                sbMsg.Append("</table>");

                if (dtReceipts.Rows.Count > 0)
                {
                    sbMsg.Append("<table width='100%' class='innerTable' id='tblData' cellspacing='0'>");
                    sbMsg.Append("<tr class='gvHeaderStyle'><td style='display:none'>S.lNo</td><td style='width:15%' align='left'>Certificate</td><td align='left' style='width:10%'>Date</td>");
                    sbMsg.Append("<td style='width:15%' align='right'>Amount</td><td style='width:40%'>Remarks</td><td style='width:10%'></td><td style='width:10%'></td></tr>");
                    // m is the 1-based position of the row in the table, and it is what Edit
                    // receives. Delete receives the row's SerialNo instead, so the third row with
                    // SerialNo 57 gets _onEditClick(3) and _onDeleteClick(57).
                    byte m = 1;
                    foreach (DataRow dr1 in dtReceipts.Rows)
                    {
                        sbMsg.Append("<tr><td style='display:none'>" + dr1["SerialNo"].ToString() + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr1["Certificate"].ToString()) + "</td>");
                        sbMsg.Append("<td align='left'>" + dr1["DOP"].ToString() + "</td><td align='right'>" + dr1["Amount"].ToString() + "</td>");
                        // AllowEdit and AllowDelete only hide the links with display:none. The
                        // links are still written into the markup.
                        sbMsg.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr1["Remarks"].ToString()) + "</td><td><span class='spanLink' onclick='_onEditClick(" + m + ")' style='display:" + (AllowEdit ?"block":"none") + "'>Edit</span></td>");
                        sbMsg.Append("<td><span class='spanLink' onclick='_onDeleteClick(" + dr1["SerialNo"].ToString() + ")' style='display:" + (AllowDelete ? "block" : "none") + "'>Delete</span></td></tr>");
                        m++;
                    }

                    sbMsg.Append("</table>");
                }

                sbMsg.Append("<table width='100%'><tr><td style='width:50%' align='right'>");
                // Without AllowNew the button is still rendered, but it is disabled.
                sbMsg.Append("<input type='button' value='New' class='buttonStyle' id='btnNew' onclick='_onNewClick()' " + (AllowNew ? "" : "disabled='disabled'") + "></td>");
                sbMsg.Append("<td align='left'><input type='button' class='buttonStyle' value='Cancel' id='btnCancel1' onclick='_onCancel1Click()'></td></tr></table>");
            }
            else
            {
                // Reached when the lookup succeeds but finds no row for this roll number.
                sbMsg.Append("<span class='style24'>Invalid roll number !</span>");
            }
        }
        else
        {
            // Reached when the data layer returns null or a DataSet with no tables.
            sbMsg.Append("<span class='style24'>Sorry, error while getting data</span>");
        }

        return sbMsg.ToString();
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string SaveCertificateReceipt(int SerialNo, int StudentId, string Certificate, string Amount, string Remarks, string DOP)
    {
        // Without LevelId in the session, the method returns "SE" and never calls the data layer.
        if (Session["LevelId"] == null)
            return "SE";
        objDal = new CAPAdminDAL();

        // The date string is passed through General.DateConversion before it is saved.
        DOP = General.DateConversion(DOP);

        return objDal.SaveCertificateReceipt(SerialNo, StudentId, Convert.ToDouble(Amount), Convert.ToChar(Certificate), DOP, Remarks);
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string DeleteCertificateReceipt(int SerialNo)
    {
        if (Session["LevelId"] == null)
            return "SE";
        objDal = new CAPAdminDAL();
        // Deletes by SerialNo alone and returns the data layer's result unchanged.
        return objDal.DeleteCertificateReceipt(SerialNo);
    }
}
