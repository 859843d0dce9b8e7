/*
 * Shows, adds, changes and deletes one student's fee rows by year. Each write is one PostgreSQL
 * statement built from chained data-modifying CTEs, so the fee row, its transaction log and any
 * adjustment record are written or left out together. GetStudentFeesToAdjust finds the student by
 * roll number. InsertUpdateStudentFee and DeleteStudentFeesDues do not throw: they return "" on
 * success, or otherwise a message or the exception text.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    // One student's fees by year: show, set, change and delete them (setstudentfee; feeadjustments deletes too).
    public partial class CAPAdminDAL
    {
        // The years of the student's course (and any year the student has fees in), the student, and the fees with what was paid.
        public DataSet GetStudentFeesToAdjust(string rollNo)
        {
            // The years are those of the course's semesters joined with any year the student
            // already has fees in, so a fee outside the course's years still shows. The student
            // row is Tables[1]. The fees join vwStudentFeeDues to get the amount paid, and
            // ActualAmount falls back to Amount when it is null.
            DataSet ds = GetDataSet("select y.YearId, y.YearName from tblYears y where y.YearId in (select s.YearId from tblSemesters s"
                + " join tblStudents st on st.CourseId=s.CourseId where st.RollNo=@p0) or y.YearId in (select sf.YearId from tblStudentFees sf"
                + " join tblStudents st on st.StudentId=sf.StudentId where st.RollNo=@p0) order by y.YearId;"
                + " select st.StudentId, st.StudentName, c.CourseName as Course, s.SemesterName as Semester, b.Branch, t.SeatType, st.Scholarship,"
                + " case when st.IsDetained then 'Detained' else '' end as Halt from tblStudents st join tblCourses c on c.CourseId=st.CourseId"
                + " join tblSemesters s on s.SemesterId=st.SemesterId join tblBranches b on b.BranchId=st.BranchId"
                + " left join tblSeatTypes t on t.SeatTypeId=st.SeatTypeId where st.RollNo=@p0;"
                + " select sf.SlNo, sf.YearId, f.RevenueId, f.FeeName as FeeType, coalesce(sf.ActualAmount, sf.Amount) as ActualAmount, sf.RAmount,"
                + " sf.Amount, v.Paid as AmountPaid, to_char(sf.DueDate, 'DD/MM/YYYY') as DueDate,"
                + " to_char(sf.PermissionDate, 'DD/MM/YYYY') as Permission, sf.Remarks, sf.AcadamicYear from tblStudentFees sf"
                + " join vwStudentFeeDues v on v.SlNo=sf.SlNo join tblStudents st on st.StudentId=sf.StudentId join tblFeeTypes f on f.FeeTypeId=sf.FeeTypeId"
                + " where st.RollNo=@p0 order by sf.YearId, f.RevenueId, sf.SlNo", rollNo);
            // null means the roll number matched no student.
            return ds.Tables[1].Rows.Count > 0 ? ds : null;
        }

        // Sets (flag I) or changes (flag U) one fee of the student under the revenue head's fee; a change of the
        // amount, or an amount set below the actual one, is recorded as an adjustment of the given type.
        public string InsertUpdateStudentFee(char flag, int slNo, int studentId, string rollNo, int revenueId, int yearId, int amount,
            string dueDate, string permission, string remarks, bool isDetained, short userId, int acadamicyear, int reimburse,
            char adjustmentType, int actualAmount)
        {
            // Picks one fee type for the revenue head: the lowest id among those with no ParentId,
            // or the lowest id of all when every type has a parent.
            string fee = "(select FeeTypeId from tblFeeTypes where RevenueId=@p4 order by ParentId nulls first, FeeTypeId limit 1)";
            // These values follow the column list in order: YearId, FeeTypeId, Amount, RAmount
            // (reimburse), DueDate, PermissionDate, Remarks, ActualAmount, AcadamicYear and
            // IsDetained. An empty date string is stored as null, and an academic year of 0 is
            // stored as null.
            string values = "@p5, " + fee + ", @p6, @p13, nullif(@p7, '')::date, nullif(@p8, '')::date, @p9, @p15, nullif(@p12, 0), @p10";
            // For an insert, o returns a row only when the student id and the roll number name the
            // same student, and t logs an 'I' transaction with the user and time. For an update, o
            // requires that the fee SlNo belongs to that student. o.Amount is the old amount,
            // because every part of the WITH sees the table as it was before the update.
            string sql = flag == 'I'
                ? "with o as (select StudentId from tblStudents where StudentId=@p2 and RollNo=@p3),"
                    + " u as (insert into tblStudentFees (StudentId, YearId, FeeTypeId, Amount, RAmount, DueDate, PermissionDate, Remarks,"
                    + " ActualAmount, AcadamicYear, IsDetained) select StudentId, " + values + " from o returning *),"
                    + " t as (insert into tblStudentFeeTransactions select StudentId, FeeTypeId, YearId, 'I', @p11, @p16 from u),"
                : "with o as (select sf.SlNo, sf.Amount from tblStudentFees sf join tblStudents st on st.StudentId=sf.StudentId"
                    + " where sf.SlNo=@p1 and st.StudentId=@p2 and st.RollNo=@p3),"
                    + " u as (update tblStudentFees sf set (YearId, FeeTypeId, Amount, RAmount, DueDate, PermissionDate, Remarks, ActualAmount,"
                    + " AcadamicYear, IsDetained) = (" + values + ") from o where sf.SlNo=o.SlNo returning sf.*),";
            // For an insert, an adjustment is recorded when Amount differs from ActualAmount. For
            // an update, it is recorded when the new Amount differs from the old one; for example,
            // changing 5000 to 4500 records 4500. PostgreSQL runs every data-modifying CTE even
            // though the final select reads only u, and it returns 1 if a fee row was written and
            // 0 if o found nothing.
            sql += " a as (insert into tblFeeAdjustments (SlNo, AdjustedAmount, AdjustmentType, Remarks, ModifiedBy, ModifiedDate)"
                + " select u.SlNo, u.Amount, @p14, u.Remarks, @p11, @p16 from u"
                + (flag == 'I' ? " where u.Amount<>u.ActualAmount)" : " join o on o.SlNo=u.SlNo where u.Amount<>o.Amount)")
                + " select count(*) from u";
            try
            {
                // The parameters are @p0 to @p16 in this order. The last one is the time stamp
                // used for both the log and the adjustment.
                DataTable dt = GetDataSet(sql, flag.ToString(), slNo, studentId, rollNo, revenueId, yearId, amount, dueDate, permission, remarks,
                    isDetained, userId, acadamicyear, reimburse, adjustmentType.ToString(), actualAmount, General.ConvertUTCTimeToIndianTime()).Tables[0];
                return Convert.ToInt32(dt.Rows[0][0]) > 0 ? "" : "No such fee/student";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        // Deletes the fees numbered in slNos ("1,2,"), logging each against its row of dt (studentid, revenueid, yearid,
        // transactiontype, transactionby, transactiondate); revenueid is the fee's revenue head or the fee itself.
        public string DeleteStudentFeesDues(string slNos, DataTable dt)
        {
            // "1,2," gives {1,2}, because RemoveEmptyEntries drops the empty item after the
            // trailing comma.
            int[] nos = Array.ConvertAll(slNos.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
            int n = dt.Rows.Count;
            // Each column of dt goes into its own array, because the SQL unnests them side by side
            // as parameters.
            int[] students = new int[n], revenues = new int[n], years = new int[n], users = new int[n];
            string[] types = new string[n];
            DateTime[] dates = new DateTime[n];
            for (int i = 0; i < n; i++)
            {
                DataRow dr = dt.Rows[i];
                students[i] = Convert.ToInt32(dr["studentid"]);
                revenues[i] = Convert.ToInt32(dr["revenueid"]);
                years[i] = Convert.ToInt32(dr["yearid"]);
                types[i] = dr["transactiontype"].ToString();
                users[i] = Convert.ToInt32(dr["transactionby"]);
                dates[i] = Convert.ToDateTime(dr["transactiondate"]);
            }
            try
            {
                // A fee is deleted only when its SlNo is in the list and some dt row has its
                // student and year. That row's revenueid must equal either the fee type id or the
                // fee type's revenue head. Each deleted fee is then logged with the type, user and
                // date from the dt rows of its student.
                ExecuteNonQuery("with d as (delete from tblStudentFees sf using tblFeeTypes f, unnest(@p1, @p2, @p3) t(st, rv, yr)"
                    + " where sf.SlNo=any(@p0) and f.FeeTypeId=sf.FeeTypeId and t.st=sf.StudentId and t.yr=sf.YearId and t.rv in (f.FeeTypeId, f.RevenueId)"
                    + " returning sf.StudentId, sf.FeeTypeId, sf.YearId)"
                    + " insert into tblStudentFeeTransactions select d.StudentId, d.FeeTypeId, d.YearId, t.ty, t.us, t.dt"
                    + " from d join unnest(@p1, @p4, @p5, @p6) t(st, ty, us, dt) on t.st=d.StudentId", nos, students, revenues, years, types, users, dates);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
