/*
 * Keeps a student's certificate receipts. The read returns the student's details and their
 * receipts as two tables found by roll number. The save and delete methods catch any exception and
 * return its message instead of throwing, so callers check for "" to know the write succeeded.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The student with the roll number and their certificate receipts ("-": every certificate).
        public DataSet GetStudentCertificateReceipts(string rollNo, string certificate)
        {
            // Table 0 is empty for an unknown roll number; its StudentId is the value the save
            // takes. A certificate of "-" turns off the certificate filter in table 1.
            return GetDataSet(@"select s.StudentName, b.Branch as BranchName, m.SemesterName, s.StudentId
                from tblStudents s join tblBranches b on b.BranchId = s.BranchId join tblSemesters m on m.SemesterId = s.SemesterId
                where s.RollNo = @p0;
                select c.SerialNo, c.Certificate, to_char(c.DOP, 'DD/MM/YYYY') as DOP, c.Amount, c.Remarks
                from tblCertificateReceipts c join tblStudents s on s.StudentId = c.StudentId
                where s.RollNo = @p0 and (@p1 = '-' or c.Certificate = @p1)
                order by c.DOP, c.SerialNo", rollNo, certificate);
        }

        // Adds the receipt (SerialNo 0) or changes it; "" when saved, else the reason.
        public string SaveCertificateReceipt(int SerialNo, int StudentId, double amount, char certificate, string dop, string remarks)
        {
            try
            {
                // SerialNo 0 marks a new row, and the insert leaves SerialNo for the database to
                // assign. The update must match both serial and student, so a pair that matches no
                // row changes nothing and still returns "".
                if (SerialNo == 0)
                    ExecuteNonQuery("insert into tblCertificateReceipts (StudentId, Certificate, DOP, Amount, Remarks) values (@p0, @p1, @p2::date, @p3, @p4)",
                        StudentId, certificate.ToString(), dop, amount, remarks);
                else
                    ExecuteNonQuery("update tblCertificateReceipts set Certificate = @p1, DOP = @p2::date, Amount = @p3, Remarks = @p4 where SerialNo = @p5 and StudentId = @p0",
                        StudentId, certificate.ToString(), dop, amount, remarks, SerialNo);
                return "";
            }
            catch (Exception ex)
            {
                // Any failure, such as a date string the ::date cast rejects, comes back as this
                // text.
                return ex.Message;
            }
        }

        public string DeleteCertificateReceipt(int SerialNo)
        {
            try
            {
                // An unknown serial deletes no row and still returns "".
                ExecuteNonQuery("delete from tblCertificateReceipts where SerialNo = @p0", SerialNo);
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
