using System;
using System.Data;

namespace NsCAPDAL
{
    // The dues report of rptfeedues: a course's branches, its students (by semester, branch, seat type,
    // batch and year of study; 0 or 'A' for all), their dues by revenue head and the heads.
    public partial class CAPAdminDAL
    {
        const string DuesBranchesSql = "select BranchId, Branch as BranchName from tblBranches where CourseId=@p0 and (@p2=0 or BranchId=@p2) order by Branch";

        // The form ShowDuesReportNew reads: each student's balance by head (all years) with the latest due date
        // (a permission's if later), the heads shown (feeTypeId is a revenue head, 0 for all). seatType is the
        // student's admission type.
        public DataSet ShowStudentsDuesList(int courseId, int semesterId, int branchId, int feeTypeId, char seatType, int batch, int yearId)
        {
            string students = " st.CourseId=@p0 and (@p1=0 or st.SemesterId=@p1) and (@p2=0 or st.BranchId=@p2)"
                + " and (@p4='A' or st.AdmissionType=@p4) and (@p5=0 or st.Batch=@p5) and (@p6=0 or st.YearId=@p6)";
            string heads = " (@p3=0 or f.RevenueId=@p3)";
            return GetDataSet(DuesBranchesSql
                + "; select st.BranchId, st.RollNo, st.StudentName, st.StudentId, st.Scholarship from tblStudents st where" + students + " order by st.RollNo"
                + "; select d.StudentId, d.RevenueId, sum(d.BalanceAmount) as BalanceAmount, max(greatest(d.DueDate, d.PermissionDate)) as DueDate from (" + StudentFeesSql + " where" + students + " and" + heads
                + ") d group by d.StudentId, d.RevenueId"
                + "; select RevenueId, RevenueName from tblRevenueHeads f where" + heads + " order by RevenueId",
                courseId, semesterId, branchId, feeTypeId, seatType.ToString(), batch, yearId);
        }

        // The form of ShowDuesReportNew_VALSAVAN(_New): committed, paid and balance by student, year and
        // head, with the latest permission date; feeTypeIds are revenue heads ("a,b,c", "0" for all).
        // Detained students come only when asked, scholarship students are left out when asked, and
        // with totalduestudents only students who owe on the heads chosen.
        public DataSet ShowStudentsDuesList(int courseId, int semesterId, int branchId, string feeTypeIds, int seatTypeId, int batch, int yearId, int sectionId, bool includedetained, bool excludeScholars, bool totalduestudents)
        {
            string students = " st.CourseId=@p0 and (@p1=0 or st.SemesterId=@p1) and (@p2=0 or st.BranchId=@p2)"
                + " and (@p4=0 or st.SeatTypeId=@p4) and (@p5=0 or st.Batch=@p5) and (@p6=0 or st.YearId=@p6)"
                + " and (@p7=0 or st.SectionId=@p7) and (@p8 or not st.IsDetained) and not (@p9 and st.Scholarship)";
            string heads = " (@p3 in ('', '0') or f.RevenueId::text=any(string_to_array(@p3, ',')))";
            string dues = "select d.StudentId, d.YearId, d.RevenueId, sum(d.Amount) as commitamount, sum(d.PaidAmount + d.GovtPaid) as paidamount,"
                + " sum(d.BalanceAmount) as BalanceAmount, max(d.PermissionDate) as Permission from (" + StudentFeesSql + " where" + students + " and" + heads
                + ") d group by d.StudentId, d.YearId, d.RevenueId";
            return GetDataSet(DuesBranchesSql
                + "; select st.BranchId, st.StudentId, st.Scholarship, st.RollNo, st.StudentName, st.Phone as studentmobile,"
                + " st.ParentPhone as fathermobile, st.MotherPhone as mothermobile from tblStudents st where" + students
                + " and (not @p10 or st.StudentId in (select StudentId from (" + dues + ") o group by StudentId having sum(BalanceAmount) > 0)) order by st.RollNo"
                + "; " + dues + " order by d.YearId, d.RevenueId"
                + "; select RevenueId, RevenueName from tblRevenueHeads f where" + heads + " order by RevenueId",
                courseId, semesterId, branchId, feeTypeIds, seatTypeId, batch, yearId, sectionId, includedetained, excludeScholars, totalduestudents);
        }
    }
}
