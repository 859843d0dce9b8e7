public partial class Feepayments_newpayment {
    
    protected global::System.Web.UI.WebControls.DropDownList ddlBank;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtDate;
}
