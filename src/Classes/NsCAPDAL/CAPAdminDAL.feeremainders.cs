using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // Two tables: the fee rows of a course, branch and class's students (all years), and the students
        // with their current year and addresses; one roll number only when rollNo is not empty.
        public DataSet GetFeeRemainders(int courseId, int branchId, int semesterId, bool excludeScholars, string rollNo)
        {
            const string students = " st.CourseId=@p0 and (@p1=0 or st.BranchId=@p1) and (@p2=0 or st.SemesterId=@p2)"
                + " and not (@p3 and st.Scholarship) and (@p4='' or st.RollNo=@p4)";
            return GetDataSet("select fees.StudentId, fees.YearId, fees.BalanceAmount, r.RevenueName, fees.Amount, fees.PaidAmount + fees.GovtPaid as AmountPaid"
                + " from (" + StudentFeesSql + " where" + students + ") fees join tblRevenueHeads r on r.RevenueId=fees.RevenueId"
                + " order by fees.StudentId, fees.YearId, fees.FeeTypeId;"
                + "select st.StudentId, st.YearId, st.Scholarship, st.StudentName, coalesce(st.Address, '') as PermanentAddress,"
                + " coalesce(st.LocalAddress, '') as LocalAddress, s.SemesterName, b.Branch from tblStudents st"
                + " join tblSemesters s on s.SemesterId=st.SemesterId join tblBranches b on b.BranchId=st.BranchId where" + students
                + " order by st.RollNo", courseId, branchId, semesterId, excludeScholars, rollNo);
        }
    }
}
