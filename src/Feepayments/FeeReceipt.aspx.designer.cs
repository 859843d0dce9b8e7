public partial class FeeReceipt {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divReceipt;
}
