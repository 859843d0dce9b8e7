using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The revenue head of the first-year tuition that counselling pays (the page stores its lines under 10).
        const int CouncilingRevenueId = 10;

        // A course, batch and branch's students with a first-year tuition commitment: CommitAmount, AmountPaid
        // (receipts and government receipts) and Amount (counselling payments already stored).
        public DataTable GetCouncilingStudents(int courseId, int batch, int branchId)
        {
            return GetDataSet("select st.StudentId, fees.YearId, st.RollNo, st.StudentName, sum(fees.Amount) as CommitAmount,"
                + " sum(fees.PaidAmount + fees.GovtPaid) as AmountPaid, coalesce((select sum(cd.Amount) from tblCouncilingPaymentDetails cd"
                + " where cd.StudentId=st.StudentId and cd.YearId=fees.YearId), 0)::integer as Amount"
                + " from (" + StudentFeesSql + ") fees join tblStudents st on st.StudentId=fees.StudentId"
                + " where fees.YearId=1 and fees.RevenueId=@p3 and st.CourseId=@p0 and st.Batch=@p1 and st.BranchId=@p2"
                + " group by st.StudentId, fees.YearId, st.RollNo, st.StudentName order by st.RollNo",
                courseId, batch, branchId, CouncilingRevenueId).Tables[0];
        }

        public string SaveCouncilingPayments(int serialNo, string ddNo, string ddDate, string recDate, string bankName, DataTable payments, int batch)
        {
            return InTransaction(delegate (NpgsqlConnection con)
            {
                object serial = Command(con, "insert into tblCouncilingPayments (SerialNo, DDNo, DDDate, RecDate, BankName, Batch)"
                    + " values (coalesce(nullif(@p0, 0), nextval('tblcouncilingpayments_serialno_seq')), @p1, @p2, @p3, @p4, @p5) returning SerialNo",
                    new object[] { serialNo, ddNo, DateOrNull(ddDate), DateOrNull(recDate), bankName, batch }).ExecuteScalar();
                foreach (DataRow dr in payments.Rows)
                    Command(con, "insert into tblCouncilingPaymentDetails (SerialNo, StudentId, Amount, YearId, RevenueId) values (@p0, @p1, @p2, @p3, @p4)",
                        new object[] { serial, dr["StudentId"], dr["Amount"], dr["YearId"], dr["RevenueId"] }).ExecuteNonQuery();
            });
        }

        // The DDs of a batch that pay for students of the course and branch (0 for all): 0 the DDs, 1 their lines.
        public DataSet GetCouncilingPayments(int batch, int courseId, int branchId)
        {
            const string lines = " from tblCouncilingPaymentDetails d join tblCouncilingPayments p on p.SerialNo=d.SerialNo"
                + " join tblStudents st on st.StudentId=d.StudentId join tblBranches b on b.BranchId=st.BranchId"
                + " where p.Batch=@p0 and st.CourseId=@p1 and (@p2=0 or st.BranchId=@p2)";
            return GetDataSet("select distinct p.SerialNo, p.DDNo, to_char(p.DDDate, 'DD/MM/YYYY') as DDDate, p.BankName" + lines
                + " order by p.SerialNo; select d.SerialNo, d.StudentId, st.RollNo, st.StudentName, b.Branch, d.Amount" + lines
                + " order by d.SerialNo, st.RollNo", batch, courseId, branchId);
        }

        // The page's Update and Delete statements on tblCouncilingPaymentDetails, in one transaction.
        public string UpdateDeleteCouncilingPayments(string sql)
        {
            return InTransaction(delegate (NpgsqlConnection con) { RunBatch(con, sql); });
        }
    }
}
