public partial class Feepayments_schdefaulters {
    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
}
