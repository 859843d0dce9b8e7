/*
 * Builds the staff collection report in one round trip of two statements. Table 0 has one row per
 * receipt in the date range, with its fee names and amounts joined as comma-separated lists. Table
 * 1 lists the distinct staff who took receipts in that range, ordered by code, which a caller can
 * use to group table 0 by employee.
 */
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The receipts each staff member took in the date range (inclusive), one row a receipt with its
        // fees and amounts (fee and fine) as comma-separated lists, and the staff who took them.
        public DataSet StaffFeeCollection(string fromDate, string toDate)
        {
            // Both string_agg calls sort by FeeTypeId then YearId, so the nth fee name lines up
            // with the nth amount. Each amount is the line's amount plus its fine; for example,
            // 5000 and 100 give "5100". The date strings are cast with ::date, and between
            // includes both ends.
            return GetDataSet(@"select u.UserCode as ""Employee Code"", u.UserName as ""Employee Name"", r.ReceiptNo as ""Receipt No"",
                    to_char(r.ReceiptDate, 'DD/MM/YYYY') as ""Payment Date"", s.StudentName as ""Student Name"",
                    string_agg(f.FeeName, ',' order by d.FeeTypeId, d.YearId) as ""Fee Types"",
                    string_agg((d.Amount + d.FineAmount)::text, ',' order by d.FeeTypeId, d.YearId) as ""Amounts Paid"",
                    p.PayMethodName as ""Payment Method"", r.BankName as ""Bank"", r.DDNo as ""DD/Cheque No"", r.Branch as ""Branch"",
                    to_char(r.DDDate, 'DD/MM/YYYY') as ""DD/Cheque Date"", s.RollNo as ""Roll No"", r.ReceiptDate as dop
                from tblReceipts r join tblUsers u on u.UserId = r.UserId
                    join tblStudents s on s.StudentId = r.StudentId
                    join tblPayMethods p on p.PayMethod = r.PayMethod
                    join tblReceiptDetails d on d.ReceiptId = r.ReceiptId
                    join tblFeeTypes f on f.FeeTypeId = d.FeeTypeId
                where r.ReceiptDate between @p0::date and @p1::date
                group by r.ReceiptId, u.UserCode, u.UserName, s.StudentName, s.RollNo, p.PayMethodName
                order by r.ReceiptDate, r.ReceiptNo;
                select distinct u.UserCode as ""Employee Code"", u.UserName as ""Employee Name""
                from tblReceipts r join tblUsers u on u.UserId = r.UserId
                where r.ReceiptDate between @p0::date and @p1::date
                order by 1", fromDate, toDate);
        }
    }
}
