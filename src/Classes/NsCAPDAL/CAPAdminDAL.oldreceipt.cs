using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // A receipt number with a date and no end date is that one receipt: the receipt, its lines and
        // its student (General.ReceiptOnWhitePaper prints it); otherwise the receipts with the number
        // and/or in the date range (both inclusive), and their total.
        public DataSet SearchReceipts(string receiptNo, string fromDate, string toDate, ref double totalAmount)
        {
            if (receiptNo != "" && fromDate != "" && toDate == "")
                return GetDataSet(@"create temp table tmpReceipt on commit drop as
                        select * from tblReceipts where ReceiptNo = @p0 and ReceiptDate = @p1::date;
                    select * from tmpReceipt;
                    select d.* from tblReceiptDetails d join tmpReceipt r on r.ReceiptId = d.ReceiptId;
                    select s.* from tblStudents s join tmpReceipt r on r.StudentId = s.StudentId", receiptNo, fromDate);
            DataSet ds = GetDataSet(@"select r.ReceiptNo, to_char(r.ReceiptDate, 'DD/MM/YYYY') as ReceiptDate, s.StudentName as ReceivedFrom,
                    (select sum(d.Amount + d.FineAmount) from tblReceiptDetails d where d.ReceiptId = r.ReceiptId) as receiptamount
                from tblReceipts r join tblStudents s on s.StudentId = r.StudentId
                where (@p0 = '' or r.ReceiptNo = @p0)
                  and (@p1 = '' or r.ReceiptDate between cast(nullif(@p1, '') as date) and cast(nullif(@p2, '') as date))
                order by r.ReceiptDate, r.ReceiptNo", receiptNo, fromDate, toDate);
            object total = ds.Tables[0].Compute("Sum(receiptamount)", "");
            totalAmount = total == DBNull.Value ? 0 : Convert.ToDouble(total);
            return ds;
        }

        // The first number of the officer's receipt book for the year that no receipt has taken, or "".
        public string GetNextReceiptNumber(int officerId, int yearId)
        {
            return GetDataSet(@"select min(n) from tblReceiptBooks b, generate_series(b.FromNo, b.ToNo) n
                where b.OfficerId = @p0 and b.YearId = @p1
                  and not exists (select 1 from tblReceipts r where r.ReceiptNo = n::text)", officerId, yearId).Tables[0].Rows[0][0].ToString();
        }
    }
}
