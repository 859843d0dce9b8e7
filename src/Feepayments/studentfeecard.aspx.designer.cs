public partial class Feepayments_studentfeecard {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl spnHead;
}
