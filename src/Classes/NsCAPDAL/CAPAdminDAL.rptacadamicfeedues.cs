using System;
using System.Data;

namespace NsCAPDAL
{
    // The dues of an academic year: a batch is in year of study acadamicyear - Batch + 1, so a fee of
    // year Y of a student of batch B belongs to the academic year B + Y - 1. revenueids: "a,b,c", "" or "0" for all.
    public partial class CAPAdminDAL
    {
        const string AcadamicYearSql = " where (@p0=0 or st.CourseId=@p0) and st.Batch + sf.YearId - 1=@p1"
            + " and (@p2 in ('', '0') or f.RevenueId::text=any(string_to_array(@p2, ',')))";

        // By course and year of study: students, the student's and the reimbursed share committed and paid.
        public DataTable GetDuesByAcadamicYear(int courseid, int acadamicyear, string revenueids)
        {
            return GetDataSet("select st.CourseId, d.YearName || ' ' || c.CourseName as yearandcoursename, st.Batch, count(distinct st.StudentId) as noofstudents,"
                + " d.YearId, sum(d.StudentAmount) as studenttuitioncommit, sum(d.PaidAmount) as studenttuitionpaid,"
                + " sum(d.RAmount) as ratuitioncommit, sum(d.GovtPaid) as ratuitionpaid from (" + StudentFeesSql + AcadamicYearSql + ") d"
                + " join tblStudents st on st.StudentId=d.StudentId join tblCourses c on c.CourseId=st.CourseId"
                + " group by st.CourseId, c.CourseName, d.YearId, d.YearName, st.Batch order by st.CourseId, d.YearId",
                courseid, acadamicyear, revenueids).Tables[0];
        }

        // The students behind a figure of a year of study: searchby C (student's share committed),
        // E (reimbursed share committed), S (student's balance), R (reimbursed balance).
        public DataTable GetDuesByAcadamicYear(int courseid, int acadamicyear, string revenueids, int yearid, char searchby)
        {
            return GetDataSet("select st.RollNo, st.StudentName, s.SemesterName, b.Branch, t.commited, t.paid from"
                + " (select d.StudentId, sum(case when @p4 in ('C', 'S') then d.StudentAmount else d.RAmount end) as commited,"
                + " sum(case when @p4 in ('C', 'S') then d.PaidAmount else d.GovtPaid end) as paid"
                + " from (" + StudentFeesSql + AcadamicYearSql + " and sf.YearId=@p3) d group by d.StudentId) t"
                + " join tblStudents st on st.StudentId=t.StudentId join tblSemesters s on s.SemesterId=st.SemesterId"
                + " join tblBranches b on b.BranchId=st.BranchId"
                + " where case when @p4 in ('C', 'E') then t.commited<>0 else t.commited-t.paid<>0 end order by st.RollNo",
                courseid, acadamicyear, revenueids, yearid, searchby.ToString()).Tables[0];
        }
    }
}
