/*
 * Builds fee-collection reports from receipts by sending multi-statement PostgreSQL batches to
 * GetDataSet, which binds its extra arguments in order to @p0, @p1 and so on. The two
 * ShowFeeCollection overloads return their result sets as the queries produce them.
 * GetTotalFeeCollections and GetTotalStudentCollections both call GetCollections, which sums
 * receipt details into a temp table. Pivot then reshapes that first table into one row per key and
 * revenue head, with one column per fee head. The temp tables are created "on commit drop", so
 * each one is gone once its transaction commits.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The collection in the date range by branch, semester and student of the course, for one revenue
        // head (0: all), branch (0: all) and semester (0: all).
        public DataSet ShowFeeCollection(int courseId, int branchId, int semesterId, int revenueId, string fromDate, string toDate)
        {
            // Returns four result sets: the course's branches, its semesters, the students with at
            // least one receipt in the range, and the receipt amounts. The fourth set has one row
            // per receipt and revenue head, with each detail's fine added to its amount. For
            // example, a receipt with 1000 plus a 50 fine under head 1 and 200 under head 2 gives
            // two rows, 1050 and 200. The date strings are cast with ::date, and "between"
            // includes both end days.
            return GetDataSet(@"select BranchId, Branch from tblBranches where CourseId = @p0 and (@p1 = 0 or BranchId = @p1) order by BranchId;
                select SemesterId, SemesterName from tblSemesters where CourseId = @p0 and (@p2 = 0 or SemesterId = @p2) order by SemesterId;
                select s.BranchId, s.SemesterId, s.StudentId, s.RollNo, s.StudentName from tblStudents s
                where s.CourseId = @p0 and (@p1 = 0 or s.BranchId = @p1) and (@p2 = 0 or s.SemesterId = @p2)
                  and exists (select 1 from tblReceipts r where r.StudentId = s.StudentId and r.ReceiptDate between @p4::date and @p5::date)
                order by s.RollNo;
                select f.RevenueId, r.StudentId, sum(d.Amount + d.FineAmount) as Amount, r.ReceiptNo, to_char(r.ReceiptDate, 'DD/MM/YYYY') as PaidDate,
                    r.DDNo as DDOrChequeNo, r.BankName, r.Branch
                from tblReceipts r join tblReceiptDetails d on d.ReceiptId = r.ReceiptId join tblFeeTypes f on f.FeeTypeId = d.FeeTypeId
                    join tblStudents s on s.StudentId = r.StudentId
                where s.CourseId = @p0 and r.ReceiptDate between @p4::date and @p5::date and (@p3 = 0 or f.RevenueId = @p3)
                group by r.ReceiptId, f.RevenueId order by r.ReceiptDate, r.ReceiptNo",
                courseId, branchId, semesterId, revenueId, fromDate, toDate);
        }

        // The receipts in the date range of the courses' students (ids comma-separated) by one payment
        // method (code, "": all), with their amounts under one revenue head ("0": all).
        public DataSet ShowFeeCollection(string revenueid, string fromdate, string todate, string modeofpayment, string courseids)
        {
            // tmpFees holds one amount per receipt and revenue head, and the later selects all
            // read their receipts from it. The head text is cast to an integer, and "0" keeps
            // every head. The course list is trimmed of edge commas before it is split, so ",3,5,"
            // becomes the array {3,5}. A receipt appears only when at least one of its details
            // passes the head filter. refno in the last set is the ReceiptId, matching slno in the
            // receipt rows.
            return GetDataSet(@"create temp table tmpFees on commit drop as
                select r.ReceiptId, f.RevenueId, sum(d.Amount + d.FineAmount) as Amount
                from tblReceipts r join tblReceiptDetails d on d.ReceiptId = r.ReceiptId join tblFeeTypes f on f.FeeTypeId = d.FeeTypeId
                    join tblStudents s on s.StudentId = r.StudentId
                where r.ReceiptDate between @p1::date and @p2::date and (@p3 = '' or r.PayMethod = @p3)
                  and cast(@p0 as integer) in (0, f.RevenueId)
                  and s.CourseId = any(string_to_array(trim(both ',' from @p4), ',')::int[])
                group by r.ReceiptId, f.RevenueId;
                select RevenueId, RevenueName from tblRevenueHeads where cast(@p0 as integer) in (0, RevenueId) order by RevenueId;
                select s.CourseId as cid, r.ReceiptNo, r.StudentId, to_char(r.ReceiptDate, 'DD/MM/YYYY') as paiddate, s.StudentName as receivedfrom,
                    p.PayMethodName as paymentmethod, r.Remarks as narration, r.ReceiptId as slno
                from tblReceipts r join tblStudents s on s.StudentId = r.StudentId join tblPayMethods p on p.PayMethod = r.PayMethod
                where r.ReceiptId in (select ReceiptId from tmpFees);
                select distinct s.StudentId, s.RollNo, s.StudentName from tblStudents s join tblReceipts r on r.StudentId = s.StudentId
                where r.ReceiptId in (select ReceiptId from tmpFees);
                select RevenueId, ReceiptId as refno, Amount from tmpFees",
                revenueid, fromdate, todate, modeofpayment, courseids);
        }

        // The course's collection in the date range (inclusive) by year of the fee and fee head, for a
        // branch (0: all) and semester (0: all): the rows, the heads and the revenue heads.
        public DataSet GetTotalFeeCollections(int courseId, int branchId, int semId, DateTime fromDate, DateTime toDate)
        {
            // The row key is the fee's year. Its label is the year name followed by " Year Fee",
            // and Pivot puts that label in a column named FeeDesc.
            return Pivot(GetCollections("d.YearId, y.YearName || ' Year Fee'", courseId, branchId, semId, fromDate, toDate), "FeeDesc");
        }

        // The same by student.
        public DataSet GetTotalStudentCollections(int courseId, int branchId, int semId, DateTime fromDate, DateTime toDate)
        {
            // The row key is the student id and the label is the student's name, so each student
            // gets one pivot row per revenue head.
            return Pivot(GetCollections("s.StudentId, s.StudentName", courseId, branchId, semId, fromDate, toDate), "StudentName");
        }

        /// <summary>
        /// row is SQL text that is spliced in as the first two select columns, and it must be the
        /// key first and the label second, because Pivot reads fee[0] as the key and fee[1] as the
        /// label. Head is 'F' followed by the fee type id, so type 7 becomes "F7" and can serve as
        /// a column name. "group by 1, 2, 3, 4" groups by key, label, RevenueId and Head. The three
        /// selects reach Pivot as Tables[0] to Tables[2]: the sums, the heads present and the
        /// revenue heads present.
        /// </summary>
        DataSet GetCollections(string row, int courseId, int branchId, int semId, DateTime fromDate, DateTime toDate)
        {
            return GetDataSet(@"create temp table tmpFees on commit drop as
                select " + row + @", f.RevenueId, 'F' || d.FeeTypeId as Head, sum(d.Amount + d.FineAmount) as Amount
                from tblReceipts r join tblReceiptDetails d on d.ReceiptId = r.ReceiptId join tblFeeTypes f on f.FeeTypeId = d.FeeTypeId
                    join tblStudents s on s.StudentId = r.StudentId join tblYears y on y.YearId = d.YearId
                where s.CourseId = @p0 and (@p1 = 0 or s.BranchId = @p1) and (@p2 = 0 or s.SemesterId = @p2)
                  and r.ReceiptDate between @p3::date and @p4::date
                group by 1, 2, 3, 4 order by 2, 1;
                select * from tmpFees;
                select distinct t.Head, t.RevenueId, f.FeeName as FeeTypeName, f.FeeTypeId from tmpFees t join tblFeeTypes f on 'F' || f.FeeTypeId = t.Head order by f.FeeTypeId;
                select RevenueId, RevenueName from tblRevenueHeads where RevenueId in (select RevenueId from tmpFees) order by RevenueId",
                courseId, branchId, semId, fromDate, toDate);
        }

        // One row a row key and revenue head with the amount under each head's column, and their total
        // (the callers read it as TOTAL and Total: DataRow lookups ignore case).
        static DataSet Pivot(DataSet ds, string name)
        {
            DataTable rows = new DataTable("Table");
            rows.Columns.Add("Id", typeof(int));
            rows.Columns.Add("RevenueId", typeof(int));
            // The label column is left as string, since it holds either a year label or a student
            // name.
            rows.Columns.Add(name);
            rows.Columns.Add("Total", typeof(decimal));
            // Adds one decimal column per fee head, named by its code (such as "F7"). A row with
            // no amount under a head keeps DBNull in that column.
            foreach (DataRow head in ds.Tables[1].Rows)
                rows.Columns.Add(head[0].ToString(), typeof(decimal));
            foreach (DataRow fee in ds.Tables[0].Rows)
            {
                // Looks for a row already made for this key and revenue head. The same pair comes
                // once per fee head, so the amounts gather on one row.
                DataRow[] found = rows.Select("Id=" + fee[0] + " and RevenueId=" + fee[2]);
                // A new row takes its values in column order: Id, RevenueId, label, and Total
                // starting at 0m.
                DataRow row = found.Length > 0 ? found[0] : rows.Rows.Add(fee[0], fee[2], fee[1], 0m);
                row[fee[3].ToString()] = fee[4];
                // Total adds up every head's amount. For example, (1, "I Year Fee", 2, "F7", 500)
                // and (1, "I Year Fee", 2, "F9", 300) make one row with F7 = 500, F9 = 300 and
                // Total = 800. The cast needs the SQL sum to arrive as a decimal.
                row["Total"] = (decimal)row["Total"] + (decimal)fee[4];
            }
            DataSet result = new DataSet();
            result.Tables.Add(rows);
            // The two tables are copied because a DataTable can belong to only one DataSet, and
            // both still belong to ds.
            result.Tables.Add(ds.Tables[1].Copy());
            result.Tables.Add(ds.Tables[2].Copy());
            return result;
        }
    }
}
