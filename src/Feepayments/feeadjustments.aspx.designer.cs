public partial class Feepayments_feeadjustments {
    
    /// <summary>
    /// CourseBranchSemester1 control.
    /// </summary>
    protected global::CourseBranchSemester CourseBranchSemester1;
}
