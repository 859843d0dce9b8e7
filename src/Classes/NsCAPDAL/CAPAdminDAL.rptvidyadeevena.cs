using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The Vidya Deevena amounts released for an academic year and quarter (between two dates, yyyy-MM-dd, when a
        // from date is given), or with notpaidlist the scholarship students with no amount released for them.
        public DataTable GetVidyaDeevenaDetails(int academicyear, int quarterno, string fromdate, string todate, bool notpaidlist)
        {
            // Quoted names keep their case in the JSON, where the page's script takes them for headings.
            string columns = "st.RollNo as \"RollNo\", st.StudentName as \"StudentName\", c.CourseName as \"CourseName\", b.Branch as \"Branch\", st.ApplicationNo as \"ApplicationNo\"";
            string students = " from tblStudents st join tblCourses c on c.CourseId=st.CourseId join tblBranches b on b.BranchId=st.BranchId";
            if (notpaidlist)
                return GetDataSet("select " + columns + students
                    + " where st.Scholarship and not st.IsAlumni and not exists (select 1 from tblVidyaDeevena v where v.StudentId=st.StudentId"
                    + " and v.AcademicYear=@p0 and v.QuarterNo=@p1) order by c.CourseName, b.Branch, st.RollNo", academicyear, (short)quarterno).Tables[0];
            return GetDataSet("select " + columns + ", r.RevenueName as \"RevenueName\", v.Amount as \"ReleasedAmount\","
                + " to_char(v.ReleasedOn, 'DD/MM/YYYY') as \"ReleasedOn\"" + students + " join tblVidyaDeevena v on v.StudentId=st.StudentId"
                + " join tblRevenueHeads r on r.RevenueId=v.RevenueId where v.AcademicYear=@p0 and v.QuarterNo=@p1"
                + (fromdate != "" ? " and v.ReleasedOn between @p2::date and @p3::date" : "")
                + " order by c.CourseName, b.Branch, st.RollNo", academicyear, (short)quarterno, fromdate, todate).Tables[0];
        }
    }
}
