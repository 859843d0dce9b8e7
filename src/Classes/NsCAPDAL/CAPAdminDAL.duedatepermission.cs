using System;
using System.Data;
using System.Globalization;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The fees of a class (0 for all courses, branches or classes) whose due date was put off by a
        // permission up to the given date (dd/MM/yyyy; empty for every permission) and that still have a balance.
        public DataTable ShowDueDatePermissionStudents(int courseId, int branchId, int semesterId, string permissionDate)
        {
            object upTo = permissionDate.Trim() == "" ? (object)DBNull.Value
                : DateTime.ParseExact(permissionDate.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture);
            return GetDataSet("select st.RollNo, st.StudentName, s.SemesterName, b.Branch, fees.FeeName, fees.BalanceAmount as Balance,"
                + " to_char(fees.DueDate, 'DD/MM/YYYY') as ActDate, to_char(fees.PermissionDate, 'DD/MM/YYYY') as DueDate"
                + " from (" + StudentFeesSql + ") fees join tblStudents st on st.StudentId=fees.StudentId"
                + " join tblSemesters s on s.SemesterId=st.SemesterId join tblBranches b on b.BranchId=st.BranchId"
                + " where fees.PermissionDate is not null and fees.BalanceAmount>0 and (@p0=0 or st.CourseId=@p0)"
                + " and (@p1=0 or st.BranchId=@p1) and (@p2=0 or st.SemesterId=@p2) and (@p3::date is null or fees.PermissionDate<=@p3::date)"
                + " order by st.RollNo, fees.YearId", courseId, branchId, semesterId, upTo).Tables[0];
        }
    }
}
