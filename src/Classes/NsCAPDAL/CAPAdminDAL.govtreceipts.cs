using System;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        // The scholarship students (when scholarship is set) of a class in a category (CasteId, "0" for all) and
        // batch (0 for all); flag 'O' keeps those on the rolls (neither detained nor alumni).
        // Tables: 0 the students, 1 the fee types (not read by the page), 2 the course's years.
        public DataSet GetScholarshipStudents(int courseId, int branchId, int semesterId, bool scholarship, string category, char flag, int batch)
        {
            return GetDataSet("select st.StudentId, s.SeatType, st.RollNo, st.StudentName, c.CasteName as Caste from tblStudents st"
                + " left join tblSeatTypes s on s.SeatTypeId=st.SeatTypeId left join tblCastes c on c.CasteId=st.CasteId"
                + " where st.CourseId=@p0 and st.BranchId=@p1 and st.SemesterId=@p2 and (not @p3 or st.Scholarship)"
                + " and (@p4='0' or st.CasteId::text=@p4) and (@p5<>'O' or not (st.IsDetained or st.IsAlumni))"
                + " and (@p6=0 or st.Batch=@p6) order by st.RollNo;"
                + " select FeeTypeId, FeeName, RevenueId from tblFeeTypes order by FeeTypeId;"
                + " select distinct s.YearId, y.YearName from tblSemesters s join tblYears y on y.YearId=s.YearId"
                + " where s.CourseId=@p0 order by s.YearId",
                courseId, branchId, semesterId, scholarship, category, flag.ToString(), batch);
        }

        public string InsertGovtReceipts(int serialNo, string recDate, int amount, string refNo, DataTable students,
            string ddNo, string ddDate, string bank, char flag, int userId)
        {
            return InTransaction(delegate (NpgsqlConnection con)
            {
                object serial = Command(con, "insert into tblGovtReceipts (SerialNo, RefNo, RecDate, Amount, DDNo, DDDate, Bank, Flag, UserId)"
                    + " values (coalesce(nullif(@p0, 0), nextval('tblgovtreceipts_serialno_seq')), @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) returning SerialNo",
                    new object[] { serialNo, refNo, DateOrNull(recDate), amount, ddNo, DateOrNull(ddDate), bank, flag.ToString(), userId }).ExecuteScalar();
                InsertGovtReceiptDetails(con, Convert.ToInt32(serial), students);
            });
        }

        // A line with FeeTypeId 0 goes to the student's fee of that year under the line's revenue head; its AccRefNo comes from the column's serial.
        static void InsertGovtReceiptDetails(NpgsqlConnection con, int serialNo, DataTable lines)
        {
            foreach (DataRow dr in lines.Rows)
                Command(con, "insert into tblGovtReceiptDetails (SerialNo, StudentId, YearId, FeeTypeId, RevenueId, Amount)"
                    + " values (@p0, @p1, @p2, coalesce(nullif(@p3, 0), (select sf.FeeTypeId from tblStudentFees sf join tblFeeTypes f on f.FeeTypeId=sf.FeeTypeId"
                    + " where sf.StudentId=@p1 and sf.YearId=@p2 and f.RevenueId=@p4 order by sf.FeeTypeId limit 1)), @p4, @p5)",
                    new object[] { serialNo, dr["StudentId"], dr["YearId"], dr["FeeTypeId"], dr["RevenueId"], dr["Amount"] }).ExecuteNonQuery();
        }

        // updateSql: the page's statements on tblGovtReceiptDetails; ins: the lines added.
        public string UpdateGovtReceipts(int serialNo, string recDate, int amount, string refNo, string ddNo, string ddDate, string bank,
            string updateSql, DataTable ins, int userId)
        {
            return InTransaction(delegate (NpgsqlConnection con)
            {
                Command(con, "update tblGovtReceipts set RefNo=@p1, RecDate=@p2, Amount=@p3, DDNo=@p4, DDDate=@p5, Bank=@p6, UserId=@p7 where SerialNo=@p0",
                    new object[] { serialNo, refNo, DateOrNull(recDate), amount, ddNo, DateOrNull(ddDate), bank, userId }).ExecuteNonQuery();
                RunBatch(con, updateSql);
                InsertGovtReceiptDetails(con, serialNo, ins);
            });
        }

        // The receipts of a reference number and date (dd/MM/yyyy); an empty one matches all.
        public DataTable GetGovtReceipts(string refNo, string recDate)
        {
            object date = recDate.Trim() == "" ? (object)DBNull.Value
                : DateTime.ParseExact(recDate.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture);
            return GetDataSet("select SerialNo, RefNo, to_char(RecDate, 'DD/MM/YYYY') as RecDate, Amount as RecAmount, DDNo,"
                + " to_char(DDDate, 'DD/MM/YYYY') as DDDate, Bank from tblGovtReceipts"
                + " where (@p0='' or RefNo=@p0) and (@p1::date is null or RecDate=@p1::date) order by tblGovtReceipts.RecDate, SerialNo", refNo, date).Tables[0];
        }

        public DataTable GetGovtReceiptDetails(int serialNo)
        {
            // Quoted names: the page sends the table to its script, which reads them as written.
            return GetDataSet("select d.AccRefNo as \"AccRefNo\", d.StudentId as \"StudentId\", st.RollNo as \"RollNo\", st.StudentName as \"StudentName\","
                + " d.YearId as \"YearId\", y.YearName as \"YearName\", d.FeeTypeId as \"FeeTypeId\", d.RevenueId as \"RevenueId\", d.Amount as \"Amount\""
                + " from tblGovtReceiptDetails d join tblStudents st on st.StudentId=d.StudentId join tblYears y on y.YearId=d.YearId"
                + " where d.SerialNo=@p0 order by st.RollNo, d.YearId", serialNo).Tables[0];
        }

        public string DeleteGovtStudentReceipt(int serialNo, int studentId, bool masterAlso, int yearId, int feeId)
        {
            return InTransaction(delegate (NpgsqlConnection con)
            {
                Command(con, "delete from tblGovtReceiptDetails where SerialNo=@p0 and StudentId=@p1 and YearId=@p2 and FeeTypeId=@p3",
                    new object[] { serialNo, studentId, yearId, feeId }).ExecuteNonQuery();
                if (masterAlso)
                    Command(con, "delete from tblGovtReceipts where SerialNo=@p0", new object[] { serialNo }).ExecuteNonQuery();
            });
        }

        public string DeleteGovtReceipt(int serialNo)
        {
            return InTransaction(delegate (NpgsqlConnection con)
            {
                Command(con, "delete from tblGovtReceipts where SerialNo=@p0", new object[] { serialNo }).ExecuteNonQuery();
            });
        }

        // Runs each statement of a batch the pages write with no ';' between them (" Update ... Delete ...").
        static void RunBatch(NpgsqlConnection con, string sql)
        {
            foreach (string statement in Regex.Split(sql, @"(?=\b(?:update|delete)\s)", RegexOptions.IgnoreCase))
                if (statement.Trim() != "")
                    Command(con, statement, new object[0]).ExecuteNonQuery();
        }

        // A yyyy-MM-dd date (General.DateConversion), or null when empty.
        static object DateOrNull(string date)
        {
            return date.Trim() == "" ? (object)DBNull.Value : DateTime.ParseExact(date.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
