using System;
using System.Data;

namespace NsCAPDAL
{
    /// <summary>
    /// The fee dues abstract (dueslist): figures summed from the commitments and what was paid against them
    /// (StudentFeesSql). Revenue head 10 is tuition; detained students count only when asked for.
    /// </summary>
    public partial class CAPAdminDAL
    {
        // The students of a course (0: all) and batch (0: all); @p3 takes the detained ones in too.
        const string DuesFrom = " from tblStudents s join tblSemesters sm on sm.SemesterId = s.SemesterId";
        const string DuesWhere = " where (@p0 = 0 or sm.CourseId = @p0) and (@p2 = 0 or sm.Batch = @p2) and (@p3 or not s.IsDetained)";

        // Table 0: the classes (byBranch: each with its branches); table 1: per class, branch, seat type and scholarship,
        // the tuition and other fees committed, reimbursed, paid and paid by the government, of head @p1 (0: all heads).
        DataSet GetDuesList(int courseId, int revenueId, int batch, bool includdetained, bool byBranch)
        {
            string branch = byBranch ? "s.BranchId" : "0";
            return GetDataSet("select distinct sm.CourseId, sm.SemesterId, sm.YearId, sm.Batch, sm.SemesterName" + (byBranch ? ", s.BranchId, b.Branch" : "")
                + DuesFrom + " join tblBranches b on b.BranchId = s.BranchId" + DuesWhere
                + " order by sm.CourseId, sm.YearId" + (byBranch ? ", b.Branch" : "") + ";"
                + " select sm.CourseId, sm.SemesterId, sm.Batch, " + branch + " as BranchId, coalesce(s.SeatTypeId, 0) as SeatTypeId,"
                + " coalesce(st.SeatType, '-') as SeatType, case when s.Scholarship then 1 else 0 end as Scholarship1,"
                + " case when s.Scholarship then 'Yes' else 'No' end as Scholarship, count(distinct s.StudentId) as NoOfStudents,"
                + " coalesce(sum(f.Amount) filter (where f.RevenueId = 10), 0) as ActTutionFee,"
                + " coalesce(sum(f.RAmount) filter (where f.RevenueId = 10), 0) as RAmount,"
                + " coalesce(sum(f.PaidAmount + f.GovtPaid) filter (where f.RevenueId = 10), 0) as PaidTutionFee,"
                + " coalesce(sum(f.GovtPaid) filter (where f.RevenueId = 10), 0) as paidscholartuition,"
                + " coalesce(sum(f.Amount) filter (where f.RevenueId <> 10), 0) as ActOtherFee,"
                + " coalesce(sum(f.RAmount) filter (where f.RevenueId <> 10), 0) as OthRAmount,"
                + " coalesce(sum(f.PaidAmount + f.GovtPaid) filter (where f.RevenueId <> 10), 0) as PaidOtherFee,"
                + " coalesce(sum(f.GovtPaid) filter (where f.RevenueId <> 10), 0) as paidscholarother"
                + DuesFrom + " left join tblSeatTypes st on st.SeatTypeId = s.SeatTypeId"
                + " left join (" + StudentFeesSql + ") f on f.StudentId = s.StudentId and (@p1 = 0 or f.RevenueId = @p1)" + DuesWhere
                + " group by 1, 2, 3, 4, 5, 6, 7, 8 order by 1, 2, 4, 5, 7",
                courseId, revenueId, batch, includdetained);
        }

        public DataSet GetDuesList(int courseId, int revenueId, bool includdetained)
        {
            return GetDuesList(courseId, revenueId, 0, includdetained, false);
        }

        // By branch, for one course and batch. The page hands the two outputs on to the drill-down as the
        // batch's semester and year, so they are set to those.
        public DataSet GetDuesList(int courseId, int revenueId, int batch, ref int semesterId, ref int yearId, bool includdetained)
        {
            DataSet ds = GetDuesList(courseId, revenueId, batch, includdetained, true);
            if (ds.Tables[0].Rows.Count > 0)
            {
                semesterId = Convert.ToInt32(ds.Tables[0].Rows[0]["SemesterId"]);
                yearId = Convert.ToInt32(ds.Tables[0].Rows[0]["YearId"]);
            }
            return ds;
        }

        // Every course's dues by class (detained -1, alumni -2), branch and head; then courses, classes, branches, heads.
        public DataSet GetDuesList(bool excludescholar)
        {
            return GetDataSet("select s.CourseId, case when s.IsDetained then -1 when s.IsAlumni then -2 else s.SemesterId end as semesterid,"
                + " s.BranchId, f.RevenueId, sum(f.BalanceAmount) as dueamount"
                + " from tblStudents s join (" + StudentFeesSql + ") f on f.StudentId = s.StudentId where not (@p0 and s.Scholarship) group by 1, 2, 3, 4;"
                + " select CourseId, CourseName from tblCourses order by CourseName;"
                + " select sm.CourseId, sm.SemesterId, y.YearName from tblSemesters sm join tblYears y on y.YearId = sm.YearId order by sm.CourseId, sm.YearId;"
                + " select CourseId, BranchId, Branch from tblBranches order by CourseId, Branch;"
                + " select RevenueId, RevenueName from tblRevenueHeads order by RevenueId", excludescholar);
        }

