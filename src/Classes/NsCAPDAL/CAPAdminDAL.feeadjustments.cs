using System;
using System.Data;

namespace NsCAPDAL
{
    // A class's students and their fees, to grant a concession or adjust them (feeadjustments).
    public partial class CAPAdminDAL
    {
        // The students of a branch and class (section and seat type: 0 for all) with their fee for a year.
        public DataTable GetStudentFees(int branchId, int semesterId, int section, int feeTypeId, int seatType, int yearId)
        {
            return GetDataSet("select sf.SlNo, st.StudentId, st.RollNo, st.StudentName, sf.Amount, to_char(sf.DueDate, 'DD/MM/YYYY') as DueDate,"
                + " sf.Remarks from tblStudentFees sf join tblStudents st on st.StudentId=sf.StudentId where st.BranchId=@p0 and st.SemesterId=@p1"
                + " and (@p2=0 or st.SectionId=@p2) and sf.FeeTypeId=@p3 and (@p4=0 or st.SeatTypeId=@p4) and sf.YearId=@p5 order by st.RollNo",
                branchId, semesterId, section, feeTypeId, seatType, yearId).Tables[0];
        }

        // Sets the fees numbered in strNos to the amounts, due dates (dd/MM/yyyy) and remarks given in the same
        // order (each list ends every item with '~'), keeping the fee's first amount as its actual amount, and
        // records each change as an adjustment of the given type.
        public string UpdateStudentFees(string strNos, string strAmounts, string strDates, string strRemarks, int userId, char adjustmentType)
        {
            char[] sep = { '~' };
            try
            {
                ExecuteNonQuery("with u as (update tblStudentFees sf set ActualAmount=coalesce(sf.ActualAmount, sf.Amount), Amount=t.amt,"
                    + " DueDate=to_date(nullif(t.due, ''), 'DD/MM/YYYY'), Remarks=t.rem from unnest(@p0, @p1, @p2, @p3) t(no, amt, due, rem)"
                    + " where sf.SlNo=t.no returning sf.*)"
                    + " insert into tblFeeAdjustments (SlNo, AdjustedAmount, AdjustmentType, Remarks, ModifiedBy, ModifiedDate)"
                    + " select SlNo, Amount, @p4, Remarks, @p5, @p6 from u",
                    Array.ConvertAll(strNos.Split(sep, StringSplitOptions.RemoveEmptyEntries), int.Parse),
                    Array.ConvertAll(strAmounts.Split(sep, StringSplitOptions.RemoveEmptyEntries), decimal.Parse),
                    strDates.Split(sep), strRemarks.Split(sep), adjustmentType.ToString(), userId, General.ConvertUTCTimeToIndianTime());
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        // The fees of a class by fee (FeeDesc) and seat type, with the total of each fee.
        public DataSet GetFeeTotals(int courseId, int branchId, int semId)
        {
            string from = " from tblStudentFees sf join tblStudents st on st.StudentId=sf.StudentId join tblSemesters s on s.SemesterId=st.SemesterId"
                + " join tblFeeTypes f on f.FeeTypeId=sf.FeeTypeId left join tblSeatTypes t on t.SeatTypeId=st.SeatTypeId"
                + " where st.CourseId=@p0 and (@p1=0 or st.BranchId=@p1) and st.SemesterId=@p2 and sf.YearId=s.YearId";
            DataSet ds = GetDataSet("select distinct 'F'||f.FeeTypeId as FeeKey, f.FeeName as FeeDesc" + from + " order by FeeKey;"
                + " select distinct coalesce(t.SeatType, '-') as SeatKey, coalesce(t.SeatType, '-') as FeeTypeName" + from + " order by SeatKey;"
                + " select 'F'||f.FeeTypeId, coalesce(t.SeatType, '-'), sum(sf.Amount)" + from + " group by 1, 2", courseId, branchId, semId);
            Pivot(ds.Tables[0], ds.Tables[1], ds.Tables[2], "TOTAL");
            return ds;
        }

        // The students of a class (table 0, one column per fee and the total), their fees (table 1) and the fees (table 2).
        public DataSet GetStudentFees(int courseId, int branchId, int semId)
        {
            string where = " where st.CourseId=@p0 and (@p1=0 or st.BranchId=@p1) and st.SemesterId=@p2";
            string fees = " from tblStudentFees sf join tblStudents st on st.StudentId=sf.StudentId join tblSemesters s on s.SemesterId=st.SemesterId"
                + " join tblFeeTypes f on f.FeeTypeId=sf.FeeTypeId" + where + " and sf.YearId=s.YearId";
            DataSet ds = GetDataSet("select st.StudentId, t.SeatType, st.RollNo, st.StudentName from tblStudents st"
                + " left join tblSeatTypes t on t.SeatTypeId=st.SeatTypeId" + where + " order by st.RollNo;"
                + " select sf.StudentId, 'F'||f.FeeTypeId as FeeKey, sf.Amount" + fees + ";"
                + " select distinct 'F'||f.FeeTypeId as FeeKey, f.FeeName as FeeDesc" + fees + " order by FeeKey", courseId, branchId, semId);
            Pivot(ds.Tables[0], ds.Tables[2], ds.Tables[1], "Total");
            return ds;
        }

        // Adds to rows a column for each key in column 0 of cols and a total column, filled from values
        // (row key, column key, amount).
        static void Pivot(DataTable rows, DataTable cols, DataTable values, string total)
        {
            foreach (DataRow c in cols.Rows)
                rows.Columns.Add(c[0].ToString(), typeof(decimal));
            rows.Columns.Add(total, typeof(decimal));
            foreach (DataRow r in rows.Rows)
            {
                r[total] = 0m;
                foreach (DataRow v in values.Rows)
                    if (r[0].Equals(v[0]))
                    {
                        r[v[1].ToString()] = v[2];
                        r[total] = (decimal)r[total] + (decimal)v[2];
                    }
            }
        }
    }
}
