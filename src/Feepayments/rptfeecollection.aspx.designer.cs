#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// Feepayments_rptfeecollection class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class Feepayments_rptfeecollection : global::System.Web.UI.Page {
        
        /// <summary>
        /// WUCCourseBranch1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::ASP.wuccoursebranch_ascx WUCCourseBranch1;
    }
}