        public DataSet ShowStudentsDuesList(int courseId, int branchId, int semesterId, int seatTypeId, int feeTypeId, int yearId, bool isScholar, bool includedetained)
        {
            return StudentsDues(courseId, branchId, semesterId, seatTypeId, feeTypeId, yearId, isScholar ? 1 : 0, includedetained);
        }

        public DataSet ShowStudentsDuesList(int courseId, int semesterId, int branchId, int feeTypeId, int seatTypeId, int yearId, bool includedetained)
        {
            return StudentsDues(courseId, branchId, semesterId, seatTypeId, feeTypeId, yearId, -1, includedetained);
        }

        // The drill-down: the course's branches, the students who owe, what they owe by head and year, the heads. scholar 0 is
        // the students' own share still due, 1 the reimbursed share still due, -1 the whole balance.
        // feeTypeId 10 is tuition alone, 0 the other heads, any other a head of its own.
        DataSet StudentsDues(int courseId, int branchId, int semesterId, int seatTypeId, int feeTypeId, int yearId, int scholar, bool includedetained)
        {
            string due = "case @p6 when 0 then f.StudentAmount - f.PaidAmount when 1 then f.RAmount - f.GovtPaid else f.BalanceAmount end";
            string students = " from tblStudents s join (" + StudentFeesSql + ") f on f.StudentId = s.StudentId"
                + " where s.CourseId = @p0 and (@p1 = 0 or s.BranchId = @p1) and (@p2 = 0 or s.SemesterId = @p2)"
                + " and (@p3 = 0 or s.SeatTypeId = @p3) and (@p5 = 0 or s.YearId = @p5)"
                + " and (@p7 or not s.IsDetained) and case @p4 when 10 then f.RevenueId = 10 when 0 then f.RevenueId <> 10 else f.RevenueId = @p4 end";
            return GetDataSet("select BranchId, Branch as BranchName from tblBranches where CourseId = @p0 and (@p1 = 0 or BranchId = @p1) order by Branch;"
                + " select distinct s.StudentId, s.RollNo, s.StudentName, s.BranchId" + students + " and " + due + " > 0 order by s.RollNo;"
                + " select f.StudentId, f.RevenueId, f.YearId, sum(" + due + ") as BalanceAmount" + students + " group by 1, 2, 3;"
                + " select RevenueId, RevenueName from tblRevenueHeads order by RevenueId",
                courseId, branchId, semesterId, seatTypeId, feeTypeId, yearId, scholar, includedetained);
        }

        // By batch and year: groups of a class and seat type (primaryid), each group's tuition and other fees committed
        // and paid per year (referenceid), the courses, the years each course has fees for, seat types and classes.
        public DataSet GetDuesListByYear(int courseid, int batch)
        {
            string students = " from tblStudents s join tblSemesters sm on sm.SemesterId = s.SemesterId";
            string where = " where (@p0 = 0 or sm.CourseId = @p0) and (@p1 = 0 or sm.Batch = @p1)";
            string group = "dense_rank() over (order by sm.CourseId, sm.SemesterId, coalesce(s.SeatTypeId, 0))::int";
            return GetDataSet("select " + group + " as primaryid, sm.CourseId, sm.SemesterId, coalesce(s.SeatTypeId, 0) as seattypeid,"
                + " count(*)::int as noofstudents" + students + where + " group by 2, 3, 4;"
                + " select " + group + " as referenceid, f.YearId,"
                + " coalesce(sum(f.Amount) filter (where f.RevenueId = 10), 0) as tuitioncommit,"
                + " coalesce(sum(f.PaidAmount + f.GovtPaid) filter (where f.RevenueId = 10), 0) as paidtuition,"
                + " coalesce(sum(f.Amount) filter (where f.RevenueId <> 10), 0) as othercommit,"
                + " coalesce(sum(f.PaidAmount + f.GovtPaid) filter (where f.RevenueId <> 10), 0) as paidother"
                + students + " left join (" + StudentFeesSql + ") f on f.StudentId = s.StudentId" + where
                + " group by sm.CourseId, sm.SemesterId, coalesce(s.SeatTypeId, 0), f.YearId;"
                + " select CourseId, CourseName from tblCourses where @p0 = 0 or CourseId = @p0 order by CourseName;"
                + " select distinct sm.CourseId, f.YearId, y.YearName" + students
                + " join vwStudentFeeDues f on f.StudentId = s.StudentId join tblYears y on y.YearId = f.YearId" + where + " order by 1, 2;"
                + " select SeatTypeId, SeatType from tblSeatTypes order by SeatTypeId;"
                + " select SemesterId, SemesterName from tblSemesters where @p0 = 0 or CourseId = @p0", courseid, batch);
        }

        // One row per student of the course and year of study: committed, paid (by the student or the government), balance.
        public DataTable GetBranchAbstractDuesList(int courseid)
        {
            return GetDataSet("select s.StudentId, f.YearId as studentyearid, s.BranchId, b.Branch, sum(f.Amount) as committedfee,"
                + " sum(f.PaidAmount + f.GovtPaid) as studentpaid, sum(f.BalanceAmount) as balance"
                + " from tblStudents s join tblBranches b on b.BranchId = s.BranchId join (" + StudentFeesSql + ") f on f.StudentId = s.StudentId"
                + " where s.CourseId = @p0 group by 1, 2, 3, 4 order by b.Branch, 2", courseid).Tables[0];
        }
    }
}
