/*
 * Reads a student's fee card as one batch of three statements that all use the roll number @p0, so
 * the caller reads tables 0, 1 and 2 in that order.
 */
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // Three tables: the student (none for an unknown roll number), the fees by year, the receipts.
        public DataSet GetStudentFeeCard(string rollNo)
        {
            // The fee table reuses StudentFeesSql with its own filter and order. Each receipt's
            // amount adds the fines to the amounts of all its detail lines, one row per receipt.
            return GetDataSet("select st.RollNo, st.StudentName, c.CourseName, b.Branch, s.SemesterName, st.Batch, coalesce(t.SeatType, '') as SeatType"
                + " from tblStudents st join tblCourses c on c.CourseId=st.CourseId join tblBranches b on b.BranchId=st.BranchId"
                + " join tblSemesters s on s.SemesterId=st.SemesterId left join tblSeatTypes t on t.SeatTypeId=st.SeatTypeId where st.RollNo=@p0;"
                + StudentFeesSql + " where st.RollNo=@p0 order by sf.YearId, sf.FeeTypeId;"
                + "select r.ReceiptNo, r.ReceiptDate, r.PayMethod, sum(d.Amount + d.FineAmount) as Amount from tblReceipts r"
                + " join tblStudents st on st.StudentId=r.StudentId join tblReceiptDetails d on d.ReceiptId=r.ReceiptId"
                + " where st.RollNo=@p0 group by r.ReceiptId order by r.ReceiptDate, r.ReceiptId", rollNo);
        }
    }
}
