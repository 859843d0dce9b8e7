public partial class Feepayments_studentfeedues {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDues;
}
