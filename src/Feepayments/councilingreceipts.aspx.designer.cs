public partial class Feepayments_councilingreceipts {
    protected global::System.Web.UI.WebControls.DropDownList ddlCourse;
    protected global::System.Web.UI.WebControls.DropDownList ddlBatch;
}
