/*
 * Reads receipt data for display. GetReceipt joins a receipt's header, its lines, the student and
 * lookup names into one row per line. GetStudentPhoto fetches a student's stored photo value. Both
 * go through GetDataSet with positional parameters.
 */
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The lines of the last receipt stored under the number (on the date, when one is given), each
        // with the receipt's and the student's details.
        public DataTable GetReceipt(string receiptNo, string receiptDate)
        {
            // The inner select keeps only the highest ReceiptId for the number, so a reused number
            // shows its latest receipt. A null date becomes "", which makes @p1='' skip the date
            // test, and nullif stops the ::date cast from parsing "".
            return GetDataSet("select r.ReceiptNo, r.ReceiptDate, r.PayMethod, coalesce(p.PayMethodName, r.PayMethod) as PayMethodName, r.BankName, r.Branch, r.DDNo, r.DDDate, r.Remarks,"
                + " s.RollNo, s.StudentName, c.CourseName, m.SemesterName, f.FeeName, y.YearName, d.Amount, d.FineAmount"
                + " from tblReceipts r left join tblPayMethods p on p.PayMethod=r.PayMethod"
                + " join tblReceiptDetails d on d.ReceiptId=r.ReceiptId join tblStudents s on s.StudentId=r.StudentId"
                + " join tblCourses c on c.CourseId=s.CourseId join tblSemesters m on m.SemesterId=s.SemesterId"
                + " join tblFeeTypes f on f.FeeTypeId=d.FeeTypeId join tblYears y on y.YearId=d.YearId"
                + " where r.ReceiptId=(select ReceiptId from tblReceipts where ReceiptNo=@p0 and (@p1='' or ReceiptDate=nullif(@p1,'')::date)"
                + " order by ReceiptId desc limit 1) order by d.YearId, d.FeeTypeId", receiptNo, receiptDate ?? "").Tables[0];
        }

        public string GetStudentPhoto(int studentId, string rollNo)
        {
            // Both the id and the roll number must match, so a mismatched pair gives no row;
            // coalesce turns a null photo into "".
            DataTable dt = GetDataSet("select coalesce(Photo,'') as Photo from tblStudents where StudentId=@p0 and RollNo=@p1", studentId, rollNo).Tables[0];
            // No matching student gives "".
            return dt.Rows.Count > 0 ? dt.Rows[0]["Photo"].ToString() : "";
        }
    }
}
