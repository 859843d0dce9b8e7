public partial class Feepayments_FeeDues {
    
    /// <summary>
    /// ctlDefaulters control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::CourseBranchSemester ctlDefaulters;
}
