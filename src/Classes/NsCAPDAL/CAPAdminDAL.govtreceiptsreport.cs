using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        const string GovtLinesSql = " from tblGovtReceiptDetails d join tblStudents st on st.StudentId=d.StudentId"
            + " left join tblCastes c on c.CasteId=st.CasteId join tblYears y on y.YearId=d.YearId"
            + " where st.BranchId=@p0 and st.SemesterId=@p1 and (@p2='-' or c.CasteName=@p2)";

        // The government receipt lines of a branch and class's students in a category (CasteName, "-" for all):
        // 0 the years they pay for, 1 the lines.
        public DataSet ShowGovtReceiptsReport(int branchId, int semesterId, string category)
        {
            return GetDataSet("select distinct d.YearId, y.YearName" + GovtLinesSql + " order by d.YearId;"
                + " select st.StudentId, st.RollNo, st.ApplicationNo, st.StudentName, c.CasteName as Category, d.YearId, d.Amount"
                + GovtLinesSql + " order by st.RollNo, d.YearId", branchId, semesterId, category);
        }

        // The lines of the receipts of a proceeding (reference) number.
        public DataTable ShowGovtReceiptsReport(string proceedingNo)
        {
            return GetDataSet("select st.RollNo, st.StudentName, y.YearName, d.Amount from tblGovtReceipts r"
                + " join tblGovtReceiptDetails d on d.SerialNo=r.SerialNo join tblStudents st on st.StudentId=d.StudentId"
                + " join tblYears y on y.YearId=d.YearId where r.RefNo=@p0 order by st.RollNo, d.YearId", proceedingNo).Tables[0];
        }

        // The receipts between two yyyy-MM-dd dates (either may be empty).
        public DataTable GetProceedingsList(string fromDate, string toDate)
        {
            return GetDataSet("select RefNo, to_char(RecDate, 'DD/MM/YYYY') as RecDate, Amount as RecAmount from tblGovtReceipts r"
                + " where (@p0::date is null or r.RecDate>=@p0::date) and (@p1::date is null or r.RecDate<=@p1::date) order by r.RecDate, RefNo",
                DateOrNull(fromDate), DateOrNull(toDate)).Tables[0];
        }

        // Government receipt lines received between the dates for the students of a course, branch and class
        // (0 for all), admission type (flag, 'A' for all) and category (CasteId, "0" for all).
        const string GovtFeesSql = " from tblGovtReceiptDetails d join tblGovtReceipts r on r.SerialNo=d.SerialNo"
            + " join tblStudents st on st.StudentId=d.StudentId join tblFeeTypes f on f.FeeTypeId=d.FeeTypeId"
            + " join tblRevenueHeads h on h.RevenueId=d.RevenueId left join tblSeatTypes s on s.SeatTypeId=st.SeatTypeId"
            + " left join tblCastes c on c.CasteId=st.CasteId"
            + " where (@p0=0 or st.CourseId=@p0) and (@p1=0 or st.BranchId=@p1) and (@p2=0 or st.SemesterId=@p2)"
            + " and (@p3='A' or st.AdmissionType=@p3) and r.RecDate between @p4 and @p5 and (@p6='0' or st.CasteId::text=@p6)";

        // 0 per fee (FeeDesc) the amount under each revenue head and the Total, 1 the heads (key, FeeTypeName).
        public DataSet GetGovtFeeTotals(int courseId, int branchId, int semId, char flag, DateTime fromDate, DateTime toDate, string category)
        {
            DataSet ds = GetDataSet("select f.FeeName as FeeDesc, d.RevenueId::text as HeadKey, d.Amount" + GovtFeesSql + " order by f.FeeTypeId;"
                + " select distinct d.RevenueId::text as HeadKey, h.RevenueName as FeeTypeName" + GovtFeesSql + " order by HeadKey",
                courseId, branchId, semId, flag.ToString(), fromDate, toDate, category);
            DataTable lines = ds.Tables[0], heads = ds.Tables[1];
            ds.Tables.Clear();
            ds.Tables.Add(Pivot(lines, 1, heads));
            ds.Tables.Add(heads);
            return ds;
        }

        // 0 per student the amount of each fee and the Total, 1 the lines, 2 the fees (key, FeeDesc).
        public DataSet GetGovtStudentFees(int courseId, int branchId, int semId, char flag, DateTime fromDate, DateTime toDate, string category)
        {
            DataSet ds = GetDataSet("select st.RollNo as RegNo, s.SeatType, st.StudentName, st.Batch as BatchNumber, c.CasteName as Category,"
                + " d.FeeTypeId::text as FeeKey, d.Amount" + GovtFeesSql + " order by st.RollNo;"
                + " select distinct d.FeeTypeId::text as FeeKey, f.FeeName as FeeDesc, d.FeeTypeId" + GovtFeesSql + " order by d.FeeTypeId",
                courseId, branchId, semId, flag.ToString(), fromDate, toDate, category);
            DataTable lines = ds.Tables[0], fees = ds.Tables[1];
            ds.Tables.Clear();
            ds.Tables.Add(Pivot(lines, 5, fees));
            ds.Tables.Add(lines);
            ds.Tables.Add(fees);
            return ds;
        }

        // The lines (key columns, a column key, Amount, in key order) as one row per key, with a column per row
        // of heads (named by its column 0) and the Total.
        static DataTable Pivot(DataTable lines, int keyColumns, DataTable heads)
        {
            DataTable dt = new DataTable("Pivot");
            for (int i = 0; i < keyColumns; i++)
                dt.Columns.Add(lines.Columns[i].ColumnName);
            foreach (DataRow head in heads.Rows)
                dt.Columns.Add(head[0].ToString(), typeof(decimal)).DefaultValue = 0m;
            dt.Columns.Add("Total", typeof(decimal)).DefaultValue = 0m;
            DataRow row = null;
            foreach (DataRow line in lines.Rows)
            {
                if (row == null || row[0].ToString() != line[0].ToString())
                {
                    row = dt.NewRow();
                    for (int i = 0; i < keyColumns; i++)
                        row[i] = line[i];
                    dt.Rows.Add(row);
                }
                string column = line[keyColumns].ToString();
                row[column] = (decimal)row[column] + (decimal)line["Amount"];
                row["Total"] = (decimal)row["Total"] + (decimal)line["Amount"];
            }
            return dt;
        }
    }
}
