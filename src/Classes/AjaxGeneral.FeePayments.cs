/// <summary>
/// FeePayments registers AjaxGeneral for Ajax; its methods come with oldreceipt (issue 5).
/// </summary>
public partial class AjaxGeneral
{
}
