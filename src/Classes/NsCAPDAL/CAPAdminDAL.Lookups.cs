using System;
using System.Data;

namespace NsCAPDAL
{
    // The lookups every group of pages uses: courses, branches, semesters, sections, castes, banks,
    // years, fee types, and a student's fees.
    public partial class CAPAdminDAL
    {
        // With a "-Select-" row (id 0) first when the caller asks for it.
        static DataTable WithSelectRow(DataTable dt, bool withSelect)
        {
            if (withSelect)
            {
                DataRow dr = dt.NewRow();
                dr[0] = 0;
                dr[1] = "-Select-";
                dt.Rows.InsertAt(dr, 0);
            }
            return dt;
        }

        public DataTable[] GetCourses(bool withSelect)
        {
            DataTable dt = GetDataSet("select CourseId, CourseName, NoOfBranches from tblCourses order by CourseName").Tables[0];
            return new DataTable[] { WithSelectRow(dt, withSelect) };
        }

        public DataTable GetCourse()
        {
            return GetDataSet("select CourseId as CourseID, CourseName from tblCourses order by CourseName").Tables[0];
        }

        public DataTable GetBranches()
        {
            return GetDataSet("select BranchId as BranchID, Branch as BranchName from tblBranches order by CourseId, Branch").Tables[0];
        }

        public DataSet GetBranches(int courseId)
        {
            return GetDataSet("select BranchId, Branch from tblBranches where CourseId=@p0 order by Branch", courseId);
        }

        // The classes of the courses that count their terms by the given term type (0: every course).
        public DataTable GetSemester(int termTypeId, bool withSelect)
        {
            DataTable dt = GetDataSet("select s.SemesterId as SemesterID, s.SemesterName from tblSemesters s join tblCourses c on c.CourseId=s.CourseId"
                + " where @p0=0 or c.TermTypeId=@p0 order by s.CourseId, s.YearId", termTypeId).Tables[0];
            return WithSelectRow(dt, withSelect);
        }

        public DataTable getSemesters(int courseId)
        {
            return GetDataSet("select SemesterId, Batch, SemesterName from tblSemesters where CourseId=@p0 order by Batch desc", courseId).Tables[0];
        }

        public DataTable GetSection()
        {
            return GetDataSet("select SectionId as SectionID, SectionName from tblSections order by SectionName").Tables[0];
        }

        public string GetTermTypeName(int termTypeId)
        {
            DataTable dt = GetDataSet("select TermTypeName from tblTermTypes where TermTypeId=@p0", termTypeId).Tables[0];
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }

        public DataTable GetCastes()
        {
            return GetDataSet("select CasteId, CasteName from tblCastes order by CasteName").Tables[0];
        }

        public DataTable GetBanks()
        {
            return GetDataSet("select BankId, BankName from tblBanks order by BankName").Tables[0];
        }

        public DataTable GetYearsByCourseId(int courseId)
        {
            return GetDataSet("select distinct s.YearId, y.YearName from tblSemesters s join tblYears y on y.YearId=s.YearId"
                + " where s.CourseId=@p0 order by s.YearId", courseId).Tables[0];
        }

        // With the batch now in each year when withBatch is set.
        public DataTable GetYearsByCourseId(int courseId, bool withBatch)
        {
            if (!withBatch)
                return GetYearsByCourseId(courseId);
            return GetDataSet("select s.YearId, s.Batch, y.YearName from tblSemesters s join tblYears y on y.YearId=s.YearId"
                + " where s.CourseId=@p0 order by s.YearId, s.Batch desc", courseId).Tables[0];
        }

        // The fees committed by the students of a course (and class, when semesterId is not 0).
        public DataTable GetFeeTypes(int courseId, int semesterId)
        {
            return GetDataSet("select distinct f.FeeTypeId, f.FeeName, f.ParentId, f.RevenueId from tblFeeTypes f"
                + " join tblStudentFees sf on sf.FeeTypeId=f.FeeTypeId join tblStudents st on st.StudentId=sf.StudentId"
                + " where st.CourseId=@p0 and (@p1=0 or st.SemesterId=@p1) order by f.FeeTypeId", courseId, semesterId).Tables[0];
        }

        // The fees committed for a year of study by the students of a course, seat type (0: all) and batch (0: all).
        public DataTable GetFeeTypesByYear(int courseId, int yearId, int seatType, int batch)
        {
            return GetDataSet("select distinct f.FeeTypeId as RevenueId, f.FeeName from tblFeeTypes f"
                + " join tblStudentFees sf on sf.FeeTypeId=f.FeeTypeId join tblStudents st on st.StudentId=sf.StudentId"
                + " where st.CourseId=@p0 and sf.YearId=@p1 and (@p2=0 or st.SeatTypeId=@p2) and (@p3=0 or st.Batch=@p3)"
                + " order by RevenueId", courseId, yearId, seatType, batch).Tables[0];
        }

        // A student's fees by year: the whole fee (student's and reimbursed share), what was paid
        // (receipts and government receipts) and the balance.
        public DataSet GetStudentFees(string rollNo)
        {
            return GetDataSet(StudentFeesSql + " where st.RollNo=@p0 order by sf.YearId, sf.FeeTypeId", rollNo);
        }

        protected const string StudentFeesSql = "select sf.SlNo, sf.StudentId, sf.YearId, y.YearName, sf.FeeTypeId, f.FeeName, f.RevenueId,"
            + " sf.Amount + sf.RAmount as Amount, sf.Amount as StudentAmount, sf.RAmount, sf.DueDate, sf.PermissionDate,"
            + " sf.Paid as PaidAmount, sf.GovtPaid, sf.Amount + sf.RAmount - sf.Paid - sf.GovtPaid as BalanceAmount"
            + " from vwStudentFeeDues sf join tblStudents st on st.StudentId=sf.StudentId"
            + " join tblFeeTypes f on f.FeeTypeId=sf.FeeTypeId join tblYears y on y.YearId=sf.YearId";
    }

    public class CAPStoresDAL : CAPAdminDAL
    {
        public DataTable GetRevenueHeads()
        {
            return GetRevenueHeads(0);
        }
    }

    public partial class CAPAdminDAL
    {
        // Every revenue head, or (semesterId > 0) the heads of the fees the students of that class are committed to.
        public DataTable GetRevenueHeads(int semesterId)
        {
            return GetDataSet("select RevenueId, RevenueName from tblRevenueHeads r where @p0=0 or exists (select 1 from tblStudentFees sf"
                + " join tblStudents st on st.StudentId=sf.StudentId join tblFeeTypes f on f.FeeTypeId=sf.FeeTypeId"
                + " where st.SemesterId=@p0 and f.RevenueId=r.RevenueId) order by RevenueId", semesterId).Tables[0];
        }
    }
}
