using System;
using System.Data;
using Npgsql;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // What an import of receipts checks its rows against: the students, the years, the revenue heads, the years of
        // study of each course (slno, the year's number in the sheet) and the fees each student still owes.
        public DataSet GetDataToImportReceipts()
        {
            return GetDataSet("select RollNo, StudentId, CourseId as CId, AdmissionType as SeatType, 'R' as AdmissionStatus, Batch from tblStudents;"
                + " select YearId, YearName from tblYears;"
                + " select RevenueId, RevenueName from tblRevenueHeads;"
                + " select distinct CourseId, YearId as slno, YearId from tblSemesters;"
                + " select distinct StudentId, RevenueId, YearId from (" + StudentFeesSql + ") fees where BalanceAmount>0");
        }

        // Stores each receipt (SerialNo, ReceiptNo, RollNo, ReceiptDate and DDDate as yyyy-MM-dd, PayMode, DDNo, Bank,
        // Branch) with its lines (RefNo = SerialNo, RevenueId, YearId, PayingAmount, FineAmount) as counter receipts; a
        // line goes to the student's fee of that head and year, the one still owing first. All or nothing.
        public string ImportFeeReceipts(DataTable receipts, DataTable details, int userId)
        {
            return InTransaction(delegate (NpgsqlConnection con)
            {
                foreach (DataRow r in receipts.Rows)
                {
                    NpgsqlCommand cmd = Command(con, "insert into tblReceipts (ReceiptNo, StudentId, ReceiptDate, PayMethod, DDNo, DDDate, BankName, Branch, UserId)"
                        + " select @p1, StudentId, @p2::date, upper(@p3), @p4::varchar, @p5::date, @p6::varchar, @p7::varchar, @p8 from tblStudents where RollNo=@p0"
                        + " returning ReceiptId, StudentId", new object[] { r["RollNo"], r["ReceiptNo"], r["ReceiptDate"], r["PayMode"], r["DDNo"], r["DDDate"], r["Bank"], r["Branch"], (short)userId });
                    int receiptId, studentId;
                    using (NpgsqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                            return "No student with roll.no " + r["RollNo"];
                        receiptId = reader.GetInt32(0);
                        studentId = reader.GetInt32(1);
                    }
                    foreach (DataRow d in details.Select("RefNo=" + r["SerialNo"]))
                    {
                        cmd = Command(con, "insert into tblReceiptDetails (ReceiptId, FeeTypeId, YearId, Amount, FineAmount)"
                            + " select @p0, FeeTypeId, YearId, @p4, coalesce(@p5::numeric, 0) from (" + StudentFeesSql + ") fees"
                            + " where StudentId=@p1 and RevenueId=@p2 and YearId=@p3 order by BalanceAmount<=0, FeeTypeId limit 1",
                            new object[] { receiptId, studentId, d["RevenueId"], d["YearId"], d["PayingAmount"], d["FineAmount"] });
                        if (cmd.ExecuteNonQuery() == 0)
                            return "No fee of revenue head " + d["RevenueId"] + " and year " + d["YearId"] + " to roll.no " + r["RollNo"];
                    }
                }
                return "";
            });
        }
    }
}
