#pragma warning disable 1591

/// <summary>
/// Feepayments_rptfeecollection class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Feepayments_rptfeecollection {
    
    /// <summary>
    /// WUCCourseBranch1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::WUCCourseBranch WUCCourseBranch1;
}
