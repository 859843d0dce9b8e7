using System;
using System.Data;

namespace NsCAPDAL
{
    // The fee adjustment reports and the history of fees set and deleted (Rptfeeadjustments).
    public partial class CAPAdminDAL
    {
        // The students of a course, of a branch and class (0 or less: all).
        const string CourseStudents = " where st.CourseId=@p0 and (@p1<=0 or st.BranchId=@p1) and (@p2<=0 or st.SemesterId=@p2)";

        // Each adjustment of type adjustmentType ('-' for all) of the fees of a course's students: the fee's actual
        // and present amount, the amount it was adjusted to, by whom, when and why.
        public DataTable ShowFeeAdjustments(int courseId, int branchId, int semesterId, int feeTypeId, int seatType, char adjustmentType)
        {
            return GetDataSet("select st.StudentId, st.RollNo, st.StudentName, b.Branch, s.SemesterName, f.RevenueId, h.RevenueName, sf.YearId, y.YearName,"
                + " coalesce(sf.ActualAmount, sf.Amount) as ActAmount, sf.Amount, a.AdjustedAmount, u.UserName as EmployeeName,"
                + " to_char(a.ModifiedDate, 'DD/MM/YYYY HH12:MI AM') as ModifiedDate, a.Remarks from tblFeeAdjustments a"
                + " join tblStudentFees sf on sf.SlNo=a.SlNo join tblStudents st on st.StudentId=sf.StudentId"
                + " join tblBranches b on b.BranchId=st.BranchId join tblSemesters s on s.SemesterId=st.SemesterId"
                + " join tblFeeTypes f on f.FeeTypeId=sf.FeeTypeId join tblRevenueHeads h on h.RevenueId=f.RevenueId join tblYears y on y.YearId=sf.YearId"
                + " left join tblUsers u on u.UserId=a.ModifiedBy" + CourseStudents + " and (@p3=0 or f.RevenueId=@p3)"
                + " and (@p4=0 or st.SeatTypeId=@p4) and (@p5='-' or a.AdjustmentType=@p5) order by f.RevenueId, st.RollNo, a.ModifiedDate",
                courseId, branchId, semesterId, feeTypeId, seatType, adjustmentType.ToString()).Tables[0];
        }

        // Table 0: the students; table 1: their fees set (I) or deleted (D), by whom and when.
        public DataSet GetFeeDeletedHistory(int courseId, int branchId, int semesterId, int revenueId, int seatType, char transactionType)
        {
            string where = CourseStudents + " and (@p4=0 or st.SeatTypeId=@p4)";
            return GetDataSet("select st.BranchId, st.SemesterId, st.StudentId, st.RollNo, st.StudentName from tblStudents st" + where + " order by st.RollNo;"
                + " select t.StudentId, h.RevenueName, y.YearName, u.UserName as EmployeeName, t.TransactionDate from tblStudentFeeTransactions t"
                + " join tblStudents st on st.StudentId=t.StudentId join tblFeeTypes f on f.FeeTypeId=t.FeeTypeId"
                + " join tblRevenueHeads h on h.RevenueId=f.RevenueId join tblYears y on y.YearId=t.YearId left join tblUsers u on u.UserId=t.TransactionBy"
                + where + " and (@p3=0 or f.RevenueId=@p3) and t.TransactionType=@p5 order by t.TransactionDate",
                courseId, branchId, semesterId, revenueId, seatType, transactionType.ToString());
        }
    }
}
