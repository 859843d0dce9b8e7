/*
 * Serves the fee counter. getFeePaymentDeatails loads what the counter shows for one student.
 * InsertFeePaymentDetails takes the lines being paid as a DataTable with FeeTypeId, YearId,
 * PayingAmount and FineAmount columns, and writes the receipt and its details in a single
 * statement. Failures come back as a message string rather than an exception.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The student, the fee lines (with the parents of sub-heads, ParentId 0 at the top), the banks
        // and the fine slabs of the student's fees. A line's balance is the student's share less what the
        // counter took; its due date is the permitted one when that is later.
        public DataSet getFeePaymentDeatails(string rollNo)
        {
            // The student's fee type ids. They are inlined three times as a subquery, and all of
            // them rely on @p0 being the roll number.
            const string studentFees = "select sf.FeeTypeId from tblStudentFees sf join tblStudents s on s.StudentId=sf.StudentId where s.RollNo=@p0";
            // In the second statement, the union adds a zero-filled row for each parent head whose
            // sub-heads the student has but which the student does not have itself. This lets the
            // page show the hierarchy, and with YearId 0 these rows sort first. greatest skips
            // nulls, so a missing permission date leaves the due date as it is.
            return GetDataSet(
                "select s.StudentId, s.StudentName, m.SemesterName, c.CourseName, b.Branch as BranchName, t.SeatType,"
                + " case when s.Scholarship then 'Yes' else 'No' end as Scholarship"
                + " from tblStudents s join tblCourses c on c.CourseId=s.CourseId join tblBranches b on b.BranchId=s.BranchId"
                + " join tblSemesters m on m.SemesterId=s.SemesterId left join tblSeatTypes t on t.SeatTypeId=s.SeatTypeId"
                + " where s.RollNo=@p0;"
                + " select v.SlNo, f.GroupId, v.FeeTypeId, f.FeeName, coalesce(f.ParentId,0) as ParentId, v.RevenueId, v.YearId, y.YearName,"
                + " v.Amount as CommitAmount, v.RAmount, v.Paid as PaidAmount, v.Amount-v.Paid as Balance, f.FinePerDay, greatest(v.DueDate, v.PermissionDate) as DueDate"
                + " from vwStudentFeeDues v join tblStudents s on s.StudentId=v.StudentId join tblFeeTypes f on f.FeeTypeId=v.FeeTypeId join tblYears y on y.YearId=v.YearId"
                + " where s.RollNo=@p0"
                + " union all select 0, f.GroupId, f.FeeTypeId, f.FeeName, 0, f.RevenueId, 0, '', 0, 0, 0, 0, f.FinePerDay, null"
                + " from tblFeeTypes f where f.FeeTypeId in (select ParentId from tblFeeTypes where FeeTypeId in (" + studentFees + "))"
                + " and f.FeeTypeId not in (" + studentFees + ") order by YearId, FeeTypeId;"
                + " select BankId, BankName from tblBanks order by BankName;"
                + " select FeeTypeId, DueDays, FineAmount from tblFineSlabs where FeeTypeId in (" + studentFees + ") order by FeeTypeId, DueDays",
                rollNo);
        }

        // Stores a receipt and its lines for the student of the roll number; a receipt number is made
        // (the highest numeric one + 1) when none is given. Returns "" or the error's message.
        public string InsertFeePaymentDetails(string rollNo, string DOP, string PayMethod, int BankId, string DDNo, string Branch, string DDDate, string BankName, out string receiptNo, DataTable dtFees, string givenReceiptNo, bool IsSinglePrint, int UserId, int groupId, string remarks)
        {
            // Set first so the out value is "" on every failure path.
            receiptNo = "";
            try
            {
                // Splits the table into four parallel arrays so each one goes as a single array
                // parameter. Index i across the arrays makes one detail line.
                int n = dtFees.Rows.Count;
                int[] feeTypeIds = new int[n];
                short[] yearIds = new short[n];
                decimal[] amounts = new decimal[n], fines = new decimal[n];
                for (int i = 0; i < n; i++)
                {
                    DataRow dr = dtFees.Rows[i];
                    feeTypeIds[i] = Convert.ToInt32(dr["FeeTypeId"]);
                    yearIds[i] = Convert.ToInt16(dr["YearId"]);
                    amounts[i] = Convert.ToDecimal(dr["PayingAmount"]);
                    fines[i] = Convert.ToDecimal(dr["FineAmount"]);
                }
                // The r part inserts the receipt. nullif turns an empty given number into a
                // generated one: with existing "41", "42" and "A7", it gives "43". BankId -1 and
                // an empty DD date become null. The d part unnests the arrays into detail lines
                // tied to r's ReceiptId.
                DataTable dt = GetDataSet(
                    "with r as (insert into tblReceipts (ReceiptNo, StudentId, ReceiptDate, PayMethod, BankId, DDNo, Branch, DDDate, BankName, Remarks, UserId, GroupId, IsSinglePrint)"
                    + " select coalesce(nullif(@p0,''), (select coalesce(max(ReceiptNo::bigint),0)+1 from tblReceipts where ReceiptNo ~ '^[0-9]{1,18}$')::text),"
                    + " StudentId, @p2::date, @p3, nullif(@p4,-1), @p5, @p6, nullif(@p7,'')::date, @p8, @p9, @p10, @p11, @p12 from tblStudents where RollNo=@p1"
                    + " returning ReceiptId, ReceiptNo),"
                    + " d as (insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount, FineAmount) select r.ReceiptId, f.* from r,"
                    + " unnest(@p13::integer[], @p14::smallint[], @p15::numeric[], @p16::numeric[]) f)"
                    + " select ReceiptNo from r",
                    givenReceiptNo, rollNo, DOP, PayMethod, BankId, DDNo, Branch, DDDate, BankName, remarks, (short)UserId, (short)groupId, IsSinglePrint,
                    feeTypeIds, yearIds, amounts, fines).Tables[0];
                // An unknown roll number selects no student, so nothing is inserted and no row
                // returns.
                if (dt.Rows.Count == 0)
                    return "Invalid roll number";
                receiptNo = dt.Rows[0]["ReceiptNo"].ToString();
                return "";
            }
            catch (Exception ex)
            {
                // Database and conversion errors both come back as the message, and receiptNo
                // stays "".
                return ex.Message;
            }
        }
    }
}
