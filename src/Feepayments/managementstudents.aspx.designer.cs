public partial class Feepayments_managementstudents {
    
    /// <summary>
    /// CourseBranchSemester1 control.
    /// </summary>
    protected global::CourseBranchSemester CourseBranchSemester1;
}
