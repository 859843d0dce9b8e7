using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // Scholarship students who still owe, in a category (caste name; "-" for all) and an academic year
        // (the batch's year of joining plus the year of study less one; 0 for all). Four tables: the course,
        // branch and category chosen, then the defaulters' fee rows.
        public DataSet GetScholarshipDefaulters(int courseId, int branchId, int batch, string category, int academicyear)
        {
            return GetDataSet("select CourseId, CourseName from tblCourses where CourseId=@p0;"
                + "select BranchId, Branch from tblBranches where BranchId=@p1;"
                + "select CasteId, CasteName from tblCastes where CasteName=@p3;"
                + "select st.RollNo, st.StudentName, coalesce(c.CasteName, '') as Caste, fees.YearName, fees.YearId, fees.Amount,"
                + " fees.PaidAmount + fees.GovtPaid as AmountPaid, fees.BalanceAmount from (" + StudentFeesSql + ") fees"
                + " join tblStudents st on st.StudentId=fees.StudentId left join tblCastes c on c.CasteId=st.CasteId"
                + " where st.Scholarship and fees.BalanceAmount>0 and (@p0=0 or st.CourseId=@p0) and (@p1=0 or st.BranchId=@p1)"
                + " and (@p2=0 or st.Batch=@p2) and (@p3='-' or c.CasteName=@p3) and (@p4=0 or st.Batch + fees.YearId - 1=@p4)"
                + " order by fees.YearId, st.RollNo", courseId, branchId, batch, category, academicyear);
        }

        public DataSet GetScholarshipDefaulters(string category, int academicyear)
        {
            return GetScholarshipDefaulters(0, 0, 0, category, academicyear);
        }
    }
}
