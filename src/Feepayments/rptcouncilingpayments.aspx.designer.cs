public partial class Feepayments_rptcouncilingpayments {
    protected global::System.Web.UI.WebControls.DropDownList ddlCourse;
    protected global::System.Web.UI.WebControls.DropDownList ddlBatch;
}
